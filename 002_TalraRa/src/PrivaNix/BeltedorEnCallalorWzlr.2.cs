/*
 * Maps one row of the prefixed CallalorWzlr table onto sixty-five string properties. The
 * constructor prepares a new-record state from the clock and the current request.
 * setFieldCallalorWzlr queries by a numeric id and hands the first row to getDataRow, which
 * converts every column through AldaRaObjectToString, and getDataRow can also be called with a row
 * obtained elsewhere. Order matters: the values the constructor computed survive only while no row
 * has been applied, and a complete load replaces all of them.
 */
using System;
using System.Data;
using System.Linq;
using FennoNor;
using AldaRaSub;


namespace TalraRa.PrivaNix
{
    /// <summary>
    /// Holds one row of the CallalorWzlr table. Values are read through AldaRaObjectToString, not
    /// ToString, so how nulls are handled depends on that helper.
    /// </summary>
    public class BeltedorEnCallalorWzlr
    {
        /// <summary>
        /// Starts empty, and within this class only getDataRow changes it. On a new instance, an
        /// empty CallalorId after setFieldCallalorWzlr therefore means no row was applied.
        /// </summary>
        public string CallalorId { get; set; }
        public string CallalorLb { get; set; }
        public string CallalorDlb { get; set; }
        public string CallalorMc { get; set; }
        public string CallalorTp { get; set; }
        public string CallalorGjc { get; set; }
        public string CallalorZy { get; set; }
        public string CallalorZz { get; set; }
        public string CallalorSphh { get; set; }
        public string CallalorKcsl { get; set; }
        public string CallalorYh { get; set; }
        public string CallalorSj { get; set; }
        public string CallalorYn { get; set; }
        public string CallalorLy { get; set; }
        public string CallalorShr { get; set; }
        public string CallalorWz { get; set; }
        public string CallalorYbj { get; set; }
        public string CallalorYhj { get; set; }
        public string CallalorBjdw { get; set; }
        public string CallalorGd { get; set; }
        public string CallalorTj { get; set; }
        public string CallalorXbt { get; set; }
        public string CallalorLr { get; set; }
        public string CallalorXzdz { get; set; }
        public string CallalorSp { get; set; }
        public string CallalorPcmb { get; set; }
        public string CallalorSjmb { get; set; }
        public string CallalorDjs { get; set; }
        public string CallalorPlsl { get; set; }
        public string CallalorTt { get; set; }
        /// <summary>
        /// The constructor fills this and CallalorEnd in yyyy-MM-dd form. After a load, both hold
        /// whatever AldaRaObjectToString produced from the stored columns, so their format then
        /// depends on that helper and the data, not on the constructor.
        /// </summary>
        public string CallalorStr { get; set; }
        public string CallalorEnd { get; set; }
        public string CallalorLmh { get; set; }
        public string CallalorDz { get; set; }
        public string CallalorJtwj { get; set; }
        public string CallalorZro { get; set; }
        public string CallalorOne { get; set; }
        public string CallalorTwo { get; set; }
        public string CallalorThr { get; set; }
        public string CallalorFor { get; set; }
        public string CallalorFiv { get; set; }
        public string CallalorSix { get; set; }
        public string CallalorSev { get; set; }
        public string CallalorEig { get; set; }
        public string CallalorNin { get; set; }
        public string CallalorTen { get; set; }
        /// <summary>
        /// On a new object this holds "1" rather than blank whenever the request carries no
        /// non-blank CallalorHtml value.
        /// </summary>
        public string CallalorHtml { get; set; }
        public string CallalorVoteYn { get; set; }
        public string CallalorSl { get; set; }
        public string CallalorJssj { get; set; }
        public string CallalorGk { get; set; }
        public string CallalorDp { get; set; }
        public string CallalorPl { get; set; }
        public string CallalorHjxx { get; set; }
        public string CallalorFjSh { get; set; }
        public string CallalorShry { get; set; }
        public string Callalor1000 { get; set; }
        public string CallalorJf { get; set; }
        public string CallalorSeoBt { get; set; }
        public string CallalorXzhYn { get; set; }
        public string CallalorUrl { get; set; }
        public string CallalorCsrq { get; set; }
        public string CallalorYswz { get; set; }
        public string CallalorLxr { get; set; }
        public string CallalorLxdh { get; set; }

        /// <summary>
        /// The defaults describe a new record rather than an empty one. CallalorSj, CallalorStr and
        /// CallalorEnd are stamped from the current clock, and CallalorHtml comes from the current
        /// request.
        /// </summary>
        public BeltedorEnCallalorWzlr()
        {
            // Only four properties get computed starting values: CallalorSj, CallalorStr,
            // CallalorEnd and CallalorHtml. The other sixty-one start as empty strings, so a
            // constructed object has no null property.
            CallalorId = "";
            CallalorLb = "";
            CallalorDlb = "";
            CallalorMc = "";
            CallalorTp = "";
            CallalorGjc = "";
            CallalorZy = "";
            CallalorZz = "";
            CallalorSphh = "";
            CallalorKcsl = "";
            CallalorYh = "";
            // This uses the server culture's default date format. The value therefore differs in
            // shape from CallalorStr and CallalorEnd, which use a fixed yyyy-MM-dd pattern.
            CallalorSj = DateTime.Now.ToString();
            CallalorYn = "";
            CallalorLy = "";
            CallalorShr = "";
            CallalorWz = "";
            CallalorYbj = "";
            CallalorYhj = "";
            CallalorBjdw = "";
            CallalorGd = "";
            CallalorTj = "";
            CallalorXbt = "";
            CallalorLr = "";
            CallalorXzdz = "";
            CallalorSp = "";
            CallalorPcmb = "";
            CallalorSjmb = "";
            CallalorDjs = "";
            CallalorPlsl = "";
            CallalorTt = "";
            // DateTime.Now is read again here and once more for CallalorEnd, so an object built
            // across midnight can get its dates from two different days.
            CallalorStr = DateTime.Now.ToString("yyyy-MM-dd");
            // AddDays(2) puts the end two calendar days after the start, with month and year
            // carried over by DateTime. For example, a start on day 30 of a 31-day month gives an
            // end on day 1 of the next month.
            CallalorEnd = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
            CallalorLmh = "";
            CallalorDz = "";
            CallalorJtwj = "";
            CallalorZro = "";
            CallalorOne = "";
            CallalorTwo = "";
            CallalorThr = "";
            CallalorFor = "";
            CallalorFiv = "";
            CallalorSix = "";
            CallalorSev = "";
            CallalorEig = "";
            CallalorNin = "";
            CallalorTen = "";
            // CallalorHtml is taken from the incoming request value named CallalorHtml, so
            // constructing this object reads request state.
            CallalorHtml = AldaRaFun.AldaRaRequest("CallalorHtml");
            // Trimming before the length test makes a value of only spaces count as blank too. A
            // non-blank value is kept as given, spaces included.
            if (CallalorHtml.Trim().Length.Equals(0))
            {
                // The fallback is the text "1". A non-blank request value is kept whatever it
                // contains.
                CallalorHtml = "1";
            }
            // The request is read only for CallalorHtml. Every property from here on starts as an
            // empty string.
            CallalorVoteYn = "";
            CallalorSl = "";
            CallalorJssj = "";
            CallalorGk = "";
            CallalorDp = "";
            CallalorPl = "";
            CallalorHjxx = "";
            CallalorFjSh = "";
            CallalorShry = "";
            Callalor1000 = "";
            CallalorJf = "";
            CallalorSeoBt = "";
            CallalorXzhYn = "";
            CallalorUrl = "";
            CallalorCsrq = "";
            CallalorYswz = "";
            CallalorLxr = "";
            CallalorLxdh = "";
        }

        /// <summary>
        /// There is no above-zero guard here, unlike the other two entities. The query runs for
        /// whatever number AldaRaGetNum returns, including for the default "0". If no row
        /// matches, the clock and request defaults stay in place.
        /// </summary>
        public void setFieldCallalorWzlr(string id="0")
        {
            // The table name is built from the AllVar.SjkQz() prefix followed by CallalorWzlr, and
            // the id is first passed through AldaRaGetNum.
            string CallalorAllSql ="select * from "+AllVar.SjkQz()+ "CallalorWzlr where CallalorId="+AldaRaFun.AldaRaGetNum(id);
            // The table is disposed when the block ends, and by then getDataRow has copied each
            // value into a string property.
            using (DataTable CallalorListData = AldaRaData.GetDataTable(CallalorAllSql))
            {
                // An empty result raises no error and the method returns normally. Callers that
                // need to know whether a row was found must check a field such as CallalorId.
                if (CallalorListData.Rows.Count > 0)
                {
                    // Only the first row is applied, even if several share the same CallalorId.
                    DataRow Dr = CallalorListData.Rows[0];
                    // This call is the only step that changes state. The query and the row count
                    // check leave the object untouched.
                    getDataRow(Dr);

                }
            }

        }
        /// <summary>
        /// Overwrites every field, including the dates and CallalorHtml set by the constructor. After
        /// a load, those fields reflect the stored row rather than the clock or the request. Each
        /// named column must exist in the row, or the indexer throws ArgumentException.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            // All 65 properties are assigned in declaration order, one column each. Columns in the
            // row with no line here are ignored, and no value is checked here before it is stored.
            CallalorId = AldaRaFun.AldaRaObjectToString(Dr["CallalorId"]);
            CallalorLb = AldaRaFun.AldaRaObjectToString(Dr["CallalorLb"]);
            CallalorDlb = AldaRaFun.AldaRaObjectToString(Dr["CallalorDlb"]);
            CallalorMc = AldaRaFun.AldaRaObjectToString(Dr["CallalorMc"]);
            CallalorTp = AldaRaFun.AldaRaObjectToString(Dr["CallalorTp"]);
            CallalorGjc = AldaRaFun.AldaRaObjectToString(Dr["CallalorGjc"]);
            CallalorZy = AldaRaFun.AldaRaObjectToString(Dr["CallalorZy"]);
            CallalorZz = AldaRaFun.AldaRaObjectToString(Dr["CallalorZz"]);
            CallalorSphh = AldaRaFun.AldaRaObjectToString(Dr["CallalorSphh"]);
            CallalorKcsl = AldaRaFun.AldaRaObjectToString(Dr["CallalorKcsl"]);
            CallalorYh = AldaRaFun.AldaRaObjectToString(Dr["CallalorYh"]);
            CallalorSj = AldaRaFun.AldaRaObjectToString(Dr["CallalorSj"]);
            CallalorYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorYn"]);
            CallalorLy = AldaRaFun.AldaRaObjectToString(Dr["CallalorLy"]);
            CallalorShr = AldaRaFun.AldaRaObjectToString(Dr["CallalorShr"]);
            CallalorWz = AldaRaFun.AldaRaObjectToString(Dr["CallalorWz"]);
            CallalorYbj = AldaRaFun.AldaRaObjectToString(Dr["CallalorYbj"]);
            CallalorYhj = AldaRaFun.AldaRaObjectToString(Dr["CallalorYhj"]);
            CallalorBjdw = AldaRaFun.AldaRaObjectToString(Dr["CallalorBjdw"]);
            CallalorGd = AldaRaFun.AldaRaObjectToString(Dr["CallalorGd"]);
            CallalorTj = AldaRaFun.AldaRaObjectToString(Dr["CallalorTj"]);
            CallalorXbt = AldaRaFun.AldaRaObjectToString(Dr["CallalorXbt"]);
            CallalorLr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLr"]);
            CallalorXzdz = AldaRaFun.AldaRaObjectToString(Dr["CallalorXzdz"]);
            CallalorSp = AldaRaFun.AldaRaObjectToString(Dr["CallalorSp"]);
            CallalorPcmb = AldaRaFun.AldaRaObjectToString(Dr["CallalorPcmb"]);
            CallalorSjmb = AldaRaFun.AldaRaObjectToString(Dr["CallalorSjmb"]);
            CallalorDjs = AldaRaFun.AldaRaObjectToString(Dr["CallalorDjs"]);
            CallalorPlsl = AldaRaFun.AldaRaObjectToString(Dr["CallalorPlsl"]);
            CallalorTt = AldaRaFun.AldaRaObjectToString(Dr["CallalorTt"]);
            CallalorStr = AldaRaFun.AldaRaObjectToString(Dr["CallalorStr"]);
            CallalorEnd = AldaRaFun.AldaRaObjectToString(Dr["CallalorEnd"]);
            CallalorLmh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLmh"]);
            CallalorDz = AldaRaFun.AldaRaObjectToString(Dr["CallalorDz"]);
            CallalorJtwj = AldaRaFun.AldaRaObjectToString(Dr["CallalorJtwj"]);
            // CallalorZro through CallalorTen are ten positionally named fields, filled in the same
            // order as their columns.
            CallalorZro = AldaRaFun.AldaRaObjectToString(Dr["CallalorZro"]);
            CallalorOne = AldaRaFun.AldaRaObjectToString(Dr["CallalorOne"]);
            CallalorTwo = AldaRaFun.AldaRaObjectToString(Dr["CallalorTwo"]);
            CallalorThr = AldaRaFun.AldaRaObjectToString(Dr["CallalorThr"]);
            CallalorFor = AldaRaFun.AldaRaObjectToString(Dr["CallalorFor"]);
            CallalorFiv = AldaRaFun.AldaRaObjectToString(Dr["CallalorFiv"]);
            CallalorSix = AldaRaFun.AldaRaObjectToString(Dr["CallalorSix"]);
            CallalorSev = AldaRaFun.AldaRaObjectToString(Dr["CallalorSev"]);
            CallalorEig = AldaRaFun.AldaRaObjectToString(Dr["CallalorEig"]);
            CallalorNin = AldaRaFun.AldaRaObjectToString(Dr["CallalorNin"]);
            CallalorTen = AldaRaFun.AldaRaObjectToString(Dr["CallalorTen"]);
            // Unlike in the constructor, no "1" fallback applies here, so whatever
            // AldaRaObjectToString returns for the column is kept.
            CallalorHtml = AldaRaFun.AldaRaObjectToString(Dr["CallalorHtml"]);
            CallalorVoteYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorVoteYn"]);
            CallalorSl = AldaRaFun.AldaRaObjectToString(Dr["CallalorSl"]);
            CallalorJssj = AldaRaFun.AldaRaObjectToString(Dr["CallalorJssj"]);
            CallalorGk = AldaRaFun.AldaRaObjectToString(Dr["CallalorGk"]);
            CallalorDp = AldaRaFun.AldaRaObjectToString(Dr["CallalorDp"]);
            CallalorPl = AldaRaFun.AldaRaObjectToString(Dr["CallalorPl"]);
            CallalorHjxx = AldaRaFun.AldaRaObjectToString(Dr["CallalorHjxx"]);
            CallalorFjSh = AldaRaFun.AldaRaObjectToString(Dr["CallalorFjSh"]);
            CallalorShry = AldaRaFun.AldaRaObjectToString(Dr["CallalorShry"]);
            Callalor1000 = AldaRaFun.AldaRaObjectToString(Dr["Callalor1000"]);
            CallalorJf = AldaRaFun.AldaRaObjectToString(Dr["CallalorJf"]);
            CallalorSeoBt = AldaRaFun.AldaRaObjectToString(Dr["CallalorSeoBt"]);
            CallalorXzhYn = AldaRaFun.AldaRaObjectToString(Dr["CallalorXzhYn"]);
            CallalorUrl = AldaRaFun.AldaRaObjectToString(Dr["CallalorUrl"]);
            CallalorCsrq = AldaRaFun.AldaRaObjectToString(Dr["CallalorCsrq"]);
            CallalorYswz = AldaRaFun.AldaRaObjectToString(Dr["CallalorYswz"]);
            CallalorLxr = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxr"]);
            // The assignments run in sequence with no try block. If a column is missing partway
            // through, the properties before it are already overwritten and the ones after it keep
            // their earlier values.
            CallalorLxdh = AldaRaFun.AldaRaObjectToString(Dr["CallalorLxdh"]);
        }
    }
}
