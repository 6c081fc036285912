/*
 * Expands the vote-list and display blocks in a page body by reading the database. First every
 * {aldara:votelist}...{/aldara:votelist} block becomes one copy of its template per CallalorZjlb
 * question row, with one option entry per CallalorZjLr row. Then each
 * {aldara:display}...{/aldara:display} block is resolved to a single CallalorWzLr article. That
 * article's fields, category names and links, previous and next neighbours, and optional video,
 * image and download sections fill the block's placeholders. Blocks are found with a greedy regex,
 * cut back to their first closing tag, expanded and swapped into the text, and then the text is
 * searched again. The column and class ids from Hegr seed the display lookup and are overwritten
 * by each resolved article's own ids, so later blocks inherit them.
 */
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// 标签动态处理
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// 投票列表与内容显示标签处理
        /// </summary>
        /// <param name="CallalorLr">文章内容</param>
        /// <param name="Hegr">全局标签变量对象</param>
        /// <param name="Gh">类型请求对象</param>
        /// <returns>转换成功之后的内容</returns>
        public string GarleVexDisplay(string CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // Dyj, Dej, Dsj and Did seed the column, big class, small class and article id. The
            // display loop reads and overwrites only the string copies, so the int values stay as
            // passed in, while the strings carry over from one display block to the next.
            // CallalorId_String is also the default article for vote lists.
            int CallalorLmh = Hegr.Dyj;
            string CallalorLmh_String = CallalorLmh.ToString();
            int CallalorDej = Hegr.Dej;
            string CallalorDej_String = CallalorDej.ToString();
            int CallalorDsj = Hegr.Dsj;
            string CallalorDsj_String = CallalorDsj.ToString();
            int CallalorId = Hegr.Did;
            string CallalorId_String = CallalorId.ToString();
            int CallalorMobiBeltedor = Hegr.Dym;
            string CallalorMobiBeltedor_String = CallalorMobiBeltedor.ToString();
            int CallalorBeltedorPhp = Hegr.Dzj;
            string CallalorBeltedorPhp_String = CallalorBeltedorPhp.ToString();
            int CallalorBeltedorOrC = Hegr.Dlr;
            string CallalorBeltedorOrC_String = CallalorBeltedorOrC.ToString();
            int CallalorBeltedorJS = Hegr.Dzl;
            string CallalorBeltedorJS_String = CallalorBeltedorJS.ToString();
            int CallalorBeltedorCss = Hegr.Dzt;
            string CallalorBeltedorCss_String = CallalorBeltedorCss.ToString();
            string CallalorRunJs = Hegr.CallalorGjc.ToString();
            int long_Space = Hegr.Space;

            string return_BELTEDORTag = "";
            string Matchs_BELTEDORHtml = "";//获取标签中HTML内容
            string Matchs_Beltedor_Display = "";//匹配得到的display标签
            string Matchs_Beltedor_Votelist = "";//匹配得到的Votelist标签
            string SqlTagMatch = "";
            string MatchdEnd_HTML = "";
            string MatchdEnd_Label = "";
            string SqlStringCmd = "";
            string CallalorDefaultLr = "";
            string CallalorDefaultRt = "";
            string CallalorDefaultJi = "";
            // Base page for every link built below: "?Dej=", "?Dsj=", "?Did=" and "?DId=" query
            // strings are appended to it.
            string CallalorDefaultFile = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();
            string CallalorDataSubSj = "";
            string CallalorDataSubYear = "";
            string CallalorDataSubMonth = "";
            string CallalorDataSubDay = "";
            string CallalorDisplayColumn = "0";
            string CallalorDisplayBigClass = "0";
            string CallalorDisplaySmallClass = "0";
            string CallalorDisplayContentId = "0";
            string CallalorSmallClassName = "";
            string CallalorSmallClassUrl = "";
            string CallalorBigClassName = "";
            // Prefix of the down.aspx links written for [display:outdownurl] and
            // [displaydownsoft:softurl]: CallalorJym followed by CallalorSsMl.
            string CallalorPayEh = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl;
            // Single quotes are doubled because the code is placed inside '...' literals in the
            // class lookups, so a code a'b is sent as a''b. The "" + concatenation turns a null
            // code into an empty string.
            string CallalorLanguageCode = ("" + Gh.BeltedorNowLanguageCode).Replace("'", "''");

            // Fixed columns that every display query reads after the tag-named columns. The
            // leading comma lets the list follow those columns directly, and it is stripped when a
            // block names none. The row reader below looks these columns up by name, so they must
            // stay in the select.
            string matchFiedIdString = ",CallalorId,CallalorTp,CallalorSp,CallalorHtml,CallalorSj,CallalorYh,CallalorXzdz";
            // ZkCount counts this article's CallalorDdGl rows whose CallalorIsFk is 'y'.
            matchFiedIdString += ",(select count(CallalorDdje) from " + TalraRa.AllVar.SjkQz() + "CallalorDdGl where CallalorZkid=CallalorId and CallalorIsFk = 'y') as ZkCount";
            // ZkSum totals CallalorDdje over the same rows. With no such rows SQL SUM gives NULL,
            // which reads back as an empty string, while ZkCount reads "0".
            matchFiedIdString += ",(select Sum(CallalorDdje) from " + TalraRa.AllVar.SjkQz() + "CallalorDdGl where CallalorZkid=CallalorId and CallalorIsFk = 'y') as ZkSum";


            //替换所用到的变量   
            string return_DhangPhpUtf8 = string.Empty;
            string return_DhangPhpTc = string.Empty;
            string return_DhangPhpJs = string.Empty;
            string return_DhangJsp = string.Empty;
            string return_DhangAspCn = string.Empty;

            // These vvs and vasd variables are reused for different values in different steps. For
            // example, vvs10 holds option HTML in the vote loop, the opening tag in the display
            // loop and later the up-level id. vvs1 holds a tag capture, then the up-level URL,
            // then the next-article link.
            int vvb1 = 0;
            string vvs1 = string.Empty;
            string vvs6 = string.Empty;
            string vvs9 = string.Empty;
            string vvs10 = string.Empty;
            string vvs11 = string.Empty;
            string vvs12 = string.Empty;
            string vvs13 = string.Empty;
            string vvs14 = string.Empty;
            Matchs_Beltedor_Votelist = "{/aldara:votelist}";
            // [\D|\d] is a character class that matches any character, newlines included, and + is
            // greedy. The match therefore runs from the first opening tag to the last closing tag
            // in the text, which is why it is cut back right after matching.
            string pattVotelist = "{aldara:votelist[\\D|\\d]+" + Matchs_Beltedor_Votelist;
            string vvs16 = string.Empty;
            string vvs17 = string.Empty;
            Match mat2 = Regex.Match(CallalorLr, pattVotelist);
            Matchs_BELTEDORHtml = mat2.ToString();
            vvs9 = "";
            // Cut the match back to the first closing tag. For
            // "A{/aldara:votelist}B{/aldara:votelist}" only the part through the first closing tag
            // is kept.
            if (Matchs_BELTEDORHtml.Length > (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Votelist) + Matchs_Beltedor_Votelist.Length))
            {
                Matchs_BELTEDORHtml = Matchs_BELTEDORHtml.Substring(0, (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Votelist) + Matchs_Beltedor_Votelist.Length));
            }
            // MatchdEnd_Label is appended to only in the display loop, so here it is still empty
            // and this loop ends only when no votelist block is left. Each pass replaces the
            // matched block in CallalorLr, so the next search finds the following block.
            while (!(!mat2.Success || MatchdEnd_Label.IndexOf(Matchs_BELTEDORHtml) != -1))
            {
                //循环1开始，匹配到votelist标签
                vvs14 = "";
                vvs10 = "";

                string vasd3 = string.Empty;
                string vasd4 = string.Empty;

                // Reads the article id from a donforwz attribute that sits directly before the
                // closing brace. "{aldara:votelist donforwz=12}" gives "12"; an attribute followed
                // by anything other than '}' is not found.
                Match mat3 = Regex.Match(Matchs_BELTEDORHtml, "donforwz=(\\w+)}");
                if (string.IsNullOrEmpty(mat3.ToString()))
                {
                    vvs16 = "0";
                }
                else
                {
                    vvs16 = AldaRaSub.AldaRaFun.AldaRaGetNum(mat3.ToString().Replace("donforwz=", "").Replace("}", "")).ToString();
                }
                // A missing or zero donforwz falls back to the request's Did, so a bare
                // {aldara:votelist} lists the current article's questions.
                if (vvs16 == "0")
                {
                    vvs16 = CallalorId_String;
                }
                //匹配到其中标签中的文章ID
                mat3 = Regex.Match(Matchs_BELTEDORHtml, @"{(.*)}");
                // The match above spans from the first '{' to the last '}' on one line, because
                // '.' stops at a newline. With the opening tag on its own line, this removes just
                // that tag. Removing the closing tag as well leaves the template body vvs12, which
                // is copied once per question.
                vvs12 = Matchs_BELTEDORHtml.Replace(mat3.ToString(), "").Replace(Matchs_Beltedor_Votelist, "");

                MatchdEnd_HTML = "{/votelist:content}";
                // vvs11 is the whole {votelist:content}...{/votelist:content} section with its
                // tags, and vvs13 is its inner template, which is copied once per option. The body
                // must contain this section: if it is absent, vvs11 is empty and the later Replace
                // with an empty search string throws ArgumentException as soon as a question row
                // exists.
                string pattVotelist2 = "{votelist:content}[\\D|\\d]+" + MatchdEnd_HTML;
                mat3 = Regex.Match(vvs12, pattVotelist2);
                vvs11 = mat3.ToString();
                vvs13 = vvs11.Replace("{votelist:content}", "").Replace("{/votelist:content}", "");

                // Questions of the chosen article. The query has no ORDER BY, so question
                // numbering follows the order the database returns.
                SqlStringCmd = "select CallalorId,CallalorTm,CallalorSx from " + TalraRa.AllVar.SjkQz() + "CallalorZjlb Where CallalorWz=" + vvs16;

                // vvb5 numbers questions across the whole block from 0, while vvb6 below restarts
                // at 0 for each question.
                int vvb5 = 0;

                using (DataTable databale = FennoNor.AldaRaData.GetDataTable(SqlStringCmd))
                {
                    foreach (DataRow row in databale.Rows)
                    {
                        vvs6 = row["CallalorId"].ToString();
                        string vvs6_1 = row["CallalorTm"].ToString();
                        vasd3 = row["CallalorSx"].ToString();
                        // CallalorSx "1" makes the options checkboxes; any other value makes them
                        // radio buttons.
                        if (vasd3 == "1")
                        {
                            vasd3 = "checkbox";
                        }
                        else
                        {
                            vasd3 = "radio";
                        }
                        // The question's copy of the body gets its position and title. For the
                        // third question, [voteitemid1] becomes "3", [voteitemid0] becomes "2",
                        // and [voteitemname] becomes its CallalorTm.
                        int vvb6 = 0;

                        //替换文字部分
                        vvs14 = vvs12.Replace("[voteitemid1]", (vvb5 + 1).ToString()).Replace("[voteitemid0]", vvb5.ToString()).Replace("[voteitemname]", vvs6_1);
                        vvs10 = "";
                        SqlStringCmd = "select CallalorId,CallalorBt,CallalorSj from " + TalraRa.AllVar.SjkQz() + "CallalorZjLr where CallalorWz=" + vvs16 + " and CallalorZj=" + vvs6;
                        using (DataTable databale2 = FennoNor.AldaRaData.GetDataTable(SqlStringCmd))
                        {
                            foreach (DataRow row2 in databale2.Rows)
                            {
                                vasd4 = row2["CallalorId"].ToString();
                                // Each option of the question appends one copy of the content
                                // template. For question id 40 with options 7, 8 and 9, the copies
                                // get [votelistid1] 1, 2, 3 and [votelistid0] 0, 1, 2. All of them
                                // share [votelistname] "BeltedorTp40" and the question's checkbox
                                // or radio state, and [votelistvalue] takes the option id.
                                string vvs11_1 = row2["CallalorBt"].ToString();

                                //替换标签中文字
                                vvs10 = vvs10 + vvs13.Replace("[votelistid1]", (vvb6 + 1).ToString())
                                    .Replace("[votelistid0]", vvb6.ToString())
                                    .Replace("[voteliststate]", vasd3)
                                    .Replace("[votelistname]", "BeltedorTp" + vvs6)
                                    .Replace("[votelistvalue]", vasd4)
                                    .Replace("[votelistchoice]", vvs11_1);
                                vvb6++;

                            }
                        }

                        //将第一次搜索到的内容替换到主变量中
                        vvs14 = vvs14.Replace(vvs11, vvs10);
                        // vvs14 now has its whole content section, tags included, replaced by the
                        // joined options. The question's finished copy is added to the block's
                        // output.
                        vvs9 += vvs14;
                        vvb5++;
                    }
                }
                // String.Replace swaps every identical copy of this block at once. When the
                // article has no questions, vvs9 is empty and the block is simply removed.
                CallalorLr = CallalorLr.Replace(Matchs_BELTEDORHtml, vvs9);
                vvs9 = "";
                mat2 = Regex.Match(CallalorLr, pattVotelist);
                Matchs_BELTEDORHtml = mat2.ToString();
                if (Matchs_BELTEDORHtml.Length > (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Votelist) + Matchs_Beltedor_Votelist.Length))
                {
                    Matchs_BELTEDORHtml = Matchs_BELTEDORHtml.Substring(0, (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Votelist) + Matchs_Beltedor_Votelist.Length));
                }
                //循环1结束

            }


            Matchs_Beltedor_Display = "{/aldara:display}";
            // Uses the same greedy any-character pattern as the vote list, followed by the same
            // cut back to the first closing tag.
            string pattDisplay = "{aldara:display[\\D|\\d]+" + Matchs_Beltedor_Display;
            Match mat1 = Regex.Match(CallalorLr, pattDisplay);
            Matchs_BELTEDORHtml = mat1.ToString();
            vvs9 = "";

            if (Matchs_BELTEDORHtml.Length > (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Display) + Matchs_Beltedor_Display.Length))
            {
                Matchs_BELTEDORHtml = Matchs_BELTEDORHtml.Substring(0, (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Display) + Matchs_Beltedor_Display.Length));
            }

            // The loop ends when no display block is left, or when the next block's text already
            // appears in MatchdEnd_Label. That label collects every block that resolved to an
            // article, so a block whose output reproduces its own text stops the loop instead of
            // being expanded again.
            while (!(!mat1.Success || MatchdEnd_Label.IndexOf(Matchs_BELTEDORHtml) != -1))
            {
                //循环2开始，匹配到display标签
                vvs10 = Matchs_BELTEDORHtml.Substring(0, (Matchs_BELTEDORHtml.IndexOf("}") + 1));
                // Each attribute is read as the first space-separated token after its name, with
                // '}' removed. "{aldara:display column=5 bigclass=dej}" gives column "5" and
                // bigclass "dej". The keywords dyj, dej and dsj take the current request's Dyj,
                // Dej and Dsj.
                CallalorDisplayColumn = Regex.Match(vvs10, "column=[\\s\\S]*.").ToString().Split(' ')[0].Replace("column=", "").Replace("}", "").Trim();
                if (CallalorDisplayColumn == "dyj")
                {
                    CallalorDisplayColumn = CallalorLmh_String;
                }
                CallalorDisplayBigClass = Regex.Match(vvs10, "bigclass=[\\s\\S]*.").ToString().Split(' ')[0].Replace("bigclass=", "").Replace("}", "").Trim();
                if (CallalorDisplayBigClass == "dej")
                {
                    CallalorDisplayBigClass = CallalorDej_String;
                }
                CallalorDisplaySmallClass = Regex.Match(vvs10, "smallclass=[\\s\\S]*.").ToString().Split(' ')[0].Replace("smallclass=", "").Replace("}", "").Trim();
                if (CallalorDisplaySmallClass == "dsj")
                {
                    CallalorDisplaySmallClass = CallalorDsj_String;
                }
                // content has no keyword form. The article is chosen by the first attribute with a
                // positive number, in the order content, smallclass, bigclass, column. With
                // "content=9 bigclass=3", article 9 is used and the class is ignored.
                CallalorDisplayContentId = Regex.Match(vvs10, "content=[\\s\\S]*.").ToString().Split(' ')[0].Replace("content=", "").Replace("}", "").Trim();
                //为相关内容制作选定
                if (AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDisplayContentId) > 0)
                //如果已经指定文章ID
                {
                    // CallalorId_String is not reset between display blocks. A block with no
                    // positive attribute keeps the id chosen by the block before it.
                    CallalorId_String = AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDisplayContentId).ToString();
                }
                else if (AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDisplaySmallClass) > 0)
                //如果没有指定文章ID，扽指定小类，那么得到小类内容
                {
                    // The query can return many articles in the small class for the current
                    // language; the id used is whichever value GetFieldValue returns for
                    // CallalorId.
                    SqlTagMatch = "select CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorWzlr where CallalorLb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDisplaySmallClass) + " and CallalorYydh='" + CallalorLanguageCode + "'";
                    CallalorId_String = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorId");
                }
                else if (AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDisplayBigClass) > 0)
                //如果没有指定文章ID，扽指定大类，那么得到大类内容
                {
                    // Big-class articles that sit in no small class (CallalorLb=0).
                    SqlTagMatch = "select CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorWzlr where CallalorLb=0 and CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDisplayBigClass) + " and CallalorYydh='" + CallalorLanguageCode + "'";
                    CallalorId_String = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorId");
                }
                else if (AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDisplayColumn) > 0)
                //如果没有指定文章ID，扽指定栏目，那么得到栏目内容
                {
                    // Column-level articles, meaning those assigned to neither a big nor a small
                    // class, in the current language.
                    SqlTagMatch = "select CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorWzlr where CallalorLb=0 and CallalorDlb=0 and CallalorLmh=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDisplayColumn) + " and CallalorYydh='" + CallalorLanguageCode + "'";
                    CallalorId_String = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorId");
                }
                //当还没有匹配到相应文章，那么就以设置部分中的文章为推荐文章
                if ((CallalorId_String == "0") || string.IsNullOrEmpty(CallalorId_String))
                {
                    // With no article chosen, the mode of the current big class is looked up when
                    // Dej is non-zero, otherwise the mode of the current column.
                    if (CallalorDej_String != "0")
                    {
                        SqlTagMatch = "select CallalorMs From " + TalraRa.AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorDej_String + " and CallalorYydh='" + CallalorLanguageCode + "'";
                    }
                    else
                    {
                        SqlTagMatch = "select CallalorMs From " + TalraRa.AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorLmh_String + " and CallalorYydh='" + CallalorLanguageCode + "'";
                    }
                    // Only the modes "page" and "form" select a fallback article. Any other mode
                    // leaves the id "0" or empty, and the block is then replaced with nothing.
                    vvs6 = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorMs");
                    if ((vvs6 == "page") || (vvs6 == "form"))
                    {
                        // The first positive of Dsj, Dej, Lmh chooses the fallback query.
                        // AldaRaGetNum turns a missing row into 0, so the block then expands
                        // to nothing.
                        if (AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDsj_String) > 0)
                        {
                            SqlTagMatch = "select CallalorId From " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + CallalorDsj_String;
                            CallalorId_String = AldaRaSub.AldaRaFun.AldaRaGetNum(FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorId")).ToString();
                        }
                        else if (AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDej_String) > 0)
                        {
                            SqlTagMatch = "select CallalorId From " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + CallalorDsj_String + " And CallalorDlb=" + CallalorDej_String + "";
                            CallalorId_String = AldaRaSub.AldaRaFun.AldaRaGetNum(FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorId")).ToString();
                        }
                        else
                        {
                            SqlTagMatch = "select CallalorId From " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=0 And CallalorDlb=0 and CallalorLmh=" + CallalorLmh_String;
                            CallalorId_String = AldaRaSub.AldaRaFun.AldaRaGetNum(FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorId")).ToString();
                        }
                    }
                }
                //根据最终匹配得到的内容id读取内容
                if ((CallalorId_String != "0") && !string.IsNullOrEmpty(CallalorId_String))
                {
                    // The resolved article's own small class, big class and column overwrite the
                    // request values. Every later step, and every later display block, uses these
                    // ids.
                    SqlTagMatch = "select CallalorLb from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId_String;
                    CallalorDsj_String = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorLb");

                    SqlTagMatch = "select CallalorDlb from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId_String;
                    CallalorDej_String = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorDlb");

                    SqlTagMatch = "select CallalorLmh from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId_String;
                    CallalorLmh_String = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorLmh");


                    // Column name and link. The link passes the column id under the Dej parameter.
                    // An article with no column links to the default file itself.
                    if ((CallalorLmh_String != "0") && !string.IsNullOrEmpty(CallalorLmh_String))
                    {
                        SqlTagMatch = "select CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorLmh_String;
                        CallalorDefaultLr = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorMc");
                        CallalorDefaultJi = TalraRa.AldaRaGetSub.SetUrlValue(CallalorDefaultFile + "?Dej=" + CallalorLmh_String, Gh, "");
                    }
                    else
                    {
                        CallalorDefaultJi = CallalorDefaultFile;
                    }
                    // Big class name and link. Without a big class, CallalorDefaultRt falls back
                    // to the column link.
                    if ((CallalorDej_String != "0") && !string.IsNullOrEmpty(CallalorDej_String))
                    {

                        SqlTagMatch = "select CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorDej_String;
                        CallalorBigClassName = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorMc");
                        CallalorDefaultRt = TalraRa.AldaRaGetSub.SetUrlValue(CallalorDefaultFile + "?Dej=" + CallalorDej_String, Gh, "");
                    }
                    else
                    {
                        CallalorDefaultRt = CallalorDefaultJi;
                    }
                    // Small class name and link, falling back to the big class link. For an
                    // article with column 5 and no classes, all three links are the default file
                    // with ?Dej=5.
                    if (CallalorDsj_String != "0")
                    {

                        SqlTagMatch = "select CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorDsj_String;
                        CallalorSmallClassName = FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorMc");
                        CallalorSmallClassUrl = TalraRa.AldaRaGetSub.SetUrlValue(CallalorDefaultFile + "?Dsj=" + CallalorDsj_String, Gh, "");
                    }
                    else
                    {
                        CallalorSmallClassUrl = CallalorDefaultRt;
                    }
                    vvs11 = "";
                    //根据设置部分中的标识找到相应的要用到的变量，将其保存在变量中
                    Matchs_BELTEDORHtml = Matchs_BELTEDORHtml.Substring(0, (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Display) + Matchs_Beltedor_Display.Length));
                    // Only blocks that resolved to an article are recorded; the loop condition
                    // checks this record.
                    MatchdEnd_Label += Matchs_BELTEDORHtml;
                    // Each [display:callalorXxx] tag names a column "callalorXxx". Two tags give
                    // "callalorBt,callalorMc". A tag used twice selects its column twice.
                    MatchCollection mts5 = Regex.Matches(Matchs_BELTEDORHtml, "\\[display:callalor(\\w+)]");
                    for (vvb1 = 0; (vvb1 <= (mts5.Count - 1)); vvb1++)
                    {
                        Match mtch2 = mts5[vvb1];
                        vvs1 = mtch2.Groups[1].Value;
                        if (mtch2.Success)
                        {
                            if (vvs11 == "")
                            {
                                vvs11 = "callalor" + vvs1;
                            }
                            else
                            {
                                vvs11 = (vvs11 + ",callalor" + vvs1);
                            }
                        }
                    }
                    //替换掉部分多余内容
                    vvs17 = Matchs_BELTEDORHtml.Replace(vvs10, "").Replace(Matchs_Beltedor_Display, "");
                    //为相应字段制作选定
                    string matchFiedIdStringNow = matchFiedIdString;
                    // vvs17, built just above, is the block with its opening and closing tags
                    // removed; every placeholder below is filled in it. With no tag columns, the
                    // fixed list loses its leading comma and is lowercased, so
                    // ",CallalorId,CallalorTp" becomes "callalorid,callalortp".
                    if ((vvs11.Trim().Length < 1))
                    {
                        matchFiedIdStringNow = matchFiedIdStringNow.Remove(0, 1).ToLower();
                    }
                    else
                    {
                        // Each tag column is removed from the fixed list by replacing ",name" with
                        // nothing. Replace is case-sensitive, so only an exact match is removed.
                        for (vvb1 = 0; (vvb1 <= (vvs11.Split(',').Length - 1)); vvb1++)
                        {
                            if ((vvs11.Split(',')[vvb1] != ","))
                            {
                                matchFiedIdStringNow = (matchFiedIdStringNow.Replace("," + vvs11.Split(',')[vvb1], ""));
                            }
                        }
                    }

                    //从数据库中将相应字段的值取出来
                    SqlStringCmd = ("select " + (vvs11 + (matchFiedIdStringNow + "  from " +
                        (TalraRa.AllVar.SjkQz() + ("CallalorWzLr  where CallalorId=" + CallalorId_String)))));
                    // The select lists the tag columns first and then the fixed list, all for the
                    // single article CallalorId_String. The field loop further down relies on that
                    // order to read the tag columns by position.
                    using (DataTable databale0 = FennoNor.AldaRaData.GetDataTable(SqlStringCmd))
                    {
                        // When no row exists for the id, the block contributes nothing and is
                        // replaced by an empty string.
                        if (databale0.Rows.Count > 0)
                        {
                            string UnsCallalorYh = databale0.Rows[0]["CallalorYh"].ToString().Trim();
                            // The space link is built from CallalorYh before the variable is
                            // reused.
                            string unsCallalorDalvobexHTML = TalraRa.AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + UnsCallalorYh, Gh, "");

                            //替换部分变量，将与用户相关替换
                            string CallalorOutId = databale0.Rows[0]["CallalorId"].ToString().Trim();
                            string CallalorPhoto = databale0.Rows[0]["CallalorTp"].ToString().Trim();
                            // From here UnsCallalorYh holds the download address (CallalorXzdz),
                            // not CallalorYh.
                            UnsCallalorYh = databale0.Rows[0]["CallalorXzdz"].ToString().Trim();
                            return_BELTEDORTag = databale0.Rows[0]["CallalorSp"].ToString().Trim();
                            return_DhangPhpTc = databale0.Rows[0]["CallalorHtml"].ToString().Trim();

                            // Fill [display:outzkcount] and [display:outzksum].
                            return_DhangAspCn = databale0.Rows[0]["ZkCount"].ToString().Trim();
                            return_DhangPhpJs = databale0.Rows[0]["ZkSum"].ToString().Trim();
                            // The date is cut to yyyy-MM-dd, and year, month and day are parsed
                            // back from that text, so month and day are always two digits. An
                            // empty CallalorSj makes Convert.ToDateTime throw FormatException.
                            CallalorDataSubSj = System.Convert.ToDateTime(databale0.Rows[0]["CallalorSj"].ToString()).ToString("yyyy-MM-dd");
                            CallalorDataSubYear = System.Convert.ToDateTime(CallalorDataSubSj).ToString("yyyy");
                            CallalorDataSubMonth = System.Convert.ToDateTime(CallalorDataSubSj).ToString("MM");
                            CallalorDataSubDay = System.Convert.ToDateTime(CallalorDataSubSj).ToString("dd");
                            // The raw trimmed photo path is kept for the {display:images} section,
                            // while CallalorPhoto becomes an img tag for [display:outphoto].
                            return_DhangPhpUtf8 = CallalorPhoto.Trim();
                            // Values shorter than 3 characters are dropped. "a.jpg" becomes <img
                            // src="...a.jpg" /> with CallalorSsMl in front.
                            if (string.IsNullOrEmpty(CallalorPhoto))
                            {
                                CallalorPhoto = "";
                            }
                            else if ((CallalorPhoto.Length < 3))
                            {
                                CallalorPhoto = "";
                            }
                            else
                            {
                                CallalorPhoto = ("<img src=\"" + (Gh.GhCallalorBeltedor.CallalorSsMl + (CallalorPhoto + "\" />")));
                            }
                            UnsCallalorYh.Trim();
                            // The download address follows the same rule: shorter than 3
                            // characters gives "", otherwise CallalorSsMl is put in front.
                            if (string.IsNullOrEmpty(UnsCallalorYh))
                            {
                                UnsCallalorYh = "";
                            }
                            else if ((UnsCallalorYh.Length < 3))
                            {
                                UnsCallalorYh = "";
                            }
                            else
                            {
                                UnsCallalorYh = (Gh.GhCallalorBeltedor.CallalorSsMl + UnsCallalorYh);
                            }
                            // return_DhangJsp keeps the trimmed CallalorSp for the
                            // {display:playvideo} section.
                            return_DhangJsp = return_BELTEDORTag.Trim();
                            if (string.IsNullOrEmpty(return_BELTEDORTag))
                            {
                                return_BELTEDORTag = "";
                            }
                            else if ((return_BELTEDORTag.Length < 3))
                            {
                                return_BELTEDORTag = "";
                            }
                            else
                            {
                                return_BELTEDORTag = (Gh.GhCallalorBeltedor.CallalorSsMl + return_BELTEDORTag);
                            }
                            // [display:outlink] points at this article through the default file
                            // and ?Did=.
                            string CallalorOutLink = (CallalorDefaultFile + ("?Did=" + CallalorOutId));
                            // [display:iframeurl] is the hdhcount.aspx address for this article,
                            // built from CallalorJym and CallalorSsMl.
                            string passDataCmsPayEh = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?wzid=" + CallalorOutId;
                            //得到结果
                            if (AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDsj_String) > 0)
                            {
                                vvs10 = CallalorDsj_String;
                                vvs6 = CallalorSmallClassName;
                                vvs1 = TalraRa.AldaRaGetSub.SetUrlValue(CallalorSmallClassUrl, Gh, "");
                            }
                            else if (AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorDej_String) > 0)
                            {
                                vvs10 = CallalorDej_String;
                                vvs6 = CallalorBigClassName;
                                vvs1 = TalraRa.AldaRaGetSub.SetUrlValue(CallalorDefaultRt, Gh, "");
                            }
                            else
                            {
                                vvs10 = CallalorLmh_String;
                                vvs6 = CallalorDefaultLr;
                                vvs1 = TalraRa.AldaRaGetSub.SetUrlValue(CallalorDefaultRt, Gh, "");
                            }
                            // Each Replace is plain text and swaps every occurrence of a
                            // placeholder. Later replacements also scan text inserted by earlier
                            // ones.
                            string CallalorDisplayHtml = vvs17.Replace("[display:iframeurl]", passDataCmsPayEh);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outwzid]", CallalorOutId);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outsjyyr]", CallalorDataSubSj);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outsjyear]", CallalorDataSubYear);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outsjmonth]", CallalorDataSubMonth);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outsjday]", CallalorDataSubDay);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outphoto]", CallalorPhoto);

                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outxlbmc]", CallalorSmallClassName);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outxlburl]", TalraRa.AldaRaGetSub.SetUrlValue(CallalorSmallClassUrl, Gh, ""));
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outdlbmc]", CallalorBigClassName);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outzkcount]", return_DhangAspCn);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outzksum]", return_DhangPhpJs);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outdlburl]", TalraRa.AldaRaGetSub.SetUrlValue(CallalorDefaultRt, Gh, ""));
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outlink]", TalraRa.AldaRaGetSub.SetUrlValue(CallalorOutLink, Gh, ""));
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outtopmc]", CallalorDefaultLr);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outtopurl]", CallalorDefaultJi);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outkjlb]", unsCallalorDalvobexHTML);

                            // outculsum, outculxs and outculck each become a script tag loading
                            // hdhcount.aspx with Lx set to w, xs or ck for this article.
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outculsum]", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=w&Wzid=" + CallalorOutId + "\"></script>");
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outculxs]", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=xs&Wzid=" + CallalorOutId + "\"></script>");
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outculck]", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=ck&Wzid=" + CallalorOutId + "\"></script>");
                            // The cart and buy links go through KeepUrlValue with CallalorDo set
                            // to gwcok or buyok, instead of SetUrlValue.
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:gwcurl]", TalraRa.AldaRaGetSub.KeepUrlValue("Get=1&CallalorDo=gwcok&Did=" + CallalorOutId, Gh));
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:buyurl]", TalraRa.AldaRaGetSub.KeepUrlValue("Get=1&CallalorDo=buyok&Did=" + CallalorOutId, Gh));
                            // The download link passes the resolved id to down.aspx under the
                            // prefix built from CallalorJym and CallalorSsMl.
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outdownurl]", CallalorPayEh + "down.aspx?CallalorDalvobex=down&Did=" + CallalorId_String);
                            // These three placeholders must be filled before the prev/next step
                            // below, because that step reuses vvs1 for the next-article link.
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outuplmid]", vvs10);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outuplmmc]", vvs6);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:outuplmlj]", vvs1);
                            // With no tag columns, vvs11 splits into one empty name. The loop then
                            // runs once, reading column 0, and can only replace the literal
                            // "[display:]".
                            for (vvb1 = 0; (vvb1 <= (vvs11.Split(',').Length - 1)); vvb1++)
                            {

                                // The tag columns lead the select in the order their tags appear,
                                // so index vvb1 is the value of the vvb1-th tag. A repeated tag is
                                // selected twice and read twice.
                                string CallalorFieldStr = databale0.Rows[0][vvb1].ToString().Trim();
                                //为Html内容处理
                                if (((vvs11.Split(',')[vvb1]).ToLower() == "donforlr"))
                                {
                                    CallalorFieldStr = TalraRa.BeltedorDataProcess.DoConentAddLink(CallalorFieldStr, Gh);
                                    string CallalorHtmlIdStr = AldaRaSub.AldaRaFun.AldaRaGetHTMLToText(CallalorFieldStr).Replace("&nbsp;", "");
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace("[displaytext:donforlr]", CallalorHtmlIdStr);
                                }
                                if (("[display:" + vvs11.Split(',')[vvb1] + "]" == "[display:donfortp]"))
                                {
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:" + vvs11.Split(',')[vvb1] + "]", Gh.GhCallalorBeltedor.CallalorSsMl + CallalorFieldStr);
                                }
                                else if ("[display:" + vvs11.Split(',')[vvb1] + "]" == "[display:donforlr]")
                                {
                                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(return_DhangPhpTc) == 1)
                                    {
                                        vvs16 = CallalorFieldStr;
                                    }
                                    else if (AldaRaSub.AldaRaFun.AldaRaGetNum(return_DhangPhpTc) == 2)
                                    {
                                        vvs16 = System.Web.HttpContext.Current.Server.HtmlDecode(CallalorFieldStr);
                                        vvs16 = vvs16.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                                    }
                                    else
                                    {
                                        vvs16 = System.Web.HttpContext.Current.Server.HtmlDecode(CallalorFieldStr);
                                    }
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:" + vvs11.Split(',')[vvb1] + "]", vvs16);
                                }
                                else if ("[display:" + vvs11.Split(',')[vvb1] + "]" == "[display:donforhjxx]")
                                {
                                    vvs16 = CallalorFieldStr;
                                    vvs16 = vvs16.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:" + vvs11.Split(',')[vvb1] + "]", vvs16);
                                }
                                else
                                {
                                    // A plain tag column: "[display:callalorBt]" becomes the
                                    // trimmed text of column callalorBt.
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:" + vvs11.Split(',')[vvb1] + "]", CallalorFieldStr);
                                }
                            }
                            // Clears any [displaytext:donforlr] placeholder that no field filled.
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[displaytext:donforlr]", "");

                            //读取新的变量值，并处理成其它变量的辅助
                            SqlTagMatch = "Select CallalorSj From " + TalraRa.AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + CallalorId_String;
                            FennoNor.AldaRaData.GetFieldValue(SqlTagMatch, "CallalorSj");
                            string CallalorPrevLink = string.Empty;
                            string CallalorDefaultTitle = string.Empty;
                            string CallalorNextTitle = string.Empty;
                            // Neighbour lookups are limited to the article's big class, plus its
                            // small class when that is not "0". The text from
                            // BeltedorGetPageTopRecord is placed after select here and after ORDER
                            // BY below.
                            SqlTagMatch = "select " + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(1, 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.JsonData, 1) + " CallalorId,CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + CallalorDej_String;
                            // Two identical count queries, one for the larger-id side and one for
                            // the smaller-id side; each gets its own id condition.
                            string vvs11_2 = "select count(1) From " + TalraRa.AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + CallalorDej_String;
                            string vvs11_3 = "select count(1) From " + TalraRa.AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + CallalorDej_String;
                            // The small-class condition is appended to the id query and to both
                            // counts, so the counts and the lookups always use the same scope.
                            if (CallalorDsj_String != "0")
                            {
                                SqlTagMatch = SqlTagMatch + " And CallalorLb=" + CallalorDsj_String;
                                vvs11_2 = vvs11_2 + " And CallalorLb=" + CallalorDsj_String;
                                vvs11_3 = vvs11_3 + " And CallalorLb=" + CallalorDsj_String;
                            }
                            // Only published articles (CallalorYn='y') with a non-empty
                            // CallalorPcMb count. "Prev" is the smallest larger id. With ids 3, 5
                            // and 8 and current 5, prev is 8 and next is 3.
                            if (FennoNor.AldaRaData.CountCmd((vvs11_2 + (" And CallalorYn='y' And CallalorId > " + (CallalorId_String + " and CallalorPcMb<>''")))) > 0)
                            {
                                // The same ordered query runs twice, once for the id and once for
                                // the title, and the link uses the DId parameter.
                                CallalorPrevLink = (CallalorDefaultFile + "?DId=" + FennoNor.AldaRaData.GetFieldValue((SqlTagMatch + (" And CallalorYn='y' And CallalorId > " + (CallalorId_String + ((" and CallalorPcMb<>''" + " Order By CallalorId Asc") + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(1, 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sql, 1))))), "CallalorId"));
                                CallalorPrevLink = TalraRa.AldaRaGetSub.SetUrlValue(CallalorPrevLink, Gh, "");
                                CallalorDefaultTitle += FennoNor.AldaRaData.GetFieldValue((SqlTagMatch + (" And CallalorYn='y' And CallalorId > " + (CallalorId_String + ((" and CallalorPcMb<>''" + " Order By CallalorId Asc") + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(1, 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sql, 1))))), "CallalorMc");
                            }
                            else
                            {
                                // When no larger id exists, prevtitle gets this fixed text and
                                // prevlink is empty.
                                CallalorDefaultTitle = "没有了";
                                CallalorPrevLink = "";
                            }
                            if (FennoNor.AldaRaData.CountCmd((vvs11_3 + (" And CallalorYn='y' And CallalorId < " + (CallalorId_String + " and CallalorPcMb<>''")))) > 0)
                            {
                                // vvs1 now takes the next-article link. Its earlier up-level value
                                // was already written into [display:outuplmlj].
                                vvs1 = (CallalorDefaultFile + ("?DId=" + FennoNor.AldaRaData.GetFieldValue((SqlTagMatch + (" And CallalorYn='y' And CallalorId < " + (CallalorId_String + ((" and CallalorPcMb<>''" + " Order By CallalorId Desc") + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(1, 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sql, 1))))), "CallalorId")));
                                vvs1 = TalraRa.AldaRaGetSub.SetUrlValue(vvs1, Gh, "");
                                CallalorNextTitle += FennoNor.AldaRaData.GetFieldValue((SqlTagMatch + (" And CallalorYn='y' And CallalorId < " + (CallalorId_String + ((" and CallalorPcMb<>''" + " Order By CallalorId Desc") + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(1, 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sql, 1))))), "CallalorMc");
                            }
                            else
                            {
                                CallalorNextTitle = "没有了";
                                vvs1 = "";
                            }

                            //替换最后的变量变成传入变量
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:prevlink]", CallalorPrevLink);
                            // All four prev/next placeholders are replaced, whether or not a
                            // neighbour exists.
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:prevtitle]", CallalorDefaultTitle);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:nextlink]", vvs1);
                            CallalorDisplayHtml = CallalorDisplayHtml.Replace("[display:nexttitle]", CallalorNextTitle);

                            // Each pass handles the first {display:playvideo} section still in the
                            // text and ends when none remains. The video URL is the trimmed
                            // CallalorSp path.
                            for (string vasd6 = "{display:playvideo}", vasd7 = "{/display:playvideo}", vasd8 = "", vasd9 = ""; CallalorDisplayHtml.IndexOf(vasd6) > -1;)
                            {
                                // The section runs from the first opening tag to the first closing
                                // tag in the whole text. A missing closing tag, or one before the
                                // opening tag, makes the length negative, and Substring throws
                                // ArgumentOutOfRangeException.
                                vasd8 = CallalorDisplayHtml.Substring(CallalorDisplayHtml.IndexOf(vasd6), CallalorDisplayHtml.IndexOf(vasd7) + vasd7.Length - CallalorDisplayHtml.IndexOf(vasd6));
                                vasd9 = vasd8.Replace(vasd6, "").Replace(vasd7, "");
                                // Only paths longer than 10 characters count. "../up/a.mp4" (11
                                // characters) becomes CallalorSsMl followed by "up/a.mp4". A
                                // shorter value removes the section together with its tags.
                                if (return_DhangJsp.Trim().Length > 10)
                                {
                                    if (return_DhangJsp.Substring(0, 7) != "http://" && return_DhangJsp.Substring(0, 8) != "https://")
                                    {
                                        return_DhangJsp = Gh.GhCallalorBeltedor.CallalorSsMl + return_DhangJsp.Replace("../", "");
                                    }
                                    vasd9 = vasd9.Replace("[displayvideo:videourl]", return_DhangJsp);
                                    // Replace swaps every identical copy of the section at once,
                                    // so the next pass finds a section with different text or
                                    // none.
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace(vasd8, vasd9);
                                }
                                else
                                {
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace(vasd8, "");
                                }

                            }
                            for (string vasd6 = "{display:images}", vasd7 = "{/display:images}", vasd8 = "", vasd9 = ""; CallalorDisplayHtml.IndexOf(vasd6) > -1;)
                            {
                                vasd8 = CallalorDisplayHtml.Substring(CallalorDisplayHtml.IndexOf(vasd6), CallalorDisplayHtml.IndexOf(vasd7) + vasd7.Length - CallalorDisplayHtml.IndexOf(vasd6));
                                vasd9 = vasd8.Replace(vasd6, "").Replace(vasd7, "");
                                // Works like the video section, using the raw photo path kept
                                // earlier.
                                if (return_DhangPhpUtf8.Trim().Length > 10)
                                {
                                    if (return_DhangPhpUtf8.Substring(0, 7) != "http://")
                                    {
                                        return_DhangPhpUtf8 = Gh.GhCallalorBeltedor.CallalorSsMl + return_DhangPhpUtf8;
                                    }
                                    vasd9 = vasd9.Replace("[displayimages:imagesurl]", return_DhangPhpUtf8);
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace(vasd8, vasd9);
                                }
                                else
                                {
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace(vasd8, "");
                                }

                            }
                            for (string vasd6 = "{display:downsoft}", vasd7 = "{/display:downsoft}", vasd8 = "", vasd9 = ""; CallalorDisplayHtml.IndexOf(vasd6) > -1;)
                            {
                                vasd8 = CallalorDisplayHtml.Substring(CallalorDisplayHtml.IndexOf(vasd6), CallalorDisplayHtml.IndexOf(vasd7) + vasd7.Length - CallalorDisplayHtml.IndexOf(vasd6));
                                vasd9 = vasd8.Replace(vasd6, "").Replace(vasd7, "");
                                if (UnsCallalorYh.Trim().Length > 10)
                                {
                                    if ((UnsCallalorYh.Substring(0, 7) != "http://" && UnsCallalorYh.Substring(0, 8) != "https://"))
                                    {
                                        UnsCallalorYh = Gh.GhCallalorBeltedor.CallalorSsMl + UnsCallalorYh.Replace("../", "");
                                    }
                                    vasd9 = vasd9.Replace("[displaydownsoft:softfile]", UnsCallalorYh);
                                    // softurl is the same down.aspx link as [display:outdownurl].
                                    vasd9 = vasd9.Replace("[displaydownsoft:softurl]", CallalorPayEh + "down.aspx?CallalorDalvobex=down&Did=" + CallalorId_String);
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace(vasd8, vasd9);
                                }
                                else
                                {
                                    CallalorDisplayHtml = CallalorDisplayHtml.Replace(vasd8, "");
                                }

                            }

                            // One resolved article produces exactly one expanded copy of the
                            // block.
                            vvs9 += CallalorDisplayHtml;
                        }
                        databale0.Clear();
                        databale0.Dispose();
                    }
                }
                // The UpWj_Djml placeholder in this block's output becomes CallalorSsMl when
                // _boolDonforsitehtml is set, and DVarNoThing otherwise.
                if (Gh._boolDonforsitehtml)
                {
                    vvs9 = vvs9.Replace(TalraRa.BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);
                }
                else
                {
                    vvs9 = vvs9.Replace(TalraRa.BeltedorUpWj.UpWj_Djml, TalraRa.AllVar.DVarNoThing);
                }
                // Every identical copy of the block is swapped for this output, or removed when
                // nothing resolved. The search then restarts from the top of the updated text.
                CallalorLr = CallalorLr.Replace(Matchs_BELTEDORHtml, vvs9);
                vvs9 = "";
                mat1 = Regex.Match(CallalorLr, pattDisplay);
                Matchs_BELTEDORHtml = mat1.ToString();
                if (Matchs_BELTEDORHtml.Length > (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Display) + Matchs_Beltedor_Display.Length))
                {
                    Matchs_BELTEDORHtml = Matchs_BELTEDORHtml.Substring(0, (Matchs_BELTEDORHtml.IndexOf(Matchs_Beltedor_Display) + Matchs_Beltedor_Display.Length));
                }
                //循环2结束

            }
            // Every vote-list and display block that was found has now been expanded or removed;
            // all other text is unchanged.
            return CallalorLr;
        }
    }
}
