/*
 * Maps one row of the CallalorWzlb table onto a class of string properties, and also loads the
 * CallalorWzlm record that CallalorDlb points to. setFieldCallalorWzlb builds its query with
 * GetSql, takes the first row and hands it to getDataRow. getDataRow copies each column and then
 * fills upWzlm with a further query. The constructor blanks every field and creates upWzlm, so
 * getDataRow can call into it without a null check.
 */
using System;
using System.Linq;
using System.Data;
using FennoNor;
using AldaRaSub;
namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorWzlb
    {
        public String CallalorId { get; set; }
        public String CallalorMc { get; set; }
        public String CallalorPl { get; set; }
        public String CallalorHy { get; set; }
        public String CallalorSj { get; set; }
        public String CallalorDh { get; set; }
        public String CallalorDlb { get; set; }
        public String CallalorPcMb { get; set; }
        public String CallalorSjMb { get; set; }
        public String CallalorSeoBt { get; set; }
        public String CallalorSeoGjc { get; set; }
        public String CallalorSeoMs { get; set; }
        public String CallalorMlm { get; set; }
        public String CallalorUrl { get; set; }
        public String CallalorHtml { get; set; }
        public String CallalorYn { get; set; }
        public String CallalorLmtOne { get; set; }
        public String CallalorLmtTwo { get; set; }
        public String CallalorLmtBnt { get; set; }
        public String CallalorFbt { get; set; }
        public String CallalorLmms { get; set; }
        public String CallalorXcxYn { get; set; }
        public BeltedorEnCallalorWzlm upWzlm { get; set; }
        public BeltedorEnCallalorWzlb()
        {
            CallalorId="";//栏目ID
            CallalorMc="";//名称
            CallalorPl="";//频率
            CallalorHy=""; //行业
            CallalorSj="";  //更新时间
            CallalorDh="";//电话
            CallalorDlb=""; //上级栏目ID
            CallalorPcMb=""; //PC端模板
            CallalorSjMb=""; //手机端模板
            CallalorSeoBt=""; //SEO标题
            CallalorSeoGjc="";//SEO关键词
            CallalorSeoMs="";//SEO描述
            CallalorMlm="";//目录名
            CallalorUrl="";//URL
            CallalorHtml="";//生成静态
            CallalorYn="";//有效
            CallalorLmtOne="";//首页图片
            CallalorLmtTwo="";//列表图片
            CallalorLmtBnt="";//按钮图片
            CallalorFbt="";//封面图
            CallalorLmms="";//描述
            CallalorXcxYn = "";//小程序是否显示
            // Creating the linked object here keeps upWzlm non-null. When CallalorDlb is not
            // positive, it keeps the constructor defaults of BeltedorEnCallalorWzlm.
            this.upWzlm = new BeltedorEnCallalorWzlm();
        }
        /// <summary>
        /// A positive numeric condition selects by id, so "12" produces a where clause on
        /// CallalorId=12. Anything else, including the default empty string, is appended after the
        /// table name as written: "" selects the whole table, and "order by CallalorId" adds that
        /// clause.
        /// </summary>
        public String GetSql(String strCondition = "")
        {
            String retVal = "";
            if (AldaRaFun.AldaRaGetNum(strCondition) > 0)
            {
                retVal = "select * from " + AllVar.SjkQz() + "CallalorWzlb where CallalorId=" + AldaRaFun.AldaRaGetNum(strCondition);
            }
            else
            {
                retVal = "select * from " + AllVar.SjkQz() + "CallalorWzlb " + strCondition;
            }
            return retVal;
        }
        public void setFieldCallalorWzlb(String CallalorLb = "0")
        {
            // Nothing is queried for a non-positive argument, so the fields keep their constructor
            // values or whatever an earlier load left in them.
            if (AldaRaFun.AldaRaGetNum(CallalorLb) > 0)
            {
                using (DataTable dt = AldaRaData.GetDataTable(this.GetSql(CallalorLb)))
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        this.getDataRow(dr);
                    }
                }

            }
        }
        /// <summary>
        /// Column values pass through ToString, so a DBNull field becomes an empty string. A column
        /// missing from the row makes the DataRow indexer throw, so the row must come from a query
        /// that returns every column read here.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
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
            // Each row loaded with a positive CallalorDlb costs one extra query for the linked
            // record. With zero or less, upWzlm keeps whatever it already held.
            if (AldaRaFun.AldaRaGetNum(CallalorDlb) > 0)
            {
                this.upWzlm.setFieldCallalorWzlm(CallalorDlb);
            }
        }
    }
}
