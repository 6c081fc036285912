/*
 * Expands member-related tags in a template string using data from the CallalorHysj table, and
 * returns the changed text. GarleVexMemList turns each {garlevex:memberlist
 * ...}...{/garlevex:memberlist} block into one copy of its inner template per selected member,
 * with optional paging. GarleVexMemPage turns {garlevex:memberpage ...} blocks into first,
 * previous, next and last links plus a window of numbered page links. Both read the current page
 * from the "dym" value in the request URL, and both use the same count query and page-count
 * formula, so their page numbers agree. GarleVexMemInfo fills single-member tags, and
 * GarleVexSendEmail swaps send-email tags for hidden counter iframes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Data;
using FennoNor;
using TalraRa.BeltedorInterface;
using TalraRa.PrivaNix;
using System.Web;
using TalraRa.BeltedorModel;
using System.Text.RegularExpressions;
using AldaRaSub;


namespace TalraRa.BeltedorPublic
{
    /// <summary>
    /// Holds no state between calls: every method works only on its arguments, the current HTTP
    /// request and the database, and returns the rewritten template.
    /// </summary>
    public class FentaToLabel
    {

        #region 解析并返回最新会员列表
        /// <summary>
        /// 解析并返回最新会员列表
        /// </summary>
        public string GarleVexMemList(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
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
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            string Space = Hegr.Space;
            string strSql = "";
            string Sql = "";
            string CallalorCs = "";
            string CallalorLink = string.Empty;
            string CallalorSjsw = "";
            // Every count and select below filters on this clause, so only rows with
            // CallalorYn='y' are counted, paged or shown.
            string CallalorWhere = " where CallalorYn='y' ";
            string CallalorTj = string.Empty;
            string CallalorOrder = string.Empty;
            string CallalorZd = string.Empty;
            // These three columns are always selected because each output row needs CallalorJcsj
            // for the date tags and CallalorYh for the profile link.
            string CallalorZdt = " CallalorId,CallalorJcsj,CallalorYh ";
            int IntI = 0;
            string CallalorSort = "";
            string CallalorOrders = "";
            string CallalorSs = "";
            string CallalorSss = "";
            string CallalorSsss = "";
            string CallalorZaici = "";
            string CallalorMatch = "";
            string CallalorMatchs = "";
            string CallalorP = "";
            string CallalorS = "";
            string CallalorMys = "";
            string CallalorPageno = "";
            bool CallalorPageno_Ss = false;
            string CallalorNumber = string.Empty;
            string CallalorGjzWj = "";
            CallalorGjzWj = HttpContext.Current.Request.Url.Query;
            // Uses the full request URL. Everything after ".aspx" is kept as the text that
            // GetUrlValue searches for "dym".
            CallalorGjzWj = HttpContext.Current.Request.Url.ToString();
            if (CallalorGjzWj.IndexOf(".aspx") >= 0)
            {
                CallalorGjzWj = CallalorGjzWj.Substring(CallalorGjzWj.IndexOf(".aspx") + 5, CallalorGjzWj.Length - (CallalorGjzWj.IndexOf(".aspx") + 5));
                // BeltedorZfjFxg is stripped from the URL tail only when it differs from
                // BeltedorWjtFgx and the tail is not blank.
                if ((AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg) && CallalorGjzWj.Trim().Length > 0)
                {
                    CallalorGjzWj = CallalorGjzWj.Replace(AllVar.BeltedorZfjFxg, "");
                }
            }
            Match DaimaGarleVex;
            MatchCollection DaimaGarleVex_Cz;
            string CallalorYjx = "";
            string DaimaGarleVexZzjg = "";
            CallalorMatch = "{/garlevex:memberlist}";
            // "[\D|\d]+" matches any character, newlines included, and is greedy. With two list
            // blocks in the template, a match runs from the first opening tag to the last closing
            // tag.
            CallalorMatchs = "{garlevex:memberlist [\\D|\\d]+" + CallalorMatch;
            DaimaGarleVex = Regex.Match(CallalorLr, CallalorMatchs);
            // The page number comes from the URL's "dym" value. Any result that is not above 0,
            // such as a missing value, falls back to page 1.
            if (AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(CallalorGjzWj, "dym", Gh)) > 0)
            {
                Dym = AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(CallalorGjzWj, "dym", Gh)).ToString();
            }
            else
            {
                Dym = "1";
            }
            CallalorLink = DaimaGarleVex.ToString();

            // Cuts the greedy match back to its first closing tag so that only one block is
            // handled at a time. For example, with two blocks the first becomes CallalorLink and
            // the second is left for a later pass.
            if (CallalorLink.Length > (CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length))
            {
                CallalorLink = CallalorLink.Substring(0, CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length);
            }
            // Each processed block is added to CallalorYjx. The loop stops if the next match
            // equals a block already handled, so output that rebuilds an identical block cannot
            // make it loop forever.
            while (DaimaGarleVex.Success && CallalorYjx.IndexOf(CallalorLink) == (-1))
            {
                CallalorZd = "";
                CallalorPageno_Ss = false;
                CallalorLink = CallalorLink.Substring(0, CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length);
                CallalorYjx = CallalorYjx + CallalorLink;
                Match DaimaGarleVex_Sx;
                // Captures just the opening tag. Its attributes (sort, order, pageno) are read
                // from this text and not from the inner template.
                DaimaGarleVex_Sx = Regex.Match(CallalorLink, "{garlevex:memberlist(.*)}");

                CallalorSjsw = DaimaGarleVex_Sx.ToString(); ;
                // Unlike sort and order, num is searched for in the whole block, inner template
                // included. The text after "num=" goes through AldaRaGetNum and becomes both the
                // "Top" count and the page size.
                CallalorNumber = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorLink, "num=(\\w+)").ToString().Replace("num=", "")).ToString(); ;
                CallalorSort = Regex.Match(CallalorSjsw, "sort=(\\w+)").ToString().Replace("sort=", ""); ;
                CallalorOrders = Regex.Match(CallalorSjsw, "order=(\\w+)").ToString().Replace("order=", "");
                // sort and order are pasted into the ORDER BY as written. Without an order column,
                // no ORDER BY is added.
                CallalorOrder = CallalorOrders.Length > 0 ? " Order by " + CallalorOrders + " " + CallalorSort : "";

                // The check needs an index above 0. CallalorSjsw always starts with the opening
                // tag, so "pageno" anywhere in the tag attributes turns paging on.
                if (CallalorSjsw.IndexOf("pageno") > 0)
                {
                    CallalorPageno_Ss = true;
                }
                // From here on, CallalorSjsw is the per-row template: the block with the opening
                // tag, the closing tag and all "\n" characters removed.
                CallalorSjsw = CallalorLink.Replace(DaimaGarleVex_Sx.ToString(), "").Replace(CallalorMatch, "").Replace("\n", "");
                //解析循环
                DaimaGarleVex_Cz = Regex.Matches(CallalorLink, "\\[memberlist:callalor(\\w+)]");
                // Each distinct [memberlist:callalorX] placeholder adds one column name to
                // CallalorZd, giving a list that starts with a comma, such as
                // ",callalorxm,callalortp".
                if (DaimaGarleVex_Cz.Count > 0)
                {
                    for (IntI = 0; IntI < DaimaGarleVex_Cz.Count; IntI++)
                    {
                        Match xxx = DaimaGarleVex_Cz[IntI];
                        CallalorP = xxx.Groups[1].Value;
                        if (xxx.Success)
                        {
                            if (CallalorZd.IndexOf("callalor" + CallalorP) == (-1))
                            {
                                if (CallalorZd == "")
                                {
                                    CallalorZd = ",callalor" + CallalorP;
                                }
                                else
                                {
                                    CallalorZd = CallalorZd + ",callalor" + CallalorP;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A block with no column placeholders is replaced by an empty string, and the
                    // method returns at once, so later memberlist blocks in the text are not
                    // expanded.
                    DaimaGarleVexZzjg = "";
                    CallalorLr = CallalorLr.Replace(CallalorLink, DaimaGarleVexZzjg);
                    return CallalorLr;
                }

                //循环结束
                //取出要显示的记录


                if (CallalorPageno_Ss)
                {

                    //count 分页代码
                    strSql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysj ";
                    strSql += CallalorWhere;
                    // Counts every active member in the table. The total ignores num and sort and
                    // is used only to work out the number of pages.
                    CallalorS = AldaRaData.CountCmd(strSql).ToString();
                    // A page size of 0 keeps the earlier CallalorMys value. On the first block
                    // that value is empty, and converting it throws.
                    if (CallalorNumber.Replace("Top", "").Trim() != "0")
                    {
                        CallalorMys = CallalorNumber.Replace("Top", "").Trim();
                    }
                    // Page count = (total - 1) / page size + 1, using integer division. For
                    // example, 25 members and num=10 give 24 / 10 + 1 = 3 pages. 0 members give -1
                    // / 10 + 1 = 1, because the division truncates toward zero.
                    CallalorPageno = ((Convert.ToInt16(CallalorS.ToString()) - 1) / Convert.ToInt16(CallalorMys.ToString()) + 1).ToString();
                    // Clamps the requested page to the last page, so dym=9 with 3 pages shows page
                    // 3.
                    if (Convert.ToInt16(Dym) > Convert.ToInt16(CallalorPageno.ToString()))
                    {
                        Dym = CallalorPageno.ToString();
                    }
                    if (Convert.ToInt16(Dym) == 1)
                    {
                        // The placeholder columns are appended after the three fixed columns. The
                        // Replace calls drop any of those three from the list so that they are not
                        // selected twice.
                        strSql = "select Top " + CallalorNumber + " " + CallalorZdt + CallalorZd.Replace(",CallalorId", "").Replace(",CallalorJcsj", "").Replace(",CallalorYh", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                        strSql = strSql + CallalorWhere + CallalorOrder;

                    }
                    else
                    {
                        strSql = "select Top " + CallalorNumber + " " + CallalorZdt + CallalorZd.Replace(",CallalorId", "").Replace(",CallalorJcsj", "").Replace(",CallalorYh", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                        // Skips earlier pages by excluding the first (page - 1) * page size ids in
                        // the same order. For example, page 3 with num=10 excludes the top 20
                        // CallalorId values and then takes the next 10.
                        string sqlTQ = CallalorWhere + " And CallalorId Not In(select Top " + ((Convert.ToInt16(Dym) - 1) * Convert.ToInt16(CallalorMys.ToString())).ToString() + " CallalorId  from " + AllVar.SjkQz() + "CallalorHysj  " + CallalorWhere + CallalorOrder + ") ";
                        strSql = strSql + sqlTQ + CallalorOrder;
                    }
                    //count 分页代码
                }
                else
                {
                    // Without paging, the block always shows the first num rows in the requested
                    // order.
                    strSql = "select Top " + CallalorNumber + " CallalorId,CallalorJcsj,CallalorYh " + CallalorZd.Replace(",CallalorId", "").Replace(",CallalorJcsj", "").Replace(",CallalorYh", "") + " from " + AllVar.SjkQz() + "CallalorHysj ";
                    strSql = strSql + CallalorWhere + CallalorOrder;
                }
                // Drops the leading comma so that the list can be split into column names or used
                // as a single column name below.
                if (CallalorZd.IndexOf(",") == 0)
                {
                    CallalorZd = CallalorZd.Remove(0, 1);
                }
                using (DataTable dt = AldaRaData.GetDataTable(strSql))
                {
                    // IntI now counts rows from 1 for [memberlist:count]. [memberlist:0count] gets
                    // the same number minus one.
                    IntI = 1;


                    foreach (DataRow Dt in dt.Rows)
                    {
                        CallalorCs = "?Dyj=" + Dyj + "&Dej=" + Dej + "&Dsj=" + Dsj;
                        // The join time is reduced to "yyyy-MM-dd" and then split into year, month
                        // and day strings for the four outsj tags.
                        CallalorSs = Convert.ToDateTime(Dt["CallalorJcsj"].ToString()).ToString("yyyy-MM-dd");
                        CallalorSss = Convert.ToDateTime(CallalorSs).ToString("yyyy");
                        CallalorSsss = Convert.ToDateTime(CallalorSs).ToString("MM");
                        CallalorZaici = Convert.ToDateTime(CallalorSs).ToString("dd");
                        string CallalorSpace = Dt["CallalorYh"].ToString();
                        // The profile link carries the member's CallalorYh as the space value.
                        string CallalorHref = TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + CallalorSpace;
                        //匹配{garlevex:}
                        if (CallalorZd.IndexOf(",") == (-1))
                        {
                            // [memberlist:hrefone] becomes the member's profile link after it has
                            // passed through SetUrlValue with the global URL object.
                            Sql = CallalorSjsw.Replace("[memberlist:hrefone]", AldaRaGetSub.SetUrlValue(CallalorHref, Gh, "")).Replace("[memberlist:count]", IntI.ToString()).Replace("[memberlist:0count]", (IntI - 1).ToString());
                            if (CallalorZd.IndexOf("donfortp") > -1)
                            {
                                // Columns whose name contains "donfortp" have every "|n" removed
                                // before HTML encoding. All other columns are only encoded.
                                Sql = Sql.Replace("[memberlist:" + CallalorZd + "]", HttpUtility.HtmlEncode(Dt[CallalorZd].ToString().Replace("|n", "")));
                            }
                            else
                            {
                                Sql = Sql.Replace("[memberlist:" + CallalorZd + "]", HttpUtility.HtmlEncode(Dt[CallalorZd].ToString()));
                            }
                        }
                        else
                        {
                            Sql = CallalorSjsw.Replace("[memberlist:hrefone]", AldaRaGetSub.SetUrlValue(CallalorHref, Gh, "")).Replace("[memberlist:count]", IntI.ToString()).Replace("[memberlist:0count]", (IntI - 1).ToString());
                            foreach (string CallalorCsgj in CallalorZd.Split(','))
                            {
                                if (CallalorCsgj.IndexOf("donfortp") > -1)
                                {
                                    Sql = Sql.Replace("[memberlist:" + CallalorCsgj + "]", HttpUtility.HtmlEncode(Dt[CallalorCsgj].ToString().Replace("|n", "")));
                                }
                                else
                                {
                                    Sql = Sql.Replace("[memberlist:" + CallalorCsgj + "]", HttpUtility.HtmlEncode(Dt[CallalorCsgj].ToString()));
                                }

                            }

                        }

                        Sql = Sql.Replace("[memberlist:outsjyyr]", CallalorSs);
                        Sql = Sql.Replace("[memberlist:outsjyear]", CallalorSss);
                        Sql = Sql.Replace("[memberlist:outsjmonth]", CallalorSsss);
                        Sql = Sql.Replace("[memberlist:outsjday]", CallalorZaici);


                        /////匹配结束

                        DaimaGarleVexZzjg = DaimaGarleVexZzjg + Sql;
                        IntI++;

                    }
                }
                // Replaces the whole tag block in the template with the rows that were built. It
                // then clears the buffer and searches the updated text, so the next remaining
                // block is handled on the following pass.
                CallalorLr = CallalorLr.Replace(CallalorLink, DaimaGarleVexZzjg);
                DaimaGarleVexZzjg = "";
                DaimaGarleVex = Regex.Match(CallalorLr, CallalorMatchs);

                CallalorLink = DaimaGarleVex.ToString();
                if (CallalorLink.Length > (CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length))
                {
                    CallalorLink = CallalorLink.Substring(0, CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length);
                }
            }
            return CallalorLr;
        }


        #endregion

        #region 解析並返回單個會員信息
        /// <summary>
        /// 解析並返回單個會員信息
        /// </summary>
        /// <param name="CallalorYh">會員空間</param>
        /// <param name="CallalorLr">標籤數據</param>
        public string GarleVexMemInfo(string CallalorYh = "", string CallalorLr = "")
        {
            // Fills six fixed {garlevex:member...} tags for one member. Tags that appear more than
            // once are all replaced, because string.Replace replaces every occurrence.
            string CallalorSjl = "";
            BeltedorEnCallalorHysj BeltedorEnCallalorHysj = new BeltedorEnCallalorHysj();
            // Loads the member whose CallalorYh equals the given value. Each field below is
            // HTML-encoded before it is inserted.
            BeltedorEnCallalorHysj.setValue(CallalorYh, "CallalorYh", "", false);
            //核心代碼
            CallalorSjl = CallalorLr.Replace("{garlevex:memberxm}", HttpUtility.HtmlEncode(BeltedorEnCallalorHysj.CallalorXm));
            // Each value is HTML-encoded, so markup stored in a member's fields is shown as text
            // in the page.
            CallalorSjl = CallalorSjl.Replace("{garlevex:memberid}", HttpUtility.HtmlEncode(BeltedorEnCallalorHysj.CallalorId));
            CallalorSjl = CallalorSjl.Replace("{garlevex:memberzh}", HttpUtility.HtmlEncode(BeltedorEnCallalorHysj.CallalorUser));
            CallalorSjl = CallalorSjl.Replace("{garlevex:membertx}", HttpUtility.HtmlEncode(BeltedorEnCallalorHysj.CallalorTp));
            CallalorSjl = CallalorSjl.Replace("{garlevex:membersr}", HttpUtility.HtmlEncode(BeltedorEnCallalorHysj.CallalorCsrq));
            CallalorSjl = CallalorSjl.Replace("{garlevex:memberzj}", HttpUtility.HtmlEncode(BeltedorEnCallalorHysj.CallalorSfz));
            //核心代碼
            return CallalorSjl;
        }




        #endregion

        #region 用戶分頁解析器

        /// <summary>
        /// 用戶分頁解析方法
        /// </summary>
        /// <param name="CallalorLr">模板標籤</param>
        /// <param name="Hegr">請求接收變量</param>
        /// <param name="Gh">全局URL解析實體對象</param>
        public string GarleVexMemPage(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Expands each {garlevex:memberpage ...} block into navigation for the member list. It
            // uses the same active-member count, "num" page size and "dym" page number as
            // GarleVexMemList, so the links it builds match the pages that the list shows.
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
            string Space = Hegr.Space;
            string strSql = "";
            string Dfz_All_Count = "";
            string CallalorWhere = "";
            string CallalorS = "";
            string CallalorP = "";
            string CallalorPageno = "";
            string CallalorMatch, CallalorMatchs;
            string CallalorNumber;
            string CallaLor_Sx = string.Empty;
            string CallaLor_Dizhi = string.Empty;
            string CallaLor_Cz = string.Empty;
            string CallaLor_Cz_Jx = string.Empty;
            string CallalorGjzWj = "";
            CallalorGjzWj = HttpContext.Current.Request.Url.Query;
            CallalorGjzWj = HttpContext.Current.Request.Url.ToString();
            if (CallalorGjzWj.IndexOf(".aspx") >= 0)
            {
                CallalorGjzWj = CallalorGjzWj.Substring(CallalorGjzWj.IndexOf(".aspx") + 5, CallalorGjzWj.Length - (CallalorGjzWj.IndexOf(".aspx") + 5));
                if ((AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg) && CallalorGjzWj.Trim().Length > 0)
                {
                    CallalorGjzWj = CallalorGjzWj.Replace(AllVar.BeltedorZfjFxg, "");
                }
            }
            Match DaimaGarleVex, DaimaGarleVex_Lj;
            string DaimaGarleVex_P, CallaLorJjai, CallalorJjai;
            string DaimaGarleVexZzjg = "";
            CallalorMatch = "{/garlevex:memberpage}";
            // This uses the same greedy any-character pattern as the list method. The match is cut
            // back to the first closing tag before each block is used.
            CallalorMatchs = "{garlevex:memberpage [\\D|\\d]+" + CallalorMatch;
            DaimaGarleVex = Regex.Match(CallalorLr, CallalorMatchs);
            if (AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(CallalorGjzWj, "dym", Gh)) > 0)
            {
                Dym = AldaRaFun.AldaRaGetNum(AldaRaGetSub.GetUrlValue(CallalorGjzWj, "dym", Gh)).ToString();
            }
            else
            {
                Dym = "1";
            }
            string CallalorLink = DaimaGarleVex.ToString();
            // The where clause must match the one in GarleVexMemList, or the page count here would
            // differ from the list's paging.
            CallalorWhere = " where CallalorYn='y' ";
            if (CallalorLink.Length > (CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length))
            {
                CallalorLink = CallalorLink.Substring(0, CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length);
            }
            // The guard is the same as in the list method. DaimaGarleVexZzjg holds every block
            // already handled, which stops a repeated identical block from looping.
            while (DaimaGarleVex.Success && DaimaGarleVexZzjg.IndexOf(CallalorLink) == (-1))
            {
                CallalorLink = CallalorLink.Substring(0, CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length);
                DaimaGarleVexZzjg = DaimaGarleVexZzjg + CallalorLink;
                // Holds the exact opening tag so that it can be removed from the block when the
                // navigation HTML is built.
                CallaLorJjai = Regex.Match(CallalorLink, "{garlevex:memberpage(.*)}").ToString(); ;

                DaimaGarleVex_Lj = Regex.Match(CallalorLink, "{garlevex:memberpage(.*)}");
                DaimaGarleVex_P = DaimaGarleVex_Lj.ToString();
                CallalorNumber = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorLink, "num=(\\w+)").ToString().Replace("num=", "")).ToString(); ;
                DaimaGarleVex_P = CallalorLink.Replace(DaimaGarleVex_Lj.ToString(), "").Replace(CallalorMatch, "").Replace("\n", "");

                strSql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysj ";
                strSql += CallalorWhere;
                // The total counts all active members. With num giving the page size, this yields
                // the same page count as the list.
                CallalorP = AldaRaData.CountCmd(strSql).ToString(); ;
                // A page size of "0" leaves CallalorS unchanged from an earlier block, in the same
                // way as the list method.
                if (CallalorNumber.Replace("Top", "").Trim() != "0")
                {
                    CallalorS = CallalorNumber.Replace("Top", "").Trim();
                }
                // Same formula as the list: 25 members with num=10 give (24 / 10) + 1 = 3 pages.
                CallalorPageno = ((Convert.ToInt16(CallalorP.ToString()) - 1) / Convert.ToInt16(CallalorS.ToString()) + 1).ToString();

                if (Convert.ToInt16(Dym) > Convert.ToInt16(CallalorPageno.ToString()))
                {
                    Dym = CallalorPageno.ToString();
                }


                #region 分頁方法開始

                string First, Frond, Next, Last;
                string Url_First;

                // The base link starts from the default file. Each of Dyj, Dej and Dsj is added
                // only when it is not "0".
                Url_First = BeltedorGetFun.GetDefaultFile();
                if (Dyj != "0")
                {
                    Url_First = Url_First + "&Dyj=" + Dyj;
                }

                if (Dej != "0")
                {
                    Url_First = Url_First + "&Dej=" + Dej;
                }

                if (Dsj != "0")
                {
                    Url_First = Url_First + "&Dsj=" + Dsj;
                }
                // If the default file string ends in "?", this merges it with the first appended
                // "&", so the link does not contain "?&".
                Url_First = Url_First.Replace("?&", "?");
                // With more than one page, previous stops at 1 and next stops at the last page.
                // For example, dym=3 of 3 pages gives previous 2 and next 3. With a single page,
                // all four links point to page 1.
                if (Convert.ToInt16(CallalorPageno.ToString()) > 1)
                {
                    First = Url_First + "&DYm=1";
                    if (Convert.ToInt16(Dym) - 1 < 1)
                    {
                        Frond = Url_First + "&DYm=1";
                    }
                    else
                    {
                        Frond = Url_First + "&DYm=" + (Convert.ToInt16(Dym) - 1).ToString();
                    }
                    if (Convert.ToInt16(Dym) + 1 > Convert.ToInt16(CallalorPageno.ToString()))
                    {
                        Next = Url_First + "&DYm=" + CallalorPageno.ToString();
                    }
                    else
                    {
                        Next = Url_First + "&DYm=" + (Convert.ToInt16(Dym) + 1).ToString();
                    }

                    Last = Url_First + "&DYm=" + CallalorPageno.ToString();

                }
                else
                {
                    First = Url_First + "&DYm=1";
                    Frond = Url_First + "&DYm=1";
                    Next = Url_First + "&DYm=1";
                    Last = Url_First + "&DYm=1";
                }

                // Fills the four link tags, the page count and the current page. It also removes
                // the opening and closing tags, so Dfz_All_Count becomes the finished HTML apart
                // from any {pagenum} sub-blocks.
                Dfz_All_Count = CallalorLink.Replace("[page:first]", AldaRaGetSub.SetUrlValue(First, Gh, "")).Replace("[page:front]", AldaRaGetSub.SetUrlValue(Frond, Gh, "")).Replace("[page:next]", AldaRaGetSub.SetUrlValue(Next, Gh, "")).Replace("[page:last]", AldaRaGetSub.SetUrlValue(Last, Gh, "")).Replace(CallaLorJjai, "").Replace(CallalorMatch, "").Replace("[page:pagecount]", CallalorPageno).Replace("[page:pagenow]", Dym);

                string Dz_Sp, Dz_Pj, Dz_Pi, Url;
                int I_S, I_Me;
                int Int_Dz;
                Dz_Sp = "";
                Dz_Pj = "";
                Dz_Pi = "";
                // A {pagenum:N}...{/pagenum} sub-block is the item template for the numbered
                // links, and N is the number of page links to show.
                Dz_Sp = Regex.Match(Dfz_All_Count, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                while (Dz_Sp.Trim().Length > 0)
                {
                    // This has the same greedy-match trim as for the outer blocks, so only the
                    // first pagenum sub-block is handled in each pass.
                    Dz_Sp = Dz_Sp.Substring(0, Dz_Sp.IndexOf("{/pagenum}") + "{/pagenum}".Length);
                    // CallalorJjai becomes the item template: the sub-block without its
                    // {pagenum:N} and {/pagenum} markers.
                    CallalorJjai = Dz_Sp.Replace(Regex.Match(Dz_Sp, "{pagenum:\\d+}").ToString(), "").Replace("{/pagenum}", "");

                    // {class:X} gives the class used for ordinary page links, and {checked:X}
                    // gives the class used for the current page. Both markers are removed from the
                    // item template.
                    string CallalorClass = Regex.Match(CallalorJjai, "{class:[\\D|\\d]+}{").ToString().Replace("{class:", "").Replace("}{", "");
                    string CallalorChecked = Regex.Match(CallalorJjai, "{checked:[\\D|\\d]+}").ToString().Replace("{checked:", "").Replace("}", "");

                    Dz_Pj = AldaRaFun.AldaRaGetNum(Regex.Match(Dz_Sp, "{pagenum:\\d+}").ToString().Replace("{pagenum:", "").Replace("}", "")).ToString();

                    // A window narrower than 3 pages, including a missing N, is widened to 3.
                    if (Convert.ToInt16(Dz_Pj) < 3)
                    {
                        Dz_Pj = "3";
                    }
                    CallalorJjai = CallalorJjai.Replace("{class:" + CallalorClass + "}", "").Replace("{checked:" + CallalorChecked + "}", "");
                    if (CallalorClass.Length > 0)
                    {
                        // Each non-empty value is wrapped as a class attribute. [class] in the
                        // item template then takes the checked value for the current page and the
                        // class value for the others.
                        CallalorClass = " class=\"" + CallalorClass + "\" ";
                    }

                    if (CallalorChecked.Length > 0)
                    {
                        CallalorChecked = " class=\"" + CallalorChecked + "\" ";
                    }

                    if (Dz_Pj == "0")
                    {
                        I_S = 1;
                        I_Me = Convert.ToInt16(CallalorPageno.ToString());
                    }
                    else
                    {
                        // If the window is wider than the page count, every page from 1 to the
                        // last is listed.
                        if (Convert.ToInt16(Dz_Pj) > Convert.ToInt16(CallalorPageno.ToString()))
                        {
                            I_S = 1;
                            I_Me = Convert.ToInt16(CallalorPageno.ToString());
                        }
                        else
                        {
                            // On the last page, the window ends at the last page and reaches back
                            // N pages. For example, N=5 and 10 pages give pages 6 to 10.
                            if (Convert.ToInt16(Dym) >= Convert.ToInt16(CallalorPageno.ToString()))
                            {
                                I_S = Convert.ToInt16(CallalorPageno.ToString()) - Convert.ToInt16(Dz_Pj) + 1;
                                I_Me = Convert.ToInt16(CallalorPageno.ToString());
                            }
                            else
                            {
                                // Otherwise the window tries to center on the current page, using
                                // half its width rounded down. With N=5 and dym=2, 2 - 2 is 0, so
                                // the window is pushed to pages 1 to 5.
                                Int_Dz = Convert.ToInt16(Convert.ToInt16(Dz_Pj) / 2);
                                if (Convert.ToInt16(Dym) - Int_Dz < 1)
                                {
                                    I_S = 1;
                                    I_Me = I_S + Convert.ToInt16(Dz_Pj) - 1;
                                }
                                else
                                {
                                    if (Convert.ToInt16(Dz_Pj) - 1 == Int_Dz)
                                    {
                                        I_S = Convert.ToInt16(Dym) + Int_Dz;
                                        I_Me = I_S + Convert.ToInt16(Dz_Pj) + 1;
                                    }
                                    else
                                    {
                                        // With N=5, 10 pages and dym=6, the window starts at 6 - 2
                                        // = 4 and ends at 4 + 5 - 1 = 8. If the end passes the
                                        // last page, the window shifts back so that it still holds
                                        // N pages.
                                        I_S = Convert.ToInt16(Dym) - Int_Dz;
                                        I_Me = I_S + Convert.ToInt16(Dz_Pj) - 1;
                                    }
                                    if (I_Me > Convert.ToInt16(CallalorPageno.ToString()))
                                    {
                                        I_Me = Convert.ToInt16(CallalorPageno.ToString());
                                        I_S = I_Me - Convert.ToInt16(Dz_Pj) + 1;
                                    }
                                }
                            }
                        }
                    }

                    // Emits one copy of the item template per page in the window. The page equal
                    // to dym gets the checked class and the text "selected" in place of
                    // [page:selected].
                    for (int Zsu = I_S; Zsu <= I_Me; Zsu++)
                    {
                        Url = Url_First + "&DYm=" + Zsu.ToString();
                        if (Zsu.ToString() == Dym)
                        {
                            Dz_Pi = Dz_Pi + CallalorJjai.Replace("[page:url]", AldaRaGetSub.SetUrlValue(Url, Gh, "")).Replace("[page:num]", Zsu.ToString()).Replace("[class]", CallalorChecked).Replace("[page:selected]", "selected");
                        }
                        else
                        {
                            Dz_Pi = Dz_Pi + CallalorJjai.Replace("[page:url]", AldaRaGetSub.SetUrlValue(Url, Gh, "")).Replace("[page:num]", Zsu.ToString()).Replace("[class]", CallalorClass).Replace("[page:selected]", "");
                        }
                    }
                    // Swaps the processed sub-block for the generated links and looks for another
                    // pagenum sub-block in the result.
                    Dfz_All_Count = Dfz_All_Count.Replace(Dz_Sp, Dz_Pi);
                    Dz_Sp = Regex.Match(Dfz_All_Count, "{pagenum:[\\D|\\d]+{/pagenum}").ToString();
                }
                #endregion

                // Puts the finished navigation into the template in place of the tag block, then
                // looks for the next memberpage block.
                CallalorLr = CallalorLr.Replace(CallalorLink, Dfz_All_Count);
                Dfz_All_Count = "";
                DaimaGarleVex = Regex.Match(CallalorLr, CallalorMatchs);

                CallalorLink = DaimaGarleVex.ToString();
                if (CallalorLink.Length > (CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length))
                {
                    CallalorLink = CallalorLink.Substring(0, CallalorLink.IndexOf(CallalorMatch) + CallalorMatch.Length);
                }
            }
            return CallalorLr;
        }

        #endregion

        #region 會員發送郵件統計代碼

        /// <summary>
        /// 會員發送郵件統計標籤
        /// </summary>
        /// <param name="CallalorLr">模板</param>
        /// <param name="Hegr">接收變量</param>
        /// <param name="Gh">GetHdh對象</param>
        public string GarleVexSendEmail(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Replaces each {garlevex:sendemail=value} tag with a hidden 1x1 iframe. The iframe
            // requests hdhcount.aspx under Gh.GhCallalorBeltedor.CallalorSsMl with lx=sendemail
            // and js set to the tag's value, so each tag adds one hit to the count when the page
            // loads.
            string CallalorSx, CallalorHsl;
            int Int_Dz;
            string CallalorJsq = "";
            CallalorSx = "{garlevex:sendemail=";
            // The value must start and end with a word character, so a value of at least two
            // characters is needed. Because ".*" is greedy, the match runs to the last "}" that
            // follows.
            MatchCollection ma = Regex.Matches(CallalorLr, "\\{garlevex:sendemail=(\\w+.*\\w+)}");
            while (ma.Count > 0)
            {
                Int_Dz = 0;
                for (; Int_Dz < ma.Count; Int_Dz++)
                {
                    Match xa = ma[Int_Dz];
                    CallalorHsl = xa.Groups[1].Value.Trim();
                    CallalorJsq = "<iframe style='width:1px;height:1px;display:none;' src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?lx=sendemail&js=" + CallalorHsl + "'></iframe>";
                    // The replacement rebuilds the tag from the trimmed value, so only a tag
                    // written exactly as "{garlevex:sendemail=" + value + "}" is replaced.
                    CallalorLr = CallalorLr.Replace(CallalorSx + CallalorHsl + "}", CallalorJsq);
                }
                // Searches again after each round of replacements, and stops when no sendemail tag
                // matches any more.
                ma = Regex.Matches(CallalorLr, "\\{garlevex:sendemail=(\\w+.*\\w+)}");
            }
            return CallalorLr;
        }

        #endregion

    }
}
