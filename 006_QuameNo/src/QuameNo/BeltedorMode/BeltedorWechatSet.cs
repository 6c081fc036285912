/*
 * Builds the HTML that sets up WeChat JS-SDK sharing: a script tag that loads wechatshare.js from
 * the site's domain and subdirectory, then an inline script with the signed config values and the
 * share text. setWechatShare reads the "wx" account settings, gets a jsapi_ticket for Gh and signs
 * the current request URL. It fills any blank share field from the platform settings on Gh and
 * returns the markup, or an empty string when the account id is "0".
 */
using AldaRaSub;
using System;
using System.Text;
using TalraRa.PrivaNix;

namespace QuameNo.BeltedorMode
{
    public class BeltedorWechatSet
    {
        /// <summary>
        /// 生成微信分享的JSSDK脚本
        /// </summary>
        public static string setWechatShare(GetBeltedor Gh, string BeltedorTitle = "", string BeltedorDesc = "", string BeltedorImg = "", string BeltedorLink = "")
        {
            StringBuilder strScript = new StringBuilder();
            BeltedorEnCallalorGzjk aldaRaWechatApp = new BeltedorEnCallalorGzjk();

            HdhAdminGzpt agzpt = new HdhAdminGzpt();

            aldaRaWechatApp.setValue("wx");
            // A CallalorId of "0" yields an empty string, which removes the label from the page.
            if (aldaRaWechatApp.CallalorId.Trim().Equals("0"))
            {
                return "";
            }

            string timeStamp = AldaRaFun.AldaRaGetTimeStamp();
            string nonceStr = AldaRaFun.AldaRaGetRandomNum(5, "1");
            string jsapi_ticket = agzpt.GetJsApiTicket("wx", Gh); //获取jsapi_ticket
            // The signed URL is the full URL of the current request, query string included, so
            // this needs an active HttpContext.
            string url = System.Web.HttpContext.Current.Request.Url.ToString();
            // Blank or whitespace-only arguments fall back to platform values. These fallbacks run
            // before the "http" check below, so a default image also goes through that check.
            if (BeltedorImg.Trim().Length == 0) //没有就获取默认logo
            {
                BeltedorImg = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorLogo;
            }
            if (BeltedorLink.Trim().Length == 0) //没有就获取默认首页地址
            {
                BeltedorLink = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl;
            }
            if (BeltedorTitle.Trim().Length == 0) //没有就获取开发平台标题
            {
                BeltedorTitle = Gh.GhCallalorBeltedor.CallalorBt;
            }
            if (BeltedorDesc.Trim().Length == 0) //没有就获取开发平台描述
            {
                BeltedorDesc = Gh.GhCallalorBeltedor.CallalorMs;
            }
            // An image path whose first four characters are not "http" (compared
            // case-insensitively) is made absolute: "upload/a.jpg" becomes domain + subdirectory +
            // "upload/a.jpg".
            if (AldaRaFun.AldaRaGetString(BeltedorImg, 0, 4).ToLower() != "http")
            {
                BeltedorImg = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorImg; //拼接主域名和子目录名
            }
            strScript.Append(@"
            <script src='" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "js/wechatshare.js' type='text/javascript'></script>" +
            "\r\n            ");

            // The signed string joins jsapi_ticket, noncestr, timestamp and url in alphabetical
            // key order, and the SHA-1 result is lower-cased. The same timestamp and nonce go into
            // the script below, so the page sends the values that were signed.
            string signature = AldaRaFun.AldaRaSHA1One("jsapi_ticket=" + jsapi_ticket + "&noncestr=" + nonceStr + "&timestamp=" + timeStamp + "&url=" + url).ToLower();

            // Title, description, link and image go through JavaScriptStringEncode because they
            // sit inside single-quoted JavaScript literals.
            strScript.Append(@"
            <script>
                var timestamp = '" + timeStamp + @"';
                var appId = '" + aldaRaWechatApp.CallalorYyId + @"';
                var nonceStr = '" + nonceStr + @"';
                var signature = '" + signature + @"';
                var title = '" + System.Web.HttpUtility.JavaScriptStringEncode(BeltedorTitle) + @"';
                var desc = '" + System.Web.HttpUtility.JavaScriptStringEncode(BeltedorDesc) + @"';
                var pageUrl = '" + System.Web.HttpUtility.JavaScriptStringEncode(BeltedorLink) + @"';
                var imgUrl = '" + System.Web.HttpUtility.JavaScriptStringEncode(BeltedorImg) + @"';
                window.onload = wechatshare(timestamp, appId, nonceStr, signature, title, desc, pageUrl, imgUrl);
            </script>
            ");
            return strScript.ToString();
        }

    }
}
