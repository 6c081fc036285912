/*
 * Exports one activity's sign-up records, chosen by the AmId request value, to an Excel file when
 * the Hlx request value is "cjhd". Each code in the activity's AmSignField setting adds one
 * column. Two enums map each code to a source column and its header. Both the SQL select list and
 * the comma-separated header list are built from these before the table goes to the exporter.
 */
using System;
using System.Web;
using AldaRa.AppCode;
using AldaRa.AppCode.AppWhd;
using FennoNor;
using TalraRa;
using AldaRaSub;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace AldaRa.Admin
{
    public partial class hdhshare : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Runs before the request is read, so the check comes ahead of any export.
            new GetBeltedor().AdminIsOk();
            string callalorHlx = AldaRaFun.AldaRaRequest("Hlx");
            // Any Hlx other than "cjhd" falls through, and the page does nothing further.
            switch (callalorHlx)
            {
                case "cjhd":
                    //动态表头和表数据源
                    int msg = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("AmId"));
                    string donformAmid = msg.ToString();
                    BeltedorWhdBasic Basic = new BeltedorWhdBasic();
                    // Loads the activity so that FHdfb can be read on the next line.
                    Basic.SetActiveValue(donformAmid);
                    string donformSignField = Basic.FHdfb.AmSignField;
                    string strSql = "select AsName as 昵称,AmSignIn as 签到时,AmSignOut as 签退时间,AmSignTime as 报名时间";
                    StringBuilder activeField = new StringBuilder();
                    activeField.Append("昵称");
                    if (donformSignField.Trim().Length > 0)
                    {
                        // Strips the first and last character, then splits on '|': "|3|7|" becomes
                        // "3|7", which gives the codes 3 and 7.
                        donformSignField = donformSignField.Remove(0, 1);
                        donformSignField = donformSignField.Remove(donformSignField.Length - 1, 1);
                        string[] arrgetaddress = donformSignField.Split('|');
                        for (int i = 0; i < arrgetaddress.Length; i++)
                        {
                            activeField.Append("," + Enum.GetName(typeof(BeltedorEnumField.BeltedorActiveFileName), AldaRaFun.AldaRaGetNum(arrgetaddress[i])));
                            // The value enum names the source column, and the name enum gives its
                            // alias.
                            strSql = strSql + "," + Enum.GetName(typeof(BeltedorEnumField.BeltedorActiveFileValue), AldaRaFun.AldaRaGetNum(arrgetaddress[i])) + " as " + Enum.GetName(typeof(BeltedorEnumField.BeltedorActiveFileName), AldaRaFun.AldaRaGetNum(arrgetaddress[i]));
                        }
                    }
                    activeField.Append(",签到时,签退时间,报名时间");
                    strSql = strSql + " from " + AllVar.SjkQz() + "CallalorHdfbSign where Amid=" + donformAmid;
                    using (DataTable dt = FennoNor.AldaRaData.GetDataTable(strSql))
                    {
                        AldaRaDataOut.ToOutExcelFile(dt, activeField.ToString());
                    }

                    // Ends the response so that no page markup follows the exported file.
                    HttpContext.Current.Response.End();

                    break;

            }
        }
    }
}
