/*
 * Expands menu-list tags in a template string into navigation markup built from the section tables
 * CallalorWzlm and CallalorWzLb, and returns the rewritten template. A first pass handles bare
 * "{garlevex:menulist}" blocks: their inner text is repeated once per child row of the selected
 * first- or second-level section. A second pass handles tags with attributes. It reads id, num,
 * single and allmenu from the tag and cuts the {menuyj}, {menuej} and {menusj} row templates out
 * of the block. It then fills them from queries in one of four layouts chosen by the id, marking
 * the selected path with the checked class.
 */
using System;

using System.Linq;

using System.Data;
using System.Web.UI;
using System.Text.RegularExpressions;

using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;

using AldaRaSub;
using FennoNor;

namespace TalraRa.BeltedorPublic
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        #region 获取导航菜单列表 (GarleVexMenuList)
        /// <summary>
        /// 导航菜单列表
        /// </summary>
        /// <param name="CallalorLr">模版标签</param>
        /// <param name="Hegr">处理模版会动文件的请求参数</param>
        /// <param name="Gh">栏目请求参数</param>
        /// <returns></returns>
        public string GarleVexMenuList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Each request value is turned into text once. GyjbH, GejbH and GsjbH act as the
            // selected first-, second- and third-level ids. They are compared as strings with row
            // ids read from the tables, and GyjbH and GejbH are also spliced directly into SQL
            // where clauses.
            string GyjbH = Hegr.Dyj.ToString();
            string GejbH = Hegr.Dej.ToString();
            string GsjbH = Hegr.Dsj.ToString();
            string GitemId = Hegr.Did.ToString();
            string GmDemo = Hegr.Dym.ToString();
            string GzjbH = Hegr.Dzj.ToString();
            string GlrD = Hegr.Dlr.ToString();
            string GzlD = Hegr.Dzl.ToString();
            string GztD = Hegr.Dzt.ToString();
            string GdonforGjc = Hegr.CallalorGjc.ToString();
            string GSpace = Hegr.Space;

            // LoopLabel collects every attributed block already handled by the second pass.
            // DefaultExt is the base of the generated links, to which a query part such as "?DYj="
            // plus a row id is appended. LoopLabelAspx is reused: in the first pass it is the row
            // template, and in the second pass it holds the raw id match.
            string LoopLabel = "", LoopLabelAspx = "", DefaultExt = BeltedorGetFun.GetDefaultFile();
            // Each array holds up to 100 rows of 9 columns, one array per level. A row's index is
            // its position in the query result, which is CallalorPl ascending wherever an order by
            // is given.
            String[,] AgmYj = new string[100, 9]; String[,] AgmEj = new string[100, 9]; String[,] AgmSj = new string[100, 9];

            // OHaveClass becomes 1 when the tag text contains "single". The first-level layout
            // then skips loading and nesting the second and third levels. The three Count values
            // are the numbers of rows rendered per level, capped by num.
            int GarleVexloopCount = 0, OHaveClass = 0;
            int OyjbqCount = 0, OejbqCount = 0, OsjbqCount = 0;
            string TableName = "", LabelId = "", sjtj = "", TNav = "",
                Nvclass1 = "", Nvclass2 = "", Nvclass3 = "", Nvclass4 = "", Nvclass5 = "";

            string GqSjBxSql = "";
            // The visibility column depends on which directory the request is for. CallalorSj is
            // used when the directory equals AllVar.SysGetSjDir, and CallalorYn otherwise.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                GqSjBxSql = " And CallalorSj='y'";
            else
                GqSjBxSql = " And CallalorYn='y'";

            // Each pair of markers encloses the row template for one level inside an attributed
            // block. Sonastr4, EjStr4 and SjStr4 keep a whole block with its markers so it can
            // later be found and replaced in LabelPlus. Sonastr3, EjStr3 and SjStr3 hold only the
            // inner text.
            string Sonastr1 = "{menuyj}", Sonastr2 = "{/menuyj}", Sonastr3 = "", Sonastr4 = "";// yiji
            // YjClass is the first-level row template. YjClass1 is the class attribute for an
            // ordinary row and Yijihuodong2 is the one for the selected row. The second and third
            // levels follow the same layout with EjClass1/Ejchecked1 and SjClass1/Sjchecked1.
            string YjClass = "", YjClass1 = "", Yijihuodong1 = "", Yijihuodong2 = "", YjMenuStr = "";
            int Yjc1 = 0, Yjc2 = 0, Yjcolen = 0;

            string EjStr1 = "{menuej}", EjStr2 = "{/menuej}", EjStr3 = "", EjStr4 = "";//erji
            string EjClass = "", EjClass1 = "", Ejchecked1 = "", Erhuodong1 = "", EjMenuStr = "";
            int Ejc1 = 0, Ejc2 = 0, Ejcolen = 0;

            string Sonastr5 = "{menusj}", Sonastr6 = "{/menusj}", SjStr3 = "", SjStr4 = "", LabelStrc = "";//saji
            string SjClass = "", SjClass1 = "", Sjchecked1 = "", Saojihuodong1 = "", SjMenuStr = "", LabelPlus = "";
            int Sjc1 = 0, Sjc2 = 0, Sjcolen = 0;

            string allmenu = "", LabelTop = "";

            int TopCount = 0;

            string MenuEnd, AllBeltedorMl, LabelDx;
            Match m, mx,m1x;
            // Row counters start at 1. Templates can use a zero-based placeholder such as
            // [menulist:yjcountjsq], filled with the counter minus one, and a one-based one such
            // as [menulist:1yjcountjsq].
            LabelStrc = ""; int YjRows = 1, EjRows = 1, SjRows = 1;
            LabelDx = "{/garlevex:menulist}";
            // "[\D|\d]" matches any character including a newline, so the greedy + runs from the
            // first bare opening tag to the last closing tag anywhere after it. The cut below then
            // trims the match back to a single block.
            AllBeltedorMl = "{garlevex:menulist}[\\D|\\d]+" + LabelDx;
            m = Regex.Match(CallalorLr, AllBeltedorMl);
            MenuEnd = m.ToString();
            // Cuts the match at the first closing tag so that only one block is handled. For
            // example, "{garlevex:menulist}A{/garlevex:menulist}B{/garlevex:menulist}" becomes
            // "{garlevex:menulist}A{/garlevex:menulist}". On a failed match MenuEnd is empty,
            // IndexOf gives -1, and the test compares 0 > 19, so nothing is cut.
            if (MenuEnd.Length > (MenuEnd.IndexOf(LabelDx) + LabelDx.Length))
                MenuEnd = MenuEnd.Substring(0, MenuEnd.IndexOf(LabelDx) + LabelDx.Length);

            //单个一级栏目导航
            while (m.Success && LoopLabel.IndexOf(MenuEnd) == -1)
            {
                // Per-block state is cleared first because these variables live across iterations.
                // LoopLabel stays empty in this pass, and an empty string never contains a
                // non-empty match, so the loop condition here reduces to m.Success.
                Sonastr3 = ""; YjClass = ""; YjClass1 = ""; Yijihuodong2 = ""; Sonastr4 = ""; YjMenuStr = "";
                EjStr3 = ""; EjClass = ""; EjClass1 = ""; Ejchecked1 = ""; EjStr4 = ""; EjMenuStr = "";
                SjStr3 = ""; SjClass = ""; SjClass1 = ""; Sjchecked1 = ""; SjStr4 = ""; SjMenuStr = "";
                OHaveClass = 0; Yijihuodong1 = ""; Erhuodong1 = ""; Saojihuodong1 = "";
                LabelPlus = "";

                // The inner text, with both tags and every newline removed, becomes the row
                // template that is copied once per row.
                LoopLabelAspx = MenuEnd.Replace(LabelDx, "").Replace("{garlevex:menulist}", "").Replace("\n", "");
                // The && groups bind before the ||, so the test reads (first level set and second
                // level zero) or (second level set and no CallalorWzLb children under it). In both
                // cases the block repeats once per second-level row under the current first level.
                // Otherwise it falls through to the third-level list.
                if ((AldaRaFun.AldaRaGetNum(GyjbH) > 0) && AldaRaFun.AldaRaGetNum(GejbH) == 0 || (AldaRaFun.AldaRaGetNum(GejbH) > 0 &&
                    AldaRaData.CountCmd("select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDlb=" + GejbH) == 0))
                {
                    // Lists the sections whose parent CallalorLb is the selected first-level id,
                    // limited by the visibility clause chosen above and sorted by CallalorPl.
                    sjtj = "select CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz()
                        + "CallalorWzlm Where CallalorLb=" + GyjbH + "  " + GqSjBxSql
                        + " order by CallalorPl asc";
                    using (DataTable CallalorList = AldaRaData.GetDataTable(sjtj))
                    {
                        // The counter restarts for each block, so numbering counts rows within
                        // this block only.
                        EjRows = 1;
                        foreach (DataRow Donforlist in CallalorList.Rows)
                        {
                            TNav = Donforlist["CallalorUrl"].ToString().Trim();

                            // CallalorSsMl is put in front of each of the three CallalorLmt
                            // columns before they fill the lmtone, lmttwo and lmtbnt placeholders.
                            // CallalorFbt fills subtitle and CallalorLmms fills subremark.
                            Nvclass1 = Gh.GhCallalorBeltedor.CallalorSsMl + Donforlist["CallalorLmtOne"].ToString();
                            Nvclass2 = Gh.GhCallalorBeltedor.CallalorSsMl + Donforlist["CallalorLmtTwo"].ToString();
                            Nvclass3 = Gh.GhCallalorBeltedor.CallalorSsMl + Donforlist["CallalorLmtBnt"].ToString();
                            Nvclass4 = Donforlist["CallalorFbt"].ToString();
                            Nvclass5 = Donforlist["CallalorLmms"].ToString();
                            
                            // A row with no URL of its own gets a link built from DefaultExt,
                            // "?Dej=" and its id, passed through AldaRaGetSub.SetUrlValue with Gh.
                            // A stored URL is used as it is.
                            if (string.IsNullOrEmpty(TNav))
                                TNav = AldaRaGetSub.SetUrlValue(DefaultExt + "?Dej=" + Donforlist[0].ToString(), Gh, "");
                            // Each row appends one filled copy of the template. For the third row,
                            // [menulist:ejcountjsq] becomes 2 and [menulist:1ejcountjsq] becomes
                            // 3. Placeholders for other levels, such as the sj counters, are left
                            // as written.
                            LabelStrc = LabelStrc + LoopLabelAspx.Replace("[menulist:subremark]", Nvclass5).
                                Replace("[menulist:ejcountjsq]", (EjRows - 1).ToString()).Replace("[menulist:1ejcountjsq]", EjRows.ToString()).
                                Replace("[menulist:subtitle]", Nvclass4).Replace("[menulist:href]", TNav).Replace("[menulist:lmtone]", Nvclass1).
                                Replace("[menulist:lmttwo]", Nvclass2).Replace("[menulist:lmtbnt]", Nvclass3).
                                Replace("[menulist:title]", Donforlist[1].ToString()).Replace("[menulist:ejbh]", Donforlist[0].ToString()).
                                Replace("[menulist:demo]", Donforlist[2].ToString());
                            EjRows = EjRows + 1;
                        }
                    }
                }
                else if (AldaRaFun.AldaRaGetNum(GejbH) > 0)
                {
                    // Third-level rows come from CallalorWzLb under the selected second-level id.
                    // They are filtered by CallalorYn=1 instead of the visibility clause used for
                    // CallalorWzlm.
                    sjtj = "select CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms " +
                        "From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDlb=" + GejbH + " and CallalorYn=1 order by CallalorPl asc";
                    using (DataTable CallalorList = AldaRaData.GetDataTable(sjtj))
                    {
                        SjRows = 1;
                        foreach (DataRow Donforlist in CallalorList.Rows)
                        {
                            TNav = Donforlist["CallalorUrl"].ToString().Trim();
                            Nvclass1 = Gh.GhCallalorBeltedor.CallalorSsMl + Donforlist["CallalorLmtOne"].ToString();//通用链接

                            Nvclass2 = Gh.GhCallalorBeltedor.CallalorSsMl + Donforlist["CallalorLmtTwo"].ToString();
                            Nvclass3 = Gh.GhCallalorBeltedor.CallalorSsMl + Donforlist["CallalorLmtBnt"].ToString();
                            Nvclass4 = Donforlist["CallalorFbt"].ToString();
                            Nvclass5 = Donforlist["CallalorLmms"].ToString(); 
                            if (string.IsNullOrEmpty(TNav))
                                TNav = AldaRaGetSub.SetUrlValue(DefaultExt + "?dsj=" + Donforlist[0].ToString(), Gh, "");
                            // Same fill as the second-level case, except that the counters and the
                            // id go to the sj placeholders.
                            LabelStrc = LabelStrc + LoopLabelAspx.Replace("[menulist:subremark]", Nvclass5).
                                Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).Replace("[menulist:1sjcountjsq]", SjRows.ToString()).
                                Replace("[menulist:subtitle]", Nvclass4).Replace("[menulist:href]", TNav).Replace("[menulist:lmtone]", Nvclass1).
                                Replace("[menulist:lmttwo]", Nvclass2).Replace("[menulist:lmtbnt]", Nvclass3).
                                Replace("[menulist:title]", Donforlist[1].ToString()).Replace("[menulist:sjbh]", Donforlist[0].ToString()).
                                Replace("[menulist:demo]", Donforlist[2].ToString());
                            SjRows = SjRows + 1;
                        }
                    }
                }
                else
                {
                    // With neither a first- nor a second-level id selected, the block is replaced
                    // by nothing.
                    LabelStrc = "";
                }
                // string.Replace swaps every occurrence of the block text. Identical blocks
                // elsewhere in the template therefore receive the same output in this single step.
                CallalorLr = CallalorLr.Replace(MenuEnd, LabelStrc);
                LabelStrc = "";
                // The search restarts from the beginning of the changed template. Because the
                // handled block has been replaced, the next match is the next bare block still
                // present.
                m = Regex.Match(CallalorLr, AllBeltedorMl);
                MenuEnd = m.ToString();
                if (MenuEnd.Length > (MenuEnd.IndexOf(LabelDx) + LabelDx.Length))
                    MenuEnd = MenuEnd.Substring(0, MenuEnd.IndexOf(LabelDx) + LabelDx.Length);
            }
            // The second pass starts with an empty output buffer. Blocks left at this point all
            // have text between "menulist" and the closing brace of the opening tag.
            LabelStrc = "";
            LabelDx = "{/garlevex:menulist}";
            // Unlike the first pattern, there is no closing brace after "menulist", so this
            // matches tags with attributes such as "{garlevex:menulist id=0 num=5}". Bare tags
            // were already replaced by the first loop and no longer appear.
            AllBeltedorMl = "{garlevex:menulist[\\D|\\d]+" + LabelDx;
            m = Regex.Match(CallalorLr, AllBeltedorMl);
            MenuEnd = m.ToString();
            // A single space in LabelTop means the select reads "select  CallalorId,..." when no
            // num limit is given.
            YjRows = 1; EjRows = 1; SjRows = 1; TopCount = 0; LabelTop = " ";
            if (MenuEnd.Length > (MenuEnd.IndexOf(LabelDx) + LabelDx.Length))
                MenuEnd = MenuEnd.Substring(0, MenuEnd.IndexOf(LabelDx) + LabelDx.Length);

            // The loop also stops when the block found is text already recorded in LoopLabel. A
            // block that reappears after replacement, for instance inside generated output,
            // therefore ends the loop instead of being expanded again.
            while (m.Success && LoopLabel.IndexOf(MenuEnd) == -1)
            {
                // Every per-block value is reset so that a class, template or limit from the
                // previous block cannot carry over.
                LabelTop = " "; TopCount = 0;
                Sonastr3 = ""; YjClass = ""; YjClass1 = ""; Yijihuodong2 = ""; Sonastr4 = ""; YjMenuStr = "";//一级菜单类
                EjStr3 = ""; EjClass = ""; EjClass1 = ""; Ejchecked1 = ""; EjStr4 = ""; EjMenuStr = "";//二级菜单类
                SjStr3 = ""; SjClass = ""; SjClass1 = ""; Sjchecked1 = ""; SjStr4 = ""; SjMenuStr = "";//三级菜单类
                OHaveClass = 0; Yijihuodong1 = ""; Erhuodong1 = ""; Saojihuodong1 = "";
                LabelPlus = "";
                //步骤1。获取指定部分
                MenuEnd = MenuEnd.Substring(0, MenuEnd.IndexOf(LabelDx) + LabelDx.Length);
                LoopLabel = LoopLabel + MenuEnd;
                //步骤2。获取用于运算的Id
                mx = Regex.Match(MenuEnd, "(?<=^{garlevex:menulist[^}]*\\bid)=(\\w+)(?=[\\s}])");
                if (!mx.Success)
                    mx = Regex.Match(MenuEnd, "=(\\w+)}");
                LoopLabelAspx = mx.ToString();
                // The equals sign and brace are stripped to leave the raw value. The words dyj and
                // dej are then swapped for the selected first- and second-level ids, so the menu
                // follows the request.
                LabelId = LoopLabelAspx.Replace("=", "").Replace("}", "");
                TableName = LabelId;
                if (LabelId == "dyj")
                    LabelId = GyjbH;
                if (LabelId == "dej")
                    LabelId = GejbH;
                // Any other text goes through AldaRaFun.AldaRaGetNum, and the result is stored as
                // text and parsed again by Convert.ToInt32 before the layout choice.
                LabelId = AldaRaFun.AldaRaGetNum(LabelId).ToString();
                //步骤3。取得标签属性
                m1x = Regex.Match(MenuEnd,"{garlevex:menulist(.*)}");
                // The regex needs "num=" followed later by some character and a space. The text up
                // to the first space is then kept. In "{garlevex:menulist id=0 num=5 single}" the
                // match is "num=5 ", the split keeps "num=5", and TopCount becomes 5. With no
                // space after the value, an empty string is passed on instead.
                TopCount = AldaRaFun.AldaRaGetNum(Regex.Match(m1x.ToString(), "num=[\\s\\S]*. ").ToString().Split(' ')[0].Replace("num=", ""));
                if (TopCount > 0)
                {
                    // The spaces on both sides keep the clause apart from "select" and from the
                    // column list. For example, 5 gives "select  top 5  CallalorId,...". With no
                    // limit, LabelTop stays " " and the select is unchanged.
                    LabelTop = " top " + TopCount.ToString() + " ";
                }
                // LabelPlus is the block without the opening-tag text and the closing tag.
                // Rendered rows are later put into it by replacing the {menuyj}, {menuej} or
                // {menusj} blocks it still contains.
                LabelPlus = MenuEnd.Replace(m1x.ToString(), "").Replace(LabelDx, "");
                // Both flags are found by plain substring search anywhere in m1x. For example, a
                // tag such as "{garlevex:menulist id=0 allmenu}" sets allmenu, which is reset for
                // each block.
                if (m1x.ToString().IndexOf("single") > -1)
                    OHaveClass = 1;
                if (m1x.ToString().IndexOf("allmenu") > -1)
                    allmenu = "ok";
                else
                    allmenu = "";
                //步骤3a。取得各自捆绑排版

                //一级栏目排版
                Yjc1 = MenuEnd.IndexOf(Sonastr1);
                // The {menuyj} template is optional. Without it, the first-level class attributes
                // stay empty, and the layout code can use the {menuej} or {menusj} block instead.
                if (Yjc1 >= 0)
                {
                    // Yjc2 is the end of the first "{/menuyj}". With the opening marker at index
                    // 10 and the closing one at 40, Yjc2 is 49 and the cut is 39 characters,
                    // covering both markers.
                    Yjc2 = MenuEnd.IndexOf(Sonastr2) + Sonastr2.Length; Yjcolen = Yjc2 - Yjc1;

                    Sonastr4 = MenuEnd.Substring(Yjc1, Yjcolen);
                    Sonastr3 = MenuEnd.Substring(Yjc1, Yjcolen).Replace(Sonastr1, "").Replace(Sonastr2, "");
                    if (Sonastr3.IndexOf("{yjclass:") > -1)
                    {
                        // Because "." stops at a newline, the match runs from "{yjclass:" to the
                        // last "}" on that line. A "{yjchecked:...}" written on the same line is
                        // therefore taken in and removed from the row template together with it.
                        Yijihuodong1 = Regex.Match(Sonastr3, "{yjclass:(.*)+}").ToString();
                        YjClass = Sonastr3.Replace(Regex.Match(Sonastr3, "{yjclass:(.*)+}").ToString(), "").Replace("\n", "");
                        // Skipping the 9 characters of "{yjclass:" and stopping at the first "}"
                        // gives the class name. "{yjclass:nav}{yjchecked:on}" gives "nav", and
                        // after removing "{yjclass:nav}" the rest gives "on" by the same rule with
                        // the 11 characters of "{yjchecked:".
                        YjClass1 = Yijihuodong1.Substring("yjclass:".Length + 1, Yijihuodong1.IndexOf("}") - "yjclass:".Length - 1);
                        Yijihuodong1 = Yijihuodong1.Replace("{yjclass:" + YjClass1 + "}", "");
                        if (Yijihuodong1.IndexOf("{yjchecked:") > -1)
                            Yijihuodong2 = Yijihuodong1.Substring("yjchecked:".Length + 1, Yijihuodong1.IndexOf("}") - "yjchecked:".Length - 1);
                    }
                    else
                        YjClass = Sonastr3;
                    // This covers a yjchecked marker on its own line or one used without yjclass.
                    // Its name is taken from the whole marker, and the marker is removed from the
                    // row template so it is not output.
                    if (Sonastr3.IndexOf("{yjchecked:") > -1 && Yijihuodong2 == "")
                    {
                        Yijihuodong2 = Regex.Match(Sonastr3, "{yjchecked:(.*)+}").ToString().Replace("{yjchecked:", "").Replace("}", "");
                        YjClass = YjClass.Replace(Regex.Match(Sonastr3, "{yjchecked:(.*)+}").ToString(), "");
                    }
                    // An empty or whitespace-only name gives no attribute. Otherwise the name is
                    // wrapped, so "nav" becomes class="nav", ready to fill [menulist:class].
                    if (YjClass1.Trim().Length.ToString() == "0")
                        YjClass1 = "";
                    else
                        YjClass1 = "class=\"" + YjClass1 + "\"";

                    if (Yijihuodong2.Trim().Length.ToString() == "0")
                        Yijihuodong2 = "";
                    else
                        Yijihuodong2 = "class=\"" + Yijihuodong2 + "\"";


                }
                else
                {
                    YjClass1 = ""; Yijihuodong2 = "";
                }
                //二级栏目排版
                Ejc1 = MenuEnd.IndexOf(EjStr1);
                // Same parsing as the first level, using the ejclass and ejchecked markers inside
                // {menuej}.
                if (Ejc1 >= 0)
                {
                    Ejc2 = MenuEnd.IndexOf(EjStr2) + EjStr2.Length; Ejcolen = Ejc2 - Ejc1;
                    EjStr4 = MenuEnd.Substring(Ejc1, Ejcolen);
                    EjStr3 = MenuEnd.Substring(Ejc1, Ejcolen).Replace(EjStr1, "").Replace(EjStr2, "");
                    if (EjStr3.IndexOf("{ejclass:") > -1)
                    {
                        Erhuodong1 = Regex.Match(EjStr3, "{ejclass:(.*)+}").ToString();
                        EjClass = EjStr3.Replace(Regex.Match(EjStr3, "{ejclass:(.*)+}").ToString(), "").Replace("\n", "");
                        // The offsets follow the first-level rule: 9 characters for "{ejclass:"
                        // and 11 for "{ejchecked:".
                        EjClass1 = Erhuodong1.Substring("ejclass:".Length + 1, Erhuodong1.IndexOf("}") - "ejclass:".Length - 1);
                        Erhuodong1 = Erhuodong1.Replace("{ejclass:" + EjClass1 + "}", "");
                        if (Erhuodong1.IndexOf("{ejchecked:") > -1)
                            Ejchecked1 = Erhuodong1.Substring("ejchecked:".Length + 1, Erhuodong1.IndexOf("}") - "ejchecked:".Length - 1);
                    }
                    else
                        EjClass = EjStr3;
                    if (EjStr3.IndexOf("{ejchecked:") > -1 && Ejchecked1 == "")
                    {
                        Ejchecked1 = Regex.Match(EjStr3, "{ejchecked:(.*)+}").ToString().Replace("{ejchecked:", "").Replace("}", "");
                    }
                    if (EjClass1.Trim().Length.ToString() == "0")
                        EjClass1 = "";
                    else
                        EjClass1 = "class=\"" + EjClass1 + "\"";
                    if (Ejchecked1.Trim().Length.ToString() == "0")
                        Ejchecked1 = "";
                    else
                        Ejchecked1 = "class=\"" + Ejchecked1 + "\"";

                }
                else
                {
                    EjClass1 = ""; Ejchecked1 = "";
                }
                //三级栏目排版
                Sjc1 = MenuEnd.IndexOf(Sonastr5);
                // Same parsing as the first level, using the sjclass and sjchecked markers inside
                // {menusj}.
                if (Sjc1 >= 0)
                {
                    Sjc2 = MenuEnd.IndexOf(Sonastr6) + Sonastr6.Length; Sjcolen = Sjc2 - Sjc1;
                    SjStr4 = MenuEnd.Substring(Sjc1, Sjcolen);
                    SjStr3 = SjStr4.Replace(Sonastr5, "").Replace(Sonastr6, "");
                    if (SjStr3.IndexOf("{sjclass:") > -1)
                    {
                        Saojihuodong1 = Regex.Match(SjStr3, "{sjclass:(.*)+}").ToString();
                        SjClass = SjStr3.Replace(Regex.Match(SjStr3, "{sjclass:(.*)+}").ToString(), "").Replace("\n", "");
                        SjClass1 = Saojihuodong1.Substring("sjclass:".Length + 1, Saojihuodong1.IndexOf("}") - "sjclass:".Length - 1);
                        Saojihuodong1 = Saojihuodong1.Replace("{sjclass:" + SjClass1 + "}", "");
                        if (Saojihuodong1.IndexOf("{sjchecked:") > -1)
                            Sjchecked1 = Saojihuodong1.Substring("sjchecked:".Length + 1, Saojihuodong1.IndexOf("}") - "sjchecked:".Length - 1);
                    }
                    else
                        SjClass = SjStr3;
                    if (SjStr3.IndexOf("{sjchecked:") > -1 && Sjchecked1 == "")
                    {
                        Sjchecked1 = Regex.Match(SjStr3, "{sjchecked:(.*)+}").ToString().Replace("{sjchecked:", "").Replace("}", "");
                    }
                    if (SjClass1.Trim().Length.ToString() == "0")
                        SjClass1 = "";
                    else
                        SjClass1 = "class=\"" + SjClass1 + "\"";
                    if (Sjchecked1.Trim().Length.ToString() == "0")
                        Sjchecked1 = "";
                    else
                        Sjchecked1 = "class=\"" + Sjchecked1 + "\"";
                }
                else
                {
                    SjClass1 = ""; Sjchecked1 = "";
                }

                //步骤4。将获取的Id代入获取数据库资料
                /////////////////////////////////第一层判断
                if (Convert.ToInt32(LabelId) == 0)
                {
                    LabelStrc = "";
                    sjtj = "select Count(CallalorMc) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0  " + GqSjBxSql;
                    OyjbqCount = AldaRaData.CountCmd(sjtj);
                    // num caps the rendered count as well as the fetched rows. With 8 root rows
                    // and num=5, both the loop count and the top clause give 5.
                    if (TopCount > 0)
                        if (OyjbqCount > TopCount)
                            OyjbqCount = TopCount;
                    sjtj = "select " + LabelTop + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0  " + GqSjBxSql
                        + " order by CallalorPl asc";
                    using (DataTable YJtable = AldaRaData.GetDataTable(sjtj))
                    {
                        GarleVexloopCount = 0;
                        foreach (DataRow YJTableList in YJtable.Rows)
                        {
                            // Any exception while copying a row ends the copy loop. Rows already
                            // stored are kept.
                            try
                            {
                                AgmYj[GarleVexloopCount, 0] = YJTableList[0].ToString();
                                AgmYj[GarleVexloopCount, 1] = YJTableList[1].ToString();
                                AgmYj[GarleVexloopCount, 2] = YJTableList[2].ToString();
                                AgmYj[GarleVexloopCount, 3] = YJTableList[3].ToString();
                                AgmYj[GarleVexloopCount, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + YJTableList["CallalorLmtOne"].ToString();
                                AgmYj[GarleVexloopCount, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + YJTableList["CallalorLmtTwo"].ToString();
                                AgmYj[GarleVexloopCount, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + YJTableList["CallalorLmtBnt"].ToString();
                                AgmYj[GarleVexloopCount, 7] = YJTableList["CallalorFbt"].ToString();
                                AgmYj[GarleVexloopCount, 8] = YJTableList["CallalorLmms"].ToString();
                                // Column layout shared by the AgmYj, AgmEj and AgmSj arrays: 0 id,
                                // 1 name, 2 CallalorSeoMs, 3 URL, 4 to 6 the image fields with
                                // CallalorSsMl prefixed, 7 subtitle, 8 remark.
                                GarleVexloopCount++;
                            }
                            catch
                            {
                                break;
                            }
                        }
                        YJtable.Dispose();
                    }


                    //准备二级数据
                    if (OHaveClass == 0)
                    {
                        GarleVexloopCount = 0;
                        // Second-level rows are the CallalorWzlm rows whose CallalorLb is the current
                        // first-level id. They only expand under the matching first-level item in
                        // the loop below.
                        sjtj = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + GyjbH + "  " + GqSjBxSql;
                        OejbqCount = AldaRaData.CountCmd(sjtj);
                        if (TopCount > 0)
                            if (OejbqCount > TopCount)
                                OejbqCount = TopCount;
                        sjtj = "select " + LabelTop + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + GyjbH + "  " + GqSjBxSql
                            + " order by CallalorPl asc";
                        using (DataTable EJtable = AldaRaData.GetDataTable(sjtj))
                        {
                            foreach (DataRow Ejtablelist in EJtable.Rows)
                            {
                                AgmEj[GarleVexloopCount, 0] = Ejtablelist[0].ToString();
                                AgmEj[GarleVexloopCount, 1] = Ejtablelist[1].ToString();
                                AgmEj[GarleVexloopCount, 2] = Ejtablelist[2].ToString();
                                AgmEj[GarleVexloopCount, 3] = Ejtablelist[3].ToString();
                                AgmEj[GarleVexloopCount, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtOne"].ToString();
                                AgmEj[GarleVexloopCount, 5] =  Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtTwo"].ToString();
                                AgmEj[GarleVexloopCount, 6] =  Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtBnt"].ToString();
                                AgmEj[GarleVexloopCount, 7] = Ejtablelist["CallalorFbt"].ToString();
                                AgmEj[GarleVexloopCount, 8] = Ejtablelist["CallalorLmms"].ToString();
                               
                                GarleVexloopCount++;
                            }
                            EJtable.Dispose();
                        }
                        //准备三级数据
                        if (AldaRaFun.AldaRaGetNum(GejbH) > 0)//如果是三级的话
                        {
                            // Third-level rows load only when a second-level id is selected, since
                            // they are the CallalorWzLb rows under it. Otherwise OsjbqCount is set
                            // to 0 so no third-level row is rendered.
                            GarleVexloopCount = 0;
                            sjtj = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + GejbH + " and CallalorYn=1";
                            OsjbqCount = AldaRaData.CountCmd(sjtj);
                            if (TopCount > 0)
                                if (OsjbqCount > TopCount)
                                    OsjbqCount = TopCount;
                            sjtj = "select " + LabelTop + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + GejbH + " and CallalorYn=1" +
                                " order by CallalorPl asc";
                            using (DataTable SJtable = AldaRaData.GetDataTable(sjtj))
                            {
                                foreach (DataRow Sjtablelist in SJtable.Rows)
                                {
                                    AgmSj[GarleVexloopCount, 0] = Sjtablelist[0].ToString();
                                    AgmSj[GarleVexloopCount, 1] = Sjtablelist[1].ToString();
                                    AgmSj[GarleVexloopCount, 2] = Sjtablelist[2].ToString();
                                    AgmSj[GarleVexloopCount, 3] = Sjtablelist[3].ToString();
                                    AgmSj[GarleVexloopCount, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtOne"].ToString();
                                    AgmSj[GarleVexloopCount, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtTwo"].ToString();
                                    AgmSj[GarleVexloopCount, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtBnt"].ToString();
                                    AgmSj[GarleVexloopCount, 7] = Sjtablelist["CallalorFbt"].ToString();
                                    AgmSj[GarleVexloopCount, 8] = Sjtablelist["CallalorLmms"].ToString();
                                    GarleVexloopCount++;
                                }
                                SJtable.Dispose();
                            }
                        }
                        else
                            OsjbqCount = 0;



                        GarleVexloopCount = 0;
                    }
                    //累数据准备完毕/////////////////////
                    YjRows = 1;

                    // Builds the menu in one string in row order. Each first-level row is followed
                    // directly by its nested rows when it is the selected one.
                    for (int i = 0; i < OyjbqCount; i++)
                    {
                        // The default link uses "?DYj=" with the row id and goes through
                        // SetUrlValue. A stored URL in column 3 replaces it.
                        TNav = DefaultExt + "?DYj=" + AgmYj[i, 0];
                        if (string.IsNullOrEmpty(AgmYj[i, 3]))
                            TNav = AldaRaGetSub.SetUrlValue(TNav, Gh, "");
                        else
                            TNav = AgmYj[i, 3];


                        // Only the first-level row whose id equals the selected one gets the
                        // checked class and opens its second level below it. Every other row
                        // renders with the plain class attribute.
                        if (AgmYj[i, 0].ToString() == GyjbH)//查看一级是否匹配一下匹配相关模块排版
                        {
                            YjMenuStr += (YjClass.Replace("[menulist:href]", TNav).Replace("[menulist:lmtone]", AgmYj[i, 4]).
                                Replace("[menulist:lmttwo]", AgmYj[i, 5]).Replace("[menulist:lmtbnt]", AgmYj[i, 6]).
                                Replace("[menulist:demo]", AgmYj[i, 2]).Replace("[menulist:yjcountjsq]", (YjRows - 1).ToString()).
                                Replace("[menulist:1yjcountjsq]", YjRows.ToString()).Replace("[menulist:title]", AgmYj[i, 1]) + "\n").
                                Replace("[menulist:yjbh]", AgmYj[i, 0]);
                            // The placeholder is replaced right after each append. Earlier rows
                            // were filled when they were added, so only this row's
                            // [menulist:class] remains and the selected class lands on this row
                            // alone.
                            if (YjMenuStr.IndexOf("[menulist:class]") >= 0)
                            {
                                YjMenuStr = YjMenuStr.Replace("[menulist:class]", Yijihuodong2);
                            }
                         

                            if (OHaveClass == 0)
                            {
                                // Second-level rows are appended to the same string just after the
                                // selected first-level row, which nests them in document order.
                                if (OejbqCount > 0)//如果二级循环数量大于0开始循环
                                {
                                    EjRows = 1;
                                    for (int e = 0; e < OejbqCount; e++)
                                    {
                                        TNav = DefaultExt + "?DEj=" + AgmEj[e, 0];
                                        if (string.IsNullOrEmpty(AgmEj[e, 3]))
                                            TNav = AldaRaGetSub.SetUrlValue(TNav, Gh, "");
                                        else
                                            TNav = AgmEj[e, 3];

                                        // The selected second-level row gets the checked class and
                                        // is followed by all third-level rows of the selected
                                        // second level.
                                        if (AgmEj[e, 0] == GejbH)//如果是当前的二级
                                        {
                                            YjMenuStr += EjClass.Replace("[menulist:href]", AldaRaGetSub.SetUrlValue(TNav, Gh, "")).
                                                       Replace("[menulist:lmtone]", AgmEj[e, 4]).
                                                        Replace("[menulist:lmttwo]", AgmEj[e, 5]).Replace("[menulist:lmtbnt]", AgmEj[e, 6]).
                                                       Replace("[menulist:title]", AgmEj[e, 1]).Replace("[menulist:ejbh]", AgmEj[e, 0]).
                                                       Replace("[menulist:demo]", AgmEj[e, 2]).Replace("[menulist:ejcountjsq]", (EjRows - 1).ToString()).
                                                       Replace("[menulist:1ejcountjsq]", EjRows.ToString()) + "\n";
                                            if (YjMenuStr.IndexOf("[menulist:class]") >= 0)
                                            {
                                                YjMenuStr = YjMenuStr.Replace("[menulist:class]", Ejchecked1);
                                            }
                                            if (OsjbqCount > 0)
                                            {
                                                SjRows = 1;
                                                for (int s = 0; s < OsjbqCount; s++)
                                                {
                                                    TNav = DefaultExt + "?DSj=" + AgmSj[s, 0];
                                                    if (string.IsNullOrEmpty(AgmSj[s, 3]))
                                                        TNav = AldaRaGetSub.SetUrlValue(TNav, Gh, "");
                                                    else
                                                        TNav = AgmSj[s, 3];

                                                    // The selected third-level row takes the checked
                                                    // class; the others take the plain one. Both still
                                                    // advance the counter.
                                                    if (AgmSj[s, 0] == GsjbH)
                                                    {
                                                        YjMenuStr += SjClass.Replace("[menulist:href]", TNav).
                                                            Replace("[menulist:lmtone]", AgmSj[s, 4]).
                                                        Replace("[menulist:lmttwo]", AgmSj[s, 5]).Replace("[menulist:lmtbnt]", AgmSj[s, 6]).
                                                            Replace("[menulist:title]", AgmSj[s, 1]).Replace("[menulist:sjbh]", AgmSj[s, 0]).
                                                            Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).Replace("[menulist:1sjcountjsq]", SjRows.ToString()) + "\n";
                                                        if (YjMenuStr.IndexOf("[menulist:class]") >= 0)
                                                        {
                                                            YjMenuStr = YjMenuStr.Replace("[menulist:class]", Sjchecked1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        YjMenuStr += SjClass.Replace("[menulist:href]", TNav).
                                                            Replace("[menulist:lmtone]", AgmSj[s, 4]).
                                                        Replace("[menulist:lmttwo]", AgmSj[s, 5]).Replace("[menulist:lmtbnt]", AgmSj[s, 6]).
                                                            Replace("[menulist:title]", AgmSj[s, 1]).Replace("[menulist:sjbh]", AgmSj[s, 0]).
                                                            Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).Replace("[menulist:1sjcountjsq]", SjRows.ToString()) + "\n";
                                                        if (YjMenuStr.IndexOf("[menulist:class]") >= 0)
                                                        {
                                                            YjMenuStr = YjMenuStr.Replace("[menulist:class]", SjClass1);
                                                        }
                                                    }
                                                    SjRows++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            YjMenuStr += EjClass.Replace("[menulist:href]", TNav).
                                                  Replace("[menulist:lmtone]", AgmEj[e, 4]).
                                                Replace("[menulist:lmttwo]", AgmEj[e, 5]).Replace("[menulist:lmtbnt]", AgmEj[e, 6]).
                                                  Replace("[menulist:title]", AgmEj[e, 1]).Replace("[menulist:ejbh]", AgmEj[e, 0]).
                                                  Replace("[menulist:demo]", AgmEj[e, 2]).Replace("[menulist:ejcountjsq]", (EjRows - 1).ToString()).
                                                  Replace("[menulist:1ejcountjsq]", EjRows.ToString()) + "\n";
                                            if (YjMenuStr.IndexOf("[menulist:class]") >= 0)
                                            {
                                                YjMenuStr = YjMenuStr.Replace("[menulist:class]", EjClass1);
                                            }
                                        }
                                        // After each second-level row, counter placeholders still
                                        // left in YjMenuStr take this row's numbers, such as ones
                                        // inside the third-level rows just added. Rows under the
                                        // second second-level row see 1 and 2.
                                        YjMenuStr = YjMenuStr.Replace("[menulist:ejcountjsq]", (EjRows - 1).ToString()).
                                                  Replace("[menulist:1ejcountjsq]", EjRows.ToString());
                                        EjRows++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Non-selected first-level rows render without their children. Here
                            // TNav is passed through SetUrlValue again, including when it came
                            // from the URL column.
                            YjMenuStr += YjClass.Replace("[menulist:href]", AldaRaGetSub.SetUrlValue(TNav, Gh, "")).
                                       Replace("[menulist:lmtone]", AgmYj[i, 4]).
                                       Replace("[menulist:lmttwo]", AgmYj[i, 5]).Replace("[menulist:lmtbnt]", AgmYj[i, 6]).
                                       Replace("[menulist:title]", AgmYj[i, 1]).Replace("[menulist:yjbh]", AgmYj[i, 0]).
                                       Replace("[menulist:demo]", AgmYj[i, 2]).Replace("[menulist:yjcountjsq]", (YjRows - 1).ToString()).
                                       Replace("[menulist:1yjcountjsq]", YjRows.ToString()) + "\n";
                            if (YjMenuStr.IndexOf("[menulist:class]") >= 0)
                            {
                                YjMenuStr = YjMenuStr.Replace("[menulist:class]", YjClass1);
                            }
                        }
                        YjRows++;
                    }

                    // Contains("") is always true, so the IsNullOrEmpty test is what rules out a
                    // missing template. The {menuyj} block takes the whole menu first, and the
                    // {menuej} and {menusj} blocks are removed because their rows are already
                    // nested in it.
                    if (LabelPlus.Contains(Sonastr4) && !string.IsNullOrEmpty(Sonastr4))
                    {
                        LabelPlus = LabelPlus.Replace(Sonastr4, YjMenuStr);
                        if (!string.IsNullOrEmpty(EjStr4))
                        {
                            LabelPlus = LabelPlus.Replace(EjStr4, "");
                        }
                        if (!string.IsNullOrEmpty(SjStr4))
                        {
                            LabelPlus = LabelPlus.Replace(SjStr4, "");
                        }
                    }
                    else if (LabelPlus.Contains(EjStr4) && !string.IsNullOrEmpty(EjStr4))
                    {
                        LabelPlus = LabelPlus.Replace(EjStr4, YjMenuStr);
                        if (!string.IsNullOrEmpty(SjStr4))
                        {
                            LabelPlus = LabelPlus.Replace(SjStr4, "");
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(SjStr4))
                        {
                            LabelPlus = LabelPlus.Replace(SjStr4, YjMenuStr);
                        }
                    }

                    // Non-overlapping replacement turns each pair of spaces into one, so three
                    // spaces become two.
                    LabelPlus = LabelPlus.Replace("  ", " ");
                    LabelStrc = LabelPlus;
                    YjMenuStr = "";
                }
                else///第一层判断完毕，开始第二层判断
                {
                    // allmenu lists every child of LabelId, each followed by all of its own
                    // third-level rows rather than only those of the selected branch.
                    if (allmenu == "ok")
                    {
                        GarleVexloopCount = 0;

                        sjtj = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + LabelId + "  " + GqSjBxSql;
                        OejbqCount = AldaRaData.CountCmd(sjtj);
                        if (TopCount > 0)
                            if (OejbqCount > TopCount)
                                OejbqCount = TopCount;
                        sjtj = "select " + LabelTop + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + LabelId + "  " + GqSjBxSql
                            + " order by CallalorPl asc";
                        using (DataTable Ejtable = AldaRaData.GetDataTable(sjtj))
                        {
                            EjRows = 1;
                            foreach (DataRow Ejtablelist in Ejtable.Rows)
                            {
                                AgmEj[GarleVexloopCount, 0] = Ejtablelist[0].ToString();
                                AgmEj[GarleVexloopCount, 1] = Ejtablelist[1].ToString();
                                AgmEj[GarleVexloopCount, 2] = Ejtablelist[2].ToString();
                                AgmEj[GarleVexloopCount, 3] = Ejtablelist[3].ToString();
                                AgmEj[GarleVexloopCount, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtOne"].ToString();
                                AgmEj[GarleVexloopCount, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtTwo"].ToString();
                                AgmEj[GarleVexloopCount, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtBnt"].ToString();
                                AgmEj[GarleVexloopCount, 7] = Ejtablelist["CallalorFbt"].ToString();
                                AgmEj[GarleVexloopCount, 8] = Ejtablelist["CallalorLmms"].ToString();

                               
                                // The default link uses "?Dej=" with the row id; a stored URL
                                // replaces it.
                                TNav = DefaultExt + "?Dej=" + AgmEj[GarleVexloopCount, 0];

                                if (string.IsNullOrEmpty(AgmEj[GarleVexloopCount, 3]))
                                    TNav = AldaRaGetSub.SetUrlValue(TNav, Gh, "");
                                else
                                    TNav = AgmEj[GarleVexloopCount, 3];
                                // YjMenuStr holds only this one row, so replacing [menulist:class]
                                // touches this row alone.
                                YjMenuStr = "";
                                if (AgmEj[GarleVexloopCount, 0] == GejbH)
                                {
                                    YjMenuStr = YjMenuStr + EjClass.Replace("[menulist:href]", TNav).
                                                    Replace("[menulist:title]", AgmEj[GarleVexloopCount, 1]).
                                                    Replace("[menulist:ejbh]", AgmEj[GarleVexloopCount, 0]).
                                                    Replace("[menulist:demo]", AgmEj[GarleVexloopCount, 2]).Replace("[menulist:ejcountjsq]", (EjRows - 1).ToString()).
                                                      Replace("[menulist:1ejcountjsq]", EjRows.ToString()) + "\n";
                                    if (YjMenuStr.IndexOf("[menulist:class]") >= 0)
                                    {
                                        YjMenuStr = YjMenuStr.Replace("[menulist:class]", Ejchecked1);
                                    }
                                }
                                else
                                {
                                    YjMenuStr = YjMenuStr + EjClass.Replace("[menulist:href]", TNav).
                                                    Replace("[menulist:title]", AgmEj[GarleVexloopCount, 1]).
                                                    Replace("[menulist:ejbh]", AgmEj[GarleVexloopCount, 0]).
                                                    Replace("[menulist:demo]", AgmEj[GarleVexloopCount, 2]).Replace("[menulist:ejcountjsq]", (EjRows - 1).ToString()).
                                                      Replace("[menulist:1ejcountjsq]", EjRows.ToString()) + "\n";
                                    if (YjMenuStr.IndexOf("[menulist:class]") >= 0)
                                    {
                                        YjMenuStr = YjMenuStr.Replace("[menulist:class]", EjClass1);
                                    }
                                }
                                EjMenuStr = "";
                                // du3biao3 restarts at 0 for each second-level row, so AgmSj is
                                // overwritten for every parent.
                                int du3biao3 = 0;
                                // Two queries run per second-level row, one count and one select,
                                // each keyed on that row's id and capped by num.
                                sjtj = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + AgmEj[GarleVexloopCount, 0] + " and CallalorYn=1";

                                OsjbqCount = AldaRaData.CountCmd(sjtj);
                                if (TopCount > 0)
                                    if (OsjbqCount > TopCount)
                                        OsjbqCount = TopCount;
                                sjtj = "select " + LabelTop + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + AgmEj[GarleVexloopCount, 0] + " and CallalorYn=1" +
                                    " order by CallalorPl asc";
                                using (DataTable SJtable = AldaRaData.GetDataTable(sjtj))
                                {
                                    SjRows = 1;
                                    foreach (DataRow Sjtablelist in SJtable.Rows)
                                    {
                                        AgmSj[du3biao3, 0] = Sjtablelist[0].ToString();
                                        AgmSj[du3biao3, 1] = Sjtablelist[1].ToString();
                                        AgmSj[du3biao3, 2] = Sjtablelist[2].ToString();
                                        AgmSj[du3biao3, 3] = Sjtablelist[3].ToString();
                                        AgmSj[du3biao3, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtOne"].ToString();
                                        AgmSj[du3biao3, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtTwo"].ToString();
                                        AgmSj[du3biao3, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtBnt"].ToString();
                                        AgmSj[du3biao3, 7] = Ejtablelist["CallalorFbt"].ToString();
                                        AgmSj[du3biao3, 8] = Ejtablelist["CallalorLmms"].ToString();
                                        TNav = DefaultExt + "?Dsj=" + AgmSj[du3biao3, 0];
                                        if (string.IsNullOrEmpty(AgmSj[du3biao3, 3]))
                                            TNav = AldaRaGetSub.SetUrlValue(TNav, Gh, "");
                                        else
                                            TNav = AgmSj[du3biao3, 3];

                                        if (AgmSj[du3biao3, 0] == GsjbH)
                                        {
                                            EjMenuStr = EjMenuStr + SjClass.Replace("[menulist:href]", TNav).
                                                Replace("[menulist:title]", AgmSj[du3biao3, 1]).Replace("[menulist:sjbh]", AgmSj[du3biao3, 0]).
                                                Replace("[menulist:demo]", AgmSj[du3biao3, 2]).Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).Replace("[menulist:1sjcountjsq]", SjRows.ToString()) + "\n";
                                            if (EjMenuStr.IndexOf("[menulist:class]") > 0)
                                            {
                                                EjMenuStr = EjMenuStr.Replace("[menulist:class]", Sjchecked1);
                                            }
                                        }
                                        else
                                        {
                                            EjMenuStr = EjMenuStr + SjClass.Replace("[menulist:href]", TNav).
                                             Replace("[menulist:title]", AgmSj[du3biao3, 1]).Replace("[menulist:sjbh]", AgmSj[du3biao3, 0]).
                                             Replace("[menulist:demo]", AgmSj[du3biao3, 2]).Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).Replace("[menulist:1sjcountjsq]", SjRows.ToString()) + "\n";
                                            if (EjMenuStr.IndexOf("[menulist:class]") > 0)
                                            {
                                                EjMenuStr = EjMenuStr.Replace("[menulist:class]", SjClass1);
                                            }
                                        }
                                        du3biao3 = du3biao3 + 1;
                                        SjRows++;
                                    }
                                    SJtable.Dispose();
                                }
                                // LabelStrc is built directly from the rendered rows, so the text
                                // of LabelPlus around the row templates is not kept in this
                                // layout.
                                LabelStrc = LabelStrc + YjMenuStr + EjMenuStr;
                                YjMenuStr = "";
                                EjMenuStr = "";

                                GarleVexloopCount += 1;
                                EjRows++;
                            }
                            Ejtable.Dispose();
                        }


                    }
                    else
                    {
                        // A non-zero count means LabelId is a first-level section that has
                        // second-level children. Otherwise LabelId is treated as a CallalorWzLb
                        // parent in the else branch.
                        sjtj = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + LabelId + "  " + GqSjBxSql;
                        // This branch lists the second-level children of LabelId. Third-level rows
                        // are expanded only under the selected second-level row.
                        if (AldaRaData.CountCmd(sjtj) > 0)
                        {
                            GarleVexloopCount = 0;
                            sjtj = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + LabelId + "  " + GqSjBxSql;
                            OejbqCount = AldaRaData.CountCmd(sjtj);
                            if (TopCount > 0)
                                if (OejbqCount > TopCount)
                                    OejbqCount = TopCount;
                            sjtj = "select " + LabelTop + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=" + LabelId + "  " + GqSjBxSql
                                + " order by CallalorPl asc";
                            using (DataTable EJtable = AldaRaData.GetDataTable(sjtj))
                            {
                                foreach (DataRow Ejtablelist in EJtable.Rows)
                                {
                                    AgmEj[GarleVexloopCount, 0] = Ejtablelist[0].ToString();
                                    AgmEj[GarleVexloopCount, 1] = Ejtablelist[1].ToString();
                                    AgmEj[GarleVexloopCount, 2] = Ejtablelist[2].ToString();
                                    AgmEj[GarleVexloopCount, 3] = Ejtablelist[3].ToString();
                                    AgmEj[GarleVexloopCount, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtOne"].ToString();
                                    AgmEj[GarleVexloopCount, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtTwo"].ToString();
                                    AgmEj[GarleVexloopCount, 6] = Gh.GhCallalorBeltedor.CallalorSsMl + Ejtablelist["CallalorLmtBnt"].ToString();
                                    AgmEj[GarleVexloopCount, 7] = Ejtablelist["CallalorFbt"].ToString();
                                    AgmEj[GarleVexloopCount, 8] = Ejtablelist["CallalorLmms"].ToString();
                                    GarleVexloopCount++;
                                }
                                EJtable.Dispose();
                            }


                            // Third-level rows load only when a second-level id is selected and
                            // the block has a {menusj} template to render them with.
                            if (AldaRaFun.AldaRaGetNum(GejbH) > 0 && !string.IsNullOrEmpty(SjStr4))//如果是三级的话
                            {
                                GarleVexloopCount = 0;
                                sjtj = "select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + GejbH + " and CallalorYn=1";
                                OsjbqCount = AldaRaData.CountCmd(sjtj);
                                if (TopCount > 0)
                                    if (OsjbqCount > TopCount)
                                        OsjbqCount = TopCount;
                                sjtj = "select " + LabelTop + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + GejbH + " and CallalorYn=1" +
                               " order by CallalorPl asc";
                                using (DataTable SJtable = AldaRaData.GetDataTable(sjtj))
                                {
                                    foreach (DataRow Sjtablelist in SJtable.Rows)
                                    {
                                        try
                                        {
                                            AgmSj[GarleVexloopCount, 0] = Sjtablelist[0].ToString();
                                            AgmSj[GarleVexloopCount, 1] = Sjtablelist[1].ToString();
                                            AgmSj[GarleVexloopCount, 2] = Sjtablelist[2].ToString();
                                            AgmSj[GarleVexloopCount, 3] = Sjtablelist[3].ToString();
                                            AgmSj[GarleVexloopCount, 4] = Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtOne"].ToString();
                                            AgmSj[GarleVexloopCount, 5] = Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtTwo"].ToString();
                                            AgmSj[GarleVexloopCount, 6] =Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtBnt"].ToString();
                                            AgmSj[GarleVexloopCount, 7] = Sjtablelist["CallalorFbt"].ToString();
                                            AgmSj[GarleVexloopCount, 8] = Sjtablelist["CallalorLmms"].ToString();
                                            GarleVexloopCount++;
                                        }
                                        catch
                                        {
                                            break;
                                        }
                                    }
                                    SJtable.Dispose();
                                }
                            }
                            else
                                OsjbqCount = 0;
                            GarleVexloopCount = 0;
                            EjRows = 1;
                            for (int i = 0; i < OejbqCount; i++)
                            {
                                TNav = DefaultExt + "?Dej=" + AgmEj[i, 0];
                                if (string.IsNullOrEmpty(AgmEj[i, 3]))
                                    TNav = AldaRaGetSub.SetUrlValue(TNav, Gh, "");
                                else
                                    TNav = AgmEj[i, 3];


                                if (AgmEj[i, 0] == GejbH)
                                {
                                    // This layout also fills subtitle and subremark.
                                    // [menulist:class] is replaced inside the chain, so the
                                    // checked class is applied before the row is appended.
                                    EjMenuStr = EjMenuStr + EjClass.Replace("[menulist:href]", TNav).
                                                Replace("[menulist:subtitle]", AgmEj[i, 7]).Replace("[menulist:subremark]", AgmEj[i, 8]).
                                                Replace("[menulist:lmtone]", AgmEj[i, 4]).
                                                Replace("[menulist:lmttwo]", AgmEj[i, 5]).Replace("[menulist:lmtbnt]", AgmEj[i, 6]).
                                                Replace("[menulist:title]", AgmEj[i, 1]).Replace("[menulist:class]", Ejchecked1).
                                                Replace("[menulist:ejbh]", AgmEj[i, 0]).Replace("[menulist:demo]", AgmEj[i, 2]).
                                                Replace("[menulist:ejcountjsq]", (EjRows - 1).ToString()).Replace("[menulist:1ejcountjsq]", EjRows.ToString()) + "\n";
                                    // The third-level rows of the selected branch follow directly
                                    // after their parent row in EjMenuStr.
                                    if (OsjbqCount > 0 && !string.IsNullOrEmpty(SjStr4))
                                    {
                                        SjRows = 1;
                                        for (int s = 0; s < OsjbqCount; s++)
                                        {
                                            TNav = DefaultExt + "?Dsj=" + AgmSj[s, 0];
                                            try
                                            {
                                                if (string.IsNullOrEmpty(AgmSj[s, 3]))
                                                    TNav = AldaRaGetSub.SetUrlValue(TNav, Gh, "");
                                                else
                                                    TNav = AgmSj[s, 3];
                                                if (AgmSj[s, 0] == GsjbH)
                                                {
                                                    EjMenuStr = EjMenuStr + SjClass.Replace("[menulist:href]", TNav).
                                                    Replace("[menulist:subtitle]", AgmSj[s, 7]).Replace("[menulist:subremark]", AgmSj[s, 8]).
                                                    Replace("[menulist:lmtone]", AgmSj[s, 4]).
                                                    Replace("[menulist:lmttwo]", AgmSj[s, 5]).Replace("[menulist:lmtbnt]", AgmSj[s, 6]).
                                                    Replace("[menulist:title]", AgmSj[s, 1]).Replace("[menulist:sjbh]", AgmSj[s, 0]).
                                                    Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).Replace("[menulist:1sjcountjsq]", SjRows.ToString()) + "\n";
                                                    if (EjMenuStr.IndexOf("[menulist:class]") > 0)
                                                    {
                                                        EjMenuStr = EjMenuStr.Replace("[menulist:class]", Sjchecked1);
                                                    }
                                                }
                                                else
                                                {
                                                    EjMenuStr = EjMenuStr + SjClass.Replace("[menulist:href]", TNav).
                                                    Replace("[menulist:subtitle]", AgmSj[s, 7]).Replace("[menulist:subremark]", AgmSj[s, 8]).
                                                    Replace("[menulist:lmtone]", AgmSj[s, 4]).
                                                    Replace("[menulist:lmttwo]", AgmSj[s, 5]).Replace("[menulist:lmtbnt]", AgmSj[s, 6]).
                                                        Replace("[menulist:title]", AgmSj[s, 1]).Replace("[menulist:sjbh]", AgmSj[s, 0]).
                                                    Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).Replace("[menulist:1sjcountjsq]", SjRows.ToString()) + "\n";
                                                    if (EjMenuStr.IndexOf("[menulist:class]") > 0)
                                                    {
                                                        EjMenuStr = EjMenuStr.Replace("[menulist:class]", SjClass1);
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                break;
                                            }
                                            SjRows++;
                                        }
                                    }
                                }
                                else
                                {
                                    EjMenuStr = EjMenuStr + EjClass.Replace("[menulist:href]", TNav).
                                   Replace("[menulist:subtitle]", AgmEj[i, 7]).Replace("[menulist:subremark]", AgmEj[i, 8]).
                                   Replace("[menulist:lmtone]", AgmEj[i, 4]).
                                   Replace("[menulist:lmttwo]", AgmEj[i, 5]).Replace("[menulist:lmtbnt]", AgmEj[i, 6]).
                                   Replace("[menulist:title]", AgmEj[i, 1]).Replace("[menulist:ejbh]", AgmEj[i, 0]).
                                   Replace("[menulist:demo]", AgmEj[i, 2]).Replace("[menulist:ejcountjsq]", (EjRows - 1).ToString()).Replace("[menulist:1ejcountjsq]", EjRows.ToString()) + "\n";
                                    if (EjMenuStr.IndexOf("[menulist:class]") > 0)
                                    {
                                        EjMenuStr = EjMenuStr.Replace("[menulist:class]", EjClass1);
                                    }
                                }
                                EjRows = EjRows + 1;
                            }
                            // Same placement order as the first-level layout. The {menuyj} block
                            // is tried first, then {menuej}, then {menusj}, and the blocks not
                            // used are removed.
                            if (LabelPlus.Contains(Sonastr4) && !string.IsNullOrEmpty(Sonastr4))
                            {
                                LabelPlus = LabelPlus.Replace(Sonastr4, EjMenuStr);
                                if (!string.IsNullOrEmpty(EjStr4))
                                {
                                    LabelPlus = LabelPlus.Replace(EjStr4, "");
                                }
                                if (!string.IsNullOrEmpty(SjStr4))
                                {
                                    LabelPlus = LabelPlus.Replace(SjStr4, "");
                                }
                            }
                            else if (LabelPlus.Contains(EjStr4) && !string.IsNullOrEmpty(EjStr4))
                            {
                                LabelPlus = LabelPlus.Replace(EjStr4, EjMenuStr);
                                if (!string.IsNullOrEmpty(SjStr4))
                                {
                                    LabelPlus = LabelPlus.Replace(SjStr4, "");
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(SjStr4))
                                {
                                    LabelPlus = LabelPlus.Replace(SjStr4, EjMenuStr);
                                }
                            }


                            // Runs of three spaces collapse first, then pairs. Three spaces end as
                            // one, while five spaces end as two.
                            LabelPlus = LabelPlus.Replace("   ", " ");
                            LabelPlus = LabelPlus.Replace("  ", " ");
                            LabelStrc = LabelPlus;
                            EjMenuStr = "";
                        }
                        else
                        {
                            // LabelId has no second-level children, so it is treated as the parent
                            // of CallalorWzLb rows. This needs a {menusj} template; without one
                            // the block is removed.
                            if (!string.IsNullOrEmpty(SjStr4))
                            {
                                SjMenuStr = "";
                                string TypeId = AldaRaData.GetFieldValue("Select CallalorLb From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + LabelId, "CallalorLb");

                                // This select has no order by clause, so rows come in whatever
                                // order the database returns them.
                                sjtj = "select " + LabelTop + " CallalorId,CallalorMc,CallalorSeoMs,CallalorUrl,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorDLb=" + LabelId + " and CallalorYn=1";
                                using (DataTable SJtable = AldaRaData.GetDataTable(sjtj))
                                {
                                    SjRows = 1;
                                    foreach (DataRow Sjtablelist in SJtable.Rows)
                                    {
                                        TNav = DefaultExt + "?Dsj=" + Sjtablelist[0].ToString();
                                        Nvclass1 = Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtOne"].ToString();
                                        Nvclass2 = Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtTwo"].ToString();
                                        Nvclass3 = Gh.GhCallalorBeltedor.CallalorSsMl + Sjtablelist["CallalorLmtBnt"].ToString();
                                        Nvclass4 = Sjtablelist["CallalorFbt"].ToString();
                                        Nvclass5 = Sjtablelist["CallalorLmms"].ToString();

                                        if (string.IsNullOrEmpty(Sjtablelist[3].ToString()))
                                            TNav = AldaRaGetSub.SetUrlValue(TNav, Gh, "");
                                        else
                                            TNav = Sjtablelist[3].ToString();

                                        // The row matching the selected third-level id takes
                                        // Sjchecked1; all other rows take SjClass1.
                                        if (Sjtablelist[0].ToString() == GsjbH)
                                        {
                                            SjMenuStr = SjMenuStr + SjClass.Replace("[menulist:href]", TNav).
                                                      Replace("[menulist:subtitle]", Nvclass4).Replace("[menulist:subremark]", Nvclass5).
                                                      Replace("[menulist:lmtone]", Nvclass1).
                                                        Replace("[menulist:lmttwo]", Nvclass2).Replace("[menulist:lmtbnt]", Nvclass3).
                                                      Replace("[menulist:title]", Sjtablelist[1].ToString()).Replace("[menulist:class]", Sjchecked1).
                                                      Replace("[menulist:sjbh]", Sjtablelist[0].ToString()).Replace("[menulist:demo]", Sjtablelist[2].ToString()).
                                                      Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).Replace("[menulist:1sjcountjsq]", SjRows.ToString()) + "\n";
                                        }
                                        else
                                        {
                                            SjMenuStr = SjMenuStr + SjClass.Replace("[menulist:href]", TNav).
                                                     Replace("[menulist:subtitle]", Nvclass4).Replace("[menulist:subremark]", Nvclass5).
                                                     Replace("[menulist:lmtone]", Nvclass1).
                                                        Replace("[menulist:lmttwo]", Nvclass2).Replace("[menulist:lmtbnt]", Nvclass3).
                                                      Replace("[menulist:title]", Sjtablelist[1].ToString()).Replace("[menulist:class]", SjClass1).
                                                      Replace("[menulist:sjbh]", Sjtablelist[0].ToString()).
                                                      Replace("[menulist:demo]", Sjtablelist[2].ToString()).Replace("[menulist:sjcountjsq]", (SjRows - 1).ToString()).
                                                      Replace("[menulist:1sjcountjsq]", SjRows.ToString()) + "\n";

                                        }
                                        SjRows++;
                                    }
                                    SJtable.Dispose();
                                }



                                LabelId = "";
                                sjtj = "";

                                // If no third-level rows were found, the whole block is replaced
                                // by nothing rather than by its bare layout.
                                if (!string.IsNullOrEmpty(SjMenuStr))
                                {
                                    LabelPlus = LabelPlus.Replace(SjStr4, SjMenuStr);
                                    LabelStrc = LabelPlus;
                                }
                                else
                                {
                                    LabelStrc = "";
                                }
                                SjMenuStr = "";


                            }
                            else
                            {
                                LabelStrc = "";
                            }
                        }
                    }

                }




                // Every occurrence of the block text is replaced at once, so duplicate blocks
                // share this output.
                CallalorLr = CallalorLr.Replace(MenuEnd, LabelStrc);

                LabelStrc = "";
                // The search restarts on the changed template. The cut that follows trims the next
                // match to a single block before the loop test against LoopLabel.
                m = Regex.Match(CallalorLr, AllBeltedorMl);
                MenuEnd = m.ToString();
                if (MenuEnd.Length > (MenuEnd.IndexOf(LabelDx) + LabelDx.Length))
                    MenuEnd = MenuEnd.Substring(0, MenuEnd.IndexOf(LabelDx) + LabelDx.Length);
            }

            // The template comes back with every menu-list block that both passes found replaced
            // by its generated markup.
            return CallalorLr;


        }



        #endregion

    }
}
