/*
 * Queries Tenpay for the refunds of one order. A signed POST goes to the refund query gateway, and
 * the XML reply is parsed and its signature checked with the same key. Each refund's state, refund
 * number and amount are then written to the page. Request, response and debug details follow the
 * result in every case.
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



public partial class refundQuery : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string bargainor_id = "YOUR_PARTNER_ID";
        String key = "YOUR_PARTNER_KEY";

         //创建请求对象
        RequestHandler reqHandler = new RequestHandler(this.Context);
        //创建与http服务通信的对象
        TenpayHttpClient httpClient = new TenpayHttpClient();

		//记录api调用返回信息，可不要，保留着记入日志方便跟踪运调接口运行情况
		ClientResponseHandler resHandler = new ClientResponseHandler();

		reqHandler.init();

		reqHandler.setKey(key);
		reqHandler.setGateUrl("https://gw.tenpay.com/gateway/normalrefundquery.xml");

		//-----------------------------
        //设置请求参数
        //-----------------------------

		reqHandler.setParameter("partner", bargainor_id);                    //商户号
		reqHandler.setParameter("out_trade_no", "1711217684");                    //订单号

        //-----------------------------
        //设置通信参数
        //-----------------------------
		//设置请求内容

		httpClient.setTimeOut(5);
		httpClient.setMethod("POST");
		string requestUrl =reqHandler.getRequestURL();
        httpClient.setReqContent(requestUrl);
		// res stays the text "null" when the call fails, and that is what the closing debug output
		// shows.
		string res = "null";
        //后台调用
        if (httpClient.call())
        {
            //设置结果参数
            res = httpClient.getResContent();
			resHandler.setContent(res);
			// The key must be on the response handler before isTenpaySign, which checks the
			// reply's signature with it.
			resHandler.setKey(key);

            string retcode = resHandler.getParameter("retcode");
			if (resHandler.isTenpaySign()&& "0".Equals(retcode)) {

				//退款状态
				string refund_count = resHandler.getParameter("refund_count");
				Response.Write("退款笔数:" + refund_count );
				// Refunds come as indexed fields: a count of 2 reads refund_state_0 and
				// refund_state_1, plus the matching out_refund_no_ and refund_fee_ keys. A
				// non-numeric count makes Convert.ToInt32 throw.
				int num = Convert.ToInt32(refund_count);

				for(int i = 0; i < num; i++)
				{
					string refund_state = "refund_state_" + i.ToString();
					string out_refund_no = "out_refund_no_" + i.ToString();
					string refund_fee = "refund_fee_" + i.ToString();
					Response.Write("第" + i.ToString()  + "笔：" + refund_state + "=" + resHandler.getParameter(refund_state) + "," +
					out_refund_no + "=" + resHandler.getParameter(out_refund_no) + "," + refund_fee + "=" + resHandler.getParameter(refund_fee));
				}
			}
			else {
				Response.Write("验证签名失败或业务错误");
				Response.Write("retcode:" + resHandler.getParameter("retcode") + " retmsg:" + resHandler.getParameter("retmsg"));
				Response.Write("retcode:" + resHandler.getParameter("retcode") + " retmsg:" + resHandler.getParameter("retmsg"));
			}
        } else
        {
            Response.Write("后台调用通信失败");
            Response.Write(httpClient.getResponseCode());
            Response.Write(httpClient.getErrInfo());
            //有可能因为网络原因，请求已经处理，但未收到应答。

        }
	    //获取请求的url
        Response.Write("http res:" + httpClient.getResponseCode() + "," + httpClient.getErrInfo());
		Response.Write("req url:" + requestUrl);
		Response.Write("req debug:" + reqHandler.getDebugInfo());
		Response.Write("res content:" + res);
		Response.Write("res debug:" + resHandler.getDebugInfo());
    }
}
