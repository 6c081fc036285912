/*
 * Expands every {garlevex:pageno ...}...{/garlevex:pageno} block in template text CallalorLr into
 * a rendered pager and returns the rewritten text. For each block it reads attributes and flags
 * from the opening tag and builds a WHERE clause over CallalorWzLr, or over CallalorWzPl when the
 * tag contains "comment". It counts the matching rows with AldaRaData.CountCmd, derives the page
 * count, and builds first, front, next and last links that carry the page in a DYm query value. It
 * then fills the [page:...] placeholders and repeats each {pagenum:N}...{/pagenum} item once per
 * page in a window around the current page. The block is replaced in the template, and the
 * template is scanned again from the start until no block is left.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using TalraRa;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using FennoNor;
using AldaRaSub;
using TalraRa.PrivaNix;
using System.Data;
using TalraRa.BeltedorEnum;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /****************************
        * 函数名：GarleVexPageNoOne
        * 功  能： BeltedorCms分页标签主处理
        * 输  入： CallalorLr 模板内容 Hegr界面主参数用 Gh 特殊主参数
        * 返  回： 返回转换后的模板内容
        ******************************/
        public string GarleVexPageNoOne(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Request values are turned to strings once. Cid, Bid, Sid and Did feed the column,
            // bigclass, smallclass and comment filters. Pid is the current page number: it is
            // substituted for [page:pagenow] and compared with each emitted page number.
            string Cid = Hegr.Dyj.ToString();
            string Bid = Hegr.Dej.ToString();
            string Sid = Hegr.Dsj.ToString();
            string Did = Hegr.Did.ToString();
            string Pid = Hegr.Dym.ToString();
            string ClassYid = Hegr.Dzj.ToString();
            string LrId = Hegr.Dlr.ToString();
            string WzId = Hegr.Dzl.ToString();
            string WqId = Hegr.Dzt.ToString();
            string Gjc = Hegr.CallalorGjc.ToString();
            string Space = Hegr.Space;
            string SqlCmd;
            // Text placed on both sides of the search keyword in the LIKE pattern built for
            // "search" blocks.
            string CallalorSjkTpf = HdhSqlAcsFun.FunGetSjkTpf();
            string strSearchCid = "";
            string strSearchBid = "";
            string strSearchSid = "";
            string strLabelLid;
            string strStringOne = "";
            string strStringTwo = "";
            // Per-block flags are kept as "0"/"1" strings. strSmoo marks a search block and
            // strContentCid marks a comment block; both are reset at the top of each loop pass.
            string strSmoo = "0";

            string strContentCid = "0";
            string strFistUrl = "";
            string strNextUrl = "";
            string strFrontUrl = "";
            string strLastUrl = "";
            string strFunUrl;
            string strsByLug;
            string strNumsValueStr = "";
            string strPageNoNum = "";
            string strPageNowNum = "";
            string strPageNum = "";
            string strModulCids = "";
            // Set to "1" for every block, because every opening tag contains "pageno". This routes
            // all rendering through the paging branch.
            string strFirstCid = "0";
            string strColumnValue = "";
            // Row cap taken from records=. "0" means no cap, and the value is not reset between
            // blocks.
            string str9ObjectBid = "0";
            string strCId = "";
            string strIdField = "CallalorId";
            string strSortOne = "";
            string strSortTwo = "";
            string strSortestTwo = "";
            string strStringThird = "";
            string strNstr = "";
            string strUrlData2 = "";
            string intid;
            int i = 0;
            // Base page for all generated links. Query values such as DYj, Dej, Dsj, Did, Get and
            // Space are appended to it.
            string strDefaultFile = BeltedorGetFun.GetDefaultFile();
            // Search keyword. It starts from the request's CallalorGjc value and may be filled in
            // later for search blocks when it is empty.
            strCId = Gjc;
            string nid1 = "";
            string idNo;
            string strsHeo = "";
            // Closing label. Its length is used to cut each match down to exactly one block.
            strLabelLid = "{/garlevex:pageno}";
            // [\D|\d]+ matches any character, newlines included, and is greedy. With several
            // blocks in the template, a match runs from the first opening tag to the last closing
            // label.
            string strPnoOnes = "{garlevex:pageno[\\D|\\d]+" + strLabelLid;
            Match Egx = Regex.Match(CallalorLr, strPnoOnes);
            string StrPno = Egx.ToString();
            // Trims the greedy match at the first closing label so that only the first block is
            // handled. When nothing matched, StrPno is empty and IndexOf returns -1, so the test
            // is 0 > 17 and nothing is cut.
            if (StrPno.Length > StrPno.IndexOf(strLabelLid) + strLabelLid.Length)
            {
                StrPno = StrPno.Substring(0, StrPno.IndexOf(strLabelLid) + strLabelLid.Length);
            }
            // Stops when no block is found, or when the block found has the same text as one
            // already handled. nid1 collects handled block texts, so a replacement that still
            // contains its own block cannot make the loop repeat forever.
            while (Egx.Success && nid1.IndexOf(StrPno) == -1)
            {
                StrPno = StrPno.Substring(0, StrPno.IndexOf(strLabelLid) + strLabelLid.Length);
                nid1 = nid1 + StrPno;
                strSmoo = "0";
                strNstr = Regex.Match(StrPno, "=(\\w+)}").ToString();
                // Opening tag only, up to its first '}'. The flag words below are looked up here,
                // so words that appear inside the block body do not switch modes.
                strsByLug = StrPno.Substring(0, StrPno.IndexOf("}") + 1);
                strContentCid = "0";
                // IndexOf > 0 works as a plain "contains" test here, because position 0 always
                // holds '{'.
                if (strsByLug.IndexOf("comment") > 0)
                {
                    strContentCid = "1";
                }
                if (strsByLug.IndexOf("search") > 0)
                {
                    strSmoo = "1";
                    // A search block with no keyword from the request parameters takes it from
                    // AldaRaFun.AldaRaRequest under the name CallalorGjc.
                    if (string.IsNullOrEmpty(strCId))
                    {
                        strCId = AldaRaFun.AldaRaRequest("CallalorGjc", 0);
                    }
                }
                // Holds for every block, since the tag begins "{garlevex:pageno". A missing or
                // zero page number therefore always becomes page 1 before any link arithmetic.
                if (strsByLug.IndexOf("pageno") > 0)
                {
                    strFirstCid = "1";
                    if (Pid == "0" || string.IsNullOrEmpty(Pid))
                    {
                        Pid = "1";
                    }
                }
                // Reads num=, the number of rows per page. For "num=20 " the text becomes "20"
                // after "num=" and "sort" are stripped and the value is trimmed, then it goes
                // through AldaRaGetNum.
                strNumsValueStr = AldaRaFun.AldaRaGetNum(Regex
                    .Match(StrPno, "num=(\\w+)\\W+").ToString()
                    .Replace("num=", "").Replace("sort", "").Trim()).ToString();
                // A result of "0" (num= absent or not a number) falls back to 10 rows per page.
                // This also keeps the later page-count division from dividing by zero.
                if (strNumsValueStr == "0")
                {
                    strNumsValueStr = "10";
                }

                // Comment blocks use the current bigclass and smallclass ids and only require
                // CallalorYn to be non-empty for the current language.
                if (strContentCid == "1")
                {
                    strSearchBid = Bid;
                    strSearchSid = Sid;
                    strModulCids = " Where CallalorYn<>'' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                }
                else
                {
                    // Article blocks require CallalorYn='y', a positive CallalorLmh and the
                    // current language, and every further condition is appended with " And ...".
                    strModulCids = " Where CallalorYn='y' And CallalorLmh > 0 and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    // photonews and videonews keep only rows whose CallalorTp or CallalorSp is
                    // neither empty nor 'n'.
                    if (strsByLug.IndexOf("photonews") > 0)
                    {
                        strModulCids = strModulCids + " And CallalorTp<>'' And CallalorTp<>'n' ";
                    }
                    if (strsByLug.IndexOf("videonews") > 0)
                    {
                        strModulCids = strModulCids + " And CallalorSp<>'' And CallalorSp<>'n' ";
                    }
                    // Search blocks skip the default CallalorDlb=0 and CallalorLb=0 filters below,
                    // so a search covers every class when no class is named.
                    bool boolCidsNo = false;
                    if (strsByLug.IndexOf("search") >= 0)
                    {
                        boolCidsNo = true;
                    }
                    // The value must be followed by a space to match. The word dej is replaced by
                    // the current Bid, and then the value becomes a number: bigclass=5 adds " And
                    // CallalorDlb=5", while 0 or a non-number adds CallalorDlb>=0.
                    if (StrPno.IndexOf("bigclass=") > 1)
                    {
                        strSearchBid = Regex.Match(StrPno, "bigclass=\\w+ ").ToString().Replace("bigclass=", "").Trim();
                        if (strSearchBid == "dej")
                        {
                            strSearchBid = Bid;
                        }
                        strSearchBid = AldaRaFun.AldaRaGetNum(strSearchBid).ToString();
                        if (strSearchBid != "0" && !string.IsNullOrEmpty(strSearchBid))
                        {
                            strModulCids = strModulCids + " And CallalorDlb=" + strSearchBid;
                        }
                        else
                        {
                            strModulCids = strModulCids + " And CallalorDlb>=0";
                        }
                    }
                    else
                    {
                        // Without bigclass=, non-search blocks are limited to rows with
                        // CallalorDlb=0.
                        strSearchBid = "0";
                        if (!boolCidsNo)
                        {
                            strModulCids = strModulCids + " And CallalorDlb=0";
                        }
                    }
                    // Same handling as bigclass, with dsj standing for the current Sid and the
                    // filter on CallalorLb. A zero value adds no filter, only a space.
                    if (StrPno.IndexOf("smallclass=") > 1)
                    {
                        strSearchSid = Regex.Match(StrPno, "smallclass=\\w+ ").ToString().Replace("smallclass=", "").Trim();
                        if (strSearchSid == "dsj")
                        {
                            strSearchSid = Sid;
                        }
                        strSearchSid = AldaRaFun.AldaRaGetNum(strSearchSid).ToString();
                        if (strSearchSid != "0" && !string.IsNullOrEmpty(strSearchSid))
                        {
                            strModulCids = strModulCids + " And CallalorLb=" + strSearchSid;
                        }
                        else
                        {
                            strModulCids = strModulCids + " ";
                        }
                    }
                    else
                    {
                        // strSearchSid is not reset per block. Here it keeps whatever value it
                        // already holds, which is empty on the first block, passed through
                        // AldaRaGetNum.
                        strSearchSid = AldaRaFun.AldaRaGetNum(strSearchSid).ToString();
                        if (!boolCidsNo)
                        {
                            strModulCids = strModulCids + " And CallalorLb=0";
                        }
                    }
                    // Caps the record count shown by the pager. For example, records=100 with 250
                    // matching rows reports 100.
                    if (StrPno.IndexOf("records=") > 1)
                    {
                        str9ObjectBid = Regex.Match(StrPno, "records=\\w+ ").ToString().Replace("records=", "").Trim();
                    }
                    // Sort direction(s), cut at the first space after "sort=". Directions may be
                    // '|'-separated, for example "asc|desc", to pair with several order fields.
                    strSortOne = Regex.Match(StrPno, "sort=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("sort=", "");
                    // Order field(s), up to the first '}' after "order=". For example
                    // "order=callalorsj|callalorid}" gives "callalorsj|callalorid".
                    strSortTwo = Regex.Match(StrPno, "order=[\\s\\S]*.}").ToString().Replace("order=", "").Split('}')[0].Replace("}", "");
                    // column= selects the CallalorLmh value and the DYj link value. The word dyj
                    // stands for the current Cid, and the result is normalised by AldaRaGetNum.
                    strStringOne = Regex.Match(StrPno, "column=\\w+ ").ToString().Replace("column=", "").Trim();
                    if (string.IsNullOrEmpty(strStringOne))
                    {
                        strStringOne = "";
                    }
                    if (strStringOne.ToLower() == "dyj")
                    {
                        strStringOne = Cid;
                    }
                    strStringOne = AldaRaFun.AldaRaGetNum(strStringOne).ToString();
                    // space= filters on CallalorYh and later adds Get=4&Space to the links.
                    // space=0 uses the request's Space value, and single quotes are doubled in the
                    // SQL literal.
                    strStringTwo = Regex.Match(StrPno, "space=\\w+ ").ToString().Replace("space=", "").Trim();
                    if (strStringTwo.Trim().Length > 0)
                    {
                        if (strStringTwo.Trim() == "0")
                        {
                            strStringTwo = Space;
                        }
                        strModulCids = strModulCids + " And CallalorYh='" + strStringTwo.Replace("'", "''") + "' ";
                    }
                }
                // '.' does not cross newlines, so on a multi-line block this is the opening line
                // up to its last '}'. This text is later removed from the output and searched for
                // the donfor flags.
                strUrlData2 = Regex.Match(StrPno, "{garlevex:pageno(.*)}").ToString();
                // When the whole block sits on one line the match covers all of it, so it is cut
                // back to the opening tag alone.
                if (strUrlData2 == StrPno.Trim())
                {
                    strUrlData2 = StrPno.Split('}')[0] + "}";
                }
                // A block is rendered only when it names a column, class, search or space.
                // Otherwise it is replaced by an empty string.
                if (strStringOne != "0" || strSearchBid != "0" || strSearchSid != "0" || strSmoo == "1" || StrPno.IndexOf("space") > 0 || strStringOne.Length > 0)
                {
                    if (strContentCid == "1")
                    {
                        // Comment blocks link with Get=2. Article blocks start from the bare
                        // default file.
                        strFunUrl = strDefaultFile + "?Get=2";
                    }
                    else
                    {
                        strFunUrl = strDefaultFile;
                    }

                    // With a bigclass, the DYj link value is that class's CallalorLb read from
                    // CallalorWzlm. Otherwise it is the column value.
                    if (strSearchBid != "0")
                    {
                        SqlCmd = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorId=" + strSearchBid;
                        strColumnValue = AldaRaData.GetFieldValue(SqlCmd, "CallalorLb");
                    }
                    else
                    {
                        strColumnValue = strStringOne;
                    }
                    if (strStringOne.Length > 0)
                    {
                        // column=0 keeps any positive CallalorLmh and links DYj with the derived
                        // column value, using '&' when the URL already has a query.
                        if (strStringOne == "0")
                        {
                            strModulCids = strModulCids + " and CallalorLmh>0 ";
                            if (strFunUrl.IndexOf("?") > 0)
                            {
                                strFunUrl = strFunUrl + "&DYj=" + strColumnValue;
                            }
                            else
                            {
                                strFunUrl = strFunUrl + "?DYj=" + strColumnValue;
                            }
                        }
                        else
                        {
                            // A specific column, for example column=7, adds "and CallalorLmh= 7"
                            // and links with ?DYj=7.
                            strModulCids = strModulCids + " and CallalorLmh= " + strStringOne;
                            strFunUrl = strFunUrl + "?DYj=" + strStringOne;
                        }
                    }
                    else
                    {
                        strFunUrl = strFunUrl + "?DYj=" + strColumnValue;
                    }
                    // The class link only replaces the URL when the bigclass id exists in
                    // CallalorWzlm. Comment blocks are further tied to article Did.
                    if (strSearchBid != "0" && !string.IsNullOrEmpty(strSearchBid))
                    {
                        SqlCmd = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + strSearchBid;
                        if (AldaRaData.CountCmd(SqlCmd) > 0)
                        {
                            strFunUrl = strDefaultFile + "?Dej=" + strSearchBid;
                            strModulCids = strModulCids + " And CallalorDlb=" + strSearchBid;
                            if (strContentCid == "1")
                            {
                                strModulCids = strModulCids +
                                               (" And CallalorWz=" + Did);
                            }
                        }
                    }
                    // Assigned after the bigclass link, so a valid smallclass link (?Dsj=) takes
                    // priority over a bigclass link (?Dej=), which takes priority over the DYj
                    // link.
                    if (strSearchSid != "0" && !string.IsNullOrEmpty(strSearchSid))
                    {
                        SqlCmd = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + strSearchSid;
                        if (AldaRaData.CountCmd(SqlCmd) > 0)
                        {
                            strFunUrl = strDefaultFile + "?Dsj=" + strSearchSid;
                            strModulCids = strModulCids + " And CallalorLb=" + strSearchSid;
                        }
                    }
                    else
                    {
                        // Comment blocks without a smallclass link back to the article page with
                        // ?Did=.
                        if (strContentCid == "1")
                        {
                            strFunUrl = strDefaultFile + "?Did=" + Did;
                        }
                    }
                    // The space value is URL-encoded because it comes from template or request
                    // text.
                    if (strStringTwo.Trim().Length > 0)
                    {
                        strFunUrl = strFunUrl + "&Get=4&Space=" + HttpUtility.UrlEncode(strStringTwo);
                    }
                    // donforgd, donfortj and donfortt in the opening text add CallalorGd,
                    // CallalorTj or CallalorTt = 'y' filters, and they apply to article blocks
                    // only.
                    if (strContentCid == "0")
                    {
                        if (strUrlData2.IndexOf("donforgd") >= 0)
                        {
                            strModulCids = strModulCids + " And CallalorGd='y'";
                        }
                        if (strUrlData2.IndexOf("donfortj") >= 0)
                        {
                            strModulCids = strModulCids + " And CallalorTj='y'";
                        }
                        if (strUrlData2.IndexOf("donfortt") >= 0)
                        {
                            strModulCids = strModulCids + " And CallalorTt='y'";
                        }
                        if (strUrlData2.IndexOf("search") > 0)
                        {
                            strSmoo = "1";
                            // websafe.OutFeiFa is given the keyword before it is used in the LIKE
                            // filter.
                            websafe.OutFeiFa(strCId, "");
                            if (strCId.Trim().Length > 0)
                            {
                                // Data type "3" joins the name and keyword columns with ||, and
                                // all other types use +. In both, quotes in the keyword are
                                // doubled and '[' becomes "\[".
                                switch (Gh.AldaRaDataType)
                                {
                                    case "3":
                                        {
                                            strModulCids = strModulCids + " And ((CallalorMc||" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorGjc,'')) like '" + CallalorSjkTpf + strCId.Replace("'", "''").Replace("[", "\\[") + CallalorSjkTpf + "')";
                                            break;
                                        }
                                    case "2":
                                        {
                                            strModulCids = strModulCids + " And ((CallalorMc+" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorGjc,'')) like '" + CallalorSjkTpf + strCId.Replace("'", "''").Replace("[", "\\[") + CallalorSjkTpf + "')";
                                            break;
                                        }
                                    default:
                                        {
                                            strModulCids = strModulCids + " And ((CallalorMc+" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorGjc,'')) like '" + CallalorSjkTpf + strCId.Replace("'", "''").Replace("[", "\\[") + CallalorSjkTpf + "')";
                                            break;
                                        }
                                }
                            }
                        }
                        // Several order fields are paired with the sort entry of the same index,
                        // and the last sort entry is reused for the rest. For order=a|b|c and
                        // sort=asc|desc the list is ", a asc, b desc, c desc", each pair joined by
                        // AllVar.DVarSpace.
                        if (strSortTwo.IndexOf('|') > 0)
                        {
                            intid = "";
                            // With no '|' in sort, every field gets the one sort value, or desc
                            // when sort is empty.
                            for (i = 0; i < strSortTwo.Split('|').Length; i++)
                            {
                                intid = intid + ", " + strSortTwo.Split('|')[i];
                                if (strSortOne.IndexOf('|') > 0)
                                {
                                    if (i < strSortOne.Split('|').Length - 1)
                                    {
                                        intid = intid + AllVar.DVarSpace + strSortOne.Split('|')[i];
                                    }
                                    else
                                    {
                                        intid = intid + AllVar.DVarSpace + strSortOne.Split('|')[strSortOne.Split('|').Length - 1];
                                    }
                                }
                                else
                                {
                                    if (strSortOne.Length == 0)
                                    {
                                        intid = intid + "  desc";
                                    }
                                    else
                                    {
                                        intid = intid + AllVar.DVarSpace + strSortOne;
                                    }
                                }
                            }
                            // Remove(0, 1) drops the leading comma of the built list.
                            strSortestTwo = " Order By " + intid.Remove(0, 1);
                        }
                        else
                        {
                            // A single order field is used only if it contains lowercase
                            // "callalor"; otherwise rows sort by CallalorSj. The direction
                            // defaults to desc.
                            if (strSortTwo.Length.ToString() == "0" || strSortTwo.IndexOf("callalor") == -1)
                            {
                                strSortestTwo = " Order By CallalorSj";
                            }
                            else
                            {
                                strSortestTwo = " Order By " + strSortTwo;
                            }
                            if (strSortOne == "")
                            {
                                strSortestTwo = strSortestTwo + " desc";
                            }
                            else
                            {
                                strSortestTwo = strSortestTwo + " " + strSortOne;
                            }
                        }
                    }
                    else
                    {
                        strSortestTwo = " Order By CallalorSj";
                    }
                    // Counts the rows matched by the finished WHERE clause. Comment blocks also
                    // require CallalorYn='y'.
                    if (strContentCid == "1")
                    {
                        SqlCmd = "select count(1) from " + AllVar.SjkQz() + "CallalorWzPl";
                        strModulCids = strModulCids + " and CallalorYn='y' ";
                    }
                    else
                    {
                        SqlCmd = "select count(1) from " + AllVar.SjkQz() + "CallalorWzLr";
                    }
                    SqlCmd = SqlCmd + strModulCids;
                    // With no matching rows the block is removed from the template.
                    if (AldaRaData.CountCmd(SqlCmd) > 0)
                    {
                        if (strFirstCid == "0")
                        {
                            if (strContentCid == "1")
                            {
                                SqlCmd =
                                    "select" +
                                    HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(strNumsValueStr), 1, BeltedorMainEnum.BeltedorDataType.ShuziYun, 1) + AllVar.DVarSpace + strIdField + "  from " + AllVar.SjkQz() + "CallalorWzPl" +
                                    HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(strNumsValueStr), 1, BeltedorMainEnum.BeltedorDataType.JiaZhiYun, 1);
                            }
                            else
                            {
                                SqlCmd =
                                    "select" +
                                    HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(strNumsValueStr), 1, BeltedorMainEnum.BeltedorDataType.ShuziYun, 1) + AllVar.DVarSpace + strIdField + "  from " + AllVar.SjkQz() + "CallalorWzLr";
                                SqlCmd =
                                    SqlCmd +
                                    (strModulCids + strSortestTwo + HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(strNumsValueStr), 1, BeltedorMainEnum.BeltedorDataType.JiaZhiYun, 1));
                            }
                        }
                        else
                        {
                            // Counts the same rows again to get [page:recordcount], then applies
                            // the records= cap when it is non-zero and smaller.
                            if (StrPno.IndexOf("pageno") > 0)
                            {
                                if (strContentCid == "1")
                                {
                                    SqlCmd = "select count(1) from " + AllVar.SjkQz() + "CallalorWzPl";
                                }
                                else
                                {
                                    SqlCmd = "select count(1) from " + AllVar.SjkQz() + "CallalorWzLr";
                                }
                                SqlCmd = SqlCmd + strModulCids;
                                strPageNoNum = AldaRaData.CountCmd(SqlCmd).ToString();
                                if (AldaRaFun.AldaRaGetNum(strPageNoNum) > AldaRaFun.AldaRaGetNum(str9ObjectBid) && !str9ObjectBid.Equals("0"))
                                {
                                    strPageNoNum = str9ObjectBid;
                                }
                                // Rows per page, which is never "0" here because of the earlier
                                // fallback to 10.
                                if (strNumsValueStr.Replace("Top", "").Trim() != "0")
                                {
                                    strsHeo = strNumsValueStr.Replace("Top", "").Trim();
                                }
                                // Ceiling division done with integers. 95 rows at 10 per page
                                // gives 94/10 + 1 = 10 pages, 100 rows gives 10 pages, and 101
                                // rows gives 11.
                                strPageNum = ((Convert.ToInt32(strPageNoNum.ToString()) - 1) / Convert.ToInt32(strsHeo.ToString()) + 1).ToString();
                            }
                            // Search and space links are rebuilt from the default file and replace
                            // any class link. Space is applied last, so it wins when both are set.
                            if (strSmoo == "1")
                            {
                                strFunUrl = BeltedorGetFun.GetDefaultFile() + "?Get=3&CallalorGjc=" + HttpUtility.UrlEncode(strCId);
                            }
                            if (strStringTwo.Trim().Length > 0)
                            {
                                strFunUrl = BeltedorGetFun.GetDefaultFile() + "?Get=4&Space=" + HttpUtility.UrlEncode(strStringTwo);
                            }
                            // Pid must parse as an integer here, or Convert.ToInt32 throws. Front
                            // is clamped to at least 1 and next to at most the page count: page 3
                            // of 10 gives front 2, next 4 and last 10, and page 10 gives next 10.
                            if (Convert.ToInt32(strPageNum.ToString()) > 1)
                            {
                                strFistUrl = strFunUrl + "&DYm=1";
                                if (Convert.ToInt32(Pid) - 1 < 1)
                                {
                                    strFrontUrl = strFunUrl + "&DYm=1";
                                }
                                else
                                {
                                    strFrontUrl = strFunUrl + "&DYm=" + (Convert.ToInt32(Pid) - 1).ToString();
                                }
                                if (Convert.ToInt32(Pid) + 1 > Convert.ToInt32(strPageNum.ToString()))
                                {
                                    strNextUrl = strFunUrl + "&DYm=" + strPageNum.ToString();
                                }
                                else
                                {
                                    strNextUrl = strFunUrl + "&DYm=" + (Convert.ToInt32(Pid) + 1).ToString();
                                }
                                strLastUrl = strFunUrl + "&DYm=" + strPageNum.ToString();
                            }
                            else
                            {
                                // With a single page, all four links point to page 1.
                                strFistUrl = strFunUrl + "&DYm=1";
                                strFrontUrl = strFunUrl + "&DYm=1";
                                strNextUrl = strFunUrl + "&DYm=1";
                                strLastUrl = strFunUrl + "&DYm=1";
                            }
                            // Each link is passed through AldaRaGetSub.SetUrlValue with Gh before
                            // substitution. The opening tag text and the closing label are
                            // removed, leaving only the block body as output.
                            strStringThird = StrPno.Replace("[page:first]", AldaRaGetSub.SetUrlValue(strFistUrl, Gh,"")).Replace("[page:front]", AldaRaGetSub.SetUrlValue(strFrontUrl, Gh,"")).Replace("[page:next]", AldaRaGetSub.SetUrlValue(strNextUrl, Gh,"")).Replace("[page:last]", AldaRaGetSub.SetUrlValue(strLastUrl, Gh,"")).Replace(strUrlData2, "").Replace(strLabelLid, "");
                            strStringThird = strStringThird.Replace("[page:recordcount]", strPageNoNum).Replace("[page:pagecount]", strPageNum).Replace("[page:pagenow]", Pid);
                            string strLInIdOne = "";
                            string strLInIdTwo = "";
                            string strLInIdThree = "";
                            string strLInIdFour = "";

                            int intid1 = 0;
                            int intid2 = 0;
                            // Each {pagenum:N}...{/pagenum} item is expanded in turn. The match is
                            // cut at the first closing tag, the item is replaced, and the search
                            // runs again until none is left.
                            strPageNowNum = Regex.Match(strStringThird, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                            while (strPageNowNum.Trim().Length > 0)
                            {
                                strPageNowNum = strPageNowNum.Substring(0, strPageNowNum.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                                strLInIdThree = "";
                                // Item template with its {pagenum:N} opener and {/pagenum} closer
                                // stripped. It is copied once per page.
                                strLInIdTwo = strPageNowNum
                                    .Replace(Regex.Match(strPageNowNum, "{pagenum:\\d+}").ToString(), "")
                                    .Replace("{/pagenum}", "");
                                // Optional {class:X} (must be followed directly by '{') and
                                // {checked:Y} markers give the CSS class for ordinary pages and
                                // for the current page. They are removed from the template and
                                // wrapped as class="..." for [class].
                                string classInId = Regex.Match(strLInIdTwo, "{class:[\\D|\\d]+}{").ToString()
                                    .Replace("{class:", "")
                                    .Replace("}{", "");
                                string checkedInName = Regex.Match(strLInIdTwo, "{checked:[\\D|\\d]+}").ToString()
                                    .Replace("{checked:", "")
                                    .Replace("}", "");
                                // N is the number of page links to show, and anything below 3 is
                                // raised to 3.
                                strLInIdFour = AldaRaFun.AldaRaGetNum(Regex.Match(strPageNowNum, "{pagenum:\\d+}").ToString()
                                    .Replace("{pagenum:", "")
                                    .Replace("}", "")).ToString();
                                if (Convert.ToInt32(strLInIdFour)<3)
                                {
                                    strLInIdFour = "3";
                                }
                                strLInIdTwo = strLInIdTwo.Replace("{class:" + classInId + "}", "").Replace("{checked:" + checkedInName + "}", "");
                                if (classInId.Length > 0)
                                {
                                    classInId = " class=\"" + classInId + "\" ";
                                }
                                if (checkedInName.Length > 0)
                                {
                                    checkedInName = " class=\"" + checkedInName + "\" ";
                                }
                                if (strLInIdFour == "0")
                                {
                                    intid1 = 1;
                                    intid2 = Convert.ToInt32(strPageNum.ToString());
                                }
                                else if (Convert.ToInt32(strLInIdFour) > Convert.ToInt32(strPageNum.ToString()))
                                {
                                    // When N exceeds the page count, every page is listed. For
                                    // example N=5 with 3 pages gives 1..3.
                                    intid1 = 1;
                                    intid2 = Convert.ToInt32(strPageNum.ToString());
                                }
                                else if (Convert.ToInt32(Pid) >= Convert.ToInt32(strPageNum.ToString()))
                                {
                                    // On or past the last page the window is the last N pages.
                                    // With 10 pages, N=5 and Pid=10 this gives 6..10.
                                    intid1 = Convert.ToInt32(strPageNum.ToString()) - Convert.ToInt32(strLInIdFour) + 1;
                                    intid2 = Convert.ToInt32(strPageNum.ToString());
                                }
                                else
                                {
                                    // Half-window size by integer division. N=5 gives 2, and near
                                    // the start the window is pinned to 1..N, as with Pid=2.
                                    idNo = Convert.ToInt32(Convert.ToInt32(strLInIdFour) / 2).ToString();
                                    if ((Convert.ToInt32(Pid) - Convert.ToInt32(idNo)) < 1)
                                    {
                                        intid1 = 1;
                                        intid2 = intid1 + Convert.ToInt32(strLInIdFour) - 1;
                                    }
                                    else
                                    {
                                        if ((Convert.ToInt32(strLInIdFour) - 1) == Convert.ToInt32(idNo))
                                        {
                                            intid1 = Convert.ToInt32(Pid) + Convert.ToInt32(idNo);
                                            intid2 = intid1 + Convert.ToInt32(strLInIdFour) + 1;
                                        }
                                        else
                                        {
                                            // The window is centred on the current page. With 10
                                            // pages, N=5 and Pid=5 it is 3..7.
                                            intid1 = Convert.ToInt32(Pid) - Convert.ToInt32(idNo);
                                            intid2 = intid1 + Convert.ToInt32(strLInIdFour) - 1;
                                        }
                                        // A window that runs past the end is shifted back. Pid=9
                                        // gives 7..11, which becomes 6..10.
                                        if (intid2 > Convert.ToInt32(strPageNum.ToString()))
                                        {
                                            intid2 = Convert.ToInt32(strPageNum.ToString());
                                            intid1 = intid2 - Convert.ToInt32(strLInIdFour) + 1;
                                        }
                                    }
                                }

                                // idNo is reused here as the URL for each page number.
                                for (int intNum = intid1; intNum <= intid2; intNum++)
                                {
                                    idNo = strFunUrl + "&DYm=" + intNum.ToString();
                                    // The current page is found by string comparison with Pid. It
                                    // gets the checked class and "selected" for [page:selected],
                                    // and other pages get the plain class and an empty value.
                                    if (intNum.ToString() == Pid)
                                    {
                                        strLInIdThree = strLInIdThree + strLInIdTwo.Replace("[page:url]", AldaRaGetSub.SetUrlValue(idNo, Gh,"")).Replace("[page:num]", intNum.ToString()).Replace("[class]", checkedInName).Replace("[page:selected]", "selected");
                                    }
                                    else
                                    {
                                        strLInIdThree = strLInIdThree + strLInIdTwo.Replace("[page:url]", AldaRaGetSub.SetUrlValue(idNo, Gh, "")).Replace("[page:num]", intNum.ToString()).Replace("[class]", classInId).Replace("[page:selected]", "");
                                    }
                                }
                                strStringThird = strStringThird.Replace(strPageNowNum, strLInIdThree);
                                strPageNowNum = Regex.Match(strStringThird, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                            }
                        }
                    }
                    else
                    {
                        strStringThird = "";
                    }
                }
                else
                {
                    strStringThird = "";
                }
                // Replace swaps every copy of this block text at once. The template is then
                // searched again from the start for the next block, cut at its first closing
                // label.
                CallalorLr = CallalorLr.Replace(StrPno, strStringThird);
                strStringThird = "";
                Egx = Regex.Match(CallalorLr, strPnoOnes);
                StrPno = Egx.ToString();
                if (StrPno.Length > StrPno.IndexOf(strLabelLid) + strLabelLid.Length)
                {
                    StrPno = StrPno.Substring(0, StrPno.IndexOf(strLabelLid) + strLabelLid.Length);
                }
            }
            // Text with all pager blocks expanded or removed.
            return CallalorLr;
        }
    }
}
