/*
 * Loads one CallalorXtsz row into a struct of strings through setValue, keyed by the numeric form
 * of an id string. The method clears the properties, queries the table named by AllVar.SjkQz()
 * followed by CallalorXtsz, and copies each matching row's columns in. Only CallalorSz is
 * converted, to a number and back to text.
 */
using System.Linq;
using TalraRa;
using FennoNor;
using AldaRaSub;
using System.Data;
namespace AldaRa.AppCode.AppStruct
{
    /// <summary>
    /// Holds one membership level setting row, from the CallalorXtsz table.
    /// </summary>
    public struct FieldCallalorXtsz
    {
        public string CallalorId { get; set; }
        public string CallalorMc { get; set; }
        public string CallalorDh { get; set; }
        public string CallalorLb { get; set; }
        public string CallalorPl { get; set; }
        public string CallalorSz { get; set; }
        public string CallalorYn { get; set; }
        public string CallalorMrYn { get; set; }
        public string CallalorZdYn { get; set; }
        /// <summary>
        /// 等级值
        /// </summary>
        public string CallalorDjz { get; set; }
        public string CallalorSjJf { get; set; }
        public string CallalorCsJf { get; set; }
        public string CallalorCsJe { get; set; }
        /// <summary>
        /// 升级公式
        /// </summary>
        public string CallalorGwZk { get; set; }
        public string CallalorWbz { get; set; }
        public void setValue(string id = "0")
        {
            // CallalorId keeps the raw argument, not a value from the database and not the parsed
            // number, so it is non-empty even when no row matches.
            CallalorId = id;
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
            // There is no positive-id check, so the query runs for the default "0" as well, with
            // the parsed number concatenated into the statement.
            string SqlStr = "select * from " + AllVar.SjkQz() + "CallalorXtsz where CallalorId=" + AldaRaFun.AldaRaGetNum(id);
            using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
            {
                // Each matching row overwrites the properties, so with duplicate ids the last row
                // read wins. With no row, every property except CallalorId stays empty.
                foreach (DataRow Dr in Dt.Rows)
                {
                    CallalorMc = Dr["CallalorMc"].ToString();
                    CallalorDh = Dr["CallalorDh"].ToString();
                    CallalorLb = Dr["CallalorLb"].ToString();
                    CallalorPl = Dr["CallalorPl"].ToString();
                    // Only CallalorSz goes through AldaRaGetNum, so it holds the text of that
                    // parsed number instead of the raw column text that the other properties keep.
                    CallalorSz = AldaRaFun.AldaRaGetNum(Dr["CallalorSz"].ToString()).ToString();
                    CallalorYn = Dr["CallalorYn"].ToString();
                    CallalorMrYn = Dr["CallalorMrYn"].ToString();
                    CallalorZdYn = Dr["CallalorZdYn"].ToString();
                    CallalorDjz = Dr["CallalorDjz"].ToString();
                    CallalorSjJf = Dr["CallalorSjJf"].ToString();
                    CallalorCsJf = Dr["CallalorCsJf"].ToString();
                    CallalorCsJe = Dr["CallalorCsJe"].ToString();
                    CallalorGwZk = Dr["CallalorGwZk"].ToString();
                    CallalorWbz = Dr["CallalorWbz"].ToString();
                }
            }
        }
    }
}
