/*
 * Fills the special-topic tag blocks of a page template with database rows and returns the
 * rewritten template text. The two menu methods list CallalorZtlm categories, the content method
 * lists CallalorZtxq items with optional paging, the display method renders one CallalorZtxq item,
 * and the attribute method lists CallalorZtbklr rows. Every method loops the same way: a greedy
 * regex finds text from the first opening tag to the last closing tag, and the match is cut at the
 * first closing tag to isolate one block. The method then reads the block's attributes with
 * Contains and small regexes, queries through FennoNor.AldaRaData and swaps the block for its
 * rendered text. The template is then searched again, so blocks are handled in order until none is
 * left. The class has no fields, but column lists kept in locals can carry over from one block to
 * the next within a single call.
 */
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using AldaRaSub;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// Implements IBeltedorSpecial with one public method per tag family; each method takes the
    /// template text and returns it with that family's blocks replaced.
    /// </summary>
    public class BeltedorLabelSpecial: IBeltedorSpecial
    {
        /// <summary>
        /// Expands {garlevex:specialmenu ...}...{/garlevex:specialmenu} blocks into one copy of the
        /// inner markup per category row. menu= picks the parent category (0 or absent lists
        /// top-level ones), class= goes on ordinary rows and checked= on the row whose id equals
        /// Hegr.Dzl.
        /// </summary>
        public string AldaRaSpecialCategory(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            BeltedorEnCallalorZtlm Hedz = new BeltedorEnCallalorZtlm();
            // Base page for every generated link; each row link is this value plus "?Dzl=" and the
            // category id, passed through SetUrlValue.
            string GarlevexPrevSite = BeltedorGetFun.GetDefaultFile();
            string PatternZl, Pattern, Patterns;
            string Patternss = "";
            string Patternr = "";
            string PatternL = "";
            Pattern = "{/garlevex:specialmenu}";
            _ = Gh.GhCallalorBeltedor.CallalorSsMl;
            // A "{" not followed by a count is a literal brace in .NET regex, and [\D|\d]+ matches
            // any character including newlines. Being greedy, the match runs from the first
            // opening tag to the last closing tag in the template.
            PatternZl = "{garlevex:specialmenu[\\D|\\d]+" + Pattern;
            var CallalorRe = Regex.Match(CallalorLr, PatternZl);
            Patterns = CallalorRe.ToString();
            // Cuts the match at the first closing tag so only one block remains. For
            // "{garlevex:specialmenu}A{/garlevex:specialmenu}x{garlevex:specialmenu}B{/garlevex:specialmenu}"
            // the match covers both blocks, and the cut keeps only the block with A.
            if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
            {
                Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
            }
            //特殊专题列表
            string CallalorName = "";
            string Donforsslm = "";
            string CallalorClass = "";
            string CallalorChecked = "";
            var CallalorStr = new StringBuilder();
            int CallalorGdbz = 0;
            // Patternss stays empty, and "".IndexOf(s) is -1 for any non-empty s, so the loop runs
            // while a block was found. It moves on because each pass replaces the found block in
            // CallalorLr before searching again.
            while (CallalorRe.Success && Patternss.IndexOf(Patterns) == -1)
            {
                if (Patterns.Contains("menu="))
                {
                    // The value must be followed by a space: "menu=12 }" matches, while "menu=12}"
                    // gives an empty match. That empty text then goes to AldaRaGetNum.
                    var CallalorCou = Regex.Match(Patterns, "menu=(\\w+) ");
                    Donforsslm = CallalorCou.ToString().Replace("menu=", "").Replace(" ", "");
                }
                else
                {
                    Donforsslm = "0";
                }
                // Passes the parsed text through AldaRaGetNum and back to a string, so the "0"
                // test below compares that function's numeric form.
                Donforsslm = AldaRaFun.AldaRaGetNum(Donforsslm).ToString();
                if (Patterns.Contains("class="))
                {
                    var CallalorLi = Regex.Match(Patterns, "class=(\\w+) ");
                    // Builds a ready-made attribute; "class=item " becomes " class='item' ", which
                    // is later put in place of [specialmenu:class] on rows that are not the
                    // current category.
                    CallalorClass = " class='" + CallalorLi.ToString().Replace("class=", "").Replace(" ", "") + "' ";
                }
                else
                {
                    CallalorClass = "";
                }
                if (Patterns.Contains("checked="))
                {
                    // This regex needs "}" right after the value, so checked= only works as the
                    // last attribute of the opening tag, as in "checked=on}". The result is also
                    // written as a class attribute.
                    var CallalorChed = Regex.Match(Patterns, "checked=(\\w+)}");
                    CallalorChecked = " class='" + CallalorChed.ToString().Replace("checked=", "").Replace("}", "") + "' ";
                }
                else
                {
                    CallalorChecked = "";
                }
                // PatternL is the text up to and including the first "}", which is the opening
                // tag. Removing it and the closing tag leaves the markup that is repeated for each
                // row.
                PatternL = Patterns.Substring(0, Patterns.IndexOf("}") + 1);
                CallalorName = Patterns.Replace(PatternL, "").Replace(Pattern, "").Replace(Patterns, "").Replace(Pattern, "");
                // From here PatternZl holds the exact block text and is used as a plain string in
                // Replace below, not as a regex.
                PatternZl = Patterns;
                
                if (Donforsslm.Equals("0"))
                {
                    // In SQL LIKE each underscore matches one character, so '___' selects
                    // categories whose CallalorCjbh is exactly three characters long. Only enabled
                    // rows (CallalorYn=1) in the current language are kept.
                    Patternr = "select CallalorId,CallalorFlm,CallalorCjbh,CallalorPcMb,CallalorSjMb,CallalorPcLr,CallalorSjLr,CallalorYn,CallalorFblx,CallalorLmtBnt,CallalorLmtOne,CallalorLmtTwo from " + AllVar.SjkQz() + "CallalorZtlm where CallalorCjbh like '___' and CallalorYn=" + 1 + "" +
                        "" +" and CallalorYydh='"+Gh.BeltedorNowLanguageCode.Replace("'", "''")+"'";
                }
                else
                {
                    // setValue is called with the parent id, and its CallalorCjbh then serves as a
                    // prefix. prefix + '___' matches codes exactly three characters longer: with
                    // prefix 001, 001004 matches but 001004002 does not. Quotes are doubled to
                    // stay inside the SQL literal.
                    Hedz.setValue(AldaRaFun.AldaRaGetNum(Donforsslm), "", 1);
                    Patternr = "select CallalorId,CallalorFlm,CallalorCjbh,CallalorPcMb,CallalorSjMb,CallalorPcLr,CallalorSjLr,CallalorYn,CallalorFblx,CallalorLmtBnt,CallalorLmtOne,CallalorLmtTwo from " + AllVar.SjkQz() + "CallalorZtlm where CallalorCjBh like '" + Hedz.CallalorCjbh.Replace("'", "''") + "___' and CallalorYn=" + 1 + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode.Replace("'", "''") + "'";
                }
                using (var odr = FennoNor.AldaRaData.GetDataTable(Patternr))
                {
                    // The builder and counter are reset for every block so rows from an earlier
                    // block do not leak into this one.
                    CallalorStr.Clear();
                    CallalorGdbz = 0;
                    foreach (System.Data.DataRow dr in odr.Rows)
                    {
                        string CallalorYclj = AldaRaGetSub.SetUrlValue(GarlevexPrevSite + "?Dzl=" + AldaRaFun.AldaRaObjectToString(dr["CallalorId"]), Gh);
                        // The row for the category in the request (Hegr.Dzl) gets the checked=
                        // class text and the others get the class= text. Both are empty when the
                        // attribute is missing.
                        if (Hegr.Dzl.Equals(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(dr["CallalorId"]))))
                        {
                            Donforsslm = CallalorName.Replace("[specialmenu:class]", CallalorChecked);
                        }
                        else
                        {
                            Donforsslm = CallalorName.Replace("[specialmenu:class]", CallalorClass);
                        }
                        // countzero is the 0-based and countone the 1-based row position. With
                        // three rows, countzero gives 0, 1, 2 and countone gives 1, 2, 3. The
                        // banner placeholders take CallalorLmtBnt, CallalorLmtOne and
                        // CallalorLmtTwo.
                        CallalorStr.Append(Donforsslm.Replace("[specialmenu:menuname]", AldaRaFun.AldaRaObjectToString(dr["CallalorFlm"])).Replace("[specialmenu:menuhref]", CallalorYclj).Replace("[specialmenu:countzero]", CallalorGdbz.ToString()).Replace("[specialmenu:countone]", (CallalorGdbz + 1).ToString()).Replace("[specialmenu:banner]", AldaRaFun.AldaRaObjectToString(dr["CallalorLmtBnt"])).Replace("[specialmenu:bannerone]", AldaRaFun.AldaRaObjectToString(dr["CallalorLmtOne"])).Replace("[specialmenu:bannertwo]", AldaRaFun.AldaRaObjectToString(dr["CallalorLmtTwo"])));
                        CallalorGdbz++;
                    }
                    // string.Replace swaps every occurrence of the exact block text. Identical
                    // blocks elsewhere in the template are filled from this one query and are not
                    // found by the next search.
                    CallalorLr = CallalorLr.Replace(PatternZl, CallalorStr.ToString());
                    odr.Clear();
                    odr.Dispose();
                }
                Patterns = "";
                // The search starts again from the beginning of the updated template, so the next
                // unprocessed block is found, and the cut to the first closing tag is repeated.
                PatternZl = "{garlevex:specialmenu[\\D|\\d]+" + Pattern;
                CallalorRe = Regex.Match(CallalorLr, PatternZl);
                Patterns = CallalorRe.ToString();
                if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
                {
                    Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// 专题子菜单
        /// </summary>
        public string AldaRaSpecialCategorySub(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Same flow as AldaRaSpecialCategory for {garlevex:specialsubmenu} blocks and
            // [specialsubmenu:...] placeholders. menu=, class= and checked= are read the same way,
            // and the checked row is again the one whose id equals Hegr.Dzl.
            BeltedorEnCallalorZtlm Hedz = new BeltedorEnCallalorZtlm();
            string GarlevexPrevSite = BeltedorGetFun.GetDefaultFile();
            string PatternZl, Pattern, Patterns;
            string Patternss = "";
            string Patternr = "";
            string PatternL = "";
            Pattern = "{/garlevex:specialsubmenu}";
            _ = Gh.GhCallalorBeltedor.CallalorSsMl;
            // "{garlevex:specialmenu" is not a prefix of "{garlevex:specialsubmenu", so this
            // search and the one in AldaRaSpecialCategory never pick up each other's blocks.
            PatternZl = "{garlevex:specialsubmenu[\\D|\\d]+" + Pattern;
            var CallalorRe = Regex.Match(CallalorLr, PatternZl);
            Patterns = CallalorRe.ToString();

            if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
            {
                Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
            }
            //特殊专题列表
            string CallalorName = "";
            string Donforsslm = "";
            string CallalorClass = "";
            string CallalorChecked = "";
            var CallalorStr = new StringBuilder();
            int CallalorGdbz = 0;
            // The loop keeps going while a block is found; each pass replaces that block before
            // the template is searched again.
            while (CallalorRe.Success && Patternss.IndexOf(Patterns) == -1)
            {
                if (Patterns.Contains("menu="))
                {
                    var CallalorCou = Regex.Match(Patterns, "menu=(\\w+) ");
                    Donforsslm = CallalorCou.ToString().Replace("menu=", "").Replace(" ", "");
                }
                else
                {
                    Donforsslm = "0";
                }
                Donforsslm = AldaRaFun.AldaRaGetNum(Donforsslm).ToString();
                if (Patterns.Contains("class="))
                {
                    var CallalorLi = Regex.Match(Patterns, "class=(\\w+) ");
                    CallalorClass = " class='" + CallalorLi.ToString().Replace("class=", "").Replace(" ", "") + "' ";
                }
                else
                {
                    CallalorClass = "";
                }
                if (Patterns.Contains("checked="))
                {
                    var CallalorChed = Regex.Match(Patterns, "checked=(\\w+)}");
                    CallalorChecked = " class='" + CallalorChed.ToString().Replace("checked=", "").Replace("}", "") + "' ";
                }
                else
                {
                    CallalorChecked = "";
                }
                // Removing the opening tag (text up to the first "}") and the closing tag leaves
                // the per-row markup.
                PatternL = Patterns.Substring(0, Patterns.IndexOf("}") + 1);
                CallalorName = Patterns.Replace(PatternL, "").Replace(Pattern, "").Replace(Patterns, "").Replace(Pattern, "");
                PatternZl = Patterns;

                if (Donforsslm.Equals("0"))
                {
                    // Without menu= (or with 0) the query lists enabled three-character codes,
                    // which are the same top-level categories the plain menu method shows.
                    Patternr = "select CallalorId,CallalorFlm,CallalorCjbh,CallalorPcMb,CallalorSjMb,CallalorPcLr,CallalorSjLr,CallalorYn,CallalorFblx,CallalorLmtBnt,CallalorLmtOne,CallalorLmtTwo from " + AllVar.SjkQz() + "CallalorZtlm where CallalorCjbh like '___' and CallalorYn=" + 1 + "" +
                        "  and CallalorYydh='" + Gh.BeltedorNowLanguageCode.Replace("'", "''") + "'";
                }
                else
                {
                    // The parent's CallalorCjbh is the prefix, and three underscore wildcards take
                    // only its direct children one code level down.
                    Hedz.setValue(AldaRaFun.AldaRaGetNum(Donforsslm), "", 1);
                    Patternr = "select CallalorId,CallalorFlm,CallalorCjbh,CallalorPcMb,CallalorSjMb,CallalorPcLr,CallalorSjLr,CallalorYn,CallalorFblx,CallalorLmtBnt,CallalorLmtOne,CallalorLmtTwo from " + AllVar.SjkQz() + "CallalorZtlm where CallalorCjBh like '" + Hedz.CallalorCjbh.Replace("'", "''") + "___' and CallalorYn=" + 1 + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode.Replace("'", "''") + "'";
                }
                using (var odr = FennoNor.AldaRaData.GetDataTable(Patternr))
                {
                    CallalorStr.Clear();
                    CallalorGdbz = 0;
                    foreach (System.Data.DataRow dr in odr.Rows)
                    {
                        string CallalorYclj = AldaRaGetSub.SetUrlValue(GarlevexPrevSite + "?Dzl=" + AldaRaFun.AldaRaObjectToString(dr["CallalorId"]), Gh);
                        // The current-category test compares the row id, after AldaRaGetNum, with
                        // Hegr.Dzl.
                        if (Hegr.Dzl.Equals(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(dr["CallalorId"]))))
                        {
                            Donforsslm = CallalorName.Replace("[specialsubmenu:class]", CallalorChecked);
                        }
                        else
                        {
                            Donforsslm = CallalorName.Replace("[specialsubmenu:class]", CallalorClass);
                        }
                        CallalorStr.Append(Donforsslm.Replace("[specialsubmenu:menuname]", AldaRaFun.AldaRaObjectToString(dr["CallalorFlm"])).Replace("[specialsubmenu:menuhref]", CallalorYclj).Replace("[specialsubmenu:countzero]", CallalorGdbz.ToString()).Replace("[specialsubmenu:countone]", (CallalorGdbz + 1).ToString()).Replace("[specialsubmenu:banner]", AldaRaFun.AldaRaObjectToString(dr["CallalorLmtBnt"])).Replace("[specialsubmenu:bannerone]", AldaRaFun.AldaRaObjectToString(dr["CallalorLmtOne"])).Replace("[specialsubmenu:bannertwo]", AldaRaFun.AldaRaObjectToString(dr["CallalorLmtTwo"])));
                        CallalorGdbz++;
                    }
                    // Replace swaps every copy of this exact block text, including identical
                    // copies later in the template.
                    CallalorLr = CallalorLr.Replace(PatternZl, CallalorStr.ToString());
                    odr.Clear();
                    odr.Dispose();
                }
                Patterns = "";
                PatternZl = "{garlevex:specialsubmenu[\\D|\\d]+" + Pattern;
                CallalorRe = Regex.Match(CallalorLr, PatternZl);
                Patterns = CallalorRe.ToString();
                if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
                {
                    Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 专题内容
        /// </summary>
        public string AldaRaSpecialcontent(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Renders {garlevex:specialcontent ...} blocks as lists of CallalorZtxq items joined
            // to their category name. The opening tag can set menu=, num=, order=, sort= and flags
            // such as pageno, random, search, photonews and videonews. Any
            // [specialcontent:callalorX] placeholder adds column callalorX to the query. Returns
            // the template with {garlevex:specialrecordcount} set to the last block's total.
            int CallalorGdbz;
            var Tjtj = new StringBuilder();
            // Published rows only (CallalorShzt=1) in the current language. The same text is
            // rebuilt at the start of each block so one block's filters do not carry into the
            // next.
            Tjtj.Append(" where CallalorShzt=1  and a.CallalorYydh='" + Gh.BeltedorNowLanguageCode.Replace("'", "''") + "'");
            var Hedz = new BeltedorEnCallalorZtlm();
            string GarlevexPrevSite = BeltedorGetFun.GetDefaultFile();
            string PatternZl, Pattern, Patterns;
            string Patternss = "";
            string CallalorDesc = "";
            string CallalorEname = "";
            var CallalorStr = new StringBuilder();

            Pattern = "{/garlevex:specialcontent}";
            _ = Gh.GhCallalorBeltedor.CallalorSsMl;
            // CallalorZdsj and CallalorPx hold the first and last row numbers of a page. They
            // start at 1 and only change in the pageno branch.
            int CallalorPx = 1;
            int CallalorZdsj = 1;
            PatternZl = "{garlevex:specialcontent[\\D|\\d]+" + Pattern;
            var CallalorRe = Regex.Match(CallalorLr, PatternZl);
            Patterns = CallalorRe.ToString();
            if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
            {
                Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
            }
            //特殊内容列表
            int CallalorShu = 0;
            Match CallalorEorR;
            MatchCollection CallalorJh;
            string CallalorName;
            string Donforsslm;
            string CallalorNum = "";
            string CallalorPageNo;
            var CallalorCounts = new StringBuilder();
            // Search keyword taken from Hegr.CallalorGjc with single quotes doubled, so it stays
            // inside the quoted LIKE patterns built below.
            Donforsslm = Hegr.CallalorGjc.ToString().Replace("'", "''");
            string CallalorGjz = "";
            // CallalorEname is not reset inside the loop, so columns added by an earlier block stay
            // in the select list of later blocks in the same template.
            string CallalorM = "0";
            var CallalorRx = new StringBuilder();
            while (CallalorRe.Success && Patternss.IndexOf(Patterns) == -1)
            { 
                // Per-block state is reset here: filter, ordering, random marker, paging flag and
                // row count. CallalorEname is kept, as the comment above says.
                Tjtj.Clear().Append(" where CallalorShzt=1  and a.CallalorYydh='" + Gh.BeltedorNowLanguageCode.Replace("'", "''") + "'");
                CallalorCounts.Clear();
                CallalorRx.Clear();
                CallalorGjz = "";
                CallalorM = "0";
                CallalorNum = "";
                // "." does not match a newline, so this reads from the opening tag to the last "}"
                // on the same line. When the whole block sits on one line, the match is the whole
                // block, and the fallback below keeps only the text up to the first "}".
                var CallalorQry = Regex.Match(Patterns, "{garlevex:specialcontent(.*)}").ToString();
                if (CallalorQry == Patterns.Trim())
                {
                    // Example: "{garlevex:specialcontent num=5
                    // }<li>x</li>{/garlevex:specialcontent}" gives "{garlevex:specialcontent num=5
                    // }". This text is later removed from each rendered row.
                    CallalorQry = Patterns.Split('}')[0] + "}";
                }

                if (Patterns.Contains("menu="))
                {
                    CallalorEorR = Regex.Match(Patterns, "menu=(\\w+) ");
                    CallalorName = CallalorEorR.ToString().Replace("menu=", "").Replace(" ", "");
                }
                else
                {
                    CallalorName = "0";
                }

                // menu=dzl means the category comes from the request's Hegr.Dzl value instead of a
                // fixed id.
                if (CallalorName.Equals("dzl"))
                {
                    CallalorName = Hegr.Dzl.ToString();
                }
                CallalorName = AldaRaFun.AldaRaGetNum(CallalorName).ToString();

                // These Contains checks scan the whole block, row markup included, so a word like
                // "random" or "search" anywhere in the block turns the option on.
                if (Patterns.Contains("random"))
                {                    
                    // Only a marker; its trimmed length of 7 passes the "> 3" test further down,
                    // which appends NEWID() to the ordering.
                    CallalorGjz = "  NEWID()";
                }
                if (Patterns.Contains("pageno"))
                {
                    CallalorM = "1";
                    // Paging needs page 1 or later; a zero page number is written back into Hegr,
                    // so later code that reads Hegr.Dym sees 1.
                    if (Hegr.Dym == 0)
                    {
                        Hegr.Dym = 1;
                    }
                }
                if (Patterns.Contains("photonews"))
                {
                    // photonews keeps only items with an image path and videonews only items with
                    // a video path. Both treat NULL and empty strings as missing.
                    Tjtj.Append(" and (CallalorTpdz is not null and CallalorTpdz<>'') ");
                }
                if (Patterns.Contains("videonews"))
                {
                    Tjtj.Append(" and (CallalorZtsp is not null and CallalorZtsp<>'') ");
                }
                if (Patterns.Contains("donforgd"))
                {
                    // donforgd, donfortj and donfortt each add their own CallalorGdtj value. Since
                    // the conditions are joined with AND, using two of them in one block selects
                    // no rows.
                    Tjtj.Append(" and CallalorGdtj=2 ");
                }
                if (Patterns.Contains("donfortj"))
                {
                    Tjtj.Append(" and CallalorGdtj=3 ");
                }
                if (Patterns.Contains("donfortt"))
                {
                    Tjtj.Append(" and CallalorGdtj=4 ");
                }
                if (Patterns.Contains("search") && Donforsslm.Trim().Length > 0)
                {
                    // The keyword is matched anywhere in the title or SEO keyword column. It is
                    // only used when the block contains "search" and the keyword is not blank.
                    Tjtj.Append(" and (a.CallalorZtbt like '%" + Donforsslm + "%' or a.CallalorSeoGjc like '%" + Donforsslm + "%')");
                }
                if (Patterns.Contains("num="))
                {
                    CallalorEorR = Regex.Match(Patterns, "num=(\\w+) ");
                    // Like menu=, the value needs a trailing space to match; "num=10 }" matches,
                    // while "num=10}" leaves CallalorNum empty.
                    CallalorNum = CallalorEorR.ToString().Replace("num=", "").Replace("}", "");
                }
                if (Patterns.Contains("order="))
                {
                    var CallalorOrder = Regex.Match(Patterns, "order=(\\w+) ");
                    // The match keeps its trailing space, so "order=CallalorDjcs " gives " order
                    // by CallalorDjcs ". The column is also added to the select list so the ORDER
                    // BY inside row_number can find it in the subquery.
                    CallalorRx.Append(" order by " + CallalorOrder.ToString().Replace("order=", "").Replace("}", ""));
                    CallalorEname = CallalorEname + ",a." + CallalorOrder.ToString().Replace("order=", "").Replace("}", "").Trim();
                }
                else
                {
                    CallalorRx.Append(" order by CallalorSj ");
                    // The default ordering column CallalorSj is added to the select list only
                    // once.
                    if (CallalorEname.IndexOf("callalorsj", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        CallalorEname += ",a.CallalorSj";
                    }
                }
                if (Patterns.Contains("sort="))
                {
                    var CallalorBa = Regex.Match(Patterns, "sort=(\\w+) ");
                    // The sort word goes straight after the ordering column: with the default
                    // column, "sort=asc " gives " order by CallalorSj asc ". Without sort= the
                    // order is descending.
                    CallalorRx.Append(CallalorBa.ToString().Replace("sort=", ""));
                }
                else
                {
                    CallalorRx.Append(" desc ");
                }
                // NEWID() follows the chosen column, so with random the rows are still ordered by
                // that column first, and random order only breaks ties.
                if (CallalorGjz.Trim().Length > 3)
                {
                    CallalorRx.Append(",NEWID()");
                }
                // Each [specialcontent:callalorX] placeholder adds column callalorX to the select
                // list once. The same list later drives the placeholder substitution.
                CallalorJh = Regex.Matches(Patterns, "\\[specialcontent:callalor(\\w+)]");
                for (var i = 0; i < CallalorJh.Count; i++)
                {
                    var CallalorOne = CallalorJh[i];
                    CallalorPageNo = CallalorOne.Groups[1].Value;
                    if (CallalorOne.Success && CallalorEname.IndexOf("callalor" + CallalorPageNo, StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        CallalorEname = CallalorEname + ",a.callalor" + CallalorPageNo;
                    }
                }
                PatternZl = Patterns;
                // A positive category id limits items to that category (a.CallalorSslm). Otherwise
                // items from all categories are listed.
                if (AldaRaFun.AldaRaGetNum(CallalorName) > 0)
                {
                    Tjtj.Append(" and a.CallalorSslm=" + CallalorName);
                }
                Tjtj.Append(" and a.CallalorYydh='" + Gh.BeltedorNowLanguageCode.Replace("'", "''") + "'");
                // Base query: item id, category name (b.CallalorFlm), category id and every column
                // collected in CallalorEname. The left join keeps items whose category row is
                // missing.
                CallalorCounts.Append(@"
                select  a.CallalorId,b.CallalorFlm,a.CallalorSslm" + CallalorEname + @" from " + AllVar.SjkQz() + @"CallalorZtxq a
                left join " + AllVar.SjkQz() + @"CallalorZtlm b on a.CallalorSslm=b.CallalorId
                " + Tjtj.ToString());
                // Wraps the base query to count all matching rows before any paging. The count
                // fills [specialcontent:recordcount] and, after the loop,
                // {garlevex:specialrecordcount}.
                CallalorDesc = "select count(1) from (" + CallalorCounts.ToString() + ")Lr";
                CallalorShu = FennoNor.AldaRaData.CountCmd(CallalorDesc);
                if (CallalorM.Equals("1"))
                {
                    // Page bounds, inclusive: page 3 with num=10 gives rows 21 to 30, since
                    // (3-1)*10+1 = 21 and (3-1)*10+10 = 30.
                    CallalorZdsj = (Hegr.Dym - 1) * AldaRaFun.AldaRaGetNum(CallalorNum) + 1;
                    CallalorPx = ((Hegr.Dym - 1) * AldaRaFun.AldaRaGetNum(CallalorNum)) + AldaRaFun.AldaRaGetNum(CallalorNum);
                    // When AldaRaDataType is not "3", rows are numbered with row_number() over the
                    // built ordering. With "3", each row's number is the count of rows whose
                    // CallalorId is at least its own, so the highest id gets 1 and order=/sort=
                    // play no part.
                    CallalorDesc = @"select * from 
                    (select
                    " + ( !Gh.AldaRaDataType.Equals("3")?@"
                    (row_number() over(" + CallalorRx + @"))  --MSSQL
                    " :
                     @"
                    (SELECT COUNT(1) FROM (select * from (" + CallalorCounts.ToString() + @")sqlite) b WHERE b.CallalorId >= AldaRaData.CallalorId)  --SQLITE
                    ") + @"
                     as id
                    , * from 
                    (" + CallalorCounts.ToString() + @")AldaRaData
                    )Fy where id Between " + CallalorZdsj + " and " + CallalorPx + @" ";
                }
                else
                {
                    if (AldaRaFun.AldaRaGetNum(CallalorNum) > 0)
                    {
                        // Without paging but with num>0, the query numbers rows with the
                        // correlated count expression for every database type. The row_number line
                        // is inside a -- SQL comment.
                        CallalorDesc = @"select  
                        --(row_number() over("+CallalorRx+@"))
                        (SELECT COUNT(1) FROM (select * from ("+CallalorCounts.ToString()+@")sqlite) b WHERE b.CallalorId >= AldaRaData.CallalorId)  --SQLITE
                         as Id,  * from ("+CallalorCounts.ToString()+")AldaRaData";
                    }
                    else
                    {
                        // The Between condition comes after "--", so SQL reads it as a comment and
                        // the query returns every matching row numbered as above.
                        CallalorDesc = @"select * from 
                    (select
                    "+ (!Gh.AldaRaDataType.Equals("3")? @"
                    (row_number() over(" + CallalorRx + @"))  --MSSQL
                    " :
                     @"
                    (SELECT COUNT(1) FROM (select * from (" + CallalorCounts.ToString() + @")sqlite) b WHERE b.CallalorId >= AldaRaData.CallalorId)  --SQLITE
                    ") + @"
                     as id
                    , * from 
                    (" + CallalorCounts.ToString() + @")AldaRaData
                    )Fy --where id Between " + CallalorZdsj + " and " + CallalorPx + @" ";
                    }
                }
                using (var odr =   FennoNor.AldaRaData.GetDataTable(CallalorDesc))
                {
                    CallalorStr.Clear();
                    CallalorGdbz = 0;
                    foreach (System.Data.DataRow dr in odr.Rows)
                    {
                        // Item links point to the default page with "?Dzt=" and the item id, while
                        // the menu methods use "?Dzl=" for categories.
                        string CallalorYclj = AldaRaGetSub.SetUrlValue(GarlevexPrevSite + "?Dzt=" + AldaRaFun.AldaRaObjectToString(dr["CallalorId"]), Gh);
                        // The fixed placeholders are filled first, then the opening tag text
                        // (CallalorQry) and the closing tag are removed, leaving one row of
                        // markup.
                        string CallalorHang = Patterns
                                 .Replace("[specialcontent:outzturl]", CallalorYclj)
                                 .Replace("[specialcontent:recordcount]", CallalorShu.ToString())
                                 .Replace("[specialcontent:countzero]", CallalorGdbz.ToString())
                                 .Replace("[specialcontent:countone]", (CallalorGdbz + 1).ToString())
                                 .Replace(CallalorQry, "")
                                 .Replace("{/garlevex:specialcontent}", "");
                        // CallalorEname starts with a comma, which Remove(0, 1) drops before
                        // splitting. Each "a.callalorX" entry fills [specialcontent:callalorX]
                        // from the column of the same name. string.Replace is case-sensitive, so a
                        // placeholder is filled only if its spelling matches the entry.
                        if (CallalorEname.Trim().Length > 1)
                        {
                            string[] lblArr = CallalorEname.Remove(0, 1).Split(',');
                            foreach (string label in lblArr)
                            {
                                CallalorHang = CallalorHang
                                    .Replace("[specialcontent:" + label.Replace("a.", "") + "]", dr[label.Replace("a.", "").Trim()].ToString());
                            }
                        }
                        CallalorStr.Append(CallalorHang);
                        CallalorGdbz++;
                    }
                    // Swaps every copy of this exact block text for the rendered rows. With zero
                    // rows, the block becomes empty text.
                    CallalorLr = CallalorLr.Replace(PatternZl, CallalorStr.ToString());
                    odr.Clear();
                    odr.Dispose();
                }
                Patterns = "";
                PatternZl = "{garlevex:specialcontent[\\D|\\d]+" + Pattern;
                CallalorRe = Regex.Match(CallalorLr, PatternZl);
                Patterns = CallalorRe.ToString();
                if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
                {
                    Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
                }
            }
            // Uses the total from the last block processed, or 0 when the template has no content
            // block.
            CallalorLr = CallalorLr.Replace("{garlevex:specialrecordcount}", CallalorShu.ToString());
            return CallalorLr;
        }
        /// <summary>
        /// 专题展示
        /// </summary>
        public string AldaRaSpecialdisplay(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Renders {garlevex:specialdisplay ...} blocks as one CallalorZtxq item, taken from
            // dzt= or from Hegr.Dzt. Inside the block it also fills playvideo and images
            // sub-blocks, the category name and link, and next/previous item links.
            var Tjtj = new StringBuilder();
            Tjtj.Append(" where CallalorShzt=1 ");
            var Hedz = new BeltedorEnCallalorZtlm();
            string CallalorNr = "";
            string CallalorYclj, PatternZl, Pattern, Patterns;
            string Patternss = "";
            string Donforid = "";
            string CallalorEname = "";

            Pattern = "{/garlevex:specialdisplay}";
            _ = Gh.GhCallalorBeltedor.CallalorSsMl;
            // This first search needs a space after "specialdisplay", while the search at the end
            // of the loop does not.
            PatternZl = "{garlevex:specialdisplay [\\D|\\d]+" + Pattern;
            MatchCollection CallalorJh;
            var CallalorRe = Regex.Match(CallalorLr, PatternZl);
            Patterns = CallalorRe.ToString();
            if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
            {
                Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
            }

            //特殊内容列表
            int CallalorGdbz = 0;
            string CallalorPageNo;
            while (CallalorRe.Success && Patternss.IndexOf(Patterns) == -1)
            {
                // Reads from the opening tag to the last "}" on the same line. That text is later
                // removed from the rendered item.
                var CallalorQry = Regex.Match(Patterns, "{garlevex:specialdisplay(.*)}").ToString();
                if (CallalorQry.Contains("dzt="))
                {
                    // Takes everything from "dzt=", keeps the part before the first space and
                    // strips "dzt=" and "}". "{garlevex:specialdisplay dzt=12 }" gives "12".
                    Donforid = Regex.Match(CallalorQry, "dzt=[\\s\\S]*.").ToString().Split(' ')[0].Replace("dzt=", "").Replace("}", "").Trim();                    
                    // dzt=dzt means the item id comes from the request's Hegr.Dzt.
                    if (Donforid.Equals("dzt"))
                    {
                        Donforid = Hegr.Dzt.ToString();

                    }
                    Tjtj.Append(" and CallalorId=" + Donforid);
                    // When the text does not give a positive number under AldaRaGetNum, the
                    // request's Hegr.Dzt is used instead.
                    if (AldaRaFun.AldaRaGetNum(Donforid).Equals(0))
                    {
                        Donforid = Hegr.Dzt.ToString();

                    }
                }
                else
                {
                    Donforid = Hegr.Dzt.ToString();
                }
                if (Donforid.Equals("0"))
                {
                    // An item id of "0" removes the whole block from the template without running
                    // a query.
                    CallalorLr = CallalorLr.Replace(Patterns, "");
                }
                else
                {
                    CallalorJh = Regex.Matches(Patterns, "\\[specialdisplay:callalor(\\w+)]");
                    for (var i = 0; i < CallalorJh.Count; i++)
                    {
                        var CallalorOne = CallalorJh[i];
                        CallalorPageNo = CallalorOne.Groups[1].Value;
                        // This duplicate check is case-sensitive, unlike the one in
                        // AldaRaSpecialcontent.
                        if (CallalorOne.Success && CallalorEname.IndexOf("callalor" + CallalorPageNo) == -1)
                        {
                            CallalorEname = CallalorEname + ",a.callalor" + CallalorPageNo;
                        }
                    }
                    // The select list gets CallalorId when it lacks "callalorid". The query below
                    // also selects CallalorId as Id in every case.
                    if (CallalorEname.ToLower().IndexOf("callalorid").Equals(-1))
                    {
                        CallalorEname += ",a.CallalorId";
                    }
                    // The aliases Tpdz, Spdz and CallalorFlId are read by the image, video and
                    // category-link steps below. Placeholder columns come from CallalorEname, and
                    // the join adds the category name.
                    using (var odr =  FennoNor.AldaRaData.GetDataTable(@"select a.CallalorId as Id,CallalorTpdz as Tpdz,CallalorZtsp as Spdz,a.CallalorSj as Sj" + CallalorEname + @",b.CallalorFlm,b.CallalorId as CallalorFlId from " + AllVar.SjkQz() + @"CallalorZtxq a 
                    left join " + AllVar.SjkQz() + @"CallalorZtlm b on b.CallalorId=a.CallalorSslm 
                    where a.CallalorId=" + Donforid))
                    {
                        if (odr.Rows.Count.Equals(0))
                        {
                            // A missing item also removes the block, so the page shows nothing in
                            // its place.
                            CallalorLr = CallalorLr.Replace(Patterns, "");
                        }
                        else
                        {
                            
                            var dr = odr.Rows[0];
                            CallalorYclj =AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzt=" + AldaRaFun.AldaRaObjectToString(dr["CallalorId"]), Gh);
                            // The item link is filled, then the opening tag text and the closing
                            // tag are removed, leaving the item markup.
                            CallalorNr = Patterns.Replace("[specialdisplay:outzturl]", CallalorYclj)
                                       .Replace(CallalorQry, "")
                                       .Replace("{/garlevex:specialdisplay}", "");
                            if (CallalorEname.Trim().Length > 1)
                            {
                                string[] lblArr = CallalorEname.Remove(0, 1).Split(',');
                                foreach (string label in lblArr)
                                {
                                    // Only the first row is used; each "a.callalorX" entry fills
                                    // [specialdisplay:callalorX] with that column's value.
                                    CallalorNr = CallalorNr
                                        .Replace("[specialdisplay:" + label.Replace("a.", "") + "]", dr[label.Replace("a.", "").Trim()].ToString());
                                }
                            }
                            // Pattern is reused for the playvideo and images closing tags and is
                            // set back to the display closing tag at the end of the loop.
                            Pattern = "{/specialdisplay:playvideo}";
                            PatternZl = "{specialdisplay:playvideo}[\\D|\\d]+" + Pattern;
                            var CallalorVideo = Regex.Match(CallalorNr, PatternZl);
                            var CallalorVideos = CallalorVideo.ToString();
                            // Same first-closing-tag cut as the outer blocks, so each pass handles
                            // one playvideo sub-block.
                            if (CallalorVideos.Length > CallalorVideos.IndexOf(Pattern) + Pattern.Length)
                            {
                                CallalorVideos = CallalorVideos.Substring(0, CallalorVideos.IndexOf(Pattern) + Pattern.Length);
                            }
                            // Each pass replaces the found sub-block with tag-free text or removes
                            // it, so the next search finds the next one and the loop ends.
                            while (CallalorVideo.Success)
                            {
                                var CallalorVideoStr = CallalorVideos
                                .Replace("{specialdisplay:playvideo}", "")
                                .Replace(Pattern, "");
                                string CallalorSpdz = AldaRaFun.AldaRaObjectToString(dr["Spdz"]);
                                // Paths longer than 10 characters are kept. This length test also
                                // keeps Substring(0, 8) in range. Shorter or empty paths remove
                                // the whole sub-block.
                                if (CallalorSpdz.Trim().Length > 10)
                                {
                                    if (CallalorSpdz.Substring(0, 7) != "http://" && CallalorSpdz.Substring(0, 8) != "https://")
                                    {
                                        // A relative path has "../" removed and CallalorSsMl put
                                        // in front, so "../upload/a.mp4" becomes CallalorSsMl +
                                        // "upload/a.mp4". Absolute http and https addresses are
                                        // used as given.
                                        CallalorSpdz = Gh.GhCallalorBeltedor.CallalorSsMl + CallalorSpdz.Replace("../", "");
                                    }
                                    CallalorVideoStr = CallalorVideoStr.Replace("[specialdisplayvideo:videourl]", CallalorSpdz);
                                    CallalorNr = CallalorNr.Replace(CallalorVideos, CallalorVideoStr);
                                }
                                else
                                {
                                    CallalorSpdz = "";
                                    CallalorNr = CallalorNr.Replace(CallalorVideos, "");
                                }
                                CallalorVideos = "";
                                PatternZl = "{specialdisplay:playvideo}[\\D|\\d]+" + Pattern;
                                CallalorVideo = Regex.Match(CallalorNr, PatternZl);
                                CallalorVideos = CallalorVideo.ToString();
                                if (CallalorVideos.Length > CallalorVideos.IndexOf(Pattern) + Pattern.Length)
                                {
                                    CallalorVideos = CallalorVideos.Substring(0, CallalorVideos.IndexOf(Pattern) + Pattern.Length);
                                }
                            }
                            // Image sub-blocks follow the same steps as video, reading the Tpdz
                            // column, except that "../" is not removed from relative paths.
                            Pattern = "{/specialdisplay:images}";
                            PatternZl = "{specialdisplay:images}[\\D|\\d]+" + Pattern;
                            var CallalorPicture = Regex.Match(CallalorNr, PatternZl);
                            var CallalorPictures = CallalorPicture.ToString();
                            if (CallalorPictures.Length > CallalorPictures.IndexOf(Pattern) + Pattern.Length)
                            {
                                CallalorPictures = CallalorPictures.Substring(0, CallalorPictures.IndexOf(Pattern) + Pattern.Length);
                            }
                            while (CallalorPicture.Success)
                            {
                                var CallalorPictureStr = CallalorPictures
                                .Replace("{specialdisplay:images}", "")
                                .Replace(Pattern, "");
                                string CallalorTpdz = AldaRaFun.AldaRaObjectToString(dr["Tpdz"]);
                                if (CallalorTpdz.Trim().Length > 10)
                                {
                                    if (CallalorTpdz.Substring(0, 7) != "http://" && CallalorTpdz.Substring(0, 8) != "https://")
                                    {
                                        CallalorTpdz = Gh.GhCallalorBeltedor.CallalorSsMl + CallalorTpdz;
                                    }
                                    CallalorPictureStr = CallalorPictureStr.Replace("[specialdisplayimages:imagesurl]", CallalorTpdz);
                                    CallalorNr = CallalorNr.Replace(CallalorPictures, CallalorPictureStr);
                                }
                                else
                                {
                                    CallalorTpdz = "";
                                    CallalorNr = CallalorNr.Replace(CallalorPictures, "");
                                }
                                CallalorPictures = "";
                                PatternZl = "{specialdisplay:images}[\\D|\\d]+" + Pattern;
                                CallalorPicture = Regex.Match(CallalorNr, PatternZl);
                                CallalorPictures = CallalorPicture.ToString();
                                if (CallalorPictures.Length > CallalorPictures.IndexOf(Pattern) + Pattern.Length)
                                {
                                    CallalorPictures = CallalorPictures.Substring(0, CallalorPictures.IndexOf(Pattern) + Pattern.Length);
                                }
                            }

                            // Category name and link come from the joined CallalorZtlm row; the
                            // link uses "?Dzl=" and the category id.
                            CallalorYclj = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzl=" + AldaRaFun.AldaRaObjectToString(dr["CallalorFlId"]), Gh);
                            CallalorNr = CallalorNr.Replace("[specialdisplay:outztlmmc]", dr["CallalorFlm"].ToString())
                                .Replace("[specialdisplay:outztlmwz]",  CallalorYclj);
                            string CallalorWz = "";
                            string CallalorXwzbt = "";
                            string CallalorZptj = "";
                            string Donforzttbt = "";
                            // The neighbour queries run only when a next or previous placeholder
                            // is present. IndexOf > 0 does not count a placeholder at the very
                            // start of the text.
                            if (CallalorNr.IndexOf("[specialdisplay:nextlink]") > 0 || CallalorNr.IndexOf("[specialdisplay:nexttitle]") > 0)
                            {
                                // The next item is the one with the smallest id above the current
                                // id in the current language. Without such an item, both
                                // placeholders become empty.
                                using (var odrs =  FennoNor.AldaRaData.GetDataTable("select CallalorId,CallalorZtbt from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId>'" + Donforid + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode.Replace("'", "''") + "' order by CallalorId asc"))
                                {
                                    if (odrs.Rows.Count > 0)
                                    {
                                        CallalorZptj = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzt=" + AldaRaFun.AldaRaObjectToString(odrs.Rows[0]["CallalorId"]), Gh);
                                        Donforzttbt = AldaRaFun.AldaRaObjectToString(odrs.Rows[0]["CallalorZtbt"]);
                                        CallalorNr = CallalorNr
                                        .Replace("[specialdisplay:nextlink]", CallalorZptj)
                                        .Replace("[specialdisplay:nexttitle]",  Donforzttbt);
                                    }
                                    else
                                    {
                                        CallalorNr = CallalorNr
                                        .Replace("[specialdisplay:nextlink]", "")
                                        .Replace("[specialdisplay:nexttitle]", "");

                                    }

                                }
                            }
                            if (CallalorNr.IndexOf("[specialdisplay:prevlink]") > 0 || CallalorNr.IndexOf("[specialdisplay:prevtitle]") > 0)
                            {
                                // The previous item is the one with the largest id below the
                                // current id, found by ordering descending and taking the first
                                // row.
                                using (var odrp =  FennoNor.AldaRaData.GetDataTable("select CallalorId,CallalorZtbt from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId<'" + Donforid + "' order by CallalorId desc"))
                                {
                                    if (odrp.Rows.Count > 0)
                                    {
                                        CallalorWz = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzt=" + AldaRaFun.AldaRaObjectToString(odrp.Rows[0]["CallalorId"]), Gh);
                                        CallalorXwzbt = AldaRaFun.AldaRaObjectToString(odrp.Rows[0]["CallalorZtbt"]);
                                        CallalorNr = CallalorNr
                                        .Replace("[specialdisplay:prevlink]",CallalorWz)
                                        .Replace("[specialdisplay:prevtitle]",  CallalorXwzbt);
                                    }
                                    else
                                    {
                                        CallalorNr = CallalorNr
                                        .Replace("[specialdisplay:prevlink]", "")
                                        .Replace("[specialdisplay:prevtitle]", "");
                                    }

                                }
                            }

                            // Replaces the block text with the rendered item; every copy of the
                            // same block text gets the same item.
                            CallalorLr = CallalorLr.Replace(Patterns, CallalorNr);
                            CallalorGdbz++;
                        }
                       
                    }

                }

                Patterns = "";
                // Pattern is restored here because the video and image steps above overwrote it,
                // and the cut below relies on it.
                Pattern = "{/garlevex:specialdisplay}";
                PatternZl = "{garlevex:specialdisplay[\\D|\\d]+" + Pattern;
                CallalorRe = Regex.Match(CallalorLr, PatternZl);
                Patterns = CallalorRe.ToString();
                if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
                {
                    Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 专题特征
        /// </summary>
        public string AldaRaSpecialattribute(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Renders {garlevex:specialattribute ...} blocks as lists of CallalorZtbklr rows with
            // CallalorSfsh=1 and CallalorSssx>0. dzt= and sxz= decide whether the block is kept,
            // and [specialattribute:callalorX] placeholders choose the columns.
            var Tjtj = new StringBuilder();
            Tjtj.Append(" where CallalorShzt=1 ");

            var Hedz = new BeltedorEnCallalorZtlm();
            string CallalorZjgd = "0";
            string PatternZl, Pattern, Patterns;
            string Patternss = "";
            string CallalorX = "";
            string CallalorKy = "";

            Pattern = "{/garlevex:specialattribute}";
            _ = Gh.GhCallalorBeltedor.CallalorSsMl;
            PatternZl = "{garlevex:specialattribute[\\D|\\d]+" + Pattern;
            MatchCollection CallalorJh;
            string CallalorPageNo;
            var CallalorCounts = new StringBuilder();
            var CallalorRe = Regex.Match(CallalorLr, PatternZl);
            Patterns = CallalorRe.ToString();
            if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
            {
                Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
            }
            //特殊属性内容列表
            var CallalorStr = new StringBuilder();
            int CallalorGdbz = 0;
            while (CallalorRe.Success && Patternss.IndexOf(Patterns) == -1)
            {
                // Opening tag text for removal from each row; when the block sits on one line,
                // only the text up to the first "}" is kept, as in AldaRaSpecialcontent.
                var CallalorQry = Regex.Match(Patterns, "{garlevex:specialattribute(.*)}").ToString();
                if (CallalorQry == Patterns.Trim())
                {
                    CallalorQry = Patterns.Split('}')[0] + "}";
                }
                if (Patterns.Contains("sxz="))
                {
                    // sxz= needs a trailing space, like the other attributes. CallalorX is not
                    // reset between blocks, so a value read in one block still counts in later
                    // ones.
                    var CallalorUr = Regex.Match(Patterns, "sxz=(\\w+) ");
                    CallalorX = CallalorUr.ToString().Replace("sxz=", "").Replace(" ", "");
                  
                }
                else
                {
                    CallalorZjgd = "0";
                }
                if (Patterns.Contains("dzt="))
                {
                    Match CallalorDzh = Regex.Match(Patterns, "dzt=(\\w+) ");
                    // dzt= also needs a trailing space; without dzt= the value is "0".
                    CallalorZjgd = CallalorDzh.ToString().Replace("dzt=", "").Replace(" ", "");
                }
                else
                {
                    CallalorZjgd = "0";
                }
                if (CallalorZjgd.Equals("0"))
                {
                    CallalorZjgd = AldaRaFun.AldaRaGetNum(CallalorZjgd).ToString();
                }
                // The block is removed when dzt= is missing or 0 and sxz= is missing, blank or 0.
                // Example: "dzt=0 sxz=0 " removes it, while "sxz=5 " keeps it.
                if (CallalorZjgd.Equals("0") && (CallalorX.Trim().Length == 0 || CallalorX.Trim().Equals("0")))
                {
                    CallalorLr = CallalorLr.Replace(Patterns, "");
                }
                else
                {
                    if (Patterns.Contains("order="))
                    {
                        var CallalorOrder = Regex.Match(Patterns, "order=(\\w+) ");
                        CallalorCounts.Append(" order by " + CallalorOrder.ToString().Replace("order=", "").Replace("}", ""));
                        // Only order columns longer than two characters are added to the select
                        // list, and only then can they be filled as placeholders.
                        if (CallalorOrder.ToString().Replace("order=", "").Replace("}", "").Trim().Length > 2)
                        {
                            CallalorKy = CallalorKy + "," + CallalorOrder.ToString().Replace("order=", "").Replace("}", "").Trim();
                        }
                    }
                    else
                    {
                        CallalorCounts.Append(" order by CallalorZjsj  ");
                        if (CallalorKy.IndexOf("callalorzjsj", StringComparison.OrdinalIgnoreCase) == -1)
                        {
                            // The default ordering column is added to the select list once. The
                            // ordering text built in CallalorCounts is not part of the query
                            // below.
                            CallalorKy += ",CallalorZjsj";
                        }
                    }
                    if (Patterns.Contains("sort="))
                    {
                        var CallalorSort = Regex.Match(Patterns, "sort=(\\w+) ");
                        CallalorCounts.Append(CallalorSort.ToString().Replace("sort=", ""));
                    }
                    else
                    {
                        CallalorCounts.Append(" desc ");
                    }

                    // Each [specialattribute:callalorX] placeholder adds column callalorX to the
                    // select list once. CallalorKy is not reset, so it builds up across blocks.
                    CallalorJh = Regex.Matches(Patterns, "\\[specialattribute:callalor(\\w+)]");
                    for (var i = 0; i < CallalorJh.Count; i++)
                    {
                        var CallalorOne = CallalorJh[i];
                        CallalorPageNo = CallalorOne.Groups[1].Value;
                        if (CallalorOne.Success && CallalorKy.IndexOf("callalor" + CallalorPageNo, StringComparison.OrdinalIgnoreCase) == -1)
                        {
                            CallalorKy = CallalorKy + ",callalor" + CallalorPageNo;
                        }
                    }
                    // The sxz= and dzt= values only decide whether the block is kept; the query
                    // below is the same for every kept block apart from its column list.
                    PatternZl = Patterns;
                    // CallalorKy starts with a comma, so it follows "Id" directly in the select
                    // list.
                    using (var odr =  FennoNor.AldaRaData.GetDataTable("select CallalorId as Id " + CallalorKy + " from " + AllVar.SjkQz() + "CallalorZtbklr where CallalorSfsh=1 and CallalorSssx>0"))
                    {
                        CallalorStr.Clear();
                        CallalorGdbz = 0;
                        foreach (System.Data.DataRow dr in odr.Rows)
                        {
                            // Row links use the default page with "?Dzt=" and the row's Id alias.
                            string CallalorYclj =  AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Dzt=" + AldaRaFun.AldaRaObjectToString(dr["Id"]), Gh);

                            // The fixed placeholders are filled, then the opening tag text and the
                            // closing tag are removed to leave one row of markup.
                            string CallalorHang = Patterns.Replace("[specialattribute:outzturl]", CallalorYclj)
                                        .Replace("[specialattribute:countzero]", CallalorGdbz.ToString())
                                .Replace("[specialattribute:countone]", (CallalorGdbz + 1).ToString())
                                .Replace(CallalorQry, "")
                                .Replace("{/garlevex:specialattribute}", "");
                            if (CallalorKy.Trim().Length > 1)
                            {
                                // Entries have no "a." prefix here, so each name is used as it is,
                                // both in the placeholder and as the column name.
                                string[] lblArr = CallalorKy.Remove(0, 1).Split(',');
                                foreach (string label in lblArr)
                                {
                                    CallalorHang = CallalorHang
                                        .Replace("[specialattribute:" + label + "]", dr[label.Trim()].ToString());
                                }
                            }
                            CallalorStr.Append(CallalorHang);
                            CallalorGdbz++;
                        }
                        // Every copy of this exact block text is replaced with the rendered rows,
                        // and the next search then finds the next block.
                        CallalorLr = CallalorLr.Replace(PatternZl, CallalorStr.ToString());
                        odr.Clear();
                        odr.Dispose();
                    }
                }
                Patterns = "";
                PatternZl = "{garlevex:specialattribute[\\D|\\d]+" + Pattern;
                CallalorRe = Regex.Match(CallalorLr, PatternZl);
                Patterns = CallalorRe.ToString();
                if (Patterns.Length > Patterns.IndexOf(Pattern) + Pattern.Length)
                {
                    Patterns = Patterns.Substring(0, Patterns.IndexOf(Pattern) + Pattern.Length);
                }
            }
            return CallalorLr;
        }
    }
}
