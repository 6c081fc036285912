/*
 * Loads one CallalorLrcs row into a struct of strings, keyed by the numeric form of an id string.
 * setFieldFieldCallalorLrcs clears every property, skips the database when the id parses to zero,
 * and otherwise copies each column of the matching row into the property of the same name.
 */
using System;
using System.Linq;
using TalraRa;
using FennoNor;
using AldaRaSub;
using System.Data;
namespace AldaRa.AppCode.AppStruct
{
    /// <summary>
    /// Holds one extra article field row, from the CallalorLrcs table.
    /// </summary>
    public struct FieldCallalorLrcs
    {
        public string CallalorId { get; set; }
        public string CallalorLrid { get; set; }
        public string CallalorXmm { get; set; }
        public string CallalorXmz { get; set; }
        public string CallalorLjdz { get; set; }
        public string CallalorTp1 { get; set; }
        public string CallalorTp2 { get; set; }
        public string CallalorPl { get; set; }
        public string CallalorLmh { get; set; }
        public string CallalorDlb { get; set; }
        public string CallalorLb { get; set; }
        public void setFieldFieldCallalorLrcs(string id = "0")
        {
            // Clearing first means that an id of zero, or an id with no row, leaves every property
            // empty rather than holding values from an earlier call.
            CallalorId = "";
            CallalorLrid = "";
            CallalorXmm = "";
            CallalorXmz = "";
            CallalorLjdz = "";
            CallalorTp1 = "";
            CallalorTp2 = "";
            CallalorPl = "";
            CallalorLmh = "";
            CallalorDlb = "";
            CallalorLb = "";
            // The id is rewritten as the text of its parsed number, so the zero check below and
            // the query both use that same text.
            id = AldaRaFun.AldaRaGetNum(id).ToString();
            if (!id.Equals("0"))
            {
                string SqlStr = "select * from " + AllVar.SjkQz() + "CallalorLrcs where CallalorId=" + id;
                using (DataTable Dt = AldaRaData.GetDataTable(SqlStr))
                {
                    // Every matching row is copied in turn, so with duplicate ids the last row
                    // read wins. ToString on a DBNull column gives an empty string.
                    foreach (DataRow Dr in Dt.Rows)
                    {
                        CallalorId = Dr["CallalorId"].ToString();
                        CallalorLrid = Dr["CallalorLrid"].ToString();
                        CallalorXmm = Dr["CallalorXmm"].ToString();
                        CallalorXmz = Dr["CallalorXmz"].ToString();
                        CallalorLjdz = Dr["CallalorLjdz"].ToString();
                        CallalorTp1 = Dr["CallalorTp1"].ToString();
                        CallalorTp2 = Dr["CallalorTp2"].ToString();
                        CallalorPl = Dr["CallalorPl"].ToString();
                        CallalorLmh = Dr["CallalorLmh"].ToString();
                        CallalorDlb = Dr["CallalorDlb"].ToString();
                        CallalorLb = Dr["CallalorLb"].ToString();
                    }
                }
            }
        }
    }
}
