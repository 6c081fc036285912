using System.Linq;
using TalraRa;
using FennoNor;
using AldaRaSub;
using System.Data;

namespace AldaRa.AppCode.AppStruct
{
    /// <summary>
    /// Holds one page template row, from the CallalorXtmb table. The id is taken as an int, so no
    /// string parsing is needed.
    /// </summary>
    public struct FieldCallalorXtmb
    {
        /// <summary>
        /// ID
        /// </summary>
        public string CallalorId { get; set; }
        /// <summary>
        /// 类别
        /// </summary>
        public string CallalorLb { get; set; }
        /// <summary>
        /// 模板名
        /// </summary>
        public string CallalorMbm { get; set; }
        /// <summary>
        /// 唯一号
        /// </summary>
        public string CallalorWyh { get; set; }
        /// <summary>
        /// 位置
        /// </summary>
        public string CallalorWj { get; set; }
        /// <summary>
        /// 排列
        /// </summary>
        public string CallalorPl { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string CallalorSm { get; set; }
        /// <summary>
        /// 有效
        /// </summary>
        public string CallalorYn { get; set; }
        /// <summary>
        /// 栏目
        /// </summary>
        public string CallalorLm { get; set; }
        /// <summary>
        /// Html注释
        /// </summary>
        public string CallalorComment { get; set; }
        /// <summary>
        /// 搜索
        /// </summary>
        public string CallalorSearch { get; set; }
        /// <summary>
        /// 空白
        /// </summary>
        public string CallalorSpace { get; set; }
        /// <summary>
        /// 更新模板表里的字段值
        /// </summary>
        public void setFieldCallalorXtmbValue(int BeltedorId = 0)
        {
            // CallalorId and CallalorLb default to "0" rather than an empty string, so with no
            // match the caller sees "0" for these two and empty strings for the rest.
            CallalorId = "0";
            CallalorLb = "0";
            CallalorMbm = "";
            CallalorWyh = "";
            CallalorWj = "";
            CallalorPl = "";
            CallalorSm = "";
            CallalorYn = "";
            CallalorLm = "";
            CallalorComment = "";
            CallalorSearch = "";
            CallalorSpace = "";
            // Zero or negative ids skip the query and keep the defaults above.
            if (BeltedorId > 0)
            {
                // The id is an int, so only a number can be put into the query text.
                string SqlStr = "select * from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=" + BeltedorId;
                using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                {
                    // Only the first row is read. A missing row leaves the defaults, including the
                    // two "0" values.
                    if (Dt.Rows.Count > 0)
                    {
                        DataRow Dr = Dt.Rows[0];
                        CallalorId = AldaRaFun.AldaRaObjectToString(Dr["CallalorId"]);
                        CallalorLb = AldaRaFun.AldaRaObjectToString(Dr["CallalorLb"]);
                        CallalorMbm = AldaRaFun.AldaRaObjectToString(Dr["CallalorMbm"]);
                        CallalorWyh = AldaRaFun.AldaRaObjectToString(Dr["CallalorWyh"]);
                        CallalorWj = AldaRaFun.AldaRaObjectToString(Dr["CallalorWj"]);
                        CallalorPl = AldaRaFun.AldaRaObjectToString(Dr["CallalorPl"]);
                        CallalorSm = AldaRaFun.AldaRaObjectToString(Dr["CallalorSm"]);
                        CallalorYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorYn"]);
                        CallalorLm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLm"]);
                        CallalorComment = AldaRaFun.AldaRaObjectToString(Dr["CallalorComment"]);
                        CallalorSearch = AldaRaFun.AldaRaObjectToString(Dr["CallalorSearch"]);
                        CallalorSpace = AldaRaFun.AldaRaObjectToString(Dr["CallalorSpace"]);
                    }
                }
            }
        }
    }
}
