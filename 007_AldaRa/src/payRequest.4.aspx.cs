/*
 * Builds a mobile Alipay payment request for an order as soon as the page loads. The order number
 * from order_no must be all digits and must exist in CallalorDdgl; the amount is read from there,
 * and the callback and order-detail URLs are built from session values. The parameters are sorted
 * in a SortedDictionary and rendered by SubmitSj.BuildRequest into HTML that is written to the
 * response. Unlike the button handler in Default.2, it also sends empty it_b_pay and extern_token
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Com.AlipayMob;
using FennoNor;
using AldaRaSub;
using TalraRa;

/// <summary>
/// 支付宝手机支付请求页面
/// </summary>
public partial class ok_mopay_zfbsjwzzf_payRequest : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ///************请求参数************/
        string tid, ddh, subject, Body, ShowUrl;
        string doday = "";
        tid = Request["order_no"];
        // Only a non-empty, all-digit order number is accepted, because it is inserted unquoted
        // into the SQL text that follows.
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
        // One query text is reused for the amount, address and user id, with each GetFieldValue
        // call naming its column.
        sqlstr = "Select CallalorDdje,CallalorShdz,CallalorUid from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh=" + tid;
        string total_fee = AldaRaData.GetFieldValue(sqlstr, "CallalorDdje");
        string shr = AldaRaData.GetFieldValue(sqlstr, "CallalorShdz");
        string uid = AldaRaData.GetFieldValue(sqlstr, "CallalorUid");

        //必填参数
        string payment_type = "1"; //支付类型。必填，不能修改
        string notify_url = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/mopay/zfbsjwzzf/notify_url.aspx"; //异步回调页面
        string return_url = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/mopay/zfbsjwzzf/return_url.aspx"; //支付成功后的同步跳转
        string out_trade_no = ddh; //订单号
        string subject2 = subject; //订单名称
        string total_fee2 = total_fee; //支付金额
        doday = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "/member/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + tid;
        ShowUrl = doday; //订单详情地址
        string body2 = Body; //订单描述

        //非必填参数
        string it_b_pay = "";//超时时间   
        string extern_token = "";//客户端授权码

        //把请求参数打包成数组
        SortedDictionary<string, string> sParaTemp = new SortedDictionary<string, string>();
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
        // These keys are added even though their values are empty strings; SortedDictionary.Add
        // throws on a repeated key, so each name appears only once.
        sParaTemp.Add("it_b_pay", it_b_pay);
        sParaTemp.Add("extern_token", extern_token);

        //建立请求
        string sHtmlText = SubmitSj.BuildRequest(sParaTemp, "get", "确认");
        Response.Write(sHtmlText);
    }
}
