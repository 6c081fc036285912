/*
 * An ASMX web service for a sample ledger: the samples themselves, their test parameters, test
 * results and borrow/return history. The save and delete methods read request values into one of
 * the entity fields, check a comma-separated permission code with
 * BeltedorAdminMain.AdminIsDemoIsTrue, run the insert, update or delete, and build a JSON success
 * or fail string. Every method ends by passing a JSON string to AldaRaFun.AldaRaOver. The field Gh
 * is used by the constructor's login check and then by the permission checks, record loads and log
 * writes. The three list methods build their own local Gh and return Layui-style paged data.
 * Saving a test result or a borrow/return entry also updates a status column on the sample row,
 * and deleting a sample is refused while test or borrow rows still refer to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.BeltedorModel;
using FennoNor;
using BrimeRix.BeltedorAdmin;
using AldaRaSub;
using BeltedorEnum = TalraRa.BeltedorEnum;

namespace AldaRa.webservice
{
    /// <summary>
    /// adminsample 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class adminsample : System.Web.Services.WebService
    {
        /// <summary>
        /// One entity object per table this service writes: heYpcc for test parameters, heYpcs for
        /// test results (CallalorYpdacs), heYpdasj for samples (CallalorYpdasj) and heYpjh for
        /// borrow/return entries (CallalorYpdajh). They live for one service instance, so values
        /// read by requestValue in a method stay only for that call.
        /// </summary>
        BeltedorEnCallalorYpdacc heYpcc = new BeltedorEnCallalorYpdacc();
        BeltedorEnCallalorYpdacs heYpcs = new BeltedorEnCallalorYpdacs();
        BeltedorEnCallalorYpdasj heYpdasj = new BeltedorEnCallalorYpdasj();
        BeltedorEnCallalorYpdajh heYpjh = new BeltedorEnCallalorYpdajh();
        //全局变量
        GetBeltedor Gh = new GetBeltedor();

        /// <summary>
        /// Each request builds a new service instance, so this login check runs before every web
        /// method. When it fails, the fail JSON is passed to AldaRaOver, which the comment marks
        /// as ending the process.
        /// </summary>
        public adminsample()
        {
            //是否客户端调用
            Gh.SetValue("CallalorPcMb", "y");

            //-------判断是否登录
            if (!BeltedorGetFun.FunAdminLogin(Gh))
            {
                AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统"));//过程结束
            }
        }

        #region 测试参数的保存和删除

        /// <summary>
        /// Saves a test parameter record. Everything, including reading the request, is inside the
        /// try, so any exception becomes a fail reply rather than escaping.
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleCcSave()
        {
            string backjson;
            try
            {
                heYpcc.requestValue();
                if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ckhjwh"))
                {
                    // setInsertUpdate returns a count, and any value above zero is reported as
                    // success; zero or less gives the plain failure message.
                    if (heYpcc.setInsertUpdate(heYpcc) > 0)
                    {
                        backjson = AldaRaJson.JsonSuccess("添加或修改成功！");
                    }
                    else
                    {
                        backjson = AldaRaJson.JsonFail("添加或修改失败！");
                    }
                }
                else
                {
                    backjson = AldaRaJson.JsonFail("添加或修改失败，没有操作权限！");
                }

            }
            catch (Exception ex)
            {
                // The whole exception text, stack trace included, is sent back as the fail
                // message.
                backjson = AldaRaJson.JsonFail(ex.ToString());
            }
            AldaRaFun.AldaRaOver(backjson);
        }

        /// <summary>
        /// Deletes a test parameter record under the same permission code as the save. This method
        /// has no try/catch, so an exception from requestValue or delRecord leaves the method
        /// without reaching AldaRaOver here.
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleCcDele()
        {
            string backjson;

            // j starts at 0, so a missing or non-positive CallalorCcId skips the delete and falls
            // through to the delete-failed reply.
            int j = 0;
            heYpcc.requestValue();
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ckhjwh"))
            {
                if (heYpcc.CallalorCcId > 0)
                {
                    // The delete is keyed on the CallalorCcId column, using the id read from the
                    // request.
                    j = heYpcc.delRecord(heYpcc.CallalorCcId.ToString(), "CallalorCcId");
                }

                if (j > 0)
                {
                    backjson = AldaRaJson.JsonSuccess("删除成功！");
                }
                else
                {
                    backjson = AldaRaJson.JsonFail("删除失败！");
                }
            }
            else
            {
                backjson = AldaRaJson.JsonFail("删除失败，没有删除权限！");
            }
            AldaRaFun.AldaRaOver(backjson);
        }
        #endregion


        #region 样品的新增，修改，删除，查找功能，从产品中复制复制过来的
        /// <summary>
        /// 加载页面
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleMain()
        {
            BeltedorEnGlobalRequset hg = new BeltedorEnGlobalRequset();
            BeltedorEnCrmRequest he = new BeltedorEnCrmRequest();
            he.requestValue();

            // A local Gh hides the field of the same name, so the page query gets a fresh object
            // with only CallalorPcMb set, not the one the constructor's login check used.
            GetBeltedor Gh = new GetBeltedor();

            //是否客户端调用
            Gh.SetValue("CallalorPcMb", "y");
            int DataCount;
            // BeltedorSampleMainGetSqlPage returns the SQL text for one page and sets DataCount
            // through the out parameter. The total and the page rows then go together into
            // LayuiData.
            DataTable dt = AldaRaData.GetDataTable(BeltedorSample.BeltedorSampleMainGetSqlPage(he, Gh, out DataCount));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(DataCount, dt).ToString());
        }

        /// <summary>
        /// 保存样品
        /// </summary>
        [WebMethod(true), HttpMethod]
        public void BeltedorSampleSave()
        {
            BeltedorEnCallalorYpdasj he = new BeltedorEnCallalorYpdasj();
            // The request is read into the field heYpdasj; the local he is filled only in the
            // image branch below, from the stored record.
            heYpdasj.requestValue();
            string backjson;

            // Both codes are passed in one string, "ypsjzj,ypsjxg", so the check covers adding and
            // editing with a single call.
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypsjzj,ypsjxg"))
            {
                try
                {
                    //保存图片
                    if (heYpdasj.CallalorYpzt.Length > 50)
                    {
                        if (heYpdasj.CallalorYpid > 0)
                        {
                            //获取原来的样品记录
                            he.setValue(Gh, heYpdasj.CallalorYpid);
                        }

                        // The file type defaults to jpg and is switched only when the data header
                        // names another type. For example, a value starting
                        // "data:image/png;base64," contains "png;" and gives png.
                        string filetype = "jpg";
                        if (heYpdasj.CallalorYpzt.Contains("gif;"))
                        {
                            filetype = "gif";
                        }
                        else if (heYpdasj.CallalorYpzt.Contains("png;"))
                        {
                            filetype = "png";
                        }
                        else if (heYpdasj.CallalorYpzt.Contains("bmp;"))
                        {
                            filetype = "bmp";
                        }
                        // AldaRaBase64ToImage writes the file under UpWj_Djml + UpWj_Tpml, and its
                        // return value replaces the Base64 text in CallalorYpzt. The next line
                        // then strips the UpWj_Djml prefix before the save.
                        heYpdasj.CallalorYpzt = AldaRaFile.AldaRaBase64ToImage(heYpdasj.CallalorYpzt, BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, "", filetype, "../");
                       
                        //保存路径，带上2022/01/01/202201010506001234.gif
                        heYpdasj.CallalorYpzt = heYpdasj.CallalorYpzt.Replace(BeltedorUpWj.UpWj_Djml, "");
                    }

                    //提交保存
                    if (heYpdasj.setInsertUpdate(heYpdasj) > 0)
                    {
                        backjson = AldaRaJson.JsonSuccess("添加或修改成功！");
                    }
                    else
                    {
                        backjson = AldaRaJson.JsonFail("添加或修改失败！");
                    }
                }
                catch (Exception ex)
                {
                    backjson = AldaRaJson.JsonFail(ex.ToString());
                }
            }
            else
            {
                backjson = AldaRaJson.JsonFail("添加或修改失败，没有权限！");
            }

            AldaRaFun.AldaRaOver(backjson);
        }


        /// <summary>
        /// 删除样品
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleDelete()
        {
            // The sample row is loaded before the permission check so that its name, code and
            // image path are present for the file delete and the log entry below.
            heYpdasj.requestValue();
            string backjson;

            //获取这个样品的记录
            heYpdasj.setValue(Gh, heYpdasj.CallalorYpid);

            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdasc"))
            {
                // A non-positive CallalorYpid skips both reference checks and the delete, and
                // returns the parameter-error reply.
                if (heYpdasj.CallalorYpid > 0)
                {
                    //1，检测测试表是否有对应的数据，是则不能删除
                    string sqlText = @"
                    select
                     count(*) as aldaraCount
                    from " + AllVar.SjkQz() + @"CallalorYpdacs 
                    where CallalorYpid=" + heYpdasj.CallalorYpid.ToString() + @"
                    ";
                    // Counts the test result rows that refer to this sample; AldaRaGetNum turns
                    // the field value into the int used in the checks below.
                    int cj = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sqlText, "aldaraCount"));

                    //2，检测借还表是否有对应的数据，是则不能删除
                    if (cj.Equals(0))
                    {
                        sqlText = @"
                    select
                     count(*) as aldaraCount
                    from " + AllVar.SjkQz() + @"CallalorYpdajh 
                    where CallalorYpid=" + heYpdasj.CallalorYpid.ToString() + @"
                    ";
                        cj = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sqlText, "aldaraCount"));
                    }

                    if (cj > 0)
                    {
                        backjson = AldaRaJson.JsonFail("样品有测试或借还数据，删除失败！");
                    }
                    else if (AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorYpdasj where CallalorYpid=" + heYpdasj.CallalorYpid.ToString()) > 0)
                    {
                        //删除样品图片
                        if (heYpdasj.CallalorYpzt.Length > 0)
                        {
                            // The file path is built by prefixing CallalorSsMl to the stored
                            // relative image path.
                            AldaRaFile.AldaRaDeleteFile(Gh.GhCallalorBeltedor.CallalorSsMl+heYpdasj.CallalorYpzt, "../");
                        }

                        //写入日志
                        string content = "";
                        content = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "删除了“" + heYpdasj.CallalorYpmc + "(" + heYpdasj.CallalorWybh + ")”样品信息";
                        // The log text names the admin, the time, and the sample's name and
                        // CallalorWybh.
                        BeltedorDataProcess.BeltedorWriteLog(Gh, "15", content, "", "0");

                        backjson = AldaRaJson.JsonSuccess("删除成功！");
                    }
                    else
                    {

                        backjson = AldaRaJson.JsonFail("数据异常或之前已经被删除！");
                    }
                }
                else
                {
                    backjson = AldaRaJson.JsonFail("参数错误，删除失败");
                }
            }
            else
            {
                backjson = AldaRaJson.JsonFail("没有删除产品档案的操作权限，删除失败");
            }

            AldaRaFun.AldaRaOver(backjson);
        }

        /// <summary>
        /// 搜索标题关键字
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleSearch()
        {
            heYpdasj.requestValue();
            string backjson;

            // The search runs only when websafe.CheckData returns false for the keyword; otherwise
            // the parameter-error reply is sent.
            if (!websafe.CheckData(heYpdasj.CallalorWybh))
            {
                string sqlYpsj = BeltedorEnCallalorYpdasj.getSql(Gh, "");
                // A null keyword becomes empty, and single quotes are doubled before the text is
                // placed in the LIKE patterns. For example, ab'c becomes ab''c.
                string keyword = (heYpdasj.CallalorWybh ?? "").Replace("'", "''");

                //按样品名称或物联编码模糊查找
                string sqlText = "select * from (" + sqlYpsj + @")Ypsj 
                where (CallalorYpmc like '%" + keyword + "%' or CallalorWybh like '%" + keyword + "%')  ";

                //没有匹配的记录时，列出全部样品
                if (AldaRaData.CountCmd("select count(*) from (" + sqlText + ")abc").Equals(0))
                {
                    sqlText = "select * from (" + sqlYpsj + ")Ypsj";
                }

                // The using block disposes the table once JsonSuccess has built the reply from it.
                using (DataTable dtLog = AldaRaData.GetDataTable(sqlText))
                {
                    if (dtLog.Rows.Count.Equals(0))
                    {
                        backjson = AldaRaJson.JsonFail("没有查找到关于“" + heYpdasj.CallalorWybh + "”的样品信息！");
                    }
                    else
                    {
                        backjson = AldaRaJson.JsonSuccess("样品信息查找成功", dtLog);
                    }
                }
            }
            else
            {
                backjson = AldaRaJson.JsonFail("查询参数错误！");
            }

            AldaRaFun.AldaRaOver(backjson);
        }
        #endregion

        #region 测试状态的保存和删除

        /// <summary>
        /// 加载页面
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleTestMain()
        {
            BeltedorEnGlobalRequset hg = new BeltedorEnGlobalRequset();
            BeltedorEnCrmRequest he = new BeltedorEnCrmRequest();
            he.requestValue();

            // This local Gh hides the field, as in BeltedorSampleMain.
            GetBeltedor Gh = new GetBeltedor();

            //是否客户端调用
            Gh.SetValue("CallalorPcMb", "y");
            int DataCount;
            // Same paging pattern as BeltedorSampleMain, with BeltedorSampleMainGetSqlTestPage
            // supplying the SQL text and the total count.
            DataTable dt = AldaRaData.GetDataTable(BeltedorSample.BeltedorSampleMainGetSqlTestPage(he, Gh, out DataCount));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(DataCount, dt).ToString());
        }

        /// <summary>
        /// 保存样品测试
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleCsSave()
        {
            string backjson;
            try
            {
                heYpcs.requestValue();
                // A CallalorYpid of zero is rejected before the permission check, with the
                // no-sample message.
                if (heYpcs.CallalorYpid.Equals(0))
                {
                    backjson = AldaRaJson.JsonFail("添加或修改失败，没有样品数据！");
                }
                else if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjglr,csjgxg"))
                {
                    // The recorder id, name and time are always taken from the logged-in admin and
                    // the current clock, replacing whatever the request carried.
                    heYpcs.CallalorLrrid = Gh.GhCallalorBeltedor.Glcy.Admin;
                    heYpcs.CallalorLrr = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                    heYpcs.CallalorLrsj = DateTime.Now.ToString();

                    if (heYpcs.setInsertUpdate(heYpcs) > 0)
                    {
                        //更新该样品的测试状态
                        if (heYpcs.CallalorYpid > 0)
                        {
                            List<string> list = new List<string>();
                            // After any successful test save, the sample is marked as tested
                            // (CallalorSfcs=1). This runs as a separate command after the save and
                            // its result is not checked.
                            string sql = "update " + AllVar.SjkQz() + "CallalorYpdasj set CallalorSfcs=1 where CallalorYpid=" + heYpcs.CallalorYpid.ToString();
                            list.Add(sql);
                            AldaRaData.ExecuteMoreCmd(list);
                        }

                        backjson = AldaRaJson.JsonSuccess("添加或修改成功！");
                    }
                    else
                    {
                        backjson = AldaRaJson.JsonFail("添加或修改失败！");
                    }
                }
                else
                {
                    backjson = AldaRaJson.JsonFail("添加或修改失败，没有操作权限！");
                }

            }
            catch (Exception ex)
            {
                backjson = AldaRaJson.JsonFail(ex.ToString());
            }
            AldaRaFun.AldaRaOver(backjson);
        }

        /// <summary>
        /// 删除测试记录
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampletestDelete()
        {
            string backjson,sql;
            // The test record is loaded by CallalorCsid first, because the next load needs its
            // CallalorYpid to find the sample for the log text.
            heYpcs.requestValue();
            //获取存档的记录
            heYpcs.setValue(Gh, heYpcs.CallalorCsid.ToString(), "CallalorCsid");

            //获取所属样品的内容
            heYpdasj.setValue(Gh, heYpcs.CallalorYpid);

            string content;//日志内容
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "csjgsc"))
            {
                // A non-positive CallalorCsid skips the delete and returns the parameter-error
                // reply.
                if (heYpcs.CallalorCsid > 0)
                {
                    List<string> list = new List<string>();

                    //删除附件
                    sql= "delete from " + AllVar.SjkQz() + "CallalorYpdacsfj where CallalorCsid=" + heYpcs.CallalorCsid.ToString();
                    list.Add(sql);

                    //删除测试记录
                    sql = "delete from " + AllVar.SjkQz() + "CallalorYpdacs where CallalorCsid=" + heYpcs.CallalorCsid.ToString();
                    list.Add(sql);
                    
                    if (AldaRaData.ExecuteMoreCmd(list) > 0)
                    {
                        //写入日志
                        content = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "删除了“" + heYpdasj.CallalorYpmc + "于" +heYpcs.CallalorCsrq+ ")”产品的样品测试信息";
                        BeltedorDataProcess.BeltedorWriteLog(Gh, "15", content, "", "0");

                        backjson = AldaRaJson.JsonSuccess("删除成功！");
                    }
                    else
                    {

                        backjson = AldaRaJson.JsonFail("数据异常或之前已经被删除！");
                    }
                }
                else
                {
                    backjson = AldaRaJson.JsonFail("参数错误，删除失败");
                }
            }
            else
            {
                backjson = AldaRaJson.JsonFail("没有删除的操作权限，删除失败！");
            }

            AldaRaFun.AldaRaOver(backjson);
        }
        #endregion

        #region 样品借还的保存和删除

        /// <summary>
        /// 加载页面
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleBoreMain()
        {
            BeltedorEnGlobalRequset hg = new BeltedorEnGlobalRequset();
            BeltedorEnCrmRequest he = new BeltedorEnCrmRequest();
            he.requestValue();

            // This local Gh hides the field, as in BeltedorSampleMain.
            GetBeltedor Gh = new GetBeltedor();

            //是否客户端调用
            Gh.SetValue("CallalorPcMb", "y");
            int DataCount;
            // Same paging pattern again, with BeltedorSampleMainGetSqlBorePage supplying the SQL
            // text and the total count.
            DataTable dt = AldaRaData.GetDataTable(BeltedorSample.BeltedorSampleMainGetSqlBorePage(he, Gh, out DataCount));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(DataCount, dt).ToString());
        }

        /// <summary>
        /// 保存样品借还
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleJhSave()
        {
            string backjson;
            try
            {
                heYpjh.requestValue();
                // As in the test save, a CallalorYpid of zero is rejected before the permission
                // check is reached.
                if (heYpjh.CallalorYpid.Equals(0))
                {
                    backjson = AldaRaJson.JsonFail("添加或修改失败，没有样品数据！");
                }
                else if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypjhcz,zzjhcz"))
                {
                    // The operator id, name and time come from the logged-in admin and the current
                    // clock, replacing any values sent in the request.
                    heYpjh.CallalorCzrid = Gh.GhCallalorBeltedor.Glcy.Admin;
                    heYpjh.CallalorCzr = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
                    heYpjh.CallalorCzsj = DateTime.Now.ToString();

                    if (heYpjh.setInsertUpdate(heYpjh) > 0)
                    {
                        //更新样品的最新借还状态
                        if (heYpjh.CallalorYpid > 0)
                        {
                            List<string> list = new List<string>();
                            string sql; 
                            
                            // The sample's location state follows the latest borrow/return action.
                            // Borrowing (1) sets CallalorSfzcw to 2, returning (2) sets it to 1,
                            // and any other action sets it to 9.
                            if (heYpjh.CallalorJhzt.Equals(1))
                            {
                                //借用：样品借出
                                sql = "update " + AllVar.SjkQz() + "CallalorYpdasj set CallalorSfzcw=2 where CallalorYpid=" + heYpjh.CallalorYpid.ToString();
                            }
                            else if(heYpjh.CallalorJhzt.Equals(2))
                            {
                                //归还：样品存放
                                sql = "update " + AllVar.SjkQz() + "CallalorYpdasj set CallalorSfzcw=1 where CallalorYpid=" + heYpjh.CallalorYpid.ToString();
                            }
                            else
                            {
                                //其他：样品异常
                                sql = "update " + AllVar.SjkQz() + "CallalorYpdasj set CallalorSfzcw=9 where CallalorYpid=" + heYpjh.CallalorYpid.ToString();
                            }
                            list.Add(sql);
                            // The status update runs as its own command after the save, and its
                            // result is not checked. Success is reported on the save's count
                            // alone.
                            AldaRaData.ExecuteMoreCmd(list);
                        }

                        backjson = AldaRaJson.JsonSuccess("添加或修改成功！");
                    }
                    else
                    {
                        backjson = AldaRaJson.JsonFail("添加或修改失败！");
                    }
                }
                else
                {
                    backjson = AldaRaJson.JsonFail("添加或修改失败，没有操作权限！");
                }

            }
            catch (Exception ex)
            {
                backjson = AldaRaJson.JsonFail(ex.ToString());
            }
            AldaRaFun.AldaRaOver(backjson);
        }

        /// <summary>
        /// 删除借还信息
        /// </summary>
        [WebMethod(EnableSession = true), HttpMethod]
        public void BeltedorSampleboreDelete()
        {
            string backjson, sql;
            heYpjh.requestValue();
            //获取存档的记录
            heYpjh.setValue(Gh, heYpjh.CallalorJhid);

            //获取所属样品的内容
            heYpdasj.setValue(Gh, heYpjh.CallalorYpid);

            string content;//日志内容
            if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "ypjhcz"))
            {
                //检测是否是最后一条记录
                sql = "select max(CallalorJhid) as maxId from " + AllVar.SjkQz() + "CallalorYpdajh where CallalorYpid=" + heYpjh.CallalorYpid.ToString();
                int cj = AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue(sql, "maxId"));
                if (heYpjh.CallalorJhid.Equals(cj))
                {
                    // Reached only after the id has matched the maximum; a non-positive
                    // CallalorJhid gets the parameter-error reply with the id shown in brackets.
                    if (heYpjh.CallalorJhid > 0)
                    {
                        List<string> list = new List<string>();

                        //删除记录时，重新更新样品的最新状态
                        sql = "update " + AllVar.SjkQz() + "CallalorYpdasj set CallalorSfzcw=" + heYpjh.CallalorJhzt.ToString() + " where CallalorYpid=" + heYpjh.CallalorYpid.ToString();
                        list.Add(sql);

                        //删除记录
                        sql = "delete from " + AllVar.SjkQz() + "CallalorYpdajh where CallalorJhid=" + heYpjh.CallalorJhid.ToString();
                        list.Add(sql);


                        if (AldaRaData.ExecuteMoreCmd(list) > 0)
                        {
                            //写入日志
                            content = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "撤消了“" + heYpdasj.CallalorYpmc + "于" + heYpjh.CallalorJhsj + ")”样品" + Enum.GetName(typeof(BeltedorEnum.BeltedorOaEnum.BeltedorYpjhzt), heYpjh.CallalorJhzt) + "的信息";
                            BeltedorDataProcess.BeltedorWriteLog(Gh, "15", content, "", "0");

                            backjson = AldaRaJson.JsonSuccess("撤销成功！");
                        }
                        else
                        {

                            backjson = AldaRaJson.JsonFail("数据异常或之前已经被删除！");
                        }
                    }
                    else
                    {
                        backjson = AldaRaJson.JsonFail("参数错误，删除失败【" + heYpjh.CallalorJhid.ToString() + "】。");
                    }
                }
                else
                {
                    // Reached when the entry is not the newest for its sample, so earlier entries
                    // stay until the later ones are undone.
                    backjson = AldaRaJson.JsonFail("只能从最后一条开始撤消，删除失败");
                }
            }
            else
            {
                backjson = AldaRaJson.JsonFail("没有删除的操作权限，删除失败！");
            }

            AldaRaFun.AldaRaOver(backjson);
        }
        #endregion
    }
}
