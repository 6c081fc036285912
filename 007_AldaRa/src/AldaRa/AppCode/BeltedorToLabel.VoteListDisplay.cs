/*
 * Expands two kinds of template blocks inside the page text CallalorLr. Votelist blocks become
 * question and choice markup read from the vote tables. Display blocks become one article's
 * fields, section links, previous/next links and media sections. GarleVexDisplay finishes the
 * votelist loop before it starts the display loop. Each loop finds the first block, renders it,
 * replaces its text in CallalorLr and searches the whole string again. SqlNum normalises most ids
 * that are concatenated into the SQL text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;
using AldaRaSub;
using FennoNor;
using TalraRa;
using AldaRa.AppCode.AppStruct;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.AppMdl;
using AldaRa.AppCode.AppToLm;
using AldaRa.AppCode.AppSql;

namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {
        /// <summary>
        /// Expands every votelist block and then every display block in CallalorLr and returns the
        /// result. Did, Dyj, Dej and Dsj are overwritten along the way, so later blocks see the ids
        /// of the article rendered before them.
        /// </summary>
        public string GarleVexDisplay(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            // The value "y" is set on gh before its CallalorJym and CallalorSsMl are read for the
            // counter and media URLs.
            GetBeltedor gh = new GetBeltedor();
            gh.SetValue("y");
            string sqlstr = "";
            string strb = "";
            string strc = "";
            string alldata = "";
            string str1, allgetstr;
            string upfield = "";
            string usedata = "";
            string outdata, getsj, outdata2, fieldstr;
            string outttphoto = "";
            string dlmc = "";
            string topurl = "";
            string xllink = "";
            string planname = "";
            string dllink = "";
            string xlmc = "";
            string sjllink = "";
            string outdata1, outdata3, votealldata;
            string planpicpath = "";
            string videourl = "";
            string outurl = "";
            string planpicurl = "";
            string prevlink = "";
            string prevlink1 = "";
            string nextlink = "";
            string nextlink1 = "";
            string outsjyyr = "";
            string outsjyear = "";
            string outsjmonth = "";
            string outsjday = "";
            // These start at "0" but are overwritten from the opening tag of each display block
            // before they are read.
            string Dlmj = "0";
            string Ddlb = "0";
            string Dxlb = "0";
            string Dnr = "0";
            // Fixed fields always loaded for a display block. ZkCount and ZkSum count and total
            // the paid orders (CallalorIsFk = 'y') of the article.
            fieldstr = ",CallalorId,CallalorTp,CallalorSp,CallalorHtml,CallalorSj,CallalorYh,CallalorXzdz";
            // Both subqueries correlate on the outer row's CallalorId, so they total the orders of
            // the article being selected, not of all articles.
            fieldstr += ",(select count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdGl where CallalorZkid=CallalorId and CallalorIsFk = 'y') as ZkCount";
            fieldstr += ",(select Sum(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdGl where CallalorZkid=CallalorId and CallalorIsFk = 'y') as ZkSum";
            string piccontent = string.Empty;
            string htmlcontent = string.Empty;
            string htmltype = string.Empty;
            string outpjbz = string.Empty;
            string outzfbz = string.Empty;
            int I = 0;
            MatchCollection MatAll;
            Match MatchV, MatchS;
            string str = string.Empty;
            string str2 = string.Empty;
            string votedata = string.Empty;
            string votecontent = string.Empty;
            //投票系统--开始
            allgetstr = @"{/garlevex:votelist}";
            // [\D|\d]+ matches any character, newlines included, and is greedy. With two blocks in
            // the page, the match runs from the first opening tag to the last closing tag. The
            // trim below cuts it back to the first complete block.
            str1 = @"{garlevex:votelist[\D|\d]+" + allgetstr;
            string allgetstr1 = string.Empty;
            string allgetstr2 = string.Empty;
            MatchV = Regex.Match(CallalorLr, str1);
            alldata = MatchV.ToString();
            votealldata = "";
            int i = 0;
            int j = 0;
            // With no match, alldata is empty and IndexOf returns -1, so the condition is false
            // and nothing is cut. It is also false when the match already ends exactly at the
            // first closing tag.
            if (alldata.Length > (alldata.IndexOf(allgetstr) + allgetstr.Length))
            {
                alldata = alldata.Substring(0, (alldata.IndexOf(allgetstr) + allgetstr.Length));
            }
            // usedata stays empty in this loop, so only MatchV.Success and a non-empty alldata
            // keep it going. The loop ends because each pass replaces the block it found.
            while (MatchV.Success && usedata.IndexOf(alldata) == -1)
            {
                outdata = "";
                outdata1 = "";
                string votetitle = string.Empty;
                string votetitle1 = string.Empty;
                string votetitle2 = string.Empty;
                string votetitle3 = string.Empty;
                string votetitle4 = string.Empty;
                // The vote id comes from donforwz=, for example "{garlevex:votelist donforwz=12}"
                // gives "12". A missing attribute, or a value that AldaRaGetNum turns into 0,
                // falls back to the caller's Did.
                MatchS = Regex.Match(alldata, @"donforwz=(\w+)}");
                if (string.IsNullOrEmpty(MatchS.ToString()))
                {
                    str = "0";
                }
                else
                {
                    str = AldaRaFun.AldaRaGetNum(MatchS.ToString().Replace("donforwz=", "").Replace("}", "")).ToString();
                }
                if (str == "0")
                {
                    str = Did;
                }
                // Without a newline in the pattern, "." stops at line ends, so this greedy match
                // runs from the first "{" to the last "}" on that line. When the opening tag is
                // alone on its line, only the tag is removed. The rest, minus the closing tag, is
                // the per-question template.
                MatchS = Regex.Match(alldata, @"{(.*)}");
                votedata = alldata.Replace(MatchS.ToString(), "").Replace(allgetstr, "");

                allgetstr1 = @"{/votelist:content}";
                // The inner {votelist:content} section is the per-choice template. It is repeated
                // once per choice inside each question.
                allgetstr2 = @"{votelist:content}[\D|\d]+" + allgetstr1;
                MatchS = Regex.Match(votedata, allgetstr2);
                str2 = MatchS.ToString();
                votecontent = str2.Replace("{votelist:content}", "").Replace("{/votelist:content}", "");
                // Each CallalorZjlb row of vote str is one question. Questions render in the order
                // the rows come back.
                sqlstr = "select CallalorId,CallalorTm,CallalorSx from " + AllVar.SjkQz() + "CallalorZjlb Where CallalorWz=" + SqlNum(str);
                i = 0;
                using (DataTable TempDtZj = AldaRaData.GetDataTable(sqlstr))
                {
                    foreach (DataRow obj in TempDtZj.Rows)
                    {
                        votetitle1 = obj["CallalorId"].ToString();
                        votetitle2 = obj["CallalorTm"].ToString();
                        votetitle3 = obj["CallalorSx"].ToString();
                        // CallalorSx "1" marks a multiple-choice question. Every other value,
                        // including empty, renders as single choice.
                        if (votetitle3 == "1")
                        {
                            votetitle3 = "checkbox";
                        }
                        else
                        {
                            votetitle3 = "radio";
                        }
                        j = 0;
                        // Question placeholders are filled from the question counter i. For the
                        // third question, [voteitemid1] becomes "3" and [voteitemid0] becomes "2".
                        outdata = votedata.Replace("[voteitemid1]", (i + 1).ToString()).Replace("[voteitemid0]", (i).ToString()).Replace("[voteitemname]", votetitle2);
                        outdata1 = "";
                        // Loads the choices of this question. j restarts at 0 for each question,
                        // so [votelistid1] and [votelistid0] number the choices within it.
                        sqlstr = "select CallalorId,CallalorBt,CallalorSj from " + AllVar.SjkQz() +
                            "CallalorZjLr where CallalorWz=" + SqlNum(str) + " and CallalorZj=" + votetitle1;
                        using (DataTable TempDt = AldaRaData.GetDataTable(sqlstr))
                        {
                            foreach (DataRow obj1 in TempDt.Rows)
                            {
                                votetitle = obj1["CallalorId"].ToString();
                                votetitle4 = obj1["CallalorBt"].ToString();
                                // All choices of one question share the name "BeltedorTp" plus the
                                // question id, so radio buttons of a question exclude each other
                                // while different questions stay independent.
                                outdata1 += votecontent.Replace("[votelistid1]", (j + 1).ToString()).Replace("[votelistid0]", (j).ToString()).Replace("[voteliststate]", votetitle3).Replace("[votelistname]", ("BeltedorTp" + votetitle1)).Replace("[votelistvalue]", votetitle).Replace("[votelistchoice]", votetitle4);
                                j++;
                            }
                        }
                        // The whole content section, its tags included, is swapped for the joined
                        // choices. When the template has no content section, str2 is empty and the
                        // question markup is left as built.
                        if (str2.Length > 0) outdata = outdata.Replace(str2, outdata1);
                        votealldata += outdata;
                        i++;
                    }
                }
                // String.Replace swaps every occurrence of this exact block text. Identical blocks
                // elsewhere in the page therefore get the same rendering in one pass.
                CallalorLr = CallalorLr.Replace(alldata, votealldata);
                votealldata = "";
                // Rescans from the start, because the previous block text is gone from CallalorLr.
                MatchV = Regex.Match(CallalorLr, str1);
                alldata = MatchV.ToString();
                if (alldata.Length > (alldata.IndexOf(allgetstr) + allgetstr.Length))
                {
                    alldata = alldata.Substring(0, (alldata.IndexOf(allgetstr) + allgetstr.Length));
                }
            }
            //投票系统--结束
            allgetstr = @"{/garlevex:display}";
            // Uses the same greedy pattern and the same trim to the first closing tag as the
            // votelist loop.
            str1 = @"{garlevex:display[\D|\d]+" + allgetstr;
            MatchV = Regex.Match(CallalorLr, str1);
            alldata = MatchV.ToString();
            votealldata = "";
            if (alldata.Length > (alldata.IndexOf(allgetstr) + allgetstr.Length))
            {
                alldata = alldata.Substring(0, (alldata.IndexOf(allgetstr) + allgetstr.Length));
            }
            // usedata collects the text of each display block rendered for an article. The loop
            // stops when the next block found has exactly the text of one already rendered.
            while (MatchV.Success && usedata.IndexOf(alldata) == -1)
            {
                // Only the opening tag, up to its first "}", is searched for attributes.
                outdata = alldata.Substring(0, (alldata.IndexOf("}") + 1));
                // The match runs from "column=" to the end of the tag, and the first
                // space-separated token is kept. In "{garlevex:display column=dyj bigclass=5}",
                // Dlmj is "dyj" and is replaced by Dyj, while Ddlb becomes "5". An absent
                // attribute yields an empty string.
                Dlmj = Regex.Match(outdata, @"column=[\s\S]*.").ToString().Split(new char[] { ' ' })[0].Replace("column=", "").Replace("}", "").Trim();
                if (Dlmj == "dyj")
                {
                    Dlmj = Dyj;
                }
                Ddlb = Regex.Match(outdata, @"bigclass=[\s\S]*.").ToString().Split(new char[] { ' ' })[0].Replace("bigclass=", "").Replace("}", "").Trim();
                if (Ddlb == "dej")
                {
                    Ddlb = Dej;
                }
                Dxlb = Regex.Match(outdata, @"smallclass=[\s\S]*.").ToString().Split(new char[] { ' ' })[0].Replace("smallclass=", "").Replace("}", "").Trim();
                if (Dxlb == "dsj")
                {
                    Dxlb = Dsj;
                }
                Dnr = Regex.Match(outdata, @"content=[\s\S]*.").ToString().Split(new char[] { ' ' })[0].Replace("content=", "").Replace("}", "").Trim();
                // Priority order is an explicit content id, then the first article of the small
                // class, then of the big class, then of the column. Each lookup takes "top 1" with
                // no ORDER BY.
                if (AldaRaFun.AldaRaGetNum(Dnr) > 0)
                {
                    Did = Dnr;
                }
                else if (AldaRaFun.AldaRaGetNum(Dxlb) > 0)
                {
                    sqlstr = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=" + SqlNum(Dxlb);
                    Did = AldaRaData.GetFieldValue(sqlstr, "CallalorId");
                }
                else if (AldaRaFun.AldaRaGetNum(Ddlb) > 0)
                {
                    // The big-class lookup only takes articles that have no small class
                    // (CallalorLb=0). The column lookup below also requires CallalorDlb=0.
                    sqlstr = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=0 and CallalorDlb=" + SqlNum(Ddlb);
                    Did = AldaRaData.GetFieldValue(sqlstr, "CallalorId");
                }
                else if (AldaRaFun.AldaRaGetNum(Dlmj) > 0)
                {
                    sqlstr = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=0 and CallalorDlb=0 and CallalorLmh=" + SqlNum(Dlmj);
                    Did = AldaRaData.GetFieldValue(sqlstr, "CallalorId");
                }
                // When nothing resolved an article, the big class Dej is checked. Dej holds the
                // caller's value or one set by an earlier block. If its CallalorMs is "page" or
                // "form", that section's article is used, filtered by Dsj when it is not "0".
                if (Did == "0" || string.IsNullOrEmpty(Did))
                {
                    sqlstr = "select CallalorMs From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + SqlNum(Dej);
                    upfield = AldaRaData.GetFieldValue(sqlstr, "CallalorMs");
                    if (upfield == "page" || upfield == "form")
                    {
                        if (Dsj == "0")
                        {
                            sqlstr = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorDlb=" + SqlNum(Dej) + " And CallalorLb=0";
                            Did = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sqlstr, "CallalorId")).ToString();
                        }
                        else
                        {
                            sqlstr = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + SqlNum(Dsj) + " And CallalorDlb=" + SqlNum(Dej);
                            Did = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sqlstr, "CallalorId")).ToString();
                        }
                    }
                }
                // Once an article is known, Dsj and Dej are reloaded from its row and Dyj from its
                // big class. Later blocks and the links below then follow this article, not the
                // caller's ids.
                if (Did != ("0") && !(string.IsNullOrEmpty(Did)))
                {
                    sqlstr = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + SqlNum(Did);
                    Dsj = AldaRaData.GetFieldValue(sqlstr, "CallalorLb");
                    sqlstr = "select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + SqlNum(Did);
                    Dej = AldaRaData.GetFieldValue(sqlstr, "CallalorDlb");
                    sqlstr = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + SqlNum(Dej);
                    Dyj = AldaRaData.GetFieldValue(sqlstr, "CallalorLb");
                    if (Dyj != ("0") && !(string.IsNullOrEmpty(Dyj)))
                    {
                        sqlstr = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + SqlNum(Dyj);
                        dlmc = AldaRaData.GetFieldValue(sqlstr, "CallalorMc");
                        // Links are built on top of each other. For Dyj=3, Dej=8 and Dsj=0, dllink
                        // and xllink are both the default file plus "?DYj=3&DEj=8".
                        dlmc = BeltedorGetFun.GetDefaultFile() + "?DYj=" + Dyj;
                    }
                    else
                    {
                        dlmc = BeltedorGetFun.GetDefaultFile();
                    }
                    if (Dej != ("0") && !(string.IsNullOrEmpty(Dej)))
                    {
                        sqlstr = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + SqlNum(Dej);
                        xlmc = AldaRaData.GetFieldValue(sqlstr, "CallalorMc");
                        dllink = dlmc + "&DEj=" + Dej;
                    }
                    else
                    {
                        dllink = dlmc;
                    }
                    if (Dsj != ("0"))
                    {
                        sqlstr = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + SqlNum(Dsj);
                        planname = AldaRaData.GetFieldValue(sqlstr, "CallalorMc");
                        xllink = dllink + "&DSj=" + Dsj;
                    }
                    else
                    {
                        xllink = dllink;
                    }
                    // Previous and next links start from the section link. The article id is
                    // appended only when a neighbour exists.
                    prevlink = xllink;
                    nextlink = xllink;
                    outdata2 = "";
                    // The block text is recorded in usedata so an identical block found later ends
                    // the loop.
                    alldata = alldata.Substring(0, (alldata.IndexOf(allgetstr) + allgetstr.Length));
                    usedata += alldata;
                    // Only tags of the form [display:callalorX] are turned into selected columns.
                    // Every other display tag is filled from fixed fields or computed values.
                    MatAll = Regex.Matches(alldata, @"\[display:callalor(\w+)]");
                    // Builds the select list from the tags in order. [display:callalorbt] followed
                    // by [display:callalorlr] gives "callalorbt,callalorlr", and a repeated tag
                    // adds its column again.
                    for (I = 0; I < MatAll.Count; I++)
                    {
                        Match mch = MatAll[I];
                        getsj = mch.Groups[1].Value;
                        if (mch.Success)
                        {
                            if (outdata2 == "")
                            {
                                outdata2 = "callalor" + getsj;
                            }
                            else
                            {
                                outdata2 = outdata2 + ",callalor" + getsj;
                            }
                        }
                    }
                    // outdata1 is the block body without the opening tag and the closing tag. It
                    // is the template every placeholder below is filled into.
                    outdata1 = alldata.Replace(outdata, "").Replace(allgetstr, "");
                    // A view is counted by adding 1 to CallalorDjs only when the "ListDid" cookie
                    // has no entry "Did<id>" holding this id. The entry is then written, so repeat
                    // views from the same cookie do not count again.
                    if (string.IsNullOrEmpty(AldaRaSub.AldaRaFun.AldaRaCookiesGet("ListDid", "Did" + Did)))
                    {
                        AldaRaSub.AldaRaFun.AldaRaCookiesSet("ListDid", "Did" + Did, Did, 4);
                        sqlstr = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr  set CallalorDjs=CallalorDjs+1 where CallalorId=" + SqlNum(Did);
                        AldaRaData.ExecuteCmd(sqlstr);
                    }
                    else if (AldaRaSub.AldaRaFun.AldaRaCookiesGet("ListDid", "Did" + Did) != (Did))
                    {
                        AldaRaSub.AldaRaFun.AldaRaCookiesSet("ListDid", "Did" + Did, Did, 4);
                        sqlstr = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr  set CallalorDjs=CallalorDjs+1 where CallalorId=" + SqlNum(Did);
                        AldaRaData.ExecuteCmd(sqlstr);
                    }
                    // With no callalor tags requested, the select list would start with a comma.
                    // Dropping the first character lets fieldstr stand alone after "select top 1".
                    string fieldstrNow = fieldstr;
                    if (outdata2.Trim().Length < 1)
                    {
                        fieldstrNow = fieldstrNow.Remove(0, 1).ToLower();
                    }
                    for (I = 0; I < outdata2.Split(new char[] { ',' }).Length; I++)
                    {
                        if (outdata2.Split(new char[] { ',' })[I] != (","))
                        {
                            fieldstrNow = fieldstrNow.Replace("," + outdata2.Split(new char[] { ',' })[I], "");
                        }
                    }
                    sqlstr = "select top 1 " + outdata2 + fieldstrNow + "  from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + SqlNum(Did);
                    using (DataTable TempDt1 = AldaRaData.GetDataTable(sqlstr))
                    {
                        // With no row, nothing is appended and the block is replaced by an empty
                        // string.
                        if (TempDt1.Rows.Count > 0)
                        {
                            upfield = TempDt1.Rows[0]["CallalorYh"].ToString().Trim();
                            // CallalorYh is used as the space value of the author's space link.
                            string outkjlb = BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + upfield;
                            outkjlb = AldaRaGetSub.SetUrlValue(outkjlb, "");
                            // The article id read here feeds the article link, the counter scripts
                            // and the cart and buy links.
                            outttphoto = TempDt1.Rows[0]["CallalorId"].ToString().Trim();
                            planpicpath = TempDt1.Rows[0]["CallalorTp"].ToString().Trim();
                            outurl = TempDt1.Rows[0]["CallalorXzdz"].ToString().Trim();
                            planpicurl = TempDt1.Rows[0]["CallalorSp"].ToString().Trim();
                            htmltype = TempDt1.Rows[0]["CallalorHtml"].ToString().Trim();
                            outpjbz = TempDt1.Rows[0]["ZkCount"].ToString().Trim();
                            outzfbz = TempDt1.Rows[0]["ZkCount"].ToString().Trim();
                            // The date is reformatted to yyyy-MM-dd and split into zero-padded
                            // year, month and day. An empty or unparsable CallalorSj makes
                            // Convert.ToDateTime throw.
                            getsj = Convert.ToDateTime(TempDt1.Rows[0]["CallalorSj"].ToString()).ToString("yyyy-MM-dd");
                            outsjyyr = getsj;
                            outsjyear = Convert.ToDateTime(getsj).ToString("yyyy");
                            outsjmonth = Convert.ToDateTime(getsj).ToString("MM");
                            outsjday = Convert.ToDateTime(getsj).ToString("dd");
                            // piccontent keeps the raw picture path for the {display:images}
                            // section before planpicpath is wrapped in an img tag.
                            piccontent = planpicpath.Trim();
                            // Values shorter than three characters count as no picture. The same
                            // rule applies to the download and video paths below.
                            if (string.IsNullOrEmpty(planpicpath))
                            {
                                planpicpath = "";
                            }
                            else if (planpicpath.Length < 3)
                            {
                                planpicpath = "";
                            }
                            else
                            {
                                planpicpath = "<img src=\"" + Fdh.CallalorSsMl + planpicpath + "\" />";
                            }
                            outurl.Trim();
                            if (string.IsNullOrEmpty(outurl))
                            {
                                outurl = "";
                            }
                            else if (outurl.Length < 3)
                            {
                                outurl = "";
                            }
                            else
                            {
                                outurl = Fdh.CallalorSsMl + outurl;
                            }
                            // videourl keeps the raw video path for the {display:playvideo}
                            // section.
                            videourl = planpicurl.Trim();
                            if (string.IsNullOrEmpty(planpicurl))
                            {
                                planpicurl = "";
                            }
                            else if (planpicurl.Length < 3)
                            {
                                planpicurl = "";
                            }
                            else
                            {
                                planpicurl = Fdh.CallalorSsMl + planpicurl;
                            }
                            //最终连接
                            sjllink = xllink + "&DId=" + outttphoto;
                            // The [display:iframeurl] counter URL is prefixed with CallalorJym and
                            // CallalorSsMl from gh, which are read after SetValue("y").
                            string outrelated = gh.CallalorJym + gh.CallalorSsMl + "hdhcount.aspx?wzid=" + outttphoto;
                            // Fixed placeholders are filled before the per-column ones. A callalor
                            // tag therefore cannot be hit by these replacements.
                            outdata3 = outdata1.Replace("[display:iframeurl]", outrelated);
                            outdata3 = outdata3.Replace("[display:outwzid]", outttphoto);
                            outdata3 = outdata3.Replace("[display:outsjyyr]", outsjyyr);
                            outdata3 = outdata3.Replace("[display:outsjyear]", outsjyear);
                            outdata3 = outdata3.Replace("[display:outsjmonth]", outsjmonth);
                            outdata3 = outdata3.Replace("[display:outsjday]", outsjday);
                            outdata3 = outdata3.Replace("[display:outphoto]", planpicpath);
                            outdata3 = outdata3.Replace("[display:outxlbmc]", planname);
                            outdata3 = outdata3.Replace("[display:outxlburl]", AldaRaGetSub.SetUrlValue(xllink, ""));
                            outdata3 = outdata3.Replace("[display:outdlbmc]", xlmc);
                            outdata3 = outdata3.Replace("[display:outzkcount]", outpjbz);
                            outdata3 = outdata3.Replace("[display:outzksum]", outzfbz);
                            outdata3 = outdata3.Replace("[display:outdlburl]", AldaRaGetSub.SetUrlValue(dllink, ""));
                            outdata3 = outdata3.Replace("[display:outlink]", AldaRaGetSub.SetUrlValue(sjllink, ""));
                            outdata3 = outdata3.Replace("[display:outtopmc]", dlmc);
                            outdata3 = outdata3.Replace("[display:outtopurl]", topurl);
                            outdata3 = outdata3.Replace("[display:outkjlb]", outkjlb);
                            // These three script tags point at hdhcount.aspx with Lx set to w, xs
                            // and ck. Their prefix comes from the session value of
                            // AllVar.SysGetWebSiteJym.
                            outdata3 = outdata3.Replace("[display:outculsum]", "<script language=\"javascript\" src=\"" + AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + Fdh.CallalorSsMl + "hdhcount.aspx?Lx=w&Wzid=" + outttphoto + "\"></script>");
                            outdata3 = outdata3.Replace("[display:outculxs]", "<script language=\"javascript\" src=\"" + AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + Fdh.CallalorSsMl + "hdhcount.aspx?Lx=xs&Wzid=" + outttphoto + "\"></script>");
                            outdata3 = outdata3.Replace("[display:outculck]", "<script language=\"javascript\" src=\"" + AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + Fdh.CallalorSsMl + "hdhcount.aspx?Lx=ck&Wzid=" + outttphoto + "\"></script>");
                            outdata3 = outdata3.Replace("[display:gwcurl]", AldaRaGetSub.KeepUrlValue("Get=1&CallalorDo=gwcok&Did=" + outttphoto));
                            outdata3 = outdata3.Replace("[display:buyurl]", AldaRaGetSub.KeepUrlValue("Get=1&CallalorDo=buyok&Did=" + outttphoto));
                            outdata3 = outdata3.Replace("[display:outdownurl]", PubWebUrl + "down.aspx?CallalorDalvobex=down&Did=" + Did);
                            string getdata3;
                            // Walks the requested columns by position, reading each value by the
                            // same index from the row.
                            for (I = 0; I < outdata2.Split(new char[] { ',' }).Length; I++)
                            {
                                getdata3 = TempDt1.Rows[0][I].ToString().Trim();
                                if (outdata2.Split(new char[] { ',' })[I].ToLower() == "callalorlr")
                                {
                                    // Article content, callalorlr, passes through DoConentAddLink
                                    // before any HTML handling.
                                    getdata3 = BeltedorDataProcess.DoConentAddLink(getdata3, gh);
                                }
                                if (("[display:" + outdata2.Split(new char[] { ',' })[I] + "]") == "[display:callalortp]")
                                {
                                    outdata3 = outdata3.Replace("[display:" + outdata2.Split(new char[] { ',' })[I] + "]", Fdh.CallalorSsMl + getdata3);
                                }
                                else if (("[display:" + outdata2.Split(new char[] { ',' })[I] + "]") == "[display:callalorlr]")
                                {
                                    // CallalorHtml chooses the handling. Mode 1 inserts the text
                                    // as stored, mode 2 HTML-decodes it and turns line breaks into
                                    // <br>, and any other value only decodes.
                                    if (AldaRaFun.AldaRaGetNum(htmltype) == 1)
                                    {
                                        htmlcontent = getdata3;
                                    }
                                    else if (AldaRaFun.AldaRaGetNum(htmltype) == 2)
                                    {
                                        htmlcontent = HttpContext.Current.Server.HtmlDecode(getdata3);
                                        // "\b\n" is replaced first so that the pair becomes a
                                        // single <br>. "a\b\nb" gives "a<br>b", not two breaks.
                                        htmlcontent = htmlcontent.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                                    }
                                    else
                                    {
                                        htmlcontent = HttpContext.Current.Server.HtmlDecode(getdata3);
                                    }
                                    outdata3 = outdata3.Replace("[display:" + outdata2.Split(new char[] { ',' })[I] + "]", htmlcontent);
                                }
                                else if (("[display:" + outdata2.Split(new char[] { ',' })[I] + "]") == "[display:callalorhjxx]")
                                {
                                    // callalorhjxx gets the same line-break conversion without
                                    // HTML decoding.
                                    htmlcontent = getdata3;
                                    htmlcontent = htmlcontent.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                                    outdata3 = outdata3.Replace("[display:" + outdata2.Split(new char[] { ',' })[I] + "]", htmlcontent);
                                }
                                else
                                {
                                    outdata3 = outdata3.Replace("[display:" + outdata2.Split(new char[] { ',' })[I] + "]", getdata3);
                                }
                            }
                            sqlstr = "Select CallalorSj From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + SqlNum(Did);
                            AldaRaData.GetFieldValue(sqlstr, "CallalorSj");
                            // All three queries are scoped to the article's big class. They are
                            // narrowed to its small class when Dsj is not "0".
                            sqlstr = "select top 1 CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + SqlNum(Dej);
                            strb = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + SqlNum(Dej);
                            strc = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + SqlNum(Dej);
                            if (Dsj != ("0"))
                            {
                                sqlstr = sqlstr + " And CallalorLb=" + SqlNum(Dsj);
                                strb = strb + " And CallalorLb=" + SqlNum(Dsj);
                                strc = strc + " And CallalorLb=" + SqlNum(Dsj);
                            }
                            // "Previous" is the nearest shown article (CallalorYn='y') with a
                            // higher id and "next" the nearest with a lower id, both within the
                            // same big class and, when set, small class. When none exists, the
                            // title becomes "没有了" and the link stays the section link.
                            if (AldaRaData.CountCmd(strb + " And CallalorYn='y' And CallalorId > " + SqlNum(Did)) > 0)
                            {
                                // The same neighbour query runs twice, once for the id in the link
                                // and once for the title.
                                prevlink = prevlink + "&DId=" + AldaRaData.GetFieldValue(sqlstr + " And CallalorYn='y' And CallalorId > " + SqlNum(Did) + " Order By CallalorId Asc", "CallalorId");
                                prevlink = AldaRaGetSub.SetUrlValue(prevlink, "");
                                prevlink1 += AldaRaData.GetFieldValue(sqlstr + " And CallalorYn='y' And CallalorId > " + SqlNum(Did) + " Order By CallalorId Asc", "CallalorMc");
                            }
                            else
                            {
                                prevlink1 = "没有了";
                            }
                            if (AldaRaData.CountCmd(strc + " And CallalorYn='y' And CallalorId < " + SqlNum(Did)) > 0)
                            {
                                nextlink = nextlink + "&DId=" + AldaRaData.GetFieldValue(sqlstr + " And CallalorYn='y' And CallalorId < " + SqlNum(Did) + " Order By CallalorId Desc", "CallalorId");
                                nextlink = AldaRaGetSub.SetUrlValue(nextlink, "");
                                nextlink1 += AldaRaData.GetFieldValue(sqlstr + " And CallalorYn='y' And CallalorId < " + SqlNum(Did) + " Order By CallalorId Desc", "CallalorMc");
                            }
                            else
                            {
                                nextlink1 = "没有了";
                            }
                            outdata3 = outdata3.Replace("[display:prevlink]", prevlink);
                            outdata3 = outdata3.Replace("[display:prevtitle]", prevlink1);
                            outdata3 = outdata3.Replace("[display:nextlink]", nextlink);
                            outdata3 = outdata3.Replace("[display:nexttitle]", nextlink1);
                            //插入视频网址
                            string startcode = @"{display:playvideo}";
                            string endcode = @"{/display:playvideo}";
                            string inquarytemplate = "";
                            string inquarytemplate1 = "";
                            // Each {display:playvideo} section is either filled or removed, so the
                            // loop ends. Every start tag needs an end tag after it, or Substring
                            // gets a negative length and throws.
                            while (outdata3.IndexOf(startcode) > -1)
                            {
                                inquarytemplate = outdata3.Substring(outdata3.IndexOf(startcode), (outdata3.IndexOf(endcode) + endcode.Length) - outdata3.IndexOf(startcode));
                                inquarytemplate1 = inquarytemplate.Replace(startcode, "").Replace(endcode, "");
                                // Paths over ten characters are used, which also keeps
                                // Substring(0, 8) in range. A relative path such as "../up/a.mp4"
                                // loses its "../" and gets gh.CallalorSsMl prepended.
                                if (videourl.Trim().Length > 10)
                                {
                                    if (videourl.Substring(0, 7) != ("http://") && videourl.Substring(0, 8) != ("https://"))
                                    {
                                        videourl = gh.CallalorSsMl + videourl.Replace("../", "");
                                    }
                                    inquarytemplate1 = inquarytemplate1.Replace("[displayvideo:videourl]", videourl);
                                    outdata3 = outdata3.Replace(inquarytemplate, inquarytemplate1);
                                }
                                else
                                {
                                    outdata3 = outdata3.Replace(inquarytemplate, "");
                                }
                            }
                            //插入图片网址
                            startcode = @"{display:images}";
                            endcode = @"{/display:images}";
                            inquarytemplate = "";
                            inquarytemplate1 = "";
                            while (outdata3.IndexOf(startcode) > -1)
                            {
                                inquarytemplate = outdata3.Substring(outdata3.IndexOf(startcode), (outdata3.IndexOf(endcode) + endcode.Length) - outdata3.IndexOf(startcode));
                                inquarytemplate1 = inquarytemplate.Replace(startcode, "").Replace(endcode, "");
                                if (piccontent.Trim().Length > 10)
                                {
                                    if (piccontent.Substring(0, 7) != ("http://"))
                                    {
                                        piccontent = gh.CallalorSsMl + piccontent;
                                    }
                                    inquarytemplate1 = inquarytemplate1.Replace("[displayimages:imagesurl]", piccontent);
                                    outdata3 = outdata3.Replace(inquarytemplate, inquarytemplate1);
                                }
                                else
                                {
                                    outdata3 = outdata3.Replace(inquarytemplate, "");
                                }
                            }
                            //插入下载评分地址
                            startcode = @"{display:downsoft}";
                            endcode = @"{/display:downsoft}";
                            inquarytemplate = "";
                            inquarytemplate1 = "";
                            while (outdata3.IndexOf(startcode) > -1)
                            {
                                inquarytemplate = outdata3.Substring(outdata3.IndexOf(startcode), (outdata3.IndexOf(endcode) + endcode.Length) - outdata3.IndexOf(startcode));
                                inquarytemplate1 = inquarytemplate.Replace(startcode, "").Replace(endcode, "");
                                // A download path over ten characters fills both the file URL and
                                // the down.aspx link for the article. Otherwise the whole section
                                // is removed.
                                if (outurl.Trim().Length > 10)
                                {
                                    if (outurl.Substring(0, 7) != ("http://") && outurl.Substring(0, 8) != ("https://"))
                                    {
                                        outurl = gh.CallalorSsMl + outurl.Replace("../", "");
                                    }
                                    inquarytemplate1 = inquarytemplate1.Replace("[displaydownsoft:softfile]", outurl);
                                    inquarytemplate1 = inquarytemplate1.Replace("[displaydownsoft:softurl]", PubWebUrl + "down.aspx?CallalorDalvobex=down&Did=" + Did);
                                    outdata3 = outdata3.Replace(inquarytemplate, inquarytemplate1);
                                }
                                else
                                {
                                    outdata3 = outdata3.Replace(inquarytemplate, "");
                                }
                            }
                            // The rendered article is the whole output of this block. When no
                            // article was resolved, votealldata stays empty.
                            votealldata += outdata3;
                        }
                    }
                }
                // The BeltedorHtmlYn session flag decides whether the attachment directory marker
                // UpWj_Djml becomes Fdh.CallalorSsMl or AllVar.DVarNoThing in the rendered block.
                if (Convert.ToBoolean(AldaRaSub.AldaRaFun.FunGetSesVal("BeltedorHtmlYn")))
                {
                    votealldata = votealldata.Replace(BeltedorUpWj.UpWj_Djml, Fdh.CallalorSsMl);
                }
                else
                {
                    votealldata = votealldata.Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);//替换附件目录
                }
                // Replaces every copy of this block text, then searches again from the start of
                // the page.
                CallalorLr = CallalorLr.Replace(alldata, votealldata);
                votealldata = "";
                MatchV = Regex.Match(CallalorLr, str1);
                alldata = MatchV.ToString();
                if (alldata.Length > (alldata.IndexOf(allgetstr) + allgetstr.Length))
                {
                    alldata = alldata.Substring(0, (alldata.IndexOf(allgetstr) + allgetstr.Length));
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// Parses with long.TryParse, which accepts surrounding spaces and a sign. " -7 " gives
        /// "-7", while "", "abc", "1.5" or a number too big for long gives "0". Only digit text
        /// therefore reaches the SQL built from it.
        /// </summary>
        private static string SqlNum(string value)
        {
            long number;
            if (long.TryParse(value, out number))
            {
                return number.ToString();
            }
            return "0";
        }
    }
}
