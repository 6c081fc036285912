/*
 * Builds the member administration page as one HTML string. memmain reads the CallalorType request
 * value to pick a section: the member list, classes, levels, regions, parameter texts, cards,
 * ranking, style, or a single-member action. It then reads DMbSj to pick a step inside that
 * section, such as showing a form, saving it, deleting a row or moving it up or down. Most
 * sections first get a top menu, a section menu and a search form, all appended to one
 * StringBuilder before the section body is appended and the string returned. Classes, levels and
 * regions share the CallalorXtsz table: rows are grouped by CallalorLb, a parent row with
 * CallalorLb=0 supplies the group id, and CallalorPl holds the display order. Forms post back to
 * the same page with DMbSj=addok or modk, so showing and saving a record are two separate calls of
 * this method that rely on the same field names.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using TalraRa;
using FennoNor;
using AldaRaSub;
using AldaRa;
using AldaRa.AppCode;
using AldaRa.AppCode.BeltedorAdmin;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.AppStruct;

namespace AldaRa.AppCode
{
    public partial class HdhAdminMem
    {
        /// <summary>
        /// Prepares a value for a single-quoted SQL string literal by doubling each apostrophe, so
        /// O'Neil becomes O''Neil and the literal still closes where the query expects. A null
        /// value returns an empty string, so callers can concatenate request or column values
        /// without checks. Only values that sit between quotes go through here. Numeric values in
        /// this page are instead forced through AldaRaGetNum and concatenated unquoted.
        /// </summary>
        private static string CallalorSqlStr(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// HTML-encodes text for element content or a quoted attribute value, and turns null into
        /// an empty string. The page uses it wherever member-entered text is echoed into the
        /// output: usernames, names, emails, IDs, the search keyword and the module key placed in
        /// hidden fields.
        /// </summary>
        private static string CallalorHtml(string value)
        {
            return value == null ? "" : HttpUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Encodes text that ends up inside a JavaScript string literal which itself sits inside an
        /// HTML attribute, such as an onclick handler. The JavaScript escape is applied first and
        /// the HTML encoding second. The browser decodes the attribute before the script engine
        /// parses it, so the layers come off in reverse order. With the order swapped, a quote in
        /// the value could close the attribute or the script string early. Null gives an empty
        /// string.
        /// </summary>
        private static string CallalorJsAttr(string value)
        {
            return value == null ? "" : HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(value));
        }

        /// <summary>
        /// Single entry point for the member admin screen. It returns the finished HTML, and on its
        /// save, delete and reorder steps it also writes to the database before the success
        /// message. Every link it builds starts from the session value under AllVar.AdminHref, so
        /// that value must hold the current admin page address before this method runs.
        /// </summary>
        public string memmain()
        {
            // Both request checks run before any GET or POST value is read further down, so each
            // later AldaRaRequest call works on input that has already been through them.
            websafe.CheckAllGetData();
            websafe.CheckAllPostData();
            // Page size shared by the collection-detail pager and the member list pager. Both
            // branches set it to 20 again before use.
            int rowpages = 20;
            // Current page number. The paging branches read it from PageNow, treat 0 as page 1 and
            // clamp it to the computed page count.
            int pagenow = 0;
            int recordcount;
            int pagecount;
            int p;
            int recordIndex;
            int CallalorFieldIndex;
            int CallalorCjCount;
            // Counts the rows drawn in the member list. The count numbers the checkbox names
            // CallalorDoRecord1..N and is posted back as CallalorCount so the batch step knows how
            // many indexes to read.
            int pdcsnum;
            BeltedorEmailMbSet HdhEmailMb11 = new BeltedorEmailMbSet();
            FieldHyCallalorHysj Hdonforhysj; Hdonforhysj = new FieldHyCallalorHysj();
            FieldCallalorXtsz Hdonforxtsz; Hdonforxtsz = new FieldCallalorXtsz();
            // Result of the email template check for number 3. Together with the Hgethdh email
            // flag, it decides whether the per-member push-email button and the batch mass-email
            // option are offered. Both of those send paths also pass 3 as the template number.
            bool boolHdonforhdhkqyjgn = HdhEmailMb11.BeltedorIsEmailOk(3);
            bool boolCallalorSendEmail = false;
            // After SetBoolWebSiteFunction, Hgethdh exposes the _bool flags read throughout this
            // method. They switch optional parts on and off: the card tab, the ranking tab,
            // article fields, order money fields, balance display and the email features.
            GetBeltedor Hgethdh = new GetBeltedor(); Hgethdh.SetBoolWebSiteFunction();
            string CallalorHysql = "";
            string CallalorPxZbbd = "";
            string CallalorDMs = "";
            string CallalorProgrum = "";
            string CallalorStrTime = "";
            string CallalorEndTime = "";
            string CallalorZkr = "";
            string CallalorUser = "";
            // Holds the donation sum as text. The donation-detail branch resets it to "0" and then
            // replaces it with the SumCmd result.
            string donforhyzkcmd = "0";
            string CallalorHdhwbsz = "0";
            // Group ids for the class rows and the level rows in CallalorXtsz. They are resolved
            // once from the AllVar group names and reused by the list filter dropdowns, the member
            // edit form and the per-row level name lookup.
            string CallalorHylbId = HdhDataGet.GetCallalorSetId(AllVar.HdhMemberLbMc);
            string CallalorHyzbId = HdhDataGet.GetCallalorSetId(AllVar.HdhMemberZbMc);
            string callalorCsLb, callalorCsZb;
            // The class and level filters are reduced to numbers and back to text. This lets them
            // go unquoted into both URLs and SQL. The list branch treats any value not above 0 as
            // no filter, and the dropdowns treat "0" as the no-limit choice.
            callalorCsLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DCsLb")).ToString();
            callalorCsZb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DCsZb")).ToString();
            System.Text.StringBuilder Str = new System.Text.StringBuilder();
            // Group names used to find the level parent row and the region parent row. The region
            // name is also written into CallalorDh of every region row that is saved.
            string CallalorZblm = AllVar.HdhMemberZbMc;
            string CallalorZbId = "";
            string CallalorQylm = AllVar.HdhMemberQyMc;
            string CallalorLb = "";
            string callalorZbMenu = "";
            string CallalorKh = "";
            // Holds the class group name, not an order value. The class section looks up its
            // parent row with it.
            string OrderNumber = AllVar.HdhMemberLbMc;
            string CallalorHyLbm = "";
            // Ten style slots for the top menu buttons. The switch under the top menu marks the
            // current section's slot "an_red" and leaves the rest as "an". Slot 0 belongs to the
            // member list and is also the default.
            string[] CallalorCss = new string[] { "an", "an", "an", "an", "an", "an", "an", "an", "an", "an" };
            // One style per card-management sub-tab, five in all. The card section rebuilds this
            // list so the tab matching HdhLx turns red.
            string CallalorCssValues = "xan_blue,xan_blue,xan_blue,xan_blue,xan_blue";
            string CallalorCssList = "";
            string CallalorOptId = "";
            string CallalorHylbmc = "";
            string CallalorWzPl = "";
            string CallalorId2 = "";
            string CallalorWzPl2 = "";
            string CallalorDh = "";

            BeltedorSetXm Hallxm = new BeltedorSetXm();
            BeltedorAllCw Hallcw = new BeltedorAllCw();
            string CallalorId = "";
            string CallalorXm = "";
            string CallalorDzyj = "";
            string CallalorTitMp = "";
            string CallalorHdhlx = "";
            string CallalorMbLx = "";
            string CallalorZdYn = "";
            string CallalorDjz = "";
            string CallalorHdhhy = "";
            string CallalorHdhfz = "";
            string CallalorHdhzf = "";
            string CallalorHdhwl = "";
            string CallalorHtmlNa = "";
            string CallalorEmailRe = "";
            string CallalorCopy = "";
            string callalorYh = "";
            string CallalorTitfg = "";
            string CallalorWzUrl = "";
            string CallalorUpHyDj = "";
            string CallalorZhje = "";
            string CallalorZhjf = "";
            string CallalorDlsj = "";
            string CallalorZdzl = "0";
            string CallalorCount = "";
            string DoChoice = "";
            string CallalorMoveTo = "";
            string CallalorRecordId = "";
            string CallalorEmail = "";
            string CallalorSendRe = "";
            string CallalorEwmText = "";
            string CallalorEwmFields = "";
            string CallalorEwmHtml = "";
            string CallalorQyyh = "";
            string CallalorGjc = "";
            string CallalorFields = "";
            // Number of the highlighted card sub-tab, taken from HdhLx. Its own text form is
            // passed through AldaRaGetNum again when compared with each tab index.
            string CallalorCssName = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("HdhLx")).ToString();
            // "s" selects the mobile tab in the style section. Any other value highlights the PC
            // tab.
            string LbLx = AldaRaFun.AldaRaRequest("DGetLx");
            HdhAdminPub hdhadminpublic = new HdhAdminPub();
            // Section key from CallalorType. It drives the top-menu highlight, the section menu
            // switch, whether the search form is shown and the main body switch. An empty or
            // unknown value falls through to the member list.
            string donforhuiyuanMclx = AldaRaFun.AldaRaRequest("CallalorType");
            // Step within a section, from DMbSj. The shown values are add (show form), addok
            // (save), del, upp, dnn, set, modk, ok, sc and email. A missing value gives each
            // section its default list or form.
            string CallalorHyMbSj = AldaRaFun.AldaRaRequest("DMbSj");
            // Member status filter from DCsYn: y, n, d or s. The member list branch reads it again
            // with AldaRaRequestSubStr limited to one character before filtering.
            string callalorYhYn = AldaRaFun.AldaRaRequest("DCsYn");
            // Module key read under the AllVar.HdhVarZblm request name. Every form here echoes it
            // back HTML-encoded in a CallalorKenbest or HdhVarZblm hidden field, so posted forms
            // carry the same key as the request that produced them.
            string CallalorLbkey = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
            // Search keyword from HdhKey. The member list filters on it, and the search form is
            // rebuilt with it.
            callalorZbMenu = AldaRaFun.AldaRaRequest("HdhKey");
            HdhStruct.AdminRightTop("会员管理中心");
            HdhStruct.AdminRightL();
            HdhStruct.AdminRightR();
            HdhStruct.AdminRightFot();

            // The top section menu is skipped for the QR code, article-move and region sections.
            // The QR code and article-move pages are opened from the member list inside
            // OpenIframeNo popups.
            if (donforhuiyuanMclx != "ewm" && donforhuiyuanMclx != "qygj" && donforhuiyuanMclx != "hyqy")
            {
                #region::"一级菜单"
                // Opens the menu block. The matching AdminRightR and AdminRightFot calls after the
                // buttons close it.
                Str.Append(HdhStruct.AdminRightTop("会员管理中心"));
                Str.Append(HdhStruct.AdminRightL());
                // Both module records are passed to DoCreateMk on every menu render, before the
                // parameter section can open them with DoModiMk.
                HdhGetSub.DoCreateMk(BeltedorSetMk.Hyjcxy);
                HdhGetSub.DoCreateMk(BeltedorSetMk.Hyewmgz);
                // Only one slot turns red. "hyqy" has a slot, but the enclosing condition already
                // excludes it, so that assignment never shows here.
                switch (donforhuiyuanMclx)
                {
                    case "pccss": CallalorCss[8] = "an_red"; break;
                    case "zkpm": CallalorCss[7] = "an_red"; break;
                    case "sfdl": CallalorCss[6] = "an_red"; break;
                    case "whyk": CallalorCss[5] = "an_red"; break;
                    case "jcxy": CallalorCss[4] = "an_red"; break;
                    case "hyqy": CallalorCss[3] = "an_red"; break;
                    case "hyzb": CallalorCss[2] = "an_red"; break;
                    case "hylb": CallalorCss[1] = "an_red"; break;
                    default: CallalorCss[0] = "an_red"; break;
                }
                // Each button links to the session AdminHref base plus a CallalorType value. The
                // member list uses the base alone, which is why it is also the default case.
                Str.Append(HdhStruct.FunAnBackHrefCss("会员信息列表", AldaRaFun.FunGetSesVal(AllVar.AdminHref), CallalorCss[0], "auto", ""));
                Str.Append(HdhStruct.FunAnBackHrefCss("会员类别管理", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&CallalorType=hylb", CallalorCss[1], "auto", ""));
                Str.Append(HdhStruct.FunAnBackHrefCss("会员级别管理", AldaRaFun.FunGetSesVal(AllVar.AdminHref)  + "&CallalorType=hyzb", CallalorCss[2], "auto", ""));
                Str.Append(HdhStruct.FunAnBackHrefCss("会员参数设置", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=jcxy", CallalorCss[4], "auto", ""));
                // Card management and ranking buttons appear only when the matching website
                // feature flags are set.
                if (Hgethdh._boolDonforhdhwhykgl)
                {
                    Str.Append(HdhStruct.FunAnBackHrefCss("会员卡管理", AldaRaFun.FunGetSesVal(AllVar.AdminHref)  + "&CallalorType=whyk", CallalorCss[5], "auto", ""));
                }
                Str.Append(HdhStruct.FunAnBackHrefCss("第三方登录设置", AldaRaFun.FunGetSesVal(AllVar.AdminHref)  + "&CallalorType=sfdl", CallalorCss[6], "auto", ""));
                if (Hgethdh._boolDonforhdhzxzkgl)
                {
                    Str.Append(HdhStruct.FunAnBackHrefCss("参与排名信息", AldaRaFun.FunGetSesVal(AllVar.AdminHref)  + "&CallalorType=zkpm", CallalorCss[7], "auto", ""));
                }
                Str.Append(HdhStruct.FunAnBackHrefCss("会员样式", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=pccss", CallalorCss[8], "auto", ""));
                Str.Append(HdhStruct.AdminRightR());
                Str.Append(HdhStruct.AdminRightFot());
                #endregion;
            }

            #region::"自动生成菜单"
            // Second menu row, specific to the current section. Ranking, QR code and article move
            // get none, and the member list (default) gets status tabs, class and level dropdowns
            // and an import button.
            switch (donforhuiyuanMclx)
            {
                case "zkpm":
                case "ewm":
                case "qygj":
                    break;
                case "pccss":
                    // Two tabs switch between PC and mobile member styles. The tab whose DGetLx
                    // matches the request is drawn red.
                    if (LbLx == "s")
                    {
                        Str.Append(HdhStruct.FunAnBackHref("PC端会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "", "auto"));
                        Str.Append(HdhStruct.FunAnBackHrefCss("手机端会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&DGetLx=s", "an_red", "auto", ""));
                    }
                    else
                    {
                        Str.Append(HdhStruct.FunAnBackHrefCss("PC端会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "", "an_red", "auto", ""));
                        Str.Append(HdhStruct.FunAnBackHref("手机端会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&DGetLx=s", "auto"));
                    }
                    break;
                case "whyk":
                    // Rebuilds the five card-tab styles so only the index equal to HdhLx is red.
                    // For HdhLx=2 the loop produces "xan_blue,xan_blue,xan_red,xan_blue,xan_blue".
                    // A value outside 0–4 leaves every tab blue. The first entry is written
                    // without a leading comma, and every later one is appended after a comma.
                    for (p = 0; p < CallalorCssValues.Split(',').Length; p++)
                    {
                        if (p == AldaRaFun.AldaRaGetNum(CallalorCssName))
                        {
                            if (p == 0)
                            {
                                CallalorCssList = "xan_red";
                            }
                            else
                            {
                                CallalorCssList = CallalorCssList + ",xan_red";
                            }
                        }
                        else if (p == 0)
                        {
                            CallalorCssList = "xan_blue";
                        }
                        else
                        {
                            CallalorCssList = CallalorCssList + ",xan_blue";
                        }
                    }
                    CallalorCssValues = CallalorCssList;
                    // Five card tabs, each labelled from AllVar.HdhWhykSz split on AllVar.VarFglDh
                    // and styled from the rebuilt list. Tab 0 carries no HdhLx, and tabs 1–4 pass
                    // HdhLx=1..4, so the labels and styles have to supply at least five entries.
                    Str.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[0], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx, CallalorCssValues.Split(AllVar.VarFglDh)[0], "auto", ""));
                    Str.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[1], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&HdhLx=1", CallalorCssValues.Split(AllVar.VarFglDh)[1], "auto", ""));
                    Str.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[2], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&HdhLx=2", CallalorCssValues.Split(AllVar.VarFglDh)[2], "auto", ""));
                    Str.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[3], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&HdhLx=3", CallalorCssValues.Split(AllVar.VarFglDh)[3], "auto", ""));
                    Str.Append(HdhStruct.FunAnBackHrefCss(AllVar.HdhWhykSz.Split(AllVar.VarFglDh)[4], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&HdhLx=4", CallalorCssValues.Split(AllVar.VarFglDh)[4], "auto", ""));
                    break;
                case "jcxy":
                    // Two editors for the parameter section. The plain link opens the registration
                    // agreement (the default step), and DMbSj=set opens the QR code rule text.
                    Str.Append(HdhStruct.FunAnBackHref("会员注册协议", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx, "auto"));
                    Str.Append(HdhStruct.FunAnBackHref("二维码规则", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=set", "auto"));
                    break;
                case "hyzb":
                    // Classes, levels, regions and third-party logins each get a list link and an
                    // add link. The add link sets DMbSj=add, which shows an empty form in the body
                    // switch.
                    Str.Append(HdhStruct.FunAnBackHref("会员组列表", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx, "auto"));
                    Str.Append(HdhStruct.FunAnBackHref("增加新级别", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=add", "auto"));
                    break;
                case "hyqy":
                    Str.Append(HdhStruct.FunAnBackHref("区域名列表", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx, "auto"));
                    Str.Append(HdhStruct.FunAnBackHref("增加新区域", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=add", "auto"));
                    break;
                case "hylb":
                    Str.Append(HdhStruct.FunAnBackHref("会员分类列表", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx, "auto"));
                    Str.Append(HdhStruct.FunAnBackHref("增加会员分类", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=add", "auto"));
                    break;
                case "sfdl":
                    Str.Append(HdhStruct.FunAnBackHref("第三方登录列表", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx, "auto"));
                    Str.Append(HdhStruct.FunAnBackHref("增加第三方登录", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=add", "auto"));
                    break;
                // Member list menu. When a search keyword is present, it is appended to the
                // session AdminHref. Because every later link starts from that value, the status
                // tabs, dropdowns and section links built after this point keep the keyword.
                default:
                    #region::"会员筛选"
                    if (!string.IsNullOrEmpty(callalorZbMenu))
                    {
                        HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&HdhKey=" + HttpUtility.UrlEncode(callalorZbMenu);
                    }
                    // Status tabs: all, normal (y), pending (n), returned (d) and locked (s). The
                    // tab matching DCsYn is drawn red, and an unknown or empty value highlights
                    // "all". Each status link carries the current class and level filters, so
                    // changing the status keeps them.
                    switch (callalorYhYn)
                    {
                        case "y":
                            Str.Append(HdhStruct.FunAnBackHref("所有会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "auto"));
                            Str.Append(HdhStruct.FunAnBackHrefCss("正常会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&DCsYn=y&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "an_red", "auto", ""));
                            Str.Append(HdhStruct.FunAnBackHref("待审会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&DCsYn=n&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("打回会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=d&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("锁定会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref)  + "&DCsYn=s&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            break;
                        case "n":
                            Str.Append(HdhStruct.FunAnBackHref("所有会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("正常会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&DCsYn=y&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHrefCss("待审会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&DCsYn=n&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "an_red", "auto", ""));
                            Str.Append(HdhStruct.FunAnBackHref("打回会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=d&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("锁定会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=s&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            break;
                        case "d":
                            Str.Append(HdhStruct.FunAnBackHref("所有会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("正常会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=y&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("待审会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=n&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHrefCss("打回会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=d&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "an_red", "auto", ""));
                            Str.Append(HdhStruct.FunAnBackHref("锁定会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=s&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            break;
                        case "s":
                            Str.Append(HdhStruct.FunAnBackHref("所有会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("正常会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref)  + "&DCsYn=y&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("待审会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref)  + "&DCsYn=n&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("打回会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=d&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHrefCss("锁定会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=s&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "an_red", "auto", ""));
                            break;
                        default:
                            Str.Append(HdhStruct.FunAnBackHrefCss("所有会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "an_red", "auto", ""));
                            Str.Append(HdhStruct.FunAnBackHref("正常会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=y&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("待审会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&DCsYn=n&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("打回会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&DCsYn=d&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("锁定会员", AldaRaFun.FunGetSesVal(AllVar.AdminHref)  + "&DCsYn=s&DCsLb=" + callalorCsLb + "&DCsZb=" + callalorCsZb + "", "auto"));
                            break;
                    }

                    // The class filter dropdown is drawn only when the class group has rows.
                    // Selecting an option navigates straight to that option's URL through the
                    // onchange handler.
                    CallalorHysql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorHylbId + "";
                    if (AldaRaData.CountCmd(CallalorHysql) > 0)
                    {
                        CallalorHysql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorHylbId + "";
                        DataTable DgetCallalorLxmc = AldaRaData.GetDataTable(CallalorHysql);
                        using (DgetCallalorLxmc)
                        {
                            if (DgetCallalorLxmc.Rows.Count > 0)
                            {
                                Str.Append("<select size=1 class='an' onchange=\"location.href=this.value;\">");
                                // The no-limit option drops DCsLb from its URL and is preselected
                                // when the current class filter is "0". It keeps the status and
                                // level filters.
                                if (callalorCsLb == "0")
                                {
                                    Str.Append("<option value='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=" + CallalorHtml(callalorYhYn) + "&DCsZb=" + callalorCsZb + "' selected>不限</option>");
                                }
                                else
                                {
                                    Str.Append("<option value='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=" + CallalorHtml(callalorYhYn) + "&DCsZb=" + callalorCsZb + "'>不限</option>");
                                }
                                // Each class option uses the row id as DCsLb and is preselected
                                // when it equals the current filter. The class names go into the
                                // option text as stored.
                                foreach (System.Data.DataRow Rdr in DgetCallalorLxmc.Rows)
                                {
                                    CallalorOptId = Rdr[0].ToString();
                                    CallalorHylbmc = Rdr[1].ToString();
                                    if (CallalorOptId == callalorCsLb)
                                    {
                                        Str.Append("<option value='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=" + CallalorHtml(callalorYhYn) + "&DCsLb=" + CallalorOptId + "&DCsZb=" + callalorCsZb + "' selected>" + CallalorHylbmc + "</option>");
                                    }
                                    else
                                    {
                                        Str.Append("<option value='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=" + CallalorHtml(callalorYhYn) + "&DCsLb=" + CallalorOptId + "&DCsZb=" + callalorCsZb + "'>" + CallalorHylbmc + "</option>");
                                    }
                                }
                                Str.Append("</select>");
                            }
                        }
                    }

                    // Level filter dropdown. Unlike the class dropdown, it uses CallalorDjz (the
                    // level value) as the option key, not the row id, because members store their
                    // level by that value. The list branch therefore filters CallalorHyzb against
                    // a level value.
                    CallalorHysql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorHyzbId + "";
                    if (AldaRaData.CountCmd(CallalorHysql) > 0)
                    {
                        CallalorHysql = "select CallalorDjz,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorHyzbId + "";
                        DataTable DgCallalorHylbzb = AldaRaData.GetDataTable(CallalorHysql);
                        using (DgCallalorHylbzb)
                        {
                            if (DgCallalorHylbzb.Rows.Count > 0)
                            {
                                Str.Append("<select size=1 class='an' onchange=\"location.href=this.value;\">");
                                if (callalorCsZb == "0")
                                {
                                    Str.Append("<option value='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=" + CallalorHtml(callalorYhYn) + "&DCsLb=" + callalorCsLb + "' selected>不限</option>");
                                }
                                else
                                {
                                    Str.Append("<option value='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=" + CallalorHtml(callalorYhYn) + "&DCsLb=" + callalorCsLb + "'>不限</option>");
                                }
                                foreach (System.Data.DataRow RdrZb in DgCallalorHylbzb.Rows)
                                {
                                    CallalorOptId = RdrZb[0].ToString();
                                    CallalorHylbmc = RdrZb[1].ToString();
                                    if (CallalorOptId == callalorCsZb)
                                    {
                                        Str.Append("<option value='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=" + CallalorHtml(callalorYhYn) + "&DCsLb=" + callalorCsLb + "&DCsZb=" + CallalorOptId + "' selected>" + CallalorHylbmc + "</option>");
                                    }
                                    else
                                    {
                                        Str.Append("<option value='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&DCsYn=" + CallalorHtml(callalorYhYn) + "&DCsLb=" + callalorCsLb + "&DCsZb=" + CallalorOptId + "'>" + CallalorHylbmc + "</option>");
                                    }
                                }
                                Str.Append("</select>");
                            }
                        }
                    }
                    // Opens the member import page in a popup iframe. The popup loads
                    // hdhadmin.aspx with CallalorKenbest=import and CallalorType=mem.
                    Str.Append("<a class='an' onclick=\"OpenIframeNoTitle('width:100%;height:100%;', 'width:800px;height:450px;', 'hdhadmin.aspx?CallalorKenbest=import&CallalorType=mem', 'modelLable', '导入会员','right:auto;width:800px;height:500px;left:50%;top:50%;margin:-250px auto auto -400px;')\">导入会员</a>");
                    #endregion;
                    break;
            }
            #endregion;

            // The search form is added for every section except the QR code and article-move
            // pages, which are drawn for popups. The current keyword is passed so the field shows
            // it again.
            if (donforhuiyuanMclx != "ewm" && donforhuiyuanMclx != "qygj")
            {
                Str.Append(HdhDataGet.HdhHtSearch(callalorZbMenu, "mem", "1"));//搜索表单
            }
            // Closes the menu area and opens the content area in which the section body switch
            // writes.
            Str.Append(HdhStruct.AdminRightR());
            Str.Append(HdhStruct.AdminRightL());
            switch (donforhuiyuanMclx)
            {
                #region::"会员样式"
                case "pccss":
                    // Style, ranking and card sections are built by separate methods of this
                    // class. Each gets the module key and section key so its own links can return
                    // here.
                    Str.Append(hyzkpcss(CallalorLbkey, donforhuiyuanMclx));
                    break;
                #endregion;
                #region::"参与排名信息"
                case "zkpm":
                    Str.Append(hyzkpmxx(CallalorLbkey, donforhuiyuanMclx));
                    break;
                #endregion;
                #region::"会员卡管理"
                case "whyk":
                    Str.Append(hykglzx(CallalorLbkey, donforhuiyuanMclx));
                    break;
                #endregion;
                #region::"会员参数设置"
                case "jcxy":
                    // The parameter section edits one of two module texts through DoModiMk.
                    // DMbSj=set edits the QR rule as plain text with a help block, and any other
                    // value edits the registration agreement as HTML.
                    switch (CallalorHyMbSj)
                    {
                        case "set":
                            string CallalorTextTitle1 = "";
                            // Lists the [code:...] tokens the QR code section replaces. Each token
                            // is the lower-cased member column name with "callalor" replaced by
                            // "donfor", so any new token here needs a matching column in that
                            // branch's field list.
                            CallalorTextTitle1 = @"<strong>二维显示规则标签调用：</strong> 用户名标签：[code:donforyh]
                            电子邮件标签：[code:donfordzyj]
                            姓名标签：[code:donforxm]
                            性别标签：[code:donforxb]
                            手机号码标签：[code:donforsj]
                            电话号码标签：[code:donfordh]
                            公司名标签：[code:donforgsm]
                            联系地址标签：[code:donforlxdz]
                            邮政编码标签：[code:donforyzbm]
                            身份证标签：[code:donforsfz]
                            出生日期标签：[code:donforcsrq]
                            民族标签：[code:donformz]
                            籍贯地址标签：[code:donforjgdz]
                            ";
                            Str.Append(HdhDataGet.DoModiMk(BeltedorSetMk.Hyewmgz, "text", "DMbSj", CallalorHyMbSj, CallalorTextTitle1));
                            break;
                        default:
                            Str.Append(HdhDataGet.DoModiMk(BeltedorSetMk.Hyjcxy, "html", "DMbSj", "", ""));
                            break;
                    }
                    break;
                #endregion;
                #region::"会员组-编辑级别"
                // Level section. Levels are CallalorXtsz rows whose CallalorLb equals the id of
                // the parent row named by CallalorZblm.
                case "hyzb":
                    Hdonforxtsz.setValue("0");
                    // Parent row lookup. The parent has CallalorLb=0 and CallalorDh equal to the
                    // level group name, and its id becomes the group key used by every level query
                    // below.
                    CallalorZbId = AldaRaData.GetFieldValue("Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + CallalorZblm + "' And CallalorLb=0", "CallalorId");
                    switch (CallalorHyMbSj)
                    {
                        // Saves a level posted from the level form. Text flags are SQL-quoted. The
                        // numeric fields (level value, upgrade points, starting points, starting
                        // money, discount, daily post count) are reduced by AldaRaGetNum so they
                        // can be concatenated unquoted.
                        case "addok":
                            // Each writing step in this page calls AdminIsDemo first, before any
                            // request value is used for a write.
                            HdhAdminMain.AdminIsDemo();
                            websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            CallalorTitMp = AldaRaFun.AldaRaRequest("CallalorMc");
                            websafe.OutFeiFa(CallalorTitMp);
                            CallalorDh = AldaRaFun.AldaRaRequest("CallalorDh");
                            websafe.OutFeiFa(CallalorDh);
                            // The daily post limit lands both in Hdonforxtsz.CallalorSz, which the
                            // SQL uses, and in CallalorHdhwbsz, which is passed to OutFeiFa.
                            Hdonforxtsz.CallalorSz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSz")).ToString();
                            CallalorHdhwbsz = Hdonforxtsz.CallalorSz;
                            websafe.OutFeiFa(CallalorHdhwbsz);
                            CallalorHdhlx = AldaRaFun.AldaRaRequest("CallalorYn");
                            CallalorMbLx = AldaRaFun.AldaRaRequest("CallalorMrYn");
                            CallalorZdYn = AldaRaFun.AldaRaRequest("CallalorZdYn");
                            CallalorDjz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDjz")).ToString();
                            CallalorHdhhy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSjJf")).ToString();
                            CallalorHdhfz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCsJf")).ToString();
                            CallalorHdhzf = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCsJe")).ToString();
                            CallalorHdhwl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGwZk")).ToString();
                            CallalorHysql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorZbId + "";
                            AldaRaData.GetFieldValue(CallalorHysql, "CallalorDh");
                            #region::"修改资料"
                            // A posted id above 0 means edit. The row must exist, and no other row
                            // in the same group may already have the posted CallalorDh. Either
                            // failure goes back through FunHistoryBack with the matching message
                            // before the update string is built.
                            if (AldaRaFun.AldaRaGetNum(CallalorId) > 0)
                            {
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId + "") == 0)
                                {
                                    AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where  CallalorId <>" + CallalorId + " And CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorZbId + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                // The update also writes CallalorLb, so a saved level is always
                                // attached to the current level group, whatever group it had
                                // before.
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMc='" + CallalorSqlStr(CallalorTitMp) + "',CallalorYn='" + CallalorSqlStr(CallalorHdhlx) + "',CallalorSz=" + Hdonforxtsz.CallalorSz + ",CallalorMrYn='" + CallalorSqlStr(CallalorMbLx) + "',CallalorZdYn='" + CallalorSqlStr(CallalorZdYn) + "',CallalorDjz=" + CallalorDjz + ",CallalorSjJf=" + CallalorHdhhy + ",CallalorCsJf=" + CallalorHdhfz + ",CallalorCsJe=" + CallalorHdhzf + ",CallalorGwZk=" + CallalorHdhwl + ",CallalorLb=" + CallalorZbId + "  where CallalorId=" + CallalorId + "";
                            }
                            else
                            {
                                // New level. The same duplicate-code check runs, and the new row's
                                // position is one past the highest non-negative position in the
                                // group. With positions 0, 1 and 4 present, the new row gets 5. An
                                // empty group starts at 0.
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorZbId + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorZbId + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorPl>=0 And CallalorLb=" + CallalorZbId + "") > 0)
                                {
                                    CallalorHysql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorPl>=0 And CallalorLb=" + CallalorZbId + "  order by CallalorPl Desc";
                                    CallalorWzPl2 = Convert.ToString(AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    CallalorWzPl2 = "0";
                                }
                                // Inserts the level with all numeric settings unquoted and the
                                // computed position. CallalorDh is not part of this column list.
                                CallalorHysql = "insert into " + AllVar.SjkQz() + "CallalorXtsz(CallalorMc,CallalorYn,CallalorMrYn,CallalorZdYn,CallalorDjz,CallalorSjJf,CallalorCsJf,CallalorCsJe,CallalorGwZk,CallalorPl,CallalorLb,CallalorSz) values('" + CallalorSqlStr(CallalorTitMp) + "','" + CallalorSqlStr(CallalorHdhlx) + "','" + CallalorSqlStr(CallalorMbLx) + "','" + CallalorSqlStr(CallalorZdYn) + "'," + CallalorDjz + "," + CallalorHdhhy + "," + CallalorHdhfz + "," + CallalorHdhzf + "," + CallalorHdhwl + "," + CallalorWzPl2 + "," + CallalorZbId + "," + Hdonforxtsz.CallalorSz + ")";
                            }
                            // Runs whichever statement was built, update or insert, and then shows
                            // the success message with a link back to the level list.
                            AldaRaData.ExecuteCmd(CallalorHysql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            #endregion;
                            break;
                        // Shows the level form. With CallalorId above 0 it loads that row for
                        // editing. Otherwise it starts empty or, when CallalorCopy names a row,
                        // pre-fills from that row so a level can be duplicated.
                        case "add":
                            CallalorCopy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCopy")).ToString();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorId);
                            CallalorHdhlx = AldaRaFun.AldaRaRequest("CallalorYn");
                            CallalorHysql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorZbId + "";
                            AldaRaData.GetFieldValue(CallalorHysql, "CallalorDh");
                            if (CallalorHdhlx == "0" || CallalorHdhlx == "1")
                            {
                                Str.Append(HdhStruct.FunAnBackHref("新增会员级别", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&CallalorType=add", "auto"));
                            }
                            Str.Append("<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n");
                            Str.Append("<tr><td width=\"10\"></td><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n");
                            #region::"修改信息"
                            // The edit path needs the row to exist. It reads all level columns
                            // from the single row returned, and the Rows[0] access depends on that
                            // existence check having passed.
                            if (AldaRaFun.AldaRaGetNum(CallalorId) > 0)
                            {
                                if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId) == 0)
                                {
                                    AldaRaFun.FunHistoryBack("error!");
                                }
                                CallalorHysql = "select CallalorMc,CallalorYn,CallalorMrYn,CallalorZdYn,CallalorDjz,CallalorSjJf,CallalorCsJf,CallalorCsJe,CallalorGwZk,CallalorSz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorId + "";
                                DataTable DgetCallalorWzMenu = AldaRaData.GetDataTable(CallalorHysql);
                                using (DgetCallalorWzMenu)
                                {
                                    CallalorTitMp = DgetCallalorWzMenu.Rows[0]["CallalorMc"].ToString();
                                    CallalorHdhlx = DgetCallalorWzMenu.Rows[0]["CallalorYn"].ToString();
                                    CallalorMbLx = DgetCallalorWzMenu.Rows[0]["CallalorMrYn"].ToString();
                                    CallalorZdYn = DgetCallalorWzMenu.Rows[0]["CallalorZdYn"].ToString();
                                    CallalorDjz = DgetCallalorWzMenu.Rows[0]["CallalorDjz"].ToString();
                                    CallalorHdhhy = DgetCallalorWzMenu.Rows[0]["CallalorSjJf"].ToString();
                                    CallalorHdhfz = DgetCallalorWzMenu.Rows[0]["CallalorCsJf"].ToString();
                                    // Starting money for the edit path goes through
                                    // AldaRaGetDouble with 2. The copy path below keeps the column
                                    // text unchanged.
                                    CallalorHdhzf = AldaRaFun.AldaRaGetDouble(DgetCallalorWzMenu.Rows[0]["CallalorCsJe"].ToString(), 2).ToString();
                                    CallalorHdhwl = DgetCallalorWzMenu.Rows[0]["CallalorGwZk"].ToString();
                                    Hdonforxtsz.CallalorSz = (AldaRaFun.AldaRaGetNum(DgetCallalorWzMenu.Rows[0]["CallalorSz"].ToString())).ToString();
                                }
                                Str.Append("修改会员级别");
                            }
                            else
                            {
                                HdhGetSub.SubDoIt(1);
                                CallalorTitMp = "";
                                CallalorDh = "";
                                CallalorHdhwbsz = "0";
                                Str.Append("新增会员级别");
                                // Copy source must exist, or FunHistoryBack is called with
                                // "error!". The copied row's settings fill the form, but the
                                // hidden CallalorId stays "0", so submitting creates a new level.
                                if (CallalorCopy != "0")
                                {
                                    if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorCopy + "") == 0)
                                    {
                                        AldaRaFun.FunHistoryBack("error!");
                                    }
                                    CallalorHysql = "select CallalorMc,CallalorYn,CallalorMrYn,CallalorZdYn,CallalorDjz,CallalorSjJf,CallalorCsJf,CallalorCsJe,CallalorGwZk,CallalorSz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorCopy + "";
                                    DataTable DgetCallalorWzCopy = AldaRaData.GetDataTable(CallalorHysql);
                                    using (DgetCallalorWzCopy)
                                    {
                                        CallalorTitMp = DgetCallalorWzCopy.Rows[0]["CallalorMc"].ToString();
                                        CallalorHdhlx = DgetCallalorWzCopy.Rows[0]["CallalorYn"].ToString();
                                        CallalorMbLx = DgetCallalorWzCopy.Rows[0]["CallalorMrYn"].ToString();
                                        CallalorZdYn = DgetCallalorWzCopy.Rows[0]["CallalorZdYn"].ToString();
                                        CallalorDjz = DgetCallalorWzCopy.Rows[0]["CallalorDjz"].ToString();
                                        CallalorHdhhy = DgetCallalorWzCopy.Rows[0]["CallalorSjJf"].ToString();
                                        CallalorHdhfz = DgetCallalorWzCopy.Rows[0]["CallalorCsJf"].ToString();
                                        CallalorHdhzf = DgetCallalorWzCopy.Rows[0]["CallalorCsJe"].ToString();
                                        CallalorHdhwl = DgetCallalorWzCopy.Rows[0]["CallalorGwZk"].ToString();
                                        Hdonforxtsz.CallalorSz = (AldaRaFun.AldaRaGetNum(DgetCallalorWzCopy.Rows[0]["CallalorSz"].ToString())).ToString();
                                    }
                                }
                            }
                            #endregion;
                            Str.Append("</b></td></tr>\n");
                            // The form posts to the same page. The hidden fields at its end bring
                            // back the section and the id, and set DMbSj=addok, so the next call
                            // runs the save step above.
                            Str.Append("<form action='?admin=ok' method='post'>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>级别名称:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorMc\" value=\"" + CallalorTitMp + "\"></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td><span><b>是否隐藏:</b></span></td>\n");
                            Str.Append("<td align=\"left\">");
                            Str.Append("<select size=\"1\" name=\"CallalorYn\" >");
                            // For the visibility select, only a stored "y" preselects the normal
                            // option. Anything else, including the empty value of a new record,
                            // preselects hidden. The other yes/no selects follow the same rule
                            // with "no" as the fallback.
                            switch ( CallalorHdhlx)
                            {
                                case "y":
                                    Str.Append("<option value=\"y\" selected>正常</option>");
                                    Str.Append("<option value=\"n\">隐藏</option>");
                                    break;
                                default:
                                    Str.Append("<option value=\"y\">正常</option>");
                                    Str.Append("<option value=\"n\" selected>隐藏</option>");
                                    break;
                            }
                            Str.Append("</select><span class=\"ts\">*隐藏后，用户将无法升级或显示该级别。</span>");
                            Str.Append("</td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td><span><b>注册默认组:</b></span></td>\n");
                            Str.Append("<td align=\"left\">");
                            Str.Append("<select size=\"1\" name=\"CallalorMrYn\" >");
                            switch ( CallalorMbLx)
                            {
                                case "y":
                                    Str.Append("<option value=\"y\" selected>是</option>");
                                    Str.Append("<option value=\"n\">否</option>");
                                    break;
                                default:
                                    Str.Append("<option value=\"y\">是</option>");
                                    Str.Append("<option value=\"n\" selected>否</option>");
                                    break;
                            }
                            // The hint about several default groups describes how registration
                            // picks one. This form only stores the y/n flag and does not check
                            // other rows.
                            Str.Append("</select><span class=\"ts\">*用户注册成功后自动默认为该会员组，如果存在多条，则以等级值最小的为准。</span>");
                            Str.Append("</td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td><span><b>参与自动升级:</b></span></td>\n");
                            Str.Append("<td align=\"left\">");
                            Str.Append("<select size=\"1\" name=\"CallalorZdYn\" >");
                            switch (CallalorZdYn)
                            {
                                case "y":
                                    Str.Append("<option value=\"y\" selected>是</option>");
                                    Str.Append("<option value=\"n\">否</option>");
                                    break;
                                default:
                                    Str.Append("<option value=\"y\">是</option>");
                                    Str.Append("<option value=\"n\" selected>否</option>");
                                    break;
                            }
                            Str.Append("</select><span class=\"ts\">*如果是否，在满足升级条件下系统则不会自动升级为该会员组。</span>");
                            Str.Append("</td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>会员等级值:</b></span></td>\n");
                            // The level value is stored as a number and is also what members carry
                            // as their level. It is the key in the level filter, the member edit
                            // form and the list's level name lookup.
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorDjz\" value=\"" + CallalorDjz + "\"><span class=\"ts\">*升级顺序，取值范围1-100，等级值越大，会员等级越高。</span></td>\n");
                            Str.Append("</tr>\n");
                            // With article features off, the post limit is kept as a hidden field,
                            // so saving the form posts the loaded value back and does not reset
                            // it.
                            if (Hgethdh._boolDonformemberartic )
                            {
                                Str.Append("<tr >\n");
                                Str.Append("<td></td><td width=\"100\"><span><b>日投稿数量:</b></span></td>\n");
                                Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorSz\" value=\"" + Hdonforxtsz.CallalorSz + "\"><span class=\"ts\">*日投稿的数量，0为不限制,>0为数量。</span></td>\n");
                                Str.Append("</tr>\n");
                            }
                            else
                            {
                                Str.Append("<input type='hidden' name='CallalorSz' value='" + Hdonforxtsz.CallalorSz + "'>");
                            }
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>升级所需要积分:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorSjJf\" value=\"" + CallalorHdhhy + "\"><span class=\"ts\">*自动升级所需要的积分。</span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>初始积分:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorCsJf\" value=\"" + CallalorHdhfz + "\"><span class=\"ts\">*自动到该会员组赠送的积分，负数则扣减。</span></td>\n");
                            Str.Append("</tr>\n");
                            // Starting money and shopping discount are editable only with order
                            // administration enabled. Otherwise they travel as hidden fields, for
                            // the same reason as the post limit.
                            if (Hgethdh._boolDonfororderadmin)
                            {
                                Str.Append("<tr>\n");
                                Str.Append("<td></td><td width=\"100\"><span><b>初始金额:</b></span></td>\n");
                                Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorCsJe\" value=\"" + CallalorHdhzf + "\"><span class=\"ts\">*自动到该会员组赠送的金额，负数则扣减。</span></td>\n");
                                Str.Append("</tr>\n");
                                Str.Append("<tr >\n");
                                Str.Append("<td></td><td width=\"100\"><span><b>购物折扣:</b></span></td>\n");
                                // The discount is stored as a whole number out of 100. The list
                                // view divides it by 100, so 80 is shown as 0.8.
                                Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorGwZk\" value=\"" + CallalorHdhwl + "\"><span class=\"ts\">*购物享受的折扣，取值范围：1-100。比如：录入80，折扣为：(80/100)*10=8折优惠</span></td>\n");
                                Str.Append("</tr>\n");
                            }
                            else
                            {
                                Str.Append("<input type=\"hidden\" name=\"CallalorCsJe\" value=\"" + CallalorHdhzf + "\"><input type=\"hidden\" name=\"CallalorGwZk\" value=\"" + CallalorHdhwl + "\">");
                            }
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td colspan=2 align=\"left\"><input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"an\"></td>\n");
                            Str.Append("</tr>\n");
                            // These hidden fields route the submission: module key, section key,
                            // record id (0 for new or copied) and the addok step.
                            Str.Append("<input type='hidden' value='" + CallalorHtml(CallalorLbkey) + "' name='CallalorKenbest' />\n");
                            Str.Append("<input type='hidden' value='" + donforhuiyuanMclx + "' name='CallalorType' />\n");
                            Str.Append("<input type='hidden' value='" + CallalorId + "' name='CallalorId' />\n");
                            Str.Append("<input type='hidden' value='addok' name='DMbSj' />\n");
                            Str.Append("</form>\n");
                            Str.Append("</table>\n");
                            break;
                        // Deletes one level row by numeric id. The query does not restrict it to
                        // the level group.
                        case "del":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            CallalorHysql = "delete from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId;
                            AldaRaData.ExecuteCmd(CallalorHysql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        // Moves a level one place up by swapping CallalorPl with its nearest lower
                        // neighbour in the group. If the row is not in this group, FunHistoryBack
                        // is called with the error message.
                        case "upp":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorId);
                            CallalorHysql = "select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbId + " And CallalorId=" + CallalorId + "";
                            if (AldaRaData.CountCmd(CallalorHysql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                            }
                            CallalorHysql = "select CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbId + " And CallalorId=" + CallalorId + "";
                            CallalorWzPl = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                            // Checks whether any row in the group sits before this one. If none
                            // does, the row is already first and only the success message follows.
                            CallalorHysql = "select count(CallalorPl) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbId + " And CallalorPl<" + CallalorWzPl + "";
                            if (AldaRaData.CountCmd(CallalorHysql) > 0)
                            {
                                // The same top-1 query is run twice, once for the neighbour's id
                                // and once for its position. Example: the moved row is at 5 and
                                // the nearest lower row is at 3. The moved row gets 3 and the
                                // neighbour gets 5.
                                CallalorHysql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbId + " And CallalorPl<" + CallalorWzPl + "  order by CallalorPl desc";
                                CallalorId2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorId");
                                CallalorWzPl2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl2 + " Where CallalorLb=" + CallalorZbId + " And CallalorId=" + CallalorId + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl + " Where CallalorLb=" + CallalorZbId + " And CallalorId=" + CallalorId2 + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        // Moves a level one place down, mirroring the up step with the nearest
                        // higher position and ascending order. CallalorWzPl holds the posted id
                        // only until it is copied into CallalorId, and is then reused for the
                        // row's position.
                        case "dnn":
                            HdhAdminMain.AdminIsDemo();
                            CallalorWzPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorWzPl);
                            CallalorId = CallalorWzPl;
                            CallalorHysql = "select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbId + " And CallalorId=" + CallalorId + "";
                            if (AldaRaData.CountCmd(CallalorHysql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                            }
                            CallalorHysql = "select CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbId + " And CallalorId=" + CallalorId + "";
                            CallalorWzPl = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                            CallalorHysql = "select count(CallalorPl) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbId + " And CallalorPl>" + CallalorWzPl + "";
                            if (AldaRaData.CountCmd(CallalorHysql) > 0)
                            {
                                CallalorHysql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorZbId + " And CallalorPl>" + CallalorWzPl + "  order by CallalorPl Asc";
                                CallalorId2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorId");
                                CallalorWzPl2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl2 + " Where CallalorLb=" + CallalorZbId + " And CallalorId=" + CallalorId + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl + " Where CallalorLb=" + CallalorZbId + " And CallalorId=" + CallalorId2 + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        // Level list in position order. Order money columns and the post-count
                        // column appear only when their feature flags are on, and the header and
                        // row conditions use the same flags so the columns line up.
                        default:
                            Str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                            Str.Append("<tr class='bjsls'>\n");
                            Str.Append("<td width=\"120\" align='center'><b class='white'>级别名</b></td>\n");
                            Str.Append("<td width=\"60\" align='center'><b class='white'>等级</b></td>\n");
                            Str.Append("<td width=\"90\" align='center'><b class='white'>升级积分</b></td>\n");
                            Str.Append("<td width=\"60\" align='center'><b class='white'>初始积分</b></td>\n");
                            if (Hgethdh._boolDonfororderadmin)
                            {
                                Str.Append("<td width=\"90\" align='center'><b class='white'>初始金额</b></td>\n");
                                Str.Append("<td width=\"60\" align='center'><b class='white'>购物折扣</b></td>\n");
                            }
                            Str.Append("<td width=\"60\" align='center'><b class='white'>隐藏</b></td>\n");
                            Str.Append("<td width=\"60\" align='center'><b class='white'>注册默认</b></td>\n");
                            Str.Append("<td width=\"60\" align='center'><b class='white'>自动升级</b></td>\n");
                            if (Hgethdh._boolDonformemberartic)
                            {
                                Str.Append("<td width=\"60\" align='center'><b class='white'>投稿数</b></td>\n");
                            }
                            Str.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                            Str.Append("</tr>\n");
                            // Rows come out in ascending CallalorPl, the same order the up and
                            // down steps rearrange.
                            CallalorHysql = "select CallalorId,CallalorMc,CallalorDjz,CallalorMrYn,CallalorZdYn,CallalorSjJf,CallalorCsJf,CallalorCsJe,CallalorGwzk,CallalorYn,CallalorSz from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorZbId + " Order By CallalorPl Asc";
                            DataTable DgetCallalorZbMenu = AldaRaData.GetDataTable(CallalorHysql);
                            using (DgetCallalorZbMenu)
                            {
                                foreach (System.Data.DataRow WDgetCallalorZbMenu in DgetCallalorZbMenu.Rows)
                                {
                                    CallalorId = WDgetCallalorZbMenu["CallalorId"].ToString();
                                    CallalorTitMp = WDgetCallalorZbMenu["CallalorMc"].ToString();
                                    CallalorDjz = WDgetCallalorZbMenu["CallalorDjz"].ToString();
                                    CallalorMbLx = WDgetCallalorZbMenu["CallalorMrYn"].ToString();
                                    CallalorHdhhy = WDgetCallalorZbMenu["CallalorSjJf"].ToString();
                                    CallalorHdhfz = WDgetCallalorZbMenu["CallalorCsJf"].ToString();
                                    CallalorHdhzf = WDgetCallalorZbMenu["CallalorCsJe"].ToString();
                                    // Shows the discount as a fraction, for example a stored 80
                                    // becomes 0.8. Both operands go through AldaRaGetDoubleAll.
                                    CallalorHdhwl = Convert.ToString(AldaRaFun.AldaRaGetDoubleAll(WDgetCallalorZbMenu["CallalorGwZk"].ToString()) / AldaRaFun.AldaRaGetDoubleAll("100"));
                                    CallalorHdhlx = WDgetCallalorZbMenu["CallalorYn"].ToString();
                                    CallalorZdYn = WDgetCallalorZbMenu["CallalorZdYn"].ToString();
                                    Hdonforxtsz.CallalorSz = WDgetCallalorZbMenu["CallalorSz"].ToString();
                                    Str.Append("<tr>\n");
                                    Str.Append("<td align='center'>" + CallalorTitMp + "</td>\n");
                                    Str.Append("<td align='center'>" + CallalorDjz + "</td>\n");
                                    Str.Append("<td align='center'>" + CallalorHdhhy + "</td>\n");
                                    Str.Append("<td align='center'>" + CallalorHdhfz + "</td>\n");
                                    if (Hgethdh._boolDonfororderadmin)
                                    {
                                        Str.Append("<td align='center'>" + CallalorHdhzf + "</td>\n");
                                        Str.Append("<td align='center'>" + CallalorHdhwl + "</td>\n");
                                    }
                                    Str.Append("<td align='center'>");
                                    switch (CallalorHdhlx)
                                    {
                                        case "y":
                                            Str.Append("正常");
                                            break;
                                        default:
                                            Str.Append("隐藏");
                                            break;
                                    }
                                    Str.Append("</td>\n");
                                    Str.Append("<td align='center'>");
                                    switch (CallalorMbLx)
                                    {
                                        case "y":
                                            Str.Append("是");
                                            break;
                                        default:
                                            Str.Append("否");
                                            break;
                                    }
                                    Str.Append("</td>\n");
                                    Str.Append("<td align='center'>");
                                    switch (CallalorZdYn)
                                    {
                                        case "y":
                                            Str.Append("是");
                                            break;
                                        default:
                                            Str.Append("否");
                                            break;
                                    }
                                    Str.Append("</td>\n");
                                    if (Hgethdh._boolDonformemberartic)
                                    {
                                        Str.Append("<td align='center'>" + Hdonforxtsz.CallalorSz + "</td>\n");
                                    }
                                    Str.Append("<td height=\"30\" align='center'>\n");
                                    // Row actions: edit (step add with the id), copy (step add
                                    // with CallalorCopy), delete, up and down. The last four ask
                                    // for confirmation with their prompt text. Each passes the
                                    // row's visibility flag as CallalorYn.
                                    Str.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=add&CallalorId=" + CallalorId + "", "anblue", "auto", ""));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx("复制会员级别", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=add&CallalorCopy=" + CallalorId + "", "anblue", "确定复制此模块？\\n \\n复制后请填写正确的资料以便于区别。"));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=del&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=upp&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Xqyyw));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=dnn&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Xhyyw));
                                    Str.Append("</td>\n");
                                    Str.Append("</tr>\n");
                                }
                                DgetCallalorZbMenu.Dispose();
                            }
                            Str.Append("</table>\n");
                            break;
                    }
                    break;
                #endregion;
                #region::"会员类型-编辑类型"
                // Class section. Same pattern as levels, but the parent row is found by the class
                // group name and fewer columns are kept.
                case "hylb":
                    CallalorHysql = "Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + OrderNumber + "' And CallalorLb=0";
                    CallalorLb = AldaRaData.GetFieldValue(CallalorHysql, "CallalorId");
                    switch (CallalorHyMbSj)
                    {
                        case "addok":
                            HdhAdminMain.AdminIsDemo();
                            websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            CallalorTitMp = AldaRaFun.AldaRaRequest("CallalorMc");
                            websafe.OutFeiFa(CallalorTitMp);
                            CallalorDh = AldaRaFun.AldaRaRequest("CallalorDh");
                            websafe.OutFeiFa(CallalorDh);
                            Hdonforxtsz.CallalorSz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSz")).ToString();
                            CallalorHdhlx = AldaRaFun.AldaRaRequest("CallalorYn");
                            CallalorMbLx = AldaRaFun.AldaRaRequest("CallalorMrYn");
                            // For classes, CallalorZdYn is a 0/1 number (may publish donation
                            // info) and is written unquoted. For levels the same column holds a
                            // quoted y/n flag.
                            CallalorZdYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZdYn")).ToString();
                            CallalorHysql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorLb + "";
                            AldaRaData.GetFieldValue(CallalorHysql, "CallalorDh");
                            #region::"修改资料"
                            if (AldaRaFun.AldaRaGetNum(CallalorId) > 0)
                            {
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId + "") == 0)
                                {
                                    AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where  CallalorId <>" + CallalorId + " And CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorLb + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                // The update writes the post flag, name, default-approval flag,
                                // donation flag and visibility, and pins the row to the class
                                // group.
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorSz=" + Hdonforxtsz.CallalorSz + ",CallalorMc='" + CallalorSqlStr(CallalorTitMp) + "',CallalorMrYn='" + CallalorSqlStr(CallalorMbLx) + "',CallalorZdYn=" + CallalorZdYn + ",CallalorYn='" + CallalorSqlStr(CallalorHdhlx) + "',CallalorLb=" + CallalorLb + "  where CallalorId=" + CallalorId + "";
                            }
                            else
                            {
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorLb + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorLb + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorPl>=0 And CallalorLb=" + CallalorLb + "") > 0)
                                {
                                    CallalorHysql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorPl>=0 And CallalorLb=" + CallalorLb + "  order by CallalorPl Desc";
                                    CallalorWzPl2 = Convert.ToString(AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    CallalorWzPl2 = "0";
                                }
                                // Inserts a class with the next position in the group, computed as
                                // for levels.
                                CallalorHysql = "insert into " + AllVar.SjkQz() + "CallalorXtsz(CallalorMc,CallalorYn,CallalorPl,CallalorLb,CallalorMrYn,CallalorZdYn,CallalorSz) values('" + CallalorSqlStr(CallalorTitMp) + "','" + CallalorSqlStr(CallalorHdhlx) + "'," + CallalorWzPl2 + "," + CallalorLb + ",'" + CallalorSqlStr(CallalorMbLx) + "'," + CallalorZdYn + "," + Hdonforxtsz.CallalorSz + ")";
                            }
                            AldaRaData.ExecuteCmd(CallalorHysql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            #endregion;
                            break;
                        // Class form. Editing and copying read columns one at a time through
                        // GetFieldValue on the same select. The copy path reads only name,
                        // visibility and post flag.
                        case "add":
                            CallalorCopy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCopy")).ToString();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorId);
                            CallalorHdhlx = AldaRaFun.AldaRaRequest("CallalorYn");
                            CallalorZdYn = AldaRaFun.AldaRaRequest("CallalorZdYn");
                            CallalorHysql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorLb + "";
                            AldaRaData.GetFieldValue(CallalorHysql, "CallalorDh");
                            if (CallalorHdhlx == "0" || CallalorHdhlx == "1")
                            {
                                Str.Append(HdhStruct.FunAnBackHref("新增会员分类", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&CallalorType=add", "auto"));
                            }
                            Str.Append("<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n");
                            Str.Append("<tr><td width=\"10\"></td><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n");
                            if (AldaRaFun.AldaRaGetNum(CallalorId) > 0)
                            {
                                if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId + "") == 0)
                                {
                                    AldaRaFun.FunHistoryBack("error!");
                                }
                                CallalorHysql = "select CallalorMc,CallalorYn,CallalorMrYn,CallalorZdYn,CallalorSz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorId + "";
                                CallalorTitMp = AldaRaData.GetFieldValue(CallalorHysql, "CallalorMc");
                                CallalorHdhlx = AldaRaData.GetFieldValue(CallalorHysql, "CallalorYn");
                                CallalorMbLx = AldaRaData.GetFieldValue(CallalorHysql, "CallalorMrYn");
                                CallalorZdYn = AldaRaData.GetFieldValue(CallalorHysql, "CallalorZdYn");
                                Hdonforxtsz.CallalorSz = AldaRaData.GetFieldValue(CallalorHysql, "CallalorSz");
                                Str.Append("修改会员分类");
                            }
                            else
                            {
                                HdhGetSub.SubDoIt(1);
                                CallalorTitMp = "";
                                CallalorDh = "";
                                Hdonforxtsz.CallalorSz = "0";
                                Str.Append("新增会员分类");
                                if (CallalorCopy != "0")
                                {
                                    if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorCopy + "") == 0)
                                    {
                                        AldaRaFun.FunHistoryBack("error!");
                                    }
                                    CallalorHysql = "select CallalorMc,CallalorYn,CallalorSz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorCopy + "";
                                    CallalorTitMp = AldaRaData.GetFieldValue(CallalorHysql, "CallalorMc");
                                    CallalorHdhlx = AldaRaData.GetFieldValue(CallalorHysql, "CallalorYn");
                                    Hdonforxtsz.CallalorSz = AldaRaData.GetFieldValue(CallalorHysql, "CallalorSz");
                                }
                            }
                            Str.Append("</b></td></tr>\n");
                            Str.Append("<form action='?admin=ok' method='post'>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>会员分类名称:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorMc\" value=\"" + CallalorTitMp + "\"></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td><span><b>是否开放注册:</b></span></td>\n");
                            Str.Append("<td align=\"left\">");
                            Str.Append("<select size=\"1\" name=\"CallalorYn\" >");
                            switch ( CallalorHdhlx)
                            {
                                case "y":
                                    Str.Append("<option value=\"y\" selected>开放</option>");
                                    Str.Append("<option value=\"n\">关闭</option>");
                                    break;
                                default:
                                    Str.Append("<option value=\"y\">开放</option>");
                                    Str.Append("<option value=\"n\" selected>关闭</option>");
                                    break;
                            }
                            Str.Append("</select><span class=\"ts\">*关闭后，用户注册将无选择此会员分类。</span>");
                            Str.Append("</td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td><span><b>默认通过审核:</b></span></td>\n");
                            Str.Append("<td align=\"left\">");
                            Str.Append("<select size=\"1\" name=\"CallalorMrYn\" >");
                            switch ( CallalorMbLx)
                            {
                                case "y":
                                    Str.Append("<option value=\"y\" selected>是</option>");
                                    Str.Append("<option value=\"n\">否</option>");
                                    break;
                                default:
                                    Str.Append("<option value=\"y\">是</option>");
                                    Str.Append("<option value=\"n\" selected>否</option>");
                                    break;
                            }
                            Str.Append("</select><span class=\"ts\">*是：默认为审核通过状态，否：注册需要后台审核。</span>");
                            Str.Append("</td>\n");
                            Str.Append("</tr>\n");
                            // For classes the post field is a yes/no select valued 1 or 0, not a
                            // count. With the article feature off it becomes a hidden field
                            // holding the loaded value.
                            if (Hgethdh._boolDonformemberartic)
                            {
                                Str.Append("<tr >\n");
                                Str.Append("<td></td><td width=\"100\"><span><b>是否允许投稿:</b></span></td>\n<td align=\"left\">");
                                Str.Append("<select size=\"1\" name=\"CallalorSz\" >");
                                switch (Hdonforxtsz.CallalorSz)
                                {
                                    case "1":
                                        Str.Append("<option value=\"1\" selected>是</option>");
                                        Str.Append("<option value=\"0\">否</option>");
                                        break;
                                    default:
                                        Str.Append("<option value=\"1\">是</option>");
                                        Str.Append("<option value=\"0\" selected>否</option>");
                                        break;
                                }
                                Str.Append("</select>");
                                Str.Append("<span class=\"ts\">*日投稿的数量，0为不限制,>0为数量。</span></td>\n</tr>\n");
                            }
                            else
                            {
                                Str.Append("<input type='hidden' name='CallalorSz' value='" + Hdonforxtsz.CallalorSz + "'>");
                            }
                            // The donation publishing choice is shown only with ranking management
                            // on. Otherwise a hidden 0 is posted, so saving with the feature off
                            // stores 0 in that column.
                            if (Hgethdh._boolDonforhdhzxzkgl)
                            {
                                Str.Append("<tr>\n");
                                Str.Append("<td></td><td><span><b>是否发布捐款信息:</b></span></td>\n");
                                Str.Append("<td align=\"left\">");
                                Str.Append("<select size=\"1\" name=\"CallalorZdYn\" >");
                                switch (CallalorZdYn)
                                {
                                    case "1":
                                        Str.Append("<option value=\"1\" selected>是</option>");
                                        Str.Append("<option value=\"0\">否</option>");
                                        break;
                                    default:
                                        Str.Append("<option value=\"1\">是</option>");
                                        Str.Append("<option value=\"0\" selected>否</option>");
                                        break;
                                }
                                Str.Append("</select>");
                                Str.Append("<span class=\"ts\">*是：可以发布，否：不能发布。</span></td>\n");
                                Str.Append("</tr>\n");
                            }
                            else
                            {
                                Str.Append("<input type='hidden' value='0' name='CallalorZdYn' />\n");
                            }
                            Str.Append("<td></td><td colspan=2><input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"an\"></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<input type='hidden' value='" + CallalorHtml(CallalorLbkey) + "' name='CallalorKenbest' />\n");
                            Str.Append("<input type='hidden' value='" + donforhuiyuanMclx + "' name='CallalorType' />\n");
                            Str.Append("<input type='hidden' value='" + CallalorId + "' name='CallalorId' />\n");
                            Str.Append("<input type='hidden' value='addok' name='DMbSj' />\n");
                            Str.Append("</form>\n");
                            Str.Append("</table>\n");
                            break;
                        case "del":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            CallalorHysql = "delete from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId;
                            AldaRaData.ExecuteCmd(CallalorHysql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        case "upp":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorId);
                            CallalorHysql = "select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                            if (AldaRaData.CountCmd(CallalorHysql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                            }
                            CallalorHysql = "select CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                            CallalorWzPl = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                            CallalorHysql = "select count(CallalorPl) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorPl<" + CallalorWzPl + "";
                            if (AldaRaData.CountCmd(CallalorHysql) > 0)
                            {
                                CallalorHysql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorPl<" + CallalorWzPl + "  order by CallalorPl Desc";
                                CallalorId2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorId");
                                CallalorWzPl2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl2 + " Where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl + " Where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId2 + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        case "dnn":
                            HdhAdminMain.AdminIsDemo();
                            CallalorWzPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorWzPl);
                            CallalorId = CallalorWzPl;
                            CallalorHysql = "select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                            if (AldaRaData.CountCmd(CallalorHysql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                            }
                            CallalorHysql = "select CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                            CallalorWzPl = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                            CallalorHysql = "select count(CallalorPl) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorPl>" + CallalorWzPl + "";
                            if (AldaRaData.CountCmd(CallalorHysql) > 0)
                            {
                                CallalorHysql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorPl>" + CallalorWzPl + "  order by CallalorPl Asc";
                                CallalorId2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorId");
                                CallalorWzPl2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl2 + " Where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl + " Where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId2 + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        // Class list in position order. The post column shows the enum name from
                        // BeltedorMainEnum.ZeroYn for the stored number, so labels follow that
                        // enum's member names.
                        default:
                            Str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                            Str.Append("<tr class='bjsls'><td width=10></td>\n");
                            Str.Append("<td width=\"220\" align='center'><b class='white'>会员分类</b></td>\n");
                            Str.Append("<td width=\"60\" align='center'><b class='white'>开放注册</b></td>\n");
                            Str.Append("<td width=\"60\" align='center'><b class='white'>通过审核</b></td>\n");
                            if (Hgethdh._boolDonformemberartic)
                            {
                                Str.Append("<td width=\"60\" align='center'><b class='white'>允许投稿</b></td>\n");
                            }
                            Str.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                            Str.Append("</tr>\n");
                            CallalorHysql = "select CallalorId,CallalorMc,CallalorYn,CallalorMrYn,CallalorSz from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorLb + " Order By CallalorPl Asc";
                            DataTable DgetCallalorLbMenu = AldaRaData.GetDataTable(CallalorHysql);
                            using (DgetCallalorLbMenu)
                            {
                                foreach (System.Data.DataRow WDgetCallalorLbMenu in DgetCallalorLbMenu.Rows)
                                {
                                    CallalorId = WDgetCallalorLbMenu["CallalorId"].ToString();
                                    CallalorTitMp = WDgetCallalorLbMenu["CallalorMc"].ToString();
                                    CallalorHdhlx = WDgetCallalorLbMenu["CallalorYn"].ToString();
                                    CallalorMbLx = WDgetCallalorLbMenu["CallalorMrYn"].ToString();
                                    Hdonforxtsz.CallalorSz = WDgetCallalorLbMenu["CallalorSz"].ToString();
                                    Str.Append("<tr><td></td>\n");
                                    Str.Append("<td align='center'>" + CallalorTitMp + "</td>\n");
                                    Str.Append("<td align='center'>");
                                    switch (CallalorHdhlx)
                                    {
                                        case "y":
                                            Str.Append("正常");
                                            break;
                                        default:
                                            Str.Append("隐藏");
                                            break;
                                    }
                                    Str.Append("</td>\n");
                                    Str.Append("<td align='center'>");
                                    switch (CallalorMbLx)
                                    {
                                        case "y":
                                            Str.Append("是");
                                            break;
                                        default:
                                            Str.Append("否");
                                            break;
                                    }
                                    Str.Append("</td>\n");
                                    if (Hgethdh._boolDonformemberartic)
                                    {
                                        Str.Append("<td align='center'>" + System.Enum.GetName(typeof(BeltedorMainEnum.ZeroYn), (AldaRaFun.AldaRaGetNum(Hdonforxtsz.CallalorSz))) + "</td>\n");
                                    }
                                    Str.Append("<td height=\"30\" align='center'>\n");
                                    Str.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=add&CallalorId=" + CallalorId + "", "anblue", "auto", ""));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=del&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=upp&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Xqyyw));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=dnn&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Xhyyw));
                                    Str.Append("</td>\n");
                                    Str.Append("</tr>\n");
                                }
                                DgetCallalorLbMenu.Dispose();
                            }
                            Str.Append("</table>\n");
                            break;
                    }
                    break;
                #endregion;
                #region::"会员平台-编辑类型"
                // The third-party login section is built by HdhAdminPub.Hdhhydsfdl, which gets the
                // module key, section key and step.
                case "sfdl":
                    Str.Append(hdhadminpublic.Hdhhydsfdl(CallalorLbkey, donforhuiyuanMclx, CallalorHyMbSj));
                    break;
                #endregion;
                #region::"会员区域-编辑类型"
                // Region section. Regions are grouped under the parent row named by CallalorQylm
                // and keep only a name, visibility and position.
                case "hyqy":
                    CallalorLb = AldaRaData.GetFieldValue("Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + CallalorQylm + "' And CallalorLb=0", "CallalorId");
                    switch (CallalorHyMbSj)
                    {
                        case "addok":
                            HdhAdminMain.AdminIsDemo();
                            websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            CallalorTitMp = AldaRaFun.AldaRaRequest("CallalorMc");
                            websafe.OutFeiFa(CallalorTitMp);
                            CallalorDh = AldaRaFun.AldaRaRequest("CallalorDh");
                            websafe.OutFeiFa(CallalorDh);
                            CallalorHdhwbsz = AldaRaFun.AldaRaRequest("CallalorSz");
                            websafe.OutFeiFa(CallalorHdhwbsz);
                            CallalorHdhlx = AldaRaFun.AldaRaRequest("CallalorYn");
                            CallalorHysql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorLb + "";
                            AldaRaData.GetFieldValue(CallalorHysql, "CallalorDh");
                            #region::"修改资料"
                            if (AldaRaFun.AldaRaGetNum(CallalorId) > 0)
                            {
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId + "") == 0)
                                {
                                    AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where  CallalorId <>" + CallalorId + " And CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorLb + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                // Updating a region also sets CallalorDh to the region group name,
                                // the same value the insert path writes.
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorMc='" + CallalorSqlStr(CallalorTitMp) + "',CallalorYn='" + CallalorSqlStr(CallalorHdhlx) + "',CallalorLb=" + CallalorLb + "  ,CallalorDh='" + CallalorQylm + "' where CallalorId=" + CallalorId + "";
                            }
                            else
                            {
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorLb + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + CallalorSqlStr(CallalorDh) + "' And CallalorLb=" + CallalorLb + "") > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorPl>=0 And CallalorLb=" + CallalorLb + "") > 0)
                                {
                                    CallalorHysql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorPl>=0 And CallalorLb=" + CallalorLb + "  order by CallalorPl Desc";
                                    CallalorWzPl2 = Convert.ToString(AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl")) + 1);
                                }
                                else
                                {
                                    CallalorWzPl2 = "0";
                                }
                                // New regions get the next position in the group and the region
                                // group name as their code.
                                CallalorHysql = "insert into " + AllVar.SjkQz() + "CallalorXtsz(CallalorMc,CallalorYn,CallalorPl,CallalorLb,CallalorDh) values('" + CallalorSqlStr(CallalorTitMp) + "','" + CallalorSqlStr(CallalorHdhlx) + "'," + CallalorWzPl2 + "," + CallalorLb + ",'" + CallalorQylm + "')";
                            }
                            AldaRaData.ExecuteCmd(CallalorHysql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            #endregion;
                            break;
                        case "add":
                            CallalorCopy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCopy")).ToString();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorId);
                            CallalorHdhlx = AldaRaFun.AldaRaRequest("CallalorYn");
                            CallalorHysql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorLb + "";
                            AldaRaData.GetFieldValue(CallalorHysql, "CallalorDh");
                            if (CallalorHdhlx == "0" || CallalorHdhlx == "1")
                            {
                                Str.Append(HdhStruct.FunAnBackHref("新增区域", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&CallalorType=add", "auto"));
                            }
                            Str.Append("<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n");
                            Str.Append("<tr><td width=\"10\"></td><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n");
                            // Region form. Editing needs an existing row, and copying fills only
                            // name and visibility. The hidden CallalorId decides update or insert
                            // when saved.
                            if (AldaRaFun.AldaRaGetNum(CallalorId) > 0)
                            {
                                if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId + "") == 0)
                                {
                                    AldaRaFun.FunHistoryBack("error!");
                                }
                                CallalorHysql = "select CallalorMc,CallalorYn From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorId + "";
                                CallalorTitMp = AldaRaData.GetFieldValue(CallalorHysql, "CallalorMc");
                                CallalorHdhlx = AldaRaData.GetFieldValue(CallalorHysql, "CallalorYn");
                                Str.Append("修改区域");
                            }
                            else
                            {
                                HdhGetSub.SubDoIt(1);
                                CallalorTitMp = "";
                                CallalorDh = "";
                                CallalorHdhwbsz = "0";
                                Str.Append("新增区域");
                                if (CallalorCopy != "0")
                                {
                                    if (AldaRaData.CountCmd("Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorCopy + "") == 0)
                                    {
                                        AldaRaFun.FunHistoryBack("error!");
                                    }
                                    CallalorHysql = "select CallalorMc,CallalorYn From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + CallalorCopy + "";
                                    CallalorTitMp = AldaRaData.GetFieldValue(CallalorHysql, "CallalorMc");
                                    CallalorHdhlx = AldaRaData.GetFieldValue(CallalorHysql, "CallalorYn");
                                }
                            }
                            Str.Append("</b></td></tr>\n");
                            Str.Append("<form action='?admin=ok' method='post'>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>区域名称:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorMc\" value=\"" + CallalorTitMp + "\"></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td><span><b>是否隐藏:</b></span></td>\n");
                            Str.Append("<td align=\"left\">");
                            Str.Append("<select size=\"1\" name=\"CallalorYn\" >");
                            switch ( CallalorHdhlx)
                            {
                                case "y":
                                    Str.Append("<option value=\"y\" selected>正常</option>");
                                    Str.Append("<option value=\"n\">隐藏</option>");
                                    break;
                                default:
                                    Str.Append("<option value=\"y\">正常</option>");
                                    Str.Append("<option value=\"n\" selected>隐藏</option>");
                                    break;
                            }
                            Str.Append("</select><span class=\"ts\">*隐藏后，用户将无选择此区域。</span>");
                            Str.Append("</td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<td></td><td colspan=2><input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"an\"></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<input type='hidden' value='" + CallalorHtml(CallalorLbkey) + "' name='CallalorKenbest' />\n");
                            Str.Append("<input type='hidden' value='" + donforhuiyuanMclx + "' name='CallalorType' />\n");
                            Str.Append("<input type='hidden' value='" + CallalorId + "' name='CallalorId' />\n");
                            Str.Append("<input type='hidden' value='addok' name='DMbSj' />\n");
                            Str.Append("</form>\n");
                            Str.Append("</table>\n");
                            break;
                        case "del":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            CallalorHysql = "delete from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + CallalorId;
                            AldaRaData.ExecuteCmd(CallalorHysql);
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        case "upp":
                            HdhAdminMain.AdminIsDemo();
                            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorId);
                            CallalorHysql = "select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                            if (AldaRaData.CountCmd(CallalorHysql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                            }
                            CallalorHysql = "select CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                            CallalorWzPl = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                            CallalorHysql = "select count(CallalorPl) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorPl<" + CallalorWzPl + "";
                            if (AldaRaData.CountCmd(CallalorHysql) > 0)
                            {
                                CallalorHysql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorPl<" + CallalorWzPl + "  order by CallalorPl Desc";
                                CallalorId2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorId");
                                CallalorWzPl2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl2 + " Where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl + " Where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId2 + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        case "dnn":
                            HdhAdminMain.AdminIsDemo();
                            CallalorWzPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                            websafe.OutFeiFa(CallalorWzPl);
                            CallalorId = CallalorWzPl;
                            CallalorHysql = "select count(CallalorId) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                            if (AldaRaData.CountCmd(CallalorHysql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                            }
                            CallalorHysql = "select CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                            CallalorWzPl = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                            CallalorHysql = "select count(CallalorPl) from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorPl>" + CallalorWzPl + "";
                            if (AldaRaData.CountCmd(CallalorHysql) > 0)
                            {
                                CallalorHysql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + "" + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorLb + " And CallalorPl>" + CallalorWzPl + "  order by CallalorPl Asc";
                                CallalorId2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorId");
                                CallalorWzPl2 = AldaRaData.GetFieldValue(CallalorHysql, "CallalorPl");
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl2 + " Where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorXtsz Set CallalorPl=" + CallalorWzPl + " Where CallalorLb=" + CallalorLb + " And CallalorId=" + CallalorId2 + "";
                                AldaRaData.ExecuteCmd(CallalorHysql);
                            }
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + donforhuiyuanMclx);
                            break;
                        // Region list in position order, with the same edit, delete, up and down
                        // actions as classes, without copy.
                        default:
                            Str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                            Str.Append("<tr class='bjsls'><td width=10></td>\n");
                            Str.Append("<td width=\"220\" align='center'><b class='white'>区域</b></td>\n");
                            Str.Append("<td width=\"60\" align='center'><b class='white'>隐藏</b></td>\n");
                            Str.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                            Str.Append("</tr>\n");
                            CallalorHysql = "select CallalorId,CallalorMc,CallalorYn from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorLb + " Order By CallalorPl Asc";
                            DataTable DgetCallalorQyMenu = AldaRaData.GetDataTable(CallalorHysql);
                            using (DgetCallalorQyMenu)
                            {
                                foreach (System.Data.DataRow WDgetCallalorQyMenu in DgetCallalorQyMenu.Rows)
                                {
                                    CallalorId = WDgetCallalorQyMenu["CallalorId"].ToString();
                                    CallalorTitMp = WDgetCallalorQyMenu["CallalorMc"].ToString();
                                    CallalorHdhlx = WDgetCallalorQyMenu["CallalorYn"].ToString();
                                    Str.Append("<tr><td></td>\n");
                                    Str.Append("<td align='center'>" + CallalorTitMp + "</td>\n");
                                    Str.Append("<td align='center'>");
                                    switch (CallalorHdhlx)
                                    {
                                        case "y":
                                            Str.Append("正常");
                                            break;
                                        default:
                                            Str.Append("隐藏");
                                            break;
                                    }
                                    Str.Append("</td>\n");
                                    Str.Append("<td height=\"30\" align='center'>\n");
                                    Str.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=add&CallalorId=" + CallalorId + "", "anblue", "auto", ""));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=del&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=upp&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Xqyyw));
                                    Str.Append(HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorYn=" + CallalorHdhlx + "&CallalorType=" + donforhuiyuanMclx + "&DMbSj=dnn&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Xhyyw));
                                    Str.Append("</td>\n");
                                    Str.Append("</tr>\n");
                                }
                                DgetCallalorQyMenu.Dispose();
                            }
                            Str.Append("</table>\n");
                            break;
                    }
                    break;
                #endregion;
                #region::"切换用户"
                // Lets the admin act as a member. The member is loaded by CallalorYh, that id and
                // the member's name are stored under the session member keys, and the browser is
                // sent to the member area.
                case "login":
                    callalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
                    FieldHyCallalorHysj Hloginhysj = new FieldHyCallalorHysj();
                    Hloginhysj.setFieldCallalorHysj(callalorYh, "CallalorYh");
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, callalorYh);
                    AldaRaFun.AldaRaSetSesVal(AllVar.MemName, Hloginhysj._CallalorXm);
                    AldaRaFun.AldaRaToDirection("../member/");
                    break;
                #endregion;
                #region::"保存会员"
                case "modi":
                    CallalorEmailRe = "";
                    callalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
                    switch (CallalorHyMbSj)
                    {
                        // Saves the member edit form. Each text field is cut to a maximum length,
                        // for example name 50, postcode 7, address 100. Each is passed through
                        // OutFeiFa before use. Class and level are reduced to numbers.
                        case "modk":
                            HdhAdminMain.AdminIsDemo();
                            Hdonforhysj._CallalorXm = AldaRaFun.AldaRaRequestSubStr("CallalorXm", 50);
                            Hdonforhysj._CallalorXb = AldaRaFun.AldaRaRequestSubStr("CallalorXb", 10);
                            Hdonforhysj._CallalorSj = AldaRaFun.AldaRaRequestSubStr("CallalorSj", 20);
                            Hdonforhysj._CallalorDh = AldaRaFun.AldaRaRequestSubStr("CallalorDh", 20);
                            Hdonforhysj._CallalorGsm = AldaRaFun.AldaRaRequestSubStr("CallalorGsm", 100);
                            Hdonforhysj._CallalorQy = AldaRaFun.AldaRaRequestSubStr("CallalorQy", 20);
                            Hdonforhysj._CallalorLxdz = AldaRaFun.AldaRaRequestSubStr("CallalorLxdz", 100);
                            Hdonforhysj._CallalorYzbm = AldaRaFun.AldaRaRequestSubStr("CallalorYzbm", 7);
                            Hdonforhysj._CallalorSfz = AldaRaFun.AldaRaRequestSubStr("CallalorSfz", 50);
                            Hdonforhysj._CallalorDzyj = AldaRaFun.AldaRaRequestSubStr("CallalorDzyj", 100);
                            Hdonforhysj._CallalorYn = AldaRaFun.AldaRaRequestSubStr("CallalorYn", 1);
                            Hdonforhysj._CallalorHyLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHylb")).ToString();
                            Hdonforhysj._CallalorHyzb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHyzb")).ToString();
                            Hdonforhysj._CallalorMz = AldaRaFun.AldaRaRequestSubStr("CallalorMz", 50);
                            Hdonforhysj._CallalorJgdz = AldaRaFun.AldaRaRequestSubStr("CallalorJgdz", 100);
                            // The username is trimmed and all spaces are removed, so "ab cd "
                            // becomes "abcd".
                            Hdonforhysj._CallalorUser = AldaRaFun.AldaRaRequestSubStr("CallalorUser", 100).Trim().Replace(" ", "");
                            websafe.OutFeiFa(Hdonforhysj._CallalorXm);
                            websafe.OutFeiFa(Hdonforhysj._CallalorXb);
                            websafe.OutFeiFa(Hdonforhysj._CallalorSj);
                            websafe.OutFeiFa(Hdonforhysj._CallalorDh);
                            websafe.OutFeiFa(Hdonforhysj._CallalorGsm);
                            websafe.OutFeiFa(Hdonforhysj._CallalorQy);
                            websafe.OutFeiFa(Hdonforhysj._CallalorLxdz);
                            websafe.OutFeiFa(Hdonforhysj._CallalorYzbm);
                            websafe.OutFeiFa(Hdonforhysj._CallalorSfz);
                            websafe.OutFeiFa(Hdonforhysj._CallalorDzyj);
                            websafe.OutFeiFa(Hdonforhysj._CallalorMz);
                            websafe.OutFeiFa(Hdonforhysj._CallalorJgdz);
                            string HsqlCallalorHy = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorXm='" + CallalorSqlStr(Hdonforhysj._CallalorXm) + "',CallalorXb='" + CallalorSqlStr(Hdonforhysj._CallalorXb) + "',CallalorSj='" + CallalorSqlStr(Hdonforhysj._CallalorSj) + "',CallalorDh='" + CallalorSqlStr(Hdonforhysj._CallalorDh) + "',CallalorGsm='" + CallalorSqlStr(Hdonforhysj._CallalorGsm) + "',CallalorQy='" + CallalorSqlStr(Hdonforhysj._CallalorQy) + "',CallalorLxdz='" + CallalorSqlStr(Hdonforhysj._CallalorLxdz) + "',CallalorYzbm='" + CallalorSqlStr(Hdonforhysj._CallalorYzbm) + "',CallalorSfz='" + CallalorSqlStr(Hdonforhysj._CallalorSfz) + "',CallalorDzyj='" + CallalorSqlStr(Hdonforhysj._CallalorDzyj) + "',CallalorYn='" + CallalorSqlStr(Hdonforhysj._CallalorYn) + "',CallalorMz='" + CallalorSqlStr(Hdonforhysj._CallalorMz) + "',CallalorJgdz='" + CallalorSqlStr(Hdonforhysj._CallalorJgdz) + "',CallalorHylb=" + Hdonforhysj._CallalorHyLb + ",CallalorHyzb=" + Hdonforhysj._CallalorHyzb;
                            // The username changes only if no other member already uses it and it
                            // is longer than 5 characters. "abc12" is left out of the update, and
                            // "abc123" is written. Otherwise the update never touches
                            // CallalorUser.
                            string callalorUserConut = "select count(*) from " + AllVar.SjkQz() + "CallalorHysj where  (CallalorYh<>'" + CallalorSqlStr(callalorYh) + "' and CallalorUser='" + CallalorSqlStr(Hdonforhysj._CallalorUser) + "')";
                            if (AldaRaData.CountCmd(callalorUserConut) == 0 && Hdonforhysj._CallalorUser.Trim().Length > 5)
                            {
                                HsqlCallalorHy = HsqlCallalorHy + " , CallalorUser='" + CallalorSqlStr(Hdonforhysj._CallalorUser) + "' ";
                            }
                            HsqlCallalorHy = HsqlCallalorHy + " Where CallalorYh='" + CallalorSqlStr(callalorYh) + "'";
                            AldaRaData.ExecuteCmd(HsqlCallalorHy);
                            // With the email feature flag on, a status message is built. For each
                            // status value in CallalorHdhlx, text is added only when the submitted
                            // status differs from it, and only then is an email sent with template
                            // 2.
                            if (Hgethdh._boolDonforhdhkqyjgn == true)
                            {
                                CallalorHtmlNa = "";
                                boolCallalorSendEmail = false;
                                CallalorHtmlNa = "<br>帐号：" + Hdonforhysj._CallalorUser + "";
                                switch (CallalorHdhlx)
                                {
                                    case "s":
                                        if (Hdonforhysj._CallalorYn != "s")
                                        {
                                            CallalorHtmlNa = CallalorHtmlNa + " 被锁定，请修改后提交";
                                            boolCallalorSendEmail = true;
                                        }
                                        break;
                                    case "d":
                                        if (Hdonforhysj._CallalorYn != "d")
                                        {
                                            CallalorHtmlNa = CallalorHtmlNa + " 被打回，请修改后提交";
                                            boolCallalorSendEmail = true;
                                        }
                                        break;
                                    case "n":
                                        if (Hdonforhysj._CallalorYn != "n")
                                        {
                                            CallalorHtmlNa = CallalorHtmlNa + " 变更为“待审核”状态，请修改后提交";
                                            boolCallalorSendEmail = true;
                                        }
                                        break;
                                    case "y":
                                        if (Hdonforhysj._CallalorYn != "y")
                                        {
                                            CallalorHtmlNa = CallalorHtmlNa + " 审核通过";
                                            boolCallalorSendEmail = true;
                                        }
                                        break;
                                }
                                CallalorHtmlNa = CallalorHtmlNa + " <br>";
                                if (boolCallalorSendEmail == true)
                                {
                                    CallalorEmailRe = BeltedorEmailMb.BeltedorEmailSend(Hdonforhysj._CallalorYh, "0", 2, CallalorHtmlNa, "0");
                                }
                            }
                            // The success message returns to the bare AdminHref, which is the
                            // member list.
                            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                            break;
                        // Member edit form, pre-filled from the member found by CallalorYh.
                        // Posting it sends DMbSj=modk with the same CallalorYh, which runs the
                        // save step above.
                        default:
                            Hdonforhysj.setFieldCallalorHysj(callalorYh, "CallalorYh");
                            Str.Append("<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n");
                            Str.Append("<tr><td width=\"10\"></td><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n");
                            Str.Append("会员信息维护</b></td></tr>\n");
                            Str.Append("<form action='?admin=ok' method='post'>\n");
                            #region::"会员内容"
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>用户名:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorUser\" value=\"" + CallalorHtml(Hdonforhysj._CallalorUser) + "\" ></td>\n");
                            Str.Append("</tr>\n");
                            // Class radios appear only when the class group has rows. If the
                            // member has no class (0), the first option is adopted and checked, so
                            // the required radio group always starts with a choice. With no rows,
                            // a hidden 0 is posted.
                            CallalorHysql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorHylbId;
                            if (AldaRaData.CountCmd(CallalorHysql) > 0)
                            {
                                Str.Append("<tr>\n");
                                Str.Append("<td></td><td width=\"100\"><span><b>会员类型:</b></span></td>\n");
                                Str.Append("<td align=\"left\">");
                                CallalorHysql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorHylbId;
                                DataTable DgCallalorHysql = AldaRaData.GetDataTable(CallalorHysql);
                                using (DgCallalorHysql)
                                {
                                    foreach (System.Data.DataRow WDrCallalorHysql in DgCallalorHysql.Rows)
                                    {
                                        CallalorOptId = WDrCallalorHysql[0].ToString();
                                        CallalorHylbmc = WDrCallalorHysql[1].ToString();
                                        if (AldaRaFun.AldaRaGetNum(Hdonforhysj._CallalorHyLb) == 0)
                                        {
                                            Hdonforhysj._CallalorHyLb = CallalorOptId;
                                        }
                                        if (CallalorOptId == Hdonforhysj._CallalorHyLb)
                                        {
                                            Str.Append("<label for=\"Hylb" + CallalorOptId + "\"><input type=\"radio\" id=\"Hylb" + CallalorOptId + "\"  value=\"" + CallalorOptId + "\"' checked required name=\"CallalorHylb\" >" + CallalorHylbmc + "</Label>&nbsp;&nbsp;");
                                        }
                                        else
                                        {
                                            Str.Append("<label for=\"Hylb" + CallalorOptId + "\"><input type=\"radio\" id=\"Hylb" + CallalorOptId + "\"  value=\"" + CallalorOptId + "\"' required name=\"CallalorHylb\" >" + CallalorHylbmc + "</Label>&nbsp;&nbsp;");
                                        }
                                    }
                                }
                                Str.Append("<span class=\"ts\"></span></td>\n");
                                Str.Append("</tr>\n");
                            }
                            else
                            {
                                Str.Append("<input type=\"hidden\" name=\"CallalorHylb\" value=\"0\">\n");
                            }
                            // Level radios use the level value CallalorDjz as their value,
                            // matching how members store their level. A member at 0 gets the first
                            // level preselected, in the same way as classes.
                            CallalorHysql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorHyzbId;
                            if (AldaRaData.CountCmd(CallalorHysql) > 0)
                            {
                                Str.Append("<tr>\n");
                                Str.Append("<td></td><td width=\"100\"><span><b>会员级别:</b></span></td>\n");
                                Str.Append("<td align=\"left\">");
                                CallalorHysql = "select CallalorDjz,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorLb=" + CallalorHyzbId;
                                DataTable DgCallalorHysqlzb = AldaRaData.GetDataTable(CallalorHysql);
                                using (DgCallalorHysqlzb)
                                {
                                    foreach (System.Data.DataRow WDrCallalorHysqlzb in DgCallalorHysqlzb.Rows)
                                    {
                                        CallalorOptId = WDrCallalorHysqlzb[0].ToString();
                                        CallalorHylbmc = WDrCallalorHysqlzb[1].ToString();
                                        if (AldaRaFun.AldaRaGetNum(Hdonforhysj._CallalorHyzb) == 0)
                                        {
                                            Hdonforhysj._CallalorHyzb = CallalorOptId;
                                        }
                                        if (CallalorOptId == Hdonforhysj._CallalorHyzb)
                                        {
                                            Str.Append("<label for=\"Hylb" + CallalorOptId + "\"><input type=\"radio\" id=\"Hyzb" + CallalorOptId + "\"  value=\"" + CallalorOptId + "\"' checked required name=\"CallalorHyzb\" >" + CallalorHylbmc + "</Label>&nbsp;&nbsp;");
                                        }
                                        else
                                        {
                                            Str.Append("<label for=\"Hylb" + CallalorOptId + "\"><input type=\"radio\" id=\"Hyzb" + CallalorOptId + "\"  value=\"" + CallalorOptId + "\"' required name=\"CallalorHyzb\" >" + CallalorHylbmc + "</Label>&nbsp;&nbsp;");
                                        }
                                    }
                                }
                                Str.Append("<span class=\"ts\"></span></td>\n");
                                Str.Append("</tr>\n");
                            }
                            else
                            {
                                Str.Append("<input type=\"hidden\" name=\"CallalorHyzb\" value=\"0\">\n");
                            }
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>姓名:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorXm\" value=\"" + CallalorHtml(Hdonforhysj._CallalorXm) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>性别:</b></span></td>\n");
                            Str.Append("<td align=\"left\">");
                            // Gender is stored as y, n or another value. Any other value,
                            // including empty, preselects the third (private) option.
                            switch (Hdonforhysj._CallalorXb)
                            {
                                case "y":
                                    Str.Append("<div><input type=\"radio\" name=\"CallalorXb\" value=\"y\" checked >男<input type=\"radio\" name=\"CallalorXb\" value=\"n\" >女<input type=\"radio\" name=\"CallalorXb\" value=\"m\" >保密<div>\n");
                                    break;
                                case "n":
                                    Str.Append("<div><input type=\"radio\" name=\"CallalorXb\" value=\"y\" >男<input type=\"radio\" name=\"CallalorXb\" value=\"n\" checked >女<input type=\"radio\" name=\"CallalorXb\" value=\"m\" >保密<div>\n");
                                    break;
                                default:
                                    Str.Append("<div><input type=\"radio\" name=\"CallalorXb\" value=\"y\" >男<input type=\"radio\" name=\"CallalorXb\" value=\"n\" >女<input type=\"radio\" name=\"CallalorXb\" value=\"m\"  checked>保密<div>\n");
                                    break;
                            }
                            Str.Append("<span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>手机号码:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorSj\" value=\"" + CallalorHtml(Hdonforhysj._CallalorSj) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>电话:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorDh\" value=\"" + CallalorHtml(Hdonforhysj._CallalorDh) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>民族:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorMz\" value=\"" + CallalorHtml(Hdonforhysj._CallalorMz) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>籍贯地址:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorJgdz\" value=\"" + CallalorHtml(Hdonforhysj._CallalorJgdz) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>公司名称:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorGsm\" value=\"" + CallalorHtml(Hdonforhysj._CallalorGsm) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            // The region select lists only visible regions in position order. Each
                            // option value is the region row id, compared as text with the
                            // member's stored region. With no visible regions, the current value
                            // is kept in a hidden field.
                            CallalorHysql = "select CallalorMc,CallalorId from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + HdhDataGet.GetCallalorSetId(AllVar.HdhMemberQyMc) + " And CallalorYn='y' Order By CallalorPl Asc";
                            DataTable DgetCallalorQylx = AldaRaData.GetDataTable(CallalorHysql);
                            using (DgetCallalorQylx)
                            {
                                if (DgetCallalorQylx.Rows.Count > 0)
                                {
                                    Str.Append("<tr>\n");
                                    Str.Append("<td></td><td width=\"100\"><span><b>地区:</b></span></td>\n<td align=\"left\">");
                                    Str.Append("<select name=\"CallalorQy\" size=\"1\">\n");
                                    foreach (System.Data.DataRow RdrQy in DgetCallalorQylx.Rows)
                                    {
                                        CallalorHylbmc = RdrQy["CallalorMc"].ToString();
                                        CallalorOptId = RdrQy[1].ToString();
                                        if (Hdonforhysj._CallalorQy == CallalorOptId)
                                        {
                                            Str.Append("<option value=\"" + CallalorOptId + "\" selected>" + CallalorHylbmc + "</option>");
                                        }
                                        else
                                        {
                                            Str.Append("<option value=\"" + CallalorOptId + "\">" + CallalorHylbmc + "</option>");
                                        }
                                    }
                                    DgetCallalorQylx.Dispose();
                                    Str.Append("</select>");
                                    Str.Append("<span class=\"ts\"></span></td>\n");
                                    Str.Append("</tr>\n");
                                }
                                else
                                {
                                    Str.Append(HdhStruct.BtnSubHide("CallalorQy", Hdonforhysj._CallalorQy));
                                }
                            }
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>地址:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorLxdz\" value=\"" + CallalorHtml(Hdonforhysj._CallalorLxdz) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>邮政编码:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorYzbm\" value=\"" + CallalorHtml(Hdonforhysj._CallalorYzbm) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>身份证:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorSfz\" value=\"" + CallalorHtml(Hdonforhysj._CallalorSfz) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>Email:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><input type=\"text\" name=\"CallalorDzyj\" value=\"" + CallalorHtml(Hdonforhysj._CallalorDzyj) + "\"><span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            Str.Append("<tr >\n");
                            Str.Append("<td></td><td width=\"100\"><span><b>会员状态:</b></span></td>\n");
                            Str.Append("<td align=\"left\"><div align=\"left\">");
                            // Status radios for y, n, d and s. An unknown stored status leaves
                            // none checked.
                            switch (Hdonforhysj._CallalorYn)
                            {
                                case "y":
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"y\" checked />正常\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"n\" />待审\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"d\" />打回\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"s\" />锁定\n");
                                    break;
                                case "n":
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"y\" />正常\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"n\" checked />待审\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"d\" />打回\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"s\" />锁定\n");
                                    break;
                                case "d":
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"y\" />正常\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"n\" />待审\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"d\" checked />打回\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"s\" />锁定\n");
                                    break;
                                case "s":
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"y\" />正常\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"n\" />待审\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"d\" />打回\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"s\" checked />锁定\n");
                                    break;
                                default:
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"y\" />正常\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"n\" />待审\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"d\" />打回\n");
                                    Str.Append("<input type=\"radio\" name=\"CallalorYn\" value=\"s\" />锁定\n");
                                    break;
                            }
                            Str.Append("<div>\n<span class=\"ts\"></span></td>\n");
                            Str.Append("</tr>\n");
                            #endregion;
                            Str.Append("<tr>\n");
                            Str.Append("<td></td><td colspan=2 align=\"left\"><input type=\"submit\" value=\"" + BeltedorSetAn.An_Tj + "\" class=\"antjk\"></td>\n");
                            Str.Append("</tr>\n");
                            // Hidden routing fields: module key, section key, the member id
                            // CallalorYh (HTML-encoded) and step modk.
                            Str.Append("<input type='hidden' value='" + CallalorHtml(CallalorLbkey) + "' name='CallalorKenbest' />\n");
                            Str.Append("<input type='hidden' value='" + donforhuiyuanMclx + "' name='CallalorType' />\n");
                            Str.Append("<input type='hidden' value='" + CallalorHtml(callalorYh) + "' name='CallalorYh' />\n");
                            Str.Append("<input type='hidden' value='modk' name='DMbSj' />\n");
                            Str.Append("</form>\n");
                            Str.Append("</table>\n");
                            break;
                    }
                    break;
                #endregion;
                #region::"批量操作"
                // Handles the batch form at the foot of the member list. CallalorCount gives how
                // many checkbox indexes exist, and DoChoice selects mass email, delete or status
                // change.
                case "donfordoallchoice":
                    HdhAdminMain.AdminIsDemo();
                    CallalorCount = AldaRaFun.AldaRaRequest("CallalorCount");
                    DoChoice = AldaRaFun.AldaRaRequest("DoChoice");
                    switch (DoChoice)
                    {
                        case "sendemail":
                            CallalorEmail = "";
                            CallalorSendRe = "";
                            // Reads CallalorDoRecord1..N. A number of 0 is skipped, which is what
                            // the code expects for a box that was not ticked.
                            for (recordIndex = 1; recordIndex <= AldaRaFun.AldaRaGetNum(CallalorCount); recordIndex++)
                            {
                                CallalorRecordId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + recordIndex)).ToString();
                                if (CallalorRecordId != "0")
                                {
                                    CallalorHysql = "select CallalorDzyj from " + AllVar.SjkQz() + "CallalorHysj where CallalorId=" + CallalorRecordId;
                                    CallalorEmail = AldaRaData.GetFieldValue(CallalorHysql, "CallalorDzyj").Trim();
                                    if (CallalorEmail.Trim().IndexOf("@") > 3)
                                    {
                                        CallalorSendRe = CallalorSendRe + BeltedorEmailMb.BeltedorEmailSend(CallalorEmail, "1", 3, "", "0");
                                        System.Threading.Thread.Sleep(200);
                                    }
                                }
                            }
                            // The collected send results are shown through FunHistoryBack once the
                            // loop ends.
                            AldaRaFun.FunHistoryBack(CallalorSendRe);
                            break;
                        // Deletes each ticked member row by id.
                        case "delerecord":
                            for (recordIndex = 1; recordIndex <= AldaRaFun.AldaRaGetNum(CallalorCount); recordIndex++)
                            {
                                CallalorRecordId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + recordIndex)).ToString();
                                if (CallalorRecordId != "0")
                                {
                                    CallalorHysql = "delete from " + AllVar.SjkQz() + "CallalorHysj where CallalorId=" + CallalorRecordId;
                                    AldaRaData.ExecuteCmd(CallalorHysql);
                                }
                            }
                            break;
                        // Sets every listed index's status to the value chosen in
                        // CallalorMoveToInput. The select offers 0, y, n, d and s, and the value
                        // is quoted through CallalorSqlStr.
                        case "moveto":
                            CallalorMoveTo = AldaRaFun.AldaRaRequest("CallalorMoveToInput");
                            for (recordIndex = 1; recordIndex <= AldaRaFun.AldaRaGetNum(CallalorCount); recordIndex++)
                            {
                                CallalorRecordId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + recordIndex)).ToString();
                                CallalorHysql = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorYn='" + CallalorSqlStr(CallalorMoveTo) + "' where CallalorId=" + CallalorRecordId;
                                AldaRaData.ExecuteCmd(CallalorHysql);
                            }
                            break;
                        default:
                            // An unknown DoChoice reports the choose-an-option message and returns
                            // to the list.
                            AldaRaFun.FunTsxx("操作错误，请选择要操作的选项！", AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                            break;
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    break;
                #endregion;
                #region::"删除会员"
                // Deletes one member row by numeric id and returns to the list.
                case "scwz":
                    HdhAdminMain.AdminIsDemo();
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    CallalorHysql = "delete from " + AllVar.SjkQz() + "CallalorHysj where CallalorId=" + CallalorId + "";
                    AldaRaData.ExecuteCmd(CallalorHysql);
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    break;
                #endregion;
                #region::"密码置初"
                // Resets a member's password. The member is loaded first so the username can go
                // into the mail. The password is a random 6-character value from
                // AldaRaGetRandomNum(6, "1"), and its MD5 is what the table stores.
                case "mmzc":
                    HdhAdminMain.AdminIsDemo();
                    callalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
                    Hdonforhysj.setFieldCallalorHysj(callalorYh, "CallalorYh");
                    websafe.OutFeiFa(callalorYh);
                    CallalorTitMp = AldaRaFun.AldaRaGetRandomNum(6, "1");
                    Hdonforhysj._CallalorMm = AldaRaFun.AldaRaGetMd5(CallalorTitMp);
                    CallalorHysql = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorMm='" + Hdonforhysj._CallalorMm + "'  where CallalorYh='" + CallalorSqlStr(callalorYh) + "'";
                    AldaRaData.ExecuteCmd(CallalorHysql);
                    // Emails the plain new password with template 5, then ends output through
                    // AldaRaOver with the send result followed by "=Ok".
                    AldaRaFun.AldaRaOver(BeltedorEmailMb.BeltedorEmailSend(callalorYh, "0", 5, "<br><b>帐号：</b>" + Hdonforhysj._CallalorUser + "<br><b>新密码：<b/>" + CallalorTitMp + "", "1") + "=Ok");
                    break;
                #endregion;
                #region::"会员头像"
                // Reviews an uploaded avatar. CallalorTp carries a "|n" marker while pending, and
                // the list shows approve and delete buttons only while that marker is present.
                case "head":
                    HdhAdminMain.AdminIsDemo();
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    if (CallalorId == "0")
                    {
                        AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                    }
                    if (AldaRaData.CountCmd("select count(CallalorTp) from " + AllVar.SjkQz() + "CallalorHysj where CallalorId=" + CallalorId + "") == 0)
                    {
                        AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                    }
                    CallalorHysql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorHysj where CallalorId=" + CallalorId + "";
                    CallalorWzUrl = AldaRaData.GetFieldValue(CallalorHysql, "CallalorTp");
                    // The marker is removed before either step, so approving ("ok") just saves the
                    // stored path without "|n".
                    CallalorWzUrl = CallalorWzUrl.Replace("|n", "");
                    switch (CallalorHyMbSj)
                    {
                        case "ok":
                            break;
                        // Deleting removes the file under the upload folder prefix UpWj_Djml and
                        // stores "n" as the avatar value. An unknown step goes back with an error
                        // before any update is built.
                        case "sc":
                            CallalorWzUrl = BeltedorUpWj.UpWj_Djml + CallalorWzUrl;
                            HdhGetSub.DoDeleteFile(CallalorWzUrl);
                            CallalorWzUrl = "n";
                            break;
                        default:
                            AldaRaFun.FunHistoryBack(Hallcw.Error_Czcw);
                            break;
                    }
                    CallalorHysql = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorTp='" + CallalorSqlStr(CallalorWzUrl) + "'  where CallalorId=" + CallalorId + "";
                    AldaRaData.ExecuteCmd(CallalorHysql);
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    break;
                #endregion;
                #region::"捐款明细"
                // Donation details for one member. The date range defaults to the last 20 days up
                // to today. Valid dates are normalised to yyyy-MM-dd so they can be compared
                // inside quoted SQL literals.
                case "zkmx":
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    CallalorDMs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs")).ToString();
                    CallalorProgrum = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=" + CallalorLbkey + "&CallalorId=" + CallalorId + "";
                    CallalorStrTime = AldaRaFun.AldaRaRequest("StrTime");
                    CallalorEndTime = AldaRaFun.AldaRaRequest("EndTime");
                    CallalorZkr = AldaRaFun.AldaRaRequest("Zkr");
                    donforhyzkcmd = "0";
                    callalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
                    if (AldaRaFun.AldaRaIsDate(CallalorStrTime) == false || string.IsNullOrEmpty(CallalorStrTime) == true)
                    {
                        CallalorStrTime = System.DateTime.Now.AddDays(-20).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        CallalorStrTime = Convert.ToDateTime(CallalorStrTime).ToString("yyyy-MM-dd");
                    }
                    if (AldaRaFun.AldaRaIsDate(CallalorEndTime) == false || string.IsNullOrEmpty(CallalorStrTime) == true)
                    {
                        CallalorEndTime = System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        CallalorEndTime = Convert.ToDateTime(CallalorEndTime).ToString("yyyy-MM-dd");
                    }
                    Str.Append("<table border=0 width=100%><tr><td><form action='?action=ok' method='post'><div>");
                    Str.Append("<b>开始日期：</b><input type='date' name=StrTime value='" + CallalorStrTime + "'> <b>结束日期：</b><input type='date' name=EndTime value='" + CallalorEndTime + "'>");
                    Str.Append("<input type='submit' value='搜索'>");
                    Str.Append("<input type='hidden' name=CallalorType value='" + CallalorHtml(donforhuiyuanMclx) + "'>");
                    Str.Append("<input type='hidden' name=CallalorKenbest value='" + CallalorHtml(CallalorLbkey) + "'>");
                    Str.Append("<input type='hidden' name=CallalorYh value='" + CallalorHtml(callalorYh) + "'>");
                    Str.Append("<input type='hidden' name=Ss value='ok'>");
                    Str.Append("<input type='hidden' name=DMs value='" + CallalorDMs + "'>");
                    Str.Append("</div></form>");
                    // Status tabs for donations: 1 pending payment, 5 completed, 6 aborted. The
                    // tab matching DMs is drawn red, and 0 shows all statuses.
                    switch (CallalorDMs)
                    {
                        case "6":
                            Str.Append(HdhStruct.FunAnBackHref("待支付捐款", CallalorProgrum + "&DMs=1", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("已完成捐款", CallalorProgrum + "&DMs=5", "auto"));
                            Str.Append(HdhStruct.FunAnBackHrefCss("异常终止捐款", CallalorProgrum + "&DMs=6", "an_red", "auto", ""));
                            break;
                        case "5":
                            Str.Append(HdhStruct.FunAnBackHref("待支付捐款", CallalorProgrum + "&DMs=1", "auto"));
                            Str.Append(HdhStruct.FunAnBackHrefCss("已完成捐款", CallalorProgrum + "&DMs=5", "an_red", "auto", ""));
                            Str.Append(HdhStruct.FunAnBackHref("异常终止捐款", CallalorProgrum + "&DMs=6", "auto"));
                            break;
                        case "1":
                            Str.Append(HdhStruct.FunAnBackHrefCss("待支付捐款", CallalorProgrum + "&DMs=1", "an_red", "auto", ""));
                            Str.Append(HdhStruct.FunAnBackHref("已完成捐款", CallalorProgrum + "&DMs=5", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("异常终止捐款", CallalorProgrum + "&DMs=6", "auto"));
                            break;
                        default:
                            Str.Append(HdhStruct.FunAnBackHref("待支付捐款", CallalorProgrum + "&DMs=1", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("已完成捐款", CallalorProgrum + "&DMs=5", "auto"));
                            Str.Append(HdhStruct.FunAnBackHref("异常终止捐款", CallalorProgrum + "&DMs=6", "auto"));
                            break;
                    }
                    Str.Append("<br><table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>\n");
                    Str.Append("<tbody><tr class='bjsls'><td width='10'></td>\n");
                    Str.Append("<td width='260' align='center'><b class='white'>捐款订单</b></td>\n");
                    Str.Append("<td width='100' align='center'><b class='white'>  受捐人</b></td>\n");
                    Str.Append("<td width='100' align='center'><b class='white'>联系电话</b></td>\n");
                    Str.Append("<td width='120' align='center'><b class='white'>捐款时间</b></td>\n");
                    Str.Append("<td width='120' align='center'><b class='white'>捐款金额</b></td>\n");
                    Str.Append("<td height='30' align='center'><b class='white'>捐款年限</b></td>\n");
                    Str.Append("</tr>\n");
                    // Selects orders of type 2 placed by the member with this CallalorYh. A
                    // non-zero DMs adds a CallalorDdzt filter.
                    CallalorPxZbbd = " where CallalorDdlx=2 and CallalorUid in (select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + CallalorSqlStr(callalorYh) + "')";
                    if (CallalorDMs != "0")
                    {
                        CallalorPxZbbd = CallalorPxZbbd + " and CallalorDdzt=" + CallalorDMs + "";
                    }
                    // Date and donor filters apply only after the search form is submitted, which
                    // posts Ss=ok. Both date bounds are strict comparisons. The donor filter
                    // matches member ids containing the Zkr text.
                    if (AldaRaFun.AldaRaRequest("Ss") == "ok")
                    {
                        CallalorPxZbbd = CallalorPxZbbd + " and (CallalorXdsj>'" + CallalorStrTime + "' and CallalorXdsj<'" + CallalorEndTime + "')";
                        if (CallalorZkr.Length > 0)
                        {
                            CallalorPxZbbd = CallalorPxZbbd + " And CallalorUid in (select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh like '%" + CallalorSqlStr(CallalorZkr) + "%')";
                        }
                    }
                    // Sums the matching amounts with isnull so an empty result reads 0 instead of
                    // null. The sum is printed under the table.
                    CallalorHysql = "select isnull(sum(CallalorDdje),0) from " + AllVar.SjkQz() + "CallalorDdgl " + CallalorPxZbbd;
                    donforhyzkcmd = AldaRaData.SumCmd(CallalorHysql);
                    // Joins each order to the CallalorWzLr row whose CallalorId equals the order's
                    // CallalorZkid, to show the recipient's name and phone. The same filter text
                    // is appended, so the sum and the rows cover the same orders.
                    CallalorHysql = "select CallalorDdh,CallalorYh,CallalorXdSj,a.CallalorStr,a.CallalorEnd,CallalorDdje,b.CallalorSj,b.CallalorMc from " + AllVar.SjkQz() + "CallalorDdgl a join " + AllVar.SjkQz() + "CallalorWzLr b on CallalorId=CallalorZkid";
                    CallalorHysql += CallalorPxZbbd;
                    DataTable DgetDonforjfxx = AldaRaData.GetDataTable(CallalorHysql);
                    using (DgetDonforjfxx)
                    {
                        foreach (System.Data.DataRow WDrjfxx in DgetDonforjfxx.Rows)
                        {
                            Str.Append("<tr><td></td>\n");
                            Str.Append("<td align='left'>\n" + WDrjfxx["CallalorDdh"] + "</td>\n");
                            Str.Append("<td>\n" + WDrjfxx["CallalorMc"] + "</td>\n");
                            Str.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + WDrjfxx["CallalorSj"] + "</td>\n");
                            Str.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + WDrjfxx["CallalorXdsj"] + "</td>\n");
                            Str.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + WDrjfxx["CallalorDdje"] + "元</td>\n");
                            Str.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + WDrjfxx["CallalorStr"] + "--" + WDrjfxx["CallalorEnd"] + "</td>\n");
                            Str.Append("</tr>\n");
                        }
                    }
                    Str.Append("</tbody></table>\n");
                    Str.Append("<br><b>本次查询涉及捐款金额：" + donforhyzkcmd + "元</td></tr></table>");
                    break;
                #endregion;
                #region::"采集明细"
                // Collection details for one member, paged 20 per page. The page count formula is
                // the same as in the member list.
                case "cjmx":
                    rowpages = 20;
                    pagenow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    if (pagenow == 0)
                    {
                        pagenow = 1;
                    }
                    CallalorHysql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorKhsj" + CallalorPxZbbd + "";
                    recordcount = AldaRaData.CountCmd(CallalorHysql);
                    // With recordcount 45 this gives (44/20)+1 = 3 pages. With 0 records, integer
                    // division of -1 by 20 is 0, so there is 1 page and PageNow is clamped to 1.
                    pagecount = (recordcount - 1) / rowpages + 1;
                    if (pagenow > pagecount)
                    {
                        pagenow = pagecount;
                    }
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    CallalorDMs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs")).ToString();
                    CallalorProgrum = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=" + CallalorLbkey + "&CallalorId=" + CallalorId + "";
                    CallalorStrTime = AldaRaFun.AldaRaRequest("StrTime");
                    CallalorEndTime = AldaRaFun.AldaRaRequest("EndTime");
                    CallalorZkr = AldaRaFun.AldaRaRequest("Zkr");
                    donforhyzkcmd = "0";
                    callalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
                    if (AldaRaFun.AldaRaIsDate(CallalorStrTime) == false || string.IsNullOrEmpty(CallalorStrTime) == true)
                    {
                        CallalorStrTime = System.DateTime.Now.AddDays(-20).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        CallalorStrTime = Convert.ToDateTime(CallalorStrTime).ToString("yyyy-MM-dd");
                    }
                    if (AldaRaFun.AldaRaIsDate(CallalorEndTime) == false || string.IsNullOrEmpty(CallalorStrTime) == true)
                    {
                        CallalorEndTime = System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        CallalorEndTime = Convert.ToDateTime(CallalorEndTime).ToString("yyyy-MM-dd");
                    }
                    Str.Append("<table border=0 width=100%><tr><td style='text-align:left;'>");
                    Str.Append("<form action='?action=ok' method='post'><div>");
                    Str.Append("<b>开始日期：</b><input type='date' name=StrTime value='" + CallalorStrTime + "'> <b>结束日期：</b><input type='date' name=EndTime value='" + CallalorEndTime + "'>");
                    Str.Append("<input type='submit' value='搜索'>");
                    Str.Append("<input type='hidden' name=CallalorType value='" + CallalorHtml(donforhuiyuanMclx) + "'>");
                    Str.Append("<input type='hidden' name=CallalorKenbest value='" + CallalorHtml(CallalorLbkey) + "'>");
                    Str.Append("<input type='hidden' name=CallalorYh value='" + CallalorHtml(callalorYh) + "'>");
                    Str.Append("<input type='hidden' name=Ss value='ok'>");
                    Str.Append("<input type='hidden' name=DMs value='" + CallalorDMs + "'>");
                    Str.Append("</div></form>");
                    Str.Append("<br><table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>\n");
                    Str.Append("<tbody><tr class='bjsls'><td width='10'></td>\n");
                    Str.Append("<td width='260' align='center'><b class='white'>所属设备</b></td>\n");
                    Str.Append("<td width='100' align='center'><b class='white'>采集时间</b></td>\n");
                    Str.Append("<td width='100' align='center'><b class='white'>积分状态</b></td>\n");
                    Str.Append("<td width='120' align='center'><b class='white'>处理状态</b></td>\n");
                    Str.Append("<td width='120' align='center'><b class='white'>处理人</b></td>\n");
                    Str.Append("<td height='30' align='center'><b class='white'>处理时间</b></td>\n");
                    Str.Append("</tr>\n");
                    // Rows are limited to this member's CallalorYh. The date range is added only
                    // after a search post.
                    CallalorPxZbbd = " where a.CallalorYh='" + CallalorSqlStr(callalorYh) + "'";
                    if (AldaRaFun.AldaRaRequest("Ss") == "ok")
                    {
                        CallalorPxZbbd = CallalorPxZbbd + " and (a.CallalorSj>'" + CallalorStrTime + "' and a.CallalorSj<'" + CallalorEndTime + "')";
                    }
                    // The first page takes the top 20 rows. Later pages skip the first (page-1)×20
                    // ids through a NOT IN subquery; page 3 skips 40. The joins add the member
                    // name and the device name matched by device code.
                    if (pagenow < 2)
                    {
                        CallalorHysql = @"
                        select top " + rowpages + @"  a.CallalorId,a.CallalorBm,a.CallalorSj,a.CallalorZj,a.CallalorFs,a.CallalorCl,a.CallalorClsj,a.CallalorClr,a.CallalorYh,b.CallalorXm,c.CallalorMc from " + AllVar.SjkQz() + "CallalorSbCj a \r\n                        left join " + AllVar.SjkQz() + @"CallalorHysj b on a.CallalorYh=b.CallalorYh
                        left join " + AllVar.SjkQz() + @"CallalorSbgl c on a.CallalorBm=c.CallalorBh
                        " + CallalorPxZbbd + " order by  a.CallalorId Desc";
                    }
                    else
                    {
                        CallalorHysql = @"
                        select top " + rowpages + @"  a.CallalorId,a.CallalorBm,a.CallalorSj,a.CallalorZj,a.CallalorFs,a.CallalorCl,a.CallalorClsj,a.CallalorClr,a.CallalorYh,b.CallalorXm,c.CallalorMc from " + AllVar.SjkQz() + "CallalorSbCj a \r\n                        left join " + AllVar.SjkQz() + @"CallalorHysj b on a.CallalorYh=b.CallalorYh
                        left join " + AllVar.SjkQz() + @"CallalorSbgl c on a.CallalorBm=c.CallalorBh
                        " + CallalorPxZbbd + " And CallalorId Not In(select top " + ((pagenow - 1) * rowpages) + " CallalorId from " + AllVar.SjkQz() + "CallalorSbCj " + CallalorPxZbbd + " order by  CallalorId Asc) order by  a.CallalorId Asc";
                    }
                    DataTable DgetDonforxxmc = AldaRaData.GetDataTable(CallalorHysql);
                    using (DgetDonforxxmc)
                    {
                        foreach (System.Data.DataRow WDrxxmc in DgetDonforxxmc.Rows)
                        {
                            Str.Append("<tr><td></td>\n");
                            Str.Append("<td align='left'>\n" + WDrxxmc["CallalorMc"] + "</td>\n");
                            Str.Append("<td>\n" + WDrxxmc["CallalorSj"] + "</td>\n");
                            Str.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + WDrxxmc["CallalorZj"] + WDrxxmc["CallalorFs"] + "</td>\n");
                            Str.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + WDrxxmc["CallalorCl"] + "</td>\n");
                            Str.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + WDrxxmc["CallalorClr"] + "元</td>\n");
                            Str.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + WDrxxmc["CallalorClsj"] + "</td>\n");
                            Str.Append("</tr>\n");
                        }
                    }
                    Str.Append("</tbody></table>\n");
                    // The pager links start from the session PageHref value.
                    Str.Append(BeltedorGetFun.FunGetPage(recordcount, rowpages, pagenow, AldaRaFun.FunGetSesVal(AllVar.PageHref)));
                    break;
                #endregion;
                #region::"微信二维码"
                // Builds a standalone QR code page for one member. The template text is loaded
                // from the CallalorWzLr rows under the category coded memberhyewmgz, and each
                // [code:...] token is replaced with that member's column value.
                case "ewm":
                    callalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
                    CallalorHysql = "select CallalorLr from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDh='memberhyewmgz')";
                    CallalorEwmText = AldaRaData.GetFieldValue(CallalorHysql, "CallalorLr");
                    // The column order here defines the available tokens. Each name is lower-cased
                    // and "callalor" becomes "donfor", so CallalorDzyj fills [code:donfordzyj].
                    // Only tokens matching this list are replaced, and others stay in the text.
                    CallalorEwmFields = "CallalorYh,CallalorDzyj,CallalorXm,CallalorXb,CallalorSj,CallalorDh,CallalorGsm,CallalorLxdz,CallalorYzbm,CallalorSfz,CallalorCsrq,CallalorMz,CallalorJgdz";
                    CallalorHysql = "select " + CallalorEwmFields + " from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + CallalorSqlStr(callalorYh) + "'";
                    DataTable Dmyewmfile = AldaRaData.GetDataTable(CallalorHysql);
                    using (Dmyewmfile)
                    {
                        foreach (System.Data.DataRow Dr in Dmyewmfile.Rows)
                        {
                            for (CallalorFieldIndex = 0; CallalorFieldIndex < CallalorEwmFields.Split(',').Length; CallalorFieldIndex++)
                            {
                                CallalorEwmText = CallalorEwmText.Replace("[code:" + CallalorEwmFields.Split(',')[CallalorFieldIndex].ToLower().Replace("callalor", "donfor") + "]", Dr[CallalorEwmFields.Split(',')[CallalorFieldIndex]].ToString());
                            }
                        }
                    }
                    CallalorEwmHtml = "";
                    // The text is JavaScript-escaped into a script literal. toUtf8 turns each
                    // UTF-16 code unit into its UTF-8 bytes as single characters before qrcode
                    // encodes them. For example, 中 (0x4E2D) becomes 0xE4 0xB8 0xAD. Code units
                    // from 1 to 0x7F pass through as they are.
                    CallalorEwmHtml = CallalorEwmHtml + @"<script type='text/javascript' src='../js/Code/jquery-1.10.2.min.js'></script>
                    <script type='text/javascript' src='../js/Code/jquery.qrcode.min.js'></script>
                    <script type='text/javascript'>
                    $(function(){
	                    var str = toUtf8('" + HttpUtility.JavaScriptStringEncode(CallalorEwmText) + @"');
	                    $('#code').qrcode(str);
                    })
                    function toUtf8(str) {   
                        var out, i, len, c;   
                        out = '';   
                        len = str.length;   
                        for(i = 0; i < len; i++) {   
    	                    c = str.charCodeAt(i);   
    	                    if ((c >= 0x0001) && (c <= 0x007F)) {   
        	                    out += str.charAt(i);   
    	                    } else if (c > 0x07FF) {   
        	                    out += String.fromCharCode(0xE0 | ((c >> 12) & 0x0F));   
        	                    out += String.fromCharCode(0x80 | ((c >>  6) & 0x3F));   
        	                    out += String.fromCharCode(0x80 | ((c >>  0) & 0x3F));   
    	                    } else {   
        	                    out += String.fromCharCode(0xC0 | ((c >>  6) & 0x1F));   
        	                    out += String.fromCharCode(0x80 | ((c >>  0) & 0x3F));   
    	                    }   
                        }   
                        return out;   
                    }  
                    </script>
                    <div id='code' align='center'></div>
                    ";
                    // The QR page is sent through AldaRaOver instead of being appended to the
                    // menu-wrapped output.
                    AldaRaFun.AldaRaOver(CallalorEwmHtml);
                    break;
                #endregion;
                #region::"会员推送-email"
                // Sends the template 3 email to one member and ends output with the send result
                // followed by "=Ok". Other steps in this section produce no body.
                case "send":
                    switch (CallalorHyMbSj)
                    {
                        case "email":
                            callalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
                            AldaRaFun.AldaRaOver(BeltedorEmailMb.BeltedorEmailSend(callalorYh, "0", 3, "", "0") + "=Ok");
                            break;
                    }
                    break;
                #endregion;
                #region::"迁移稿件"
                // Moves articles between members. When both the source and target member ids are
                // longer than 2 characters, every CallalorWzlr row owned by the source is
                // reassigned to the target and the parent page is reloaded.
                case "qygj":
                    callalorYh = AldaRaFun.AldaRaRequest("CallalorYh").Trim();
                    CallalorXm = AldaRaFun.AldaRaRequest("CallalorXm").Trim();
                    CallalorDzyj = AldaRaFun.AldaRaRequest("CallalorDzyj").Trim();
                    CallalorQyyh = AldaRaFun.AldaRaRequest("Qyyh").Trim();
                    if (CallalorQyyh.Trim().Length > 2 && callalorYh.Trim().Length > 2)
                    {
                        CallalorHysql = "Update " + AllVar.SjkQz() + "CallalorWzlr set CallalorYh='" + CallalorSqlStr(CallalorQyyh) + "' where CallalorYh='" + CallalorSqlStr(callalorYh) + "'";
                        AldaRaData.ExecuteCmd(CallalorHysql);
                        AldaRaFun.HdhReLoadParentPage("迁移成功！");
                        break;
                    }
                    // Without a target, shows a search over other members, up to 20. The keyword
                    // is matched against name, username, member id and email. With no keyword, any
                    // 20 other members are listed.
                    CallalorGjc = AldaRaFun.AldaRaRequest("QygjGjc");
                    Str.Append("<table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>\n");
                    Str.Append("<tbody><tr class='bjsls'><td width='10'></td>\n");
                    Str.Append("<td width='30%' align='center'><b class='white'>当前所迁移的会员是：" + CallalorHtml(CallalorXm) + "【" + CallalorHtml(CallalorDzyj) + "】</b></td>\n");
                    Str.Append("<td height='30' align='center'>");
                    Str.Append(@"
                        <form action='?' method='post'>
                        <b>关键词<input type='text' name='QygjGjc' value='" + CallalorHtml(CallalorGjc) + @"'><input type='submit' value='搜索' class='anoneblue'>
                        <input type='hidden' name='CallalorKenbest' value='" + CallalorHtml(CallalorLbkey) + @"'>
                        <input type='hidden' name='CallalorType' value='" + CallalorHtml(donforhuiyuanMclx) + @"'>
                        <input type='hidden' name='CallalorYh' value='" + CallalorHtml(callalorYh) + @"'>
                        <input type='hidden' name='CallalorXm' value='" + CallalorHtml(CallalorXm) + @"'>
                        <input type='hidden' name='CallalorDzyj' value='" + CallalorHtml(CallalorDzyj) + @"'>
                        </form>
                        ");
                    Str.Append("</td>\n</tr>\n");
                    Str.Append("</table>\n");
                    Str.Append("<br><table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>\n");
                    Str.Append("<tbody><tr class='bjsls'><td width='10'></td>\n");
                    Str.Append("<td width='80' align='center'><b class='white'>姓名</b></td>\n");
                    Str.Append("<td width='90' align='center'><b class='white'>帐号</b></td>\n");
                    Str.Append("<td width='90' align='center'><b class='white'>用户ID</b></td>\n");
                    Str.Append("<td align='center'><b class='white'>电子邮件</b></td>\n");
                    Str.Append("<td width='120' align='center'><b class='white'>请选择</b></td>\n");
                    Str.Append("</tr>\n");
                    if (CallalorGjc.Trim().Length > 0)
                    {
                        CallalorHysql = @"select top 20 CallalorYh,CallalorUser,CallalorDzyj,CallalorXm from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh <>'" + CallalorSqlStr(callalorYh) + @"'
                            and (CallalorXm like '%" + CallalorSqlStr(CallalorGjc) + "%' or CallalorUser like '%" + CallalorSqlStr(CallalorGjc) + "%' or CallalorYh like '%" + CallalorSqlStr(CallalorGjc) + "%' or CallalorDzyj like '%" + CallalorSqlStr(CallalorGjc) + @"%')
                            ";
                    }
                    else
                    {
                        CallalorHysql = @"select top 20 CallalorYh,CallalorUser,CallalorDzyj,CallalorXm from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh <>'" + CallalorSqlStr(callalorYh) + "'";
                    }
                    DataTable Dsworkxxrs = AldaRaData.GetDataTable(CallalorHysql);
                    using (Dsworkxxrs)
                    {
                        foreach (System.Data.DataRow Drdtworkxx in Dsworkxxrs.Rows)
                        {
                            Str.Append("<tbody><tr class='bjsls'><td width='10'></td>\n");
                            Str.Append("<td  align='center'>" + CallalorHtml(Drdtworkxx["CallalorXm"].ToString()) + "</td>\n");
                            Str.Append("<td  align='center'>" + CallalorHtml(Drdtworkxx["CallalorUser"].ToString()) + "</td>\n");
                            Str.Append("<td  align='center'>" + CallalorHtml(Drdtworkxx["CallalorYh"].ToString()) + "</td>\n");
                            Str.Append("<td  align='center'>" + CallalorHtml(Drdtworkxx["CallalorDzyj"].ToString()) + "</td>\n");
                            // Each result links back to this section with Qyyh set to that
                            // member's id, which triggers the move step on the next call. The
                            // confirmation text uses CallalorJsAttr because it sits in a script
                            // string inside an onclick attribute. The link parameters are
                            // URL-encoded first and then HTML-encoded for the href attribute.
                            Str.Append(@"<td  align='center'><a class='anblue' onclick=""checkclick('确定把【" + CallalorJsAttr(CallalorXm) + "(" + CallalorJsAttr(CallalorDzyj) + ")】下的稿件迁移到\\n【" + CallalorJsAttr(Drdtworkxx["CallalorXm"].ToString()) + "(" + CallalorJsAttr(Drdtworkxx["CallalorDzyj"].ToString()) + ")】的名下？');\" href='?CallalorKenbest=" + CallalorHtml(HttpUtility.UrlEncode(CallalorLbkey)) +
                                "&CallalorType=" + CallalorHtml(HttpUtility.UrlEncode(donforhuiyuanMclx)) + "&CallalorYh=" + CallalorHtml(HttpUtility.UrlEncode(callalorYh)) + "&Qyyh=" + CallalorHtml(HttpUtility.UrlEncode(Drdtworkxx["CallalorYh"].ToString())) + "'>迁移到他名下</a></td>\n");
                            Str.Append("</tr>\n");
                        }
                    }
                    Str.Append("</table>\n");
                    break;
                #endregion;
                // Member list with filters, paging and the batch form. It is also what an empty or
                // unknown CallalorType shows.
                default:
                    #region::"会员管理"
                    // The status filter is read again here, cut to one character. An empty value
                    // means no status filter.
                    callalorYhYn = AldaRaFun.AldaRaRequestSubStr("DCsYn", 1);
                    CallalorZdzl = "0";
                    // PageHref starts as the admin address, and the status filter is added to it
                    // so pager links keep that filter.
                    HttpContext.Current.Session[AllVar.PageHref] = AldaRaFun.FunGetSesVal(AllVar.AdminHref);
                    // Counts all collection rows once. The collection-detail button is offered
                    // only when at least one exists, in any member's name.
                    CallalorCjCount = AldaRaData.CountCmd("select count(*) from " + AllVar.SjkQz() + "CallalorSbCj");
                    rowpages = 20;
                    pagenow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    if (pagenow == 0)
                    {
                        pagenow = 1;
                    }
                    #region::"统计条数"
                    // Every list query is limited to members whose CallalorWxUser equals
                    // AllVar.WxUser. Status, keyword, class and level conditions are added to this
                    // same WHERE text.
                    CallalorPxZbbd = AllVar.DVarSpace + "where CallalorWxUser='" + AllVar.WxUser + "'";
                    if (callalorYhYn != "")
                    {
                        CallalorPxZbbd = CallalorPxZbbd + AllVar.DVarSpace + "And CallalorYn='" + CallalorSqlStr(callalorYhYn) + "'";
                        HttpContext.Current.Session[AllVar.PageHref] = HttpContext.Current.Session[AllVar.PageHref] + "&DCsYn=" + HttpUtility.UrlEncode(callalorYhYn);
                    }
                    // The keyword matches email, member id or name, or any member whose card
                    // number in CallalorKhsj contains it.
                    if (!string.IsNullOrEmpty(callalorZbMenu))
                    {
                        CallalorPxZbbd = CallalorPxZbbd + " and (CallalorDzyj like '%" + CallalorSqlStr(callalorZbMenu) + "%' Or CallalorYh like '%" + CallalorSqlStr(callalorZbMenu) + "%' Or CallalorXm like '%" + CallalorSqlStr(callalorZbMenu) + "%'"
                            + " Or CallalorYh in(select CallalorYh from " + AllVar.SjkQz() + "CallalorKhsj where CallalorKh like '%" + CallalorSqlStr(callalorZbMenu) + "%'))";
                    }
                    if (AldaRaFun.AldaRaGetNum(callalorCsLb) > 0)
                    {
                        CallalorPxZbbd = CallalorPxZbbd + " and CallalorHylb=" + callalorCsLb + "";
                    }
                    if (AldaRaFun.AldaRaGetNum(callalorCsZb) > 0)
                    {
                        CallalorPxZbbd = CallalorPxZbbd + " and CallalorHyzb=" + callalorCsZb + "";
                    }
                    // Selected columns. The row loop reads the first 13 by position, in this
                    // order, plus username and article count by name. Reordering or inserting
                    // columns before CallalorHyLbm shifts those positions. The subqueries add card
                    // number, class name and article count per member.
                    CallalorFields = @"CallalorId,CallalorYh,CallalorJcsj,CallalorTp,CallalorHyzb,CallalorDzyj,CallalorZhje,CallalorZhjf,CallalorYn,CallalorXm,CallalorDlsj
                        ,(select CallalorKh from " + AllVar.SjkQz() + @"CallalorKhsj kh where kh.CallalorYh=hy.CallalorYh) as CallalorKh
                        ,(select CallalorMc From " + AllVar.SjkQz() + @"CallalorXtsz Where CallalorId=CallalorHylb) as CallalorHyLbm,CallalorSfz,CallalorUser
                        ,(select count(*) from " + AllVar.SjkQz() + @"CallalorWzlr wz where wz.CallalorYh=hy.CallalorYh) as ArticCounts 
                    ";
                    CallalorHysql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorHysj hy " + CallalorPxZbbd + "";
                    recordcount = AldaRaData.CountCmd(CallalorHysql);
                    // Same page count rule as the collection details: 45 members at 20 per page
                    // gives 3 pages, and none gives 1.
                    pagecount = (recordcount - 1) / rowpages + 1;
                    if (pagenow > pagecount)
                    {
                        pagenow = pagecount;
                    }
                    // The first page is the newest 20 by CallalorJcsj. Later pages drop the ids of
                    // the first (page-1)×20 rows in that same order, so page 2 starts at the 21st
                    // member.
                    if (pagenow < 2)
                    {
                        CallalorHysql = "select top " + rowpages + " " + CallalorFields + " from " + AllVar.SjkQz() + "CallalorHysj hy " + CallalorPxZbbd + " order by  CallalorJcsj Desc";
                    }
                    else
                    {
                        CallalorHysql = "select top " + rowpages + "  " + CallalorFields + "  from " + AllVar.SjkQz() + "CallalorHysj hy " + CallalorPxZbbd + " And CallalorId Not In(select top " + (pagenow - 1) * rowpages + " CallalorId from " + AllVar.SjkQz() + "CallalorHysj " + CallalorPxZbbd + " order by  CallalorJcsj Desc) order by  CallalorJcsj Desc";
                    }
                    #endregion;
                    Str.Append("<br><form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
                    Str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\" style='border:1px solid #eee;'>\n");
                    Str.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
                    Str.Append("<td width=\"40\" align='center'><b class='white'>选择</b></td>\n");
                    Str.Append("<td width=\"240\" align='center'><b class='white'>基本信息</b></td>\n");
                    Str.Append("<td width=\"160\" align='center'><b class='white'>会员状态</b></td>\n");
                    Str.Append("<td width=\"200\" align='center'><b class='white'>帐户信息</b></td>\n");
                    Str.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                    Str.Append("</tr>\n");
                    // The counter starts at zero so checkbox names begin at CallalorDoRecord1,
                    // which is where the batch step's loop starts.
                    pdcsnum = 0;
                    DataTable DgetCallalorMenu = AldaRaData.GetDataTable(CallalorHysql);
                    using (DgetCallalorMenu)
                    {
                        foreach (System.Data.DataRow WDgetCallalorMenu in DgetCallalorMenu.Rows)
                        {
                            pdcsnum = pdcsnum + 1;
                            CallalorId = WDgetCallalorMenu[0].ToString();
                            callalorYh = WDgetCallalorMenu[1].ToString();
                            CallalorTitfg = WDgetCallalorMenu[2].ToString();
                            CallalorWzUrl = WDgetCallalorMenu[3].ToString();
                            CallalorUpHyDj = WDgetCallalorMenu[4].ToString();
                            // The level name is fetched per row by matching the member's stored
                            // level value against CallalorDjz in the level group. A value with no
                            // matching level shows an empty name.
                            CallalorHysql = "select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorHyzbId + " And CallalorDjz=" + CallalorUpHyDj + "";
                            CallalorHylbmc = AldaRaData.GetFieldValue(CallalorHysql, "CallalorMc");
                            CallalorDzyj = WDgetCallalorMenu[5].ToString();
                            CallalorZhje = WDgetCallalorMenu[6].ToString();
                            CallalorZhjf = WDgetCallalorMenu[7].ToString();
                            CallalorHdhlx = WDgetCallalorMenu[8].ToString();
                            CallalorXm = WDgetCallalorMenu[9].ToString();
                            CallalorDlsj = WDgetCallalorMenu[10].ToString();
                            CallalorKh = WDgetCallalorMenu[11].ToString();
                            CallalorHyLbm = WDgetCallalorMenu[12].ToString();
                            CallalorUser = WDgetCallalorMenu["CallalorUser"].ToString();
                            CallalorZdzl = WDgetCallalorMenu["ArticCounts"].ToString();
                            Str.Append("<tr><td width=\"10\"></td>\n");
                            // The checkbox value is the member row id, which the batch delete and
                            // status steps read back by index.
                            Str.Append("<td align='left'><input type=checkbox name='CallalorDoRecord" + pdcsnum.ToString() + "' value='" + CallalorId + "' style='Border:0px;'></td>\n");
                            Str.Append("<td align='left'>邮箱：" + CallalorHtml(CallalorDzyj) + "<br>");
                            Str.Append("<table width=\"100%\" cellpadding=\"2\" >");
                            Str.Append("<tr>");
                            Str.Append("<td width=\"64\" style='border:0px;' valign=\"top\">");
                            // The avatar image is drawn only if the upload prefix plus the stored
                            // path, without the "|n" marker, is longer than 5 characters.
                            // Otherwise, and whenever the image fails to load, the default user
                            // image appears.
                            if (((BeltedorUpWj.UpWj_Djml) + CallalorWzUrl.Replace("|n", "").Trim()).Length > 5)
                            {
                                Str.Append("<img src='" + (BeltedorUpWj.UpWj_Djml) + "" + CallalorHtml(CallalorWzUrl.Replace("|n", "")) + "' width=64 height=64 onerror=\"this.src='../member/images/user.png';\">");
                            }
                            else
                            {
                                Str.Append("<img src='../member/images/user.png' width=64 height=64 >");
                            }
                            // A "|n" marker means the avatar is waiting for review, so approve and
                            // delete buttons pointing at the head section are added under it.
                            if (CallalorWzUrl.IndexOf("|n") >= 0)
                            {
                                Str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Tg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=head&DMbSj=ok&CallalorId=" + CallalorId + "", "", BeltedorSetTs.Tsxx_Qdshtg));
                                Str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=head&DMbSj=sc&CallalorId=" + CallalorId + "", "", BeltedorSetTs.Tsxx_Qdsccjl));
                            }
                            Str.Append("</td>");
                            Str.Append("<td style='border:0px;' valign=\"top\">");
                            Str.Append("帐号：" + CallalorHtml(CallalorUser) + "");
                            if (CallalorXm.Trim().Length > 0)
                            {
                                Str.Append("<br>昵称：" + CallalorHtml(CallalorXm) + "");
                            }
                            Str.Append("<br>注册：" + CallalorHtml(CallalorTitfg) + "");
                            Str.Append("<br>登录：" + CallalorHtml(CallalorDlsj) + "");
                            Str.Append("<br>ID：" + CallalorHtml(callalorYh) + "");
                            Str.Append("</td>");
                            Str.Append("<tr>");
                            Str.Append("</table>");
                            Str.Append("</td>\n");
                            Str.Append("<td style='word-break: break-all; overflow:hidden;text-align:left;'>类别：" + CallalorHtml(CallalorHyLbm) + "<br>级别：" + CallalorHtml(CallalorHylbmc) + "");
                            Str.Append("<br><b>状态：</b>");
                            // Colours the status: blue normal, red pending, orange returned, plain
                            // locked. Any other stored value prints the data-error text.
                            switch (CallalorHdhlx)
                            {
                                case "y":
                                    Str.Append("<span class='blue'>正常</span>");
                                    break;
                                case "n":
                                    Str.Append("<span class='red'>待审</span>");
                                    break;
                                case "d":
                                    Str.Append("<span class='orange'>打回</span>");
                                    break;
                                case "s":
                                    Str.Append("锁定");
                                    break;
                                default:
                                    Str.Append("数据异常");
                                    break;
                            }
                            Str.Append("</td>\n");
                            Str.Append("<td style='word-break: break-all; overflow:hidden;text-align:left;'>");
                            if (Hgethdh._boolDonformemberartic)
                            {
                                // With article features on, shows the member's article count and a
                                // link to their public space.
                                Str.Append("<br><b>发布：</b>" + CallalorZdzl + "<a href='../?get=4&space=" + callalorYh + "' class='red' target='_blank'>查看</a>\n");
                            }
                            if (!string.IsNullOrEmpty(CallalorKh))
                            {
                                Str.Append("<br><b style='color:#f00;'>卡号：" + CallalorHtml(CallalorKh) + "<b>");
                            }
                            if (Hgethdh._boolDonforonlinepay)
                            {
                                Str.Append("<br><b>余额：</b>" + CallalorZhje + "");
                            }
                            Str.Append("<br><b>积分：</b>" + CallalorZhjf + "");
                            Str.Append("</td>\n");
                            Str.Append("<td height=\"30\" align='center'>\n");
                            // The first action's label depends on status (lock, review, restore,
                            // unlock), but every label opens the same edit form, where the status
                            // is changed.
                            switch (CallalorHdhlx)
                            {
                                case "y":
                                    Str.Append(HdhStruct.FunAnBackHrefCss("锁定", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=modi&CallalorYh=" + callalorYh + "", "anblue", "auto", ""));
                                    break;
                                case "n":
                                    Str.Append(HdhStruct.FunAnBackHrefCss("审核", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=modi&CallalorYh=" + callalorYh + "", "anblue", "auto", ""));
                                    break;
                                case "d":
                                    Str.Append(HdhStruct.FunAnBackHrefCss("恢复", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=modi&CallalorYh=" + callalorYh + "", "anblue", "auto", ""));
                                    break;
                                case "s":
                                    Str.Append(HdhStruct.FunAnBackHrefCss("解锁", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=modi&CallalorYh=" + callalorYh + "", "anblue", "auto", ""));
                                    break;
                                default:
                                    Str.Append("数据异常");
                                    break;
                            }
                            // The QR code opens in a popup using the QR section, which skips the
                            // menus and sends its own page.
                            Str.Append("<a class='anoneblue' onclick=\"OpenIframeNo('生成二维码','400','400','hdhadmin.aspx?CallalorKenbest=mem&CallalorType=ewm&CallalorYh=" + callalorYh + "','modelLable')\">二维码</a>");
                            if (Hgethdh._boolDonforhdhkqyjgn)
                            {
                                if (boolHdonforhdhkqyjgn)
                                {
                                    Str.Append("<a class='anoneblue' onclick=\"OpenIframeNo('推送邮件','400','400','hdhadmin.aspx?CallalorKenbest=mem&CallalorType=send&DMbSj=email&CallalorYh=" + callalorYh + "','modelLable')\">推送邮件</a>");
                                }
                            }
                            Str.Append(HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Xg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=modi&CallalorYh=" + callalorYh + "", "anblue", "auto", ""));
                            // The style argument carries an extra target attribute, so the
                            // login-as-member page opens in a new tab.
                            Str.Append(HdhStruct.FunAnBackHrefCss("管理", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=login&CallalorYh=" + callalorYh + "", "anblue\" target=\"_blank", "auto", ""));
                            // The password reset runs in a popup. Its result text with "=Ok" is
                            // what that popup receives.
                            Str.Append("<a class='anoneblue' onclick=\"OpenIframeNo('密码置初','400','400','hdhadmin.aspx?CallalorKenbest=mem&CallalorType=mmzc&CallalorYh=" + callalorYh + "','modelLable')\">密码置初</a>");
                            Str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=scwz&CallalorId=" + CallalorId + "", "anblue", BeltedorSetTs.Tsxx_Qdsccjl));
                            if (Hgethdh._boolDonforhdhzxzkgl)
                            {
                                Str.Append(HdhStruct.FunAnBackHrefCss("捐款明细", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=zkmx&CallalorYh=" + callalorYh + "", "anblue", "auto", ""));
                            }
                            if (CallalorCjCount > 0)
                            {
                                Str.Append(HdhStruct.FunAnBackHrefCss("采集明细", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=cjmx&CallalorYh=" + callalorYh + "", "anblue", "auto", ""));
                            }
                            // The article move popup is offered when article features or the flag
                            // _boolDonforhdhzdshysh is on. Its parameters are URL-encoded and then
                            // passed through CallalorJsAttr because the URL sits inside a script
                            // string in an onclick attribute.
                            if (Hgethdh._boolDonformemberartic || Hgethdh._boolDonforhdhzdshysh)
                            {
                                Str.Append("<a class='anoneblue' onclick=\"OpenIframeNo('迁移稿件','800','400','hdhadmin.aspx?CallalorKenbest=mem&CallalorType=qygj&CallalorYh=" + CallalorJsAttr(HttpUtility.UrlEncode(callalorYh)) + "&CallalorXm=" + CallalorJsAttr(HttpUtility.UrlEncode(CallalorXm)) + "&CallalorDzyj=" + CallalorJsAttr(HttpUtility.UrlEncode(CallalorDzyj)) + "','modelLable')\">迁移稿件</a>");
                            }
                            Str.Append("</td>\n");
                            Str.Append("</tr>\n");
                        }
                        DgetCallalorMenu.Dispose();
                    }
                    Str.Append("</table>\n");
                    Str.Append("<div class='CallalorNoBorder' align='left'>\n");
                    // The select-all, select-none and invert buttons get the row count, so the
                    // script can walk CallalorDoRecord1..N.
                    Str.Append("<input type=button value='全部选中' onClick='CallalorCheckDoAll(" + pdcsnum + ")' class=\"antjk\"><input type=button value='全部不选' onClick='UnCallalorCheckDoAll(" + pdcsnum + ")' class=\"antjk\"><input type=button value='选择转换' onClick='CallalorSwitchAll(" + pdcsnum + ")' class=\"antjk\">\n");
                    // CallalorCount posts the same row count, which bounds the batch step's loop.
                    Str.Append("<input type=hidden name=CallalorCount value='" + pdcsnum + "'><b style='color:#ff0000;'>选择您的操作：</b>\n");
                    // The status change is the preselected batch action. Its select starts at 0,
                    // which the batch step writes as given.
                    Str.Append("<input type=radio name=DoChoice value='moveto' checked style='Border:0px;'><select name=CallalorMoveToInput size=1><Option Value='0'>--请选择--</Option>\n");
                    Str.Append("<option value='y'>正常</option>\n");
                    Str.Append("<option value='n'>待审</option>\n");
                    Str.Append("<option value='d'>打回</option>\n");
                    Str.Append("<option value='s'>锁定</option>\n");
                    Str.Append("</select>\n");
                    Str.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>删除");
                    if (Hgethdh._boolDonforhdhkqyjgn)
                    {
                        if (boolHdonforhdhkqyjgn)
                        {
                            Str.Append("<input type=radio name=DoChoice value='sendemail' style='Border:0px;'>群发邮件");
                        }
                    }
                    // The module key and CallalorType=donfordoallchoice route the submitted batch
                    // form to the batch section on the next call.
                    Str.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorHtml(CallalorLbkey)));
                    Str.Append("<input type=hidden name=CallalorType value='donfordoallchoice'>\n");
                    Str.Append("<input type=submit value='提交' class=\"antjk\" onclick=\"checkclick('确认您的操作，如果是删除记录，将无法恢复！');\">\n");
                    Str.Append("</div>\n");
                    Str.Append("</form>\n");
                    // Pager for the member list. It uses PageHref, which already carries the
                    // status filter.
                    Str.Append(BeltedorGetFun.FunGetPage(recordcount, rowpages, pagenow, AldaRaFun.FunGetSesVal(AllVar.PageHref)));
                    Str.Append("<div id=\"modelLable\"></div>");
                    #endregion;
                    break;
            }
            // Returns everything appended so far. Steps that end output through AldaRaOver or a
            // message call do so before reaching this return.
            return Str.ToString();
        }
    }
}
