/*
 * Expands every {garlevex:content ...}...{/garlevex:content} block in a page template into HTML
 * built from rows of the CallalorWzLr table. GarleVexContent finds the first block and reads
 * attributes and flag words from its opening tag: num, column, bigclass, smallclass, space, sort,
 * order, pageno, search, random and others. From these it builds a WHERE and ORDER BY clause,
 * counts and then selects rows, and fills the block's inner template once per row. It replaces the
 * block with the joined output and searches the changed text again from its start. The page number
 * comes from the dym value of the current request URL. Dym, donforts, outTf, outVotes and the
 * looked-up category names are declared outside the block loop, so a value set while handling one
 * block is still present for the next.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using FennoNor;
using AldaRaSub;
using TalraRa.BeltedorInterface;
using TalraRa.PrivaNix;
using TalraRa;
using BeltedorModel = TalraRa.BeltedorModel;
namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        // Site address (domain + root folder) put before relative download, video and picture links.
        public string PubWebUrl = String.Empty;
        #region 信息标签内容
        /// <summary>
        /// Takes the template text CallalorLr and returns it with every content block replaced, or
        /// removed when its count query finds no rows. Hegr supplies the current column, class,
        /// page, article, search keyword and space values. Gh supplies the site root used in links.
        /// All SQL text is built by string concatenation and run through AldaRaData. A block can
        /// end in one of two ways: the first branch below handles blocks with a column, class,
        /// search or space filter, and the second branch handles the plain column index.
        /// </summary>
        public string GarleVexContent(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Overwritten on every call with domain plus root folder from Gh, so it always matches
            // the Gh of the latest call on this instance.
            PubWebUrl = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl;
            // Request values are copied to strings once. Dyj, Dej and Dsj replace the literal
            // attribute values column=dyj, bigclass=dej and smallclass=dsj. Dgj is the search
            // keyword, and Dkj is the space used when a tag says space=0.
            string Dyj = Hegr.Dyj.ToString();
            string Dej = Hegr.Dej.ToString();
            string Dsj = Hegr.Dsj.ToString();
            string Did = Hegr.Did.ToString();
            string Dym = Hegr.Dym.ToString();
            string Dzj = Hegr.Dzj.ToString();
            string Dlr = Hegr.Dlr.ToString();
            string Dzl = Hegr.Dzl.ToString();
            string Dzt = Hegr.Dzt.ToString();
            string Dgj = Hegr.CallalorGjc.ToString();
            string Dkj = Hegr.Space;
            // Wrapped around the search keyword on both sides inside the LIKE patterns built for
            // search blocks.
            string css = HdhSqlAcsFun.FunGetSjkTpf();
            bool donforts = false;
            // Selects the random-order expression for blocks marked random: "1" gives NEWID(), "2"
            // gives rnd(CallalorId), and any other value adds nothing to the ORDER BY.
            string jisusj = HdhSqlAcsFun.HdhGetAcsOrSql();
            string sql;          
            string wzEnd = "";
            string conStart = string.Empty;
            string conEnd = string.Empty;
            // Alternates between "0" and "1" after each row of the first branch and fills
            // [content:truefalse], so templates can style rows in turns.
            string outTf = "0";
            string outAllNum = "";
            string outAllPageNum = "";
            string outNum = "";
            string num = "";
            string ifsearch = "0";
            string strNumSort;
            string garleVexContentStart;
            string garleVexContentEnd;
            string garleVexContentPattern;
            string sss;
            string garleVexContentStartOld = "";
            string ss = "";
            string ssss = "";
            string outWzId, outSjYyr, outYear, outMonth, outDay;
            string outs = "";
            string outSx;
            string outy = "0";
            string orderChange = string.Empty;
            string orderTy = string.Empty;
            string where, orderBy, options;
            string show = "";
            string CallalorUrl = "";
            string outTpUrl = "";
            string outXzurl = "";
            string outTopwz = "";
            string outTopurl = "";
            string outDlburl = "";
            string outXlburl = "";
            string outDgjUrl = "";
            string outsjl = "";
            string outXlbmc = "";
            string outDlbmc = "";
            string outSjl = "";
            string outDlb = "";
            string outXlb = "";
            string outSpace = "";
            string outSp = "";
            string ConStart;
            // Columns appended to every select after options: the id, picture, space and a
            // correlated subquery that reads the CallalorWzlb name for the row's CallalorLb as
            // BeltedorSjflm. AllVar.SjkQz() is put before every table name.
            string outSjkstr = ",CallalorId,CallalorTp,CallalorYh,(select CallalorMc From " + AllVar.SjkQz() + "CallalorWzlb Where CallalorId=" + AllVar.SjkQz() + "CallalorWzlr.CallalorLb) as BeltedorSjflm";
            // outs holds the search keyword that search blocks match against CallalorMc and
            // CallalorGjc.
            outs = Dgj;
            int ii = 0;
            string CallalorVoteYn = "0";
            string outVotes = string.Empty;
            string strNextUrl = "";
            strNextUrl=System.Web.HttpContext.Current.Request.Url.Query;
            strNextUrl=System.Web.HttpContext.Current.Request.Url.ToString();
            if (strNextUrl.IndexOf(".aspx") >= 0)
            {
                strNextUrl = strNextUrl.Substring(strNextUrl.IndexOf(".aspx") + 5, (strNextUrl.Length - (strNextUrl.IndexOf(".aspx") + 5)));
                // When the two AllVar separators differ and a query part remains, every
                // BeltedorZfjFxg is stripped from it before values are read.
                if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg && strNextUrl.Trim().Length > 0)
                {
                    strNextUrl = strNextUrl.Replace(AllVar.BeltedorZfjFxg, "");
                }
            }
            #region 内容标签
            Match garleVexContentMatc, numMatc;
            MatchCollection cs;
            string GarleVexCotentStr;
            Match garleVexContentMid, garleVexContentMidOld;
            string ssss0 = "";
            garleVexContentEnd = "{/garlevex:content}";
            // [\D|\d] matches any character, newlines included, and + is greedy, so the match runs
            // from the first opening tag to the last closing tag in the text. A single block is
            // cut out below.
            garleVexContentPattern = "{garlevex:content[\\D|\\d]+" + garleVexContentEnd;
            garleVexContentMatc = Regex.Match(CallalorLr, garleVexContentPattern);
            // A missing, zero or negative dym value means page 1. Dym is then shared by every
            // block in the template.
            if (AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(strNextUrl, "dym", Gh)) > 0)
            {
                Dym = AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(strNextUrl, "dym", Gh)).ToString();
            }
            else
            {
                Dym = "1";
            }
            garleVexContentStart = garleVexContentMatc.ToString();
            // Cuts the greedy match after the first closing tag. For example, "{garlevex:content
            // a}X{/garlevex:content}Y{garlevex:content b}Z{/garlevex:content}" becomes just the
            // first block.
            if (garleVexContentStart.Length > (garleVexContentStart.IndexOf(garleVexContentEnd) + garleVexContentEnd.Length))
            {
                garleVexContentStart = garleVexContentStart.Substring(0, (garleVexContentStart.IndexOf(garleVexContentEnd) + garleVexContentEnd.Length));
            }
            // Processed blocks are replaced in CallalorLr, so each new match is the next unhandled
            // block. The loop stops when no block is left, or when a block's text was already
            // handled once, so a block that reappears after replacement cannot repeat forever.
            while ((garleVexContentMatc.Success) && (garleVexContentStartOld.IndexOf(garleVexContentStart) == -1))
            {
                bool jiantest = false;
                string orderChange0 = "";
                where = " Where CallalorYn='y' and CallalorGk=1";
                // These names lead the select list. Row values are later read by position, so the
                // n-th name here must stay the n-th selected column.
                options = "CallalorSp,CallalorXzdz,CallalorVoteYn,CallalorLmh,CallalorDlb,CallalorLb,CallalorSj as OutCallalorSj";
                garleVexContentStart = garleVexContentStart.Substring(0, garleVexContentStart.IndexOf(garleVexContentEnd) + garleVexContentEnd.Length);
                // Remembered for the loop guard, which checks with IndexOf whether this exact
                // block text was seen before.
                garleVexContentStartOld += garleVexContentStart;
                numMatc = Regex.Match(garleVexContentStart, @"=(\w+)}");
                sss = numMatc.ToString();
                // ConStart is the opening tag up to its first "}", for example "{garlevex:content
                // num=10 column=dyj pageno}". Attributes are read from it.
                ConStart = garleVexContentStart.Substring(0, garleVexContentStart.IndexOf("}") + 1);
                // Any "pageno" in the tag switches the block to paged output. outy is not reset,
                // so later blocks stay paged as well.
                if (ConStart.IndexOf("pageno") > 0) {
                    outy = "1";
                    // Keeps a page value of "0" from reaching the Top arithmetic, which would give
                    // a negative skip count.
                    if (Dym == "0" && !String.IsNullOrEmpty(Dym)) {
                        Dym = "1";
                    }
                }
                // "num=8 sort=asc" matches "num=8 ", which trims to 8 and gives " Top 8 ". A
                // result of 0 leaves strNumSort empty, so no Top clause is added.
                strNumSort = AldaRaFun.AldaRaGetNum(Regex.Match(garleVexContentStart, @"num=(\w+)\W+").ToString().Replace("num=", "").Replace("sort", "").Trim()).ToString();
                if (strNumSort == "0")
                {strNumSort = "";}
                else
                {strNumSort = " Top " + strNumSort + " ";}
                bool ifSearchPage = false;
                // Search tags are treated differently: a missing bigclass or smallclass adds no
                // filter, where a normal tag would require that class to be 0.
                if (ConStart.IndexOf("search") >= 0)
                {
                    ifSearchPage = true;
                }
                // With no column, bigclass or smallclass attribute, the block lists rows from any
                // column that is above 0.
                if ((ConStart.IndexOf("column=").Equals(-1)) && (ConStart.IndexOf("bigclass=").Equals(-1)) && (ConStart.IndexOf("smallclass=").Equals(-1)))
                { where = where + " And CallalorLmh>0"; }
                else
                {
                    // The regex needs a space after the value, so "column=5}" at the very end of
                    // the tag is not read. The value dyj means the current request's column.
                    if (ConStart.IndexOf("column=") > 1)
                    {
                        outSjl = Regex.Match(ConStart, @"column=\w+ ").ToString().Replace("column=", "").Trim();
                        if (outSjl == "dyj") { outSjl = Dyj; }
                        outSjl = AldaRaFun.AldaRaGetNum(outSjl).ToString();
                        if ((outSjl != "0") && (!String.IsNullOrEmpty(outSjl)))
                        {
                            where = where + " And CallalorLmh=" + outSjl;
                        }
                        else
                        {
                            where = where + " And CallalorLmh>0";
                        }
                    }
                    else
                    {
                        // With no column attribute, the column filter is always CallalorLmh>0,
                        // whether the tag is a search tag or not.
                        outSjl = AldaRaFun.AldaRaGetNum(outSjl).ToString();
                        if (ifSearchPage)
                        { where = where + " And CallalorLmh>0"; }
                        else
                        {
                            where = where + " And CallalorLmh>0";
                        }
                    }
                    // Same pattern for the big class. A nonzero value filters on CallalorDlb, and
                    // 0 or dej without a request value allows any CallalorDlb>=0.
                    if (ConStart.IndexOf("bigclass=") > 1)
                    {
                        outDlb = Regex.Match(ConStart, @"bigclass=\w+ ").ToString().Replace("bigclass=", "").Trim();
                        if (outDlb == "dej") { outDlb = Dej; }
                        outDlb = AldaRaFun.AldaRaGetNum(outDlb).ToString();
                        if ((outDlb != "0")&& (!String.IsNullOrEmpty(outDlb)))
                        {
                            where = where + " And CallalorDlb=" + outDlb;
                        }
                        else 
                        {
                            where = where + " And CallalorDlb>=0"; 
                        }
                    }
                    else 
                    {
                        // A non-search tag without bigclass lists only rows that have no big
                        // class.
                        outDlb = AldaRaFun.AldaRaGetNum(outDlb).ToString();
                        if (ifSearchPage)
                        { }
                        else
                        {
                            where = where + " And CallalorDlb=0";
                        }
                    }
                    // Same pattern for the small class against CallalorLb. A zero value adds no
                    // filter at all.
                    if (ConStart.IndexOf("smallclass=") > 1)
                    {
                        outXlb = Regex.Match(ConStart, @"smallclass=\w+ ").ToString().Replace("smallclass=", "").Trim();
                        if (outXlb == "dsj") { outXlb = Dsj; }
                        outXlb = AldaRaFun.AldaRaGetNum(outXlb).ToString();
                        if ((outXlb != "0") && (!String.IsNullOrEmpty(outXlb)))
                        {
                            where = where + " And CallalorLb=" + outXlb;
                        }
                        else 
                        { 
                            where = where + " "; 
                        }
                    }
                    else 
                    {
                        // A non-search tag without smallclass lists only rows that have no small
                        // class.
                        outXlb = AldaRaFun.AldaRaGetNum(outXlb).ToString();
                        if (ifSearchPage)
                        { }
                        else
                        {
                            where = where + " And CallalorLb=0";
                        }
                    }
                }                
                // Also needs a trailing space. For "space=abc " the value is "abc".
                outSpace = Regex.Match(ConStart, @"space=\w+ ").ToString().Replace("space=", "").Trim();
                // For "sort=asc order=callalorsj}", the greedy match ends at the last space, and
                // its first word gives "asc". A sort value with no space after it yields "", which
                // means desc.
                orderTy = Regex.Match (ConStart, @"sort=[\s\S]*. ").ToString().Split(' ')[0].Replace("sort=", "");
                // For the same tag this yields "callalorsj". Several fields may be joined with
                // "|".
                orderChange = Regex.Match (ConStart, @"order=[\s\S]*.}").ToString().Replace("order=", "").Split('}')[0].Replace("}", "");
                // "." does not cross line breaks, so this takes the first line up to its last "}".
                // When the whole block sits on one line, that equals the block, and the opening
                // tag is cut at its first "}" instead.
                GarleVexCotentStr = Regex.Match(garleVexContentStart, @"{garlevex:content(.*)}").ToString();
                if (GarleVexCotentStr == garleVexContentStart.Trim()) { GarleVexCotentStr = garleVexContentStart.Split('}')[0] + "}"; }
                if (GarleVexCotentStr == garleVexContentStart.Trim()) { GarleVexCotentStr = garleVexContentStart.Split('}')[0] + "}"; }               
                #region 标签内容判断
                // The vote markup is everything after "voteitems=" up to the next whitespace in
                // the block.
                if (GarleVexCotentStr.IndexOf("voteitems") >= 0) { 
                     outVotes = Regex.Match(garleVexContentStart, @"voteitems=[\S]+").ToString().Replace("voteitems=", ""); 
                }                                
                // photonews keeps rows with a picture value that is neither empty nor 'n'. The
                // word cannot sit at index 0 because the tag starts with "{".
                if (GarleVexCotentStr.IndexOf("photonews") > 0)
                {
                    where += " And CallalorTp <> '' And CallalorTp <> 'n'";
                }
                if (GarleVexCotentStr.IndexOf("videonews") > 0)
                {
                    where += " And CallalorSp <> '' And CallalorSp <> 'n'";
                }
                // random puts the random expression in front of the ORDER BY fields, so the sort
                // fields only break ties.
                if (GarleVexCotentStr.IndexOf("random") > 0)
                {
                    jiantest = true;
                }
                if (jiantest)
                { 
                    switch (jisusj)
                    {
                        case "1":
                            orderChange0 = " NEWID(),"; break;
                        case "2":
                            orderChange0 = " rnd(CallalorId)," ; break;
                    }
                }
                // space=0 means the current request's space. Quotes are doubled before the value
                // goes into the literal.
                if (garleVexContentStart.IndexOf("space") >= 0)
                {
                    if (outSpace.Trim() == "0") outSpace = Dkj;
                    where = where + " And CallalorYh='" + outSpace.Replace("'", "''") + "' ";

                }
                // The tag's search word enables keyword matching. When the keyword is empty the
                // search tag still applies its class rules, without any LIKE clause.
                if (GarleVexCotentStr.IndexOf("search") > 0)
                { 
                    ifsearch = "1";
                    websafe.OutFeiFa(outs, "");
                    if (outs.Trim().Length > 0)
                    {
                        where = where + " And (CallalorMc like '" + css + outs.Replace("'", "''") + css + "' or  CallalorGjc like '" + css + outs.Replace("'", "''") + css + "')";
                    }
                }
                #endregion                
                // Normalises the column id before the branch test below. Any column, big class,
                // small class, search or space selection takes the first branch.
                outSjl = AldaRaFun.AldaRaGetNum(outSjl).ToString();
                if ((outSjl != "") || (outDlb != "0") || (outXlb != "0") ||(ifsearch=="1") || (garleVexContentStart.IndexOf("space") > 0))
                {
                    #region 所在栏目、大类别、子类别
                    // Looks up the column name and a DYj link for [content:outtopmc] and
                    // [content:outtopurl].
                    if ((outSjl.Length > 0))                    
                    {
                        sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + outSjl;
                        outTopwz = AldaRaData.GetFieldValue(sql, "CallalorMc");
                        outTopurl = BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DYj=" + outSjl;
                    }
                    // The big class row is checked to exist before its name, parent column, top
                    // name and top link are read.
                    if ((outDlb != "0") && (!String.IsNullOrEmpty (outDlb)))
                    {
                        sql = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + outDlb;
                        if (AldaRaData.CountCmd(sql) > 0)
                        {
                            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorId=" + outDlb;
                            outDlbmc = AldaRaData.GetFieldValue(sql, "CallalorMc");
                            // outsjl, in lower case, is a separate variable from outSjl. It holds
                            // the parent column id read from the class row, and the top name and
                            // URL are rebuilt from it.
                            sql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + outDlb;
                            outsjl = AldaRaData.GetFieldValue(sql, "CallalorLb");
                            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + outsjl;
                            outTopwz = AldaRaData.GetFieldValue(sql, "CallalorMc");
                            outTopurl = BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DYj=" + outsjl;
                            outDlburl = BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DYj=" + outsjl + "&DEj=" + outDlb;
                        }
                    }
                    // Small class names come from CallalorWzLb. When no big class was given, the
                    // small class's CallalorDlb supplies it, and the big class's parent column
                    // supplies the top name and URL.
                    if ((outXlb != "0") && (!String.IsNullOrEmpty(outXlb)))
                    {
                        sql = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + outXlb;
                        if (AldaRaData.CountCmd(sql) > 0)
                        {
                            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + outXlb;
                            outXlbmc = AldaRaData.GetFieldValue(sql, "CallalorMc");
                            if (outDlb == "0")
                            {
                                sql = "select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + outXlb;
                                outDlb = AldaRaData.GetFieldValue(sql, "CallalorDlb");
                            }
                            sql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + outDlb;
                            outsjl = AldaRaData.GetFieldValue(sql, "CallalorLb");
                            sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + outsjl;
                            outTopwz = AldaRaData.GetFieldValue(sql, "CallalorMc");
                            outTopurl = BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DYj=" + outsjl;
                            outXlburl = BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?Dsj=" + outXlb;
                            where = where + " And CallalorLb=" + outXlb;
                        }

                    }
                    else
                    {
                        // Without a valid small class, the small class link falls back to a Dej
                        // link on the big class.
                        if ((outsjl != "0") || (outDlb != "0"))
                        {
                            outXlburl = BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?Dej=" + outDlb;
                        }
                    }

                    #endregion
                    #region 内容为子栏目时及内容显示方式及为搜索编排选项
                    // Each flag word adds a required 'y' column: donforgd for CallalorGd, donfortj
                    // for CallalorTj and donfortt for CallalorTt.
                    if (GarleVexCotentStr.IndexOf("donforgd") >= 0)
                    {
                        where = where + " And CallalorGd='y'";
                    }
                    if (GarleVexCotentStr.IndexOf("donfortj") >= 0)
                    {
                        where = where + " And CallalorTj='y'";
                    }
                    if (GarleVexCotentStr.IndexOf("donfortt") >= 0)
                    {
                        where = where + " And CallalorTt='y'";
                    }
                    // donforts is declared outside the loop, so once a block sets it, later blocks
                    // also get outDgjUrl. Without it, outDgjUrl stays "" and article links are
                    // relative "?Did=" links.
                    if (GarleVexCotentStr.IndexOf("donforts") >= 0)
                    {
                        donforts = true;
                    }
                    if (donforts)
                    { outDgjUrl = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl; }
                    #endregion 
                    #region 排序处理
                    // Multi-field order. Each field takes the sort word at the same position, and
                    // fields past the last sort word reuse the last one. With only one sort word,
                    // every field gets it, or "desc" when there is none.
                    if (orderChange.IndexOf('|') > 0)
                    {
                        orderBy = "";
                        ii = 0;
                        while (ii < orderChange.Split('|').Length)
                        {
                            orderBy = orderBy + ", " + orderChange.Split('|')[ii];
                            if (orderTy.IndexOf('|') > 0)
                            {
                                // Example: order=callalorsj|callalorid with sort=desc|asc builds
                                // ", callalorsj" + DVarSpace + "desc" + ", callalorid" + DVarSpace
                                // + "asc".
                                if (ii < orderTy.Split('|').Length - 1) { orderBy = orderBy + AllVar.DVarSpace + orderTy.Split('|')[ii]; }
                                else { orderBy = orderBy + AllVar.DVarSpace + orderTy.Split('|')[orderTy.Split('|').Length - 1]; }
                            }
                            else
                            {
                                if (orderTy.Length == 0) { orderBy = orderBy + "  desc"; }
                                else { orderBy = orderBy + AllVar.DVarSpace + orderTy; }
                            }
                            ii++;
                        }
                        // Remove(0, 1) drops the leading comma, and orderChange0 is put in front,
                        // for example " NEWID(),".
                        orderBy = " Order By " + orderChange0 + orderBy.Remove(0, 1);
                    }
                    else
                    {
                        // A single order value is used only when it contains lower-case
                        // "callalor". Anything else sorts by CallalorSj, and the direction
                        // defaults to desc.
                        if ((orderChange.Length.ToString() == "0") || (orderChange.IndexOf("callalor") == -1))
                        {
                            orderBy = " Order By " + orderChange0 + " CallalorSj";
                        }
                        else { orderBy = " Order By " + orderChange0 + orderChange; }
                        if (orderTy == "") { orderBy = orderBy + " desc"; }
                        else { orderBy = orderBy + " " + orderTy; }
                    }
                    #endregion
                    #region 内容编排
                    // The filter is counted first, and the block becomes an empty string when no
                    // row matches.
                    sql = "select Count(*) from " + AllVar.SjkQz() + "CallalorWzLr";
                    sql = sql + where;
                    if (AldaRaData.CountCmd(sql) > 0)
                    {
                        // What is left is the inner row template, without the opening and closing
                        // tags. It is filled once per row.
                        GarleVexCotentStr = garleVexContentStart.Replace(GarleVexCotentStr, "").Replace("{/garlevex:content}", "");
                        // Each [content:callalorXxx] placeholder adds "callalorXxx" as a selected
                        // column, unless options already contains that exact text. The check is
                        // case-sensitive.
                        cs = Regex.Matches(garleVexContentStart, @"\[content:callalor(\w+)]");
                        ii = 0;
                        while (ii < cs.Count)
                        {
                            garleVexContentMid = cs[ii];
                            outSx = garleVexContentMid.Groups[1].Value;
                            if (garleVexContentMid.Success)
                            {
                                if (options == "")
                                {
                                    options = "callalor" + outSx;
                                }
                                else
                                {
                                    if (options.IndexOf("callalor" + outSx) == -1)
                                    {
                                        options = options + ",callalor" + outSx;
                                    }
                                }
                            }
                            else
                            { return CallalorLr; }
                            ii++;
                        }
                        // Removes from the extra column list any ",name" already in options, so
                        // the same column text is not selected twice.
                        int iii = 0;
                        while (iii < options.Split(',').Length)
                        {
                            outSjkstr = outSjkstr.Replace("," + options.Split(',')[iii], "");
                            iii = iii + 1;
                        }

                        // Without paging: a single select with the optional Top, and the URL
                        // column is added when no placeholder asked for it.
                        if (outy == "0")
                        {
                            if (options.IndexOf("callalorurl") == -1) { options = options + ",CallalorUrl"; }
                            if (ifsearch == "1") 
                            {                                  
                                sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr ";
                            }
                            else
                            { 
                                sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb  from " + AllVar.SjkQz() + "CallalorWzLr "; 
                            }
                            sql = sql + where + orderBy; 
                        }
                        else
                        {
                            // Page 1 of a paged block needs no skipping, so it uses the same
                            // single select.
                            if (Dym == "1")
                            {                                 
                                if (options.IndexOf("callalorurl") == -1) { options = options + ",CallalorUrl"; }
                                if (ifsearch == "1")
                                {  
                                    sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr "; 
                                }
                                else
                                { 
                                    sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb  from " + AllVar.SjkQz() + "CallalorWzLr  "; 
                                }
                                sql = sql + where + orderBy; ;
                            }
                            else
                            {
                                // The page size is the Top value, or 10 when there is none. " Top
                                // 8 " gives "8".
                                if ((strNumSort.Replace("Top", "").Trim() != "0") && !string.IsNullOrEmpty(strNumSort.Replace("Top", "").Trim()))
                                    {num = strNumSort.Replace("Top", "").Trim(); }
                                else
                                    {num = "10"; }
                                if ((garleVexContentStart.IndexOf("pageno") > 0))
                                {
                                    sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr";
                                    sql = sql + where;
                                    outAllNum = FennoNor.AldaRaData.CountCmd(sql).ToString();
                                    // Pages = (rows - 1) / size + 1 in integer math. 23 rows at 10
                                    // per page gives 22/10+1 = 3. A larger Dym is cut back to the
                                    // last page.
                                    outAllPageNum = ((Convert.ToInt32(outAllNum.ToString()) - 1) / Convert.ToInt32(num.ToString()) + 1).ToString();
                                    if (Convert.ToInt32(Dym) > Convert.ToInt32(outAllPageNum.ToString())) { Dym = outAllPageNum.ToString(); }
                                }
                                if (options.IndexOf("callalorurl") == -1) { options = options + ",CallalorUrl"; }
                                if (ifsearch == "1")
                                {                                    
                                    sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + ",CallalorLmh As CallalorYjbh,CallalorDlb,CallalorLb from " + AllVar.SjkQz() + "CallalorWzLr  "; 
                                }
                                else
                                {
                                    sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + "  from " + AllVar.SjkQz() + "CallalorWzLr"; 
                                }
                                // Page Dym skips the first (Dym-1)*num ids in the same filter and
                                // order. For Dym 3 and num 10, the subquery excludes the Top 20
                                // ids, so Top 10 then returns rows 21 to 30.
                                ss = where + ((ConStart.IndexOf("pageno") > 0) ? " And CallalorId Not In(select Top " + ((Convert.ToInt32(Dym) - 1) * Convert.ToInt32(num.ToString())).ToString() + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr  " + where + orderBy + ") " : " ");
                                sql = sql + ss + orderBy;
                            }
                        }
                        // Every row renders one copy of the inner template. hegri counts rendered
                        // rows from 0.
                        using (DataTable hegristable = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            int hegri = 0;
                            foreach (DataRow hegrow in hegristable.Rows)
                            {
                                // Search and space blocks link the small class from each row's own
                                // CallalorLb, not from the tag.
                                if (ifsearch == "1") { 
                                    outXlburl = outDgjUrl + "?Dsj=" + hegrow["CallalorLb"].ToString(); 
                                }
                                if (outSpace.Length>0) {
                                    outXlburl = outDgjUrl + "?Dsj=" + hegrow["CallalorLb"].ToString(); 
                                }
                                string outYh = hegrow["CallalorYh"].ToString();
                                // Link to the row's space, built with get=4 through SetUrlValue
                                // like the other links.
                                string outKjlb = AldaRaGetSub.SetUrlValue(BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + outYh, Gh, "");
                                CallalorVoteYn = hegrow["CallalorVoteYn"].ToString().Trim();
                                outWzId = hegrow["CallalorId"].ToString();
                                // The article link defaults to outDgjUrl plus "?Did=" and the id.
                                // A stored CallalorUrl longer than 10 characters replaces it.
                                outSx = outDgjUrl + "?Did=" + outWzId;
                                CallalorUrl = AldaRaFun.AldaRaObjectToString(hegrow["CallalorUrl"]);
                                // A leading "../" is removed from stored video and picture paths,
                                // so they can be joined to PubWebUrl further down.
                                outSp = AldaRaFun.AldaRaObjectToString(hegrow["CallalorSp"]).Replace("../", "");
                                outTpUrl = AldaRaFun.AldaRaObjectToString(hegrow["CallalorTp"]).Replace("../", "");
                                // Without a looked-up small class name, the name comes from the
                                // row's BeltedorSjflm subquery column.
                                if (outXlbmc.Trim().Length  == 0)                            
                                { outXlbmc = hegrow["BeltedorSjflm"].ToString(); }
                                // Needs a date in OutCallalorSj that Convert.ToDateTime can parse.
                                // A NULL value becomes "" and throws a FormatException. The date
                                // is reformatted as yyyy-MM-dd and then split into year, month and
                                // day.
                                outSjYyr = Convert.ToDateTime(hegrow["OutCallalorSj"].ToString()).ToString("yyyy-MM-dd");
                                outYear = Convert.ToDateTime(outSjYyr).ToString("yyyy");
                                outMonth = Convert.ToDateTime(outSjYyr).ToString("MM");
                                outDay = Convert.ToDateTime(outSjYyr).ToString("dd");
                                outXzurl = hegrow["CallalorXzdz"].ToString();
                                if (CallalorUrl.Length > 10)
                                {
                                    outSx = CallalorUrl;
                                }                            
                                // Per-article counter page, used for [content:iframeurl].
                                string outCount = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?wzid=" + outWzId;                         
                                show = GarleVexCotentStr.Replace("[content:iframeurl]", outCount);
                                show = show.Replace("[content:outwzid]", outWzId);
                                show = show.Replace("[content:outsjyyr]", outSjYyr);
                                show = show.Replace("[content:outsjyear]", outYear);
                                show = show.Replace("[content:outsjmonth]", outMonth);
                                show = show.Replace("[content:outsjday]", outDay);
                                show = show.Replace("[content:outxlbmc]", outXlbmc);
                                show = show.Replace("[content:outxlburl]", AldaRaGetSub.SetUrlValue(outXlburl, Gh, ""));
                                show = show.Replace("[content:outdlbmc]", outDlbmc);
                                show = show.Replace("[content:outdlburl]", AldaRaGetSub.SetUrlValue(outDlburl, Gh, ""));
                                show = show.Replace("[content:outlink]", AldaRaGetSub.SetUrlValue(outSx,Gh,""));
                                show = show.Replace("[content:outtopmc]", outTopwz);
                                show = show.Replace("[content:outtopurl]", AldaRaGetSub.SetUrlValue(outTopurl, Gh, ""));
                                // outcountjsq is the 0-based row index and 1outcountjsq the
                                // 1-based one. Two rows give 0,1 and 1,2.
                                show = show.Replace("[content:outcountjsq]", hegri.ToString());
                                show = show.Replace("[content:1outcountjsq]", (hegri + 1).ToString());
                                show = show.Replace("[content:truefalse]", outTf);
                                show = show.Replace("[content:outdownurl]", PubWebUrl + "down.aspx?CallalorKenbest=down&Did=" + outWzId);
                                show = show.Replace("[content:outkjlb]", outKjlb);
                                // Fills the column placeholders by position: the ii-th name in
                                // options is read from column ii. This holds only because options
                                // leads the select list.
                                for (ii = 0; ii < options.Split(',').Length; ii = ii + 1)
                                {
                                    if ("[content:" + options.Split(',')[ii] + "]" == ("[content:callalortp]"))
                                    {
                                        // Only the exact lower-case name callalortp gets the site
                                        // folder put before the stored path.
                                        show = show.Replace("[content:" + options.Split(',')[ii] + "]", Gh.GhCallalorBeltedor.CallalorSsMl + hegrow[ii].ToString());
                                    }
                                    else
                                    {
                                        show = show.Replace("[content:" + options.Split(',')[ii] + "]", hegrow[ii].ToString());
                                    }
                                }
                                // The vote markup appears only when the tag gave voteitems and the
                                // row's CallalorVoteYn is "0". Otherwise the placeholder is
                                // cleared.
                                if (outVotes.Length > 0 && CallalorVoteYn == "0") { show = show.Replace("[content:voteitems]", outVotes); }
                                else { show = show.Replace("[content:voteitems]", ""); }
                                conStart = "{content:playvideo}";
                                conEnd = "{/content:playvideo}";
                                ssss0 = "";
                                ssss = "";
                                // Each pass handles the first {content:playvideo} section. With a
                                // video path longer than 10 characters it keeps the inner text and
                                // fills [playvideo:videourl]. Otherwise it drops the whole
                                // section. Replace changes every identical copy at once.
                                while (true)
                                {
                                    // The end tag must sit past index 20, so an end tag near the
                                    // start of the row text does not count, and the loop stops.
                                    if ((show.IndexOf(conStart) > -1) && (show.IndexOf(conEnd) > 20))
                                    {
                                        if ((show.IndexOf(conStart) > -1) && (show.IndexOf(conEnd) > 20))
                                        {
                                            ssss0 = show.Substring(show.IndexOf(conStart), (show.IndexOf(conEnd) + conEnd.Length) - show.IndexOf(conStart));
                                            ssss = ssss0.Replace(conStart, "").Replace(conEnd, "");
                                            if (outSp.Trim().Length > 10)
                                            {
                                                if (outSp.Substring(0, 7) != "http://") { outSp = PubWebUrl + outSp; }
                                                ssss = ssss.Replace("[playvideo:videourl]", outSp);
                                                show = show.Replace(ssss0, ssss);
                                            }
                                            else
                                            {
                                                show = show.Replace(ssss0, "");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                conStart = "{content:playimages}";
                                conEnd = "{/content:playimages}";
                                ssss0 = "";
                                ssss = "";
                                // Same handling for picture sections with [playimages:imagesurl]
                                // and the row's picture path.
                                while (true)
                                {
                                    if (show.IndexOf(conStart) > -1)
                                    {
                                        if ((show.IndexOf(conStart) > -1) && (show.IndexOf(conEnd) > 20))
                                        {
                                            ssss0 = show.Substring(show.IndexOf(conStart), (show.IndexOf(conEnd) + conEnd.Length) - show.IndexOf(conStart));
                                            ssss = ssss0.Replace(conStart, "").Replace(conEnd, "");
                                            if (outTpUrl.Trim().Length > 10)
                                            {
                                                if (outTpUrl.Substring(0, 7) != "http://") { outTpUrl = PubWebUrl + outTpUrl; }
                                                ssss = ssss.Replace("[playimages:imagesurl]", outTpUrl);
                                                show = show.Replace(ssss0, ssss);
                                            }
                                            else
                                            {
                                                show = show.Replace(ssss0, "");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                conStart = "{content:downfileload}";
                                conEnd = "{/content:downfileload}";
                                ssss0 = "";
                                ssss = "";
                                // Download sections fill [downsoft:downloadurl] with the stored
                                // address and [downsoft:downloadfile] with the down.aspx link for
                                // the article. Without an address longer than 10 characters, the
                                // section is removed.
                                while (true)
                                {
                                    if (show.IndexOf(conStart) > -1)
                                    {
                                        if ((show.IndexOf(conStart) > -1) && (show.IndexOf(conEnd) > 20))
                                        {
                                            ssss0 = show.Substring(show.IndexOf(conStart), (show.IndexOf(conEnd) + conEnd.Length) - show.IndexOf(conStart));
                                            ssss = ssss0.Replace(conStart, "").Replace(conEnd, "");
                                            if (outXzurl.Trim().Length > 10)
                                            {
                                                if (outXzurl.Substring(0, 7) != "http://") { outXzurl = PubWebUrl + outXzurl; }
                                                ssss = ssss.Replace("[downsoft:downloadurl]", outXzurl);
                                                ssss = ssss.Replace("[downsoft:downloadfile]", PubWebUrl + "down.aspx?CallalorKenbest=down&Did=" + outWzId);
                                                show = show.Replace(ssss0, ssss);
                                            }
                                            else
                                            {
                                                show = show.Replace(ssss0, "");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Rendered rows are joined in query order with no separator.
                                wzEnd += show;
                                if (outTf == "0"){outTf = "1";}else{outTf = "0";}
                                hegri = hegri + 1;
                            }
                        }
                    }
                    else
                    {
                        // No matching rows: the block is replaced by nothing.
                        wzEnd = "";
                    }

                    #endregion
                }
                else
                {
                    #region 栏目index内容
                    // Column index branch. column is read from the whole block, not only the
                    // opening tag, and a missing value means 0.
                    outSjl = Regex.Match(garleVexContentStart, @"column=\w+ ").ToString().Replace("column=", "").Trim();
                    if (garleVexContentStart.IndexOf("space") > 0)
                    {
                        // space=0 is replaced here with the request's space, so the check further
                        // down only sees the final value.
                        outSpace = Regex.Match(garleVexContentStart, @"space=\w+ ").ToString().Replace("space=", "").Trim();
                        if (outSpace == "0")
                        {
                            outSpace = Dkj;
                        }
                    }
                    if (string.IsNullOrEmpty(outSjl))
                    { outSjl = "0"; }
                    // Here dyj is matched without regard to case, unlike the first branch.
                    if (outSjl.ToLower() == "dyj") { outSjl = Dyj;}
                    outSjl = AldaRaFun.AldaRaGetNum(outSjl).ToString();
                    if (outSjl != "0" && !string.IsNullOrEmpty(outSjl))
                    {
                        where = where + " And CallalorLmh=" + outSjl;
                    }
                    else { where = where + " And CallalorLmh>0"; }
                    if (GarleVexCotentStr.IndexOf("donforgd") >= 0)
                    {
                        where = where + " And CallalorGd='y'";
                    }
                    if (GarleVexCotentStr.IndexOf("donfortj") >= 0)
                    {
                        where = where + " And CallalorTj='y'";
                    }
                    if (GarleVexCotentStr.IndexOf("donfortt") >= 0)
                    {
                        where = where + " And CallalorTt='y'";
                    }
                    if (GarleVexCotentStr.IndexOf("donforts") >= 0)
                    {
                        donforts = true;
                    }
                    // In this branch the link base also ends with outXlburl.
                    if (donforts)
                    { outDgjUrl = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + outXlburl; }
                    // Same ordering rules as in the first branch: fields joined by "|", sort words
                    // reused from the last, CallalorSj desc by default.
                    if (orderChange.IndexOf('|') > 0)
                    {
                        orderBy = "";
                        ii = 0;
                        while (ii < orderChange.Split('|').Length)
                        {
                            orderBy = orderBy + ", " + orderChange.Split('|')[ii];
                            if (orderTy.IndexOf('|') > 0)
                            {
                                if (ii < orderTy.Split('|').Length - 1) { orderBy = orderBy + AllVar.DVarSpace + orderTy.Split('|')[ii]; }
                                else { orderBy = orderBy + AllVar.DVarSpace + orderTy.Split('|')[orderTy.Split('|').Length - 1]; }
                            }
                            else
                            {
                                if (orderTy.Length == 0) { orderBy = orderBy + "  desc"; }
                                else { orderBy = orderBy + AllVar.DVarSpace + orderTy; }
                            }
                            ii = ii + 1;
                        }
                        orderBy = " Order By " + orderChange0 + orderBy.Remove(0, 1);
                    }
                    else
                    {
                        if ((orderChange.Length.ToString() == "0") || (orderChange.IndexOf("callalor") == -1))
                        {
                            orderBy = " Order By " + orderChange0 + " CallalorSj";
                        }
                        else { orderBy = " Order By " + orderChange0 + orderChange; }
                        if (orderTy == "") { orderBy = orderBy + " desc"; }
                        else { orderBy = orderBy + " " + orderTy; }
                    }
                    if (garleVexContentStart.IndexOf("space") > 0)
                    {
                        if (outSpace.Trim() == "0")
                        {
                            where = where + " And CallalorYh='" + Dkj.Replace("'", "''") + "' ";
                        }
                        else
                        {
                            where = where + " And CallalorYh='" + outSpace.Replace("'", "''") + "' ";
                        }
                    }
                    // An empty count leaves the block empty, as in the first branch.
                    sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr ";
                    sql = sql + where;
                    if (FennoNor.AldaRaData.CountCmd(sql) > 0)
                    {
                        GarleVexCotentStr = garleVexContentStart.Replace(GarleVexCotentStr, "").Replace("{/garlevex:content}", "");
                        cs = Regex.Matches(garleVexContentStart, @"\[content:callalor(\w+)]");
                        ii = 0;
                        while (ii < cs.Count)
                        {
                            garleVexContentMidOld = cs[ii];
                            outSx = garleVexContentMidOld.Groups[1].Value;
                            if (garleVexContentMidOld.Success)
                            {
                                if (options == "")
                                {
                                    options = "callalor" + outSx;
                                }
                                else
                                {
                                    // Here every placeholder is appended without checking options
                                    // for an existing entry.
                                    options = options + ",callalor" + outSx;
                                }
                            }
                            else
                            {
                                return CallalorLr;
                            }
                            ii = ii + 1;
                        }
                        // Without paging, an empty options list selects CallalorMc. CallalorLb,
                        // CallalorDlb, the column id as CallalorYjbh and CallalorUrl are always
                        // added.
                        if (outy == "0") {
                            if (options.Length == 0) { options = "CallalorMc"; }
                            if (options.IndexOf("callalorlb") == -1) { options = options + ",CallalorLb"; }
                            options = options + ",CallalorDlb,CallalorLmh as CallalorYjbh";
                            if (options.IndexOf("callalorurl") == -1) { options = options + ",CallalorUrl"; }
                            sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + "  from " + AllVar.SjkQz() + "CallalorWzLr ";
                            
                            sql = sql + where + orderBy;
                           
                        }
                        else {
                            if(strNumSort.Replace("Top","").Trim()!="0" && !string.IsNullOrEmpty(strNumSort.Replace("Top","").Trim())) {
                                num=strNumSort.Replace("Top","").Trim(); 
                            }
                            else {
                                num="10";
                            }
                            // Same page arithmetic as the first branch, with page size num or 10.
                            if((garleVexContentStart.IndexOf("pageno")>0)){                               
                                sql="select count(CallalorId) from "+AllVar.SjkQz()+"CallalorWzLr ";
                                sql=sql+where;
                                outNum=AldaRaData.CountCmd(sql).ToString();
                                // Dym is first limited to the row count, then to the page count.
                                // 45 rows at 10 per page gives 44/10+1 = 5 pages, so Dym 9 becomes
                                // 5.
                                if (AldaRaFun.AldaRaGetNum(Dym) > AldaRaFun.AldaRaGetNum(outNum)) {
                                    Dym = outNum;
                                }
                                outNum = ((Convert.ToInt32(outNum.ToString()) - 1) / Convert.ToInt32(num.ToString()) + 1).ToString();
                                if (Convert.ToInt32(Dym) > Convert.ToInt32(outNum.ToString())) { Dym = outNum.ToString(); }
                            }
                            // Makes sure a page value of "0" turns into page 1.
                            if (Dym == "0"){ Dym="1";}
                            if ((Dym == "1"))
                            {
                                if (options.IndexOf("callalorlb") == -1) { options = options + ",CallalorLb"; }
                                options = options + ",CallalorDlb,CallalorLmh as CallalorYjbh";
                                if (options.IndexOf("callalorurl") == -1) { options = options + ",CallalorUrl"; }
                                sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + "  from " + AllVar.SjkQz()+"CallalorWzLr ";
                                sql=sql+where+orderBy;
                            }
                            else {
                                if (options.IndexOf("callalorlb") == -1) { options = options + ",CallalorLb"; }
                                options = options + ",CallalorDlb,CallalorLmh as CallalorYjbh";
                                if (options.IndexOf("callalorurl") == -1) { options = options + ",CallalorUrl"; }
                                sql = "select" + strNumSort + AllVar.DVarSpace + options + outSjkstr + "  from " + AllVar.SjkQz()+"CallalorWzLr ";
                                // Skips (Dym-1)*num ids with the same filter and order. For Dym 2
                                // and num 10, it excludes the Top 10 ids.
                                ss = where + " And CallalorId Not In(select Top " + ((Convert.ToInt32(Dym) - 1) * Convert.ToInt32(num.ToString())).ToString() + " CallalorId from " + AllVar.SjkQz()+"CallalorWzLr" + where + orderBy + ") ";
                                sql = sql + ss + orderBy;
                            }
                        }
                        using (DataTable hegristable = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            int hegri = 0;
                            foreach (DataRow hegrow in hegristable.Rows)
                            {
                                CallalorVoteYn = hegrow["CallalorVoteYn"].ToString().Trim();
                                outWzId = hegrow["CallalorId"].ToString();
                                // In this branch video and picture paths are used as stored,
                                // without removing "../".
                                outSp = hegrow["CallalorSp"].ToString();
                                outTpUrl = hegrow["CallalorTp"].ToString();
                                if (outXlbmc.Trim().Length  == 0){outXlbmc = hegrow["BeltedorSjflm"].ToString();}
                                outSjYyr = Convert.ToDateTime(hegrow["OutCallalorSj"].ToString()).ToString("yyyy-MM-dd");
                                outYear = Convert.ToDateTime(outSjYyr).ToString("yyyy");
                                outMonth = Convert.ToDateTime(outSjYyr).ToString("MM");
                                outDay = Convert.ToDateTime(outSjYyr).ToString("dd");
                                CallalorUrl = hegrow["CallalorUrl"].ToString();
                                outSx = outDgjUrl + "?Did=" + outWzId;
                                if (CallalorUrl.Length > 10)
                                {
                                    outSx = CallalorUrl;
                                }
                                string outCount = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?wzid=" + outWzId;                            
                                show = GarleVexCotentStr.Replace("[content:iframeurl]", outCount);
                                show = show.Replace("[content:outwzid]", outWzId);
                                show = show.Replace("[content:outsjyyr]", outSjYyr);
                                show = show.Replace("[content:outsjyear]", outYear);
                                show = show.Replace("[content:outsjmonth]", outMonth);
                                show = show.Replace("[content:outsjday]", outDay);
                                show = show.Replace("[content:outxlbmc]", outXlbmc);
                                show = show.Replace("[content:outxlburl]", AldaRaGetSub.SetUrlValue(outXlburl, Gh, ""));
                                show = show.Replace("[content:outdlbmc]", outDlbmc);
                                show = show.Replace("[content:outdlburl]", AldaRaGetSub.SetUrlValue(outDlburl, Gh, ""));
                                show = show.Replace("[content:outlink]", AldaRaGetSub.SetUrlValue(outSx,Gh,""));
                                show = show.Replace("[content:outtopmc]", outTopwz);
                                show = show.Replace("[content:outtopurl]", AldaRaGetSub.SetUrlValue(outTopurl, Gh, ""));
                                show = show.Replace("[content:outcountjsq]", hegri.ToString());
                                show = show.Replace("[content:1outcountjsq]", (hegri + 1).ToString());
                                show = show.Replace("[content:truefalse]", outTf);
                                show = show.Replace("[content:outdownurl]", PubWebUrl + "down.aspx?CallalorKenbest=down&Did=" + outWzId);
                                // [content:outculxs] becomes a script tag that loads the counter
                                // page with Lx=xs for this article.
                                show = show.Replace("[content:outculxs]", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=xs&Wzid=" + outWzId + "\"></script>");
                                for (ii = 0; ii < options.Split(',').Length; ii = ii + 1)
                                {
                                    // The body column callalorlr goes through
                                    // BeltedorDataProcess.DoConentAddLink before it is put in, and
                                    // the other columns go in as read.
                                    string s = hegrow[ii].ToString();
                                    if (options.Split(',')[ii].ToLower() == "callalorlr")
                                    {
                                        s = BeltedorDataProcess.DoConentAddLink(s, Gh);
                                    }
                                    if ("[content:" + options.Split(',')[ii] + "]" == ("[content:callalortp]"))
                                    {
                                        show = show.Replace("[content:" + options.Split(',')[ii] + "]", Gh.GhCallalorBeltedor.CallalorSsMl + s);
                                    }
                                    else
                                    {
                                        show = show.Replace("[content:" + options.Split(',')[ii] + "]", s);
                                    }
                                }
                                if (outVotes.Length > 0 && CallalorVoteYn == "0") { show = show.Replace("[content:voteitems]", outVotes); }
                                else { show = show.Replace("[content:voteitems]", ""); }
                                conStart = "{content:playvideo}";
                                conEnd = "{/content:playvideo}";
                                ssss0 = "";
                                ssss = "";
                                // The same section passes as above fill video, picture and
                                // download sections for this row, or remove them.
                                while (true)
                                {
                                    if ((show.IndexOf(conStart) > -1) && (show.IndexOf(conEnd) > 20))
                                    {
                                        if ((show.IndexOf(conStart) > -1) && (show.IndexOf(conEnd) > 20))
                                        {
                                            ssss0 = show.Substring(show.IndexOf(conStart), (show.IndexOf(conEnd) + conEnd.Length) - show.IndexOf(conStart));
                                            ssss = ssss0.Replace(conStart, "").Replace(conEnd, "");
                                            if (outSp.Trim().Length > 10)
                                            {
                                                if (outSp.Substring(0, 7) != "http://") { outSp = PubWebUrl + outSp; }
                                                ssss = ssss.Replace("[playvideo:videourl]", outSp);
                                                show = show.Replace(ssss0, ssss);
                                            }
                                            else
                                            {
                                                show = show.Replace(ssss0, "");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                conStart = "{content:playimages}";
                                conEnd = "{/content:playimages}";
                                ssss0 = "";
                                ssss = "";
                                while (true)
                                {
                                    if (show.IndexOf(conStart) > -1)
                                    {
                                        if ((show.IndexOf(conStart) > -1) && (show.IndexOf(conEnd) > 20))
                                        {
                                            ssss0 = show.Substring(show.IndexOf(conStart), (show.IndexOf(conEnd) + conEnd.Length) - show.IndexOf(conStart));
                                            ssss = ssss0.Replace(conStart, "").Replace(conEnd, "");
                                            if (outTpUrl.Trim().Length > 10)
                                            {
                                                if (outTpUrl.Substring(0, 7) != "http://") { outTpUrl = PubWebUrl + outTpUrl; }
                                                ssss = ssss.Replace("[playimages:imagesurl]", outTpUrl);
                                                show = show.Replace(ssss0, ssss);
                                            }
                                            else
                                            {
                                                show = show.Replace(ssss0, "");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                conStart = "{content:downfileload}";
                                conEnd = "{/content:downfileload}";
                                ssss0 = "";
                                ssss = "";
                                while (true)
                                {
                                    if (show.IndexOf(conStart) > -1)
                                    {
                                        if ((show.IndexOf(conStart) > -1) && (show.IndexOf(conEnd) > 20))
                                        {
                                            ssss0 = show.Substring(show.IndexOf(conStart), (show.IndexOf(conEnd) + conEnd.Length) - show.IndexOf(conStart));
                                            ssss = ssss0.Replace(conStart, "").Replace(conEnd, "");
                                            if (outXzurl.Trim().Length > 10)
                                            {
                                                if (outXzurl.Substring(0, 7) != "http://") { outXzurl = PubWebUrl + outXzurl; }
                                                ssss = ssss.Replace("[downsoft:downloadurl]", outXzurl);
                                                ssss = ssss.Replace("[downsoft:downloadfile]", PubWebUrl + "down.aspx?CallalorKenbest=down&Did=" + outWzId);
                                                show = show.Replace(ssss0, ssss);
                                            }
                                            else
                                            {
                                                show = show.Replace(ssss0, "");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Rows are joined as above. This branch does not alternate outTf,
                                // so [content:truefalse] keeps its current value.
                                wzEnd += show;
                                hegri = hegri + 1;
                            }
                        }
                    }
                    else
                    {
                        wzEnd = "";
                    }
                    #endregion
                }
                // Every identical copy of the block in the template gets the same output, which is
                // why the next search starts over from the beginning.
                CallalorLr = CallalorLr.Replace(garleVexContentStart, wzEnd);
                wzEnd = "";
                ifsearch = "0";
                // Looks for the next block in the changed text and trims it to its first closing
                // tag, as before the loop.
                garleVexContentMatc = Regex.Match(CallalorLr, garleVexContentPattern);
                garleVexContentStart = garleVexContentMatc.ToString();
                if (garleVexContentStart.Length > (garleVexContentStart.IndexOf(garleVexContentEnd) + garleVexContentEnd.Length))
                {
                    garleVexContentStart = garleVexContentStart.Substring(0, (garleVexContentStart.IndexOf(garleVexContentEnd) + garleVexContentEnd.Length));
                }
            }
            #endregion
            // Text outside the blocks is returned unchanged.
            return CallalorLr;
        }
        #endregion

    }
}
