/*
 * Admin web endpoints for customer records in the CallalorKhxx table and their contacts in
 * CallalorHysj. Each request builds a new instance, so the constructor's login check runs before
 * any WebMethod. A method then fills an entity from the request, loads the stored row, and checks
 * the current admin's permission codes with AdminIsDemoIsTrue. It runs SQL built as strings, with
 * text values passed through SqlText, writes a 客户管理 log entry on success, and hands a JsonSuccess
 * or JsonFail payload to AldaRaOver. Contacts link to a customer through CallalorBdkhid, where 0
 * means unbound, and the customer's CallalorLxrzs count is raised or lowered as contacts are bound
 * or released.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Script.Serialization;
using System.Data;
using AldaRaSub;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrimeRix.BeltedorInterface;
using System.Linq;
using TalraRa.BeltedorModel;
using TalraRa.BeltedorEnum;
using TalraRa.PrivaNix.HdhCrm;

namespace AldaRa.webservice
{
    [WebService(Namespace = "http://www.aldara.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    [System.Web.Services.Protocols.SoapDocumentService(RoutingStyle = System.Web.Services.Protocols.SoapServiceRoutingStyle.RequestElement)]
    public class admincustomer : System.Web.Services.WebService
    {
        /// <summary>
        /// Per-request context shared by every method: the login check, permission checks, the
        /// current admin's Glcy fields used in logs and ownership tests, and the date expressions
        /// for SQL.
        /// </summary>
        GetBeltedor Gh = new GetBeltedor();
        /// <summary>
        /// Filled from the request only in HdhCustomerSave; the other methods build their own
        /// entity instances.
        /// </summary>
        BeltedorEnCallalorKhxx HeKhxx = new BeltedorEnCallalorKhxx();
        public admincustomer()
        {
            Gh.SetValue("CallalorPcMb", "y");
            // A failed login passes a fail payload to AldaRaOver, the same call each endpoint uses
            // to emit its result.
            if (!BeltedorGetFun.FunAdminLogin(Gh))
            {
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }
        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal, for example
        /// O'Neil becomes O''Neil; null turns into an empty string. Numeric fields are concatenated
        /// directly without it.
        /// </summary>
        private static string SqlText(string Value)
        {
            return (Value ?? "").Replace("'", "''");
        }
        /// <summary>
        /// Returns one page of the customer list: the filter comes from the request through
        /// HeCrmRe, DisplayPage is fixed at 1, and the total row count comes back through the out
        /// parameter so LayuiData can report it alongside the rows.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void HdhCustomerMain()
        {
            BeltedorEnGlobalRequset HgsRe = new BeltedorEnGlobalRequset();
            BeltedorEnCrmRequest HeCrmRe = new BeltedorEnCrmRequest();
            HeCrmRe.requestValue();
            int CountAll = 0;
            int DisplayPage = 1;
            // BeltedorCustomerMainGetSqlPage only builds the SQL text and sets CountAll;
            // GetDataTable runs it.
            DataTable DtResult = FennoNor.AldaRaData.GetDataTable(BrimeRix.BeltedorAdmin.BeltedorCustomer.BeltedorCustomerMainGetSqlPage(HeCrmRe, Gh, out CountAll, DisplayPage));

            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(CountAll, DtResult).ToString());

        }
        /// <summary>
        /// Creates a customer when CallalorKhid is 0 and updates it when positive. Either way it
        /// first rejects duplicates, then syncs a contact row from the customer's phone fields.
        /// RowsAffected serves as the success flag throughout: rows updated on the edit path, or
        /// the new id on the insert path.
        /// </summary>
        [HttpMethod]
        [WebMethod(EnableSession = true)]
        public void HdhCustomerSave()
        {
            int RowsAffected = 0;
            string CmdText;
            string ResultData = "";
            HeKhxx.requestValue();
            // The chosen organisation is normalised into a Jgid/Bmid pair using its CallalorJgbm
            // code.
            if (HeKhxx.CallalorJgid > 0)
            {
                BeltedorEnCallalorZzjg zzjg = new BeltedorEnCallalorZzjg();
                zzjg.setValue(HeKhxx.CallalorJgid.ToString(), 1);
                // A three-character code is treated as top level, so the selection stays as Jgid
                // and no department is stored.
                if (zzjg.CallalorJgbm.Length.Equals(3))
                {
                    HeKhxx.CallalorBmid = 0;
                }
                else
                {
                    // For a longer code the chosen unit becomes the department, and the
                    // organisation is reloaded from the first three characters of its code. For
                    // example, code 001002 gives Bmid = id of 001002 and Jgid = id of the unit
                    // coded 001.
                    HeKhxx.CallalorBmid = zzjg.CallalorId;
                    zzjg.setValue(zzjg.CallalorJgbm.Substring(0, 3), 2);
                    HeKhxx.CallalorJgid = zzjg.CallalorId;
                }
            }
            StringBuilder strWhere = new StringBuilder();
            string DepositLog = "";
            BeltedorEnCallalorKhxx CallalorKhxx = new BeltedorEnCallalorKhxx();
            BeltedorAdminMain.AdminIsDemo(Gh, "khxxlr");
            BeltedorEnCallalorHysj HysjNew = new BeltedorEnCallalorHysj();
            if (HeKhxx.CallalorKhid > 0)
            {
                // The duplicate check excludes the record being edited and matches the same
                // CallalorKhmc, or the same CallalorYyzzh when one is given.
                strWhere.Append(" where CallalorKhid<>" + HeKhxx.CallalorKhid.ToString() + (HeKhxx.CallalorKhmc.Trim().Length > 0 || HeKhxx.CallalorYyzzh.Trim().Length > 0 ? " and  (CallalorKhmc='" + SqlText(HeKhxx.CallalorKhmc) + "'" + (HeKhxx.CallalorYyzzh.Trim().Length > 0 ? " or CallalorYyzzh='" + SqlText(HeKhxx.CallalorYyzzh) + "'" : "") + ")" : ""));
                CmdText = "select count(1) from " + AllVar.SjkQz() + "CallalorKhxx " + strWhere.ToString();
                int RecordCount = FennoNor.AldaRaData.CountCmd(CmdText);
                // Any match skips the update, leaving RowsAffected at 0 so the method reports the
                // duplicate failure.
                if (RecordCount.Equals(0))
                {
                    // The stored row is loaded before it is overwritten, so its old CallalorKhsx
                    // and CallalorKhjb can go into the audit record below.
                    CallalorKhxx.setValue(Gh, HeKhxx.CallalorKhid);
                    CmdText = @"
                                    update " + AllVar.SjkQz() + @"CallalorKhxx
                                    set 
                                    CallalorKhmc='" + SqlText(HeKhxx.CallalorKhmc) + @"'
                                    ,CallalorYyzzh='" + SqlText(HeKhxx.CallalorYyzzh) + @"'
                                    ,CallalorLxr='" + SqlText(HeKhxx.CallalorLxr) + @"'
                                    ,CallalorSjh='" + SqlText(HeKhxx.CallalorSjh) + @"'
                                    ,CallalorSsdq='" + SqlText(HeKhxx.CallalorSsdq) + @"'
                                    ,CallalorXxdz='" + SqlText(HeKhxx.CallalorXxdz) + @"'
                                    ,CallalorDzyj='" + SqlText(HeKhxx.CallalorDzyj) + @"'
                                    ,CallalorKhbj='" + SqlText(HeKhxx.CallalorKhbj) + @"'
                                    ,CallalorLxdh='" + SqlText(HeKhxx.CallalorLxdh) + @"'
                                    ,CallalorKhsx='" + SqlText(HeKhxx.CallalorKhsx) + @"'
                                    ,CallalorKhjb='" + HeKhxx.CallalorKhjb.ToString() + @"'
                                    ,CallalorJgid='" + HeKhxx.CallalorJgid.ToString() + @"'
                                    ,CallalorBmid='" + HeKhxx.CallalorBmid.ToString() + @"'
                                    where CallalorKhid=" + HeKhxx.CallalorKhid.ToString() + @"
                                    ";
                    RowsAffected = FennoNor.AldaRaData.ExecuteCmd(CmdText);
                    // An audit row is written only when the update hit a row. Shmk 1 plus the
                    // customer id is the pair HdhCustomerDelete later uses to remove these rows.
                    if (RowsAffected > 0)
                    {
                        BeltedorEnCallalorShjl ShjlXinZeng = new BeltedorEnCallalorShjl
                        {
                            CallalorShmk = 1,
                            CallalorSsid = HeKhxx.CallalorKhid,
                            CallalorShsj = DateTime.Now.ToString(),
                            CallalorSqzt = CallalorKhxx.CallalorKhsx,
                            CallalorShzt = HeKhxx.CallalorKhsx,
                            CallalorShr = Gh.GhCallalorBeltedor.Glcy.Admin,
                            CallalorShrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm,
                            CallalorShrdh = Gh.GhCallalorBeltedor.Glcy.Lxdh,
                            CallalorShsm = "原客户级别" + Enum.GetName(typeof(BeltedorOaEnum.BeltedorKhjb), CallalorKhxx.CallalorKhjb) + "现在客户级别" + Enum.GetName(typeof(BeltedorOaEnum.BeltedorKhjb), HeKhxx.CallalorKhjb)
                        };
                        ShjlXinZeng.insertValue(ShjlXinZeng);
                    }
                    // The contact sync below binds to the existing customer id.
                    HysjNew.CallalorBdkhid = HeKhxx.CallalorKhid;
                    DepositLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "修改了客户“" + HeKhxx.CallalorKhmc + "”的基本信息";

                }
            }
            else
            {
                // New records are checked for a matching CallalorKhmc, or a matching CallalorYyzzh
                // when it is non-blank; whitespace-only values skip the second test.
                strWhere.Append(" where CallalorKhmc='" + SqlText(HeKhxx.CallalorKhmc) + "' ");
                if (HeKhxx.CallalorYyzzh.Trim().Length > 0) { strWhere.Append(" or CallalorYyzzh='" + SqlText(HeKhxx.CallalorYyzzh) + "'"); }
                CmdText = "select count(1) from " + AllVar.SjkQz() + "CallalorKhxx " + strWhere.ToString();
                int RecordCount = FennoNor.AldaRaData.CountCmd(CmdText);
                if (RecordCount.Equals(0))
                {
                    HeKhxx.CallalorLrr = Gh.GhCallalorBeltedor.Glcy.Admin;
                    // New customers always start as 正式客户 with CallalorKhly 1 and CallalorLxrzs 1,
                    // and their entry time comes from the database date function for
                    // Gh.AldaRaDataType.
                    CmdText = @"insert into " + AllVar.SjkQz() + @"CallalorKhxx(
                    CallalorKhmc,CallalorYyzzh,CallalorLxr,CallalorSjh,CallalorSsdq
                    ,CallalorXxdz,CallalorDzyj,CallalorKhbj,CallalorLrr,CallalorKhjb
                    ,CallalorKhlx,CallalorJgid,CallalorKhly,CallalorLxdh,CallalorKhsx
                    ,CallalorGjr,CallalorLxrzs,CallalorLrsj,CallalorBmid
                    )
                    values(
                    '" + SqlText(HeKhxx.CallalorKhmc) + "','" + SqlText(HeKhxx.CallalorYyzzh) + "','" + SqlText(HeKhxx.CallalorLxr) + "','" + SqlText(HeKhxx.CallalorSjh) + "','" + SqlText(HeKhxx.CallalorSsdq) + @"'
                    ,'" + SqlText(HeKhxx.CallalorXxdz) + "','" + SqlText(HeKhxx.CallalorDzyj) + "','" + SqlText(HeKhxx.CallalorKhbj) + "','" + (Gh.GhCallalorBeltedor.Glcy.Admin) + "'," + HeKhxx.CallalorKhjb.ToString() + @"
                    ," + ((int)BeltedorOaEnum.BeltedorKhlx.正式客户).ToString() + "," + HeKhxx.CallalorJgid.ToString() + ",1,'" + SqlText(HeKhxx.CallalorLxdh) + "','" + SqlText(HeKhxx.CallalorKhsx) + @"'
                    ,'" + SqlText(HeKhxx.CallalorGjr) + "',1," + AldaRaFun.AldaRaGetDateFunction(Gh.AldaRaDataType) + "," + HeKhxx.CallalorBmid.ToString() + @"
                    )";
                    // ExecuteInsertGetId's result is both the success flag and the new customer id
                    // used for binding the contact.
                    RowsAffected = FennoNor.AldaRaData.ExecuteInsertGetId(CmdText);
                    HysjNew.CallalorBdkhid = RowsAffected;
                    DepositLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "增加了客户“" + HeKhxx.CallalorKhmc + "”的基本信息";
                }
            }
            // After a successful save, the customer's contact person and phone fields are mirrored
            // into CallalorHysj.
            if (RowsAffected > 0)
            {
                HysjNew.CallalorXm = HeKhxx.CallalorLxr;
                HysjNew.CallalorSj = HeKhxx.CallalorSjh;
                HysjNew.CallalorDh = HeKhxx.CallalorLxdh;
                // A mobile value shorter than 3 characters is replaced by the landline when that
                // is longer than 3. For example, Sjh "" and Lxdh "0101234567" give Sj
                // "0101234567".
                if (HysjNew.CallalorSj.Trim().Length < 3 && HysjNew.CallalorDh.Trim().Length > 3)
                {
                    HysjNew.CallalorSj = HysjNew.CallalorDh;
                }
                // Only phone values longer than 10 trimmed characters are synced; an 11-digit
                // number qualifies and an 8-digit one does not.
                if (HysjNew.CallalorSj.Trim().Length > 10)
                {
                    // Nothing is done when this customer already has a contact with the same
                    // phone.
                    CmdText = @"select count(*) from " + AllVar.SjkQz() + @"CallalorHysj where CallalorBdkhid='" + HysjNew.CallalorBdkhid.ToString() + "' and CallalorSj='" + SqlText(HysjNew.CallalorSj) + "'";
                    if (FennoNor.AldaRaData.CountCmd(CmdText).Equals(0))
                    {
                        CmdText = @"select count(*) from " + AllVar.SjkQz() + @"CallalorHysj where CallalorBdkhid=0 and CallalorSj='" + SqlText(HysjNew.CallalorSj) + "'";
                        // If no unbound contact holds the phone, a new one is inserted with a
                        // date-based CallalorYh that is reused as CallalorUser.
                        if (FennoNor.AldaRaData.CountCmd(CmdText).Equals(0))
                        {
                            HysjNew.CallalorYh = AldaRaFun.AldaRaGetDateToString(2, 2);
                            HysjNew.CallalorUser = HysjNew.CallalorYh;
                            HysjNew.CallalorMm = AldaRaFun.AldaRaGetMd5("123456");
                            HysjNew.CallalorDzyj = HeKhxx.CallalorDzyj;
                            CmdText = @"insert into " + AllVar.SjkQz() + @"CallalorHysj(
                        CallalorYh,CallalorUser,CallalorXm,CallalorXb,CallalorSj
                        ,CallalorDh,CallalorDzyj,CallalorBdkhid,CallalorBdkhzw,CallalorWxh
                        ,CallalorBmmc
                        )
                        values('" + SqlText(HysjNew.CallalorYh) + "','" + SqlText(HysjNew.CallalorUser) + "','" + SqlText(HysjNew.CallalorXm) + "','" + SqlText(HysjNew.CallalorXb) + @"','" + SqlText(HysjNew.CallalorSj) + @"'
                        ,'" + SqlText(HysjNew.CallalorDh) + "','" + SqlText(HysjNew.CallalorDzyj) + "','" + HysjNew.CallalorBdkhid.ToString() + "','" + SqlText(HysjNew.CallalorBdkhzw) + "','" + SqlText(HysjNew.CallalorWxh) + @"'
                        ,'" + SqlText(HysjNew.CallalorBmmc) + "')";
                        }
                        else
                        {
                            // Otherwise the existing unbound contact with that phone is claimed
                            // for this customer and its name refreshed. The Bdkhid=0 filter leaves
                            // contacts bound elsewhere untouched.
                            CmdText = @"update " + AllVar.SjkQz() + @"CallalorHysj set CallalorXm='" + SqlText(HysjNew.CallalorXm) + @"', CallalorBdkhid=" + HysjNew.CallalorBdkhid.ToString() + @" where CallalorBdkhid=0 and CallalorSj='" + SqlText(HysjNew.CallalorSj) + "'";
                        }
                        FennoNor.AldaRaData.ExecuteCmd(CmdText);
                    }
                }

                // The log text was set on whichever branch succeeded; the message wording depends
                // on whether an id was supplied.
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户管理).ToString(), DepositLog, "", "0");
                ResultData = "客户信息" + (HeKhxx.CallalorKhid > 0 ? "修改" : "新增") + "成功！";
            }
            else
            {
                // A zero result on either path ends here with the duplicate wording.
                ResultData = "客户名称或营业执照重复，" + (HeKhxx.CallalorKhid > 0 ? "修改" : "新增") + "失败！";
            }
            if (RowsAffected > 0)
            {
                CmdText = AldaRaJson.JsonSuccess(ResultData);
            }
            else
            {
                CmdText = AldaRaJson.JsonFail(ResultData);
            }
            AldaRaFun.AldaRaOver(CmdText);
        }
        /// <summary>
        /// Deletes a customer after a permission check chosen by its current CallalorKhlx. Its
        /// contacts are released, its CallalorKhgd rows and the customer row are removed, and on
        /// success the audit rows HdhCustomerSave wrote are deleted.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void HdhCustomerDelete()
        {
            List<string> SqlStringList = new List<string>();
            string CmdText;
            BeltedorEnCallalorKhxx CallalorKhxx = new BeltedorEnCallalorKhxx();
            CallalorKhxx.requestValue();
            int RowsAffected = 0;
            string Msg = "";
            bool ActFunIs = true;
            if (CallalorKhxx.CallalorKhid > 0)
            {
                // The row is reloaded so the type, name and permission decision come from stored
                // data, not the request.
                CallalorKhxx.setValue(Gh, CallalorKhxx.CallalorKhid);

                Msg = Enum.GetName(typeof(BeltedorOaEnum.BeltedorKhlx), CallalorKhxx.CallalorKhlx);
                // Each type needs its own code: 正式客户 khxxsc, 公海审核 zgkhsc, 公海客户 ghkhsc. Any other
                // type is refused and leaves RowsAffected at 0.
                switch (CallalorKhxx.CallalorKhlx)
                {
                    case (int)BeltedorOaEnum.BeltedorKhlx.正式客户:
                        ActFunIs = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxsc");
                        break;
                    case (int)BeltedorOaEnum.BeltedorKhlx.公海审核:
                        ActFunIs = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "zgkhsc");
                        break;
                    case (int)BeltedorOaEnum.BeltedorKhlx.公海客户:
                        ActFunIs = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ghkhsc");
                        break;
                    default:
                        ActFunIs = false;
                        break;
                }
                if (ActFunIs)
                {
                    // Contacts are set back to Bdkhid 0 rather than deleted, so HdhCustomerContact
                    // and HdhCustomerContactChoice can offer them to another customer.
                    CmdText = @"update " + AllVar.SjkQz() + "CallalorHysj set CallalorBdkhid=0 where CallalorBdkhid=" + CallalorKhxx.CallalorKhid.ToString();
                    SqlStringList.Add(CmdText);

                    CmdText = @"delete from " + AllVar.SjkQz() + "CallalorKhgd where CallalorKhid=" + CallalorKhxx.CallalorKhid.ToString();
                    SqlStringList.Add(CmdText);

                    // The final delete also matches the loaded CallalorKhlx, so it removes nothing
                    // if the type changed after the permission check.
                    CmdText = @"delete from " + AllVar.SjkQz() + "CallalorKhxx where CallalorKhid=" + CallalorKhxx.CallalorKhid.ToString() + " and CallalorKhlx=" + CallalorKhxx.CallalorKhlx.ToString();
                    SqlStringList.Add(CmdText);
                    // The three statements run together through ExecuteMoreCmd; a zero return is
                    // reported as failure.
                    RowsAffected = FennoNor.AldaRaData.ExecuteMoreCmd(SqlStringList);
                }
            }
            if (RowsAffected.Equals(0))
            {
                // The type name and customer name are included only when an id was supplied;
                // otherwise the message is the generic one.
                Msg = AldaRaJson.JsonFail((CallalorKhxx.CallalorKhid > 0 ? Msg + "：" + CallalorKhxx.CallalorKhmc : "") + "信息删除失败，或权限不够！");
            }
            else
            {
                Msg = AldaRaJson.JsonSuccess((RowsAffected > 0 ? Msg + "：" + CallalorKhxx.CallalorKhmc : "") + "信息删除成功！");
                CmdText = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "删除了客户“" + CallalorKhxx.CallalorKhmc + "”的数据";
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户管理).ToString(), CmdText, "", "0");
                // Only Shmk and Ssid are set, matching the audit rows written by HdhCustomerSave
                // for this customer.
                BeltedorEnCallalorShjl ShjlXinZeng = new BeltedorEnCallalorShjl
                {
                    CallalorShmk = 1,
                    CallalorSsid = CallalorKhxx.CallalorKhid
                };
                ShjlXinZeng.deleteValue(ShjlXinZeng);
            }
            AldaRaFun.AldaRaOver(Msg);
        }
        /// <summary>
        /// Saves the protection-period rules from a raw JSON body, gated by khxxlr. Each key is
        /// applied only if its name appears in the body text; missing keys keep the values they
        /// already have on the new object.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhCustomerBhgzcl()
        {
            string strResult;
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxlr"))
            {
                strResult = AldaRaJson.JsonFail("没有权限，无法修改保护期参数配置！");
            }
            else
            {
                System.IO.Stream type = HttpContext.Current.Request.InputStream;
                // The whole body is read in one Read call sized from the stream's Length and
                // decoded as UTF-8 before parsing.
                byte[] b = new byte[type.Length];
                type.Read(b, 0, (int)type.Length);
                string Postd = System.Text.Encoding.UTF8.GetString(b);
                JObject jo = JObject.Parse(Postd);
                BeltedorEnCallalorKhxxBhqgz redconTest = new BeltedorEnCallalorKhxxBhqgz();
                // Presence is tested with a substring search on the raw text, so a key name
                // appearing anywhere in the body, even inside a value, counts as present.
                if (Postd.Contains("HdhKhbhqYn"))
                {
                    redconTest.BeltedorKhbhqYn = AldaRaFun.AldaRaGetNum(jo["HdhKhbhqYn"].ToString());
                    // Any value other than 1 becomes 2. For example, "0", "3" or a non-number all
                    // give 2.
                    if (redconTest.BeltedorKhbhqYn != 1) { redconTest.BeltedorKhbhqYn = 2; }
                }
                // With value 2 every day count is zeroed and PcycjYn forced to 2, whatever else
                // the body contains.
                if (redconTest.BeltedorKhbhqYn.Equals(2))
                {
                    redconTest.BeltedorDaysWgd = 0;
                    redconTest.BeltedorDaysXhs = 0;
                    redconTest.BeltedorDaysWdd = 0;
                    redconTest.BeltedorPcycjYn = 2;
                    redconTest.BeltedorDayTqts = 0;
                }
                else
                {
                    if (Postd.Contains("HdhDaysWgd"))
                    {
                        redconTest.BeltedorDaysWgd = AldaRaFun.AldaRaGetNum(jo["HdhDaysWgd"].ToString());
                    }
                    if (Postd.Contains("HdhDaysXhs"))
                    {
                        redconTest.BeltedorDaysXhs = AldaRaFun.AldaRaGetNum(jo["HdhDaysXhs"].ToString());
                    }
                    // Wdd and PcycjYn are reset before their optional reads, so an omitted key
                    // yields 0 and 2. Wgd, Xhs and Tqts have no such reset.
                    redconTest.BeltedorDaysWdd = 0;
                    if (Postd.Contains("HdhDaysWdd"))
                    {
                        redconTest.BeltedorDaysWdd = AldaRaFun.AldaRaGetNum(jo["HdhDaysWdd"].ToString());
                    }
                    redconTest.BeltedorPcycjYn = 2;
                    if (Postd.Contains("HdhPcycjYn"))
                    {
                        redconTest.BeltedorPcycjYn = AldaRaFun.AldaRaGetNum(jo["HdhPcycjYn"].ToString());
                        // The same 1-or-2 normalisation applies as for HdhKhbhqYn.
                        if (redconTest.BeltedorPcycjYn != 1) { redconTest.BeltedorPcycjYn = 2; }
                    }
                    if (Postd.Contains("HdhDayTqts"))
                    {
                        redconTest.BeltedorDayTqts = AldaRaFun.AldaRaGetNum(jo["HdhDayTqts"].ToString());
                    }
                }
                // A return below 1 from updateData counts as failure, and no log entry is written.
                if (redconTest.updateData(redconTest) < 1)
                {
                    strResult = AldaRaJson.JsonFail("修改保护期规则失败！");
                }
                else
                {
                    strResult = AldaRaJson.JsonSuccess("修改保护期规则成功");
                    string Str = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "修改了客户管理的保护期规则。";
                    BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户管理).ToString(), Str, "", "0");
                }
            }
            AldaRaFun.AldaRaOver(strResult);
        }
        /// <summary>
        /// Lets an admin claim an unfollowed 公海客户 as its follower. The admin needs qzkhqg or
        /// ghkhqg. A CallalorGjr of length 0 or 1, such as the "0" written by HdhAllotOut, counts
        /// as no follower. ZhihCheng alone decides success and logging.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhCustomerGrab()
        {
            string DepositLog = "";
            BeltedorEnCallalorKhxx HeCallalorKhxx = new BeltedorEnCallalorKhxx();
            HeCallalorKhxx.requestValue();
            bool ZhihCheng = false;
            // The row is loaded before the id test; an id of 0 then falls to the "not found"
            // message.
            HeCallalorKhxx.setValue(Gh, HeCallalorKhxx.CallalorKhid);
            string RetStr;
            if (HeCallalorKhxx.CallalorKhid > 0)
            {
                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qzkhqg") || BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ghkhqg"))
                {
                    if (HeCallalorKhxx.CallalorKhlx.Equals((int)BeltedorOaEnum.BeltedorKhlx.公海客户))
                    {
                        if (HeCallalorKhxx.CallalorGjr.Length > 1)
                        {
                            RetStr = "已有跟进人的" + Enum.GetName(typeof(BeltedorOaEnum.BeltedorKhlx), HeCallalorKhxx.CallalorKhlx) + "不能抢跟！";
                        }
                        else
                        {
                            string AdmId = BeltedorGetFun.BeltedorGetSesAdmin();
                            // The session admin id must be longer than one character, mirroring
                            // the follower-length rule above.
                            if (AdmId.Length > 1)
                            {
                                // The follower, assignment time and follow time are set together.
                                // The WHERE clause repeats the loaded CallalorKhlx, so a row whose
                                // type changed since loading is not updated and the grab fails.
                                if (FennoNor.AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorKhxx set CallalorGjr='" + SqlText(AdmId) + "',CallalorFpsj=" + HdhSqlAcsFun.HdhGetDateString(Gh) + ",CallalorGjsj=" + HdhSqlAcsFun.HdhGetDateString(Gh) + " where CallalorKhid=" + HeCallalorKhxx.CallalorKhid.ToString() + " and CallalorKhlx=" + HeCallalorKhxx.CallalorKhlx.ToString()) > 0)
                                {
                                    RetStr = Enum.GetName(typeof(BeltedorOaEnum.BeltedorKhlx), HeCallalorKhxx.CallalorKhlx) + "抢跟处理成功！";
                                    DepositLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "抢跟客户“" + HeCallalorKhxx.CallalorKhmc + "”";
                                    ZhihCheng = true;
                                }
                                else
                                {
                                    RetStr = Enum.GetName(typeof(BeltedorOaEnum.BeltedorKhlx), HeCallalorKhxx.CallalorKhlx) + "抢跟处理失败！";
                                }

                            }
                            else
                            {
                                RetStr = Enum.GetName(typeof(BeltedorOaEnum.BeltedorKhlx), HeCallalorKhxx.CallalorKhlx) + "抢跟处理失败，未获取到您的登录信息！";
                            }
                        }
                    }
                    else
                    {
                        RetStr = "非公海客户不能抢跟！";
                    }
                }
                else
                {
                    RetStr = "没有抢跟客户的权限！";
                }
            }
            else
            {
                RetStr = "找不到客户信息不能抢跟！";
            }
            if (ZhihCheng)
            {
                RetStr = AldaRaJson.JsonSuccess(RetStr);
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户管理).ToString(), DepositLog, "", "0");
            }
            else
            {
                RetStr = AldaRaJson.JsonFail(RetStr);
            }
            AldaRaFun.AldaRaOver(RetStr);
        }
        /// <summary>
        /// Looks up a contact by the posted mobile number before binding. If unbound contacts with
        /// that number exist they are returned for selection; otherwise the caller is told which
        /// customer already holds it, or to create a new contact.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhCustomerContact()
        {
            string RetStr;
            BeltedorEnCallalorHysj CallalorHysj = new BeltedorEnCallalorHysj();
            CallalorHysj.requestValue();
            // setValue loads the contact by the CallalorSj column with the request's value; a
            // positive CallalorId below means a row was found.
            CallalorHysj.setValue(CallalorHysj.CallalorSj, "CallalorSj", "", false);
            if (AldaRaFun.AldaRaGetNum(CallalorHysj.CallalorId) > 0)
            {
                // Only unbound rows (Bdkhid 0) are listed, since those are the ones
                // HdhCustomerContactChoice can claim.
                using (DataTable DtKhlxr = FennoNor.AldaRaData.GetDataTable("select CallalorId,CallalorXm,CallalorXb,CallalorSj,CallalorDh,CallalorDzyj,CallalorBdkhzw,CallalorBmmc from " + AllVar.SjkQz() + "CallalorHysj where CallalorSj='" + SqlText(CallalorHysj.CallalorSj) + "' and CallalorBdkhid=0"))
                {
                    if (DtKhlxr.Rows.Count > 0)
                    {
                        RetStr = AldaRaJson.JsonSuccess("查询到数据，请选择！", DtKhlxr);
                    }
                    else
                    {
                        BeltedorEnCallalorKhxx CallalorKhxxTest = new BeltedorEnCallalorKhxx();
                        // When a contact exists but none is unbound, the customer named is the one
                        // bound to the contact found by setValue.
                        CallalorKhxxTest.setValue(Gh, CallalorHysj.CallalorBdkhid);
                        RetStr = AldaRaJson.JsonFail("该手机号所绑定的联系人已经被【" + CallalorKhxxTest.CallalorKhmc + "】客户绑定，请重新录入其它联系或更换手机号后绑定！");
                    }
                }
            }
            else
            {
                RetStr = AldaRaJson.JsonFail("没有查询到该联系人信息，请新建！");
            }
            AldaRaFun.AldaRaOver(RetStr);
        }
        /// <summary>
        /// Creates or edits a contact of a customer. Allowed for the customer's follower or for
        /// admins holding the khxxxg,khxxlr codes, which are passed as one comma-joined string. A
        /// blank or one-character CallalorYh means a new contact.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhCustomerContactSave()
        {
            string RetStr;
            string DepositLog;
            List<string> SqlStringList = new List<string>();
            BeltedorEnCallalorKhxx CallalorKhxx = new BeltedorEnCallalorKhxx();
            BeltedorEnCallalorHysj CallalorHysj = new BeltedorEnCallalorHysj();
            CallalorHysj.requestValue();
            CallalorKhxx.setValue(Gh, CallalorHysj.CallalorBdkhid);
            bool ActFunIs = false;
            if (CallalorKhxx.CallalorGjr.Equals(Gh.GhCallalorBeltedor.Glcy.Admin) || BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxxg,khxxlr"))
            {
                ActFunIs = true;
            }
            // The single & evaluates both sides; both are plain booleans already computed, so the
            // result matches &&.
            if (CallalorKhxx.CallalorKhid > 0 & ActFunIs)
            {
                string CmdText;
                if (CallalorHysj.CallalorYh.Trim().Length < 2)
                {
                    // New contacts get a date-based CallalorYh, also used as CallalorUser, and the
                    // customer's CallalorLxrzs rises by one in the same batch.
                    CallalorHysj.CallalorYh = AldaRaFun.AldaRaGetDateToString(2, 2);
                    CallalorHysj.CallalorUser = CallalorHysj.CallalorYh;
                    CallalorHysj.CallalorMm = AldaRaFun.AldaRaGetMd5("123456");
                    CmdText = @"insert into " + AllVar.SjkQz() + @"CallalorHysj(CallalorYh,CallalorUser,CallalorXm,CallalorXb,CallalorSj,CallalorDh,CallalorDzyj,CallalorBdkhid,CallalorBdkhzw,CallalorWxh,CallalorBmmc)
                values('" + SqlText(CallalorHysj.CallalorYh) + "','" + SqlText(CallalorHysj.CallalorUser) + "','" + SqlText(CallalorHysj.CallalorXm) + "','" + SqlText(CallalorHysj.CallalorXb) + "','" + SqlText(CallalorHysj.CallalorSj) + "','" + SqlText(CallalorHysj.CallalorDh) + "','" + SqlText(CallalorHysj.CallalorDzyj) + "','" + CallalorHysj.CallalorBdkhid.ToString() + "','" + SqlText(CallalorHysj.CallalorBdkhzw) + "','" + SqlText(CallalorHysj.CallalorWxh) + "','" + SqlText(CallalorHysj.CallalorBmmc) + "')";
                    SqlStringList.Add(CmdText);
                    CmdText = @"update " + AllVar.SjkQz() + "CallalorKhxx set CallalorLxrzs=CallalorLxrzs+1 where CallalorKhid=" + CallalorHysj.CallalorBdkhid.ToString();
                    SqlStringList.Add(CmdText);
                }
                else
                {
                    // Edits are matched by CallalorYh and never change CallalorBdkhid, so the
                    // contact stays bound to its current customer.
                    CmdText = @"update " + AllVar.SjkQz() + "CallalorHysj set CallalorXm='" + SqlText(CallalorHysj.CallalorXm) + "',CallalorXb='" + SqlText(CallalorHysj.CallalorXb) + "',CallalorSj='" + SqlText(CallalorHysj.CallalorSj) + "',CallalorDh='" + SqlText(CallalorHysj.CallalorDh) + "',CallalorDzyj='" + SqlText(CallalorHysj.CallalorDzyj) + "',CallalorBdkhzw='" + SqlText(CallalorHysj.CallalorBdkhzw) + "',CallalorWxh='" + SqlText(CallalorHysj.CallalorWxh) + "',CallalorBmmc='" + SqlText(CallalorHysj.CallalorBmmc) + "' where CallalorYh='" + SqlText(CallalorHysj.CallalorYh) + "'";
                    SqlStringList.Add(CmdText);
                }

                if (FennoNor.AldaRaData.ExecuteMoreCmd(SqlStringList) > 0)
                {
                    RetStr = AldaRaJson.JsonSuccess("客户联系人保存成功！");
                    DepositLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "增加了客户“" + CallalorKhxx.CallalorKhmc + "”联系人，联系人为" + CallalorHysj.CallalorXm;
                    BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户管理).ToString(), DepositLog, "", "0");
                }
                else { RetStr = AldaRaJson.JsonFail("客户联系人保存失败！"); }

            }
            else { RetStr = AldaRaJson.JsonFail("客户联系人保存失败，客户数据不存在或权限不足！"); }
            AldaRaFun.AldaRaOver(RetStr);
        }

        /// <summary>
        /// Binds an existing unbound contact, chosen from the HdhCustomerContact list, to a
        /// customer and raises its CallalorLxrzs. It uses the same follower-or-permission rule as
        /// HdhCustomerContactSave.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhCustomerContactChoice()
        {
            string RetStr;
            List<string> SqlStringList = new List<string>();
            BeltedorEnCallalorHysj CallalorHysj = new BeltedorEnCallalorHysj();
            CallalorHysj.requestValue();
            BeltedorEnCallalorKhxx CallalorKhxx = new BeltedorEnCallalorKhxx();
            CallalorKhxx.setValue(Gh, CallalorHysj.CallalorBdkhid);
            bool ActFunIs = false;
            if (CallalorKhxx.CallalorGjr.Equals(Gh.GhCallalorBeltedor.Glcy.Admin) || BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxxg,khxxlr"))
            {
                ActFunIs = true;
            }
            if (CallalorKhxx.CallalorKhid > 0 & ActFunIs)
            {
                // The Bdkhid=0 filter means a contact already bound to any customer is never taken
                // over by this update.
                string CmdText = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorBdkhid=" + CallalorHysj.CallalorBdkhid.ToString() + ",CallalorBdkhzw='" + SqlText(CallalorHysj.CallalorBdkhzw) + "',CallalorBmmc='" + SqlText(CallalorHysj.CallalorBmmc) + "' where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorHysj.CallalorId).ToString() + " and CallalorBdkhid=0";
                SqlStringList.Add(CmdText);
                CmdText = @"update " + AllVar.SjkQz() + "CallalorKhxx set CallalorLxrzs=CallalorLxrzs+1 where CallalorKhid=" + CallalorHysj.CallalorBdkhid.ToString();
                SqlStringList.Add(CmdText);

                if (FennoNor.AldaRaData.ExecuteMoreCmd(SqlStringList) > 0)
                {
                    RetStr = AldaRaJson.JsonSuccess("客户联系人选择成功！");
                    string DepositLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "增加了客户“" + CallalorKhxx.CallalorKhmc + "”联系人信息，联系人取自原会员表，姓名为：" + CallalorHysj.CallalorXm;
                    BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户管理).ToString(), DepositLog, "", "0");
                }
                else { RetStr = AldaRaJson.JsonFail("客户联系人选择失败！"); }

            }
            else { RetStr = AldaRaJson.JsonFail("客户联系人选择失败，客户数据不存在或权限不足！"); }
            AldaRaFun.AldaRaOver(RetStr);
        }

        /// <summary>
        /// Releases a contact from its customer. The contact is reloaded by CallalorYh, and the
        /// customer comes from the posted CallalorBdkhid. The follower-or-permission rule applies,
        /// and the customer's CallalorMrlxr is cleared.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhCustomerUnbind()
        {
            string RetStr;
            List<string> SqlStringList = new List<string>();
            BeltedorEnCallalorHysj CallalorHysj = new BeltedorEnCallalorHysj();
            CallalorHysj.requestValue();
            CallalorHysj.setValue(CallalorHysj.CallalorYh, "CallalorYh", "", false);
            BeltedorEnCallalorKhxx CallalorKhxx = new BeltedorEnCallalorKhxx();
            CallalorKhxx.setValue(Gh, CallalorHysj.CallalorBdkhid);
            if (AldaRaFun.AldaRaGetNum(CallalorHysj.CallalorId) > 0 && CallalorKhxx.CallalorKhid > 0 && (CallalorKhxx.CallalorGjr.Equals(Gh.GhCallalorBeltedor.Glcy.Admin) || BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxxg,khxxlr")))
            {
                // CallalorLxrzs is lowered by one but never below zero. For example, 3 becomes 2,
                // and 0 stays 0.
                string CmdText = @"update " + AllVar.SjkQz() + "CallalorKhxx set CallalorMrlxr=null,CallalorLxrzs=(case when (CallalorLxrzs-1)<0 then 0 else (CallalorLxrzs-1) end) where CallalorKhid=" + CallalorHysj.CallalorBdkhid.ToString();
                SqlStringList.Add(CmdText);
                // The contact is released only if it is still bound to this customer, so a
                // mismatched id and customer pair changes no contact row.
                CmdText = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorBdkhid=0 where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorHysj.CallalorId).ToString() + " and CallalorBdkhid=" + CallalorKhxx.CallalorKhid.ToString();
                SqlStringList.Add(CmdText);
                if (FennoNor.AldaRaData.ExecuteMoreCmd(SqlStringList) > 0)
                {
                    string DepositLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "解绑了客户“" + CallalorKhxx.CallalorKhmc + "”的联系人，姓名为：" + CallalorHysj.CallalorXm;
                    BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户管理).ToString(), DepositLog, "", "0");
                    RetStr = AldaRaJson.JsonSuccess("客户联系人解绑成功！");
                }
                else { RetStr = AldaRaJson.JsonFail("客户联系人解绑失败！"); }

            }
            else { RetStr = AldaRaJson.JsonFail("客户联系人解绑失败，客户数据不存在！"); }
            AldaRaFun.AldaRaOver(RetStr);
        }

        /// <summary>
        /// Removes a customer's follower and returns the customer to the 公海客户 pool, where
        /// HdhCustomerGrab can claim it. Allowed for the current follower or holders of
        /// khxxxg,khxxlr.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhAllotOut()
        {
            string strResult;
            BeltedorEnCallalorKhxx CallalorKhxx = new BeltedorEnCallalorKhxx();
            CallalorKhxx.requestValue();
            CallalorKhxx.setValue(Gh, CallalorKhxx.CallalorKhid);

            if (CallalorKhxx.CallalorKhid > 0 && (CallalorKhxx.CallalorGjr.Equals(Gh.GhCallalorBeltedor.Glcy.Admin) || BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khxxxg,khxxlr")))
            {

                // CallalorGjr becomes 0, whose one-character length HdhCustomerGrab treats as no
                // follower, and the assignment time is cleared.
                if (FennoNor.AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorKhxx set CallalorFpsj=null,CallalorGjr=0,CallalorKhlx=" + ((int)BeltedorOaEnum.BeltedorKhlx.公海客户).ToString() + " where CallalorKhid=" + CallalorKhxx.CallalorKhid.ToString()) > 0)
                {
                    // The follower's name comes from the row loaded before the update, so the log
                    // names the admin who was removed.
                    string DepositLog = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "取消了客户“" + CallalorKhxx.CallalorKhmc + "”的跟进人：" + CallalorKhxx.CallalorGjrxm;
                    BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户管理).ToString(), DepositLog, "", "0");
                    strResult = AldaRaJson.JsonSuccess("跟进人取消成功！");
                }
                else { strResult = AldaRaJson.JsonFail("跟进人取消失败！没找到对应的客户！"); }
            }
            else { strResult = AldaRaJson.JsonFail("跟进人取消失败！参数传递错误！"); }
            AldaRaFun.AldaRaOver(strResult);
        }
    }
}
