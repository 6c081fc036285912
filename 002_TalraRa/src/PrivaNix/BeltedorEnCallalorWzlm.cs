/*
 * Holds one row of the CallalorWzlm table as properties, with defaults set in the constructor and
 * values copied from a DataRow by getDataRow. GetSql builds either an id lookup or a whole-table
 * select. setFieldCallalorWzlm runs that query and loads the first row, while GetDataTable returns
 * the raw table, but only for a positive id. BeltedorEnCallalorWzlb calls setFieldCallalorWzlm to
 * fill its linked record.
 */
using System;
using System.Linq;
using System.Data;
using FennoNor;
using AldaRaSub;
namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorWzlm
    {
        public String CallalorId { get; set; }
        public String CallalorLb { get; set; }
        public String CallalorMc { get; set; }
        public String CallalorMs { get; set; }
        public String CallalorPl { get; set; }
        public String CallalorYn { get; set; }
        public String CallalorSj { get; set; }
        public String CallalorWx { get; set; }
        public String CallalorPcMb { get; set; }
        public String CallalorSjMb { get; set; }
        public String CallalorPcLr { get; set; }
        public String CallalorSjLr { get; set; }
        public String CallalorTgYn { get; set; }
        public String CallalorPcZMb { get; set; }
        public String CallalorSjZMb { get; set; }
        public String CallalorPlYn { get; set; }
        public String CallalorSeoBt { get; set; }
        public String CallalorSeoGjc { get; set; }
        public String CallalorSeoMs { get; set; }
        public String CallalorMlm { get; set; }
        public String CallalorUrl { get; set; }
        public String CallalorHtml { get; set; }
        public String CallalorLmtOne { get; set; }
        public String CallalorLmtTwo { get; set; }
        public String CallalorLmtBnt { get; set; }
        public String CallalorFbt { get; set; }
        public String CallalorLmms { get; set; }
        public String CallalorXcxYn { get; set; }
        public String CallalorCj { get; set; }
        public String CallalorZlmbl { get; set; }
        public Int32 CallalorYymx { get; set; }
        public String CallalorPcSm { get; set; }
        public String CallalorSjSm { get; set; }
        /// <summary>
        /// Unlike the other fields, several get non-empty defaults: CallalorId, CallalorLb and
        /// CallalorPl are "0", CallalorZlmbl is "2", CallalorYymx is 1, and the two lock flags are
        /// "n". An object that is never loaded still carries these values to callers.
        /// </summary>
        public BeltedorEnCallalorWzlm()
        {
            this.CallalorId = "0";//栏目ID
            this.CallalorLb = "0";//栏目分类
            this.CallalorMc = "";//名称
            this.CallalorMs = "";//描述
            this.CallalorPl = "0";//频率
            this.CallalorYn = "";//有效
            this.CallalorSj = ""; //更新时间
            this.CallalorWx = "";//栏目运行权限
            this.CallalorPcMb = ""; //PC端模板
            this.CallalorSjMb = "";//手机端模板
            this.CallalorPcLr = "";//PC版录入模板名称
            this.CallalorSjLr = "";//手机版录入模板名称
            this.CallalorTgYn = ""; //投稿
            this.CallalorPcZMb = ""; //PC端内容模板
            this.CallalorSjZMb = "";//手机端内容模板
            this.CallalorPlYn = ""; //评论
            this.CallalorSeoBt = "";//SEO标题
            this.CallalorSeoGjc = "";//SEO关键词
            this.CallalorSeoMs = "";//SEO描述
            this.CallalorMlm = "";//目录名
            this.CallalorUrl = "";//URL
            this.CallalorHtml = ""; //生成静态
            this.CallalorLmtOne = ""; //首页图片
            this.CallalorLmtTwo = ""; //列表图片
            this.CallalorLmtBnt = ""; //按钮图片
            this.CallalorCj = ""; //是否采集
            this.CallalorZlmbl = "2";//编辑框高度
            this.CallalorYymx = 1;//资料权限
            this.CallalorFbt = "";//封面图
            this.CallalorLmms = "";//描述
            this.CallalorXcxYn = "";//小程序是否显示
            this.CallalorPcSm = "n";//是否锁定
            this.CallalorSjSm = "n";//手机端是否锁定
        }
        /// <summary>
        /// The argument only counts when AldaRaGetNum gives a positive number, so "5" selects the
        /// row with CallalorId=5. For "0", an empty string or any other text, no filter is added
        /// and the query covers every row.
        /// </summary>
        public String GetSql(String CallalorAllCs="0")
        {
            String SqlCs = "";
            if (AldaRaFun.AldaRaGetNum(CallalorAllCs) > 0)
            {
                SqlCs = "select * from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorAllCs);
            }
            else
            {
                SqlCs = "select * from " + AllVar.SjkQz() + "CallalorWzlm ";
            }
            return SqlCs;
        }
        public void setFieldCallalorWzlm(String CallalorAllCs = "0")
        {
            // There is no positive-id check here, so with the default "0" the whole table is read
            // and whichever row comes back first fills the fields. When the table returns no rows,
            // the properties stay unchanged.
            using (DataTable dt = AldaRaData.GetDataTable(GetSql(CallalorAllCs)))
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    getDataRow(dr);
                }
              
            }
        }
        /// <summary>
        /// Returns null rather than an empty table when the argument is not positive, so callers
        /// must test for null. The method does not dispose of a returned table; that is left to the
        /// caller.
        /// </summary>
        public DataTable GetDataTable(String CallalorAllCs="0")
        {
            DataTable dt = null;
            if(AldaRaFun.AldaRaGetNum(CallalorAllCs)>0)
            {
                // The query comes from GetSql, so for a positive id the table holds only the rows
                // with that CallalorId.
                dt = AldaRaData.GetDataTable(GetSql(CallalorAllCs));
            }
            return dt;
        }
        /// <summary>
        /// Every column read here must exist in the row, or the DataRow indexer throws. ToString
        /// turns DBNull into an empty string.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            this.CallalorId = Dr["CallalorId"].ToString();
            this.CallalorLb = Dr["CallalorLb"].ToString();
            this.CallalorMc = Dr["CallalorMc"].ToString();
            this.CallalorMs = Dr["CallalorMs"].ToString();
            this.CallalorPl = Dr["CallalorPl"].ToString();
            this.CallalorYn = Dr["CallalorYn"].ToString();
            this.CallalorSj = Dr["CallalorSj"].ToString();
            this.CallalorWx = Dr["CallalorWx"].ToString();
            this.CallalorPcMb = Dr["CallalorPcMb"].ToString();
            this.CallalorSjMb = Dr["CallalorSjMb"].ToString(); 
            this.CallalorPcLr = Dr["CallalorPcLr"].ToString();
            this.CallalorSjLr = Dr["CallalorSjLr"].ToString(); 
            this.CallalorTgYn = Dr["CallalorTgYn"].ToString();
            this.CallalorPcZMb = Dr["CallalorPcZMb"].ToString();
            this.CallalorSjZMb = Dr["CallalorSjZMb"].ToString(); 
            this.CallalorPlYn = Dr["CallalorPlYn"].ToString();
            this.CallalorSeoBt = Dr["CallalorSeoBt"].ToString();
            this.CallalorSeoGjc = Dr["CallalorSeoGjc"].ToString(); 
            this.CallalorSeoMs = Dr["CallalorSeoMs"].ToString();
            this.CallalorMlm = Dr["CallalorMlm"].ToString();
            this.CallalorUrl = Dr["CallalorUrl"].ToString();
            this.CallalorHtml = Dr["CallalorHtml"].ToString(); 
            this.CallalorLmtOne = Dr["CallalorLmtOne"].ToString();
            this.CallalorLmtTwo = Dr["CallalorLmtTwo"].ToString();
            this.CallalorLmtBnt = Dr["CallalorLmtBnt"].ToString();
            this.CallalorFbt = Dr["CallalorFbt"].ToString();
            this.CallalorLmms = Dr["CallalorLmms"].ToString();
            this.CallalorXcxYn = Dr["CallalorXcxYn"].ToString();
            this.CallalorCj = Dr["CallalorCj"].ToString();
            this.CallalorZlmbl = Dr["CallalorZlmbl"].ToString();
            // CallalorYymx is the only numeric property, so its column value goes through
            // AldaRaGetNum instead of ToString.
            this.CallalorYymx = AldaRaFun.AldaRaGetNum(Dr["CallalorYymx"]);
            this.CallalorPcSm = Dr["CallalorPcSm"].ToString();
            this.CallalorSjSm = Dr["CallalorSjSm"].ToString();
        }
    }
}
