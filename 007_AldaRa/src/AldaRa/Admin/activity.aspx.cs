/*
 * Builds the admin page for one content directory as a single HTML string in HdhListStr, which the
 * markup then outputs. First come the admin checks. Then the directory id from CallalorAllCs is
 * stored in session as a base link, and every button in the left-hand bar is built by reading that
 * link back. The CallalorKenbest request value then picks the page body. zkpm shows participation
 * ranking, zkmx shows the order details and total for one recipient, and the other modes hand off
 * to the hdhNews, HdhAdminMain or beltedorActivity renderers. HdhGetSub.SubRunValue and
 * EndRunValue bracket the whole request.
 */
using System;
using System.Web;
using FennoNor;
using AldaRaSub;
using TalraRa;
using System.Data;
using System.Web.UI.WebControls;
using System.Text;
using AldaRa.AppCode;
using AldaRa.AppCode.HdhContent;
using AldaRa.AppCode.BeltedorContent;
using AldaRa.AppCode.AppSys;
namespace AldaRa.Admin
{
    public partial class activity : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the page's whole HTML output. It is reset at the start of every load, and each
        /// step and branch below only appends to it.
        /// </summary>
        public string HdhListStr = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
           string donformStart = DateTime.Now.ToString();
            hdhNews HdhNews = new hdhNews();
            beltedorActivity hdhActivity = new beltedorActivity();
            // Runs before any other work and pairs with HdhGetSub.EndRunValue, the last statement
            // of Page_Load.
            HdhGetSub.SubRunValue();
            HdhAdminPub HdhAdminPub = new HdhAdminPub();
            GetGlyInfo GetGlyInfo = new GetGlyInfo();
            GetBeltedor GetBeltedor = new GetBeltedor();
            // The admin check and setup calls on GetBeltedor run before its flags, such as
            // _boolDonforhdhzlmgl, are read further down.
            GetBeltedor.AdminIsOk();
            GetBeltedor.SetValue("y");
            GetBeltedor.SetBoolWebSiteFunction();
            GetGlyInfo.SetValue("");
            // The admin permission level. Any value below 1 gets the category management button,
            // whatever the _boolDonforhdhzlmgl flag says.
            int intMmQx = BeltedorGetFun.FunGetAdminQx();
            bool blnAdminBqyn = GetBeltedor.AdminBqYn;
            var donforhdhzdshysh = HdhDataGet.GetCsYn("donforhdhzdshysh");
            var donformemberartic = HdhDataGet.GetCsYn("donformemberartic");
            var donforhdhxzzhfw = HdhDataGet.GetCsYn("donforhdhxzzhfw");
            AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            HdhAdminMain HdhAdminMain = new HdhAdminMain();
            BeltedorSetXm BeltedorSetXm = new BeltedorSetXm();
            BeltedorAllCw BeltedorAllCw = new BeltedorAllCw();
            BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();
            string callalorAdmission = "";
            string callalorLbname = "";
            string callalorTab = AllVar.SysGgsxCpgg;
            string donforlsStr = "";
            // The DMs value goes through AldaRaGetNum and back to text, so it always holds the
            // text of a number. The status switch and the status filter in the zkmx branch compare
            // it with "1", "5", "6" and "0".
            string DMs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs")).ToString();
            string callalorDmsss = "";
            string callalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
            System.Text.StringBuilder sbBuilder = new System.Text.StringBuilder();

            HdhListStr = "";
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");
            string callalorAllCs = AldaRaFun.AldaRaRequest("CallalorAllCs");
            // Both request values go through websafe.OutFeiFa before use. callalorAllCs picks the
            // directory, and callalorKenbest picks the body branch of the switch below.
            websafe.OutFeiFa(callalorAllCs);
            string callalorKenbest = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
            websafe.OutFeiFa(callalorKenbest);
            donforlsStr = AldaRaFun.AldaRaRequest("HdhKey");
            // Resets the session's base link to this directory on every load. Every button below
            // reads it back with FunGetSesVal, so it must be set first. For example,
            // CallalorAllCs=12 gives ?CallalorAllCs=12.
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + callalorAllCs);
            HdhGetSub.DoDirExists(callalorAllCs);
            string donforzl = HdhDataGet.GetDirData(callalorAllCs);
            string donformklx = HdhDataGet.GetMklx(callalorAllCs);
            // The header text is the directory data with the Glzx label appended. After it, the
            // left button bar opens.
            HdhListStr = HdhStruct.AdminRightTop(donforzl + BeltedorSetXm.Glzx);
            HdhListStr = HdhListStr + HdhStruct.AdminRightL();
            if (intMmQx < 1 || GetBeltedor._boolDonforhdhzlmgl)
            {
                HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss(BeltedorSetXm.Lmgl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
            }
            HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");
            HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss("所有数据", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");
            // The search key is added to the session link only after the three fixed buttons are
            // built. Those buttons therefore omit it, while the category and ranking buttons carry
            // it. For example, HdhKey=abc turns ?CallalorAllCs=12 into
            // ?CallalorAllCs=12&HdhKey=abc.
            if (!string.IsNullOrEmpty(donforlsStr) )
            {
                HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&HdhKey=" + donforlsStr;
            }

            HdhListStr += HdhDataGet.HdhHtSearch(donforlsStr, callalorAllCs, "0");

            // Lists the top-level categories of this directory, meaning rows whose CallalorDh is
            // null or empty, in ascending CallalorPl order. The directory id passes through
            // AldaRaGetNum, so the condition always compares against a number.
            string strSql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + AldaRaFun.AldaRaGetNum(callalorAllCs) + "  Order by CallalorPl Asc";
            using (DataTable dt = AldaRaData.GetDataTable(strSql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    callalorAdmission = dr[0].ToString();
                    callalorLbname = dr[1].ToString();
                    // The category whose id equals the CallalorLb request value gets the xan_red
                    // class to mark it as selected. All others get xan. With no CallalorLb, every
                    // button stays plain unless a row's id text is empty.
                    if (AldaRaFun.AldaRaRequest("CallalorLb") == callalorAdmission)
                    {
                        HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss(callalorLbname, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + callalorAdmission, "xan_red", "auto", "icon-file");
                    }
                    else
                    {
                        HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss(callalorLbname, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + callalorAdmission, "xan", "auto", "icon-file");
                    }
                }
            }
            // The ranking button is marked the same way: it gets xan_red only while the zkpm view
            // is open.
            if (callalorKenbest == "zkpm")
            {
                HdhListStr += HdhStruct.FunAnBackHrefCss("参与排名", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=zkpm", "xan_red", "auto", "icon-file");

            }
            else
            {
                HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss("参与排名", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=zkpm", "xan", "auto", "icon-file");
            }

            // Closes the left bar and the header, so everything appended after this point forms
            // the page body.
            HdhListStr = HdhListStr + HdhStruct.AdminRightR();
            HdhListStr = HdhListStr + HdhStruct.AdminRightFot();

            // Chooses the body from CallalorKenbest. An empty or unrecognised value falls to the
            // default activity list.
            switch (callalorKenbest)
            {
               
                case "zkpm":
                   
                    HdhAdminMem HdhAdminMem;
                    HdhAdminMem = new HdhAdminMem();
                    // The ranking content comes from HdhAdminMem.hyhdpmxx, which is given the mode
                    // and the literal "over".
                    HdhListStr = HdhListStr + HdhAdminMem.hyhdpmxx(callalorKenbest, "over");
                    break;

                case "zkmx":
                    // The recipient id comes from CallalorId through AldaRaGetNum. It is used for
                    // the name lookup, the hidden form field, the links and the order filter.
                    int iedonforId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                    // The base link for the status buttons carries the mode and recipient id but
                    // no DMs. Each button appends its own DMs value.
                    callalorDmsss = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=" + callalorKenbest + "&CallalorId=" + iedonforId + "";
                    string callalorZkr = AldaRaFun.AldaRaRequest("StrTime");
                    string callalorEnd = AldaRaFun.AldaRaRequest("EndTime");
                    string callalorZkrName = AldaRaFun.AldaRaRequest("Zkr");
                    string sumCommon = "0";
                   
                    // When StrTime is missing or not a date, the start date becomes twenty days
                    // before today. Otherwise it is parsed and rewritten as yyyy-MM-dd, the format
                    // the date input and the SQL comparison below both use.
                    if (!AldaRaFun.AldaRaIsDate(callalorZkr) || string.IsNullOrEmpty(callalorZkr))
                    {
                        callalorZkr = DateTime.Now.AddDays(-20.0).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        callalorZkr = DateTime.Parse(callalorZkr).ToString("yyyy-MM-dd");
                    }

                    // When EndTime is not a date, the end date becomes today. Otherwise it is
                    // parsed and rewritten as yyyy-MM-dd.
                    if (!AldaRaFun.AldaRaIsDate(callalorEnd) || string.IsNullOrEmpty(callalorZkr))
                    {
                        callalorEnd = DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        callalorEnd = DateTime.Parse(callalorEnd).ToString("yyyy-MM-dd");
                    }

                    // The search form posts back to this page. Its hidden fields carry the
                    // directory, mode, recipient id, Ss=ok and the current DMs, so a search keeps
                    // the same view and status filter.
                    HdhListStr += "<form action='?action=ok' method='post'><div>";

                    strSql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + iedonforId;
                    // Looks up the recipient's name by id in CallalorWzLr and shows it above the
                    // search fields.
                    HdhListStr = HdhListStr + "<b>受款人姓名：<b>" + FennoNor.AldaRaData.GetFieldValue(strSql, "CallalorMc");
                    // The name filter is echoed back HTML-encoded. The two date inputs show the
                    // normalised start and end values.
                    HdhListStr += "&nbsp;&nbsp;&nbsp;&nbsp;参与记录搜索：</b><input type='text' name=Zkr value='" + HttpUtility.HtmlEncode(callalorZkrName) + "'>";
                    HdhListStr = HdhListStr + "<b>开始日期：</b><input type='date' name=StrTime value='" + callalorZkr + "'>";
                    HdhListStr = HdhListStr + " <b>结束日期：</b><input type='date' name=EndTime value='" + callalorEnd + "'>";
                    HdhListStr += "<input type='submit' value='搜索'>";
                    HdhListStr = HdhListStr + "<input type='hidden' name=CallalorAllCs value='" + callalorAllCs + "'>";
                    HdhListStr = HdhListStr + "<input type='hidden' name=CallalorKenbest value='" + callalorKenbest + "'>";
                    HdhListStr = HdhListStr + "<input type='hidden' name=CallalorId value='" + iedonforId + "'>";
                    HdhListStr = HdhListStr + "<input type='hidden' name=Ss value='ok'>";
                    HdhListStr = HdhListStr + "<input type='hidden' name=DMs value='" + DMs + "'>";
                    HdhListStr += "</div></form>";
                    // Draws three status buttons linking to DMs 1, 5 and 6. The button matching
                    // the current DMs gets the an_red class. Any other value, including 0, leaves
                    // all three plain.
                    switch (DMs)
                    {
                        case "6":
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("待支付参与", callalorDmsss + "&DMs=1", "auto");
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("已完成参与", callalorDmsss + "&DMs=5", "auto");
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss("异常终止参与", callalorDmsss + "&DMs=6", "an_red", "auto");
                            break;
                        case "5":
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("待支付参与", callalorDmsss + "&DMs=1", "auto");
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss("已完成参与", callalorDmsss + "&DMs=5", "an_red", "auto");
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("异常终止参与", callalorDmsss + "&DMs=6", "auto");
                            break;
                        case "1":
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss("待支付参与", callalorDmsss + "&DMs=1", "an_red", "auto");
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("已完成参与", callalorDmsss + "&DMs=5", "auto");
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("异常终止参与", callalorDmsss + "&DMs=6", "auto");
                            break;
                        default:
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("待支付参与", callalorDmsss + "&DMs=1", "auto");
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("已完成参与", callalorDmsss + "&DMs=5", "auto");
                            HdhListStr = HdhListStr + HdhStruct.FunAnBackHref("异常终止参与", callalorDmsss + "&DMs=6", "auto");
                            break;
                    }

                    callalorDmsss = callalorDmsss + "&DMs=" + DMs + "";
                    // Opens the order table with its header row. Each data row below fills the
                    // same six columns after an empty first cell.
                    HdhListStr += "<br><table border='0' width='100%' cellapdding='15' cellspacing='0' class='lb'>\n";
                    HdhListStr = HdhListStr + "<tbody><tr class='bjsls'><td width='10'></td>\n";
                    HdhListStr += "<td width='260' align='center'><b class='white'>参与订单</b></td>\n";
                    HdhListStr += "<td width='100' align='center'><b class='white'>参与人</b></td>\n";
                    HdhListStr += "<td width='100' align='center'><b class='white'>联系电话</b></td>\n";
                    HdhListStr += "<td width='120' align='center'><b class='white'>参与时间</b></td>\n";
                    HdhListStr += "<td width='120' align='center'><b class='white'>参与金额</b></td>\n";
                    HdhListStr += "<td height='30' align='center'><b class='white'>参与年限</b></td>\n";
                    HdhListStr = HdhListStr + "</tr>\n";


                    // Every query is limited to orders with CallalorDdlx 2 for this recipient. A
                    // DMs of 0 adds no status condition, and any other value must match
                    // CallalorDdzt exactly.
                    string strWhere = " where CallalorDdlx='2' and CallalorZkid=" + iedonforId.ToString() + "";
                    //增加判断查询条件
                    if (DMs != "0")
                    {
                       
                            strWhere = strWhere + " and CallalorDdzt=" + DMs;
                        
                    }

                    // The date and name filters apply only after the form posts Ss=ok, so the
                    // first view ignores dates. The end bound adds one day and uses a strict
                    // less-than, so times during the end day itself are included. For example, an
                    // end of D becomes "< D+1".
                    if (AldaRaFun.AldaRaRequest("Ss") == "ok")
                    {
                        strWhere = strWhere + " and (CallalorXdsj>'" + callalorZkr + "' and CallalorXdsj<'" + DateTime.Parse(callalorEnd).AddDays(1.0).ToString("yyyy-MM-dd") + "')";
                        if (callalorZkrName.Length > 0)
                        {
                            // The name search keeps only orders whose member's CallalorYh contains
                            // the text, with single quotes doubled inside the literal.
                            strWhere = strWhere + " And CallalorUid in (select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh like '%" + callalorZkrName.Replace("'", "''") + "%')";
                        }

                    }

                    // The sum uses the same where clause as the row query, so the total printed at
                    // the end covers exactly the orders listed.
                    strSql = "select sum(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl " + strWhere;
                    sumCommon = FennoNor.AldaRaData.SumCmd(strSql);
                    // The left join keeps orders that have no matching member row. Those rows show
                    // an empty phone cell.
                    strSql = "select CallalorDdh,CallalorYh,CallalorXdSj,CallalorStr,CallalorEnd,CallalorDdje,b.CallalorSj from " + AllVar.SjkQz() + "CallalorDdgl a left join " + AllVar.SjkQz() + "CallalorHysj b on b.CallalorId=a.CallalorUid";
                    strSql = strSql + strWhere;
                    using (DataTable dt = AldaRaData.GetDataTable(strSql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Each order becomes one row: order number, user, phone, order time,
                            // amount with a 元 suffix, and the start and end joined by "--".
                            HdhListStr += "<tr><td></td>\n";
                            HdhListStr = HdhListStr + "<td align='left'>\n" + dr["CallalorDdh"] + "</td>\n";
                            HdhListStr = HdhListStr + "<td>\n" + dr["CallalorYh"] + "</td>\n";
                            HdhListStr = HdhListStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>" + dr["CallalorSj"] + "</td>\n";
                            HdhListStr = HdhListStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>" + dr["CallalorXdsj"] + "</td>\n";
                            HdhListStr = HdhListStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>" + dr["CallalorDdje"] + "元</td>\n";
                            HdhListStr = HdhListStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + dr["CallalorStr"] + "--" + dr["CallalorEnd"] + "</td>\n";
                            HdhListStr += "</tr>\n";
                        }
                    }
                    HdhListStr += "</tbody></table>\n";
                    // Prints the summed amount returned by SumCmd, which stays the text the helper
                    // produced.
                    HdhListStr = HdhListStr + "<br><b>本次查询涉及参与金额：" + sumCommon + "元";
                    break;

                // The remaining modes pass the directory and mode to a shared renderer and append
                // the HTML it returns.
                case "photo":
                    HdhListStr = HdhListStr + HdhNews.NewsPhotoesCenter(callalorAllCs, callalorKenbest);
                    break;
                case "add":
                    HdhListStr = HdhListStr + HdhNews.NewsPicAddModi(callalorAllCs, callalorKenbest);
                    break;
                case "lb":
                    HdhListStr = HdhListStr + HdhAdminMain.BeltedorSjlm(callalorAllCs, callalorKenbest);
                    break;
                case "glq":
                    HdhListStr = HdhListStr + HdhNews.NewsListState(callalorAllCs, callalorKenbest);
                    break;
                case "donfordoallchoice":
                    HdhListStr = HdhListStr + HdhNews.DoAllChoice(callalorAllCs, callalorKenbest);
                    break;
                case "more":
                    HdhListStr = HdhListStr + HdhNews.MoreRemark(callalorAllCs, callalorKenbest);
                    break;
                default:   //显示新闻内容列表
                    // The default list comes from beltedorActivity.NewsList, while the other modes
                    // use hdhNews or HdhAdminMain.
                    HdhListStr = HdhListStr + hdhActivity.NewsList(callalorAllCs, callalorKenbest);
                    break;
            }
            // Closes the bracket opened by SubRunValue. No branch returns early, so this runs
            // after every mode that finishes without an exception.
            HdhGetSub.EndRunValue();
        }

    }
}
