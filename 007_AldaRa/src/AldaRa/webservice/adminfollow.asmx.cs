/*
 * Web service endpoints for customer follow-up records kept in CallalorKhgd: a paged list, a
 * customer search, a contact lookup for one customer, a save that inserts or updates a follow-up,
 * and a delete. The constructor runs the admin login check on Gh before any endpoint runs. Save
 * and delete fill the shared heKhgd field from the request, and save also loads the related
 * customer into heKhxx to decide ownership and to cap the next follow-up time. SQL is built by
 * string concatenation, with free-text values passed through SqlText. A successful save or delete
 * writes a Custom_gd entry to the operation log, and every endpoint ends by passing one JSON
 * string to AldaRaFun.AldaRaOver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhCrm;
using AldaRa.webservice.handler;
using FennoNor;
using TalraRa;
using QuameNo;
using PrideRen;
using TorleLor;
using BrimeRix;
using BrimeRix.HdhAdmin;
using BrimeRix.Order;
using BrimeRix.system;
using AldaRaSub;
using PrivaNix = TalraRa.PrivaNix;
using System.Web.Script.Serialization;
using Newtonsoft.Json.Linq;
using System.Web.Services.Protocols;
using Aspose.Cells;
using System.Linq;
using TalraRa.BeltedorModel;
using BeltedorModel = TalraRa.BeltedorModel;

namespace AldaRa.webservice
{
    /// <summary>
    /// adminfollow 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://cms.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class adminfollow : System.Web.Services.WebService
    {
        /// <summary>
        /// Follow-up entity shared by save and delete; each call fills it from the request with
        /// requestValue.
        /// </summary>
        private HdhEnCallalorKhgd heKhgd = new HdhEnCallalorKhgd();
        /// <summary>
        /// Customer entity that save loads by ParaKhid; its CallalorGjr and CallalorXcgjrq drive
        /// the ownership check and the cap on the next follow-up date.
        /// </summary>
        private BeltedorEnCallalorKhxx heKhxx = new BeltedorEnCallalorKhxx();
        private PrivaNix.GetBeltedor Gh = new PrivaNix.GetBeltedor();
        public adminfollow()
        {
            Gh.SetValue("CallalorPcMb", "y");
            if (!BeltedorModel.BeltedorGetFun.FunAdminLogin(Gh))
            {
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal; a null input
        /// returns null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        [WebMethod(EnableSession = true)]
        public void HdhFollowMain()
        {
            BeltedorEnGlobalRequset heGlobal = new BeltedorEnGlobalRequset();
            BeltedorEnCrmRequest heRequest = new BeltedorEnCrmRequest();
            heRequest.requestValue();
            // Declares a local Gh that hides the field, sets the same CallalorPcMb value on it,
            // and uses it only to build the page query.
            PrivaNix.GetBeltedor Gh = new PrivaNix.GetBeltedor();
            Gh.SetValue("CallalorPcMb", "y");
            int pageCount = 0;
            DataTable dt = AldaRaData.GetDataTable(BrimeRix.HdhAdmin.HdhFollow.HdhFollowMainGetSqlPage(heRequest, Gh, out pageCount));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(pageCount, dt, "0", "").ToString());
        }

        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhFollowCustomer()
        {
            BeltedorEnCallalorKhxx heKhxx = new BeltedorEnCallalorKhxx();
            heKhxx.requestValue();
            string results = "";
            // The search runs only when websafe.CheckData returns false for the name; otherwise
            // the reply is a parameter error.
            if (!websafe.CheckData(heKhxx.CallalorKhmc))
            {
                //查找销售自己的
                string sql = @"select * from (
                " + BeltedorEnCallalorKhxx.getSql(Gh, " where CallalorKhmc like '%" + SqlText(heKhxx.CallalorKhmc) + "%' ") + @" 
                and CallalorKhlx=" + ((int)AldaRaGlobal.BeltedorKhlx.Customer).ToString() + @" 
                " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "sykhgl", false) ? " " : " and CallalorGjr='" + Gh.GhCallalorBeltedor.Glcy.Admin + "'") + @"
                )Khxx";
                // The first query matches the name with LIKE among customers of type Customer.
                // Without the "sykhgl" permission it is also limited to customers whose
                // CallalorGjr is the current admin. If the name matches nothing, the query is
                // replaced by all customers in that same scope, so the reply is empty only when
                // that whole scope is empty.
                if (AldaRaData.CountCmd("select count(*) from (" + sql + ")abc").Equals(0))
                {
                    sql = "select * from (" + BeltedorEnCallalorKhxx.getSql(Gh, @" 
                where CallalorKhlx=" + ((int)AldaRaGlobal.BeltedorKhlx.Customer).ToString() + @" 
                " + (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "sykhgl", false) ? " " : " and CallalorGjr='" + Gh.GhCallalorBeltedor.Glcy.Admin + "'") + "") + ")Khxx";
                }
                using (DataTable dtKhxx = AldaRaData.GetDataTable(sql))
                {
                    if (dtKhxx.Rows.Count.Equals(0))
                    {
                        results = AldaRaJson.JsonFail("没有查找到该客户！");
                    }
                    else
                    {
                        results = AldaRaJson.JsonSuccess("客户查找成功", dtKhxx);
                    }
                }
            }
            else
            {
                results = AldaRaJson.JsonFail("查询参数错误！");
            }
            AldaRaFun.AldaRaOver(results);
        }

        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhFollowKhlxr()
        {
            BeltedorEnCallalorKhxx heKhxx = new BeltedorEnCallalorKhxx();
            heKhxx.requestValue();
            string results = "";
            // A missing or zero customer id returns success with no data instead of an error.
            if (heKhxx.CallalorKhid > 0)
            {
                // Contacts are the CallalorHysj rows whose CallalorBdkhid equals the customer id.
                using (DataTable dt = AldaRaData.GetDataTable("select CallalorYh,CallalorXm,CallalorSj from " + AllVar.SjkQz() + "CallalorHysj where CallalorBdkhid=" + heKhxx.CallalorKhid.ToString()))
                {
                    if (dt.Rows.Count > 0)
                    {
                        results = AldaRaJson.JsonSuccess("数据查找成功！", dt);
                    }
                    else
                    {
                        results = AldaRaJson.JsonFail("没有找到客户联系人数据！");
                    }
                }
            }
            else
            {
                results = AldaRaJson.JsonSuccess("数据查找成功！");
            }
            AldaRaFun.AldaRaOver(results);
        }

        /// <summary>
        /// 保存数据，带id的修改
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhFollowSave()
        {
            List<string> cmds = new List<string>();
            string content = "";
            int res = 0;
            string results;
            heKhgd.requestValue();
            // The customer is loaded by ParaKhid, not by CallalorKhid; the ownership checks below
            // compare the two, so a mismatch denies owner-level access.
            heKhxx.setValue(Gh, heKhgd.ParaKhid);
            // The follow-up time is always set to the current server time to the minute; any value
            // from the request is overwritten.
            heKhgd.CallalorGjsj = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            if (string.IsNullOrWhiteSpace(heKhgd.CallalorXcgjsj))
            {
                // With no next follow-up time given, it defaults to two days from now.
                heKhgd.CallalorXcgjsj = DateTime.Now.AddDays(2).ToString();//如果没有请下一次跟进时间，默认给两天
            }
            else
            {
                //增加客户入库时间判断
                if (!string.IsNullOrWhiteSpace(heKhxx.CallalorXcgjrq))
                {
                    // If the requested next time is later than the customer's stored
                    // CallalorXcgjrq and that stored date is still in the future, the stored date
                    // wins. For example, a stored date three days ahead and a request for five
                    // days ahead save three days ahead; if the stored date has passed, the request
                    // is kept. Convert.ToDateTime throws on text it cannot parse.
                    if (Convert.ToDateTime(heKhgd.CallalorXcgjsj) > Convert.ToDateTime(heKhxx.CallalorXcgjrq))
                    {
                        if (Convert.ToDateTime(heKhxx.CallalorXcgjrq) > DateTime.Now)
                        {
                            heKhgd.CallalorXcgjsj = heKhxx.CallalorXcgjrq;//入库时间比计划下次跟进时间小的话，更新计划下次跟进时间等于入库时间
                        }
                    }
                }
            }
            if (heKhgd.CallalorGdid > 0)
            {
                //修改跟踪信息
                bool canEditAll = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khgdxg", false);
                // The caller counts as owner only if the customer loaded, its id equals the
                // follow-up's CallalorKhid, and the current admin is its CallalorGjr.
                bool isOwner = heKhxx.CallalorKhid > 0 && heKhxx.CallalorKhid.Equals(heKhgd.CallalorKhid) && Gh.GhCallalorBeltedor.Glcy.Admin.Equals(heKhxx.CallalorGjr);
                if (canEditAll || isOwner)
                {
                    // Without "khgdxg", the update is also limited to rows of the loaded customer;
                    // text fields go through SqlText and numeric fields are written as quoted
                    // strings.
                    string sql = "update " + AllVar.SjkQz() + "CallalorKhgd  set CallalorKhid='" + heKhgd.CallalorKhid.ToString() + "',CallalorKhlxr='" + SqlText(heKhgd.CallalorKhlxr) + "',CallalorGdfs='" + heKhgd.CallalorGdfs.ToString() + "',CallalorGdjd='" + heKhgd.CallalorGdjd.ToString() + "'" +
                    ",CallalorXcgjsj='" + SqlText(heKhgd.CallalorXcgjsj) + "',CallalorTqtssj='" + heKhgd.CallalorTqtssj.ToString() + "',CallalorBjsm='" + SqlText(heKhgd.CallalorBjsm) + "',CallalorYwgjr='" + SqlText(heKhgd.CallalorYwgjr) + "' " +
                    ",CallalorGjzt='" + heKhgd.CallalorGjzt.ToString() + "' where CallalorGdid=" + heKhgd.CallalorGdid.ToString() + (canEditAll ? "" : " and CallalorKhid=" + heKhxx.CallalorKhid.ToString()) + "";
                    cmds.Add(sql);
                    // The customer's last and next follow-up times are updated in the same batch,
                    // so they stay in step with the follow-up record.
                    sql = "update " + AllVar.SjkQz() + "CallalorKhxx set CallalorGjsj='" + heKhgd.CallalorGjsj + "',CallalorXcgjrq='" + SqlText(heKhgd.CallalorXcgjsj) + "' where CallalorKhid=" + heKhgd.CallalorKhid.ToString() + "";
                    cmds.Add(sql);
                    // Both statements go through ExecuteMoreCmd together, and a result above 0
                    // counts as success.
                    res = AldaRaData.ExecuteMoreCmd(cmds);
                    if (res > 0)
                    {
                        results = "跟单数据修改成功！";
                        content = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "修改了客户“" + heKhxx.CallalorKhmc + "”的跟单信息";
                    }
                    else
                    {
                        results = "跟单数据修改失败！";
                    }
                }
                else
                {
                    results = "没有操作权限，修改失败 ！";
                }
            }
            else
            {
                //增加跟踪信息
                bool canAddAll = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khgdlr", false);
                bool isOwner = heKhxx.CallalorKhid > 0 && heKhxx.CallalorKhid.Equals(heKhgd.CallalorKhid) && Gh.GhCallalorBeltedor.Glcy.Admin.Equals(heKhxx.CallalorGjr);
                if (canAddAll || isOwner)
                {
                    // A new follow-up needs a positive customer id; otherwise the reply is
                    // "incomplete data".
                    if (heKhgd.CallalorKhid > 0)
                    {
                        // A new follow-up with the same customer, next follow-up time and contact
                        // as an existing one is rejected as a duplicate.
                        if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorKhgd where CallalorKhid=" + heKhgd.CallalorKhid.ToString() + " and CallalorXcgjsj='" + SqlText(heKhgd.CallalorXcgjsj) + "' and CallalorKhlxr='" + SqlText(heKhgd.CallalorKhlxr) + "'").Equals(0))
                        {
                            string sql = @"
                        insert into " + AllVar.SjkQz() + @"CallalorKhgd(CallalorKhid,CallalorKhlxr,CallalorGdfs,CallalorGdjd,CallalorXcgjsj,CallalorTqtssj,CallalorBjsm,CallalorYwgjr,CallalorScid,CallalorGjzt)
                        values(" + heKhgd.CallalorKhid.ToString() + ",'" + SqlText(heKhgd.CallalorKhlxr) + "'," + heKhgd.CallalorGdfs.ToString() + "," + heKhgd.CallalorGdjd.ToString() + ",'" + SqlText(heKhgd.CallalorXcgjsj) + "','" + heKhgd.CallalorTqtssj.ToString() + "','" + SqlText(heKhgd.CallalorBjsm) + "','" + SqlText(heKhgd.CallalorYwgjr) + "','" + heKhgd.CallalorScId.ToString() + "','" + heKhgd.CallalorGjzt.ToString() + @"')
                        ";
                            cmds.Add(sql);
                            sql = "update " + AllVar.SjkQz() + "CallalorKhxx set CallalorGjsj='" + heKhgd.CallalorGjsj + "',CallalorXcgjrq='" + SqlText(heKhgd.CallalorXcgjsj) + "' where CallalorKhid=" + heKhgd.CallalorKhid.ToString() + "";
                            cmds.Add(sql);
                            // When the new record names a previous follow-up (CallalorScId above
                            // 0), that record is marked Finish in the same batch; without "khgdlr"
                            // this update is limited to the loaded customer.
                            if (heKhgd.CallalorScId > 0)//如果上次的跟单ID大于的话，修改上次的跟单状态为 已处理完
                            {
                                sql = "update " + AllVar.SjkQz() + "CallalorKhgd set CallalorGjzt=" + ((int)AldaRaGlobal.HdhGdstatus.Finish).ToString() + " where CallalorGdid=" + heKhgd.CallalorScId.ToString() + (canAddAll ? "" : " and CallalorKhid=" + heKhxx.CallalorKhid.ToString());
                                cmds.Add(sql);
                            }
                            res = AldaRaData.ExecuteMoreCmd(cmds);
                            if (res > 0)
                            {
                                results = "新增录入跟单数据成功！";
                                content = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "录入了客户“" + heKhxx.CallalorKhmc + "”的跟单信息";
                            }
                            else
                            {
                                results = "新增录入跟单数据失败！";
                            }
                        }
                        else
                        {
                            results = "跟单数据重复录入！";
                        }
                    }
                    else
                    {
                        results = "数据录入不完整！";
                    }
                }
                else
                {
                    results = "没有操作权限，新增跟单失败 ！";
                }
            }
            // res stays 0 on every denied, duplicate, incomplete or failed branch, so those
            // messages are wrapped as failures and only a successful write is logged.
            if (res > 0)
            {
                //操作记录表插入数据
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)AldaRaGlobal.HdhLogType.Custom_gd).ToString(), content, "");
                results = AldaRaJson.JsonSuccess(results);
            }
            else
            {
                results = AldaRaJson.JsonFail(results);
            }
            AldaRaFun.AldaRaOver(results);
        }

        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhFollowDelete()
        {
            heKhgd.requestValue();
            string results = "";
            // Deleting requires the "khgdsc" permission code, even for the customer's own
            // follow-up owner.
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khgdsc", false))
            {
                if (heKhgd.CallalorGdid > 0)
                {
                    string sql = "delete from " + AllVar.SjkQz() + "CallalorKhgd where CallalorGdid=" + heKhgd.CallalorGdid.ToString();
                    // A result of 0 means no row had that id, and the reply says the data may
                    // already have been deleted.
                    if (AldaRaData.ExecuteCmd(sql) > 0)
                    {
                        string content = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "删除了客户“" + heKhxx.CallalorKhmc + "”的跟单信息";
                        //操作记录表插入数据
                        BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)AldaRaGlobal.HdhLogType.Custom_gd).ToString(), content, "");
                        results = AldaRaJson.JsonSuccess("删除成功！");
                    }
                    else
                    {
                        results = AldaRaJson.JsonFail("数据异常或之前已经被删除！");
                    }
                }
                else
                {
                    results = AldaRaJson.JsonFail("参数错误，删除失败");
                }
            }
            else
            {
                results = AldaRaJson.JsonFail("没有删除跟单的操作权限，删除失败");
            }
            AldaRaFun.AldaRaOver(results);
        }
    }
}
