using TalraRa.PrivaNix;
using AldaRa.AppCode;
using PrideRen.Admin;

/// <summary>
/// Content screens of the system dispatcher Hdhadmin.aspx (jobs J22, J35–J37, J40, J42): the
/// selector values the menus and the screens' own links use, plus the 003 screens that only a URL
/// reaches (lmgl, sitemap, tyfl, baidu, bing). Page_Load calls HdhContentAdmin first.
/// </summary>
public partial class Admin_Hdhadmin
{
    /// <summary>Builds the screen of selector sel into HdhListStr; false when sel is not a content selector.</summary>
    protected bool HdhContentAdmin(string sel)
    {
        GetBeltedor Gh = new GetBeltedor();
        BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
        Hegr.requestAdmin(Gh);
        switch (sel)
        {
            case "thnrgl": HdhListStr = HdhAdminLrthsz.HdhMain(Hegr, Gh); break;
            case "scjt": HdhListStr = new HdhAdminMain().HdhJtsc(sel); break;
            case "label": HdhListStr = new HdhAdminPub().AldaRaLabel(sel); break;
            case "lmgl": HdhListStr = new HdhAdminLmgl().HdhMain(Hegr, Gh); break;
            case "sitemap": HdhListStr = new HdhAdminPublic().CreateSitemap(Hegr, Gh); break;
            case "tyfl": HdhListStr = new HdhAdminPublic().TyflTypeAdmin(Hegr, Gh); break;
            case "baidu": HdhListStr = BeltedorAdminSeoSend.BeltedorToBaidu(Hegr, Gh); break;
            case "bing": HdhListStr = BeltedorAdminSeoSend.BeltedorToBing(Hegr, Gh); break;
            default: return false;
        }
        return true;
    }
}
