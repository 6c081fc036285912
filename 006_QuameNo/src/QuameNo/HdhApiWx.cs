/*
 * Serves a WeChat official account: it checks the server signature, reads each XML message WeChat
 * pushes, and writes a passive reply built from the reply tables in the database. ApiCallalorMsg
 * parses the message, makes sure the sender has a CallalorHysjJr row, stores the sender's profile
 * through AldaRaGetPerson, and branches on MsgType and Event. Each branch picks a reply body from
 * CallalorHflb and CallalorHflr through AldaRaGetWzLink, AldaRaGetTwLink or GetWxActive, or falls
 * back to a one-article default. ReturnMessage then wraps that body and AldaRaOver sends it. The
 * other methods cover the OAuth openid exchange, the user-info sync and the menu rebuild, and they
 * share state through HttpContext Session and the "Lx" request value that picks the CallalorGzjk
 * settings row.
 */
using System;
using System.Data;
using System.Web;
using System.Xml;
using System.Web.UI;
using System.Text;
using Newtonsoft.Json.Linq;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using AldaRaSub;

namespace QuameNo
{
    /**<summary> 系统模块--微信服务号类</summary>*/
    public class HdhApiWx
    {
        /// <summary>
        /// 授权绑定
        /// </summary>
        /// <param name="Token">公众号配置的Token</param>
        /// <returns></returns>
        public static bool CheckSignature(string Token)
        {
            // The signature is only compared at the end; the token, timestamp and nonce are what
            // get hashed.
            string signature = AldaRaFun.AldaRaRequest("signature");
            string timestamp = AldaRaFun.AldaRaRequest("timestamp");
            string nonce = AldaRaFun.AldaRaRequest("nonce");
            string[] ArrTmp = { Token, timestamp, nonce };
            // Array.Sort on strings uses the default culture-aware comparer, which puts the three
            // values in a fixed order. For example, token "tk", timestamp "123" and nonce "abc"
            // join as "123abctk".
            Array.Sort(ArrTmp);     //字典序排序
            string tmpStr = string.Join("", ArrTmp);
            // The joined string is hashed with AldaRaSHA1One.
            tmpStr = AldaRaFun.AldaRaSHA1One(tmpStr);
            // Only the computed hash is lowercased and not the incoming signature, so the
            // signature must already be lowercase to match.
            if (tmpStr.ToLower().Equals(signature))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Convenience overload that builds a new GetBeltedor for each call and forwards to the
        /// full version.
        /// </summary>
        public static void ApiCallalorMsg( string HdhWechatXML ) { ApiCallalorMsg( HdhWechatXML, new GetBeltedor() ); }
        /// <summary>
        /// Same pattern for the menu rebuild: a new GetBeltedor is passed to the two-argument
        /// overload.
        /// </summary>
        public static string CallalorXtszMenu( string AcsTkn ) { return CallalorXtszMenu( AcsTkn, new GetBeltedor() ); }

        /// <summary>
        /// 公众平台Api自动回复程序参考
        /// </summary>
        /// <param name="HdhWechatXML">微信返回的XML数据结构</param>
        public static void ApiCallalorMsg( string HdhWechatXML, GetBeltedor Gh )
        {
            //保存查询SQL
            string SQLHd;
            //初始化公共变量
            XmlDocument msgXmlHq = new XmlDocument();
            // With XmlResolver set to null, LoadXml does not fetch any external DTD or entity that
            // the incoming XML names.
            msgXmlHq.XmlResolver = null;
            msgXmlHq.LoadXml( HdhWechatXML );
            // node is only the context for the lookups below. Every XPath starts with //, so it
            // searches the whole document. A missing element makes SelectSingleNode return null,
            // and reading .InnerText then throws.
            XmlNodeList nodeList = msgXmlHq.GetElementsByTagName( "xml" ); //获得节点列表
            XmlNode node = nodeList[0];

            #region 先处理数据

            //====返回发送人微信号
            string Wxhdh = node.SelectSingleNode( "//FromUserName" ).InnerText; //【重要】
            //====返回发送人微信号
            //====返回公众账号
            string Gzhdh = node.SelectSingleNode( "//ToUserName" ).InnerText; //【重要】
            //====返回公众账号
            string Zckey = "";
            // Pertmp ends up as the fragment that ReturnMessage places between the header fields
            // and </xml>. If it is still empty at the end, the reply carries only the header.
            string Pertmp = "";//返回的主要结果文本变量，默认无值
            // Atype to Dtype first hold the default article's title, description, picture and
            // link. Inside the branches, Atype and Btype are reused for the reply type
            // (CallalorSx) and list id (CallalorId).
            string Atype = "";
            string Btype = "";
            string Ctype = "";
            string Dtype = "";
            // Etype is assigned only in the event branch.
            string Etype;
            // A CallalorHysjJr row is created for every new sender before any branch runs, so
            // later updates keyed on CallalorWxh have a row to change. Quotes are doubled so the
            // id stays inside the SQL literal.
            SQLHd = "select count(1) from " + AllVar.SjkQz() + "CallalorHysjJr where CallalorWxh='" + Wxhdh.Replace( "'", "''" ) + "'";
            if (AldaRaData.CountCmd( SQLHd ) == 0)
            {
                SQLHd = "insert into " + AllVar.SjkQz() + "CallalorHysjJr(CallalorWxh) values('" + Wxhdh.Replace( "'", "''" ) + "')";
                AldaRaData.ExecuteCmd( SQLHd );
            }
            // Because OpenId is given, AldaRaGetPerson does not call AldaRaGetOpenId. The "1"
            // makes it store the fetched profile.
            AldaRaGetPerson( Gh, Wxhdh, "1" );
            // The sender id, account id and Jms go into Session for this request. Jms is fixed at
            // "2" here, while AldaRaGetOpenId picks a random value.
            HttpContext.Current.Session[AllVar.Wxh] = Wxhdh;
            HttpContext.Current.Session[AllVar.Gzh] = Gzhdh;
            HttpContext.Current.Session[AllVar.Jms] = "2";
            // Jmh is Jms followed by CharAddCode of the openid. Convert.ToInt16("2") gives 2, so
            // the result is "2" plus the coded id. It is read back from Session, so Wxh and Jms
            // must be set first.
            HttpContext.Current.Session[AllVar.Jmh] = HttpContext.Current.Session[AllVar.Jms].ToString() + AldaRaGetSub.CharAddCode( HttpContext.Current.Session[AllVar.Wxh].ToString(), Convert.ToInt16( HttpContext.Current.Session[AllVar.Jms].ToString() ) );

            //====返回默认回复
            BeltedorEnCallalorGzjk Hdh1 = new BeltedorEnCallalorGzjk();
            // Loads the "wx" settings row. Besides the defaults below, its CallalorSxbts,
            // CallalorSbsj, CallalorXbsj and CallalorTslr drive the off-hours check in the default
            // branch.
            Hdh1.setValue( "wx" );
            // The defaults are filled only when CallalorId parses to a number above zero;
            // otherwise the fallback article uses empty strings.
            if (AldaRaFun.AldaRaGetNum( Hdh1.CallalorId ) > 0)
            {
                Atype = Hdh1.CallalorMc;
                Btype = Hdh1.CallalorJbjs;
                // The picture is the prefix from Gh.GhCallalorBeltedor (CallalorJym plus
                // CallalorSsMl) followed by CallalorGzt.
                Ctype = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + Hdh1.CallalorGzt;
            }

            //====点击菜单链接
            if (Gh._boolDonformobilesite)
            {
                // With _boolDonformobilesite set, the default link is prefix P plus "m"; without
                // it, the link is P alone.
                Dtype = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m";
            }
            else
            {
                Dtype = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl;
            }
            //====点击菜单链接	
            #endregion
            //区分类型
            switch (node.SelectSingleNode( "//MsgType" ).InnerText)
            {
                // Only MsgType "event" comes here. Text and all other message types go to the
                // default branch.
                case "event":
                    Etype = node.SelectSingleNode( "//Event" ).InnerText;
                    switch (Etype)
                    {
                        //关注公共账号：subscribe
                        case "subscribe":
                            // On a plain follow, EventKey is empty. On a follow through a
                            // parameter QR code, it carries the scene value.
                            Zckey = node.SelectSingleNode( "//EventKey" ).InnerText;
                            //扫描二维码：需要分为两种情况
                            //第一种，当用户通过扫描二维码（该二维码有参数值EventKey）进行关注的时候，回复的文本内容
                            //第二种，当用户在未关注的情况下通过扫描回复二维码（该二维码有参数值EventKey）关键词的时候，回复的文本内容
                            if (Zckey.Trim().Length > 0)
                            {
                                // Replace removes every "qrscene_", so "qrscene_wxactive12"
                                // becomes "wxactive12" before GetWxActive. The break leaves the
                                // inner switch, so the follow reply list is skipped.
                                Zckey = Zckey.Replace( "qrscene_", "" );
                                Pertmp = GetWxActive( Gh, Zckey, Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl );
                                break;
                            }
                            //====返回信息是不是为空
                            if (AldaRaData.CountCmd( "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorGz='y'" ) > 0)
                            {
                                //====有回复的关注数据显示
                                SQLHd = "Select CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorGz='y' And CallalorLb >0 ";
                                // Only follow-flagged list rows with CallalorLb above zero are
                                // read. CallalorSx chooses the reply form, and CallalorId links to
                                // the CallalorHflr content rows. Each field is a separate
                                // GetFieldValue call on the same SQL.
                                Atype = AldaRaData.GetFieldValue( SQLHd, "CallalorSx" );
                                Btype = AldaRaData.GetFieldValue( SQLHd, "CallalorId" );
                                if (Atype == "text")
                                {
                                    // A "text" reply selects three columns for AldaRaGetWzLink,
                                    // ordered by CallalorPl.
                                    SQLHd = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                    Pertmp = AldaRaGetWzLink( SQLHd, Gh );
                                }//文本文件格式结束
                                if (Atype == "news")
                                {
                                    // A "news" reply must select the four columns in this order,
                                    // because AldaRaGetTwLink reads them by position.
                                    SQLHd = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                    Pertmp = AldaRaGetTwLink( SQLHd, Gh );

                                }//图文文章格式结束	

                            }//关注结束
                            else
                            {
                                //====无回复的关注发回
                                //返回总列表
                                Pertmp = "<MsgType>news</MsgType>";
                                // No follow reply is configured, so a single news article is built
                                // from the "wx" defaults. Atype and Btype still hold those
                                // defaults because this branch runs only when the count is zero.
                                // Title and description go in without CDATA, while PicUrl and Url
                                // are wrapped.
                                Pertmp += "<ArticleCount>1</ArticleCount>";
                                Pertmp += "<Articles>";
                                Pertmp += "<item>";
                                Pertmp = Pertmp + "<Title>" + Atype + "</Title>";
                                Pertmp = Pertmp + "<Description>" + Btype + "</Description>";
                                Pertmp = Pertmp + "<PicUrl><![CDATA[" + Ctype + "]]></PicUrl>";
                                // Only the link passes through SetUrlValue; the picture address is
                                // used as it is.
                                Pertmp = Pertmp + "<Url><![CDATA[" + AldaRaGetSub.SetUrlValue( Dtype, Gh ) + "]]></Url>";
                                Pertmp += "</item>";
                                Pertmp += "</Articles>";
                            }
                            break;
                        //点击，读取KEYID
                        case "CLICK":
                            // The clicked button's key is matched against CallalorHflb names.
                            // CallalorXtszMenu writes a click button's CallalorSx value as its
                            // key, so a menu entry reaches a reply when that value equals a list
                            // name.
                            Pertmp = node.SelectSingleNode( "//EventKey" ).InnerText;
                            //====点击【有】回复，切菜单名和关键词一致
                            SQLHd = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorMc='" + Pertmp.Replace( "'", "''" ) + "'";
                            if (AldaRaData.CountCmd( SQLHd ) > 0)
                            {
                                // Same two-step lookup as the follow branch: list row first, then
                                // content rows by CallalorLb.
                                SQLHd = "Select CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorMc='" + Pertmp.Replace( "'", "''" ) + "' And CallalorLb >0 ";
                                Atype = AldaRaData.GetFieldValue( SQLHd, "CallalorSx" );
                                Btype = AldaRaData.GetFieldValue( SQLHd, "CallalorId" );
                                switch (Atype)
                                {
                                    case "text":
                                        SQLHd = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                        Pertmp = AldaRaGetWzLink( SQLHd, Gh );
                                        break;
                                    case "news":
                                        SQLHd = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                        Pertmp = AldaRaGetTwLink( SQLHd, Gh );
                                        break;
                                }
                            }//点击菜单结束
                            else
                            {
                                //====无点击菜单有回复，点击名称返回
                                if (AldaRaData.CountCmd( "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorTy='y'" ) > 0)
                                {
                                    // No list name matches the key, so the general reply rows
                                    // marked CallalorTy='y' are used instead.
                                    SQLHd = "Select CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorTy='y' And CallalorLb >0 ";
                                    Atype = AldaRaData.GetFieldValue( SQLHd, "CallalorSx" );
                                    Btype = AldaRaData.GetFieldValue( SQLHd, "CallalorId" );
                                    switch (Atype)
                                    {
                                        case "text":
                                            SQLHd = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                            Pertmp = AldaRaGetWzLink( SQLHd, Gh );
                                            break;
                                        case "news":
                                            SQLHd = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                            Pertmp = AldaRaGetTwLink( SQLHd, Gh );
                                            break;
                                    }
                                }
                                else
                                {
                                    //返回总列表
                                    Pertmp = "<MsgType>news</MsgType>";
                                    // Neither a name match nor a general reply exists, so the same
                                    // default article as in the follow branch is sent.
                                    Pertmp += "<ArticleCount>1</ArticleCount>";
                                    Pertmp += "<Articles>";
                                    Pertmp += "<item>";
                                    Pertmp = Pertmp + "<Title>" + Atype + "</Title>";
                                    Pertmp = Pertmp + "<Description>" + Btype + "</Description>";
                                    Pertmp = Pertmp + "<PicUrl><![CDATA[" + Ctype + "]]></PicUrl>";
                                    Pertmp = Pertmp + "<Url><![CDATA[" + AldaRaGetSub.SetUrlValue( Dtype, Gh ) + "]]></Url>";
                                    Pertmp += "</item>";
                                    Pertmp += "</Articles>";
                                }
                            }
                            break;
                        case "SCAN":
                            // For SCAN, EventKey is passed on without stripping any prefix. A key
                            // that is not an activity code makes GetWxActive return "", which
                            // leaves the reply body empty.
                            Pertmp = node.SelectSingleNode( "//EventKey" ).InnerText;
                            Pertmp = GetWxActive( Gh, Pertmp, Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl );
                            break;

                        case "LOCATION":
                            // A location report is stored, not answered with content.
                            string AcLatitude = string.Empty;
                            string AcLongitude = string.Empty;
                            //====读取经纬度
                            AcLatitude = node.SelectSingleNode( "//Latitude" ).InnerText;
                            AcLongitude = node.SelectSingleNode( "//Longitude" ).InnerText;
                            //====分别进行更新
                            SQLHd = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorLocXY='" + AcLatitude.Replace( "'", "''" ) + "," + AcLongitude.Replace( "'", "''" ) + "' where CallalorWxh='" + Wxhdh.Replace( "'", "''" ) + "'";
                            // The coordinates are stored as one "latitude,longitude" string on the
                            // sender's CallalorHysj row.
                            AldaRaData.ExecuteCmd( SQLHd );
                            AcLatitude = node.SelectSingleNode( "//Latitude" ).InnerText;
                            AcLongitude = node.SelectSingleNode( "//Longitude" ).InnerText;
                            // Update-or-insert on CallalorHysjJr. The row normally exists already,
                            // because the top of this method creates it.
                            SQLHd = "select count(1) from " + AllVar.SjkQz() + "CallalorHysjJr where CallalorWxh='" + Wxhdh.Replace( "'", "''" ) + "'";
                            if (AldaRaData.CountCmd( SQLHd ) > 0)
                            {
                                //====如果解析表里的字段是唯一的，能解决大部分问题。
                                SQLHd = "update " + AllVar.SjkQz() + "CallalorHysjJr set CallalorLocXY='" + AcLatitude.Replace( "'", "''" ) + "," + AcLongitude.Replace( "'", "''" ) + "' where CallalorWxh='" + Wxhdh.Replace( "'", "''" ) + "'";
                            }
                            else
                            {
                                SQLHd = "insert into " + AllVar.SjkQz() + "CallalorHysjJr(CallalorWxh,CallalorLocXY) values('" + Wxhdh.Replace( "'", "''" ) + "','" + AcLatitude.Replace( "'", "''" ) + "," + AcLongitude.Replace( "'", "''" ) + "')";
                            }
                            AldaRaData.ExecuteCmd( SQLHd );
                            //====返回success
                            AldaRaFun.AldaRaOver( "success" );
                            // AldaRaOver has already sent "success", and the return skips
                            // ReturnMessage so no second reply is written.
                            return;
                        // Other event types leave Pertmp empty, so only the reply header is sent.
                        default:
                            break;
                    }
                    break;
                // Every non-event message gets a keyword reply, subject to the off-hours check.
                default:
                    //====关键词回复
                    bool isTs = false;
                    // Starts as the configured notice text from the "wx" settings row.
                    string Weizhutishi = Hdh1.CallalorTslr;
                    // The off-hours check runs only when CallalorSxbts equals the enum's 是 member;
                    // otherwise isTs stays false.
                    if (Hdh1.CallalorSxbts.Equals( TalraRa.BeltedorEnum.BeltedorMainEnum.YesNo.是 ))
                    {
                        // The current short time is compared with CallalorSbsj and with
                        // CallalorXbsj. The keyword reply runs only when both comparisons return
                        // 1; any other pair sends the notice.
                        int aa = AldaRaFun.AldaRaCompareTime( DateTime.Now.ToShortTimeString(), Hdh1.CallalorSbsj );
                        int bb = AldaRaFun.AldaRaCompareTime( Hdh1.CallalorXbsj, DateTime.Now.ToShortTimeString() );
                        if (aa == 1 && bb == 1)
                        {
                            isTs = false;
                        }
                        else
                        {
                            isTs = true;
                            // A blank configured notice is replaced by a fixed text telling the
                            // user it is outside working hours and to contact service during them.
                            if (Weizhutishi.Trim().Length < 1)
                            {
                                Weizhutishi = "现在是下班时间，请在上班时间联系客服！";
                            }
                        }
                    }
                    if (isTs)
                    {
                        // The notice is sent as a plain text message.
                        Pertmp = "<MsgType><![CDATA[text]]></MsgType><Content><![CDATA[" + Weizhutishi + "]]></Content><FuncFlag>0</FuncFlag>";
                    }
                    else
                    {
                        // A message without Content, such as an image, yields "". That empty
                        // string is still matched against list names.
                        Pertmp = node.SelectSingleNode( "//Content" ) != null ? node.SelectSingleNode( "//Content" ).InnerText : "";
                        //====回复名称和关键词一致
                        SQLHd = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorMc='" + Pertmp.Replace( "'", "''" ) + "'";
                        // An exact name match on CallalorHflb wins; otherwise the general
                        // CallalorTy replies are tried.
                        if (AldaRaData.CountCmd( SQLHd ) > 0)
                        {
                            SQLHd = "Select CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorMc='" + Pertmp.Replace( "'", "''" ) + "' And CallalorLb >0 ";
                            Atype = AldaRaData.GetFieldValue( SQLHd, "CallalorSx" );
                            Btype = AldaRaData.GetFieldValue( SQLHd, "CallalorId" );
                            switch (Atype)
                            {
                                case "text":
                                    SQLHd = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                    Pertmp = AldaRaGetWzLink( SQLHd, Gh );
                                    break;
                                case "news":
                                    SQLHd = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                    Pertmp = AldaRaGetTwLink( SQLHd, Gh );
                                    break;
                            }
                        }//关键词回复结束
                        else
                        {
                            //查询所有启用的回复文章
                            SQLHd = "Select Count(CallalorId) From " + AllVar.SjkQz() + "CallalorHflb Where CallalorTy='y'";
                            // No name matched, so the general reply rows marked CallalorTy='y' are
                            // used.
                            if (AldaRaData.CountCmd( SQLHd ) > 0)
                            {
                                SQLHd = "Select CallalorId,CallalorMc,CallalorSx From " + AllVar.SjkQz() + "CallalorHflb Where CallalorTy='y' And CallalorLb >0 ";
                                Atype = AldaRaData.GetFieldValue( SQLHd, "CallalorSx" );
                                Btype = AldaRaData.GetFieldValue( SQLHd, "CallalorId" );
                                switch (Atype)
                                {
                                    case "text":
                                        SQLHd = "Select CallalorMc,CallalorLr,CallalorWz From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                        Pertmp = AldaRaGetWzLink( SQLHd, Gh );
                                        break;
                                    case "news":
                                        SQLHd = "Select CallalorMc,CallalorLr,CallalorWz,CallalorTp From " + AllVar.SjkQz() + "CallalorHflr Where CallalorLb=" + Btype + " order by CallalorPl asc";
                                        Pertmp = AldaRaGetTwLink( SQLHd, Gh );
                                        break;
                                }
                            }
                            else
                            {
                                //返回总列表
                                Pertmp = "<MsgType>news</MsgType>";
                                // Nothing is configured at all, so the default "wx" article is
                                // sent.
                                Pertmp += "<ArticleCount>1</ArticleCount>";
                                Pertmp += "<Articles>";
                                Pertmp += "<item>";
                                Pertmp = Pertmp + "<Title>" + Atype + "</Title>";
                                Pertmp = Pertmp + "<Description>" + Btype + "</Description>";
                                Pertmp = Pertmp + "<PicUrl><![CDATA[" + Ctype + "]]></PicUrl>";
                                Pertmp = Pertmp + "<Url><![CDATA[" + AldaRaGetSub.SetUrlValue( Dtype, Gh ) + "]]></Url>";
                                Pertmp += "</item>";
                                Pertmp += "</Articles>";
                            }
                        }
                    }//文本回复结束
                    break;
            }
            // Every branch except LOCATION ends here. The chosen body is wrapped with the sender
            // and account ids and sent.
            AldaRaFun.AldaRaOver( ReturnMessage( Wxhdh, Gzhdh, Pertmp ) );

        }

        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="FromUser">FromUser</param>
        /// <param name="ToUser">ToUser</param>
        /// <param name="ReturnLr">回复内容</param>
        /// <returns></returns>
        public static string ReturnMessage( string FromUser, string ToUser, string ReturnLr )
        {
            // The roles are swapped: the incoming sender becomes ToUserName and the account
            // becomes FromUserName. CreateTime is the .NET tick count in 100-nanosecond units.
            // ReturnLr is inserted verbatim, so it must be a well-formed fragment.
            return "<xml>" + //开始
                "<ToUserName><![CDATA[" + FromUser + "]]></ToUserName>" +  //发给谁？
                "<FromUserName><![CDATA[" + ToUser + "]]></FromUserName>" +
                "<CreateTime>" + DateTime.Now.Ticks + "</CreateTime>" + //当前ticks
                ReturnLr +
                 "</xml>";//结束
        }

        /// <summary>
        /// 获取字返回内容※
        /// 有标题，无图片时使用
        /// </summary>
        /// <returns></returns>
        public static string AldaRaGetWzLink( string Sql, GetBeltedor Gh )
        {
            //生成WAP文章列表----59页模版
            string Waphdhfba = "";
            // Dtype is the local result fragment and is unrelated to ApiCallalorMsg's Dtype.
            string Dtype = "";
            // Each of the three columns comes from its own GetFieldValue call on the same Sql.
            string Atype = AldaRaData.GetFieldValue( Sql, "CallalorMc" );
            string Btype = AldaRaData.GetFieldValue( Sql, "CallalorLr" );
            string Ctype = AldaRaData.GetFieldValue( Sql, "CallalorWz" );
            //获取文章连接
            if (!string.IsNullOrEmpty( Ctype ))
            {
                if (!Ctype.StartsWith( "http://" ) && !Ctype.StartsWith( "https://" ))
                {
                    Ctype = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/" + Ctype;
                }
            }
            else
            {
                Ctype = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "/m";
            }
            // SetUrlValue is applied after the prefix is added, to every link.
            Ctype = AldaRaGetSub.SetUrlValue( Ctype, Gh );
            // The reply text is an HTML anchor on the title, then a full-width colon, then the
            // body text.
            Waphdhfba = "<a href=\"" + Ctype + "\">" + Atype + "</a>：" + Btype;

            // Builds a text message with FuncFlag 0.
            Dtype += "<MsgType><![CDATA[text]]></MsgType>";
            Dtype = Dtype + "<Content><![CDATA[" + Waphdhfba + "]]></Content>";
            Dtype += "<FuncFlag>0</FuncFlag>";
            return Dtype;
        }

        /// <summary>
        /// 获取图文返回内容※
        /// </summary>
        /// <returns></returns>
        public static string AldaRaGetTwLink( string Sql, GetBeltedor Gh )
        {

            //生成WAP文章列表----59页模版
            string Waphdhfba = "";
            string Dtype = "";
            string HdhTitle;
            string HdhDescription;
            string HdhWz;
            string HdhImg;
            int HdhKeyGz = 0;
            // The using block disposes the DataTable after the rows are turned into items.
            using (DataTable dt = AldaRaData.GetDataTable( Sql ))
            {
                // Each row becomes one article, and HdhKeyGz counts the rows for ArticleCount.
                foreach (DataRow CallalorDr in dt.Rows)
                {
                    HdhKeyGz++;
                    // Columns are read by position: 0 title, 1 description, 2 link, 3 picture. A
                    // three-column query would make index 3 throw.
                    HdhTitle = CallalorDr[0].ToString();
                    HdhDescription = CallalorDr[1].ToString();
                    HdhWz = CallalorDr[2].ToString();
                    HdhImg = CallalorDr[3].ToString();
                    //获取文章图片
                    if (!string.IsNullOrEmpty( HdhImg ))
                    {
                        // A relative picture becomes prefix P plus "/" plus the value. An empty
                        // picture stays empty.
                        if (!HdhImg.StartsWith( "http://" ) && !HdhImg.StartsWith( "https://" ))
                        {
                            HdhImg = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "/" + HdhImg;

                        }
                    }
                    //获取文章连接
                    if (!string.IsNullOrEmpty( HdhWz ))
                    {
                        // Links follow the same rule as AldaRaGetWzLink: "m/" for relative, "/m"
                        // for empty.
                        if (!HdhWz.StartsWith( "http://" ) && !HdhWz.StartsWith( "https://" ))
                        {
                            HdhWz = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/" + HdhWz;
                        }
                    }
                    else
                    {
                        HdhWz = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "/m";
                    }
                    Waphdhfba += "<item>";
                    Waphdhfba = Waphdhfba + "<Title>" + HdhTitle + "</Title>";
                    Waphdhfba = Waphdhfba + "<Description>" + HdhDescription + "</Description>";
                    Waphdhfba = Waphdhfba + "<PicUrl><![CDATA[" + HdhImg + "]]></PicUrl>";
                    // Only the link passes through SetUrlValue.
                    Waphdhfba = Waphdhfba + "<Url><![CDATA[" + AldaRaGetSub.SetUrlValue( HdhWz, Gh ) + "]]></Url>";
                    Waphdhfba += "</item>";
                }
            }
            //生成匹配XML数据包
            Dtype += "<MsgType>news</MsgType>";
            // For example, three rows give ArticleCount 3 and three items. An empty result gives 0
            // and an empty Articles element.
            Dtype = Dtype + "<ArticleCount>" + HdhKeyGz.ToString() + "</ArticleCount>";
            Dtype = Dtype + "<Articles>" + Waphdhfba;
            Dtype += "</Articles>";
            // News replies carry FuncFlag 1, while the text replies in this class carry 0.
            Dtype += "<FuncFlag>1</FuncFlag>";
            return Dtype;

        }
        /**<summary>
        /// 获取openid※
        /// </summary>
         * <return></return>
         */
        public static string AldaRaGetOpenId( GetBeltedor Gh, string Rzzt = "" )
        {
            // The settings row is chosen by the "Lx" request value.
            BeltedorEnCallalorGzjk Hdh = new BeltedorEnCallalorGzjk();
            string HZl = AldaRaFun.AldaRaRequest( "Lx" );
            Hdh.setValue( HZl );
            if (Rzzt.Trim().Length == 0)
            {
                // A blank Rzzt falls back to the row's CallalorGjrz.
                Rzzt = Hdh.CallalorGjrz;
            }
            string Wxh = string.Empty;
            string Josnurl = string.Empty;
            string Code = AldaRaFun.AldaRaRequest( "Code" );
            string Hdh7tmp = string.Empty;
            string Hdh8tmp = string.Empty;
            // The code is exchanged only when Code is longer than one character, Rzzt is "y" and
            // CallalorYn is "y". Otherwise the method returns "" without touching Session.
            if (Code.Trim().Length > 1 && Rzzt.Trim() == "y" && Hdh.CallalorYn == "y")
            {
                //微信登陆条件，授权模式
                string SQL = "Select CallalorYyid,CallalorYyms From " + AllVar.SjkQz() + "CallalorGzjk Where CallalorSsPt='wx'";
                // The appid and CallalorYyms always come from the 'wx' row, whatever "Lx"
                // selected.
                Hdh7tmp = AldaRaData.GetFieldValue( SQL, "CallalorYyid" );
                Hdh8tmp = AldaRaData.GetFieldValue( SQL, "CallalorYyms" );
                //更新微信获取地址
                Josnurl = "https://api.weixin.qq.com/sns/oauth2/access_token?appid=" + Hdh7tmp + "&secret=" + Hdh8tmp + "&code=" + Code + "&grant_type=authorization_code";
                string HdhGetstr = AldaRaWebRequest.DGetPostUrlData( Josnurl, "GET", "text/html;charset=UTF-8", "utf-8" );
                // The parse runs outside the try, so a response that is not JSON throws to the
                // caller. Only the steps after it are caught.
                JObject obj = JObject.Parse( HdhGetstr );
                try
                {
                    // A response without openid gives null, and ToString on it throws, which sends
                    // control to the catch that clears Session.
                    Wxh = obj[ "openid" ].ToString();
                    // The call passes a non-empty id and "1", so AldaRaGetPerson stores the
                    // profile and does not come back to this method.
                    AldaRaGetPerson( Gh, Wxh, "1" );
                    // A signed-in member (a session value longer than one character) gets this
                    // openid written onto their CallalorHysj row.
                    if (AldaRaFun.FunGetSesVal( AllVar.SesMem ).Length > 1)
                    {
                        AldaRaData.ExecuteCmd( "update " + AllVar.SjkQz() + "CallalorHysj set CallalorWxh='" + Wxh.Replace( "'", "''" ) + "' where CallalorYh='" + AldaRaFun.FunGetSesVal( AllVar.SesMem ).Replace( "'", "''" ) + "'" );
                    }
                    AldaRaFun.AldaRaSetSesVal( "Wxh", Wxh );
                    // Jms becomes AldaRaGetRandomInt(2) plus one.
                    AldaRaFun.AldaRaSetSesVal( AllVar.Jms, (AldaRaFun.AldaRaGetRandomInt( 2 ) + 1).ToString() );
                    // Jmh is read from Session, so Wxh and Jms must be stored first. Unlike
                    // ApiCallalorMsg, Jms is not put in front of the coded value here.
                    AldaRaFun.AldaRaSetSesVal( "Jmh", AldaRaGetSub.CharAddCode( AldaRaFun.FunGetSesVal( AllVar.Wxh ), AldaRaFun.AldaRaGetNum( AldaRaFun.FunGetSesVal( AllVar.Jms ) ) ) );
                }
                catch
                {
                    // On any failure, the openid, Jms and Jmh in Session are all cleared.
                    Wxh = "";
                    AldaRaFun.AldaRaSetSesVal( "Wxh", Wxh );
                    AldaRaFun.AldaRaSetSesVal( AllVar.Jms, "" );
                    AldaRaFun.AldaRaSetSesVal( "Jmh", "" );
                }
            }//end if
            // Returns "" when the conditions fail or when the exchange fails.
            return Wxh;
        }

        /**<summary>
        /// 获取会员信息※
         * <param name="isWrite">0,不存数据库。1，存入数据库</param>
        /// </summary>
         * <return></return>
         */
        public static string AldaRaGetPerson( GetBeltedor Gh, string OpenId = "", string isWrite = "" )
        {
            //定义变量
            string HdhGetstr = "";
            // HdhGetunion stays empty when the response has no unionid, so an empty string is
            // stored.
            string HdhGetunion = "", Hxy = "";
            //=============================
            BeltedorEnCallalorGzjk Hdh = new BeltedorEnCallalorGzjk();
            string HZl = AldaRaFun.AldaRaRequest( "Lx" );
            Hdh.setValue( HZl );
            // Only the CallalorGjrz "y" path fetches anything; otherwise the method returns "".
            if (Hdh.CallalorGjrz == "y")
            {
                //微信登陆条件，授权模式
                //重新获取openid
                if (OpenId.Trim().Length == 0)
                {
                    // With no OpenId, AldaRaGetOpenId is called. It calls back here with the id it
                    // found, so the profile may be written there and then again below.
                    OpenId = AldaRaGetOpenId( Gh );
                }
                //重新获取openid
                string CallalorPtsf = AldaRaFun.AldaRaRequest( "Lx" );

                //openid不等于空
                if (OpenId.Trim().Length > 0)
                {
                    //重新获取token
                    HdhAdminGzpt hdhGzp = new HdhAdminGzpt();
                    string tmpToken = hdhGzp.GetAccessToken( CallalorPtsf, Gh );

                    //获取用户信息
                    HdhGetstr = AldaRaWebRequest.HdhGetData( "https://api.weixin.qq.com/cgi-bin/user/info?access_token=" + tmpToken + "&openid=" + OpenId + "&lang=zh_CN", "GET", "UTF-8" );
                    // Only isWrite "1" stores the profile; any other value just returns the JSON.
                    if (isWrite.Trim() == "1")
                    {
                        //json数据解码
                        try
                        {
                            JObject user_obj = JObject.Parse( HdhGetstr );
                            // If subscribe, nickname or headimgurl is missing, ToString on null
                            // throws. The empty catch then skips the write, and the raw JSON is
                            // still returned.
                            string HdhGetyn = (( object )user_obj[ "subscribe" ]).ToString();
                            string HdhGetnc = ((object)user_obj["nickname"]).ToString();
                            string HdhGettx = ((object)user_obj["headimgurl"]).ToString();
                            // unionid is read only when the raw text contains that key.
                            if (HdhGetstr.Contains( "unionid" ))
                            {
                                HdhGetunion = ((object)user_obj["unionid"]).ToString();
                            }
                            // An OpenId of five characters or fewer is never written.
                            if (OpenId.Trim().Length > 5)
                            {
                                //json数据解码
                                Hxy = "select count(1) from " + AllVar.SjkQz() + "CallalorHysjJr where CallalorWxh='" + OpenId.Replace( "'", "''" ) + "'";
                                if (AldaRaData.CountCmd( Hxy ) > 0)
                                {
                                    // HdhGetyn goes in without quotes, so the JSON subscribe value
                                    // is written as a number.
                                    Hxy = "update " + AllVar.SjkQz() + "CallalorHysjJr set CallalorGzYn=" + HdhGetyn + ",CallalorUnID='" + HdhGetunion.Replace( "'", "''" ) + "',CallalorTx='" + HdhGettx.Replace( "'", "''" ) + "',CallalorNc='" + HdhGetnc.Replace( "'", "''" ) + "'";
                                    // A signed-in member also gets CallalorYh, looked up from
                                    // CallalorHysj by this openid.
                                    if (AldaRaFun.FunGetSesVal( AllVar.SesMem ).Trim().Length > 1)
                                    {
                                        Hxy += ",CallalorYh='" + AldaRaData.GetFieldValue( "select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='" + OpenId.Replace( "'", "''" ) + "'", "CallalorYh" ).Replace( "'", "''" ) + "'";
                                    }
                                    Hxy += " where CallalorWxh='" + OpenId.Replace( "'", "''" ) + "'";
                                }
                                else
                                {
                                    // [CallalorYhm] and [CallalorYhmz] are placeholders for an
                                    // optional column and its value, filled by the Replace calls
                                    // below.
                                    Hxy = @"insert into " + AllVar.SjkQz() + @"CallalorHysjJr(CallalorWxh,CallalorGzYn,CallalorUnID,CallalorTx,CallalorNc,[CallalorYhm])
                                    values('" + OpenId.Replace( "'", "''" ) + "','" + HdhGetyn.Replace( "'", "''" ) + "','" + HdhGetunion.Replace( "'", "''" ) + "','" + HdhGettx.Replace( "'", "''" ) + "','" + HdhGetnc.Replace( "'", "''" ) + "',[CallalorYhmz])";
                                    if (AldaRaFun.FunGetSesVal( AllVar.SesMem ).Trim().Length > 1)
                                    {
                                        // With a signed-in member, the placeholders become the
                                        // CallalorYh column and the quoted member value.
                                        Hxy = Hxy.Replace( "[CallalorYhm]", "CallalorYh" ).Replace( "[CallalorYhmz]", "'" + AldaRaFun.FunGetSesVal( AllVar.SesMem ).Replace( "'", "''" ) + "'" );
                                    }
                                    else
                                    {
                                        Hxy = Hxy.Replace( ",[CallalorYhm]", "" ).Replace( ",[CallalorYhmz]", "'" + AldaRaData.GetFieldValue( "select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='" + OpenId.Replace( "'", "''" ) + "'", "CallalorYh" ).Replace( "'", "''" ) + "'" );
                                    }
                                }
                                // Exactly one statement runs: the update or the insert.
                                AldaRaData.ExecuteCmd( Hxy );
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // No openid was found, so nothing is returned.
                    HdhGetstr = "";
                }
            }//end 登陆访问
            // Returns the raw user-info JSON text.
            return HdhGetstr;
        }//end func

        /// <summary>
        ///  微信菜单添加※
        /// </summary>
        /// <param name="AcsTkn">访问令牌</param>
        /// <returns></returns>
        public static string CallalorXtszMenu( string AcsTkn, GetBeltedor Gh )
        {
            string Hmtmp, Htmpb, Htmpc, Htmpd, Htmpe;
            // Cmb counts top-level buttons and I_nextB counts sub-buttons; both only decide when a
            // comma is written.
            int Cmb = 0;
            string _HdhSC = "https://api.weixin.qq.com/cgi-bin/menu/create?access_token=" + AcsTkn;
            StringBuilder SbLr = new StringBuilder();
            HdhAdminGzpt Hdh = new HdhAdminGzpt();
            string Lxb = AldaRaFun.AldaRaRequest( "Lx" );
            //====creat 创建菜单
            string I_fid = "";//父ID
            int I_nextB = 0;//序号
            //第一层级组：
            string HdhAa = "select CallalorId,CallalorMc,CallalorSx from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorGzcd Where CallalorLb=0 order by CallalorPl asc";
            // The JSON is assembled by hand as text, so names and keys are written as they are.
            SbLr.Append( "{\n" );
            SbLr.Append( "\"button\":[\n" );
            using (DataTable dtbList = AldaRaData.GetDataTable( HdhAa ))
            {
                foreach (DataRow drList in dtbList.Rows)
                {
                    I_fid = drList[ 0 ].ToString();
                    Hmtmp = drList[ 1 ].ToString();
                    Htmpb = drList[ 2 ].ToString();
                    I_nextB = 0;
                    // A comma goes before every entry except the first one.
                    if (Cmb > 0)
                    {
                        SbLr.Append( ",\n" );
                    }
                    // CallalorSx "0" marks a parent button, whose children go into a sub_button
                    // array.
                    if (Htmpb == "0")
                    {
                        SbLr.Append( "{\n" );
                        SbLr.Append( "\"name\":\"" + Hmtmp + "\",\n" );
                        SbLr.Append( "\"sub_button\":[\n" );
                        // Children are loaded by the parent's id, in CallalorPl order.
                        string HdhAa2 = "select CallalorId,CallalorMc,CallalorSx from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorGzcd Where CallalorLb=" + I_fid + " order by CallalorPl asc";
                        using (DataTable dtbList2 = AldaRaData.GetDataTable( HdhAa2 ))
                        {
                            foreach (DataRow drList2 in dtbList2.Rows)
                            {
                                string _fid2 = drList2[0].ToString();
                                 Htmpc = drList2[ 1 ].ToString();
                                Htmpd = drList2[ 2 ].ToString();
                                if (I_nextB > 0)
                                {
                                    SbLr.Append( ",\n" );
                                }
                                // "|url|" marks a view button. The marker is stripped and the rest
                                // is the address. A value without the marker becomes a click
                                // button whose key is the value itself.
                                if (Htmpd.IndexOf( "|url|" ) >= 0)
                                {
                                    Htmpd = Htmpd.Replace( "|url|", "" );
                                    if (Htmpd.IndexOf( "http://" ) >= 0)
                                    {
                                        Htmpe = Htmpd;
                                    }
                                    else
                                    {
                                        if (Gh._boolDonformobilesite)
                                        {
                                            Htmpd = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/" + Htmpd.Replace( "|url|", "" );
                                        }
                                        else
                                        {
                                            Htmpd = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + Htmpd.Replace( "|url|", "" );
                                        }
                                        Htmpe = Htmpd;
                                    }
                                    SbLr.Append( "{\n" );
                                    //----------------------------
                                    SbLr.Append( "\"type\":\"view\",\n" );
                                    SbLr.Append( "\"name\":\"" + Htmpc + "\",\n" );
                                    SbLr.Append( "\"url\":\"" + Htmpe + "\"\n" );
                                    SbLr.Append( "}" );
                                }
                                else
                                {
                                    SbLr.Append( "{\n" );
                                    //----------------------------
                                    SbLr.Append( "\"type\":\"click\",\n" );
                                    SbLr.Append( "\"name\":\"" + Htmpc + "\",\n" );
                                    // ApiCallalorMsg's CLICK branch matches this key against
                                    // CallalorHflb names.
                                    SbLr.Append( "\"key\":\"" + Htmpd + "\"\n" );
                                    SbLr.Append( "}" );
                                }
                                I_nextB++;
                            }
                        }
                        SbLr.Append( "]\n" );
                        SbLr.Append( "}\n" );
                    }
                    else
                    {
                        if (Htmpb.IndexOf( "|url|" ) >= 0)
                        {
                            Htmpb = Htmpb.Replace( "|url|", "" );
                            if (Htmpb.StartsWith( "http://" ))
                            {
                                Htmpe = Htmpb;
                            }
                            else
                            {
                                if (Gh._boolDonformobilesite)
                                {
                                    Htmpb = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "m/" + Htmpb.Replace( "|url|", "" );
                                }
                                else
                                {
                                    Htmpb = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + Htmpb.Replace( "|url|", "" );
                                }
                                Htmpe = Htmpb;
                            }
                            //----------------------
                            SbLr.Append( "{\n" );
                            //---------------------
                            SbLr.Append( "\"type\":\"view\",\n" );
                            SbLr.Append( "\"name\":\"" + Hmtmp + "\",\n" );
                            SbLr.Append( "\"url\":\"" + Htmpe + "\"\n" );
                            SbLr.Append( "}" );
                        }
                        else
                        {
                            //---------------------
                            SbLr.Append( "{\n" );
                            //---------------------
                            SbLr.Append( "\"type\":\"click\",\n" );
                            SbLr.Append( "\"name\":\"" + Hmtmp + "\",\n" );
                            // A top-level click button also uses its CallalorSx value as the key.
                            SbLr.Append( "\"key\":\"" + Htmpb + "\"\n" );
                            SbLr.Append( "}" );
                        }

                    }
                    Cmb++;
                }
            }
            //结束
            SbLr.Append( "\n]\n" );
            // Closes the button array and the root object.
            SbLr.Append( "}" );
            //删除菜单
            AldaRaWebRequest.DGetPostUrlData( "https://api.weixin.qq.com/cgi-bin/menu/delete?access_token=" + Hdh.GetAccessToken( HttpContext.Current.Session[ AllVar.SysGzptType ].ToString(), Gh ), "post", "text/html", "utf-8" );
            //更新微信菜单
            return AldaRaWebRequest.HdhPostData( _HdhSC, SbLr.ToString(), "POST", "application/x-www-form-urlencoded", "UTF-8", "" );

        }//end function菜单重建＊

        /** <summary> 微信活动回复内容 </summary>
     * <return></return>
     */
        public static string GetWxActive( GetBeltedor Gh, String content = "", string CallalorMrWz = "" )
        {
            // The first eight characters, lowercased, pick the action. Igalleryid removes every
            // occurrence of those eight characters in their original case, so "wxactive12" gives
            // "wxactive" and "12". Shorter content leaves both empty.
            String WxActivNo = content.Length >= 8 ? content.Substring( 0, 8 ).ToLower() : "";
            string ApOrder = string.Empty;
            String Igalleryid = content.Length >= 8 ? content.Replace( content.Substring( 0, 8 ), "" ) : "";
            // The wxactivp form is id_order: "wxactivp45_2" gives Igalleryid "45" and ApOrder "2".
            // The underscore is required.
            if (WxActivNo == "wxactivp")
            {
                //定点签到
                ApOrder = Igalleryid.Split( '_' )[ 1 ];
                Igalleryid = Igalleryid.Split( '_' )[ 0 ];
            }
            string ArticlesBody = string.Empty;
            string Result = string.Empty;
            string MName = "";
            string Descriptions = "";
            string PicUrl = "";
            string Url = "";
            // Amid=0 stays when the prefix matches none of the four cases. For example,
            // "abcdefgh5" shows activity 5's name and picture but links to Amid=0.
            Url = "api/whd.aspx?Qd=wxactive&Amid=" + 0;

            // An id that does not parse above zero returns "", so callers send an empty reply
            // body.
            if (AldaRaFun.AldaRaGetNum( Igalleryid ) > 0)
            {
                using (DataTable dt = AldaRaData.GetDataTable( "select AmName,AmOutline,AmWechatPic from " + AllVar.SjkQz() + "CallalorHdfb where AmId='" + Igalleryid.Replace( "'", "''" ) + "'" ))
                {
                    if (dt.Rows.Count > 0)
                    {
                        MName = dt.Rows[ 0 ][ "AmName" ].ToString();
                        Descriptions = dt.Rows[ 0 ][ "AmOutline" ].ToString();
                        PicUrl = dt.Rows[ 0 ][ "AmWechatPic" ].ToString();
                        // A relative picture gets the CallalorMrWz prefix. The scheme test runs on
                        // the lowercased value.
                        if (!string.IsNullOrEmpty( PicUrl ) && !PicUrl.ToLower().StartsWith( "http://" ) && !PicUrl.ToLower().StartsWith( "https://" ))
                        {
                            PicUrl = CallalorMrWz + PicUrl;
                        }
                        switch (WxActivNo)
                        {
                            case "wxactive":
                                //报名
                                Url = "api/whd.aspx?Qd=wxactive&Amid=" + Igalleryid;
                                MName = "【报名】" + MName;
                                break;
                            case "wxactivi":
                                //活动签到
                                Url = "api/whd.aspx?Qd=wxactivi&Amid=" + Igalleryid;
                                MName = "【活动签到】" + MName;
                                break;
                            case "wxactivo":
                                //活动签退
                                Url = "api/whd.aspx?Qd=wxactivo&Amid=" + Igalleryid;
                                MName = "【活动签退】" + MName;
                                break;
                            case "wxactivp":
                                //定点签到
                                Url = "api/whd.aspx?Qd=wxactivp&Amid=" + Igalleryid + "&ApOrder=" + ApOrder;
                                MName = "【定点签到】" + MName;
                                break;
                        }
                        //获取全连接
                        if (Url.ToLower().Substring( 0, 7 ) != "http://" && Url.ToLower().Substring( 0, 8 ) != "https://")
                        {
                            Url = AldaRaGetSub.SetUrlValue( CallalorMrWz + Url, Gh );
                        }
                        // A single-article news reply. Unlike AldaRaGetTwLink, all four fields are
                        // wrapped in CDATA.
                        ArticlesBody = "<MsgType><![CDATA[news]]></MsgType>";
                        ArticlesBody += "<ArticleCount>1</ArticleCount>";
                        ArticlesBody += "<Articles>";
                        ArticlesBody += "<item>";
                        ArticlesBody = ArticlesBody + "<Title><![CDATA[" + MName + "]]></Title>";
                        ArticlesBody = ArticlesBody + "<Description><![CDATA[" + Descriptions + "]]></Description>";
                        ArticlesBody = ArticlesBody + "<PicUrl><![CDATA[" + PicUrl + "]]></PicUrl>";
                        ArticlesBody = ArticlesBody + "<Url><![CDATA[" + Url + "]]></Url>";
                        ArticlesBody += "</item>";
                        ArticlesBody += "</Articles>";
                        ArticlesBody += "<FuncFlag>1</FuncFlag>";

                    } //END IF活动ID有效性判断
                    else
                    {
                        // An id with no CallalorHdfb row gets a text reply saying the activity
                        // does not exist or has expired.
                        ArticlesBody += "<MsgType><![CDATA[text]]></MsgType>";
                        ArticlesBody += "<Content><![CDATA[活动不存在或已经过期！]]></Content>";
                        ArticlesBody += "<FuncFlag>0</FuncFlag>";
                    }
                    Result = ArticlesBody;
                }
            }
            //END回复
            return Result;
        }

        /// <summary>
        /// 微信浏览器重定向※
        /// </summary>
        /// <param name="ToUrl"></param>
        /// <param name="GzhAppId"></param>
        /// <param name="Scope"></param>
        /// <returns></returns>
        public static void GetWechatId( string ToUrl  = "", string GzhAppId = "", string Scope = "snsapi_base" )
        {
            string RedirectUrl = "";
            // The redirect runs only when the appid is longer than five characters and the target
            // is longer than ten; otherwise a message saying the official account is not enabled
            // is sent.
            if (GzhAppId.Trim().Length > 5 && ToUrl.Trim().Length > 10)
            {
                RedirectUrl = "https://open.weixin.qq.com/connect/oauth2/authorize?appid=" + GzhAppId + "&";
                // The target is URL-encoded so its own query string survives inside redirect_uri.
                RedirectUrl = RedirectUrl + "redirect_uri=" + HttpContext.Current.Server.UrlEncode( ToUrl );
                // The default scope is snsapi_base. The state is the fixed text STATE, and the
                // #wechat_redirect fragment ends the URL.
                RedirectUrl = RedirectUrl + "&response_type=code&scope=" + Scope + "&state=STATE#wechat_redirect";

                {
                    // Response.End after the redirect stops the rest of the page from running.
                    HttpContext.Current.Response.Redirect( RedirectUrl );
                    HttpContext.Current.Response.End();
                }


            }
            else
            {
                AldaRaFun.AldaRaOver( "没有开通微信公众号！" );
            }

        }

    }//ende class

}
