/*
 * Maps one row of the prefixed CallalorWzlb table onto twenty-two string properties.
 * setFieldCallalorWzlb turns its argument into a number, selects by that id and passes the first
 * returned row to getDataRow, which copies every column by name. getDataRow can also be given a
 * row fetched elsewhere, in which case no query runs. Between construction and a successful load
 * the object holds only empty strings.
 */
using System.Data;
using System.Linq;
using FennoNor;
using AldaRaSub;


namespace TalraRa.PrivaNix
{
    /// <summary>
    /// Holds one row of the CallalorWzlb table as strings. Unlike the other two entities, every
    /// default here is an empty string, including CallalorId.
    /// </summary>
    public class BeltedorEnCallalorWzlb
    {
        /// <summary>
        /// Within this class only getDataRow changes this property. setFieldCallalorWzlb never
        /// reads it and queries by the number parsed from its own argument instead.
        /// </summary>
        public string CallalorId { get; set; }
        public string CallalorMc { get; set; }
        public string CallalorPl { get; set; }
        public string CallalorHy { get; set; }
        public string CallalorSj { get; set; }
        public string CallalorDh { get; set; }
        public string CallalorDlb { get; set; }
        public string CallalorPcMb { get; set; }
        public string CallalorSjMb { get; set; }
        public string CallalorSeoBt { get; set; }
        public string CallalorSeoGjc { get; set; }
        public string CallalorSeoMs { get; set; }
        public string CallalorMlm { get; set; }
        public string CallalorUrl { get; set; }
        public string CallalorHtml { get; set; }
        public string CallalorYn { get; set; }

        public string CallalorLmtOne { get; set; }
        public string CallalorLmtTwo { get; set; }
        public string CallalorLmtBnt { get; set; }
        public string CallalorFbt { get; set; }
        public string CallalorLmms { get; set; }
        public string CallalorXcxYn { get; set; }
        /// <summary>
        /// Every property is set here, so none is null on a new object, and string methods can be
        /// called on an unloaded instance without a NullReferenceException.
        /// </summary>
        public BeltedorEnCallalorWzlb()
        {
            CallalorId = "";
            CallalorMc = "";
            CallalorPl = "";
            CallalorHy = "";
            CallalorSj = "";
            CallalorDh = "";
            CallalorDlb = "";
            CallalorPcMb = "";
            CallalorSjMb = "";
            CallalorSeoBt = "";
            CallalorSeoGjc = "";
            CallalorSeoMs = "";
            CallalorMlm = "";
            CallalorUrl = "";
            CallalorHtml = "";
            CallalorYn = "";
            CallalorLmtOne = "";
            CallalorLmtTwo = "";
            CallalorLmtBnt = "";
            CallalorFbt = "";
            CallalorLmms = "";
            CallalorXcxYn = "";
        }
        /// <summary>
        /// Loads the row whose CallalorId equals the number taken from CallalorLb. Inputs that do not
        /// come out above zero skip the query and leave the fields as they are.
        /// </summary>
        public void setFieldCallalorWzlb(string CallalorLb="0")
        {
            // The input goes through AldaRaGetNum here and again when the statement is built, so
            // the query text holds that number rather than the raw string.
            if (AldaRaFun.AldaRaGetNum(CallalorLb) > 0)
            {
                // The table name is built from the AllVar.SjkQz() prefix followed by CallalorWzlb.
                string CallalorAllSql = "select * from " + AllVar.SjkQz() + "CallalorWzlb where CallalorId=" + AldaRaFun.AldaRaGetNum(CallalorLb);
                // The table is disposed when the block ends, and by then getDataRow has copied
                // each value out as a string.
                using (DataTable CallalorListData = AldaRaData.GetDataTable(CallalorAllSql))
                {
                    // A missing match raises no error and changes nothing. On a fresh instance, an
                    // empty CallalorId afterwards is the only sign that no row was found.
                    if (CallalorListData.Rows.Count > 0)
                    {
                        // Any further rows with the same CallalorId are ignored.
                        DataRow Dr = CallalorListData.Rows[0];
                        getDataRow(Dr);

                    }
                }
            }
        }

        public void getDataRow(DataRow Dr)
        {
            // All 22 columns are read by name, so a row lacking any of them makes the indexer
            // throw ArgumentException. A DBNull value becomes an empty string through
            // DBNull.ToString.
            CallalorId = Dr["CallalorId"].ToString();
            CallalorMc = Dr["CallalorMc"].ToString();
            CallalorPl = Dr["CallalorPl"].ToString();
            CallalorHy = Dr["CallalorHy"].ToString();
            CallalorSj = Dr["CallalorSj"].ToString();
            CallalorDh = Dr["CallalorDh"].ToString();
            CallalorDlb = Dr["CallalorDlb"].ToString();
            CallalorPcMb = Dr["CallalorPcMb"].ToString();
            CallalorSjMb = Dr["CallalorSjMb"].ToString();
            CallalorSeoBt = Dr["CallalorSeoBt"].ToString();
            CallalorSeoGjc = Dr["CallalorSeoGjc"].ToString();
            CallalorSeoMs = Dr["CallalorSeoMs"].ToString();
            CallalorMlm = Dr["CallalorMlm"].ToString();
            CallalorUrl = Dr["CallalorUrl"].ToString();
            CallalorHtml = Dr["CallalorHtml"].ToString();
            CallalorYn = Dr["CallalorYn"].ToString();
            CallalorLmtOne = Dr["CallalorLmtOne"].ToString();
            CallalorLmtTwo = Dr["CallalorLmtTwo"].ToString();
            CallalorLmtBnt = Dr["CallalorLmtBnt"].ToString();
            CallalorFbt = Dr["CallalorFbt"].ToString();
            CallalorLmms = Dr["CallalorLmms"].ToString();
            CallalorXcxYn = Dr["CallalorXcxYn"].ToString();
        }
    }
}
