/*
 * Turns an order number from the request into a mobile Alipay payment request when the button is
 * clicked. BtnAlipay_Click checks that order_no is all digits, confirms the order exists in the
 * CallalorDdgl table, reads its amount, and builds the notify, return and show URLs from session
 * values. All parameters go into a SortedDictionary, which SubmitSj.BuildRequest renders as HTML
 * that is written straight to the response.
 */
using Com.AlipayMob;
using FennoNor;
using TalraRa;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AldaRaSub;

public partial class ok_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
           
    }
    protected void BtnAlipay_Click(object sender, EventArgs e)
    {
        string tid, ddh, subject, Body, ShowUrl;
        string doday = "";
        tid = Request["order_no"];
        // The order number must be non-empty and made only of digits, because it is placed
        // unquoted into the SQL text below.
        if (string.IsNullOrEmpty(tid) || !tid.All(char.IsDigit))
        {
            AldaRaFun.FunHistoryBack("异常订单");
            return;
        }
        ddh = tid;
        subject = tid;
        Body = tid;
        string sqlstr = "Select Count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh=" + tid;
        if (AldaRaData.CountCmd(sqlstr) == 0)
        {
            AldaRaFun.FunHistoryBack("异常订单");
        }
        // The same query text serves all three GetFieldValue calls, each naming the column it
        // returns.
        sqlstr = "Select CallalorDdje,CallalorShdz,CallalorUid from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh=" + tid;
        string total_fee = AldaRaData.GetFieldValue(sqlstr, "CallalorDdje");
        string shr = AldaRaData.GetFieldValue(sqlstr, "CallalorShdz");
        string uid = AldaRaData.GetFieldValue(sqlstr, "CallalorUid");

        string payment_type = "1";
        string notify_url = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/mopay/zfbsjwzzf/notify_url.aspx";
        string return_url = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/mopay/zfbsjwzzf/return_url.aspx";
        string out_trade_no = ddh;
        string subject2 = subject;
        string total_fee2 = total_fee;
        doday = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "/member/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + tid;
        ShowUrl = doday;
        string body2 = Body;

        //把请求参数打包成数组
        SortedDictionary<string, string> sParaTemp = new SortedDictionary<string, string>();
        // SortedDictionary keeps the keys in sorted order, and Add throws on a repeated key, so
        // each parameter name can be added only once.
        sParaTemp.Add("partner", AlipayConfig.Partner);
        sParaTemp.Add("seller_id", AlipayConfig.Seller_id);
        sParaTemp.Add("_input_charset", AlipayConfig.Input_charset.ToLower());
        sParaTemp.Add("service", "alipay.wap.create.direct.pay.by.user");
        sParaTemp.Add("payment_type", payment_type);
        sParaTemp.Add("notify_url", notify_url);
        sParaTemp.Add("return_url", return_url);
        sParaTemp.Add("out_trade_no", out_trade_no);
        sParaTemp.Add("subject", subject2);
        sParaTemp.Add("total_fee", total_fee2);
        sParaTemp.Add("show_url", ShowUrl);
        sParaTemp.Add("body", body2);

        string sHtmlText = SubmitSj.BuildRequest(sParaTemp, "get", "确认");
        Response.Write(sHtmlText);
    }
}
