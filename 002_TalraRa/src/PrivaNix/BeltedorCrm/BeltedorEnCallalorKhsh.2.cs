/*
 * Holds one customer after-sales record and fills it either from the database or from the incoming
 * request, with the constructor's defaults kept for anything left unset. getSql builds one query
 * that joins the after-sales table to customer, contact and staff tables and turns the status and
 * entry-type codes into names. setValue runs that query for a single CallalorShid and hands the
 * first row to getDataRow, which copies every column into the properties. requestValue fills the
 * same properties from request fields instead. The properties marked as return values come from
 * the query's joins and CASE expressions, not from stored columns.
 */
using System;
using System.Linq;
using System.Text;
using TalraRa.BeltedorEnum.BeltedorOaEnum;
using System.Data;
using System.Data.SqlClient;
using AldaRaSub;
using FennoNor;
using hc = AldaRaSub.AldaRaFun;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    //客户售后
    public class BeltedorEnCallalorKhsh
    {
        #region 数据库映射参数
        public int CallalorShid { get; set; } //售后ID
        public int CallalorKhid { get; set; } //客户ID
        public String CallalorCpxh { get; set; } //产品型号
        public String CallalorKhlxr { get; set; } //客户联系人
        public String CallalorWtfl { get; set; } //问题分类
        public String CallalorFgwt { get; set; } //反馈问题
        public String CallalorWtms { get; set; } //问题描述
        public String CallalorFgsj { get; set; } //反馈时间
        public int CallalorClzt { get; set; } //处理状态
        public String CallalorClsj { get; set; } //处理时间
        public String CallalorCljg { get; set; } //处理结果
        public String CallalorClry { get; set; } //处理人员
        public String CallalorYwy { get; set; } //负责业务员
        public String CallalorLrry { get; set; } //录入人ID
        public String CallalorLrsj { get; set; } //录入时间
        public Double CallalorShbj { get; set; }
        public Double CallalorYsje { get; set; } //预算金额

        /// <summary>
        /// Decides which table getSql looks CallalorLrry up in. BeltedorLrlx.系统员工 uses the staff
        /// table, BeltedorLrlx.客户联系人 uses the contact table, and any other code gives an empty
        /// entry-person name.
        /// </summary>
        public int CallalorLrlx { get; set; } //录入人类型 1.员工 2.客户联系人

        /// <summary>
        /// The values from here down come from getSql's joins and CASE expressions rather than from
        /// columns of the after-sales table itself.
        /// </summary>
        public String CallalorKhmc { get; set; } //客户名称（返回参数）
        public String CallalorKhlxrxm { get; set; } //客户联系人姓名（返回参数）
        public String CallalorClztm { get; set; } //处理状态名称（返回参数）
        public String CallalorClryxm { get; set; } //处理人员姓名（返回参数）
        public String CallalorYwyxm { get; set; } //业务员姓名（返回参数）
        public String CallalorLrlxm { get; set; } //录入人类型名称（返回参数）
        #endregion

        #region 默认参数
        /// <summary>
        /// Starts every string empty and every number at zero, so no text property is null on a new
        /// object.
        /// </summary>
        public BeltedorEnCallalorKhsh()
        {
            CallalorShid = 0;
            CallalorKhid = 0;
            CallalorCpxh = "";
            CallalorKhlxr = "";
            CallalorWtfl = "";
            CallalorFgwt = "";
            CallalorWtms = "";
            CallalorFgsj = "";
            CallalorClzt = 0;
            CallalorClsj = "";
            CallalorCljg = "";
            CallalorClry = "";
            CallalorYwy = "";
            CallalorLrry = "";
            CallalorLrsj = "";
            CallalorShbj = 0;
            CallalorYsje = 0;
            CallalorLrlx = (int)BeltedorLrlx.系统员工;
            
            CallalorKhmc = "";
            CallalorKhlxrxm = "";
            CallalorClztm = "";
            CallalorClryxm = "";
            CallalorYwyxm = "";
            // Derived from CallalorLrlx, which must already be set above, so a new object carries
            // the member name of the staff entry type that matches its code.
            CallalorLrlxm = Enum.GetName(typeof(BeltedorLrlx), CallalorLrlx);
        }
        #endregion

        #region 获取基本的sql语句
        /// <summary>
        /// 获取基本的sql语句
        /// </summary>
        /// <returns></returns>
        public static string getSql(GetBeltedor Gh,string strCondition = "")
        {
            //处理状态
            StringBuilder strClzt = new StringBuilder();
            // Builds a CASE with one WHEN per BeltedorClzt member: a member with value N and name
            // S adds when sh.CallalorClzt=N then 'S'. A code not in the enum falls through to an
            // empty string.
            strClzt.Append(" case ");
            // Each boxed enum value is unboxed straight to int, so this loop needs BeltedorClzt to
            // have int as its underlying type.
            foreach (int waitan in Enum.GetValues(typeof(BeltedorClzt)))
            {
                strClzt.Append(" when sh.CallalorClzt=" + waitan.ToString() + " then '" + Enum.GetName(typeof(BeltedorClzt), waitan) + "' ");
            }
            strClzt.Append(" else '' end ");
            //录入方式
            StringBuilder strLrlx = new StringBuilder();
            // Same CASE pattern for the entry type, producing the CallalorLrlxm column that
            // getDataRow reads back.
            strLrlx.Append(" case ");
            foreach (int waitan in Enum.GetValues(typeof(BeltedorLrlx)))
            {
                strLrlx.Append(" when sh.CallalorLrlx=" + waitan.ToString() + " then '" + Enum.GetName(typeof(BeltedorLrlx), waitan) + "' ");
            }
            strLrlx.Append(" else '' end ");

            // The joins sit inside the derived table AllSh, so strCondition, appended after it,
            // can filter on computed columns such as CallalorClztm as well as raw ones. ROW_NUMBER
            // numbers rows newest CallalorShid first into id. The lryg and lrkh joins each also
            // test CallalorLrlx, so at most one of them matches a row, and the CASE for
            // CallalorLrryxm takes the name from that one. GetHashCode on these int-based enum
            // members supplies their integer code to the SQL text.
            string str = @"
             select ROW_NUMBER() Over(order by CallalorShid desc ) id,* from
             (
              select
               sh.*
               ," + strClzt + @" CallalorClztm
               ," + strLrlx + @" CallalorLrlxm
               ,kh.CallalorKhmc
               ,lx.CallalorXm CallalorKhlxrxm
               ,cl.admin_xm CallalorClryxm
               ,yw.admin_xm CallalorYwyxm
               ,case 
                 when sh.CallalorLrlx=" + BeltedorLrlx.系统员工.GetHashCode() + @" then lryg.admin_xm
                 when sh.CallalorLrlx=" + BeltedorLrlx.客户联系人.GetHashCode() + @" then lrkh.CallalorXm
                 else ''
                end
                CallalorLrryxm
               ,'" + Gh.GhCallalorBeltedor.BeltedorGetAdminRole + @"' MyRole --登录用户权限
               ,'" + Gh.GhCallalorBeltedor.Glcy.Admin + @"' MyAdmin --登录用户ID
             from " + AllVar.SjkQz() + @"CallalorKhsh sh
              left join " + AllVar.SjkQz() + @"CallalorKhxx kh on sh.CallalorKhid=kh.CallalorKhid
              left join " + AllVar.SjkQz() + @"CallalorHysj lx on Sh.CallalorKhlxr=lx.CallalorYh
              left join " + AllVar.SjkQz() + @"CallalorGlcy cl on sh.CallalorClry=cl.admin
              left join " + AllVar.SjkQz() + @"CallalorGlcy yw on sh.CallalorYwy=yw.admin
              left join " + AllVar.SjkQz() + @"CallalorGlcy lryg on sh.CallalorLrry=lryg.admin and sh.CallalorLrlx=" + BeltedorLrlx.系统员工.GetHashCode() + @"
              left join " + AllVar.SjkQz() + @"CallalorHysj lrkh on sh.CallalorLrry=lrkh.CallalorYh and sh.CallalorLrlx=" + BeltedorLrlx.客户联系人.GetHashCode() + @"
             )AllSh
            " + strCondition;
            return str;
        }
        #endregion

        /// <summary>
        /// 获取数据并给默认参数赋值
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="beltedorShid"></param>
        public void setValue(GetBeltedor Gh, int beltedorShid = 0)
        {
            String strCallalorShid = "";
            // An id of zero or less skips the query, leaving the properties as they were.
            if (beltedorShid > 0)
            {
                strCallalorShid = " where CallalorShid=" + beltedorShid;
                // The where clause is applied to the outer AllSh query, so CallalorShid is matched
                // on its projected column.
                string sql = getSql(Gh,strCallalorShid);
                using (DataTable dtShShop = AldaRaData.GetDataTable(sql))
                {
                    // With no match nothing is assigned. When several rows match, only the first
                    // is used.
                    if (dtShShop.Rows.Count > 0)
                    {
                        DataRow drinfo = dtShShop.Rows[0];
                        getDataRow(drinfo);
                    }
                }
            }
        }

        /// <summary>
        /// 根据数据行获取参数
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // Every column is read by name, so the row must contain each of them; the DataRow
            // indexer throws on a missing column. Rows from getSql supply both the table columns
            // and the computed ones such as CallalorClztm.
            this.CallalorShid = Dr["CallalorShid"].AldaRaGetNum();
            this.CallalorKhid = Dr["CallalorKhid"].AldaRaGetNum();
            this.CallalorCpxh = Dr["CallalorCpxh"].AldaRaObjectToString();
            this.CallalorKhlxr = Dr["CallalorKhlxr"].AldaRaObjectToString();
            this.CallalorWtfl = Dr["CallalorWtfl"].AldaRaObjectToString();
            this.CallalorFgwt = Dr["CallalorFgwt"].AldaRaObjectToString();
            this.CallalorWtms = Dr["CallalorWtms"].AldaRaObjectToString();
            // The three time fields replace T with a space, turning an ISO-style date-time string
            // into a space-separated one.
            this.CallalorFgsj = Dr["CallalorFgsj"].AldaRaObjectToString().Replace("T", " ");
            this.CallalorClzt = Dr["CallalorClzt"].AldaRaGetNum();
            this.CallalorClsj = Dr["CallalorClsj"].AldaRaObjectToString().Replace("T", " ");
            this.CallalorCljg = Dr["CallalorCljg"].AldaRaObjectToString();
            this.CallalorClry = Dr["CallalorClry"].AldaRaObjectToString();
            this.CallalorYwy = Dr["CallalorYwy"].AldaRaObjectToString();
            this.CallalorLrry = Dr["CallalorLrry"].AldaRaObjectToString();
            this.CallalorLrsj = Dr["CallalorLrsj"].AldaRaObjectToString().Replace("T", " ");
            this.CallalorShbj = Dr["CallalorShbj"].AldaRaGetDoubleAll();
            this.CallalorYsje = Dr["CallalorYsje"].AldaRaGetDoubleAll();
            this.CallalorLrlx = Dr["CallalorLrlx"].AldaRaGetNum();
            this.CallalorKhmc = Dr["CallalorKhmc"].AldaRaObjectToString();
            this.CallalorKhlxrxm = Dr["CallalorKhlxrxm"].AldaRaObjectToString();
            this.CallalorClztm = Dr["CallalorClztm"].AldaRaObjectToString();
            this.CallalorClryxm = Dr["CallalorClryxm"].AldaRaObjectToString();
            this.CallalorYwyxm = Dr["CallalorYwyxm"].AldaRaObjectToString();
            this.CallalorLrlxm = Dr["CallalorLrlxm"].AldaRaObjectToString();
        }

        /// <summary>
        /// 获取客户端传输的参数
        /// </summary>
        public void requestValue()
        {
            
            // Reads request fields of the same names, with the same T replacement on the time
            // fields. CallalorLrlx and CallalorLrlxm are not read, so they keep their earlier
            // values, which on a new object is the staff default.
            this.CallalorShid = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorShid"));
            this.CallalorKhid = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorKhid"));
            this.CallalorCpxh = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorCpxh"));
            this.CallalorKhlxr = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorKhlxr"));
            this.CallalorWtfl = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorWtfl"));
            this.CallalorFgwt = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorFgwt"));
            this.CallalorWtms = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorWtms"));
            this.CallalorFgsj = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorFgsj")).Replace("T", " ");
            this.CallalorClzt = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorClzt"));
            this.CallalorClsj = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorClsj")).Replace("T", " ");
            this.CallalorCljg = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorCljg"));
            this.CallalorClry = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorClry"));
            this.CallalorYwy = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorYwy"));
            this.CallalorLrry = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorLrry"));
            this.CallalorLrsj = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorLrsj")).Replace("T", " ");
            this.CallalorShbj = hc.AldaRaGetDoubleAll(hc.AldaRaRequest("CallalorShbj"));
            this.CallalorYsje = hc.AldaRaGetDoubleAll(hc.AldaRaRequest("CallalorYsje"));
            this.CallalorKhmc = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorKhmc"));
            this.CallalorKhlxrxm = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorKhlxrxm"));
            this.CallalorClztm = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorClztm"));
            this.CallalorClryxm = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorClryxm"));
            this.CallalorYwyxm = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorYwyxm"));
        }
    }
}
