/*
 * Handles the server-to-server payment notification for WeChat Pay. It loads the enabled wechat
 * payment settings into the static PayConfig and verifies the notification's signature with the
 * stored key. For a successful payment it marks the order paid and applies the order's follow-up
 * action. That update runs under one static lock, after a count query that looks for the same
 * order already paid with the same transaction id, so a repeated notification is acknowledged
 * without changing data twice. Every accepted successful notification gets the plain text reply
 * "success"; failures are only logged.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AldaRaSub;
using TalraRa;
using FennoNor;
using AldaRa.AppCode;
using System.Web.SessionState;


using CallalorWxPay;
using Utils;

public partial class NotifyAbc : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
		string CallalorZflx="wechat";
		string strSql = "";
		string CallalorHzz = "";
		string CallalorAqm = "";
		string CallalorZfzh = "";
		string CallalorMs = "";

		//---------------------------------------------------------
		//财付通支付通知（后台通知）示例，商户按照此文档进行开发即可
		//---------------------------------------------------------

		strSql="select CallalorHzz,CallalorAqm,CallalorZfzh,CallalorMs,CallalorTest from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='"+CallalorZflx+"'";
		strSql="select CallalorHzz,CallalorAqm,CallalorZfzh,CallalorMs,CallalorTest from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='"+CallalorZflx+"'";
		// Only the first matching row is read; with no row, all four settings stay empty strings.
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
		// PayConfig is static, so these values are shared with every other page that reads or
		// writes it, including the payment request page.
		PayConfig.AppId =CallalorHzz;
		PayConfig.AppKey = CallalorMs;
		PayConfig.AppSecret = CallalorAqm;
		PayConfig.MchId = CallalorZfzh;
		ResponseWxHandler resHandler = new ResponseWxHandler(this.Context);
		// The key must be set before isWXsign, which uses it to check the notification's
		// signature.
		resHandler.setKey(PayConfig.AppKey);
		try
		{
			string errMsg = "";
		    //判断签名及结果
		    if (resHandler.isWXsign(out errMsg))
		    { 
		        string return_code = resHandler.getParameter("return_code");//返回状态码
		        string return_msg = resHandler.getParameter("return_msg");//返回信息
		        //以下字段在return_code 为SUCCESS 的时候有返回
		        //            /公众账号ID	
					string appid = resHandler.getParameter("appid");
		        //商户号
					string mch_id = resHandler.getParameter("mch_id");
		        //设备号             
					string device_info = resHandler.getParameter("device_info");
		        //随机字符串
					string nonce_str = resHandler.getParameter("nonce_str");
		        //业务结果    	
					string result_code = resHandler.getParameter("result_code");
					string err_code = resHandler.getParameter("err_code");
		        //错误代码描述
					string err_code_des = resHandler.getParameter("err_code_des");
		        //用户标识
					string openid = resHandler.getParameter("openid");
		        //是否关注公众账号
					string is_subscribe = resHandler.getParameter("is_subscribe");
		        //支付类型
					string trade_type = resHandler.getParameter("trade_type");
		        //付款银行
					string bank_type = resHandler.getParameter("bank_type");
		        //总金额
					string total_fee = resHandler.getParameter("total_fee");
		        //货币种类
					string fee_type = resHandler.getParameter("fee_type");
		        //微信支付订单号
					string transaction_id = SqlSafe(resHandler.getParameter("transaction_id"));
		        //商户订单号 
					string out_trade_no = resHandler.getParameter("out_trade_no");
		        //商家数据包
					string attach = resHandler.getParameter("attach");
		        //支付完成时间      
					string time_end = resHandler.getParameter("time_end");
					// All three conditions must hold; a notification with an empty order number or
					// any non-SUCCESS code is only logged and gets no "success" reply.
					if((!out_trade_no.Equals(""))&&(return_code.Equals("SUCCESS"))&&(result_code.Equals("SUCCESS"))){
						string order_id=SqlSafe(out_trade_no);
						string orderSqlOrderQuery="";
						string vIsPay;
						// Counts rows for this order that are already marked paid with this same
						// transaction id; a nonzero count means an earlier notification was
						// already applied.
						vIsPay="select Count(CallalorIsFk) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + order_id + "' and CallalorIsFk='y' And CallalorPcSj='s' And CallalorZfjyh='" + transaction_id + "'";
						// PayLock is static, so within this application process the count and the
						// updates below run one request at a time; two concurrent notifications
						// cannot both see zero and credit twice.
						lock (PayLock)
						{
						if (AldaRaData.CountCmd(vIsPay) == 0)
						{   //更改数据库中订单状态//成功获取返回信息，更新订单状态信息。
							strSql="update "+AllVar.SjkQz()+"CallalorDdgl Set CallalorIsFk='y',CallalorFkSj='"+DateTime.Now+"',CallalorPcSj='s',CallalorZfjyh='"+transaction_id+"' Where CallalorDdh='"+order_id+"'";
							AldaRaData.ExecuteCmd(strSql);
							//增加会员的值、给会员存款
							strSql="select CallalorSsbk,CallalorUid,CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='"+order_id+"'";
							// GetFieldValue runs the query in strSql and returns the named column.
							// strSql stays unchanged until the zxcz update, so the member id and
							// amount are read with this same query.
							orderSqlOrderQuery =AldaRaData.GetFieldValue(strSql,"CallalorSsbk");
							// Any other CallalorSsbk value gets only the paid-flag update above.
							switch (orderSqlOrderQuery) {
							  case "zxcz":
									string MemId,AmtCz;
									MemId =AldaRaData.GetFieldValue(strSql, "CallalorUid");
									AmtCz=AldaRaData.GetFieldValue(strSql, "CallalorDdje");
									strSql="update "+AllVar.SjkQz()+"CallalorHysj Set CallalorZhje=CallalorZhje+"+AmtCz+" where CallalorId="+MemId;
									AldaRaData.ExecuteCmd(strSql); break;
							  case "zxzk":
									strSql="update "+AllVar.SjkQz()+"CallalorDdgl Set CallalorDdzt=5,CallalorIsFk='y',CallalorFkSj='"+DateTime.Now+"',CallalorPcSj='s',CallalorZfjyh='"+transaction_id+"' Where CallalorDdh='"+order_id+"'";
									AldaRaData.ExecuteCmd(strSql); break;
							  }
						}
						}
						// Reached for both new and repeated notifications, so a retry for an order
						// already recorded gets the same reply; the return skips the Response.End
						// below.
						Response.Write("success");
						return;
					}else{
						LogUtil.WriteLog("Notify 页面  支付失败，支付信息   total_fee= " + total_fee+"、err_code_des="+err_code_des+"、result_code="+result_code);
					}
				}else{
					LogUtil.WriteLog("Notify 页面  isWXsign= false ，错误信息：" + errMsg);
				}

		}
		catch (System.Exception ex)
		{
			// Nothing is written here, so an exception during processing leaves the notification
			// without a "success" reply.
			LogUtil.WriteLog("Notify 页面  发送异常错误：" + ex.Message);
		}
		this.Response.End();
	}

	private static readonly object PayLock = new object();

	/// <summary>
	/// Doubles every single quote and turns null into an empty string before the value goes inside
	/// a quoted SQL literal, e.g. it's becomes it''s.
	/// </summary>
	private static string SqlSafe(string value)
	{
		return (value ?? "").Replace("'", "''");
	}
}
