/*
 * Expands two kinds of block tags in a page template. A {garlevex:keyword}...{/garlevex:keyword}
 * block is repeated once for each keyword of the current article (Did), filling [keyword:href] and
 * [keyword:title]. A {garlevex:keyrecord ...}...{/garlevex:keyrecord} block's attributes become a
 * query over CallalorWzlr, and its body is repeated once per returned row. Both loops match again
 * on the rewritten text after each replacement. The keyrecord loop logs each handled block in
 * alreadyKw, so a block that comes back unchanged ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using AldaRaSub;
using FennoNor;

namespace BrimeRix
{
    namespace BeltedorParse {
        /// <summary>
        /// 解析关键词标签
        /// </summary>
        public partial class BeltedorToLabel : TalraRa.BeltedorInterface.IBeltedorToLabel
        {
            /// <summary>
            /// The keyword section runs only when BeltedorGetPcSjDir is set; the keyrecord section
            /// always runs. The rewritten text is returned. Did is reduced to its number when it is
            /// not empty. langCode turns a null language code into empty and doubles its quotes
            /// once, for reuse in every query below.
            /// </summary>
            public string GarleVexKeyWord(string CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.GetBeltedor Gh)
            {
                #region 初始化变量
                string Dyj = Hegr.Dyj.ToString();
                string Dej = Hegr.Dej.ToString();
                string Dsj = Hegr.Dsj.ToString();
                string Did = Hegr.Did.ToString();
                if (!string.IsNullOrEmpty(Did))
                {
                    Did = AldaRaFun.AldaRaGetNum(Did).ToString();
                }
                string Dym = Hegr.Dym.ToString();
                string Dzj = Hegr.Dzj.ToString();
                string Dlr = Hegr.Dlr.ToString();
                string Dzl = Hegr.Dzl.ToString();
                string Dzt = Hegr.Dzt.ToString();
                string CallalorGjc = Hegr.CallalorGjc.ToString();
                string Space = Hegr.Space;
                string SjkTpf = TalraRa.HdhSqlAcsFun.FunGetSjkTpf();
                string langCode = (Gh.BeltedorNowLanguageCode ?? "").Replace("'", "''");
                #endregion 初始化变量

                string zz="";
                int i;
                string s;
                string myKeyword;
                string getKeyword;
                string getGjc;
                Match keyJyb;
                string Jyb;
                //防止无限循环
                string alreadyKw = "";

                #region 解析{garlevex:keyword}
                if ((!string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))) {
                    zz = "";
                    myKeyword = "{/garlevex:keyword}";
                    getKeyword = "{garlevex:keyword}[\\D|\\d]+" + myKeyword;

                    // [\D|\d]+ matches any characters greedily, so the match runs to the last
                    // closing tag. The check after it cuts the text back to the first closing tag.
                    // For example, '{garlevex:keyword}x{/garlevex:keyword} y
                    // {garlevex:keyword}z{/garlevex:keyword}' is cut to
                    // '{garlevex:keyword}x{/garlevex:keyword}'.
                    keyJyb = Regex.Match(CallalorLr, (getKeyword));
                    Jyb = keyJyb.ToString();
                    if (Jyb.Length > Jyb.IndexOf(myKeyword) + myKeyword.Length)
                    {
                        Jyb = Jyb.Substring(0, Jyb.IndexOf(myKeyword) + myKeyword.Length);
                    }

                    // Keyword links go to search.aspx, or to the default file with get=3 when
                    // TempSearch is set. Each link is CallalorSsMl, then this prefix, then the
                    // keyword.
                    string nPjzk = "search.aspx?CallalorGjc=";
                    if (!string.IsNullOrEmpty(Gh.GhCallalorBeltedor.TempSearch))
                    {
                        nPjzk = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=3&CallalorGjc=";
                    }

                    while (keyJyb.Success && alreadyKw.IndexOf(Jyb) == -1 ) {

                        // s is the block body with both tags and newlines removed. It serves as
                        // the per-keyword template.
                        s = Jyb.Replace(myKeyword, "").Replace("{garlevex:keyword}", "").Replace("\n", "");
                        if (Did != "0" && !string.IsNullOrEmpty(Did))
                        {
                            // Keywords are produced only when Did names an article in the current
                            // language with non-blank CallalorGjc. Every other case replaces the
                            // block with nothing.
                            if (AldaRaData.CountCmd("select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + Did + " and CallalorYydh='" + langCode + "'") > 0)
                            {
                                getGjc = AldaRaData.GetFieldValue("select CallalorGjc from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Did + " and CallalorYydh='" + langCode + "'", "CallalorGjc");
                                if (getGjc.Trim().Length > 0)
                                {
                                    // '|', the full-width comma and space all become ','. A comma
                                    // only at index 0 fails the > 0 test, so ',tea' takes the
                                    // single path and becomes 'tea'.
                                    getGjc = getGjc.Replace("|", ",");
                                    getGjc = getGjc.Replace("，", ",");
                                    getGjc = getGjc.Replace(" ", ",");
                                    if (getGjc.IndexOf(",") > 0)
                                    {
                                        //顺序去逗号
                                        while (getGjc.IndexOf(",") == 0)
                                        {
                                            getGjc = getGjc.Remove(0, 1);
                                        }
                                        string[] zzJybArry = getGjc.Split(',');
                                        
                                        // Empty pieces from doubled separators are skipped. Each
                                        // remaining keyword appends one filled copy of s, so
                                        // 'tea,green' yields two copies.
                                        foreach (string strlabel in zzJybArry){
                                            if (strlabel.Trim().Length > 0)
                                            {
                                                string newnPjzk = Gh.GhCallalorBeltedor.CallalorSsMl + nPjzk + strlabel;
                                                zz += s.Replace("[keyword:href]", newnPjzk).Replace("[keyword:title]", strlabel);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        getGjc = getGjc.Replace(",", "");
                                        string newnPjzk = Gh.GhCallalorBeltedor.CallalorSsMl + nPjzk + getGjc;
                                        zz = s.Replace("[keyword:href]", newnPjzk).Replace("[keyword:title]", getGjc);
                                    }
                                }
                                else
                                {
                                    zz = "";
                                }
                            }
                            else
                            {
                                zz = "";
                            }
                        }
                        else
                        {
                            zz = "";
                        }

                        
                        // Replacing Jyb removes every identical copy of the block at once. The
                        // search then starts again on the updated text.
                        CallalorLr = CallalorLr.Replace(Jyb, zz);
                        zz = "";

                        keyJyb = Regex.Match(CallalorLr, (getKeyword));
                        Jyb = keyJyb.ToString();
                        if (Jyb.Length > Jyb.IndexOf(myKeyword) + myKeyword.Length)
                        {
                            Jyb = Jyb.Substring(0, Jyb.IndexOf(myKeyword) + myKeyword.Length);
                        }

                    }
                }
                #endregion 解析{garlevex:keyword}


                #region 解析{garlevex:keyrecord}
                string defaultspace = "";
                string sjk;
                string geturl = "", getnum;
                string setKeyword = "";
                string getRecord = "";

                zz = "";

                myKeyword = "{/garlevex:keyrecord}";
                // The opening pattern has no closing brace so attributes can follow the tag name,
                // as in '{garlevex:keyrecord num=5 column=dyj}'.
                getKeyword = "{garlevex:keyrecord[\\D|\\d]+" + myKeyword;
                keyJyb = Regex.Match(CallalorLr, (getKeyword));
                Jyb = keyJyb.ToString();
                if (Jyb.Length > Jyb.IndexOf(myKeyword) + myKeyword.Length)
                {
                    Jyb = Jyb.Substring(0, Jyb.IndexOf(myKeyword) + myKeyword.Length);
                }

                // Only the first matched block is tested for 'keyword=', and its index must be
                // above 0. With no article id and no such attribute, every keyrecord block is
                // logged and then removed.
                if ((string.IsNullOrEmpty(Did) || Did == "0") && Jyb.IndexOf("keyword=") <= 0)
                {
                    while (keyJyb.Success && alreadyKw.IndexOf(Jyb) == -1)
                    {
                        geturl = "";

                        Jyb = Jyb.Substring(0, Jyb.IndexOf(myKeyword) + myKeyword.Length);

                        alreadyKw += Jyb;

                        CallalorLr = CallalorLr.Replace(Jyb, zz);

                        zz = "";

                        keyJyb = Regex.Match(CallalorLr, (getKeyword));
                        Jyb = keyJyb.ToString();
                    }
                }
                else if (AldaRaData.CountCmd("select count(1) from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr Where CallalorId=" + Did + " and CallalorYydh='" + langCode + "' ") > 0 || Jyb.IndexOf("keyword=") > 0)
                {
                    // Blocks are expanded when Did is an article in the current language or the
                    // first block carries 'keyword='. When neither holds, the blocks stay in the
                    // text. sjk starts as a filter on CallalorYn='y', CallalorDlb above 0 and the
                    // current language.
                    while (keyJyb.Success && alreadyKw.IndexOf(Jyb) == -1)
                    {
                        sjk = " Where lr.CallalorYn='y' and lr.CallalorDlb>0  and lr.CallalorYydh='" + langCode + "'";

                        if (Jyb.IndexOf("keyword=") > 0)
                        {
                            Match getKeywordsh1;

                            // 'keyword=' takes the text up to the next space, so
                            // 'keyword=tea|green num=5' gives 'tea|green'. '|' and space then
                            // become commas, and ',,' is collapsed once.
                            getKeywordsh1 = Regex.Match(Jyb, ("keyword=[\\s\\S]*. "));
                            setKeyword = getKeywordsh1.ToString().Split(' ')[0].Replace("keyword=", "");
                            getGjc = setKeyword;
                            getGjc = getGjc.Replace("|", ",");
                            getGjc = getGjc.Replace(" ", ",");
                            getGjc = getGjc.Replace(",,", ",");
                            // Several keywords become an OR of LIKE tests on CallalorMc, each
                            // value wrapped in the SjkTpf marker with its quotes doubled. For
                            // example, 'a,b' appends ' and ( lr.CallalorMc like ..a.. or
                            // lr.CallalorMc like ..b.. )'.
                            if (getGjc.IndexOf(",") > 0)//多个分类
                            {
                                while (getGjc.IndexOf(",") == 0)//除去开头的逗号
                                {
                                    getGjc = getGjc.Remove(0, 1);
                                }

                                sjk += " and (";

                                string[] zzsqlWhereArry = getGjc.Split(',');
                                for (int j = 0; j < zzsqlWhereArry.Length; j++)
                                {
                                    sjk += (j > 0 ? " or " : "") + " lr.CallalorMc like '" + SjkTpf + zzsqlWhereArry[j].Replace("'", "''") + "" + SjkTpf + "'";
                                }

                                sjk += " )";
                            }
                            else
                            {
                                // A single keyword also has '[' escaped with a backslash. An empty
                                // one sets setKeyword to "hdhcmsoverend", which skips the query
                                // and empties the block.
                                if (setKeyword.Length > 0)
                                {
                                    sjk += " And  lr.CallalorMc like '" + SjkTpf + setKeyword.Replace("'", "''").Replace("[", "\\[") + SjkTpf + "'";
                                }
                                else
                                {
                                    setKeyword = "hdhcmsoverend";//补丁
                                }

                            }

                        }
                        else
                        {
                            // Without 'keyword=', the article's own CallalorGjc builds the same
                            // LIKE filter with the same separators and the same empty-value rule.
                            getGjc = AldaRaData.GetFieldValue("select CallalorGjc from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzLr lr where CallalorId=" + Did + " and CallalorYydh='" + langCode + "'", "CallalorGjc");
                            getGjc = getGjc.Replace("|", ",");
                            getGjc = getGjc.Replace(" ", ",");

                            if (getGjc.IndexOf(",") > 0)//多个分类
                            {
                                while (getGjc.IndexOf(",") == 0)//除去开头的逗号
                                {
                                    getGjc = getGjc.Remove(0, 1);
                                }

                                sjk += " and (";

                                string[] zzsqlWhereArry = getGjc.Split(',');
                                for (int j = 0; j < zzsqlWhereArry.Length; j++)
                                {
                                    sjk += (j > 0 ? " or " : "") + " lr.CallalorMc like '" + SjkTpf + zzsqlWhereArry[j].Replace("'", "''") + "" + SjkTpf + "'";
                                }

                                sjk += " )";
                            }
                            else
                            {
                                if (getGjc.Length > 0)
                                {
                                    sjk += " And lr.CallalorMc like '" + SjkTpf + getGjc.Replace("'", "''").Replace("[", "\\[") + SjkTpf + "'";
                                }
                                else 
                                {
                                    setKeyword = "hdhcmsoverend";//补丁
                                }
                            }
                        }

                        if (setKeyword != "hdhcmsoverend")
                        {

                            #region 检索语句

                            string gmlh = "";
                            string gdlb = "";
                            string glb = "";
                            string gdesc = "";//排序
                            string gor = "";//排序，如果是order=i|j
                            string sqlOrder = "";
                            // column= accepts a number, or 'dyj' (any case) for the current Dyj. A
                            // value of 0, or no value, means any positive CallalorLmh.
                            if (Jyb.IndexOf("column=") > 0)
                            {
                                gmlh = Regex.Match(Jyb, ("column=\\w+")).ToString().Replace("column=", "").Trim();
                                if (gmlh.ToLower() == ("dyj"))
                                {
                                    gmlh = Dyj;
                                }
                                else if (string.IsNullOrEmpty(gmlh))
                                {
                                    gmlh = "0";
                                }
                                if ((gmlh != "0" && !string.IsNullOrEmpty(gmlh)))
                                {
                                    sjk += " And lr.CallalorLmh=" + gmlh;
                                }
                                else
                                {
                                    sjk += " And lr.CallalorLmh>0";
                                }
                            }

                            // bigclass= must be followed by a space to match. 'dej' maps to the
                            // current Dej, and the value goes through AldaRaGetNum; 0 leaves the
                            // big class open (CallalorDlb>=0).
                            if (Jyb.IndexOf("bigclass=") > 0)
                            {
                                gdlb = Regex.Match(Jyb, ("bigclass=\\w+ ")).ToString().Replace("bigclass=", "").Trim();
                                if (gdlb.Trim().Length > 0)
                                {
                                    if (gdlb == ("dej"))
                                    {
                                        gdlb = Dej;
                                    }

                                    gdlb = AldaRaFun.AldaRaGetNum(gdlb).ToString();
                                    if ((gdlb != "0" && !string.IsNullOrEmpty(gdlb)))
                                    {
                                        sjk += " And lr.CallalorDlb=" + gdlb;
                                    }
                                    else
                                    {
                                        sjk += " And lr.CallalorDlb>=0";
                                    }
                                }
                            }

                            // smallclass= is read even when the attribute is absent and must be
                            // followed by a space. 'dsj' maps to Dsj, and a value of 0 adds no
                            // filter.
                            glb = Regex.Match(Jyb, ("smallclass=\\w+ ")).ToString().Replace("smallclass=", "").Trim();
                            if (glb.Trim().Length > 0)
                            {
                                if (glb == ("dsj"))
                                {
                                    glb = Dsj;
                                }
                                glb = AldaRaFun.AldaRaGetNum(glb).ToString();
                                if ((glb != "0" && !string.IsNullOrEmpty(glb)))
                                {
                                    sjk += " And lr.CallalorLb=" + glb;
                                }
                                else
                                {
                                    sjk += " ";
                                }
                                if (glb == ("dsj"))
                                {
                                    glb = Dsj;
                                }
                                glb = AldaRaFun.AldaRaGetNum(glb).ToString();
                            }


                            gdesc = Regex.Match(Jyb, ("sort=[\\s\\S]*. ")).ToString().Split(' ')[0].Replace("sort=", "");
                            gor = Regex.Match(Jyb, ("order=[\\s\\S]*.}")).ToString().Replace("order=", "").Split('}')[0].Replace("}", "");
                            string[] strgorArry = gor.Split('|');
                            if (gor.IndexOf('|') > 0)
                            {
                                for (i = 0; i < strgorArry.Length; i++)
                                {
                                    sqlOrder += ", lr." + strgorArry[i];
                                    if (gdesc.IndexOf('|') > 0)
                                    {
                                        if (i < gdesc.Split('|').Length - 1)
                                        {
                                            sqlOrder += TalraRa.AllVar.DVarSpace + gdesc.Split('|')[i];
                                        }
                                        else
                                        {
                                            sqlOrder += TalraRa.AllVar.DVarSpace + gdesc.Split('|')[gdesc.Split('|').Length - 1];
                                        }
                                    }
                                    else
                                    {
                                        if (gdesc.Length == 0)
                                        {
                                            sqlOrder += "  desc";
                                        }
                                        else
                                        {
                                            sqlOrder += TalraRa.AllVar.DVarSpace + gdesc;
                                        }
                                    }
                                }
                                sqlOrder = " Order By " + sqlOrder.Remove(0, 1);
                            }
                            else
                            {
                                if (gor.Length.ToString() == "0" || gor.IndexOf("callalor") == -1)
                                {
                                    sqlOrder = " Order By lr.CallalorId";
                                }
                                else
                                {
                                    sqlOrder = " Order By lr." + gor;
                                }

                                if (gdesc == "")
                                {
                                    sqlOrder += " desc";
                                }
                                else
                                {
                                    sqlOrder += " " + gdesc;
                                }
                            }
                            // space= keeps only rows whose CallalorYh equals the value, and 0
                            // stands for the current Hegr.Space.
                            if (Jyb.IndexOf("space=") > 0)
                            {
                                defaultspace = Regex.Match(Jyb, ("space=\\w+ ")).ToString().Replace("space=", "").Trim();
                                if (defaultspace == "0")
                                {
                                    defaultspace = Space;
                                }
                                if (defaultspace.Trim() == "0")
                                {
                                    defaultspace = Space;
                                }
                                sjk += " And CallalorYh='" + defaultspace.Replace("'", "''") + "' ";
                            }

                            //新闻标签中图片\视频筛选
                            if (Jyb.IndexOf("photonews") > 0)
                            {
                                // Flag words are plain substring tests on the whole block, body
                                // included. photonews and videonews need a picture or video field
                                // that is neither empty nor 'n'. donforgd, donfortj and donfortt
                                // need their column to be 'y'.
                                sjk += " And lr.CallalorTp <> '' And lr.CallalorTp <> 'n' ";
                            }
                            if (Jyb.IndexOf("videonews") > 0) { sjk += " And lr.CallalorSp <> '' And lr.CallalorSp <> 'n' "; }
                            if (Jyb.IndexOf("donforgd") >= 0) { sjk += " And lr.CallalorGd='y' "; }
                            if (Jyb.IndexOf("donfortj") >= 0) { sjk += " And lr.CallalorTj='y' "; }
                            if (Jyb.IndexOf("donfortt") >= 0) { sjk += " And lr.CallalorTt='y' "; }

                            string getf = "";

                            #endregion 检索语句

                            geturl = "";

                            // The block is cut to its first closing tag and logged in alreadyKw.
                            // If the same text turns up again unchanged, the while condition stops
                            // the loop.
                            Jyb = Jyb.Substring(0, Jyb.IndexOf(myKeyword) + myKeyword.Length);

                            alreadyKw += Jyb;

                            //判断是否要处在优化ORDER BY NEWID()
                            bool isNewid = false;
                            string rndSqlNewid = "";
                            // Only the opening tag up to its first '}' is checked for 'random'. If
                            // found, a random sort key goes before CallalorId in the ORDER BY:
                            // rnd() for dialect "2", NEWID() for "1", and nothing for other
                            // dialects.
                            Match keyElement = Regex.Match(Jyb, "{garlevex:keyrecord(.*?)}");
                            string getKeyElement = keyElement.ToString();
                            string sqlRnd = TalraRa.HdhSqlAcsFun.HdhGetAcsOrSql();

                            if(getKeyElement.IndexOf("random") > 0)
                            {
                                isNewid = true;
                            }
                            if (isNewid)
                            {
                                switch(sqlRnd)
                                {
                                    case "2":
                                        rndSqlNewid = " rnd(lr.CallalorId)," ;
                                        break;
                                    case "1":
                                        rndSqlNewid = " NEWID()," ;
                                        break;
                                    default:
                                        break;
                                }
                            }


                            // The row template s is the block without its opening tag, closing tag
                            // and newlines. num= goes through AldaRaGetNum and sets the row limit
                            // through HdhGetPageTopRecord.
                            s = Jyb.Replace(getKeyElement, "").Replace(myKeyword, "").Replace("\n", "");
                            getnum = Regex.Match(Jyb, ("num=(\\w+)")).ToString().Replace("num=", "");
                            getnum = AldaRaFun.AldaRaGetNum(getnum).ToString();

                            // Each distinct [record:callalorXxx] placeholder adds ',callalorXxx'
                            // to geturl once, so [record:callalorbt] and [record:callalortp] give
                            // ',callalorbt,callalortp'. A block with no such placeholder is
                            // removed and the method returns at once, so blocks after it are not
                            // expanded in this call.
                            MatchCollection get_matchColl = Regex.Matches(Jyb, ("\\[record:callalor(\\w+)]"));
                            if (get_matchColl.Count > 0)
                            {
                                int gij = 0;
                                for (gij = 0; gij < get_matchColl.Count; gij++)
                                {
                                    Match get_match = get_matchColl[gij];
                                    getf = get_match.Groups[1].Value;
                                    if ((get_match.Success && geturl.IndexOf("callalor" + getf) == -1))
                                    {
                                        if (geturl == "")
                                        {
                                            geturl = ",callalor" + getf;
                                        }
                                        else
                                        {
                                            geturl += ",callalor" + getf;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                zz = "";
                                CallalorLr = CallalorLr.Replace(Jyb, zz);
                                return CallalorLr;
                            }

                            string default_fileName = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();

                            // PC pages add visibility tests on the joined columns. Articles with
                            // CallalorDlb=0 check the top column pd, and all others check the
                            // column lm.
                            if (Gh.BeltedorGetPcSjDir == TalraRa.AllVar.SysGetPcDir)
                            {
                                sjk += " and ((lr.CallalorLmh>0 and lr.CallalorDlb=0 and pd.CallalorYn='y') or (lr.CallalorLmh>0 and lr.CallalorDlb>0 and lm.CallalorYn='y'))";
                            }
                            else if (Gh.BeltedorGetPcSjDir == TalraRa.AllVar.SysGetPcDir)
                            {
                                sjk += " and ((lr.CallalorLmh>0 and lr.CallalorDlb=0 and pd.CallalorSj<>'n') or (lr.CallalorLmh>0 and lr.CallalorDlb>0 and lm.CallalorSj='y'))";
                            }

                            //优化数据库取值
                            string sqlCmd = "select " + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(getnum), 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.RecordInto, 1) + " lr.CallalorLmh,lr.CallalorDlb,lr.CallalorLb,lr.CallalorId,lr.CallalorSj\r\n" +
                                            geturl.Replace(",CallalorId", "").Replace(",CallalorLbm", "").Replace(",CallalorDlb", "").Replace(",CallalorLb", "").Replace(",", ",lr.") + " \r\n" +
                                            "from "+ TalraRa.AllVar.SjkQz() +"CallalorWzlr lr \r\n" +
                                            "left join "+ TalraRa.AllVar.SjkQz() +"CallalorWzLb lb on lb.CallalorId=lr.CallalorLb \r\n"+
                                            "left join "+ TalraRa.AllVar.SjkQz() +"CallalorWzlm pd on pd.CallalorId=lr.CallalorLmh\r\n"+
                                            "left join "+ TalraRa.AllVar.SjkQz() +"CallalorWzlm lm on lm.CallalorId=lr.CallalorDlb\r\n" +
                                            sjk + "\r\n" +
                                            "and (pd.CallalorMs in ('" + TalraRa.AllVar.SysSjkLbbl.Replace(",", "','") + "') or lm.CallalorMs in ('" + TalraRa.AllVar.SysSjkLbbl.Replace(",", "','") + "'))\r\n" +
                                            "order By " + rndSqlNewid + " lr.CallalorId Desc" + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(AldaRaFun.AldaRaGetNum(getnum), 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.RecordEnd, 1);

                            // The leading comma lets geturl be joined to the select list with
                            // 'lr.' before each field. Dropping it afterwards leaves plain names
                            // that are used as DataRow column keys. The query keeps only rows
                            // whose pd or lm CallalorMs is in the comma list AllVar.SysSjkLbbl.
                            if (geturl.IndexOf(",") == 0)
                            {
                                geturl = geturl.Remove(0, 1);
                            }

                            // The finally block disposes the table even when a row's date
                            // conversion throws.
                            DataTable LrHTML_Record = AldaRaData.GetDataTable(sqlCmd);
                            try
                            {
                                int id = 1; 

                                foreach (DataRow datarow in LrHTML_Record.Rows)
                                {
                                    // CallalorSj is parsed with Convert.ToDateTime and formatted
                                    // as yyyy-MM-dd, with the year, month and day tags
                                    // zero-padded. An empty or non-date value throws
                                    // FormatException.
                                    string gettime = Convert.ToDateTime(datarow["CallalorSj"].ToString()).ToString("yyyy-MM-dd");
                                    string gettime_year = Convert.ToDateTime(gettime).ToString("yyyy");
                                    string gettime_month = Convert.ToDateTime(gettime).ToString("MM");
                                    string gettime_day = Convert.ToDateTime(gettime).ToString("dd");

                                    // A single field has no comma in geturl and is substituted
                                    // directly; otherwise each listed field is filled in.
                                    // [record:link] points the default file at the row's Did, and
                                    // [record:jsq] is a counter starting at 1.
                                    if (geturl.IndexOf(",") == -1)
                                    {
                                        getRecord = s.Replace("[record:link]", TalraRa.AldaRaGetSub.SetUrlValue(default_fileName + "?Did=" + datarow["CallalorId"].ToString(), Gh,""))
                                            .Replace("[record:jsq]", id.ToString());

                                        getRecord = getRecord.Replace("[record:" + geturl + "]", datarow[geturl].ToString());
                                    }
                                    else
                                    {
                                        getRecord = s.Replace("[record:link]", TalraRa.AldaRaGetSub.SetUrlValue(default_fileName + "?Did=" + datarow["CallalorId"].ToString(), Gh, ""))
                                            .Replace("[record:jsq]", id.ToString());

                                        foreach (string q in geturl.Split(','))
                                        {
                                            getRecord = getRecord.Replace("[record:" + q + "]", datarow[q].ToString());
                                        }
                                    }

                                    getRecord = getRecord.Replace("[record:outsjyyr]", gettime);
                                    getRecord = getRecord.Replace("[record:outsjyear]", gettime_year);
                                    getRecord = getRecord.Replace("[record:outsjmonth]", gettime_month);
                                    getRecord = getRecord.Replace("[record:outsjday]", gettime_day);

                                    zz += getRecord;
                                    id++;
                                }
                            }
                            finally
                            {
                                LrHTML_Record.Dispose();
                            }
                        }
                        else
                        {
                            zz = "";
                        }

                        // The concatenated rows replace every copy of the block. The next block is
                        // then matched and cut to its first closing tag, as before the loop.
                        CallalorLr = CallalorLr.Replace(Jyb, zz);

                        zz = "";

                        keyJyb = Regex.Match(CallalorLr, (getKeyword));
                        Jyb = keyJyb.ToString();
                        if (Jyb.Length > Jyb.IndexOf(myKeyword) + myKeyword.Length)
                        {
                            Jyb = Jyb.Substring(0, Jyb.IndexOf(myKeyword) + myKeyword.Length);
                        }
                    }
                }

                #endregion 解析{garlevex:keyrecord}
                return CallalorLr;
            }
        }
    }
}
