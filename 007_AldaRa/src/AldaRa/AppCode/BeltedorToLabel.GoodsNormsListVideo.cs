/*
 * Expands two custom template tags in a page string: a goods-specification block and a video list
 * block. Each method finds a tag pair with a greedy regex, trims the match back to the first
 * closing tag, builds replacement HTML from database rows and substitutes it into CallalorLr. It
 * then searches again until no block remains and returns the rewritten string. The id that reaches
 * each query's CallalorWz condition is checked as a long first.
 */
using System;
using System.Linq;
using System.Web;
using FennoNor;
using TalraRa;
using System.Data;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using AldaRaSub;
using TalraRa.BeltedorInterface;
namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {
        /// <summary>
        /// Replaces each goodsnorms block with one copy of its inner template for each
        /// specification group that has values for the product Did, filling the nested beltedor row
        /// template with that group's values.
        /// </summary>
        public string GarleVexProGoodsNorms(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string Sql;
            string CallalorGgsx = AllVar.SysGgsxCpgg;
            string FieldList = "";
            string NameList = "";
            string LbList = "";
            string WhereList = "";
            string Lp, Lpn, Lp1;
            string xUrl = "";
            string Url = "";
            string Start="";
            string End="";
            string HtmlCode = "";
            string xCode = "";
            string xCodeAll = "";
            string xCode1 = "";
            string xLine = "";
            string xCallalorMc = "";
            string xCallalorBl = "";
            string xCallalorId = "";
            int xI = 0;
            long xWzNum;
            // A non-numeric Did becomes "0", so only digits reach the CallalorWz condition below.
            string xWz = long.TryParse(Did, out xWzNum) ? Did : "0";
            Lp = "{/garlevex:goodsnorms}";
            // [\D|\d]+ matches any character including line breaks, and greedily, so the match
            // runs to the last closing tag in the page.
            Start = "{garlevex:goodsnorms}[\\D|\\d]+" + Lp;
            Lp1 = "{/goodsnorms:beltedor}";
            End = "{goodsnorms:beltedor}[\\D|\\d]+" + Lp1;

            //找到所有商品规格
            Match m = Regex.Match(CallalorLr, Start);
            Lpn = m.ToString();
          
            // Cuts the greedy match after the first closing tag so each pass handles one block;
            // "{garlevex:goodsnorms}A{/garlevex:goodsnorms}B{/garlevex:goodsnorms}" becomes
            // "{garlevex:goodsnorms}A{/garlevex:goodsnorms}".
            if (Lpn.Length > Lpn.IndexOf(Lp) + Lp.Length)
            {
                Lpn = Lpn.Substring(0, Lpn.IndexOf(Lp) + Lp.Length);
            }
            // Stops when no block remains or when the output just built still contains the block
            // text, since replacing it would then find the same block again forever.
            while (m.Success && Url.IndexOf(Lpn) == -1)
            {
                // The lists are rebuilt for every block from a fresh read of the groups.
                FieldList = "";
                NameList = "";
                LbList = "";
                WhereList = "";
                Url = "";
                xCodeAll = Lpn.Replace("{garlevex:goodsnorms}", "").Replace("{/garlevex:goodsnorms}", "");
                Match m1 = Regex.Match(xCodeAll, End);
                xCode = m1.ToString();
                // The row template loses its own line breaks and gets one trailing newline, so
                // each rendered row takes exactly one line.
                xCode1 = xCode.Replace("{goodsnorms:beltedor}", "").Replace(Lp1, "").Replace("\n", "")+"\n";

                // Only specification groups of the configured type with CallalorLb=0 are
                // considered, in CallalorPl order; these give the column names used in the
                // CallalorGgzh table.
                Sql = "select CallalorMc,CallalorBl,CallalorId From " + AllVar.SjkQz() + "CallalorGgsx where CallalorGglx='" + CallalorGgsx + "' and CallalorLb=0 order by CallalorPl asc";
                using (System.Data.DataTable dr = AldaRaData.GetDataTable(Sql))
                {
                    foreach (DataRow dr1 in dr.Rows)
                    {
                        xCallalorMc = dr1[0].ToString();
                        xCallalorBl = dr1[1].ToString();
                        xCallalorId = dr1[2].ToString();
                        Sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorGgzh where " + xCallalorBl + ">0";
                        // A group is kept only if some CallalorGgzh row has a positive value in
                        // the column named by that group's CallalorBl.
                        if (AldaRaData.CountCmd(Sql) > 0)
                        {
                            // Builds parallel comma lists: for groups colour (column Gg1, id 3)
                            // and size (Gg2, id 4), FieldList is "Gg1,Gg2", NameList "colour,size"
                            // and LbList "3,4". The loop below indexes all of them with the same
                            // i, so they must stay aligned.
                            if (string.IsNullOrEmpty(FieldList))
                            {
                                FieldList = xCallalorBl;
                                NameList = xCallalorMc;
                                LbList = xCallalorId;
                                WhereList = xCallalorBl + ">0";
                            }
                            else
                            {
                                FieldList = FieldList + "," + xCallalorBl;
                                NameList = NameList + "," + xCallalorMc;
                                LbList = LbList + "," + xCallalorId;
                                WhereList = WhereList + " and " + xCallalorBl + ">0";
                            }
                        }
                    }
                }
                for (int i = 0; !string.IsNullOrEmpty(NameList) && i <= NameList.Split(',').Length - 1; i++)
                {
                    // Selects the values of group i whose ids appear in that group's column among
                    // the CallalorGgzh rows of product xWz.
                    Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorGgsx where CallalorLb=" + LbList.Split(',')[i] + " and CallalorId in (select " + FieldList.Split(',')[i] + " from " + AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + xWz + ")";                    
                    using (System.Data.DataTable dr = AldaRaData.GetDataTable(Sql))
                    {
                        if (dr.Rows.Count > 0)
                        {
                            xUrl = xCodeAll.Replace("[goodsnorms:name]", NameList.Split(',')[i]);
                            HtmlCode = "";
                            // Rows are numbered from 1 for [goodsnorms:i].
                            xI = 1;
                            foreach (DataRow dr1 in dr.Rows)
                            {
                                // The first column (CallalorId) goes to [goodsnorms:id] and the
                                // second (CallalorMc) to [goodsnorms:mc], whatever the variable
                                // names suggest.
                                xCallalorMc = dr1[0].ToString();
                                xCallalorBl = dr1[1].ToString();
                                xLine = xCode1.Replace("[goodsnorms:i]", xI.ToString());
                                xLine = xLine.Replace("[goodsnorms:id]", xCallalorMc);
                                xLine = xLine.Replace("[goodsnorms:mc]", xCallalorBl);
                                HtmlCode = HtmlCode + xLine;
                                xI++;
                            }
                            // After the loop xI is one past the last row, so with three values
                            // [goodsnorms:zs] becomes "3". It is applied to the rendered rows
                            // only, so the placeholder works inside the row template.
                            HtmlCode = HtmlCode.Replace("[goodsnorms:zs]", (xI-1).ToString());
                        }
                        else
                            xUrl = "";
                    }
                    // Swaps the raw row template, tags included, for the rendered rows; when the
                    // group had no values xUrl is empty and stays empty, so that group adds
                    // nothing.
                    if (xCode.Length > 0)
                        xUrl = xUrl.Replace(xCode, HtmlCode);
                    // [goodsnorms:value] becomes the group's CallalorGgzh column name, such as
                    // "Gg1".
                    xUrl = xUrl.Replace("[goodsnorms:value]", FieldList.Split(',')[i]);              
                    Url = Url + xUrl;
                }
                //格式化内崐嫥入内容到页面模板
                CallalorLr = CallalorLr.Replace(Lpn, Url);
                // After substitution the page is searched again, and trimmed the same way, for the
                // next block.
                m = Regex.Match(CallalorLr, Start);
                Lpn = m.ToString();
                if (Lpn.Length > Lpn.IndexOf(Lp) + Lp.Length)
                    Lpn = Lpn.Substring(0, Lpn.IndexOf(Lp) + Lp.Length);
                // {goodsnorms:goodsfield} anywhere in the page receives the comma list of kept
                // columns; this happens only once at least one block has been processed.
                CallalorLr = CallalorLr.Replace("{goodsnorms:goodsfield}", FieldList);
            }
            return CallalorLr;
        }
        //视频主题
        public string GarleVexListVideo(string CallalorLr, string Dyj, string Dej,
string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            // Replaces each listvideo block with one rendered copy of its body per CallalorZjLr
            // row of the chosen column, linking each row to a page built from Dyj, Dej, Dsj and
            // Did plus that row's id.
            string Sql;
            string Lp, Lpn;
            string xUrl = "";
            int xI = 0;
            Match m;
            string xQ = "";
            string xClass;
            string xChecked;
            string xDid = "0";
            string xYs = "";
            Match m1;
            string xHtml = "";
            string xDefaultFile;
            string xEnd;
            Lp = "{/garlevex:listvideo}";
            // The opening brace is left open in the pattern so the tag can carry attributes, such
            // as "{garlevex:listvideo class=item checked=on did=7}".
            xEnd = "{garlevex:listvideo[\\D|\\d]+" + Lp;
            m = Regex.Match(CallalorLr, xEnd);
            Lpn = m.ToString();          
           
            if (Lpn.Length > Lpn.IndexOf(Lp) + Lp.Length)
            {
                Lpn = Lpn.Substring(0, Lpn.IndexOf(Lp) + Lp.Length);
            }

            while (m.Success && xQ.IndexOf(Lpn) == -1)
            {
                // An absent attribute gives an empty match, so xClass then becomes class="".
                m1 = Regex.Match(Lpn, "class=(\\w+)");
                xClass = "class=\"" + m1.ToString().Replace("class=", "") + "\"";

                m1 = Regex.Match(Lpn, "checked=(\\w+)");
                // The checked value is also written as a class attribute; it marks the row whose
                // id equals Dzj.
                xChecked = "class=\"" + m1.ToString().Replace("checked=", "") + "\"";

                m1 = Regex.Match(Lpn, "did=(\\w+)");
                xDid = m1.ToString().Replace("did=", "");

                // The lazy pattern stops at the first closing brace, so this captures the opening
                // tag with its attributes, which is stripped from the row body below.
                m1 = Regex.Match(Lpn, "{(.*?)}");
                xYs = m1.ToString();

                xDefaultFile = BeltedorGetFun.GetDefaultFile() + "?DYj=" + Dyj + "&DEj=" + Dej + "";
                if (Dsj != "" && Dsj != "0")
                    xDefaultFile = xDefaultFile + "&DSj=" + Dsj;
                // A did of "0" or none falls back to the page's Did; a non-numeric value then
                // becomes "0" before it reaches SQL.
                if (xDid == "0" || xDid == "")
                    xDid = Did;
                // The link always carries the page's Did, not the did attribute.
                xDefaultFile = xDefaultFile + "&Did=" + Did;
                long xDidNum;
                if (!long.TryParse(xDid, out xDidNum))
                    xDid = "0";
                Sql = "select CallalorId,CallalorBt,CallalorMs from " + AllVar.SjkQz() + "CallalorZjLr where CallalorWz=" + xDid + "";
                string xcode2;
                xcode2 = Lpn.Replace(xYs, "").Replace(Lp, "");
                string Id;
                string vBt;
                string ChkID;
                using (System.Data.DataTable drs = AldaRaData.GetDataTable(Sql))
                {
                    foreach (DataRow dr in drs.Rows)
                    {
                        // xI is not reset per block, so it counts rows over the whole call.
                        xI++;
                        Id = dr[0].ToString();
                        vBt = dr[1].ToString();
                        ChkID = dr[2].ToString();
                        xUrl = AldaRaGetSub.SetUrlValue(xDefaultFile + "&DZj=" + Id, "");
                        // From the second row on, when the session value BeltedorHtmlYn converts
                        // to true, the row id goes before the extension: a link list.html for id
                        // 12 becomes list_12.html.
                        if (xI > 1 && Convert.ToBoolean(AldaRaFun.FunGetSesVal("BeltedorHtmlYn")))
                        {
                            xUrl = xUrl.Replace(".html", "_" + Id + ".html");
                        }

                        // The row matching the selected Dzj gets the checked class; every other
                        // row gets the class attribute.
                        if (Dzj == Id)
                        {
                            // Fills the id, link, CallalorBt title and CallalorMs video address
                            // into the row body.
                            xHtml = xHtml + xcode2.Replace("[listvideo:outwzid]", "" + Id + "").Replace("[listvideo:outlink]", xUrl).Replace("[listvideo:donformc]",
                                vBt).Replace("[listvideo:videourl]", ChkID).Replace("[classname]", xChecked);
                        }
                        else
                        {
                            xHtml = xHtml + xcode2.Replace("[listvideo:outwzid]", "" + Id + "").Replace("[listvideo:outlink]", xUrl).Replace("[listvideo:donformc]",
                                vBt).Replace("[listvideo:videourl]", ChkID).Replace("[classname]", xClass);
                        }
                    }
                }
                CallalorLr = CallalorLr.Replace(Lpn, xHtml);
                // Cleared so the next block starts without rows from this one.
                xHtml = "";
                m = Regex.Match(CallalorLr, xEnd);
                Lpn = m.ToString();
                if (Lpn.Length > Lpn.IndexOf(Lp) + Lp.Length)
                {
                    Lpn = Lpn.Substring(0, Lpn.IndexOf(Lp) + Lp.Length);
                }
            }
            return CallalorLr;
        }
    }
}
