/*
 * Expands two kinds of block tags in a page template by filling them with rows read through
 * AldaRaData, and returns the rewritten text. GarleVexProGoodsNorms turns each
 * {garlevex:goodsnorms} block into one copy per spec group stored for the page, with a row per
 * option. GarleVexListVideo turns each {garlevex:listvideo} block into one entry per CallalorZjLr
 * row, each with a link and a class attribute. Both methods loop the same way: match the first
 * block, cut it at its first closing tag, build its output, replace every identical copy in the
 * text, then search again. They share no fields; each reads only its arguments and static helpers.
 */
namespace TalraRa.BeltedorPublic
{
    #region << 引 用 >>
    using System;
    using System.Web;
    using System.Data;
    using System.Text;
    using System.Text.RegularExpressions;

    using FennoNor;
    using TalraRa.BeltedorInterface;
    using TalraRa.PrivaNix;
    using TalraRa.BeltedorModel;
    #endregion

    /// <summary>
    /// 核心接口实现
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// 商品规格参数和版块参数配合使用
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexProGoodsNorms(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorLrCodeMin = Hegr.Dyj.ToString();
            string CallalorLrCodeSpe = Hegr.Dej.ToString();
            string CallalorLrCodeValue = Hegr.Dsj.ToString();
            // Hegr.Did is the page id that every CallalorGgzh query below filters on through
            // CallalorWz.
            string CallalorId = Hegr.Did.ToString();
            string CallalorLrCodeMax = Hegr.Dym.ToString();
            string CallalorLrCodeContent = Hegr.Dzj.ToString();
            string CallalorLrCodeOptions = Hegr.Dlr.ToString();
            string CallalorLrCodeNumber = Hegr.Dzl.ToString();
            string CallalorLrCodeTypes = Hegr.Dzt.ToString();
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            string SysSpace = Hegr.Space;
            string strSql, Callalor_Sql = "", CallalorBqNr, CallalorBqNr2, CallalorBqNr3;
            string CallalorBqNrOut, CallalorBqMc, CallalorBqValue, CallalorBqId;
            string DonoutLrGgsxz;
            string outvalue = "";
            string CallalorLrOut = "";
            string outsql = "";
            string outdonforlr = "";
            string outgare = "";
            string outname = "";
            string outkey = "";
            string outline = "";

            // Compared with CallalorGglx to choose which top-level groups (CallalorLb=0) are
            // checked for this page.
            string AGgsxCpgg = AllVar.SysGgsxCpgg;

            string CallalorLrGgsx, CallalorLrGgsxLr, CallalorLrCateGory, CallalorLrandPand, outspace;

            string haspre = "";//检查是否已经添加过商品字段

            // Collects the group columns found across all blocks and is never cleared, so
            // {goodsnorms:goodsfield} receives the running list, e.g. "Gg1,Gg2".
            System.Text.StringBuilder outsbpre = new System.Text.StringBuilder();
            int num = 0;
            CallalorBqNrOut = "{/garlevex:goodsnorms}";
            // [\D|\d] matches any character, newlines included, and + is greedy, so with two
            // blocks in the text the match runs from the first opening tag to the last closing
            // tag.
            CallalorBqNr2 = @"{garlevex:goodsnorms}[\D|\d]+" + CallalorBqNrOut;
            CallalorBqNr3 = "{/goodsnorms:beltedor}";
            // Matches the row template inside a block, from its first opening tag to its last
            // closing tag.
            CallalorLrGgsxLr = @"{goodsnorms:beltedor}[\D|\d]+" + CallalorBqNr3;
            Match m1 = Regex.Match(CallalorLr, CallalorBqNr2);
            CallalorLrGgsx = m1.ToString();

            // Cuts the match back to the first closing tag so one block is handled per pass; text
            // after it stays for the next pass.
            if (CallalorLrGgsx.Length > CallalorLrGgsx.IndexOf(CallalorBqNrOut) + CallalorBqNrOut.Length)
            {
                CallalorLrGgsx = CallalorLrGgsx.Substring(0, CallalorLrGgsx.IndexOf(CallalorBqNrOut) + CallalorBqNrOut.Length);
            }

            // outvalue holds the previous block's output here, so the loop also ends when the next
            // block found is contained in that output.
            while (m1.Success && outvalue.IndexOf(CallalorLrGgsx) == -1)
            {
                outvalue = "";
                Callalor_Sql = ""; outdonforlr = ""; outgare = ""; outkey = "";
                CallalorLrCateGory = CallalorLrGgsx.Replace("{garlevex:goodsnorms}", "").Replace("{/garlevex:goodsnorms}", "");
                Match m2 = Regex.Match(CallalorLrCateGory, CallalorLrGgsxLr);
                CallalorLrandPand = m2.ToString();

                // Newlines inside the row template are dropped and one "\n" is appended, so each
                // generated row ends on its own line.
                outspace = CallalorLrandPand.Replace("{goodsnorms:beltedor}", "").Replace(CallalorBqNr3, "").Replace("\n", "") + "\n";

                // CallalorBl holds the name of a CallalorGgzh column and is later pasted into SQL
                // as a column identifier; rows come back in CallalorPl order, which sets the
                // output order of groups.
                strSql = "select CallalorMc,CallalorBl,CallalorId From " + AllVar.SjkQz() + "CallalorGgsx where CallalorGglx='" + AGgsxCpgg +
                        "' and CallalorLb=0 order by CallalorPl asc";

                using (DataTable dt3 = AldaRaData.GetDataTable(strSql))
                {
                    foreach (DataRow dr3 in dt3.Rows)
                    {
                        CallalorBqMc = dr3[0].ToString();
                        CallalorBqValue = dr3[1].ToString();
                        CallalorBqId = dr3[2].ToString();

                        //数据库判断字段是否在附加内容
                        strSql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorGgzh where " + CallalorBqValue + ">0 and CallalorWz=" + CallalorId;
                        // A group is kept only when this page has a CallalorGgzh row with a
                        // positive value in that group's column; other groups add nothing.
                        if (AldaRaData.CountCmd(strSql) > 0)
                        {
                            // Callalor_Sql, outdonforlr and outgare are parallel comma lists:
                            // index k in each refers to the same group, so a comma inside a group
                            // name would shift every later index.
                            if (string.IsNullOrEmpty(Callalor_Sql))
                            {
                                Callalor_Sql = CallalorBqValue;
                                outdonforlr = CallalorBqMc;
                                outgare = CallalorBqId;
                                outkey = CallalorBqValue + ">0";
                            }
                            else
                            {
                                Callalor_Sql = Callalor_Sql + "," + CallalorBqValue;
                                outdonforlr = outdonforlr + "," + CallalorBqMc;
                                outgare = outgare + "," + CallalorBqId;
                                outkey = outkey + " and " + CallalorBqValue + ">0"; //键值
                            }

                            // The first entry is added without a comma, and later ones only when
                            // their text is not already in the list.
                            if (outsbpre.Length.Equals(0))
                            {
                                outsbpre.Append(CallalorBqValue);
                            }
                            else
                            {
                                if (outsbpre.ToString().IndexOf(CallalorBqValue).Equals(-1))
                                {
                                    outsbpre.Append("," + CallalorBqValue);
                                }
                            }
                        }

                    }
                }

                // Each pass re-splits the lists; the Length test stops the loop when no group
                // qualified, because splitting "" still yields one empty entry.
                for (int k = 0; outdonforlr.Length > 0 && k < outdonforlr.Split(',').Length; k++)
                {
                    // Selects the options of group k: rows whose CallalorLb is the group id and
                    // whose id appears in the group's column for this page.
                    strSql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorGgsx where " +
                             "CallalorLb=" + outgare.Split(',')[k] +
                             " and CallalorId in (select " + Callalor_Sql.Split(',')[k] + " from " + AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + CallalorId +
                             ")";
                    using (DataTable dt1 = AldaRaData.GetDataTable(strSql))
                    {
                        if (dt1.Rows.Count > 0)
                        {
                            // The block body is copied once per group, with [goodsnorms:name] set
                            // to that group's name.
                            DonoutLrGgsxz = CallalorLrCateGory.Replace("[goodsnorms:name]", outdonforlr.Split(',')[k]);
                            outsql = "";
                            // Row numbers start at 1, so after the loop num-1 is the row count:
                            // three options give [goodsnorms:i] values 1, 2, 3 and [goodsnorms:zs]
                            // 3.
                            num = 1;
                            foreach (DataRow dr1 in dt1.Rows)
                            {
                                CallalorBqMc = dr1[0].ToString();
                                CallalorBqValue = dr1[1].ToString();
                                outline = outspace.Replace("[goodsnorms:i]", num.ToString());
                                outline = outline.Replace("[goodsnorms:id]", CallalorBqMc);
                                outline = outline.Replace("[goodsnorms:mc]", CallalorBqValue);
                                outsql += outline;
                                num++;
                            }
                            // [goodsnorms:zs] is replaced only inside the generated rows, not
                            // elsewhere in the block body.
                            outsql = outsql.Replace("[goodsnorms:zs]", (num - 1).ToString());
                        }
                        else
                        {
                            // A group without options adds nothing, since the later Replace calls
                            // on "" leave it empty.
                            DonoutLrGgsxz = "";
                        }
                    }
                    // The inner template is swapped for the generated rows; the length check
                    // matters because string.Replace throws when the value to find is empty.
                    if (CallalorLrandPand.Length > 0) DonoutLrGgsxz = DonoutLrGgsxz.Replace(CallalorLrandPand, outsql);
                    // [goodsnorms:value] receives the group's column name from the same index k.
                    DonoutLrGgsxz = DonoutLrGgsxz.Replace("[goodsnorms:value]", Callalor_Sql.Split(',')[k]);
                    // outvalue is cleared at the start of each block, so a later goodsnorms block
                    // is replaced only by its own output.
                    outvalue += DonoutLrGgsxz;
                }

                // string.Replace swaps every identical copy of the block at once, so repeated
                // blocks are filled in one pass.
                CallalorLr = CallalorLr.Replace(CallalorLrGgsx, outvalue);
                m1 = Regex.Match(CallalorLr, CallalorBqNr2);
                CallalorLrGgsx = m1.ToString();
                if (CallalorLrGgsx.Length > CallalorLrGgsx.IndexOf(CallalorBqNrOut) + CallalorBqNrOut.Length)
                {
                    CallalorLrGgsx = CallalorLrGgsx.Substring(0, CallalorLrGgsx.IndexOf(CallalorBqNrOut) + CallalorBqNrOut.Length);
                }

                //将已添加过字段的参数放在这里
                CallalorLr = CallalorLr.Replace("{goodsnorms:goodsfield}", outsbpre.ToString());
            }
            return CallalorLr;
        }

        /// <summary>
        /// 专辑list视频播放器
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexListVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorLrCodeMin = Hegr.Dyj.ToString();
            string CallalorLrCodeSpe = Hegr.Dej.ToString();
            string CallalorLrCodeValue = Hegr.Dsj.ToString();
            // Used when the tag has no did= value or did=0.
            string CallalorId = Hegr.Did.ToString();
            string CallalorLrCodeMax = Hegr.Dym.ToString();
            // Hegr.Dzj is compared with each row id to decide which entry gets the checked class.
            string CallalorLrCodeContent = Hegr.Dzj.ToString();
            string CallalorLrCodeOptions = Hegr.Dlr.ToString();
            string CallalorLrCodeNumber = Hegr.Dzl.ToString();
            string CallalorLrCodeTypes = Hegr.Dzt.ToString();
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            string SysSpace = Hegr.Space;
            string strSql, CallalorBqNr, CallalorBqNrOut, outdonforlr, outhref, outvalue = "", outstatic;
            string CallalorBqNrValue = "0";
            string CallalorBqNrOutLink = "";
            Match m9, m10;
            string outstatictemp;

            string outclass = "";
            string outchecked = "";
            string outClassType, outcheckeda, outcheckedb;
            // Base file name to which "?Dzj=" and each row id are appended to build that entry's
            // link.
            string outspacetemp = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile();
            // num is not reset between blocks, so it counts rows over all blocks in this call.
            int num = 0;
            outdonforlr = "";
            CallalorBqNrOut = "{/garlevex:listvideo}";
            // The opening pattern has no closing brace, so attributes written inside the opening
            // tag are part of the match.
            CallalorBqNr = @"{garlevex:listvideo[\D|\d]+" + CallalorBqNrOut;
            Match m1 = Regex.Match(CallalorLr, CallalorBqNr);
            outhref = m1.ToString();
            if (outhref.Length > outhref.IndexOf(CallalorBqNrOut) + CallalorBqNrOut.Length)
            {
                outhref = outhref.Substring(0, outhref.IndexOf(CallalorBqNrOut) + CallalorBqNrOut.Length);
            }

            while (m1.Success && outdonforlr.IndexOf(outhref) == -1)
            {
                // \w+ keeps only letters, digits and underscores; a missing attribute gives
                // class="".
                m9 = Regex.Match(outhref, "class=(\\w+)");
                outclass = "class=\"" + m9.ToString().Replace("class=", "") + "\"";
                m9 = Regex.Match(outhref, "checked=(\\w+)");
                // The checked value is emitted as a class attribute too: checked=on yields
                // class="on".
                outchecked = "class=\"" + m9.ToString().Replace("checked=", "") + "\"";
                m9 = Regex.Match(outhref, "did=(\\w+)");
                CallalorBqNrValue = m9.ToString().Replace("did=", "");
                // . does not match newlines and .* is greedy, so this spans the first "{" to the
                // last "}" on one line, which is the opening tag when the body starts on a new
                // line.
                m9 = Regex.Match(outhref, "{(.*)}");
                CallalorBqNrOutLink = m9.ToString();
                // did=0, or a tag without did=, means the current page's id.
                if (CallalorBqNrValue == "0" || CallalorBqNrValue == "")
                {
                    CallalorBqNrValue = CallalorId;
                }

                // Each CallalorZjLr row gives id, title and CallalorMs, which fills
                // [listvideo:videourl].
                strSql = "select CallalorId,CallalorBt,CallalorMs from " + AllVar.SjkQz() + "CallalorZjLr where CallalorWz=" + CallalorBqNrValue;
                // The body is the block with the opening tag and the closing tag removed.
                outstatic = outhref.Replace(CallalorBqNrOutLink, "").Replace(CallalorBqNrOut, "");

                using (DataTable dt = AldaRaData.GetDataTable(strSql))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        num++;
                        string outBqNrOutValue = dr[0].ToString();
                        string outname = dr[1].ToString();
                        string outBqNrOutLinkValue = dr[2].ToString();
                        // SetUrlValue receives the base file plus the row id, e.g. "?Dzj=42", and
                        // the Gh context.
                        outstatictemp = AldaRaGetSub.SetUrlValue(outspacetemp + "?Dzj=" + outBqNrOutValue, Gh, "");
                        // When Gh._boolDonforsitehtml is set, every row after the first gets the
                        // id inserted before ".html": "video.html" with id 42 becomes
                        // "video_42.html".
                        if (num > 1 && Gh._boolDonforsitehtml)
                        {
                            outstatictemp = outstatictemp.Replace(".html", "_" + outBqNrOutValue + ".html");
                        }

                        // Only the row whose id equals Hegr.Dzj receives the checked class; every
                        // other row gets the plain class.
                        if (CallalorLrCodeContent == outBqNrOutValue)
                        {
                            outvalue += outstatic.Replace("[listvideo:outwzid]", outBqNrOutValue)
                                .Replace("[listvideo:outlink]", outstatictemp)
                                .Replace("[listvideo:donformc]", outname)
                                .Replace("[listvideo:videourl]", outBqNrOutLinkValue).Replace("[classname]", outchecked);
                        }
                        else
                        {
                            outvalue += outstatic.Replace("[listvideo:outwzid]", outBqNrOutValue)
                                .Replace("[listvideo:outlink]", outstatictemp)
                                .Replace("[listvideo:donformc]", outname)
                                .Replace("[listvideo:videourl]", outBqNrOutLinkValue).Replace("[classname]", outclass);
                        }
                    }
                }

                // Replaces every identical copy of this block with the generated entries.
                CallalorLr = CallalorLr.Replace(outhref, outvalue);
                // Cleared so the next block's output does not start with this block's entries.
                outvalue = "";
                m1 = Regex.Match(CallalorLr, CallalorBqNr);
                outhref = m1.ToString();
                if (outhref.Length > outhref.IndexOf(CallalorBqNrOut) + CallalorBqNrOut.Length)
                {
                    outhref = outhref.Substring(0, outhref.IndexOf(CallalorBqNrOut) + CallalorBqNrOut.Length);
                }

            }

            return CallalorLr;
        }



    }
}
