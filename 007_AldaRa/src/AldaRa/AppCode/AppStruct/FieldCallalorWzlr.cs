/*
 * Loads one CallalorWzlr row into a struct of strings, looked up by the numeric form of an id
 * string. setFieldCallalorWzlr first sets every property to an empty string. It then builds a
 * select on the table named by AllVar.SjkQz() followed by CallalorWzlr and fetches it through
 * AldaRaData.GetDataTable. Finally it copies the first row's columns one by one into same-named
 * properties through AldaRaFun.AldaRaObjectToString. No value is parsed or converted beyond that,
 * so numbers, flags and dates all reach callers as text, and a call that finds no row leaves every
 * property empty, CallalorId included.
 */
using System.Linq;
using TalraRa;
using FennoNor;
using AldaRaSub;
using System.Data;

namespace AldaRa.AppCode.AppStruct
{
    /// <summary>
    /// Holds one article or product row as text, from the CallalorWzlr table. Call
    /// setFieldCallalorWzlr to fill it.
    /// </summary>
    public struct FieldCallalorWzlr
    {
        /// <summary>
        /// ID
        /// </summary>
        public string CallalorId { get; set; }
        /// <summary>
        /// 栏目
        /// </summary>
        public string CallalorLb { get; set; }
        /// <summary>
        /// 大栏目类型
        /// </summary>
        public string CallalorDlb { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string CallalorMc { get; set; }
        /// <summary>
        /// 栏目图片
        /// </summary>
        public string CallalorTp { get; set; }
        /// <summary>
        /// 关键词
        /// </summary>
        public string CallalorGjc { get; set; }
        /// <summary>
        /// 原创
        /// </summary>
        public string CallalorZy { get; set; }
        /// <summary>
        /// 转载
        /// </summary>
        public string CallalorZz { get; set; }
        /// <summary>
        /// 商品货号
        /// </summary>
        public string CallalorSphh { get; set; }
        /// <summary>
        /// 库存数量
        /// </summary>
        public string CallalorKcsl { get; set; }
        /// <summary>
        /// 用户
        /// </summary>
        public string CallalorYh { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public string CallalorSj { get; set; }
        /// <summary>
        /// 是否已审核
        /// </summary>
        public string CallalorYn { get; set; }
        /// <summary>
        /// 来源
        /// </summary>
        public string CallalorLy { get; set; }
        /// <summary>
        /// Like the other properties without a summary, this is read from the column of the same
        /// name. A default instance holds null here until setFieldCallalorWzlr runs, and afterwards
        /// it holds an empty string or the text AldaRaObjectToString gives for that column.
        /// </summary>
        public string CallalorShr { get; set; }
        /// <summary>
        /// 文章内容
        /// </summary>
        public string CallalorWz { get; set; }
        /// <summary>
        /// 原市场价
        /// </summary>
        public string CallalorYbj { get; set; }
        /// <summary>
        /// 会员价
        /// </summary>
        public string CallalorYhj { get; set; }
        /// <summary>
        /// 保价单位
        /// </summary>
        public string CallalorBjdw { get; set; }
        /// <summary>
        /// 文章属性：1升降2更新3推荐4头条5划线6红色
        /// </summary>
        public string CallalorGd { get; set; }
        /// <summary>
        /// 推荐文章类型
        /// </summary>
        public string CallalorTj { get; set; }
        /// <summary>
        /// 小标题
        /// </summary>
        public string CallalorXbt { get; set; }
        /// <summary>
        /// 录入
        /// </summary>
        public string CallalorLr { get; set; }
        /// <summary>
        /// 下载地址
        /// </summary>
        public string CallalorXzdz { get; set; }
        /// <summary>
        /// 商品
        /// </summary>
        public string CallalorSp { get; set; }
        /// <summary>
        /// PC模板
        /// </summary>
        public string CallalorPcmb { get; set; }
        /// <summary>
        /// 手机模板
        /// </summary>
        public string CallalorSjmb { get; set; }
        /// <summary>
        /// 独立的文章
        /// </summary>
        public string CallalorDjs { get; set; }
        /// <summary>
        /// 人气
        /// </summary>
        public string CallalorPlsl { get; set; }
        /// <summary>
        /// 图库
        /// </summary>
        public string CallalorTt { get; set; }
        /// <summary>
        /// 分页链接
        /// </summary>
        public string CallalorStr { get; set; }
        /// <summary>
        /// 结尾
        /// </summary>
        public string CallalorEnd { get; set; }
        /// <summary>
        /// 链盟
        /// </summary>
        public string CallalorLmh { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string CallalorDz { get; set; }
        /// <summary>
        /// 附件
        /// </summary>
        public string CallalorJtwj { get; set; }
        /// <summary>
        /// 众筹号
        /// </summary>
        public string CallalorZro { get; set; }
        /// <summary>
        /// 1
        /// </summary>
        public string CallalorOne { get; set; }
        /// <summary>
        /// 2
        /// </summary>
        public string CallalorTwo { get; set; }
        /// <summary>
        /// 3
        /// </summary>
        public string CallalorThr { get; set; }
        /// <summary>
        /// 4
        /// </summary>
        public string CallalorFor { get; set; }
        /// <summary>
        /// 5
        /// </summary>
        public string CallalorFiv { get; set; }
        /// <summary>
        /// 6
        /// </summary>
        public string CallalorSix { get; set; }
        /// <summary>
        /// 7
        /// </summary>
        public string CallalorSev { get; set; }
        /// <summary>
        /// 8
        /// </summary>
        public string CallalorEig { get; set; }
        /// <summary>
        /// 9
        /// </summary>
        public string CallalorNin { get; set; }
        /// <summary>
        /// 10
        /// </summary>
        public string CallalorTen { get; set; }
        /// <summary>
        /// 文章内容
        /// </summary>
        public string CallalorHtml { get; set; }
        /// <summary>
        /// 是否投票
        /// </summary>
        public string CallalorVoteYn { get; set; }
        /// <summary>
        /// 文章 商品库存数量
        /// </summary>
        public string CallalorSl { get; set; }
        /// <summary>
        /// 截至时间
        /// </summary>
        public string CallalorJssj { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string CallalorGk { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string CallalorDp { get; set; }
        /// <summary>
        /// 评论
        /// </summary>
        public string CallalorPl { get; set; }
        /// <summary>
        /// 会籍信息
        /// </summary>
        public string CallalorHjxx { get; set; }
        /// <summary>
        /// 附加SHOW模板
        /// </summary>
        public string CallalorFjSh { get; set; }
        /// <summary>
        /// 商  品 重 新 更新记录
        /// </summary>
        public string CallalorShry { get; set; }
        /// <summary>
        /// 增加1
        /// </summary>
        public string Callalor1000 { get; set; }
        /// <summary>
        /// 积分增加
        /// </summary>
        public string CallalorJf { get; set; }
        /// <summary>
        /// seo标题
        /// </summary>
        public string CallalorSeoBt { get; set; }
        /// <summary>
        /// CallalorXzhYn, CallalorUrl, CallalorCsrq and CallalorYswz have no summary. Each is
        /// filled only from its same-named column in setFieldCallalorWzlr, so its content is
        /// whatever that column holds.
        /// </summary>
        public string CallalorXzhYn { get; set; }
        public string CallalorUrl { get; set; }
        public string CallalorCsrq { get; set; }
        public string CallalorYswz { get; set; }
        /// <summary>
        /// 带字段的信息录入
        /// </summary>
        /// <param name="id"></param>
        public void setFieldCallalorWzlr(string id = "0")
        {
            // Every property is cleared before the lookup so that a reused instance never keeps
            // values from an earlier id when the new id has no row. Because this is a struct,
            // calling the method on a copy, such as one returned by a property getter, fills that
            // copy and leaves the original unchanged.
            CallalorId = "";
            CallalorLb = "";
            CallalorDlb = "";
            CallalorMc = "";
            CallalorTp = "";
            CallalorGjc = "";
            CallalorZy = "";
            CallalorZz = "";
            CallalorSphh = "";
            CallalorKcsl = "";
            CallalorYh = "";
            CallalorSj = "";
            CallalorYn = "";
            CallalorLy = "";
            CallalorShr = "";
            CallalorWz = "";
            CallalorYbj = "";
            CallalorYhj = "";
            CallalorBjdw = "";
            CallalorGd = "";
            CallalorTj = "";
            CallalorXbt = "";
            CallalorLr = "";
            CallalorXzdz = "";
            CallalorSp = "";
            CallalorPcmb = "";
            CallalorSjmb = "";
            CallalorDjs = "";
            CallalorPlsl = "";
            CallalorTt = "";
            CallalorStr = "";
            CallalorEnd = "";
            CallalorLmh = "";
            CallalorDz = "";
            CallalorJtwj = "";
            CallalorZro = "";
            CallalorOne = "";
            CallalorTwo = "";
            CallalorThr = "";
            CallalorFor = "";
            CallalorFiv = "";
            CallalorSix = "";
            CallalorSev = "";
            CallalorEig = "";
            CallalorNin = "";
            CallalorTen = "";
            CallalorHtml = "";
            CallalorVoteYn = "";
            CallalorSl = "";
            CallalorJssj = "";
            CallalorGk = "";
            CallalorDp = "";
            CallalorPl = "";
            CallalorHjxx = "";
            CallalorFjSh = "";
            CallalorShry = "";
            Callalor1000 = "";
            CallalorJf = "";
            CallalorSeoBt = "";
            CallalorXzhYn = "";
            CallalorUrl = "";
            CallalorCsrq = "";
            CallalorYswz = "";
            // No check for a positive id is made here, so a query runs even for the default "0",
            // and the result then depends only on whether such a row exists. The id is
            // concatenated as the number AldaRaGetNum returns, not as the raw argument: if it
            // returns 25, the statement ends in where CallalorId=25. The table name is whatever
            // AllVar.SjkQz() returns followed by CallalorWzlr.
            string SqlStr = "select * from " + AllVar.SjkQz() + "CallalorWzlr where CallalorId=" + AldaRaFun.AldaRaGetNum(id);
            // The using block disposes the DataTable when it ends. The strings taken from its row
            // stay referenced by the properties, so they remain usable afterwards.
            using (DataTable CallalorDt = AldaRaData.GetDataTable(SqlStr))
            {
                // With no matching row the block is skipped and every property keeps the empty
                // string set above.
                if (CallalorDt.Rows.Count > 0)
                {
                    // Only the first row is read. If several rows share the id, the rest are
                    // ignored, unlike FieldCallalorLrcs and FieldCallalorXtsz, whose loops keep
                    // the last row.
                    DataRow CallalorDr = CallalorDt.Rows[0];
                    // CallalorId is read back from the row rather than copied from the argument,
                    // so an empty CallalorId after the call means no row matched, and callers can
                    // test for that. Each indexer looks a column up by name. If a column is
                    // missing, DataRow throws ArgumentException; properties after the failing line
                    // stay empty while earlier ones keep their values.
                    CallalorId = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorId"]);
                    CallalorLb = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorLb"]);
                    CallalorDlb = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorDlb"]);
                    // FieldCallalorJlxx reads this same CallalorMc column of CallalorWzlr with its
                    // own query to fill its CallalorZwMc.
                    CallalorMc = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorMc"]);
                    CallalorTp = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorTp"]);
                    CallalorGjc = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorGjc"]);
                    CallalorZy = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorZy"]);
                    CallalorZz = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorZz"]);
                    CallalorSphh = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorSphh"]);
                    // CallalorKcsl and CallalorSl both carry stock-count summaries but come from
                    // separate columns, and neither is computed from the other.
                    CallalorKcsl = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorKcsl"]);
                    CallalorYh = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorYh"]);
                    CallalorSj = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorSj"]);
                    // CallalorYn is copied as stored, with no label or markup substituted for it,
                    // in contrast to how FieldCallalorJlxx rewrites CallalorCkYn.
                    CallalorYn = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorYn"]);
                    CallalorLy = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorLy"]);
                    CallalorShr = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorShr"]);
                    // Because the query selects every column, the article text in CallalorWz is
                    // fetched on each call even when a caller needs only a few fields.
                    CallalorWz = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorWz"]);
                    // Prices stay as text with no numeric conversion, so a caller that compares or
                    // sums them must parse them itself.
                    CallalorYbj = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorYbj"]);
                    CallalorYhj = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorYhj"]);
                    CallalorBjdw = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorBjdw"]);
                    // CallalorGd keeps the column's text unchanged; the attribute codes listed in
                    // its summary are not split, checked or mapped here.
                    CallalorGd = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorGd"]);
                    CallalorTj = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorTj"]);
                    CallalorXbt = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorXbt"]);
                    CallalorLr = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorLr"]);
                    CallalorXzdz = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorXzdz"]);
                    CallalorSp = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorSp"]);
                    CallalorPcmb = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorPcmb"]);
                    CallalorSjmb = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorSjmb"]);
                    CallalorDjs = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorDjs"]);
                    CallalorPlsl = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorPlsl"]);
                    CallalorTt = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorTt"]);
                    CallalorStr = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorStr"]);
                    CallalorEnd = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorEnd"]);
                    CallalorLmh = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorLmh"]);
                    CallalorDz = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorDz"]);
                    CallalorJtwj = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorJtwj"]);
                    CallalorZro = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorZro"]);
                    // CallalorOne through CallalorTen are each read from the column of the same
                    // name, in order, and no value depends on another.
                    CallalorOne = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorOne"]);
                    CallalorTwo = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorTwo"]);
                    CallalorThr = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorThr"]);
                    CallalorFor = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorFor"]);
                    CallalorFiv = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorFiv"]);
                    CallalorSix = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorSix"]);
                    CallalorSev = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorSev"]);
                    CallalorEig = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorEig"]);
                    CallalorNin = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorNin"]);
                    CallalorTen = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorTen"]);
                    // CallalorWz and CallalorHtml are both described as article content. Each is
                    // filled from its own column, and neither is derived from the other.
                    CallalorHtml = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorHtml"]);
                    // CallalorVoteYn, like CallalorYn and CallalorXzhYn, is kept as stored text;
                    // nothing here turns it into a bool.
                    CallalorVoteYn = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorVoteYn"]);
                    CallalorSl = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorSl"]);
                    // CallalorJssj is described as a deadline but is kept as text, in whatever
                    // form AldaRaObjectToString yields for the column.
                    CallalorJssj = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorJssj"]);
                    CallalorGk = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorGk"]);
                    CallalorDp = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorDp"]);
                    CallalorPl = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorPl"]);
                    CallalorHjxx = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorHjxx"]);
                    CallalorFjSh = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorFjSh"]);
                    CallalorShry = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorShry"]);
                    // The column name here is the literal Callalor1000, so the table column must
                    // keep that exact name for this read to work.
                    Callalor1000 = AldaRaFun.AldaRaObjectToString(CallalorDr["Callalor1000"]);
                    CallalorJf = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorJf"]);
                    CallalorSeoBt = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorSeoBt"]);
                    CallalorXzhYn = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorXzhYn"]);
                    CallalorUrl = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorUrl"]);
                    CallalorCsrq = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorCsrq"]);
                    // CallalorYswz is the last column read. A new column added to the table is not
                    // picked up until it gets a property, a reset above and a read here.
                    CallalorYswz = AldaRaFun.AldaRaObjectToString(CallalorDr["CallalorYswz"]);
                }
            }
        }
    }
}
