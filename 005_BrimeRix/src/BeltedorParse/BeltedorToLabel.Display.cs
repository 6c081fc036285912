/*
 * Expands two kinds of template blocks in the page text CallalorLr and returns the rewritten text:
 * vote lists first, then article display blocks. Each block is found with a regex and trimmed to
 * its first closing tag. Its inner template is filled with rows read through AldaRaData, and the
 * whole block is then swapped for the result before the text is searched again. The vote pass
 * lists the vote items and choices of one article. The display pass picks one article from the
 * opening tag's attributes or the request ids, reads its fields, column names, links and
 * neighbouring articles, and fills many placeholders. The request ids copied into local strings
 * are shared across the display loop, so each article read changes what later blocks see.
 */
using FennoNor;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using AldaRaSub;
using TalraRa;
using TalraRa.BeltedorInterface;
using TalraRa.PrivaNix;
using TalraRa.BeltedorModel;
using static TalraRa.BeltedorEnum.BeltedorMainEnum;

namespace BrimeRix.BeltedorParse
{

    /// <summary>
    /// 系统标签库转化
    /// </summary>
    public partial class BeltedorToLabel: IBeltedorToLabel
    {
        /// <summary>
        /// 文章标签处理
        /// </summary>
        public string GarleVexDisplay(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // These strings hold the current block, its inner templates and their output. Both
            // passes reuse them, so each pass resets them before it fills them.
            string _MatchDisplay, _MatchKey, _DisplayMatchKey, _DisplayReplace;
            string _MatchSlabel;
            // The request ids are held as strings so they can be spliced into SQL and compared
            // with "0". The display pass overwrites _CallalorDyj, _CallalorDej, _CallalorDsj and
            // _CallalorDid with the values of the article it reads, and these carry over into the
            // next block.
            string _CallalorDyj = Hegr.Dyj.ToString();
            string _CallalorDej = Hegr.Dej.ToString();
            string _CallalorDsj = Hegr.Dsj.ToString();
            string _CallalorDid = Hegr.Did.ToString();
            string _CallalorDym = Hegr.Dym.ToString();
            string _CallalorDzj = Hegr.Dzj.ToString();
            string _CallalorDlr = Hegr.Dlr.ToString();
            string _CallalorDzl = Hegr.Dzl.ToString();
            string _CallalorDzt = Hegr.Dzt.ToString();
            string _CallalorCallalorGjc = Hegr.CallalorGjc.ToString();
            string _CallalorSpace = Hegr.Space;
            // _DefaultFile is the base page of every generated link. It is extended with query
            // strings such as "?Did=", "?Dej=" or "?Dsj=" and is usually passed through
            // AldaRaGetSub.SetUrlValue.
            string _DefaultFile = BeltedorGetFun.GetDefaultFile();
            // Joins the two GhCallalorBeltedor path parts. The result prefixes the down.aspx links
            // built for the download placeholders.
            string _Donforjym = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl;
            string _SqlCmd = "", _DisplayReplaceText = "";
            string _SqlS = "";
            string _SqlV = "";
            DataTable dtsourse;

            // These are placeholders only; every display block re-reads these four values from its
            // own opening tag.
            string _CallalorWzscmlcolumn = "0";
            string _CallalorWzscmlbigclass = "0";
            string _CallalorWzscmlsmallclass = "0";
            string _CallalorWzscmlcontent = "0";

            string _CallalorWzscurl = "", _CallalorDlbmc = "", _CallalorXlbmc = "", _DoforXlburl = "", _CallalorDlburl = "", _CallalorWzscmc = "", _CallalorWzscmlurl = "";
            string _CallalorWzscmlid = "", _CallalorWzscmlmc = "", _CallalorWzscmllj = "";
            string _CallalorWzscml = "";
            string _CallalorSjid = "";

            string _CallalorFilename = "";
            // One counter serves both the field-collecting loop and the field-filling loop, and
            // each loop resets it before use.
            int i = 0;
            // Collects the text of every display block already expanded. The display loop stops
            // when the next match is contained in it. The vote loop never appends to it, so there
            // it stays empty and only the match result ends that loop.
            string _OldMacth = "";

            //显示下一条和上一条的编号
            string _CallalorNextId = "", _CallalorNextMc = "", _CallalorPrevId = "", _CallalorPrevMc = "";

            string _CallalorYh = "", _CallalorXzdz = "", _CallalorTp = "", _CallalorSp = "";
            string _CallalorSj;             //存储当前时间
            string _CallalorSjYear = "", _CallalorSjMonth = "", _CallalorSjDay = "";
            string _Donforimg = "", _Donforsp = "";
            string _CallalorHtml = "", _CallalorZkCount = "", _CallalorZkSum = "";

            //稿件属性标识 -------开始
            string _CallalorColumn = ",CallalorId,CallalorTp,CallalorSp,CallalorHtml,CallalorSj,CallalorYh,CallalorXzdz";
            // The extra column list starts with a comma so it can follow the requested field names
            // directly. The comma is removed when no field is requested. The two subqueries add
            // ZkCount and ZkSum: the count and the sum of CallalorDdje in CallalorDdGl rows whose
            // CallalorZkid is the article and whose CallalorIsFk is 'y'. A SQL sum over no rows is
            // NULL, which reads back as an empty string.
            _CallalorColumn = _CallalorColumn + ",(select count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdGl where CallalorZkid=CallalorId and CallalorIsFk = 'y') as ZkCount";
            _CallalorColumn = _CallalorColumn + ",(select Sum(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdGl where CallalorZkid=CallalorId and CallalorIsFk = 'y') as ZkSum";
            //稿件属性标识 -------结束

            string _DisplayTextMatchKey = "";

            DataTable dtVote;
            string _CallalorZjlbId, _CallalorZjlbTm, _CallalorZjlbSx;
            string _CallalorZjLrValue, _CallalorZjLrChoice;
            string _DisplayClumReplaceNo, _VoteTpltReplace;
            int _ZjLrCount;
            string DcboxName;

            //投票系统调用-------------开始
            _DisplayTextMatchKey = "{/garlevex:votelist}";
            // [\D|\d]+ matches any character, newlines included, and it is greedy. So the match
            // runs from the first opening tag to the last closing tag in the text. .NET regex
            // treats a brace that is not followed by digits as a literal.
            _DisplayMatchKey = "{garlevex:votelist" + @"[\D|\d]+" + _DisplayTextMatchKey;
            Match _DisplayMatchVote = Regex.Match(CallalorLr, _DisplayMatchKey);
            _MatchDisplay = _DisplayMatchVote.ToString();
            _DisplayReplace = "";
            int yi = 0;
            int Vote_SetTblNo = 0;

            // Cuts the match back to the first closing tag so that one block is handled at a time.
            // With two vote blocks A and B, the raw match spans from A to B's closing tag, and
            // this keeps only A. When nothing matched, the text is empty, IndexOf gives -1, and
            // the test fails.
            if (_MatchDisplay.Length > _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length)
            {
                _MatchDisplay = _MatchDisplay.Substring(0, _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length);
            }

            // Each pass replaces the current block in CallalorLr and searches the rewritten text
            // again, so the loop ends once no vote block remains. Identical copies of a block are
            // all replaced by the same Replace call.
            while (_DisplayMatchVote.Success && _OldMacth.IndexOf(_MatchDisplay) == -1)
            {
                string TextZj = "", TextFzj = "";
                string _CallalorWz;
                Match _OneMatch;

                string _DisplayMatchKeyZj, _DisplayTextMatchKeyzj;

                _VoteTpltReplace = "";
                _DisplayClumReplaceNo = "";

                // donforwz names the article whose vote items are listed, and its value is read
                // through AldaRaGetNum. When the attribute is absent or yields "0", the request's
                // Did is used instead.
                _OneMatch = Regex.Match(_MatchDisplay, @"donforwz=(\w+)}");
                if (string.IsNullOrEmpty(_OneMatch.ToString()))
                {
                    _CallalorWz = "0";
                }
                else
                {
                    _CallalorWz = AldaRaFun.AldaRaGetNum(_OneMatch.ToString().Replace("donforwz=", "").Replace("}", "")).ToString();
                }
                if (_CallalorWz == "0")
                {
                    _CallalorWz = _CallalorDid;
                }

                // Because `.` stops at a newline, this takes the longest span from the first brace
                // to the last brace on that line. Removing that span and the closing tag leaves
                // TextZj, the per-item template. This isolates the opening tag only when that tag
                // ends its line.
                _OneMatch = Regex.Match(_MatchDisplay, "{(.*)}");
                TextZj = _MatchDisplay.Replace(_OneMatch.ToString(), "").Replace(_DisplayTextMatchKey, "");

                _DisplayTextMatchKeyzj = "{/votelist:content}";
                // The content block is the per-choice template. This match is also greedy and is
                // not trimmed, so with several content blocks it spans from the first opening
                // marker to the last closing one.
                _DisplayMatchKeyZj = "{votelist:content}" + @"[\D|\d]+" + _DisplayTextMatchKeyzj;

                _OneMatch = Regex.Match(TextZj, _DisplayMatchKeyZj);
                _MatchKey = _OneMatch.ToString();
                TextFzj = _MatchKey.Replace("{votelist:content}", "").Replace("{/votelist:content}", "");

                // Each row of CallalorZjlb for the article is one vote item. Vote_SetTblNo numbers
                // the items from 0 within this block only, because it is reset here.
                _SqlCmd = "select CallalorId,CallalorTm,CallalorSx from " + AllVar.SjkQz() + "CallalorZjlb Where CallalorWz=" + _CallalorWz;

                Vote_SetTblNo = 0;

                DataTable dtsource4 = AldaRaData.GetDataTable(_SqlCmd);
                using (dtVote = dtsource4)
                {
                    foreach (DataRow dr in dtVote.Rows)
                    {
                        _CallalorZjlbId = dr["CallalorId"].ToString();
                        _CallalorZjlbTm = dr["CallalorTm"].ToString();
                        _CallalorZjlbSx = dr["CallalorSx"].ToString();

                        // A CallalorSx of "1" makes the choices checkboxes. Any other value, empty
                        // included, makes them radio buttons.
                        if (_CallalorZjlbSx == "1")
                        {
                            DcboxName = "checkbox";
                        }
                        else
                        {
                            DcboxName = "radio";
                        }
                        _ZjLrCount = 0;

                        // Each item gets its own copy of TextZj. [voteitemid1] is 1-based and
                        // [voteitemid0] is 0-based, so the third item gets 3 and 2.
                        _VoteTpltReplace = TextZj.Replace("[voteitemid1]", (Vote_SetTblNo + 1).ToString()).Replace("[voteitemid0]", Vote_SetTblNo.ToString()).Replace("[voteitemname]", _CallalorZjlbTm);

                        _DisplayClumReplaceNo = "";
                        // Choices are filtered by both the article and the item id, so every item
                        // lists only its own choices.
                        _SqlCmd = "select CallalorId,CallalorBt,CallalorSj from " + AllVar.SjkQz() + "CallalorZjLr where CallalorWz=" + _CallalorWz + " and CallalorZj=" + _CallalorZjlbId;
                        using (DataTable dtVoteInfo = AldaRaData.GetDataTable(_SqlCmd))
                        {
                            foreach (DataRow draVPTpl in dtVoteInfo.Rows)
                            {
                                _CallalorZjLrValue = draVPTpl["CallalorId"].ToString();    //显示(投票/评分):使用变量
                                _CallalorZjLrChoice = draVPTpl["CallalorBt"].ToString();   //显示(投票/评分)：文本

                                // All choices of an item share the input name "BeltedorTp" plus
                                // the item id, so radio choices within one item exclude each
                                // other. For item 7 with three choices, every input is named
                                // BeltedorTp7, and [votelistid0] runs 0, 1, 2 while [votelistid1]
                                // runs 1, 2, 3.
                                _DisplayClumReplaceNo = _DisplayClumReplaceNo + TextFzj.Replace("[votelistid1]", (_ZjLrCount + 1).ToString()).Replace("[votelistid0]", _ZjLrCount.ToString()).Replace("[voteliststate]", DcboxName).Replace("[votelistname]", "BeltedorTp" + _CallalorZjlbId).Replace("[votelistvalue]", _CallalorZjLrValue).Replace("[votelistchoice]", _CallalorZjLrChoice);
                                _ZjLrCount++;
                            }
                        }
                        // Swaps the whole content block inside the item copy for the joined
                        // choices. When the template has no content block, _MatchKey is empty and
                        // the item copy is kept as it is.
                        if (_MatchKey.Length > 0) _VoteTpltReplace = _VoteTpltReplace.Replace(_MatchKey, _DisplayClumReplaceNo);
                        // Items are joined in row order. An article with no items yields empty
                        // output, and its block is removed from CallalorLr.
                        _DisplayReplace = _DisplayReplace + _VoteTpltReplace;
                        Vote_SetTblNo++;
                    }
                }
                // The output is reset after the replace so that the next block starts empty. The
                // new search runs on the text just rewritten.
                CallalorLr = CallalorLr.Replace(_MatchDisplay, _DisplayReplace);
                _DisplayReplace = "";

                _DisplayMatchVote = Regex.Match(CallalorLr, _DisplayMatchKey);
                _MatchDisplay = _DisplayMatchVote.ToString();
                if (_MatchDisplay.Length > _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length)
                {
                    _MatchDisplay = _MatchDisplay.Substring(0, _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length);
                }
            }
            //投票系统调用-------------结束

            //文章属性调用-------------开始
            _DisplayTextMatchKey = "{/garlevex:display}";
            // Same greedy pattern and trimming as the vote pass. It runs on the text after all
            // vote blocks have been expanded.
            _DisplayMatchKey = "{garlevex:display" + @"[\D|\d]+" + _DisplayTextMatchKey;
            Match _DisplayMatch = Regex.Match(CallalorLr, _DisplayMatchKey);
            _MatchDisplay = _DisplayMatch.ToString();
            _DisplayReplace = "";
            if (_MatchDisplay.Length > _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length)
            {
                _MatchDisplay = _MatchDisplay.Substring(0, _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length);
            }
            while (_DisplayMatch.Success && _OldMacth.IndexOf(_MatchDisplay) == -1)
            {
                // _MatchSlabel is the opening tag up to its first }. Attributes are read only from
                // this part.
                _MatchSlabel = _MatchDisplay.Substring(0, _MatchDisplay.IndexOf("}") + 1);

                // Each attribute value is the text after "name=" up to the first space, with any }
                // removed. In {garlevex:display column=dyj content=5}, column gives "dyj" and
                // content gives "5". A missing attribute gives an empty string. The words dyj, dej
                // and dsj stand for the current values of the matching ids.
                _CallalorWzscmlcolumn = Regex.Match(_MatchSlabel, @"column=[\s\S]*.").ToString().Split(' ')[0].Replace("column=", "").Replace("}", "").Trim();
                if (_CallalorWzscmlcolumn == "dyj")
                {
                    _CallalorWzscmlcolumn = _CallalorDyj;
                }

                _CallalorWzscmlbigclass = Regex.Match(_MatchSlabel, @"bigclass=[\s\S]*.").ToString().Split(' ')[0].Replace("bigclass=", "").Replace("}", "").Trim();
                if (_CallalorWzscmlbigclass == "dej")
                {
                    _CallalorWzscmlbigclass = _CallalorDej;
                }

                _CallalorWzscmlsmallclass = Regex.Match(_MatchSlabel, @"smallclass=[\s\S]*.").ToString().Split(' ')[0].Replace("smallclass=", "").Replace("}", "").Trim();
                if (_CallalorWzscmlsmallclass == "dsj")
                {
                    _CallalorWzscmlsmallclass = _CallalorDsj;
                }

                _CallalorWzscmlcontent = Regex.Match(_MatchSlabel, @"content=[\s\S]*.").ToString().Split(' ')[0].Replace("content=", "").Replace("}", "").Trim();


                // The article is chosen in this order: an explicit content id; then the first
                // article of the small class; then the first article with no small class under the
                // big class; then the first article with neither under the column. All lookups use
                // the current language code. If none of these is positive, _CallalorDid keeps its
                // value, which is the request's Did on the first block and the previous block's
                // article after that.
                if (AldaRaFun.AldaRaGetNum(_CallalorWzscmlcontent) > 0)
                {
                    _CallalorDid = AldaRaFun.AldaRaGetNum(_CallalorWzscmlcontent).ToString();
                }
                else if (AldaRaFun.AldaRaGetNum(_CallalorWzscmlsmallclass) > 0)
                {
                    _SqlCmd = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=" + AldaRaFun.AldaRaGetNum(_CallalorWzscmlsmallclass) + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    _CallalorDid = AldaRaData.GetFieldValue(_SqlCmd, "CallalorId");
                }
                else if (AldaRaFun.AldaRaGetNum(_CallalorWzscmlbigclass) > 0)
                {
                    _SqlCmd = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=0 and CallalorDlb=" + AldaRaFun.AldaRaGetNum(_CallalorWzscmlbigclass) + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    _CallalorDid = AldaRaData.GetFieldValue(_SqlCmd, "CallalorId");
                }
                else if (AldaRaFun.AldaRaGetNum(_CallalorWzscmlcolumn) > 0)
                {
                    _SqlCmd = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=0 and CallalorDlb=0 and CallalorLmh=" + AldaRaFun.AldaRaGetNum(_CallalorWzscmlcolumn) + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    _CallalorDid = AldaRaData.GetFieldValue(_SqlCmd, "CallalorId");
                }
                // When no article is chosen, CallalorMs of the middle column is read, or of the
                // top column when Dej is "0". An article is looked up from the current Dsj, Dej or
                // Dyj only when that mode is "page" or "form". Otherwise _CallalorDid stays empty
                // or "0", and the block is replaced by empty output.
                if ((_CallalorDid == "0") || (string.IsNullOrEmpty(_CallalorDid)))
                {
                    if (_CallalorDej != "0")
                    {
                        _SqlCmd = "select CallalorMs From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + _CallalorDej + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    }
                    else
                    {
                        _SqlCmd = "select CallalorMs From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + _CallalorDyj + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    }
                    string dlanmu = AldaRaData.GetFieldValue(_SqlCmd, "CallalorMs");
                    if (dlanmu == "page" || dlanmu == "form")
                    {
                        if (AldaRaFun.AldaRaGetNum(_CallalorDsj) > 0)
                        {
                            _SqlCmd = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + _CallalorDsj;
                            // Each fallback result goes through AldaRaGetNum before it is turned
                            // back into a string and tested below.
                            _CallalorDid = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(_SqlCmd, "CallalorId")).ToString();
                        }
                        else if (AldaRaFun.AldaRaGetNum(_CallalorDej) > 0)
                        {
                            _SqlCmd = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=" + _CallalorDsj + " And CallalorDlb=" + _CallalorDej;
                            _CallalorDid = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(_SqlCmd, "CallalorId")).ToString();
                        }
                        else
                        {
                            _SqlCmd = "select CallalorId From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorLb=0 And CallalorDlb=0 and CallalorLmh=" + _CallalorDyj;
                            _CallalorDid = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(_SqlCmd, "CallalorId")).ToString();
                        }
                    }
                }

                // For a chosen article, its own Lb, Dlb and Lmh replace Dsj, Dej and Dyj. So the
                // names, links and neighbour scope below follow where the article sits, not the
                // request.
                if ((_CallalorDid != "0") && (!string.IsNullOrEmpty(_CallalorDid)))
                {
                    //读取数据组
                    _SqlCmd = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + _CallalorDid;
                    _CallalorDsj = AldaRaData.GetFieldValue(_SqlCmd, "CallalorLb");
                    _SqlCmd = "select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + _CallalorDid;
                    _CallalorDej = AldaRaData.GetFieldValue(_SqlCmd, "CallalorDlb");
                    _SqlCmd = "select CallalorLmh from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + _CallalorDid;
                    _CallalorDyj = AldaRaData.GetFieldValue(_SqlCmd, "CallalorLmh");
                    // The top-level name comes from CallalorWzlm. The link is built with "?Dej="
                    // and the top id. When there is no top level, the link is _DefaultFile.
                    if ((_CallalorDyj != "0") && (!string.IsNullOrEmpty(_CallalorDyj)))
                    {
                        _SqlCmd = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + _CallalorDyj;
                        _CallalorDlbmc = AldaRaData.GetFieldValue(_SqlCmd, "CallalorMc");
                        _CallalorDlburl = AldaRaGetSub.SetUrlValue(_DefaultFile + "?Dej=" + _CallalorDyj, Gh, "");
                    }
                    else
                    {
                        _CallalorDlburl = _DefaultFile;
                    }

                    // Links fall back level by level: the middle link falls back to the top link,
                    // and the small link falls back to the middle link, so every link always has a
                    // value. For an article with Lmh 3, Dlb 0 and Lb 0, the middle and small links
                    // both equal the top link for 3.
                    if ((_CallalorDej != "0") && (!string.IsNullOrEmpty(_CallalorDej)))
                    {
                        _SqlCmd = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + _CallalorDej;
                        _CallalorWzscmc = AldaRaData.GetFieldValue(_SqlCmd, "CallalorMc");
                        _CallalorWzscmlurl = AldaRaGetSub.SetUrlValue(_DefaultFile + "?Dej=" + _CallalorDej, Gh, "");
                    }
                    else
                    {
                        _CallalorWzscmlurl = _CallalorDlburl;
                    }

                    if ((_CallalorDsj != "0"))
                    {
                        // The small-class name is read from CallalorWzLb, while the top and middle
                        // names are read from CallalorWzlm.
                        _SqlCmd = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + _CallalorDsj;   //小栏目的栏目名
                        _CallalorXlbmc = AldaRaData.GetFieldValue(_SqlCmd, "CallalorMc");
                        _DoforXlburl = AldaRaGetSub.SetUrlValue(_DefaultFile + "?Dsj=" + _CallalorDsj, Gh, "");
                    }
                    else
                    {
                        _DoforXlburl = _CallalorWzscmlurl;
                    }


                    _DisplayReplace = "";
                    // The block is recorded in _OldMacth only when an article was found, so only
                    // expanded blocks can end the loop.
                    _MatchDisplay = _MatchDisplay.Substring(0, _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length);
                    _OldMacth = _OldMacth + _MatchDisplay;

                    //获取所设置的动态内容
                    string _Set_SlabelKey = "\\[display:callalor" + @"(\w+)]";
                    MatchCollection m1 = Regex.Matches(_MatchDisplay, _Set_SlabelKey);
                    i = 0;

                    _CallalorFilename = "";

                    while ((i < m1.Count))
                    {
                        Match m1lm = m1[i];
                        _CallalorWzscml = m1lm.Groups[1].Value;

                        if (m1lm.Success == true)
                        {
                            if ((_CallalorFilename == ""))
                            {
                                //绑定显示字段  
                                _CallalorFilename = "callalor" + _CallalorWzscml;
                            }
                            else
                            {
                                _CallalorFilename = _CallalorFilename + ",callalor" + _CallalorWzscml;
                            }
                        }
                        i++;
                    }
                    // From here on, _MatchSlabel is the inner template: the block without its
                    // opening and closing tags. Each filled copy starts from it.
                    _MatchSlabel = _MatchDisplay.Replace(_MatchSlabel, "").Replace(_DisplayTextMatchKey, "");
                    //To integrate other Columns
                    string _CallalorColumnNow = _CallalorColumn;
                    // With no field requested, the leading comma is dropped so that the select
                    // list begins at the id column. The whole extra list, subqueries included, is
                    // lowercased.
                    if ((_CallalorFilename.Trim().Length < 1))
                    {
                        _CallalorColumnNow = _CallalorColumnNow.Remove(0, 1).ToLower();
                    }
                    else
                    {
                        // Removes ",name" for each requested field from the extra list, so a
                        // column written the same way in both lists is not selected twice. Replace
                        // compares case-sensitively.
                        for (yi = 0; yi < _CallalorFilename.Split(',').Length; yi++)
                        {
                            if (_CallalorFilename.Split(',')[yi] != ",")
                            {
                                _CallalorColumnNow = _CallalorColumnNow.Replace("," + _CallalorFilename.Split(',')[yi], "");
                            }
                        }
                    }
                    //获取文章属性
                    _SqlCmd = "select " + _CallalorFilename + _CallalorColumnNow + "  from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + _CallalorDid;

                    dtsourse = AldaRaData.GetDataTable(_SqlCmd);
                    using (dtsourse)
                    {
                        // When no row is found, nothing is appended, and the block is replaced by
                        // empty output.
                        if ((dtsourse.Rows.Count > 0))
                        {
                            _CallalorYh = dtsourse.Rows[0]["CallalorYh"].ToString().Trim();
                            // kjurl is the "get=4" page link with the article's CallalorYh as its
                            // space value, passed through SetUrlValue.
                            string kjurl = AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + _CallalorYh, Gh, "");
                            //稿件id
                            _CallalorSjid = dtsourse.Rows[0]["CallalorId"].ToString().Trim();
                            _CallalorTp = dtsourse.Rows[0]["CallalorTp"].ToString().Trim();
                            _CallalorXzdz = dtsourse.Rows[0]["CallalorXzdz"].ToString().Trim();
                            _CallalorSp = dtsourse.Rows[0]["CallalorSp"].ToString().Trim();
                            _CallalorHtml = dtsourse.Rows[0]["CallalorHtml"].ToString().Trim();
                            _CallalorZkCount = dtsourse.Rows[0]["ZkCount"].ToString().Trim();
                            _CallalorZkSum = dtsourse.Rows[0]["ZkSum"].ToString().Trim();

                            //发布日期
                            _CallalorSj = Convert.ToDateTime(dtsourse.Rows[0]["CallalorSj"].ToString()).ToString("yyyy-MM-dd");
                            _CallalorSjYear = Convert.ToDateTime(_CallalorSj).ToString("yyyy");
                            _CallalorSjMonth = Convert.ToDateTime(_CallalorSj).ToString("MM");
                            _CallalorSjDay = Convert.ToDateTime(_CallalorSj).ToString("dd");

                            // _Donforimg, and _Donforsp below, keep the raw stored paths for the
                            // video and image sections. Meanwhile _CallalorTp becomes an img tag
                            // and _CallalorSp gets a prefix.
                            _Donforimg = _CallalorTp.Trim();
                            // Values shorter than 3 characters count as empty. "ab" gives "",
                            // while "a.jpg" gives an img tag whose src is CallalorSsMl followed by
                            // the path. _CallalorXzdz and _CallalorSp follow the same rule but
                            // only get the prefix.
                            if (string.IsNullOrEmpty(_CallalorTp))
                            {
                                _CallalorTp = "";
                            }
                            else if ((_CallalorTp.Length < 3))
                            {
                                _CallalorTp = "";
                            }
                            else
                            {
                                _CallalorTp = "<img src=\"" + Gh.GhCallalorBeltedor.CallalorSsMl + _CallalorTp + "\" />";
                            }

                            if (string.IsNullOrEmpty(_CallalorXzdz))
                            {
                                _CallalorXzdz = "";
                            }
                            else if ((_CallalorXzdz.Length < 3))
                            {
                                _CallalorXzdz = "";
                            }
                            else
                            {
                                _CallalorXzdz = Gh.GhCallalorBeltedor.CallalorSsMl + _CallalorXzdz;
                            }

                            _Donforsp = _CallalorSp.Trim();
                            if (string.IsNullOrEmpty(_CallalorSp))
                            {
                                _CallalorSp = "";
                            }
                            else if ((_CallalorSp.Length < 3))
                            {
                                _CallalorSp = "";
                            }
                            else
                            {
                                _CallalorSp = Gh.GhCallalorBeltedor.CallalorSsMl + _CallalorSp;
                            }

                            // _CallalorWzscurl is the article's own page link. CroxCountUrl is the
                            // hdhcount.aspx address with the article id, used for
                            // [display:iframeurl].
                            _CallalorWzscurl = _DefaultFile + "?Did=" + _CallalorSjid;

                            string CroxCountUrl = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?wzid=" + _CallalorSjid;

                            // The outuplm placeholders use the deepest level present: small class,
                            // then middle, then top. With Lb 0 and Dlb 4, they get id 4 and the
                            // middle-column name.
                            if (AldaRaFun.AldaRaGetNum(_CallalorDsj) > 0)
                            {
                                _CallalorWzscmlid = _CallalorDsj;
                                _CallalorWzscmlmc = _CallalorXlbmc;
                                _CallalorWzscmllj = AldaRaGetSub.SetUrlValue(_DoforXlburl, Gh, "");
                            }
                            else if (AldaRaFun.AldaRaGetNum(_CallalorDej) > 0)
                            {
                                _CallalorWzscmlid = _CallalorDej;
                                _CallalorWzscmlmc = _CallalorWzscmc;
                                _CallalorWzscmllj = AldaRaGetSub.SetUrlValue(_CallalorWzscmlurl, Gh, "");
                            }
                            else
                            {
                                _CallalorWzscmlid = _CallalorDyj;
                                _CallalorWzscmlmc = _CallalorDlbmc;
                                _CallalorWzscmllj = AldaRaGetSub.SetUrlValue(_CallalorWzscmlurl, Gh, "");
                            }
                            // All replacements work on _MatchKey, a copy of the inner template, so
                            // _MatchSlabel stays unchanged. Fixed placeholders are filled first,
                            // and field placeholders are filled after them.
                            _MatchKey = _MatchSlabel.Replace("[display:iframeurl]", CroxCountUrl);
                            _MatchKey = _MatchKey.Replace("[display:outwzid]", _CallalorSjid);
                            _MatchKey = _MatchKey.Replace("[display:outsjyyr]", _CallalorSj);
                            _MatchKey = _MatchKey.Replace("[display:outsjyear]", _CallalorSjYear);
                            _MatchKey = _MatchKey.Replace("[display:outsjmonth]", _CallalorSjMonth);
                            _MatchKey = _MatchKey.Replace("[display:outsjday]", _CallalorSjDay);
                            _MatchKey = _MatchKey.Replace("[display:outphoto]", _CallalorTp);

                            _MatchKey = _MatchKey.Replace("[display:outxlbmc]", _CallalorXlbmc);
                            _MatchKey = _MatchKey.Replace("[display:outxlburl]", AldaRaGetSub.SetUrlValue(_DoforXlburl, Gh, ""));

                            _MatchKey = _MatchKey.Replace("[display:outdlbmc]", _CallalorWzscmc);
                            _MatchKey = _MatchKey.Replace("[display:outzkcount]", _CallalorZkCount);
                            _MatchKey = _MatchKey.Replace("[display:outzksum]", _CallalorZkSum);

                            _MatchKey = _MatchKey.Replace("[display:outdlburl]", AldaRaGetSub.SetUrlValue(_CallalorWzscmlurl, Gh, ""));
                            _MatchKey = _MatchKey.Replace("[display:outlink]", AldaRaGetSub.SetUrlValue(_CallalorWzscurl, Gh, ""));
                            _MatchKey = _MatchKey.Replace("[display:outtopmc]", _CallalorDlbmc);
                            _MatchKey = _MatchKey.Replace("[display:outtopurl]", _CallalorDlburl);
                            _MatchKey = _MatchKey.Replace("[display:outkjlb]", kjurl);

                            // The three counter placeholders each insert a script tag that loads
                            // hdhcount.aspx with a different Lx value and the article id.
                            _MatchKey = _MatchKey.Replace("[display:outculsum]", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=w&Wzid=" + _CallalorSjid + "\"></script>");
                            _MatchKey = _MatchKey.Replace("[display:outculxs]", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=xs&Wzid=" + _CallalorSjid + "\"></script>");
                            _MatchKey = _MatchKey.Replace("[display:outculck]", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=ck&Wzid=" + _CallalorSjid + "\"></script>");
                            // The cart and buy links go through KeepUrlValue with CallalorDo set
                            // to gwcok or buyok and the article id.
                            _MatchKey = _MatchKey.Replace("[display:gwcurl]", AldaRaGetSub.KeepUrlValue("Get=1&CallalorDo=gwcok&Did=" + _CallalorSjid, Gh));
                            _MatchKey = _MatchKey.Replace("[display:buyurl]", AldaRaGetSub.KeepUrlValue("Get=1&CallalorDo=buyok&Did=" + _CallalorSjid, Gh));
                            _MatchKey = _MatchKey.Replace("[display:outdownurl]", _Donforjym + "down.aspx?CallalorDalvobex=down&Did=" + _CallalorDid);

                            //上级栏目的编号、名称和链接
                            _MatchKey = _MatchKey.Replace("[display:outuplmid]", _CallalorWzscmlid);
                            _MatchKey = _MatchKey.Replace("[display:outuplmmc]", _CallalorWzscmlmc);
                            _MatchKey = _MatchKey.Replace("[display:outuplmlj]", _CallalorWzscmllj);

                            // Walks the requested names and the row's leading columns together by
                            // index. A name listed twice fills its placeholder on the first pass.
                            for (i = 0; i < _CallalorFilename.Split(',').Length; i++)
                            {
                                string xForQuery = dtsourse.Rows[0][i].ToString().Trim();
                                // For callalorlr, the body goes through DoConentAddLink first. The
                                // same processed value then feeds both the plain-text placeholder
                                // [displaytext:donforlr] and [display:callalorlr] below.
                                if (_CallalorFilename.Split(',')[i].ToLower() == "callalorlr")
                                {
                                    xForQuery = BeltedorDataProcess.DoConentAddLink(xForQuery, Gh);
                                    string tempContent = AldaRaFun.AldaRaGetHTMLToText(xForQuery);
                                    tempContent = tempContent.Replace("&nbsp;", "");
                                    _MatchKey = _MatchKey.Replace("[displaytext:donforlr]", tempContent);
                                }
                                if ("[display:" + _CallalorFilename.Split(',')[i] + "]" == "[display:callalortp]")
                                {
                                    _MatchKey = _MatchKey.Replace("[display:" + _CallalorFilename.Split(',')[i] + "]", Gh.GhCallalorBeltedor.CallalorSsMl + xForQuery);
                                }
                                else if ("[display:" + _CallalorFilename.Split(',')[i] + "]" == "[display:callalorlr]")//文章主定义
                                {
                                    // CallalorHtml decides how the body is rendered. With 1 it is
                                    // inserted as stored. With 2 it is HTML-decoded and line
                                    // breaks become <br>. Any other value only decodes it. "\b\n"
                                    // is replaced before "\n" and "\b", so "a\b\nb" becomes
                                    // "a<br>b" with one break, not two.
                                    if (AldaRaFun.AldaRaGetNum(_CallalorHtml) == 1)
                                    {
                                        _DisplayReplaceText = xForQuery;
                                    }
                                    else if (AldaRaFun.AldaRaGetNum(_CallalorHtml) == 2)
                                    {
                                        // HtmlDecode here goes through HttpContext.Current, so
                                        // this branch needs a current HTTP request.
                                        _DisplayReplaceText = HttpContext.Current.Server.HtmlDecode(xForQuery);
                                        _DisplayReplaceText = _DisplayReplaceText.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                                    }
                                    else
                                    {
                                        _DisplayReplaceText = HttpContext.Current.Server.HtmlDecode(xForQuery);
                                    }

                                    _MatchKey = _MatchKey.Replace("[display:" + _CallalorFilename.Split(',')[i] + "]", _DisplayReplaceText);
                                }
                                else if ("[display:" + _CallalorFilename.Split(',')[i] + "]" == "[display:callalorhjxx]")//文章主定义
                                {
                                    // callalorhjxx gets the same line-break conversion as mode 2,
                                    // but without decoding.
                                    _DisplayReplaceText = xForQuery;
                                    _DisplayReplaceText = _DisplayReplaceText.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                                    _MatchKey = _MatchKey.Replace("[display:" + _CallalorFilename.Split(',')[i] + "]", _DisplayReplaceText);
                                }
                                else
                                {
                                    _MatchKey = _MatchKey.Replace("[display:" + _CallalorFilename.Split(',')[i] + "]", xForQuery);
                                }

                            }
                            // Clears the plain-text placeholder when callalorlr was not among the
                            // requested fields.
                            _MatchKey = _MatchKey.Replace("[displaytext:donforlr]", "");


                            //获取上一篇和下一篇
                            _SqlCmd = "Select CallalorSj From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + _CallalorDid;
                            string DDate = AldaRaData.GetFieldValue(_SqlCmd, "CallalorSj");

                            // _SqlS picks id and title, and _SqlV counts. Both are limited to the
                            // article's Dlb and, when Dsj is not "0", to its Lb as well. A
                            // fragment from HdhGetPageTopRecord goes after the select, and another
                            // goes after the ordering.
                            _SqlS = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(1, 1, BeltedorDataType.Int, 1) + " CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + _CallalorDej;
                            _SqlV = "select count(1) From " + AllVar.SjkQz() + "CallalorWzlr Where CallalorDlb=" + _CallalorDej;
                            if (_CallalorDsj != "0")
                            {
                                _SqlS = _SqlS + " And CallalorLb=" + _CallalorDsj;
                                _SqlV = _SqlV + " And CallalorLb=" + _CallalorDsj;
                            }

                            //上一篇
                            if (AldaRaData.CountCmd(_SqlV + " And CallalorYn='y' And CallalorId > " + _CallalorDid) > 0)
                            {

                                _CallalorPrevId = _DefaultFile + "?DId=" + AldaRaData.GetFieldValue(_SqlS + " And CallalorYn='y' And CallalorId > " + _CallalorDid + " Order By CallalorId Asc" + HdhSqlAcsFun.HdhGetPageTopRecord(1, 1, BeltedorDataType.Text, 1), "CallalorId");
                                _CallalorPrevId = AldaRaGetSub.SetUrlValue(_CallalorPrevId, Gh, "");
                                _CallalorPrevMc = _CallalorPrevMc + AldaRaData.GetFieldValue(_SqlS + " And CallalorYn='y' And CallalorId > " + _CallalorDid + " Order By CallalorId Asc" + HdhSqlAcsFun.HdhGetPageTopRecord(1, 1, BeltedorDataType.Text, 1), "CallalorMc");

                            }
                            else
                            {
                                // With no neighbour, the title is a fixed text and the link is
                                // empty.
                                _CallalorPrevMc = "没有了";
                                _CallalorPrevId = "";
                            }

                            //下一篇
                            if (AldaRaData.CountCmd(_SqlV + " And CallalorYn='y' And CallalorId < " + _CallalorDid) > 0)
                            {
                                _CallalorNextId = _DefaultFile + "?DId=" + AldaRaData.GetFieldValue(_SqlS + " And CallalorYn='y' And CallalorId < " + _CallalorDid + " Order By CallalorId Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(1, 1, BeltedorDataType.Text, 1), "CallalorId");
                                _CallalorNextId = AldaRaGetSub.SetUrlValue(_CallalorNextId, Gh, "");
                                _CallalorNextMc = _CallalorNextMc + AldaRaData.GetFieldValue(_SqlS + " And CallalorYn='y' And CallalorId < " + _CallalorDid + " Order By CallalorId Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(1, 1, BeltedorDataType.Text, 1), "CallalorMc");

                            }
                            else
                            {
                                _CallalorNextMc = "没有了";
                                _CallalorNextId = "";
                            }
                            _MatchKey = _MatchKey.Replace("[display:prevlink]", _CallalorPrevId);
                            _MatchKey = _MatchKey.Replace("[display:prevtitle]", _CallalorPrevMc);
                            _MatchKey = _MatchKey.Replace("[display:nextlink]", _CallalorNextId);
                            _MatchKey = _MatchKey.Replace("[display:nexttitle]", _CallalorNextMc);

                            string vimgPanKey, vimgPanText;
                            string vimgPanKeyBef, vimgPanKeyAft;
                            string vimgPanMatchKey;     //匹配视频属性的替换值

                            //视频
                            vimgPanKeyBef = "{display:playvideo}";
                            vimgPanKeyAft = "{/display:playvideo}";
                            vimgPanKey = "";
                            vimgPanText = "";
                            // Handles every playvideo block in turn. Each pass cuts from the first
                            // opening marker to the end of the first closing marker, fills or
                            // removes that span, and searches again. Since every pass removes the
                            // opening marker it found, the loop ends. A closing marker must follow
                            // the opening one; otherwise the computed length is negative and
                            // Substring throws.
                            while ((true))
                            {
                                if ((_MatchKey.IndexOf(vimgPanKeyBef) > -1))
                                {
                                    vimgPanKey = _MatchKey.Substring(_MatchKey.IndexOf(vimgPanKeyBef), _MatchKey.IndexOf(vimgPanKeyAft) + vimgPanKeyAft.Length - _MatchKey.IndexOf(vimgPanKeyBef));
                                    vimgPanText = vimgPanKey.Replace(vimgPanKeyBef, "").Replace(vimgPanKeyAft, "");
                                    if (_Donforsp.Trim().Length > 10)
                                    {
                                        if (_Donforsp.Substring(0, 7) != "http://" && _Donforsp.Substring(0, 8) != "https://")
                                        {
                                            _Donforsp = Gh.GhCallalorBeltedor.CallalorSsMl + _Donforsp.Replace("../", "");
                                        }
                                        vimgPanMatchKey = vimgPanText.Replace("[displayvideo:videourl]", _Donforsp);
                                        _MatchKey = _MatchKey.Replace(vimgPanKey, vimgPanMatchKey);
                                    }
                                    else
                                    {
                                        _MatchKey = _MatchKey.Replace(vimgPanKey, "");
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            //头图调用
                            vimgPanKeyBef = "{display:images}";
                            vimgPanKeyAft = "{/display:images}";
                            vimgPanKey = "";
                            vimgPanText = "";
                            while ((true))
                            {
                                if ((_MatchKey.IndexOf(vimgPanKeyBef) > -1))
                                {
                                    vimgPanKey = _MatchKey.Substring(_MatchKey.IndexOf(vimgPanKeyBef), _MatchKey.IndexOf(vimgPanKeyAft) + vimgPanKeyAft.Length - _MatchKey.IndexOf(vimgPanKeyBef));
                                    vimgPanText = vimgPanKey.Replace(vimgPanKeyBef, "").Replace(vimgPanKeyAft, "");
                                    if (_Donforimg.Trim().Length > 10)
                                    {
                                        if (_Donforimg.Substring(0, 7) != "http://")
                                        {
                                            _Donforimg = Gh.GhCallalorBeltedor.CallalorSsMl + _Donforimg;
                                        }
                                        vimgPanMatchKey = vimgPanText.Replace("[displayimages:imagesurl]", _Donforimg);
                                        _MatchKey = _MatchKey.Replace(vimgPanKey, vimgPanMatchKey);
                                    }
                                    else
                                    {
                                        _MatchKey = _MatchKey.Replace(vimgPanKey, "");
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            //版本下载
                            vimgPanKeyBef = "{display:downsoft}";
                            vimgPanKeyAft = "{/display:downsoft}";
                            vimgPanKey = "";
                            vimgPanText = "";
                            while ((true))
                            {
                                if ((_MatchKey.IndexOf(vimgPanKeyBef) > -1))
                                {
                                    vimgPanKey = _MatchKey.Substring(_MatchKey.IndexOf(vimgPanKeyBef), _MatchKey.IndexOf(vimgPanKeyAft) + vimgPanKeyAft.Length - _MatchKey.IndexOf(vimgPanKeyBef));
                                    vimgPanText = vimgPanKey.Replace(vimgPanKeyBef, "").Replace(vimgPanKeyAft, "");
                                    // [displaydownsoft:softfile] gets the file path, and
                                    // [displaydownsoft:softurl] gets the down.aspx link for the
                                    // article. _CallalorXzdz already carries the CallalorSsMl
                                    // prefix when it had at least 3 characters.
                                    if (_CallalorXzdz.Trim().Length > 10)
                                    {
                                        if (_CallalorXzdz.Substring(0, 7) != "http://" && _CallalorXzdz.Substring(0, 8) != "https://")
                                        {
                                            _CallalorXzdz = Gh.GhCallalorBeltedor.CallalorSsMl + _CallalorXzdz.Replace("../", "");
                                        }
                                        vimgPanMatchKey = vimgPanText.Replace("[displaydownsoft:softfile]", _CallalorXzdz);
                                        vimgPanMatchKey = vimgPanMatchKey.Replace("[displaydownsoft:softurl]", _Donforjym + "down.aspx?CallalorDalvobex=down&Did=" + _CallalorDid);
                                        _MatchKey = _MatchKey.Replace(vimgPanKey, vimgPanMatchKey);
                                    }
                                    else
                                    {
                                        _MatchKey = _MatchKey.Replace(vimgPanKey, "");
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // Only a found row adds output. Otherwise _DisplayReplace stays empty.
                            _DisplayReplace = _DisplayReplace + _MatchKey;
                        }
                        dtsourse.Clear();
                        dtsourse.Dispose();
                    }

                }
                // With the site-html flag set, the UpWj_Djml marker becomes the CallalorSsMl root;
                // otherwise it becomes AllVar.DVarNoThing. This also runs on empty output.
                if (Gh._boolDonforsitehtml == true)
                {
                    _DisplayReplace = _DisplayReplace.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);
                }
                else
                {
                    _DisplayReplace = _DisplayReplace.Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                }
                // Replaces every identical copy of the block, resets the output, and searches the
                // rewritten text. The loop ends when no block is left or when the next block is
                // already recorded in _OldMacth.
                CallalorLr = CallalorLr.Replace(_MatchDisplay, _DisplayReplace);
                _DisplayReplace = "";
                _DisplayMatch = Regex.Match(CallalorLr, _DisplayMatchKey);
                _MatchDisplay = _DisplayMatch.ToString();
                if (_MatchDisplay.Length > _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length)
                {
                    _MatchDisplay = _MatchDisplay.Substring(0, _MatchDisplay.IndexOf(_DisplayTextMatchKey) + _DisplayTextMatchKey.Length);
                }
            }
            //文章属性调用-------------结束
            return CallalorLr;
        }
    }
}
