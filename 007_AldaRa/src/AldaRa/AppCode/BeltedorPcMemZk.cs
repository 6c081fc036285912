/*
 * Builds the member-side management pages for records in the CallalorWzLr table as HTML strings,
 * for two kinds of category: those whose CallalorWzlm.CallalorMs is 'donation' (wdzkxx) and those
 * marked 'donate' (wdzwxx). Each call reads request values and the logged-in member from session,
 * renders a row of review-status filter links, then branches on CallalorType. 'add' draws an edit
 * form that posts back with CallalorType=aok; 'aok' inserts or updates the row and attaches staged
 * files; 'scwz' and 'donfordoallchoice' delete or move records; any other value lists the member's
 * records page by page. wdzkxx also has a 'zkmx' branch that lists and totals the orders in
 * CallalorDdgl tied to one record. Edits, deletions and listings of CallalorWzLr rows are tied to
 * the session member through CallalorYh, and every SQL statement is built by string concatenation,
 * with SqlStr doubling quotes in text values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using AldaRaArt;
using AldaRaSub;
using TalraRa;
using FennoNor;
using System.Security.Cryptography;
using tenpayLib;

//会员管理类文件
namespace AldaRa.AppCode
{
    /// <summary>
    /// Holds only static methods and no fields, so all state between requests lives in the request,
    /// the session entries read through AllVar (SesMem, AdminHref, PageHref) and the database
    /// tables named in the queries.
    /// </summary>
    public class BeltedorPcMemZk
    {
        /// <summary>
        /// Returns the status link bar followed by the HTML of whichever CallalorType branch ran.
        /// Branches that end in a FunTsxx prompt add nothing to HtmlStr, so only the bar is
        /// returned from them. CallalorDalvobex is not used for any decision here; it is only
        /// written into a hidden field of the add form and of the zkmx search form, so it comes
        /// back on the next post.
        /// </summary>
        public static string wdzkxx(string CallalorDalvobex)	//捐款信息
        {
            // outstr receives only the status filter bar and HtmlStr only the branch body; the two
            // are joined at the end with the bar first, so every branch shares the same bar.
            string outstr = "";
            // Sql is reused for every statement in turn; each query is built and run before the
            // next assignment overwrites it.
            string Sql = "";
            // RecordCount is reused: it holds the posted sub-category in 'add' and
            // 'donfordoallchoice', and the total matching row count in the listing, where it feeds
            // both the page arithmetic and the pager.
            string RecordCount, MaxPages, DMs, CurrPage;   
            string CallalorId = "";
            string HtmlStr = "";
            // istuijian is never changed from "n" in this method and is only written to the hidden
            // CallalorYn field of the add form.
            string istuijian = "n";
            string CallalorLb, tiaozhuan;
            string HtmlFile = "";
            // strTime is never assigned, so the insert writes an empty string into both CallalorWz
            // and CallalorSphh and the update writes one into CallalorWz.
            string CallalorGjc = "", CallalorMc = "", CallalorNin = "", CallalorTp = "", CallalorEig = "", strTime = "", CallalorStr = "", CallalorSj = "", CallalorLr = "", CallalorEnd = "", CallalorTwo = "", CallalorOne = "", CallalorThr = "", CallalorFor = "", CallalorFiv = "", CallalorSix = "", CallalorZy = "", CallalorZro = "", CallalorYhj = "", CallalorLy = "", CallalorSev = "";
            string CallalorPcmb, CallalorSjmb;
            string CallalorYn;
            // tempid collects the column list of the listing query; it is filled only in the
            // default branch, so the column order there decides the indexes used in the row loop.
            System.Text.StringBuilder tempid = new System.Text.StringBuilder();
            // czscs is used only for its Error_Jlbcz message, when a batch move names a
            // sub-category that does not exist.
            BeltedorAllCw czscs = new BeltedorAllCw();

            // This first read feeds the zkmx branch and its links; 'aok' and 'scwz' read the value
            // again, and 'add' replaces it with the raw request value so that a missing id can be
            // told apart from a given one.
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString(); 
            // DMs is the order-status filter of the zkmx view; "0" adds no status condition, while
            // 1, 5 and 6 match the three tabs drawn there.
            DMs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs")).ToString();
            // Xm supplies the field labels of the add form; its members are only read, never set.
            BeltedorAllXm Xm = new BeltedorAllXm();
            
            // CurrPage carries the category id posted as CallalorDlb, not a page number; it keys
            // the CallalorWzlm and CallalorWzLb lookups, is written into CallalorDlb on insert,
            // and "0" in the listing means all of the module's categories.
            CurrPage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString();
            // When GetCsYn returns false for this setting key, FunHistoryBack is called with an
            // error message before the bar or any branch is built.
            if (HdhDataGet.GetCsYn("donforhdhzxzkgl") == false)
            {
                AldaRaFun.FunHistoryBack("操作错误！");
            }
            // CallalorType selects the action below; a missing or unknown value falls through to
            // the listing.
            string CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
            // CallalorWgZt is the review-status filter; its values y, n, d and t are the same
            // codes stored in CallalorYn and tested on each row of the listing.
            string CallalorWgZt = AldaRaFun.AldaRaRequest("CallalorWgZt");
            // The five links are the same in every case; the only difference is which one gets the
            // highlighted xan_blue class while the rest get xan_huise. ALL links to AdminHref
            // alone, dropping both category and status, whereas each status link keeps the current
            // category in CallalorDlb. Example: CallalorWgZt=d highlights the fourth link, 打回.
            outstr += "<dl>";
            switch (CallalorWgZt)
            {
                case "y":
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_blue", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "n":
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_blue", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "d":
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_blue", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "t":
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_blue", "auto", "");
                    break;
                // Any other status value, including an empty or missing one, highlights ALL, which
                // matches the listing applying no status condition in that case.
                default:
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
            }
            outstr += "</dl>";
            // Every branch below either ends with a FunTsxx prompt (save, delete, batch) or fills
            // HtmlStr (add form, order details, listing).
            switch (CallalorType)
            {
                // Save: reads every posted field, inserts when CallalorId is "0" or updates the
                // member's own row otherwise, moves staged files onto the record and shows a
                // success prompt. The form drawn by the 'add' branch is what posts here.
                case "aok": //保存
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    // CallalorZlb is the sub-category chosen in the form's select, or the hidden
                    // "0" sent when the category has no sub-categories.
                    CallalorLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                    CallalorGjc = AldaRaFun.AldaRaRequest("CallalorGjc");
                    CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc");
                    CallalorNin = AldaRaFun.AldaRaRequest("CallalorNin");
                    // CallalorTp is read but never written: the insert stores the uploaded file
                    // path instead, and the update leaves CallalorTp untouched, so the image is
                    // only set when a record is created.
                    CallalorTp = AldaRaFun.AldaRaRequest("CallalorTp");
                    CallalorEig = AldaRaFun.AldaRaRequest("CallalorEig");
                    CallalorStr = AldaRaFun.AldaRaRequest("CallalorStr");
                    CallalorSj = AldaRaFun.AldaRaRequest("CallalorSj");
                    CallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd");
                    CallalorTwo = AldaRaFun.AldaRaRequest("CallalorTwo");
                    CallalorOne = AldaRaFun.AldaRaRequest("CallalorOne");
                    CallalorThr = AldaRaFun.AldaRaRequest("CallalorThr");
                    CallalorFor = AldaRaFun.AldaRaRequest("CallalorFor");
                    CallalorFiv = AldaRaFun.AldaRaRequest("CallalorFiv");
                    CallalorSix = AldaRaFun.AldaRaRequest("CallalorSix");
                    CallalorZy = AldaRaFun.AldaRaRequest("CallalorZy");
                    CallalorZro = AldaRaFun.AldaRaRequest("CallalorZro");
                    CallalorSev = AldaRaFun.AldaRaRequest("CallalorSev");
                    CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
                    // CallalorYhj stays text and is quoted in the SQL here, whereas the goods
                    // method converts it with AldaRaGetNum and writes it unquoted.
                    CallalorYhj = AldaRaFun.AldaRaRequest("CallalorYhj");
                    CallalorLy = AldaRaFun.AldaRaRequest("CallalorLy");
                    CallalorPcmb = AldaRaFun.AldaRaRequest("CallalorPcmb");
                    CallalorSjmb = AldaRaFun.AldaRaRequest("CallalorSjmb");
                    // The category row supplies two values: its CallalorLb, stored on the record
                    // as CallalorLmh and placed in the SQL without quotes, and its CallalorMs,
                    // used below as CallalorBm for attached files.
                    Sql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CurrPage;
                    string CallalorLmh = AldaRaData.GetFieldValue(Sql, "CallalorLb");
                    Sql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CurrPage;
                    string CallalorMs = AldaRaData.GetFieldValue(Sql, "CallalorMs");
                    // CallalorId "0" means a new record; the add form puts "0" in its hidden
                    // CallalorId field for new records, so a fresh form always arrives here.
                    if (CallalorId == "0")
                    {
                        // The upload helper saves the CallalorWj file under UpWj_Djml + UpWj_Tpml
                        // with the allowed types and size from BeltedorUpWj, and the UpWj_Djml
                        // prefix is stripped from the returned path. The stored value is therefore
                        // relative, and the form and listings put UpWj_Djml back in front when
                        // they draw the image.
                        string CallalorWjTp = HdhUpFile.upfileadd("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, 0).Replace(BeltedorUpWj.UpWj_Djml, "");
                        // New rows start with CallalorYn 'n' (pending review) and CallalorYbj 0.
                        // CallalorYh is set to the session member, which later edits, deletions
                        // and the listing match on, and CallalorLy receives the member value plus
                        // 自主添加 instead of the posted CallalorLy. The column list and the value
                        // list must stay in the same order; there are 30 of each.
                        Sql = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn,CallalorTp,CallalorEig,CallalorYbj,CallalorYhj,CallalorFiv,CallalorPcmb,CallalorSjmb,CallalorLmh,CallalorWz,CallalorSphh,CallalorNin,CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorSix,CallalorSev,CallalorLy,CallalorZro,CallalorYh,CallalorStr,CallalorEnd) values("
                            + CallalorLb + "," + CurrPage + ",'" + SqlStr(CallalorMc) + "','" + SqlStr(CallalorGjc) + "','" + SqlStr(CallalorZy) + "','" + SqlStr(CallalorLr) + "','" + SqlStr(CallalorSj) + "','n','" + SqlStr(CallalorWjTp) + "','" + SqlStr(CallalorEig)
                            + "',0,'" + SqlStr(CallalorYhj) + "','" + SqlStr(CallalorFiv) + "','" + SqlStr(CallalorPcmb) + "','" + SqlStr(CallalorSjmb) + "'," + CallalorLmh + ",'" + strTime + "','" + strTime + "','" + SqlStr(CallalorNin) + "','" + SqlStr(CallalorOne)
                            + "','" + SqlStr(CallalorTwo) + "','" + SqlStr(CallalorThr) + "','" + SqlStr(CallalorFor) + "','" + SqlStr(CallalorSix) + "','" + SqlStr(CallalorSev) + "','" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "自主添加','" + SqlStr(CallalorZro)
                            + "','" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "','" + SqlStr(CallalorStr) + "','" + SqlStr(CallalorEnd) + "')";
                    }
                    else   //修改
                    {
                        // The update writes every field back and resets CallalorYn to 'n', so an
                        // edited record returns to pending review and leaves the 'y' filter until
                        // it is reviewed again. Its WHERE needs the id, the category in CurrPage
                        // and the session member to match; if any of them differ, zero rows
                        // change. Unlike the insert, CallalorLy takes the posted value.
                        Sql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc='" + SqlStr(CallalorMc) + "',CallalorStr='" + SqlStr(CallalorStr) + "',CallalorEnd='" + SqlStr(CallalorEnd) + "',CallalorGjc='" + SqlStr(CallalorGjc) + "',CallalorZy='" + SqlStr(CallalorZy)
                            + "',CallalorLr='" + SqlStr(CallalorLr) + "',CallalorYbj=0,CallalorYhj='" + SqlStr(CallalorYhj) + "',CallalorFiv='" + SqlStr(CallalorFiv) + "',CallalorSj='" + SqlStr(CallalorSj) + "',CallalorEig='" + SqlStr(CallalorEig)
                            + "',CallalorPcmb='" + SqlStr(CallalorPcmb) + "',CallalorSjmb='" + SqlStr(CallalorSjmb) + "',CallalorLmh=" + CallalorLmh + ",CallalorWz='" + strTime + "',CallalorSphh='" + HtmlFile + "',CallalorNin='" + SqlStr(CallalorNin)
                            + "',CallalorOne='" + SqlStr(CallalorOne) + "',CallalorTwo='" + SqlStr(CallalorTwo) + "',CallalorThr='" + SqlStr(CallalorThr) + "',CallalorFor='" + SqlStr(CallalorFor) + "',CallalorSix='" + SqlStr(CallalorSix)
                            + "',CallalorSev='" + SqlStr(CallalorSev) + "',CallalorLy='" + SqlStr(CallalorLy) + "',CallalorZro='" + SqlStr(CallalorZro) + "',CallalorYn='n',CallalorLb=" + CallalorLb + AllVar.DVarSpace
                            + "where CallalorId=" + CallalorId + "  And CallalorDlb=" + CurrPage + "   and CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                    }
                    // Runs whichever of the two statements was built above; the following steps
                    // depend on it having run first.
                    AldaRaData.ExecuteCmd(Sql);
                    // The insert returns no id, so the new row is found again as the newest row by
                    // CallalorSj in this category with the same CallalorEig and CallalorMc. This
                    // has to run before the file step, which links files by this id; two records
                    // sharing category, CallalorEig and CallalorMc resolve to the one with the
                    // later CallalorSj.
                    if (CallalorId == "0")
                    {
                        Sql = "select  Top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzLr where  CallalorDlb=" + CurrPage + " And CallalorEig='" + SqlStr(CallalorEig) + "' And CallalorMc='" + SqlStr(CallalorMc) + "' order by CallalorSj Desc";
                        CallalorId = AldaRaData.GetFieldValue(Sql, "CallalorId");
                    }
                    // CallalorSctp is a staging table of files keyed by AllVar.WxUser; when it
                    // holds any rows they are copied into CallalorScLr against this record and
                    // then removed from staging.
                    Sql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    if (AldaRaData.CountCmd(Sql) > 0)
                    {
                        // The stored attachment name is the trimmed record name cut to 28
                        // characters; a 40-character name keeps its first 28, and a null name
                        // becomes empty.
                        string CallalorScMc = CallalorMc == null ? "" : CallalorMc.Trim();
                        if (CallalorScMc.Length > 28)
                        {
                            CallalorScMc = CallalorScMc.Substring(0, 28);
                        }
                        Sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        using (DataTable Rz = AldaRaData.GetDataTable(Sql))
                        {
                            foreach (DataRow Rzr in Rz.Rows)
                            {
                                string CallalorWj = Rzr["CallalorWj"].ToString();
                                // Each attachment row points back to the record through CallalorBh
                                // = record id and CallalorBm = the category's CallalorMs, the pair
                                // the delete branches use to find attachments. CallalorBh is
                                // written as a quoted literal.
                                Sql = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + CallalorLb + ",'" + CallalorMs + "','" + SqlStr(CallalorScMc) + "','" + SqlStr(CallalorWj) + "','" + CallalorId + "')";
                                AldaRaData.ExecuteCmd(Sql);
                            }
                        }
                        // Clearing staging after the copy keeps the same files from being attached
                        // again to the next record saved under this key.
                        Sql = "delete from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        AldaRaData.ExecuteCmd(Sql);
                    }
                    // The success prompt sends the member back to the listing of the same category
                    // and sub-category.
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorZlb=" + CallalorLb);
                    break;
                // Add/edit form: with no CallalorId in the request it prepares defaults for a new
                // record, otherwise it loads that record, then draws the form that posts back as
                // 'aok'.
                case "add": //增加
                    // The posted sub-category preselects the form's select for new records; for
                    // edits CallalorLb is overwritten from the stored row.
                    RecordCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                    CallalorLb = RecordCount;
                    // Taken raw here so that only an empty or missing value counts as new; any
                    // other value, including "0", goes to the edit path.
                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                    istuijian = "n";
                    if (CallalorId == null || CallalorId == "")
                    {
                        CallalorId = "0";
                        CallalorMc = "";
                        // New records default to the current time for CallalorSj, zero for
                        // CallalorYhj, and the category's CallalorPcLr and CallalorSjLr values as
                        // CallalorPcmb and CallalorSjmb, which travel through hidden fields to
                        // 'aok'.
                        CallalorSj = DateTime.Now.ToString();
                        CallalorYhj = "0";
                        CallalorPcmb = AldaRaData.GetFieldValue("select CallalorPcLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CurrPage, "CallalorPcLr");
                        CallalorSjmb = AldaRaData.GetFieldValue("select CallalorSjLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CurrPage, "CallalorSjLr");
                    }
                    else   //修改
                    {
                        // Columns are read back by position, so the SELECT order and the indexes
                        // below must stay in step; only CallalorZro is read by name. Values come
                        // from Rows[0], so the id has to match an existing row. The query does not
                        // filter on the owner.
                        Sql = "select CallalorLb,CallalorGjc,CallalorMc,CallalorNin,CallalorTp,CallalorEig,CallalorStr,CallalorSj,CallalorEnd,CallalorTwo,CallalorOne,CallalorFor,CallalorThr,CallalorFiv,CallalorSix,CallalorZy,CallalorZro,CallalorSev,CallalorLr,CallalorYhj,CallalorLy,CallalorPcmb,CallalorSjmb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorId);
                        using (DataTable Rz = AldaRaData.GetDataTable(Sql))
                        {
                            CallalorLb = Rz.Rows[0][0].ToString();
                            CallalorGjc = Rz.Rows[0][1].ToString();
                            CallalorMc = Rz.Rows[0][2].ToString();
                            CallalorNin = Rz.Rows[0][3].ToString();
                            CallalorTp = Rz.Rows[0][4].ToString();
                            CallalorEig = Rz.Rows[0][5].ToString();
                            CallalorStr = Rz.Rows[0][6].ToString();
                            // Start and end dates that parse are cut to yyyy-MM-dd, the format an
                            // HTML date input accepts, so a stored value with a time part shows
                            // only the day in the CallalorStr and CallalorEnd inputs; values that
                            // do not parse are shown as stored.
                            if (AldaRaFun.AldaRaIsDate(CallalorStr))
                            {
                                DateTime datetn = DateTime.Parse(CallalorStr);
                                CallalorStr = datetn.ToString("yyyy-MM-dd");
                            }
                            CallalorSj = Rz.Rows[0][7].ToString();
                            CallalorEnd = Rz.Rows[0][8].ToString();
                            if (AldaRaFun.AldaRaIsDate(CallalorEnd))
                            {
                                DateTime datetn = DateTime.Parse(CallalorEnd);
                                CallalorEnd = datetn.ToString("yyyy-MM-dd");
                            }
                            CallalorTwo = Rz.Rows[0][9].ToString();
                            CallalorOne = Rz.Rows[0][10].ToString();
                            CallalorFor = Rz.Rows[0][11].ToString();
                            CallalorThr = Rz.Rows[0][12].ToString();
                            CallalorFiv = Rz.Rows[0][13].ToString();
                            CallalorSix = Rz.Rows[0][14].ToString();
                            CallalorZy = Rz.Rows[0][15].ToString();
                            CallalorZro = Rz.Rows[0]["CallalorZro"].ToString();
                            CallalorSev = Rz.Rows[0][17].ToString();
                            CallalorLr = Rz.Rows[0][18].ToString();
                            CallalorYhj = Rz.Rows[0][19].ToString();
                            CallalorLy = Rz.Rows[0][20].ToString();
                            CallalorPcmb = Rz.Rows[0][21].ToString();
                            CallalorSjmb = Rz.Rows[0][22].ToString();
                        }
                    }
                    // The form element sits inside the table element, and each field is one table
                    // row of spacer cell, label cell, input cell and spacer cell.
                    HtmlStr += "<table class=\"tablelb\" cellspacing=\"0\">\n";
                    // The form is multipart so the CallalorWj file can be uploaded, and onsubmit
                    // runs addlr to copy the editor text into the hidden CallalorLr field before
                    // posting.
                    HtmlStr += "<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\" onsubmit='addlr()'>\n";
                    // Without a stored image (empty or "0") a file input is shown; once an image
                    // exists it is only displayed, prefixed with UpWj_Djml, and this form offers
                    // no field to replace it.
                    if (string.IsNullOrEmpty(CallalorTp) || CallalorTp == "0")
                    {
                        HtmlStr += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Xm.ZkZp + "：</b></td><td align=\"left\">\n";
                        HtmlStr += HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "");
                        HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    }
                    else
                    {
                        HtmlStr += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Xm.ZkZp + "：</b></td><td align=\"left\"><img src='" + BeltedorUpWj.UpWj_Djml + CallalorTp + "' style='max-width:300px;' /></td><td width=\"10\"></td></tr>\n";
                    }
                    HtmlStr += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Xm.ZkXm + "：</b></td><td align=\"left\">\n";
                    // The type argument passed for the name field carries embedded quote
                    // characters and a required token alongside text.
                    HtmlStr += HdhStruct.BtnSubList("CallalorMc", CallalorMc, "text\"  required \"", "dsrk", "");
                    // When the category has no sub-categories in CallalorWzLb, a hidden
                    // CallalorZlb of "0" is posted; otherwise a select lists a "0" choice followed
                    // by every sub-category of this category.
                    Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CurrPage;
                    if (AldaRaData.CountCmd(Sql) == 0)
                    {
                        HtmlStr += HdhStruct.BtnSubHide("CallalorZlb", "0");
                    }
                    else
                    {
                        HtmlStr += "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + Xm.Sszlm + "：</b><select size=\"1\" name=\"CallalorZlb\" >\n";
                        // The "0" choice is preselected when the record has no sub-category, which
                        // is also the case for new records opened without CallalorZlb.
                        if (CallalorLb == "0")
                        {
                            HtmlStr += "<option value=\"0\" selected >" + Xm.Bxzlm + "</option>\n";
                        }
                        else
                        {
                            HtmlStr += "<option value=\"0\">" + Xm.Bxzlm + "</option>\n";
                        }
                        Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CurrPage;
                        using (DataTable Rz = AldaRaData.GetDataTable(Sql))
                        {
                            foreach (DataRow Rzr in Rz.Rows)
                            {
                                string CallalorId1, CallalorMc1;
                                CallalorId1 = Rzr[0].ToString();
                                CallalorMc1 = Rzr[1].ToString();
                                // Ids are compared as strings, so the stored CallalorLb must have
                                // the same text form as the CallalorWzLb id for its option to be
                                // preselected.
                                if (CallalorLb == CallalorId1)
                                {
                                    HtmlStr += "<option value=\"" + CallalorId1 + "\" selected >\n" + CallalorMc1 + "</option>\n";
                                }
                                else
                                {
                                    HtmlStr += "<option value=\"" + CallalorId1 + "\">\n" + CallalorMc1 + "</option>\n";
                                }
                            }
                        }
                        HtmlStr += "</select>\n";

                    }
                    // The two template values are not editable; they are posted back unchanged and
                    // written again by 'aok'.
                    HtmlStr += HdhStruct.BtnSubHide("CallalorPcmb", CallalorPcmb);
                    HtmlStr += HdhStruct.BtnSubHide("CallalorSjmb", CallalorSjmb);
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Xm.Zkqy + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorEig", CallalorEig, "text\"  required \"", "dsrk", "");
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.Zkxb + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorNin", CallalorNin, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td width=\"110\" ><b>" + Xm.Gjc + "：</b></td><td align=\"left\">\n";
                    // The class argument here carries a closing quote and an inline width style in
                    // place of a class name.
                    HtmlStr += HdhStruct.BtnSubList("CallalorGjc", CallalorGjc, "text", "\" style='width:390px;'", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td ><b>" + Xm.ZkQkyl + "：</b></td><td align=\"left\"><textarea name=\"CallalorZy\" class=\"dsrk\" >\n" + CallalorZy + "</textarea></td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.Fbsj + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorSj", CallalorSj, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkCsrq + "：</b></td><td align=\"left\">\n";
                    // CallalorStr and CallalorEnd use date inputs, which is why the edit path
                    // reformats them to yyyy-MM-dd above.
                    HtmlStr += HdhStruct.BtnSubList("CallalorStr", CallalorStr, "date", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkZzrq + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorEnd", CallalorEnd, "date", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkFqxm + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorTwo", CallalorTwo, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkMqxm + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorOne", CallalorOne, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkJdlbj + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorFor", CallalorFor, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.Zkjtzz + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorThr", CallalorThr, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkYzbm + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorFiv", CallalorFiv, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkJtqtcy + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorSix", CallalorSix, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkJtzysr + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorZro", CallalorZro, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkXgmmjd + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorSev", CallalorSev, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkCkzzbz + "：</b></td><td align=\"left\">\n";
                    // The amount input is followed by BeltedorAllDd.Yuan and 年, marking the value
                    // as a yearly figure.
                    HtmlStr += HdhStruct.BtnSubList("CallalorYhj", CallalorYhj, "text", "xsrk", "") + BeltedorAllDd.Yuan + "/年";
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.ZkSjly + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorLy", CallalorLy, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    // The page loads UEditor from ../admin, seeds the editor with the stored
                    // CallalorLr inside a text/plain script block, and addlr copies
                    // UE.getEditor('editor').getContent() into the hidden CallalorLr input, the
                    // only path by which the body text reaches 'aok'.
                    HtmlStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.config.js\"></script>\n";
                    HtmlStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.all.min.js\"> </script>\n";
                    HtmlStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/lang/zh-cn/zh-cn.js\"></script>\n";
                    HtmlStr += "<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:500px;\">\n" + CallalorLr + "</script>\n";
                    HtmlStr += "<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n";
                    HtmlStr += "<script type=\"text/javascript\">\n";
                    HtmlStr += " var ue = UE.getEditor('editor');";
                    HtmlStr += " function addlr() {";
                    HtmlStr += " document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();";
                    HtmlStr += "  return 1;";
                    HtmlStr += " }";
                    HtmlStr += "</script>\n";
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    // The hidden fields carry the round trip: CallalorType=aok makes the next
                    // request save, CallalorId is "0" for new records or the loaded id for edits,
                    // and CallalorDlb keeps the category that the update's WHERE and the insert
                    // both use.
                    HtmlStr += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "antjk", "");
                    HtmlStr += HdhStruct.BtnSubHide("CallalorDlb", CurrPage);
                    HtmlStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorDalvobex);
                    HtmlStr += HdhStruct.BtnSubHide("CallalorType", "aok");
                    HtmlStr += HdhStruct.BtnSubHide("CallalorYn", istuijian);
                    HtmlStr += HdhStruct.BtnSubHide("CallalorId", CallalorId);
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr = HtmlStr + "" + "" + "" + "";
                    HtmlStr += "</form>\n";
                    HtmlStr += "</table>\n";
                    break;
                // Single delete: only acts when a row with this id belongs to the session member.
                // It removes the record's image file, then every attachment file and row in
                // CallalorScLr whose CallalorBm equals the module type GetMklx gives for the
                // category, and finally the record row. The success prompt is shown whether or not
                // a row matched.
                case "scwz": //单个删除
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " And CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                    if (AldaRaData.CountCmd(Sql) > 0)
                    {
                        // The same two-column query runs twice through GetFieldValue, once for
                        // each column needed.
                        Sql = "select CallalorTp,CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " And CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                        CallalorTp = AldaRaData.GetFieldValue(Sql, "CallalorTp");
                        string CallalorDlb = AldaRaData.GetFieldValue(Sql, "CallalorDlb");
                        HdhGetSub.DoDeleteFile(CallalorTp);
                        string mklx = HdhDataGet.GetMklx(CallalorDlb);
                        // Attachments are found by the pair CallalorBh and CallalorBm, the same
                        // pair 'aok' writes when it moves staged files.
                        Sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + CallalorId + " And CallalorBm='" + mklx + "'";
                        using (DataTable rsa = AldaRaData.GetDataTable(Sql))
                        {
                            foreach (DataRow rsar in rsa.Rows)
                            {
                                CallalorTp = rsar[0].ToString();
                                HdhGetSub.DoDeleteFile(CallalorTp);
                            }
                        }
                        // Attachment rows go after their files, so the file paths are read before
                        // the rows that hold them disappear.
                        Sql = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + CallalorId + " And CallalorBm='" + mklx + "'";
                        AldaRaData.ExecuteCmd(Sql);
                        // This delete has no owner condition of its own; the ownership count above
                        // is what limits it to the member's rows.
                        Sql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId;
                        AldaRaData.ExecuteCmd(Sql);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    break;
                // Batch action: CallalorCount says how many CallalorDoRecord1..N fields were
                // posted and DoChoice picks delete or move. Convert.ToInt16 returns 0 for a null
                // string, giving no iterations, but throws on an empty or non-numeric string or
                // one above 32767; the conversion runs again on every loop test.
                case "donfordoallchoice":
                    string CallalorCount = AldaRaFun.AldaRaRequest("CallalorCount");
                    string DoChoice = AldaRaFun.AldaRaRequest("DoChoice");
                    RecordCount = AldaRaFun.AldaRaRequest("CallalorZlb");
                    switch (DoChoice)
                    {
                        // Each posted id is skipped when it is "0" or not owned by the session
                        // member. For the rest, attachments stored under CallalorBm 'news' lose
                        // their files and rows, the record image is deleted, then the record row
                        // is deleted with the owner condition repeated.
                        case "delerecord": //批量删除（按照ID）
                            for (int i = 1; i <= Convert.ToInt16(CallalorCount); i++)
                            {
                                CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i)).ToString();
                                Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " And CallalorYh='" + SqlStr(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
                                if (CallalorId != "0" && AldaRaData.CountCmd(Sql) > 0)
                                {
                                    Sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBm='news' And CallalorBh=" + CallalorId + " Order By CallalorSj Desc";
                                    using (DataTable RsDt = AldaRaData.GetDataTable(Sql))
                                    {
                                        foreach (DataRow RsDtr in RsDt.Rows)
                                        {
                                            CallalorTp = RsDtr[0].ToString();
                                            // Paths of five characters or fewer after trimming,
                                            // including empty ones, are not passed to
                                            // DoDeleteFile.
                                            if (CallalorTp.Trim().Length > 5)
                                            {
                                                HdhGetSub.DoDeleteFile(CallalorTp);
                                            }

                                        }
                                    }
                                    Sql = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBm='news' And CallalorBh=" + CallalorId;
                                    AldaRaData.ExecuteCmd(Sql);
                                    Sql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + CallalorId;
                                    CallalorTp = AldaRaData.GetFieldValue(Sql, "CallalorTp");
                                    // The record's own image passes the same length test before
                                    // its file is deleted.
                                    if (CallalorTp.Trim().Length > 5)
                                    {
                                        HdhGetSub.DoDeleteFile(CallalorTp);
                                    }
                                    Sql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " And CallalorYh='" + SqlStr(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
                                    AldaRaData.ExecuteCmd(Sql);
                                }
                            }
                            break;
                        // Move: the target sub-category from CallalorMoveToInput must exist in
                        // CallalorWzLb; otherwise FunHistoryBack is called with Error_Jlbcz before
                        // the loop.
                        case "moveto": //批量转移（按照ID）
                            string CallalorMoveToInput = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMoveToInput")).ToString();
                            Sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + CallalorMoveToInput;
                            if (AldaRaData.CountCmd(Sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(czscs.Error_Jlbcz);
                            }
                            for (int i = 1; i <= Convert.ToInt16(CallalorCount); i++)
                            {
                                CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i)).ToString();
                                // For each posted id, CallalorDlb is read from the CallalorWzLb
                                // row whose CallalorId equals that same posted id, and the record
                                // then receives that CallalorDlb and the target as CallalorLb; the
                                // update touches only rows owned by the session member. CurrPage
                                // is overwritten on each pass.
                                Sql = "select CallalorDlb From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + CallalorId;
                                CurrPage = AldaRaData.GetFieldValue(Sql, "CallalorDlb");
                                Sql = "update " + AllVar.SjkQz() + "CallalorWzLr set  CallalorDlb=" + CurrPage + ", CallalorLb=" + CallalorMoveToInput + "" + AllVar.DVarSpace + "where CallalorId=" + CallalorId + " And CallalorYh='" + SqlStr(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
                                AldaRaData.ExecuteCmd(Sql);
                            }
                            break;
                        default:
                            // An unrecognised DoChoice shows an error prompt whose return link
                            // carries the posted CallalorZlb as CallalorLb.
                            AldaRaFun.FunTsxx("操作错误！", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&CallalorLb="+ RecordCount);
                            break;
                    }
                    // This success prompt follows every inner branch, including the default one
                    // that has just issued an error prompt.
                    AldaRaFun.FunTsxx("操作成功！", AldaRaFun.FunGetSesVal(AllVar.AdminHref));//跳转页面提示
                    break;
                // Order details for one record: normalises a date range, draws a search form and
                // status tabs, lists matching orders from CallalorDdgl joined to member rows in
                // CallalorHysj, and shows their total amount.
                case "zkmx": //捐赠明细
                    // tiaozhuan is the base link for the tabs: the current admin page plus this
                    // type and record id, to which each tab appends its DMs.
                    tiaozhuan = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=" + CallalorType + "&CallalorId=" + CallalorId;
                    string StrTime = AldaRaFun.AldaRaRequest("StrTime");
                    string EndTime = AldaRaFun.AldaRaRequest("EndTime");
                    // Zkr is the member search text; it only takes effect when the search form was
                    // posted with Ss=ok.
                    string Zkr = AldaRaFun.AldaRaRequest("Zkr");
                    string CallalorDdj = "0";
                    // A missing or unparsable start date falls back to 20 days before today, and a
                    // valid one is rewritten as yyyy-MM-dd; either way StrTime ends up non-empty
                    // in that format.
                    if (AldaRaFun.AldaRaIsDate(StrTime) == false || string.IsNullOrEmpty(StrTime))
                    {
                        DateTime da = DateTime.Now;
                        da = da.AddDays(-20);
                        StrTime = da.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        DateTime da = DateTime.Parse(StrTime);
                        StrTime = da.ToString("yyyy-MM-dd");
                    }
                    // An end date that fails AldaRaIsDate becomes today, and a valid one is
                    // rewritten as yyyy-MM-dd.
                    if (AldaRaFun.AldaRaIsDate(EndTime) == false || string.IsNullOrEmpty(StrTime))
                    {
                        DateTime da = DateTime.Now;
                        EndTime = da.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        DateTime da = DateTime.Parse(EndTime);
                        EndTime = da.ToString("yyyy-MM-dd");
                    }
                    HtmlStr += "<form action='?action=ok' method='post'><div>";
                    // The record name CallalorMc is shown as a heading; the id read at the top of
                    // the method selects it.
                    Sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId;
                    HtmlStr = HtmlStr + "<b>受款人姓名：<b>" + AldaRaData.GetFieldValue(Sql, "CallalorMc");
                    // Zkr is HTML-encoded before it goes back into the search box so a typed quote
                    // or angle bracket cannot end the value attribute.
                    HtmlStr += "<br>捐款记录搜索：</b><input type='text' name=Zkr value='" + HttpUtility.HtmlEncode(Zkr) + "'><b>开始日期：</b><input type='date' name=StrTime value='" + StrTime + "'> <b>结束日期：</b><input type='date' name=EndTime value='" + EndTime + "'>";
                    HtmlStr += "<input type='submit' value='搜索'>";
                    // The hidden fields resend category, type, record id and status filter so the
                    // search lands back in this same branch with the same tab selected.
                    HtmlStr = HtmlStr + "<input type='hidden' name=CallalorDlb value='" + CurrPage + "'>";
                    HtmlStr = HtmlStr + "<input type='hidden' name=CallalorDalvobex value='" + CallalorDalvobex + "'>";
                    HtmlStr = HtmlStr + "<input type='hidden' name=CallalorType value='" + CallalorType + "'>";
                    HtmlStr = HtmlStr + "<input type='hidden' name=CallalorId value='" + CallalorId + "'>";
                    // Ss=ok marks a post from this form; only then are the date range and the
                    // member search applied to the order query.
                    HtmlStr += "<input type='hidden' name=Ss value='ok'>";
                    HtmlStr = HtmlStr + "<input type='hidden' name=DMs value='" + DMs + "'>";
                    HtmlStr += "</div></form>";
                    // Tabs 1, 5 and 6 are the order statuses this view offers; the matching DMs is
                    // highlighted, and any other value, including 0, highlights none.
                    switch (DMs)
                    {
                        case "6":
                            HtmlStr += HdhStruct.FunAnBackHrefCss("待支付捐款", tiaozhuan + "&DMs=1", "xan_huise", "auto", "");
                            HtmlStr += HdhStruct.FunAnBackHrefCss("已完成捐款", tiaozhuan + "&DMs=5", "xan_huise", "auto", "");
                            HtmlStr += HdhStruct.FunAnBackHrefCss("异常终止捐款", tiaozhuan + "&DMs=6", "xan_blue", "auto", "");
                            break;
                        case "5":
                            HtmlStr += HdhStruct.FunAnBackHrefCss("待支付捐款", tiaozhuan + "&DMs=1", "xan_huise", "auto", "");
                            HtmlStr += HdhStruct.FunAnBackHrefCss("已完成捐款", tiaozhuan + "&DMs=5", "xan_blue", "auto", "");
                            HtmlStr += HdhStruct.FunAnBackHrefCss("异常终止捐款", tiaozhuan + "&DMs=6", "xan_huise", "auto", "");
                            break;
                        case "1":
                            HtmlStr += HdhStruct.FunAnBackHrefCss("待支付捐款", tiaozhuan + "&DMs=1", "xan_blue", "auto", "");
                            HtmlStr += HdhStruct.FunAnBackHrefCss("已完成捐款", tiaozhuan + "&DMs=5", "xan_huise", "auto", "");
                            HtmlStr += HdhStruct.FunAnBackHrefCss("异常终止捐款", tiaozhuan + "&DMs=6", "xan_huise", "auto", "");
                            break;
                        default:
                            HtmlStr += HdhStruct.FunAnBackHrefCss("待支付捐款", tiaozhuan + "&DMs=1", "xan_huise", "auto", "");
                            HtmlStr += HdhStruct.FunAnBackHrefCss("已完成捐款", tiaozhuan + "&DMs=5", "xan_huise", "auto", "");
                            HtmlStr += HdhStruct.FunAnBackHrefCss("异常终止捐款", tiaozhuan + "&DMs=6", "xan_huise", "auto", "");
                            break;
                    }
                    tiaozhuan = tiaozhuan + "&DMs=" + DMs;

                    // Table header for the order rows: order number with its time, donor, amount,
                    // and the start-to-end period.
                    HtmlStr += "<br><table border='0' width='100%' cellapdding='15' cellspacing='0' class='tablelb'>\n";
                    HtmlStr += "<tbody><tr class='bt'><td width='10'></td>\n";
                    HtmlStr += "<td width='260' align='center'><b class='white'>捐款订单</b></td>\n";
                    HtmlStr += "<td width='100' align='center'><b class='white'>捐款人/电话</b></td>\n";
                    HtmlStr += "<td width='120' align='center'><b class='white'>捐款金额</b></td>\n";
                    HtmlStr += "<td height='30' align='center'><b class='white'>捐款年限</b></td>\n";
                    HtmlStr += "</tr>\n";
                    // CallalorDdlx=2 together with CallalorZkid = record id selects this record's
                    // orders; CallalorId is the value read at the top of the method, already
                    // passed through AldaRaGetNum.
                    string fl = " where CallalorDdlx=2 and CallalorZkid=" + CallalorId.ToString();
                    // DMs "0" leaves the status open; any other number adds CallalorDdzt = DMs.
                    if (DMs != "0")
                    {
                        fl = fl + " and CallalorDdzt=" + DMs;
                    }
                    if (AldaRaFun.AldaRaRequest("Ss") == "ok")
                    {
                        // The range excludes the start bound and includes the end bound, both
                        // date-only strings. Example: with the defaults and no input, orders
                        // placed after the bound 20 days back and up to today's bound are listed.
                        // A non-empty Zkr then keeps only orders whose member's CallalorYh
                        // contains that text, using LIKE with quotes escaped by SqlStr.
                        fl = fl + " and (CallalorXdsj>'" + StrTime + "' and CallalorXdsj<='" + EndTime + "')";
                        if (Zkr.Length > 0)
                        {
                            fl = fl + " And CallalorUid in (select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh like '%" + SqlStr(Zkr) + "%')";
                        }
                    }
                    // isnull turns the sum over an empty result into 0, so the total line always
                    // shows a number; SumCmd returns it as a string for AldaRaGetDoubleAll to
                    // format.
                    Sql = "select isnull(sum(CallalorDdje),0) from " + AllVar.SjkQz() + "CallalorDdgl " + fl;
                    CallalorDdj = AldaRaData.SumCmd(Sql);
                    // Orders (alias a) join members (alias b) on CallalorId = CallalorUid; only
                    // CallalorSj is qualified and comes from the member table, shown under the
                    // donor column. The same fl filter is appended, so the list and the total
                    // cover the same rows.
                    Sql = "select CallalorDdh,CallalorYh,CallalorXdSj,CallalorStr,CallalorEnd,CallalorDdje,b.CallalorSj,CallalorDdzt from " + AllVar.SjkQz() + "CallalorDdgl a join " + AllVar.SjkQz() + "CallalorHysj b on CallalorId=CallalorUid";
                    Sql = Sql + fl;
                    using (DataTable RsVoteOptionDT = AldaRaData.GetDataTable(Sql))
                    {
                        foreach (DataRow RsVoteOptionDR in RsVoteOptionDT.Rows)
                        {
                            HtmlStr += "<tr><td></td>\n";
                            // The query names CallalorXdSj while this reads CallalorXdsj; DataRow
                            // lookup by name falls back to a case-insensitive match, so it
                            // resolves to the same column.
                            HtmlStr = HtmlStr + "<td align='left'>\n" + RsVoteOptionDR["CallalorDdh"] + "<br>下单时间：" + RsVoteOptionDR["CallalorXdsj"] + "</td>\n";
                            HtmlStr = HtmlStr + "<td>\n" + RsVoteOptionDR["CallalorYh"] + "<br>" + RsVoteOptionDR["CallalorSj"] + "</td>\n";
                            HtmlStr = HtmlStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>" + RsVoteOptionDR["CallalorDdje"] + "元</td>\n";
                            // The period cell joins the order's CallalorStr and CallalorEnd with
                            // two dashes, as stored.
                            HtmlStr = HtmlStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>\n" + RsVoteOptionDR["CallalorStr"] + "--" + RsVoteOptionDR["CallalorEnd"] + "</td>\n";
                            HtmlStr += "</tr>\n";
                        }
                    }
                    HtmlStr += "</tbody></table>\n";
                    // The total comes from the separate sum query, not from adding up the rows
                    // drawn above.
                    HtmlStr = HtmlStr + "<br><b>本次查询涉及捐款金额：" + AldaRaFun.AldaRaGetDoubleAll(CallalorDdj) + "元";
                    break;
                // Listing: a left column of the module's categories and a right column with a page
                // of the member's records, filtered by category, status and sub-category.
                default:
                    CallalorWgZt = AldaRaFun.AldaRaRequest("CallalorWgZt");
                    // The status value is handed to websafe.OutFeiFa before it is put into links
                    // and the WHERE clause.
                    websafe.OutFeiFa(CallalorWgZt);
                    HtmlStr += "<table class=\"tablelb\" cellspacing=\"0\" cellspacing=\"0\" ><tr>\n";
                    HtmlStr += "<td width=\"170\" valign=\"top\" class=\"bt\" align=\"left\" >";
                    HtmlStr += "<div class=\"gdcd\">";
                    // Only categories of module type 'donation' with CallalorLb above 0 are
                    // listed, ordered by CallalorLb then CallalorPl; each gets a filter link that
                    // keeps the status and an 增加 link that opens the add form for that category.
                    Sql = "select CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorMs='donation' And CallalorLb>0 Order by CallalorLb asc,CallalorPl asc";
                    using (DataTable Rz = AldaRaData.GetDataTable(Sql))
                    {
                        foreach (DataRow Rzr in Rz.Rows)
                        {
                            string CallalorDlb = Rzr[0].ToString();
                            CallalorMc = Rzr[1].ToString();
                            // The category equal to the requested CallalorDlb gets class xok and
                            // the others xlm, marking the one being browsed.
                            if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString() == CallalorDlb)
                            {
                                HtmlStr += "<div class=\"xok\">◆ <a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CallalorDlb + "&CallalorWgZt=" + CallalorWgZt + "\">" + CallalorMc + "</a> 【<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add&CallalorDlb=" + CallalorDlb + "\" class=\"orange\">增加</a>】</div>";
                            }
                            else
                            {
                                HtmlStr += "<div class=\"xlm\">◆ <a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CallalorDlb + "&CallalorWgZt=" + CallalorWgZt + "\">" + CallalorMc + "</a> 【<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add&CallalorDlb=" + CallalorDlb + "\" class=\"orange\">增加</a>】</div>";
                            }
                        }
                    }
                    CurrPage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString();
                    HtmlStr += "</div>";
                    HtmlStr += "</td>";
                    HtmlStr += "<td valign=\"top\">";
                    // xh numbers the rows from 1 and is used only in the per-row CallalorDoRecord
                    // names.
                    int xh = 0;
                    // CallalorLb here is the sub-category filter from the request; empty means no
                    // sub-category condition.
                    CallalorLb = AldaRaFun.AldaRaRequest("CallalorLb");
                    RecordCount = CallalorLb;
                    CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
                    // The pager's base link is kept in session under AllVar.PageHref and read back
                    // by FunGetPage at the end; it adds CallalorLb and CallalorYn to AdminHref.
                    HttpContext.Current.Session[AllVar.PageHref] = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + CallalorLb + "&CallalorYn=" + CallalorYn;
                    // The page size is fixed at 20 rows and drives both the page count and the
                    // skip count of the paging query.
                    int PageSize = 20;
                    int iPageNo = 0;
                    iPageNo = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    tempid.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorDlb,CallalorTp");
                    // The ninth column is a correlated subquery summing CallalorDdje over the
                    // orders with status 5 for each record (alias a); isnull makes records without
                    // such orders show 0, and the row loop reads it at index 8.
                    tempid.Append(",(select isnull(sum(CallalorDdje),0) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5)");
                    // A page number of 0 is treated as the first page.
                    if (iPageNo == 0)
                        iPageNo = 1;
                    string SqlWhere;
                    // The WHERE always limits rows to the session member and to categories of
                    // module type 'donation'; a chosen category narrows it to that CallalorDlb,
                    // and the optional status and sub-category conditions are appended after it.
                    if (CurrPage == "0")
                    {
                        SqlWhere = AllVar.DVarSpace + "where CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donation') ";
                    }
                    else
                    {
                        SqlWhere = AllVar.DVarSpace + "where CallalorDlb='" + CurrPage + "' And CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donation') ";
                    }
                    if (CallalorWgZt != null && CallalorWgZt.Length > 0)
                    {
                        SqlWhere = SqlWhere + " And CallalorYn='" + CallalorWgZt + "'";
                    }
                    if (CallalorLb != null && CallalorLb.Length > 0)
                    {
                        // The sub-category value goes through AldaRaGetNum before it is appended
                        // unquoted.
                        SqlWhere = SqlWhere + " And CallalorLb=" + AldaRaFun.AldaRaGetNum(CallalorLb);
                    }
                    // The count uses the same SqlWhere as the page query, so the pager and the
                    // drawn rows describe the same set.
                    if (CurrPage == "0")
                    {
                        Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + SqlWhere;
                    }
                    else
                    {
                        Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + SqlWhere;
                    }
                    // MaxPages rounds the count up to whole pages of 20 with integer division: 45
                    // rows give (44/20)+1 = 3, 20 rows give 1, and 0 rows give (-1/20)+1 = 1
                    // because C# division truncates toward zero. A requested page beyond that is
                    // pulled back to the last page.
                    RecordCount = AldaRaData.CountCmd(Sql).ToString();
                    MaxPages = (((int.Parse(RecordCount) - 1) / PageSize) + 1).ToString();
                    if (iPageNo > int.Parse(MaxPages))
                    {
                        iPageNo = int.Parse(MaxPages);
                    }
                    // Paging uses TOP with NOT IN: page 1 takes the newest rows by CallalorSj, and
                    // page p skips the ids of the first (p-1)*20 rows of the same filtered,
                    // same-ordered set, so page 3 skips 40. When no category is chosen the row
                    // limit comes from AllVar.PageSize, while the skip count still uses the local
                    // 20.
                    if (CurrPage == "0")
                    {
                        if (iPageNo < 2)
                            Sql = "select top " + AllVar.PageSize + "" + AllVar.DVarSpace + "" + tempid + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + SqlWhere + " order by  CallalorSj Desc";
                        else
                            Sql = "select top " + AllVar.PageSize + "" + AllVar.DVarSpace + "" + tempid + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + SqlWhere + " And CallalorId Not In(select top " + ((iPageNo - 1) * PageSize) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + SqlWhere + " order by  CallalorSj Desc) order by  CallalorSj Desc";

                    }
                    else
                    {
                        if (iPageNo < 2)
                            Sql = "select top " + PageSize + "" + AllVar.DVarSpace + "" + tempid + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + SqlWhere + " order by  CallalorSj Desc";
                        else
                            Sql = "select top " + PageSize + "" + AllVar.DVarSpace + "" + tempid + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + SqlWhere + " And CallalorId Not In(select top" + (AllVar.DVarSpace + ((iPageNo - 1) * PageSize)).ToString() + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + SqlWhere + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                    }
                    HtmlStr += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                    // Header of the record table: recipient name, publish time, total completed
                    // donations, and a management cell.
                    HtmlStr += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"tablelb\">\n";
                    HtmlStr += "<tr class=\"bt\"><td width=\"10\"></td>\n";
                    HtmlStr += "<td width=\"260\" align='center'><b class='white'>受捐人</b></td>\n";
                    HtmlStr += "<td width=\"130\" align='center'><b class='white'>发布时间</b></td>\n";
                    HtmlStr += "<td width=\"130\" align='center'><b class='white'>捐款总金额</b></td>\n";
                    HtmlStr += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                    HtmlStr += "</tr>\n";
                    using (DataTable RsVoteOptionDT = AldaRaData.GetDataTable(Sql))
                    {
                        foreach (DataRow RsVoteOptionDR in RsVoteOptionDT.Rows)
                        {
                            xh++;
                            CallalorId = RsVoteOptionDR[0].ToString();
                            CallalorMc = RsVoteOptionDR[1].ToString();
                            CallalorSj = RsVoteOptionDR[2].ToString();
                            CallalorYn = RsVoteOptionDR[3].ToString();
                            string CallalorGd = RsVoteOptionDR[4].ToString();
                            string CallalorTj = RsVoteOptionDR[5].ToString();
                            string CallalorDlb = RsVoteOptionDR[6].ToString();
                            // Index 8 is the completed-order total appended to tempid; indexes
                            // follow the order of the column list.
                            string CallalorJe = RsVoteOptionDR[8].ToString();

                            HtmlStr += "<tr><td width=\"10\"></td>\n";
                            HtmlStr += "<td align='left'><!--input type=checkbox name='CallalorDoRecord" + xh + "' value='" + CallalorId + "' style='Border:0px;'-->" + CallalorMc + "</td>\n";
                            HtmlStr = HtmlStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>" + CallalorSj + "</td>\n";
                            HtmlStr = HtmlStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>" + CallalorJe + "</td>\n";
                            HtmlStr += "<td height=\"30\" align='center'>\n";
                            // Management cell by review status: 'y' links to the zkmx order
                            // details, 'n' shows red 待审 text, 'd' links back to the add form for
                            // editing, and 't' or any other value leaves the cell empty.
                            switch (CallalorYn)
                            {
                                case "t":
                                    break;
                                case "y":
                                    HtmlStr += "<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=zkmx&CallalorDlb=" + CallalorDlb + "&CallalorId=" + CallalorId + "\" class=\"anoneblue\">\n捐款明细</a> ";
                                    break;
                                case "n":
                                    HtmlStr += "<span align=center style='color:#f00;'>";
                                    HtmlStr += "待审";
                                    HtmlStr += "</span>\n";
                                    break;
                                case "d":
                                    HtmlStr += "<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add&CallalorDlb=" + CallalorDlb + "&CallalorId=" + CallalorId + "\" class=\"anoneblue\">修改</a> ";
                                    break;
                            }
                            HtmlStr += "</td>\n";
                            HtmlStr += "</tr>\n";
                        }
                    }
                    HtmlStr += "</table>\n";
                    Sql = "";
                    HtmlStr += "</form>\n";
                    // The pager gets the total count, page size 20, the clamped page and the base
                    // link stored in session above.
                    HtmlStr += BeltedorGetFun.FunGetPage(int.Parse(RecordCount), PageSize, iPageNo, AldaRaFun.FunGetSesVal(AllVar.PageHref));
                    HtmlStr += "</td>";
                    HtmlStr += "</tr></table>";
                    break;
            }
            // Status bar first, then whatever the branch produced.
            return outstr + HtmlStr;
        }
        /// <summary>
        /// Same request flow as the donation method, for categories of module type 'donate': no
        /// zkmx branch, a numeric CallalorYhj, a shorter form with fixed labels, and a listing that
        /// shows a thumbnail instead of an order total. CallalorDalvobex is only written into the
        /// add form's hidden field.
        /// </summary>
        public static string wdzwxx(string CallalorDalvobex)	//物资信息
        {
            string outstr = "";
            string Sql = "";
            string RecordCount, MaxPages, DMs, CurrPage;
            string CallalorId = "";
            string HtmlStr = "";
            string istuijian = "n";
            string CallalorLb;
            string HtmlFile = "";
            // strTime is never assigned here either, so the insert writes empty strings into
            // CallalorWz and CallalorSphh and the update into CallalorWz.
            string CallalorGjc = "", CallalorMc = "", CallalorNin = "", CallalorTp = "", CallalorEig = "", strTime = "", CallalorStr = "", CallalorSj = "", CallalorLr = "", CallalorEnd = "", CallalorTwo = "", CallalorOne = "", CallalorThr = "", CallalorFor = "", CallalorFiv = "", CallalorSix = "", CallalorZy = "", CallalorZro = "", CallalorYhj = "", CallalorLy = "", CallalorSev = "";
            string CallalorPcmb, CallalorSjmb;
            string CallalorYn;
            System.Text.StringBuilder tempid = new System.Text.StringBuilder();
            BeltedorAllCw czscs = new BeltedorAllCw();

            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
            DMs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs")).ToString();
            BeltedorAllXm Xm = new BeltedorAllXm();

            // As in the donation method, CurrPage holds the category id posted as CallalorDlb and
            // "0" means all of the module's categories.
            CurrPage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString();
            string CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
            string CallalorWgZt = AldaRaFun.AldaRaRequest("CallalorWgZt");
            outstr += "<dl>";
            // Status bar built the same way: the link for the current CallalorWgZt gets xan_blue,
            // and ALL is highlighted for any other value.
            switch (CallalorWgZt)
            {
                case "y":
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_blue", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "n":
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_blue", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "d":
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_blue", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "t":
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_blue", "auto", "");
                    break;
                default:
                    outstr += HdhStruct.FunAnBackHrefCss("ALL", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan_blue", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("通过", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("待审", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("打回", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    outstr += HdhStruct.FunAnBackHrefCss("退稿", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
            }
            outstr += "</dl>";
            switch (CallalorType)
            {
                // Save branch: same insert-or-update flow as the donation method, receiving the
                // goods form drawn by 'add' below.
                case "aok": //保存
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    CallalorLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                    // The goods form does not draw CallalorEig, CallalorNin, CallalorStr,
                    // CallalorEnd, CallalorFiv, CallalorSix, CallalorZro, CallalorSev or
                    // CallalorYhj, yet they are still read here and written by both the insert and
                    // the update, so they take whatever AldaRaRequest yields for fields that were
                    // not posted.
                    CallalorGjc = AldaRaFun.AldaRaRequest("CallalorGjc");
                    CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc");
                    CallalorNin = AldaRaFun.AldaRaRequest("CallalorNin");
                    CallalorTp = AldaRaFun.AldaRaRequest("CallalorTp");
                    CallalorEig = AldaRaFun.AldaRaRequest("CallalorEig");
                    CallalorStr = AldaRaFun.AldaRaRequest("CallalorStr");
                    CallalorSj = AldaRaFun.AldaRaRequest("CallalorSj");
                    CallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd");
                    CallalorTwo = AldaRaFun.AldaRaRequest("CallalorTwo");
                    CallalorOne = AldaRaFun.AldaRaRequest("CallalorOne");
                    CallalorThr = AldaRaFun.AldaRaRequest("CallalorThr");
                    CallalorFor = AldaRaFun.AldaRaRequest("CallalorFor");
                    CallalorFiv = AldaRaFun.AldaRaRequest("CallalorFiv");
                    CallalorSix = AldaRaFun.AldaRaRequest("CallalorSix");
                    CallalorZy = AldaRaFun.AldaRaRequest("CallalorZy");
                    CallalorZro = AldaRaFun.AldaRaRequest("CallalorZro");
                    CallalorSev = AldaRaFun.AldaRaRequest("CallalorSev");
                    CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
                    // CallalorYhj passes through AldaRaGetNum and is written unquoted in both
                    // statements, so it always goes in as a number.
                    CallalorYhj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYhj")).ToString();
                    CallalorLy = AldaRaFun.AldaRaRequest("CallalorLy");
                    CallalorPcmb = AldaRaFun.AldaRaRequest("CallalorPcmb");
                    CallalorSjmb = AldaRaFun.AldaRaRequest("CallalorSjmb");
                    // The category row again supplies CallalorLmh (its CallalorLb) and CallalorMs,
                    // the latter reused as CallalorBm for attachments.
                    Sql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CurrPage;
                    string CallalorLmh = AldaRaData.GetFieldValue(Sql, "CallalorLb");
                    Sql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CurrPage;
                    string CallalorMs = AldaRaData.GetFieldValue(Sql, "CallalorMs");
                    // New-record path: same upload into UpWj_Djml + UpWj_Tpml with the prefix
                    // stripped, and same 30-column insert order as the donation method.
                    if (CallalorId == "0")
                    {
                        string CallalorWjTp = HdhUpFile.upfileadd("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, 0).Replace(BeltedorUpWj.UpWj_Djml, "");
                        Sql = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn,CallalorTp,CallalorEig,CallalorYbj,CallalorYhj,CallalorFiv,CallalorPcmb,CallalorSjmb,CallalorLmh,CallalorWz,CallalorSphh,CallalorNin,CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorSix,CallalorSev,CallalorLy,CallalorZro,CallalorYh,CallalorStr,CallalorEnd) values("
                            + CallalorLb + "," + CurrPage + ",'" + SqlStr(CallalorMc) + "','" + SqlStr(CallalorGjc) + "','" + SqlStr(CallalorZy) + "','" + SqlStr(CallalorLr) + "','" + SqlStr(CallalorSj) + "','n','" + SqlStr(CallalorWjTp) + "','" + SqlStr(CallalorEig)
                            + "',0," + CallalorYhj + ",'" + SqlStr(CallalorFiv) + "','" + SqlStr(CallalorPcmb) + "','" + SqlStr(CallalorSjmb) + "'," + CallalorLmh + ",'" + strTime + "','" + strTime + "','" + SqlStr(CallalorNin) + "','" + SqlStr(CallalorOne)
                            + "','" + SqlStr(CallalorTwo) + "','" + SqlStr(CallalorThr) + "','" + SqlStr(CallalorFor) + "','" + SqlStr(CallalorSix) + "','" + SqlStr(CallalorSev) + "','" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "自主添加','" + SqlStr(CallalorZro)
                            + "','" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "','" + SqlStr(CallalorStr) + "','" + SqlStr(CallalorEnd) + "')";
                    }
                    else   //修改
                    {
                        // The update again resets CallalorYn to 'n' and matches on id, category
                        // and session member, so edits by anyone else or under another category
                        // change nothing.
                        Sql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc='" + SqlStr(CallalorMc) + "',CallalorStr='" + SqlStr(CallalorStr) + "',CallalorEnd='" + SqlStr(CallalorEnd) + "',CallalorGjc='" + SqlStr(CallalorGjc) + "',CallalorZy='" + SqlStr(CallalorZy)
                            + "',CallalorLr='" + SqlStr(CallalorLr) + "',CallalorYbj=0,CallalorYhj=" + CallalorYhj + ",CallalorFiv='" + SqlStr(CallalorFiv) + "',CallalorSj='" + SqlStr(CallalorSj) + "',CallalorEig='" + SqlStr(CallalorEig)
                            + "',CallalorPcmb='" + SqlStr(CallalorPcmb) + "',CallalorSjmb='" + SqlStr(CallalorSjmb) + "',CallalorLmh=" + CallalorLmh + ",CallalorWz='" + strTime + "',CallalorSphh='" + HtmlFile + "',CallalorNin='" + SqlStr(CallalorNin)
                            + "',CallalorOne='" + SqlStr(CallalorOne) + "',CallalorTwo='" + SqlStr(CallalorTwo) + "',CallalorThr='" + SqlStr(CallalorThr) + "',CallalorFor='" + SqlStr(CallalorFor) + "',CallalorSix='" + SqlStr(CallalorSix)
                            + "',CallalorSev='" + SqlStr(CallalorSev) + "',CallalorLy='" + SqlStr(CallalorLy) + "',CallalorZro='" + SqlStr(CallalorZro) + "',CallalorYn='n',CallalorLb=" + CallalorLb + AllVar.DVarSpace
                            + "where CallalorId=" + CallalorId + "  And CallalorDlb=" + CurrPage + "   and CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                    }
                    AldaRaData.ExecuteCmd(Sql);
                    if (CallalorId == "0")
                    {
                        // The new id is looked up by category, CallalorEig and CallalorMc;
                        // CallalorEig is not a field of this form, so the match rests on whatever
                        // value was read for it above.
                        Sql = "select  Top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzLr where  CallalorDlb=" + CurrPage + " And CallalorEig='" + SqlStr(CallalorEig) + "' And CallalorMc='" + SqlStr(CallalorMc) + "' order by CallalorSj Desc";
                        CallalorId = AldaRaData.GetFieldValue(Sql, "CallalorId");
                    }
                    // Staged files under AllVar.WxUser are copied to CallalorScLr for this record,
                    // with the name cut to 28 characters, and then cleared from staging.
                    Sql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    if (AldaRaData.CountCmd(Sql) > 0)
                    {
                        string CallalorScMc = CallalorMc == null ? "" : CallalorMc.Trim();
                        if (CallalorScMc.Length > 28)
                        {
                            CallalorScMc = CallalorScMc.Substring(0, 28);
                        }
                        Sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        using (DataTable Rz = AldaRaData.GetDataTable(Sql))
                        {
                            foreach (DataRow Rzr in Rz.Rows)
                            {
                                string CallalorWj = Rzr["CallalorWj"].ToString();
                                Sql = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + CallalorLb + ",'" + CallalorMs + "','" + SqlStr(CallalorScMc) + "','" + SqlStr(CallalorWj) + "','" + CallalorId + "')";
                                AldaRaData.ExecuteCmd(Sql);
                            }
                        }
                        Sql = "delete from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        AldaRaData.ExecuteCmd(Sql);
                    }
                    // The success prompt returns to the listing of the same category and
                    // sub-category.
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CurrPage + "&CallalorZlb=" + CallalorLb);
                    break;
                // Add/edit form for goods; new records also get a prefilled CallalorLy.
                case "add": //增加
                    RecordCount = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                    CallalorLb = RecordCount;
                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                    istuijian = "n";
                    if (CallalorId == null || CallalorId == "")
                    {
                        CallalorId = "0";
                        CallalorMc = "";
                        CallalorSj = DateTime.Now.ToString();
                        CallalorYhj = "0";
                        CallalorPcmb = AldaRaData.GetFieldValue("select CallalorPcLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CurrPage, "CallalorPcLr");
                        CallalorSjmb = AldaRaData.GetFieldValue("select CallalorSjLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CurrPage, "CallalorSjLr");
                        // New records show the member value plus 添加 as the source text; on save
                        // the insert writes its own value into CallalorLy instead, while the
                        // update keeps the posted one.
                        CallalorLy = AldaRaFun.FunGetSesVal(AllVar.SesMem) + "添加";
                    }
                    else   //修改
                    {
                        // Same positional read as the donation method, except that CallalorZro is
                        // read by index 16 here; the SELECT column order must not change without
                        // these indexes. Rows[0] requires the id to match a row.
                        Sql = "select CallalorLb,CallalorGjc,CallalorMc,CallalorNin,CallalorTp,CallalorEig,CallalorStr,CallalorSj,CallalorEnd,CallalorTwo,CallalorOne,CallalorFor,CallalorThr,CallalorFiv,CallalorSix,CallalorZy,CallalorZro,CallalorSev,CallalorLr,CallalorYhj,CallalorLy,CallalorPcmb,CallalorSjmb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorId);
                        using (DataTable Rz = AldaRaData.GetDataTable(Sql))
                        {
                            CallalorLb = Rz.Rows[0][0].ToString();
                            CallalorGjc = Rz.Rows[0][1].ToString();
                            CallalorMc = Rz.Rows[0][2].ToString();
                            CallalorNin = Rz.Rows[0][3].ToString();
                            CallalorTp = Rz.Rows[0][4].ToString();
                            CallalorEig = Rz.Rows[0][5].ToString();
                            CallalorStr = Rz.Rows[0][6].ToString();
                            // Dates that parse are cut to yyyy-MM-dd, although this form has no
                            // inputs for CallalorStr or CallalorEnd.
                            if (AldaRaFun.AldaRaIsDate(CallalorStr))
                            {
                                DateTime datetn = DateTime.Parse(CallalorStr);
                                CallalorStr = datetn.ToString("yyyy-MM-dd");
                            }
                            CallalorSj = Rz.Rows[0][7].ToString();
                            CallalorEnd = Rz.Rows[0][8].ToString();
                            if (AldaRaFun.AldaRaIsDate(CallalorEnd))
                            {
                                DateTime datetn = DateTime.Parse(CallalorEnd);
                                CallalorEnd = datetn.ToString("yyyy-MM-dd");
                            }
                            CallalorTwo = Rz.Rows[0][9].ToString();
                            CallalorOne = Rz.Rows[0][10].ToString();
                            CallalorFor = Rz.Rows[0][11].ToString();
                            CallalorThr = Rz.Rows[0][12].ToString();
                            CallalorFiv = Rz.Rows[0][13].ToString();
                            CallalorSix = Rz.Rows[0][14].ToString();
                            CallalorZy = Rz.Rows[0][15].ToString();
                            CallalorZro = Rz.Rows[0][16].ToString();
                            CallalorSev = Rz.Rows[0][17].ToString();
                            CallalorLr = Rz.Rows[0][18].ToString();
                            CallalorYhj = Rz.Rows[0][19].ToString();
                            CallalorLy = Rz.Rows[0][20].ToString();
                            CallalorPcmb = Rz.Rows[0][21].ToString();
                            CallalorSjmb = Rz.Rows[0][22].ToString();
                        }
                    }
                    HtmlStr += "<table class=\"tablelb\" cellspacing=\"0\">\n";
                    HtmlStr += "<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\" onsubmit='addlr()'>\n";
                    // The image row behaves as in the donation form: an upload field only while no
                    // image is stored, otherwise just the picture.
                    if (string.IsNullOrEmpty(CallalorTp) || CallalorTp == "0")
                    {
                        HtmlStr += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Xm.ZkZp + "：</b></td><td align=\"left\">\n";
                        HtmlStr += HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "");
                        HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    }
                    else
                    {
                        HtmlStr += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Xm.ZkZp + "：</b></td><td align=\"left\"><img src='" + BeltedorUpWj.UpWj_Djml + CallalorTp + "' style='max-width:300px;' /></td><td width=\"10\"></td></tr>\n";
                    }
                    // Labels in this form are literal text rather than Xm members.
                    HtmlStr += "<tr><td width=\"10\"></td><td width=\"100\" ><b>物品名称：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorMc", CallalorMc, "text\"  required \"", "dsrk", "");
                    // The sub-category select is built the same way, from the CallalorWzLb rows of
                    // this category, with "0" when there are none.
                    Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CurrPage;
                    if (AldaRaData.CountCmd(Sql) == 0)
                    {
                        HtmlStr += HdhStruct.BtnSubHide("CallalorZlb", "0");
                    }
                    else
                    {
                        HtmlStr += "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + Xm.Sszlm + "：</b><select size=\"1\" name=\"CallalorZlb\" >\n";
                        if (CallalorLb == "0")
                        {
                            HtmlStr += "<option value=\"0\" selected >" + Xm.Bxzlm + "</option>\n";
                        }
                        else
                        {
                            HtmlStr += "<option value=\"0\">" + Xm.Bxzlm + "</option>\n";
                        }
                        Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CurrPage;
                        using (DataTable Rz = AldaRaData.GetDataTable(Sql))
                        {
                            foreach (DataRow Rzr in Rz.Rows)
                            {
                                string CallalorId1, CallalorMc1;
                                CallalorId1 = Rzr[0].ToString();
                                CallalorMc1 = Rzr[1].ToString();
                                if (CallalorLb == CallalorId1)
                                {
                                    HtmlStr += "<option value=\"" + CallalorId1 + "\" selected >\n" + CallalorMc1 + "</option>\n";
                                }
                                else
                                {
                                    HtmlStr += "<option value=\"" + CallalorId1 + "\">\n" + CallalorMc1 + "</option>\n";
                                }
                            }
                        }
                        HtmlStr += "</select>\n";

                    }
                    // Template values round-trip unchanged through hidden fields to 'aok'.
                    HtmlStr += HdhStruct.BtnSubHide("CallalorPcmb", CallalorPcmb);
                    HtmlStr += HdhStruct.BtnSubHide("CallalorSjmb", CallalorSjmb);
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td width=\"110\" ><b>" + Xm.Gjc + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorGjc", CallalorGjc, "text", "\" style='width:390px;'", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td ><b>摘要描述：</b></td><td align=\"left\"><textarea name=\"CallalorZy\" class=\"dsrk\" >\n" + CallalorZy + "</textarea></td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>" + Xm.Fbsj + "：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorSj", CallalorSj, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    // The goods form reuses the generic columns: CallalorTwo holds the quantity,
                    // CallalorOne the contact person, CallalorFor the contact method and
                    // CallalorThr the address, as the labels show.
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>物品数量：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorTwo", CallalorTwo, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>联系人：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorOne", CallalorOne, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>联系方式：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorFor", CallalorFor, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>联系地址：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorThr", CallalorThr, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td><b>数据来源：</b></td><td align=\"left\">\n";
                    HtmlStr += HdhStruct.BtnSubList("CallalorLy", CallalorLy, "text", "dsrk", "");
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    // Same UEditor setup: addlr copies the editor content into the hidden
                    // CallalorLr input on submit.
                    HtmlStr += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    HtmlStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.config.js\"></script>\n";
                    HtmlStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.all.min.js\"> </script>\n";
                    HtmlStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/lang/zh-cn/zh-cn.js\"></script>\n";
                    HtmlStr += "<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:500px;\">\n" + CallalorLr + "</script>\n";
                    HtmlStr += "<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n";
                    HtmlStr += "<script type=\"text/javascript\">\n";
                    HtmlStr += " var ue = UE.getEditor('editor');";
                    HtmlStr += " function addlr() {";
                    HtmlStr += " document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();";
                    HtmlStr += "  return 1;";
                    HtmlStr += " }";
                    HtmlStr += "</script>\n";
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    // Hidden fields make the next post a save ('aok') for this category and id,
                    // "0" for new records.
                    HtmlStr += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "antjk", "");
                    HtmlStr += HdhStruct.BtnSubHide("CallalorDlb", CurrPage);
                    HtmlStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorDalvobex);
                    HtmlStr += HdhStruct.BtnSubHide("CallalorType", "aok");
                    HtmlStr += HdhStruct.BtnSubHide("CallalorYn", istuijian);
                    HtmlStr += HdhStruct.BtnSubHide("CallalorId", CallalorId);
                    HtmlStr += "</td><td width=\"10\"></td></tr>\n";
                    HtmlStr = HtmlStr + "" + "" + "" + "";
                    HtmlStr += "</form>\n";
                    HtmlStr += "</table>\n";
                    break;
                // Single delete, the same as in the donation method: ownership count first, then
                // the image, the attachments matched by GetMklx module type, and the record row.
                case "scwz": //单个删除
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " And CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                    if (AldaRaData.CountCmd(Sql) > 0)
                    {
                        Sql = "select CallalorTp,CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " And CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "'";
                        CallalorTp = AldaRaData.GetFieldValue(Sql, "CallalorTp");
                        string CallalorDlb = AldaRaData.GetFieldValue(Sql, "CallalorDlb");
                        HdhGetSub.DoDeleteFile(CallalorTp);
                        string mklx = HdhDataGet.GetMklx(CallalorDlb);
                        Sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + CallalorId + " And CallalorBm='" + mklx + "'";
                        using (DataTable rsa = AldaRaData.GetDataTable(Sql))
                        {
                            foreach (DataRow rsar in rsa.Rows)
                            {
                                CallalorTp = rsar[0].ToString();
                                HdhGetSub.DoDeleteFile(CallalorTp);
                            }
                        }
                        Sql = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + CallalorId + " And CallalorBm='" + mklx + "'";
                        AldaRaData.ExecuteCmd(Sql);
                        Sql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId;
                        AldaRaData.ExecuteCmd(Sql);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    break;
                // Batch action; the CallalorCount conversion behaves as in the donation method,
                // with a null string giving no iterations and an empty or non-numeric one
                // throwing.
                case "donfordoallchoice":
                    string CallalorCount = AldaRaFun.AldaRaRequest("CallalorCount");
                    string DoChoice = AldaRaFun.AldaRaRequest("DoChoice");
                    RecordCount = AldaRaFun.AldaRaRequest("CallalorZlb");
                    switch (DoChoice)
                    {
                        // Deletes each posted id the member owns, with its 'news' attachments and
                        // its image, skipping "0" and ids owned by others.
                        case "delerecord": //批量删除（按照ID）
                            for (int i = 1; i <= Convert.ToInt16(CallalorCount); i++)
                            {
                                CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i)).ToString();
                                Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " And CallalorYh='" + SqlStr(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
                                if (CallalorId != "0" && AldaRaData.CountCmd(Sql) > 0)
                                {
                                    Sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBm='news' And CallalorBh=" + CallalorId + " Order By CallalorSj Desc";
                                    using (DataTable RsDt = AldaRaData.GetDataTable(Sql))
                                    {
                                        foreach (DataRow RsDtr in RsDt.Rows)
                                        {
                                            CallalorTp = RsDtr[0].ToString();
                                            if (CallalorTp.Trim().Length > 5)
                                            {
                                                HdhGetSub.DoDeleteFile(CallalorTp);
                                            }

                                        }
                                    }
                                    Sql = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBm='news' And CallalorBh=" + CallalorId;
                                    AldaRaData.ExecuteCmd(Sql);
                                    Sql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + CallalorId;
                                    CallalorTp = AldaRaData.GetFieldValue(Sql, "CallalorTp");
                                    if (CallalorTp.Trim().Length > 5)
                                    {
                                        HdhGetSub.DoDeleteFile(CallalorTp);
                                    }
                                    Sql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " And CallalorYh='" + SqlStr(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
                                    AldaRaData.ExecuteCmd(Sql);
                                }
                            }
                            break;
                        // Move: the target sub-category must exist, then each owned record takes a
                        // new CallalorDlb and the target as CallalorLb.
                        case "moveto": //批量转移（按照ID）
                            string CallalorMoveToInput = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMoveToInput")).ToString();
                            Sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + CallalorMoveToInput;
                            if (AldaRaData.CountCmd(Sql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(czscs.Error_Jlbcz);
                            }
                            for (int i = 1; i <= Convert.ToInt16(CallalorCount); i++)
                            {
                                CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i)).ToString();
                                Sql = "select CallalorDlb From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + CallalorId;
                                CurrPage = AldaRaData.GetFieldValue(Sql, "CallalorDlb");
                                Sql = "update " + AllVar.SjkQz() + "CallalorWzLr set  CallalorDlb=" + CurrPage + ", CallalorLb=" + CallalorMoveToInput + "" + AllVar.DVarSpace + "where CallalorId=" + CallalorId + " And CallalorYh='" + SqlStr(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
                                AldaRaData.ExecuteCmd(Sql);
                            }
                            break;
                        // An unknown DoChoice prompts an error with the posted CallalorZlb in the
                        // return link.
                        default:
                            AldaRaFun.FunTsxx("操作错误！", AldaRaFun.FunGetSesVal(AllVar.AdminHref) +"&CallalorLb="+ RecordCount);
                            break;
                    }
                    // As in the donation method, this success prompt follows every inner branch.
                    AldaRaFun.FunTsxx("操作成功！", AldaRaFun.FunGetSesVal(AllVar.AdminHref));//跳转页面提示
                    break;
                // Listing for module type 'donate'; with no zkmx branch here, any CallalorType
                // other than aok, add, scwz and donfordoallchoice lands in this branch.
                default:
                    CallalorWgZt = AldaRaFun.AldaRaRequest("CallalorWgZt");
                    websafe.OutFeiFa(CallalorWgZt);
                    HtmlStr += "<table class=\"tablelb\" cellspacing=\"0\" cellspacing=\"0\" ><tr>\n";
                    HtmlStr += "<td width=\"170\" valign=\"top\" class=\"bt\" align=\"left\" >";
                    HtmlStr += "<div class=\"gdcd\">";
                    // The sidebar lists categories of module type 'donate' with CallalorLb above
                    // 0, in CallalorLb then CallalorPl order.
                    Sql = "select CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorMs='donate' And CallalorLb>0 Order by CallalorLb asc,CallalorPl asc";
                    using (DataTable Rz = AldaRaData.GetDataTable(Sql))
                    {
                        foreach (DataRow Rzr in Rz.Rows)
                        {
                            string CallalorDlb = Rzr[0].ToString();
                            CallalorMc = Rzr[1].ToString();
                            if (AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString() == CallalorDlb)
                            {
                                HtmlStr += "<div class=\"xok\">◆ <a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CallalorDlb + "&CallalorWgZt=" + CallalorWgZt + "\">" + CallalorMc + "</a> 【<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add&CallalorDlb=" + CallalorDlb + "\" class=\"orange\">增加</a>】</div>";
                            }
                            else
                            {
                                HtmlStr += "<div class=\"xlm\">◆ <a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorDlb=" + CallalorDlb + "&CallalorWgZt=" + CallalorWgZt + "\">" + CallalorMc + "</a> 【<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add&CallalorDlb=" + CallalorDlb + "\" class=\"orange\">增加</a>】</div>";
                            }
                        }
                    }
                    CurrPage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString();
                    HtmlStr += "</div>";
                    HtmlStr += "</td>";
                    HtmlStr += "<td valign=\"top\">";
                    int xh = 0;
                    CallalorLb = AldaRaFun.AldaRaRequest("CallalorLb");
                    RecordCount = CallalorLb;
                    CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
                    // The pager's base link is stored in session under AllVar.PageHref and read
                    // back by FunGetPage at the end.
                    HttpContext.Current.Session[AllVar.PageHref] = AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + CallalorLb + "&CallalorYn=" + CallalorYn;
                    int PageSize = 20;
                    int iPageNo = 0;
                    iPageNo = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    // No order-total column here; the eighth column, CallalorTp, feeds the
                    // thumbnail.
                    tempid.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorDlb,CallalorTp");
                    if (iPageNo == 0)
                        iPageNo = 1;
                    string SqlWhere;
                    // Rows are limited to the session member and to categories of module type
                    // 'donate', narrowed by category, status and sub-category when given.
                    if (CurrPage == "0")
                    {
                        SqlWhere = AllVar.DVarSpace + "where CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donate') ";
                    }
                    else
                    {
                        SqlWhere = AllVar.DVarSpace + "where CallalorDlb='" + CurrPage + "' And CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.SesMem) + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donate') ";
                    }
                    if (CallalorWgZt != null && CallalorWgZt.Length > 0)
                    {
                        SqlWhere = SqlWhere + " And CallalorYn='" + CallalorWgZt + "'";
                    }
                    if (CallalorLb != null && CallalorLb.Length > 0)
                    {
                        SqlWhere = SqlWhere + " And CallalorLb=" + AldaRaFun.AldaRaGetNum(CallalorLb);
                    }
                    if (CurrPage == "0")
                    {
                        Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + SqlWhere;
                    }
                    else
                    {
                        Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + SqlWhere;
                    }
                    RecordCount = AldaRaData.CountCmd(Sql).ToString();
                    // Same page arithmetic: 45 rows give 3 pages of 20, and 0 rows still give 1
                    // page.
                    MaxPages = (((int.Parse(RecordCount) - 1) / PageSize) + 1).ToString();
                    if (iPageNo > int.Parse(MaxPages))
                    {
                        iPageNo = int.Parse(MaxPages);
                    }
                    // Same TOP and NOT IN paging as the donation listing: page p skips the ids of
                    // the first (p-1)*20 rows.
                    if (CurrPage == "0")
                    {
                        if (iPageNo < 2)
                            Sql = "select top " + AllVar.PageSize + "" + AllVar.DVarSpace + "" + tempid + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + SqlWhere + " order by  CallalorSj Desc";
                        else
                            Sql = "select top " + AllVar.PageSize + "" + AllVar.DVarSpace + "" + tempid + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + SqlWhere + " And CallalorId Not In(select top " + ((iPageNo - 1) * PageSize) + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + SqlWhere + " order by  CallalorSj Desc) order by  CallalorSj Desc";

                    }
                    else
                    {
                        if (iPageNo < 2)
                            Sql = "select top " + PageSize + "" + AllVar.DVarSpace + "" + tempid + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + SqlWhere + " order by  CallalorSj Desc";
                        else
                            Sql = "select top " + PageSize + "" + AllVar.DVarSpace + "" + tempid + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + SqlWhere + " And CallalorId Not In(select top" + (AllVar.DVarSpace + ((iPageNo - 1) * PageSize)).ToString() + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + SqlWhere + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                    }
                    HtmlStr += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                    HtmlStr += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"tablelb\">\n";
                    HtmlStr += "<tr class=\"bt\"><td width=\"10\"></td>\n";
                    HtmlStr += "<td width=\"260\" align='center'><b class='white'>物品名称</b></td>\n";
                    HtmlStr += "<td width=\"130\" align='center'><b class='white'>发布时间</b></td>\n";
                    HtmlStr += "<td width=\"130\" align='center'><b class='white'>物品照片</b></td>\n";
                    HtmlStr += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                    HtmlStr += "</tr>\n";
                    using (DataTable RsVoteOptionDT = AldaRaData.GetDataTable(Sql))
                    {
                        foreach (DataRow RsVoteOptionDR in RsVoteOptionDT.Rows)
                        {
                            xh++;
                            CallalorId = RsVoteOptionDR[0].ToString();
                            CallalorMc = RsVoteOptionDR[1].ToString();
                            CallalorSj = RsVoteOptionDR[2].ToString();
                            CallalorYn = RsVoteOptionDR[3].ToString();
                            string CallalorGd = RsVoteOptionDR[4].ToString();
                            string CallalorTj = RsVoteOptionDR[5].ToString();
                            string CallalorDlb = RsVoteOptionDR[6].ToString();
                            // CallalorTp is the relative image path stored by 'aok'; prefixing
                            // UpWj_Djml gives the src of the 50px thumbnail.
                            CallalorTp = RsVoteOptionDR[7].ToString();

                            HtmlStr += "<tr><td width=\"10\"></td>\n";
                            HtmlStr += "<td align='left'><!--input type=checkbox name='CallalorDoRecord" + xh + "' value='" + CallalorId + "' style='Border:0px;'-->" + CallalorMc + "</td>\n";
                            HtmlStr = HtmlStr + "<td align='center' style='word-break: break-all; overflow:hidden;'>" + CallalorSj + "</td>\n";
                            HtmlStr = HtmlStr + "<td align='center' style='word-break: break-all; overflow:hidden;'><img src='" + BeltedorUpWj.UpWj_Djml + CallalorTp + "' style='width:50px;'></td>\n";
                            HtmlStr += "<td height=\"30\" align='center'>\n";
                            // Approved ('y') records get the same 修改 edit link as returned ('d')
                            // ones; saving either resets it to pending through the update's
                            // CallalorYn='n'.
                            switch (CallalorYn)
                            {
                                case "t":
                                    break;
                                case "y":
                                    HtmlStr += "<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add&CallalorDlb=" + CallalorDlb + "&CallalorId=" + CallalorId + "\" class=\"anoneblue\">修改</a> ";
                                    break;
                                case "n":
                                    HtmlStr += "<span align=center style='color:#f00;'>";
                                    HtmlStr += "待审";
                                    HtmlStr += "</span>\n";
                                    break;
                                case "d":
                                    HtmlStr += "<a href=\"" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add&CallalorDlb=" + CallalorDlb + "&CallalorId=" + CallalorId + "\" class=\"anoneblue\">修改</a> ";
                                    break;
                            }
                            HtmlStr += "</td>\n";
                            HtmlStr += "</tr>\n";
                        }
                    }
                    HtmlStr += "</table>\n";
                    Sql = "";
                    HtmlStr += "</form>\n";
                    // The pager takes the total, page size 20, the clamped page and the session
                    // link.
                    HtmlStr += BeltedorGetFun.FunGetPage(int.Parse(RecordCount), PageSize, iPageNo, AldaRaFun.FunGetSesVal(AllVar.PageHref));
                    HtmlStr += "</td>";
                    HtmlStr += "</tr></table>";
                    break;
            }
            return outstr + HtmlStr;
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each single quote; null
        /// becomes the empty string. Example: it's becomes it''s. Values placed in the SQL without
        /// quotes do not pass through here; they come from AldaRaGetNum or from database reads.
        /// </summary>
        private static string SqlStr(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}
