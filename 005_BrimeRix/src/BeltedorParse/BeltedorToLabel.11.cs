/*
 * Expands template placeholders in a page string into rendered HTML. It finds tags with regular
 * expressions, looks up rows through AldaRaData, and splices the results back into the text. Each
 * public method takes the current string plus the request entity Hegr and Gh, handles one tag
 * family and returns the rewritten string, so a caller can run them one after another over the
 * same page. The block tags (taglist, parameter, publicpage, websitelanguage) share one loop:
 * match the first opening tag through a closing marker, cut the match back to the first closing
 * marker, render the inner template once per row, replace the block, then search again until no
 * block is left. Table names are prefixed with TalraRa.AllVar.SjkQz(), and language-bound queries
 * filter on Gh.BeltedorNowLanguageCode. No state is kept between calls; everything lives in
 * locals.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using TalraRa;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorSys;
using TalraRa.BeltedorEnum;
using FennoNor;
using TalraRa.BeltedorInterface;
using AldaRaSub;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// 解析器
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// 处理内容管理器
        /// </summary>
        /// <param name="CallalorLr">内容字符</param>
        /// <param name="Hegr">请求实体</param>
        /// <returns>返回替换好的字符</returns>
        public string GarleVexContentListLabel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string jieguozifuchuan, biaoqian;
            int i;
            string nd = "";
            biaoqian = "{contenttitle:";
            // Group 1 captures the word characters after "{contenttitle:" and is put straight into
            // the query; for example "{contenttitle:12}" looks up CallalorId=12 in the current
            // language and is replaced by that row's CallalorMc.
            MatchCollection matchCollection1 = Regex.Matches(CallalorLr, "\\{contenttitle:(\\w+)}");
            if (matchCollection1.Count > 0)
            {
                for (i = 0; i < matchCollection1.Count; i++)
                {
                    jieguozifuchuan = matchCollection1[i].Groups[1].Value;
                    // The count runs before the value lookup, so an ID with no row for the current
                    // language is left in the text as the raw placeholder instead of being
                    // blanked.
                    if (AldaRaData.CountCmd("select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + jieguozifuchuan + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'") > 0)
                    {
                        nd = AldaRaData.GetFieldValue("select CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + jieguozifuchuan + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'", "CallalorMc");
                        // string.Replace swaps every occurrence, so duplicate placeholders with
                        // the same ID are all filled on the first match, and later matches in the
                        // collection find nothing left to replace.
                        CallalorLr = CallalorLr.Replace(biaoqian + jieguozifuchuan + "}", nd);
                    }
                }
            }
            biaoqian = "{contentdemo:";
            // The search runs on the string already rewritten by the title pass, so titles are
            // substituted before demo bodies.
            matchCollection1 = Regex.Matches(CallalorLr, "\\{contentdemo:(\\w+)}");
            if (matchCollection1.Count > 0)
            {
                for (i = 0; i < matchCollection1.Count; i++)
                {
                    jieguozifuchuan = matchCollection1[i].Groups[1].Value;
                    if (FennoNor.AldaRaData.CountCmd("select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + jieguozifuchuan + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'") > 0)
                    {
                        // The same query serves both GetFieldValue calls below, one per column:
                        // CallalorLr for the body and CallalorHtml for the format flag.
                        string sql = "select CallalorLr,CallalorHtml from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + jieguozifuchuan + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                        nd = AldaRaData.GetFieldValue(sql, "CallalorLr");
                        // Links are added to the body before any HTML decoding, so the decode step
                        // below also applies to markup that DoConentAddLink inserted.
                        nd = BeltedorDataProcess.DoConentAddLink(nd, Gh);
                        // When the CallalorHtml value converts to 2, the stored body is treated as
                        // encoded text: it is HTML-decoded and its line breaks become <br> tags.
                        if (AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sql, "CallalorHtml")) == 2)
                        {
                            // HttpContext.Current is null outside an ASP.NET request, so this
                            // branch needs a live request context.
                            nd = HttpContext.Current.Server.HtmlDecode(nd);
                            // In C# "\b" is the backspace character; the pair "\b\n" is replaced
                            // first so it yields one <br> rather than two.
                            nd = nd.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                        }
                        CallalorLr = CallalorLr.Replace(biaoqian + jieguozifuchuan + "}", nd);
                    }
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 页面调用本软件的函数的TAGS标签，可以把字符解释为函数
        /// </summary>
        /// <param name="CallalorLr">内容字符</param>
        /// <param name="Hegr">请求实体</param>
        /// <returns>返回替换好的字符</returns>
        public string GarleVexTagList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string zifuchuan1lr, zifuchuan1, zifuchuan2lr;
            string tagsurll = "";
            string sxzd = "";
            string dh = "";
            string sttsz = "";
            string stssz = "";
            string stjpxh = "";
            string tagsmcc = "";
            string tagslinkurl = "";
            string YydhWhere = "";
            string wcwz1 = "";
            int num_i = 0;
            //*先匹配全部标签替换后，再匹配
            zifuchuan2lr = "{/aldara:taglist}";
            // "[\D|\d]+" matches any character, newlines included, and is greedy, so the match
            // runs from the first "{aldara:taglist" to the last "{/aldara:taglist}"; with blocks A
            // and B it spans both, and the cut below keeps only A.
            zifuchuan1 = "{aldara:taglist[\\D|\\d]+" + zifuchuan2lr;
            Match match1 = Regex.Match(CallalorLr, zifuchuan1);
            zifuchuan1lr = match1.ToString();
            // This cuts the match back to the end of the first closing marker so that each pass of
            // the loop handles exactly one block.
            if (zifuchuan1lr.Length > zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length)
            {
                zifuchuan1lr = zifuchuan1lr.Substring(0, zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);
            }
            // Each pass rewrites one block and searches the text again; the loop ends once no
            // opening tag followed by a closing marker remains.
            while (match1.Success && wcwz1.IndexOf(zifuchuan1lr) == -1) //=-1表示没有特殊标签了
            {
                int num_j = 0;
                // "." does not match newlines, so this picks up the opening tag when it sits on
                // its own line.
                sxzd = Regex.Match(zifuchuan1lr, "{(.*)}").ToString();
                // When the whole block is on one line, the greedy "{(.*)}" swallows it completely,
                // so the opening tag is recovered as the text up to the first '}'.
                if (sxzd == zifuchuan1lr.Trim())
                {
                    sxzd = zifuchuan1lr.Split('}')[0] + "}";
                }
                // Turns the tags=[...] attribute into a comma list: "tags=[red|blue green]"
                // becomes "red|blue green", then "red,blue green", then "red,blue,green".
                tagsmcc = Regex.Match(zifuchuan1lr, @"tags=\[(.*)]").ToString().Replace("tags=[", "").Replace(";", "").Trim()
                            .Replace("]", "").Replace("|", ",").Replace(";", ",").Replace(" ", ",").Replace(".", ",").Replace("。", ",")
                            .Replace("，", ",").Replace(" ", ",");//把数组转为逗号分开
                // dh is the per-row template, the block with its opening tag and closing marker
                // removed; it is copied once for each output row.
                dh = zifuchuan1lr.Replace(sxzd, "").Replace(zifuchuan2lr, "");//这里去除数据替换用的字符
                // The block always begins with "{aldara:taglist", so "tags=" can never sit at
                // index 0, and any occurrence selects the fixed-list branch over the database
                // branch.
                if (zifuchuan1lr.IndexOf("tags=") > 0)
                {
                    // A list must be longer than one character; "tags=[a]" leaves "a", falls into
                    // the else branch and renders nothing.
                    if (tagsmcc.Trim().Length > 1)//从标签列表i
                    {
                        // The trailing slash is removed so that each tag name can be appended to
                        // this base link directly.
                        tagslinkurl = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?get=3&donforgjc=", Gh, "");
                        if (tagslinkurl.Substring(tagslinkurl.Length - 1, 1).Equals("/"))//最后是/情况下去掉/
                        {
                            tagslinkurl = tagslinkurl.Substring(0, tagslinkurl.Length - 1);
                        }
                        string[] aas = tagsmcc.Split(',');
                        for (int i = 0; i < aas.Length; i++)
                        {
                            if (aas[i].Trim().Length > 0)
                            {
                                // The title gets the name as split, while the link gets the
                                // trimmed name.
                                tagsurll += dh.Replace("[taglist:title]", aas[i])
                                .Replace("[taglist:link]", tagslinkurl + aas[i].Trim())
                                    .Replace("[taglist:zero]", num_j.ToString()).Replace("[taglist:one]", (num_j + 1).ToString());
                            }
                            // num_j also advances for empty entries, so positions count blanks:
                            // "a,,b" gives b zero=2 and one=3.
                            num_j++;
                        }
                    }
                    else//从tags里统整体查询
                    {
                        tagsurll = "";
                    }
                }
                else
                {
                    #region 取出sql,时间查询部分语句
                    // In the database branch only rows with CallalorKqzt=1 in the current language
                    // are listed.
                    YydhWhere = " where CallalorKqzt=1 and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    // code= chooses the filter: "0", "1" and "2" match CallalorSslx exactly, "9"
                    // means CallalorSslx>0, and any other word is compared with CallalorCode.
                    stjpxh = AldaRaFun.AldaRaObjectToString(Regex.Match(zifuchuan1lr, "code=(\\w+)")).Replace("code=", "");
                    if (stjpxh.Trim().Length > 0)
                    {
                        switch (stjpxh)
                        {
                            case "0":
                                YydhWhere += " and CallalorSslx=0";
                                break;
                            case "1":
                                YydhWhere += " and CallalorSslx=1";
                                break;
                            case "2":
                                YydhWhere += " and CallalorSslx=2";
                                break;
                            case "9":
                                YydhWhere += " and CallalorSslx>0";
                                break;
                            default:
                                YydhWhere += " and CallalorCode='" + stjpxh + "'";
                                break;
                        }
                    }
                    // initial= adds an exact match on CallalorSzm when present.
                    string szm = AldaRaFun.AldaRaObjectToString(Regex.Match(zifuchuan1lr, "initial=(\\w+)")).Replace("initial=", "");
                    if (szm.Trim().Length > 0)
                    {
                        YydhWhere += " and CallalorSzm='" + szm + "'";
                    }

                    //取出排序变量
                    sttsz = Regex.Match(zifuchuan1lr, "order=(\\w+)").ToString().Replace("order=", "");
                    // With no order= or sort= attribute the clause becomes order by CallalorSszs
                    // desc; both values are limited to word characters by their regex.
                    if (sttsz.Trim().Length == 0)
                    {
                        sttsz = " CallalorSszs";
                    }
                    stssz = Regex.Match(zifuchuan1lr, "sort=(\\w+)").ToString().Replace("sort=", "");
                    if (stssz.Trim().Length == 0)
                    {
                        stssz = " desc ";
                    }
                    YydhWhere += " order by " + sttsz + " " + stssz;
                    //*-取出显示总记录数
                    num_i = AldaRaFun.AldaRaGetNum(Regex.Match(zifuchuan1lr, "num=(\\w+)").ToString().Replace("num=", ""));
                    // A missing or zero num= caps the list at 50 rows.
                    if (num_i.Equals(0))
                    {
                        num_i = 50;
                    }
                    #endregion 
                    // num_i is passed twice, once with the Top type placed right after select and
                    // once with the Limit type appended after the order clause.
                    using (DataTable dataTable1 = FennoNor.AldaRaData.GetDataTable("select " + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(num_i, 1, BeltedorMainEnum.BeltedorDataType.Top, 1) +
                        " CallalorGjcmc,CallalorZxdz,CallalorSxsj,CallalorDjzs,CallalorSszs from " + TalraRa.AllVar.SjkQz() + "CallalorTagsLr " + YydhWhere +
                        TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(num_i, 1, BeltedorMainEnum.BeltedorDataType.Limit, 1)))
                    {
                        if (dataTable1.Rows.Count > 0)
                        {
                            int num_i2 = 0;
                            foreach (DataRow dataRow1 in dataTable1.Rows)
                            {
                                string tagsmc = dataRow1["CallalorGjcmc"].ToString();
                                string tagsurlm = dataRow1["CallalorZxdz"].ToString();
                                // Links shorter than 5 characters are replaced by a default link
                                // template that carries the tag-name placeholder.
                                if (tagsurlm.Trim().Length < 5)
                                {
                                    tagsurlm = "default.aspx?get=3&donforgjc=[hdhcmstagsname]";
                                }
                                // Both name placeholders in the link template are filled with the
                                // tag name.
                                string tagsurlm2 = tagsurlm.Replace("[hdhcmstagsname]", tagsmc).Replace("[hdhcmsthistags]", tagsmc);
                                // Each row fills a copy of dh, including the CallalorSxsj,
                                // CallalorDjzs and CallalorSszs columns; zero and one give the row
                                // position starting at 0 and at 1.
                                tagsurll += dh.Replace("[taglist:title]", tagsmc)
                                    .Replace("[taglist:sxsj]", dataRow1["CallalorSxsj"].ToString())
                                    .Replace("[taglist:djzs]", dataRow1["CallalorDjzs"].ToString())
                                    .Replace("[taglist:sszs]", dataRow1["CallalorSszs"].ToString())
                                    .Replace("[taglist:link]", tagsurlm2)
                                    .Replace("[taglist:zero]", num_i2.ToString())
                                    .Replace("[taglist:one]", (num_i2 + 1).ToString());
                                num_i2++;
                            }
                        }
                        else
                        {
                            tagsurll = "";
                        }
                    }
                }
                // Every copy of this exact block text is replaced at once, so identical blocks are
                // rendered together in one pass.
                CallalorLr = CallalorLr.Replace(zifuchuan1lr, tagsurll);
                // tagsurll is built with +=, so it must be cleared here or the next block would
                // carry this block's output.
                tagsurll = "";
                match1 = Regex.Match(CallalorLr, zifuchuan1);
                zifuchuan1lr = match1.ToString();
                if (zifuchuan1lr.Length > zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length)
                {
                    zifuchuan1lr = zifuchuan1lr.Substring(0, zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 参数方式列表处理
        /// </summary>
        /// <param name="CallalorLr">内容字符</param>
        /// <param name="Hegr">请求实体</param>
        /// <returns>返回替换好的字符</returns>
        public string GarleVexParameter(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Request values are read into strings first; Did serves below as the fallback content
            // id.
            string Dyj = Hegr.Dyj.ToString();
            string Dej = Hegr.Dej.ToString();
            string Dsj = Hegr.Dsj.ToString();
            string Did = Hegr.Did.ToString();
            string Dym = Hegr.Dym.ToString();
            string Dzj = Hegr.Dzj.ToString();
            string Dlr = Hegr.Dlr.ToString();
            string Dzl = Hegr.Dzl.ToString();
            string Dzt = Hegr.Dzt.ToString();
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            var Space = Hegr.Space;


            string zifuchuan1lr;
            string SQLZF;
            string zifuchuan1, zifuchuan2lr;
            string sztz = "";
            string ststh = "0";
            string dongqid = "0";
            Match match1;
            string xmm="";
            string xmz="";
            string jgzfc;
            string jgnr = "";
            string YydhWhere = "";

            zifuchuan2lr = "{/aldara:parameter}";
            // This uses the same greedy any-character pattern as the taglist loop, and it is cut
            // back to the first closing marker in the same way.
            zifuchuan1 = "{aldara:parameter[\\D|\\d]+" + zifuchuan2lr;
            match1 = Regex.Match(CallalorLr, zifuchuan1);
            zifuchuan1lr = match1.ToString();
            if (zifuchuan1lr.Length > zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length)
            {
                zifuchuan1lr = zifuchuan1lr.Substring(0, zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);
            }
            while (match1.Success & sztz.IndexOf(zifuchuan1lr) == -1)
            {
                zifuchuan1lr = zifuchuan1lr.Substring(0, zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);

                // jgzfc is the opening tag; when the block is on one line the greedy match covers
                // it all, so it is cut at the first '}'.
                jgzfc = Regex.Match(zifuchuan1lr, "{aldara:parameter(.*)}").ToString();
                if (jgzfc == zifuchuan1lr.Trim())
                {
                    jgzfc = zifuchuan1lr.Split('}')[0] + "}";
                }
                // SQLZF is the per-row template between the opening tag and the closing marker.
                SQLZF = zifuchuan1lr.Replace(jgzfc, "").Replace(zifuchuan2lr, "");//这里去除数据替换用的字符
                // Both values are reset for each block; "0" means no row cap and no explicit id.
                ststh = "0";
                dongqid = "0";
                // The presence checks look only at the opening tag, which starts with
                // "{aldara:parameter" and so never holds these names at index 0. The values
                // themselves are read from the first match anywhere in the block.
                if (jgzfc.IndexOf("num=") > 0)
                {
                    ststh = AldaRaFun.AldaRaGetNum(Regex.Match(zifuchuan1lr, "num=(\\w+)").ToString().Replace("num=", "")).ToString();
                }
                if (jgzfc.IndexOf("id=") > 0)
                {
                    dongqid = AldaRaFun.AldaRaGetNum(Regex.Match(zifuchuan1lr, "id=(\\w+)").ToString().Replace("id=", "")).ToString();
                }

                // A block without id= uses the request's Did; for example, "{aldara:parameter
                // num=3}" with Did 42 lists at most 3 rows of CallalorLrid=42.
                if (dongqid == "0")
                {
                    dongqid = Did;
                }
                // The id is normalized through AldaRaGetNum before it is put into the SQL text.
                dongqid = AldaRaFun.AldaRaGetNum(dongqid).ToString();
                YydhWhere = "select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + dongqid;
                if (AldaRaData.CountCmd(YydhWhere) > 0)
                {
                    // With no cap, every row for the id is read; both forms sort by CallalorPl
                    // ascending.
                    if (ststh == "0")
                    {
                        YydhWhere = "select CallalorXmm,CallalorXmz from " + TalraRa.AllVar.SjkQz() + "CallalorLrcs where CallalorLrid="
                        + dongqid + " Order By CallalorPl asc";
                    }
                    else
                    {
                        YydhWhere = "select " + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaFun.AldaRaGetNum(ststh), 1, BeltedorMainEnum.BeltedorDataType.Top, 1) + " CallalorXmm,CallalorXmz from "
                        + TalraRa.AllVar.SjkQz() + "CallalorLrcs where CallalorLrid=" + dongqid
                        + " Order By CallalorPl asc" + TalraRa.BeltedorSqlAcsFun.BeltedorGetPageTopRecord(AldaRaFun.AldaRaGetNum(ststh), 1, BeltedorMainEnum.BeltedorDataType.Limit, 1);
                    }
                    using (DataTable dataTable1 = FennoNor.AldaRaData.GetDataTable(YydhWhere))
                    {

                        int dtbq = 0;
                        // Columns are read by index, so the order CallalorXmm, CallalorXmz in the
                        // select must be kept; each row fills one copy of SQLZF.
                        foreach (DataRow dataRow in dataTable1.Rows)
                        {
                            xmm = dataRow[0].ToString();
                            xmz = dataRow[1].ToString();
                            jgnr += SQLZF.Replace("[parameter:donforxmm]", xmm).Replace("[parameter:donforxmz]", xmz)
                                .Replace("[parameter:countone]", (dtbq + 1).ToString()).Replace("[parameter:countzero]", dtbq.ToString());
                            dtbq++;
                        }
                    }
                }
                else
                {
                    // jgnr is empty at this point because it is cleared after every block, so a
                    // block whose id has no rows is removed from the text.
                    jgnr = jgnr.Replace("[parameter:donforxmm]", "").Replace("[parameter:donforxmz]", "").Replace("[parameter:countone]", "1").Replace("[parameter:countzero]", "0");
                }
                CallalorLr = CallalorLr.Replace(zifuchuan1lr, jgnr);
                // jgnr accumulates with +=, so it is cleared before the next block is rendered.
                jgnr = "";
                match1 = Regex.Match(CallalorLr, zifuchuan1);
                zifuchuan1lr = match1.ToString();
                if (zifuchuan1lr.Length > zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length)
                {
                    zifuchuan1lr = zifuchuan1lr.Substring(0, zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 参数列表统计
        /// </summary>
        /// <param name="CallalorLr">内容字符</param>
        /// <param name="Hegr">请求实体</param>
        /// <returns>返回替换好的字符</returns>
        public string GarleVexParameterCount(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string zifuchuan1, biaoqian;
            int i;
            string nd = "";
            biaoqian = "{parametercount:";
            // Each "{parametercount:ID}" is replaced by the number of rows in the parameter table
            // for that id, and 0 is written too.
            MatchCollection matchCollection1 = Regex.Matches(CallalorLr, "\\{parametercount:(\\w+)}");
            if (matchCollection1.Count > 0)
            {
                for (i = 0; i < matchCollection1.Count; i++)
                {
                    zifuchuan1 = matchCollection1[i].Groups[1].Value;
                    // The replacement key is rebuilt from the normalized value, so only
                    // placeholders whose text equals that value are replaced.
                    zifuchuan1 = AldaRaFun.AldaRaGetNum(zifuchuan1).ToString();
                    nd = AldaRaData.CountCmd("select count(1) from " + TalraRa.AllVar.SjkQz() + "CallalorLrcs   where CallalorLrId=" + zifuchuan1).ToString();
                    CallalorLr = CallalorLr.Replace(biaoqian + zifuchuan1 + "}", nd);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 公用翻页处理
        /// </summary>
        /// <param name="CallalorLr">内容字符</param>
        /// <param name="Hegr">请求实体</param>
        /// <returns>返回替换好的字符</returns>
        public string BeltedorPubPublicPage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string lrchuan, zifuchuan1, zifuchuan2lr;
            string SQLZF = "";
            string sztz = "";
            string YemXs;
            // Hegr.Dym is the current page number; nsym is its string form and is compared with
            // page numbers below.
            int tsth = Hegr.Dym;
            string nsym = tsth.ToString();
            Match match1;
            string FYurl, fanyetsth;
            int dqym, hzyx, YmSze;
            dqym = 0;
            hzyx = 0;
            YmSze = 0;
            lrchuan = "";
            FYurl = "";
            zifuchuan2lr = "{/aldara:publicpage}";
            zifuchuan1 = "{aldara:publicpage[\\D|\\d]+" + zifuchuan2lr;
            match1 = Regex.Match(CallalorLr, zifuchuan1);
            YemXs = match1.ToString();
            if (YemXs.Length > YemXs.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length)
            {
                YemXs = YemXs.Substring(0, YemXs.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);
            }
            // This uses the same block loop as the other tags; each pass renders one publicpage
            // block, including its nested pagenum sub-blocks.
            while (match1.Success & sztz.IndexOf(YemXs) == -1)
            {
                //*好了，解释TAGS原样内容1
                tsth = Hegr.Dym;
                nsym = tsth.ToString();
                // SQLZF here is the opening tag; it is stripped from the output and supplies the
                // records= value.
                SQLZF = Regex.Match(YemXs, "{(.*)}").ToString();
                // The regex needs a space after the value, so "tourl=x" is found only when
                // followed by a space; the result is cut at the first comma or space.
                FYurl = Regex.Match(YemXs, "tourl=(.*) ").ToString().Split(',')[0].Replace("tourl=", "").Split(' ')[0];
                dqym = AldaRaFun.AldaRaGetNum(Regex.Match(YemXs, "num=(.*) ").ToString().Split(',')[0].Replace("num=", "").Split(' ')[0]);
                // records= is the total record count, read from the opening tag; a trailing '}' is
                // removed in case it directly follows the number.
                YmSze = AldaRaFun.AldaRaGetNum(Regex.Match(SQLZF, "records=[\\s\\S]*.}").ToString().Split(',')[0].Replace("records=", "").Split(' ')[0].Replace("}", ""));
                // Ceiling division gives the page count: records=45, num=10 gives 44/10+1=5. With
                // records=0, C# truncates -1/10 to 0, giving 1. A zero num= also gives 1.
                hzyx = dqym > 0 ? (YmSze - 1) / dqym + 1 : 1;
                // First and last links point to page 1 and page hzyx.
                string syurl = ((FYurl + "&Dym=1"));//*首页网址
                string fyurl = "";
                string nyurl = "";
                string wyurl = ((FYurl + "&Dym=" + hzyx));//*尾页网址
                // The previous link is clamped to page 1 and the next link to the last page; for
                // example, Dym=5 with 5 pages gives previous 4 and next 5.
                if (Hegr.Dym < 2)
                {
                    fyurl = (FYurl + "&Dym=1");
                }
                else
                {
                    fyurl = (FYurl + "&Dym=" + (Hegr.Dym - 1));
                }
                if (Hegr.Dym >= hzyx)
                {
                    nyurl = (FYurl + "&Dym=" + hzyx);
                }
                else
                {
                    nyurl = (FYurl + "&Dym=" + (Hegr.Dym + 1));
                }
                //*////好了，解释TAGS原样内容2
                lrchuan = (YemXs.Replace("[page:first]", (AldaRaGetSub.SetUrlValue(syurl, Gh, "")))
                    .Replace("[page:front]", (AldaRaGetSub.SetUrlValue(fyurl, Gh, "")))
                    .Replace("[page:next]", (AldaRaGetSub.SetUrlValue(nyurl, Gh, "")))
                    .Replace("[page:last]", (AldaRaGetSub.SetUrlValue(wyurl, Gh, "")))
                    .Replace(SQLZF, "").Replace(zifuchuan2lr, ""));//这里去除数据替换用的字符
                // The link placeholders are already resolved through SetUrlValue and the opening
                // tag is stripped; this fills the counts: total records, page count, current page
                // and page size.
                lrchuan = lrchuan.Replace("[page:recordcount]", YmSze.ToString())
                    .Replace("[page:pagecount]", hzyx.ToString()).Replace("[page:pagenow]", nsym).Replace("[page:nowcount]", dqym.ToString());

                string smzu1lr = "";
                string smzu1 = "";
                string smzu2 = "";
                string wcgz1 = "";
                string fyurl1;
                int wcgz2 = 0;
                int wcgz3 = 0;
                //*开始匹配分页数字
                smzu1lr = Regex.Match(lrchuan, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                // Each pass handles one {pagenum:N}...{/pagenum} sub-block inside the rendered
                // pager, cut back to its first closing marker, and then searches again.
                while (smzu1lr.Trim().Length > 0)
                {
                    smzu1lr = smzu1lr.Substring(0, smzu1lr.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                    smzu2 = "";
                    // smzu1 is the per-number template, without the {pagenum:N} tag and its
                    // closing marker.
                    smzu1 = smzu1lr.Replace(Regex.Match(smzu1lr, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");
                    // Optional {class:X}{ and {checked:Y} markers give the CSS classes for
                    // ordinary and current page numbers; they are removed from the template and
                    // turned into class="..." text for the [class] placeholder.
                    string wzsezz = Regex.Match(smzu1, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "").Replace("}{", "");
                    string dqssezz = Regex.Match(smzu1, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "").Replace("}", "");
                    // N is the width of the number window, the count of page links shown at once.
                    fanyetsth = (Regex.Match(smzu1lr, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", ""));
                    wcgz1 = AldaRaFun.AldaRaGetNum(fanyetsth).ToString();
                    // Windows narrower than 3 are widened to 3.
                    if (Convert.ToInt32(wcgz1) < 3)//3左右控制，可以控制显示的最大页
                    {
                        wcgz1 = "3";
                    }
                    smzu1 = smzu1.Replace("{class:" + wzsezz + "}", "").Replace("{checked:" + dqssezz + "}", "");
                    if (wzsezz.Length > 0)
                    {
                        wzsezz = " class=\"" + wzsezz + "\" ";
                    }
                    if (dqssezz.Length > 0)
                    {
                        dqssezz = " class=\"" + dqssezz + "\" ";
                    }
                    // When the window is wider than the page count, every page from 1 to the last
                    // is listed.
                    if (wcgz1 == "0")
                    {
                        wcgz2 = 1;
                        wcgz3 = Convert.ToInt32(hzyx.ToString());
                    }
                    else if (Convert.ToInt32(wcgz1) > Convert.ToInt32(hzyx.ToString()))
                    {
                        wcgz2 = 1;
                        wcgz3 = Convert.ToInt32(hzyx.ToString());
                    }
                    else if (Convert.ToInt32(nsym) >= Convert.ToInt32(hzyx.ToString()))
                    {
                        // When the current page is at or past the last page, the window ends at
                        // the last page; for example, 10 pages, N=5, page 10 gives 6..10.
                        wcgz2 = Convert.ToInt32(hzyx.ToString()) - Convert.ToInt32(wcgz1) + 1;
                        wcgz3 = Convert.ToInt32(hzyx.ToString());
                    }
                    else
                    {
                        // Otherwise the window is roughly centred on the current page, using half
                        // its width; for example, N=5 on page 4 of 10 gives zj=2 and pages 2..6.
                        int zj = Convert.ToInt32(Convert.ToInt32(wcgz1) / 2);
                        // Near the start the window is pinned to page 1; N=5 on page 2 gives
                        // 2-2=0, so pages 1..5.
                        if (Convert.ToInt32(nsym) - zj < 1)
                        {
                            wcgz2 = 1;
                            wcgz3 = wcgz2 + Convert.ToInt32(wcgz1) - 1;
                        }
                        else
                        {
                            if ((Convert.ToInt32(wcgz1) - 1) == zj)
                            {
                                wcgz2 = Convert.ToInt32(nsym) + zj;
                                wcgz3 = wcgz2 + Convert.ToInt32(wcgz1) + 1;
                            }
                            else
                            {
                                wcgz2 = Convert.ToInt32(nsym) - zj;
                                wcgz3 = wcgz2 + Convert.ToInt32(wcgz1) - 1;
                            }
                            // A window that runs past the last page is shifted back; N=5 on page 9
                            // of 10 gives 7..11, which becomes 6..10.
                            if (wcgz3 > Convert.ToInt32(hzyx.ToString()))
                            {
                                wcgz3 = Convert.ToInt32(hzyx.ToString());
                                wcgz2 = wcgz3 - Convert.ToInt32(wcgz1) + 1;
                            }
                        }
                    }
                    // Each page number in the window fills one copy of the template; the current
                    // page gets the checked class and "selected".
                    for (int counts = wcgz2; counts <= wcgz3; counts++)
                    {
                        //for循环承载数字
                        fyurl1 = (FYurl + "&DYm=" + counts);
                        if (counts.ToString() == nsym)
                        {
                            smzu2 += (smzu1.Replace("[page:url]", AldaRaGetSub.SetUrlValue(fyurl1, Gh, "")).Replace("[page:num]", counts.ToString()).Replace("[class]", dqssezz).Replace("[page:selected]", "selected"));
                        }
                        else
                        {
                            smzu2 += (smzu1.Replace("[page:url]", AldaRaGetSub.SetUrlValue(fyurl1, Gh, "")).Replace("[page:num]", counts.ToString()).Replace("[class]", wzsezz).Replace("[page:selected]", ""));
                        }
                    }
                    // The rendered numbers replace the sub-block, and the search then looks for
                    // the next pagenum sub-block.
                    lrchuan = (lrchuan.Replace(smzu1lr, smzu2));
                    smzu1lr = Regex.Match(lrchuan, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                }
                //*/插入新内容到DonforLr
                CallalorLr = (CallalorLr.Replace(YemXs, lrchuan));
                // lrchuan is cleared and the next publicpage block is searched for in the updated
                // text.
                lrchuan = "";

                match1 = Regex.Match(CallalorLr, zifuchuan1);
                YemXs = match1.ToString();
                if (YemXs.Length > YemXs.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length)
                {
                    YemXs = YemXs.Substring(0, YemXs.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// 多语言切换内容管理器
        /// </summary>
        /// <param name="CallalorLr">内容字符</param>
        /// <param name="Hegr">请求实体</param>
        /// <returns>返回替换好的字符</returns>
        public string BeltedorWebsiteLanguage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string zifuchuan1lr;
            string zifuchuan2lr;
            string zifuchuan1;

            zifuchuan2lr = "{/aldara:websitelanguage}";
            // The opening tag must be exactly "{aldara:websitelanguage}" with no attributes;
            // everything up to the first closing marker is the row template.
            zifuchuan1 = "{aldara:websitelanguage}[\\D|\\d]+" + zifuchuan2lr;
            Match match1 = Regex.Match(CallalorLr, zifuchuan1);
            zifuchuan1lr = match1.ToString();
            if (zifuchuan1lr.Length > zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length)
            {
                zifuchuan1lr = zifuchuan1lr.Substring(0, zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);
            }
            // The loop ends only when no block remains, which relies on each pass replacing the
            // block it matched.
            while (match1.Success)
            {
                string zfc, zfr, zfrz;
                zfr = zifuchuan1lr.Replace("{aldara:websitelanguage}", "").Replace(zifuchuan2lr, "");
                // One entity is reused for all rows, and every field is overwritten on each row.
                BeltedorEnCallalorYysz BeltedorPCallalorYysz = new BeltedorEnCallalorYysz();
                // Only enabled languages (CallalorSfqy=1) are listed, in CallalorPlxx order.
                string szsjk = "select CallalorYymc,CallalorYydh,CallalorSfmr,CallalorBdym from " + AllVar.SjkQz() + "CallalorYysz where CallalorSfqy=1 order by CallalorPlxx asc";
                using (DataTable dtable1 = FennoNor.AldaRaData.GetDataTable(szsjk))
                {

                    zfrz = "";
                    int jishuqi = 0;
                    foreach (DataRow dataRow2 in dtable1.Rows)
                    {
                        // The counter is incremented first, so zero is jishuqi-1 and one is
                        // jishuqi.
                        jishuqi++;
                        BeltedorPCallalorYysz.CallalorYymc = dataRow2["CallalorYymc"].ToString();
                        BeltedorPCallalorYysz.CallalorYydh = dataRow2["CallalorYydh"].ToString();
                        BeltedorPCallalorYysz.CallalorSfmr = AldaRaFun.AldaRaGetNum(dataRow2["CallalorSfmr"]);
                        BeltedorPCallalorYysz.CallalorBdym = AldaRaFun.AldaRaObjectToString(dataRow2["CallalorBdym"]);
                        // The default link is CallalorSsMl plus "m/" when Gh's directory equals
                        // SysGetSjDir, followed by default.aspx.
                        string huanyuanwz = Gh.GhCallalorBeltedor.CallalorSsMl + (Gh.BeltedorGetPcSjDir.Equals(TalraRa.AllVar.SysGetSjDir) ? "m/" : "") + "default.aspx";
                        // A configured CallalorBdym longer than 3 characters replaces the link.
                        // Otherwise a non-default language gets ?Change=code: "en" gives
                        // ".../default.aspx?Change=en". The default language links the plain page.
                        if (BeltedorPCallalorYysz.CallalorBdym.Trim().Length > 3)
                        {
                            huanyuanwz = BeltedorPCallalorYysz.CallalorBdym.Trim();
                        }
                        else if (!BeltedorPCallalorYysz.CallalorSfmr.Equals(1))
                        {
                            huanyuanwz = huanyuanwz + "?Change=" + BeltedorPCallalorYysz.CallalorYydh;
                        }

                        zfc = zfr.Replace("[websitelanguage:name]", BeltedorPCallalorYysz.CallalorYymc)
                            .Replace("[websitelanguage:code]", BeltedorPCallalorYysz.CallalorYydh)
                            .Replace("[websitelanguage:href]", huanyuanwz)
                            .Replace("[websitelanguage:zero]", (jishuqi - 1).ToString())
                            .Replace("[websitelanguage:one]", jishuqi.ToString());//这里去除数据替换用的字符
                        zfrz += zfc;
                    }
                    //*/插入新内容到DonforLr
                    CallalorLr = CallalorLr.Replace(zifuchuan1lr, zfrz);
                    dtable1.Clear();
                    dtable1.Dispose();
                }
                // The search is reset and run again on the rewritten text for the next block.
                zifuchuan1lr = "";
                zifuchuan1 = "{aldara:websitelanguage}[\\D|\\d]+" + zifuchuan2lr;
                match1 = Regex.Match(CallalorLr, zifuchuan1);
                zifuchuan1lr = match1.ToString();
                if (zifuchuan1lr.Length > zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length)
                {
                    zifuchuan1lr = zifuchuan1lr.Substring(0, zifuchuan1lr.IndexOf(zifuchuan2lr) + zifuchuan2lr.Length);
                }
            }
            return CallalorLr;
        }

    }
}
