/*
 * Serves as the callback endpoint for the platform named by the "lx" request value ("wx" or
 * "xzh"). Each platform has a row in CallalorGzjk holding an enabled flag and a token. While the
 * flag is not 'y', every request is treated as a verification handshake: the signature is checked
 * against the stored token, and on success the flag is set and echoStr is written back. Once
 * enabled, the page clears a session member that has no CallalorHysj row, records lx in the
 * session, and hands the raw body of POST requests to that platform's message handler.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using AldaRa.AppCode;
using System.IO;
using AldaRaSub;
using TalraRa;
using FennoNor;
using HdhApiWx = QuameNo.HdhApiWx;


public partial class m_api : System.Web.UI.Page
{
    BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();
    string Token = "token";

    /// <summary>
    /// Doubles every single quote so the value can sit inside a quoted SQL literal; null becomes an
    /// empty string, so O'Neil becomes O''Neil.
    /// </summary>
    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string HdhLx, HdhSql, HdhHqz;
        string HdhTemp = "";
        string HdhSign = "";
        HdhLx = AldaRaFun.AldaRaRequest("lx");
        System.Web.HttpContext.Current.Session[AllVar.SesGetPcSjDir] = AllVar.SysGetSjDir;
        //开启接口
        HdhSql = "select CallalorYn,CallalorToKen from " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSsPt='" + SqlText(HdhLx) + "'";
        HdhHqz = AldaRaData.GetFieldValue(HdhSql, "CallalorYn");
        // An empty result, which is what happens when no row exists for lx, also counts as not
        // enabled and so takes the handshake path.
        if (HdhHqz != "y")
        {
            // Replaces the field's default before the signature check, so verification always uses
            // the stored token.
            Token = AldaRaData.GetFieldValue(HdhSql, "CallalorToKen");
            HdhSign = HttpContext.Current.Request.QueryString["echoStr"];
            switch (HdhLx)
            {
                case "wx":
                    // Both the signature and a non-empty echoStr are required; otherwise nothing
                    // is written to the database or echoed, and the request just ends below.
                    if (HdhApiWx.CheckSignature(Token) && !string.IsNullOrEmpty(HdhSign))
                    {
                        // The CallalorYn<>'y' guard makes repeated handshakes leave an already
                        // enabled row untouched.
                        HdhSql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorYn='y' Where CallalorSsPt='" + SqlText(HdhLx) + "' and  CallalorYn<>'y'";
                        AldaRaData.ExecuteCmd(HdhSql);
                        AldaRaFun.AldaRaOver(HdhSign);
                    }
                    break;
                case "xzh":
                    string HdhMsgSignature = AldaRaSub.AldaRaFun.AldaRaRequest("strToken");
                    string HdhTimeStamp = AldaRaSub.AldaRaFun.AldaRaRequest("intTimeStamp");
                    string HdhNonce = AldaRaSub.AldaRaFun.AldaRaRequest("strNonce");
                    string HdhEncryptMsg = AldaRaSub.AldaRaFun.AldaRaRequest("strEncryptMsg");
                    if (HdhApiWx.CheckSignature(Token) && !string.IsNullOrEmpty(HdhSign))
                    {
                        HdhSql = "update " + AllVar.SjkQz() + "CallalorGzjk Set CallalorYn='y' Where CallalorSsPt='" + SqlText(HdhLx) + "' and  CallalorYn<>'y'";
                        AldaRaData.ExecuteCmd(HdhSql);
                        AldaRaFun.AldaRaOver(HdhSign);
                    }
                    break;
            }
            // Runs whether or not verification passed, and the return ensures a handshake request
            // never reaches message handling.
            HdhGetSub.CallalorEnd();
            return;
        }
        //END开启接口
        //清退未登陆会员
        if (AldaRaFun.FunGetSesVal(AllVar.SesMem).Trim().Length > 0)
        {
            HdhSql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + SqlText(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
            // A session member with no matching CallalorHysj row is reset to an empty string.
            if (AldaRaData.CountCmd(HdhSql) == 0)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, "");
            }
        }
        
        
        //END 清退未登陆会员
        System.Web.HttpContext.Current.Session[AllVar.Lx] = HdhLx;
        //API判断
        switch (HdhLx)
        {
            case "wx"://微信
                BeltedorToLabel.SetDefDir();
                // Only POST bodies are processed; any other method produces no output from this
                // method.
                if (Request.HttpMethod.ToLower() == "post")
                {
                    try
                    {
                        Stream MyStream = System.Web.HttpContext.Current.Request.InputStream;
                        // The buffer is sized from the whole input stream length, and the body is
                        // decoded as UTF-8.
                        byte[] MyData = new byte[MyStream.Length];
                        MyStream.Read(MyData, 0, (int)MyStream.Length);
                        HdhTemp = System.Text.Encoding.UTF8.GetString(MyData);
                        // An empty body is never passed to the handler.
                        if (!string.IsNullOrEmpty(HdhTemp))
                        {
                            HdhApiWx.ApiCallalorMsg(HdhTemp);
                        }
                    }
                    catch (Exception Ex)
                    {
                    }
                }
                break;
            case "xzh":
                BeltedorToLabel.SetDefDir();
                if (Request.HttpMethod.ToLower() == "post")
                {
                    try
                    {
                        Stream MyStream = System.Web.HttpContext.Current.Request.InputStream;
                        byte[] MyData = new byte[MyStream.Length];
                        MyStream.Read(MyData, 0, (int)MyStream.Length);
                        HdhTemp = System.Text.Encoding.UTF8.GetString(MyData);
                        if (!string.IsNullOrEmpty(HdhTemp))
                        {
                            HdhApiXzh.ApiCallalorMsg(HdhTemp);
                        }
                    }
                    catch (Exception Ex)
                    {
                    }
                }
                break;
        }
    }
    


}
