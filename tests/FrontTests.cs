using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using FennoNor;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The front site (issue 10, J02–J08) as a visitor reaches it on a fresh install: the pages
    /// rendered from the default templates, the forms posted to default.aspx?Get=1, search, the
    /// download counter, the hit counter and the map page (QQ map stand-in).
    /// </summary>
    public class FrontTests : IClassFixture<Site>
    {
        private readonly Site site;

        public FrontTests(Site site)
        {
            this.site = site;
            // The map page reads the QqMapApi key; it is set before the site's first request.
            string local = Path.Combine(site.Root, "Database", "Local.config");
            string config = File.ReadAllText(local);
            if (!config.Contains("QqMapApi"))
            {
                File.WriteAllText(local, config.Replace("</appSettings>", "  <add key=\"QqMapApi\" value=\"front-test-key\" />\n</appSettings>"));
            }
            site.Get("");
        }


        /// <summary>The seeded sub-column (CallalorLb &gt; 0) that articles go into, as the admin's column menu offers it.</summary>
        private long Column() => Convert.ToInt64(site.Scalar("select min(CallalorId) from Synedex_CallalorWzlm where CallalorLb>0"));

        /// <summary>An article as the article admin (hdhNews) stores it: template from the column's CallalorPcLr/SjLr.</summary>
        private long Article(string title, string download = "")
        {
            long dlb = Column();
            site.Scalar("insert into Synedex_CallalorWzLr(CallalorTp,CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn,CallalorZz,CallalorLy,CallalorPcmb,CallalorSjmb,CallalorShr,CallalorLmh,CallalorUrl,CallalorXbt,CallalorYh,CallalorHtml,CallalorSeoBt,CallalorDz,CallalorWz,CallalorXzdz)"
                + " select '',0,CallalorId,@p0,'','','正文 ' || @p0,@p1,'y','','',CallalorPcLr,CallalorSjLr,'admin',CallalorLb,'','','admin',0,'','','',@p2 from Synedex_CallalorWzlm where CallalorId=@p3",
                title, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), download, dlb);
            return Convert.ToInt64(site.Scalar("select max(CallalorId) from Synedex_CallalorWzLr where CallalorMc=@p0", title));
        }

        private Reply Post(string path, params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
            return site.Post(path, form);
        }

        [Fact]
        public void HomePageRendersTheTemplateWithSiteNameAndColumnMenu()
        {
            string name = (string)site.Scalar("select CallalorGs from Synedex_CallalorBeltedor where CallalorWxUser='y'");
            string column = (string)site.Scalar("select CallalorMc from Synedex_CallalorWzlm where CallalorLb=0 order by CallalorPl");
            foreach (string page in new[] { "", "m/" })
            {
                Reply r = site.Get(page);
                Assert.Equal(200, r.Status);
                Assert.Contains(name, r.Body);
                Assert.Contains(">" + column + "</a>", r.Body);
                Assert.DoesNotContain("{garlevex:", r.Body);
            }
            Assert.Contains("templates/m/css.css", site.Get("m/").Body);
        }

        [Fact]
        public void ArticleShowsInItsColumnListOnItsContentPageAndInSearch()
        {
            long id = Article("前台文章甲");
            long dlb = Column();
            long lmh = site.Count("select CallalorLb from Synedex_CallalorWzlm where CallalorId=@p0", dlb);
            Assert.Contains("前台文章甲", site.Get("").Body);
            Reply list = site.Get("default.aspx?DYj=" + lmh + "&DEj=" + dlb);
            Assert.Contains("前台文章甲", list.Body);
            string link = HttpUtility.HtmlDecode(Regex.Match(list.Body, "href=\"([^\"]*Did=" + id + ")\"").Groups[1].Value);
            Reply content = site.Get(link.StartsWith("?") ? "default.aspx" + link : link);
            Assert.Contains("正文 前台文章甲", content.Body);
            Assert.Contains("name=\"CallalorDo\" value=\"hdhpl\"", content.Body);
            foreach (string search in new[] { "default.aspx?Get=3&CallalorGjc=", "search.aspx?CallalorGjc=" })
            {
                Assert.Contains("&Did=" + id + "\"", site.Get(search + Uri.EscapeDataString("文章甲")).Body);
                Assert.DoesNotContain("&Did=" + id + "\"", site.Get(search + Uri.EscapeDataString("没有的词")).Body);
            }
        }

        [Fact]
        public void CommentAndGuestbookMessageAreStoredAndRefusedWhenEmpty()
        {
            long id = Article("评论文章");
            long dlb = Column();
            Post("default.aspx", "Get", "1", "CallalorDo", "hdhpl", "DId", id.ToString(), "CallalorLr", "");
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorWzPl where CallalorWz=@p0", id));
            Reply r = Post("default.aspx", "Get", "1", "CallalorDo", "hdhpl", "DId", id.ToString(), "CallalorLr", "写得好");
            Assert.Contains("评论提交成功", r.Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzPl where CallalorWz=@p0 and CallalorLr='写得好' and CallalorYn='n'", id));

            Post("default.aspx", "Get", "1", "CallalorDo", "lyok", "Dej", dlb.ToString(), "CallalorMc", "空留言", "CallalorLr", "");
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorMc='空留言'"));
            Post("default.aspx", "Get", "1", "CallalorDo", "lyok", "Dej", dlb.ToString(), "CallalorMc", "咨询", "CallalorZz", "张三", "CallalorLr", "请来电");
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorMc='咨询' and CallalorZz='张三' and CallalorLr='请来电' and CallalorDlb=@p0 and CallalorYn='n'", dlb));
        }

        [Fact]
        public void DownloadLinkCountsAndRedirects()
        {
            long id = Article("下载文章", "upfiles/file/front.zip");
            Reply r = site.Get("down.aspx?CallalorDalvobex=down&Did=" + id, follow: false);
            Assert.Equal(302, r.Status);
            Assert.EndsWith("/upfiles/file/front.zip", r.Headers["Location"]);
            Assert.StartsWith("http", r.Headers["Location"]);
            Assert.Equal(1, site.Count("select CallalorSl from Synedex_CallalorWzLr where CallalorId=@p0", id));
        }

        [Fact]
        public void HitCounterCountsAndWritesTheViews()
        {
            long id = Article("计数文章");
            Assert.Equal("document.write('1');", site.Get("hdhcount.aspx?Lx=w&Wzid=" + id).Body);
            Assert.Equal("document.write('1');", site.Get("hdhcount.aspx?Lx=xs&Wzid=" + id).Body);
            Assert.Equal(1, site.Count("select CallalorDjs from Synedex_CallalorWzLr where CallalorId=@p0", id));
        }

        [Fact]
        public void MapPageShowsTheLocationOfTheStandIn()
        {
            string config = File.ReadAllText(Path.Combine(site.Root, "Database", "Local.config"));
            string standin = Regex.Match(config, @"apis\.map\.qq\.com=([0-9.:]+)").Groups[1].Value;
            string answer;
            using (var web = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                answer = web.DownloadString("http://" + standin + "/apis.map.qq.com/ws/location/v1/ip?ip=127.0.0.1&key=front-test-key");
            string city = Regex.Unescape(Regex.Match(answer, "\"city\": *\"([^\"]+)\"").Groups[1].Value);
            Reply r = site.Get("admin/QqMapSearch.aspx");
            Assert.Equal(200, r.Status);
            Assert.Contains("id=\"addr_cur\" value=\"" + city + "\"", r.Body);
        }

        [Fact]
        public void SitemapPathLinkOpensTheArticleAndAPagedPathLinkOpensPageTwo()
        {
            long id = Article("路径文章");
            site.Cookies = site.AdminCookies("admin");
            Assert.Contains("生成成功", site.Get("admin/Hdhadmin.aspx?CallalorKenbest=sitemap&CallalorType=xml").Body);
            site.Cookies = new CookieContainer();
            string link = Regex.Match(File.ReadAllText(Path.Combine(site.Root, "sitemap.xml")), @"http://[^/<]+/(default\.aspx/did" + id + ")<").Groups[1].Value;
            Assert.Contains("正文 路径文章", site.Get(link).Body);

            // A column whose list template pages its entries ten at a time, newest first.
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "pagedlist.html"), "{garlevex:content num=10 column=dyj bigclass=dej pageno}<li>[content:callalormc]</li>{/garlevex:content}");
            site.Scalar("insert into Synedex_CallalorWzlm(CallalorLb,CallalorMc,CallalorMs,CallalorYn,CallalorYydh,CallalorYymx,CallalorPcMb,CallalorPcLr) values(1,'分页栏目','news','y','cn',1,'pagedlist.html','content.html')");
            long dej = site.Count("select max(CallalorId) from Synedex_CallalorWzlm where CallalorMc='分页栏目'");
            for (int i = 1; i <= 12; i++)
                site.Scalar("insert into Synedex_CallalorWzLr(CallalorLb,CallalorDlb,CallalorLmh,CallalorMc,CallalorYn,CallalorSj) values(0,@p0,1,@p1,'y',@p2)", dej, "分页文章" + i.ToString("00"), "2024-01-" + i.ToString("00") + " 10:00:00");
            string first = site.Get("default.aspx/dyj1/dej" + dej).Body, second = site.Get("default.aspx/dyj1/dej" + dej + "/dym2").Body;
            Assert.Contains("<li>分页文章12</li>", first);
            Assert.DoesNotContain("<li>分页文章01</li>", first);
            Assert.Contains("<li>分页文章01</li>", second);
            Assert.DoesNotContain("<li>分页文章12</li>", second);
        }
    }

    /// <summary>The captcha (J06) in process: yzm.aspx draws the code into the session, and a comment posted with it passes the check.</summary>
    public class FrontCaptchaTests
    {
        [Fact]
        public void CaptchaImageKeepsItsCodeInTheSessionAndTheCommentNeedsIt()
        {
            var session = InProc.NewSession();
            InProc.Begin("default.aspx", session: session);
            lock (typeof(InProc))
            {
                TalraRa.HdhPublic.HdhDoDef.AldaRaStart();
            }
            AldaRaData.ExecuteCmd("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl='donforwebsiteyzm'");
            try
            {
                AldaRaData.ExecuteCmd("insert into Synedex_CallalorWzLr(CallalorMc,CallalorLmh,CallalorDlb,CallalorYn,CallalorSj) values('验证码文章',1,2,'y','2024-01-01 00:00:00')");
                string id = AldaRaData.GetFieldValue("select max(CallalorId) as v from Synedex_CallalorWzLr where CallalorMc='验证码文章'", "v");
                InProc.Run(new yzm(), "yzm.aspx", session: session);
                Assert.StartsWith("image/", System.Web.HttpContext.Current.Response.ContentType);
                string code = (string)System.Web.HttpContext.Current.Session["CallalorYzm"];
                Assert.Equal(5, code.Length);
                string form = "Get=1&CallalorDo=hdhpl&DId=" + id + "&CallalorLr=" + HttpUtility.UrlEncode("验证码评论") + "&CallalorYzm=";
                InProc.Run(new _Default(), "default.aspx", form + "X" + code, session);
                Assert.Equal(0, AldaRaData.CountCmd("select count(*) from Synedex_CallalorWzPl where CallalorWz=" + id));
                InProc.Run(new _Default(), "default.aspx", form + code.ToLower(), session);
                Assert.Equal(1, AldaRaData.CountCmd("select count(*) from Synedex_CallalorWzPl where CallalorWz=" + id));
            }
            finally
            {
                AldaRaData.ExecuteCmd("update Synedex_CallalorXtcs set CallalorZhi='n' where CallalorBl='donforwebsiteyzm'");
            }
        }
    }
}
