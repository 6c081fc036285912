/*
 * Builds the HTML for an admin page that manages public-platform accounts, and calls the WeChat
 * API for access tokens, JS-API tickets and temporary QR codes. main reads the request and works
 * out the current platform from the CallalorXtsz rows and the session. It loads that platform's
 * CallalorGzjk settings through BeltedorEnCallalorGzjk, draws a tab bar, and then dispatches on
 * CallalorType and DMbSj. Each branch either appends a form or list to the result, or changes the
 * database and hands off to FunTsxx or FunHistoryBack. GetAccessToken caches the token and its
 * expiry in CallalorGzjk, and GetJsApiTicket, GetActiveQRcode and the menu actions get their
 * tokens through it. All SQL is built by string concatenation; SqlText prepares quoted text values
 * and SqlName prepares a column-name suffix.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorModel;
using AldaRaSub;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Net;
using System.Text;
using System.Web;

namespace QuameNo
{
    /// <summary>
    /// Declares no fields, so each call works only from its arguments, the request, the session and
    /// the database.
    /// </summary>
    public class HdhAdminGzpt
    {
        /// <summary>
        /// Returns the whole right-hand admin panel as one HTML string in Mresult. Hegr supplies
        /// CallalorKenbest and AdminHref, and every other input is read by name through
        /// AldaRaRequest. The branches that change data end with a FunTsxx or FunHistoryBack call
        /// and add no markup of their own. The closing table and footer markup at the end are still
        /// appended on every path.
        /// </summary>
        public string main(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Request中数据
            string CallalorKenbest = Hegr.CallalorKenbest;
            // sLx starts as AdminHref, and the page links are built by appending query parts such
            // as "&CallalorType=wdcd". Several branches append to sLx in place, so every link and
            // redirect built after that point carries the added parts.
            string sLx = Hegr.AdminHref;
            // sLxHf is assigned only inside the active-interface block, where it takes a copy of
            // sLx before any branch appends its own CallalorType. The reply tab builds its
            // navigation links from this copy and appends CallalorType itself.
            string sLxHf = "";
            string DMbSj;
            string sSql = "";
            // AllVar.BeltedorApiGzpt is the CallalorDh value that is looked up in CallalorXtsz
            // among rows with CallalorLb 0. The id of the matching row becomes CallalorGzptType.
            string CallalorGzptDh = AllVar.BeltedorApiGzpt;
            string CallalorGzptType;
            string CallalorGzptType1;
            string CallalorType;
            string DFor;
            string Callalor18bg;
            string CallalorGzptOnlyId;
            // Starts as "n" and is replaced by HegzjkXt.CallalorYn. Only the value "y" unlocks the
            // extra tabs and the connected label next to the interface address.
            string CallalorGzptOnlyYn = "n";
            string CallalorGzptLx, CallalorGzptGjrz;

            string CallalorGzptGzhMc = "";
            string CallalorGzptGzhGzh = "";
            string CallalorGzptGzhYsid = "";
            string CallalorGzptGzhToken = "";
            string CallalorGzptGzhYx = "";
            string CallalorGzptGzhGjrz = "";
            string CallalorGzptGzhGzwz = "";
            string CallalorGzptGzhJbjs = "";
            string CallalorGzptGzhDh = "";
            string CallalorGzptGzhYn;
            string CallalorGzptGzhMrYn = "n";
            string CallalorGzptYyid = "";
            string CallalorGzptYyms = "";

            string CallalorLx;
            string CallalorZl;
            string CallalorHflbMc = "";
            string Wcopy = "";
            string sId, sMc, sSx, sPl, sOtherId, sOtherPl, sLb, sTp, sLr, sGz, sTy;

            var Url = "";
            var CallalorKey = "";
            var ticket = "";
            var CallalorKeyword = "";
            string Sxbts, Sbsj, Xbsj, Tslr;

            // Holds the CSS class of each of the eight tab buttons. The switch below sets exactly
            // one entry to "allanred" so that the current tab is highlighted, and all the others
            // keep "allan".
            var sArr = new[] { "allan", "allan", "allan", "allan", "allan", "allan", "allan", "allan" };

            // Holds the numeric CallalorLx parameter as a string. Its meaning changes by branch:
            // menu parent id in wdcd, keyword group id in gzhhf, and a platform code in xzch.
            // gzhsz reuses the variable for a column suffix, and some branches re-read it from the
            // request.
            CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx", 0)).ToString();
            // CallalorZl is the id of the CallalorHflb keyword row whose replies are listed or
            // edited in the gzhhf tab. Because it goes through AldaRaGetNum, it is concatenated
            // into SQL as the string form of a number.
            CallalorZl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZl", 0)).ToString();
            // DMbSj is the second-level action inside a tab, for example set, add, del, upp, dnn,
            // ok, lb or aok. An empty or unknown value falls to each inner switch's default view.
            DMbSj = AldaRaFun.AldaRaRequest("DMbSj", 0);

            BeltedorAllCw Varcw = new BeltedorAllCw();
            // 返回结果
            string Mresult = "";
            // CallalorType selects the tab and the first-level branch. An empty or unmatched value
            // falls to the default case, which is the basic interface settings form.
            CallalorType = AldaRaFun.AldaRaRequest("CallalorType", 0);

            // Finds the id of the CallalorXtsz row whose CallalorDh equals CallalorGzptDh and
            // whose CallalorLb is 0. The platform-type rows are the ones whose CallalorLb equals
            // this id, and every later CallalorXtsz query filters on it.
            CallalorGzptType = AldaRaData.GetFieldValue("Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + CallalorGzptDh + "' And CallalorLb=0", "CallalorId");
            Mresult += HdhStruct.AdminRightTop("公众平台管理中心", "");
            // Counts the enabled platform rows that are marked as default. When none is marked,
            // the next steps promote one, so that the selector and the session can find a default
            // row.
            sSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorGzptType + " And CallalorYn='y' and CallalorMrYn='y'";
            if (AldaRaData.CountCmd(sSql) == 0)
            {
                // Orders the enabled rows by CallalorPl ascending and reads a CallalorId for
                // promotion. For example, with enabled rows at CallalorPl 2 and 0, the row at 0
                // comes first and is set to CallalorMrYn 'y'.
                sSql = "select CallalorId from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorGzptType + " And CallalorYn='y' Order By CallalorPl Asc";
                sId = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sSql, "CallalorId").Trim()).ToString();
                sSql = "update " + AllVar.SjkQz() + "CallalorXtsz set CallalorMrYn='y' where CallalorId=" + sId;
                AldaRaData.ExecuteCmd(sSql);
            }
            // Lists the enabled platform rows in display order for the selector. The column
            // indexes used in the loop are: 1 for the name, 2 for the default flag and 4 for the
            // code.
            sSql = "select CallalorId,CallalorMc,CallalorMrYn,CallalorYn,CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorGzptType + " And CallalorYn='y' Order By CallalorPl Asc";
            // The session value defaults to "wx" before the loop runs. It is overwritten only
            // inside the loop, which runs only when there are at least two enabled rows, so with
            // zero or one row the session keeps "wx".
            HttpContext.Current.Session[AllVar.SysGzptType] = "wx";
            // 选择公众平台
            try
            {
                using (DataTable dt = AldaRaData.GetDataTable(sSql))
                {
                    // Buttons are drawn only for two or more rows. Each button links to
                    // CallalorType=xzch with CallalorLx set to the row's CallalorDh. The fourth
                    // argument closes the class attribute with a quote and appends an onclick
                    // confirmation. The default row gets the class "anred" and writes its code
                    // into the session.
                    if (dt.Rows.Count > 1)
                    {
                        Mresult += HdhStruct.AdminRightL();
                        foreach (DataRow dr in dt.Rows)
                        {
                            CallalorHflbMc = dr[1].ToString();
                            string CallalorGzptMrYn = dr[2].ToString();
                            string CallalorGzptDh1 = dr[4].ToString();
                            if (CallalorGzptMrYn == "y")
                            {
                                Mresult += HdhStruct.FunAnBackHrefCss(Gh, CallalorHflbMc, sLx + "&CallalorType=xzch&CallalorLx=" + CallalorGzptDh1, "anred\" onclick=\"checkclick('确定操作此公众平台？');", "auto");
                                HttpContext.Current.Session[AllVar.SysGzptType] = CallalorGzptDh1;
                            }
                            else
                            {
                                Mresult += HdhStruct.FunAnBackHrefCss(Gh, CallalorHflbMc, sLx + "&CallalorType=xzch&CallalorLx=" + CallalorGzptDh1, "an\" onclick=\"checkclick('确定操作此公众平台？');", "auto");
                            }
                        }
                        Mresult += HdhStruct.AdminRightR();
                    }

                }
            }
            catch (Exception ex)
            {
                // When reading or rendering the selector throws, the SQL text and the exception
                // text are passed together to AldaRaOver.
                AldaRaFun.AldaRaOver(sSql + "<br>" + ex.ToString());
            }
            // Reads back the session value, which is now either the default row's CallalorDh or
            // "wx".
            CallalorGzptType1 = AldaRaFun.FunGetSesVal(AllVar.SysGzptType);
            // 读取公众平台基础参数
            Mresult += HdhStruct.AdminRightL();
            // setValue loads the settings for the platform code. CallalorGzptType1 is then
            // replaced by the entity's CallalorGzptDh, so every later query and API call uses the
            // value the entity reports rather than the raw session value.
            BeltedorEnCallalorGzjk HegzjkXt = new BeltedorEnCallalorGzjk();
            HegzjkXt.setValue(CallalorGzptType1);
            CallalorGzptType1 = HegzjkXt.CallalorGzptDh;
            CallalorGzptOnlyYn = HegzjkXt.CallalorYn;
            CallalorGzptYyid = HegzjkXt.CallalorYyId;
            CallalorGzptYyms = HegzjkXt.CallalorYyms;
            CallalorGzptLx = HegzjkXt.CallalorLx;
            CallalorGzptGjrz = HegzjkXt.CallalorGjrz;

            // Opens the outer two-column layout: the left cell holds the tab buttons and the right
            // cell holds the interface address and the active tab's content.
            Mresult += "<table border=\"0\" width=\"100%\" cellpadding=5 cellspacing=0 class=\"lb\">";
            Mresult += "<tr><td valign=\"top\">";
            // Maps CallalorType to a tab index: lxgl 0, default 1, gzhsz 2, gzhhf 3, gjjk 4, wdcd
            // 5, ghgzh 6, mbxx 7. For example, CallalorType "gzhhf" turns sArr[3] into "allanred"
            // and leaves the other seven entries as "allan".
            switch (CallalorType)
            {
                case "lxgl":
                    sArr[0] = "allanred";
                    break;
                case "gjjk":
                    sArr[4] = "allanred";
                    break;
                case "wdcd":
                    sArr[5] = "allanred";
                    break;
                case "mbxx":
                    sArr[7] = "allanred";
                    break;
                case "gzhsz":
                    sArr[2] = "allanred";
                    break;
                case "gzhhf":
                    sArr[3] = "allanred";
                    break;
                case "ghgzh":
                    sArr[6] = "allanred";
                    break;
                default:
                    sArr[1] = "allanred";
                    break;
            }

            // The platform-type tab appears only when FunGetAdminQx returns exactly
            // BeltedorNumVar.DUpOverQx.
            if (BeltedorNumVar.DUpOverQx == BeltedorGetFun.FunGetAdminQx())
            {
                Mresult += HdhStruct.FunAnBackHrefCss(Gh, AllVar.BrivaRaCd.Split(',')[0], sLx + "&CallalorType=lxgl", sArr[0], "auto");
            }

            // The tab labels come from the comma-separated AllVar.BrivaRaCd, taken by position.
            // The basic settings tab, at position 1, is always drawn and links to the bare sLx,
            // which falls into the default branch.
            Mresult += HdhStruct.FunAnBackHrefCss(Gh, AllVar.BrivaRaCd.Split(',')[1], sLx, sArr[1], "auto");
            if (CallalorGzptOnlyYn == "y")//接口设置完全正确，才会激活菜单
            {
                Mresult += HdhStruct.FunAnBackHrefCss(Gh, AllVar.BrivaRaCd.Split(',')[2], sLx + "&CallalorType=gzhsz", sArr[2], "auto");
                Mresult += HdhStruct.FunAnBackHrefCss(Gh, AllVar.BrivaRaCd.Split(',')[3], sLx + "&CallalorType=gzhhf&DMbSj=lb", sArr[3], "auto");
                sLxHf = sLx;

                // The token tab is hidden when the stored AppID is "n". The basic settings form
                // submits "n" for the AppID when its advanced section is not shown.
                if (CallalorGzptYyid != "n")
                {
                    Mresult += HdhStruct.FunAnBackHrefCss(Gh, AllVar.BrivaRaCd.Split(',')[4], sLx + "&CallalorType=gjjk", sArr[4], "auto");
                }
                // Because && binds tighter than ||, this reads as (((Lx "0" and Gjrz "y") or Lx
                // "1") and code "wx") or FunTopQxOk() or code "xzh". For example, Lx "0", Gjrz
                // "n", code "wx" with no top permission gives false, while any code "xzh" gives
                // true.
                if ((CallalorGzptLx == "0" && CallalorGzptGjrz == "y" || CallalorGzptLx == "1") &&
                    CallalorGzptType1 == "wx"
                    || (BeltedorGetFun.FunTopQxOk() || CallalorGzptType1 == "xzh"))
                {
                    Mresult += HdhStruct.FunAnBackHrefCss(Gh, AllVar.BrivaRaCd.Split(',')[5], sLx + "&CallalorType=wdcd", sArr[5], "auto");
                }
                // The template-message tab needs the platform code "wx", CallalorLx "1" and
                // CallalorGjrz "y" together.
                if (CallalorGzptType1 == "wx" && CallalorGzptLx == "1" && CallalorGzptGjrz == "y")
                {
                    Mresult += HdhStruct.FunAnBackHrefCss(Gh, AllVar.BrivaRaCd.Split(',')[8], sLx + "&CallalorType=mbxx", sArr[7], "auto");
                }

                // The ghgzh tab goes through FunAnBackHrefCssTsxx with the BeltedorTs.Ghjrgzh
                // prompt text. Choosing it runs the ghgzh branch, which switches the interface
                // off.
                Mresult += HdhStruct.FunAnBackHrefCssTsxx(AllVar.BrivaRaCd.Split(',')[6], sLx + "&CallalorType=ghgzh", sArr[6], BeltedorTs.Ghjrgzh);
            }
            Mresult += "</td><td valign=\"top\">";
            Mresult += "<div class=\"dwzts\">接口地址：";
            // Shows the interface address as CallalorJym plus CallalorSsMl plus the api.aspx path,
            // with lx set to the current platform code. For example, the code "wx" gives an
            // address ending in lx=wx.
            Mresult += Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/api.aspx?lx=" + CallalorGzptType1;
            if (CallalorGzptOnlyYn == "y")
            {
                Mresult += AllVar.DVarSpace + AllVar.DVarSpace + AllVar.DVarSpace +
                    "  <span class=green>【接入成功！】</span>";
            }
            else
            {
                Mresult += "<span class=red>【未接入！】</span>";
            }
            Mresult += "</div>";
            // 公众号基础信息维护
            switch (CallalorType)
            {
                // The mbxx tab has no body in this switch, so only the tab bar and the interface
                // address are drawn for it.
                case "mbxx":
                    break;

                // Custom menu tab over the CallalorGzcd table. CallalorLb 0 marks a top-level
                // item, and any other value is the id of the item's parent. CallalorSx holds "0"
                // for a directory, "|url|" for a chosen link, or the name of a keyword from
                // CallalorHflb.
                case "wdcd":

                    // Appends the tab to sLx, so the generate and delete buttons, the row links
                    // and every FunTsxx redirect in this tab return to the menu tab.
                    sLx += "&CallalorType=" + CallalorType;

                    Mresult += HdhStruct.FunAnBackHrefCss(Gh, "生成菜单", sLx + "&DMbSj=set", "an\" onclick=\"checkclick('确定生成新的菜单？');", "auto");
                    Mresult += HdhStruct.FunAnBackHrefCss(Gh, "删除菜单", sLx + "&DMbSj=out", "an\" onclick=\"checkclick('确定删除此菜单？');", "auto");


                    switch (DMbSj)
                    {
                        // Deletes the remote menu: posts to the WeChat menu delete endpoint with a
                        // token from GetAccessToken, then reports the success text through
                        // FunTsxx.
                        case "out":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            Url = "https://api.weixin.qq.com/cgi-bin/menu/delete?access_token=" + GetAccessToken(CallalorGzptType1, Gh);
                            AldaRaWebRequest.DGetPostUrlData(Url, "post", "text/html", "utf-8");
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Cgscjl, sLx);
                            break;
                        case "set":
                            BeltedorAdminMain.AdminIsDemo(Gh);

                            // Remote menu generation runs only for the "wx" platform. The result
                            // counts as success when the response of HdhApiWx.CallalorXtszMenu
                            // contains "ok" anywhere. Otherwise the message is Error_Czcw plus the
                            // tag "--019--" plus the raw response.
                            if (CallalorGzptType1 == "wx")
                            {
                                string sMenuResult = HdhApiWx.CallalorXtszMenu(GetAccessToken(CallalorGzptType1, Gh), Gh);
                                if (sMenuResult.IndexOf("ok") >= 0)
                                {
                                    CallalorHflbMc = BeltedorAllTs.Tsxx_Czcg;
                                }
                                else
                                {
                                    CallalorHflbMc = Varcw.Error_Czcw + "--019--" + sMenuResult;
                                }
                            }

                            AldaRaFun.FunTsxx(CallalorHflbMc, sLx);
                            break;
                        // Saves a menu item. A CallalorId of 0 means insert, and any other value
                        // means update that row. Each data-changing branch in this method calls
                        // AdminIsDemo before it touches data.
                        case "add":
                            AldaRaNum HegNum = new AldaRaNum();
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            // The raw id is passed to websafe.OutFeiFa before it is converted to a
                            // number and used in SQL.
                            websafe.OutFeiFa(sId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                            sMc = AldaRaFun.AldaRaRequest("CallalorMc", 0);
                            sSx = AldaRaFun.AldaRaRequest("CallalorSx", 0);
                            CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx", 0)).ToString();
                            // Checks the name length with AldaRaGetByteLen: at most 8 for a
                            // top-level item (CallalorLx "0") and at most 14 for a child item. For
                            // example, the 9-character ASCII name "abcdefghi" is refused at the
                            // top level and accepted as a child.
                            if (CallalorLx == "0")
                            {
                                sMc = AldaRaFun.AldaRaRequest("CallalorMc", 0);
                                if (HegNum.AldaRaGetByteLen(sMc) > 8)
                                {
                                    AldaRaFun.FunHistoryBack("一级菜单限制在4个汉字或8个英文字段范围之内！");
                                }
                            }
                            else
                            {
                                sMc = AldaRaFun.AldaRaRequest("CallalorMc", 0);
                                if (HegNum.AldaRaGetByteLen(sMc) > 14)
                                {
                                    AldaRaFun.FunHistoryBack("一级菜单限制在7个汉字或14个英文字段范围之内！");
                                }
                            }
                            // An empty name is passed to AldaRaSubEmptyBack together with the
                            // Tsxx_Mcbnwk message.
                            AldaRaVoid.AldaRaSubEmptyBack(sMc, BeltedorAllTs.Tsxx_Mcbnwk);
                            // In the update path, Error_Czcw is reported when no CallalorGzcd row
                            // has the posted id.
                            if (CallalorGzptOnlyId != "0")
                            {
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorGzptOnlyId;
                                if (AldaRaData.CountCmd(sSql) == 0)
                                {
                                    AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                                }
                                // Protects a directory that has children. If the stored CallalorSx
                                // is "0", children exist and the new attribute is not "0",
                                // Error_Clmxezl is reported. For example, changing a directory
                                // with two sub-items to "|url|" is refused, while renaming it and
                                // keeping "0" is allowed.
                                if (CallalorLx == "0")
                                {
                                    sSql = "select CallalorSx from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorGzptOnlyId;
                                    Callalor18bg = AldaRaData.GetFieldValue(sSql, "CallalorSx");
                                    sSql = "select Count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=" + CallalorGzptOnlyId;
                                    if (Callalor18bg == "0" && AldaRaData.CountCmd(sSql) > 0 && sSx != "0")
                                        AldaRaFun.FunHistoryBack(Varcw.Error_Clmxezl);
                                }
                                // The update writes the name, the attribute and CallalorLb. The
                                // row form posts its current CallalorLb in the hidden CallalorLx
                                // field, so an ordinary edit keeps the item at the same level.
                                sSql = "update " + AllVar.SjkQz() + "CallalorGzcd Set CallalorMc='" + SqlText(sMc) +
                                    "',CallalorSx='" + SqlText(sSx) +
                                    "',CallalorLb=" + CallalorLx + "  where CallalorId=" + CallalorGzptOnlyId;
                            }
                            else
                            {
                                // The limits are counted per parent, because CallalorLx is the
                                // parent id: at most 3 top-level items, and at most 5 children
                                // under each parent. For example, a sixth child under the same
                                // parent triggers the limit message.
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=" + CallalorLx;
                                if (CallalorLx == "0")
                                {//一级菜单最多三个
                                    if (AldaRaData.CountCmd(sSql) >= 3)
                                    {
                                        AldaRaFun.FunHistoryBack("一级菜单限制在三个菜单或目录项！");
                                    }
                                }
                                else if (AldaRaData.CountCmd(sSql) >= 5)
                                {//二级菜单只能有五个
                                    AldaRaFun.FunHistoryBack("二级菜单限制在5个菜单项！");
                                }
                                // The same name may not appear twice under one parent. Tsxx_Sjyjcz
                                // is reported when a row with this name and this CallalorLb
                                // already exists.
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorMc='" + SqlText(sMc) + "' and CallalorLb=" + CallalorLx + " ";
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Sjyjcz);
                                }
                                //---获取插入序号
                                sSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGzcd where CallalorPl>=0 and CallalorLb=" + CallalorLx;
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    sSql = "select Max(CallalorPl) CallalorPl from " + AllVar.SjkQz() + "CallalorGzcd Where CallalorPl>=0 and CallalorLb=" + CallalorLx + " order by CallalorPl Desc";
                                    sPl = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(sSql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    sPl = "0";
                                }
                                sSql = "insert into " + AllVar.SjkQz() + "CallalorGzcd (CallalorMc,CallalorSx,CallalorPl,CallalorLb) values('" + SqlText(sMc) + "','" + SqlText(sSx) + "'," + sPl + "," + CallalorLx + ")";
                            }
                            // Runs whichever update or insert was built above, then redirects with
                            // CallalorLx so that the list shows the level that was just edited.
                            AldaRaData.ExecuteCmd(sSql);
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx);
                            break;
                        // Deletes a menu item. A top-level item (stored CallalorLb "0") that still
                        // has children reports Error_Qxscclmxzl. For a child item, the parent id
                        // is appended to sLx so that the redirect returns to the parent's child
                        // list.
                        case "del":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            websafe.OutFeiFa(sId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                            sSql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorGzptOnlyId;
                            sLb = AldaRaData.GetFieldValue(sSql, "CallalorLb");
                            if (sLb == "0")
                            {
                                sSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=" + CallalorGzptOnlyId;
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(Varcw.Error_Qxscclmxzl);
                                }
                            }
                            else
                            {
                                sLx = sLx + "&CallalorLx=" + sLb;
                            }
                            sSql = "delete from " + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorGzptOnlyId;
                            AldaRaData.ExecuteCmd(sSql);
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                            break;
                        // Moves an item up by swapping CallalorPl with the row that has the
                        // largest lower CallalorPl. The descending order puts that row first. For
                        // example, an item at 5 with other rows at 2 and 3 swaps with the row at
                        // 3: the item becomes 3 and that row becomes 5.
                        case "upp":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            websafe.OutFeiFa(sId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                            sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorGzptOnlyId;
                            if (AldaRaData.CountCmd(sSql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                            }

                            sSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorGzptOnlyId;
                            sPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                            sSql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorPl<" + sPl;
                            if (AldaRaData.CountCmd(sSql) > 0)
                            {
                                sSql = "select CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorPl<" + sPl + "  order by CallalorPl desc";
                                sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorId");
                                sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                sSql = "update " + AllVar.SjkQz() + "CallalorGzcd Set CallalorPl=" + sOtherPl + " Where CallalorId=" + CallalorGzptOnlyId;
                                AldaRaData.ExecuteCmd(sSql);
                                sSql = "update " + AllVar.SjkQz() + "CallalorGzcd Set CallalorPl=" + sPl + " Where CallalorId=" + sOtherId;
                                AldaRaData.ExecuteCmd(sSql);
                            }
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                            break;
                        // Moves an item down, mirroring upp: it swaps CallalorPl with the row that
                        // has the smallest higher value, taken from an ascending order. If no
                        // higher value exists, nothing changes and the success message is still
                        // shown.
                        case "dnn":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            websafe.OutFeiFa(sId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                            sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorGzptOnlyId;
                            if (AldaRaData.CountCmd(sSql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                            }
                            sSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorGzptOnlyId;
                            sPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                            sSql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorPl>" + sPl;
                            if (AldaRaData.CountCmd(sSql) > 0)
                            {
                                sSql = "select CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorPl>" + sPl + "  order by CallalorPl Asc";
                                sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorId");
                                sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                sSql = "update " + AllVar.SjkQz() + "CallalorGzcd Set CallalorPl=" + sOtherPl + " Where CallalorId=" + CallalorGzptOnlyId;
                                AldaRaData.ExecuteCmd(sSql);
                                sSql = "update " + AllVar.SjkQz() + "CallalorGzcd Set CallalorPl=" + sPl + " Where CallalorId=" + sOtherId;
                                AldaRaData.ExecuteCmd(sSql);
                            }
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                            break;
                        // Draws the menu editor. Wcopy collects the names of CallalorHflb rows
                        // with CallalorLb above 0, which are keywords rather than groups, joined
                        // with "|". For example, the keywords "hi" and "news" give "hi|news", and
                        // these names become the attribute options.
                        default:
                            sSql = "select CallalorMc From " + AllVar.SjkQz() + "CallalorHflb Where CallalorLb>0";
                            using (DataTable dt = AldaRaData.GetDataTable(sSql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    sMc = dr[0].ToString();
                                    if (Wcopy == "")
                                    {
                                        Wcopy = sMc;
                                    }
                                    else
                                    {
                                        Wcopy = Wcopy + "|" + sMc;
                                    }
                                }
                            }


                            // CallalorLx is read again as the current parent id: 0 lists top-level
                            // items, and a parent id lists that parent's children.
                            CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx", 0)).ToString();
                            Mresult += "<table width=\"100%\" class=\"lb\" cellspacing=\"0\">\n";
                            // The first form adds a new item. It posts DMbSj add with CallalorId
                            // 0, and its hidden CallalorLx puts the new item at the current level.
                            // The directory option ("0") is offered only at the top level.
                            Mresult += "<form action=\"?action=ok\" method=\"post\">\n";
                            Mresult += "<tr>\n";
                            if (CallalorLx == "0")
                            {
                                Mresult += "<td width=\"10\"></td><td width=\"90\"><b>一级菜单：</a></td>\n";
                            }
                            else
                            {
                                Mresult += "<td width=\"10\"></td><td width=\"90\"><b>二级菜单：</a></td>\n";
                            }
                            Mresult += "<td>" + HdhStruct.BtnSubList("CallalorMc", "", "text", "", "");
                            Mresult += "<b>属性：</b>";
                            Mresult += "<select name=CallalorSx size=1>";
                            if (CallalorLx == "0")
                            {
                                Mresult += "<option value=\"0\">目录</option>";
                            }
                            Mresult += "<option value=\"|url|\">自选链接</option>";
                            // Splits Wcopy on each pass. When there are no keywords, Wcopy is ""
                            // and the split yields one empty element, so one empty option is
                            // drawn.
                            for (int i = 0; i < Wcopy.Split('|').Length; i++)
                            {
                                sMc = Wcopy.Split('|')[i];
                                Mresult += "<option value=\"" + sMc + "\">" + sMc + "</option>";
                            }
                            Mresult += "</select>";
                            Mresult += "</td><td>\n";

                            Mresult += HdhStruct.BtnSubList("tj", "提交保存", "submit", "antjk", "");
                            Mresult += HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest, "");
                            Mresult += HdhStruct.BtnSubHide("CallalorType", CallalorType, "");
                            Mresult += HdhStruct.BtnSubHide("DMbSj", "add", "");
                            Mresult += HdhStruct.BtnSubHide("CallalorLx", CallalorLx, "");
                            Mresult += HdhStruct.BtnSubHide("CallalorId", "0", "");
                            if (CallalorLx != "0")
                            {
                                Mresult += HdhStruct.FunAnBackHrefCss(Gh, "返回自定义菜单分组", sLx, "anonered", "auto");
                            }
                            Mresult += "</td></tr>\n";
                            Mresult += "</form>\n";
                            // Lists the items at this level in CallalorPl order. Each item is its
                            // own form that posts DMbSj add with its own CallalorId and its
                            // CallalorLb, so submitting a row updates that row.
                            sSql = "select CallalorId,CallalorMc,CallalorLb,CallalorSx from " + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=" + CallalorLx + "  Order by CallalorPl Asc";
                            using (DataTable dt = AldaRaData.GetDataTable(sSql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    sId = dr[0].ToString();
                                    sMc = dr[1].ToString();
                                    sLb = dr[2].ToString();
                                    sSx = dr[3].ToString();

                                    Mresult += "<form action=\"?action=ok\" method=\"post\">\n";
                                    Mresult += "<tr>\n";
                                    if (CallalorLx == "0")
                                    {
                                        Mresult += "<td width=\"10\"></td><td width=\"100\"><b>一级菜单名：</a></td>\n";
                                    }
                                    else
                                    {
                                        Mresult += "<td width=\"10\"></td><td><b>二级菜单名：</a></td>\n";
                                    }
                                    Mresult += "<td>";
                                    Mresult += HdhStruct.BtnSubList("CallalorMc", sMc, "text", "", "");
                                    Mresult += "   <b>属性：</b>";
                                    Mresult += "<select name=CallalorSx size=1>";
                                    if (CallalorLx == "0")
                                    {
                                        // Marks the stored attribute as selected: "0" picks the
                                        // directory option, a stored value containing "|url|"
                                        // picks the chosen-link option, and an exact match picks a
                                        // keyword name.
                                        if (sSx == "0")
                                        {
                                            Mresult += "<option value=\"0\" selected>目录</option>";
                                        }
                                        else
                                        {
                                            Mresult += "<option value=\"0\">目录</option>";

                                        }
                                    }
                                    if (sSx.IndexOf("|url|") >= 0)
                                    {
                                        Mresult += "<option value=\"|url|\" selected>自选链接</option>";
                                    }
                                    else
                                    {
                                        Mresult += "<option value=\"|url|\">自选链接</option>";
                                    }
                                    for (int i = 0; i < Wcopy.Split('|').Length; i++)
                                    {
                                        string sOption = Wcopy.Split('|')[i];
                                        if (sSx == sOption)
                                        {
                                            Mresult += "<option value=\"" + sOption + "\" selected>" + sOption + "</option>";
                                        }
                                        else
                                        {
                                            Mresult += "<option value=\"" + sOption + "\">" + sOption + "</option>";
                                        }
                                    }
                                    Mresult += "</select>";
                                    Mresult += "</td><td>\n";
                                    Mresult += HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Xg, "submit", "antjk", "");
                                    Mresult += HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest, "");
                                    Mresult += HdhStruct.BtnSubHide("CallalorType", CallalorType, "");
                                    Mresult += HdhStruct.BtnSubHide("DMbSj", "add", "");
                                    Mresult += HdhStruct.BtnSubHide("CallalorId", sId, "");
                                    Mresult += HdhStruct.BtnSubHide("CallalorLx", sLb, "");
                                    // Only a top-level directory gets the link to manage its
                                    // children, which reloads this view with CallalorLx set to the
                                    // item's id. An item containing "|url|" gets a link to the url
                                    // module, with DoLx=menu and the item id as CallalorFromId.
                                    if (CallalorLx == "0" && sSx == "0")
                                    {
                                        Mresult += HdhStruct.FunAnBackHrefCss(Gh, "管理子菜单", sLx + "&CallalorLx=" + sId, "anonered", "auto");

                                    }
                                    if (sSx.IndexOf("|url|") >= 0)
                                    {
                                        Mresult += HdhStruct.FunAnBackHrefCss(Gh, "选指向模块", "?CallalorKenbest=url&DoLx=menu&CallalorFromId=" + sId, "anonered", "auto");
                                    }
                                    // The delete, up and down links reuse the current sLx, which
                                    // keeps the tab and the level, and add DMbSj and CallalorId.
                                    // Each link asks for confirmation with its Tsxx text.
                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, sLx + "&DMbSj=del&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Qdsccjl);
                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx("∧", sLx + "&DMbSj=upp&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Xqyyw);
                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx("∨", sLx + "&DMbSj=dnn&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Xhyyw);
                                    Mresult += "</td></tr>\n";
                                    Mresult += "</form>\n";
                                }
                                dt.Clear();
                                dt.Dispose();
                            }
                            Mresult += "</table>\n";
                            break;
                    }
                    break;

                // Token tab. It shows the cached access token from CallalorGzjk and its expiry,
                // and on request fetches a new token directly from the API.
                case "gjjk":

                    switch (DMbSj)
                    {
                        case "ok":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            // Asks the token endpoint using the AppID and AppSecret loaded from
                            // the entity, without looking at the cached expiry first. If the
                            // response has no access_token, the raw response is passed to
                            // AldaRaOver.
                            Url = "https://api.weixin.qq.com/cgi-bin/token?grant_type=client_credential&appid=" + CallalorGzptYyid + "&secret=" + CallalorGzptYyms;
                            ticket = AldaRaWebRequest.DGetPostUrlData(Url, "get", "text/html", "utf-8");
                            if (AldaRaFun.AldaRaGetJsonValue(ticket, "access_token") == "")// 未取得access_token（如IP或密钥有错）
                            {
                                AldaRaFun.AldaRaOver(ticket);
                            }
                            CallalorKey = AldaRaFun.AldaRaGetJsonValue(ticket, "access_token");
                            // The expiry is the current time plus expires_in seconds, stored as
                            // DateTime.ToString text. For example, 7200 received at 10:00 stores
                            // 12:00 on the same day. Convert.ToInt32 throws if expires_in is
                            // missing or not a number.
                            CallalorKeyword = AldaRaFun.AldaRaGetJsonValue(ticket, "expires_in");
                            DateTime time = DateTime.Now;
                            time = time.AddSeconds(Convert.ToInt32(CallalorKeyword));
                            CallalorKeyword = time.ToString();
                            // This update finds the CallalorGzjk row by AppID and AppSecret rather
                            // than by platform code.
                            sSql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorAccessToken='" + SqlText(CallalorKey) + "',CallalorAccessTime='" + SqlText(CallalorKeyword) + "' where CallalorYyid='" + SqlText(CallalorGzptYyid) + "' And CallalorYyms='" + SqlText(CallalorGzptYyms) + "'";
                            AldaRaData.ExecuteCmd(sSql);
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorType=" + CallalorType);
                            break;
                        default:

                            // When Gh.AldaRaDataType is "3", the expiry column is cast to text so
                            // that GetFieldValue reads a string. The token is shown in a textarea,
                            // next to a button that runs DMbSj=ok.
                            sSql = "select CallalorAccessToken," + (Gh.AldaRaDataType.Equals("3") ? "cast(CallalorAccessTime as text) " : " CallalorAccessTime ") + " CallalorAccessTime From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorYyid='" + SqlText(CallalorGzptYyid) + "' And CallalorYyms='" + SqlText(CallalorGzptYyms) + "'";
                            CallalorKey = AldaRaData.GetFieldValue(sSql, "CallalorAccessToken");
                            CallalorKeyword = AldaRaData.GetFieldValue(sSql, "CallalorAccessTime");
                            Mresult += HdhStruct.AdminRightTop("access_token是公众号的全局唯一票据", "");
                            Mresult += HdhStruct.AdminRightL();
                            Mresult += HdhStruct.BtnSubList("acn", "过期时间：" + CallalorKeyword, "text", "\" style=\"width:300px;", "") +
                             "<br />";
                            Mresult += "<textarea style='width:300px;height:100px;'>" + CallalorKey + "</textarea><br>";
                            Mresult += HdhStruct.FunAnBackHrefCss(Gh, "获取access_token", sLx + "&CallalorType=" + CallalorType + "&DMbSj=ok", "anred", "auto");
                            Mresult += HdhStruct.AdminRightR();
                            Mresult += HdhStruct.AdminRightFot("divelse", "38px");

                            break;
                    }
                    break;

                // Makes the chosen platform the default. It first clears CallalorMrYn on every
                // enabled row of this type, then sets 'y' on the row whose CallalorDh matches.
                // Running these in the other order would clear the new default as well.
                case "xzch":
                    CallalorLx = AldaRaFun.AldaRaRequest("CallalorLx", 0).ToString();
                    BeltedorAdminMain.AdminIsDemo(Gh);
                    sSql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMrYn='n' Where  CallalorLb=" + CallalorGzptType + " And CallalorYn='y'";
                    AldaRaData.ExecuteCmd(sSql);
                    sSql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMrYn='y' Where CallalorDh='" + SqlText(CallalorLx) + "' And CallalorLb=" + CallalorGzptType + " And CallalorYn='y'";
                    AldaRaData.ExecuteCmd(sSql);
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                    break;

                // Saves the basic settings form. Most fields are cut by AldaRaRequestSubStr to a
                // maximum length, for example 50 for the name and the AppID, 150 for the follow
                // address and the introduction, and 1 for CallalorGjrz.
                case "jkok":
                    BeltedorAdminMain.AdminIsDemo(Gh);
                    Sxbts = AldaRaFun.AldaRaRequest("CallalorSxbts", 0);
                    Sbsj = AldaRaFun.AldaRaRequest("CallalorSbsj", 0);
                    Xbsj = AldaRaFun.AldaRaRequest("CallalorXbsj", 0);
                    Tslr = AldaRaFun.AldaRaRequestSubStr("CallalorTslr", 50, 0);
                    CallalorGzptGzhMc = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50, 0);
                    CallalorGzptGzhGzh = AldaRaFun.AldaRaRequestSubStr("CallalorGzh", 50, 0);
                    CallalorGzptGzhYsid = AldaRaFun.AldaRaRequestSubStr("CallalorYsid", 50, 0);
                    CallalorGzptGzhToken = AldaRaFun.AldaRaRequestSubStr("CallalorToKen", 50, 0);
                    CallalorGzptGzhYx = AldaRaFun.AldaRaRequestSubStr("CallalorYx", 50, 0);
                    CallalorGzptGzhGjrz = AldaRaFun.AldaRaRequestSubStr("CallalorGjrz", 1, 0);
                    CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx", 0)).ToString();
                    CallalorGzptGzhGzwz = AldaRaFun.AldaRaRequestSubStr("CallalorGzwz", 150, 0);
                    CallalorGzptGzhJbjs = AldaRaFun.AldaRaRequestSubStr("CallalorJbjs", 150, 0);
                    CallalorGzptYyid = AldaRaFun.AldaRaRequestSubStr("CallalorYyid", 50, 0);
                    CallalorGzptYyms = AldaRaFun.AldaRaRequestSubStr("CallalorYyms", 50, 0);
                    // A CallalorGzjk row is looked up by CallalorSspt equal to the platform code.
                    // If one exists it is updated, otherwise a new row is inserted.
                    sSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + SqlText(CallalorGzptType1) + "'";
                    if (AldaRaData.CountCmd(sSql) > 0)
                    {
                        sSql = "select CallalorYyid,CallalorYyms From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + SqlText(CallalorGzptType1) + "'";
                        sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorYyid");
                        sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorYyms");
                        // When a real AppID is stored (not "n" and not empty) and either the AppID
                        // or the AppSecret changes, the cached token is set to 'n' and its time to
                        // a past time. This makes GetAccessToken see an expired token and fetch a
                        // new one with the new credentials.
                        if (sOtherId != "n" && !string.IsNullOrEmpty(sOtherId))
                        {
                            // 应用ID或密钥改变后，原access_token作废
                            if (sOtherId != CallalorGzptYyid || sOtherPl != CallalorGzptYyms)
                            {
                                sSql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorYyid='" + SqlText(CallalorGzptYyid) + "',CallalorYyms='" + SqlText(CallalorGzptYyms) + "'" +
                                    ",CallalorAccessToken='n',CallalorAccessTime='1980/03/27 8:29:32'" +
                                    " where CallalorSspt='" + SqlText(CallalorGzptType1) + "'";
                                AldaRaData.ExecuteCmd(sSql);
                            }
                        }
                        // Writes all the submitted settings to the platform's row. CallalorLx
                        // comes from AldaRaGetNum, so it is concatenated unquoted as a number.
                        sSql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorMc='" + SqlText(CallalorGzptGzhMc) + "',CallalorGzh='" + SqlText(CallalorGzptGzhGzh) + "',CallalorYsid='" + SqlText(CallalorGzptGzhYsid) + "'" +
                            ",CallalorToken='" + SqlText(CallalorGzptGzhToken) + "',CallalorYx='" + SqlText(CallalorGzptGzhYx) + "',CallalorGjrz='" + SqlText(CallalorGzptGzhGjrz) + "',CallalorLx=" + CallalorLx + ",CallalorGzwz='" + SqlText(CallalorGzptGzhGzwz) + "'" +
                            ",CallalorJbjs='" + SqlText(CallalorGzptGzhJbjs) + "',CallalorYyid='" + SqlText(CallalorGzptYyid) + "',CallalorYyms='" + SqlText(CallalorGzptYyms) + "', CallalorSxbts='" + SqlText(Sxbts) + "',CallalorSbsj='" + SqlText(Sbsj) + "',CallalorXbsj='" + SqlText(Xbsj) + "'" +
                            ",CallalorTslr='" + SqlText(Tslr) + "'" +
                            " where CallalorSspt='" + SqlText(CallalorGzptType1) + "'";
                    }
                    else
                    {
                        // Creates the platform's first CallalorGzjk row from the same fields, with
                        // CallalorSsPt set to the current platform code.
                        sSql = "insert into " + AllVar.SjkQz() + "CallalorGzjk(CallalorSsPt,CallalorMc,CallalorGzh,CallalorYsid,CallalorToKen,CallalorYx,CallalorGjrz,CallalorLx,CallalorGzwz,CallalorJbjs,CallalorYyid,CallalorYyms,CallalorSxbts,CallalorSbsj,CallalorXbsj,CallalorTslr) " +
                            " values('" + SqlText(CallalorGzptType1) + "','" + SqlText(CallalorGzptGzhMc) + "','" + SqlText(CallalorGzptGzhGzh) + "','" + SqlText(CallalorGzptGzhYsid) + "','" + SqlText(CallalorGzptGzhToken) + "','" + SqlText(CallalorGzptGzhYx) + "','" + SqlText(CallalorGzptGzhGjrz) + "'," + CallalorLx + ",'" + SqlText(CallalorGzptGzhGzwz) + "','" + SqlText(CallalorGzptGzhJbjs) + "','" + SqlText(CallalorGzptYyid) + "','" + SqlText(CallalorGzptYyms) + "','" + SqlText(Sxbts) + "','" + SqlText(Sbsj) + "','" + SqlText(Xbsj) + "','" + SqlText(Tslr) + "')";
                    }
                    AldaRaData.ExecuteCmd(sSql);
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                    break;

                // Sets CallalorYn to 'n' on the platform's enabled CallalorGzjk row, then
                // redirects through FunTsxx.
                case "ghgzh":
                    BeltedorAdminMain.AdminIsDemo(Gh);
                    sSql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorYn='n' Where CallalorSsPt='" + SqlText(CallalorGzptType1) + "' and  CallalorYn='y'";
                    AldaRaData.ExecuteCmd(sSql);
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                    break;

                // Reply tab with three levels: keyword groups (CallalorHflb rows with CallalorLb
                // 0), keywords (CallalorHflb rows whose CallalorLb is a group id) and replies
                // (CallalorHflr rows whose CallalorLb is a keyword id). CallalorLx carries the
                // current group and CallalorZl the current keyword.
                case "gzhhf":
                    sLx += "&CallalorType=" + CallalorType;

                    DFor = AldaRaFun.AldaRaRequest("DFor", 0);
                    // AldaRaAdminKjL, AldaRaAdminKjC and AldaRaAdminKjR frame the tab. The tree of
                    // groups and keywords is drawn before KjC, and the content chosen by DMbSj
                    // after it.
                    Mresult += HdhStruct.AldaRaAdminKjL();
                    Mresult += HdhStruct.FunAnBackHrefCss(Gh, AllVar.BrivaRaCd.Split(',')[7], sLxHf + "&CallalorType=" + CallalorType + "&DMbSj=lb", "danred", "auto");
                    // Draws the groups in CallalorPl order. The group whose id equals CallalorLx
                    // is wrapped in bold, and only that group's keywords are listed under it. A
                    // group link sets DMbSj=lb, while a keyword link sets CallalorZl with no
                    // DMbSj, so it opens the reply list.
                    sSql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorHflb where CallalorLb=0 Order By CallalorPl Asc";
                    using (DataTable dt = AldaRaData.GetDataTable(sSql))
                        foreach (DataRow dr in dt.Rows)
                        {
                            sId = dr[0].ToString();
                            sMc = dr[1].ToString();
                            if (CallalorLx == sId)
                            {

                                Mresult += "<b>" + HdhStruct.FunAnBackHrefCss(Gh, "·" + sMc, sLxHf + "&CallalorType=" + CallalorType + "&DMbSj=lb&CallalorLx=" + sId, "danred", "auto") + "</b>\n";
                            }
                            else
                            {
                                Mresult += HdhStruct.FunAnBackHrefCss(Gh, "·" + sMc, sLxHf + "&CallalorType=" + CallalorType + "&DMbSj=lb&CallalorLx=" + sId, "danred", "auto");
                            }
                            if (sId == CallalorLx)
                            {
                                sSql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorHflb where CallalorLb=" + CallalorLx + " Order By CallalorPl Asc";


                                using (DataTable dtt = AldaRaData.GetDataTable(sSql))
                                    foreach (DataRow dtr in dtt.Rows)
                                    {
                                        sOtherId = dtr[0].ToString();
                                        sOtherPl = dtr[1].ToString();
                                        // Bolds the keyword whose id equals CallalorZl. Its link
                                        // keeps the group in CallalorLx, so after navigation the
                                        // tree stays open at the same group.
                                        if (sOtherId == CallalorZl)
                                        {
                                            Mresult += "<b>" + HdhStruct.FunAnBackHrefCss(Gh, "·" + sOtherPl, sLxHf + "&CallalorType=" + CallalorType + "&CallalorLx=" + sId + "&CallalorZl=" + sOtherId, "dangreen", "auto") + "</b>\n";
                                        }
                                        else
                                        {
                                            Mresult += HdhStruct.FunAnBackHrefCss(Gh, "·" + sOtherPl, sLxHf + "&CallalorType=" + CallalorType + "&CallalorLx=" + sId + "&CallalorZl=" + sOtherId, "dangreen", "auto");
                                        }
                                    }

                            }
                        }

                    Mresult += HdhStruct.AldaRaAdminKjC("");
                    // CallalorLx is re-read from the request without AldaRaGetNum. It is used only
                    // in the redirect query strings of the reply actions below.
                    CallalorLx = AldaRaFun.AldaRaRequest("CallalorLx", 0);
                    switch (DMbSj)
                    {
                        // Moves a reply up within keyword CallalorZl, by swapping CallalorPl with
                        // the next lower value among that keyword's replies. The existence check
                        // also requires the reply to belong to CallalorZl.
                        case "upp":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            websafe.OutFeiFa(sId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                            sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorGzptOnlyId;
                            if (AldaRaData.CountCmd(sSql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                            }
                            sSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorGzptOnlyId;
                            sPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                            sSql = "select count(CallalorPl) from " + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + " and  CallalorPl<" + sPl;
                            if (AldaRaData.CountCmd(sSql) > 0)
                            {
                                sSql = "select CallalorId,CallalorPl from " + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + " and  CallalorPl<" + sPl + "  order by CallalorPl desc";
                                sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorId");
                                sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                sSql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorPl=" + sOtherPl + " Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorGzptOnlyId;
                                AldaRaData.ExecuteCmd(sSql);
                                sSql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorPl=" + sPl + " Where CallalorLb=" + CallalorZl + " and  CallalorId=" + sOtherId;
                                AldaRaData.ExecuteCmd(sSql);
                            }
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl);
                            break;
                        // Moves a reply down within keyword CallalorZl, swapping with the smallest
                        // higher CallalorPl among that keyword's replies. The redirect keeps both
                        // CallalorLx and CallalorZl.
                        case "dnn":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            websafe.OutFeiFa(sId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                            sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorGzptOnlyId;
                            if (AldaRaData.CountCmd(sSql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                            }
                            sSql = "select CallalorPl from " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorGzptOnlyId;
                            sPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                            sSql = "select count(CallalorPl) from " + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + " and  CallalorPl>" + sPl;
                            if (AldaRaData.CountCmd(sSql) > 0)
                            {
                                sSql = "select CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + " and  CallalorPl>" + sPl + "  order by CallalorPl Asc";
                                sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorId");
                                sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                sSql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorPl=" + sOtherPl + " Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorGzptOnlyId;
                                AldaRaData.ExecuteCmd(sSql);
                                sSql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorPl=" + sPl + " Where CallalorLb=" + CallalorZl + " and  CallalorId=" + sOtherId;
                                AldaRaData.ExecuteCmd(sSql);
                            }
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl);
                            break;
                        // Group and keyword management. DMbSj=lb is appended to sLx so that every
                        // link and redirect built below stays in this list mode. DFor carries the
                        // third-level action.
                        case "lb":
                            sLx = sLx + "&DMbSj=" + DMbSj;
                            DFor = AldaRaFun.AldaRaRequest("DFor", 0);
                            switch (DFor)
                            {
                                // Saves a group or keyword in CallalorHflb. Id 0 inserts and any
                                // other id updates. CallalorLx gives the level: 0 for a group, or
                                // the group id for a keyword.
                                case "add":
                                    BeltedorAdminMain.AdminIsDemo(Gh);
                                    sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                                    websafe.OutFeiFa(sId, "");
                                    CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                                    sMc = AldaRaFun.AldaRaRequest("CallalorMc", 0);
                                    sSx = AldaRaFun.AldaRaRequest("CallalorSx", 0);
                                    CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx", 0)).ToString();
                                    AldaRaVoid.AldaRaSubEmptyBack(sMc, "名称不能为空！");
                                    if (CallalorGzptOnlyId != "0")
                                    {
                                        sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorGzptOnlyId;
                                        if (AldaRaData.CountCmd(sSql) == 0)
                                        {
                                            AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                                        }
                                        sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorMc='" + SqlText(sMc) + "',CallalorSx='" + SqlText(sSx) + "',CallalorLb=" + CallalorLx + "  where CallalorId=" + CallalorGzptOnlyId;
                                    }
                                    else
                                    {
                                        // The insert path refuses a name that already exists under
                                        // the same CallalorLb, then appends the new row after the
                                        // largest non-negative CallalorPl at that level, or at 0
                                        // when the level has none.
                                        sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorMc='" + SqlText(sMc) + "' and CallalorLb=" + CallalorLx + " ";
                                        if (AldaRaData.CountCmd(sSql) > 0)
                                        {
                                            AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Sjyjcz);
                                        }
                                        sSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorHflb where CallalorPl>=0 and CallalorLb=" + CallalorLx;
                                        if (AldaRaData.CountCmd(sSql) > 0)
                                        {
                                            sSql = "select Max(CallalorPl) CallalorPl from " + AllVar.SjkQz() + "CallalorHflb Where CallalorPl>=0 and CallalorLb=" + CallalorLx + " order by CallalorPl Desc";
                                            sPl = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(sSql, "CallalorPl")) + 1);
                                        }
                                        else
                                        {
                                            sPl = "0";
                                        }
                                        sSql = "insert into " + AllVar.SjkQz() + "CallalorHflb (CallalorMc,CallalorSx,CallalorPl,CallalorLb) values('" + SqlText(sMc) + "','" + SqlText(sSx) + "'," + sPl + "," + CallalorLx + ")";
                                    }
                                    AldaRaData.ExecuteCmd(sSql);
                                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx);
                                    break;
                                // Deletes a group or keyword. Error_Qxscclmxzl is reported when
                                // CallalorWzLr has rows whose CallalorLb equals this id.
                                case "del":
                                    BeltedorAdminMain.AdminIsDemo(Gh);
                                    sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                                    websafe.OutFeiFa(sId, "");
                                    CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                                    sSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorGzptOnlyId;
                                    if (AldaRaData.CountCmd(sSql) > 0)
                                    {
                                        AldaRaFun.FunHistoryBack(Varcw.Error_Qxscclmxzl);
                                    }
                                    sSql = "delete from " + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorGzptOnlyId;
                                    AldaRaData.ExecuteCmd(sSql);
                                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                                    break;
                                // Moves a CallalorHflb row up by swapping CallalorPl with the row
                                // that has the next lower value.
                                case "upp":
                                    BeltedorAdminMain.AdminIsDemo(Gh);
                                    sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                                    websafe.OutFeiFa(sId, "");
                                    CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                                    sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorGzptOnlyId;
                                    if (AldaRaData.CountCmd(sSql) == 0)
                                    {
                                        AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                                    }
                                    sSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorGzptOnlyId;
                                    sPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                    sSql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorPl<" + sPl;
                                    if (AldaRaData.CountCmd(sSql) > 0)
                                    {
                                        sSql = "select CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorPl<" + sPl + "  order by CallalorPl desc";
                                        sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorId");
                                        sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                        sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorPl=" + sOtherPl + " Where CallalorId=" + CallalorGzptOnlyId;
                                        AldaRaData.ExecuteCmd(sSql);
                                        sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorPl=" + sPl + " Where CallalorId=" + sOtherId;
                                        AldaRaData.ExecuteCmd(sSql);
                                    }
                                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                                    break;
                                // Moves a CallalorHflb row down by swapping CallalorPl with the
                                // row that has the next higher value.
                                case "dnn":
                                    BeltedorAdminMain.AdminIsDemo(Gh);
                                    sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                                    websafe.OutFeiFa(sId, "");
                                    CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                                    sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorGzptOnlyId;
                                    if (AldaRaData.CountCmd(sSql) == 0)
                                    {
                                        AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                                    }
                                    sSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorGzptOnlyId;
                                    sPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                    sSql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorPl>" + sPl;
                                    if (AldaRaData.CountCmd(sSql) > 0)
                                    {
                                        sSql = "select CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorPl>" + sPl + "  order by CallalorPl Asc";
                                        sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorId");
                                        sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                        sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorPl=" + sOtherPl + " Where CallalorId=" + CallalorGzptOnlyId;
                                        AldaRaData.ExecuteCmd(sSql);
                                        sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorPl=" + sPl + " Where CallalorId=" + sOtherId;
                                        AldaRaData.ExecuteCmd(sSql);
                                    }
                                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                                    break;
                                // Sets the default-follow reply. It clears CallalorGz on every row
                                // that has it, then sets it on the chosen row, so that at most one
                                // row stays marked. The row's CallalorLb is read back so the
                                // redirect returns to its group.
                                case "gzwm":
                                    BeltedorAdminMain.AdminIsDemo(Gh);
                                    sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                                    websafe.OutFeiFa(sId, "");
                                    CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                                    sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorGz='n' Where CallalorGz='y'";
                                    AldaRaData.ExecuteCmd(sSql);
                                    sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorGz='y' Where CallalorId=" + CallalorGzptOnlyId;
                                    AldaRaData.ExecuteCmd(sSql);
                                    sSql = "select CallalorLb From  " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorGzptOnlyId;
                                    CallalorLx = AldaRaData.GetFieldValue(sSql, "CallalorLb");
                                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx);
                                    break;
                                // Clears CallalorGz on the chosen row only, then redirects to the
                                // row's group.
                                case "qxgz":
                                    BeltedorAdminMain.AdminIsDemo(Gh);
                                    sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                                    websafe.OutFeiFa(sId, "");
                                    CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                                    sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorGz='n' Where CallalorId=" + CallalorGzptOnlyId;
                                    AldaRaData.ExecuteCmd(sSql);
                                    sSql = "select CallalorLb From  " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorGzptOnlyId;
                                    CallalorLx = AldaRaData.GetFieldValue(sSql, "CallalorLb");
                                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx);
                                    break;
                                // Sets the general reply the same way as gzwm, but on CallalorTy.
                                // Every marked row is cleared first, then only the chosen row is
                                // set.
                                case "tyhf":
                                    BeltedorAdminMain.AdminIsDemo(Gh);
                                    sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                                    websafe.OutFeiFa(sId, "");
                                    CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                                    sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorTy='n' Where CallalorTy='y'";
                                    AldaRaData.ExecuteCmd(sSql);
                                    sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorTy='y' Where CallalorId=" + CallalorGzptOnlyId;
                                    AldaRaData.ExecuteCmd(sSql);
                                    sSql = "select CallalorLb From  " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorGzptOnlyId;
                                    CallalorLx = AldaRaData.GetFieldValue(sSql, "CallalorLb");
                                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx);
                                    break;
                                // Clears CallalorTy on the chosen row and returns to its group.
                                case "qxty":
                                    BeltedorAdminMain.AdminIsDemo(Gh);
                                    sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                                    websafe.OutFeiFa(sId, "");
                                    CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                                    sSql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorTy='n' Where  CallalorId=" + CallalorGzptOnlyId;
                                    AldaRaData.ExecuteCmd(sSql);
                                    sSql = "select CallalorLb From  " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorGzptOnlyId;
                                    CallalorLx = AldaRaData.GetFieldValue(sSql, "CallalorLb");
                                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx);
                                    break;
                                // Draws the list for one level. With CallalorLx 0 it lists groups,
                                // and the add form has no attribute. Otherwise it lists the
                                // keywords of group CallalorLx, with attribute options paired by
                                // index from SysGzhHfdm (values) and SysGzhHfsm (labels).
                                default:
                                    CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx", 0)).ToString();
                                    Mresult += "<table width=\"100%\" class=\"lb\" cellspacing=\"0\">\n";
                                    Mresult += "<form action=\"?action=ok\" method=\"post\">\n";
                                    Mresult += "<tr>\n";
                                    if (CallalorLx == "0")
                                    {
                                        Mresult += "<td width=\"10\"></td><td width=\"80\"><b>关键词分组：</a></td>\n";
                                    }
                                    else
                                    {
                                        Mresult += "<td width=\"10\"></td><td width=\"80\"><b>关键词名称：</a></td>\n";
                                    }
                                    Mresult += "<td>" + HdhStruct.BtnSubList("CallalorMc", "", "text", "", "");
                                    if (CallalorLx != "0")
                                    {
                                        Mresult += "   <b>属性：</b>";
                                        Mresult += "<select name=CallalorSx size=1>";
                                        // The option values and labels come from two separate
                                        // comma lists read at the same index. For example,
                                        // "text,news" paired with two labels gives two options
                                        // whose values are text and news.
                                        for (int i = 0; i < AllVar.SysGzhHfdm.Split(',').Length; i++)
                                        {
                                            Mresult += "<option value=\"" + AllVar.SysGzhHfdm.Split(',')[i] + "\">" + AllVar.SysGzhHfsm.Split(',')[i] + "</option>";
                                        }
                                        Mresult += "</select>";
                                    }
                                    Mresult += "</td><td>\n";
                                    Mresult += HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Tj, "submit", "antjk", "");
                                    Mresult += HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest, "");
                                    Mresult += HdhStruct.BtnSubHide("CallalorType", CallalorType, "");
                                    Mresult += HdhStruct.BtnSubHide("DMbSj", DMbSj, "");
                                    Mresult += HdhStruct.BtnSubHide("DFor", "add", "");
                                    Mresult += HdhStruct.BtnSubHide("CallalorLx", CallalorLx, "");
                                    Mresult += HdhStruct.BtnSubHide("CallalorId", "0", "");
                                    if (CallalorLx != "0")
                                    {
                                        Mresult += HdhStruct.FunAnBackHrefCss(Gh, "返回关键词分组", sLx, "anonered", "auto");
                                    }
                                    Mresult += "</td></tr>\n";
                                    Mresult += "</form>\n";
                                    sSql = "select CallalorId,CallalorMc,CallalorLb,CallalorSx,CallalorGz,CallalorTy from " + AllVar.SjkQz() + "CallalorHflb where CallalorLb=" + CallalorLx + "  Order by CallalorPl Asc";
                                    using (DataTable dt = AldaRaData.GetDataTable(sSql))
                                    {
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            sId = dr[0].ToString();
                                            sMc = dr[1].ToString();
                                            sLb = dr[2].ToString();
                                            sSx = dr[3].ToString();
                                            sGz = dr[4].ToString();
                                            sTy = dr[5].ToString();
                                            Mresult += "<form action=\"?action=ok\" method=\"post\">\n";
                                            Mresult += "<tr>\n";
                                            if (CallalorLx == "0")
                                            {
                                                Mresult += "<td width=\"10\"></td><td width=\"100\"><b>关键词分组：</a></td>\n";
                                            }
                                            else
                                            {
                                                Mresult += "<td width=\"10\"></td><td><b>关键词：</a></td>\n";
                                            }
                                            Mresult += "<td>";
                                            Mresult += HdhStruct.BtnSubList("CallalorMc", sMc, "text", "", "");
                                            // A group row submits a hidden CallalorSx of "n",
                                            // because groups have no reply type.
                                            if (CallalorLx == "0")
                                            {
                                                Mresult += HdhStruct.BtnSubHide("CallalorSx", "n", "");
                                            }
                                            else
                                            {
                                                Mresult += "   <b>属性：</b>";
                                                Mresult += "<select name=CallalorSx size=1>";
                                                for (int i = 0; i < AllVar.SysGzhHfdm.Split(',').Length; i++)
                                                {
                                                    if (sSx == AllVar.SysGzhHfdm.Split(',')[i])
                                                    {
                                                        Mresult += "<option value=\"" + AllVar.SysGzhHfdm.Split(',')[i] + "\" selected>" + AllVar.SysGzhHfsm.Split(',')[i] + "</option>";
                                                    }
                                                    else
                                                    {
                                                        Mresult += "<option value=\"" + AllVar.SysGzhHfdm.Split(',')[i] + "\">" + AllVar.SysGzhHfsm.Split(',')[i] + "</option>";
                                                    }
                                                }
                                                Mresult += "</select>";
                                            }
                                            Mresult += "</td><td>\n";
                                            Mresult += HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Tj, "submit", "antjk", "");
                                            Mresult += HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest, "");
                                            Mresult += HdhStruct.BtnSubHide("CallalorType", CallalorType, "");
                                            Mresult += HdhStruct.BtnSubHide("DMbSj", DMbSj, "");
                                            Mresult += HdhStruct.BtnSubHide("DFor", "add", "");
                                            Mresult += HdhStruct.BtnSubHide("CallalorId", sId, "");
                                            Mresult += HdhStruct.BtnSubHide("CallalorLx", sLb, "");
                                            // A group row gets a link that reloads this list with
                                            // CallalorLx set to the group id, which shows that
                                            // group's keywords.
                                            if (CallalorLx == "0")
                                            {
                                                Mresult += HdhStruct.FunAnBackHrefCss(Gh, "管理关键词", sLx + "&CallalorLx=" + sId, "anonered", "auto");
                                            }
                                            Mresult += HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, sLx + "&DFor=del&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Qdsccjl);
                                            Mresult += HdhStruct.FunAnBackHrefCssTsxx("∧", sLx + "&DFor=upp&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Xqyyw);
                                            Mresult += HdhStruct.FunAnBackHrefCssTsxx("∨", sLx + "&DFor=dnn&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Xhyyw);
                                            // A keyword row gets extra links: add a reply, and
                                            // switch the default-follow and general-reply marks on
                                            // or off. The link shown for each mark depends on the
                                            // row's current CallalorGz or CallalorTy value.
                                            if (CallalorLx != "0")
                                            {
                                                // Builds the add-reply link, then removes the
                                                // list-mode part. For example, sLx ending
                                                // "&DMbSj=lb" plus
                                                // "&CallalorLx=3&CallalorZl=9&DMbSj=add" becomes a
                                                // link whose only DMbSj is add.
                                                Mresult += HdhStruct.FunAnBackHrefCss(Gh, "增加回复", (sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + sId + "&DMbSj=add").Replace("&DMbSj=" + DMbSj, ""), "anonegreen", "auto");
                                                if (sGz == "y")
                                                {
                                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx("取消默认关注回复", sLx + "&DFor=qxgz&CallalorId=" + sId, "anonered", "确定取消此默认关注回复？");
                                                }
                                                else
                                                {
                                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx("设为默认关注", sLx + "&DFor=gzwm&CallalorId=" + sId, "anblue", "确定设为默认关注回复？");
                                                }
                                                if (sTy == "y")
                                                {
                                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx("取消通用回复", sLx + "&DFor=qxty&CallalorId=" + sId, "anonered", "确定取消此通用回复？");
                                                }
                                                else
                                                {
                                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx("设为通用回复", sLx + "&DFor=tyhf&CallalorId=" + sId, "anblue", "确定设为通用回复？");
                                                }
                                            }
                                            Mresult += "</td></tr>\n";
                                            Mresult += "</form>\n";
                                        }
                                        dt.Clear();
                                        dt.Dispose();
                                    }
                                    Mresult += "</table>\n";
                                    break;
                            }
                            break;
                        // Saves a reply in CallalorHflr. sLb is the keyword chosen in the
                        // CallalorGjc select, so an edit can move a reply to another keyword. The
                        // fields are cut to 60, 150 and 200 characters.
                        case "aok":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)).ToString();
                            sMc = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 60, 0);
                            sTp = AldaRaFun.AldaRaRequestSubStr("CallalorTp", 150, 0);
                            sLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGjc", 0)).ToString();
                            sLr = AldaRaFun.AldaRaRequestSubStr("CallalorLr", 200, 0);
                            AldaRaVoid.AldaRaSubEmptyBack(sMc, "名称不能为空！");
                            if (CallalorGzptOnlyId != "0")
                            {
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr where CallalorId=" + CallalorGzptOnlyId;
                                if (AldaRaData.CountCmd(sSql) == 0)
                                {
                                    AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                                }
                                sSql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorMc='" + SqlText(sMc) + "',CallalorTp='" + SqlText(sTp) + "',CallalorLb=" + sLb + ",CallalorLr='" + SqlText(sLr) + "' where CallalorId=" + CallalorGzptOnlyId;
                            }
                            else
                            {
                                // The insert path refuses a duplicate title under the same
                                // keyword, then appends the reply after that keyword's largest
                                // non-negative CallalorPl, or at 0.
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr where CallalorMc='" + SqlText(sMc) + "' and CallalorLb=" + sLb + " ";
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Sjyjcz);
                                }
                                sSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorHflr where CallalorPl>=0 and CallalorLb=" + sLb;
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    sSql = "select Max(CallalorPl) CallalorPl from " + AllVar.SjkQz() + "CallalorHflr Where CallalorPl>=0 and CallalorLb=" + sLb + " order by CallalorPl Desc";
                                    sPl = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(sSql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    sPl = "0";
                                }
                                sSql = "insert into " + AllVar.SjkQz() + "CallalorHflr (CallalorMc,CallalorTp,CallalorLr,CallalorPl,CallalorLb) values('" + SqlText(sMc) + "','" + SqlText(sTp) + "','" + SqlText(sLr) + "'," + sPl + "," + sLb + ")";
                            }
                            AldaRaData.ExecuteCmd(sSql);
                            // Redirects with CallalorZl set to sLb, so the page shows the keyword
                            // that the reply now belongs to.
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + sLb);
                            break;
                        // Draws the add or edit form for one reply.
                        case "add":
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)).ToString();
                            // The maximum number of replies per keyword comes from
                            // WechatArticleCount in Self.config. A value of 0, whether unset or
                            // non-numeric, is replaced by 1.
                            int articleCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaXmlSelfVarGet("WechatArticleCount", "configuration", "~/Self.config"));
                            if (articleCount == 0)
                            {
                                articleCount = 1;
                            }
                            sMc = "";
                            sTp = "";
                            sLr = "";
                            // Reads the type of keyword CallalorZl, for example "text" or "news",
                            // to decide which form fields to show and which limit to apply.
                            Callalor18bg = AldaRaData.GetFieldValue("select CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorZl, "CallalorSx");
                            // A "text" keyword keeps one reply. When the request asks for a new
                            // reply and one already exists, the form opens that reply's id
                            // instead, so saving updates it rather than adding another.
                            if (Callalor18bg == "text" && CallalorGzptOnlyId == "0")
                            {
                                sSql = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl;
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    CallalorGzptOnlyId = AldaRaData.GetFieldValue("select CallalorId From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl, "CallalorId");
                                }
                            }
                            else if (CallalorGzptOnlyId == "0")
                            {
                                // For other keyword types, a new reply is refused once the count
                                // reaches the limit. For example, with a limit of 8 and 8 existing
                                // replies, FunHistoryBack reports the limit.
                                sSql = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl;
                                if (AldaRaData.CountCmd(sSql) >= articleCount)
                                {
                                    AldaRaFun.FunHistoryBack("多图文回复不能超过" + articleCount.ToString() + "条。");
                                }
                            }
                            // Loads the reply being edited. With id 0 no row matches, so the
                            // title, image and content fields stay empty.
                            sSql = "select CallalorMc,CallalorTp,CallalorLb,CallalorLr from " + AllVar.SjkQz() + "CallalorHflr Where CallalorId=" + CallalorGzptOnlyId;
                            using (DataTable dt = AldaRaData.GetDataTable(sSql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    sMc = dr[0].ToString();
                                    sTp = dr[1].ToString();
                                    sLr = dr[3].ToString();
                                }
                            }
                            Mresult += "<table border=0 cellpadding=5 cellspacing=0 class=lb style='width:500px;' >";
                            Mresult += "<form action=?action=ok method=post>";
                            Mresult += "<tr class=bt><td width=10></td>";
                            Mresult += "<td style='width:100px;'>项目</td>";
                            Mresult += "<td>内容</td>";
                            Mresult += "</tr>";
                            Mresult += "<tr><td width=10></td>";
                            Mresult += "<td witdh=100>回复标题</td>";
                            Mresult += "<td>";
                            Mresult += HdhStruct.BtnSubList("CallalorMc", sMc, "text", "", "");
                            Mresult += "</td>";
                            Mresult += "</tr>";
                            // A "text" keyword carries the image only in a hidden field. Other
                            // types show it as an editable text box.
                            if (Callalor18bg == "text")
                            {
                                Mresult += HdhStruct.BtnSubHide("CallalorTp", sTp, "");
                            }
                            else
                            {
                                Mresult += "<tr><td width=10></td>";
                                Mresult += "<td witdh=100>回复图片</td>";
                                Mresult += "<td>";
                                Mresult += HdhStruct.BtnSubList("CallalorTp", sTp, "text", "", "");
                                Mresult += "</td>";
                            }
                            Mresult += "</tr>";
                            Mresult += "<tr><td width=10></td>";
                            Mresult += "<td witdh=100>所属关键词</td>";
                            Mresult += "<td>";
                            Mresult += "<select name=CallalorGjc size=1>";
                            // The keyword select lists the keywords of group CallalorLx and
                            // preselects CallalorZl. Choosing another keyword moves the reply when
                            // the form is saved.
                            sSql = "select CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorHflb Where CallalorLb=" + AldaRaFun.AldaRaGetNum(CallalorLx);
                            using (DataTable dt = AldaRaData.GetDataTable(sSql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    sOtherId = dr[0].ToString();
                                    sOtherPl = dr[1].ToString();
                                    if (sOtherId == CallalorZl)
                                    {
                                        Mresult += "<option value=\"" + sOtherId + "\" selected>" + sOtherPl + "</option>";
                                    }
                                    else
                                    {
                                        Mresult += "<option value=\"" + sOtherId + "\">" + sOtherPl + "</option>";
                                    }
                                }
                            }
                            Mresult += "</select>";
                            Mresult += "</td>";
                            Mresult += "</tr>";
                            Mresult += "<tr><td width=10></td>";
                            Mresult += "<td witdh=100>回复内容</td>";
                            Mresult += "<td>";
                            Mresult += "<textarea name=CallalorLr style='width:200px;height:80px;'>" + sLr + "</textarea>";
                            Mresult += "</td>";
                            Mresult += "</tr>";
                            Mresult += "<tr><td width=10></td>";
                            Mresult += "<td witdh=100></td>";
                            Mresult += "<td>";
                            Mresult += HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Tj, "submit", "antjk", "");
                            Mresult += HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest, "");
                            Mresult += HdhStruct.BtnSubHide("CallalorType", CallalorType, "");
                            Mresult += HdhStruct.BtnSubHide("CallalorLx", CallalorLx, "");
                            Mresult += HdhStruct.BtnSubHide("CallalorZl", CallalorZl, "");
                            Mresult += HdhStruct.BtnSubHide("CallalorId", CallalorGzptOnlyId, "");
                            // The form posts DMbSj aok, which the save branch above handles. It
                            // also carries CallalorLx and CallalorZl so that the redirect lands
                            // back in the same place.
                            Mresult += HdhStruct.BtnSubHide("DMbSj", "aok", "");
                            Mresult += "</td>";
                            Mresult += "</tr>";
                            Mresult += "</form>";
                            Mresult += "</table>";
                            break;
                        // Default reply view: an add link, followed by a table of keyword
                        // CallalorZl's replies in CallalorPl order.
                        default:
                            Mresult += HdhStruct.FunAnBackHrefCss(Gh, "增加新的回复内容", sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=add", "an", "auto");
                            Callalor18bg = AldaRaData.GetFieldValue("select CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorZl, "CallalorSx");
                            Mresult += "<table width=\"100%\" class=\"lb\" cellspacing=\"0\">\n";
                            sSql = "select CallalorId,CallalorMc,CallalorLb,CallalorTp,CallalorLr,CallalorWz from " + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + "  Order by CallalorPl Asc";
                            Mresult += "<tr class=\"bt\"><td width=10></td>";
                            Mresult += "<td width=100>标题</td>";
                            Mresult += "<td width=100>回复图片</td>";
                            Mresult += "<td width=200>回复内容</td>";
                            Mresult += "<td>管理</td>";
                            Mresult += "<td width=10></td></tr>";
                            using (DataTable dt = AldaRaData.GetDataTable(sSql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    sId = dr[0].ToString();
                                    sMc = dr[1].ToString();
                                    sTp = dr[3].ToString();
                                    sLr = dr[4].ToString();
                                    Mresult += "<form action=\"?action=ok\" method=\"post\">\n";
                                    Mresult += "<tr><td width=10></td>";
                                    Mresult += "<td>" + sMc + "</td>\n";
                                    Mresult += "<td>";
                                    if (Callalor18bg == "news" && sTp.Length > 7)
                                    {
                                        if (sTp.Substring(0, 7) == "http://")
                                        {
                                            Mresult += "<img src='" + sTp + "' style='max-width:90%;max-height:40px;' />";
                                        }
                                        else
                                        {
                                            Mresult += "<img src='../" + sTp + "' style='max-width:90%;max-height:40px;' />";
                                        }
                                    }
                                    Mresult += "</td>\n";
                                    Mresult += "<td><textarea style='width:200px;height:40px;'>" + sLr + "</textarea></td>\n";
                                    Mresult += "<td>";
                                    Mresult += HdhStruct.FunAnBackHrefCss(Gh, BeltedorAllAn.An_Xg, sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=add&CallalorId=" + sId, "anblue", "auto");
                                    // Only "news" replies get the link that picks an image through
                                    // the sck module. Every reply gets the url-module link, with
                                    // DoLx=gzh and the reply id as CallalorFromId.
                                    if (Callalor18bg == "news")
                                    {
                                        Mresult += HdhStruct.FunAnBackHrefCss(Gh, "获取图片", "?CallalorKenbest=sck&get=ok&lx=gzhhf&CallalorFromId=" + sId, "anblue", "auto");
                                    }
                                    Mresult += HdhStruct.FunAnBackHrefCss(Gh, "获取网址", "?CallalorKenbest=url&DoLx=gzh&CallalorFromId=" + sId, "anblue", "auto");
                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=del&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Qdsccjl);
                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx("∧", sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=upp&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Xqyyw);
                                    Mresult += HdhStruct.FunAnBackHrefCssTsxx("∨", sLx + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=dnn&CallalorId=" + sId, "anblue", BeltedorAllTs.Tsxx_Xhyyw);
                                    Mresult += "</td>\n";
                                    Mresult += "<td width=10></td></tr>";
                                    Mresult += "</form>\n";
                                }
                                dt.Clear();
                                dt.Dispose();
                            }
                            Mresult += "</table>\n";
                            break;
                    }
                    Mresult += HdhStruct.AldaRaAdminKjR();

                    break;
                // Follow-image tab. It shows the follow picture (CallalorGzt) and the account QR
                // code (CallalorEwm) stored in CallalorGzjk, with links to pick or clear each one.
                case "gzhsz":
                    switch (DMbSj)
                    {
                        case "over":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            CallalorLx = AldaRaFun.AldaRaRequest("CallalorLx", 0);
                            // Clears one image column. The column name is "Callalor" plus the
                            // CallalorLx value passed through SqlName. For example, "gzt" sets
                            // CallalorGzt to 'n' and "ewm" sets CallalorEwm, and a value such as
                            // "gz-t" is reduced to "gzt".
                            sSql = "update " + AllVar.SjkQz() +
                                "CallalorGzjk Set Callalor" + SqlName(CallalorLx) +
                                "='n' Where CallalorSsPt='" + SqlText(CallalorGzptType1) + "' and  CallalorYn='y'";
                            AldaRaData.ExecuteCmd(sSql);
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorType=" + CallalorType);
                            break;
                        default:
                            // Reads both image paths for the current platform code, for display.
                            sSql = "select CallalorGzt,CallalorEwm From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + SqlText(CallalorGzptType1) + "'";
                            sTp = AldaRaData.GetFieldValue(sSql, "CallalorGzt");
                            sLr = AldaRaData.GetFieldValue(sSql, "CallalorEwm");


                            Mresult += "<table cellapdding=\"5\" width=100% cellspacing=0 class=\"lb\">";
                            Mresult += "<tr class=\"bt\"><td width=50% align=center >";
                            Mresult += "默认关注图";
                            Mresult += "</td><td width=50% align=center>";
                            Mresult += "公众号二维码";
                            Mresult += "</td></tr>";
                            // 默认关注信息图
                            Mresult += "<tr><td width=50%  ><div class=center>";
                            if (sTp != null && sTp.Length > 7)
                            {
                                if (sTp.Substring(0, 7) == "http://")
                                {
                                    Mresult += "<img src='" + sTp + "' style='max-width:90%;' />";
                                }
                                else
                                {
                                    Mresult += "<img src='../" + sTp + "' style='max-width:90%;' />";
                                }
                            }
                            else
                            {
                                Mresult += "点击下面选图";
                            }
                            //公众号二维码信息图
                            Mresult += "</div></td><td width=50% ><div class=center>";
                            if (sLr != null && sLr.Length > 7)
                            {
                                if (sLr.Substring(0, 7) == "http://")
                                {
                                    Mresult += "<img src='" + sLr + "' style='max-width:90%;' />";
                                }
                                else
                                {
                                    Mresult += "<img src='../" + sLr + "' style='max-width:90%;' />";
                                }
                            }
                            else
                            {
                                Mresult += "点击下面选图";
                            }
                            Mresult += "</td></tr>";
                            //选项按扭区
                            Mresult += "<tr ><td width=50% ><div class=center>";
                            // Each column gets a link that picks an image through the sck module,
                            // with lx gzhgzt or gzhewm, and a link that clears it with DMbSj=over
                            // and the matching CallalorLx.
                            Mresult += HdhStruct.FunAnBackHrefCss(Gh, "选取图片", "?CallalorKenbest=sck&get=ok&lx=gzhgzt", "anblue", "auto");
                            Mresult += HdhStruct.FunAnBackHrefCssTsxx("清除图片", sLx + "&CallalorType=" + CallalorType + "&DMbSj=over&CallalorLx=gzt", "anblue", "确定清除此图？");
                            Mresult += "</div></td><td width=50% ><div class=center>";
                            Mresult += HdhStruct.FunAnBackHrefCss(Gh, "选取图片", "?CallalorKenbest=sck&get=ok&lx=gzhewm", "anblue", "auto");
                            Mresult += HdhStruct.FunAnBackHrefCssTsxx("清除图片", sLx + "&CallalorType=" + CallalorType + "&DMbSj=over&CallalorLx=ewm", "anblue", "确定清除此图？");
                            Mresult += "</div></td></tr>";
                            Mresult += "</table>";
                            break;
                    }

                    break;
                // Platform-type tab. It manages the CallalorXtsz rows whose CallalorLb equals
                // CallalorGzptType; these are the same rows the selector at the top draws.
                case "lxgl":
                    switch (DMbSj)
                    {
                        // Saves a platform type. The raw id, name and code are each passed to
                        // websafe.OutFeiFa first. An id above 0 updates the row, and any other id
                        // inserts a new one.
                        case "addok":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId", 0), "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)).ToString();
                            CallalorGzptGzhMc = AldaRaFun.AldaRaRequest("CallalorMc", 0);
                            websafe.OutFeiFa(CallalorGzptGzhMc, "");
                            CallalorGzptGzhDh = AldaRaFun.AldaRaRequest("CallalorDh", 0);
                            websafe.OutFeiFa(CallalorGzptGzhDh, "");
                            CallalorGzptGzhYn = AldaRaFun.AldaRaRequest("CallalorYn", 0);
                            CallalorGzptGzhMrYn = AldaRaFun.AldaRaRequest("CallalorMrYn", 0);

                            // Convert.ToInt16 is applied to the numeric string from AldaRaGetNum.
                            // It throws OverflowException for ids outside the Int16 range.
                            if (Convert.ToInt16(CallalorGzptOnlyId) > 0)
                            {
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorGzptOnlyId;
                                if (AldaRaData.CountCmd(sSql) == 0)
                                {
                                    AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                                }
                                // When updating, the code must be unique among the other rows of
                                // this type. The update also writes CallalorLb, so the row stays
                                // under CallalorGzptType.
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where  CallalorId <>" + CallalorGzptOnlyId + " And CallalorDh='" + SqlText(CallalorGzptGzhDh) + "' And CallalorLb=" + CallalorGzptType;
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Sjyjcz);
                                }
                                sSql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMc='" + SqlText(CallalorGzptGzhMc) +
                                    "',CallalorDh='" + SqlText(CallalorGzptGzhDh) +
                                    "',CallalorYn='" + SqlText(CallalorGzptGzhYn) + "',CallalorMrYn='" + SqlText(CallalorGzptGzhMrYn) + "',CallalorLb=" + CallalorGzptType + "  where CallalorId=" + CallalorGzptOnlyId;
                            }
                            else
                            {
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + SqlText(CallalorGzptGzhDh) + "' And CallalorLb=" + CallalorGzptType;
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Sjyjcz);
                                }
                                sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + SqlText(CallalorGzptGzhDh) + "' And CallalorLb=" + CallalorGzptType;
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Sjyjcz);
                                }
                                // A new row goes after the largest non-negative CallalorPl of this
                                // type, or at 0 when there are none. For example, the existing
                                // values 0 and 3 give 4.
                                sSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorPl>=0 And CallalorLb=" + CallalorGzptType;
                                if (AldaRaData.CountCmd(sSql) > 0)
                                {
                                    sSql = "select Max(CallalorPl) CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorPl>=0 And CallalorLb=" + CallalorGzptType + "  order by CallalorPl Desc";
                                    sPl = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(sSql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    sPl = "0";
                                }
                                sSql = "insert into " + AllVar.SjkQz() + "CallalorXtsz(CallalorMc,CallalorYn,CallalorMrYn,CallalorPl,CallalorLb,CallalorDh) values('" + SqlText(CallalorGzptGzhMc) + "','" + SqlText(CallalorGzptGzhYn) + "','" + SqlText(CallalorGzptGzhMrYn) + "'," + sPl + "," + CallalorGzptType + ",'" + SqlText(CallalorGzptGzhDh) + "')";
                            }
                            AldaRaData.ExecuteCmd(sSql);
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorType=" + CallalorType);
                            break;
                        // Draws the add or edit form. CallalorId above 0 loads that row for
                        // editing. Otherwise CallalorCopy, when not 0, fills the new form from
                        // another row. The form posts DMbSj addok.
                        case "add":

                            var CallalorGzptOnlyType1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCopy", 0)).ToString();
                            CallalorGzptOnlyId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            websafe.OutFeiFa(CallalorGzptOnlyId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(CallalorGzptOnlyId).ToString();
                            CallalorGzptGzhYn = AldaRaFun.AldaRaRequest("CallalorYn", 0);
                            if (CallalorGzptGzhYn == "0" || CallalorGzptGzhYn == "1")
                                Mresult += HdhStruct.FunAnBackHref(Gh, "新增公众平台", sLx + "&CallalorYn=" + CallalorGzptGzhYn + "&CallalorType=" + CallalorType + "&CallalorType=add", "auto");

                            Mresult += "<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n";
                            Mresult += "<tr><td width=\"10\"></td><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n";

                            // In edit mode, "error!" is reported for an id with no row. The fields
                            // are then read from the first row of the result by column name.
                            if (AldaRaFun.AldaRaGetNum(CallalorGzptOnlyId) > 0)
                            {
                                if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorGzptOnlyId) == 0)
                                {
                                    AldaRaFun.FunHistoryBack("error!");
                                }
                                sSql = "select CallalorMc,CallalorYn,CallalorMrYn,CallalorDh From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorGzptOnlyId;

                                using (DataTable dt = AldaRaData.GetDataTable(sSql))
                                {
                                    CallalorGzptGzhMc = dt.Rows[0]["CallalorMc"].ToString();
                                    CallalorGzptGzhYn = dt.Rows[0]["CallalorYn"].ToString();
                                    CallalorGzptGzhMrYn = dt.Rows[0]["CallalorMrYn"].ToString();
                                    CallalorGzptGzhDh = dt.Rows[0]["CallalorDh"].ToString();
                                    dt.Clear();
                                    dt.Dispose();
                                }
                                Mresult += "公众平台类型维护";
                            }
                            else
                            {
                                HdhGetSub.SubDoIt(1);
                                CallalorGzptGzhMc = "";

                                Mresult += "新增公众平台类型";
                                // In copy mode, the same existence check applies to the source id.
                                // The source row's name, flags and code are then copied into the
                                // empty form.
                                if (CallalorGzptOnlyType1 != "0")
                                {
                                    if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorGzptOnlyType1) == 0)
                                    {
                                        AldaRaFun.FunHistoryBack("error!");
                                    }
                                    sSql = "select CallalorMc,CallalorYn,CallalorMrYn,CallalorDh From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorGzptOnlyType1;

                                    using (DataTable dt = AldaRaData.GetDataTable(sSql))
                                    {
                                        CallalorGzptGzhMc = dt.Rows[0]["CallalorMc"].ToString();
                                        CallalorGzptGzhYn = dt.Rows[0]["CallalorYn"].ToString();
                                        CallalorGzptGzhMrYn = dt.Rows[0]["CallalorMrYn"].ToString();
                                        CallalorGzptGzhDh = dt.Rows[0]["CallalorDh"].ToString();
                                        dt.Clear();
                                        dt.Dispose();
                                    }
                                }
                            }

                            Mresult += "</b></td></tr>\n";
                            Mresult += "<form action=\'?admin=ok\' method=\'post\'>\n";
                            Mresult += "<tr >\n";
                            Mresult += "<td></td><td width=\"100\"><span><b>公众平台名称:</b></span></td>\n";
                            Mresult += "<td><input type=\"text\" name=\"CallalorMc\" value=\"" + CallalorGzptGzhMc + "\"></td>\n";
                            Mresult += "</tr>\n";
                            Mresult += "<tr >\n";
                            Mresult += "<td></td><td width=\"100\"><span><b>公众平台代码:</b></span></td>\n";
                            Mresult += "<td><input type=\"text\" name=\"CallalorDh\" value=\"" + CallalorGzptGzhDh + "\"></td>\n";
                            Mresult += "</tr>\n";
                            Mresult += "<tr>\n";
                            Mresult += "<td></td><td><span><b>是否开启:</b></span></td>\n";
                            Mresult += "<td>";
                            Mresult += "<select size=\"1\" name=\"CallalorYn\" >";
                            // Each select marks its current value. Any enabled or default value
                            // other than "y" selects the n option.
                            if (CallalorGzptGzhYn == "y")
                            {
                                Mresult += "<option value=\"y\" selected>开启</option>";
                                Mresult += "<option value=\"n\">关闭</option>";
                            }
                            else
                            {
                                Mresult += "<option value=\"y\">开启</option>";
                                Mresult += "<option value=\"n\" selected>关闭</option>";
                            }
                            Mresult += "</select><span class=\"ts\"></span>";
                            Mresult += "</td>\n";
                            Mresult += "</tr>\n";

                            Mresult += "<tr>\n";
                            Mresult += "<td></td><td><span><b>当前公众平台:</b></span></td>\n";
                            Mresult += "<td>";
                            Mresult += "<select size=\"1\" name=\"CallalorMrYn\" >";
                            if (CallalorGzptGzhMrYn == "y")
                            {
                                Mresult += "<option value=\"y\" selected>是</option>";
                                Mresult += "<option value=\"n\">否</option>";
                            }
                            else
                            {
                                Mresult += "<option value=\"y\">是</option>";
                                Mresult += "<option value=\"n\" selected>否</option>";
                            }
                            Mresult += "</select><span class=\"ts\">*用户注册成功后自动默认为该会员组，如果存在多条，则以等级值最小的为准。</span>";
                            Mresult += "</td>\n";
                            Mresult += "</tr>\n";


                            Mresult += "<tr>\n";
                            Mresult += "<td></td><td colspan=2><input type=\"submit\" value=\"" + BeltedorAllAn.An_Tj + "\" class=\"an\"></td>\n";
                            Mresult += "</tr>\n";


                            Mresult += "<input type='hidden' value='" + CallalorKenbest + "' name='CallalorKenbest' />\\n";
                            Mresult += "<input type='hidden' value='" + CallalorType + "' name='CallalorType' />\\n";
                            Mresult += "<input type='hidden' value='" + CallalorGzptOnlyId + "' name='CallalorId' />\\n";
                            Mresult += "<input type='hidden' value='addok' name='DMbSj' />\n";
                            Mresult += "</form>\n";
                            Mresult += "</table>\n";
                            break;
                        // Deletes the CallalorXtsz row with the posted numeric id, then redirects
                        // to the tab's base link.
                        case "del":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)).ToString();
                            sSql = "delete from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorGzptOnlyId;
                            AldaRaData.ExecuteCmd(sSql);
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx);
                            break;
                        // Moves a platform type up by swapping CallalorPl with the row of the same
                        // type that has the next lower value.
                        case "upp":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            CallalorGzptOnlyId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            websafe.OutFeiFa(CallalorGzptOnlyId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(CallalorGzptOnlyId).ToString();
                            sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorGzptType + " And CallalorId=" + CallalorGzptOnlyId;
                            if (AldaRaData.CountCmd(sSql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                            }

                            sSql = "select CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorGzptType + " And CallalorId=" + CallalorGzptOnlyId;
                            sPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                            sSql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorGzptType + " And CallalorPl<" + sPl;
                            if (AldaRaData.CountCmd(sSql) > 0)
                            {
                                sSql = "select CallalorId,CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorGzptType + " And CallalorPl<" + sPl + "  order by CallalorPl desc";
                                sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorId");
                                sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                sSql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + sOtherPl + " Where CallalorLb=" + CallalorGzptType + " And CallalorId=" + CallalorGzptOnlyId;
                                AldaRaData.ExecuteCmd(sSql);
                                sSql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + sPl + " Where CallalorLb=" + CallalorGzptType + " And CallalorId=" + sOtherId;
                                AldaRaData.ExecuteCmd(sSql);
                            }
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorType=" + CallalorType);
                            break;
                        // Moves a platform type down. The neighbour row is chosen only among rows
                        // of type CallalorGzptType with a higher CallalorPl, and the two sort
                        // values are swapped.
                        case "dnn":
                            BeltedorAdminMain.AdminIsDemo(Gh);
                            sId = AldaRaFun.AldaRaRequest("CallalorId", 0);
                            websafe.OutFeiFa(sId, "");
                            CallalorGzptOnlyId = AldaRaFun.AldaRaGetNum(sId).ToString();
                            sSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorGzptType + " And CallalorId=" + CallalorGzptOnlyId;
                            if (AldaRaData.CountCmd(sSql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Varcw.Error_Czcw);
                            }
                            sSql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorGzptType + " And CallalorId=" + CallalorGzptOnlyId;
                            sPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                            sSql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorPl>" + sPl;
                            if (AldaRaData.CountCmd(sSql) > 0)
                            {
                                sSql = "select CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorGzptType + " And CallalorPl>" + sPl + "  order by CallalorPl Asc";


                                sOtherId = AldaRaData.GetFieldValue(sSql, "CallalorId");
                                sOtherPl = AldaRaData.GetFieldValue(sSql, "CallalorPl");
                                sSql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + sOtherPl + " Where CallalorLb=" + CallalorGzptType + " And CallalorId=" + CallalorGzptOnlyId;
                                AldaRaData.ExecuteCmd(sSql);
                                sSql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + sPl + " Where CallalorLb=" + CallalorGzptType + " And CallalorId=" + sOtherId;
                                AldaRaData.ExecuteCmd(sSql);
                            }
                            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, sLx + "&CallalorType=" + CallalorType);
                            break;
                        // Draws the add link, and draws the table only when this type has an
                        // enabled default row. The table lists every row of the type, enabled or
                        // not, in CallalorPl order.
                        default:
                            Mresult = Mresult + "<p>" + HdhStruct.FunAnBackHrefCss(Gh, "增加新公公众平台类型", sLx + "&CallalorType=" + CallalorType + "&DMbSj=add", "anblue", "auto") + "</p>";
                            sSql = "select Count(CallalorDh) from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorGzptType + " And CallalorYn='y' and CallalorMrYn='y'";
                            if (AldaRaData.CountCmd(sSql) > 0)
                            {

                                Mresult += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                                Mresult += "<tr class='bjsls'><td width=10></td>\n";
                                Mresult += "<td width=\"120\" align='center'><b class='white'>平台名称</b></td>\n";
                                Mresult += "<td width=\"120\" align='center'><b class='white'>平台代码</b></td>\n";
                                Mresult += "<td width=\"160\" align='center'><b class='white'>是否隐藏</b></td>\n";
                                Mresult += "<td width=\"160\" align='center'><b class='white'>是否默认</b></td>\n";
                                Mresult += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                                Mresult += "</tr>\n";
                                sSql = "select CallalorId,CallalorMc,CallalorMrYn,CallalorYn,CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorGzptType + " Order By CallalorPl Asc";
                                using (DataTable dt = AldaRaData.GetDataTable(sSql))
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        CallalorGzptOnlyId = dr["CallalorId"].ToString();
                                        CallalorGzptGzhMc = dr["CallalorMc"].ToString();
                                        CallalorGzptGzhMrYn = dr["CallalorMrYn"].ToString();
                                        CallalorGzptGzhYn = dr["CallalorYn"].ToString();
                                        CallalorGzptGzhDh = dr["CallalorDh"].ToString();

                                        Mresult += "<tr><td></td>\n";
                                        Mresult += "<td align='center'>" + CallalorGzptGzhMc + "</td>\n";
                                        Mresult += "<td align='center'>" + CallalorGzptGzhDh + "</td>\n";
                                        Mresult += "<td align='center'>";
                                        if (CallalorGzptGzhYn == "y")
                                        {
                                            Mresult += "正常";
                                        }
                                        else
                                        {
                                            Mresult += "隐藏";
                                        }
                                        Mresult += "</td>\n";
                                        Mresult += "<td align='center'>";
                                        if (CallalorGzptGzhMrYn == "y")
                                        {
                                            Mresult += "是";
                                        }
                                        else
                                        {
                                            Mresult += "否";
                                        }
                                        Mresult += "</td>\n";
                                        Mresult += "<td height=\"30\" align='center'>\n";
                                        // Each row gets edit, copy, delete, up and down links.
                                        // Copy opens the add form with CallalorCopy set, and each
                                        // confirmation uses its Tsxx text.
                                        Mresult += HdhStruct.FunAnBackHrefCss(Gh, BeltedorAllAn.An_Xg, sLx + "&CallalorYn=" + CallalorGzptGzhYn + "&CallalorType=" + CallalorType + "&DMbSj=add&CallalorId=" + CallalorGzptOnlyId, "anblue", "auto");
                                        Mresult += HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Copy, sLx + "&CallalorYn=" + CallalorGzptGzhYn + "&CallalorType=" + CallalorType + "&DMbSj=add&CallalorCopy=" + CallalorGzptOnlyId, "anblue", BeltedorAllTs.Tsxx_Qdfzcxm);
                                        Mresult += HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, sLx + "&CallalorYn=" + CallalorGzptGzhYn + "&CallalorType=" + CallalorType + "&DMbSj=del&CallalorId=" + CallalorGzptOnlyId, "anblue", BeltedorAllTs.Tsxx_Qdsccjl);
                                        Mresult += HdhStruct.FunAnBackHrefCssTsxx("∧", sLx + "&CallalorYn=" + CallalorGzptGzhYn + "&CallalorType=" + CallalorType + "&DMbSj=upp&CallalorId=" + CallalorGzptOnlyId, "anblue", BeltedorAllTs.Tsxx_Xqyyw);
                                        Mresult += HdhStruct.FunAnBackHrefCssTsxx("∨", sLx + "&CallalorYn=" + CallalorGzptGzhYn + "&CallalorType=" + CallalorType + "&DMbSj=dnn&CallalorId=" + CallalorGzptOnlyId, "anblue", BeltedorAllTs.Tsxx_Xhyyw);
                                        Mresult += "</td>\n";
                                        Mresult += "</tr>\n";
                                    }
                                    dt.Clear();
                                    dt.Dispose();
                                }
                                Mresult += "</table>\n";
                            }
                            break;
                    }
                    break;
                // Basic settings form for the current platform code. Its fields reset to blanks,
                // with CallalorLx "0" and CallalorYn "n". A new entity is loaded, and when that
                // entity's CallalorId is above 0, its stored values fill the form.
                default:
                    //基本接口参数设置
                    CallalorGzptGzhMc = "";
                    CallalorGzptGzhGzh = "";
                    CallalorGzptGzhYsid = "";
                    CallalorGzptGzhToken = "";
                    CallalorGzptGzhYx = "";
                    CallalorGzptGzhGjrz = "";
                    CallalorLx = "0";
                    CallalorGzptGzhGzwz = "";
                    CallalorGzptGzhJbjs = "";
                    CallalorGzptGzhYn = "n";
                    HegzjkXt = new BeltedorEnCallalorGzjk();
                    HegzjkXt.setValue(CallalorGzptType1);
                    if (AldaRaFun.AldaRaGetNum(HegzjkXt.CallalorId) > 0)
                    {
                        CallalorGzptGzhMc = HegzjkXt.CallalorMc;
                        CallalorGzptGzhGzh = HegzjkXt.CallalorGzh;
                        CallalorGzptGzhYsid = HegzjkXt.CallalorYsId;
                        CallalorGzptGzhToken = HegzjkXt.CallalorToken;
                        CallalorGzptGzhYx = HegzjkXt.CallalorYx;
                        CallalorGzptGzhGjrz = HegzjkXt.CallalorGjrz;
                        CallalorLx = HegzjkXt.CallalorLx;
                        CallalorGzptGzhGzwz = HegzjkXt.CallalorGzwz;
                        CallalorGzptGzhJbjs = HegzjkXt.CallalorJbjs;
                        CallalorGzptGzhYn = HegzjkXt.CallalorYn;
                        CallalorGzptYyid = HegzjkXt.CallalorYyId;
                        CallalorGzptYyms = HegzjkXt.CallalorYyms;
                    }
                    Mresult += "<table border=0 cellpadding=5 width=98% cellspacing=0 class=\"wx\" >";
                    Mresult += "<form action=?action=ok method=post>";
                    Mresult += "<tr><td width=10></td>";
                    Mresult += "<td colspan=2><b class=red>基本接口参数设置</b></td>";
                    Mresult += "</tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td width=140 align='right' valign='top'><b>公众号名称：</b></td>";
                    Mresult += "<td><input type=\"text\" name=\"CallalorMc\" value=\"" + CallalorGzptGzhMc + "\"></td>";
                    Mresult += "</tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>公众号：</b></td>";
                    Mresult += "<td><input type=\"text\" name=\"CallalorGzh\" value=\"" + CallalorGzptGzhGzh + "\"></td>";
                    Mresult += "</tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>原始ID：</b></td>";
                    Mresult += "<td><input type=\"text\" name=\"CallalorYsid\" value=\"" + CallalorGzptGzhYsid + "\"></td>";
                    Mresult += "</tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>Token：</b></td>";
                    Mresult += "<td><input type=\"text\" name=\"CallalorToKen\" value=\"" + CallalorGzptGzhToken + "\"></td>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>公众号邮箱：</b></td>";
                    Mresult += "<td><input type=\"text\" name=\"CallalorYx\" value=\"" + CallalorGzptGzhYx + "\"></td>";
                    Mresult += "</tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>是否认证：</b></td><td>";
                    if (CallalorGzptGzhGjrz == "y")
                    {
                        Mresult += "<input type=\"radio\" name=\"CallalorGjrz\" checked value=\"y\">是  <input type=\"radio\" name=\"CallalorGjrz\" value=\"n\">否  ";
                    }
                    else
                    {
                        Mresult += "<input type=\"radio\" name=\"CallalorGjrz\" value=\"y\">是  <input type=\"radio\" name=\"CallalorGjrz\" checked value=\"n\">否  ";
                    }
                    Mresult += "</td></tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>公众平台类型：</b></td><td>";
                    Mresult += "<select name=\"CallalorLx\" size=\"1\">";
                    // Draws one option for each value of BeltedorWxlx. The value is the enum's
                    // integer and the label is its name. The option whose integer equals the
                    // stored CallalorLx is marked as selected.
                    foreach (TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorWxlx CallalorLxEnum in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorWxlx)))
                    {
                        if (AldaRaFun.AldaRaGetNum(CallalorLx) == (int)CallalorLxEnum)
                        {
                            Mresult += "<option value=\"" + (int)CallalorLxEnum + "\" selected>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorWxlx), CallalorLxEnum) + "</option>";

                        }
                        else
                        {
                            Mresult += "<option value=\"" + (int)CallalorLxEnum + "\">" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorWxlx), CallalorLxEnum) + "</option>";
                        }
                    }
                    Mresult += "</select>";
                    Mresult += "</td></tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>一键关注网址：</b></td>";
                    Mresult += "<td><input type=\"text\" name=\"CallalorGzwz\" value=\"" + CallalorGzptGzhGzwz + "\"></td>";
                    Mresult += "</tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>基本介绍：</b></td>";
                    Mresult += "<td><textarea name=\"CallalorJbjs\" style=\"width:300px;height:80px;\">" + CallalorGzptGzhJbjs + "</textarea></td>";
                    Mresult += "</tr>";

                    Mresult += "<tr><td></td>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td colspan=2><b class=red>非工作时间提醒</b></td>";
                    Mresult += "</tr>";

                    Mresult += "<tr><td></td>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>是否启提醒：</b></td><td>";
                    // The reminder switch posts the integer of YesNo.是 or YesNo.否. The option that
                    // matches the entity's stored CallalorSxbts is checked.
                    if (HegzjkXt.CallalorSxbts.Equals(TalraRa.BeltedorEnum.BeltedorMainEnum.YesNo.是))
                    {
                        Mresult += "<input type=\"radio\" name=\"CallalorSxbts\" checked value=\"" + (int)TalraRa.BeltedorEnum.BeltedorMainEnum.YesNo.是 + "\">是  <input type=\"radio\" name=\"CallalorSxbts\" value=\"" + (int)TalraRa.BeltedorEnum.BeltedorMainEnum.YesNo.否 + "\">否  ";
                    }
                    else
                    {
                        Mresult += "<input type=\"radio\" name=\"CallalorSxbts\" value=\"" + (int)TalraRa.BeltedorEnum.BeltedorMainEnum.YesNo.是 + "\">是  <input type=\"radio\" name=\"CallalorSxbts\" checked value=\"" + (int)TalraRa.BeltedorEnum.BeltedorMainEnum.YesNo.否 + "\">否  ";
                    }
                    Mresult += "【仅在开启状态下设置才有效】";
                    Mresult += "</td></tr>";
                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>上下班时间</b></td>";
                    // The start and end times are HTML time inputs prefilled from the entity. The
                    // jkok save branch stores them as text.
                    Mresult += "<td>从<input type=\"time\" name=\"CallalorSbsj\" value=\"" + HegzjkXt.CallalorSbsj + "\">到<input type=\"time\" name=\"CallalorXbsj\" value=\"" + HegzjkXt.CallalorXbsj + "\"></td>";
                    Mresult += "<tr><td></td>";

                    Mresult += "<tr><td></td>";
                    Mresult += "<td align='right' valign='top'><b>非上班时间回复内容：</b></td>";
                    Mresult += "<td><textarea name=\"CallalorTslr\" style=\"width:300px;height:80px;\">" + HegzjkXt.CallalorTslr + "</textarea></td>";
                    Mresult += "</tr>";

                    // The AppID and AppSecret inputs are shown only when the loaded CallalorYn is
                    // "y". Otherwise both are posted as hidden "n" values, which jkok stores and
                    // which hides the token tab.
                    if (CallalorGzptGzhYn == "y")
                    {
                        Mresult += "<td colspan=2><b class=red>高级接口设置</b></td>";
                        Mresult += "</tr>";

                        Mresult += "<tr><td></td>";
                        Mresult += "<tr><td></td>";
                        Mresult += "<td align='right' valign='top'><b>AppID(应用ID)：</b></td>";
                        Mresult += "<td><input type=\"text\" name=\"CallalorYyid\" value=\"" + CallalorGzptYyid + "\"></td>";
                        Mresult += "</tr>";

                        Mresult += "<tr><td></td>";
                        Mresult += "<td align='right' valign='top'><b>AppSecret(应用密钥)：</b></td>";
                        Mresult += "<td><input type=\"text\" name=\"CallalorYyms\" value=\"" + CallalorGzptYyms + "\"></td>";
                        Mresult += "<tr><td></td>";
                    }
                    else
                    {
                        Mresult += HdhStruct.BtnSubHide("CallalorYyid", "n", "");
                        Mresult += HdhStruct.BtnSubHide("CallalorYyms", "n", "");

                    }
                    Mresult += "<td align='right' valign='top'></td>";
                    Mresult += "<td>" + HdhStruct.BtnSubList("tj", "提交", "submit", "antjk", "") + "</td>";
                    Mresult += "</tr>";
                    Mresult += HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest, "");
                    // The form posts CallalorType jkok, which sends it to the save branch above.
                    Mresult += HdhStruct.BtnSubHide("CallalorType", "jkok", "");
                    Mresult += "</form>";


                    Mresult += "</table>";
                    break;
            }
            // These closing tags are appended after every branch, including the action branches
            // that have already called FunTsxx.
            Mresult += "</td></tr>";
            Mresult += "</table>";
            Mresult += HdhStruct.AdminRightR();
            Mresult += HdhStruct.AdminRightFot("divelse", "38px");

            return Mresult;
        }

        /// <summary>
        /// 获取微信AccessToken
        /// </summary>
        /// <param name="CallalorSspt">类型，选公众平台</param>
        /// <param name="Gh">指针</param>
        /// <returns></returns>
        public string GetAccessToken(string CallalorSspt, GetBeltedor Gh)
        {
            // Getwc becomes "1" when the cached token has to be fetched again.
            string Getwc = "0";
            // Reads the AppID, AppSecret, expiry and token with four separate queries, each on the
            // CallalorGzjk row with CallalorSspt equal to the platform code.
            var CallalorYyid = AldaRaData.GetFieldValue("select CallalorYyid From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + SqlText(CallalorSspt) + "'", "CallalorYyid");
            var CallalorYyms = AldaRaData.GetFieldValue("select CallalorYyms From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + SqlText(CallalorSspt) + "'", "CallalorYyms");
            // When AldaRaDataType is "3", the expiry column is cast to text. It is written and
            // later parsed as DateTime text in the current culture.
            var CallalorAccessTime = AldaRaData.GetFieldValue("select " + (Gh.AldaRaDataType.Equals("3") ? "cast(CallalorAccessTime as text) " : " CallalorAccessTime ") + " CallalorAccessTime From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + SqlText(CallalorSspt) + "'", "CallalorAccessTime");
            var callaLorAccessToken = AldaRaData.GetFieldValue("select CallalorAccessToken From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + SqlText(CallalorSspt) + "'", "CallalorAccessToken");

            // Subtracts the current time from the stored expiry. A negative TimeSpan prints with a
            // leading "-", which marks the token as expired. For example, an expiry of 10:00 read
            // at 10:05 gives "-00:05:00" and a refresh, while 12:00 read at 10:00 gives "02:00:00"
            // and keeps the token.
            if (CallalorAccessTime.Length > 3)
            {
                // Convert.ToDateTime throws FormatException when the stored text is longer than 3
                // characters but is not a date.
                var day = Convert.ToDateTime(CallalorAccessTime) - DateTime.Now;

                if (day.ToString().IndexOf("-") >= 0)
                {
                    Getwc = "1";
                }
            }
            else
            {
                // An expiry of 3 characters or fewer, or an empty one, also forces a refresh.
                Getwc = "1";
            }


            // A refresh runs only when HdhRunInWebsite returns true. Otherwise the cached token is
            // returned even when it has expired.
            if (Getwc == "1" && AldaRaFun.HdhRunInWebsite())
            {


                string url = "https://api.weixin.qq.com/cgi-bin/token?grant_type=client_credential&appid=" + CallalorYyid + "&secret=" + CallalorYyms;
                string ticket = AldaRaWebRequest.DGetPostUrlData(url, "get", "text/html", "utf-8");
                // On success, stores the new token and an expiry of now plus expires_in seconds on
                // the platform's row, and returns the new token.
                if (AldaRaFun.AldaRaGetJsonValue(ticket, "access_token") != "")
                {
                    callaLorAccessToken = AldaRaFun.AldaRaGetJsonValue(ticket, "access_token");
                    var callalorTicket = AldaRaFun.AldaRaGetJsonValue(ticket, "expires_in");
                    var time = DateTime.Now;
                    time = time.AddSeconds(Convert.ToInt32(callalorTicket));
                    CallalorAccessTime = time.ToString();
                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorAccessToken='" + SqlText(callaLorAccessToken) + "',CallalorAccessTime='" + SqlText(CallalorAccessTime) + "' where CallalorSspt='" + SqlText(CallalorSspt) + "'");
                }
                else
                {
                    // On failure, writes the raw response to an error text file, passes it to
                    // AldaRaOver and returns null.
                    AldaRaFile.AldaRaCreateTxtFile("/upfiles/error/WechatIpSetError.txt", ticket, "UTF-8");
                    AldaRaFun.AldaRaOver(ticket);
                    return null;
                }
            }

            return callaLorAccessToken;
        }

        /// <summary>
        /// 获取JsApiTicket凭证
        /// </summary>
        /// <param name="CallalorSspt"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GetJsApiTicket(string CallalorSspt, GetBeltedor Gh)
        {
            // jsapi_ticket holds, in turn, the API response, the expires_in value, the expiry text
            // and finally the ticket that is returned.
            string jsapi_ticket = string.Empty;
            string CallalorJsApiTicket = string.Empty;
            string CallalorJsApiOver = string.Empty;
            bool isGetNew = false;

            // Reads the cached ticket and its expiry from the first matching row. With no row,
            // both stay empty and a new ticket is fetched.
            using (DataTable dtable = AldaRaData.GetDataTable("select CallalorJsApiTicket,CallalorJsApiOver from " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + SqlText(CallalorSspt) + "'"))
            {
                if (dtable.Rows.Count > 0)
                {
                    CallalorJsApiTicket = dtable.Rows[0]["CallalorJsApiTicket"].ToString();
                    CallalorJsApiOver = dtable.Rows[0]["CallalorJsApiOver"].ToString();
                }
            }

            //ticket不为空，且未超时
            if (CallalorJsApiTicket.Trim().Length > 0 && CallalorJsApiOver.Trim().Length > 0)
            {
                // isGetNew becomes true when the cached ticket is still valid, and true selects
                // the cached value. An expiry that cannot be parsed is caught and leaves it false,
                // which makes the method fetch a new ticket.
                try
                {
                    DateTime overdt = Convert.ToDateTime(CallalorJsApiOver);
                    if (DateTime.Now < overdt)
                    {
                        isGetNew = true;
                    }
                }
                catch
                { }
            }

            if (isGetNew)
            {
                jsapi_ticket = CallalorJsApiTicket;
            }
            else
            {
                //先获取token
                string callalorAccessToken = GetAccessToken(CallalorSspt, Gh);

                jsapi_ticket = AldaRaWebRequest.DGetPostUrlData("https://api.weixin.qq.com/cgi-bin/ticket/getticket?access_token=" + callalorAccessToken + "&type=jsapi", "get", "text/html", "utf-8");
                // The response counts as a ticket only when "ticket" appears after position 10. In
                // any other case, the raw response text is what the method returns.
                if (jsapi_ticket.IndexOf("ticket") > 10)
                {
                    // Parses the JSON and stores the ticket with an expiry of now plus expires_in
                    // seconds. For example, 7200 received at 09:00 stores 11:00. The return value
                    // is then set back to the ticket itself.
                    var jo = JObject.Parse(jsapi_ticket);
                    CallalorJsApiTicket = jo["ticket"].ToString();
                    jsapi_ticket = jo["expires_in"].ToString();
                    var exp_time = DateTime.Now;
                    exp_time = exp_time.AddSeconds(Convert.ToDouble(jsapi_ticket));
                    jsapi_ticket = exp_time.ToString();

                    AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorGzjk set CallalorJsApiTicket='" + SqlText(CallalorJsApiTicket) + "',CallalorJsApiOver='" + SqlText(jsapi_ticket) + "'  Where CallalorSspt='" + SqlText(CallalorSspt) + "'");
                    jsapi_ticket = CallalorJsApiTicket;
                }
            }

            return jsapi_ticket;
        }

        /// <summary>
        /// 获取活动二维码地址
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="CallalorSspt"></param>
        /// <param name="WxSence"></param>
        /// <returns></returns>
        public string GetActiveQRcode(GetBeltedor Gh, string CallalorSspt = "", string WxSence = "")
        {
            // An empty or blank platform code defaults to "wx".
            if (CallalorSspt.Trim().Length == 0) { CallalorSspt = "wx"; }

            // The QR code lifetime is 2592000 seconds, which is 30 days at 86400 seconds per day.
            // The same number is sent as expire_seconds and used for the stored expiry time.
            string spid = "2592000";//2592000=30天
            string callalorReturn = "";
            string scdw = string.Empty;
            string type = string.Empty;
            string snum = string.Empty;
            string orderid = string.Empty;  //签到点
            string tab = AllVar.SjkQz() + "CallalorHdFb";//默认
            // The first 8 characters of the scene name the target, and removing that prefix leaves
            // the record id. For example, "WxActivi12" gives type "WxActivi" and snum "12". Scenes
            // shorter than 8 characters keep both values empty.
            if (WxSence.Length >= 8)
            {
                type = WxSence.Substring(0, 8);
                snum = WxSence.Replace(type, "");
            }

            // A "WxActivp" scene carries the record id and the point number joined by "_". For
            // example, "WxActivp12_3" gives snum "12" and orderid "3", so these scenes need an
            // underscore or Split('_')[1] throws.
            if (type == "WxActivp")//如果是签到点
            {
                orderid = snum.Split('_')[1];
                snum = snum.Split('_')[0];
            }
            // Nothing is requested for an empty scene, and the method then returns the empty
            // callalorReturn.
            if (WxSence.Trim().Length > 0)
            {
                string callalorAccessToken = GetAccessToken(CallalorSspt, Gh);
                string marl = "https://api.weixin.qq.com/cgi-bin/qrcode/create?access_token=" + callalorAccessToken;//获取微信二维码地址
                // Posts a string-scene QR request. The body sets expire_seconds to spid,
                // action_name to QR_STR_SCENE and scene_str to the whole WxSence.
                string post = "{\"expire_seconds\": " + spid + ", \"action_name\": \"QR_STR_SCENE\", \"action_info\": {\"scene\": {\"scene_str\": \"" + WxSence + "\"}}}";
                string marr = AldaRaWebRequest.HdhPostData(marl, post, "POST", "application/x-www-form-urlencoded", "UTF-8");//获取了TICKET
                // An empty response returns an error text tagged "-001". A response without
                // "ticket" after its first character returns one tagged "-002". Otherwise the
                // ticket value is taken from the JSON.
                if (marr.Trim().Length == 0)
                {
                    return "Error!TICKET获取失败-001" + marr;
                }
                else
                {
                    if (marr.IndexOf("ticket") >= 1)
                    {
                        marr = JObject.Parse(marr)["ticket"].ToString();
                    }
                    else
                    {
                        return "Error!TICKET获取失败-002" + marr;
                    }
                }
                // Builds the QR display address from the URL-encoded ticket.
                var marlqr = String.Format("https://mp.weixin.qq.com/cgi-bin/showqrcode?ticket=" + HttpUtility.UrlEncode(marr), "UTF-8");
                AldaRaWebRequest.HdhGetData(marlqr, "GET", "UTF-8");
                // Requests the display address again with HttpWebRequest. kHtml takes the
                // response's final URI, after any redirects, and this is stored and returned as
                // the QR image address.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(marlqr);
                request.Method = "GET";
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse())
                {
                    string kHtml = httpWebResponse.ResponseUri.ToString();
                    String UpdateTime;
                    DateTime dt = DateTime.Now;
                    // The stored expiry is now plus spid seconds, as DateTime text.
                    dt = dt.AddSeconds(Convert.ToDouble(spid));
                    UpdateTime = dt.ToString();
                    try
                    {
                        // Chooses the columns by scene type. WxActivi fills the In columns and
                        // WxActivo the Out columns of CallalorHdFb. WxActivp fills the
                        // CallalorHdFbSignPoint row matching ApOrder and amid. Any other type
                        // fills AmTicket, AmEwm and AmIvalid.
                        switch (type)
                        {
                            case "WxActivi"://入口
                                scdw = "update " + tab + " set AmInTicket='" + SqlText(marr) + "',AmInEwm='" + SqlText(kHtml) + "',AmInTime='" + UpdateTime + "' where AmId=" + snum;
                                break;
                            case "WxActivo"://出口
                                scdw = "update " + tab + " set AmOutTicket='" + SqlText(marr) + "',AmOutEwm='" + SqlText(kHtml) + "',AmOutTime='" + UpdateTime + "' where AmId=" + snum;
                                break;
                            case "WxActivp"://签到点
                                tab = tab + "SignPoint";
                                scdw = "update " + tab + " set ApTicket='" + SqlText(marr) + "',ApCode='" + SqlText(kHtml) + "',ApInvalid='" + UpdateTime + "' where ApOrder=" + orderid + " and amid=" + snum;
                                break;

                            default:
                                scdw = "update " + tab + " set AmTicket='" + SqlText(marr) + "',AmEwm='" + SqlText(kHtml) + "',AmIvalid='" + UpdateTime + "' where AmId=" + snum;
                                break;
                        }

                        // Any exception while building or running the update returns "Error!" with
                        // the failure text instead of the address.
                        AldaRaData.ExecuteCmd(scdw);
                        callalorReturn = kHtml;
                    }
                    catch (Exception)
                    {
                        return "Error!二维码获取失败";
                    }
                }

            }
            return callalorReturn;
        }

        /// <summary>
        /// Turns null into an empty string and doubles every single quote, so the value can sit
        /// inside a quoted SQL string. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only letters and digits, and null gives an empty string. For example, "gz-t;"
        /// becomes "gzt". The result is used as part of a column name.
        /// </summary>
        private static string SqlName(string value)
        {
            var sb = new StringBuilder();
            if (value != null)
            {
                foreach (char ch in value)
                {
                    if (char.IsLetterOrDigit(ch))
                    {
                        sb.Append(ch);
                    }
                }
            }
            return sb.ToString();
        }
    }
}
