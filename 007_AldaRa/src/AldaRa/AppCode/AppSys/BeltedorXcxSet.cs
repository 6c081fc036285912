namespace AldaRa.AppCode.AppSys
{
    using FennoNor;
    using TalraRa;
    using System.Data;
    using System.Data.SqlClient;
    using System.Security;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;

    /// <summary>
    /// Holds one settings row read from the CallalorXcxjk table; every field stays an empty string
    /// until SetValue finds a row.
    /// </summary>
    public class BeltedorXcxSet
    {
        public string CallalorMc = "";
        public string CallalorLogo = "";
        public string CallalorJhlp = "";
        public string CallalorAppId = "";
        public string CallalorAppMy = "";
        public string CallalorXcxLx = "";
        public string CallalorYesNo = "";
        public string CallalorEwm = "";
        public string CallalorTszt = "";
        public string CallalorWz = "";
        public string CallalorToken = "";
        public string CallalorJmmy = "";
        public string CallalorJmfs = "";
        public string CallalorSjcs = "";
        public string CallalorMbdh = "";

        /// <summary>
        /// Loads the single settings row whose CallalorLx is 1; if no row matches, the fields keep
        /// their current values.
        /// </summary>
        public void SetValue()
        {
            string Sql = "";
            DataTable Dt;
            DataRow Dr;
            // CallalorLx is selected but has no field to go into, so it only serves the filter.
            Sql = "select CallalorMc,CallalorLogo,CallalorLx,CallalorJhlp,CallalorAppId,CallalorAppMy,CallalorXcxLx,CallalorYesNo,CallalorEwm,CallalorTszt,CallalorWz,CallalorToken,CallalorJmmy,CallalorJmfs,CallalorSjcs,CallalorMbdh from " + AllVar.SjkQz() + "CallalorXcxjk where CallalorLx=" + 1.ToString();
            Dt = AldaRaData.GetDataTable(Sql);
            try
            {
                // Only the first row is read, so more than one row with CallalorLx 1 leaves the
                // others ignored.
                if (Dt.Rows.Count > 0)
                {
                    Dr = Dt.Rows[0];
                    this.CallalorMc = Dr["CallalorMc"].ToString();
                    this.CallalorLogo = Dr["CallalorLogo"].ToString();
                    this.CallalorJhlp = Dr["CallalorJhlp"].ToString();
                    this.CallalorAppId = Dr["CallalorAppId"].ToString();
                    this.CallalorAppMy = Dr["CallalorAppMy"].ToString();
                    this.CallalorXcxLx = Dr["CallalorXcxLx"].ToString();
                    this.CallalorYesNo = Dr["CallalorYesNo"].ToString();
                    this.CallalorEwm = Dr["CallalorEwm"].ToString();
                    this.CallalorTszt = Dr["CallalorTszt"].ToString();
                    this.CallalorWz = Dr["CallalorWz"].ToString();
                    this.CallalorToken = Dr["CallalorToken"].ToString();
                    this.CallalorJmmy = Dr["CallalorJmmy"].ToString();
                    this.CallalorJmfs = Dr["CallalorJmfs"].ToString();
                    this.CallalorSjcs = Dr["CallalorSjcs"].ToString();
                    this.CallalorMbdh = Dr["CallalorMbdh"].ToString();
                }
            }
            finally
            {
                if (Dt != null)
                {
                    Dt.Dispose();
                }
            }
        }
    }

}
