/*
 * Expands each paging label in a page template string into HTML. It queries the article table
 * (CallalorWzLr) or the comment table (CallalorWzPl) and fills in paging links, row and page
 * counts, and page-number lists. GarleVexPageNoOne runs a loop. It finds the next label by regex
 * and reads its attributes from the opening tag, then builds WHERE and ORDER BY text. It reads
 * class and column rows through AldaRaData, counts matching rows and computes the page count.
 * Finally it builds the DYm page URLs and expands nested {pagenum:N} blocks before replacing the
 * label and searching again. Request values come from BeltedorEnGlobalRequset, and every URL
 * passes through AldaRaGetSub.SetUrlValue with Gh.
 */
namespace TalraRa.BeltedorPublic
{
    using TalraRa.PrivaNix;
    using TalraRa.BeltedorInterface;
    using TalraRa.BeltedorModel;
    using TalraRa.BeltedorPublic;
    using FennoNor;
    using AldaRaSub;
    using System;
    using System.Text.RegularExpressions;

    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Expands every {garlevex:pageno ...}...{/garlevex:pageno} label in CallalorLr and returns
        /// the text. Each label is replaced by its inner template with paging links, counts and
        /// page numbers filled in, or by an empty string when the label matches nothing. The label
        /// attributes come from the label head (bigclass, smallclass, column, space, num, sort,
        /// order) and from the flag words comment, search, photonews, videonews, donforgd, donfortj
        /// and donfortt.
        /// </summary>
        public string GarleVexPageNoOne(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Request values are turned into strings once, before the loop. pageNow comes from
            // Dym, is the current page number and is compared as text later; dej, dsj, dyj and did
            // replace the placeholder words in attributes.
            string dyj = Hegr.Dyj.ToString();
            string dej = Hegr.Dej.ToString();
            string dsj = Hegr.Dsj.ToString();
            string did = Hegr.Did.ToString();
            string pageNow = Hegr.Dym.ToString();
            string dzj = Hegr.Dzj.ToString();
            string dlr = Hegr.Dlr.ToString();
            string dzl = Hegr.Dzl.ToString();
            string dzt = Hegr.Dzt.ToString();
            string searchRequest = Hegr.CallalorGjc.ToString();
            string requestSpace = Hegr.Space;
            string cmdText = null;
            // This value is placed on both sides of the search key in the LIKE conditions built
            // for search labels.
            string likeWildcard = BeltedorSqlAcsFun.FunGetSjkTpf();
            string space = "";
            string column = "";
            string labelText = "";
            string labelPattern = "";
            string labelEnd = "";
            string tagValue = "";
            // Holds the text of every label already expanded. The loop stops as soon as the next
            // match is already contained here, so a label that Replace could not remove, or whose
            // output contains it again, is not expanded twice.
            string handledLabels = "";
            string isComment = "0";
            string isSearch = "0";
            string recordCount = "";
            string pageCount = "";
            string pageSize = "";
            string labelHead = "";
            string topNum = "";
            // Every label head starts with "{garlevex:pageno", where "pageno" is found at index
            // 10. So this becomes "1" on the first pass and the paging branch is the one that
            // runs.
            string isPageNo = "0";
            string firstUrl = "";
            string frontUrl = "";
            string nextUrl = "";
            string lastUrl = "";
            string bigClass = "";
            string smallClass = "";
            string orderField = "";
            string sortOrder = "";
            string whereSql = "";
            string orderSql = "";
            string idField = "";
            string searchKey = "";
            string columnId = "0";
            string columnName = "";
            string columnUrl = "";
            string callalorDefaultFile = "";
            string smallClassName = "";
            string bigClassUrl = "";
            string bigClassName = "";
            // Only column selected by the top-N query for lists that are not paged.
            idField = "CallalorId";
            string defaultFile = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();
            int index = 0;
            searchKey = searchRequest;
            string result = "";
            labelEnd = "{/garlevex:pageno}";
            // [\D|\d] matches any character, newlines included, and + is greedy. A match therefore
            // runs from the first opening tag to the last end tag in the text, which is why the
            // result is cut back below.
            labelPattern = "{garlevex:pageno[\\D|\\d]+" + labelEnd;
            Match match = Regex.Match(CallalorLr, labelPattern);
            labelText = match.ToString();
            // Cut the greedy match back to the first end tag so only one label is handled. For
            // example, "{garlevex:pageno}A{/garlevex:pageno}B{/garlevex:pageno}" becomes
            // "{garlevex:pageno}A{/garlevex:pageno}".
            if (labelText.Length > (labelText.IndexOf(labelEnd) + labelEnd.Length))
            {
                labelText = labelText.Substring(0, labelText.IndexOf(labelEnd) + labelEnd.Length);
            }
            // The loop runs while a label is found that has not been handled yet. Each pass
            // replaces the label in CallalorLr and then matches again from the start of the
            // changed text.
            while (match.Success && (handledLabels.IndexOf(labelText) == -1))
            {
                labelText = labelText.Substring(0, labelText.IndexOf(labelEnd) + labelEnd.Length);
                // Recorded before any expansion, so an identical label found after the Replace
                // ends the loop.
                handledLabels = handledLabels + labelText;
                isComment = "0";
                isSearch = "0";
                Match match2 = Regex.Match(labelText, "=(\\w+)}");
                tagValue = match2.ToString();
                // labelHead is the opening tag up to its first "}". For example, "{garlevex:pageno
                // comment num=5}[page:first]{/garlevex:pageno}" gives "{garlevex:pageno comment
                // num=5}", so the flag words are looked for only there.
                labelHead = labelText.Substring(0, labelText.IndexOf("}") + 1);
                if (labelHead.IndexOf("comment") > 0)
                {
                    isComment = "1";
                }
                // A search label uses searchKey for its LIKE filter and, later, for its ?Get=3
                // paging links.
                if (labelHead.IndexOf("search") > 0)
                {
                    isSearch = "1";
                    if (string.IsNullOrEmpty(searchKey))
                    {
                        // A search label without a search key in the request object falls back to
                        // the CallalorGjc request value.
                        searchKey = AldaRaFun.AldaRaRequest("CallalorGjc");
                        searchRequest = searchKey;
                    }
                }
                if (labelHead.IndexOf("pageno") > 0)
                {
                    isPageNo = "1";
                    // A missing or zero page number is treated as page 1, so pageNow can be parsed
                    // and used in the link arithmetic below.
                    if ((pageNow == "0") || string.IsNullOrEmpty(pageNow))
                    {
                        pageNow = "1";
                    }
                }
                // Takes the word characters after "num=" that are followed by a non-word
                // character. For example, "num=5 sort=desc" matches "num=5 " and gives "5";
                // removing "sort" covers a match that runs into the next attribute name.
                topNum = AldaRaFun.AldaRaGetNum(Regex.Match(labelText, "num=(\\w+)\\W+").ToString().Replace("num=", "").Replace("sort", "").Trim()).ToString();
                // When AldaRaGetNum yields 0, the page size becomes 10; topNum also serves as the
                // page size of the paged list.
                if (topNum == "0")
                {
                    topNum = "10";
                }
                // Comment lists take their class values from the request (Dej, Dsj) and only
                // require CallalorYn to be non-empty. Every other list shows only rows with
                // CallalorYn='y' that belong to a column.
                if (isComment == "1")
                {
                    // Comment labels read none of the bigclass, smallclass, column, space, sort or
                    // order attributes; their class values come straight from the request.
                    bigClass = dej;
                    smallClass = dsj;
                    whereSql = " Where CallalorYn<>''";
                }
                else
                {
                    // Article lists start from published rows (CallalorYn='y') that have a column
                    // number above zero. The flag words then add further conditions.
                    whereSql = " Where CallalorYn='y' And CallalorLmh > 0";
                    if (labelHead.IndexOf("photonews") > 0)
                    {
                        // photonews keeps only rows whose CallalorTp is neither empty nor 'n';
                        // videonews does the same with CallalorSp.
                        whereSql = whereSql + " And CallalorTp<>'' And CallalorTp<>'n' ";
                    }
                    if (labelHead.IndexOf("videonews") > 0)
                    {
                        whereSql = whereSql + " And CallalorSp<>'' And CallalorSp<>'n' ";
                    }
                    // A search label with no bigclass= or smallclass= leaves CallalorDlb and
                    // CallalorLb unfiltered. Other labels without them are limited to class 0.
                    bool flag = false;
                    // IndexOf >= 0 here, so "search" anywhere in the label text, not only in the
                    // head, enables the unfiltered class fallback.
                    if (labelHead.IndexOf("search") >= 0)
                    {
                        flag = true;
                    }
                    if (labelText.IndexOf("bigclass=") > 1)
                    {
                        // The regex needs a space after the value. For example, "bigclass=12 "
                        // gives "12" and adds " And CallalorDlb=12", while "bigclass=dej " takes
                        // the request's Dej value first.
                        bigClass = Regex.Match(labelText, "bigclass=\\w+ ").ToString().Replace("bigclass=", "").Trim();
                        if (bigClass == "dej")
                        {
                            bigClass = dej;
                        }
                        bigClass = AldaRaFun.AldaRaGetNum(bigClass).ToString();
                        if ((bigClass != "0") && !string.IsNullOrEmpty(bigClass))
                        {
                            whereSql = whereSql + " And CallalorDlb=" + bigClass;
                        }
                        else
                        {
                            // A zero or empty big class becomes CallalorDlb>=0, so every
                            // non-negative big class is accepted.
                            whereSql = whereSql + " And CallalorDlb>=0";
                        }
                    }
                    else
                    {
                        bigClass = "0";
                        if (flag)
                        {
                        }
                        else
                        {
                            whereSql = whereSql + " And CallalorDlb=0";
                        }
                    }
                    if (labelText.IndexOf("smallclass=") > 1)
                    {
                        // Parsed like bigclass, with "dsj" standing for the request's Dsj value. A
                        // zero small class adds only a space and no CallalorLb filter.
                        smallClass = Regex.Match(labelText, "smallclass=\\w+ ").ToString().Replace("smallclass=", "").Trim();
                        if (smallClass == "dsj")
                        {
                            smallClass = dsj;
                        }
                        smallClass = AldaRaFun.AldaRaGetNum(smallClass).ToString();
                        if ((smallClass != "0") && !string.IsNullOrEmpty(smallClass))
                        {
                            whereSql = whereSql + " And CallalorLb=" + smallClass;
                        }
                        else
                        {
                            whereSql = whereSql + " ";
                        }
                    }
                    else
                    {
                        smallClass = AldaRaFun.AldaRaGetNum(smallClass).ToString();
                        if (flag)
                        {
                        }
                        else
                        {
                            whereSql = whereSql + " And CallalorLb=0";
                        }
                    }
                    // The greedy match runs to the last space in the label, and only the first
                    // space-separated token is kept. For example, "sort=desc order=callalorsj}"
                    // gives "desc".
                    sortOrder = Regex.Match(labelText, "sort=[\\s\\S]*. ").ToString().Split(new char[] { ' ' })[0].Replace("sort=", "");
                    // The greedy match runs to the last "}" in the label, and the text before the
                    // next "}" is kept. For example, "order=callalorsj|callalorid}" gives
                    // "callalorsj|callalorid".
                    orderField = Regex.Match(labelText, "order=[\\s\\S]*.}").ToString().Replace("order=", "").Split(new char[] { '}' })[0].Replace("}", "");
                    // Needs a trailing space like the class attributes. "dyj" in any letter case
                    // stands for the request's Dyj value, and the result is then reduced to a
                    // number string.
                    column = Regex.Match(labelText, "column=\\w+ ").ToString().Replace("column=", "").Trim();
                    if (string.IsNullOrEmpty(column))
                    {
                        column = "";
                    }
                    if (column.ToLower() == "dyj")
                    {
                        column = dyj;
                    }
                    column = AldaRaFun.AldaRaGetNum(column).ToString();
                    // A space value of "0" is replaced by the request's Space value. Single quotes
                    // are doubled for the SQL literal, so "space=abc " adds " And CallalorYh='abc'
                    // ".
                    space = Regex.Match(labelText, "space=\\w+ ").ToString().Replace("space=", "").Trim();
                    if (space.Trim().Length > 0)
                    {
                        if (space.Trim() == "0")
                        {
                            space = requestSpace;
                        }
                        whereSql = whereSql + " And CallalorYh='" + space.Replace("'", "''") + "' ";
                    }
                }
                // "." does not match a newline, so this greedy match ends at the last "}" on the
                // label's first line. When the whole label is on one line it covers the entire
                // label, so it is cut back to the first "}". The result is both searched for flag
                // words and removed from the output.
                string labelOpenTag = Regex.Match(labelText, "{garlevex:pageno(.*)}").ToString();
                if (labelOpenTag == labelText.Trim())
                {
                    labelOpenTag = labelText.Split(new char[] { '}' })[0] + "}";
                }
                // A label that fails this test is replaced with an empty string.
                if (((((column != "0") || (bigClass != "0")) || ((smallClass != "0") || (isSearch == "1"))) || (labelText.IndexOf("space") > 0)) || (column.Length > 0))
                {
                    if (isComment == "1")
                    {
                        // Comment links already carry "?Get=2", so further parameters for them are
                        // added with "&".
                        callalorDefaultFile = defaultFile + "?Get=2";
                    }
                    else
                    {
                        callalorDefaultFile = defaultFile;
                    }
                    if (bigClass != "0")
                    {
                        // A non-zero big class takes its column id from the Donforlb field of its
                        // CallalorWzlm row.
                        cmdText = "select Donforlb from " + AllVar.SjkQz() + "CallalorWzlm  where CallalorId=" + bigClass;
                        columnId = AldaRaData.GetFieldValue(cmdText, "Donforlb");
                    }
                    else
                    {
                        columnId = column;
                    }
                    if (column.Length > 0)
                    {
                        // Column "0" keeps rows from any column and links to the column found
                        // above. A non-zero column restricts CallalorLmh to that number and links
                        // to it.
                        if (column == "0")
                        {
                            whereSql = whereSql + " and CallalorLmh>0 ";
                            callalorDefaultFile = callalorDefaultFile + (isComment == "1" ? "&DYj=" : "?DYj=") + columnId;
                        }
                        else
                        {
                            whereSql = whereSql + " and CallalorLmh= " + column;
                            callalorDefaultFile = callalorDefaultFile + "?DYj=" + column;
                        }
                    }
                    else
                    {
                        callalorDefaultFile = callalorDefaultFile + "?DYj=" + columnId;
                    }
                    // When the big class row exists, its name and its parent column are read. The
                    // link is then replaced by a ?Dej= link for that class.
                    if ((bigClass != "0") && !string.IsNullOrEmpty(bigClass))
                    {
                        cmdText = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + bigClass;
                        if (AldaRaData.CountCmd(cmdText) > 0)
                        {
                            cmdText = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + bigClass;
                            bigClassName = AldaRaData.GetFieldValue(cmdText, "CallalorMc");
                            cmdText = "select Donforlb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + bigClass;
                            columnId = AldaRaData.GetFieldValue(cmdText, "Donforlb");
                            cmdText = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + columnId;
                            columnName = AldaRaData.GetFieldValue(cmdText, "CallalorMc");
                            columnUrl = defaultFile + "?Dyj=" + columnId;
                            bigClassUrl = defaultFile + "?Dej=" + bigClass;
                            callalorDefaultFile = defaultFile + "?Dej=" + bigClass;
                            whereSql = whereSql + " And CallalorDlb=" + bigClass;
                            if (isComment == "1")
                            {
                                // Comment lists are further limited to the article whose id is the
                                // request's Did value.
                                whereSql = whereSql + " And CallalorWz=" + AldaRaFun.AldaRaGetNum(did).ToString();
                            }
                        }
                    }
                    // When the small class row exists, a missing big class is taken from that
                    // row's CallalorDlb. That big class then gives the column id, and the link
                    // becomes ?Dsj= for the small class.
                    if ((smallClass != "0") && !string.IsNullOrEmpty(smallClass))
                    {
                        cmdText = "select Count(CallalorMc) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + smallClass;
                        if (AldaRaData.CountCmd(cmdText) > 0)
                        {
                            cmdText = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + smallClass;
                            smallClassName = AldaRaData.GetFieldValue(cmdText, "CallalorMc");
                            if (bigClass == "0")
                            {
                                cmdText = "select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + smallClass;
                                bigClass = AldaRaData.GetFieldValue(cmdText, "CallalorDlb");
                            }
                            cmdText = "select Donforlb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + bigClass;
                            columnId = AldaRaData.GetFieldValue(cmdText, "Donforlb");
                            cmdText = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + columnId;
                            columnName = AldaRaData.GetFieldValue(cmdText, "CallalorMc");
                            columnUrl = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DYj=" + columnId;
                            callalorDefaultFile = defaultFile + "?Dsj=" + smallClass;
                            whereSql = whereSql + " And CallalorLb=" + smallClass;
                        }
                    }
                    else if (isComment == "1")
                    {
                        // A comment list without a small class links back to its article by ?Did=.
                        callalorDefaultFile = defaultFile + "?Did=" + did;
                    }
                    if (space.Trim().Length > 0)
                    {
                        // The space value is URL-escaped before it is appended, so characters such
                        // as "&" do not split the query string.
                        callalorDefaultFile = callalorDefaultFile + "&Get=4&Space=" + Uri.EscapeDataString(space);
                    }
                    if (isComment == "0")
                    {
                        // donforgd, donfortj and donfortt each add a 'y' condition on their own
                        // field, and they can be combined. They are read only from the opening
                        // tag.
                        if (labelOpenTag.IndexOf("donforgd") >= 0)
                        {
                            whereSql = whereSql + " And CallalorGd='y'";
                        }
                        if (labelOpenTag.IndexOf("donfortj") >= 0)
                        {
                            whereSql = whereSql + " And CallalorTj='y'";
                        }
                        if (labelOpenTag.IndexOf("donfortt") >= 0)
                        {
                            whereSql = whereSql + " And CallalorTt='y'";
                        }
                        if (labelOpenTag.IndexOf("search") > 0)
                        {
                            isSearch = "1";
                            AldaRaSafe.OutFeiFa(searchKey, "");
                            if (searchKey.Trim().Length > 0)
                            {
                                // Quotes in the key are doubled. A row matches when the key
                                // appears inside either CallalorMc or CallalorGjc.
                                string safeKey = searchKey.Replace("'", "''");
                                whereSql = whereSql + " And (CallalorMc like '" + likeWildcard + safeKey + likeWildcard + "' or  CallalorGjc like '" + likeWildcard + safeKey + likeWildcard + "')";
                            }
                        }
                        // Several order fields are split on "|". Field i takes sort value i, and
                        // fields past the last sort value reuse the last one. For example,
                        // "callalorsj|callalorid" with "desc|asc" orders by callalorsj desc and
                        // callalorid asc. An empty sort gives every field desc, and a sort without
                        // "|" is applied to all fields.
                        if (orderField.IndexOf('|') > 0)
                        {
                            orderSql = "";
                            for (index = 0; index < orderField.Split(new char[] { '|' }).Length; index++)
                            {
                                orderSql = orderSql + ", " + orderField.Split(new char[] { '|' })[index];
                                if (sortOrder.IndexOf('|') > 0)
                                {
                                    if (index < (sortOrder.Split(new char[] { '|' }).Length - 1))
                                    {
                                        orderSql = orderSql + AllVar.DVarSpace + sortOrder.Split(new char[] { '|' })[index];
                                    }
                                    else
                                    {
                                        orderSql = orderSql + AllVar.DVarSpace + sortOrder.Split(new char[] { '|' })[sortOrder.Split(new char[] { '|' }).Length - 1];
                                    }
                                }
                                else if (sortOrder.Length == 0)
                                {
                                    orderSql = orderSql + "  desc";
                                }
                                else
                                {
                                    orderSql = orderSql + AllVar.DVarSpace + sortOrder;
                                }
                            }
                            // Every field was prefixed with ", ", so Remove drops the leading
                            // comma.
                            orderSql = " Order By " + orderSql.Remove(0, 1);
                        }
                        else
                        {
                            // A single order field is used only if it contains lowercase
                            // "callalor". Anything else, including an empty field, falls back to
                            // CallalorSj.
                            if ((orderField.Length.ToString() == "0") || (orderField.IndexOf("callalor") == -1))
                            {
                                orderSql = " Order By CallalorSj";
                            }
                            else
                            {
                                orderSql = " Order By " + orderField;
                            }
                            if (sortOrder == "")
                            {
                                orderSql = orderSql + " desc";
                            }
                            else
                            {
                                orderSql = orderSql + " " + sortOrder;
                            }
                        }
                    }
                    else
                    {
                        // Comment lists ignore sort and order attributes and are always ordered by
                        // CallalorSj.
                        orderSql = " Order By CallalorSj";
                    }
                    if (topNum == "0")
                    {
                        topNum = "";
                    }
                    else
                    {
                        // topNum becomes a " Top N " clause here. The paging code later strips
                        // "Top" from it to get the page size back, so " Top 10 " yields "10".
                        topNum = " Top " + topNum + " ";
                    }
                    if (isComment == "1")
                    {
                        cmdText = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzPl";
                        // Comment counts additionally need CallalorYn='y'.
                        whereSql = whereSql + " and CallalorYn='y' ";
                    }
                    else
                    {
                        cmdText = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr";
                    }
                    cmdText = cmdText + whereSql;
                    // When no row matches, the whole label is replaced with an empty string.
                    if (AldaRaData.CountCmd(cmdText) > 0)
                    {
                        if (isPageNo == "0")
                        {
                            if (isComment == "1")
                            {
                                cmdText = "select" + topNum + AllVar.DVarSpace + idField + "  from " + AllVar.SjkQz() + "CallalorWzPl";
                            }
                            else
                            {
                                cmdText = "select" + topNum + AllVar.DVarSpace + idField + "  from " + AllVar.SjkQz() + "CallalorWzLr";
                                cmdText = cmdText + whereSql + orderSql;
                            }
                        }
                        else
                        {
                            if (labelText.IndexOf("pageno") > 0)
                            {
                                if (isComment == "1")
                                {
                                    cmdText = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzPl";
                                }
                                else
                                {
                                    cmdText = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr";
                                }
                                cmdText = cmdText + whereSql;
                                // The page count rounds the division up and is at least 1, since
                                // at least one row was counted. For example, 25 rows at 10 per
                                // page gives (24 / 10) + 1 = 3 pages, and 20 rows gives (19 / 10)
                                // + 1 = 2.
                                recordCount = AldaRaData.CountCmd(cmdText).ToString();
                                if (topNum.Replace("Top", "").Trim() != "0")
                                {
                                    pageSize = topNum.Replace("Top", "").Trim();
                                }
                                pageCount = (((int.Parse(recordCount.ToString()) - 1) / int.Parse(pageSize.ToString())) + 1).ToString();
                            }
                            if (isSearch == "1")
                            {
                                // Search labels page through ?Get=3 with the escaped key. A label
                                // with a space value overrides this with ?Get=4 links below.
                                callalorDefaultFile = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?Get=3&CallalorGjc=" + Uri.EscapeDataString(searchKey ?? "");
                            }
                            if (space.Trim().Length > 0)
                            {
                                callalorDefaultFile = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?Get=4&Space=" + Uri.EscapeDataString(space);
                            }
                            // With several pages, "front" never goes below 1 and "next" never goes
                            // past the last page. For example, pageNow 3 of 3 gives front DYm=2,
                            // next DYm=3 and last DYm=3; with one page every link points to DYm=1.
                            if (int.Parse(pageCount.ToString()) > 1)
                            {
                                firstUrl = callalorDefaultFile + "&DYm=1";
                                if ((int.Parse(pageNow) - 1) < 1)
                                {
                                    frontUrl = callalorDefaultFile + "&DYm=1";
                                }
                                else
                                {
                                    frontUrl = callalorDefaultFile + "&DYm=" + (int.Parse(pageNow) - 1).ToString();
                                }
                                if ((int.Parse(pageNow) + 1) > int.Parse(pageCount.ToString()))
                                {
                                    nextUrl = callalorDefaultFile + "&DYm=" + pageCount.ToString();
                                }
                                else
                                {
                                    nextUrl = callalorDefaultFile + "&DYm=" + (int.Parse(pageNow) + 1).ToString();
                                }
                                lastUrl = callalorDefaultFile + "&DYm=" + pageCount.ToString();
                            }
                            else
                            {
                                firstUrl = callalorDefaultFile + "&DYm=1";
                                frontUrl = callalorDefaultFile + "&DYm=1";
                                nextUrl = callalorDefaultFile + "&DYm=1";
                                lastUrl = callalorDefaultFile + "&DYm=1";
                            }
                            // The four link placeholders are filled in, and the opening and end
                            // tags are removed. This leaves the label's inner template as the
                            // output.
                            result = labelText.Replace("[page:first]", AldaRaGetSub.SetUrlValue(firstUrl, Gh, "")).Replace("[page:front]", AldaRaGetSub.SetUrlValue(frontUrl, Gh, "")).Replace("[page:next]", AldaRaGetSub.SetUrlValue(nextUrl, Gh, "")).Replace("[page:last]", AldaRaGetSub.SetUrlValue(lastUrl, Gh, "")).Replace(labelOpenTag, "").Replace(labelEnd, "");
                            result = result.Replace("[page:recordcount]", recordCount).Replace("[page:pagecount]", pageCount).Replace("[page:pagenow]", pageNow);
                            string pageNumBlock = "";
                            string pageNumTemplate = "";
                            string pageNumHtml = "";
                            string pageNumCount = "";
                            int startPage = 0;
                            int endPage = 0;
                            // A {pagenum:N}...{/pagenum} block inside the output becomes a list of
                            // page-number links. The loop runs until no such block is left, and
                            // each block is first cut back to its first end tag.
                            pageNumBlock = Regex.Match(result, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                            while (pageNumBlock.Trim().Length > 0)
                            {
                                pageNumBlock = pageNumBlock.Substring(0, pageNumBlock.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                                pageNumHtml = "";
                                // The template is the block without its {pagenum:N} head and its
                                // end tag. It is repeated once for each page shown.
                                pageNumTemplate = pageNumBlock.Replace(Regex.Match(pageNumBlock, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");
                                // For example, a template "{class:pg}{checked:on}<a[class]
                                // href=[page:url]>[page:num]</a>" gives normalClass "pg" and
                                // checkedClass "on". Both tokens are then removed from the
                                // template.
                                string normalClass = Regex.Match(pageNumTemplate, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "").Replace("}{", "");
                                string checkedClass = Regex.Match(pageNumTemplate, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "").Replace("}", "");
                                pageNumCount = AldaRaFun.AldaRaGetNum(Regex.Match(pageNumBlock, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", "")).ToString();
                                // At least three page numbers are always shown, even when N is
                                // smaller or missing.
                                if (int.Parse(pageNumCount) < 3)
                                {
                                    pageNumCount = "3";
                                }
                                pageNumTemplate = pageNumTemplate.Replace("{class:" + normalClass + "}", "").Replace("{checked:" + checkedClass + "}", "");
                                if (normalClass.Length > 0)
                                {
                                    // Class names become attribute text such as ' class="pg" ',
                                    // which is put in place of [class]; an empty class leaves
                                    // [class] empty.
                                    normalClass = " class=\"" + normalClass + "\" ";
                                }
                                if (checkedClass.Length > 0)
                                {
                                    checkedClass = " class=\"" + checkedClass + "\" ";
                                }
                                // Picks the range of page numbers to list from the current page,
                                // the page count and N.
                                if (pageNumCount == "0")
                                {
                                    startPage = 1;
                                    endPage = int.Parse(pageCount.ToString());
                                }
                                else if (int.Parse(pageNumCount) > int.Parse(pageCount.ToString()))
                                {
                                    // When N is larger than the page count, every page is listed,
                                    // so N 5 with 3 pages gives 1..3.
                                    startPage = 1;
                                    endPage = int.Parse(pageCount.ToString());
                                }
                                else if (int.Parse(pageNow) >= int.Parse(pageCount.ToString()))
                                {
                                    // On or past the last page, the last N pages are listed. For
                                    // example, 10 pages with N 5 gives 6..10.
                                    startPage = (int.Parse(pageCount.ToString()) - int.Parse(pageNumCount)) + 1;
                                    endPage = int.Parse(pageCount.ToString());
                                }
                                else
                                {
                                    // Otherwise the list is centred on the current page, using
                                    // half of N, rounded down, on the left side.
                                    int halfCount = int.Parse(pageNumCount) / 2;
                                    if ((int.Parse(pageNow) - halfCount) < 1)
                                    {
                                        // When centring would start before page 1, the first N
                                        // pages are listed. For example, pageNow 2 with N 5 gives
                                        // half 2, and 2 - 2 = 0 is below 1, so 1..5.
                                        startPage = 1;
                                        endPage = startPage + int.Parse(pageNumCount) - 1;
                                    }
                                    else
                                    {
                                        if ((int.Parse(pageNumCount) - 1) == halfCount)
                                        {
                                            startPage = int.Parse(pageNow) + halfCount;
                                            endPage = (startPage + int.Parse(pageNumCount)) + 1;
                                        }
                                        else
                                        {
                                            // For example, pageNow 6, N 5 and 10 pages give 4..8.
                                            startPage = int.Parse(pageNow) - halfCount;
                                            endPage = (startPage + int.Parse(pageNumCount)) - 1;
                                        }
                                        // A range running past the last page is moved back so it
                                        // ends there. For example, pageNow 9 with N 5 gives 7..11,
                                        // which becomes 6..10.
                                        if (endPage > int.Parse(pageCount.ToString()))
                                        {
                                            endPage = int.Parse(pageCount.ToString());
                                            startPage = (endPage - int.Parse(pageNumCount)) + 1;
                                        }
                                    }
                                }
                                for (int i = startPage; i <= endPage; i++)
                                {
                                    string dyUrl = callalorDefaultFile + "&DYm=" + i.ToString();
                                    // The current page is found by string comparison with pageNow.
                                    // It gets the checked class and "selected" for
                                    // [page:selected], while every other page gets the normal
                                    // class and an empty string.
                                    if (i.ToString() == pageNow)
                                    {
                                        pageNumHtml = pageNumHtml + pageNumTemplate.Replace("[page:url]", AldaRaGetSub.SetUrlValue(dyUrl, Gh, "")).Replace("[page:num]", i.ToString()).Replace("[class]", checkedClass).Replace("[page:selected]", "selected");
                                    }
                                    else
                                    {
                                        pageNumHtml = pageNumHtml + pageNumTemplate.Replace("[page:url]", AldaRaGetSub.SetUrlValue(dyUrl, Gh, "")).Replace("[page:num]", i.ToString()).Replace("[class]", normalClass).Replace("[page:selected]", "");
                                    }
                                }
                                // Replace removes every copy of this block at once. The next
                                // search then finds the following block, if any.
                                result = result.Replace(pageNumBlock, pageNumHtml);
                                pageNumBlock = Regex.Match(result, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                            }
                        }
                    }
                    else
                    {
                        result = "";
                    }
                }
                else
                {
                    result = "";
                }
                // Replace swaps every copy of this exact label in the whole text, so identical
                // labels are expanded together. The text is then searched again from its start.
                CallalorLr = CallalorLr.Replace(labelText, result);
                result = "";
                match = Regex.Match(CallalorLr, labelPattern);
                labelText = match.ToString();
                if (labelText.Length > (labelText.IndexOf(labelEnd) + labelEnd.Length))
                {
                    labelText = labelText.Substring(0, labelText.IndexOf(labelEnd) + labelEnd.Length);
                }
            }
            // Labels are replaced with their expansion or an empty string; the rest of the
            // template text is returned unchanged.
            return CallalorLr;
        }
    }
}
