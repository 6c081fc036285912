/*
 * Holds one customer record, including follow-up, mailing, money and organisation fields, and
 * fills it either from the database or from the incoming request. getSql joins the customer table
 * to the staff table and, twice, to the organisation table, adds a CASE expression built by
 * getCallalorKhlxmc, and wraps the result in the derived table hdhall so a caller's condition can
 * filter on joined columns. setValue runs that query for one CallalorKhid and passes the first row
 * to getDataRow. requestValue reads request fields, passing a per-field length to
 * AldaRaRequestSubStr for most text fields. Anything neither path sets keeps the constructor's
 * default.
 */
using System;
using System.Linq;
using System.Text;
using AldaRaSub;
using System.Data;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using FennoNor;
using hc = AldaRaSub.AldaRaFun;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    public class BeltedorEnCallalorKhxx
    {
        #region 数据库映射参数
        public int CallalorKhid { get; set; }//客户ID
        public String CallalorKhmc { get; set; }//客户名称
        public String CallalorYyzzh { get; set; }//营业执照号
        public String CallalorLxr { get; set; }//联系人
        public String CallalorLxdh { get; set; }//联系电话
        public String CallalorSjh { get; set; }//手机号码
        public String CallalorSsdq { get; set; }//客户地区
        public String CallalorXxdz { get; set; }//详细地址
        public String CallalorDzyj { get; set; }//电子邮件
        public String CallalorKhbj { get; set; }//客户备注
        public int CallalorKhly { get; set; }//客户来源
        public String CallalorLrr { get; set; }//录入员工
        public String CallalorLrsj { get; set; }//录入时间
        public String CallalorGjr { get; set; }//跟进员工
        public String CallalorFpsj { get; set; }//分配时间
        public String CallalorGjsj { get; set; }//最近跟进时间
        public int CallalorKhjb { get; set; }//客户级别
        public int CallalorKhlx { get; set; }//客户类型

        /// <summary>
        /// Further customer-table columns, read through the khxx.* part of getSql.
        /// </summary>
        public int CallalorXmgjzt { get; set; }//项目跟进状态
        public int CallalorFfzt { get; set; }//邮件发放状态
        public String CallalorBcFfrq { get; set; }//本次发放邮寄时间
        public String CallalorXcFfrq { get; set; }//下次发放邮寄时间
        public String CallalorXcgjrq { get; set; }//下次跟进日期
        public int CallalorCgcs { get; set; }//成功次数
        public Double CallalorZje { get; set; }//总金额
        public Double CallalorYsk { get; set; }//已收款
        /// <summary>
        /// The organisation and department ids are held as Double. getSql joins each of them to
        /// CallalorZzjg.CallalorId.
        /// </summary>
        public Double CallalorJgid { get; set; }//机构ID
        public Double CallalorBmid { get; set; }//部门ID
        public int CallalorLxrzs { get; set; }//联系人总数
        public String CallalorMrlxr { get; set; }//默认联系人
        public String CallalorSchzrq { get; set; }//上次回访日期
        public int CallalorHtzs { get; set; }//合并客户后记录合同数
        public int CallalorQdzs { get; set; }//合并客户后记录签到数

        /// <summary>
        /// The values from here down come from getSql's joins and CASE expression. CallalorKhsx is
        /// the exception: it is not one of the computed columns, so it arrives through khxx.*.
        /// </summary>
        public String CallalorKhlxmc { get; set; }//客户类型描述
        public String CallalorGjrxm { get; set; }//跟进员工姓名
        public String CallalorJgmc { get; set; }//机构名称
        public String CallalorJgbm { get; set; }//机构编码
        public String CallalorBmmc { get; set; }//部门名称
        public String CallalorBmbm { get; set; }//部门编码
        public String CallalorKhsx { get; set; }//客户属性
        #endregion

        #region 默认参数
        /// <summary>
        /// Text fields start empty and numbers at zero, except CallalorLrr and CallalorGjr, which
        /// start as the text 0. CallalorSchzrq is not set here, so it stays null, and CallalorHtzs
        /// and CallalorQdzs take the int default of zero.
        /// </summary>
        public BeltedorEnCallalorKhxx()
        {
            CallalorKhid = 0;
            CallalorKhmc = "";
            CallalorYyzzh = "";
            CallalorLxr = "";
            CallalorLxdh = "";
            CallalorSjh = "";
            CallalorSsdq = "";
            CallalorXxdz = "";
            CallalorDzyj = "";
            CallalorKhbj = "";
            CallalorKhsx = "";
            CallalorKhly = 0;
            CallalorLrr = "0";
            CallalorLrsj = "";
            CallalorGjr = "0";
            CallalorFpsj = "";
            CallalorGjsj = "";
            CallalorKhjb = 0;
            CallalorKhlx = 0;
            CallalorKhlxmc = "";
            CallalorXmgjzt = 0;
            CallalorFfzt = 0;
            CallalorBcFfrq = "";
            CallalorXcFfrq = "";
            CallalorXcgjrq = "";
            CallalorCgcs = 0;
            CallalorZje = 0;
            CallalorYsk = 0;
            CallalorJgid = 0;
            CallalorBmid = 0;
            CallalorLxrzs = 0;
            CallalorMrlxr = "";
            CallalorGjrxm = "";
            CallalorJgmc = "";
            CallalorJgbm = "";
            CallalorBmmc = "";
            CallalorBmbm = "";
        }
        #endregion

        /// <summary>
        /// 客户类型名称
        /// </summary>
        /// <returns></returns>
        private static string getCallalorKhlxmc()
        {
            // Produces a CASE over BeltedorKhlx: a member with value N and name S adds when
            // CallalorKhlx=N then 'S', and any other code yields an empty string. The int cast in
            // the loop needs an int underlying type.
            StringBuilder strCallalorKhlxmc = new StringBuilder();
            strCallalorKhlxmc.Append("case ");
            foreach (int waitan in Enum.GetValues(typeof(BeltedorKhlx)))
            {
                strCallalorKhlxmc.Append(" when CallalorKhlx=" + waitan.ToString() + " then '" + Enum.GetName(typeof(BeltedorKhlx), waitan) + "'");
            }
            strCallalorKhlxmc.Append(" else '' end ");
            return strCallalorKhlxmc.ToString();
        }

        #region 获取基本的sql语句
        /// <summary>
        /// 获取基本的客户sql语句
        /// </summary>
        /// <returns></returns>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {
            // Both organisation lookups use CallalorZzjg, under the aliases jg and bm. Their
            // CallalorJgmc and CallalorJgbm columns are renamed so the department values don't
            // collide with the organisation values. strCondition follows hdhall, so it can test
            // joined columns such as CallalorGjrxm. MyRole and MyAdmin embed two values from the
            // caller as string literals repeated on every row.
            string str = @"select * from (
            select
            khxx.* 
            ,gjr.admin_xm CallalorGjrxm
            ,jg.CallalorJgmc CallalorJgmc,jg.CallalorJgbm CallalorJgbm
            ,bm.CallalorJgmc CallalorBmmc,bm.CallalorJgbm CallalorBmbm
            ," + getCallalorKhlxmc().ToString() + @" CallalorKhlxmc
            ,'" + Gh.GhCallalorBeltedor.BeltedorGetAdminRole + @"' MyRole --登录用户权限
            ,'" + Gh.GhCallalorBeltedor.Glcy.Admin + @"' MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorKhxx khxx
            left join " + AllVar.SjkQz() + @"CallalorGlcy gjr on khxx.CallalorGjr=gjr.admin
            left join " + AllVar.SjkQz() + @"CallalorZzjg jg on khxx.CallalorJgid=jg.CallalorId  
            left join " + AllVar.SjkQz() + @"CallalorZzjg bm on khxx.CallalorBmid=bm.CallalorId
            )hdhall "+strCondition;
            return str;
        }
        #endregion
        /// <summary>
        /// 获取客户端传输的参数
        /// </summary>
        public void requestValue()
        {
            // Numbers go through AldaRaGetNum, and most text goes through AldaRaRequestSubStr with
            // a length per field, for example 30 for CallalorKhmc and 150 for CallalorXxdz. The
            // time fields, CallalorGjr, CallalorKhsx and the mailing dates are taken straight from
            // AldaRaRequest.
            CallalorKhid = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorKhid"));
            CallalorKhmc = hc.AldaRaRequestSubStr("CallalorKhmc", 30);
            CallalorYyzzh = hc.AldaRaRequestSubStr("CallalorYyzzh", 50);
            CallalorLxr = hc.AldaRaRequestSubStr("CallalorLxr", 20);
            CallalorLxdh = hc.AldaRaRequestSubStr("CallalorLxdh", 20);
            CallalorSjh = hc.AldaRaRequestSubStr("CallalorSjh", 13);
            CallalorSsdq = hc.AldaRaRequestSubStr("CallalorSsdq", 50);
            CallalorXxdz = hc.AldaRaRequestSubStr("CallalorXxdz", 150);
            CallalorDzyj = hc.AldaRaRequestSubStr("CallalorDzyj", 100);
            CallalorKhbj = hc.AldaRaRequestSubStr("CallalorKhbj", 200);
            CallalorKhly = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorKhly"));
            CallalorLrr = hc.AldaRaRequestSubStr("CallalorLrr", 20);
            CallalorLrsj = hc.AldaRaRequest("CallalorLrsj");
            CallalorGjr = hc.AldaRaRequest("CallalorGjr");
            CallalorFpsj = hc.AldaRaRequest("CallalorFpsj");
            CallalorGjsj = hc.AldaRaRequest("CallalorGjsj");
            CallalorKhjb = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorKhjb"));
            CallalorKhlx = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorKhlx"));
            CallalorKhlxmc = hc.AldaRaObjectToString(hc.AldaRaRequest("CallalorKhlxmc"));

            CallalorXmgjzt = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorXmgjzt"));
            CallalorFfzt = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorFfzt"));
            CallalorBcFfrq = hc.AldaRaRequest("CallalorBcFfrq");
            CallalorXcFfrq = hc.AldaRaRequest("CallalorXcFfrq");
            CallalorXcgjrq = hc.AldaRaRequest("CallalorXcgjrq");
            CallalorCgcs = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorCgcs"));
            CallalorZje = hc.AldaRaGetDoubleAll(hc.AldaRaRequest("CallalorZje"));
            CallalorYsk = hc.AldaRaGetDoubleAll(hc.AldaRaRequest("CallalorYsk"));
            // The ids are read with AldaRaGetNum here but with AldaRaGetDoubleAll in getDataRow,
            // and both store into the Double properties.
            CallalorJgid = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorJgid"));
            CallalorBmid = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorBmid"));
            CallalorLxrzs = hc.AldaRaGetNum(hc.AldaRaRequest("CallalorLxrzs"));
            CallalorMrlxr = hc.AldaRaRequestSubStr("CallalorMrlxr", 20);

            // The joined display names are also accepted from the request, each with a length of
            // 20.
            CallalorGjrxm = hc.AldaRaRequestSubStr("CallalorGjrxm", 20);
            CallalorJgmc = hc.AldaRaRequestSubStr("CallalorJgmc", 20);
            CallalorJgbm = hc.AldaRaRequestSubStr("CallalorJgbm", 20);
            CallalorBmmc = hc.AldaRaRequestSubStr("CallalorBmmc", 20);
            CallalorBmbm = hc.AldaRaRequestSubStr("CallalorBmbm", 20);
            // CallalorSchzrq, CallalorHtzs and CallalorQdzs are not read from the request, so they
            // keep their earlier values.
            CallalorKhsx = hc.AldaRaRequest("CallalorKhsx");
        }

        /// <summary>
        /// 获取数据并给默认参数赋值
        /// </summary>
        /// <param name="beltedorId"></param>
        public void setValue(GetBeltedor Gh, int beltedorId = 0)
        {
            // An id of zero or less runs no query and leaves the properties unchanged.
            if (beltedorId > 0)
            {
                // getSql's text is wrapped once more as the derived table khBase. The CallalorKhid
                // filter is applied to the hdhall query inside it.
                string sql = "select * from (" + getSql(Gh, " where CallalorKhid=" + beltedorId.ToString()) + ")khBase";
                using (DataTable dtkh = AldaRaData.GetDataTable(sql))
                {
                    // Only the first row is copied. With no match the object is left as it was.
                    if (dtkh.Rows.Count > 0)
                    {
                        DataRow drinfo = dtkh.Rows[0];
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
            // Every column is looked up by name, so the row must come from a query shaped like
            // getSql, which supplies both the khxx columns and the joined names. A missing column
            // makes the DataRow indexer throw.
            this.CallalorKhid = Dr["CallalorKhid"].AldaRaGetNum();
            this.CallalorKhmc = Dr["CallalorKhmc"].AldaRaObjectToString();
            this.CallalorYyzzh = Dr["CallalorYyzzh"].AldaRaObjectToString();
            this.CallalorLxr = Dr["CallalorLxr"].AldaRaObjectToString();
            this.CallalorLxdh = Dr["CallalorLxdh"].AldaRaObjectToString();
            this.CallalorSjh = Dr["CallalorSjh"].AldaRaObjectToString();
            this.CallalorSsdq = Dr["CallalorSsdq"].AldaRaObjectToString();
            this.CallalorXxdz = Dr["CallalorXxdz"].AldaRaObjectToString();
            this.CallalorDzyj = Dr["CallalorDzyj"].AldaRaObjectToString();
            this.CallalorKhbj = Dr["CallalorKhbj"].AldaRaObjectToString();
            this.CallalorKhly = Dr["CallalorKhly"].AldaRaGetNum();
            this.CallalorLrr = Dr["CallalorLrr"].AldaRaObjectToString();
            this.CallalorLrsj = Dr["CallalorLrsj"].AldaRaObjectToString();
            this.CallalorGjr = Dr["CallalorGjr"].AldaRaObjectToString();
            this.CallalorFpsj = Dr["CallalorFpsj"].AldaRaObjectToString();
            this.CallalorGjsj = Dr["CallalorGjsj"].AldaRaObjectToString();
            this.CallalorKhjb = Dr["CallalorKhjb"].AldaRaGetNum();
            this.CallalorKhlx = Dr["CallalorKhlx"].AldaRaGetNum();
            this.CallalorKhlxmc = Dr["CallalorKhlxmc"].AldaRaObjectToString();

            this.CallalorXmgjzt = Dr["CallalorXmgjzt"].AldaRaGetNum();
            this.CallalorFfzt = Dr["CallalorFfzt"].AldaRaGetNum();
            this.CallalorBcFfrq = Dr["CallalorBcFfrq"].AldaRaObjectToString();
            this.CallalorXcFfrq = Dr["CallalorXcFfrq"].AldaRaObjectToString();
            this.CallalorXcgjrq = Dr["CallalorXcgjrq"].AldaRaObjectToString();
            this.CallalorCgcs = Dr["CallalorCgcs"].AldaRaGetNum();
            this.CallalorZje = Dr["CallalorZje"].AldaRaGetDoubleAll();
            this.CallalorYsk = Dr["CallalorYsk"].AldaRaGetDoubleAll();
            // The ids use AldaRaGetDoubleAll, matching their Double properties.
            this.CallalorJgid = Dr["CallalorJgid"].AldaRaGetDoubleAll();
            this.CallalorBmid = Dr["CallalorBmid"].AldaRaGetDoubleAll();
            this.CallalorLxrzs = Dr["CallalorLxrzs"].AldaRaGetNum();
            this.CallalorMrlxr = Dr["CallalorMrlxr"].AldaRaObjectToString();
            // These three are filled only here, from the table's own columns.
            this.CallalorSchzrq = Dr["CallalorSchzrq"].AldaRaObjectToString();
            this.CallalorHtzs = Dr["CallalorHtzs"].AldaRaGetNum();
            this.CallalorQdzs = Dr["CallalorQdzs"].AldaRaGetNum();

            this.CallalorGjrxm = Dr["CallalorGjrxm"].AldaRaObjectToString();
            this.CallalorJgmc = Dr["CallalorJgmc"].AldaRaObjectToString();
            this.CallalorJgbm = Dr["CallalorJgbm"].AldaRaObjectToString();
            this.CallalorBmmc = Dr["CallalorBmmc"].AldaRaObjectToString();
            this.CallalorBmbm = Dr["CallalorBmbm"].AldaRaObjectToString();
            this.CallalorKhsx = Dr["CallalorKhsx"].AldaRaObjectToString();
        }
    }
}
