/*
 * Expands three kinds of template blocks in the page text CallalorLr and returns the rewritten
 * text: {aldara:goodsnorms}, {aldara:listvideo ...} and {aldara:remarkdetail ...}. Each method
 * runs the same loop. A greedy regex finds a block, and the match is cut back to the first closing
 * tag. The block body is filled from database rows and swapped into the text with string.Replace,
 * then the text is searched again until no block is left. Ids come from Hegr (Did, Dlr), and table
 * names are prefixed with TalraRa.AllVar.SjkQz(). The methods share no state, so callers may run
 * them in any order.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using PrideRen.BeltedorInClass;
using PrideRen.BeltedorIProcess;
using AldaRaSub;
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;


namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// Has no fields; every value a method uses comes from its arguments, the global settings it
    /// reads, or its queries.
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Fills each {aldara:goodsnorms} block with the specification types used by article Did
        /// and their options.
        /// </summary>
        public string GarleVexProGoodsNorms(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Of the values copied out of Hegr, this method reads only Did, used as the article id
            // in every count and option query.
            var Dyj = Hegr.Dyj;
            var Dej = Hegr.Dej;
            var Dsj = Hegr.Dsj;
            var Did = Hegr.Did;
            var Dym = Hegr.Dym;
            var Dzj = Hegr.Dzj;
            var Dlr = Hegr.Dlr;
            var Dzl = Hegr.Dzl;
            var Dzt = Hegr.Dzt;
            var CallalorGjc = Hegr.CallalorGjc;
            var Space = Hegr.Space;
            string Dlxs, Dmcs, Dmlm, Dllug, Strgoodsname, Strgoodsid;
            string StrpattenCls, Strpatten1, Strpatten2, Strgoodsfield, DonfromLoops, OutPutString;
            string StrRowzs, StrPlust1, Mltl, Sdal, Lrbg, Strvaluetm;
            int Jlzcg;
            StringBuilder builder = new StringBuilder();
            // Dlxs picks which group of specification types is offered; only top-level types of
            // this group are considered below.
            Dlxs = TalraRa.AllVar.SysGgsxCpgg;
            Dmcs = "";
            Dmlm = "";
            Dllug = "";
            Strgoodsname = "";
            Strgoodsid = "";
            string StrList = CallalorLr;
            StrpattenCls = "[goodsnorms:i]";
            Strpatten1 = "{/aldara:goodsnorms}";
            // "[\\D|\\d]+" matches any character including newlines, and because it is greedy it
            // runs from the first opening tag to the last closing tag. This is why each match is
            // trimmed afterwards.
            Strpatten2 = "{aldara:goodsnorms}[\\D|\\d]+" + Strpatten1;
            Strgoodsfield = "";
            DonfromLoops = "";
            OutPutString = "";
            string daixtst1;
            string daixtst3;
            StrRowzs = "";
            Strvaluetm = "";
            StrPlust1 = "{/goodsnorms:beltedor}";
            // The inner row pattern is also greedy but is never trimmed, so a body with several
            // row sections yields one match from the first opening to the last closing row tag.
            Mltl = "{goodsnorms:beltedor}[\\D|\\d]+" + StrPlust1;
            Sdal = "";
            Jlzcg = 0;
            Lrbg = "";
            Match regex = Regex.Match(StrList, Strpatten2);
            string StrGlist = regex.ToString();
            // Cuts the match back to the first closing tag so only one block is expanded per pass.
            // For example,
            // "{aldara:goodsnorms}x{/aldara:goodsnorms}...{aldara:goodsnorms}y{/aldara:goodsnorms}"
            // becomes "{aldara:goodsnorms}x{/aldara:goodsnorms}".
            if (StrGlist.Length > StrGlist.IndexOf(Strpatten1) + Strpatten1.Length)
            {
                StrGlist = StrGlist.Substring(0, StrGlist.IndexOf(Strpatten1) + Strpatten1.Length);
            }
            // Stops once the previous pass's output already contains the block text, so a template
            // whose output reproduces its own tag does not loop forever.
            while (regex.Success && OutPutString.IndexOf(StrGlist) == -1)
            {
                Strgoodsfield = "";
                Strgoodsid = "";
                Strgoodsname = "";
                DonfromLoops = "";
                OutPutString = "";
                // daixtst1 is the block body without its outer tags; it is copied once for every
                // specification type this article uses.
                daixtst1 = StrGlist.Replace("{aldara:goodsnorms}", "").Replace("{/aldara:goodsnorms}", "");
                Regex regex12 = new Regex(Mltl);
                Lrbg = regex12.Match(daixtst1).ToString();//拿到第一规格
                // Sdal is the row template with every newline removed and one "\n" added. For
                // example "{goodsnorms:beltedor}<li>[goodsnorms:mc]</li>\n{/goodsnorms:beltedor}"
                // becomes "<li>[goodsnorms:mc]</li>\n".
                Sdal = Lrbg.Replace("{goodsnorms:beltedor}", "").Replace(StrPlust1, "").Replace("\n", "") + "\n";
                // Reads the group's top-level types (CallalorLb=0) in CallalorPl order; columns
                // are read by position as name, column name and id.
                string strsql = "select CallalorMc,CallalorBl,CallalorId From " + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorGglx='" + Dlxs + "' and CallalorLb=0 order by CallalorPl asc";
                using (DataTable dt1 = FennoNor.AldaRaData.GetDataTable(strsql))
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        Dmcs = dr1[0].ToString();
                        Dmlm = dr1[1].ToString();
                        Dllug = dr1[2].ToString();
                        // Dmlm holds a column name, not a value. A specification type is kept only
                        // if its column in CallalorGgzh is above zero for this article.
                        if (FennoNor.AldaRaData.CountCmd("select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorGgzh where " + Dmlm + ">0 and CallalorWz=" + Did + "") > 0)
                        {
                            // Builds three comma lists in step, so position i in Strgoodsfield,
                            // Strgoodsid and Strgoodsname describes the same type, which the loop
                            // below relies on when it splits them.
                            if (string.IsNullOrEmpty(Strgoodsfield))
                            {
                                Strgoodsfield = Dmlm;
                                Strgoodsid = Dllug;
                                Strgoodsname = Dmcs;
                                DonfromLoops = Dmlm + ">0";
                            }
                            else
                            {
                                Strgoodsfield = Strgoodsfield + "," + Dmlm;
                                Strgoodsid = Strgoodsid + "," + Dllug;
                                Strgoodsname = Strgoodsname + "," + Dmcs;
                                DonfromLoops = DonfromLoops + " and " + Dmlm + ">0";
                            }
                            // builder is created before the while loop, so it collects column
                            // names from every block in the call. A name is appended only when its
                            // text is not already found in builder.
                            var val = builder.Length;
                            if (val.Equals(0))
                            {
                                builder.Append(Dmlm);
                            }
                            else
                            {
                                val = builder.ToString().IndexOf(Dmlm);
                                if (val.Equals(-1))
                                {
                                    builder.Append("," + Dmlm + "");
                                }
                            }
                        }
                    }
                }
                // The length guard matters: with no matching type, "".Split(',') still gives one
                // element, so the loop would run once with an empty field. With the guard,
                // OutPutString stays empty and the block is removed from the page.
                for (var i = 0; Strgoodsfield.Length > 0 && i < Strgoodsname.Split(',').Length; i++)
                {
                    // Lists the options under specification type i (CallalorLb is the parent id)
                    // that appear in this article's combinations.
                    string daiStrsql = "select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorLb=" + Strgoodsid.Split(',')[i] + " and CallalorId in (select " + Strgoodsfield.Split(',')[i] + " from " + TalraRa.AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + Did + ")";
                    using (DataTable dt2 = FennoNor.AldaRaData.GetDataTable(daiStrsql))
                    {
                        if (dt2.Rows.Count > 0)
                        {
                            // Each type starts from the whole block body with its name filled in,
                            // so the body is repeated once per type.
                            daixtst3 = daixtst1.Replace("[goodsnorms:name]", Strgoodsname.Split(',')[i]);
                            StrRowzs = "";
                            // Jlzcg numbers options from 1. After three options it is 4, so
                            // [goodsnorms:zs] becomes 3 in every row of that type.
                            Jlzcg = 1;
                            foreach (DataRow dr2 in dt2.Rows)
                            {
                                Dmlm = dr2[0].ToString();
                                // strsql is reused here to hold the option name from column 1.
                                strsql = dr2[1].ToString();
                                Strvaluetm = Sdal.Replace(StrpattenCls, Jlzcg.ToString());
                                Strvaluetm = Strvaluetm.Replace("[goodsnorms:id]", Dmlm);
                                Strvaluetm = Strvaluetm.Replace("[goodsnorms:mc]", strsql);
                                StrRowzs += Strvaluetm;
                                Jlzcg++;
                            }
                            StrRowzs = StrRowzs.Replace("[goodsnorms:zs]", (Jlzcg - 1).ToString());
                        }
                        else
                        {
                            // A type with no options contributes nothing. StrRowzs still holds the
                            // previous type's rows, but the replacements below then work on an
                            // empty string.
                            daixtst3 = "";
                        }
                    }
                    // The guard avoids String.Replace with an empty old value, which throws
                    // ArgumentException when the body has no row section.
                    if (Lrbg.Length > 0)
                    {
                        daixtst3 = daixtst3.Replace(Lrbg, StrRowzs);
                    }
                    // [goodsnorms:value] receives the type's column name, not an option value.
                    daixtst3 = daixtst3.Replace("[goodsnorms:value]", Strgoodsfield.Split(',')[i]);
                    OutPutString += daixtst3;
                }
                // Replace swaps every identical copy of this block at once, so repeated identical
                // blocks are expanded in a single pass.
                CallalorLr = CallalorLr.Replace(StrGlist, OutPutString);
                regex = Regex.Match(CallalorLr, Strpatten2);
                StrGlist = regex.ToString();
                if (StrGlist.Length > StrGlist.IndexOf(Strpatten1) + Strpatten1.Length)
                {
                    StrGlist = StrGlist.Substring(0, StrGlist.IndexOf(Strpatten1) + Strpatten1.Length);
                }
                // Runs on every pass with builder's names gathered so far; after the first pass no
                // {goodsnorms:goodsfield} remains to replace.
                CallalorLr = CallalorLr.Replace("{goodsnorms:goodsfield}", builder.ToString());
            }
            return CallalorLr;
        }

        /// <summary>
        /// Expands each {aldara:listvideo ...} block into one copy of its body for every
        /// CallalorZjLr entry of a CallalorWz, marking the entry equal to Hegr.Dlr with the checked
        /// class.
        /// </summary>
        public string GarleVexListVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            var Dyj = Hegr.Dyj;
            var Dej = Hegr.Dej;
            var Dsj = Hegr.Dsj;
            var Did = Hegr.Did;
            var Dym = Hegr.Dym;
            var Dzj = Hegr.Dzj;
            var Dlr = Hegr.Dlr;
            var Dzl = Hegr.Dzl;
            var Dzt = Hegr.Dzt;
            var CallalorGjc = Hegr.CallalorGjc;
            var Space = Hegr.Space;
            // count is declared outside the while loop, so the numbering and the count>1 link rule
            // continue across every block in one call rather than restarting per block.
            string CallalorWid = "0", daixt1 = "", OutRowzs = "";
            int count = 0;
            string loopresult = "";
            string CallalorBeltedorGl = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();//获取模板类型
            string herelistclass, herelistclasscheck;
            herelistclass = "";
            herelistclasscheck = "";
            string Strpatten1, Strpatten2, StrGlist;
            Strpatten1 = "{/aldara:listvideo}";
            // The opening tag is left unclosed in the pattern so attributes such as class=,
            // checked= and did= can sit inside it.
            Strpatten2 = "{aldara:listvideo[\\D|\\d]+" + Strpatten1 + "";
            // 实例化Match类
            Match regex = Regex.Match(CallalorLr, Strpatten2);
            StrGlist = regex.ToString();
            if (StrGlist.Length > StrGlist.IndexOf(Strpatten1) + Strpatten1.Length)
            {
                StrGlist = StrGlist.Substring(0, StrGlist.IndexOf(Strpatten1) + Strpatten1.Length);
            }
            while (regex.Success && loopresult.IndexOf(StrGlist) == -1)
            {
                // Cleared so each block starts from an empty result.
                loopresult = "";
                // Attribute values are matched with \w+ only; a missing class attribute still
                // yields class="".
                Regex regex1 = new Regex("class=(\\w+)");
                herelistclass = "class=\"" + regex1.Match(StrGlist).ToString().Replace("class=", "") + "\"";
                regex1 = new Regex("checked=(\\w+)");
                // The checked= value is also emitted as a class attribute and is used only for the
                // current entry's row.
                herelistclasscheck = "class=\"" + regex1.Match(StrGlist).ToString().Replace("checked=", "") + "\"";
                regex1 = new Regex("did=(\\w+)");
                CallalorWid = regex1.Match(StrGlist).ToString().Replace("did=", "");
                // The lazy pattern "{(.*?)}" takes the opening tag up to its first "}".
                regex1 = new Regex("{(.*?)}");
                OutRowzs = regex1.Match(StrGlist).ToString();
                // Only the literal did=0 falls back to the page's Did; a missing did attribute
                // leaves an empty string here.
                if (CallalorWid == "0")
                {
                    CallalorWid = Did.ToString();
                }
                // The id passes through AldaRaGetNum before being placed in the SQL text below.
                CallalorWid = AldaRaFun.AldaRaGetNum(CallalorWid).ToString();
                string listsql = $@"
                select CallalorId,CallalorBt,CallalorMs,CallalorLr,CallalorPl 
                from {TalraRa.AllVar.SjkQz()}CallalorZjLr where CallalorWz={CallalorWid} order by CallalorPl asc,CallalorId desc";
                // Every copy of the opening tag text and the closing tag are stripped, leaving the
                // per-row template.
                daixt1 = StrGlist.Replace(OutRowzs, "").Replace(Strpatten1, "");//该内容不能被溶解掉，为了获取后续的内容
                using (DataTable dt1 = FennoNor.AldaRaData.GetDataTable(listsql))
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        count++;
                        var cll1 = AldaRaFun.AldaRaObjectToString(dr1["CallalorId"]);
                        var cll2 = AldaRaFun.AldaRaObjectToString(dr1["CallalorBt"]);
                        var cll3 = AldaRaFun.AldaRaObjectToString(dr1["CallalorMs"]);
                        var cll4 = AldaRaFun.AldaRaObjectToString(dr1["CallalorLr"]);
                        var cll5 = AldaRaFun.AldaRaGetNum(dr1["CallalorPl"]);
                        // Each entry links to the default template file with its id as dlr,
                        // resolved through SetUrlValue with Gh.
                        var outlink = AldaRaGetSub.SetUrlValue(CallalorBeltedorGl + "?dlr=" + cll1, Gh, "");
                        // The first numbered row keeps its link. Later rows get "_id" before
                        // ".html" when Gh._boolDonforsitehtml is set; for example, "v.html" for id
                        // 12 becomes "v_12.html".
                        if (count > 1 && Gh._boolDonforsitehtml)
                        {
                            outlink = outlink.Replace(".html", "_" + cll1 + ".html");
                        }
                        // Hegr.Dlr is compared as a string with the row id; the matching row takes
                        // the checked class, and all others take the plain class.
                        if (Dlr.ToString() == cll1)
                        {
                            loopresult += daixt1.Replace("[listvideo:outwzid]", cll1)
                                .Replace("[listvideo:outlink]", outlink)
                                .Replace("[listvideo:donformc]", cll2)
                                .Replace("[listvideo:videourl]", cll3)
                                .Replace("[listvideo:donforlr]", cll4)
                                .Replace("[listvideo:orderone]", count.ToString())
                                .Replace("[listvideo:orderzero]", (count - 1).ToString())
                                .Replace("[listvideo:classname]", herelistclasscheck);
                        }
                        else
                        {
                            loopresult += daixt1.Replace("[listvideo:outwzid]", cll1)
                                .Replace("[listvideo:outlink]", outlink)
                                .Replace("[listvideo:donformc]", cll2)
                                .Replace("[listvideo:videourl]", cll3)
                                .Replace("[listvideo:donforlr]", cll4)
                                .Replace("[listvideo:orderone]", count.ToString())
                                .Replace("[listvideo:orderzero]", (count - 1).ToString())
                                .Replace("[listvideo:classname]", herelistclass);
                        }
                    }
                }
                // All identical copies of the block are replaced with the rows. loopresult is
                // kept, so the while condition can check whether the next block text came from
                // this output.
                CallalorLr = CallalorLr.Replace(StrGlist, loopresult);
                // 实例化Match类
                regex = Regex.Match(CallalorLr, Strpatten2);
                StrGlist = regex.ToString();
                if (StrGlist.Length > StrGlist.IndexOf(Strpatten1) + Strpatten1.Length)
                {
                    StrGlist = StrGlist.Substring(0, StrGlist.IndexOf(Strpatten1) + Strpatten1.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// Expands each {aldara:remarkdetail ...} block with one CallalorZjlr entry's fields plus
        /// links and titles for its neighbours in the same CallalorWz.
        /// </summary>
        public string GarleVexRemarkDetail(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            var Dyj = Hegr.Dyj;
            var Dej = Hegr.Dej;
            var Dsj = Hegr.Dsj;
            var Did = Hegr.Did;
            var Dym = Hegr.Dym;
            var Dzj = Hegr.Dzj;
            var Dlr = Hegr.Dlr;
            var Dzl = Hegr.Dzl;
            var Dzt = Hegr.Dzt;
            var CallalorGjc = Hegr.CallalorGjc;
            var Space = Hegr.Space;
            // dzl is created once and filled again by setValue on every pass, so its fields always
            // describe the current block's entry.
            BeltedorEnCallalorZjlr dzl = new BeltedorEnCallalorZjlr();
            string CallalorWid = "0", daixt1 = "", OutRowzs = "";
            string loopresult = "";
            string CallalorBeltedorGl = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();//获取模板类型
            string Strpatten1, Strpatten2, StrGlist;
            Strpatten1 = "{/aldara:remarkdetail}";
            Strpatten2 = "{aldara:remarkdetail[\\D|\\d]+" + Strpatten1 + "";
            // 实例化Match类
            Match regex = Regex.Match(CallalorLr, Strpatten2);
            StrGlist = regex.ToString();
            if (StrGlist.Length > StrGlist.IndexOf(Strpatten1) + Strpatten1.Length)
            {
                StrGlist = StrGlist.Substring(0, StrGlist.IndexOf(Strpatten1) + Strpatten1.Length);
            }
            while (regex.Success && loopresult.IndexOf(StrGlist) == -1)
            {
                Regex regex1 = new Regex("dlr=(\\w+)");
                // The dlr= attribute picks the entry; the literal 0 falls back to Hegr.Dlr.
                CallalorWid = regex1.Match(StrGlist).ToString().Replace("dlr=", "");
                regex1 = new Regex("{(.*?)}");
                OutRowzs = regex1.Match(StrGlist).ToString();
                if (CallalorWid == "0")
                {
                    CallalorWid = Dlr.ToString();
                }
                dzl.setValue(Gh, AldaRaFun.AldaRaGetNum(CallalorWid));
                // Strips every copy of the opening tag text and the closing tag, leaving the body
                // whose placeholders are filled below.
                daixt1 = StrGlist.Replace(OutRowzs, "").Replace(Strpatten1, "");//该内容不能被溶解掉，为了获取后续的内容
                string selflink = AldaRaGetSub.SetUrlValue(CallalorBeltedorGl + "?dlr=" + dzl.CallalorId.ToString(), Gh, "");
                // These defaults stay in the output when no neighbour exists on that side.
                string outlink = "#";
                string nameshow = "没有了";
                string outlinkz = "#";
                string nameshowx = "没有了";
                //获取上一篇和下一篇文章内容
                if (dzl.CallalorId > 0)
                {
                    // Picks the database's string concatenation operator: "||" when
                    // AldaRaDataType is "3", "+" otherwise. The query returns "id|title", for
                    // example "12|Intro".
                    string strvv = Gh.GhCallalorBeltedor.AldaRaDataType == "3" ? " || " : " + ";
                    // The previous entry is the one in the same CallalorWz with the nearest lower
                    // CallalorPl. Because the comparisons are strict, entries sharing the current
                    // CallalorPl are never chosen as previous or next.
                    string GestrPrevArtic = AldaRaData.GetFieldValue("select top 1(convert(varchar, CallalorId) " + strvv + " '|' " + strvv + " CallalorBt) PrevArtic from " + TalraRa.AllVar.SjkQz() + "CallalorZjlr where CallalorWz = " + ((dzl.CallalorWz)) + " and CallalorPl<" + ((dzl.CallalorPl)) + " order by CallalorPl desc", "PrevArtic");
                    // The result has the form "id|title". Length above 1 skips an empty result;
                    // index 0 feeds the link and index 1 the shown title.
                    if (GestrPrevArtic.Trim().Length > 1)
                    {
                        outlink = AldaRaGetSub.SetUrlValue(CallalorBeltedorGl + "?dlr=" + GestrPrevArtic.Split('|')[0], Gh, "");
                        nameshow = GestrPrevArtic.Split('|')[1];
                    }
                    // The next entry is the one with the nearest higher CallalorPl in the same
                    // CallalorWz.
                    string GestrPrevArticY = AldaRaData.GetFieldValue("select top 1(convert(varchar, CallalorId) " + strvv + " '|' " + strvv + " CallalorBt) NextArtic from " + TalraRa.AllVar.SjkQz() + "CallalorZjlr where CallalorWz = " + ((dzl.CallalorWz)) + " and CallalorPl>" + ((dzl.CallalorPl)) + " order by CallalorPl asc", "NextArtic");
                    if (GestrPrevArticY.Trim().Length > 1)
                    {
                        outlinkz = AldaRaGetSub.SetUrlValue(CallalorBeltedorGl + "?dlr=" + GestrPrevArticY.Split('|')[0], Gh, "");
                        nameshowx = GestrPrevArticY.Split('|')[1];
                    }
                    // Fills the body once with the entry's own fields and the neighbour links. The
                    // outwzid and donforwz placeholders both receive CallalorWz.
                    loopresult += daixt1.Replace("[remarkdetail:outwzid]", ((dzl.CallalorWz)).ToString())
                        .Replace("[remarkdetail:donforbt]", dzl.CallalorBt)
                        .Replace("[remarkdetail:outlink]", selflink)
                        .Replace("[remarkdetail:videourl]", dzl.CallalorMs)
                        .Replace("[remarkdetail:donforlr]", dzl.CallalorLr)
                        .Replace("[remarkdetail:donforzz]", dzl.CallalorZz)
                        .Replace("[remarkdetail:donforsj]", dzl.CallalorSj)
                        .Replace("[remarkdetail:donforwzzb]", dzl.CallalorWzzb)
                        .Replace("[remarkdetail:donforxxdz]", dzl.CallalorXxdz)
                        .Replace("[remarkdetail:donforwz]", ((dzl.CallalorWz)).ToString())
                        .Replace("[remarkdetail:prevurl]", outlink)
                        .Replace("[remarkdetail:prevname]", nameshow)
                        .Replace("[remarkdetail:nexturl]", outlinkz)
                        .Replace("[remarkdetail:nextname]", nameshowx);
                }
                CallalorLr = CallalorLr.Replace(StrGlist, loopresult);
                // Cleared after the replacement, so the next pass starts from an empty result and
                // the while condition compares against an empty string.
                loopresult = "";
                // 实例化Match类
                regex = Regex.Match(CallalorLr, Strpatten2);
                StrGlist = regex.ToString();
                if (StrGlist.Length > StrGlist.IndexOf(Strpatten1) + Strpatten1.Length)
                {
                    StrGlist = StrGlist.Substring(0, StrGlist.IndexOf(Strpatten1) + Strpatten1.Length);
                }
            }
            return CallalorLr;
        }
    }
}
