using System;
using System.Linq;
using FennoNorfig;
using System.Data;
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix.HdhCrm
{
    /// <summary>
    /// 产品资料实体
    /// </summary>
    public class HdhEnCallalorCpdasj
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public int CallalorCpid { get; set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        public int CallalorFlid { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string CallalorCpmc { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string CallalorCptp { get; set; }

        /// <summary>
        /// 产品型号
        /// </summary>
        public string CallalorCpxh { get; set; }

        /// <summary>
        /// 产品规格
        /// </summary>
        public string CallalorCpgg { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string CallalorCpdw { get; set; }

        /// <summary>
        /// 库存数量
        /// </summary>
        public int CallalorKcsl { get; set; }

        /// <summary>
        /// 库存预警数
        /// </summary>
        public int CallalorKcyj { get; set; }

        /// <summary>
        /// 成本价格
        /// </summary>
        public double CallalorCbjg { get; set; }

        /// <summary>
        /// 销售价格
        /// </summary>
        public double CallalorXsjg { get; set; }

        /// <summary>
        /// 备注说明
        /// </summary>
        public string CallalorBjsm { get; set; }

        /// <summary>
        /// 录入时间
        /// </summary>
        public string CallalorLrsj { get; set; }

        /// <summary>
        /// 录入人姓名
        /// </summary>
        public string CallalorLrrxm { get; set; }

        /// <summary>
        /// 分类编码
        /// </summary>
        public string CallalorFlbm { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string CallalorFlmc { get; set; }

        public HdhEnCallalorCpdasj()
        {
            CallalorCpid = 0;
            CallalorFlid = 0;
            CallalorCpmc = "";
            CallalorCptp = "";
            CallalorCpxh = "";
            CallalorCpgg = "";
            CallalorCpdw = "";
            CallalorKcsl = 0;
            CallalorKcyj = 0;
            CallalorCbjg = 0.00;
            CallalorXsjg = 0.00;
            CallalorBjsm = "";
            CallalorLrsj = "";
            CallalorLrrxm = "";
            CallalorFlbm = "";//分类编码
            CallalorFlmc = "";//分类名称

        }
        #region 方法
        /// <summary>
        /// 获取sql
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="strCondition"></param>
        /// <returns></returns>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            // The listing is numbered by row_number ordered by CallalorCpid descending, so id 1 is
            // the newest product and ids shift whenever rows are added or removed. strCondition is
            // appended after the derived table aliased hdhcmsgoods, so it can refer to any
            // projected column (CallalorFlbm, MyRole, MyAdmin) but must start with its own "where"
            // or "order by".
            string sql = @"
            select row_number() over(order by CallalorCpid desc) id,* from (
            select cp.* 
            ,fl.CallalorFlbm
            ,fl.CallalorFlmc
             ,'" + (Gh.GhCallalorBeltedor.BeltedorGetAdminRole ?? "").Replace("'", "''") + @"' MyRole --登录用户权限
             ,'" + (Gh.GhCallalorBeltedor.Glcy.Admin ?? "").Replace("'", "''") + @"' MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorCpdasj cp
            left join " + AllVar.SjkQz() + @"CallalorCpdafl fl on cp.CallalorFlid=fl.CallalorFlid
            )hdhcmsgoods
            " + strCondition + @"
           ";
            return sql;
        }
        /// <summary>
        /// 获取request值
        /// </summary>
        public void requestValue()
        {
            // Every field is overwritten from the request, so a field absent from the form resets
            // to whatever AldaRaGetNum or AldaRaObjectToString yields for it, not to the previous
            // value.
            this.CallalorCpid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCpid"));
            this.CallalorFlid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFlid"));
            this.CallalorCpmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCpmc"));
            this.CallalorCptp = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCptp"));
            this.CallalorCpxh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCpxh"));
            this.CallalorCpgg = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCpgg"));
            this.CallalorCpdw = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCpdw"));
            this.CallalorKcsl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKcsl"));
            this.CallalorKcyj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKcyj"));
            // Prices are read as double, so decimal amounts may carry binary rounding.
            this.CallalorCbjg = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorCbjg"));
            this.CallalorXsjg = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorXsjg"));
            this.CallalorBjsm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBjsm"));
            this.CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj"));
            this.CallalorLrrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrrxm"));
            this.CallalorFlbm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFlbm"));
            this.CallalorFlmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFlmc"));



        }
        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="hdhCpid">产品ID</param>
        public void setValue(GetBeltedor Gh, int hdhCpid = 0)
        {
            string strCondition = "";
            // Ids of zero or below skip the query and leave the object with its current values, so
            // callers cannot tell "not found" from "no id" except by CallalorCpid staying
            // unchanged.
            if (hdhCpid > 0)
            {
                // The id is an int formatted into the SQL, so no quoting is needed here.
                strCondition = " where CallalorCpid= " + hdhCpid.ToString();
                string sql = getSql(Gh, strCondition);
                using (DataTable dt = AldaRaData.GetDataTable(sql))
                {
                    // Only the first row is used; with no match nothing is assigned.
                    if (dt.Rows.Count > 0)
                    {
                        DataRow Dr = dt.Rows[0];
                        this.getDataRow(Dr);
                    }
                }
            }
        }
        /// <summary>
        ///  获取datarow
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // Each column name must exist in the row, including the joined category columns, or
            // the indexer throws; rows from a query without the category join will fail here.
            this.CallalorCpid = AldaRaFun.AldaRaGetNum(Dr["CallalorCpid"]);
            this.CallalorFlid = AldaRaFun.AldaRaGetNum(Dr["CallalorFlid"]);
            this.CallalorCpmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorCpmc"]);
            this.CallalorCptp = AldaRaFun.AldaRaObjectToString(Dr["CallalorCptp"]);
            this.CallalorCpxh = AldaRaFun.AldaRaObjectToString(Dr["CallalorCpxh"]);
            this.CallalorCpgg = AldaRaFun.AldaRaObjectToString(Dr["CallalorCpgg"]);
            this.CallalorCpdw = AldaRaFun.AldaRaObjectToString(Dr["CallalorCpdw"]);
            this.CallalorKcsl = AldaRaFun.AldaRaGetNum(Dr["CallalorKcsl"]);
            this.CallalorKcyj = AldaRaFun.AldaRaGetNum(Dr["CallalorKcyj"]);
            this.CallalorCbjg = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorCbjg"]);
            this.CallalorXsjg = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorXsjg"]);
            this.CallalorBjsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorBjsm"]);
            this.CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
            this.CallalorLrrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrxm"]);
            this.CallalorFlbm = AldaRaFun.AldaRaObjectToString(Dr["CallalorFlbm"]);
            this.CallalorFlmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorFlmc"]);
        }
        #endregion
    }
}
