using System.Linq;
using TalraRa;
using FennoNor;
using AldaRaSub;
using System.Data;
namespace AldaRa.AppCode.AppStruct
{
    /// <summary>
    /// Holds one job application row, from the CallalorJlxx table. CallalorZwMc is filled by a
    /// second lookup against the article table rather than from this row.
    /// </summary>
    public struct FieldCallalorJlxx
    {
        /// <summary>
        /// 简历ID
        /// </summary>
        public string CallalorId { get; set; }
        /// <summary>
        /// 职位ID
        /// </summary>
        public string CallalorZwId { get; set; }
        /// <summary>
        /// 职位名称
        /// </summary>
        public string CallalorZwMc { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string CallalorXm { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        public string CallalorXb { get; set; }
        /// <summary>
        /// 身份证号码
        /// </summary>
        public string CallalorZjhm { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string CallalorLxdh { get; set; }
        /// <summary>
        /// E_mail
        /// </summary>
        public string CallalorDzyx { get; set; }
        /// <summary>
        /// 学历
        /// </summary>
        public string CallalorByxl { get; set; }
        /// <summary>
        /// 期望月薪
        /// </summary>
        public string CallalorQwyx { get; set; }
        /// <summary>
        /// 工作经历
        /// </summary>
        public string CallalorGzjl { get; set; }
        /// <summary>
        /// 自我介绍
        /// </summary>
        public string CallalorZwjs { get; set; }
        /// <summary>
        /// 录入时间
        /// </summary>
        public string CallalorLrsj { get; set; }
        /// <summary>
        /// 是否查看
        /// </summary>
        public string CallalorCkYn { get; set; }
        /// <summary>
        /// 是否查看 文字版
        /// </summary>
        public string CallalorCkYnMc { get; set; }
        /// <summary>
        /// 链盟号
        /// </summary>
        public string CallalorLmh { get; set; }
        /// <summary>
        /// This field has no description. It is loaded from the column of the same name.
        /// </summary>
        public string CallalorDlb { get; set; }
        /// <summary>
        /// 栏目
        /// </summary>
        public string CallalorLb { get; set; }
        /// <summary>
        /// 关联内容表信息
        /// </summary>
        /// <param name="id">表自增长id</param>
        public void setFieldCallalorJlxx(string id = "0")
        {
            // Everything is cleared first, so a missing record yields empty fields and no
            // leftovers from a previous call.
            CallalorId = "";
            CallalorZwId = "";
            CallalorZwMc = "";
            CallalorXm = "";
            CallalorXb = "";
            CallalorZjhm = "";
            CallalorLxdh = "";
            CallalorDzyx = "";
            CallalorByxl = "";
            CallalorQwyx = "";
            CallalorGzjl = "";
            CallalorZwjs = "";
            CallalorLrsj = "";
            CallalorCkYn = "";
            CallalorCkYnMc = "";
            CallalorLmh = "";
            CallalorDlb = "";
            CallalorLb = "";
            // Non-positive or non-numeric ids skip both queries.
            if (AldaRaFun.AldaRaGetNum(id) > 0)
            {
                string SqlStr = "select * from " + AllVar.SjkQz() + "CallalorJlxx where CallalorId=" + AldaRaFun.AldaRaGetNum(id);
                using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                {
                    if (Dt.Rows.Count > 0)
                    {
                        DataRow Dr = Dt.Rows[0];
                        CallalorId = AldaRaFun.AldaRaObjectToString(Dr["CallalorId"]);
                        CallalorZwId = AldaRaFun.AldaRaObjectToString(Dr["CallalorZwId"]);
                        // The position name is read from the CallalorWzlr row whose id equals
                        // CallalorZwId. That id is put into the query as read from the row, so it
                        // must be set before this line; moving this line above the CallalorZwId
                        // assignment would query with an empty id.
                        CallalorZwMc = AldaRaData.GetFieldValue("select CallalorMc from " + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + CallalorZwId, "CallalorMc");
                        CallalorXm = AldaRaFun.AldaRaObjectToString(Dr["CallalorXm"]);
                        CallalorXb = AldaRaFun.AldaRaObjectToString(Dr["CallalorXb"]);
                        CallalorZjhm = AldaRaFun.AldaRaObjectToString(Dr["CallalorZjhm"]);
                        CallalorLxdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxdh"]);
                        CallalorDzyx = AldaRaFun.AldaRaObjectToString(Dr["CallalorDzyx"]);
                        CallalorByxl = AldaRaFun.AldaRaObjectToString(Dr["CallalorByxl"]);
                        CallalorQwyx = AldaRaFun.AldaRaObjectToString(Dr["CallalorQwyx"]);
                        CallalorGzjl = AldaRaFun.AldaRaObjectToString(Dr["CallalorGzjl"]);
                        CallalorZwjs = AldaRaFun.AldaRaObjectToString(Dr["CallalorZwjs"]);
                        CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
                        // The raw value is kept only until the check below, after which the field
                        // holds display text instead of the stored flag.
                        CallalorCkYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorCkYn"]);
                        // Only the exact string "0" counts as unviewed. Any other value, including
                        // an empty one from a null column, shows as already viewed.
                        if (CallalorCkYn == "0")
                        {
                            // This is HTML markup with inline red styling, meant to be written
                            // straight into a page. CallalorCkYnMc is never set here and stays
                            // empty.
                            CallalorCkYn = "<span style='color:#f00;'>新简历</span>";
                        }
                        else
                        {
                            CallalorCkYn = "已查看";
                        }
                        CallalorLmh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLmh"]);
                        CallalorDlb = AldaRaFun.AldaRaObjectToString(Dr["CallalorDlb"]);
                        CallalorLb = AldaRaFun.AldaRaObjectToString(Dr["CallalorLb"]);
                    }
                }
            }
        }
    }
}
