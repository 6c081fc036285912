// Moved from 002_TalraRa/src/BeltedorPublic/BeltedorToLabel.2.cs (the copy that stays out of the build).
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
using System.Net;
using BeltedorModel = TalraRa.BeltedorModel;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// 描述 广告列表
        /// </summary>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public  string GarleVexAdvert(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Replaces each {garlevex:slidelist ...}…{/garlevex:slidelist} block in CallalorLr
            // with its inner item template rendered once per matching ad row, and returns the
            // rewritten text. A block whose count query finds no rows is replaced by an empty
            // string.
            string donforyj = Hegr.Dyj.ToString(), donforej = Hegr.Dej.ToString(), donforsj = Hegr.Dsj.ToString(), donforid = Hegr.Did.ToString();
            string donformo = Hegr.Dym.ToString(), donforzj = Hegr.Dzj.ToString(), donforreq = Hegr.Dlr.ToString(), donforzhl = Hegr.Dzl.ToString();
            string donforzt = Hegr.Dzt.ToString(), donforsearch = Hegr.CallalorGjc.ToString(), space = Hegr.Space;
            string itemSql, itemHe, CallalorNr, CallalorNrok = "", CallalorZz, isdon;
            string CallalorLb = ""; string CallalorLx;
            string TopNum = string.Empty;
            CallalorNrok = "{/garlevex:slidelist}";//初始化变量
            // tf alternates between "0" and "1" per rendered row, starting at "0", and fills
            // [slidelist:truefalse]; it is not reset between blocks.
            string tf = "0";//true 0 false 1
            int J = 0;
            Match Mtc, Mtc1;
            string uploadNr, uploadtb;
            string LabelList = "";
            string donforbq = string.Empty;
            // [\D|\d]+ matches any characters and is greedy, so the match runs from the first
            // opening tag to the last closing tag; the cut below keeps text only up to the first
            // closing tag. Example: "{garlevex:slidelist
            // =1}A{/garlevex:slidelist}x{garlevex:slidelist =2}B{/garlevex:slidelist}" first
            // matches in full and is cut to "{garlevex:slidelist =1}A{/garlevex:slidelist}".
            CallalorZz = "{garlevex:slidelist.*}[\\D|\\d]+" + CallalorNrok;
            Mtc = Regex.Match(CallalorLr, CallalorZz);
            CallalorNr = Mtc.ToString();
            if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
            {
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
            }
            // The loop ends when no block is left or when the cut block text was already handled
            // (it is recorded in CallalorLb), so a block whose output still contains the same
            // block text cannot repeat forever.
            while (Mtc.Success && CallalorLb.IndexOf(CallalorNr) == -1)
            {
                string Labelstr = string.Empty;
                string Labelpl = string.Empty;
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                CallalorLb += CallalorNr;
                // isdon is the first "=word}" in the block; for "{garlevex:slidelist =5}" it is
                // "=5}", which gives ad list id 5 when there is no code= attribute.
                Mtc1 = Regex.Match(CallalorNr, @"=(\w+)}");
                isdon = Mtc1.ToString();
                Labelstr = Regex.Match(CallalorNr, @"banner=(\w+)").ToString().Replace("banner=", "");
                if (Labelstr.Trim().Length > 0)
                {
                    // banner=auto takes the category from the page: the second-level id when
                    // nonzero, else the first-level id, else "0". Any other banner value is parsed
                    // with AldaRaGetNum.
                    if (Labelstr.Trim() == "auto")
                    {
                        if (donforej != "0")
                        {
                            Labelpl = donforej;
                        }
                        else if (donforyj != "0")
                        {
                            Labelpl = donforyj;
                        }
                        else
                        {
                            Labelpl = "0";
                        }
                    }
                    else
                    {
                        Labelpl = AldaRaFun.AldaRaGetNum(Labelstr).ToString();
                    }
                }
                // code=xyz selects the ad list whose CallalorDh is xyz and uses its CallalorId.
                // Without code=, the number taken from isdon is used.
                donforbq = Regex.Match(CallalorNr, @"code=(\w+)").ToString().Replace("code=", "");
                if (donforbq.Trim().Length > 0)
                {
                    itemSql = "select CallalorId from " + AllVar.SjkQz() + "CallalorGglb where CallalorDh='" + donforbq + "'";
                    itemHe = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(itemSql, "CallalorId")).ToString();
                }
                else
                {
                    itemHe = AldaRaFun.AldaRaGetNum(isdon.Replace("=", "").Replace("}", "")).ToString();
                }
                string CallalorTemp = "";
                // The list's own CallalorLx type is read here; it is only used in the filter when
                // no banner attribute is given.
                itemSql = "select CallalorLx from " + AllVar.SjkQz() + "CallalorGglb where CallalorId=" + itemHe;
                CallalorTemp = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(itemSql, "CallalorLx")).ToString();
                // Without the text "num" anywhere in the block the limit is 100. num=0 drops the
                // TOP clause, giving "  ", and num=6 gives " Top 6 ", which is spliced into both
                // the count query and the row query.
                if (CallalorNr.IndexOf("num") == -1)
                {
                    TopNum = "100";
                }
                else
                {
                    TopNum = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorNr, @"num=(\w+)\W+").ToString().Replace("num=", "")).ToString();
                }
                if (TopNum == "0")
                {
                    TopNum = "  ";
                }
                else
                {
                    TopNum = " Top " + TopNum + " ";
                }
                // With banner=, rows must have CallalorLx 3 and belong to category Labelpl;
                // otherwise they must belong to list itemHe with that list's type. Both cases
                // require CallalorWyh='y'.
                if (Labelstr.Trim().Length > 0)
                {
                    CallalorLx = AllVar.DVarSpace + "where CallalorLx=" + 3.ToString() + " and CallalorLb=" + Labelpl + " and CallalorWyh='y'";
                }
                else
                {
                    CallalorLx = AllVar.DVarSpace + "where CallalorLb=" + itemHe.ToString() + " And CallalorWyh='y' and CallalorLx=" + CallalorTemp;
                }
                itemSql = "select" + TopNum + "  Count(CallalorId) from " + AllVar.SjkQz() + "CallalorGgLr" + CallalorLx;
                // The count decides whether rows are rendered at all. When it is zero, LabelList
                // is still empty from its reset, so the block is removed.
                if (AldaRaData.CountCmd(itemSql) > 0)
                {
                    // uploadNr should be the opening tag. On a one-line block the greedy .*
                    // reaches the last '}', so the match equals the whole block, and the text up
                    // to the first '}' is taken instead. If the block lacks "{garlevex:slidelist
                    // num=", uploadNr is empty and the block renders as nothing.
                    uploadNr = Regex.Match(CallalorNr, @"{garlevex:slidelist num=.*}").ToString();
                    if (uploadNr == CallalorNr.Trim())
                    {
                        uploadNr = CallalorNr.Split('}')[0] + "}";
                    }
                    if (!string.IsNullOrEmpty(uploadNr))
                    {
                        // uploadtb is the per-row template: the block without its opening and
                        // closing tags. An empty template also gives empty output.
                        uploadtb = CallalorNr.Replace(uploadNr, "").Replace("{/garlevex:slidelist}", "");
                        if (!string.IsNullOrEmpty(uploadtb))
                        {

                            // The column order fixes the s1 indexes: 0 link CallalorWz, 1 picture
                            // CallalorWj, 2 title, 3 demo text, 4 subtitle, 5 link name, 6–8 extra
                            // pictures, 9–11 files, 12 video. Rows come in ascending CallalorPl
                            // order.
                            itemSql = "select" + TopNum + AllVar.DVarSpace + "";
                            itemSql = itemSql + @"
                            CallalorWz,CallalorWj,CallalorMc,CallalorSm,CallalorFbt,CallalorLjmc,CallalorWjTwo,CallalorWjThr,CallalorWjFor,CallalorXzOne,CallalorXzTwo,CallalorXzThr,CallalorSp";
                            itemSql = itemSql + @"
                             from " + AllVar.SjkQz() + "CallalorGgLr" + CallalorLx + "  Order By CallalorPl Asc";
                            using (DataTable dt = AldaRaData.GetDataTable(itemSql))
                            {
                                J = 0;
                                foreach (DataRow row in dt.Rows)
                                {
                                    // Only the main picture (index 1) is prefixed with the site
                                    // root CallalorSsMl; the other file columns keep their stored
                                    // value.
                                    string[] s1 ={ row[0].ToString(), Gh.GhCallalorBeltedor.CallalorSsMl + row[1].ToString(), row[2].ToString(), row[3].ToString(),
                                                 row[4].ToString(),row[5].ToString(),row[6].ToString(),row[7].ToString(),row[8].ToString(),row[9].ToString(),
                                                 row[10].ToString(),row[11].ToString(),row[12].ToString()};
                                    // Each file-like value longer than five characters goes
                                    // through the same URL test and the replacement of
                                    // BeltedorUpWj.UpWj_Djml by AllVar.DVarNoThing; shorter values
                                    // are left as they are. The same step repeats for indexes 6 to
                                    // 12.
                                    if (s1[1].Trim().Length > 5)
                                    {
                                        if (s1[1].ToLower().IndexOf("http://") == -1 || s1[1].ToLower().IndexOf("https://") == -1) 
                                        {
                                            s1[1] = s1[1].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (s1[6].Trim().Length > 5)
                                    {
                                        if (s1[6].ToLower().IndexOf("http://") == -1 || s1[6].ToLower().IndexOf("https://") == -1)
                                        {
                                            s1[6] = s1[6].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (s1[7].Trim().Length > 5)
                                    {
                                        if (s1[7].ToLower().IndexOf("http://") == -1 || s1[7].ToLower().IndexOf("https://") == -1) 
                                        {
                                            s1[7] = s1[7].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (s1[8].Trim().Length > 5)
                                    {
                                        if (s1[8].ToLower().IndexOf("http://") == -1 || s1[8].ToLower().IndexOf("https://") == -1)
                                        {
                                            s1[8] = s1[8].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (s1[9].Trim().Length > 5)
                                    {
                                        if (s1[9].ToLower().IndexOf("http://") == -1 || s1[9].ToLower().IndexOf("https://") == -1) 
                                        {
                                            s1[9] = s1[9].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (s1[10].Trim().Length > 5)
                                    {
                                        if (s1[10].ToLower().IndexOf("http://") == -1 || s1[10].ToLower().IndexOf("https://") == -1)
                                        {
                                            s1[10] = s1[10].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (s1[11].Trim().Length > 5)
                                    {
                                        if (s1[11].ToLower().IndexOf("http://") == -1 || s1[11].ToLower().IndexOf("https://") == -1)
                                        {
                                            s1[11] = s1[11].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    if (s1[12].Trim().Length > 5)
                                    {
                                        if (s1[12].ToLower().IndexOf("http://") == -1 || s1[12].ToLower().IndexOf("https://") == -1)
                                        {
                                            s1[12] = s1[12].Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                                        }
                                    }
                                    
                                    
                                    // link and linktwo both take the CallalorWz value, and pic and
                                    // picone both take the prefixed picture. countjsq is
                                    // zero-based and 1countjsq is one-based. Example for the third
                                    // row: countjsq 2, 1countjsq 3, truefalse "0".
                                    uploadNr = uploadtb.Replace("[slidelist:link]", s1[0]).Replace("[slidelist:linktwo]", s1[0]).Replace("[slidelist:pic]", s1[1]).Replace("[slidelist:picone]", s1[1])
                                        .Replace("[slidelist:demo]",s1[3]).Replace("[slidelist:title]", s1[2])
                                        .Replace("[slidelist:1countjsq]", (J + 1).ToString()).Replace("[slidelist:countjsq]", J.ToString())
                                        .Replace("[slidelist:truefalse]", tf);
                                    // linkname and linkone both take CallalorLjmc; pictwo, picthr
                                    // and picfor map to indexes 6, 7 and 8.
                                    uploadNr = uploadNr.Replace("[slidelist:subtitle]", s1[4]).Replace("[slidelist:linkname]", s1[5]).Replace("[slidelist:linkone]", s1[5])
                                        .Replace("[slidelist:pictwo]", s1[6]).Replace("[slidelist:picthr]", s1[7]).Replace("[slidelist:picfor]", s1[8]);//新加标签数据
                                    uploadNr = uploadNr.Replace("[slidelist:fileone]", s1[9]).Replace("[slidelist:filetwo]", s1[10]).Replace("[slidelist:filethr]", s1[11])
                                        .Replace("[slidelist:videoone]", s1[12]);

                                    // Rendered rows are concatenated in query order into the
                                    // block's replacement.
                                    LabelList += uploadNr;//需要替换的数据
                                    if (tf == "0")
                                    {
                                        tf = "1";
                                    }
                                    else
                                    {
                                        tf = "0";
                                    }
                                    J += 1;
                                }
                                dt.Dispose();
                            }
                        }
                        else
                        {
                            LabelList = "";
                        }
                    }
                    else
                    {
                        LabelList = "";
                    }
                }
                // String.Replace swaps every occurrence of this exact block text, so identical
                // blocks are all filled by one pass. LabelList is then cleared so the next block
                // starts empty.
                CallalorLr = CallalorLr.Replace(CallalorNr, LabelList);
                LabelList = "";
                // Each new search starts again at the beginning of the rewritten text.
                Mtc = Regex.Match(CallalorLr, CallalorZz);
                CallalorNr = Mtc.ToString();
                if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
                {
                    CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 产品详情
        /// </summary>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public  string GarleVexProdetail(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Expands {garlevex:prodetail}…{/garlevex:prodetail} blocks with the CallalorZjLr rows
            // whose CallalorWz is the current article id (Hegr.Did), in ascending CallalorPl
            // order. A title section and a content section inside the block are each repeated once
            // per row.
            string donforyj = Hegr.Dyj.ToString(), donforej = Hegr.Dej.ToString(), donforsj = Hegr.Dsj.ToString(), donforid = Hegr.Did.ToString();
            string donformo = Hegr.Dym.ToString(), donforzj = Hegr.Dzj.ToString(), donforreq = Hegr.Dlr.ToString(), donforzhl = Hegr.Dzl.ToString();
            string donforzt = Hegr.Dzt.ToString(), donforsearch = Hegr.CallalorGjc.ToString(), space = Hegr.Space;
            string CallalorNr = "", CallalorNrok = "";
            string CallalorLb = "", LabelDql = "";
            CallalorNrok = "{/garlevex:prodetail}";//初始化变量
            int h = 0;
            Match Mtc, Mtc1;
            MatchCollection Mtcs;
            string LabelList = "";
            // ww1/yee1 delimit the title section and yee2/yee3 delimit the content section. ww2
            // and ww4 hold each whole section with its markers, and ww7 holds the inner template
            // being filled.
            string ww1 = "{prodetail:title}";
            string yee1 = "{/prodetail:title}";
            string ww2 = "";
            string yee2 = "{prodetail:content}";
            string yee3 = "{/prodetail:content}";
            string ww3 = "";
            string ww4 = "";
            string ww6 = "";
            string trel;
            string whsel = "";
            string ww7 = "";
            ww6 = "";
            // Same greedy match and cut to the first closing tag as in GarleVexAdvert; this
            // opening tag takes no attributes.
            string CallalorZz = "{garlevex:prodetail}[\\D|\\d]+" + CallalorNrok;
            Mtc = Regex.Match(CallalorLr, CallalorZz);
            CallalorNr = Mtc.ToString();
            if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
            {
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
            }
            while (Mtc.Success && CallalorLb.IndexOf(CallalorNr) == -1)
            {
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                CallalorLb += CallalorNr;
                LabelList = CallalorNr;
                if (CallalorNr.IndexOf(ww1) >= 0)
                {
                    // The title section runs from its opening marker to the end of its closing
                    // marker, so the closing marker must follow the opening one in the block.
                    ww2 = LabelList.Substring(LabelList.IndexOf(ww1), LabelList.IndexOf(yee1) + yee1.Length - LabelList.IndexOf(ww1));
                    ww7 = ww2.Replace(ww1, "").Replace(yee1, "");
                    // The selected columns come from the placeholders. "[prodetail:callalormc]
                    // [prodetail:callalorwj]" gives whsel "callalormc,callalorwj", and the query
                    // then selects callalormc, callalorwj and CallalorId.
                    Mtcs = Regex.Matches(ww7, @"\[prodetail:callalor(\w+)]");
                    for (int i = 0; i < Mtcs.Count; i++)
                    {
                        Mtc1 = Mtcs[i];
                        trel = Mtc1.Groups[1].Value;
                        if (Mtc1.Success)
                        {
                            if (whsel == "")
                            {
                                whsel = "callalor" + trel;
                            }
                            else
                            {
                                whsel = whsel + ",callalor" + trel;
                            }
                        }
                    }
                    if (whsel != "")
                    {
                        // CallalorId is appended after the placeholder columns so row[i] still
                        // lines up with the i-th name in whsel.
                        LabelDql = "select " + whsel + ",CallalorId from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + donforid + " order by CallalorPl asc";
                        using (DataTable dt = AldaRaData.GetDataTable(LabelDql))
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                ww6 = ww7;
                                // Each placeholder is replaced by the row value at its position in
                                // whsel; a placeholder named twice appears twice in the list and
                                // is filled from its first position.
                                for (int i = 0; i < whsel.Split(',').Length; i++)
                                {
                                    ww6 = ww6.Replace("[prodetail:" + whsel.Split(',')[i] + "]", row[i].ToString());
                                }
                                // [prodetail:countjsq] gets h for that row; after the loop,
                                // [prodetail:countall] anywhere in the block gets the final h.
                                ww6 = ww6.Replace("[prodetail:countjsq]", h.ToString());
                                ww3 += ww6;
                                h += 1;
                            }
                            dt.Dispose();
                        }
                    }
                    LabelList = LabelList.Replace(ww2, ww3).Replace("[prodetail:countall]", h.ToString());
                }
                // whsel is not cleared here, so the content query selects the title columns first,
                // followed by the content columns. Positional replacement still matches each name
                // to its own column, and h restarts at 0 for this section.
                if (LabelList.IndexOf(yee2) >= 0)
                {
                    ww3 = "";
                    ww4 = LabelList.Substring(LabelList.IndexOf(yee2), LabelList.IndexOf(yee3) + yee3.Length - LabelList.IndexOf(yee2));
                    ww7 = ww4.Replace(yee2, "").Replace(yee3, "");
                    Mtcs = Regex.Matches(ww7, @"\[prodetail:callalor(\w+)]");
                    for (int i = 0; i < Mtcs.Count; i++)
                    {
                        Mtc1 = Mtcs[i];
                        trel = Mtc1.Groups[1].Value;
                        if (Mtc1.Success)
                        {
                            if (whsel == "")
                            {
                                whsel = "callalor" + trel;
                            }
                            else
                            {
                                whsel = whsel + ",callalor" + trel;
                            }
                        }
                    }
                    if (whsel != "")
                    {
                        // CallalorMs is selected in addition to the placeholder columns so it can
                        // fill [prodetail:videourl].
                        LabelDql = "select " + whsel + ",CallalorId,CallalorMs from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + donforid + " order by CallalorPl asc";
                        using (DataTable dt = AldaRaData.GetDataTable(LabelDql))
                        {
                            h = 0;
                            foreach (DataRow row in dt.Rows)
                            {
                                string donforms = AldaRaFun.AldaRaObjectToString(row["CallalorMs"]);
                                ww6 = ww7;
                                for (int i = 0; i < whsel.Split(',').Length; i++)
                                {
                                    ww6 = ww6.Replace("[prodetail:" + whsel.Split(',')[i] + "]", row[i].ToString());
                                }
                                ww6 = ww6.Replace("[prodetail:countjsq]", h.ToString());
                                // A CallalorMs longer than five characters becomes the video URL;
                                // otherwise the placeholder becomes "#".
                                if (donforms.Trim().Length > 5)
                                {
                                    ww6 = ww6.Replace("[prodetail:videourl]", donforms);
                                }
                                else
                                {
                                    ww6 = ww6.Replace("[prodetail:videourl]", "#");
                                }
                                ww3 += ww6;
                                h += 1;
                            }
                            dt.Dispose();
                        }
                    }
                    // The outer {garlevex:prodetail} tags are stripped only in this branch, so
                    // they are removed only when the block has a content section.
                    LabelList = LabelList.Replace(ww4, ww3).Replace("[prodetail:countall]", h.ToString()).Replace("{garlevex:prodetail}", "").Replace("{/garlevex:prodetail}", "");
                }
                // The UpWj_Djml replacement runs over the whole page text, not only the new block.
                CallalorLr = CallalorLr.Replace(CallalorNr, LabelList).Replace(BeltedorUpWj.UpWj_Djml, AllVar.DVarNoThing);
                ww3 = "";
                Mtc = Regex.Match(CallalorLr, CallalorZz);
                CallalorNr = Mtc.ToString();
                if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
                {
                    CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 描述 动态位置显示
        /// </summary>
        /// <returns></returns>
        public  string GarleVexPosition(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            bool conti=true;
            string donforyj = Hegr.Dyj.ToString(), donforej = Hegr.Dej.ToString(), donforsj = Hegr.Dsj.ToString(), donforid = Hegr.Did.ToString();
            string donformo = Hegr.Dym.ToString(), donforzj = Hegr.Dzj.ToString(), donforreq = Hegr.Dlr.ToString(), donforzhl = Hegr.Dzl.ToString();
            string donforzt = Hegr.Dzt.ToString(), donforsearch = Hegr.CallalorGjc.ToString(), space = Hegr.Space,Donget = Hegr.Get.ToString();
            string CallalorNr, CallalorNrok = "", CallalorLb = "", LabelDsz;
            bool tfkup = true;//默认为是这里判断 内容页显示是否出指父栏目连接
            CallalorNrok = "{/garlevex:position}";//初始化变量
            Match Mtc;
            string bu = "";
            string fullu = "";
            string replabest = "";
            string LabelList;
            string CallalorMrwj = BeltedorModel.BeltedorGetFun.GetDefaultFile();
            string uploadtu = "";
            string i;
            LabelList = "";
            string uploadNr = string.Empty;
            string CallalorZz = "{garlevex:position}[\\D|\\d]+" + CallalorNrok;
            Mtc = Regex.Match(CallalorLr, CallalorZz);
            CallalorNr = Mtc.ToString();
            if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
            {
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
            }
            while (Mtc.Success && CallalorLb.IndexOf(CallalorNr) == -1)
            {
                // tfkup becomes false when a block contains [position:nodid], which drops the
                // article title crumb. It is checked before the cut and is not set back for later
                // blocks.
                if (CallalorNr.IndexOf("[position:nodid]") > -1) 
                {
                    tfkup = false; //如果nodid则为否
                }
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                CallalorLb += CallalorNr;
                // i is the block's inner text with the tags and known placeholders removed, and it
                // is used as the crumb separator. "{garlevex:position}[position:link] &gt;
                // {/garlevex:position}" gives " &gt; ", which is written before every crumb,
                // including the first.
                i = CallalorNr.Replace("{garlevex:position}", "").Replace("[position:link]", "").Replace("{/garlevex:position}", "").Replace("[position:title]", "").Replace("[position:nodid]", "");//外边的标签
                string cjbh = "0";
                // && binds tighter than ||, so the topic path is taken when either the topic id
                // dzt or the topic column id dzl is non-empty and not "0"; otherwise the category
                // path below is used.
                if (donforzt != "0" && !string.IsNullOrEmpty(donforzt) || donforzhl != "0" && !string.IsNullOrEmpty(donforzhl))
                {
                    // abc packs the topic row as "title|PC template|mobile template|column
                    // id|column name|level code"; the code reads fields 0, 1, 2 and 5.
                    bu = @"select 
                    (a.CallalorZtbt+'|'+a.CallalorPcMb+'|'+a.CallalorSjMb+'|'+cast(a.CallalorSsLm as varchar(10))+'|'+b.CallalorFlm+'|'+b.CallalorCjbh) as abc
                    From " + AllVar.SjkQz() + @"CallalorZtxq a
                    left join " + AllVar.SjkQz() + @"CallalorZtlm b on a.CallalorSslm=b.CallalorId
                    Where a.CallalorId=" + donforzt;
                    string ztlj = CallalorMrwj + "?dzt=" + donforzt;
                    DataTable dt = AldaRaData.GetDataTable(bu);
                    if (dt.Rows.Count > 0 || AldaRaFun.AldaRaGetNum(donforzhl) > 0)
                    {
                        if (AldaRaFun.AldaRaGetNum(donforzt) > 0)
                        {
                            replabest = AldaRaData.GetFieldValue(bu, "abc");
                            cjbh = replabest.Split('|')[5];
                        }
                        // A topic column id replaces the level code taken from the topic.
                        if (AldaRaFun.AldaRaGetNum(donforzhl) > 0)
                        {
                            bu = "select CallalorCjbh from " + AllVar.SjkQz() + @"CallalorZtlm where CallalorId=" + donforzhl;
                            cjbh = AldaRaData.GetFieldValue(bu, "CallalorCjbh");
                        }
                        if (cjbh.Trim().Length > 0)
                        {
                            // The level code is read in three-character steps, from the full code
                            // down to the first segment. Example: "001002003" gives yh 3, 2, 1 and
                            // the prefixes "001002003", "001002", "001", so column crumbs run from
                            // the deepest level to the top. Leftover characters beyond a multiple
                            // of three are not used.
                            for (int yh = (cjbh.Trim().Length / 3); yh > 0; yh--)
                            {
                                string donforjc = cjbh.Substring(0, yh * 3);
                                bu = "select (cast(CallalorId as varchar(10))+'|'+CallalorFlm) as abc  from " + AllVar.SjkQz() + @"CallalorZtlm where CallalorCjbh='" + donforjc + "'";
                                // Fzl packs "id|name" for the column with that level code; the id
                                // builds the ?dzl= link and the name is the crumb text.
                                string Fzl = AldaRaData.GetFieldValue(bu, "abc");
                                ztlj = CallalorMrwj + "?dzl=" + Fzl.Split('|')[0];
                                LabelList = LabelList + i + Fzl.Split('|')[1];
                                uploadNr = uploadNr + i + "<a href=\"" + AldaRaGetSub.SetUrlValue(ztlj, Gh) + "\">" + Fzl.Split('|')[1] + "</a>";
                            }
                        }
                        if (AldaRaFun.AldaRaGetNum(donforzt) > 0)
                        {
                            string ztmc = replabest.Split('|')[0];
                            ztlj = CallalorMrwj + "?dzt=" + donforzt;
                            // The topic crumb gets a link only when the template for the current
                            // device is not "0": the mobile field 2 applies when the directory
                            // equals SysGetSjDir, otherwise the PC field 1. Without a template it
                            // is written as <a> with no href.
                            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                            {
                                if (replabest.Split('|')[2] != "0")
                                {
                                    uploadNr = uploadNr + i + "<a href=\"" + AldaRaGetSub.SetUrlValue(ztlj, Gh) + "\">" + ztmc + "</a>";
                                }
                                else
                                {
                                    uploadNr = uploadNr + i + "<a>" + ztmc + "</a>";
                                }
                            }
                            else
                            {
                                if (replabest.Split('|')[1] != "0")
                                {
                                    uploadNr = uploadNr + i + "<a href=\"" + AldaRaGetSub.SetUrlValue(ztlj, Gh) + "\">" + ztmc + "</a>";
                                }
                                else
                                {
                                    uploadNr = uploadNr + i + "<a>" + ztmc + "</a>";
                                }
                            }
                        }
                    }
                }
                else if (donforyj != "0" && !string.IsNullOrEmpty(donforyj))//栏目一级
                {
                    // Category path: the first-level name plus its PC and mobile templates. If
                    // nothing comes back, conti becomes false and the block is replaced by an
                    // empty string.
                    bu = @"select (CallalorMc+'|'+CallalorPcMb+'|'+CallalorSjMb) abc From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + donforyj;
                    replabest = AldaRaData.GetFieldValue(bu, "abc");
                    if (replabest.Trim().Length > 0)
                    {
                        LabelList = i + replabest.Split('|')[0];
                        uploadtu = CallalorMrwj + "?DYj=" + donforyj;
                        if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                        {
                            if (replabest.Split('|')[2] != "0")
                            {
                                uploadNr = uploadNr + i + "<a href=\"" + AldaRaGetSub.SetUrlValue(uploadtu, Gh) + "\">" +
                                    replabest.Split('|')[0] + "</a>";
                            }
                            else
                            {
                                uploadNr = uploadNr + i + "<a>" + replabest.Split('|')[0] + "</a>";
                            }
                        }
                        else
                        {
                            if (replabest.Split('|')[1] != "0")
                            {
                                uploadNr = uploadNr + i + "<a href=\"" + AldaRaGetSub.SetUrlValue(uploadtu, Gh) + "\">" +
                                replabest.Split('|')[0] + "</a>";
                            }
                            else
                            {
                                uploadNr = uploadNr + i + "<a>" + replabest.Split('|')[0] + "</a>";
                            }
                        }
                        // The second-level crumb is always linked. The third level (CallalorWzLb)
                        // and the article title are only added when the second-level name is
                        // found, and the article title is plain text without a link.
                        if (donforej != "0" && !string.IsNullOrEmpty(donforej))//栏目二级
                        {
                            bu = "select CallalorMc From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + donforej;
                            replabest = AldaRaData.GetFieldValue(bu, "CallalorMc");
                            uploadtu = CallalorMrwj + "?DEj=" + donforej;
                            if (replabest.Trim().Length > 0)
                            {
                                LabelList = LabelList + i + replabest;
                                uploadNr = uploadNr + i + "<a href=\"" + AldaRaGetSub.SetUrlValue(uploadtu, Gh) + "\">" + replabest + "</a>";
                                if (donforsj != "0" && !string.IsNullOrEmpty(donforsj))
                                {
                                    bu = "select CallalorMc From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + donforsj;
                                    replabest = AldaRaData.GetFieldValue(bu, "CallalorMc");
                                    uploadtu = CallalorMrwj + "?DSj=" + donforsj;
                                    if (replabest.Trim().Length > 0)
                                    {
                                        LabelList = LabelList + i + replabest;
                                        uploadNr = uploadNr + i + "<a href=\"" + AldaRaGetSub.SetUrlValue(uploadtu, Gh) + "\">" + replabest + "</a>";
                                    }
                                }
                                if (donforid != "0" && !string.IsNullOrEmpty(donforid) && tfkup)
                                {
                                    bu = "select CallalorMc From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + donforid;
                                    replabest = AldaRaData.GetFieldValue(bu, "CallalorMc");
                                    uploadtu = CallalorMrwj + "?DId=" + donforid;
                                    if (replabest.Trim().Length > 0)
                                    {
                                        LabelList = LabelList + i + replabest;
                                        uploadNr = uploadNr + i + replabest;
                                    }
                                }
                            }
                        }
                    }
                    else 
                    {
                        conti = false;
                    }
                }
                // Get=3 adds a search crumb on either path. The keyword is HTML-encoded for
                // display, and the whole link URL is HTML-encoded before it is put in href.
                if (Donget.Equals("3"))
                {
                    string gjcText = WebUtility.HtmlEncode(Convert.ToString(Hegr.CallalorGjc));
                    uploadtu = CallalorMrwj + "?Get=" + Donget + "&donforgjc=" + Hegr.CallalorGjc;
                    uploadNr = uploadNr + i + "<a href=\"" + WebUtility.HtmlEncode(AldaRaGetSub.SetUrlValue(uploadtu, Gh)) + "\">搜索【" + gjcText + "】关键词</a>";
                    LabelList = LabelList + i + "<a>搜索【" + gjcText + "】关键词</a>";
                }
                // [position:link] in the block selects the linked crumbs in uploadNr; otherwise
                // the plain text in LabelList is used.
                if (conti)
                {
                    //连接
                    if (CallalorNr.IndexOf("[position:link]") >= 0)
                    {
                        LabelDsz = uploadNr;//需要替换的数据
                    }
                    else
                    {
                        LabelDsz = LabelList;//需要替换的数据
                    }
                }
                else
                {
                    LabelDsz = "";
                }
                // Doubled question marks in the output collapse to one; "page??DYj=3" becomes
                // "page?DYj=3".
                LabelDsz = LabelDsz.Replace("??", "?");
                CallalorLr = CallalorLr.Replace(CallalorNr, LabelDsz);
                LabelDsz = "";
                // The search restarts on the rewritten text, and a block already handled stops the
                // loop through CallalorLb.
                Mtc = Regex.Match(CallalorLr, CallalorZz);
                CallalorNr = Mtc.ToString();
                if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length) 
                {
                    CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                }
            }
            return CallalorLr;
        }
    }
}
