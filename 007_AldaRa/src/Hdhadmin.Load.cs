using System;
using AldaRaSub;
using TalraRa;
using TalraRa.PrivaNix;
using AldaRa.AppCode;
using AldaRa.AppCode.BeltedorAdmin;
using PrideRen.Admin;

/// <summary>
/// The system dispatcher Hdhadmin.aspx?&lt;selector&gt;=: the links of the control menu
/// (BeltedorControlMenu) and of the screens themselves. Each screen reads AdminHref from the
/// session for its own links. The content (HdhContentAdmin) and WeChat (HdhWechatAdmin) selectors
/// are served by their own pieces. set, cs, sys, xcx, msg, ord, sck (but for its picker sck&amp;get=ok),
/// url, tags, temp, ggb and wzlj have no handler in the code and show nothing.
/// </summary>
public partial class Admin_Hdhadmin
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GetBeltedor Gh = new GetBeltedor();
        Gh.AdminIsOk();
        Gh.SetValue("y");
        BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
        Hegr.requestAdmin(Gh);
        string sel = Hegr.CallalorKenbest;
        websafe.OutFeiFa(sel);
        AldaRaFun.AldaRaSetSesVal(AllVar.AdminHref, Hegr.AdminHref);
        if (HdhContentAdmin(sel) || HdhWechatAdmin(sel)) return;
        switch (sel)
        {
            case "gly": HdhListStr = HdhAdminGlcy.HdhAdminGlcyMain(Hegr, Gh); break;
            case "file": HdhListStr = new ModulePage().HdhFileAdmin(Hegr, Gh); break;
            case "yysz": HdhListStr = HdhAdminYysz.YyszMain(Hegr, Gh); break;
            case "setmob": HdhListStr = new BeltedorMobileSet().setmob(sel); break;
            case "mem": HdhListStr = new HdhAdminMem().memmain(); break;
            case "import": HdhListStr = BeltedorImport.BeltedorImportMem(sel); break;
            case "yjmb": HdhListStr = BeltedorEmailMb.BeltedorEmailMbMain(sel); break;
            case "sbgl": HdhListStr = BeltedorDeviceManage.BeltedorDeviceMain(sel); break;
            case "czrz": HdhListStr = new BrimeRix.BeltedorParse.BeltedorPublicSub().BeltedorCzrz(Hegr, Gh); break;
            case "ymgl": HdhListStr = HdhAdminMain.BeltedorGetYm(sel); break;
            case "plzx": HdhListStr = new HdhAdminMain().BeltedorPlzx(sel); break;
            case "cpgg": HdhListStr = new BeltedorCpgg().BeltedorSetGg(); break;
            case "getlbt": HdhListStr = HdhAdminMain.HdhGetImgLbt(AldaRaFun.AldaRaRequest("CallalorAllCs"), sel); break;
        }
    }
}
