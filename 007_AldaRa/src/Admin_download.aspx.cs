/*
 * Builds the admin page for the download module and puts its HTML into HdhListStr. It first runs
 * the admin checks on GetBeltedor and reads the module id (CallalorAllCs), the section value and
 * the search key from the request. It then stores a base link in session and builds the page in
 * this order: a top frame, toolbar buttons, a search box, links for the top-level categories, the
 * closing frame, and finally the body that the section value selects.
 * TalraRa.HdhGetSub.SubRunValue runs first and EndRunValue runs last, with all other steps between
 * them.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
///Admin_download 的摘要说明
/// </summary>
public partial class Admin_download : System.Web.UI.Page
{
    /// <summary>
    /// Public so the page can read the built HTML. It is cleared on every load before anything is
    /// appended, so output never carries over from an earlier request.
    /// </summary>
    public string HdhListStr = "";
    /// <summary>
    /// Holds the HdhKey request value. It is passed to HdhHtSearch and, when it is not empty, added
    /// to the session link used by the category links.
    /// </summary>
    string hdhKey = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        string callalorAllcs, zblm, htzmc, zdlb, str1, str2;
        AldaRa.AppCode.HdhContent.hdhNews hdhNews = new AldaRa.AppCode.HdhContent.hdhNews();
        TalraRa.HdhGetSub.SubRunValue();
        AldaRa.AppCode.HdhAdminPub hap = new AldaRa.AppCode.HdhAdminPub();
        AldaRa.AppCode.AppSys.GetGlyInfo adminInfo = new AldaRa.AppCode.AppSys.GetGlyInfo();
        GetBeltedor hdhadmin = new GetBeltedor();
        hdhadmin.AdminIsOk();
        hdhadmin.SetValue("y");
        hdhadmin.SetBoolWebSiteFunction();
        adminInfo.SetValue("");
        int fsKengYn = TalraRa.BeltedorModel.BeltedorGetFun.FunGetAdminQx();
        var hdhBqYn = hdhadmin.AdminBqYn;
        var donforhdhzdshysh = TalraRa.HdhDataGet.GetCsYn("donforhdhzdshysh");
        var donformemberartic = TalraRa.HdhDataGet.GetCsYn("donformemberartic");
        var donforhdhxzzhfw = TalraRa.HdhDataGet.GetCsYn("donforhdhxzzhfw");
        string htzm = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesAdmin);
        AldaRa.AppCode.HdhAdminMain hdhAdminMain = new AldaRa.AppCode.HdhAdminMain();
        TalraRa.BeltedorSetXm hdhAllXm = new TalraRa.BeltedorSetXm();
        AldaRa.AppCode.BeltedorAllCw hdhAllCw = new AldaRa.AppCode.BeltedorAllCw();
        AldaRa.AppCode.BeltedorToLabel hdhToLabel = new AldaRa.AppCode.BeltedorToLabel();
        HdhListStr = "";
        AldaRaSub.AldaRaFun.AldaRaSetSesVal(TalraRa.AllVar.AdminMenuId, "1");
        callalorAllcs = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorAllCs");
        AldaRaSub.websafe.OutFeiFa(callalorAllcs);
        htzmc = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminName);
        zblm = AldaRaSub.AldaRaFun.AldaRaRequest(TalraRa.AllVar.HdhVarZblm);
        AldaRaSub.websafe.OutFeiFa(zblm);
        hdhKey = AldaRaSub.AldaRaFun.AldaRaRequest("HdhKey");
        // Later links read this session value back, so it must be set before any toolbar button is
        // built. It holds only the CallalorAllCs query, and each button appends its own parameter.
        AldaRaSub.AldaRaFun.AldaRaSetSesVal(TalraRa.AllVar.AdminHref, "?" + "CallalorAllCs" + "=" + callalorAllcs);
        TalraRa.HdhGetSub.DoDirExists(callalorAllcs);
        zdlb = TalraRa.HdhDataGet.GetDirData(callalorAllcs);
        TalraRa.HdhDataGet.GetMklx(callalorAllcs);
        HdhListStr = TalraRa.HdhStruct.AdminRightTop(zdlb + hdhAllXm.Glzx);
        HdhListStr += TalraRa.HdhStruct.AdminRightL();
        // The category-management button is shown when FunGetAdminQx returns less than 1 or the
        // flag is true. For example, a return of 0 shows the button whatever the flag holds.
        if (fsKengYn < 1 || hdhadmin._boolDonforhdhzlmgl == true)
        {
            HdhListStr += TalraRa.HdhStruct.FunAnBackHrefCss(hdhAllXm.Lmgl, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
        }
        HdhListStr += TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Fbzl, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");
        // This button uses the base link with no section parameter, so the switch below falls
        // through to its default list.
        HdhListStr += TalraRa.HdhStruct.FunAnBackHrefCss("所有数据", AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref), "xan", "auto", "icon-file");
        // HdhKey is added to the session link only after the three buttons above are built. Those
        // buttons therefore drop the search key, and only the category links built below keep it.
        if (!string.IsNullOrEmpty(hdhKey))
        {
            HttpContext.Current.Session[TalraRa.AllVar.AdminHref] += "&HdhKey=" + hdhKey;
        }
        HdhListStr += TalraRa.HdhDataGet.HdhHtSearch(hdhKey, callalorAllcs, "0");
        int callalorDlb;
        // If CallalorAllCs is empty or not numeric, TryParse leaves callalorDlb at 0, so the query
        // matches categories whose CallalorDlb is 0.
        int.TryParse(callalorAllcs, out callalorDlb);
        DataTable dataTable;
        // Only top-level categories (CallalorDh null or empty) of this module are listed, in
        // CallalorPl order. The using block disposes the table once the links are built.
        using (dataTable = FennoNor.AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb where (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + callalorDlb + "  Order by CallalorPl Asc"))
        {
            // Each row gives an id (column 0) and a display name (column 1). The name becomes the
            // button text, and the id goes into the CallalorLb parameter of the link.
            foreach (DataRow dr in dataTable.Rows)
            {
                str1 = dr[0].ToString();
                str2 = dr[1].ToString();
                // The category picked in the CallalorLb request parameter gets the "xan_red" style
                // so it stands out; the others use "xan".
                if (AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLb") == str1)
                {
                    HdhListStr += TalraRa.HdhStruct.FunAnBackHrefCss(str2, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorLb=" + str1, "xan_red", "auto", "icon-file");
                }
                else
                {
                    HdhListStr += TalraRa.HdhStruct.FunAnBackHrefCss(str2, AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorLb=" + str1, "xan", "auto", "icon-file");
                }
            }
        }
        HdhListStr += TalraRa.HdhStruct.AdminRightR();
        HdhListStr += TalraRa.HdhStruct.AdminRightFot();
        // zblm chooses the body that is appended after the frame. An empty or unrecognised value,
        // including a request with no section parameter, uses NewsList. Every branch gets the same
        // module id and section value.
        switch (zblm)
        {
            case "photo":
                HdhListStr += hdhNews.NewsPhotoesCenter(callalorAllcs, zblm);
                break;
            case "add":
                HdhListStr += hdhNews.NewsPicAddModi(callalorAllcs, zblm);
                break;
            case "lb":
                HdhListStr += hdhAdminMain.BeltedorSjlm(callalorAllcs, zblm);
                break;
            case "glq":
                HdhListStr += hdhNews.NewsListState(callalorAllcs, zblm);
                break;
            case "donfordoallchoice":
                HdhListStr += hdhNews.DoAllChoice(callalorAllcs, zblm);
                break;
            case "more":
                HdhListStr += hdhNews.MoreRemark(callalorAllcs, zblm);
                break;
            default:
                HdhListStr += hdhNews.NewsList(callalorAllcs, zblm);
                break;
        }
        // Runs after the last piece of HTML is appended and closes the run that SubRunValue opened
        // at the start of Page_Load.
        TalraRa.HdhGetSub.EndRunValue();
    }
}
