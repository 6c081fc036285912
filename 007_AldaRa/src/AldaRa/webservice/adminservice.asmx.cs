/*
 * Admin web service for after-sales records: it lists, saves (insert or update), deletes and
 * searches them, and returns every result as JSON through AldaRaFun.AldaRaOver. The constructor
 * runs before each web method, sets the "CallalorPcMb" flag on the shared GetBeltedor context and
 * checks the admin login through it. Request data is read into the instance fields by their
 * requestValue calls. SQL is built as strings, with text values passed through SqlText. Permission
 * checks combine named rights from AdminIsDemoIsTrue with whether the current admin is the
 * customer's CallalorGjr. Successful changes write a log entry, and updates or deletes also touch
 * the matching CallalorShjl history rows.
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
using TalraRa.BeltedorEnum;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.BeltedorModel;
using FennoNor;
using TalraRa.PrivaNix.HdhCrm;
using BrimeRix.HdhAdmin;
using BrimeRix.BeltedorAdmin;

namespace AldaRa.webservice
{
    /// <summary>
    /// adminservice 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://www.cmsvendor.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class adminservice : System.Web.Services.WebService
    {
        /// <summary>
        /// Shared per-instance context: the constructor prepares it, and the permission checks,
        /// entity loads and log writes in the save, delete and search methods read the current
        /// admin from it.
        /// </summary>
        TalraRa.PrivaNix.GetBeltedor Gh = new TalraRa.PrivaNix.GetBeltedor();
        /// <summary>
        /// Customer record loaded in HdhServiceSave from the resolved customer id. Its name goes
        /// into log text, and its CallalorGjr decides insert permission.
        /// </summary>
        TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhxx heKhxx = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhxx();
        TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhsh heKhsh = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhsh();
        /// <summary>
        /// Holds the request's ParaKhid, which HdhServiceSave prefers over the customer id posted
        /// with the after-sales form.
        /// </summary>
        TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest heRequest = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest();
        /// <summary>
        /// 构造函数
        /// </summary>
        public adminservice()
        {
            // Set before the login check so that FunAdminLogin works with the same flagged context
            // that later calls use.
            Gh.SetValue("CallalorPcMb", "y");
            //增加通信管理员信息加载判断
            if (!TalraRa.BeltedorModel.BeltedorGetFun.FunAdminLogin(Gh))
            {
                // When the login check fails, a failure JSON is passed to AldaRaOver from inside
                // the constructor, before any web method body runs.
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }
        /// <summary>
        /// SQL 文本转义
        /// </summary>
        private static string SqlText(string value)
        {
            // Turns null into an empty string and doubles each single quote, so the value can sit
            // inside '...' in the built SQL; for example, O'Neil becomes O''Neil.
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// 主页
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhServiceMain()
        {
            // The request values are read into heRequestEx, not the shared heRequest field, so the
            // page query depends only on this call's parameters.
            TalraRa.PrivaNix.BeltedorEnGlobalRequset geRequest = new TalraRa.PrivaNix.BeltedorEnGlobalRequset();
            TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest heRequestEx = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCrmRequest();
            heRequestEx.requestValue();
            // This local context hides the field of the same name, and the flag is set again on it
            // before it is handed to the SQL builder.
            TalraRa.PrivaNix.GetBeltedor Gh = new TalraRa.PrivaNix.GetBeltedor();
            Gh.SetValue("CallalorPcMb", "y");
            int total;
            // The builder returns the page's SQL and sets total through its out parameter. The row
            // count for the whole result then goes to LayuiData with code "0" and an empty
            // message.
            DataTable dt = AldaRaData.GetDataTable(BeltedorService.BeltedorServiceMainGetSqlPage(heRequestEx, Gh, out total));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(total, dt, "0", "").ToString());
        }
        /// <summary>
        /// 售后信息保存
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhServiceSave()
        {
            List<string> list = new List<string>();
            string alerttype = "";
            int res = 0;
            string json;
            string str = "";
            string sql;
            // Both request objects must be filled before the customer id can be resolved below.
            heKhsh.requestValue();
            heRequest.requestValue();
            // A ParaKhid of 0 means no customer was passed that way, so the id posted with the
            // after-sales form is used instead.
            if (heRequest.ParaKhid.Equals(0))
            {
                heRequest.ParaKhid = heKhsh.CallalorKhid;
            }
            heKhxx.setValue(Gh, heRequest.ParaKhid);
            // The recording admin is always the logged-in admin, whatever the request sent.
            heKhsh.CallalorLrry = Gh.GhCallalorBeltedor.Glcy.Admin;
            // A trimmed length under 4 counts as no processing time, so the bare SQL keyword null
            // goes in without quotes. For example, "" or "abc" becomes null. Longer text is
            // escaped and wrapped in quotes, because the SQL below inserts CallalorClsj without
            // quotes of its own.
            if (heKhsh.CallalorClsj.Trim().Length < 4)
            {
                heKhsh.CallalorClsj = "null";
            }
            else
            {
                heKhsh.CallalorClsj = "'" + SqlText(heKhsh.CallalorClsj) + "'";
            }
            // A positive CallalorShid means an existing record is edited. Zero or less means a new
            // one is inserted.
            if (heKhsh.CallalorShid > 0)
            {
                // The stored record is loaded before the update, so its old status and amount can
                // go into the history row after the change.
                TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhsh hetemp = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhsh();
                hetemp.setValue(Gh, heKhsh.CallalorShid);
                TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhxx hetempKhxx = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhxx();
                hetempKhxx.setValue(Gh, hetemp.CallalorKhid);
                // Permission comes from the named rights or from owning the customer of the stored
                // record. The customer id sent in the form is not used for this check.
                if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxxg,shxxcl", false) || Gh.GhCallalorBeltedor.Glcy.Admin.Equals(hetempKhxx.CallalorGjr))
                {
                    sql = @"update " + AllVar.SjkQz() + @"CallalorKhsh  set 
                    CallalorKhid='" + heKhsh.CallalorKhid.ToString() + @"',
                    CallalorCpxh = '" + SqlText(heKhsh.CallalorCpxh) + @"',
                    CallalorKhlxr = '" + SqlText(heKhsh.CallalorKhlxr) + @"',
                    CallalorWtfl = '" + SqlText(heKhsh.CallalorWtfl) + @"',
                    CallalorFgwt = '" + SqlText(heKhsh.CallalorFgwt) + @"',
                    CallalorShbj = '" + heKhsh.CallalorShbj.ToString() + @"',
                    CallalorWtms = '" + SqlText(heKhsh.CallalorWtms) + @"',
                    CallalorFgsj = '" + SqlText(heKhsh.CallalorFgsj) + @"',
                    CallalorClzt = '" + heKhsh.CallalorClzt.ToString() + @"',
                    CallalorClsj = " + heKhsh.CallalorClsj + @",
                    CallalorCljg = '" + SqlText(heKhsh.CallalorCljg) + @"',
                    CallalorClry = '" + SqlText(heKhsh.CallalorClry) + @"',
                    CallalorYwy = '" + SqlText(heKhsh.CallalorYwy) + @"'
                    where CallalorShid=" + heKhsh.CallalorShid.ToString();
                    list.Add(sql);
                    // The single UPDATE is run through the list-based executor. A result of 0, for
                    // example when no row matches CallalorShid, reports failure.
                    res = AldaRaData.ExecuteMoreCmd(list);
                    if (res > 0)
                    {
                        alerttype = "售后信息修改或处理成功！";
                        str = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "操作了客户“" + heKhxx.CallalorKhmc + "”的于" + heKhsh.CallalorFgsj + "反映的关于【" + heKhsh.CallalorFgwt + "】售后信息";
                        BeltedorEnCallalorShjl heShjl = new BeltedorEnCallalorShjl();
                        // Module 3 marks history rows that belong to after-sales records. The
                        // delete method removes rows by this same module and record id.
                        heShjl.CallalorShmk = 3;
                        heShjl.CallalorSsid = heKhsh.CallalorShid;
                        heShjl.CallalorShsj = DateTime.Now.ToString();
                        // Old and new status are stored as the enum member names. Enum.GetName
                        // returns null for a value that is not a defined member.
                        heShjl.CallalorSqzt = Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorClzt), hetemp.CallalorClzt);
                        heShjl.CallalorShzt = Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorOaEnum.BeltedorClzt), heKhsh.CallalorClzt);
                        heShjl.CallalorShr = heKhsh.CallalorClry;
                        heShjl.CallalorShrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                        heShjl.CallalorShrdh = Gh.GhCallalorBeltedor.Glcy.Lxdh;
                        // The note keeps the amount before and after the edit, taken from the
                        // stored record and from the request.
                        heShjl.CallalorShsm = "原金额" + hetemp.CallalorShbj.ToString() + "现在金额" + heKhsh.CallalorShbj.ToString();
                        heShjl.insertValue(heShjl);
                    }
                    else
                    {
                        alerttype = "售后信息修改失败！";
                    }
                }
                else
                {
                    alerttype = "没有操作权限，修改失败 ！";
                }
            }
            else
            {
                // For a new record, permission falls back to owning the customer resolved from
                // ParaKhid or the form.
                if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxlr", false) || Gh.GhCallalorBeltedor.Glcy.Admin.Equals(heKhxx.CallalorGjr))
                {
                    // A record counts as a duplicate when it has the same customer, issue and
                    // reported time. The insert runs only when the count is 0.
                    sql = @"select count(1) from " + AllVar.SjkQz() + @"CallalorKhsh where CallalorKhid=" + heKhsh.CallalorKhid.ToString() + " and CallalorFgwt='" + SqlText(heKhsh.CallalorFgwt) + "' and CallalorFgsj='" + SqlText(heKhsh.CallalorFgsj) + "'";
                    if (AldaRaData.CountCmd(sql).Equals(0))
                    {
                        sql = @"
                        insert into " + AllVar.SjkQz() + @"CallalorKhsh(CallalorKhid,CallalorCpxh,CallalorKhlxr,CallalorWtfl,CallalorFgwt,CallalorShbj,CallalorWtms,CallalorFgsj,CallalorClzt,CallalorClsj,CallalorCljg,CallalorClry,CallalorYwy,CallalorLrry)
                        values('" + heKhsh.CallalorKhid.ToString() + "','" + SqlText(heKhsh.CallalorCpxh) + "','" + SqlText(heKhsh.CallalorKhlxr) + "','" + SqlText(heKhsh.CallalorWtfl) + "','" + SqlText(heKhsh.CallalorFgwt) + "','" + heKhsh.CallalorShbj.ToString() + "','" + SqlText(heKhsh.CallalorWtms) + "','" + SqlText(heKhsh.CallalorFgsj) + "','" + heKhsh.CallalorClzt.ToString() + "'," + heKhsh.CallalorClsj + ",'" + SqlText(heKhsh.CallalorCljg) + "','" + SqlText(heKhsh.CallalorClry) + "','" + SqlText(heKhsh.CallalorYwy) + "','" + SqlText(heKhsh.CallalorLrry) + "')";
                        res = AldaRaData.ExecuteCmd(sql);
                        if (res > 0)
                        {
                            alerttype = "新增录入售后信息成功！";
                            str = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + heKhsh.CallalorFgsj + "录入了客户“" + heKhxx.CallalorKhmc + "”关于【" + heKhsh.CallalorFgwt + "】售后信息";
                        }
                        else
                        {
                            // The failure message includes the generated INSERT text.
                            alerttype = "新增录入售后信息失败！" + sql;
                        }
                    }
                    else
                    {
                        // On a duplicate, on a missing permission or when the update branch is
                        // refused, res stays 0, so the shared ending below returns a failure JSON
                        // and writes no log.
                        alerttype = "售后信息重复录入！";
                    }
                }
                else
                {
                    alerttype = "没有操作权限，新增跟单失败 ！";
                }
            }
            // Only when a change succeeded is a log entry of the after-sales log type written,
            // using the text built in the branch that ran.
            if (res > 0)
            {
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户售后).ToString(), str, "", "0");
                json = AldaRaJson.JsonSuccess(alerttype, null);
            }
            else
            {
                json = AldaRaJson.JsonFail(alerttype, null);
            }
            AldaRaFun.AldaRaOver(json);
        }
        /// <summary>
        /// 售后信息删除
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhServiceDelete()
        {
            heKhsh.requestValue();
            string json;
            // Deleting needs the named delete right. Owning the customer is not enough here.
            if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "shxxsc", false))
            {
                if (heKhsh.CallalorShid > 0)
                {
                    // The record is loaded before the DELETE, so its issue text is still there for
                    // the log message afterwards.
                    heKhsh.setValue(Gh, heKhsh.CallalorShid);
                    string str = "";
                    // More than 0 affected rows means the record existed. When it was already gone
                    // the result is 0 and a failure message is sent.
                    if (AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorKhsh where CallalorShid=" + heKhsh.CallalorShid.ToString()) > 0)
                    {
                        str = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "删除了客户“" + heKhxx.CallalorKhmc + "”的关于【" + heKhsh.CallalorFgwt + "】的售后信息";
                        BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户售后).ToString(), str, "", "0");
                        BeltedorEnCallalorShjl heShjl = new BeltedorEnCallalorShjl();
                        heShjl.CallalorShmk = 3;
                        heShjl.CallalorSsid = heKhsh.CallalorShid;
                        // The history rows of the deleted record are removed by module 3 and
                        // record id, the same pair the update path writes.
                        heShjl.deleteValue(heShjl);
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
        /// <summary>
        /// 售后信息查询
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void HdhServiceSearch()
        {
            TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhsh heData = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorKhsh();
            heData.requestValue();
            string json;
            string sqlStr;
            // The text filter applies only when the keyword is not blank and websafe.CheckData
            // returns false for it. Otherwise every after-sales row is listed, still limited by
            // customer when one is given.
            if (heData.CallalorFgwt.Trim().Length > 0 && !websafe.CheckData(heData.CallalorFgwt))
            {
                // One keyword is matched against both the issue and the customer name. The
                // customer condition is joined with "and" here but starts with "where" in the
                // other branch, because this branch already has a WHERE clause.
                sqlStr = @"select * from (" + BeltedorEnCallalorKhsh.getSql(Gh, "") + @")Khsh where (CallalorFgwt like '%" + SqlText(heData.CallalorFgwt) + @"%' or CallalorKhmc like '%" + SqlText(heData.CallalorFgwt) + @"%') " + (heData.CallalorKhid > 0 ? " and CallalorKhid='" + heData.CallalorKhid.ToString() + "' " : "") + @" ";
            }
            else
            {
                sqlStr = @"select * from (" + BeltedorEnCallalorKhsh.getSql(Gh, "") + @")Khsh  " + (heData.CallalorKhid > 0 ? " where CallalorKhid='" + heData.CallalorKhid.ToString() + "' " : "") + @" ";
            }
            using (DataTable dt = AldaRaData.GetDataTable(sqlStr))
            {
                // An empty result is reported as a failure that quotes the keyword. Rows found are
                // returned with the success JSON.
                if (dt.Rows.Count.Equals(0))
                {
                    json = AldaRaJson.JsonFail("没有查找到关于“" + heData.CallalorFgwt + "”的售后信息！", null);
                }
                else
                {
                    json = AldaRaJson.JsonSuccess("售后信息查找成功", dt);
                }
            }
            AldaRaFun.AldaRaOver(json);
        }
    }
}
