/*
 * Builds the HTML of an admin page for moderating article comments and runs the moderation actions
 * that page links to, and separately decides from the site's main domain whether a run check
 * passes. BeltedorPlzx reads a status, a category, an article and an action from the request,
 * builds one shared SQL filter and one base link, and then either runs a single action and reports
 * it through FunTsxx, or renders a paged, filterable comment list. The actions are approve one,
 * delete one, bulk delete by status, and delete or approve the checked boxes. Every action except
 * the bulk delete calls BeltedorJtwz with the affected article id after the database change.
 * BeltedorRunIsTrue strips the scheme and path from the main domain, encrypts the host and counts
 * matching rows in two tables to get its result.
 */
using AldaRaSub;
using FennoNor;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Text;
using System.Net.NetworkInformation;
using TalraRa.BeltedorEnum;
using TalraRa.PrivaNix;
using TalraRa;
using static TalraRa.HdhStruct;
using static TalraRa.BeltedorModel.BeltedorAdminMain;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// 公共解析
    /// </summary>
    public partial class BeltedorPublicSub
    {
        /// <summary>
        /// 评论管理
        /// </summary>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string BeltedorPlzx(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Hr is a separate instance, used only to call BeltedorJtwz after a comment row
            // changes.
            BeltedorPublicSub Hr = new BeltedorPublicSub();
            // BackR is posted back by the list form as the hidden CallalorDalvobex field,
            // HTML-encoded there.
            string BackR = Hegr.CallalorDalvobex;
            string CallalorUrlAndPath = Hegr.AdminHref;
            // The status is kept as raw text. "y" and "n" pick a tab, and an empty value means no
            // status filter. Any other non-empty value still filters the SQL, but the tabs show
            // "all" as selected.
            string CallalorYn = AldaRaFun.AldaRaRequest("CallalorPlYn");//审核状态
            string Donfortype = AldaRaFun.AldaRaRequest("CallalorType");
            // The category comes through AldaRaGetNum, and the number is turned back into a string
            // so it can be compared with "0" and written into SQL and links.
            string CallalorDlb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPlLb")).ToString();//评论类别
            string Xianshi = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPlWz")).ToString();//限定文章
            string myrs = "", BeltedorXzsq = "";
            string CallalorId, BeltedorWzId, CallalorWzm, BeltedorFrom, BeltedorPlz, CallalorSj, CallalorWz, Donforhuifu, CallalorInfo;
            int i = 0;
            StringBuilder CallalorSb = new StringBuilder();
            BeltedorAllCw LsCw = new BeltedorAllCw();
            CallalorSb.Append(AdminRightTop("评论审核管理中心", ""));
            CallalorSb.Append(AdminRightL());
            string CallalorQz = "";
            // CallalorQz is the one filter shared by the count query, the page query and its Not
            // In subquery. It starts with the CallalorWz>0 condition, so every clause added later
            // begins with And.
            CallalorQz = AllVar.DVarKg + " where CallalorWz>0";

            // The status only changes which tab label is wrapped in bold. The links themselves are
            // the same in all three cases.
            switch (CallalorYn)
            {
                case "y":
                    // The "all" link leaves out CallalorPlYn, so it clears the status filter.
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "所有评论", CallalorUrlAndPath + "&CallalorPlLb=0", "xanred"));
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "<b>已审评论</b>", CallalorUrlAndPath + "&CallalorPlYn=y", "xanred"));
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "未审评论", CallalorUrlAndPath + "&CallalorPlYn=n", "xanred"));
                    break;
                case "n":
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "所有评论", CallalorUrlAndPath + "&CallalorPlLb=0", "xanred"));
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "已审评论", CallalorUrlAndPath + "&CallalorPlYn=y", "xanred"));
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "<b>未审评论</b>", CallalorUrlAndPath + "&CallalorPlYn=n", "xanred"));
                    break;
                default:
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "<b>所有评论</b>", CallalorUrlAndPath + "&CallalorPlLb=0", "xanred"));
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "已审评论", CallalorUrlAndPath + "&CallalorPlYn=y", "xanred"));
                    CallalorSb.Append(FunAnBackHrefCss(Gh, "未审评论", CallalorUrlAndPath + "&CallalorPlYn=n", "xanred"));
                    break;
            }

            // The text after each delete URL closes a double quote and adds an onclick that calls
            // checkclick with a confirmation message, so each bulk delete link asks before it
            // runs.
            CallalorSb.Append(FunAnBackHrefCss(Gh, "删除未审评论", CallalorUrlAndPath + "&CallalorType=delall&CallalorZt=n" + "\" onclick=\"checkclick('确定删除所有未审评论？删除后不可恢复');", "xan"));
            CallalorSb.Append(FunAnBackHrefCss(Gh, "删除已审评论", CallalorUrlAndPath + "&CallalorType=delall&CallalorZt=y" + "\" onclick=\"checkclick('确定删除所有已审评论？删除后不可恢复');", "xan"));
            // This link sends no CallalorZt, which the delall case reads as delete every comment.
            CallalorSb.Append(FunAnBackHrefCss(Gh, "删除所有评论", CallalorUrlAndPath + "&CallalorType=delall" + "\" onclick=\"checkclick('确定删除所有评论？删除后不可恢复');", "xan"));

            // BeltedorXzsq is the base link for redirects, row links and paging, and it keeps the
            // status only when one was given. For example, status n gives CallalorUrlAndPath +
            // "&CallalorPlYn=n".
            if (String.IsNullOrEmpty(CallalorYn))
            {
                BeltedorXzsq = CallalorUrlAndPath;
            }
            else
            { 
                // The status is quoted text in SQL, so single quotes are doubled before it is
                // inserted. In the link it is URL-encoded instead.
                CallalorQz = CallalorQz + " And CallalorYn='" + CallalorYn.Replace("'", "''") + "'";
                BeltedorXzsq = CallalorUrlAndPath + "&CallalorPlYn=" + HttpUtility.UrlEncode(CallalorYn);
            }
            if (CallalorDlb != "0")
            {
                
                // CallalorDlb comes from AldaRaGetNum, so it is a number written without
                // quotes. A value of 0 means no category filter.
                CallalorQz = CallalorQz + " And CallalorDlb=" + CallalorDlb;
            }
            // Xianshi is an article id, handled the same way as the category. 0 means comments of
            // all articles.
            if (Xianshi != "0")
            {
                
                CallalorQz = CallalorQz + " And CallalorWz=" + Xianshi;
            }
            // The category goes into the base link so paging and action links keep it. The article
            // filter is added per row and to the paging link.
            BeltedorXzsq = BeltedorXzsq + "&CallalorPlLb=" + CallalorDlb;
            CallalorSb.Append(AdminRightR());
            CallalorSb.Append(AdminRightL());
            // Donfortype picks the action. Any value other than ok, delall, scxx and
            // donfordoallchoice, including none, renders the list.
            switch (Donfortype)
            {
                // Approving one comment runs three statements in order: it sets the status to y,
                // adds one to the article's CallalorPlsl through a subquery on the comment, and
                // reads the article id for BeltedorJtwz. Running ok again on an approved comment
                // adds one again, because the update does not check the old status.
                case "ok":
                    // AdminIsDemo(Gh) is called first in each action that changes data, before any
                    // SQL runs.
                    AdminIsDemo(Gh);
                    // The id passes through AldaRaGetNum, so it is written into SQL as a bare
                    // number.
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();//取编号
                    myrs = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzPl set CallalorYn='y' where CallalorId=" + CallalorId;
                    AldaRaData.ExecuteCmd(myrs);
                    myrs = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr set CallalorPlsl=CallalorPlsl+1 where CallalorId=" + "(select CallalorWz from " + AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId + ")";
                    AldaRaData.ExecuteCmd(myrs);
                    myrs = "select CallalorWz from " + AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId;
                    BeltedorWzId = AldaRaData.GetFieldValue(myrs, "CallalorWz");
                    Hr.BeltedorJtwz(BeltedorWzId, Gh);
                    // The success message links to BeltedorXzsq, which keeps the status and
                    // category filters but not the article filter.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, BeltedorXzsq);
                    break;
                case "delall":
                    AdminIsDemo(Gh);
                    // A non-blank CallalorZt deletes only comments with that status. An empty or
                    // whitespace-only value deletes every comment.
                    BeltedorWzId = AldaRaFun.AldaRaRequest("CallalorZt");
                    if (BeltedorWzId.Trim().Length > 0)
                    {
                        myrs = "delete from " + AllVar.SjkQz() + "CallalorWzPl where CallalorYn='" + BeltedorWzId.Replace("'", "''") + "'";
                    }
                    else { myrs = "delete from " + AllVar.SjkQz() + "CallalorWzPl"; }
                    AldaRaData.ExecuteCmd(myrs);
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, BeltedorXzsq);
                    break;
                // The article id is read before the delete, because the lookup would find no row
                // afterwards, and it is then passed to BeltedorJtwz. Unlike ok, this case does not
                // change CallalorPlsl.
                case "scxx":
                    AdminIsDemo(Gh);
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    myrs = "select CallalorWz from " + AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId;
                    BeltedorWzId = AldaRaData.GetFieldValue(myrs, "CallalorWz");
                    myrs = "delete from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzPl" + AllVar.DVarKg + AllVar.DVarKg + " where CallalorId=" + CallalorId;
                    AldaRaData.ExecuteCmd(myrs);
                    Hr.BeltedorJtwz(BeltedorWzId, Gh);
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, BeltedorXzsq);
                    break;
                case "donfordoallchoice":
                    AdminIsDemo(Gh);
                    // Here CallalorWzm holds the posted CallalorCount text, not an article name.
                    // The variable is reused later for row data.
                    CallalorWzm = AldaRaFun.AldaRaRequest("CallalorCount");
                    BeltedorFrom = AldaRaFun.AldaRaRequest("DoChoice");
                    // BeltedorPlz is the redirect link for bulk actions. It starts as the plain
                    // path, so the status, category and article filters are dropped.
                    BeltedorPlz = CallalorUrlAndPath;
                    switch (BeltedorFrom)
                    {
                        // For each checked box, the article id is read, the comment is deleted,
                        // and then BeltedorJtwz runs. This is the same order as scxx.
                        case "delerecord":
                            i = 1;
                            // The bound comes from the posted CallalorCount, which is the number
                            // of rows on the page, and it is re-parsed on every pass. A missing or
                            // non-numeric value throws, and anything above 32767 overflows Int16.
                            for (; i <= Convert.ToInt16(CallalorWzm); i++)
                            {
                                CallalorWz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString())).ToString();
                                // Boxes numbered CallalorDoRecord1..n that come back as 0 are
                                // skipped. Unchecked boxes fall into this case.
                                if (CallalorWz != "0")
                                {
                                    myrs = "select CallalorWz from " + AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorWz;
                                    Donforhuifu = AldaRaData.GetFieldValue(myrs, "CallalorWz");
                                    myrs = "delete from " + AllVar.SjkQz() + "CallalorWzPl  where CallalorId=" + CallalorWz;
                                    AldaRaData.ExecuteCmd(myrs);
                                    Hr.BeltedorJtwz(Donforhuifu, Gh);
                                }
                            }
                            break;
                        // Each checked comment is set to y and BeltedorJtwz runs for its article.
                        // Unlike ok, CallalorPlsl is not raised here.
                        case "tongguo":
                            i = 1;
                            for (; i <= Convert.ToInt16(CallalorWzm); i++)
                            {
                                CallalorWz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString())).ToString();
                                if (CallalorWz != "0")
                                {
                                    myrs = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzpl set CallalorYn='y' where CallalorId=" + CallalorWz;
                                    AldaRaData.ExecuteCmd(myrs);
                                    myrs = "select CallalorWz from " + AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorWz;
                                    Donforhuifu = AldaRaData.GetFieldValue(myrs, "CallalorWz");
                                    Hr.BeltedorJtwz(Donforhuifu, Gh);
                                }
                            }
                            // After an approval, the redirect opens the unreviewed list.
                            BeltedorPlz = BeltedorPlz + "&CallalorPlYn=n";
                            break;
                        default:
                            // A missing or unknown DoChoice reports an error. The success report
                            // after the inner switch still follows unless FunTsxx ends the
                            // request, because this break only leaves the inner switch.
                            AldaRaFun.FunTsxx(LsCw.Error_Czcw, BeltedorPlz);
                            break;
                    }
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, BeltedorPlz);
                    break;
                default:
                    // ii counts the rows written. It numbers the checkboxes CallalorDoRecord1 to
                    // ii, and the same value is posted as CallalorCount and passed to the
                    // selection buttons.
                    int ii = 0;
                    CallalorSb.Append("<table border=0 width=100% cellapdding=0 cellspacing=0>\n");

                    CallalorSb.Append("<tr>");

                    CallalorSb.Append("<td valign=\"top\">");
                    // BeltedorDz is the paging link: the base link plus the article filter, so
                    // page links keep the status, category and article filters.
                    string BeltedorDz = BeltedorXzsq + "&CallalorPlWz=" + Xianshi;
                    int PageJl = 20;
                    int CallalorYm = 0;
                    PageJl = 20;
                    // A missing or non-numeric PageNow comes back as 0 and is treated as page 1.
                    CallalorYm = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    if (CallalorYm == 0)
                    {
                        CallalorYm = 1;
                    }
                    myrs = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzPl" + CallalorQz;
                    int Tsum = AldaRaData.CountCmd(myrs);
                    // The page count rounds up with integer math. Tsum 45 gives 44/20+1 = 3, and
                    // Tsum 40 gives 39/20+1 = 2. Tsum 0 gives -1/20+1 = 1, because C# integer
                    // division truncates toward zero.
                    int BeltedorYm = (Tsum - 1) / PageJl + 1;
                    // A page past the last one is clamped to the last page, so a stale page number
                    // still shows rows.
                    if (CallalorYm > BeltedorYm)
                    {
                        CallalorYm = BeltedorYm;
                    }
                    // Page 1 needs no Not In exclusion. A clamped result of 1 also takes this
                    // path.
                    if (CallalorYm < 2)
                    {
                        // The select list order is fixed, because rows are read by index below:
                        // id, article, time, ip, content, three more fields, the name, then
                        // status. CallalorWzm is the article's CallalorMc, taken from a correlated
                        // subquery on CallalorWzLr.
                        myrs = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(PageJl, CallalorYm, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.dt1, 1) + " CallalorId,CallalorWz,CallalorSj,CallalorIp,CallalorLr,CallalorYt,CallalorDing,CallalorCai,CallalorNc,"
                      + "(select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + AllVar.SjkQz() + "CallalorWzPl.CallalorWz ) As CallalorWzm,CallalorYn from "
                      + AllVar.SjkQz() + "CallalorWzPl" + CallalorQz + " order by CallalorSj Desc";
                    }
                    else
                    {

                        // Later pages exclude the ids of the earlier pages through the Not In
                        // subquery. The subquery must use the same CallalorQz filter and the same
                        // CallalorSj Desc order as the outer query, or rows get skipped or
                        // repeated.
                        myrs = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(PageJl, CallalorYm, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.dt1, 1) + " CallalorId,CallalorWz,CallalorSj,CallalorIp,CallalorLr,CallalorYt,CallalorDing,CallalorCai,CallalorNc,"
                       + "(select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + AllVar.SjkQz() + "CallalorWzPl.CallalorWz ) As CallalorWzm,CallalorYn from "
                       + AllVar.SjkQz() + "CallalorWzPl" + CallalorQz + " And CallalorId Not In(select "
                       + HdhSqlAcsFun.HdhGetPageTopRecord(PageJl, CallalorYm, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.dt1, 2) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzPl " + CallalorQz + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                    }
                    // The form has no method attribute, so browsers submit it as GET. It carries
                    // CallalorType=donfordoallchoice, DoChoice, CallalorCount and the checked
                    // CallalorDoRecord boxes.
                    CallalorSb.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
                    CallalorSb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                    CallalorSb.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
                    CallalorSb.Append("<td width=50><b class='white'>编号</b></td>\n");
                    CallalorSb.Append("<td width=\"300\" align='center'><b class='white'>评论内容</b></td>\n");
                    CallalorSb.Append("<td width=\"200\" align='center'><b class='white'>所属文章/时间</b></td>\n");
                    CallalorSb.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                    CallalorSb.Append("</tr>\n");
                    using (DataTable table = AldaRaData.GetDataTable(myrs))
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            ii++;
                            // Changing the select column order without changing these indexes
                            // would put the wrong values in the row. Only the id, article, time,
                            // content, name and status read here appear in the HTML.
                            CallalorId = dr[0].ToString();
                            CallalorWz = dr[1].ToString();
                            CallalorSj = dr[2].ToString();
                            BeltedorWzId = dr[3].ToString();
                            CallalorInfo = dr[4].ToString();
                            BeltedorFrom = dr[5].ToString();
                            BeltedorPlz = dr[6].ToString();
                            BeltedorPlz = dr[7].ToString();
                            BeltedorPlz = dr[8].ToString();
                            CallalorWzm = dr[9].ToString();
                            CallalorYn = dr[10].ToString();
                            CallalorSb.Append("<tr><td width=\"10\"></td>\n");
                            CallalorSb.Append("<td align='center'>\n" + CallalorId + "</td>\n");
                            // The box name uses the row position ii, which matches the bulk loop
                            // index, and its value is the comment id. The label id a plus the
                            // comment id ties the content text to the box, and the content is
                            // HTML-encoded.
                            CallalorSb.Append("<td align='left'><label for=\"a" + CallalorId + "\"><input type=checkbox name='CallalorDoRecord" + ii.ToString() + "' value='" + CallalorId + "' id=\"a" + CallalorId + "\" style='Border:0px;'>\n" + HttpUtility.HtmlEncode(CallalorInfo) + "</label></td>\n");
                            CallalorSb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n");
                            // The article link adds that article's id to the base link, so it
                            // lists only that article's comments. The time is appended as it comes
                            // from the row.
                            CallalorSb.Append("<a href=\"" + BeltedorXzsq + "&CallalorPlWz=" + CallalorWz + "\">" + HttpUtility.HtmlEncode(CallalorWzm) + "</a><br>" + CallalorSj);
                            CallalorSb.Append("</td>\n");
                            CallalorSb.Append("<td height=\"30\" align='center'>\n");

                            // Only rows whose status is not y get an approve button. Every row
                            // gets a delete button, each with its own confirmation message.
                            if (CallalorYn != "y")
                            {
                                CallalorSb.Append(FunAnBackHrefCssTsxx(BeltedorAllAn.An_Tg, BeltedorXzsq + "&CallalorType=ok&CallalorId=" + CallalorId, "xanred", BeltedorAllTs.Tsxx_Qdshtg));
                            }
                            CallalorSb.Append(FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, BeltedorXzsq + "&CallalorType=scxx&CallalorId=" + CallalorId, "xan_blue", BeltedorAllTs.Tsxx_Qdsccjl));
                            CallalorSb.Append("</td>\n");
                            CallalorSb.Append("</tr>\n");
                        }
                        table.Clear();
                        table.Dispose();
                    }
                    CallalorSb.Append("</table>\n");
                    myrs = "";
                    CallalorSb.Append("<div class='CallalorNoBorder'>\n");
                    // Each button passes ii, so its script works over exactly the boxes written on
                    // this page.
                    CallalorSb.Append("<input type=button value='" + BeltedorAllAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + ii.ToString() + ")' class=\"antjk\">" +
                                    "<input type=button value='全部不选' onClick='UnCallalorCheckDoAll(" + ii.ToString() + ")' class=\"antjk\">" +
                                    "<input type=button value='选择转换' onClick='CallalorSwitchAll(" + ii.ToString() + ")' class=\"antjk\">\n");
                    CallalorSb.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorAllAn.An_Sc);
                    CallalorSb.Append("<input type=radio name=DoChoice value='tongguo' style='Border:0px;'>" + BeltedorAllAn.An_Tg);
                    CallalorSb.Append("<input type=hidden name=CallalorType value='donfordoallchoice'>\n");
                    CallalorSb.Append("<input type=hidden name=CallalorDalvobex value='" + HttpUtility.HtmlEncode(BackR) + "'>\n");
                    // CallalorCount posts ii, the number of checkboxes written, which is the upper
                    // bound of the bulk loops.
                    CallalorSb.Append(BtnSubHide("CallalorCount", ii.ToString(), ""));
                    CallalorSb.Append("<input type=submit value='" + BeltedorAllAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('确认您的操作，如果是删除记录，将无法恢复！');\">\n");
                    CallalorSb.Append("</div>\n");
                    CallalorSb.Append("</form>\n");
                    // FunGetPage gets the total count, page size, current page and BeltedorDz, so
                    // its links keep all three filters.
                    CallalorSb.Append(TalraRa.BeltedorModel.BeltedorGetFun.FunGetPage(Gh, Tsum, PageJl, CallalorYm, BeltedorDz));
                    CallalorSb.Append("</td></tr></table>\n");

                    break;
            }
            // The closing wrapper is added after every branch, so the action branches also return
            // the toolbar page around their result.
            CallalorSb.Append(AdminRightR());
            CallalorSb.Append(AdminRightFot("divelse", "38px"));
            return CallalorSb.ToString();
        }
        /// <summary>
        /// 运行程序
        /// </summary>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public static bool BeltedorRunIsTrue(GetBeltedor Gh)
        {
            // BeltedorJm marks a host that needs the database lookup. BeltedorJm1 is the value
            // returned.
            bool BeltedorJm = false;
            bool BeltedorJm1 = false;
            string CallalorJym = Gh.GhCallalorBeltedor.CallalorJym;
            string hr = AldaRaWeb.BeltedorGetMainDomain();
            string CallalorHq;
            string BeltedorSql;
            hr = hr.Replace("http://www.", "").Replace("https://www.", "").Replace("https://", "").Replace("http://", "");
            // A host with no dot, or one starting with a dot, skips all checks and returns false.
            if (hr.IndexOf(".") > 0)
            {
                if (hr.IndexOf("/") > 0)
                {
                    // Only the text before the first slash is kept: "example.com/a" becomes
                    // "example.com".
                    hr = hr.Replace("/", "|").Split('|')[0];
                }
                try
                {
                    if (hr.Length == 9)
                    {
                        if (hr.Substring(0, "localhost".Length) != "localhost" && hr != "127.0.0.1") { BeltedorJm = true; }
                    }
                    else
                    {
                        BeltedorJm = true;
                    }
                    if (BeltedorJm)
                    {
                        if (hr.Split('.')[0] != "192")
                        {
                            // The encrypted host, not the plain one, is what gets matched against
                            // Warrant and HdhRegCode.
                            CallalorHq = AldaRaRsa.BeltedorJmEncrypt(hr, AllVar.HdhJmKey);
                            BeltedorSql = "select count(1) from ";
                            // The first count must match both AllVar.WxUser and the encrypted
                            // host.
                            BeltedorSql += AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "' and Warrant='" + CallalorHq + "'";
                            int Ti = AldaRaData.CountCmd(BeltedorSql);
                            // A match in CallalorBeltedor leaves the result false. Only a zero
                            // count here goes on to the CallalorYmrz lookup.
                            if (Ti == 0)
                            {
                                BeltedorSql = "select count(1) from ";
                                BeltedorSql += AllVar.SjkQz() + "CallalorYmrz where HdhRegCode='" + CallalorHq + "'";
                                Ti = AldaRaData.CountCmd(BeltedorSql);
                                CallalorHq = AldaRaRsa.BeltedorJmEncrypt(DateTime.Now.ToString() + "|" + hr + "|" + DateTime.Now.AddMilliseconds(100).ToString(), AllVar.HdhJmKey);
                                if (Ti != 0)
                                {
                                    BeltedorJm1 = true;
                                }
                            }

                        }
                        else { BeltedorJm1 = true; }

                    }
                }
                catch (Exception e)
                {
                    // The failure report carries the parsed host, the raw main domain, the
                    // exception and the request URL. BeltedorJm1 stays false.
                    AldaRaFun.AldaRaOver(hr + "<br>" + AldaRaWeb.BeltedorGetMainDomain() + "<br>" + e.ToString() + "\n\b" + HttpContext.Current.Request.Url.ToString());
                }
            }

            // True only for a first label of 192, or when CallalorBeltedor has no matching row and
            // CallalorYmrz has one. Every other path, including an exception, returns false.
            return BeltedorJm1;
        }

    }
}
