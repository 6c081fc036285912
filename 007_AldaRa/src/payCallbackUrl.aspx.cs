/*
 * Handles the browser return from the sjcft Tenpay payment. The signing key is read from the
 * enabled sjcft settings row, and the return is checked with
 * WapPayPageResponseHandler.isTenpaySign. A pay_result of 0 shows a success message leading to the
 * member order list, or to the balance page for zxcz orders. No database row is changed here.
 */
using System;
using System.Data;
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

public partial class payCallbackUrl : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string key = "YOUR_TENPAY_KEY";

        string pcwyzx = "sjcft";
        string weekSql = "";
        string ser07 = "";

        string deng = "";
        
    
        BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();
        BeltedorToLabel.SetDefDir();

        weekSql = "select CallalorHzz,CallalorAqm,CallalorZfzh from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='" + pcwyzx + "'";
        System.Data.DataTable drrrr = AldaRaData.GetDataTable(weekSql);
        try
        {
            if (drrrr.Rows.Count > 0)
            {
                deng = drrrr.Rows[0][0].ToString();
                ser07 = drrrr.Rows[0][1].ToString();

            }
        }
        finally
        {
            if (drrrr != null)
            {
                ((IDisposable)drrrr).Dispose();
            }
        }

        // The key used for signing is always column 1 (CallalorAqm) of the sjcft row, which
        // replaces the initial value.
        key = ser07;

        //创建PayResponseHandler实例
        WapPayPageResponseHandler resHandler = new WapPayPageResponseHandler(this.Context);
        // setKey must come before isTenpaySign, which checks the returned parameters against this
        // key.
        resHandler.setKey(key);

        //判断签名
        if (resHandler.isTenpaySign())
        {

            //返回参数：支付结果
            string pay_result = resHandler.getParameter("pay_result");

            //返回参数：商户订单号
            string tid = resHandler.getParameter("sp_billno");

            //返回参数：财付通交易号
            string transaction_id = resHandler.getParameter("transaction_id");

            //金额,以分为单位
            string total_fee = resHandler.getParameter("total_fee");
            string nextUrl = "";
            string strSql = "";
            string dbw = "";

            //判断签名及结果
            if ("0".Equals(pay_result))
            {
                //支付成功
                nextUrl = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "member/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + tid + "";
                // tid is quote-escaped for the lookup of CallalorSsbk, and that value picks the
                // redirect target.
                strSql = "select CallalorSsbk From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlText(tid) + "'";
                dbw = AldaRaData.GetFieldValue(strSql, "CallalorSsbk");
                switch (dbw)
                {
                    case "zxcz": nextUrl = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "member/?Dhy=m&CallalorKenbest=zhye"; break;
                }
                // FunTsxx receives the message and the link; the plain text on the next line is
                // still written by this code.
                AldaRaFun.FunTsxx("支付成功", nextUrl);

                Response.Write("支付成功," + "sp_billno=" + tid);
            }
            else
            {
                //当做不成功处理

                Response.Write("支付失败");
            }
        }
        else
    
        {
            // A bad signature writes 认证签名失败 and changes nothing.
            Response.Write("认证签名失败");
        }
    }

    //转义SQL字符串中的单引号
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
