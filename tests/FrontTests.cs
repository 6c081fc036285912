/*
 * Exercises the public pages of a started site, sharing one xUnit class fixture across the tests
 * of FrontTests. Each test seeds rows directly with parameterised SQL, requests or posts pages
 * through the fixture, and checks both the rendered HTML and the rows left behind. The helpers
 * insert columns and articles the way the admin screens store them, so list and content pages find
 * them by column id. Several tests write template files under templates/pc and point a column or
 * article at them; this changes how those pages render for later requests on the shared site.
 * FrontCaptchaTests instead runs pages in process with one session, so it can read the captcha
 * code the image page stores and post it back.
 */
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
    /// The front site as a visitor reaches it on a fresh install: the pages rendered from the default
    /// templates, the forms of those pages posted to default.aspx?Get=1, topics, search, the
    /// download counter, the count page and the map page (QQ map stand-in).
    /// </summary>
    public class FrontTests : IClassFixture<Site>
    {
        /// <summary>
        /// Shared by every test of this class, so its database rows, written files and cookie jar
        /// carry over between tests; each test therefore picks its own unique titles and looks its
        /// rows up by them.
        /// </summary>
        private readonly Site site;

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor runs before every test
        /// and must tolerate a key that an earlier run has already added.
        /// </summary>
        public FrontTests(Site site)
        {
            this.site = site;
            // The map page reads the QqMapApi key; it is set before the site's first request.
            string local = Path.Combine(site.Root, "Database", "Local.config");
            // Local.config is edited as plain text rather than parsed; the key is spliced in just
            // before the closing appSettings tag.
            string config = File.ReadAllText(local);
            // Without this check, every constructor run would append another QqMapApi entry.
            if (!config.Contains("QqMapApi"))
            {
                // If the file has no closing appSettings tag, Replace changes nothing and the map
                // test will not find its key.
                File.WriteAllText(local, config.Replace("</appSettings>", "  <add key=\"QqMapApi\" value=\"front-test-key\" />\n</appSettings>"));
            }
            // Later constructions find the key already present and only repeat this home page
            // request.
            site.Get("");
        }


        /// <summary>The seeded sub-column (CallalorLb &gt; 0) that articles go into, as the admin's column menu offers it.</summary>
        private long Column() => Convert.ToInt64(site.Scalar("select min(CallalorId) from Synedex_CallalorWzlm where CallalorLb>0"));

        /// <summary>A sub-column of model ms under the seeded top column, as column management stores it.</summary>
        private long Column(string ms, string name)
        {
            // The new row sits under top column 1 (CallalorLb=1) and uses list.html and
            // content.html for both its pc and its mobile list and content templates.
            site.Scalar("insert into Synedex_CallalorWzlm(CallalorLb,CallalorMc,CallalorMs,CallalorYn,CallalorYymx,CallalorYydh,CallalorPl,CallalorPcMb,CallalorPcLr,CallalorSjMb,CallalorSjLr,CallalorSj)"
                + " values(1,@p0,@p1,'y',1,'cn',9,'list.html','content.html','list.html','content.html','y')", name, ms);
            // Max by name means a second column with the same name resolves to the newer one.
            return Convert.ToInt64(site.Scalar("select max(CallalorId) from Synedex_CallalorWzlm where CallalorMc=@p0", name));
        }

        /// <summary>
        /// An article as the article admin (hdhNews) stores it: the body HTML-encoded, template from the
        /// column's CallalorPcLr/SjLr; in the seeded sub-column unless another column is given.
        /// </summary>
        private long Article(string title, string download = "", long dlb = 0)
        {
            // A dlb of zero or below falls back to the seeded sub-column.
            dlb = dlb > 0 ? dlb : Column();
            // Insert…select copies from the column row: the column id becomes CallalorDlb, the
            // column's parent CallalorLb becomes CallalorLmh, and the pc and mobile content
            // templates come from CallalorPcLr and CallalorSjLr. The parameters are @p0 title, @p1
            // now, @p2 download path, @p3 column id and @p4 encoded body.
            site.Scalar("insert into Synedex_CallalorWzLr(CallalorTp,CallalorLb,CallalorDlb,CallalorMc,CallalorGjc,CallalorZy,CallalorLr,CallalorSj,CallalorYn,CallalorZz,CallalorLy,CallalorPcmb,CallalorSjmb,CallalorShr,CallalorLmh,CallalorUrl,CallalorXbt,CallalorYh,CallalorHtml,CallalorSeoBt,CallalorDz,CallalorWz,CallalorXzdz)"
                + " select '',0,CallalorId,@p0,'','',@p4,@p1,'y','','',CallalorPcLr,CallalorSjLr,'admin',CallalorLb,'','','admin',0,'','','',@p2 from Synedex_CallalorWzlm where CallalorId=@p3",
                title, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), download, dlb, HttpUtility.HtmlEncode("<p>正文 <b>" + title + "</b></p>"));
            // Looking up by title returns the latest article when the same title is inserted
            // twice.
            return Convert.ToInt64(site.Scalar("select max(CallalorId) from Synedex_CallalorWzLr where CallalorMc=@p0", title));
        }

        /// <summary>The top column that the home page's menu links.</summary>
        private string Top() => (string)site.Scalar("select CallalorMc from Synedex_CallalorWzlm where CallalorLb=0 order by CallalorPl");

        [Fact]
        public void HomeColumnListAndContentPagesRenderFromTheTemplates()
        {
            // The site name expected in every page header is taken from the site settings row
            // flagged CallalorWxUser='y'.
            string name = (string)site.Scalar("select CallalorGs from Synedex_CallalorBeltedor where CallalorWxUser='y'");
            long id = Article("前台文章甲");
            // The empty path is the pc home and m/ is the mobile home; both must render the name
            // and the top column link.
            foreach (string page in new[] { "", "m/" })
            {
                Reply r = site.Get(page);
                Assert.Equal(200, r.Status);
                Assert.Contains(name, r.Body);
                Assert.Contains(">" + Top() + "</a>", r.Body);
                // If any {garlevex: text remains, a label was left unreplaced by the template
                // engine.
                Assert.DoesNotContain("{garlevex:", r.Body);
            }
            Assert.Contains("templates/m/css.css", site.Get("m/").Body);
            Assert.Contains("前台文章甲", site.Get("").Body);
            long dlb = Column();
            // Count is used here to read a single value, the sub-column's parent id, which the
            // list URL needs as DYj.
            long lmh = site.Count("select CallalorLb from Synedex_CallalorWzlm where CallalorId=@p0", dlb);
            Reply list = site.Get("default.aspx?DYj=" + lmh + "&DEj=" + dlb);
            Assert.Contains("前台文章甲", list.Body);
            // The list's href is HTML-encoded, so HtmlDecode turns &amp; back into & before the
            // link is requested.
            string link = HttpUtility.HtmlDecode(Regex.Match(list.Body, "href=\"([^\"]*Did=" + id + ")\"").Groups[1].Value);
            // A query-only link such as ?DYj=…&Did=… gets default.aspx put in front so it can be
            // requested.
            Reply content = site.Get(link.StartsWith("?") ? "default.aspx" + link : link);
            Assert.Contains("<p>正文 <b>前台文章甲</b></p>", content.Body);
            // The content page must carry the comment form, whose hidden CallalorDo value hdhpl is
            // what the comment test posts.
            Assert.Contains("name=\"CallalorDo\" value=\"hdhpl\"", content.Body);

            // A list template with two includes and a tag list on one line, and a playvideo block left open.
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "inca.html"), "<i>甲</i>");
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "incb.html"), "<i>乙</i>");
            // The content block lists up to five articles of the column named by the dyj and dej
            // parameters; {content:playvideo} sits inside it with no closing counterpart.
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "twoinc.html"), "{templatefile:[inca.html]}{templatefile:[incb.html]}{garlevex:taglist code=oneline}<b>[taglist:title]</b>{/garlevex:taglist}{garlevex:content num=5 column=dyj bigclass=dej}<li>[content:callalormc]</li>{content:playvideo}{/garlevex:content}");
            // A tag row with code oneline and CallalorKqzt=1 feeds the taglist block of the
            // template above.
            site.Scalar("insert into Synedex_CallalorTagsLr(CallalorCode,CallalorGjcmc,CallalorKqzt) values('oneline','甲词',1)");
            long inc = Column("news", "包含栏目");
            site.Scalar("update Synedex_CallalorWzlm set CallalorPcMb='twoinc.html' where CallalorId=@p0", inc);
            Article("包含文章", "", inc);
            // DYj=1 matches the top column that Column(ms, name) puts its sub-columns under.
            string two = site.Get("default.aspx?DYj=1&DEj=" + inc).Body;
            // The two includes and the tag title come out next to each other, as they stand on one
            // line of the template.
            Assert.Contains("<i>甲</i><i>乙</i><b>甲词</b>", two);
            Assert.Contains("<li>包含文章</li>", two);

            // A content template with a spec block that has no option template, and a parameter block of another item before one of its own.
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "specs.html"), "{garlevex:goodsnorms}<s>[goodsnorms:name]</s>{/garlevex:goodsnorms}"
                + "{garlevex:parameter id=" + id + "}<i>[parameter:donforxmz]</i>{/garlevex:parameter}{garlevex:parameter}<u>[parameter:donforxmz]</u>{/garlevex:parameter}");
            long spec = Article("规格文章");
            site.Scalar("update Synedex_CallalorWzLr set CallalorPcmb='specs.html' where CallalorId=@p0", spec);
            // The spec attribute's CallalorBl names this new column, so a combination row stores
            // the chosen option id under it.
            site.Scalar("alter table Synedex_CallalorGgzh add FrontGg int");
            site.Scalar("insert into Synedex_CallalorGgsx(CallalorMc,CallalorBl,CallalorLb,CallalorGglx) values('颜色','FrontGg',0,'cpgg')");
            // max(CallalorId) is the attribute inserted just above, so the option 红 becomes its
            // child.
            site.Scalar("insert into Synedex_CallalorGgsx(CallalorMc,CallalorBl,CallalorLb,CallalorGglx) select '红','',max(CallalorId),'cpgg' from Synedex_CallalorGgsx");
            site.Scalar("insert into Synedex_CallalorGgzh(CallalorWz,FrontGg) select @p0,max(CallalorId) from Synedex_CallalorGgsx", spec);
            // Both articles get a 产地 parameter with different values, which tells the two
            // parameter blocks' output apart.
            site.Scalar("insert into Synedex_CallalorLrcs(CallalorLrid,CallalorXmm,CallalorXmz) values(@p0,'产地','甲地'),(@p1,'产地','乙地')", id, spec);
            // Expected output: the attribute name from the spec block, then the earlier article's
            // parameter, then the page article's own parameter. The path-style URL did<id> opens
            // the content page.
            Assert.Contains("<s>颜色</s><i>甲地</i><u>乙地</u>", site.Get("default.aspx/did" + spec).Body);
        }

        [Fact]
        public void SearchFindsTheArticleOnTheFrontAndOnTheSearchPage()
        {
            long id = Article("搜索文章乙");
            foreach (string search in new[] { "default.aspx?Get=3&CallalorGjc=", "search.aspx?CallalorGjc=" })
            {
                // The search term is part of the title, and the closing quote in the expected href
                // stops Did=1 from matching Did=12.
                Assert.Contains("&Did=" + id + "\"", site.Get(search + Uri.EscapeDataString("文章乙")).Body);
                // A term that appears in no article must not list this article.
                Assert.DoesNotContain("&Did=" + id + "\"", site.Get(search + Uri.EscapeDataString("没有的词")).Body);
            }
            // Links on search.aspx are written absolute, with the host and port of the site's base
            // URL.
            Assert.Contains(new Uri(site.BaseUrl).Authority + "/default.aspx?", site.Get("search.aspx?CallalorGjc=" + Uri.EscapeDataString("文章乙")).Body);
        }

        [Fact]
        public void CommentAndGuestbookMessageAreStoredAndRefusedWhenEmpty()
        {
            long id = Article("评论文章");
            long dlb = Column();
            // Get=1 marks a form post; an empty CallalorLr must store no comment.
            site.PostForm("default.aspx", "Get", "1", "CallalorDo", "hdhpl", "DId", id.ToString(), "CallalorLr", "");
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorWzPl where CallalorWz=@p0", id));
            Reply r = site.PostForm("default.aspx", "Get", "1", "CallalorDo", "hdhpl", "DId", id.ToString(), "CallalorLr", "写得好");
            Assert.Contains("评论提交成功", r.Body);
            // The accepted comment is stored with CallalorYn='n', so it is held for approval
            // rather than shown.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzPl where CallalorWz=@p0 and CallalorLr='写得好' and CallalorYn='n'", id));

            // The list page is reached by following links by their text: home, then the top
            // column, then the sub-column's name.
            Reply list = site.Get(Site.Link(site.Get(Site.Link(site.Get(""), Top())), (string)site.Scalar("select CallalorMc from Synedex_CallalorWzlm where CallalorId=@p0", dlb)));
            // Submit picks the form containing value="lyok"; leaving the content empty must create
            // no message row.
            site.Submit(list, "value=\"lyok\"", "CallalorMc", "空留言", "CallalorLr", "");
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorMc='空留言'"));
            site.Submit(list, "value=\"lyok\"", "CallalorMc", "咨询", "CallalorZz", "张三", "CallalorLr", "请来电");
            // A guestbook message is stored as an article row in the column, with the author in
            // CallalorZz, the column in CallalorDlb, and CallalorYn='n'.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorMc='咨询' and CallalorZz='张三' and CallalorLr='请来电' and CallalorDlb=@p0 and CallalorYn='n'", dlb));
        }

        [Fact]
        public void DonationTakesAPledgeFromItsPage()
        {
            // The donation as its editor saves it: the deadline shows the pledge form, and no stock no cart form.
            long donations = Column("donation", "前台捐款");
            site.Cookies = site.AdminCookies("admin");
            // The form is found by its CallalorMc field; CallalorYhj 50 is the amount per unit
            // that the pledge below must match.
            Reply saved = site.Submit(site.Get("admin/donation.aspx?CallalorAllCs=" + donations + "&CallalorKenbest=add"), "name=\"CallalorMc\"",
                "CallalorMc", "助学", "CallalorYn", "y", "CallalorSj", "2026-01-01T10:00", "CallalorJssj", "2030-03-12T00:00", "CallalorYhj", "50", "CallalorLr", "<p>助学</p>", "CallalorPcmb", "content.html");
            Assert.Contains("操作成功", saved.Body);
            // Count reads the new donation's id as the highest article id in the donation column.
            long donation = site.Count("select max(CallalorId) from Synedex_CallalorWzLr where CallalorDlb=@p0", donations);
            // Turning the donformemberyn switch on lets the member login below take place.
            site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl='donformemberyn'");
            // An empty cookie jar drops the admin session before the member logs in.
            site.Cookies = new CookieContainer();
            Assert.Contains("操作成功", site.Submit(site.Get("member/"), "name=\"CallalorYhm\"", "CallalorYhm", "admin", "CallalorPwd", "123456").Body);
            Reply page = site.Get(Site.Link(site.Get(Site.Link(site.Get(Site.Link(site.Get(""), Top())), "前台捐款")), "助学"));
            // With no stock the page offers no cart form, so no gwcok action appears.
            Assert.DoesNotContain("gwcok", page.Body);
            // An empty amount is refused and no order row refers to the donation.
            site.Submit(page, "value=\"zkok\"", "CallalorDj", "", "CallalorSl", "2");
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorZkid=@p0", donation));
            site.Submit(page, "value=\"zkok\"", "CallalorDj", "50", "CallalorSl", "2");
            // The stored order total is 50 × 2 = 100, and CallalorDdlx '2' marks it as a donation
            // order, apart from the cart's '1'.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorZkid=@p0 and CallalorDdje=100 and CallalorDdlx='2'", donation));
        }

        [Fact]
        public void CustomFormIsSentFromItsPageAndRefusedWithoutAName()
        {
            long forms = Column("form", "前台表单");
            long id = Article("报名表", "", forms);
            // A text field labelled 爱好 with sort order 1 is attached to the form article, so the
            // generated form code has one item input.
            site.Scalar("insert into Synedex_CallalorZjlb(CallalorWz,CallalorZj,CallalorTm,CallalorSx,CallalorPl) values(@p0,0,'爱好','text',1)", id);
            site.Cookies = site.AdminCookies("admin");
            // The admin's code view puts the form's generated HTML inside a textarea.
            Reply code = site.Get("admin/form.aspx?CallalorAllCs=" + forms + "&CallalorKenbest=code&CallalorWzId=" + id);
            // The textarea content is HTML-decoded and stored as the article body with
            // CallalorHtml=1, unlike Article's encoded body with CallalorHtml 0.
            site.Scalar("update Synedex_CallalorWzLr set CallalorLr=@p0,CallalorHtml=1 where CallalorId=@p1", HttpUtility.HtmlDecode(Regex.Match(code.Body, "<textarea[^>]*>(.*)</textarea>", RegexOptions.Singleline).Groups[1].Value), id);
            // The form is then opened and sent as an anonymous visitor.
            site.Cookies = new CookieContainer();
            Reply page = site.Get(Site.Link(site.Get(Site.Link(site.Get(Site.Link(site.Get(""), Top())), "前台表单")), "报名表"));
            // The generated code writes Value with a capital V, so the marker matches it; an empty
            // CallalorXm must store nothing.
            site.Submit(page, "Value=\"formok\"", "CallalorXm", "", "CallalorXmBt1", "读书");
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorZjLr where CallalorWz=@p0", id));
            // A successful send replies with 查询编码 for the stored entry.
            Assert.Contains("查询编码", site.Submit(page, "Value=\"formok\"", "CallalorXm", "李四", "CallalorXmBt1", "读书").Body);
            // The name lands in CallalorPcMb and the answer at the end of CallalorLr.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorZjLr where CallalorWz=@p0 and CallalorPcMb='李四' and CallalorLr like '%读书'", id));
        }

        [Fact]
        public void TopicsOfACategoryListOnItsPageAndOpen()
        {
            site.Scalar("insert into Synedex_CallalorZtlm(CallalorCjbh,CallalorFlm,CallalorPcMb,CallalorSjMb,CallalorYn,CallalorYydh) values('001','前台专题','special.html','special.html',1,'cn')");
            long category = site.Count("select max(CallalorId) from Synedex_CallalorZtlm");
            // Two topics have CallalorShzt=1 and one has 0; only the first two may be listed.
            site.Scalar("insert into Synedex_CallalorZtxq(CallalorZtbt,CallalorSslm,CallalorPcMb,CallalorSjMb,CallalorYydh,CallalorShzt) values('专题甲',@p0,'special.html','special.html','cn',1),('专题乙',@p0,'special.html','special.html','cn',1),('未审专题',@p0,'special.html','special.html','cn',0)", category);
            foreach (string home in new[] { "", "m/" })
            {
                // The category link is followed by its name from the pc home and from the mobile
                // home.
                Reply topics = site.Get(Site.Link(site.Get(home), "前台专题"));
                Assert.Contains(">专题甲<", topics.Body);
                Assert.DoesNotContain("未审专题", topics.Body);
                // Opening a topic renders its title as the h2 of special.html.
                Assert.Contains("<h2>专题乙</h2>", site.Get(Site.Link(topics, "专题乙")).Body);
            }
            // The list without paging, with and without num.
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "topics.html"), "{garlevex:specialcontent menu=dzl num=10 }<i>[specialcontent:callalorztbt]</i>{/garlevex:specialcontent}|{garlevex:specialcontent menu=dzl }<i>[specialcontent:callalorztbt]</i>{/garlevex:specialcontent}");
            site.Scalar("update Synedex_CallalorZtlm set CallalorPcMb='topics.html' where CallalorId=@p0", category);
            // 2 approved topics × 2 blocks = 4 matches.
            Assert.Equal(4, Regex.Matches(site.Get("default.aspx?Dzl=" + category).Body, "<i>专题[甲乙]</i>").Count);
            // A paged list of one before an unpaged list: the second lists both.
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "topics.html"), "{garlevex:specialcontent menu=dzl num=1 pageno }<i>[specialcontent:callalorztbt]</i>{/garlevex:specialcontent}|{garlevex:specialcontent menu=dzl }<i>[specialcontent:callalorztbt]</i>{/garlevex:specialcontent}");
            // The paged block shows 1 topic and the unpaged block both, so 1 + 2 = 3.
            Assert.Equal(3, Regex.Matches(site.Get("default.aspx?Dzl=" + category).Body, "<i>专题[甲乙]</i>").Count);
        }

        [Fact]
        public void DownloadLinkCountsAndRedirects()
        {
            long id = Article("下载文章", "upfiles/file/front.zip");
            // follow: false keeps the 302 reply, so its status and Location can be checked.
            Reply r = site.Get("down.aspx?CallalorDalvobex=down&Did=" + id, follow: false);
            Assert.Equal(302, r.Status);
            // The redirect target is the base URL followed by the stored download path.
            Assert.Equal(site.BaseUrl + "upfiles/file/front.zip", r.Headers["Location"]);
            // One download raises the article's CallalorSl counter from 0 to 1.
            Assert.Equal(1, site.Count("select CallalorSl from Synedex_CallalorWzLr where CallalorId=@p0", id));
        }

        [Fact]
        public void CountPageCountsViewsDeletesOldCacheFilesSendsTheAdminOnAndMailsAMember()
        {
            long id = Article("计数文章");
            // Lx=w counts a view and returns the new count as a document.write script.
            Assert.Equal("document.write('1');", site.Get("hdhcount.aspx?Lx=w&Wzid=" + id).Body);
            // Lx=xs returns the count without adding to it: it stays 1, and CallalorDjs confirms
            // it.
            Assert.Equal("document.write('1');", site.Get("hdhcount.aspx?Lx=xs&Wzid=" + id).Body);
            Assert.Equal(1, site.Count("select CallalorDjs from Synedex_CallalorWzLr where CallalorId=@p0", id));

            // The cache label's frame, as a new visit after the cache time is set writes it.
            site.Scalar("update Synedex_CallalorBeltedor set CallalorHcsj=60");
            string cache = Path.Combine(site.Root, "cache");
            Directory.CreateDirectory(cache);
            File.WriteAllText(Path.Combine(cache, "old.html"), "old");
            // old.html is back-dated by an hour while new.html stays fresh, so only the old file
            // should be deleted.
            File.SetLastWriteTime(Path.Combine(cache, "old.html"), DateTime.Now.AddHours(-1));
            File.WriteAllText(Path.Combine(cache, "new.html"), "new");
            site.Cookies = new CookieContainer();
            // The frame's src starts with a slash, which the capture leaves out so the path is
            // relative to the base URL.
            string frame = Regex.Match(site.Get("").Body, "src='/(hdhcount.aspx\\?Lx=cachedel[^']*)'").Groups[1].Value;
            // The cache time goes back to 0 as soon as the frame URL is taken, so the rest of the
            // shared fixture runs without it.
            site.Scalar("update Synedex_CallalorBeltedor set CallalorHcsj=0");
            site.Get(frame);
            Assert.False(File.Exists(Path.Combine(cache, "old.html")));
            Assert.True(File.Exists(Path.Combine(cache, "new.html")));

            // Without an admin session the adminislogin check returns an empty body.
            Assert.Equal("", site.Get("hdhcount.aspx?Lx=adminislogin").Body);
            site.Cookies = site.AdminCookies("admin");
            Assert.Equal("top.location.href='/admin/';", site.Get("hdhcount.aspx?Lx=adminislogin").Body);

            // The donforhdhkqyjgn switch enables mail sending; the SMTP settings point at the
            // fixture's local mail catcher.
            site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl='donforhdhkqyjgn'");
            site.Scalar("update Synedex_CallalorBeltedor set EmailAddr='site@shop.example',EmailUser='siteuser',EmailPwd='pw',EmailSmtp='127.0.0.1',EmailPort=@p0", site.SmtpPort.ToString());
            // The member has a push time far in the past, so a push to it is due.
            site.Scalar("insert into Synedex_CallalorHysj(CallalorYh,CallalorUser,CallalorXm,CallalorDzyj,CallalorYn,CallalorTssj) values('countmem','countmem','赵五','zhao@mail.example','y','2020-01-01 00:00:00')");
            // The template for module 3, enabled and default, supplies the mail body with the
            // member's name label.
            site.Scalar("insert into Synedex_CallalorEmailMb(CallalorMc,CallalorMk,CallalorMrYn,CallalorQyYn,CallalorLr) values('会员通知',3,1,1,'{garlevex:memberxm}您好')");
            site.Cookies = new CookieContainer();
            site.Scalar("update Synedex_CallalorBeltedor set EmailPort='1'"); // no mail server there: the failed push does not stamp its time
            // This push fails because nothing listens on port 1.
            site.Get("hdhcount.aspx?lx=sendemail&js=countmem");
            site.Scalar("update Synedex_CallalorBeltedor set EmailPort=@p0", site.SmtpPort.ToString());
            // The second push goes through, because the failed one left the push time unstamped.
            site.Get("hdhcount.aspx?lx=sendemail&js=countmem");
            // Exactly one mail reaches the member, so only the second push delivered.
            Assert.Single(site.Mails(), m => m.Contains("X-RcptTo: zhao@mail.example"));
        }

        [Fact]
        public void MapPageCentresOnTheCityAndPointItLooksUpForTheVisitor()
        {
            Reply r = site.Get("admin/QqMapSearch.aspx");
            Assert.Equal(200, r.Status);
            // The page title carries the city the page looked up, and it must not be empty.
            string city = Regex.Match(r.Body, "<title>(.*)</title>").Groups[1].Value;
            Assert.NotEqual("", city);
            Assert.Contains("id=\"addr_cur\" value=\"" + city + "\"", r.Body);
            // The current point is a latitude,longitude pair, each possibly negative and decimal.
            Match point = Regex.Match(r.Body, "id=\"poi_cur\" value=\"(-?[0-9.]+),(-?[0-9.]+)\"");
            Assert.True(point.Success, r.Body);
            // The map is centred on the same pair that the hidden poi_cur field holds.
            Assert.Contains("new qq.maps.LatLng(" + point.Groups[1].Value + ", " + point.Groups[2].Value + ")", r.Body);
            // The key comes from the QqMapApi entry written in the constructor.
            Assert.Contains("key=front-test-key\"", r.Body);
        }

        [Fact]
        public void ColumnListsPageByTheirLinksAndPathLinksOpenAnArticleAndPageTwo()
        {
            long dlb = Column("news", "分页栏目");
            // Two-digit numbering (01–25) lets the regex count exactly these entries.
            for (int i = 1; i <= 25; i++) Article("分页" + i.ToString("00"), "", dlb);
            Reply first = site.Get(Site.Link(site.Get(Site.Link(site.Get(""), Top())), "分页栏目"));
            // 25 entries split as 20 on the first page and 5 on the page that 后一页 links to.
            Assert.Equal(20, Regex.Matches(first.Body, ">分页\\d\\d<").Count);
            Assert.Equal(5, Regex.Matches(site.Get(Site.Link(first, "后一页")).Body, ">分页\\d\\d<").Count);

            // The sitemap's path link of an article, and the path link of a column's second page.
            long id = Article("路径文章");
            site.Cookies = site.AdminCookies("admin");
            // Generating the XML sitemap as admin writes sitemap.xml in the site root.
            Assert.Contains("生成成功", site.Get("admin/Hdhadmin.aspx?CallalorKenbest=sitemap&CallalorType=xml").Body);
            site.Cookies = new CookieContainer();
            string sitemap = File.ReadAllText(Path.Combine(site.Root, "sitemap.xml"));
            // The regex takes the path part after the host of the article's path-style did<id>
            // link.
            string link = Regex.Match(sitemap, @"http://[^/<]+/(default\.aspx/did" + id + ")<").Groups[1].Value;
            Assert.Contains("正文 <b>路径文章</b>", site.Get(link).Body);
            // Its column link opens the column's list; 首页 on a path page's second page opens what it opens from the home page.
            Assert.Equal(20, Regex.Matches(site.Get(Regex.Match(sitemap, @"http://[^/<]+/(default\.aspx/dej" + dlb + ")<").Groups[1].Value).Body, ">分页\\d\\d<").Count);
            // On page two (dym2) of the path-style list, the top column link must open the top
            // column page, whose h2 has a trailing space.
            Assert.Contains("<h2>" + Top() + " </h2>", site.Get(Site.Link(site.Get("default.aspx/dyj1/dej" + dlb + "/dym2"), Top())).Body);

            // A column whose list template pages its entries ten at a time, newest first.
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "pagedlist.html"), "{garlevex:content num=10 column=dyj bigclass=dej pageno}<li>[content:callalormc]</li>{/garlevex:content}");
            // This column is inserted directly with pagedlist.html as its pc list template.
            site.Scalar("insert into Synedex_CallalorWzlm(CallalorLb,CallalorMc,CallalorMs,CallalorYn,CallalorYydh,CallalorYymx,CallalorPcMb,CallalorPcLr) values(1,'路径栏目','news','y','cn',1,'pagedlist.html','content.html')");
            long dej = site.Count("select max(CallalorId) from Synedex_CallalorWzlm where CallalorMc='路径栏目'");
            for (int i = 1; i <= 12; i++)
                site.Scalar("insert into Synedex_CallalorWzLr(CallalorLb,CallalorDlb,CallalorLmh,CallalorMc,CallalorYn,CallalorSj) values(0,@p0,1,@p1,'y',@p2)", dej, "分页文章" + i.ToString("00"), "2024-01-" + i.ToString("00") + " 10:00:00");
            string one = site.Get("default.aspx/dyj1/dej" + dej).Body, two = site.Get("default.aspx/dyj1/dej" + dej + "/dym2").Body;
            // Page one holds 12 down to 03 and page two holds 02 and 01.
            Assert.Contains("<li>分页文章12</li>", one);
            Assert.DoesNotContain("<li>分页文章01</li>", one);
            Assert.Contains("<li>分页文章01</li>", two);
            Assert.DoesNotContain("<li>分页文章12</li>", two);

            // Two page-number lists in one paging block each list the pages once.
            File.WriteAllText(Path.Combine(site.Root, "templates", "pc", "pagedlist.html"), "{garlevex:pageno column=dyj bigclass=dej num=10 pageno }{pagenum:5}<a>[page:num]</a>{/pagenum}{pagenum:5}<b>[page:num]</b>{/pagenum}{/garlevex:pageno}");
            // 12 entries at 10 per page make 2 pages, so the <a> list yields 2 links, and the <b>
            // list must not add more <a>.
            Assert.Equal(2, Regex.Matches(site.Get("default.aspx/dyj1/dej" + dej).Body, "<a>").Count);
        }
    }

    /// <summary>The captcha in process: the comment form posted to default.aspx needs the code that yzm.aspx keeps in the visitor's session.</summary>
    public class FrontCaptchaTests
    {
        [Fact]
        public void CommentIsRefusedWithoutTheCodeOfTheCaptchaPageAndTakenWithIt()
        {
            // One session object is passed to every in-process run, so the code stored by yzm.aspx
            // is visible to default.aspx.
            var session = InProc.NewSession();
            InProc.Begin("default.aspx", session: session);
            // Start-up runs under the lock on InProc's type, so it does not overlap other code
            // that takes the same lock.
            lock (typeof(InProc))
            {
                TalraRa.HdhPublic.HdhDoDef.AldaRaStart();
            }
            // The captcha switch is turned on for this test and turned off again in the finally
            // block, so later requests meet no captcha.
            AldaRaData.ExecuteCmd("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl='donforwebsiteyzm'");
            try
            {
                // The article is inserted with CallalorLmh 1 and CallalorDlb 2 directly, without
                // the HTTP fixture's helpers.
                AldaRaData.ExecuteCmd("insert into Synedex_CallalorWzLr(CallalorMc,CallalorLmh,CallalorDlb,CallalorYn,CallalorSj) values('验证码文章',1,2,'y','2024-01-01 00:00:00')");
                string id = AldaRaData.GetFieldValue("select max(CallalorId) as v from Synedex_CallalorWzLr where CallalorMc='验证码文章'", "v");
                InProc.Run(new yzm(), "yzm.aspx", session: session);
                Assert.StartsWith("image/", System.Web.HttpContext.Current.Response.ContentType);
                // The code is read back from the session key that the image page filled.
                string code = (string)System.Web.HttpContext.Current.Session["CallalorYzm"];
                string form = "Get=1&CallalorDo=hdhpl&DId=" + id + "&CallalorLr=" + HttpUtility.UrlEncode("验证码评论") + "&CallalorYzm=";
                // An empty CallalorYzm is refused and stores no comment.
                Assert.Contains("验证码错误", InProc.Run(new _Default(), "default.aspx", form, session));
                Assert.Equal(0, AldaRaData.CountCmd("select count(*) from Synedex_CallalorWzPl where CallalorWz=" + id));
                // The same form with the stored code appended after CallalorYzm= is taken, and one
                // comment row appears.
                InProc.Run(new _Default(), "default.aspx", form + code, session);
                Assert.Equal(1, AldaRaData.CountCmd("select count(*) from Synedex_CallalorWzPl where CallalorWz=" + id));
            }
            finally
            {
                AldaRaData.ExecuteCmd("update Synedex_CallalorXtcs set CallalorZhi='n' where CallalorBl='donforwebsiteyzm'");
            }
        }
    }
}
