/*
 * Builds the admin page for one product section, chosen by the CallalorAllCs request value, into
 * the public string BeltedorListStr. Page_Load runs the shared admin setup, stores a base link in
 * session and renders a toolbar with management, add, all-data, search and per-category links. It
 * then switches on the requested section. Most sections append HTML returned by beltedorProduct or
 * beltedorMain. The szgg section manages a product's specification combinations itself, across
 * CallalorGgsx (properties and their options), CallalorGgzh (one row per combination) and
 * CallalorWzlr (the product), as a round trip: the default view picks options and posts szzh,
 * which rebuilds the rows and redirects to szjg, whose table posts szok to save each row and the
 * stock total.
 */
using TalraRa;
using FennoNor;
using AldaRaSub;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// All of the page's work happens in Page_Load. The HTML it builds is left in BeltedorListStr.
/// </summary>
public class Adminproduct : System.Web.UI.Page
{
    /// <summary>
    /// Holds the whole generated body. It is cleared again in Page_Load, replaced once by the
    /// header at the AdminRightTop call, and after that only ever appended to.
    /// </summary>
    public string BeltedorListStr = "";
    /// <summary>
    /// Runs in a fixed order: setup calls, toolbar HTML, then one section branch. It ends with
    /// EndRunValue, which pairs with the SubRunValue call at the start.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // These are shared scratch integers. In szok, j is the running stock total. In szzh, k, m,
        // n and o drive the combination fill, and iGgzhId holds a CallalorGgzh row key.
        int i, j, k, m, n, o, iGgzhId;
        TalraRa.HdhGetSub.SubRunValue();
        AldaRa.AppCode.HdhAdminPub AdminPub = new AldaRa.AppCode.HdhAdminPub();

        AldaRa.AppCode.AppSys.GetGlyInfo AdminGly = new AldaRa.AppCode.AppSys.GetGlyInfo();
        GetBeltedor AdminBeltedor = new GetBeltedor();
        
        AldaRa.AppCode.BeltedorContent.beltedorProduct beltedorProduct = new AldaRa.AppCode.BeltedorContent.beltedorProduct();
        // AdminIsOk runs before any output is built. The _boolDonforhdhzlmgl flag that these setup
        // calls leave on AdminBeltedor is read when the toolbar is built.
        AdminBeltedor.AdminIsOk();
        AdminBeltedor.SetValue("y");
        AdminBeltedor.SetBoolWebSiteFunction();
        AdminGly.SetValue("");

        // This value is used only in the toolbar condition below. After that the variable is
        // reused as a scratch integer in szjg and szok, so it does not keep its original meaning.
        int iCountLb = TalraRa.BeltedorModel.BeltedorGetFun.FunGetAdminQx();
        /////////////////////////////////////////////////////////////////
        var bAdminBqYn = AdminBeltedor.AdminBqYn; //判断管理者权限
        var bBeltedorSqBz = TalraRa.HdhDataGet.GetCsYn("donforhdhzdshysh"); //发表自动审核
        var bMemberArtic = TalraRa.HdhDataGet.GetCsYn("donformemberartic"); //是否开启会员功能
        var bBeltedorHhYn = TalraRa.HdhDataGet.GetCsYn("donforhdhxzzhfw"); //是否开启协作账户服务
        /////////////////////////////////////////////////////////////////
        AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
        /////////////////////////////////////////////////////////////////
        AldaRa.AppCode.HdhAdminMain beltedorMain = new AldaRa.AppCode.HdhAdminMain();  
        TalraRa.BeltedorSetXm BeltedorXm = new TalraRa.BeltedorSetXm();
        AldaRa.AppCode.BeltedorAllCw BeltedorCw = new AldaRa.AppCode.BeltedorAllCw();
        
        AldaRa.AppCode.BeltedorToLabel beltedorToLabel = new AldaRa.AppCode.BeltedorToLabel();
        string sCallalorDlb, sCallalorLb, sCallalorMc, sCallalorType, sBeltedorQuery;
        // These are general scratch strings reused across branches. For example, sya holds a
        // category id in the toolbar loop, the product name in szgg, and a property id in the szgg
        // default view.
        string sya = "", syb = "", syc = "", syd = "", sye = "", syf = "", syg = "", syh = "", syi = "", syk = "", syl = "";
        // This selects the property set (CallalorGglx) for every specification query in szgg.
        // szjg, szzh and the default view all filter on it, so the list of property columns is the
        // same in each step of the round trip.
        string sAcId = AllVar.SysGgsxCpgg;
        string sKus, sBeltedorCsAn = "", sBeltedorXgwz = "";
        int iSub = 0;
        int j1 = 1;
        BeltedorListStr = "";
        ///////////////////////////////////////////
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");//锁菜单状态
        // This is the section id. Every toolbar link and every hidden form field below carries it
        // back, so the next request renders the same section.
        sCallalorDlb = AldaRaFun.AldaRaRequest("CallalorAllCs");
        AldaRaSub.websafe.OutFeiFa(sCallalorDlb);
        // This value picks the branch of the big switch further down.
        sCallalorLb = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        AldaRaSub.websafe.OutFeiFa(sCallalorLb);        
        sBeltedorQuery = AldaRaFun.AldaRaRequest("BeltedorKey");
        /////////////////////////////////////////////
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + sCallalorDlb);
        TalraRa.HdhGetSub.DoDirExists(sCallalorDlb);
        sCallalorType = TalraRa.HdhDataGet.GetDirData(sCallalorDlb);
        TalraRa.HdhDataGet.GetMklx(sCallalorDlb);        
        // This assignment replaces BeltedorListStr rather than appending, so the header is always
        // the first thing in the output.
        BeltedorListStr = HdhStruct.AdminRightTop(sCallalorType + BeltedorXm.Glzx);
        /////////////////////////////////////////////
        BeltedorListStr += HdhStruct.AdminRightL();
        // The column-management link appears when the count from FunGetAdminQx is below 1, or when
        // the admin flag set during setup is on.
        if (iCountLb < 1 || AdminBeltedor._boolDonforhdhzlmgl)
        {
            BeltedorListStr += HdhStruct.FunAnBackHrefCss(BeltedorXm.Lmgl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
        }
        BeltedorListStr += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");
        BeltedorListStr += HdhStruct.FunAnBackHrefCss("所有数据", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");
        // The keyword is appended only after the management, add and all-data links are built.
        // Those three buttons therefore drop the search, while the category links and redirects
        // below keep it.
        if (!string.IsNullOrEmpty(sBeltedorQuery))
        {
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&BeltedorKey=" + sBeltedorQuery);
        }
        BeltedorListStr += TalraRa.HdhDataGet.HdhHtSearch(sBeltedorQuery, sCallalorDlb, "0");
        /////////////////////////////////////////////////////////////////////////////////////////
        sKus = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where  (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + sCallalorDlb + "  Order by CallalorPl Asc";        
        using (DataTable dtCallalorGgsx = AldaRaData.GetDataTable(sKus)) { 
            foreach (DataRow dr in dtCallalorGgsx.Rows) {
                sya = dr[0].ToString();
                sCallalorMc = dr[1].ToString();

                // The category matching the request's CallalorLb gets the "xan_red" class. All
                // others get "xan".
                if (AldaRaFun.AldaRaRequest("CallalorLb") == sya)
                {
                    BeltedorListStr += HdhStruct.FunAnBackHrefCss(sCallalorMc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + sya, "xan_red", "auto", "icon-file");
                }
                else {
                    BeltedorListStr += HdhStruct.FunAnBackHrefCss(sCallalorMc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + sya, "xan", "auto", "icon-file");
                }
            }
        }
        BeltedorListStr += HdhStruct.AdminRightR();
        /////////////////////////////////////////////////////////////////
        BeltedorListStr += HdhStruct.AdminRightFot();
        /////////////////////////////////////////////////////////////////////////////////////////
        switch (sCallalorLb) {
            case "szgg": //商品属性设置
                // j is reset here because szok adds each row's stock into it.
                j = 0;
                // The product id is passed through AldaRaGetNum, so only its numeric value reaches
                // the SQL below. The same id is carried in every szgg form and redirect.
                sBeltedorXgwz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorIdh")).ToString();
                // Reads the product name for the headings and the product SKU. szzh uses that SKU
                // as the prefix for generated combination SKUs.
                sKus = "select CallalorMc,CallalorSphh from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + sBeltedorXgwz;
                sya = AldaRaData.GetFieldValue(sKus, "CallalorMc");
                syd = AldaRaData.GetFieldValue(sKus, "CallalorSphh");//商品货号
                if (string.IsNullOrEmpty(syd.Trim()))
                {
                    AldaRaFun.FunHistoryBack("商品货号不能为空！");
                }
                // Picks the step within szgg. A missing or unknown value shows the
                // option-selection form.
                sCallalorType = AldaRaFun.AldaRaRequest("CallalorType");
                switch (sCallalorType)
                {
                    case "szjg": //设置价格
                        string sColNameSx = "", sColName = "";
                        // Collects the column names of the top-level properties. Each name gets a
                        // leading comma so the string can follow CallalorId directly in the select
                        // below. For example, columns Color and Size give ",Color,Size".
                        sKus = "select CallalorMc,CallalorBl from " + AllVar.SjkQz() + "CallalorGgsx where CallalorLb=0 and CallalorGglx='" + sAcId + "'";
                        using (DataTable dt = AldaRaData.GetDataTable(sKus))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                sColNameSx += "," + dr[0].ToString();
                                sColName += "," + dr[1].ToString();
                            }
                        }
                        BeltedorListStr += "<form action=\"?action=ok\" method=\"post\">";
                        BeltedorListStr += "<div class=\"bigtitle\"><b>" + BeltedorXm.Dqczxm + "：" + sya + "</b></div>";
                        BeltedorListStr += "<table border=\"0\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                        BeltedorListStr += "<tr class='bjsls'><td width=10></td>\n";
                        BeltedorListStr += "<td width=50><b class='white'>";
                        BeltedorListStr += BeltedorXm.Px;
                        BeltedorListStr += "</b></td>\n";
                        BeltedorListStr += "<td width=100><b class='white'>";
                        BeltedorListStr += BeltedorXm.Sphh;
                        BeltedorListStr += "</b></td>\n";
                        BeltedorListStr += "<td width=100><b class='white'>";
                        BeltedorListStr += BeltedorXm.Scj;
                        BeltedorListStr += "</b></td>\n";
                        BeltedorListStr += "<td width=100><b class='white'>";
                        BeltedorListStr += BeltedorXm.Yhj;
                        BeltedorListStr += "</b></td>\n";
                        BeltedorListStr += "<td width=100><b class='white'>";
                        BeltedorListStr += BeltedorXm.Kcsl;
                        BeltedorListStr += "</b></td>\n";
                        BeltedorListStr += "<td ><b class='white'>";
                        BeltedorListStr += BeltedorXm.Spgg;
                        BeltedorListStr += "</b></td>\n";
                        BeltedorListStr += "<td width=10></td></tr>\n";

                        // Selects one row per combination of this product. The fixed columns come
                        // first (SKU, two prices, stock, sort, id), followed by one column per
                        // property.
                        sKus = "select CallalorSphh,CallalorYbj,CallalorYhj,CallalorKcsl,CallalorPl,CallalorId" +
                            sColName + " from " + AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + sBeltedorXgwz;
                       using (DataTable dtw = AldaRaData.GetDataTable(sKus))
                        {
                            foreach (DataRow dr in dtw.Rows)
                            {
                                syb = dr[0].ToString();
                                syc = dr[1].ToString();
                                syd = dr[2].ToString();
                                sye = dr[3].ToString();
                                syi = dr[4].ToString();
                                iGgzhId = AldaRaFun.AldaRaGetNum(dr[5].ToString());
                                syh = "";
                                // Remove(0,1) strips the leading comma before splitting. Each
                                // property column holds an option id. Each non-zero id is looked
                                // up by name and the names are joined with commas, e.g. ids 12 and
                                // 30 become "Red,XL".
                                foreach (string sColNameS in sColName.Remove(0, 1).Split(','))
                                {
                                    iCountLb = AldaRaFun.AldaRaGetNum(dr[sColNameS].ToString());
                                    syf = iCountLb.ToString();
                                    // A zero id means no option is set for that property in this
                                    // row, so nothing is added to the label.
                                    if (syf != "0")
                                    {
                                        sKus = "select CallalorMc from " + AllVar.SjkQz() + "CallalorGgsx Where CallalorId=" + syf;
                                        if (string.IsNullOrEmpty(syh))
                                        {
                                            syh = AldaRaData.GetFieldValue(sKus, "CallalorMc");
                                        }
                                        else
                                        {
                                            syh += "," + AldaRaData.GetFieldValue(sKus, "CallalorMc");
                                        }
                                    }
                                }
                                BeltedorListStr += "<tr><td width=10></td>\n";
                                BeltedorListStr += "<td>";
                                // Each input name ends with the row's CallalorPl value. szok reads
                                // the suffixes 0 to (row count − 1), so the pairing only holds
                                // while the sort values are exactly 0 to n−1. szzh assigns them
                                // that way.
                                BeltedorListStr += HdhStruct.BtnSubList("CallalorPl" + syi,syi,"text\" style=\"width:50px;");
                                BeltedorListStr += "</td>\n";
                                BeltedorListStr += "<td>";
                                BeltedorListStr += HdhStruct.BtnSubList("CallalorSphh" + syi, syb, "text");
                                BeltedorListStr += "</td>\n";
                                BeltedorListStr += "<td>";
                                BeltedorListStr += HdhStruct.BtnSubList("CallalorYbj" + syi, syc, "text");
                                BeltedorListStr += "</td>\n";
                                BeltedorListStr += "<td>";
                                BeltedorListStr += HdhStruct.BtnSubList("CallalorYhj" + syi, syd, "text");
                                BeltedorListStr += "</td>\n";
                                BeltedorListStr += "<td>";
                                BeltedorListStr += HdhStruct.BtnSubList("CallalorKcsl" + syi, sye, "text");
                                BeltedorListStr += "</td>\n";
                                BeltedorListStr += "<td align=\"center\">";
                                BeltedorListStr += syh;
                                // The hidden field carries the row key. szok updates by this key,
                                // not by the suffix.
                                BeltedorListStr += HdhStruct.BtnSubHide("CallalorId" + syi, iGgzhId.ToString());
                                BeltedorListStr += "</td>\n";
                                BeltedorListStr += "<td width=10></td></tr>\n";
                            }
                        }
                        BeltedorListStr += "</table>\n";
                        // These hidden fields send the post back to szgg with step szok, for the
                        // same product and section.
                        BeltedorListStr += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Xg, "submit", "an", "");
                        BeltedorListStr += HdhStruct.BtnSubHide("CallalorKenbest", sCallalorLb);
                        BeltedorListStr += HdhStruct.BtnSubHide("CallalorType", "szok");
                        BeltedorListStr += HdhStruct.BtnSubHide("CallalorIdh", sBeltedorXgwz);
                        BeltedorListStr += HdhStruct.BtnSubHide("CallalorAllCs", sCallalorDlb);
                        BeltedorListStr += "</form>";
                        break;
                    case "szok"://修改属性
                        // Called before any write, both here and at the start of szzh.
                        AldaRa.AppCode.HdhAdminMain.AdminIsDemo();
                        // The number of existing combination rows decides how many suffixed field
                        // sets szok reads from the post.
                        sKus = "select count(CallalorWz) from " + AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + sBeltedorXgwz;
                        syl = AldaRaData.CountCmd(sKus).ToString();
                        for (i = 0; i < AldaRaFun.AldaRaGetNum(syl); i++)
                        {
                            iGgzhId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId" + i.ToString()));
                            syb = AldaRaFun.AldaRaRequest("CallalorSphh" + i.ToString());
                            // Both prices are parsed with AldaRaGetDouble to two decimals and
                            // inserted into the SQL as bare numbers. The SKU text is inserted as a
                            // string with its single quotes doubled.
                            syc = AldaRaFun.AldaRaGetDouble(AldaRaFun.AldaRaRequest("CallalorYbj" + i.ToString()), 2).ToString();
                            syd = AldaRaFun.AldaRaGetDouble(AldaRaFun.AldaRaRequest("CallalorYhj" + i.ToString()), 2).ToString();
                            iCountLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKcsl" + i.ToString()));//库存数量
                            sye = iCountLb.ToString();
                            // Stock values are summed across all rows. For example, rows with 5, 3
                            // and 0 give j = 8, which is then written to the product.
                            j += AldaRaFun.AldaRaGetNum(sye);
                            iCountLb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPl" + i.ToString()));//排序
                            syi = iCountLb.ToString();
                            sKus = "update " + AllVar.SjkQz() + "CallalorGgzh set CallalorSphh='" + syb.Replace("'", "''") + "',CallalorYbj=" + syc + ",CallalorYhj=" + syd + ",CallalorKcsl=" + sye + ",CallalorPl=" + syi + " where CallalorId=" + iGgzhId;
                            AldaRaData.ExecuteCmd(sKus);
                        }
                        // When the total is 0, the product's own stock column is left as it was.
                        if (j > 0)
                        {
                            sKus = "update " + AllVar.SjkQz() + "CallalorWzlr set CallalorKcsl=" + j + " where CallalorId=" + sBeltedorXgwz;
                            AldaRaData.ExecuteCmd(sKus);
                        }
                        // Shows the success message, then returns to the szjg price table for the
                        // same product.
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=" + sCallalorLb + "&CallalorType=szjg&CallalorIdh=" + sBeltedorXgwz);
                        break;
                    case "szzh": //设置组合
                        AldaRa.AppCode.HdhAdminMain.AdminIsDemo();
                        // All existing combinations are deleted before the submitted list is
                        // checked. Any early return after this point leaves the product with no
                        // combination rows.
                        sKus = "delete from " + AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + sBeltedorXgwz;
                        AldaRaData.ExecuteCmd(sKus);
                        // The list comes from the hidden BeltedorCsAn field written by the default
                        // view. Everything except letters, digits, underscores and commas is
                        // removed, e.g. "Color, Size" becomes "Color,Size".
                        sBeltedorCsAn = Regex.Replace(AldaRaFun.AldaRaRequest("BeltedorCsAn"), @"[^\w,]", "");
                        if (sBeltedorCsAn.Trim().Length == 0) { AldaRaFun.FunHistoryBack("Error!"); }
                        // This is the set of allowed column names, taken from the same property
                        // query as the default view. Matching ignores case.
                        HashSet<string> hsGgsxBl = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                        sKus = "select CallalorBl from " + AllVar.SjkQz() + "CallalorGgsx where CallalorLb=0 and CallalorGglx='" + sAcId + "'";
                        using (DataTable dtBl = AldaRaData.GetDataTable(sKus))
                        {
                            foreach (DataRow drBl in dtBl.Rows)
                            {
                                hsGgsxBl.Add(drBl[0].ToString());
                            }
                        }
                        // Every name in the list must be one of the allowed property columns
                        // before it is used as a column name in the inserts and updates below.
                        if (sBeltedorCsAn.Split(',').Any(sBl => !hsGgsxBl.Contains(sBl)))
                        {
                            AldaRaFun.FunHistoryBack("Error!");
                            break;
                        }
                        // This path handles one property. The else branch below handles the cross
                        // product of several.
                        if (sBeltedorCsAn.IndexOf(',') < 0)
                        {//只有一个属性
                            // The value comes from the hidden input named after the column. It
                            // holds the chosen option ids, separated by commas.
                            syb = AldaRaFun.AldaRaRequest(sBeltedorCsAn);
                            if (syb.Trim().Length == 0)
                            {
                                AldaRaFun.FunHistoryBack("Error!");
                            }
                            if (syb.IndexOf(',') < 0) 
                            { //只有一个属性值
                                // A single option gives exactly one row, with sort 0 and the
                                // product SKU unchanged.
                                sKus = "insert into" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorGgzh(CallalorWz," + sBeltedorCsAn + ",CallalorPl,CallalorSphh) values(" + sBeltedorXgwz + "," + AldaRaFun.AldaRaGetNum(syb) + ",0,'" + syd + "')";
                                AldaRaData.ExecuteCmd(sKus);
                            }else{
                                iSub = 0;
                                // Several options give one row each, with sort and SKU suffix both
                                // starting at 0. For example, options "12,15" on SKU "ABC" give
                                // rows (12, 0, "ABC-0") and (15, 1, "ABC-1").
                                foreach (string s in syb.Split(','))
                                {
                                    sKus = "insert into" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorGgzh(CallalorWz," + sBeltedorCsAn + ",CallalorPl,CallalorSphh) values(" + sBeltedorXgwz + "," + AldaRaFun.AldaRaGetNum(s) + "," + iSub + ",'" + syd + "-" + iSub + "')";
                                    AldaRaData.ExecuteCmd(sKus);
                                    iSub++;
                                }
                            }
                        }
                        else {
                            // j1 is the total number of combinations, the product of each
                            // property's option count. For example, 2 colors and 3 sizes give 6.
                            // An empty value still counts as 1, because Split returns one element.
                            j1 = 1;
                            foreach (string s in sBeltedorCsAn.Split(','))
                            {
                                sye = AldaRaFun.AldaRaRequest(s);
                                j1 *= sye.Split(',').Count();
                            }
                            // Each property fills its column over all j1 rows in list order. The
                            // first property changes slowest and the last changes fastest.
                            foreach (string sa in sBeltedorCsAn.Split(','))
                            {
                                sye = AldaRaFun.AldaRaRequest(sa);
                                // For the first property, k is the block size of each value. In
                                // the example, 6 / 2 = 3, so each color covers 3 consecutive rows.
                                k = j1 / sye.Split(',').Count();
                                m = 1;
                                n = 0;
                                sKus = "select count(CallalorWz) from " + AllVar.SjkQz() + "CallalorGgzh where CallalorWz=" + sBeltedorXgwz ;
                                // The rows were deleted above, so only the first property sees an
                                // empty table. That property inserts all j1 rows, and every later
                                // property updates them.
                                if (AldaRaData.CountCmd(sKus) < 1)
                                {
                                    for (i = 1; i <= j1; i++)
                                    {
                                        // The sort value is i−1 but the SKU suffix is i. For
                                        // example, row 1 gets sort 0 and SKU "ABC-1", and row 6
                                        // gets sort 5 and SKU "ABC-6".
                                        sKus = "insert into " + AllVar.SjkQz() + "CallalorGgzh(CallalorWz," + sa + ",CallalorPl,CallalorSphh) values(" + sBeltedorXgwz + "," + AldaRaFun.AldaRaGetNum(sye.Split(',')[n]) + "," + (i - 1) + ",'" + syd + "-" + i + "')";
                                        AldaRaData.ExecuteCmd(sKus);
                                       
                                        m++;
                                        // n moves to the next option after k rows. In the example,
                                        // rows 1–3 get color 1 and rows 4–6 get color 2.
                                        if (m > k)
                                        {
                                            m = 1;
                                            n++;
                                        }
                                    }
                                }else{
                                    k = 1;
                                    if (iSub + 1 == sBeltedorCsAn.Split(',').Count())
                                    {
                                        k = sBeltedorCsAn.Split(',').Count();
                                    }else{
                                        // For a property in the middle of the list, k is the
                                        // product of the option counts of every later property.
                                        // For example, with color, size (3) and material (2), size
                                        // values change every 2 rows.
                                        for (o = iSub + 1; o < sBeltedorCsAn.Split(',').Count(); o++)
                                        {
                                            if (!string.IsNullOrEmpty(AldaRaFun.AldaRaRequest(sBeltedorCsAn.Split(',')[o])))
                                            {
                                                if (AldaRaFun.AldaRaRequest(sBeltedorCsAn.Split(',')[o]).Split(',').Count() > 0)
                                                {
                                                    k *= AldaRaFun.AldaRaRequest(sBeltedorCsAn.Split(',')[o]).Split(',').Count();
                                                }
                                            }
                                        }
                                    }
                                    m = 1;
                                    for (i = 1; i <= j1; i++)
                                    {
                                        // A middle property holds each value for k rows, then
                                        // moves on. It wraps back to the first option once past
                                        // the last one.
                                        if (iSub + 1 != sBeltedorCsAn.Split(',').Count()) //是否是最后一个
                                        {
                                            if (i == 1)
                                            {
                                                sKus = "update " + AllVar.SjkQz() + "CallalorGgzh  set " + sa + "=" + AldaRaFun.AldaRaGetNum(sye.Split(',')[n]) + " where CallalorWz=" + sBeltedorXgwz;
                                            }
                                            else {
                                                // The update sets the column on row i and every row
                                                // after it, in CallalorPl order. Later iterations
                                                // overwrite that tail, so each row ends with the
                                                // value chosen at its own step. This relies on
                                                // CallalorPl matching the insert order.
                                                sKus = "update " + AllVar.SjkQz() + "CallalorGgzh  set " + sa + "=" + AldaRaFun.AldaRaGetNum(sye.Split(',')[n]) + " where CallalorWz=" + sBeltedorXgwz + " And CallalorId Not in (select Top " + (i - 1) + " CallalorId from " + AllVar.SjkQz() + "CallalorGgzh Where CallalorWz=" + sBeltedorXgwz + " order by CallalorPl asc)";
                                            }
                                            m++;
                                            if (m > k)
                                            {
                                                n++;
                                                m = 1;
                                                if (n + 1 > sye.Split(',').Count())
                                                {
                                                    n = 0;
                                                }
                                            }
                                            AldaRaData.ExecuteCmd(sKus);
                                        }else{
                                            if (i == 1)
                                            {
                                                sKus = "update " + AllVar.SjkQz() + "CallalorGgzh  set " + sa + "=" + AldaRaFun.AldaRaGetNum(sye.Split(',')[n]) + " where CallalorWz=" + sBeltedorXgwz;
                                            }
                                            else {
                                                sKus = "update " + AllVar.SjkQz() + "CallalorGgzh  set " + sa + "=" + AldaRaFun.AldaRaGetNum(sye.Split(',')[n]) + " where CallalorWz=" + sBeltedorXgwz + " And CallalorId Not in (select Top " + (i - 1) + " CallalorId from " + AllVar.SjkQz() + "CallalorGgzh Where CallalorWz=" + sBeltedorXgwz + " order by CallalorPl asc)";
                                            }
                                            n++;
                                            if (n + 1 > sye.Split(',').Count())
                                            {
                                                n = 0;
                                            }
                                           
                                            AldaRaData.ExecuteCmd(sKus);
                                        }
                                    }
                                }
                                // iSub tracks the position of sa in the list. The
                                // middle-versus-last test and the k calculation above depend on
                                // it.
                                iSub++;
                            }
                        }
                        // On success, redirects to the szjg price table so SKUs, prices and stock
                        // can be filled in for the new rows.
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=" + sCallalorLb + "&CallalorType=szjg&CallalorIdh=" + sBeltedorXgwz);
                        break;
                    // Shows the option-selection form. Options already used by the product's
                    // combinations are pre-selected.
                    default:
                        BeltedorListStr += "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                        BeltedorListStr += "<form action=\"?action=ok\" method=\"post\">";
                        BeltedorListStr += "<tr class='bjsls'><td width=10></td>\n";
                        BeltedorListStr += "<td width=100><b class='white' >";
                        BeltedorListStr += BeltedorXm.Dqczxm+"：";
                        BeltedorListStr += "</b></td>\n";
                        BeltedorListStr += "<td><b class='white' style='text-align:left;'>";
                        // sya still holds the product name read at the top of szgg here. The loop
                        // below reuses it for property ids.
                        BeltedorListStr += sya;
                        BeltedorListStr += "</b></td>\n";
                        BeltedorListStr += "<td width=10></td></tr>\n";
                        syl = "";
                        // Lists the top-level properties in CallalorPl order. This is the same
                        // filter that szjg and szzh use.
                        sKus = "select CallalorId,CallalorMc,CallalorBl from " + AllVar.SjkQz() + "CallalorGgsx Where CallalorLb=0 and CallalorGglx='" + sAcId + "' Order By CallalorPl Asc";
                        using (DataTable dtCallalorWzSx = AldaRaData.GetDataTable(sKus))
                        {
                            foreach (DataRow dr in dtCallalorWzSx.Rows)
                            {
                                 sya = dr[0].ToString();
                                syb = dr[1].ToString();
                                syk = dr[2].ToString();
                                // syl collects the property column names separated by commas. It
                                // is posted as BeltedorCsAn, which is the list szzh validates and
                                // walks.
                                if (string.IsNullOrEmpty(syl))
                                {
                                    syl = syk;
                                }
                                else
                                {
                                    syl += ","+syk;
                                }
                                BeltedorListStr += "<tr><td width=10></td>\n";
                                BeltedorListStr += "<td align='right'><b>";
                                BeltedorListStr += syb+"：";
                                BeltedorListStr += "</b></td>\n";
                                BeltedorListStr += "<td><b>";
                                sBeltedorCsAn = "";
                                // Options are CallalorGgsx rows whose CallalorLb is this
                                // property's id.
                                sKus = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorGgsx Where CallalorLb=" + sya + " Order By CallalorPl Asc";
                                using (DataTable dtCallalorWzSxItem = AldaRaData.GetDataTable(sKus))
                                {
                                    foreach (DataRow drItem in dtCallalorWzSxItem.Rows)
                                    {
                                        syf = drItem[0].ToString();
                                        syg = drItem[1].ToString();
                                        // An option counts as selected when at least one
                                        // combination row of this product has it in the property's
                                        // column.
                                        sKus = "select count(CallalorId) From " + AllVar.SjkQz() + "CallalorGgzh Where CallalorWz=" + sBeltedorXgwz + " And "+syk+"="+syf;
                                        if (AldaRaData.CountCmd(sKus) > 0)
                                        {
                                            // Selected options get class BeltedorDxYxd and
                                            // unselected ones get BeltedorDxDxd. Clicking an
                                            // option calls the client function BeltedorXdQxDo with
                                            // the element id, the column name and the option id.
                                            BeltedorListStr += "<a href='#' class='BeltedorDxYxd' id=\"Ggsx" + syf + "\" onclick=\"BeltedorXdQxDo('Ggsx'+" + syf + ",'" + syk + "','" + syf + "');\">" + syg + "</a>";
                                            if (string.IsNullOrEmpty(sBeltedorCsAn))
                                            {
                                                sBeltedorCsAn = syf;
                                            }
                                            else {
                                                sBeltedorCsAn += ","+syf;
                                            }
                                        }
                                        else {
                                            BeltedorListStr += "<a href='#' class='BeltedorDxDxd' id=\"Ggsx" + syf + "\" onclick=\"BeltedorXdQxDo('Ggsx'+" + syf + ",'" + syk + "','" + syf + "');\">" + syg + "</a>";
                                        }
                                    }
                                }
                                // This hidden input is named after the column and starts with the
                                // pre-selected option ids. szzh reads it by column name to get the
                                // chosen values.
                                BeltedorListStr += "</b><input type='hidden' value='" + sBeltedorCsAn + "' name='" + syk + "' id='" + syk + "'></td>\n";
                                
                                BeltedorListStr += "<td width=10></td></tr>\n";
                            }
                        }

                        BeltedorListStr += "<tr><td width=10></td>\n";
                        BeltedorListStr += "<td >";
                        BeltedorListStr += "</td>\n";
                        BeltedorListStr += "<td >";
                        BeltedorListStr += HdhStruct.BtnSubHide("CallalorKenbest", sCallalorLb);
                        // Posts to szzh for the same product and section. The combination rows are
                        // then rebuilt from the submitted selection.
                        BeltedorListStr += HdhStruct.BtnSubHide("CallalorType", "szzh");
                        BeltedorListStr += HdhStruct.BtnSubHide("CallalorIdh", sBeltedorXgwz);
                        BeltedorListStr += HdhStruct.BtnSubHide("CallalorAllCs", sCallalorDlb);
                        BeltedorListStr += HdhStruct.BtnSubHide("BeltedorCsAn", syl);
                        BeltedorListStr += HdhStruct.BtnSubList("tj",BeltedorXm.Xyb, "submit", "an", "");
                        BeltedorListStr += "</td>\n";
                        BeltedorListStr += "<td width=10></td></tr>\n";
                        BeltedorListStr += "</form>";
                        BeltedorListStr += "</table>\n";
                        break;
                }

                break;
            // Each remaining section is handled by a helper method. The HTML it returns is
            // appended after the toolbar.
            case "yjgl":
                BeltedorListStr += beltedorProduct.NewsPhotoesCenter(sCallalorDlb, sCallalorLb);
                break;
            case "more": //更多备注
                BeltedorListStr += beltedorProduct.MoreRemark(sCallalorDlb, sCallalorLb);
                break;
            case "add": //添加
                BeltedorListStr += beltedorProduct.NewsPicAddModi(sCallalorDlb, sCallalorLb);
                break;
            case "lb": //栏目管理  
                BeltedorListStr += beltedorMain.BeltedorSjlm(sCallalorDlb, sCallalorLb);
                break;
            case "glq": //启用或者禁用    
                BeltedorListStr += beltedorProduct.NewsListState(sCallalorDlb, sCallalorLb);
                break;
            case "donfordoallchoice"://批量
                BeltedorListStr += beltedorProduct.DoAllChoice(sCallalorDlb, sCallalorLb);
                break;
            // An empty or unknown section value shows the product list for the current section and
            // category.
            default:
                BeltedorListStr += beltedorProduct.NewsList(sCallalorDlb, sCallalorLb);
                break;
        }
        // This closes the run started by SubRunValue at the top of Page_Load.
        TalraRa.HdhGetSub.EndRunValue();
    }
}
