/*
 * Starts a Tenpay WAP payment for an existing order. It loads the enabled sjcft settings, checks
 * that the order exists, reads its amount, and sends a signed init request to the WAP gateway. A
 * token_id in the reply becomes a gateway URL, which is passed to AldaRaToDirection and also
 * written as a link. A missing token or a failed call writes the error text instead.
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
using AldaRaSub;
using TalraRa;
using FennoNor;

using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Web.SessionState;

	public partial class payRequest : System.Web.UI.Page {
	  protected void Page_Load(object sender, EventArgs e) {
		  string CallalorZflx="sjcft";
		string strSql = "";
		string CallalorHzz = "";
		string CallalorAqm = "";
			AldaRa.AppCode.BeltedorToLabel BeltedorToLabel=new AldaRa.AppCode.BeltedorToLabel();
			BeltedorToLabel.SetDefDir();





        string strproduct_name = Request["product_name"];   		//产品名字
        string strorder_price  = Request["order_price"];      		//产品价格
        string strremark       = Request["remarkexplain"];      //备注

		// Both addresses are absolute, built from the site address and directory stored in session
		// plus the payment-type folder.
		string strCallBackUrl = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/mopay/"+CallalorZflx+"/payCallbackUrl.aspx";	//交易完成后跳转的URL
		string strNotifyUrl = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/mopay/"+CallalorZflx+"/payNotifyUrl.aspx"; //接收财付通通知的URL，需绝对地址

		strSql="select CallalorHzz,CallalorAqm,CallalorZfzh from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='"+CallalorZflx+"'";
		System.Data.DataTable dt=AldaRaData.GetDataTable(strSql);
		try
		{
			if (dt.Rows.Count > 0 ) {
				CallalorHzz =dt.Rows[0][0].ToString();
				CallalorAqm=dt.Rows[0][1].ToString();
			}
			dt.Dispose();
		}
		finally
		{
			if (dt!=null)
			{((IDisposable)dt).Dispose();}
		}
		// Only the first two columns are used: the first as the merchant id and the second as the
		// signing key.
		string bargainor_id = CallalorHzz;    //商户号
        string key = CallalorAqm;             //密钥


        //---------------------------------------------------------
        //财付通支付（wap.tenpay.com）
        //---------------------------------------------------------

        //创建支付请求对象
        RequestHandler reqHandler = new RequestHandler(this.Context);
        //通信对象
        TenpayHttpClient httpClient = new TenpayHttpClient();
        //应答对象
        ClientResponseHandler resHandler = new ClientResponseHandler();

        string url = ""; //必须绝对地址
        string currdate = DateTime.Now.ToString("yyyyMMdd");
		string currtime = DateTime.Now.ToString("HHmmss");

        //----------------------------
        //设置支付参数
        //----------------------------
        string strsp_billno = currtime + TenpayUtil.BuildRandomStr(4);  //生成订单号

        // The random number built above is replaced, so the sp_billno sent to the gateway is the
        // site's own order number.
        strsp_billno=Request["order_no"];   //订单编号
        string order_id=SqlSafe(strsp_billno);

        //下单前先做验证或者进行其他数据处理，请不要对订单产生重复操作<用户不要直接刷新页面，刷新页面会有相同订单生成>
        //判断同一网站订单是否已存在，如果存在则提示错误
        
        strSql="Select Count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + order_id + "'";
		// FunHistoryBack is called when no order row matches.
		if (AldaRaData.CountCmd(strSql) == 0) {
			AldaRaFun.FunHistoryBack("异常订单");
		}
		strSql="Select CallalorDdje from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + order_id + "'";
		string OInt=AldaRaData.GetFieldValue(strSql,"CallalorDdje");
		//设置请求支付参数
        reqHandler.init();
        reqHandler.setKey(key);
        reqHandler.setGateUrl("https://wap.tenpay.com/cgi-bin/wappayv2.0/wappay_init.cgi");
        
        reqHandler.setParameter("ver", "2.0");                              //版本号
		reqHandler.setParameter("charset", "1");                            //字符集
        reqHandler.setParameter("bank_type", "0");							//银行类型,财付通填写0
		reqHandler.setParameter("desc", strremark);  						//商品描述
        reqHandler.setParameter("bargainor_id", bargainor_id);              //商户号
        reqHandler.setParameter("sp_billno", strsp_billno);          		//商户订单号
		// Amount in yuan times 100, made text by concatenation: a stored 12.5 gives "1250".
		reqHandler.setParameter("total_fee", System.Convert.ToDouble(OInt)*100+ "");      		        //总金额
		reqHandler.setParameter("fee_type", "1");                   		//货币种类
		reqHandler.setParameter("notify_url", strNotifyUrl);                //通知URL
		reqHandler.setParameter("callback_url", strCallBackUrl);            //回调URL
		reqHandler.setParameter("attach", "attach");                 		//自定义订单号
        //----------------------------
        //设置支付参数 END
        //----------------------------
		string requestUrl = reqHandler.getRequestURL();

        //设置通信参数
        httpClient.setReqContent(requestUrl);
        //设置超时
        httpClient.setTimeOut(5);

        //掉包
        string CallalorGoto="";
        string CallalorTokenId="";
        if (httpClient.call())
        {
            //获取tokenID
            CallalorGoto = httpClient.getResContent();
            // ClientResponseHandler parses the reply body; token_id is read from it, and err_info
            // is read from the same reply when the token is empty.
            resHandler.setContent(CallalorGoto);
            CallalorTokenId = resHandler.getParameter("token_id");

            if (CallalorTokenId != "")
            {
                // The token is URL-encoded with the request's content encoding before it goes into
                // the gate URL.
                url = "https://wap.tenpay.com/cgi-bin/wappayv2.0/wappay_gate.cgi?token_id=" + TenpayUtil.UrlEncode(CallalorTokenId, Request.ContentEncoding.BodyName);
				AldaRaFun.AldaRaToDirection(url);
                CallalorGoto="<a target=\"_blank\" href=\"" + url + "\">财付通手机支付</a><br>";
                Response.Write(CallalorGoto);
            }
            else
            {
                Response.Write("支付初始化错误:" + resHandler.getParameter("err_info") + "<br>");
            }
        }
        else
        {
            Response.Write("call err:" + httpClient.getErrInfo() + "<br>" + httpClient.getResponseCode() + "<br>");
        }
	}

	private static string SqlSafe(string value) {
		return (value ?? "").Replace("'", "''");
	}
 }
