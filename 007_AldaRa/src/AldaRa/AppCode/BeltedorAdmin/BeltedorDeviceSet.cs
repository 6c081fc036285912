/*
 * Loads either a device category or a device record by id into string properties, one method per
 * table. The two groups of properties are filled independently, and nothing is written back. Each
 * id passes through AldaRaGetNum before it is concatenated into the query, so the default "0" is
 * the id searched when none is given.
 */
namespace AldaRa.AppCode.BeltedorAdmin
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
    /// Holds one category row, read from the CallalorScLb table, and a set of device fields, read
    /// from the CallalorSbgl table.
    /// </summary>
    public class BeltedorDeviceSet
    {
        /// <summary>
        /// BeltedorSbflId through BeltedorSbflPl are filled only by BeltedorSetValueLb and stay
        /// null until then.
        /// </summary>
        public string BeltedorSbflId { get; set; }

        public string BeltedorSbflMc { get; set; }

        public string BeltedorSbflBm { get; set; }

        public string BeltedorSbflPl { get; set; }

        /// <summary>
        /// Copies CallalorId, CallalorMc, CallalorBm and CallalorPl from the matching row. With no
        /// match the properties keep their values, and if several rows matched, the last one would
        /// win.
        /// </summary>
        public void BeltedorSetValueLb(string BeltedorId = "0")
        {
            string Sql = "";
            Sql = "select * from " + AllVar.SjkQz() + "CallalorScLb where CallalorId=" + AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorId).ToString();
            var CategoryTable = AldaRaData.GetDataTable(Sql);
            try
            {
                foreach (DataRow _Dr in CategoryTable.Rows)
                {
                    this.BeltedorSbflId = _Dr["CallalorId"].ToString();
                    this.BeltedorSbflMc = _Dr["CallalorMc"].ToString();
                    this.BeltedorSbflBm = _Dr["CallalorBm"].ToString();
                    this.BeltedorSbflPl = _Dr["CallalorPl"].ToString();
                }
            }
            finally
            {
                if (CategoryTable != null)
                {
                    CategoryTable.Dispose();
                }
            }
        }

        /// <summary>
        /// These properties are filled only by BeltedorSetValueLr, and none holds the CallalorZt
        /// column that the device admin page edits.
        /// </summary>
        public string CallalorId { get; set; }

        public string CallalorLb { get; set; }

        public string CallalorMc { get; set; }

        public string CallalorQy { get; set; }

        public string CallalorBh { get; set; }

        public string CallalorIp { get; set; }

        public string CallalorDk { get; set; }

        public string CallalorZj { get; set; }

        public string CallalorFs { get; set; }

        public string CallalorBj { get; set; }

        /// <summary>
        /// CallalorRq is read back here, although the admin page's insert and update never set it.
        /// </summary>
        public string CallalorRq { get; set; }

        /// <summary>
        /// Looks up the CallalorSbgl table by Id and assigns each column to its property.
        /// </summary>
        public void BeltedorSetValueLr(string BeltedorId = "0")
        {
            string Sql = "";
            Sql = "select * from " + AllVar.SjkQz() + "CallalorSbgl where CallalorId=" + AldaRaSub.AldaRaFun.AldaRaGetNum(BeltedorId).ToString();
            var RecordTable = AldaRaData.GetDataTable(Sql);
            try
            {
                // Same loop as BeltedorSetValueLb: no match leaves every property unchanged, and
                // the last of several rows wins.
                foreach (DataRow _Dr in RecordTable.Rows)
                {
                    this.CallalorId = _Dr["CallalorId"].ToString();
                    this.CallalorLb = _Dr["CallalorLb"].ToString();
                    this.CallalorMc = _Dr["CallalorMc"].ToString();
                    this.CallalorQy = _Dr["CallalorQy"].ToString();
                    this.CallalorBh = _Dr["CallalorBh"].ToString();
                    this.CallalorIp = _Dr["CallalorIp"].ToString();
                    this.CallalorDk = _Dr["CallalorDk"].ToString();
                    this.CallalorZj = _Dr["CallalorZj"].ToString();
                    this.CallalorFs = _Dr["CallalorFs"].ToString();
                    this.CallalorBj = _Dr["CallalorBj"].ToString();
                    this.CallalorRq = _Dr["CallalorRq"].ToString();
                }
            }
            finally
            {
                if (RecordTable != null)
                {
                    RecordTable.Dispose();
                }
            }
        }
    }

}
