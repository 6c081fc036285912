using System.Data;
using System.Linq;
using FennoNor;
using AldaRaSub;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// Holds one row of the CallalorWzlm table. Every column is kept as a string except CallalorYymx,
    /// which is read as a number.
    /// </summary>
    public class BeltedorEnCallalorWzlm
    {
        public string CallalorId { get; set; }
        public string CallalorLb { get; set; }
        public string CallalorMc { get; set; }
        public string CallalorMs { get; set; }
        public string CallalorPl { get; set; }
        public string CallalorYn { get; set; }
        public string CallalorSj { get; set; }
        public string CallalorWx { get; set; }
        public string CallalorPcMb { get; set; }
        public string CallalorSjMb { get; set; }
        public string CallalorPcLr { get; set; }
        public string CallalorSjLr { get; set; }
        public string CallalorTgYn { get; set; }
        public string CallalorPcZMb { get; set; }
        public string CallalorSjZMb { get; set; }
        public string CallalorPlYn { get; set; }
        public string CallalorSeoBt { get; set; }
        public string CallalorSeoGjc { get; set; }
        public string CallalorSeoMs { get; set; }
        public string CallalorMlm { get; set; }
        public string CallalorUrl { get; set; }
        public string CallalorHtml { get; set; }
        public string CallalorLmtOne { get; set; }
        public string CallalorLmtTwo { get; set; }
        public string CallalorLmtBnt { get; set; }
        public string CallalorFbt { get; set; }
        public string CallalorLmms { get; set; }
        public string CallalorXcxYn { get; set; }
        public string CallalorCj { get; set; }
        public string CallalorZlmbl { get; set; }
        public int CallalorYymx { get; set; }

        /// <summary>
        /// These defaults stand when no row is loaded. CallalorId, CallalorLb and CallalorPl start at "0"
        /// rather than empty, CallalorZlmbl starts at "2" and CallalorYymx at 1. Code that tests these
        /// fields sees those values until a row overwrites them.
        /// </summary>
        public BeltedorEnCallalorWzlm()
        {
            CallalorId = "0";
            CallalorLb = "0";
            CallalorMc = "";
            CallalorMs = "";
            CallalorPl = "0";
            CallalorYn = "";
            CallalorSj = "";
            CallalorWx = "";
            CallalorPcMb = "";
            CallalorSjMb = "";
            CallalorPcLr = "";
            CallalorSjLr = "";
            CallalorTgYn = "";
            CallalorPcZMb = "";
            CallalorSjZMb = "";
            CallalorPlYn = "";
            CallalorSeoBt = "";
            CallalorSeoGjc = "";
            CallalorSeoMs = "";
            CallalorMlm = "";
            CallalorUrl = "";
            CallalorHtml = "";
            CallalorLmtOne = "";
            CallalorLmtTwo = "";
            CallalorLmtBnt = "";
            CallalorFbt = "";
            CallalorLmms = "";
            CallalorXcxYn = "";
            CallalorCj = "";
            CallalorZlmbl = "2";
            CallalorYymx = 1;
        }
        
        /// <summary>
        /// Fills this object from the row whose CallalorId matches the number taken from CallalorAllCs.
        /// If that number is not above zero, or no row matches, no query result is applied and
        /// every field keeps its current value.
        /// </summary>
        public void setFieldCallalorWzlm(string CallalorAllCs="0")
        {
            // The guard means the default "0", and any input that does not come out above zero,
            // never reaches the database.
            if (AldaRaFun.AldaRaGetNum(CallalorAllCs) > 0)
            {
                // The table name carries the prefix from AllVar.SjkQz(), so the same code serves
                // any configured prefix. For example, prefix "x_" and input "12" select from
                // x_CallalorWzlmwhere CallalorId=12.
                string CallalorAllSql = "select * from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorAllCs);
                using (DataTable CallalorListData = AldaRaData.GetDataTable(CallalorAllSql))
                {
                    if (CallalorListData.Rows.Count > 0)
                    {
                        // Only the first row is used. Any further rows with the same CallalorId are
                        // ignored.
                        DataRow Dr = CallalorListData.Rows[0];
                        getDataRow(Dr);

                    }
                }
            }
        }

        /// <summary>
        /// Copies every column by name, overwriting all fields. A column missing from the row
        /// throws ArgumentException, so the table must carry all of these columns. A DBNull value
        /// becomes an empty string through ToString.
        /// </summary>
        public void getDataRow(DataRow Dr)
        {
            CallalorId = Dr["CallalorId"].ToString();
            CallalorLb = Dr["CallalorLb"].ToString();
            CallalorMc = Dr["CallalorMc"].ToString();
            CallalorMs = Dr["CallalorMs"].ToString();
            CallalorPl = Dr["CallalorPl"].ToString();
            CallalorYn = Dr["CallalorYn"].ToString();
            CallalorSj = Dr["CallalorSj"].ToString();
            CallalorWx = Dr["CallalorWx"].ToString();
            CallalorPcMb = Dr["CallalorPcMb"].ToString();
            CallalorSjMb = Dr["CallalorSjMb"].ToString();
            CallalorPcLr = Dr["CallalorPcLr"].ToString();
            CallalorSjLr = Dr["CallalorSjLr"].ToString();
            CallalorTgYn = Dr["CallalorTgYn"].ToString();
            CallalorPcZMb = Dr["CallalorPcZMb"].ToString();
            CallalorSjZMb = Dr["CallalorSjZMb"].ToString();
            CallalorPlYn = Dr["CallalorPlYn"].ToString();
            CallalorSeoBt = Dr["CallalorSeoBt"].ToString();
            CallalorSeoGjc = Dr["CallalorSeoGjc"].ToString();
            CallalorSeoMs = Dr["CallalorSeoMs"].ToString();
            CallalorMlm = Dr["CallalorMlm"].ToString();
            CallalorUrl = Dr["CallalorUrl"].ToString();
            CallalorHtml = Dr["CallalorHtml"].ToString();
            CallalorLmtOne = Dr["CallalorLmtOne"].ToString();
            CallalorLmtTwo = Dr["CallalorLmtTwo"].ToString();
            CallalorLmtBnt = Dr["CallalorLmtBnt"].ToString();
            CallalorFbt = Dr["CallalorFbt"].ToString();
            CallalorLmms = Dr["CallalorLmms"].ToString();
            CallalorXcxYn = Dr["CallalorXcxYn"].ToString();
            CallalorCj = Dr["CallalorCj"].ToString();
            CallalorZlmbl = Dr["CallalorZlmbl"].ToString();
            // CallalorYymx is the only numeric field, so its value goes through AldaRaGetNum
            // instead of ToString.
            CallalorYymx = AldaRaFun.AldaRaGetNum(Dr["CallalorYymx"]);
        }
    }
}
