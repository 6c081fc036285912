/*
 * Expands custom tags in page template text into finished output. Each public method takes the
 * template text, finds tags with regular expressions, and returns the rewritten text. The
 * replacement text comes from tag attributes, the current request in BeltedorEnGlobalRequset and
 * database rows read through AldaRaData. Block tags are handled one at a time: the first remaining
 * block is matched and cut at its first closing tag. Every identical copy of that block is then
 * replaced and the text is searched again, until no block of that kind is left. The class has no
 * fields, so each call depends only on its arguments and the database.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Linq;
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorPublic;
using TalraRa.PrivaNix;
using TalraRa.BeltedorValid;
using TalraRa.BeltedorModel;
using TalraRa.BeltedorInterface;
using BeltedorProtectSub;



namespace TalraRa.BeltedorPublic
{
    /// <summary>
    /// 全局标签替换类
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        #region GarleVexTagList【替换标签[garlevex:taglist][/garlevex:taglist]】
        /// <summary>
        /// 替换标签[garlevex:taglist][/garlevex:taglist]
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexTagList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            #region 参数
            string CallalorSql;
            string CallalorCodeOne;
            string CallalorOB, CallalorSS;
            string CallalorAll;
            string CallalorTagList, CallalorTagListTwo;
            string CallalorAllTagList;
            string CallalorTaglistOne, CallalorTaglistTwo, CallalorTaglistFou;
            string CallalorTaglistHead;
            string CallalorTagListLinkOzxdz;
            string CallalorTagOneUrlGet;
            int CallalorNum;
            #endregion

            #region 查询并遍历标签
            //首先，初始化参数

            CallalorAllTagList = "";
            CallalorTagList = "";

            //其次，生成两个全局变量

            CallalorTaglistOne = @"{/garlevex:taglist}";
            // The character class [\D|\d] matches any character, newlines included, and + is
            // greedy. So the match runs from the first opening tag to the last closing tag in the
            // whole text, and the next step trims it back.
            CallalorTaglistTwo = @"{garlevex:taglist[\D|\d]+" + CallalorTaglistOne;
            Match MatchCallalorTaglistTwo = Regex.Match(CallalorLr, CallalorTaglistTwo);
            CallalorTagListTwo = MatchCallalorTaglistTwo.ToString();
            // Cuts the match just after the first closing tag. With two blocks A and B in the
            // text, the greedy match spans A through B, and this leaves only A.
            if (CallalorTagListTwo.Length > (CallalorTagListTwo.IndexOf(CallalorTaglistOne) + CallalorTaglistOne.Length))
            {
                CallalorTagListTwo = CallalorTagListTwo.Substring(0, CallalorTagListTwo.IndexOf(CallalorTaglistOne) + CallalorTaglistOne.Length);
            }
            // CallalorAllTagList stays empty in this method, so the loop runs as long as a block
            // is found. Each pass replaces the current block, so the text shrinks towards no
            // match.
            while ((MatchCallalorTaglistTwo.Success) && (CallalorAllTagList.IndexOf(CallalorTagListTwo) == -1))
            {//当正则表达式匹配到值时
                //再次，生成模板
                int CallalorRecordCount = 0;
                Match MatchTaglistFou;
                // The dot does not match newlines, so on a multi-line block this takes the first
                // line. That line runs from its first "{" to its last "}", which is the opening
                // tag with its attributes.
                MatchTaglistFou = Regex.Match(CallalorTagListTwo, @"{(.*)}");
                CallalorTaglistHead = MatchTaglistFou.ToString();
                // When the whole block sits on one line, the greedy match above equals the whole
                // block. The opening tag is then cut at the first "}".
                if (CallalorTaglistHead == CallalorTagListTwo.Trim())
                {
                    CallalorTaglistHead = CallalorTagListTwo.Split('}')[0] + "}";
                }
                MatchTaglistFou = Regex.Match(CallalorTagListTwo, @"tags=\[(.*)]");
                // The tags value is split on |, ;, space, period, ideographic full stop and
                // full-width comma, all mapped to commas. For example tags=[red|blue green] gives
                // "red,blue,green". Every "]" is stripped as well.
                CallalorTagListLinkOzxdz = MatchTaglistFou.ToString().Replace("tags=[", "").Replace("]", "").Replace("|", ",").Replace(";", ",").Replace(" ", ",").Replace(".", ",").Replace("。", ",").Replace("，", ",");
                // The body between the opening and closing tags is the template repeated once per
                // tag word.
                CallalorTaglistFou = CallalorTagListTwo.Replace(CallalorTaglistHead, "").Replace(CallalorTaglistOne, "");
                // A tags= attribute anywhere after the first character selects the fixed word
                // list. Without it the words are read from the database.
                if (CallalorTagListTwo.IndexOf("tags=") > 0)
                {
                    #region 静态热播词语替换标签
                    // A trimmed list of one character or less produces empty output for the block.
                    if (CallalorTagListLinkOzxdz.Trim().Length > 1)
                    {
                        //这个地方进行遍历是情况，有多个值
                        CallalorTagOneUrlGet = AldaRaGetSub.SetUrlValue(BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=3&donforgjc=", Gh, "");
                        // A trailing "/" added by SetUrlValue is removed so the word follows
                        // "donforgjc=" directly.
                        if (CallalorTagOneUrlGet.Substring(CallalorTagOneUrlGet.Length - 1, 1).Equals("/"))
                        {
                            CallalorTagOneUrlGet = CallalorTagOneUrlGet.Substring(0, CallalorTagOneUrlGet.Length - 1);
                        }
                        string[] CallalorTagListLinkOzxdzOne = CallalorTagListLinkOzxdz.Split(',');//分割
                        // Empty entries, such as those left by doubled separators, are skipped but
                        // still advance CallalorRecordCount. For "a,,b", a gets zero=0/one=1 and b
                        // gets zero=2/one=3.
                        for (int i = 0; i < CallalorTagListLinkOzxdzOne.Length; i++)
                        {//赋值
                            if (CallalorTagListLinkOzxdzOne[i].Trim().Length > 0)
                            {
                                // The title keeps the entry as split, while the link uses the
                                // trimmed entry.
                                CallalorTagList += CallalorTaglistFou.Replace("[taglist:title]", CallalorTagListLinkOzxdzOne[i]).Replace("[taglist:link]", (CallalorTagOneUrlGet + CallalorTagListLinkOzxdzOne[i].Trim())).Replace("[taglist:zero]", CallalorRecordCount.ToString()).Replace("[taglist:one]", (CallalorRecordCount + 1).ToString());
                            }
                            CallalorRecordCount += 1;
                        }
                    }
                    else
                    {
                        CallalorTagList = "";
                    }
                    #endregion
                }
                else
                {
                    #region 动态热播词语替换标签
                    // The code= value filters rows by CallalorCode. Without it, all rows that pass
                    // the CallalorKqzt=1 test are used.
                    CallalorCodeOne = System.Text.RegularExpressions.Regex.Match(CallalorTagListTwo, @"code=(\w+)").ToString();
                    CallalorCodeOne = CallalorCodeOne.Replace("code=", "");
                    CallalorOB = " where CallalorKqzt=1 ";
                    if (CallalorCodeOne.Trim().Length > 0)
                    {
                        CallalorOB += " and CallalorCode='" + CallalorCodeOne + "'";
                    }

                    // The \w+ capture limits order= and sort= to letters, digits and underscores
                    // before they are placed into the ORDER BY clause.
                    CallalorSS = System.Text.RegularExpressions.Regex.Match(CallalorTagListTwo, @"order=(\w+)").ToString().Replace("order=", "");//排序资源,热度热搜，时间时间，例如DonforSjsj
                    // With no order= or sort= in the tag, rows are sorted by CallalorSszs in
                    // descending order.
                    if (CallalorSS.Trim().Length == 0)
                    {
                        CallalorSS = " CallalorSszs";
                    }
                    CallalorAll = System.Text.RegularExpressions.Regex.Match(CallalorTagListTwo, @"sort=(\w+)").ToString().Replace("sort=", "");//desc、asc
                    if (CallalorAll.Trim().Length == 0)
                    {
                        CallalorAll = " desc ";
                    }
                    CallalorOB += " order by " + CallalorSS + " " + CallalorAll;

                    // num= is read through AldaRaGetNum. A missing or zero value falls back to 50
                    // rows.
                    CallalorNum = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(CallalorTagListTwo, @"num=(\w+)").ToString().Replace("num=", ""));
                    if (CallalorNum.Equals(0))
                    {
                        CallalorNum = 50;
                    }
                    // The table name is the prefix from AllVar.SjkQz() followed by CallalorTagsLr.
                    CallalorSql = "select top " + CallalorNum.ToString() + " CallalorGjcmc,CallalorZxdz,CallalorSxsj,CallalorDjzs,CallalorSszs from " + AllVar.SjkQz() + "CallalorTagsLr " + CallalorOB;
                    using (DataTable CallalorListtags = FennoNor.AldaRaData.GetDataTable(CallalorSql))
                    {
                        if (CallalorListtags.Rows.Count > 0)
                        {
                            int i = 0;
                            foreach (DataRow Callalor in CallalorListtags.Rows)
                            {
                                string CallalorTagList01 = Callalor["CallalorGjcmc"].ToString();
                                string CallalorTagList02 = Callalor["CallalorZxdz"].ToString();
                                // A stored link under 5 characters is treated as absent and
                                // replaced by the default search link template.
                                if (CallalorTagList02.Trim().Length < 5)
                                {
                                    CallalorTagList02 = "default.aspx?get=3&donforgjc=[hdhcmstagsname]";
                                }
                                // Both [hdhcmstagsname] and [hdhcmsthistags] in the link are
                                // filled with the tag name.
                                string CallalorTagList03 = CallalorTagList02.Replace("[hdhcmstagsname]", CallalorTagList01).Replace("[hdhcmsthistags]", CallalorTagList01);

                                // Each row adds one copy of the body with title, sxsj, djzs, sszs
                                // and link filled in. [taglist:zero] is the 0-based row index and
                                // [taglist:one] the 1-based index.
                                CallalorTagList += CallalorTaglistFou.Replace("[taglist:title]", CallalorTagList01).Replace("[taglist:sxsj]", Callalor["CallalorSxsj"].ToString()).Replace("[taglist:djzs]", Callalor["CallalorDjzs"].ToString()).Replace("[taglist:sszs]", Callalor["CallalorSszs"].ToString()).Replace("[taglist:link]", CallalorTagList03).Replace("[taglist:zero]", i.ToString()).Replace("[taglist:one]", (i + 1).ToString());
                                i++;
                            }
                        }
                        else
                        {
                            CallalorTagList = "";
                        }

                    }
                    #endregion
                }
                // string.Replace swaps every identical copy of this block at once, so repeated
                // identical blocks get the same output.
                CallalorLr = CallalorLr.Replace(CallalorTagListTwo, CallalorTagList);
                // Cleared so the next block does not start with this block's output.
                CallalorTagList = "";
                // The search runs again on the updated text, so the next block found is the first
                // one still unreplaced.
                MatchCallalorTaglistTwo = Regex.Match(CallalorLr, CallalorTaglistTwo);
                CallalorTagListTwo = MatchCallalorTaglistTwo.ToString();
                if (CallalorTagListTwo.Length > (CallalorTagListTwo.IndexOf(CallalorTaglistOne) + CallalorTaglistOne.Length))
                {
                    CallalorTagListTwo = CallalorTagListTwo.Substring(0, CallalorTagListTwo.IndexOf(CallalorTaglistOne) + CallalorTaglistOne.Length);
                }
            }

            return CallalorLr;
            #endregion
        }

        #endregion

        #region GarleVexParameter【替换二级地址栏参数标签[garlevex:parameter][/garlevex:parameter]】
        /// <summary>
        /// 替换二级地址栏参数标签[garlevex:parameter][/garlevex:parameter]
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexParameter(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            #region 参数初始化
            string CallalorYj = Hegr.Dyj.ToString();
            string CallalorEj = Hegr.Dej.ToString();
            string CallalorSj = Hegr.Dsj.ToString();
            // The current request's item id, used when the tag has no usable id=.
            string CallalorId = Hegr.Did.ToString();
            string CallalorYm = Hegr.Dym.ToString();
            string CallalorZj = Hegr.Dzj.ToString();
            string CallalorDlr = Hegr.Dlr.ToString();
            string CallalorZl = Hegr.Dzl.ToString();
            string CallalorZt = Hegr.Dzt.ToString();
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            string t = Hegr.Space;
            string Donfors, CallalorTab1, CallalorTab2, CallalorTaglistTwo, Donforsm, Donforsz;
            string CallalorHot = "";
            string CallalorNum = "0";
            string CallalorId1 = "0";
            Match Callalor;
            string CallalorTagshow = "";
            string CallalorTaglistONe = "", CallalorTaglistTwofour = "";//字符替换变量
            #endregion

            #region 查询并遍历标签值
            CallalorTaglistTwofour = "{/garlevex:parameter}";
            // Same any-character greedy pattern as in GarleVexTagList. The match is trimmed to the
            // first closing tag below.
            CallalorTaglistONe = "{garlevex:parameter[\\D|\\d]+" + CallalorTaglistTwofour;
            Callalor = Regex.Match(CallalorLr, CallalorTaglistONe);
            CallalorTaglistTwo = Callalor.ToString();
            if (CallalorTaglistTwo.Length > CallalorTaglistTwo.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length)
            {
                CallalorTaglistTwo = CallalorTaglistTwo.Substring(0, CallalorTaglistTwo.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length);
            }
            while ((Callalor.Success) && (CallalorHot.IndexOf(CallalorTaglistTwo) == -1))
            {//当正则表达式匹配到值时
                // Trims the current match to end at its first closing tag before the opening tag
                // and body are split off.
                CallalorTaglistTwo = CallalorTaglistTwo.Substring(0, CallalorTaglistTwo.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length);
                Donforsz = Regex.Match(CallalorTaglistTwo, "{garlevex:parameter(.*)}").ToString();
                if (Donforsz == CallalorTaglistTwo.Trim())
                {
                    // On a one-line block, the greedy {garlevex:parameter(.*)} swallows the whole
                    // block up to its last "}". In that case the opening tag is taken as the text
                    // up to the first "}".
                    Donforsz = CallalorTaglistTwo.Split('}')[0] + "}";
                }
                // Donforsm is the body template between the opening and closing tags, repeated
                // once per parameter row.
                Donforsm = CallalorTaglistTwo.Replace(Donforsz,"").Replace(CallalorTaglistTwofour, "");
                CallalorNum = "0";
                CallalorId1 = "0";
                // Only an opening tag that contains num= after its first character enables the
                // limit. AldaRaGetNum turns the captured value into a number.
                if (Donforsz.IndexOf("num=") > 0)
                {
                    CallalorNum = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(CallalorTaglistTwo, "num=(\\w+)").ToString().Replace("num=", "")).ToString();
                }
                if (Donforsz.IndexOf("id=") > 0)
                {
                    // id= picks which item's parameters to list. A missing value or one read as 0
                    // leaves CallalorId1 at "0".
                    CallalorId1 = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(CallalorTaglistTwo, "id=(\\w+)").ToString().Replace("id=", "")).ToString();
                }
                // Falls back to the item of the current request, so the block lists that page's
                // own parameters.
                if (CallalorId1 == "0")
                {
                    CallalorId1 = CallalorId;
                }
                //数据接口
                Donfors = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + CallalorId1;
                // A count query runs first. The row query below runs only when the item has at
                // least one parameter row.
                if (AldaRaData.CountCmd(Donfors) > 0)
                {
                    // num=0, or no num=, lists every parameter, ordered by CallalorPl ascending.
                    if (CallalorNum == "0")
                    {
                        Donfors = "select CallalorXmm,CallalorXmz from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + CallalorId1 + " Order By CallalorPl asc";
                    }
                    else
                    {
                        // With num=5, only the first 5 rows by CallalorPl are listed.
                        Donfors = "select Top " + Convert.ToInt32(CallalorNum).ToString() + " CallalorXmm,CallalorXmz from " + AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + CallalorId1 + " Order By CallalorPl asc";
                    }
                    using (DataTable Donfordt = AldaRaData.GetDataTable(Donfors))
                    {
                        int CallalorSB = 0;
                        foreach (DataRow CallalorRow in Donfordt.Rows)
                        {
                            CallalorTab1 = CallalorRow[0].ToString();
                            CallalorTab2 = CallalorRow[1].ToString();
                            // Column 0 fills [parameter:donforxmm] and column 1 fills
                            // [parameter:donforxmz]. countone is 1-based and countzero is 0-based:
                            // the first row gets 1 and 0, the second 2 and 1.
                            CallalorTagshow += Donforsm.Replace("[parameter:donforxmm]", CallalorTab1).Replace("[parameter:donforxmz]", CallalorTab2).Replace("[parameter:countone]", (CallalorSB + 1).ToString()).Replace("[parameter:countzero]", CallalorSB.ToString());
                            CallalorSB++;
                        }
                    }
                }
                else
                {
                    // CallalorTagshow is empty at this point, so an item without parameters
                    // replaces the block with empty text.
                    CallalorTagshow = CallalorTagshow.Replace("[parameter:donforxmm]", "").Replace("[parameter:donforxmz]", "").Replace("[parameter:countone]", "1").Replace("[parameter:countzero]", "0");
                }
                // Every identical copy of the block is replaced with the built rows.
                CallalorLr = CallalorLr.Replace(CallalorTaglistTwo, CallalorTagshow);
                CallalorTagshow = "";
                // The search runs again on the updated text to find the next remaining block.
                Callalor = Regex.Match(CallalorLr, CallalorTaglistONe);
                CallalorTaglistTwo = Callalor.ToString();
                if (CallalorTaglistTwo.Length > CallalorTaglistTwo.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length)
                {
                    CallalorTaglistTwo = CallalorTaglistTwo.Substring(0, CallalorTaglistTwo.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length);
                }
            }
            return CallalorLr;
            #endregion
        }

        #endregion

        #region GarleVexParameterCount 【替换[parametercount:****自定义地址栏参数查询条数标签]】
        /// <summary>
        /// 替换[parametercount:****自定义地址栏参数查询条数标签]
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexParameterCount(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            #region 变量
            string CallalorId, CallalorZt, CallalorRa;
            string leftvo = "{parametercount:";
            #endregion

            #region 遍历并匹配单个固定链接
            // Inline tags such as {parametercount:12} are each replaced by the number of rows in
            // CallalorLrcs whose CallalorLrId is 12.
            MatchCollection CallalorTagsv = System.Text.RegularExpressions.Regex.Matches(CallalorLr, @"{parametercount:(\w+)}");
            int i;
            if (CallalorTagsv.Count > 0)
            {
                for (i = 0; (i < CallalorTagsv.Count); i++)
                {
                    System.Text.RegularExpressions.Match mh = CallalorTagsv[i];
                    CallalorId = mh.Groups[1].Value;
                    // The captured \w+ value is placed directly into the WHERE clause as the id.
                    CallalorZt = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorLrcs   where CallalorLrId=" + CallalorId;
                    CallalorRa = AldaRaData.CountCmd(CallalorZt).ToString();
                    // Replace swaps every copy of this tag. A later duplicate match still runs its
                    // query but finds nothing left to replace.
                    CallalorLr = CallalorLr.Replace(leftvo+CallalorId+"}", CallalorRa);
                }
                return  CallalorLr;
            }
            else
            {
                return   CallalorLr;
            }
            #endregion
        }
        #endregion

        #region BeltedorPubPublicPage【替换标签表[garlevex:publicpage][/garlevex:publicpage]类】
        /// <summary>
        /// 替换标签表[garlevex:publicpage][/garlevex:publicpage]类
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string BeltedorPubPublicPage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            #region 参数
            // The current page number as a string. It is used both for [page:pagenow] and for
            // comparison with the page numbers in the list.
            string CallalorYm = Hegr.Dym.ToString();
            string CallalorTaglistOne, CallalorTaglistTwo, CallalorTaglistTwofour;
            string CallalorTagListSelForThree = "";
            string CallalorAllTagList = "";
            string CallalorTaglistsn = "";
            int CallalorSzs = 0;
            int CallalorSel = 0;
            int CallalorPageCount = 0;
            Match Callalor, Donforsz;
            string CallalorTagListsh;
            #endregion

            CallalorTagListsh = "";

            CallalorTaglistTwofour = "{/garlevex:publicpage}";
            // Same greedy whole-block pattern as in the other methods, trimmed to the first
            // closing tag below.
            CallalorTaglistTwo = "{garlevex:publicpage[\\D|\\d]+" + CallalorTaglistTwofour;
            Callalor = Regex.Match(CallalorLr, CallalorTaglistTwo);
            CallalorTaglistOne = Callalor.ToString();
            if (CallalorTaglistOne.Length > (CallalorTaglistOne.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length))
            {
                CallalorTaglistOne = CallalorTaglistOne.Substring(0, CallalorTaglistOne.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length);
            }
            while ((Callalor.Success) && (CallalorAllTagList.IndexOf(CallalorTaglistOne) == -1))
            {//当正则表达式匹配到值时
                // The opening tag: on a multi-line block, the first line from its first "{" to its
                // last "}".
                Donforsz = Regex.Match(CallalorTaglistOne, "{(.*)}");
                CallalorTagListSelForThree = Donforsz.ToString();
                // The greedy "tourl=(.*) " runs to the last space on the line. The value is then
                // cut at the first comma or space, so tourl=list.aspx?id=5 num=10 gives
                // "list.aspx?id=5".
                Donforsz = Regex.Match(CallalorTaglistOne, "tourl=(.*) ");
                CallalorTaglistsn = Donforsz.ToString().Split(',')[0].Replace("tourl=", "").Split(' ')[0];
                // num= is the page size, cut the same way at the first comma or space.
                CallalorSzs = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(CallalorTaglistOne, "num=(.*) ").ToString().Split(',')[0].Replace("num=", "").Split(' ')[0]);
                // records= is the total row count, read from the opening tag with any "}" removed.
                // For example records=95} gives 95.
                CallalorSel = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(CallalorTagListSelForThree, "records=[\\s\\S]*.}").ToString().Split(',')[0].Replace("records=", "").Split(' ')[0].Replace("}", ""));
                // The page count rounds up. With records=95 and num=10, (95-1)/10+1 = 10. With
                // records=0, (-1)/10 truncates to 0, giving 1. A page size of 0 also gives 1.
                CallalorPageCount = CallalorSzs > 0 ? (CallalorSel - 1) / CallalorSzs + 1 : 1;

                // The first, previous, next and last links each append a Dym page value to the
                // tourl address.
                string a1 = CallalorTaglistsn + "&Dym=1";
                string a2 = "";
                string a3 = "";
                string a4 = CallalorTaglistsn + "&Dym=" + CallalorPageCount.ToString();

                // The previous page stays at 1 when the current page is 1 or lower.
                if (Hegr.Dym < 2)
                {
                    a2 = CallalorTaglistsn + "&Dym=1";
                }
                else
                {
                    a2 = CallalorTaglistsn + "&Dym=" + (Hegr.Dym - 1).ToString();
                }
                // The next page stays at the last page once the current page has reached it. On
                // page 10 of 10, next points to 10.
                if (Hegr.Dym >= CallalorPageCount)
                {
                    a3 = CallalorTaglistsn + "&Dym=" + CallalorPageCount.ToString();
                }
                else
                {
                    a3 = CallalorTaglistsn + "&Dym=" + (Hegr.Dym + 1).ToString();
                }
                // After the four link placeholders are filled, the opening tag and closing tag are
                // removed, leaving only the body.
                CallalorTagListsh = CallalorTaglistOne.Replace("[page:first]", AldaRaGetSub.SetUrlValue(a1, Gh, "")).Replace("[page:front]", AldaRaGetSub.SetUrlValue(a2, Gh, "")).Replace("[page:next]", AldaRaGetSub.SetUrlValue(a3, Gh, "")).Replace("[page:last]", AldaRaGetSub.SetUrlValue(a4, Gh, "")).Replace(CallalorTagListSelForThree, "").Replace(CallalorTaglistTwofour, "");

                #region 分页数字设置
                // The count placeholders are filled before the page-number lists, which are
                // expanded next.
                CallalorTagListsh = CallalorTagListsh.Replace("[page:recordcount]", CallalorSel.ToString()).Replace("[page:pagecount]", CallalorPageCount.ToString()).Replace("[page:pagenow]", CallalorYm);
                string page = "";
                string pagel = "";
                string pagelist = "";
                string pagezv = "";
                string pagey;
                int CallalorPageOneNum;
                int CallalorS, CallalorJ;

                // A {pagenum:N}...{/pagenum} sub-block inside the body is a template repeated once
                // per page number in a window of N pages.
                page = Regex.Match(CallalorTagListsh, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                while (page.Trim().Length > 0)
                {
                    pagelist = "";
                    // Adding 10, the length of "{/pagenum}", cuts the greedy match just after the
                    // first closing marker.
                    page = page.Substring(0, page.IndexOf("{/pagenum}") + 10);
                    pagel = page.Replace(Regex.Match(page, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");
                    //获取参数
                    string CallalorClass = Regex.Match(pagel, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "").Replace("}{", "");
                    string CallalorSel1 = Regex.Match(pagel, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "").Replace("}", "");
                    pagezv = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(page, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", "")).ToString();

                    // The window is at least 3 pages. A {pagenum:1} is widened to 3.
                    if (Convert.ToInt32(pagezv) < 3)
                    {
                        pagezv = "3";
                    }

                    pagel = pagel.Replace("{class:" + CallalorClass + "}", "").Replace("{checked:" + CallalorSel1 + "}", "");
                    if (CallalorClass.Length > 0)
                    {
                        // A non-empty class name is wrapped as a class attribute ready to replace
                        // [class].
                        CallalorClass = " class=\"" + CallalorClass + "\" ";
                    }
                    if (CallalorSel1.Length > 0)
                    {
                        CallalorSel1 = " class=\"" + CallalorSel1 + "\" ";
                    }

                    #region
                    if (pagezv == "0")
                    {
                        CallalorS = 1;
                        CallalorJ = Convert.ToInt32(CallalorPageCount.ToString());
                    }
                    else
                    {
                        // When the window is wider than the page count, every page from 1 to the
                        // last is listed.
                        if (Convert.ToInt32(pagezv) > Convert.ToInt32(CallalorPageCount.ToString()))
                        {
                            CallalorS = 1;
                            CallalorJ = Convert.ToInt32(CallalorPageCount.ToString());
                        }
                        else
                        {
                            //正常进入
                            if (Convert.ToInt32(CallalorYm) >= Convert.ToInt32(CallalorPageCount.ToString()))
                            {
                                // On or past the last page, the window ends at the last page. With
                                // 10 pages and N=5, pages 6 to 10 are shown.
                                CallalorS = Convert.ToInt32(CallalorPageCount.ToString()) - Convert.ToInt32(pagezv) + 1;
                                CallalorJ = Convert.ToInt32(CallalorPageCount.ToString());
                            }
                            else
                            {
                                // Half the window, rounded down, is placed before the current
                                // page. With N=5, half is 2.
                                CallalorPageOneNum = Convert.ToInt32(Convert.ToInt32(pagezv) / 2);
                                if (Convert.ToInt32(CallalorYm) - CallalorPageOneNum < 1)
                                {
                                    // Near the start the window is pinned to page 1. On page 2
                                    // with N=5, 2-2=0 is below 1, so pages 1 to 5 are shown.
                                    CallalorS = 1;
                                    CallalorJ = CallalorS + Convert.ToInt32(pagezv) - 1;
                                }
                                else
                                {
                                    if (Convert.ToInt32(pagezv) - 1 == CallalorPageOneNum)
                                    {
                                        CallalorS = Convert.ToInt32(CallalorYm) + CallalorPageOneNum;
                                        CallalorJ = CallalorS + Convert.ToInt32(pagezv) + 1;
                                    }
                                    else
                                    {
                                        // Otherwise the window is centred. On page 6 with N=5,
                                        // pages 4 to 8 are shown.
                                        CallalorS = Convert.ToInt32(CallalorYm) - CallalorPageOneNum;
                                        CallalorJ = CallalorS + Convert.ToInt32(pagezv) - 1;
                                    }
                                    // A window that runs past the end is shifted back. On page 9
                                    // of 10 with N=5, the range 7–11 becomes 6–10.
                                    if (CallalorJ > Convert.ToInt32(CallalorPageCount.ToString()))
                                    {
                                        CallalorJ = Convert.ToInt32(CallalorPageCount.ToString());
                                        CallalorS = CallalorJ - Convert.ToInt32(pagezv) + 1;
                                    }
                                }
                            }
                        }
                    }
                    // Each page number in the window adds one copy of the item template with its
                    // own link.
                    for (int i = CallalorS; i <= CallalorJ; i++)
                    {
                        pagey = CallalorTaglistsn + "&DYm=" + i.ToString();
                        // The current page is found by comparing page numbers as strings. It gets
                        // the checked class and "selected".
                        if (i.ToString() == CallalorYm)
                        {
                            pagelist += pagel.Replace("[page:url]", AldaRaGetSub.SetUrlValue(pagey, Gh, "")).Replace("[page:num]", i.ToString()).Replace("[class]", CallalorSel1).Replace("[page:selected]", "selected");
                        }
                        else
                        {
                            pagelist += pagel.Replace("[page:url]", AldaRaGetSub.SetUrlValue(pagey,Gh,"")).Replace("[page:num]", i.ToString()).Replace("[class]", CallalorClass).Replace("[page:selected]", "");
                        }
                    }
                    #endregion

                    // Replaces this sub-block with the built list. The search then repeats, so
                    // several pagenum lists in one block are each expanded.
                    CallalorTagListsh = CallalorTagListsh.Replace(page, pagelist);
                    page = Regex.Match(CallalorTagListsh, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                }
                #endregion


                // Every identical copy of the paging block in the page text receives the same
                // output.
                CallalorLr = CallalorLr.Replace(CallalorTaglistOne, CallalorTagListsh);

                CallalorTagListsh = "";

                // The search runs again on the updated text for the next paging block.
                Callalor = Regex.Match(CallalorLr, CallalorTaglistTwo);
                CallalorTaglistOne = Callalor.ToString();
                if (CallalorTaglistOne.Length > (CallalorTaglistOne.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length))
                {
                    CallalorTaglistOne = CallalorTaglistOne.Substring(0, CallalorTaglistOne.IndexOf(CallalorTaglistTwofour) + CallalorTaglistTwofour.Length);
                }
            }
            return CallalorLr;
        }
        #endregion

    }
}
