/*
 * Holds one row of the CallalorDdgl table as string properties, filled either from the database or
 * from the current request. The constructor sets every property to an empty string. setValue looks
 * up one row by CallalorDdh and passes it to getDataRow, which copies each column into the
 * property of the same name. getRequest fills the same properties from request values with the
 * same names. All values stay strings, including the number, date and status columns, so callers
 * must convert them themselves.
 */
using FennoNor;
using AldaRaSub;
using System;
using System.Data;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 类文件名：BeltedorEnCallalor
    /// 功能描述：Callalor 字段设置 类文件备注：Callalor 的字段设置代码
    /// </summary>
    public class BeltedorEnCallalorDdgl
    {
        /// <summary>
        /// 字段   CallalorDdh  属性 nvarchar(50) 订单号 
        /// </summary>
        public string CallalorDdh { set; get; }

        /// <summary>
        /// 字段   CallalorXdsj  属性 datetime 下单时间 
        /// </summary>
        public string CallalorXdsj { set; get; }

        /// <summary>
        /// 字段   CallalorDdje  属性 decimal 订单金额
        /// </summary> 
        public string CallalorDdje { set; get; }

        /// <summary>
        /// 字段   CallalorDdzt  属性 int 订单状态 1=待付款，0=正常，-1=取消
        /// </summary> 
        public string CallalorDdzt { set; get; }

        /// <summary>
        /// 字段   CallalorUid  属性 int 用户ID 
        /// </summary>
        public string CallalorUid { set; get; }

        /// <summary>
        /// 字段   CallalorIsFk  属性 int 是否付款 1=是,0=否 
        /// </summary>
        public string CallalorIsFk { set; get; }

        /// <summary>
        /// 字段   CallalorDdsm  属性 ntext 订单说明 
        /// </summary>
        public string CallalorDdsm { set; get; }

        /// <summary>
        /// 字段   CallalorKtgs  属性 nvarchar(50) 快递公司 
        /// </summary>
        public string CallalorKtgs { set; get; }

        /// <summary>
        /// 字段   CallalorKtdh  属性 nvarchar(50) 快递单号 
        /// </summary>
        public string CallalorKtdh { set; get; }

        /// <summary>
        /// 字段   CallalorZffs  属性 int 支付方式 微信=1，支付宝=0，积分=-1
        /// </summary>
        public string CallalorZffs { set; get; }

        /// <summary>
        /// 字段   CallalorZfjyh  属性 nvarchar(50) 支付交易号 
        /// </summary>
        public string CallalorZfjyh { set; get; }

        /// <summary>
        /// 字段   CallalorPcSj  属性 datetime 配送时间 
        /// </summary>
        public string CallalorPcSj { set; get; }

        /// <summary>
        /// 字段   CallalorShdz  属性 ntext 收货地址 
        /// </summary>
        public string CallalorShdz { set; get; }

        /// <summary>
        /// 字段   CallalorSsbk  属性 nvarchar(50)
        /// </summary>
        public string CallalorSsbk { set; get; }

        /// <summary>
        /// 字段   CallalorFkSj  属性 datetime 付款时间 
        /// </summary>
        public string CallalorFkSj { set; get; }

        /// <summary>
        /// 字段   CallalorStr  属性 nvarchar(200) 临时字段 
        /// </summary>
        public string CallalorStr { set; get; }

        /// <summary>
        /// 字段   CallalorEnd  属性 int 结束 
        /// </summary>
        public string CallalorEnd { set; get; }

        /// <summary>
        /// 字段   CallalorZkid  属性 int
        /// </summary>
        public string CallalorZkid { set; get; }
        /// <summary>
        /// 字段   CallalorDdlx  属性 int 订单类型
        /// </summary> 
        public string CallalorDdlx { set; get; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public BeltedorEnCallalorDdgl()
        {
            // Starting every property at an empty string means a fresh instance that setValue
            // cannot fill still holds "" rather than null.
            CallalorDdh = ""; CallalorXdsj = ""; CallalorDdje = ""; CallalorDdzt = ""; CallalorUid = ""; CallalorIsFk = ""; CallalorDdsm = ""; CallalorKtgs = ""; CallalorKtdh = ""; CallalorZffs = ""; CallalorZfjyh = ""; CallalorPcSj = ""; CallalorShdz = ""; CallalorSsbk = ""; CallalorFkSj = ""; CallalorStr = ""; CallalorEnd = ""; CallalorZkid = ""; CallalorDdlx = "";
        }
        /// <summary>
        /// 订单号赋值
        /// </summary>
        /// <param name="BeltedorDd">订单号</param>
        public void setValue(string BeltedorDd = "")
        {
            // Only a trimmed value longer than three characters triggers a lookup. For example,
            // "ABC" is ignored and "ABCD" is queried. A shorter value leaves the properties as
            // they were, and Trim means the argument must not be null.
            if (BeltedorDd.Trim().Length > 3)
            {
                // AllVar.SjkQz() is put in front of the table name. Doubling each single quote
                // keeps the order number inside the SQL string literal, so O'1 becomes 'O''1'.
                string Sql = "select * from " + AllVar.SjkQz() + "CallalorDdgl where CallalorDdh='" + BeltedorDd.Replace("'", "''") + "'";
                // The using block disposes the DataTable once its values have been copied into the
                // properties.
                using (DataTable dt = AldaRaData.GetDataTable(Sql))
                {
                    // When no row matches, nothing is assigned, so the properties keep their
                    // constructor values or any values set by an earlier fill.
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row returned is used if more than one carries the same
                        // CallalorDdh.
                        DataRow dr = dt.Rows[0];
                        // The row is mapped by getDataRow, which keeps one column-to-property
                        // mapping for both this lookup and any caller that already holds a row.
                        getDataRow(dr);
                    }
                }
            }
        }
        /// <summary>
        ///  取得订单赋值
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // Every one of the 19 columns must exist in Dr, because a missing column name makes
            // the DataRow indexer throw. Each value passes through AldaRaObjectToString before it
            // is stored.
            CallalorDdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdh"]); CallalorXdsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorXdsj"]); CallalorDdje = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdje"]); CallalorDdzt = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdzt"]); CallalorUid = AldaRaFun.AldaRaObjectToString(Dr["CallalorUid"]); CallalorIsFk = AldaRaFun.AldaRaObjectToString(Dr["CallalorIsFk"]); CallalorDdsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdsm"]); CallalorKtgs = AldaRaFun.AldaRaObjectToString(Dr["CallalorKtgs"]); CallalorKtdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorKtdh"]); CallalorZffs = AldaRaFun.AldaRaObjectToString(Dr["CallalorZffs"]); CallalorZfjyh = AldaRaFun.AldaRaObjectToString(Dr["CallalorZfjyh"]); CallalorPcSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorPcSj"]); CallalorShdz = AldaRaFun.AldaRaObjectToString(Dr["CallalorShdz"]); CallalorSsbk = AldaRaFun.AldaRaObjectToString(Dr["CallalorSsbk"]); CallalorFkSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorFkSj"]); CallalorStr = AldaRaFun.AldaRaObjectToString(Dr["CallalorStr"]); CallalorEnd = AldaRaFun.AldaRaObjectToString(Dr["CallalorEnd"]); CallalorZkid = AldaRaFun.AldaRaObjectToString(Dr["CallalorZkid"]); CallalorDdlx = AldaRaFun.AldaRaObjectToString(Dr["CallalorDdlx"]);
        }
        /// <summary>
        /// getRequest overwrites all 19 properties with AldaRaRequest values under the matching
        /// field names, so it is meant for a form that posts every field.
        /// </summary>
        public void getRequest()
        {
            // Any field the request omits takes whatever AldaRaRequest returns for it, and the
            // earlier value is replaced.
            CallalorDdh = AldaRaFun.AldaRaRequest("CallalorDdh"); CallalorXdsj = AldaRaFun.AldaRaRequest("CallalorXdsj"); CallalorDdje = AldaRaFun.AldaRaRequest("CallalorDdje"); CallalorDdzt = AldaRaFun.AldaRaRequest("CallalorDdzt"); CallalorUid = AldaRaFun.AldaRaRequest("CallalorUid"); CallalorIsFk = AldaRaFun.AldaRaRequest("CallalorIsFk"); CallalorDdsm = AldaRaFun.AldaRaRequest("CallalorDdsm"); CallalorKtgs = AldaRaFun.AldaRaRequest("CallalorKtgs"); CallalorKtdh = AldaRaFun.AldaRaRequest("CallalorKtdh"); CallalorZffs = AldaRaFun.AldaRaRequest("CallalorZffs"); CallalorZfjyh = AldaRaFun.AldaRaRequest("CallalorZfjyh"); CallalorPcSj = AldaRaFun.AldaRaRequest("CallalorPcSj"); CallalorShdz = AldaRaFun.AldaRaRequest("CallalorShdz"); CallalorSsbk = AldaRaFun.AldaRaRequest("CallalorSsbk"); CallalorFkSj = AldaRaFun.AldaRaRequest("CallalorFkSj"); CallalorStr = AldaRaFun.AldaRaRequest("CallalorStr"); CallalorEnd = AldaRaFun.AldaRaRequest("CallalorEnd"); CallalorZkid = AldaRaFun.AldaRaRequest("CallalorZkid"); CallalorDdlx = AldaRaFun.AldaRaRequest("CallalorDdlx");
        }
    }
}
