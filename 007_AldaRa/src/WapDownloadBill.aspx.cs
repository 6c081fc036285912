/*
 * Requests a reconciliation file from the Tenpay merchant download gateway. RequestHandler builds
 * and signs a GET query with the partner key, and TenpayHttpClient sends it. The signed URL is
 * echoed to the page, while the downloaded content and any error details go only to the console.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using tenpay;
using AldaRaSub;
using TalraRa;
using FennoNor;
using System.Web.SessionState;

public partial class WapDownloadBill : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string partner = "YOUR_PARTNER_ID";
        string key = "YOUR_PARTNER_KEY";

        //创建请求对象
        RequestHandler reqHandler = new RequestHandler(this.Context);
        //通信对象
        TenpayHttpClient httpClient = new TenpayHttpClient();

        reqHandler.init();

        reqHandler.setKey(key);
        reqHandler.setGateUrl("http://mch.tenpay.com/cgi-bin/mchdown_real_new.cgi");

        //-----------------------------
        //设置请求参数
        //-----------------------------
        DateTime dtStart = DateTime.Now;

        // Unix time in seconds: ticks are 100-nanosecond units, so the tick difference from the
        // Unix epoch is divided by 10,000,000. One second past the epoch gives 10,000,000 ticks
        // and a stamp of 1.
        long timeStamp = (dtStart.ToUniversalTime().Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10000000;
        string strtimestamp = timeStamp.ToString();

        reqHandler.setParameter("spid", partner);                          //商户号
        reqHandler.setParameter("trans_time", "2013-09-12"); //商户交易时间
        reqHandler.setParameter("stamp", strtimestamp);                    //时间戳
        reqHandler.setParameter("cft_signtype", "0");                      //签名方式
        reqHandler.setParameter("mchtype", "0");                           //对账文件类型


        //-----------------------------
        //设置通信参数
        //-----------------------------

        //设置请求内容
        httpClient.setReqContent(reqHandler.getRequestURL());
        // getRequestURL yields the full query with its signature; this same URL is both sent and
        // shown.
        Console.WriteLine(reqHandler.getRequestURL());
		Response.Write(reqHandler.getRequestURL());
        //设置请求方法get
        httpClient.setMethod("GET");

        //后台调用
        if (httpClient.call())
        {
            //获取结果
            string res = httpClient.getResContent();
            Console.WriteLine("--------------------");
            Console.WriteLine("responseContent:");
            Console.WriteLine(res);
            Console.WriteLine("--------------------");
			// Only this fixed message reaches the page; the file content is printed to the
			// console.
			Response.Write("订单下载成功，参考后台日志" );
        } else
        {
            // On failure the page shows nothing beyond the URL written earlier.
            Console.WriteLine("后台调用通信失败");
            Console.WriteLine(httpClient.getResponseCode());
            Console.WriteLine(httpClient.getErrInfo());
        }

	}
}
