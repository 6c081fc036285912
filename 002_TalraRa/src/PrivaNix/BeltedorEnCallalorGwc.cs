/*
 * Holds one row of the CallalorGwc table, keyed by a user value and a product ID, with all columns
 * kept as strings. The constructor empties every property. setFieldCallalorGwc finds the row for a
 * product and user and passes it to getDataRow. getRequest fills the same properties from request
 * fields with matching names.
 */
using FennoNor;
using AldaRaSub;
using System.Data;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// 类文件名：BeltedorEnCallalor
    /// 功能描述：Callalor 字段设置 类文件备注：Callalor 的字段设置代码
    /// </summary>
    public class BeltedorEnCallalorGwc
    {
        /// <summary>
        /// 字段   CallalorYh  属性 nvarchar(50) 用户 
        /// </summary>
        public string CallalorYh { set; get; }

        /// <summary>
        /// 字段   CallalorCp  属性 int 产品ID 
        /// </summary>
        public string CallalorCp { set; get; }

        /// <summary>
        /// 字段   CallalorDj  属性 decimal(18,4) 单价 
        /// </summary>
        public string CallalorDj { set; get; }

        /// <summary>
        /// 字段   CallalorDw  属性 nvarchar(50) 单位 
        /// </summary>
        public string CallalorDw { set; get; }

        /// <summary>
        /// 字段   CallalorSphh  属性 int  商品货号 
        /// </summary>
        public string CallalorSphh { set; get; }

        /// <summary>
        /// 字段   CallalorSl  属性 int  数量 
        /// </summary>
        public string CallalorSl { set; get; }

        /// <summary>
        /// 字段   CallalorGgmc  属性 nvarchar(50) 规格名称 
        /// </summary>
        public string CallalorGgmc { set; get; }

        /// <summary>
        /// 字段   CallalorSj  属性 datetime 时间 
        /// </summary>
        public string CallalorSj { set; get; }
        /// <summary>
        /// CallalorGwc
        /// </summary>
        public BeltedorEnCallalorGwc()
        {
            // Empty strings are the values a caller sees when no row is found, because
            // setFieldCallalorGwc does not reset anything itself.
            CallalorYh = ""; CallalorCp = ""; CallalorDj = ""; CallalorDw = ""; CallalorSphh = ""; CallalorSl = ""; CallalorGgmc = ""; CallalorSj = "";
        }

        /// <summary>
        /// 赋值 BeltedorEnCallalorGwc
        /// </summary>
        public void setFieldCallalorGwc(string varCallalorCp, string varCallalorYh)
        {
            // The product ID is reduced to the text of its AldaRaGetNum value, so it is compared
            // as a bare number in the SQL.
            varCallalorCp = AldaRaFun.AldaRaGetNum(varCallalorCp).ToString();
            // A null user is treated as an empty string, and its single quotes are doubled so the
            // value stays within the SQL literal. For example, ab'c becomes 'ab''c'.
            using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorGwc where CallalorYh='" + (varCallalorYh ?? "").Replace("'", "''") + "' and CallalorCp=" + varCallalorCp))
            {
                // With no match, the properties keep their earlier values.
                if (dt.Rows.Count > 0)
                {
                    // Only the first row is mapped if the user and product pair appears more than
                    // once.
                    DataRow dr = dt.Rows[0]; getDataRow(dr);
                }
            }
        }

        /// <summary>
        /// getDataRow
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // All eight columns must be present in Dr. Each value is stored as the text that
            // AldaRaObjectToString makes of it.
            CallalorYh = AldaRaFun.AldaRaObjectToString(Dr["CallalorYh"]); CallalorCp = AldaRaFun.AldaRaObjectToString(Dr["CallalorCp"]); CallalorDj = AldaRaFun.AldaRaObjectToString(Dr["CallalorDj"]); CallalorDw = AldaRaFun.AldaRaObjectToString(Dr["CallalorDw"]); CallalorSphh = AldaRaFun.AldaRaObjectToString(Dr["CallalorSphh"]); CallalorSl = AldaRaFun.AldaRaObjectToString(Dr["CallalorSl"]); CallalorGgmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorGgmc"]); CallalorSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorSj"]);
        }

        public void getRequest()
        {
            // Every property is overwritten from the request field of the same name, whether or
            // not the request sent that field.
            CallalorYh = AldaRaFun.AldaRaRequest("CallalorYh"); CallalorCp = AldaRaFun.AldaRaRequest("CallalorCp"); CallalorDj = AldaRaFun.AldaRaRequest("CallalorDj"); CallalorDw = AldaRaFun.AldaRaRequest("CallalorDw"); CallalorSphh = AldaRaFun.AldaRaRequest("CallalorSphh"); CallalorSl = AldaRaFun.AldaRaRequest("CallalorSl"); CallalorGgmc = AldaRaFun.AldaRaRequest("CallalorGgmc"); CallalorSj = AldaRaFun.AldaRaRequest("CallalorSj");
        }
    }
}
