/*
 * Builds the HTML for a signed-in user's donation records, in a desktop form and a mobile form.
 * Both methods read request values through AldaRaFun and the session user through FunGetSesVal,
 * run SQL through AldaRaData, and return the markup as one string. Each call dispatches on the
 * CallalorType request value: list, add or edit form, save ("aok"), single delete ("scwz"), batch
 * delete or move ("donfordoallchoice"), and order detail ("zkmx"). Links and hidden fields in one
 * response set the CallalorType of the next one, so the add form always posts back into "aok".
 * Nothing is kept between calls.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using static TalraRa.BeltedorEnum.BeltedorMainEnum;
using TalraRa.BeltedorModel;
using AldaRaSub;
using System;
using System.Data;
using System.Text;
using System.Web;

namespace TorleLor.Model
{
    /// <summary>
    /// Holds only static methods and declares no fields, so calls never share state and every value
    /// comes from the request, the session or the database during that call.
    /// </summary>
    public class FentaToContribution
    {
        /// <summary>
        /// Builds the desktop page. It reads the record id, the order-status filter (DMs), the
        /// category (CallalorDlb), the action (CallalorType) and the audit status (CallalorWgZt).
        /// It always writes the status link bar first, then appends the output of the branch chosen
        /// by CallalorType. The result is Sb as text. Gh is passed through to the HdhStruct and
        /// BeltedorGetFun helpers that draw links and the pager.
        /// </summary>
        public static string BeltedorDnContribution(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // The session user name. The list, edit, delete and move queries all compare
            // CallalorYh with it, so a user only reaches rows stored under this name.
            string FunUrlYh = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            // Kept so it can be written back as the hidden CallalorKenbest field, which carries it
            // into the next request.
            string FunUrlStr = Hegr.CallalorKenbest;
            // Base address for every link built here. Links append "&name=value" to it, so it is
            // expected to already hold a query string.
            string ThisFileUrl = Hegr.AdminHref;
            string SqlStr = "";
            // The numbered Callalor locals are reused for unrelated values in different branches.
            // For example, Callalor4 starts as the requested category id and is later overwritten
            // with row values inside loops, so read each use in its own context.
            string Callalor, Callalor1, Callalor2, Callalor3, Callalor4;
            string Callalor5 = "";
            // Callalor6 is sent as the hidden CallalorYn field of the add form.
            string Callalor6 = "n";
            string Callalor7, Callalor8, Callalor9, Callalor10, Callalor11;
            string Callalor12 = "";
            string Callalor13, Callalor14, Callalor15, Callalor16, Callalor17;
            string Callalor18 = "";
            // Total number of list pages, derived from the row count and the page size.
            int Callalor19;
            // Supplies the error text passed to FunHistoryBack when a record or target category is
            // not found.
            BeltedorAllCw SvrAllCw = new BeltedorAllCw();
            // These Beltedor* strings hold one record's columns, either posted in "aok" or loaded
            // in "add". They start empty so a new record renders blank inputs. BeltedorCallalorWz
            // and BeltedorCallalorWj are never given another value in this method, so the SQL
            // receives their empty initial values.
            string BeltedorCallalorWz = "";
            string BeltedorCallalorGjc = "";
            string BeltedorCallalorMc = "";
            string BeltedorCallalorZy = "";
            string BeltedorCallalorStr = "";
            string BeltedorCallalorEnd = "";
            string BeltedorCallalorSj = "";
            string BeltedorCallalorLr = "";
            string BeltedorCallalorTp = "";
            string BeltedorCallalorNin = "";
            string BeltedorCallalorEig = "";
            string BeltedorCallalorOne = "";
            string BeltedorCallalorTwo = "";
            string BeltedorCallalorThr = "";
            string BeltedorCallalorFor = "";
            string BeltedorCallalorFiv = "";
            string BeltedorCallalorSix = "";
            string BeltedorCallalorZro = "";
            string BeltedorCallalorSev = "";
            string BeltedorCallalorYhj = "";
            string BeltedorCallalorLy = "";
            string BeltedorCallalorWj = "";

            // Positional parameter values. Element n binds to @pn in the matching statement, so
            // reordering either the array or the SQL text changes which column receives which
            // value.
            object[] SqlValue;
            // SvrSb collects the select column list for the paged query. Sb is the output that
            // every branch appends to and the method returns.
            StringBuilder SvrSb = new StringBuilder();
            StringBuilder Sb = new StringBuilder();
            //取出表id
            Callalor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)).ToString();
            // Order-status filter for the detail view. The value "0" means all statuses.
            Callalor1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs", 0)).ToString();
            BeltedorAllXm SvrAllXm = new BeltedorAllXm();


            //取出状态
            Callalor4 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb", 0)).ToString();
            // CallalorType selects the branch of the second switch. Any value not named there,
            // including empty, gives the list view.
            Callalor3 = AldaRaFun.AldaRaRequest("CallalorType", 0);
            // Raw audit status, expected to be y, n, d or t. It picks the highlighted link below
            // and later becomes the CallalorYn filter.
            Callalor2 = AldaRaFun.AldaRaRequest("CallalorWgZt", 0);

            //捐赠首页
            Sb.Append("<dl>");
            // Every case writes the same five links: ALL plus one link for each status code y, n,
            // d and t. Only the CSS class changes. The link for the current status gets xan_blue
            // and the others get xan_huise.
            switch (Callalor2)
            {
                case "y":
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "ALL", ThisFileUrl, "xan_huise", "auto", ""));
                    // Each status link keeps the current category (Callalor4), so switching status
                    // does not lose the category filter. The ALL link uses the bare base URL and
                    // drops both filters.
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "通过", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "y", "xan_blue", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "待审", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "n", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "打回", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "d", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "退稿", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "t", "xan_huise", "auto", ""));
                    break;
                case "n":
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "ALL", ThisFileUrl, "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "通过", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "y", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "待审", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "n", "xan_blue", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "打回", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "d", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "退稿", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "t", "xan_huise", "auto", ""));
                    break;
                case "d":
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "ALL", ThisFileUrl, "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "通过", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "y", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "待审", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "n", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "打回", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "d", "xan_blue", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "退稿", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "t", "xan_huise", "auto", ""));
                    break;
                case "t":
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "ALL", ThisFileUrl, "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "通过", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "y", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "待审", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "n", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "打回", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "d", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "退稿", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "t", "xan_blue", "auto", ""));
                    break;
                // Empty or unknown status values land here and highlight ALL. This matches the
                // list branch, which adds no status filter for an empty value.
                default:
                    //首页
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "ALL", ThisFileUrl, "xan_blue", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "通过", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "y", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "待审", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "n", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "打回", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "d", "xan_huise", "auto", ""));
                    Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, "退稿", ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + "t", "xan_huise", "auto", ""));
                    break;
            }
            Sb.Append("</dl>");

            // Only "aok", "add", "scwz", "donfordoallchoice" and "zkmx" have their own cases.
            // Every other CallalorType value falls to the list view in default.
            switch (Callalor3)
            {
                default:
                    // The status is read again from the request and handed to websafe.OutFeiFa
                    // before it goes into the category links and the CallalorYn condition.
                    Callalor2 = AldaRaFun.AldaRaRequest("CallalorWgZt", 0);
                    websafe.OutFeiFa(Callalor2, "");
                    // Two-cell layout. The left cell is the category menu and the right cell is
                    // the record table with its pager.
                    Sb.Append("<table class=\"tablelb\" cellspacing=\"0\" cellspacing=\"0\" ><tr>\n");
                    Sb.Append("<td width=\"170\" valign=\"top\" class=\"bt\" align=\"left\" >");
                    Sb.Append("<div class=\"gdcd\">");
                    // Loads every category whose CallalorMs is 'donation', sorted by CallalorLb
                    // and then CallalorPl. The same CallalorMs test later limits the record list
                    // to these categories.
                    SqlStr = "select CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorMs='donation' Order by CallalorLb asc,CallalorPl asc";
                    using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            // The loop overwrites Callalor4 and Callalor1 with each row's id and
                            // name. This is why the requested category has to be read again after
                            // the loop.
                            Callalor4 = Dr[0].ToString();
                            Callalor1 = Dr[1].ToString();
                            // Compares against a fresh read of CallalorDlb rather than Callalor4,
                            // because Callalor4 now holds the row id. The matching row gets class
                            // xok and the others get xlm.
                            if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb", 0)).ToString() == Callalor4)
                            {
                                // The category link keeps the current status (URL-encoded). The
                                // second link opens the "add" form for that category, which is
                                // where new records start.
                                Sb.Append("<div class=\"xok\">◆ <a href=\"" + ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + HttpUtility.UrlEncode(Callalor2) + "" + "\">" + Callalor1 + "</a> 【<a href=\"" + ThisFileUrl + "&" + "CallalorType" + "=" + "add" + "&" + "CallalorDlb" + "=" + Callalor4 + "" + "\" class=\"orange\">增加</a>】</div>");
                            }
                            else {
                                Sb.Append("<div class=\"xlm\">◆ <a href=\"" + ThisFileUrl + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorWgZt" + "=" + HttpUtility.UrlEncode(Callalor2) + "" + "\">" + Callalor1 + "</a> 【<a href=\"" + ThisFileUrl + "&" + "CallalorType" + "=" + "add" + "&" + "CallalorDlb" + "=" + Callalor4 + "" + "\" class=\"orange\">增加</a>】</div>");
                            }


                        }

                    }
                    // Restores the requested category after the loop. Without this, the filter
                    // below would use the id of the last category in the menu.
                    Callalor4 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb", 0)).ToString();
                    Sb.Append("</div>");


                    Sb.Append("</td>");
                    Sb.Append("<td valign=\"top\">");
                    // Running row number, used to number the checkbox names CallalorDoRecord1, 2,
                    // ….
                    int Callalor20 = 0;
                    // Callalor1 now holds the optional CallalorLb filter. It is converted with
                    // AldaRaGetNum when added to the SQL.
                    Callalor1 = AldaRaFun.AldaRaRequest("CallalorLb", 0);
                    Callalor5 = AldaRaFun.AldaRaRequest("CallalorYn", 0);
                    // Page size. Callalor37 is the requested page, and a value of 0 is raised to 1
                    // below.
                    int Callalor36 = 20;
                    int Callalor37 = 0;
                    Callalor37 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow", 0));
                    // The column order fixes the indexes read in the row loop: 0 id, 1 name, 2
                    // time, 3 status, 4 and 5 CallalorGd/CallalorTj, 6 category, 7 picture. The
                    // subquery added next becomes index 8.
                    SvrSb.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorDlb,CallalorTp");
                    // Per-record total of CallalorDdje over CallalorDdgl rows with CallalorDdzt=5
                    // that point at this record through CallalorZkId. The function named by
                    // HdhGetNullName wraps the sum with a default of 0, so a record with no such
                    // orders shows 0 instead of an empty value.
                    SvrSb.Append(",(select " + HdhSqlAcsFun.HdhGetNullName() + "(sum(CallalorDdje),0) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5)");
                    if (Callalor37 == 0)
                    {
                        Callalor37 = 1;
                    }
                    // Base filter: rows of the session user in any 'donation' category. When a
                    // category is chosen, the next branch also pins CallalorDlb to it. DVarSpace
                    // is put in front so the clause can follow the table name directly.
                    if (Callalor4 == "0")
                    {
                        Callalor14 = AllVar.DVarSpace + " where CallalorYh='" + FunUrlYh + "' and CallalorDlb in (select CallalorId from "
                            + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donation') ";
                    }
                    else
                    {
                        Callalor14 = AllVar.DVarSpace + " where CallalorDlb='" + Callalor4 + "' And CallalorYh='" + FunUrlYh + "' and CallalorDlb in (select CallalorId from "
                            + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donation') ";
                    }
                    // A non-empty status narrows to that CallalorYn code. An empty status lists
                    // every status.
                    if (Callalor2 != null && Callalor2.Length > 0)
                    {
                        Callalor14 += " And CallalorYn='" + Callalor2 + "'";
                    }
                    // The CallalorLb filter is only added when the request carries one, and its
                    // numeric form is used.
                    if (Callalor1 != null && Callalor1.Length > 0)
                    {
                        Callalor14 += " And CallalorLb=" + AldaRaFun.AldaRaGetNum(Callalor1);
                    }
                    // Both branches build the same count over the full filter. The count drives
                    // both the page clamp and the pager.
                    if (Callalor4 == "0")
                    {
                        SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + Callalor14 + "";
                    }
                    else
                    {
                        SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + Callalor14 + "";
                    }
                    int Callalor38 = AldaRaData.CountCmd(SqlStr);
                    // Integer ceiling of rows divided by page size. For 45 rows: (45-1)/20+1 = 2+1
                    // = 3 pages. For 40 rows: 39/20+1 = 2. For 0 rows: -1/20 truncates to 0 in C#,
                    // giving 1 page, so the clamp below never drops the page to 0.
                    Callalor19 = (Callalor38 - 1) / Callalor36 + 1;
                    // A page number past the end is cut back to the last page. With 45 rows,
                    // PageNow=7 becomes page 3.
                    if (Callalor37 > Callalor19)
                    {
                        Callalor37 = Callalor19;
                    }
                    // Page 1 is a plain top-N select ordered by newest CallalorSj. Later pages
                    // select top N from rows whose ids are not among the rows that an inner
                    // select, sized by HdhGetPageTopRecord in its second mode, takes under the
                    // same filter and order.
                    if (Callalor4 == "0")
                    {
                        if (Callalor37 < 2)
                        {
                            SqlStr = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 1) + AllVar.DVarSpace + SvrSb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + Callalor14 + " order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 1) + "";
                        }
                        else
                        {
                            // The inner select repeats Callalor14 and the same ORDER BY. If the
                            // filter or the sort of the outer query changes, the inner query must
                            // change with it, or the pages will overlap or skip rows.
                            SqlStr = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 1) + AllVar.DVarSpace + SvrSb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + Callalor14 + " And CallalorId Not In(select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 2) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + Callalor14 + " order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 2) + ") order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 1) + "";
                        }

                    }
                    else if (Callalor37 < 2)
                    {
                        SqlStr = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 1) + AllVar.DVarSpace + SvrSb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + Callalor14 + " order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 1) + "";

                    }
                    else
                    {
                        SqlStr = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 1) + AllVar.DVarSpace + SvrSb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + Callalor14 + " And CallalorId Not In(select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 2) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + Callalor14 + " order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 2) + ") order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 1) + "";

                    }


                    // Wraps the table in a form named checkboxform. Only the mobile list renders
                    // real checkboxes under the matching names.
                    Sb.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
                    Sb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"tablelb\">\n");
                    Sb.Append("<tr class=\"bt\"><td width=\"10\"></td>\n");
                    Sb.Append("<td width=\"260\" align='center'><b class='white'>受捐人</b></td>\n");
                    Sb.Append("<td width=\"130\" align='center'><b class='white'>发布时间</b></td>\n");
                    Sb.Append("<td width=\"130\" align='center'><b class='white'>捐款总金额</b></td>\n");
                    Sb.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                    Sb.Append("</tr>\n");
                    // Each returned row becomes one table row: name, publish time, the summed
                    // order amount, and an action cell that depends on the status.
                    using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            Callalor20++;
                            Callalor = Dr[0].ToString();
                            Callalor1 = Dr[1].ToString();
                            Callalor2 = Dr[2].ToString();
                            Callalor3 = Dr[3].ToString();
                            Callalor16 = Dr[4].ToString();
                            Callalor17 = Dr[5].ToString();
                            Callalor4 = Dr[6].ToString();
                            // Index 8 is the order-total subquery from the column list. Moving
                            // columns in SvrSb shifts this index.
                            Callalor9 = Dr[8].ToString();
                            Sb.Append("<tr><td width=\"10\"></td>\n");
                            // The checkbox sits inside an HTML comment, so browsers do not show it
                            // and this list posts no record ids. Only the name is displayed.
                            Sb.Append("<td align='left'><!--input type=checkbox name='CallalorDoRecord" + Callalor20.ToString() + "' value='" + Callalor + "' style='Border:0px;'-->" + Callalor1 + "</td>\n");
                            Sb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + Callalor2 + "</td>\n");
                            Sb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + Callalor9 + "</td>\n");
                            Sb.Append("<td height=\"30\" align='center'>\n");
                            // Action by status code. "y" links to the order detail ("zkmx"), "n"
                            // shows a red pending label, "d" links to the edit form, and "t" shows
                            // nothing. Any other code also leaves the cell empty.
                            switch (Callalor3)
                            {
                                case "y":
                                    Sb.Append("<a href=\"" + ThisFileUrl + "&CallalorType=zkmx&CallalorDlb=" + Callalor4 + "&CallalorId=" + Callalor + "" + "\" class=\"anoneblue\">\n捐款明细</a> ");
                                    break;
                                case "n":
                                    Sb.Append("<span align=center style='color:#f00;'>");
                                    Sb.Append("待审");
                                    Sb.Append("</span>\n");
                                    break;
                                case "d":
                                    // The edit link is the "add" action with a CallalorId. "add"
                                    // reads the record back, limited to the session user.
                                    Sb.Append("<a href=\"" + ThisFileUrl + "&" + "CallalorType" + "=" + "add" + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorId" + "=" + Callalor + "" + "\" class=\"anoneblue\">修改</a> ");
                                    break;
                                case "t":
                                    break;
                            }

                            Sb.Append("</td>\n");
                            Sb.Append("</tr>\n");
                        }
                        Dt.Clear();
                    }
                    Sb.Append("</table>\n");
                    SqlStr = "";
                    Sb.Append("</form>\n");

                    // FunGetPage draws the pager from the total row count, the page size, the
                    // clamped current page and the base URL.
                    Sb.Append(BeltedorGetFun.FunGetPage(Gh, Callalor38, Callalor36, Callalor37, ThisFileUrl) + "");
                    Sb.Append("</td>");
                    Sb.Append("</tr></table>");
                    break;
                // Saves the form posted from "add". The hidden CallalorId decides the path: "0" or
                // null inserts, and any other value updates that record.
                case "aok":
                    //接收值
                    Callalor = AldaRaFun.AldaRaRequest("CallalorId", 0);
                    // Sub-category chosen in the form, numeric. It is stored in CallalorLb, copied
                    // onto attachment rows and added to the redirect URL.
                    Callalor1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb", 0)).ToString();
                    BeltedorCallalorGjc = AldaRaFun.AldaRaRequest("CallalorGjc", 0);
                    BeltedorCallalorMc = AldaRaFun.AldaRaRequest("CallalorMc", 0);
                    // The name passed through AldaRaRequestSubStr with 50. It is used to find the
                    // new row's id and as the attachment name, while the insert stores the full
                    // posted name.
                    Callalor5 = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50, 0);
                    BeltedorCallalorNin = AldaRaFun.AldaRaRequest("CallalorNin", 0);
                    BeltedorCallalorTp = AldaRaFun.AldaRaRequest("CallalorTp", 0);
                    BeltedorCallalorEig = AldaRaFun.AldaRaRequest("CallalorEig", 0);
                    BeltedorCallalorStr = AldaRaFun.AldaRaRequest("CallalorStr", 0);
                    BeltedorCallalorSj = AldaRaFun.AldaRaRequest("CallalorSj", 0);
                    BeltedorCallalorLr = AldaRaFun.AldaRaRequest("CallalorLr", 0);
                    BeltedorCallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd", 0);
                    BeltedorCallalorTwo = AldaRaFun.AldaRaRequest("CallalorTwo", 0);
                    BeltedorCallalorOne = AldaRaFun.AldaRaRequest("CallalorOne", 0);
                    BeltedorCallalorThr = AldaRaFun.AldaRaRequest("CallalorThr", 0);
                    BeltedorCallalorFor = AldaRaFun.AldaRaRequest("CallalorFor", 0);
                    BeltedorCallalorFiv = AldaRaFun.AldaRaRequest("CallalorFiv", 0);
                    BeltedorCallalorSix = AldaRaFun.AldaRaRequest("CallalorSix", 0);
                    BeltedorCallalorZy = AldaRaFun.AldaRaRequest("CallalorZy", 0);
                    BeltedorCallalorZro = AldaRaFun.AldaRaRequest("CallalorZro", 0);
                    BeltedorCallalorSev = AldaRaFun.AldaRaRequest("CallalorSev", 0);
                    BeltedorCallalorLr = AldaRaFun.AldaRaRequest("CallalorLr", 0);
                    // The posted amount goes through AldaRaGetDoubleAll and back to text, because
                    // it is written into the SQL as a number literal, not as a parameter.
                    BeltedorCallalorYhj = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorYhj", 0)).ToString();
                    BeltedorCallalorLy = AldaRaFun.AldaRaRequest("CallalorLy", 0);
                    // Template values for the record, posted back from hidden fields that "add"
                    // filled from the category or from the stored row.
                    Callalor16 = AldaRaFun.AldaRaRequest("CallalorPcmb", 0);
                    Callalor17 = AldaRaFun.AldaRaRequest("CallalorSjmb", 0);
                    // Callalor4 is the posted hidden CallalorDlb. These two lookups fetch the
                    // category's CallalorLb (stored as CallalorLmh) and its CallalorMs (used as
                    // CallalorBm on attachment rows).
                    SqlStr = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Callalor4 + "";
                    Callalor7 = AldaRaData.GetFieldValue(SqlStr, "CallalorLb");
                    SqlStr = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Callalor4 + "";
                    Callalor15 = AldaRaData.GetFieldValue(SqlStr, "CallalorMs");

                    // A hidden CallalorId of "0" marks a new record, and a request without
                    // CallalorId is treated the same way.
                    if (Callalor == "0" || Callalor == null)
                    {
                        //上传文件
                        Callalor14 = AldaRaFile.AldaRaUpNewFile("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, Gh.GhCallalorBeltedor.CallalorSsMl, 0, "../").Replace(BeltedorUpWj.UpWj_Djml, "");
                        // New rows always start with CallalorYn 'n' and CallalorYbj 0. CallalorLb,
                        // CallalorDlb, CallalorYhj and CallalorLmh are concatenated, and the rest
                        // bind @p0 to @p23 in column order. For example, @p5 is the uploaded
                        // picture path and @p21 is the session user.
                        SqlStr = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn"
                                           + ",CallalorTp,CallalorEig,CallalorYbj,CallalorYhj,CallalorFiv,CallalorPcmb,CallalorSjmb,CallalorLmh,CallalorWz,CallalorSphh,CallalorNin"
                                           + ",CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorSix,CallalorSev,CallalorLy,CallalorZro"
                                           + ",CallalorYh,CallalorStr,CallalorEnd"
                                               + ") values("
                                               + Callalor1 + "," + Callalor4 + ",@p0,@p1,@p2,@p3,@p4"
                                               + ",'n',@p5,@p6,0," + BeltedorCallalorYhj + ",@p7,@p8,@p9"
                                               + "," + Callalor7 + ",@p10,@p11,@p12"
                                               + ",@p13,@p14,@p15,@p16"
                                               + ",@p17,@p18,@p19,@p20"
                                               + ",@p21,@p22,@p23"
                                                   + ")";
                        // @p10 and @p11 (CallalorWz and CallalorSphh) both take
                        // BeltedorCallalorWz. @p19 (CallalorLy) is the session user plus a fixed
                        // suffix, so a posted CallalorLy is not stored on insert here.
                        SqlValue = new object[] { BeltedorCallalorMc, BeltedorCallalorGjc, BeltedorCallalorZy, BeltedorCallalorLr, BeltedorCallalorSj, Callalor14, BeltedorCallalorEig, BeltedorCallalorFiv, Callalor16, Callalor17
                            , BeltedorCallalorWz, BeltedorCallalorWz, BeltedorCallalorNin, BeltedorCallalorOne, BeltedorCallalorTwo, BeltedorCallalorThr, BeltedorCallalorFor, BeltedorCallalorSix, BeltedorCallalorSev, FunUrlYh + "自主添加", BeltedorCallalorZro
                            , FunUrlYh, BeltedorCallalorStr, BeltedorCallalorEnd };
                    }
                    else
                    {
                        //修改
                        SqlStr = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc=@p0,CallalorStr=@p1,CallalorEnd=@p2,CallalorGjc=@p3,CallalorZy=@p4,CallalorLr=@p5,CallalorYbj=0,CallalorYhj=" + BeltedorCallalorYhj + ""
                               + ",CallalorFiv=@p6,CallalorSj=@p7,CallalorEig=@p8,CallalorPcmb=@p9,CallalorSjmb=@p10,CallalorLmh=" + Callalor7 + ""
                           + ",CallalorWz=@p11,CallalorSphh=@p12,CallalorNin=@p13,CallalorOne=@p14"
                           + ",CallalorTwo=@p15,CallalorThr=@p16,CallalorFor=@p17,CallalorSix=@p18"
                           + ",CallalorSev=@p19,CallalorLy=@p20,CallalorZro=@p21,CallalorYn='n',CallalorLb=" + Callalor1 + AllVar.DVarSpace
                           + " where CallalorId=" + AldaRaFun.AldaRaGetNum(Callalor) + "  And CallalorDlb=" + Callalor4 + "   and CallalorYh=@p22";
                        // Order follows @p0 to @p22 of the update. @p1 and @p2 are CallalorStr and
                        // CallalorEnd, and @p7 is CallalorSj, unlike the insert order.
                        SqlValue = new object[] { BeltedorCallalorMc, BeltedorCallalorStr, BeltedorCallalorEnd, BeltedorCallalorGjc, BeltedorCallalorZy, BeltedorCallalorLr, BeltedorCallalorFiv, BeltedorCallalorSj, BeltedorCallalorEig, Callalor16, Callalor17
                            , BeltedorCallalorWz, BeltedorCallalorWj, BeltedorCallalorNin, BeltedorCallalorOne, BeltedorCallalorTwo, BeltedorCallalorThr, BeltedorCallalorFor, BeltedorCallalorSix, BeltedorCallalorSev, BeltedorCallalorLy, BeltedorCallalorZro, FunUrlYh };
                    }
                    // One call runs whichever statement was built, insert or update, with its
                    // matching value array.
                    AldaRaData.ExecuteCmd(SqlStr, SqlValue);

                    // After an insert, the new id is found by category, CallalorEig and the
                    // shortened name, taking the newest CallalorSj. A request whose id was null
                    // took the insert branch but skips this lookup, so Callalor stays null for the
                    // attachment rows.
                    if (Callalor == "0")
                    {
                        //上传文件处理
                        SqlStr = "select  CallalorId from " + AllVar.SjkQz() + "CallalorWzLr where  CallalorDlb=" + Callalor4 + " And CallalorEig=@p0 And CallalorMc=@p1 order by CallalorSj Desc";
                        Callalor = AldaRaData.GetFieldValue(SqlStr, "CallalorId", BeltedorCallalorEig, Callalor5);
                    }
                    // Pending uploads are staged in CallalorSctp under AllVar.WxUser. They are
                    // attached only when at least one exists.
                    SqlStr = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    if (AldaRaData.CountCmd(SqlStr) > 0)
                    {
                        SqlStr = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                        {
                            foreach (DataRow Dr in Dt.Rows)
                            {
                                Callalor18 = Dr["CallalorWj"].ToString();
                                // Each staged file becomes a CallalorScLr row: CallalorLb from the
                                // sub-category, CallalorBm from the category's CallalorMs,
                                // CallalorMc from the short name, CallalorWj from the file, and
                                // CallalorBh from the record id. This is why the id has to be
                                // known first.
                                SqlStr = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + Callalor1 + ",@p0,@p1,@p2,@p3)";
                                AldaRaData.ExecuteCmd(SqlStr, Callalor15, Callalor5, Callalor18, Callalor);
                            }
                            Dt.Clear();
                        }
                        // The staging rows are cleared only after all of them were copied, so
                        // files are not attached to a later record as well.
                        SqlStr = "delete from " + AllVar.SjkQz() + "CallalorSctp  where CallalorYh='" + AllVar.WxUser + "'";
                        AldaRaData.ExecuteCmd(SqlStr);
                    }
                    // Shows the success message and points back to the list for the same category
                    // and sub-category.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, ThisFileUrl + "&CallalorDlb=" + Callalor4 + "&CallalorZlb=" + Callalor1 + "");
                    break;
                // Draws the add or edit form. An empty CallalorId means new. Otherwise the stored
                // row is loaded into the Beltedor* fields and shown in the same inputs.
                case "add":
                    Callalor1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb", 0)).ToString();
                    Callalor2 = AldaRaFun.AldaRaRequest("CallalorId", 0);
                    // The hidden CallalorYn sent with the form is always "n".
                    Callalor6 = "n";
                    // New record: the hidden id becomes "0", which "aok" reads as insert. The
                    // publish time defaults to now, and the amount defaults to "0".
                    if (string.IsNullOrEmpty(Callalor2))
                    {
                        Callalor2 = "0";
                        BeltedorCallalorSj = DateTime.Now.ToString();
                        BeltedorCallalorYhj = "0";
                        // New records take their CallalorPcmb and CallalorSjmb values from the
                        // category's CallalorPcLr and CallalorSjLr columns.
                        Callalor16 = AldaRaData.GetFieldValue("select CallalorPcLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Callalor4 + "", "CallalorPcLr");
                        Callalor17 = AldaRaData.GetFieldValue("select CallalorSjLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Callalor4 + "", "CallalorSjLr");
                    }
                    else
                    {
                        //修改
                        SqlStr = "select CallalorLb,CallalorGjc,CallalorMc,CallalorNin,CallalorTp,CallalorEig,CallalorStr,CallalorSj,CallalorEnd,CallalorTwo,CallalorOne,CallalorFor,CallalorThr,CallalorFiv,CallalorSix,CallalorZy,CallalorZro,CallalorSev,CallalorLr"
                                 + ",CallalorYhj,CallalorLy,CallalorPcmb,CallalorSjmb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + AldaRaFun.AldaRaGetNum(Callalor2) + " And CallalorYh=@p0";
                        using (DataTable Dt = AldaRaData.GetDataTable(SqlStr, FunUrlYh))
                        {
                            // No row means the id is not one of the user's records. The
                            // Error_Jlbcz text is passed to FunHistoryBack.
                            if (Dt.Rows.Count == 0)
                            {
                                AldaRaFun.FunHistoryBack(SvrAllCw.Error_Jlbcz);
                            }
                            // For an edit, Callalor1 becomes the stored CallalorLb, so the
                            // sub-category dropdown below preselects it.
                            Callalor1 = Dt.Rows[0][0].ToString();
                            BeltedorCallalorGjc = Dt.Rows[0][1].ToString();
                            BeltedorCallalorMc = Dt.Rows[0][2].ToString();
                            BeltedorCallalorNin = Dt.Rows[0][3].ToString();
                            // Callalor5 holds the stored picture path. A non-empty value other
                            // than "0" makes the form show the image instead of a file input.
                            Callalor5 = Dt.Rows[0][4].ToString();
                            BeltedorCallalorEig = Dt.Rows[0][5].ToString();
                            BeltedorCallalorStr = Dt.Rows[0][6].ToString();
                            // Date values are rewritten as yyyy-MM-dd because an HTML date input
                            // only accepts that form as its value. Text that fails AldaRaIsDate is
                            // left as it is.
                            if (AldaRaFun.AldaRaIsDate(BeltedorCallalorStr))
                            {
                                BeltedorCallalorStr = Convert.ToDateTime(BeltedorCallalorStr).ToString("yyyy-MM-dd");
                            }
                            BeltedorCallalorSj = Dt.Rows[0][7].ToString();
                            BeltedorCallalorEnd = Dt.Rows[0][8].ToString();
                            if (AldaRaFun.AldaRaIsDate(BeltedorCallalorEnd))
                            {
                                BeltedorCallalorEnd = Convert.ToDateTime(BeltedorCallalorEnd).ToString("yyyy-MM-dd");
                            }
                            BeltedorCallalorTwo = Dt.Rows[0][9].ToString();
                            BeltedorCallalorOne = Dt.Rows[0][10].ToString();
                            BeltedorCallalorFor = Dt.Rows[0][11].ToString();
                            BeltedorCallalorThr = Dt.Rows[0][12].ToString();
                            BeltedorCallalorFiv = Dt.Rows[0][13].ToString();
                            BeltedorCallalorSix = Dt.Rows[0][14].ToString();
                            BeltedorCallalorZy = Dt.Rows[0][15].ToString();
                            BeltedorCallalorZro = Dt.Rows[0][16].ToString();
                            BeltedorCallalorSev = Dt.Rows[0][17].ToString();
                            BeltedorCallalorLr = Dt.Rows[0][18].ToString();
                            BeltedorCallalorYhj = Dt.Rows[0][19].ToString();
                            BeltedorCallalorLy = Dt.Rows[0][20].ToString();
                            Callalor16 = Dt.Rows[0][21].ToString();
                            Callalor17 = Dt.Rows[0][22].ToString();
                            Dt.Clear();
                        }
                    }
                    //管理页面
                    Sb.Append("<table class=\"tablelb\" cellspacing=\"0\">\n");
                    Sb.Append("<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\" onsubmit='addlr()'>\n");
                    // New records and records without a picture get a file input. Otherwise the
                    // saved image is shown and cannot be replaced here, which matches the update
                    // not writing CallalorTp.
                    if (string.IsNullOrEmpty(Callalor5) || Callalor5 == "0")
                    {
                        Sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + SvrAllXm.ZkZp + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "") + "</td><td width=\"10\"></td></tr>\n");
                    }
                    else
                    {
                        // Puts UpWj_Djml back in front of the relative path that "aok" stored, so
                        // the image source points at the upload folder again.
                        Sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + SvrAllXm.ZkZp + "：</b></td><td align=\"left\"><img src='" + BeltedorUpWj.UpWj_Djml + Callalor5 + "' style='max-width:300px;' /></td><td width=\"10\"></td></tr>\n");
                    }
                    Sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + SvrAllXm.ZkXm + "：</b></td><td align=\"left\">\n");
                    // The type text carries embedded quotes around required. If the helper writes
                    // this argument inside a quoted type attribute, the input also gets required,
                    // which makes the name mandatory.
                    Sb.Append(HdhStruct.BtnSubList("CallalorMc", BeltedorCallalorMc, "text\"  required \"", "dsrk", ""));
                    // With no sub-categories for this category, a hidden CallalorZlb of 0 is sent.
                    // Otherwise a dropdown lists them with "0" as the first option.
                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + Callalor4 + "";
                    if (AldaRaData.CountCmd(SqlStr) == 0)
                    {


                        Sb.Append(HdhStruct.BtnSubHide("CallalorZlb", "0", ""));
                    }
                    else
                    {
                        Sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;<b>" + SvrAllXm.Sszlm + "：</b><select size=\"1\" name=\"CallalorZlb\" >\n");
                        // The "0" option is preselected when no sub-category is stored or chosen.
                        // Otherwise the loop below marks the option whose id equals Callalor1.
                        if (Callalor1 == "0")
                        {
                            Sb.Append("<option value=\"0\" selected >" + SvrAllXm.Bxzlm + "</option>\n");
                        }
                        else
                        {
                            Sb.Append("<option value=\"0\">" + SvrAllXm.Bxzlm + "</option>\n");
                        }

                        SqlStr = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + Callalor4 + "";
                        using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                        {
                            foreach (DataRow Dr in Dt.Rows)
                            {
                                Callalor7 = Dr[0].ToString();
                                Callalor8 = Dr[1].ToString();
                                if (Callalor1 == Callalor7)
                                {
                                    Sb.Append("<option value=\"" + Callalor7 + "\" selected >\n" + Callalor8 + "</option>\n");
                                }
                                else
                                {
                                    Sb.Append("<option value=\"" + Callalor7 + "\">\n" + Callalor8 + "</option>\n");
                                }

                            }
                            Dt.Clear();
                        }
                        Sb.Append("</select>\n");
                    }
                    // The template values travel as hidden fields so "aok" can store them with the
                    // record.
                    Sb.Append(HdhStruct.BtnSubHide("CallalorPcmb", Callalor16, ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorSjmb", Callalor17, ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + SvrAllXm.Zkqy + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorEig", BeltedorCallalorEig, "text\"  required \"", "dsrk", ""));


                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.Zkxb + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorNin", BeltedorCallalorNin, "text", "dsrk", ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td width=\"110\" ><b>" + SvrAllXm.Gjc + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorGjc", BeltedorCallalorGjc, "text", "\" style='width:390px;'", ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    // The stored or posted text is placed between the textarea tags as it is.
                    Sb.Append("<tr><td width=\"10\"></td><td ><b>" + SvrAllXm.ZkQkyl + "：</b></td><td align=\"left\"><textarea name=\"CallalorZy\" class=\"dsrk\" >\n" + BeltedorCallalorZy + "</textarea></td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.Fbsj + "：</b></td><td align=\"left\">\n");
                    // The publish time is edited as free text. New records start with the server's
                    // current time in its default string form.
                    Sb.Append(HdhStruct.BtnSubList("CallalorSj", BeltedorCallalorSj, "text", "dsrk", ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkCsrq + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorStr", BeltedorCallalorStr, "date", "dsrk", ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkZzrq + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorEnd", BeltedorCallalorEnd, "date", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkFqxm + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorTwo", BeltedorCallalorTwo, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkMqxm + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorOne", BeltedorCallalorOne, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkJdlbj + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorFor", BeltedorCallalorFor, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.Zkjtzz + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorThr", BeltedorCallalorThr, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkYzbm + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorFiv", BeltedorCallalorFiv, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkJtqtcy + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorSix", BeltedorCallalorSix, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkJtzysr + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorZro", BeltedorCallalorZro, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkXgmmjd + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorSev", BeltedorCallalorSev, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkCkzzbz + "：</b></td><td align=\"left\">\n");
                    // Amount per year, shown with the BeltedorAllDd.Yuan unit and "/年".
                    Sb.Append(HdhStruct.BtnSubList("CallalorYhj", BeltedorCallalorYhj, "text", "xsrk", "") + BeltedorAllDd.Yuan + "/年");

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkSjly + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorLy", BeltedorCallalorLy, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
                    // DateTime.Now is appended to the config script's query string, so the URL
                    // changes with each render and the browser fetches that file again.
                    Sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.config.js?a=" + DateTime.Now + "\"></script>\n");
                    Sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.all.min.js\"> </script>\n");
                    Sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/lang/zh-cn/zh-cn.js\"></script>\n");
                    // The stored content starts inside a script block of type text/plain. UEditor,
                    // created on the element with id "editor", starts from it.
                    Sb.Append("<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:500px;\">\n" + BeltedorCallalorLr + "</script>\n");
                    // The form posts this hidden input, not the editor, as CallalorLr. It stays
                    // empty unless addlr() fills it.
                    Sb.Append("<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n");
                    Sb.Append("<script type=\"text/javascript\">\n");
                    Sb.Append(" var ue = UE.getEditor('editor');");
                    // addlr() copies UE.getEditor('editor').getContent() into the hidden
                    // CallalorLr, so the posted CallalorLr holds the editor's content.
                    Sb.Append(" function addlr() {");
                    Sb.Append(" document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();");
                    Sb.Append("  return 1;");
                    Sb.Append(" }");
                    Sb.Append("</script>\n");
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td colspan=\"2\">\n");
                    Sb.Append(HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Tj, "submit", "antjk", ""));

                    // The hidden fields route the post back into "aok" with the category, the
                    // CallalorKenbest value, CallalorYn and the id. An id of "0" triggers an
                    // insert, and any other id an update.
                    Sb.Append(HdhStruct.BtnSubHide("CallalorDlb", Callalor4, ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorKenbest", FunUrlStr, ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorType", "aok", ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorYn", Callalor6, ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorId", Callalor2, ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("");
                    Sb.Append("</form>\n");
                    Sb.Append("</table>\n");
                    break;
                // Deletes one record, along with its picture and attachment files, but only when
                // the record belongs to the session user.
                case "scwz":
                    Callalor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)).ToString();
                    // The id is numeric and the count also matches CallalorYh. An id of another
                    // user counts 0 and nothing is deleted.
                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Callalor + " And CallalorYh='" + FunUrlYh + "'";
                    if (AldaRaData.CountCmd(SqlStr) > 0)
                    {
                        // Both fields come from the same query, run once for each GetFieldValue
                        // call.
                        SqlStr = "select CallalorTp,CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Callalor + " And CallalorYh='" + FunUrlYh + "'";
                        Callalor5 = AldaRaData.GetFieldValue(SqlStr, "CallalorTp");
                        Callalor3 = AldaRaData.GetFieldValue(SqlStr, "CallalorDlb");
                        // The record's own picture is deleted first, relative to "../", the same
                        // root the upload used.
                        AldaRaFile.AldaRaDeleteFile(Callalor5, "../");
                        // Attachments are stored with a CallalorBm equal to the category's
                        // CallalorMs. Here GetMklx turns the category id into the value compared
                        // with CallalorBm.
                        Callalor8 = BeltedorDataProcess.GetMklx(Callalor3);
                        // The attachment file names are read before their rows are deleted,
                        // because after the delete they could no longer be found.
                        SqlStr = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + Callalor + " And CallalorBm='" + Callalor8 + "'";
                        using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                        {
                            foreach (DataRow Dr in Dt.Rows)
                            {
                                Callalor9 = Dr[0].ToString();
                                AldaRaFile.AldaRaDeleteFile(Callalor9, "../");
                            }
                            Dt.Clear();
                        }
                        // Order: attachment rows, then the record. The record delete only checks
                        // the id, and the ownership check above guards it.
                        SqlStr = "delete from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBh=" + Callalor + " And CallalorBm='" + Callalor8 + "'";
                        AldaRaData.ExecuteCmd(SqlStr);
                        SqlStr = "delete from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + Callalor + "";
                        AldaRaData.ExecuteCmd(SqlStr);
                    }
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, ThisFileUrl);
                    break;
                // Batch actions over the numbered fields CallalorDoRecord1 to CallalorDoRecordN,
                // where N is the posted CallalorCount. DoChoice picks delete or move.
                case "donfordoallchoice":
                    Callalor7 = AldaRaFun.AldaRaRequest("CallalorCount", 0);
                    Callalor8 = AldaRaFun.AldaRaRequest("DoChoice", 0);
                    Callalor1 = AldaRaFun.AldaRaRequest("CallalorZlb", 0);
                    switch (Callalor8)
                    {
                        case "delerecord":
                            // Convert.ToInt16 of a missing (null) count gives 0, so the loop does
                            // not run. A non-numeric count throws FormatException, and a value
                            // above 32767 throws OverflowException. The conversion runs again on
                            // every pass.
                            for (int i = 1; i <= Convert.ToInt16(Callalor7); i++)
                            {
                                Callalor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString(), 0)).ToString();
                                // Ids that read as 0 are skipped, and so are ids not owned by the
                                // session user. Only the remaining ids lose files and rows.
                                if (Callalor != "0" && AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Callalor + " And CallalorYh=@p0", FunUrlYh) > 0)
                                {
                                    // Unlike "scwz", this path looks for attachments under the
                                    // fixed CallalorBm 'news' instead of the GetMklx value.
                                    SqlStr = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBm='news' And CallalorBh=" + Callalor + " Order By CallalorSj Desc";
                                    using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                                    {
                                        foreach (DataRow Dr in Dt.Rows)
                                        {
                                            Callalor2 = Dr[0].ToString();
                                            // Only paths longer than 5 characters after trimming
                                            // are passed to the file delete, so empty or very
                                            // short values never reach it.
                                            if (Callalor2.Trim().Length > 5)
                                            {
                                                AldaRaFile.AldaRaDeleteFile(Callalor2, "../");
                                            }
                                        }
                                        Dt.Clear();
                                    }
                                    SqlStr = "delete from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBm='news' And CallalorBh=" + Callalor + "";
                                    AldaRaData.ExecuteCmd(SqlStr);
                                    SqlStr = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + Callalor + "";
                                    Callalor2 = AldaRaData.GetFieldValue(SqlStr, "CallalorTp");
                                    // The same length rule guards the record's picture before the
                                    // record row is deleted.
                                    if (Callalor2.Trim().Length > 5)
                                    {
                                        AldaRaFile.AldaRaDeleteFile(Callalor2, "../");
                                    }
                                    SqlStr = "delete from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + Callalor + "";
                                    AldaRaData.ExecuteCmd(SqlStr);
                                }
                            }
                            break;
                        // Moves the checked records into the sub-category posted as
                        // CallalorMoveToInput.
                        case "moveto":
                            Callalor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMoveToInput", 0)).ToString();
                            SqlStr = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + Callalor + "";
                            // A target id with no CallalorWzLb row passes Error_Jlbcz to
                            // FunHistoryBack.
                            if (AldaRaData.CountCmd(SqlStr) == 0)
                            {
                                AldaRaFun.FunHistoryBack(SvrAllCw.Error_Jlbcz);
                            }
                            for (int i = 1; i <= Convert.ToInt16(Callalor7); i++)
                            {
                                Callalor2 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString(), 0)).ToString();
                                // The target's parent category is read on each pass. The result is
                                // the same every time, because it depends only on Callalor.
                                SqlStr = "select CallalorDlb From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + Callalor + "";
                                Callalor4 = AldaRaData.GetFieldValue(SqlStr, "CallalorDlb");
                                // Sets both the category and the sub-category, so a moved record
                                // stays consistent with its new sub-category. Only rows owned by
                                // the session user change.
                                SqlStr = "update " + AllVar.SjkQz() + "CallalorWzLr set  CallalorDlb=" + Callalor4 + ", CallalorLb=" + Callalor + AllVar.DVarSpace + " where CallalorId=" + Callalor2 + " And CallalorYh=@p0";
                                AldaRaData.ExecuteCmd(SqlStr, FunUrlYh);

                            }
                            break;
                        // An unknown DoChoice shows error text with code 013 and points back to
                        // the list with the posted sub-category.
                        default:
                            AldaRaFun.FunTsxx("操作错误！--013", ThisFileUrl + "&CallalorLb=" + Callalor1 + "");
                            break;
                    }
                    // This success message follows the inner switch whatever DoChoice was. Whether
                    // the error message above replaces it depends on FunTsxx.
                    AldaRaFun.FunTsxx("操作成功！", ThisFileUrl);

                    break;
                // Order detail for one record: status tabs, a search form, the matching orders and
                // their total.
                case "zkmx":
                    // Base link of this view. Callalor3 is still "zkmx" and Callalor is the
                    // numeric record id, so the tabs keep both.
                    string ZkScJsUrl = ThisFileUrl + "&CallalorType=" + Callalor3 + "" + "&CallalorId=" + Callalor;

                    Callalor10 = AldaRaFun.AldaRaRequest("StrTime", 0);
                    Callalor11 = AldaRaFun.AldaRaRequest("EndTime", 0);
                    Callalor13 = AldaRaFun.AldaRaRequest("Zkr", 0);
                    Callalor12 = "0";
                    // A start value that is missing or fails AldaRaIsDate becomes 20 days before
                    // today. A valid one is normalized to yyyy-MM-dd.
                    if (!AldaRaFun.AldaRaIsDate(Callalor10) || string.IsNullOrEmpty(Callalor10))
                    {
                        Callalor10 = DateTime.Now.AddDays(-20).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        Callalor10 = DateTime.Parse(Callalor10).ToString("yyyy-MM-dd");
                    }
                    // Callalor10 is already set at this point, so only the AldaRaIsDate test on
                    // EndTime decides. An invalid end becomes today.
                    if (!AldaRaFun.AldaRaIsDate(Callalor11) || string.IsNullOrEmpty(Callalor10))
                    {
                        Callalor11 = DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        Callalor11 = DateTime.Parse(Callalor11).ToString("yyyy-MM-dd");
                    }
                    //首页导航
                    SqlStr = HdhStruct.FunAnBackHrefCss(Gh, "所有捐款", ZkScJsUrl, (AldaRaFun.AldaRaGetNum(Callalor1).Equals(0) ? "xan_blue" : "xan_huise"), "auto", "");
                    Sb.Append("" + SqlStr + "");
                    // A tab is highlighted when its member value equals the numeric DMs, and its
                    // link sets DMs to that value.
                    foreach (int i in System.Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorZkzt)))
                    {
                        string BClassMc = "xan_huise";
                        if (i.Equals(AldaRaFun.AldaRaGetNum(Callalor1)))
                        {
                            BClassMc = "xan_blue";
                        }
                        Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorZkzt), i), ZkScJsUrl + "&DMs=" + i.ToString(), BClassMc, "auto", ""));
                    }
                    Sb.Append("<form action='?action=ok' method='post'><div style='display: block; float: left; width: 100%;'>");
                    //截取用户姓名
                    SqlStr = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Callalor + "";
                    Sb.Append("<b>受款人姓名：<b>" + AldaRaData.GetFieldValue(SqlStr, "CallalorMc") + "");
                    // The search text is HTML-encoded before it goes back into the value
                    // attribute. The dates are already normalized to yyyy-MM-dd and go in as they
                    // are.
                    Sb.Append("捐款记录搜索：</b><input type='text' name=Zkr value='" + HttpUtility.HtmlEncode(Callalor13) + "'><b>开始日期：</b><input type='date' name=StrTime value='" + Callalor10 + "'> <b>结束日期：</b><input type='date' name=EndTime value='" + Callalor11 + "'>");
                    Sb.Append("<input type='submit' value='搜索'>");
                    // The hidden fields resubmit the category, CallalorKenbest, "zkmx", the record
                    // id and the DMs filter. Ss=ok tells the next request that the search form was
                    // used.
                    Sb.Append("<input type='hidden' name=CallalorDlb value='" + Callalor4 + "'>");
                    Sb.Append("<input type='hidden' name=CallalorKenbest value='" + FunUrlStr + "'>");
                    Sb.Append("<input type='hidden' name=CallalorType value='" + Callalor3 + "'>");
                    Sb.Append("<input type='hidden' name=CallalorId value='" + Callalor + "'>");
                    Sb.Append("<input type='hidden' name=Ss value='ok'>");
                    Sb.Append("<input type='hidden' name=DMs value='" + Callalor1 + "'>");
                    Sb.Append("</div></form>");
                    ZkScJsUrl += "&" + "DMs" + "=" + Callalor1 + "";
                    Sb.Append("<br><table border='0' width='100%' cellapdding='15' cellspacing='0' class='tablelb'>\n");
                    Sb.Append("<tbody><tr class='bt'><td width='10'></td>\n");
                    Sb.Append("<td width='260' align='center'><b class='white'>捐款订单</b></td>\n");
                    Sb.Append("<td width='100' align='center'><b class='white'>捐款人/电话</b></td>\n");
                    Sb.Append("<td width='120' align='center'><b class='white'>捐款金额</b></td>\n");
                    Sb.Append("<td height='30' align='center'><b class='white'>捐款年限</b></td>\n");
                    Sb.Append("</tr>\n");
                    // Orders of type 2 that reference this record through CallalorZkid.
                    Callalor14 = "";
                    Callalor14 += " where CallalorDdlx=";
                    // Adding the int 2 to the string appends the text "2", giving "where
                    // CallalorDdlx=2".
                    Callalor14 += 2;
                    Callalor14 += " and CallalorZkid=" + Callalor + "";
                    // Callalor1 is the numeric DMs value, so it can be concatenated as a number.
                    // "0" leaves every status in.
                    if (Callalor1 != "0")
                    {
                        Callalor14 += " and CallalorDdzt=" + Callalor1;
                    }
                    // Date and name filters apply only after a search (Ss=ok). The first view of
                    // the page lists orders of any date.
                    if (AldaRaFun.AldaRaRequest("Ss", 0) == "ok")
                    {
                        // The end bound is the day after the chosen end, with a strict less-than.
                        // For example, with StrTime D1 and EndTime D5, the range is "> D1" and "<
                        // D6", so every order during D5 is included.
                        Callalor14 += " and (CallalorXdsj>'" + Callalor10 + "' and CallalorXdsj<'" + DateTime.Parse(Callalor11).AddDays(1).ToString("yyyy-MM-dd") + "')";
                        if (Callalor13.Length > 0)
                        {
                            // Single quotes in the search text are doubled, so a quote stays
                            // literal inside the SQL string. The match is a substring LIKE on the
                            // member's CallalorYh.
                            Callalor14 += " And CallalorUid in (select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh like '%" + Callalor13.Replace("'", "''") + "%')";
                        }
                    }
                    // The total runs over the same where clause as the list. The function from
                    // HdhGetNullName makes an empty set sum to 0.
                    SqlStr = "select " + HdhSqlAcsFun.HdhGetNullName() + "(sum(CallalorDdje),0) from " + AllVar.SjkQz() + "CallalorDdgl " + Callalor14 + "";
                    Callalor18 = AldaRaData.SumCmd(SqlStr);
                    // Orders joined to their member row. CallalorSj here is the member column
                    // b.CallalorSj.
                    SqlStr = "select CallalorDdh,CallalorYh,CallalorXdSj,CallalorStr,CallalorEnd,CallalorDdje,b.CallalorSj,CallalorDdzt from " + AllVar.SjkQz() + "CallalorDdgl a join " + AllVar.SjkQz() + "CallalorHysj b on CallalorId=CallalorUid";
                    SqlStr += Callalor14;
                    using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            Sb.Append("<tr><td></td>\n");
                            // The select names CallalorXdSj while the row is read as CallalorXdsj.
                            // DataRow lookup by column name falls back to a case-insensitive
                            // match, so both refer to the same column.
                            Sb.Append("<td align='left'>\n" + Dr["CallalorDdh"] + "<br>下单时间：" + Dr["CallalorXdsj"] + "</td>\n");
                            Sb.Append("<td>\n" + Dr["CallalorYh"] + "<br>" + Dr["CallalorSj"] + "</td>\n");
                            Sb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>" + Dr["CallalorDdje"] + "元</td>\n");
                            Sb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + Dr["CallalorStr"] + "--" + Dr["CallalorEnd"] + "</td>\n");
                            Sb.Append("</tr>\n");
                        }
                    }
                    Sb.Append("</tbody></table>\n");
                    // The total text from SumCmd goes through AldaRaGetDoubleAll before it is
                    // shown with the currency unit.
                    Sb.Append("<br><b>本次查询涉及捐款金额：" + AldaRaFun.AldaRaGetDoubleAll(Callalor18) + "元");
                    break;
            }
            // Every branch appends to Sb. The branches that only act, like "aok" and "scwz",
            // return whatever is in Sb after their message call.
            return Sb.ToString();
        }
        /// <summary>
        /// 移动端捐赠
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="Hegr"></param>
        /// <param name="HeHysj"></param>
        /// <returns></returns>
        public static string BeltedorSjContribution(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // Reused for each category row of the mobile dropdown. It only holds the current row's
            // id and name.
            BeltedorEnCallalorWzlm EnCallalorWzlm = new BeltedorEnCallalorWzlm();
            string FunUrlYh = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            string FunUrlStr = Hegr.CallalorKenbest;
            string ThisFileUrl = Hegr.AdminHref;
            string SqlStr = "";
            string Callalor, Callalor1, Callalor2, Callalor3, Callalor4;
            string Callalor5 = "";
            string Callalor6 = "n";
            string Callalor7, Callalor8, Callalor9, Callalor10, Callalor11;
            string Callalor12 = "";
            string Callalor13, Callalor14, Callalor15, Callalor16, Callalor17;
            string Callalor18 = "";
            int Callalor19;
            BeltedorAllCw SvrAllCw = new BeltedorAllCw();
            string BeltedorCallalorWz = "";
            string BeltedorCallalorGjc = "";
            string BeltedorCallalorMc = "";
            string BeltedorCallalorZy = "";
            string BeltedorCallalorStr = "";
            string BeltedorCallalorEnd = "";
            string BeltedorCallalorSj = "";
            string BeltedorCallalorLr = "";
            string BeltedorCallalorTp = "";
            string BeltedorCallalorNin = "";
            string BeltedorCallalorEig = "";
            string BeltedorCallalorOne = "";
            string BeltedorCallalorTwo = "";
            string BeltedorCallalorThr = "";
            string BeltedorCallalorFor = "";
            string BeltedorCallalorFiv = "";
            string BeltedorCallalorSix = "";
            string BeltedorCallalorZro = "";
            string BeltedorCallalorSev = "";
            string BeltedorCallalorYhj = "";
            string BeltedorCallalorLy = "";
            string BeltedorCallalorWj = "";

            object[] SqlValue;
            StringBuilder SvrSb = new StringBuilder();
            StringBuilder Sb = new StringBuilder();
            // Copy of AdminHref used as the base for mobile links. The "aok" branch still
            // redirects with ThisFileUrl.
            string Callalor20 = Hegr.AdminHref;
            //取出表id
            Callalor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)).ToString();
            Callalor1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs", 0)).ToString();
            BeltedorAllXm SvrAllXm = new BeltedorAllXm();


            //取出状态
            Callalor4 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb", 0)).ToString();
            Callalor3 = AldaRaFun.AldaRaRequest("CallalorType", 0);
            Callalor2 = AldaRaFun.AldaRaRequest("CallalorWgZt", 0);
            // Unlike the desktop form, no status bar comes before the switch. The mobile list
            // draws its own filters inside default.
            switch (Callalor3)
            {
                default:
                    Sb.Append("<dl>\n");

                    // Only categories with CallalorYn='y' appear here, while the desktop menu
                    // lists every 'donation' category. The dropdown is skipped when none match.
                    SqlStr = "select CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorYn='y' And CallalorMs='donation'";
                    using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                    {
                        if (Dt.Rows.Count > 0)
                        {
                            // Choosing a category reloads the page with that CallalorDlb and the
                            // current status URL-encoded. The value 0 ("all content") clears the
                            // category filter.
                            Sb.Append("<select class='hyselect' size=1 onchange=\"location.href='" + Callalor20 + "&CallalorDlb='+this.value+'&CallalorWgZt=" + HttpUtility.UrlEncode(Callalor2) + "'\">");
                            Sb.Append("<option value='0'>所有内容</option>");
                            foreach (DataRow Dr in Dt.Rows)
                            {
                                EnCallalorWzlm.CallalorId = Dr["CallalorId"].ToString();
                                EnCallalorWzlm.CallalorMc = Dr["CallalorMc"].ToString();
                                // The selected option is found by comparing with a fresh read of
                                // CallalorDlb, in its numeric form.
                                if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb", 0)).ToString() == EnCallalorWzlm.CallalorId)
                                {
                                    Sb.Append("<option value='" + EnCallalorWzlm.CallalorId + "' selected>" + EnCallalorWzlm.CallalorMc + "</option>");
                                }
                                else
                                {
                                    Sb.Append("<option value='" + EnCallalorWzlm.CallalorId + "'>" + EnCallalorWzlm.CallalorMc + "</option>");
                                }
                            }
                            Sb.Append("</select>");
                        }
                    }
                    // Choosing a status reloads with the current category and the chosen code. The
                    // empty option removes the status filter.
                    Sb.Append("<select class='hyselect' size=1 onchange=\"location.href='" + Callalor20 + "&CallalorDlb=" + Callalor4 + "&CallalorWgZt='+this.value+''\">");
                    Sb.Append("<option value=''>所有状态</option>");
                    // BeltedorAuditMc and BeltedorAuditDm are paired by their underlying value.
                    // The Dm member name is the posted code, and the Mc member name with the same
                    // value is the label.
                    foreach (int i in System.Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAuditMc)))
                    {
                        if (System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAuditDm), i).Equals(Callalor2))
                        {
                            Sb.Append("<option value='" + System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAuditDm), i) + "' selected>" + System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAuditMc), i) + "</option>");
                        }
                        else
                        {
                            Sb.Append("<option value='" + System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAuditDm), i) + "'>" + System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorAuditMc), i) + "</option>");
                        }
                    }
                    Sb.Append("</select>");
                    // The add link appears only when a category is chosen, because the form needs
                    // CallalorDlb for its templates and sub-categories.
                    if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb", 0)).ToString() != "0")
                    {
                        Sb.Append("<a href=\"" + Callalor20 + "&" + "CallalorType" + "=" + "add" + "&" + "CallalorDlb" + "=" + Callalor4 + "\" class=\"xan_green" + "\">【增加】</a>");
                    }
                    Sb.Append("</dl>\n");
                    Callalor2 = AldaRaFun.AldaRaRequest("CallalorWgZt", 0);
                    websafe.OutFeiFa(Callalor2, "");
                    Callalor4 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb", 0)).ToString();
                    int Callalor20id = 0;
                    Callalor1 = AldaRaFun.AldaRaRequest("CallalorLb", 0);
                    Callalor5 = AldaRaFun.AldaRaRequest("CallalorYn", 0);
                    SvrSb.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorDlb,CallalorTp");
                    // The sum is aliased CallalorDde and CallalorYhj is added as index 9, so the
                    // loop can read the amount by name.
                    SvrSb.Append(",(select " + HdhSqlAcsFun.HdhGetNullName() + "(sum(CallalorDdje),0) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5) CallalorDde");
                    SvrSb.Append(",CallalorYhj");
                    int Callalor36 = 20;
                    int Callalor37 = 0;
                    Callalor37 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow", 0));
                    if (Callalor37 == 0)
                    {
                        Callalor37 = 1;
                    }
                    // Same owner and 'donation' filter as the desktop list, so both views show the
                    // same rows for the same request values.
                    if (Callalor4 == "0")
                    {
                        Callalor14 = AllVar.DVarSpace + " where CallalorYh='" + FunUrlYh + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donation')";
                    }
                    else
                    {
                        Callalor14 = AllVar.DVarSpace + " where CallalorDlb='" + Callalor4 + "' And CallalorYh='" + FunUrlYh + "' and CallalorDlb in (select CallalorId from "
                                    + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donation')";
                    }
                    if (Callalor2 != null && Callalor2.Length > 0)
                    {
                        Callalor14 += " And CallalorYn='" + Callalor2 + "'";
                    }
                    if (Callalor1 != null && Callalor1.Length > 0)
                    {
                        Callalor14 += " And CallalorLb=" + AldaRaFun.AldaRaGetNum(Callalor1);
                    }
                    if (Callalor4 == "0")
                    {
                        SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + Callalor14 + "";
                    }
                    else
                    {
                        SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + Callalor14 + "";
                    }
                    // Same page arithmetic as the desktop list. With 0 rows the count gives 1
                    // page, so the clamp keeps the page at 1.
                    int Callalor38 = AldaRaData.CountCmd(SqlStr);
                    Callalor19 = (Callalor38 - 1) / Callalor36 + 1;
                    if (Callalor37 > Callalor19)
                    {
                        Callalor37 = Callalor19;
                    }
                    if (Callalor4 == "0")
                    {
                        if (Callalor37 < 2)
                        {
                            SqlStr = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 1) + AllVar.DVarSpace + SvrSb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + Callalor14 + " order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 1) + "";
                        }
                        else
                        {
                            SqlStr = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 1) + AllVar.DVarSpace + SvrSb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + Callalor14 + " And CallalorId Not In(select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 2) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + Callalor14 + " order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 2) + ") order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 1) + "";
                        }

                    }
                    else if (Callalor37 < 2)
                    {
                        SqlStr = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 1) + AllVar.DVarSpace + SvrSb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + Callalor14 + " order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 1) + "";

                    }
                    else
                    {
                        SqlStr = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 1) + AllVar.DVarSpace + SvrSb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + Callalor14 + " And CallalorId Not In(select " + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.Num, 2) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + Callalor14 + " order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 2) + ") order by  CallalorSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(Callalor36, Callalor37, BeltedorDataType.End, 1) + "";

                    }

                    // Here the checkboxes are real. Their numbered names match the
                    // CallalorDoRecord fields that "donfordoallchoice" reads.
                    Sb.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");

                    using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            Callalor20id++;
                            Callalor = Dr[0].ToString();
                            Callalor1 = Dr[1].ToString();
                            Callalor2 = Dr[2].ToString();
                            Callalor3 = Dr[3].ToString();
                            Callalor16 = Dr[4].ToString();
                            Callalor17 = Dr[5].ToString();
                            Callalor4 = Dr[6].ToString();
                            // Index 8 is the summed paid amount, reused in Callalor6. The yearly
                            // amount is read by its name CallalorYhj.
                            Callalor6 = Dr[8].ToString();
                            Callalor10 = Dr["CallalorYhj"].ToString();
                            Sb.Append("<div class='shdzlb'>\n");
                            Sb.Append("<div class='bt'>\n");
                            Sb.Append("<span><input type=checkbox name='CallalorDoRecord" + Callalor20id.ToString() + "' value='" + Callalor + "' style='Border:0px;'>\n" + Callalor1);
                            // The status code is parsed, ignoring case, as a BeltedorAuditDm
                            // member, and the BeltedorAuditMc name with the same value is shown. A
                            // code that is no Dm member makes Enum.Parse throw.
                            Sb.Append("【"
                                + Enum.GetName(typeof(BeltedorAuditMc), (BeltedorAuditDm)Enum.Parse(typeof(BeltedorAuditDm), Callalor3, true))
                                + "】");
                            Sb.Append("</span></div>\n");
                            Sb.Append("<div class='xml'>\n意向：" + Callalor10 + "元/年 已筹：" + Callalor6 + "</div>\n");
                            Sb.Append("<div class='xml'>\n" + Callalor2 + "</div>\n");
                            Sb.Append("<div class='xmr'>\n");
                            // Unlike the desktop list, pending ("n") records also get an edit
                            // link, the same as "d".
                            switch (Callalor3)
                            {
                                case "y":
                                    Sb.Append("<a href=\"" + Callalor20 + "&CallalorType=zkmx&CallalorDlb=" + Callalor4 + "&CallalorId=" + Callalor + "" + "\" class=\"anoneblue\">\n捐款明细</a> ");
                                    break;
                                case "n":
                                    Sb.Append("<a href=\"" + Callalor20 + "&" + "CallalorType" + "=" + "add" + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorId" + "=" + Callalor + "" + "\" class=\"anoneblue\">\n修改</a> ");
                                    break;
                                case "d":
                                    Sb.Append("<a href=\"" + Callalor20 + "&" + "CallalorType" + "=" + "add" + "&" + "CallalorDlb" + "=" + Callalor4 + "&" + "CallalorId" + "=" + Callalor + "" + "\" class=\"anoneblue\">\n修改</a> ");
                                    break;
                                case "t":
                                    break;
                            }

                            Sb.Append("</div>\n");
                            Sb.Append("</div>\n");
                        }
                        Dt.Clear();
                    }
                    // The pager uses the mobile base link Callalor20.
                    Sb.Append(BeltedorGetFun.FunGetPage(Gh, Callalor38, Callalor36, Callalor37, Callalor20) + "");
                    break;
                // Same save flow as the desktop "aok": upload, insert or owner-limited update, id
                // lookup after an insert, staged attachments copied and then cleared.
                case "aok":
                    //接收值
                    Callalor = AldaRaFun.AldaRaRequest("CallalorId", 0);
                    Callalor1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb", 0)).ToString();
                    BeltedorCallalorGjc = AldaRaFun.AldaRaRequest("CallalorGjc", 0);
                    BeltedorCallalorMc = AldaRaFun.AldaRaRequest("CallalorMc", 0);
                    Callalor5 = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50, 0);
                    BeltedorCallalorNin = AldaRaFun.AldaRaRequest("CallalorNin", 0);
                    BeltedorCallalorTp = AldaRaFun.AldaRaRequest("CallalorTp", 0);
                    BeltedorCallalorEig = AldaRaFun.AldaRaRequest("CallalorEig", 0);
                    BeltedorCallalorStr = AldaRaFun.AldaRaRequest("CallalorStr", 0);
                    BeltedorCallalorSj = AldaRaFun.AldaRaRequest("CallalorSj", 0);
                    BeltedorCallalorLr = AldaRaFun.AldaRaRequest("CallalorLr", 0);
                    BeltedorCallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd", 0);
                    BeltedorCallalorTwo = AldaRaFun.AldaRaRequest("CallalorTwo", 0);
                    BeltedorCallalorOne = AldaRaFun.AldaRaRequest("CallalorOne", 0);
                    BeltedorCallalorThr = AldaRaFun.AldaRaRequest("CallalorThr", 0);
                    BeltedorCallalorFor = AldaRaFun.AldaRaRequest("CallalorFor", 0);
                    BeltedorCallalorFiv = AldaRaFun.AldaRaRequest("CallalorFiv", 0);
                    BeltedorCallalorSix = AldaRaFun.AldaRaRequest("CallalorSix", 0);
                    BeltedorCallalorZy = AldaRaFun.AldaRaRequest("CallalorZy", 0);
                    BeltedorCallalorZro = AldaRaFun.AldaRaRequest("CallalorZro", 0);
                    BeltedorCallalorSev = AldaRaFun.AldaRaRequest("CallalorSev", 0);
                    BeltedorCallalorYhj = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorYhj", 0)).ToString();
                    BeltedorCallalorLy = AldaRaFun.AldaRaRequest("CallalorLy", 0);
                    Callalor16 = AldaRaFun.AldaRaRequest("CallalorPcmb", 0);
                    Callalor17 = AldaRaFun.AldaRaRequest("CallalorSjmb", 0);
                    SqlStr = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Callalor4 + "";
                    Callalor7 = AldaRaData.GetFieldValue(SqlStr, "CallalorLb");
                    SqlStr = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Callalor4 + "";
                    Callalor15 = AldaRaData.GetFieldValue(SqlStr, "CallalorMs");


                    if (Callalor == "0" || Callalor == null)
                    {
                        //上传文件
                        Callalor14 = AldaRaFile.AldaRaUpNewFile("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, Gh.GhCallalorBeltedor.CallalorSsMl, 0, "../").Replace(BeltedorUpWj.UpWj_Djml, "");
                        SqlStr = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn"
                                           + ",CallalorTp,CallalorEig,CallalorYbj,CallalorYhj,CallalorFiv,CallalorPcmb,CallalorSjmb,CallalorLmh,CallalorWz,CallalorSphh,CallalorNin"
                                           + ",CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorSix,CallalorSev,CallalorLy,CallalorZro"
                                           + ",CallalorYh,CallalorStr,CallalorEnd"
                                               + ") values("
                                               + Callalor1 + "," + Callalor4 + ",@p0,@p1,@p2,@p3,@p4"
                                               + ",'n',@p5,@p6,0," + BeltedorCallalorYhj + ",@p7,@p8,@p9"
                                               + "," + Callalor7 + ",@p10,@p11,@p12"
                                               + ",@p13,@p14,@p15,@p16"
                                               + ",@p17,@p18,@p19,@p20"
                                               + ",@p21,@p22,@p23"
                                                   + ")";
                        // Here @p19 (CallalorLy) takes the posted value. The mobile add form
                        // pre-fills it with the session user plus the same suffix that the desktop
                        // insert stores.
                        SqlValue = new object[] { BeltedorCallalorMc, BeltedorCallalorGjc, BeltedorCallalorZy, BeltedorCallalorLr, BeltedorCallalorSj, Callalor14, BeltedorCallalorEig, BeltedorCallalorFiv, Callalor16, Callalor17
                            , BeltedorCallalorWz, BeltedorCallalorWz, BeltedorCallalorNin, BeltedorCallalorOne, BeltedorCallalorTwo, BeltedorCallalorThr, BeltedorCallalorFor, BeltedorCallalorSix, BeltedorCallalorSev, BeltedorCallalorLy, BeltedorCallalorZro
                            , FunUrlYh, BeltedorCallalorStr, BeltedorCallalorEnd };
                    }
                    else
                    {
                        //修改
                        SqlStr = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc=@p0,CallalorStr=@p1,CallalorEnd=@p2,CallalorGjc=@p3,CallalorZy=@p4,CallalorLr=@p5,CallalorYbj=0,CallalorYhj=" + BeltedorCallalorYhj + ""
                               + ",CallalorFiv=@p6,CallalorSj=@p7,CallalorEig=@p8,CallalorPcmb=@p9,CallalorSjmb=@p10,CallalorLmh=" + Callalor7 + ""
                           + ",CallalorWz=@p11,CallalorSphh=@p12,CallalorNin=@p13,CallalorOne=@p14"
                           + ",CallalorTwo=@p15,CallalorThr=@p16,CallalorFor=@p17,CallalorSix=@p18"
                           + ",CallalorSev=@p19,CallalorLy=@p20,CallalorZro=@p21,CallalorYn='n',CallalorLb=" + Callalor1 + AllVar.DVarSpace
                           + " where CallalorId=" + AldaRaFun.AldaRaGetNum(Callalor) + "  And CallalorDlb=" + Callalor4 + " and CallalorYh=@p22";
                        SqlValue = new object[] { BeltedorCallalorMc, BeltedorCallalorStr, BeltedorCallalorEnd, BeltedorCallalorGjc, BeltedorCallalorZy, BeltedorCallalorLr, BeltedorCallalorFiv, BeltedorCallalorSj, BeltedorCallalorEig, Callalor16, Callalor17
                            , BeltedorCallalorWz, BeltedorCallalorWj, BeltedorCallalorNin, BeltedorCallalorOne, BeltedorCallalorTwo, BeltedorCallalorThr, BeltedorCallalorFor, BeltedorCallalorSix, BeltedorCallalorSev, BeltedorCallalorLy, BeltedorCallalorZro, FunUrlYh };
                    }
                    AldaRaData.ExecuteCmd(SqlStr, SqlValue);

                    if (Callalor == "0")
                    {
                        //上传文件处理
                        SqlStr = "select  CallalorId from " + AllVar.SjkQz() + "CallalorWzLr where  CallalorDlb=" + Callalor4 + " And CallalorEig=@p0 And CallalorMc=@p1 order by CallalorSj Desc";
                        Callalor = AldaRaData.GetFieldValue(SqlStr, "CallalorId", BeltedorCallalorEig, Callalor5);
                    }
                    SqlStr = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    if (AldaRaData.CountCmd(SqlStr) > 0)
                    {
                        SqlStr = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                        {
                            foreach (DataRow Dr in Dt.Rows)
                            {
                                Callalor18 = Dr["CallalorWj"].ToString();
                                SqlStr = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + Callalor1 + ",@p0,@p1,@p2,@p3)";
                                AldaRaData.ExecuteCmd(SqlStr, Callalor15, Callalor5, Callalor18, Callalor);
                            }
                            Dt.Clear();
                        }
                        SqlStr = "delete from " + AllVar.SjkQz() + "CallalorSctp  where CallalorYh='" + AllVar.WxUser + "'";
                        AldaRaData.ExecuteCmd(SqlStr);
                    }
                    // Redirects with ThisFileUrl, not Callalor20. Both hold AdminHref at this
                    // point.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, ThisFileUrl + "&CallalorDlb=" + Callalor4 + "&CallalorZlb=" + Callalor1 + "");
                    break;
                // Same form logic as the desktop "add". The differences are the picture width, the
                // editor config, the button style and the extra DHy field.
                case "add":
                    Callalor1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb", 0)).ToString();
                    Callalor2 = AldaRaFun.AldaRaRequest("CallalorId", 0);
                    if (string.IsNullOrEmpty(Callalor2))
                    {
                        Callalor2 = "0";
                        BeltedorCallalorSj = DateTime.Now.ToString();
                        BeltedorCallalorYhj = "0";
                        Callalor16 = AldaRaData.GetFieldValue("select CallalorPcLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Callalor4 + "", "CallalorPcLr");
                        Callalor17 = AldaRaData.GetFieldValue("select CallalorSjLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Callalor4 + "", "CallalorSjLr");
                        // New records pre-fill CallalorLy with the session user plus a fixed
                        // suffix. The user can change it, and "aok" here stores it.
                        BeltedorCallalorLy = FunUrlYh + "自主添加";
                    }
                    else
                    {
                        //修改
                        SqlStr = "select CallalorLb,CallalorGjc,CallalorMc,CallalorNin,CallalorTp,CallalorEig,CallalorStr,CallalorSj,CallalorEnd,CallalorTwo,CallalorOne,CallalorFor,CallalorThr,CallalorFiv,CallalorSix,CallalorZy,CallalorZro,CallalorSev,CallalorLr"
                                 + ",CallalorYhj,CallalorLy,CallalorPcmb,CallalorSjmb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + AldaRaFun.AldaRaGetNum(Callalor2) + " And CallalorYh=@p0";
                        using (DataTable Dt = AldaRaData.GetDataTable(SqlStr, FunUrlYh))
                        {
                            if (Dt.Rows.Count == 0)
                            {
                                AldaRaFun.FunHistoryBack(SvrAllCw.Error_Jlbcz);
                            }
                            Callalor1 = Dt.Rows[0][0].ToString();
                            BeltedorCallalorGjc = Dt.Rows[0][1].ToString();
                            BeltedorCallalorMc = Dt.Rows[0][2].ToString();
                            BeltedorCallalorNin = Dt.Rows[0][3].ToString();
                            Callalor5 = Dt.Rows[0][4].ToString();
                            BeltedorCallalorEig = Dt.Rows[0][5].ToString();
                            BeltedorCallalorStr = Dt.Rows[0][6].ToString();
                            if (AldaRaFun.AldaRaIsDate(BeltedorCallalorStr))
                            {
                                BeltedorCallalorStr = Convert.ToDateTime(BeltedorCallalorStr).ToString("yyyy-MM-dd");
                            }
                            BeltedorCallalorSj = Dt.Rows[0][7].ToString();
                            BeltedorCallalorEnd = Dt.Rows[0][8].ToString();
                            if (AldaRaFun.AldaRaIsDate(BeltedorCallalorEnd))
                            {
                                BeltedorCallalorEnd = Convert.ToDateTime(BeltedorCallalorEnd).ToString("yyyy-MM-dd");
                            }
                            BeltedorCallalorTwo = Dt.Rows[0][9].ToString();
                            BeltedorCallalorOne = Dt.Rows[0][10].ToString();
                            BeltedorCallalorFor = Dt.Rows[0][11].ToString();
                            BeltedorCallalorThr = Dt.Rows[0][12].ToString();
                            BeltedorCallalorFiv = Dt.Rows[0][13].ToString();
                            BeltedorCallalorSix = Dt.Rows[0][14].ToString();
                            BeltedorCallalorZy = Dt.Rows[0][15].ToString();
                            BeltedorCallalorZro = Dt.Rows[0][16].ToString();
                            BeltedorCallalorSev = Dt.Rows[0][17].ToString();
                            BeltedorCallalorLr = Dt.Rows[0][18].ToString();
                            BeltedorCallalorYhj = Dt.Rows[0][19].ToString();
                            BeltedorCallalorLy = Dt.Rows[0][20].ToString();
                            Callalor16 = Dt.Rows[0][21].ToString();
                            Callalor17 = Dt.Rows[0][22].ToString();
                            Dt.Clear();
                        }
                    }
                    //管理页面
                    Sb.Append("<table class=\"tablelb\" cellspacing=\"0\">\n");
                    Sb.Append("<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\" onsubmit='addlr()'>\n");
                    // The stored picture is limited to 90% of the width to fit small screens.
                    // Records without one get a file input.
                    if (string.IsNullOrEmpty(Callalor5) || Callalor5 == "0")
                    {
                        Sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + SvrAllXm.ZkZp + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "") + "</td><td width=\"10\"></td></tr>\n");
                    }
                    else
                    {
                        Sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + SvrAllXm.ZkZp + "：</b></td><td align=\"left\"><img src='" + BeltedorUpWj.UpWj_Djml + Callalor5 + "' style='max-width:90%;' /></td><td width=\"10\"></td></tr>\n");
                    }
                    Sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + SvrAllXm.ZkXm + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorMc", BeltedorCallalorMc, "text\"  required \"", "dsrk", ""));
                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + Callalor4 + "";
                    if (AldaRaData.CountCmd(SqlStr) == 0)
                    {


                        Sb.Append(HdhStruct.BtnSubHide("CallalorZlb", "0", ""));
                    }
                    else
                    {
                        Sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;<b>" + SvrAllXm.Sszlm + "：</b><select size=\"1\" name=\"CallalorZlb\" >\n");
                        if (Callalor1 == "0")
                        {
                            Sb.Append("<option value=\"0\" selected >" + SvrAllXm.Bxzlm + "</option>\n");
                        }
                        else
                        {
                            Sb.Append("<option value=\"0\">" + SvrAllXm.Bxzlm + "</option>\n");
                        }

                        SqlStr = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + Callalor4 + "";
                        using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                        {
                            foreach (DataRow Dr in Dt.Rows)
                            {
                                Callalor7 = Dr[0].ToString();
                                Callalor8 = Dr[1].ToString();
                                if (Callalor1 == Callalor7)
                                {
                                    Sb.Append("<option value=\"" + Callalor7 + "\" selected >\n" + Callalor8 + "</option>\n");
                                }
                                else
                                {
                                    Sb.Append("<option value=\"" + Callalor7 + "\">\n" + Callalor8 + "</option>\n");
                                }

                            }
                            Dt.Clear();
                        }
                        Sb.Append("</select>\n");
                    }
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td width=\"100\" ><b>" + SvrAllXm.Zkqy + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorEig", BeltedorCallalorEig, "text\"  required \"", "dsrk", ""));

                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.Zkxb + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorNin", BeltedorCallalorNin, "text", "dsrk", ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td width=\"110\" ><b>" + SvrAllXm.Gjc + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorGjc", BeltedorCallalorGjc, "text", "dsrk", ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td ><b>" + SvrAllXm.ZkQkyl + "：</b></td><td align=\"left\"><textarea name=\"CallalorZy\" class=\"dsrk\" >\n" + BeltedorCallalorZy + "</textarea></td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.Fbsj + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorSj", BeltedorCallalorSj, "text", "dsrk", ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkCsrq + "：</b></td><td align=\"left\">\n");
                    // The date inputs use class srk instead of dsrk.
                    Sb.Append(HdhStruct.BtnSubList("CallalorStr", BeltedorCallalorStr, "date", "srk", ""));
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkZzrq + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorEnd", BeltedorCallalorEnd, "date", "srk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkFqxm + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorTwo", BeltedorCallalorTwo, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkMqxm + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorOne", BeltedorCallalorOne, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkJdlbj + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorFor", BeltedorCallalorFor, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.Zkjtzz + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorThr", BeltedorCallalorThr, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkYzbm + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorFiv", BeltedorCallalorFiv, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkJtqtcy + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorSix", BeltedorCallalorSix, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkJtzysr + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorZro", BeltedorCallalorZro, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkXgmmjd + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorSev", BeltedorCallalorSev, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkCkzzbz + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorYhj", BeltedorCallalorYhj, "text", "xsrk", "") + BeltedorAllDd.Yuan + "/年");

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td><b>" + SvrAllXm.ZkSjly + "：</b></td><td align=\"left\">\n");
                    Sb.Append(HdhStruct.BtnSubList("CallalorLy", BeltedorCallalorLy, "text", "dsrk", ""));

                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td width=\"10\"></td><td colspan=\"2\" style='overflow:hidden;height:500px;'>\n");
                    // Loads ueditor.config-small.js without the DateTime.Now query string that the
                    // desktop form adds.
                    Sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.config-small.js\"></script>\n");
                    Sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.all.min.js\"> </script>\n");
                    Sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/lang/zh-cn/zh-cn.js\"></script>\n");
                    Sb.Append("<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:400px;\">\n" + BeltedorCallalorLr + "</script>\n");
                    Sb.Append("<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n");
                    Sb.Append("<script type=\"text/javascript\">\n");
                    Sb.Append(" var ue = UE.getEditor('editor');");
                    Sb.Append(" function addlr() {");
                    Sb.Append(" document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();");
                    Sb.Append("  return 1;");
                    Sb.Append(" }");
                    Sb.Append("</script>\n");
                    Sb.Append("</td><td width=\"10\"></td></tr>\n");
                    Sb.Append("<tr><td colspan=\"4\">\n");
                    // The class argument closes its quotes and adds an inline style that pins the
                    // submit button to the bottom of the screen.
                    Sb.Append(HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Tj, "submit", "tjk_blue\" style=\"position: fixed;bottom: 0px;z-index: 999;left: 50%;margin-left: -45%;", ""));

                    Sb.Append(HdhStruct.BtnSubHide("CallalorPcmb", Callalor16, ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorSjmb", Callalor17, ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorDlb", Callalor4, ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorKenbest", FunUrlStr, ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorType", "aok", ""));
                    Sb.Append(HdhStruct.BtnSubHide("CallalorId", Callalor2, ""));
                    // DHy=m is posted with the form, as in the mobile search form.
                    Sb.Append(HdhStruct.BtnSubHide("DHy", "m", ""));
                    Sb.Append("</td></tr>\n");
                    Sb.Append("");
                    Sb.Append("</form>\n");
                    Sb.Append("</table>\n");
                    break;
                // Same ownership-checked delete as the desktop "scwz", redirecting to the mobile
                // base link.
                case "scwz":
                    Callalor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0)).ToString();
                    SqlStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Callalor + " And CallalorYh='" + FunUrlYh + "'";
                    if (AldaRaData.CountCmd(SqlStr) > 0)
                    {
                        SqlStr = "select CallalorTp,CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Callalor + " And CallalorYh='" + FunUrlYh + "'";
                        Callalor5 = AldaRaData.GetFieldValue(SqlStr, "CallalorTp");
                        Callalor3 = AldaRaData.GetFieldValue(SqlStr, "CallalorDlb");
                        AldaRaFile.AldaRaDeleteFile(Callalor5, "../");
                        Callalor8 = BeltedorDataProcess.GetMklx(Callalor3);
                        SqlStr = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + Callalor + " And CallalorBm='" + Callalor8 + "'";
                        using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                        {
                            foreach (DataRow Dr in Dt.Rows)
                            {
                                Callalor9 = Dr[0].ToString();
                                AldaRaFile.AldaRaDeleteFile(Callalor9, "../");
                            }
                            Dt.Clear();
                        }
                        SqlStr = "delete from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBh=" + Callalor + " And CallalorBm='" + Callalor8 + "'";
                        AldaRaData.ExecuteCmd(SqlStr);
                        SqlStr = "delete from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + Callalor + "";
                        AldaRaData.ExecuteCmd(SqlStr);
                    }
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, Callalor20);
                    break;
                // Fed by the real checkboxes of the mobile list. The count conversion, the 'news'
                // attachment path and the move rules are the same as in the desktop batch.
                case "donfordoallchoice":
                    Callalor7 = AldaRaFun.AldaRaRequest("CallalorCount", 0);
                    Callalor8 = AldaRaFun.AldaRaRequest("DoChoice", 0);
                    Callalor1 = AldaRaFun.AldaRaRequest("CallalorZlb", 0);
                    switch (Callalor8)
                    {
                        case "delerecord":
                            for (int i = 1; i <= Convert.ToInt16(Callalor7); i++)
                            {
                                Callalor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString(), 0)).ToString();
                                if (Callalor != "0" && AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Callalor + " And CallalorYh=@p0", FunUrlYh) > 0)
                                {
                                    SqlStr = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBm='news' And CallalorBh=" + Callalor + " Order By CallalorSj Desc";
                                    using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                                    {
                                        foreach (DataRow Dr in Dt.Rows)
                                        {
                                            Callalor2 = Dr[0].ToString();
                                            if (Callalor2.Trim().Length > 5)
                                            {
                                                AldaRaFile.AldaRaDeleteFile(Callalor2, "../");
                                            }
                                        }
                                        Dt.Clear();
                                    }
                                    SqlStr = "delete from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBm='news' And CallalorBh=" + Callalor + "";
                                    AldaRaData.ExecuteCmd(SqlStr);
                                    SqlStr = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + Callalor + "";
                                    Callalor2 = AldaRaData.GetFieldValue(SqlStr, "CallalorTp");
                                    if (Callalor2.Trim().Length > 5)
                                    {
                                        AldaRaFile.AldaRaDeleteFile(Callalor2, "../");
                                    }
                                    SqlStr = "delete from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + Callalor + "";
                                    AldaRaData.ExecuteCmd(SqlStr);
                                }
                            }
                            break;
                        case "moveto":
                            Callalor = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMoveToInput", 0)).ToString();
                            SqlStr = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + Callalor + "";
                            if (AldaRaData.CountCmd(SqlStr) == 0)
                            {
                                AldaRaFun.FunHistoryBack(SvrAllCw.Error_Jlbcz);
                            }
                            for (int i = 1; i <= Convert.ToInt16(Callalor7); i++)
                            {
                                Callalor2 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString(), 0)).ToString();
                                SqlStr = "select CallalorDlb From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + Callalor + "";
                                Callalor4 = AldaRaData.GetFieldValue(SqlStr, "CallalorDlb");
                                SqlStr = "update " + AllVar.SjkQz() + "CallalorWzLr set  CallalorDlb=" + Callalor4 + ", CallalorLb=" + Callalor + AllVar.DVarSpace + " where CallalorId=" + Callalor2 + " And CallalorYh=@p0";
                                AldaRaData.ExecuteCmd(SqlStr, FunUrlYh);

                            }
                            break;
                        default:
                            // Unknown DoChoice shows error text with code 014 and points to the
                            // mobile link with the sub-category.
                            AldaRaFun.FunTsxx("操作错误！--014", Callalor20 + "&CallalorLb=" + Callalor1 + "");
                            break;
                    }
                    AldaRaFun.FunTsxx("操作成功！", Callalor20);
                    break;
                // Mobile order detail. The search form comes first and the status tabs follow, and
                // rows are div blocks instead of table rows.
                case "zkmx":
                    string ZkScJsUrl = Callalor20 + "&CallalorType=" + Callalor3 + "" + "&CallalorId=" + Callalor;
                    //时间控件
                    Callalor10 = AldaRaFun.AldaRaRequest("StrTime", 0);
                    Callalor11 = AldaRaFun.AldaRaRequest("EndTime", 0);
                    Callalor13 = AldaRaFun.AldaRaRequest("Zkr", 0);
                    Callalor12 = "0";
                    if (!AldaRaFun.AldaRaIsDate(Callalor10) || string.IsNullOrEmpty(Callalor10))
                    {
                        Callalor10 = DateTime.Now.AddDays(-20).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        Callalor10 = DateTime.Parse(Callalor10).ToString("yyyy-MM-dd");
                    }
                    if (!AldaRaFun.AldaRaIsDate(Callalor11) || string.IsNullOrEmpty(Callalor10))
                    {
                        Callalor11 = DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        Callalor11 = DateTime.Parse(Callalor11).ToString("yyyy-MM-dd");
                    }
                    Sb.Append("<form action='?action=ok' method='post'><div class='sjzkmxss'>");
                    //截取用户姓名
                    SqlStr = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Callalor + "";
                    Sb.Append("<div class='blockleft'>");
                    Sb.Append("<b>受款人姓名：<b>" + AldaRaData.GetFieldValue(SqlStr, "CallalorMc") + "");
                    // Start and end dates and the donor search text. The text is HTML-encoded
                    // before it goes back into the value attribute.
                    Sb.Append("<br>\r\n                    <b>下单日期：</b><input type='date' name=StrTime value='" + Callalor10 + "' style='width:110px;'>-<input type='date' name=EndTime value='" + Callalor11 + "' style='width:110px;'>\r\n                    <br>捐款人员：</b><input type='text' name=Zkr value='" + HttpUtility.HtmlEncode(Callalor13) + "'>\r\n                    <input type='submit' value='搜索'><br>\r\n                    ");
                    Sb.Append("<input type='hidden' name=CallalorDlb value='" + Callalor4 + "'>");
                    Sb.Append("<input type='hidden' name=CallalorKenbest value='" + FunUrlStr + "'>");
                    Sb.Append("<input type='hidden' name=CallalorType value='" + Callalor3 + "'>");
                    Sb.Append("<input type='hidden' name=CallalorId value='" + Callalor + "'>");
                    Sb.Append("<input type='hidden' name=DHy value='m'>");
                    Sb.Append("<input type='hidden' name=Ss value='ok'>");
                    Sb.Append("<input type='hidden' name=DMs value='" + Callalor1 + "'>");
                    Sb.Append("</div>");
                    Sb.Append("</div></form>");
                    //首页导航
                    Sb.Append("" + HdhStruct.FunAnBackHrefCss(Gh, "所有捐款", ZkScJsUrl, (AldaRaFun.AldaRaGetNum(Callalor1).Equals(0) ? "xan_blue" : "xan_huise"), "auto", ""));
                    foreach (int i in System.Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorZkzt)))
                    {
                        Sb.Append(HdhStruct.FunAnBackHrefCss(Gh, System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorZkzt), i), ZkScJsUrl + "&DMs=" + i.ToString(), (AldaRaFun.AldaRaGetNum(Callalor1).Equals(i) ? "xan_blue" : "xan_huise"), "auto", ""));
                    }
                    ThisFileUrl = ThisFileUrl + "&DMs=" + Callalor1 + "";
                    Sb.Append(@"
                    <div class='lbbt'>
                     <span class='l'>
                    捐款订单
                     </span>
                     <span class='c'>
                    捐款金额
                     </span>
                     <span class='r'>
                    捐款时间
                     </span>
                    </div>
                    ");
                    Callalor14 = "";
                    Callalor14 += " where CallalorDdlx=";
                    Callalor14 += 2;
                    Callalor14 += " and CallalorZkid=" + Callalor + "";
                    if (Callalor1 != "0")
                    {
                        Callalor14 += " and CallalorDdzt=" + Callalor1;
                    }
                    if (AldaRaFun.AldaRaRequest("Ss", 0) == "ok")
                    {
                        // The same date window as the desktop detail: after the start and before
                        // the day after the end.
                        Callalor14 += " and (CallalorXdsj>'" + Callalor10 + "' and CallalorXdsj<'" + DateTime.Parse(Callalor11).AddDays(1).ToString("yyyy-MM-dd") + "')";
                        if (Callalor13.Length > 0)
                        {
                            Callalor14 += " And CallalorUid in (select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh like '%" + Callalor13.Replace("'", "''") + "%')";
                        }
                    }



                    // A plain sum with no 0 default. When nothing matches, SumCmd gets no value,
                    // and its result goes through AldaRaGetDoubleAll for display.
                    SqlStr = "select sum(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl " + Callalor14 + "";
                    Callalor18 = AldaRaData.SumCmd(SqlStr);
                    SqlStr = "select CallalorDdh,CallalorYh,CallalorXdSj,CallalorStr,CallalorEnd,CallalorDdje,b.CallalorSj,CallalorDdzt from " + AllVar.SjkQz() + "CallalorDdgl a join " + AllVar.SjkQz() + "CallalorHysj b on CallalorId=CallalorUid";
                    SqlStr += Callalor14;
                    using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                    {
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            // Each order shows its number, its amount with the status name, and
                            // the order time, with values passed through AldaRaObjectToString.
                            Sb.Append(@"
                            <div class='lblr'>
                             <span class='l'>
                            " + AldaRaFun.AldaRaObjectToString(Dr["CallalorDdh"]) + @"
                             </span>
                             <span class='c'>
                            " + AldaRaFun.AldaRaObjectToString(Dr["CallalorDdje"]) + "【"
                            + Enum.GetName(typeof(BeltedorZkzt), AldaRaFun.AldaRaGetNum(Dr["CallalorDdzt"].ToString()))
                            + @"】
                             </span>
                             <span class='r'>
                            " + AldaRaFun.AldaRaObjectToString(Dr["CallalorXdsj"]) + @"
                             </span>
                            </div>
                            ");
                        }
                    }
                    // Shows the total of the matching orders below the list.
                    Sb.Append("<div class='blockleft'><b>本次查询涉及捐款金额：" + AldaRaFun.AldaRaGetDoubleAll(Callalor18) + "元</div>");
                    break;
            }
            // Returns the mobile markup built in Sb, which for the action-only branches is
            // whatever was appended before their message call.
            return Sb.ToString();
        }
    }
}
