using TalraRa.PrivaNix;
using AldaRa.AppCode.BeltedorAdmin;

/// <summary>
/// WeChat screens of the system dispatcher Hdhadmin.aspx: the selectors
/// the system menu links (BrimeRix BeltedorPublicSub.BeltedorControlMenu: 公众平台
/// Hdhadmin.aspx?CallalorDalvobex=gzpt, 互动抽奖 =cjhd; 小程序 =xcx has no handler anywhere). Page_Load calls HdhWechatAdmin
/// after its checks.
/// </summary>
public partial class Admin_Hdhadmin
{
    /// <summary>Builds the screen of selector sel into HdhListStr; false when sel is not a WeChat selector.</summary>
    protected bool HdhWechatAdmin(string sel)
    {
        GetBeltedor Gh = new GetBeltedor();
        BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
        Hegr.requestAdmin(Gh);
        switch (sel)
        {
            case "gzpt": HdhListStr = new QuameNo.HdhAdminGzpt().main(Hegr, Gh); break;
            case "cjhd": HdhListStr = new BeltedorActive().BeltedorBigScreenLuckyDraw(sel); break;
            default: return false;
        }
        return true;
    }
}
