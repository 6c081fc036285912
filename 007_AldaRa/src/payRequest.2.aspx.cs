/*
 * Prepares a WeChat JSAPI payment for an existing order. It resolves the visitor's WeChat id from
 * the session or the request and loads the wechat payment settings into the static PayConfig. It
 * then reads the order amount, posts a signed unified order to WeChat, and takes the prepay id
 * from the reply. Finally it signs the JSAPI payment fields a second time and leaves the results
 * in public fields and in CallalorString, the HTML of the payment page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;



using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using AldaRaSub;
using TalraRa;
using FennoNor;
using AldaRa.AppCode;

using CallalorWxPay;
using Utils;

	public partial class ok_mopay_wechat_payRequest : System.Web.UI.Page
	{
    private AldaRa.AppCode.BeltedorToLabel BeltedorToLabel = new AldaRa.AppCode.BeltedorToLabel();
	/// <summary>
	/// These defaults are overwritten in Page_Load. OrderSN comes from the order_no query value and
	/// Body copies it. TotalFee comes from the database, and Attach and UserOpenId come from the
	/// session.
	/// </summary>
	protected string OrderSN = "2015100212023210001";
	protected string Body = "dsafdsa";
	protected string TotalFee = "0";
	protected string Attach = "onkey";
	protected string UserOpenId = "asfdafdsafds";
		public static string Code = "";
		public string PrepayId = "";
		public string Sign = "";
		public string PaySign = "";
		public string Package = "";
		public string TimeStamp = "";
		public string NonceStr = "";
		public string CallalorDdh = "";
		public string CallalorString = "";
		public static string CallalorTest = "";

	protected void Page_Load(object sender, EventArgs e) {

		string CallalorZflx="wechat";
		string strSql = "";
		string CallalorHzz = "";
		string CallalorAqm = "";
		string CallalorZfzh = "";
		string CallalorMs = "";

				BeltedorToLabel.SetDefDir();

			// NotifyUrl is the address given to WeChat for payment results; both URLs are built
			// from the site address and directory held in session.
			PayConfig.NotifyUrl=AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/mopay/wechat/Notify.aspx";
			PayConfig.PayUrl=AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/mopay/wechat/payRequest.aspx";
			OrderSN = Request.QueryString["order_no"];
			// Runs only when the session has no Jmh yet. The Wxh request value is stored as Jmh.
			// If its first character parses to a number above zero, the rest is passed with that
			// number to CharOutCode to get Wxh. Otherwise Wxh is cleared and the other session
			// keys are set to "0".
			if (System.Web.HttpContext.Current.Session[AllVar.Jmh]==null){
				System.Web.HttpContext.Current.Session[AllVar.Jmh] = AldaRaFun.AldaRaRequest("Wxh");
				if (AldaRaFun.FunGetSesVal(AllVar.Jmh).Length > 0 && AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.Jmh).Substring(0,1)) > 0){
					System.Web.HttpContext.Current.Session[AllVar.Wxh] =AldaRaFun.CharOutCode(AldaRaFun.FunGetSesVal(AllVar.Jmh).Substring(1,AldaRaFun.FunGetSesVal(AllVar.Jmh).Length-1),AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.Jmh).Substring(0,1)));
				}else{
					System.Web.HttpContext.Current.Session[AllVar.Wxh] = "";
					System.Web.HttpContext.Current.Session[AllVar.Jmh] = "0";
					System.Web.HttpContext.Current.Session[AllVar.Lx] = "0";
					System.Web.HttpContext.Current.Session[AllVar.SesLx] = "0";
					System.Web.HttpContext.Current.Session[AllVar.SesJmh] = "0";
				}
			}
			// A Wxh longer than 8 characters is used to look up the member name. Otherwise the
			// logged-in member's stored Wxh is loaded, and Jmh is rebuilt as "2" plus CharAddCode
			// with 2, the same digit-prefixed form decoded above.
			if(AldaRaFun.FunGetSesVal(AllVar.Wxh).Length>8){
				strSql="select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='"+SqlSafe(AldaRaFun.FunGetSesVal(AllVar.Wxh))+"'";
				AldaRaFun.AldaRaSetSesVal(AllVar.MemName, AldaRaData.GetFieldValue(strSql, "CallalorYh"));
			}else{
				strSql = "select Count(CallalorYh) from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + SqlSafe(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
				if (AldaRaData.CountCmd(strSql) > 0){
					strSql = "select CallalorWxh from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + SqlSafe(AldaRaFun.FunGetSesVal(AllVar.SesMem)) + "'";
					AldaRaFun.AldaRaSetSesVal(AllVar.Wxh, AldaRaData.GetFieldValue(strSql, "CallalorWxh"));
					AldaRaFun.AldaRaSetSesVal(AllVar.Jmh, "2" + AldaRaGetSub.CharAddCode(System.Web.HttpContext.Current.Session[AllVar.Wxh].ToString(), 2));
				}		
			}

			Body=OrderSN;
			BindData();
		// Reads the same settings row as the notification page, so the key used to sign here is
		// the one the notification is verified with.
		strSql="select CallalorHzz,CallalorAqm,CallalorZfzh,CallalorMs,CallalorTest from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='"+CallalorZflx+"'";
		System.Data.DataTable dt=AldaRaData.GetDataTable(strSql);
		try
		{
			if (dt.Rows.Count > 0 ) {
				CallalorHzz =dt.Rows[0][0].ToString();
				CallalorAqm=dt.Rows[0][1].ToString();
				CallalorZfzh=dt.Rows[0][2].ToString();
				CallalorMs=dt.Rows[0][3].ToString();
			}
			dt.Dispose();
		}
		finally
		{
			if (dt!=null)
			{((IDisposable)dt).Dispose();}
		}
		PayConfig.AppId = CallalorHzz;
		PayConfig.AppKey = CallalorMs;
		PayConfig.AppSecret = CallalorAqm;
		PayConfig.MchId = CallalorZfzh;

			UserOpenId=System.Web.HttpContext.Current.Session[AllVar.Wxh].ToString();
			Attach=AldaRaFun.FunGetSesVal(AllVar.Jmh);
            CallalorDdh=OrderSN;
			string orderSqlOrderDdh = CallalorDdh;
			string result;
			// FunHistoryBack is called for an empty order number and again for an order number not
			// found in CallalorDdgl.
			if (string.IsNullOrEmpty(CallalorDdh)){
				AldaRaFun.FunHistoryBack("操作错误！");
			}
			strSql="Select Count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlSafe(CallalorDdh) + "'";
			if (AldaRaData.CountCmd(strSql) == 0) {
				AldaRaFun.FunHistoryBack("异常订单");
			}
			strSql="Select CallalorDdje from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlSafe(CallalorDdh) + "'";
			result=AldaRaData.GetFieldValue(strSql,"CallalorDdje");
			// The stored amount is in yuan and total_fee is in fen, so it is multiplied by 100: a
			// stored 12.5 becomes "1250".
			TotalFee = (Convert.ToDouble(result)*100).ToString();

            TimeStamp = TenpayWechatUtil.getTimestamp();
            NonceStr = TenpayWechatUtil.getNoncestr();

            RequestWxHandler reqHandler = new RequestWxHandler(this.Context);
            reqHandler.init();
            reqHandler.setParameter("body", Body);
            reqHandler.setParameter("appid", PayConfig.AppId);
            reqHandler.setParameter("mch_id", PayConfig.MchId);
            reqHandler.setParameter("nonce_str", NonceStr.ToLower());
            reqHandler.setParameter("notify_url", PayConfig.NotifyUrl);
            reqHandler.setParameter("openid", UserOpenId);
            reqHandler.setParameter("out_trade_no", OrderSN);
            reqHandler.setParameter("spbill_create_ip", Page.Request.UserHostAddress);
            reqHandler.setParameter("total_fee", TotalFee);
            reqHandler.setParameter("trade_type", "JSAPI");
            // attach is sent only when the session Jmh value is non-empty.
            if (!String.IsNullOrEmpty(Attach))
            {
                reqHandler.setParameter("attach", Attach);
            }
            // The MD5 signature covers every parameter set so far, so sign is added only
            // afterwards; any parameter set later would go out unsigned.
            Sign = reqHandler.CreateMd5Sign("key", PayConfig.AppKey);
            reqHandler.setParameter("sign", Sign);
            string data = reqHandler.parseXML();
            string result_data = HttpUtil.Send(data, "https://api.mch.weixin.qq.com/pay/unifiedorder");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(result_data);
            XmlNode xn = doc.SelectSingleNode("xml");
            XmlNodeList xnl = xn.ChildNodes;
            // The prepay id is taken by position, as the eighth child of xml, not by element name;
            // with fewer children PrepayId and Package stay empty.
            if (xnl.Count > 7)
            {
                PrepayId = xnl[7].InnerText;
                Package = string.Format("prepay_id={0}", PrepayId);
            }

            // A fresh handler signs only the five JSAPI fields with the same key, giving PaySign
            // alongside TimeStamp, NonceStr and Package.
            RequestWxHandler packageReqHandler = new RequestWxHandler(this.Context);
            packageReqHandler.setParameter("appId", PayConfig.AppId);
            packageReqHandler.setParameter("timeStamp", TimeStamp);
            packageReqHandler.setParameter("nonceStr", NonceStr);
            packageReqHandler.setParameter("package", Package);
            packageReqHandler.setParameter("signType", "MD5");
            PaySign = packageReqHandler.CreateMd5Sign("key", PayConfig.AppKey);
			CallalorString="";
			CallalorString+="<html>\n";
			CallalorString+="<head>\n";
			CallalorString+="    <meta http-equiv=\"content-type\" content=\"text/html;charset=utf-8\"/>\n";
			CallalorString+="    <meta name=\"viewport\" content=\"width=device-width, initial-scale=1\"/> \n";
			CallalorString+="    <title>微信安全支付</title>\n";
			CallalorString+="</head>\n";
			CallalorString+="    <body style=\"background:#AFAFAF;\">\n";
			CallalorString+="\t<div align=\"center\">\n";
			CallalorString+="    <br/>\n";
			// The order number is HTML-encoded before insertion; the amount on the next line is
			// the raw database value.
			CallalorString+="    <font color=\"#222\"><b style=\"font-size:30px;\">订单号<br><span style=\"color:#f00;font-size:20px\">"+HttpUtility.HtmlEncode(CallalorDdh)+"</span></b></font><br/>\n";
			CallalorString+="\t<font color=\"#222\"><b style=\"font-size:30px;\">付款金额<br><span style=\"color:#f00;font-size:50px\">"+result+"</span>元</b></font><br/>\n";
			CallalorString+="\t<button style=\"width:210px; height:50px; border-radius: 15px;background-color:#333;#FE6714; border:0px #FE6714 solid; cursor: pointer;  color:white;  font-size:16px;\" type=\"button\" onClick=\"SavePay()\" >微信立即支付</button>\n";
			CallalorString+="\t</div>\n";
			CallalorString+="</body>\n";
			CallalorString+="</html>\n";

	}

    private void BindData()
    {
    }

	private static string SqlSafe(string value)
	{
		return (value ?? "").Replace("'", "''");
	}


    }
