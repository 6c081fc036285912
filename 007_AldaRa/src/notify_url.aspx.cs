/*
 * Handles Alipay's asynchronous payment notice posted to this page. GetRequestPost copies every
 * form field into a SortedDictionary. If any fields arrived, Page_Load sets the shared partner and
 * key on Com.Alipay.ConfigAliSet, verifies the fields with the posted notify_id and sign, and
 * records the payment when the trade is finished or successful. The reply body is success, fail,
 * or a no-parameters message.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using Com.AlipayMob;

/// <summary>
/// 支付宝异步通知页面
/// </summary>
public partial class notify_url_aab : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SortedDictionary<string, string> sPara = GetRequestPost();

        if (sPara.Count > 0)//判断是否有带返回参数
        {
            // The notice is signed with the mobile account that signed the request.
            Com.Alipay.ConfigAliSet.Partner = AlipayConfig.Partner;
            Com.Alipay.ConfigAliSet.Key = AlipayConfig.Key;
            Com.Alipay.Notify Notify = new Com.Alipay.Notify();
            // The static partner and key set just above are assigned before this Notify object is
            // created and used for verification.
            bool verifyResult = Notify.Verify(sPara, Request.Form["notify_id"], Request.Form["sign"]);

            if (verifyResult)//验证成功
            {
                //获取支付宝的通知返回参数，可参考技术文档中服务器异步通知参数列表
                string out_trade_no = Request.Form["out_trade_no"];      //获取订单号
                string trade_no = Request.Form["trade_no"];              //获取支付宝交易号
                string trade_status = Request.Form["trade_status"];      //获取交易状态

                // Any other status still gets the success reply below but records nothing.
                if (trade_status == "TRADE_FINISHED" || trade_status == "TRADE_SUCCESS")
                {
                    // A missing order or trade number becomes an empty string, and single quotes
                    // are doubled; total_fee is passed exactly as posted.
                    notify_urlPczfbjsdz.BeltedorDdglFk((out_trade_no ?? "").Replace("'", "''"), (trade_no ?? "").Replace("'", "''"), Request.Form["total_fee"], "s");
                }

                Response.Write("success");  //请不要修改或删除
            }
            else//验证失败
            {
                Response.Write("fail");
            }
        }
        else
        {
            Response.Write("无通知参数");
        }
    }
    /// <summary>
    /// 获取支付宝POST过来通知消息，并以“参数名=参数值”的形式组成数组
    /// </summary>
    /// <returns>request回来的信息组成的数组</returns>
    public SortedDictionary<string, string> GetRequestPost()
    {
        int i = 0;
        SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
        NameValueCollection coll;
        //Load Form variables into NameValueCollection variable.
        coll = Request.Form;

        // Get names of all forms into a string array.
        String[] requestItem = coll.AllKeys;

        for (i = 0; i < requestItem.Length; i++)
        {
            // AllKeys has no repeats, so Add never meets a duplicate; a field posted several times
            // arrives as one comma-joined value.
            sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
        }
        return sArray;
    }
}
