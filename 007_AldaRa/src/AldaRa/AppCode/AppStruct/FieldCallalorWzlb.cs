using System.Linq;
using System.Data;
using TalraRa;
using FennoNor;
using AldaRaSub;
namespace AldaRa.AppCode.AppStruct
{
    /// <summary>
    /// Holds one section row as text. Call setFieldCallalorWzlb to fill it; a default instance has
    /// every field null until then.
    /// </summary>
    public struct FieldCallalorWzlb
    {
        /// <summary>
        /// 栏目id
        /// </summary>
        public string CallalorId { get; set; }
        /// <summary>
        /// 栏目名称
        /// </summary>
        public string CallalorMc { get; set; }
        /// <summary>
        /// 栏目排列
        /// </summary>
        public string CallalorPl { get; set; }
        /// <summary>
        /// 栏目行业
        /// </summary>
        public string CallalorHy { get; set; }
        public string CallalorSj { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string CallalorDh { get; set; }
        /// <summary>
        /// 栏目大类别
        /// </summary>
        public string CallalorDlb { get; set; }
        public string CallalorPcMb { get; set; }
        /// <summary>
        /// 手机目标
        /// </summary>
        public string CallalorSjMb { get; set; }
        /// <summary>
        /// SEO栏目标题
        /// </summary>
        public string CallalorSeoBt { get; set; }
        /// <summary>
        /// SEO关键词
        /// </summary>
        public string CallalorSeoGjc { get; set; }
        /// <summary>
        /// SEO描述
        /// </summary>
        public string CallalorSeoMs { get; set; }
        /// <summary>
        /// 栏目配置模型CMS文章内容管理模型
        /// </summary>
        public string CallalorMlm { get; set; }
        /// <summary>
        /// 栏目网址
        /// </summary>
        public string CallalorUrl { get; set; }
        /// <summary>
        /// 栏目是否生成HTML
        /// </summary>
        public string CallalorHtml { get; set; }
        /// <summary>
        /// 栏目是否栏目信息
        /// </summary>
        public string CallalorYn { get; set; }
        /// <summary>
        /// 首页上的栏目一级关联文章
        /// </summary>
        public string CallalorLmtOne { get; set; }
        /// <summary>
        /// 首页上的栏目二级关联文章的ID
        /// </summary>
        public string CallalorLmtTwo { get; set; }
        /// <summary>
        /// 首页上的栏目按钮连接到文章列表
        /// </summary>
        public string CallalorLmtBnt { get; set; }
        /// <summary>
        /// 栏目的风格图片
        /// </summary>
        public string CallalorFbt { get; set; }
        /// <summary>
        /// CMS模型有自己的一套模板格式
        /// </summary>
        public string CallalorLmms { get; set; }
        /// <summary>
        /// 栏目是否显示在小程序
        /// </summary>
        public string CallalorXcxYn { get; set; }
        /// <summary>
        /// 栏目联查
        /// </summary>
        /// <param name="CallalorLb">栏目的ID</param>
        public void setFieldCallalorWzlb(string CallalorLb = "0")
        {
            // Every field is reset first so a reused instance never keeps values from an earlier
            // id when the lookup finds no row.
            CallalorId = "";
            CallalorMc = "";
            CallalorPl = "";
            CallalorHy = "";
            CallalorSj = "";
            CallalorDh = "";
            CallalorDlb = "";
            CallalorPcMb = "";
            CallalorSjMb = "";
            CallalorSeoBt = "";
            CallalorSeoGjc = "";
            CallalorSeoMs = "";
            CallalorMlm = "";
            CallalorUrl = "";
            CallalorHtml = "";
            CallalorYn = "";
            CallalorLmtOne = "";
            CallalorLmtTwo = "";
            CallalorLmtBnt = "";
            CallalorFbt = "";
            CallalorLmms = "";
            CallalorXcxYn = "";
            // The query runs only when the id parses to a positive number; "0", an empty string or
            // a non-numeric id leaves every field empty and skips the database.
            if (AldaRaFun.AldaRaGetNum(CallalorLb) > 0)
            {
                // The table name is the configured prefix plus CallalorWzlb. The id is put in as
                // the parsed number rather than the raw string, so only a numeric value reaches
                // the query.
                string SqlS = "select * from " + AllVar.SjkQz() + "CallalorWzlb where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorLb);
                using (DataTable Dt = AldaRaData.GetDataTable(SqlS))
                {
                    // With no matching row, the fields keep the empty strings set above.
                    if (Dt.Rows.Count > 0)
                    {
                        // Only the first row is read. If ids were ever duplicated, the extra rows
                        // would be ignored.
                        DataRow Dr = Dt.Rows[0];
                        // The plain ToString on each column turns a database null into an empty
                        // string, so no field is ever null after a lookup.
                        CallalorId = Dr["CallalorId"].ToString();
                        CallalorMc = Dr["CallalorMc"].ToString();
                        CallalorPl = Dr["CallalorPl"].ToString();
                        CallalorHy = Dr["CallalorHy"].ToString();
                        CallalorSj = Dr["CallalorSj"].ToString();
                        CallalorDh = Dr["CallalorDh"].ToString();
                        CallalorDlb = Dr["CallalorDlb"].ToString();
                        CallalorPcMb = Dr["CallalorPcMb"].ToString();
                        CallalorSjMb = Dr["CallalorSjMb"].ToString();
                        CallalorSeoBt = Dr["CallalorSeoBt"].ToString();
                        CallalorSeoGjc = Dr["CallalorSeoGjc"].ToString();
                        CallalorSeoMs = Dr["CallalorSeoMs"].ToString();
                        CallalorMlm = Dr["CallalorMlm"].ToString();
                        CallalorUrl = Dr["CallalorUrl"].ToString();
                        CallalorHtml = Dr["CallalorHtml"].ToString();
                        CallalorYn = Dr["CallalorYn"].ToString();
                        CallalorLmtOne = Dr["CallalorLmtOne"].ToString();
                        CallalorLmtTwo = Dr["CallalorLmtTwo"].ToString();
                        CallalorLmtBnt = Dr["CallalorLmtBnt"].ToString();
                        CallalorFbt = Dr["CallalorFbt"].ToString();
                        CallalorLmms = Dr["CallalorLmms"].ToString();
                        CallalorXcxYn = Dr["CallalorXcxYn"].ToString();
                    }
                }
            }
        }
    }
}
