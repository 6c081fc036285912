/*
 * Builds the admin page for reviewing article comments and carries out its actions. One
 * request-driven method reads query or form values, builds a shared filter and base URL, then
 * either runs an approve or delete action and redirects with a prompt, or renders a paged list
 * whose batch form posts back into the same method. The filter and base URL are built before any
 * branch runs, so list links and redirects keep the current approval and category filter. A
 * second, static method reduces the current host to a bare domain and reports whether its
 * encrypted form is found in the stored tables.
 */
using FennoNor;
using TalraRa;
using AldaRaSub;
using System;
using System.Data;
using TalraRa.BeltedorEnum;

namespace BrimeRix.BeltedorParse
{
    public class BeltedorPublicSub
    {
        #region 文章回复
        /// <summary>
        /// Returns the whole right-hand admin panel as one HTML string. The action branches usually
        /// end in a prompt box pointing back to the list rather than in markup. The CallalorType
        /// request value picks the branch: ok, delall, scxx and donfordoallchoice change data, and
        /// any other value, including empty, renders the list.
        /// </summary>
        public string BeltedorPlzx(TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            BeltedorPublicSub publicSub = new BeltedorPublicSub();
            string kenbest = Hegr.CallalorKenbest;
            string adminHref = Hegr.AdminHref;
            string html = "";
            string baseUrl;
            // Donfortype is the approval filter, taken as 'y', 'n' or empty. types selects the
            // action branch further down.
            string Donfortype = AldaRaFun.AldaRaRequest("CallalorPlYn",0);
            string types = AldaRaFun.AldaRaRequest("CallalorType",0);
            string str1, count, CallalorId, CallalorBook, wzId, backUrl;
            int idx;
            BeltedorAllCw Lan = new BeltedorAllCw();
            // Category and article filters are forced to numbers. str1 and count hold them as
            // strings, and "0" means no filter, which is what non-numeric input becomes.
            int CallalorDlb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPlLb",0));
            str1 = CallalorDlb.ToString();
            int CallalorWz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPlWz",0));
            count = CallalorWz.ToString();
            wzId = ""; idx = 0;

            html += BeltedorStruct.AdminRightTop("评论审核管理中心", "");
            html += BeltedorStruct.AdminRightL();
            // str is the shared WHERE clause for the count query, both page queries and the NOT IN
            // subquery. It always requires CallalorWz>0, so comments with no positive article id
            // never appear.
            string str = AllVar.DVarKg + " where CallalorWz>0";
            // Only the tab that matches the current approval filter is wrapped in bold; any value
            // other than y or n bolds the all-comments tab.
            switch (Donfortype)
            {
                case "y":
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "所有评论", adminHref + "&CallalorPlLb=0", "xanred", "auto", "");
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "<b>已审评论</b>", adminHref + "&CallalorPlYn=y", "xanred", "auto", "");
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "未审评论", adminHref + "&CallalorPlYn=n", "xanred", "auto", "");
                    break;
                case "n":
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "所有评论", adminHref + "&CallalorPlLb=0", "xanred", "auto", "");
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "已审评论", adminHref + "&CallalorPlYn=y", "xanred", "auto", "");
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "<b>未审评论</b>", adminHref + "&CallalorPlYn=n", "xanred", "auto", "");
                    break;
                default:
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "<b>所有评论</b>", adminHref + "&CallalorPlLb=0", "xanred", "auto", "");
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "已审评论", adminHref + "&CallalorPlYn=y", "xanred", "auto", "");
                    html += BeltedorStruct.FunAnBackHrefCss(Gh, "未审评论", adminHref + "&CallalorPlYn=n", "xanred", "auto", "");
                    break;

            }
            // Each URL argument closes the href quote itself and adds an onclick confirmation.
            // Because of this, the text must keep its exact quoting for the generated attribute to
            // stay well formed.
            html += BeltedorStruct.FunAnBackHrefCss(Gh, "删除未审评论", adminHref + "&CallalorType=delall&CallalorZt=n\" onclick=\"checkclick('确定删除所有未审评论？删除后不可恢复');", "xan", "auto", "");
            html += BeltedorStruct.FunAnBackHrefCss(Gh, "删除已审评论", adminHref + "&CallalorType=delall&CallalorZt=y\" onclick=\"checkclick('确定删除所有已审评论？删除后不可恢复');", "xan", "auto", "");
            html += BeltedorStruct.FunAnBackHrefCss(Gh, "删除所有评论", adminHref + "&CallalorType=delall\" onclick=\"checkclick('确定删除所有评论？删除后不可恢复');", "xan", "auto", "");
            // With no approval filter the base URL is the plain admin link. Otherwise the value is
            // URL-encoded into the link and added to the SQL with single quotes doubled.
            if (String.IsNullOrEmpty(Donfortype)) { baseUrl = adminHref; }
            else
            {
                baseUrl = adminHref + "&CallalorPlYn=" + System.Web.HttpUtility.UrlEncode(Donfortype);
                str = str + " And CallalorYn='" + Donfortype.Replace("'", "''") + "'";
            }
            // Example: CallalorPlYn=n and CallalorPlLb=3 give " where CallalorWz>0 And
            // CallalorYn='n' And CallalorDlb=3", with no article clause because count is "0".
            if (str1 != "0") { str = str + " And CallalorDlb=" + str1; }
            if (count != "0") { str = str + " And CallalorWz=" + count; }

            // The category value is always appended, even when it is 0. The article filter is
            // never carried in baseUrl, so it lasts only for the request that sets it.
            baseUrl = baseUrl + "&CallalorPlLb=" + str1;
            html += BeltedorStruct.AdminRightR();
            html += BeltedorStruct.AdminRightL();

            // Every branch that writes to the database calls AdminIsDemo first, before any SQL
            // runs.
            switch (types)
            {
                case "ok":
                    BeltedorModel.BeltedorAdminMain.AdminIsDemo(Gh,"");
                    // The id passes through AldaRaGetNum, so only a number is concatenated into
                    // the update.
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId",0)).ToString();
                    CallalorBook = "update" + AllVar.DVarKg + AllVar.SjkQz()
                        + "CallalorWzPl set CallalorYn='y' where CallalorId=" + CallalorId;
                    AldaRaData.ExecuteCmd(CallalorBook);
                    // Approving raises the parent article's CallalorPlsl by one through a subquery
                    // on the comment's CallalorWz. The comment row is still present at this point,
                    // so the lookup finds it.
                    CallalorBook = "update" + AllVar.DVarKg + AllVar.SjkQz()
                        + "CallalorWzLr set CallalorPlsl=CallalorPlsl+1 where CallalorId=(select CallalorWz from "
                        + AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId + ")";
                    AldaRaData.ExecuteCmd(CallalorBook);
                    CallalorBook = "select CallalorWz from " + AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId;
                    wzId = AldaRaData.GetFieldValue(CallalorBook, "CallalorWz");
                    // After each change BeltedorJtwz receives the affected article id; the same
                    // call follows deletes and batch actions.
                    publicSub.BeltedorJtwz(wzId, Gh);
                    AldaRaFun.AldaRaPromptBox(BeltedorAllTs.Tsxx_Czcg,baseUrl);
                    break;
                case "delall":
                    BeltedorModel.BeltedorAdminMain.AdminIsDemo(Gh,"");
                    // A non-empty CallalorZt limits the delete to that approval state, with quotes
                    // doubled. An empty or blank value removes every row in the comment table.
                    string state = AldaRaFun.AldaRaRequest("CallalorZt",0);
                    if (state.Trim().Length > 0)
                    {
                        CallalorBook = "delete from " + AllVar.SjkQz() + "CallalorWzPl where CallalorYn='" + state.Replace("'", "''") + "'";
                    }
                    else
                    {
                        CallalorBook = "delete from " + AllVar.SjkQz() + "CallalorWzPl";
                    }
                    AldaRaData.ExecuteCmd(CallalorBook);
                    AldaRaFun.AldaRaPromptBox(BeltedorAllTs.Tsxx_Czcg,baseUrl);
                    break;
                case "scxx":
                    BeltedorModel.BeltedorAdminMain.AdminIsDemo(Gh,"");
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId",0)).ToString();
                    // The article id is read before the delete, because the row that holds it is
                    // gone afterwards.
                    CallalorBook = "select CallalorWz from " + AllVar.SjkQz() + "CallalorWzpl where CallalorId=" + CallalorId;
                    wzId = AldaRaData.GetFieldValue(CallalorBook, "CallalorWz");
                    CallalorBook = "delete from" + AllVar.DVarKg + AllVar.SjkQz()
                        + "CallalorWzPl" + AllVar.DVarKg + AllVar.DVarKg + " where CallalorId=" + CallalorId;
                    AldaRaData.ExecuteCmd(CallalorBook);
                    publicSub.BeltedorJtwz(wzId, Gh);
                    AldaRaFun.AldaRaPromptBox(BeltedorAllTs.Tsxx_Czcg,baseUrl);
                    break;
                case "donfordoallchoice":
                    BeltedorModel.BeltedorAdminMain.AdminIsDemo(Gh,"");
                    string CallalorCount, DoChoice;
                    // count is reused here for the number of checkboxes posted by the list form.
                    // This is safe because the filter string that used it as an article filter is
                    // already built.
                    count = AldaRaFun.AldaRaRequest("CallalorCount",0);
                    DoChoice = AldaRaFun.AldaRaRequest("DoChoice",0);
                    backUrl = adminHref;
                    switch (DoChoice)
                    {
                        case "delerecord":
                            // Checkboxes are named CallalorDoRecord1 to CallalorDoRecordN, where N
                            // is the hidden CallalorCount. Ids that come back as 0 are skipped,
                            // and each article id is looked up before its comment is deleted.
                            for (idx = 1; idx <= Convert.ToInt16(count); idx++)
                            {
                                CallalorCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + idx,0)).ToString();
                                if (CallalorCount != "0")
                                {
                                    CallalorBook = "select CallalorWz from " + AllVar.SjkQz() 
                                        + "CallalorWzpl where CallalorId=" + CallalorCount;
                                    wzId = AldaRaData.GetFieldValue(CallalorBook, "CallalorWz");
                                    CallalorBook = "delete from " + AllVar.SjkQz() 
                                        + "CallalorWzPl  where CallalorId=" + CallalorCount;
                                    AldaRaData.ExecuteCmd(CallalorBook);
                                    publicSub.BeltedorJtwz(wzId, Gh);
                                }
                            }
                            break;
                        case "tongguo":
                            for (idx = 1; idx <= Convert.ToInt16(count); idx++)
                            {
                                CallalorCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + idx,0)).ToString();
                                if (CallalorCount != "0")
                                {
                                    CallalorBook = "update" + AllVar.DVarKg + AllVar.SjkQz() 
                                        + "CallalorWzpl set CallalorYn='y' where CallalorId=" + CallalorCount;
                                    AldaRaData.ExecuteCmd(CallalorBook);
                                    CallalorBook = "select CallalorWz from " + AllVar.SjkQz() 
                                        + "CallalorWzpl where CallalorId=" + CallalorCount;
                                    wzId = AldaRaData.GetFieldValue(CallalorBook, "CallalorWz");
                                    publicSub.BeltedorJtwz(wzId, Gh);
                                }
                            }
                            // After a batch approval the redirect adds CallalorPlYn=n, returning
                            // the admin to the unreviewed list.
                            backUrl = backUrl + "&CallalorPlYn=n";
                            break;
                        default:
                            AldaRaFun.AldaRaPromptBox(Lan.Error_Czcw,backUrl);
                            break;
                    }
                    // backUrl starts from the bare admin link, so batch actions drop the approval
                    // and category filter that baseUrl carries.
                    AldaRaFun.AldaRaPromptBox(BeltedorAllTs.Tsxx_Czcg,backUrl);
                    break;
                default:
                    int rowCount = 0;

                    html = html + "<table border=0 width=100% cellapdding=0 cellspacing=0>\n";
                    html = html + "<tr>";
                    html = html + "<td valign=\"top\">";
                    string urls = baseUrl;
                    // Pages hold 20 rows. A missing or non-numeric PageNow becomes 0 and is
                    // treated as page 1.
                    int pc = 20;
                    int page = 0;
                    pc = 20;
                    page = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow",0));
                    if (page == 0)
                    {
                        page = 1;
                    }

                    CallalorBook = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzPl" + str;
                    int sjsl = AldaRaData.CountCmd(CallalorBook);
                    // Integer page count: 45 matches give (44/20)+1 = 3 pages. With 0 matches,
                    // -1/20 truncates to 0, giving 1 page, so page is clamped to at least 1 and
                    // never past the last page.
                    int iPa = (sjsl - 1) / pc + 1;
                    if (page > iPa)
                    {
                        page = iPa;
                    }

                    // Page 1 takes the newest rows directly. Later pages add a NOT IN subquery
                    // that uses the same filter and ordering but asks the helper with argument 2,
                    // so ids on earlier pages are left out.
                    if (page < 2)
                    {
                        CallalorBook = "select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(pc, page, BeltedorMainEnum.BeltedorDataType.DaType_Int, 1) + " CallalorId,CallalorWz,CallalorSj,CallalorIp,CallalorLr,CallalorYt,CallalorDing,CallalorCai,CallalorNc,(select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + AllVar.SjkQz() + "CallalorWzPl.CallalorWz ) As CallalorWzm,CallalorYn from " + AllVar.SjkQz() + "CallalorWzPl" + str + " order by CallalorSj Desc";
                    }
                    else
                    {
                        CallalorBook = "select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(pc, page, BeltedorMainEnum.BeltedorDataType.DaType_Int, 1) + " CallalorId,CallalorWz,CallalorSj,CallalorIp,CallalorLr,CallalorYt,CallalorDing,CallalorCai,CallalorNc,(select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + AllVar.SjkQz() + "CallalorWzPl.CallalorWz ) As CallalorWzm,CallalorYn from " + AllVar.SjkQz() + "CallalorWzPl" + str + " And CallalorId Not In(select " + BeltedorSqlAcsFun.BeltedorGetPageTopRecord(pc, page, BeltedorMainEnum.BeltedorDataType.DaType_Int, 2) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzPl " + str + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                    }

                    html = html + "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                    html = html + "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                    html = html + "<tr class='bjsls'><td width=\"10\"></td>\n";
                    html = html + "<td width=50><b class='white'>编号</b></td>\n";
                    html = html + "<td width=\"300\" align='center'><b class='white'>评论内容</b></td>\n";
                    html = html + "<td width=\"200\" align='center'><b class='white'>所属文章/时间</b></td>\n";
                    html = html + "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                    html = html + "</tr>\n";

                    // Rows are read by position: 0 id, 1 article id, 2 time, 4 content, 9 the
                    // article title from the subquery, 10 approval flag. The select column list
                    // must keep this order.
                    using (DataTable dt = AldaRaData.GetDataTable(CallalorBook))
                    {
                        foreach (DataRow dr1 in dt.Rows)
                        {
                            rowCount = rowCount + 1;
                            CallalorId = dr1[0].ToString();
                            string rowWz = dr1[1].ToString();
                            string rowTime = dr1[2].ToString();
                            // Only the comment text is HTML-encoded before output; the title, time
                            // and id are written as returned.
                            string rowContent = System.Web.HttpUtility.HtmlEncode(dr1[4].ToString());
                            string rowTitle = dr1[9].ToString();
                            string rowYn = dr1[10].ToString();
                            html = html + "<tr><td width=\"10\"></td>\n";
                            html = html + "<td align='center'>\n" + CallalorId + "</td>\n";
                            // The checkbox name uses the 1-based row position and its value is the
                            // comment id. The batch loop reads positions 1 to rowCount back in
                            // this order.
                            html = html + "<td align='left'><label for=\"a" + CallalorId + "\"><input type=checkbox name='CallalorDoRecord" + rowCount + "' value='" + CallalorId + "' id=\"a" + CallalorId + "\" style='Border:0px;'>\n" + rowContent + "</label></td>\n";
                            html = html + "<td align='center' style='word-break: break-all; overflow:hidden;'>\n";
                            // The title links to the list filtered on that article through
                            // CallalorPlWz, keeping the approval and category filter in baseUrl.
                            html = html + "<a href=\"" + baseUrl + "&CallalorPlWz=" + rowWz + "\">" + rowTitle + "</a><br>" + rowTime;

                            html = html + "</td>\n";
                            html = html + "<td height=\"30\" align='center'>\n";
                            // The approve button appears only for rows whose flag is not 'y';
                            // delete is offered for every row.
                            if (rowYn != "y")
                            {
                                html = html + BeltedorStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Tg, baseUrl + "&CallalorType=ok&CallalorId=" + CallalorId, "xanred", BeltedorAllTs.Tsxx_Qdshtg);
                            }
                            html = html + BeltedorStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, baseUrl + "&CallalorType=scxx&CallalorId=" + CallalorId, "xan_blue", BeltedorAllTs.Tsxx_Qdsccjl);
                            html = html + "</td>\n";
                            html = html + "</tr>\n";
                        }
                        dt.Clear();
                        dt.Dispose();
                    }
                    html = html + "</table>\n";
                    CallalorBook = "";
                    html = html + "<div class='CallalorNoBorder'>\n";
                    // The select-all, clear and invert buttons receive rowCount, the number of
                    // checkboxes on this page.
                    html = html + "<input type=button value='" + BeltedorAllAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + rowCount + ")' class=\"antjk\"><input type=button value='全部不选' onClick='UnCallalorCheckDoAll(" + rowCount + ")' class=\"antjk\"><input type=button value='选择转换' onClick='CallalorSwitchAll(" + rowCount + ")' class=\"antjk\">\n";
                    html = html + "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorAllAn.An_Sc;
                    html = html + "<input type=radio name=DoChoice value='tongguo' style='Border:0px;'>" + BeltedorAllAn.An_Tg;

                    // The hidden fields send the form back into the batch branch with the same
                    // CallalorKenbest. CallalorCount tells that branch how many checkbox positions
                    // to read.
                    html = html + "<input type=hidden name=CallalorType value='donfordoallchoice'>\n";
                    html = html + "<input type=hidden name=CallalorKenbest value='" + kenbest + "'>\n";
                    html = html + BeltedorStruct.BtnSubHide("CallalorCount", rowCount.ToString(), "");
                    html = html + "<input type=submit value='" + BeltedorAllAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('确认您的操作，如果是删除记录，将无法恢复！');\">\n";
                    html = html + "</div>\n";
                    html = html + "</form>\n";
                    // The pager gets the total match count, page size, clamped page and the
                    // filtered base URL.
                    html += BeltedorModel.BeltedorGetFun.FunGetPage(Gh,sjsl, pc, page, urls);
                    html = html + "</td></tr></table>\n";
                    break;
            }
            html += BeltedorStruct.AdminRightR();
            html += BeltedorStruct.AdminRightFot("divelse", "38px");
            return html;
        }
        #endregion

        #region 检查路径格式化
        /// <summary>
        /// 检查路径格式化
        /// </summary>
        /// <param name="Gh">主载体</param>
        /// <returns>返回值</returns>
        public static Boolean BeltedorRunIsTrue(TalraRa.PrivaNix.GetBeltedor Gh)
        {
            // IsTrue stays false unless a branch below sets it, so any path that skips the checks
            // returns false.
            Boolean IsTrue = false;
            bool BeltedorFlag=false;
            _ = Gh.GhCallalorBeltedor.CallalorJym;
            string BeltedorDomain = AldaRaWeb.BeltedorGetMainDomain();
            string CallalorWarrant = "", strSQL = "";
            BeltedorDomain = BeltedorDomain.Replace("http://www.", "").Replace("https://www.", "").Replace("https://", "").Replace("http://", "");
            // A host with no dot after its first character, such as localhost, skips every check
            // and returns false.
            if (BeltedorDomain.IndexOf(".") > 0)
            {
                // Everything from the first slash on is dropped, so example.com/admin becomes
                // example.com.
                if (BeltedorDomain.IndexOf("/") > 0) { BeltedorDomain = BeltedorDomain.Replace("/", "|").Split('|')[0]; }
                // Any exception inside the checks is passed to AldaRaOver with the domain, the
                // exception text and the request URL, and IsTrue keeps the value it had when the
                // exception was raised.
                try
                {
                    // A nine-character host is flagged unless it starts with localhost or equals
                    // 127.0.0.1. For example, abcde.com is flagged, and hosts of any other length
                    // are always flagged.
                    if (BeltedorDomain.Length == "localhost".Length)
                    {
                        if (BeltedorDomain.Substring(0, "localhost".Length) != "localhost" && BeltedorDomain != "127.0.0.1") { BeltedorFlag = true; }
                    }
                    else { BeltedorFlag = true; }
                    if (BeltedorFlag)
                    {
                        // A flagged host whose first label is 192 returns true without any
                        // database lookup.
                        if (BeltedorDomain.Split('.')[0] != "192")
                        {
                            // The domain is encrypted with the configured key, and that value is
                            // matched against Warrant for the configured WxUser.
                            CallalorWarrant = AldaRaRsa.BeltedorJmEncrypt(BeltedorDomain, AllVar.BeltedorJmKey);
                            strSQL = "select count(1) from ";
                            strSQL = strSQL + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='"
                                + AllVar.WxUser + "' and Warrant='" + CallalorWarrant + "'";
                            int sl = AldaRaData.CountCmd(strSQL);
                            // The registration table is consulted only when the first count is
                            // zero. A match there sets true, while a non-zero first count leaves
                            // the result false.
                            if (sl == 0)
                            {
                                strSQL = "select count(1) from ";
                                strSQL = strSQL + AllVar.SjkQz() + "CallalorYmrz where BeltedorRegCode='" + CallalorWarrant + "'";
                                sl = AldaRaData.CountCmd(strSQL);
                                if (sl != 0)
                                {
                                    IsTrue = true;
                                }
                            }
                        }
                        else { IsTrue = true; }
                    }
                }
                catch (Exception ex) { AldaRaFun.AldaRaOver(BeltedorDomain + "<br>" + AldaRaWeb.BeltedorGetMainDomain() + "<br>" + ex.ToString() + "\n\b" + System.Web.HttpContext.Current.Request.Url.ToString()); }
            }
            // The result is true only when the 192 shortcut applied or the registration lookup
            // succeeded.
            return IsTrue;
        }
        #endregion
    }
}
