/*
 * Builds the whole admin page body as one string. Setup and admin checks run first, then the
 * toolbar of links is built, then the listing or form chosen by the CallalorKenbest action is
 * appended.
 */
using System;
using AldaRaSub;
using TalraRa;
using AldaRa.AppCode;
using AldaRa.AppCode.HdhContent;
using AldaRa.AppCode.AppSys;

/// <summary>
/// 招聘栏目管理（recruit.aspx，栏目模型 recruit）：职位列表与录入用 hdhRecruit，简历列表为 CallalorKenbest=jlxx；
/// 其余操作与其它内容栏目相同。
/// </summary>
public partial class Admin_recruit : System.Web.UI.Page
{
    /// <summary>
    /// Collects the page HTML in order: heading and toolbar first, then the chosen view.
    /// </summary>
    public string HdhListStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        hdhRecruit HdhRecruit = new hdhRecruit();
        HdhAdminMain HdhAdminMain = new HdhAdminMain();
        BeltedorSetXm BeltedorSetXm = new BeltedorSetXm();
        GetBeltedor GetBeltedor = new GetBeltedor();
        HdhGetSub.SubRunValue();
        GetBeltedor.AdminIsOk();
        GetBeltedor.SetValue("y");
        GetBeltedor.SetBoolWebSiteFunction();
        new GetGlyInfo().SetValue("");
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminMenuId, "1");
        string callalorAllCs = AldaRaFun.AldaRaRequest("CallalorAllCs");
        // Both request values go through websafe.OutFeiFa before they are used in links or
        // lookups.
        websafe.OutFeiFa(callalorAllCs);
        string callalorKenbest = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
        websafe.OutFeiFa(callalorKenbest);
        // The toolbar links below read this session value back and append an action, e.g.
        // CallalorAllCs=12 gives "?CallalorAllCs=12&CallalorKenbest=add". The third link uses it
        // bare, which reaches the default branch of the switch.
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, "?CallalorAllCs=" + callalorAllCs);
        HdhGetSub.DoDirExists(callalorAllCs);
        HdhListStr = HdhStruct.AdminRightTop(HdhDataGet.GetDirData(callalorAllCs) + BeltedorSetXm.Glzx) + HdhStruct.AdminRightL();
        // The column-management link is shown only when FunGetAdminQx() is below 1 or
        // _boolDonforhdhzlmgl is set.
        if (BeltedorGetFun.FunGetAdminQx() < 1 || GetBeltedor._boolDonforhdhzlmgl)
        {
            HdhListStr += HdhStruct.FunAnBackHrefCss(BeltedorSetXm.Lmgl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=lb", "xan", "auto", "icon-file");
        }
        HdhListStr += HdhStruct.FunAnBackHrefCss(BeltedorSetAn.An_Fbzl, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=add", "xan", "auto", "icon-file");
        HdhListStr += HdhStruct.FunAnBackHrefCss("所有职位", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "xan", "auto", "icon-file");
        HdhListStr += HdhStruct.FunAnBackHrefCss("简历信息", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=jlxx", "xan", "auto", "icon-file");
        HdhListStr += HdhStruct.AdminRightR() + HdhStruct.AdminRightFot();
        // An empty or unknown action falls to NewsList; only "lb" is served by HdhAdminMain
        // instead of HdhRecruit.
        switch (callalorKenbest)
        {
            case "photo": HdhListStr += HdhRecruit.NewsPhotoesCenter(callalorAllCs, callalorKenbest); break;
            case "add": HdhListStr += HdhRecruit.NewsPicAddModi(callalorAllCs, callalorKenbest); break;
            case "lb": HdhListStr += HdhAdminMain.BeltedorSjlm(callalorAllCs, callalorKenbest); break;
            case "glq": HdhListStr += HdhRecruit.NewsListState(callalorAllCs, callalorKenbest); break;
            case "donfordoallchoice": HdhListStr += HdhRecruit.DoAllChoice(callalorAllCs, callalorKenbest); break;
            case "more": HdhListStr += HdhRecruit.MoreRemark(callalorAllCs, callalorKenbest); break;
            case "jlxx": HdhListStr += HdhRecruit.JlxxList(callalorAllCs, callalorKenbest); break;
            default: HdhListStr += HdhRecruit.NewsList(callalorAllCs, callalorKenbest); break;
        }
        HdhGetSub.EndRunValue();
    }
}
