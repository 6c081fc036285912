/*
 * Web service endpoints for finance income and expense records kept in CallalorCwsz: a paged list,
 * a save that inserts or updates, and a delete that first reverses the amounts a confirmed receipt
 * had added to linked records. Every instance runs the admin login check in its constructor before
 * any endpoint runs. Each endpoint fills the shared entity fields from the request with
 * requestValue, checks permission codes through BeltedorAdminMain.AdminIsDemoIsTrue, and ends by
 * passing one JSON string to AldaRaFun.AldaRaOver.
 */
using AldaRa.webservice.handler;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhCrm;
using TalraRa.BeltedorModel;
using BrimeRix.HdhAdmin;
using AldaRaSub;
using PrivaNix = TalraRa.PrivaNix;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using BeltedorModel = TalraRa.BeltedorModel;

namespace AldaRa.webservice
{
    /// <summary>
    /// adminfinance 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://cms.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    [SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]//SOAP格式传输数据
    public class adminfinance : System.Web.Services.WebService
    {
        private PrivaNix.GetBeltedor Gh = new PrivaNix.GetBeltedor();
        private BeltedorEnCallalorKhxx heKhxx = new BeltedorEnCallalorKhxx();
        private BeltedorEnCrmRequest heRequest = new BeltedorEnCrmRequest();
        private BeltedorEnCallalorCwsz HeCwsz = new BeltedorEnCallalorCwsz();

        /// <summary>
        /// Sets CallalorPcMb to "y" on Gh before the login check; if FunAdminLogin fails, a "not
        /// logged in" failure JSON goes to AldaRaOver.
        /// </summary>
        public adminfinance()
        {
            Gh.SetValue("CallalorPcMb", "y");
            if (!BeltedorModel.BeltedorGetFun.FunAdminLogin(Gh))
            {
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }

        [WebMethod(true)]
        public void HdhFinanceMain()
        {
            // On every list call, any negative CallalorZqje in CallalorKhqd is first reset to 0,
            // so the listing never sees a negative value in that column.
            AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorKhqd set CallalorZqje=0 where CallalorZqje<0");

            BeltedorEnGlobalRequset heGlobal = new BeltedorEnGlobalRequset();
            heRequest.requestValue();
            int pageCount = 0;
            // BeltedorFinanceMainGetSqlPage builds the page query from the request values and
            // returns the page count through its out parameter; LayuiData wraps that count and the
            // rows with the code "0".
            DataTable dt = AldaRaData.GetDataTable(BrimeRix.BeltedorAdmin.BeltedorFinance.BeltedorFinanceMainGetSqlPage(heRequest, Gh, out pageCount));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(pageCount, dt, "0", "").ToString());
        }

        /// <summary>
        /// 保存数据，带id的修改
        /// </summary>
        [WebMethod(true), HttpMethod]
        public void HdhFinanceSave()
        {
            HeCwsz.requestValue();
            string results = "";
            bool lanming = false;
            // A CallalorCwid of 0 marks a new record; adding and editing are checked against
            // different comma-separated permission code lists, and lanming records whether the
            // check passed.
            if (HeCwsz.CallalorCwid.Equals(0))
            {
                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszlr,khhtsk,khqdsk", false))
                {
                    lanming = true;
                }
            }
            else
            {
                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszxg,cwshxg,cwszsh,cwqfsz,khqdsk", false))
                {
                    lanming = true;
                }
            }
            if (lanming)
            {

                if (HeCwsz.CallalorCwid.Equals(0))//新增代码
                {
                    // Only new records get CallalorLrsj, as server local time; an edit keeps the
                    // value requestValue produced.
                    HeCwsz.CallalorLrsj = DateTime.Now.ToString();
                }
                // setInsertUpdate's return is read as an affected-row count, and any value above 0
                // counts as success.
                if (HeCwsz.setInsertUpdate(Gh, HeCwsz) > 0)
                {
                    results = AldaRaJson.JsonSuccess("操作成功！");
                }
                else
                {
                    results = AldaRaJson.JsonFail("操作失败！");
                }
            }
            else
            {
                results = AldaRaJson.JsonFail("没有操作权限！");
            }
            AldaRaFun.AldaRaOver(results);
        }

        [WebMethod(true), HttpMethod]
        public void HdhFinanceDelete()
        {
            HeCwsz.requestValue();
            string results = "";
            List<string> cmds = new List<string>();
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cwszsc", false))
            {
                if (HeCwsz.CallalorCwid > 0)
                {
                    // Reloads the record by id, so the amounts and linked ids used for the
                    // reversal are the stored ones, not the request's; the second id check treats
                    // a non-positive id after loading as not found.
                    HeCwsz.setValue(Gh, HeCwsz.CallalorCwid);
                    if (HeCwsz.CallalorCwid > 0)
                    {
                        //收支类型为收款且已确认；客户更新已收款，合同更新已收款金额，订单更新已收款金额
                        if (HeCwsz.CallalorSzlx.Equals(1))
                        {
                            // For a confirmed receipt (CallalorSzlx 1, CallalorSzzt 3),
                            // CallalorSzje is taken back off each linked record that has a
                            // positive id; for example, deleting a receipt of 500 turns a
                            // contract's CallalorYsje of 2000 into 1500 and its CallalorZqje of
                            // 300 into 800.
                            if (HeCwsz.CallalorSzzt.Equals(3))//已确认
                            {
                                if (HeCwsz.CallalorKhid > 0)
                                {
                                    cmds.Add("update " + AllVar.SjkQz() + "CallalorKhxx set CallalorYsk=CallalorYsk-" + HeCwsz.CallalorSzje.ToString() + " where CallalorKhid=" + HeCwsz.CallalorKhid.ToString());
                                }
                                if (HeCwsz.CallalorHtid > 0)
                                {
                                    cmds.Add("update " + AllVar.SjkQz() + "CallalorKhht set CallalorYsje=CallalorYsje-" + HeCwsz.CallalorSzje.ToString() + ",CallalorZqje=CallalorZqje+" + HeCwsz.CallalorSzje.ToString() + " where CallalorHtid=" + HeCwsz.CallalorHtid.ToString());
                                }
                                if (HeCwsz.CallalorQdid > 0)
                                {
                                    cmds.Add("update " + AllVar.SjkQz() + "CallalorKhqd set CallalorYsje=CallalorYsje-" + HeCwsz.CallalorSzje.ToString() + ",CallalorZqje=CallalorZqje+" + HeCwsz.CallalorSzje.ToString() + " where CallalorQdid=" + HeCwsz.CallalorQdid.ToString());
                                }
                                if (HeCwsz.CallalorShid > 0)
                                {
                                    cmds.Add("update " + AllVar.SjkQz() + "CallalorKhsh set CallalorYsje=CallalorYsje-" + HeCwsz.CallalorSzje.ToString() + " where CallalorShid=" + HeCwsz.CallalorShid.ToString());
                                }
                            }
                            else if (HeCwsz.CallalorSzzt.Equals(2))//待收款更新收款计划
                            {
                                // For a pending receipt (CallalorSzzt 2), only the contract's
                                // CallalorDssk is reduced; no received amounts change.
                                if(HeCwsz.CallalorHtid > 0)
                                {
                                    cmds.Add("update " + AllVar.SjkQz() + "CallalorKhht set CallalorDssk=CallalorDssk-" + HeCwsz.CallalorSzje.ToString() + " where CallalorHtid=" + HeCwsz.CallalorHtid.ToString());
                                }
                            }
                        }
                        // The delete is added last, so it runs after the reversal updates in the
                        // same batch.
                        cmds.Add("delete from " + AllVar.SjkQz() + "CallalorCwsz where CallalorCwid=" + HeCwsz.CallalorCwid.ToString());
                        // A result above 0 counts as success; the log entry and the removal of
                        // review records happen only on that branch.
                        if (AldaRaData.ExecuteMoreCmd(cmds) > 0)
                        {
                            //操作记录表插入数据
                            string content = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于“" + DateTime.Now.ToString() + "”删除了【" + HeCwsz.CallalorSzmc + "】财务收支信息";
                            BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)AldaRaGlobal.HdhLogType.Finance_delete).ToString(), content, "");
                            //财务关联审核记录删除
                            BeltedorEnCallalorShjl test = new BeltedorEnCallalorShjl();
                            // Review records are matched by the finance module type together with
                            // the deleted record's id.
                            test.CallalorShmk = (int)AldaRaGlobal.HdhShstatus.Finance_type;
                            test.CallalorSsid = HeCwsz.CallalorCwid;
                            test.deleteValue(test);
                            results = AldaRaJson.JsonSuccess("删除成功！");
                        }
                        else
                        {
                            results = AldaRaJson.JsonFail("数据异常或之前已经被删除！");
                        }
                    }
                    else
                    {
                        results = AldaRaJson.JsonFail("数据没找到或已经被删除，本次删除失败！");
                    }
                }
                else
                {
                    results = AldaRaJson.JsonFail("参数错误，删除失败");
                }
            }
            else
            {
                results = AldaRaJson.JsonFail("没有删除售后信息的操作权限，删除失败");
            }
            AldaRaFun.AldaRaOver(results);
        }
    }
}
