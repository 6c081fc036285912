/*
 * Expands custom tags in page template text into HTML built from the member records in the
 * CallalorHysj table and from the request URL. GarleVexMemInfo fills one member's placeholders.
 * GarleVexMemList repeats each memberlist block's body once per returned row. GarleVexMemPage
 * turns each memberpage block into first, previous, next, last and numbered page links, and
 * GarleVexSendEmail swaps sendemail tags for hidden iframes. The list and page methods both take
 * the current page from the "dym" value after ".aspx" in the URL and count members under the same
 * CallalorYn='y' filter, so a list and its pager agree on page numbers. Every method takes the
 * template text and returns the changed text, and the class keeps no fields between calls.
 */
namespace BrimeRix.BeltedorParse
{
    using FennoNor;
    using TalraRa;
    using TalraRa.PrivaNix;
    using TalraRa.BeltedorEnum;
    using TalraRa.BeltedorModel;
    using AldaRaSub;
    using System;
    using System.Data;
    using System.Web;
    using System.Text.RegularExpressions;

    public class FentaToLabel
    {
        /// <summary>
        /// Returns CallalorLr with six {garlevex:member...} placeholders filled from the member
        /// found by CallalorYh. string.Replace is case-sensitive, so only these exact lowercase
        /// spellings are filled, and any other text, including other tags, comes back unchanged.
        /// </summary>
        public string GarleVexMemInfo(string CallalorYh = "", string CallalorLr = "")
        {
            BeltedorEnCallalorHysj beltedorEnCallalorHysj = new BeltedorEnCallalorHysj();
            beltedorEnCallalorHysj.setValue(CallalorYh, "CallalorYh", "", default(bool));
            // The member record is loaded by the CallalorYh value; every placeholder is
            // HTML-encoded before it goes into the template, so stored text cannot add markup.
            return CallalorLr.Replace("{garlevex:memberxm}", HttpUtility.HtmlEncode(beltedorEnCallalorHysj.CallalorXm)).Replace("{garlevex:memberid}", HttpUtility.HtmlEncode(beltedorEnCallalorHysj.CallalorId)).Replace("{garlevex:memberzh}", HttpUtility.HtmlEncode(beltedorEnCallalorHysj.CallalorUser)).Replace("{garlevex:membertx}", HttpUtility.HtmlEncode(beltedorEnCallalorHysj.CallalorTp)).Replace("{garlevex:membersr}", HttpUtility.HtmlEncode(beltedorEnCallalorHysj.CallalorCsrq)).Replace("{garlevex:memberzj}", HttpUtility.HtmlEncode(beltedorEnCallalorHysj.CallalorSfz));
        }

        /// <summary>
        /// Works on each {garlevex:memberlist ...}...{/garlevex:memberlist} block of CallalorLr in
        /// turn. The opening tag gives num, sort, order and an optional pageno flag, and the body
        /// gives the [memberlist:callalorX] columns to select. The body is then repeated once per
        /// row of the resulting query. With pageno, the block shows one page of num rows chosen by
        /// the dym value; without it, num is used as the row limit. Hegr supplies request values,
        /// and Gh is passed on to the URL helpers.
        /// </summary>
        public string GarleVexMemList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string text = Hegr.Dyj.ToString();
            string text2 = Hegr.Dej.ToString();
            string text3 = Hegr.Dsj.ToString();
            string text4 = Hegr.Did.ToString();
            // text and text5 both take Hegr.Dym here; text5 is set again from the URL or to "1"
            // before it is first used.
            string text5 = text = Hegr.Dym.ToString();
            string text6 = Hegr.Dzj.ToString();
            string text7 = Hegr.Dlr.ToString();
            string text8 = Hegr.Dzl.ToString();
            string text9 = Hegr.Dzt.ToString();
            string text10 = Hegr.CallalorGjc.ToString();
            string text11 = Hegr.Space;
            // Holds the ORDER BY clause of the current block, or stays empty when the block gives
            // no order.
            string beltedorSqlSort = string.Empty;
            string text13 = string.Empty;
            string text14 = string.Empty;
            string text15 = "";
            string text16 = "";
            string text17 = "";
            string text18 = "";
            string text19 = "";
            // Fixed columns of the paged query: CallalorYh feeds each row's link and CallalorJcsj
            // the date placeholders.
            string beltedorSqlField = " CallalorId,CallalorJcsj,CallalorYh ";
            int num = 0;
            string text20 = "";
            string text21 = "";
            string text22 = "";
            string text23 = "";
            string text24 = "";
            string left = "";
            bool flag = false;
            string text30 = string.Empty;
            string str = "";
            str = HttpContext.Current.Request.Url.Query;
            // The full URL replaces the query string read just above. Only its part after the
            // first ".aspx" is kept as the argument text that GetUrlValue searches, so for a URL
            // ending in list.aspx?dym=3, str becomes "?dym=3". Without ".aspx" in the URL, the
            // whole URL is searched.
            str = HttpContext.Current.Request.Url.ToString();
            if (str.IndexOf(".aspx") >= 0)
            {
                str = str.Substring(str.IndexOf(".aspx") + 5, str.Length - (str.IndexOf(".aspx") + 5));
                if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg && str.Trim().Length > 0)
                {
                    // When the two separator settings differ, the BeltedorZfjFxg separator is
                    // removed from the URL tail before values are read.
                    str = str.Replace(AllVar.BeltedorZfjFxg, "");
                }
            }
            string text31 = "";
            string index3 = "{/garlevex:memberlist}";
            // [\D|\d] matches any character, newlines included, and the match is greedy. It
            // therefore runs from the first opening tag to the last closing tag in the text, which
            // is why the match is cut back to the first closing tag below.
            string pattern = "{garlevex:memberlist [\\D|\\d]+" + index3;
            Match match = Regex.Match(CallalorLr, pattern);
            // The requested page comes from the dym value in the URL; when the number AldaRaGetNum
            // makes of it is not above zero, page "1" is used.
            if (AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(str, "dym", Gh)) > 0)
            {
                text5 = AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(str, "dym", Gh)).ToString();
            }
            else
            {
                text5 = "1";
            }
            string commData = match.ToString();
            text15 = " where CallalorYn='y' ";
            // With two memberlist blocks A and B, the match spans from A's opening tag to B's
            // closing tag; cutting at the first closing tag leaves only block A.
            if (commData.Length > commData.IndexOf(index3) + index3.Length)
            {
                commData = commData.Substring(0, commData.IndexOf(index3) + index3.Length);
            }
            // left collects the text of each block already handled. The loop ends when no block
            // remains, or when the block found has the same text as one already handled, so a
            // block whose text survives its own replacement is not processed again.
            while (match.Success && left.IndexOf(commData) == -1)
            {
                text23 = "";
                flag = false;
                commData = commData.Substring(0, commData.IndexOf(index3) + index3.Length);
                left += commData;
                // index4 is first the opening tag; .* cannot cross a newline, so it runs to the
                // last } on that line.
                string index4 = Regex.Match(commData, "{garlevex:memberlist(.*)}").ToString();
                // num= is searched in the whole block and turned into a number, so num=10 gives
                // text24 "10". It is the page size in paged mode and the row limit otherwise.
                text24 = AldaRaFun.AldaRaGetNum(Regex.Match(commData, "num=(\\w+)").ToString().Replace("num=", "")).ToString();
                text20 = Regex.Match(index4, "sort=(\\w+)").ToString().Replace("sort=", "");
                text21 = Regex.Match(index4, "order=(\\w+)").ToString().Replace("order=", "");
                // order names the column and sort follows it as the direction, so
                // order=CallalorJcsj sort=desc gives " Order by CallalorJcsj desc". \w+ keeps only
                // letters, digits and underscores. Without order, no ORDER BY is added even when
                // sort is given.
                beltedorSqlSort = text21.Length > 0 ? " Order by " + text21 + " " + text20 : "";
                // Any "pageno" after the tag's first character turns on paged mode.
                if (index4.IndexOf("pageno") > 0)
                {
                    flag = true;
                }
                // index4 is reused as the row template: the block without its opening and closing
                // tags and without "\n" characters.
                index4 = commData.Replace(Regex.Match(commData, "{garlevex:memberlist(.*)}").ToString(), "").Replace(index3, "").Replace("\n", "");
                // Every [memberlist:callalorX] placeholder in the block adds a column to the
                // query. Duplicates are skipped, and the list always starts with a comma so it can
                // follow the fixed columns.
                MatchCollection matchCollections = Regex.Matches(commData, "\\[memberlist:callalor(\\w+)]");
                if (matchCollections.Count > 0)
                {
                    num = 0;
                    while (num < matchCollections.Count)
                    {
                        string str2 = matchCollections[num].Groups[1].Value;
                        Match item = matchCollections[num];
                        if (item.Success && text23.IndexOf("callalor" + str2) == -1)
                        {
                            if (text23 == "")
                            {
                                text23 = ",callalor" + str2;
                            }
                            else
                            {
                                text23 = text23 + ",callalor" + str2;
                            }
                        }
                        num++;
                    }
                }
                else
                {
                    // A block with no [memberlist:callalorX] placeholder is removed from the text
                    // and the method returns at once, so blocks after it are left unexpanded.
                    text30 = "";
                    CallalorLr = CallalorLr.Replace(commData, text30);
                    return CallalorLr;
                }
                if (flag)
                {
                    // Paged mode counts the members under the same filter to know how many pages
                    // exist.
                    text16 = "select count(1) from " + AllVar.SjkQz() + "CallalorHysj ";
                    text16 += text15;
                    string ver = AldaRaData.CountCmd(text16).ToString();
                    // The num value, with any "Top" removed, becomes the page size text18 when it
                    // is not "0".
                    if (text24.Replace("Top", "").Trim() != "0")
                    {
                        text18 = text24.Replace("Top", "").Trim();
                    }
                    // Page count is (total - 1) / size + 1 with integer division. For example, 25
                    // members at 10 per page give 24/10 + 1 = 3, and 0 members give -1/10 + 1 = 1,
                    // since C# division truncates toward zero.
                    text17 = ((Convert.ToInt16(ver.ToString()) - 1) / Convert.ToInt16(text18.ToString()) + 1).ToString();
                    text19 = AldaRaFun.AldaRaGetNum(text17).ToString();
                    // A requested page past the last page is pulled back to the last one, so dym=5
                    // with 3 pages shows page 3.
                    if (Convert.ToInt16(text5) > Convert.ToInt16(text19.ToString()))
                    {
                        text5 = AldaRaFun.AldaRaGetNum(text19).ToString();
                    }
                    // The first page needs no exclusion. HdhGetPageTopRecord with the Top type
                    // supplies the text placed right after select, and with the Limit type the
                    // text placed at the end, both from page size text18 and page text5.
                    if (Convert.ToInt16(text5) == 1)
                    {
                        text16 = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(text18), AldaRaFun.AldaRaGetNum(text5), BeltedorMainEnum.BeltedorDataType.Top, 1) + " " + beltedorSqlField + text23.Replace(",CallalorId", "").Replace(",CallalorJcsj", "").Replace(",CallalorYh", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                        text16 = text16 + text15 + beltedorSqlSort + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(text18), AldaRaFun.AldaRaGetNum(text5), BeltedorMainEnum.BeltedorDataType.Limit, 1);
                    }
                    else
                    {
                        text16 = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(text18), AldaRaFun.AldaRaGetNum(text5), BeltedorMainEnum.BeltedorDataType.Top, 1) + " " + beltedorSqlField + text23.Replace(",CallalorId", "").Replace(",CallalorJcsj", "").Replace(",CallalorYh", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                        // Later pages drop earlier rows with a CallalorId Not In subquery that
                        // uses the same filter and sort; that subquery's Limit call passes 2 where
                        // the outer query passes 1.
                        string beltedorSqlDetail2 = text15 + " And CallalorId Not In(select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(text18), AldaRaFun.AldaRaGetNum(text5), BeltedorMainEnum.BeltedorDataType.Top, 1) + " CallalorId  from " + AllVar.SjkQz() + "CallalorHysj  " + text15 + beltedorSqlSort + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(text18), AldaRaFun.AldaRaGetNum(text5), BeltedorMainEnum.BeltedorDataType.Limit, 2) + ") ";
                        text16 = text16 + beltedorSqlDetail2 + beltedorSqlSort + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(text18), AldaRaFun.AldaRaGetNum(text5), BeltedorMainEnum.BeltedorDataType.Limit, 1);
                    }
                }
                else
                {
                    // Non-paged mode selects CallalorId and CallalorJcsj plus the template's
                    // columns, with text24 (num) as the row count argument.
                    text16 = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(text24), AldaRaFun.AldaRaGetNum(text5), BeltedorMainEnum.BeltedorDataType.Top, 1) + " CallalorId,CallalorJcsj " + text23.Replace(",CallalorId", "").Replace(",CallalorJcsj", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                    text16 = text16 + text15 + beltedorSqlSort + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(text24), AldaRaFun.AldaRaGetNum(text5), BeltedorMainEnum.BeltedorDataType.Limit, 1);
                }
                // Dropping the leading comma leaves a plain column list; a single column then has
                // no comma, which picks the single-column branch below.
                if (text23.IndexOf(",") == 0)
                {
                    text23 = text23.Remove(0, 1);
                }
                using (DataTable dataTable = AldaRaData.GetDataTable(text16))
                {
                    // num now counts rows from 1: [memberlist:count] gives 1, 2, 3 and
                    // [memberlist:0count] gives 0, 1, 2.
                    num = 1;
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // CallalorJcsj is reduced to yyyy-MM-dd text for [memberlist:outsjyyr],
                        // then parsed again for its year, month and day parts; text10 is
                        // overwritten here on each row.
                        text22 = Convert.ToDateTime(dataRow["CallalorJcsj"].ToString()).ToString("yyyy-MM-dd");
                        text10 = Convert.ToDateTime(text22).ToString("yyyy");
                        text14 = Convert.ToDateTime(text22).ToString("MM");
                        text13 = Convert.ToDateTime(text22).ToString("dd");
                        string str8 = dataRow["CallalorYh"].ToString();
                        // Each row links to the default page with get=4 and the member's
                        // CallalorYh as space, passed through SetUrlValue.
                        string urlValue = BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + str8;
                        // With one column, the whole of text23 is the column name. DataRow lookup
                        // by name falls back to a case-insensitive match, so the lowercase names
                        // taken from the template find their columns.
                        if (text23.IndexOf(",") == -1)
                        {
                            text3 = index4.Replace("[memberlist:hrefone]", AldaRaGetSub.SetUrlValue(urlValue, Gh, "")).Replace("[memberlist:count]", num.ToString()).Replace("[memberlist:0count]", (num - 1).ToString());
                            if (text23.IndexOf("callalortp") > -1)
                            {
                                // Columns whose name contains callalortp have every "|n" removed
                                // before encoding.
                                text3 = text3.Replace("[memberlist:" + text23 + "]", HttpUtility.HtmlEncode(dataRow[text23].ToString().Replace("|n", "")));
                            }
                            else
                            {
                                text3 = text3.Replace("[memberlist:" + text23 + "]", HttpUtility.HtmlEncode(dataRow[text23].ToString()));
                            }
                        }
                        else
                        {
                            text3 = index4.Replace("[memberlist:hrefone]", AldaRaGetSub.SetUrlValue(urlValue, Gh, "")).Replace("[memberlist:count]", num.ToString());
                            text3 = text3.Replace("[memberlist:0count]", (num - 1).ToString());
                            // With several columns, each name in text23 fills its own
                            // [memberlist:name] placeholder, with the same "|n" handling for
                            // callalortp columns and the same encoding.
                            string[] text23s = text23.Split(new char[]
                            {
                                ','
                            });
                            foreach (string text23ss in text23s)
                            {
                                if (text23ss.IndexOf("callalortp") > -1)
                                {
                                    text3 = text3.Replace("[memberlist:" + text23ss + "]", HttpUtility.HtmlEncode(dataRow[text23ss].ToString().Replace("|n", "")));
                                }
                                else
                                {
                                    text3 = text3.Replace("[memberlist:" + text23ss + "]", HttpUtility.HtmlEncode(dataRow[text23ss].ToString()));
                                }
                            }
                        }
                        // Date placeholders are filled after the columns, on this row's copy of
                        // the template.
                        text3 = text3.Replace("[memberlist:outsjyyr]", text22);
                        text3 = text3.Replace("[memberlist:outsjyear]", text10);
                        text3 = text3.Replace("[memberlist:outsjmonth]", text14);
                        text3 = text3.Replace("[memberlist:outsjday]", text13);
                        // Rows are joined in query order into text31.
                        text31 += text3;
                        num++;
                    }
                }
                // string.Replace changes every copy of the block text, so identical blocks receive
                // the same rows; text31 is then cleared for the next block.
                CallalorLr = CallalorLr.Replace(commData, text31);
                text31 = "";
                // The search restarts on the changed text, where handled blocks are gone, so the
                // next match is the next unhandled block.
                match = Regex.Match(CallalorLr, pattern);
                commData = match.ToString();
                if (commData.Length > commData.IndexOf(index3) + index3.Length)
                {
                    commData = commData.Substring(0, commData.IndexOf(index3) + index3.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// Turns each {garlevex:memberpage ...}...{/garlevex:memberpage} block into navigation for
        /// the member list. num in the tag sets the page size, and the [page:first], [page:front],
        /// [page:next], [page:last], [page:pagecount] and [page:pagenow] placeholders are filled.
        /// Each nested {pagenum:N}...{/pagenum} is then expanded into a run of numbered links.
        /// Links are built from the default file plus Dyj, Dej, Dsj and DYm arguments and passed
        /// through SetUrlValue with Gh.
        /// </summary>
        public string GarleVexMemPage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string text = Hegr.Dyj.ToString();
            string text2 = Hegr.Dej.ToString();
            string text3 = Hegr.Dsj.ToString();
            string did = Hegr.Did.ToString();
            // text is overwritten with Hegr.Dym here, and again with the URL page when that is
            // above zero; this is the value later written after &Dyj= in the links.
            string text4 = text = Hegr.Dym.ToString();
            string dzj = Hegr.Dzj.ToString();
            string dlr = Hegr.Dlr.ToString();
            string dzl = Hegr.Dzl.ToString();
            string dzt = Hegr.Dzt.ToString();
            string gjc = Hegr.CallalorGjc.ToString();
            string space = Hegr.Space;
            string text6 = string.Empty;
            string text7 = string.Empty;
            string text8 = string.Empty;
            string text9 = "";
            string text11 = "";
            string text12 = "";
            string text13 = "";
            string text14 = string.Empty;
            // Same URL handling as in GarleVexMemList: only the part after the first ".aspx" is
            // searched for dym, with the BeltedorZfjFxg separator removed when the two separators
            // differ.
            string str = HttpContext.Current.Request.Url.ToString();
            if (str.IndexOf(".aspx") >= 0)
            {
                str = str.Substring(str.IndexOf(".aspx") + 5, str.Length - (str.IndexOf(".aspx") + 5));
                if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg && str.Trim().Length > 0)
                {
                    str = str.Replace(AllVar.BeltedorZfjFxg, "");
                }
            }
            string text17 = "";
            string text20 = "{/garlevex:memberpage}";
            // Greedy like the memberlist pattern, so each match is cut back to its first closing
            // tag.
            string pattern = "{garlevex:memberpage [\\D|\\d]+" + text20;
            Match match = Regex.Match(CallalorLr, pattern);
            if (AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(str, "dym", Gh)) > 0)
            {
                text4 = (text = AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(str, "dym", Gh)).ToString());
            }
            else
            {
                text4 = "1";
            }
            string commData = match.ToString();
            // Only members with CallalorYn='y' are counted, the same filter the list uses, so page
            // counts match the list.
            text9 = " where CallalorYn='y' ";
            if (commData.Length > commData.IndexOf(text20) + text20.Length)
            {
                commData = commData.Substring(0, commData.IndexOf(text20) + text20.Length);
            }
            // Same loop guard as the list: text14 holds every block handled, and a block whose
            // text was already seen ends the loop.
            while (match.Success && text14.IndexOf(commData) == -1)
            {
                commData = commData.Substring(0, commData.IndexOf(text20) + text20.Length);
                text14 += commData;
                string text21 = Regex.Match(commData, "{garlevex:memberpage(.*)}").ToString();
                Match match2 = Regex.Match(commData, "{garlevex:memberpage(.*)}");
                string text22 = Regex.Match(match2.ToString(), "num=(\\w+)").ToString();
                // num from the block sets both text11 and text13; text13 is the page size used in
                // the page count.
                text13 = (text11 = AldaRaFun.AldaRaGetNum(Regex.Match(commData, "num=(\\w+)").ToString().Replace("num=", "")).ToString());
                string str2 = commData.Replace(match2.ToString(), "").Replace(text20, "").Replace("\n", "");
                // The member count is read again for each block.
                text12 = AldaRaFun.AldaRaGetNum(AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorHysj " + text9)).ToString();
                if (text11.Replace("Top", "").Trim() != "0")
                {
                    text13 = text11.Replace("Top", "").Trim();
                }
                // Same page count formula as the list: 7 members at 3 per page give 6/3 + 1 = 3
                // pages.
                text8 = ((Convert.ToInt16(text12.ToString()) - 1) / Convert.ToInt16(text13.ToString()) + 1).ToString();
                text7 = AldaRaFun.AldaRaGetNum(text8).ToString();
                if (Convert.ToInt16(text4) > Convert.ToInt16(text7.ToString()))
                {
                    text4 = AldaRaFun.AldaRaGetNum(text7).ToString();
                }
                string text23 = "";
                string text24 = "";
                string text25 = "";
                string text26 = "";
                string text27 = "";
                // The base link keeps Dyj, Dej and Dsj only when they are not "0". Replacing "?&"
                // with "?" joins the first argument when the base ends in "?", so "x.aspx?" plus
                // "&Dej=2" becomes "x.aspx?Dej=2".
                text27 = BeltedorGetFun.GetDefaultFile();
                if (text != "0")
                {
                    text27 = text27 + "&Dyj=" + text;
                }
                if (text2 != "0")
                {
                    text27 = text27 + "&Dej=" + text2;
                }
                if (text3 != "0")
                {
                    text27 = text27 + "&Dsj=" + text3;
                }
                text27 = text27.Replace("?&", "?");
                // With several pages, first is page 1 and front is one page back, but not below 1.
                // Next is one page on, but not past the last, and last is the page count. On page
                // 3 of 5 they point at 1, 2, 4 and 5, and with one page all four point at page 1.
                if (Convert.ToInt16(text7.ToString()) > 1)
                {
                    text23 = text27 + "&DYm=1";
                    if (Convert.ToInt16(text4) - 1 < 1)
                    {
                        text24 = text27 + "&DYm=1";
                    }
                    else
                    {
                        text24 = text27 + "&DYm=" + AldaRaFun.AldaRaGetNum(Convert.ToInt16(text4) - 1).ToString();
                    }
                    if (Convert.ToInt16(text4) + 1 > Convert.ToInt16(text7.ToString()))
                    {
                        text25 = text27 + "&DYm=" + text7;
                    }
                    else
                    {
                        text25 = text27 + "&DYm=" + AldaRaFun.AldaRaGetNum(Convert.ToInt16(text4) + 1).ToString();
                    }
                    text26 = text27 + "&DYm=" + text7;
                }
                else
                {
                    text23 = text27 + "&DYm=1";
                    text24 = text27 + "&DYm=1";
                    text25 = text27 + "&DYm=1";
                    text26 = text27 + "&DYm=1";
                }
                // The opening and closing tags are removed from the block copy so only its body
                // stays.
                text17 = commData.Replace("[page:first]", AldaRaGetSub.SetUrlValue(text23, Gh, "")).Replace("[page:front]", AldaRaGetSub.SetUrlValue(text24, Gh, "")).Replace("[page:next]", AldaRaGetSub.SetUrlValue(text25, Gh, "")).Replace("[page:last]", AldaRaGetSub.SetUrlValue(text26, Gh, "")).Replace(text21, "").Replace(text20, "")
                    .Replace("[page:pagecount]", text7)
                    .Replace("[page:pagenow]", text4);
                string text28 = "";
                string text29 = "";
                string text31 = "";
                string text32 = "";
                int num = 0;
                int num2 = 0;
                // Each {pagenum:N}...{/pagenum} section in the block is expanded until none
                // remains; the greedy match is cut back to its first {/pagenum}.
                text28 = Regex.Match(text17, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                while (text28.Trim().Length > 0)
                {
                    text28 = text28.Substring(0, text28.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                    // text6 is the item template: the section without its {pagenum:N} and
                    // {/pagenum} tags.
                    text6 = text28.Replace(Regex.Match(text28, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");
                    // {class:X} gives the class for links to other pages and {checked:Y} the class
                    // for the current page; both tags are then taken out of the item template.
                    string str3 = Regex.Match(text6, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "")
                        .Replace("}{", "");
                    string str4 = Regex.Match(text6, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "")
                        .Replace("}", "");
                    text8 = AldaRaFun.AldaRaGetNum(Regex.Match(text28, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", "")).ToString();
                    text31 = text8.ToString();
                    // N is the number of page links to show, at least 3, so {pagenum:1} shows 3.
                    if (Convert.ToInt16(text31) < 3)
                    {
                        text31 = "3";
                    }
                    text6 = text6.Replace("{class:" + str3 + "}", "").Replace("{checked:" + str4 + "}", "");
                    if (str3.Length > 0)
                    {
                        str3 = " class=\"" + str3 + "\" ";
                    }
                    if (str4.Length > 0)
                    {
                        str4 = " class=\"" + str4 + "\" ";
                    }
                    // The window of pages is chosen here. When N is "0" or exceeds the page count,
                    // every page from 1 to the count is listed, so 5 links over 3 pages list pages
                    // 1 to 3.
                    if (text31 == "0")
                    {
                        num = 1;
                        num2 = Convert.ToInt16(text7.ToString());
                    }
                    else if (Convert.ToInt16(text31) > Convert.ToInt16(text7.ToString()))
                    {
                        num = 1;
                        num2 = Convert.ToInt16(text7.ToString());
                    }
                    else if (Convert.ToInt16(text4) >= Convert.ToInt16(text7.ToString()))
                    {
                        // On the last page, the last N pages are listed: page 10 of 10 with N=5
                        // lists 6 to 10.
                        num = Convert.ToInt16(text7.ToString()) - Convert.ToInt16(text31) + 1;
                        num2 = Convert.ToInt16(text7.ToString());
                    }
                    else
                    {
                        // Otherwise the window is centred on the current page using half = N/2.
                        // Page 6 of 10 with N=5 starts at 6-2=4 and ends at 8. Page 2 is too close
                        // to the start, so the window begins at 1 and lists 1 to 5.
                        short num3 = Convert.ToInt16(Convert.ToInt16(text31) / 2);
                        if (Convert.ToInt16(text4) - num3 < 1)
                        {
                            num = 1;
                            num2 = num + Convert.ToInt16(text31) - 1;
                        }
                        else
                        {
                            if (Convert.ToInt16(text31) - 1 == num3)
                            {
                                num = Convert.ToInt16(text4) + num3;
                                num2 = num + Convert.ToInt16(text31) + 1;
                            }
                            else
                            {
                                num = Convert.ToInt16(text4) - num3;
                                num2 = num + Convert.ToInt16(text31) - 1;
                            }
                            // A window running past the last page is shifted back: page 9 of 10
                            // with N=5 first gives 7 to 11, then 6 to 10.
                            if (num2 > Convert.ToInt16(text7.ToString()))
                            {
                                num2 = Convert.ToInt16(text7.ToString());
                                num = num2 - Convert.ToInt16(text31) + 1;
                            }
                        }
                    }
                    // Each page in the window gets a link with &DYm=i. The current page gets the
                    // checked class and "selected" for [page:selected]; other pages get the plain
                    // class and an empty string.
                    for (int i = num; i <= num2; i++)
                    {
                        text29 = text27 + "&DYm=" + i.ToString();
                        if (i.ToString() == text4)
                        {
                            text32 += text6.Replace("[page:url]", AldaRaGetSub.SetUrlValue(text29, Gh, "")).Replace("[page:num]", i.ToString()).Replace("[class]", str4).Replace("[page:selected]", "selected");
                        }
                        else
                        {
                            text32 += text6.Replace("[page:url]", AldaRaGetSub.SetUrlValue(text29, Gh, "")).Replace("[page:num]", i.ToString()).Replace("[class]", str3).Replace("[page:selected]", "");
                        }
                    }
                    // The section is replaced by the links in text32, and the search restarts on
                    // the changed text.
                    text17 = text17.Replace(text28, text32);
                    text28 = Regex.Match(text17, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                }
                // The finished block replaces every copy of its text, then the next memberpage
                // block is looked for.
                CallalorLr = CallalorLr.Replace(commData, text17);
                text17 = "";
                match = Regex.Match(CallalorLr, pattern);
                commData = match.ToString();
                if (commData.Length > commData.IndexOf(text20) + text20.Length)
                {
                    commData = commData.Substring(0, commData.IndexOf(text20) + text20.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Replaces each {garlevex:sendemail=VALUE} tag with a hidden 1x1 iframe. Its src is
        /// hdhcount.aspx under Gh's CallalorSsMl path, with lx=sendemail and js set to VALUE, so
        /// the browser requests that page while loading this one.
        /// </summary>
        public string GarleVexSendEmail(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string text = "";
            string str = "{garlevex:sendemail=";
            // The value must start and end with a word character, so it has at least two
            // characters; a one-character value does not match and its tag stays in the text.
            MatchCollection matchCollections = Regex.Matches(CallalorLr, "\\{garlevex:sendemail=(\\w+.*\\w+)}");
            while (matchCollections.Count > 0)
            {
                for (int num = 0; num < matchCollections.Count; num++)
                {
                    string str2 = matchCollections[num].Groups[1].Value.Trim();
                    text = "<iframe style='width:1px;height:1px;display:none;' src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?lx=sendemail&js=" + str2 + "'></iframe>";
                    CallalorLr = CallalorLr.Replace(str + str2 + "}", text);
                }
                // Matching runs again on the changed text, and the loop ends when no tag is found.
                matchCollections = Regex.Matches(CallalorLr, "\\{garlevex:sendemail=(\\w+.*\\w+)}");
            }
            return CallalorLr;
        }
    }
}
