/*
 * Sends template messages through the WeChat template send endpoint and turns the JSON reply into
 * a status text. DrvSendQuestionTemplate passes the content through two private helpers, posts it
 * with the session's "OaAdmin" value as the recipient, then parses errcode and errmsg.
 * DrvSendWechatTemplateMessage makes no request for too-short input and returns "". That empty
 * reply fails to parse and is reported as a failure.
 */
using CmsCore.DAL;
using CmsHelpers;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Web;

namespace PublicAccountAdmin.BrivaRaApi
{
    /// <summary>
    /// 企业微信信息管理类
    /// </summary>
   public class AldaRaMSend
    {
        /// <summary>
        /// Read on each access, so it holds the session value of the current request.
        /// </summary>
        static string OaUser => WebHelper.AldaRaGetSesVal("OaAdmin");
      
        /// <summary>
        /// 发送微信模版消息
        /// </summary>
        /// <param name="PostContent">发送的消息</param>
        /// <param name="WxUser">发送的用户</param>
        public static string DrvSendWechatTemplateMessage(string PostContent, string WxUser)
        {

            string result = "";
            // Content shorter than 5 trimmed characters or a recipient shorter than 2 skips the
            // request entirely.
            if (PostContent.Trim().Length<5 || WxUser.Trim().Length<2)
            {
                result = "";
            }
            else
            {
                #region 
                // The two appends join into a single https URL that ends with the access_token
                // parameter name.
                StringBuilder UrlBuilder = new StringBuilder();
                UrlBuilder.Append("http");
                UrlBuilder.Append("s://api.weixin.qq.com/cgi-bin/message/template/send?access_token=");
                // Posts PostContent with utf-8 for both request and response and returns the raw
                // response text.
                result = AldaRaWebRequest.DGetPostUrlData(UrlBuilder.ToString(), PostContent, "utf-8", "utf-8");
                #endregion
            }

            return result;
        }
        /// <summary>
        /// 替换消息内容
        /// </summary>
        /// <param name="TypesId">消息类型</param>
        /// <param name="SendId">发送用户</param>
        private static string DrvTemplateReplaceContent(int TypesId, string SendId)
        {
            string OutTempContent = "";
            string User = WebHelper.AldaRaGetSesVal("OaAdmin");
            SendId = WebHelper.AldaRaGetNum(SendId).ToString();

            return OutTempContent;
        }
        /// <summary>
        /// 替换消息内容
        /// </summary>
        /// <param name="TempContent">原始信息</param>
        /// <param name="ReceiveId">接收对象</param>
        /// <param name="ReceiveType">接收类型</param>
        private static string DrvTemplateReplaceInformation(string TempContent, string ReceiveId, int ReceiveType = 1)
        {
            string OutTempContent = "";
            return OutTempContent;
        }

        /// <summary>
        /// 问题消息模版
        /// </summary>
        /// <param name="ReceiveId">接收人</param>
        /// <param name="SendId">发送用户</param>
        public static string DrvSendQuestionTemplate(string ReceiveId, string SendId)
        {
            string PostContent = "";
            int TypeRole = 1;
            int TypeTemplate = 1;
            // Content passes through DrvTemplateReplaceContent and then
            // DrvTemplateReplaceInformation; the result of each step feeds the next.
            PostContent = DrvTemplateReplaceContent(TypeTemplate, SendId);
            PostContent = DrvTemplateReplaceInformation(PostContent, ReceiveId, TypeRole);
            // The recipient argument is the current session's "OaAdmin" value, not ReceiveId.
            string PostResult = DrvSendWechatTemplateMessage(PostContent, OaUser);
            #region 判断结果
            // An empty or non-JSON result is reported as a failure; the too-short-input path above
            // returns "", which always is.
            JObject PostJson;
            try
            {
                PostJson = JObject.Parse(PostResult ?? "");
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return "发送失败！";
            }
            string DrvErrCode = PostJson["errcode"].ToString();
            string DrvErrMsg = PostJson["errmsg"].ToString();
            string DrvResultStr = "";
            // Only an errmsg of exactly "ok" after trimming counts as success; any other reply
            // reports both the code and the message.
            if (DrvErrMsg.Trim().Equals("ok"))
            {
                DrvResultStr = "发送成功！";
            }
            else
            {
                DrvResultStr = "发送失败！错误编码：" + DrvErrCode + "；错误说明：" + DrvErrMsg + "。";
            }

            #endregion

            return DrvResultStr;
        }
    }
}
