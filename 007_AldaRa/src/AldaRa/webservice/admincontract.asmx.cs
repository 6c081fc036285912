using System.ComponentModel;
using System.Data;
using System.Web.Services;
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;

namespace AldaRa.webservice
{
    /// <summary>
    /// 合同管理的数据服务：合同列表（hdhview/hdhoa/contract/HdhContractMain.html 的表格，按
    /// BrimeRix.HdhAdmin.HdhContract.HdhContractMainGetSqlPage 分页）。The forms of HdhContract also post to
    /// HdhContractSave, HdhRenewalSave, HdhRenewalAudit and HdhContractXqDelete, which are not written here.
    /// </summary>
    [WebService(Namespace = "http://cms.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class admincontract : System.Web.Services.WebService
    {
        private GetBeltedor Gh = new GetBeltedor();
        public admincontract()
        {
            Gh.SetValue("CallalorPcMb", "y");
            if (!BeltedorGetFun.FunAdminLogin(Gh))
            {
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }

        [WebMethod(EnableSession = true)]
        public void HdhContractMain()
        {
            BeltedorEnCrmRequest heRequest = new BeltedorEnCrmRequest();
            heRequest.requestValue();
            int pageCount;
            DataTable dt = AldaRaData.GetDataTable(BrimeRix.HdhAdmin.HdhContract.HdhContractMainGetSqlPage(heRequest, Gh, out pageCount));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(pageCount, dt, "0", ""));
        }
    }
}
