/*
 * Web service with two placeholder methods: HelloWorld returns a fixed greeting, and getworktips
 * ignores lx and always returns an empty string.
 */
using TalraRa;
using TalraRa.HdhData;
using TalraRa.HdhData.HdhCrm;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.HdhCrm;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorEnum.HdhCrmEnum;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using TalraRa.HdhFun;
using TalraRa.HdhFun.HdhWinKhxxFun;
using TalraRa.HdhFun.HdhWinOaFun;
using TalraRa.HdhMode;
using TalraRa.BeltedorModel;
using PrideRen.HdhMan;
using PrideRen.HdhMod;
using BrimeRix.HdhAdmin;
using BrimeRix.HdhLatin;
using BrimeRix.HdhWork;
using AldaRaSub;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Web.Services;
using static System.Net.Mime.MediaTypeNames;

namespace AldaRa.webservice
{
    /// <summary>
    /// getcrmdata 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class getcrmdata : System.Web.Services.WebService
    {

        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        /// <summary>
        /// 客户详情-关联工作协助与工作日志
        /// </summary>
        [WebMethod(EnableSession = true)]
        [System.Web.Services.Protocols.HttpMethod()]
        public string getworktips(int lx)
        {
            // The lx argument is never read, and the method returns no data whatever value is
            // passed.
            return "";
        }

    }
}
