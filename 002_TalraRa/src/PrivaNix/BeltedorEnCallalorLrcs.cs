/*
 * Value type that loads one CallalorLrcs row by numeric ID into string properties.
 * setFieldFieldCallalorLrcs clears every field, normalises the ID, and queries only for a non-zero
 * ID. Because this is a struct, the call changes only the variable it is made on, and a copy taken
 * earlier keeps its old values.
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
    public struct BeltedorEnCallalorLrcs
    {
        /// <summary>
        /// 字段   CallalorId  属性 int
        /// </summary>
        public string CallalorId { set; get; }

        /// <summary>
        /// 字段   CallalorLrid  属性 int
        /// </summary>
        public string CallalorLrid { set; get; }

        /// <summary>
        /// 字段   CallalorXmm  属性 nvarchar(200) 关键词 
        /// </summary>
        public string CallalorXmm { set; get; }

        /// <summary>
        /// 字段   CallalorXmz  属性 nvarchar(200) 关键词值 
        /// </summary>
        public string CallalorXmz { set; get; }

        /// <summary>
        /// 字段   CallalorLjdz  属性 nvarchar(200) 链接地址 
        /// </summary>
        public string CallalorLjdz { set; get; }

        /// <summary>
        /// 字段   CallalorTp1  属性 nvarchar(600) 图片1 
        /// </summary>
        public string CallalorTp1 { set; get; }

        /// <summary>
        /// 字段   CallalorTp2  属性 nvarchar(600) 图片2 
        /// </summary>
        public string CallalorTp2 { set; get; }

        /// <summary>
        /// 字段   CallalorPl  属性 nvarchar(20) 频率 
        /// </summary>
        public string CallalorPl { set; get; }

        /// <summary>
        /// 字段   CallalorLmh  属性 varchar(255) 栏目号 
        /// </summary>
        public string CallalorLmh { set; get; }

        /// <summary>
        /// 字段   CallalorDlb  属性 nvarchar(255)
        /// </summary>
        public string CallalorDlb { set; get; }

        /// <summary>
        /// 字段   CallalorLb  属性 int 类别 
        /// </summary>
        public string CallalorLb { set; get; }

        /// <summary>
        /// 赋值 BeltedorEnCallalorLrcs
        /// </summary>
        public void setFieldFieldCallalorLrcs(string id = "0")
        {
            // Every property is cleared first, so an ID of zero or an ID with no row leaves all
            // fields as empty strings.
            CallalorId = ""; CallalorLrid = ""; CallalorXmm = ""; CallalorXmz = ""; CallalorLjdz = ""; CallalorTp1 = ""; CallalorTp2 = ""; CallalorPl = ""; CallalorLmh = ""; CallalorDlb = ""; CallalorLb = "";
            // The ID becomes the text of its AldaRaGetNum value, which is then compared with "0"
            // and placed unquoted in the SQL.
            id = AldaRaFun.AldaRaGetNum(id).ToString();
            // The default argument "0" skips the query entirely.
            if (!id.Equals("0"))
            {
                using (DataTable dt = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorLrcs where CallalorId=" + id))
                {
                    // Every matching row is copied in turn, so if more than one row shares the ID,
                    // the last row's values are the ones that remain.
                    foreach (DataRow dr in dt.Rows)
                    {
                        // ToString on a database null gives an empty string, so null columns stay
                        // "".
                        CallalorId = dr["CallalorId"].ToString(); CallalorLrid = dr["CallalorLrid"].ToString(); CallalorXmm = dr["CallalorXmm"].ToString(); CallalorXmz = dr["CallalorXmz"].ToString(); CallalorLjdz = dr["CallalorLjdz"].ToString(); CallalorTp1 = dr["CallalorTp1"].ToString(); CallalorTp2 = dr["CallalorTp2"].ToString(); CallalorPl = dr["CallalorPl"].ToString(); CallalorLmh = dr["CallalorLmh"].ToString(); CallalorDlb = dr["CallalorDlb"].ToString(); CallalorLb = dr["CallalorLb"].ToString();
                    }
                }
            }
        }
    }
}
