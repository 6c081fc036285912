/*
 * Loads one CallalorZfsz row, selected either by CallalorPayId or by CallalorZflx. The constructor
 * sets CallalorPayId to 0 and the rest to empty strings. setValue builds the WHERE clause from the
 * Lx index and passes the first matching row to getDataRow, which copies every column. When no row
 * is found, the properties keep their previous values.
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
    public class BeltedorEnCallalorZfsz
    {
        /// <summary>
        /// 字段   CallalorPayId  属性 int 支付ID 
        /// </summary>
        public int CallalorPayId { set; get; }

        /// <summary>
        /// 字段   CallalorZfm  属性 nvarchar(50) 支付码 
        /// </summary>
        public string CallalorZfm { set; get; }

        /// <summary>
        /// 字段   CallalorHzz  属性 nvarchar(200)
        /// </summary>
        public string CallalorHzz { set; get; }

        /// <summary>
        /// 字段   CallalorAqm  属性 nvarchar(200) 安全码 
        /// </summary>
        public string CallalorAqm { set; get; }

        /// <summary>
        /// 字段   CallalorZfzh  属性 nvarchar(200) 支付账号 
        /// </summary>
        public string CallalorZfzh { set; get; }

        /// <summary>
        /// 字段   CallalorZfms  属性 nvarchar(200)
        /// </summary>
        public string CallalorZfms { set; get; }

        /// <summary>
        /// 字段   CallalorYn  属性 nvarchar(3)
        /// </summary>
        public string CallalorYn { set; get; }

        /// <summary>
        /// 字段   CallalorMs  属性 nvarchar(500)
        /// </summary>
        public string CallalorMs { set; get; }

        /// <summary>
        /// 字段   CallalorPsk  属性 nvarchar(120)
        /// </summary>
        public string CallalorPsk { set; get; }

        /// <summary>
        /// 字段   CallalorTest  属性 nvarchar(3)
        /// </summary>
        public string CallalorTest { set; get; }

        /// <summary>
        /// 字段   CallalorZflx  属性 int 支付类型 
        /// </summary>
        public string CallalorZflx { set; get; }
        /// <summary>
        /// CallalorZfsz
        /// </summary>
        public BeltedorEnCallalorZfsz()
        {
            CallalorPayId = 0; CallalorZfm = ""; CallalorHzz = ""; CallalorAqm = ""; CallalorZfzh = ""; CallalorZfms = ""; CallalorYn = ""; CallalorMs = ""; CallalorPsk = ""; CallalorTest = ""; CallalorZflx = "";
        }

        /// <summary>
        /// 赋值 BeltedorEnCallalorZfsz
        /// </summary>
        public void setValue(string ZflxId, int Lx = 0)
        {
            // The two column names are kept in one string split on '|'. Lx 0 picks CallalorPayId
            // and Lx 1 picks CallalorZflx, while any other Lx falls outside the array and throws.
            string ChaPrimarKey = "CallalorPayId|CallalorZflx";
            // Lx 0 compares CallalorPayId with the bare AldaRaGetNum value of ZflxId. Otherwise
            // the value is quoted, with null treated as "" and single quotes doubled. For example,
            // setValue("a'b", 1) gives CallalorZflx='a''b'.
            using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorZfsz where " + ChaPrimarKey.Split('|')[Lx] + "=" + (Lx.Equals(0) ? AldaRaFun.AldaRaGetNum(ZflxId).ToString() : ("'" + (ZflxId ?? "").Replace("'", "''") + "'"))))
            {
                // A lookup with no result assigns nothing, so a fresh instance keeps 0 and empty
                // strings.
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // getDataRow is shared so that one column-to-property mapping serves both this
                    // lookup and rows a caller already holds.
                    getDataRow(dr);
                }
            }
        }

        /// <summary>
        /// 取得行
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // CallalorPayId is taken through AldaRaGetNum so it lands in the int property. The
            // other ten columns go through AldaRaObjectToString, and every named column must exist
            // in Dr.
            CallalorPayId = AldaRaFun.AldaRaGetNum(Dr["CallalorPayId"]); CallalorZfm = AldaRaFun.AldaRaObjectToString(Dr["CallalorZfm"]); CallalorHzz = AldaRaFun.AldaRaObjectToString(Dr["CallalorHzz"]); CallalorAqm = AldaRaFun.AldaRaObjectToString(Dr["CallalorAqm"]); CallalorZfzh = AldaRaFun.AldaRaObjectToString(Dr["CallalorZfzh"]); CallalorZfms = AldaRaFun.AldaRaObjectToString(Dr["CallalorZfms"]); CallalorYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorYn"]); CallalorMs = AldaRaFun.AldaRaObjectToString(Dr["CallalorMs"]); CallalorPsk = AldaRaFun.AldaRaObjectToString(Dr["CallalorPsk"]); CallalorTest = AldaRaFun.AldaRaObjectToString(Dr["CallalorTest"]); CallalorZflx = AldaRaFun.AldaRaObjectToString(Dr["CallalorZflx"]);
        }
    }
}
