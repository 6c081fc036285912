/*
 * Expands member tags in a page template string: single member fields, member lists read from the
 * CallalorHysj table, page navigation for those lists, and sendemail tags. Each method finds its
 * own tag blocks by regular expression, replaces them with rendered HTML and returns the new text,
 * so a caller can chain the methods. The list method and the page method each compute the member
 * count and page count on their own, with the same filter and arithmetic. Both take the current
 * page from the dym value of the request URL. The shared Gh field, prepared in the constructor,
 * supplies the prefix of the frame URLs built for sendemail tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using TalraRa;
using TalraRa.PrivaNix;
using FennoNor;
using AldaRaSub;
using System.Data;

namespace AldaRa.AppCode.ParseLabel
{
    /// <summary>
    /// 会员相关标签类HdhMemLabel
    /// 包含方法：
    /// GarleVexMemInfo(会员信息)  
    /// GarleVexMemList(会员类列表)
    /// GarleVexMemPage(会员类分页列表)
    /// GarleVexSendEmail(发送邮件标签方法)
    /// </summary>
    public class FentaToLabel
    {
        /// <summary>
        /// Created with each instance and prepared by the constructor. GarleVexSendEmail reads its
        /// CallalorSsMl value as the start of every frame URL it builds.
        /// </summary>
        GetBeltedor Gh = new GetBeltedor();
        #region 会员标签页面
        /// <summary>
        /// 会员标签页面
        /// </summary>
        public FentaToLabel()
        {
            Gh.SetValue("y");
        }

        /// <summary>
        /// 会员信息
        /// </summary>
        /// <param name="CallalorYh">编号</param>
        /// <param name="CallalorLr">正文</param>
        /// <returns></returns>
        public string GarleVexMemInfo(string CallalorYh = "", string CallalorLr = "")
        {
            // The record object is filled by passing it the CallalorYh value together with the
            // name "CallalorYh". Its _Callalor fields then supply the tag values below.
            string strCallalorLr = ""; AppStruct.FieldHyCallalorHysj FieldHyCallalorHysj = new AppStruct.FieldHyCallalorHysj();
            FieldHyCallalorHysj.setFieldCallalorHysj(CallalorYh, "CallalorYh");
            #region 信标签替换
            #region 会员中心

            // string.Replace swaps every occurrence, so a tag used several times is filled
            // everywhere. Tags not listed here are left unchanged. With the default empty
            // CallalorLr the result is empty.
            strCallalorLr = CallalorLr.Replace("{garlevex:memberxm}", FieldHyCallalorHysj._CallalorXm);
            strCallalorLr = strCallalorLr.Replace("{garlevex:memberid}", FieldHyCallalorHysj._CallalorId);
            strCallalorLr = strCallalorLr.Replace("{garlevex:memberzh}", FieldHyCallalorHysj._CallalorUser);
            strCallalorLr = strCallalorLr.Replace("{garlevex:membertx}", FieldHyCallalorHysj._CallalorTp);
            strCallalorLr = strCallalorLr.Replace("{garlevex:membersr}", FieldHyCallalorHysj._CallalorCsrq);
            strCallalorLr = strCallalorLr.Replace("{garlevex:memberzj}", FieldHyCallalorHysj._CallalorSfz);
            #endregion
            #endregion

            return strCallalorLr;
        }


        /// <summary>
        /// 会员类列表
        /// </summary>
        /// <param name="CallalorLr">正文</param>
        /// <param name="Dyj">一级ID</param>
        /// <param name="Dej">二级ID</param>
        /// <param name="Dsj">三级ID</param>
        /// <param name="Did">显示ID</param>
        /// <param name="Dym">页名</param>
        /// <param name="Dzj">增加</param>
        /// <param name="Dlr">内容</param>
        /// <param name="BeltedorGjc">关键词</param>
        /// <param name="Space">会员空间</param>
        /// <returns></returns>
        public string GarleVexMemList(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string strCallalorSql;
            string dbContent = "";
            string strHwhere = "";
            string strmone = "";
            string strzs = "";
            string strys = "";
            string strh = ""; string strhy = string.Empty;
            string Lr0=string.Empty;
            string CallalorSqlfld = " CallalorId,CallalorJcsj,CallalorYh ";
            int i = 0; string dizi = ""; string regCon = ""; string lbbq = ""; string jl = ""; string nyr = ""; string year = ""; string month = ""; string day = ""; bool Dhead = false;
            string Url = "";
            Url = HttpContext.Current.Request.Url.Query;
            Url = HttpContext.Current.Request.Url.ToString();
            // Keeps only the text after ".aspx", so "page.aspx?dym=2" leaves "?dym=2". If
            // AllVar.BeltedorWjtFgx and AllVar.BeltedorZfjFxg differ and that rest is not blank,
            // every occurrence of BeltedorZfjFxg is removed from it. Without ".aspx" the whole URL
            // is kept.
            if (Url.IndexOf(".aspx") >= 0)
            {
                Url = Url.Substring(Url.IndexOf(".aspx") + 5, Url.Length - (Url.IndexOf(".aspx") + 5)); if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg && Url.Trim().Length > 0) { Url = Url.Replace(AllVar.BeltedorZfjFxg, ""); }
            }
            string Dqym = "";


            #region 会员列表
            string strRX = "";
            strRX = "{/garlevex:memberlist}";
            // The pattern is greedy and runs to the last closing tag. The opening block is then
            // cut back to its first "{/garlevex:memberlist}" so that each pass handles exactly one
            // block.
            string strR = "{garlevex:memberlist [\\D|\\d]+" + strRX;
            Match MchlistsQz = Regex.Match(CallalorLr, strR);
            // The Dym argument is overwritten by the dym value read from the URL. Any value that
            // AldaRaGetNum does not turn into a positive number gives page 1.
            if (AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(Url, "dym")) > 0)
            {
                int Tdym = AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(Url, "dym"));
                Dym = Tdym.ToString();
            }
            else
            {
                Dym = "1";
            }

            string strM = MchlistsQz.ToString();
            // Only members whose CallalorYn is 'y' are counted or listed. The same filter is used
            // for the total count and for the rows.
            strHwhere = " where CallalorYn='y' ";
            if (strM.Length > (strM.IndexOf(strRX) + strRX.Length))
            {
                strM = strM.Substring(0, strM.IndexOf(strRX) + strRX.Length);//截取到结束标签
            }
            // dbContent collects the text of every block handled so far. The loop ends when no
            // block is left, or when the next block found has the same text as one already
            // handled. This stops it from circling on a block that its own replacement leaves in
            // place.
            while (MchlistsQz.Success && dbContent.IndexOf(strM) == -1)
            {
                // Per-block state is reset here, so the fields and paging of one block do not
                // carry into the next.
                regCon = "";
                Dhead = false;
                strM = strM.Substring(0, strM.IndexOf(strRX) + strRX.Length);//截取到结束标签
                dbContent += strM;
                #region 会员类别
                // The opening-tag match ends at the last "}" on its line. ZSmr therefore holds the
                // whole tag with its attributes.
                Match MchList = Regex.Match(strM, "{garlevex:memberlist(.*)}");
                string ZSmr = MchList.ToString();
                // num is taken from the first "num=" anywhere in the block, not only from the
                // opening tag. It becomes both the TOP count and the page size.
                int ii = AldaRaFun.AldaRaGetNum(Regex.Match(strM, "num=(\\w+)").ToString().Replace("num=", ""));
                strzs = ii.ToString();
                // sort and order are read from the opening tag only. A missing attribute gives an
                // empty string.
                lbbq = Regex.Match(ZSmr, "sort=(\\w+)").ToString().Replace("sort=", "");
                jl = Regex.Match(ZSmr, "order=(\\w+)").ToString().Replace("order=", "");
                // The order attribute supplies the column and the sort attribute supplies the
                // direction. For example, order=CallalorJcsj and sort=desc give " Order by
                // CallalorJcsj desc". Without order, no ORDER BY is added.
                strhy = jl.Length > 0 ? " Order by " + jl + " " + lbbq : "";
                // IndexOf > 0 is true for "pageno" anywhere after the opening brace. The word
                // alone, with or without a value, turns paging on.
                if (ZSmr.IndexOf("pageno") > 0)
                {
                    Dhead = true;//有分页
                }
                // ZSmr is reused as the template for each row. It is the block without its opening
                // and closing tags and without "\n" characters; "\r" characters stay.
                ZSmr = strM.Replace(MchList.ToString(), "").Replace(strRX, "").Replace("\n", "");


                // Each distinct [memberlist:callalorX] field becomes a selected column. regCon
                // collects the names as ",callalorA,callalorB", and duplicates are kept out by a
                // substring check.
                MatchCollection McCallalorYJei = Regex.Matches(strM, "\\[memberlist:callalor(\\w+)]");
                if (McCallalorYJei.Count > 0)
                {
                    for (i = 0; i < McCallalorYJei.Count; i++)
                    {
                        Match McCallalorYJeione = McCallalorYJei[i];
                        strh = McCallalorYJeione.Groups[1].Value;
                        if (McCallalorYJeione.Success && regCon.IndexOf("callalor" + strh) == -1)
                        {
                            regCon = regCon == ""
                                       ? ",callalor" + strh
                                       : regCon + ",callalor" + strh;
                        }
                    }

                }
                else
                {
                    // A block that names no [memberlist:callalorX] field is deleted. The method
                    // then returns at once, so memberlist blocks after it stay unexpanded.
                    string XJQZMR = "";
                    XJQZMR = "";
                    CallalorLr = CallalorLr.Replace(strM, XJQZMR);
                    return CallalorLr;
                }
                #endregion

                if (Dhead)
                {
                    //总页数
                    strCallalorSql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysj ";
                    strCallalorSql+= strHwhere;
                    // Total number of members under the same filter as the rows.
                    int ee = AldaRaData.CountCmd(strCallalorSql);
                    strmone = ee.ToString();
                    // strys, the page size, is set only when num is not zero, and the page
                    // division below needs it. strzs comes from an int, so removing "Top" leaves
                    // it unchanged.
                    if (strzs.Replace("Top", "").Trim() != "0")
                    {
                        strys = strzs.Replace("Top", "").Trim();
                    }
                    // Page count by ceiling division. For example, 25 members at num=10 give
                    // (25-1)/10+1 = 3 pages. No members give (0-1)/10+1 = 1, because integer
                    // division truncates toward zero. Convert.ToInt16 limits counts and page
                    // numbers to 32767; larger values throw.
                    int ff = (Convert.ToInt16(strmone.ToString()) - 1) / Convert.ToInt16(strys.ToString()) + 1;
                    strh = ff.ToString();
                    // A requested page past the end is clamped to the last page. With 3 pages,
                    // dym=5 shows page 3.
                    if (Convert.ToInt16(Dym) > Convert.ToInt16(strh.ToString()))
                    {
                        Dym = strh.ToString();
                    }

                    // Page 1 only needs the TOP num rows in the requested order.
                    if (Convert.ToInt16(Dym) == 1)
                    {
                        strCallalorSql = "select Top " + strzs + " " + CallalorSqlfld + regCon.Replace(",CallalorId", "").Replace(",CallalorJcsj", "").Replace(",CallalorYh", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                        strCallalorSql = strCallalorSql + strHwhere + strhy;
                    }
                    else
                    {
                        strCallalorSql = "select Top " + strzs + " " + CallalorSqlfld + regCon.Replace(",CallalorId", "").Replace(",CallalorJcsj", "").Replace(",CallalorYh", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                        // Later pages skip the ids of all earlier rows. For example, page 3 at 10
                        // per page takes TOP 10 rows whose CallalorId is not among the first 20
                        // ids in the same order. Pages therefore stay apart only while that order
                        // is stable.
                        Lr0 = strHwhere + " And CallalorId Not In(select Top " + ((Convert.ToInt16(Dym) - 1) * Convert.ToInt16(strys.ToString())) + " CallalorId  from " + AllVar.SjkQz() + "CallalorHysj  " + strHwhere + strhy + ") ";
                        strCallalorSql = strCallalorSql + Lr0 + strhy;
                    }


                }
                else
                {
                    // Without paging only the first num rows are taken. CallalorYh is not in this
                    // fixed column list, so the row loop can read it only if the template names it
                    // as a field.
                    strCallalorSql = "select Top " + strzs + " CallalorId,CallalorJcsj " + regCon.Replace(",CallalorId", "").Replace(",CallalorJcsj", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                    strCallalorSql+= strHwhere + strhy;
                }

                // Drops the leading comma, leaving "callalorA,callalorB". The comma test in the
                // row loop uses this to tell one field from several.
                if (regCon.IndexOf(",") == 0)
                {
                    regCon = regCon.Remove(0, 1);
                }
                DataTable dtListQZ = AldaRaData.GetDataTable(strCallalorSql);
                // The table is disposed in the finally block even if a row conversion throws part
                // way through.
                try
                {
                    // Row counter. [memberlist:count] shows it counting from 1 and
                    // [memberlist:0count] counting from 0.
                    i = 1;
                    foreach (DataRow drListQZ in dtListQZ.Rows)
                    {
                        // CallalorJcsj must parse as a date. nyr is formatted as yyyy-MM-dd, and
                        // year, month and day are cut from it, with month and day padded to two
                        // digits.
                        DateTime dt = Convert.ToDateTime(drListQZ["CallalorJcsj"].ToString());
                        nyr = dt.ToString("yyyy-MM-dd");
                        DateTime dt1 = Convert.ToDateTime(nyr);
                        year = dt1.ToString("yyyy");
                        DateTime dt12 = Convert.ToDateTime(nyr);
                        month = dt12.ToString("MM");
                        day = Convert.ToDateTime(nyr).ToString("dd");
                        string dihao = drListQZ["CallalorYh"].ToString();
                        // Each row links to the member's space page, using the member's CallalorYh
                        // as the space value.
                        string FmZL0 =BeltedorGetFun.GetDefaultFile() +"?get=4&space=" + dihao;
                        // With no comma, regCon is a single column name and is used directly.
                        // Otherwise each name in the list is looked up and filled in turn.
                        if (regCon.IndexOf(",") == -1)
                        {
                            dizi = ZSmr.Replace("[memberlist:hrefone]", AldaRaGetSub.SetUrlValue(FmZL0, "")).Replace("[memberlist:count]", i.ToString()).Replace("[memberlist:0count]", (i - 1).ToString());
                            if (regCon.IndexOf("callalortp") > -1)
                            {
                                // Fields whose name contains "callalortp" have "|n" markers removed
                                // before insertion.
                                dizi = dizi.Replace("[memberlist:" + regCon + "]", drListQZ[regCon].ToString().Replace("|n", "")); //去掉了内容的段落符

                            }
                            else
                            {

                                dizi = dizi.Replace("[memberlist:" + regCon + "]", drListQZ[regCon].ToString());
                            }
                        }
                        else
                        {
                            dizi = ZSmr.Replace("[memberlist:hrefone]", AldaRaGetSub.SetUrlValue(FmZL0, "")).Replace("[memberlist:count]", i.ToString()).Replace("[memberlist:0count]", (i - 1).ToString());
                            foreach (string shuzu in regCon.Split(new[] { ',' }))
                            {
                                if (shuzu.IndexOf("callalortp") > -1)
                                {
                                    dizi = dizi.Replace("[memberlist:" + shuzu + "]", drListQZ[shuzu].ToString().Replace("|n", "")); //去掉了内容的段落符
                                }
                                else
                                {
                                    dizi = dizi.Replace("[memberlist:" + shuzu + "]", drListQZ[shuzu].ToString());
                                }
                            }
                        }
                        // Date tags are filled after the field tags, for every row.
                        dizi = dizi.Replace("[memberlist:outsjyyr]", nyr);
                        dizi = dizi.Replace("[memberlist:outsjyear]", year);
                        dizi = dizi.Replace("[memberlist:outsjmonth]", month);
                        dizi = dizi.Replace("[memberlist:outsjday]", day);
                        // Rows are joined in query order with nothing between them.
                        Dqym += dizi;
                        i++;
                    }
                }
                finally
                {
                    if (dtListQZ != null)
                    {
                        ((IDisposable)dtListQZ).Dispose();
                    }
                }

                // String.Replace swaps every identical copy of the block at once. The search then
                // starts again on the updated text to find the next unexpanded block.
                CallalorLr = CallalorLr.Replace(strM, Dqym);
                Dqym = "";
                MchlistsQz = Regex.Match(CallalorLr, strR);
                strM = MchlistsQz.ToString();
                if (strM.Length > (strM.IndexOf(strRX) + strRX.Length))
                {
                    strM = strM.Substring(0, strM.IndexOf(strRX) + strRX.Length);//截取到结束标签
                }
            }




            #endregion
            // A block without a closing tag never matches the pattern, so it stays in the text as
            // it is.
            return CallalorLr;
        }

        /// <summary>
        /// 会员类分页列表
        /// </summary>
        /// <param name="CallalorLr">正文</param>
        /// <param name="Dyj">一级ID</param>
        /// <param name="Dej">二级ID</param>
        /// <param name="Dsj">三级ID</param>
        /// <param name="Did">显示ID</param>
        /// <param name="Dym">页名</param>
        /// <param name="Dzj">增加</param>
        /// <param name="Dlr">内容</param>
        /// <param name="BeltedorGjc">关键词</param>
        /// <param name="Space">会员空间</param>
        /// <returns></returns>
        public string GarleVexMemPage(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string strCallalorSql;
            string dbContent = "";
            string strHwhere = "";
            string strmone = "";
            string strzs = "";
            string strys = "";
            string dizi0 = "";
            string strh = "";
            string Ya = "";
            string Yb = "";
            string Yc = "";
            string Wd = "";
            string Yf = "";
            string Url = "";
            Url = HttpContext.Current.Request.Url.Query;
            Url = HttpContext.Current.Request.Url.ToString();
            // Same URL reduction as in GarleVexMemList.
            if (Url.IndexOf(".aspx") >= 0)
            {
                Url = Url.Substring(Url.IndexOf(".aspx") + 5, Url.Length - (Url.IndexOf(".aspx") + 5)); if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg && Url.Trim().Length > 0) { Url = Url.Replace(AllVar.BeltedorZfjFxg, ""); }
            }

            #region 会员列表

            string strRX = "";
            strRX = "{/garlevex:memberpage}";
            // Same block scheme as the member list, for {garlevex:memberpage} blocks. This block
            // renders page navigation only, not rows.
            string strR = "{garlevex:memberpage [\\D|\\d]+" + strRX;
            Match MchQZ = Regex.Match(CallalorLr, strR);

            // The page number is worked out here independently of GarleVexMemList. It uses the
            // same URL value and fallback, so both see the same current page.
            if (AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(Url, "dym")) > 0)
            {
                int Tdym = AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(Url, "dym"));
                Dym = Tdym.ToString();
            }
            else
            {
                Dym = "1";
            }

            string strM = MchQZ.ToString();
            strHwhere = " where CallalorYn='y' ";
            if (strM.Length > (strM.IndexOf(strRX) + strRX.Length))
            {
                strM = strM.Substring(0, strM.IndexOf(strRX) + strRX.Length);//截取到结束标签
            }

            while (MchQZ.Success && dbContent.IndexOf(strM) == -1)//循环读取列表
            {
                strM = strM.Substring(0, strM.IndexOf(strRX) + strRX.Length);//截取到结束标签
                dbContent += strM;

                #region 会员类别
                Match MchPage = Regex.Match(strM, "{garlevex:memberpage(.*)}");
                string ZSmr = MchPage.ToString();
                // The page count uses this block's own num, not the num of any list block.
                int ii = AldaRaFun.AldaRaGetNum(Regex.Match(strM, "num=(\\w+)").ToString().Replace("num=", ""));
                strzs = ii.ToString();
                strCallalorSql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysj ";
                strCallalorSql+= strHwhere ;


                int Re = AldaRaData.CountCmd(strCallalorSql);
                strmone = Re.ToString();
                if (strzs.Replace("Top", "").Trim() != "0")
                {
                    strys = strzs.Replace("Top", "").Trim();
                }
                // Same ceiling division and clamp as the list. For example, 25 members at num=10
                // give 3 pages.
                int Ri = (Convert.ToInt16(strmone.ToString()) - 1) / Convert.ToInt16(strys.ToString()) + 1;
                strh = Ri.ToString();
                if (Convert.ToInt16(Dym) > Convert.ToInt16(strh.ToString()))
                {
                    Dym = strh.ToString();
                }
                Ya = "";
                Yb = "";
                Yc = "";
                Wd = "";
                Yf = "";
                // Ya is the base link: the default file plus Dyj, Dej and Dsj, each added only if
                // it is not "0". A "?&" pair, as produced by a base ending in "?", is joined to a
                // single "?".
                Ya = BeltedorGetFun.GetDefaultFile();
                if (Dyj != "0")
                {
                    Ya = Ya + "&Dyj=" + Dyj;
                }
                if (Dej != "0")
                {
                    Ya = Ya + "&Dej=" + Dej;
                }
                if (Dsj != "0")
                {
                    Ya = Ya + "&Dsj=" + Dsj;
                }
                Ya = Ya.Replace("?&", "?");
                // With more than one page, first is page 1 and front is Dym-1 but not below 1.
                // Next is Dym+1 but not past the last page, and last is the page count. For
                // example, 3 pages at Dym=3 give 1, 2, 3, 3. With a single page all four links
                // point to page 1.
                if (Convert.ToInt16(strh.ToString()) > 1)
                {
                    Yb = Ya + "&DYm=1";
                    if (Convert.ToInt16(Dym) - 1 < 1)
                    {
                        Yc = Ya + "&DYm=1";
                    }
                    else
                    {
                        Yc = Ya + "&DYm=" + (Convert.ToInt16(Dym) - 1).ToString();
                    }

                    if (Convert.ToInt16(Dym) + 1 > Convert.ToInt16(strh.ToString()))
                    {
                        Wd = Ya + "&DYm=" + strh.ToString();
                    }
                    else
                    {
                        Wd = Ya + "&DYm=" + (Convert.ToInt16(Dym) + 1).ToString();
                    }

                    Yf = Ya + "&DYm=" + strh.ToString();
                }
                else
                {
                    Yb = Ya + "&DYm=1";
                    Yc = Ya + "&DYm=1";
                    Wd = Ya + "&DYm=1";
                    Yf = Ya + "&DYm=1";
                }

                // [page:pagecount] and [page:pagenow] show the page count and the clamped current
                // page. The opening and closing tags are removed from the block.
                dizi0 = strM.Replace("[page:first]", AldaRaGetSub.SetUrlValue(Yb, "")).Replace("[page:front]", AldaRaGetSub.SetUrlValue(Yc, "")).Replace("[page:next]", AldaRaGetSub.SetUrlValue(Wd, "")).Replace("[page:last]", AldaRaGetSub.SetUrlValue(Yf, "")).Replace(ZSmr, "").Replace(strRX, "").Replace("[page:pagecount]", strh).Replace("[page:pagenow]", Dym);//替换首页，上页，下页，末页，页数，当前页标签
                #endregion

                #region 页数

                string PageContent = "";
                string strPagenum = ""; string templet = ""; string show = ""; int star = 0, end = 0, min = 0;
                Match MchPage0;
                // Each {pagenum:N}...{/pagenum} section inside the navigation is expanded into a
                // run of page-number items built from its inner template.
                MchPage0 = Regex.Match(dizi0, "{pagenum:[\\D|\\d]+{/pagenum}");
                strPagenum = MchPage0.ToString();
                while (strPagenum.Trim().Length > 0)
                {
                    strPagenum = strPagenum.Substring(0, strPagenum.IndexOf("{/pagenum}") + "{/pagenum}".Length);//截取到结束标签
                    // Item template: the section without its {pagenum:N} and {/pagenum} tags.
                    string strPagenum0 = strPagenum.Replace(Regex.Match(strPagenum, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");
                    // {class:...} gives the class for other pages and {checked:...} the class for
                    // the current page. Each one found becomes a class attribute for [class].
                    templet = Regex.Match(strPagenum0, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "").Replace("}{", "");
                    show = Regex.Match(strPagenum0, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "").Replace("}", "");
                    // N is the width of the page-number window. Values below 3 are raised to 3.
                    min = AldaRaFun.AldaRaGetNum(Regex.Match(strPagenum, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", ""));
                    strmone = min.ToString();
                    if (Convert.ToInt16(strmone) < 3)
                    {
                        strmone = "3";
                    }
                    strPagenum0 = strPagenum0.Replace("{class:" + templet + "}", "").Replace("{checked:" + show + "}", "");
                    if (templet.Length > 0)
                    {
                        templet = " class=\"" + templet + "\" ";
                    }
                    if (show.Length > 0)
                    {
                        show = " class=\"" + show + "\" ";
                    }
                    // Window placement works in three cases. If the width exceeds the page count,
                    // all pages show. If the current page is the last, the last N pages show.
                    // Otherwise the window starts N/2 before the current page, not before page 1,
                    // and is pulled back if it runs past the last page. With N=5 and 10 pages:
                    // Dym=6 gives 4..8, Dym=2 gives 1..5, and Dym=9 gives 6..10 after pulling
                    // back.
                    if (strmone == "0")
                    {
                        star = 1;
                        end = Convert.ToInt16(strh.ToString());
                    }
                    else if (Convert.ToInt16(strmone) > Convert.ToInt16(strh.ToString()))
                    {
                        star = 1;
                        end = Convert.ToInt16(strh.ToString());
                    }
                    else
                    {
                        if (Convert.ToInt16(Dym) >= Convert.ToInt16(strh.ToString()))
                        {
                            star = Convert.ToInt16(strh.ToString()) - Convert.ToInt16(strmone) + 1;
                            end = Convert.ToInt16(strh.ToString());

                        }
                        else
                        {
                            int x = Convert.ToInt16(Convert.ToInt16(strmone) / 2);
                            if (Convert.ToInt16(Dym) - x < 1)
                            {
                                star = 1;
                                end = star + Convert.ToInt16(strmone) - 1;
                            }
                            else
                            {
                                if ((Convert.ToInt16(strmone) - 1) == x)
                                {
                                    star = Convert.ToInt16(Dym) + x;
                                    end = star + Convert.ToInt16(strmone) + 1;
                                }
                                else
                                {
                                    star = Convert.ToInt16(Dym) - x;
                                    end = star + Convert.ToInt16(strmone) - 1;
                                }
                                if (end > Convert.ToInt16(strh.ToString()))
                                {
                                    end = Convert.ToInt16(strh.ToString());
                                    star = end - Convert.ToInt16(strmone) + 1;
                                }


                            }


                        }
                    }
                    // Each item links to the base with DYm set to its number. The current page
                    // gets the checked class and "selected" for [page:selected]. Other pages get
                    // the other class and an empty [page:selected].
                    for (int i = star; i <= end; i++)
                    {
                        String PageNumUrl = Ya + "&DYm=" + i;

                        if (i.ToString() == Dym)
                        {
                            PageContent += strPagenum0.Replace("[page:url]", AldaRaGetSub.SetUrlValue(PageNumUrl, "")).Replace("[page:num]", i.ToString()).Replace("[class]", show).Replace("[page:selected]", "selected");
                        }
                        else
                        {
                            PageContent += strPagenum0.Replace("[page:url]", AldaRaGetSub.SetUrlValue(PageNumUrl, "")).Replace("[page:num]", i.ToString()).Replace("[class]", templet).Replace("[page:selected]", "");
                        }
                    }
                    // The section text is replaced and the search runs again to reach any further
                    // section.
                    dizi0 = dizi0.Replace(strPagenum, PageContent);
                    strPagenum = Regex.Match(dizi0, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                }

                #endregion
                // The rendered navigation replaces every copy of the block. The text is then
                // searched again for the next block.
                CallalorLr = CallalorLr.Replace(strM, dizi0);
                dizi0 = "";
                MchQZ = Regex.Match(CallalorLr, strR);
                strM = MchQZ.ToString();
                if (strM.Length > (strM.IndexOf(strRX) + strRX.Length))
                {
                    strM = strM.Substring(0, strM.IndexOf(strRX) + strRX.Length);//截取到结束标签
                }
            }




            #endregion




            return CallalorLr;
        }


        /// <summary>
        /// 发送邮件标签方法
        /// </summary>
        /// <param name="CallalorLr">正文</param>
        /// <param name="Dyj">一级ID</param>
        /// <param name="Dej">二级ID</param>
        /// <param name="Dsj">三级ID</param>
        /// <param name="Did">显示ID</param>
        /// <param name="Dym">页名</param>
        /// <param name="Dzj">增加</param>
        /// <param name="Dlr">内容</param>
        /// <param name="BeltedorGjc">关键词</param>
        /// <param name="Space">会员空间</param>
        /// <returns></returns>
        public string GarleVexSendEmail(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string lbs1 = "{garlevex:sendemail=";
            // Each {garlevex:sendemail=...} tag becomes a hidden 1x1 iframe that requests
            // hdhcount.aspx with the tag's value. The value must be at least two characters,
            // starting and ending with a word character.
            MatchCollection emailc = Regex.Matches(CallalorLr, "\\{garlevex:sendemail=(\\w+.*\\w+)}");
            // Passes repeat until Regex.Matches finds no tag. Each tag is rebuilt from the prefix,
            // its value and "}", so Replace targets exactly the matched text.
            while (emailc.Count > 0)//模板文章列表
            {
                for (int i = 0; i < emailc.Count; i++)
                {
                    Match m = emailc[i];
                    // The greedy ".*" reaches the last matching "}" on a line. Two tags on one
                    // line therefore form a single match whose value spans both.
                    string b = m.Groups[1].Value.Trim(); string Lrone = "";
                    Lrone = "<iframe style='width:1px;height:1px;display:none;' src='" + Gh.CallalorSsMl + "hdhcount.aspx?lx=sendemail&js=" + b + "'></iframe>";
                    CallalorLr = CallalorLr.Replace(lbs1 + b + "}", Lrone);
                }
                emailc = Regex.Matches(CallalorLr, "\\{garlevex:sendemail=(\\w+.*\\w+)}");
            }
            return CallalorLr;
        }
        #endregion
    }
}
