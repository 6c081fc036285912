/*
 * Receives Alipay's asynchronous payment notice posted to the server. All posted fields are
 * gathered into a sorted dictionary and checked by Com.Alipay.Notify.Verify with notify_id and
 * sign. A verified TRADE_FINISHED or TRADE_SUCCESS notice goes to BeltedorDdglFk, which updates
 * the order once per trade number when the paid amount equals the stored one. The page answers
 * success to any verified notice and fail otherwise.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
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


/*  * 功能：支付宝服务器异步通知页面  */

public partial class notify_urlPczfbjsdz : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Called before the notice is verified; the request pages make the same call before
        // building the request.
        AlipaySet.SetJsdz();

        SortedDictionary<string, string> sArray = GetRequestPost();

        // An empty post writes 无通知参数 and nothing else happens.
        if (sArray.Count > 0)//判断是否有带返回参数
        {
            Com.Alipay.Notify aliNotify = new Com.Alipay.Notify();
            bool verifyResult = aliNotify.Verify(sArray, Request.Form["notify_id"], Request.Form["sign"]);

            if (verifyResult)  //验证成功
            {
                //商户订单号
                string out_trade_no = Request.Form["out_trade_no"];

                //支付宝交易号
                string trade_no = SqlText(Request.Form["trade_no"]);

                


                //订单号
                string  tid = SqlText(out_trade_no);

                string trade_status = Request.Form["trade_status"];
                if (Request.Form["trade_status"] == "TRADE_FINISHED" || Request.Form["trade_status"] == "TRADE_SUCCESS")
                    {
                        //注意：
                        //该种交易状态只在两种情况下出现
                        //1、开通了普通即时到账，买家付款成功后。
                        //2、开通了高级即时到账，从该笔交易成功时间算起，过了签约时的可退款时限（如：三个月以内可退款、一年以内可退款等）后。

                        //判断该笔订单是否在商户网站中已经做过处理

                        //如果有做过处理，不执行商户的业务程序
                        BeltedorDdglFk(tid, trade_no, Request.Form["total_fee"], "p");
                    }

                // Written for every verified notice, whatever the trade status, including notices
                // that BeltedorDdglFk skips as duplicates or as amount mismatches.
                Response.Write("success");  //请不要修改或删除
            }
            else//验证失败
            {
                Response.Write("fail");
            }
        }
        else//无返回参数
        {
            Response.Write("无通知参数");
        }
    }


    /// <summary>
    /// A verified notice of a paid Alipay trade: when the paid amount is the order's and the trade is
    /// not yet recorded, marks the order paid (PcSj: p for the PC interface, s for the mobile one) and
    /// credits a top-up to the member's balance.
    /// </summary>
    public static void BeltedorDdglFk(string tid, string trade_no, string paidFee, string PcSj)
    {
        string strSql = "";
        //支付金额须与订单金额一致
        string orderFee = AldaRaData.GetFieldValue("select CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + tid + "'", "CallalorDdje");
        // tid and trade_no are spliced in as given, so callers pass them already quote-escaped, as
        // Page_Load does with SqlText. A non-zero count of rows already paid with this channel
        // flag and trade number means the notice was handled before.
        strSql = "select Count(CallalorIsFk) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + tid + "' and CallalorIsFk='y' And CallalorPcSj='" + PcSj + "' And CallalorZfjyh='"+trade_no+"'";
        // Divisor 1 means total_fee is compared as it is, so a paid 12.50 matches a stored 12.5.
        if (AldaRaData.CountCmd(strSql) == 0 && AmountMatches(paidFee, orderFee, 1m))
        {
            // Records the paid flag, the server-local time as text, the channel flag and the trade
            // number.
            strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorIsFk='y',CallalorFkSj='" + DateTime.Now + "',CallalorPcSj='" + PcSj + "',CallalorZfjyh='"+trade_no+"' Where CallalorDdh='" + tid + "'";
            AldaRaData.ExecuteCmd(strSql);

            strSql = "select CallalorSsbk,CallalorUid,CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + tid + "'";
            string dbw = AldaRaData.GetFieldValue(strSql, "CallalorSsbk");
            switch (dbw)
            {
                // For zxcz orders, the order amount is added to CallalorZhje of the member named
                // by the order's CallalorUid.
                case "zxcz": { string uid = AldaRaData.GetFieldValue(strSql, "CallalorUid");
                string cent = AldaRaData.GetFieldValue(strSql, "CallalorDdje");
                strSql = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+" + cent + " where CallalorId=" + uid;
                AldaRaData.ExecuteCmd(strSql);
                break;
                }
                // For zxzk orders, CallalorDdzt is also set to 5, and the paid fields written
                // above are repeated.
                case "zxzk":
                    {
                        strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorDdzt=5,CallalorIsFk='y',CallalorFkSj='" + System.DateTime.Now.ToString() + "',CallalorPcSj='" + PcSj + "',CallalorZfjyh='"+trade_no+"' Where CallalorDdh='" + tid + "'";
                        AldaRaData.ExecuteCmd(strSql);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// 获取支付宝POST过来通知消息，并以“参数名=参数值”的形式组成数组
    /// </summary>
    /// <returns>request回来的信息组成的数组</returns>
    public SortedDictionary<string, string> GetRequestPost()
    {
        // Copies every posted field name and value, sign included, into a key-sorted dictionary
        // for Verify.
        int i = 0;
        SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
        System.Collections.Specialized.NameValueCollection coll;
        //Load Form variables into NameValueCollection variable.
        coll = Request.Form;

        // Get names of all forms into a string array.
        String[] requestItem = coll.AllKeys;
      
        for (i = 0; i < requestItem.Length; i++)
        {
            sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
        }

        return sArray;
    }

    //转义SQL字符串中的单引号
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    //比较支付金额与订单金额
    private static bool AmountMatches(string paid, string stored, decimal divisor)
    {
        decimal paidValue, storedValue;
        // The paid text is parsed with the invariant culture and the stored value with the server
        // culture; if either parse fails, the result is false. Example: paid 1250, stored 12.50
        // and divisor 100 give 12.5 == 12.50, which is true.
        return decimal.TryParse(paid, NumberStyles.Number, CultureInfo.InvariantCulture, out paidValue)
            && decimal.TryParse(stored, NumberStyles.Number, CultureInfo.CurrentCulture, out storedValue)
            && paidValue / divisor == storedValue;
    }

}
