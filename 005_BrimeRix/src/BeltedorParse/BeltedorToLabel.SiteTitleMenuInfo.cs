/*
 * Expands two kinds of template tag in the page text passed as CallalorLr and returns the changed
 * text. GarleVexSiteTitle finds each {garlevex:sitetitle} block and builds a title from database
 * titles of the content item, list, second-level and first-level column. It joins them with the
 * separator written inside the block and can add the search keyword and the site title.
 * GarleVexMenuInfo finds each {garlevex:menuinfo ...} block, picks one column row from its dyj,
 * dej or dsj attributes or from the request ids, and fills the [menuinfo:...] placeholders in the
 * block body. Both methods read request ids from Hegr and the data type, language code and site
 * settings from Gh. They handle one block at a time, replace it in the text, then search the
 * changed text again.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using FennoNor;
using TalraRa;
using TalraRa.BeltedorInterface;
using AldaRaSub;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        #region 变量声明与系统参数接受
        // 网站标题标签
        public string GarleVexSiteTitle(string CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // Each request value is turned into a string and later compared with "0". Both "0" and
            // an empty string mean that level is absent, and its lookup is skipped.
            string CallalorYj = Hegr.Dyj.ToString();
            string CallalorEj = Hegr.Dej.ToString();
            string CallalorSj = Hegr.Dsj.ToString();
            string CallalorId = Hegr.Did.ToString();
            string CallalorYm = Hegr.Dym.ToString();
            string CallalorZj = Hegr.Dzj.ToString();
            string CallalorLrid = Hegr.Dlr.ToString();
            string CallalorZlmid = Hegr.Dzl.ToString();
            string CallalorZtid = Hegr.Dzt.ToString();
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            string Space = Hegr.Space.ToString();
            // strSqlPage collects the text of every block already handled, so the loop can stop if
            // the same block text turns up again.
            string strTemp = "";
            string strSqlPage = "";
            string strBtWz = "";
            string strSql;
            string CallalorStatus;
            string strLm;
            string strSeparator;
            string strParse;
            string Parsebf;
            string saveCallalorBt = "";
            Match r;
            StringBuilder sb = new StringBuilder();
            strLm = "";
            Parsebf = "{/garlevex:sitetitle}";
            // [\D|\d] matches any character, line breaks included, so a block may span several
            // lines. The + is greedy, so a match runs to the last closing tag in the text and has
            // to be cut back. At least one character must stand between the two tags.
            strParse = "{garlevex:sitetitle}[\\D|\\d]+" + Parsebf;
            r = Regex.Match(CallalorLr, strParse); // 评估一个Regex表达式和一个字符串中，取得一个满足这个Regex表达式的子字符串，就是要解析的表达式
            strTemp = r.ToString();
            // A greedy match can span several tag pairs, so it is cut back to end at the first
            // closing tag. For example,
            // "{garlevex:sitetitle}a{/garlevex:sitetitle}x{garlevex:sitetitle}b{/garlevex:sitetitle}"
            // becomes the first pair only.
            if (strTemp.Length > strTemp.IndexOf(Parsebf) + Parsebf.Length)
            {
                strTemp = strTemp.Substring(0, strTemp.IndexOf(Parsebf) + Parsebf.Length);
            }

            // The loop runs while a block is found whose text was not handled before. Without the
            // strSqlPage check, a replacement that put the same block text back would be processed
            // forever.
            while (r.Success && strSqlPage.IndexOf(strTemp) == -1)
            {
                sb.Clear();
                strTemp = strTemp.Substring(0, strTemp.IndexOf(Parsebf) + Parsebf.Length);
                // Recorded before the lookups so the loop condition sees this block as handled on
                // the next pass.
                strSqlPage += strTemp;
                // The separator is whatever is left inside the tag after both tag markers and the
                // [sitetitle] placeholder are removed. For example,
                // "{garlevex:sitetitle}[sitetitle] - {/garlevex:sitetitle}" gives " - ". A
                // separator made only of spaces counts as no separator.
                strSeparator = strTemp.Replace("{garlevex:sitetitle}", "").Replace("{/garlevex:sitetitle}", "").Replace("[sitetitle]", "");
                // The topic, subsection and content lookups below only set saveCallalorBt. The
                // topic and subsection titles are not added to the title text here.
                if (CallalorZtid != "0" && !string.IsNullOrEmpty(CallalorZtid))
                {
                    // The null function makes the column fall back to CallalorZtbt when
                    // CallalorSeoBt is null.
                    CallalorStatus = " " + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt,CallalorZtbt) ";
                    strSql = "select " + CallalorStatus + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorZtxq Where CallalorId=" + CallalorZtid;
                    saveCallalorBt = AldaRaData.GetFieldValue(strSql, "CallalorSeoBt");
                }
                if (CallalorZlmid != "0" && !string.IsNullOrEmpty(CallalorZlmid))
                {
                    // For AldaRaDataType "2" the fallback is written with iif. Other values use
                    // the two-argument form of the null function.
                    if (!Gh.AldaRaDataType.Equals("2"))
                    {
                        CallalorStatus = " " + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt,CallalorFlm) ";
                    }
                    else
                    {
                        CallalorStatus = " iif(" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt),CallalorFlm, CallalorSeoBt ) ";
                    }
                    strSql = "select " + CallalorStatus + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorZtlm Where CallalorId=" + CallalorZlmid;
                    saveCallalorBt = AldaRaData.GetFieldValue(strSql, "CallalorSeoBt");
                }
                if (CallalorLrid != "0" && !string.IsNullOrEmpty(CallalorLrid))
                {
                    // Title and position are read as one value joined by '|'. Type "3" uses the ||
                    // concatenation operator, and every other type uses + with convert(varchar).
                    switch (Gh.AldaRaDataType)
                    {
                        case "2":
                            strSql = "select (CallalorBt+'|'+convert(varchar,CallalorWz)) abc from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorId=" + CallalorLrid;
                            break;
                        case "3":
                            strSql = "select (CallalorBt||'|'||CallalorWz) abc from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorId=" + CallalorLrid;
                            break;
                        default:
                            strSql = "select (CallalorBt+'|'+convert(varchar,CallalorWz)) abc from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorId=" + CallalorLrid;
                            break;
                    }

                    // For example, "My Article|57" splits into the title "My Article" and the id
                    // 57.
                    strBtWz = AldaRaData.GetFieldValue(strSql, "abc");
                    // The part after '|' replaces CallalorId, so the item block below looks up
                    // that row instead of the request's own id.
                    string[] arrBtWz = strBtWz.Split('|');
                    // Without a '|' in the result, for example when no row is found, CallalorId
                    // keeps the request's own id.
                    if (arrBtWz.Length > 1)
                    {
                        CallalorId = arrBtWz[1];
                    }
                    saveCallalorBt = arrBtWz[0];
                    sb.Append(saveCallalorBt);
                    // Join rule shared by every lookup below. With a non-blank separator each
                    // title is appended after the separator, for example " - " gives "Article -
                    // List". With a blank separator only the first title that makes strLm
                    // non-blank is kept, and later titles are dropped.
                    if (strSeparator.Trim().Length > 0)
                    {
                        if (strLm != "")
                        {
                            strLm = strLm + strSeparator + sb.ToString();
                        }
                        else { strLm = sb.ToString(); }
                    }
                    else if (strLm.Trim().Length == 0)
                    {
                        strLm = sb.ToString();
                    }
                }

                // Content item title from CallalorWzLr, limited to the current language.
                if (CallalorId != "0" && !string.IsNullOrEmpty(CallalorId))
                {
                    // 标题如果为空,则采用内容名称 CallalorMc
                    switch (Gh.AldaRaDataType)
                    {
                        case "2":
                            // The SEO title is used unless it is empty, and then CallalorMc is
                            // used. The non-"2" form trims leading spaces first, so a title of
                            // only spaces also falls back.
                            CallalorStatus = " iif(" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                            break;
                        case "3":
                            CallalorStatus = @"  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                            break;
                        default:
                            CallalorStatus = @"  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                            break;
                    }
                    strSql = "select " + CallalorStatus + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorWzLr " +
                              "Where CallalorId=" + CallalorId + " and CallalorYydh='" + (Gh.BeltedorNowLanguageCode + "").Replace("'", "''") + "'";
                    saveCallalorBt = AldaRaData.GetFieldValue(strSql, "CallalorSeoBt");
                    sb.Clear();
                    sb.Append(saveCallalorBt);
                    if (strSeparator.Trim().Length > 0)
                    {
                        if (strLm != "")
                        {
                            strLm = strLm + strSeparator + sb.ToString();
                        }
                        else { strLm = sb.ToString(); }
                    }
                    else if (strLm.Trim().Length == 0)
                    {
                        strLm = sb.ToString();
                    }
                }

                // List title from CallalorWzLb, with the same SEO-title fallback and language
                // filter as the content item.
                if (CallalorSj != "0" && !string.IsNullOrEmpty(CallalorSj))
                {
                    // 标题如果为空,则采用内容名称 CallalorMc
                    switch (Gh.AldaRaDataType)
                    {
                        case "2":
                            CallalorStatus = " iif(" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                            break;
                        case "3":
                            CallalorStatus = @"  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                            break;
                        default:
                            CallalorStatus = @"  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                            break;
                    }
                    strSql = "select " + CallalorStatus + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorWzLb " +
                              "Where CallalorId=" + CallalorSj + " and CallalorYydh='" + (Gh.BeltedorNowLanguageCode + "").Replace("'", "''") + "'";
                    saveCallalorBt = AldaRaData.GetFieldValue(strSql, "CallalorSeoBt");
                    // sb is cleared before this append, so only this title is added here.
                    sb.Clear();
                    sb.Append(saveCallalorBt);
                    if (strSeparator.Trim().Length > 0)
                    {
                        if (strLm != "")
                        {
                            strLm = strLm + strSeparator + sb.ToString();
                        }
                        else
                        {
                            strLm += sb.ToString();
                        }
                    }
                    else if (strLm.Trim().Length == 0)
                    {
                        strLm += sb.ToString();
                    }
                }

                // Second-level column title, read from CallalorWzlm by the Dej id.
                if (CallalorEj != "0" && !string.IsNullOrEmpty(CallalorEj))
                {
                    sb.Clear();
                    switch (Gh.AldaRaDataType)
                    {
                        case "2":
                            CallalorStatus = " iif(" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                            break;
                        case "3":
                            CallalorStatus = @"  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                            break;
                        default:
                            CallalorStatus = @"  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                            break;
                    }
                    strSql = "select " + CallalorStatus + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorWzlm " +
                              "Where CallalorId=" + CallalorEj + " and CallalorYydh='" + (Gh.BeltedorNowLanguageCode + "").Replace("'", "''") + "'";
                    saveCallalorBt = AldaRaData.GetFieldValue(strSql, "CallalorSeoBt");
                    sb.Append(saveCallalorBt);
                    if (strSeparator.Trim().Length > 0)
                    {
                        if (strLm != "")
                        {
                            strLm = strLm + strSeparator + sb.ToString();
                        }
                        else
                        {
                            strLm = sb.ToString();
                        }
                    }
                    else if (strLm.Trim().Length == 0)
                    {
                        strLm = sb.ToString();
                    }
                }

                // The first-level title comes from the same CallalorWzlm table, looked up by the
                // Dyj id instead. The order of these blocks sets the order of the parts, for
                // example "Article - List - Sub - Top".
                if (CallalorYj != "0" && !string.IsNullOrEmpty(CallalorYj))
                {
                    sb.Clear();
                    switch (Gh.AldaRaDataType)
                    {
                        case "2":
                            CallalorStatus = " iif(" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                            break;
                        case "3":
                            CallalorStatus = @"  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                            break;
                        default:
                            CallalorStatus = @"  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                            break;
                    }
                    strSql = "select " + CallalorStatus + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorWzlm " +
                              "Where CallalorId=" + CallalorYj + " and CallalorYydh='" + (Gh.BeltedorNowLanguageCode + "").Replace("'", "''") + "' ";
                    saveCallalorBt = AldaRaData.GetFieldValue(strSql, "CallalorSeoBt");
                    sb.Append(saveCallalorBt);
                    if (strSeparator.Trim().Length > 0)
                    {
                        if (strLm != "")
                        {
                            strLm = strLm + strSeparator + sb.ToString();
                        }
                        else
                        {
                            strLm = sb.ToString();
                        }
                    }
                    else if (strLm.Trim().Length == 0)
                    {
                        strLm = sb.ToString();
                    }
                }
                else if ((string.IsNullOrEmpty(AldaRaFun.AldaRaRequest("Get", 0))))
                {
                    sb.Clear();
                    strSql = "select CallalorBt from " + AllVar.SjkQz() + "CallalorBeltedor " +
                              "Where CallalorWxUser='" + (AllVar.WxUser + "").Replace("'", "''") + "' and CallalorYydh='" + (Gh.BeltedorNowLanguageCode + "").Replace("'", "''") + "'";
                    sb.Append(AldaRaData.GetFieldValue(strSql, "CallalorBt"));
                    if (strSeparator.Trim().Length > 0)
                    {
                        if (strLm != "")
                        {
                            strLm = strLm + strSeparator + sb.ToString();
                        }
                        else { strLm = sb.ToString(); }
                    }
                    else if (strLm.Trim().Length == 0)
                    {
                        strLm = sb.ToString();
                    }
                }

                // 如果关键词不为空,则以关键词为提示标题
                if (!string.IsNullOrEmpty(AldaRaFun.AldaRaRequest("CallalorGjc", 0)) &&
                    AldaRaFun.AldaRaRequest("Get", 0) == "3")
                {
                    // HtmlEncode turns characters such as < and & into entities before the keyword
                    // is written into the page.
                    string strGjcText = HttpUtility.HtmlEncode(AldaRaFun.AldaRaRequest("CallalorGjc", 0));
                    if (strSeparator.Trim().Length > 0)
                    {
                        if (strLm != "")
                        {
                            strLm = strLm + strSeparator + strGjcText;
                        }
                        else { strLm = strGjcText; }
                    }
                    else if (strLm.Trim().Length == 0)
                    {
                        strLm = strGjcText;
                    }
                }

                // With nothing collected, the block is replaced by an empty string, which removes
                // it from the page.
                if (string.IsNullOrEmpty(strLm))
                {
                    // 为空则清除标签
                    CallalorLr = CallalorLr.Replace(strTemp, strLm);
                }
                else if (CallalorYj != "0")
                {
                    // 追加网站标题
                    strSql = "select CallalorBt from " + AllVar.SjkQz() + "CallalorBeltedor " +
                            "Where CallalorWxUser='" + (AllVar.WxUser + "").Replace("'", "''") + "' and CallalorYydh='" + (Gh.BeltedorNowLanguageCode + "").Replace("'", "''") + "'";
                    // strLm is not empty here, so with a blank separator the site title is used
                    // only when strLm holds nothing but spaces.
                    if (strSeparator.Trim().Length > 0)
                    {
                        strLm = strLm + strSeparator + AldaRaData.GetFieldValue(strSql, "CallalorBt");
                    }
                    else if (strLm.Trim().Length == 0)
                    {
                        strLm = AldaRaData.GetFieldValue(strSql, "CallalorBt");
                    }
                    // string.Replace replaces every occurrence of this exact block text, so
                    // identical blocks are all filled at once.
                    CallalorLr = CallalorLr.Replace(strTemp, strLm);
                }
                else
                {
                    CallalorLr = CallalorLr.Replace(strTemp, strLm);
                }

                // 失效附值
                strLm = "";
                // The search runs again on the changed text. The handled block is gone, so the
                // next block, if any, is found.
                r = Regex.Match(CallalorLr, strParse); // 评估一个Regex表达式和一个字符串中，取得一个满足这个Regex表达式的子字符串，就是要解析的表达式
                strTemp = r.ToString();
                // Same cut to the first closing tag as before the loop.
                if (strTemp.Length > strTemp.IndexOf(Parsebf) + Parsebf.Length)
                {
                    strTemp = strTemp.Substring(0, strTemp.IndexOf(Parsebf) + Parsebf.Length);
                }
            }
                // The text with every handled site-title block replaced.
                return CallalorLr;
        }

        // 网站栏目信息标签
        public string GarleVexMenuInfo(string CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // Only the first-level, second-level and list ids are used here, as fallbacks for the
            // tag attributes.
            string CallalorYj = Hegr.Dyj.ToString();
            string CallalorEj = Hegr.Dej.ToString();
            string CallalorSj = Hegr.Dsj.ToString();
            int I = 0;
            int J = 0;

            string strSql;
            string strTemp;
            string strParse;
            string Parsebf;
            string strParseTemp = "";
            // Nothing is ever appended to strSqlPage in this method. The guard in the loop
            // condition never stops the loop, so it ends only when no block is left.
            string strSqlPage = "";
            string strMsg;
            string strLm;
            string strReplace;
            string strLmrs;
            string strLmmsrs;
            string strLmQz;
            string strLmYj;
            string strLmBnt;
            string strTemp2;
            Match r;
            #endregion
            #region 基本处理
            Parsebf = "{/garlevex:menuinfo}";
            strLm = "";
            // The opening tag has no closing brace in the pattern, so attributes such as " dyj=5"
            // may follow the tag name.
            strParse = "{garlevex:menuinfo[\\D|\\d]+" + Parsebf;
            r = Regex.Match(CallalorLr, strParse); // 评估一个Regex表达式和一个字符串中，取得一个满足这个Regex表达式的子字符串，就是要解析的表达式
            strTemp = r.ToString();
            if (strTemp.Length > strTemp.IndexOf(Parsebf) + Parsebf.Length)
            {
                strTemp = strTemp.Substring(0, strTemp.IndexOf(Parsebf) + Parsebf.Length);
            }

            while (r.Success && strSqlPage.IndexOf(strTemp) == -1)
            {
                I = 0;
                J = 0;
                // strTemp2 is the opening tag up to its first '}'. For example,
                // "{garlevex:menuinfo dyj=auto}<b>[menuinfo:donformc]</b>{/garlevex:menuinfo}"
                // gives "{garlevex:menuinfo dyj=auto}".
                strTemp2 = strTemp.Substring(0, strTemp.IndexOf("}") + 1);
                // The attribute search runs over the whole block, body included, not only the
                // opening tag.
                if (strTemp.Contains("dyj="))
                {
                    // The value is followed by a space or by '}', as for dej and dsj below.
                    r = Regex.Match(strTemp, @"dyj=(\w+) ");
                    // r is reused for the attribute matches. It is set back to a block match at
                    // the end of the loop before the while condition is checked again.
                    if (!r.Success)
                    {
                        r = Regex.Match(strTemp, @"dyj=(\w+)}");
                    }
                    // For "dyj=12 " the match is cleaned to "12". A value that is not a word, or a
                    // missing match, leaves an empty string.
                    strMsg = r.ToString().Replace("dyj=", "").Replace("}", "").Trim();
                    // A positive number is used as the id. The word "auto" or the attribute's own
                    // name takes the id from the request instead.
                    if (AldaRaFun.AldaRaGetNum(strMsg) > 0)
                    {
                        I = AldaRaFun.AldaRaGetNum(strMsg);
                    }
                    else if (strMsg.Equals("dyj") || strMsg.Equals("auto"))
                    {
                        I = AldaRaFun.AldaRaGetNum(CallalorYj);
                    }
                }
                // dej also writes I. When dyj and dej are both given, dej is checked last and
                // wins.
                if (strTemp.Contains("dej="))
                {
                    r = Regex.Match(strTemp, @"dej=(\w+) ");
                    if (!r.Success)
                    {
                        r = Regex.Match(strTemp, @"dej=(\w+)}");// 匹配 dej=12} 防止结尾匹配不到
                    }
                    strMsg = r.ToString().Replace("dej=", "").Replace("}", "").Trim();
                    if (AldaRaFun.AldaRaGetNum(strMsg) > 0)
                    {
                        I = AldaRaFun.AldaRaGetNum(strMsg);
                    }
                    else if (strMsg.Equals("dej") || strMsg.Equals("auto"))
                    {
                        I = AldaRaFun.AldaRaGetNum(CallalorEj);
                    }
                }
                if (strTemp.Contains("dsj="))
                {
                    r = Regex.Match(strTemp, @"dsj=(\w+) ");
                    if (!r.Success)
                    {
                        r = Regex.Match(strTemp, @"dsj=(\w+)}");// 防止结尾匹配不到
                    }
                    strMsg = r.ToString().Replace("dsj=", "").Replace("}", "").Trim();
                    if (AldaRaFun.AldaRaGetNum(strMsg) > 0)
                    {
                        J = AldaRaFun.AldaRaGetNum(strMsg);
                    }
                    else if (strMsg.Equals("dsj") || strMsg.Equals("auto"))
                    {
                        J = AldaRaFun.AldaRaGetNum(CallalorSj);
                    }
                }
                // With no usable attribute, the request's first-level id is used, for example a
                // plain "{garlevex:menuinfo}" block shows the current column.
                if (I.Equals(0) && J.Equals(0))
                {
                    I = AldaRaFun.AldaRaGetNum(CallalorYj);
                }
                // Removing the opening and closing tags leaves the loop body. The example above
                // gives "<b>[menuinfo:donformc]</b>".
                strLm = strTemp.Replace(strTemp2, "").Replace(Parsebf, "").Replace(strTemp, "").Replace(Parsebf, "");// 截取循环体内容
                // strParse briefly holds the literal block text for the Replace below. It is set
                // back to the regex pattern once the block is replaced.
                strParse = strTemp;
                // Reset for each block, so the replacement holds at most one filled body.
                strParseTemp = "";
                if (J > 0)
                {
                    strSql = "select CallalorId," +
                                "CallalorMc," +
                                "CallalorSeoBt," +
                                "CallalorSeoGjc," +
                                "CallalorSeoMs," +
                                "CallalorLmtOne," +
                                "CallalorLmtTwo," +
                                "CallalorLmtBnt," +
                                "CallalorFbt," +
                                "CallalorLmms from " + AllVar.SjkQz() + "CallalorWzlb " +
                                "where CallalorId=" + J + " ";
                }
                else
                {
                    // Otherwise the column row is read from CallalorWzlm by I. No language filter
                    // is applied in either query.
                    strSql = "select CallalorId," +
                                "CallalorMc," +
                                "CallalorSeoBt," +
                                "CallalorSeoGjc," +
                                "CallalorSeoMs," +
                                "CallalorLmtOne," +
                                "CallalorLmtTwo," +
                                "CallalorLmtBnt," +
                                "CallalorFbt," +
                                "CallalorLmms from " + AllVar.SjkQz() + "CallalorWzlm " +
                                "where CallalorId=" + I + " ";
                }

                DataTable strRow = AldaRaData.GetDataTable(strSql);
                try
                {
                    // Only the first row is used. With no row, strParseTemp stays empty and the
                    // Replace below removes the block.
                    if (strRow.Rows.Count > 0)
                    {
                        DataRow strRows = strRow.Rows[0];
                        strLmrs = AldaRaFun.AldaRaObjectToString(strRows["CallalorMc"]);
                        string callalorSeoBt = AldaRaFun.AldaRaObjectToString(strRows["CallalorSeoBt"]);
                        string callalorSeoGjc = AldaRaFun.AldaRaObjectToString(strRows["CallalorSeoGjc"]);
                        strLmmsrs = AldaRaFun.AldaRaObjectToString(strRows["CallalorSeoMs"]);
                        // The three image fields get the CallalorSsMl prefix. The other fields are
                        // inserted as stored.
                        strLmQz = Gh.GhCallalorBeltedor.CallalorSsMl + strRows["CallalorLmtOne"].ToString();
                        strLmYj = Gh.GhCallalorBeltedor.CallalorSsMl + strRows["CallalorLmtTwo"].ToString();
                        strLmBnt = Gh.GhCallalorBeltedor.CallalorSsMl + strRows["CallalorLmtBnt"].ToString();
                        string callalorFbT = strRows["CallalorFbt"].ToString();
                        string callalorLmms = strRows["CallalorLmms"].ToString();/*栏目描述*/
                        // Each placeholder is replaced wherever it occurs in the body. Text in
                        // square brackets that is not listed here is left as written.
                        strReplace = strLm.Replace("[menuinfo:donformc]", strLmrs).Replace("[menuinfo:donforseobt]", callalorSeoBt).Replace("[menuinfo:donforseogjc]", callalorSeoGjc).Replace("[menuinfo:donforseoms]", strLmmsrs).Replace("[menuinfo:donforlmtone]", strLmQz).Replace("[menuinfo:donforlmttwo]", strLmYj).Replace("[menuinfo:donforlmtbnt]", strLmBnt).Replace("[menuinfo:donforfbt]", callalorFbT).Replace("[menuinfo:donforlmms]", callalorLmms);
                        strParseTemp += strReplace;
                    }

                    // Every copy of this exact block text in the page is replaced by the filled
                    // body.
                    CallalorLr = CallalorLr.Replace(strParse, strParseTemp);
                    strRow.Clear();
                    strRow.Dispose();
                }
                finally
                {
                    if (strRow != null)
                    {
                        strRow.Dispose();
                    }
                }
                strTemp = "";
                // The pattern has to be restored here because strParse still holds the literal
                // block text. The search must also run before the loop condition, because r last
                // held an attribute match.
                strParse = "{garlevex:menuinfo[\\D|\\d]+" + Parsebf;
                r = Regex.Match(CallalorLr, strParse); // 评估一个Regex表达式和一个字符串中，取得一个满足这个Regex表达式的子字符串，就是要解析的表达式
                strTemp = r.ToString();
                // Cut back to the first closing tag, as before the loop.
                if (strTemp.Length > strTemp.IndexOf(Parsebf) + Parsebf.Length)
                {
                    strTemp = strTemp.Substring(0, strTemp.IndexOf(Parsebf) + Parsebf.Length);
                }
            }
            // The text with every menuinfo block filled or removed.
            return CallalorLr;
            #endregion
        }
    }
}
