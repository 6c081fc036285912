using System;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;

/// <summary>
/// hdhcount.aspx, the counter the templates call from script tags: ?Lx=w&amp;Wzid= counts one view
/// of the article (CallalorDjs) and writes the count, Lx=xs writes it only, Lx=ck counts only;
/// ?wzid= opens the article's demo address (CallalorYswz) in a frame. The other calls
/// (cachedel, adminislogin, sendemail) get an empty answer.
/// </summary>
public class hdhcount : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int Wzid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Wzid"));
        string Table = AllVar.SjkQz() + "CallalorWzLr";
        string Lx = AldaRaFun.AldaRaRequest("Lx");
        if (Lx.Length == 0 && Wzid > 0)
        {
            string Yswz = AldaRaData.GetFieldValue("select CallalorYswz from " + Table + " where CallalorId=@p0", "CallalorYswz", Wzid);
            AldaRaFun.AldaRaOver("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><style>html,body,iframe{width:100%;height:100%;margin:0;border:0;}</style></head><body><iframe src=\"" + HttpUtility.HtmlAttributeEncode(Yswz) + "\"></iframe></body></html>");
        }
        Response.ContentType = "application/x-javascript";
        if (Wzid > 0 && (Lx == "w" || Lx == "ck"))
        {
            AldaRaData.ExecuteCmd("update " + Table + " set CallalorDjs=CallalorDjs+1 where CallalorId=@p0", Wzid);
        }
        if (Wzid > 0 && (Lx == "w" || Lx == "xs"))
        {
            AldaRaFun.AldaRaOver("document.write('" + AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue("select CallalorDjs from " + Table + " where CallalorId=@p0", "CallalorDjs", Wzid)) + "');");
        }
    }
}
