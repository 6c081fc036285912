/*
 * Exercises the WeChat public-account, mini-program and interactive-activity features of a running
 * site, driving the admin screens with form posts and reading the results straight from the SQLite
 * tables. Inbound WeChat traffic is simulated in two ways: Sign and Echo build the SHA1-signed
 * verification request the site checks, and Push posts the XML messages a follower would send.
 * Outbound API calls are read back through Recorded from the JSON files in site.StandinDir. Most
 * tests first call SaveAccount or ConnectedAccount so the wx row of Synedex_CallalorGzjk exists,
 * is verified and carries an AppID. The shared Site fixture keeps database state between tests, so
 * helpers check before inserting and several tests put back the settings they change.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using AldaRaSub;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// WeChat public account, mini program and interactive activities on the started site: the
    /// administrator uses the system screens Hdhadmin.aspx?CallalorDalvobex=gzpt, xcx and cjhd as the
    /// menu links them; the tests play the WeChat server for the inbound calls (signed verification
    /// echo, pushed XML messages); the outbound calls go to the stand-in.
    /// </summary>
    public class WechatTests : IClassFixture<Site>
    {
        /// <summary>
        /// Stored as CallalorToKen by SaveAccount and used by Echo to sign, so the site's own
        /// signature check only passes when both sides use this same value.
        /// </summary>
        private const string Token = "wxtoken-test";
        /// <summary>
        /// Saved only after the account is verified; later compared with the appId printed on the
        /// share page and with the appid query of the recorded token request.
        /// </summary>
        private const string AppId = "wxappid-test";
        private readonly Site site;

        /// <summary>
        /// xUnit builds a new instance for every test but hands each one the same Site fixture, so
        /// this setup runs before every test against shared state.
        /// </summary>
        public WechatTests(Site site)
        {
            this.site = site;
            site.Get("");
            // Every admin screen below needs the admin login; tests that swap cookies set these
            // back before they finish.
            site.Cookies = site.AdminCookies("admin");
        }


        /// <summary>
        /// Convert.ToString turns a null scalar (no row) into "", so a missing row compares as an
        /// empty string rather than throwing.
        /// </summary>
        private string Text(string sql, params object[] values) => Convert.ToString(site.Scalar(sql, values));

        private const string Hdhadmin = "admin/Hdhadmin.aspx";

        /// <summary>WeChat's signature: SHA1 of token, timestamp and nonce sorted and joined, lower-case hex.</summary>
        private static string Sign(string token, string timestamp, string nonce)
        {
            // Example with Echo's values: "wxtoken-test", "1700000000" and "necho-51" sort
            // ordinally to "1700000000", "necho-51", "wxtoken-test", because digits come before
            // letters and 'n' before 'w'; that concatenation is what gets hashed.
            string[] parts = { token, timestamp, nonce };
            Array.Sort(parts, StringComparer.Ordinal);
            return Sha1(string.Concat(parts));
        }

        private static string Sha1(string text)
        {
            // Each hash byte becomes two lower-case hex digits, giving the 40-character form the
            // site compares against.
            using (var sha = SHA1.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// The page must already hold a '?', since the parameters are appended with '&amp;'. The
        /// nonce is "n" plus the echo text, so each call signs different input, and signing with a
        /// token other than the saved one yields a signature the site must reject.
        /// </summary>
        private Reply Echo(string page, string token, string echo) =>
            site.Get(page + "&signature=" + Sign(token, "1700000000", "n" + echo) + "&timestamp=1700000000&nonce=n" + echo + "&echoStr=" + echo);

        /// <summary>The public-account form (基本接口参数设置, CallalorType=jkok) as the screen shows it.</summary>
        private void SaveAccount(string appId = "n", string secret = "n", string offHours = "2", string start = "", string end = "", string offText = "")
        {
            // CallalorKenbest=gzpt with CallalorType=jkok selects the account save. The defaults
            // leave CallalorSxbts at "2" with empty hours and text; KeywordOutsideWorkingHours
            // passes "1" with a time window to get the off-hours reply.
            Reply r = site.PostForm(Hdhadmin + "?action=ok", "CallalorMc", "测试公众号", "CallalorGzh", "testgzh", "CallalorYsid", "gh_test0001", "CallalorToKen", Token,
                "CallalorYx", "wx@example.com", "CallalorGjrz", "y", "CallalorLx", "1", "CallalorGzwz", "", "CallalorJbjs", "介绍",
                "CallalorSxbts", offHours, "CallalorSbsj", start, "CallalorXbsj", end, "CallalorTslr", offText,
                "CallalorYyid", appId, "CallalorYyms", secret, "tj", "提交", "CallalorKenbest", "gzpt", "CallalorType", "jkok");
            // Every save made through this helper is expected to succeed, so a rejected form fails
            // the calling test here.
            Assert.Contains("操作成功", r.Body);
        }

        /// <summary>An account the WeChat server has verified, with its AppID (the form shows it once connected).</summary>
        private void ConnectedAccount()
        {
            SaveAccount();
            // The echo runs only while the row is not yet "y": once connected the endpoint stops
            // echoing (see VerificationEchoesOnlyUntilConnected), so asserting "ready" again in
            // the shared fixture would fail.
            if (Text("select CallalorYn from Synedex_CallalorGzjk where CallalorSsPt='wx'") != "y")
                Assert.Equal("ready", Echo("m/api.aspx?lx=wx", Token, "ready").Body);
            // Second save, after the account is verified, stores the AppID and secret.
            SaveAccount(AppId, "secret-test");
        }

        /// <summary>A keyword with one text reply, made on the 自动回复 screen; gives the keyword's id.</summary>
        private long Keyword(string name, string title, string reply)
        {
            const string screen = "CallalorKenbest", gzpt = "gzpt";
            // The reply group "测试分组" (CallalorLb=0) is created only once per fixture; every later
            // keyword is filed under the same group.
            if (site.Count("select count(*) from Synedex_CallalorHflb where CallalorMc='测试分组' and CallalorLb=0") == 0)
                site.PostForm(Hdhadmin + "?action=ok", screen, gzpt, "CallalorType", "gzhhf", "DMbSj", "lb", "DFor", "add", "CallalorLx", "0", "CallalorId", "0", "CallalorMc", "测试分组");
            long group = site.Count("select CallalorId from Synedex_CallalorHflb where CallalorMc='测试分组' and CallalorLb=0");
            // The keyword row lives under the group (CallalorLx = group id) with CallalorSx
            // "text"; its id is then read back by name within that group.
            site.PostForm(Hdhadmin + "?action=ok", screen, gzpt, "CallalorType", "gzhhf", "DMbSj", "lb", "DFor", "add", "CallalorLx", group.ToString(), "CallalorId", "0", "CallalorMc", name, "CallalorSx", "text");
            long id = site.Count("select CallalorId from Synedex_CallalorHflb where CallalorMc=@p0 and CallalorLb=@p1", name, group);
            // DMbSj=aok adds the reply itself; CallalorZl and CallalorGjc both point at the
            // keyword id, which ties the reply text to the keyword.
            site.PostForm(Hdhadmin + "?action=ok", screen, gzpt, "CallalorType", "gzhhf", "DMbSj", "aok", "CallalorLx", group.ToString(), "CallalorZl", id.ToString(), "CallalorId", "0",
                "CallalorMc", title, "CallalorTp", "", "CallalorGjc", id.ToString(), "CallalorLr", reply);
            return id;
        }

        /// <summary>A message pushed by WeChat to m/api.aspx?lx=wx; gives the reply, read as WeChat reads it (an XML document).</summary>
        private XmlElement Push(string from, string inner)
        {
            // ToUserName must equal the CallalorYsid that SaveAccount stores ("gh_test0001"). The
            // caller supplies MsgType and the fields that follow it.
            string xml = "<xml><ToUserName><![CDATA[gh_test0001]]></ToUserName><FromUserName><![CDATA[" + from + "]]></FromUserName>"
                + "<CreateTime>1700000000</CreateTime>" + inner + "</xml>";
            Reply r = site.Post("m/api.aspx?lx=wx", xml, "text/xml");
            // The status is checked before parsing, so a server error shows the response instead
            // of an XML parse exception.
            Assert.True(r.Status == 200, r.ToString());
            var reply = new XmlDocument();
            reply.LoadXml(r.Body);
            return reply.DocumentElement;
        }

        /// <summary>
        /// A path such as "/cgi-bin/token" becomes the pattern "*_cgi-bin_token.json". Matching
        /// files are sorted by name and the last one is parsed; the result is null when no such
        /// call was recorded.
        /// </summary>
        private JObject Recorded(string path) =>
            Directory.GetFiles(site.StandinDir, "*" + path.Replace("/", "_") + ".json").OrderBy(f => f)
                .Select(f => JObject.Parse(File.ReadAllText(f))).LastOrDefault();

        [Fact]
        public void MessageApiVerifiesTheSignedEchoAndAnswersSubscribeAndKeyword()
        {
            SaveAccount();
            site.Get(Hdhadmin + "?CallalorDalvobex=gzpt&CallalorType=ghgzh"); // 更换公众号: the next verification connects again
            // Signed with a token that differs from the saved one, so the signature cannot match:
            // the echo must not come back and the account must stay unconnected.
            Reply wrong = site.Get("m/api.aspx?lx=wx&signature=" + Sign("other-token", "1700000000", "nx") + "&timestamp=1700000000&nonce=nx&echoStr=bad-echo");
            Assert.DoesNotContain("bad-echo", wrong.Body);
            Assert.NotEqual("y", Text("select CallalorYn from Synedex_CallalorGzjk where CallalorSsPt='wx'"));
            // The correctly signed request returns exactly the echo text and flips CallalorYn to
            // "y".
            Assert.Equal("echo-51", Echo("m/api.aspx?lx=wx", Token, "echo-51").Body);
            Assert.Equal("y", Text("select CallalorYn from Synedex_CallalorGzjk where CallalorSsPt='wx'"));
            SaveAccount(AppId, "secret-test");

            long welcome = Keyword("关注欢迎", "欢迎", "感谢关注测试公众号");
            // Marks the welcome keyword as the reply to a new follower's subscribe event.
            site.Get(Hdhadmin + "?CallalorDalvobex=gzpt&CallalorType=gzhhf&DMbSj=lb&DFor=gzwm&CallalorId=" + welcome); // 设为默认关注
            Keyword("营业时间", "时间", "每天九点到五点");

            // The reply swaps the parties, so its ToUserName is the follower who sent the event.
            XmlElement sub = Push("oUser51", "<MsgType><![CDATA[event]]></MsgType><Event><![CDATA[subscribe]]></Event><EventKey><![CDATA[]]></EventKey>");
            Assert.Equal("oUser51", sub["ToUserName"].InnerText);
            Assert.Contains("感谢关注测试公众号", sub["Content"].InnerText);
            // The text "营业时间" equals a keyword name, so the reply carries that keyword's stored
            // text.
            XmlElement text = Push("oUser51", "<MsgType><![CDATA[text]]></MsgType><Content><![CDATA[营业时间]]></Content><MsgId>51</MsgId>");
            Assert.Contains("每天九点到五点", text["Content"].InnerText);
            // The follower is linked, with the profile the (stand-in) user/info call gave.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorHysjJr where CallalorWxh='oUser51' and CallalorNc<>''"));
        }

        [Fact]
        public void PageShareLabelSignsTheJsSdkWithTheTicket()
        {
            // The AppID and a connected account are needed before the page can print the JS-SDK
            // configuration.
            ConnectedAccount();
            string index = Path.Combine(site.Root, "templates", "pc", "index.html");
            // The template is prepended only when it lacks "appshare", so the shared site's
            // index.html is not grown on every run. Two blocks with a paragraph between them check
            // that both blocks are consumed and the content around them is kept.
            if (!File.ReadAllText(index).Contains("appshare"))
                File.WriteAllText(index, "{garlevex:appshare}\n[appsharetitle:分享标题]\n[appsharedesc:分享描述]\n{/garlevex:appshare}\n<p>两个分享标签之间</p>\n{garlevex:appshare}\n[appsharetitle:第二个分享]\n{/garlevex:appshare}\n" + File.ReadAllText(index));

            string body = site.Get("default.aspx").Body;
            // Pulls a single-quoted JavaScript variable out of the page; it returns "" when the
            // variable is absent, which makes the equality checks fail.
            string Var(string name) => Regex.Match(body, "var " + name + " = '([^']*)'").Groups[1].Value;
            string ticket = Text("select CallalorJsApiTicket from Synedex_CallalorGzjk where CallalorSsPt='wx'");
            Assert.NotEmpty(ticket);
            // A stored ticket together with a recorded getticket call shows that the ticket came
            // from the API rather than from an earlier value.
            Assert.NotNull(Recorded("/cgi-bin/ticket/getticket"));
            Assert.Equal(AppId, Var("appId"));
            // Only the first block's title is expected in the page's title variable.
            Assert.Equal("分享标题", Var("title"));
            // The JS-SDK signature is SHA1 over "jsapi_ticket=…&noncestr=…&timestamp=…&url=…" in
            // that key order, with url set to the full address of the requested page; recomputing
            // it from the page's own nonce and timestamp must give the printed value.
            Assert.Equal(Sha1("jsapi_ticket=" + ticket + "&noncestr=" + Var("nonceStr") + "&timestamp=" + Var("timestamp") + "&url=" + site.BaseUrl + "default.aspx"), Var("signature"));
            Assert.DoesNotContain("{garlevex:appshare}", body);
            Assert.Contains("<p>两个分享标签之间</p>", body);
        }

        [Fact]
        public void AdminSavesTheAccountAndCreatesTheMenu()
        {
            SaveAccount();
            Assert.Equal(Token, Text("select CallalorToken from Synedex_CallalorGzjk where CallalorSsPt='wx'"));
            ConnectedAccount();
            Assert.Equal(AppId, Text("select CallalorYyid from Synedex_CallalorGzjk where CallalorSsPt='wx'"));
            // An empty secret leaves the AppID in place but makes the token call fail.
            SaveAccount(AppId, "");
            Reply refused = site.Get(Hdhadmin + "?CallalorDalvobex=gzpt&CallalorType=gjjk&DMbSj=ok");
            // The refusal is reported inside an HTTP 200 page that carries WeChat's error code
            // 41004, not as an HTTP error status.
            Assert.True(refused.Status == 200 && refused.Body.Contains("41004"), refused.ToString());
            SaveAccount(AppId, "secret-test");
            Reply screen = site.Get(Hdhadmin + "?CallalorDalvobex=gzpt");
            Assert.Contains("接入成功", screen.Body);
            Assert.Contains("CallalorType=wdcd", screen.Body);

            // The menu table is emptied so the button order sent to WeChat depends only on the
            // three items added below.
            site.Scalar("delete from Synedex_CallalorGzcd");
            // Top-level items use CallalorLx "0". The folder "服务" has CallalorSx "0", and its
            // child is filed under the folder's id with the key "营业时间".
            site.PostForm(Hdhadmin + "?action=ok", "CallalorKenbest", "gzpt", "CallalorType", "wdcd", "DMbSj", "add", "CallalorLx", "0", "CallalorId", "0", "CallalorMc", "服务", "CallalorSx", "0");
            long folder = site.Count("select CallalorId from Synedex_CallalorGzcd where CallalorMc='服务'");
            site.PostForm(Hdhadmin + "?action=ok", "CallalorKenbest", "gzpt", "CallalorType", "wdcd", "DMbSj", "add", "CallalorLx", folder.ToString(), "CallalorId", "0", "CallalorMc", "营业时间", "CallalorSx", "营业时间");
            site.PostForm(Hdhadmin + "?action=ok", "CallalorKenbest", "gzpt", "CallalorType", "wdcd", "DMbSj", "add", "CallalorLx", "0", "CallalorId", "0", "CallalorMc", "你好", "CallalorSx", "你好");
            // DMbSj=set builds the menu from the table and sends it, which produces the recorded
            // token and menu/create calls read below.
            Assert.Contains("操作成功", site.Get(Hdhadmin + "?CallalorDalvobex=gzpt&CallalorType=wdcd&DMbSj=set").Body);

            Assert.Equal(AppId, (string)Recorded("/cgi-bin/token")["query"]["appid"]);
            // The recorded entry keeps the request body as a string, so it is parsed a second time
            // as JSON.
            JObject menu = JObject.Parse((string)Recorded("/cgi-bin/menu/create")["body"]);
            Assert.Equal("服务", (string)menu["button"][0]["name"]);
            Assert.Equal("营业时间", (string)menu["button"][0]["sub_button"][0]["key"]);
            Assert.Equal("click", (string)menu["button"][1]["type"]);
            Assert.Equal("你好", (string)menu["button"][1]["name"]);
        }

        [Fact]
        public void ScreenWorksOnThePlatformChosenAsDefault()
        {
            SaveAccount();
            string platforms = Hdhadmin + "?CallalorDalvobex=gzpt&CallalorType=lxgl";
            // Adds a second platform with code "xzh" and enables it; its id is kept so the finally
            // block can switch it off again.
            Assert.Contains("操作成功", site.Submit(platforms + "&DMbSj=add", "addok", "CallalorMc", "百度熊掌号", "CallalorDh", "xzh", "CallalorYn", "y").Body);
            long xzh = site.Count("select CallalorId from Synedex_CallalorXtsz where CallalorDh='xzh'");
            try
            {
                // Follows the screen's link labelled " 百度熊掌号" (the leading space is part of the
                // link text) to make that platform the one the screen works on.
                site.Get(Site.Link(site.Get(Hdhadmin + "?CallalorDalvobex=gzpt"), " 百度熊掌号")); // 确定操作此公众平台？
                Reply screen = site.Get(Hdhadmin + "?CallalorDalvobex=gzpt");
                // The verification endpoint shown on the screen now carries the chosen platform's
                // code.
                Assert.Contains("m/api.aspx?lx=xzh", screen.Body);
                Assert.Contains("操作成功", site.Submit(screen, "CallalorToKen", "CallalorMc", "熊掌号", "CallalorToKen", "xzh-token").Body);
                // Account rows are keyed by CallalorSsPt, so saving under xzh leaves the wx row's
                // token untouched.
                Assert.Equal("xzh-token", Text("select CallalorToken from Synedex_CallalorGzjk where CallalorSsPt='xzh'"));
                Assert.Equal(Token, Text("select CallalorToken from Synedex_CallalorGzjk where CallalorSsPt='wx'"));
            }
            finally
            {
                // Switches the screen back to the WeChat platform and then disables xzh and clears
                // its default flag, so later tests find wx in effect even when an assertion above
                // fails.
                site.Get(Site.Link(site.Get(Hdhadmin + "?CallalorDalvobex=gzpt"), " 微信公众号"));
                site.PostForm(Hdhadmin + "?admin=ok", "CallalorKenbest", "gzpt", "CallalorType", "lxgl", "DMbSj", "addok", "CallalorId", xzh.ToString(),
                    "CallalorMc", "百度熊掌号", "CallalorDh", "xzh", "CallalorYn", "n", "CallalorMrYn", "n");
            }
            // Confirms the restore: the screen again shows the wx endpoint.
            Assert.Contains("m/api.aspx?lx=wx", site.Get(Hdhadmin + "?CallalorDalvobex=gzpt").Body);
        }

        /// <summary>The activity form of the 互动抽奖 screen (multipart, as its HTML posts it); picture, when given,
        /// is the content of the three pictures; most, when given, the number 限制人数 allows.</summary>
        private Reply SaveActivity(string name, string demo, string picture, string most, params string[] signFields)
        {
            // Fields are kept as a list of pairs rather than a dictionary because AmSignField may
            // repeat, once for each sign-up field passed in.
            var fields = new List<KeyValuePair<string, string>>();
            void Add(string k, string v) => fields.Add(new KeyValuePair<string, string>(k, v));
            Add("AmName", name); Add("AmAddr", "会场"); Add("AmLoc", "39.9,116.4"); Add("AmMusic", ""); Add("AmOutline", "概要");
            Add("Amsignover", "2030-01-10T18:00"); Add("AmStr", "2030-01-10T19:00"); Add("AmEnd", "2030-01-10T22:00");
            // AmMost is sent as the flag "1" with the number in AmMostxz, or as "0" with an empty
            // number; the stored AmMost then holds the number, as the "0|30" check in the activity
            // test shows.
            Add("AmMost", most == null ? "0" : "1"); Add("AmMostxz", most ?? ""); Add("AmState", "2"); Add("AmSignInLimit", "0"); Add("AmSignOutLimit", "0");
            Add("amMoney", "0.00"); Add("AmSigns", "0"); Add("AmPrizes", "3"); Add("AmIsList", "1"); Add("AmOverYn", "2"); Add("AmYn", "1");
            Add("AmGiftYn", "1"); Add("AmStrIsSignUp", "2"); Add("AmStrIsSignIn", "2"); Add("AmIsSignIn", "1"); Add("AmIsSignOut", "1"); Add("AmIsLottery", "1");
            foreach (string f in signFields) Add("AmSignField", f);
            Add("AmDemo", demo); Add("AmId", "0"); Add("BeltedorFs", "aok"); Add("BeltedorLx", "1"); Add("CallalorDalvobex", "cjhd");
            // The same three file parts are always sent. With no picture each part has an empty
            // file name and no bytes; otherwise the file name is the field name plus ".png" and
            // the content is the picture text, which lets tests compare a served file's body with
            // that text.
            var files = new[] { "AmMainPicFile", "AmWechatPicFile", "AmBackImgFile" }
                .Select(f => Tuple.Create(f, picture == null ? "" : f + ".png", Encoding.UTF8.GetBytes(picture ?? ""))).ToArray();
            return site.PostMultipart(Hdhadmin + "?", fields, files);
        }

        /// <summary>The one message a save of the activity screen answers with.</summary>
        private static void OneMessage(Reply r, string message)
        {
            // The message must appear exactly once as an alert, and no second alert may be in the
            // page.
            Assert.Contains("alert('" + message + "')", r.Body);
            Assert.Single(Regex.Matches(r.Body, @"alert\(").Cast<Match>());
        }

        [Fact]
        public void ActivityWithPicturesIsCreatedSetUpAndItsSignInListExports()
        {
            ConnectedAccount();
            // The first activity has no person limit and two sign-up fields; the second has a
            // limit of 30 and no sign-up fields.
            Assert.Contains("添加活动成功", SaveActivity("年会签到", "年会活动介绍", "picture-54", null, "0", "2").Body);
            Assert.Contains("添加活动成功", SaveActivity("春季签到", "春季活动介绍", "picture-54b", "30").Body);
            string list = site.Get(Hdhadmin + "?CallalorDalvobex=cjhd&BeltedorLx=1").Body;
            foreach (string name in new[] { "年会签到", "春季签到" })
            {
                long id = site.Count("select AmId from Synedex_CallalorHdfb where AmName=@p0", name);
                string picture = name == "年会签到" ? "picture-54" : "picture-54b";
                // The stored path is relative to the site root, so the admin list shows it with
                // "../", and fetching "admin/" plus that path leads back to the same file.
                string src = "../" + Text("select AmWechatPic from Synedex_CallalorHdfb where AmId=@p0", id);
                Assert.Contains("<img src='" + src + "'", list);
                Assert.Equal(picture, site.Get("admin/" + src).Body);
                // The WeChat card of the activity's code (sign-up) carries the picture under the site's address.
                XmlElement card = Push("oUser54", "<MsgType><![CDATA[event]]></MsgType><Event><![CDATA[SCAN]]></Event><EventKey><![CDATA[wxactive" + id + "]]></EventKey>");
                Assert.Equal("【报名】" + name, card.SelectSingleNode("//Title").InnerText);
                // PicUrl is an absolute URL; only its path is kept, with the leading '/' trimmed,
                // so site.Get resolves it against the site's base address.
                Assert.Equal(picture, site.Get(new Uri(card.SelectSingleNode("//PicUrl").InnerText).AbsolutePath.TrimStart('/')).Body);
            }
            long amid = site.Count("select AmId from Synedex_CallalorHdfb where AmName='年会签到'");
            // SQLite's || joins both limits into one string, giving a single comparison.
            Assert.Equal("0|30", Text("select a.AmMost||'|'||b.AmMost from Synedex_CallalorHdfb a, Synedex_CallalorHdfb b where a.AmName='年会签到' and b.AmName='春季签到'"));
            // The form's empty pictures fall back to its upload picture, which is served.
            Assert.Contains("this.src = 'images/hdhupimg.png'", site.Get(Hdhadmin + "?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=add").Body);
            Assert.Equal(200, site.Get("admin/images/hdhupimg.png").Status);

            // Prize fields are numbered with a suffix (_1); "peize" gives how many numbered sets
            // the post holds.
            OneMessage(site.PostForm(Hdhadmin + "?", "PeizeLevelName_1", "一等奖", "PeizeName_1", "电视", "PeizeCount_1", "1", "PeizeUnit_1", "台",
                "CallalorDalvobex", "cjhd", "BeltedorLx", "1", "BeltedorFs", "jsz", "BeltedorMk", "sok", "AmId", amid.ToString(), "peize", "1"), "设置活动奖项成功。");
            OneMessage(site.PostForm(Hdhadmin + "?", "SignsOrd_1", "1", "ApAddr_1", "大门", "ApPoint_1", "39.9,116.4", "SignsLimit_1", "100",
                "CallalorDalvobex", "cjhd", "BeltedorLx", "1", "BeltedorFs", "qdd", "BeltedorMk", "sok", "AmId", amid.ToString(), "AmSigns", "1"), "签到设置成功。");
            // Starting the activity is a plain GET and also answers with exactly one alert.
            OneMessage(site.Get(Hdhadmin + "?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=str&AmId=" + amid), "活动正式开始");
            OneMessage(site.Get(Hdhadmin + "?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=4&AmId=" + amid + "&AmYn=2"), "修改成功！");
            // After the start AmState reads 3 and AmYn reads 2; the joins fail to return a row
            // unless both the prize and the sign point were saved for this activity.
            Assert.Equal("电视|大门|3|2", Text("select p.ArName||'|'||s.ApAddr||'|'||h.AmState||'|'||h.AmYn from Synedex_CallalorHdfb h join Synedex_CallalorHdfbPrize p on p.AmId=h.AmId join Synedex_CallalorHdfbSignPoint s on s.AmId=h.AmId where h.AmId=@p0", amid));

            // Sign-ups come from the WeChat sign-in page (api/whd.aspx), which the code does not hold.
            site.Scalar("insert into Synedex_CallalorHdfbSign(AmId,WechatId,AsName,AsMobile,AsCompany,AsCertificate,AmSignTime,AmSignIn,AmSignOut) values (@p0,'oUser54','张三','13800000054','某公司','ID-0054','2030-01-05 10:00','2030-01-10 19:05','2030-01-10 21:50')", amid);
            // WebClient does not use the CookieContainer, so the admin cookies are copied into a
            // Cookie header to download the raw workbook bytes.
            byte[] xls = new WebClient { Headers = { [HttpRequestHeader.Cookie] = site.Cookies.GetCookieHeader(new Uri(site.BaseUrl)) } }
                .DownloadData(site.BaseUrl + "admin/hdhout.aspx?Hlx=cjhd&AmId=" + amid);
            // HSSFWorkbook reads the binary .xls format; only the first sheet is checked.
            ISheet sheet = new HSSFWorkbook(new MemoryStream(xls)).GetSheetAt(0);
            // Each cell of the row is read as text, up to the row's LastCellNum.
            string[] Row(int r) => Enumerable.Range(0, sheet.GetRow(r).LastCellNum).Select(c => sheet.GetRow(r).GetCell(c).StringCellValue).ToArray();
            Assert.Equal(new[] { "昵称", "手机号码", "证件号码", "签到时", "签退时间", "报名时间" }, Row(0));
            Assert.Equal(new[] { "张三", "13800000054", "ID-0054" }, Row(1).Take(3));
            // StartsWith allows the export to add seconds or other text after the stored minute.
            Assert.StartsWith("2030-01-10 19:05", Row(1)[3]);
            // LastRowNum is zero-based, so 1 means the header plus the single inserted sign-up.
            Assert.Equal(1, sheet.LastRowNum);
            // Without the admin login the export gives the login prompt, not the sign-ups.
            site.Cookies = new CookieContainer();
            Reply anonymous = site.Get("admin/hdhout.aspx?Hlx=cjhd&AmId=" + amid, false);
            // Admin cookies are restored before the assertions so a failing check does not leave
            // the shared fixture logged out.
            site.Cookies = site.AdminCookies("admin");
            Assert.Contains("login.aspx", anonymous.Body);
            Assert.DoesNotContain("excel", anonymous.Headers[HttpResponseHeader.ContentType] ?? "");
        }

        /// <summary>The mini-program row (CallalorXcxjk, push channel 1): the 小程序 screen that would
        /// save it (Hdhadmin.aspx?CallalorDalvobex=xcx) has no handler anywhere, so the test writes it.</summary>
        private void SaveMiniProgram(string open, string state)
        {
            // The row is inserted only when it is missing, and the update below then sets every
            // field, so repeated calls in the shared fixture give the same row. CallalorJhlp is
            // the token Content's requests carry, CallalorToken the one Echo signs with.
            if (site.Count("select count(*) from Synedex_CallalorXcxjk where CallalorLx=1") == 0)
                site.Scalar("insert into Synedex_CallalorXcxjk (CallalorLx) values (1)");
            site.Scalar("update Synedex_CallalorXcxjk set CallalorMc='测试小程序',CallalorAppId='wxmini-test',CallalorAppMy='mini-secret',CallalorYesNo=@p0,CallalorJhlp='content-token',CallalorToken='push-token',CallalorTszt=@p1 where CallalorLx=1", open, state);
        }

        private JObject Content(string json)
        {
            // The JSON request travels as the form field strAldaRa, and the answer body is parsed
            // as JSON.
            Reply r = site.Post("webservice/getcontent.asmx/index", new Dictionary<string, string> { ["strAldaRa"] = json });
            Assert.True(r.Status == 200, r.ToString());
            return JObject.Parse(r.Body);
        }

        [Fact]
        public void MiniProgramVerifiesAndServesColumnMenuAndArticles()
        {
            SaveMiniProgram("1", "2");
            // A wrong signature yields an empty body rather than an error page.
            Assert.Equal("", Echo("api/xcx.aspx?lx=1", "other-token", "mini-bad").Body.Trim());
            Assert.Equal("mini-55", Echo("api/xcx.aspx?lx=1", "push-token", "mini-55").Body);
            // The correct echo moves CallalorTszt from the 2 set by SaveMiniProgram to 1.
            Assert.Equal(1, site.Count("select CallalorTszt from Synedex_CallalorXcxjk where CallalorLx=1"));

            // Columns shown in the mini program (column editor's 小程序显示) of a module switched on
            // for it (the module screen is blocked by the hidden strings, so set here), one article.
            site.Scalar("update Synedex_CallalorWzlm set CallalorXcxYn=1");
            site.Scalar("update Synedex_CallalorGnmk set CallalorXcxYn=1 where CallalorBh='news'");
            // The smallest column id with a nonzero CallalorLb is a child column; its CallalorLb
            // gives the parent used for the menu request.
            long column = site.Count("select min(CallalorId) from Synedex_CallalorWzlm where CallalorLb>0");
            long top = site.Count("select CallalorLb from Synedex_CallalorWzlm where CallalorId=@p0", column);
            // The article is attached to the chosen column through CallalorDlb and enabled with
            // 'y'.
            site.Scalar("insert into Synedex_CallalorWzLr(CallalorMc,CallalorZy,CallalorLb,CallalorDlb,CallalorYn,CallalorSj) values ('小程序文章','摘要',0,@p0,'y','2030-01-01 10:00')", column);

            // type "dyj" with the parent id lists that parent's child columns; the chosen column
            // must be among them.
            JObject menu = Content("{\"token\":\"content-token\",\"type\":\"dyj\",\"id\":\"" + top + "\",\"style\":\"wxxcx\"}");
            Assert.Equal("true", (string)menu["success"]);
            Assert.Contains(menu["data"], c => (long)c["id"] == column);
            // type "dej" with the column id returns a page of the column's articles (10 per page,
            // page 1).
            JObject list = Content("{\"token\":\"content-token\",\"type\":\"dej\",\"id\":\"" + column + "\",\"style\":\"wxxcx\",\"pagesize\":\"10\",\"pagenow\":\"1\"}");
            Assert.Equal("true", (string)list["success"]);
            Assert.Contains(list["newslist"], a => (string)a["title"] == "小程序文章");
            // A content token that differs from CallalorJhlp is refused with error 10002 and no
            // article list.
            JObject refused = Content("{\"token\":\"wrong\",\"type\":\"dej\",\"id\":\"" + column + "\",\"style\":\"wxxcx\"}");
            Assert.Equal("false", (string)refused["success"]);
            Assert.Contains("10002", (string)refused["errormsg"]);
            Assert.Null(refused["newslist"]);
        }

        [Fact]
        public void VerificationEchoesOnlyUntilConnected()
        {
            ConnectedAccount();
            // The account is already connected, so a correctly signed request no longer gets its
            // echo back.
            Assert.NotEqual("again", Echo("m/api.aspx?lx=wx", Token, "again").Body);
            SaveMiniProgram("1", "2");
            Assert.Equal("first", Echo("api/xcx.aspx?lx=1", "push-token", "first").Body);
            // The first echo connects the mini program (state 2 to 1), so the second, equally
            // valid request is no longer echoed.
            Assert.NotEqual("second", Echo("api/xcx.aspx?lx=1", "push-token", "second").Body);
        }

        [Fact]
        public void KeywordOutsideWorkingHoursGetsTheOffHoursReply()
        {
            ConnectedAccount();
            Keyword("下班测试", "标题", "工作时间回复");
            // Flag "1" with the window 00:00–00:01 puts nearly every run time outside working
            // hours; only a run in the first minute after midnight would fall inside it.
            SaveAccount(AppId, "secret-test", "1", "00:00", "00:01", "现在下班了");
            XmlElement reply = Push("oUserOff", "<MsgType><![CDATA[text]]></MsgType><Content><![CDATA[下班测试]]></Content><MsgId>2</MsgId>");
            Assert.Equal("现在下班了", reply["Content"].InnerText);
            // Saving again with the defaults (flag "2", no hours) brings back the keyword's own
            // reply.
            SaveAccount(AppId, "secret-test");
            Assert.Contains("工作时间回复", Push("oUserOff", "<MsgType><![CDATA[text]]></MsgType><Content><![CDATA[下班测试]]></Content><MsgId>3</MsgId>")["Content"].InnerText);
        }

        [Fact]
        public void MenuEditorRefusesAFourthTopItemAndALongName()
        {
            ConnectedAccount();
            // The table is emptied so the three added items are the only top-level entries.
            site.Scalar("delete from Synedex_CallalorGzcd");
            foreach (string name in new[] { "一", "二", "三" })
                site.PostForm(Hdhadmin + "?action=ok", "CallalorKenbest", "gzpt", "CallalorType", "wdcd", "DMbSj", "add", "CallalorLx", "0", "CallalorId", "0", "CallalorMc", name, "CallalorSx", "0");
            // A fourth top-level item is refused while three exist.
            Assert.Contains("一级菜单限制在三个菜单或目录项", site.PostForm(Hdhadmin + "?action=ok", "CallalorKenbest", "gzpt", "CallalorType", "wdcd", "DMbSj", "add", "CallalorLx", "0", "CallalorId", "0", "CallalorMc", "四", "CallalorSx", "0").Body);
            // Removing one brings the count below the limit, so the next refusal can only come
            // from the name length.
            site.Scalar("delete from Synedex_CallalorGzcd where CallalorMc='三'");
            Assert.Contains("一级菜单限制在4个汉字", site.PostForm(Hdhadmin + "?action=ok", "CallalorKenbest", "gzpt", "CallalorType", "wdcd", "DMbSj", "add", "CallalorLx", "0", "CallalorId", "0", "CallalorMc", "五个汉字长", "CallalorSx", "0").Body);
            // Two rows left proves that neither refused post was stored.
            Assert.Equal(2, site.Count("select count(*) from Synedex_CallalorGzcd"));
        }

        [Fact]
        public void DemoAdminCannotChangeTheAccountAndAnActivityNeedsItsIntroduction()
        {
            SaveAccount();
            // The demo admin is created once, copying admin's Pwd so it can log in with the same
            // password; admin_qx is 9.
            if (site.Count("select count(*) from Synedex_CallalorGlcy where admin='wxdemo'") == 0)
                site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd) select 'wxdemo','wxdemo',9,'演示',Pwd from Synedex_CallalorGlcy where admin='admin'");
            site.Cookies = site.AdminCookies("wxdemo");
            try
            {
                Reply r = site.PostForm(Hdhadmin + "?action=ok", "CallalorKenbest", "gzpt", "CallalorType", "jkok", "CallalorMc", "演示改名", "CallalorToKen", "demo-token", "CallalorLx", "1", "CallalorSxbts", "2");
                // The demo login gets the demo-user refusal, and the stored token stays the one
                // SaveAccount wrote.
                Assert.Contains("演示用户", r.Body);
                Assert.Equal(Token, Text("select CallalorToken from Synedex_CallalorGzjk where CallalorSsPt='wx'"));
            }
            finally
            {
                // Cookies go back to admin even when an assertion fails, since later tests share
                // the fixture.
                site.Cookies = site.AdminCookies("admin");
            }
            // An empty AmDemo is refused and no activity row is written.
            Assert.Contains("活动介绍不能为空", SaveActivity("无介绍活动", "", null, null).Body);
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorHdfb where AmName='无介绍活动'"));
        }

        [Fact]
        public void ActivityEditShowsItsPersonLimitAndSavesAChangedSignCount()
        {
            Assert.Contains("添加活动成功", SaveActivity("限员活动", "限员活动介绍", "picture-edit", "30").Body);
            long amid = site.Count("select AmId from Synedex_CallalorHdfb where AmName='限员活动'");
            // An old sign point is added by hand so the save below can show what happens to
            // existing points.
            site.Scalar("insert into Synedex_CallalorHdfbSignPoint(AmId,ApOrder,ApAddr) values(@p0,1,'旧签到点')", amid);
            Reply edit = site.Get(Hdhadmin + "?CallalorDalvobex=cjhd&BeltedorLx=1&BeltedorFs=add&AmId=" + amid);
            // The form's script marks 限制人数 and fills in the stored limit, so a save keeps it.
            Assert.Contains("var AmMost = '30';", edit.Body);
            // The fields come from the edit page's form "保存活动", with the limit, sign count and
            // introduction set explicitly.
            var fields = Site.Fields(Site.Form(edit, "保存活动"), "AmMost", "1", "AmMostxz", "30", "AmSigns", "2", "AmDemo", "限员活动介绍");
            // Empty file parts send no new pictures with the edit.
            var none = new[] { "AmMainPicFile", "AmWechatPicFile", "AmBackImgFile" }.Select(f => Tuple.Create(f, "", new byte[0])).ToArray();
            Assert.Contains("修改活动成功", site.PostMultipart(Hdhadmin + "?", fields, none).Body);
            // The changed sign count (2) is stored and the limit 30 kept.
            Assert.Equal("2|30", Text("select AmSigns||'|'||AmMost from Synedex_CallalorHdfb where AmId=@p0", amid));
            // After the save no sign point remains for the activity, including the one inserted
            // above.
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorHdfbSignPoint where AmId=@p0", amid));
        }

        [Fact]
        public void ContentApiAnswersNothingWhileTheMiniProgramIsSwitchedOff()
        {
            // CallalorYesNo "2" switches the mini program off, so the content API refuses with
            // "未开启" even with the right token.
            SaveMiniProgram("2", "1");
            JObject closed = Content("{\"token\":\"content-token\",\"type\":\"dej\",\"id\":\"2\",\"style\":\"wxxcx\"}");
            Assert.Equal("false", (string)closed["success"]);
            Assert.Contains("未开启", (string)closed["errormsg"]);
            // Switches the mini program back on, with push state 1, for any later test that uses
            // the row.
            SaveMiniProgram("1", "1");
        }
    }
}
