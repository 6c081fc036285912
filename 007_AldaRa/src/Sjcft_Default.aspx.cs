/*
 * Writes one HTML line with a link that opens payRequest.aspx in a new window, as the way into the
 * payment request page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tenpay;
using AldaRa.AppCode;
using FennoNor;
using AldaRaSub;
using TalraRa;

public partial class Sjcft_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Write("页面跳转调用:</br>");
        Response.Write("<a target=\"_blank\" href=\"payRequest.aspx\">支付请求</a></br>");
    }
   
}
