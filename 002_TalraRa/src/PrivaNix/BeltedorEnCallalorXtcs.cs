/*
 * Loads one CallalorXtcs row by integer ID into an object whose CallalorId is an int and whose
 * other columns are strings. The constructor sets CallalorId to 0 and the rest to empty strings.
 * setValue fills them only when the ID is positive and a row exists.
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
    public class BeltedorEnCallalorXtcs
    {
        /// <summary>
        /// 字段   CallalorId  属性 int 
        /// </summary>
        public int CallalorId { set; get; }

        /// <summary>
        /// 字段   CallalorBl  属性 nvarchar(50) 标记 
        /// </summary>
        public string CallalorBl { set; get; }

        /// <summary>
        /// 字段   CallalorMc  属性 nvarchar(50) 名称 
        /// </summary>
        public string CallalorMc { set; get; }

        /// <summary>
        /// 字段   CallalorZhi  属性 ntext 值 
        /// </summary>
        public string CallalorZhi { set; get; }

        /// <summary>
        /// 字段   CallalorPl  属性 int 排列 
        /// </summary>
        public string CallalorPl { set; get; }

        /// <summary>
        /// 字段   CallalorHy  属性 int 还原 
        /// </summary>
        public string CallalorHy { set; get; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public BeltedorEnCallalorXtcs()
        {
            CallalorId = 0; CallalorBl = ""; CallalorMc = ""; CallalorZhi = ""; CallalorPl = ""; CallalorHy = "";
        }

        /// <summary>
        /// 赋值 BeltedorEnCallalorXtcs
        /// </summary>
        public void setValue(int id=0)
        {
            // An ID of zero or less, including the default, performs no query and leaves the
            // current values.
            if (id > 0)
            {
                // The int ID is joined into the SQL directly as a number.
                using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorXtcs where CallalorId=" + id))
                {
                    // With no match, CallalorId and the other properties are not changed.
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        // CallalorId takes the argument rather than the row's column, and the
                        // other five values are read as text from the first row.
                        CallalorId = id; CallalorBl = dr["CallalorBl"].ToString(); CallalorMc = dr["CallalorMc"].ToString(); CallalorZhi = dr["CallalorZhi"].ToString(); CallalorPl = dr["CallalorPl"].ToString(); CallalorHy = dr["CallalorHy"].ToString();
                    }
                }
            }
        }
    }
}
