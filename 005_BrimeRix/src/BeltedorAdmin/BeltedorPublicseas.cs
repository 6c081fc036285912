using TalraRa.PrivaNix;
using TalraRa.BeltedorModel;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using BrimeRix.HdhShare;
using AldaRaSub;
//====================================================================
namespace BrimeRix.BeltedorAdmin
{
    /// <summary>
    /// 公海客户（找单）：没有跟进人的客户，可以抢跟。
    /// The page is the view hdhview/hdhoa/publicseas/BeltedorPublicseasMain.html; it lists its rows through
    /// webservice/admincustomer.asmx/HdhCustomerMain with beltedorKhlx={[garlevex:Khlx]} and grabs a customer with
    /// admincustomer.asmx/HdhCustomerGrab.
    /// </summary>
    public class BeltedorPublicseas
    {
        public string BeltedorPublicseasMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ghkhqg,qzkhqg,ghkhsc", true))
            {
                AldaRaVoid.AldaRaParentClosed("没有操作当前功能的权限！");
            }
            Hegr.BeltedorImortFile = Gh.GhCallalorBeltedor.CallalorSsMl + "hdhview/hdhoa/publicseas/BeltedorPublicseasMain.html";
            AldaRaFun.AldaRaOver(HdhParseHtml.HdhGetFileContentReplaceLabel(Hegr.BeltedorImortFile, Hegr, Gh).Replace("{[garlevex:Khlx]}", ((int)BeltedorKhlx.公海客户).ToString()));
            return "";
        }
    }
}
