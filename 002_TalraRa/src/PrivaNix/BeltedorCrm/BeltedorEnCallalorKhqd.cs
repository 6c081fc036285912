/*
 * Holds one customer list record (客户合同范围) and moves it between the database, the current HTTP
 * request and callers. getSql builds the SELECT that joins the list table to customer, contact,
 * staff and contract tables and adds a row-number column named id. setValue runs that query for
 * one CallalorQdid and passes the first row to getDataRow, which copies the columns back into the
 * properties. requestValue fills the table properties from request parameters instead. The
 * constructor gives defaults, so fields that the request or the row do not supply keep them.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using Newtonsoft.Json;
using AldaRaSub;
using FennoNor;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using TalraRa.PrivaNix.BeltedorOa;
using Newtonsoft.Json.Linq;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    /// <summary>
    /// @客户合同范围
    /// </summary>
    public class BeltedorEnCallalorKhqd
    {
        #region 表属性
        /// <summary>
        /// 清单ID
        /// </summary>
        public int CallalorQdid { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public int CallalorKhid { get; set; }
        /// <summary>
        /// 客户联系人
        /// </summary>
        public string CallalorKhlxr { get; set; }
        /// <summary>
        /// 清单项目
        /// </summary>
        public string CallalorQdxm { get; set; }
        /// <summary>
        /// 清单流水号
        /// </summary>
        public string CallalorQdlsh { get; set; }
        /// <summary>
        /// 下单日期
        /// </summary>
        public string CallalorXdrq { get; set; }
        /// <summary>
        /// 截单日期
        /// </summary>
        public string CallalorJdrq { get; set; }
        /// <summary>
        /// 清单金额
        /// </summary>
        public double CallalorQdje { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public int CallalorShzt { get; set; }
        /// <summary>
        /// 预算金额
        /// </summary>
        public double CallalorYsje { get; set; }
        /// <summary>
        /// 暂欠金额
        /// </summary>
        public double CallalorZqje { get; set; }
        /// <summary>
        /// 跟进业务
        /// </summary>
        public string CallalorGjyw { get; set; }
        /// <summary>
        /// （收款）截止日期
        /// </summary>
        public string CallalorSkjzrq { get; set; }
        /// <summary>
        /// 合同ID
        /// </summary>
        public int CallalorHtid { get; set; }
        /// <summary>
        /// 录入人员
        /// </summary>
        public string CallalorLrry { get; set; }
        /// <summary>
        /// 录入时间
        /// </summary>
        public string CallalorLrsj { get; set; }
        /// <summary>
        /// 补充说明
        /// </summary>
        public string CallalorBjsm { get; set; }
        /// <summary>
        /// 审核人员
        /// </summary>
        public string CallalorShry { get; set; }
        /// <summary>
        /// 审核时间
        /// </summary>
        public string CallalorShsj { get; set; }
        /// <summary>
        /// 清单明细x
        /// </summary>
        public int CallalorQdmxx { get; set; }
        /// <summary>
        /// 明细x金额
        /// </summary>
        public double CallalorMxxje { get; set; }
        /// <summary>
        /// 总成金额
        /// </summary>
        public double CallalorZcje { get; set; }
        /// <summary>
        /// 发货状态
        /// </summary>
        public int CallalorFhzt { get; set; }
        /// <summary>
        /// 发货时间
        /// </summary>
        public string CallalorFhsj { get; set; }
        /// <summary>
        /// 快递公司
        /// </summary>
        public string CallalorKtgs { get; set; }
        /// <summary>
        /// 快递单号
        /// </summary>
        public string CallalorKtdh { get; set; }
        /// <summary>
        /// 发货说明
        /// </summary>
        public string CallalorFhsm { get; set; }
        #endregion

        #region 额外属性
        /// <summary>
        /// 审核状态名称
        /// </summary>
        public string CallalorShztm { get; set; }
        /// <summary>
        /// 业务姓名
        /// </summary>
        public string CallalorGjywxm { get; set; }
        /// <summary>
        /// 业务电话
        /// </summary>
        public string CallalorGjywdh { get; set; }
        /// <summary>
        /// 录入人姓名
        /// </summary>
        public string CallalorLrrxm { get; set; }
        /// <summary>
        /// 录入人电话
        /// </summary>
        public string CallalorLrrdh { get; set; }
        /// <summary>
        /// 合同编号
        /// </summary>
        public string CallalorHtbh { get; set; }
        /// <summary>
        /// 合同名称
        /// </summary>
        public string CallalorHtmc { get; set; }
        /// <summary>
        /// 客户联系人姓名
        /// </summary>
        public string CallalorKhlxrxm { get; set; }
        /// <summary>
        /// 客户联系人手机
        /// </summary>
        public string CallalorKhlxrsj { get; set; }
        /// <summary>
        /// 客户联系人电话
        /// </summary>
        public string CallalorKhlxrdh { get; set; }
        /// <summary>
        /// 审核人姓名
        /// </summary>
        public string CallalorShrxm { get; set; }
        /// <summary>
        /// 审核人电话
        /// </summary>
        public string CallalorShrdh { get; set; }
        /// <summary>
        /// 预计赢利
        /// </summary>
        public double CallalorYjyl { get; set; }
        #endregion

        #region 构造函数
        /// <summary>
        /// 初始化数据
        /// </summary>
        public BeltedorEnCallalorKhqd()
        {
            CallalorQdid = 0;
            CallalorKhid = 0;
            CallalorKhlxr = "";
            CallalorQdxm = "";
            CallalorQdlsh = "";
            CallalorQdje = 0;
            // New records start in the 待审 state of BeltedorQdzt. getSql later turns this stored
            // integer into its enum name.
            CallalorShzt = (int)BeltedorQdzt.待审;
            CallalorYsje = 0;
            CallalorZqje = 0;
            CallalorGjyw = "";
            // Dates are kept as yyyy-MM-dd strings rather than DateTime values, so they bind
            // directly to form fields and SQL text.
            CallalorXdrq = DateTime.Now.ToString("yyyy-MM-dd");
            // The cut-off date and the collection deadline below both default to one week after
            // creation. For example, a record built on day D gets D+7 in both fields.
            CallalorJdrq = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
            CallalorSkjzrq = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
            CallalorHtid = 0;
            CallalorLrry = "";
            // Unlike the other dates, the entry time keeps hours, minutes and seconds.
            CallalorLrsj = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            CallalorBjsm = "";
            CallalorShry = "";
            CallalorShsj = "";
            CallalorQdmxx = 0;
            CallalorMxxje = 0;
            CallalorZcje = 0;
            // New records start as 未发货. The shipping CASE in getSql treats every status other than
            // 已发货 the same way.
            CallalorFhzt = (int)BeltedorFhzt.未发货;
            CallalorFhsj = "";
            CallalorKtgs = "";
            CallalorKtdh = "";
            CallalorFhsm = "";
            // From here on the properties have no table column of their own. Only getDataRow fills
            // them, from the aliased join columns that getSql produces.
            CallalorShztm = "";
            CallalorGjywxm = "";
            CallalorGjywdh = "";
            CallalorLrrxm = "";
            CallalorLrrdh = "";
            CallalorHtbh = "";
            CallalorHtmc = "";
            CallalorKhlxrxm = "";
            CallalorKhlxrsj = "";
            CallalorKhlxrdh = "";
            CallalorShrxm = "";
            CallalorShrdh = "";
            CallalorYjyl = 0;
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// 查询客户合同范围
        /// </summary>
        /// <param name="Gh">当前环境</param>
        /// <param name="strCondition">查询条件</param>
        /// <returns></returns>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            // Builds a SQL CASE that turns the stored status integer into its BeltedorQdzt member
            // name. The labels therefore always follow the enum, with no lookup table.
            StringBuilder strStatus = new StringBuilder();
            strStatus.Append(" case ");
            foreach (int item in Enum.GetValues(typeof(BeltedorQdzt)))
            {
                // Each enum member adds one branch. For a member with value N and name X, this
                // emits " when qd.CallalorShzt=N then 'X' ".
                strStatus.Append(" when qd.CallalorShzt=" + item + " then '" + Enum.GetName(typeof(BeltedorQdzt), item) + "' ");
            }
            // A status with no matching enum member yields an empty string, so CallalorShztm is ''
            // rather than NULL.
            strStatus.Append(" else '' end ");

            // Inner query. When AldaRaDataType is "3", the date columns are cast to text so they
            // come back as strings. All joins are left joins, so a list with no matching customer,
            // contact, staff or contract row is still returned, with NULL display columns.
            // CallalorYjyl subtracts CallalorZcje from the larger of CallalorQdje and
            // CallalorYsje. For example, with 1000, 800 and 600 it gives 400. The caller's role
            // and admin ID are embedded as quoted literals through SqlText. Every table name
            // carries the AllVar.SjkQz() prefix.
            string strSql = @"
            select 
             qd.CallalorQdid
             ,qd.CallalorKhid
             ,qd.CallalorKhlxr
             --,qd.CallalorFflx
             ,qd.CallalorQdxm
             ,qd.CallalorQdlsh
             ," + (Gh.AldaRaDataType.Equals("3") ? " cast(qd.CallalorXdrq as text) " : " qd.CallalorXdrq ") + @" CallalorXdrq
             ," + (Gh.AldaRaDataType.Equals("3") ? " cast(qd.CallalorJdrq as text) " : " qd.CallalorJdrq ") + @" CallalorJdrq
             ,qd.CallalorQdje
             ,qd.CallalorYsje
             ,qd.CallalorZqje
             ,qd.CallalorGjyw
             ,qd.CallalorFhzt
             ,case 
               when qd.CallalorFhzt=" + ((int)BeltedorFhzt.已发货) + @" then '" + Enum.GetName(typeof(BeltedorFhzt), ((int)BeltedorFhzt.已发货)) + @"'
               else '" + Enum.GetName(typeof(BeltedorFhzt), ((int)BeltedorFhzt.未发货)) + @"'
              end  发货状态
             ,qd.CallalorFhsj
             ,qd.CallalorKtgs
             ,qd.CallalorKtdh
             ,qd.CallalorFhsm
             ," + (Gh.AldaRaDataType.Equals("3") ? " cast(qd.CallalorSkjzrq as text) " : " qd.CallalorSkjzrq ") + @" CallalorSkjzrq
             --," + (Gh.AldaRaDataType.Equals("3") ? " cast(qd.CallalorSxrq as text) " : " qd.CallalorSxrq ") + @" CallalorSxrq
             --," + (Gh.AldaRaDataType.Equals("3") ? " cast(qd.CallalorDqrq as text) " : " qd.CallalorDqrq ") + @" CallalorDqrq
             ,qd.CallalorHtid
             ,qd.CallalorLrry
             ," + (Gh.AldaRaDataType.Equals("3") ? " cast(qd.CallalorLrsj as text) " : " qd.CallalorLrsj ") + @" CallalorLrsj
             ,qd.CallalorBjsm
             ,qd.CallalorShzt
             ,qd.CallalorShry
             ," + (Gh.AldaRaDataType.Equals("3") ? " cast(qd.CallalorShsj as text) " : " qd.CallalorShsj ") + @" CallalorShsj
             ,qd.CallalorZcje
             ,qd.CallalorQdmxx
             ,qd.CallalorMxxje
             ," + strStatus + @" CallalorShztm
             ,case when qd.CallalorQdje>qd.CallalorYsje then (qd.CallalorQdje-CallalorZcje) else (qd.CallalorYsje-CallalorZcje) end CallalorYjyl --预计赢利
             ,kh.CallalorKhmc --客户名称
             ,yw.admin_xm CallalorGjywxm --业务姓名
             ,yw.Lxdh CallalorGjywdh --业务电话
             ,lrr.admin_xm CallalorLrrxm --录入人姓名
             ,lrr.Lxdh CallalorLrrdh --录入人电话
             ,ht.CallalorHtbh --合同编号
             ,ht.CallalorHtmc --合同名称
             ,lxr.CallalorXm CallalorKhlxrxm  --客户联系人姓名
             ,lxr.CallalorSj CallalorKhlxrsj  --客户联系人手机
             ,lxr.CallalorDh CallalorKhlxrdh  --客户联系人电话
             ,sh.admin_xm CallalorShrxm  --审核人姓名
             ,sh.Lxdh CallalorShrdh --审核人电话
             ,'" + SqlText(Gh.GhCallalorBeltedor.BeltedorGetAdminRole) + @"' MyRole --登录用户权限
             ,'" + SqlText(Gh.GhCallalorBeltedor.Glcy.Admin) + @"' MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorKhqd qd
            left join " + AllVar.SjkQz() + @"CallalorKhxx kh on qd.CallalorKhid=kh.CallalorKhid
            left join " + AllVar.SjkQz() + @"CallalorHysj lxr on lxr.CallalorYh=qd.CallalorKhlxr
            left join " + AllVar.SjkQz() + @"CallalorGlcy yw on yw.admin=qd.CallalorGjyw
            left join " + AllVar.SjkQz() + @"CallalorGlcy lrr on lrr.admin=qd.CallalorLrry
            left join " + AllVar.SjkQz() + @"CallalorKhht ht on qd.CallalorHtid=ht.CallalorHtid
            left join " + AllVar.SjkQz() + @"CallalorGlcy sh on sh.admin=qd.CallalorShry
            ";

            // Wraps the inner query, adds an id column and applies strCondition. strCondition is
            // appended verbatim, so it must be a complete clause such as " where ..." that uses
            // the inner column aliases. In the branch marked SQLite, id counts the filtered rows
            // whose CallalorQdid is greater than or equal to the current one. Filtered ids 5, 9
            // and 12 therefore get 3, 2 and 1. This matches ROW_NUMBER ordered by CallalorQdid
            // descending in the other branch. The condition is applied inside the count subquery
            // as well, so the numbering follows the filter.
            return @"
            select 
            " + (Gh.AldaRaDataType.Equals("3") ? @"
            (SELECT COUNT(1) FROM (select * from (" + strSql + @")sqlite " + strCondition + @") b WHERE b.CallalorQdid >= AldaRaData.CallalorQdid)  --SQLITE
            " : @"
            ROW_NUMBER() Over(order by CallalorQdid desc ) --MSSQL
            ") + @"
            id,* from(" + strSql + @")AldaRaData " + strCondition + @"
            ";
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private static string SqlText(string strValue)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil inside a quoted SQL literal. A
            // null input stays null. When C# concatenates it between the surrounding quotes, the
            // result is the empty literal ''.
            return strValue == null ? null : strValue.Replace("'", "''");
        }
        #endregion

        #region 动态方法
        /// <summary>
        /// 接收参数
        /// </summary>
        /// <returns></returns>
        public void requestValue()
        {
            // Each value comes through AldaRaFun.AldaRaRequest and is then converted with the
            // helper that matches the property type: AldaRaGetNum for ints, AldaRaGetDoubleAll for
            // doubles, AldaRaObjectToString for strings.
            CallalorQdid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorQdid", 0));
            CallalorKhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKhid", 0));
            CallalorKhlxr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxr", 0));
            CallalorQdxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorQdxm", 0));
            CallalorQdlsh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorQdlsh", 0));
            CallalorXdrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXdrq", 0));
            CallalorJdrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorJdrq", 0));
            CallalorQdje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorQdje", 0));
            CallalorShzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorShzt", 0));
            CallalorYsje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorYsje", 0));
            CallalorZqje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorZqje", 0));
            CallalorGjyw = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjyw", 0));
            CallalorSkjzrq = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSkjzrq", 0));
            CallalorHtid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtid", 0));
            CallalorLrry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrry", 0));
            // The entry time is replaced by whatever the request holds, so the constructor's
            // current-time default survives only if this call is not made.
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj", 0));
            CallalorBjsm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBjsm", 0));
            // Properties not assigned in this method keep their constructor defaults or earlier
            // values. These are CallalorQdmxx, CallalorMxxje, CallalorZcje, the reviewer fields
            // and all the join-only display properties.
            CallalorFhzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorFhzt", 0));
            CallalorFhsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFhsj", 0));
            CallalorKtgs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKtgs", 0));
            CallalorKtdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKtdh", 0));
            CallalorFhsm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFhsm", 0));
        }

        /// <summary>
        /// 获取客户合同范围信息
        /// </summary>
        /// <param name="beltedorQdid">合同范围清单ID</param>
        /// <returns></returns>
        public void setValue(GetBeltedor Gh, int beltedorQdid = 0)
        {
            // Only a positive ID runs a query. Zero, the default, or a negative ID leaves the
            // object unchanged.
            if (beltedorQdid > 0)
            {
                // Built against the outer alias of getSql, so the id column numbers just this one
                // row. The value is an int, so the concatenation is always a plain number.
                string strCondition = " where CallalorQdid=" + beltedorQdid;
                // The using block disposes the DataTable once the row has been copied into the
                // properties.
                using (DataTable dt = AldaRaData.GetDataTable(BeltedorEnCallalorKhqd.getSql(Gh, strCondition)))
                {
                    // When no record has this ID, nothing is assigned, and the properties keep
                    // their defaults or earlier values.
                    if (dt.Rows.Count > 0)
                    {
                        // CallalorQdid is the filter, so at most one row is expected. Only the
                        // first row is read.
                        DataRow dr = dt.Rows[0];
                        getDataRow(dr);
                    }
                }
            }
        }

        /// <summary>
        /// 通过DataRow设置
        /// </summary>
        /// <param name="Dr"></param>
        public void getDataRow(DataRow Dr)
        {
            // Column names here must match the aliases that getSql produces, including the
            // computed and joined ones such as CallalorYjyl and CallalorShztm. A DataRow from a
            // query without one of these columns makes the indexer throw.
            CallalorQdid = AldaRaFun.AldaRaGetNum(Dr["CallalorQdid"]);
            CallalorKhid = AldaRaFun.AldaRaGetNum(Dr["CallalorKhid"]);
            CallalorKhlxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxr"]);
            CallalorQdxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorQdxm"]);
            CallalorQdlsh = AldaRaFun.AldaRaObjectToString(Dr["CallalorQdlsh"]);
            CallalorXdrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorXdrq"]);
            // Values of more than five characters after trimming are parsed and cut down to
            // yyyy-MM-dd. This drops any time part and makes text-cast and native date columns
            // look the same. Empty or very short values are kept as they are.
            if (CallalorXdrq.Trim().Length > 5)
            {
                CallalorXdrq = Convert.ToDateTime(CallalorXdrq).ToString("yyyy-MM-dd");
            }
            // The cut-off date gets the same length check and reduction to yyyy-MM-dd as the order
            // date above.
            CallalorJdrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorJdrq"]);
            if (CallalorJdrq.Trim().Length > 5)
            {
                CallalorJdrq = Convert.ToDateTime(CallalorJdrq).ToString("yyyy-MM-dd");
            }
            // Money values go through AldaRaGetDoubleAll, the same helper requestValue uses for
            // them.
            CallalorQdje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorQdje"]);
            CallalorShzt = AldaRaFun.AldaRaGetNum(Dr["CallalorShzt"]);
            CallalorYsje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorYsje"]);
            CallalorZqje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorZqje"]);
            CallalorGjyw = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjyw"]);
            // The collection deadline is normalised the same way as the order and cut-off dates.
            CallalorSkjzrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorSkjzrq"]);
            if (CallalorSkjzrq.Trim().Length > 5)
            {
                CallalorSkjzrq = Convert.ToDateTime(CallalorSkjzrq).ToString("yyyy-MM-dd");
            }
            CallalorHtid = AldaRaFun.AldaRaGetNum(Dr["CallalorHtid"]);
            CallalorLrry = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrry"]);
            // The entry time is copied unchanged, so it keeps the time of day that the date fields
            // lose.
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
            CallalorBjsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorBjsm"]);
            // These three detail and cost values are filled only here. requestValue never reads
            // them.
            CallalorQdmxx = AldaRaFun.AldaRaGetNum(Dr["CallalorQdmxx"]);
            CallalorMxxje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorMxxje"]);
            CallalorZcje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorZcje"]);
            CallalorFhzt = AldaRaFun.AldaRaGetNum(Dr["CallalorFhzt"]);
            CallalorFhsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorFhsj"]);
            // The shipping time is also reduced to a date when it is long enough. An unshipped
            // record with an empty value stays empty.
            if (CallalorFhsj.Trim().Length > 5)
            {
                CallalorFhsj = Convert.ToDateTime(CallalorFhsj).ToString("yyyy-MM-dd");
            }
            CallalorKtgs = AldaRaFun.AldaRaObjectToString(Dr["CallalorKtgs"]);
            CallalorKtdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorKtdh"]);
            CallalorFhsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorFhsm"]);
            // The expected profit comes from the CASE expression in getSql rather than from a
            // stored column. It is recomputed on every load.
            CallalorYjyl = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorYjyl"]);
            // The status name comes from the CASE built from BeltedorQdzt, and it is empty for a
            // status with no enum member.
            CallalorShztm = AldaRaFun.AldaRaObjectToString(Dr["CallalorShztm"]);
            // The remaining values are display fields from the left joins. A NULL from a missing
            // joined row is passed through AldaRaObjectToString.
            CallalorGjywxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjywxm"]);
            CallalorGjywdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjywdh"]);
            CallalorLrrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrxm"]);
            CallalorLrrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrdh"]);
            CallalorHtbh = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtbh"]);
            CallalorHtmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtmc"]);
            CallalorKhlxrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrxm"]);
            CallalorKhlxrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrsj"]);
            CallalorKhlxrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrdh"]);
            CallalorShrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrxm"]);
            CallalorShrdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorShrdh"]);
        }
        #endregion
    }
}
