/*
 * Renders a member's short-note pages as HTML strings and carries out the send and delete requests
 * that those pages post back. BeltedorDnInfo and BeltedorSjInfo each build the same three-tab bar
 * and then branch on a view type. "write" gives a compose form, "sendok" and "del" hand off to
 * BeltedorInfoSendOk and BeltedorInfoDeleteOk, and any other value lists ten notes per page from
 * the CallalorLyzt table. Each note is a single row that appears in the sender's sent list and in
 * the recipient's received list. Listing the received view marks its rows as read.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using FennoNor;
using TalraRa;
using AldaRaSub;
using PrivaNix = TalraRa.PrivaNix;
using BeltedorModel = TalraRa.BeltedorModel;
using BeltedorMainEnum = TalraRa.BeltedorEnum.BeltedorMainEnum;

namespace TorleLor.Model
{
    /// <summary>
    /// Builds the member note pages (received, sent, write form) and handles the send and delete
    /// posts. Both renderers read the same CallalorLyzt rows; BeltedorDnInfo shows members' display
    /// names looked up per row, while BeltedorSjInfo prints the stored sender and recipient values
    /// as they are.
    /// </summary>
    public class FentaToNotes
    {
        /// <summary>
        /// BeltedorCallalorInfo 添加修改及HdhCallalorInfo列表DnInfo
        /// </summary>
        public static string BeltedorDnInfo(PrivaNix.GetBeltedor Gh, PrivaNix.BeltedorEnGlobalRequset Hegr, PrivaNix.BeltedorEnCallalorHysj HeHysj)
        {
            // All three values come from the request wrapper Hegr. CallalorHref is the base link
            // that every tab, pager and delete link extends with extra query parameters.
            string CallalorDalvobex = Hegr.CallalorDalvobex;
            string CallalorHref = Hegr.CallalorHref;
            string CallalorType = Hegr.CallalorType;
            string sql, CallalorFxr, fslx, txr, fxrHtml, CallalorMsg, CallalorSxr;
            string CallalorSj, CallalorYn, szr, id;

            // Every branch appends to this one builder, and the outer ztk div opened next is
            // closed only at the end of the method. For the sendok and del cases, the returned
            // markup is therefore just the tab bar inside that div.
            StringBuilder zp = new StringBuilder();
            //--append
            zp.Append("<div class=\"ztk\">\n");
            zp.Append("<div class=\"tm\"><span>\n");
            // Exactly one of the three tabs gets xan_blue to mark the current view: write form,
            // sent list (CallalorFslx=m), or the received list as the fallback.
            if (CallalorType == "write")
            {
                // The sent tab is recognised only from the CallalorFslx request value, so a link
                // that also carried CallalorType=write would still highlight the write tab.
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "我的纸条", CallalorHref, "xan_huise", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "发纸条", CallalorHref + "&CallalorType=write", "xan_blue", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "已发送", CallalorHref + "&CallalorFslx=m", "xan_huise", "auto", ""));
            }
            else if (AldaRaFun.AldaRaRequest("CallalorFslx", 0) == "m")
            {
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "我的纸条", CallalorHref, "xan_huise", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "发纸条", CallalorHref + "&CallalorType=write", "xan_huise", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "已发送", CallalorHref + "&CallalorFslx=m", "xan_blue", "auto", ""));
            }
            else
            {
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "我的纸条", CallalorHref, "xan_blue", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "发纸条", CallalorHref + "&CallalorType=write", "xan_huise", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "已发送", CallalorHref + "&CallalorFslx=m", "xan_huise", "auto", ""));
            }
            zp.Append("</span></div>\n");//--end class tm

            // The sendok and del cases append nothing themselves. Their helpers read the posted
            // fields straight from the request and then redirect or go back, so their output
            // matters more than this method's return value.
            switch (CallalorType)
            {
                /*
                    --添加修改--
                   */
                case "sendok": BeltedorInfoSendOk(CallalorHref);
                    break;
                case "del": BeltedorInfoDeleteOk(CallalorHref);
                    break;
                case "write":
                    // The form posts to the page with action=ok. Of the hidden fields added below,
                    // CallalorType is what sends the post into the sendok case.
                    zp.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
                    zp.Append("<dl>\n");
                    zp.Append("<dt><b>To：</b></dt><dd><div>\n");
                    // The Dlx radio chooses between a typed account (value 1) and the
                    // administrator target (value y). BeltedorInfoSendOk checks only whether Dlx
                    // equals "y", so any other value, or none, falls back to looking up the typed
                    // name.
                    zp.Append("<input type='radio' name='Dlx' value='1'>帐号<input type=\"text\" value=\"\" name=\"CallalorXm\" >\n");
                    zp.Append("<input type='radio' name='Dlx' value='y'>后台管理员\n");
                    zp.Append("<div></dd></dl>\n");
                    zp.Append("<dl>\n");
                    zp.Append("<dt><b>Content：</b></dt><dd>\n");
                    zp.Append("<textarea name=\"CallalorLr\" class=\"dhsrk270\" maxlength=\"600\" ></textarea>\n");
                    zp.Append("</dd></dl>\n");
                    zp.Append("<dl>\n");
                    zp.Append("<dt></dt><dd>\n");
                    zp.Append("<input type=\"submit\" value=\"Send\" class=\"tjk_orange\" >\n");
                    zp.Append("</dd></dl>\n");
                    // Passes the current CallalorDalvobex value through the post unchanged, so the
                    // request after submission still carries it.
                    zp.Append(HdhStruct.BtnSubHide("CallalorDalvobex", CallalorDalvobex, ""));
                    // This hidden value routes the posted form back through the switch to
                    // BeltedorInfoSendOk.
                    zp.Append(HdhStruct.BtnSubHide("CallalorType", "sendok", ""));
                    zp.Append("</form>\n");
                    break;
                default:// DnInfo显示纸条信息
                    fslx = AldaRaFun.AldaRaRequest("CallalorFslx", 0);
                        string DGdHref = CallalorHref;
                    // perpage is set to 20 and then to 10 before use, so the page size in effect
                    // is 10.
                    int perpage = 20, tpage = 0;
                    perpage = 10;
                    tpage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow", 0));
                    // A PageNow that parses to 0 is treated as page 1. Any value below 2,
                    // including a negative one, takes the first-page query further down.
                    if (tpage == 0) { tpage = 1; }
                    // The sent view filters on the sender column, the received view on the
                    // recipient column. Only the sent view adds CallalorFslx to the pager link, so
                    // paging stays inside that view.
                    if (fslx == "m")
                    {
                        // The session member value used here as the sender filter is the same
                        // value BeltedorInfoSendOk writes into CallalorFxr. This is what makes
                        // notes a member sent appear in their own sent view.
                        txr = AllVar.DVarSpace + " where CallalorFxr='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                        DGdHref = DGdHref + "&CallalorFslx=" + fslx;
                    }
                    else
                    {
                        txr = AllVar.DVarSpace + " where CallalorSxr='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                    }
                    // The count uses the same txr filter as the page query, so the pager total
                    // matches the rows that can be listed.
                    sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorLyzt" + txr;
                    int cnt = AldaRaData.CountCmd(sql);//取得记录数   
                    // Ceiling division with a floor of one page. For example, cnt=25 gives
                    // 24/10+1=3 pages; cnt=0 gives -1/10, which C# truncates to 0, so 1 page. A
                    // request for page 7 out of 25 notes is then clamped to page 3.
                    int allp = (cnt - 1) / perpage + 1;
                    if (tpage > allp) { tpage = allp; }
                    // Later pages exclude the ids returned by a subquery over the same filter and
                    // the same CallalorSj Desc order. Both orders must stay identical or pages can
                    // overlap or skip notes.
                    if (tpage < 2)
                    {
                        // HdhGetPageTopRecord builds the row-limit clause. Its last argument is 1
                        // for the outer query and 2 for the exclusion subquery below, so both
                        // clauses depend on the same perpage and tpage.
                        sql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(perpage, tpage, BeltedorMainEnum.BeltedorDataType.strType, 1) +@" 
                        CallalorId,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr from " + AllVar.SjkQz() + "CallalorLyzt " + txr + " order by  CallalorSj Desc";
                    }
                    else
                    {
                        sql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(perpage, tpage, BeltedorMainEnum.BeltedorDataType.strType, 1) + @" 
                        CallalorId,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr from " + AllVar.SjkQz() + "CallalorLyzt" + txr + @" 
                        And CallalorId Not In(select " + HdhSqlAcsFun.HdhGetPageTopRecord(perpage, tpage, BeltedorMainEnum.BeltedorDataType.strType, 2) + " CallalorId from " + AllVar.SjkQz() + "CallalorLyzt " + txr + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                    }
                    int cnti = 0;
                    using (DataTable DTable = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow DRow in DTable.Rows)
                        {
                            cnti++;
                            // The column indices follow the order of the SELECT list (0 id, 1
                            // sender, 2 message, 3 time, 4 read flag, 5 recipient). Reordering
                            // that list means changing these reads too.
                            id = DRow[0].ToString(); CallalorFxr = DRow[1].ToString();
                            // Sender and recipient are stored as account keys (CallalorYh); the
                            // display name is fetched with one query per row.
                            sql = "select CallalorXm from Synedex_CallalorHysj where CallalorYh='" + CallalorFxr.Replace("'", "''") + "'";
                            // Unlike the other queries, this lookup names its table directly
                            // rather than through the AllVar.SjkQz() prefix. If no member matches,
                            // the name shown is whatever GetFieldValue returns for a missing row.
                            fxrHtml = AldaRaData.GetFieldValue(sql, "CallalorXm");
                            CallalorMsg = DRow[2].ToString(); CallalorSj = DRow[3].ToString();
                            CallalorYn = DRow[4].ToString(); CallalorSxr = DRow[5].ToString();
                            sql = "select CallalorXm from Synedex_CallalorHysj where CallalorYh='" + CallalorSxr.Replace("'", "''") + "'";
                            szr = AldaRaData.GetFieldValue(sql, "CallalorXm");
                            if (CallalorFxr == "y") { CallalorFxr = "系统信息"; }
                            zp.Append("<div class=\"bt\">\n");
                            // Both looked-up names and the message body are HTML-encoded before
                            // output. CallalorSj is printed as its stored string form.
                            zp.Append("<span>\n" + CallalorSj + "  From <b>\n" + HttpUtility.HtmlEncode(fxrHtml) + "</b>  To <b>\n" + HttpUtility.HtmlEncode(szr) + "</b> </span>\n");
                            // CallalorYn was read before the update below, so a note shows "news"
                            // on the first view that lists it and not afterwards.
                            if (CallalorYn == "n") { zp.Append("<span class=\"red\">  news</span>\n"); }
                            // The CSS argument ends with a quote, so the onclick handler becomes a
                            // separate attribute on the delete link. The id placed in the link is
                            // checked again on the server by BeltedorInfoDeleteOk.
                            zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "删除", CallalorHref + "&CallalorType=del&CallalorDelId=" + id, "ar xan_black \" onclick=\"checkclick('删除?');", "auto", ""));
                            zp.Append("</div>\n");//class="bt"
                            zp.Append("<div class=\"lr\"><span>\n" + HttpUtility.HtmlEncode(CallalorMsg) + "</span></div>\n");
                            // Only the received view clears the unread flag. When the sender opens
                            // their sent view, the recipient's "news" marker is left as it is.
                            if (fslx != "m")
                            {
                                sql = "update " + AllVar.SjkQz() + "CallalorLyzt set CallalorYn='y'  where CallalorId=" + id;
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                            }
                        }
                    }
                    //--end read data
                    zp.Append(BeltedorModel.BeltedorGetFun.FunGetPage(Gh, cnt, perpage, tpage, DGdHref));
                    break;
            }
            // Closes the ztk div opened at the top, whichever case ran.
            zp.Append("</div>\n");
            return zp.ToString();
        }//--end DnInfo

        /// <summary>
        /// BeltedorSjInfo 添加修改及HdhSjInfo列表SjInfo 前台会员署名信息
        /// </summary>
        public static string BeltedorSjInfo(PrivaNix.GetBeltedor Gh, PrivaNix.BeltedorEnGlobalRequset Hegr, PrivaNix.BeltedorEnCallalorHysj HeHysj)
        {
            // This method takes CallalorDalvobex and CallalorHref from Hegr just as BeltedorDnInfo
            // does. The same tab and pager links are therefore built from them.
            string CallalorDalvobex = Hegr.CallalorDalvobex;
            string CallalorHref = Hegr.CallalorHref;
            // Here the view type is read from the request, not from Hegr as in BeltedorDnInfo.
            string CallalorType = AldaRaFun.AldaRaRequest("CallalorType", 0);
            string DGdHref = CallalorHref;
            string sql, CallalorFxr, fslx, txr, fxrHtml, CallalorMsg, CallalorSxr;
            string CallalorSj, CallalorYn, szr, id;
            StringBuilder zp = new StringBuilder();
            //--append
            zp.Append("<div class=\"ztk\">\n");
            zp.Append("<div class=\"tm\"><span>\n");
            if (CallalorType == "write")
            {
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "我的纸条", CallalorHref, "xan_huise", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "发纸条", CallalorHref + "&CallalorType=write", "xan_blue", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "已发送", CallalorHref + "&CallalorFslx=m", "xan_huise", "auto", ""));
            }
            else if (AldaRaSub.AldaRaFun.AldaRaRequest("CallalorFslx", 0) == "m")
            {
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "我的纸条", CallalorHref, "xan_huise", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "发纸条", CallalorHref + "&CallalorType=write", "xan_huise", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "已发送", CallalorHref + "&CallalorFslx=m", "xan_blue", "auto", ""));
            }
            else
            {
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "我的纸条", CallalorHref, "xan_blue", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "发纸条", CallalorHref + "&CallalorType=write", "xan_huise", "auto", ""));
                zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "已发送", CallalorHref + "&CallalorFslx=m", "xan_huise", "auto", ""));
            }
            zp.Append("</span></div>\n");//--end class tm

            // The cases match BeltedorDnInfo's, so sendok and del reach the same send and delete
            // helpers whichever renderer is used.
            switch (CallalorType)
            {
                /*
                    --添加修改--
                   */
                case "sendok": BeltedorInfoSendOk(CallalorHref);
                    break;
                case "del": BeltedorInfoDeleteOk(CallalorHref);
                    break;
                case "write":
                    zp.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
                    zp.Append("<dl>\n");
                    zp.Append("<dt><b>To：</b></dt><dd>\n");
                    // This form has no Dlx radio, so the post reaches BeltedorInfoSendOk without
                    // Dlx equal to "y". The recipient is always looked up from the typed
                    // CallalorXm.
                    zp.Append("<div><input type=\"text\" value=\"\" class=\"srk\" name=\"CallalorXm\" ><div>\n");
                    zp.Append("</dd></dl>\n");
                    zp.Append("<dl>\n");
                    zp.Append("<dt><b>Content：</b></dt><dd>\n");
                    zp.Append("<textarea name=\"CallalorLr\" class=\"dhsrk270\" maxlength=\"600\" ></textarea>\n");
                    zp.Append("</dd></dl>\n");
                    zp.Append("<dl>\n");
                    zp.Append("<dt></dt><dd>\n");
                    zp.Append("<input type=\"submit\" value=\"Send\" class=\"tjk_orange\" >\n");
                    zp.Append("</dd></dl>\n");
                    zp.Append(HdhStruct.BtnSubHide("CallalorDalvobex", CallalorDalvobex, ""));
                    zp.Append(HdhStruct.BtnSubHide("CallalorType", "sendok", ""));
                    zp.Append(HdhStruct.BtnSubHide("DHy", "m", ""));
                    zp.Append("</form>\n");
                    break;
                default:// SjInfo
                    fslx = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorFslx", 0);
                    DGdHref = CallalorHref;
                    int perpage = 20, tpage = 0;
                    perpage = 10;
                    tpage = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow", 0));
                    if (tpage == 0) { tpage = 1; }
                    // Same sent/received split as BeltedorDnInfo, keyed by the session member on
                    // the sender or the recipient column.
                    if (fslx == "m")
                    {
                        txr = AllVar.DVarSpace + " where CallalorFxr='" + AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                        DGdHref = DGdHref + "&CallalorFslx=" + fslx;
                    }
                    else
                    {
                        txr = AllVar.DVarSpace + " where CallalorSxr='" + AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                    }
                    sql = "select count(CallalorId) from  " + AllVar.SjkQz() + "CallalorLyzt" + txr;
                    int cnt = AldaRaData.CountCmd(sql);//取得记录数   
                    // Same page arithmetic as BeltedorDnInfo: 10 per page, at least one page, and
                    // the requested page clamped to the last one.
                    int allp = (cnt - 1) / perpage + 1;
                    if (tpage > allp) { tpage = allp; }
                    if (tpage < 2)
                    {
                        sql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(perpage, tpage, BeltedorMainEnum.BeltedorDataType.strType, 1) + " CallalorId,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr from  " + AllVar.SjkQz() + "CallalorLyzt" + txr + " order by  CallalorSj Desc";
                    }
                    else
                    {
                        // The exclusion subquery must keep the same filter and the same CallalorSj
                        // Desc order as the outer query, or consecutive pages can repeat or skip
                        // notes.
                        sql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(perpage, tpage, BeltedorMainEnum.BeltedorDataType.strType, 1) + " CallalorId,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr from  " + AllVar.SjkQz() + "CallalorLyzt" + txr + " And CallalorId Not In(select " + HdhSqlAcsFun.HdhGetPageTopRecord(perpage, tpage, BeltedorMainEnum.BeltedorDataType.strType, 2) + " CallalorId from  " + AllVar.SjkQz() + "CallalorLyzt  " + txr + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                    }
                    int cnti = 0;
                    using (DataTable DTable = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow DRow in DTable.Rows)
                        {
                            cnti++;
                            id = DRow[0].ToString(); CallalorFxr = DRow[1].ToString();
                            CallalorMsg = DRow[2].ToString(); CallalorSj = DRow[3].ToString();
                            CallalorYn = DRow[4].ToString(); CallalorSxr = DRow[5].ToString();
                            // A stored sender of "y" is shown under the system-message label.
                            // Every other sender and recipient key is printed exactly as stored.
                            if (CallalorFxr == "y") { CallalorFxr = "系统信息"; }
                            zp.Append("<div class=\"bt\">\n");
                            // The "news" badge reflects the flag as read, before the update below
                            // sets it to y. So it appears only on the first received-view listing
                            // of that note.
                            zp.Append("<span>\n" + CallalorSj + "</span> " + (CallalorYn.Equals("n") ? "<span class=\"red\">  news</span>" : "") + "<br> <span>From <b>\n" + HttpUtility.HtmlEncode(CallalorFxr) + "</b>  To <b>\n" + HttpUtility.HtmlEncode(CallalorSxr) + "</b> </span>\n");
                            zp.Append("</div>\n");//class="bt"
                            zp.Append("<div class=\"lr\"><span>\n" + HttpUtility.HtmlEncode(CallalorMsg) + "</span>\n");
                            // Here the delete link comes after the message and carries an extra
                            // right margin injected through the class argument, unlike the header
                            // placement in BeltedorDnInfo.
                            zp.Append(HdhStruct.FunAnBackHrefCss(Gh, "删除", CallalorHref + "&CallalorType=del&CallalorDelId=" + id, "ar xan_black \" style=\"margin-right:40px;\" onclick=\"checkclick('删除?');", "auto", ""));
                            zp.Append("</div>\n");
                            // As in BeltedorDnInfo, only the received view marks the listed rows
                            // as read, with one update per row.
                            if (fslx != "m")
                            {
                                sql = "update  " + AllVar.SjkQz() + "CallalorLyzt set CallalorYn='y' where CallalorId=" + id;
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                            }
                        }
                    }
                    //--end read data
                    sql = "";
                    // DGdHref was reset to CallalorHref at the start of the default case and
                    // extended only in the sent view.
                    zp.Append(BeltedorModel.BeltedorGetFun.FunGetPage(Gh, cnt, perpage, tpage, DGdHref));
                    break;
            }
            zp.Append("</div>\n");
            return zp.ToString();
        }//--end SjInfo

        /// <summary>
        /// BeltedorInfoSendOk
        /// </summary>
        /// <param name="CallalorHref"></param>
        public static void BeltedorInfoSendOk(string CallalorHref)
        {
            // CallalorXm is the typed recipient text from the compose form. It is matched below
            // against either a member's CallalorXm or their CallalorUser.
            string CallalorXm = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorXm", 0), msg, rsId;
            string DLx = AldaRaSub.AldaRaFun.AldaRaRequest("Dlx", 0);
            if (DLx.Equals("y"))//后台管理员
            {
                // The administrator target is represented by the literal "y". The member lookup is
                // skipped and rsId is set to "y" further down.
                CallalorXm = DLx;
            }
            else
            {
                // The CallalorXm<>'' guard stops an empty entry from matching members whose
                // CallalorXm is blank. An empty entry can still match through CallalorUser if such
                // a row exists.
                int cnti = AldaRaData.CountCmd("select Count(CallalorYh) from  " + AllVar.SjkQz() + "CallalorHysj where ((CallalorXm='" + CallalorXm.Replace("'", "''") + "' and CallalorXm<>'')  Or CallalorUser='" + CallalorXm.Replace("'", "''") + "')");
                if (cnti.Equals(0))
                {
                    AldaRaSub.AldaRaFun.FunHistoryBack("接收用户错误!-02");
                }
            }
            // The self-send check compares the session MemName value with the typed text (or "y").
            // It catches the case where the member types the same string the session holds for
            // their name.
            if (AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.MemName) == CallalorXm) { AldaRaSub.AldaRaFun.FunHistoryBack("不能发纸条信息给自己!-01"); }
            msg = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLr", 0);

            // Length is measured after trimming, but the untrimmed text is stored. For example, "
            // a " trims to length 1 and is rejected, while 600 characters matches the textarea's
            // maxlength.
            if (msg.Trim().Length < 2 || msg.Trim().Length > 600)
            {
                AldaRaSub.AldaRaFun.FunHistoryBack("发送内容不能少于2个字，不能多余600个字！"); return;
            }
            if (CallalorXm.Equals("y"))
            {
                rsId = "y";
            }
            else
            {
                // The stored recipient is the matching member's CallalorYh key, not the name that
                // was typed.
                rsId = AldaRaData.GetFieldValue("select CallalorYh from  " + AllVar.SjkQz() + "CallalorHysj where ((CallalorXm='" + CallalorXm.Replace("'", "''") + "' and CallalorXm<>'') Or CallalorUser='" + CallalorXm.Replace("'", "''") + "')", "CallalorYh");
            }
            // An empty key, from a failed lookup, sends the user back with the failure message and
            // inserts nothing.
            if (rsId.Trim().Length > 0)
            {
                // CallalorSj and CallalorYn are not supplied, so time and read state come from the
                // column defaults.
                FennoNor.AldaRaData.ExecuteCmd("insert into  " + AllVar.SjkQz() + "CallalorLyzt(CallalorFxr,CallalorSxr,CallalorMsg) values('" + AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesMem) + "','" + rsId.Replace("'", "''") + "','" + msg.Replace("'", "''") + "')");
                // On success, control passes to FunTsxx with the base link so the user is taken
                // back to the notes page.
                AldaRaSub.AldaRaFun.FunTsxx("操作成功！", CallalorHref);
            }
            else
            {
                AldaRaSub.AldaRaFun.FunHistoryBack("用户填写错误！操作失败！");
            }
        }//--end BeltedorInfoSendOk
        /// <summary>
        /// Deletes one note by id when the current session member is its sender or its recipient.
        /// Because the sent and received lists share this single row, deleting from either side
        /// removes it for both members.
        /// </summary>
        public static void BeltedorInfoDeleteOk(string CallalorHref)
        {
            // The id is parsed to a number and turned back into a string. Only digits are spliced
            // into the DELETE, and a value that parses to 0 is reported as an error.
            string CallalorDelId = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDelId", 0)).ToString();
            if (CallalorDelId == "0") { AldaRaSub.AldaRaFun.FunHistoryBack("Error!"); }
            string CallalorMem = AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesMem).Replace("'", "''");
            // If the id does not belong to a note the member sent or received, the WHERE clause
            // matches nothing. The success message is still shown either way.
            FennoNor.AldaRaData.ExecuteCmd("delete from  " + AllVar.SjkQz() + "CallalorLyzt  where CallalorId=" + CallalorDelId + " and (CallalorFxr='" + CallalorMem + "' Or CallalorSxr='" + CallalorMem + "')");
            AldaRaSub.AldaRaFun.FunTsxx("操作成功！", CallalorHref);
        }
    }//--end class
}//--end namespace
