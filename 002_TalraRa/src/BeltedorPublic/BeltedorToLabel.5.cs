/*
 * Expands two template tags in the text passed in and returns the changed text. Keyword blocks
 * become one search link per keyword of the current article. Keyrecord blocks become a list of
 * matching article rows, with the query built from the tag's attributes. Both passes work the same
 * way: a regex finds a block, the match is cut back to its first closing tag, every copy of that
 * exact block is replaced, and the text is searched again. The keyword pass runs first, and only
 * when Gh.BeltedorGetPcSjDir is set. The keyrecord pass then runs on the text the keyword pass
 * left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using System.Text.RegularExpressions;
using TalraRa.BeltedorModel;

namespace TalraRa.BeltedorPublic
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Expands two template tags in CallalorLr and returns the result:
        /// {garlevex:keyword}…{/garlevex:keyword} becomes one search link per keyword of the
        /// current article, and {garlevex:keyrecord …}…{/garlevex:keyrecord} becomes a list of
        /// matching articles. Each tag is swapped in place, then the text is searched again, so
        /// tags that remain are found on the next pass.
        /// </summary>
        public String GarleVexKeyWord(String CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            String DbDId = Hegr.Dyj.ToString();
            String DbDejlb = Hegr.Dej.ToString();
            String DbDsjlb = Hegr.Dsj.ToString();
            // The current article id is passed through AldaRaGetNum and kept as a string. Both
            // passes compare it with "0" and the empty string to decide whether there is an
            // article to read keywords from.
            String DbDId2 = AldaRaSub.AldaRaFun.AldaRaGetNum((Hegr.Did).ToString()).ToString();
            String DbDym = Hegr.Dym.ToString();
            String DbDejid = Hegr.Dzj.ToString();
            String DbDlrid = Hegr.Dlr.ToString();
            String DbDyh = Hegr.Dzl.ToString();
            String DbDtt = Hegr.Dzt.ToString();
            String DbDgjc = Hegr.CallalorGjc.ToString();
            String Space = Hegr.Space;
            // This value is put on both sides of every LIKE term built below, so each keyword is
            // matched with the same wrapper before and after it.
            String sqlsingle = BeltedorSqlAcsFun.FunGetSjkTpf();
            String Sqlx;

            // R1 collects each keyrecord block once it is processed, and both loops stop when the
            // current match is already in R1. In the keyword pass R1 stays empty, so that loop
            // ends only when no block is found.
            String R1 = "";

            String outsjyyr = "";
            String outsjyear = "";
            String outsjmonth = "";
            String outsjday = "";

            String getname = "";
            String expstr;
            String mhzq, WRLmax;
            // This is the default link target for keyword links. It is swapped for the default
            // page with get=3 when the template row has a search value.
            String getsfire = "search.aspx?CallalorGjc=";
            string outsearchname = "";
            string getnum;
            Int32 JSq = 0;
            String GroupCC = "";
            string Refgjc;
            string Getref = "";
            Match M;
            Match m1;
            String RM;
            expstr = "{/garlevex:keyword}";
            // [\D|\d] matches any character and is greedy, so the match runs from the first
            // opening tag to the last closing tag. At least one character must sit between the
            // tags, so an empty tag pair is never matched.
            mhzq = "{garlevex:keyword}[\\D|\\d]+" + expstr;
            M = Regex.Match(CallalorLr, mhzq);
            WRLmax = M.ToString();
            // The greedy match can cover several blocks. Example:
            // "{garlevex:keyword}x{/garlevex:keyword}B{garlevex:keyword}y{/garlevex:keyword}" is
            // cut to the first block, "{garlevex:keyword}x{/garlevex:keyword}". When nothing
            // matched, IndexOf gives -1 and the empty string is left as it is.
            if (WRLmax.Length > WRLmax.IndexOf(expstr) + expstr.Length)
            {
                WRLmax = WRLmax.Substring(0, WRLmax.IndexOf(expstr) + expstr.Length);
            }
            String record7;
            string RMR;
            // When the Gh setting is blank, this whole pass is skipped and any keyword tags stay
            // in the text unchanged.
            if (!string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                // The column named by Gh.BeltedorGetPcSjDir is read from the CallalorBeltedor row
                // for AllVar.WxUser. Its numeric value is then used as the template row id.
                Sqlx = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                String GetIdsj = AldaRaSub.AldaRaFun.AldaRaGetNum(FennoNor.AldaRaData.GetFieldValue(Sqlx, Gh.BeltedorGetPcSjDir)).ToString();
                // The CallalorYn value in the filter depends on whether the configured column
                // equals AllVar.SysGetSjDir: 0 when it does, 1 when it does not.
                if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                {
                    Sqlx = "select CallalorSearch From " + AllVar.SjkQz() + "CallalorXtmb Where CallalorYn=0 And CallalorLb=0 And CallalorId=" + GetIdsj + "";
                }
                else
                {
                    Sqlx = "select CallalorSearch From " + AllVar.SjkQz() + "CallalorXtmb Where CallalorYn=1 And CallalorLb=0 And CallalorId=" + GetIdsj + "";
                }
                String sSearch = FennoNor.AldaRaData.GetFieldValue(Sqlx, "CallalorSearch");
                // When the template row has a non-empty CallalorSearch value, links go through the
                // default page with get=3 instead of search.aspx.
                if (!string.IsNullOrEmpty(sSearch))
                {
                    getsfire = BeltedorGetFun.GetDefaultFile() + "?get=3&CallalorGjc=";
                }

                // Each turn replaces one block and then searches again. The loop ends when no
                // block remains.
                while (M.Success && (R1.IndexOf(WRLmax) == -1))
                {
                    // RM is the text inside the block, with both tags and all newlines removed. It
                    // is the per-keyword template, which may hold the placeholders [keyword:href]
                    // and [keyword:title].
                    RM = WRLmax.Replace(expstr, "").Replace("{garlevex:keyword}", "").Replace("\n", "");
                    // Without a current article, or when the article row is missing or has no
                    // keywords, the block is replaced with an empty string.
                    if (DbDId2 != "0" && !string.IsNullOrEmpty(DbDId2))
                    {
                        String GetName;
                        Sqlx = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + DbDId2 + "";
                        if (FennoNor.AldaRaData.CountCmd(Sqlx) > 0)
                        {
                            Sqlx = "select CallalorGjc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + DbDId2 + "";
                            Refgjc = FennoNor.AldaRaData.GetFieldValue(Sqlx, "CallalorGjc");
                            if (Refgjc.Trim().Length > 0)
                            {
                                // The pipe, the full-width comma and the space all become commas,
                                // so any of them can separate keywords. Example: "red|blue green"
                                // becomes "red,blue,green".
                                Refgjc = Refgjc.Replace("|", ",");
                                Refgjc = Refgjc.Replace("，", ",");
                                Refgjc = Refgjc.Replace(" ", ",");
                                // This branch is taken only when a comma appears after the first
                                // character. A value such as ",abc" takes the single-keyword
                                // branch instead, where the commas are removed.
                                if (Refgjc.IndexOf(",") > 0)
                                {
                                    while (Refgjc.IndexOf(",") == 0) { Refgjc = Refgjc.Remove(0, 1); }
                                    // Empty parts are skipped. Example: "a,,b" yields links for a
                                    // and b only.
                                    foreach (string JudgeA in Refgjc.Split(','))
                                    {
                                        if (JudgeA.Trim().Length > 0)
                                        {
                                            GetName = Gh.GhCallalorBeltedor.CallalorSsMl + getsfire + JudgeA;
                                            // One copy of RM is appended for each keyword. The
                                            // href is CallalorSsMl followed by the link target and
                                            // the keyword, and the title is the keyword itself.
                                            getname = getname + RM.Replace("[keyword:href]", GetName).Replace("[keyword:title]", JudgeA);
                                        }
                                    }
                                }
                                else
                                {
                                    Refgjc = Refgjc.Replace(",", "");
                                    GetName = Gh.GhCallalorBeltedor.CallalorSsMl + getsfire + Refgjc;
                                    // With a single keyword, getname is assigned rather than
                                    // appended to, so the block turns into exactly one filled copy
                                    // of RM.
                                    getname = RM.Replace("[keyword:href]", GetName).Replace("[keyword:title]", Refgjc);
                                }
                            }
                            else
                            {
                                getname = "";
                            }
                        }
                        else
                        {
                            getname = "";
                        }
                    }
                    else
                    {
                        getname = "";
                    }
                    // String.Replace changes every copy of the identical block text, so repeated
                    // identical blocks are all filled in one turn.
                    CallalorLr = CallalorLr.Replace(WRLmax, getname);
                    M = Regex.Match(CallalorLr, mhzq);
                    WRLmax = M.ToString();
                    if (WRLmax.Length > (WRLmax.IndexOf(expstr) + expstr.Length))
                    {
                        WRLmax = WRLmax.Substring(0, WRLmax.IndexOf(expstr) + expstr.Length);
                    }
                }
            }
            record7 = "";
            RMR = "";
            getname = "";
            expstr = "{/garlevex:keyrecord}";
            // The opening tag here has no closing brace in the pattern, so attributes such as
            // num=, column= or keyword= can follow "keyrecord" before the first '}'.
            mhzq = "{garlevex:keyrecord[\\D|\\d]+" + expstr;
            M = Regex.Match(CallalorLr, mhzq);
            WRLmax = M.ToString();
            if (WRLmax.Length > (WRLmax.IndexOf(expstr) + expstr.Length))
            {
                WRLmax = WRLmax.Substring(0, WRLmax.IndexOf(expstr) + expstr.Length);
            }
            // This block runs when there is a current article (DbDId2 is not "0") or when the
            // block has a keyword= attribute.
            if ((DbDId2 != "0" && !string.IsNullOrEmpty(DbDId2)) || WRLmax.IndexOf("keyword=") > 0)
            {
                string hdhbyjg = "";
                m1 = Regex.Match(WRLmax, "keyword=[\\s\\S]*.}");
                Sqlx = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + DbDId2 + "";
                // A keyword= attribute lets the list be built even when the current article id
                // matches no row.
                if ((FennoNor.AldaRaData.CountCmd(Sqlx) > 0) || (WRLmax.IndexOf("keyword=") > 0))
                {
                    while (M.Success && (R1.IndexOf(WRLmax) == -1))
                    {
                        // Every query keeps only rows with CallalorYn='y' and CallalorDlb>0, and
                        // leaves out the current article. Example: with DbDId2 "0" the filter is
                        // CallalorId <> 0.
                        String WRwheresql = " Where CallalorYn='y' and CallalorDlb>0 And CallalorId <> " + DbDId2 + "";
                        if (WRLmax.IndexOf("keyword=") > 0)
                        {
                            // The greedy match runs to the last space in the block, and only its
                            // first space-separated token is kept. Example: "keyword=a|b num=5 "
                            // gives "a|b".
                            record7 = Regex.Match(WRLmax, "keyword=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("keyword=", "");
                            // Only '|' is turned into a comma here. Unlike the keyword pass,
                            // spaces and full-width commas are not separators.
                            Refgjc = record7.Replace("|", ",");
                            if (Refgjc.IndexOf(",") > 0)
                            {
                                while (Refgjc.IndexOf(",") == 0) { Refgjc = Refgjc.Remove(0, 1); }
                                // "1=0 or …" starts this group as false, so a row is kept only
                                // when it matches at least one keyword term.
                                WRwheresql += " and (1=0 ";
                                foreach (string gimp in Refgjc.Split(','))
                                {
                                    String gimpsql = gimp.Replace("'", "''");
                                    // Single quotes are doubled before the term goes into the SQL
                                    // literal. Each term may match either the keyword column or
                                    // the name column.
                                    WRwheresql += " or (CallalorGjc like '" + sqlsingle + gimpsql + sqlsingle + "' or  CallalorMc like '" + sqlsingle + gimpsql + sqlsingle + "')";
                                }
                                WRwheresql += " )";
                            }
                            else
                            {
                                // An empty keyword= value is replaced with a fixed word, so the
                                // LIKE always has a non-empty term. With a single explicit
                                // keyword, only CallalorGjc is tested.
                                if (record7.Trim().Length == 0) { record7 = "aldara"; }
                                WRwheresql += " And CallalorGjc like '" + sqlsingle + record7.Replace("'", "''") + sqlsingle + "'";
                            }
                        }
                        else//按关键词寻找
                        {
                            Sqlx = "select CallalorGjc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + DbDId2 + "";
                            Refgjc = FennoNor.AldaRaData.GetFieldValue(Sqlx, "CallalorGjc");
                            Refgjc = Refgjc.Replace("|", ",");
                            if (Refgjc.IndexOf(",") > 0)
                            {
                                while (Refgjc.IndexOf(",") == 0) { Refgjc = Refgjc.Remove(0, 1); }
                                WRwheresql += " and (1=0 ";
                                foreach (string gimp in Refgjc.Split(','))
                                {
                                    String gimpsql = gimp.Replace("'", "''");
                                    WRwheresql += " or (CallalorGjc like '" + sqlsingle + gimpsql + sqlsingle + "' or  CallalorMc like '" + sqlsingle + gimpsql + sqlsingle + "')";
                                }
                                WRwheresql += " )";
                            }
                            else
                            {
                                String Refgjcsql = Refgjc.Replace("'", "''");
                                WRwheresql += " And (CallalorGjc like '" + sqlsingle + Refgjcsql + sqlsingle + "' or  CallalorMc like '" + sqlsingle + Refgjcsql + sqlsingle + "')";
                            }
                        }
                        getnum = "";
                        String GetLmh = "";
                        String Getdbj = "";
                        String Getxbj = "";
                        String Getorder = "";
                        string Getgoth = "";
                        String GetorderBy = "";
                        if (WRLmax.IndexOf("column=") > 0)
                        {
                            // \w+ stops at the first non-word character, so only letters, digits
                            // and underscores are read as the column value.
                            GetLmh = Regex.Match(WRLmax, "column=\\w+").ToString().Replace("column=", "").Trim();
                            // The word "dyj", checked without regard to case, stands for the
                            // request's Dyj value. Any other text goes through AldaRaGetNum.
                            if (GetLmh.ToLower() == "dyj") { GetLmh = DbDId; }
                            else
                            {
                                if (string.IsNullOrEmpty(GetLmh)) { GetLmh = "0"; }
                            }
                            GetLmh = AldaRaSub.AldaRaFun.AldaRaGetNum(GetLmh).ToString();
                            // A zero or non-numeric column gives "CallalorLmh>0", which means any
                            // column.
                            if (GetLmh != "0" && !string.IsNullOrEmpty(GetLmh))
                            {
                                WRwheresql += " And CallalorLmh=" + GetLmh + "";
                            }
                            else
                            {
                                WRwheresql += " And CallalorLmh>0";
                            }
                        }
                        if (WRLmax.IndexOf("bigclass=") > 0)
                        {
                            // This pattern needs a space after the value. If bigclass= is the last
                            // attribute and sits right against '}', nothing matches and no
                            // CallalorDlb filter is added.
                            Getdbj = Regex.Match(WRLmax, "bigclass=\\w+ ").ToString().Replace("bigclass=", "").Trim();
                            if (Getdbj.Trim().Length > 0)
                            {
                                if (Getdbj == "dej") { Getdbj = DbDejlb; }
                                Getdbj = AldaRaSub.AldaRaFun.AldaRaGetNum(Getdbj).ToString();
                                if (Getdbj != "0" && !string.IsNullOrEmpty(Getdbj))
                                {
                                    WRwheresql += " And CallalorDlb=" + Getdbj + "";
                                }
                                else
                                {
                                    WRwheresql += " And CallalorDlb>=0";
                                }
                            }
                        }
                        // smallclass= also needs a trailing space. "dsj" stands for the request's
                        // Dsj value, and a zero value adds no CallalorLb filter.
                        Getxbj = Regex.Match(WRLmax, "smallclass=\\w+ ").ToString().Replace("smallclass=", "").Trim();
                        if (Getxbj.Trim().Length > 0)
                        {
                            if (Getxbj == "dsj")
                            { Getxbj = DbDsjlb; }
                            Getxbj = AldaRaSub.AldaRaFun.AldaRaGetNum(Getxbj).ToString();
                            if (Getxbj != "0" && !string.IsNullOrEmpty(Getxbj))
                            {
                                WRwheresql += " And CallalorLb=" + Getxbj + "";
                            }
                            else
                            {
                                WRwheresql += " ";
                            }
                            if (Getxbj == "dsj") { Getxbj = DbDsjlb; }
                            Getxbj = AldaRaSub.AldaRaFun.AldaRaGetNum(Getxbj).ToString();
                        }
                        // sort= is read like keyword=: the match runs to the last space and only
                        // the first token is kept. Example: "sort=asc|desc " gives "asc|desc".
                        Getgoth = Regex.Match(WRLmax, "sort=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("sort=", "");

                        // order= runs to the first '}'. Example: "order=callalorsj|callalorid}"
                        // gives two fields.
                        Getorder = Regex.Match(WRLmax, "order=[\\s\\S]*.}").ToString().Replace("order=", "").Split('}')[0].Replace("}", "");
                        if (Getorder.IndexOf('|') > 0)
                        {
                            GetorderBy = "";
                            // Each order field gets the sort word at the same position. Example:
                            // order "a|b|c" with sort "asc|desc" gives "a asc, b desc, c desc",
                            // because any field past the end of the sort list takes the last sort
                            // word.
                            for (JSq = 0; JSq < Getorder.Split('|').Length; JSq++)
                            {
                                GetorderBy = GetorderBy + ", " + Getorder.Split('|')[JSq];
                                if (Getgoth.IndexOf('|') > 0)
                                {
                                    if (JSq < Getgoth.Split('|').Length - 1)
                                    {
                                        GetorderBy = GetorderBy + AllVar.DVarSpace + Getgoth.Split('|')[JSq];
                                    }
                                    else
                                    {
                                        GetorderBy = GetorderBy + AllVar.DVarSpace + Getgoth.Split('|')[Getgoth.Split('|').Length - 1];
                                    }
                                }
                                else
                                {
                                    // When sort has no '|', every field gets that one word, or
                                    // "desc" when sort is empty.
                                    if (Getgoth.Length == 0)
                                    {
                                        GetorderBy = GetorderBy + "  desc";
                                    }
                                    else
                                    {
                                        GetorderBy = GetorderBy + AllVar.DVarSpace + Getgoth;
                                    }
                                }
                            }
                            GetorderBy = " Order By " + GetorderBy.Remove(0, 1);
                        }
                        else
                        {
                            // A single order field is only used if it contains "callalor".
                            // Anything else falls back to CallalorSj.
                            if (Getorder.Length.ToString() == "0" || Getorder.IndexOf("callalor") == -1)
                            {
                                GetorderBy = " Order By CallalorSj";
                            }
                            else
                            {
                                GetorderBy = " Order By " + Getorder;
                            }
                            // The "callalor" check is case-sensitive. A single field therefore
                            // needs the lowercase prefix, or the order falls back to CallalorSj
                            // with the sort word.
                            if (Getgoth == "")
                            {
                                GetorderBy = GetorderBy + " desc";
                            }
                            else
                            {
                                GetorderBy = GetorderBy + " " + Getgoth;
                            }
                        }

                        if (WRLmax.IndexOf("space=") > 0)
                        {
                            // "space=" also needs a trailing space. If the value cannot be read,
                            // the filter compares CallalorYh with an empty string. A value of "0"
                            // is replaced by the request's Space.
                            hdhbyjg = Regex.Match(WRLmax, "space=\\w+ ").ToString().Replace("space=", "").Trim();
                            if (hdhbyjg == "0") { hdhbyjg = Space; }
                            if (hdhbyjg.Trim() == "0") { hdhbyjg = Space; }
                            WRwheresql += " And CallalorYh='" + hdhbyjg.Replace("'", "''") + "' ";
                        }
                        // These flag words are searched for anywhere in the block, not only inside
                        // the opening tag. The last three are also found at position 0, so a block
                        // that begins with them still counts.
                        if (WRLmax.IndexOf("photonews") > 0) { WRwheresql += " And CallalorTp <> '' And CallalorTp <> 'n' "; }
                        if (WRLmax.IndexOf("videonews") > 0) { WRwheresql += " And CallalorSp <> '' And CallalorSp <> 'n' "; }
                        if (WRLmax.IndexOf("donforgd") >= 0) { WRwheresql += " And CallalorGd='y' "; }
                        if (WRLmax.IndexOf("donfortj") >= 0) { WRwheresql += " And CallalorTj='y' "; }
                        if (WRLmax.IndexOf("donfortt") >= 0) { WRwheresql += " And CallalorTt='y' "; }
                        GroupCC = "";
                        expstr = "{/garlevex:keyrecord}";
                        WRLmax = WRLmax.Substring(0, WRLmax.IndexOf(expstr) + expstr.Length);
                        R1 += WRLmax;
                        // The lazy match takes the opening tag up to its first '}'. This is the
                        // part that is removed from the row template and searched for "random".
                        m1 = Regex.Match(WRLmax, "{garlevex:keyrecord(.*?)}");
                        Boolean dondonforsj = false;
                        string donforsjjg = "";
                        String orderby = BeltedorSqlAcsFun.BeltedorGetAcsOrSql();
                        if (m1.ToString().IndexOf("random") > 0)
                        {
                            dondonforsj = true;
                        }
                        if (dondonforsj)
                        {
                            // NEWID() is the SQL Server random-order function and Rnd is the
                            // Access one. Any other return value leaves the order as CallalorSj
                            // Desc only.
                            switch (orderby)
                            {
                                case "1":
                                    donforsjjg = " NEWID(),";
                                    break;
                                case "2":
                                    donforsjjg = " rnd(CallalorId),";
                                    break;
                            }
                        }
                        // The row template is the block without its opening tag, closing tag and
                        // newlines. One filled copy is appended per result row.
                        RM = WRLmax.Replace(m1.ToString(), "").Replace(expstr, "").Replace("\n", "");
                        // num= sets the TOP count. It is read before the query is built, and it
                        // becomes whatever number AldaRaGetNum gives for a missing or non-word
                        // value.
                        getnum = AldaRaSub.AldaRaFun.AldaRaGetNum(Regex.Match(WRLmax, "num=(\\w+)").ToString().Replace("num=", "")).ToString();
                        // The selected columns come from [record:callalorX] placeholders in the
                        // block. Example: [record:callalormc] adds ",callalormc" to GroupCC once,
                        // even if it appears several times.
                        MatchCollection MC = Regex.Matches(WRLmax, "\\[record:callalor(\\w+)]");
                        if (MC.Count > 0)
                        {
                            for (JSq = 0; JSq < MC.Count; JSq++)
                            {
                                Match m2 = MC[JSq];
                                RMR = m2.Groups[1].Value;
                                if (m2.Success)
                                {
                                    if (GroupCC.IndexOf("callalor" + RMR) == -1)
                                    {
                                        if (GroupCC == "")
                                        {
                                            GroupCC = ",callalor" + RMR;
                                        }
                                        else
                                        {
                                            GroupCC = GroupCC + ",callalor" + RMR;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            getname = "";
                            // With no [record:callalorX] placeholders, the block is removed and
                            // the method returns at once. Any later keyrecord blocks stay in the
                            // text.
                            CallalorLr = CallalorLr.Replace(WRLmax, getname);
                            return CallalorLr;
                        }
                        String ml = BeltedorGetFun.GetDefaultFile();
                        // The query always selects the class, id and date columns, plus the
                        // placeholder columns in GroupCC. Rows are ordered by the optional random
                        // term and then by CallalorSj descending.
                        Sqlx = "select Top " + getnum + " CallalorLmh,CallalorDlb,CallalorLb,CallalorId,CallalorSj" + GroupCC.Replace(",CallalorId", "").Replace(",CallalorLbm", "").Replace(",CallalorDlb", "").Replace(",CallalorLb", "") + " from " + AllVar.SjkQz() + "CallalorWzlr" + WRwheresql + " order By " + donforsjjg + " CallalorSj Desc";
                        // After the leading comma is removed, GroupCC is a plain list such as
                        // "callalormc,callalortitle". It is split to fill each row.
                        if (GroupCC.IndexOf(",") == 0) { GroupCC = GroupCC.Remove(0, 1); }
                        using (DataTable mydr = FennoNor.AldaRaData.GetDataTable(Sqlx))
                        {
                            // JSq restarts at 1 for each block, so [record:jsq] numbers the rows
                            // of one list 1, 2, 3 and so on.
                            JSq = 1;
                            foreach (DataRow dt in mydr.Rows)
                            {
                                String getrow;
                                getsfire = ml + "?Dej=" + dt["CallalorDlb"].ToString();
                                // Convert.ToDateTime throws if CallalorSj does not parse as a
                                // date. The yyyy-MM-dd text is parsed again to get the separate
                                // year, month and day strings.
                                GetLmh = Convert.ToDateTime(dt["CallalorSj"].ToString()).ToString("yyyy-MM-dd");
                                outsjyear = Convert.ToDateTime(GetLmh).ToString("yyyy");
                                outsjmonth = Convert.ToDateTime(GetLmh).ToString("MM");
                                outsjday = Convert.ToDateTime(GetLmh).ToString("dd");
                                if (dt["CallalorLb"].ToString() != "0")
                                {
                                    getsfire = ml + "?DSj=" + dt["CallalorLb"].ToString();
                                }
                                // With no comma, GroupCC names a single column and is used
                                // directly as the placeholder name and the column key. DataRow
                                // lookup by name falls back to a case-insensitive match, so
                                // lowercase names still find their columns.
                                if (GroupCC.IndexOf(",") == -1)
                                {
                                    getrow = RM.Replace("[record:link]", AldaRaGetSub.SetUrlValue(ml + "?Did=" + dt["CallalorId"].ToString(), Gh, "")).Replace("[record:jsq]", JSq.ToString());
                                    getrow = getrow.Replace("[record:" + GroupCC + "]", dt[GroupCC].ToString());
                                }
                                else
                                {
                                    getrow = RM.Replace("[record:link]", AldaRaGetSub.SetUrlValue(ml + "?Did=" + dt["CallalorId"].ToString(), Gh, "")).Replace("[record:jsq]", JSq.ToString());
                                    foreach (string field in GroupCC.Split(','))
                                    {
                                        // Every listed column fills its own [record:callalorX]
                                        // placeholder in this row's copy of the template.
                                        getrow = getrow.Replace("[record:" + field + "]", dt[field].ToString());
                                    }
                                }
                                getrow = getrow.Replace("[record:outsjyyr]", GetLmh);
                                getrow = getrow.Replace("[record:outsjyear]", outsjyear);
                                getrow = getrow.Replace("[record:outsjmonth]", outsjmonth);
                                getrow = getrow.Replace("[record:outsjday]", outsjday);
                                getname = getname + getrow;
                                JSq = JSq + 1;
                            }
                        }
                        // getname is cleared after the replacement, so the next block starts with
                        // an empty list.
                        CallalorLr = CallalorLr.Replace(WRLmax, getname);
                        getname = "";
                        M = Regex.Match(CallalorLr, mhzq);
                        WRLmax = M.ToString();
                        if (WRLmax.Length > (WRLmax.IndexOf(expstr) + expstr.Length))
                        {
                            WRLmax = WRLmax.Substring(0, WRLmax.IndexOf(expstr) + expstr.Length);
                        }
                    }
                }
            }
            else
            {
                while (M.Success && (R1.IndexOf(WRLmax) == -1))
                {
                    GroupCC = "";
                    expstr = "{/garlevex:keyrecord}";
                    WRLmax = WRLmax.Substring(0, WRLmax.IndexOf(expstr) + expstr.Length);
                    R1 += WRLmax;
                    CallalorLr = CallalorLr.Replace(WRLmax, getname);
                    getname = "";
                    M = Regex.Match(CallalorLr, mhzq);
                    WRLmax = M.ToString();
                }
            }
            return CallalorLr;
        }
    }
}
