/*
 * Renders three kinds of template tag blocks into HTML by filling them with article, album and
 * vote data read from the database. Each public method takes the template text CallalorLr and
 * returns it with its blocks replaced: GarleVexBigVideo handles {garlevex:video},
 * GarleVexMoreVideo handles {garlevex:morevideo}, and GarleVexDisplay expands {garlevex:votelist}
 * blocks first and then {garlevex:display} blocks. All use the same loop: a greedy regex finds
 * text from the first opening tag to the last closing tag, the match is cut back to the first
 * closing tag, that block is replaced, and the search restarts on the changed text. Ids come from
 * tag attributes or from the request values in Hegr, and every query is built as SQL text with the
 * table prefix from AllVar.SjkQz() and run through AldaRaData.
 */
using System;
using System.Data;

using System.Text.RegularExpressions;
using TalraRa.PrivaNix;
using FennoNor;
using AldaRaSub;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using System.Collections.Generic;

namespace TalraRa.BeltedorPublic
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        #region 解析模板HTML数据对象子函数-视频
        /// <summary>
        /// 解析模板HTML数据对象子函数-视频 2013-08-28增加了外部LR调用。
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param> 
        /// <returns></returns>
        public string GarleVexBigVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorDyjOrg = Hegr.Dyj.ToString();
            string CallalorDejOrg = Hegr.Dej.ToString();
            string CallalorDsjOrg = Hegr.Dsj.ToString();
            // CallalorDidOrg is the current article id from the request. It is the fallback when a
            // video tag gives id 0 or no id at all.
            string CallalorDidOrg = Hegr.Did.ToString();
            string CallalorDymOrg = Hegr.Dym.ToString();
            string CallalorDzjOrg = Hegr.Dzj.ToString();
            string CallalorDlrOrg = Hegr.Dlr.ToString();
            string CallalorDzlOrg = Hegr.Dzl.ToString();
            string CallalorDztOrg = Hegr.Dzt.ToString();
            string CallalorDojOrg = Hegr.CallalorGjc.ToString();
            string CallalorSpace = Hegr.Space;

            string Hdhsql = "";
            string CallalorTemp = "";
            string CallalorQsc, CallalorZzc, CallalorQsc_Out, CallalorZzc_Out;

            string CallalorCBj = "";

            CallalorZzc = "{/garlevex:video}";
            // In [\D|\d] the bar is just one more allowed character, so the class matches any
            // character, line breaks included. Because + is greedy, a match runs from the first
            // opening tag to the last closing tag in the whole template. .NET reads the braces
            // literally because they do not form a quantifier.
            CallalorQsc = "{garlevex:video[\\D|\\d]+" + CallalorZzc;
            ////结束签，在整个模板匹配范围
            string CallalorZzc2;
            string CallalorBlock;
            Match Hdhmat = Regex.Match(CallalorLr, CallalorQsc);
            CallalorTemp = Hdhmat.ToString();
            CallalorZzc_Out = "";

            // Cuts the greedy match back to the first closing tag. For example,
            // "{garlevex:video=3}A{/garlevex:video} x {garlevex:video}B{/garlevex:video}" is
            // matched whole and then cut to "{garlevex:video=3}A{/garlevex:video}". When there is
            // no match, CallalorTemp is empty, IndexOf returns -1, the test is 0 > 15 and nothing
            // is cut.
            if (CallalorTemp.Length > (CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length))
            {
                CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
            }

            // Each pass replaces the matched block in CallalorLr and searches again, so the loop
            // ends when no opening tag with a closing tag after it remains. CallalorCBj stays
            // empty here, so only the regex success ends the loop.
            while (Hdhmat.Success && CallalorCBj.IndexOf(CallalorTemp) == -1)
            {
                // The optional id comes from the first "=word}" in the block, for example
                // "{garlevex:video=12}" gives 12. Convert.ToInt32 throws on a non-numeric word, so
                // the tag must carry digits or no id at all.
                Match TempMat1 = Regex.Match(CallalorTemp, "=(\\w+)}");

                if (string.IsNullOrEmpty(TempMat1.ToString()))
                {
                    CallalorZzc2 = "0";
                }
                else
                {
                    // The round trip through Convert.ToInt32 normalises the number, so "007"
                    // becomes "7". The resulting text is then put straight into the SQL below.
                    CallalorZzc2 = Convert.ToInt32(TempMat1.ToString().Replace("=", "").Replace("}", "")).ToString();
                }

                //ID为0则使用当前文章
                if (CallalorZzc2 == "0")
                {
                    CallalorZzc2 = CallalorDidOrg;
                }

                //获取当前
                TempMat1 = Regex.Match(CallalorTemp, "{(.*)}");
                // CallalorBlock is the text from the opening tag up to and including the first
                // closing tag; it is the exact text that gets replaced further down.
                CallalorBlock = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
                // Because . does not match a line break, "{(.*)}" spans from the first brace to
                // the last brace on the opening tag's line. Removing that text and the closing tag
                // leaves the inner template, which may contain [video:href].
                CallalorQsc_Out = CallalorBlock.Replace(TempMat1.ToString(), "").Replace(CallalorZzc, "");

                //判断文章是否存在
                Hdhsql = "select Count(CallalorSp) from " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + CallalorZzc2;
                // The count runs first so the field is read only when the article row exists. A
                // CallalorSp value of 7 characters or fewer counts as no video, so the block is
                // left with empty output.
                if (AldaRaData.CountCmd(Hdhsql) > 0)
                {
                    Hdhsql = "select CallalorSp from " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + CallalorZzc2;

                    string CallalorPhoto = AldaRaData.GetFieldValue(Hdhsql, "CallalorSp");
                    if (CallalorPhoto.Length > 7)
                    {
                        CallalorZzc_Out += CallalorQsc_Out.Replace("[video:href]", CallalorPhoto);
                    }
                }

                // String.Replace swaps every identical copy of the block, not just the first. The
                // block is removed when no video was found, so the next search can move past it.
                CallalorLr = CallalorLr.Replace(CallalorBlock, CallalorZzc_Out);
                // The output is reset so that the next block starts from empty text.
                CallalorZzc_Out = "";
                Hdhmat = Regex.Match(CallalorLr, CallalorQsc);
                CallalorTemp = Hdhmat.ToString();

                if (CallalorTemp.Length > (CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length))
                {
                    CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
                }
            }

            return CallalorLr;
        }
        #endregion

        #region 解析模板HTML数据对象子函数-多视频
        /// <summary>
        /// 解析模板HTML数据对象子函数-多视频 2013-08-28增加了外部LR调用。
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param> 
        /// <returns></returns>
        public string GarleVexMoreVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorDyjOrg = Hegr.Dyj.ToString();
            string CallalorDejOrg = Hegr.Dej.ToString();
            string CallalorDsjOrg = Hegr.Dsj.ToString();
            string CallalorDidOrg = Hegr.Did.ToString();
            string CallalorDymOrg = Hegr.Dym.ToString();
            string CallalorDzjOrg = Hegr.Dzj.ToString();
            string CallalorDlrOrg = Hegr.Dlr.ToString();
            string CallalorDzlOrg = Hegr.Dzl.ToString();
            string CallalorDztOrg = Hegr.Dzt.ToString();
            string CallalorDojOrg = Hegr.CallalorGjc.ToString();
            string CallalorSpace = Hegr.Space;

            string Hdhsql = "";
            string CallalorTemp = "";
            string CallalorQsc, CallalorZzc, CallalorQsc_Out, CallalorZzc_Out;

            string CallalorCBj = "";

            CallalorZzc = "{/garlevex:morevideo}";
            // This uses the same greedy any-character pattern as the single-video tag, applied to
            // the morevideo tag pair.
            CallalorQsc = "{garlevex:morevideo[\\D|\\d]+" + CallalorZzc;
            ////结束签，在整个模板匹配范围
            string CallalorZzc3;
            Match Hdhmat = Regex.Match(CallalorLr, CallalorQsc);
            CallalorTemp = Hdhmat.ToString();
            CallalorZzc3 = "";

            // The first match is cut back to its first closing tag in the same way as in the
            // single-video renderer.
            if (CallalorTemp.Length > (CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length))
            {
                CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
            }

            // As in the single-video renderer, CallalorCBj is reset to empty at the end of each
            // pass, so the loop runs while a morevideo block remains.
            while (Hdhmat.Success && CallalorCBj.IndexOf(CallalorTemp) == -1)
            {
                Match TempMat1 = Regex.Match(CallalorTemp, "=(\\w+)}");

                if (string.IsNullOrEmpty(TempMat1.ToString()))
                {
                    CallalorZzc3 = "0";
                }
                else
                {
                    // A non-numeric id after "=" makes Convert.ToInt32 throw. A numeric id is
                    // normalised to its plain digits.
                    CallalorZzc3 = Convert.ToInt32(TempMat1.ToString().Replace("=", "").Replace("}", "")).ToString();
                }

                //ID为0则使用当前专辑
                if (CallalorZzc3 == "0")
                {
                    // This is a fallback chain. For example, a tag with no id, a current album id
                    // (Dzj) of "0" and a current article id of 12 leads to the first CallalorZjLr
                    // row whose CallalorWz is 12, ordered by CallalorPl ascending. If that article
                    // has no rows, the id stays "0" and is used as it is in the queries below.
                    CallalorZzc3 = CallalorDzjOrg;

                    //仍为0则取本文章的第一条
                    if (CallalorZzc3 == "0")
                    {
                        Hdhsql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + CallalorDidOrg;
                        if (AldaRaData.CountCmd(Hdhsql) > 0)
                        {
                            Hdhsql = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + CallalorDidOrg + " order by CallalorPl asc";
                            CallalorZzc3 = AldaRaData.GetFieldValue(Hdhsql, "CallalorId");
                        }
                    }
                }

                //获取当前源码
                TempMat1 = Regex.Match(CallalorTemp, "{(.*)}");
                // Unlike the single-video renderer, this works on CallalorTemp as a whole, which
                // is already trimmed to the first closing tag.
                CallalorQsc_Out = CallalorTemp.Replace(TempMat1.ToString(), "").Replace("{/garlevex:morevideo}", "");

                //判断是否存在
                Hdhsql = "select Count(CallalorMs) from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + CallalorZzc3;
                // Three separate queries against the same row: a count to confirm the row exists,
                // CallalorMs for the address, and CallalorLr for [video:content]. The content
                // query runs only when CallalorMs is longer than 7 characters.
                if (AldaRaData.CountCmd(Hdhsql) > 0)
                {
                    Hdhsql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + CallalorZzc3;
                    string CallalorMs = AldaRaData.GetFieldValue(Hdhsql, "CallalorMs");

                    if (CallalorMs.Length > 7)
                    {
                        Hdhsql = "select CallalorLr from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + CallalorZzc3;
                        // [video:href] gets the CallalorMs value and [video:content] gets the
                        // row's CallalorLr column.
                        CallalorZzc_Out = CallalorQsc_Out.Replace("[video:href]", CallalorMs).Replace("[video:content]", AldaRaData.GetFieldValue(Hdhsql, "CallalorLr"));

                        // CallalorCBj is cleared on every pass, so at this point it only holds
                        // this block's output.
                        CallalorCBj += CallalorZzc_Out;
                        // Every identical copy of the trimmed block in the template is swapped for
                        // the rendered output.
                        CallalorLr = CallalorLr.Replace(CallalorTemp, CallalorCBj);
                    }
                    else
                    {
                        // A CallalorMs value that is too short removes the block entirely instead
                        // of rendering it.
                        CallalorLr = CallalorLr.Replace(CallalorTemp, "");
                    }
                }
                else
                {
                    // When no album row has this id, the block is dropped from the template.
                    CallalorLr = CallalorLr.Replace(CallalorTemp, "");
                }

                // Resetting here keeps the loop test based only on whether another match exists.
                CallalorCBj = "";
                Hdhmat = Regex.Match(CallalorLr, CallalorQsc);
                CallalorTemp = Hdhmat.ToString();

                if (CallalorTemp.Length > (CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length))
                {
                    CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
                }
            }

            return CallalorLr;
        }
        #endregion

        #region 解析模板HTML数据对象子函数-HDH标签
        /// <summary>
        /// 解析模板HTML数据对象子函数-HDH标签  2013-08-28增加了外部LR调用。2015-09-03投票升级。
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param> 
        /// <returns></returns>
        public string GarleVexDisplay(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorDyjOrg = Hegr.Dyj.ToString();
            string CallalorDejOrg = Hegr.Dej.ToString();
            string CallalorDsjOrg = Hegr.Dsj.ToString();
            string CallalorDidOrg = Hegr.Did.ToString();
            string CallalorDymOrg = Hegr.Dym.ToString();
            string CallalorDzjOrg = Hegr.Dzj.ToString();
            string CallalorDlrOrg = Hegr.Dlr.ToString();
            string CallalorDzlOrg = Hegr.Dzl.ToString();
            string CallalorDztOrg = Hegr.Dzt.ToString();
            string CallalorDojOrg = Hegr.CallalorGjc.ToString();
            string CallalorSpace = Hegr.Space;

            string Hdhsql = "";
            string CallalorPrevSql = "";
            string CallalorNextSql = "";
            string CallalorTemp = "";
            string CallalorQsc, CallalorZzc;
            string CallalorMt = "";
            string CallalorCBj = "";
            string CallalorTitle, CallalorMatchTemp1, CallalorZzclist, CallalorFields;
            string CallalorDwzid = "";
            string CallalorNyname = "";
            string CallalorLmBUrl_Out = "";
            string CallalorXlbUrl = "";
            string CallalorXlbMc = "";
            string CallalorDlbUrl = "";
            string CallalorDlbMc = "";
            string CallalorOutLink = "";
            string CallalorZzclist_Out, CallalorQsc_Out, CallalorZzc_Out;
            string CallalorPhoto = "";
            string CallalorSp = "";
            string CallalorXzdz = "";
            string CallalorOutXzdz = "";
            string CallalorSp_Out = "";
            string CallalorOutPrevId = "";
            string CallalorOutPrev = "";
            string CallalorOutNextId = "";
            string CallalorOutNext = "";
            string CallalorHdSj = "";
            string CallalorOutSjyyr = "";
            // CallalorDefault is the site's default page. Every link built below, such as ?Did=,
            // ?Dej= and ?Dsj=, is appended to it.
            string CallalorDefault = BeltedorModel.BeltedorGetFun.GetDefaultFile();
            string CallalorOutSjyear = "";
            string CallalorOutSjmonth = "";
            string CallalorOutSjday = "";
            string CallalorDyj = "0";
            string CallalorDlb = "0";
            string CallalorXlb = "0";
            string CallalorNr = "0";
            string CallalorOutCont = "";
            string CallalorOutDownUrl = "";
            //固定字段及订单统计
            CallalorFields = ",CallalorId,CallalorTp,CallalorSp,CallalorHtml,CallalorSj,CallalorYh,CallalorXzdz";
            // Correlated subqueries on CallalorDdGl rows whose CallalorZkid equals this article's
            // CallalorId and whose CallalorIsFk is 'y'. A Sum over no rows gives NULL, and
            // DBNull.ToString() is empty, so [display:outzksum] then renders as an empty string.
            CallalorFields = CallalorFields + ",(select count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdGl where CallalorZkid=CallalorId and CallalorIsFk = 'y') as ZkCount";
            CallalorFields = CallalorFields + ",(select Sum(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdGl where CallalorZkid=CallalorId and CallalorIsFk = 'y') as ZkSum";
            string CallalorImagesList = string.Empty;
            string CallalorLrOut = string.Empty;
            string CallalorHtml_Out = string.Empty;
            string CallalorOutZkCount = string.Empty;
            string CallalorOutZkSum = string.Empty;
            int CallalorInit = 0;

            System.Text.RegularExpressions.MatchCollection CallalorMatchCollection;
            System.Text.RegularExpressions.Match Hdhmat, TempMat1;

            string CallalorDwzid0 = string.Empty;
            string CallalorVoteZzcOut = string.Empty;
            string CallalorVoteRtnStr = string.Empty;
            string CallalorVoteQsc = string.Empty;
            string CallalorVoteRtnStr1 = string.Empty;
            // Vote lists are expanded across the whole template before any display block runs.
            // This means a votelist block inside a display block's markup is already HTML when the
            // display pass copies that markup.
            CallalorZzc = "{/garlevex:votelist}";
            CallalorQsc = "{garlevex:votelist[\\D|\\d]+" + CallalorZzc;
            //////内容开始签尾，在整个模板匹配范围
            string CallalorVoteStart = string.Empty;
            string CallalorVoteEnd = string.Empty;
            Hdhmat = Regex.Match(CallalorLr, CallalorQsc);
            CallalorTemp = Hdhmat.ToString();
            CallalorZzc_Out = "";
            int CallalorInit2 = 0;
            // The first votelist match is cut back to its first closing tag, as with the video
            // tags.
            if (CallalorTemp.Length > (CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length))
            {
                CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
            }
            // CallalorCBj is never appended to in this loop, so only Hdhmat.Success ends it.
            // As in the other loops, the next match is trimmed to the first closing tag, and the
            // Replace removes the block that was found.
            while (Hdhmat.Success && CallalorCBj.IndexOf(CallalorTemp) == -1)
            {
                CallalorVoteQsc = "";
                CallalorVoteRtnStr1 = "";
                string CallalorVoteId = string.Empty;
                string CallalorVoteClass = string.Empty;
                string CallalorVoteChoice = string.Empty;
                string CallalorVoteBlist = string.Empty;
                string CallalorVoteTitle = string.Empty;
                Match VoteTempMat1;
                // "donforwz=N}" selects the article whose questions are listed; AldaRaGetNum
                // makes the value numeric, and 0 or missing means the current article.
                TempMat1 = Regex.Match(CallalorTemp, "donforwz=(\\w+)}");
                if (string.IsNullOrEmpty(TempMat1.ToString()))
                {
                    CallalorDwzid0 = "0";
                }
                else
                {
                    CallalorDwzid0 = AldaRaFun.AldaRaGetNum(TempMat1.ToString().Replace("donforwz=", "").Replace("}", "")).ToString();
                }
                //ID为0则使用当前文章
                if (CallalorDwzid0 == "0")
                {
                    CallalorDwzid0 = CallalorDidOrg;
                }
                VoteTempMat1 = Regex.Match(CallalorTemp, "{(.*)}");
                // The opening tag, found as in the video renderers, and the closing tag are
                // removed. This leaves the per-question template, which may hold [voteitemid0],
                // [voteitemid1], [voteitemname] and one option region.
                CallalorQsc_Out = CallalorTemp.Replace(VoteTempMat1.ToString(), "").Replace(CallalorZzc, "");
                // The names look swapped: CallalorVoteEnd is the pattern for the whole
                // {votelist:content} ... {/votelist:content} region, and CallalorVoteStart is its
                // closing tag. The inner text is repeated once for each option.
                CallalorVoteStart = "{/votelist:content}";
                CallalorVoteEnd = "{votelist:content}[\\D|\\d]+" + CallalorVoteStart;
                VoteTempMat1 = Regex.Match(CallalorQsc_Out, CallalorVoteEnd);
                // CallalorVoteZzcOut is the whole option region including its tags, or empty if
                // the template has none. CallalorVoteRtnStr is the region without its tags, and it
                // is repeated once per option.
                CallalorVoteZzcOut = VoteTempMat1.ToString();
                CallalorVoteRtnStr = CallalorVoteZzcOut.Replace("{votelist:content}", "").Replace("{/votelist:content}", "");
                // Questions of the chosen article come from CallalorZjlb. With no ORDER BY, they
                // appear in whatever order the database returns.
                Hdhsql = "select CallalorId,CallalorTm,CallalorSx from " + AllVar.SjkQz() + "CallalorZjlb Where CallalorWz=" + CallalorDwzid0;
                // CallalorInit numbers the questions from 0 across this block. [voteitemid0] gets
                // 0,1,2… and [voteitemid1] gets 1,2,3…
                CallalorInit = 0;
                using (DataTable dt = AldaRaData.GetDataTable(Hdhsql))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        CallalorVoteId = dr["CallalorId"].ToString();
                        CallalorVoteClass = dr["CallalorTm"].ToString();
                        CallalorVoteChoice = dr["CallalorSx"].ToString();
                        // CallalorSx "1" gives a multi-choice checkbox; any other value, including
                        // empty, gives a radio button.
                        if (CallalorVoteChoice == "1")
                        {
                            CallalorVoteChoice = "checkbox";
                        }
                        else
                        {
                            CallalorVoteChoice = "radio";
                        }
                        // The option counter restarts for each question. For example, a second
                        // question with three options renders [voteitemid0] as 1, and
                        // [votelistid0] as 0, 1, 2 with [votelistid1] as 1, 2, 3.
                        CallalorInit2 = 0;
                        // Each question gets its own copy of the block's inner template, with the
                        // question-level placeholders filled in.
                        CallalorVoteQsc = CallalorQsc_Out.Replace("[voteitemid1]", (CallalorInit + 1).ToString()).Replace("[voteitemid0]", CallalorInit.ToString()).Replace("[voteitemname]", CallalorVoteClass);
                        CallalorVoteRtnStr1 = "";
                        // Options are filtered by both the article and the question id, so the
                        // same CallalorZjLr table serves every question.
                        Hdhsql = "select CallalorId,CallalorBt,CallalorSj from " + AllVar.SjkQz() + "CallalorZjLr where CallalorWz=" + CallalorDwzid0 + " and CallalorZj=" + CallalorVoteId;
                        using (DataTable dt2 = AldaRaData.GetDataTable(Hdhsql))
                        {
                            foreach (DataRow dr2 in dt2.Rows)
                            {
                                CallalorVoteBlist = dr2["CallalorId"].ToString();
                                CallalorVoteTitle = dr2["CallalorBt"].ToString();
                                // All options of one question share the input name
                                // "BeltedorTp"+question id, so a radio group allows one pick per
                                // question. The value is the option's CallalorId.
                                CallalorVoteRtnStr1 += CallalorVoteRtnStr.Replace("[votelistid1]", (CallalorInit2 + 1).ToString()).Replace("[votelistid0]", CallalorInit2.ToString()).Replace("[voteliststate]", CallalorVoteChoice).Replace("[votelistname]", "BeltedorTp" + CallalorVoteId).Replace("[votelistvalue]", CallalorVoteBlist).Replace("[votelistchoice]", CallalorVoteTitle);
                                CallalorInit2 += 1;
                            }
                        }
                        // With no option region, the question copy is added as it is. A block
                        // whose article has no questions renders as empty text.
                        if (CallalorVoteZzcOut.Length > 0)
                        {
                            CallalorVoteQsc = CallalorVoteQsc.Replace(CallalorVoteZzcOut, CallalorVoteRtnStr1);
                        }
                        // Questions are concatenated in query order into the block's output.
                        CallalorZzc_Out += CallalorVoteQsc;
                        CallalorInit += 1;
                    }
                }
                // All questions are joined in CallalorZzc_Out, which must be reset before the next
                // block.
                CallalorLr = CallalorLr.Replace(CallalorTemp, CallalorZzc_Out);
                CallalorZzc_Out = "";
                Hdhmat = Regex.Match(CallalorLr, CallalorQsc);
                CallalorTemp = Hdhmat.ToString();
                if (CallalorTemp.Length > (CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length))
                {
                    CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
                }
            }
            // The display pass reuses the loop variables. It starts fresh from the template text
            // that the votelist pass has already rewritten.
            CallalorZzc = "{/garlevex:display}";
            CallalorQsc = "{garlevex:display[\\D|\\d]+" + CallalorZzc;
            ////内容开始签尾，在整个模板匹配范围
            Hdhmat = Regex.Match(CallalorLr, CallalorQsc);
            CallalorTemp = Hdhmat.ToString();
            CallalorZzc_Out = "";

            // The first display match is cut back to its first closing tag.
            if (CallalorTemp.Length > (CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length))
            {
                CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
            }

            // Inside this loop CallalorCBj does grow, since each rendered display block is
            // appended to it. The IndexOf test stops the loop if a match repeats text already
            // handled.
            while (Hdhmat.Success && CallalorCBj.IndexOf(CallalorTemp) == -1)
            {
                //取出栏目ID
                CallalorTitle = CallalorTemp.Substring(0, CallalorTemp.IndexOf("}") + 1);
                // Each attribute is read from the opening tag: the regex takes everything from
                // "column=" to the end of the tag, and Split(' ')[0] keeps the first word. For
                // example, "{garlevex:display column=dyj bigclass=5}" gives "dyj", which becomes
                // the current column id, and bigclass gives "5" once "}" is stripped. A missing
                // attribute gives an empty string.
                CallalorDyj = System.Text.RegularExpressions.Regex.Match(CallalorTitle, "column=[\\s\\S]*.").ToString().Split(' ')[0].Replace("column=", "").Replace("}", "").Trim();
                if (CallalorDyj == "dyj")
                {
                    CallalorDyj = CallalorDyjOrg;
                }

                //取出大类别ID
                CallalorDlb = System.Text.RegularExpressions.Regex.Match(CallalorTitle, "bigclass=[\\s\\S]*.").ToString().Split(' ')[0].Replace("bigclass=", "").Replace("}", "").Trim();
                if (CallalorDlb == "dej")
                {
                    CallalorDlb = CallalorDejOrg;
                }

                //取出小类别ID
                CallalorXlb = System.Text.RegularExpressions.Regex.Match(CallalorTitle, "smallclass=[\\s\\S]*.").ToString().Split(' ')[0].Replace("smallclass=", "").Replace("}", "").Trim();
                
                if (CallalorXlb == "dsj")
                {
                    CallalorXlb = CallalorDsjOrg;
                }


                //取出内容ID
                CallalorNr = System.Text.RegularExpressions.Regex.Match(CallalorTitle, "content=[\\s\\S]*.").ToString().Split(' ')[0].Replace("content=", "").Replace("}", "").Trim();

                //文章是否已经定义
                //一般是首页文章的情况
                if (AldaRaFun.AldaRaGetNum(CallalorNr) > 0)
                {
                    CallalorDidOrg = AldaRaFun.AldaRaGetNum(CallalorNr).ToString();
                }
                //判断文章小类别传进来
                //一般是小类别首页文章情况
                else if (AldaRaFun.AldaRaGetNum(CallalorXlb) > 0)
                {
                    // This is a top 1 query without ORDER BY, so any article in that small class
                    // may be chosen.
                    Hdhsql = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=" + AldaRaFun.AldaRaGetNum(CallalorXlb);
                    CallalorDidOrg = AldaRaData.GetFieldValue(Hdhsql, "CallalorId");
                }
                //判断文章大类别传进来
                //一般是栏目首页文章情况 直接按小类去排序的，及分页形式的
                else if (AldaRaFun.AldaRaGetNum(CallalorDlb) > 0)
                {
                    // Only articles filed directly under the big class, with small class 0, are
                    // considered.
                    Hdhsql = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=0 and CallalorDlb=" + AldaRaFun.AldaRaGetNum(CallalorDlb);
                    CallalorDidOrg = AldaRaData.GetFieldValue(Hdhsql, "CallalorId");
                }
                //判断文章栏目传进来
                else if (AldaRaFun.AldaRaGetNum(CallalorDyj) > 0)
                {
                    // Only articles filed directly under the column, with big class and small
                    // class both 0, are considered.
                    Hdhsql = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=0 and CallalorDlb=0 and CallalorLmh=" + AldaRaFun.AldaRaGetNum(CallalorDyj);
                    CallalorDidOrg = AldaRaData.GetFieldValue(Hdhsql, "CallalorId");
                }

                // This condition is true only for "0" or a null or empty id. Any chosen id skips
                // the column-mode lookup.
                if (CallalorDidOrg == "0" || string.IsNullOrEmpty(CallalorDidOrg))
                {
                    //判断栏目形式
                    if (CallalorDejOrg != "0")
                    {
                        Hdhsql = "select CallalorMs From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorDejOrg;
                    }
                    else
                    {
                        Hdhsql = "select CallalorMs From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorDyjOrg;
                    }

                    CallalorMt = AldaRaData.GetFieldValue(Hdhsql, "CallalorMs");

                    //如果是封面形式
                    if (CallalorMt == "page" || CallalorMt == "form")
                    {
                        if (CallalorDsjOrg == "0")
                        {
                            Hdhsql = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorDlb=" + CallalorDejOrg + " And CallalorLb=0";
                            CallalorDidOrg = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(Hdhsql, "CallalorId")).ToString();
                        }
                        else if (CallalorDejOrg == "0")
                        {
                            Hdhsql = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + CallalorDsjOrg + " And CallalorDlb=" + CallalorDejOrg;
                            CallalorDidOrg = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(Hdhsql, "CallalorId")).ToString();
                        }
                        else
                        {
                            Hdhsql = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=0 And CallalorDlb=0 and CallalorLmh=" + CallalorDyjOrg;
                            CallalorDidOrg = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(Hdhsql, "CallalorId")).ToString();
                        }
                    }
                }

                if (CallalorDidOrg != "0" && !string.IsNullOrEmpty(CallalorDidOrg))
                {
                    // The article's own small class, big class and column replace the request
                    // values for the rest of this call. All later links, names and previous/next
                    // queries rely on them.
                    Hdhsql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorDidOrg;
                    CallalorDsjOrg = AldaRaData.GetFieldValue(Hdhsql, "CallalorLb");

                    Hdhsql = "select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorDidOrg;
                    CallalorDejOrg = AldaRaData.GetFieldValue(Hdhsql, "CallalorDlb");

                    Hdhsql = "select CallalorLmh from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorDidOrg;
                    CallalorDyjOrg = AldaRaData.GetFieldValue(Hdhsql, "CallalorLmh");


                    // The top column name comes from CallalorWzlm, and its link is the default
                    // page with "?Dej=" plus the column id. With no column, the link is the bare
                    // default page.
                    if (CallalorDyjOrg != "0" && !string.IsNullOrEmpty(CallalorDyjOrg))
                    {
                        Hdhsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorDyjOrg;
                        CallalorNyname = AldaRaData.GetFieldValue(Hdhsql, "CallalorMc");
                        CallalorLmBUrl_Out = AldaRaGetSub.SetUrlValue(CallalorDefault + "?Dej=" + CallalorDyjOrg, Gh, "");
                    }
                    else
                    {
                        CallalorLmBUrl_Out = CallalorDefault;
                    }

                    // A big class without an id falls back to the top column link. CallalorDlbMc
                    // is set only on the branch above, so otherwise it keeps its earlier value,
                    // which is empty on the first block.
                    if (CallalorDejOrg != "0" && !string.IsNullOrEmpty(CallalorDejOrg))
                    {
                        Hdhsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorDejOrg;
                        CallalorDlbMc = AldaRaData.GetFieldValue(Hdhsql, "CallalorMc");
                        CallalorDlbUrl = AldaRaGetSub.SetUrlValue(CallalorDefault + "?Dej=" + CallalorDejOrg, Gh, "");
                    }
                    else
                    {
                        CallalorDlbUrl = CallalorLmBUrl_Out;
                    }

                    // The small-class name comes from CallalorWzLb, not CallalorWzlm. Without a
                    // small class, the link falls back to the big-class link, which may itself be
                    // the column link.
                    if (CallalorDsjOrg != "0")
                    {
                        Hdhsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorDsjOrg;
                        CallalorXlbMc = AldaRaData.GetFieldValue(Hdhsql, "CallalorMc");
                        CallalorXlbUrl = AldaRaGetSub.SetUrlValue(CallalorDefault + "?Dsj=" + CallalorDsjOrg, Gh, "");
                    }
                    else
                    {
                        CallalorXlbUrl = CallalorDlbUrl;
                    }

                    CallalorZzclist = "";
                    // Re-trimmed here because CallalorTemp may still be the untrimmed match after
                    // the first search.
                    CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
                    // CallalorCBj collects every rendered display block. The loop test uses it to
                    // stop when a match repeats text that has already been handled.
                    CallalorCBj += CallalorTemp;
                    //取出标签中用到的字段
                    CallalorMatchCollection = Regex.Matches(CallalorTemp, @"\[display:callalor(\w+)]");
                    CallalorInit = 0;
                    Match CallalorMatchKzBd1;
                    while (CallalorInit < CallalorMatchCollection.Count)
                    {
                        CallalorMatchKzBd1 = CallalorMatchCollection[CallalorInit];
                        CallalorMatchTemp1 = CallalorMatchKzBd1.Groups[1].Value;
                        if (CallalorMatchKzBd1.Success)
                        {
                            if (CallalorZzclist == "")
                            {
                                CallalorZzclist = "callalor" + CallalorMatchTemp1;
                            }
                            else
                            {
                                CallalorZzclist += ",callalor" + CallalorMatchTemp1;
                            }
                        }
                        CallalorInit++;
                    }

                    // CallalorTitle is the opening tag up to its first "}". Removing it and the
                    // closing tag leaves the markup to fill.
                    CallalorQsc_Out = CallalorTemp.Replace(CallalorTitle, "").Replace(CallalorZzc, "");
                    string CallalorSelFields = CallalorFields;

                    // With no requested fields, the leading comma is dropped so the fixed list can
                    // start the SELECT list, for example "callalorid,callalortp,…". The whole text
                    // is lowercased at the same time.
                    if (CallalorZzclist.Trim().Length < 1)
                    {
                        CallalorSelFields = CallalorSelFields.Remove(0, 1).ToLower();
                    }
                    // Each requested name, as ",name", is removed from the fixed list so a field
                    // is not selected twice. String.Replace is ordinal and case-sensitive, so only
                    // exact text is removed.
                    for (int intDel = 0; intDel < CallalorZzclist.Split(',').Length; intDel++)
                    {
                        if (CallalorZzclist.Split(',')[intDel] != "")
                        {
                            CallalorSelFields = CallalorSelFields.Replace("," + CallalorZzclist.Split(',')[intDel], "");
                        }
                    }

                    //字段查询语句
                    Hdhsql = "select top 1 " + CallalorZzclist + CallalorSelFields + "  from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + CallalorDidOrg;
                    DataTable dt = AldaRaData.GetDataTable(Hdhsql);
                    try
                    {
                        if (dt.Rows.Count > 0)
                        {
                            string CallalorTP = dt.Rows[0]["CallalorYh"].ToString().Trim();
                            // CallalorYh supplies the space value for the [display:outkjlb] link,
                            // built as ?get=4&space=.
                            string CallalorOutYh = AldaRaGetSub.SetUrlValue(BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + CallalorTP, Gh, "");

                            //标签值的赋予
                            CallalorDwzid = dt.Rows[0]["CallalorId"].ToString().Trim();//文章ID

                            CallalorPhoto = dt.Rows[0]["CallalorTp"].ToString().Trim(); //图片
                            CallalorXzdz = dt.Rows[0]["CallalorXzdz"].ToString().Trim();  //下载地址
                            CallalorSp_Out = dt.Rows[0]["CallalorSp"].ToString().Trim();  //视频
                            CallalorHtml_Out = dt.Rows[0]["CallalorHtml"].ToString().Trim();//格式化转换标识
                            CallalorOutZkCount = dt.Rows[0]["ZkCount"].ToString().Trim();//已付款订单数
                            CallalorOutZkSum = dt.Rows[0]["ZkSum"].ToString().Trim();//已付款订单金额
                            //增加时间转换
                            CallalorOutSjyyr = Convert.ToDateTime(dt.Rows[0]["CallalorSj"].ToString()).ToString("yyyy-MM-dd");
                            CallalorOutSjyear = Convert.ToDateTime(CallalorOutSjyyr).ToString("yyyy");
                            CallalorOutSjmonth = Convert.ToDateTime(CallalorOutSjyyr).ToString("MM");
                            CallalorOutSjday = Convert.ToDateTime(CallalorOutSjyyr).ToString("dd");

                            //先处理对应字段，同时最后处理输出需要的替换格式
                            //处理图片
                            CallalorImagesList = CallalorPhoto.Trim();
                            // A picture value shorter than 3 characters counts as none. Otherwise
                            // it becomes an img tag with the site root CallalorSsMl in front.
                            // CallalorImagesList keeps the raw trimmed value for the
                            // {display:images} section.
                            if (string.IsNullOrEmpty(CallalorPhoto))
                            {
                                CallalorPhoto = "";
                            }
                            else
                            {
                                if (CallalorPhoto.Length < 3)
                                {
                                    CallalorPhoto = "";
                                }
                                else
                                {
                                    CallalorPhoto = "<img src=\"" + Gh.GhCallalorBeltedor.CallalorSsMl + CallalorPhoto + "\" />";
                                }

                            }

                            //处理下载文件
                            CallalorOutXzdz = CallalorXzdz.Trim();
                            if (string.IsNullOrEmpty(CallalorXzdz))
                            {
                                CallalorXzdz = "";
                            }
                            else
                            {
                                if (CallalorXzdz.Length < 3)
                                {
                                    CallalorXzdz = "";
                                }
                                else
                                {
                                    CallalorXzdz = Gh.GhCallalorBeltedor.CallalorSsMl + CallalorXzdz;
                                }
                            }

                            //处理视频文件地址
                            CallalorSp = CallalorSp_Out.Trim();
                            if (string.IsNullOrEmpty(CallalorSp_Out))
                            {
                                CallalorSp_Out = "";
                            }
                            else
                            {
                                if (CallalorSp_Out.Length < 3)
                                {
                                    CallalorSp_Out = "";
                                }
                                else
                                {
                                    CallalorSp_Out = Gh.GhCallalorBeltedor.CallalorSsMl + CallalorSp_Out;
                                }
                            }

                            CallalorOutLink = CallalorDefault + "?Did=" + CallalorDwzid;
                            /*首先输出固定字段--结束*/
                            string CallalorOutJqurl = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?wzid=" + CallalorDwzid;
                            // Fixed placeholders are filled before the requested fields. Any
                            // placeholder text that appears inside a field value therefore stays
                            // as literal text.
                            CallalorZzclist_Out = CallalorQsc_Out.Replace("[display:iframeurl]", CallalorOutJqurl);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outwzid]", CallalorDwzid);
                            //增加发布时间输出
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outsjyyr]", CallalorOutSjyyr);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outsjyear]", CallalorOutSjyear);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outsjmonth]", CallalorOutSjmonth);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outsjday]", CallalorOutSjday);

                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outphoto]", CallalorPhoto);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outxlbmc]", CallalorXlbMc);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outxlburl]", AldaRaGetSub.SetUrlValue(CallalorXlbUrl, Gh, ""));
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outdlbmc]", CallalorDlbMc);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outzkcount]", CallalorOutZkCount);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outzksum]", CallalorOutZkSum);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outdlburl]", AldaRaGetSub.SetUrlValue(CallalorDlbUrl, Gh, ""));
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outlink]", AldaRaGetSub.SetUrlValue(CallalorOutLink, Gh, ""));
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outtopmc]", CallalorNyname);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outtopurl]", CallalorLmBUrl_Out);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outkjlb]", CallalorOutYh);

                            // Three script tags load hdhcount.aspx with Lx=w, xs and ck for this
                            // article. Each fills its own placeholder: outculsum, outculxs and
                            // outculck.
                            CallalorOutCont = "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=w&Wzid=" + CallalorDwzid + "\"></script>";
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outculsum]", CallalorOutCont);

                            /* 返回最近浏览次数-开始 */
                            CallalorOutCont = "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=xs&Wzid=" + CallalorDwzid + "\"></script>";
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outculxs]", CallalorOutCont);

                            CallalorOutCont = "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=ck&Wzid=" + CallalorDwzid + "\"></script>";
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outculck]", CallalorOutCont);

                            // The cart and buy links are built by KeepUrlValue from query text
                            // that carries CallalorDo=gwcok or buyok and the article id.
                            CallalorOutCont = AldaRaGetSub.KeepUrlValue("Get=1&CallalorDo=gwcok&Did=" + CallalorDwzid, Gh);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:gwcurl]", CallalorOutCont);
                            CallalorOutCont = AldaRaGetSub.KeepUrlValue("Get=1&CallalorDo=buyok&Did=" + CallalorDwzid, Gh);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:buyurl]", CallalorOutCont);
                            // The download page link uses the PubWebUrl prefix and the chosen
                            // article id.
                            CallalorOutDownUrl = PubWebUrl + "down.aspx?CallalorKenbest=down&Did=" + CallalorDidOrg;
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:outdownurl]", CallalorOutDownUrl);
                            /* 返回最近浏览次数-结束 */

                            CallalorInit = 0;
                            // The loop walks the requested fields by position. When the list is
                            // empty, Split still gives one empty entry, so column 0 is read and
                            // "[display:]" is the placeholder replaced.
                            while (CallalorInit < CallalorZzclist.Split(',').Length)
                            {
                                string CallalorEveryFieldValue = dt.Rows[0][CallalorInit].ToString().Trim();
                                //扩展一：这里加入了超链接建设功能
                                if (CallalorZzclist.Split(',')[CallalorInit].ToLower() == "donforlr")
                                {
                                    CallalorEveryFieldValue = BeltedorDataProcess.DoConentAddLink(CallalorEveryFieldValue, Gh);
                                    string CallalorTextOut = AldaRaFun.AldaRaGetHTMLToText(CallalorEveryFieldValue).Replace("&nbsp;", "");
                                    CallalorZzclist_Out = CallalorZzclist_Out.Replace("[displaytext:donforlr]", CallalorTextOut);
                                }
                                if (("[display:" + CallalorZzclist.Split(',')[CallalorInit] + "]") == "[display:donfortp]")
                                {
                                    //图片处理
                                    CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:" + CallalorZzclist.Split(',')[CallalorInit] + "]", Gh.GhCallalorBeltedor.CallalorSsMl + CallalorEveryFieldValue);
                                }
                                else if (("[display:" + CallalorZzclist.Split(',')[CallalorInit] + "]") == "[display:donforlr]")
                                {
                                    // CallalorHtml picks the body format: 1 gives stored HTML as
                                    // it is, 2 gives decoded text with line breaks turned into
                                    // <br>, and any other value gives decoded text only.
                                    if (AldaRaFun.AldaRaGetNum(CallalorHtml_Out) == 1)
                                    {  //直接输出html代码
                                        CallalorLrOut = CallalorEveryFieldValue;
                                    }
                                    else if (AldaRaFun.AldaRaGetNum(CallalorHtml_Out) == 2)
                                    {    //将换行等特殊字符转换成HTML代码的输出
                                        CallalorLrOut = System.Web.HttpContext.Current.Server.HtmlDecode(CallalorEveryFieldValue);
                                        CallalorLrOut = CallalorLrOut.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                                    }
                                    else
                                    {    //原格式输出 原内容文章编转码
                                        CallalorLrOut = System.Web.HttpContext.Current.Server.HtmlDecode(CallalorEveryFieldValue);
                                    }
                                    CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:" + CallalorZzclist.Split(',')[CallalorInit] + "]", CallalorLrOut);
                                }
                                else if (("[display:" + CallalorZzclist.Split(',')[CallalorInit] + "]") == "[display:donforhjxx]")
                                {
                                    CallalorLrOut = CallalorEveryFieldValue;
                                    CallalorLrOut = CallalorLrOut.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                                    CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:" + CallalorZzclist.Split(',')[CallalorInit] + "]", CallalorLrOut);
                                }
                                else
                                {
                                    // For an ordinary field, each copy of its [display:name]
                                    // placeholder gets the trimmed column value as it is.
                                    CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:" + CallalorZzclist.Split(',')[CallalorInit] + "]", CallalorEveryFieldValue);
                                }
                                CallalorInit++;
                            }
                            // Any [displaytext:donforlr] placeholder still left is cleared so it
                            // does not appear in the page.
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[displaytext:donforlr]", "");
                            //取得文章的发布时间
                            Hdhsql = "Select CallalorSj From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + CallalorDidOrg;
                            CallalorHdSj = AldaRaData.GetFieldValue(Hdhsql, "CallalorSj");
                            /*上一篇/下一篇-开始*/
                            Hdhsql = "select top 1 CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + CallalorDejOrg;
                            CallalorPrevSql = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + CallalorDejOrg;
                            CallalorNextSql = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + CallalorDejOrg;
                            // The small-class filter is added only when the article has a small
                            // class other than "0".
                            if (CallalorDsjOrg != "0")
                            {
                                Hdhsql = Hdhsql + " And CallalorLb=" + CallalorDsjOrg;
                                CallalorPrevSql = CallalorPrevSql + " And CallalorLb=" + CallalorDsjOrg;
                                CallalorNextSql = CallalorNextSql + " And CallalorLb=" + CallalorDsjOrg;
                            }

                            // "Previous" means the nearest published article (CallalorYn='y') with
                            // a higher id in the same big class, and in the same small class when
                            // one is set; "next" is the nearest with a lower id. The count runs
                            // first so that no field is read from an empty result.
                            if (AldaRaData.CountCmd(CallalorPrevSql + " And CallalorYn='y' And CallalorId > " + CallalorDidOrg) > 0)
                            {
                                CallalorOutPrevId = CallalorDefault + "?DId=" + AldaRaData.GetFieldValue(Hdhsql + " And CallalorYn='y' And CallalorId > " + CallalorDidOrg + " Order By CallalorId Asc", "CallalorId");
                                CallalorOutPrevId = AldaRaGetSub.SetUrlValue(CallalorOutPrevId, Gh, "");
                                CallalorOutPrev = AldaRaData.GetFieldValue(Hdhsql + " And CallalorYn='y' And CallalorId > " + CallalorDidOrg + " Order By CallalorId Asc", "CallalorMc");
                            }
                            else
                            {
                                // With no neighbour, the title is set to fixed text and the link
                                // is left empty.
                                CallalorOutPrev = "没有了";
                                CallalorOutPrevId = "";
                            }

                            if (AldaRaData.CountCmd(CallalorNextSql + " And CallalorYn='y' And CallalorId < " + CallalorDidOrg) > 0)
                            {
                                CallalorOutNextId = CallalorDefault + "?DId=" + AldaRaData.GetFieldValue(Hdhsql + " And CallalorYn='y' And CallalorId < " + CallalorDidOrg + " Order By CallalorId Desc", "CallalorId");
                                CallalorOutNextId = AldaRaGetSub.SetUrlValue(CallalorOutNextId, Gh, "");
                                CallalorOutNext = AldaRaData.GetFieldValue(Hdhsql + " And CallalorYn='y' And CallalorId < " + CallalorDidOrg + " Order By CallalorId Desc", "CallalorMc");
                            }
                            else
                            {
                                CallalorOutNext = "没有了";
                                CallalorOutNextId = "";
                            }

                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:prevlink]", CallalorOutPrevId);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:prevtitle]", CallalorOutPrev);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:nextlink]", CallalorOutNextId);
                            CallalorZzclist_Out = CallalorZzclist_Out.Replace("[display:nexttitle]", CallalorOutNext);
                            //判断播放视频
                            string CallalorStart = "{display:playvideo}";
                            string CallalorEnd = "{/display:playvideo}";
                            string CallalorMatch = "";
                            string CallalorRepla = "";

                            // Each pass takes the text from the first opening tag to the first
                            // closing tag and then fills it or removes it. Both paths remove that
                            // opening tag, so the loop ends. An opening tag with no closing tag
                            // after it gives Substring a negative length, which throws.
                            while (true)
                            {
                                if (CallalorZzclist_Out.IndexOf(CallalorStart) > -1)
                                {
                                    CallalorMatch = CallalorZzclist_Out.Substring(CallalorZzclist_Out.IndexOf(CallalorStart), CallalorZzclist_Out.IndexOf(CallalorEnd) + CallalorEnd.Length - CallalorZzclist_Out.IndexOf(CallalorStart));
                                    CallalorRepla = CallalorMatch.Replace(CallalorStart, "").Replace(CallalorEnd, "");

                                    if (CallalorSp.Trim().Length > 10)
                                    {
                                        if (CallalorSp.Substring(0, 7) != "http://")
                                        {
                                            CallalorSp = Gh.GhCallalorBeltedor.CallalorSsMl + CallalorSp.Replace("../", "");

                                        }
                                        CallalorRepla = CallalorRepla.Replace("[displayvideo:videourl]", CallalorSp);
                                        CallalorZzclist_Out = CallalorZzclist_Out.Replace(CallalorMatch, CallalorRepla);
                                    }
                                    else
                                    {
                                        CallalorZzclist_Out = CallalorZzclist_Out.Replace(CallalorMatch, "");
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            //判断显示图片
                            CallalorStart = "{display:images}";
                            CallalorEnd = "{/display:images}";
                            CallalorMatch = "";
                            CallalorRepla = "";

                            while (true)
                            {
                                if (CallalorZzclist_Out.IndexOf(CallalorStart) > -1)
                                {
                                    CallalorMatch = CallalorZzclist_Out.Substring(CallalorZzclist_Out.IndexOf(CallalorStart), CallalorZzclist_Out.IndexOf(CallalorEnd) + CallalorEnd.Length - CallalorZzclist_Out.IndexOf(CallalorStart));
                                    CallalorRepla = CallalorMatch.Replace(CallalorStart, "").Replace(CallalorEnd, "");

                                    if (CallalorImagesList.Trim().Length > 10)
                                    {
                                        if (CallalorImagesList.Substring(0, 7) != "http://")
                                        {
                                            CallalorImagesList = Gh.GhCallalorBeltedor.CallalorSsMl + CallalorImagesList;

                                        }
                                        CallalorRepla = CallalorRepla.Replace("[displayimages:imagesurl]", CallalorImagesList);
                                        CallalorZzclist_Out = CallalorZzclist_Out.Replace(CallalorMatch, CallalorRepla);
                                    }
                                    else
                                    {
                                        CallalorZzclist_Out = CallalorZzclist_Out.Replace(CallalorMatch, "");
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            //判断显示下载
                            CallalorStart = "{display:downsoft}";
                            CallalorEnd = "{/display:downsoft}";
                            CallalorMatch = "";
                            CallalorRepla = "";

                            while (true)
                            {
                                if (CallalorZzclist_Out.IndexOf(CallalorStart) > -1)
                                {
                                    CallalorMatch = CallalorZzclist_Out.Substring(CallalorZzclist_Out.IndexOf(CallalorStart), CallalorZzclist_Out.IndexOf(CallalorEnd) + CallalorEnd.Length - CallalorZzclist_Out.IndexOf(CallalorStart));
                                    CallalorRepla = CallalorMatch.Replace(CallalorStart, "").Replace(CallalorEnd, "");

                                    if (CallalorXzdz.Trim().Length > 10)
                                    {
                                        // An address that starts with neither prefix gets the
                                        // site root added in front.
                                        if (CallalorXzdz.Substring(0, 7) != "http://" && CallalorXzdz.Substring(0, 8) != "https://")
                                        {
                                            CallalorXzdz = Gh.GhCallalorBeltedor.CallalorSsMl + CallalorXzdz.Replace("../", "");

                                        }
                                        CallalorRepla = CallalorRepla.Replace("[displaydownsoft:softfile]", CallalorXzdz);
                                        // [displaydownsoft:softurl] gets the down.aspx link built
                                        // above, and [displaydownsoft:softfile] gets the file
                                        // path.
                                        CallalorRepla = CallalorRepla.Replace("[displaydownsoft:softurl]", CallalorOutDownUrl);
                                        CallalorZzclist_Out = CallalorZzclist_Out.Replace(CallalorMatch, CallalorRepla);
                                    }
                                    else
                                    {
                                        CallalorZzclist_Out = CallalorZzclist_Out.Replace(CallalorMatch, "");
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // Nothing is added when the field query finds no row, so the block
                            // then renders as empty text.
                            CallalorZzc_Out += CallalorZzclist_Out;
                        }
                    }
                    finally
                    {
                        // The finally block releases the table even when a date conversion or a
                        // field lookup above throws.
                        if (dt != null) dt.Dispose();
                    }
                }

                // The upload marker BeltedorUpWj.UpWj_Djml is replaced with the site root when the
                // Gh flag is set, and with AllVar.DVarNoThing otherwise.
                if (Gh._boolDonforsitehtml)
                {
                    CallalorZzc_Out = CallalorZzc_Out.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);
                }
                else
                {
                    CallalorZzc_Out = CallalorZzc_Out.Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                }

                // The block is replaced even when no article was resolved. In that case
                // CallalorZzc_Out is empty and the block disappears from the template.
                CallalorLr = CallalorLr.Replace(CallalorTemp, CallalorZzc_Out);

                CallalorZzc_Out = "";
                // The search restarts on the rewritten template, and the new match is cut back to
                // its first closing tag.
                Hdhmat = Regex.Match(CallalorLr, CallalorQsc);
                CallalorTemp = Hdhmat.ToString();

                if (CallalorTemp.Length > (CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length))
                {
                    CallalorTemp = CallalorTemp.Substring(0, CallalorTemp.IndexOf(CallalorZzc) + CallalorZzc.Length);
                }
            }
            return CallalorLr;
        }
        #endregion
    }
}
