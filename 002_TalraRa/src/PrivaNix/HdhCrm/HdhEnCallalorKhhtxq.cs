using System;
using System.Data;
using System.Linq;
using System.Web;
using AldaRaSub;

namespace TalraRa.PrivaNix.HdhCrm
{
    /// <summary>
    /// One payment stage of a customer contract. The constructor sets defaults, and requestValue,
    /// setValue or getDataRow then overwrite every property from the form or from a stored row.
    /// </summary>
    public class HdhEnCallalorKhhtxq
    {
        #region 基本属性

        /// <summary>
        /// 客户合同收款计划
        /// </summary>
        public Int32 CallalorXqid { set; get; }

        /// <summary>
        /// 合同ID(CallalorHtm)
        /// </summary>
        public Int32 CallalorHtid { set; get; }

        /// <summary>
        /// 阶段期数(之前设计成招投标信息;CallalorTtbs)
        /// </summary>
        public Int32 CallalorSqqs { set; get; }

        /// <summary>
        /// 收款详情内容
        /// </summary>
        public String CallalorXqjs { set; get; }

        /// <summary>
        /// 预计金额(是否含增值税？)
        /// </summary>
        public Double CallalorXqje { set; get; }

        /// <summary>
        /// 实收金额(客户或自己执行后的实际金额)
        /// </summary>
        public Double CallalorXqsk { set; get; }

        /// <summary>
        /// 是否是客户一方的录入人，不是则为空
        /// </summary>
        public String CallalorKhqdr { set; get; }

        /// <summary>
        /// 录入信息人(但接入客户端操作后对应客户默认为管理员，跟着管理员的姓名)(如果前端进入的，则对应也是The_Name)
        /// </summary>
        public String CallalorWfqdr { set; get; }

        /// <summary>
        /// 客服录入/时间OK，这个信息先后从前端和后台进入，分别封闭了，只能后台录入操作。
        /// </summary>
        public String CallalorLrry { set; get; }

        /// <summary>
        /// 时间
        /// </summary>
        public String CallalorLrsj { set; get; }

        /// <summary>
        /// 内容的正常状态:0表示隐藏了；1表示编辑状态（待审核）；2表示执行中的；3表示执行完成/终止了
        /// </summary>
        public Int32 CallalorXqzt { set; get; }

        /// <summary>
        /// 内容的编辑备注备忘信息
        /// </summary>
        public String CallalorXqbj { set; get; }

        /// <summary>
        /// 审核的内容:审核人（这块只能是前端录客户一方执行人进入审核操作，该信息当前先记录起来，但前端暂无审核修改和记录提交方式）
        /// </summary>
        public String CallalorShry { set; get; }

        /// <summary>
        /// 审核时间
        /// </summary>
        public String CallalorShsj { set; get; }

        #endregion

        #region 创建构造属性

        /// <summary>
        /// hdhen
        /// </summary>
        /// <param name="Gh"></param>
        public HdhEnCallalorKhhtxq(GetBeltedor Gh)
        {
            #region 传值区

            CallalorXqid = 0;
            CallalorHtid = 0;
            CallalorSqqs = 0;
            CallalorXqjs = "";
            CallalorXqje = 0;
            CallalorXqsk = 0;
            CallalorKhqdr = "";
            // The default entry name comes from Gh.GhCallalorHdh.Glcy.Admin_Xm. Gh and each member
            // on that path must be non-null, or construction throws.
            CallalorWfqdr = Gh.GhCallalorBeltedor.Glcy.Admin_Xm;
            CallalorLrry = "";
            CallalorLrsj = "";
            // New stages start at status 1, which the property comment defines as editing, pending
            // review.
            CallalorXqzt = 1;
            CallalorXqbj = "";
            CallalorShry = "";
            CallalorShsj = "";

            #endregion
        }

        #endregion

        #region 传递服务器控件值

        /// <summary>
        /// 调用属性传值
        /// </summary>
        public void requestValue()
        {
            // Every property is overwritten from the request, including CallalorWfqdr and
            // CallalorXqzt, so the constructor defaults do not survive this call.
            this.CallalorXqid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXqid"));
            this.CallalorHtid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtid"));
            this.CallalorSqqs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSqqs"));
            this.CallalorXqjs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXqjs"));
            this.CallalorXqje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorXqje"));
            this.CallalorXqsk = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorXqsk"));
            this.CallalorKhqdr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhqdr"));
            this.CallalorWfqdr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWfqdr"));
            this.CallalorLrry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrry"));
            this.CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj"));
            this.CallalorXqzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXqzt"));
            this.CallalorXqbj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXqbj"));
            this.CallalorShry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShry"));
            this.CallalorShsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorShsj"));
        }

        #endregion

        #region 获取查询语句

        /// <summary>
        /// 定义查询
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="strParameter"></param>
        /// <param name="intType"></param>
        /// <returns></returns>
        public String getSql(GetBeltedor Gh, String strParameter, Int32 intType = 1)
        {
            var strWhereSql = "";
            switch (intType)
            {
                // Types 1 and 2 reduce the parameter to a number with AldaRaGetNum. Type 1 matches
                // one entry by CallalorXqid, and type 2 matches every stage of a contract by
                // CallalorHtid.
                case 1:
                    strWhereSql = " where  CallalorXqid=" + AldaRaFun.AldaRaGetNum(strParameter.Trim());
                    break;
                case 2:
                    strWhereSql = " where  CallalorHtid=" + AldaRaFun.AldaRaGetNum(strParameter.Trim());
                    break;
                // Any other intType appends strParameter unchanged as the WHERE part. It must
                // therefore be a complete clause that starts with "where", or an empty string to
                // select every row.
                default:
                    strWhereSql = strParameter;
                    break;
            }

            // When AldaRaDataType is "3", CallalorShsj is cast to text and aliased back to
            // CallalorShsj, so getDataRow can still read it by the same column name. The table name
            // carries the AllVar.SjkQz() prefix.
            var strSql = String.Format(@"select 
            CallalorXqid
            ,CallalorHtid
            ,CallalorSqqs
            ,CallalorXqjs
            ,CallalorXqje
            ,CallalorXqsk
            ,CallalorKhqdr
            ,CallalorWfqdr
            ,CallalorLrry
            ,CallalorLrsj	
            ,CallalorXqzt
            ,CallalorXqbj
            ,CallalorShry
            ," + (Gh.AldaRaDataType.Equals("3") ? " cast(CallalorShsj as text) " : " CallalorShsj ") + @"CallalorShsj
            from " + AllVar.SjkQz() + "CallalorKhhtxq " + "{0}",
                strWhereSql);
            return strSql;
        }

        /// <summary>
        /// 传值
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="hdhXqid"></param>
        public void setValue(GetBeltedor Gh, Int32 hdhXqid = 0)
        {
            // An id of zero or less leaves the object as it is, and so does an id with no matching
            // row.
            if (hdhXqid > 0)
            {
                // getSql runs with its default intType 1, so this looks up a single CallalorXqid.
                // Only the first returned row is used.
                using (DataTable dt = FennoNor.AldaRaData.GetDataTable(getSql(Gh, hdhXqid.ToString())))
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        getDataRow(dr);
                    }
                }
            }
        }

        /// <summary>
        /// 遍历传值
        /// </summary>
        /// <param name="Dr"></param>
        public void getDataRow(DataRow Dr)
        {
            // The row must contain all fourteen columns under these names, or the DataRow indexer
            // throws. The columns from getSql match these names.
            CallalorXqid = AldaRaFun.AldaRaGetNum(Dr["CallalorXqid"]);
            CallalorHtid = AldaRaFun.AldaRaGetNum(Dr["CallalorHtid"]);
            CallalorSqqs = AldaRaFun.AldaRaGetNum(Dr["CallalorSqqs"]);
            CallalorXqjs = AldaRaFun.AldaRaObjectToString(Dr["CallalorXqjs"]);
            CallalorXqje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorXqje"]);
            CallalorXqsk = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorXqsk"]);
            CallalorKhqdr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhqdr"]);
            CallalorWfqdr = AldaRaFun.AldaRaObjectToString(Dr["CallalorWfqdr"]);
            CallalorLrry = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrry"]);
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
            CallalorXqzt = AldaRaFun.AldaRaGetNum(Dr["CallalorXqzt"]);
            CallalorXqbj = AldaRaFun.AldaRaObjectToString(Dr["CallalorXqbj"]);
            CallalorShry = AldaRaFun.AldaRaObjectToString(Dr["CallalorShry"]);
            CallalorShsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorShsj"]);
        }

        #endregion
    }
}
