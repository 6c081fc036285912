using System;
using System.Linq;
using System.Data;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorModel;
using TalraRa.BeltedorEnum;
namespace TalraRa.PrivaNix
{
    /// <summary>
    /// SQL 文本转义
    /// </summary>
    internal static class BeltedorEnSqlText
    {
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null value becomes an empty literal. Numbers and other parts
        /// of the statement are not passed through this.
        /// </summary>
        public static string Escape(string BeltedorValue)
        {
            return (BeltedorValue ?? "").Replace("'", "''");
        }
    }

    /// <summary>
    /// 数据操作-功能模块
    /// </summary>
    public class BeltedorEnCallalorGnmk
    {
        public int CallalorId { get; set; }
        public string CallalorGl { get; set; }
        public string CallalorBh { get; set; }
        public int CallalorPl { get; set; }
        public string CallalorSm { get; set; }
        public bool CallalorYn { get; set; }
        public bool CallalorWx { get; set; }
        public int CallalorXcxYn { get; set; }
        public BeltedorMainEnum.BeltedorMxlx CallalorMxlx { get; set; }
        public string CallalorDz { get; set; }

        public BeltedorEnCallalorGnmk()
        {
            CallalorId = 0;
            CallalorGl = "";
            CallalorBh = "";
            CallalorPl = 0;
            CallalorSm = "";
            CallalorYn = true;
            CallalorWx = false;
            // A new module starts enabled, with CallalorWx off and CallalorXcxYn set to 2. The
            // constructor holds these defaults until setValue or requestValue overwrites them.
            CallalorXcxYn = 2;
            CallalorMxlx = BeltedorMainEnum.BeltedorMxlx.网站;
            CallalorDz = "";
        }

        /// <summary>
        /// 根据编码，获取数据对象参数
        /// </summary>
        /// <param name="BeltedorContent"></param>
        /// <param name="getValueType">1-设置类型（为Id）;0-设置类型（为编号）;默认1</param>
        public void setValue(string BeltedorContent, int getValueType = 1)
        {
            string BeltedorS = "";
            BeltedorContent = AldaRaFun.AldaRaObjectToString(BeltedorContent).Trim();
            // Empty or whitespace-only content skips the query, and every property keeps its
            // current value.
            if (BeltedorContent.Length > 0)
            {
                string BeltedorSql = "";
                switch (getValueType)
                {
                    case 1://为传的id值
                        // In id mode the content is turned into a number before it goes into the
                        // SQL, so only a numeric value reaches the statement.
                        BeltedorS = (" WHERE CallalorId=" + AldaRaFun.AldaRaGetNum(BeltedorContent));
                        break;
                    default://为传的编号
                        // In code mode the value is quoted and escaped, since module codes are
                        // text.
                        BeltedorS = (" WHERE CallalorBh='" + BeltedorEnSqlText.Escape(BeltedorContent) + "'");
                        break;
                }
                BeltedorSql = ("SELECT * FROM " + AllVar.SjkQz() + "CallalorGnmk" + BeltedorS);
                using (DataTable dt = AldaRaData.GetDataTable(BeltedorSql))
                {
                    // When no row matches, the properties are left as they were and nothing
                    // signals the miss. Callers check CallalorId to see whether a row was found.
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        this.CallalorId = AldaRaFun.AldaRaGetNum(dr["CallalorId"]);
                        this.CallalorGl = AldaRaFun.AldaRaObjectToString(dr["CallalorGl"]);
                        this.CallalorBh = AldaRaFun.AldaRaObjectToString(dr["CallalorBh"]);
                        this.CallalorPl = AldaRaFun.AldaRaGetNum(dr["CallalorPl"]);
                        this.CallalorSm = AldaRaFun.AldaRaObjectToString(dr["CallalorSm"]);
                        this.CallalorYn = AldaRaFun.AldaRaObjectToBool(dr["CallalorYn"]);
                        this.CallalorWx = AldaRaFun.AldaRaObjectToBool(dr["CallalorWx"]);
                        this.CallalorXcxYn = AldaRaFun.AldaRaGetNum(dr["CallalorXcxYn"]);
                        // The stored number is cast straight to the enum. A value that no member
                        // defines still casts, and no error is raised.
                        this.CallalorMxlx = (BeltedorMainEnum.BeltedorMxlx)AldaRaFun.AldaRaGetNum(dr["CallalorMxlx"]);
                        this.CallalorDz = AldaRaFun.AldaRaObjectToString(dr["CallalorDz"]);
                    }
                }
            }

        }

        /// <summary>
        /// 获取请求值
        /// </summary>
        public void requestValue()
        {
            // Every field is taken from the current web request. Missing numeric values go through
            // AldaRaGetNum and missing text through AldaRaObjectToString.
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
            CallalorGl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGl"));
            CallalorBh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorBh"));
            CallalorPl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorPl"));
            CallalorSm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSm"));
            CallalorYn = AldaRaFun.AldaRaObjectToBool(AldaRaFun.AldaRaRequest("CallalorYn"));
            CallalorWx = AldaRaFun.AldaRaObjectToBool(AldaRaFun.AldaRaRequest("CallalorWx"));
            CallalorXcxYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXcxYn"));
            // The enum is taken from the posted number in the same way as when it is read from the
            // database, with no range check.
            CallalorMxlx = (BeltedorMainEnum.BeltedorMxlx)AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMxlx"));
            CallalorDz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDz"));
        }

        /// <summary> 修改
        /// 返回受影响的行数，失败或编号已存在时返回0
        /// </summary>
        /// <param name="a">功能模块实体类</param>
        public int updateValue(BeltedorEnCallalorGnmk a)
        {
            int BeltedorCount = 0;
            string BeltedorSql = "";
            bool bl;
            if (a.CallalorId > 0)
            {
                BeltedorSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorId=" + a.CallalorId;
                // An update only runs against an existing row. An unknown positive id writes
                // nothing and returns 0.
                if (AldaRaData.CountCmd(BeltedorSql) > 0)
                {
                    bl = BeltedorAdminMain.BeltedorQxbhIsExist(a.CallalorBh, a.CallalorId, 0);
                    if (bl)
                    {
                        BeltedorCount = 0;
                    }
                    else
                    {
                        // CallalorPl and CallalorYn are not in the SET list, so an update never
                        // changes a module's display order or that flag.
                        BeltedorSql = "update " + AllVar.SjkQz() + "CallalorGnmk Set CallalorGl='" + BeltedorEnSqlText.Escape(a.CallalorGl) + "',CallalorBh='" + BeltedorEnSqlText.Escape(a.CallalorBh) + "' ,CallalorSm='" + BeltedorEnSqlText.Escape(a.CallalorSm)
                           + "',CallalorWx=" + AldaRaFun.AldaRaObjectBoolToInt(a.CallalorWx) + ",CallalorXcxYn=" + AldaRaFun.AldaRaGetNum(a.CallalorXcxYn) + ",CallalorMxlx=" + (int)a.CallalorMxlx + ",CallalorDz='" + BeltedorEnSqlText.Escape(a.CallalorDz) + "'  where CallalorId=" + a.CallalorId;
                        BeltedorCount = AldaRaData.ExecuteCmd(BeltedorSql);
                    }
                }
            }
            else
            {
                // A CallalorId of 0 or less means a new module. Duplicates are first checked by code
                // in CallalorGnmk itself.
                BeltedorSql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorGnmk where CallalorBh='" + BeltedorEnSqlText.Escape(a.CallalorBh) + "'";
                // An insert is only attempted when no module row already uses this code. If one
                // does, nothing is written and 0 is returned.
                if (AldaRaData.CountCmd(BeltedorSql).Equals(0))
                {
                    bl = BeltedorAdminMain.BeltedorQxbhIsExist(a.CallalorBh, 0, 0);
                    if (bl)
                    {
                        BeltedorCount = 0;
                    }
                    else
                    {
                        // The module has passed both duplicate checks, the code is not in
                        // CallalorGnmk and BeltedorQxbhIsExist reports it free, so the next display
                        // position is worked out before the insert.
                        BeltedorSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorGnmk where CallalorPl>=0";
                        string BeltedorOrder = "";
                        if (AldaRaData.CountCmd(BeltedorSql) > 0)
                        {
                            BeltedorSql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorGnmk Where CallalorPl>=0 order by CallalorPl Desc";
                            // The new module goes last in display order: if the highest
                            // non-negative CallalorPl is 7, the new row gets 8. Rows with a negative
                            // CallalorPl are left out of both the count and the maximum, so they
                            // never move this position.
                            BeltedorOrder = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(BeltedorSql, "CallalorPl")) + 1);
                        }
                        else
                        {
                            // This is the first module with a non-negative order value, so
                            // numbering starts at 0.
                            BeltedorOrder = "0";
                        }
                        BeltedorSql = "insert into " + AllVar.SjkQz() + "CallalorGnmk (CallalorGl,CallalorBh,CallalorSm,CallalorWx,CallalorPl,CallalorXcxYn,CallalorMxlx,CallalorDz) values('" + BeltedorEnSqlText.Escape(a.CallalorGl) + "','" + BeltedorEnSqlText.Escape(a.CallalorBh) + "','" + BeltedorEnSqlText.Escape(a.CallalorSm) + "'," + AldaRaFun.AldaRaObjectBoolToInt(a.CallalorWx) + "," + BeltedorOrder + "," + AldaRaFun.AldaRaGetNum(a.CallalorXcxYn) + "," + (int)a.CallalorMxlx + ",'" + BeltedorEnSqlText.Escape(a.CallalorDz) + "')";
                        BeltedorCount = AldaRaData.ExecuteCmd(BeltedorSql);
                    }
                }
            }
            // Any result below 1 is reported as 0, so callers only have to tell 0 (nothing
            // written) from a positive row count.
            if (BeltedorCount < 1)
            {
                BeltedorCount = 0;
            }
            return BeltedorCount;
        }

        /// <summary>
        /// 从DataRow中取得实体变量
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // The column names must match CallalorGnmk. A column that is missing from the row's
            // table raises an error when it is indexed.
            CallalorId = AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);
            CallalorGl = AldaRaFun.AldaRaObjectToString(Dr["CallalorGl"]);
            CallalorBh = AldaRaFun.AldaRaObjectToString(Dr["CallalorBh"]);
            CallalorPl = AldaRaFun.AldaRaGetNum(Dr["CallalorPl"]);
            CallalorSm = AldaRaFun.AldaRaObjectToString(Dr["CallalorSm"]);
            CallalorYn = AldaRaFun.AldaRaObjectToBool(Dr["CallalorYn"]);
            CallalorWx = AldaRaFun.AldaRaObjectToBool(Dr["CallalorWx"]);
            CallalorXcxYn = AldaRaFun.AldaRaGetNum(Dr["CallalorXcxYn"]);
            CallalorMxlx = (BeltedorMainEnum.BeltedorMxlx)AldaRaFun.AldaRaGetNum(Dr["CallalorMxlx"]);
            CallalorDz = AldaRaFun.AldaRaObjectToString(Dr["CallalorDz"]);
        }
    }

    /// <summary>
    /// 数据操作-功能配置
    /// </summary>
    public class BeltedorEnCallalorGnpz
    {
        public int CallalorId { get; set; }
        public string CallalorMc { get; set; }
        public int CallalorBl { get; set; }
        public int CallalorSzZro { get; set; }
        public int CallalorSzOne { get; set; }
        public int CallalorSzTwo { get; set; }
        public int CallalorSzThr { get; set; }
        public string CallalorWbZro { get; set; }
        public string CallalorWbOne { get; set; }
        public string CallalorWbTwo { get; set; }
        public string CallalorWbThr { get; set; }
        public string CallalorRqZro { get; set; }
        public string CallalorRqOne { get; set; }
        public string CallalorRqTwo { get; set; }
        public string CallalorRqThr { get; set; }

        public BeltedorEnCallalorGnpz()
        {
            CallalorId = 0;
            CallalorMc = "";
            CallalorBl = 0;
            CallalorSzZro = 0;
            CallalorSzOne = 0;
            CallalorSzTwo = 0;
            CallalorSzThr = 0;
            CallalorWbZro = "";
            CallalorWbOne = "";
            CallalorWbTwo = "";
            CallalorWbThr = "";
            // The date fields start as null rather than empty strings. Both write paths treat null
            // and blank alike and store them as database NULL.
            CallalorRqZro = null;
            CallalorRqOne = null;
            CallalorRqTwo = null;
            CallalorRqThr = null;
        }

        /// <summary>
        /// 根据模块编码，获取数据对象参数
        /// </summary>
        /// <param name="intCallalorBl"></param>
        public void setValue(int intCallalorBl = 0)
        {
            if (intCallalorBl > 0)
            {
                string BeltedorSql = "select * from " + AllVar.SjkQz() + "CallalorGnpz where CallalorBl=" + intCallalorBl;
                using (DataTable dt = AldaRaData.GetDataTable(BeltedorSql))
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        getDataRow(dr);
                    }
                    else
                    {
                        // A CallalorBl of 0 after this call marks "no configuration found".
                        // insertValue and updateValue depend on that.
                        CallalorBl = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 从DataRow中取得实体变量
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // The column names must match CallalorGnpz. A column that is missing from the row's
            // table raises an error when it is indexed.
            CallalorId = AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);
            CallalorMc = AldaRaFun.AldaRaObjectToString(Dr["CallalorMc"]);
            CallalorBl = AldaRaFun.AldaRaGetNum(Dr["CallalorBl"]);
            CallalorSzZro = AldaRaFun.AldaRaGetNum(Dr["CallalorSzZro"]);
            CallalorSzOne = AldaRaFun.AldaRaGetNum(Dr["CallalorSzOne"]);
            CallalorSzTwo = AldaRaFun.AldaRaGetNum(Dr["CallalorSzTwo"]);
            CallalorSzThr = AldaRaFun.AldaRaGetNum(Dr["CallalorSzThr"]);
            CallalorWbZro = AldaRaFun.AldaRaObjectToString(Dr["CallalorWbZro"]);
            CallalorWbOne = AldaRaFun.AldaRaObjectToString(Dr["CallalorWbOne"]);
            CallalorWbTwo = AldaRaFun.AldaRaObjectToString(Dr["CallalorWbTwo"]);
            CallalorWbThr = AldaRaFun.AldaRaObjectToString(Dr["CallalorWbThr"]);
            // Values read back from the row come through AldaRaObjectToString, so they are
            // strings and are no longer the null the constructor set.
            CallalorRqZro = AldaRaFun.AldaRaObjectToString(Dr["CallalorRqZro"]);
            CallalorRqOne = AldaRaFun.AldaRaObjectToString(Dr["CallalorRqOne"]);
            CallalorRqTwo = AldaRaFun.AldaRaObjectToString(Dr["CallalorRqTwo"]);
            CallalorRqThr = AldaRaFun.AldaRaObjectToString(Dr["CallalorRqThr"]);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="heGnpz"></param>
        /// <returns></returns>
        public int insertValue(BeltedorEnCallalorGnpz heGnpz)
        {
            int BeltedorCount = 0;
            string BeltedorSql = "";
            // Both insert and update need a positive CallalorBl. With 0 or a negative value, nothing
            // is done and 0 is returned.
            if (heGnpz.CallalorBl > 0)
            {
                BeltedorEnCallalorGnpz heEnxx = new BeltedorEnCallalorGnpz();
                // The existing configuration for this CallalorBl is loaded only to find out whether
                // one is already there. setValue resets CallalorBl to 0 when no row matches.
                heEnxx.setValue(heGnpz.CallalorBl);

                // The four date fields are rewritten in place on heGnpz: either a quoted, escaped
                // literal or the bare word null. After this call they hold SQL text, not raw
                // values, so the caller's object is changed.
                if (!string.IsNullOrWhiteSpace(heGnpz.CallalorRqZro))
                {
                    heGnpz.CallalorRqZro = ("'" + BeltedorEnSqlText.Escape(heGnpz.CallalorRqZro) + "'");
                }
                else
                {
                    // A blank or whitespace-only date is stored as a database NULL, not as an
                    // empty string.
                    heGnpz.CallalorRqZro = "null";
                }
                if (!string.IsNullOrWhiteSpace(heGnpz.CallalorRqOne))
                {
                    heGnpz.CallalorRqOne = ("'" + BeltedorEnSqlText.Escape(heGnpz.CallalorRqOne) + "'");
                }
                else
                {
                    heGnpz.CallalorRqOne = "null";
                }
                if (!string.IsNullOrWhiteSpace(heGnpz.CallalorRqTwo))
                {
                    heGnpz.CallalorRqTwo = ("'" + BeltedorEnSqlText.Escape(heGnpz.CallalorRqTwo) + "'");
                }
                else
                {
                    heGnpz.CallalorRqTwo = "null";
                }
                if (!string.IsNullOrWhiteSpace(heGnpz.CallalorRqThr))
                {
                    heGnpz.CallalorRqThr = ("'" + BeltedorEnSqlText.Escape(heGnpz.CallalorRqThr) + "'");
                }
                else
                {
                    heGnpz.CallalorRqThr = "null";
                }
                // Only one configuration row is inserted per CallalorBl. If one already exists,
                // nothing is written and 0 is returned.
                if (heEnxx.CallalorBl.Equals(0))
                {
                    BeltedorSql = @"insert into " + AllVar.SjkQz() + @"CallalorGnpz(
                    CallalorMc,CallalorBl,CallalorSzZro,CallalorSzOne,CallalorSzTwo,CallalorSzThr,CallalorWbZro,CallalorWbOne,CallalorWbTwo,CallalorWbThr,CallalorRqZro,CallalorRqOne,CallalorRqTwo,CallalorRqThr
                    )
                    values(
                    '" + BeltedorEnSqlText.Escape(heGnpz.CallalorMc) + "'," + heGnpz.CallalorBl + "," + heGnpz.CallalorSzZro + "," + heGnpz.CallalorSzOne + "," + heGnpz.CallalorSzTwo + "," + heGnpz.CallalorSzThr + ",'" + BeltedorEnSqlText.Escape(heGnpz.CallalorWbZro) + "','" + BeltedorEnSqlText.Escape(heGnpz.CallalorWbOne) + "','" + BeltedorEnSqlText.Escape(heGnpz.CallalorWbTwo) + "','" + BeltedorEnSqlText.Escape(heGnpz.CallalorWbThr) + "'," + heGnpz.CallalorRqZro + "," + heGnpz.CallalorRqOne + "," + heGnpz.CallalorRqTwo + "," + heGnpz.CallalorRqThr + @"
                    )
                    ";
                    BeltedorCount = AldaRaData.ExecuteCmd(BeltedorSql);
                }
            }
            return BeltedorCount;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="heGnpz"></param>
        /// <returns></returns>
        public int updateValue(BeltedorEnCallalorGnpz heGnpz)
        {
            int BeltedorCount = 0;
            string BeltedorSql = "";
            if (heGnpz.CallalorBl > 0)
            {
                // The row is looked up by CallalorBl first. The update then targets that key and
                // only runs when a row was found.
                BeltedorEnCallalorGnpz heEnxx = new BeltedorEnCallalorGnpz();
                heEnxx.setValue(heGnpz.CallalorBl);
                if (!string.IsNullOrWhiteSpace(heGnpz.CallalorRqZro))
                {
                    heGnpz.CallalorRqZro = ("'" + BeltedorEnSqlText.Escape(heGnpz.CallalorRqZro) + "'");
                }
                else
                {
                    heGnpz.CallalorRqZro = "null";
                }
                if (!string.IsNullOrWhiteSpace(heGnpz.CallalorRqOne))
                {
                    heGnpz.CallalorRqOne = ("'" + BeltedorEnSqlText.Escape(heGnpz.CallalorRqOne) + "'");
                }
                else
                {
                    heGnpz.CallalorRqOne = "null";
                }
                if (!string.IsNullOrWhiteSpace(heGnpz.CallalorRqTwo))
                {
                    heGnpz.CallalorRqTwo = ("'" + BeltedorEnSqlText.Escape(heGnpz.CallalorRqTwo) + "'");
                }
                else
                {
                    heGnpz.CallalorRqTwo = "null";
                }
                if (!string.IsNullOrWhiteSpace(heGnpz.CallalorRqThr))
                {
                    heGnpz.CallalorRqThr = ("'" + BeltedorEnSqlText.Escape(heGnpz.CallalorRqThr) + "'");
                }
                else
                {
                    heGnpz.CallalorRqThr = "null";
                }
                // With no existing row for this CallalorBl, the update writes nothing and returns 0.
                // It does not fall back to an insert.
                if (heEnxx.CallalorBl > 0)
                {
                    // CallalorMc and CallalorBl are not in the SET list, so an update never changes
                    // the name or the key of a configuration row.
                    BeltedorSql = @"update  " + AllVar.SjkQz() + @"CallalorGnpz set 
                    CallalorSzZro=" + heGnpz.CallalorSzZro + @",
                    CallalorSzOne=" + heGnpz.CallalorSzOne + @",
                    CallalorSzTwo=" + heGnpz.CallalorSzTwo + @",
                    CallalorSzThr=" + heGnpz.CallalorSzThr + @",
                    CallalorWbZro='" + BeltedorEnSqlText.Escape(heGnpz.CallalorWbZro) + @"',
                    CallalorWbOne='" + BeltedorEnSqlText.Escape(heGnpz.CallalorWbOne) + @"',
                    CallalorWbTwo='" + BeltedorEnSqlText.Escape(heGnpz.CallalorWbTwo) + @"',
                    CallalorWbThr='" + BeltedorEnSqlText.Escape(heGnpz.CallalorWbThr) + @"',
                    CallalorRqZro=" + heGnpz.CallalorRqZro + @",
                    CallalorRqOne=" + heGnpz.CallalorRqOne + @",
                    CallalorRqTwo=" + heGnpz.CallalorRqTwo + @",
                    CallalorRqThr=" + heGnpz.CallalorRqThr + @"
                    where CallalorBl=" + heEnxx.CallalorBl + @"
                    ";
                    BeltedorCount = AldaRaData.ExecuteCmd(BeltedorSql);
                }
            }
            return BeltedorCount;
        }

        /// <summary>
        /// 获取所有请求值
        /// </summary>
        public void requestValue()
        {
            // As for modules, each field comes from the request by its own column name. The date
            // fields arrive as raw text and are only turned into SQL literals by insertValue or
            // updateValue.
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
            CallalorMc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMc"));
            CallalorBl = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorBl"));
            CallalorSzZro = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSzZro"));
            CallalorSzOne = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSzOne"));
            CallalorSzTwo = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSzTwo"));
            CallalorSzThr = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSzThr"));
            CallalorWbZro = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWbZro"));
            CallalorWbOne = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWbOne"));
            CallalorWbTwo = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWbTwo"));
            CallalorWbThr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWbThr"));
            CallalorRqZro = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorRqZro"));
            CallalorRqOne = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorRqOne"));
            CallalorRqTwo = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorRqTwo"));
            CallalorRqThr = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorRqThr"));
        }
    }

    /// <summary>
    /// 数据操作-功能权限
    /// </summary>
    public class BeltedorEnCallalorGnqx
    {
        public int CallalorId { get; set; }
        public string CallalorMkbh { get; set; }
        public string CallalorQxmc { get; set; }
        public string CallalorQxdh { get; set; }

        public BeltedorEnCallalorGnqx()
        {
            CallalorId = 0;
            CallalorMkbh = "";
            CallalorQxmc = "";
            CallalorQxdh = "";
        }

        public void setValue(string Id = "0", int lx = 1)
        {
            // The string "0" is the "not set" marker. Any other string, including an empty one,
            // runs the query.
            if (Id != "0")
            {
                // When lx is 1 the row is found by CallalorId, otherwise by CallalorQxdh. In both
                // cases the value is compared as a quoted, escaped literal.
                string BeltedorSql = "select * from " + AllVar.SjkQz() + "CallalorGnqx where " + ((lx.Equals(1)) ? "CallalorId" : "CallalorQxdh") + "='" + BeltedorEnSqlText.Escape(Id) + "'";
                using (DataTable BeltedorDt = AldaRaData.GetDataTable(BeltedorSql))
                {
                    if (BeltedorDt.Rows.Count > 0)
                    {
                        DataRow dr = BeltedorDt.Rows[0];
                        CallalorId = AldaRaFun.AldaRaGetNum(dr["CallalorId"]);
                        CallalorMkbh = AldaRaFun.AldaRaObjectToString(dr["CallalorMkbh"]);
                        CallalorQxmc = AldaRaFun.AldaRaObjectToString(dr["CallalorQxmc"]);
                        CallalorQxdh = AldaRaFun.AldaRaObjectToString(dr["CallalorQxdh"]);
                    }
                }
            }
        }

        /// <summary>
        /// 获取DataRow中的值
        /// </summary>
        /// <param name="Dr"></param>
        public void getDrData(DataRow Dr)
        {
            // The column names must match CallalorGnqx. A column that is missing from the row's
            // table raises an error when it is indexed.
            CallalorId = AldaRaFun.AldaRaGetNum(Dr["CallalorId"]);
            CallalorMkbh = AldaRaFun.AldaRaObjectToString(Dr["CallalorMkbh"]);
            CallalorQxmc = AldaRaFun.AldaRaObjectToString(Dr["CallalorQxmc"]);
            CallalorQxdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorQxdh"]);
        }

        /// <summary>
        /// 获取请求的值
        /// </summary>
        public void requestValue()
        {
            CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
            CallalorMkbh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMkbh"));
            CallalorQxmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorQxmc"));
            CallalorQxdh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorQxdh"));
        }

        public int updateValue(BeltedorEnCallalorGnqx a)
        {
            int BeltedorCount = 0;
            string BeltedorSql = "";
            // The permission code is checked with the row's own id and mode 1 before updating, so
            // a record that keeps its own code is not refused. A code that is taken returns 0 and
            // nothing is written.
            bool bl = BeltedorAdminMain.BeltedorQxbhIsExist(a.CallalorQxdh, a.CallalorId, 1);
            if (bl)
            {
                BeltedorCount = 0;
            }
            else
            {
                // The WHERE clause uses CallalorId as given. An id with no matching row writes
                // nothing and ExecuteCmd's count is returned unchanged.
                BeltedorSql = "update " + AllVar.SjkQz() + "CallalorGnqx set CallalorMkbh='" + BeltedorEnSqlText.Escape(a.CallalorMkbh) + "',CallalorQxmc='" + BeltedorEnSqlText.Escape(a.CallalorQxmc) + "',CallalorQxdh='" + BeltedorEnSqlText.Escape(a.CallalorQxdh) + "' where CallalorId=" + a.CallalorId;
                BeltedorCount = AldaRaData.ExecuteCmd(BeltedorSql);
            }
            return BeltedorCount;
        }

        public int insertValue(BeltedorEnCallalorGnqx a)
        {
            int BeltedorCount = 0;
            string BeltedorSql = "";
            //查询该编码是否存在
            bool bl = BeltedorAdminMain.BeltedorQxbhIsExist(a.CallalorQxdh, 0, 0);
            if (bl)
            {
                BeltedorCount = 0;
            }
            else
            {
                // CallalorId is not in the column list, so the database supplies it and any value on
                // the passed object is ignored.
                BeltedorSql = "insert into " + AllVar.SjkQz() + "CallalorGnqx(CallalorMkbh,CallalorQxmc,CallalorQxdh) values('" + BeltedorEnSqlText.Escape(a.CallalorMkbh) + "','" + BeltedorEnSqlText.Escape(a.CallalorQxmc) + "','" + BeltedorEnSqlText.Escape(a.CallalorQxdh) + "')";
                BeltedorCount = AldaRaData.ExecuteCmd(BeltedorSql);
            }
            return BeltedorCount;
        }
    }
}
