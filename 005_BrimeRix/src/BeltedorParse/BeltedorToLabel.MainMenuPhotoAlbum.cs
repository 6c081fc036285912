/*
 * Expands template tags in a page text and returns the rewritten text. GarleVexMainMenu handles
 * three tag kinds in a fixed order. Adminauthor blocks become a repeated author list with article
 * counts. Bare mainmenu blocks become a list of top-level columns. Mainmenu blocks with attributes
 * become the same list with a home item and a highlighted current column. GarleVexPhotoAlbum turns
 * each photoalbum block into one copy of its inner template per image of an album. Every loop
 * finds a block with a regex, builds SQL from the block's attributes and the request values in
 * Hegr, fills [prefix:name] placeholders once per row, and replaces the block before searching the
 * changed text again.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorInterface;
using FennoNor;
using AldaRaSub;
using static AldaRaSub.AldaRaFun;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// 主导航菜单
        /// </summary>
        public string GarleVexMainMenu(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // The request values are turned into strings. Dyj, Dej and Dsj replace the column,
            // bigclass and smallclass attributes when those are written as dyj, dej or dsj. Dyj
            // also decides which column gets the checked class in the last region.
            var Dyj = Hegr.Dyj.ToString(); var Dej = Hegr.Dej.ToString(); var Dsj = Hegr.Dsj.ToString(); var Did = Hegr.Did.ToString(); var Dym = Hegr.Dym.ToString(); var Dzj = Hegr.Dzj.ToString(); var Dlr = Hegr.Dlr.ToString(); var Dzl = Hegr.Dzl.ToString(); var Dzt = Hegr.Dzt.ToString(); var CallalorGjc = Hegr.CallalorGjc.ToString(); var Space = Hegr.Space;
            string CallalorSql, CallalorM1, CallalorEnd, CallalorM2, CallalorM3, CallalorM5, CallalorOne, CallalorOnez, CallalorOnem, CallalorMc, CallalorUrl, CallalorSj, CallalorFbt, CallalorLmms, CallalorLmtOne, CallalorLmtTwo, CallalorLmtBnt, CallalorFi, CallalorNr2, CallalorM7, CallalorJs, CallalorI1;
            string CallalorUser, CallalorAmount, CallalorName, CallalorHref, CallalorHeadPic, CallalorLm, CallalorDl, CallalorXl, CallalorWhere, CallalorMember, CallalorNum, CallalorSort, CallalorOrder, CallalorOrderBy, CallalorSsMl, CallalorYydh, otherSql;
            int Dp;
            // donforlr2 is never changed, so it stays empty. "".IndexOf of a non-empty block
            // returns -1, so each loop condition holds while the regex matched a non-empty block.
            string donforlr2 = "";
            Match CallalorMath;
            CallalorUrl = "";
            Dp = 0;
            CallalorUser = string.Empty;
            CallalorAmount = string.Empty;
            CallalorName = string.Empty;
            CallalorHref = string.Empty;
            CallalorLm = "0";
            CallalorDl = "0";
            CallalorXl = "0";
            CallalorFbt = "";
            CallalorLmms = "";
            CallalorSj = "";
            CallalorWhere = string.Empty;
            CallalorMember = "0";
            CallalorNum = "0";
            CallalorHeadPic = "";
            CallalorLmtOne = "";
            CallalorLmtTwo = "";
            CallalorLmtBnt = "";
            CallalorSort = "";
            CallalorOrder = "";
            CallalorOrderBy = "";
            // CallalorSsMl is prefixed to the lmtone, lmttwo and lmtbnt values of every column row
            // below.
            CallalorSsMl = Gh.GhCallalorBeltedor.CallalorSsMl;
            // The language code has each single quote doubled because it is pasted inside quoted
            // SQL literals. The "" + form turns a null code into an empty string.
            CallalorYydh = ("" + Gh.BeltedorNowLanguageCode).Replace("'", "''");
            CallalorOne = "";

            #region "作者排行"
            CallalorEnd = "{/garlevex:adminauthor}";
            // The greedy [\D|\d]+ matches any character, newlines included, so the match runs from
            // the first opening tag to the last closing tag in the text. For two blocks A and B,
            // the match spans both, and the trim below cuts it back to A alone.
            CallalorM1 = "{garlevex:adminauthor[\\D|\\d]+" + CallalorEnd;
            CallalorMath = Regex.Match(CallalorLr, CallalorM1);
            CallalorM2 = CallalorMath.ToString();
            // When the match already ends at its first closing tag, the length test fails and
            // nothing is cut.
            if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
            {
                CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
            }

            while (CallalorMath.Success && donforlr2.IndexOf(CallalorM2) == -1)
            {
                // CallalorOne collects the rendered rows of one block and is emptied before each
                // block.
                CallalorOne = "";
                // Only a block whose text contains {garlevex:adminauthor}, with no attributes,
                // takes the fixed query. Any other opening form is parsed for attributes in the
                // else branch.
                if (CallalorM2.IndexOf("{garlevex:adminauthor}") >= 0)
                {
                    CallalorOnez = CallalorM2.Replace("{garlevex:adminauthor}", "").Replace("{/garlevex:adminauthor}", "");
                    // Lists administrators with admin_qx>0 and hdyn=1. Each one carries the number
                    // of their articles in news, tuwen or video columns of the current language.
                    // The most prolific come first, and there is no row limit.
                    CallalorSql = "select * from (select admin,(select count(c.CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzlr b," + TalraRa.AllVar.SjkQz() + "CallalorWzlm c where b.CallalorYydh=c.CallalorYydh and b.CallalorYydh='" + CallalorYydh + "' and b.CallalorYh=a.Admin and b.CallalorDlb=c.CallalorId and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as newcount,admin_xm from " + TalraRa.AllVar.SjkQz() + "CallalorGlcy a where admin_qx> 0 and hdyn = 1)newtable order by newcount desc";
                    using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            CallalorUser = dr["admin"].ToString();
                            CallalorAmount = dr["newcount"].ToString();
                            CallalorName = dr["admin_xm"].ToString();
                            if (CallalorName.Trim().Length == 0)
                            {
                                CallalorName = CallalorUser;
                            }
                            // Each author links to the default file with get=4 and space set to
                            // the user name, passed through SetUrlValue with Gh.
                            CallalorHref = TalraRa.AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + CallalorUser, Gh, "");
                            // Rows are appended in query order. An empty result leaves CallalorOne
                            // empty, so the block is removed from the text.
                            CallalorOne += CallalorOnez.Replace("[adminauthor:user]", CallalorUser).Replace("[adminauthor:amount]", CallalorAmount).Replace("[adminauthor:name]", CallalorName).Replace("[adminauthor:href]", CallalorHref);
                        }
                    }

                    // string.Replace swaps every identical copy of the block at once, so duplicate
                    // blocks are rendered in one pass. The search then restarts on the changed
                    // text.
                    CallalorLr = CallalorLr.Replace(CallalorM2, CallalorOne);
                    CallalorMath = Regex.Match(CallalorLr, CallalorM1);
                    CallalorM2 = CallalorMath.ToString();
                    if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
                    {
                        CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
                    }
                }
                else
                {
                    // sort and order values shorter than three characters fall back to defaults.
                    // sort=asc stays asc, while a missing sort, or sort=up, becomes desc, because
                    // a failed Match gives an empty string.
                    CallalorSort = Regex.Match(CallalorM2, "sort=(\\w+)").ToString().Replace("sort=", "");
                    if (CallalorSort.Trim().Length < 3)
                    {
                        CallalorSort = " desc";
                    }
                    CallalorOrder = Regex.Match(CallalorM2, "order=(\\w+)").ToString().Replace("order=", "");
                    if (CallalorOrder.Trim().Length < 3)
                    {
                        // By default rows are ordered by CallalorJcsjBack, which both query shapes
                        // alias from their date column.
                        CallalorOrder = " CallalorJcsjBack";
                    }
                    // With neither attribute the clause reads " Order by  CallalorJcsjBack  desc".
                    // An order= value is inserted as written, so it has to name a column of the
                    // newtable subquery, such as amount or CallalorJcsj.
                    CallalorOrderBy = " Order by " + CallalorOrder + " " + CallalorSort;

                    // member and num take only the word characters after the equals sign and then
                    // go through AldaRaGetNum. member=1 selects the member query below, and any
                    // other value selects the administrator query.
                    CallalorMember = Regex.Match(CallalorM2, "member=\\w+").ToString().Replace("member=", "").Trim();
                    CallalorNum = Regex.Match(CallalorM2, "num=\\w+").ToString().Replace("num=", "").Trim();
                    CallalorNum = AldaRaFun.AldaRaGetNum((object)CallalorNum).ToString();
                    CallalorMember = AldaRaFun.AldaRaGetNum((object)CallalorMember).ToString();

                    CallalorLm = Regex.Match(CallalorM2, "column=\\w+").ToString().Replace("column=", "").Trim();
                    if (string.IsNullOrEmpty(CallalorLm))
                    {
                        CallalorLm = "0";
                    }
                    // column=dyj, in any letter case, takes the current Dyj request value. Other
                    // values are pasted into the filter as written.
                    if (CallalorLm.ToLower() == "dyj")
                    {
                        CallalorLm = Dyj;
                    }
                    // A column of 0, or none given, counts articles from every column with
                    // CallalorLmh>0.
                    if (CallalorLm != "0" && !string.IsNullOrEmpty(CallalorLm))
                    {
                        CallalorWhere = " and b.CallalorLmh=" + CallalorLm;
                    }
                    else
                    {
                        CallalorWhere = " and b.CallalorLmh>0";
                    }

                    // bigclass=dej and smallclass=dsj are matched in lower case only and take Dej
                    // and Dsj. A numeric value above zero adds a filter, so bigclass=12 appends "
                    // and b.CallalorDlb=12" and smallclass=3 appends " and b.CallalorLb=3".
                    CallalorDl = Regex.Match(CallalorM2, "bigclass=\\w+").ToString().Replace("bigclass=", "").Trim();
                    if (CallalorDl == "dej")
                    {
                        CallalorDl = Dej;
                    }
                    CallalorDl = AldaRaFun.AldaRaGetNum((object)CallalorDl).ToString();
                    if (AldaRaFun.AldaRaGetNum((object)CallalorDl) > 0)
                    {
                        CallalorWhere = CallalorWhere + " and b.CallalorDlb=" + CallalorDl;
                    }

                    CallalorXl = Regex.Match(CallalorM2, "smallclass=\\w+").ToString().Replace("smallclass=", "").Trim();
                    if (CallalorXl == "dsj")
                    {
                        CallalorXl = Dsj;
                    }
                    CallalorXl = AldaRaFun.AldaRaGetNum((object)CallalorXl).ToString();
                    if (AldaRaFun.AldaRaGetNum((object)CallalorXl) > 0)
                    {
                        CallalorWhere = CallalorWhere + " and b.CallalorLb=" + CallalorXl;
                    }

                    // (.*) does not cross newlines and is greedy, so it finds the opening tag
                    // through the last } on its line. When the whole block sits on one line, that
                    // match equals the block, and the tag is cut at the first } instead. Removing
                    // the tag and the closing tag leaves the row template.
                    CallalorOnez = Regex.Match(CallalorM2, "{garlevex:adminauthor(.*)}").ToString();
                    if (CallalorOnez == CallalorM2.Trim())
                    {
                        CallalorOnez = CallalorM2.Split('}')[0] + "}";
                    }
                    CallalorOnez = CallalorM2.Replace(CallalorOnez, "").Replace(CallalorEnd, "");

                    // Both queries return the user in column 0, the count in column 1 and the
                    // display name in column 2, which the row loop reads by position. Members come
                    // from CallalorHysj with CallalorYn='y', while administrators need admin_qx>0
                    // and bqyn=1.
                    if (CallalorMember == "1")
                    {
                        CallalorSql = "select " + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum((object)CallalorNum), 1, BeltedorMainEnum.BeltedorDataType.hdh1, 1) + " * from(select a.CallalorYh,(select count(c.CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzlr b, " + TalraRa.AllVar.SjkQz() + "CallalorWzlm c where b.CallalorYh=a.CallalorYh " + CallalorWhere + " and b.CallalorDlb=c.CallalorId and b.CallalorYydh=c.CallalorYydh and b.CallalorYydh='" + CallalorYydh + "' and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as amount,CallalorXm,CallalorTp,a.CallalorJcsj,a.CallalorJcsj as CallalorJcsjBack from " + TalraRa.AllVar.SjkQz() + "CallalorHysj a where a.CallalorYn='y')newtable ";
                    }
                    else
                    {
                        CallalorSql = "select " + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum((object)CallalorNum), 1, BeltedorMainEnum.BeltedorDataType.hdh1, 1) + " * from(select admin,(select count(c.CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzlr b, " + TalraRa.AllVar.SjkQz() + "CallalorWzlm c where b.CallalorYh=a.Admin " + CallalorWhere + " and b.CallalorDlb=c.CallalorId and b.CallalorYydh=c.CallalorYydh and b.CallalorYydh='" + CallalorYydh + "' and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as amount,admin_xm,'n' as CallalorTp,LastDate as CallalorJcsj,LastDate as CallalorJcsjBack from " + TalraRa.AllVar.SjkQz() + "CallalorGlcy a where admin_qx>0 and bqyn=1)newtable ";
                    }
                    // The num value goes to HdhGetPageTopRecord twice. The hdh1 result sits right
                    // after select, and the hdh3 result is appended after the ORDER BY clause.
                    CallalorSql = CallalorSql + " " + CallalorOrderBy + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum((object)CallalorNum), 1, BeltedorMainEnum.BeltedorDataType.hdh3, 1);

                    using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Columns are read by index because the first and third column names
                            // differ between the member and administrator queries.
                            CallalorUser = dr[0].ToString();
                            CallalorAmount = dr[1].ToString();
                            CallalorName = dr[2].ToString();
                            if (CallalorName.Trim().Length == 0)
                            {
                                CallalorName = CallalorUser;
                            }
                            // Administrators have CallalorTp fixed to 'n' by the query, so headpic
                            // is only a real image for members.
                            CallalorHeadPic = dr["CallalorTp"].ToString();
                            CallalorHref = TalraRa.AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + CallalorUser, Gh, "");
                            // [adminauthor:headpic] is replaced only in this attribute form. The
                            // bare form leaves that placeholder in its output.
                            CallalorOne += CallalorOnez.Replace("[adminauthor:user]", CallalorUser).Replace("[adminauthor:amount]", CallalorAmount).Replace("[adminauthor:name]", CallalorName).Replace("[adminauthor:href]", CallalorHref).Replace("[adminauthor:headpic]", CallalorHeadPic);
                        }
                    }

                    CallalorLr = CallalorLr.Replace(CallalorM2, CallalorOne);
                    CallalorMath = Regex.Match(CallalorLr, CallalorM1);
                    CallalorM2 = CallalorMath.ToString();
                    if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
                    {
                        CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
                    }
                }
            }
            #endregion

            otherSql = "";
            // When the request is served from the mobile directory, columns are filtered by their
            // mobile flag CallalorSj rather than CallalorYn.
            if (Gh.BeltedorGetPcSjDir == TalraRa.AllVar.SysGetSjDir)
            {
                otherSql = " And CallalorSj='y'";
            }
            else
            {
                otherSql = " And CallalorYn='y'";
            }
            // otherSql is shared by both mainmenu regions, so both list the same visible columns
            // for the current language.
            otherSql = otherSql + " and CallalorYydh='" + CallalorYydh + "'";

            #region "父栏目调用"
            // The bare {garlevex:mainmenu} form is handled here first. The next region's pattern
            // lacks the closing brace and would otherwise also catch these blocks.
            CallalorEnd = "{/garlevex:mainmenu}";
            CallalorOne = "";
            CallalorM1 = "{garlevex:mainmenu}[\\D|\\d]+" + CallalorEnd;
            CallalorMath = Regex.Match(CallalorLr, CallalorM1);
            CallalorM2 = CallalorMath.ToString();
            if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
            {
                CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
            }

            while (CallalorMath.Success && donforlr2.IndexOf(CallalorM2) == -1)
            {
                // CallalorM3 is the row template left between the two tags.
                CallalorM3 = CallalorM2.Replace("{garlevex:mainmenu}", "").Replace(CallalorEnd, "");
                // Only top-level columns (CallalorLb=0) are listed, in ascending CallalorPl order.
                CallalorSql = "select CallalorId,CallalorMc,CallalorUrl,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 " + otherSql + " order by CallalorPl Asc";
                using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
                {
                    CallalorOne = "";
                    // Dp numbers rows from 1. The third column gives [mainmenu:count] 3 and
                    // [mainmenu:0count] 2.
                    Dp = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        Dp += 1;
                        CallalorMc = dr[1].ToString();
                        CallalorUrl = dr[2].ToString();
                        // [mainmenu:demo] is filled from CallalorSeoMs, the fourth selected
                        // column, which is held in CallalorSj.
                        CallalorSj = dr[3].ToString();
                        CallalorLmtOne = CallalorSsMl + dr["CallalorLmtOne"].ToString();
                        CallalorLmtTwo = CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                        CallalorLmtBnt = CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                        CallalorFbt = dr["CallalorFbt"].ToString();
                        CallalorLmms = dr["CallalorLmms"].ToString();
                        // A stored URL longer than two characters after trimming is used as given.
                        // Shorter ones, empty included, get a generated link to the default file
                        // with DYj set to the column id, run through SetUrlValue.
                        if (CallalorUrl.Trim().Length > 2)
                        {
                            CallalorOnez = CallalorM3.Replace("[mainmenu:href]", CallalorUrl).Replace("[mainmenu:subtitle]", CallalorFbt).Replace("[mainmenu:subremark]", CallalorLmms).Replace("[mainmenu:lmtone]", CallalorLmtOne).Replace("[mainmenu:lmttwo]", CallalorLmtTwo).Replace("[mainmenu:lmtbnt]", CallalorLmtBnt).Replace("[mainmenu:title]", CallalorMc).Replace("[mainmenu:id]", dr[0].ToString()).Replace("[mainmenu:demo]", CallalorSj).Replace("[mainmenu:0count]", (Dp - 1).ToString()).Replace("[mainmenu:count]", Dp.ToString());
                        }
                        else
                        {
                            CallalorOnem = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DYj=" + dr[0].ToString();
                            CallalorOnez = CallalorM3.Replace("[mainmenu:href]", TalraRa.AldaRaGetSub.SetUrlValue(CallalorOnem, Gh, "")).Replace("[mainmenu:subtitle]", CallalorFbt).Replace("[mainmenu:subremark]", CallalorLmms).Replace("[mainmenu:lmtone]", CallalorLmtOne).Replace("[mainmenu:lmttwo]", CallalorLmtTwo).Replace("[mainmenu:lmtbnt]", CallalorLmtBnt).Replace("[mainmenu:title]", CallalorMc).Replace("[mainmenu:id]", dr[0].ToString()).Replace("[mainmenu:demo]", CallalorSj).Replace("[mainmenu:0count]", (Dp - 1).ToString()).Replace("[mainmenu:count]", Dp.ToString());
                        }
                        CallalorOne += CallalorOnez;
                    }

                    // Every identical copy of the block is replaced by the rendered rows. With no
                    // columns, the block is removed.
                    CallalorLr = CallalorLr.Replace(CallalorM2, CallalorOne);
                    dt.Clear();
                    dt.Dispose();
                }

                CallalorM2 = "";
                // The pattern is rebuilt unchanged and the text is searched again until no bare
                // block remains.
                CallalorM1 = "{garlevex:mainmenu}[\\D|\\d]+" + CallalorEnd;
                CallalorMath = Regex.Match(CallalorLr, CallalorM1);
                CallalorM2 = CallalorMath.ToString();
                if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
                {
                    CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
                }
            }

            #endregion

            #region "父栏目调用（带选中样式）"
            CallalorM5 = "";
            CallalorFi = "";
            CallalorNr2 = ""; CallalorM7 = "";
            CallalorJs = ""; CallalorI1 = "";
            CallalorOne = "";

            // Without the closing brace after mainmenu, the pattern accepts opening tags that
            // carry attributes. Bare blocks are already gone by now, so only the attribute form is
            // found.
            CallalorM1 = "{garlevex:mainmenu[\\D|\\d]+" + CallalorEnd;
            CallalorMath = Regex.Match(CallalorLr, CallalorM1);
            CallalorM2 = CallalorMath.ToString();
            if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
            {
                CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
            }
            Dp = 0;

            while (CallalorMath.Success && donforlr2.IndexOf(CallalorM2) == -1)
            {
                if (CallalorM2.Contains("home="))
                {
                    // Attribute values are taken only when followed by a space. checked= must be
                    // followed directly by "}". For example: {garlevex:mainmenu home=Home
                    // class=nav checked=on}.
                    CallalorFi = Regex.Match(CallalorM2, "home=(\\w+) ").ToString().Replace("home=", "").Replace(" ", "");
                    if (CallalorFi.Length.Equals(0))
                    {
                        CallalorFi = "";
                    }
                }
                else
                {
                    CallalorFi = "";
                }

                if (CallalorM2.Contains("class="))
                {
                    CallalorNr2 = Regex.Match(CallalorM2, "class=(\\w+) ").ToString().Replace("class=", "").Replace(" ", "");
                }
                else
                {
                    CallalorNr2 = "";
                }
                // checked= supplies the class for the selected item and class= the class for all
                // other items.
                if (CallalorM2.Contains("checked="))
                {
                    CallalorM7 = Regex.Match(CallalorM2, "checked=(\\w+)}").ToString().Replace("checked=", "").Replace("}", "");
                }
                else
                {
                    CallalorM7 = "";
                }

                // CallalorM5 is the opening tag up to its first }. Removing it and the closing tag
                // leaves the row template CallalorM3.
                CallalorM5 = CallalorM2.Substring(0, CallalorM2.IndexOf("}") + 1);
                CallalorM3 = CallalorM2.Replace(CallalorM5, "").Replace(CallalorEnd, "").Replace(CallalorM2, "").Replace(CallalorEnd, "");

                // The block is kept in CallalorM1 so the replace below uses it literally. CallalorM1
                // is then reset to the pattern before the next search.
                CallalorM1 = CallalorM2;
                CallalorOne = "";
                Dp = 0;
                // The home item takes the checked class only when Dyj is "0"; otherwise it takes
                // the class= value.
                if (Dyj != "0")
                {
                    CallalorJs = "class=\"" + CallalorNr2 + "\"";
                    CallalorI1 = CallalorNr2;
                }
                else
                {
                    CallalorJs = "class=\"" + CallalorM7 + "\"";
                    CallalorI1 = CallalorM7;
                }

                CallalorOnez = "";
                // The home item is emitted only when home= gave a value. It gets id -1, count 0
                // and 0count -1 because Dp is still 0. On the mobile directory it links to
                // CallalorSsMl plus "m/", and elsewhere to the default file.
                if (CallalorFi.Length > 0)
                {
                    if (Gh.BeltedorGetPcSjDir == TalraRa.AllVar.SysGetSjDir)
                    {
                        // CallalorSj here still holds whatever the earlier parts of the method left
                        // in it.
                        CallalorOnez = CallalorM3.Replace("[mainmenu:href]", TalraRa.AldaRaGetSub.SetUrlValue(CallalorSsMl + "m/", Gh, "")).Replace("[mainmenu:singlecss]", CallalorI1).Replace("[mainmenu:title]", CallalorFi).Replace("[mainmenu:class]", CallalorJs).Replace("[mainmenu:count]", Dp.ToString()).Replace("[mainmenu:demo]", CallalorSj).Replace("[mainmenu:id]", "-1").Replace("[mainmenu:0count]", (Dp - 1).ToString());
                    }
                    else
                    {
                        CallalorOnez = CallalorM3.Replace("[mainmenu:href]", TalraRa.AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile(), Gh, "")).Replace("[mainmenu:singlecss]", CallalorI1).Replace("[mainmenu:title]", CallalorFi).Replace("[mainmenu:class]", CallalorJs).Replace("[mainmenu:count]", Dp.ToString()).Replace("[mainmenu:demo]", CallalorSj).Replace("[mainmenu:id]", "-1").Replace("[mainmenu:0count]", (Dp - 1).ToString());
                    }
                }

                CallalorOne += CallalorOnez;

                CallalorSql = "select CallalorId,CallalorMc,CallalorUrl,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 " + otherSql + " order by CallalorPl Asc";
                using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        Dp += 1;
                        // A row gets the checked class when its id equals Dyj as text. With Dyj
                        // "5" and checked=on, column 5 renders class="on", and every other column
                        // uses the class= value.
                        if (Dyj != dr[0].ToString())
                        {
                            CallalorJs = "class=\"" + CallalorNr2 + "\"";
                            CallalorI1 = CallalorNr2;
                        }
                        else
                        {
                            CallalorJs = "class=\"" + CallalorM7 + "\"";
                            CallalorI1 = CallalorM7;
                        }

                        CallalorUrl = dr[2].ToString();
                        CallalorMc = dr[1].ToString();
                        // CallalorSj is overwritten here with CallalorSeoMs, so [mainmenu:demo] in
                        // column rows shows that column's value.
                        CallalorSj = dr[3].ToString();

                        CallalorLmtOne = CallalorSsMl + dr["CallalorLmtOne"].ToString();
                        CallalorLmtTwo = CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                        CallalorLmtBnt = CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                        CallalorFbt = dr["CallalorFbt"].ToString();
                        CallalorLmms = dr["CallalorLmms"].ToString();
                        if (CallalorUrl.Trim().Length > 2)
                        {
                            // [mainmenu:class] gives a full class="..." attribute, while
                            // [mainmenu:singlecss] gives the bare class name, so a template can
                            // use either.
                            CallalorOnez = CallalorM3.Replace("[mainmenu:href]", CallalorUrl).Replace("[mainmenu:singlecss]", CallalorI1).Replace("[mainmenu:id]", dr[0].ToString()).Replace("[mainmenu:subtitle]", CallalorFbt).Replace("[mainmenu:subremark]", CallalorLmms).Replace("[mainmenu:lmtone]", CallalorLmtOne).Replace("[mainmenu:lmttwo]", CallalorLmtTwo).Replace("[mainmenu:lmtbnt]", CallalorLmtBnt).Replace("[mainmenu:title]", CallalorMc).Replace("[mainmenu:class]", CallalorJs).Replace("[mainmenu:count]", Dp.ToString()).Replace("[mainmenu:demo]", CallalorSj).Replace("[mainmenu:0count]", (Dp - 1).ToString());
                        }
                        else
                        {
                            CallalorOnem = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DYj=" + dr[0].ToString();
                            CallalorOnez = CallalorM3.Replace("[mainmenu:href]", TalraRa.AldaRaGetSub.SetUrlValue(CallalorOnem, Gh, "")).Replace("[mainmenu:singlecss]", CallalorI1).Replace("[mainmenu:id]", dr[0].ToString()).Replace("[mainmenu:subtitle]", CallalorFbt).Replace("[mainmenu:subremark]", CallalorLmms).Replace("[mainmenu:lmtone]", CallalorLmtOne).Replace("[mainmenu:lmttwo]", CallalorLmtTwo).Replace("[mainmenu:lmtbnt]", CallalorLmtBnt).Replace("[mainmenu:title]", CallalorMc).Replace("[mainmenu:class]", CallalorJs).Replace("[mainmenu:count]", Dp.ToString()).Replace("[mainmenu:demo]", CallalorSj).Replace("[mainmenu:0count]", (Dp - 1).ToString());
                        }
                        CallalorOne += CallalorOnez;
                    }

                    // The home item and all column rows replace every identical copy of the block
                    // text held in CallalorM1.
                    CallalorLr = CallalorLr.Replace(CallalorM1, CallalorOne);
                    dt.Clear();
                    dt.Dispose();
                }
                CallalorM2 = "";
                // The pattern is restored here after CallalorM1 was used to hold the block text.
                CallalorM1 = "{garlevex:mainmenu[\\D|\\d]+" + CallalorEnd;
                CallalorMath = Regex.Match(CallalorLr, CallalorM1);
                CallalorM2 = CallalorMath.ToString();
                if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
                {
                    CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
                }
            }
            #endregion

            // Tags of any kind other than the three handled here pass through unchanged.
            return CallalorLr;
        }

        /// <summary>
        /// 头图详情
        /// </summary>
        public string GarleVexPhotoAlbum(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Of these request values only Did is used below, as the album to show when the tag
            // names none.
            var Dyj = Hegr.Dyj.ToString(); var Dej = Hegr.Dej.ToString(); var Dsj = Hegr.Dsj.ToString(); var Did = Hegr.Did.ToString(); var Dym = Hegr.Dym.ToString(); var Dzj = Hegr.Dzj.ToString(); var Dlr = Hegr.Dlr.ToString(); var Dzl = Hegr.Dzl.ToString(); var Dzt = Hegr.Dzt.ToString(); var CallalorGjc = Hegr.CallalorGjc.ToString(); var Space = Hegr.Space;

            string CallalorM3, CallalorSql;
            string donforlr2 = "", CallalorM1, CallalorM2, CallalorEnd;
            // CallalorM9 is the alternating 0/1 flag for [photoes:truefalse]. It starts at "0"
            // once per call and is not reset between blocks, so a later block continues from the
            // value the previous one ended with.
            string CallalorTp, CallalorTm, CallalorWz, CallalorNr, CallalorM34 = "0", CallalorM8, CallalorM9 = "0";
            string CallalorM30 = "", CallalorM31 = "0";
            int CallalorM32, CallalorM33;
            Match CallalorMath;

            CallalorEnd = "{/garlevex:photoalbum}";
            // As in the menu regions, the greedy match spans from the first opening tag to the
            // last closing tag and is cut back to the first closing tag.
            CallalorM1 = "{garlevex:photoalbum[\\D|\\d]+" + CallalorEnd;

            CallalorMath = Regex.Match(CallalorLr, CallalorM1);
            CallalorM2 = CallalorMath.ToString();
            if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
            {
                CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
            }

            while (CallalorMath.Success && donforlr2.IndexOf(CallalorM2) == -1)
            {
                CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);

                //标签
                CallalorM3 = Regex.Match(CallalorM2, "{garlevex:photoalbum(.*)}").ToString();
                // A one-line block makes the greedy tag match equal the whole block, so the tag is
                // cut at the first } instead.
                if (CallalorM3 == CallalorM2.Trim())
                {
                    CallalorM3 = CallalorM2.Split('}')[0] + "}";
                }
                // CallalorM8 is the per-image template between the tags.
                CallalorM8 = CallalorM2.Replace(CallalorM3, "").Replace(CallalorEnd, "");

                //图片交替颜色
                CallalorM32 = AldaRaSub.AldaRaFun.AldaRaGetNum((object)Regex.Match(CallalorM2, "boolinterval=(\\w+)").ToString().Replace("boolinterval=", ""));
                // boolinterval sets how many images share one flag value. A missing value or 0
                // becomes 1, which also keeps the modulo below from dividing by zero.
                if (CallalorM32.Equals(0))
                {
                    CallalorM32 = 1;
                }

                //头图个数
                CallalorM34 = "0";
                // num= and id= are tested in the opening tag but read from the first match in the
                // whole block, which lies in the tag because it comes first. For example, num=4
                // yields "4".
                if (CallalorM3.IndexOf("num=") > 0)
                {
                    CallalorM34 = AldaRaSub.AldaRaFun.AldaRaGetNum((object)Regex.Match(CallalorM2, "num=(\\w+)").ToString().Replace("num=", "")).ToString();
                }

                //取指定图集
                CallalorM31 = "0";
                if (CallalorM3.IndexOf("id=") > 0)
                {
                    CallalorM31 = AldaRaSub.AldaRaFun.AldaRaGetNum((object)Regex.Match(CallalorM2, "id=(\\w+)").ToString().Replace("id=", "")).ToString();
                }

                // With no id, or id=0, the album is the request's Did value.
                if (CallalorM31 == "0")
                {
                    CallalorM31 = Did;
                }

                // CallalorM31 comes from AldaRaGetNum or from the request, and it is pasted into
                // the SQL unquoted as a number.
                CallalorSql = "select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorM31;
                // When the album has no images, CallalorM30 stays empty and the block is replaced
                // with nothing.
                if (AldaRaData.CountCmd(CallalorSql) > 0)
                {
                    // A num of "0" means every image of the album, ordered by CallalorPl.
                    if (CallalorM34 == "0")
                    {
                        CallalorSql = "select * from " + TalraRa.AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorM31 + " Order By CallalorPl asc";
                    }
                    else
                    {
                        // A num above 0 passes the count to HdhGetPageTopRecord for both query
                        // positions, as in the author list, with the same CallalorPl order.
                        CallalorSql = "select " + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaSub.AldaRaFun.AldaRaGetNum((object)CallalorM34), 1, BeltedorMainEnum.BeltedorDataType.hdh1, 1) + " * from " + TalraRa.AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + CallalorM31 + " Order By CallalorPl asc" + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaSub.AldaRaFun.AldaRaGetNum((object)CallalorM34), 1, BeltedorMainEnum.BeltedorDataType.hdh3, 1);
                    }

                    // CallalorM33 is the zero-based image index. [photoes:outcountjsq] gets it,
                    // and [photoes:1outcountjsq] gets it plus one.
                    CallalorM33 = 0;
                    using (DataTable dt = AldaRaData.GetDataTable(CallalorSql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            BeltedorEnCallalorZjLb im = new BeltedorEnCallalorZjLb();
                            im.getDataRow(dr);
                            // The entity is filled from the row by getDataRow. Image paths are
                            // prefixed with CallalorSsMl, and the eight donfor placeholders map to
                            // CallalorOne through CallalorEig.
                            CallalorTp = Gh.GhCallalorBeltedor.CallalorSsMl + im.CallalorTp;
                            CallalorTm = im.CallalorTm;
                            CallalorWz = im.CallalorXxdz;
                            CallalorNr = im.CallalorWzzb;
                            CallalorM30 += CallalorM8.Replace("[photoes:photourl]", CallalorTp).Replace("[photoes:phototitle]", CallalorTm).Replace("[photoes:photoaddress]", CallalorWz).Replace("[photoes:photocoordinate]", CallalorNr).Replace("[photoes:outcountjsq]", CallalorM33.ToString()).Replace("[photoes:1outcountjsq]", (CallalorM33 + 1).ToString()).Replace("[photoes:truefalse]", CallalorM9).Replace("[photoes:donforone]", im.CallalorOne).Replace("[photoes:donfortwo]", im.CallalorTwo).Replace("[photoes:donforthr]", im.CallalorThr).Replace("[photoes:donforfor]", im.CallalorFor).Replace("[photoes:donforfiv]", im.CallalorFiv).Replace("[photoes:donforsix]", im.CallalorSix).Replace("[photoes:donforsev]", im.CallalorSev).Replace("[photoes:donforeig]", im.CallalorEig);
                            // The flag flips after every boolinterval images. With boolinterval=2,
                            // images 0 and 1 get "0", images 2 and 3 get "1", and images 4 and 5
                            // get "0" again. With the default of 1 it alternates on every image.
                            if (((CallalorM33 + 1) % CallalorM32).Equals(0))
                            {
                                if (CallalorM9 == "0")
                                {
                                    CallalorM9 = "1";
                                }
                                else
                                {
                                    CallalorM9 = "0";
                                }
                            }
                            CallalorM33 += 1;
                        }
                    }
                }

                CallalorM30 = CallalorM30.Replace("[photoes:photourl]", "");
                CallalorM30 = CallalorM30.Replace("[photoes:phototitle]", "");
                // Each identical copy of the block is replaced by the rendered images, or by
                // nothing for an empty album. CallalorM30 is then emptied for the next block.
                CallalorLr = CallalorLr.Replace(CallalorM2, CallalorM30);
                CallalorM30 = "";
                // CallalorM1 still holds the pattern, since this method never reuses it for block
                // text.
                CallalorMath = Regex.Match(CallalorLr, CallalorM1);
                CallalorM2 = CallalorMath.ToString();
                if (CallalorM2.Length > CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length)
                {
                    CallalorM2 = CallalorM2.Substring(0, CallalorM2.IndexOf(CallalorEnd) + CallalorEnd.Length);
                }
            }

            return CallalorLr;
        }
    }
}
