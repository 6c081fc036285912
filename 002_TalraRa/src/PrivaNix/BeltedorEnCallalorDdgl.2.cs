/*
 * Holds one row of the CallalorDdgl table, found under the prefix from AllVar.SjkQz(). Every
 * column is kept as a string. The constructor sets every property to an empty string. Values are
 * then filled in one of two ways: setValue looks up a row by CallalorDdh and passes the first
 * match to getDataRow, or getRequest reads each value from the request. Property names, column
 * names and request keys are the same 19 identifiers. A new field therefore has to be added to the
 * property list, the constructor, getDataRow and getRequest together.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using AldaRaSub;
using FennoNor;
//订单管理

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// Each property is a string, whatever the column holds, so callers do any numeric or date
    /// parsing themselves.
    /// </summary>
    public class BeltedorEnCallalorDdgl
    {
        /// <summary>
        ///订单号
        /// </summary>
        public string CallalorDdh { get; set; }
        /// <summary>
        ///下单时间
        /// </summary>
        public string CallalorXdsj { get; set; }
        /// <summary>
        ///订单金额
        /// </summary>
        public string CallalorDdje { get; set; }
        /// <summary>
        ///订单状态
        /// </summary>
        public string CallalorDdzt { get; set; }
        /// <summary>
        ///用户ID
        /// </summary>
        public string CallalorUid { get; set; }
        /// <summary>
        ///付款状态
        /// </summary>
        public string CallalorIsFk { get; set; }
        /// <summary>
        ///订单说明
        /// </summary>
        public string CallalorDdsm { get; set; }
        /// <summary>
        ///快递公司
        /// </summary>
        public string CallalorKtgs { get; set; }
        /// <summary>
        ///快递单号
        /// </summary>
        public string CallalorKtdh { get; set; }
        /// <summary>
        ///支付方式
        /// </summary>
        public string CallalorZffs { get; set; }
        /// <summary>
        ///支付交易号
        /// </summary>
        public string CallalorZfjyh { get; set; }
        /// <summary>
        ///配送时间
        /// </summary>
        public string CallalorPcSj { get; set; }
        /// <summary>
        ///送货地址
        /// </summary>
        public string CallalorShdz { get; set; }
        /// <summary>
        ///收货银行
        /// </summary>
        public string CallalorSsbk { get; set; }
        /// <summary>
        ///付款时间
        /// </summary>
        public string CallalorFkSj { get; set; }
        /// <summary>
        ///OpenStr
        /// </summary>
        public string CallalorStr { get; set; }
        /// <summary>
        ///订单结束备注
        /// </summary>
        public string CallalorEnd { get; set; }
        /// <summary>
        ///折扣id
        /// </summary>
        public string CallalorZkid { get; set; }
        /// <summary>
        ///订单类型
        /// </summary>
        public string CallalorDdlx { get; set; }
        /// <summary>
        ///添加属性
        /// </summary>
        public BeltedorEnCallalorDdgl()
        {
            // Properties start as empty strings, never null, so a lookup that finds no row leaves
            // "" in every field.
            CallalorDdh = "";
            CallalorXdsj = "";
            CallalorDdje = "";
            CallalorDdzt = "";
            CallalorUid = "";
            CallalorIsFk = "";
            CallalorDdsm = "";
            CallalorKtgs = "";
            CallalorKtdh = "";
            CallalorZffs = "";
            CallalorZfjyh = "";
            CallalorPcSj = "";
            CallalorShdz = "";
            CallalorSsbk = "";
            CallalorFkSj = "";
            CallalorStr = "";
            CallalorEnd = "";
            CallalorZkid = "";
            CallalorDdlx = "";
        }
        /// <summary>
        /// 根据订单号设置属性
        /// </summary>
        /// <param name="BeltedorDd">订单号</param>
        public void setValue(string BeltedorDd = "")
        {
            // Trim is used only for this length test, so a key with three or fewer non-space
            // characters runs no query. For example "abc" is skipped and " 1234 " is looked up.
            // The default "" is skipped too, while a null argument throws at Trim.
            if (BeltedorDd.Trim().Length > 3)
            {
                // The untrimmed key goes into the query, so padding spaces are part of the
                // compared value. Single quotes are doubled, so O'Neil becomes 'O''Neil' inside
                // the literal.
                string Sql = "select * from " + AllVar.SjkQz() + "CallalorDdgl where CallalorDdh='" + BeltedorDd.Replace("'", "''") + "'";
                using (DataTable dt = AldaRaData.GetDataTable(Sql))
                {
                    // With no matching row the properties keep whatever they held before, which is
                    // all "" on a new object but earlier values on a reused one.
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row is used, so when several rows share a CallalorDdh the
                        // database's row order decides which one is loaded.
                        getDataRow(dt.Rows[0]);
                    }
                }
            }
        }
        /// <summary>
        /// 根据dataRow设置属性
        /// </summary>
        /// <param name="Dr"></param>
        public void getDataRow(DataRow Dr)
        {
            // The row must contain all 19 named columns, because the DataRow string indexer throws
            // ArgumentException for a missing one. Each cell goes through AldaRaObjectToString, so
            // every property ends up as text whatever the column type is.
            CallalorDdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdh"]);
            CallalorXdsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorXdsj"]);
            CallalorDdje = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdje"]);
            CallalorDdzt = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdzt"]);
            CallalorUid = AldaRaFun.AldaRaObjectToString(Dr["CallalorUid"]);
            CallalorIsFk = AldaRaFun.AldaRaObjectToString(Dr["CallalorIsFk"]);
            CallalorDdsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdsm"]);
            CallalorKtgs = AldaRaFun.AldaRaObjectToString(Dr["CallalorKtgs"]);
            CallalorKtdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorKtdh"]);
            CallalorZffs = AldaRaFun.AldaRaObjectToString(Dr["CallalorZffs"]);
            CallalorZfjyh = AldaRaFun.AldaRaObjectToString(Dr["CallalorZfjyh"]);
            CallalorPcSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorPcSj"]);
            CallalorShdz = AldaRaFun.AldaRaObjectToString(Dr["CallalorShdz"]);
            CallalorSsbk = AldaRaFun.AldaRaObjectToString(Dr["CallalorSsbk"]);
            CallalorFkSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorFkSj"]);
            CallalorStr = AldaRaFun.AldaRaObjectToString(Dr["CallalorStr"]);
            CallalorEnd = AldaRaFun.AldaRaObjectToString(Dr["CallalorEnd"]);
            CallalorZkid = AldaRaFun.AldaRaObjectToString(Dr["CallalorZkid"]);
            CallalorDdlx = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdlx"]);
        }
        /// <summary>
        /// 依据Request设置属性
        /// </summary>
        public void getRequest()
        {
            // Every property is overwritten, including ones set earlier by setValue or getDataRow,
            // so calling this after a database load replaces loaded values with request values.
            CallalorDdh = AldaRaFun.AldaRaRequest("CallalorDdh");
            CallalorXdsj = AldaRaFun.AldaRaRequest("CallalorXdsj");
            CallalorDdje = AldaRaFun.AldaRaRequest("CallalorDdje");
            CallalorDdzt = AldaRaFun.AldaRaRequest("CallalorDdzt");
            CallalorUid = AldaRaFun.AldaRaRequest("CallalorUid");
            CallalorIsFk = AldaRaFun.AldaRaRequest("CallalorIsFk");
            CallalorDdsm = AldaRaFun.AldaRaRequest("CallalorDdsm");
            CallalorKtgs = AldaRaFun.AldaRaRequest("CallalorKtgs");
            CallalorKtdh = AldaRaFun.AldaRaRequest("CallalorKtdh");
            CallalorZffs = AldaRaFun.AldaRaRequest("CallalorZffs");
            CallalorZfjyh = AldaRaFun.AldaRaRequest("CallalorZfjyh");
            CallalorPcSj = AldaRaFun.AldaRaRequest("CallalorPcSj");
            CallalorShdz = AldaRaFun.AldaRaRequest("CallalorShdz");
            CallalorSsbk = AldaRaFun.AldaRaRequest("CallalorSsbk");
            CallalorFkSj = AldaRaFun.AldaRaRequest("CallalorFkSj");
            CallalorStr = AldaRaFun.AldaRaRequest("CallalorStr");
            CallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd");
            CallalorZkid = AldaRaFun.AldaRaRequest("CallalorZkid");
            CallalorDdlx = AldaRaFun.AldaRaRequest("CallalorDdlx");
        }
    }
}
