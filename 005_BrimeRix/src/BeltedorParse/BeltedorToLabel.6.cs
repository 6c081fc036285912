/*
 * Finds each {aldara:pageno}…{/aldara:pageno} block in a page template, one at a time. For each
 * block it reads attributes from the opening tag and builds a SQL where clause against the article
 * table CallalorWzLr, or the comment table CallalorWzPl when the tag says comment. It counts the
 * matching rows and works out the page count from the per-page number. It then fills the link and
 * count placeholders, expands every {pagenum:N} sub-block into a window of page links, and swaps
 * the block for the result. Many locals are declared before the loop, so their values carry from
 * one block into the next.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Web;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// Implements IBeltedorToLabel. It renders paging tags inside page templates.
    /// </summary>
    public class BeltedorToLabel : TalraRa.BeltedorInterface.IBeltedorToLabel
    {
        #region 错误表
        /// <summary>
        /// Replaces every {aldara:pageno} block in CallalorLr with navigation links, page-number
        /// lists and counts. The filters come from the tag attributes and from the current request
        /// values in Hegr and Gh. A block with no matching records is removed.
        /// </summary>
        public string GarleVexPageNoOne(String CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // The request values are read once as strings. Tag keywords such as dej, dsj and dyj
            // are swapped for these values, and Did and Dym feed the link and page logic.
            string FunDyj = Hegr.Dyj.ToString();
            String FunDej = Hegr.Dej.ToString();
            String FunDsj = Hegr.Dsj.ToString();
            string FunDid = Hegr.Did.ToString();
            string FunDym = Hegr.Dym.ToString();
            String FunDzj = Hegr.Dzj.ToString();
            String FunDlr = Hegr.Dlr.ToString();
            String FunDzl = Hegr.Dzl.ToString();
            String FunDzt = Hegr.Dzt.ToString();
            String FunDjc = Hegr.CallalorGjc.ToString();

            // Used when a space attribute is "0": the block then filters on the current request's
            // space value instead.
            string FunSapce = Hegr.Space;

            // FunSjkTpf is placed on both sides of the search keyword inside the like pattern
            // built further down.
            string FunGjc, FunSjkTpf = TalraRa.BeltedorSqlAcsFun.FunGetSjkTpf();
            // FunClassName, FunSmallClass and FunColumnName are declared outside the loop. A block
            // without a bigclass or smallclass attribute reuses the value left by the block before
            // it.
            string FunClassName = "", FunColumnName = "", FunSearchHtml, FunBigClass, FunSmallClass = "", FunZhuangTai = "0", FunReplaceHtml;
            string FunBeltedorAcs = "0", BeltedorSerach = "0", FunCommentHtmlQz = "", FunCommentHtmlTemp = "";
            // FunPageHtml is built by appending to itself, so it is cleared after every block
            // further down. FunPageCount2 holds the per-page divisor for the page-count formula.
            String FunPageCount = "0", FunPageCount2 = "0", FunPageToNumCount = "", FunPageHtml = "";
            string FunPages = "0", FunToStr = "", FunFrontStr = "", FunNextStr = "", FunLastStr = "";
            string FunSel = "", FunToGetNum = "", FunBeltedorOrderSort = "", FunBeltedorOrder = "";
            string FunPageNoStr = "0", FunDoneHtml = "";
            // Only CallalorId is selected.
            FunSel = "CallalorId";
            // Receives the Order By clause built from the order and sort attributes.
            string FunOrderByPage = "";
            // Every generated navigation link starts from this default file path, with query
            // parameters added after it.
            string FunDefauteFilePath = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();
            int FunI = 0;

            Match FunBeltedorFunFirstRe;
            string FunFunBeltedorHtmlCode = "";

            // [\D|\d] matches any character, including newlines, so the greedy + runs to the last
            // closing tag in the template. The next check cuts the match back to the first closing
            // tag, so only one block is handled at a time.
            FunBeltedorFunFirstRe = Regex.Match(CallalorLr, "{aldara:pageno" + "[\\D|\\d]+" + "{/aldara:pageno}");
            FunFunBeltedorHtmlCode = FunBeltedorFunFirstRe.ToString();
            if (FunFunBeltedorHtmlCode.Length > FunFunBeltedorHtmlCode.IndexOf("{/aldara:pageno}") + "{/aldara:pageno}".Length)
                FunFunBeltedorHtmlCode = FunFunBeltedorHtmlCode.Substring(0, FunFunBeltedorHtmlCode.IndexOf("{/aldara:pageno}") + "{/aldara:pageno}".Length);
            // FunDoneHtml collects every block text already handled. If the same text turns up
            // again after a replacement, the loop stops instead of running forever.
            while (FunBeltedorFunFirstRe.Success && FunDoneHtml.IndexOf(FunFunBeltedorHtmlCode) == -1)
            {


                // Re-read for each block, because a block with an empty or "0" page number gets
                // the default of 1 below.
                FunDym = Hegr.Dym.ToString();

                // Makes sure the working block ends at its own first {/aldara:pageno}, even when
                // the match ran further.
                FunFunBeltedorHtmlCode = FunFunBeltedorHtmlCode.Substring(0, FunFunBeltedorHtmlCode.IndexOf("{/aldara:pageno}") + "{/aldara:pageno}".Length);
                FunDoneHtml += FunFunBeltedorHtmlCode;
                // FunToStr holds the opening tag up to its first "}", so the keyword checks below
                // look only at the tag and not at the template body. The variable is reused later
                // for the last-page link.
                FunToStr = FunFunBeltedorHtmlCode.Substring(0, FunFunBeltedorHtmlCode.IndexOf("}") + 1);


                // BeltedorSerach, FunCommentHtmlQz and FunZhuangTai are not reset
                // inside the loop. A value set by one block carries into later blocks on the same
                // page. FunBeltedorAcs is set again for each block.
                FunBeltedorAcs = "0";
                // A tag containing "comment" switches the block to comments: other filters, the
                // CallalorWzPl table and Get=2/Did links.
                if (FunToStr.IndexOf("comment") > 0)
                    FunBeltedorAcs = "1";

                // The search keyword comes from Hegr.CallalorGjc. When that is empty, it falls
                // back to AldaRaRequest with the name "CallalorGjc".
                if (FunToStr.IndexOf("search") > 0)
                {

                    BeltedorSerach = "1";
                    if (string.IsNullOrEmpty(FunDjc))
                        FunDjc = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorGjc", 0);
                }


                // FunToStr always starts with "{aldara:pageno", so this check always passes.
                // FunPages becomes "1", and a missing or zero page number becomes page 1.
                if (FunToStr.IndexOf("pageno") > 0)
                {
                    FunPages = "1";
                    if (FunDym == "0" || string.IsNullOrEmpty(FunDym))
                        FunDym = "1";
                }
                // Takes the word after num=, drops any "sort" text that got into it, and turns it
                // into a number. When the result is "0", ten records per page is used.
                FunToGetNum = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(FunFunBeltedorHtmlCode, "num=(\\w+)\\W+").ToString().Replace("num=", "").Replace("sort", "").Trim()).ToString();
                if (FunToGetNum == "0")
                    FunToGetNum = "10";

                // Comment blocks take their classes from the request (Dej, Dsj). Their class and
                // article filters are added later, once the class is found in CallalorWzlm.
                if (FunBeltedorAcs == "1")
                {
                    FunClassName = FunDej;
                    FunSmallClass = FunDsj;
                    FunSearchHtml = " Where CallalorYn<>'' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                }
                else
                {
                    // Article blocks start from published rows (CallalorYn='y') with a positive
                    // CallalorLmh in the current language.
                    FunSearchHtml = " Where CallalorYn='y' And CallalorLmh > 0 and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    // The excluded-menu lists depend on whether the current directory equals
                    // SysGetPcDir. Each list is pasted as-is into a "not in (...)" clause, and
                    // empty lists are skipped so no empty "in ()" is produced.
                    if (Gh.BeltedorGetPcSjDir == TalraRa.AllVar.SysGetPcDir)
                    {
                        if (Gh.BeltedorPcYjlmMenu.Trim().Length > 0)
                            FunSearchHtml = FunSearchHtml + " and CallalorLmh not in (" + Gh.BeltedorPcYjlmMenu + ")";
                        if (Gh.BeltedorPcEjlmMenu.Trim().Length > 0)
                            FunSearchHtml = FunSearchHtml + " and CallalorDlb not in (" + Gh.BeltedorPcEjlmMenu + ")";
                        if (Gh.BeltedorPcSjlmMenu.Trim().Length > 0)
                            FunSearchHtml = FunSearchHtml + " and CallalorLb not in (" + Gh.BeltedorPcSjlmMenu + ")";
                    }
                    else
                    {
                        if (Gh.BeltedorSjYjlmMenu.Trim().Length > 0)
                            FunSearchHtml = FunSearchHtml + " and CallalorLmh not in (" + Gh.BeltedorSjYjlmMenu + ")";
                        if (Gh.BeltedorSjEjlmMenu.Trim().Length > 0)
                            FunSearchHtml = FunSearchHtml + " and CallalorDlb not in (" + Gh.BeltedorSjEjlmMenu + ")";
                        if (Gh.BeltedorSjSjlmMenu.Trim().Length > 0)
                            FunSearchHtml = FunSearchHtml + " and CallalorLb not in (" + Gh.BeltedorSjSjlmMenu + ")";
                    }
                    // photonews and videonews keep only rows whose image (CallalorTp) or video
                    // (CallalorSp) field is neither empty nor 'n'.
                    if (FunToStr.IndexOf("photonews") > 0)
                        FunSearchHtml += " And CallalorTp<>'' And CallalorTp<>'n' ";
                    if (FunToStr.IndexOf("videonews") > 0)
                        FunSearchHtml += " And CallalorSp<>'' And CallalorSp<>'n' ";

                    // The bigclass regex needs a space after the value, for example "bigclass=12
                    // ". The keyword "dej" means the current request's Dej. A value that is not
                    // zero filters CallalorDlb; zero adds the always-true CallalorDlb>=0.
                    if (FunFunBeltedorHtmlCode.IndexOf("bigclass=") > 1)
                    {
                        FunClassName = Regex.Match(FunFunBeltedorHtmlCode, "bigclass=\\w+ ").ToString().Replace("bigclass=", "").Trim();
                        if (FunClassName == "dej")
                            FunClassName = FunDej;
                        FunClassName = AldaRaSub.AldaRaFun.AldaRaGetNum(FunClassName).ToString();
                        if (FunClassName != "0" && !string.IsNullOrEmpty(FunClassName))
                            FunSearchHtml = FunSearchHtml + " And CallalorDlb=" + FunClassName;
                        else
                            FunSearchHtml += " And CallalorDlb>=0";
                    }
                    else
                    {
                        // With no bigclass attribute, the previous value, or "" on the first
                        // block, is only turned into a number.
                        FunClassName = AldaRaSub.AldaRaFun.AldaRaGetNum(FunClassName).ToString();
                    }

                    // Works like bigclass but filters CallalorLb, with "dsj" meaning the request's
                    // Dsj. A zero value adds no filter.
                    if (FunFunBeltedorHtmlCode.IndexOf("smallclass=") > 1)
                    {
                        FunSmallClass = Regex.Match(FunFunBeltedorHtmlCode, "smallclass=\\w+ ").ToString().Replace("smallclass=", "").Trim();
                        if (FunSmallClass == "dsj")
                            FunSmallClass = FunDsj;
                        FunSmallClass = AldaRaSub.AldaRaFun.AldaRaGetNum(FunSmallClass).ToString();
                        if (FunSmallClass != "0" && !string.IsNullOrEmpty(FunSmallClass))
                            FunSearchHtml = FunSearchHtml + " And CallalorLb=" + FunSmallClass;
                        else
                            FunSearchHtml += " ";
                    }
                    else
                    {
                        FunSmallClass = AldaRaSub.AldaRaFun.AldaRaGetNum(FunSmallClass).ToString();
                    }
                    // records= sets a maximum record count. It limits FunPageCount later, unless
                    // it is "0".
                    if (FunFunBeltedorHtmlCode.IndexOf("records=") > 1)
                    {
                        FunZhuangTai = Regex.Match(FunFunBeltedorHtmlCode, "records=\\w+ ").ToString().Replace("records=", "").Trim();
                    }
                    // The greedy match runs to the last space in the block. Splitting on spaces
                    // keeps only the first word, so "sort=asc|desc order=…" gives "asc|desc".
                    FunBeltedorOrderSort = Regex.Match(FunFunBeltedorHtmlCode, "sort=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("sort=", "");
                    // The greedy match runs to the last "}" in the block, and Split('}')[0] keeps
                    // the text up to the first "}". So "order=callalorsj|callalorid}" gives
                    // "callalorsj|callalorid".
                    FunBeltedorOrder = Regex.Match(FunFunBeltedorHtmlCode, "order=[\\s\\S]*.}").ToString().Replace("order=", "").Split('}')[0].Replace("}", "");

                    FunColumnName = Regex.Match(FunFunBeltedorHtmlCode, "column=\\w+ ").ToString().Replace("column=", "").Trim();

                    if (String.IsNullOrEmpty(FunColumnName))
                        FunColumnName = "";
                    // "dyj" (in any case) means the request's Dyj. After AldaRaGetNum,
                    // FunColumnName is a number string used for the CallalorLmh filter.
                    if (FunColumnName.ToLower() == "dyj")
                        FunColumnName = FunDyj;
                    FunColumnName = AldaRaSub.AldaRaFun.AldaRaGetNum(FunColumnName).ToString();

                    FunCommentHtmlQz = Regex.Match(FunFunBeltedorHtmlCode, "space=\\w+ ").ToString().Replace("space=", "").Trim();
                    // A space value filters on CallalorYh. Single quotes are doubled so the value
                    // stays inside its SQL string literal.
                    if (FunCommentHtmlQz.Trim().Length > 0 && !String.IsNullOrWhiteSpace(FunCommentHtmlQz))
                    {
                        if (FunCommentHtmlQz.Trim() == "0")
                            FunCommentHtmlQz = FunSapce;
                        FunSearchHtml = FunSearchHtml + " And CallalorYh='" + (FunCommentHtmlQz ?? "").Replace("'", "''") + "' ";
                    }
                }

                // The pattern has no newline match, so it stops at the last "}" on the tag's line.
                // When the whole block sits on one line, the match equals the block and is cut
                // back to the opening tag. For example, "{aldara:pageno num=5 }x{/aldara:pageno}"
                // gives "{aldara:pageno num=5 }".
                FunReplaceHtml = Regex.Match(FunFunBeltedorHtmlCode, "{aldara:pageno(.*)}").ToString();
                if (FunReplaceHtml == FunFunBeltedorHtmlCode.Trim())
                {
                    var FunArrayCom = FunFunBeltedorHtmlCode.Split('}');
                    FunReplaceHtml = FunArrayCom[0] + "}";
                }
                // The block is rendered only if it has a column, class, small class, search or
                // space. Otherwise it is replaced with an empty string.
                if (FunColumnName != "0" || FunClassName != "0" || FunSmallClass != "0" || BeltedorSerach == "1" ||
                    FunFunBeltedorHtmlCode.IndexOf("space") > 0 || FunColumnName.Length > 0)
                {

                    if (FunBeltedorAcs == "1")
                        FunCommentHtmlTemp = FunDefauteFilePath + "?Get=2";
                    else
                    {
                        FunCommentHtmlTemp = FunDefauteFilePath;
                    }

                    // The link's DYj value is the class row's Donforlb field in CallalorWzlm when
                    // a class is set. Otherwise it is the column number.
                    if (FunClassName != "0")
                    {
                        FunGjc = "select Donforlb from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm  where CallalorId=" + FunClassName;
                        FunBigClass = FennoNor.AldaRaData.GetFieldValue(FunGjc, "Donforlb");
                    }
                    else
                    {
                        FunBigClass = FunColumnName;
                    }

                    // A column of "0" keeps every column above zero and links with DYj set to the
                    // big class. A specific column filters CallalorLmh to that number and links
                    // with DYj set to it.
                    if (FunColumnName.Length > 0)
                    {
                        if (FunColumnName == "0")
                        {
                            FunSearchHtml += " and CallalorLmh>0 ";
                            if (FunCommentHtmlTemp.IndexOf("?") > 0)
                                FunCommentHtmlTemp = FunCommentHtmlTemp + "&DYj=" + FunBigClass;
                            else
                                FunCommentHtmlTemp = FunCommentHtmlTemp + "?DYj=" + FunBigClass;
                        }
                        else
                        {
                            FunSearchHtml = FunSearchHtml + " and CallalorLmh= " + FunColumnName;
                            FunCommentHtmlTemp = FunCommentHtmlTemp + "?DYj=" + FunColumnName;
                        }
                    }
                    else
                        FunCommentHtmlTemp = FunCommentHtmlTemp + "?DYj=" + FunBigClass;


                    // The class is checked against CallalorWzlm. If it exists, the link base is
                    // rebuilt with Dej, and any DYj part built above is dropped.
                    if (FunClassName != "0" && !string.IsNullOrEmpty(FunClassName))
                    {
                        FunGjc = "select Count(CallalorMc) from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + FunClassName;
                        if (FennoNor.AldaRaData.CountCmd(FunGjc) > 0)
                        {
                            FunCommentHtmlTemp = FunDefauteFilePath + "?Dej=" + FunClassName;
                            FunSearchHtml = FunSearchHtml + " And CallalorDlb=" + FunClassName;
                            if (FunBeltedorAcs == "1")
                                FunSearchHtml = FunSearchHtml + " And CallalorWz=" + FunDid;
                        }

                    }

                    // A small class found in CallalorWzLb rebuilds the link base with Dsj and adds
                    // the CallalorLb filter. Without one, comment blocks link by article id (Did).
                    if (FunSmallClass != "0" && !string.IsNullOrEmpty(FunSmallClass))
                    {
                        FunGjc = "select Count(CallalorMc) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + FunSmallClass;
                        if (FennoNor.AldaRaData.CountCmd(FunGjc) > 0)
                        {
                            FunCommentHtmlTemp = FunDefauteFilePath + "?Dsj=" + FunSmallClass;
                            FunSearchHtml = FunSearchHtml + " And CallalorLb=" + FunSmallClass;
                        }
                    }
                    else if (FunBeltedorAcs == "1")
                        FunCommentHtmlTemp = FunDefauteFilePath + "?Did=" + FunDid;


                    // The space parameter is appended to whichever link base was chosen above.
                    if (FunCommentHtmlQz.Trim().Length > 0)
                        FunCommentHtmlTemp = FunCommentHtmlTemp + "&Get=4&Space=" + FunCommentHtmlQz;
                    if (FunBeltedorAcs == "0")
                    {
                        // These flags are checked in the opening tag only. Each adds a 'y' filter
                        // on its own column.
                        if (FunReplaceHtml.IndexOf("donforgd") >= 0) FunSearchHtml += " And CallalorGd='y'";
                        if (FunReplaceHtml.IndexOf("donfortj") >= 0) FunSearchHtml += " And CallalorTj='y'";
                        if (FunReplaceHtml.IndexOf("donfortt") >= 0) FunSearchHtml += " And CallalorTt='y'";
                        // The keyword is searched for in CallalorMc joined with CallalorGjc. The
                        // function named by BeltedorGetNullName is applied to CallalorGjc with ''
                        // as its second argument. Quotes are doubled and "[" is escaped with a
                        // backslash before the keyword goes into the like pattern.
                        if (FunReplaceHtml.IndexOf("search") > 0)
                        {
                            BeltedorSerach = "1";
                            AldaRaSub.AldaRaSafe.OutFeiFa(FunDjc, "");
                            if (FunDjc.Trim().Length > 0)
                            {
                                // Data type "3" joins the two columns with the || operator. Every
                                // other type uses +.
                                switch (Gh.AldaRaDataType)
                                {
                                    case "3":
                                        FunSearchHtml = FunSearchHtml + " And ((CallalorMc||" + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorGjc,'')) like '" + FunSjkTpf + FunDjc.Replace("'", "''").Replace("[", "\\[") + FunSjkTpf + "')";
                                        break;
                                    default:
                                        FunSearchHtml = FunSearchHtml + " And ((CallalorMc+" + TalraRa.BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorGjc,'')) like '" + FunSjkTpf + FunDjc.Replace("'", "''").Replace("[", "\\[") + FunSjkTpf + "')";
                                        break;
                                }
                            }
                        }

                        // Columns and directions are paired by position. Once the sort list runs
                        // out, its last entry is used for the rest. For example, order "a|b|c"
                        // with sort "asc|desc" gives a asc, b desc, c desc. With no sort, every
                        // column gets desc. The leading comma is removed at the end.
                        if (FunBeltedorOrder.IndexOf('|') > 0)
                        {
                            FunOrderByPage = "";
                            for (FunI = 0; FunI < FunBeltedorOrder.Split('|').Length; FunI++)
                            {
                                FunOrderByPage = FunOrderByPage + ", " + FunBeltedorOrder.Split('|')[FunI];
                                if (FunBeltedorOrderSort.IndexOf('|') > 0)
                                {
                                    if (FunI < FunBeltedorOrderSort.Split('|').Length - 1)
                                        FunOrderByPage = FunOrderByPage + TalraRa.AllVar.DVarSpace + FunBeltedorOrderSort.Split('|')[FunI];
                                    else
                                        FunOrderByPage = FunOrderByPage + TalraRa.AllVar.DVarSpace + FunBeltedorOrderSort.Split('|')[FunBeltedorOrderSort.Split('|').Length - 1];
                                }
                                else if (FunBeltedorOrderSort.Length == 0)
                                    FunOrderByPage = FunOrderByPage + "  desc";
                                else
                                    FunOrderByPage = FunOrderByPage + TalraRa.AllVar.DVarSpace + FunBeltedorOrderSort;
                            }
                            FunOrderByPage = " Order By " + FunOrderByPage.Remove(0, 1);
                        }
                        else
                        {
                            // A single order value is used only when it contains lowercase
                            // "callalor". Any other value sorts by CallalorSj. The default
                            // direction is desc.
                            if (FunBeltedorOrder.Length.ToString() == "0" || FunBeltedorOrder.IndexOf("callalor") == -1)
                                FunOrderByPage = " Order By CallalorSj";
                            else
                                FunOrderByPage = " Order By " + FunBeltedorOrder;
                            // Without a sort attribute the direction is desc. Otherwise the sort
                            // text is appended exactly as written.
                            if (FunBeltedorOrderSort == "")
                                FunOrderByPage = FunOrderByPage + " desc";
                            else
                                FunOrderByPage = FunOrderByPage + " " + FunBeltedorOrderSort;
                        }

                    }
                    else
                    {
                        // Comment blocks always sort by CallalorSj, with no direction added.
                        FunOrderByPage = " Order By CallalorSj";
                    }

                    // Comment counts also need CallalorYn='y'. This is appended to FunSearchHtml,
                    // so the page count below includes it too.
                    if (FunBeltedorAcs == "1")
                    {
                        FunGjc = "select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl";
                        FunSearchHtml += " and CallalorYn='y' ";
                    }
                    else
                        FunGjc = "select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr";
                    // The count uses the full where clause, so a block with no matching rows
                    // renders as empty.
                    FunGjc += FunSearchHtml;

                    if (FennoNor.AldaRaData.CountCmd(FunGjc) > 0)
                    {
                        if (FunPages == "0")
                        {
                            if (FunBeltedorAcs == "1")
                                FunGjc = "select" + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaSub.AldaRaFun.AldaRaGetNum(FunToGetNum), 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Desc, 1)
                                    + TalraRa.AllVar.DVarSpace + FunSel + "  from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl"
                                    + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaSub.AldaRaFun.AldaRaGetNum(FunToGetNum), 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Limit, 1);
                            else
                            {
                                FunGjc = "select" + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaSub.AldaRaFun.AldaRaGetNum(FunToGetNum), 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Desc, 1)
                                    + TalraRa.AllVar.DVarSpace + FunSel + "  from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr";
                                FunGjc = FunGjc + FunSearchHtml + FunOrderByPage + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaSub.AldaRaFun.AldaRaGetNum(FunToGetNum), 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Limit, 1);
                            }

                        }
                        else
                        {

                            // The block always contains "pageno", so this count is always
                            // recomputed with the final filters.
                            if (FunFunBeltedorHtmlCode.IndexOf("pageno") > 0)
                            {
                                if (FunBeltedorAcs == "1")
                                    FunGjc = "select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorWzPl";
                                else
                                    FunGjc = "select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr";
                                FunGjc += FunSearchHtml;
                                FunPageCount = FennoNor.AldaRaData.CountCmd(FunGjc).ToString();

                                // The records cap applies only when it is not "0" and is lower
                                // than the real count. For example, 23 rows with records=15 gives
                                // 15.
                                if (AldaRaSub.AldaRaFun.AldaRaGetNum(FunPageCount) > AldaRaSub.AldaRaFun.AldaRaGetNum(FunZhuangTai) && !FunZhuangTai.Equals("0"))
                                    FunPageCount = FunZhuangTai;

                                if (FunToGetNum.Replace("Top", "").Trim() != "0")
                                    FunPageCount2 = FunToGetNum.Replace("Top", "").Trim();
                                // Page count is a ceiling division done in integers. For example,
                                // 23 records at 10 per page gives (22/10)+1 = 3. This assumes at
                                // least one record, which the count check above guarantees.
                                FunPageToNumCount = ((Convert.ToInt32(FunPageCount.ToString()) - 1) / Convert.ToInt32(FunPageCount2.ToString()) + 1).ToString();
                            }


                            // Search and space links replace the base built above. When both
                            // apply, the space link wins because it is assigned last.
                            if (BeltedorSerach == "1")
                                FunCommentHtmlTemp = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?Get=3&CallalorGjc=" + HttpUtility.UrlEncode(FunDjc);
                            if (FunCommentHtmlQz.Trim().Length > 0)
                                FunCommentHtmlTemp = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?Get=4&Space=" + FunCommentHtmlQz;



                            // FunNextStr is the previous page (DYm−1, not below 1) and fills
                            // [page:front]. FunLastStr is the next page (DYm+1, not above the page
                            // count) and fills [page:next]. FunToStr is the last page. For
                            // example, page 2 of 3 gives first=1, front=1, next=3, last=3.
                            if (Convert.ToInt32(FunPageToNumCount.ToString()) > 1)
                            {
                                FunFrontStr = FunCommentHtmlTemp + "&DYm=1";

                                if (Convert.ToInt32(FunDym) - 1 < 1)
                                    FunNextStr = FunCommentHtmlTemp + "&DYm=1";
                                else
                                    FunNextStr = FunCommentHtmlTemp + "&DYm=" + (Convert.ToInt32(FunDym) - 1).ToString();

                                if (Convert.ToInt32(FunDym) + 1 > Convert.ToInt32(FunPageToNumCount.ToString()))
                                    FunLastStr = FunCommentHtmlTemp + "&DYm=" + FunPageToNumCount.ToString();
                                else
                                    FunLastStr = FunCommentHtmlTemp + "&DYm=" + (Convert.ToInt32(FunDym) + 1).ToString();
                                FunToStr = FunCommentHtmlTemp + "&DYm=" + FunPageToNumCount.ToString();
                            }
                            else
                            {
                                FunFrontStr = FunCommentHtmlTemp + "&DYm=1";
                                FunNextStr = FunCommentHtmlTemp + "&DYm=1";
                                FunLastStr = FunCommentHtmlTemp + "&DYm=1";
                                FunToStr = FunCommentHtmlTemp + "&DYm=1";
                            }

                            // Removes the opening and closing tags and fills the link,
                            // record-count, page-count, current-page and per-page placeholders.
                            // SetUrlValue processes each link URL.
                            FunPageHtml = FunPageHtml + FunFunBeltedorHtmlCode.Replace("[page:first]", TalraRa.AldaRaGetSub.SetUrlValue(FunFrontStr, Gh, "")).Replace("[page:front]", TalraRa.AldaRaGetSub.SetUrlValue(FunNextStr, Gh, ""))
                                .Replace("[page:next]", TalraRa.AldaRaGetSub.SetUrlValue(FunLastStr, Gh, "")).Replace("[page:last]", TalraRa.AldaRaGetSub.SetUrlValue(FunToStr, Gh, ""))
                                .Replace(FunReplaceHtml, "").Replace("{/aldara:pageno}", "")
                                .Replace("[page:recordcount]", FunPageCount).Replace("[page:pagecount]", FunPageToNumCount)
                                .Replace("[page:pagenow]", FunDym).Replace("[page:nowcount]", FunToGetNum.ToString());

                            String FunPageHtmlHtmlCode = "", FunFunBeltedorTrueHtmlCode = "", FunPageHtmlChecked = "";

                            int FunPageNumLoop1 = 0, FunPageNumLoop2 = 0;
                            // Each {pagenum:N}…{/pagenum} sub-block is a template that repeats
                            // once per page in a window of N pages. The greedy match is cut back
                            // to the first {/pagenum}.
                            FunPageHtmlHtmlCode = Regex.Match(FunPageHtml, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();

                            while (FunPageHtmlHtmlCode.Trim().Length > 0)
                            {
                                FunPageHtmlHtmlCode = FunPageHtmlHtmlCode.Substring(0, FunPageHtmlHtmlCode.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                                FunPageHtmlChecked = "";
                                // The inner template is what is left after removing {pagenum:N}
                                // and {/pagenum}. Its {class:…} and {checked:…} markers are taken
                                // out below and used as the class attributes for other pages and
                                // for the current page.
                                FunFunBeltedorTrueHtmlCode = FunPageHtmlHtmlCode.Replace(Regex.Match(FunPageHtmlHtmlCode, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");

                                var FunClass = Regex.Match(FunFunBeltedorTrueHtmlCode, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "").Replace("}{", "");
                                var FunChecked = Regex.Match(FunFunBeltedorTrueHtmlCode, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "").Replace("}", "");

                                FunPageNoStr = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(FunPageHtmlHtmlCode, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", "")).ToString();

                                // The window size is at least 3. A larger size than the page count
                                // falls back to showing every page.
                                if (Convert.ToInt32(FunPageNoStr) < 3)
                                    FunPageNoStr = "3";

                                FunFunBeltedorTrueHtmlCode = FunFunBeltedorTrueHtmlCode.Replace("{class:" + FunClass + "}", "").Replace("{checked:" + FunChecked + "}", "");

                                if (FunClass.Length > 0)
                                    FunClass = " class=\"" + FunClass + "\" ";
                                if (FunChecked.Length > 0)
                                    FunChecked = " class=\"" + FunChecked + "\" ";
                                if (FunPageNoStr == "0")
                                {
                                    FunPageNumLoop1 = 1;
                                    FunPageNumLoop2 = Convert.ToInt32(FunPageToNumCount.ToString());
                                }
                                else if (Convert.ToInt32(FunPageNoStr) > Convert.ToInt32(FunPageToNumCount.ToString()))
                                {
                                    FunPageNumLoop1 = 1;
                                    FunPageNumLoop2 = Convert.ToInt32(FunPageToNumCount.ToString());

                                }
                                else
                                {
                                    // On or past the last page, the window shows the last N pages.
                                    // For example, with 10 pages, N=5 and DYm=10, it shows 6 to
                                    // 10.
                                    if (Convert.ToInt32(FunDym) >= Convert.ToInt32(FunPageToNumCount.ToString()))
                                    {
                                        FunPageNumLoop1 = Convert.ToInt32(FunPageToNumCount.ToString()) - Convert.ToInt32(FunPageNoStr) + 1;
                                        FunPageNumLoop2 = Convert.ToInt32(FunPageToNumCount.ToString());
                                    }
                                    else
                                    {
                                        int FunPageNo10;
                                        // Otherwise the window is centred on the current page
                                        // using half = N/2. With N=5, DYm=2 gives 2−2<1, so the
                                        // window is 1 to 5. DYm=5 gives 3 to 7.
                                        FunPageNo10 = Convert.ToInt32(Convert.ToInt32(FunPageNoStr) / 2);
                                        if (Convert.ToInt32(FunDym) - FunPageNo10 < 1)
                                        {
                                            FunPageNumLoop1 = 1;
                                            FunPageNumLoop2 = FunPageNumLoop1 + Convert.ToInt32(FunPageNoStr) - 1;
                                        }
                                        else
                                        {
                                            if (Convert.ToInt32(FunPageNoStr) - 1 == FunPageNo10)
                                            {
                                                FunPageNumLoop1 = Convert.ToInt32(FunDym) + FunPageNo10;
                                                FunPageNumLoop2 = FunPageNumLoop1 + Convert.ToInt32(FunPageNoStr) + 1;
                                            }
                                            else
                                            {
                                                FunPageNumLoop1 = Convert.ToInt32(FunDym) - FunPageNo10;
                                                FunPageNumLoop2 = FunPageNumLoop1 + Convert.ToInt32(FunPageNoStr) - 1;
                                            }
                                            // A window that runs past the last page is moved back
                                            // to end there. With 10 pages, N=5 and DYm=9, the
                                            // window 7–11 becomes 6–10. Because N is at most the
                                            // page count here, the start stays at 1 or higher.
                                            if (FunPageNumLoop2 > Convert.ToInt32(FunPageToNumCount.ToString()))
                                            {
                                                FunPageNumLoop2 = Convert.ToInt32(FunPageToNumCount.ToString());
                                                FunPageNumLoop1 = FunPageNumLoop2 - Convert.ToInt32(FunPageNoStr) + 1;
                                            }
                                        }
                                    }
                                }

                                // The current page gets the checked class and "selected". Every
                                // other page gets the normal class and an empty selected.
                                for (int FunInt = FunPageNumLoop1; FunInt <= FunPageNumLoop2; FunInt++)
                                {
                                    FunFrontStr = FunCommentHtmlTemp + "&DYm=" + FunInt.ToString();
                                    if (FunInt.ToString() == FunDym)
                                        FunPageHtmlChecked = FunPageHtmlChecked + FunFunBeltedorTrueHtmlCode.Replace("[page:url]", TalraRa.AldaRaGetSub.SetUrlValue(FunFrontStr, Gh, "")).Replace("[page:num]", FunInt.ToString()).Replace("[class]", FunChecked).Replace("[page:selected]", "selected");
                                    else
                                        FunPageHtmlChecked = FunPageHtmlChecked + FunFunBeltedorTrueHtmlCode.Replace("[page:url]", TalraRa.AldaRaGetSub.SetUrlValue(FunFrontStr, Gh, "")).Replace("[page:num]", FunInt.ToString()).Replace("[class]", FunClass).Replace("[page:selected]", "");

                                }

                                // The rendered list replaces the sub-block, and the search is run
                                // again until no {pagenum:…} block is left.
                                FunPageHtml = FunPageHtml.Replace(FunPageHtmlHtmlCode, FunPageHtmlChecked);
                                FunPageHtmlHtmlCode = Regex.Match(FunPageHtml, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                            }


                        }
                    }
                    else
                    {
                        FunPageHtml = "";
                    }

                }
                else
                {

                    FunPageHtml = "";

                }
                // string.Replace swaps every identical copy of the block at once. FunPageHtml is
                // then cleared because the next block's output is built by appending to it.
                CallalorLr = CallalorLr.Replace(FunFunBeltedorHtmlCode, FunPageHtml);
                FunPageHtml = "";
                // Searches the updated template again for the next unhandled block, cut to its
                // first closing tag the same way as before the loop.
                FunBeltedorFunFirstRe = Regex.Match(CallalorLr, "{aldara:pageno" + "[\\D|\\d]+" + "{/aldara:pageno}");
                FunFunBeltedorHtmlCode = FunBeltedorFunFirstRe.ToString();
                if (FunFunBeltedorHtmlCode.Length > FunFunBeltedorHtmlCode.IndexOf("{/aldara:pageno}") + "{/aldara:pageno}".Length)
                    FunFunBeltedorHtmlCode = FunFunBeltedorHtmlCode.Substring(0, FunFunBeltedorHtmlCode.IndexOf("{/aldara:pageno}") + "{/aldara:pageno}".Length);

            }
            // Returns the template with every handled block replaced by its rendered HTML, or by
            // an empty string.
            return CallalorLr;
        }
        #endregion
    }
}
