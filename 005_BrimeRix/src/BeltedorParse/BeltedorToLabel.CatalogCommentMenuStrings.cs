// Moved from 002_TalraRa/src/BeltedorPublic/BeltedorToLabel.10.cs (the copy that stays out of the build).
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Expands every {garlevex:webcatalog}…{/garlevex:webcatalog} block in CallalorLr. For the
        /// column in Dyj it lists the qualifying subcategories and renders the block template once
        /// per subcategory. Where the block holds a {garlevex:cataloglist…} section, that section
        /// is filled with the newest entries of each subcategory. Each finished block is replaced
        /// in CallalorLr and the text is scanned again from the start, so blocks are handled one at
        /// a time. The return value is the input with all blocks replaced.
        /// </summary>
        public string GarleVexCataLog(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Dyj = Hegr.Dyj.ToString();
            string Dej = Hegr.Dej.ToString();
            string Dsj = Hegr.Dsj.ToString();
            string Did = Hegr.Did.ToString();
            string Dym = Hegr.Dym.ToString();
            string Dzj = Hegr.Dzj.ToString();
            string Dlr = Hegr.Dlr.ToString();
            string Dzl = Hegr.Dzl.ToString();
            string Dzt = Hegr.Dzt.ToString();
            string DCGjc = Hegr.CallalorGjc.ToString();
            string Space = Hegr.Space;
            string dtAll;
            string Green, Glod;
            string CallalorLrNew = "";
            string StopMark = "";
            string Doshownum = "10";
            string CallalorCX = "";
            string CallalorRs = "";
            string CallalorSj = "";
            string DsjNy = "";
            string DsjYear = "";
            string DsjMonth = "";
            string DsjDay = "";
            string CallalorFl = "";
            string CallalorFzl = "";
            string xKhy = "";
            int Learnum = 0;
            Match a;
            Match b;
            Match c;
            string s;
            string Strok = "";
            string CatalogNeirong = "";
            string CatalogMc = "";
            string CatalogUrl = "";
            string CatalogEnd, CatalogPattern;
            string Wml, Wnext, Wup;
            string CatalogStrnew = "";
            string NewArti = "";
            string aLrId = "";
            string aSj = "";
            string aDlbId = "";
            string aMc = "";
            string aUrl = "";
            string aTp = "";
            string aJj = "";
            string aLmId = "";

            // Every link built below starts from DefPage; a query string such as ?Dej= or ?DId= is
            // appended, and the result goes through AldaRaGetSub.SetUrlValue with Gh.
            string DefPage = BeltedorGetFun.GetDefaultFile();

            #region 根据访问终端选择显示条件
            // The visibility clause depends on the terminal. When Gh.BeltedorGetPcSjDir equals
            // AllVar.SysGetSjDir, subcategories must have CallalorSj='y'; otherwise they must have
            // CallalorYn='y'. The clause starts with " And" so it can be appended directly after
            // the CallalorLb condition.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                CallalorFl = " And CallalorSj='y'";
            }
            else
            {
                CallalorFl = " And CallalorYn='y'";
            }
            #endregion


            #region 得出期望信息当前分类下
            xKhy = "";
            Wml = DefPage + "?DYj=" + Dyj;
            CatalogStrnew = "";
            CatalogEnd = "{/garlevex:webcatalog}";
            // [\D|\d] is a character class that matches any character, newlines included, and the
            // + is greedy. The match therefore runs to the last end tag in the text, not the first
            // one.
            CatalogPattern = "{garlevex:webcatalog}[\\D|\\d]+" + CatalogEnd;
            Green = "{/garlevex:cataloglist}";
            Glod = "{garlevex:cataloglist[\\D|\\d]+" + Green;
            a = Regex.Match(CallalorLr, CatalogPattern);
            Strok = a.ToString();
            //修复目录问题
            if (Strok.Length > Strok.IndexOf(CatalogEnd) + CatalogEnd.Length)
            {
                Strok = Strok.Substring(0, Strok.IndexOf(CatalogEnd) + CatalogEnd.Length);
            }
            // Each pass replaces the current block in CallalorLr and runs the match again, so the
            // loop ends once no block is left to find.
            while (a.Success && StopMark.IndexOf(Strok) == -1)
            {
                // CatalogUrl is the per-subcategory template: the block without its outer tags and
                // with newlines removed. CatalogNeirong and CatalogMc are cut from this same
                // newline-free text. That is why the later Replace calls on the rendered copies
                // can find the section text.
                CatalogUrl = Strok.Replace(CatalogEnd, "").Replace("{garlevex:webcatalog}", "").Replace("\n", "");
                // A Dyj of "0" selects no column. The else branch then sets an empty result, so
                // the block is simply removed.
                if (Dyj != "0")
                {
                    // Glod finds the optional inner
                    // {garlevex:cataloglist…}…{/garlevex:cataloglist} section, which holds the
                    // per-entry template.
                    c = Regex.Match(CatalogUrl, Glod);
                    if (c.Success)
                    {
                        CatalogNeirong = c.ToString();
                        // The entry count comes from a "num=…}" attribute; for example, "num=5}"
                        // becomes "5". A missing attribute, or an AldaRaGetNum result of 0, falls
                        // back to 10. The value is placed directly after "select top" in the entry
                        // query.
                        s = Regex.Match(CatalogNeirong, "num=(\\w)+}").ToString();
                        Doshownum = s.ToString();
                        if (string.IsNullOrEmpty(Doshownum))
                        {
                            Doshownum = "10";
                        }
                        else
                        {
                            Doshownum = Doshownum.Replace("num=", "").Replace("}", "");
                            Doshownum = AldaRaFun.AldaRaGetNum(Doshownum).ToString();
                            if (Doshownum == "0")
                            {
                                Doshownum = "10";
                            }
                        }
                        // s holds the opening tag up to the last "}" on its line. The markers
                        // photonews and videonews in that tag add filters requiring a CallalorTp
                        // or CallalorSp value that is neither empty nor 'n'. IndexOf > 0 is enough
                        // here, because the tag always begins with "{garlevex:cataloglist" and the
                        // marker cannot sit at index 0.
                        s = Regex.Match(CatalogNeirong.Replace(Green, ""), "{garlevex:cataloglist(.*)}").ToString();
                        if (s.ToString().IndexOf("photonews") > 0)
                        {
                            CallalorRs += " and CallalorTp <>'' And CallalorTp <>'n' ";
                        }
                        if (s.ToString().IndexOf("videonews") > 0)
                        {
                            CallalorRs += " and CallalorSp <>'' And CallalorSp <>'n' ";
                        }
                        // CatalogMc is the per-entry template: the section without its opening
                        // tag, its end tag and newlines.
                        CatalogMc = CatalogNeirong.Replace(s.ToString(), "").Replace(Green, "").Replace("\n", "");
                        // Each [cataloglist:callalorXxx] token names a column to select; for
                        // example, [cataloglist:callalormc] adds ",callalormc". The collected list
                        // is appended after the fixed columns of the entry query. The same names
                        // later drive token replacement for each row.
                        MatchCollection oKhy = Regex.Matches(CatalogNeirong, "\\[cataloglist:callalor(\\w+)]");
                        Learnum = 0;
                        for (; Learnum < oKhy.Count; Learnum++)
                        {
                            Match matchResult = oKhy[Learnum];
                            s = matchResult.Groups[1].Value;
                            if (matchResult.Success)
                            {
                                CallalorCX = CallalorCX + ",callalor" + s;
                            }
                        }
                        // CallalorId is already a fixed column, so ",callalorid" is dropped to
                        // avoid selecting it twice. This Replace is case-sensitive and removes
                        // only the lowercase form.
                        CallalorCX = CallalorCX.Replace(",callalorid", "");
                    }
                    // The two queries differ only in the substring function: CharIndex(CallalorMs,
                    // list) in one and Instr(list, CallalorMs) in the other, chosen by the
                    // HdhGetAcsOrSql result. Both keep subcategories of column Dyj that pass the
                    // terminal filter, whose CallalorUrl is null or shorter than 2 characters, and
                    // whose CallalorMs occurs in AllVar.SysSjkLbbl. Results are sorted by
                    // CallalorPl ascending.
                    if (HdhSqlAcsFun.HdhGetAcsOrSql() == "1")
                    {
                        dtAll = "select CallalorId,CallalorSj,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=" + Dyj + " " + CallalorFl + " and (len(CallalorUrl)<2 or CallalorUrl is null) And CharIndex(CallalorMs,'" + AllVar.SysSjkLbbl + "')>0 Order By CallalorPl Asc";
                    }
                    else
                    {
                        dtAll = "select CallalorId,CallalorSj,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=" + Dyj + " " + CallalorFl + " and (len(CallalorUrl)<2 or CallalorUrl is null) And Instr('" + AllVar.SysSjkLbbl + "',CallalorMs)>0 Order By CallalorPl Asc";
                    }
                    using (DataTable DtData = AldaRaData.GetDataTable(dtAll))
                    {
                        foreach (DataRow DtDataRow in DtData.Rows)
                        {
                            // Each subcategory row produces one rendered copy of the block
                            // template, with its link (?Dej=id), title and id filled in.
                            aLmId = DtDataRow["CallalorId"].ToString();
                            aMc = DtDataRow["CallalorMc"].ToString();

                            Wml = DefPage + "?Dej=" + aLmId;
                            // The [hdhcatalog:…] tokens are replaced across the whole template,
                            // including the cataloglist section. Later the section is located by
                            // its original text, so it must not itself contain these tokens. If it
                            // does, the section replacement finds nothing to replace.
                            CatalogStrnew = CatalogUrl.Replace("[hdhcatalog:href]", AldaRaGetSub.SetUrlValue(Wml, Gh, "")).Replace("[hdhcatalog:title]", aMc);
                            CatalogStrnew = CatalogStrnew.Replace("[hdhcatalog:cataid]", aLmId);
                            // The entry query takes the newest Doshownum rows of CallalorWzLr for
                            // this subcategory (CallalorDlb) and column (CallalorLmh = Dyj), plus
                            // the CallalorRs filters. CallalorSj is aliased as Sj and CallalorYh
                            // as Yh. The collected template columns follow these three fixed
                            // columns.
                            dtAll = "select top" + AllVar.DVarKg + Doshownum + AllVar.DVarKg + "CallalorId,CallalorSj as Sj,CallalorYh as Yh "
                                + CallalorCX + AllVar.DVarKg + "from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + aLmId + " and CallalorLmh=" + Dyj + CallalorRs
                                + " Order By CallalorSj Desc";
                            xKhy = "";
                            //文章操作
                            if (CatalogNeirong.Trim().Length > 3)
                            {
                                using (DataTable AllDtData = AldaRaData.GetDataTable(dtAll))
                                {
                                    // Learnum restarts at 0 for each subcategory and is increased
                                    // before use. So [cataloglist:jsq] numbers the entries 1, 2,
                                    // 3… within each subcategory.
                                    Learnum = 0;
                                    if (AllDtData.Rows.Count > 0)
                                    {
                                        foreach (DataRow AllDtDataRow in AllDtData.Rows)
                                        {
                                            Learnum += 1;
                                            string StrDyhjyYh = AllDtDataRow["Yh"].ToString();
                                            // The Yh value feeds a link of the form
                                            // DefPage?get=4&space=Yh, which is later written into
                                            // [display:outkjlb].
                                            string StrKjlb = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + StrDyhjyYh, Gh, "");
                                            aLrId = AllDtDataRow[0].ToString();

                                            // Sj is converted to a DateTime four times to produce
                                            // the yyyy, MM, dd and yyyy-MM-dd parts. If the value
                                            // cannot be converted, all four parts are set to empty
                                            // instead of stopping the render.
                                            try
                                            {
                                                DsjYear = Convert.ToDateTime(AllDtDataRow["Sj"].ToString()).ToString("yyyy");
                                                DsjMonth = Convert.ToDateTime(AllDtDataRow["Sj"].ToString()).ToString("MM");
                                                DsjDay = Convert.ToDateTime(AllDtDataRow["Sj"].ToString()).ToString("dd");
                                                DsjNy = Convert.ToDateTime(AllDtDataRow["Sj"].ToString()).ToString("yyyy-MM-dd");
                                            }
                                            catch
                                            {
                                                DsjNy = "";
                                                DsjYear = "";
                                                DsjMonth = "";
                                                DsjDay = "";
                                            }

                                            Wnext = DefPage + "?DId=" + aLrId;
                                            NewArti = CatalogMc.Replace("[cataloglist:link]", AldaRaGetSub.SetUrlValue(Wnext, Gh, ""));
                                            NewArti = NewArti.Replace("[cataloglist:jsq]", Learnum.ToString());

                                            // Template columns are filled only when CallalorCX
                                            // holds more than a bare separator. Remove(0,1) strips
                                            // the leading comma so that Split yields clean names.
                                            // The DataRow is then indexed by these lowercase
                                            // names.
                                            if (CallalorCX.Trim().Length > 3)
                                            {
                                                foreach (string AllDtName in CallalorCX.Remove(0, 1).Split(','))
                                                {
                                                    // The column [cataloglist:callalortp] is prefixed
                                                    // with Gh.GhCallalorBeltedor.CallalorSsMl. Every
                                                    // other column is written exactly as stored in the
                                                    // row.
                                                    if ("[cataloglist:" + AllDtName + "]" == "[cataloglist:callalortp]")
                                                    {
                                                        NewArti = NewArti.Replace("[cataloglist:" + AllDtName + "]", Gh.GhCallalorBeltedor.CallalorSsMl + AllDtDataRow[AllDtName].ToString());
                                                    }
                                                    else
                                                    {
                                                        NewArti = NewArti.Replace("[cataloglist:" + AllDtName + "]", AllDtDataRow[AllDtName].ToString());
                                                    }
                                                }
                                            }
                                            // These tokens are not column names. They are filled
                                            // from the date parts and the link computed above for
                                            // this row.
                                            NewArti = NewArti.Replace("[cataloglist:outsjyyr]", DsjNy);
                                            NewArti = NewArti.Replace("[cataloglist:outsjyear]", DsjYear);
                                            NewArti = NewArti.Replace("[cataloglist:outsjmonth]", DsjMonth);
                                            NewArti = NewArti.Replace("[cataloglist:outsjday]", DsjDay);
                                            NewArti = NewArti.Replace("[display:outkjlb]", StrKjlb);

                                            xKhy += NewArti;
                                        }

                                        // The section text inside this subcategory's copy is
                                        // swapped for the concatenated entries, or for an empty
                                        // string when the subcategory has no entries.
                                        CatalogStrnew = CatalogStrnew.Replace(CatalogNeirong, xKhy);
                                    }
                                    else
                                    {
                                        CatalogStrnew = CatalogStrnew.Replace(CatalogNeirong, "");
                                    }
                                }
                            }
                            // CallalorLrNew collects the rendered copies of the subcategories in
                            // CallalorPl order. That collected text is what replaces the block.
                            CallalorLrNew += CatalogStrnew;
                        }
                    }
                }
                else
                {
                    CallalorLrNew = "";
                }

                // String.Replace swaps every occurrence of the block text. Identical blocks
                // elsewhere in the text therefore receive the same output in one pass.
                CallalorLr = CallalorLr.Replace(Strok, CallalorLrNew);
                // The text is rescanned from the start, and the cut-back to the first end tag is
                // repeated, so the next pass again sees exactly one block.
                a = Regex.Match(CallalorLr, CatalogPattern);
                Strok = a.ToString();
                //修复目录问题
                if (Strok.Length > Strok.IndexOf(CatalogEnd) + CatalogEnd.Length)
                {
                    Strok = Strok.Substring(0, Strok.IndexOf(CatalogEnd) + CatalogEnd.Length);
                }
            }
            #endregion
            return CallalorLr;
        }

        /// <summary>
        /// Expands {garlevex:comment…}…{/garlevex:comment} blocks for the item in Did. It counts
        /// and pages the approved comments in CallalorWzPl (CallalorYn='y', CallalorWz = Did) and
        /// renders the block body once per comment, filling [comment:…] tokens with HTML-encoded
        /// values. When the body holds a {comment:reply}…{/comment:reply} section, the comments
        /// listed in each row's CallalorYt are nested into it. Each block is replaced and the text
        /// is rescanned.
        /// </summary>
        public string GarleVexComment(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Dyj = Hegr.Dyj.ToString();
            string Dej = Hegr.Dej.ToString();
            string Dsj = Hegr.Dsj.ToString();
            string Did = Hegr.Did.ToString();
            string Dym = Hegr.Dym.ToString();
            string Dzj = Hegr.Dzj.ToString();
            string Dlr = Hegr.Dlr.ToString();
            string Dzl = Hegr.Dzl.ToString();
            string Dzt = Hegr.Dzt.ToString();
            string DCGjc = Hegr.CallalorGjc.ToString();
            string Space = Hegr.Space;
            string dtAll;
            string CallalorLrNew = "";
            string Doshownum = "10";
            string pageno;
            string PageCount;
            string CountNum = "";
            string FC = "0";

            string StrLdc = "";
            string StrCda = "";
            string filename = "";
            string questions = "";
            string CallalorPlr = "";

            string Donforlmrkml = "";
            int Ifalt = 0;
            Match a;
            Match b;
            string s;
            string Strok = "";
            string Ifadi = "";
            string tjwzzd = "";
            string Wnr = "";
            string bberlyr = "";
            string OrderBy;
            string Wml, WChx, Wcommsj, Wcommcount, Strlr;

            string DefPage = BeltedorGetFun.GetDefaultFile();
            string tbbtj = DefPage + "?Get=2&DYj=" + Dyj + "&DEj=" + Dej + "&DSj=" + Dsj + "&DId=" + Did;

            #region 评论列表
            Wcommcount = "{/garlevex:comment}";
            WChx = "{garlevex:comment[\\D|\\d]+" + Wcommcount;
            Strlr = "{/comment:reply}";
            // [\D|\d]+ matches any characters, newlines included. The reply section is searched
            // only inside the current comment block, Strok.
            Wcommsj = "{comment:reply}[\\D|\\d]+" + Strlr;
            a = Regex.Match(CallalorLr, WChx);
            Strok = a.ToString();
            //修复目录问题
            if (Strok.Length > Strok.IndexOf(Wcommcount) + Wcommcount.Length)
            {
                Strok = Strok.Substring(0, Strok.IndexOf(Wcommcount) + Wcommcount.Length);
            }
            while (a.Success && CallalorLrNew.IndexOf(Strok) == -1)
            {
                b = Regex.Match(Strok, Wcommsj);
                #region 回复处理部分
                Ifadi = b.ToString();
                // Each [reply:callalorXxx] token becomes a column of the reply queries, collected
                // as ",callalorxxx". filename is declared outside the loop, so names found in
                // earlier blocks remain in the list.
                MatchCollection oKhy = Regex.Matches(Strok, "\\[reply:callalor(\\w+)]");
                Ifalt = 0;
                for (; Ifalt < oKhy.Count; Ifalt++)
                {
                    Match matchResult = oKhy[Ifalt];
                    s = matchResult.Groups[1].Value;
                    if (matchResult.Success)
                    {
                        filename = filename + ",callalor" + s;
                    }
                }
                // tjwzzd, the reply template without its tags, is set only when at least one reply
                // token was found.
                if (filename != "" && !string.IsNullOrEmpty(filename))
                {
                    tjwzzd = Ifadi.Replace("{comment:reply}", "").Replace(Strlr, "");
                }
                #endregion
                // The page size is read from "num=…}" the same way as in GarleVexCataLog: a
                // missing value or an AldaRaGetNum result of 0 gives 10.
                s = Regex.Match(Strok, "num=(\\w)+}").ToString();
                Doshownum = s.ToString();
                #region 获取评论每页显示数量
                if (string.IsNullOrEmpty(Doshownum))
                {
                    Doshownum = "10";
                }
                else
                {
                    Doshownum = Doshownum.Replace("num=", "").Replace("}", "");
                    Doshownum = AldaRaFun.AldaRaGetNum(Doshownum).ToString();
                    if (Doshownum == "0")
                    {
                        Doshownum = "10";
                    }
                }
                // pageno keeps the page size for computing the skip count in the paging subquery.
                pageno = Doshownum;
                #endregion
                #region 获取页面跳转栏
                // "." does not cross a newline and (.*)+ is greedy, so s runs from the opening tag
                // to the last "}" on that line. Paging is switched on (FC = "1") only when that
                // text contains "pageno".
                s = Regex.Match(Strok, "{garlevex:comment(.*)+}").ToString();
                if (s.ToString().IndexOf("pageno") > -1)
                {
                    FC = "1";
                }
                #endregion
                // Wnr is the per-comment body: the block without the text s and without the end
                // tag. The reply section is still inside it and is replaced for each row below.
                Wnr = Strok.Replace(s.ToString(), "").Replace(Wcommcount, "");

                // When Did is "0" or empty, CallalorPlr is cleared and the block is removed
                // without any query.
                if (Did != "0" && !string.IsNullOrEmpty(Did))
                {
                    // Each [comment:callalorXxx] token names a column of the comment query,
                    // collected the same way as the reply tokens.
                    MatchCollection Aa = Regex.Matches(Strok, "\\[comment:callalor(\\w+)]");
                    Ifalt = 0;
                    for (; Ifalt < Aa.Count; Ifalt++)
                    {
                        Match matchResult = Aa[Ifalt];
                        s = matchResult.Groups[1].Value;
                        if (matchResult.Success)
                        {
                            questions = questions + ",callalor" + s;
                        }
                    }
                    OrderBy = " Order By CallalorSj Desc";
                    Wml = " Where CallalorYn='y' and CallalorWz=" + Did + "";
                    // The number of approved comments for the item drives the page count and the
                    // clamping of Dym.
                    dtAll = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzPl" + AllVar.DVarKg + Wml + "";
                    CountNum = FennoNor.AldaRaData.CountCmd(dtAll).ToString();

                    // PageCount = (count - 1) / size + 1 using integer division, which rounds up.
                    // Example: 25 comments at 10 per page give 24/10 + 1 = 3, and 20 give 19/10 +
                    // 1 = 2. Zero comments give -1/10 + 1 = 1, because C# integer division
                    // truncates toward zero.
                    PageCount = ((Convert.ToInt32(CountNum.ToString()) - 1) / Convert.ToInt32(Doshownum) + 1).ToString();

                    // A requested page beyond the last one is clamped to the last page; for
                    // example, Dym 7 with 3 pages becomes 3.
                    if (AldaRaFun.AldaRaGetNum(Dym) > AldaRaFun.AldaRaGetNum(PageCount.ToString()))
                    {
                        Dym = PageCount.ToString();
                    }

                    // Page 1, or a block without paging, takes the top rows directly. Later pages
                    // exclude the ids of the first (Dym - 1) × pageno rows in the same order.
                    // Example: page 3 at 10 per page skips the newest 20 comments and returns the
                    // next 10.
                    if (FC == "0" || AldaRaFun.AldaRaGetNum(Dym) < 2)
                    {
                        // CallalorId and CallalorYt are always selected, so their names are
                        // removed from the token column list to avoid duplicates. Wml supplies the
                        // WHERE clause, including its leading space.
                        dtAll = "select top " + Doshownum + " CallalorId,CallalorYt" + questions.Replace(",callalorid", "").Replace(",callaloryt", "") + " from "
                        + AllVar.SjkQz() + "CallalorWzPl " + Wml + "";
                    }
                    else
                    {
                        dtAll = "select top " + Doshownum + " CallalorId,CallalorYt" + questions.Replace(",callalorid", "").Replace(",callaloryt", "")
                            + " from " + AllVar.SjkQz() + "CallalorWzPl " + Wml + "";

                        dtAll = dtAll + " And CallalorId Not In(select Top " + ((Convert.ToInt32(Dym) - 1) * Convert.ToInt32(pageno.ToString())).ToString() + " CallalorId from " + AllVar.SjkQz() + "CallalorWzPl" + Wml + OrderBy + ") ";
                    }

                    // The ORDER BY is applied to the outer query as well as the subquery. Both the
                    // skipped ids and the returned page therefore follow CallalorSj descending.
                    dtAll += OrderBy;

                    using (DataTable DTall = FennoNor.AldaRaData.GetDataTable(dtAll))
                    {
                        foreach (DataRow DTallRow in DTall.Rows)
                        {
                            // CallalorYt holds comma-separated values, each used below as a
                            // CallalorId to look up. An empty value becomes "0", meaning none. A
                            // leading comma is dropped; for example, ",12,15" becomes "12,15".
                            Donforlmrkml = DTallRow["CallalorYt"].ToString();
                            if (string.IsNullOrEmpty(Donforlmrkml))
                            {
                                Donforlmrkml = "0";
                            }
                            //判断有无逗号
                            if (Donforlmrkml.IndexOf(',') == 0)
                            {
                                Donforlmrkml = Donforlmrkml.Remove(0, 1);
                            }

                            // The reply section is expanded only when the block contains one.
                            // Otherwise the body Wnr is used unchanged.
                            if (!string.IsNullOrEmpty(Ifadi))
                            {
                                // When there are no reply tokens, or the row lists no ids, the
                                // reply section is removed from the body.
                                if (filename != "" && Donforlmrkml != "0")
                                {
                                    // With a single id, the referenced comment is rendered once
                                    // with the reply template. bberlyr is cleared after every
                                    // comment row, so it is empty here, and [reply:comment] is
                                    // removed from the first rendered reply.
                                    if (Donforlmrkml.IndexOf(",") == -1)
                                    {
                                        dtAll = "select CallalorId,CallalorYt" + filename.Replace(",callalorid", "").Replace(",callaloryt", "") + " from " + AllVar.SjkQz() + "CallalorWzPl where CallalorId=" + AldaRaFun.AldaRaGetNum(Donforlmrkml).ToString() + "";
                                        using (DataTable dtDataTable = FennoNor.AldaRaData.GetDataTable(dtAll))
                                        {
                                            foreach (DataRow dtDataTableRow in dtDataTable.Rows)
                                            {
                                                if (string.IsNullOrEmpty(bberlyr))
                                                {
                                                    StrLdc = tjwzzd.Replace("[reply:comment]", "");
                                                }
                                                else
                                                {
                                                    StrLdc = tjwzzd;
                                                }
                                                foreach (string AllDtName in filename.Remove(0, 1).Split(','))
                                                {
                                                    // Reply values are converted with
                                                    // AldaRaObjectToString and then HTML-encoded. An
                                                    // empty callalornc is replaced by a fixed fallback
                                                    // name.
                                                    string sTZA = HttpUtility.HtmlEncode(AldaRaSub.AldaRaFun.AldaRaObjectToString(dtDataTableRow[AllDtName]));
                                                    if (AllDtName == "callalornc")
                                                    {
                                                        if (sTZA.Trim().Length < 1)
                                                            sTZA = "匿名网友";
                                                    }
                                                    StrLdc = StrLdc.Replace("[reply:" + AllDtName + "]", sTZA);
                                                }
                                                bberlyr += StrLdc;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With several ids, replies are nested in list order.
                                        // bberlyr starts empty, and each found comment is rendered
                                        // with [reply:comment] set to the markup built so far, so
                                        // the last id wraps all earlier ones. Example for "12,15":
                                        // 12 renders with an empty [reply:comment], then 15
                                        // renders with 12's markup in that slot.
                                        bberlyr = "";
                                        foreach (string i in Donforlmrkml.Split(','))
                                        {
                                            dtAll = "select CallalorId,CallalorYt" + filename.Replace(",callalorid", "").Replace(",callaloryt", "") + " from " + AllVar.SjkQz() + "CallalorWzPl where CallalorId=" + AldaRaFun.AldaRaGetNum(i).ToString() + "";
                                            using (DataTable hfliall = FennoNor.AldaRaData.GetDataTable(dtAll))
                                            {
                                                if (hfliall.Rows.Count > 0)
                                                {
                                                    foreach (DataRow dtDataTableRow in hfliall.Rows)
                                                    {
                                                        if (string.IsNullOrEmpty(bberlyr))
                                                        {
                                                            StrLdc = tjwzzd.Replace("[reply:comment]", "");
                                                        }
                                                        else
                                                        {
                                                            StrLdc = tjwzzd.Replace("[reply:comment]", bberlyr);
                                                        }
                                                        foreach (string AllDtName in filename.Remove(0, 1).Split(','))
                                                        {
                                                            string sTZA = HttpUtility.HtmlEncode(AldaRaSub.AldaRaFun.AldaRaObjectToString(dtDataTableRow[AllDtName]));
                                                            if (AllDtName == "callalornc")
                                                            {
                                                                if (sTZA.Trim().Length < 1)
                                                                    sTZA = "匿名网友";
                                                            }
                                                            StrLdc = StrLdc.Replace("[reply:" + AllDtName + "]", sTZA);
                                                        }
                                                        bberlyr = StrLdc;

                                                    }
                                                }
                                                else
                                                {
                                                    // An id that finds no row still adds a level. The
                                                    // placeholder "- _ -" is placed after the markup
                                                    // built so far, and every reply column token is
                                                    // blanked. The nesting depth therefore matches the
                                                    // number of ids.
                                                    if (string.IsNullOrEmpty(bberlyr))
                                                    {
                                                        StrLdc = tjwzzd.Replace("[reply:comment]", "- _ -" + "");
                                                    }
                                                    else
                                                    {
                                                        StrLdc = tjwzzd.Replace("[reply:comment]", bberlyr + "- _ -");
                                                    }
                                                    foreach (string AllDtName in filename.Remove(0, 1).Split(','))
                                                    {
                                                        StrLdc = StrLdc.Replace("[reply:" + AllDtName + "]", "");
                                                    }
                                                    bberlyr = StrLdc;

                                                }
                                            }
                                        }
                                    }
                                    // The reply section of the comment body is replaced by the
                                    // nested markup. bberlyr is cleared afterwards so the next
                                    // comment row starts with empty reply markup.
                                    StrCda = Wnr.Replace(Ifadi, bberlyr);
                                }
                                else
                                {
                                    StrCda = Wnr.Replace(Ifadi, "");
                                }
                                bberlyr = "";
                            }
                            else
                            {
                                StrCda = Wnr;
                            }
                            // questions.Remove(0,1) requires at least one [comment:callalor…]
                            // token in the block, because Remove on an empty string throws. Each
                            // name also indexes the row, so it must be one of the selected
                            // columns.
                            foreach (string AllDtName in questions.Remove(0, 1).Split(','))
                            {
                                string sTZA = HttpUtility.HtmlEncode(AldaRaSub.AldaRaFun.AldaRaObjectToString(DTallRow[AllDtName]));
                                if (AllDtName == "callalornc")
                                {
                                    if (sTZA.Trim().Length < 1)
                                        sTZA = "匿名网友";
                                }

                                StrCda = StrCda.Replace("[comment:" + AllDtName + "]", sTZA);
                            }
                            // Rendered comments are concatenated in CallalorSj descending order,
                            // and the whole text replaces the block.
                            CallalorPlr += StrCda;
                        }
                    }
                }
                else
                {
                    CallalorPlr = "";
                }

                // The block text is replaced everywhere it occurs. The rescan repeats the cut-back
                // to the first end tag, so the next pass handles one block.
                CallalorLr = CallalorLr.Replace(Strok, CallalorPlr);
                a = Regex.Match(CallalorLr, WChx);
                Strok = a.ToString();
                //修复目录问题
                if (Strok.Length > Strok.IndexOf(Wcommcount) + Wcommcount.Length)
                {
                    Strok = Strok.Substring(0, Strok.IndexOf(Wcommcount) + Wcommcount.Length);
                }

            }
            #endregion
            return CallalorLr;
        }


        //三级菜单标签,当前栏目使用选中样式
        public string GarleVexSingleMenu(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Dyj = Hegr.Dyj.ToString();
            string Dej = Hegr.Dej.ToString();
            string Dsj = Hegr.Dsj.ToString();
            string Did = Hegr.Did.ToString();
            string Dym = Hegr.Dym.ToString();
            string Dzj = Hegr.Dzj.ToString();
            string Dlr = Hegr.Dlr.ToString();
            string Dzl = Hegr.Dzl.ToString();
            string Dzt = Hegr.Dzt.ToString();
            string DCGjc = Hegr.CallalorGjc.ToString();
            string Space = Hegr.Space;
            string Green, Glod;
            string CallalorLrNew = "";
            string StrNew = "";
            string menu = string.Empty;
            string Sqlstr;
            string StrAl = "";
            string LmtOne = "";
            string LmtTwo = "";
            string LmtBnt = "";
            string SubTitle = "";
            string SubRemark = "";
            int Ifalt = 0;
            Match a;
            Match b;
            string Strok = "";
            string Wxsm = "";
            string Urlhref = "";
            string LmId = "";
            string StartTag = "";
            string MenuId = "";
            string NormalClass = "";
            string CheckedClass = "";
            string ClassAttr = "";
            string Lmurl = "";

            Green = "{/garlevex:thrmenu}";
            Glod = "{garlevex:thrmenu[\\D|\\d]+" + Green;
            a = Regex.Match(CallalorLr, Glod);
            Strok = a.ToString();
            //修复目录问题
            if (Strok.Length > Strok.IndexOf(Green) + Green.Length)
            {
                Strok = Strok.Substring(0, Strok.IndexOf(Green) + Green.Length);
            }
            Ifalt = 0;
            while (a.Success && CallalorLrNew.IndexOf(Strok) == -1)
            {
                //获取菜单所属栏目
                if (Strok.Contains("menu="))
                {
                    b = Regex.Match(Strok, "menu=(\\w+)");
                    if (b.ToString().Trim().Length > 0)
                    {
                        MenuId = b.ToString().Replace("menu=", "").Replace(" ", "");
                        if (MenuId.ToLower() == "dej")
                        {
                            MenuId = Dej;
                        }
                        else
                        {
                            MenuId = AldaRaFun.AldaRaGetNum(MenuId).ToString();
                        }
                    }
                    else
                    {
                        MenuId = Dej;
                    }
                }
                else
                {
                    MenuId = Dej;
                }
                //普通样式
                if (Strok.Contains("class="))
                {
                    // class=(\w+) requires a trailing space, so the class attribute must be
                    // followed by another attribute. As the last attribute before "}" it does not
                    // match, and NormalClass becomes empty. checked=(\w+)} is the reverse: it must
                    // directly precede "}". Example: "{garlevex:thrmenu menu=dej class=nav
                    // checked=on}" gives NormalClass "nav" and CheckedClass "on".
                    b = Regex.Match(Strok, "class=(\\w+) ");
                    NormalClass = b.ToString().Replace("class=", "").Replace(" ", "");
                }
                else
                {
                    NormalClass = "";
                }
                //选中样式
                if (Strok.Contains("checked="))
                {
                    b = Regex.Match(Strok, "checked=(\\w+)}");
                    CheckedClass = b.ToString().Replace("checked=", "").Replace("}", "");
                }
                else
                {
                    CheckedClass = "";
                }
                // The opening tag ends at the first "}", so attribute values must not contain "}".
                // menu is the item template found between the opening and closing tags.
                StartTag = Strok.Substring(0, Strok.IndexOf("}") + 1);
                menu = Strok.Replace(StartTag, "").Replace(Green, "");
                StrNew = "";
                // A MenuId of "0" replaces the block with an empty string and runs no query.
                if (MenuId != "0")
                {
                    // Columns are read both by name and by position (2 = CallalorId, 3 =
                    // CallalorMc, 4 = CallalorUrl), so the select list must keep this order.
                    Sqlstr = "select b.CallalorLb,a.CallalorDlb,a.CallalorId,a.CallalorMc,a.CallalorUrl,a.CallalorLmtOne,a.CallalorLmtTwo,a.CallalorLmtBnt,a.CallalorFbt,a.CallalorLmms from "
                        + AllVar.SjkQz() + "CallalorWzLb a left join " + AllVar.SjkQz() + "CallalorWzLm b on a.CallalorDlb=b.CallalorId where a.CallalorDlb=" + MenuId + " and a.CallalorYn=1";
                    using (DataTable DtMenu = FennoNor.AldaRaData.GetDataTable(Sqlstr))
                    {
                        Ifalt = 0;
                        foreach (DataRow DtMenuRow in DtMenu.Rows)
                        {
                            // Ifalt counts items from 1 for [thrmenu:count].
                            Ifalt++;
                            LmId = DtMenuRow[2].ToString();
                            Wxsm = DtMenuRow[3].ToString();
                            LmtOne = DtMenuRow["CallalorLmtOne"].ToString();
                            LmtTwo = DtMenuRow["CallalorLmtTwo"].ToString();
                            LmtBnt = DtMenuRow["CallalorLmtBnt"].ToString();
                            SubTitle = DtMenuRow["CallalorFbt"].ToString();
                            SubRemark = DtMenuRow["CallalorLmms"].ToString();
                            // Dsj and the row id are compared as strings; when they are equal,
                            // CheckedClass is used.
                            if (Dsj != LmId)
                            {
                                ClassAttr = "class=\"" + NormalClass + "\"";
                            }
                            else
                            {
                                ClassAttr = "class=\"" + CheckedClass + "\"";
                            }
                            Lmurl = DtMenuRow[4].ToString();
                            // A stored CallalorUrl longer than 2 characters after trimming is used
                            // as the link unchanged. Otherwise the link is DefPage?Dsj=id passed
                            // through SetUrlValue. Only this second branch fills [thrmenu:dsj].
                            if (Lmurl.Trim().Length > 2)
                            {
                                StrAl = menu.Replace("[thrmenu:href]", Lmurl).Replace("[thrmenu:subtitle]", SubTitle).Replace("[thrmenu:subremark]", SubRemark)
                                    .Replace("[thrmenu:lmtone]", LmtOne).Replace("[thrmenu:lmttwo]", LmtTwo).Replace("[thrmenu:lmtbnt]", LmtBnt)
                                    .Replace("[thrmenu:title]", Wxsm).Replace("[thrmenu:class]", ClassAttr).Replace("[thrmenu:count]", Ifalt.ToString());
                            }
                            else
                            {
                                Urlhref = BeltedorGetFun.GetDefaultFile() + "?Dsj=" + LmId;
                                StrAl = menu.Replace("[thrmenu:dsj]", LmId).Replace("[thrmenu:href]", AldaRaGetSub.SetUrlValue(Urlhref, Gh, "")).Replace("[thrmenu:subtitle]", SubTitle)
                                    .Replace("[thrmenu:subremark]", SubRemark).Replace("[thrmenu:title]", Wxsm).Replace("[thrmenu:lmtone]", LmtOne)
                                    .Replace("[thrmenu:lmttwo]", LmtTwo).Replace("[thrmenu:lmtbnt]", LmtBnt).Replace("[thrmenu:class]", ClassAttr).Replace("[thrmenu:count]", Ifalt.ToString());
                            }
                            StrNew += StrAl;
                        }
                        // The block is replaced even when the query returns no rows, which leaves
                        // an empty string in its place.
                        CallalorLr = CallalorLr.Replace(Strok, StrNew);
                    }
                }
                else
                {
                    CallalorLr = CallalorLr.Replace(Strok, StrNew);
                }
                // The text is rescanned with the same cut-back to the first end tag, so each pass
                // handles one menu block.
                a = Regex.Match(CallalorLr, Glod);
                Strok = a.ToString();
                //修复目录问题
                if (Strok.Length > Strok.IndexOf(Green) + Green.Length)
                {
                    Strok = Strok.Substring(0, Strok.IndexOf(Green) + Green.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// Replaces each {garlevex:leftstr[TEXT=N]} tag with the first N characters of TEXT. When
        /// TEXT is not longer than N, it is kept unchanged.
        /// </summary>
        public string GarleVexLeftStr(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //获取左截取
            //获取左截取标签
            string zuosr = "";
            string leftstrsrc = "";
            string leftstrnew = "";
            int leftnum;
            int leftlen = 0;
            int leftloop = 0;
            // The three alternatives in the group all match any character, and the group is greedy
            // and crosses newlines. With several tags, the first match therefore spans from the
            // first tag's TEXT to the last "=N]}" in the document. The inner loop narrows this
            // back to a single tag.
            MatchCollection leftstrme = Regex.Matches(CallalorLr, "\\{garlevex:leftstr\\[([\\s\\S]*|[\\w\\W]*|[\\d\\D]*|)=(\\d+){1}]}");
            while (leftstrme.Count > 0)
            {
                leftnum = 0;
                for (; leftnum < leftstrme.Count; leftnum++)
                {
                    Match matchResult = leftstrme[leftnum];
                    leftstrsrc = matchResult.Groups[1].Value;
                    leftlen = AldaRaSub.AldaRaFun.AldaRaGetNum(matchResult.Groups[2].Value);
                    // Prefixing the captured text with the opening tag and matching again moves
                    // the end of TEXT back to the previous "=N]}". This repeats until no inner tag
                    // remains. Example: "{garlevex:leftstr[abc=2]} x {garlevex:leftstr[defg=3]}"
                    // first captures "abc=2]} x {garlevex:leftstr[defg" with N 3. The rematch
                    // yields "abc" with N 2, and the next rematch fails.
                    while (Regex.Matches("{garlevex:leftstr[" + leftstrsrc, "\\{garlevex:leftstr\\[([\\s\\S]*|[\\w\\W]*|[\\d\\D]*|)=(\\d+)]}").Count > 0)
                    {
                        MatchCollection DaZhe = Regex.Matches("{garlevex:leftstr[" + leftstrsrc, "\\{garlevex:leftstr\\[([\\s\\S]*|[\\w\\W]*|[\\d\\D]*|)=(\\d+)]}");
                        Match matchResult2 = DaZhe[leftnum];
                        leftstrsrc = matchResult2.Groups[1].Value;
                        leftlen = AldaRaSub.AldaRaFun.AldaRaGetNum(matchResult2.Groups[2].Value);
                    }
                    // The tag is rebuilt from the narrowed TEXT and N to find its exact text in
                    // CallalorLr. In the example it becomes "{garlevex:leftstr[abc=2]}" and is
                    // replaced by "ab".
                    zuosr = "{garlevex:leftstr[" + leftstrsrc + "=" + leftlen.ToString() + "]}";
                    if (!(leftstrsrc.Length > leftlen))
                    {
                        leftstrnew = leftstrsrc;
                    }
                    else
                    {
                        leftstrnew = leftstrsrc.Substring(0, leftlen);
                    }
                    CallalorLr = CallalorLr.Replace(zuosr, leftstrnew);
                }
                // The document is rescanned after each round, so the example's second tag is
                // handled in the next round and becomes "def".
                leftstrme = Regex.Matches(CallalorLr, "\\{garlevex:leftstr\\[([\\s\\S]*|[\\w\\W]*|[\\d\\D]*|)=(\\d+)]}");
                leftloop++;
            }

            return CallalorLr;
        }

        /// <summary>
        /// Replaces each {garlevex:length[TEXT]} tag with the character count of TEXT; for example,
        /// "{garlevex:length[hello]}" becomes "5".
        /// </summary>
        public string GarleVexLength(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //获取长度
            //获取长度标签
            string wzcd, wzcd1;
            int zyyi;
            string newwzcd = "";
            wzcd = "{garlevex:length[";
            // The first scan uses (.*), which does not cross newlines. Later rounds use (\w+.\w+),
            // so the loop stops once no tag remains whose text has at least three characters and
            // starts and ends with a word character.
            MatchCollection wzove = Regex.Matches(CallalorLr, "\\{garlevex:length\\[(.*)]}");
            for (; wzove.Count > 0; wzove = Regex.Matches(CallalorLr, "\\{garlevex:length\\[(\\w+.\\w+)]}"))
            {
                zyyi = 0;
                for (; zyyi < wzove.Count; zyyi++)
                {
                    Match matchResult = wzove[zyyi];
                    wzcd1 = matchResult.Groups[1].Value;
                    try
                    {
                        newwzcd = wzcd1.Length.ToString();
                    }
                    catch
                    {
                        newwzcd = "0";
                    }
                    // Splitting at "]}" keeps the text before the first tag end, which is used to
                    // rebuild the exact tag string for Replace. The count itself was taken from
                    // the captured group before the split.
                    string[] AtyaBty = wzcd1.Split(new string[]
                    {
                        "]}"
                    }, StringSplitOptions.None);
                    wzcd1 = AtyaBty[0];
                    CallalorLr = CallalorLr.Replace(wzcd + wzcd1 + "]}", newwzcd);
                }
            }

            return CallalorLr;
        }
    }
}
