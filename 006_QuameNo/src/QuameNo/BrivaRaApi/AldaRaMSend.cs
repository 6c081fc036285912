/*
 * Posts WeChat template messages and turns the reply into a status text. DrvSendQuestionTemplate
 * builds the message body by passing the sender id through DrvTemplateReplaceContent and then
 * DrvTemplateReplaceInformation. It sends that body with DrvSendWechatTemplateMessage and reads
 * errcode and errmsg from the JSON reply.
 */
using TalraRa.BeltedorSysApi;
using AldaRaSub;
using System;
using System.Text;
using Newtonsoft.Json.Linq;

namespace QuameNo.BrivaRaApi
{
    /// <summary>
    /// 微信消息推送：任何事件推送关键词+链接 单个账号
    /// </summary>
    public class AldaRaMSend
    {
        //发起者的姓名
        private static string OaUser => AldaRaFun.FunGetSesVal("OaAdmin");

        /// <summary>
        /// 微信消息推送：任何事件推送关键词+链接 单个账号
        /// </summary>
        public static string DrvSendWechatTemplateMessage(string PostContent, string WxUser)
        {
            string strResult = "";
            // Content under 5 characters or a user under 2 characters (after trimming) sends
            // nothing and returns an empty string. Otherwise the content is POSTed as UTF-8 and
            // the raw reply body is returned.
            if (PostContent.Trim().Length < 5 || WxUser.Trim().Length < 2)
            {
                strResult = "";
            }
            else
            {
                StringBuilder uriString = new StringBuilder();
                uriString.Append("http");
                uriString.Append(@"s://api.weixin.qq.com/cgi-bin/message/template/send?access_token=");
                strResult = AldaRaWebRequest.DGetPostUrlData(uriString.ToString(), PostContent, "utf-8", "utf-8");
            }
            return strResult;
        }

        /// <summary>
        /// 消息推送(发送公告,发送通知,公告生效,通知生效.)
        /// </summary>
        private static string DrvTemplateReplaceContent(int TypesId, string SendId)
        {
            string strContent = ""; //模板具体内容
            AldaRaFun.FunGetSesVal("OaAdmin"); //发起的人姓名
            SendId = AldaRaFun.AldaRaGetNum(SendId).ToString();
            return strContent;
        }

        /// <summary>
        ///  消息推送(发送公告,发送通知,公告生效,通知生效.)
        /// </summary>
        private static string DrvTemplateReplaceInformation(string TempContent, string ReceiveId, int ReceiveType = 1)
        {
            string strContent = "";

            return strContent;
        }

        /// <summary>
        ///  消息推送(发送公告,发送通知,公告生效,通知生效.)
        /// </summary>
        public static string DrvSendQuestionTemplate(string ReceiveId, string SendId)
        {
            // i is passed as ReceiveType, so this path always uses type 1.
            int i = 1;
            string strRresult = "";
            // OaUser is read from the session of the current request on each call. An empty or
            // non-JSON reply is reported as a failure.
            JObject wcResult;
            try
            {
                // The sender name from the session is passed as WxUser. A name shorter than 2
                // characters fails the length check, yields an empty reply and ends in the failure
                // text.
                wcResult = JObject.Parse(DrvSendWechatTemplateMessage(
                    DrvTemplateReplaceInformation(DrvTemplateReplaceContent(1, SendId), ReceiveId, i),
                    OaUser));
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return "发送失败！";
            }
            string errcode = wcResult["errcode"].ToString();
            string errmsg = wcResult["errmsg"].ToString();
            // Success depends only on errmsg being exactly "ok" after trimming. Any other reply
            // becomes, for errcode 1 and errmsg "x", the text "发送失败！错误编码：1；错误说明：x。".
            if (errmsg.Trim().Equals("ok"))
            {
                strRresult = "发送成功！";
            }
            else
            {
                strRresult = "发送失败！错误编码：" + errcode + "；错误说明：" + errmsg + "。";
            }
            return strRresult;
        }
    }
}
