/*
 * Serves the admin product-archive endpoints over the CallalorCpdasj table: a paged list, save
 * (insert or update), delete, picture removal and keyword search. The constructor runs before
 * every web method, checks the admin login through the shared Gh field, and later permission
 * checks and log entries read that same field. Save, delete and picture removal fill the shared
 * heCpdasj entity with requestValue, check a permission code, build SQL text with SqlText
 * escaping, run it through AldaRaData and write a log entry on success. Every method ends by
 * passing its JSON reply to AldaRaOver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Script.Services;
using System.Security.Cryptography;
using System.Web.SessionState;
using System.Data.SqlClient;
using FennoNor;
using TalraRa;
using PrideRen;
using BrimeRix;
using AldaRaSub;
using PrivaNix = TalraRa.PrivaNix;
using AldaRa;
using BeltedorModel = TalraRa.BeltedorModel;


namespace AldaRa.webservice
{
    /// <summary>
    /// admingoods 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://www.sample-cms.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class admingoods : System.Web.Services.WebService
    {
        /// <summary>
        /// Shared by the constructor's login check and by the save, delete, picture and search
        /// methods for permission checks, the admin name and log entries.
        /// </summary>
        PrivaNix.GetBeltedor Gh = new PrivaNix.GetBeltedor();
        /// <summary>
        /// Request entity used by save, delete and picture removal; the search method declares its
        /// own local instance instead.
        /// </summary>
        PrivaNix.HdhCrm.HdhEnCallalorCpdasj heCpdasj = new PrivaNix.HdhCrm.HdhEnCallalorCpdasj();
        public admingoods()
        {
            // The CallalorPcMb value is set before FunAdminLogin reads Gh; if the login check
            // fails, a failure JSON is handed to AldaRaOver.
            Gh.SetValue("CallalorPcMb", "y");
            if (!BeltedorModel.BeltedorGetFun.FunAdminLogin(Gh))
            {
                AldaRaSub.AldaRaFun.AldaRaOver(AldaRaJson.JsonFail("未登录系统", null));
            }
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 产品档案主页
        /// </summary>
        [WebMethod(EnableSession = true)]
        [HttpMethod]//产品档案主页
        public void HdhGoodsMain()
        {
            PrivaNix.BeltedorEnGlobalRequset GRquest = new PrivaNix.BeltedorEnGlobalRequset();
            PrivaNix.BeltedorCrm.BeltedorEnCrmRequest hecrm = new PrivaNix.BeltedorCrm.BeltedorEnCrmRequest();
            hecrm.requestValue();
            // Uses a fresh local Gh with the same CallalorPcMb setting rather than the field.
            PrivaNix.GetBeltedor Gh = new PrivaNix.GetBeltedor();
            Gh.SetValue("CallalorPcMb", "y");
            int rows;
            // BeltedorGoodsMainGetSqlPage builds the page query from hecrm and Gh and outputs the
            // total count in rows; the table and that count go to LayuiData with code "0".
            DataTable dt = AldaRaData.GetDataTable(BrimeRix.BeltedorAdmin.BeltedorGoods.BeltedorGoodsMainGetSqlPage(hecrm, Gh, out rows));
            AldaRaFun.AldaRaOver(AldaRaJson.LayuiData(rows, dt, "0", "").ToString());
        }

        //插入或更新产品
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhGoodsSave()
        {
            List<string> ls = new List<string>();
            heCpdasj.requestValue();
            // A trimmed CallalorCptp longer than 30 characters is taken as base64 image data,
            // saved as a jpg under UpWj_Djml plus UpWj_Tpml, and replaced by the saved path with
            // the UpWj_Djml prefix removed.
            if (heCpdasj.CallalorCptp.Trim().Length > 30)
            {
                heCpdasj.CallalorCptp = AldaRaSub.AldaRaFile.AldaRaBase64ToImage(heCpdasj.CallalorCptp, TalraRa.BeltedorUpWj.UpWj_Djml + TalraRa.BeltedorUpWj.UpWj_Tpml, "", "jpg", "../").Replace(TalraRa.BeltedorUpWj.UpWj_Djml, "");
            }
            // The recorder name always comes from the logged-in admin, not from the request.
            heCpdasj.CallalorLrrxm = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
            int i = 0;
            string result = "", wttx = "";
            // A positive CallalorCpid selects the update branch; zero or a negative id selects
            // insert.
            if (heCpdasj.CallalorCpid > 0)
            {
                // Update requires the permission code cpdaxg; without it i stays 0 and the method
                // replies with a failure.
                if (BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdaxg", false))
                {
                    // The picture column is only written when the trimmed CallalorCptp is longer
                    // than 5 characters, so an empty value keeps the stored picture.
                    string sqlupdate = "update " + AllVar.SjkQz() + "CallalorCpdasj  set CallalorFlid='" + heCpdasj.CallalorFlid.ToString() + "',CallalorCpmc='" + SqlText(heCpdasj.CallalorCpmc) + "'"
                        + ",CallalorCpxh='" + SqlText(heCpdasj.CallalorCpxh) + "',CallalorCpgg='" + SqlText(heCpdasj.CallalorCpgg) + "',CallalorCpdw='" + SqlText(heCpdasj.CallalorCpdw) + "'"
                        + ",CallalorKcsl=" + heCpdasj.CallalorKcsl.ToString() + ",CallalorKcyj=" + heCpdasj.CallalorKcyj.ToString() + ",CallalorCbjg=" + heCpdasj.CallalorCbjg.ToString()
                        + ",CallalorXsjg=" + heCpdasj.CallalorXsjg.ToString() + ",CallalorBjsm='" + SqlText(heCpdasj.CallalorBjsm) + "',CallalorLrrxm='" + SqlText(heCpdasj.CallalorLrrxm) + "' "
                        + (heCpdasj.CallalorCptp.Trim().Length > 5 ? ",CallalorCptp='" + SqlText(heCpdasj.CallalorCptp) + "'" : "")
                        + " where CallalorCpid=" + heCpdasj.CallalorCpid.ToString();

                    ls.Add(sqlupdate);
                    // The list holds only this one statement; i is taken as the affected-row
                    // result that decides success.
                    i = AldaRaData.ExecuteMoreCmd(ls);
                    if (i > 0)
                    {
                        result = "产品档案数据修改成功！";
                        wttx = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "修改了“" + heCpdasj.CallalorCpmc + "”的产品信息";
                    }
                    else
                    {
                        result = "产品档案数据修改失败！";
                    }
                }
                else
                {
                    result = "没有操作权限，修改失败 ！";
                }
            }
            else
            {
                // Insert requires the permission code cpdalr.
                if (BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdalr", false))
                {
                    // Counts existing rows with the same CallalorFlid, CallalorCpxh and
                    // CallalorCpmc; the insert only runs when that count is 0, otherwise the reply
                    // reports a duplicate.
                    string sqlYz = "select count(1) from " + AllVar.SjkQz() + "CallalorCpdasj where CallalorFlid=" + heCpdasj.CallalorFlid.ToString() + " and CallalorCpxh='" + SqlText(heCpdasj.CallalorCpxh) + "' and CallalorCpmc='" + SqlText(heCpdasj.CallalorCpmc) + "'";
                    if (AldaRaData.CountCmd(sqlYz).Equals(0))
                    {
                        string sqlinsert = "\r\n                        insert into " + AllVar.SjkQz() + @"CallalorCpdasj(CallalorFlid,CallalorCpmc,CallalorCpxh,CallalorCpgg,CallalorCpdw,CallalorKcsl,CallalorKcyj,CallalorCbjg,CallalorXsjg,CallalorBjsm,CallalorLrrxm,CallalorCptp)
                        values(" + heCpdasj.CallalorFlid.ToString() + @",'" + SqlText(heCpdasj.CallalorCpmc) + "','" + SqlText(heCpdasj.CallalorCpxh) + "','" + SqlText(heCpdasj.CallalorCpgg) + "','" + SqlText(heCpdasj.CallalorCpdw) + "'" + @"
                              ," + heCpdasj.CallalorKcsl.ToString() + "," + heCpdasj.CallalorKcyj.ToString() + "," + heCpdasj.CallalorCbjg.ToString() + "," + heCpdasj.CallalorXsjg.ToString() + ",'" + SqlText(heCpdasj.CallalorBjsm) + "'" + @"
                              ,'" + SqlText(heCpdasj.CallalorLrrxm) + "'" + @"
                              ,'" + SqlText(heCpdasj.CallalorCptp) + @"'
                              )";


                        i = AldaRaData.ExecuteCmd(sqlinsert);
                        if (i > 0)
                        {
                            result = "新增录入产品档案数据成功！";
                            wttx = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "录入了“" + heCpdasj.CallalorCpmc + "”的产品信息";
                        }
                        else
                        {
                            result = "新增录入产品档案数据失败！";
                        }
                    }
                    else
                    {
                        result = "产品档案数据重复录入！";
                    }

                }
                else
                {
                    result = "没有操作权限，新增产品档案失败 ！";
                }
            }
            string json;
            // i is above 0 only when the update or insert reported affected rows; a denied
            // permission or duplicate leaves it at 0, so result goes out as a failure and nothing
            // is logged.
            if (i > 0)
            {
                //写入后台日志
                BeltedorDataProcess.BeltedorWriteLog(Gh, "10", wttx, "", "0");

                json = AldaRaJson.JsonSuccess(result, null);
            }
            else
            {
                json = AldaRaJson.JsonFail(result, null);
            }

            AldaRaFun.AldaRaOver(json);
        }

        //删除产品
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhGoodsDelete()
        {
            heCpdasj.requestValue();
            // The file deletion and log text below read CallalorCptp, CallalorCpmc and
            // CallalorCpxh as they stand after this call.
            heCpdasj.setValue(Gh, heCpdasj.CallalorCpid);
            string resultjson;

            // Both delete and picture removal require the permission code cpdasc.
            if (BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdasc", false))
            {
                if (heCpdasj.CallalorCpid > 0)
                {
                    string sqldel = "delete from " + AllVar.SjkQz() + "CallalorCpdasj where CallalorCpid=" + heCpdasj.CallalorCpid.ToString() + "";
                    if (AldaRaData.ExecuteCmd(sqldel) > 0)
                    {
                        // The picture file is only removed after the row delete reports affected
                        // rows; its path is joined to CallalorSsMl first.
                        if (heCpdasj.CallalorCptp.Length > 0)
                        {
                            AldaRaFile.AldaRaDeleteFile(Gh.GhCallalorBeltedor.CallalorSsMl + heCpdasj.CallalorCptp, "../");
                        }
                        string wttx = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "删除了“" + heCpdasj.CallalorCpmc + "(" + heCpdasj.CallalorCpxh + ")”产品信息";
                        BeltedorDataProcess.BeltedorWriteLog(Gh, "10", wttx, "", "0");
                        resultjson = AldaRaJson.JsonSuccess("删除成功！", null);
                    }
                    else
                    {
                        // Zero affected rows, for example an id already deleted, gives this
                        // failure and no log entry.
                        resultjson = AldaRaJson.JsonFail("数据异常或之前已经被删除！", null);
                    }
                }
                else
                {
                    resultjson = AldaRaJson.JsonFail("参数错误，删除失败", null);
                }
            }
            else
            {
                resultjson = AldaRaJson.JsonFail("没有删除产品档案的操作权限，删除失败", null);
            }
            AldaRaFun.AldaRaOver(resultjson);
        }

        //删除产品图片
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhGoodsDelPic()
        {
            heCpdasj.requestValue();
            heCpdasj.setValue(Gh, heCpdasj.CallalorCpid);
            string resultjson;
            string sczml = AldaRaFun.AldaRaAppVarGet("UpWj_Sczml");
            if (BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "cpdasc", false))
            {
                if (heCpdasj.CallalorCpid > 0)
                {
                    // The file is only deleted when the trimmed path starts, case-insensitively,
                    // with the UpWj_Sczml directory; e.g. with that directory as the prefix the
                    // file goes, otherwise only the column is cleared.
                    if (heCpdasj.CallalorCptp.Trim().ToLower().IndexOf(sczml.ToLower()).Equals(0))
                    {
                        AldaRaFile.AldaRaDeleteFile(heCpdasj.CallalorCptp, "../");
                    }
                    // The picture column is cleared whether or not a file was deleted; success
                    // depends only on this update's affected rows.
                    string sqlupdate = "update " + AllVar.SjkQz() + "CallalorCpdasj set CallalorCptp='' where CallalorCpid=" + heCpdasj.CallalorCpid.ToString() + "";
                    if (AldaRaData.ExecuteCmd(sqlupdate) > 0)
                    {
                        string wttx = Gh.GhCallalorBeltedor.Glcy.Admin_Xm + "于" + DateTime.Now.ToString() + "删除了“" + heCpdasj.CallalorCpmc + "(" + heCpdasj.CallalorCpxh + ")”的图片";
                        BeltedorDataProcess.BeltedorWriteLog(Gh, "10", wttx, "", "0");
                        resultjson = AldaRaJson.JsonSuccess("删除成功！", null);
                    }
                    else
                    {
                        resultjson = AldaRaJson.JsonFail("数据异常或之前已经被删除！", null);
                    }
                }
                else
                {
                    resultjson = AldaRaJson.JsonFail("参数错误，删除失败", null);
                }
            }
            else
            {
                resultjson = AldaRaJson.JsonFail("没有删除产品档案的操作权限，删除失败", null);
            }
            AldaRaFun.AldaRaOver(resultjson);
        }

        //查询产品
        [WebMethod(EnableSession = true)]
        [HttpMethod]
        public void HdhGoodsSearch()
        {
            PrivaNix.HdhCrm.HdhEnCallalorCpdasj heCpdasj = new PrivaNix.HdhCrm.HdhEnCallalorCpdasj();
            heCpdasj.requestValue();
            string resultjson;
            // When CheckData returns true for the keyword, no query runs and the reply is a
            // parameter error.
            if (!AldaRaSub.websafe.CheckData(heCpdasj.CallalorCpmc))
            {
                string sql1 = PrivaNix.HdhCrm.HdhEnCallalorCpdasj.getSql(Gh, "");
                string keyword = SqlText(heCpdasj.CallalorCpmc);
                // The escaped keyword is matched as a substring of CallalorCpmc, CallalorCpxh or
                // CallalorCpgg over the base query from getSql.
                string sql = "select * from (" + sql1 + ")Cpda where CallalorCpmc like '%" + keyword + "%' or CallalorCpxh like '%" + keyword + "%' or CallalorCpgg like '%" + keyword + "%' ";
                // If the keyword matches nothing, the query falls back to the unfiltered base
                // query bounded by the Top and Limit fragments HdhGetPageTopRecord builds for 50
                // and 1.
                if (AldaRaData.CountCmd("select count(*) from (" + sql + ")abc").Equals(0))
                {
                    sql = "select " + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(50, 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Top, 1) + " * from (" + sql1 + ")Cpda " + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(50, 1, TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Limit, 1) + "";
                }

                using (DataTable dttables = AldaRaData.GetDataTable(sql))
                {
                    // An empty table, from either the keyword query or the fallback, gives a
                    // failure reply; otherwise the rows are returned with the success JSON.
                    if (dttables.Rows.Count.Equals(0))
                    {
                        resultjson = AldaRaJson.JsonFail("没有查找到关于“" + heCpdasj.CallalorCpmc + "”的产品信息！" + sql, null);
                    }
                    else
                    {
                        resultjson = AldaRaJson.JsonSuccess("产品信息查找成功", dttables);
                    }
                }

            }
            else
            {
                resultjson = AldaRaJson.JsonFail("查询参数错误！", null);
            }
            AldaRaFun.AldaRaOver(resultjson);
        }



    }





}
