/*
 * Runs the comment-review admin page: it either applies one action to the comment table or renders
 * a paged, filtered list of comments. BeltedorPlzx reads filter values from the request and builds
 * two things from them, a SQL WHERE clause and a list URL that keeps the filters. A CallalorType
 * value then picks the work: approve one comment, delete one, delete in bulk by approval state, or
 * apply a checkbox batch. Action branches pass the list URL to FunTsxx. The list branch builds an
 * HTML table and a batch form, and it stores the pager URL in the PageHref session value. The form
 * posts back a row count and numbered CallalorDoRecord fields, so the list renderer and the batch
 * handler must number rows the same way.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using TalraRa;

namespace AldaRa.AppCode
{
    public partial class HdhAdminMain
    {
        /// <summary>
        /// CallalorKenbest plays no part in the logic here; it is only written into a hidden field
        /// of the batch form, so the submission carries it back. The method returns the whole page
        /// as one HTML string.
        /// </summary>
        public string BeltedorPlzx(string CallalorKenbest)
        {
            // Every branch appends to this string. Action branches add nothing between the
            // AdminRightL and AdminRightR calls, so for them it holds only the frame parts and the
            // tab links.
            string callalorReturnPage = "";
            string sSql = "";
            string sCallalorWhere = "";
            string CallalorHttp = "";
            string sCallalorWz = "";
            string sCallalorWzIdNew = "";

            // CallalorPlYn is the approval-state filter: "y", "n", or empty for all states. Any
            // other non-empty value still goes into the WHERE clause as a quoted literal.
            string CallalorYn = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorPlYn");
            string Donforacton = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorType");
            // The category and article filters pass through AldaRaGetNum and back to strings, so
            // they hold only a number, and "0" means no filter. They are later concatenated into
            // SQL without quotes.
            string callalorTyId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorPlLb")).ToString();
            string callalorWzId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorPlWz")).ToString();
            string CallalorId;
            string CallalorWzSl;
            string CallalorSj;
            string CallalorIp;
            string CallalorLr;
            string CallalorIpCs;
            string CallalorDing;
            string callalorCai;
            string CallalorNc;
            string callalorTitle;
            string CallalorYnTemp;
            // In the list branch this counts rendered rows and becomes the checkbox suffix. In the
            // batch branch it is the loop index.
            int callalorNoflNum = 0;
            BeltedorAllCw BeltedorError = new BeltedorAllCw();
            sCallalorWz = "";
            CallalorId = "";
            sCallalorWzIdNew = "";

            #region "安条处理"
            callalorReturnPage += TalraRa.HdhStruct.AdminRightTop("评论审核管理中心");

            callalorReturnPage += TalraRa.HdhStruct.AdminRightL();
            // The base filter lists and counts only comments with CallalorWz above zero. The
            // clause begins with DVarKg so that it can be appended directly after a table name.
            sCallalorWhere = "" + TalraRa.AllVar.DVarKg + "where CallalorWz>0";
            // The tab for the active state is wrapped in <b>. Any value other than y or n
            // highlights the all-comments tab.
            switch (CallalorYn)
            {
                case "y":
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("所有评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlLb=0", "xan_red", "auto", "");
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("<b>已审评论</b>", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlYn=y", "xan_red", "auto", "");
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("未审评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlYn=n", "xan_red", "auto", "");
                    break;
                case "n":
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("所有评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlLb=0", "xan_red", "auto", "");
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("已审评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlYn=y", "xan_red", "auto", "");
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("<b>未审评论</b>", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlYn=n", "xan_red", "auto", "");
                    break;
                default:
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("<b>所有评论</b>", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlLb=0", "xan_red", "auto", "");
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("已审评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlYn=y", "xan_red", "auto", "");
                    callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("未审评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlYn=n", "xan_red", "auto", "");
                    break;
            }
            // Each bulk-delete link closes the href quote and appends an onclick confirmation.
            // CallalorZt selects the approval state to delete, and the third link leaves it out so
            // that every comment is deleted.
            callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("删除未审评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=delall&CallalorZt=n\" onclick=\"checkclick('确定删除所有未审评论？删除后不可恢复');", "xan", "auto", "");
            callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("删除已审评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=delall&CallalorZt=y\" onclick=\"checkclick('确定删除所有已审评论？删除后不可恢复');", "xan", "auto", "");
            callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCss("删除所有评论", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorType=delall\" onclick=\"checkclick('确定删除所有评论？删除后不可恢复');", "xan", "auto", "");
            // CallalorHttp is the list URL with the current state filter, and action branches send
            // the admin back to it. The state is URL-encoded for the link and has its quotes
            // doubled for the SQL literal.
            if (string.IsNullOrEmpty(CallalorYn))
            {
                CallalorHttp = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref);
            }
            else
            {
                CallalorHttp = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorPlYn=" + HttpUtility.UrlEncode(CallalorYn);
                sCallalorWhere = sCallalorWhere + " And CallalorYn='" + CallalorYn.Replace("'", "''") + "'";
            }

            // Example: with CallalorPlLb=3 and CallalorPlWz=12 the clause becomes "where
            // CallalorWz>0 And CallalorDlb=3 And CallalorWz=12", with the state condition in
            // between when one is set.
            if (callalorTyId != "0")
            {
                sCallalorWhere = sCallalorWhere + " And CallalorDlb=" + callalorTyId;
            }
            if (callalorWzId != "0")
            {
                sCallalorWhere = sCallalorWhere + " And CallalorWz=" + callalorWzId;
            }
            // The category is always carried in the URL, even when it is "0". The article filter
            // is not; it is appended separately for the pager and for the per-row article links.
            CallalorHttp = CallalorHttp + "&CallalorPlLb=" + callalorTyId;
            callalorReturnPage += TalraRa.HdhStruct.AdminRightR();

            callalorReturnPage += TalraRa.HdhStruct.AdminRightL();
            switch (Donforacton)
            {
                //审核评论
                case "ok":
                    // Approves one comment, adds one to CallalorPlsl on the comment's article, and
                    // then passes that article id to BeltedorJtwz.
                    AdminIsDemo();
                    CallalorId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    sSql = "update" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzPl set CallalorYn='y' where CallalorId=" + CallalorId;
                    FennoNor.AldaRaData.ExecuteCmd(sSql);
                    // The subquery finds the article through the comment's CallalorWz. A
                    // CallalorId that matches no comment updates no article.
                    sSql = "update" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzLr set CallalorPlsl=CallalorPlsl+1 where CallalorId=(select CallalorWz from " + TalraRa.AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId + ")";
                    FennoNor.AldaRaData.ExecuteCmd(sSql);
                    sSql = "select CallalorWz from " + TalraRa.AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId;
                    sCallalorWz = FennoNor.AldaRaData.GetFieldValue(sSql, "CallalorWz");
                    BeltedorJtwz(sCallalorWz);
                    AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, CallalorHttp);
                    break;


                case "delall":
                    AdminIsDemo();
                    // An empty or whitespace CallalorZt deletes every comment, with no WHERE
                    // clause at all. That includes rows with a CallalorWz of zero or less, which
                    // the list never shows.
                    sCallalorWz = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZt");
                    if (sCallalorWz.Trim().Length > 0)
                    {
                        sSql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl where CallalorYn='" + sCallalorWz.Replace("'", "''") + "'";
                    }
                    else
                    {
                        sSql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl";
                    }
                    FennoNor.AldaRaData.ExecuteCmd(sSql);
                    AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, CallalorHttp);
                    break;

                //删除评论
                case "scxx":
                    AdminIsDemo();
                    // The article id is read before the delete, because the row and its CallalorWz
                    // no longer exist afterwards.
                    CallalorId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    sSql = "select CallalorWz from " + TalraRa.AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId;
                    sCallalorWz = FennoNor.AldaRaData.GetFieldValue(sSql, "CallalorWz");
                    sSql = "delete from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzPl" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.DVarKg + "where CallalorId=" + CallalorId;
                    FennoNor.AldaRaData.ExecuteCmd(sSql);
                    BeltedorJtwz(sCallalorWz);
                    AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, CallalorHttp);
                    break;

                //审核删除等操作
                case "donfordoallchoice":
                    AdminIsDemo();
                    // CallalorCount is the number of rows the list rendered, taken from the hidden
                    // field. DoChoice is the radio button that was chosen.
                    string callalorCountSl = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorCount");
                    string callalorDoChoice = AldaRaSub.AldaRaFun.AldaRaRequest("DoChoice");
                    // sCallalorWz is reused here as the redirect URL, starting from the stored
                    // admin link.
                    sCallalorWz = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref);
                    switch (callalorDoChoice)
                    {
                        //删除操作
                        case "delerecord":
                            // Walks CallalorDoRecord1 through CallalorDoRecordN and skips any
                            // field that reads as 0. Convert.ToInt16 runs on every pass. It throws
                            // FormatException for a non-numeric count and OverflowException above
                            // 32767.
                            for (callalorNoflNum = 1; callalorNoflNum <= Convert.ToInt16(callalorCountSl); callalorNoflNum++)
                            {
                                CallalorId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDoRecord" + callalorNoflNum)).ToString();
                                if (CallalorId != "0")
                                {
                                    sSql = "select CallalorWz from " + TalraRa.AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId;
                                    sCallalorWzIdNew = FennoNor.AldaRaData.GetFieldValue(sSql, "CallalorWz");
                                    // The article is looked up before each delete, and
                                    // BeltedorJtwz runs once per comment. An article with several
                                    // selected comments is therefore passed several times.
                                    sSql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl where CallalorId=" + CallalorId;
                                    FennoNor.AldaRaData.ExecuteCmd(sSql);
                                    BeltedorJtwz(sCallalorWzIdNew);
                                }
                            }
                            break;
                        //通过操作
                        case "tongguo":
                            for (callalorNoflNum = 1; callalorNoflNum <= Convert.ToInt16(callalorCountSl); callalorNoflNum++)
                            {
                                CallalorId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDoRecord" + callalorNoflNum)).ToString();
                                if (CallalorId != "0")
                                {
                                    // Rows that are already approved are simply set to 'y' again.
                                    sSql = "update" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzpl set CallalorYn='y' where CallalorId=" + CallalorId;
                                    FennoNor.AldaRaData.ExecuteCmd(sSql);
                                    sSql = "select CallalorWz from " + TalraRa.AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId;
                                    sCallalorWzIdNew = FennoNor.AldaRaData.GetFieldValue(sSql, "CallalorWz");
                                    BeltedorJtwz(sCallalorWzIdNew);
                                }
                            }
                            // After a batch approval, the redirect goes to the list of unapproved
                            // comments.
                            sCallalorWz = sCallalorWz + "&CallalorPlYn=n";
                            break;
                        //错误操作
                        default:
                            // Any other DoChoice, including none chosen, passes Error_Czcw to
                            // FunTsxx with the admin link.
                            AldaRaSub.AldaRaFun.FunTsxx(BeltedorError.Error_Czcw, sCallalorWz);
                            break;
                    }
                    AldaRaSub.AldaRaFun.FunTsxx(TalraRa.BeltedorSetTs.Tsxx_Czcg, sCallalorWz);
                    break;

                default:
                    //显示评论列表
                    callalorNoflNum = 0;
                    callalorReturnPage += "<table border=0 width=100% cellapdding=0 cellspacing=0>\n";
                    callalorReturnPage += "<tr>";
                    callalorReturnPage += "<td valign=\"top\">";
                    // The PageHref session value keeps every filter, including the article.
                    // FunGetPage builds the pager links from it at the end of this branch.
                    HttpContext.Current.Session[TalraRa.AllVar.PageHref] = CallalorHttp + "&CallalorPlWz=" + callalorWzId;
                    int callalor_everyPageNum = 20;
                    int callalor_pageNumNow = 0;
                    callalor_everyPageNum = 20;
                    // A PageNow that reads as 0, for example when it is absent, becomes page 1.
                    callalor_pageNumNow = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
                    if (callalor_pageNumNow == 0)
                    {
                        callalor_pageNumNow = 1;
                    }
                    sSql = "select count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl" + sCallalorWhere;
                    int callalor_allCount = FennoNor.AldaRaData.CountCmd(sSql);
                    // Rounds up by integer division. 45 comments give 44/20+1 = 3 pages. 0
                    // comments give -1/20+1 = 1, because C# division truncates toward zero, so an
                    // empty list still has page 1.
                    int callalor_allPageNum = (callalor_allCount - 1) / callalor_everyPageNum + 1;
                    // Example: PageNow=5 with 3 pages is clamped to 3.
                    if (callalor_pageNumNow > callalor_allPageNum)
                    {
                        callalor_pageNumNow = callalor_allPageNum;
                    }
                    // Page 1 takes the newest 20 rows by CallalorSj. Later pages exclude the first
                    // (page-1)*20 ids in the same order, so page 3 skips the top 40. The
                    // CallalorWzm subquery fetches the article name from CallalorWzLr.
                    if (callalor_pageNumNow < 2)
                    {
                        sSql = "select top " + callalor_everyPageNum + " CallalorId,CallalorWz,CallalorSj,CallalorIp,CallalorLr,CallalorYt,CallalorDing,CallalorCai,CallalorNc,(select CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorWzPl.CallalorWz ) As CallalorWzm,CallalorYn from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl" + sCallalorWhere + " order by CallalorSj Desc";
                    }
                    else
                    {
                        sSql = "select top " + callalor_everyPageNum + " CallalorId,CallalorWz,CallalorSj,CallalorIp,CallalorLr,CallalorYt,CallalorDing,CallalorCai,CallalorNc,(select CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorWzPl.CallalorWz ) As CallalorWzm,CallalorYn from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl" + sCallalorWhere + " And CallalorId Not In(select top " + (callalor_pageNumNow - 1) * callalor_everyPageNum + " CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl " + sCallalorWhere + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                    }
                    callalorReturnPage += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                    callalorReturnPage += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                    callalorReturnPage += "<tr class='bjsls'><td width=\"10\"></td>\n";
                    callalorReturnPage += "<td width=50><b class='white'>编号</b></td>\n";
                    callalorReturnPage += "<td width=\"300\" align='center'><b class='white'>评论内容</b></td>\n";
                    callalorReturnPage += "<td width=\"200\" align='center'><b class='white'>所属文章/时间</b></td>\n";
                    callalorReturnPage += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                    callalorReturnPage += "</tr>\n";
                    // Columns are read by position, so the select list above must keep its order.
                    // Index 5 is CallalorYt, index 9 the article name and index 10 the approval
                    // state.
                    using (DataTable dtBeltedor = FennoNor.AldaRaData.GetDataTable(sSql))
                    {
                        foreach (DataRow CallalorRe in dtBeltedor.Rows)
                        {
                            callalorNoflNum = callalorNoflNum + 1;
                            CallalorId = CallalorRe[0].ToString();
                            CallalorWzSl = CallalorRe[1].ToString();
                            CallalorSj = CallalorRe[2].ToString();
                            CallalorIp = CallalorRe[3].ToString();
                            CallalorLr = CallalorRe[4].ToString();
                            CallalorIpCs = CallalorRe[5].ToString();
                            CallalorDing = CallalorRe[6].ToString();
                            callalorCai = CallalorRe[7].ToString();
                            CallalorNc = CallalorRe[8].ToString();
                            callalorTitle = CallalorRe[9].ToString();
                            CallalorYnTemp = CallalorRe[10].ToString();
                            callalorReturnPage += "<tr><td width=\"10\"></td>\n";
                            callalorReturnPage += "<td align='center'>\n" + CallalorId + "</td>\n";
                            // The checkbox name carries the running row number, which matches the
                            // batch loop, and its value is the comment id. The comment text is
                            // HTML-encoded.
                            callalorReturnPage += "<td align='left'><label for=\"a" + CallalorId + "\"><input type=checkbox name='CallalorDoRecord" + callalorNoflNum + "' value='" + CallalorId + "' id=\"a" + CallalorId + "\" style='Border:0px;'>\n" + HttpUtility.HtmlEncode(CallalorLr) + "</label></td>\n";
                            callalorReturnPage += "<td align='center' style='word-break: break-all; overflow:hidden;'>\n";
                            // The article link narrows the list to that article's comments through
                            // CallalorPlWz.
                            callalorReturnPage += "<a href=\"" + CallalorHttp + "&CallalorPlWz=" + CallalorWzSl + "\">" + callalorTitle + "</a><br>" + CallalorSj;
                            callalorReturnPage += "</td>\n";
                            callalorReturnPage += "<td height=\"30\" align='center'>\n";
                            // The approve button appears only for comments not yet approved.
                            // Delete is always offered.
                            if (CallalorYnTemp != "y")
                            {
                                callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tg, CallalorHttp + "&CallalorType=ok&CallalorId=" + CallalorId, "xan_red", BeltedorTs.Qdshtg);
                            }
                            callalorReturnPage += TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc, CallalorHttp + "&CallalorType=scxx&CallalorId=" + CallalorId, "xan_blue", TalraRa.BeltedorSetTs.Tsxx_Qdsccjl);
                            callalorReturnPage += "</td>\n";
                            callalorReturnPage += "</tr>\n";

                        }
                        dtBeltedor.Dispose();
                    }
                    callalorReturnPage += "</table>\n";
                    sSql = "";
                    callalorReturnPage += "<div class='CallalorNoBorder'>\n";
                    // The three selection buttons receive the row count, which is also the highest
                    // checkbox suffix.
                    callalorReturnPage += "<input type=button value='" + TalraRa.BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + callalorNoflNum + ")' class=\"antjk\"><input type=button value='全部不选' onClick='UnCallalorCheckDoAll(" + callalorNoflNum + ")' class=\"antjk\"><input type=button value='选择转换' onClick='CallalorSwitchAll(" + callalorNoflNum + ")' class=\"antjk\">\n";
                    callalorReturnPage += "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Sc + "<input type=radio name=DoChoice value='tongguo' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Tg;
                    // Submitting the form returns with CallalorType=donfordoallchoice,
                    // CallalorCount and the checked CallalorDoRecord fields, which feeds the batch
                    // case above.
                    callalorReturnPage += "<input type=hidden name=CallalorType value='donfordoallchoice'>\n";
                    callalorReturnPage += "<input type=hidden name=CallalorKenbest value='" + CallalorKenbest + "'>\n";
                    callalorReturnPage += TalraRa.HdhStruct.BtnSubHide("CallalorCount", callalorNoflNum.ToString());
                    callalorReturnPage += "<input type=submit value='" + TalraRa.BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('确认您的操作，如果是删除记录，将无法恢复！');\">\n";
                    callalorReturnPage += "</div>\n";
                    callalorReturnPage += "</form>\n";
                    // The pager links are built from the session value stored at the start of this
                    // branch.
                    callalorReturnPage += BeltedorGetFun.FunGetPage(callalor_allCount, callalor_everyPageNum, callalor_pageNumNow, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.PageHref));
                    callalorReturnPage += "</td></tr></table>\n";
                    break;
            }
            callalorReturnPage += TalraRa.HdhStruct.AdminRightR();
            callalorReturnPage += TalraRa.HdhStruct.AdminRightFot();
            #endregion

            return callalorReturnPage;
        }
    }
}
