/*
 * Turns menu-list template tags in the page text into navigation markup built from two category
 * tables, CallalorWzlm and CallalorWzLb, filtered by a device flag and the current language. The
 * method scans the text with a regex and cuts each match down to one tag. It renders database rows
 * through item templates taken from the tag body, then replaces every copy of that tag and scans
 * again from the start. The bare-tag pass must run before the attribute pass, because the second
 * pattern would also match bare tags and parse them differently. Locals such as the row arrays,
 * counters and class strings are shared across all tags, so each branch resets the values it
 * relies on.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FennoNor;
using AldaRaSub;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using System.Text.RegularExpressions;
using TalraRa.BeltedorEnum;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Expands every {garlevex:menulist}...{/garlevex:menulist} tag in the page text and
        /// returns the text with each tag replaced by menu markup. There are two passes. The first
        /// handles only the bare opening tag with no attributes. The second handles tags that carry
        /// attributes such as =dyj, num=, single or allmenu. Hegr supplies the category ids being
        /// viewed (Dyj, Dej, Dsj), and Gh supplies the language, the device directory and the
        /// prefix used for the lmt image paths.
        /// </summary>
        public string GarleVexMenuList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // All working strings are declared once and reused by both passes and by every tag.
            // Anything not reset explicitly, such as url, lmtOne or the class strings, keeps its
            // value from the previous tag or item until it is overwritten.
            string levelOneId, levelTwoId, levelThreeId, tagText, pattern, endTag, template, processed, defaultFile, targetId;
            string lmtOne, lmtTwo, lmtBnt, subTitle, remark;
            int rowIndex;
            string filter, languageCode;
            string yjStart, yjEnd, yjRaw, yjTemplate, yjClass, yjChecked, yjBlock, firstHtml;
            string ejStart, ejEnd, ejRaw, ejTemplate, ejClass, ejChecked, ejBlock, secondHtml;
            string sjStart, sjEnd, sjRaw, sjTemplate, sjClass, sjChecked, sjBlock, thirdHtml;
            string yjSingleClass, ejSingleClass, sjSingleClass, yjCheckedSingle, ejCheckedSingle, sjCheckedSingle;
            string singleFlag, temp, body;
            int startIndex, length, yjCount, ejCount, sjCount;
            // Each row array stores one fetched row per index, with nine columns. These are 0 id,
            // 1 CallalorMc, 2 CallalorSeoMs, 3 stored URL, 4 to 6 the prefixed lmt paths, 7
            // CallalorFbt and 8 CallalorLmms. The rendering loops read these columns by position.
            string[,] yjRows, ejRows, sjRows;
            string allMenuFlag;
            int yjNo, ejNo, sjNo;
            Match match;
            string header, result, url;
            int numLimit;

            // The three current ids are kept as strings because they are concatenated into SQL and
            // compared with id strings read from rows. A request with no level-one id gives "0"
            // here, not an empty string.
            levelOneId = Hegr.Dyj.ToString();
            levelTwoId = Hegr.Dej.ToString();
            levelThreeId = Hegr.Dsj.ToString();
            processed = "";
            // defaultFile is the base for generated links, which append a query such as ?Dej=12 or
            // ?DSj=40 when a row has no stored URL.
            defaultFile = BeltedorGetFun.GetDefaultFile();
            lmtOne = "";
            lmtTwo = "";
            lmtBnt = "";
            subTitle = "";
            remark = "";
            rowIndex = 0;
            // Prefixing "" makes a null language code an empty string instead of throwing.
            // Doubling single quotes keeps the value inside the quoted SQL literal; for example a
            // code containing one apostrophe gets two in the query text.
            languageCode = ("" + Gh.BeltedorNowLanguageCode).Replace("'", "''");
            filter = "";
            // The visibility column depends on the device directory. When the request's directory
            // equals AllVar.SysGetSjDir, rows need CallalorSj='y'; otherwise they need
            // CallalorYn='y'. The leading " And" lets the filter be appended straight after a
            // Where condition.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir) {
                filter = " And CallalorSj='y'";
            }
            else {
                filter = " And CallalorYn='y'";
            }
            // With language code en on the default device, filter ends up as " And CallalorYn='y'
            // and CallalorYydh='en'". Only CallalorWzlm queries use this filter; the CallalorWzLb
            // queries write their own CallalorYn=1 and language conditions.
            filter = filter + " and CallalorYydh='" + languageCode + "'";
            // These markers delimit the level-one, level-two and level-three item templates inside
            // an attribute tag's body, and are used only by the second pass.
            yjStart = "{menuyj}";
            yjEnd = "{/menuyj}";
            yjRaw = "";
            yjTemplate = "";
            yjClass = "";
            yjChecked = "";
            yjBlock = "";
            firstHtml = "";
            ejStart = "{menuej}";
            ejEnd = "{/menuej}";
            ejRaw = "";
            ejTemplate = "";
            ejClass = "";
            ejChecked = "";
            ejBlock = "";
            secondHtml = "";
            sjStart = "{menusj}";
            sjEnd = "{/menusj}";
            sjRaw = "";
            sjTemplate = "";
            sjClass = "";
            sjChecked = "";
            sjBlock = "";
            thirdHtml = "";
            yjSingleClass = "";
            ejSingleClass = "";
            sjSingleClass = "";
            yjCheckedSingle = "";
            ejCheckedSingle = "";
            sjCheckedSingle = "";
            singleFlag = "";
            temp = "";
            body = "";
            startIndex = 0;
            length = 0;
            yjCount = 0;
            ejCount = 0;
            sjCount = 0;
            // The three arrays hold at most 100 rows of nine columns and are shared by all tags.
            // Rows left from an earlier tag remain past the current count, but the rendering loops
            // only read indexes below the counts set for the current tag.
            yjRows = new string[100, 9];
            ejRows = new string[100, 9];
            sjRows = new string[100, 9];
            allMenuFlag = string.Empty;
            // Item counters are 1-based and feed both the 0-based and the 1-based counter
            // placeholders.
            yjNo = 1;
            ejNo = 1;
            sjNo = 1;
            url = "";
            result = "";
            // The end tag is the same for bare and attribute tags. Both passes depend on it to cut
            // a greedy match back to a single tag.
            endTag = "{/garlevex:menulist}";
            // "[\D|\d]+" matches any character, including newlines, and it is greedy. The match
            // therefore runs from the first opening tag to the last end tag on the page. The
            // substring step below trims it back to the first end tag.
            pattern = "{garlevex:menulist}[\\D|\\d]+" + endTag;
            match = Regex.Match(CallalorLr, pattern);//檢查是否有garlevex:menulist
            // When nothing matches, tagText is empty and IndexOf returns -1. The length test then
            // compares 0 with 19, so no cut happens and the loop below never starts.
            tagText = match.ToString();
            // Trimming only happens when the match extends past the first end tag. For example,
            // with two tags on the page, the match covers both, and the cut keeps text up to and
            // including the first {/garlevex:menulist}.
            if (tagText.Length > (tagText.IndexOf(endTag) + endTag.Length))
            {
                // For example, with tags A and B on the page, the match runs from A's opening to
                // B's end tag. The cut keeps text up to A's end tag, which is exactly tag A.
                tagText = tagText.Substring(0, tagText.IndexOf(endTag) + endTag.Length);
            }

            // The loop stops once the matched tag text already appears in processed, so the same
            // tag is never expanded twice. This pass never adds to processed, though. It ends only
            // when no bare tag is left, because each pass through the loop replaces the tag it
            // matched.
            while (match.Success && processed.IndexOf(tagText) == -1)
            {
                // Newlines are removed so that each generated item stays on a single line. The
                // item template is the whole tag body minus the wrapper tags.
                template = tagText.Replace(endTag, "").Replace("{garlevex:menulist}", "").Replace("\n", "");
                // classMatches is reused for both the class and the checked directive of the
                // current bare tag.
                MatchCollection classMatches;
                // The {ejclass:...} and {ejchecked:...} directives are removed from the template,
                // so they never appear in the output. Their values are kept for the class
                // attribute.
                if (template.IndexOf("{ejclass:") > -1)
                {
                    // The capture needs at least two characters, starting and ending with a word
                    // character. Because .* is greedy it can run past the closing brace into a
                    // following directive, which the Split below trims off.
                    classMatches = Regex.Matches(template, "\\{ejclass:(\\w+.*\\w+)\\}");
                    if (classMatches.Count > 0)
                    {
                        temp = classMatches[0].Groups[1].Value;
                        // Worked example: for "{ejclass:on}{ejchecked:cur}" the group is
                        // "on}{ejchecked:cur". Split('}')[0] gives "on", and removing "=" and
                        // trimming leaves "on".
                        ejClass = temp.Split('}')[0].Replace("=", "").Trim();
                        // Removal rebuilds the directive from the cleaned value, so the exact text
                        // {ejclass:on} is taken out of the template while other text stays.
                        template = template.Replace("{ejclass:" + ejClass + "}", "");
                    }
                }
                else
                {
                    // Without the directive the normal class is empty, and non-current items
                    // render class="".
                    ejClass = "";
                }
                // ejChecked is read from each bare tag. When the directive is missing, the value
                // resets to empty.
                if (template.IndexOf("{ejchecked:") > -1)
                {
                    // The checked directive is read the same way as the class directive. For
                    // "{ejchecked:cur}" the value is "cur", which is given to the item whose id
                    // equals Dej.
                    classMatches = Regex.Matches(template, "\\{ejchecked:(\\w+.*\\w+)\\}");
                    if (classMatches.Count > 0)
                    {
                        temp = classMatches[0].Groups[1].Value;
                        // Split, "=" removal and Trim mirror the class step, so "{ejchecked:cur}"
                        // yields "cur".
                        ejChecked = temp.Split('}')[0].Replace("=", "").Trim();
                        template = template.Replace("{ejchecked:" + ejChecked + "}", "");
                    }
                }
                else
                {
                    // Clearing here stops a checked value from an earlier bare tag being applied
                    // to this one.
                    ejChecked = "";
                }
                // The first mode lists the second-level siblings under level one. It applies when
                // the page is at level one only, or when the current level-two category has no
                // children in CallalorWzLb. The second mode applies when a level-two category is
                // selected and that category has children; it then lists those children.
                if ((AldaRaFun.AldaRaGetNum(levelOneId) > 0 && AldaRaFun.AldaRaGetNum(levelTwoId) == 0) || (AldaRaFun.AldaRaGetNum(levelTwoId) > 0 && AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDlb=" + levelTwoId) == 0))
                {
                    //一級分類不為0，二級分類為0
                    using (DataTable menuTable = AldaRaData.GetDataTable("select CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + levelOneId + "  " + filter + " order by CallalorPl asc"))
                    {
                        // Numbering restarts at 1 for each bare tag, so two bare tags on a page
                        // each count their items from 1.
                        ejNo = 1;
                        // An empty result set falls to the else branch, and the tag is replaced by
                        // an empty string.
                        if (menuTable.Rows.Count > 0)
                        {
                            foreach (DataRow row in menuTable.Rows)
                            {
                                // singleClass holds the bare class name for
                                // [menulist:singleclass]; classAttribute holds the full
                                // class="..." text for [menulist:class].
                                string singleClass = "";
                                string classAttribute = "";
                                // The row id is parsed to a number and compared with the integer
                                // Dej, so this comparison is numeric, unlike the string
                                // comparisons used in the second pass.
                                int menuId = AldaRaFun.AldaRaGetNum(row["CallalorId"]);
                                // The item matching the current Dej gets the checked class, and
                                // every other item gets the normal class. When the directive is
                                // absent, the attribute is rendered as class="" rather than being
                                // left out.
                                if (Hegr.Dej == menuId)
                                {
                                    singleClass = ejChecked;
                                    classAttribute = "class=\"" + ejChecked + "\"";
                                }
                                else
                                {
                                    singleClass = ejClass;
                                    classAttribute = "class=\"" + ejClass + "\"";
                                }
                                // Trim makes a stored URL made only of spaces count as blank, so
                                // it falls back to the generated link.
                                url = row["CallalorUrl"].ToString().Trim();
                                // The lmt fields are image paths. They are prefixed with the
                                // site's upload directory, so a stored "a.jpg" becomes
                                // CallalorSsMl + "a.jpg". When the column is empty, the result is
                                // the bare prefix.
                                lmtOne = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                lmtTwo = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                lmtBnt = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                // Subtitle and remark feed [menulist:subtitle] and
                                // [menulist:subremark] and are empty when the columns are empty.
                                subTitle = row["CallalorFbt"].ToString();
                                remark = row["CallalorLmms"].ToString();
                                // A stored URL overrides the generated one. Only when it is blank
                                // does the code build a default-file link with ?Dej=id.
                                if (string.IsNullOrEmpty(url))
                                {
                                    // row[0] is CallalorId, the first column in the select list.
                                    // For id 12 the link is defaultFile + "?Dej=12", passed
                                    // through SetUrlValue together with Gh.
                                    url = AldaRaGetSub.SetUrlValue(defaultFile + "?Dej=" + row[0].ToString(), Gh, "");
                                }
                                // Counters are exposed in two forms: [menulist:ejcountjsq] is
                                // 0-based and [menulist:1ejcountjsq] is 1-based. For the third row
                                // these are 2 and 3.
                                result += template.Replace("[menulist:subremark]", remark).Replace("[menulist:ejcountjsq]", (ejNo - 1).ToString()).Replace("[menulist:1ejcountjsq]", ejNo.ToString()).Replace("[menulist:subtitle]", subTitle).Replace("[menulist:href]", url).Replace("[menulist:lmtone]", lmtOne).Replace("[menulist:lmttwo]", lmtTwo).Replace("[menulist:lmtbnt]", lmtBnt).Replace("[menulist:title]", row[1].ToString()).Replace("[menulist:ejbh]", row[0].ToString()).Replace("[menulist:demo]", row[2].ToString()).Replace("[menulist:class]", classAttribute).Replace("[menulist:singleclass]", singleClass);
                                // The counter advances once per rendered row, so the placeholders
                                // reflect the position in the ordered list, not the id.
                                ejNo = ejNo + 1;
                            }
                        }
                        else
                        {
                            // With no rows, the tag is replaced by nothing. Rows already appended
                            // to result by this tag cannot exist here, because result starts empty
                            // for each tag.
                            result = "";
                        }
                    }
                }
                else if (AldaRaFun.AldaRaGetNum(levelTwoId) > 0)
                {
                    //一二级都大于0 只显示二级的下级分类
                    using (DataTable subTable = AldaRaData.GetDataTable("select CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDlb=" + levelTwoId + " and CallalorYn=1 and CallalorYydh='" + languageCode + "' order by CallalorPl asc"))
                    {
                        // Rows come from CallalorWzLb, with children of the current level-two id
                        // ordered by CallalorPl. A level-two id with no rows gives an empty
                        // replacement.
                        if (subTable.Rows.Count > 0)
                        {
                            // sjNo restarts at 1 for each tag that reaches this branch.
                            sjNo = 1;
                            foreach (DataRow row in subTable.Rows)
                            {
                                // Same stored-URL-first rule as the first mode, with the URL
                                // trimmed before the blank check.
                                url = row["CallalorUrl"].ToString().Trim();
                                lmtOne = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                lmtTwo = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                lmtBnt = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                subTitle = row["CallalorFbt"].ToString();
                                remark = row["CallalorLmms"].ToString();
                                if (string.IsNullOrEmpty(url))
                                {
                                    // The generated link uses the lowercase parameter ?dsj= with
                                    // the child id, for example ?dsj=40.
                                    url = AldaRaGetSub.SetUrlValue(defaultFile + "?dsj=" + row[0].ToString(), Gh, "");
                                }
                                // This mode fills the sj counters and [menulist:sjbh] and applies
                                // no class value, so [menulist:class] and [menulist:singleclass]
                                // are not filled here.
                                result += template.Replace("[menulist:subremark]", remark).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()).Replace("[menulist:subtitle]", subTitle).Replace("[menulist:href]", url).Replace("[menulist:lmtone]", lmtOne).Replace("[menulist:lmttwo]", lmtTwo).Replace("[menulist:lmtbnt]", lmtBnt).Replace("[menulist:title]", row[1].ToString()).Replace("[menulist:sjbh]", row[0].ToString()).Replace("[menulist:demo]", row[2].ToString());
                                // Incrementing after each row gives the third child the counters 2
                                // and 3.
                                sjNo = sjNo + 1;
                            }
                        }
                        else
                        {
                            // No children means the whole bare tag disappears from the page.
                            result = "";
                        }
                    }
                }
                else
                {
                    // When neither Dyj nor Dej is positive, the bare tag renders to nothing.
                    result = "";
                }
                // Every occurrence of this exact tag text is replaced at once. Result is then
                // cleared so the next tag starts empty.
                CallalorLr = CallalorLr.Replace(tagText, result);
                // Clearing result here matters because the next tag's rows are appended with +=.
                result = "";
                // The search restarts from the start of the changed text. Replaced tags are gone,
                // so the next match is the next remaining bare tag.
                match = Regex.Match(CallalorLr, pattern);//檢查是否有garlevex:menulist
                tagText = match.ToString();
                // The same trim as before the loop, so each iteration handles exactly one tag.
                if (tagText.Length > (tagText.IndexOf(endTag) + endTag.Length))
                {
                    tagText = tagText.Substring(0, tagText.IndexOf(endTag) + endTag.Length);
                }
            }

            // result starts empty for the attribute pass; processed still holds nothing from the
            // first pass.
            result = "";
            // The end tag is set again to the same value, so the cut logic below uses the shared
            // closing marker.
            endTag = "{/garlevex:menulist}";
            // This pattern has no closing brace after "menulist", so it also matches tags with
            // attributes, such as "{garlevex:menulist=dyj num=5 }". Bare tags have already been
            // consumed by the first pass.
            pattern = "{garlevex:menulist[\\D|\\d]+" + endTag;
            // Only tags the first pass left behind can match, which in practice means opening tags
            // that carry attributes.
            match = Regex.Match(CallalorLr, pattern);//檢查是否有garlevex:menulist
            tagText = match.ToString();
            // Counters are set to 1 here and reset again inside each branch before use.
            yjNo = 1;
            ejNo = 1;
            sjNo = 1;
            // A limit of 0 means no row limit in the counts and the paging helper.
            numLimit = 0;
            // Same cut as in the first pass. For two attribute tags, the greedy match is trimmed
            // to the first one.
            if (tagText.Length > (tagText.IndexOf(endTag) + endTag.Length))
            {
                tagText = tagText.Substring(0, tagText.IndexOf(endTag) + endTag.Length);
            }
            // Unlike the first pass, every tag expanded here is appended to processed. If a
            // replacement leaves identical tag text in the page, the check on processed ends the
            // loop instead of expanding that text again.
            while (match.Success && processed.IndexOf(tagText) == -1)
            {
                // All per-tag template state is reset, so directives from one tag do not carry
                // into the next.
                numLimit = 0;
                // allMenuFlag, like singleFlag, must be cleared so one tag's "allmenu" does not
                // switch the next tag into that branch.
                allMenuFlag = "";
                yjRaw = "";
                yjTemplate = "";
                yjClass = "";
                yjChecked = "";
                yjBlock = "";
                firstHtml = "";
                ejRaw = "";
                ejTemplate = "";
                ejClass = "";
                ejChecked = "";
                ejBlock = "";
                secondHtml = "";
                sjRaw = "";
                sjTemplate = "";
                sjClass = "";
                sjChecked = "";
                sjBlock = "";
                thirdHtml = "";
                yjSingleClass = "";
                ejSingleClass = "";
                sjSingleClass = "";
                yjCheckedSingle = "";
                ejCheckedSingle = "";
                sjCheckedSingle = "";
                singleFlag = "";
                temp = "";
                body = "";
                // The text was already cut to its first end tag, so this repeated cut leaves it
                // unchanged and only keeps the rule that tagText ends at the first end tag.
                tagText = tagText.Substring(0, tagText.IndexOf(endTag) + endTag.Length);
                // processed grows with each expanded tag's text. The Replace below removes every
                // identical copy at once, so a later match of the same text can only come from a
                // replacement.
                processed += tagText;
                // The target id is the id= attribute, or else the first "=word}" in the tag, so
                // without id= the tag is expected to end
                // its attribute list with something like =dyj}, =dej} or =5}. If there is no such
                // match, targetId is empty and the tag is replaced by an empty string in the final
                // else.
                template = Regex.Match(tagText, "(?<=^{garlevex:menulist[^}]*\\bid)=(\\w+)(?=[\\s}])").ToString();
                if (template.Length == 0)
                    template = Regex.Match(tagText, "=(\\w+)}").ToString();
                // Stripping "=" and "}" turns "=dyj}" into "dyj" and "=5" into "5".
                targetId = template.Replace("=", "").Replace("}", "");
                // "dyj" and "dej" stand for the current level-one and level-two ids. Any other
                // word is parsed as a number, and a non-numeric word becomes 0, which selects the
                // top-level menu branch.
                if (targetId == "dyj")
                {
                    // "dyj" becomes the current level-one id, so "{garlevex:menulist=dyj}" lists
                    // children of whatever level-one category is being viewed.
                    targetId = levelOneId;
                }
                if (targetId == "dej")
                {
                    // "dej" becomes the current level-two id; with no level two selected this is
                    // "0".
                    targetId = levelTwoId;
                }

                // An empty target means neither pattern matched, and the final else replaces the
                // tag with an empty string.
                if (targetId.Length > 0)
                {
                    // Normalising to a number turns "007" into "7" and a non-numeric word into
                    // "0", so targetId can be concatenated into SQL and passed to Convert.ToInt32
                    // below.
                    targetId = AldaRaFun.AldaRaGetNum(targetId).ToString();
                    // "." does not cross newlines and ".*" is greedy, so the header runs to the
                    // last "}" on the opening line. If block markers sit on that same line, they
                    // become part of the header and are stripped from body.
                    header = Regex.Match(tagText, "{garlevex:menulist(.*)}").ToString();
                    // num= must be followed by a space, so "num=5 }" gives 5. A num placed last
                    // without a trailing space yields 0, which means no limit.
                    numLimit = AldaRaFun.AldaRaGetNum(Regex.Match(header, "num=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("num=", ""));
                    // body is the tag's inner text, the blocks plus any surrounding markup. The
                    // generated lists are later spliced into it in place of the blocks.
                    body = tagText.Replace(header, "").Replace(endTag, "");
                    // These flags are substring checks on the whole opening tag. Any attribute
                    // text that contains "single" or "allmenu" sets them.
                    if (header.IndexOf("single") > -1)
                    {
                        // With "single", the target-0 branch renders only the top level.
                        singleFlag = "ok";
                    }
                    if (header.IndexOf("allmenu") > -1)
                    {
                        // With "allmenu", a non-zero target lists each child of the target
                        // followed by all of that child's own children.
                        allMenuFlag = "ok";
                    }

                    // Each {menuyj}, {menuej} and {menusj} block is cut from its start tag through
                    // its end tag. The whole block (for example yjBlock) is later replaced in body
                    // by the generated markup. The inner text, with its directives removed,
                    // becomes the per-item template.
                    startIndex = tagText.IndexOf(yjStart);
                    // A missing {menuyj} leaves yjBlock empty, which makes the block-replacement
                    // steps later skip this level.
                    if (startIndex >= 0)
                    {
                        // Example: with "{menuyj}" at index 10 and an item template of 10
                        // characters, the end marker starts at 28. The length is then 28 + 9 - 10
                        // = 27, covering both markers and the template.
                        length = (tagText.IndexOf(yjEnd) + yjEnd.Length) - startIndex;
                        yjBlock = tagText.Substring(startIndex, length);
                        // The raw template keeps directives and newlines. The next steps pull the
                        // directives out and strip newlines.
                        yjRaw = tagText.Substring(startIndex, length).Replace(yjStart, "").Replace(yjEnd, "");
                        if (yjRaw.IndexOf("{yjclass:") > -1)
                        {
                            // The greedy pattern runs to the last "}" on the directive's line, so
                            // "{yjclass:on}{yjchecked:cur}" is captured whole.
                            temp = Regex.Match(yjRaw, "{yjclass:(.*)+}").ToString();
                            // Removing the whole captured text also removes a checked directive on
                            // the same line. Stripping newlines keeps each rendered item on one
                            // line.
                            yjTemplate = yjRaw.Replace(Regex.Match(yjRaw, "{yjclass:(.*)+}").ToString(), "").Replace("\n", "");
                            // The class value is read from after "{yjclass:" up to the first "}".
                            // For "{yjclass:on}", it takes 5 characters from offset 9, giving
                            // "on". When a checked directive follows on the same line, the greedy
                            // match also captures it, and the next step reads its value the same
                            // way.
                            yjClass = temp.Substring("yjclass:".Length + 1, temp.IndexOf("}") - "yjclass:".Length - 1);
                            // After the class directive is removed, temp is either empty or starts
                            // with the checked directive, for example "{yjchecked:cur}".
                            temp = temp.Replace("{yjclass:" + yjClass + "}", "");
                            if (temp.StartsWith("{yjchecked:"))
                            {
                                // For "{yjchecked:cur}" the start is 10 + 1 = 11 and the closing
                                // brace is at 14, so the length is 14 - 10 - 1 = 3, giving "cur".
                                yjChecked = temp.Substring("yjchecked:".Length + 1, temp.IndexOf("}") - "yjchecked:".Length - 1);
                            }
                        }
                        else
                        {
                            // Without a class directive the raw text is used as is, so newlines
                            // inside the block are kept in this case.
                            yjTemplate = yjRaw;
                        }
                        // This covers a checked directive with no class directive before it on its
                        // line. Removing every "}" from the match leaves only the value, so
                        // "{yjchecked:cur}" gives "cur".
                        if (yjRaw.IndexOf("{yjchecked:") > -1 && yjChecked == "")
                        {
                            yjChecked = Regex.Match(yjRaw, "{yjchecked:(.*)+}").ToString().Replace("{yjchecked:", "").Replace("}", "");
                            // The matched checked directive is also cut out of the level-one item
                            // template so it does not render.
                            yjTemplate = yjTemplate.Replace(Regex.Match(yjRaw, "{yjchecked:(.*)+}").ToString(), "");
                        }
                        // An empty or blank class produces no attribute at all. Otherwise the bare
                        // name is kept for [menulist:singleclass], and a full class="..." string
                        // is built for [menulist:class].
                        if (yjClass.Trim().Length.ToString() == "0")
                        {
                            // A blank class yields no attribute text, so [menulist:class] renders
                            // as an empty string for level-one items.
                            yjClass = "";
                            yjSingleClass = "";
                        }
                        else
                        {
                            // Example: "on" keeps "on" for [menulist:singleclass] and becomes
                            // class="on" for [menulist:class].
                            yjSingleClass = yjClass;
                            yjClass = "class=\"" + yjClass + "\"";
                        }
                        if (yjChecked.Trim().Length.ToString() == "0")
                        {
                            // A blank checked value means the current level-one item renders with
                            // no class at all.
                            yjChecked = "";
                            yjCheckedSingle = "";
                        }
                        else
                        {
                            // Example: "cur" gives yjCheckedSingle "cur" and yjChecked
                            // class="cur", used only for the item whose id equals the current
                            // level-one id.
                            yjCheckedSingle = yjChecked;
                            yjChecked = "class=\"" + yjChecked + "\"";
                        }
                    }
                    else
                    {
                        // With no level-one block, all level-one class values are empty, and
                        // yjBlock stays empty from the reset.
                        yjClass = "";
                        yjChecked = "";
                        yjSingleClass = "";
                        yjCheckedSingle = "";
                    }
                    // The level-two block is parsed like the level-one block, using the {menuej}
                    // markers and the ejclass and ejchecked directives.
                    startIndex = tagText.IndexOf(ejStart);
                    if (startIndex >= 0)
                    {
                        // The length runs from {menuej} through the first {/menuej} in the tag,
                        // both markers included.
                        length = (tagText.IndexOf(ejEnd) + ejEnd.Length) - startIndex;
                        ejBlock = tagText.Substring(startIndex, length);
                        ejRaw = tagText.Substring(startIndex, length).Replace(ejStart, "").Replace(ejEnd, "");
                        if (ejRaw.IndexOf("{ejclass:") > -1)
                        {
                            temp = Regex.Match(ejRaw, "{ejclass:(.*)+}").ToString();
                            ejTemplate = ejRaw.Replace(Regex.Match(ejRaw, "{ejclass:(.*)+}").ToString(), "").Replace("\n", "");
                            // For "{ejclass:on}" the value starts at offset 9 and runs to the
                            // first "}", giving "on".
                            ejClass = temp.Substring("ejclass:".Length + 1, temp.IndexOf("}") - "ejclass:".Length - 1);
                            temp = temp.Replace("{ejclass:" + ejClass + "}", "");
                            if (temp.StartsWith("{ejchecked:"))
                            {
                                // The checked value on the same line is read with the same offset
                                // arithmetic, "{ejchecked:cur}" giving "cur".
                                ejChecked = temp.Substring("ejchecked:".Length + 1, temp.IndexOf("}") - "ejchecked:".Length - 1);
                            }
                        }
                        else
                        {
                            // Without an ejclass directive, the level-two template is the raw
                            // block content with its newlines.
                            ejTemplate = ejRaw;
                        }
                        if (ejRaw.IndexOf("{ejchecked:") > -1 && ejChecked == "")
                        {
                            // This fallback reads a checked directive that sits on its own line;
                            // every "}" in the match is dropped to leave the value.
                            ejChecked = Regex.Match(ejRaw, "{ejchecked:(.*)+}").ToString().Replace("{ejchecked:", "").Replace("}", "");
                        }
                        if (ejClass.Trim().Length.ToString() == "0")
                        {
                            // A blank level-two class renders as an empty attribute.
                            ejClass = "";
                            ejSingleClass = "";
                        }
                        else
                        {
                            // Example: "on" gives ejSingleClass "on" and ejClass class="on".
                            ejSingleClass = ejClass;
                            ejClass = "class=\"" + ejClass + "\"";
                        }
                        if (ejChecked.Trim().Length.ToString() == "0")
                        {
                            ejChecked = "";
                            ejCheckedSingle = "";
                        }
                        else
                        {
                            // The checked value is wrapped the same way, so "cur" becomes
                            // class="cur" for the current level-two item.
                            ejCheckedSingle = ejChecked;
                            ejChecked = "class=\"" + ejChecked + "\"";
                        }
                    }
                    else
                    {
                        // No level-two block clears every level-two class value, and ejBlock stays
                        // empty.
                        ejClass = "";
                        ejChecked = "";
                        ejSingleClass = "";
                        ejCheckedSingle = "";
                    }
                    // The level-three block follows the same rules with the {menusj} markers and
                    // the sjclass and sjchecked directives.
                    startIndex = tagText.IndexOf(sjStart);
                    if (startIndex >= 0)
                    {
                        length = (tagText.IndexOf(sjEnd) + sjEnd.Length) - startIndex;
                        sjBlock = tagText.Substring(startIndex, length);
                        // sjRaw is taken from sjBlock, which holds the same text the other levels
                        // take directly from tagText.
                        sjRaw = sjBlock.Replace(sjStart, "").Replace(sjEnd, "");
                        if (sjRaw.IndexOf("{sjclass:") > -1)
                        {
                            temp = Regex.Match(sjRaw, "{sjclass:(.*)+}").ToString();
                            sjTemplate = sjRaw.Replace(Regex.Match(sjRaw, "{sjclass:(.*)+}").ToString(), "").Replace("\n", "");
                            // For "{sjclass:on}" the value runs from offset 9 to the first "}",
                            // giving "on".
                            sjClass = temp.Substring("sjclass:".Length + 1, temp.IndexOf("}") - "sjclass:".Length - 1);
                            temp = temp.Replace("{sjclass:" + sjClass + "}", "");
                            if (temp.StartsWith("{sjchecked:"))
                            {
                                sjChecked = temp.Substring("sjchecked:".Length + 1, temp.IndexOf("}") - "sjchecked:".Length - 1);
                            }
                        }
                        else
                        {
                            // With no sjclass directive, the raw level-three template is used with
                            // its newlines.
                            sjTemplate = sjRaw;
                        }
                        if (sjRaw.IndexOf("{sjchecked:") > -1 && sjChecked == "")
                        {
                            // Fallback read of a standalone sjchecked directive, braces removed.
                            sjChecked = Regex.Match(sjRaw, "{sjchecked:(.*)+}").ToString().Replace("{sjchecked:", "").Replace("}", "");
                        }
                        if (sjClass.Trim().Length.ToString() == "0")
                        {
                            sjClass = "";
                            sjSingleClass = "";
                        }
                        else
                        {
                            // Example: "on" gives sjSingleClass "on" and sjClass class="on".
                            sjSingleClass = sjClass;
                            sjClass = "class=\"" + sjClass + "\"";
                        }
                        if (sjChecked.Trim().Length.ToString() == "0")
                        {
                            sjChecked = "";
                            sjCheckedSingle = "";
                        }
                        else
                        {
                            // "cur" becomes sjCheckedSingle "cur" and sjChecked class="cur" for
                            // the item matching the current level-three id.
                            sjCheckedSingle = sjChecked;
                            sjChecked = "class=\"" + sjChecked + "\"";
                        }
                    }
                    else
                    {
                        // No level-three block clears its class values, and sjBlock stays empty.
                        sjClass = "";
                        sjChecked = "";
                        sjSingleClass = "";
                        sjCheckedSingle = "";
                    }
                    // Target 0 renders the full tree for the current path. It lists all top-level
                    // items and expands the level-two items only under the current level-one item,
                    // and level-three items only under the current level-two item. Levels are
                    // nested by string comparison of their ids.
                    if (Convert.ToInt32(targetId) == 0)
                    {
                        //當一級分類ID為0時
                        result = "";
                        // Target 0 lists the top-level categories, the rows of CallalorWzlm whose
                        // CallalorLb is 0, under the device and language filter.
                        yjCount = AldaRaData.CountCmd("select Count(CallalorMc) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0  " + filter);
                        // The count is capped at num because the query also limits rows to num.
                        // That keeps the rendering loops within the rows that were actually
                        // loaded. The row arrays hold 100 entries, so more rows than that cannot
                        // be stored.
                        if (numLimit > 0 && yjCount > numLimit)
                        {
                            yjCount = numLimit;
                        }
                        // The paging helper is called twice, once for the select prefix and once
                        // for the clause after ORDER BY. This lets it add a row limit either as
                        // TOP or as a trailing clause, depending on the database type.
                        using (DataTable yjTable = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.Normal, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0  " + filter + " order by CallalorPl asc" + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.MenuList, 1)))
                        {
                            // rowIndex restarts so the top-level rows fill yjRows from index 0.
                            rowIndex = 0;
                            foreach (DataRow row in yjTable.Rows)
                            {
                                // An exception while storing a row, such as an index past 99, ends
                                // loading. The rows stored so far are kept.
                                try
                                {
                                    yjRows[rowIndex, 0] = row[0].ToString();
                                    yjRows[rowIndex, 1] = row[1].ToString();
                                    yjRows[rowIndex, 2] = row[2].ToString();
                                    yjRows[rowIndex, 3] = row[3].ToString();
                                    yjRows[rowIndex, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                    yjRows[rowIndex, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                    yjRows[rowIndex, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                    yjRows[rowIndex, 7] = row["CallalorFbt"].ToString();
                                    yjRows[rowIndex, 8] = row["CallalorLmms"].ToString();
                                    rowIndex++;
                                }
                                catch
                                {
                                    break;
                                }
                            }
                            // The table is cleared and disposed inside the using block, and the
                            // using statement disposes it again on exit.
                            yjTable.Clear();
                            yjTable.Dispose();
                        }
                        // With "single", only the top level is rendered and the child queries are
                        // skipped. Because ejCount then stays 0, no children are nested either.
                        if (singleFlag == "")
                        {
                            // Level-two rows fill ejRows from index 0.
                            rowIndex = 0;
                            // Level-two candidates are the CallalorWzlm rows under the current
                            // level-one id. When that id is "0", they are the top-level rows
                            // again.
                            ejCount = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + levelOneId + "  " + filter);
                            if (numLimit > 0 && ejCount > numLimit)
                            {
                                ejCount = numLimit;
                            }
                            using (DataTable ejTable = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.Normal, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + levelOneId + "  " + filter + " order by CallalorPl asc" + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.MenuList, 1)))
                            {
                                foreach (DataRow row in ejTable.Rows)
                                {
                                    // There is no try here, so more than 100 level-two rows would
                                    // throw out of the method.
                                    ejRows[rowIndex, 0] = row[0].ToString();
                                    ejRows[rowIndex, 1] = row[1].ToString();
                                    ejRows[rowIndex, 2] = row[2].ToString();
                                    ejRows[rowIndex, 3] = row[3].ToString();
                                    ejRows[rowIndex, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                    ejRows[rowIndex, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                    ejRows[rowIndex, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                    ejRows[rowIndex, 7] = row["CallalorFbt"].ToString();
                                    ejRows[rowIndex, 8] = row["CallalorLmms"].ToString();
                                    rowIndex++;
                                }
                                ejTable.Dispose();
                            }
                            // Level-three rows are only loaded when a level-two category is
                            // selected, because they are nested under the current level-two item
                            // only.
                            if (AldaRaFun.AldaRaGetNum(levelTwoId) > 0)
                            {
                                rowIndex = 0;
                                // This count uses the same language filter as the query below.
                                sjCount = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + levelTwoId + " and CallalorYn=1 and CallalorYydh='" + languageCode + "'");
                                if (numLimit > 0 && sjCount > numLimit)
                                {
                                    sjCount = numLimit;
                                }
                                using (DataTable sjTable = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.Normal, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + levelTwoId + " and CallalorYn=1 and CallalorYydh='" + languageCode + "' order by CallalorPl asc" + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.MenuList, 1)))
                                {
                                    foreach (DataRow row in sjTable.Rows)
                                    {
                                        sjRows[rowIndex, 0] = row[0].ToString();
                                        sjRows[rowIndex, 1] = row[1].ToString();
                                        sjRows[rowIndex, 2] = row[2].ToString();
                                        sjRows[rowIndex, 3] = row[3].ToString();
                                        sjRows[rowIndex, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                        sjRows[rowIndex, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                        sjRows[rowIndex, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                        sjRows[rowIndex, 7] = row["CallalorFbt"].ToString();
                                        sjRows[rowIndex, 8] = row["CallalorLmms"].ToString();
                                        rowIndex++;
                                    }
                                    sjTable.Dispose();
                                }
                            }
                            else
                            {
                                // With no level-two id, sjCount is 0, so no level-three items are
                                // rendered.
                                sjCount = 0;
                            }
                            // rowIndex is only used for loading, so resetting it here does not
                            // affect the rendering loops below.
                            rowIndex = 0;
                        }
                        // Level-one numbering starts at 1 for each tag.
                        yjNo = 1;
                        // The loop runs over yjCount, which is capped at num, so it stays within
                        // the rows loaded by the limited query.
                        for (int yjIndex = 0; yjIndex < yjCount; yjIndex++)
                        {
                            // The default link passes ?DYj= and the id through SetUrlValue. A
                            // non-empty stored URL is used as is instead.
                            url = defaultFile + "?DYj=" + yjRows[yjIndex, 0];
                            if (string.IsNullOrEmpty(yjRows[yjIndex, 3]))
                            {
                                url = AldaRaGetSub.SetUrlValue(url, Gh, "");
                            }
                            else
                            {
                                url = yjRows[yjIndex, 3];
                            }
                            // Only the current level-one item gets its children nested right after
                            // it. Children are appended to the same firstHtml string, so the
                            // markup is flat, and the templates must provide any nesting wrappers.
                            if (yjRows[yjIndex, 0].ToString() == levelOneId)
                            {
                                // For the current level-one item, the template fills href, lmt
                                // paths, demo, counters and title, adds a newline, then fills
                                // yjbh. Subtitle and remark are not filled at this level.
                                firstHtml += (yjTemplate.Replace("[menulist:href]", url).Replace("[menulist:lmtone]", yjRows[yjIndex, 4]).Replace("[menulist:lmttwo]", yjRows[yjIndex, 5]).Replace("[menulist:lmtbnt]", yjRows[yjIndex, 6]).Replace("[menulist:demo]", yjRows[yjIndex, 2]).Replace("[menulist:yjcountjsq]", (yjNo - 1).ToString()).Replace("[menulist:1yjcountjsq]", yjNo.ToString()).Replace("[menulist:title]", yjRows[yjIndex, 1]) + "\n").Replace("[menulist:yjbh]", yjRows[yjIndex, 0]);
                                // The class placeholders are replaced across all of firstHtml, not
                                // just the new item. Placeholders left in earlier items would pick
                                // up this item's class, but earlier items have normally been
                                // resolved already.
                                if (firstHtml.IndexOf("[menulist:class]") >= 0)
                                {
                                    // yjChecked already holds the full class="..." text, so the
                                    // current item gets it through [menulist:class].
                                    firstHtml = firstHtml.Replace("[menulist:class]", yjChecked);
                                }
                                if (firstHtml.IndexOf("[menulist:singleclass]") >= 0)
                                {
                                    firstHtml = firstHtml.Replace("[menulist:singleclass]", yjCheckedSingle);
                                }
                                // Children are nested only without "single" and only when the
                                // current level one has level-two rows.
                                if (singleFlag == "" && ejCount > 0)
                                {
                                    // Level-two numbering restarts under the current level-one
                                    // item.
                                    ejNo = 1;
                                    for (int ejIndex = 0; ejIndex < ejCount; ejIndex++)
                                    {
                                        // Level-two links use ?DEj= with the row id when no stored
                                        // URL exists.
                                        url = defaultFile + "?DEj=" + ejRows[ejIndex, 0];
                                        if (string.IsNullOrEmpty(ejRows[ejIndex, 3]))
                                        {
                                            url = AldaRaGetSub.SetUrlValue(url, Gh, "");
                                        }
                                        else
                                        {
                                            url = ejRows[ejIndex, 3];
                                        }
                                        // Ids are compared as strings, so "7" matches levelTwoId
                                        // "7" while "07" would not.
                                        if (ejRows[ejIndex, 0] == levelTwoId)
                                        {
                                            // The current level-two item's link is passed through
                                            // SetUrlValue again, even when a stored URL was used.
                                            firstHtml += ejTemplate.Replace("[menulist:href]", AldaRaGetSub.SetUrlValue(url, Gh, "")).Replace("[menulist:lmtone]", ejRows[ejIndex, 4]).Replace("[menulist:lmttwo]", ejRows[ejIndex, 5]).Replace("[menulist:lmtbnt]", ejRows[ejIndex, 6]).Replace("[menulist:title]", ejRows[ejIndex, 1]).Replace("[menulist:ejbh]", ejRows[ejIndex, 0]).Replace("[menulist:demo]", ejRows[ejIndex, 2]).Replace("[menulist:ejcountjsq]", (ejNo - 1).ToString()).Replace("[menulist:1ejcountjsq]", ejNo.ToString()) + "\n";
                                            // The checked class goes only to the current level-two
                                            // item. Earlier items have already had their
                                            // placeholders replaced.
                                            if (firstHtml.IndexOf("[menulist:class]") >= 0)
                                            {
                                                firstHtml = firstHtml.Replace("[menulist:class]", ejChecked);
                                            }
                                            if (firstHtml.IndexOf("[menulist:singleclass]") >= 0)
                                            {
                                                firstHtml = firstHtml.Replace("[menulist:singleclass]", ejCheckedSingle);
                                            }
                                            // Level-three rows are nested only under the current
                                            // level-two item, and only when some were loaded.
                                            if (sjCount > 0)
                                            {
                                                // Level-three numbering restarts under the current
                                                // level-two item.
                                                sjNo = 1;
                                                for (int sjIndex = 0; sjIndex < sjCount; sjIndex++)
                                                {
                                                    // Level-three links use ?DSj= plus the id, unless a
                                                    // stored URL exists.
                                                    url = defaultFile + "?DSj=" + sjRows[sjIndex, 0];
                                                    if (string.IsNullOrEmpty(sjRows[sjIndex, 3]))
                                                    {
                                                        url = AldaRaGetSub.SetUrlValue(url, Gh, "");
                                                    }
                                                    else
                                                    {
                                                        url = sjRows[sjIndex, 3];
                                                    }
                                                    // The current level-three item gets the checked
                                                    // class, and its siblings get the normal class
                                                    // below.
                                                    if (sjRows[sjIndex, 0] == levelThreeId)
                                                    {
                                                        firstHtml += sjTemplate.Replace("[menulist:href]", url).Replace("[menulist:lmtone]", sjRows[sjIndex, 4]).Replace("[menulist:lmttwo]", sjRows[sjIndex, 5]).Replace("[menulist:lmtbnt]", sjRows[sjIndex, 6]).Replace("[menulist:title]", sjRows[sjIndex, 1]).Replace("[menulist:sjbh]", sjRows[sjIndex, 0]).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()) + "\n";
                                                        if (firstHtml.IndexOf("[menulist:class]") >= 0)
                                                        {
                                                            firstHtml = firstHtml.Replace("[menulist:class]", sjChecked);
                                                        }
                                                        if (firstHtml.IndexOf("[menulist:singleclass]") >= 0)
                                                        {
                                                            firstHtml = firstHtml.Replace("[menulist:singleclass]", sjCheckedSingle);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        firstHtml += sjTemplate.Replace("[menulist:href]", url).Replace("[menulist:lmtone]", sjRows[sjIndex, 4]).Replace("[menulist:lmttwo]", sjRows[sjIndex, 5]).Replace("[menulist:lmtbnt]", sjRows[sjIndex, 6]).Replace("[menulist:title]", sjRows[sjIndex, 1]).Replace("[menulist:sjbh]", sjRows[sjIndex, 0]).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()) + "\n";
                                                        if (firstHtml.IndexOf("[menulist:class]") >= 0)
                                                        {
                                                            firstHtml = firstHtml.Replace("[menulist:class]", sjClass);
                                                        }
                                                        if (firstHtml.IndexOf("[menulist:singleclass]") >= 0)
                                                        {
                                                            firstHtml = firstHtml.Replace("[menulist:singleclass]", sjSingleClass);
                                                        }
                                                    }
                                                    // Each level-three item advances the counter, so the
                                                    // third gets 2 and 3.
                                                    sjNo = sjNo + 1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Non-current level-two items get the normal class.
                                            // Their children are not nested.
                                            firstHtml += ejTemplate.Replace("[menulist:href]", url).Replace("[menulist:lmtone]", ejRows[ejIndex, 4]).Replace("[menulist:lmttwo]", ejRows[ejIndex, 5]).Replace("[menulist:lmtbnt]", ejRows[ejIndex, 6]).Replace("[menulist:title]", ejRows[ejIndex, 1]).Replace("[menulist:ejbh]", ejRows[ejIndex, 0]).Replace("[menulist:demo]", ejRows[ejIndex, 2]).Replace("[menulist:ejcountjsq]", (ejNo - 1).ToString()).Replace("[menulist:1ejcountjsq]", ejNo.ToString()) + "\n";
                                            if (firstHtml.IndexOf("[menulist:class]") >= 0)
                                            {
                                                firstHtml = firstHtml.Replace("[menulist:class]", ejClass);
                                            }
                                            if (firstHtml.IndexOf("[menulist:singleclass]") >= 0)
                                            {
                                                firstHtml = firstHtml.Replace("[menulist:singleclass]", ejSingleClass);
                                            }
                                        }
                                        // This catches counter placeholders that came in through
                                        // nested level-three markup, using the current level-two
                                        // position.
                                        firstHtml = firstHtml.Replace("[menulist:ejcountjsq]", (ejNo - 1).ToString()).Replace("[menulist:1ejcountjsq]", ejNo.ToString());
                                        // Incrementing after the catch-up replace keeps each
                                        // level-two item and its nested children on the same
                                        // counter values.
                                        ejNo = ejNo + 1;
                                    }
                                }
                            }
                            else
                            {
                                // Every other level-one item is rendered flat, with the normal
                                // class and no children.
                                firstHtml += yjTemplate.Replace("[menulist:href]", url).Replace("[menulist:lmtone]", yjRows[yjIndex, 4]).Replace("[menulist:lmttwo]", yjRows[yjIndex, 5]).Replace("[menulist:lmtbnt]", yjRows[yjIndex, 6]).Replace("[menulist:title]", yjRows[yjIndex, 1]).Replace("[menulist:yjbh]", yjRows[yjIndex, 0]).Replace("[menulist:demo]", yjRows[yjIndex, 2]).Replace("[menulist:yjcountjsq]", (yjNo - 1).ToString()).Replace("[menulist:1yjcountjsq]", yjNo.ToString()) + "\n";
                                if (firstHtml.IndexOf("[menulist:class]") >= 0)
                                {
                                    firstHtml = firstHtml.Replace("[menulist:class]", yjClass);
                                }
                                if (firstHtml.IndexOf("[menulist:singleclass]") >= 0)
                                {
                                    // yjSingleClass is the bare class name for templates that
                                    // build their own class attribute.
                                    firstHtml = firstHtml.Replace("[menulist:singleclass]", yjSingleClass);
                                }
                            }
                            // The counter advances for every level-one item, current or not.
                            yjNo = yjNo + 1;
                        }
                        // The generated list replaces the outermost block that is present, and the
                        // inner blocks are removed, because their content is already inside
                        // firstHtml. If only {menusj} is present, the list replaces it.
                        if (body.Contains(yjBlock) && !string.IsNullOrEmpty(yjBlock))
                        {
                            body = body.Replace(yjBlock, firstHtml);
                            if (!string.IsNullOrEmpty(ejBlock))
                            {
                                // The inner blocks are removed because their items are already
                                // nested in firstHtml; leaving them would show the raw templates.
                                body = body.Replace(ejBlock, "");
                            }
                            if (!string.IsNullOrEmpty(sjBlock))
                            {
                                // The same applies to the level-three block.
                                body = body.Replace(sjBlock, "");
                            }
                        }
                        else if (body.Contains(ejBlock) && !string.IsNullOrEmpty(ejBlock))
                        {
                            // When there is no level-one block, the list takes the place of the
                            // level-two block.
                            body = body.Replace(ejBlock, firstHtml);
                            if (!string.IsNullOrEmpty(sjBlock))
                            {
                                body = body.Replace(sjBlock, "");
                            }
                        }
                        else if (!string.IsNullOrEmpty(sjBlock))
                        {
                            body = body.Replace(sjBlock, firstHtml);
                        }
                        // A single pass that collapses double spaces, so longer runs are only
                        // shortened, not fully collapsed.
                        body = body.Replace("  ", " ");
                        // The rendered body, not the raw tag, becomes the replacement for this
                        // tag.
                        result = body;
                        // firstHtml is cleared so the next tag's level-one list starts empty.
                        firstHtml = "";
                    }
                    else if (allMenuFlag == "ok")
                    {
                        // The allmenu branch lists the children of the target id, each followed at
                        // once by all of its own level-three children.
                        rowIndex = 0;
                        // ejCount is capped at num here, but the rendering below walks the fetched
                        // rows directly and does not use this count.
                        ejCount = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + targetId + "  " + filter);
                        if (numLimit > 0 && ejCount > numLimit)
                        {
                            ejCount = numLimit;
                        }
                        using (DataTable ejTable = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.Normal, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + targetId + "  " + filter + " order by CallalorPl asc" + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.MenuList, 1)))
                        {
                            // Level-two numbering restarts at 1 for each allmenu tag.
                            ejNo = 1;
                            foreach (DataRow row in ejTable.Rows)
                            {
                                ejRows[rowIndex, 0] = row[0].ToString();
                                ejRows[rowIndex, 1] = row[1].ToString();
                                ejRows[rowIndex, 2] = row[2].ToString();
                                ejRows[rowIndex, 3] = row[3].ToString();
                                ejRows[rowIndex, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                ejRows[rowIndex, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                ejRows[rowIndex, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                ejRows[rowIndex, 7] = row["CallalorFbt"].ToString();
                                ejRows[rowIndex, 8] = row["CallalorLmms"].ToString();
                                // The default link uses ?Dej= and the child id, and a stored URL
                                // takes priority.
                                url = defaultFile + "?Dej=" + ejRows[rowIndex, 0];
                                if (string.IsNullOrEmpty(ejRows[rowIndex, 3]))
                                {
                                    url = AldaRaGetSub.SetUrlValue(url, Gh, "");
                                }
                                else
                                {
                                    url = ejRows[rowIndex, 3];
                                }
                                // firstHtml holds just this level-two item, so the class
                                // replacements below touch only this item.
                                firstHtml = "";
                                if (ejRows[rowIndex, 0] == levelTwoId)
                                {
                                    // Allmenu items fill href, title, ejbh, demo and the counters.
                                    // The lmt, subtitle and remark placeholders are left as
                                    // written.
                                    firstHtml += ejTemplate.Replace("[menulist:href]", url).Replace("[menulist:title]", ejRows[rowIndex, 1]).Replace("[menulist:ejbh]", ejRows[rowIndex, 0]).Replace("[menulist:demo]", ejRows[rowIndex, 2]).Replace("[menulist:ejcountjsq]", (ejNo - 1).ToString()).Replace("[menulist:1ejcountjsq]", ejNo.ToString()) + "\n";
                                    if (firstHtml.IndexOf("[menulist:class]") >= 0)
                                    {
                                        firstHtml = firstHtml.Replace("[menulist:class]", ejChecked);
                                    }
                                    if (firstHtml.IndexOf("[menulist:singleclass]") >= 0)
                                    {
                                        firstHtml = firstHtml.Replace("[menulist:singleclass]", ejCheckedSingle);
                                    }
                                }
                                else
                                {
                                    firstHtml += ejTemplate.Replace("[menulist:href]", url).Replace("[menulist:title]", ejRows[rowIndex, 1]).Replace("[menulist:ejbh]", ejRows[rowIndex, 0]).Replace("[menulist:demo]", ejRows[rowIndex, 2]).Replace("[menulist:ejcountjsq]", (ejNo - 1).ToString()).Replace("[menulist:1ejcountjsq]", ejNo.ToString()) + "\n";
                                    if (firstHtml.IndexOf("[menulist:class]") >= 0)
                                    {
                                        firstHtml = firstHtml.Replace("[menulist:class]", ejClass);
                                    }
                                    if (firstHtml.IndexOf("[menulist:singleclass]") >= 0)
                                    {
                                        firstHtml = firstHtml.Replace("[menulist:singleclass]", ejSingleClass);
                                    }
                                }
                                // secondHtml collects this item's level-three children, and
                                // subIndex fills sjRows from 0 for each level-two item.
                                secondHtml = "";
                                int subIndex = 0;
                                // This count has no language condition, while the query below
                                // does. Rendering follows the fetched rows, not this count.
                                sjCount = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + ejRows[rowIndex, 0] + " and CallalorYn=1");
                                if (numLimit > 0 && sjCount > numLimit)
                                {
                                    sjCount = numLimit;
                                }
                                using (DataTable sjTable = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.Normal, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + ejRows[rowIndex, 0] + " and CallalorYn=1 and CallalorYydh='" + languageCode + "' order by CallalorPl asc" + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.MenuList, 1)))
                                {
                                    // Level-three numbering restarts under each level-two item.
                                    sjNo = 1;
                                    foreach (DataRow subRow in sjTable.Rows)
                                    {
                                        sjRows[subIndex, 0] = subRow[0].ToString();
                                        sjRows[subIndex, 1] = subRow[1].ToString();
                                        sjRows[subIndex, 2] = subRow[2].ToString();
                                        sjRows[subIndex, 3] = subRow[3].ToString();
                                        // Columns 4 to 8 are read from the level-two row, not from
                                        // subRow.
                                        sjRows[subIndex, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                        sjRows[subIndex, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                        sjRows[subIndex, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                        sjRows[subIndex, 7] = row["CallalorFbt"].ToString();
                                        sjRows[subIndex, 8] = row["CallalorLmms"].ToString();
                                        // Level-three links use ?Dsj= with the child id when no
                                        // stored URL is present.
                                        url = defaultFile + "?Dsj=" + sjRows[subIndex, 0];
                                        if (string.IsNullOrEmpty(sjRows[subIndex, 3]))
                                        {
                                            url = AldaRaGetSub.SetUrlValue(url, Gh, "");
                                        }
                                        else
                                        {
                                            url = sjRows[subIndex, 3];
                                        }
                                        // The child matching the current level-three id gets the
                                        // checked class.
                                        if (sjRows[subIndex, 0] == levelThreeId)
                                        {
                                            secondHtml += sjTemplate.Replace("[menulist:href]", url).Replace("[menulist:title]", sjRows[subIndex, 1]).Replace("[menulist:sjbh]", sjRows[subIndex, 0]).Replace("[menulist:demo]", sjRows[subIndex, 2]).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()) + "\n";
                                            // The check uses "> 0", so a placeholder at the very
                                            // start of the string is not replaced. The
                                            // unconditional Replace on the next line replaces
                                            // [menulist:singleclass] at any position.
                                            if (secondHtml.IndexOf("[menulist:class]") > 0)
                                            {
                                                secondHtml = secondHtml.Replace("[menulist:class]", sjChecked);
                                            }

                                            // The unconditional replacement also covers a
                                            // singleclass placeholder at the very start of
                                            // secondHtml.
                                            secondHtml = secondHtml.Replace("[menulist:singleclass]", sjCheckedSingle);
                                        }
                                        else
                                        {
                                            secondHtml += sjTemplate.Replace("[menulist:href]", url).Replace("[menulist:title]", sjRows[subIndex, 1]).Replace("[menulist:sjbh]", sjRows[subIndex, 0]).Replace("[menulist:demo]", sjRows[subIndex, 2]).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()) + "\n";
                                            if (secondHtml.IndexOf("[menulist:class]") > 0)
                                            {
                                                secondHtml = secondHtml.Replace("[menulist:class]", sjClass);
                                            }

                                            secondHtml = secondHtml.Replace("[menulist:singleclass]", sjSingleClass);
                                        }

                                        // subIndex and sjNo advance together, one per level-three
                                        // child.
                                        subIndex++;
                                        sjNo = sjNo + 1;
                                    }
                                    sjTable.Dispose();
                                }
                                // Each level-two item is appended with its children to result,
                                // which is the whole replacement in this branch. The tag body and
                                // its blocks are not used as a wrapper.
                                result = result + firstHtml + secondHtml;
                                firstHtml = "";
                                secondHtml = "";
                                // rowIndex moves to the next ejRows slot for the next level-two
                                // item.
                                rowIndex++;
                                ejNo = ejNo + 1;
                            }
                            ejTable.Dispose();
                        }
                    }
                    else if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + targetId + "  " + filter) > 0)
                    {
                        // This branch applies when the target has children in CallalorWzlm. It
                        // lists them and nests the current level-two item's children under that
                        // item.
                        rowIndex = 0;
                        // The count repeats the query from the branch condition and is then capped
                        // at num.
                        ejCount = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + targetId + "  " + filter);
                        if (numLimit > 0 && ejCount > numLimit)
                        {
                            ejCount = numLimit;
                        }
                        using (DataTable ejTable = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.Normal, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + targetId + "  " + filter + " order by CallalorPl asc" + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.MenuList, 1)))
                        {
                            foreach (DataRow row in ejTable.Rows)
                            {
                                ejRows[rowIndex, 0] = row[0].ToString();
                                ejRows[rowIndex, 1] = row[1].ToString();
                                ejRows[rowIndex, 2] = row[2].ToString();
                                ejRows[rowIndex, 3] = row[3].ToString();
                                ejRows[rowIndex, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                ejRows[rowIndex, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                ejRows[rowIndex, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                ejRows[rowIndex, 7] = row["CallalorFbt"].ToString();
                                ejRows[rowIndex, 8] = row["CallalorLmms"].ToString();
                                // Rows fill ejRows in CallalorPl order, so ejRows indexes match
                                // the rendering loop below.
                                rowIndex++;
                            }
                            ejTable.Dispose();
                        }
                        // Level-three rows are loaded only when a level-two id is selected and the
                        // tag has a {menusj} block to render them with.
                        if (AldaRaFun.AldaRaGetNum(levelTwoId) > 0 && !string.IsNullOrEmpty(sjBlock))
                        {
                            rowIndex = 0;
                            sjCount = AldaRaData.CountCmd("select count(1) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + levelTwoId + " and CallalorYn=1 and CallalorYydh='" + languageCode + "'");
                            if (numLimit > 0 && sjCount > numLimit)
                            {
                                sjCount = numLimit;
                            }
                            using (DataTable sjTable = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.Normal, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + levelTwoId + " and CallalorYn=1 and CallalorYydh='" + languageCode + "' order by CallalorPl asc" + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.MenuList, 1)))
                            {
                                foreach (DataRow row in sjTable.Rows)
                                {
                                    // An exception while storing a row, such as an index past 99,
                                    // ends loading and keeps the rows stored so far.
                                    try
                                    {
                                        sjRows[rowIndex, 0] = row[0].ToString();
                                        sjRows[rowIndex, 1] = row[1].ToString();
                                        sjRows[rowIndex, 2] = row[2].ToString();
                                        sjRows[rowIndex, 3] = row[3].ToString();
                                        sjRows[rowIndex, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                        sjRows[rowIndex, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                        sjRows[rowIndex, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                        sjRows[rowIndex, 7] = row["CallalorFbt"].ToString();
                                        sjRows[rowIndex, 8] = row["CallalorLmms"].ToString();
                                        rowIndex++;
                                    }
                                    catch
                                    {
                                        break;
                                    }
                                }
                                sjTable.Dispose();
                            }
                        }
                        else
                        {
                            // Without level-three rows, sjCount is 0 and nothing is nested.
                            sjCount = 0;
                        }
                        rowIndex = 0;
                        // Level-two numbering starts at 1 for this tag.
                        ejNo = 1;
                        // The loop is bounded by ejCount, which was capped at num to match the
                        // limited query.
                        for (int ejIndex = 0; ejIndex < ejCount; ejIndex++)
                        {
                            // Level-two links here use ?Dej= with the id, unless a stored URL
                            // exists.
                            url = defaultFile + "?Dej=" + ejRows[ejIndex, 0];
                            if (string.IsNullOrEmpty(ejRows[ejIndex, 3]))
                            {
                                url = AldaRaGetSub.SetUrlValue(url, Gh, "");
                            }
                            else
                            {
                                url = ejRows[ejIndex, 3];
                            }
                            // Only the current level-two item gets the checked class and its
                            // children nested after it.
                            if (ejRows[ejIndex, 0] == levelTwoId)
                            {
                                // Here class and singleclass are replaced inside the item itself,
                                // so the check on the accumulated string is not needed.
                                secondHtml += ejTemplate.Replace("[menulist:href]", url).Replace("[menulist:subtitle]", ejRows[ejIndex, 7]).Replace("[menulist:subremark]", ejRows[ejIndex, 8]).Replace("[menulist:lmtone]", ejRows[ejIndex, 4]).Replace("[menulist:lmttwo]", ejRows[ejIndex, 5]).Replace("[menulist:lmtbnt]", ejRows[ejIndex, 6]).Replace("[menulist:title]", ejRows[ejIndex, 1]).Replace("[menulist:class]", ejChecked).Replace("[menulist:singleclass]", ejCheckedSingle).Replace("[menulist:ejbh]", ejRows[ejIndex, 0]).Replace("[menulist:demo]", ejRows[ejIndex, 2]).Replace("[menulist:ejcountjsq]", (ejNo - 1).ToString()).Replace("[menulist:1ejcountjsq]", ejNo.ToString()) + "\n";
                                // Children are nested only when rows were loaded and the tag
                                // defines a level-three template.
                                if (sjCount > 0 && !string.IsNullOrEmpty(sjBlock))
                                {
                                    sjNo = 1;
                                    for (int sjIndex = 0; sjIndex < sjCount; sjIndex++)
                                    {
                                        // The default level-three link uses ?Dsj= with the child
                                        // id.
                                        url = defaultFile + "?Dsj=" + sjRows[sjIndex, 0];
                                        // Any exception while rendering a child ends the
                                        // level-three loop for this item.
                                        try
                                        {
                                            if (string.IsNullOrEmpty(sjRows[sjIndex, 3]))
                                            {
                                                url = AldaRaGetSub.SetUrlValue(url, Gh, "");
                                            }
                                            else
                                            {
                                                url = sjRows[sjIndex, 3];
                                            }
                                            // The current level-three child gets the checked
                                            // class, and the others get the normal class.
                                            if (sjRows[sjIndex, 0] == levelThreeId)
                                            {
                                                secondHtml += sjTemplate.Replace("[menulist:href]", url).Replace("[menulist:subtitle]", sjRows[sjIndex, 7]).Replace("[menulist:subremark]", sjRows[sjIndex, 8]).Replace("[menulist:lmtone]", sjRows[sjIndex, 4]).Replace("[menulist:lmttwo]", sjRows[sjIndex, 5]).Replace("[menulist:lmtbnt]", sjRows[sjIndex, 6]).Replace("[menulist:title]", sjRows[sjIndex, 1]).Replace("[menulist:sjbh]", sjRows[sjIndex, 0]).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()) + "\n";
                                                if (secondHtml.IndexOf("[menulist:class]") > 0)
                                                {
                                                    secondHtml = secondHtml.Replace("[menulist:class]", sjChecked);
                                                }

                                                secondHtml = secondHtml.Replace("[menulist:singleclass]", sjCheckedSingle);
                                            }
                                            else
                                            {
                                                secondHtml += sjTemplate.Replace("[menulist:href]", url).Replace("[menulist:subtitle]", sjRows[sjIndex, 7]).Replace("[menulist:subremark]", sjRows[sjIndex, 8]).Replace("[menulist:lmtone]", sjRows[sjIndex, 4]).Replace("[menulist:lmttwo]", sjRows[sjIndex, 5]).Replace("[menulist:lmtbnt]", sjRows[sjIndex, 6]).Replace("[menulist:title]", sjRows[sjIndex, 1]).Replace("[menulist:sjbh]", sjRows[sjIndex, 0]).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()) + "\n";
                                                if (secondHtml.IndexOf("[menulist:class]") > 0)
                                                {
                                                    secondHtml = secondHtml.Replace("[menulist:class]", sjClass);
                                                }

                                                if (secondHtml.IndexOf("[menulist:singleclass]") > 0)
                                                {
                                                    secondHtml = secondHtml.Replace("[menulist:singleclass]", sjSingleClass);
                                                }

                                            }
                                        }
                                        catch
                                        {
                                            break;
                                        }
                                        // The counter moves on after each child that rendered.
                                        sjNo = sjNo + 1;
                                    }
                                }
                            }
                            else
                            {
                                // Non-current level-two items fill subtitle, remark and lmt paths
                                // like the current one, with the normal class and no children.
                                secondHtml += ejTemplate.Replace("[menulist:href]", url).Replace("[menulist:subtitle]", ejRows[ejIndex, 7]).Replace("[menulist:subremark]", ejRows[ejIndex, 8]).Replace("[menulist:lmtone]", ejRows[ejIndex, 4]).Replace("[menulist:lmttwo]", ejRows[ejIndex, 5]).Replace("[menulist:lmtbnt]", ejRows[ejIndex, 6]).Replace("[menulist:title]", ejRows[ejIndex, 1]).Replace("[menulist:ejbh]", ejRows[ejIndex, 0]).Replace("[menulist:demo]", ejRows[ejIndex, 2]).Replace("[menulist:ejcountjsq]", (ejNo - 1).ToString()).Replace("[menulist:1ejcountjsq]", ejNo.ToString()) + "\n";
                                if (secondHtml.IndexOf("[menulist:class]") > 0)
                                {
                                    secondHtml = secondHtml.Replace("[menulist:class]", ejClass);
                                }
                                secondHtml = secondHtml.Replace("[menulist:singleclass]", ejSingleClass);
                            }

                            // The level-two counter advances for every item, whether or not
                            // children were nested.
                            ejNo = ejNo + 1;
                        }
                        if (body.Contains(yjBlock) && !string.IsNullOrEmpty(yjBlock))
                        {
                            // The generated list replaces the outermost block, and the inner
                            // blocks are removed, as in the target-0 branch.
                            body = body.Replace(yjBlock, secondHtml);
                            if (!string.IsNullOrEmpty(ejBlock))
                            {
                                body = body.Replace(ejBlock, "");
                            }
                            if (!string.IsNullOrEmpty(sjBlock))
                            {
                                body = body.Replace(sjBlock, "");
                            }
                        }
                        else if (body.Contains(ejBlock) && !string.IsNullOrEmpty(ejBlock))
                        {
                            // Without a level-one block, the list replaces the level-two block.
                            body = body.Replace(ejBlock, secondHtml);
                            if (!string.IsNullOrEmpty(sjBlock))
                            {
                                body = body.Replace(sjBlock, "");
                            }
                        }
                        else if (!string.IsNullOrEmpty(sjBlock))
                        {
                            // If only a level-three block exists, the level-two list is placed
                            // there.
                            body = body.Replace(sjBlock, secondHtml);
                        }
                        // The triple-space pass runs before the double-space pass, so a run of up
                        // to four spaces ends up as a single space.
                        body = body.Replace("   ", " ");
                        body = body.Replace("  ", " ");
                        // The cleaned body becomes this tag's replacement.
                        result = body;
                        // secondHtml is cleared so the next tag does not append to this list.
                        secondHtml = "";
                    }
                    else if (!string.IsNullOrEmpty(sjBlock))
                    {
                        // This branch applies when the target has no CallalorWzlm children but the
                        // tag has a {menusj} block. It lists the target's CallalorWzLb children.
                        thirdHtml = "";
                        // This query has no ORDER BY, so the children come in whatever order the
                        // database returns.
                        using (DataTable sjTable = AldaRaData.GetDataTable("select " + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.Normal, 1) + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + targetId + " and CallalorYn=1  and CallalorYydh='" + languageCode + "'" + HdhSqlAcsFun.HdhGetPageTopRecord(numLimit, 1, BeltedorMainEnum.BeltedorDataType.MenuList, 1)))
                        {
                            sjNo = 1;
                            foreach (DataRow row in sjTable.Rows)
                            {
                                // Links default to ?Dsj= with the child id.
                                url = defaultFile + "?Dsj=" + row[0].ToString();
                                lmtOne = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtOne"].ToString();
                                lmtTwo = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtTwo"].ToString();
                                lmtBnt = Gh.GhCallalorBeltedor.CallalorSsMl + row["CallalorLmtBnt"].ToString();
                                subTitle = row["CallalorFbt"].ToString();
                                remark = row["CallalorLmms"].ToString();
                                // Here the stored URL is not trimmed before the blank check.
                                if (string.IsNullOrEmpty(row[3].ToString()))
                                {
                                    url = AldaRaGetSub.SetUrlValue(url, Gh, "");
                                }
                                else
                                {
                                    url = row[3].ToString();
                                }
                                // The child matching the current level-three id gets the checked
                                // class and bare name.
                                if (row[0].ToString() == levelThreeId)
                                {
                                    thirdHtml += sjTemplate.Replace("[menulist:href]", url).Replace("[menulist:subtitle]", subTitle).Replace("[menulist:subremark]", remark).Replace("[menulist:lmtone]", lmtOne).Replace("[menulist:lmttwo]", lmtTwo).Replace("[menulist:lmtbnt]", lmtBnt).Replace("[menulist:title]", row[1].ToString()).Replace("[menulist:class]", sjChecked).Replace("[menulist:singleclass]", sjCheckedSingle).Replace("[menulist:sjbh]", row[0].ToString()).Replace("[menulist:demo]", row[2].ToString()).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()) + "\n";
                                }
                                else
                                {
                                    thirdHtml += sjTemplate.Replace("[menulist:href]", url).Replace("[menulist:subtitle]", subTitle).Replace("[menulist:subremark]", remark).Replace("[menulist:lmtone]", lmtOne).Replace("[menulist:lmttwo]", lmtTwo).Replace("[menulist:lmtbnt]", lmtBnt).Replace("[menulist:title]", row[1].ToString()).Replace("[menulist:class]", sjClass).Replace("[menulist:singleclass]", sjSingleClass).Replace("[menulist:sjbh]", row[0].ToString()).Replace("[menulist:demo]", row[2].ToString()).Replace("[menulist:sjcountjsq]", (sjNo - 1).ToString()).Replace("[menulist:1sjcountjsq]", sjNo.ToString()) + "\n";
                                }
                                // sjNo numbers the children from 1 in fetched order.
                                sjNo = sjNo + 1;
                            }
                            sjTable.Dispose();
                        }

                        // An empty child list clears the whole tag instead of leaving the rest of
                        // the body.
                        if (!string.IsNullOrEmpty(thirdHtml))
                        {
                            // Only the level-three block is replaced. Any level-one or level-two
                            // block in the body stays as written.
                            body = body.Replace(sjBlock, thirdHtml);
                            result = body;
                        }
                        else
                        {
                            result = "";
                        }
                        // thirdHtml is cleared so it does not carry into the next tag.
                        thirdHtml = "";
                    }
                    else
                    {
                        // A target with no children of either kind and no level-three block
                        // renders nothing.
                        result = "";
                    }
                }
                else
                {
                    // A tag whose target id could not be read is removed from the page.
                    result = "";
                }
                // This replaces the tag with its rendered markup, then searches again, because a
                // replacement shifts the positions of later tags.
                CallalorLr = CallalorLr.Replace(tagText, result);
                // result is cleared because the branches build on it, and the allmenu branch
                // appends with +.
                result = "";
                // The search restarts from the beginning of the changed text, so the next
                // remaining attribute tag is found.
                match = Regex.Match(CallalorLr, pattern);//檢查是否有garlevex:menulist
                tagText = match.ToString();
                if (tagText.Length > (tagText.IndexOf(endTag) + endTag.Length))
                {
                    // The same cut to one tag as at the loop entry, so processed and Replace
                    // always work on a single tag.
                    tagText = tagText.Substring(0, tagText.IndexOf(endTag) + endTag.Length);
                }
            }

            // The page text is returned with every menu-list tag replaced by its markup or by an
            // empty string.
            return CallalorLr;
        }
    }
}
