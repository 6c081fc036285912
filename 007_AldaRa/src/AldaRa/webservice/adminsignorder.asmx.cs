/*
 * Serves script-callable web methods that list, add or update, ship, audit, delete and search
 * customer sign-order rows. Each method binds its parameters from the request into entity objects
 * and writes a JSON reply through AldaRaOver. The constructor runs a login check when the service
 * object is created, and the methods share the fields it sets up: heKhqd is bound by requestValue,
 * heKhxx is loaded by customer id, and heRequest carries paging and customer-id values. Writes are
 * SQL strings built with the AllVar.SjkQz() table prefix, with text values passed through SqlText,
 * and multi-statement changes go to ExecuteMoreCmd as one list. Every successful save, ship or
 * audit also inserts a CallalorShjl history row with module 4 and the order id, holding the old
 * and new state names.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhCrm;
using TalraRa.BeltedorEnum;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using TalraRa.BeltedorModel;
using BrimeRix.HdhAdmin;
using AldaRaSub;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;
using System.Web.Services;
using BrimeRix.BeltedorAdmin;

namespace AldaRa.webservice
{
    /// <summary>
    /// adminsignorder 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://www.webcms.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    [System.Web.Services.Protocols.SoapDocumentService(RoutingStyle = System.Web.Services.Protocols.SoapServiceRoutingStyle.RequestElement)]
    public class adminsignorder : System.Web.Services.WebService
    {
        /// <summary>
        /// Shared by every method for the rights checks, for the session admin fields (Admin,
        /// Admin_Xm, Lxdh) and for entity loads; the constructor sets CallalorPcMb on it and then
        /// checks login with it.
        /// </summary>
        GetBeltedor Gh = new GetBeltedor();        
        /// <summary>
        /// Customer row. HdhSignorderSave loads it by heRequest.ParaKhid to read CallalorGjr and
        /// CallalorKhmc; HdhSignorderDelete only sets its CallalorCgcs.
        /// </summary>
        BeltedorEnCallalorKhxx heKhxx = new BeltedorEnCallalorKhxx();
        /// <summary>
        /// Sign-order entity that HdhSignorderSave and HdhSignorderDelete bind from the request.
        /// HdhSignorderSearch declares a local of the same name instead.
        /// </summary>
        BeltedorEnCallalorKhqd heKhqd = new BeltedorEnCallalorKhqd();
        /// <summary>
        /// Holds the paging parameters for HdhSignorderMain and the customer id (ParaKhid) that
        /// HdhSignorderSave uses to load heKhxx.
        /// </summary>
        BeltedorEnCrmRequest heRequest = new BeltedorEnCrmRequest();

        public adminsignorder()
        {
            // This flag is set before the login check runs, and HdhSignorderMain sets it again on
            // its own local instance.
            Gh.SetValue("CallalorPcMb", "y");
            // When the check returns false, a failure JSON with the not-logged-in text is written
            // through AldaRaOver.
            if (!TalraRa.BeltedorModel.BeltedorGetFun.FunAdminLogin(Gh))
            {
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil. A null input returns null, which string concatenation then
            // inserts as an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// 客户签单主页（网盘页面响应）
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void HdhSignorderMain()
        {
            BeltedorEnGlobalRequset eGlobalRequset = new BeltedorEnGlobalRequset();
            // Binds the paging and filter values from the request before the page SQL is built
            // from them.
            heRequest.requestValue();
            // This local Gh, not the field the constructor checked, is what the paging SQL builder
            // receives.
            GetBeltedor Gh = new GetBeltedor();
            Gh.SetValue("CallalorPcMb", "y");
            int allCount = 0;
            // The builder returns the SQL for one page and reports the total row count through
            // allCount. Only the page rows are fetched here.
            DataTable dtResult = AldaRaData.GetDataTable(BeltedorSignorder.BeltedorSignorderMainGetSqlPage(heRequest, Gh, out allCount));
            // Wraps the total and the page rows in the layui table format, with code "0".
            AldaRaFun.AldaRaOver((AldaRaJson.LayuiData(allCount, dtResult, "0", "")).ToString());
        }

        /// <summary>
        /// 客户签单新增/更新 
        /// </summary>
        [WebMethod(EnableSession = true)]
        [System.Web.Services.Protocols.HttpMethod()]
        public void HdhSignorderSave()
        {
            // Binds the posted order fields. CallalorQdid decides the branch below: a positive id
            // updates that order, zero or less inserts a new one.
            heKhqd.requestValue();
            List<string> allSqlCommand = new List<string>();
            string infor = "";
            int reint = 0;
            string strResult = "";
            string log = "";
            // A positive customer id in the posted order overrides the request's ParaKhid, so
            // heKhxx below is loaded for the customer the order names.
            if (heKhqd.CallalorKhid > 0) { heRequest.ParaKhid = heKhqd.CallalorKhid; }
            // Loads the customer so that its follow-up person (CallalorGjr) can serve both as a
            // default and as an ownership check in the rights tests below.
            heKhxx.setValue(Gh, heRequest.ParaKhid);
            heKhqd.CallalorLrry = Gh.GhCallalorBeltedor.Glcy.Admin;
            // A follow-up value shorter than 3 characters, including an empty one, is replaced by
            // the customer's CallalorGjr.
            if (heKhqd.CallalorGjyw.Length < 3) { heKhqd.CallalorGjyw = heKhxx.CallalorGjr; }
            // CallalorShsj and CallalorShry are set to the current time and admin here. On insert
            // they feed the history row; the update SQL ignores them and clears both columns.
            heKhqd.CallalorShsj = DateTime.Now.ToString();
            heKhqd.CallalorShry = Gh.GhCallalorBeltedor.Glcy.Admin;
            //录入信息
            if (heKhqd.CallalorLrsj.Trim().Length < 4) { heKhqd.CallalorLrsj = DateTime.Now.ToString(); heKhqd.CallalorLrry = Gh.GhCallalorBeltedor.Glcy.Admin; }
            // An existing order is edited only by an admin holding one of three rights keys, or by
            // the customer's own follow-up person.
            if (heKhqd.CallalorQdid > 0)
            {
                // Each key unlocks a different part of the update: khqdxg the detail columns,
                // qdjebg the amounts. khqdsh alone only resets the audit state.
                bool xgGjr = TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdxg");
                bool shGjr = TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdsh");
                bool qdjebg = TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qdjebg");
                if (xgGjr || shGjr || qdjebg || Gh.GhCallalorBeltedor.Glcy.Admin.Equals(heKhxx.CallalorGjr))
                {
                    BeltedorEnCallalorKhqd HdhEnCallalorKhqd_old = new BeltedorEnCallalorKhqd();
                    HdhEnCallalorKhqd_old.setValue(Gh, heKhqd.CallalorQdid);
                    // The outstanding amount is the new order amount minus the amount already
                    // received in the stored row. The received amount posted with the request is
                    // not used. Example: new Qdje 1000 and stored Ysje 300 give Zqje 700.
                    heKhqd.CallalorZqje = heKhqd.CallalorQdje - HdhEnCallalorKhqd_old.CallalorYsje;//未结金额
                    // The statement always clears the audit person and time and sets the state to
                    // 在跟, so any edit sends the order back for audit. The detail columns are
                    // included only for khqdxg or the follow-up person, and Qdje/Zqje only for
                    // qdjebg, so an edit with shGjr alone changes nothing but the audit fields.
                    strResult = @"update "+AllVar.SjkQz()+@"CallalorKhqd  set 
                    CallalorShry = ''
                    ,CallalorShsj = null
                    "+ ((xgGjr || Gh.GhCallalorBeltedor.Glcy.Admin.Equals(heKhxx.CallalorGjr)) ? @"
                    ,CallalorKhid = '" + heKhqd.CallalorKhid.ToString() + @"'
                    ,CallalorKhlxr = '" + SqlText(heKhqd.CallalorKhlxr) + @"'
                    ,CallalorQdxm = '" + SqlText(heKhqd.CallalorQdxm) + @"'
                    ,CallalorQdlsh = '" + SqlText(heKhqd.CallalorQdlsh) + @"'
                    ,CallalorXdrq = '" + SqlText(heKhqd.CallalorXdrq) + @"'
                    ,CallalorJdrq = '" + SqlText(heKhqd.CallalorJdrq) + @"'
                    ,CallalorGjyw = '" + SqlText(heKhqd.CallalorGjyw) + @"'
                    ,CallalorSkjzrq = '" + SqlText(heKhqd.CallalorSkjzrq) + @"'
                    ,CallalorHtid = '" + heKhqd.CallalorHtid.ToString() + @"'
                    "
                            : "")+@"
                    "+ ( qdjebg ? @"
                    ,CallalorQdje = "+heKhqd.CallalorQdje.ToString()+@"
                    ,CallalorZqje = "+heKhqd.CallalorZqje.ToString()+@"
                    " : "" )+@"

                    ,CallalorShzt = '"+((int)BeltedorQdzt.在跟).ToString()+@"'

                    where CallalorQdid=" + heKhqd.CallalorQdid.ToString();
                    allSqlCommand.Add(strResult);
                    // The list holds a single statement; a result above zero is taken as success
                    // and drives the reply and the log at the end.
                    reint = AldaRaData.ExecuteMoreCmd(allSqlCommand);
                    if (reint > 0)
                    {
                        infor = "客户签单修改或处理成功！";
                        log = string.Format("{0}操作了客户“{1}”的于{3}反映的关于【{2}】客户签单", Gh.GhCallalorBeltedor.Glcy.Admin_Xm, heKhxx.CallalorKhmc, heKhqd.CallalorQdxm, DateTime.Now.ToString());

                        // History row for the edit. The old state name comes from the stored row;
                        // the new one comes from heKhqd.CallalorShzt as bound from the request,
                        // not from the 在跟 written above.
                        BeltedorEnCallalorShjl HdhEnCallalorShjl_add = new BeltedorEnCallalorShjl();
                        HdhEnCallalorShjl_add.CallalorShmk = 4;
                        HdhEnCallalorShjl_add.CallalorSsid = heKhqd.CallalorQdid;
                        HdhEnCallalorShjl_add.CallalorShsj = heKhqd.CallalorShsj;
                        HdhEnCallalorShjl_add.CallalorSqzt = AldaRaFun.AldaRaObjectToString(Enum.GetName(typeof(BeltedorQdzt), HdhEnCallalorKhqd_old.CallalorShzt));
                        HdhEnCallalorShjl_add.CallalorShzt = AldaRaFun.AldaRaObjectToString(Enum.GetName(typeof(BeltedorQdzt), heKhqd.CallalorShzt));
                        HdhEnCallalorShjl_add.CallalorShr = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                        HdhEnCallalorShjl_add.CallalorShrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                        HdhEnCallalorShjl_add.CallalorShrdh = Gh.GhCallalorBeltedor.Glcy.Lxdh;
                        // The note records the stored amount next to the posted one, e.g.
                        // 原金额1000现在金额1200.
                        HdhEnCallalorShjl_add.CallalorShsm = "原金额" + HdhEnCallalorKhqd_old.CallalorQdje.ToString() + "现在金额" + heKhqd.CallalorQdje.ToString();
                        HdhEnCallalorShjl_add.insertValue(HdhEnCallalorShjl_add);
                    }
                    else
                    {
                        // The failure message has the generated SQL appended, and it goes to the
                        // caller through JsonFail.
                        infor = "客户签单修改失败！" + strResult;
                    }
                }
                else
                {
                    infor = "没有操作权限，修改失败 ！";
                }
            }
            else
            {
                // Insert needs the khqdlr right or the customer's follow-up person; otherwise the
                // no-rights message is returned.
                if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdlr") || Gh.GhCallalorBeltedor.Glcy.Admin.Equals(heKhxx.CallalorGjr)) //检查是否有录入的权限
                {
                    // Duplicate guard: the insert proceeds only when this customer has no order
                    // with the same serial number (CallalorQdlsh).
                    strResult = "select count(1) from "+AllVar.SjkQz()+"CallalorKhqd where CallalorKhid=" + heKhqd.CallalorKhid.ToString() + " and CallalorQdlsh='" + SqlText(heKhqd.CallalorQdlsh) + "'";
                    if(AldaRaData.CountCmd(strResult).Equals(0))
                    {
                        List<string> allSqlCommand_add = new List<string>();
                        // For a new order the outstanding amount uses the posted received amount:
                        // Qdje 1000 and Ysje 300 give Zqje 700.
                        heKhqd.CallalorZqje = heKhqd.CallalorQdje - heKhqd.CallalorYsje;//未结金额
                        // The audit columns are commented out inside the SQL with --, so a new row
                        // gets the database defaults for state, auditor and audit time.
                        strResult = @"
                        insert into "+AllVar.SjkQz()+@"CallalorKhqd
                        (
                        CallalorKhid,CallalorKhlxr,CallalorQdlsh,CallalorXdrq
                        ,CallalorJdrq,CallalorQdje,CallalorYsje,CallalorZqje,CallalorGjyw
                        ,CallalorSkjzrq
                        ,CallalorHtid,CallalorLrry,CallalorLrsj,CallalorBjsm,CallalorQdxm
                        --,CallalorShzt,CallalorShry,CallalorShsj
                        )
                        values(
                        '" + heKhqd.CallalorKhid.ToString() + @"','" + SqlText(heKhqd.CallalorKhlxr) + @"','" + SqlText(heKhqd.CallalorQdlsh) + @"','" + SqlText(heKhqd.CallalorXdrq) + @"'
                        ,'" + SqlText(heKhqd.CallalorJdrq) + @"','" + heKhqd.CallalorQdje.ToString() + @"','" + heKhqd.CallalorYsje.ToString() + @"','" + heKhqd.CallalorZqje.ToString() + @"','" + SqlText(heKhqd.CallalorGjyw) + @"'
                        ,'" + SqlText(heKhqd.CallalorSkjzrq) + @"' 
                        ," + heKhqd.CallalorHtid.ToString() + ",'" + SqlText(heKhqd.CallalorLrry) + "' ,'" + SqlText(heKhqd.CallalorLrsj) + "','" + SqlText(heKhqd.CallalorBjsm) + "','" + SqlText(heKhqd.CallalorQdxm) + @"'
                        --,'" + heKhqd.CallalorShzt.ToString() + @"','" + heKhqd.CallalorShry + @"','" + heKhqd.CallalorShsj + @"'
                        )";
                        allSqlCommand_add.Add(strResult);
                        // Records the order date as the customer's first-deal date only while that
                        // column is still null, so later orders keep the first date.
                        strResult = @"update "+AllVar.SjkQz()+"CallalorKhxx set CallalorSchzrq='" + SqlText(heKhqd.CallalorXdrq) + "' where CallalorSchzrq is null and CallalorKhid=" + heKhqd.CallalorKhid.ToString();
                        allSqlCommand_add.Add(strResult);
                        // Keeps the customer's order counter in step with the insert;
                        // HdhSignorderDelete decrements it.
                        strResult = @"update "+AllVar.SjkQz()+"CallalorKhxx set CallalorQdzs=CallalorQdzs+1 where CallalorKhid=" + heKhqd.CallalorKhid.ToString();
                        allSqlCommand_add.Add(strResult);
                        strResult = @"update "+AllVar.SjkQz()+"CallalorKhxx set CallalorKhlx=1 where (CallalorQdzs>0 or CallalorHtzs>0) and CallalorKhid=" + heKhqd.CallalorKhid.ToString() + " and CallalorKhlx=1 ";
                        allSqlCommand_add.Add(strResult);
                        // The insert and the customer updates go as one list; only a positive
                        // result counts as success.
                        reint = AldaRaData.ExecuteMoreCmd(allSqlCommand_add);
                        if (reint > 0)
                        {
                            // Recovers the new order id as the highest id with this customer and
                            // serial number, a pair the duplicate guard above kept unique; the
                            // values are passed as @p0/@p1 parameters.
                            heKhqd.CallalorQdid = AldaRaData.CountCmd("select max(CallalorQdid) from " + AllVar.SjkQz() + "CallalorKhqd where CallalorKhid=@p0 and CallalorQdlsh=@p1", heKhqd.CallalorKhid, heKhqd.CallalorQdlsh);
                            heKhqd.CallalorShzt = (int)BeltedorQdzt.待审; // the insert leaves the state to its default
                            infor = "新增录入客户签单成功！";
                            log = string.Format("{0}于{1}录入了客户“{2}”关于【{3}】客户签单", Gh.GhCallalorBeltedor.Glcy.Admin_Xm, heKhqd.CallalorLrsj, heKhxx.CallalorKhmc, heKhqd.CallalorQdxm);

                            BeltedorEnCallalorShjl HdhEnCallalorShjl_add = new BeltedorEnCallalorShjl();
                            HdhEnCallalorShjl_add.CallalorShmk = 4;
                            HdhEnCallalorShjl_add.CallalorSsid = heKhqd.CallalorQdid;
                            HdhEnCallalorShjl_add.CallalorShsj = heKhqd.CallalorShsj;
                            // Both state names are the same on insert because no earlier state
                            // exists.
                            HdhEnCallalorShjl_add.CallalorSqzt = Enum.GetName(typeof(BeltedorQdzt), heKhqd.CallalorShzt);
                            HdhEnCallalorShjl_add.CallalorShzt = Enum.GetName(typeof(BeltedorQdzt), heKhqd.CallalorShzt);
                            // CallalorShry was set to the admin login earlier, so the history
                            // row's Shr holds the login while Shrxm holds the display name.
                            HdhEnCallalorShjl_add.CallalorShr = heKhqd.CallalorShry;
                            HdhEnCallalorShjl_add.CallalorShrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                            HdhEnCallalorShjl_add.CallalorShrdh = Gh.GhCallalorBeltedor.Glcy.Lxdh;
                            HdhEnCallalorShjl_add.CallalorShsm = "本次签单金额" + heKhqd.CallalorQdje.ToString();
                            HdhEnCallalorShjl_add.insertValue(HdhEnCallalorShjl_add);
                        }
                        else
                        {
                            infor = "新增录入客户签单失败！" + strResult;
                        }
                    }
                    else
                    {
                        infor = "客户签单重复录入！";
                    }
                }
                else
                {
                    infor = "没有操作权限，新增客户签单失败 ！";
                }
            }
            // Both branches fill infor; the log line is written only after a successful write,
            // with the log text built in that branch.
            if (reint > 0)
            {
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户签单).ToString(), log, "", "0");
                strResult = AldaRaJson.JsonSuccess(infor);
            }
            else
            {
                strResult = AldaRaJson.JsonFail(infor);
            }
            AldaRaFun.AldaRaOver(strResult);
        }

        

        /// <summary>
        /// 客户签单 发货操作 （提交翻页页面）
        /// </summary>
        [WebMethod(EnableSession = true)]
        [System.Web.Services.Protocols.HttpMethod()]
        public void HdhSendGoods()
        {
            // heKhqd_para holds the posted shipping values; eKhqd_old is loaded from the database
            // only once validation passes, so the history row can show the previous shipping
            // state.
            BeltedorEnCallalorKhqd heKhqd_para = new BeltedorEnCallalorKhqd();
            BeltedorEnCallalorKhqd eKhqd_old = new BeltedorEnCallalorKhqd();
            heKhqd_para.requestValue();
            string strResult = "";
            int reint = 0;

            // An order id of 0, including a missing one, stops here with the parameter error, and
            // reint stays 0, so the reply is a failure.
            if (heKhqd_para.CallalorQdid.Equals(0))
            {
                strResult = "签单参数错误！";
            }
            else
            {
                // Marking an order as shipped requires a valid date; any other state clears the
                // courier fields and stores the text "null" as a marker for the date.
                if (heKhqd_para.CallalorFhzt.Equals((int)BeltedorFhzt.已发货))
                {
                    if (!AldaRaFun.AldaRaIsDate(heKhqd_para.CallalorFhsj)) { strResult = "发货日期不准确！"; }
                }
                else
                {
                    heKhqd_para.CallalorFhsj = "null"; heKhqd_para.CallalorKtgs = ""; heKhqd_para.CallalorKtdh = ""; heKhqd_para.CallalorFhsm = "";
                }
                // An empty strResult means validation passed; a message set above skips the
                // update.
                if (strResult.Length.Equals(0))
                {
                    eKhqd_old.setValue(Gh, heKhqd_para.CallalorQdid);
                    // The "null" marker becomes an unquoted SQL NULL, while a real date is quoted
                    // and escaped.
                    reint = AldaRaData.ExecuteCmd(@"update "+AllVar.SjkQz()+@"CallalorKhqd 
                    set 
                         CallalorFhzt=" + heKhqd_para.CallalorFhzt.ToString() + @",  --发货状态
                         CallalorFhsj=" + (heKhqd_para.CallalorFhsj.Equals("null") ? "null" : "'" + SqlText(heKhqd_para.CallalorFhsj) + "'") + @",  --发货时间
                         CallalorKtgs='" + SqlText(heKhqd_para.CallalorKtgs) + @"',  --快递公司
                         CallalorKtdh='" + SqlText(heKhqd_para.CallalorKtdh) + @"',  --快递单号
                         CallalorFhsm='" + SqlText(heKhqd_para.CallalorFhsm) + @"'  --发货说明
                    where CallalorQdid=" + heKhqd_para.CallalorQdid.ToString());
                    if (reint > 0)
                    {
                        strResult = "发货处理完成！";
                    }
                    else { strResult = "发货处理失败！"; }
                }
            }
            // Shipping has its own history row: both state names come from BeltedorFhzt, and Shr
            // holds the admin login rather than the display name.
            if (reint > 0)
            {
                strResult = AldaRaJson.JsonSuccess(strResult);
                BeltedorEnCallalorShjl HdhEnCallalorShjl_add = new BeltedorEnCallalorShjl();
                HdhEnCallalorShjl_add.CallalorShmk = 4;
                HdhEnCallalorShjl_add.CallalorSsid = heKhqd_para.CallalorQdid;
                HdhEnCallalorShjl_add.CallalorShsj = DateTime.Now.ToString();
                HdhEnCallalorShjl_add.CallalorSqzt = Enum.GetName(typeof(BeltedorFhzt), eKhqd_old.CallalorFhzt);
                HdhEnCallalorShjl_add.CallalorShzt = Enum.GetName(typeof(BeltedorFhzt), heKhqd_para.CallalorFhzt);
                HdhEnCallalorShjl_add.CallalorShr = Gh.GhCallalorBeltedor.Glcy.Admin;
                HdhEnCallalorShjl_add.CallalorShrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                HdhEnCallalorShjl_add.CallalorShrdh = Gh.GhCallalorBeltedor.Glcy.Lxdh;
                // The "null" marker also picks the note: cancelling shipment gives 取消发货状态,
                // otherwise the shipping date is recorded.
                HdhEnCallalorShjl_add.CallalorShsm = heKhqd_para.CallalorFhsj.Equals("null") ? "取消发货状态" : "发货时间：" + heKhqd_para.CallalorFhsj;
                HdhEnCallalorShjl_add.insertValue(HdhEnCallalorShjl_add);
            }
            else
            {
                strResult = AldaRaJson.JsonFail(strResult);
            }
            AldaRaFun.AldaRaOver(strResult);
        }

        /// <summary>
        /// 客户签单 审核操作 （提交翻页页面）
        /// </summary>
        [WebMethod(EnableSession = true)]
        [System.Web.Services.Protocols.HttpMethod()]
        public void HdhSignorderAudit()
        {
            BeltedorEnCallalorKhqd heKhqd_para = new BeltedorEnCallalorKhqd();
            BeltedorEnCallalorKhqd eKhqd_old = new BeltedorEnCallalorKhqd();
            heKhqd_para.requestValue();
            string strResult = "";
            int reint = 0;
            
            // A zero order id fails with the audit parameter error, and no update or history row
            // follows.
            if (heKhqd_para.CallalorQdid.Equals(0))
            {
                strResult = "签单审核参数错误！";
            }
            else
            {
                // The stored row is read before the update, so the history row can name the
                // previous state.
                eKhqd_old.setValue(Gh, heKhqd_para.CallalorQdid);
                if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdsh")) heKhqd_para.CallalorShzt = eKhqd_old.CallalorShzt; // the page shows the state read-only without audit rights
                // Every audit stamps the current time and the admin display name, even when the
                // state is kept unchanged by the rule below.
                heKhqd_para.CallalorShsj = DateTime.Now.ToString();
                heKhqd_para.CallalorShry = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                // The remark (CallalorBjsm) is overwritten with the posted value on every audit.
                reint = AldaRaData.ExecuteCmd(@"update "+AllVar.SjkQz()+@"CallalorKhqd set 
                         CallalorShry='" + SqlText(heKhqd_para.CallalorShry) + @"', 
                         CallalorShsj='" + heKhqd_para.CallalorShsj + @"', 
                         CallalorBjsm='" + SqlText(heKhqd_para.CallalorBjsm) + @"',  --备注说明
                         CallalorShzt=" + heKhqd_para.CallalorShzt.ToString() + @"  --审核状态
                         where CallalorQdid=" + heKhqd_para.CallalorQdid.ToString() + @"
                         ");
                if (reint > 0)
                {
                    BeltedorEnCallalorShjl HdhEnCallalorShjl_add = new BeltedorEnCallalorShjl();
                    HdhEnCallalorShjl_add.CallalorShmk = 4;
                    HdhEnCallalorShjl_add.CallalorSsid = heKhqd_para.CallalorQdid;
                    HdhEnCallalorShjl_add.CallalorShsj = heKhqd_para.CallalorShsj;
                    // Old and new state names come from BeltedorQdzt, and the note repeats the new
                    // state name.
                    HdhEnCallalorShjl_add.CallalorSqzt= Enum.GetName(typeof(BeltedorQdzt), eKhqd_old.CallalorShzt);
                    HdhEnCallalorShjl_add.CallalorShzt = Enum.GetName(typeof(BeltedorQdzt), heKhqd_para.CallalorShzt);
                    HdhEnCallalorShjl_add.CallalorShr = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                    HdhEnCallalorShjl_add.CallalorShrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                    HdhEnCallalorShjl_add.CallalorShrdh = Gh.GhCallalorBeltedor.Glcy.Lxdh;
                    HdhEnCallalorShjl_add.CallalorShsm ="本次审核操作成功，当前状态：" + Enum.GetName(typeof(BeltedorQdzt), heKhqd_para.CallalorShzt);
                    HdhEnCallalorShjl_add.insertValue(HdhEnCallalorShjl_add);
                    strResult = "审核成功！";
                }
                else
                {
                    strResult = "审核失败！";
                }
            }
            // strResult carries the Chinese outcome text at this point; it is wrapped as success
            // only when the update touched a row.
            if (reint > 0)
            {
                strResult = AldaRaJson.JsonSuccess(strResult);
                
            }
            else
            {
                strResult = AldaRaJson.JsonFail(strResult);
            }
            AldaRaFun.AldaRaOver(strResult);
        }

        

        /// <summary>
        /// 客户签单删除操作
        /// </summary>
        [WebMethod(EnableSession = true)]
        [System.Web.Services.Protocols.HttpMethod()]
        public void HdhSignorderDelete()
        {
            string strResult = "";
            heKhqd.requestValue();//请求参数赋值
            // Deleting needs the khqdsc right; the order id is checked after the right.
            if (TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khqdsc"))
            {
                if (heKhqd.CallalorQdid > 0)
                {
                    List<string> allSqlCommand = new List<string>();
                    // Reloads the whole stored order so its customer id and CallalorHtbh are known
                    // for the counter updates and the log text.
                    heKhqd.setValue(Gh, heKhqd.CallalorQdid);
                    strResult = "delete from "+AllVar.SjkQz()+"CallalorKhqd where CallalorQdid=" + heKhqd.CallalorQdid.ToString();
                    allSqlCommand.Add(strResult);
                    // History rows for the order are removed in the same batch, selected by the
                    // 客户签单 module value and the order id.
                    strResult = "delete from "+AllVar.SjkQz()+"CallalorShjl where CallalorShmk=" + ((int)beltedorShmk.客户签单).ToString() + " and CallalorSsid=" + heKhqd.CallalorQdid.ToString();
                    allSqlCommand.Add(strResult);

                    // The order counter is decremented, and the next statement clamps it back to 0
                    // when it goes negative.
                    strResult = "update "+AllVar.SjkQz()+"CallalorKhxx set CallalorQdzs=CallalorQdzs-1 where CallalorKhid=" + heKhqd.CallalorKhid.ToString();
                    allSqlCommand.Add(strResult);
                    strResult = "update "+AllVar.SjkQz()+"CallalorKhxx set CallalorQdzs=0 where CallalorQdzs<0 and CallalorKhid=" + heKhqd.CallalorKhid.ToString();
                    allSqlCommand.Add(strResult);
                    strResult = "update "+AllVar.SjkQz()+"CallalorKhxx set CallalorKhlx=1 where (CallalorQdzs=0 and CallalorHtzs=0) and CallalorKhid=" + heKhqd.CallalorKhid.ToString() + " and CallalorKhlx=1";
                    allSqlCommand.Add(strResult);

                    // A non-positive batch result is reported with a message that suggests
                    // checking for order detail rows.
                    if (AldaRaData.ExecuteMoreCmd(allSqlCommand) > 0)
                    {
                        // After a successful delete, the customer's remaining order count is
                        // recomputed from the table and written to CallalorCgcs, but only when it
                        // is above zero.
                        if (heKhqd.CallalorKhid > 0)
                        {
                            strResult = "select  count(1) from "+AllVar.SjkQz()+"CallalorKhqd where CallalorKhid=" + heKhqd.CallalorKhid.ToString();
                            heKhxx.CallalorCgcs = AldaRaData.CountCmd(strResult);
                            if(heKhxx.CallalorCgcs>0)
                            {
                                strResult = "update "+AllVar.SjkQz()+"CallalorKhxx set CallalorCgcs=" + heKhxx.CallalorCgcs.ToString() + " where CallalorKhid=" + heKhqd.CallalorKhid.ToString();
                                AldaRaData.ExecuteCmd(strResult);
                            }
                        }
                        strResult = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "删除了客户“" + heKhxx.CallalorKhmc + "”的关于【" + heKhqd.CallalorHtbh + "】的签单信息";
                        BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户签单).ToString(), strResult, "", "0");
                        // Also passes module 4 and the order id to the history entity's
                        // deleteValue.
                        BeltedorEnCallalorShjl HdhEnCallalorShjl_del = new BeltedorEnCallalorShjl();
                        HdhEnCallalorShjl_del.CallalorShmk = 4;
                        HdhEnCallalorShjl_del.CallalorSsid = heKhqd.CallalorQdid;
                        HdhEnCallalorShjl_del.deleteValue(HdhEnCallalorShjl_del);
                        strResult = AldaRaJson.JsonSuccess("删除成功！");
                    }
                    else
                    {
                        strResult = AldaRaJson.JsonFail("删除失败，请检查该签单下是否有签单明细数据！");
                    }
                }
                else
                {
                    strResult = AldaRaJson.JsonFail("参数错误，删除失败");
                }
            }
            else
            {
                strResult = AldaRaJson.JsonFail("没有删除操作权限，删除失败");
            }
            AldaRaFun.AldaRaOver(strResult);
        }


        /// <summary>
        /// C客户签单信息查找（网盘页面提交）
        /// </summary>
        [WebMethod(EnableSession = true)]
        [System.Web.Services.Protocols.HttpMethod()]
        public void HdhSignorderSearch()
        {
            // A local entity here shadows the heKhqd field; only CallalorQdxm (the keyword) and
            // CallalorKhid are read from it.
            BeltedorEnCallalorKhqd heKhqd = new BeltedorEnCallalorKhqd();
            heKhqd.requestValue();
            string strResult;
            // The search runs only when CheckData returns false for the keyword; a true result
            // gives the query parameter error.
            if (!AldaRaSub.websafe.CheckData(heKhqd.CallalorQdxm))
            {
                string strSql = BeltedorEnCallalorKhqd.getSql(Gh);

                // The keyword is matched as a substring of the order name, the serial number and
                // the customer name; a positive customer id narrows the search further. An empty
                // keyword gives LIKE '%%', which matches every non-null value.
                string strNewSql = "select * from (" + strSql + ")Khqd where (CallalorQdxm like '%" + SqlText(heKhqd.CallalorQdxm) + "%' or CallalorQdlsh like '%" + SqlText(heKhqd.CallalorQdxm) + "%' or CallalorKhmc like '%" + SqlText(heKhqd.CallalorQdxm) + "%') " + (heKhqd.CallalorKhid > 0 ? " and CallalorKhid='" + heKhqd.CallalorKhid.ToString() + "' " : "") + " ";
                // The filtered query is counted first, so the code can tell "no match" apart from
                // "no data".
                int allCount = AldaRaData.CountCmd("select count(*) from (" + strNewSql + ")hdh");
                if (allCount.Equals(0))
                {
                    // With no match, the query falls back to the first 50 rows of the unfiltered
                    // base query. HdhGetPageTopRecord supplies the Top prefix and the Limit
                    // suffix.
                    strNewSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(50, 1, BeltedorMainEnum.BeltedorDataType.Top, 1) + " * from (" + strSql + ")Khqd " + HdhSqlAcsFun.HdhGetPageTopRecord(50, 1, BeltedorMainEnum.BeltedorDataType.Limit, 1);
                }

                using (DataTable dtResult = AldaRaData.GetDataTable(strNewSql))
                {
                    // Because of that fallback, this failure is reached only when the base query
                    // itself returns no rows.
                    if (dtResult.Rows.Count.Equals(0))
                    {
                        strResult = AldaRaJson.JsonFail("没有查找到关于“" + heKhqd.CallalorQdxm + "”的客户签单信息！");
                    }
                    else
                    {
                        strResult = AldaRaJson.JsonSuccess("客户签单信息查找成功", dtResult);
                    }
                }
            }
            else
            {
                strResult = AldaRaJson.JsonFail("查询参数错误！");
            }
            AldaRaFun.AldaRaOver(strResult);
        }
    }
}
