/*
 * Holds and loads settings for the public platform feature through three entity classes, each
 * backed by a table whose name gets the AllVar.SjkQz() prefix. BeltedorEnCallalorGzjk can be
 * filled from request values with requestValue or from the database with setValue. Its setValue
 * first picks a platform code from CallalorXtsz, stores that code in the session, then reads the
 * platform's name and its CallalorGzjk row. BeltedorEnCallalorXtcs and BeltedorEnCallalorXtsz each
 * load one row by numeric id and keep their constructor defaults when the id is not positive or no
 * row matches. The classes share no fields; they are linked only by the data in CallalorXtsz.
 */
using FennoNor;
using TalraRa.BeltedorEnum;
using AldaRaSub;
using System;
using System.Data;
using System.Linq;
using System.Web;

namespace TalraRa.PrivaNix
{
    public class BeltedorEnCallalorGzjk
    {
        /// <summary>
        /// Filled by setValue from the CallalorMc of the chosen platform row in CallalorXtsz, not
        /// from CallalorGzjk.
        /// </summary>
        public string CallalorGzptMc { get; set; }
        /// <summary>
        /// Never read from CallalorGzjk. setValue sets it to the code that was asked for, before
        /// any replacement.
        /// </summary>
        public string CallalorGzptDh { get; set; }
        /// <summary>
        /// Kept as a string here, while the other two classes hold CallalorId as an int.
        /// </summary>
        public string CallalorId { get; set; }
        public string CallalorMc { get; set; }
        /// <summary>
        /// The platform code used as the key when setValue selects the CallalorGzjk row.
        /// </summary>
        public string CallalorSsPt { get; set; }
        public string CallalorYsId { get; set; }
        public string CallalorGzh { get; set; }
        public string CallalorToken { get; set; }
        public string CallalorYx { get; set; }
        public string CallalorLx { get; set; }
        public string CallalorGzwz { get; set; }
        public string CallalorGjrz { get; set; }
        public string CallalorYyId { get; set; }
        public string CallalorYyms { get; set; }
        public string CallalorJbjs { get; set; }
        public string CallalorYn { get; set; }
        public string CallalorAccessToken { get; set; }
        public string CallalorAccessTime { get; set; }
        public string CallalorGzt { get; set; }
        public string CallalorEwm { get; set; }
        public string CallalorKfYn { get; set; }
        public string CallalorJsApiTicket { get; set; }
        public string CallalorJsApiOver { get; set; }
        public string CallalorKfgjc { get; set; }
        /// <summary>
        /// The only typed property. Every other property is a string.
        /// </summary>
        public BeltedorMainEnum.YesNo CallalorSxbts { get; set; }
        public string CallalorSbsj { get; set; }
        public string CallalorXbsj { get; set; }
        public string CallalorTslr { get; set; }
        /// <summary>
        /// Defaults used when nothing is loaded. CallalorId is "0" rather than empty, CallalorYn is
        /// "n", and CallalorSxbts is 否.
        /// </summary>
        public BeltedorEnCallalorGzjk()
        {
            CallalorGzptMc = "";
            CallalorGzptDh = "";
            CallalorId = "0";
            CallalorMc = "";
            CallalorSsPt = "";
            CallalorYsId = "";
            CallalorGzh = "";
            CallalorToken = "";
            CallalorYx = "";
            CallalorLx = "";
            CallalorGzwz = "";
            CallalorGjrz = "";
            CallalorYyId = "";
            CallalorYyms = "";
            CallalorJbjs = "";
            CallalorYn = "n";
            CallalorAccessToken = "";
            CallalorAccessTime = "";
            CallalorGzt = "";
            CallalorEwm = "";
            CallalorKfYn = "";
            CallalorJsApiTicket = "";
            CallalorJsApiOver = "";
            CallalorKfgjc = "";
            CallalorSxbts = BeltedorMainEnum.YesNo.否;
            CallalorSbsj = "";
            CallalorXbsj = "";
            CallalorTslr = "";
        }
        /// <summary>
        /// Overwrites each of the class's properties, including CallalorGzptMc and CallalorGzptDh,
        /// with the request value of the same name. No value is checked except CallalorSxbts, which
        /// must parse.
        /// </summary>
        public void requestValue()
        {
            CallalorGzptMc = AldaRaFun.AldaRaRequest("CallalorGzptMc");
            CallalorGzptDh = AldaRaFun.AldaRaRequest("CallalorGzptDh");
            CallalorId = AldaRaFun.AldaRaRequest("CallalorId");
            CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc");
            CallalorSsPt = AldaRaFun.AldaRaRequest("CallalorSsPt");
            CallalorYsId = AldaRaFun.AldaRaRequest("CallalorYsId");
            CallalorGzh = AldaRaFun.AldaRaRequest("CallalorGzh");
            CallalorToken = AldaRaFun.AldaRaRequest("CallalorToken");
            CallalorYx = AldaRaFun.AldaRaRequest("CallalorYx");
            CallalorLx = AldaRaFun.AldaRaRequest("CallalorLx");
            CallalorGzwz = AldaRaFun.AldaRaRequest("CallalorGzwz");
            CallalorGjrz = AldaRaFun.AldaRaRequest("CallalorGjrz");
            CallalorYyId = AldaRaFun.AldaRaRequest("CallalorYyId");
            CallalorYyms = AldaRaFun.AldaRaRequest("CallalorYyms");
            CallalorJbjs = AldaRaFun.AldaRaRequest("CallalorJbjs");
            CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
            CallalorAccessToken = AldaRaFun.AldaRaRequest("CallalorAccessToken");
            CallalorAccessTime = AldaRaFun.AldaRaRequest("CallalorAccessTime");
            CallalorGzt = AldaRaFun.AldaRaRequest("CallalorGzt");
            CallalorEwm = AldaRaFun.AldaRaRequest("CallalorEwm");
            CallalorKfYn = AldaRaFun.AldaRaRequest("CallalorKfYn");
            CallalorJsApiTicket = AldaRaFun.AldaRaRequest("CallalorJsApiTicket");
            CallalorJsApiOver = AldaRaFun.AldaRaRequest("CallalorJsApiOver");
            CallalorKfgjc = AldaRaFun.AldaRaRequest("CallalorKfgjc");
            // Enum.Parse throws if the CallalorSxbts input is empty or is not a name or number of
            // YesNo. A form that omits this field makes the whole call fail.
            CallalorSxbts = (BeltedorMainEnum.YesNo)Enum.Parse(typeof(BeltedorMainEnum.YesNo), AldaRaFun.AldaRaRequest("CallalorSxbts"));
            CallalorSbsj = AldaRaFun.AldaRaRequest("CallalorSbsj");
            CallalorXbsj = AldaRaFun.AldaRaRequest("CallalorXbsj");
            CallalorTslr = AldaRaFun.AldaRaRequest("CallalorTslr");
        }
        /// <summary>
        /// Chooses a platform and loads its settings. The code used in the queries is the default
        /// platform found in CallalorXtsz, or "wx" if there is none. The code passed in or
        /// requested only decides whether this lookup runs at all.
        /// </summary>
        public void setValue(string BeltedorPtlx = "")
        {
            string ssql = "";
            string lx = "";
            // An empty or whitespace-only argument falls back to the "lx" request value. A null
            // argument would throw on Trim.
            if (BeltedorPtlx.Trim().Length == 0)
            {
                BeltedorPtlx = AldaRaFun.AldaRaRequest("lx");
            }
            // CallalorGzptDh keeps the code that was requested. BeltedorPtlx may be replaced below,
            // so CallalorGzptDh can differ from CallalorSsPt.
            CallalorGzptDh = BeltedorPtlx;
            // If the code is still blank after the fallback, nothing is loaded and the only change
            // is an empty CallalorGzptDh.
            if (BeltedorPtlx.Trim().Length > 0)
            {
                // Finds the category row (CallalorLb=0) whose CallalorDh is AllVar.BeltedorApiGzpt. Its
                // CallalorId is the CallalorLb value shared by the platform rows under it.
                lx = AldaRaData.GetFieldValue("Select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + AllVar.BeltedorApiGzpt + "' And CallalorLb=0", "CallalorId");
                // Only a positive category id continues. Otherwise no session value is set and no
                // row is read. Because lx has passed this number check, it is concatenated into
                // the later queries without quoting.
                if (AldaRaFun.AldaRaGetNum(lx) > 0)
                {
                    // Candidates must have both CallalorYn and CallalorMrYn equal to 'y'. The
                    // count decides whether the next query has a row to return.
                    ssql = "select count(CallalorId) from "+AllVar.SjkQz()+"CallalorXtsz Where CallalorLb=" + lx + " And CallalorYn='y' and CallalorMrYn='y'";
                    if (AldaRaData.CountCmd(ssql) > 0)
                    {
                        // When several platforms qualify, the one with the lowest CallalorPl wins.
                        ssql = "select top 1 CallalorDh from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + lx + " And CallalorYn='y' and CallalorMrYn='y' Order By CallalorPl Asc";
                        BeltedorPtlx = AldaRaData.GetFieldValue(ssql, "CallalorDh");
                    }
                    else
                    {
                        // With no enabled default platform under the category, "wx" is used
                        // whatever code was requested.
                        BeltedorPtlx = "wx";
                    }
                    // The session value is written before the CallalorGzjk lookup. It is set even
                    // when that platform has no CallalorGzjk row.
                    AldaRaFun.AldaRaSetSesVal(AllVar.SysGzptType, BeltedorPtlx);
                    // Single quotes in the code are doubled so they stay inside the SQL string
                    // literal. The filters are the same as those used to choose the code.
                    ssql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + lx + " and CallalorDh='" + BeltedorPtlx.Replace("'", "''") + "' And CallalorYn='y' and CallalorMrYn='y' Order By CallalorPl Asc";
                    CallalorGzptMc = AldaRaData.GetFieldValue(ssql, "CallalorMc");
                    // Every column read below must exist in the result, because DataRow's string
                    // indexer throws for an unknown column name.
                    ssql = "select * from " + AllVar.SjkQz() + "CallalorGzjk where CallalorSsPt='" + BeltedorPtlx.Replace("'", "''") + "'";
                    using (DataTable dt = AldaRaData.GetDataTable(ssql))
                    {
                        // If several rows share this CallalorSsPt, the last one read wins. If there
                        // are none, the fields keep their current values.
                        foreach (DataRow dr in dt.Rows)
                        {
                            CallalorId = dr["CallalorId"].ToString();
                            CallalorMc = dr["CallalorMc"].ToString();
                            CallalorSsPt = dr["CallalorSsPt"].ToString();
                            CallalorYsId = dr["CallalorYsId"].ToString();
                            CallalorGzh = dr["CallalorGzh"].ToString();
                            CallalorToken = dr["CallalorToken"].ToString();
                            CallalorYx = dr["CallalorYx"].ToString();
                            CallalorLx = dr["CallalorLx"].ToString();
                            CallalorGzwz = dr["CallalorGzwz"].ToString();
                            CallalorGjrz = dr["CallalorGjrz"].ToString();
                            CallalorYyId = dr["CallalorYyId"].ToString();
                            CallalorYyms = dr["CallalorYyms"].ToString();
                            CallalorJbjs = dr["CallalorJbjs"].ToString();
                            CallalorYn = dr["CallalorYn"].ToString();
                            CallalorAccessToken = dr["CallalorAccessToken"].ToString();
                            CallalorAccessTime = dr["CallalorAccessTime"].ToString();
                            CallalorGzt = dr["CallalorGzt"].ToString();
                            CallalorEwm = dr["CallalorEwm"].ToString();
                            CallalorKfYn = dr["CallalorKfYn"].ToString();
                            CallalorJsApiTicket = dr["CallalorJsApiTicket"].ToString();
                            // CallalorKfgjc, CallalorSxbts, CallalorSbsj, CallalorXbsj and CallalorTslr are
                            // not read here, so they keep their current values.
                            CallalorJsApiOver = dr["CallalorJsApiOver"].ToString();
                        }
                    }
                }
            }
        }
    }
    // Donformation公众平台系统参数设置实体类
    public class BeltedorEnCallalorXtcs
    {
        /// <summary>
        /// Stays 0 unless setValue finds a row.
        /// </summary>
        public int CallalorId { get; set; }
        public string CallalorBl { get; set; }
        public string CallalorMc { get; set; }
        public string CallalorZhi { get; set; }
        public string CallalorPl { get; set; }
        public string CallalorHy { get; set; }
        // Donformation公众平台系统参数设置 构造函数
        public BeltedorEnCallalorXtcs()
        {
            CallalorId = 0;
            CallalorBl = "";
            CallalorMc = "";
            CallalorZhi = "";
            CallalorPl = "";
            CallalorHy = "";
        }
        // Donformation公众平台系统参数设置 赋值
        public void setValue(int id = 0)
        {
            // Ids of zero or less run no query and leave every field unchanged.
            if (id > 0)
            {
                // Because id is an int, its text holds only digits and an optional sign, so it can
                // be concatenated into the query.
                string ssql = "select * from " + AllVar.SjkQz() + "CallalorXtcs where CallalorId=" + id.ToString();
                using (DataTable dt = AldaRaData.GetDataTable(ssql))
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first returned row is read. Any further matches are ignored.
                        DataRow dr = dt.Rows[0];
                        // CallalorId is set only when a row was found, so it stays 0 when the lookup
                        // fails.
                        CallalorId = id;
                        // Values are copied as text. A DBNull column becomes an empty string
                        // through ToString.
                        CallalorBl = dr["CallalorBl"].ToString();
                        CallalorMc = dr["CallalorMc"].ToString();
                        CallalorZhi = dr["CallalorZhi"].ToString();
                        CallalorPl = dr["CallalorPl"].ToString();
                        CallalorHy = dr["CallalorHy"].ToString();
                    }
                }
            }
        }
    }
    // Donformation公众平台系统设置实体类
    public class BeltedorEnCallalorXtsz
    {
        public int CallalorId { get; set; }
        public string CallalorMc { get; set; }
        /// <summary>
        /// The code that setValue of BeltedorEnCallalorGzjk compares with AllVar.BeltedorApiGzpt
        /// for category rows, and writes into CallalorSsPt lookups for platform rows.
        /// </summary>
        public string CallalorDh { get; set; }
        /// <summary>
        /// In the Gzjk lookup, 0 marks a category row, and platform rows hold their category row's
        /// CallalorId here.
        /// </summary>
        public string CallalorLb { get; set; }
        /// <summary>
        /// When several rows are enabled defaults under one category, the one with the lowest value
        /// is chosen as the platform in BeltedorEnCallalorGzjk.setValue.
        /// </summary>
        public string CallalorPl { get; set; }
        public string CallalorSz { get; set; }
        /// <summary>
        /// A row can be chosen as the default platform only when this and CallalorMrYn are both
        /// "y".
        /// </summary>
        public string CallalorYn { get; set; }
        public string CallalorMrYn { get; set; }
        public string CallalorZdYn { get; set; }
        public string CallalorDjz { get; set; }
        public string CallalorSjJf { get; set; }
        public string CallalorCsJf { get; set; }
        public string CallalorCsJe { get; set; }
        public string CallalorGwZk { get; set; }
        public string CallalorWbz { get; set; }

        // Donformation公众平台系统设置 构造函数
        public BeltedorEnCallalorXtsz()
        {
            CallalorId = 0;
            CallalorMc = "";
            CallalorDh = "";
            CallalorLb = "";
            CallalorPl = "";
            CallalorSz = "";
            CallalorYn = "";
            CallalorMrYn = "";
            CallalorZdYn = "";
            CallalorDjz = "";
            CallalorSjJf = "";
            CallalorCsJf = "";
            CallalorCsJe = "";
            CallalorGwZk = "";
            CallalorWbz = "";
        }
        // Donformation公众平台系统设置 赋值
        public void setValue(int id = 0)
        {
            // An id of zero or less runs no query. An id with no matching row leaves the fields
            // unchanged, with CallalorId still 0.
            if (id > 0)
            {
                string ssql = "select * from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + id.ToString();
                // Same load pattern as BeltedorEnCallalorXtcs.setValue. Only the first matching
                // row is read, and CallalorId is set only when a row exists.
                using (DataTable dt = FennoNor.AldaRaData.GetDataTable(ssql))
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        // Set from the argument, not from the row, so it equals the id that was
                        // asked for.
                        CallalorId = id;
                        CallalorMc = dr["CallalorMc"].ToString();
                        CallalorDh = dr["CallalorDh"].ToString();
                        CallalorLb = dr["CallalorLb"].ToString();
                        CallalorPl = dr["CallalorPl"].ToString();
                        // CallalorSz passes through AldaRaGetNum, so it holds the text of that
                        // number rather than the raw column text.
                        CallalorSz = AldaRaFun.AldaRaGetNum(dr["CallalorSz"].ToString()).ToString();
                        CallalorYn = dr["CallalorYn"].ToString();
                        CallalorMrYn = dr["CallalorMrYn"].ToString();
                        CallalorZdYn = dr["CallalorZdYn"].ToString();
                        CallalorDjz = dr["CallalorDjz"].ToString();
                        CallalorSjJf = dr["CallalorSjJf"].ToString();
                        CallalorCsJf = dr["CallalorCsJf"].ToString();
                        CallalorCsJe = dr["CallalorCsJe"].ToString();
                        CallalorGwZk = dr["CallalorGwZk"].ToString();
                        CallalorWbz = dr["CallalorWbz"].ToString();
                    }
                }
            }
        }
    }
}
