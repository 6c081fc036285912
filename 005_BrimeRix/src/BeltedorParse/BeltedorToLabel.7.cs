/*
 * Expands menu-list blocks in a page template into navigation markup built from category rows in
 * the database. A first loop handles blocks whose opening tag has no attributes and renders one
 * flat list, chosen by the current ids. A second loop handles tagged blocks: it reads a parent id,
 * a row limit and mode words from the tag, and it can nest up to three levels. In each block, the
 * {menuyj}, {menuej} and {menusj} sections give the per-row templates and class names, and
 * placeholders are filled in chain order. The block is then swapped for the result, and the next
 * search starts again from the beginning of the changed text.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using AldaRaSub;
using BeltedorDataType = TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// Declares no fields, so each call works only on its arguments, its locals and the database,
    /// and two calls share nothing through this class.
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Replaces every {aldara:menulist}...{/aldara:menulist} block in CallalorLr with generated
        /// category links and returns the changed text. Bare tags are handled first, then tags with
        /// attributes. Hegr supplies the current ids; Gh supplies the language, device directory
        /// and image prefix.
        /// </summary>
        public string GarleVexMenuList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // The current level 1, 2 and 3 ids as text. They are compared as strings with
            // CallalorId values read back from the database to pick the selected row at each
            // level. dyj and dej are also written into Where clauses, so they decide which
            // children get loaded.
            string dyj = Hegr.Dyj.ToString();
            string dej = Hegr.Dej.ToString();
            string dsj = Hegr.Dsj.ToString();
            string TmpLr = "";
            string GarleVexWord = "";
            // Base for every fallback link. When a category has no CallalorUrl of its own, the
            // link becomes DefaultFile plus a query string with the id, such as DefaultFile +
            // "?Dej=12", and then goes through SetUrlValue. The key is spelled differently by
            // branch (Dej, dsj, DYj, DEj, DSj, Dsj) and is kept as written.
            string DefaultFile = BeltedorGetFun.GetDefaultFile();
            string MrYjUrl;
            string MrEjUrl;
            string MrSjUrl;
            // Per-row values for the flat lists. The three image paths carry
            // Gh.GhCallalorBeltedor.CallalorSsMl as a prefix, while Fbt and Lmms hold the raw
            // CallalorFbt and CallalorLmms text.
            string LmtOne = "";
            string LmtTwo = "";
            string LmtBnt = "";
            string Fbt = "";
            string Lmms = "";
            string LnLabelStr = "";
            string Replace_LabelStr;
            // ChecklbStr collects the output that replaces the current block. ChecklbStr2 holds
            // level-2 and level-3 rows while they are built, LbListStr holds the nested tree in
            // root mode, and Smlb holds level-3 rows when only that level is listed. ChecklbStr is
            // emptied after each replacement, so one block's output never reaches the next.
            string ChecklbStr = "";
            string ChecklbStr2 = "";
            string LbListStr = "";
            string Smlb = "";
            // Num is the row limit read from num= in the tag; the count checks treat 0 as no
            // limit. Num1, Num2 and Num3 hold how many level 1, 2 and 3 rows the render loops
            // walk. Each is cut down to Num when Num is positive: 12 rows with num=8 gives 8.
            int Num;
            int Num1 = 0;
            int Num2 = 0;
            int Num3 = 0;
            // Next free row index while an array is filled; it goes back to 0 before each level is
            // loaded.
            int Sl = 0;
            // Block text without its opening and closing tags. It is the wrapper in which
            // generated rows take the place of a level section, so text around the sections
            // survives in every mode except allmenu.
            string YxyyStr = "";
            // A null language code counts as empty. Doubling each single quote keeps a quote in
            // the code inside the quoted SQL literal it is placed in, as standard SQL escaping
            // does.
            string LanguageCode = (Gh.BeltedorNowLanguageCode ?? "").Replace("'", "''");

            string tmp = "";
            // The visibility flag depends on the device directory: CallalorSj when it equals
            // SysGetSjDir, CallalorYn otherwise. The leading space and "And" let tmp follow a
            // Where clause directly.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                tmp = " And CallalorSj='y'";
            }
            else
            {
                tmp = " And CallalorYn='y'";
            }
            // Every CallalorWzlm query in the method appends tmp, so levels 1 and 2 are always
            // filtered by the visibility flag and the language. The CallalorWzLb queries for level
            // 3 do not use tmp and write their own conditions instead.
            tmp = tmp + " and CallalorYydh='" + LanguageCode + "'";

            // These three tag pairs mark the row templates of the second loop. The text between a
            // pair is repeated once per row of that level. It may also hold a class tag such as
            // {yjclass:name} and a selected-row tag such as {yjchecked:name} for that level.
            string YjLbStart = "{menuyj}";                // 一级列表开始标签
            string YjLbStop = "{/menuyj}";                // 一级列表结束标签
            string YjLbLr = "";                // 标签中包含的值
            string nowYjlbLabel = "";         // 标签
            string yjLbClass = "";            // 一级栏目样式名称
            string yjLbChecked = "";          // 一级栏目选中样式名称
            string yjChecklb = "";            // 输出一级栏目样式标签
            string classYjlbStr = "";
            string checkYjlbStr = "";         // 只输出一级栏目样式

            string EjLbStart = "{menuej}";                // 二级列表开始标签
            string EjLbStop = "{/menuej}";                // 二级列表结束标签
            string EjLbLr = "";
            string nowEjlbLabel = "";
            string ejLbClass = "";
            string ejLbChecked = "";
            string ejChecklb = "";
            string classEjlbStr = "";
            string checkEjlbStr = "";

            string SjLbStart = "{menusj}";                // 三级列表开始标签
            string SjLbStop = "{/menusj}";                // 三级列表结束标签
            string SjLbLr = "";
            string nowSjlbLabel = "";
            string sjLbClass = "";
            string sjLbChecked = "";
            string sjChecklb = "";
            string classSjlbStr = "";
            string checkSjlbStr = "";
            string lmName = "";

            // Becomes 1 when the opening tag contains the word single. It only matters in root
            // mode, where levels 2 and 3 are then neither loaded nor rendered.
            int mnum = 0;
            // Each level holds at most 100 rows (0x64). Columns: 0 id, 1 name, 2 CallalorSeoMs, 3
            // own URL, 4 to 6 image paths with CallalorSsMl prefixed, 7 CallalorFbt, 8
            // CallalorLmms.
            string[,] Yjlb = new string[0x64, 9];
            string[,] Ejlb = new string[0x64, 9];
            string[,] Sjlb = new string[0x64, 9];
            // Set to "ok" by the word allmenu and never cleared inside the loop. Once one block
            // asks for it, later blocks in the same call also take the allmenu branch whenever
            // their id is not 0.
            string typestr = string.Empty;
            // Ss, Sd and Sf count level 1, 2 and 3 rows from 1. Templates get two forms of each:
            // [menulist:ejcountjsq] receives Sd - 1 and [menulist:1ejcountjsq] receives Sd, so the
            // third level-2 row shows 2 and 3.
            int Ss = 1;
            int Sd = 1;
            int Sf = 1;
            string temp = "";
            LnLabelStr = "{/aldara:menulist}";
            // The opening tag needs no escaping, because a brace that does not start a {n}
            // quantifier is taken literally. [\D|\d] matches any character, newlines included, and
            // + is greedy, so the match runs from the first bare opening tag to the last closing
            // tag in the text.
            string pattern = "{aldara:menulist}[\\D|\\d]+" + LnLabelStr;
            Match _Match = Regex.Match(CallalorLr, pattern);
            TmpLr = _Match.ToString();
            // Cuts the match back to its first closing tag, which is 18 characters long. With
            // "{aldara:menulist}A{/aldara:menulist} x {aldara:menulist}B{/aldara:menulist}" the
            // match covers both blocks and is cut to the first one. When nothing matches, TmpLr is
            // empty, IndexOf gives -1, and the test 0 > 17 is false.
            if (TmpLr.Length > (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length))
            {
                TmpLr = TmpLr.Substring(0, (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length));
            }
            // GarleVexWord is never filled in this pass, so only the lack of another bare tag ends
            // the loop. Each pass takes one block out of CallalorLr.
            while (_Match.Success && GarleVexWord.IndexOf(TmpLr) == -1)
            {
                ejLbChecked = "";
                // What remains after the tags and newlines are stripped is the template used once
                // per row. The {menuyj}-style sections of the second loop are not looked for in
                // this loop.
                Replace_LabelStr = TmpLr.Replace(LnLabelStr, "").Replace("{aldara:menulist}", "").Replace("\n", "");
                // The class group needs at least two word characters. Being greedy, it can run on
                // to a later brace: "{ejclass:nav}{ejchecked:on}" gives "nav}{ejchecked:on", and
                // Split('}') keeps "nav". Equals signs are dropped, then the tag is removed from
                // the template so it is not printed.
                if (Replace_LabelStr.IndexOf("{ejclass:") > -1)
                {
                    MatchCollection _MatchCollection = Regex.Matches(Replace_LabelStr, @"\{ejclass:(\w+.*\w+)\}");
                    if (_MatchCollection.Count > 0)
                    {
                        string[] _Arr = _MatchCollection[0].Groups[1].Value.Split('}');
                        ejLbClass = _Arr[0].Replace("=", "").Trim();
                        Replace_LabelStr = Replace_LabelStr.Replace("{ejclass:" + ejLbClass + "}", "");
                    }
                    _MatchCollection = null;
                }
                else
                {
                    ejLbClass = "";
                }
                // The selected-row class is read the same way. ejLbChecked was cleared at the top
                // of the pass, so it is always read whenever the tag is present.
                if (Replace_LabelStr.IndexOf("{ejchecked:") > -1 && ejLbChecked == "")
                {
                    MatchCollection _MatchCollection = Regex.Matches(Replace_LabelStr, @"\{ejchecked:(\w+.*\w+)\}");
                    if (_MatchCollection.Count > 0)
                    {
                        string[] _Arr = _MatchCollection[0].Groups[1].Value.Split('}');
                        ejLbChecked = _Arr[0].Replace("=", "").Trim();
                        Replace_LabelStr = Replace_LabelStr.Replace("{ejchecked:" + ejLbChecked + "}", "");
                    }
                    _MatchCollection = null;
                }
                else
                {
                    ejLbChecked = "";
                }
                // Flat mode A lists the children of dyj in CallalorWzlm. It runs when a level-1 id
                // is set without a level-2 id, or when the level-2 id has no children in
                // CallalorWzLb. Mode B lists the children of dej when they exist. When neither id
                // is positive, the block is removed.
                if ((AldaRaFun.AldaRaGetNum(dyj) > 0 && AldaRaFun.AldaRaGetNum(dej) == 0) || (AldaRaFun.AldaRaGetNum(dej) > 0 && AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDlb=" + dej + "") == 0))  // 指定显示某一级栏目下的一级栏目列表 或只显示指定二级栏目时显示它同级的栏目列表
                {
                    // Rows come in CallalorPl order; menu order and the counters follow it.
                    using (DataTable _DataTable = AldaRaData.GetDataTable("select CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + dyj + "  " + tmp + " order by CallalorPl asc"))
                    {
                        Sd = 1;
                        if (_DataTable.Rows.Count > 0)
                        {
                            foreach (DataRow dr in _DataTable.Rows)
                            {
                                string enclassStr = "";
                                string enclassStr2 = "";
                                // The selected row is the one whose CallalorId, read as a number,
                                // equals Hegr.Dej; it gets the ejchecked name and every other row
                                // gets the ejclass name. [menulist:class] always becomes a full
                                // attribute, so an empty name still prints class="", while
                                // [menulist:singleclass] gets the bare name.
                                int Dejbh = AldaRaFun.AldaRaGetNum(dr["CallalorId"]);
                                if (Hegr.Dej.Equals(Dejbh)) // 列表当前栏目为选中栏目时样式清空...将会输出{menulist:singleclass}里面包含的样式
                                {
                                    enclassStr = ejLbChecked;
                                    enclassStr2 = "class=\"" + ejLbChecked + "\"";
                                }
                                else
                                {
                                    enclassStr = ejLbClass;
                                    enclassStr2 = "class=\"" + ejLbClass + "\"";
                                }
                                // The row's own CallalorUrl is trimmed and used when not empty;
                                // otherwise a DefaultFile link with Dej and the row id is built.
                                MrYjUrl = dr["CallalorUrl"].ToString().Trim();
                                LmtOne = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                LmtTwo = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                LmtBnt = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                Fbt = dr["CallalorFbt"].ToString();
                                Lmms = dr["CallalorLmms"].ToString();
                                if (String.IsNullOrEmpty(MrYjUrl))
                                {
                                    MrYjUrl = AldaRaGetSub.SetUrlValue(DefaultFile + "?Dej=" + dr[0].ToString(), Gh);
                                }
                                // Each row fills a fresh copy of the template, and the copy is
                                // appended. Values are inserted before later placeholders are
                                // replaced, so a database value that itself contains text such as
                                // [menulist:title] gets replaced as well. The first row gets
                                // ejcountjsq 0 and 1ejcountjsq 1.
                                ChecklbStr += Replace_LabelStr.Replace("[menulist:subremark]", Lmms).Replace("[menulist:ejcountjsq]", (Sd - 1).ToString()).Replace("[menulist:1ejcountjsq]", Sd.ToString()).Replace("[menulist:subtitle]", Fbt).Replace("[menulist:href]", MrYjUrl).Replace("[menulist:lmtone]", LmtOne).Replace("[menulist:lmttwo]", LmtTwo).Replace("[menulist:lmtbnt]", LmtBnt).Replace("[menulist:title]", dr[1].ToString()).Replace("[menulist:ejbh]", dr[0].ToString()).Replace("[menulist:demo]", dr[2].ToString()).Replace("[menulist:class]", enclassStr2).Replace("[menulist:singleclass]", enclassStr);
                                Sd += 1;
                            }
                        }
                        else
                        {
                            // No matching row means the block is replaced by nothing.
                            ChecklbStr = "";
                        }
                    }
                }
                else if (AldaRaFun.AldaRaGetNum(dej) > 0) // 指定只显示一个二级栏目下的栏目列表
                {
                    // Mode B reads CallalorWzLb rows whose parent CallalorDlb is dej, filtered
                    // only by language, not by the tmp visibility flag. This chain uses the sj
                    // counter and [menulist:sjbh] and fills no class placeholders, so those stay
                    // as written in the output.
                    using (DataTable _DataTable = AldaRaData.GetDataTable("select CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDlb=" + dej + " and CallalorYydh='" + LanguageCode + "' order by CallalorPl asc"))
                    {
                        if (_DataTable.Rows.Count > 0)
                        {
                            Sf = 1;
                            foreach (DataRow dr in _DataTable.Rows)
                            {
                                MrYjUrl = dr["CallalorUrl"].ToString().Trim();
                                LmtOne = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                LmtTwo = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                LmtBnt = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                Fbt = dr["CallalorFbt"].ToString();
                                Lmms = dr["CallalorLmms"].ToString();
                                if (String.IsNullOrEmpty(MrYjUrl))
                                {
                                    MrYjUrl = AldaRaGetSub.SetUrlValue(DefaultFile + "?dsj=" + dr[0].ToString(), Gh);
                                }
                                ChecklbStr += Replace_LabelStr.Replace("[menulist:subremark]", Lmms).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()).Replace("[menulist:subtitle]", Fbt).Replace("[menulist:href]", MrYjUrl).Replace("[menulist:lmtone]", LmtOne).Replace("[menulist:lmttwo]", LmtTwo).Replace("[menulist:lmtbnt]", LmtBnt).Replace("[menulist:title]", dr[1].ToString()).Replace("[menulist:sjbh]", dr[0].ToString()).Replace("[menulist:demo]", dr[2].ToString());
                                Sf += 1;
                            }
                        }
                        else
                        {
                            ChecklbStr = "";
                        }
                    }
                }
                else
                {
                    // Neither id is positive, so the block is removed.
                    ChecklbStr = "";
                }
                // String.Replace swaps every copy of this exact block text, so identical blocks
                // elsewhere are filled in the same pass and are not matched again.
                CallalorLr = CallalorLr.Replace(TmpLr, ChecklbStr);
                ChecklbStr = "";
                // Search again from the start, because CallalorLr has changed.
                _Match = Regex.Match(CallalorLr, pattern);
                TmpLr = _Match.ToString();
                if (TmpLr.Length > (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length))
                {
                    TmpLr = TmpLr.Substring(0, (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length));
                }
            }
            // Start of the second loop. ChecklbStr is cleared and the counters are reset before
            // the first tagged block. GarleVexWord is still empty here, because the first loop
            // never adds to it.
            ChecklbStr = "";
            LnLabelStr = "{/aldara:menulist}";
            // Second pass: with no closing brace after the name, this matches tags that carry
            // attributes, e.g. "{aldara:menulist num=8 id=0}". Bare tags were already replaced by
            // the first pass.
            pattern = "{aldara:menulist[\\D|\\d]+" + LnLabelStr;
            _Match = Regex.Match(CallalorLr, pattern);
            TmpLr = _Match.ToString();
            Ss = 1;
            Sd = 1;
            Sf = 1;
            Num = 0;
            if (TmpLr.Length > (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length))
            {
                TmpLr = TmpLr.Substring(0, (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length));
            }
            // GarleVexWord collects every block already handled. If the next match is found in it,
            // the loop ends, so a block that survives its own replacement is not processed again
            // and again.
            while (_Match.Success && GarleVexWord.IndexOf(TmpLr) == -1)
            {
                // Every template piece, class string and mode flag is cleared at the start of each
                // block, so no value from the previous block leaks into this one. typestr, Num2
                // and Num3 are not among them.
                Num = 0;
                nowYjlbLabel = "";
                yjChecklb = "";
                yjLbClass = "";
                yjLbChecked = "";
                YjLbLr = "";
                LbListStr = "";
                EjLbLr = "";
                ejChecklb = "";
                ejLbClass = "";
                ejLbChecked = "";
                nowEjlbLabel = "";
                ChecklbStr2 = "";
                SjLbLr = "";
                sjChecklb = "";
                sjLbClass = "";
                sjLbChecked = "";
                nowSjlbLabel = "";
                Smlb = "";
                classYjlbStr = "";
                classEjlbStr = "";
                classSjlbStr = "";
                checkYjlbStr = "";
                checkEjlbStr = "";
                checkSjlbStr = "";
                mnum = 0;
                lmName = "";
                YxyyStr = "";
                // TmpLr is cut to its first closing tag again and recorded in GarleVexWord before
                // any work. The loop condition then sees it even if the block text is left in
                // place.
                TmpLr = TmpLr.Substring(0, (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length));
                GarleVexWord += TmpLr;
                // The parent id is the first "=word}" in the block, so it must be the last
                // attribute before the closing brace. In "{aldara:menulist num=8 id=0}", "=8 " is
                // passed over because no brace follows it, and "0" is taken.
                Replace_LabelStr = Regex.Match(TmpLr, "=(\\w+)}").ToString();
                temp = Replace_LabelStr.Replace("=", "").Replace("}", "");
                // The words dyj and dej stand for the current ids: with Hegr.Dyj 5,
                // "{aldara:menulist id=dyj}" gives temp "5". When no "=word}" is found, temp is
                // empty and the block is removed.
                if (temp == "dyj")
                {
                    temp = dyj;
                }
                if (temp == "dej")
                {
                    temp = dej;
                }
                if (temp.Length > 0)
                {
                    temp = AldaRaFun.AldaRaGetNum(temp).ToString();
                    // The opening tag is matched from {aldara:menulist to the last closing brace
                    // on its own line, because . does not cross a newline. Anything after the tag
                    // on that line counts as part of it, which matters for the single and allmenu
                    // checks below.
                    string CurrLableLr = Regex.Match(TmpLr, "{aldara:menulist(.*)}").ToString();
                    // num must be followed by a space to be found. In "{aldara:menulist num=8
                    // id=0}" the greedy match ends at the last space, giving "num=8 "; Split('
                    // ')[0] gives "num=8", and Num is 8.
                    Num = AldaRaFun.AldaRaGetNum(Regex.Match(CurrLableLr, "num=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("num=", ""));
                    YxyyStr = TmpLr.Replace(CurrLableLr, "").Replace(LnLabelStr, "");
                    // Both words are found as plain substrings anywhere in the opening tag, so an
                    // attribute value that contains single or allmenu sets them too.
                    if (CurrLableLr.IndexOf("single") > -1)
                    {
                        mnum = 1;
                    }
                    if (CurrLableLr.IndexOf("allmenu") > -1)
                    {
                        typestr = "ok";
                    }
                    // For level 1, YjLbLr keeps the section with its tags and nowYjlbLabel keeps
                    // the inner text. For levels 2 and 3 the roles are swapped: nowEjlbLabel and
                    // nowSjlbLabel keep the tags. The tagged forms are the ones later replaced in
                    // YxyyStr. The stop tag must follow the start tag for the computed length to
                    // be right.
                    int findIndex = TmpLr.IndexOf(YjLbStart);
                    if (findIndex >= 0)
                    {
                        int tmpNum = TmpLr.IndexOf(YjLbStop) + YjLbStop.Length - findIndex;
                        YjLbLr = TmpLr.Substring(findIndex, tmpNum);
                        nowYjlbLabel = TmpLr.Substring(findIndex, tmpNum).Replace(YjLbStart, "").Replace(YjLbStop, "");
                        if (nowYjlbLabel.IndexOf("{yjclass:") > -1)
                        {
                            // The class tag is matched to the last brace on its line, so a
                            // {yjchecked:} tag on the same line is taken with it and removed from
                            // the row template together. For "{yjclass:nav}{yjchecked:on}" the
                            // first brace is at 12, so Substring(9, 3) is "nav". The rest,
                            // "{yjchecked:on}", then gives Substring(11, 2), which is "on".
                            lmName = Regex.Match(nowYjlbLabel, "{yjclass:(.*)+}").ToString();
                            yjChecklb = nowYjlbLabel.Replace(Regex.Match(nowYjlbLabel, "{yjclass:(.*)+}").ToString(), "").Replace("\n", "");
                            yjLbClass = lmName.Substring("yjclass:".Length + 1, lmName.IndexOf("}") - "yjclass:".Length - 1);
                            lmName = lmName.Replace("{yjclass:" + yjLbClass + "}", "");
                            if (lmName.StartsWith("{yjchecked:", StringComparison.Ordinal))
                            {
                                yjLbChecked = lmName.Substring("yjchecked:".Length + 1, lmName.IndexOf("}") - "yjchecked:".Length - 1);
                            }
                        }
                        else
                        {
                            // Without a class tag, the whole inner text, newlines included, is the
                            // row template.
                            yjChecklb = nowYjlbLabel;
                        }
                        // A {yjchecked:} tag that was not taken above is read on its own and
                        // removed from the row template.
                        if (nowYjlbLabel.IndexOf("{yjchecked:") > -1 && yjLbChecked == "")
                        {
                            yjLbChecked = Regex.Match(nowYjlbLabel, "{yjchecked:(.*)+}").ToString().Replace("{yjchecked:", "").Replace("}", "");
                            yjChecklb = yjChecklb.Replace(Regex.Match(nowYjlbLabel, "{yjchecked:(.*)+}").ToString(), "");
                        }
                        // Each name is kept in two forms. classYjlbStr holds the bare name for
                        // [menulist:singleclass], and yjLbClass becomes a full attribute for
                        // [menulist:class], so nav gives class="nav". An empty or blank name
                        // leaves both empty, so no empty attribute is printed.
                        if (yjLbClass.Trim().Length == 0)
                        {
                            yjLbClass = "";
                            classYjlbStr = "";
                        }
                        else
                        {
                            classYjlbStr = yjLbClass;
                            yjLbClass = "class=\"" + yjLbClass + "\"";
                        }
                        if (yjLbChecked.Trim().Length == 0)
                        {
                            yjLbChecked = "";
                            checkYjlbStr = "";
                        }
                        else
                        {
                            checkYjlbStr = yjLbChecked;
                            yjLbChecked = "class=\"" + yjLbChecked + "\"";
                        }
                    }
                    else
                    {
                        // Without a level-1 section, no class names apply to level 1.
                        yjLbClass = "";
                        yjLbChecked = "";
                        classYjlbStr = "";
                        checkYjlbStr = "";
                    }
                    // Level 2 is parsed the same way as level 1, using the ej tags.
                    findIndex = TmpLr.IndexOf(EjLbStart);
                    if (findIndex >= 0)
                    {
                        int tmpNum = TmpLr.IndexOf(EjLbStop) + EjLbStop.Length - findIndex;
                        nowEjlbLabel = TmpLr.Substring(findIndex, tmpNum);
                        EjLbLr = TmpLr.Substring(findIndex, tmpNum).Replace(EjLbStart, "").Replace(EjLbStop, "");
                        if (EjLbLr.IndexOf("{ejclass:") > -1)
                        {
                            lmName = Regex.Match(EjLbLr, "{ejclass:(.*)+}").ToString();
                            ejChecklb = EjLbLr.Replace(Regex.Match(EjLbLr, "{ejclass:(.*)+}").ToString(), "").Replace("\n", "");
                            ejLbClass = lmName.Substring("ejclass:".Length + 1, lmName.IndexOf("}") - "ejclass:".Length - 1);
                            lmName = lmName.Replace("{ejclass:" + ejLbClass + "}", "");
                            if (lmName.StartsWith("{ejchecked:", StringComparison.Ordinal))
                            {
                                ejLbChecked = lmName.Substring("ejchecked:".Length + 1, lmName.IndexOf("}") - "ejchecked:".Length - 1);
                            }
                        }
                        else
                        {
                            ejChecklb = EjLbLr;
                        }
                        if (EjLbLr.IndexOf("{ejchecked:") > -1 && ejLbChecked == "")
                        {
                            ejLbChecked = Regex.Match(EjLbLr, "{ejchecked:(.*)+}").ToString().Replace("{ejchecked:", "").Replace("}", "");
                        }
                        if (ejLbClass.Trim().Length == 0)
                        {
                            ejLbClass = "";
                            classEjlbStr = "";
                        }
                        else
                        {
                            classEjlbStr = ejLbClass;
                            ejLbClass = "class=\"" + ejLbClass + "\"";
                        }
                        if (ejLbChecked.Trim().Length == 0)
                        {
                            ejLbChecked = "";
                            checkEjlbStr = "";
                        }
                        else
                        {
                            checkEjlbStr = ejLbChecked;
                            ejLbChecked = "class=\"" + ejLbChecked + "\"";
                        }
                    }
                    else
                    {
                        ejLbClass = "";
                        ejLbChecked = "";
                        classEjlbStr = "";
                        checkEjlbStr = "";
                    }
                    // Level 3 is parsed the same way, using the sj tags.
                    findIndex = TmpLr.IndexOf(SjLbStart);
                    if (findIndex >= 0)
                    {
                        int tmpNum = TmpLr.IndexOf(SjLbStop) + SjLbStop.Length - findIndex;
                        nowSjlbLabel = TmpLr.Substring(findIndex, tmpNum);
                        SjLbLr = nowSjlbLabel.Replace(SjLbStart, "").Replace(SjLbStop, "");
                        if (SjLbLr.IndexOf("{sjclass:") > -1)
                        {
                            lmName = Regex.Match(SjLbLr, "{sjclass:(.*)+}").ToString();
                            sjChecklb = SjLbLr.Replace(Regex.Match(SjLbLr, "{sjclass:(.*)+}").ToString(), "").Replace("\n", "");
                            sjLbClass = lmName.Substring("sjclass:".Length + 1, lmName.IndexOf("}") - "sjclass:".Length - 1);
                            lmName = lmName.Replace("{sjclass:" + sjLbClass + "}", "");
                            if (lmName.StartsWith("{sjchecked:", StringComparison.Ordinal))
                            {
                                sjLbChecked = lmName.Substring("sjchecked:".Length + 1, lmName.IndexOf("}") - "sjchecked:".Length - 1);
                            }
                        }
                        else
                        {
                            sjChecklb = SjLbLr;
                        }
                        if (SjLbLr.IndexOf("{sjchecked:") > -1 && sjLbChecked == "")
                        {
                            sjLbChecked = Regex.Match(SjLbLr, "{sjchecked:(.*)+}").ToString().Replace("{sjchecked:", "").Replace("}", "");
                        }
                        if (sjLbClass.Trim().Length == 0)
                        {
                            sjLbClass = "";
                            classSjlbStr = "";
                        }
                        else
                        {
                            classSjlbStr = sjLbClass;
                            sjLbClass = "class=\"" + sjLbClass + "\"";
                        }
                        if (sjLbChecked.Trim().Length == 0)
                        {
                            sjLbChecked = "";
                            checkSjlbStr = "";
                        }
                        else
                        {
                            checkSjlbStr = sjLbChecked;
                            sjLbChecked = "class=\"" + sjLbChecked + "\"";
                        }
                    }
                    else
                    {
                        sjLbClass = "";
                        sjLbChecked = "";
                        classSjlbStr = "";
                        checkSjlbStr = "";
                    }
                    // Root mode: level 1 is every top category (CallalorLb=0), level 2 only the
                    // children of the current dyj, and level 3 only the children of the current
                    // dej. The tree therefore opens along the current path.
                    if (AldaRaFun.AldaRaGetNum(temp) == 0) // 栏目ID为0时操作...指定显示一级栏目列表
                    {
                        ChecklbStr = "";
                        // Num1 comes from a count query, not from the rows read. The render loop
                        // below walks as many array entries as the count gives, cut down to Num.
                        Num1 = AldaRaData.CountCmd("select Count(CallalorMc) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0  " + tmp + "");
                        if (Num > 0 && Num1 > Num)
                        {
                            Num1 = Num;
                        }
                        // The two BeltedorGetPageTopRecord calls add text after select and after
                        // order by, and both are driven by Num.
                        using (DataTable _DataTable = AldaRaData.GetDataTable("select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Sql, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0  " + tmp + " order by CallalorPl asc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Top, 1) + ""))
                        {
                            Sl = 0;
                            foreach (DataRow dr in _DataTable.Rows)
                            {
                                // If copying a row throws, for example on a 101st row past the
                                // array bound, the catch ends the loop and the rows already copied
                                // are kept.
                                try
                                {
                                    Yjlb[Sl, 0] = dr[0].ToString();
                                    Yjlb[Sl, 1] = dr[1].ToString();
                                    Yjlb[Sl, 2] = dr[2].ToString();
                                    Yjlb[Sl, 3] = dr[3].ToString();
                                    Yjlb[Sl, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                    Yjlb[Sl, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                    Yjlb[Sl, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                    Yjlb[Sl, 7] = dr["CallalorFbt"].ToString();
                                    Yjlb[Sl, 8] = dr["CallalorLmms"].ToString();
                                    Sl += 1;
                                }
                                catch
                                {
                                    break;
                                }
                            }
                            _DataTable.Clear();
                            _DataTable.Dispose();
                        }
                        // Levels 2 and 3 are loaded only when single is absent. Level 2 is the
                        // children of the current dyj, so only the current top category can be
                        // expanded.
                        if (mnum == 0)
                        {
                            Sl = 0;
                            Num2 = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + dyj + "  " + tmp + "");
                            if (Num > 0 && Num2 > Num)
                            {
                                Num2 = Num;
                            }
                            using (DataTable _DataTable = AldaRaData.GetDataTable("select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Sql, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + dyj + "  " + tmp + " order by CallalorPl asc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Top, 1) + ""))
                            {
                                foreach (DataRow dr in _DataTable.Rows)
                                {
                                    Ejlb[Sl, 0] = dr[0].ToString();
                                    Ejlb[Sl, 1] = dr[1].ToString();
                                    Ejlb[Sl, 2] = dr[2].ToString();
                                    Ejlb[Sl, 3] = dr[3].ToString();
                                    Ejlb[Sl, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                    Ejlb[Sl, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                    Ejlb[Sl, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                    Ejlb[Sl, 7] = dr["CallalorFbt"].ToString();
                                    Ejlb[Sl, 8] = dr["CallalorLmms"].ToString();
                                    Sl += 1;
                                }
                                _DataTable.Dispose();
                            }
                            // Level 3 needs a positive dej and reads CallalorWzLb with
                            // CallalorYn=1 and the language instead of tmp. With no dej, Num3 is 0
                            // and no level-3 rows are rendered.
                            if (AldaRaFun.AldaRaGetNum(dej) > 0)
                            {
                                Sl = 0;
                                Num3 = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + dej + " and CallalorYn=1 and CallalorYydh='" + LanguageCode + "'");
                                if (Num > 0 && Num3 > Num)
                                {
                                    Num3 = Num;
                                }
                                using (DataTable _DataTable = AldaRaData.GetDataTable("select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Sql, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + dej + " and CallalorYn=1 and CallalorYydh='" + LanguageCode + "' order by CallalorPl asc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Top, 1) + ""))
                                {
                                    foreach (DataRow dr in _DataTable.Rows)
                                    {
                                        Sjlb[Sl, 0] = dr[0].ToString();
                                        Sjlb[Sl, 1] = dr[1].ToString();
                                        Sjlb[Sl, 2] = dr[2].ToString();
                                        Sjlb[Sl, 3] = dr[3].ToString();
                                        Sjlb[Sl, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                        Sjlb[Sl, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                        Sjlb[Sl, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                        Sjlb[Sl, 7] = dr["CallalorFbt"].ToString();
                                        Sjlb[Sl, 8] = dr["CallalorLmms"].ToString();
                                        Sl += 1;
                                    }
                                    _DataTable.Dispose();
                                }
                            }
                            else
                            {
                                Num3 = 0;
                            }
                            Sl = 0;
                        }
                        Ss = 1;
                        // Builds the nested list in LbListStr. Only the level-1 row whose id
                        // equals dyj gets the checked classes and has the level-2 rows inserted
                        // after it. Every other level-1 row gets the plain class and no children.
                        for (int aa = 0; aa < Num1; aa++)
                        {
                            // A category's own CallalorUrl wins. Otherwise the link is DefaultFile
                            // with the id in the query string, passed through SetUrlValue.
                            MrYjUrl = DefaultFile + "?DYj=" + Yjlb[aa, 0];
                            if (String.IsNullOrEmpty(Yjlb[aa, 3]))
                            {
                                MrYjUrl = AldaRaGetSub.SetUrlValue(MrYjUrl, Gh);
                            }
                            else
                            {
                                MrYjUrl = Yjlb[aa, 3];
                            }
                            if (Yjlb[aa, 0].ToString() == dyj)
                            {
                                LbListStr += (yjChecklb.Replace("[menulist:href]", MrYjUrl).Replace("[menulist:lmtone]", Yjlb[aa, 4]).Replace("[menulist:lmttwo]", Yjlb[aa, 5]).Replace("[menulist:lmtbnt]", Yjlb[aa, 6]).Replace("[menulist:demo]", Yjlb[aa, 2]).Replace("[menulist:yjcountjsq]", (Ss - 1).ToString()).Replace("[menulist:1yjcountjsq]", Ss.ToString()).Replace("[menulist:title]", Yjlb[aa, 1]) + "\n").Replace("[menulist:yjbh]", Yjlb[aa, 0]);
                                // These Replace calls run on the whole accumulated LbListStr, not
                                // just the new row. That works because every earlier row had its
                                // class placeholders filled right after it was appended, so only
                                // the newest row still holds them. The same holds for the level-2
                                // and level-3 rows below.
                                if (LbListStr.IndexOf("[menulist:class]") >= 0)
                                {
                                    LbListStr = LbListStr.Replace("[menulist:class]", yjLbChecked);
                                }
                                if (LbListStr.IndexOf("[menulist:singleclass]") >= 0)
                                {
                                    LbListStr = LbListStr.Replace("[menulist:singleclass]", checkYjlbStr);
                                }
                                if (mnum == 0 && Num2 > 0)
                                {
                                    Sd = 1;
                                    for (int ab = 0; ab < Num2; ab++)
                                    {
                                        MrEjUrl = DefaultFile + "?DEj=" + Ejlb[ab, 0];
                                        if (String.IsNullOrEmpty(Ejlb[ab, 3]))
                                        {
                                            MrEjUrl = AldaRaGetSub.SetUrlValue(MrEjUrl, Gh);
                                        }
                                        else
                                        {
                                            MrEjUrl = Ejlb[ab, 3];
                                        }
                                        // Only the level-2 row whose id equals dej gets the
                                        // checked classes, and only it gets the level-3 rows after
                                        // it when Num3 is positive. Its link, whether built or
                                        // taken from its own CallalorUrl, goes through SetUrlValue
                                        // once more at this point.
                                        if (Ejlb[ab, 0] == dej)
                                        {//当前操作栏目二级栏目为选中栏目时
                                            LbListStr += ejChecklb.Replace("[menulist:href]", AldaRaGetSub.SetUrlValue(MrEjUrl, Gh)).Replace("[menulist:lmtone]", Ejlb[ab, 4]).Replace("[menulist:lmttwo]", Ejlb[ab, 5]).Replace("[menulist:lmtbnt]", Ejlb[ab, 6]).Replace("[menulist:title]", Ejlb[ab, 1]).Replace("[menulist:ejbh]", Ejlb[ab, 0]).Replace("[menulist:demo]", Ejlb[ab, 2]).Replace("[menulist:ejcountjsq]", (Sd - 1).ToString()).Replace("[menulist:1ejcountjsq]", Sd.ToString()) + "\n";
                                            if (LbListStr.IndexOf("[menulist:class]") >= 0)
                                            {
                                                LbListStr = LbListStr.Replace("[menulist:class]", ejLbChecked);
                                            }
                                            if (LbListStr.IndexOf("[menulist:singleclass]") >= 0)
                                            {
                                                LbListStr = LbListStr.Replace("[menulist:singleclass]", checkEjlbStr);
                                            }
                                            if (Num3 > 0)
                                            {
                                                Sf = 1;
                                                for (int ac = 0; ac < Num3; ac++)
                                                {
                                                    MrSjUrl = DefaultFile + "?DSj=" + Sjlb[ac, 0];
                                                    if (String.IsNullOrEmpty(Sjlb[ac, 3]))
                                                    {
                                                        MrSjUrl = AldaRaGetSub.SetUrlValue(MrSjUrl, Gh);
                                                    }
                                                    else
                                                    {
                                                        MrSjUrl = Sjlb[ac, 3];
                                                    }
                                                    // The level-3 row whose id equals dsj gets
                                                    // sjLbChecked and checkSjlbStr; the rest get the
                                                    // plain class names.
                                                    if (Sjlb[ac, 0] == dsj)
                                                    {
                                                        LbListStr += sjChecklb.Replace("[menulist:href]", MrSjUrl).Replace("[menulist:lmtone]", Sjlb[ac, 4]).Replace("[menulist:lmttwo]", Sjlb[ac, 5]).Replace("[menulist:lmtbnt]", Sjlb[ac, 6]).Replace("[menulist:title]", Sjlb[ac, 1]).Replace("[menulist:sjbh]", Sjlb[ac, 0]).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()) + "\n";
                                                        if (LbListStr.IndexOf("[menulist:class]") >= 0)
                                                        {
                                                            LbListStr = LbListStr.Replace("[menulist:class]", sjLbChecked);
                                                        }
                                                        if (LbListStr.IndexOf("[menulist:singleclass]") >= 0)
                                                        {
                                                            LbListStr = LbListStr.Replace("[menulist:singleclass]", checkSjlbStr);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        LbListStr += sjChecklb.Replace("[menulist:href]", MrSjUrl).Replace("[menulist:lmtone]", Sjlb[ac, 4]).Replace("[menulist:lmttwo]", Sjlb[ac, 5]).Replace("[menulist:lmtbnt]", Sjlb[ac, 6]).Replace("[menulist:title]", Sjlb[ac, 1]).Replace("[menulist:sjbh]", Sjlb[ac, 0]).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()) + "\n";
                                                        if (LbListStr.IndexOf("[menulist:class]") >= 0)
                                                        {
                                                            LbListStr = LbListStr.Replace("[menulist:class]", sjLbClass);
                                                        }
                                                        if (LbListStr.IndexOf("[menulist:singleclass]") >= 0)
                                                        {
                                                            LbListStr = LbListStr.Replace("[menulist:singleclass]", classSjlbStr);
                                                        }
                                                    }
                                                    Sf += 1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            LbListStr += ejChecklb.Replace("[menulist:href]", MrEjUrl).Replace("[menulist:lmtone]", Ejlb[ab, 4]).Replace("[menulist:lmttwo]", Ejlb[ab, 5]).Replace("[menulist:lmtbnt]", Ejlb[ab, 6]).Replace("[menulist:title]", Ejlb[ab, 1]).Replace("[menulist:ejbh]", Ejlb[ab, 0]).Replace("[menulist:demo]", Ejlb[ab, 2]).Replace("[menulist:ejcountjsq]", (Sd - 1).ToString()).Replace("[menulist:1ejcountjsq]", Sd.ToString()) + "\n";
                                            if (LbListStr.IndexOf("[menulist:class]") >= 0)
                                            {
                                                LbListStr = LbListStr.Replace("[menulist:class]", ejLbClass);
                                            }
                                            if (LbListStr.IndexOf("[menulist:singleclass]") >= 0)
                                            {
                                                LbListStr = LbListStr.Replace("[menulist:singleclass]", classEjlbStr);
                                            }
                                        }
                                        // Fills any counter placeholder still left in the
                                        // accumulated text, such as a [menulist:ejcountjsq] inside
                                        // a level-3 template, with the current level-2 position.
                                        LbListStr = LbListStr.Replace("[menulist:ejcountjsq]", (Sd - 1).ToString()).Replace("[menulist:1ejcountjsq]", Sd.ToString());
                                        Sd += 1;
                                    }
                                }
                            }
                            else
                            {
                                LbListStr += yjChecklb.Replace("[menulist:href]", MrYjUrl).Replace("[menulist:lmtone]", Yjlb[aa, 4]).Replace("[menulist:lmttwo]", Yjlb[aa, 5]).Replace("[menulist:lmtbnt]", Yjlb[aa, 6]).Replace("[menulist:title]", Yjlb[aa, 1]).Replace("[menulist:yjbh]", Yjlb[aa, 0]).Replace("[menulist:demo]", Yjlb[aa, 2]).Replace("[menulist:yjcountjsq]", (Ss - 1).ToString()).Replace("[menulist:1yjcountjsq]", Ss.ToString()) + "\n";
                                if (LbListStr.IndexOf("[menulist:class]") >= 0)
                                {
                                    LbListStr = LbListStr.Replace("[menulist:class]", yjLbClass);
                                }
                                if (LbListStr.IndexOf("[menulist:singleclass]") >= 0)
                                {
                                    LbListStr = LbListStr.Replace("[menulist:singleclass]", classYjlbStr);
                                }
                            }
                            Ss += 1;
                        }
                        // Puts the tree in place of the highest section present. With a {menuyj}
                        // section, the whole tree replaces it and the level-2 and level-3 section
                        // templates are deleted. Otherwise the level-2 section is replaced, or
                        // failing that the level-3 section.
                        if (YxyyStr.Contains(YjLbLr) && !String.IsNullOrEmpty(YjLbLr)) // 包含一级栏目数据开始截止标签并且不为空时操作
                        {
                            YxyyStr = YxyyStr.Replace(YjLbLr, LbListStr);
                            if (!String.IsNullOrEmpty(nowEjlbLabel))
                            {
                                YxyyStr = YxyyStr.Replace(nowEjlbLabel, "");
                            }
                            if (!String.IsNullOrEmpty(nowSjlbLabel))
                            {
                                YxyyStr = YxyyStr.Replace(nowSjlbLabel, "");
                            }
                        }
                        else if (YxyyStr.Contains(nowEjlbLabel) && !String.IsNullOrEmpty(nowEjlbLabel))
                        {
                            YxyyStr = YxyyStr.Replace(nowEjlbLabel, LbListStr);
                            if (!String.IsNullOrEmpty(nowSjlbLabel))
                            {
                                YxyyStr = YxyyStr.Replace(nowSjlbLabel, "");
                            }
                        }
                        else if (!String.IsNullOrEmpty(nowSjlbLabel))
                        {
                            YxyyStr = YxyyStr.Replace(nowSjlbLabel, LbListStr);
                        }
                        // A single Replace pass over the whole block, generated titles and links
                        // included, halves runs of spaces rather than removing them all: four
                        // spaces become two.
                        YxyyStr = YxyyStr.Replace("  ", " ");
                        ChecklbStr = YxyyStr;
                        LbListStr = "";
                    }
                    else if (typestr == "ok")// 默认 显示一级指定栏目和二级栏目列表
                    {
                        Sl = 0;
                        Num2 = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + temp + "  " + tmp + "");
                        if (Num > 0 && Num2 > Num)
                        {
                            Num2 = Num;
                        }
                        using (DataTable _DataTable = AldaRaData.GetDataTable("select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Sql, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + temp + "  " + tmp + " order by CallalorPl asc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Top, 1) + ""))
                        {
                            Sd = 1;
                            foreach (DataRow dr in _DataTable.Rows)
                            {
                                Ejlb[Sl, 0] = dr[0].ToString();
                                Ejlb[Sl, 1] = dr[1].ToString();
                                Ejlb[Sl, 2] = dr[2].ToString();
                                Ejlb[Sl, 3] = dr[3].ToString();
                                Ejlb[Sl, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                Ejlb[Sl, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                Ejlb[Sl, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                Ejlb[Sl, 7] = dr["CallalorFbt"].ToString();
                                Ejlb[Sl, 8] = dr["CallalorLmms"].ToString();
                                MrEjUrl = DefaultFile + "?Dej=" + Ejlb[Sl, 0];
                                if (String.IsNullOrEmpty(Ejlb[Sl, 3]))
                                {
                                    MrEjUrl = AldaRaGetSub.SetUrlValue(MrEjUrl, Gh);
                                }
                                else
                                {
                                    MrEjUrl = Ejlb[Sl, 3];
                                }
                                LbListStr = "";
                                if (Ejlb[Sl, 0] == dej)
                                {
                                    // This chain fills only the link, title, id, demo and
                                    // counters. Image, subtitle and remark placeholders stay as
                                    // written.
                                    LbListStr += ejChecklb.Replace("[menulist:href]", MrEjUrl).Replace("[menulist:title]", Ejlb[Sl, 1]).Replace("[menulist:ejbh]", Ejlb[Sl, 0]).Replace("[menulist:demo]", Ejlb[Sl, 2]).Replace("[menulist:ejcountjsq]", (Sd - 1).ToString()).Replace("[menulist:1ejcountjsq]", Sd.ToString()) + "\n";
                                    if (LbListStr.IndexOf("[menulist:class]") >= 0)
                                    {
                                        LbListStr = LbListStr.Replace("[menulist:class]", ejLbChecked);
                                    }
                                    if (LbListStr.IndexOf("[menulist:singleclass]") >= 0)
                                    {
                                        LbListStr = LbListStr.Replace("[menulist:singleclass]", checkEjlbStr);
                                    }
                                }
                                else
                                {
                                    LbListStr += ejChecklb.Replace("[menulist:href]", MrEjUrl).Replace("[menulist:title]", Ejlb[Sl, 1]).Replace("[menulist:ejbh]", Ejlb[Sl, 0]).Replace("[menulist:demo]", Ejlb[Sl, 2]).Replace("[menulist:ejcountjsq]", (Sd - 1).ToString()).Replace("[menulist:1ejcountjsq]", Sd.ToString()) + "\n";
                                    if (LbListStr.IndexOf("[menulist:class]") >= 0)
                                    {
                                        LbListStr = LbListStr.Replace("[menulist:class]", ejLbClass);
                                    }
                                    if (LbListStr.IndexOf("[menulist:singleclass]") >= 0)
                                    {
                                        LbListStr = LbListStr.Replace("[menulist:singleclass]", classEjlbStr);
                                    }
                                }
                                ChecklbStr2 = "";
                                int SjNum2 = 0;
                                // One count and one select run for each level-2 row. Sjlb is
                                // refilled from index 0 each time, and the rows are rendered in
                                // the same loop that reads them.
                                Num3 = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + Ejlb[Sl, 0] + " and CallalorYn=1");
                                if (Num > 0 && Num3 > Num)
                                {
                                    Num3 = Num;
                                }
                                using (DataTable _DataTable2 = AldaRaData.GetDataTable("select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Sql, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + Ejlb[Sl, 0] + " and CallalorYn=1 and CallalorYydh='" + LanguageCode + "' order by CallalorPl asc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Top, 1) + ""))
                                {
                                    Sf = 1;
                                    foreach (DataRow dr2 in _DataTable2.Rows)
                                    {
                                        Sjlb[SjNum2, 0] = dr2[0].ToString();
                                        Sjlb[SjNum2, 1] = dr2[1].ToString();
                                        Sjlb[SjNum2, 2] = dr2[2].ToString();
                                        Sjlb[SjNum2, 3] = dr2[3].ToString();
                                        Sjlb[SjNum2, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                        Sjlb[SjNum2, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                        Sjlb[SjNum2, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                        Sjlb[SjNum2, 7] = dr["CallalorFbt"].ToString();
                                        Sjlb[SjNum2, 8] = dr["CallalorLmms"].ToString();
                                        MrSjUrl = DefaultFile + "?Dsj=" + Sjlb[SjNum2, 0];
                                        if (String.IsNullOrEmpty(Sjlb[SjNum2, 3]))
                                        {
                                            MrSjUrl = AldaRaGetSub.SetUrlValue(MrSjUrl, Gh);
                                        }
                                        else
                                        {
                                            MrSjUrl = Sjlb[SjNum2, 3];
                                        }
                                        // The level-3 row whose id equals dsj gets the checked
                                        // class names; the others get the plain ones.
                                        if (Sjlb[SjNum2, 0] == dsj)
                                        {
                                            ChecklbStr2 += sjChecklb.Replace("[menulist:href]", MrSjUrl).Replace("[menulist:title]", Sjlb[SjNum2, 1]).Replace("[menulist:sjbh]", Sjlb[SjNum2, 0]).Replace("[menulist:demo]", Sjlb[SjNum2, 2]).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()) + "\n";
                                            if (ChecklbStr2.IndexOf("[menulist:class]") > 0)
                                            {
                                                ChecklbStr2 = ChecklbStr2.Replace("[menulist:class]", sjLbChecked);
                                            }
                                            ChecklbStr2 = ChecklbStr2.Replace("[menulist:singleclass]", checkSjlbStr);
                                        }
                                        else
                                        {
                                            ChecklbStr2 += sjChecklb.Replace("[menulist:href]", MrSjUrl).Replace("[menulist:title]", Sjlb[SjNum2, 1]).Replace("[menulist:sjbh]", Sjlb[SjNum2, 0]).Replace("[menulist:demo]", Sjlb[SjNum2, 2]).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()) + "\n";
                                            if (ChecklbStr2.IndexOf("[menulist:class]") > 0)
                                            {
                                                ChecklbStr2 = ChecklbStr2.Replace("[menulist:class]", sjLbClass);
                                            }
                                            ChecklbStr2 = ChecklbStr2.Replace("[menulist:singleclass]", classSjlbStr);
                                        }
                                        SjNum2 += 1;
                                        Sf += 1;
                                    }
                                    _DataTable2.Dispose();
                                }
                                // Each level-2 row is followed directly by its level-3 rows; Sl
                                // and Sd then move on to the next level-2 row.
                                ChecklbStr = ChecklbStr + LbListStr + ChecklbStr2;
                                LbListStr = "";
                                ChecklbStr2 = "";
                                Sl += 1;
                                Sd += 1;
                            }
                            _DataTable.Dispose();
                        }
                    }
                    else if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + temp + "  " + tmp + "") > 0)
                    {
                        Sl = 0;
                        Num2 = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + temp + "  " + tmp + "");
                        if (Num > 0 && Num2 > Num)
                        {
                            Num2 = Num;
                        }
                        using (DataTable _DataTable = AldaRaData.GetDataTable("select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Sql, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + temp + "  " + tmp + " order by CallalorPl asc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Top, 1) + ""))
                        {
                            foreach (DataRow dr in _DataTable.Rows)
                            {
                                Ejlb[Sl, 0] = dr[0].ToString();
                                Ejlb[Sl, 1] = dr[1].ToString();
                                Ejlb[Sl, 2] = dr[2].ToString();
                                Ejlb[Sl, 3] = dr[3].ToString();
                                Ejlb[Sl, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                Ejlb[Sl, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                Ejlb[Sl, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                Ejlb[Sl, 7] = dr["CallalorFbt"].ToString();
                                Ejlb[Sl, 8] = dr["CallalorLmms"].ToString();
                                Sl += 1;
                            }
                            _DataTable.Dispose();
                        }
                        // Level-3 rows of the current dej are loaded only when the block has a
                        // {menusj} section; otherwise Num3 is 0 and none are rendered.
                        if (AldaRaFun.AldaRaGetNum(dej) > 0 && !String.IsNullOrEmpty(nowSjlbLabel))
                        {
                            Sl = 0;
                            Num3 = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + dej + " and CallalorYn=1 and CallalorYydh='" + LanguageCode + "'");
                            if (Num > 0 && Num3 > Num)
                            {
                                Num3 = Num;
                            }
                            using (DataTable _DataTable = AldaRaData.GetDataTable("select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Sql, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + dej + " and CallalorYn=1 and CallalorYydh='" + LanguageCode + "' order by CallalorPl asc" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Top, 1) + ""))
                            {
                                foreach (DataRow dr in _DataTable.Rows)
                                {
                                    // As in root mode, a failed copy ends the loop, keeping the
                                    // rows read so far.
                                    try
                                    {
                                        Sjlb[Sl, 0] = dr[0].ToString();
                                        Sjlb[Sl, 1] = dr[1].ToString();
                                        Sjlb[Sl, 2] = dr[2].ToString();
                                        Sjlb[Sl, 3] = dr[3].ToString();
                                        Sjlb[Sl, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                        Sjlb[Sl, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                        Sjlb[Sl, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                        Sjlb[Sl, 7] = dr["CallalorFbt"].ToString();
                                        Sjlb[Sl, 8] = dr["CallalorLmms"].ToString();
                                        Sl += 1;
                                    }
                                    catch
                                    {
                                        break;
                                    }
                                }
                                _DataTable.Dispose();
                            }
                        }
                        else
                        {
                            Num3 = 0;
                        }
                        // Sd counts the rendered level-2 rows from 1.
                        Sl = 0;
                        Sd = 1;
                        for (int ad = 0; ad < Num2; ad++)
                        {
                            MrEjUrl = DefaultFile + "?Dej=" + Ejlb[ad, 0];
                            if (String.IsNullOrEmpty(Ejlb[ad, 3]))
                            {
                                MrEjUrl = AldaRaGetSub.SetUrlValue(MrEjUrl, Gh);
                            }
                            else
                            {
                                MrEjUrl = Ejlb[ad, 3];
                            }
                            // Only the row whose id equals dej gets ejLbChecked and checkEjlbStr,
                            // and only it gets the level-3 rows after it. This chain also fills
                            // the subtitle, remark and image placeholders, which the allmenu chain
                            // leaves alone.
                            if (Ejlb[ad, 0] == dej)
                            {
                                ChecklbStr2 += ejChecklb.Replace("[menulist:href]", MrEjUrl).Replace("[menulist:subtitle]", Ejlb[ad, 7]).Replace("[menulist:subremark]", Ejlb[ad, 8]).Replace("[menulist:lmtone]", Ejlb[ad, 4]).Replace("[menulist:lmttwo]", Ejlb[ad, 5]).Replace("[menulist:lmtbnt]", Ejlb[ad, 6]).Replace("[menulist:title]", Ejlb[ad, 1]).Replace("[menulist:class]", ejLbChecked).Replace("[menulist:singleclass]", checkEjlbStr).Replace("[menulist:ejbh]", Ejlb[ad, 0]).Replace("[menulist:demo]", Ejlb[ad, 2]).Replace("[menulist:ejcountjsq]", (Sd - 1).ToString()).Replace("[menulist:1ejcountjsq]", Sd.ToString()) + "\n";
                                if (Num3 > 0 && !String.IsNullOrEmpty(nowSjlbLabel))
                                {
                                    Sf = 1;
                                    for (int ae = 0; ae < Num3; ae++)
                                    {
                                        MrSjUrl = DefaultFile + "?Dsj=" + Sjlb[ae, 0];
                                        // Any exception while rendering a level-3 row ends the
                                        // level-3 loop; the rows rendered so far stay in
                                        // ChecklbStr2.
                                        try
                                        {
                                            if (String.IsNullOrEmpty(Sjlb[ae, 3]))
                                            {
                                                MrSjUrl = AldaRaGetSub.SetUrlValue(MrSjUrl, Gh);
                                            }
                                            else
                                            {
                                                MrSjUrl = Sjlb[ae, 3];
                                            }
                                            if (Sjlb[ae, 0] == dsj)
                                            {
                                                ChecklbStr2 += sjChecklb.Replace("[menulist:href]", MrSjUrl).Replace("[menulist:subtitle]", Sjlb[ae, 7]).Replace("[menulist:subremark]", Sjlb[ae, 8]).Replace("[menulist:lmtone]", Sjlb[ae, 4]).Replace("[menulist:lmttwo]", Sjlb[ae, 5]).Replace("[menulist:lmtbnt]", Sjlb[ae, 6]).Replace("[menulist:title]", Sjlb[ae, 1]).Replace("[menulist:sjbh]", Sjlb[ae, 0]).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()) + "\n";
                                                if (ChecklbStr2.IndexOf("[menulist:class]") > 0)
                                                {
                                                    ChecklbStr2 = ChecklbStr2.Replace("[menulist:class]", sjLbChecked);
                                                }
                                                ChecklbStr2 = ChecklbStr2.Replace("[menulist:singleclass]", checkSjlbStr);
                                            }
                                            else
                                            {
                                                ChecklbStr2 += sjChecklb.Replace("[menulist:href]", MrSjUrl).Replace("[menulist:subtitle]", Sjlb[ae, 7]).Replace("[menulist:subremark]", Sjlb[ae, 8]).Replace("[menulist:lmtone]", Sjlb[ae, 4]).Replace("[menulist:lmttwo]", Sjlb[ae, 5]).Replace("[menulist:lmtbnt]", Sjlb[ae, 6]).Replace("[menulist:title]", Sjlb[ae, 1]).Replace("[menulist:sjbh]", Sjlb[ae, 0]).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()) + "\n";
                                                if (ChecklbStr2.IndexOf("[menulist:class]") > 0)
                                                {
                                                    ChecklbStr2 = ChecklbStr2.Replace("[menulist:class]", sjLbClass);
                                                }
                                                if (ChecklbStr2.IndexOf("[menulist:singleclass]") > 0)
                                                {
                                                    ChecklbStr2 = ChecklbStr2.Replace("[menulist:singleclass]", classSjlbStr);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            break;
                                        }
                                        Sf += 1;
                                    }
                                }
                            }
                            else
                            {
                                ChecklbStr2 += ejChecklb.Replace("[menulist:href]", MrEjUrl).Replace("[menulist:subtitle]", Ejlb[ad, 7]).Replace("[menulist:subremark]", Ejlb[ad, 8]).Replace("[menulist:lmtone]", Ejlb[ad, 4]).Replace("[menulist:lmttwo]", Ejlb[ad, 5]).Replace("[menulist:lmtbnt]", Ejlb[ad, 6]).Replace("[menulist:title]", Ejlb[ad, 1]).Replace("[menulist:ejbh]", Ejlb[ad, 0]).Replace("[menulist:demo]", Ejlb[ad, 2]).Replace("[menulist:ejcountjsq]", (Sd - 1).ToString()).Replace("[menulist:1ejcountjsq]", Sd.ToString()) + "\n";
                                if (ChecklbStr2.IndexOf("[menulist:class]") > 0)
                                {
                                    ChecklbStr2 = ChecklbStr2.Replace("[menulist:class]", ejLbClass);
                                }
                                ChecklbStr2 = ChecklbStr2.Replace("[menulist:singleclass]", classEjlbStr);
                            }
                            Sd += 1;
                        }
                        // Same placement rule as in root mode: the generated rows replace the
                        // highest section present.
                        if (YxyyStr.Contains(YjLbLr) && !String.IsNullOrEmpty(YjLbLr))
                        {
                            YxyyStr = YxyyStr.Replace(YjLbLr, ChecklbStr2);
                            if (!String.IsNullOrEmpty(nowEjlbLabel))
                            {
                                YxyyStr = YxyyStr.Replace(nowEjlbLabel, "");
                            }
                            if (!String.IsNullOrEmpty(nowSjlbLabel))
                            {
                                YxyyStr = YxyyStr.Replace(nowSjlbLabel, "");
                            }
                        }
                        else if (YxyyStr.Contains(nowEjlbLabel) && !String.IsNullOrEmpty(nowEjlbLabel))
                        {
                            YxyyStr = YxyyStr.Replace(nowEjlbLabel, ChecklbStr2);
                            if (!String.IsNullOrEmpty(nowSjlbLabel))
                            {
                                YxyyStr = YxyyStr.Replace(nowSjlbLabel, "");
                            }
                        }
                        else if (!String.IsNullOrEmpty(nowSjlbLabel))
                        {
                            YxyyStr = YxyyStr.Replace(nowSjlbLabel, ChecklbStr2);
                        }
                        // Three spaces are collapsed first and then two, so four spaces end as
                        // one. The first Replace turns four into two, and the second turns those
                        // into one.
                        YxyyStr = YxyyStr.Replace("   ", " ");
                        YxyyStr = YxyyStr.Replace("  ", " ");
                        ChecklbStr = YxyyStr;
                        ChecklbStr2 = "";
                    }
                    else if (!String.IsNullOrEmpty(nowSjlbLabel))
                    {
                        Smlb = "";
                        using (DataTable _DataTable = AldaRaData.GetDataTable("select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Sql, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + temp + " and CallalorYn=1  and CallalorYydh='" + LanguageCode + "'" + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(Num, 1, BeltedorDataType.Top, 1) + ""))
                        {
                            Sf = 1;
                            foreach (DataRow dr in _DataTable.Rows)
                            {
                                MrSjUrl = DefaultFile + "?Dsj=" + dr[0].ToString();
                                LmtOne = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtOne"].ToString();
                                LmtTwo = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtTwo"].ToString();
                                LmtBnt = Gh.GhCallalorBeltedor.CallalorSsMl + dr["CallalorLmtBnt"].ToString();
                                Fbt = dr["CallalorFbt"].ToString();
                                Lmms = dr["CallalorLmms"].ToString();
                                if (String.IsNullOrEmpty(dr[3].ToString()))
                                {
                                    MrSjUrl = AldaRaGetSub.SetUrlValue(MrSjUrl, Gh);
                                }
                                else
                                {
                                    MrSjUrl = dr[3].ToString();
                                }
                                if (dr[0].ToString() == dsj)
                                {
                                    Smlb += sjChecklb.Replace("[menulist:href]", MrSjUrl).Replace("[menulist:subtitle]", Fbt).Replace("[menulist:subremark]", Lmms).Replace("[menulist:lmtone]", LmtOne).Replace("[menulist:lmttwo]", LmtTwo).Replace("[menulist:lmtbnt]", LmtBnt).Replace("[menulist:title]", dr[1].ToString()).Replace("[menulist:class]", sjLbChecked).Replace("[menulist:singleclass]", checkSjlbStr).Replace("[menulist:sjbh]", dr[0].ToString()).Replace("[menulist:demo]", dr[2].ToString()).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()) + "\n";
                                }
                                else
                                {
                                    Smlb += sjChecklb.Replace("[menulist:href]", MrSjUrl).Replace("[menulist:subtitle]", Fbt).Replace("[menulist:subremark]", Lmms).Replace("[menulist:lmtone]", LmtOne).Replace("[menulist:lmttwo]", LmtTwo).Replace("[menulist:lmtbnt]", LmtBnt).Replace("[menulist:title]", dr[1].ToString()).Replace("[menulist:class]", sjLbClass).Replace("[menulist:singleclass]", classSjlbStr).Replace("[menulist:sjbh]", dr[0].ToString()).Replace("[menulist:demo]", dr[2].ToString()).Replace("[menulist:sjcountjsq]", (Sf - 1).ToString()).Replace("[menulist:1sjcountjsq]", Sf.ToString()) + "\n";
                                }
                                Sf += 1;
                            }
                            _DataTable.Dispose();
                        }
                        temp = "";
                        // Only the level-3 section in YxyyStr is replaced; any {menuyj} or
                        // {menuej} section in the block stays as written. With no rows, the whole
                        // block is removed.
                        if (!String.IsNullOrEmpty(Smlb))
                        {
                            YxyyStr = YxyyStr.Replace(nowSjlbLabel, Smlb);
                            ChecklbStr = YxyyStr;
                        }
                        else
                        {
                            ChecklbStr = "";
                        }
                        Smlb = "";
                    }
                    else
                    {
                        // There is no level-3 section and the id has no children, so the block is
                        // removed.
                        ChecklbStr = "";
                    }
                }
                else
                {
                    // temp was empty, so the block is removed.
                    ChecklbStr = "";
                }
                // Replaces every copy of the block text. TmpLr is already in GarleVexWord, so
                // finding the same text again ends the loop rather than repeating the work.
                CallalorLr = CallalorLr.Replace(TmpLr, ChecklbStr);
                ChecklbStr = "";
                // Search again from the start, because CallalorLr has changed.
                _Match = Regex.Match(CallalorLr, pattern);
                TmpLr = _Match.ToString();
                if (TmpLr.Length > (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length))
                {
                    TmpLr = TmpLr.Substring(0, (TmpLr.IndexOf(LnLabelStr) + LnLabelStr.Length));
                }
            }
            // Returns the text with each handled block replaced; text outside the blocks comes
            // back unchanged.
            return CallalorLr;
        }
    }
}
