/*
 * Builds the HTML body of the admin OA page for one module, chosen by the CallalorKenbest request
 * value. Page_Load reads the admin login into a GetBeltedor context and marks the context as the
 * PC back end. It then derives the module's base link and runs the GET and POST data checks and
 * HdhRunIsStop. Only after that does it dispatch to the module's entry method. Each branch but the
 * default gets the same request object and context, and the HTML returned by the chosen method
 * ends up in HdhListStr.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Newtonsoft.Json;
using TalraRa;
using TalraRa.HdhCache;
using TalraRa.BeltedorModel;
using TalraRa.HdhPublic;
using TalraRa.HdhHelper;
using TalraRa.HdhDbHelper;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.HdhSys;
using BrimeRix.HdhAdmin;
using AldaRaSub;
using FennoNor;
using BrimeRix.BeltedorAdmin;


namespace AldaRa.Admin
{
    public class hdhoa : System.Web.UI.Page
    {
        /// <summary>
        /// Starts empty and is set once, at the end of Page_Load, to the chosen module's output;
        /// being public, it can be read from outside the class.
        /// </summary>
        public string HdhListStr = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            BeltedorCustomer BeltedorCustomer = new BeltedorCustomer();
            BeltedorPublicseas BeltedorPublicseas = new BeltedorPublicseas();
            StringBuilder strList = new StringBuilder();
            // Carries the request values CallalorKenbest and CallalorType, plus the AdminHref
            // built below, to the module methods that receive it.
            BeltedorEnGlobalRequset HdhRequest = new BeltedorEnGlobalRequset();
            // Context shared by requestAdmin, HdhRunIsStop and the module methods; CallalorPcMb is
            // set on it before any module runs.
            GetBeltedor Gh = new GetBeltedor();
            //获取登录信息
            HdhRequest.requestAdmin(Gh);
            //PC后台
            Gh.SetValue("CallalorPcMb", "y");
            //后台信息    
            string strCallalorKenbest = HdhRequest.CallalorKenbest;//当前目录模块
            // Base link for the selected module, plus CallalorType when one is given.
            string href = "hdhoa.aspx?CallalorKenbest=" + strCallalorKenbest;
            // Example: module "customer" with CallalorType "2" gives
            // hdhoa.aspx?CallalorKenbest=customer&CallalorType=2; a blank or whitespace-only type
            // leaves the base link unchanged.
            if (HdhRequest.CallalorType.Trim().Length > 0)
            {
                HdhRequest.AdminHref = href + "&CallalorType=" + HdhRequest.CallalorType;
            }
            else
            {
                HdhRequest.AdminHref = href;
            }
            //数据检测
            websafe.CheckAllGetData();
            // Both checks run before the switch, so they come ahead of any module code.
            websafe.CheckAllPostData();
            // Called with the shared context after the login and data checks and before dispatch.
            HdhDoDef.HdhRunIsStop(Gh);
            // An unknown or empty module key shows the OA dashboard (BeltedorIndex).
            switch (strCallalorKenbest)
            {
                //客户模块
                case "customer":
                    strList.Append(BeltedorCustomer.BeltedorCustomerMain(HdhRequest, Gh));
                    break;
                //找单模块
                case "publicseas":
                    strList.Append(BeltedorPublicseas.BeltedorPublicseasMain(HdhRequest, Gh));
                    break;
                case "finance":
                    strList.Append(BeltedorFinance.BeltedorFinanceMain(HdhRequest, Gh));
                    break;
                //运单
                case "signbill":
                    // signbill, signorder, goods, follow and finance are called through their type
                    // names, while customer, publicseas, service, contract and sample go through
                    // instances.
                    strList.Append(BrimeRix.BeltedorAdmin.BeltedorSignbill.BeltedorSignbillMain(HdhRequest, Gh));
                    break;
                case "signorder":
                    strList.Append(BrimeRix.BeltedorAdmin.BeltedorSignorder.BeltedorSignorderMain(HdhRequest, Gh));
                    break;
                case "goods":
                    strList.Append(BrimeRix.BeltedorAdmin.BeltedorGoods.BeltedorGoodsMain(HdhRequest, Gh));
                    break;
                case "follow":
                    strList.Append(BrimeRix.HdhAdmin.HdhFollow.HdhFollowMain(HdhRequest, Gh));
                    break;
                case "service"://服务管理
                    BeltedorService BeltedorService = new BeltedorService();
                    strList.Append(BeltedorService.BeltedorServiceMain(HdhRequest, Gh));
                    break;
                case "contract"://合同管理
                    HdhContract HdhContract = new HdhContract();
                    strList.Append(HdhContract.HdhContractMain(HdhRequest, Gh));
                    break;
                case "sample"://样品管理
                    BeltedorSample BeltedorSample = new BeltedorSample();
                    strList.Append(BeltedorSample.BeltedorSampleIndex(HdhRequest, Gh));
                    break;
                default:
                    // Unlike the other branches, only Gh is passed here, not HdhRequest.
                    strList.Append(new BeltedorIndex().BeltedorIndexMain(Gh));
                    break;
            }
            // Whatever the branch appended, empty or not, becomes the page's output string.
            HdhListStr = strList.ToString();
        }
    }
}
