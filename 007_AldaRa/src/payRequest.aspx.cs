/*
 * Builds the Alipay create_direct_pay_by_user request as soon as the page loads, for the order
 * number given in the request. The order must exist in the order table. Its stored amount is sent
 * as total_fee, and the order number serves as out_trade_no, subject and body. The sorted
 * parameters go to Com.Alipay.Submit.BuildRequest, whose HTML form is written to the response;
 * results return to the pczfbjsdz notify_url and return_url pages.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FennoNor;
using AldaRaSub;
using TalraRa;
using AldaRa.AppCode;

//支付请求

public partial class ok_copay_pczfbjsdz_payRequest : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Comes first, before ConfigAliSet's partner, seller e-mail and charset are read.
        AlipaySet.SetJsdz();

        #region 订单参数
        string order_no = "";
        string product_name = "";
        string order_price = "";
        string remarkexplain = "";
        order_no = Request["order_no"];
        product_name = order_no;
        remarkexplain = order_no;
        #endregion

        #region  判断订单数据
        // The order number is quote-escaped; if nothing matches, the visitor is sent back with
        // 异常订单.
        string sql = "Select Count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlText(order_no) + "'";
        if (AldaRaData.CountCmd(sql) == 0)
            AldaRaFun.FunHistoryBack("异常订单");
        sql = "Select CallalorDdje,CallalorShdz,CallalorUid from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlText(order_no) + "'";
        // The price is taken from the stored order, so nothing in the request can set the amount.
        order_price = AldaRaData.GetFieldValue(sql, "CallalorDdje");
        string shdz = AldaRaData.GetFieldValue(sql, "CallalorShdz");
        string uid = AldaRaData.GetFieldValue(sql, "CallalorUid");
        #endregion

        //把请求参数打包成数组
        System.Collections.Generic.SortedDictionary<string, string> sParaTemp = new System.Collections.Generic.SortedDictionary<string, string>();
       

        //基本参数

        string payment_type = "1"; //必填，不能修改
        //服务器异步通知页面路径
        string notify_url = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/copay/pczfbjsdz/notify_url.aspx"; ;
        //需http://格式的完整路径，不允许加?id=123这类自定义参数
        //页面跳转同步通知页面路径
        string return_url =AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym)+ AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/copay/pczfbjsdz/return_url.aspx"; ;
        //需http://格式的完整路径，不允许加?id=123这类自定义参数

        

        

        //外部交易号
        string out_trade_no = order_no;
        //订单名称
        string subject = product_name;

        string total_fee = order_price;
        //商品描述,订单的描述,该字段也会直接显示到支付宝:买家付款的跳转页面
        string body = remarkexplain;

        //商品展示地址
        string show_url = "";


        //防钓鱼时间戳
        string anti_phishing_key = "";

        //获取客户端的IP地址，建议：编写获取客户端IP地址的程序
        string exter_invoke_ip = "";

        // The dictionary keeps the keys sorted; each key may be added only once, and a second Add
        // of the same key throws.
        sParaTemp.Add("partner", Com.Alipay.ConfigAliSet.Partner);
        sParaTemp.Add("seller_email", Com.Alipay.ConfigAliSet.Seller_email);
        // Input_charset is lower-cased before it is sent.
        sParaTemp.Add("_input_charset", Com.Alipay.ConfigAliSet.Input_charset.ToLower());
        sParaTemp.Add("service", "create_direct_pay_by_user");
        sParaTemp.Add("payment_type", payment_type);
        sParaTemp.Add("notify_url", notify_url);
        sParaTemp.Add("return_url", return_url);

        sParaTemp.Add("out_trade_no", out_trade_no);
        sParaTemp.Add("subject", subject);
        sParaTemp.Add("total_fee", total_fee);
        sParaTemp.Add("body", body);
        sParaTemp.Add("show_url", show_url);
        

        sParaTemp.Add("anti_phishing_key", anti_phishing_key);
        sParaTemp.Add("exter_invoke_ip", exter_invoke_ip);

        //建立请求
        string sHtmlText = Com.Alipay.Submit.BuildRequest(sParaTemp, "get", "确认");
        // The page output is the HTML built for method get with button text 确认.
        Response.Write(sHtmlText);

    }

    //转义SQL字符串中的单引号
    private static string SqlText(string value)
    {
        // Doubles single quotes, so A'B becomes A''B; null gives an empty string.
        return value == null ? "" : value.Replace("'", "''");
    }
}
