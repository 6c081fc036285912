/*
 * Builds the certificate admin page for one content directory as an HTML string in HdhListStr. It
 * starts with admin checks and then stores a session base link built from CallalorAllCs. Next
 * comes a left button bar holding fixed actions and the directory's top-level categories. Finally,
 * the CallalorKenbest request value picks a body produced by hdhNews or HdhAdminMain.
 * HdhGetSub.SubRunValue and EndRunValue bracket the whole request.
 */
using System;
using System.Web;
using FennoNor;
using AldaRaSub;
using TalraRa;
using System.Data;
using System.Web.UI.WebControls;
using AldaRa.AppCode;
using AldaRa.AppCode.HdhContent;
using AldaRa.AppCode.AppSys;
using AldaRa.Admin;

public partial class Admin_cert : System.Web.UI.Page
{
    /// <summary>
    /// Holds the page's whole HTML output. It is cleared on each load and only ever appended to
    /// afterwards.
    /// </summary>
    public string HdhListStr = "";

    protected void Page_Load(object sender, System.EventArgs e)
    {
        string callalorAllCs;
        string callalorKenbest;
        string donformLeftUrl;
        string donformklx;
        string donforlsStr = "";

        string donforywpd = string.Empty;
        hdhNews HdhNews = new hdhNews();
        // Runs first and pairs with HdhGetSub.EndRunValue, the last statement of Page_Load.
        HdhGetSub.SubRunValue();
        HdhAdminPub HdhAdminPub = new HdhAdminPub();
        GetGlyInfo GetGlyInfo = new GetGlyInfo();
        GetBeltedor GetBeltedor = new GetBeltedor();
        // The admin check and setup on GetBeltedor happen before its _boolDonforhdhzlmgl flag is
        // read for the category button.
        GetBeltedor.AdminIsOk();
        GetBeltedor.SetValue("y");
        GetBeltedor.SetBoolWebSiteFunction();
        GetGlyInfo.SetValue("");
        int intMmQx = BeltedorGetFun.FunGetAdminQx();
        bool blnAdminBqyn = GetBeltedor.AdminBqYn;
        var donforhdhzdshysh = HdhDataGet.GetCsYn("donforhdhzdshysh");
        var donformemberartic = HdhDataGet.GetCsYn("donformemberartic");
        var donforhdhxzzhfw = HdhDataGet.GetCsYn("donforhdhxzzhfw");
        AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
        HdhAdminMain HdhAdminMain = new HdhAdminMain();
        BeltedorSetXm BeltedorSetXm = new BeltedorSetXm();
        BeltedorAllCw BeltedorAllCw = new BeltedorAllCw();
        BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();


        HdhListStr = "";
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");
        callalorAllCs = AldaRaFun.AldaRaRequest("CallalorAllCs");
        websafe.OutFeiFa(callalorAllCs);
        callalorKenbest = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        websafe.OutFeiFa(callalorKenbest);
        donforlsStr = AldaRaFun.AldaRaRequest("HdhKey");
        // Resets the session base link for this directory. Every button below reads it back
        // through FunGetSesVal, so it must be written before the bar is built.
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + callalorAllCs);
        HdhGetSub.DoDirExists(callalorAllCs);
        donformLeftUrl = HdhDataGet.GetDirData(callalorAllCs);
        donformklx = HdhDataGet.GetMklx(callalorAllCs);
        HdhListStr = HdhStruct.AdminRightTop(donformLeftUrl + BeltedorSetXm.Glzx);
        HdhListStr = HdhListStr + HdhStruct.AdminRightL();
        // Category management appears for permission levels below 1 or when the
        // _boolDonforhdhzlmgl flag is set.
        if (intMmQx < 1 || GetBeltedor._boolDonforhdhzlmgl)
        {
            HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss(BeltedorSetXm.Lmgl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
        }
        HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");
        HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss("所有证书", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");
        // The search key joins the session link only after the fixed buttons are built. Only the
        // category buttons and the body renderers see the link with HdhKey.
        if (!string.IsNullOrEmpty(donforlsStr))
        {
            HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&HdhKey=" + donforlsStr;
        }
        HdhListStr = HdhListStr + HdhDataGet.HdhHtSearch(donforlsStr, callalorAllCs, "0");
        // Lists categories whose CallalorDh is null or empty for this directory, in ascending
        // CallalorPl order. The directory id passes through AldaRaGetNum before it is put into the
        // query.
        string strSql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where  (CallalorDh is null or CallalorDh = '') and CallalorDlb=" + AldaRaFun.AldaRaGetNum(callalorAllCs) + "  Order by CallalorPl Asc";
        string callalorAdmission = "";
        string callalorLbname = "";
        using (DataTable dt = AldaRaData.GetDataTable(strSql))
        {
            foreach (DataRow dr in dt.Rows)
            {
                callalorAdmission = dr[0].ToString();
                callalorLbname = dr[1].ToString();
                // The category matching the CallalorLb request value gets xan_red to mark it as
                // selected. The rest get xan.
                if (AldaRaFun.AldaRaRequest("CallalorLb") == callalorAdmission)
                {
                    HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss(callalorLbname, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + callalorAdmission, "xan_red", "auto", "icon-file");
                }
                else
                {
                    HdhListStr = HdhListStr + HdhStruct.FunAnBackHrefCss(callalorLbname, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + callalorAdmission, "xan", "auto", "icon-file");
                }
            }

        }
        HdhListStr = HdhListStr + HdhStruct.AdminRightR();
        HdhListStr = HdhListStr + HdhStruct.AdminRightFot();

        // An empty or unknown CallalorKenbest falls to the default news list. Each renderer
        // receives the directory and mode, and its HTML is appended after the closed bar.
        switch (callalorKenbest)
        {
            case "photo":   //浏览图片
                HdhListStr = HdhListStr + HdhNews.NewsPhotoesCenter(callalorAllCs, callalorKenbest);
                break;
            case "add":   //增加修改新闻内容
                HdhListStr = HdhListStr + HdhNews.NewsPicAddModi(callalorAllCs, callalorKenbest);
                break;
            case "lb":     //栏目和属性标签管理
                HdhListStr = HdhListStr + HdhAdminMain.BeltedorSjlm(callalorAllCs, callalorKenbest);
                break;
            case "glq":
                HdhListStr = HdhListStr + HdhNews.NewsListState(callalorAllCs, callalorKenbest);
                break;
            case "donfordoallchoice":     //按照自定义属性批量更新
                HdhListStr = HdhListStr + HdhNews.DoAllChoice(callalorAllCs, callalorKenbest);
                break;
            case "more":     //显示备注信息
                HdhListStr = HdhListStr + HdhNews.MoreRemark(callalorAllCs, callalorKenbest);
                break;

            default:   //显示新闻内容列表
                HdhListStr = HdhListStr + HdhNews.NewsList(callalorAllCs, callalorKenbest);
                break;
        }

        // Closes the bracket opened by SubRunValue once the body has been appended.
        HdhGetSub.EndRunValue();
    }
}
