/*
 * Fills a BeltedorEnCallalorLrcs struct from the CallalorLrcs table by id.
 * setFieldFieldCallalorLrcs blanks all eleven properties, passes the id through AldaRaGetNum and
 * back to text, and queries only when that text is not "0". It copies each column with ToString.
 */
using System;
using System.Linq;
using AldaRaSub;
using FennoNor;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// The fill method changes this instance in place, so calling it on a copy of the struct leaves
    /// the original variable unchanged.
    /// </summary>
    public struct BeltedorEnCallalorLrcs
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
            this.CallalorId = "";
            this.CallalorLrid = "";
            this.CallalorXmm = "";
            this.CallalorXmz = "";
            this.CallalorLjdz = "";
            this.CallalorTp1 = "";
            this.CallalorTp2 = "";
            this.CallalorPl = "";
            this.CallalorLmh = "";
            this.CallalorDlb = "";
            this.CallalorLb = "";
            // The id is replaced with the text form of AldaRaGetNum's result. Both the skip check
            // and the SQL below use that normalised value.
            id = AldaRaSub.AldaRaFun.AldaRaGetNum(id).ToString();
            // The comparison is on text, so only a result that prints exactly as "0" skips the
            // query.
            if (!id.Equals("0"))
            {
                string SqlCallalorLrcs = "select * from " + AllVar.SjkQz() + "CallalorLrcs where CallalorId=" + id;
                using (System.Data.DataTable dtCallalorLrcs = FennoNor.AldaRaData.GetDataTable(SqlCallalorLrcs))
                    {
                        // Every returned row overwrites all properties in turn, so if several rows
                        // came back the last one's values remain. With no rows, all properties
                        // stay empty strings.
                        foreach (System.Data.DataRow dr in dtCallalorLrcs.Rows)
                        {
                            this.CallalorId = dr["CallalorId"].ToString();
                            this.CallalorLrid = dr["CallalorLrid"].ToString();
                            this.CallalorXmm = dr["CallalorXmm"].ToString();
                            this.CallalorXmz = dr["CallalorXmz"].ToString();
                            this.CallalorLjdz = dr["CallalorLjdz"].ToString();
                            this.CallalorTp1 = dr["CallalorTp1"].ToString();
                            this.CallalorTp2 = dr["CallalorTp2"].ToString();
                            this.CallalorPl = dr["CallalorPl"].ToString();
                            this.CallalorLmh = dr["CallalorLmh"].ToString();
                            this.CallalorDlb = dr["CallalorDlb"].ToString();
                            this.CallalorLb = dr["CallalorLb"].ToString();
                        }
                    }
                
            }
   

        }

    }
}
