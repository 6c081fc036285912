/*
 * Handles a WeChat official account's server side: checking request signatures, answering pushed
 * messages and events, publishing the custom menu, and linking WeChat users to member records
 * through OAuth. ApiCallalorMsg parses an incoming XML message and updates the visitor tables
 * through AldaRaGetPerson. It then routes the message by type to keyword rules, activity QR codes
 * or a fixed default article, and wraps the chosen body with ReturnMessage. AldaRaGetOpenId and
 * AldaRaGetPerson call each other, and both store their results in the ASP.NET session. Every SQL
 * statement is built by concatenation, with text values passed through SqlSafe.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Xml;
using CmsCore;
using CmsCore.PrivaNix;
using CmsCore.BeltedorEnum;
using CmsHelpers;
using CmsData;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PublicAccountAdmin
{
    /// <summary>
    /// 微信公众平台接口
    /// </summary>
    public class WechatApi
    {
        /// <summary>
        /// 微信验证方法
        /// </summary>
        /// <param name="Token">Token</param>
        /// <returns></returns>
        public static bool CheckSignature(string Token)
        {
            // The signature, timestamp and nonce come from the current request, so this only gives
            // a meaningful answer inside the request WeChat uses to verify the server URL.
            string signature = WebHelper.AldaRaRequest("signature");
            string timestamp = WebHelper.AldaRaRequest("timestamp");
            string nonce = WebHelper.AldaRaRequest("nonce");

            string[] ArrTmp = { Token, timestamp, nonce };
            // Sorts the token, timestamp and nonce with the default string comparer, so the joined
            // string does not depend on argument order; for example token "abc", timestamp
            // "1400000000" and nonce "xyz" join as "1400000000abcxyz".
            Array.Sort(ArrTmp); //字典排序
            string tmpStr = string.Join("", ArrTmp);
            // HashPasswordForStoringInConfigFile with "SHA1" returns the SHA-1 digest as
            // upper-case hexadecimal text.
            tmpStr = FormsAuthentication.HashPasswordForStoringInConfigFile(tmpStr, "SHA1");
            // Lower-cases the hex digest because the comparison below is case-sensitive and the
            // incoming signature is compared against lower-case text.
            tmpStr = tmpStr.ToLower();
            // Any mismatch returns false, including a missing signature parameter, because the
            // SHA-1 hex string is never empty.
            if (tmpStr.Equals(signature))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 响应微信发送的消息
        /// </summary>
        /// <param name="BeltedorWechatXML">Xml文件</param>
        /// <param name="Gh">GetHdh类</param>
        public static void ApiCallalorMsg(string BeltedorWechatXML, GetBeltedor Gh)
        {
            // The method writes its reply straight to the response through WebHelper.AldaRaOver
            // instead of returning it; BeltedorReturnLr collects only the inner part of the reply
            // XML, and ReturnMessage adds the envelope at the end.
            string BeltedorMsgType, BeltedorEventName;
            string BeltedorMessage = "";
            string BeltedorSql, BeltedorTpLeibie;

            //读取接收到的消息并解析
            XmlDocument xmlDoc = new XmlDocument();
            // Clearing XmlResolver stops the parser from fetching any external resource that the
            // posted XML refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(BeltedorWechatXML);
            // The message's root element is named "xml"; LoadXml throws on malformed input, and
            // nodelist[0] is null if no such element exists.
            XmlNodeList nodelist = xmlDoc.GetElementsByTagName("xml");
            XmlNode xn = nodelist[0];
            // The "//" XPath searches the whole document, not only the children of xn, so each
            // lookup finds the first element of that name anywhere; a missing element makes
            // SelectSingleNode return null and InnerText throw.
            string BeltedorFromuserNameValue = xn.SelectSingleNode("//FromUserName").InnerText;
            string BeltedorToUserNameValue = xn.SelectSingleNode("//ToUserName").InnerText;
            string BeltedorReturnLr = "";
            string CallalorMrMc = "";
            string CallalorMrNr = "";
            string CallalorMrTp = "";
            string CallalorMrWz = "";


            //判断会员是否存在
            BeltedorSql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysjJr where CallalorWxh='" + SqlSafe(BeltedorFromuserNameValue) + "'";
            // Makes sure the sender has a row in CallalorHysjJr before anything else, so later
            // updates such as the location one find an existing row.
            if (DataAccess.CountCmd(BeltedorSql) == 0)
            {
                BeltedorSql = "insert into " + AllVar.SjkQz() + "CallalorHysjJr(CallalorWxh) values('" + SqlSafe(BeltedorFromuserNameValue) + "')";
                DataAccess.ExecuteCmd(BeltedorSql);
            }
            // Passing "1" as isWrite makes AldaRaGetPerson fetch the WeChat profile and write
            // subscription state, union id, avatar and nickname into CallalorHysjJr.
            AldaRaGetPerson(Gh, BeltedorFromuserNameValue,"1");
            //写入session
            HttpContext.Current.Session[AllVar.Wxh] = BeltedorFromuserNameValue;
            HttpContext.Current.Session[AllVar.Gzh] = BeltedorToUserNameValue;
            HttpContext.Current.Session[AllVar.Jms] = "2";
            // Jmh is the Jms digit followed by CharAddCode of the sender id with that digit as the
            // second argument; since Jms is fixed at "2" here, Jmh always begins with "2".
            HttpContext.Current.Session[AllVar.Jmh] = HttpContext.Current.Session[AllVar.Jms].ToString() + AldaRaGetSub.CharAddCode(HttpContext.Current.Session[AllVar.Wxh].ToString(), Convert.ToInt16(HttpContext.Current.Session[AllVar.Jms].ToString()));
            BeltedorEnCallalorGzjk HenGzjk = new BeltedorEnCallalorGzjk();
            // Loads the interface settings for the "wx" platform; its fields supply the default
            // reply, the working-hours check and the off-hours text used below.
            HenGzjk.setValue("wx");
            //插入默认回复
            if (WebHelper.AldaRaGetNum(HenGzjk.CallalorId) > 0)
            {
                // The default article fields are filled only when the loaded settings have a
                // numeric id above zero; otherwise they stay empty and the fallback article has an
                // empty title, description and picture.
                CallalorMrMc = HenGzjk.CallalorMc;
                CallalorMrNr = HenGzjk.CallalorJbjs;
                CallalorMrTp = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + HenGzjk.CallalorGzt;
            }
            // CallalorMrWz is the site base (CallalorJym plus CallalorSsMl) followed by "m";
            // callers that need the bare base strip that last character with Remove(Length - 1,
            // 1).
            CallalorMrWz = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m";
            //根据微信发送的消息类型回复对应消息
            BeltedorMsgType = xn.SelectSingleNode("//MsgType").InnerText;
            // Events go through the inner switch; every other message type, such as text, is
            // handled by the default branch.
            switch (BeltedorMsgType)
            {
                case "event"://事件
                    BeltedorEventName = xn.SelectSingleNode("//Event").InnerText;
                    switch (BeltedorEventName)
                    {
                        case "subscribe"://关注事件
                            // A subscribe event carries a non-empty EventKey only when the user
                            // followed by scanning a parameterised QR code.
                            string content = xn.SelectSingleNode("//EventKey").InnerText;
                            // The "qrscene_" prefix is removed so that GetWxActive sees the same
                            // key shape as a SCAN event; it receives the site base without the
                            // trailing "m".
                            if (content.Trim().Length > 0)
                            {
                                //扫描带参数二维码事件
                                content = content.Replace("qrscene_", "");
                                //处理内容
                                BeltedorReturnLr = GetWxActive(Gh, content, CallalorMrWz.Remove(CallalorMrWz.Length - 1, 1));
                            }
                            else
                            {
                                //判断是否启用
                                BeltedorSql = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorGz='y'";
                                // Looks for any reply rule flagged CallalorGz='y', which marks the
                                // rule used for new followers.
                                if (DataAccess.CountCmd(BeltedorSql) > 0)
                                {
                                    // Only rules with CallalorLb above zero are picked; Top 1
                                    // without an ORDER BY leaves the choice among several flagged
                                    // rules to the database.
                                    BeltedorSql = "Select Top 1 CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorGz='y' And CallalorLb >0 ";
                                    BeltedorTpLeibie = DataAccess.GetFieldValue(BeltedorSql, "CallalorSx");
                                    // CallalorMrMc is reused to hold the rule id, which is spliced
                                    // unquoted into the numeric CallalorLb filter of the content
                                    // queries below.
                                    CallalorMrMc = DataAccess.GetFieldValue(BeltedorSql, "CallalorId");
                                    // CallalorSx holds the reply type; a value other than "text"
                                    // or "news" leaves BeltedorReturnLr empty, so the reply
                                    // carries only the envelope.
                                    switch (BeltedorTpLeibie)
                                    {
                                        case "text":
                                            BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                            BeltedorReturnLr = BuildTextReply(BeltedorSql, Gh);
                                            break;
                                        case "news":
                                            BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                            BeltedorReturnLr = AldaRaGetTwLink(BeltedorSql, Gh);
                                            break;
                                    }
                                }
                                else
                                {
                                    // With no follower rule, replies with a one-article news
                                    // message built from the default settings loaded earlier.
                                    BeltedorReturnLr = "<MsgType>news</MsgType>";
                                    BeltedorReturnLr += "<ArticleCount>1</ArticleCount>";
                                    BeltedorReturnLr += "<Articles>";
                                    BeltedorReturnLr += "<item>";
                                    // In this branch CallalorMrMc has not been overwritten, so it
                                    // still holds the default title rather than a rule id.
                                    BeltedorReturnLr += "<Title>" + CallalorMrMc + "</Title>";
                                    BeltedorReturnLr += "<Description>" + CallalorMrNr + "</Description>";
                                    BeltedorReturnLr += "<PicUrl><![CDATA[" + CallalorMrTp + "]]></PicUrl>";
                                    // The article link is the mobile site root (base plus "m")
                                    // passed through AldaRaGetSub.SetUrlValue with the current
                                    // GetBeltedor.
                                    BeltedorReturnLr += "<Url><![CDATA[" + AldaRaGetSub.SetUrlValue(CallalorMrWz, Gh) + "]]></Url>";
                                    BeltedorReturnLr += "</item>";
                                    BeltedorReturnLr += "</Articles>";
                                }
                            }
                            break;
                        case "CLICK"://菜单点击事件
                            // For a menu click the EventKey is the click button's key, which
                            // CallalorXtszMenu fills from CallalorSx; it is matched here against
                            // rule names in CallalorHflb.
                            BeltedorReturnLr = xn.SelectSingleNode("//EventKey").InnerText;
                            BeltedorSql = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorMc='" + SqlSafe(BeltedorReturnLr) + "'";
                            // The count checks only the name, but the row read next must also have
                            // CallalorLb above zero.
                            if (DataAccess.CountCmd(BeltedorSql) > 0)
                            {
                                BeltedorSql = "Select CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorMc='" + SqlSafe(BeltedorReturnLr) + "' And CallalorLb >0 ";
                                BeltedorTpLeibie = DataAccess.GetFieldValue(BeltedorSql, "CallalorSx");
                                CallalorMrMc = DataAccess.GetFieldValue(BeltedorSql, "CallalorId");
                                switch (BeltedorTpLeibie)
                                {
                                    case "text":
                                        BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                        BeltedorReturnLr = BuildTextReply(BeltedorSql, Gh);
                                        break;
                                    case "news":
                                        BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                        BeltedorReturnLr = AldaRaGetTwLink(BeltedorSql, Gh);
                                        break;
                                }
                            }
                            else
                            {
                                // When no rule matches the key, falls back to the general rule
                                // flagged CallalorTy='y', then to the default article.
                                BeltedorSql = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorTy='y'";
                                if (DataAccess.CountCmd(BeltedorSql) > 0)
                                {
                                    BeltedorSql = "Select Top 1 CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorTy='y' And CallalorLb >0 ";
                                    BeltedorTpLeibie = DataAccess.GetFieldValue(BeltedorSql, "CallalorSx");
                                    CallalorMrMc = DataAccess.GetFieldValue(BeltedorSql, "CallalorId");
                                    switch (BeltedorTpLeibie)
                                    {
                                        case "text":
                                            BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                            BeltedorReturnLr = BuildTextReply(BeltedorSql, Gh);
                                            break;
                                        case "news":
                                            BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                            BeltedorReturnLr = AldaRaGetTwLink(BeltedorSql, Gh);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Same fixed default article as in the subscribe branch, built
                                    // from the settings loaded before the switch.
                                    BeltedorReturnLr = "<MsgType>news</MsgType>";
                                    BeltedorReturnLr += "<ArticleCount>1</ArticleCount>";
                                    BeltedorReturnLr += "<Articles>";
                                    BeltedorReturnLr += "<item>";
                                    BeltedorReturnLr += "<Title>" + CallalorMrMc + "</Title>";
                                    BeltedorReturnLr += "<Description>" + CallalorMrNr + "</Description>";
                                    BeltedorReturnLr += "<PicUrl><![CDATA[" + CallalorMrTp + "]]></PicUrl>";
                                    BeltedorReturnLr += "<Url><![CDATA[" + AldaRaGetSub.SetUrlValue(CallalorMrWz, Gh) + "]]></Url>";
                                    BeltedorReturnLr += "</item>";
                                    BeltedorReturnLr += "</Articles>";
                                }
                            }
                            break;
                        case "SCAN":
                            //扫描带参数二维码事件
                            //获取传入的值
                            string content1 = xn.SelectSingleNode("//EventKey").InnerText;

                            // Unlike subscribe, a SCAN event's EventKey is passed on unchanged,
                            // without stripping "qrscene_".
                            BeltedorReturnLr = GetWxActive(Gh, content1, CallalorMrWz.Remove(CallalorMrWz.Length - 1, 1));
                            break;
                        case "LOCATION":
                            string lat = string.Empty, lng = string.Empty;
                            // Latitude and longitude are stored as one text value, "lat,lng", in
                            // CallalorLocXY.
                            lat = xn.SelectSingleNode("//Latitude").InnerText;
                            lng = xn.SelectSingleNode("//Longitude").InnerText;
                            // Updates the location on the member table first; no row is changed if
                            // no member has this WeChat id.
                            BeltedorSql = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorLocXY='" + SqlSafe(lat) + "," + SqlSafe(lng) + "' where CallalorWxh='" + SqlSafe(BeltedorFromuserNameValue) + "'";
                            DataAccess.ExecuteCmd(BeltedorSql);
                            lat = xn.SelectSingleNode("//Latitude").InnerText;
                            lng = xn.SelectSingleNode("//Longitude").InnerText;
                            // Updates the visitor row if it exists or inserts one with the
                            // location; after the earlier insert this row normally exists already.
                            BeltedorSql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysjJr where CallalorWxh='" + SqlSafe(BeltedorFromuserNameValue) + "'";
                            if (DataAccess.CountCmd(BeltedorSql) > 0)
                            {
                                BeltedorSql = "update "+AllVar.SjkQz()+"CallalorHysjJr set CallalorLocXY='" + SqlSafe(lat) + "," + SqlSafe(lng) + "' where CallalorWxh='" + SqlSafe(BeltedorFromuserNameValue) + "'";
                            }
                            else
                            {
                                BeltedorSql = "insert into " + AllVar.SjkQz() + "CallalorHysjJr(CallalorWxh,CallalorLocXY) values('" + SqlSafe(BeltedorFromuserNameValue) + "','" + SqlSafe(lat) + "," + SqlSafe(lng) + "')";
                            }
                            DataAccess.ExecuteCmd(BeltedorSql);
                            //不反回信息
                            WebHelper.AldaRaOver("success");
                            // Returns before ReturnMessage, so a location report is answered only
                            // with "success" and gets no message.
                            return;

                    }
                    // Event names not listed above, such as unsubscribe, leave BeltedorReturnLr
                    // empty, so the reply built at the end holds only the envelope and timestamp.
                    break;
                default://其它信息
                    //检查是否上班时间
                    bool isWord = false;
                    // CallalorTslr is the configured off-hours text; if it is blank, the fixed
                    // text below is used instead.
                    string offW = HenGzjk.CallalorTslr;
                    // The working-hours check runs only when CallalorSxbts is Yes; otherwise
                    // isWord stays false and every message goes through normal routing.
                    if (HenGzjk.CallalorSxbts.Equals(CmsCore.BeltedorEnum.BeltedorMainEnum.YesNo.Yes))
                    {
                        // The current time counts as within hours only when both comparisons
                        // return 1: the current time against CallalorSbsj, and CallalorXbsj
                        // against the current time.
                        bool sb = WebHelper.AldaRaCompareTime(DateTime.Now.ToShortTimeString(), HenGzjk.CallalorSbsj) == 1 ;
                        bool xb = (WebHelper.AldaRaCompareTime(HenGzjk.CallalorXbsj, DateTime.Now.ToShortTimeString()) == 1);
                        if (sb && xb)
                        {
                            isWord = false;
                        }
                        else
                        {
                            isWord = true;
                            // Blank or whitespace-only configured text is replaced by a fixed
                            // Chinese notice asking the user to contact service during working
                            // hours.
                            if (offW.Trim().Length < 1)
                            {
                                offW = "现在是下班时间，请在上班时间联系客服！";
                            }
                        }
                    }
                    //非上班时间
                    if (isWord)
                    {
                        // isWord true means outside working hours; the reply is then always this
                        // text, whatever the user sent.
                        BeltedorReturnLr = "<MsgType><![CDATA[text]]></MsgType><Content><![CDATA[" + offW + "]]></Content><FuncFlag>0</FuncFlag>";
                    }
                    else
                    {
                        // Only text messages carry Content; for images, voice and similar messages
                        // the keyword is the empty string, which matches only a rule whose name is
                        // empty.
                        BeltedorReturnLr = xn.SelectSingleNode("//Content") != null ? xn.SelectSingleNode("//Content").InnerText : "";
                        //判断是否存在自定义访问，BeltedorReturnLr变量受到覆盖
                        BeltedorSql = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorMc='" + SqlSafe(BeltedorReturnLr) + "'";
                        // The message text is used as an exact rule name, so "Help" and "help "
                        // are different keywords.
                        if (DataAccess.CountCmd(BeltedorSql) > 0)
                        {
                            BeltedorSql = "Select CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorMc='" + SqlSafe(BeltedorReturnLr) + "' And CallalorLb >0 ";
                            BeltedorTpLeibie = DataAccess.GetFieldValue(BeltedorSql, "CallalorSx");
                            CallalorMrMc = DataAccess.GetFieldValue(BeltedorSql, "CallalorId");
                            switch (BeltedorTpLeibie)
                            {
                                case "text":
                                    BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                    BeltedorReturnLr = BuildTextReply(BeltedorSql, Gh);
                                    break;
                                case "news":
                                    BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                    BeltedorReturnLr = AldaRaGetTwLink(BeltedorSql, Gh);
                                    break;
                            }
                        }
                        else
                        {
                            // Unmatched text falls back to the general CallalorTy='y' rule, then
                            // to the default article, the same as an unmatched menu click.
                            BeltedorSql = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorTy='y'";
                            if (DataAccess.CountCmd(BeltedorSql) > 0)
                            {
                                BeltedorSql = "Select Top 1 CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorTy='y' And CallalorLb >0 ";
                                BeltedorTpLeibie = DataAccess.GetFieldValue(BeltedorSql, "CallalorSx");
                                CallalorMrMc = DataAccess.GetFieldValue(BeltedorSql, "CallalorId");
                                switch (BeltedorTpLeibie)
                                {
                                    case "text":
                                        BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                        BeltedorReturnLr = BuildTextReply(BeltedorSql, Gh);
                                        break;
                                    case "news":
                                        BeltedorSql = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + CallalorMrMc + " order by CallalorPl asc";
                                        BeltedorReturnLr = AldaRaGetTwLink(BeltedorSql, Gh);
                                        break;
                                }
                            }
                            else
                            {
                                BeltedorReturnLr = "<MsgType>news</MsgType>";
                                BeltedorReturnLr += "<ArticleCount>1</ArticleCount>";
                                BeltedorReturnLr += "<Articles>";
                                BeltedorReturnLr += "<item>";
                                BeltedorReturnLr += "<Title>" + CallalorMrMc + "</Title>";
                                BeltedorReturnLr += "<Description>" + CallalorMrNr + "</Description>";
                                BeltedorReturnLr += "<PicUrl><![CDATA[" + CallalorMrTp + "]]></PicUrl>";
                                BeltedorReturnLr += "<Url><![CDATA[" + AldaRaGetSub.SetUrlValue(CallalorMrWz, Gh) + "]]></Url>";
                                BeltedorReturnLr += "</item>";
                                BeltedorReturnLr += "</Articles>";
                            }
                        }
                    }
                    break;
            }
            // The original sender becomes the reply's recipient; ReturnMessage does the swap.
            BeltedorMessage = ReturnMessage(BeltedorFromuserNameValue, BeltedorToUserNameValue, BeltedorReturnLr);
            // AldaRaOver writes the finished XML as the response body.
            WebHelper.AldaRaOver(BeltedorMessage);
        }


        /// <summary>
        /// 生成回复信息的XML数据包
        /// </summary>
        /// <param name="FromUser">发送者</param>
        /// <param name="ToUser">接收者</param>
        /// <param name="ReturnLr">信息内容</param>
        /// <returns></returns>
        public static string ReturnMessage(string FromUser, string ToUser, string ReturnLr)
        {
            // Wraps a reply body in the <xml> envelope; ReturnLr must already be well-formed inner
            // XML, because nothing is escaped here.
            string strMessage = "";
            //设添加xml头
            strMessage = "<xml>";
            //将接收到的发送者和接收者交换
            strMessage = strMessage + "<ToUserName><![CDATA[" + FromUser + "]]></ToUserName>";
            // FromUser and ToUser are the incoming message's sender and receiver, so they are
            // written in swapped positions.
            strMessage = strMessage + "<FromUserName><![CDATA[" + ToUser + "]]></FromUserName>";
            //设置传送时间
            strMessage = strMessage + "<CreateTime>" + DateTime.Now.Ticks.ToString() + "</CreateTime>";
            //添加返回信息
            strMessage += ReturnLr;
            //添加XML尾部
            strMessage += "</xml>";
            //返回信息
            return strMessage;
        }

        /// <summary>
        /// 获取文章连接
        /// </summary>
        /// <param name="Sql">sql语句</param>
        /// <returns></returns>
        public static string BuildTextReply(string Sql, GetBeltedor Gh)
        {
            // Builds a text reply from only the first row of the query; the query must select
            // CallalorMc, CallalorLr and CallalorWz.
            string BeltedorWzMc = "", BeltedorReturnLr = "";

            //提取文章名称、摘要、LJ

            string CallalorMrMc = DataAccess.GetFieldValue(Sql, "CallalorMc");
            // Each GetFieldValue call takes its value from the same SQL text, so the three values
            // come from the row that query returns first.
            string CallalorMrNr = DataAccess.GetFieldValue(Sql, "CallalorLr");
            string CallalorMrWz = DataAccess.GetFieldValue(Sql, "CallalorWz");
            if (!string.IsNullOrEmpty(CallalorMrWz))
            {
                if (!CallalorMrWz.StartsWith("http://") && !CallalorMrWz.StartsWith("https://"))
                {
                    // A relative link is resolved against the mobile site; with base "X" and link
                    // "news/1.aspx" the result is "Xm/news/1.aspx".
                    CallalorMrWz = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/" + CallalorMrWz;
                }
            }
            else
            {
                // An empty link points to the base followed by "/m".
                CallalorMrWz = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "/m";
            }
            // Every link, absolute or not, passes through AldaRaGetSub.SetUrlValue with the
            // current GetBeltedor before it is used.
            CallalorMrWz = AldaRaGetSub.SetUrlValue(CallalorMrWz, Gh);
            // The content is an HTML anchor on the title followed by a full-width colon and the
            // summary, placed in CDATA below so the markup is kept.
            BeltedorWzMc = "<a href=\"" + CallalorMrWz + "\">" + CallalorMrMc + "</a>：" + CallalorMrNr;


            BeltedorReturnLr += "<MsgType><![CDATA[text]]></MsgType>";
            BeltedorReturnLr += "<Content><![CDATA[" + BeltedorWzMc + "]]></Content>";
            // FuncFlag 0 is written with every text reply in this file.
            BeltedorReturnLr += "<FuncFlag>0</FuncFlag>";
            return BeltedorReturnLr;
        }

        /// <summary>
        /// 获取图文链接消息
        /// </summary>
        /// <param name="Sql">Sql语句</param>
        /// <returns></returns>
        public static string AldaRaGetTwLink(string Sql, GetBeltedor Gh)
        {
            // Builds a multi-article news reply with one item per row, in the order the query
            // returns them; ArticleCount equals the row count, so zero rows give a count of 0 and
            // an empty Articles element.
            string BeltedorTw = "", BeltedorTwDh, BeltedorReturnLr = "";
            int BeltedorTwSl = 0;

            string BeltedorMrMc, BeltedorMrNr, BeltedorMrWz, BeltedorMrTp;
            // The using block disposes the DataTable once the items are built.
            using (DataTable BeltedorDt = DataAccess.GetDataTable(Sql))
            {
                foreach (DataRow dr in BeltedorDt.Rows)
                {
                    BeltedorTwSl++;
                    //提取文章名称、摘要、图片、LJ
                    BeltedorMrMc = dr[0].ToString();
                    // Columns are read by position, so the query must select title, summary, link
                    // and picture in exactly that order; the news queries in ApiCallalorMsg do.
                    BeltedorMrNr = dr[1].ToString();
                    BeltedorMrWz = dr[2].ToString();
                    BeltedorMrTp = dr[3].ToString();
                    // A relative picture path is joined as base + "/" + path, while an empty
                    // picture stays empty, so the item has no image.
                    if (!string.IsNullOrEmpty(BeltedorMrTp))
                    {
                        if (!BeltedorMrTp.StartsWith("http://") && !BeltedorMrTp.StartsWith("https://"))
                        {
                            BeltedorMrTp = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "/" + BeltedorMrTp;
                        }
                    }
                    // Links follow the same rules as BuildTextReply: absolute kept, relative put
                    // under base + "m/", and empty mapped to base + "/m".
                    if (!string.IsNullOrEmpty(BeltedorMrWz))
                    {
                        if (!BeltedorMrWz.StartsWith("http://") && !BeltedorMrWz.StartsWith("https://"))
                        {
                            BeltedorMrWz = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/" + BeltedorMrWz;
                        }
                    }
                    else
                    {
                        BeltedorMrWz = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "/m";
                    }
                    BeltedorTw += "<item>";
                    BeltedorTw += "<Title>" + BeltedorMrMc + "</Title>";
                    BeltedorTw += "<Description>" + BeltedorMrNr + "</Description>";
                    BeltedorTw += "<PicUrl><![CDATA[" + BeltedorMrTp + "]]></PicUrl>";
                    BeltedorTw += "<Url><![CDATA[" + AldaRaGetSub.SetUrlValue(BeltedorMrWz, Gh) + "]]></Url>";
                    BeltedorTw += "</item>";
                }
            }

            BeltedorTwDh = "<MsgType>news</MsgType>";
            // The count is written after the loop because it is only known once every row has been
            // visited.
            BeltedorTwDh += "<ArticleCount>" + BeltedorTwSl.ToString() + "</ArticleCount>";
            BeltedorTwDh += "<Articles>" + BeltedorTw;
            BeltedorTwDh += "</Articles>";
            // News replies carry FuncFlag 1, text replies 0.
            BeltedorTwDh += "<FuncFlag>1</FuncFlag>";

            BeltedorReturnLr = BeltedorTwDh;

            return BeltedorReturnLr;
        }


        #region ==========================微信公众平台==================================
        /// <summary>
        /// 创建微信菜单
        /// </summary>
        /// <param name="AcsTkn">接口token</param>
        /// <returns>创建结果</returns>
        public static string CallalorXtszMenu(string AcsTkn, GetBeltedor Gh)
        {
            // Builds the custom menu JSON by hand from CallalorGzcd, deletes the current menu,
            // then posts the new one; returns the create call's raw response text.
            string BeltedorSql;
            // The create call uses the AcsTkn passed in, while the delete below obtains its own
            // token.
            string BeltedorUrl = "https://api.weixin.qq.com/cgi-bin/menu/create?access_token=" + AcsTkn;
            string ReturnValue = "";
            string BeltedorMcID, BeltedorMc, BeltedorSx, BeltedorMcTy, BeltedorMcWz;
            StringBuilder sbMenu = new StringBuilder();
            BeltedorAdminGzpt BeltedorHgzpt = new BeltedorAdminGzpt();
            //得到sql命令
            string Lx=WebHelper.AldaRaRequest("Lx");
            int MenuCount = 0, SubMenuCount;
            // Top-level buttons are rows whose CallalorLb is 0, sorted by CallalorPl; a child
            // row's CallalorLb holds its parent's CallalorId.
            BeltedorSql = "select CallalorId,CallalorMc,CallalorSx from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorGzcd Where CallalorLb=0 order by CallalorPl asc";

            //组合菜单
            sbMenu.Append("{\n");
            // Example output: a parent "A" with children "B" (CallalorSx "|url|n.aspx") and "C"
            // (CallalorSx "k1"), then a leaf "D" (CallalorSx "k2"), gives
            // {"button":[{"name":"A","sub_button":[{view B},{click C, key k1}]},{click D, key
            // k2}]}.
            sbMenu.Append("\"button\":[\n");

            using (DataTable BeltedorDtMenu = DataAccess.GetDataTable(BeltedorSql))
            {

                // MenuCount exists only to put a comma before every top-level button except the
                // first.
                foreach (DataRow dr in BeltedorDtMenu.Rows)
                {
                    BeltedorMcID = dr[0].ToString();
                    BeltedorMc = dr[1].ToString();
                    BeltedorSx = dr[2].ToString();
                    SubMenuCount = 0;
                    //构造非第一个菜单
                    if (MenuCount > 0)
                    {
                        // SubMenuCount is reset to 0 for each top-level row, so child commas
                        // restart with each parent.
                        sbMenu.Append(",\n");
                    }
                    //若果SX等于0,查找其下是否还存在子菜单
                    if (BeltedorSx == "0")
                    {
                        // CallalorSx "0" marks a parent button whose children are loaded by its
                        // id; a parent with no children is still written, with an empty sub_button
                        // list.
                        sbMenu.Append("{\n");
                        sbMenu.Append("\"name\":\"" + BeltedorMc + "\",\n");
                        sbMenu.Append("\"sub_button\":[\n");
                        // BeltedorMcID is overwritten by the child rows, which is harmless because
                        // the parent id has already been used in this query.
                        BeltedorSql = "select CallalorId,CallalorMc,CallalorSx from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorGzcd Where CallalorLb=" + BeltedorMcID + " order by CallalorPl asc";
                        using (DataTable BeltedorDtSubMenu = DataAccess.GetDataTable(BeltedorSql))
                        {
                            foreach (DataRow dr2 in BeltedorDtSubMenu.Rows)
                            {
                                BeltedorMcID = dr2[0].ToString();
                                BeltedorMc = dr2[1].ToString();
                                BeltedorSx = dr2[2].ToString();
                                //判断是否重不是第一个元素
                                if (SubMenuCount > 0)
                                {
                                    // Comma before every child except the first in this parent's
                                    // list.
                                    sbMenu.Append(",\n");
                                }
                                //判断是否菜单微视图  
                                if (BeltedorSx.IndexOf("|url|") >= 0)
                                {
                                    //替换菜单URL标识
                                    BeltedorSx = BeltedorSx.Replace("|url|", "");
                                    if (BeltedorSx.IndexOf("http://") == 0)
                                    {
                                        BeltedorMcWz = BeltedorSx;
                                    }
                                    else
                                    {
                                        // When Gh._boolDonformobilesite is true the path goes
                                        // under base + "m/", otherwise straight after the base.
                                        if (Gh._boolDonformobilesite)
                                        {
                                            BeltedorSx = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/" + BeltedorSx.Replace("|url|", "");
                                        }
                                        else
                                        {
                                            BeltedorSx = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorSx.Replace("|url|", "");
                                        }
                                        BeltedorMcWz = BeltedorSx;
                                    }

                                    // "|url|" values become view buttons that open a URL; any
                                    // other CallalorSx becomes a click button whose key comes back
                                    // as the EventKey that ApiCallalorMsg matches.
                                    sbMenu.Append("{\n");
                                    sbMenu.Append("\"type\":\"view\",\n");
                                    sbMenu.Append("\"name\":\"" + BeltedorMc + "\",\n");
                                    sbMenu.Append("\"url\":\"" + BeltedorMcWz + "\"\n");
                                    sbMenu.Append("}");

                                }
                                else
                                {
                                    sbMenu.Append("{\n");
                                    sbMenu.Append("\"type\":\"click\",\n");
                                    sbMenu.Append("\"name\":\"" + BeltedorMc + "\",\n");
                                    sbMenu.Append("\"key\":\"" + BeltedorSx + "\"\n");
                                    sbMenu.Append("}");
                                }
                                SubMenuCount = SubMenuCount + 1;
                            }
                        }
                        // Closes the children array and the parent object.
                        sbMenu.Append("]\n");
                        sbMenu.Append("}\n");
                    }
                    else
                    {
                        //判断是否菜单微视图  
                        if (BeltedorSx.IndexOf("|url|") >= 0)
                        {
                            //替换菜单URL标识
                            BeltedorSx = BeltedorSx.Replace("|url|", "");
                            if (BeltedorSx.StartsWith("http://"))
                            {
                                BeltedorMcWz = BeltedorSx;
                            }
                            else
                            {
                                // Same mobile or desktop choice as for children, driven by
                                // Gh._boolDonformobilesite.
                                if (Gh._boolDonformobilesite)
                                {
                                    BeltedorSx = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/" + BeltedorSx.Replace("|url|", "");
                                }
                                else
                                {
                                    BeltedorSx = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorSx.Replace("|url|", "");
                                }
                                
                                BeltedorMcWz = BeltedorSx;
                            }

                            sbMenu.Append("{\n");
                            sbMenu.Append("\"type\":\"view\",\n");
                            sbMenu.Append("\"name\":\"" + BeltedorMc + "\",\n");
                            sbMenu.Append("\"url\":\"" + BeltedorMcWz + "\"\n");
                            sbMenu.Append("}");

                        }
                        else
                        {
                            sbMenu.Append("{\n");
                            sbMenu.Append("\"type\":\"click\",\n");
                            sbMenu.Append("\"name\":\"" + BeltedorMc + "\",\n");
                            sbMenu.Append("\"key\":\"" + BeltedorSx + "\"\n");
                            sbMenu.Append("}");
                        }
                    }
                    MenuCount = MenuCount + 1;
                }
            }

            // Closes the button array and the root object; no JSON escaping is applied to names,
            // keys or URLs anywhere above.
            sbMenu.Append("\n]\n");
            sbMenu.Append("}");
            //在创建菜单之前先删除菜单
            ReturnValue = "https://api.weixin.qq.com/cgi-bin/menu/delete?access_token=" + BeltedorHgzpt.GetAccessToken(HttpContext.Current.Session[AllVar.SysGzptType].ToString(), Gh);
            // The delete call uses a token from GetAccessToken keyed by the session's SysGzptType
            // value, which must be set; its response is discarded.
            AldaRaWebRequest.DGetPostUrlData(ReturnValue, "post", "text/html", "utf-8");

            // Posts the JSON body to menu/create and returns whatever text WeChat answers, success
            // or error.
            ReturnValue = AldaRaWebRequest.BeltedorWebRequest(BeltedorUrl, sbMenu.ToString(), "POST", "application/x-www-form-urlencoded", "UTF-8","");
            return ReturnValue;
        }

        /// <summary>
        /// 获取产生的ID
        /// </summary>
        /// <param name="content">带参数的二维码</param>
        /// <param name="CallalorMrWz">当前路径</param>
        /// <returns>构建图文消息XML</returns>
        public static string GetWxActive(GetBeltedor Gh, string content = "", string CallalorMrWz = "")
        {
            // rq is the first eight characters of the key, lower-cased, and stays empty for keys
            // shorter than eight characters.
            string rq = content.Length >= 8 ? content.Substring(0, 8).ToLower() : "";
            string ApOrder = string.Empty;
            // nr removes every occurrence of the original-case eight-character prefix, not only
            // the leading one; keys shorter than eight give an empty nr.
            string nr = content.Length >= 8 ? content.Replace(content.Substring(0, 8), "") : "";
            // Example: "wxactivp12_3" gives rq "wxactivp" and nr "12_3", which is then split into
            // id "12" and ApOrder "3".
            if (rq == "wxactivp")
            {
                // A "wxactivp" key without an underscore makes Split('_')[1] throw
                // IndexOutOfRangeException.
                ApOrder = nr.Split('_')[1];
                nr = nr.Split('_')[0];
            }
            //获取微信活动相关信息
            string sql = string.Empty;
            string retMessage = string.Empty;
            
            string AmName = string.Empty;
            string AmOutline = string.Empty;
            string AmWechatPic = string.Empty;
            // The default URL, with Amid 0, is kept when rq matches none of the cases below.
            string url = "api/whd.aspx?Qd=wxactive&Amid=" + 0.ToString();
            // A non-numeric or non-positive id skips everything and returns an empty string, so
            // the caller replies with only the envelope.
            if (WebHelper.AldaRaGetNum(nr) > 0)
            {

                // Looks up the activity by AmId; only the first row is used.
                sql = "select AmName,AmOutline,AmWechatPic from " + AllVar.SjkQz() + "CallalorHdfb where AmId='" + SqlSafe(nr) + "'";
                using (DataTable Dt = DataAccess.GetDataTable(sql))
                {
                    if (Dt.Rows.Count > 0)
                    {
                        AmName = Dt.Rows[0]["AmName"].ToString();
                        AmOutline = Dt.Rows[0]["AmOutline"].ToString();
                        AmWechatPic = Dt.Rows[0]["AmWechatPic"].ToString();
                        // A relative picture path is appended directly to CallalorMrWz, which
                        // callers pass as the site base without the trailing "m".
                        if (!string.IsNullOrEmpty(AmWechatPic))
                        {
                            if (!AmWechatPic.ToLower().StartsWith("http://") && !AmWechatPic.ToLower().StartsWith("https://"))
                            {
                                AmWechatPic = CallalorMrWz + AmWechatPic;
                            }
                        }
                        // Each prefix picks the Qd value for api/whd.aspx and a bracketed Chinese
                        // label put before the title; for example "wxactive25" gives
                        // Qd=wxactive&Amid=25.
                        switch (rq)
                        {
                            case "wxactive": url = "api/whd.aspx?Qd=wxactive&Amid=" + nr;
                                AmName = "【报名】" + AmName;
                                break;
                            case "wxactivi": url = "api/whd.aspx?Qd=wxactivi&Amid=" + nr;
                                AmName = "【活动签到】" + AmName;
                                break;
                            case "wxactivo": url = "api/whd.aspx?Qd=wxactivo&Amid=" + nr;
                                AmName = "【活动签退】" + AmName;
                                break;
                            case "wxactivp": url = "api/whd.aspx?Qd=wxactivp&Amid=" + nr + "&ApOrder=" + ApOrder;
                                AmName = "【定点签到】" + AmName;
                                break;
                        }
                        // The URLs built above are always relative, so this branch always runs and
                        // puts the site base in front before SetUrlValue.
                        if (url.ToLower().Substring(0, 7) != "http://" && url.ToLower().Substring(0, 8) != "https://")
                        {
                            url = AldaRaGetSub.SetUrlValue(CallalorMrWz + url, Gh);
                        }
                        //output 构造值 
                        retMessage += "<MsgType><![CDATA[news]]></MsgType>";
                        // Unlike AldaRaGetTwLink, the title and description here are wrapped in
                        // CDATA.
                        retMessage += "<ArticleCount>1</ArticleCount>";
                        retMessage += "<Articles>";
                        retMessage += "<item>";
                        retMessage += "<Title><![CDATA[" + AmName + "]]></Title>";
                        retMessage += "<Description><![CDATA[" + AmOutline + "]]></Description>";
                        retMessage += "<PicUrl><![CDATA[" + AmWechatPic + "]]></PicUrl>";
                        retMessage += "<Url><![CDATA[" + url + "]]></Url>";
                        retMessage += "</item>";
                        retMessage += "</Articles>";
                        retMessage += "<FuncFlag>1</FuncFlag>";
                    }
                    else
                    {
                        // A valid id with no matching activity gets a fixed Chinese text saying
                        // the activity does not exist or has expired.
                        retMessage += "<MsgType><![CDATA[text]]></MsgType>";
                        retMessage += "<Content><![CDATA[活动不存在或已经过期！]]></Content>";
                        retMessage += "<FuncFlag>0</FuncFlag>";
                    }
                }
            }
            // Returns the inner reply body only; ApiCallalorMsg wraps it with ReturnMessage.
            return retMessage;

        }

        /// <summary>
        /// 授权并获取openID
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="Rzzt"></param>
        public static string AldaRaGetOpenId(GetBeltedor Gh,string Rzzt = "")
        {
            // The settings are chosen by the request's Lx parameter, but the app id and secret
            // below always come from the 'wx' row.
            BeltedorEnCallalorGzjk HenGzpt = new BeltedorEnCallalorGzjk();
            string CallalorLx = WebHelper.AldaRaRequest("Lx");
            HenGzpt.setValue(CallalorLx);
            // A blank Rzzt falls back to the loaded CallalorGjrz setting.
            if (Rzzt.Trim().Length == 0)
            {
                Rzzt = HenGzpt.CallalorGjrz;
            }
            string CallalorReturnValue = string.Empty, CallalorUrl = string.Empty;
            string CallalorCode = WebHelper.AldaRaRequest("Code");
            string Sql = "";
            string CallalorAppId = string.Empty;
            string CallalorAppSecret = string.Empty;
            string http = string.Empty;
            string result = string.Empty;
            //1.参数检测
            //1.1Code是否为空且已经启用认证
            if (CallalorCode.Trim().Length > 1 && Rzzt.Trim() == "y" && HenGzpt.CallalorYn == "y")
            {
                //1.2获取网址URL当前对应公众号APPID和密钥
                Sql = "Select CallalorYyid,CallalorYyms From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSsPt='wx'";
                // Reached only when the OAuth code is longer than one character, Rzzt is "y" and
                // CallalorYn is "y"; otherwise an empty string is returned and the session is left
                // untouched.
                CallalorAppId = DataAccess.GetFieldValue(Sql, "CallalorYyid");
                CallalorAppSecret = DataAccess.GetFieldValue(Sql, "CallalorYyms");
                //1.3构造、发送请求
                CallalorUrl = "https://api.weixin.qq.com/sns/oauth2/access_token?appid=" + CallalorAppId + "&secret=" + CallalorAppSecret + "&code=" + CallalorCode + "&grant_type=authorization_code";
                // Exchanges the one-time OAuth code for the user's openid with the app id and
                // secret.
                http = AldaRaWebRequest.DGetUrlData(CallalorUrl, "GET", "text/html;charset=UTF-8", "utf-8");
                //1.4解析获取openid
                JObject jobject = JObject.Parse(http);
                // JObject.Parse runs before the try, so a response that is not JSON throws out of
                // this method; a JSON error without "openid" throws inside the try and is caught.
                try
                {
                    // For a missing key the JObject indexer returns null, so ToString throws and
                    // the catch clears the session values.
                    CallalorReturnValue = jobject["openid"].ToString();
                    //写入会员信息
                    AldaRaGetPerson(Gh, CallalorReturnValue,"1");
                    //若用户已经登录则更新其微信号
                    if (WebHelper.AldaRaGetSesVal(AllVar.SesMem).Length > 1)
                    {
                        // If a member is logged in, stores the openid on that member's row,
                        // linking the account to WeChat.
                        Sql = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorWxh='" + SqlSafe(CallalorReturnValue) + "' where CallalorYh='" + SqlSafe(WebHelper.AldaRaGetSesVal(AllVar.SesMem)) + "'";
                        DataAccess.ExecuteCmd(Sql);
                    }
                    //插入session
                    WebHelper.AldaRaSetSesVal("Wxh", CallalorReturnValue);
                    // Jms gets a random number through WebHelper.AldaRaGetRandomInt(2) plus one,
                    // and Jmh is CharAddCode of the WeChat id with that number; unlike
                    // ApiCallalorMsg, Jmh is not prefixed with the Jms digit.
                    WebHelper.AldaRaSetSesVal(AllVar.Jms, (WebHelper.AldaRaGetRandomInt(2) + 1).ToString());
                    WebHelper.AldaRaSetSesVal("Jmh", AldaRaGetSub.CharAddCode(WebHelper.AldaRaGetSesVal(AllVar.Wxh), WebHelper.AldaRaGetNum(WebHelper.AldaRaGetSesVal(AllVar.Jms))));
                }
                catch
                {
                    // Any failure inside the try leaves an empty openid and clears Wxh, Jms and
                    // Jmh.
                    CallalorReturnValue = "";
                    WebHelper.AldaRaSetSesVal("Wxh", CallalorReturnValue);
                    WebHelper.AldaRaSetSesVal(AllVar.Jms, "");
                    WebHelper.AldaRaSetSesVal("Jmh", "");
                }
            }
            // Returns the openid, or an empty string when authorisation was off, the code was
            // missing or the exchange failed.
            return CallalorReturnValue;
        }
        /// <summary>
        /// 根据OPENID获取会员信息
        /// </summary>
        /// <param name="OpenId">会员OPENID</param>
        /// <returns></returns>
        public static string AldaRaGetPerson(GetBeltedor Gh, string OpenId = "",string isWrite = "")
        {
            //1.创建变量
            string BeltedorSql = "";
            // Returns the raw JSON of WeChat's user/info call, or an empty string when
            // authorisation is off or no openid could be obtained.
            string UnionID = "";//捆绑ID
            string urlAccessToken = "";
            string subscribe = "";//是否关注
            //2.检测是否已经授权
            //2.1.获取认证类型
            BeltedorEnCallalorGzjk HenGzpt = new BeltedorEnCallalorGzjk();
            string CallalorLx = WebHelper.AldaRaRequest("Lx");
            // The whole lookup runs only when the CallalorGjrz setting for the request's Lx value
            // is "y".
            HenGzpt.setValue(CallalorLx);
            //2.2.判断是否启用认证
            if (HenGzpt.CallalorGjrz == "y")

            {
                //2.3.1openid为空
                if (OpenId.Trim().Length == 0)
                {
                    // A blank OpenId is obtained through the OAuth code exchange; AldaRaGetOpenId
                    // calls back into this method only with the openid it got.
                    OpenId = AldaRaGetOpenId(Gh);
                }

                //2.3.2获取认证类型
                string BrivaRaLx = WebHelper.AldaRaRequest("Lx");
                //根据openid获取会员信息
                if (OpenId.Trim().Length > 0)
                {
                    //3.获取所有会员信息
                    BeltedorAdminGzpt HgzAdmin = new BeltedorAdminGzpt();
                    // The access token is requested for the same Lx value that chose the settings.
                    string GzAcsTkn = HgzAdmin.GetAccessToken(BrivaRaLx, Gh);
                    //获取id、昵称、头像、是否关注
                    string url = "https://api.weixin.qq.com/cgi-bin/user/info?access_token=" + GzAcsTkn + "&openid=" + OpenId + "&lang=zh_CN";
                    // Fetches the profile with lang=zh_CN; the text is returned unchanged whether
                    // or not it is written to the database.
                    urlAccessToken = AldaRaWebRequest.BeltedorGetData(url, "GET","UTF-8");

                    // Only isWrite "1" writes the profile; any other value only returns the JSON.
                    if (isWrite.Trim() == "1")
                    {
                        try
                        {
                            // A profile without subscribe, nickname or headimgurl makes the
                            // ToString calls throw, and the empty catch skips the write without
                            // reporting it.
                            JObject jobject = JObject.Parse(urlAccessToken);
                            subscribe = jobject["subscribe"].ToString();
                            string nickname = jobject["nickname"].ToString();
                            string headimgurl = jobject["headimgurl"].ToString();
                            // unionid is read only when the raw text contains that word; otherwise
                            // UnionID is stored as an empty string.
                            if (urlAccessToken.Contains("unionid"))
                            {
                                UnionID = jobject["unionid"].ToString();
                            }
                            //插入访客信息表
                            if (OpenId.Trim().Length > 5)
                            {
                                // Openids of five characters or fewer are never written.
                                BeltedorSql = "select count(*) from " + AllVar.SjkQz() + "CallalorHysjJr where CallalorWxh='" + SqlSafe(OpenId) + "'";
                                if (DataAccess.CountCmd(BeltedorSql) > 0)
                                {
                                    // The update overwrites subscription state, union id, avatar
                                    // and nickname for the visitor row with this WeChat id.
                                    BeltedorSql = "update " + AllVar.SjkQz() + "CallalorHysjJr set CallalorGzYn='" + SqlSafe(subscribe) + "',CallalorUnID='" + SqlSafe(UnionID) + "',CallalorTx='" + SqlSafe(headimgurl) + "',CallalorNc='" + SqlSafe(nickname) + "'";
                                    if (WebHelper.AldaRaGetSesVal(AllVar.SesMem).Trim().Length > 1)
                                    {
                                        // When a member is logged in, CallalorYh is copied from
                                        // the member row that already has this WeChat id, not
                                        // taken from the session.
                                        BeltedorSql = BeltedorSql + ",CallalorYh='" + SqlSafe(DataAccess.GetFieldValue("select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='" + SqlSafe(OpenId) + "'", "CallalorYh")) + "'";
                                    }
                                    BeltedorSql = BeltedorSql + " where CallalorWxh='" + SqlSafe(OpenId) + "'";
                                }
                                else
                                {
                                    // The insert uses two placeholders, [CallalorYhm] for the
                                    // column and [CallalorYhmz] for its value, which are replaced
                                    // below before the command runs.
                                    BeltedorSql = "insert into " + AllVar.SjkQz() + "CallalorHysjJr(CallalorWxh,CallalorGzYn,CallalorUnID,CallalorTx,CallalorNc,[CallalorYhm])\r\n";
                                    BeltedorSql = BeltedorSql + "Values('" + SqlSafe(OpenId) + "','" + SqlSafe(subscribe) + "','" + SqlSafe(UnionID) + "','" + SqlSafe(headimgurl) + "','" + SqlSafe(nickname) + "',[CallalorYhmz])";
                                    if (WebHelper.AldaRaGetSesVal(AllVar.SesMem).Trim().Length > 1)
                                    {
                                        // Logged in: the member name is the session's member
                                        // value, quoted and escaped.
                                        BeltedorSql = BeltedorSql.Replace("[CallalorYhm]", "CallalorYh").Replace("[CallalorYhmz]", "'" + SqlSafe(WebHelper.AldaRaGetSesVal(AllVar.SesMem)) + "'");
                                    }
                                    else
                                    {
                                        // Not logged in: the member name is looked up from
                                        // CallalorHysj by this WeChat id and is written as a
                                        // quoted value either way.
                                        BeltedorSql = BeltedorSql.Replace("[CallalorYhm]", "CallalorYh").Replace("[CallalorYhmz]", "'" + SqlSafe(DataAccess.GetFieldValue("select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='" + SqlSafe(OpenId) + "'", "CallalorYh")) + "'");
                                    }
                                }
                                // Runs whichever update or insert was built; an exception here is
                                // also swallowed by the empty catch.
                                DataAccess.ExecuteCmd(BeltedorSql);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                else
                {
                    // No openid means no profile request and an empty return value.
                    urlAccessToken = "";
                }
            }
            // The JSON is returned even when isWrite is "1", so callers can read more fields from
            // it.
            return urlAccessToken;
        }

        /// <summary>
        /// 授权并获取微信APPID
        /// </summary>
        /// <param name="ToUrl"></param>
        /// <param name="GzhAppId"></param>
        /// <param name="Scope"></param>
        public static void GetWechatId(string ToUrl = "", string GzhAppId = "", string Scope = "snsapi_base")
        {
            // Starts WeChat web authorisation by redirecting the browser; WeChat then sends the
            // user back to ToUrl with a code that AldaRaGetOpenId exchanges.
            string UrlStr = "";
            //1.参数检测
            //1.1AppId与跳转地址是否有效
            if (GzhAppId.Trim().Length > 5 && ToUrl.Trim().Length > 10)
            {
                //1.2构造地址请求
                UrlStr = "https://open.weixin.qq.com/connect/oauth2/authorize?appid=" + GzhAppId + "&";
                // The return address is URL-encoded because it sits inside the authorize URL's
                // query string.
                UrlStr = UrlStr + "redirect_uri=" + HttpContext.Current.Server.UrlEncode(ToUrl);
                // The default scope is snsapi_base, and state is always the literal "STATE".
                UrlStr = UrlStr + "&response_type=code&scope=" + Scope + "&state=STATE#wechat_redirect";
                //1.3跳转到地址
                HttpContext.Current.Response.Redirect(UrlStr);
                // Ends the response so nothing else is written after the redirect.
                HttpContext.Current.Response.End();
            }
            else
            {
                // An app id of five characters or fewer, or a target URL of ten or fewer, writes a
                // Chinese notice saying no official account is enabled instead of redirecting.
                WebHelper.AldaRaOver("没有开通微信公众号！");
            }
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns></returns>
        private static string SqlSafe(string value)
        {
            // Doubles each single quote so a value fits inside a '...' SQL literal, for example
            // "O'Neil" becomes "O''Neil"; null becomes an empty string, and it is used only for
            // quoted text values, not for the unquoted numeric ids.
            return value == null ? "" : value.Replace("'", "''");
        }
    }

}
