/*
 * Holds one row of the CallalorTagsLr table as sixteen string properties. The constructor fills
 * every property with a starting value, setValue overwrites them from the database row matching an
 * id, and requestValue overwrites them from request values of the same names. Both loaders assign
 * through AldaRaFun.AldaRaObjectToString, so every property stays a string whatever the source
 * type.
 */
using System.Linq;
using System.Data;
using System.Data.OleDb;
using FennoNor;
using AldaRaSub;
using System.Data.SqlClient;

namespace TalraRa.PrivaNix
{
  /// <summary>
  /// Mutable holder; each property name matches both a table column read in setValue and a request
  /// key read in requestValue, so renaming one means renaming it in all three places.
  /// </summary>
  public class HdhEnCallalorTagsLr
  {

    /// <summary>
    /// Kept as a string here although setValue parses its argument to a long before querying.
    /// </summary>
    public string CallalorId
    {
      set;
      get;
    }
    public string CallalorSsfl
    {
      set;
      get;
    }
    public string CallalorGjcmc
    {
      set;
      get;
    }
    public string CallalorGjcys
    {
      set;
      get;
    }
    public string CallalorDkfs
    {
      set;
      get;
    }
    public string CallalorZxfs
    {
      set;
      get;
    }
    public string CallalorZxdz
    {
      set;
      get;
    }
    public string CallalorSslx
    {
      set;
      get;
    }
    public string CallalorThsj
    {
      set;
      get;
    }
    public string CallalorKqzt
    {
      set;
      get;
    }
    public string CallalorSxsj
    {
      set;
      get;
    }
    public string CallalorDjzs
    {
      set;
      get;
    }
    public string CallalorSszs
    {
      set;
      get;
    }
    public string CallalorCode
    {
      set;
      get;
    }
    public string CallalorNlbt
    {
      set;
      get;
    }
    public string CallalorSzm
    {
      set;
      get;
    }

    /// <summary>
    /// Defaults for a new record: black colour, CallalorDkfs and CallalorSslx "2", CallalorZxfs "1",
    /// CallalorSzm "_", and CallalorId "0".
    /// </summary>
    public HdhEnCallalorTagsLr()
    {
      CallalorId = "0";
      // All sixteen properties are assigned here, so a freshly built object has no null property
      // before any loader runs.
      CallalorSsfl = "";
      CallalorGjcmc = "";
      CallalorGjcys = "#000000";
      CallalorDkfs = "2";
      CallalorSslx = "2";
      CallalorZxdz = "";
      CallalorThsj = "";
      CallalorKqzt = "";
      CallalorSxsj = "";
      CallalorDjzs = "";
      CallalorSszs = "";
      CallalorCode = "";
      CallalorZxfs = "1";
      CallalorNlbt = "";
      CallalorSzm = "_";
    }
    /// <summary>
    /// Loads the record whose CallalorId equals Id. Column names must match the property names
    /// exactly.
    /// </summary>
    public void setValue(string Id="0")
    {
      string callalorChildrenSql="";
      long callalorIdValue;
      // A non-numeric or empty Id fails to parse and leaves the value at 0, so the query then
      // looks up CallalorId=0.
      long.TryParse(Id, out callalorIdValue);
      // The table name is the prefix returned by AllVar.SjkQz() joined to "CallalorTagsLr", and
      // only the parsed long is concatenated into the text, never the raw Id string.
      callalorChildrenSql = "select * from " + AllVar.SjkQz() + "CallalorTagsLr where CallalorId=" + callalorIdValue;
      // The using block disposes the DataTable once its values have been copied into the
      // properties.
      using (DataTable callalorChildrenDt = AldaRaData.GetDataTable(callalorChildrenSql))
      {
        // When no row matches, nothing is assigned and the object keeps its current values, either
        // the constructor defaults or whatever an earlier load set.
        if (callalorChildrenDt.Rows.Count > 0)
        {
          // If more than one row matches, each row overwrites the properties in turn, so the
          // values of the last row returned are the ones kept.
          foreach (DataRow callalorChildren in callalorChildrenDt.Rows)
          {
            CallalorId = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorId"]);
            CallalorSsfl = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorSsfl"]);
            CallalorGjcmc = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorGjcmc"]);
            CallalorGjcys = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorGjcys"]);
            CallalorDkfs = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorDkfs"]);
            CallalorSslx = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorSslx"]);
            CallalorZxfs = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorZxfs"]);
            CallalorZxdz = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorZxdz"]);
            CallalorThsj = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorThsj"]);
            CallalorKqzt = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorKqzt"]);
            CallalorSxsj = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorSxsj"]);
            CallalorDjzs = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorDjzs"]);
            CallalorSszs = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorSszs"]);
            CallalorCode = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorCode"]);
            CallalorNlbt = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorNlbt"]);
            CallalorSzm = AldaRaFun.AldaRaObjectToString(callalorChildren["CallalorSzm"]);
          }
        }
      }
    }
    /// <summary>
    /// Overwrites every property from the incoming request, looking each one up by its own property
    /// name; unlike setValue, it never falls back to the previous values, so a missing key replaces
    /// the value with whatever AldaRaObjectToString returns for it.
    /// </summary>
    public void requestValue()
    {
      // The id is copied as text with no numeric parsing, so a non-numeric value stays as given
      // until it is passed to setValue.
      CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorId"));
      CallalorSsfl = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSsfl"));
      CallalorGjcmc = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjcmc"));
      CallalorGjcys = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorGjcys"));
      CallalorDkfs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDkfs"));
      CallalorSslx = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSslx"));
      CallalorZxfs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorZxfs"));
      CallalorZxdz = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorZxdz"));
      CallalorThsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorThsj"));
      CallalorKqzt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorKqzt"));
      CallalorSxsj = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSxsj"));
      CallalorDjzs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorDjzs"));
      CallalorSszs = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSszs"));
      CallalorCode = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorCode"));
      CallalorNlbt = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorNlbt"));
      CallalorSzm = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaRequest("CallalorSzm"));
    }
  }
}
