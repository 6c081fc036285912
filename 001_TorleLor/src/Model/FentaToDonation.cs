/*
 * Builds the HTML for member-side donation item pages and carries out their database writes,
 * returning all markup as one string. Each of the two public methods reads the request value
 * CallalorType and branches: aok saves a posted record, add renders the edit form, scwz deletes
 * one record, donfordoallchoice deletes or moves a batch, and any other value renders a filtered,
 * paged list. The add form posts back with a hidden CallalorType of aok, so a record passes
 * through add and then aok. Ownership checks and list filters compare CallalorYh with the session
 * member held in hdhSesMem.
 */
using FennoNor;
using System.Data;
using System.Text;
using System;
using System.Web;
using TalraRa;
using AldaRaSub;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;

//捐助明细.cs 捐助后台管理
namespace TorleLor.Model
{
    /// <summary>
    /// Apart from the member name captured at construction, the class keeps no state between calls.
    /// Both methods use Gh for button markup, upload settings and the pager, and use Hegr for
    /// AdminHref and CallalorKenbest. The private SqlText helper is shared by both methods.
    /// </summary>
    public class FentaToDonation
    {
        /// <summary>
        /// Read from the session once, when the instance is created, so an instance reflects
        /// whoever was logged in at that moment. Both methods compare it with CallalorYh in
        /// ownership checks and list filters, and the insert paths write it as the owner of the new
        /// record.
        /// </summary>
        private string hdhSesMem = AldaRaFun.FunGetSesVal(AllVar.SesMem);

        //SQL 字符串转义
        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Brien becomes O''Brien, and turns null into an empty string so callers never
            // append null. It does not add the surrounding quotes, which callers write themselves.
            return value == null ? "" : value.Replace("'", "''");
        }

        //捐助信息添加
        public string HdhDnDonation(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // Appended to every back link through ABackHref, so each page and redirect keeps the
            // caller's CallalorKenbest value.
            string DKenbest = Hegr.CallalorKenbest;
            string lbug = "";
            string lmsql = "";
            string mksql;
            string swf;
            string tid;
            string NZly = "";
            string NZwz = "";
            // Fixed at "n" and posted back by the add form as the hidden CallalorYn field.
            string lktp = "n";
            string CallalorZlb;
            string CallalorId;
            string CallalorGjc = "";
            string CallalorMc = "";
            string CallalorNin = "";
            string CallalorTp = "";
            string CallalorEig = "";
            string CallalorZy = "";
            string CallalorLr = "";
            string CallalorStr = "";
            string CallalorSj = "";
            string CallalorEnd = "";
            string CallalorTwo = "";
            string CallalorOne = "";
            string CallalorFor = "";
            string CallalorThr = "";
            string CallalorFiv = "";
            string CallalorSix = "";
            string CallalorSev = "";
            string CallalorZro = "";
            string CallalorYhj = "";
            string CallalorLy = "";
            string CallalorPcmb;
            string CallalorSjmb;
            string CallalorWz;
            string CallalorLmh;
            BeltedorAllCw Hac = new BeltedorAllCw();
            StringBuilder sqllb = new StringBuilder();
            // The numeric form of the CallalorId request value. The update in aok, the record
            // fetch in add and the ownership check in scwz use this number rather than the raw
            // string, so only digits reach those SQL strings.
            string mid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
            string mktj = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs")).ToString();
            // The category id (CallalorDlb) as a number. It selects the category row in
            // CallalorWzlm and filters CallalorWzLr rows; in the list branch a value of "0" means
            // all donate categories.
            tid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString();
            // Holds the action name first; the switch below reads it before the variable is reused
            // for SQL text in every branch.
            mksql = AldaRaFun.AldaRaRequest("CallalorType");
            // Status filter taken from the request: y, n, d or t, matching the CallalorYn values
            // on records; any other value, including empty, means no status filter.
            string CallalorWgZt = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorWgZt");
            BeltedorAllXm Hax = new BeltedorAllXm();
            lbug += "<dl>";
            // Base URL for every link and redirect in this method; the extra query parts are
            // appended to it.
            string ABackHref = Hegr.AdminHref + "&CallalorKenbest=" + DKenbest;
            // Writes five filter buttons, ALL plus one per status (通过 y, 待审 n, 打回 d, 退稿 t). The
            // button matching CallalorWgZt gets class xan_blue and the rest xan_huise; any other
            // value highlights ALL. The status links keep the current category tid, while ALL
            // drops both category and status.
            switch (CallalorWgZt)
            {
                case "y":
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_blue", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "n":
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_blue", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "d":
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_blue", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "t":
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_blue", "auto", "");
                    break;
                default:
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_blue", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
            }
            lbug += "</dl>";
            // Dispatches on the action name read from CallalorType; an unknown or missing action
            // falls through to the list view.
            switch (mksql)
            {
                // Save branch, reached from the add form. Every field is read from the posted form
                // and written to CallalorWzLr, either as a new row or as an update of an owned
                // row.
                case "aok":
                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                    CallalorZlb = AldaRaFun.AldaRaRequest("CallalorZlb");
                    CallalorGjc = AldaRaFun.AldaRaRequest("CallalorGjc");
                    CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc");
                    CallalorNin = AldaRaFun.AldaRaRequest("CallalorNin");
                    CallalorTp = AldaRaFun.AldaRaRequest("CallalorTp");
                    CallalorEig = AldaRaFun.AldaRaRequest("CallalorEig");
                    CallalorStr = AldaRaFun.AldaRaRequest("CallalorStr");
                    CallalorSj = AldaRaFun.AldaRaRequest("CallalorSj");
                    CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
                    CallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd");
                    CallalorTwo = AldaRaFun.AldaRaRequest("CallalorTwo");
                    CallalorOne = AldaRaFun.AldaRaRequest("CallalorOne");
                    CallalorFor = AldaRaFun.AldaRaRequest("CallalorFor");
                    CallalorThr = AldaRaFun.AldaRaRequest("CallalorThr");
                    CallalorFiv = AldaRaFun.AldaRaRequest("CallalorFiv");
                    CallalorSix = AldaRaFun.AldaRaRequest("CallalorSix");
                    CallalorZy = AldaRaFun.AldaRaRequest("CallalorZy");
                    CallalorZro = AldaRaFun.AldaRaRequest("CallalorZro");
                    CallalorSev = AldaRaFun.AldaRaRequest("CallalorSev");
                    CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
                    // Converted to a number because it is written into the SQL without quotes in
                    // both the insert and the update.
                    CallalorYhj = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYhj")).ToString();
                    CallalorLy = AldaRaFun.AldaRaRequest("CallalorLy");
                    CallalorPcmb = AldaRaFun.AldaRaRequest("CallalorPcmb");
                    CallalorSjmb = AldaRaFun.AldaRaRequest("CallalorSjmb");
                    // Two lookups on the category row for tid: its CallalorLb is written unquoted
                    // as CallalorLmh, and its CallalorMs becomes CallalorWz, which later serves as
                    // CallalorBm on the attachment rows.
                    mksql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + tid;
                    CallalorLmh = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorLb");
                    mksql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + tid;
                    CallalorWz = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorMs");
                    // A CallalorId of "0" or no value at all means a new record. The file in form
                    // field CallalorWj is stored through AldaRaUpNewFile, and the UpWj_Djml prefix
                    // is removed from the returned path, so CallalorTp holds a relative path that
                    // the form and list prefix again when showing the picture.
                    if (CallalorId == "0" || CallalorId == null)
                    {
                        CallalorTp = AldaRaFile.AldaRaUpNewFile("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, Gh.GhCallalorBeltedor.CallalorSsMl, 0, "../").Replace(BeltedorUpWj.UpWj_Djml, "");
                        // New rows start with CallalorYn 'n', which the list shows as 待审, and
                        // CallalorYbj 0. In this method CallalorLy is the member name followed by
                        // a fixed suffix instead of the posted source field, CallalorYh records
                        // the member as owner, and CallalorWz and CallalorSphh both receive NZwz.
                        mksql = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn,CallalorTp,CallalorEig,CallalorYbj,CallalorYhj,CallalorFiv,CallalorPcmb,CallalorSjmb,CallalorLmh,CallalorWz,CallalorSphh,CallalorNin,CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorSix,CallalorSev,CallalorLy,CallalorZro,CallalorYh,CallalorStr,CallalorEnd) values(" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorZlb).ToString() + "," + tid + ",'" + SqlText(CallalorMc) + "','" + SqlText(CallalorGjc) + "','" + SqlText(CallalorZy) + "','" + SqlText(CallalorLr) + "','" + SqlText(CallalorSj) + "','n','" + SqlText(CallalorTp) + "','" + SqlText(CallalorEig) + "',0," + CallalorYhj + ",'" + SqlText(CallalorFiv) + "','" + SqlText(CallalorPcmb) + "','" + SqlText(CallalorSjmb) + "'," + CallalorLmh + ",'" + NZwz + "','" + NZwz + "','" + SqlText(CallalorNin) + "','" + SqlText(CallalorOne) + "','" + SqlText(CallalorTwo) + "','" + SqlText(CallalorThr) + "','" + SqlText(CallalorFor) + "','" + SqlText(CallalorSix) + "','" + SqlText(CallalorSev) + "','" + hdhSesMem + "自主添加','" + SqlText(CallalorZro) + "','" + hdhSesMem + "','" + SqlText(CallalorStr) + "','" + SqlText(CallalorEnd) + "')";
                    }
                    else
                    {
                        // An existing row changes only when its id, category tid and owner all
                        // match, so a posted id from another member or another category updates
                        // nothing. Saving sets CallalorYn back to 'n', returning an edited record
                        // to 待审; CallalorTp is not part of this update, so the stored picture
                        // stays as it was.
                        mksql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc='" + SqlText(CallalorMc) + "',CallalorStr='" + SqlText(CallalorStr) + "',CallalorEnd='" + SqlText(CallalorEnd) + "',CallalorGjc='" + SqlText(CallalorGjc) + "',CallalorZy='" + SqlText(CallalorZy) + "',CallalorLr='" + SqlText(CallalorLr) + "',CallalorYbj=0,CallalorYhj=" + CallalorYhj + ",CallalorFiv='" + SqlText(CallalorFiv) + "',CallalorSj='" + SqlText(CallalorSj) + "',CallalorEig='" + SqlText(CallalorEig) + "',CallalorPcmb='" + SqlText(CallalorPcmb) + "',CallalorSjmb='" + SqlText(CallalorSjmb) + "',CallalorLmh=" + CallalorLmh + ",CallalorWz='" + NZwz + "',CallalorSphh='" + NZly + "',CallalorNin='" + SqlText(CallalorNin) + "',CallalorOne='" + SqlText(CallalorOne) + "',CallalorTwo='" + SqlText(CallalorTwo) + "',CallalorThr='" + SqlText(CallalorThr) + "',CallalorFor='" + SqlText(CallalorFor) + "',CallalorSix='" + SqlText(CallalorSix) + "',CallalorSev='" + SqlText(CallalorSev) + "',CallalorLy='" + SqlText(CallalorLy) + "',CallalorZro='" + SqlText(CallalorZro) + "',CallalorYn='n',CallalorLb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorZlb).ToString() + AllVar.DVarSpace + "where CallalorId=" + mid + "  And CallalorDlb=" + tid + "   and CallalorYh='" + hdhSesMem + "'";
                    }
                    // Runs the insert or update built above; both use the same variable, so
                    // exactly one of them is executed.
                    FennoNor.AldaRaData.ExecuteCmd(mksql);
                    // For a new record the id is found with a second query: the row in category
                    // tid with the same CallalorEig and name, newest CallalorSj first. If several
                    // rows share those values, the one with the newest CallalorSj supplies the id
                    // that the attachment rows below link to.
                    if (CallalorId == "0")
                    {
                        mksql = "select  Top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzLr where  CallalorDlb=" + tid + " And CallalorEig='" + SqlText(CallalorEig) + "' And CallalorMc='" + SqlText(CallalorMc) + "' order by CallalorSj Desc";
                        CallalorId = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorId");
                    }
                    // Pending uploads are staged in CallalorSctp under AllVar.WxUser. When any
                    // exist, each becomes a CallalorScLr row tied to this record by CallalorBh
                    // (the record id) and CallalorBm (the category's CallalorMs), and the staging
                    // rows are deleted only after the whole set has been copied.
                    mksql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    if (FennoNor.AldaRaData.CountCmd(mksql) > 0)
                    {
                        // The attachment name is the record name trimmed and cut to 28 characters,
                        // e.g. a 35-character name keeps its first 28; a null name becomes empty.
                        string CallalorScMc = (CallalorMc ?? "").Trim();
                        if (CallalorScMc.Length > 28)
                        {
                            CallalorScMc = CallalorScMc.Substring(0, 28);
                        }
                        mksql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        DataTable ZDTwj = FennoNor.AldaRaData.GetDataTable(mksql);
                        foreach (DataRow rgwj in ZDTwj.Rows)
                        {
                            swf = rgwj["CallalorWj"].ToString();
                            mksql = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorZlb).ToString() + ",'" + CallalorWz + "','" + SqlText(CallalorScMc) + "','" + swf + "','" + SqlText(CallalorId) + "')";
                            FennoNor.AldaRaData.ExecuteCmd(mksql);
                        }
                        ZDTwj.Dispose();
                        mksql = "delete from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        FennoNor.AldaRaData.ExecuteCmd(mksql);
                    }
                    // Shows the success message and returns to the list for category tid, carrying
                    // the posted sub-category as CallalorZlb.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, ABackHref + "&CallalorDlb=" + tid + "&CallalorZlb=" + CallalorZlb);
                    break;
                // Form branch. An empty or missing CallalorId starts a blank record; otherwise the
                // member's stored record is loaded. Both paths fill the same local variables,
                // which the HTML below then writes into the form fields.
                case "add":
                    CallalorZlb = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                    lktp = "n";
                    // Blank record defaults: id "0" so the save branch inserts, the current time
                    // as publish time, CallalorYhj 0, and the PC and mobile templates copied from
                    // the category row's CallalorPcLr and CallalorSjLr.
                    if (string.IsNullOrEmpty(CallalorId))
                    {
                        CallalorId = "0";
                        CallalorTp = "";
                        DateTime ZD = DateTime.Now;
                        CallalorSj = ZD.ToString();
                        CallalorYhj = "0";
                        CallalorPcmb = FennoNor.AldaRaData.GetFieldValue("select CallalorPcLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + tid, "CallalorPcLr");
                        CallalorSjmb = FennoNor.AldaRaData.GetFieldValue("select CallalorSjLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + tid, "CallalorSjLr");
                        // Source text prefilled for a new record: the member name followed by a
                        // fixed suffix.
                        CallalorLy = hdhSesMem + "添加";
                    }
                    else
                    {
                        // Loads by numeric id with the owner passed as parameter @p0, so only the
                        // member's own rows match. The columns are read by position below, so the
                        // select list and the indexes 0 to 22 must change together.
                        mksql = "select CallalorLb,CallalorGjc,CallalorMc,CallalorNin,CallalorTp,CallalorEig,CallalorStr,CallalorSj,CallalorEnd,CallalorTwo,CallalorOne,CallalorFor,CallalorThr,CallalorFiv,CallalorSix,CallalorZy,CallalorZro,CallalorSev,CallalorLr,CallalorYhj,CallalorLy,CallalorPcmb,CallalorSjmb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + mid + " And CallalorYh=@p0";
                        DataTable hrtch = FennoNor.AldaRaData.GetDataTable(mksql, hdhSesMem);
                        // With no matching row FunHistoryBack is called with the not-found
                        // message; the reads of Rows[0] that follow need a row to be present.
                        if (hrtch.Rows.Count == 0)
                        {
                            AldaRaFun.FunHistoryBack(Hac.Error_Jlbcz);
                        }
                        CallalorZlb = hrtch.Rows[0][0].ToString();
                        CallalorGjc = hrtch.Rows[0][1].ToString();
                        CallalorMc = hrtch.Rows[0][2].ToString();
                        CallalorNin = hrtch.Rows[0][3].ToString();
                        CallalorTp = hrtch.Rows[0][4].ToString();
                        CallalorEig = hrtch.Rows[0][5].ToString();
                        CallalorStr = hrtch.Rows[0][6].ToString();
                        // Start and end values that AldaRaIsDate accepts are reparsed and written
                        // back as yyyy-MM-dd, so a stored date with a time part shows only the
                        // date; values that fail the check are shown as stored.
                        if (AldaRaFun.AldaRaIsDate(CallalorStr))
                        {
                            DateTime ZD = DateTime.Parse(CallalorStr);
                            CallalorStr = ZD.ToString("yyyy-MM-dd");
                        }
                        CallalorSj = hrtch.Rows[0][7].ToString();
                        CallalorEnd = hrtch.Rows[0][8].ToString();
                        if (AldaRaFun.AldaRaIsDate(CallalorEnd))
                        {
                            DateTime ZD = DateTime.Parse(CallalorEnd);
                            CallalorEnd = ZD.ToString("yyyy-MM-dd");
                        }
                        CallalorTwo = hrtch.Rows[0][9].ToString();
                        CallalorOne = hrtch.Rows[0][10].ToString();
                        CallalorFor = hrtch.Rows[0][11].ToString();
                        CallalorThr = hrtch.Rows[0][12].ToString();
                        CallalorFiv = hrtch.Rows[0][13].ToString();
                        CallalorSix = hrtch.Rows[0][14].ToString();
                        CallalorZy = hrtch.Rows[0][15].ToString();
                        // Read by column name rather than position; it is the same column as index
                        // 16 in the select list.
                        CallalorZro = hrtch.Rows[0]["CallalorZro"].ToString();
                        CallalorSev = hrtch.Rows[0][17].ToString();
                        CallalorLr = hrtch.Rows[0][18].ToString();
                        CallalorYhj = hrtch.Rows[0][19].ToString();
                        CallalorLy = hrtch.Rows[0][20].ToString();
                        CallalorPcmb = hrtch.Rows[0][21].ToString();
                        CallalorSjmb = hrtch.Rows[0][22].ToString();
                        hrtch.Dispose();
                    }
                    // The form posts as multipart so the picture file can travel with it, and
                    // onsubmit runs addlr to copy the editor body into a hidden field first.
                    lbug += "<table class=\"tablelb\" cellspacing=\"0\">\n";
                    lbug += "<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\" onsubmit='addlr()'>\n";
                    // With no stored picture (empty or "0") a file input named CallalorWj is
                    // offered, which the insert path stores; otherwise the existing picture is
                    // shown by prefixing UpWj_Djml to the relative path.
                    if (string.IsNullOrEmpty(CallalorTp) || CallalorTp == "0")
                    {
                        lbug += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Hax.ZkZp + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "") + "</td><td width=\"10\"></td></tr>\n";
                    }
                    else
                    {
                        lbug += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Hax.ZkZp + "：</b></td><td align=\"left\"><img src='" + TalraRa.BeltedorUpWj.UpWj_Djml + CallalorTp + "' style='max-width:300px;' /></td><td width=\"10\"></td></tr>\n";
                    }
                    lbug += "<tr><td width=\"10\"></td><td width=\"100\" ><b>物品名称：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorMc", CallalorMc, "text\"  required \"", "dsrk", "");
                    // The sub-category selector appears only if category tid has rows in
                    // CallalorWzLb; otherwise a hidden CallalorZlb of 0 is posted. Option 0 means
                    // none, and the option whose id equals the current CallalorZlb is marked
                    // selected.
                    mksql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + tid;
                    if (FennoNor.AldaRaData.CountCmd(mksql) == 0)
                    {
                        lbug += HdhStruct.BtnSubHide("CallalorZlb", "0");
                    }
                    else
                    {
                        lbug += "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + Hax.Sszlm + "：</b><select size=\"1\" name=\"CallalorZlb\" >\n";
                        if (CallalorZlb == "0")
                        {
                            lbug += "<option value=\"0\" selected >" + Hax.Bxzlm + "</option>\n";
                        }
                        else
                        {
                            lbug += "<option value=\"0\">" + Hax.Bxzlm + "</option>\n";
                        }
                        mksql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + tid;
                        DataTable WZB = FennoNor.AldaRaData.GetDataTable(mksql);
                        foreach (DataRow typedr in WZB.Rows)
                        {
                            String kmg = typedr[0].ToString();
                            String kmc = typedr[1].ToString();
                            if (CallalorZlb == kmg)
                            {
                                lbug += "<option value=\"" + kmg + "\" selected >\n" + kmc + "</option>\n";
                            }
                            else
                            {
                                lbug += "<option value=\"" + kmg + "\">\n" + kmc + "</option>\n";
                            }
                        }
                        WZB.Dispose();
                        lbug += "</select>\n";
                    }
                    // The templates travel as hidden fields so the save branch writes them back
                    // unchanged.
                    lbug += HdhStruct.BtnSubHide("CallalorPcmb", CallalorPcmb);
                    lbug += HdhStruct.BtnSubHide("CallalorSjmb", CallalorSjmb);
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    // Keyword input, pre-filled with the stored CallalorGjc.
                    lbug += "<tr><td width=\"10\"></td><td width=\"110\" ><b>" + Hax.Gjc + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorGjc", CallalorGjc, "text", "\" style='width:390px;'", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    // The summary goes into a textarea, so its stored text appears as the
                    // element's content.
                    lbug += "<tr><td width=\"10\"></td><td ><b>摘要描述：</b></td><td align=\"left\"><textarea name=\"CallalorZy\" class=\"dsrk\" >\n" + CallalorZy + "</textarea></td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>" + Hax.Fbsj + "：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorSj", CallalorSj, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>物品数量：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorTwo", CallalorZro, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>联系人：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorOne", CallalorOne, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>联系方式：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorFor", CallalorTwo, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>联系地址：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorThr", CallalorThr, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>数据来源：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorLy", CallalorLy, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    // Loads the rich text editor and places the stored body CallalorLr inside the
                    // editor's script element. addlr copies the editor content into the hidden
                    // CallalorLr input at submit time, which is how the body reaches the save
                    // branch.
                    lbug += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.config.js\"></script>\n";
                    lbug += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.all.min.js\"> </script>\n";
                    lbug += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/lang/zh-cn/zh-cn.js\"></script>\n";
                    lbug += "<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:500px;\">\n" + CallalorLr + "</script>\n";
                    lbug += "<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n";
                    lbug += "<script type=\"text/javascript\">\n";
                    lbug += " var ue = UE.getEditor('editor');";
                    lbug += " function addlr() {";
                    lbug += " document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();";
                    lbug += "  return 1;";
                    lbug += " }";
                    lbug += "</script>\n";
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    // Hidden fields carry the context back: CallalorDlb as tid, CallalorKenbest,
                    // CallalorType set to aok so the post is saved, CallalorYn from lktp, and
                    // CallalorId, which is "0" for a new record.
                    lbug += HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Tj, "submit", "antjk", "");
                    lbug += HdhStruct.BtnSubHide("CallalorDlb", tid);
                    lbug += HdhStruct.BtnSubHide("CallalorKenbest", DKenbest);
                    lbug += HdhStruct.BtnSubHide("CallalorType", "aok");
                    lbug += HdhStruct.BtnSubHide("CallalorYn", lktp);
                    lbug += HdhStruct.BtnSubHide("CallalorId", CallalorId);
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "</form>\n";
                    lbug += "</table>\n";
                    break;
                // Single delete. After confirming the member owns the id, it removes the main
                // picture file, then every file and row in CallalorScLr whose CallalorBh is the id
                // and whose CallalorBm equals what BeltedorDataProcess.GetMklx returns for the
                // record's category, and finally the record row.
                case "scwz":
                    mid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    mksql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + mid + " And CallalorYh='" + hdhSesMem + "'";
                    if (FennoNor.AldaRaData.CountCmd(mksql) > 0)
                    {
                        mksql = "select CallalorTp,CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + mid + " And CallalorYh='" + hdhSesMem + "'";
                        CallalorTp = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorTp");
                        string rgdlb = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorDlb");
                        AldaRaFile.AldaRaDeleteFile(CallalorTp, "../");
                        tid = BeltedorDataProcess.GetMklx(rgdlb);
                        mksql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + mid + " And CallalorBm='" + tid + "'";
                        DataTable ZDawj = FennoNor.AldaRaData.GetDataTable(mksql);
                        foreach (DataRow arWjDr in ZDawj.Rows)
                        {
                            String ArWj = arWjDr[0].ToString();
                            AldaRaFile.AldaRaDeleteFile(ArWj, "../");
                        }
                        ZDawj.Dispose();
                        mksql = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + mid + " And CallalorBm='" + tid + "'";
                        FennoNor.AldaRaData.ExecuteCmd(mksql);
                        mksql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + mid;
                        FennoNor.AldaRaData.ExecuteCmd(mksql);
                    }
                    // The success message and redirect come after the ownership check whether or
                    // not a row matched.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, ABackHref);
                    break;
                // Batch actions read CallalorCount and the numbered fields CallalorDoRecord1 up to
                // CallalorDoRecordN. Convert.ToInt16 gives 0 for a missing count, so the loop does
                // nothing, and throws for non-numeric text or a value above 32767.
                case "donfordoallchoice":
                    string CallalorCount = AldaRaFun.AldaRaRequest("CallalorCount");
                    string dochoice = AldaRaFun.AldaRaRequest("DoChoice");
                    CallalorZlb = AldaRaFun.AldaRaRequest("CallalorZlb");
                    switch (dochoice)
                    {
                        // Each id that is nonzero and owned by the member loses its attachments
                        // with CallalorBm 'news', then its picture, then the record row. A file is
                        // removed only when its stored path is longer than 5 characters after
                        // trimming, so an empty path or a short placeholder is skipped.
                        case "delerecord":
                            for (int i = 1; i <= System.Convert.ToInt16(CallalorCount); i++)
                            {
                                string thisid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString())).ToString();
                                if (thisid != "0" && FennoNor.AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + thisid + " And CallalorYh='" + SqlText(hdhSesMem) + "'") > 0)
                                {
                                    mksql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBm='news' And CallalorBh=" + thisid + " Order By CallalorSj Desc";
                                    DataTable DelDt = FennoNor.AldaRaData.GetDataTable(mksql);
                                    foreach (DataRow DelDR in DelDt.Rows)
                                    {
                                        // mid is reused here to hold file paths; after this point
                                        // it no longer holds the request id.
                                        mid = DelDR[0].ToString();
                                        if (mid.Trim().Length > 5)
                                        {
                                            AldaRaFile.AldaRaDeleteFile(mid, "../");
                                        }
                                    }
                                    DelDt.Dispose();
                                    mksql = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBm='news' And CallalorBh=" + thisid;
                                    FennoNor.AldaRaData.ExecuteCmd(mksql);
                                    mksql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + thisid;
                                    mid = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorTp");
                                    if (mid.Trim().Length > 5)
                                    {
                                        AldaRaFile.AldaRaDeleteFile(mid, "../");
                                    }
                                    mksql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + thisid;
                                    FennoNor.AldaRaData.ExecuteCmd(mksql);
                                }
                            }
                            break;
                        // The target sub-category must exist in CallalorWzLb. For each listed id
                        // owned by the member, the target's CallalorDlb becomes the new category
                        // and the target id the new CallalorLb; the category lookup is repeated on
                        // every pass and gives the same value each time.
                        case "moveto":
                            string MoveToInput = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMoveToInput")).ToString();
                            mksql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + MoveToInput;
                            if (FennoNor.AldaRaData.CountCmd(mksql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Hac.Error_Jlbcz);
                            }
                            for (int i = 1; i <= System.Convert.ToInt16(CallalorCount); i++)
                            {
                                string thisid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString())).ToString();
                                mksql = "select CallalorDlb From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + MoveToInput;
                                tid = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorDlb");
                                mksql = "update " + AllVar.SjkQz() + "CallalorWzLr set  CallalorDlb=" + tid + ", CallalorLb=" + MoveToInput + AllVar.DVarSpace + "where CallalorId=" + thisid + " And CallalorYh='" + SqlText(hdhSesMem) + "'";
                                FennoNor.AldaRaData.ExecuteCmd(mksql);
                            }
                            break;
                        default:
                            // Any other batch choice shows the error message with a link back to
                            // the list for the posted sub-category.
                            AldaRaFun.FunTsxx("操作错误！", ABackHref + "&CallalorLb=" + CallalorZlb);
                            break;
                    }
                    AldaRaFun.FunTsxx("操作成功！", ABackHref);
                    break;
                // List view. A left column lists categories whose CallalorMs is 'donate' and
                // CallalorLb is above 0, ordered by CallalorLb then CallalorPl; the right column
                // holds the member's records, paged.
                default:
                    CallalorWgZt = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorWgZt");
                    // The status filter read again from the request is handed to websafe.OutFeiFa
                    // before it appears in links or SQL.
                    AldaRaSub.websafe.OutFeiFa(CallalorWgZt, "");
                    lbug += "<table class=\"tablelb\" cellspacing=\"0\" cellspacing=\"0\" ><tr>\n";
                    lbug += "<td width=\"170\" valign=\"top\" class=\"bt\" align=\"left\" >";
                    lbug += "<div class=\"gdcd\">";
                    mksql = "select CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorMs='donate' And CallalorLb>0 Order by CallalorLb asc,CallalorPl asc";
                    using (DataTable mkdt = FennoNor.AldaRaData.GetDataTable(mksql))
                    {
                        foreach (DataRow mkdr in mkdt.Rows)
                        {
                            string NodeId, NodeName;
                            NodeId = mkdr[0].ToString();
                            NodeName = mkdr[1].ToString();
                            // The current category gets class xok and the others xlm; each entry
                            // also has an 增加 link that opens the add form for that category. The
                            // status value is URL-encoded before it goes into the link.
                            if (AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString() == NodeId)
                            {
                                lbug += "<div class=\"xok\">◆ <a href=\"" + ABackHref + "&CallalorDlb=" + NodeId + "&CallalorWgZt=" + HttpUtility.UrlEncode(CallalorWgZt) + "\">" + NodeName + "</a> 【<a href=\"" + ABackHref + "&CallalorType=add&CallalorDlb=" + NodeId + "\" class=\"orange\">增加</a>】</div>";
                            }
                            else
                            {
                                lbug += "<div class=\"xlm\">◆ <a href=\"" + ABackHref + "&CallalorDlb=" + NodeId + "&CallalorWgZt=" + HttpUtility.UrlEncode(CallalorWgZt) + "\">" + NodeName + "</a> 【<a href=\"" + ABackHref + "&CallalorType=add&CallalorDlb=" + NodeId + "\" class=\"orange\">增加</a>】</div>";
                            }
                        }
                    }
                    lbug += "</div>";
                    lbug += "</td>";
                    lbug += "<td valign=\"top\">";
                    int rownum = 0;
                    string CallalorLb = AldaRaFun.AldaRaRequest("CallalorLb");
                    string CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
                    string AKenTj = ABackHref + "&CallalorLb=" + CallalorLb + "&CallalorYn=" + CallalorYn;
                    // Page size used for the page count, the skip count and, when a category is
                    // chosen, the rows per page.
                    int lang = 20;
                    int CallalorPageNow = 0;
                    CallalorPageNow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    sqllb.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorDlb,CallalorTp");
                    // A page number of 0, which is what AldaRaGetNum gives for page 1 links
                    // without a value, becomes page 1.
                    if (CallalorPageNow == 0)
                    {
                        CallalorPageNow = 1;
                    }
                    // The WHERE text starts with AllVar.DVarSpace and limits rows to the member
                    // and to categories marked donate; a nonzero tid also limits them to that one
                    // category.
                    if (tid == "0")
                    {
                        lmsql = AllVar.DVarSpace + "where CallalorYh='" + hdhSesMem + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donate') ";
                    }
                    else
                    {
                        lmsql = AllVar.DVarSpace + "where CallalorDlb='" + tid + "' And CallalorYh='" + hdhSesMem + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donate') ";
                    }
                    // The status filter is added only when non-empty, quoted and escaped; the
                    // sub-category filter below is numeric and unquoted.
                    if (CallalorWgZt != null)
                    {
                        if (CallalorWgZt.Length > 0)
                        {
                            lmsql += " And CallalorYn='" + SqlText(CallalorWgZt) + "'";
                        }
                    }
                    if (CallalorLb != null)
                    {
                        if (CallalorLb.Length > 0)
                        {
                            lmsql += " And CallalorLb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorLb).ToString();
                        }
                    }
                    // Both branches run the same count over the same filter, so the total matches
                    // the rows the list can show.
                    if (tid == "0")
                    {
                        mksql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + lmsql;
                    }
                    else
                    {
                        mksql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + lmsql;
                    }
                    int totalnumber = FennoNor.AldaRaData.CountCmd(mksql);
                    // Rounds up: 45 rows at 20 per page gives (44 / 20) + 1 = 3 pages. With 0
                    // rows, integer division gives (-1 / 20) = 0, so there is still 1 page and an
                    // out-of-range page request is clamped to it.
                    int totalpages = (totalnumber - 1) / lang + 1;
                    if (CallalorPageNow > totalpages)
                    {
                        CallalorPageNow = totalpages;
                    }
                    // Newest CallalorSj comes first. Later pages skip earlier ones with NOT IN
                    // over the top (page - 1) * 20 ids of the same filter, e.g. page 3 excludes
                    // the newest 40 ids and takes the next rows. With tid "0" the row count per
                    // page comes from AllVar.PageSize.
                    if (tid == "0")
                    {
                        if (CallalorPageNow < 2)
                        {
                            mksql = "select top " + AllVar.PageSize.ToString() + AllVar.DVarSpace + sqllb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + lmsql + " order by  CallalorSj Desc";
                        }
                        else
                        {
                            mksql = "select top " + AllVar.PageSize.ToString() + AllVar.DVarSpace + sqllb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + lmsql + " And CallalorId Not In(select top " + ((CallalorPageNow - 1) * lang).ToString() + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + lmsql + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                        }
                    }
                    else
                    {
                        if (CallalorPageNow < 2)
                        {
                            mksql = "select top " + lang.ToString() + AllVar.DVarSpace + sqllb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + lmsql + " order by  CallalorSj Desc";
                        }
                        else
                        {
                            mksql = "select top " + lang.ToString() + AllVar.DVarSpace + sqllb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + lmsql + " And CallalorId Not In(select top" + (AllVar.DVarSpace + ((CallalorPageNow - 1) * lang).ToString()).ToString() + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + lmsql + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                        }
                    }
                    // Opens the list form and writes the header row for name, publish time,
                    // picture and actions.
                    lbug += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                    lbug += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"tablelb\">\n";
                    lbug += "<tr class=\"bt\"><td width=\"10\"></td>\n";
                    lbug += "<td width=\"260\" align='center'><b class='white'>物品名称</b></td>\n";
                    lbug += "<td width=\"130\" align='center'><b class='white'>发布时间</b></td>\n";
                    lbug += "<td width=\"130\" align='center'><b class='white'>物品照片</b></td>\n";
                    lbug += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                    lbug += "</tr>\n";
                    using (DataTable ArtDt = FennoNor.AldaRaData.GetDataTable(mksql))
                    {
                        foreach (DataRow ArtDr in ArtDt.Rows)
                        {
                            // rownum numbers each row from 1, giving the CallalorDoRecordN names
                            // that the batch branch reads.
                            rownum++;
                            string id, title, zfb, ddgl, ysp, typeid, pic;
                            id = ArtDr[0].ToString();
                            title = ArtDr[1].ToString();
                            zfb = ArtDr[2].ToString();
                            ddgl = ArtDr[3].ToString();
                            ysp = ArtDr[4].ToString();
                            typeid = ArtDr[6].ToString();
                            pic = ArtDr[7].ToString();
                            lbug += "<tr><td width=\"10\"></td>\n";
                            // The checkbox sits inside an HTML comment, so it is not rendered; the
                            // title follows as plain text.
                            lbug += "<td align='left'><!--input type=checkbox name='CallalorDoRecord" + rownum.ToString() + "' value='" + id + "' style='Border:0px;'-->" + title + "</td>\n";
                            lbug += "<td align='center' style='word-break: break-all; overflow:hidden;'>" + zfb + "</td>\n";
                            // The picture path is relative, so UpWj_Djml is prefixed, as in the
                            // form.
                            lbug += "<td align='center' style='word-break: break-all; overflow:hidden;'><img src='" + TalraRa.BeltedorUpWj.UpWj_Djml + pic + "' style='width:50px;'></td>\n";
                            lbug += "<td height=\"30\" align='center'>\n";
                            // Action column by status: y and d get a 修改 link that reopens the add
                            // form for the record, n shows 待审 in red, and t shows nothing.
                            switch (ddgl)
                            {
                                case "y":
                                    lbug += "<a href=\"" + ABackHref + "&CallalorType=add&CallalorDlb=" + typeid + "&CallalorId=" + id + "\" class=\"anoneblue\">修改</a> ";
                                    break;
                                case "n":
                                    lbug += "<span align=center style='color:#f00;'>";
                                    lbug += "待审";
                                    lbug += "</span>\n";
                                    break;
                                case "d":
                                    lbug += "<a href=\"" + ABackHref + "&CallalorType=add&CallalorDlb=" + typeid + "&CallalorId=" + id + "\" class=\"anoneblue\">修改</a> ";
                                    break;
                                case "t":
                                    break;
                            }
                            lbug += "</td>\n";
                            lbug += "</tr>\n";
                        }
                    }
                    lbug += "</table>\n";
                    mksql = "";
                    lbug += "</form>\n";
                    // The pager links build on AKenTj, which keeps CallalorLb and CallalorYn, and
                    // receive the clamped current page and the total.
                    lbug += BeltedorGetFun.FunGetPage(Gh, totalnumber, lang, CallalorPageNow, AKenTj);
                    lbug += "</td>";
                    lbug += "</tr></table>";
                    break;
            }
            return lbug;
        }

        //捐助信息修改
        public string HdhSjDonation(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // Works like HdhDnDonation with the same action names. The differences are an extra 增加
            // button when a category is chosen, insert taking CallalorLy from the posted form, a
            // list shown as category buttons with a status label per record and a 捐款明细 link for
            // approved records, and a donation total column added to the list query.
            string DKenbest = Hegr.CallalorKenbest;
            string lbug = "";
            string lmsql = "";
            string mksql;
            string swf;
            string tid;
            string NZly = "";
            string NZwz = "";
            string CallalorZlb;
            string CallalorId;
            string CallalorGjc = "";
            string CallalorMc = "";
            string CallalorNin = "";
            string CallalorTp = "";
            string CallalorEig = "";
            string CallalorZy = "";
            string CallalorLr = "";
            string CallalorStr = "";
            string CallalorSj = "";
            string CallalorEnd = "";
            string CallalorTwo = "";
            string CallalorOne = "";
            string CallalorFor = "";
            string CallalorThr = "";
            string CallalorFiv = "";
            string CallalorSix = "";
            string CallalorSev = "";
            string CallalorZro = "";
            string CallalorYhj = "";
            string CallalorLy = "";
            string CallalorPcmb;
            string CallalorSjmb;
            string CallalorLmh;
            string CallalorWz;
            BeltedorAllCw Hac = new BeltedorAllCw();
            StringBuilder sqllb = new StringBuilder();
            // Same numeric conversion of the request id as in the other method; the save, form and
            // single-delete branches rely on it.
            string mid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
            string mktj = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("DMs")).ToString();
            BeltedorAllXm Hax = new BeltedorAllXm();
            // Category id as a number; the list branch reads it again before building its filter.
            tid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString();
            mksql = AldaRaFun.AldaRaRequest("CallalorType");
            string CallalorWgZt = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorWgZt");
            lbug += "<dl>\n";
            string ABackHref = Hegr.AdminHref + "&CallalorKenbest=" + DKenbest;
            // Same five filter buttons with the same highlighting rule, ALL drawn blue when no
            // known status is requested.
            switch (CallalorWgZt)
            {
                case "y":
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_blue", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "n":
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_blue", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "d":
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_blue", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
                case "t":
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_blue", "auto", "");
                    break;
                default:
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "ALL", ABackHref, "xan_blue", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "通过", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=y", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "待审", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=n", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "打回", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=d", "xan_huise", "auto", "");
                    lbug += HdhStruct.FunAnBackHrefCss(Gh, "退稿", ABackHref + "&CallalorDlb=" + tid + "&CallalorWgZt=t", "xan_huise", "auto", "");
                    break;
            }
            // An 增加 button for a new record in the current category appears only when CallalorDlb
            // is nonzero, since the add form needs a category for its templates and
            // sub-categories.
            if (AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString() != "0")
            {
                lbug += "<a href=\"" + ABackHref + "&CallalorType=add&CallalorDlb=" + tid + "\" class=\"xan_green\">【增加】</a>";
            }
            lbug += "</dl>\n";
            switch (mksql)
            {

                // Save branch, fed by the form that the add branch below renders; the fields read
                // here match that form's inputs.
                case "aok":
                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                    CallalorZlb = AldaRaFun.AldaRaRequest("CallalorZlb");
                    CallalorGjc = AldaRaFun.AldaRaRequest("CallalorGjc");
                    CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc");
                    CallalorNin = AldaRaFun.AldaRaRequest("CallalorNin");
                    CallalorTp = AldaRaFun.AldaRaRequest("CallalorTp");
                    CallalorEig = AldaRaFun.AldaRaRequest("CallalorEig");
                    CallalorStr = AldaRaFun.AldaRaRequest("CallalorStr");
                    CallalorSj = AldaRaFun.AldaRaRequest("CallalorSj");
                    CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
                    CallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd");
                    CallalorTwo = AldaRaFun.AldaRaRequest("CallalorTwo");
                    CallalorOne = AldaRaFun.AldaRaRequest("CallalorOne");
                    CallalorFor = AldaRaFun.AldaRaRequest("CallalorFor");
                    CallalorThr = AldaRaFun.AldaRaRequest("CallalorThr");
                    CallalorFiv = AldaRaFun.AldaRaRequest("CallalorFiv");
                    CallalorSix = AldaRaFun.AldaRaRequest("CallalorSix");
                    CallalorZy = AldaRaFun.AldaRaRequest("CallalorZy");
                    CallalorZro = AldaRaFun.AldaRaRequest("CallalorZro");
                    CallalorSev = AldaRaFun.AldaRaRequest("CallalorSev");
                    CallalorYhj = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYhj")).ToString();
                    CallalorLy = AldaRaFun.AldaRaRequest("CallalorLy");
                    CallalorPcmb = AldaRaFun.AldaRaRequest("CallalorPcmb");
                    CallalorSjmb = AldaRaFun.AldaRaRequest("CallalorSjmb");
                    // The category's CallalorLb becomes CallalorLmh and its CallalorMs becomes
                    // CallalorWz, just as in the save branch of the other method.
                    mksql = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + tid;
                    CallalorLmh = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorLb");
                    mksql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + tid;
                    CallalorWz = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorMs");
                    // New record when the id is "0" or missing: the uploaded CallalorWj file is
                    // stored and its path kept relative by stripping UpWj_Djml.
                    if (CallalorId == "0" || CallalorId == null)
                    {
                        CallalorTp = AldaRaFile.AldaRaUpNewFile("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, Gh.GhCallalorBeltedor.CallalorSsMl, 0, "../").Replace(BeltedorUpWj.UpWj_Djml, "");
                        // Unlike the other method, CallalorLy here is the posted source field,
                        // which the form prefills with the member name and a fixed suffix. New
                        // rows still start as 'n' with CallalorYbj 0 and the member as owner.
                        mksql = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn,CallalorTp,CallalorEig,CallalorYbj,CallalorYhj,CallalorFiv,CallalorPcmb,CallalorSjmb,CallalorLmh,CallalorWz,CallalorSphh,CallalorNin,CallalorOne,CallalorTwo,CallalorThr,CallalorFor,CallalorSix,CallalorSev,CallalorLy,CallalorZro,CallalorYh,CallalorStr,CallalorEnd) values(" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorZlb).ToString() + "," + tid + ",'" + SqlText(CallalorMc) + "','" + SqlText(CallalorGjc) + "','" + SqlText(CallalorZy) + "','" + SqlText(CallalorLr) + "','" + SqlText(CallalorSj) + "','n','" + SqlText(CallalorTp) + "','" + SqlText(CallalorEig) + "',0," + CallalorYhj + ",'" + SqlText(CallalorFiv) + "','" + SqlText(CallalorPcmb) + "','" + SqlText(CallalorSjmb) + "'," + CallalorLmh + ",'" + NZwz + "','" + NZwz + "','" + SqlText(CallalorNin) + "','" + SqlText(CallalorOne) + "','" + SqlText(CallalorTwo) + "','" + SqlText(CallalorThr) + "','" + SqlText(CallalorFor) + "','" + SqlText(CallalorSix) + "','" + SqlText(CallalorSev) + "','" + SqlText(CallalorLy) + "','" + SqlText(CallalorZro) + "','" + hdhSesMem + "','" + SqlText(CallalorStr) + "','" + SqlText(CallalorEnd) + "')";
                    }
                    else
                    {
                        // Updates only a row matching id, category and owner, puts it back to 'n',
                        // and leaves the stored picture untouched.
                        mksql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc='" + SqlText(CallalorMc) + "',CallalorStr='" + SqlText(CallalorStr) + "',CallalorEnd='" + SqlText(CallalorEnd) + "',CallalorGjc='" + SqlText(CallalorGjc) + "',CallalorZy='" + SqlText(CallalorZy) + "',CallalorLr='" + SqlText(CallalorLr) + "',CallalorYbj=0,CallalorYhj=" + CallalorYhj + ",CallalorFiv='" + SqlText(CallalorFiv) + "',CallalorSj='" + SqlText(CallalorSj) + "',CallalorEig='" + SqlText(CallalorEig) + "',CallalorPcmb='" + SqlText(CallalorPcmb) + "',CallalorSjmb='" + SqlText(CallalorSjmb) + "',CallalorLmh=" + CallalorLmh + ",CallalorWz='" + NZwz + "',CallalorSphh='" + NZly + "',CallalorNin='" + SqlText(CallalorNin) + "',CallalorOne='" + SqlText(CallalorOne) + "',CallalorTwo='" + SqlText(CallalorTwo) + "',CallalorThr='" + SqlText(CallalorThr) + "',CallalorFor='" + SqlText(CallalorFor) + "',CallalorSix='" + SqlText(CallalorSix) + "',CallalorSev='" + SqlText(CallalorSev) + "',CallalorLy='" + SqlText(CallalorLy) + "',CallalorZro='" + SqlText(CallalorZro) + "',CallalorYn='n',CallalorLb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorZlb).ToString() + AllVar.DVarSpace + "where CallalorId=" + mid + "  And CallalorDlb=" + tid + " and CallalorYh='" + hdhSesMem + "'";
                    }
                    FennoNor.AldaRaData.ExecuteCmd(mksql);
                    // Recovers a new record's id from its category, CallalorEig and name, newest
                    // CallalorSj first, so attachment rows can link to it.
                    if (CallalorId == "0")
                    {
                        mksql = "select  Top 1 CallalorId from " + AllVar.SjkQz() + "CallalorWzLr where  CallalorDlb=" + tid + " And CallalorEig='" + SqlText(CallalorEig) + "' And CallalorMc='" + SqlText(CallalorMc) + "' order by CallalorSj Desc";
                        CallalorId = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorId");
                    }
                    // Moves staged uploads for AllVar.WxUser from CallalorSctp into CallalorScLr
                    // for this record, then clears the staging rows once all are copied.
                    mksql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                    if (FennoNor.AldaRaData.CountCmd(mksql) > 0)
                    {
                        // The 28-character cut keeps attachment names short; a null name is
                        // treated as empty before trimming.
                        string CallalorScMc = (CallalorMc ?? "").Trim();
                        if (CallalorScMc.Length > 28)
                        {
                            CallalorScMc = CallalorScMc.Substring(0, 28);
                        }
                        mksql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        DataTable ZDTwj = FennoNor.AldaRaData.GetDataTable(mksql);
                        foreach (DataRow rgwj in ZDTwj.Rows)
                        {
                            swf = rgwj["CallalorWj"].ToString();
                            mksql = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorZlb).ToString() + ",'" + CallalorWz + "','" + SqlText(CallalorScMc) + "','" + swf + "','" + SqlText(CallalorId) + "')";
                            FennoNor.AldaRaData.ExecuteCmd(mksql);
                        }
                        ZDTwj.Dispose();
                        mksql = "delete from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                        FennoNor.AldaRaData.ExecuteCmd(mksql);
                    }
                    // Success message, then back to the list for category tid with the posted
                    // sub-category.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, ABackHref + "&CallalorDlb=" + tid + "&CallalorZlb=" + CallalorZlb);
                    break;
                // Form branch: a blank record when no id is given, otherwise the member's own
                // record loaded through the @p0 owner parameter.
                case "add":
                    CallalorZlb = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                    CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
                    if (string.IsNullOrEmpty(CallalorId))
                    {
                        CallalorId = "0";
                        CallalorTp = "";
                        DateTime ZD = DateTime.Now;
                        CallalorSj = ZD.ToString();
                        CallalorYhj = "0";
                        CallalorPcmb = FennoNor.AldaRaData.GetFieldValue("select CallalorPcLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + tid, "CallalorPcLr");
                        CallalorSjmb = FennoNor.AldaRaData.GetFieldValue("select CallalorSjLr From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + tid, "CallalorSjLr");
                        // Prefilled source text; because this method's insert reads the posted
                        // field, whatever the member leaves here is what gets stored.
                        CallalorLy = hdhSesMem + "自主添加";
                    }
                    else
                    {
                        // The select list order fixes the indexes used below, here 0 to 22
                        // including index 16 for CallalorZro.
                        mksql = "select CallalorLb,CallalorGjc,CallalorMc,CallalorNin,CallalorTp,CallalorEig,CallalorStr,CallalorSj,CallalorEnd,CallalorTwo,CallalorOne,CallalorFor,CallalorThr,CallalorFiv,CallalorSix,CallalorZy,CallalorZro,CallalorSev,CallalorLr,CallalorYhj,CallalorLy,CallalorPcmb,CallalorSjmb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + mid + " And CallalorYh=@p0";
                        DataTable hrtch = FennoNor.AldaRaData.GetDataTable(mksql, hdhSesMem);
                        // With no owned row FunHistoryBack receives the not-found message; the
                        // Rows[0] reads below need a row.
                        if (hrtch.Rows.Count == 0)
                        {
                            AldaRaFun.FunHistoryBack(Hac.Error_Jlbcz);
                        }
                        CallalorZlb = hrtch.Rows[0][0].ToString();
                        CallalorGjc = hrtch.Rows[0][1].ToString();
                        CallalorMc = hrtch.Rows[0][2].ToString();
                        CallalorNin = hrtch.Rows[0][3].ToString();
                        CallalorTp = hrtch.Rows[0][4].ToString();
                        CallalorEig = hrtch.Rows[0][5].ToString();
                        CallalorStr = hrtch.Rows[0][6].ToString();
                        // Dates accepted by AldaRaIsDate are shown as yyyy-MM-dd; other stored
                        // text passes through unchanged.
                        if (AldaRaFun.AldaRaIsDate(CallalorStr))
                        {
                            DateTime ZD = DateTime.Parse(CallalorStr);
                            CallalorStr = ZD.ToString("yyyy-MM-dd");
                        }
                        CallalorSj = hrtch.Rows[0][7].ToString();
                        CallalorEnd = hrtch.Rows[0][8].ToString();
                        if (AldaRaFun.AldaRaIsDate(CallalorEnd))
                        {
                            DateTime ZD = DateTime.Parse(CallalorEnd);
                            CallalorEnd = ZD.ToString("yyyy-MM-dd");
                        }
                        CallalorTwo = hrtch.Rows[0][9].ToString();
                        CallalorOne = hrtch.Rows[0][10].ToString();
                        CallalorFor = hrtch.Rows[0][11].ToString();
                        CallalorThr = hrtch.Rows[0][12].ToString();
                        CallalorFiv = hrtch.Rows[0][13].ToString();
                        CallalorSix = hrtch.Rows[0][14].ToString();
                        CallalorZy = hrtch.Rows[0][15].ToString();
                        CallalorZro = hrtch.Rows[0][16].ToString();
                        CallalorSev = hrtch.Rows[0][17].ToString();
                        CallalorLr = hrtch.Rows[0][18].ToString();
                        CallalorYhj = hrtch.Rows[0][19].ToString();
                        CallalorLy = hrtch.Rows[0][20].ToString();
                        CallalorPcmb = hrtch.Rows[0][21].ToString();
                        CallalorSjmb = hrtch.Rows[0][22].ToString();
                        hrtch.Dispose();
                    }
                    // Multipart form so the picture can be uploaded; addlr copies the editor body
                    // before submit.
                    lbug += "<table class=\"tablelb\" cellspacing=\"0\">\n";
                    lbug += "<form action=\"?action=ok\" method=\"post\"  enctype=\"multipart/form-data\" onsubmit='addlr()'>\n";
                    // A file input appears only when no picture is stored; otherwise the stored
                    // picture is shown with the UpWj_Djml prefix.
                    if (string.IsNullOrEmpty(CallalorTp) || CallalorTp == "0")
                    {
                        lbug += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Hax.ZkZp + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "") + "</td><td width=\"10\"></td></tr>\n";
                    }
                    else
                    {
                        lbug += "<tr><td width=\"10\"></td><td width=\"100\" ><b>" + Hax.ZkZp + "：</b></td><td align=\"left\"><img src='" + TalraRa.BeltedorUpWj.UpWj_Djml + CallalorTp + "' style='max-width:300px;' /></td><td width=\"10\"></td></tr>\n";
                    }
                    lbug += "<tr><td width=\"10\"></td><td width=\"100\" ><b>物品名称：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorMc", CallalorMc, "text\"  required \"", "dsrk", "");
                    // Sub-category choice appears only when the category has entries in
                    // CallalorWzLb, else a hidden 0 is posted.
                    mksql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + tid;
                    if (FennoNor.AldaRaData.CountCmd(mksql) == 0)
                    {
                        lbug += HdhStruct.BtnSubHide("CallalorZlb", "0");
                    }
                    else
                    {
                        lbug += "&nbsp;&nbsp;&nbsp;&nbsp;<b>" + Hax.Sszlm + "：</b><select size=\"1\" name=\"CallalorZlb\" >\n";
                        if (CallalorZlb == "0")
                        {
                            lbug += "<option value=\"0\" selected >" + Hax.Bxzlm + "</option>\n";
                        }
                        else
                        {
                            lbug += "<option value=\"0\">" + Hax.Bxzlm + "</option>\n";
                        }
                        mksql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + tid;
                        DataTable WZB = FennoNor.AldaRaData.GetDataTable(mksql);
                        foreach (DataRow typedr in WZB.Rows)
                        {
                            String kmg = typedr[0].ToString();
                            String kmc = typedr[1].ToString();
                            if (CallalorZlb == kmg)
                            {
                                lbug += "<option value=\"" + kmg + "\" selected >\n" + kmc + "</option>\n";
                            }
                            else
                            {
                                lbug += "<option value=\"" + kmg + "\">\n" + kmc + "</option>\n";
                            }
                        }
                        WZB.Dispose();
                        lbug += "</select>\n";
                    }
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    // Keyword input; here the fourth argument is the plain dsrk class, with no
                    // inline width.
                    lbug += "<tr><td width=\"10\"></td><td width=\"110\" ><b>" + Hax.Gjc + "：</b></td><td align=\"left\">\n" + HdhStruct.BtnSubList("CallalorGjc", CallalorGjc, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td ><b>摘要描述：</b></td><td align=\"left\"><textarea name=\"CallalorZy\" class=\"dsrk\" >\n" + CallalorZy + "</textarea></td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>" + Hax.Fbsj + "：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorSj", CallalorSj, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>物品数量：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorTwo", CallalorZro, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>联系人：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorOne", CallalorOne, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>联系方式：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorFor", CallalorTwo, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>联系地址：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorThr", CallalorThr, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td><b>数据来源：</b></td><td align=\"left\">\n";
                    lbug += HdhStruct.BtnSubList("CallalorLy", CallalorLy, "text", "dsrk", "");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    // Uses the config-small editor configuration; the body still returns through
                    // the hidden CallalorLr field set by addlr.
                    lbug += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.config-small.js\"></script>\n";
                    lbug += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/ueditor.all.min.js\"> </script>\n";
                    lbug += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"../admin/lang/zh-cn/zh-cn.js\"></script>\n";
                    lbug += "<script id=\"editor\" type=\"text/plain\" style=\"width:100%;height:500px;\">\n" + CallalorLr + "</script>\n";
                    lbug += "<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n";
                    lbug += "<script type=\"text/javascript\">\n";
                    lbug += " var ue = UE.getEditor('editor');";
                    lbug += " function addlr() {";
                    lbug += " document.getElementById(\"CallalorLr\").value = UE.getEditor('editor').getContent();";
                    lbug += "  return 1;";
                    lbug += " }";
                    lbug += "</script>\n";
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                    // Hidden fields post the templates, tid, CallalorKenbest, the aok action and
                    // the record id back to the save branch, plus DHy set to m; unlike the other
                    // method's form, no CallalorYn field is sent.
                    lbug += HdhStruct.BtnSubList("tj", BeltedorAllAn.An_Tj, "submit", "tjk_blue", "");
                    lbug += HdhStruct.BtnSubHide("CallalorPcmb", CallalorPcmb);
                    lbug += HdhStruct.BtnSubHide("CallalorSjmb", CallalorSjmb);
                    lbug += HdhStruct.BtnSubHide("CallalorDlb", tid);
                    lbug += HdhStruct.BtnSubHide("CallalorKenbest", DKenbest);
                    lbug += HdhStruct.BtnSubHide("CallalorType", "aok");
                    lbug += HdhStruct.BtnSubHide("CallalorId", CallalorId);
                    lbug += HdhStruct.BtnSubHide("DHy", "m");
                    lbug += "</td><td width=\"10\"></td></tr>\n";
                    lbug += "</form>\n";
                    lbug += "</table>\n";
                    break;
                // Deletes one owned record: picture file, attachment files and rows matched by id
                // and the GetMklx value of its category, then the record.
                case "scwz":
                    mid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    mksql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + mid + " And CallalorYh='" + hdhSesMem + "'";
                    if (FennoNor.AldaRaData.CountCmd(mksql) > 0)
                    {
                        mksql = "select CallalorTp,CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + mid + " And CallalorYh='" + hdhSesMem + "'";
                        CallalorTp = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorTp");
                        string rgdlb = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorDlb");
                        AldaRaFile.AldaRaDeleteFile(CallalorTp, "../");
                        tid = BeltedorDataProcess.GetMklx(rgdlb);
                        mksql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + mid + " And CallalorBm='" + tid + "'";
                        DataTable ZDawj = FennoNor.AldaRaData.GetDataTable(mksql);
                        foreach (DataRow arWjDr in ZDawj.Rows)
                        {
                            String ArWj = arWjDr[0].ToString();
                            AldaRaFile.AldaRaDeleteFile(ArWj, "../");
                        }
                        ZDawj.Dispose();
                        mksql = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + mid + " And CallalorBm='" + tid + "'";
                        FennoNor.AldaRaData.ExecuteCmd(mksql);
                        mksql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + mid;
                        FennoNor.AldaRaData.ExecuteCmd(mksql);
                    }
                    // Success message and redirect follow the ownership check in every case.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, ABackHref);
                    break;
                // Batch actions over CallalorDoRecord1 to CallalorDoRecordN; the count is
                // converted with Convert.ToInt16, so a missing count means no iterations.
                case "donfordoallchoice":
                    string CallalorCount = AldaRaFun.AldaRaRequest("CallalorCount");
                    string dochoice = AldaRaFun.AldaRaRequest("DoChoice");
                    CallalorZlb = AldaRaFun.AldaRaRequest("CallalorZlb");
                    switch (dochoice)
                    {
                        // Deletes each owned, nonzero id with its 'news' attachments and picture,
                        // removing files only when the trimmed path exceeds 5 characters.
                        case "delerecord":
                            for (int i = 1; i <= System.Convert.ToInt16(CallalorCount); i++)
                            {
                                string thisid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString())).ToString();
                                if (thisid != "0" && FennoNor.AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + thisid + " And CallalorYh='" + SqlText(hdhSesMem) + "'") > 0)
                                {
                                    mksql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr  where CallalorBm='news' And CallalorBh=" + thisid + " Order By CallalorSj Desc";
                                    DataTable DelDt = FennoNor.AldaRaData.GetDataTable(mksql);
                                    foreach (DataRow DelDR in DelDt.Rows)
                                    {
                                        mid = DelDR[0].ToString();
                                        if (mid.Trim().Length > 5)
                                        {
                                            AldaRaFile.AldaRaDeleteFile(mid, "../");
                                        }
                                    }
                                    DelDt.Dispose();
                                    mksql = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBm='news' And CallalorBh=" + thisid;
                                    FennoNor.AldaRaData.ExecuteCmd(mksql);
                                    mksql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + thisid;
                                    mid = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorTp");
                                    if (mid.Trim().Length > 5)
                                    {
                                        AldaRaFile.AldaRaDeleteFile(mid, "../");
                                    }
                                    mksql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + thisid;
                                    FennoNor.AldaRaData.ExecuteCmd(mksql);
                                }
                            }
                            break;
                        // Moves owned records to an existing sub-category, taking the new category
                        // id from that sub-category's CallalorDlb.
                        case "moveto":
                            string MoveToInput = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMoveToInput")).ToString();
                            mksql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + MoveToInput;
                            if (FennoNor.AldaRaData.CountCmd(mksql) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Hac.Error_Jlbcz);
                            }
                            for (int i = 1; i <= System.Convert.ToInt16(CallalorCount); i++)
                            {
                                string thisid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i.ToString())).ToString();
                                mksql = "select CallalorDlb From " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + MoveToInput;
                                tid = FennoNor.AldaRaData.GetFieldValue(mksql, "CallalorDlb");
                                mksql = "update " + AllVar.SjkQz() + "CallalorWzLr set  CallalorDlb=" + tid + ", CallalorLb=" + MoveToInput + AllVar.DVarSpace + "where CallalorId=" + thisid + " And CallalorYh='" + SqlText(hdhSesMem) + "'";
                                FennoNor.AldaRaData.ExecuteCmd(mksql);
                            }
                            break;
                        // Any other batch choice shows the error message and links back to the
                        // posted sub-category.
                        default:
                            AldaRaFun.FunTsxx("操作错误！", ABackHref + "&CallalorLb=" + CallalorZlb);
                            break;
                    }
                    AldaRaFun.FunTsxx("操作成功！", ABackHref);
                    break;
                // List view. Categories with CallalorYn 'y', CallalorMs 'donate' and CallalorLb
                // above 0 are shown as a row of buttons; the query has no ORDER BY, so their order
                // is whatever the database returns.
                default:
                    CallalorWgZt = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorWgZt");
                    AldaRaSub.websafe.OutFeiFa(CallalorWgZt, "");
                    mksql = "select CallalorId,CallalorMc From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorYn='y' And CallalorMs='donate' And CallalorLb>0";
                    using (DataTable mkdt = FennoNor.AldaRaData.GetDataTable(mksql))
                    {
                        foreach (DataRow mkdr in mkdt.Rows)
                        {
                            string NodeId, NodeName;
                            NodeId = mkdr[0].ToString();
                            NodeName = mkdr[1].ToString();
                            if (AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString() == NodeId)
                            {
                                // The current category is drawn with class xan_orange, the others
                                // with xan_blue; the status filter travels URL-encoded.
                                lbug += "<a href=\"" + ABackHref + "&CallalorDlb=" + NodeId + "&CallalorWgZt=" + HttpUtility.UrlEncode(CallalorWgZt) + "\" class=\"xan_orange\" >" + NodeName + "</a>\n";
                            }
                            else
                            {
                                lbug += "<a href=\"" + ABackHref + "&CallalorDlb=" + NodeId + "&CallalorWgZt=" + HttpUtility.UrlEncode(CallalorWgZt) + "\" class=\"xan_blue\" >" + NodeName + "</a>\n";
                            }
                        }
                    }
                    // Category id read again for the record filter; "0" lists all donate
                    // categories.
                    tid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString();
                    int rownum = 0;
                    string CallalorLb = AldaRaFun.AldaRaRequest("CallalorLb");
                    string CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
                    sqllb.Append("CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorDlb,CallalorTp");
                    // Adds a ninth column: the sum of CallalorDdje over CallalorDdgl rows whose
                    // CallalorZkId is this record and whose CallalorDdzt is 5. The subquery refers
                    // to alias a, which is why the outer FROM names the table a; with no matching
                    // rows SUM yields NULL.
                    sqllb.Append(",(select sum(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorZkId=a.CallalorId and CallalorDdzt=5)");
                    string AKenTj = ABackHref + "&CallalorLb=" + CallalorLb + "&CallalorYn=" + CallalorYn;
                    int lang = 20;
                    int CallalorPageNow = 0;
                    CallalorPageNow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    // Page 0, the value for a missing PageNow, becomes page 1.
                    if (CallalorPageNow == 0)
                    {
                        CallalorPageNow = 1;
                    }
                    // The filter always limits rows to the member and to donate categories, and to
                    // one category when tid is nonzero.
                    if (tid == "0")
                    {
                        lmsql = AllVar.DVarSpace + "where CallalorYh='" + hdhSesMem + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donate')";
                    }
                    else
                    {
                        lmsql = AllVar.DVarSpace + "where CallalorDlb='" + tid + "' And CallalorYh='" + hdhSesMem + "' and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='donate')";
                    }
                    // Status filter applied only when non-empty and escaped; the sub-category
                    // filter is numeric.
                    if (CallalorWgZt != null)
                    {
                        if (CallalorWgZt.Length > 0)
                        {
                            lmsql += " And CallalorYn='" + SqlText(CallalorWgZt) + "'";
                        }
                    }
                    if (CallalorLb != null)
                    {
                        if (CallalorLb.Length > 0)
                        {
                            lmsql += " And CallalorLb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorLb).ToString();
                        }
                    }
                    if (tid == "0")
                    {
                        mksql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + lmsql;
                    }
                    else
                    {
                        mksql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr" + lmsql;
                    }
                    // Page count rounds up, e.g. 41 rows give (40 / 20) + 1 = 3 pages, and a
                    // request beyond the last page is clamped to it.
                    int totalnumber = FennoNor.AldaRaData.CountCmd(mksql);
                    int totalpages = (totalnumber - 1) / lang + 1;
                    if (CallalorPageNow > totalpages)
                    {
                        CallalorPageNow = totalpages;
                    }
                    // Here both branches take lang rows per page and skip (page - 1) * lang ids,
                    // e.g. page 2 skips the newest 20.
                    if (tid == "0")
                    {
                        if (CallalorPageNow < 2)
                        {
                            mksql = "select top " + lang.ToString() + AllVar.DVarSpace + sqllb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + lmsql + " order by  CallalorSj Desc";
                        }
                        else
                        {
                            mksql = "select top " + lang.ToString() + AllVar.DVarSpace + sqllb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + lmsql + " And CallalorId Not In(select top " + ((CallalorPageNow - 1) * lang).ToString() + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + lmsql + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                        }
                    }
                    else
                    {
                        if (CallalorPageNow < 2)
                        {
                            mksql = "select top " + lang.ToString() + AllVar.DVarSpace + sqllb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + lmsql + " order by  CallalorSj Desc";
                        }
                        else
                        {
                            mksql = "select top " + lang.ToString() + AllVar.DVarSpace + sqllb.ToString() + "  from " + AllVar.SjkQz() + "CallalorWzLr a" + lmsql + " And CallalorId Not In(select top " + ((CallalorPageNow - 1) * lang).ToString() + " CallalorId from " + AllVar.SjkQz() + "CallalorWzLr " + lmsql + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                        }
                    }
                    // Opens the list form and writes the header row for name, publish time,
                    // picture and actions.
                    lbug += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                    lbug += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"tablelb\">\n";
                    lbug += "<tr class=\"bt\"><td width=\"10\"></td>\n";
                    lbug += "<td align='center'><b class='white'>物品名称</b></td>\n";
                    lbug += "<td width=\"80\" align='center'><b class='white'>发布时间</b></td>\n";
                    lbug += "<td width=\"80\" align='center'><b class='white'>物品图片</b></td>\n";
                    lbug += "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                    lbug += "</tr>\n";
                    using (DataTable ArtDt = FennoNor.AldaRaData.GetDataTable(mksql))
                    {
                        foreach (DataRow ArtDr in ArtDt.Rows)
                        {
                            // rownum gives each row its CallalorDoRecordN number, matching the
                            // names the batch branch reads.
                            rownum++;
                            string id, title, zfb, ddgl, ysp, typeid, pic;
                            id = ArtDr[0].ToString();
                            title = ArtDr[1].ToString();
                            zfb = ArtDr[2].ToString();
                            ddgl = ArtDr[3].ToString();
                            ysp = ArtDr[4].ToString();
                            typeid = ArtDr[6].ToString();
                            pic = ArtDr[7].ToString();
                            lbug += "<tr><td width=\"10\"></td>\n";
                            lbug += "<td align='left'><!--input type=checkbox name='CallalorDoRecord" + rownum.ToString() + "' value='" + id + "' style='Border:0px;'--->\n" + title;
                            lbug += "<span align=center style='color:#f00;'>";
                            // A red status label follows each name: 通过 for y, 待审 for n, 打回 for d,
                            // 退稿 for t; other values leave the span empty.
                            switch (ddgl)
                            {
                                case "y":
                                    lbug += "通过";
                                    break;
                                case "n":
                                    lbug += "待审";
                                    break;
                                case "d":
                                    lbug += "打回";
                                    break;
                                case "t":
                                    lbug += "退稿";
                                    break;
                            }
                            lbug += "</span>\n";
                            lbug += "</td>\n";
                            lbug += "<td align='center' style='word-break: break-all; overflow:hidden;'>\n";
                            lbug += zfb;
                            lbug += "</td>\n";
                            // The picture is shown 30 pixels wide from the relative path prefixed
                            // with UpWj_Djml.
                            lbug += "<td><img src='" + TalraRa.BeltedorUpWj.UpWj_Djml + pic + "' style='width:30px;'></td>\n";
                            lbug += "<td height=\"30\" align='center'>\n";
                            // Actions by status: approved records (y) link to 捐款明细 with
                            // CallalorType zkmx, n and d link to the 修改 form, and t gets no link.
                            switch (ddgl)
                            {
                                case "y":
                                    lbug += "<a href=\"" + ABackHref + "&CallalorType=zkmx&CallalorDlb=" + typeid + "&CallalorId=" + id + "\" class=\"anoneblue\">\n捐款明细</a> ";
                                    break;
                                case "n":
                                    lbug += "<a href=\"" + ABackHref + "&CallalorType=add&CallalorDlb=" + typeid + "&CallalorId=" + id + "\" class=\"anoneblue\">\n修改</a> ";
                                    break;
                                case "d":
                                    lbug += "<a href=\"" + ABackHref + "&CallalorType=add&CallalorDlb=" + typeid + "&CallalorId=" + id + "\" class=\"anoneblue\">\n修改</a> ";
                                    break;
                                case "t":
                                    break;
                            }
                            lbug += "</td>\n";
                            lbug += "</tr>\n";
                        }
                    }
                    lbug += "</table>\n";
                    mksql = "";
                    // The pager builds on AKenTj, which keeps the sub-category and CallalorYn
                    // values, and receives the clamped page and the total count.
                    lbug += BeltedorGetFun.FunGetPage(Gh, totalnumber, lang, CallalorPageNow, AKenTj);
                    break;
            }
            return lbug;
        }
    }
}
