/*
 * Holds one CallalorGwc table row, keeping each column as a string that starts out empty.
 * setFieldCallalorGwc picks a row by the pair of CallalorYh and CallalorCp and hands the first
 * match to getDataRow. getRequest instead fills every property from request keys with the same
 * names. The constructor, getDataRow and getRequest each cover the same eight fields, so a new
 * column is added to all three.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using AldaRaSub;
using FennoNor;
//购物车
namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorGwc
    {
        /// <summary>
        ///购物用户
        /// </summary>
        public string CallalorYh { get; set; }
        /// <summary>
        ///购物产品
        /// </summary>
        public string CallalorCp { get; set; }
        /// <summary>
        ///产品金额
        /// </summary>
        public string CallalorDj { get; set; }
        /// <summary>
        ///产品单位
        /// </summary>
        public string CallalorDw { get; set; }
        /// <summary>
        ///SPHH
        /// </summary>
        public string CallalorSphh { get; set; }
        /// <summary>
        ///购物数量
        /// </summary>
        public string CallalorSl { get; set; }
        /// <summary>
        ///规格名称
        /// </summary>
        public string CallalorGgmc { get; set; }
        /// <summary>
        ///加入时间
        /// </summary>
        public string CallalorSj { get; set; }
        /// <summary>
        /// 添加属性
        /// </summary>
        public BeltedorEnCallalorGwc()
        {
            CallalorYh = "";
            CallalorCp = "";
            CallalorDj = "";
            CallalorDw = "";
            CallalorSphh = "";
            CallalorSl = "";
            CallalorGgmc = "";
            CallalorSj = "";
        }
        /// <summary>
        /// 通过产品ID和购物用户设置属性
        /// </summary>
        /// <param name="varCallalorCp"></param>
        /// <param name="varCallalorYh"></param>
        public void setFieldCallalorGwc(string varCallalorCp, string varCallalorYh)
        {
            // The product id is passed through AldaRaGetNum and back to text, so the SQL gets
            // a bare number instead of a quoted value.
            varCallalorCp = AldaRaFun.AldaRaGetNum(varCallalorCp).ToString();
            // The user value is quoted with its single quotes doubled, and a null user becomes ''.
            // For varCallalorCp "12" and user "ann" the filter is CallalorYh='ann' and
            // CallalorCp=12.
            string Sql = "select * from " + AllVar.SjkQz() + "CallalorGwc where CallalorYh='" + (varCallalorYh ?? "").Replace("'", "''")
                + "' and CallalorCp=" + varCallalorCp;
            using (DataTable dt = AldaRaData.GetDataTable(Sql))
            {
                // Only the first matching row is loaded. When nothing matches, the earlier values
                // stay, which are "" on a new object.
                if (dt.Rows.Count > 0)
                {
                    getDataRow(dt.Rows[0]);
                }
            }
        }
        /// <summary>
        /// 依据dataRow设置属性
        /// </summary>
        /// <param name="Dr"></param>
        public void getDataRow(DataRow Dr)
        {
            // Dr must contain all eight column names, because a missing name makes the DataRow
            // indexer throw ArgumentException.
            CallalorYh = AldaRaFun.AldaRaObjectToString(Dr["CallalorYh"]);
            CallalorCp = AldaRaFun.AldaRaObjectToString(Dr["CallalorCp"]);
            CallalorDj = AldaRaFun.AldaRaObjectToString(Dr["CallalorDj"]);
            CallalorDw = AldaRaFun.AldaRaObjectToString(Dr["CallalorDw"]);
            CallalorSphh = AldaRaFun.AldaRaObjectToString(Dr["CallalorSphh"]);
            CallalorSl = AldaRaFun.AldaRaObjectToString(Dr["CallalorSl"]);
            CallalorGgmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorGgmc"]);
            CallalorSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorSj"]);
        }
        /// <summary>
        /// 依据Request设置属性
        /// </summary>
        public void getRequest()
        {
            // Every property is replaced by its request value, so any values loaded earlier from
            // the database do not survive this call.
            CallalorYh = AldaRaFun.AldaRaRequest("CallalorYh");
            CallalorCp = AldaRaFun.AldaRaRequest("CallalorCp");
            CallalorDj = AldaRaFun.AldaRaRequest("CallalorDj");
            CallalorDw = AldaRaFun.AldaRaRequest("CallalorDw");
            CallalorSphh = AldaRaFun.AldaRaRequest("CallalorSphh");
            CallalorSl = AldaRaFun.AldaRaRequest("CallalorSl");
            CallalorGgmc = AldaRaFun.AldaRaRequest("CallalorGgmc");
            CallalorSj = AldaRaFun.AldaRaRequest("CallalorSj");
        }
    }
}
