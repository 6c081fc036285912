/*
 * Builds an HTML fragment for the session user's ticket page from the request values Clzt,
 * CallalorType and PageNow and the session member value. A status filter dropdown and a
 * submit-ticket link always come first. Unless CallalorType is "add", the method then counts the
 * user's rows in the prefixed CallalorKhsh table to get a page count, and builds a paged query.
 * After that it appends a list table with its header row. All markup goes into one StringBuilder,
 * which is returned as a string.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using AldaRaSub;
using System;
using System.Data.SqlClient;
using System.Text;
using System.Web;

namespace TorleLor.Model
{
    public class FentaToService
    {
        /// <summary>
        /// 我的问题
        /// </summary>
        public static string BeltedorDnService(TalraRa.PrivaNix.GetBeltedor Gh, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
             // Session and request values are read once up front, and PageNow is turned into a
             // number through AldaRaGetNum.
             string SesMemuser = AldaRaFun.FunGetSesVal(AllVar.SesMem);
             string CallalorKey = Hegr.CallalorKenbest;
             string AdminHref = Hegr.AdminHref;
            string ClztStr = AldaRaFun.AldaRaRequest("Clzt", 0);
            string CallalorDotype = AldaRaFun.AldaRaRequest("CallalorType", 0);
            int pw = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow", 0));
            StringBuilder str = new StringBuilder();

            str.Append("<dl>");
            // Selecting an option reloads the page with Clzt appended to AdminHref using '&', so
            // AdminHref is expected to already carry a query string.
            str.Append("<select class='xan_blue' size=1 onchange=\"location.href='" + AdminHref + "&Clzt='+this.value+''\">");
            str.Append("<option value=''>所有状态</option>");
            // There is one option per BeltedorClzt member, with the integer as the value and the
            // member name as the label. The option whose number equals the parsed Clzt is marked
            // selected.
            foreach (int v in Enum.GetValues(typeof(BeltedorOaEnum.BeltedorClzt)))
            {
                str.Append("<option value='" + v.ToString() + "' " + (v.Equals(AldaRaFun.AldaRaGetNum(ClztStr)) ? " selected " : "") + ">" + Enum.GetName(typeof(BeltedorOaEnum.BeltedorClzt), v) + "</option>");
            }
            str.Append("</select>");
            str.Append("<a href=\"" + AdminHref + "&CallalorType=add\" class=\"xan_orange\">提交工单</a>");
            str.Append("</dl>");
            // For CallalorType "add" only the dropdown and link are returned, with no listing.
            if (CallalorDotype != "add")
            {
                // The session user is single-quote-escaped before being spliced into the WHERE
                // clause; a null session value becomes an empty string, so the count matches only
                // rows with an empty CallalorLrry.
                string wSql = " where CallalorLrry='" + (SesMemuser ?? "").Replace("'", "''") + "'";
                int pagesize = 20;
                str.Append("<table class=\"tablelb\" cellspacing=\"0\" cellspacing=\"0\" ><tr>\n");
                str.Append("<td valign=\"top\">");
                // Integer division gives the page count. For example, 45 rows give 44/20+1 = 3
                // pages and 20 rows give 1 page, while 0 rows give -1/20 = 0 in C#, which is still
                // 1 page.
                int nURecordCount = (AldaRaData.CountCmd("select count(CallalorShid) from " + AllVar.SjkQz() + "CallalorKhsh" + wSql) - 1) / pagesize + 1;
                // Only the upper bound is clamped, so a page number of 0 or below falls into the
                // first-page branch.
                if (pw > nURecordCount)
                {
                    pw = nURecordCount;
                }
                if (pw < 2)
                {
                    // For the first page, the fragments from HdhGetPageTopRecord with types 1 and
                    // 3 wrap the column list and the descending CallalorShid order.
                    string CallalorSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(pagesize, pw, (BeltedorMainEnum.BeltedorDataType)1, 1) + " \r\n                        CallalorShid,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorDlb,CallalorLmh,CallalorLb \r\n                        from " + AllVar.SjkQz() + "CallalorKhsh" + wSql + " \r\n                        order by  CallalorShid Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(pagesize, pw, (BeltedorMainEnum.BeltedorDataType)3, 1);
                }
                else
                {
                    // Later pages exclude the ids returned by a NOT IN subquery that uses the same
                    // user filter and order. That subquery's fragments are requested with last
                    // argument 2, and "And" is valid here because wSql already begins with "
                    // where".
                    string CallalorSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(pagesize, pw, (BeltedorMainEnum.BeltedorDataType)1, 1) + " \r\n                        CallalorShid,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorDlb,CallalorLmh,CallalorLb \r\n                        from " + AllVar.SjkQz() + "CallalorKhsh" + wSql + " \r\n                        And CallalorShid Not In(\r\n                        select " + HdhSqlAcsFun.HdhGetPageTopRecord(pagesize, pw, (BeltedorMainEnum.BeltedorDataType)1, 2) + " CallalorShid from " + AllVar.SjkQz() + "CallalorKhsh \r\n                        " + wSql + " order by  CallalorShid Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(pagesize, pw, (BeltedorMainEnum.BeltedorDataType)3, 2) + ") \r\n                        order by  CallalorShid Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(pagesize, pw, (BeltedorMainEnum.BeltedorDataType)3, 1);
                }

                // Form wrapper and header row of the listing table.
                str.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
                str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"tablelb\">\n");
                str.Append("<tr class=\"bt\"><td width=\"10\"></td>\n");
                str.Append("<td width=\"300\" align='center'><b class='white'>反馈问题</b></td>\n");
                str.Append("<td width=\"200\" align='center'><b class='white'>发布时间</b></td>\n");
                str.Append("<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n");
                str.Append("</tr>\n");

                str.Append("</table>\n");
                str.Append("</td>");
                str.Append("</tr></table>");
            }

            // Returns the accumulated markup.
            return str.ToString();

        }

    }



}
