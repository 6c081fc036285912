/*
 * Builds one admin page as a single HTML string for managing public-platform accounts, and offers
 * token, ticket and QR-code helpers that share the same settings rows. main first makes sure one
 * enabled child row of CallalorXtsz is flagged as the default and stores that row's code in the
 * AllVar.SysGzptType session value. It then loads the platform's data through BrivaRa and draws a
 * left menu, then dispatches on the CallalorType request value to a section that either saves data
 * and calls FunTsxx, or appends list and form markup. Every link and redirect is built from the
 * AllVar.AdminHref session value, which some sections extend before building their links.
 * GetAccessToken caches a token and its expiry in CallalorGzjk and refreshes it once that expiry
 * has passed; GetJsApiTicket and GetActiveQRcode call it before contacting the remote API.
 * FunSqlText doubles single quotes in text that is spliced into SQL literals.
 */
using System;
using System.Web;
using System.Data;
using System.IO;
using TalraRa;
using FennoNor;
using AldaRaSub;
using AldaRa.AppCode.AppWeiXin;
using AldaRa.AppCode.AppSys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using HdhApiWx = QuameNo.HdhApiWx;

namespace AldaRa.AppCode
{
    /// <summary>
    ///HdhAdminGzpt 的摘要说明
    /// </summary>
    public class HdhAdminGzpt
    {
        /// <summary>
        /// Returns the complete page markup for one request; CallalorKenbest is echoed into a
        /// hidden field named AllVar.HdhVarZblm in every form it draws, so a posted form comes back
        /// to this same page. Branches that only render use break to leave their switch, so control
        /// still reaches the closing table and footer markup appended before the return.
        /// </summary>
        public string main(string CallalorKenbest)
        {
            string sql, DFor;
            string DMbSj;
            string CallalorApiGzpt = AllVar.BeltedorApiGzpt;
            string CallalorLbLx = "";
            string CallalorXh;
            // CallalorId, CallalorMc, CallalorMrYn, CallalorYn and similar locals are reused as
            // scratch values across branches: depending on the branch they hold a row id, a name,
            // a URL, a sort value or a response body. Read each branch's assignments rather than
            // the variable name.
            string CallalorId = "";
            string CallalorMc = "";
            string CallalorMrYn = "";
            string CallalorYn = "";
            string CallalorDh = "";
            string CallalorPl = "";
            string CallalorGjc = "";
            string CallalorLr = "";
            string CallalorKq, CallalorPtMc, CallalorLxSx;
            string CallalorMr = "n";
            string CallalorPtDh = "";
            string CallalorYyid = "";
            string CallalorYyms = "";
            // Starts as "n" but is always overwritten from the loaded platform object before the
            // menu is drawn; "y" unlocks the extra menu entries and the connected label.
            string CallalorGz = "n";
            // Collects the names of CallalorHflb rows with CallalorLb above zero, joined by "|",
            // for the menu attribute drop-down in the wdcd list view.
            string CallalorAll = "";
            string CallalorGzh, CallalorYsid, CallalorToken, CallalorGjrz, CallalorLx, CallalorZl, CallalorGzwz, CallalorJbjs, CallalorYx, CallalorLb, CallalorTy;
            string CallalorHref = "";
            string CallalorFh, CallalorPx;

            // CSS class for each left-menu button; the switch below sets exactly one entry to
            // "allan_red". Index map: 0 lxgl, 1 the default overview, 2 gzhsz, 3 gzhhf, 4 gjjk, 5
            // wdcd, 6 ghgzh, 7 mbxx. The label index into AllVar.BrivaRaCd does not always match:
            // mbxx takes label 8 with class 7, and label 7 is used by the gzhhf section.
            string[] Naidaran = { "allan", "allan", "allan", "allan", "allan", "allan", "allan", "allan" };

            // Both values pass through AldaRaGetNum and back to text, so they carry a number's
            // string form rather than the raw request text. The gzhhf section compares them with
            // row ids as strings to mark the selected group and keyword.
            CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx")).ToString();
            CallalorZl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZl")).ToString();
            // Selects the sub-action inside a section, for example out, set, add, del, upp, dnn,
            // lb, aok or ok, depending on the section.
            DMbSj = AldaRaFun.AldaRaRequest("DMbSj");
            // Supplies the error message texts (Error_Czcw and similar) passed to FunHistoryBack
            // and FunTsxx below.
            BeltedorAllCw AllCw = new BeltedorAllCw();

            string strd = "";
            // Read from the request key "CallalorType"; it selects both the highlighted menu
            // button and the content section.
            string CallalorGzptType = AldaRaFun.AldaRaRequest("CallalorType");
            strd += HdhStruct.AdminRightTop("公众平台管理中心");
            strd += HdhStruct.AdminRightL();

            string CallalorLxTemp;
            string CallalorLxSql;
            //首先判断默认平台是否已设定
            CallalorLxTemp = AldaRaData.GetFieldValue("Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + CallalorApiGzpt + "' And CallalorLb=0", "CallalorId");
            CallalorLxSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorLxTemp + " And CallalorYn='y' and CallalorMrYn='y'";
            // When no child is both enabled and marked default, the first enabled child by
            // CallalorPl is promoted. Example: children A (Pl 0, enabled, not default) and B (Pl
            // 1, enabled, not default) leave A as the default. With no enabled child the select
            // returns nothing and the update matches no row.
            if (AldaRaData.CountCmd(CallalorLxSql) == 0)
            {
                //判断是否存在可用平台
                CallalorLxSql = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorLxTemp + " And CallalorYn='y' Order By CallalorPl Asc";
                // The value is trimmed and converted through AldaRaGetNum before being spliced
                // into the update, so only its numeric form reaches the SQL.
                CallalorId = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(CallalorLxSql, "CallalorId").Trim()).ToString();
                CallalorLxSql = "update " + AllVar.SjkQz() + "CallalorXtsz set CallalorMrYn='y' where CallalorId=" + CallalorId;
                AldaRaData.ExecuteCmd(CallalorLxSql);
            }

            // Lists the enabled children in CallalorPl order and draws one button per platform.
            // Each button links to CallalorType=xzch with the row's code, which makes that row the
            // default.
            CallalorLxSql = "select CallalorId,CallalorMc,CallalorMrYn,CallalorYn,CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorLxTemp + " And CallalorYn='y' Order By CallalorPl Asc";
            try
            {
                using (DataTable dt = AldaRaData.GetDataTable(CallalorLxSql))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        CallalorId = dr[0].ToString();
                        CallalorMc = dr[1].ToString();
                        CallalorMrYn = dr[2].ToString();
                        CallalorYn = dr[3].ToString();
                        CallalorDh = dr[4].ToString();

                        //平台输出
                        if (CallalorMrYn == "y")
                        {
                            // The third argument closes the class attribute and appends an onclick
                            // handler, so the browser asks for confirmation before following the
                            // link; "an_red" marks the current default and "an" the others.
                            strd += HdhStruct.FunAnBackHrefCss(CallalorMc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=xzch&CallalorLx=" + CallalorDh, "an_red\" onclick=\"checkclick('确定操作此公众平台？');", "auto", "");
                            // Stores the default row's code for the rest of the request and later
                            // requests. If several rows carry MrYn 'y', the last one in CallalorPl
                            // order is the value left in the session.
                            HttpContext.Current.Session[AllVar.SysGzptType] = CallalorDh;
                        }
                        else
                        {
                            strd += HdhStruct.FunAnBackHrefCss(CallalorMc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=xzch&CallalorLx=" + CallalorDh, "an\" onclick=\"checkclick('确定操作此公众平台？');", "auto", "");
                        }
                    }
                }
                // Read back from the session after the loop. If no enabled default row was listed
                // in this request, it keeps whatever code an earlier request stored.
                CallalorLbLx = AldaRaFun.FunGetSesVal(AllVar.SysGzptType);
            }
            catch (Exception Exc)
            {
                // On a query or rendering failure, AldaRaOver receives the SQL text and the
                // exception text joined by a line break.
                AldaRaFun.AldaRaOver(CallalorLxSql + "<br>" + Exc.ToString());
            }

            // Loads the settings for the selected platform code and copies the fields used below.
            // The code itself is replaced by Gzpt.CallalorGzptDh. CallalorGz gates the extra
            // menus, CallalorYyid equal to "n" hides the gjjk entry, and CallalorLb together with
            // CallalorTy feed the menu conditions.
            BrivaRa Gzpt = new BrivaRa();
            Gzpt.SetGzptValue(CallalorLbLx);
            CallalorLbLx = Gzpt.CallalorGzptDh;
            CallalorGz = Gzpt.CallalorYn;
            CallalorYyid = Gzpt.CallalorYyId;
            CallalorYyms = Gzpt.CallalorYyms;
            CallalorLb = Gzpt.CallalorLx;
            CallalorTy = Gzpt.CallalorGjrz;
            strd += HdhStruct.AdminRightR();
            strd += HdhStruct.AdminRightL();
            // Opens the two-column layout: the left cell holds the section menu and the right cell
            // the section content. Both are closed after the content switch.
            strd += "<table border=\"0\" width=\"100%\" cellpadding=5 cellspacing=0 class=\"lb\">";
            strd += "<tr class=\"bt\"><td width=\"130\">&nbsp;</td>";
            strd += "<td></td></tr>";
            strd += "<tr><td valign=\"top\">";
            //左边菜单
            switch (CallalorGzptType)
            {
                case "lxgl":
                    Naidaran[0] = "allan_red";
                    break;
                case "gzhsz":
                    Naidaran[2] = "allan_red";
                    break;
                case "gzhhf":
                    Naidaran[3] = "allan_red";
                    break;
                case "gjjk":
                    Naidaran[4] = "allan_red";
                    break;
                case "wdcd":
                    Naidaran[5] = "allan_red";
                    break;
                case "ghgzh":
                    Naidaran[6] = "allan_red";
                    break;
                case "mbxx":
                    Naidaran[7] = "allan_red";
                    break;
                default:
                    Naidaran[1] = "allan_red";
                    break;
            }
            // The platform-type management entry (lxgl) appears only when the admin level from
            // FunGetAdminQx equals BeltedorNumVar.DUpOverQx.
            if (BeltedorNumVar.DUpOverQx == BeltedorGetFun.FunGetAdminQx())
            {
                strd += HdhStruct.FunAnBackHrefCss(AllVar.BrivaRaCd.Split(',')[0], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=lxgl", Naidaran[0], "auto", "");
            }
            // Labels come from the comma-separated AllVar.BrivaRaCd by position. This entry links
            // to the bare AdminHref, which renders the default access-settings section.
            strd += HdhStruct.FunAnBackHrefCss(AllVar.BrivaRaCd.Split(',')[1], AldaRaFun.FunGetSesVal(AllVar.AdminHref), Naidaran[1], "auto", "");
            // All remaining entries require the loaded platform's CallalorYn to be "y".
            if (CallalorGz == "y")
            {
                strd += HdhStruct.FunAnBackHrefCss(AllVar.BrivaRaCd.Split(',')[2], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=gzhsz", Naidaran[2], "auto", "");
                strd += HdhStruct.FunAnBackHrefCss(AllVar.BrivaRaCd.Split(',')[3], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=gzhhf&DMbSj=lb", Naidaran[3], "auto", "");
                // Captured here, before the gzhhf section appends its own fragment to the session
                // value, so the gzhhf links are built from the unextended base. If CallalorGz is
                // not "y", CallalorHref stays "".
                CallalorHref = AldaRaFun.FunGetSesVal(AllVar.AdminHref);
                if (CallalorYyid != "n")
                {
                    strd += HdhStruct.FunAnBackHrefCss(AllVar.BrivaRaCd.Split(',')[4], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=gjjk", Naidaran[4], "auto", "");
                }
                //认证用户
                if ((CallalorLb == "0" && CallalorTy == "y" || CallalorLb == "1") && CallalorLbLx == "wx" || (BeltedorGetFun.FunTopQxOk() || CallalorLbLx == "xzh"))
                {
                    strd += HdhStruct.FunAnBackHrefCss(AllVar.BrivaRaCd.Split(',')[5], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=wdcd", Naidaran[5], "auto", "");
                }
                // Reads as code "xzh", or code "wx" with Lb "1" and Ty "y"; && binds before ||.
                if (CallalorLbLx == "xzh" || CallalorLbLx == "wx" && CallalorLb == "1" && CallalorTy == "y")
                {
                    strd += HdhStruct.FunAnBackHrefCss(AllVar.BrivaRaCd.Split(',')[8], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=mbxx", Naidaran[7], "auto", "");
                }
                // The ghgzh link carries the BeltedorTs.Ghjrgzh confirmation text; following it
                // clears this platform's enabled flag in CallalorGzjk.
                strd += HdhStruct.FunAnBackHrefCssTsxx(AllVar.BrivaRaCd.Split(',')[6], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=ghgzh", Naidaran[6], BeltedorTs.Ghjrgzh);

            }
            strd += "</td><td valign=\"top\">";
            //右边菜单显示

            strd += "<div class=\"dwzts\">接口地址：" + AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "m/api.aspx?lx=" + CallalorLbLx;
            if (CallalorGz == "y")
            {
                strd += AllVar.DVarSpace + AllVar.DVarSpace + AllVar.DVarSpace + "  <span class=green>【接入成功！】</span>";
            }
            else
            {
                strd += "<span class=red>【未接入！】</span>";
            }
            strd += "</div>";

            // The content switch uses the same CallalorType value as the menu highlight.
            switch (CallalorGzptType)
            {
                // mbxx draws nothing in the content cell beyond the address line above.
                case "mbxx":
                    break;
                case "wdcd":
                    // Appending the section to the session AdminHref makes every link and redirect
                    // built below stay inside the wdcd section.
                    HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&CallalorType=" + CallalorGzptType;
                    strd += HdhStruct.FunAnBackHrefCss("生成菜单", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DMbSj=set", "an\" onclick=\"checkclick('确定生成新的菜单？');", "auto", "");
                    strd += HdhStruct.FunAnBackHrefCss("删除菜单", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DMbSj=out", "an\" onclick=\"checkclick('确定删除此菜单？');", "auto", "");
                    switch (DMbSj)
                    {
                        case "out":
                            HdhAdminMain.AdminIsDemo();
                            // CallalorId is reused to hold the delete URL, completed with a token
                            // from GetAccessToken. The response text of the post is discarded, and
                            // FunTsxx receives the delete-success message.
                            CallalorId = "https://api.weixin.qq.com/cgi-bin/menu/delete?access_token=" + GetAccessToken(CallalorLbLx);
                            AldaRaWebRequest.DGetPostUrlData(CallalorId, "post", "text/html", "utf-8");
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Cgscjl, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                            break;
                        case "set":
                            HdhAdminMain.AdminIsDemo();
                            // Sends the stored menu through the platform's API helper. A response
                            // containing "ok" anywhere counts as success, and the chosen message
                            // is shown through FunTsxx.
                            switch (CallalorLbLx)
                            {
                                case "wx":
                                    CallalorId = HdhApiWx.CallalorXtszMenu(GetAccessToken(CallalorLbLx));
                                    if (CallalorId.IndexOf("ok") >= 0)
                                    {
                                        CallalorMc = BeltedorSetTs.Tsxx_Czcg;
                                    }
                                    else
                                    {
                                        CallalorMc = AllCw.Error_Czcw;
                                    }
                                    break;
                                case "xzh":
                                    CallalorId = HdhApiXzh.CallalorXtszMenu(GetAccessToken(CallalorLbLx));
                                    if (CallalorId.IndexOf("ok") >= 0)
                                    {
                                        CallalorMc = BeltedorSetTs.Tsxx_Czcg;
                                    }
                                    else
                                    {
                                        CallalorMc = AllCw.Error_Czcw;
                                    }
                                    break;
                            }
                            AldaRaFun.FunTsxx(CallalorMc, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                            break;
                        // One handler for both insert and update of a menu entry. The hidden
                        // CallalorId is "0" for the add form and the row id for the edit forms.
                        // After the request reads, CallalorId holds the entry name, CallalorMc its
                        // attribute (0 directory, "|url|" or a keyword name) and CallalorLx the
                        // parent id, with 0 meaning top level.
                        case "add":
                            AldaRaNum CallalorNum = new AldaRaNum();
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
                            CallalorXh = AldaRaFun.AldaRaGetNum(CallalorId).ToString();
                            CallalorId = AldaRaFun.AldaRaRequest("CallalorMc");
                            CallalorMc = AldaRaFun.AldaRaRequest("CallalorSx");
                            CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx")).ToString();
                            // Name limits are measured by AldaRaGetByteLen: 8 for a top-level
                            // entry and 14 for a sub-entry. The messages pair 8 with four Chinese
                            // characters and 14 with seven.
                            if (CallalorLx == "0")
                            {
                                CallalorId = AldaRaFun.AldaRaRequest("CallalorMc");
                                if (CallalorNum.AldaRaGetByteLen(CallalorId) > 8)
                                {
                                    AldaRaFun.FunHistoryBack("一级菜单限制在4个汉字或8个英文字段范围之内！");
                                }
                            }
                            else
                            {
                                CallalorId = AldaRaFun.AldaRaRequest("CallalorMc");
                                if (CallalorNum.AldaRaGetByteLen(CallalorId) > 14)
                                {
                                    AldaRaFun.FunHistoryBack("一级菜单限制在7个汉字或14个英文字段范围之内！");
                                }
                            }
                            // An empty name is sent back with the Tsxx_Mcbnwk message.
                            HdhGetSub.SubEmptyBack(CallalorId, BeltedorSetTs.Tsxx_Mcbnwk);
                            if (CallalorXh != "0")
                            {
                                // Update path: the target row must exist, otherwise FunHistoryBack
                                // is called with Error_Czcw.
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorXh;
                                if (AldaRaData.CountCmd(sql) == 0)
                                {
                                    AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                                }
                                // A top-level entry that is currently a directory (attribute "0")
                                // and still has children may not change to a non-directory
                                // attribute. Example: row 5 with attribute "0" and two children,
                                // new attribute "|url|": Error_Clmxezl. Keeping "0" is allowed.
                                if (CallalorLx == "0")
                                {
                                    sql = "select CallalorSx from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorXh;
                                    CallalorLxSx = AldaRaData.GetFieldValue(sql, "CallalorSx");
                                    sql = "select Count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=" + CallalorXh;
                                    if (CallalorLxSx == "0" && AldaRaData.CountCmd(sql) > 0 && CallalorMc != "0")
                                    {
                                        AldaRaFun.FunHistoryBack(AllCw.Error_Clmxezl);
                                    }
                                }
                                // The update rewrites name, attribute and parent together; text
                                // values pass through FunSqlText so embedded quotes are doubled.
                                sql = "update " + AllVar.SjkQz() + "CallalorGzcd Set CallalorMc='" + FunSqlText(CallalorId) + "',CallalorSx='" + FunSqlText(CallalorMc) + "',CallalorLb=" + CallalorLx + "  where CallalorId=" + CallalorXh;
                            }
                            else
                            {
                                // Insert path limits. Siblings are counted under the same parent:
                                // three top-level entries at most, and five under a directory. The
                                // else-if belongs to the CallalorLx test, so the five-item check
                                // applies only to sub-entries. Example: a fourth top-level add
                                // finds count 3 and is refused.
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=" + CallalorLx;
                                if (CallalorLx == "0")
                                {
                                    if (AldaRaData.CountCmd(sql) >= 3)
                                    {
                                        AldaRaFun.FunHistoryBack("一级菜单限制在三个菜单或目录项！");
                                    }
                                }
                                else if (AldaRaData.CountCmd(sql) >= 5)
                                {
                                    AldaRaFun.FunHistoryBack("二级菜单限制在5个菜单项！");
                                }
                                // A name may appear only once under the same parent; a duplicate
                                // gets Tsxx_Sjyjcz.
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorMc='" + FunSqlText(CallalorId) + "' and CallalorLb=" + CallalorLx + " ";
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                // The new sort value is one more than the largest non-negative
                                // CallalorPl among siblings, or 0 when there are none. Example:
                                // siblings with 0, 1 and 4 give 5. Convert.ToInt16 throws
                                // OverflowException if the stored value plus one leaves the Int16
                                // range.
                                sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGzcd where CallalorPl>=0 and CallalorLb=" + CallalorLx;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    sql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorGzcd Where CallalorPl>=0 and CallalorLb=" + CallalorLx + " order by CallalorPl Desc";
                                    CallalorPl = System.Convert.ToString(System.Convert.ToInt16(AldaRaData.GetFieldValue(sql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    CallalorPl = "0";
                                }
                                sql = "insert into " + AllVar.SjkQz() + "CallalorGzcd (CallalorMc,CallalorSx,CallalorPl,CallalorLb) values('" + FunSqlText(CallalorId) + "','" + FunSqlText(CallalorMc) + "'," + CallalorPl + "," + CallalorLx + ")";
                            }
                            AldaRaData.ExecuteCmd(sql);
                            // The redirect carries the parent id, so the list reopens at the level
                            // that was just edited.
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx);
                            break;
                        // For deletion, CallalorMc receives the row's parent id. A top-level row
                        // (parent "0") with children is refused with Error_Qxscclmxzl. For a child
                        // row, the parent id is appended to the session AdminHref so the redirect
                        // returns to that submenu list.
                        case "del":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
                            CallalorXh = CallalorId;
                            sql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorXh;
                            CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorLb");
                            if (CallalorMc == "0")
                            {
                                sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=" + CallalorXh;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(AllCw.Error_Qxscclmxzl);
                                }
                            }
                            else
                            {
                                HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&CallalorLx=" + CallalorMc;
                            }
                            sql = "delete from " + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorXh;
                            AldaRaData.ExecuteCmd(sql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                            break;
                        // Moves an entry one place by swapping sort values with its neighbour.
                        // "upp" looks for the largest CallalorPl below the current value (< with
                        // desc), and "dnn" for the smallest above it (> with Asc). Example: entry
                        // X at 3 and neighbour Y at 1 for upp: X becomes 1 and Y becomes 3.
                        case "upp":
                        case "dnn":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
                            CallalorXh = CallalorId;
                            if (DMbSj == "upp")
                            {
                                CallalorFh = "<";
                                CallalorPx = "desc";
                            }
                            else
                            {
                                CallalorFh = ">";
                                CallalorPx = "Asc";
                            }
                            sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorXh;
                            if (AldaRaData.CountCmd(sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                            }
                            sql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorId=" + CallalorXh;
                            // CallalorId now holds the entry's current sort value, not its id;
                            // CallalorXh keeps the id.
                            CallalorId = AldaRaData.GetFieldValue(sql, "CallalorPl");
                            sql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorPl" + CallalorFh + CallalorId;
                            if (AldaRaData.CountCmd(sql) > 0)
                            {
                                sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGzcd where CallalorPl" + CallalorFh + CallalorId + "  order by CallalorPl " + CallalorPx;
                                // The same top-1 query runs twice, once per column: CallalorMc
                                // receives the neighbour's id and CallalorMrYn its sort value.
                                // Both updates then swap the values.
                                CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorId");
                                CallalorMrYn = AldaRaData.GetFieldValue(sql, "CallalorPl");
                                sql = "update " + AllVar.SjkQz() + "CallalorGzcd Set CallalorPl=" + CallalorMrYn + " Where CallalorId=" + CallalorXh;
                                AldaRaData.ExecuteCmd(sql);
                                sql = "update " + AllVar.SjkQz() + "CallalorGzcd Set CallalorPl=" + CallalorId + " Where CallalorId=" + CallalorMc;
                                AldaRaData.ExecuteCmd(sql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                            break;
                        // List view. It draws an add form followed by one edit form per entry
                        // under the current parent (CallalorLx, 0 for top level).
                        default:
                            // Builds the pipe-joined keyword name list. With no rows it stays "",
                            // and splitting "" yields one empty element, so the drop-downs then
                            // show one option with an empty value.
                            sql = "select CallalorMc From " + AllVar.SjkQz() + "CallalorHflb Where CallalorLb>0";
                            using (DataTable dt = AldaRaData.GetDataTable(sql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    CallalorLr = dr[0].ToString();
                                    if (CallalorAll == "")
                                    {
                                        CallalorAll = CallalorLr;
                                    }
                                    else
                                    {
                                        CallalorAll = CallalorAll + "|" + CallalorLr;
                                    }
                                }
                            }
                            CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx")).ToString();
                            strd += "<table width=\"100%\" class=\"lb\" cellspacing=\"0\">\n";
                            strd += "<form action=\"?action=ok\" method=\"post\">\n";
                            strd += "<tr>\n";
                            if (CallalorLx == "0")
                            {
                                strd += "<td width=\"10\"></td><td width=\"90\"><b>一级菜单：</a></td>\n";
                            }
                            else
                            {
                                strd += "<td width=\"10\"></td><td width=\"90\"><b>二级菜单：</a></td>\n";
                            }
                            strd += "<td>" + HdhStruct.BtnSubList("CallalorMc", "", "text", "", "");
                            strd += "<b>属性：</b>";
                            strd += "<select name=CallalorSx size=1>";
                            // Only the top level offers "目录" (value 0, a directory that holds
                            // sub-entries); every level offers "|url|" and the keyword names.
                            if (CallalorLx == "0")
                            {
                                strd += "<option value=\"0\">目录</option>";
                            }
                            strd += "<option value=\"|url|\">自选链接</option>";
                            for (int i = 0; i < CallalorAll.Split('|').Length; i++)
                            {
                                CallalorId = CallalorAll.Split('|')[i];
                                strd += "<option value=\"" + CallalorId + "\">" + CallalorId + "</option>";
                            }
                            strd += "</select>";
                            strd += "</td><td>\n";
                            strd += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Zj, "submit", "anonered", "");
                            strd += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                            strd += HdhStruct.BtnSubHide("CallalorType", CallalorGzptType);
                            strd += HdhStruct.BtnSubHide("DMbSj", "add");
                            strd += HdhStruct.BtnSubHide("CallalorLx", CallalorLx);
                            // A hidden CallalorId of "0" routes this form to the insert path of
                            // the add handler.
                            strd += HdhStruct.BtnSubHide("CallalorId", "0");
                            if (CallalorLx != "0")
                            {
                                strd += HdhStruct.FunAnBackHrefCss("返回自定义菜单分组", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "anonered", "auto", "");
                            }
                            strd += "</td></tr>\n";
                            strd += "</form>\n";
                            // Each existing entry gets its own form with its id. The hidden
                            // CallalorLx carries the row's stored parent (CallalorMrYn here), so
                            // saving keeps the entry under the same parent.
                            sql = "select CallalorId,CallalorMc,CallalorLb,CallalorSx from " + AllVar.SjkQz() + "CallalorGzcd where CallalorLb=" + CallalorLx + "  Order by CallalorPl Asc";
                            using (DataTable dt = AldaRaData.GetDataTable(sql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    CallalorId = dr[0].ToString();
                                    CallalorMc = dr[1].ToString();
                                    CallalorMrYn = dr[2].ToString();
                                    CallalorYn = dr[3].ToString();
                                    strd += "<form action=\"?action=ok\" method=\"post\">\n";
                                    strd += "<tr>\n";
                                    if (CallalorLx == "0")
                                    {
                                        strd += "<td width=\"10\"></td><td width=\"100\"><b>一级菜单名：</a></td>\n";
                                    }
                                    else
                                    {
                                        strd += "<td width=\"10\"></td><td><b>二级菜单名：</a></td>\n";
                                    }
                                    strd += "<td>";
                                    strd += HdhStruct.BtnSubList("CallalorMc", CallalorMc, "text", "", "");
                                    strd += "   <b>属性：</b>";
                                    strd += "<select name=CallalorSx size=1>";
                                    if (CallalorLx == "0")
                                    {
                                        if (CallalorYn == "0")
                                        {
                                            strd += "<option value=\"0\" selected>目录</option>";
                                        }
                                        else
                                        {
                                            strd += "<option value=\"0\">目录</option>";
                                        }
                                    }
                                    // The "|url|" option is preselected by substring match.
                                    // Keyword options are preselected only on exact equality with
                                    // the stored attribute.
                                    if (CallalorYn.IndexOf("|url|") >= 0)
                                    {
                                        strd += "<option value=\"|url|\" selected>自选链接</option>";
                                    }
                                    else
                                    {
                                        strd += "<option value=\"|url|\">自选链接</option>";
                                    }
                                    for (int i = 0; i < CallalorAll.Split('|').Length; i++)
                                    {
                                        CallalorLr = CallalorAll.Split('|')[i];
                                        if (CallalorYn == CallalorLr)
                                        {
                                            strd += "<option value=\"" + CallalorLr + "\" selected>" + CallalorLr + "</option>";
                                        }
                                        else
                                        {
                                            strd += "<option value=\"" + CallalorLr + "\">" + CallalorLr + "</option>";
                                        }
                                    }
                                    strd += "</select>";
                                    strd += "</td><td>\n";
                                    strd += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Xg, "submit", "anonered", "");
                                    strd += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                                    strd += HdhStruct.BtnSubHide("CallalorType", CallalorGzptType);
                                    strd += HdhStruct.BtnSubHide("DMbSj", "add");
                                    strd += HdhStruct.BtnSubHide("CallalorId", CallalorId);
                                    strd += HdhStruct.BtnSubHide("CallalorLx", CallalorMrYn);
                                    // "管理子菜单" appears only for top-level directories. It reopens
                                    // the list with CallalorLx set to that entry's id, which lists
                                    // its children.
                                    if (CallalorLx == "0" && CallalorYn == "0")
                                    {
                                        strd += HdhStruct.FunAnBackHrefCss("管理子菜单", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorId, "anonered", "auto", "");
                                    }
                                    // For link entries, the button hands over to the "url" module
                                    // with DoLx=menu and the entry id as CallalorFromId.
                                    if (CallalorYn.IndexOf("|url|") >= 0)
                                    {
                                        strd += HdhStruct.FunAnBackHrefCss("选指向模块", "?" + AllVar.HdhVarZblm + "=url&DoLx=menu&CallalorFromId=" + CallalorId, "anonered", "auto", "");
                                    }
                                    strd += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DMbSj=del&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                                    strd += HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DMbSj=upp&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                                    strd += HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DMbSj=dnn&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Xhyyw);
                                    strd += "</td></tr>\n";
                                    strd += "</form>\n";
                                }
                            }
                            strd += "</table>\n";
                            break;
                    }
                    break;
                // "ok" fetches a new token directly, whatever the stored expiry. The endpoint is
                // the Baidu OAuth token endpoint for code "xzh" and the WeChat token endpoint for
                // any other code. The expiry is stored as now plus expires_in seconds: a reply of
                // 7200 at 10:00 stores 12:00. A reply without access_token is passed whole to
                // AldaRaOver.
                case "gjjk":
                    if (DMbSj == "ok")
                    {
                        HdhAdminMain.AdminIsDemo();
                        if (CallalorLbLx == "xzh")
                        {
                            CallalorId = "https://openapi.baidu.com/oauth/2.0/token?grant_type=client_credentials&client_id=" + CallalorYyid + "&client_secret=" + CallalorYyms;
                        }
                        else
                        {
                            CallalorId = "https://api.weixin.qq.com/cgi-bin/token?grant_type=client_credential&appid=" + CallalorYyid + "&secret=" + CallalorYyms;
                        }
                        CallalorMc = AldaRaWebRequest.DGetPostUrlData(CallalorId, "get", "text/html", "utf-8");
                        if (AldaRaFun.AldaRaGetJsonValue(CallalorMc, "access_token") == "")
                        {
                            AldaRaFun.AldaRaOver(CallalorMc);
                        }
                        CallalorMrYn = AldaRaFun.AldaRaGetJsonValue(CallalorMc, "access_token");
                        CallalorYn = AldaRaFun.AldaRaGetJsonValue(CallalorMc, "expires_in");
                        DateTime CallalorTime = DateTime.Now;
                        CallalorTime = CallalorTime.AddSeconds(Convert.ToInt32(CallalorYn));
                        CallalorYn = CallalorTime.ToString();
                        // This update finds the row by AppID and secret, whereas GetAccessToken
                        // writes the same two columns by platform code.
                        sql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorAccessToken='" + CallalorMrYn + "',CallalorAccessTime='" + CallalorYn + "' where CallalorYyid='" + CallalorYyid + "' And CallalorYyms='" + CallalorYyms + "'";
                        AldaRaData.ExecuteCmd(sql);
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType);
                        break;
                    }
                    // Without "ok", the section shows the stored token and its expiry with a
                    // button that re-enters this branch with DMbSj=ok.
                    sql = "select CallalorAccessToken,CallalorAccessTime From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorYyid='" + CallalorYyid + "' And CallalorYyms='" + CallalorYyms + "'";
                    CallalorId = AldaRaData.GetFieldValue(sql, "CallalorAccessToken");
                    CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorAccessTime");
                    strd += HdhStruct.AdminRightTop("access_token是公众号的全局唯一票据");
                    strd += HdhStruct.AdminRightL();
                    strd += HdhStruct.BtnSubList("acn", "过期时间：" + CallalorMc, "text", "\" style=\"width:300px;", "") + "<br />";
                    strd += "<textarea style='width:300px;height:100px;'>" + CallalorId + "</textarea><br>";
                    strd += HdhStruct.FunAnBackHrefCss("获取access_token", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType + "&DMbSj=ok", "an_red", "auto", "");
                    strd += HdhStruct.AdminRightR();
                    strd += HdhStruct.AdminRightFot();
                    break;
                // Sets CallalorYn to 'n' on this platform's enabled CallalorGzjk row. The
                // access-settings form shows the AppID and secret inputs only while that flag is
                // 'y'.
                case "ghgzh":
                    HdhAdminMain.AdminIsDemo();
                    sql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorYn='n' Where CallalorSsPt='" + CallalorLbLx + "' and  CallalorYn='y'";
                    AldaRaData.ExecuteCmd(sql);
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    break;
                // Makes the platform whose code is in the request the only default. All enabled
                // children are first cleared and then the chosen one is set; in the reverse order
                // the clear would undo the set. If the code matches no enabled child, none is
                // default until the next request promotes the first enabled one.
                case "xzch":
                    // Unlike the numeric read at the top, this takes the raw request text, because
                    // platform codes are strings; the value passes through FunSqlText before use.
                    CallalorLx = AldaRaFun.AldaRaRequest("CallalorLx").ToString();
                    HdhAdminMain.AdminIsDemo();
                    sql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMrYn='n' Where  CallalorLb=" + CallalorLxTemp + " And CallalorYn='y'";
                    AldaRaData.ExecuteCmd(sql);
                    sql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMrYn='y' Where CallalorDh='" + FunSqlText(CallalorLx) + "' And CallalorLb=" + CallalorLxTemp + " And CallalorYn='y'";
                    AldaRaData.ExecuteCmd(sql);
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    break;
                // Keyword reply management. The left pane lists the groups (CallalorHflb rows with
                // CallalorLb 0) and, under the selected group, its keywords. The selected group
                // comes from CallalorLx and the selected keyword from CallalorZl, and both are
                // shown in bold. The links use CallalorHref, captured before the session AdminHref
                // was extended here.
                case "gzhhf":
                    HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&CallalorType=" + CallalorGzptType;
                    DFor = AldaRaFun.AldaRaRequest("DFor");
                    strd += HdhStruct.AldaRaAdminKjL("", "");
                    strd += HdhStruct.FunAnBackHrefCss(AllVar.BrivaRaCd.Split(',')[7], CallalorHref + "&CallalorType=" + CallalorGzptType + "&DMbSj=lb", "danred", "auto", "");
                    sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorHflb where CallalorLb=0 Order By CallalorPl Asc";
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            CallalorId = dr[0].ToString();
                            CallalorMc = dr[1].ToString();
                            if (CallalorLx == CallalorId)
                            {
                                strd += "<b>" + HdhStruct.FunAnBackHrefCss("·" + CallalorMc, CallalorHref + "&CallalorType=" + CallalorGzptType + "&DMbSj=lb&CallalorLx=" + CallalorId, "danred", "auto", "") + "</b>\n";
                            }
                            else
                            {
                                strd += HdhStruct.FunAnBackHrefCss("·" + CallalorMc, CallalorHref + "&CallalorType=" + CallalorGzptType + "&DMbSj=lb&CallalorLx=" + CallalorId, "danred", "auto", "");
                            }
                            if (CallalorId == CallalorLx)
                            {
                                sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorHflb where CallalorLb=" + CallalorLx + " Order By CallalorPl Asc";
                                using (DataTable dt2 = AldaRaData.GetDataTable(sql))
                                {
                                    foreach (DataRow dr2 in dt2.Rows)
                                    {
                                        CallalorMrYn = dr2[0].ToString();
                                        CallalorYn = dr2[1].ToString();
                                        if (CallalorMrYn == CallalorZl)
                                        {
                                            strd += "<b>" + HdhStruct.FunAnBackHrefCss("·" + CallalorYn, CallalorHref + "&CallalorType=" + CallalorGzptType + "&CallalorLx=" + CallalorId + "&CallalorZl=" + CallalorMrYn, "dangreen", "auto", "") + "</b>\n";
                                        }
                                        else
                                        {
                                            strd += HdhStruct.FunAnBackHrefCss("·" + CallalorYn, CallalorHref + "&CallalorType=" + CallalorGzptType + "&CallalorLx=" + CallalorId + "&CallalorZl=" + CallalorMrYn, "dangreen", "auto", "");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    strd += HdhStruct.AldaRaAdminKjC("");
                    // Reads CallalorLx again in the same numeric form used for the left pane; the
                    // DMbSj switch below works on CallalorHflr reply rows under keyword
                    // CallalorZl, or on CallalorHflb through "lb".
                    CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx")).ToString();
                    switch (DMbSj)
                    {
                        case "upp":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
                            CallalorXh = CallalorId;
                            // Reply reordering is scoped to one keyword: every query and update
                            // also filters on CallalorLb equal to CallalorZl, so only replies of
                            // the same keyword swap sort values.
                            sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorXh;
                            if (AldaRaData.CountCmd(sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                            }
                            sql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorXh;
                            CallalorId = AldaRaData.GetFieldValue(sql, "CallalorPl");
                            sql = "select count(CallalorPl) from " + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + " and  CallalorPl<" + CallalorId;
                            if (AldaRaData.CountCmd(sql) > 0)
                            {
                                // The nearest lower sort value in the keyword is swapped with the
                                // current one, in the same way as the menu move: CallalorMc holds
                                // the neighbour id and CallalorMrYn its value.
                                sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + " and  CallalorPl<" + CallalorId + "  order by CallalorPl desc";
                                CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorId");
                                CallalorMrYn = AldaRaData.GetFieldValue(sql, "CallalorPl");
                                sql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorPl=" + CallalorMrYn + " Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorXh;
                                AldaRaData.ExecuteCmd(sql);
                                sql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorPl=" + CallalorId + " Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorMc;
                                AldaRaData.ExecuteCmd(sql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl);
                            break;
                        // Mirror of "upp": the nearest higher sort value is found with > and
                        // ascending order, then swapped.
                        case "dnn":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
                            CallalorXh = CallalorId;
                            sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorXh;
                            if (AldaRaData.CountCmd(sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                            }
                            sql = "select CallalorPl from " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorXh;
                            CallalorId = AldaRaData.GetFieldValue(sql, "CallalorPl");
                            sql = "select count(CallalorPl) from " + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + " and  CallalorPl>" + CallalorId;
                            if (AldaRaData.CountCmd(sql) > 0)
                            {
                                sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + " and  CallalorPl>" + CallalorId + "  order by CallalorPl Asc";
                                CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorId");
                                CallalorMrYn = AldaRaData.GetFieldValue(sql, "CallalorPl");
                                sql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorPl=" + CallalorMrYn + " Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorXh;
                                AldaRaData.ExecuteCmd(sql);
                                sql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorPl=" + CallalorId + " Where CallalorLb=" + CallalorZl + " and  CallalorId=" + CallalorMc;
                                AldaRaData.ExecuteCmd(sql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl);
                            break;
                        // "lb" manages the groups and keywords themselves. The fragment
                        // "&DMbSj=lb" is appended to the session AdminHref so the DFor links below
                        // stay in this view.
                        case "lb":
                            HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&DMbSj=" + DMbSj;
                            DFor = AldaRaFun.AldaRaRequest("DFor");
                            switch (DFor)
                            {
                                // Insert or update of a group or keyword. It uses the same
                                // existence check, duplicate-name check and next-sort-value rule
                                // as the menu handler, but without the count and byte-length
                                // limits.
                                case "add":
                                    HdhAdminMain.AdminIsDemo();
                                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                                    websafe.OutFeiFa(CallalorId);
                                    CallalorXh = AldaRaFun.AldaRaGetNum(CallalorId).ToString();
                                    CallalorId = AldaRaFun.AldaRaRequest("CallalorMc");
                                    CallalorMc = AldaRaFun.AldaRaRequest("CallalorSx");
                                    CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx")).ToString();
                                    HdhGetSub.SubEmptyBack(CallalorId, "名称不能为空！");
                                    if (CallalorXh != "0")
                                    {
                                        sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorXh;
                                        if (AldaRaData.CountCmd(sql) == 0)
                                        {
                                            AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                                        }
                                        sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorMc='" + FunSqlText(CallalorId) + "',CallalorSx='" + FunSqlText(CallalorMc) + "',CallalorLb=" + CallalorLx + "  where CallalorId=" + CallalorXh;
                                    }
                                    else
                                    {
                                        sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorMc='" + FunSqlText(CallalorId) + "' and CallalorLb=" + CallalorLx + " ";
                                        if (AldaRaData.CountCmd(sql) > 0)
                                        {
                                            AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                        }
                                        sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorHflb where CallalorPl>=0 and CallalorLb=" + CallalorLx;
                                        if (AldaRaData.CountCmd(sql) > 0)
                                        {
                                            sql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorHflb Where CallalorPl>=0 and CallalorLb=" + CallalorLx + " order by CallalorPl Desc";
                                            CallalorPl = System.Convert.ToString(System.Convert.ToInt16(AldaRaData.GetFieldValue(sql, "CallalorPl")) + 1);
                                        }
                                        else
                                        {
                                            CallalorPl = "0";
                                        }
                                        sql = "insert into " + AllVar.SjkQz() + "CallalorHflb (CallalorMc,CallalorSx,CallalorPl,CallalorLb) values('" + FunSqlText(CallalorId) + "','" + FunSqlText(CallalorMc) + "'," + CallalorPl + "," + CallalorLx + ")";
                                    }
                                    AldaRaData.ExecuteCmd(sql);
                                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx);
                                    break;
                                // A group or keyword is not deleted while any CallalorWzLr row has
                                // CallalorLb equal to its id; Error_Qxscclmxzl is shown instead.
                                case "del":
                                    HdhAdminMain.AdminIsDemo();
                                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                                    websafe.OutFeiFa(CallalorId);
                                    CallalorXh = CallalorId;
                                    sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorXh;
                                    if (AldaRaData.CountCmd(sql) > 0)
                                    {
                                        AldaRaFun.FunHistoryBack(AllCw.Error_Qxscclmxzl);
                                    }
                                    sql = "delete from " + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorXh;
                                    AldaRaData.ExecuteCmd(sql);
                                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                                    break;
                                // Same neighbour swap as the menu move, on CallalorHflb.
                                case "upp":
                                case "dnn":
                                    HdhAdminMain.AdminIsDemo();
                                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                                    websafe.OutFeiFa(CallalorId);
                                    CallalorXh = CallalorId;
                                    if (DFor == "upp")
                                    {
                                        CallalorFh = "<";
                                        CallalorPx = "desc";
                                    }
                                    else
                                    {
                                        CallalorFh = ">";
                                        CallalorPx = "Asc";
                                    }
                                    sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorXh;
                                    if (AldaRaData.CountCmd(sql) == 0)
                                    {
                                        AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                                    }
                                    sql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorId=" + CallalorXh;
                                    CallalorId = AldaRaData.GetFieldValue(sql, "CallalorPl");
                                    sql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorPl" + CallalorFh + CallalorId;
                                    if (AldaRaData.CountCmd(sql) > 0)
                                    {
                                        sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflb where CallalorPl" + CallalorFh + CallalorId + "  order by CallalorPl " + CallalorPx;
                                        CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorId");
                                        CallalorMrYn = AldaRaData.GetFieldValue(sql, "CallalorPl");
                                        sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorPl=" + CallalorMrYn + " Where CallalorId=" + CallalorXh;
                                        AldaRaData.ExecuteCmd(sql);
                                        sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorPl=" + CallalorId + " Where CallalorId=" + CallalorMc;
                                        AldaRaData.ExecuteCmd(sql);
                                    }
                                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                                    break;
                                // Makes one keyword the only row with CallalorGz 'y'. Every 'y' is
                                // cleared first, then the chosen row is set. The redirect uses the
                                // row's own parent id so the keyword list reopens.
                                case "gzwm":
                                    HdhAdminMain.AdminIsDemo();
                                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                                    websafe.OutFeiFa(CallalorId);
                                    CallalorXh = CallalorId;
                                    sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorGz='n' Where CallalorGz='y'";
                                    AldaRaData.ExecuteCmd(sql);
                                    sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorGz='y' Where CallalorId=" + CallalorXh;
                                    AldaRaData.ExecuteCmd(sql);
                                    sql = "select CallalorLb From  " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorXh;
                                    CallalorLx = AldaRaData.GetFieldValue(sql, "CallalorLb");
                                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx);
                                    break;
                                // Clears CallalorGz on the one row only; other rows are untouched.
                                case "qxgz":
                                    HdhAdminMain.AdminIsDemo();
                                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                                    websafe.OutFeiFa(CallalorId);
                                    CallalorXh = CallalorId;
                                    sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorGz='n' Where CallalorId=" + CallalorXh;
                                    AldaRaData.ExecuteCmd(sql);
                                    sql = "select CallalorLb From  " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorXh;
                                    CallalorLx = AldaRaData.GetFieldValue(sql, "CallalorLb");
                                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx);
                                    break;
                                // Same exclusive pattern as "gzwm", applied to the CallalorTy
                                // flag: all cleared, then one set.
                                case "tyhf":
                                    HdhAdminMain.AdminIsDemo();
                                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                                    websafe.OutFeiFa(CallalorId);
                                    CallalorXh = CallalorId;
                                    sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorTy='n' Where CallalorTy='y'";
                                    AldaRaData.ExecuteCmd(sql);
                                    sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorTy='y' Where CallalorId=" + CallalorXh;
                                    AldaRaData.ExecuteCmd(sql);
                                    sql = "select CallalorLb From  " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorXh;
                                    CallalorLx = AldaRaData.GetFieldValue(sql, "CallalorLb");
                                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx);
                                    break;
                                // Clears CallalorTy on the one row only.
                                case "qxty":
                                    HdhAdminMain.AdminIsDemo();
                                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                                    websafe.OutFeiFa(CallalorId);
                                    CallalorXh = CallalorId;
                                    sql = "update " + AllVar.SjkQz() + "CallalorHflb Set CallalorTy='n' Where  CallalorId=" + CallalorXh;
                                    AldaRaData.ExecuteCmd(sql);
                                    sql = "select CallalorLb From  " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorXh;
                                    CallalorLx = AldaRaData.GetFieldValue(sql, "CallalorLb");
                                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx);
                                    break;
                                // List view for groups (CallalorLx 0) or for the keywords of one
                                // group. Keywords get an attribute drop-down built from
                                // AllVar.SysGzhHfdm (values) and AllVar.SysGzhHfsm (labels),
                                // matched by position. The label list therefore needs at least as
                                // many entries as the value list, or the indexer throws
                                // IndexOutOfRangeException.
                                default:
                                    CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx")).ToString();
                                    strd += "<table width=\"100%\" class=\"lb\" cellspacing=\"0\">\n";
                                    strd += "<form action=\"?action=ok\" method=\"post\">\n";
                                    strd += "<tr>\n";
                                    if (CallalorLx == "0")
                                    {
                                        strd += "<td width=\"10\"></td><td width=\"80\"><b>关键词分组：</a></td>\n";
                                    }
                                    else
                                    {
                                        strd += "<td width=\"10\"></td><td width=\"80\"><b>关键词名称：</a></td>\n";
                                    }
                                    strd += "<td>" + HdhStruct.BtnSubList("CallalorMc", "", "text", "", "");
                                    if (CallalorLx != "0")
                                    {
                                        strd += "   <b>属性：</b>";
                                        strd += "<select name=CallalorSx size=1>";
                                        for (int i = 0; i < AllVar.SysGzhHfdm.Split(',').Length; i++)
                                        {
                                            strd += "<option value=\"" + AllVar.SysGzhHfdm.Split(',')[i] + "\">" + AllVar.SysGzhHfsm.Split(',')[i] + "</option>";
                                        }
                                        strd += "</select>";
                                    }
                                    strd += "</td><td>\n";
                                    strd += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", "");
                                    strd += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                                    strd += HdhStruct.BtnSubHide("CallalorType", CallalorGzptType);
                                    strd += HdhStruct.BtnSubHide("DMbSj", DMbSj);
                                    strd += HdhStruct.BtnSubHide("DFor", "add");
                                    strd += HdhStruct.BtnSubHide("CallalorLx", CallalorLx);
                                    strd += HdhStruct.BtnSubHide("CallalorId", "0");
                                    if (CallalorLx != "0")
                                    {
                                        strd += HdhStruct.FunAnBackHrefCss("返回关键词分组", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "anonered", "auto", "");
                                    }
                                    strd += "</td></tr>\n";
                                    strd += "</form>\n";
                                    // Group rows send a hidden CallalorSx of "n" instead of a
                                    // drop-down. In this loop CallalorDh holds the row's
                                    // CallalorGz flag and CallalorPl its CallalorTy flag.
                                    sql = "select CallalorId,CallalorMc,CallalorLb,CallalorSx,CallalorGz,CallalorTy from " + AllVar.SjkQz() + "CallalorHflb where CallalorLb=" + CallalorLx + "  Order by CallalorPl Asc";
                                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                                    {
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            CallalorId = dr[0].ToString();
                                            CallalorMc = dr[1].ToString();
                                            CallalorMrYn = dr[2].ToString();
                                            CallalorYn = dr[3].ToString();
                                            CallalorDh = dr[4].ToString();
                                            CallalorPl = dr[5].ToString();
                                            strd += "<form action=\"?action=ok\" method=\"post\">\n";
                                            strd += "<tr>\n";
                                            if (CallalorLx == "0")
                                            {
                                                strd += "<td width=\"10\"></td><td width=\"100\"><b>关键词分组：</a></td>\n";
                                            }
                                            else
                                            {
                                                strd += "<td width=\"10\"></td><td><b>关键词：</a></td>\n";
                                            }
                                            strd += "<td>";
                                            strd += HdhStruct.BtnSubList("CallalorMc", CallalorMc, "text", "", "");
                                            if (CallalorLx == "0")
                                            {
                                                strd += HdhStruct.BtnSubHide("CallalorSx", "n");
                                            }
                                            else
                                            {
                                                strd += "   <b>属性：</b>";
                                                strd += "<select name=CallalorSx size=1>";
                                                for (int i = 0; i < AllVar.SysGzhHfdm.Split(',').Length; i++)
                                                {
                                                    if (CallalorYn == AllVar.SysGzhHfdm.Split(',')[i])
                                                    {
                                                        strd += "<option value=\"" + AllVar.SysGzhHfdm.Split(',')[i] + "\" selected>" + AllVar.SysGzhHfsm.Split(',')[i] + "</option>";
                                                    }
                                                    else
                                                    {
                                                        strd += "<option value=\"" + AllVar.SysGzhHfdm.Split(',')[i] + "\">" + AllVar.SysGzhHfsm.Split(',')[i] + "</option>";
                                                    }
                                                }
                                                strd += "</select>";
                                            }
                                            strd += "</td><td>\n";
                                            strd += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", "");
                                            strd += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                                            strd += HdhStruct.BtnSubHide("CallalorType", CallalorGzptType);
                                            strd += HdhStruct.BtnSubHide("DMbSj", DMbSj);
                                            strd += HdhStruct.BtnSubHide("DFor", "add");
                                            strd += HdhStruct.BtnSubHide("CallalorId", CallalorId);
                                            strd += HdhStruct.BtnSubHide("CallalorLx", CallalorMrYn);
                                            if (CallalorLx == "0")
                                            {
                                                strd += HdhStruct.FunAnBackHrefCss("管理关键词", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorId, "anonered", "auto", "");
                                            }
                                            strd += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DFor=del&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                                            strd += HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DFor=upp&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                                            strd += HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DFor=dnn&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Xhyyw);
                                            if (CallalorLx != "0")
                                            {
                                                // Builds the "增加回复" link from the session value and
                                                // then removes "&DMbSj=" plus the current DMbSj.
                                                // Example: "...&CallalorType=gzhhf&DMbSj=lb" plus
                                                // "&CallalorLx=3&CallalorZl=9&DMbSj=add" loses
                                                // "&DMbSj=lb", so the link opens the reply add form.
                                                strd += HdhStruct.FunAnBackHrefCss("增加回复", (AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorId + "&DMbSj=add").Replace("&DMbSj=" + DMbSj, ""), "anonegreen", "auto", "");
                                                if (CallalorDh == "y")
                                                {
                                                    strd += HdhStruct.FunAnBackHrefCssTsxx("取消默认关注回复", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DFor=qxgz&CallalorId=" + CallalorId, "anonered", "确定取消此默认关注回复？");
                                                }
                                                else
                                                {
                                                    strd += HdhStruct.FunAnBackHrefCssTsxx("设为默认关注", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DFor=gzwm&CallalorId=" + CallalorId, "anblue", "确定设为默认关注回复？");
                                                }
                                                if (CallalorPl == "y")
                                                {
                                                    strd += HdhStruct.FunAnBackHrefCssTsxx("取消通用回复", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DFor=qxty&CallalorId=" + CallalorId, "anonered", "确定取消此通用回复？");
                                                }
                                                else
                                                {
                                                    strd += HdhStruct.FunAnBackHrefCssTsxx("设为通用回复", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DFor=tyhf&CallalorId=" + CallalorId, "anblue", "确定设为通用回复？");
                                                }
                                            }
                                            strd += "</td></tr>\n";
                                            strd += "</form>\n";
                                        }
                                    }
                                    strd += "</table>\n";
                                    break;
                            }
                            break;
                        // Saves one reply: title up to 60 characters, image up to 150 and content
                        // up to 200, cut by AldaRaRequestSubStr. The chosen keyword id
                        // (CallalorGjc) becomes the row's CallalorLb. The redirect reopens the
                        // reply list of that keyword.
                        case "aok":
                            HdhAdminMain.AdminIsDemo();
                            CallalorXh = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            CallalorId = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 60);
                            CallalorMc = AldaRaFun.AldaRaRequestSubStr("CallalorTp", 150);
                            CallalorMrYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGjc")).ToString();
                            CallalorYn = AldaRaFun.AldaRaRequestSubStr("CallalorLr", 200);
                            HdhGetSub.SubEmptyBack(CallalorId, "名称不能为空！");
                            if (CallalorXh != "0")
                            {
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr where CallalorId=" + CallalorXh;
                                if (AldaRaData.CountCmd(sql) == 0)
                                {
                                    AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                                }
                                sql = "update " + AllVar.SjkQz() + "CallalorHflr Set CallalorMc='" + FunSqlText(CallalorId) + "',CallalorTp='" + FunSqlText(CallalorMc) + "',CallalorLb=" + CallalorMrYn + ",CallalorLr='" + FunSqlText(CallalorYn) + "' where CallalorId=" + CallalorXh;
                            }
                            else
                            {
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorHflr where CallalorMc='" + FunSqlText(CallalorId) + "' and CallalorLb=" + CallalorMrYn + " ";
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorHflr where CallalorPl>=0 and CallalorLb=" + CallalorMrYn;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    sql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorHflr Where CallalorPl>=0 and CallalorLb=" + CallalorMrYn + " order by CallalorPl Desc";
                                    CallalorPl = System.Convert.ToString(System.Convert.ToInt16(AldaRaData.GetFieldValue(sql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    CallalorPl = "0";
                                }
                                sql = "insert into " + AllVar.SjkQz() + "CallalorHflr (CallalorMc,CallalorTp,CallalorLr,CallalorPl,CallalorLb) values('" + FunSqlText(CallalorId) + "','" + FunSqlText(CallalorMc) + "','" + FunSqlText(CallalorYn) + "'," + CallalorPl + "," + CallalorMrYn + ")";
                            }
                            AldaRaData.ExecuteCmd(sql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorMrYn);
                            break;
                        // Reply edit form. The reply limit per keyword comes from
                        // WechatArticleCount in Self.config, and a value of 0 is treated as 1.
                        case "add":
                            CallalorXh = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            int CallalorTwNum = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaXmlSelfVarGet("WechatArticleCount", "configuration", "~/Self.config"));
                            if (CallalorTwNum == 0)
                            {
                                CallalorTwNum = 1;
                            }
                            CallalorId = "";
                            CallalorMc = "";
                            CallalorMrYn = "";
                            CallalorYn = "";
                            CallalorLxSx = AldaRaData.GetFieldValue("select CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorZl, "CallalorSx");
                            // For a keyword whose attribute is "text", a new reply turns into an
                            // edit of the first existing reply if one exists, so such a keyword
                            // keeps one text reply. Other cases are refused once the reply count
                            // reaches the limit. Example: limit 1 and one news reply stored:
                            // "多图文回复不能超过1条。".
                            if (CallalorLxSx == "text" && CallalorXh == "0")
                            {
                                sql = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    CallalorXh = AldaRaData.GetFieldValue("select CallalorId From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl, "CallalorId");
                                }
                            }
                            else
                            {
                                sql = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorZl;
                                if (AldaRaData.CountCmd(sql) >= CallalorTwNum)
                                {
                                    AldaRaFun.FunHistoryBack("多图文回复不能超过" + CallalorTwNum + "条。");
                                }
                            }
                            // With CallalorXh "0" no row matches, and the form fields stay empty.
                            sql = "select CallalorMc,CallalorTp,CallalorLb,CallalorLr from " + AllVar.SjkQz() + "CallalorHflr Where CallalorId=" + CallalorXh;
                            using (DataTable dt = AldaRaData.GetDataTable(sql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    CallalorId = dr[0].ToString();
                                    CallalorMc = dr[1].ToString();
                                    CallalorMrYn = dr[2].ToString();
                                    CallalorYn = dr[3].ToString();
                                }
                            }
                            strd += "<table border=0 cellpadding=5 cellspacing=0 class=lb style='width:500px;' >";
                            strd += "<form action=?action=ok method=post>";
                            strd += "<tr class=bt><td width=10></td>";
                            strd += "<td style='width:100px;'>项目</td>";
                            strd += "<td>内容</td>";
                            strd += "</tr>";
                            strd += "<tr><td width=10></td>";
                            strd += "<td witdh=100>回复标题</td>";
                            strd += "<td>";
                            strd += HdhStruct.BtnSubList("CallalorMc", CallalorId, "text", "", "");
                            strd += "</td>";
                            strd += "</tr>";
                            // Text keywords keep the image value in a hidden field instead of an
                            // input, so saving does not lose it.
                            if (CallalorLxSx == "text")
                            {
                                strd += HdhStruct.BtnSubHide("CallalorTp", CallalorMc);
                            }
                            else
                            {
                                strd += "<tr><td width=10></td>";
                                strd += "<td witdh=100>回复图片</td>";
                                strd += "<td>";
                                strd += HdhStruct.BtnSubList("CallalorTp", CallalorMc, "text", "", "");
                                strd += "</td>";
                            }
                            strd += "</tr>";
                            strd += "<tr><td width=10></td>";
                            strd += "<td witdh=100>所属关键词</td>";
                            strd += "<td>";
                            strd += "<select name=CallalorGjc size=1>";
                            // The keyword drop-down lists the keywords of group CallalorLx and
                            // preselects CallalorZl, so a reply can be moved to another keyword in
                            // the same group.
                            sql = "select CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorHflb Where CallalorLb=" + CallalorLx;
                            using (DataTable dt = AldaRaData.GetDataTable(sql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    CallalorPl = dr[0].ToString();
                                    CallalorGjc = dr[1].ToString();
                                    if (CallalorPl == CallalorZl)
                                    {
                                        strd += "<option value=\"" + CallalorPl + "\" selected>" + CallalorGjc + "</option>";
                                    }
                                    else
                                    {
                                        strd += "<option value=\"" + CallalorPl + "\">" + CallalorGjc + "</option>";
                                    }
                                }
                            }
                            strd += "</select>";
                            strd += "</td>";
                            strd += "</tr>";
                            strd += "<tr><td width=10></td>";
                            strd += "<td witdh=100>回复内容</td>";
                            strd += "<td>";
                            strd += "<textarea name=CallalorLr style='width:200px;height:80px;'>" + CallalorYn + "</textarea>";
                            strd += "</td>";
                            strd += "</tr>";
                            strd += "<tr><td width=10></td>";
                            strd += "<td witdh=100></td>";
                            strd += "<td>";
                            strd += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "antjk", "");
                            strd += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                            strd += HdhStruct.BtnSubHide("CallalorType", CallalorGzptType);
                            strd += HdhStruct.BtnSubHide("CallalorLx", CallalorLx);
                            strd += HdhStruct.BtnSubHide("CallalorZl", CallalorZl);
                            strd += HdhStruct.BtnSubHide("CallalorId", CallalorXh);
                            strd += HdhStruct.BtnSubHide("DMbSj", "aok");
                            strd += "</td>";
                            strd += "</tr>";
                            strd += "</form>";
                            strd += "</table>";
                            break;
                        default:
                            strd += HdhStruct.FunAnBackHrefCss("增加新的回复内容", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=add", "an", "auto", "");
                            CallalorLxSx = AldaRaData.GetFieldValue("select CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorId=" + CallalorZl, "CallalorSx");
                            strd += "<table width=\"100%\" class=\"lb\" cellspacing=\"0\">\n";
                            sql = "select CallalorId,CallalorMc,CallalorLb,CallalorTp,CallalorLr,CallalorWz from " + AllVar.SjkQz() + "CallalorHflr where CallalorLb=" + CallalorZl + "  Order by CallalorPl Asc";
                            strd += "<tr class=\"bt\"><td width=10></td>";
                            strd += "<td width=100>标题</td>";
                            strd += "<td width=100>回复图片</td>";
                            strd += "<td width=200>回复内容</td>";
                            strd += "<td>管理</td>";
                            strd += "<td width=10></td></tr>";
                            using (DataTable dt = AldaRaData.GetDataTable(sql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    CallalorId = dr[0].ToString();
                                    CallalorMc = dr[1].ToString();
                                    CallalorMrYn = dr[2].ToString();
                                    CallalorYn = dr[3].ToString();
                                    CallalorDh = dr[4].ToString();
                                    CallalorPl = dr[5].ToString();
                                    strd += "<form action=\"?action=ok\" method=\"post\">\n";
                                    strd += "<tr><td width=10></td>";
                                    strd += "<td>" + CallalorMc + "</td>\n";
                                    strd += "<td>";
                                    if (CallalorLxSx == "news" && CallalorYn.Length > 7)
                                    {
                                        if (CallalorYn.Substring(0, 7) == "http://")
                                        {
                                            strd += "<img src='" + CallalorYn + "' style='max-width:90%;max-height:40px;' />";
                                        }
                                        else
                                        {
                                            strd += "<img src='../" + CallalorYn + "' style='max-width:90%;max-height:40px;' />";
                                        }
                                    }
                                    strd += "</td>\n";
                                    strd += "<td><textarea style='width:200px;height:40px;'>" + CallalorDh + "</textarea></td>\n";
                                    strd += "<td>";
                                    strd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=add&CallalorId=" + CallalorId, "anblue", "auto", "");
                                    if (CallalorLxSx == "news")
                                    {
                                        // Image and link pickers hand over to the "sck" and "url"
                                        // modules with this reply's id as CallalorFromId.
                                        strd += HdhStruct.FunAnBackHrefCss("获取图片", "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=gzhhf&CallalorFromId=" + CallalorId, "anblue", "auto", "");
                                    }
                                    strd += HdhStruct.FunAnBackHrefCss("获取网址", "?" + AllVar.HdhVarZblm + "=url&DoLx=gzh&CallalorFromId=" + CallalorId, "anblue", "auto", "");
                                    strd += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=del&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                                    strd += HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=upp&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                                    strd += HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLx=" + CallalorLx + "&CallalorZl=" + CallalorZl + "&DMbSj=dnn&CallalorId=" + CallalorId, "anblue", BeltedorSetTs.Tsxx_Xhyyw);
                                    strd += "</td>\n";
                                    strd += "<td width=10></td></tr>";
                                    strd += "</form>\n";
                                }
                            }
                            strd += "</table>\n";
                            break;
                    }
                    strd += HdhStruct.AldaRaAdminKjR();
                    break;
                case "gzhsz":
                    // "over" clears one image column. Only "gzt" and "ewm" are accepted, because
                    // the value is spliced into the column name ("Callalor" plus the value).
                    if (DMbSj == "over")
                    {
                        HdhAdminMain.AdminIsDemo();
                        CallalorLx = AldaRaFun.AldaRaRequest("CallalorLx");
                        if (CallalorLx == "gzt" || CallalorLx == "ewm")
                        {
                            sql = "update " + AllVar.SjkQz() + "CallalorGzjk Set Callalor" + CallalorLx + "='n' Where CallalorSsPt='" + CallalorLbLx + "' and  CallalorYn='y'";
                            AldaRaData.ExecuteCmd(sql);
                        }
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType);
                        break;
                    }
                    // Loads both images for the current platform code. A value of seven characters
                    // or less, or null, shows the "点击下面选图" placeholder instead of an image.
                    sql = "select CallalorGzt,CallalorEwm From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorLbLx + "'";
                    CallalorId = AldaRaData.GetFieldValue(sql, "CallalorGzt");
                    CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorEwm");
                    strd += "<table cellapdding=\"5\" width=100% cellspacing=0 class=\"lb\">";
                    strd += "<tr class=\"bt\"><td width=50% align=center >";
                    strd += "默认关注图";
                    strd += "</td><td width=50% align=center>";
                    strd += "公众号二维码";
                    strd += "</td></tr>";
                    strd += "<tr><td width=50%  ><div class=center>";
                    if (CallalorId != null && CallalorId.Length > 7)
                    {
                        if (CallalorId.Substring(0, 7) == "http://")
                        {
                            strd += "<img src='" + CallalorId + "' style='max-width:90%;' />";
                        }
                        else
                        {
                            strd += "<img src='../" + CallalorId + "' style='max-width:90%;' />";
                        }
                    }
                    else
                    {
                        strd += "点击下面选图";
                    }
                    strd += "</div></td><td width=50% ><div class=center>";
                    if (CallalorMc != null && CallalorMc.Length > 7)
                    {
                        if (CallalorMc.Substring(0, 7) == "http://")
                        {
                            strd += "<img src='" + CallalorMc + "' style='max-width:90%;' />";
                        }
                        else
                        {
                            strd += "<img src='../" + CallalorMc + "' style='max-width:90%;' />";
                        }
                    }
                    else
                    {
                        strd += "点击下面选图";
                    }
                    strd += "</td></tr>";
                    strd += "<tr ><td width=50% ><div class=center>";
                    strd += HdhStruct.FunAnBackHrefCss("选取图片", "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=gzhgzt", "anblue", "auto", "");
                    strd += HdhStruct.FunAnBackHrefCssTsxx("清除图片", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType + "&DMbSj=over&CallalorLx=gzt", "anblue", "确定清除此图？");
                    strd += "</div></td><td width=50% ><div class=center>";
                    strd += HdhStruct.FunAnBackHrefCss("选取图片", "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=gzhewm", "anblue", "auto", "");
                    strd += HdhStruct.FunAnBackHrefCssTsxx("清除图片", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType + "&DMbSj=over&CallalorLx=ewm", "anblue", "确定清除此图？");
                    strd += "</div></td></tr>";
                    strd += "</table>";
                    break;
                // Platform type management: the child rows of CallalorXtsz under the parent id
                // CallalorLxTemp.
                case "lxgl":
                    switch (DMbSj)
                    {
                        // Insert or update of a platform row. The code (CallalorDh) must be unique
                        // among the parent's children, excluding the row itself on update. New
                        // rows get the next sort value as elsewhere. The MrYn flag is saved as
                        // posted, so several rows can hold 'y' until the load-time logic picks the
                        // last one.
                        case "addok":
                            HdhAdminMain.AdminIsDemo();
                            websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                            CallalorXh = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            CallalorPtMc = AldaRaFun.AldaRaRequest("CallalorMc");
                            websafe.OutFeiFa(CallalorPtMc);
                            CallalorMrYn = AldaRaFun.AldaRaRequest("CallalorDh");
                            websafe.OutFeiFa(CallalorMrYn);
                            CallalorKq = AldaRaFun.AldaRaRequest("CallalorYn");
                            CallalorMr = AldaRaFun.AldaRaRequest("CallalorMrYn");
                            // Convert.ToInt16 works on the AldaRaGetNum result, so "0" selects the
                            // insert path and any positive id the update path.
                            if (System.Convert.ToInt16(CallalorXh) > 0)
                            {
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorXh;
                                if (AldaRaData.CountCmd(sql) == 0)
                                {
                                    AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                                }
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where  CallalorId <>" + CallalorXh + " And CallalorDh='" + FunSqlText(CallalorMrYn) + "' And CallalorLb=" + CallalorLxTemp;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                sql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMc='" + FunSqlText(CallalorPtMc) + "',CallalorDh='" + FunSqlText(CallalorMrYn) + "',CallalorYn='" + FunSqlText(CallalorKq) + "',CallalorMrYn='" + FunSqlText(CallalorMr) + "',CallalorLb=" + CallalorLxTemp + "  where CallalorId=" + CallalorXh;
                            }
                            else
                            {
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + FunSqlText(CallalorMrYn) + "' And CallalorLb=" + CallalorLxTemp;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorPl>=0 And CallalorLb=" + CallalorLxTemp;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    sql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorPl>=0 And CallalorLb=" + CallalorLxTemp + "  order by CallalorPl Desc";
                                    CallalorPl = System.Convert.ToString(System.Convert.ToInt16(AldaRaData.GetFieldValue(sql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    CallalorPl = "0";
                                }
                                sql = "insert into " + AllVar.SjkQz() + "CallalorXtsz(CallalorMc,CallalorYn,CallalorMrYn,CallalorPl,CallalorLb,CallalorDh) values('" + FunSqlText(CallalorPtMc) + "','" + FunSqlText(CallalorKq) + "','" + FunSqlText(CallalorMr) + "'," + CallalorPl + "," + CallalorLxTemp + ",'" + FunSqlText(CallalorMrYn) + "')";
                            }
                            AldaRaData.ExecuteCmd(sql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType);
                            break;
                        // Form for editing a platform row (CallalorId above 0) or adding one. A
                        // new row can be prefilled from the row named by CallalorCopy. Both
                        // lookups first check that the row exists and call FunHistoryBack with
                        // "error!" otherwise.
                        case "add":
                            string CallalorCopy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCopy")).ToString();
                            CallalorXh = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorXh);
                            CallalorKq = AldaRaFun.AldaRaRequest("CallalorYn");
                            if (CallalorKq == "0" || CallalorKq == "1")
                            {
                                strd += HdhStruct.FunAnBackHref("新增公众平台", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorKq + "&CallalorType=" + CallalorGzptType + "&CallalorType=add", "auto");
                            }
                            strd += "<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n";
                            strd += "<tr><td width=\"10\"></td><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n";
                            if (AldaRaFun.AldaRaGetNum(CallalorXh) > 0)
                            {
                                if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorXh) == 0)
                                {
                                    AldaRaFun.FunHistoryBack("error!");
                                }
                                sql = "select CallalorMc,CallalorYn,CallalorMrYn,CallalorDh From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorXh;
                                using (DataTable dt = AldaRaData.GetDataTable(sql))
                                {
                                    CallalorPtMc = dt.Rows[0]["CallalorMc"].ToString();
                                    CallalorKq = dt.Rows[0]["CallalorYn"].ToString();
                                    CallalorMr = dt.Rows[0]["CallalorMrYn"].ToString();
                                    CallalorPtDh = dt.Rows[0]["CallalorDh"].ToString();
                                }
                                strd += "公众平台类型维护";
                            }
                            else
                            {
                                HdhGetSub.SubDoIt(1);
                                CallalorPtMc = "";
                                CallalorMrYn = "";
                                CallalorYn = "0";
                                CallalorDh = "True";
                                strd += "新增公众平台类型";
                                if (CallalorCopy != "0")
                                {
                                    if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorCopy) == 0)
                                    {
                                        AldaRaFun.FunHistoryBack("error!");
                                    }
                                    sql = "select CallalorMc,CallalorYn,CallalorMrYn,CallalorDh From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorCopy;
                                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                                    {
                                        CallalorPtMc = dt.Rows[0]["CallalorMc"].ToString();
                                        CallalorKq = dt.Rows[0]["CallalorYn"].ToString();
                                        CallalorMr = dt.Rows[0]["CallalorMrYn"].ToString();
                                        CallalorPtDh = dt.Rows[0]["CallalorDh"].ToString();
                                    }
                                }
                            }
                            strd += "</b></td></tr>\n";
                            strd += "<form action='?admin=ok' method='post'>\n";
                            strd += "<tr >\n";
                            strd += "<td></td><td width=\"100\"><span><b>公众平台名称:</b></span></td>\n";
                            strd += "<td><input type=\"text\" name=\"CallalorMc\" value=\"" + CallalorPtMc + "\"></td>\n";
                            strd += "</tr>\n";
                            strd += "<tr >\n";
                            strd += "<td></td><td width=\"100\"><span><b>公众平台代码:</b></span></td>\n";
                            strd += "<td><input type=\"text\" name=\"CallalorDh\" value=\"" + CallalorPtDh + "\"></td>\n";
                            strd += "</tr>\n";
                            strd += "<tr>\n";
                            strd += "<td></td><td><span><b>是否开启:</b></span></td>\n";
                            strd += "<td>";
                            strd += "<select size=\"1\" name=\"CallalorYn\" >";
                            if (CallalorKq == "y")
                            {
                                strd += "<option value=\"y\" selected>开启</option>";
                                strd += "<option value=\"n\">关闭</option>";
                            }
                            else
                            {
                                strd += "<option value=\"y\">开启</option>";
                                strd += "<option value=\"n\" selected>关闭</option>";
                            }
                            strd += "</select><span class=\"ts\"></span>";
                            strd += "</td>\n";
                            strd += "</tr>\n";
                            strd += "<tr>\n";
                            strd += "<td></td><td><span><b>当前公众平台:</b></span></td>\n";
                            strd += "<td>";
                            strd += "<select size=\"1\" name=\"CallalorMrYn\" >";
                            if (CallalorMr == "y")
                            {
                                strd += "<option value=\"y\" selected>是</option>";
                                strd += "<option value=\"n\">否</option>";
                            }
                            else
                            {
                                strd += "<option value=\"y\">是</option>";
                                strd += "<option value=\"n\" selected>否</option>";
                            }
                            strd += "</select><span class=\"ts\">*用户注册成功后自动默认为该会员组，如果存在多条，则以等级值最小的为准。</span>";
                            strd += "</td>\n";
                            strd += "</tr>\n";
                            strd += "<tr>\n";
                            strd += "<td></td><td colspan=2><input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"an\"></td>\n";
                            strd += "</tr>\n";
                            // The hidden DMbSj "addok" and CallalorId send the post back to the
                            // insert/update handler above, with "0" or empty meaning insert.
                            strd += "<input type='hidden' value='" + CallalorKenbest + "' name='" + AllVar.HdhVarZblm + "' />\n";
                            strd += "<input type='hidden' value='" + CallalorGzptType + "' name='CallalorType' />\n";
                            strd += "<input type='hidden' value='" + CallalorXh + "' name='CallalorId' />\n";
                            strd += "<input type='hidden' value='addok' name='DMbSj' />\n";
                            strd += "</form>\n";
                            strd += "</table>\n";
                            break;
                        // Deletes the platform row by its numeric id; unlike the menu and keyword
                        // handlers, no child check is made here.
                        case "del":
                            HdhAdminMain.AdminIsDemo();
                            CallalorXh = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            sql = "delete from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorXh;
                            AldaRaData.ExecuteCmd(sql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                            break;
                        // Platform reordering filters every query and update on CallalorLb equal
                        // to CallalorLxTemp, so only rows under the same parent swap sort values.
                        case "upp":
                            HdhAdminMain.AdminIsDemo();
                            CallalorXh = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorXh);
                            sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLxTemp + " And CallalorId=" + CallalorXh;
                            if (AldaRaData.CountCmd(sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                            }
                            sql = "select CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLxTemp + " And CallalorId=" + CallalorXh;
                            CallalorId = AldaRaData.GetFieldValue(sql, "CallalorPl");
                            sql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLxTemp + " And CallalorPl<" + CallalorId;
                            if (AldaRaData.CountCmd(sql) > 0)
                            {
                                sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLxTemp + " And CallalorPl<" + CallalorId + "  order by CallalorPl desc";
                                CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorId");
                                CallalorMrYn = AldaRaData.GetFieldValue(sql, "CallalorPl");
                                sql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorMrYn + " Where CallalorLb=" + CallalorLxTemp + " And CallalorId=" + CallalorXh;
                                AldaRaData.ExecuteCmd(sql);
                                sql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorId + " Where CallalorLb=" + CallalorLxTemp + " And CallalorId=" + CallalorMc;
                                AldaRaData.ExecuteCmd(sql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType);
                            break;
                        case "dnn":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                            websafe.OutFeiFa(CallalorId);
                            CallalorXh = CallalorId;
                            sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLxTemp + " And CallalorId=" + CallalorXh;
                            if (AldaRaData.CountCmd(sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(AllCw.Error_Czcw);
                            }
                            sql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLxTemp + " And CallalorId=" + CallalorXh;
                            CallalorId = AldaRaData.GetFieldValue(sql, "CallalorPl");
                            sql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLxTemp + " And CallalorPl>" + CallalorId;
                            if (AldaRaData.CountCmd(sql) > 0)
                            {
                                sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLxTemp + " And CallalorPl>" + CallalorId + "  order by CallalorPl Asc";
                                CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorId");
                                CallalorMrYn = AldaRaData.GetFieldValue(sql, "CallalorPl");
                                sql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorMrYn + " Where CallalorLb=" + CallalorLxTemp + " And CallalorId=" + CallalorXh;
                                AldaRaData.ExecuteCmd(sql);
                                sql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorId + " Where CallalorLb=" + CallalorLxTemp + " And CallalorId=" + CallalorMc;
                                AldaRaData.ExecuteCmd(sql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType);
                            break;
                        // The list is skipped, and only the add link drawn, when no child is both
                        // enabled and default. Since the top of the method promotes a default
                        // whenever an enabled child exists, this happens when every child is
                        // disabled.
                        default:
                            strd += "<p>" + HdhStruct.FunAnBackHrefCss("增加新公公众平台类型", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorGzptType + "&DMbSj=add", "anblue", "auto", "") + "</p>";
                            sql = "select Count(CallalorDh) from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorLxTemp + " And CallalorYn='y' and CallalorMrYn='y'";
                            if (AldaRaData.CountCmd(sql) <= 0)
                            {
                                break;
                            }
                            strd += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                            strd += "<tr class='bjsls'><td width=10></td>\n";
                            strd += "<td width=\"120\" align='center'><b class='white'>平台名称</b></td>\n";
                            strd += "<td width=\"120\" align='center'><b class='white'>平台代码</b></td>\n";
                            strd += "<td width=\"160\" align='center'><b class='white'>是否隐藏</b></td>\n";
                            strd += "<td width=\"160\" align='center'><b class='white'>是否默认</b></td>\n";
                            strd += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                            strd += "</tr>\n";
                            sql = "select CallalorId,CallalorMc,CallalorMrYn,CallalorYn,CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorLxTemp + " Order By CallalorPl Asc";
                            using (DataTable dt = AldaRaData.GetDataTable(sql))
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    CallalorXh = dr["CallalorId"].ToString();
                                    CallalorPtMc = dr["CallalorMc"].ToString();
                                    CallalorMr = dr["CallalorMrYn"].ToString();
                                    CallalorKq = dr["CallalorYn"].ToString();
                                    CallalorPtDh = dr["CallalorDh"].ToString();
                                    strd += "<tr><td></td>\n";
                                    strd += "<td align='center'>" + CallalorPtMc + "</td>\n";
                                    strd += "<td align='center'>" + CallalorPtDh + "</td>\n";
                                    strd += "<td align='center'>";
                                    // CallalorYn 'y' is shown as "正常" and anything else as "隐藏" in
                                    // the "是否隐藏" column.
                                    if (CallalorKq == "y")
                                    {
                                        strd += "正常";
                                    }
                                    else
                                    {
                                        strd += "隐藏";
                                    }
                                    strd += "</td>\n";
                                    strd += "<td align='center'>";
                                    if (CallalorMr == "y")
                                    {
                                        strd += "是";
                                    }
                                    else
                                    {
                                        strd += "否";
                                    }
                                    strd += "</td>\n";
                                    strd += "<td height=\"30\" align='center'>\n";
                                    strd += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorKq + "&CallalorType=" + CallalorGzptType + "&DMbSj=add&CallalorId=" + CallalorXh, "anblue", "auto", "");
                                    strd += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Copy, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorKq + "&CallalorType=" + CallalorGzptType + "&DMbSj=add&CallalorCopy=" + CallalorXh, "anblue", BeltedorSetTs.Tsxx_Qdfzcxm);
                                    strd += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorKq + "&CallalorType=" + CallalorGzptType + "&DMbSj=del&CallalorId=" + CallalorXh, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                                    strd += HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorKq + "&CallalorType=" + CallalorGzptType + "&DMbSj=upp&CallalorId=" + CallalorXh, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                                    strd += HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorKq + "&CallalorType=" + CallalorGzptType + "&DMbSj=dnn&CallalorId=" + CallalorXh, "anblue", BeltedorSetTs.Tsxx_Xhyyw);
                                    strd += "</td>\n";
                                    strd += "</tr>\n";
                                }
                            }
                            strd += "</table>\n";
                            break;
                    }
                    break;
                // Saves the access settings for the current platform code in CallalorGzjk: an
                // update when a row exists, an insert otherwise. Most text fields are cut to 50
                // characters, the address and description to 150, and the verified flag to one
                // character.
                case "jkok":
                    HdhAdminMain.AdminIsDemo();
                    CallalorPtMc = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50);
                    CallalorGzh = AldaRaFun.AldaRaRequestSubStr("CallalorGzh", 50);
                    CallalorYsid = AldaRaFun.AldaRaRequestSubStr("CallalorYsid", 50);
                    CallalorToken = AldaRaFun.AldaRaRequestSubStr("CallalorToKen", 50);
                    CallalorYx = AldaRaFun.AldaRaRequestSubStr("CallalorYx", 50);
                    CallalorGjrz = AldaRaFun.AldaRaRequestSubStr("CallalorGjrz", 1);
                    CallalorLx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLx")).ToString();
                    CallalorGzwz = AldaRaFun.AldaRaRequestSubStr("CallalorGzwz", 150);
                    CallalorJbjs = AldaRaFun.AldaRaRequestSubStr("CallalorJbjs", 150);
                    CallalorYyid = AldaRaFun.AldaRaRequestSubStr("CallalorYyid", 50);
                    CallalorYyms = AldaRaFun.AldaRaRequestSubStr("CallalorYyms", 50);
                    sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorLbLx + "'";
                    if (AldaRaData.CountCmd(sql) > 0)
                    {
                        sql = "select CallalorYyid,CallalorYyms From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorLbLx + "'";
                        CallalorId = AldaRaData.GetFieldValue(sql, "CallalorYyid");
                        CallalorMc = AldaRaData.GetFieldValue(sql, "CallalorYyms");
                        // If a stored AppID exists, is not "n", and the AppID or secret changes,
                        // the stored token is replaced by 'n' with a fixed old timestamp.
                        // GetAccessToken then sees a passed expiry and fetches a new token on its
                        // next call.
                        if (CallalorId != "n" && !string.IsNullOrEmpty(CallalorId))
                        {
                            if (CallalorId != CallalorYyid || CallalorMc != CallalorYyms)
                            {
                                sql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorYyid='" + FunSqlText(CallalorYyid) + "',CallalorYyms='" + FunSqlText(CallalorYyms) + "',CallalorAccessToken='n',CallalorAccessTime='1980/03/27 8:29:32' where CallalorSspt='" + CallalorLbLx + "'";
                                AldaRaData.ExecuteCmd(sql);
                            }
                        }
                        sql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorMc='" + FunSqlText(CallalorPtMc) + "',CallalorGzh='" + FunSqlText(CallalorGzh) + "',CallalorYsid='" + FunSqlText(CallalorYsid) + "',CallalorToken='" + FunSqlText(CallalorToken) + "',CallalorYx='" + FunSqlText(CallalorYx) + "',CallalorGjrz='" + FunSqlText(CallalorGjrz) + "',CallalorLx=" + CallalorLx + ",CallalorGzwz='" + FunSqlText(CallalorGzwz) + "',CallalorJbjs='" + FunSqlText(CallalorJbjs) + "',CallalorYyid='" + FunSqlText(CallalorYyid) + "',CallalorYyms='" + FunSqlText(CallalorYyms) + "' where CallalorSspt='" + CallalorLbLx + "'";
                    }
                    else
                    {
                        sql = "insert into " + AllVar.SjkQz() + "CallalorGzjk(CallalorSsPt,CallalorMc,CallalorGzh,CallalorYsid,CallalorToKen,CallalorYx,CallalorGjrz,CallalorLx,CallalorGzwz,CallalorJbjs,CallalorYyid,CallalorYyms) values('" + CallalorLbLx + "','" + FunSqlText(CallalorPtMc) + "','" + FunSqlText(CallalorGzh) + "','" + FunSqlText(CallalorYsid) + "','" + FunSqlText(CallalorToken) + "','" + FunSqlText(CallalorYx) + "','" + FunSqlText(CallalorGjrz) + "'," + CallalorLx + ",'" + FunSqlText(CallalorGzwz) + "','" + FunSqlText(CallalorJbjs) + "','" + FunSqlText(CallalorYyid) + "','" + FunSqlText(CallalorYyms) + "')";
                    }
                    AldaRaData.ExecuteCmd(sql);
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    break;
                // Default section: the access-settings form, prefilled from the platform's
                // CallalorGzjk row when one exists.
                default:
                    CallalorPtMc = "";
                    CallalorGzh = "";
                    CallalorYsid = "";
                    CallalorToken = "";
                    CallalorYx = "";
                    CallalorGjrz = "";
                    CallalorLx = "0";
                    CallalorGzwz = "";
                    CallalorJbjs = "";
                    // CallalorKq takes the row's CallalorYn. Only 'y' shows the AppID and secret
                    // inputs; otherwise both are sent as hidden "n" values, which the save handler
                    // stores and its token reset then skips.
                    CallalorKq = "n";
                    sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorLbLx + "'";
                    if (AldaRaData.CountCmd(sql) > 0)
                    {
                        sql = "select CallalorMc,CallalorGzh,CallalorYsid,CallalorToKen,CallalorYx,CallalorGjrz,CallalorLx,CallalorGzwz,CallalorJbjs,CallalorYn,CallalorYyid,CallalorYyms from " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorLbLx + "'";
                        using (DataTable dt = AldaRaData.GetDataTable(sql))
                        {
                            if (dt.Rows.Count > 0)
                            {
                                CallalorPtMc = dt.Rows[0][0].ToString();
                                CallalorGzh = dt.Rows[0][1].ToString();
                                CallalorYsid = dt.Rows[0][2].ToString();
                                CallalorToken = dt.Rows[0][3].ToString();
                                CallalorYx = dt.Rows[0][4].ToString();
                                CallalorGjrz = dt.Rows[0][5].ToString();
                                CallalorLx = dt.Rows[0][6].ToString();
                                CallalorGzwz = dt.Rows[0][7].ToString();
                                CallalorJbjs = dt.Rows[0][8].ToString();
                                CallalorKq = dt.Rows[0][9].ToString();
                                CallalorYyid = dt.Rows[0][10].ToString();
                                CallalorYyms = dt.Rows[0][11].ToString();
                            }
                        }
                    }
                    strd += "<table border=0 cellpadding=5 width=98% cellspacing=0 class=\"wx\" >";
                    strd += "<form action=?action=ok method=post>";
                    strd += "<tr><td width=10></td>";
                    strd += "<td colspan=2><b class=red>基本接口参数设置</b></td>";
                    strd += "</tr>";
                    strd += "<tr><td></td>";
                    strd += "<tr><td></td>";
                    strd += "<td width=140 align='right' valign='top'><b>公众号名称：</b></td>";
                    strd += "<td><input type=\"text\" name=\"CallalorMc\" value=\"" + CallalorPtMc + "\"></td>";
                    strd += "</tr>";
                    strd += "<tr><td></td>";
                    strd += "<td align='right' valign='top'><b>公众号：</b></td>";
                    strd += "<td><input type=\"text\" name=\"CallalorGzh\" value=\"" + CallalorGzh + "\"></td>";
                    strd += "</tr>";
                    strd += "<tr><td></td>";
                    strd += "<td align='right' valign='top'><b>原始ID：</b></td>";
                    strd += "<td><input type=\"text\" name=\"CallalorYsid\" value=\"" + CallalorYsid + "\"></td>";
                    strd += "</tr>";
                    strd += "<tr><td></td>";
                    strd += "<td align='right' valign='top'><b>Token：</b></td>";
                    strd += "<td><input type=\"text\" name=\"CallalorToKen\" value=\"" + CallalorToken + "\"></td>";
                    strd += "<tr><td></td>";
                    strd += "<td align='right' valign='top'><b>公众号邮箱：</b></td>";
                    strd += "<td><input type=\"text\" name=\"CallalorYx\" value=\"" + CallalorYx + "\"></td>";
                    strd += "</tr>";
                    strd += "<tr><td></td>";
                    strd += "<td align='right' valign='top'><b>是否认证：</b></td><td>";
                    if (CallalorGjrz == "y")
                    {
                        strd += "<input type=\"radio\" name=\"CallalorGjrz\" checked value=\"y\">是  <input type=\"radio\" name=\"CallalorGjrz\" value=\"n\">否  ";
                    }
                    else
                    {
                        strd += "<input type=\"radio\" name=\"CallalorGjrz\" value=\"y\">是  <input type=\"radio\" name=\"CallalorGjrz\" checked value=\"n\">否  ";
                    }
                    strd += "</td></tr>";
                    strd += "<tr><td></td>";
                    strd += "<td align='right' valign='top'><b>公众平台类型：</b></td><td>";
                    strd += "<select name=\"CallalorLx\" size=\"1\">";
                    // Type options come from SysGzhType for code "xzh" and from
                    // BeltedorMainEnum.BeltedorWxlx for any other code. The value is the enum's
                    // integer and the label its name; the stored CallalorLx is preselected.
                    if (CallalorLbLx == "xzh")
                    {
                        foreach (int CallalorEnum in Enum.GetValues(typeof(SysGzhType)))
                        {
                            if (AldaRaFun.AldaRaGetNum(CallalorLx) == CallalorEnum)
                            {
                                strd += "<option value=\"" + CallalorEnum.ToString() + "\" selected>" + Enum.GetName(typeof(SysGzhType), CallalorEnum) + "</option>";
                            }
                            else
                            {
                                strd += "<option value=\"" + CallalorEnum.ToString() + "\">" + Enum.GetName(typeof(SysGzhType), CallalorEnum) + "</option>";
                            }
                        }
                    }
                    else
                    {
                        foreach (int CallalorEnum in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorWxlx)))
                        {
                            if (AldaRaFun.AldaRaGetNum(CallalorLx) == CallalorEnum)
                            {
                                strd += "<option value=\"" + CallalorEnum.ToString() + "\" selected>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorWxlx), CallalorEnum) + "</option>";
                            }
                            else
                            {
                                strd += "<option value=\"" + CallalorEnum.ToString() + "\">" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorWxlx), CallalorEnum) + "</option>";
                            }
                        }
                    }
                    strd += "</select>";
                    strd += "</td></tr>";
                    strd += "<tr><td></td>";
                    strd += "<td align='right' valign='top'><b>一键关注网址：</b></td>";
                    strd += "<td><input type=\"text\" name=\"CallalorGzwz\" value=\"" + CallalorGzwz + "\"></td>";
                    strd += "</tr>";
                    strd += "<tr><td></td>";
                    strd += "<td align='right' valign='top'><b>基本介绍：</b></td>";
                    strd += "<td><textarea name=\"CallalorJbjs\" style=\"width:300px;height:80px;\">" + CallalorJbjs + "</textarea></td>";
                    strd += "</tr>";
                    strd += "<tr><td></td>";
                    strd += "<tr><td></td>";
                    if (CallalorKq == "y")
                    {
                        strd += "<td colspan=2><b class=red>高级接口设置</b></td>";
                        strd += "</tr>";
                        strd += "<tr><td></td>";
                        strd += "<tr><td></td>";
                        strd += "<td align='right' valign='top'><b>AppID(应用ID)：</b></td>";
                        strd += "<td><input type=\"text\" name=\"CallalorYyid\" value=\"" + CallalorYyid + "\"></td>";
                        strd += "</tr>";
                        strd += "<tr><td></td>";
                        strd += "<td align='right' valign='top'><b>AppSecret(应用密钥)：</b></td>";
                        strd += "<td><input type=\"text\" name=\"CallalorYyms\" value=\"" + CallalorYyms + "\"></td>";
                        strd += "<tr><td></td>";
                    }
                    else
                    {
                        strd += HdhStruct.BtnSubHide("CallalorYyid", "n");
                        strd += HdhStruct.BtnSubHide("CallalorYyms", "n");
                    }
                    strd += "<td align='right' valign='top'></td>";
                    strd += "<td>" + HdhStruct.BtnSubList("tj", "提交", "submit", "an", "") + "</td>";
                    strd += "</tr>";
                    strd += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                    strd += HdhStruct.BtnSubHide("CallalorType", "jkok");
                    strd += "</form>";
                    strd += "</table>";
                    break;
            }
            strd += "</td></tr>";
            strd += "</table>";
            strd += HdhStruct.AdminRightR();
            strd += HdhStruct.AdminRightFot();

            return strd;
        }
        #region 公共方法
        /// <summary>
        /// Makes text usable inside a single-quoted SQL literal: null becomes "" and each single
        /// quote is doubled, so it's becomes it''s.
        /// </summary>
        private static string FunSqlText(string CallalorText)
        {
            return CallalorText == null ? "" : CallalorText.Replace("'", "''");
        }
        /// <summary>
         /// 获动token
         /// </summary>
         /// <returns></returns>
        public string GetAccessToken(string CallalorSspt)
        {
            // "1" means a new token must be fetched; it starts at "0" (cached token usable).
            string o = "0";
            string CallalorYyid = AldaRaData.GetFieldValue("select CallalorYyid From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorSspt + "'", "CallalorYyid");
            string CallalorYyms = AldaRaData.GetFieldValue("select CallalorYyms From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorSspt + "'", "CallalorYyms");
            string CallalorAccessTime = AldaRaData.GetFieldValue("select CallalorAccessTime From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorSspt + "'", "CallalorAccessTime");
            string CallalorAccessToken = AldaRaData.GetFieldValue("select CallalorAccessToken From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorSspt + "'", "CallalorAccessToken");
            string url;
            string sql;
            string wbStatusCodeDesc;
            string wbStatusMessage;
            // Expiry text of three characters or less, such as "" or "n", forces a fetch.
            // Otherwise stored time minus now is taken, and a negative span prints with "-", which
            // also forces a fetch. Example: stored 12:00 and now 12:05 give -00:05:00.
            // Convert.ToDateTime throws FormatException for longer text that is not a date.
            if (CallalorAccessTime.Length > 3)
            {
                TimeSpan timeSpan = System.Convert.ToDateTime(CallalorAccessTime) - System.DateTime.Now;
                if (timeSpan.ToString().IndexOf("-") >= 0)
                {
                    o = "1";
                }
            }
            else
            {
                o = "1";
            }
            if (o == "1")
            {
                // Code "xzh" uses the Baidu OAuth token endpoint; every other code uses the WeChat
                // token endpoint.
                switch (CallalorSspt)
                {
                    case "xzh":
                        url = "https://openapi.baidu.com/oauth/2.0/token?grant_type=client_credentials&client_id=" + CallalorYyid + "&client_secret=" + CallalorYyms;
                        break;
                    default:
                        url = "https://api.weixin.qq.com/cgi-bin/token?grant_type=client_credential&appid=" + CallalorYyid + "&secret=" + CallalorYyms;
                        break;
                }
                wbStatusCodeDesc = AldaRaWebRequest.DGetPostUrlData(url, "get", "text/html", "utf-8");

                if (AldaRaFun.AldaRaGetJsonValue(wbStatusCodeDesc, "access_token") != "")
                {
                    CallalorAccessToken = AldaRaFun.AldaRaGetJsonValue(wbStatusCodeDesc, "access_token");
                    wbStatusMessage = AldaRaFun.AldaRaGetJsonValue(wbStatusCodeDesc, "expires_in");
                    DateTime dt = DateTime.Now;
                    // The new expiry is now plus expires_in seconds, stored as text in the same
                    // format that the expiry check parses on later calls.
                    dt = dt.AddSeconds(Convert.ToInt32(wbStatusMessage));
                    CallalorAccessTime = dt.ToString();
                    sql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorAccessToken='" + CallalorAccessToken + "',CallalorAccessTime='" + CallalorAccessTime + "' where CallalorSspt='" + CallalorSspt + "'";

                    AldaRaData.ExecuteCmd(sql);
                }
                else
                {
                    AldaRaFun.AldaRaOver(wbStatusCodeDesc);
                    return null;
                }
            }
            return CallalorAccessToken;
        }
        /// <summary>
        /// Returns a JS-API ticket for a platform code, reusing the stored one while it is
        /// unexpired. Otherwise it gets an access token, calls the WeChat ticket endpoint and
        /// stores the ticket with now plus expires_in as its expiry.
        /// </summary>
        public string GetJsApiTicket(string CallalorSspt)
        {
            string stj = string.Empty;
            string sql = string.Empty;
            string url = string.Empty;
            string Ticket = string.Empty;
            string Overtime = string.Empty;
            bool Isblank = false;
            sql = "select CallalorJsApiTicket,CallalorJsApiOver from " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSspt='" + CallalorSspt + "'";

            System.Data.DataTable dt = AldaRaData.GetDataTable(sql);
            try
            {
                // An absent row leaves Ticket and Overtime empty, which leads to a fetch below.
                if (dt.Rows.Count > 0)
                {
                    Ticket = dt.Rows[0]["CallalorJsApiTicket"].ToString();
                    Overtime = dt.Rows[0]["CallalorJsApiOver"].ToString();
                }
            }
            finally
            {
                // The table is disposed in finally, so the read values are copied out before
                // disposal even if reading the row throws.
                if (dt != null) { ((IDisposable)dt).Dispose(); dt = null; }
            }
            // Isblank becomes true only when both stored values are non-blank, the expiry parses
            // and now is before it. A parse failure is swallowed and leads to a fresh fetch.
            if (Ticket.Trim().Length > 0 && Overtime.Trim().Length > 0)
            {
                try
                {
                    DateTime AccessOver = Convert.ToDateTime(Overtime);
                    if (DateTime.Now < AccessOver)
                    {
                        Isblank = true;
                    }
                }
                catch { }
            }
            if (Isblank)
            {
                stj = Ticket;
            }
            else
            {
                string accessToken = GetAccessToken(CallalorSspt);
                url = "https://api.weixin.qq.com/cgi-bin/ticket/getticket?access_token=" + accessToken + "&type=jsapi";
                stj = AldaRaWebRequest.DGetPostUrlData(url, "get", "text/html", "utf-8");
                // The reply is accepted only when "ticket" appears past index 10. If it does not,
                // stj still holds the raw reply text and that text is returned, so callers get
                // either a ticket or the endpoint's reply.
                if (stj.IndexOf("ticket") > 10)
                {
                    JObject jo = JObject.Parse(stj);
                    Ticket = jo["ticket"].ToString();
                    stj = jo["expires_in"].ToString();
                    DateTime dt2 = DateTime.Now;
                    DateTime dt3 = dt2.AddSeconds(Convert.ToDouble(stj));
                    stj = dt3.ToString();
                    sql = "update " + AllVar.SjkQz() + "CallalorGzjk set CallalorJsApiTicket='" + Ticket + "',CallalorJsApiOver='" + stj + "'  Where CallalorSspt='" + CallalorSspt + "'";
                    AldaRaData.ExecuteCmd(sql);
                    stj = Ticket;
                }
            }
            return stj;
        }
        /// <summary>  
        /// 生成临时二维码  
        /// </summary>  
        /// <param name="accesstoken"></param>  
        /// <returns></returns>  
        public string GetActiveQRcode(string CallalorSspt = "", string WxSence = "")
        {
            if (CallalorSspt.Trim().Length == 0)
            {
                CallalorSspt = "wx";
            }
            string outtime = "2592000";//二维码有效期，以秒为单位，最大不超过30天，这里为30天
            string stj = "";
            string sql = string.Empty;
            string grstj = string.Empty;
            string WxFrom = string.Empty;
            string Amid = string.Empty;
            string Nowid = string.Empty;
            // sql holds only the table name here; the WxActivp case appends "SignPoint" to address
            // the related table.
            sql = AllVar.SjkQz() + "CallalorHdFb";
            // The first eight characters of the scene choose the target columns, and the rest is
            // the row id. Replace removes every occurrence of that prefix. Example: "WxActivi45"
            // gives prefix "WxActivi" and id "45". A scene shorter than eight characters leaves
            // both empty, and the id parse below then returns the error string.
            if (WxSence.Length >= 8)
            {
                WxFrom = WxSence.Substring(0, 8);
                Amid = WxSence.Replace(WxFrom, "");
            }
            // For WxActivp, the remainder is split on '_' into an activity id and an order number.
            // Example: "WxActivp12_3" gives Amid "12" and Nowid "3". A remainder without '_' makes
            // index 1 throw IndexOutOfRangeException.
            if (WxFrom == "WxActivp")
            {
                Nowid = Amid.Split(new char[] { '_' })[1];
                Amid = Amid.Split(new char[] { '_' })[0];
            }
            if (WxSence.Trim().Length > 0)
            {
                string accessToken = GetAccessToken(CallalorSspt); //获取动态access_token
                string api = "https://api.weixin.qq.com/cgi-bin/qrcode/create?access_token=" + accessToken;
                // The request body asks for a QR_STR_SCENE code that carries the whole scene
                // string and lasts outtime seconds.
                string param = "{\"expire_seconds\": " + outtime + ", \"action_name\": \"QR_STR_SCENE\", \"action_info\": {\"scene\": {\"scene_str\": \"" + WxSence + "\"}}}";
                string res = AldaRaWebRequest.HdhPostData(api, param, "POST", "application/x-www-form-urlencoded", "UTF-8", "");
                // An empty reply returns the -001 error text, and a reply without "ticket" past
                // index 0 the -002 text; both append the reply itself.
                if (res.Trim().Length == 0)
                {
                    return "Error!TICKET获取失败-001" + res;
                }
                if (res.IndexOf("ticket") < 1)
                {
                    return "Error!TICKET获取失败-002" + res;
                }
                JObject resToJson = JObject.Parse(res);

                res = resToJson["ticket"].ToString();
                // The ticket is URL-encoded into the showqrcode address.
                string url = @"https://mp.weixin.qq.com/cgi-bin/showqrcode?ticket=" + HttpUtility.UrlEncode(res);//把得到的ticket变成url访问

                // The format string has no placeholders, so url1 equals url.
                string url1 = string.Format(url, "UTF-8");

                AldaRaWebRequest.HdhGetData(url1, "GET", "UTF-8");
                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url1);
                webRequest.Method = "GET";
                WebResponse response = webRequest.GetResponse();
                try
                {
                    // urltest takes the ResponseUri of the response, which is the address after
                    // any redirect HttpWebRequest followed; that address is stored as the QR image
                    // location and returned.
                    HttpWebResponse res2 = (HttpWebResponse)webRequest.GetResponse();
                    string urltest = res2.ResponseUri.ToString();
                    WebClient wct = new WebClient();
                    // The stored expiry is now plus the same outtime used in the request, as text.
                    DateTime nowtime = DateTime.Now; string ustime = nowtime.AddSeconds(Convert.ToDouble(outtime)).ToString();
                    try
                    {
                        long CallalorAmId;
                        long CallalorNowId = 0;
                        // Both ids must parse as long, and only the parsed numbers are written
                        // into the where clause; a failed parse returns the error text before any
                        // update.
                        if (!long.TryParse(Amid, out CallalorAmId))
                        {
                            return "Error!二维码获取失败";
                        }
                        if (WxFrom == "WxActivp" && !long.TryParse(Nowid, out CallalorNowId))
                        {
                            return "Error!二维码获取失败";
                        }
                        // The prefix chooses the columns: "WxActivi" the AmIn columns, "WxActivo"
                        // the AmOut columns, "WxActivp" the SignPoint row matched by order and
                        // activity id, and any other prefix the plain Am columns.
                        switch (WxFrom)
                        {
                            case "WxActivi":
                                grstj = "update " + sql + " set AmInTicket='" + FunSqlText(res) + "',AmInEwm='" + FunSqlText(urltest) + "',AmInTime='" + ustime + "' where AmId=" + CallalorAmId.ToString();
                                break;
                            case "WxActivo":
                                grstj = "update " + sql + " set AmOutTicket='" + FunSqlText(res) + "',AmOutEwm='" + FunSqlText(urltest) + "',AmOutTime='" + ustime + "' where AmId=" + CallalorAmId.ToString();
                                break;
                            case "WxActivp":
                                sql = sql + "SignPoint";
                                grstj = "update " + sql + " set ApTicket='" + FunSqlText(res) + "',ApCode='" + FunSqlText(urltest) + "',ApInvalid='" + ustime + "' where ApOrder=" + CallalorNowId.ToString() + " and amid=" + CallalorAmId.ToString();
                                break;
                            default:
                                grstj = "update " + sql + " set AmTicket='" + FunSqlText(res) + "',AmEwm='" + FunSqlText(urltest) + "',AmIvalid='" + ustime + "' where AmId=" + CallalorAmId.ToString();
                                break;
                        }
                        AldaRaData.ExecuteCmd(grstj);
                        stj = urltest;
                    }
                    catch (Exception)
                    {
                        return "Error!二维码获取失败";
                    }
                }
                finally
                {
                    if (response != null) { ((IDisposable)response).Dispose(); response = null; }
                }
            }
            // Holds the image address after a successful update, or "" when the scene was blank.
            return stj;
        }
        #endregion
    }
}
