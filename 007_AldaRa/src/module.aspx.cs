/*
 * Renders an admin screen that manages rows of the CallalorWzLb table and the single content row
 * each one owns in CallalorWzLr, and writes all of its output into the HdhListStr string.
 * Page_Load first normalises the CallalorAllCs request value and stores a base href in session. It
 * then branches on the request value named by AllVar.HdhVarZblm: "drdcsj" runs the text-file
 * export and import screen, and any other value draws the menu plus, for "add" or "lb", the
 * content editor or the editable row list. Every form posts hidden routing fields back to this
 * page, so one request both applies an action and redraws the screen. ValueLiteral turns imported
 * text into an unquoted SQL literal or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using TalraRa;
using FennoNor;
using AldaRaSub;
using AldaRa.AppCode;
using AppSys = AldaRa.AppCode.AppSys;
using AppStruct = AldaRa.AppCode.AppStruct;

public partial class Admin_module : System.Web.UI.Page
{
    /// <summary>
    /// Request-derived values plus the shared Sql buffer. Every query in every branch reuses Sql,
    /// so each statement must be fully built and run before the next one is assigned.
    /// </summary>
    private string CallalorAllCs, CallalorKenbest, Ymc, Sql, CallalorZlb;
    /// <summary>
    /// Scratch fields whose meaning changes by branch. In the "addok" save, DtempFive is CallalorSj
    /// and DtempSix is CallalorLr. In the editor load the order is reversed: DtempFive holds
    /// CallalorLr and DtempSix holds CallalorSj. Check the branch before reusing one of these
    /// fields.
    /// </summary>
    private string DtempOne, DtempTwo, DtempThree, DtempFour, DtempFive, DtempSix, DtempSeven, DtempTen;
    /// <summary>
    /// Numeric form of the posted CallalorId in the "lb" actions. A value of 0 selects the insert
    /// path and a positive value selects update, delete or move.
    /// </summary>
    private int CallalorId;
    /// <summary>
    /// Template values posted in "lb" add, with single quotes doubled before they are concatenated
    /// into the update or insert.
    /// </summary>
    private string CallalorPcmb, CallalorSjmb;
    /// <summary>
    /// Holds the same DataTable object as the DtOnes variable of each using that assigns it, so the
    /// explicit Dispose calls inside those blocks and the using's own Dispose act on one object.
    /// </summary>
    private DataTable DtOne;
    /// <summary>
    /// The page's whole output. It is reset near the start of Page_Load, and every branch only
    /// appends to it.
    /// </summary>
    public string HdhListStr = "";
    /// <summary>
    /// Numeric text of the parent id posted with a row. In the row list it is overwritten for each
    /// row so that row's parent option is preselected.
    /// </summary>
    public string CallalorDlb = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup objects and flags created before any branching. HdhGetSub.SubRunValue here is
        // paired with HdhGetSub.EndRunValue as the last statement of Page_Load.
        GetBeltedor HdhY = new GetBeltedor();
        HdhY.SetValue("y");
        HdhGetSub.SubRunValue();
        BeltedorSetXm thisHdh = new BeltedorSetXm();
        GetBeltedor HdhGetSys = new GetBeltedor();
        // The editor-mode flag starts as "1". The "lb" list path never changes it, so the blank
        // new-row select there preselects option value 1.
        String t = "1";
        // Fouc and DoYn together decide whether the link to the "lb" list is drawn: either one
        // being true is enough.
        bool Fouc = BeltedorGetFun.FunTopQxOk();
        BeltedorToLabel HdhGetLab = new BeltedorToLabel();
        bool DoYn = HdhDataGet.GetCsYn("donforpagetemp");
        HdhListStr = "";
        BeltedorAllCw thisCw = new BeltedorAllCw();
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");
        // The raw value goes through websafe.OutFeiFa before it is reduced to a number at the
        // AldaRaGetNum call below.
        CallalorAllCs = AldaRaFun.AldaRaRequest("CallalorAllCs");
        websafe.OutFeiFa(CallalorAllCs);
        CallalorKenbest = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        websafe.OutFeiFa(CallalorKenbest);
        // Round-trips the value through AldaRaGetNum, so the comparisons with "0" and the SQL
        // concatenations below see its numeric text rather than the raw request.
        CallalorAllCs = AldaRaFun.AldaRaGetNum(CallalorAllCs).ToString();
        // Base href for every link and redirect on this page, for example "?CallalorAllCs=3".
        // Later code reads it back through FunGetSesVal and extends it, so it must be set before
        // any link is built.
        HttpContext.Current.Session[AllVar.AdminHref] = "?CallalorAllCs=" + CallalorAllCs;
        // "0" means no parent is selected, and Ymc then comes from the second '$'-separated
        // segment of AllVar.HdhWbbl. Otherwise HdhGetSub.DoDirExists runs first and Ymc is filled
        // from HdhDataGet.GetDirData for that id.
        if (CallalorAllCs == "0")
        {
            Ymc = AllVar.HdhWbbl.Split('$')[1];
        }
        else
        {
            HdhGetSub.DoDirExists(CallalorAllCs);
            Ymc = HdhDataGet.GetDirData(CallalorAllCs.ToString());
        }
        string Action, Ban;
        // Read back immediately after it is written, so Action equals the base href at this point.
        Action = AldaRaFun.FunGetSesVal(AllVar.AdminHref);
        switch (CallalorKenbest)
        {
            // Export/import screen. It is opened in an iframe by the link built in the default
            // branch.
            case "drdcsj":
                #region
                // DpBcj accumulates the main export file, Fnum counts the files or rows handled,
                // and UrlSm holds the current file path.
                StringBuilder DpBcj = new StringBuilder();
                int Fnum = 0;
                string UrlSm = "";
                // Example: with CallalorAllCs 3, Action becomes
                // "?CallalorAllCs=3&CallalorKenbest=drdcsj", and the two buttons add
                // "&CallalorType=dc" or "&CallalorType=dr".
                Action += "&CallalorKenbest=" + CallalorKenbest;
                Ban = AldaRaFun.AldaRaRequest("CallalorType");
                HdhListStr = HdhStruct.AdminRightTop("");
                HdhListStr += HdhStruct.AdminRightL();
                // The css argument closes the class attribute and adds an onclick attribute, so
                // the link gets class antwo and calls checkclick with a confirmation prompt.
                HdhListStr += HdhStruct.FunAnBackHrefCss("导出变量", Action + "&CallalorType=dc", "antwo\" onclick=\"checkclick('确定导出资料？导出文件保存于“admin/hdhbak”目录下，主文件名为“HdhModule.txt”，单个变量的内容文件名为“HdhModule/HdhModule+导出内容ID号.txt”。');", "110px", "");
                HdhListStr += HdhStruct.FunAnBackHrefCss("导入变量", Action + "&CallalorType=dr", "antwo\" onclick=\"checkclick('确定导入资料？请确定导入的内容位于“admin/hdhbak”目录下，主文件名为“HdhModule.txt”，单个变量的内容文件名为“HdhModule/HdhModule+导出内容ID号.txt”，同时同名内容系统不予导入。');", "110px", "");
                HdhListStr += HdhStruct.AdminRightR();
                HdhListStr += HdhStruct.AdminRightL();
                AldaRaFun.AldaRaRequest("DoChoice");
                #region 模块
                // Both holders are reused for every row. Each iteration overwrites all the fields
                // it uses, so nothing from a previous row is read.
                AppStruct.FieldCallalorWzlb Retype1 = new AppStruct.FieldCallalorWzlb();
                AppStruct.FieldCallalorWzlr Retype2 = new AppStruct.FieldCallalorWzlr();
                switch (Ban)
                {
                    //生成备份数据
                    case "dc":
                        // Only rows with a non-empty CallalorDh are exported, which is why the
                        // import can rely on CallalorDh as its duplicate key.
                        Sql = "select * from " + AllVar.SjkQz() + "CallalorWzLb where Len(CallalorDh)>0";
                        using (DataTable DtSfile1 = AldaRaData.GetDataTable(Sql))
                        {
                            foreach (DataRow Rdt1 in DtSfile1.Rows)
                            {
                                Retype1.CallalorId = Rdt1["CallalorId"].ToString();
                                Retype1.CallalorMc = Rdt1["CallalorMc"].ToString();
                                Retype1.CallalorPl = Rdt1["CallalorPl"].ToString();
                                Retype1.CallalorHy = Rdt1["CallalorHy"].ToString();
                                Retype1.CallalorSj = Rdt1["CallalorSj"].ToString();
                                Retype1.CallalorDh = Rdt1["CallalorDh"].ToString();
                                Retype1.CallalorXcxYn = Rdt1["CallalorXcxYn"].ToString();
                                DpBcj.Append("|||" + Retype1.CallalorId + "###" + Retype1.CallalorMc + "###" + Retype1.CallalorPl + "###" + Retype1.CallalorHy + "###" + Retype1.CallalorSj + "###" + Retype1.CallalorDh + "###" + Retype1.CallalorXcxYn);
                                // Only the first CallalorWzLr row whose CallalorLb equals the
                                // exported id is written, matching the one-content-row-per-module
                                // rule of the editor.
                                Sql = "select * from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + Retype1.CallalorId;
                                using (DataTable DtSfile2 = AldaRaData.GetDataTable(Sql))
                                {
                                    if (DtSfile2.Rows.Count > 0)
                                    {
                                        DataRow Rdt2 = DtSfile2.Rows[0];
                                        Retype2.CallalorMc = Rdt2["CallalorMc"].ToString();
                                        Retype2.CallalorYn = Rdt2["CallalorYn"].ToString();
                                        Retype2.CallalorHtml = Rdt2["CallalorHtml"].ToString();
                                        Retype2.CallalorLr = Rdt2["CallalorLr"].ToString();
                                        // The content file holds four "$$$"-separated fields in
                                        // the order Mc, Yn, Html, Lr. The import reads indices 0
                                        // to 3 in that order.
                                        string LrSm = Retype2.CallalorMc + "$$$" + Retype2.CallalorYn + "$$$" + Retype2.CallalorHtml + "$$$" + Retype2.CallalorLr;
                                        // The file name carries the exported id, for example
                                        // HdhModule5.txt under SysBakFileDir/HdhModule. The import
                                        // finds content through this old id.
                                        UrlSm = AllVar.SysBakFileDir + "/HdhModule/HdhModule" + Retype1.CallalorId + ".txt";
                                        AldaRaFile.AldaRaCreateTxtFile(UrlSm, LrSm, "UTF-8");
                                        // In export, Fnum counts written content files, not
                                        // exported rows. A row with no content row is still listed
                                        // in the main file but is not counted.
                                        Fnum += 1;
                                    }
                                }
                            }
                            // The main file is written only when at least one row was appended.
                            // Remove(0, 3) drops the leading "|||" so the import's split yields no
                            // empty first record.
                            if (DpBcj.ToString().Trim().Length > 1)
                            {
                                UrlSm = AllVar.SysBakFileDir + "/HdhModule.txt";
                                AldaRaFile.AldaRaCreateTxtFile(UrlSm, DpBcj.ToString().Remove(0, 3), "UTF-8");
                            }
                        }
                        // When HdhYn is "y", the result goes to AldaRaFun.AldaRaOver. Otherwise
                        // the same text is appended to the page output.
                        if (AldaRaFun.AldaRaRequest("HdhYn") == "y")
                        {
                            AldaRaFun.AldaRaOver("变量导出成功！共生成“" + Fnum + "”个模块变量文件！文件保于“Admin/HdhBak/HdhModule”目录下");
                        }
                        else
                        {
                            HdhListStr += "变量导出成功！共生成“" + Fnum + "”个模块变量文件！文件保于“Admin/HdhBak/HdhModule”目录下";
                        }
                        break;
                    case "dr":
                        // In import, Fnum counts inserted CallalorWzLb rows and Bnum counts
                        // inserted content rows.
                        Fnum = 0;
                        // AdminIsDemo is called before any write, as in every other branch here
                        // that changes data.
                        HdhAdminMain.AdminIsDemo();
                        string[] BmTemp;
                        string BscTemp;
                        string[] BmTemps;
                        int Bnum = 0;
                        int Dneir;
                        // SetDataBase is called before the import queries run.
                        HdhGetSys.SetDataBase();
                        UrlSm = AllVar.SysBakFileDir + "/HdhModule.txt";
                        // The main file is read through HdhGetSub.DReadLine. Content of two
                        // characters or fewer after trimming is treated as nothing to import.
                        DtempTwo = HdhGetSub.DReadLine(UrlSm);
                        if (DtempTwo.Trim().Length > 2)
                        {
                            // StringSplitOptions.None keeps empty segments. Because export strips
                            // the leading separator, the first segment is already a full record.
                            BmTemp = DtempTwo.Split(new string[] { "|||" }, StringSplitOptions.None);
                            foreach (string BmTemps1 in BmTemp)
                            {
                                // Each record needs at least seven "###" fields. A shorter record
                                // makes the index access below throw and stops the import at that
                                // point.
                                BmTemps = BmTemps1.Split(new string[] { "###" }, StringSplitOptions.None);
                                Retype1.CallalorId = BmTemps[0].ToString();
                                Retype1.CallalorMc = BmTemps[1].ToString();
                                Retype1.CallalorPl = BmTemps[2].ToString();
                                Retype1.CallalorHy = BmTemps[3].ToString();
                                Retype1.CallalorSj = BmTemps[4].ToString();
                                Retype1.CallalorDh = BmTemps[5].ToString();
                                Retype1.CallalorXcxYn = BmTemps[6].ToString();
                                // A blank code is replaced by "hdhcmsimport" plus the exported id,
                                // for example "hdhcmsimport12". Export never writes blank codes,
                                // so this only matters for files edited by hand.
                                if (Retype1.CallalorDh.Trim().Length == 0)
                                    Retype1.CallalorDh = "hdhcmsimport" + Retype1.CallalorId;
                                // CallalorDh is the duplicate key. A row whose code already exists
                                // is skipped entirely, together with its content file, and is not
                                // counted.
                                Sql = "select count(*) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDh='" + Retype1.CallalorDh.Replace("'", "''") + "'";
                                Dneir = AldaRaData.CountCmd(Sql);
                                if (Dneir == 0)
                                {
                                    // The insert omits CallalorId and CallalorSj, so the database
                                    // supplies the id. Pl and XcxYn pass through ValueLiteral, so
                                    // a non-numeric, non-boolean value is stored as null; text
                                    // columns have their quotes doubled.
                                    Sql = "insert into " + AllVar.SjkQz() + "CallalorWzLb(CallalorMc,CallalorPl,CallalorHy,CallalorDh,CallalorXcxYn) values('" + Retype1.CallalorMc.Replace("'", "''") + "'," + ValueLiteral(Retype1.CallalorPl) + ",'" + Retype1.CallalorHy.Replace("'", "''") + "','" + Retype1.CallalorDh.Replace("'", "''") + "'," + ValueLiteral(Retype1.CallalorXcxYn) + ")";
                                    AldaRaData.ExecuteCmd(Sql);
                                    // The content file is located by the old exported id, which is
                                    // why it is read before Retype1.CallalorId is replaced on the
                                    // next lines.
                                    UrlSm = AllVar.SysBakFileDir + "/HdhModule/HdhModule" + Retype1.CallalorId + ".txt";
                                    DtempTwo = HdhGetSub.DReadLine(UrlSm);
                                    Sql = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDh='" + Retype1.CallalorDh.Replace("'", "''") + "'";
                                    // The new id is fetched by CallalorDh. The count check above
                                    // ensures only the just-inserted row carries that code.
                                    Retype1.CallalorId = AldaRaData.GetFieldValue(Sql, "CallalorId");
                                    // Content of three characters or fewer after trimming is
                                    // treated as absent, but the module row itself still counts
                                    // toward Fnum.
                                    if (DtempTwo.Trim().Length > 3)
                                    {
                                        // The content is split four times on "$$$". At least four
                                        // parts are needed, or the index access throws.
                                        BscTemp = DtempTwo.Split(new string[] { "$$$" }, StringSplitOptions.None)[0];
                                        Retype2.CallalorMc = BscTemp;
                                        Retype2.CallalorYn = DtempTwo.Split(new string[] { "$$$" }, StringSplitOptions.None)[1];
                                        Retype2.CallalorHtml = DtempTwo.Split(new string[] { "$$$" }, StringSplitOptions.None)[2];
                                        Retype2.CallalorLr = DtempTwo.Split(new string[] { "$$$" }, StringSplitOptions.None)[3];
                                        // A content row with the same module id and name is not
                                        // inserted again, so re-running the import adds nothing
                                        // twice.
                                        Sql = "select count(*) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=" + ValueLiteral(Retype1.CallalorId) + " and CallalorMc='" + Retype2.CallalorMc.Replace("'", "''") + "'";
                                        Dneir = AldaRaData.CountCmd(Sql);
                                        if (Dneir == 0)
                                        {
                                            // CallalorHtml goes through ValueLiteral, so values
                                            // such as "0" and "1" stay numeric and anything else
                                            // becomes null.
                                            Sql = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorMc,CallalorYn,CallalorHtml,CallalorLr) values(" + ValueLiteral(Retype1.CallalorId) + ",'" + Retype2.CallalorMc.Replace("'", "''") + "','" + Retype2.CallalorYn.Replace("'", "''") + "'," + ValueLiteral(Retype2.CallalorHtml) + ",'" + Retype2.CallalorLr.Replace("'", "''") + "')";
                                            AldaRaData.ExecuteCmd(Sql);
                                            Bnum += 1;
                                        }
                                    }
                                    // Counted per inserted module row, whether or not a content
                                    // row followed.
                                    Fnum += 1;
                                }
                            }
                        }
                        if (AldaRaFun.AldaRaRequest("HdhYn") == "y")
                        {
                            AldaRaFun.AldaRaOver("变量导入完成！共导入“" + Fnum + "”个变量，“" + Bnum + "个模块变量文件！");
                        }
                        else
                        {
                            HdhListStr += "变量导入完成！共导入“" + Fnum + "”个变量，“" + Bnum + "个模块变量文件！";
                        }
                        break;
                }
                #endregion
                // These calls close the layout opened by AdminRightTop and AdminRightL at the
                // start of this branch.
                HdhListStr += HdhStruct.AdminRightR();
                HdhListStr += HdhStruct.AdminRightFot();
                #endregion
                break;
            default:
                // The normal screen: the side menu for the current CallalorAllCs, then a header
                // titled with the first '$'-separated segment of AllVar.HdhWbbl.
                HdhListStr += HdhAdminMain.AdminGetFzMenu(CallalorAllCs, 0);
                HdhListStr += HdhStruct.AdminRightTop(AllVar.HdhWbbl.Split('$')[0]);
                // WzlmMoku is captured here because it later heads the name column of the row
                // list.
                string WzlmMoku = thisHdh.Mkmc;
                HdhListStr += HdhStruct.AdminRightL();
                HdhListStr += HdhStruct.AldaRaAdminKjL("", "");
                // This link opens the export/import branch of this page in a 900 by 500 iframe
                // through OpenIframeNo.
                HdhListStr += @"
                        <a class=""allantwo"" style=""width:auto;"" onclick=""OpenIframeNo('导入导出管理','900','500','?CallalorKenbest=drdcsj','hdhopenwin')"">
                        导入导出管理
                        </a>
                        ";
                // Either flag allows the link to the "lb" row list, which is labelled with the
                // second segment of AllVar.HdhWbbl.
                if (DoYn == true || Fouc == true)
                {
                    HdhListStr += HdhStruct.FunAnBackHrefCss(AllVar.HdhWbbl.Split('$')[1], AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "allantwo", "auto", "");
                }
                // Menu buttons are drawn for rows with CallalorHy 'n' and a non-empty CallalorDh,
                // one button per module.
                Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='n' and CallalorDh is not null and CallalorDh <> ''";
                // The parent filter is added only when a positive parent is selected, so
                // CallalorAllCs 0 lists modules from every parent.
                if (AldaRaFun.AldaRaGetNum(CallalorAllCs) > 0)
                {
                    Sql = Sql + " And CallalorDlb=" + CallalorAllCs + AllVar.DVarSpace;
                }
                Sql = Sql + " Order By CallalorPl Asc";
                using (DataTable DtOnes = DtOne = AldaRaData.GetDataTable(Sql))
                {
                    foreach (DataRow R in DtOne.Rows)
                    {
                        DtempOne = R[0].ToString();
                        DtempTwo = R[1].ToString();
                        // The selected module's button is drawn red. Example: with CallalorZlb=7
                        // in the request, the row whose id text is "7" gets allantwo_red and all
                        // other rows get allantwo.
                        int q = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb"));
                        if (q.ToString() == DtempOne)
                        {
                            HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=" + DtempOne, "allantwo_red", "", "");
                        }
                        else
                        {
                            HdhListStr += HdhStruct.FunAnBackHrefCss(DtempTwo, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add&CallalorZlb=" + DtempOne, "allantwo", "", "");
                        }
                    }
                    DtOne.Dispose();
                }
                HdhListStr += HdhStruct.AldaRaAdminKjC("");
                // The session href becomes, for example, "?CallalorAllCs=3&CallalorKenbest=lb".
                // Every redirect and row link built below depends on this extension.
                HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&CallalorKenbest=" + CallalorKenbest;
                // When the sub-value matches no case, only the menu is drawn.
                switch (CallalorKenbest)
                {
                    default:
                        break;
                    //添加
                    case "add":
                        HdhAdminMain.AdminIsDemo();
                        // "addok" saves the posted content. Any other CallalorType loads the
                        // editor for the module chosen by CallalorZlb.
                        Ban = AldaRaFun.AldaRaRequest("CallalorType");
                        switch (Ban)
                        {
                            //添加内容
                            case "addok":
                                // CallalorZlb is the CallalorWzLb id whose content is edited. Its
                                // content row is found by CallalorLb equal to this id.
                                CallalorZlb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                                DtempOne = AldaRaFun.AldaRaRequest("CallalorId");
                                // Title and keyword values are limited to 50 characters through
                                // AldaRaRequestSubStr, and CallalorZy to 150.
                                DtempTwo = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50);
                                DtempThree = AldaRaFun.AldaRaRequestSubStr("CallalorGjc", 50);
                                DtempFour = AldaRaFun.AldaRaRequestSubStr("CallalorZy", 150);
                                DtempFive = AldaRaFun.AldaRaRequest("CallalorSj");
                                // Single quotes in the content are turned into double quotes. This
                                // is why DtempSix is concatenated below without quote doubling. A
                                // "net/../../" prefix is also rewritten to "../".
                                DtempSix = AldaRaFun.AldaRaRequest("CallalorLr").Replace("'", "\"");
                                DtempSix = DtempSix.Replace("net/../../", "../");
                                // DtempTen is later stored as CallalorBm. With no parent it is the
                                // posted title, otherwise the parent's CallalorMs from
                                // CallalorWzlm.
                                if (CallalorAllCs == "0")
                                {
                                    DtempTen = DtempTwo;
                                }
                                else
                                {
                                    Sql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorAllCs;
                                    DtempTen = AldaRaData.GetFieldValue(Sql, "CallalorMs");
                                }

                                // Upsert keyed by CallalorLb. An existing content row is updated
                                // in place; otherwise a row is inserted with CallalorDlb set to
                                // CallalorAllCs and CallalorYn set to 'y'.
                                Sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorZlb;
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    Sql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorMc='" + DtempTwo.Replace("'", "''") + "',CallalorGjc='" + DtempThree.Replace("'", "''") + "',CallalorZy='" + DtempFour.Replace("'", "''") + "',CallalorLr='" + DtempSix + "',CallalorSj='" + DtempFive.Replace("'", "''") + "' where CallalorLb=" + CallalorZlb;
                                }
                                else
                                {
                                    Sql = "insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn)  values(" + CallalorZlb + "," + CallalorAllCs + ",'" + DtempTwo.Replace("'", "''") + "','" + DtempThree.Replace("'", "''") + "','" + DtempFour.Replace("'", "''") + "','" + DtempSix + "','" + DtempFive.Replace("'", "''") + "','y')";
                                }

                                AldaRaData.ExecuteCmd(Sql);
                                // When CallalorSctp holds rows for the AdminName session value,
                                // the rows for AllVar.WxUser are copied into CallalorScLr and then
                                // deleted.
                                Sql = "select count(CallalorWj) from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AldaRaFun.FunGetSesVal(AllVar.AdminName) + "'";
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    Sql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                                    using (DataTable DtOnes = DtOne = AldaRaData.GetDataTable(Sql))
                                    {
                                        foreach (DataRow R in DtOne.Rows)
                                        {
                                            DtempSeven = R["CallalorWj"].ToString();
                                            // The stored name is the trimmed title cut to 28
                                            // characters: a 40-character title keeps its first 28.
                                            // CallalorBh is the numeric posted content id, which
                                            // is 0 when the content row was new.
                                            Sql = "insert into " + AllVar.SjkQz() + "CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values (" + CallalorZlb + ",'" + DtempTen.Replace("'", "''") + "','" + (DtempTwo.Trim().Length > 28 ? DtempTwo.Trim().Substring(0, 28) : DtempTwo.Trim()).Replace("'", "''") + "','" + DtempSeven + "'," + AldaRaFun.AldaRaGetNum(DtempOne) + ")";
                                            AldaRaData.ExecuteCmd(Sql);
                                        }
                                        DtOne.Dispose();
                                    }
                                    // The copied rows are deleted afterwards, so a later save does
                                    // not link the same entries again.
                                    Sql = "delete from " + AllVar.SjkQz() + "CallalorSctp where CallalorYh='" + AllVar.WxUser + "'";
                                    AldaRaData.ExecuteCmd(Sql);
                                }
                                // The success message returns to the same module because
                                // CallalorZlb is appended to the session href.
                                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorZlb=" + CallalorZlb);
                                break;
                            default:
                                // Editor load. A non-zero CallalorZlb must exist in CallalorWzLb,
                                // or FunHistoryBack is called with Error_Jlbcz.
                                CallalorZlb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZlb")).ToString();
                                if (CallalorZlb != "0")
                                {
                                    Sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorZlb;
                                    if (AldaRaData.CountCmd(Sql) == 0)
                                    {
                                        AldaRaFun.FunHistoryBack(thisCw.Error_Jlbcz);
                                    }
                                }
                                // The module's CallalorHtml chooses the editor: "0" gives a plain
                                // textarea and any other value gives the rich editor.
                                Sql = "select CallalorHtml from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorZlb;
                                t = AldaRaData.GetFieldValue(Sql, "CallalorHtml");
                                Sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorZlb;
                                // With no content row yet, the form starts empty. DtempOne "0" is
                                // posted as CallalorId, and the title comes from CallalorWzlm when
                                // CallalorZlb is "0", otherwise from the module row.
                                if (AldaRaData.CountCmd(Sql) == 0)
                                {
                                    DtempOne = "0";
                                    if (CallalorZlb == "0")
                                    {
                                        Sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorAllCs;
                                        DtempTwo = AldaRaData.GetFieldValue(Sql, "CallalorMc");
                                    }
                                    else
                                    {
                                        Sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorZlb;
                                        DtempTwo = AldaRaData.GetFieldValue(Sql, "CallalorMc");
                                    }
                                    DtempThree = "";
                                    DtempFour = "";
                                    DtempFive = "";
                                    DtempSix = DateTime.Now.ToString();
                                }
                                else
                                {
                                    // Columns arrive in the order Id, Mc, Gjc, Zy, Lr, Sj, so
                                    // DtempFive is the stored content here and DtempSix is its
                                    // CallalorSj.
                                    Sql = "select CallalorId,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorZlb;
                                    using (DataTable DtOnes = DtOne = AldaRaData.GetDataTable(Sql))
                                    {
                                        DtempOne = DtOne.Rows[0][0].ToString();
                                        DtempTwo = DtOne.Rows[0][1].ToString();
                                        DtempThree = DtOne.Rows[0][2].ToString();
                                        DtempFour = DtOne.Rows[0][3].ToString();
                                        DtempFive = DtOne.Rows[0][4].ToString();
                                        DtempSix = DtOne.Rows[0][5].ToString();
                                        DtOne.Dispose();
                                    }
                                }
                                #region
                                HdhListStr += "<table class=\"lb\" cellspacing=\"0\">\n";
                                // In the rich-editor mode, the onsubmit handler addlr copies the
                                // editor's content into the hidden CallalorLr field before
                                // posting.
                                HdhListStr += "<form action=\"?action=ok\" method=\"post\" onsubmit='addlr()'>\n";
                                Sql = "select CallalorDh from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorId=" + CallalorZlb;
                                // The label shows the module's code as a "[module:code]" tag,
                                // using the CallalorDh lookup prepared on the line above.
                                HdhListStr += "<tr><td width=\"10\"></td><td width=\"100\" ><b>当前管理模块：</b></td><td align=\"left\">" + DtempTwo + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<b>调用标签：</b>[module:" + AldaRaData.GetFieldValue(Sql, "CallalorDh") + "]</td><td width=\"10\"></td></tr>\n";
                                HdhListStr += HdhStruct.BtnSubHide("CallalorMc", DtempTwo);
                                HdhListStr += HdhStruct.BtnSubHide("CallalorGjc", DtempThree);
                                HdhListStr += HdhStruct.BtnSubHide("CallalorZy", DtempFour);
                                // The hidden CallalorSj always carries the time the editor was
                                // rendered, so a save stamps that time rather than the stored
                                // value.
                                HdhListStr += HdhStruct.BtnSubHide("CallalorSj", DateTime.Now.ToString());
                                HdhListStr += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                                if (t == "0")
                                {
                                    // Plain mode: single quotes are turned into double quotes,
                                    // then the text is HTML-encoded for the textarea.
                                    HdhListStr += "<textarea name=\"CallalorLr\"  style=\"width:100%;height:500px;\">" + Server.HtmlEncode(DtempFive.Replace("'", "\"")) + "</textarea>";
                                }
                                else
                                {
                                    // Rich mode: the editor scripts are loaded from paths relative
                                    // to this page, and the stored content is placed inside a
                                    // text/plain script block that UE.getEditor uses as the
                                    // editor's body.
                                    HdhListStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.config.js\"></script>\n";
                                    HdhListStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"ueditor.all.min.js\"> </script>\n";
                                    HdhListStr += "<script type=\"text/javascript\" charset=\"utf-8\" src=\"lang/zh-cn/zh-cn.js\"></script>\n";
                                    HdhListStr += @"<script id=""editor"" type=""text/plain"" style=""width:100%;height:500px;"">" + DtempFive + "</script>\n";
                                    HdhListStr += "<input name=\"CallalorLr\" type=\"hidden\" id=\"CallalorLr\" />\n";
                                    HdhListStr += "<script type=\"text/javascript\">\n";
                                    HdhListStr += @" var ue = UE.getEditor('editor');";
                                    HdhListStr += @" function addlr() {";
                                    // addlr fills the hidden CallalorLr field from the editor so
                                    // the form posts the edited content.
                                    HdhListStr += @" document.getElementById(""CallalorLr"").value = UE.getEditor('editor').getContent();";
                                    HdhListStr += @"  return 1;";
                                    HdhListStr += @" }";
                                    HdhListStr += "</script>\n";
                                }
                                HdhListStr += "</td><td width=\"10\"></td></tr>\n";
                                HdhListStr += "<tr><td width=\"10\"></td><td colspan=\"2\">\n";
                                // The hidden fields route the submit back into this branch: the
                                // sub-value "add", CallalorType "addok", the content id and the
                                // module id.
                                HdhListStr += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "antjk", "");
                                HdhListStr += HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs);
                                HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                                HdhListStr += HdhStruct.BtnSubHide("CallalorType", "addok");
                                HdhListStr += HdhStruct.BtnSubHide("CallalorId", DtempOne);
                                HdhListStr += HdhStruct.BtnSubHide("CallalorZlb", CallalorZlb);
                                HdhListStr += "</td><td width=\"10\"></td></tr>\n";
                                HdhListStr = HdhListStr + "</form>\n";
                                HdhListStr = HdhListStr + "</table>\n";
                                #endregion
                                break;
                        }
                        break;
                    //栏目内容
                    case "lb":
                        // "lb" actions. "add" covers both insert and update, "del" deletes, "upp"
                        // and "dnn" reorder, and anything else draws the editable list.
                        Ban = AldaRaFun.AldaRaRequest("CallalorType");
                        #region
                        switch (Ban)
                        {
                            //添加内容
                            case "add":
                                HdhAdminMain.AdminIsDemo();
                                DtempOne = AldaRaFun.AldaRaRequest("CallalorId");
                                websafe.OutFeiFa(DtempOne);
                                // CallalorId 0 means insert. Any positive id means update of that
                                // row.
                                CallalorId = AldaRaFun.AldaRaGetNum(DtempOne);
                                DtempOne = AldaRaFun.AldaRaRequest("CallalorMc").Replace("'", "''");
                                DtempTwo = AldaRaFun.AldaRaRequest("CallalorDh").Replace("'", "''");
                                CallalorPcmb = AldaRaFun.AldaRaRequest("CallalorPcmb").Replace("'", "''");
                                CallalorSjmb = AldaRaFun.AldaRaRequest("CallalorSjMb").Replace("'", "''");
                                // Any CallalorHtml value other than "1" is stored as "0".
                                t = AldaRaFun.AldaRaRequest("CallalorHtml");
                                CallalorDlb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDlb")).ToString();
                                if (t != "1")
                                {
                                    t = "0";
                                }
                                if (CallalorId > 0)
                                {
                                    // Empty code or name is rejected through SubEmptyBack, with
                                    // messages taken from '$'-segments 2 and 3 of AllVar.HdhWbbl
                                    // for update, or 2 and 4 for insert.
                                    HdhGetSub.SubEmptyBack(DtempTwo, AllVar.HdhWbbl.Split('$')[2]);
                                    HdhGetSub.SubEmptyBack(DtempOne, AllVar.HdhWbbl.Split('$')[3]);
                                    // The row must exist, or FunHistoryBack is called with
                                    // Error_Czcw.
                                    Sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorId;
                                    if (AldaRaData.CountCmd(Sql) == 0)
                                    {
                                        AldaRaFun.FunHistoryBack(thisCw.Error_Czcw);
                                    }
                                    // The module's content rows are moved to the new parent
                                    // immediately. The row update built on the next line only runs
                                    // at the shared ExecuteCmd after the if/else.
                                    Sql = "update " + AllVar.SjkQz() + "CallalorWzLr Set CallalorDlb=" + CallalorDlb + "  where CallalorLb>0 and  CallalorLb=" + CallalorId;
                                    AldaRaData.ExecuteCmd(Sql);
                                    Sql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorMc='" + DtempOne + "',CallalorDh='" + DtempTwo + "',CallalorPcmb='" + CallalorPcmb + "',CallalorSjmb='" + CallalorSjmb + "',CallalorHtml='" + t + "',CallalorDlb=" + CallalorDlb + "  where CallalorId=" + CallalorId;

                                }
                                else
                                {
                                    HdhGetSub.SubEmptyBack(DtempTwo, AllVar.HdhWbbl.Split('$')[2]);
                                    HdhGetSub.SubEmptyBack(DtempOne, AllVar.HdhWbbl.Split('$')[4]);
                                    // An insert is refused when the same name already exists under
                                    // the current CallalorAllCs, which is checked rather than the
                                    // posted parent.
                                    Sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorMc='" + DtempOne + "' And CallalorDlb= " + CallalorAllCs;
                                    if (AldaRaData.CountCmd(Sql) > 0)
                                    {
                                        AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                    }
                                    // A new row is placed after all others. Example: if the
                                    // largest non-negative CallalorPl is 4, the new row gets 5.
                                    // With no such rows it gets 0. Convert.ToInt16 throws
                                    // OverflowException if the result passes 32767.
                                    Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorPl>=0";
                                    if (AldaRaData.CountCmd(Sql) > 0)
                                    {
                                        Sql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorPl>=0 order by CallalorPl Desc";
                                        DtempSix = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(Sql, "CallalorPl")) + 1);
                                    }
                                    else
                                    {
                                        DtempSix = "0";
                                    }
                                    Sql = "insert into " + AllVar.SjkQz() + "CallalorWzLb (CallalorMc,CallalorPl,CallalorDlb,CallalorDh,CallalorPcmb,CallalorSjmb,CallalorHtml) values('" + DtempOne + "'," + DtempSix + "," + CallalorDlb + ",'" + DtempTwo + "','" + CallalorPcmb + "','" + CallalorSjmb + "','" + t + "')";
                                }
                                // Runs whichever update or insert statement was built above.
                                AldaRaData.ExecuteCmd(Sql);
                                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                                break;
                            //删除内容
                            case "del":
                                HdhAdminMain.AdminIsDemo();
                                DtempOne = AldaRaFun.AldaRaRequest("CallalorId");
                                websafe.OutFeiFa(DtempOne);
                                CallalorId = AldaRaFun.AldaRaGetNum(DtempOne);
                                Sql = "select CallalorId,CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId in (select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + CallalorId + ")";
                                // The file name is built from the parent's CallalorLb, the
                                // parent's id and the posted id, joined by AllVar.BeltedorZfjFxg
                                // and ended with AllVar.BeltedorZwjm. The lookup needs the
                                // subquery on the row, so it must run before the delete. Example:
                                // parent Lb 0, parent id 3, row 8 gives "Dyj0", "Dej3" and "Dsj8"
                                // joined by that separator.
                                DtempTwo = "Dyj" + AldaRaData.GetFieldValue(Sql, "CallalorLb") + AllVar.BeltedorZfjFxg + "Dej" + AldaRaData.GetFieldValue(Sql, "CallalorId") + AllVar.BeltedorZfjFxg + "Dsj" + DtempOne + AllVar.BeltedorZfjFxg + AllVar.BeltedorZwjm;
                                // The module row is deleted first, then its content rows. The file
                                // named above, plus AllVar.BeltedorKzm, is removed afterwards.
                                Sql = "delete from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorId;
                                AldaRaData.ExecuteCmd(Sql);
                                Sql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + CallalorId;
                                AldaRaData.ExecuteCmd(Sql);
                                HdhGetSub.DoDeleteFile(DtempTwo + AllVar.BeltedorKzm);
                                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                                break;
                            //上移
                            case "upp":
                                // Move up: the row swaps CallalorPl with the nearest smaller value
                                // under the same parent. Example: with Pl 5 and neighbours at 2
                                // and 4, the rows at 5 and 4 exchange positions.
                                HdhAdminMain.AdminIsDemo();
                                DtempOne = AldaRaFun.AldaRaRequest("CallalorId");
                                websafe.OutFeiFa(DtempOne);
                                CallalorId = AldaRaFun.AldaRaGetNum(DtempOne);
                                Sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorId;
                                if (AldaRaData.CountCmd(Sql) == 0)
                                {
                                    AldaRaFun.FunHistoryBack(thisCw.Error_Czcw);
                                }
                                Sql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorId;
                                DtempOne = AldaRaData.GetFieldValue(Sql, "CallalorPl");
                                Sql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorPl<" + DtempOne + " And CallalorDlb=" + CallalorAllCs;
                                // When no smaller CallalorPl exists, nothing changes, but the
                                // success message is still shown.
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    Sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorPl<" + DtempOne + " And CallalorDlb=" + CallalorAllCs + "  order by CallalorPl desc";
                                    DtempTwo = AldaRaData.GetFieldValue(Sql, "CallalorId");
                                    DtempThree = AldaRaData.GetFieldValue(Sql, "CallalorPl");
                                    // The swap takes two updates: this row receives the
                                    // neighbour's value, then the neighbour receives this row's
                                    // old value held in DtempOne.
                                    Sql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + DtempThree + " Where CallalorId=" + CallalorId;
                                    AldaRaData.ExecuteCmd(Sql);
                                    Sql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + DtempOne + " Where CallalorId=" + DtempTwo;
                                    AldaRaData.ExecuteCmd(Sql);
                                }
                                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                                break;
                            //下移
                            case "dnn":
                                // Move down mirrors move up with the nearest larger CallalorPl.
                                // Example: with Pl 5 and others at 7 and 9, the rows at 5 and 7
                                // swap.
                                HdhAdminMain.AdminIsDemo();
                                DtempOne = AldaRaFun.AldaRaRequest("CallalorId");
                                websafe.OutFeiFa(DtempOne);
                                CallalorId = AldaRaFun.AldaRaGetNum(DtempOne);
                                Sql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorId;
                                if (AldaRaData.CountCmd(Sql) == 0)
                                {
                                    AldaRaFun.FunHistoryBack(thisCw.Error_Czcw);
                                }
                                Sql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorId;
                                DtempOne = AldaRaData.GetFieldValue(Sql, "CallalorPl");
                                Sql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorPl>" + DtempOne + " And CallalorDlb=" + CallalorAllCs;
                                if (AldaRaData.CountCmd(Sql) > 0)
                                {
                                    Sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorPl>" + DtempOne + " And CallalorDlb=" + CallalorAllCs + "  order by CallalorPl Asc";
                                    DtempTwo = AldaRaData.GetFieldValue(Sql, "CallalorId");
                                    DtempThree = AldaRaData.GetFieldValue(Sql, "CallalorPl");
                                    Sql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + DtempThree + " Where CallalorId=" + CallalorId;
                                    AldaRaData.ExecuteCmd(Sql);
                                    Sql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + DtempOne + " Where CallalorId=" + DtempTwo;
                                    AldaRaData.ExecuteCmd(Sql);
                                }
                                AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                                break;
                            default:
                                #region
                                // Editable list. The header row takes its labels from thisHdh,
                                // with WzlmMoku as the name column.
                                HdhListStr += "<table class=\"lb\" cellspacing=\"0\">\n";
                                HdhListStr += "<tr>\n";
                                HdhListStr = HdhListStr + "<td width=\"10\"></td><td width=\"100\"><b>" + thisHdh.Dydh + "</b></td>\n";
                                HdhListStr = HdhListStr + "<td width=\"10\"></td><td width=\"100\"><b>" + WzlmMoku + "</b></td>\n";
                                HdhListStr = HdhListStr + "<td width=\"10\"></td><td width=\"100\"><b>" + thisHdh.Sffyb + "</b></td>\n";
                                HdhListStr = HdhListStr + "<td width=\"10\"></td><td width=\"100\"><b>" + thisHdh.Sslm + "</b></td>\n";
                                HdhListStr = HdhListStr + "<td width=\"10\"></td><td ><b>" + thisHdh.Czgl + "</b></td>\n";
                                HdhListStr += "</tr>\n";
                                // The blank form posts CallalorId 0, so the "add" action inserts a
                                // new row.
                                HdhListStr += "<form action=\"?action=ok\" method=\"post\">\n";
                                HdhListStr += "<tr>\n";
                                HdhListStr = HdhListStr + "<td></td><td>" + HdhStruct.BtnSubList("CallalorDh", "", "text", "", "") + "</td>\n";
                                HdhListStr = HdhListStr + "<td></td><td>" + HdhStruct.BtnSubList("CallalorMc", "", "text", "", "") + "</td>\n";
                                HdhListStr += "<td></td><td>";
                                HdhListStr += "<select size=\"1\" name=\"CallalorHtml\">";
                                // On this path t is still its initial "1", so the blank row
                                // preselects option value 1.
                                if (t == "1")
                                {
                                    HdhListStr = HdhListStr + "<option value=\"1\" selected>" + thisHdh.Fwb + "</option>";
                                    HdhListStr = HdhListStr + "<option value=\"0\">" + thisHdh.Xwb + "</option>";
                                }
                                else
                                {
                                    HdhListStr = HdhListStr + "<option value=\"1\">" + thisHdh.Fwb + "</option>";
                                    HdhListStr = HdhListStr + "<option value=\"0\" selected>" + thisHdh.Xwb + "</option>";
                                }
                                HdhListStr += "</select>";
                                HdhListStr += "</td>\n";
                                HdhListStr += "<td></td><td>";
                                HdhListStr += "<select size=\"1\" name=\"CallalorDlb\">";
                                HdhListStr = HdhListStr + "<option value=\"0\">" + BeltedorSetAn.An_Sy + "</option>";
                                // The parent choices are option 0 followed by the CallalorWzlm
                                // rows with CallalorLb 0. The current CallalorAllCs is
                                // preselected.
                                Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0 order by CallalorPl asc";
                                using (DataTable DtOnes = AldaRaData.GetDataTable(Sql))
                                {
                                    foreach (DataRow Rt in DtOnes.Rows)
                                    {
                                        if (Rt[0].ToString().Trim() == CallalorAllCs)
                                        {
                                            HdhListStr += "<option value=\"" + Rt[0].ToString() + "\" selected>" + Rt[1].ToString() + "</option>";
                                        }
                                        else
                                        {
                                            HdhListStr += "<option value=\"" + Rt[0].ToString() + "\">" + Rt[1].ToString() + "</option>";
                                        }
                                    }
                                }
                                HdhListStr += "</select>";
                                HdhListStr += "</td>\n";
                                HdhListStr += "<td></td><td>";
                                HdhListStr += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", "");
                                HdhListStr += HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs);
                                HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                                HdhListStr += HdhStruct.BtnSubHide("CallalorType", "add");
                                HdhListStr += HdhStruct.BtnSubHide("CallalorId", "0");
                                HdhListStr += "</td></tr>\n";
                                HdhListStr += "</form>\n";
                                // Rows under the current parent with CallalorHy 'n' are listed in
                                // CallalorPl order, which the move links rearrange.
                                Sql = "select CallalorId,CallalorMc,CallalorDh,CallalorPcmb,CallalorSjmb,CallalorHtml,CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb where CallalorHy='n' And CallalorDlb=" + CallalorAllCs + "  Order by CallalorPl Asc";
                                using (DataTable DtOnes = DtOne = AldaRaData.GetDataTable(Sql))
                                {
                                    foreach (DataRow R in DtOne.Rows)
                                    {
                                        DtempOne = R[0].ToString();
                                        DtempTwo = R[1].ToString();
                                        DtempThree = R[2].ToString();
                                        CallalorPcmb = R[3].ToString();
                                        CallalorSjmb = R[4].ToString();
                                        // t and CallalorDlb are overwritten for each row so that
                                        // row's own values are preselected in its selects.
                                        t = R[5].ToString();
                                        CallalorDlb = R[6].ToString();
                                        // Each row has its own form, so a submit posts only that
                                        // row's fields. Its real id sends the "add" action down
                                        // the update path.
                                        HdhListStr = HdhListStr + "<form action=\"?action=ok\" method=\"post\">\n";
                                        HdhListStr = HdhListStr + "<tr>\n";
                                        HdhListStr = HdhListStr + "<td></td><td>" + HdhStruct.BtnSubList("CallalorDh", DtempThree, "text", "", "") + "</td>\n";
                                        HdhListStr = HdhListStr + "<td></td><td>" + HdhStruct.BtnSubList("CallalorMc", DtempTwo, "text", "", "") + "</td>\n";
                                        HdhListStr += "<td></td><td>";
                                        HdhListStr += "<select size=\"1\" name=\"CallalorHtml\">";
                                        if (t == "1")
                                        {
                                            HdhListStr = HdhListStr + "<option value=\"1\" selected>" + thisHdh.Fwb + "</option>";
                                            HdhListStr = HdhListStr + "<option value=\"0\">" + thisHdh.Xwb + "</option>";
                                        }
                                        else
                                        {
                                            HdhListStr = HdhListStr + "<option value=\"1\">" + thisHdh.Fwb + "</option>";
                                            HdhListStr = HdhListStr + "<option value=\"0\" selected>" + thisHdh.Xwb + "</option>";
                                        }
                                        HdhListStr += "</select>";
                                        HdhListStr += "</td>\n";
                                        HdhListStr = HdhListStr + "<td></td><td>";
                                        HdhListStr += "<select size=\"1\" name=\"CallalorDlb\">";
                                        HdhListStr = HdhListStr + "<option value=\"0\">" + BeltedorSetAn.An_Sy + "</option>";
                                        // The parent options are queried again for each row, so
                                        // the query runs once per listed row.
                                        Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorLb=0 order by CallalorPl asc";
                                        using (DataTable DtOnesn = AldaRaData.GetDataTable(Sql))
                                        {
                                            foreach (DataRow Rt in DtOnesn.Rows)
                                            {
                                                if (Rt[0].ToString().Trim() == CallalorDlb)
                                                {
                                                    HdhListStr += "<option value=\"" + Rt[0].ToString() + "\" selected>" + Rt[1].ToString() + "</option>";
                                                }
                                                else
                                                {
                                                    HdhListStr += "<option value=\"" + Rt[0].ToString() + "\">" + Rt[1].ToString() + "</option>";
                                                }
                                            }
                                        }
                                        HdhListStr += "</select>";
                                        HdhListStr += "</td>\n";
                                        HdhListStr += "<td></td><td>";
                                        HdhListStr += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", "");
                                        HdhListStr += HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs);
                                        HdhListStr += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorKenbest);
                                        HdhListStr += HdhStruct.BtnSubHide("CallalorType", "add");
                                        HdhListStr += HdhStruct.BtnSubHide("CallalorId", DtempOne);
                                        // The delete and move links carry the row id with
                                        // CallalorType del, upp or dnn, each behind its own
                                        // confirmation message.
                                        HdhListStr += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=del&CallalorId=" + DtempOne, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                                        HdhListStr += HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=upp&CallalorId=" + DtempOne, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                                        HdhListStr += HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=dnn&CallalorId=" + DtempOne, "anblue", BeltedorSetTs.Tsxx_Xhyyw);
                                        HdhListStr += "</td></tr>\n";
                                        HdhListStr += "</form>\n";
                                    }
                                    DtOne.Dispose();
                                }
                                HdhListStr += "</table>\n";
                                #endregion
                                break;
                        }
                        break;
                        #endregion
                }
                // These calls close the layout opened by AdminRightTop, AdminRightL and
                // AldaRaAdminKjL at the start of the default branch.
                HdhListStr += HdhStruct.AldaRaAdminKjR();
                HdhListStr += HdhStruct.AdminRightR();
                HdhListStr += HdhStruct.AdminRightFot();
                break;
        }
        // Matches the HdhGetSub.SubRunValue call made at the start of Page_Load.
        HdhGetSub.EndRunValue();
    }

    /// <summary>
    /// Returns the trimmed value unquoted when it parses as an invariant decimal with an optional
    /// sign and decimal point, or as a boolean; anything else becomes the literal null. Null input
    /// is treated as empty. Examples: " 3.5 " gives "3.5", "-2" gives "-2", "True" gives "True",
    /// and "1,000", "1e3", "abc" and "" all give "null". Callers insert the result without quotes.
    /// </summary>
    private static string ValueLiteral(string value)
    {
        decimal n;
        bool b;
        value = (value ?? "").Trim();
        if (decimal.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out n) || bool.TryParse(value, out b))
        {
            return value;
        }
        return "null";
    }
}
