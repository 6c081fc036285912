/*
 * Defines two structs made only of string properties, and gives BeltedorEnCallalorGgLr two ways to
 * fill itself. setFieldCallalorGgLr loads one record by id from the table named AllVar.SjkQz()
 * plus CallalorGglr. requestValue fills the record from request values read through
 * AldaRaFun.AldaRaRequest. Both are struct methods, so they change the instance they are called
 * on. Calling one on a copy, such as a value read from a property or taken from a collection
 * element, leaves the original unchanged. Neither method sets CallalorId from its source, so a
 * caller that needs the id after loading has to assign it itself.
 */
using System.Linq;
using System.Web;
using System.Data;

using AldaRaSub;
using FennoNor;

namespace TalraRa.PrivaNix
{
    /// <summary>
    /// Holds nine string columns and has no loading code here. A default or newly constructed
    /// instance has every property null, since a struct's string auto-properties start as null.
    /// </summary>
    public struct BeltedorEnCallalorGgLb
    {
        public string CallalorId { get; set; }
        public string CallalorDlb { get; set; }
        public string CallalorDh { get; set; }
        public string CallalorMc { get; set; }
        public string CallalorPl { get; set; }
        public string CallalorWyh { get; set; }
        public string CallalorSl { get; set; }
        public string CallalorLx { get; set; }
        public string CallalorYnSc { get; set; }
    }

    /// <summary>
    /// A new instance likewise starts with all twenty properties null. Only after
    /// setFieldCallalorGgLr do they become empty strings, so a test for null and a test for "" give
    /// different answers before and after a load.
    /// </summary>
    public struct BeltedorEnCallalorGgLr
    {
        public string CallalorId { get; set; }
        public string CallalorLb { get; set; }
        public string CallalorWz { get; set; }
        public string CallalorMc { get; set; }
        public string CallalorWj { get; set; }
        public string CallalorWjTwo { get; set; }
        public string CallalorSm { get; set; }
        public string CallalorPl { get; set; }
        public string CallalorWyh { get; set; }
        public string CallalorLx { get; set; }
        public string CallalorFbt { get; set; }
        public string CallalorLjmc { get; set; }
        public string CallalorWjThr { get; set; }
        public string CallalorWjFor { get; set; }
        public string CallalorXzOne { get; set; }
        public string CallalorXzTwo { get; set; }
        public string CallalorXzThr { get; set; }
        public string CallalorSp { get; set; }
        public string CallalorWzzb { get; set; }
        public string CallalorXxdz { get; set; }
        /// <summary>
        /// Resets every property to an empty string, then fills all but CallalorId from the first
        /// row whose CallalorId matches id. When no row matches, all stay empty. id defaults to
        /// "0".
        /// </summary>
        public void setFieldCallalorGgLr(string id = "0")
        {
            // Clearing first means a second call whose id finds no row does not keep the previous
            // record's values. Without it, a failed lookup would hand back stale data from the
            // last load.
            this.CallalorId = "";
            this.CallalorLb = "";
            this.CallalorWz = "";
            this.CallalorMc = "";
            this.CallalorWj = "";
            this.CallalorWjTwo = "";
            this.CallalorSm = "";
            this.CallalorPl = "";
            this.CallalorWyh = "";
            this.CallalorLx = "";
            this.CallalorFbt = "";
            this.CallalorLjmc = "";
            this.CallalorWjThr = "";
            this.CallalorWjFor = "";
            this.CallalorXzOne = "";
            this.CallalorXzTwo = "";
            this.CallalorXzThr = "";
            this.CallalorSp = "";
            this.CallalorWzzb = "";
            this.CallalorXxdz = "";
            // id is replaced by the string form of AldaRaGetNum's result, and that text is
            // what goes into the query.
            id = AldaRaFun.AldaRaGetNum(id).ToString();
            // The table name is AllVar.SjkQz() followed by CallalorGglr, and the DataTable is
            // disposed when the block ends.
            using (DataTable htTable = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorGglr where CallalorId=" + id))
            {
                // Reading Rows[0] from an empty table would throw, so this check is what turns an
                // unmatched id into the all-empty result.
                if (htTable.Rows.Count > 0)
                {
                    // Each column is looked up by name, so a column renamed or dropped from the
                    // table makes the DataRow indexer throw an ArgumentException here rather than
                    // give an empty value.
                    DataRow htRow = htTable.Rows[0];
                    this.CallalorLb = AldaRaFun.AldaRaObjectToString(htRow["CallalorLb"]);
                    this.CallalorWz = AldaRaFun.AldaRaObjectToString(htRow["CallalorWz"]);
                    this.CallalorMc = AldaRaFun.AldaRaObjectToString(htRow["CallalorMc"]);
                    this.CallalorWj = AldaRaFun.AldaRaObjectToString(htRow["CallalorWj"]);
                    this.CallalorWjTwo = AldaRaFun.AldaRaObjectToString(htRow["CallalorWjTwo"]);
                    this.CallalorSm = AldaRaFun.AldaRaObjectToString(htRow["CallalorSm"]);
                    this.CallalorPl = AldaRaFun.AldaRaObjectToString(htRow["CallalorPl"]);
                    this.CallalorWyh = AldaRaFun.AldaRaObjectToString(htRow["CallalorWyh"]);
                    this.CallalorLx = AldaRaFun.AldaRaObjectToString(htRow["CallalorLx"]);
                    this.CallalorFbt = AldaRaFun.AldaRaObjectToString(htRow["CallalorFbt"]);
                    this.CallalorLjmc = AldaRaFun.AldaRaObjectToString(htRow["CallalorLjmc"]);
                    this.CallalorWjThr = AldaRaFun.AldaRaObjectToString(htRow["CallalorWjThr"]);
                    this.CallalorWjFor = AldaRaFun.AldaRaObjectToString(htRow["CallalorWjFor"]);
                    this.CallalorXzOne = AldaRaFun.AldaRaObjectToString(htRow["CallalorXzOne"]);
                    this.CallalorXzTwo = AldaRaFun.AldaRaObjectToString(htRow["CallalorXzTwo"]);
                    this.CallalorXzThr = AldaRaFun.AldaRaObjectToString(htRow["CallalorXzThr"]);
                    this.CallalorSp = AldaRaFun.AldaRaObjectToString(htRow["CallalorSp"]);
                    this.CallalorWzzb = AldaRaFun.AldaRaObjectToString(htRow["CallalorWzzb"]);
                    this.CallalorXxdz = AldaRaFun.AldaRaObjectToString(htRow["CallalorXxdz"]);
                }
            }
        }
        /// <summary>
        /// Overwrites every property except CallalorId, which keeps whatever it held. CallalorLb,
        /// CallalorPl, CallalorWyh, CallalorLx and CallalorWzzb are taken as sent; every other
        /// field first passes through AldaRaReplaceHtml with 0.
        /// </summary>
        public void requestValue()
        {
            // Values are read from the request one name at a time, using the same names as the
            // columns in setFieldCallalorGgLr. Calling this after a load therefore replaces the
            // loaded values with what the request holds rather than merging the two.
            this.CallalorLb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLb"));
            this.CallalorWz = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWz")), 0);
            this.CallalorMc = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorMc")), 0);
            this.CallalorWj = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWj")), 0);
            this.CallalorWjTwo = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWjTwo")), 0);
            this.CallalorSm = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSm")), 0);
            // These three stay strings with no numeric conversion, unlike the id in
            // setFieldCallalorGgLr, which passes through AldaRaGetNum before use.
            this.CallalorPl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorPl"));
            this.CallalorWyh = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWyh"));
            this.CallalorLx = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLx"));
            this.CallalorFbt = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorFbt")), 0);
            this.CallalorLjmc = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorLjmc")), 0);
            this.CallalorWjThr = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWjThr")), 0);
            this.CallalorWjFor = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWjFor")), 0);
            this.CallalorXzOne = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXzOne")), 0);
            this.CallalorXzTwo = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXzTwo")), 0);
            this.CallalorXzThr = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXzThr")), 0);
            this.CallalorSp = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSp")), 0);
            this.CallalorWzzb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorWzzb"));
            // A property added to the struct needs its own line here and in setFieldCallalorGgLr.
            // Otherwise this method leaves it at its previous value and a load leaves it empty.
            this.CallalorXxdz = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorXxdz")), 0);
        }
    }
}
