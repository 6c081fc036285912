/*
 * Expands two kinds of template blocks in a page's HTML using article rows from the database.
 * Keyword blocks become one copy of their inner template per keyword of the article whose id is in
 * Did, each with a search link. Keyrecord blocks read filter attributes from their opening tag,
 * build a WHERE clause, query CallalorWzlr, and render the inner template once per returned row.
 * Both passes follow the same loop. Match the first block, cut it at its first closing tag,
 * replace it, then match again in the updated text. Did and Dyj are set to "0" when they are not
 * numbers, before any query uses them.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using AldaRaSub;
using TalraRa;
using FennoNor;

namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {
        /// <summary>
        /// Replaces two kinds of template tags in CallalorLr and returns the result. First every
        /// {garlevex:keyword} block is filled with the current article's keywords as search links.
        /// Then every {garlevex:keyrecord ...} block is filled with a list of related articles from
        /// CallalorWzLr.
        /// </summary>
        public string GarleVexKeyWord(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            #region 和动画 关键词
            // sqlPflh is placed on both sides of each keyword in the LIKE patterns built in the
            // keyrecord pass.
            string sqlPflh = BeltedorSqlAcsFun.FunGetSjkTpf();
            string sql;
            string AutoPageLink = "";
            string Donforj = "";
            string Donforj1 = "";
            string ianYyr = "";
            string ianYear = "";
            string ianMonth = "";
            string Donforkey = "";
            string hdhhdhkeyBigin;           //开始和动画 标识
            string hdhhdhkeyEnd;             //结束和动画 标识
            string MathLs = "";    //正则 临时
            string hdhkeyrecordJlStr = "";  //内容临时
            string CallalorSjLStr = "";  //调用字段列表
            string Donforlj = "search.aspx?CallalorGjc=";
            string CallalorGjc = "";
            string CallalorGjcLj;
            string Donfordz;   //标签模板
            // Donformaxyja is shared. It serves as a loop index in the order-building code and as
            // the row counter for [record:jsq].
            int Donformaxyja = 0;  //计数器
            string CallalorGjcAsp = "";   //关键词连接语句
            long CallalorNum;
            // An empty Did is left empty, while a non-numeric one such as "12a" becomes "0". Both
            // cases later count as "no article".
            if (!string.IsNullOrEmpty(Did) && !long.TryParse(Did, out CallalorNum))
            {
                Did = "0";
            }
            if (!string.IsNullOrEmpty(Dyj) && !long.TryParse(Dyj, out CallalorNum))
            {
                Dyj = "0";
            }
            // 和动画 关键词
            hdhhdhkeyEnd = "{/garlevex:keyword}";
            // [\D|\d] matches any character, including newlines, and the + is greedy. The match
            // therefore runs from the first opening tag to the last closing tag in the page. This
            // is why it is cut back afterwards.
            hdhhdhkeyBigin = "{garlevex:keyword}[\\D|\\d]+" + hdhhdhkeyEnd;
            Match CallalorLrBeltedorKeyMathKey = Regex.Match(CallalorLr, hdhhdhkeyBigin);
            MathLs = CallalorLrBeltedorKeyMathKey.ToString();
            #region 截取至结束标识
            // Keeps text up to and including the first closing tag. For example,
            // "{garlevex:keyword}A{/garlevex:keyword}x{garlevex:keyword}B{/garlevex:keyword}"
            // becomes "{garlevex:keyword}A{/garlevex:keyword}". When there is no match, MathLs is
            // empty, IndexOf gives -1, and the test is false.
            if (MathLs.Length > MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length)
            {
                MathLs = MathLs.Substring(0, MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length);
            }
            #endregion

            #region 自定义搜索方案(主站)
            //-----自定义搜索主站方案
            if (!string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir)))
            {
                // AllVar.SysTempId is set from the CallalorBeltedor row of the current
                // AllVar.WxUser. GetFieldValue reads the field named by the session directory
                // value. That id then selects the Xtmb row below.
                sql = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                AllVar.SysTempId = AldaRaData.GetFieldValue(sql, AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir));
                // The session directory decides which Xtmb row supplies the search setting:
                // CallalorYn=0 for the system directory, 1 for any other.
                if (AldaRaFun.FunGetSesVal(AllVar.SesGetPcSjDir) == AllVar.SysGetSjDir)
                {
                    sql = "select CallalorSearch From " + AllVar.SjkQz() + "Callalor" + "Xtmb Where CallalorYn=0 And CallalorLb=0 And CallalorId=" + AllVar.SysTempId;
                }
                else
                {

                    sql = "select CallalorSearch From " + AllVar.SjkQz() + "Callalor" + "Xtmb Where CallalorYn=1 And CallalorLb=0 And CallalorId=" + AllVar.SysTempId;
                }

                // A non-empty CallalorSearch switches keyword links from search.aspx to the
                // default file with get=3.
                Donforj1 = AldaRaData.GetFieldValue(sql, "CallalorSearch");
                if (!string.IsNullOrEmpty(Donforj1))
                {
                    Donforlj = BeltedorGetFun.GetDefaultFile() + "?get=3&CallalorGjc=";
                }

                // Donforkey stays empty during this pass, so the loop runs while a block is found.
                // Each iteration removes the matched block text from CallalorLr, which lets the
                // next Regex.Match find the following block.
                while (CallalorLrBeltedorKeyMathKey.Success && Donforkey.IndexOf(MathLs) == -1)
                {
                    // What remains is the per-keyword template between the tags. It still holds
                    // the [keyword:href] and [keyword:title] placeholders. Only "\n" is removed,
                    // so any "\r" characters stay.
                    Donfordz = MathLs.Replace(hdhhdhkeyEnd, "").Replace("{garlevex:keyword}", "").Replace("\n", "");
                    // Without a usable article id the block is replaced by an empty string and
                    // disappears from the page.
                    if (Did != "0" && !string.IsNullOrEmpty(Did))
                    {
                        // The existence check comes first, so an id with no CallalorWzLr row also
                        // gives an empty replacement instead of a lookup on a missing row.
                        sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + Did;
                        if (AldaRaData.CountCmd(sql) > 0)
                        {
                            sql = "select CallalorGjc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Did;
                            CallalorGjc = AldaRaData.GetFieldValue(sql, "CallalorGjc");
                            // Pipes, full-width commas and spaces all become commas. For example,
                            // "a|b c" becomes "a,b,c".
                            CallalorGjc = CallalorGjc.Replace("|", ",");
                            CallalorGjc = CallalorGjc.Replace("，", ",");           //中文逗号
                            CallalorGjc = CallalorGjc.Replace(" ", ",");
                    
                            // The split branch is taken only when a comma sits after position 0.
                            // ",news" has its only comma at index 0, so it goes to the else
                            // branch, which drops every comma and gives "news".
                            if (CallalorGjc.IndexOf(",") > 0)
                            {
                                while (CallalorGjc.IndexOf(",") == 0)
                                {
                                    CallalorGjc = CallalorGjc.Remove(0, 1);
                                }
                                foreach (string CallalorGjcFj in CallalorGjc.Split(','))
                                {
                                    // Each link is Fdh.CallalorSsMl, then the link base, then the
                                    // keyword text as it stands.
                                    CallalorGjcLj = Fdh.CallalorSsMl + Donforlj + CallalorGjcFj;
                                    // One copy of the template is appended per split entry. "a,b"
                                    // gives two linked copies. Empty entries, as in "a,,b", still
                                    // add a copy with an empty title.
                                    CallalorGjcAsp += Donfordz.Replace("[keyword:href]", CallalorGjcLj).Replace("[keyword:title]", CallalorGjcFj);
                                }

                            }
                            else
                            {
                                CallalorGjc = CallalorGjc.Replace(",", "");
                                CallalorGjcLj = Fdh.CallalorSsMl + Donforlj + CallalorGjc;
                                // A single keyword gives exactly one copy. An empty keyword field
                                // still produces one copy, with an empty title and a link ending
                                // in "=".
                                CallalorGjcAsp = Donfordz.Replace("[keyword:href]", CallalorGjcLj).Replace("[keyword:title]", CallalorGjc);
                            }
                        }
                        else
                        {
                            CallalorGjcAsp = "";
                        }
                    }
                    else
                    {
                        CallalorGjcAsp = "";
                    }
                    // String.Replace swaps every occurrence of this exact block text at once, so
                    // identical blocks elsewhere in the page get the same keyword links.
                    CallalorLr = CallalorLr.Replace(MathLs, CallalorGjcAsp);
                    // The accumulator is reset so the next block's links do not include this
                    // block's.
                    CallalorGjcAsp = "";
                    // The match runs again on the updated text and is cut back the same way, so
                    // blocks are handled from first to last in the page.
                    CallalorLrBeltedorKeyMathKey = Regex.Match(CallalorLr, hdhhdhkeyBigin);
                    MathLs = CallalorLrBeltedorKeyMathKey.ToString();
                    #region 截取至结束标识
                    if (MathLs.Length > MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length)
                    {
                        MathLs = MathLs.Substring(0, MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length);
                    }
                    #endregion
                }
            }
            #endregion
            #endregion
            #region 和动画 多条信息截取列表
            Donforj = "";
            CallalorGjcAsp = "";   //清空
            // 和动画 多条信息 截取列表
            hdhhdhkeyEnd = "{/garlevex:keyrecord}";
            // The pattern leaves the opening tag open so it can carry attributes, as in
            // "{garlevex:keyrecord num=5 column=dyj}...{/garlevex:keyrecord}".
            hdhhdhkeyBigin = "{garlevex:keyrecord[\\D|\\d]+" + hdhhdhkeyEnd;
            CallalorLrBeltedorKeyMathKey = Regex.Match(CallalorLr, hdhhdhkeyBigin);
            MathLs = CallalorLrBeltedorKeyMathKey.ToString();   //正则表达式匹配的内容
            #region 截取至结束标识
            if (MathLs.Length > MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length)
            {
                MathLs = MathLs.Substring(0, MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length);
            }
            #endregion
            // A block can start with "keyword=" only after "{", so "<= 0" means the attribute is
            // absent. With no article id and no keyword attribute, every keyrecord block is
            // removed without a query.
            if ((string.IsNullOrEmpty(Did) || Did == "0") && MathLs.IndexOf("keyword=") <= 0)
            {
                // Donforkey collects the text of each block already handled. The loop ends once
                // the current match equals, or is contained in, a block seen before.
                while (CallalorLrBeltedorKeyMathKey.Success && Donforkey.IndexOf(MathLs) == -1)
                {
                    CallalorSjLStr = "";
                    MathLs = MathLs.Substring(0, MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length);             //将标识还原到开始
                    Donforkey += MathLs;
                    // hdhkeyrecordJlStr is empty here, so the block is deleted from the page.
                    CallalorLr = CallalorLr.Replace(MathLs, hdhkeyrecordJlStr);
                    hdhkeyrecordJlStr = "";
                    CallalorLrBeltedorKeyMathKey = Regex.Match(CallalorLr, hdhhdhkeyBigin);
                    MathLs = CallalorLrBeltedorKeyMathKey.ToString();
                }
            }
            else
            {
                string keyzzgjc = "";
                string CallalorKj = "";                    //会员空间
                sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + Did;
                // The query path runs when the article exists or the block names its own keywords.
                // With neither, keyrecord blocks stay in the page unchanged.
                if (AldaRaData.CountCmd(sql) > 0 || MathLs.IndexOf("keyword=") > 0)
                {
                    while (CallalorLrBeltedorKeyMathKey.Success && Donforkey.IndexOf(MathLs) == -1)
                    {
                        // The filter is rebuilt for each block. It keeps rows with CallalorYn='y'
                        // and CallalorDlb>0 and excludes the current article itself.
                        Donforj = " Where CallalorYn='y' and CallalorDlb>0 And CallalorId <> " + Did;
                        if (MathLs.IndexOf("keyword=") > 0)
                        {
                            // Split(' ')[0] keeps the value only up to the first space. For
                            // example, "keyword=a|b num=5 " yields "a|b". When no space follows
                            // the value anywhere in the block, the match is empty and keyzzgjc is
                            // "".
                            keyzzgjc = Regex.Match(MathLs, "keyword=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("keyword=", "");      //最后面的.是为了不让 匹配第一个时， 有空格集合转移符（注：匹配第一个空格时）
                            // Single quotes are doubled because the keywords go inside SQL string
                            // literals below.
                            keyzzgjc = keyzzgjc.Replace("'", "''");
                            // Only pipes are turned into commas here. Spaces and full-width commas
                            // are kept, unlike in the keyword pass.
                            CallalorGjc = keyzzgjc.Replace("|", ",");
                            if (CallalorGjc.IndexOf(",") > 0)                  //多关键词
                            {
                                while (CallalorGjc.IndexOf(",") == 0)
                                {
                                    CallalorGjc = CallalorGjc.Remove(0, 1);
                                }
                                // Starting with "1=0" lets every keyword add an " or (...)" term.
                                // "a,b" gives "and (1=0 or (CallalorGjc like …a… or CallalorMc
                                // like …a…) or (…b…))". A row matches if any keyword appears in
                                // its keywords or its name.
                                Donforj += " and (1=0 ";
                                foreach (string CallalorGjcFj in CallalorGjc.Split(','))
                                {
                                    Donforj += " or (CallalorGjc like '" + sqlPflh + CallalorGjcFj + sqlPflh + "' or  CallalorMc like '" + sqlPflh + CallalorGjcFj + sqlPflh + "')";
                                }
                                Donforj += " )";
                            }
                            else
                            {
                                // An empty keyword value is replaced by the fixed text "aldara".
                                // This single-keyword branch tests only CallalorGjc, not
                                // CallalorMc.
                                if (keyzzgjc.Trim().Length == 0)
                                {
                                    keyzzgjc = "aldara";
                                }
                                Donforj += " And CallalorGjc like '" + sqlPflh + keyzzgjc + sqlPflh + "'";
                            }
                        }
                        else
                        {
                            // Without a keyword attribute, the related rows are found through the
                            // current article's own CallalorGjc keywords, combined the same way as
                            // above.
                            sql = "select CallalorGjc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Did;
                            CallalorGjc = AldaRaData.GetFieldValue(sql, "CallalorGjc");
                            CallalorGjc = CallalorGjc.Replace("'", "''");
                            CallalorGjc = CallalorGjc.Replace("|", ",");
                            if (CallalorGjc.IndexOf(",") > 0)                  //多关键词
                            {
                                while (CallalorGjc.IndexOf(",") == 0)
                                {
                                    CallalorGjc = CallalorGjc.Remove(0, 1);
                                }
                                Donforj += " and (1=0 ";
                                foreach (string CallalorGjcFj in CallalorGjc.Split(','))
                                {
                                    Donforj += " or (CallalorGjc like '" + sqlPflh + CallalorGjcFj + sqlPflh + "' or  CallalorMc like '" + sqlPflh + CallalorGjcFj + sqlPflh + "')";
                                }
                                Donforj += " )";
                            }
                            else
                            {
                                Donforj += " And (CallalorGjc like '" + sqlPflh + CallalorGjc + sqlPflh + "' or  CallalorMc like '" + sqlPflh + CallalorGjc + sqlPflh + "')";
                            }


                        }
                        string CallalorLmh = "";                   //列表栏目
                        string CallalorDlb = "";                   //大类列表
                        string CallalorSort = "";                //排序方式
                        string CallalorOrder = "";               //排序列名
                        string CallalorSj = "";                  //排序语句
                        string CallalorLbm = "";                   //小类列表
                        if (MathLs.IndexOf("column=") > 0)
                        {
                            // The column value is the word characters after column=. "dyj"
                            // means the current page's Dyj. An empty value or "0" becomes
                            // CallalorLmh>0, meaning any column.
                            CallalorLmh = Regex.Match(MathLs, "column=\\w+").ToString().Replace("column=", "").Trim();                 //栏目名称
                            if (CallalorLmh.ToLower() == "dyj")
                            {
                                CallalorLmh = Dyj;
                            }
                            else if (string.IsNullOrEmpty(CallalorLmh))
                            {
                                CallalorLmh = "0";
                            }
                            if (CallalorLmh != "0" && !string.IsNullOrEmpty(CallalorLmh))
                            {
                                Donforj += " And CallalorLmh=" + CallalorLmh;        //分类父级id
                            }
                            else
                            {
                                Donforj += " And CallalorLmh>0";        //分类父级id
                            }
                        }
                        // This pattern needs a space after the value. "bigclass=3 " is read as 3,
                        // while "bigclass=3}" yields nothing and adds no filter. The value "dej"
                        // is replaced with the Dej argument before AldaRaGetNum is applied.
                        if (MathLs.IndexOf("bigclass=") > 0)                       //获取大标题名称
                        {
                            CallalorDlb = Regex.Match(MathLs, "bigclass=\\w+ ").ToString().Replace("bigclass=", "").Trim();
                            if (CallalorDlb.Trim().Length > 0)
                            {
                                if (CallalorDlb == "dej")
                                {
                                    CallalorDlb = Dej;
                                }
                                CallalorDlb = AldaRaFun.AldaRaGetNum(CallalorDlb).ToString();
                                if (CallalorDlb != "0" && !string.IsNullOrEmpty(CallalorDlb))
                                {
                                    Donforj += " And CallalorDlb=" + CallalorDlb;
                                }
                                else
                                {
                                    Donforj += " And CallalorDlb>0";        //分类父级id
                                }
                            }
                        }
                        // smallclass works like bigclass, trailing space included, with "dsj"
                        // meaning the Dsj argument. A non-zero result filters on the CallalorLb
                        // column, and "0" adds no filter.
                        CallalorLbm = Regex.Match(MathLs, "smallclass=\\w+ ").ToString().Replace("smallclass=", "").Trim();
                        if (CallalorLbm.Trim().Length > 0)
                        {
                            if (CallalorLbm == "dsj")
                            {
                                CallalorLbm = Dsj;
                            }
                            CallalorLbm = AldaRaFun.AldaRaGetNum(CallalorLbm).ToString();
                            if (CallalorLbm != "0" && !string.IsNullOrEmpty(CallalorLbm))
                            {
                                Donforj += " And CallalorLb=" + CallalorLbm;
                            }
                            else
                            {
                                Donforj += " ";
                            }
                            if (CallalorLbm == "dsj")
                            {
                                CallalorLbm = Dsj;
                            }
                            CallalorLbm = AldaRaFun.AldaRaGetNum(CallalorLbm).ToString();
                        }
                        CallalorSort = Regex.Match(MathLs, "sort=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("sort=", "");
                        CallalorOrder = Regex.Match(MathLs, "order=[\\s\\S]*.}").ToString().Replace("order=", "").Split('}')[0].Replace("}", "");
                        if (CallalorOrder.IndexOf('|') > 0)
                        {
                            CallalorSj = "";
                            for (Donformaxyja = 0; Donformaxyja < CallalorOrder.Split('|').Length; Donformaxyja++)
                            {
                                CallalorSj += ", " + CallalorOrder.Split('|')[Donformaxyja];
                                if (CallalorSort.IndexOf('|') > 0)
                                {
                                    if (Donformaxyja < CallalorSort.Split('|').Length - 1)
                                    {
                                        CallalorSj += AllVar.DVarSpace + CallalorSort.Split('|')[Donformaxyja];
                                    }
                                    else
                                    {
                                        CallalorSj += AllVar.DVarSpace + CallalorSort.Split('|')[CallalorSort.Split('|').Length - 1];
                                    }
                                }
                                else if (CallalorSort.Length == 0)
                                {
                                    CallalorSj += "  desc";
                                }
                                else
                                {
                                    CallalorSj += AllVar.DVarSpace + CallalorSort;
                                }
                            }
                            CallalorSj = " Order By " + CallalorSj.Remove(0, 1);
                        }
                        else
                        {
                            {
                                // A single order column is used only if it contains "callalor".
                                // Anything else falls back to CallalorSj.
                                if (CallalorOrder.Length.ToString() == "0" || CallalorOrder.IndexOf("callalor") == -1)
                                {
                                    CallalorSj = " Order By CallalorSj";
                                }
                                else
                                {
                                    CallalorSj = " Order By " + CallalorOrder;
                                }
                            }
                            if (CallalorSort == "")
                            {
                                CallalorSj += " desc";
                            }
                            else
                            {
                                CallalorSj += " " + CallalorSort;
                            }
                        }
                        // "space=0" means the Space argument. If space= is present but has no
                        // trailing space, CallalorKj stays "" and the filter requires
                        // CallalorYh=''.
                        if (MathLs.IndexOf("space=") > 0)        //会员空间
                        {
                            CallalorKj = Regex.Match(MathLs, "space=\\w+ ").ToString().Replace("space=", "").Trim();
                            if (CallalorKj == "0")
                            {
                                CallalorKj = Space;
                            }
                            if (CallalorKj.Trim() == "0")
                            {
                                CallalorKj = Space;
                            }
                            Donforj += " And CallalorYh='" + CallalorKj.Replace("'", "''") + "' ";
                        }
                        // These flag checks search the whole block, inner template included. A
                        // word such as "photonews" anywhere in it adds the filter.
                        if (MathLs.IndexOf("photonews") > 0)     //图片新闻
                        {
                            Donforj += " And CallalorTp <> '' And CallalorTp <> 'n' ";
                        }
                        if (MathLs.IndexOf("videonews") > 0)     //视频新闻
                        {
                            Donforj += " And CallalorSp <> '' And CallalorSp <> 'n' ";
                        }
                        if (MathLs.IndexOf("donforgd") >= 0)     //多钢灯
                        {
                            Donforj += " And CallalorGd='y' ";
                        }
                        if (MathLs.IndexOf("donfortj") >= 0)     //多推荐
                        {
                            Donforj += " And CallalorTj='y' ";
                        }
                        if (MathLs.IndexOf("donfortt") >= 0)     //多头条
                        {
                            Donforj += " And CallalorTt='y' ";
                        }
                        CallalorSjLStr = "";
                        MathLs = MathLs.Substring(0, MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length);             //将标识还原到开始
                        Donforkey += MathLs;
                        // Dot does not cross newlines and (.*?) stops at the first "}", so this
                        // matches the opening tag even when the block is on one line.
                        Match MathLsLs = Regex.Match(MathLs, "{garlevex:keyrecord(.*?)}");
                        bool boldonfor = false;
                        string MSqlRND = "";
                        string Acsbzf = BeltedorSqlAcsFun.BeltedorGetAcsOrSql();
                        // A random flag puts a random key first in the ORDER BY. NEWID() is used
                        // when the helper returns "1" and rnd(CallalorId) when it returns "2". Any
                        // other value gives no randomising.
                        if (MathLsLs.ToString().IndexOf("random") > 0)
                        {
                            boldonfor = true;
                        }
                        if (boldonfor == true)
                        {
                            switch (Acsbzf)
                            {
                                case "1":
                                    MSqlRND = " NEWID(),";
                                    break;
                                case "2":
                                    MSqlRND = " rnd(CallalorId),";
                                    break;
                            }
                        }
                        // The per-row template is the block without its opening tag, its closing
                        // tag and its "\n" characters. [record:...] placeholders remain in it and
                        // are filled for each row.
                        Donfordz = MathLs.Replace(MathLsLs.ToString(), "").Replace(hdhhdhkeyEnd, "").Replace("\n", "");
                        // The num= text is passed through AldaRaGetNum and used as the TOP count.
                        // "num=8" gives "select Top 8 …" if that helper returns 8.
                        string topBeltedor = AldaRaFun.AldaRaGetNum(Regex.Match(MathLs, "num=(\\w+)").ToString().Replace("num=", "")).ToString(); //调用条数
                        //自定义标签记录条数
                        MatchCollection regNumOneTagCount = Regex.Matches(MathLs, @"\[record:callalor(\w+)]");
                        if (regNumOneTagCount.Count > 0)
                        {
                            for (Donformaxyja = 0; Donformaxyja < regNumOneTagCount.Count; Donformaxyja++)
                            {
                                Match mNumOneTagCount = regNumOneTagCount[Donformaxyja];
                                string CallalorZd = mNumOneTagCount.Groups[1].Value;
                                if (mNumOneTagCount.Success)
                                {
                                    // Duplicates are skipped by a substring test on the list so
                                    // far. A field whose name is contained in an earlier one, such
                                    // as callalormc after callalormcx, is also skipped.
                                    if (CallalorSjLStr.IndexOf("callalor" + CallalorZd) == -1)                    //将查找的内容转化为字符的
                                    {
                                        if (CallalorSjLStr == "")
                                        {
                                            CallalorSjLStr = ",callalor" + CallalorZd;
                                        }
                                        else
                                        {
                                            CallalorSjLStr += ",callalor" + CallalorZd;
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            // A block with no [record:callalor...] placeholder is removed, and the
                            // method returns at once. Any later keyrecord blocks stay in the page
                            // unprocessed.
                            hdhkeyrecordJlStr = "";
                            CallalorLr = CallalorLr.Replace(MathLs, hdhkeyrecordJlStr);
                            return CallalorLr;
                        }
                        // The five fixed columns feed the link and date placeholders, and the
                        // collected fields are appended after them. The rows are ordered by the
                        // random key, if set, then by CallalorSj newest first.
                        sql = "select Top " + topBeltedor + " CallalorLmh,CallalorDlb,CallalorLb,CallalorId,CallalorSj" + CallalorSjLStr.Replace(",CallalorId", "").Replace(",CallalorLbm", "").Replace(",CallalorDlb", "").Replace(",CallalorLb", "") + " from " + AllVar.SjkQz() + "CallalorWzlr" + Donforj + " order By " + MSqlRND + " CallalorSj Desc";
                        // The leading comma is dropped so the list splits into bare names such as
                        // "callalormc,callalorgjc".
                        if (CallalorSjLStr.IndexOf(",") == 0)
                        {
                            CallalorSjLStr = CallalorSjLStr.Remove(0, 1);
                        }
                        using (DataTable DMaxDTlr = AldaRaData.GetDataTable(sql))
                        {
                            // [record:jsq] counts rows from 1 in query order.
                            Donformaxyja = 1;
                            foreach (DataRow dr in DMaxDTlr.Rows)
                            {
                                // The row link is built from the row's own CallalorLmh and
                                // CallalorDlb. DSj is added only when CallalorLb is not "0", and
                                // Did is appended when the link is placed.
                                AutoPageLink = BeltedorGetFun.GetDefaultFile() + "?Dyj=" + dr["CallalorLmh"].ToString() + "&DEj=" + dr["CallalorDlb"].ToString() + "";

                                // The CallalorSj date is reduced to yyyy-MM-dd, then split.
                                // ianYear holds the month (MM) and ianMonth the day (dd). The
                                // replacements below pair them with outsjmonth and outsjday
                                // accordingly.
                                Donforj1 = System.Convert.ToDateTime(dr["CallalorSj"].ToString()).ToString("yyyy-MM-dd");
                                ianYyr = System.Convert.ToDateTime(Donforj1).ToString("yyyy");
                                ianYear = System.Convert.ToDateTime(Donforj1).ToString("MM");
                                ianMonth = System.Convert.ToDateTime(Donforj1).ToString("dd");
                                if (dr["CallalorLb"].ToString() != "0")
                                {
                                    AutoPageLink += "&DSj=" + dr["CallalorLb"].ToString() + "";
                                }
                                // A list with no comma holds a single field name and is filled
                                // directly. Otherwise each name is filled in turn. DataRow lookup
                                // by column name falls back to a case-insensitive match, so
                                // lowercase names find their columns.
                                if (CallalorSjLStr.IndexOf(",") == -1)
                                {
                                    CallalorGjcAsp = Donfordz.Replace("[record:link]", AldaRaGetSub.SetUrlValue(AutoPageLink + "&Did=" + dr["CallalorId"].ToString() + "", "")).Replace("[record:jsq]", Donformaxyja.ToString());
                                    CallalorGjcAsp = CallalorGjcAsp.Replace("[record:" + CallalorSjLStr + "]", dr[CallalorSjLStr].ToString());
                                }
                                else
                                {
                                    CallalorGjcAsp = Donfordz.Replace("[record:link]", AldaRaGetSub.SetUrlValue(AutoPageLink + "&Did=" + dr["CallalorId"].ToString() + "", "")).Replace("[record:jsq]", Donformaxyja.ToString());
                                    foreach (string CallalorSjL in CallalorSjLStr.Split(','))
                                    {
                                        CallalorGjcAsp = CallalorGjcAsp.Replace("[record:" + CallalorSjL + "]", dr[CallalorSjL].ToString());
                                    }
                                }
                                CallalorGjcAsp = CallalorGjcAsp.Replace("[record:outsjyyr]", Donforj1);
                                CallalorGjcAsp = CallalorGjcAsp.Replace("[record:outsjyear]", ianYyr);
                                CallalorGjcAsp = CallalorGjcAsp.Replace("[record:outsjmonth]", ianYear);
                                CallalorGjcAsp = CallalorGjcAsp.Replace("[record:outsjday]", ianMonth);
                                // Each row's filled copy is appended, so the block becomes all
                                // returned rows in order. An empty result removes the block.
                                hdhkeyrecordJlStr += CallalorGjcAsp;
                                /*记录条数*/
                                Donformaxyja++;
                            }
                        }
                        // The block text is replaced by the rendered rows, the buffer is cleared,
                        // and the next keyrecord block is matched and cut at its first closing
                        // tag.
                        CallalorLr = CallalorLr.Replace(MathLs, hdhkeyrecordJlStr);
                        hdhkeyrecordJlStr = "";
                        CallalorLrBeltedorKeyMathKey = Regex.Match(CallalorLr, hdhhdhkeyBigin);
                        MathLs = CallalorLrBeltedorKeyMathKey.ToString();
                        #region 截取至结束标识
                        if (MathLs.Length > MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length)
                        {
                            MathLs = MathLs.Substring(0, MathLs.IndexOf(hdhhdhkeyEnd) + hdhhdhkeyEnd.Length);
                        }
                        #endregion
                    }
                }
            }
            // The text is returned with both kinds of block expanded or removed, except for blocks
            // the passes above skip.
            return CallalorLr;
            #endregion

   
        }

    }
}
