/*
 * Submits a refund request to the Tenpay refund gateway and reports its status. The parameters
 * identify the order, its transaction, a refund number and the amounts, plus the operator id and
 * an MD5 of the operator password. The POST is made with a CA file and a client certificate. The
 * refund status is shown only when the reply's signature passes and retcode is "0".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tenpay;

using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using AldaRaSub;
using TalraRa;
using FennoNor;
using System.Web.SessionState;

	public partial class wapRefund : System.Web.UI.Page {
		protected void Page_Load(object sender, EventArgs e) {

        string key = "YOUR_PARTNER_KEY";

        RequestHandler reqHandler = new RequestHandler(this.Context);
        TenpayHttpClient httpClient = new TenpayHttpClient();
		ClientResponseHandler resHandler = new ClientResponseHandler();

        reqHandler.init();
        reqHandler.setKey(key);
        reqHandler.setGateUrl("https://mch.tenpay.com/refundapi/gateway/refund.xml");

        //-----------------------------
        //设置请求参数
        //-----------------------------
        reqHandler.setParameter("service_version","1.1");
        reqHandler.setParameter("partner",  "YOUR_PARTNER_ID");
        reqHandler.setParameter("out_trade_no",  "1625292714");
        reqHandler.setParameter("transaction_id",  "1900000109201309179356156948");
        reqHandler.setParameter("out_refund_no",  "1045537275");
        // total_fee and refund_fee are equal, so the request asks for the whole amount back.
        reqHandler.setParameter("total_fee",  "1");
        reqHandler.setParameter("refund_fee",  "1");
        reqHandler.setParameter("op_user_id",  "YOUR_PARTNER_ID");
        // The password is hashed by MD5Util using GBK encoding before it is signed and sent.
        reqHandler.setParameter("op_user_passwd",  MD5Util.GetMD5("YOUR_OP_USER_PASSWORD", "GBK"));
        reqHandler.setParameter("recv_user_id",  "");
        reqHandler.setParameter("reccv_user_name",  "");

		//设置通信参数
        httpClient.setTimeOut(5);
        httpClient.setCaInfo("e:/TestCert/cacert.pem");
        // Both certificate settings must be in place before call(); the .pfx file is opened with
        // the given password.
        httpClient.setCertInfo("e:/TestCert/1900000109.pfx", "YOUR_CERT_PASSWORD");
        httpClient.setMethod("POST");

        //设置请求内容
        string requestUrl = reqHandler.getRequestURL();
        httpClient.setReqContent(requestUrl);

        //后台调用
        if (httpClient.call())
        {
            //设置结果参数
            string res = "null";
            res = httpClient.getResContent();
            resHandler.setContent(res);
            // setKey must precede isTenpaySign, which verifies the reply with this key.
            resHandler.setKey(key);


            string retcode = resHandler.getParameter("retcode");
            if (resHandler.isTenpaySign() && "0".Equals(retcode))
            {
                //退款状态
                string refund_status = resHandler.getParameter("refund_status");
                string out_refund_no = resHandler.getParameter("out_refund_no");
                Response.Write("商户退款单号" + out_refund_no + "的退款状态是：" + refund_status);
            }
            else
            {
                Response.Write("验证签名失败或业务错误");
                Response.Write("retcode:" + resHandler.getParameter("retcode") + " retmsg:" + resHandler.getParameter("retmsg"));
                Response.Write("retcode:" + resHandler.getParameter("retcode") + " retmsg:" + resHandler.getParameter("retmsg"));
            }
        } else
        {
            Response.Write("后台调用通信失败");
            Response.Write(httpClient.getResponseCode());
            Response.Write(httpClient.getErrInfo());
        }
	}
}
