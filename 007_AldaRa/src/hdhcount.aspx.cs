using System;
using System.IO;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;

/// <summary>
/// hdhcount.aspx, the counter the templates call from script tags: ?Lx=w&amp;Wzid= counts one view
/// of the article (CallalorDjs) and writes the count, Lx=xs writes it only, Lx=ck counts only;
/// ?wzid= opens the article's demo address (CallalorYswz) in a frame. Lx=cachedel (the
/// deletecachedir label's frame) deletes the files of the encrypted folder setrDir older than Hcsj
/// seconds; Lx=adminislogin (the adminloginok label's script) sends a logged-in admin to the admin
/// pages; lx=sendemail (the sendemail label's frame) mails the default member template to js, a
/// member's user name or, with "@", an address.
/// </summary>
public class hdhcount : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int Wzid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Wzid"));
        string WzLr = AllVar.SjkQz() + "CallalorWzLr";
        string Lx = AldaRaFun.AldaRaRequest("Lx");
        if (Lx.Length == 0 && Wzid > 0)
        {
            string Yswz = AldaRaData.GetFieldValue("select CallalorYswz from " + WzLr + " where CallalorId=@p0", "CallalorYswz", Wzid);
            AldaRaFun.AldaRaOver("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><style>html,body,iframe{width:100%;height:100%;margin:0;border:0;}</style></head><body><iframe src=\"" + HttpUtility.HtmlAttributeEncode(Yswz) + "\"></iframe></body></html>");
        }
        if (Lx == "cachedel")
        {
            string Dir = AldaRaRsa.BeltedorJmDecrypt(AldaRaFun.AldaRaRequest("setrDir"), "ENCRYPTION_KEY_PLACEHOLDER");
            if (Dir.Length == 0)
            {
                Dir = AldaRaRsa.BeltedorJmDecrypt(AldaRaFun.AldaRaRequest("setrDir"), "YOUR_ENCRYPTION_KEY");
            }
            int Hcsj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Hcsj"));
            if (Dir.Length > 0 && Hcsj > 0 && Directory.Exists(Server.MapPath(Dir)))
            {
                foreach (string Wj in Directory.GetFiles(Server.MapPath(Dir)))
                {
                    if (File.GetLastWriteTime(Wj).AddSeconds(Hcsj) < DateTime.Now)
                    {
                        File.Delete(Wj);
                    }
                }
            }
            AldaRaFun.AldaRaOver("");
        }
        if (Lx == "sendemail")
        {
            string Js = AldaRaFun.AldaRaRequest("js");
            BrimeRix.HdhShare.HdhEmailSend.HdhEmailSendOk(Js, HdhStruct.GhNow(), Js.IndexOf("@") > -1 ? "1" : "0");
            AldaRaFun.AldaRaOver("");
        }
        Response.ContentType = "application/x-javascript";
        if (Lx == "adminislogin" && TalraRa.BeltedorModel.BeltedorGetFun.FunAdminLogin())
        {
            AldaRaFun.AldaRaOver("top.location.href='" + HdhStruct.GhNow().CallalorSsMl + "admin/';");
        }
        if (Wzid > 0 && (Lx == "w" || Lx == "ck"))
        {
            AldaRaData.ExecuteCmd("update " + WzLr + " set CallalorDjs=CallalorDjs+1 where CallalorId=@p0", Wzid);
        }
        if (Wzid > 0 && (Lx == "w" || Lx == "xs"))
        {
            AldaRaFun.AldaRaOver("document.write('" + AldaRaFun.AldaRaGetNum(AldaRaData.GetFieldValue("select CallalorDjs from " + WzLr + " where CallalorId=@p0", "CallalorDjs", Wzid)) + "');");
        }
    }
}
