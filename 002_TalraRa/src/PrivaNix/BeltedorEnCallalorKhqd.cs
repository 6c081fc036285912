/*
 * Loads, holds and fills one record of the CallalorKhqd table, along with display text taken from
 * joined customer, contact, staff and contract tables. The constructor seeds defaults, including
 * date strings worked out from the current clock. getSql builds the select text, and its column
 * aliases are the names getDataRow reads back. setValue runs that query for one id and passes the
 * first row to getDataRow. requestValue fills the editable fields from the current request
 * instead, so the same object can be filled from the database or from a posted form.
 */
using System;
using System.Linq;
using System.Text;
using TalraRa.BeltedorEnum.BeltedorOaEnum;
namespace TalraRa.PrivaNix
{
    namespace BeltedorCrm
    {
        /// <summary>
        /// Each property is either a column of CallalorKhqd, brought in through qd.*, or an alias
        /// built in getSql. The block from CallalorShztm to CallalorShrdh holds display text that
        /// only getDataRow sets. Neither requestValue nor a change to the matching id or code
        /// property updates it.
        /// </summary>
        public class BeltedorEnCallalorKhqd
        {
            #region 属性
            /// <summary>
            /// CallalorQdid is the key that setValue filters on, and getSql's outer ROW_NUMBER
            /// sorts it descending. A value of 0 means no record: setValue ignores any id that is
            /// not above zero.
            /// </summary>
            public int CallalorQdid { get; set; }
            /// <summary>
            /// getSql joins CallalorKhxx on this id. A value with no matching customer still
            /// returns the row, and its joined columns come back NULL.
            /// </summary>
            public int CallalorKhid { get; set; }
            /// <summary>
            /// This text is matched against CallalorHysj.CallalorYh to get the contact's name,
            /// mobile and phone into the three CallalorKhlxr* display fields.
            /// </summary>
            public string CallalorKhlxr { get; set; }
            public string CallalorQdxm { get; set; }
            public string CallalorQdlsh { get; set; }
            public string CallalorXdrq { get; set; }
            public string CallalorJdrq { get; set; }
            public double CallalorQdje { get; set; }
            public int CallalorShzt { get; set; }
            public double CallalorYsje { get; set; }
            public double CallalorZqje { get; set; }
            /// <summary>
            /// This is matched against CallalorGlcy.admin to fill CallalorGjywxm and
            /// CallalorGjywdh. CallalorLrry and CallalorShry are looked up the same way through
            /// separate aliases of that table.
            /// </summary>
            public string CallalorGjyw { get; set; }
            public int CallalorFflx { get; set; }
            public string CallalorSkjzrq { get; set; }
            public int CallalorSchz { get; set; }
            public int CallalorXgzq { get; set; }
            public string CallalorSxrq { get; set; }
            public string CallalorDqrq { get; set; }
            public string CallalorXfrq { get; set; }
            /// <summary>
            /// getSql joins CallalorKhht on this id to supply CallalorHtbh and CallalorHtmc.
            /// </summary>
            public int CallalorHtid { get; set; }
            public string CallalorLrry { get; set; }
            public string CallalorLrsj { get; set; }
            public string CallalorBjsm { get; set; }
            public string CallalorShry { get; set; }
            public string CallalorShsj { get; set; }
            public int CallalorQdmxx { get; set; }
            public double CallalorMxxje { get; set; }
            /// <summary>
            /// This holds the enum member name that getSql's CASE expression picks for
            /// CallalorShzt, not a value computed in C#. CallalorFflxm works the same way for
            /// CallalorFflx.
            /// </summary>
            public string CallalorShztm { get; set; }
            public string CallalorFflxm { get; set; }
            public string CallalorGjywxm { get; set; }
            public string CallalorGjywdh { get; set; }
            public string CallalorLrrxm { get; set; }
            public string CallalorLrrdh { get; set; }
            public string CallalorHtbh { get; set; }
            public string CallalorHtmc { get; set; }
            public string CallalorKhlxrxm { get; set; }
            public string CallalorKhlxrsj { get; set; }
            public string CallalorKhlxrdh { get; set; }
            public string CallalorShrxm { get; set; }
            public string CallalorShrdh { get; set; }
            #endregion
            #region 构造函数
            /// <summary>
            /// Each date default is the current date plus an offset, written as yyyy-MM-dd. If the
            /// object is built on day D, CallalorSxrq and CallalorXdrq are D, CallalorSkjzrq and
            /// CallalorJdrq are D+7, CallalorDqrq is D+364, and CallalorXfrq is D+365. CallalorLrsj
            /// alone keeps the time of day.
            /// </summary>
            public BeltedorEnCallalorKhqd()
            {
                CallalorQdid = 0;
                CallalorKhid = 0;
                CallalorKhlxr = "";
                CallalorQdxm = "";
                CallalorQdlsh = "";
                CallalorQdje = 0;
                CallalorShzt = 0;
                CallalorYsje = 0;
                CallalorZqje = 0;
                CallalorGjyw = "";
                CallalorFflx = 0;
                CallalorSchz = 0;
                CallalorXgzq = 0;
                CallalorSxrq = DateTime.Now.ToString("yyyy-MM-dd");
                CallalorXdrq = DateTime.Now.ToString("yyyy-MM-dd");
                CallalorSkjzrq = DateTime.Now.AddDays(7.0).ToString("yyyy-MM-dd");
                CallalorJdrq = DateTime.Now.AddDays(7.0).ToString("yyyy-MM-dd");
                // With 364 here and 365 on the next line, the default CallalorDqrq always falls
                // one day before the default CallalorXfrq.
                CallalorDqrq = DateTime.Now.AddDays(364.0).ToString("yyyy-MM-dd");
                CallalorXfrq = DateTime.Now.AddDays(365.0).ToString("yyyy-MM-dd");
                CallalorHtid = 0;
                CallalorLrry = "";
                CallalorLrsj = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                CallalorBjsm = "";
                CallalorShry = "";
                CallalorShsj = "";
                CallalorQdmxx = 0;
                CallalorMxxje = 0;
                CallalorShztm = "";
                CallalorFflxm = "";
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
            }
            #endregion
            #region 获取SQL连接
            /// <summary>
            /// Builds the list query. strCondition is placed after the derived table alias
            /// AldaRaData, so it can filter on computed columns such as CallalorShztm, MyRole
            /// or MyAdmin. It must be empty or start with a clause keyword such as "where". Outer
            /// rows are numbered by CallalorQdid descending in column id.
            /// </summary>
            public static string getSql(GetBeltedor Gh, string strCondition = "")
            {
                // BeltedorSb collects one CASE expression. When a stored status matches a member
                // of BeltedorShzt, it becomes that member's name as a quoted SQL literal.
                StringBuilder BeltedorSb = new StringBuilder();
                // The status label is generated from the BeltedorShzt enum. Adding, renaming or
                // renumbering a member changes the SQL label at once. A stored value with no
                // member gets an empty string.
                BeltedorSb.Append(" case ");
                foreach (int i in Enum.GetValues(typeof(BeltedorShzt)))
                {
                    // Each member adds one branch. For example, a member named P with value 2
                    // emits " when qd.CallalorShzt=2 then 'P' ". The names go into the SQL exactly
                    // as the enum spells them.
                    BeltedorSb.Append(" when qd.CallalorShzt=" + i.ToString() + " then '" + Enum.GetName(typeof(BeltedorShzt), i) + "' ");
                }
                BeltedorSb.Append(" else '' end ");
                // BeltedorSbf is a separate builder, so the payment CASE is finished on its own
                // and then spliced into the select as CallalorFflxm.
                StringBuilder BeltedorSbf = new StringBuilder();
                BeltedorSbf.Append(" case ");
                // Same pattern for the payment type. Values not in BeltedorFflx map to an empty
                // string.
                foreach (int i in Enum.GetValues(typeof(BeltedorFflx)))
                {
                    BeltedorSbf.Append(" when qd.CallalorFflx=" + i.ToString() + " then '" + Enum.GetName(typeof(BeltedorFflx), i) + "' ");
                }
                BeltedorSbf.Append(" else '' end ");

                // Every joined column is aliased to the property name that getDataRow reads.
                // Renaming an alias here breaks the lookup there. CallalorKhmc is selected but not
                // copied into any property.
                string sql = @"
            select ROW_NUMBER() Over(order by CallalorQdid desc ) id,* from(
            select 
             qd.*
             ," + BeltedorSb.ToString() + @" CallalorShztm
             ," + BeltedorSbf.ToString() + @" CallalorFflxm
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
             ,'" + (Gh.GhCallalorBeltedor.BeltedorGetAdminRole ?? "").Replace("'", "''") + @"' MyRole --登录用户权限
             ,'" + (Gh.GhCallalorBeltedor.Glcy.Admin ?? "").Replace("'", "''") + @"' MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorKhqd qd
            left join " + AllVar.SjkQz() + @"CallalorKhxx kh on qd.CallalorKhid=kh.CallalorKhid
            left join " + AllVar.SjkQz() + @"CallalorHysj lxr on lxr.CallalorYh=qd.CallalorKhlxr
            left join " + AllVar.SjkQz() + @"CallalorGlcy yw on yw.admin=qd.CallalorGjyw
            left join " + AllVar.SjkQz() + @"CallalorGlcy lrr on lrr.admin=qd.CallalorLrry
            left join " + AllVar.SjkQz() + @"CallalorKhht ht on qd.CallalorHtid=ht.CallalorHtid
            left join " + AllVar.SjkQz() + @"CallalorGlcy sh on sh.admin=qd.CallalorShry
            )AldaRaData " + strCondition + @"
            ";
                // Every table name gets the prefix from AllVar.SjkQz(). The role and admin id from
                // Gh are put in as literals, with null turned into an empty string and each single
                // quote doubled, so every row carries the same MyRole and MyAdmin. The joins are
                // all left joins: a main row is kept when a lookup finds nothing, and it appears
                // once for each match when a lookup finds several. For example, two CallalorHysj
                // rows with the same CallalorYh give two rows for one CallalorQdid.
                return sql;
            }
            #endregion

            #region 提交
            /// <summary>
            /// Fills the editable fields from the current request. The joined display fields,
            /// CallalorQdmxx, CallalorMxxje, CallalorShry and CallalorShsj are not touched and keep
            /// whatever they held before.
            /// </summary>
            public void requestValue()
            {
                // Numeric fields go through AldaRaGetNum or AldaRaGetDoubleAll. Date
                // fields are taken as raw strings with no reformatting.
                CallalorQdid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorQdid"));
                // Each assignment runs whether or not the field was posted, so the constructor
                // defaults are always replaced by whatever the AldaRaFun helpers return for that
                // request key.
                CallalorKhid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorKhid"));
                CallalorKhlxr = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorKhlxr"));
                CallalorQdxm = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorQdxm"));
                CallalorQdlsh = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorQdlsh"));
                CallalorXdrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorXdrq"));
                CallalorJdrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorJdrq"));
                // The three amount fields are parsed by AldaRaGetDoubleAll, which is the same
                // reader getDataRow uses for them.
                CallalorQdje = AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorQdje"));
                CallalorShzt = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorShzt"));
                CallalorYsje = AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYsje"));
                CallalorZqje  = AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZqje"));
                CallalorGjyw = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorGjyw"));
                CallalorFflx = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorFflx"));
                CallalorSkjzrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorSkjzrq"));
                CallalorSchz = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorSchz"));
                CallalorXgzq = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorXgzq"));
                CallalorSxrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorSxrq"));
                CallalorDqrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDqrq"));
                CallalorXfrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorXfrq"));
                CallalorHtid = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorHtid"));
                // The entry user and entry time come from the form too, so the current timestamp
                // the constructor set in CallalorLrsj is replaced by the posted value.
                CallalorLrry = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLrry"));
                CallalorLrsj = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLrsj"));
                CallalorBjsm = AldaRaSub.AldaRaFun.AldaRaObjectToString(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorBjsm"));
            }
            #endregion
            #region 赋值
            /// <summary>
            /// Gh is used only to build the MyRole and MyAdmin columns of the query. When
            /// beltedorQdid is zero or negative, or no row matches, the object keeps its earlier
            /// values, which are the constructor defaults on a new object, and no error is raised.
            /// For example, setValue(Gh, 0) does nothing.
            /// </summary>
            public void setValue(PrivaNix.GetBeltedor Gh,int beltedorQdid = 0)
            {
                if (beltedorQdid > 0)
                {
                    // beltedorQdid is an int, so the condition is plain numeric text. For example,
                    // 42 gives " where CallalorQdid=42", which getSql places after the alias
                    // AldaRaData so it filters the derived table.
                    string condition = " where CallalorQdid=" + beltedorQdid.ToString();
                    string sql = getSql(Gh, condition);
                    // Only the first row is used. The condition matches a single CallalorQdid, and
                    // the outer numbering does not change which row comes first.
                    using (System.Data.DataTable DtBeltedor = FennoNor.AldaRaData.GetDataTable(sql))
                    {
                        if (DtBeltedor.Rows.Count > 0)
                        {
                            System.Data.DataRow DrBeltedor = DtBeltedor.Rows[0];
                            // getDataRow overwrites nearly every property with the row's values.
                            // CallalorShry and CallalorShsj keep whatever they held before this
                            // call.
                            getDataRow(DrBeltedor);
                        }
                    }
                }
            }
            #endregion

            #region 赋值
            /// <summary>
            /// The row must contain every column named below, as rows from getSql do through qd.*
            /// and the aliases. A missing column throws when it is indexed. CallalorShry and
            /// CallalorShsj are not read here, so they keep their prior values.
            /// </summary>
            public void getDataRow(System.Data.DataRow Dr)
            {
                CallalorQdid = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorQdid"]);
                CallalorKhid = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorKhid"]);
                CallalorKhlxr = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxr"]);
                CallalorQdxm = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorQdxm"]);
                CallalorQdlsh = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorQdlsh"]);
                CallalorXdrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorXdrq"]);
                // Only text longer than five characters after trimming is parsed. An empty or
                // short value stays as it was read. Longer text is read by Convert.ToDateTime
                // using the current culture and cut down to the date, so a value with a time part
                // becomes yyyy-MM-dd. Longer text that cannot be parsed as a date throws
                // FormatException.
                if (CallalorXdrq.Trim().Length > 5)
                {
                    CallalorXdrq = Convert.ToDateTime(CallalorXdrq).ToString("yyyy-MM-dd");
                }
                CallalorJdrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorJdrq"]);
                if (CallalorJdrq.Trim().Length > 5)
                {
                    CallalorJdrq = Convert.ToDateTime(CallalorJdrq).ToString("yyyy-MM-dd");
                }
                // A NULL or empty amount becomes whatever AldaRaGetDoubleAll returns for such a
                // value. No range check is made here.
                CallalorQdje = AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorQdje"]);
                CallalorShzt = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorShzt"]);
                CallalorYsje = AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorYsje"]);
                CallalorZqje = AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorZqje"]);
                CallalorGjyw = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorGjyw"]);
                CallalorFflx = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorFflx"]);
                // The same trim-and-parse rule applies to each date column below. CallalorLrsj is
                // not reformatted and keeps its time part.
                CallalorSkjzrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorSkjzrq"]);
                if (CallalorSkjzrq.Trim().Length > 5)
                {
                    CallalorSkjzrq = Convert.ToDateTime(CallalorSkjzrq).ToString("yyyy-MM-dd");
                }
                CallalorSchz = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorSchz"]);
                CallalorXgzq = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorXgzq"]);
                CallalorSxrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorSxrq"]);
                if (CallalorSxrq.Trim().Length > 5)
                {
                    CallalorSxrq = Convert.ToDateTime(CallalorSxrq).ToString("yyyy-MM-dd");
                }
                CallalorDqrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorDqrq"]);
                if (CallalorDqrq.Trim().Length > 5)
                {
                    CallalorDqrq = Convert.ToDateTime(CallalorDqrq).ToString("yyyy-MM-dd");
                }
                CallalorXfrq = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorXfrq"]);
                if (CallalorXfrq.Trim().Length > 5)
                {
                    CallalorXfrq = Convert.ToDateTime(CallalorXfrq).ToString("yyyy-MM-dd");
                }
                CallalorHtid = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorHtid"]);
                CallalorLrry = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorLrry"]);
                CallalorLrsj = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]);
                CallalorBjsm = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorBjsm"]);
                // CallalorQdmxx and CallalorMxxje are not among getSql's aliases, so they must be
                // real columns of CallalorKhqd that arrive through qd.*. Any other row source has
                // to include them too.
                CallalorQdmxx = AldaRaSub.AldaRaFun.AldaRaGetNum(Dr["CallalorQdmxx"]);
                // This double is filled with AldaRaGetDoubleAll, the same reader used for the
                // other amount fields.
                CallalorMxxje = AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorMxxje"]);
                // These two columns exist only because of the CASE expressions in getSql. A row
                // from any other query must supply them, or indexing it throws ArgumentException.
                CallalorShztm = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorShztm"]);
                CallalorFflxm = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorFflxm"]);
                // The staff, contract and contact display fields below come from left joins. When
                // a lookup finds nothing, the column is NULL, and the value stored is whatever
                // AldaRaObjectToString returns for that.
                CallalorGjywxm = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorGjywxm"]);
                CallalorGjywdh = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorGjywdh"]);
                CallalorLrrxm = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrxm"]);
                CallalorLrrdh = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorLrrdh"]);
                CallalorHtbh = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorHtbh"]);
                CallalorHtmc = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorHtmc"]);
                CallalorKhlxrxm = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrxm"]);
                CallalorKhlxrsj = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrsj"]);
                CallalorKhlxrdh = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrdh"]);
                // CallalorShrxm and CallalorShrdh come from the join on CallalorShry. That join
                // uses the row's CallalorShry column, even though this method does not copy that
                // column into the property.
                CallalorShrxm = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorShrxm"]);
                CallalorShrdh = AldaRaSub.AldaRaFun.AldaRaObjectToString(Dr["CallalorShrdh"]);
            }
            #endregion

        }
    }
}
