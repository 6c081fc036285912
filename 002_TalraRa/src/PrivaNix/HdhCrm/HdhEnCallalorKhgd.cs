/*
 * Holds one row of the CallalorKhgd table together with display columns joined from three other
 * tables. getSql builds the listing query, with the CallalorGdfs and CallalorGdjd codes turned
 * into enum names by SQL CASE expressions. setValue filters that query by one CallalorGdid and
 * hands the first row to getDataRow. requestValue fills the stored columns from the HTTP request
 * instead. getDataRow reads every alias that getSql projects, so a column renamed in one place
 * must be renamed in the other.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using FennoNorfig;
using AldaRaSub;
using System.Data;
using FennoNor;
using static TalraRa.BeltedorEnum.BeltedorOaEnum;
using System.Text;

namespace TalraRa.PrivaNix.HdhCrm
{
    /// <summary>
    /// 跟单实体类
    /// </summary>
    public class HdhEnCallalorKhgd
    {
        #region 变量声明

        /// <summary>
        /// 跟单编号
        /// </summary>
        public int CallalorGdid { get; set; }

        /// <summary>
        /// 关联客户编号
        /// </summary>
        public int CallalorKhid { get; set; }

        /// <summary>
        /// 客户联系人
        /// </summary>
        public string CallalorKhlxr { get; set; }

        /// <summary>
        /// 跟单方式
        /// </summary>
        public int CallalorGdfs { get; set; }

        /// <summary>
        /// 跟单级别
        /// </summary>
        public int CallalorGdjd { get; set; }

        /// <summary>
        /// 跟进时间
        /// </summary>
        public string CallalorGjsj { get; set; }

        /// <summary>
        /// 下次跟进时间
        /// </summary>
        public string CallalorXcgjsj { get; set; }

        /// <summary>
        /// 特殊提示时间
        /// </summary>
        public int CallalorTqtssj { get; set; }

        /// <summary>
        /// 备忘说明
        /// </summary>
        public string CallalorBjsm { get; set; }

        /// <summary>
        /// 业务跟进人
        /// </summary>
        public string CallalorYwgjr { get; set; }

        /// <summary>
        /// 客户编号，用于查询而存在
        /// </summary>
        public int ParaKhid { get; set; }

        /// <summary>
        /// 跟单方式说明
        /// </summary>
        public string CallalorGdfsm { get; set; }

        /// <summary>
        /// 跟单级别说明
        /// </summary>
        public string CallalorGdjdm { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CallalorKhmc { get; set; }

        /// <summary>
        /// 联系人姓名
        /// </summary>
        public string CallalorLxrxm { get; set; }

        /// <summary>
        /// 联系人手机
        /// </summary>
        public string CallalorLxrsj { get; set; }

        /// <summary>
        /// 业务员姓名
        /// </summary>
        public string CallalorYwyxm { get; set; }

        /// <summary>
        /// 业务员电话
        /// </summary>
        public string CallalorYwydh { get; set; }

        /// <summary>
        /// 上次跟单编号（列 CallalorScid）
        /// </summary>
        public int CallalorScId { get; set; }

        /// <summary>
        /// 跟进状态（BeltedorGjzt）
        /// </summary>
        public int CallalorGjzt { get; set; }


        #endregion

        #region 对象初始化

        /// <summary>
        /// Every string starts as "" and every number as 0, except CallalorGjzt, so an object that
        /// setValue never filled still reads cleanly.
        /// </summary>
        public HdhEnCallalorKhgd()
        {
            this.CallalorGdid = 0;
            this.CallalorKhid = 0;
            this.CallalorKhlxr = "";
            this.CallalorGdfs = 0;
            this.CallalorGdjd = 0;
            this.CallalorGjsj = "";
            this.CallalorXcgjsj = "";
            this.CallalorTqtssj = 0;
            this.CallalorBjsm = "";
            this.CallalorYwgjr = "";
            ParaKhid = 0;
            CallalorGdfsm = "";
            CallalorGdjdm = "";
            CallalorKhmc = "";
            CallalorLxrxm = "";
            CallalorLxrsj = "";
            CallalorYwyxm = "";
            CallalorYwydh = "";
            CallalorScId = 0;
            // The default is the BeltedorGjzt member named here, cast to int, not 0, so its number
            // depends on how the enum is declared.
            CallalorGjzt = (int)BeltedorGjzt.等待跟进;


        }
        #endregion

        #region 方法

        /// <summary>
        /// 获取sql
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="strCondition"></param>
        /// <returns></returns>
        public static string getSql(GetBeltedor Gh, string strCondition = "")
        {

            // Builds a SQL CASE that maps each HdhGdfs value to its enum member name, e.g. " when
            // khgd.CallalorGdfs=1 then 'Name'". Stored values not in the enum fall to the else
            // branch and yield an empty string. Enum names are inserted without quote doubling, so
            // they must not contain a single quote.
            StringBuilder builderCallalorGdfsm = new StringBuilder();//跟单方式
            builderCallalorGdfsm.Append(" case ");
            // The foreach unboxes each boxed enum value straight to int, which only works while
            // BeltedorGdfs has an int underlying type; any other type throws InvalidCastException
            // here.
            foreach (int i in Enum.GetValues(typeof(BeltedorGdfs)))
            {
                builderCallalorGdfsm.Append(" when khgd.CallalorGdfs=" + i.ToString() + " then '" + Enum.GetName(typeof(BeltedorGdfs), i) + "'  ");
            }
            builderCallalorGdfsm.Append(" else '' end");

            // Same mapping for HdhGdjd; adding or renaming an enum member changes the text
            // returned in CallalorGdjdm without any schema change.
            StringBuilder builderCallalorGdjdm = new StringBuilder();//跟单进度
            builderCallalorGdjdm.Append(" case ");
            // If two BeltedorGdjd members shared a value, GetValues would list it twice and
            // GetName would return one name for both, giving two identical WHEN clauses.
            foreach (int i in Enum.GetValues(typeof(BeltedorGdjd)))
            {
                builderCallalorGdjdm.Append(" when khgd.CallalorGdjd=" + i.ToString() + " then '" + Enum.GetName(typeof(BeltedorGdjd), i) + "'  ");
            }
            builderCallalorGdjdm.Append(" else '' end");

            // The left joins keep a record even when no customer, contact or staff row matches,
            // and those columns come back NULL. A contact or staff key that matches several rows
            // repeats the record, each copy with its own row_number. Numbering runs by
            // CallalorGdid descending, so id 1 is the highest CallalorGdid. strCondition applies
            // to the hdhallrec derived table, so it can filter on computed aliases such as
            // CallalorGdfsm or MyRole.
            string sql = @"
            select row_number() over(order by CallalorGdid desc) id,* from
            (
            select
             khgd.*
            ," + builderCallalorGdfsm + @" CallalorGdfsm --跟单方式
            ," + builderCallalorGdjdm + @" CallalorGdjdm --跟单进度
             ,khxx.CallalorKhmc --客户名称
             ,khlxr.CallalorXm CallalorLxrxm --联系人姓名
             ,khlxr.CallalorSj CallalorLxrsj --联系人手机
            ,ywgjr.admin_xm CallalorYwyxm --业务员姓名
             ,ywgjr.Lxdh CallalorYwydh --业务员电话
             ,'" + (Gh.GhCallalorBeltedor.BeltedorGetAdminRole ?? "").Replace("'", "''") + @"' MyRole --登录用户权限
             ,'" + (Gh.GhCallalorBeltedor.Glcy.Admin ?? "").Replace("'", "''") + @"' MyAdmin --登录用户ID
            from " + AllVar.SjkQz() + @"CallalorKhgd khgd
            left join " + AllVar.SjkQz() + @"CallalorKhxx khxx on khgd.CallalorKhid=khxx.CallalorKhid
            left join " + AllVar.SjkQz() + @"CallalorHysj khlxr on khlxr.CallalorYh=khgd.CallalorKhlxr
            left join " + AllVar.SjkQz() + @"CallalorGlcy ywgjr on ywgjr.admin=khgd.CallalorYwgjr 
            )hdhallrec 
            " + strCondition + @"
            ";
            return sql;
        }

        /// <summary>
        /// 给对象赋值
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="HdhGdId"></param>
        public void setValue(GetBeltedor Gh, int HdhGdId = 0)
        {
            // Ids of zero or below skip the query, and the object keeps its current values. A
            // missing row does the same, so an unchanged CallalorGdid is the only sign that
            // nothing loaded.
            if (HdhGdId > 0)
            {
                // The id is an int, so only digits enter the SQL text. The filter acts on the
                // outer derived table, where CallalorGdid comes from khgd.*.
                string strCondition = " where CallalorGdid=" + HdhGdId.ToString();
                string sql = getSql(Gh, strCondition);
                using (DataTable dt = AldaRaData.GetDataTable(sql))
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row is used. If the joins repeated the record, the
                        // contact and staff fields come from whichever copy the database returns
                        // first.
                        DataRow Dr = dt.Rows[0];
                        this.getDataRow(Dr);
                    }
                }
            }
        }

        /// <summary>
        /// 通过datarow 获取对象
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // Each lookup needs a column of that exact name in the row, and a missing one makes
            // the DataRow indexer throw ArgumentException. This is why rows must come from getSql
            // rather than a plain table select.
            this.CallalorGdid = AldaRaFun.AldaRaGetNum(Dr["CallalorGdid"]);
            this.CallalorKhid = AldaRaFun.AldaRaGetNum(Dr["CallalorKhid"]);
            this.CallalorKhlxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhlxr"]);
            this.CallalorGdfs = AldaRaFun.AldaRaGetNum(Dr["CallalorGdfs"]);
            this.CallalorGdjd = AldaRaFun.AldaRaGetNum(Dr["CallalorGdjd"]);
            this.CallalorGjsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjsj"]);
            this.CallalorXcgjsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorXcgjsj"]);
            this.CallalorTqtssj = AldaRaFun.AldaRaGetNum(Dr["CallalorTqtssj"]);
            this.CallalorBjsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorBjsm"]);
            this.CallalorYwgjr = AldaRaFun.AldaRaObjectToString(Dr["CallalorYwgjr"]);
            // CallalorGdfsm and CallalorGdjdm exist only as the CASE aliases from getSql. An
            // unknown code gives an empty string here, not the number.
            this.CallalorGdfsm = AldaRaFun.AldaRaObjectToString(Dr["CallalorGdfsm"]);
            this.CallalorGdjdm = AldaRaFun.AldaRaObjectToString(Dr["CallalorGdjdm"]);
            this.CallalorKhmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorKhmc"]);
            this.CallalorLxrxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxrxm"]);
            this.CallalorLxrsj = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxrsj"]);
            this.CallalorYwyxm = AldaRaFun.AldaRaObjectToString(Dr["CallalorYwyxm"]);
            this.CallalorYwydh = AldaRaFun.AldaRaObjectToString(Dr["CallalorYwydh"]);
            // The key is spelled CallalorScid, the column name, not the property spelling
            // CallalorScId.
            this.CallalorScId = AldaRaFun.AldaRaGetNum(Dr["CallalorScid"]);
            this.CallalorGjzt = AldaRaFun.AldaRaGetNum(Dr["CallalorGjzt"]);
        }


        /// <summary>
        /// 获取request值
        /// </summary>
        public void requestValue()
        {
            // Only the stored columns and ParaKhid are read. The joined display fields, such as
            // CallalorKhmc or CallalorYwyxm, keep their earlier values. A stored field missing
            // from the form is still overwritten with whatever the converters return.
            this.CallalorGdid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGdid"));
            this.CallalorKhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorKhid"));
            this.CallalorKhlxr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKhlxr"));
            this.CallalorGdfs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGdfs"));
            this.CallalorGdjd = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGdjd"));
            this.CallalorGjsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjsj"));
            // Only the next follow-up time gets this treatment. A value in the form
            // yyyy-MM-ddTHH:mm becomes yyyy-MM-dd HH:mm, but Replace changes every capital T in
            // the string, not just the separator.
            this.CallalorXcgjsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXcgjsj")).Replace("T", " ");
            this.CallalorTqtssj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorTqtssj"));
            this.CallalorBjsm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBjsm"));
            this.CallalorYwgjr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorYwgjr"));
            // ParaKhid is read only from the request and kept apart from CallalorKhid, which is
            // the stored customer link.
            this.ParaKhid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("ParaKhid"));
            // The form field must also be named CallalorScid, matching the column name rather than
            // the property.
            this.CallalorScId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorScid"));
            this.CallalorGjzt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGjzt"));
        }


        #endregion
    }
}
