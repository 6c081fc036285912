using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using AldaRaSub;
using TalraRa;
using FennoNor;
using Newtonsoft.Json;

namespace TalraRa.PrivaNix.BeltedorCrm
{
    /// <summary>
    /// This class holds one after-sales record plus display names resolved by getSql for status,
    /// entry type, customer, contact and staff.
    /// </summary>
    public class BeltedorEnCallalorKhsh
    {
        public int CallalorShid { get; set; }
        public int CallalorKhid { get; set; }
        public string CallalorCpxh { get; set; }
        public string CallalorKhlxr { get; set; }
        public string CallalorWtfl { get; set; }
        public string CallalorFgwt { get; set; }
        public string CallalorWtms { get; set; }
        public string CallalorFgsj { get; set; }
        public int CallalorClzt { get; set; }
        public string CallalorClsj { get; set; }
        public string CallalorCljg { get; set; }
        public string CallalorClry { get; set; }
        public string CallalorYwy { get; set; }
        public string CallalorLrry { get; set; }
        public string CallalorLrsj { get; set; }
        public double CallalorShbj { get; set; }
        public double CallalorYsje { get; set; }
        public int CallalorLrlx { get; set; }
        public string CallalorKhmc { get; set; }
        public string CallalorKhlxrxm { get; set; }
        public string CallalorClztm { get; set; }
        public string CallalorClryxm { get; set; }
        public string CallalorYwyxm { get; set; }
        public string CallalorLrlxm { get; set; }
        /// <summary>
        /// CallalorLrlxm is computed once here from the default BeltedorAdmin. It does not follow
        /// later changes to CallalorLrlx.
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
            CallalorLrlx = (int)BeltedorLrlx.员工;
            CallalorKhmc = "";
            CallalorKhlxrxm = "";
            CallalorClztm = "";
            CallalorClryxm = "";
            CallalorYwyxm = "";
            CallalorLrlxm = System.Enum.GetName(typeof(BeltedorLrlx), CallalorLrlx);
        }

        /// <summary>
        /// strCondition is appended after a derived table, so it must be empty or start with
        /// "where" and name output columns such as CallalorShid. For data type "3" it is also
        /// applied inside the count, so the numbering covers only the rows that match.
        /// </summary>
        public static string getSql(GetBeltedor Gh,string strCondition="")
        {
            // Each BeltedorClzt member becomes a "when" branch that returns its enum name. A stored
            // status with no matching member gives an empty string.
            StringBuilder BeltedorCallalorClztm = new StringBuilder();
            BeltedorCallalorClztm.Append(" case ");
            foreach (int item in Enum.GetValues(typeof(BeltedorClzt)))
            {
                var name = Enum.GetName(typeof(BeltedorClzt), item);
                BeltedorCallalorClztm.Append(" when sh.CallalorClzt=" + item + " then '" + name + "' ");
            }
            BeltedorCallalorClztm.Append(" else '' end ");
            // The same is done for BeltedorLrlx. A value outside the enum gives an empty string.
            StringBuilder BeltedorCallalorLrlxm = new StringBuilder();
            BeltedorCallalorLrlxm.Append(" case ");
            foreach (int item in Enum.GetValues(typeof(BeltedorLrlx)))
            {
                var name = Enum.GetName(typeof(BeltedorLrlx), item);
                BeltedorCallalorLrlxm.Append(" when sh.CallalorLrlx=" + item + " then '" + name + "' ");
            }
            BeltedorCallalorLrlxm.Append(" else '' end ");

            // For data type "3" the three date columns are cast to text so they come back as
            // strings. The lryg and lrkh joins each also require one CallalorLrlx value, so at
            // most one of them matches per row, and CallalorLrryxm takes the name from that one.
            // MyRole and MyAdmin are placed inside quoted literals, so a null becomes '' and
            // single quotes are doubled.
            string strSql = @"
              select
               sh.CallalorShid
               ,sh.CallalorKhid
               ,sh.CallalorCpxh
               ,sh.CallalorKhlxr
               ,sh.CallalorWtfl
               ,sh.CallalorFgwt
               ,sh.CallalorWtms
               ," + (Gh.AldaRaDataType.Equals("3") ? " cast(sh.CallalorFgsj as text) " : " sh.CallalorFgsj ") + @" CallalorFgsj
               ,sh.CallalorClzt
               ," + (Gh.AldaRaDataType.Equals("3") ? " cast(sh.CallalorClsj as text) " : " sh.CallalorClsj ") + @" CallalorClsj
               ,sh.CallalorCljg
               ,sh.CallalorClry
               ,sh.CallalorYwy
               ,sh.CallalorLrry
               ," + (Gh.AldaRaDataType.Equals("3") ? " cast(sh.CallalorLrsj as text) " : " sh.CallalorLrsj ") + @" CallalorLrsj
               ,sh.CallalorShbj
               ,sh.CallalorYsje
               ,sh.CallalorLrlx
               ," + BeltedorCallalorClztm + @" CallalorClztm
               ," + BeltedorCallalorLrlxm + @" CallalorLrlxm
               ,kh.CallalorKhmc
               ,lx.CallalorXm CallalorKhlxrxm
               ,cl.admin_xm CallalorClryxm
               ,yw.admin_xm CallalorYwyxm
               ,case 
                 when sh.CallalorLrlx=" + (int)BeltedorLrlx.员工 + @" then lryg.admin_xm
                 when sh.CallalorLrlx=" + (int)BeltedorLrlx.客户 + @" then lrkh.CallalorXm
                 else ''
                end
                CallalorLrryxm
               ,'" + (Gh.GhCallalorBeltedor.BeltedorGetAdminRole ?? "").Replace("'", "''") + @"' MyRole --登录用户权限
               ,'" + (Gh.GhCallalorBeltedor.Glcy.Admin ?? "").Replace("'", "''") + @"' MyAdmin --登录用户ID
             from " + AllVar.SjkQz() + @"CallalorKhsh sh
              left join " + AllVar.SjkQz() + @"CallalorKhxx kh on sh.CallalorKhid=kh.CallalorKhid
              left join " + AllVar.SjkQz() + @"CallalorHysj lx on Sh.CallalorKhlxr=lx.CallalorYh
              left join " + AllVar.SjkQz() + @"CallalorGlcy cl on sh.CallalorClry=cl.admin
              left join " + AllVar.SjkQz() + @"CallalorGlcy yw on sh.CallalorYwy=yw.admin
              left join " + AllVar.SjkQz() + @"CallalorGlcy lryg on sh.CallalorLrry=lryg.admin and sh.CallalorLrlx=" + (int)BeltedorLrlx.员工 + @"
              left join " + AllVar.SjkQz() + @"CallalorHysj lrkh on sh.CallalorLrry=lrkh.CallalorYh and sh.CallalorLrlx=" + (int)BeltedorLrlx.客户 + @"
              ";

            // The outer select numbers each row as id. For data type "3" a correlated count
            // replaces ROW_NUMBER: each row counts the filtered rows whose CallalorShid is at
            // least its own. So ids 12, 8 and 5 get 1, 2 and 3, the same descending order as the
            // MSSQL branch.
            return @"
             select 
            " + (Gh.AldaRaDataType.Equals("3") ? @"
            (SELECT COUNT(1) FROM (select * from (" + strSql + @")sqlite " + strCondition + @") b WHERE b.CallalorShid >= AldaRaData.CallalorShid)  --SQLITE
            " : @"
            ROW_NUMBER() Over(order by CallalorShid desc )  --MSSQL
            ") + @"
            id,* from(" + strSql + @")AldaRaData
            " + strCondition;
        }

        /// <summary>
        /// The record loads only when beltedorShid is positive and a row matches. Otherwise every
        /// field keeps its current value. The id is an int, so the condition text holds only digits
        /// and an optional sign.
        /// </summary>
        public void setValue(GetBeltedor Gh, int beltedorShid = 0)
        {
            string strCondition = "";
            if (beltedorShid > 0)
            {
                strCondition = " where CallalorShid=" + beltedorShid;
                using (DataTable dt = AldaRaData.GetDataTable(getSql(Gh,strCondition)))
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row is used. With a condition on CallalorShid at most one
                        // is expected.
                        DataRow Dr = dt.Rows[0];
                        this.getDataRow(Dr);
                    }
                }
            }
        }
        /// <summary>
        /// This expects a row shaped by getSql, because it reads the joined name columns by their
        /// aliases.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            CallalorShid = AldaRaFun.AldaRaGetNum(Dr["CallalorShid"]);
            CallalorKhid = AldaRaFun.AldaRaGetNum(Dr["CallalorKhid"]);
            CallalorCpxh = AldaRaFun.AldaRaObjectToString(Dr["CallalorCpxh"]);
            CallalorKhlxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxr"]);
            CallalorWtfl = AldaRaFun.AldaRaObjectToString(Dr["CallalorWtfl"]);
            CallalorFgwt = AldaRaFun.AldaRaObjectToString(Dr["CallalorFgwt"]);
            CallalorWtms = AldaRaFun.AldaRaObjectToString(Dr["CallalorWtms"]);
            // The 'T' between date and time becomes a space. Every 'T' in the text is replaced,
            // not only the separator.
            CallalorFgsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorFgsj"]).Replace("T", " ");
            CallalorClzt = AldaRaFun.AldaRaGetNum(Dr["CallalorClzt"]);
            CallalorClsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorClsj"]).Replace("T", " ");
            CallalorCljg = AldaRaFun.AldaRaObjectToString(Dr["CallalorCljg"]);
            CallalorClry = AldaRaFun.AldaRaObjectToString(Dr["CallalorClry"]);
            CallalorYwy = AldaRaFun.AldaRaObjectToString(Dr["CallalorYwy"]);
            CallalorLrry = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrry"]);
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrsj"]).Replace("T", " ");
            CallalorShbj = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorShbj"]);
            CallalorYsje = AldaRaFun.AldaRaGetDoubleAll(Dr["CallalorYsje"]);
            CallalorLrlx = AldaRaFun.AldaRaGetNum(Dr["CallalorLrlx"]);
            CallalorLrlxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLrlxm"]);
            CallalorKhmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhmc"]);
            CallalorKhlxrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxrxm"]);
            CallalorClztm = AldaRaFun.AldaRaObjectToString(Dr["CallalorClztm"]);
            CallalorClryxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorClryxm"]);
            CallalorYwyxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorYwyxm"]);
        }
        /// <summary>
        /// This fills the fields from request values named like the columns. CallalorLrlx and
        /// CallalorLrlxm are not read, so they keep the values they already hold.
        /// </summary>
        public void requestValue()
        {
            CallalorShid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorShid", 0));
            CallalorKhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKhid", 0));
            CallalorCpxh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCpxh", 0));
            CallalorKhlxr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxr", 0));
            CallalorWtfl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWtfl", 0));
            CallalorFgwt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFgwt", 0));
            CallalorWtms = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWtms", 0));
            CallalorFgsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFgsj", 0)).Replace("T", " ");
            CallalorClzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorClzt", 0));
            CallalorClsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorClsj", 0)).Replace("T", " ");
            CallalorCljg = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCljg", 0));
            CallalorClry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorClry", 0));
            CallalorYwy = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYwy", 0));
            CallalorLrry = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrry", 0));
            CallalorLrsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLrsj", 0)).Replace("T", " ");
            CallalorShbj = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorShbj", 0));
            CallalorYsje = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorYsje", 0));
            CallalorKhmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhmc", 0));
            CallalorKhlxrxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxrxm", 0));
            CallalorClztm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorClztm", 0));
            CallalorClryxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorClryxm", 0));
            CallalorYwyxm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYwyxm", 0));
        }
    }
}
