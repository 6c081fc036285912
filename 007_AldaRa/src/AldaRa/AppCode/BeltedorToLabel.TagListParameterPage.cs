/*
 * Expands four kinds of template markers in a page string; each method takes the whole text and
 * returns it with its own markers replaced. The three block methods share one loop: a greedy regex
 * finds the first opening tag through the last closing tag, the match is cut back to the first
 * closing tag, attributes are read from it with small regexes, the inner template is repeated once
 * per item with its [prefix:name] placeholders filled, and the block is swapped out before
 * searching again from the start. GarleVexTagList takes keywords from a tags=[...] attribute or
 * from CallalorTagsLr, the two parameter methods read CallalorLrcs, and BeltedorPubPublicPage
 * computes page totals and page links from tag attributes and the request's Dym page number. Of
 * the string parameters after the text, only Did in GarleVexParameter is read.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using AldaRaSub;

namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {
        /// <summary>
        /// Expands every {garlevex:taglist ...}...{/garlevex:taglist} block. Keywords come from the
        /// tag's tags=[...] list if present, else from the CallalorTagsLr table.
        /// </summary>
        public string GarleVexTagList(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym,
                                       string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string s = "", totalStr, end, start, html;
            const string v = "";
            string tags = v;
            string orders = "";
            string sorts = "";
            string links = "";
            string where;
            string callalorGjc = v;
            string aldaRa = v;
            string aldaraSxsj = "";
            const int num = 0;
            string totaltr = "";

            end = "{/garlevex:taglist}";
            // [\D|\d]+ matches any character, newlines included, and is greedy, so with two blocks
            // A and B the raw match spans A, the text between them, and B.
            start = "{garlevex:taglist[\\D|\\d]+" + end;
            Match regex = Regex.Match(CallalorLr, start);

            //将最小闭合的标签挨个解释
            totalStr = regex.ToString();
            // Cuts the match back at the first closing tag, so of blocks A and B only A remains
            // and is expanded in this pass.
            if (totalStr.Length > (totalStr.IndexOf(end) + end.Length))
            {
                totalStr = totalStr.Substring(0, totalStr.IndexOf(end) + end.Length);
            }

            // s stays empty, and "".IndexOf(x) is -1 for any non-empty x, so the loop runs while a
            // block was found.
            while (regex.Success && s.IndexOf(totalStr) == -1)
            {
                int i = 0;

                // '.' does not cross a newline, so this takes the opening tag on its first line.
                // It is removed below to leave only the inner template. A block on one line is
                // matched whole, so the tag is then cut at its first "}".
                Match m = Regex.Match(totalStr, "{(.*)}");
                links = m.ToString();
                if (links == totalStr.Trim())
                {
                    links = totalStr.Split('}')[0] + "}";
                }

                #region 设置TAG列表

                // (.*) is greedy on one line, so the list runs to the last "]" on that line; if
                // there is no tags= attribute, the match is empty and the database branch below is
                // used.
                m = Regex.Match(totalStr, "tags=\\[(.*)]");
                // Every listed separator becomes a comma, so tags=[a|b c;d] gives "a,b,c,d"; every
                // "]" is also dropped.
                tags = m.ToString().Replace("tags=[", "").Replace("]", "").Replace("|", ",").Replace(";", ",").Replace(
                    " ", ",").Replace(".", ",").Replace("。", ",").Replace("，", ",");
                // Removing the opening tag and the closing tag leaves the inner template that is
                // repeated for each keyword.
                html = totalStr.Replace(links, "").Replace(end, "");
                // The check runs before splitting, so tags=[,,] gives ",", which takes this branch
                // but yields no entries, and the block is replaced with nothing.
                if (tags.Trim().Length > 0)
                {
                    //读取配置TAG列表
                    callalorGjc = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?get=3&donforgjc=", "");
                    string[] tagList = tags.Split(',');
                    for (int j = 0; j < tagList.Length; j++)
                    {
                        // Blank entries are skipped, but i still advances for them, so tags=[a,,b]
                        // gives b zero=2 and one=3.
                        if (tagList[j].Trim().Length > 0)
                        {
                            totaltr +=
                                html.Replace("[taglist:title]", tagList[j]).Replace("[taglist:link]", callalorGjc + tagList[j]).
                                    Replace("[taglist:zero]", i.ToString()).Replace("[taglist:one]", (i + 1).ToString());
                        }
                        i++;
                    }
                }
                else
                {
                    //读取数据库TAG列表
                    aldaRa = Regex.Match(totalStr, "code=(\\w+)").ToString().Replace("code=", "");
                    where = " where CallalorKqzt=1 ";
                    if (aldaRa.Trim().Length > 0)
                    {
                        where += " and CallalorCode='" + aldaRa + "'";
                    }
                    // order= and sort= each take a single \w+ word that is placed directly in the
                    // ORDER BY clause.
                    orders = Regex.Match(totalStr, "order=(\\w+)").ToString().Replace("order=", "");
                    if (orders.Trim().Length == 0)
                    {
                        // Without order= or sort=, the list is sorted by CallalorSszs descending.
                        orders = " CallalorSszs";
                    }
                    // With neither attribute set, the clause becomes " order by  CallalorSszs
                    // desc ".
                    sorts =Regex.Match(totalStr, "sort=(\\w+)").ToString().Replace("sort=","");
                    if(sorts.Trim().Length==0)
                    {
                        sorts = " desc ";
                    }

                    where += " order by " + orders + " " + sorts;
                    var num1 = AldaRaFun.AldaRaGetNum(Regex.Match(totalStr, "num=(\\w+)").ToString().Replace("num=", ""));
                    // If the parsed num= value is 0, the query falls back to the top 50 rows.
                    if (num1.Equals(num))
                    {
                        num1 = 50;
                    }
                    // The value of AllVar.SjkQz() is placed directly before the table name.
                    string str = "select top " + num1 +
                                 " CallalorGjcmc,CallalorZxdz,CallalorSxsj,CallalorDjzs,CallalorSszs from " +
                                 AllVar.SjkQz() + "CallalorTagsLr " + where;
                    using (DataTable dt = AldaRaData.GetDataTable(str))
                    {
                        int j = 0;
                        foreach (DataRow dr in dt.Rows)
                        {
                            aldaraSxsj = dr["CallalorGjcmc"].ToString();
                            // A stored link may contain [hdhcmsthistags], which is replaced by the
                            // row's keyword.
                            string url = dr["CallalorZxdz"].ToString().Replace("[hdhcmsthistags]", aldaraSxsj);
                            // The [taglist:sxsj], [taglist:djzs] and [taglist:sszs] placeholders
                            // are filled only on this path; with tags= they are left as written.
                            totaltr +=
                                html.Replace("[taglist:title]", aldaraSxsj).Replace("[taglist:sxsj]", dr["CallalorSxsj"].ToString()).
                                    Replace("[taglist:djzs]", dr["CallalorDjzs"].ToString()).Replace("[taglist:sszs]", dr["CallalorSszs"].ToString()).
                                    Replace("[taglist:link]", url).Replace("[taglist:zero]", j.ToString()).Replace(
                                        "[taglist:one]", (j + 1).ToString());
                            // j counts emitted rows, so the third row gets zero=2 and one=3.
                            j++;
                        }
                    }
                }

                #endregion

                //将解释过的标签替换成样式
                CallalorLr = CallalorLr.Replace(totalStr, totaltr);
                // totaltr builds up with +=, so it must be cleared here, or the next block would
                // begin with this block's output. The Replace above swaps every identical copy of
                // the block at once.
                totaltr = "";

                // Searching from the start again is how the loop moves forward: the expanded block
                // is gone from the text, so the next match is the next remaining block.
                regex = Regex.Match(CallalorLr, start);

                totalStr = regex.ToString();
                if (totalStr.Length > (totalStr.IndexOf(end) + end.Length))
                {
                    totalStr = totalStr.Substring(0, totalStr.IndexOf(end) + end.Length);
                }
            }

            return CallalorLr;
        }

        /// <summary>
        /// Expands {garlevex:parameter ...} blocks into the name/value rows of CallalorLrcs for one
        /// list id, ordered by CallalorPl.
        /// </summary>
        public string GarleVexParameter(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym,
                                         string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string s = "", totalStr, end, start, html;
            string sql;
            string num = "0";
            string id = "0";
            string callalorXmm = "";
            string callalorXmz = "";
            string totaltr = "";
            Match totalRegex;

            end = "{/garlevex:parameter}";
            start = "{garlevex:parameter[\\D|\\d]+" + end;
            totalRegex = Regex.Match(CallalorLr, start);

            totalStr = totalRegex.ToString();
            if (totalStr.Length > (totalStr.IndexOf(end) + end.Length))
            {
                totalStr = totalStr.Substring(0, totalStr.IndexOf(end) + end.Length);
            }

            while (totalRegex.Success && s.IndexOf(totalStr) == -1)
            {
                // Repeats the cut made before the loop; on a block that is already cut it changes
                // nothing.
                totalStr = totalStr.Substring(0, totalStr.IndexOf(end) + end.Length);

                // '.' does not cross a newline, so this takes the opening tag from its first line.
                // A block written on one line matches whole, so the tag is then cut at its first
                // "}".
                string tagLs = Regex.Match(totalStr, "{garlevex:parameter(.*)}").ToString();
                if (tagLs == totalStr.Trim())
                {
                    tagLs = totalStr.Split('}')[0] + "}";
                }
                // The inner template is what remains after the opening tag and the closing tag are
                // removed.
                html = totalStr.Replace(tagLs, "").Replace(end, "");
                // num and id are reset for each block, so an attribute from an earlier block is
                // not carried over.
                num = "0";
                id = "0";

                // The tag text starts with "{garlevex", so a found attribute is never at index 0
                // and > 0 means present.
                if (tagLs.IndexOf("num=") > 0)
                {
                    //取得显示的数目
                    int numint =
                        AldaRaFun.AldaRaGetNum(
                            Regex.Match(totalStr, "num=(\\w+)").ToString().Replace("num=", ""));
                    num = numint.ToString();
                }

                if (tagLs.IndexOf("id=") > 0)
                {
                    //取得自定义列表的ID
                    int nid = AldaRaFun.AldaRaGetNum(Regex.Match(totalStr, "id=(\\w+)").ToString().Replace("id=", ""));
                    id = nid.ToString();
                }

                // Without an id= attribute, or with one that parses to 0, the list id comes from
                // Did.
                if (id == "0")
                {
                    //如果没有定义ID,则取系统当前的ID
                    id = AldaRaFun.AldaRaGetNum(Did).ToString();
                }

                sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + id;
                // Rows are read only when the count query finds at least one row for this list id.
                if (AldaRaData.CountCmd(sql) > 0)
                {
                    // "0" means no num= limit, so every row is read; otherwise a TOP clause limits
                    // the rows.
                    if (num == "0")
                    {
                        //如果没有定义要取的东西的数量啊啊...就直接全取
                        sql = "select CallalorXmm,CallalorXmz from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + id +
                              " Order By CallalorPl asc";
                    }
                    else
                    {
                        //如果有定义要取的东西的数量啊啊...那就只取那些
                        sql = "select Top " + num + " CallalorXmm,CallalorXmz from " + AllVar.SjkQz() +
                              "CallalorLrcs where CallalorLrid=" + id + " Order By CallalorPl asc";
                    }
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        int i = 0;
                        // i gives each row a 0-based [parameter:countzero] and a 1-based
                        // [parameter:countone]; the third row gets 2 and 3.
                        foreach (DataRow dr in dt.Rows)
                        {
                            callalorXmm = dr[0].ToString();
                            callalorXmz = dr[1].ToString();
                            totaltr +=
                                html.Replace("[parameter:donforxmm]", callalorXmm).Replace("[parameter:donforxmz]",
                                                                                         callalorXmz).Replace(
                                                                                             "[parameter:countone]",
                                                                                             (i + 1).ToString()).
                                    Replace("[parameter:countzero]",
                                            i.ToString());
                            i++;
                        }
                    }
                }
                else
                {
                    // totaltr is empty at this point, so the replacements give "" and the block is
                    // removed from the text.
                    totaltr = totaltr.Replace("[parameter:donforxmm]", "").Replace("[parameter:donforxmz]", "").Replace(
                        "[parameter:countone]", "1").Replace("[parameter:countzero]", "0");
                }
                CallalorLr = CallalorLr.Replace(totalStr, totaltr);
                // Cleared because the next block's rows are added with +=.
                totaltr = "";

                totalRegex = Regex.Match(CallalorLr, start);
                //获取完整的自定义列表标识的内容
                totalStr = totalRegex.ToString();
                if (totalStr.Length > (totalStr.IndexOf(end) + end.Length))
                {
                    totalStr = totalStr.Substring(0, totalStr.IndexOf(end) + end.Length);
                }
            }

            return CallalorLr;
        }

        /// <summary>
        /// Replaces each {parametercount:ID} with the number of CallalorLrcs rows for that list id.
        /// </summary>
        public string GarleVexParameterCount(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym,
                                              string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string s, aldara;
            int i;
            string sql;
            const string v = "";
            string xmz = v;
            aldara = "{parametercount:";

            // Matches markers such as {parametercount:12}, with group 1 holding "12".
            MatchCollection regex = Regex.Matches(CallalorLr, @"\{parametercount:(\w+)}");
            if (regex.Count > 0)
            {
                for (i = 0; i < regex.Count; i++)
                {
                    Match m = regex[i];
                    s = m.Groups[1].Value;

                    // The captured id goes straight into the WHERE clause of a row count on
                    // CallalorLrcs.
                    sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorLrcs   where CallalorLrId=" + s;
                    // String.Replace swaps every copy of the marker, so a repeated id finds
                    // nothing left to replace on its later pass, though its count query still
                    // runs.
                    xmz = AldaRaData.CountCmd(sql).ToString();

                    //替换自定义标签
                    CallalorLr = CallalorLr.Replace(aldara + s + "}", xmz);
                }
            }

            return CallalorLr;
        }

        /// <summary>
        /// Expands {garlevex:publicpage ...} blocks into pagination: first/previous/next/last
        /// links, totals, and a window of numbered page links. Links carry the page number in Dym.
        /// </summary>
        public string BeltedorPubPublicPage(string CallalorLr, BeltedorEnGlobalRequset Hegr)
        {
            string s = "", totalStr, end, start;
            const string v = "";
            string totalTr = v;
            string xmm = v;
            string xmz = v;
            int i;
            // The current page as text, shown for [page:pagenow] and compared as text with each
            // numbered link below.
            string aldaraDym = Hegr.Dym.ToString();
            int z = 0;
            int zr = 0;
            string pagecountStr = "";
            Match totalRegex, pageRegex;

            end = "{/garlevex:publicpage}";
            start = "{garlevex:publicpage[\\D|\\d]+" + end;

            totalRegex = Regex.Match(CallalorLr, start);
            totalStr = totalRegex.ToString();
            if (totalStr.Length > (totalStr.IndexOf(end) + end.Length))
            {
                totalStr = totalStr.Substring(0, totalStr.IndexOf(end) + end.Length);
            }

            while (totalRegex.Success && s.IndexOf(totalStr) == -1)
            {
                // '.' stops at a newline, so this captures the opening tag from its first line;
                // the text is later used to cut that tag out of the block.
                pageRegex = Regex.Match(totalStr, "{(.*)}");
                totalTr = pageRegex.ToString();

                // (.*) runs to the last space on the line. For tourl=/list.aspx?c=1 num=10
                // records=95} it takes "tourl=/list.aspx?c=1 num=10 ", and the split on a space
                // below leaves "/list.aspx?c=1".
                pageRegex = Regex.Match(totalStr, "tourl=(.*) ");
                var tourlStr1 = pageRegex.ToString().Split(',')[0].Replace("tourl=", "");

                pagecountStr = tourlStr1.Split(' ')[0];
                // Read the same way as tourl, so "num=10 records=95}" gives "10"; num= needs a
                // following space on the same line to be found.
                var numStr1 = Regex.Match(totalStr, "num=(.*) ").ToString().Split(',')[0].Replace("num=", "");
                int num = AldaRaFun.AldaRaGetNum(numStr1.Split(' ')[0]);

                // Read only from the opening tag. records=95} gives "95}", and the "}" is stripped
                // below, so z is 95.
                var recordsStr = Regex.Match(totalTr, @"records=[\s\S]*.}").ToString().Split(',')[0].Replace("records=",
                                                                                                            "");
                z = AldaRaFun.AldaRaGetNum(recordsStr.Split(' ')[0].Replace("}", ""));
                // Rounds up: z=95, num=10 gives 94/10+1 = 10 pages, and z=100 also gives 10.
                // Integer division truncates toward zero, so z=0 gives (-1)/10+1 = 1, and num<=0
                // also gives one page.
                zr = num > 0 ? (z - 1)/num + 1 : 1;

                // The first and last page links append &Dym=1 and &Dym=zr to the tourl value.
                string zc = pagecountStr + "&Dym=1";
                string zq = "";
                string zh = "";
                string zj = pagecountStr + "&Dym=" + zr;


                // The previous-page link never goes below page 1; on page 1 it points to page 1.
                if (Hegr.Dym < 2)
                {
                    zq = pagecountStr + "&Dym=1";
                }
                else
                {
                    zq = pagecountStr + "&Dym=" + (Hegr.Dym - 1);
                }

                // The next-page link stops at the last page; on page 10 of 10 it points to page
                // 10.
                if (Hegr.Dym >= zr)
                {
                    zh = pagecountStr + "&Dym=" + zr;
                }
                else
                {
                    zh = pagecountStr + "&Dym=" + (Hegr.Dym + 1);
                }

                // The argument in Replace(totalTr, "") is still the opening tag captured above,
                // because the assignment happens only after the whole chain runs. That call
                // removes the tag, leaving the filled body.
                totalTr =
                    totalStr.Replace("[page:first]", AldaRaGetSub.SetUrlValue(zc, "")).Replace("[page:front]",
                                                                                             AldaRaGetSub.
                                                                                                 SetUrlValue(zq, "")).
                        Replace("[page:next]", AldaRaGetSub.SetUrlValue(zh, "")).Replace("[page:last]",
                                                                                       AldaRaGetSub.SetUrlValue(zj, "")).
                        Replace(totalTr, "").Replace(end, "");

                //设置总记录数
                totalTr = totalTr.Replace("[page:recordcount]", z.ToString()).Replace("[page:pagecount]", zr.ToString()).
                    Replace("[page:pagenow]", aldaraDym);

                string aldaraZhtml = "";
                // Greedy like the outer block match; the Substring below cuts it back to the first
                // {/pagenum}.
                string pagenumStr = Regex.Match(totalTr, @"{pagenum:[\D|\d]+{/pagenum}").ToString();
                string pagenumHtml = "";
                string aldaraNum = "";
                string aldaraNow = "";
                string aldaraZxr = "";
                int startNum = 0;
                int endNum = 0;
                while (pagenumStr.Trim().Length > 0)
                {
                    pagenumStr = pagenumStr.Substring(0, pagenumStr.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                    // Drops the {pagenum:N} header and the closing marker, leaving the per-link
                    // template.
                    pagenumHtml = pagenumStr.Replace(Regex.Match(pagenumStr, @"{pagenum:\d+}").ToString(), "").Replace(
                        "{/pagenum}", "");
                    // {class:...} styles ordinary page links and {checked:...} styles the current
                    // page. Both directives are removed from the template, and their values are
                    // inserted as class attributes at [class].
                    xmz = Regex.Match(pagenumHtml, @"{class:[\D|\d]+}{").ToString().Replace("{class:", "").Replace("}{",
                                                                                                                 "");
                    xmm = Regex.Match(pagenumHtml, @"{checked:[\D|\d]+}").ToString().Replace("{checked:", "").Replace("}",
                                                                                                                    "");
                    aldaraNow =
                        AldaRaFun.AldaRaGetNum(
                            Regex.Match(pagenumStr, @"{pagenum:\d+}").ToString().Replace("{pagenum:", "").
                                Replace("}", "")).ToString();
                    // N in {pagenum:N} is how many page links to show, with a minimum of 3.
                    if (Convert.ToInt32(aldaraNow) < 3)
                    {
                        aldaraNow = "3";
                    }
                    pagenumHtml = pagenumHtml.Replace("{class:" + xmz + "}", "").Replace("{checked:" + xmm + "}", "");
                    if (xmz.Length > 0)
                    {
                        xmz = " class=\"" + xmz + "\" ";
                    }
                    if (xmm.Length > 0)
                    {
                        xmm = " class=\"" + xmm + "\" ";
                    }


                    if (Convert.ToInt32(aldaraNow) == 0)
                    {
                        startNum = 1;
                        endNum = Convert.ToInt32(zr.ToString());
                    }
                    else if (Convert.ToInt32(aldaraNow) > Convert.ToInt32(zr.ToString()))
                    {
                        // When the window is larger than the page count, every page is listed: for
                        // zr=4 and N=5 the links are 1..4.
                        startNum = 1;
                        endNum = Convert.ToInt32(zr.ToString());
                    }
                    else
                    {
                        // On the last page, or past it, the window ends at the last page: zr=10,
                        // N=5, Dym=10 gives 6..10.
                        if (Convert.ToInt32(aldaraDym) >= Convert.ToInt32(zr.ToString()))
                        {
                            startNum = Convert.ToInt32(zr.ToString()) - Convert.ToInt32(aldaraNow) + 1;
                            endNum = Convert.ToInt32(zr.ToString());
                        }
                        else
                        {
                            // Half the window, rounded down: N=5 gives 2.
                            aldaraNum = Convert.ToInt32(Convert.ToInt32(aldaraNow)/2).ToString();
                            // Near the start the window is pinned to page 1: N=5, Dym=2 gives
                            // 2-2=0 < 1, so 1..5.
                            if (Convert.ToInt32(aldaraDym) - Convert.ToInt32(aldaraNum) < 1)
                            {
                                startNum = 1;
                                endNum = startNum + Convert.ToInt32(aldaraNow) - 1;
                            }
                            else
                            {
                                if (Convert.ToInt32(aldaraNow) - 1 == Convert.ToInt32(aldaraNum))
                                {
                                    startNum = Convert.ToInt32(aldaraDym) + Convert.ToInt32(aldaraNum);
                                    endNum = startNum + Convert.ToInt32(aldaraNow) + 1;
                                }
                                else
                                {
                                    // Otherwise the current page sits in the middle: N=5, Dym=6
                                    // gives 4..8.
                                    startNum = Convert.ToInt32(aldaraDym) - Convert.ToInt32(aldaraNum);
                                    endNum = startNum + Convert.ToInt32(aldaraNow) - 1;
                                }

                                // A window that runs past the last page is shifted back: zr=10,
                                // N=5, Dym=9 gives 7..11, which becomes 6..10.
                                if (endNum > Convert.ToInt32(zr.ToString()))
                                {
                                    endNum = Convert.ToInt32(zr.ToString());
                                    startNum = endNum - Convert.ToInt32(aldaraNow) + 1;
                                }
                            }
                        }
                    }
                    // Each page in the window gets its own copy of the template. The current page
                    // gets the checked class and "selected"; every other page gets the ordinary
                    // class and an empty [page:selected].
                    for (i = startNum; i <= endNum; i++)
                    {
                        aldaraZxr = pagecountStr + "&DYm=" + i;
                        if (i.ToString() == aldaraDym)
                        {
                            aldaraZhtml +=
                                pagenumHtml.Replace("[page:url]", AldaRaGetSub.SetUrlValue(aldaraZxr, "")).Replace(
                                    "[page:num]", i.ToString()).Replace(
                                        "[class]", xmm).Replace("[page:selected]", "selected");
                        }
                        else
                        {
                            aldaraZhtml +=
                                pagenumHtml.Replace("[page:url]", AldaRaGetSub.SetUrlValue(aldaraZxr, "")).Replace(
                                    "[page:num]", i.ToString())
                                    .Replace("[class]", xmz).Replace("[page:selected]", "");
                        }
                    }
                    // The finished links replace this pagenum block. Matching again in totalTr
                    // finds the next one, and the loop ends when none remain.
                    totalTr = totalTr.Replace(pagenumStr, aldaraZhtml);
                    aldaraZhtml = "";
                    pagenumStr = Regex.Match(totalTr, @"{pagenum:[\D|\d]+{/pagenum}").ToString();
                }

                // Every copy of this publicpage block in the page text is replaced with the built
                // pagination.
                CallalorLr = CallalorLr.Replace(totalStr, totalTr);
                totalTr = "";

                // Searching again from the start finds the next block still in the text.
                totalRegex = Regex.Match(CallalorLr, start);
                totalStr = totalRegex.ToString();
                if (totalStr.Length > (totalStr.IndexOf(end) + end.Length))
                {
                    totalStr = totalStr.Substring(0, totalStr.IndexOf(end) + end.Length);
                }
            }
            return CallalorLr;
        }
    }
}
