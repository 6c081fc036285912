/*
 * JSON web service for customer contracts and their numbered renewal periods. Each method reads
 * the posted values into an entity, checks the current admin's permission codes, runs
 * parameterized SQL, writes a log entry after a successful write and hands the JSON result to
 * AldaRaFun.AldaRaOver. The constructor runs the admin login check once per service instance and
 * passes a failure JSON to AldaRaOver when it fails. A contract row in CallalorKhht is paired with
 * CallalorKhhtxq rows numbered by CallalorSqqs: saving a new contract writes period 0, a renewal
 * appends the highest number plus one as pending, and audit and delete act on one period by
 * CallalorXqid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web.Services;
using AldaRaSub;
using FennoNor;
using TalraRa;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhCrm;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;

namespace AldaRa.webservice
{
    /// <summary>
    /// 合同管理的数据服务：合同列表（hdhview/hdhoa/contract/HdhContractMain.html 的表格，按
    /// BrimeRix.HdhAdmin.HdhContract.HdhContractMainGetSqlPage 分页），以及 HdhContract 各表单提交的
    /// 合同保存、续签保存、续签审核和续签删除。
    /// </summary>
    [WebService(Namespace = "http://cms.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class admincontract : System.Web.Services.WebService
    {
        /// <summary>
        /// Gh holds the current admin (Gh.GhCallalorBeltedor.Glcy), used by every method for
        /// permission checks, the recorded entering or reviewing admin, and log text.
        /// </summary>
        private GetBeltedor Gh = new GetBeltedor();
        /// <summary>
        /// Instance fields shared by HdhContractSave and HdhRenewalSave; each method loads them
        /// before reading their values.
        /// </summary>
        private BeltedorEnCallalorKhht heKhht = new BeltedorEnCallalorKhht();
        private BeltedorEnCallalorKhxx heKhxx = new BeltedorEnCallalorKhxx();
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
            // Paging and filter values from the request go into heRequest;
            // HdhContractMainGetSqlPage builds the page query and returns a count through
            // pageCount, which is sent with the rows in layui table format with code 0.
            BeltedorEnCrmRequest heRequest = new BeltedorEnCrmRequest();
            heRequest.requestValue();
            int pageCount;
            DataTable dt = AldaRaData.GetDataTable(BrimeRix.HdhAdmin.HdhContract.HdhContractMainGetSqlPage(heRequest, Gh, out pageCount));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(pageCount, dt, "0", ""));
        }

        /// <summary>
        /// 客户合同新增/更新
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void HdhContractSave()
        {
            // The posted contract fills heKhht, then heKhxx loads its customer by CallalorKhid so
            // CallalorGjr and CallalorKhmc are available for the check and the log.
            heKhht.requestValue();
            heKhxx.setValue(Gh, heKhht.CallalorKhid);
            List<KeyValuePair<string, object[]>> allSqlCommand = new List<KeyValuePair<string, object[]>>();
            string infor;
            string log = "";
            int reint = 0;
            string strNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // gjr is true when the logged-in admin equals the customer's CallalorGjr value; it
            // allows both editing and entering contracts without the khhtxg or khhtlr permission
            // codes.
            bool gjr = Gh.GhCallalorBeltedor.Glcy.Admin.Equals(heKhxx.CallalorGjr);
            // heKhht_old is the stored contract before this change: its CallalorYsje sets the
            // outstanding amount on an amount change, its status is restored when the caller
            // cannot audit, and its status and amount go into the audit record.
            BeltedorEnCallalorKhht heKhht_old = new BeltedorEnCallalorKhht();
            heKhht_old.setValue(Gh, heKhht.CallalorHtid);
            // Branch order: no customer chosen, then edit of an existing contract (CallalorHtid
            // above 0), then new entry; reint rises above 0 only when a database write reports
            // rows.
            if (heKhht.CallalorKhid.Equals(0))
            {
                infor = "未选择客户";
            }
            else if (heKhht.CallalorHtid > 0)
            {
                bool xgHt = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtxg");
                bool shHt = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtsh");
                bool htjebg = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "htjebg");
                // Each permission queues only its own columns: khhtxg or gjr the main fields,
                // htjebg the amount, khhtsh the status and reviewer; all queued statements run
                // together through ExecuteMoreCmd.
                if (xgHt || shHt || htjebg || gjr)
                {
                    if (xgHt || gjr)
                    {
                        allSqlCommand.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + @"CallalorKhht set CallalorKhid=@p0,CallalorKhlxr=@p1,CallalorHtfl=@p2,CallalorHtmc=@p3,CallalorHtbh=@p4
                        ,CallalorQdrq=@p5,CallalorKhqdr=@p6,CallalorWfqdr=@p7,CallalorSxrq=@p8,CallalorDqrq=@p9,CallalorHtbj=@p10 where CallalorHtid=@p11",
                            new object[] { heKhht.CallalorKhid, heKhht.CallalorKhlxr, heKhht.CallalorHtfl, heKhht.CallalorHtmc, heKhht.CallalorHtbh,
                                heKhht.CallalorQdrq, heKhht.CallalorKhqdr, heKhht.CallalorWfqdr, heKhht.CallalorSxrq, heKhht.CallalorDqrq, heKhht.CallalorHtbj, heKhht.CallalorHtid }));
                    }
                    if (htjebg)
                    {
                        // The outstanding amount is the new total minus the amount already
                        // received on the stored row, e.g. total 10000 with 3000 received gives
                        // 7000.
                        heKhht.CallalorZqje = heKhht.CallalorHtje - heKhht_old.CallalorYsje;//未结金额
                        allSqlCommand.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhht set CallalorHtje=@p0,CallalorZqje=@p1 where CallalorHtid=@p2",
                            new object[] { heKhht.CallalorHtje, heKhht.CallalorZqje, heKhht.CallalorHtid }));
                    }
                    if (shHt)
                    {
                        allSqlCommand.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhht set CallalorHtzt=@p0,CallalorShry=@p1,CallalorShsj=@p2 where CallalorHtid=@p3",
                            new object[] { heKhht.CallalorHtzt, heKhht.CallalorShry, strNow, heKhht.CallalorHtid }));
                        //首次签约一期随合同状态，续签只接在有效的一期之后
                        allSqlCommand.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhhtxq set CallalorXqzt=@p0 where CallalorHtid=@p1 and CallalorSqqs=0",
                            new object[] { heKhht.CallalorHtzt, heKhht.CallalorHtid }));
                    }
                    else
                    {
                        // Without audit rights the status is reset to the stored one, so the audit
                        // record below shows no status change.
                        heKhht.CallalorHtzt = heKhht_old.CallalorHtzt;
                    }
                    reint = AldaRaData.ExecuteMoreCmd(allSqlCommand);
                    infor = reint > 0 ? "客户合同修改成功！" : "客户合同修改失败！";
                    log = string.Format("{0}于{1}修改了客户“{2}”的【{3}】客户合同", Gh.GhCallalorBeltedor.Glcy.Admin_Xm, strNow, heKhxx.CallalorKhmc, heKhht.CallalorHtmc);
                }
                else
                {
                    infor = "没有操作权限，修改失败 ！";
                }
            }
            else if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtlr") || gjr)
            {
                // A customer may not hold two contracts with the same CallalorHtbh; a duplicate
                // number skips the insert and reports a repeated entry.
                if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorKhht where CallalorKhid=@p0 and CallalorHtbh=@p1", heKhht.CallalorKhid, heKhht.CallalorHtbh).Equals(0))
                {
                    // A new contract's outstanding amount is its total minus the posted received
                    // amount, and the entering admin is recorded as CallalorLrry.
                    heKhht.CallalorZqje = heKhht.CallalorHtje - heKhht.CallalorYsje;//未结金额
                    heKhht.CallalorLrry = Gh.GhCallalorBeltedor.Glcy.Admin;
                    // ExecuteInsertGetId returns the new id; the customer counter and period 0 are
                    // written only when that id is above 0, otherwise reint stays 0 and the
                    // failure message is returned.
                    heKhht.CallalorHtid = AldaRaData.ExecuteInsertGetId("insert into " + AllVar.SjkQz() + @"CallalorKhht
                    (CallalorKhid,CallalorKhlxr,CallalorHtfl,CallalorHtmc,CallalorHtbh,CallalorQdrq,CallalorKhqdr,CallalorWfqdr,CallalorSxrq,CallalorDqrq
                    ,CallalorHtje,CallalorYsje,CallalorZqje,CallalorDssk,CallalorHtbj,CallalorHtzt,CallalorShry,CallalorShsj,CallalorLrry,CallalorLrsj)
                    values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19)",
                        heKhht.CallalorKhid, heKhht.CallalorKhlxr, heKhht.CallalorHtfl, heKhht.CallalorHtmc, heKhht.CallalorHtbh, heKhht.CallalorQdrq, heKhht.CallalorKhqdr, heKhht.CallalorWfqdr, heKhht.CallalorSxrq, heKhht.CallalorDqrq,
                        heKhht.CallalorHtje, heKhht.CallalorYsje, heKhht.CallalorZqje, heKhht.CallalorDssk, heKhht.CallalorHtbj, heKhht.CallalorHtzt, heKhht.CallalorShry, strNow, heKhht.CallalorLrry, strNow);
                    if (heKhht.CallalorHtid > 0)
                    {
                        // The customer's CallalorHtzs count goes up by one for each new contract.
                        allSqlCommand.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhxx set CallalorHtzs=CallalorHtzs+1 where CallalorKhid=@p0", new object[] { heKhht.CallalorKhid }));
                        //首次签约记为第0期，续签记录从它开始
                        allSqlCommand.Add(new KeyValuePair<string, object[]>("insert into " + AllVar.SjkQz() + @"CallalorKhhtxq(CallalorHtid,CallalorSqqs,CallalorXqjs,CallalorXqje,CallalorXqsk,CallalorKhqdr,CallalorWfqdr,CallalorLrry,CallalorLrsj,CallalorXqzt)
                        values(@p0,0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)",
                            new object[] { heKhht.CallalorHtid, heKhht.CallalorDqrq, heKhht.CallalorHtje, heKhht.CallalorYsje, heKhht.CallalorKhqdr, heKhht.CallalorWfqdr, heKhht.CallalorLrry, strNow, heKhht.CallalorHtzt }));
                        reint = AldaRaData.ExecuteMoreCmd(allSqlCommand);
                    }
                    infor = reint > 0 ? "新增录入客户合同成功！" : "新增录入客户合同失败！";
                    log = string.Format("{0}于{1}录入了客户“{2}”的【{3}】客户合同", Gh.GhCallalorBeltedor.Glcy.Admin_Xm, strNow, heKhxx.CallalorKhmc, heKhht.CallalorHtmc);
                }
                else
                {
                    infor = "客户合同重复录入！";
                }
            }
            else
            {
                infor = "没有操作权限，新增客户合同失败 ！";
            }
            // After a successful write an audit record under the 客户合同 module stores the old and
            // new status names from BeltedorHtzt and the old and new totals, followed by a log
            // entry with the text built above.
            if (reint > 0)
            {
                BeltedorEnCallalorShjl HdhEnCallalorShjl_add = new BeltedorEnCallalorShjl();
                HdhEnCallalorShjl_add.CallalorShmk = (int)beltedorShmk.客户合同;
                HdhEnCallalorShjl_add.CallalorSsid = heKhht.CallalorHtid;
                HdhEnCallalorShjl_add.CallalorShsj = strNow;
                HdhEnCallalorShjl_add.CallalorSqzt = AldaRaFun.AldaRaObjectToString(Enum.GetName(typeof(BeltedorHtzt), heKhht_old.CallalorHtzt));
                HdhEnCallalorShjl_add.CallalorShzt = AldaRaFun.AldaRaObjectToString(Enum.GetName(typeof(BeltedorHtzt), heKhht.CallalorHtzt));
                HdhEnCallalorShjl_add.CallalorShr = Gh.GhCallalorBeltedor.Glcy.Admin;
                HdhEnCallalorShjl_add.CallalorShrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                HdhEnCallalorShjl_add.CallalorShrdh = Gh.GhCallalorBeltedor.Glcy.Lxdh;
                HdhEnCallalorShjl_add.CallalorShsm = "原金额" + heKhht_old.CallalorHtje.ToString() + "现在金额" + heKhht.CallalorHtje.ToString();
                HdhEnCallalorShjl_add.insertValue(HdhEnCallalorShjl_add);
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户合同).ToString(), log, "", "0");
            }
            AldaRaFun.AldaRaOver(reint > 0 ? AldaRaJson.JsonSuccess(infor) : AldaRaJson.JsonFail(infor));
        }

        /// <summary>
        /// 客户合同续签新增/修改
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void HdhRenewalSave()
        {
            HdhEnCallalorKhhtxq heKhhtxq = new HdhEnCallalorKhhtxq(Gh);
            heKhhtxq.requestValue();
            heKhht.setValue(Gh, heKhhtxq.CallalorHtid);
            List<KeyValuePair<string, object[]>> allSqlCommand = new List<KeyValuePair<string, object[]>>();
            string infor;
            int reint = 0;
            // setValue loads the parent contract by the posted CallalorHtid; a CallalorHtid of 0
            // stops here with a parameter error.
            if (heKhht.CallalorHtid.Equals(0))
            {
                infor = "合同参数错误！";
            }
            else if (heKhhtxq.CallalorXqid > 0)
            {
                bool xgXq = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtxg");
                bool htjebg = BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "htjebg");
                if (xgXq || htjebg)
                {
                    if (xgXq)
                    {
                        allSqlCommand.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhhtxq set CallalorXqjs=@p0,CallalorKhqdr=@p1,CallalorWfqdr=@p2,CallalorXqbj=@p3 where CallalorXqid=@p4",
                            new object[] { heKhhtxq.CallalorXqjs, heKhhtxq.CallalorKhqdr, heKhhtxq.CallalorWfqdr, heKhhtxq.CallalorXqbj, heKhhtxq.CallalorXqid }));
                    }
                    if (htjebg)
                    {
                        allSqlCommand.Add(new KeyValuePair<string, object[]>("update " + AllVar.SjkQz() + "CallalorKhhtxq set CallalorXqje=@p0,CallalorXqsk=@p1 where CallalorXqid=@p2",
                            new object[] { heKhhtxq.CallalorXqje, heKhhtxq.CallalorXqsk, heKhhtxq.CallalorXqid }));
                    }
                    reint = AldaRaData.ExecuteMoreCmd(allSqlCommand);
                    infor = reint > 0 ? "合同续签修改成功！" : "合同续签修改失败！";
                }
                else
                {
                    infor = "没有操作权限，修改失败 ！";
                }
            }
            else if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtxq"))
            {
                // The new period number is the contract's largest CallalorSqqs plus one, so with
                // only period 0 stored the renewal becomes 1; it is inserted as 待审续签 with the
                // current admin and time.
                heKhhtxq.CallalorSqqs = AldaRaData.CountCmd("select max(cast(CallalorSqqs as int)) from " + AllVar.SjkQz() + "CallalorKhhtxq where CallalorHtid=@p0", heKhht.CallalorHtid) + 1;
                reint = AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + @"CallalorKhhtxq(CallalorHtid,CallalorSqqs,CallalorXqjs,CallalorXqje,CallalorXqsk,CallalorKhqdr,CallalorWfqdr,CallalorLrry,CallalorLrsj,CallalorXqzt,CallalorXqbj)
                values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                    heKhht.CallalorHtid, heKhhtxq.CallalorSqqs, heKhhtxq.CallalorXqjs, heKhhtxq.CallalorXqje, heKhhtxq.CallalorXqsk, heKhhtxq.CallalorKhqdr, heKhhtxq.CallalorWfqdr,
                    Gh.GhCallalorBeltedor.Glcy.Admin, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), (int)BeltedorXqzt.待审续签, heKhhtxq.CallalorXqbj);
                infor = reint > 0 ? "合同续签录入成功！" : "合同续签录入失败！";
            }
            else
            {
                infor = "没有操作权限，续签失败 ！";
            }
            if (reint > 0)
            {
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户合同).ToString(), Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "续签了客户“" + heKhht.CallalorKhmc + "”的【" + heKhht.CallalorHtbh + "】合同", "", "0");
            }
            AldaRaFun.AldaRaOver(reint > 0 ? AldaRaJson.JsonSuccess(infor) : AldaRaJson.JsonFail(infor));
        }

        /// <summary>
        /// 客户合同续签审核
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void HdhRenewalAudit()
        {
            HdhEnCallalorKhhtxq heKhhtxq = new HdhEnCallalorKhhtxq(Gh);
            heKhhtxq.requestValue();
            string strResult;
            // Checks run in order: audit permission khhtsh, then a non-zero CallalorXqid, then the
            // update; the posted CallalorXqzt becomes the status and the reviewer stored is the
            // admin's Admin_Xm, not the account.
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtsh"))
            {
                strResult = AldaRaJson.JsonFail("没有审核权限，审核失败！");
            }
            else if (heKhhtxq.CallalorXqid.Equals(0))
            {
                strResult = AldaRaJson.JsonFail("续签审核参数错误！");
            }
            else if (AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorKhhtxq set CallalorXqzt=@p0,CallalorShry=@p1,CallalorShsj=@p2 where CallalorXqid=@p3",
                heKhhtxq.CallalorXqzt, Gh.GhCallalorBeltedor.Glcy.Admin_Xm, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), heKhhtxq.CallalorXqid) > 0)
            {
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户合同).ToString(), Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "审核了合同续签，当前状态：" + Enum.GetName(typeof(BeltedorXqzt), heKhhtxq.CallalorXqzt), "", "0");
                strResult = AldaRaJson.JsonSuccess("审核成功！");
            }
            else
            {
                strResult = AldaRaJson.JsonFail("审核失败！");
            }
            AldaRaFun.AldaRaOver(strResult);
        }

        /// <summary>
        /// 客户合同续签删除
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void HdhContractXqDelete()
        {
            HdhEnCallalorKhhtxq heKhhtxq = new HdhEnCallalorKhhtxq(Gh);
            heKhhtxq.requestValue();
            string strResult;
            // Deletion needs the khhtsc permission and a non-zero CallalorXqid; a delete that
            // removes no row is reported as the renewal not existing.
            if (!BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "khhtsc"))
            {
                strResult = AldaRaJson.JsonFail("没有删除操作权限，删除失败");
            }
            else if (heKhhtxq.CallalorXqid.Equals(0))
            {
                strResult = AldaRaJson.JsonFail("参数错误，删除失败");
            }
            else if (AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorKhhtxq where CallalorXqid=@p0", heKhhtxq.CallalorXqid) > 0)
            {
                BeltedorDataProcess.BeltedorWriteLog(Gh, ((int)BeltedorMainEnum.BeltedorLogType.客户合同).ToString(), Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "删除了一期合同续签", "", "0");
                strResult = AldaRaJson.JsonSuccess("删除成功！");
            }
            else
            {
                strResult = AldaRaJson.JsonFail("删除失败，该续签不存在！");
            }
            Context.Response.ContentType = "application/json";//续签记录页按 JSON 读取答复（不带 dataType 的 get）
            AldaRaFun.AldaRaOver(strResult);
        }
    }
}
