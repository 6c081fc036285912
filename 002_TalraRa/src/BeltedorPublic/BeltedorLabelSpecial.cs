/*
 * Expands the special-topic template tags in a page's text and returns the rewritten text. Each
 * method looks for the first {garlevex:…}…{/garlevex:…} block of its own kind. It reads the tag's
 * attributes and placeholders, queries the database through AldaRaData, and renders the inner
 * template once per row. It then replaces the block with the result and rescans until no block of
 * that kind is left. Two methods render category menus (top level or children), one lists topic
 * content with optional paging, one shows a single topic with media and neighbour links, and one
 * lists attribute records. Hegr's Dzl, Dzt and Dym values pick the highlighted category, the
 * current topic and the page number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Data;
using System.Text.RegularExpressions;
using FennoNor;
using AldaRaSub;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;

namespace TalraRa.BeltedorPublic
{
    /// <summary>
    /// Has no fields, so each method works only on its arguments and on database reads. Every link
    /// is built from BeltedorGetFun.GetDefaultFile() plus a query value, passed through
    /// AldaRaGetSub.SetUrlValue with Gh.
    /// </summary>
    public class BeltedorLabelSpecial:IBeltedorSpecial
    {
        /// <summary>
        /// 专题栏目列表页面
        /// </summary>
        public string AldaRaSpecialCategory(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Li is used only for the menu= case: setValue is called on it and its CallalorCjbh is
            // then read as the parent's code.
            BeltedorEnCallalorZtlm Li = new BeltedorEnCallalorZtlm();
            // Url is the page every menu link points at; the category id is appended as the Dzl
            // query value.
            string Url = BeltedorGetFun.GetDefaultFile();
            string strSql, strRegExp, strZdy;
            string strMenu = "";
            string strLr = "";
            string strNd = "";
            strRegExp = "{/garlevex:specialmenu}";
            string CallalorMl = Gh.GhCallalorBeltedor.CallalorSsMl;
            Match m2;
            string strFirst = "";
            string strShow = "";
            string strClass = "";
            string strChecked = "";

            StringBuilder Sbnd = new StringBuilder();
            // The pattern starts at the first opening tag of this kind. [\D|\d]+ matches any
            // character, newlines included, and is greedy, so the match runs to the last closing
            // tag in the text. The cut below trims it back to the first closing tag, so strNd
            // holds exactly one block. Example: with menu blocks A and B on the page, the match
            // spans A through B and strNd becomes just A.
            strZdy = "{garlevex:specialmenu[\\D|\\d]+" + strRegExp;
            Match m = Regex.Match(CallalorLr, strZdy);
            strNd = m.ToString();
            // When the match already ends at the first closing tag, both sides are equal and strNd
            // is kept unchanged.
            if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
            {
                strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
            }
            int intCount = 0;
            // strMenu is always empty here, so this test holds whenever a block was found. The
            // loop ends only when no block is left in CallalorLr.
            while (m.Success && strMenu.IndexOf(strNd) == -1)
            {
                // The attribute patterns need a trailing space, so menu=12 is found only when a
                // space follows it; a failed match leaves an empty string, which then goes to
                // AldaRaGetNum. Example: {garlevex:specialmenu menu=12 class=nav checked=on} gives
                // strShow "12".
                if (strNd.Contains("menu="))
                {
                    m2 = Regex.Match(strNd, "menu=(\\w+) ");
                    strShow = m2.ToString().Replace("menu=", "").Replace(" ", "");
                }
                else
                {
                    strShow = "0";
                }
                // strShow is passed through AldaRaGetNum and back to text, so the comparison with
                // "0" below sees the numeric form.
                strShow = AldaRaFun.AldaRaGetNum(strShow).ToString();

                // strClass is used for ordinary items and strChecked for the current category.
                // Each is a complete attribute such as " class='nav' " that replaces
                // [specialmenu:class].
                if (strNd.Contains("class="))
                {
                    m2 = Regex.Match(strNd, "class=(\\w+) ");
                    strClass = " class='" + m2.ToString().Replace("class=", "").Replace(" ", "") + "' ";
                }
                else
                {
                    strClass = "";
                }
                if (strNd.Contains("checked="))
                {
                    // checked= is matched only when } follows it directly, so it has to be the
                    // last attribute of the opening tag.
                    m2 = Regex.Match(strNd, "checked=(\\w+)}");
                    strChecked = " class='" + m2.ToString().Replace("checked=", "").Replace("}", "") + "' ";
                }
                else
                {
                    strChecked = "";
                }
                // strFirst is the opening tag up to its first }. strLr is the block with the
                // opening and closing tags removed, which is the item template repeated for every
                // row. strZdy keeps the full block text so the rendered list can replace it.
                strFirst = strNd.Substring(0, strNd.IndexOf("}") + 1);
                strLr = strNd.Replace(strFirst, "").Replace(strRegExp, "").Replace(strNd, "").Replace(strRegExp, "");
                strZdy = strNd;
                // With no menu= attribute, or one that reads as 0, the top-level list is built;
                // any other value lists the direct children of that category.
                if (strShow.Equals("0") == true)
                {
                    // Top-level categories have a three-character CallalorCjbh.
                    strSql = "select CallalorId,CallalorFlm,CallalorCjbh,CallalorPcMb,CallalorSjMb,CallalorPcLr,CallalorSjLr,CallalorYn,CallalorFblx,CallalorLmtBnt,CallalorLmtOne,CallalorLmtTwo from " +
                        AllVar.SjkQz() + "CallalorZtlm where CallalorCjbh like '___' and CallalorYn=1";
                }
                else
                {
                    // setValue gets the menu id, and Li.CallalorCjbh is then used as a prefix. In
                    // SQL LIKE each _ matches exactly one character, so with a code of 001 the
                    // pattern '001___' selects codes such as 001002 that are three characters
                    // longer. Both branches return only rows with CallalorYn=1.
                    Li.setValue(AldaRaFun.AldaRaGetNum(strShow), "", 1);
                    strSql = "select CallalorId,CallalorFlm,CallalorCjbh,CallalorPcMb,CallalorSjMb,CallalorPcLr,CallalorSjLr,CallalorYn,CallalorFblx,CallalorLmtBnt,CallalorLmtOne,CallalorLmtTwo from " +
                        AllVar.SjkQz() + "CallalorZtlm where CallalorCjBh like '" + Li.CallalorCjbh + "___' and CallalorYn=1";
                }
                // Sbnd and intCount are reset so each block's list starts empty and counts from
                // zero; the using block disposes the table.
                using (DataTable dtpData = AldaRaData.GetDataTable(strSql))
                {
                    Sbnd.Clear();
                    intCount = 0;
                    foreach (DataRow drpLoop in dtpData.Rows)
                    {
                        // Each link is the default page plus ?Dzl= and the row's id, passed
                        // through SetUrlValue with Gh.
                        string resultHref = AldaRaGetSub.SetUrlValue(Url + "?Dzl=" + AldaRaFun.AldaRaObjectToString(drpLoop["CallalorId"]), Gh, "");
                        // The row whose id equals the request's Dzl gets strChecked instead of
                        // strClass, so the template can mark the open category.
                        if (Hegr.Dzl.Equals(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(drpLoop["CallalorId"]))))
                        {
                            strFirst = strLr.Replace("[specialmenu:class]", strChecked);
                        }
                        else
                        {
                            strFirst = strLr.Replace("[specialmenu:class]", strClass);
                        }
                        // countzero is the 0-based and countone the 1-based position of the row,
                        // so the third row gets 2 and 3. The banner placeholders take
                        // CallalorLmtBnt, CallalorLmtOne and CallalorLmtTwo.
                        Sbnd.Append(strFirst
                            .Replace("[specialmenu:menuname]", AldaRaFun.AldaRaObjectToString(drpLoop["CallalorFlm"]))
                            .Replace("[specialmenu:menuhref]", resultHref)
                            .Replace("[specialmenu:countzero]", intCount.ToString())
                            .Replace("[specialmenu:countone]", (intCount + 1).ToString())
                            .Replace("[specialmenu:banner]", AldaRaFun.AldaRaObjectToString(drpLoop["CallalorLmtBnt"]))
                            .Replace("[specialmenu:bannerone]", AldaRaFun.AldaRaObjectToString(drpLoop["CallalorLmtOne"]))
                            .Replace("[specialmenu:bannertwo]", AldaRaFun.AldaRaObjectToString(drpLoop["CallalorLmtTwo"]))
                            );
                        intCount++;
                    }
                    // String.Replace swaps every occurrence of this exact block text, so identical
                    // blocks elsewhere are rendered in the same pass. With no rows the block
                    // becomes an empty string, which still removes it and lets the loop advance.
                    CallalorLr = CallalorLr.Replace(strZdy, Sbnd.ToString());
                    dtpData.Dispose();
                }
                // The scan restarts on the rewritten text, so the next match is the next block
                // still present; m.Success turns false once none is left.
                strFirst = "";
                strZdy = "{garlevex:specialmenu[\\D|\\d]+" + strRegExp;
                m = Regex.Match(CallalorLr, strZdy);
                strNd = m.ToString();
                if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
                {
                    strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// 专题栏目二级列表页面
        /// </summary>
        public string AldaRaSpecialCategorySub(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Renders specialsubmenu blocks with the same steps as AldaRaSpecialCategory. Only the
            // tag name and the [specialsubmenu:…] placeholder prefix differ, so changes to the
            // shared steps have to be made in both methods.
            BeltedorEnCallalorZtlm Li = new BeltedorEnCallalorZtlm();
            string Url = BeltedorGetFun.GetDefaultFile();
            string strSql, strRegExp, strZdy;
            string strMenu = "";
            string strLr = "";
            string strNd = "";
            strRegExp = "{/garlevex:specialsubmenu}";
            string CallalorMl = Gh.GhCallalorBeltedor.CallalorSsMl;
            Match m2;
            string strFirst = "";
            string strShow = "";
            string strClass = "";
            string strChecked = "";

            StringBuilder Sbnd = new StringBuilder();
            // Same scan as the top-level menu. See AldaRaSpecialCategory for the truncation
            // and loop rules.
            strZdy = "{garlevex:specialsubmenu[\\D|\\d]+" + strRegExp;
            Match m = Regex.Match(CallalorLr, strZdy);
            strNd = m.ToString();
            if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
            {
                strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
            }
            int intCount = 0;
            while (m.Success && strMenu.IndexOf(strNd) == -1)
            {
                if (strNd.Contains("menu="))
                {
                    // menu= names the parent category. Without it strShow is "0" and the top-level
                    // categories are listed, as in the specialmenu tag.
                    m2 = Regex.Match(strNd, "menu=(\\w+) ");
                    strShow = m2.ToString().Replace("menu=", "").Replace(" ", "");
                }
                else
                {
                    strShow = "0";
                }
                strShow = AldaRaFun.AldaRaGetNum(strShow).ToString();

                if (strNd.Contains("class="))
                {
                    m2 = Regex.Match(strNd, "class=(\\w+) ");
                    strClass = " class='" + m2.ToString().Replace("class=", "").Replace(" ", "") + "' ";
                }
                else
                {
                    strClass = "";
                }
                if (strNd.Contains("checked="))
                {
                    // As in the top-level menu, checked= must end the opening tag because the
                    // pattern needs a } right after the value.
                    m2 = Regex.Match(strNd, "checked=(\\w+)}");
                    strChecked = " class='" + m2.ToString().Replace("checked=", "").Replace("}", "") + "' ";
                }
                else
                {
                    strChecked = "";
                }
                // The opening tag up to its first } and the closing tag are stripped, and the
                // remainder is the template for each row.
                strFirst = strNd.Substring(0, strNd.IndexOf("}") + 1);
                strLr = strNd.Replace(strFirst, "").Replace(strRegExp, "").Replace(strNd, "").Replace(strRegExp, "");
                strZdy = strNd;
                if (strShow.Equals("0") == true)
                {
                    strSql = "select CallalorId,CallalorFlm,CallalorCjbh,CallalorPcMb,CallalorSjMb,CallalorPcLr,CallalorSjLr,CallalorYn,CallalorFblx,CallalorLmtBnt,CallalorLmtOne,CallalorLmtTwo from " +
                        AllVar.SjkQz() + "CallalorZtlm where CallalorCjbh like '___' and CallalorYn=1";
                }
                else
                {
                    // Children of the menu= category are found by prefix: Li.CallalorCjbh after
                    // setValue, followed by three _ wildcards.
                    Li.setValue(AldaRaFun.AldaRaGetNum(strShow), "", 1);
                    strSql = "select CallalorId,CallalorFlm,CallalorCjbh,CallalorPcMb,CallalorSjMb,CallalorPcLr,CallalorSjLr,CallalorYn,CallalorFblx,CallalorLmtBnt,CallalorLmtOne,CallalorLmtTwo from " +
                        AllVar.SjkQz() + "CallalorZtlm where CallalorCjBh like '" + Li.CallalorCjbh + "___' and CallalorYn=1";
                }
                using (DataTable dtpData = AldaRaData.GetDataTable(strSql))
                {
                    Sbnd.Clear();
                    intCount = 0;
                    foreach (DataRow drpLoop in dtpData.Rows)
                    {
                        string resultHref = AldaRaGetSub.SetUrlValue(Url + "?Dzl=" + AldaRaFun.AldaRaObjectToString(drpLoop["CallalorId"]), Gh, "");
                        // The row whose id equals the request's Dzl gets the checked class
                        // attribute; every other row gets the class attribute.
                        if (Hegr.Dzl.Equals(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(drpLoop["CallalorId"]))))
                        {
                            strFirst = strLr.Replace("[specialsubmenu:class]", strChecked);
                        }
                        else
                        {
                            strFirst = strLr.Replace("[specialsubmenu:class]", strClass);
                        }
                        // Placeholders use the specialsubmenu prefix, so [specialmenu:…] names
                        // inside this block are left as they are.
                        Sbnd.Append(strFirst
                            .Replace("[specialsubmenu:menuname]", AldaRaFun.AldaRaObjectToString(drpLoop["CallalorFlm"]))
                            .Replace("[specialsubmenu:menuhref]", resultHref)
                            .Replace("[specialsubmenu:countzero]", intCount.ToString())
                            .Replace("[specialsubmenu:countone]", (intCount + 1).ToString())
                            .Replace("[specialsubmenu:banner]", AldaRaFun.AldaRaObjectToString(drpLoop["CallalorLmtBnt"]))
                            .Replace("[specialsubmenu:bannerone]", AldaRaFun.AldaRaObjectToString(drpLoop["CallalorLmtOne"]))
                            .Replace("[specialsubmenu:bannertwo]", AldaRaFun.AldaRaObjectToString(drpLoop["CallalorLmtTwo"]))

                            );
                        intCount++;
                    }
                    // Every copy of this block text is replaced at once, and an empty result still
                    // removes the block.
                    CallalorLr = CallalorLr.Replace(strZdy, Sbnd.ToString());
                    dtpData.Dispose();
                }
                strFirst = "";
                // Rescan the updated text for the next specialsubmenu block.
                strZdy = "{garlevex:specialsubmenu[\\D|\\d]+" + strRegExp;
                m = Regex.Match(CallalorLr, strZdy);
                strNd = m.ToString();
                if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
                {
                    strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// 专题内容列表页面
        /// </summary>
        public string AldaRaSpecialcontent(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // ii is first the column-loop index and then, after CountCmd, the number of matching
            // rows of the current block. After the loop it holds the count of the last block
            // rendered, or 0 when there was none.
            int ii = 0;
            StringBuilder SbWhere = new StringBuilder();
            // Every list is limited to CallalorShzt=1. SbWhere is rebuilt with this condition at
            // the start of each block.
            SbWhere.Append(" where CallalorShzt=1 ");
            BeltedorEnCallalorZtlm Li = new BeltedorEnCallalorZtlm();
            string ResturlXq;
            string Url = BeltedorGetFun.GetDefaultFile();
            string strSql, strRegExp, strZdy, strFirst, strLast, StrZdale;
            string strLr = "";
            string strNd = "";
            string strColumn = "";

            StringBuilder SbSql = new StringBuilder();
            strRegExp = "{/garlevex:specialcontent}";
            string strOrder = "";
            string CallalorMl = Gh.GhCallalorBeltedor.CallalorSsMl;
            int strPage = 1;
            int Sig = 1;
            Match m2;
            MatchCollection mc;
            string strFirst2 = "";
            string strShow = "";
            string strNum = "";
            StringBuilder Sbnd = new StringBuilder();
            strZdy = "{garlevex:specialcontent[\\D|\\d]+" + strRegExp;
            Match m = Regex.Match(CallalorLr, strZdy);
            strNd = m.ToString();
            if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
            {
                strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
            }
            int intCount = 0;
            // Flags reset for each block. A non-empty StrRandom adds NEWID() to the ordering, and
            // StrPageNo "1" switches to paged output.
            string StrRandom = "";
            string StrPageNo = "0";
            StringBuilder Sbtemp = new StringBuilder();
            // Each pass renders one specialcontent block and removes it from CallalorLr. The loop
            // stops when no block is left.
            while (m.Success && strLr.IndexOf(strNd) == -1)
            {
                SbSql.Clear();
                Sbtemp.Clear();
                SbWhere.Clear();
                SbWhere.Append(" where CallalorShzt=1 ");
                StrRandom = "";
                StrPageNo = "0";
                strNum = "";
                // The greedy (.*) runs to the last } on the block's first line, which is normally
                // the end of the opening tag. When the whole block sits on one line, the match
                // would reach the closing tag's }, so the tag is cut at its first } instead.
                // ThisLable is later removed from every rendered row.
                string ThisLable = Regex.Match(strNd, "{garlevex:specialcontent(.*)}").ToString();
                if (ThisLable == strNd.Trim())
                    ThisLable = strNd.Split('}')[0] + "}";
                if (strNd.Contains("menu="))
                {
                    m2 = Regex.Match(strNd, "menu=(\\w+) ");
                    StrZdale = m2.ToString().Replace("menu=", "").Replace(" ", "");
                }
                else
                {
                    StrZdale = "0";
                }
                // The value dzl takes the category from the request. Example: menu=dzl with Dzl=7
                // lists category 7. Without menu= StrZdale is "0" and no category filter is added.
                if (StrZdale.Equals("dzl"))
                {
                    StrZdale = Hegr.Dzl.ToString();
                }
                StrZdale = AldaRaFun.AldaRaGetNum(StrZdale).ToString();
                // random, pageno, photonews, videonews and the donfor flags are found by plain
                // substring search over the whole block. They therefore count wherever the word
                // appears, including inside the item template.
                if (strNd.Contains("random"))
                {
                    StrRandom = "  NEWID()";
                }
                if (strNd.Contains("pageno"))
                {
                    StrPageNo = "1";
                }
                // photonews keeps rows with a non-empty CallalorTpdz, and videonews keeps rows
                // with a non-empty CallalorZtsp.
                if (strNd.Contains("photonews"))
                {
                    SbWhere.Append(" and (CallalorTpdz is not null and CallalorTpdz<>'') ");
                }
                if (strNd.Contains("videonews"))
                {
                    SbWhere.Append(" and (CallalorZtsp is not null and CallalorZtsp<>'') ");
                }
                // The donforgd, donfortj and donfortt flags filter on CallalorGdtj values 2, 3 and
                // 4.
                if (strNd.Contains("donforgd"))
                {
                    SbWhere.Append(" and CallalorGdtj=2 ");
                }
                if (strNd.Contains("donfortj"))
                {
                    SbWhere.Append(" and CallalorGdtj=3 ");
                }
                if (strNd.Contains("donfortt"))
                {
                    SbWhere.Append(" and CallalorGdtj=4 ");
                }
                // num= uses the same trailing-space rule as the other attributes and gives the row
                // limit or the page size.
                if (strNd.Contains("num="))
                {
                    m2 = Regex.Match(strNd, "num=(\\w+) ");
                    strNum = m2.ToString().Replace("num=", "").Replace("}", "");
                }
                //取内容排序,如果不没有就按时间排序
                if (strNd.Contains("order="))
                {
                    m2 = Regex.Match(strNd, "order=(\\w+) ");
                    // Sbtemp becomes the OVER clause of row_number below, so the order column sets
                    // both the numbering and the row order.
                    Sbtemp.Append(" order by " + m2.ToString().Replace("order=", "").Replace("}", ""));
                    // strOrder collects extra columns for the select list. Each entry starts with
                    // a comma so it can be appended after CallalorSslm. It is not reset between
                    // blocks in the same call.
                    strOrder += "," + m2.ToString().Replace("order=", "").Replace("}", "").Trim();
                }
                else
                {
                    Sbtemp.Append(" order by CallalorSj ");
                    if (strOrder.IndexOf("callalorsj", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        strOrder += ",callalorsj";
                    }
                }
                //取分类的排序 正序还是反序
                if (strNd.Contains("sort="))
                {
                    m2 = Regex.Match(strNd, "sort=(\\w+) ");
                    // sort= keeps the text after the attribute name, including its trailing space.
                    // Without order=, sort=asc yields " order by CallalorSj asc "; without sort=
                    // the order is descending.
                    Sbtemp.Append(m2.ToString().Replace("sort=", ""));
                }
                else
                {
                    Sbtemp.Append(" desc ");
                }
                //如果有随机属性就追加随机排序
                if (StrRandom.Trim().Length > 3)
                {
                    // StrRandom is either empty or "  NEWID()". Trimmed, that is 7 characters,
                    // which passes the > 3 test, so random adds NEWID() as a second sort key after
                    // the chosen column.
                    Sbtemp.Append(",NEWID()");
                }
                // Each placeholder of the form [specialcontent:callalorXxx] adds its column
                // callalorXxx to the select list once, so the row can supply its value.
                mc = Regex.Matches(strNd, "\\[specialcontent:callalor(\\w+)]");
                // Example: a template with [specialcontent:callalorZtbt] and no order= ends with
                // strOrder ",callalorsj,callalorZtbt", so both columns are selected and later
                // filled in.
                for (ii = 0; ii < mc.Count; ii++)
                {
                    m2 = mc[ii];
                    strColumn = m2.Groups[1].Value;
                    if (m2.Success)
                    {
                        if (strOrder.IndexOf("callalor" + strColumn, StringComparison.OrdinalIgnoreCase) == -1)
                        {
                            strOrder += ",callalor" + strColumn;
                        }
                    }
                }
                strFirst = strNd.Substring(0, strNd.IndexOf("}") + 1);

                strLast = strNd.Replace(strFirst, "").Replace(strRegExp, "").Replace(strNd, "").Replace(strRegExp, "");
                strZdy = strNd;
                // The left join brings in the category name. Rows whose category is missing still
                // appear, with a null CallalorFlm.
                SbSql.Append(@"
                select  a.donforid,b.CallalorFlm,a.CallalorSslm" + strOrder + @" from " + AllVar.SjkQz() + @"CallalorZtxq a
                left join " + AllVar.SjkQz() + @"CallalorZtlm b on a.CallalorSslm=b.CallalorId
                ");
                // A category filter is added only for a positive id; 0 lists topics of every
                // category.
                if (AldaRaFun.AldaRaGetNum(StrZdale) > 0)
                {
                    SbWhere.Append(" and a.CallalorSslm=" + StrZdale);
                }
                SbSql.Append(SbWhere);
                // The count wraps the same filtered query, but without num= or paging; this total
                // fills [specialcontent:recordcount].
                strSql = "select count(*) from (" + SbSql.ToString() + ")Lr";
                ii = AldaRaData.CountCmd(strSql);
                if (StrPageNo.Equals("1"))
                {
                    // Example: with page Dym=3 and num=10, Sig is 21 and strPage is 30, so the
                    // outer query keeps row numbers 21 to 30. With num 0 the range is 1 to 0 and
                    // no rows come back.
                    Sig = (Hegr.Dym - 1) * AldaRaFun.AldaRaGetNum(strNum) + 1;
                    strPage = (Hegr.Dym - 1) * AldaRaFun.AldaRaGetNum(strNum) + AldaRaFun.AldaRaGetNum(strNum);
                    strSql = "select * from (select (row_number() over(" + Sbtemp + ")) as id, * from (" + SbSql.ToString() + ")Lr)Fy where id Between " + Sig + " and " + strPage + " ";
                }
                else
                {
                    // Outside paging, a positive num limits the result with top; otherwise every
                    // matching row is listed.
                    if (AldaRaFun.AldaRaGetNum(strNum) > 0)
                    {
                        strSql = "select top " + strNum + " (row_number() over(" + Sbtemp + ")) as Id,  * from (" + SbSql.ToString() + ")Lr";
                    }
                    else
                    {
                        strSql = "select  (row_number() over(" + Sbtemp + ")) as Id,  * from (" + SbSql.ToString() + ")Lr";
                    }
                }
                using (DataTable dtpData = AldaRaData.GetDataTable(strSql))
                {
                    Sbnd.Clear();
                    intCount = 0;
                    // Each row is rendered from the whole block text. The link uses the row's
                    // CallalorId, which reaches the select list through strOrder, with ?Dzt=; then
                    // the opening and closing tags are removed.
                    foreach (DataRow drpLoop in dtpData.Rows)
                    {
                        ResturlXq = AldaRaGetSub.SetUrlValue(Url + "?Dzt=" + AldaRaFun.AldaRaObjectToString(drpLoop["CallalorId"]), Gh, "");
                        strFirst2 = strNd
                            .Replace("[specialcontent:outzturl]", ResturlXq)
                            .Replace("[specialcontent:recordcount]", ii.ToString())
                            .Replace("[specialcontent:countzero]", intCount.ToString())
                            .Replace("[specialcontent:countone]", (intCount + 1).ToString())
                            .Replace(ThisLable, "")
                            .Replace("{/garlevex:specialcontent}", "");
                        // strOrder starts with a comma, so the length test skips it when empty and
                        // Remove(0, 1) drops the comma before splitting. Replace is
                        // case-sensitive, so a placeholder is filled only when it is written
                        // exactly as the collected name.
                        if (strOrder.Trim().Length > 1)
                        {
                            foreach (string sIn in strOrder.Remove(0, 1).Split(','))
                            {
                                strFirst2 = strFirst2.Replace("[specialcontent:" + sIn + "]", drpLoop[sIn.Trim()].ToString());
                            }
                        }
                        Sbnd.Append(strFirst2);
                        intCount++;
                    }
                    // An empty result removes the block, and every identical copy of the block is
                    // rendered with the same rows.
                    CallalorLr = CallalorLr.Replace(strZdy, Sbnd.ToString());
                    dtpData.Dispose();
                }
                strNd = "";
                strZdy = "{garlevex:specialcontent[\\D|\\d]+" + strRegExp;
                m = Regex.Match(CallalorLr, strZdy);
                strNd = m.ToString();
                if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
                {
                    strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
                }
            }
            // The page-wide tag is filled once, after all blocks, with ii. That is the total of
            // the last block counted, or 0 when the page has no specialcontent block.
            CallalorLr = CallalorLr.Replace("{garlevex:specialrecordcount}", ii.ToString());
            return CallalorLr;
        }

        /// <summary>
        /// 专题内容具体页面
        /// </summary>
        public string AldaRaSpecialdisplay(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            StringBuilder SbWhere = new StringBuilder();
            SbWhere.Append(" where CallalorShzt=1 ");
            BeltedorEnCallalorZtlm Li = new BeltedorEnCallalorZtlm();
            string ResturlXq = "";
            string strSql, strRegExp, strZdy;
            string strMenu = "";
            string strLr = "";
            string strNd = "";
            string strShowStrZtid;
            StringBuilder Sbtemp = new StringBuilder();
            strRegExp = "{/garlevex:specialdisplay}";
            string strOrder = "";
            string CallalorMl = Gh.GhCallalorBeltedor.CallalorSsMl;
            StringBuilder SbSql = new StringBuilder();
            MatchCollection mc;
            // Renders one topic per specialdisplay block. It uses the same one-block-at-a-time cut
            // as the list methods, and the loop ends when no block is left.
            strZdy = "{garlevex:specialdisplay [\\D|\\d]+" + strRegExp;
            Match m = Regex.Match(CallalorLr, strZdy);
            Match m2;
            strNd = m.ToString();
            if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
            {
                strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
            }
            int intCount = 0;
            StringBuilder Sbnd = new StringBuilder();
            while (m.Success && strMenu.IndexOf(strNd) == -1)
            {
                // ThisLable runs greedily to the last } on the block's first line. Its dzt= value
                // picks the topic, and the tag itself is cut out of the output.
                string ThisLable = Regex.Match(strNd, "{garlevex:specialdisplay(.*)}").ToString();
                if (ThisLable.Contains("dzt="))
                {
                    // The value after dzt= is taken up to the first space, with any } removed.
                    // dzt=dzt means the request's Dzt, and a value that reads as 0 also falls back
                    // to Dzt. Example: dzt=15 shows topic 15; dzt=dzt with Dzt=8 shows topic 8.
                    strShowStrZtid = Regex.Match(ThisLable, "dzt=[\\s\\S]*.").ToString().Split(' ')[0].Replace("dzt=", "").Replace("}", "").Trim();
                    if (strShowStrZtid.Equals("dzt"))
                    {
                        strShowStrZtid = Hegr.Dzt.ToString();
                    }
                    SbWhere.Append(" and CallalorId=" + AldaRaFun.AldaRaGetNum(strShowStrZtid).ToString());
                    if (AldaRaFun.AldaRaGetNum(strShowStrZtid).Equals(0))
                    {
                        strShowStrZtid = Hegr.Dzt.ToString();
                    }
                    else
                    {
                        strShowStrZtid = AldaRaFun.AldaRaGetNum(strShowStrZtid).ToString();
                    }
                }
                else
                {
                    // Without dzt= the topic comes from the request's Dzt.
                    strShowStrZtid = Hegr.Dzt.ToString();
                }

                // Topic 0 leaves nothing to show, so the block is removed.
                if (strShowStrZtid.Equals("0"))
                {
                    CallalorLr = CallalorLr.Replace(strNd, "");
                }
                else
                {
                    // Each [specialdisplay:callalorXxx] placeholder adds a.callalorXxx once. The
                    // a. prefix ties the column to the topic table, since the joined category
                    // table also has CallalorId. Unlike the list methods, this check is
                    // case-sensitive, and strOrder carries over between blocks.
                    mc = Regex.Matches(strNd, "\\[specialdisplay:callalor(\\w+)]");
                    intCount = 0;
                    string StrPageNo;
                    for (intCount = 0; intCount < mc.Count; intCount++)
                    {

                        m2 = mc[intCount];
                        StrPageNo = m2.Groups[1].Value;
                        if (m2.Success)
                        {
                            if (strOrder.IndexOf("callalor" + StrPageNo) == -1)
                            {
                                strOrder = strOrder + ",a.callalor" + StrPageNo;
                            }
                        }
                    }
                    // The query reads one topic by id and left-joins its category. Id, Tpdz, Spdz
                    // and Sj are the fixed aliases used below, and CallalorFlId is the category id
                    // for the category link.
                    strSql = "select a.CallalorId as Id,CallalorTpdz as Tpdz,CallalorZtsp as Spdz,a.CallalorSj as Sj" + strOrder + ",b.CallalorFlm,b.CallalorId as CallalorFlId from " + AllVar.SjkQz() + @"CallalorZtxq a 
                    left join " + AllVar.SjkQz() + @"CallalorZtlm b on b.CallalorId=a.CallalorSslm 
                    where a.CallalorId=" + strShowStrZtid;
                    using (DataTable dtpData = AldaRaData.GetDataTable(strSql))
                    {
                        // A missing topic removes the block; otherwise only the first row is used.
                        if (dtpData.Rows.Count.Equals(0))
                        {
                            CallalorLr = CallalorLr.Replace(strNd, "");
                        }
                        else
                        {
                            DataRow drpLoop = dtpData.Rows[0];
                            ResturlXq = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzt=" + AldaRaFun.AldaRaObjectToString(drpLoop["Id"]), Gh, "");
                            // outzturl links back to this topic through ?Dzt=.
                            string strFirst2 = strNd.Replace("[specialdisplay:outzturl]", ResturlXq).Replace(ThisLable, "").Replace("{/garlevex:specialdisplay}", "");
                            if (strOrder.Trim().Length > 1)
                            {
                                // The a. prefix is dropped from both the placeholder name and the
                                // column name, because result columns carry no table prefix.
                                // Example: ",a.callalorZtbt" fills [specialdisplay:callalorZtbt]
                                // from the row's callalorZtbt.
                                foreach (string sIn in strOrder.Remove(0, 1).Split(','))
                                {
                                    strFirst2 = strFirst2.Replace("[specialdisplay:" + sIn.Replace("a.", "") + "]", drpLoop[sIn.Replace("a.", "").Trim()].ToString());
                                }
                            }
                            /*
                             * {specialdisplay:playvideo}{/specialdisplay:playvideo}
                             * */
                            #region 播放视频
                            string StrLableFirst = "{specialdisplay:playvideo}";
                            string StrLableLast = "{/specialdisplay:playvideo}";
                            string StrLableTemp = "";
                            string strLableNdFirst = "";
                            // Each pass handles the first playvideo pair, from its opening tag
                            // through the first closing tag. A video address longer than 10
                            // characters fills [specialdisplayvideo:videourl]; a shorter one
                            // removes the pair. An opening tag with no closing tag after it gives
                            // a negative Substring length and throws.
                            while (true)
                            {
                                if (strFirst2.IndexOf(StrLableFirst) > -1)
                                {
                                    StrLableTemp = strFirst2.Substring(strFirst2.IndexOf(StrLableFirst), strFirst2.IndexOf(StrLableLast) + StrLableLast.Length - strFirst2.IndexOf(StrLableFirst));
                                    strLableNdFirst = StrLableTemp.Replace(StrLableFirst, "").Replace(StrLableLast, "");
                                    string StrSpdzTemp = AldaRaFun.AldaRaObjectToString(drpLoop["Spdz"]);
                                    if (StrSpdzTemp.Trim().Length > 10)
                                    {
                                        // The length test above keeps Substring(0, 8) in range.
                                        // Relative addresses get the CallalorSsMl prefix after
                                        // every ../ is removed. Example: ../upload/a.mp4 becomes
                                        // CallalorSsMl followed by upload/a.mp4.
                                        if (StrSpdzTemp.Substring(0, 7) != "http://" && StrSpdzTemp.Substring(0, 8) != "https://")
                                        {
                                            StrSpdzTemp = Gh.GhCallalorBeltedor.CallalorSsMl + StrSpdzTemp.Replace("../", "");
                                        }
                                        strLableNdFirst = strLableNdFirst.Replace("[specialdisplayvideo:videourl]", StrSpdzTemp);
                                        // Replace rewrites every copy of this pair, and the result
                                        // no longer holds the opening tag, so the loop moves on.
                                        strFirst2 = strFirst2.Replace(StrLableTemp, strLableNdFirst);
                                    }
                                    else
                                    {
                                        strFirst2 = strFirst2.Replace(StrLableTemp, "");
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            #endregion
                            #region 内容图片
                            StrLableFirst = "{specialdisplay:images}";
                            StrLableLast = "{/specialdisplay:images}";
                            StrLableTemp = "";
                            strLableNdFirst = "";
                            // Images follow the same steps with Tpdz and
                            // [specialdisplayimages:imagesurl]. Here a relative address gets the
                            // CallalorSsMl prefix as it is, with ../ left in place.
                            while (true)
                            {
                                if (strFirst2.IndexOf(StrLableFirst) > -1)
                                {
                                    StrLableTemp = strFirst2.Substring(strFirst2.IndexOf(StrLableFirst), strFirst2.IndexOf(StrLableLast) + StrLableLast.Length - strFirst2.IndexOf(StrLableFirst));
                                    strLableNdFirst = StrLableTemp.Replace(StrLableFirst, "").Replace(StrLableLast, "");
                                    string StrTpdzTemp = AldaRaFun.AldaRaObjectToString(drpLoop["Tpdz"]);
                                    if (StrTpdzTemp.Trim().Length > 10)
                                    {
                                        if (StrTpdzTemp.Substring(0, 7) != "http://" && StrTpdzTemp.Substring(0, 8) != "https://")
                                        {
                                            StrTpdzTemp = Gh.GhCallalorBeltedor.CallalorSsMl + StrTpdzTemp;
                                        }
                                        strLableNdFirst = strLableNdFirst.Replace("[specialdisplayimages:imagesurl]", StrTpdzTemp);
                                        strFirst2 = strFirst2.Replace(StrLableTemp, strLableNdFirst);
                                    }
                                    else
                                    {
                                        strFirst2 = strFirst2.Replace(StrLableTemp, "");
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            #endregion
                            // The category name and link come from the joined row. A topic without
                            // a category gets an empty name, because DBNull prints as an empty
                            // string.
                            ResturlXq = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzl=" + AldaRaFun.AldaRaObjectToString(drpLoop["CallalorFlId"]), Gh, "");
                            strFirst2 = strFirst2.Replace("[specialdisplay:outztlmmc]", drpLoop["CallalorFlm"].ToString())
                                .Replace("[specialdisplay:outztlmwz]", ResturlXq);
                            string Restrurl = "";
                            string Restrurltitle = "";
                            string ResturlNext = "";
                            string ResturlNextTitle = "";

                            // Neighbour lookups run only when the template asks for them. The next
                            // topic has the smallest CallalorId above the current id, and the
                            // previous one the largest below it, regardless of category. When no
                            // neighbour exists, its placeholders are blanked.
                            if (strFirst2.IndexOf("[specialdisplay:nextlink]") > 0 || strFirst2.IndexOf("[specialdisplay:nexttitle]") > 0)
                            {
                                strSql = "select top 1 CallalorId,CallalorZtbt from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId>'" + strShowStrZtid + "' order by CallalorId asc";

                                using (DataTable dtpNext = AldaRaData.GetDataTable(strSql))
                                {
                                    if (dtpNext.Rows.Count > 0)
                                    {
                                        ResturlNext = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzt=" + AldaRaFun.AldaRaObjectToString(dtpNext.Rows[0]["CallalorId"]), Gh, "");
                                        ResturlNextTitle = AldaRaFun.AldaRaObjectToString(dtpNext.Rows[0]["CallalorZtbt"]);
                                        strFirst2 = strFirst2.Replace("[specialdisplay:nextlink]", ResturlNext).Replace("[specialdisplay:nexttitle]", ResturlNextTitle);
                                    }
                                    else
                                    {
                                        strFirst2 = strFirst2.Replace("[specialdisplay:nextlink]", "").Replace("[specialdisplay:nexttitle]", "");
                                    }
                                }
                            }
                            if (strFirst2.IndexOf("[specialdisplay:prevlink]") > 0 || strFirst2.IndexOf("[specialdisplay:prevtitle]") > 0)
                            {
                                strSql = "select top 1 CallalorId,CallalorZtbt from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId<'" + strShowStrZtid + "' order by CallalorId desc";
                                using (DataTable dtpPrev = AldaRaData.GetDataTable(strSql))
                                {
                                    if (dtpPrev.Rows.Count > 0)
                                    {
                                        Restrurl = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzt=" + AldaRaFun.AldaRaObjectToString(dtpPrev.Rows[0]["CallalorId"]), Gh, "");
                                        Restrurltitle = AldaRaFun.AldaRaObjectToString(dtpPrev.Rows[0]["CallalorZtbt"]);
                                        strFirst2 = strFirst2.Replace("[specialdisplay:prevlink]", Restrurl).Replace("[specialdisplay:prevtitle]", Restrurltitle);
                                    }
                                    else
                                    {
                                        strFirst2 = strFirst2.Replace("[specialdisplay:prevlink]", "").Replace("[specialdisplay:prevtitle]", "");
                                    }
                                }
                            }
                            // The whole block is replaced by the filled text, and the scan below
                            // starts over on the updated page.
                            CallalorLr = CallalorLr.Replace(strNd, strFirst2);
                            intCount++;
                        }
                    }

                }
                strNd = "";
                strZdy = "{garlevex:specialdisplay[\\D|\\d]+" + strRegExp;
                m = Regex.Match(CallalorLr, strZdy);
                strNd = m.ToString();
                if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
                {
                    strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
                }


            }


            return CallalorLr;
        }
        /// <summary>
        /// 专题属性显示页面
        /// </summary>
        public string AldaRaSpecialattribute(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            StringBuilder SbWhere = new StringBuilder();
            SbWhere.Append(" where CallalorShzt=1 ");
            BeltedorEnCallalorZtlm Li = new BeltedorEnCallalorZtlm();
            string ResturlXq = "";
            // ShowZt and strSshuxingSxz decide whether a block is shown at all. strSshuxingSxz
            // keeps its value from an earlier block when the next block has no sxz=.
            string ShowZt = "0";
            string strSshuxingSxz = "";
            string strSql, strRegExp, strZdy;
            string strLr = "";
            string strNd = "", strShowStrZtid;
            StringBuilder Sbtemp = new StringBuilder();
            strRegExp = "{/garlevex:specialattribute}";
            string strOrder = "";
            string CallalorMl = Gh.GhCallalorBeltedor.CallalorSsMl;
            Match m2;
            MatchCollection mc;
            StringBuilder SbSql = new StringBuilder();
            strZdy = "{garlevex:specialattribute[\\D|\\d]+" + strRegExp;
            Match m = Regex.Match(CallalorLr, strZdy);
            string strFirst, strLast, StrZdale;
            strNd = m.ToString();
            if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
            {
                strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
            }
            int intCount = 0;
            StringBuilder Sbnd = new StringBuilder();
            int ii;
            string strFirst2, strNum = "";
            string StrPageNo;
            while (m.Success && strLr.IndexOf(strNd) == -1)
            {
                // Same opening-tag rule as the content list: the greedy match on the first line,
                // or the text up to the first } when the block is a single line.
                string ThisLable = Regex.Match(strNd, "{garlevex:specialattribute(.*)}").ToString();
                if (ThisLable == strNd.Trim())
                    ThisLable = strNd.Split('}')[0] + "}";
                if (strNd.Contains("sxz="))
                {
                    m2 = Regex.Match(strNd, "sxz=(\\w+) ");
                    strSshuxingSxz = m2.ToString().Replace("sxz=", "").Replace(" ", "");
                }
                else
                {
                    ShowZt = "0";
                }
                // dzt= is read with the trailing-space rule; a missing one gives "0".
                if (strNd.Contains("dzt="))
                {
                    m2 = Regex.Match(strNd, "dzt=(\\w+) ");
                    ShowZt = m2.ToString().Replace("dzt=", "").Replace(" ", "");
                }
                else
                {
                    ShowZt = "0";
                }
                // Only "0" passes through AldaRaGetNum; any other dzt= text is kept as written.
                if (ShowZt.Equals("0"))
                {
                    ShowZt = AldaRaFun.AldaRaGetNum(ShowZt).ToString();
                }

                // A block is dropped when dzt is 0 and sxz is empty or 0. Example:
                // {garlevex:specialattribute sxz=3 } is rendered, while {garlevex:specialattribute
                // dzt=0 } is removed when no earlier sxz is set.
                if (ShowZt.Equals("0") && (strSshuxingSxz.Trim().Length == 0 || strSshuxingSxz.Trim().Equals("0")))
                {
                    CallalorLr = CallalorLr.Replace(strNd, "");
                }
                else
                {
                    if (strNd.Contains("num="))
                    {
                        m2 = Regex.Match(strNd, "num=(\\w+) ");
                        strNum = m2.ToString().Replace("num=", "").Replace("}", "");
                    }
                    //取内容排序,如果不没有就按时间排序
                    if (strNd.Contains("order="))
                    {
                        m2 = Regex.Match(strNd, "order=(\\w+) ");
                        Sbtemp.Append(" order by " + m2.ToString().Replace("order=", "").Replace("}", ""));
                        // An order= column joins strOrder only when its name is longer than two
                        // characters.
                        if (m2.ToString().Replace("order=", "").Replace("}", "").Trim().Length > 2)
                            strOrder += "," + m2.ToString().Replace("order=", "").Replace("}", "").Trim();
                    }
                    else
                    {
                        // Without order=, the list is sorted by CallalorZjsj, and the column is
                        // added to the select list once.
                        Sbtemp.Append(" order by CallalorZjsj  ");
                        if (strOrder.IndexOf("callalorzjsj", StringComparison.OrdinalIgnoreCase) == -1)
                        {
                            strOrder += ",CallalorZjsj";
                        }
                    }
                    //取分类的排序 正序还是反序
                    if (strNd.Contains("sort="))
                    {
                        m2 = Regex.Match(strNd, "sort=(\\w+) ");
                        Sbtemp.Append(m2.ToString().Replace("sort=", ""));
                    }
                    else
                    {
                        Sbtemp.Append(" desc ");
                    }
                    // Each [specialattribute:callalorXxx] placeholder adds its column once, so its
                    // value can be filled in.
                    mc = Regex.Matches(strNd, "\\[specialattribute:callalor(\\w+)]");
                    for (ii = 0; ii < mc.Count; ii++)
                    {
                        m2 = mc[ii];
                        StrPageNo = m2.Groups[1].Value;
                        if (m2.Success)
                        {
                            if (strOrder.IndexOf("callalor" + StrPageNo, StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                strOrder = strOrder + ",callalor" + StrPageNo;
                            }
                        }
                    }
                    strFirst = strNd.Substring(0, strNd.IndexOf("}") + 1);

                    strLast = strNd.Replace(strFirst, "").Replace(strRegExp, "").Replace(strNd, "").Replace(strRegExp, "");
                    strZdy = strNd;

                    // Only records with CallalorSfsh=1 and a positive CallalorSssx are listed.
                    strSql = "select CallalorId as Id " + strOrder + " from " + AllVar.SjkQz() + "CallalorZtbklr where CallalorSfsh=1 and CallalorSssx>0";
                    using (DataTable dtpData = AldaRaData.GetDataTable(strSql))
                    {
                        Sbnd.Clear();
                        intCount = 0;
                        foreach (DataRow drpLoop in dtpData.Rows)
                        {
                            // Each row links to ?Dzt= with its CallalorId. Its strOrder columns
                            // fill the matching [specialattribute:…] placeholders, with the same
                            // exact, case-sensitive names as in the content list.
                            ResturlXq = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzt=" + AldaRaFun.AldaRaObjectToString(drpLoop["CallalorId"]), Gh, "");

                            strFirst2 = strNd
                                .Replace("[specialattribute:outzturl]", ResturlXq)
                                .Replace("[specialattribute:countzero]", intCount.ToString())
                                .Replace("[specialattribute:countone]", (intCount + 1).ToString())
                                .Replace(ThisLable, "")
                                .Replace("{/garlevex:specialattribute}", "");
                            if (strOrder.Trim().Length > 1)
                            {
                                foreach (string sIn in strOrder.Remove(0, 1).Split(','))
                                {
                                    strFirst2 = strFirst2.Replace("[specialattribute:" + sIn + "]", drpLoop[sIn.Trim()].ToString());
                                }
                            }
                            Sbnd.Append(strFirst2);
                            intCount++;
                        }
                        // Every copy of the block is swapped for the rendered rows; with no rows
                        // it is removed.
                        CallalorLr = CallalorLr.Replace(strZdy, Sbnd.ToString());
                        dtpData.Dispose();
                    }
                }
                // Rescan the updated text for the next specialattribute block; the loop stops when
                // none is found.
                strNd = "";
                strZdy = "{garlevex:specialattribute[\\D|\\d]+" + strRegExp;
                m = Regex.Match(CallalorLr, strZdy);
                strNd = m.ToString();
                if (strNd.Length > strNd.IndexOf(strRegExp) + strRegExp.Length)
                {
                    strNd = strNd.Substring(0, strNd.IndexOf(strRegExp) + strRegExp.Length);
                }
            }
            return CallalorLr;
        }
    }
}
