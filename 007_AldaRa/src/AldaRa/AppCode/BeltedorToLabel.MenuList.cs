/*
 * Expands {garlevex:menulist}…{/garlevex:menulist} blocks in page text into category menus read
 * from the CallalorWzlm and CallalorWzLb tables, and returns the text with each block replaced by
 * its output. A first loop handles bare tags and repeats the tag body once per row, using either
 * the second-level list under Dyj or the third-level list under Dej. A second loop handles tags
 * that carry attributes. It cuts the body into {menuyj}, {menuej} and {menusj} templates with
 * their class markers, then builds a top-level tree, a full enumeration, a child list or a
 * third-level list, depending on the parent id. Dyj, Dej and Dsj drive both the generated links
 * and which entry gets the checked class.
 */
using System;
using System.Linq;
using TalraRa.BeltedorInterface;
using FennoNor;
using TalraRa;
using System.Text.RegularExpressions;
using System.Data;
using AldaRaSub;

namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {
        /// <summary>
        /// 栏目树GARLEVEX:MENULIST标签(动态网站生成)
        /// </summary>
        public string GarleVexMenuList(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            // a holds the block currently being expanded, b the regex that finds blocks, e the
            // closing tag, m the block body or the id match, x the parent id, and y the current
            // SQL text or the opening tag; both loops reuse them.
            string a;
            string b;
            string e;
            string m;
            const string Str = "";
            // t collects the text of every block the second loop has handled, and that loop stops
            // if its next match is already contained in t. In the first loop t stays empty, so
            // only the match result ends that loop.
            string t = Str;
            string x;
            string y;
            string z = Str;
            // @as, bt and by hold the three image paths, and ce and cf the CallalorFbt and
            // CallalorLmms texts, of the row being rendered in the branches that render straight
            // from a DataRow.
            string @as = Str;
            string bt = Str;
            string by = Str;
            string ce = Str;
            string cf = Str;
            // cg is the write index into the row buffers; it is set to 0 before each fill, so
            // every fill starts at row 0.
            int cg = 0;
            string ch = Str;
            // The visibility column depends on which output the session is serving. When the
            // session value equals SysGetSjDir, CallalorSj is used; otherwise CallalorYn is used.
            // The result is appended to every CallalorWzlm query below, so both branches must
            // start with " And".
            if (AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesGetPcSjDir) == TalraRa.AllVar.SysGetSjDir)
            {
                ch = " And CallalorSj='y'";
            }
            else
            {
                ch = " And CallalorYn='y'";
            }
            // These markers enclose the per-level templates inside a block: {menuyj} for the first
            // level, {menuej} for the second and {menusj} for the third. Each is found with
            // IndexOf, so only the first pair of each kind in a block is used.
            const string yj1 = "{menuyj}";
            const string yj2 = "{/menuyj}";
            // yj4 is the whole {menuyj} block with its markers, yj3 its inner text, yj5 the item
            // template left after class markers are stripped, yj6 the checked class attribute and
            // yj8 the rendered output.
            string yj3 = Str;
            string yj4 = Str;
            string yj5 = Str;
            string yj6 = Str;
            string yj8 = Str;
            const string ej1 = "{menuej}";
            const string ej2 = "{/menuej}";
            // For the second level, es9 is the whole {menuej} block, es7 its inner text, es8 the
            // item template, es11 the normal class attribute and es12 the checked one. es5 and es6
            // hold the normal and checked class attributes of the third level.
            string es5 = Str;
            string es6 = Str;
            string es7 = Str;
            string es8 = Str;
            string es9 = Str;
            string es11 = Str;
            string es12 = Str;
            const string sj1 = "{menusj}";
            const string sj2 = "{/menusj}";
            // sj5 is the whole {menusj} block, sj3 its inner text and sj4 the item template. sj7
            // becomes "ok" when the tag says single, sj8 collects rendered rows, sj9 is the first
            // level's normal class attribute, sj10 is scratch text for class markers and sj11 is
            // the block body being assembled.
            string sj3 = Str;
            string sj4 = Str;
            string sj5 = Str;
            string sj7 = Str;
            string sj8 = Str;
            string sj9 = Str;
            string sj10 = Str;
            string sj11 = Str;
            // sj12 to sj14 hold the start, end and length of a marker block. sj16, sj15 and sj17
            // hold the numbers of first-, second- and third-level rows to render, each capped at
            // num.
            int sj12 = 0;
            int sj13 = 0;
            int sj14 = 0;
            int sj15 = 0;
            int sj16 = 0;
            int sj17 = 0;
            // These are the row buffers for the three levels, each up to 100 rows of nine columns:
            // 0 id, 1 CallalorMc ([menulist:title]), 2 CallalorSeoMs ([menulist:demo]), 3 stored
            // URL, 4 to 6 the three image paths with the site root prefixed, 7 CallalorFbt
            // ([menulist:subtitle]) and 8 CallalorLmms ([menulist:subremark]).
            string[,] arrY = new string[100, 9];
            string[,] arrE = new string[100, 9];
            string[,] arrS = new string[100, 9];
            string allMenuSw = string.Empty;
            // These are running 1-based positions for the first, second and third level. A
            // template prints a position as [menulist:…countjsq] (0-based) or
            // [menulist:1…countjsq] (1-based); for example, the third row gives 2 and 3.
            int jsQ = 1;
            int jsE = 1;
            int jsS = 1;
            // hrefStr is the link for the row being rendered: either its stored CallalorUrl or a
            // generated default-file link.
            string hrefStr = "";
            Match gMxml;
            // The first pattern matches only the bare opening tag. [\D|\d] matches any character
            // including newlines, and + is greedy, so the match runs to the last closing tag in
            // the text, not the first.
            e = "{/garlevex:menulist}";
            b = "{garlevex:menulist}[\\D|\\d]+" + e;
            // Regex.Match returns the first bare block in the text; ToString gives an empty string
            // when nothing matched.
            gMxml = Regex.Match(CallalorLr, b);
            a = gMxml.ToString();
            // This cuts the greedy match back to the first closing tag after the opening one. For
            // "{garlevex:menulist}A{/garlevex:menulist}B{garlevex:menulist}C{/garlevex:menulist}"
            // the match is the whole string, and a becomes the first block. On a failed match a is
            // empty and IndexOf gives -1, so the test reads 0 > 19 and Substring is not reached.
            if (a.Length > a.IndexOf(e) + e.Length)
            {
                a = a.Substring(0, a.IndexOf(e) + e.Length);
            }

            // Each pass replaces the block with its output and searches again from the start, so
            // the loop runs once per distinct bare block.
            while (gMxml.Success && t.IndexOf(a) == -1)
            {
                hrefStr = "";
                yj3 = Str;
                yj4 = Str;
                yj5 = Str;
                yj6 = Str;
                yj8 = Str;
                sj3 = Str;
                sj4 = Str;
                sj5 = Str;
                sj7 = Str;
                sj8 = Str;
                sj9 = Str;
                sj10 = Str;
                sj11 = Str;
                es5 = Str;
                es6 = Str;
                es7 = Str;
                es8 = Str;
                es9 = Str;
                es11 = Str;
                es12 = Str;
                // m is the block body without the tags or newlines; it is the row template and is
                // copied once per row.
                m = a.Replace(e, Str).Replace("{garlevex:menulist}", Str).Replace("\n", Str);
                // && binds tighter than ||, so this branch runs when Dyj > 0 and Dej is 0, or when
                // Dej > 0 and Dej has no rows in CallalorWzLb. For example, Dyj=3 with Dej=0 lists
                // the children of 3. Dyj=3 with Dej=7 and four third-level rows goes to the next
                // branch and lists those four. Dyj=3 with Dej=7 and no rows falls back to the
                // children of 3.
                if (AldaRaFun.AldaRaGetNum(Dyj) > 0 && AldaRaFun.AldaRaGetNum(Dej) == 0 || AldaRaFun.AldaRaGetNum(Dej) > 0 && AldaRaData.CountCmd("select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDlb=" + AldaRaFun.AldaRaGetNum(Dej)) == 0)//--Ej
                {
                    // This reads the children of the current first-level id, in the visible column
                    // chosen by ch and in CallalorPl order; each is rendered with [menulist:ejbh]
                    // and the ejcountjsq counters.
                    y = "select CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + AldaRaFun.AldaRaGetNum(Dyj) + "  " + ch + " order by CallalorPl asc";
                    using (DataTable dataY = AldaRaData.GetDataTable(y))
                    {
                        jsQ = 1;
                        foreach (DataRow DrT in dataY.Rows)
                        {
                            hrefStr = DrT["CallalorUrl"].ToString().Trim();
                            // Image paths are stored relative, so the site root from
                            // Fdh.CallalorSsMl is prepended. An empty column still yields the bare
                            // root.
                            @as = Fdh.CallalorSsMl + DrT["CallalorLmtOne"];
                            bt = Fdh.CallalorSsMl + DrT["CallalorLmtTwo"];
                            by = Fdh.CallalorSsMl + DrT["CallalorLmtBnt"];
                            // ce and cf feed [menulist:subtitle] and [menulist:subremark].
                            ce = DrT["CallalorFbt"].ToString();
                            cf = DrT["CallalorLmms"].ToString();
                            // A row without a stored CallalorUrl gets a generated link to the
                            // default file, carrying the escaped Dyj and the row id as DEj; a null
                            // Dyj becomes an empty value. The link then passes through
                            // SetUrlValue.
                            if (string.IsNullOrEmpty(hrefStr))
                            {
                                hrefStr = BeltedorGetFun.GetDefaultFile() + "?Dyj=" + Uri.EscapeDataString(Dyj ?? Str) + "&DEj=" + DrT[0];
                                hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                            }

                            // Every placeholder is replaced on a fresh copy of m, so one row's
                            // values never reach the next. For example, the third row has jsQ 3,
                            // so [menulist:ejcountjsq] prints 2 and [menulist:1ejcountjsq] prints
                            // 3.
                            z = z + (m.Replace("[menulist:subremark]", cf).Replace("[menulist:ejcountjsq]", (jsQ - 1).ToString()).Replace("[menulist:1ejcountjsq]", jsQ.ToString()).Replace("[menulist:subtitle]", ce).Replace("[menulist:href]", hrefStr).Replace("[menulist:lmtone]", @as).Replace("[menulist:lmttwo]", bt).Replace("[menulist:lmtbnt]", by).Replace("[menulist:title]", DrT[1].ToString()).Replace("[menulist:ejbh]", DrT[0].ToString()).Replace("[menulist:demo]", DrT[2].ToString()));
                            jsQ = jsQ + 1;
                        }
                    }
                }
                else if (AldaRaFun.AldaRaGetNum(Dej) > 0)//--Sj
                {
                    // Third-level rows under Dej come from CallalorWzLb and are filtered by
                    // CallalorYn=1 rather than by ch, so the session's output choice does not
                    // affect them.
                    y = "select CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDlb=" + AldaRaFun.AldaRaGetNum(Dej) + " and CallalorYn=1 order by CallalorPl asc";
                    using (DataTable dataE = AldaRaData.GetDataTable(y))
                    {
                        // jsE restarts at 1 for each block, so every list counts from its first
                        // row.
                        jsE = 1;
                        foreach (DataRow DrE in dataE.Rows)
                        {
                            hrefStr = DrE["CallalorUrl"].ToString().Trim();
                            @as = Fdh.CallalorSsMl + DrE["CallalorLmtOne"];
                            bt = Fdh.CallalorSsMl + DrE["CallalorLmtTwo"];
                            by = Fdh.CallalorSsMl + DrE["CallalorLmtBnt"];
                            ce = DrE["CallalorFbt"].ToString();
                            cf = DrE["CallalorLmms"].ToString();

                            if (string.IsNullOrEmpty(hrefStr))
                            {
                                // Generated third-level links carry all three levels: the escaped
                                // Dyj and Dej plus the row id as DSj.
                                hrefStr = BeltedorGetFun.GetDefaultFile() + "?Dyj=" + Uri.EscapeDataString(Dyj ?? Str) + "&DEj=" + Uri.EscapeDataString(Dej ?? Str) + "&DSj=" + DrE[0];
                                hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                            }

                            // This is the same substitution as the second-level branch, but it
                            // uses [menulist:sjbh] and the sjcountjsq counters.
                            z = z + (m.Replace("[menulist:subremark]", cf).Replace("[menulist:sjcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsE.ToString()).Replace("[menulist:subtitle]", ce).Replace("[menulist:href]", hrefStr).Replace("[menulist:lmtone]", @as).Replace("[menulist:lmttwo]", bt).Replace("[menulist:lmtbnt]", by).Replace("[menulist:title]", DrE[1].ToString()).Replace("[menulist:sjbh]", DrE[0].ToString()).Replace("[menulist:demo]", DrE[2].ToString()));
                            jsE = jsE + 1;
                        }
                    }
                }
                else//--错误
                {
                    // With neither a usable Dyj nor Dej, the block renders as nothing and is
                    // removed from the page.
                    z = Str;
                }

                // Replace swaps every identical copy of the block at once, so repeated identical
                // tags are all expanded in one pass.
                CallalorLr = CallalorLr.Replace(a, z);
                z = Str;

                // The search starts again from the beginning of the changed text; the loop ends
                // once no bare block remains.
                gMxml = Regex.Match(CallalorLr, b);
                a = gMxml.ToString();
                if (a.Length > a.IndexOf(e) + e.Length)
                {
                    a = a.Substring(0, a.IndexOf(e) + e.Length);
                }
            }//<=========================第1轮END

            e = "{/garlevex:menulist}";
            // Unlike the first pattern, this one has no closing brace after the tag name. It
            // matches tags that carry attributes, such as {garlevex:menulist=dyj num=5 single},
            // and also any bare tag the first loop left behind.
            b = "{garlevex:menulist[\\D|\\d]+" + e;
            gMxml = Regex.Match(CallalorLr, b);
            a = gMxml.ToString();
            // The counters start at 1 here and are reset again before each list that uses them, so
            // positions do not carry over between blocks.
            jsQ = 1;
            jsE = 1;
            jsS = 1;
            // myNum is the num attribute. myDXl is the text inserted after select: a single space
            // unless num is positive.
            int myNum = 0;
            string myDXl = " ";
            if (a.Length > a.IndexOf(e) + e.Length)
            {
                a = a.Substring(0, a.IndexOf(e) + e.Length);
            }
            // This is the same scan as the first loop, but each handled block is also added to t,
            // so a match that was already handled ends the loop instead of repeating it.
            while (gMxml.Success && t.IndexOf(a) == -1)
            {
                // Every parsed template piece is cleared per block. Otherwise a block without, for
                // example, a {menuyj} section would reuse the previous block's yj4, and the splice
                // below would look for stale text.
                myDXl = " ";
                myNum = 0;
                allMenuSw = Str;
                yj3 = Str;
                yj4 = Str;
                yj5 = Str;
                yj6 = Str;
                yj8 = Str;
                sj3 = Str;
                sj4 = Str;
                sj5 = Str;
                sj7 = Str;
                sj8 = Str;
                sj9 = Str;
                sj10 = Str;
                sj11 = Str;
                es5 = Str;
                es6 = Str;
                es7 = Str;
                es8 = Str;
                es9 = Str;
                es11 = Str;
                es12 = Str;
                // This repeats the cut to the first closing tag unconditionally, so a always ends
                // at that tag before it is recorded in t.
                a = a.Substring(0, a.IndexOf(e) + e.Length);
                // The block is recorded before it is replaced, which is what lets the loop test
                // recognise it if it appears again.
                t = t + a;

                // The id= attribute, or else the first "=word}" in the block, names the parent
                // category. "dyj" and "dej" stand
                // for the current page's first- and second-level ids, and any other word goes
                // through FunGetNum. A value of 0 selects the top-level menu below.
                Match xdzj = Regex.Match(a, "(?<=^{garlevex:menulist[^}]*\\bid)=(\\w+)(?=[\\s}])");
                // For example, "{garlevex:menulist id=12 num=5}" yields "=12" from the first
                // pattern. For "{garlevex:menulist=dej}" the first pattern fails, and the fallback
                // finds "=dej}", the first "=word}" anywhere in the block.
                if (!xdzj.Success)
                    xdzj = Regex.Match(a, "=(\\w+)}");
                m = xdzj.ToString();
                // This strips the = and } so that x is the bare word, such as "12" or "dej".
                x = m.Replace("=", Str).Replace("}", Str);
                if (x == "dyj") { x = Dyj; }
                if (x == "dej") { x = Dej; }
                // x becomes the text of AldaRaGetNum's result, so the SQL built from x below
                // carries that value and not the attribute text.
                x = AldaRaFun.AldaRaGetNum(x).ToString();
                // y is the opening tag. Without RegexOptions.Singleline the dot stops at a
                // newline, and .* is greedy, so y runs to the last } on the opening tag's line;
                // any text after the tag on that line is included.
                y = Regex.Match(a, "{garlevex:menulist(.*)}").ToString();



                // The greedy [\s\S]* stretches to the last character-plus-space in y. Split('
                // ')[0] then keeps only the text up to the first space, and the num= prefix is
                // dropped. For example, "{garlevex:menulist id=3 num=5 single}" gives "num=5" and
                // then 5. The value is found only when some character and then a space follow num=
                // within y.
                myNum = AldaRaFun.AldaRaGetNum(Regex.Match(y, "num=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("num=", Str));
                if (myNum > 0)
                {
                    // The count is also applied as a TOP clause in the select lists; for example,
                    // num=5 gives " top 5 ".
                    myDXl = " top " + myNum.ToString() + " ";
                }


                // sj11 is the block body with the opening and closing tags removed. The rendered
                // lists are later spliced into it in place of the marker blocks.
                sj11 = a.Replace(y, Str).Replace(e, Str);
                // single and allmenu are plain substring tests on the opening tag, so any text in
                // y that contains them also switches them on.
                if (y.IndexOf("single") > -1)
                {
                    sj7 = "ok";
                }
                // allmenu selects the full-enumeration branch when x is not 0.
                if (y.IndexOf("allmenu") > -1)
                {
                    allMenuSw = "ok";
                }
                //--------一级开始-----------
                sj12 = a.IndexOf(yj1);
                // This finds the {menuyj}…{/menuyj} block. sj13 is the position just past the
                // closing marker, so yj4 keeps both markers for the later splice, while yj3 is
                // only the inside.
                if (sj12 >= 0)
                {
                    sj13 = a.IndexOf(yj2) + yj2.Length;
                    sj14 = sj13 - sj12;
                    yj4 = a.Substring(sj12, sj14);
                    yj3 = a.Substring(sj12, sj14).Replace(yj1, Str).Replace(yj2, Str);
                    if (yj3.IndexOf("{yjclass:") > -1)
                    {
                        // The class-marker pattern is greedy and stops at a newline. It takes
                        // everything from {yjclass: to the last } on that line, including a
                        // {yjchecked:…} written right after it. yj5 is the template with that part
                        // and all newlines removed.
                        sj10 = Regex.Match(yj3, "{yjclass:(.*)+}").ToString();
                        yj5 = yj3.Replace(Regex.Match(yj3, "{yjclass:(.*)+}").ToString(), Str).Replace("\n", Str);
                        // This takes the text between "{yjclass:" and the first }. For example,
                        // sj10 = "{yjclass:nav}{yjchecked:on}" gives sj9 = Substring(9, 12 - 9) =
                        // "nav". After "{yjclass:nav}" is removed, the next test reads yj6 =
                        // Substring(11, 13 - 11) = "on".
                        sj9 = sj10.Substring("yjclass:".Length + 1, sj10.IndexOf("}") - "yjclass:".Length - 1);
                        sj10 = sj10.Replace("{yjclass:" + sj9 + "}", Str);
                        if (sj10.StartsWith("{yjchecked:") && sj10.IndexOf("}") > "yjchecked:".Length)
                        {
                            yj6 = sj10.Substring("yjchecked:".Length + 1, sj10.IndexOf("}") - "yjchecked:".Length - 1);
                        }
                    }
                    else { yj5 = yj3; }
                    // A {yjchecked:…} that does not directly follow {yjclass:…}, or that appears
                    // without it, is read here from its own match and also removed from the
                    // template.
                    if (yj3.IndexOf("{yjchecked:") > -1 && yj6 == Str)
                    {
                        yj6 = Regex.Match(yj3, "{yjchecked:(.*)+}").ToString().Replace("{yjchecked:", Str).Replace("}", Str);
                        yj5 = yj5.Replace(Regex.Match(yj3, "{yjchecked:(.*)+}").ToString(), Str);
                    }
                    // Blank or whitespace-only names produce no attribute. Other names are
                    // wrapped, so "nav" becomes class="nav", which later replaces
                    // [menulist:class]. sj9 is the normal class and yj6 the checked one.
                    if (sj9.Trim().Length.ToString() == "0")
                    {
                        sj9 = Str;
                    }
                    else
                    {
                        sj9 = "class=\"" + sj9 + "\"";
                    }
                    if (yj6.Trim().Length.ToString() == "0")
                    {
                        yj6 = Str;
                    }
                    else
                    {
                        yj6 = "class=\"" + yj6 + "\"";
                    }
                }
                else
                {
                    // Without a first-level block, both first-level class attributes stay empty.
                    sj9 = Str;
                    yj6 = Str;
                }
                //--------二级开始-----------
                sj12 = a.IndexOf(ej1);
                // The second-level block is parsed the same way, using the {ejclass:} and
                // {ejchecked:} markers and filling es9, es7, es8, es11 and es12.
                if (sj12 >= 0)
                {
                    sj13 = a.IndexOf(ej2) + ej2.Length;
                    sj14 = sj13 - sj12;
                    es9 = a.Substring(sj12, sj14);
                    es7 = a.Substring(sj12, sj14).Replace(ej1, Str).Replace(ej2, Str);
                    if (es7.IndexOf("{ejclass:") > -1)
                    {
                        sj10 = Regex.Match(es7, "{ejclass:(.*)+}").ToString();
                        es8 = es7.Replace(Regex.Match(es7, "{ejclass:(.*)+}").ToString(), Str).Replace("\n", Str);
                        es11 = sj10.Substring("ejclass:".Length + 1, sj10.IndexOf("}") - "ejclass:".Length - 1);
                        sj10 = sj10.Replace("{ejclass:" + es11 + "}", Str);
                        if (sj10.StartsWith("{ejchecked:") && sj10.IndexOf("}") > "ejchecked:".Length)
                        {
                            es12 = sj10.Substring("ejchecked:".Length + 1, sj10.IndexOf("}") - "ejchecked:".Length - 1);
                        }
                    }
                    else { es8 = es7; }
                    // This reads a {ejchecked:…} marker written apart from {ejclass:…} while es12
                    // is still empty.
                    if (es7.IndexOf("{ejchecked:") > -1 && es12 == Str)
                    {
                        es12 = Regex.Match(es7, "{ejchecked:(.*)+}").ToString().Replace("{ejchecked:", Str).Replace("}", Str);
                    }
                    if (es11.Trim().Length.ToString() == "0")
                    {
                        es11 = Str;
                    }
                    else
                    {
                        es11 = "class=\"" + es11 + "\"";
                    }
                    if (es12.Trim().Length.ToString() == "0")
                    {
                        es12 = Str;
                    }
                    else
                    {
                        es12 = "class=\"" + es12 + "\"";
                    }
                }
                else
                {
                    es11 = Str;
                    es12 = Str;
                }
                //--------三级开始-----------
                sj12 = a.IndexOf(sj1);
                // The third-level block follows the same steps with {sjclass:} and {sjchecked:};
                // its normal and checked class attributes land in es5 and es6.
                if (sj12 >= 0)
                {
                    sj13 = a.IndexOf(sj2) + sj2.Length;
                    sj14 = sj13 - sj12;
                    sj5 = a.Substring(sj12, sj14);
                    sj3 = sj5.Replace(sj1, Str).Replace(sj2, Str);
                    if (sj3.IndexOf("{sjclass:") > -1)
                    {
                        sj10 = Regex.Match(sj3, "{sjclass:(.*)+}").ToString();
                        sj4 = sj3.Replace(Regex.Match(sj3, "{sjclass:(.*)+}").ToString(), Str).Replace("\n", Str);
                        es5 = sj10.Substring("sjclass:".Length + 1, sj10.IndexOf("}") - "sjclass:".Length - 1);
                        sj10 = sj10.Replace("{sjclass:" + es5 + "}", Str);
                        if (sj10.StartsWith("{sjchecked:") && sj10.IndexOf("}") > "sjchecked:".Length)
                        {
                            es6 = sj10.Substring("sjchecked:".Length + 1, sj10.IndexOf("}") - "sjchecked:".Length - 1);
                        }
                    }
                    else { sj4 = sj3; }
                    if (sj3.IndexOf("{sjchecked:") > -1 && es6 == Str)
                    {
                        es6 = Regex.Match(sj3, "{sjchecked:(.*)+}").ToString().Replace("{sjchecked:", Str).Replace("}", Str);
                    }
                    if (es5.Trim().Length.ToString() == "0")
                    {
                        es5 = Str;
                    }
                    else
                    {
                        es5 = "class=\"" + es5 + "\"";
                    }
                    if (es6.Trim().Length.ToString() == "0")
                    {
                        es6 = Str;
                    }
                    else
                    {
                        es6 = "class=\"" + es6 + "\"";
                    }
                }
                else
                {
                    es5 = Str;
                    es6 = Str;
                } //--------三级结束-----------

                //---------定位
                if (Convert.ToInt32(x) == 0)//--Yj
                {
                    z = Str;
                    // sj16 is the number of top-level rows to render, capped at num. For example,
                    // 12 visible rows with num=5 gives 5, which matches the TOP 5 query.
                    y = "select Count(CallalorMc) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0  " + ch + "";
                    sj16 = AldaRaData.CountCmd(y);
                    if (myNum > 0 && sj16 > myNum)
                    {
                        sj16 = myNum;
                    }
                    y = "select " + myDXl + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0  " + ch + " order by CallalorPl asc";

                    // The rows are copied into arrY so the render loop can walk them by index. The
                    // catch stops the copy on any exception, such as cg passing the 100 rows arrY
                    // holds, and keeps the rows already copied.
                    using (DataTable dataY = AldaRaData.GetDataTable(y))
                    {
                        cg = 0;
                        foreach (DataRow drY in dataY.Rows)
                        {
                            try
                            {
                                // Columns 0 to 3 are copied by position, so the select list must
                                // keep the order CallalorId, CallalorMc, CallalorSeoMs,
                                // CallalorUrl.
                                arrY[cg, 0] = drY[0].ToString();
                                arrY[cg, 1] = drY[1].ToString();
                                arrY[cg, 2] = drY[2].ToString();
                                arrY[cg, 3] = drY[3].ToString();
                                arrY[cg, 4] = Fdh.CallalorSsMl + drY["CallalorLmtOne"];
                                arrY[cg, 5] = Fdh.CallalorSsMl + drY["CallalorLmtTwo"];
                                arrY[cg, 6] = Fdh.CallalorSsMl + drY["CallalorLmtBnt"];
                                arrY[cg, 7] = drY["CallalorFbt"].ToString();
                                arrY[cg, 8] = drY["CallalorLmms"].ToString();
                                cg++;
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }

                    // Without single, the children of the current Dyj, and the third-level rows of
                    // Dej when Dej is set, are loaded once, because they are rendered only under
                    // the highlighted first-level entry.
                    if (sj7 == Str)//------------------
                    {
                        cg = 0;
                        // sj15 counts Dyj's second-level rows, capped at num.
                        y = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + AldaRaFun.AldaRaGetNum(Dyj) + "  " + ch;
                        sj15 = AldaRaData.CountCmd(y);
                        if (myNum > 0 && sj15 > myNum)
                        {
                            sj15 = myNum;
                        }
                        // This uses the same column order as the top-level query, and the TOP
                        // clause and ch apply here too.
                        y = "select " + myDXl + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + AldaRaFun.AldaRaGetNum(Dyj) + "  " + ch + " order by CallalorPl asc";

                        using (DataTable dataE = AldaRaData.GetDataTable(y))
                        {
                            foreach (DataRow drE in dataE.Rows)
                            {
                                arrE[cg, 0] = drE[0].ToString();
                                arrE[cg, 1] = drE[1].ToString();
                                arrE[cg, 2] = drE[2].ToString();
                                arrE[cg, 3] = drE[3].ToString();
                                arrE[cg, 4] = Fdh.CallalorSsMl + drE["CallalorLmtOne"];
                                arrE[cg, 5] = Fdh.CallalorSsMl + drE["CallalorLmtTwo"];
                                arrE[cg, 6] = Fdh.CallalorSsMl + drE["CallalorLmtBnt"];
                                arrE[cg, 7] = drE["CallalorFbt"].ToString();
                                arrE[cg, 8] = drE["CallalorLmms"].ToString();
                                cg++;
                            }
                        }

                        if (AldaRaFun.AldaRaGetNum(Dej) > 0)
                        {
                            cg = 0;
                            // sj17 counts Dej's third-level rows with CallalorYn=1, capped at num.
                            // Without a Dej it is set to 0, so nothing is nested.
                            y = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + AldaRaFun.AldaRaGetNum(Dej) + " and CallalorYn=1";
                            sj17 = AldaRaData.CountCmd(y);
                            if (myNum > 0 && sj17 > myNum)
                            {
                                sj17 = myNum;
                            }
                            // The column order matches the other queries, so arrS columns line up
                            // with those of arrY and arrE.
                            y = "select " + myDXl + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + AldaRaFun.AldaRaGetNum(Dej) + " and CallalorYn=1 order by CallalorPl asc";

                            using (DataTable dataS = AldaRaData.GetDataTable(y))
                            {
                                foreach (DataRow drS in dataS.Rows)
                                {
                                    arrS[cg, 0] = drS[0].ToString();
                                    arrS[cg, 1] = drS[1].ToString();
                                    arrS[cg, 2] = drS[2].ToString();
                                    arrS[cg, 3] = drS[3].ToString();
                                    arrS[cg, 4] = Fdh.CallalorSsMl + drS["CallalorLmtOne"];
                                    arrS[cg, 5] = Fdh.CallalorSsMl + drS["CallalorLmtTwo"];
                                    arrS[cg, 6] = Fdh.CallalorSsMl + drS["CallalorLmtBnt"];
                                    arrS[cg, 7] = drS["CallalorFbt"].ToString();
                                    arrS[cg, 8] = drS["CallalorLmms"].ToString();
                                    cg++;
                                }
                            }
                        }
                        else
                        {
                            sj17 = 0;
                        }
                        cg = 0;
                    }

                    jsQ = 1;
                    // Each top-level row is rendered into yj8. Links default to "?DYj=id" passed
                    // through SetUrlValue, while a stored CallalorUrl is used as it is.
                    for (int i = 0; i < sj16; i++)
                    {
                        hrefStr = BeltedorGetFun.GetDefaultFile() + "?DYj=" + arrY[i, 0];
                        if (string.IsNullOrEmpty(arrY[i, 3]))
                        {
                            hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                        }
                        else
                        {
                            hrefStr = arrY[i, 3];
                        }

                        // Highlighting compares the id text with Dyj exactly, so Dyj must be
                        // spelled as the id prints, for example "3" and not "03".
                        if (arrY[i, 0].ToString() == Dyj)//--g高亮处理
                        {
                            yj8 = yj8 + ((yj5.Replace("[menulist:href]", hrefStr).Replace("[menulist:lmtone]", arrY[i, 4]).Replace("[menulist:lmttwo]", arrY[i, 5]).Replace("[menulist:lmtbnt]", arrY[i, 6]).Replace("[menulist:yjcountjsq]", (jsQ - 1).ToString()).Replace("[menulist:1yjcountjsq]", jsQ.ToString()).Replace("[menulist:title]", arrY[i, 1]).Replace("[menulist:demo]", arrY[i, 2])) + "\n").Replace("[menulist:yjbh]", arrY[i, 0]);
                            // Only the newest entry still holds [menulist:class], because each
                            // earlier entry had its placeholder replaced when it was appended.
                            // Replacing across all of yj8 therefore sets just this entry, and the
                            // highlighted entry gets the checked class yj6.
                            if (yj8.IndexOf("[menulist:class]") >= 0)
                            {
                                yj8 = yj8.Replace("[menulist:class]", yj6);
                            }
                            // Second-level entries are nested only under the highlighted
                            // first-level entry, and only when single is absent and Dyj has
                            // children.
                            if (sj7 == Str && sj15 > 0)
                            {
                                jsE = 1;
                                for (int j = 0; j < sj15; j++)
                                {
                                    // Second-level links carry the parent first-level id and the
                                    // row id.
                                    hrefStr = BeltedorGetFun.GetDefaultFile() + "?DYj=" + arrY[i, 0] + "&DEj=" + arrE[j, 0];
                                    if (string.IsNullOrEmpty(arrE[j, 3]))
                                    {
                                        hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                                    }
                                    else
                                    {
                                        hrefStr = arrE[j, 3];
                                    }

                                    // The second-level row matching Dej gets es12 and, directly
                                    // below it, the third-level rows of Dej.
                                    if (arrE[j, 0] == Dej)//--g高亮处理
                                    {

                                        yj8 = yj8 + ((es8.Replace("[menulist:href]", AldaRaGetSub.SetUrlValue(hrefStr, Str)).Replace("[menulist:lmtone]", arrE[j, 4]).Replace("[menulist:lmttwo]", arrE[j, 5]).Replace("[menulist:lmtbnt]", arrE[j, 6]).Replace("[menulist:title]", arrE[j, 1]).Replace("[menulist:ejbh]", arrE[j, 0]).Replace("[menulist:demo]", arrE[j, 2]).Replace("[menulist:ejcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1ejcountjsq]", jsE.ToString()) + "\n"));
                                        if (yj8.IndexOf("[menulist:class]") >= 0)
                                        {
                                            yj8 = yj8.Replace("[menulist:class]", es12);
                                        }


                                        // Third-level entries follow the highlighted second-level
                                        // entry in yj8. The entry matching Dsj gets es6 and the
                                        // others get es5.
                                        if (sj17 > 0)
                                        {
                                            jsS = 1;
                                            for (int k = 0; k < sj17; k++)
                                            {
                                                hrefStr = BeltedorGetFun.GetDefaultFile() + "?DYj=" + arrY[i, 0] + "&DEj=" + arrE[j, 0] + "&DSj=" + arrS[k, 0];
                                                if (string.IsNullOrEmpty(arrS[k, 3]))
                                                {
                                                    hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                                                }
                                                else
                                                {
                                                    hrefStr = arrS[k, 3];
                                                }

                                                if (arrS[k, 0] == Dsj)//--g高亮处理
                                                {
                                                    yj8 = yj8 + ((sj4.Replace("[menulist:href]", hrefStr).Replace("[menulist:lmtone]", arrS[k, 4]).Replace("[menulist:lmttwo]", arrS[k, 5]).Replace("[menulist:lmtbnt]", arrS[k, 6]).Replace("[menulist:title]", arrS[k, 1]).Replace("[menulist:sjbh]", arrS[k, 0]).Replace("[menulist:sjcountjsq]", (jsS - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsS.ToString()))) + "\n";

                                                    if (yj8.IndexOf("[menulist:class]") >= 0)
                                                    {
                                                        yj8 = yj8.Replace("[menulist:class]", es6);
                                                    }
                                                }
                                                else//--非选中
                                                {
                                                    yj8 = yj8 + ((sj4.Replace("[menulist:href]", hrefStr).Replace("[menulist:lmtone]", arrS[k, 4]).Replace("[menulist:lmttwo]", arrS[k, 5]).Replace("[menulist:lmtbnt]", arrS[k, 6]).Replace("[menulist:title]", arrS[k, 1]).Replace("[menulist:sjbh]", arrS[k, 0]).Replace("[menulist:sjcountjsq]", (jsS - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsS.ToString()))) + "\n";

                                                    if (yj8.IndexOf("[menulist:class]") >= 0)
                                                    {
                                                        yj8 = yj8.Replace("[menulist:class]", es5);
                                                    }
                                                }
                                                jsS = jsS + 1;
                                            }
                                        }
                                    }
                                    else//--非选中
                                    {
                                        // Other second-level entries get the normal class es11 and
                                        // no nested rows.
                                        yj8 = yj8 + ((es8.Replace("[menulist:href]", hrefStr).Replace("[menulist:lmtone]", arrE[j, 4]).Replace("[menulist:lmttwo]", arrE[j, 5]).Replace("[menulist:lmtbnt]", arrE[j, 6]).Replace("[menulist:title]", arrE[j, 1]).Replace("[menulist:ejbh]", arrE[j, 0]).Replace("[menulist:demo]", arrE[j, 2]).Replace("[menulist:ejcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1ejcountjsq]", jsE.ToString()) + "\n"));
                                        if (yj8.IndexOf("[menulist:class]") >= 0)
                                        {
                                            yj8 = yj8.Replace("[menulist:class]", es11);
                                        }
                                    }

                                    // This fills any count placeholders still open in yj8, such as
                                    // [menulist:ejcountjsq] inside the third-level items just
                                    // appended, with this second-level entry's position, so a
                                    // third-level template can print its parent's number.
                                    yj8 = yj8.Replace("[menulist:ejcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1ejcountjsq]", (jsE).ToString());
                                    jsE = jsE + 1;

                                }

                            }

                        }
                        else//--非选中
                        {
                            // First-level entries that are not highlighted get the normal class
                            // sj9 and have no nested levels.
                            yj8 = yj8 + ((yj5.Replace("[menulist:href]", AldaRaGetSub.SetUrlValue(hrefStr, Str)).Replace("[menulist:lmtone]", arrY[i, 4]).Replace("[menulist:lmttwo]", arrY[i, 5]).Replace("[menulist:lmtbnt]", arrY[i, 6]).Replace("[menulist:title]", arrY[i, 1]).Replace("[menulist:yjbh]", arrY[i, 0]).Replace("[menulist:demo]", arrY[i, 2]).Replace("[menulist:yjcountjsq]", (jsQ - 1).ToString()).Replace("[menulist:1yjcountjsq]", jsQ.ToString()) + "\n"));
                            if (yj8.IndexOf("[menulist:class]") >= 0)
                            {
                                yj8 = yj8.Replace("[menulist:class]", sj9);
                            }
                        }

                        jsQ = jsQ + 1;
                    }
                    // The output is spliced into the body at the outermost level block the
                    // template has. If a {menuyj}…{/menuyj} block exists, the output replaces it
                    // and the already-used {menuej} and {menusj} blocks are dropped. Without a
                    // first-level block, the output replaces the second-level block, and failing
                    // that the third. If the body has none of them, yj8 is not inserted.
                    if (sj11.Contains(yj4) && yj4 != Str)
                    {
                        sj11 = sj11.Replace(yj4, yj8);

                        if (es9 != Str)
                        {
                            sj11 = sj11.Replace(es9, Str);
                        }
                        if (sj5 != Str)
                        {
                            sj11 = sj11.Replace(sj5, Str);
                        }
                    }
                    else if (sj11.Contains(es9) && es9 != Str)
                    {
                        sj11 = sj11.Replace(es9, yj8);
                        if (sj5 != Str)
                        {
                            sj11 = sj11.Replace(sj5, Str);
                        }
                    }
                    else if (sj5 != Str)
                    {
                        sj11 = sj11.Replace(sj5, yj8);
                    }
                    // A single pass collapses pairs of spaces left by removed markers; for
                    // example, four spaces become two.
                    sj11 = sj11.Replace("  ", " ");
                    z = sj11;
                    // yj8 is cleared so that the next block starts with no output.
                    yj8 = Str;
                }//--------Yj结束
                else if (allMenuSw == "ok")//--------全部枚举
                {
                    // allmenu lists every child of x with that child's own third-level rows
                    // beneath it, whether or not the child belongs to the current page.
                    cg = 0;
                    y = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + x + "  " + ch;
                    sj16 = AldaRaData.CountCmd(y);
                    if (myNum > 0 && sj16 > myNum)
                    {
                        sj16 = myNum;
                    }
                    // The rows are rendered straight from each DataRow while they are copied into
                    // arrE.
                    y = "select " + myDXl + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + x + "  " + ch + " order by CallalorPl asc";

                    using (DataTable dataY = AldaRaData.GetDataTable(y))
                    {
                        // jsE counts the children of x and gives each its ejcountjsq position.
                        jsE = 1;
                        foreach (DataRow drY in dataY.Rows)
                        {
                            arrE[cg, 0] = drY[0].ToString();
                            arrE[cg, 1] = drY[1].ToString();
                            arrE[cg, 2] = drY[2].ToString();
                            arrE[cg, 3] = drY[3].ToString();
                            arrE[cg, 4] = Fdh.CallalorSsMl + drY["CallalorLmtOne"];
                            arrE[cg, 5] = Fdh.CallalorSsMl + drY["CallalorLmtTwo"];
                            arrE[cg, 6] = Fdh.CallalorSsMl + drY["CallalorLmtBnt"];
                            arrE[cg, 7] = drY["CallalorFbt"].ToString();
                            arrE[cg, 8] = drY["CallalorLmms"].ToString();

                            // Child links carry x as DYj and the row id as DEj.
                            hrefStr = BeltedorGetFun.GetDefaultFile() + "?DYj=" + x + "&DEj=" + arrE[cg, 0];
                            if (string.IsNullOrEmpty(arrE[cg, 3]))
                            {
                                hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                            }
                            else
                            {
                                hrefStr = arrE[cg, 3];
                            }

                            // yj8 holds only the current row; it is appended to z together with
                            // that row's third-level rows and then cleared.
                            yj8 = Str;
                            if (arrE[cg, 0] == Dej)//--g高亮处理
                            {

                                yj8 = yj8 + ((es8.Replace("[menulist:href]", hrefStr).Replace("[menulist:title]", arrE[cg, 1]).Replace("[menulist:ejbh]", arrE[cg, 0]).Replace("[menulist:demo]", arrE[cg, 2]).Replace("[menulist:ejcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1ejcountjsq]", jsE.ToString())) + "\n");

                                if (yj8.IndexOf("[menulist:class]") >= 0)
                                {
                                    yj8 = yj8.Replace("[menulist:class]", es12);
                                }
                            }
                            else//--非选中
                            {

                                yj8 = yj8 + ((es8.Replace("[menulist:href]", hrefStr).Replace("[menulist:title]", arrE[cg, 1]).Replace("[menulist:ejbh]", arrE[cg, 0]).Replace("[menulist:demo]", arrE[cg, 2]).Replace("[menulist:ejcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1ejcountjsq]", jsE.ToString())) + "\n");
                                if (yj8.IndexOf("[menulist:class]") >= 0)
                                {
                                    yj8 = yj8.Replace("[menulist:class]", es11);
                                }


                            }
                            // sj15 is reused here as the write index into arrS for this row's
                            // third-level children, and it restarts at 0 for each second-level
                            // row.
                            sj8 = Str;
                            sj15 = 0;
                            // These are the third-level children of this row with CallalorYn=1, in
                            // CallalorPl order and limited by the TOP clause.
                            y = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + arrE[cg, 0] + " and CallalorYn=1";
                            sj17 = AldaRaData.CountCmd(y);
                            if (myNum > 0 && sj17 > myNum)
                            {
                                sj17 = myNum;
                            }
                            y = "select " + myDXl + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + arrE[cg, 0] + " and CallalorYn=1 order by CallalorPl asc";

                            using (DataTable dataS = AldaRaData.GetDataTable(y))
                            {
                                // jsS restarts for each second-level row, so third-level positions
                                // count from 1 under each parent.
                                jsS = 1;
                                foreach (DataRow drS in dataS.Rows)
                                {
                                    arrS[sj15, 0] = drS[0].ToString();
                                    arrS[sj15, 1] = drS[1].ToString();
                                    arrS[sj15, 2] = drS[2].ToString();
                                    arrS[sj15, 3] = drS[3].ToString();
                                    arrS[sj15, 4] = Fdh.CallalorSsMl + drY["CallalorLmtOne"];
                                    arrS[sj15, 5] = Fdh.CallalorSsMl + drY["CallalorLmtTwo"];
                                    arrS[sj15, 6] = Fdh.CallalorSsMl + drY["CallalorLmtBnt"];
                                    arrS[sj15, 7] = drY["CallalorFbt"].ToString();
                                    arrS[sj15, 8] = drY["CallalorLmms"].ToString();
                                    hrefStr = BeltedorGetFun.GetDefaultFile() + "?DYj=" + x + "&DEj=" + arrE[cg, 0] + "&DSj=" + arrS[sj15, 0];
                                    if (string.IsNullOrEmpty(arrS[sj15, 3]))
                                    {
                                        hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                                    }
                                    else
                                    {
                                        hrefStr = arrS[sj15, 3];
                                    }

                                    // The third-level row matching Dsj gets es6, and the others
                                    // get es5.
                                    if (arrS[sj15, 0] == Dsj)
                                    {
                                        sj8 = sj8 + ((sj4.Replace("[menulist:href]", hrefStr).Replace("[menulist:title]", arrS[sj15, 1]).Replace("[menulist:sjbh]", arrS[sj15, 0]).Replace("[menulist:demo]", arrS[sj15, 2]).Replace("[menulist:sjcountjsq]", (jsS - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsS.ToString())) + "\n");
                                        if (sj8.IndexOf("[menulist:class]") > 0)
                                        {
                                            sj8 = sj8.Replace("[menulist:class]", es6);
                                        }
                                    }
                                    else
                                    {
                                        sj8 = sj8 + ((sj4.Replace("[menulist:href]", hrefStr).Replace("[menulist:title]", arrS[sj15, 1]).Replace("[menulist:sjbh]", arrS[sj15, 0]).Replace("[menulist:demo]", arrS[sj15, 2]).Replace("[menulist:sjcountjsq]", (jsS - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsS.ToString())) + "\n");
                                        if (sj8.IndexOf("[menulist:class]") > 0)
                                        {
                                            sj8 = sj8.Replace("[menulist:class]", es5);
                                        }


                                    }
                                    sj15++;
                                    jsS = jsS + 1;
                                }
                            }


                            // z is built from the rendered rows alone; in this branch the rest of
                            // the block body in sj11 is not included.
                            z = z + yj8 + sj8;
                            yj8 = Str;
                            sj8 = Str;
                            // cg advances once per child, which keeps arrE's index in step with
                            // the row just rendered.
                            cg = cg + 1;
                            jsE = jsE + 1;
                        }
                    }
                } //-------全部枚举结束
                else//--栏目ID其他
                {
                    // For any other nonzero id: when x has visible children, they are listed as
                    // second-level entries; otherwise x is treated as a second-level id and its
                    // third-level rows are listed.
                    y = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + x + "  " + ch + "";
                    if (AldaRaData.CountCmd(y) > 0)//--栏目标识存
                    {
                        cg = 0;
                        y = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + x + "  " + ch;
                        sj16 = AldaRaData.CountCmd(y);
                        if (myNum > 0 && sj16 > myNum)
                        {
                            sj16 = myNum;
                        }
                        y = "select " + myDXl + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + x + "  " + ch + " order by CallalorPl asc";

                        using (DataTable dataY = AldaRaData.GetDataTable(y))
                        {
                            foreach (DataRow drY in dataY.Rows)
                            {
                                arrE[cg, 0] = drY[0].ToString();
                                arrE[cg, 1] = drY[1].ToString();
                                arrE[cg, 2] = drY[2].ToString();
                                arrE[cg, 3] = drY[3].ToString();
                                arrE[cg, 4] = Fdh.CallalorSsMl + drY["CallalorLmtOne"];
                                arrE[cg, 5] = Fdh.CallalorSsMl + drY["CallalorLmtTwo"];
                                arrE[cg, 6] = Fdh.CallalorSsMl + drY["CallalorLmtBnt"];
                                arrE[cg, 7] = drY["CallalorFbt"].ToString();
                                arrE[cg, 8] = drY["CallalorLmms"].ToString();
                                cg++;
                            }
                        }

                        // Third-level rows are loaded only for the current Dej, and only when the
                        // template has a {menusj} block. The catch ends the copy on any exception,
                        // such as passing the 100 rows arrS holds.
                        if (AldaRaFun.AldaRaGetNum(Dej) > 0 && sj5 != Str)
                        {
                            cg = 0;
                            y = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + AldaRaFun.AldaRaGetNum(Dej) + " and CallalorYn=1";
                            sj17 = AldaRaData.CountCmd(y);
                            if (myNum > 0 && sj17 > myNum)
                            {
                                sj17 = myNum;
                            }
                            y = "select " + myDXl + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + AldaRaFun.AldaRaGetNum(Dej) + " and CallalorYn=1 order by CallalorPl asc";

                            using (DataTable dataS = AldaRaData.GetDataTable(y))
                            {
                                foreach (DataRow drS in dataS.Rows)
                                {
                                    try
                                    {
                                        arrS[cg, 0] = drS[0].ToString();
                                        arrS[cg, 1] = drS[1].ToString();
                                        arrS[cg, 2] = drS[2].ToString();
                                        arrS[cg, 3] = drS[3].ToString();
                                        arrS[cg, 4] = Fdh.CallalorSsMl + drS["CallalorLmtOne"];
                                        arrS[cg, 5] = Fdh.CallalorSsMl + drS["CallalorLmtTwo"];
                                        arrS[cg, 6] = Fdh.CallalorSsMl + drS["CallalorLmtBnt"];
                                        arrS[cg, 7] = drS["CallalorFbt"].ToString();
                                        arrS[cg, 8] = drS["CallalorLmms"].ToString();
                                        cg++;
                                    }
                                    catch
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            sj17 = 0;
                        }
                        // cg is reset; the render loops below index the buffers with i and j
                        // instead.
                        cg = 0;

                        jsE = 1;
                        // The children of x are rendered here. The child matching Dej gets es12,
                        // replaced inside the chain, with its third-level rows directly below it;
                        // the others get es11.
                        for (int i = 0; i < sj16; i++)
                        {
                            hrefStr = BeltedorGetFun.GetDefaultFile() + "?DYj=" + x + "&DEj=" + arrE[i, 0];
                            if (string.IsNullOrEmpty(arrE[i, 3]))
                            {
                                hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                            }
                            else
                            {
                                hrefStr = arrE[i, 3];
                            }

                            if (arrE[i, 0] == Dej)//--g高亮处理
                            {

                                sj8 = sj8 + ((es8.Replace("[menulist:href]", hrefStr).Replace("[menulist:subtitle]", arrE[i, 7]).Replace("[menulist:subremark]", arrE[i, 8]).Replace("[menulist:lmtone]", arrE[i, 4]).Replace("[menulist:lmttwo]", arrE[i, 5]).Replace("[menulist:lmtbnt]", arrE[i, 6]).Replace("[menulist:title]", arrE[i, 1]).Replace("[menulist:class]", es12).Replace("[menulist:ejbh]", arrE[i, 0]).Replace("[menulist:demo]", arrE[i, 2])).Replace("[menulist:ejcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1ejcountjsq]", jsE.ToString()) + "\n");

                                if (sj17 > 0 && sj5 != Str)
                                {
                                    jsS = 1;
                                    for (int j = 0; j < sj17; j++)
                                    {
                                        hrefStr = BeltedorGetFun.GetDefaultFile() + "?DYj=" + x + "&DEj=" + arrE[i, 0] + "&DSj=" + arrS[j, 0];
                                        // Any exception while rendering a third-level entry ends
                                        // this inner loop and keeps the entries already appended.
                                        try
                                        {
                                            if (string.IsNullOrEmpty(arrS[j, 3]))
                                            {
                                                hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                                            }
                                            else
                                            {
                                                hrefStr = arrS[j, 3];
                                            }

                                            if (arrS[j, 0] == Dsj)//--g高亮处理
                                            {

                                                sj8 = sj8 + ((sj4.Replace("[menulist:href]", hrefStr).Replace("[menulist:subtitle]", arrS[j, 7]).Replace("[menulist:subremark]", arrS[j, 8]).Replace("[menulist:lmtone]", arrS[j, 4]).Replace("[menulist:lmttwo]", arrS[j, 5]).Replace("[menulist:lmtbnt]", arrS[j, 6]).Replace("[menulist:title]", arrS[j, 1]).Replace("[menulist:sjbh]", arrS[j, 0]).Replace("[menulist:sjcountjsq]", (jsS - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsS.ToString())) + "\n");
                                                if (sj8.IndexOf("[menulist:class]") > 0)
                                                {
                                                    sj8 = sj8.Replace("[menulist:class]", es6);
                                                }


                                            }
                                            else//--非选中
                                            {

                                                sj8 = sj8 + ((sj4.Replace("[menulist:href]", hrefStr).Replace("[menulist:subtitle]", arrS[j, 7]).Replace("[menulist:subremark]", arrS[j, 8]).Replace("[menulist:lmtone]", arrS[j, 4]).Replace("[menulist:lmttwo]", arrS[j, 5]).Replace("[menulist:lmtbnt]", arrS[j, 6]).Replace("[menulist:title]", arrS[j, 1]).Replace("[menulist:sjbh]", arrS[j, 0]).Replace("[menulist:sjcountjsq]", (jsS - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsS.ToString())) + "\n");
                                                if (sj8.IndexOf("[menulist:class]") > 0)
                                                {
                                                    sj8 = sj8.Replace("[menulist:class]", es5);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            break;
                                        }

                                        jsS = jsS + 1;

                                    }

                                }

                            }
                            else//--非选中
                            {

                                // Children that are not highlighted get their text, images and
                                // counters, but no nested third-level rows.
                                sj8 = sj8 + (((es8.Replace("[menulist:href]", hrefStr).Replace("[menulist:subtitle]", arrE[i, 7]).Replace("[menulist:subremark]", arrE[i, 8]).Replace("[menulist:lmtone]", arrE[i, 4]).Replace("[menulist:lmttwo]", arrE[i, 5]).Replace("[menulist:lmtbnt]", arrE[i, 6]).Replace("[menulist:title]", arrE[i, 1]).Replace("[menulist:ejbh]", arrE[i, 0]).Replace("[menulist:demo]", arrE[i, 2])).Replace("[menulist:ejcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1ejcountjsq]", jsE.ToString()) + "\n"));
                                if (sj8.IndexOf("[menulist:class]") > 0)
                                {
                                    sj8 = sj8.Replace("[menulist:class]", es11);
                                }

                            }
                            jsE = jsE + 1;
                        }
                        // The same splice rule as in the top-level branch applies, with sj8 as the
                        // output.
                        if (sj11.Contains(yj4) && yj4 != Str)
                        {
                            sj11 = sj11.Replace(yj4, sj8);

                            if (es9 != Str)
                            {
                                sj11 = sj11.Replace(es9, Str);
                            }
                            if (sj5 != Str)
                            {
                                sj11 = sj11.Replace(sj5, Str);
                            }
                        }
                        else if (sj11.Contains(es9) && es9 != Str)
                        {
                            sj11 = sj11.Replace(es9, sj8);
                            if (sj5 != Str)
                            {
                                sj11 = sj11.Replace(sj5, Str);
                            }
                        }
                        else if (sj5 != Str)
                        {
                            sj11 = sj11.Replace(sj5, sj8);
                        }

                        // Two passes collapse runs of spaces: four spaces become two after the
                        // first Replace and one after the second.
                        sj11 = sj11.Replace("   ", " ");
                        sj11 = sj11.Replace("  ", " ");

                        // z becomes the assembled body, and sj8 is cleared for the next block.
                        z = sj11;
                        sj8 = Str;
                    }
                    else//--栏目标识不存
                    {
                        // Here x has no visible children in CallalorWzlm. If the template has a
                        // {menusj} block, x is taken as a second-level id: its parent is looked up
                        // to build three-level links, and its third-level rows are listed.
                        if (sj5 != Str)//---- 标签三级有  单枚举  自动向上获取
                        {
                            sj8 = Str;
                            // parentYj is x's own CallalorLb, the first-level id placed in DYj.
                            string parentYj = AldaRaData.GetFieldValue("Select CallalorLb From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + x, "CallalorLb");
                            // These are the third-level rows of x with CallalorYn=1; the TOP
                            // clause from num applies.
                            y = "select " + myDXl + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + x + " and CallalorYn=1";

                            using (DataTable dataY = AldaRaData.GetDataTable(y))
                            {
                                jsE = 1;
                                foreach (DataRow drY in dataY.Rows)
                                {
                                    // Links carry the looked-up parent as DYj, x as DEj and the
                                    // row id as DSj; a stored CallalorUrl replaces the generated
                                    // link.
                                    hrefStr = BeltedorGetFun.GetDefaultFile() + "?DYj=" + parentYj + "&DEj=" + x + "&DSj=" + drY[0];
                                    @as = Fdh.CallalorSsMl + drY["CallalorLmtOne"];
                                    bt = Fdh.CallalorSsMl + drY["CallalorLmtTwo"];
                                    by = Fdh.CallalorSsMl + drY["CallalorLmtBnt"];
                                    ce = drY["CallalorFbt"].ToString();
                                    cf = drY["CallalorLmms"].ToString();
                                    if (string.IsNullOrEmpty(drY[3].ToString()))
                                    {
                                        hrefStr = AldaRaGetSub.SetUrlValue(hrefStr, Str);
                                    }
                                    else
                                    {
                                        hrefStr = drY[3].ToString();
                                    }
                                    // The row matching Dsj gets es6 and the others get es5; the
                                    // position placeholders use jsE here.
                                    if (drY[0].ToString() == Dsj)//--g高亮处理
                                    {
                                        sj8 = sj8 + ((sj4.Replace("[menulist:href]", hrefStr).Replace("[menulist:subtitle]", ce).Replace("[menulist:subremark]", cf).Replace("[menulist:lmtone]", @as).Replace("[menulist:lmttwo]", bt).Replace("[menulist:lmtbnt]", by).Replace("[menulist:title]", drY[1].ToString()).Replace("[menulist:class]", es6).Replace("[menulist:sjbh]", drY[0].ToString()).Replace("[menulist:demo]", drY[2].ToString())).Replace("[menulist:sjcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsE.ToString()) + "\n");
                                    }
                                    else
                                    {
                                        sj8 = sj8 + ((sj4.Replace("[menulist:href]", hrefStr).Replace("[menulist:subtitle]", ce).Replace("[menulist:subremark]", cf).Replace("[menulist:lmtone]", @as).Replace("[menulist:lmttwo]", bt).Replace("[menulist:lmtbnt]", by).Replace("[menulist:title]", drY[1].ToString()).Replace("[menulist:class]", es5).Replace("[menulist:sjbh]", drY[0].ToString()).Replace("[menulist:demo]", drY[2].ToString())).Replace("[menulist:sjcountjsq]", (jsE - 1).ToString()).Replace("[menulist:1sjcountjsq]", jsE.ToString()) + "\n");
                                    }

                                    jsE = jsE + 1;
                                }
                            }
                            x = Str;
                            y = Str;


                            // Only the {menusj} block is swapped for the rendered rows; with no
                            // rows, the whole tag renders as nothing.
                            if (sj8 != Str)
                            {
                                sj11 = sj11.Replace(sj5, sj8);
                                z = sj11;
                            }
                            else
                            {
                                z = Str;
                            }

                            sj8 = Str;
                        }
                        else//--完全不存在
                        {
                            // With neither children nor a third-level template, the tag is
                            // removed.
                            z = Str;
                        }
                    }
                }//----------栏目标识END


                // Every identical copy of the block is replaced by z, and z is then cleared for
                // the next block.
                CallalorLr = CallalorLr.Replace(a, z);
                z = Str;

                // The scan restarts from the beginning of the text. Expanded blocks are gone, and
                // a match equal to already handled text ends the loop through t.
                gMxml = Regex.Match(CallalorLr, b);
                a = gMxml.ToString();
                if (a.Length > a.IndexOf(e) + e.Length)
                {
                    a = a.Substring(0, a.IndexOf(e) + e.Length);
                }

            }//---------------{garlevex:menulist]栏目列表END
            // The content is returned with every menulist block either expanded or removed.
            return CallalorLr;
        }


    }
}
