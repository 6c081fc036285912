/*
 * Expands five kinds of paired template blocks in a page's text and returns the rewritten text.
 * Each method finds its block with a regular expression, trims the match to the first closing tag,
 * builds replacement text, and substitutes it back with String.Replace. It then searches again
 * until no block is left. The fixedif and if blocks keep one of two branches depending on a
 * condition in the opening tag. A for block repeats its body over a numeric range, and slidelist
 * and prodetail blocks repeat their body once per database row. The methods share no fields, and
 * each is called on its own with the same parameter list.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;

using AldaRaSub;
using FennoNor;
using TalraRa;
using TalraRa.BeltedorInterface;
using AldaRa.AppCode.AppStruct;

namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {
        /// <summary>
        /// Replaces each fixedif block in CallalorLr with its true or false branch and returns the
        /// result. Of the other parameters only Did is read, as the value used when a right operand
        /// is spelled "did".
        /// </summary>
        public string GarleVexfixedif(string CallalorLr, string Dyj, string Dej, string Dsj,
            string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string pettern, pettern3, lr1, lr2;
            string mPrevLr = "";
            // 获取变量
            string pettern2 = "{garlevex:fixedelse}";
            string lr22 = "";
            string lr23 = "";
            string Dbl = "";
            string lrsp = "";
            string lrdy = "";
            string lrdybz = "";
            char dybz = '=';
            string tt1 = "";
            pettern = "{/garlevex:fixedif}";
            // [\D|\d] matches any character, newlines included, so the greedy + runs from the
            // first opening tag to the last closing tag in the text. With two blocks
            // "…A{/garlevex:fixedif}B{garlevex:fixedif…}C{/garlevex:fixedif}", the match covers
            // both, and the next step cuts it back to the first block.
            pettern3 = "{garlevex:fixedif[\\D|\\d]+" + pettern;
            var mc = Regex.Match(CallalorLr, pettern3);
            lr1 = mc.ToString();
            // With no match, lr1 is empty and IndexOf returns -1, so the test reads 0 > 18 and
            // nothing is cut. The cut only happens when text follows the first closing tag.
            if (lr1.Length > (lr1.IndexOf(pettern) + pettern.Length))
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
            }

            // mPrevLr stays empty in this method, and "".IndexOf of a non-empty string is -1, so
            // the loop runs as long as a block is found.
            while (mc.Success && mPrevLr.IndexOf(lr1) == -1)
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
                // A block must contain {garlevex:fixedelse}. Without it IndexOf returns -1 and
                // Substring throws. The text before it, minus the opening tag, is the "true"
                // branch; the text after it is the "false" branch.
                lr22 = lr1.Substring(0, lr1.IndexOf(pettern2));
                // For "{garlevex:fixedif[a=1]}X{garlevex:fixedelse}Y{/garlevex:fixedif}", lr22 is
                // "{garlevex:fixedif[a=1]}X". Removing it, the else tag and the closing tag leaves
                // lr23 = "Y".
                lr23 = lr1.Replace(lr22, "").Replace(pettern2, "").Replace(pettern, "");
                // The lazy .*? stops at the first '}', so lrsp is the opening tag alone, for
                // example "{garlevex:fixedif[a=1]}". Removing it from lr22 leaves "X".
                lrsp = Regex.Match(lr1, "{garlevex:fixedif(.*?)}").ToString();
                lr22 = lr22.Replace(lrsp, "");
                // All spaces are removed before the brackets are stripped, so "[ a > 3 ]" becomes
                // "a>3".
                lrdy = lrsp.Trim().Replace(" ", "").
                    Replace("{garlevex:fixedif[", "").Replace("]}", "");
                // '=' wins whenever it appears, so "a>=3" is split on '=' into "a>" and "3" and
                // compared as text. A condition with neither '=' nor '>' is split on '<'. If it
                // holds none of the three, Split yields one piece and reading [1] throws
                // IndexOutOfRangeException.
                if (lrdy.IndexOf("=") > -1)
                {
                    dybz = '=';
                }
                else if (lrdy.IndexOf(">") > -1)
                {
                    dybz = '>';
                }
                else
                {
                    dybz = '<';
                }
                // Split cuts at every operator, but only the first two pieces are used, so "a=b=c"
                // compares "a" with "b".
                lrdybz = lrdy.Split(new char[] { dybz })[0];
                Dbl = lrdy.Split(new char[] { dybz })[1];
                // Only the exact text "did" is replaced. "goodsnorms=did" with Did "12" makes Dbl
                // "12".
                if (Dbl == "did")
                {
                    Dbl = Did;
                }

                switch (lrdybz)
                {
                    case "goodsnorms":
                        // For goodsnorms the operator is ignored. The true branch is kept when at
                        // least one CallalorGgzh row has CallalorWz equal to the numeric value of
                        // the right operand.
                        lr2 = "select count(*) from " + AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + AldaRaFun.AldaRaGetNum(Dbl);
                        if (AldaRaData.CountCmd(lr2) > 0)
                        {
                            tt1 = lr22;
                        }
                        else
                        {
                            tt1 = lr23;
                        }
                        break;
                    default:
                        switch (dybz)
                        {
                            case '=':
                                // String == is an ordinal, case-sensitive comparison, so "A=a"
                                // takes the false branch.
                                if (lrdybz == Dbl)
                                {
                                    tt1 = lr22;
                                }
                                else
                                {
                                    tt1 = lr23;
                                }
                                break;
                            case '>':
                                // The left operand is the literal text from the tag. Both sides go
                                // through AldaRaGetDoubleAll before comparing, so "5>3" keeps the
                                // true branch and "2>3" the false one.
                                if (AldaRaFun.AldaRaGetDoubleAll(lrdybz) > AldaRaFun.AldaRaGetDoubleAll(Dbl))
                                {
                                    tt1 = lr22;
                                }
                                else
                                {
                                    tt1 = lr23;
                                }
                                break;
                            case '<':
                                if (AldaRaFun.AldaRaGetDoubleAll(lrdybz) < AldaRaFun.AldaRaGetDoubleAll(Dbl))
                                {
                                    tt1 = lr22;
                                }
                                else
                                {
                                    tt1 = lr23;
                                }
                                break;
                            default:
                                tt1 = "";
                                break;
                        }
                        break;
                }
                // Replace swaps every identical copy of this block at once. If the chosen branch
                // itself holds a fixedif block, the search below finds it and it is expanded on a
                // later pass.
                CallalorLr = CallalorLr.Replace(lr1, tt1);
                tt1 = "";
                mc = Regex.Match(CallalorLr, pettern3);
                lr1 = mc.ToString();
                if (lr1.Length > (lr1.IndexOf(pettern) + pettern.Length))
                {
                    lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Works like GarleVexfixedif with {else} as the separator, but has no goodsnorms case and
        /// no "did" substitution. Only CallalorLr is read.
        /// "{garlevex:if[a=a]}X{else}Y{/garlevex:if}" becomes "X".
        /// </summary>
        public string GarleVexif(string CallalorLr, string Dyj, string Dej, string Dsj,
            string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string pettern, pettern3, lr1;
            string mPrevLr = "";
            // 获取变量
            string pettern2 = "{else}";
            string lr2 = "";
            string lr3 = "";
            string lr4 = "";
            string lrsp = "";
            string lrdy = "";
            char dybz = '=';
            string tt1 = "";
            string Dbl = "";
            pettern = "{/garlevex:if}";
            // Text written as "{garlevex:fixedif" does not begin with "{garlevex:if", so this
            // pattern does not pick up fixedif blocks.
            pettern3 = "{garlevex:if[\\D|\\d]+" + pettern;
            var mc = Regex.Match(CallalorLr, pettern3);
            lr1 = mc.ToString();
            if (lr1.Length > (lr1.IndexOf(pettern) + pettern.Length))
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
            }
            while (mc.Success && mPrevLr.IndexOf(lr1) == -1)
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
                // A block must contain {else}. Without it IndexOf returns -1 and Substring throws
                // ArgumentOutOfRangeException.
                lr2 = lr1.Substring(0, lr1.IndexOf(pettern2));
                if (string.IsNullOrEmpty(lr2))
                {
                    lr2 = "";
                }
                // lr3 is the false branch: the block minus the true part, the {else} tag and the
                // closing tag.
                lr3 = lr1.Replace(lr2, "").Replace(pettern2, "").Replace(pettern, "");
                lr4 = Regex.Match(lr1, "{garlevex:if(.*?)}").ToString();
                if (string.IsNullOrEmpty(lr4))
                {
                    lr4 = "";
                }
                // Removing the opening tag from lr2 leaves only the true-branch body.
                lr2 = lr2.Replace(lr4, "");
                lrsp = lr4.Trim().Replace(" ", "").
                    Replace("{garlevex:if[", "").Replace("]}", "");
                // The operator rules are the same as in GarleVexfixedif: '=' first, then '>',
                // otherwise '<'. A condition with none of them throws on Split(...)[1].
                if (lrsp.IndexOf("=") > -1)
                {
                    dybz = '=';
                }
                else if (lrsp.IndexOf(">") > -1)
                {
                    dybz = '>';
                }
                else
                {
                    dybz = '<';
                }
                lrdy = lrsp.Split(new char[] { dybz })[0];
                Dbl = lrsp.Split(new char[] { dybz })[1];
                switch (dybz)
                {
                    case '=':
                        // This is an ordinal text comparison. For '>' and '<' below, both sides go
                        // through AldaRaGetDoubleAll first.
                        if (lrdy == Dbl)
                        {
                            tt1 = lr2;
                        }
                        else
                        {
                            tt1 = lr3;
                        }
                        break;
                    case '>':
                        if (AldaRaFun.AldaRaGetDoubleAll(lrdy) > AldaRaFun.AldaRaGetDoubleAll(Dbl))
                        {
                            tt1 = lr2;
                        }
                        else
                        {
                            tt1 = lr3;
                        }
                        break;
                    case '<':
                        if (AldaRaFun.AldaRaGetDoubleAll(lrdy) < AldaRaFun.AldaRaGetDoubleAll(Dbl))
                        {
                            tt1 = lr2;
                        }
                        else
                        {
                            tt1 = lr3;
                        }
                        break;
                    default:
                        tt1 = "";
                        break;
                }
                // Every identical copy of the block gets the chosen branch, then the text is
                // searched again for the next block.
                CallalorLr = CallalorLr.Replace(lr1, tt1);
                tt1 = "";
                mc = Regex.Match(CallalorLr, pettern3);
                lr1 = mc.ToString();
                if (lr1.Length > (lr1.IndexOf(pettern) + pettern.Length))
                {
                    lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Repeats the body of each for block over the range set by start=, end= and step= in the
        /// opening tag. [for:value] becomes the loop value, [for:indexzero] the running count and
        /// [for:indexone] the count plus one. Only CallalorLr is read.
        /// </summary>
        public string GarleVexFor(string CallalorLr, string Dyj, string Dej, string Dsj,
            string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string pettern, pettern2, lr1;
            string mPrevLr = "";

            string lr211 = string.Empty;
            // 获取变量
            pettern = "{/garlevex:for}";
            int count = 0;
            pettern2 = "{garlevex:for[\\D|\\d]+" + pettern;
            var mc = Regex.Match(CallalorLr, pettern2);
            lr1 = mc.ToString();
            if (lr1.Length > (lr1.IndexOf(pettern) + pettern.Length))
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
            }
            while (mc.Success && mPrevLr.IndexOf(lr1) == -1)
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
                // mPrevLr collects every processed block. If a later search finds text already in
                // it, the loop stops, which ends it when a replacement leaves an identical block
                // behind.
                mPrevLr += lr1;
                // 设置变量
                int start = 0;
                // \w+ takes letters, digits and underscores after "start=". The first match in the
                // block is used, and the opening tag comes first. If the attribute is missing, an
                // empty string goes to AldaRaGetNum.
                start = AldaRaFun.AldaRaGetNum(Regex.Match(lr1, "start=(\\w+)").ToString().Replace("start=", ""));
                int end = 0;
                end = AldaRaFun.AldaRaGetNum(Regex.Match(lr1, "end=(\\w+)").ToString().Replace("end=", ""));
                int step = 0;
                step = AldaRaFun.AldaRaGetNum(Regex.Match(lr1, "step=(\\w+)").ToString().Replace("step=", ""));
                // A step of 0 would never advance i in the loops below, so it is raised to 1.
                if (step == 0)
                {
                    step = 1;
                }
                // With isDesc left true the loop counts upward. "--" makes it count downward.
                // "once" makes a range that runs the wrong way still emit one copy.
                bool isDesc = true, isOnce = false;
                // "." does not match a newline, so the greedy .* runs to the last '}' on the
                // opening tag's line. On a multi-line block that is normally the opening tag.
                var sp = Regex.Match(lr1, "{garlevex:for.*}").ToString();
                // "{garlevex:for" is 13 characters long, so these thresholds skip the tag name.
                // The checks run on sp before it is shortened, so on a one-line block they also
                // see the body text.
                if (sp.IndexOf("--") > 10)
                {
                    isDesc = false;
                }
                if (sp.IndexOf("once") > 5)
                {
                    isOnce = true;
                }

                // On a one-line block sp would be the whole block, so it is cut after the first
                // '}'. "{garlevex:for start=1 end=3}[for:value]{/garlevex:for}" gives sp
                // "{garlevex:for start=1 end=3}".
                if (sp == lr1.Trim())
                {
                    sp = lr1.Split(new char[] { '}' })[0] + "}";
                }
                if (!string.IsNullOrEmpty(sp))
                {
                    // lr5 is the body: the block without the opening and closing tags.
                    var lr5 = lr1.Replace(sp, "").Replace(pettern, "");
                    if (isDesc)
                    {
                        // An upward loop with start > end, such as start=5 end=1, emits nothing.
                        // With "once" it emits one copy with [for:value] 5.
                        if (start > end)
                        {
                            if (isOnce)
                            {
                                lr211 = lr5.Replace("[for:indexzero]", count.ToString()).Replace("[for:indexone]", (count + 1).ToString()).Replace("[for:value]", start.ToString());
                            }
                            else
                            {
                                lr211 = "";
                            }
                        }
                        else
                        {
                            // start=1 end=5 step=2 yields values 1, 3, 5, with indexzero 0, 1, 2
                            // and indexone 1, 2, 3. end is included.
                            for (int i = start; i <= end; i += step)
                            {
                                lr211 += lr5.Replace("[for:indexzero]", count.ToString()).Replace("[for:indexone]", (count + 1).ToString()).Replace("[for:value]", i.ToString());
                                // count is declared outside the while loop and never reset. A
                                // second for block continues indexzero and indexone from where the
                                // previous block stopped.
                                count++;
                            }
                        }
                    }
                    else
                    {
                        if (start < end)
                        {
                            if (isOnce)
                            {
                                lr211 += lr5.Replace("[for:indexzero]", count.ToString()).Replace("[for:indexone]", (count + 1).ToString()).Replace("[for:value]", start.ToString());
                            }
                            else
                            {
                                lr211 = "";
                            }
                        }
                        else
                        {
                            // With "--", start=5 end=1 and no step, the values are 5, 4, 3, 2, 1.
                            // end is included here too.
                            for (int i = start; i >= end; i -= step)
                            {
                                lr211 += lr5.Replace("[for:indexzero]", count.ToString()).Replace("[for:indexone]", (count + 1).ToString()).Replace("[for:value]", i.ToString());
                                count++;
                            }
                        }
                    }


                }
                else
                {
                    // sp is empty when the opening tag's line has no '}'. The block is then
                    // replaced with nothing.
                    lr211 = "";
                }
                // lr211 is cleared after use because the branches above append to it with +=.
                CallalorLr = CallalorLr.Replace(lr1, lr211);
                lr211 = "";
                mc = Regex.Match(CallalorLr, pettern2);
                lr1 = mc.ToString();
                if (lr1.Length > (lr1.IndexOf(pettern) + pettern.Length))
                {
                    lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Fills each slidelist block once per row of CallalorGgLr, in CallalorPl order. The rows
        /// come either from a list, chosen by "=N}" or code=, or from a banner code, chosen by
        /// banner=. Dyj and Dej matter only for banner=auto.
        /// </summary>
        public string GarleVexAdvert(string CallalorLr, string Dyj, string Dej, string Dsj,
            string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string pettern, lr9, lr1, pettern2, sql;
            string mPrevLr = "";
            // 获取变量
            pettern2 = "{/garlevex:slidelist}";
            string lrdydate = "0";
            string mzVarDh = string.Empty;
            string mzVarHtml = "";

            // The opening tag may carry attributes. As in GarleVexFor, ".*}" runs to the last '}'
            // on the opening tag's line.
            pettern = "{garlevex:slidelist.*}[\\D|\\d]+" + pettern2;
            var mc = Regex.Match(CallalorLr, pettern);
            lr1 = mc.ToString();
            if (lr1.Length > (lr1.IndexOf(pettern2) + pettern2.Length))
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern2) + pettern2.Length);
            }
            while (mc.Success && mPrevLr.IndexOf(lr1) == -1)
            {
                string mzVarBanner = string.Empty;
                string mzVarCode = string.Empty;
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern2) + pettern2.Length);
                mPrevLr += lr1;
                // 获取变量
                var mcLm = Regex.Match(lr1, "=(\\w+)}");
                lr9 = mcLm.ToString();
                mzVarBanner = Regex.Match(lr1, "banner=(\\w+)").ToString().Replace("banner=", "");
                // 标签里提交的编码
                if (mzVarBanner.Trim().Length > 0)
                {
                    // auto takes Dej unless it is "0", then Dyj unless it is "0", else "0". Dej
                    // "0" and Dyj "4" give "4".
                    if (mzVarBanner.Trim() == "auto")
                    {
                        if (Dej != "0")
                        {
                            mzVarCode = Dej;
                        }
                        else if (Dyj != "0")
                        {
                            mzVarCode = Dyj;
                        }
                        else
                        {
                            mzVarCode = "0";
                        }
                    }
                    else
                    {
                        mzVarCode = AldaRaFun.AldaRaGetNum(mzVarBanner).ToString();
                    }
                }
                mzVarDh = Regex.Match(lr1, "code=(\\w+)").ToString().Replace("code=", "");
                // 标签传过来的编码
                string mVarLm;
                // When code= is given, the id it looks up replaces any "=N}" id.
                if (mzVarDh.Trim().Length > 0)
                {
                    // code= names a list by its CallalorDh code. Its CallalorId then replaces the
                    // numeric id.
                    sql = "select CallalorId from " + AllVar.SjkQz() + "CallalorGglb where CallalorDh='" + mzVarDh + "'";
                    mVarLm = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sql, "CallalorId")).ToString();
                }
                else
                {
                    mVarLm = AldaRaFun.AldaRaGetNum(lr9.Replace("=", "").Replace("}", "")).ToString();
                }
                // 广告类型
                string mVarLmModel = "";
                // The list's CallalorLx type restricts the rows read when no banner is given.
                sql = "select CallalorLx from " + AllVar.SjkQz() + "CallalorGglb where CallalorId=" + mVarLm;
                mVarLmModel = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sql, "CallalorLx")).ToString();
                string num;
                // The search for "num" covers the whole block, body text included. The regex needs
                // a non-word character after the digits, so "num=5}" matches and "5}" is passed to
                // AldaRaGetNum.
                if (lr1.IndexOf("num") == -1)
                {
                    num = "100";
                }
                else
                {
                    num = AldaRaFun.AldaRaGetNum(Regex.Match(lr1, "num=(\\w+)\\W+").ToString().Replace("num=", "")).ToString();
                }
                // Without "num" the limit is 100 rows. A parsed 0 removes the Top clause, so all
                // matching rows are read.
                if (num == "0")
                {
                    num = "  ";
                }
                else
                {
                    num = " Top " + num + " ";
                }
                // banner= overrides the list lookup: rows of type 3 are filtered by CallalorLb
                // equal to the banner code.
                if (mzVarBanner.Trim().Length > 0)
                {
                    lr9 = AllVar.DVarSpace + "where CallalorLx=" + "3" + " and CallalorLb=" + AldaRaFun.AldaRaGetNum(mzVarCode) + " and CallalorWyh='y'";
                }
                else
                {
                    lr9 = AllVar.DVarSpace + "where CallalorLb=" + mVarLm + " And CallalorWyh='y' and CallalorLx=" + mVarLmModel;
                }
                // If this count is not above zero, mzVarHtml stays empty and the block is removed
                // from the text.
                sql = "select" + num + "  Count(CallalorId) from " + AllVar.SjkQz() + "CallalorGgLr" + lr9;
                string lr2 = "";
                if (AldaRaData.CountCmd(sql) > 0)
                {
                    // The same one-line handling as in GarleVexFor: on a one-line block, lr2 is
                    // cut after the first '}' so it holds the opening tag alone.
                    lr2 = Regex.Match(lr1, "{garlevex:slidelist.*}").ToString();
                    if (lr2 == lr1.Trim())
                    {
                        lr2 = lr1.Split(new char[] { '}' })[0] + "}";
                    }
                    if (!string.IsNullOrEmpty(lr2))
                    {
                        string lr3 = lr1.Replace(lr2, "").Replace(pettern2, "");
                        if (!string.IsNullOrEmpty(lr3))
                        {
                            // 获取值
                            sql = "select" + num + AllVar.DVarSpace + @"
                            CallalorWz,CallalorWj,CallalorMc,CallalorSm,CallalorFbt,CallalorLjmc,CallalorWjTwo,CallalorWjThr,CallalorWjFor,CallalorXzOne,CallalorXzTwo,CallalorXzThr,CallalorSp
                             from " + AllVar.SjkQz() + "CallalorGgLr" + lr9 + "  Order By CallalorPl Asc";
                            // The column order fixes the mdy indexes: 0 CallalorWz, 1 CallalorWj,
                            // 2 CallalorMc, 3 CallalorSm, 4 CallalorFbt, 5 CallalorLjmc, 6–8
                            // CallalorWjTwo to CallalorWjFor, 9–11 CallalorXzOne to CallalorXzThr,
                            // 12 CallalorSp.
                            DataTable dt = AldaRaData.GetDataTable(sql);
                            try
                            {
                                int i = 0;
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // Only the main picture, index 1, gets the Fdh.CallalorSsMl
                                    // prefix.
                                    string[] mdy = {
dr[0].ToString(),
Fdh.CallalorSsMl+dr[1].ToString(),
dr[2].ToString(),
dr[3].ToString(),
dr[4].ToString(),
dr[5].ToString(),
dr[6].ToString(),
dr[7].ToString(),
dr[8].ToString(),
dr[9].ToString(),
dr[10].ToString(),
dr[11].ToString(),
dr[12].ToString(),
                    };
                                    if (mdy[1].Trim().Length > 5)
                                    {
                                        if (mdy[1].ToLower().IndexOf("http://") == -1 || mdy[1].ToLower().IndexOf("https://") == -1)
                                        {
                                            mdy[1] = mdy[1].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (mdy[6].Trim().Length > 5)
                                    {
                                        if (mdy[6].ToLower().IndexOf("http://") == -1 || mdy[6].ToLower().IndexOf("https://") == -1)
                                        {
                                            mdy[6] = mdy[6].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (mdy[7].Trim().Length > 5)
                                    {
                                        if (mdy[7].ToLower().IndexOf("http://") == -1 || mdy[7].ToLower().IndexOf("https://") == -1)
                                        {
                                            mdy[7] = mdy[7].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (mdy[8].Trim().Length > 5)
                                    {
                                        if (mdy[8].ToLower().IndexOf("http://") == -1 || mdy[8].ToLower().IndexOf("https://") == -1)
                                        {
                                            mdy[8] = mdy[8].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (mdy[9].Trim().Length > 5)
                                    {
                                        if (mdy[9].ToLower().IndexOf("http://") == -1 || mdy[9].ToLower().IndexOf("https://") == -1)
                                        {
                                            mdy[9] = mdy[9].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (mdy[10].Trim().Length > 5)
                                    {
                                        if (mdy[10].ToLower().IndexOf("http://") == -1 || mdy[10].ToLower().IndexOf("https://") == -1)
                                        {
                                            mdy[10] = mdy[10].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (mdy[11].Trim().Length > 5)
                                    {
                                        if (mdy[11].ToLower().IndexOf("http://") == -1 || mdy[11].ToLower().IndexOf("https://") == -1)
                                        {
                                            mdy[11] = mdy[11].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (mdy[12].Trim().Length > 5)
                                    {
                                        if (mdy[12].ToLower().IndexOf("http://") == -1 || mdy[12].ToLower().IndexOf("https://") == -1)
                                        {
                                            mdy[12] = mdy[12].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    // link and linktwo both take CallalorWz, and pic and picone
                                    // both take the prefixed picture. countjsq counts from 0 and
                                    // 1countjsq from 1.
                                    lr2 = lr3.Replace("[slidelist:link]", mdy[0]).Replace("[slidelist:linktwo]", mdy[0]).Replace("[slidelist:pic]", mdy[1]).Replace("[slidelist:picone]", mdy[1])
                                        .Replace("[slidelist:demo]", mdy[3]).Replace("[slidelist:title]", mdy[2]).Replace("[slidelist:1countjsq]", (i + 1).ToString())
                                        .Replace("[slidelist:countjsq]", i.ToString()).Replace("[slidelist:truefalse]", lrdydate);
                                    // linkname and linkone both take CallalorLjmc. The next line
                                    // maps the three file fields and the video field.
                                    lr2 = lr2.Replace("[slidelist:subtitle]", mdy[4]).Replace("[slidelist:linkname]", mdy[5])
                                        .Replace("[slidelist:linkone]", mdy[5]).Replace("[slidelist:pictwo]", mdy[6]).Replace("[slidelist:picthr]", mdy[7]).Replace("[slidelist:picfor]", mdy[8]);
                                    lr2 = lr2.Replace("[slidelist:fileone]", mdy[9]).Replace("[slidelist:filetwo]", mdy[10]).Replace("[slidelist:filethr]", mdy[11]).Replace("[slidelist:videoone]", mdy[12]);
                                    mzVarHtml += lr2;
                                    // truefalse alternates per row: three rows give "0", "1", "0".
                                    // lrdydate is declared outside the while loop, so the next
                                    // block starts from the value this one left.
                                    if (lrdydate == "0")
                                    {
                                        lrdydate = "1";
                                    }
                                    else
                                    {
                                        lrdydate = "0";
                                    }
                                    i++;
                                }
                                dt.Dispose();
                            }
                            finally
                            {
                                if (dt != null) { dt.Dispose(); }
                            }


                        }
                        else
                        {
                            mzVarHtml = "";
                        }
                    }
                    else
                    {
                        mzVarHtml = "";
                    }
                }
                // Every copy of this exact block gets the rows' HTML. The HTML is then cleared so
                // the next block starts empty.
                CallalorLr = CallalorLr.Replace(lr1, mzVarHtml);
                mzVarHtml = "";
                mc = Regex.Match(CallalorLr, pettern);
                lr1 = mc.ToString();
                if (lr1.Length > (lr1.IndexOf(pettern2) + pettern2.Length))
                {
                    lr1 = lr1.Substring(0, lr1.IndexOf(pettern2) + pettern2.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Expands {garlevex:prodetail} blocks from the CallalorZjLr rows whose CallalorWz equals
        /// Did. A {prodetail:title} section and a {prodetail:content} section are each repeated
        /// once per row.
        /// </summary>
        public string GarleVexProdetail(string CallalorLr, string Dyj, string Dej, string Dsj,
            string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string pettern, pettern2, lr8, lr1;
            string mPrevLr = "";
            string sql = "";
            // 获取变量
            pettern = "{/garlevex:prodetail}";
            int lrcll = 0;
            int mcount = 0;
            MatchCollection mca;
            Match mc, mcb;
            string lrnr1 = "";
            string lrnrbq1 = "{prodetail:title}";
            string lrnrbq12 = "{/prodetail:title}";
            string lrnr2 = "";
            string lrnrbq2 = "{prodetail:content}";
            string lrnrbq22 = "{/prodetail:content}";
            string lrnr3 = "";
            string lr2 = "";
            string lrms;
            string mVarChild = "";
            string lrnr4 = "";
            lr2 = "";
            // The opening tag must be exactly "{garlevex:prodetail}". A tag with attributes does
            // not match.
            pettern2 = "{garlevex:prodetail}[\\D|\\d]+" + pettern;
            mc = Regex.Match(CallalorLr, pettern2);
            lr1 = mc.ToString();
            if (lr1.Length > (lr1.IndexOf(pettern) + pettern.Length))
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
            }
            while (mc.Success && mPrevLr.IndexOf(lr1) == -1)
            {
                lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
                mPrevLr += lr1;
                // lr8 collects the edits, and lr1 is kept unchanged so the original block can be
                // found by the final Replace.
                lr8 = lr1;
                // 获取变量
                if (lr1.IndexOf(lrnrbq1) >= 0)
                {
                    // Only the first title section is used. Its closing tag must follow the
                    // opening one, otherwise the length is negative and Substring throws.
                    lrnr1 = lr8.Substring(lr8.IndexOf(lrnrbq1), lr8.IndexOf(lrnrbq12) + lrnrbq12.Length - lr8.IndexOf(lrnrbq1));
                    lrnr4 = lrnr1.Replace(lrnrbq1, "").Replace(lrnrbq12, "");
                    // Each [prodetail:callalorX] placeholder adds column callalorX to the query. A
                    // repeated placeholder adds the column again.
                    mca = Regex.Matches(lrnr4, "\\[prodetail:callalor(\\w+)]");
                    for (lrcll = 0; lrcll < mca.Count; lrcll++)
                    {
                        mcb = (mca[lrcll]);
                        lrms = mcb.Groups[1].Value;
                        if (mcb.Success)
                        {
                            // Columns are listed in placeholder order, and the row loop below
                            // reads dr by position. The i-th listed column fills the i-th
                            // placeholder. CallalorId, appended last, is not read by that loop.
                            if (mVarChild == "")
                            {
                                mVarChild = "callalor" + lrms;
                            }
                            else
                            {
                                mVarChild = mVarChild + ",callalor" + lrms;
                            }
                        }
                    }
                    if (mVarChild != "")
                    {
                        // Did goes through AldaRaGetNum, and the rows come in CallalorPl order.
                        sql = "select " + mVarChild + ",CallalorId from " + AllVar.SjkQz() +
                            "CallalorZjLr Where CallalorWz=" + AldaRaFun.AldaRaGetNum(Did) + " order by CallalorPl asc";
                        using (DataTable dt = AldaRaData.GetDataTable(sql))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                lrnr3 = lrnr4;
                                for (lrcll = 0; lrcll < mVarChild.Split(new char[] { ',' }).Length; lrcll++)
                                {
                                    lrnr3 = lrnr3.Replace("[prodetail:" + mVarChild.Split(new char[] { ',' })[lrcll] + "]", dr[lrcll].ToString());
                                }
                                // countjsq starts at mcount, which is declared before the while
                                // loop and is not reset before the title section.
                                lrnr3 = lrnr3.Replace("[prodetail:countjsq]", mcount.ToString());
                                lr2 += lrnr3;
                                mcount++;
                            }
                            dt.Dispose();
                        }
                    }
                    // [prodetail:countall] is replaced throughout lr8, including inside the
                    // content section, so there it shows the title's row count.
                    lr8 = lr8.Replace(lrnr1, lr2).Replace("[prodetail:countall]", mcount.ToString());
                }
                if (lr8.IndexOf(lrnrbq2) >= 0)
                {
                    // lr2 is cleared, but mVarChild keeps the title's columns. The content query
                    // selects those first, then its own, and the positions still line up.
                    // mVarChild is also kept across blocks.
                    lr2 = "";
                    lrnr2 = lr8.Substring(lr8.IndexOf(lrnrbq2), lr8.IndexOf(lrnrbq22) + lrnrbq22.Length - lr8.IndexOf(lrnrbq2));
                    lrnr4 = lrnr2.Replace(lrnrbq2, "").Replace(lrnrbq22, "");
                    mca = Regex.Matches(lrnr4, "\\[prodetail:callalor(\\w+)]");
                    for (lrcll = 0; lrcll < mca.Count; lrcll++)
                    {
                        mcb = (mca[lrcll]);
                        lrms = mcb.Groups[1].Value;
                        if (mcb.Success)
                        {
                            if (mVarChild == "")
                            {
                                mVarChild = "callalor" + lrms;
                            }
                            else
                            {
                                mVarChild = mVarChild + ",callalor" + lrms;
                            }
                        }
                    }
                    if (mVarChild != "")
                    {
                        // CallalorMs is selected as well, to supply the video address.
                        sql = "select " + mVarChild + ",CallalorId,CallalorMs from " + AllVar.SjkQz() +
                            "CallalorZjLr Where CallalorWz=" + AldaRaFun.AldaRaGetNum(Did) + " order by CallalorPl asc";
                        using (DataTable dt = AldaRaData.GetDataTable(sql))
                        {
                            // mcount is reset, so the content rows number countjsq from 0 again.
                            mcount = 0;
                            foreach (DataRow dr in dt.Rows)
                            {
                                // CallalorMs is read by name, so its position after the listed
                                // columns does not matter.
                                var lrsipin = AldaRaSub.AldaRaFun.AldaRaObjectToString(dr["CallalorMs"]);
                                lrnr3 = lrnr4;
                                for (lrcll = 0; lrcll < mVarChild.Split(new char[] { ',' }).Length; lrcll++)
                                {
                                    lrnr3 = lrnr3.Replace("[prodetail:" + mVarChild.Split(new char[] { ',' })[lrcll] + "]", dr[lrcll].ToString());
                                }
                                // 数据循环
                                lrnr3 = lrnr3.Replace("[prodetail:countjsq]", mcount.ToString());
                                // 视频
                                if (lrsipin.Trim().Length > 5)
                                {
                                    lrnr3 = lrnr3.Replace("[prodetail:videourl]", lrsipin);
                                }
                                else
                                {
                                    lrnr3 = lrnr3.Replace("[prodetail:videourl]", "#");
                                }
                                lr2 += lrnr3;
                                mcount++;
                            }
                            dt.Dispose();
                        }
                    }
                    // The outer prodetail tags are removed only here, together with the content
                    // section.
                    lr8 = lr8.Replace(lrnr2, lr2).Replace("[prodetail:countall]", mcount.ToString())
                        .Replace("{garlevex:prodetail}", "").Replace("{/garlevex:prodetail}", "");
                }
                // This replaces UpWj_Djml with DVarNoThing across the whole text, not only inside
                // the block.
                CallalorLr = CallalorLr.Replace(lr1, lr8).Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                lr2 = "";
                mc = Regex.Match(CallalorLr, pettern2);
                lr1 = mc.ToString();
                if (lr1.Length > (lr1.IndexOf(pettern) + pettern.Length))
                {
                    lr1 = lr1.Substring(0, lr1.IndexOf(pettern) + pettern.Length);
                }
            }
            return CallalorLr;
        }

    }
}
