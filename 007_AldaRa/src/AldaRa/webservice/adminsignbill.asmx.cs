/*
 * Web methods for signed-bill detail rows (CallalorQdmx) of a logged-in administrator: a paged
 * list, a save that inserts or updates, and a delete that also adjusts the parent count and
 * product stock. The constructor sets CallalorPcMb on the shared Gh context and checks the admin
 * login. Each method fills heQdmx or heRequest through requestValue, checks a permission code with
 * AdminIsDemoIsTrue, and writes a JSON reply through AldaRaFun.AldaRaOver. Delete sends its three
 * statements as one batch to ExecuteMoreCmd and writes two log entries only when that batch
 * reports affected rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using AldaRaSub;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorModel;
using FennoNor;
using TalraRa.PrivaNix.HdhCrm;
using BrimeRix.HdhAdmin;
using BrimeRix.BeltedorAdmin;

namespace AldaRa.webservice
{
    /// <summary>
    /// adminsignbill 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://www.cmsvendor.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    // 若要允许使用 ASP.NET AJAX 从脚本中调用此 Web 服务，请取消注释以下行。 
     [System.Web.Script.Services.ScriptService]
    [System.Web.Services.Protocols.SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class adminsignbill : System.Web.Services.WebService
    {
        /// <summary>
        /// Shared context that is checked in the constructor and passed to every permission check,
        /// loader and log call below.
        /// </summary>
        TalraRa.PrivaNix.GetBeltedor Gh = new TalraRa.PrivaNix.GetBeltedor();
        TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhxx heKhxx = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhxx();
        TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest heRequest = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest();
        //签单信息实体类
        TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorQdmx heQdmx = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorQdmx();
        /// <summary>
        /// 构造函数
        /// </summary>
        public adminsignbill()
        {
            Gh.SetValue("CallalorPcMb", "y");
            //增加通信管理员信息加载判断
            if (!TalraRa.BeltedorModel.BeltedorGetFun.FunAdminLogin(Gh))
            {
                // The failure reply is issued during construction, before any web method body
                // runs.
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }
        /// <summary>
        /// 签单界面主页
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void HdhSignbillMain()
        {
            TalraRa.PrivaNix.BeltedorEnGlobalRequset geRequest = new TalraRa.PrivaNix.BeltedorEnGlobalRequset();
            // Uses the instance heRequest and the Gh checked in the constructor for the page
            // query.
            heRequest.requestValue();
            int total;
            // The page SQL builder sets total through out, and LayuiData pairs it with the rows
            // under code "0".
            DataTable dt = AldaRaData.GetDataTable(BeltedorSignbill.BeltedorSignbillMainGetSqlPage(heRequest, Gh, out total));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(total, dt, "0", "").ToString());
        }
        /// <summary>
        /// 增加修改签单明细数据
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhSignbillSave()
        {
            heQdmx.requestValue();
            string json = "";
            bool flag = false;
            // A CallalorMxid of 0 marks a new row needing code "qdmxlr"; any other value is an
            // edit needing "qdmxxg".
            if (heQdmx.CallalorMxid.Equals(0))
            {
                if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdmxlr", false))
                {
                    flag = true;
                }
            }
            else
            {
                if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdmxxg", false))
                {
                    flag = true;
                }
            }
            if (flag)
            {
                if (heQdmx.CallalorMxid.Equals(0))
                {
                    // Only new rows get their entry time stamped here.
                    heQdmx.CallalorLrsj = DateTime.Now.ToString();
                }
                // setInsertUpdate receives the filled entity; a result above 0 is reported as
                // success.
                if (heQdmx.setInsertUpdate(Gh, heQdmx) > 0)
                {
                    json = AldaRaJson.JsonSuccess("操作成功！", null);
                }
                else
                {
                    json = AldaRaJson.JsonFail("操作失败！", null);
                }
            }
            else
            {
                json = AldaRaJson.JsonFail("没有操作权限！", null);
            }
            AldaRaFun.AldaRaOver(json);
        }
        /// <summary>
        /// 签单记录删除之后还需要把对应的产品档案表中对应的库存还原
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhSignbillDelete()
        {
            heQdmx.requestValue();
            string json, str, sql;
            List<string> list = new List<string>();
            // Deleting needs permission code "qdmxsc".
            if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdmxsc", false))
            {
                if (heQdmx.CallalorMxid > 0)
                {
                    // The stored row is loaded first, so CallalorQdid, CallalorGmsl, CallalorSsid
                    // and the names come from the database rather than the request.
                    heQdmx.setValue(Gh, heQdmx.CallalorMxid);
                    // Lowers the detail count on the parent CallalorKhqd row by one.
                    sql = "update " + AllVar.SjkQz() + "CallalorKhqd set CallalorQdmxx=CallalorQdmxx-1 where CallalorQdid=" + heQdmx.CallalorQdid.ToString();
                    list.Add(sql);
                    sql = "delete from " + AllVar.SjkQz() + "CallalorQdmx where CallalorMxid=" + heQdmx.CallalorMxid.ToString();
                    list.Add(sql);
                    // Returns the bought quantity to the product whose CallalorCpid equals
                    // CallalorSsid, e.g. a CallalorGmsl of 5 with stock 10 leaves stock 15.
                    sql = "update " + AllVar.SjkQz() + "CallalorCpdasj set CallalorKcsl=CallalorKcsl+" + heQdmx.CallalorGmsl.ToString() + " where CallalorCpid=" + heQdmx.CallalorSsid.ToString();
                    list.Add(sql);
                    // All three statements go in one ExecuteMoreCmd call, and a result above 0 is
                    // treated as success for the whole batch.
                    if (AldaRaData.ExecuteMoreCmd(list) > 0)
                    {
                        str = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "删除了客户“" + heKhxx.CallalorKhmc + "”中“" + heQdmx.CallalorQdxm + "”签单中的【" + heQdmx.CallalorMxmc + "】信息";
                        BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.签单明细).ToString(), str, "", "0");
                        // A second log entry, under the product-archive log type, records the
                        // stock increase with the current time.
                        str = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "在" + DateTime.Now.ToString() + "删除了“" + heQdmx.CallalorQdxm + "”中的" + heQdmx.CallalorMxmc + "数据，对应产品档案增加库存" + heQdmx.CallalorGmsl.ToString();
                        BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.产品档案).ToString(), str, "", "0");
                        json = AldaRaJson.JsonSuccess("删除成功！", null);
                    }
                    else
                    {
                        json = AldaRaJson.JsonFail("数据异常或之前已经被删除！", null);
                    }
                }
                else
                {
                    json = AldaRaJson.JsonFail("参数错误，删除失败", null);
                }
            }
            else
            {
                json = AldaRaJson.JsonFail("没有删除售后信息的操作权限，删除失败", null);
            }
            AldaRaFun.AldaRaOver(json);
        }

    }
}
