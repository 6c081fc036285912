/*
 * Exercises the content admin end to end against a shared Site fixture: each test builds what it
 * needs (columns, entries, settings) through the admin's own screens, then checks the result both
 * in the returned pages and directly in the SQLite tables and the files written under the site
 * root. Column and Entry are the building blocks most tests start from; they read back the new ids
 * with max(CallalorId) queries because the database persists across all tests of the class. A few
 * tests change shared settings or the logged-in account; settings are put back in finally blocks,
 * and the constructor logs in as admin again before the next test.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The content admin as the default administrator uses it on a fresh install: column
    /// management, the column pages of each model, comment review, static pages and sitemaps,
    /// find/replace, category parameters, SEO push to the stand-in, label help and the carousel.
    /// Forms are filled from the page's own HTML and posted as a browser posts them.
    /// </summary>
    public class ContentAdminTests : IClassFixture<Site>
    {
        /// <summary>
        /// One Site instance is shared by every test of this class through IClassFixture, so its
        /// database, files and cookies carry over from test to test; ids must therefore be looked
        /// up, never assumed.
        /// </summary>
        private readonly Site site;
        /// <summary>
        /// Relative path of the main admin screen; most screens are picked with CallalorKenbest or
        /// CallalorDalvobex on its query string.
        /// </summary>
        private const string Admin = "admin/Hdhadmin.aspx";

        /// <summary>
        /// xUnit builds a new instance of this class for each test, so this runs before every test
        /// with the same shared site.
        /// </summary>
        public ContentAdminTests(Site site)
        {
            this.site = site;
            site.Get("");
            // Logging in here means each test starts as the default administrator, even when the
            // previous test ended logged in as a staff or demo account or with its cookies
            // cleared.
            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("admin", "123456").Body);
        }

        /// <summary>
        /// Base path of the web service methods that Site.Call posts to; their JSON replies carry a
        /// status field ("true" or "false") and, for some methods, data or result.
        /// </summary>
        private const string Common = "webservice/hdhcommondata.asmx/";

        private static string ListLink(string list, string type, long id)
        {
            // Finds a double-quoted link that starts with "?" and holds
            // CallalorType=type&CallalorId=id followed by another "&"; that trailing "&" keeps id
            // 7 from matching a link for id 70. Group 1 is the query string with its "?", ready to
            // append to Admin.
            Match m = Regex.Match(list, @"""(\?[^""]*CallalorType=" + type + "&CallalorId=" + id + @"&[^""]*)""");
            // The failure message carries the whole list so a missing link can be seen in the test
            // output.
            Assert.True(m.Success, type + " " + id + " not in\n" + list);
            return m.Groups[1].Value;
        }

        /// <summary>A sub-column of model ms under the seeded top column, made in column management.</summary>

        private long Column(string ms, string name)
        {
            // Adds under CallalorLb=1 with the model code in CallalorMs; the reply is not checked
            // here, the lookup below fails instead if nothing was saved.
            site.Submit(Admin + "?CallalorKenbest=lmgl&CallalorType=add&CallalorLb=1", "name='CallalorMc'", "CallalorMc", name, "CallalorMs", ms);
            // max(CallalorId) picks the newest column with this name and model, so a name reused
            // by an earlier test on the shared database still resolves to the one just made.
            return site.Count("select max(CallalorId) from Synedex_CallalorWzlm where CallalorMc=@p0 and CallalorMs=@p1", name, ms);
        }

        /// <summary>An entry saved through the column page's own editor (the add form of hdhNews).</summary>
        private long Entry(string page, long column, params string[] pairs)
        {
            // The column id goes in CallalorAllCs; the pairs are the fields the caller fills in,
            // e.g. "CallalorMc", "标题".
            Reply r = site.Submit(page + "?CallalorAllCs=" + column + "&CallalorKenbest=add", "name=\"CallalorMc\"", pairs);
            // Every save must answer 操作成功 and be served as UTF-8, otherwise the Chinese fields
            // checked later could not round-trip.
            Assert.Contains("操作成功", r.Body);
            Assert.Contains("charset=utf-8", r.Headers["Content-Type"]);
            // The newest entry whose CallalorDlb is the column is taken as the one just saved,
            // which holds as long as the test does not save into the same column concurrently.
            return site.Count("select max(CallalorId) from Synedex_CallalorWzLr where CallalorDlb=@p0", column);
        }

        [Fact]
        public void ColumnIsAddedEditedAndListedInColumnManagement()
        {
            // Adds a top column under CallalorLb=1 with model product; the reply reloads the
            // parent frame.
            Reply add = site.Submit(Admin + "?CallalorKenbest=lmgl&CallalorType=add&CallalorLb=1", "name='CallalorMc'", "CallalorMc", "产品展示", "CallalorMs", "product");
            Assert.Contains("parent.location.reload()", add.Body);
            // Besides name, level and model, the new row must carry the defaults CallalorYydh='cn'
            // and CallalorYymx=1.
            long id = site.Count("select CallalorId from Synedex_CallalorWzlm where CallalorMc='产品展示' and CallalorLb=1 and CallalorMs='product' and CallalorYydh='cn' and CallalorYymx=1");

            // Posting the same add screen with CallalorId edits that column instead of adding one;
            // only name and CallalorSj change while the model stays product.
            site.Submit(Admin + "?CallalorKenbest=lmgl&CallalorType=add&CallalorId=" + id, "name='CallalorMc'", "CallalorMc", "产品中心", "CallalorSj", "n");
            // The three fields are joined with "|" in SQL so one comparison checks them all.
            Assert.Equal("产品中心|n|product", site.Scalar("select CallalorMc||'|'||CallalorSj||'|'||CallalorMs from Synedex_CallalorWzlm where CallalorId=@p0", id));
            string list = site.Get(Admin + "?CallalorKenbest=lmgl&CallalorLb=1").Body;
            // The list shows each column as "id：</b>name".
            Assert.Contains(id + "：</b>产品中心", list);
            Assert.Contains("产品", list);

            // The list's own links: move the new column up one place; delete refuses a column that
            // holds entries and removes an empty one.
            long place = site.Count("select CallalorPl from Synedex_CallalorWzlm where CallalorId=@p0", id);
            // ListLink pulls the "upp" link of this column from the list it just fetched rather
            // than building the URL by hand.
            Assert.Contains("操作成功", site.Get(Admin + ListLink(list, "upp", id)).Body);
            // A smaller CallalorPl means an earlier place in the list.
            Assert.True(site.Count("select CallalorPl from Synedex_CallalorWzlm where CallalorId=@p0", id) < place);
            // Exactly one top column keeps the old place value, the neighbour swapped into it, so
            // the move did not leave two columns on one place.
            Assert.Equal(1L, site.Count("select count(*) from Synedex_CallalorWzlm where CallalorLb=1 and CallalorPl=@p0", place));

            // A news column that will hold an entry and a page column left empty, to test both
            // delete outcomes.
            long full = Column("news", "有内容的栏目"), empty = Column("page", "空栏目");
            Entry("admin/news.aspx", full, "CallalorMc", "栏目里的文章");
            // The list is fetched again so it holds the del links of the two new columns.
            list = site.Get(Admin + "?CallalorKenbest=lmgl&CallalorLb=1").Body;
            // Deleting a column that still has an entry is refused with 请先删除此栏目下的资料 and the row
            // stays, as checked below.
            Assert.Contains("请先删除此栏目下的资料", site.Get(Admin + ListLink(list, "del", full)).Body);
            Assert.Contains("操作成功", site.Get(Admin + ListLink(list, "del", empty)).Body);
            Assert.Equal(0L, site.Count("select count(*) from Synedex_CallalorWzlm where CallalorId=@p0", empty));
            Assert.Equal(1L, site.Count("select count(*) from Synedex_CallalorWzlm where CallalorId=@p0", full));


            // Sub-columns of a column: the column page's own 栏目管理 (BeltedorSjlm).
            Reply sub = site.Submit("admin/product.aspx?CallalorAllCs=" + id + "&CallalorKenbest=lb", "name=\"CallalorFbt\"", "CallalorMc", "男装");
            Assert.Contains("操作成功", sub.Body);
            // The folder name CallalorMlm is filled in by the server, not posted; for 男装 it must
            // come out as nz.
            Assert.Equal("nz", site.Scalar("select CallalorMlm from Synedex_CallalorWzLb where CallalorDlb=@p0 and CallalorMc='男装'", id));
            Assert.Contains("男装", site.Get("admin/product.aspx?CallalorAllCs=" + id).Body);
        }

        [Fact]
        public void DownloadEntryIsAddedAndListed()
        {
            // A download column with one entry saved through its own editor; the list of that
            // column must then show the title.
            long column = Column("download", "下载栏目");
            Entry("admin/download.aspx", column, "CallalorMc", "下载条目");
            Assert.Contains("下载条目", site.Get("admin/download.aspx?CallalorAllCs=" + column).Body);
        }

        [Fact]
        public void DownloadFileReplacedOrRemovedDeletesOnlyItsOwnUpload()
        {
            long column = Column("download", "文件下载");
            long id = Entry("admin/download.aspx", column, "CallalorMc", "说明书");
            // Base of the links of this entry's edit screen; the caller appends a CallalorType
            // value such as scwj.
            string page = "admin/download.aspx?CallalorAllCs=" + column + "&CallalorKenbest=add&CallalorType=";
            // Each call posts a multipart save with the hidden fields of the edit form plus the
            // caller's pairs and a fresh three-byte manual.zip, so every call uploads a new file.
            Func<string[], Reply> save = pairs => site.PostMultipart("admin/download.aspx?action=ok",
                Site.Pairs(pairs.Concat(new[] { "CallalorAllCs", column.ToString(), "CallalorKenbest", "add", "CallalorType", "xzok", "CallalorId", id.ToString() }).ToArray()),
                Tuple.Create("CallalorWj", "manual.zip", new byte[] { 1, 2, 3 }));
            // Reads the stored download address of the entry, a path relative to the site root.
            Func<string> stored = () => (string)site.Scalar("select CallalorXzdz from Synedex_CallalorWzLr where CallalorId=@p0", id);

            // CallalorXz=scsp stores the uploaded file; its address must exist on disk.
            Assert.Contains("操作成功", save(new[] { "CallalorXz", "scsp" }).Body);
            string first = stored();
            Assert.True(File.Exists(Path.Combine(site.Root, first)), first);
            // A second upload replaces the first: the new address exists and the old file is
            // deleted, so replaced uploads do not pile up.
            Assert.Contains("操作成功", save(new[] { "CallalorXz", "scsp" }).Body);
            string second = stored();
            Assert.False(File.Exists(Path.Combine(site.Root, first)), first);
            Assert.True(File.Exists(Path.Combine(site.Root, second)), second);

            // An address typed in its place removes the upload; deleting that address leaves the file it names.
            File.WriteAllText(Path.Combine(site.Root, "admin", "readme.txt"), "说明");
            // CallalorXz=tjdz keeps the typed address as given and deletes the previous upload,
            // since that file is no longer referenced.
            Assert.Contains("操作成功", save(new[] { "CallalorXz", "tjdz", "CallalorDz", "readme.txt" }).Body);
            Assert.Equal("readme.txt", stored());
            Assert.False(File.Exists(Path.Combine(site.Root, second)), second);
            // The scwj link clears the address, storing "n", but must not delete readme.txt
            // because the entry never uploaded it.
            Assert.Contains("操作成功", site.Get(page + "scwj&CallalorId=" + id).Body);
            Assert.Equal("n", stored());
            Assert.True(File.Exists(Path.Combine(site.Root, "admin", "readme.txt")));
        }

        [Fact]
        public void DownloadListLinksATypedAddressAsTyped()
        {
            long column = Column("download", "资料下载");
            long id = Entry("admin/download.aspx", column, "CallalorMc", "手册");
            // A typed address with an apostrophe and upper-case extension is stored through the
            // tjdz branch.
            Assert.Contains("操作成功", site.PostMultipart("admin/download.aspx?action=ok", Site.Pairs("CallalorAllCs", column.ToString(), "CallalorKenbest", "add",
                "CallalorType", "xzok", "CallalorId", id.ToString(), "CallalorXz", "tjdz", "CallalorDz", "docs/O'Neil-Manual.PDF")).Body);
            // The list links it as typed, prefixed with ../ to leave the admin folder, with the
            // apostrophe HTML-encoded as &#39; so it cannot end the single-quoted href.
            Assert.Contains("<a href='../docs/O&#39;Neil-Manual.PDF' target='_blank'>", site.Get("admin/download.aspx?CallalorAllCs=" + column).Body);
        }

        [Fact]
        public void DonationProjectAndDonatedGoodsAreAddedAndListed()
        {
            long money = Column("donation", "爱心捐款");
            // A donation project with CallalorYhj 500 in a donation column.
            long project = Entry("admin/donation.aspx", money, "CallalorMc", "助学项目", "CallalorYhj", "500");
            Assert.Contains("助学项目", site.Get("admin/donation.aspx?CallalorAllCs=" + money).Body);
            // The zkpm screen of the column must show its 捐款总金额 total.
            Assert.Contains("捐款总金额", site.Get("admin/donation.aspx?CallalorAllCs=" + money + "&CallalorKenbest=zkpm").Body);
            // With review on, a staff member (level 2) gets the edit link of the project they entered, not of the administrator's.
            site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=add", "name='AdminUser'", "AdminUser", "juan01", "Pwd", "juan123", "admin_xm", "捐款员", "Admin_Qx", "2");
            // Turns the review setting on; the finally block turns it off again because the
            // setting lives in the shared database.
            site.Switch("donforhdhzdshysh", "y");
            try
            {
                // From here on requests run as the staff member; the next test's constructor logs
                // in as admin again.
                site.AdminLogin("juan01", "juan123");
                long own = Entry("admin/donation.aspx", money, "CallalorMc", "员工项目");
                string list = site.Get("admin/donation.aspx?CallalorAllCs=" + money).Body;
                // The closing quote in the pattern keeps id 12 from matching an edit link for id
                // 123.
                Assert.Contains("CallalorType=scgt&CallalorId=" + own + "\"", list);
                Assert.DoesNotContain("CallalorType=scgt&CallalorId=" + project + "\"", list);
            }
            finally
            {
                site.Switch("donforhdhzdshysh", "n");
            }
            // Donated goods use their own model and page, with CallalorBjdw 10.
            long goods = Column("donate", "爱心捐物");
            Entry("admin/donate.aspx", goods, "CallalorMc", "冬衣", "CallalorBjdw", "10");
            Assert.Contains("冬衣", site.Get("admin/donate.aspx?CallalorAllCs=" + goods).Body);
        }

        [Fact]
        public void ActivityIsAddedAndListedWithItsRanking()
        {
            long column = Column("activity", "活动");
            // CallalorJssj is posted in the datetime-local form the browser field sends.
            long id = Entry("admin/activity.aspx", column, "CallalorMc", "植树节", "CallalorJssj", "2030-03-12T00:00");
            Assert.Contains("植树节", site.Get("admin/activity.aspx?CallalorAllCs=" + column).Body);
            Assert.Contains("活动总金额", site.Get("admin/activity.aspx?CallalorAllCs=" + column + "&CallalorKenbest=zkpm").Body);
            // A participation made today is found by the record search, whose end date is today.
            site.Scalar("insert into Synedex_CallalorDdgl(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorDdlx,CallalorZkid) values('HD0001',30,5,'2',@p0)", id);
            // The record search form (marked by its Zkr field) is posted with its defaults, so its
            // end date is today and the row above falls inside; the total must read 30元.
            Assert.Contains("本次查询涉及参与金额：30元", site.Submit("admin/activity.aspx?CallalorAllCs=" + column + "&CallalorKenbest=zkmx&CallalorId=" + id, "name=Zkr").Body);
        }

        [Fact]
        public void ArticleWithCoverAlbumAndPropertiesIsAddedAndItsCoverCutAgain()
        {
            // A data URL as the page's scripts post pictures; it is used for the cover, the album
            // picture and the crop.
            string png = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC";
            long column = Column("news", "图文");
            // The add screen must load the rich editor, whose HTML is posted as CallalorLr.
            Assert.Contains("UE.getEditor('editor')", site.Get("admin/news.aspx?CallalorAllCs=" + column + "&CallalorKenbest=add").Body);
            // What the page's scripts post: the editor's HTML, one album picture and one extra property.
            long id = Entry("admin/news.aspx", column, "CallalorMc", "图片新闻", "CallalorTp", png, "CallalorLr", "<p>正文</p>",
                "BeltedorPhotosCount", "1", "HdhPhones1t", png, "HdhPhones1m", "第一张", "iCount", "1", "xmm1", "颜色", "xmz1", "红", "plz1", "1");
            // The editor HTML is stored unchanged.
            Assert.Equal("<p>正文</p>", site.Scalar("select CallalorLr from Synedex_CallalorWzLr where CallalorId=@p0", id));
            // The cover data URL is decoded and saved as a file under upfiles/image/, and
            // CallalorTp then holds that relative path.
            string tp = (string)site.Scalar("select CallalorTp from Synedex_CallalorWzLr where CallalorId=@p0", id);
            Assert.StartsWith("upfiles/image/", tp);
            Assert.True(File.Exists(Path.Combine(site.Root, tp)), tp);
            // The album picture is a row of Synedex_CallalorZjLb tied to the entry through
            // CallalorWz, found by its caption.
            string photo = (string)site.Scalar("select CallalorTp from Synedex_CallalorZjLb where CallalorWz=@p0 and CallalorTm='第一张'", id);
            Assert.True(File.Exists(Path.Combine(site.Root, photo)), photo);
            // The extra property is a name/value row of Synedex_CallalorLrcs keyed by
            // CallalorLrid.
            Assert.Equal("红", site.Scalar("select CallalorXmz from Synedex_CallalorLrcs where CallalorLrid=@p0 and CallalorXmm='颜色'", id));
            Assert.Contains("图片新闻", site.Get("admin/news.aspx?CallalorAllCs=" + column).Body);
            // The review-state filters of a category's list keep that category.
            Assert.Contains("&CallalorLb=5&CallalorShYn=y", site.Get("admin/news.aspx?CallalorAllCs=" + column + "&CallalorLb=5").Body);

            // The crop screen posts the cut area as base64: it replaces the cover under its name.
            Reply cut = site.Post("admin/news.aspx?action=ok", new Dictionary<string, string> { { "CallalorAllCs", column.ToString() }, { "CallalorKenbest", "add" }, { "CallalorType", "cjok" }, { "CallalorId", id.ToString() }, { "CallalorWj", png } });
            Assert.Contains("操作成功", cut.Body);
            // The cover path is unchanged, so the cut overwrites the old file rather than adding a
            // new one.
            Assert.Equal(tp, site.Scalar("select CallalorTp from Synedex_CallalorWzLr where CallalorId=@p0", id));
            Assert.True(File.Exists(Path.Combine(site.Root, tp)), tp);
        }

        [Fact]
        public void SinglePageIsSavedAndShownAgain()
        {
            long column = Column("page", "关于我们");
            // A single page has no list: its column screen is the editor itself, so no
            // CallalorKenbest=add is given.
            Reply r = site.Submit("admin/page.aspx?CallalorAllCs=" + column, "name=\"CallalorMc\"", "CallalorLr", "<p>公司简介</p>");
            Assert.Contains("操作成功", r.Body);
            // The page's content is the entry row whose CallalorDlb is the column.
            Assert.Equal("<p>公司简介</p>", site.Scalar("select CallalorLr from Synedex_CallalorWzLr where CallalorDlb=@p0", column));
            Assert.Contains("公司简介", site.Get("admin/page.aspx?CallalorAllCs=" + column).Body);

            // Helper content (column 0): a module made in 辅助模块管理, then its content.
            site.Submit("admin/page.aspx?CallalorAllCs=0&CallalorDalvobex=lb", "name=\"CallalorFbt\"", "CallalorMc", "页脚联系方式");
            // The module is a Synedex_CallalorWzLb row with CallalorDlb=0.
            long module = site.Count("select CallalorId from Synedex_CallalorWzLb where CallalorDlb=0 and CallalorMc='页脚联系方式'");
            // The helper screen links each module by CallalorZlb with the xan button class.
            Assert.Contains("CallalorZlb=" + module + "\" class=\"xan\"", site.Get("admin/page.aspx?CallalorAllCs=0").Body);
            // Content of the module is saved with CallalorZlb set to the module id.
            r = site.Submit("admin/page.aspx?CallalorAllCs=0&CallalorDalvobex=add&CallalorZlb=" + module, "name=\"CallalorMc\"", "CallalorMc", "联系我们", "CallalorLr", "电话");
            Assert.Contains("操作成功", r.Body);
            // Stored under CallalorDlb=0 with the module id in CallalorLb.
            Assert.Equal("电话", site.Scalar("select CallalorLr from Synedex_CallalorWzLr where CallalorDlb=0 and CallalorLb=@p0", module));
        }

        [Fact]
        public void ProductWithSpecGetsPricedCombinations()
        {
            long column = Column("product", "商品");
            // Adds a spec group 尺码 whose CallalorBl names the product field CallalorCm it fills.
            site.Submit(Admin + "?CallalorKenbest=cpgg", "value='增 加'", "CallalorMc", "尺码", "CallalorBl", "CallalorCm");
            // The group is found by that field name, which no other test uses.
            long size = site.Count("select CallalorId from Synedex_CallalorGgsx where CallalorBl='CallalorCm'");
            // Options are added on the same screen with CallalorLb set to the group id, giving S
            // and L under 尺码.
            site.Submit(Admin + "?CallalorKenbest=cpgg&CallalorLb=" + size, "value='增 加'", "CallalorMc", "S", "CallalorBl", "s");
            site.Submit(Admin + "?CallalorKenbest=cpgg&CallalorLb=" + size, "value='增 加'", "CallalorMc", "L", "CallalorBl", "l");
            long s = site.Count("select CallalorId from Synedex_CallalorGgsx where CallalorLb=@p0 and CallalorMc='S'", size);
            long l = site.Count("select CallalorId from Synedex_CallalorGgsx where CallalorLb=@p0 and CallalorMc='L'", size);
            // The product gets a code and a CallalorYbj price of 99.
            long product = Entry("admin/product.aspx", column, "CallalorMc", "T恤", "CallalorSphh", "TX01", "CallalorYbj", "99");
            Assert.Contains("T恤", site.Get("admin/product.aspx?CallalorAllCs=" + column).Body);

            // The szgg screen of this product, keyed by CallalorIdh.
            string spec = "admin/product.aspx?CallalorAllCs=" + column + "&CallalorKenbest=szgg&CallalorIdh=" + product;
            // Posting both option ids comma-joined in CallalorCm, e.g. "4,5", builds one
            // combination row per option, two in all.
            site.Submit(spec, "BeltedorCsAn", "CallalorCm", s + "," + l);
            Assert.Equal(2L, site.Count("select count(*) from Synedex_CallalorGgzh where CallalorWz=@p0", product));
            // The price form numbers its fields per combination: 0 for the first, 1 for the
            // second; only the first gets CallalorYhj 80, stock 3 and 4.
            site.Submit(spec + "&CallalorType=szjg", "value=\"szok\"", "CallalorYhj0", "80", "CallalorKcsl0", "3", "CallalorKcsl1", "4");
            // The first combination is the S one and now has 80 as its price.
            Assert.Equal(80.0, Convert.ToDouble(site.Scalar("select CallalorYhj from Synedex_CallalorGgzh where CallalorWz=@p0 and CallalorCm=@p1", product, s)));
            // The product's own stock becomes the sum of its combinations, 3 + 4 = 7.
            Assert.Equal(7L, site.Count("select CallalorKcsl from Synedex_CallalorWzLr where CallalorId=@p0", product));
        }

        [Fact]
        public void CustomFormGetsAFieldAndAVisitorsSubmissionIsListed()
        {
            long column = Column("form", "在线报名");
            long form = Entry("admin/form.aspx", column, "CallalorMc", "报名表", "CallalorLr", "<p>请填写</p>");
            // The form's admin screen, keyed by the form entry id in CallalorWzId with
            // CallalorZlb=0.
            string admin = "admin/form.aspx?CallalorAllCs=" + column + "&CallalorZlb=0&CallalorWzId=" + form;
            // The set screen adds one field 姓名 of type text.
            Reply r = site.Submit(admin + "&CallalorKenbest=set", "value=\"增加表单项\"", "CallalorMc", "姓名", "CallalorSx", "text");
            Assert.Contains("操作成功", r.Body);
            // Adding the same name and type again is refused with 数据已经存在.
            Assert.Contains("数据已经存在", site.Submit(admin + "&CallalorKenbest=set", "value=\"增加表单项\"", "CallalorMc", "姓名", "CallalorSx", "text").Body);
            // Only one such field row exists after both posts.
            Assert.Equal(1L, site.Count("select count(*) from Synedex_CallalorZjLb where CallalorTm='姓名' and CallalorSx='text'"));

            // A visitor sends the generated form code from the front; it shows under 收集结果.
            Dictionary<string, string> fields = Site.Fields(Site.Form(site.Get(admin + "&CallalorKenbest=code"), "name=CallalorDo"));
            // CallalorXm and CallalorXmBt1 are the generated names of the visitor's fields.
            fields["CallalorXm"] = "张三";
            fields["CallalorXmBt1"] = "第一中学";
            // Posting to default.aspx as the front does answers with a 查询编码 for the submission.
            Assert.Contains("查询编码", site.Post("default.aspx", fields).Body);
            // The form's admin screen lists the submission under its results.
            Assert.Contains("张三", site.Get(admin).Body);
        }

        [Fact]
        public void VoteIsAddedWithAQuestionAndItsOptions()
        {
            long column = Column("vote", "调查");
            long vote = Entry("admin/vote.aspx", column, "CallalorMc", "最喜欢的颜色", "CallalorJssj", "2030-01-01T00:00");
            // Configuration screen of this vote, keyed by CallalorVoteId.
            string config = "admin/vote.aspx?CallalorAllCs=" + column + "&CallalorDalvobex=vote&CallalorVoteId=" + vote;
            // Adds the question 颜色 with VoteTpXx "2".
            site.Submit(config, "name='VoteTpmc'", "VoteTpmc", "颜色", "VoteTpXx", "2");
            // The question is a Synedex_CallalorZjLb row tied to the vote through CallalorWz.
            long question = site.Count("select CallalorId from Synedex_CallalorZjLb where CallalorTm='颜色' and CallalorWz=@p0", vote);
            // Options go under a question through GlTpId.
            site.Submit(config + "&GlTpId=" + question, "name='VoteTxmc'", "VoteTxmc", "红色");
            // The result screen must show both the question and its option.
            string result = site.Get("admin/vote.aspx?CallalorAllCs=" + column + "&CallalorDalvobex=result&CallalorVoteId=" + vote).Body;
            Assert.Contains("颜色", result);
            Assert.Contains("红色", result);
            Assert.Contains("最喜欢的颜色", site.Get("admin/vote.aspx?CallalorAllCs=" + column).Body);
            // With review on, a staff member (level 2) gets the edit link of the vote they entered, not of the administrator's.
            site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=add", "name='AdminUser'", "AdminUser", "tou01", "Pwd", "tou123", "admin_xm", "投票员", "Admin_Qx", "2");
            // Review is turned on only inside the try; finally turns it off for later tests.
            site.Switch("donforhdhzdshysh", "y");
            try
            {
                site.AdminLogin("tou01", "tou123");
                long own = Entry("admin/vote.aspx", column, "CallalorMc", "员工投票", "CallalorJssj", "2030-01-01T00:00");
                string list = site.Get("admin/vote.aspx?CallalorAllCs=" + column).Body;
                // The trailing quote stops a shorter id from matching a longer one.
                Assert.Contains("CallalorType=scgt&CallalorId=" + own + "\"", list);
                Assert.DoesNotContain("CallalorType=scgt&CallalorId=" + vote + "\"", list);
            }
            finally
            {
                site.Switch("donforhdhzdshysh", "n");
            }
        }

        [Fact]
        public void RecruitmentPositionIsAddedAndListed()
        {
            long column = Column("recruit", "人才招聘");
            // A position with CallalorSl 2 saved in a recruit column.
            Entry("admin/recruit.aspx", column, "CallalorMc", "会计", "CallalorSl", "2");
            Assert.Contains("会计", site.Get("admin/recruit.aspx?CallalorAllCs=" + column).Body);
        }

        [Fact]
        public void RecruitmentListKeepsItsCategoryFilterInsideTheFieldAndPageLinks()
        {
            long column = Column("recruit", "招聘岗位");
            Entry("admin/recruit.aspx", column, "CallalorMc", "出纳");
            // The category filter value carries a double quote and a less-than sign, escaped for
            // the URL.
            string list = site.Get("admin/recruit.aspx?CallalorAllCs=" + column + "&CallalorLb=" + Uri.EscapeDataString("a\"b<c")).Body;
            Assert.Contains("出纳", list);
            // In the hidden CallalorZlb field the value is HTML-encoded, so it stays inside the
            // single-quoted attribute.
            Assert.Contains("name=CallalorZlb value='a&quot;b&lt;c'", list);
            // In the field and page links it is URL-encoded, with the lower-case %3c as produced
            // here.
            Assert.Contains("CallalorLb=a%22b%3cc", list);
            // The raw value never appears, so it cannot break out of an attribute or start a tag.
            Assert.DoesNotContain("a\"b<c", list);
        }

        [Fact]
        public void VisitorCommentIsApprovedInCommentReview()
        {
            // Column 2 is a seeded news column present on a fresh install.
            long article = Entry("admin/news.aspx", 2, "CallalorMc", "有评论的文章");
            // Posts a comment as the front does, with CallalorDo=hdhpl and the article in DId; it
            // is stored unapproved (CallalorYn='n').
            site.Post("default.aspx", new Dictionary<string, string> { { "Get", "1" }, { "CallalorDo", "hdhpl" }, { "DId", article.ToString() }, { "CallalorLr", "写得好" } });
            long comment = site.Count("select CallalorId from Synedex_CallalorWzPl where CallalorWz=@p0 and CallalorYn='n'", article);
            string list = site.Get(Admin + "?CallalorKenbest=plzx&CallalorPlYn=n").Body;
            // The approve link is matched up to its CallalorId without the leading "?"; the
            // character class stops at a quote so the match stays inside one attribute.
            Match approve = Regex.Match(list, @"\?(CallalorKenbest=plzx[^""']*CallalorType=ok&CallalorId=" + comment + ")");
            Assert.True(approve.Success, list);
            Assert.Contains("操作成功", site.Get(Admin + "?" + approve.Groups[1].Value).Body);
            Assert.Equal("y", site.Scalar("select CallalorYn from Synedex_CallalorWzPl where CallalorId=@p0", comment));
            // Approval also raises the article's comment count CallalorPlsl from 0 to 1.
            Assert.Equal(1L, site.Count("select CallalorPlsl from Synedex_CallalorWzLr where CallalorId=@p0", article));
        }

        [Fact]
        public void StaticHomePageAndSitemapFilesAreWritten()
        {
            // The column is added with CallalorPcLr content.html, the template its articles are
            // generated with.
            site.Submit(Admin + "?CallalorKenbest=lmgl&CallalorType=add&CallalorLb=1", "name='CallalorMc'", "CallalorMc", "地图栏目", "CallalorMs", "news", "CallalorPcLr", "content.html");
            long column = site.Count("select max(CallalorId) from Synedex_CallalorWzlm where CallalorMc='地图栏目'");
            long article = Entry("admin/news.aspx", column, "CallalorMc", "地图里的文章");
            string page = site.Get(Admin + "?CallalorDalvobex=scjt&HdhTo=index").Body;
            // The index step writes its next step into a src attribute, possibly with the quote
            // escaped by a backslash inside script; group 1 is that step's query.
            Match step = Regex.Match(page, @"src=\\?""\?(CallalorDalvobex=scjt&HdhTo=html)");
            Assert.True(step.Success, page);
            // Following the step generates the home page into index.html, which must hold the
            // seeded site name.
            Assert.Contains("生成完成", site.Get(Admin + "?" + step.Groups[1].Value).Body);
            Assert.Contains("我的网站", File.ReadAllText(Path.Combine(site.Root, "index.html")));
            page = site.Get(Admin + "?CallalorDalvobex=scjt&HdhTo=hdhlr&Dyj=1&Dej=" + column).Body;
            // The column step lists one html step per article; the one ending in &Did=article is
            // taken, stopping at a quote or backslash.
            step = Regex.Match(page, @"src=\\?""\?(CallalorDalvobex=scjt&HdhTo=html[^""\\]*&Did=" + article + @")[""\\]");
            Assert.True(step.Success, page);
            // The step's reply names the written file as /html/...html; the leading slash is
            // trimmed so Path.Combine keeps it under the root.
            string file = Regex.Match(site.Get(Admin + "?" + step.Groups[1].Value).Body, @"/html/[^<]*\.html").Value;
            Assert.Contains("<title>地图里的文章", File.ReadAllText(Path.Combine(site.Root, file.TrimStart('/'))));

            // Each sitemap type is generated from the same screen and must answer 生成成功.
            foreach (string type in new[] { "txt", "robots", "html", "xml" })
            {
                Assert.Contains("生成成功", site.Get(Admin + "?CallalorKenbest=sitemap&CallalorType=" + type).Body);
            }
            // The text sitemap lists article URLs as the base URL plus default.aspx?did=id.
            Assert.Contains(site.BaseUrl + "default.aspx?did=" + article, File.ReadAllText(Path.Combine(site.Root, "sitemap.txt")));
            Assert.Contains("Allow:/default.aspx?did=" + article, File.ReadAllText(Path.Combine(site.Root, "robots.txt")));
            Assert.Contains(">地图里的文章</a>", File.ReadAllText(Path.Combine(site.Root, "sitemap.html")));
            Assert.Contains("<urlset>", File.ReadAllText(Path.Combine(site.Root, "sitemap.xml")));
        }

        [Fact]
        public void ArticleResavedUnderANewStaticNameRemovesItsOldStaticFile()
        {
            long column = Column("news", "静态文章");
            // Past thirty log lines of the administrator, each save takes the place of the oldest line: a different one each time.
            for (int i = 0; i < 31; i++)
                site.Scalar("insert into Synedex_CallalorXtrz(CallalorYh,CallalorLx,CallalorBz,CallalorSj) values('admin',1,'旧日志',@p0)", "2000-01-01 00:00:" + i.ToString("00"));
            // CallalorJtwj sets the article's static file name.
            long id = Entry("admin/news.aspx", column, "CallalorMc", "关于", "CallalorJtwj", "about-old.html");
            // The static generator writes the article's page under its chosen name in the site root.
            site.Get(Admin + "?CallalorDalvobex=scjt&HdhTo=html&Dyj=1&Dej=" + column + "&Dsj=0&Did=" + id);
            Assert.True(File.Exists(Path.Combine(site.Root, "about-old.html")));
            string edit = "admin/news.aspx?CallalorAllCs=" + column + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + id;
            // Resaving from the edit screen (CallalorType=scgt) with a new static name must delete
            // about-old.html.
            Assert.Contains("操作成功", site.Submit(edit, "name=\"CallalorMc\"", "CallalorJtwj", "about-new.html").Body);
            Assert.False(File.Exists(Path.Combine(site.Root, "about-old.html")));
            // The log ends with two lines for this article, the add and the resave, even though
            // the table already held more than thirty lines of admin.
            Assert.Equal(2, site.Count("select count(*) from Synedex_CallalorXtrz where CallalorYh='admin' and CallalorBz='admin维护了文章【关于】'"));
        }

        [Fact]
        public void ArticleSavedWithStaticPagesOnRewritesEachChannelPageAsItself()
        {
            // The column's PC list template is list.html; the sub-column below gets a different
            // one.
            site.Submit(Admin + "?CallalorKenbest=lmgl&CallalorType=add&CallalorLb=1", "name='CallalorMc'", "CallalorMc", "静态栏目", "CallalorMs", "news", "CallalorPcMb", "list.html");
            long column = site.Count("select max(CallalorId) from Synedex_CallalorWzlm where CallalorMc='静态栏目'");
            string lb = "admin/news.aspx?CallalorAllCs=" + column + "&CallalorKenbest=lb";
            site.Submit(lb, "name=\"CallalorFbt\"", "CallalorMc", "公司新闻");
            // The column has just one sub-column, so this lookup finds it.
            long sub = site.Count("select CallalorId from Synedex_CallalorWzLb where CallalorDlb=@p0", column);
            // Turns static pages on; finally turns them off again so later saves do not write
            // files.
            site.Switch("donforsitehtml", "y");
            try
            {
                // The static page screen, then the sub-column's own PC template picked on its row.
                site.Get(Admin + "?CallalorDalvobex=scjt");
                // Each sub-column row on the lb screen is its own form, picked here by the row's
                // name value, and its PC template is set to index.html.
                site.Submit(lb, "value=\"公司新闻\" name=\"CallalorMc\"", "CallalorPcMb", "index.html");
                // Saving an article into the sub-column, with static pages on, rewrites the pages
                // of its channel.
                Entry("admin/news.aspx", column, "CallalorMc", "栏目里的新文章", "CallalorZlb", sub.ToString());
            }
            finally
            {
                site.Switch("donforsitehtml", "n");
            }
            // Channel pages are written to sy/ followed by the column's CallalorMlm folder.
            string dir = Path.Combine(site.Root, "sy", (string)site.Scalar("select CallalorMlm from Synedex_CallalorWzlm where CallalorId=@p0", column));
            // The sub-column's page lies in a folder of its own CallalorMlm inside the column's
            // folder.
            string subPage = File.ReadAllText(Path.Combine(dir, (string)site.Scalar("select CallalorMlm from Synedex_CallalorWzLb where CallalorId=@p0", sub), "index.html"));
            // The sub-column page carries its own title and the index.html template's 最新信息
            // heading, so it is rendered as itself and not as the parent column or home.
            Assert.Contains("<title>公司新闻 - ", subPage);
            Assert.Contains("<h2>最新信息</h2>", subPage);
            Assert.Contains("<title>静态栏目 - ", File.ReadAllText(Path.Combine(dir, "index.html")));
            Assert.Contains("<title>我的网站 - ", File.ReadAllText(Path.Combine(site.Root, "index.html")));
        }

        [Fact]
        public void ChannelPagesGoIntoTheirFolders()
        {
            // Dyj=1 alone targets the channel root sy/index.html.
            Assert.Contains("/sy/index.html", site.Get("admin/Hdhadmin.aspx?CallalorDalvobex=scjt&HdhTo=html&Dyj=1").Body);
            // The seeded column 2 gets its own folder under sy.
            Assert.Contains("/sy/xwdt/index.html", site.Get("admin/Hdhadmin.aspx?CallalorDalvobex=scjt&HdhTo=html&Dyj=1&Dej=2").Body);
            // Generating the channel tree schedules each child channel under its own parent.
            Assert.Contains("src=\"?CallalorDalvobex=scjt&HdhTo=html&Dyj=1&Dej=2\"", site.Get("admin/Hdhadmin.aspx?CallalorDalvobex=scjt&HdhTo=hdhpt").Body);
        }

        [Fact]
        public void ArticleUrlIsPushedToBaiduAndRecorded()
        {
            long article = Entry("admin/news.aspx", 2, "CallalorMc", "推送的文章");
            // Saves the push settings: site name, CallalorSzZro 100 and the token.
            site.Submit(Admin + "?CallalorKenbest=baidu", "name='modi'", "CallalorWbZro", "www.site.example", "CallalorSzZro", "100", "CallalorWbOne", "token-1");
            // CallalorFour 1 sends one batch; the reply counts the submission.
            Reply r = site.Submit(Admin + "?CallalorKenbest=baidu", "name='send'", "CallalorFour", "1");
            Assert.Contains("当前是第1次提交", r.Body);
            // Every outgoing request is written as a JSON file in StandinDir; the newest one for
            // this push address is taken.
            string record = Directory.GetFiles(site.StandinDir, "*data.zz.baidu.com_urls.json").Select(File.ReadAllText).Last();
            JObject sent = JObject.Parse(record);
            Assert.Equal("www.site.example", (string)sent["query"]["site"]);
            // The article's URL appears in the pushed body.
            Assert.Contains("did" + article, (string)sent["body"]);
            // After a push the article's CallalorXzhYn is set, so it is no longer pending.
            Assert.NotNull(site.Scalar("select CallalorXzhYn from Synedex_CallalorWzLr where CallalorId=@p0", article));

            site.Submit(Admin + "?CallalorKenbest=bing", "name='modi'", "CallalorWbZro", "http://www.site.example", "CallalorSzZro", "100", "CallalorWbOne", "bing-key-1");
            Assert.Contains("当前是第1次提交", site.Submit(Admin + "?CallalorKenbest=bing", "name='send'", "CallalorFour", "1").Body);
            // The recorded body is itself a JSON string, so it is parsed a second time to read
            // urlList.
            JObject bing = JObject.Parse((string)JObject.Parse(Directory.GetFiles(site.StandinDir, "*ssl.bing.com_*.json").Select(File.ReadAllText).Last())["body"]);
            Assert.Contains(bing["urlList"], u => ((string)u).EndsWith("did" + article));
            Assert.NotNull(site.Scalar("select CallalorBingYn from Synedex_CallalorWzLr where CallalorId=@p0", article));

            // Cancelling from this article on makes it pending for Baidu again.
            Assert.Equal("true", (string)site.Call(Common + "CancelSend", "id", article.ToString(), "bl", "1")["status"]);
            // Pending means the flag is no longer a string; a null or DBNull both pass.
            Assert.Null(site.Scalar("select CallalorXzhYn from Synedex_CallalorWzLr where CallalorId=@p0", article) as string);
        }

        [Fact]
        public void FindReplaceRuleIsSavedAndAppliedToArticleText()
        {
            // The article text holds the phrase the rule will replace.
            long article = Entry("admin/news.aspx", 2, "CallalorMc", "替换", "CallalorLr", "<p>旧名称有限公司</p>");
            Assert.Contains("lrszSave(0)", site.Get(Admin + "?CallalorKenbest=thnrgl&CallalorType=set").Body);
            // CallalorId 0 creates a new rule from 旧名称 to 新名称 with CallalorZjbh and CallalorThlx
            // 0.
            Assert.Equal("true", (string)site.Call(Common + "SaveLrthsz", "CallalorId", "0", "CallalorDthz", "旧名称", "CallalorThhz", "新名称", "CallalorZjbh", "0", "CallalorThlx", "0")["status"]);
            long rule = site.Count("select CallalorId from Synedex_CallalorLrthsz where CallalorDthz='旧名称'");
            // The rule's change screen must call ReplaceNtxtLrth, the method posted to below.
            Assert.Contains("ReplaceNtxtLrth", site.Get(Admin + "?CallalorKenbest=thnrgl&CallalorType=change&CallalorId=" + rule).Body);

            // Replaces in the long-text field CallalorLr page by page, 50 rows per call, starting
            // from id 0.
            JObject r = site.Call(Common + "ReplaceNtxtLrth", "ntxtField", ",CallalorLr", "pageNum", "1", "strId", "0", "strCallalorId", rule.ToString(), "strCount", "50",
                "strBefore", "旧名称", "strAfter", "新名称", "pageCount", "0", "strCallalorThlx", "0");
            Assert.Equal("true", (string)r["status"]);
            // The article text now holds the new phrase.
            Assert.Contains("新名称有限公司", (string)site.Scalar("select CallalorLr from Synedex_CallalorWzLr where CallalorId=@p0", article));
            // The rule's CallalorZjbh must reach at least the article's id after the pass.
            Assert.True(site.Count("select CallalorZjbh from Synedex_CallalorLrthsz where CallalorId=@p0", rule) >= article);

            // Plain fields (titles …) are replaced in one SQL pass.
            Assert.Equal("true", (string)site.Call(Common + "ReplaceNvarLrth", "strId", article.ToString(), "nvarField", ",CallalorMc", "strBefore", "替换", "strAfter", "已替换", "strCallalorThlx", "0")["status"]);
            Assert.Equal("已替换", site.Scalar("select CallalorMc from Synedex_CallalorWzLr where CallalorId=@p0", article));

        }

        [Fact]
        public void CategoryParameterIsEditedAndAValueInUseIsKept()
        {
            // The category parameter screen lists 收支类别 on a fresh install.
            Assert.Contains("收支类别", site.Get(Admin + "?CallalorKenbest=tyfl").Body);
            // Values are saved as one "|"-separated string under the parameter's key.
            Assert.Equal("true", (string)site.Call(Common + "SaveTypeValue", "CallalorFlbl", "donforcwszdonforszlb", "CallalorFlz", "收入|支出|退款")["status"]);
            Assert.Equal("收入|支出|退款", (string)site.Call(Common + "GetTypeValue", "Flbl", "donforcwszdonforszlb")["data"]);

            // A record now uses the value 退款.
            site.Scalar("insert into Synedex_CallalorCwsz(CallalorSzlb) values('退款')");
            // Saving a list without 退款 is refused and the reply names the value still in use, so
            // the stored list keeps it.
            JObject refused = site.Call(Common + "SaveTypeValue", "CallalorFlbl", "donforcwszdonforszlb", "CallalorFlz", "收入|支出");
            Assert.Equal("false", (string)refused["status"]);
            Assert.Contains("退款", (string)refused["result"]);
        }

        [Fact]
        public void LabelHelpOpens()
        {
            // The label help screen lives on a separate admin page.
            string help = site.Get("admin/BeltedorAdmin.aspx?CallalorDalvobex=label").Body;
            Assert.Contains("通用标签", help);
            Assert.Contains("{garlevex:", help);
        }

        [Fact]
        public void ColumnScreensRefuseAnEmptyNameAndTheDemoAccount()
        {
            // A name made only of a space counts as empty.
            Reply empty = site.Submit(Admin + "?CallalorKenbest=lmgl&CallalorType=add&CallalorLb=1", "name='CallalorMc'", "CallalorMc", " ");
            Assert.Contains("栏目名称不能为空", empty.Body);
            Reply emptySub = site.Submit("admin/news.aspx?CallalorAllCs=2&CallalorKenbest=lb", "name=\"CallalorFbt\"", "CallalorMc", " ");
            Assert.Contains("子栏目名称不能为空", emptySub.Body);

            // Reuses admin's stored password hash so the demo account logs in with the same
            // password.
            string md5 = (string)site.Scalar("select Pwd from Synedex_CallalorGlcy where admin='admin'");
            // A level-9 account named demo, enabled (QyYn 1).
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,Pwd,admin_qx,admin_xm,QyYn,GlyZt) values('demo','demo',@p0,9,'演示',1,0)", md5);
            // Column count before the demo's attempts, to prove nothing was added.
            long before = site.Count("select count(*) from Synedex_CallalorWzlm");
            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("demo", "123456").Body);
            Reply column = site.Submit(Admin + "?CallalorKenbest=lmgl&CallalorType=add&CallalorLb=1", "name='CallalorMc'", "CallalorMc", "演示栏目");
            Reply article = site.Submit("admin/news.aspx?CallalorAllCs=2&CallalorKenbest=add", "name=\"CallalorMc\"", "CallalorMc", "演示文章");
            // The web service method must refuse the demo too, not only the pages.
            JObject rule = site.Call(Common + "SaveLrthsz", "CallalorId", "0", "CallalorDthz", "a", "CallalorThhz", "b", "CallalorZjbh", "0", "CallalorThlx", "0");
            // Both page saves answer with the 演示用户 notice instead of saving.
            Assert.Contains("演示用户", column.Body);
            Assert.Contains("演示用户", article.Body);
            Assert.Equal("false", (string)rule["status"]);
            Assert.Equal(before, site.Count("select count(*) from Synedex_CallalorWzlm"));
            Assert.Equal(0L, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorMc='演示文章'"));
            Assert.Equal(0L, site.Count("select count(*) from Synedex_CallalorLrthsz where CallalorDthz='a'"));

        }

        [Fact]
        public void UnreviewedDownloadsAreApprovedAndSentBackFromTheList()
        {
            // Review is switched on by updating the setting row directly; finally writes it back
            // to 'n'.
            site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl='donforhdhzdshysh'");
            try
            {
                long column = Column("download", "待审下载");
                // Both entries are saved unreviewed with CallalorYn n.
                long first = Entry("admin/download.aspx", column, "CallalorMc", "待审资料一", "CallalorYn", "n");
                long second = Entry("admin/download.aspx", column, "CallalorMc", "待审资料二", "CallalorYn", "n");
                string list = site.Get("admin/download.aspx?CallalorAllCs=" + column).Body;
                // The list's confirm calls hold the message and the Auditing.aspx link; approval
                // is the add/scgt link of the first entry and sending back is the shen/d link of
                // the second.
                Match approve = Regex.Match(list, @"""确定审核通过？"",""(Auditing\.aspx\?CallalorKenbest=add&CallalorType=scgt&CallalorId=" + first + @")""");
                Match back = Regex.Match(list, @"""打回？"",""(Auditing\.aspx\?CallalorKenbest=shen&CallalorType=d&CallalorId=" + second + @")""");
                Assert.True(approve.Success && back.Success, list);
                // The captured links are relative to the admin folder.
                Assert.Contains("操作成功", site.Get("admin/" + approve.Groups[1].Value).Body);
                Assert.Contains("操作成功", site.Get("admin/" + back.Groups[1].Value).Body);
                // Approval stores y and sending back stores d, which the list shows as 已打回，等待提交.
                Assert.Equal("y", site.Scalar("select CallalorYn from Synedex_CallalorWzLr where CallalorId=@p0", first));
                Assert.Equal("d", site.Scalar("select CallalorYn from Synedex_CallalorWzLr where CallalorId=@p0", second));
                Assert.Contains("已打回，等待提交", site.Get("admin/download.aspx?CallalorAllCs=" + column).Body);

                // A state that is no review code, and a visitor, change nothing.
                Assert.Contains("操作错误", site.Get("admin/Auditing.aspx?CallalorKenbest=shen&CallalorType=x&CallalorId=" + first).Body);
                // Dropping the cookies ends the admin session, so the next request runs as a
                // visitor.
                site.Cookies = new CookieContainer();
                // The visitor is sent to login.aspx and the first entry keeps its y.
                Assert.Contains("login.aspx", site.Get("admin/Auditing.aspx?CallalorKenbest=shen&CallalorType=t&CallalorId=" + first).Body);
                Assert.Equal("y", site.Scalar("select CallalorYn from Synedex_CallalorWzLr where CallalorId=@p0", first));
            }
            finally
            {
                site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='n' where CallalorBl='donforhdhzdshysh'");
            }
        }

        [Fact]
        public void MaterialPicturesArePickedIntoTheHomeCarouselAndShowOnTheFront()
        {
            // Material rows as the content uploads store them.
            site.Scalar("insert into Synedex_CallalorScLr(CallalorLb,CallalorBm,CallalorMc,CallalorWj,CallalorBh) values(2,'news','轮播一','upfiles/image/slide1.png','1'),(2,'news','轮播二','upfiles/image/slide2.png','2')");
            // The carousel screen for carousel 0.
            string screen = Admin + "?CallalorKenbest=getlbt&CallalorAllCs=0";
            // 添加图片 twice, then 改图片 of the second carousel picture (the screen's third picker link).
            foreach (var pick in new[] { Tuple.Create(0, "slide1"), Tuple.Create(0, "slide2"), Tuple.Create(2, "slide1") })
            {
                // The screen is fetched again on every pass because each pick adds rows and so
                // changes its links.
                MatchCollection links = Regex.Matches(site.Get(screen).Body, @"href=""(\?CallalorKenbest=sck&get=ok&lx=getlbt[^""]*)""");
                string picker = site.Get(Admin + links[pick.Item1].Groups[1].Value).Body;
                // From the material's file name the lazy match runs to the first following 选择此素材
                // link, and group 1 is its href with the material id.
                Match choose = Regex.Match(picker, pick.Item2 + @"\.png[\s\S]*?href=""([^""]*CallalorScId=\d+)""[^>]*> 选择此素材");
                Assert.True(choose.Success, picker);
                Assert.Contains("素材选择成功", site.Get(Admin + choose.Groups[1].Value).Body);
            }
            // Both carousel rows now use slide1, the second changed from slide2 by the last pick;
            // they are stored as CallalorLx 3 with CallalorWyh y.
            Assert.Equal(2L, site.Count("select count(*) from Synedex_CallalorGgLr where CallalorLb=0 and CallalorLx=3 and CallalorWyh='y' and CallalorWj='upfiles/image/slide1.png'"));
            Assert.Equal(0L, site.Count("select count(*) from Synedex_CallalorGgLr where CallalorWj='upfiles/image/slide2.png'"));
            // The admin screen shows the picture with a ../ path out of the admin folder.
            Assert.Contains("<img src=\"../upfiles/image/slide1.png\"", site.Get(screen).Body);

            // The default home template's carousel label (banner=0) shows both.
            string front = site.Get("").Body;
            // The front shows the pictures with root paths and the material names as captions.
            Assert.Contains("<img src=\"/upfiles/image/slide1.png\" alt=\"\">\n</a>\n<br>\n轮播一", front);
            Assert.Contains("<img src=\"/upfiles/image/slide1.png\" alt=\"\">\n</a>\n<br>\n轮播二", front);

            // 改文字 and 移除图 reach this site's carousel rows only: another site's carousel row
            // (CallalorWyh) and an ad row (CallalorLx) keep their text and stay; a demo account removes nothing.
            site.Scalar("insert into Synedex_CallalorGgLr(CallalorLb,CallalorLx,CallalorWj,CallalorMc,CallalorWyh) values(0,3,'upfiles/image/other.png','他站轮播','x'),(0,1,'upfiles/image/ad.png','广告','y')");
            // The newest own carousel row, the one changed to slide1 in the loop.
            long own = site.Count("select max(CallalorId) from Synedex_CallalorGgLr where CallalorLx=3 and CallalorWyh='y'");
            string edit = "?CallalorKenbest=getlbt&CallalorType=upgg&CallalorAllCs=0&CallalorLbId=0&CallalorLrId=";
            // The upgg form sets the text and subtitle of this row.
            Assert.Contains("操作成功", site.Submit(Admin + edit + own, "name=\"onkey\"", "CallalorMc", "轮播改", "CallalorFbt", "副标题").Body);
            Assert.Equal("轮播改|副标题", site.Scalar("select CallalorMc||'|'||CallalorFbt from Synedex_CallalorGgLr where CallalorId=@p0", own));
            string remove = Admin + "?CallalorKenbest=getlbt&CallalorType=del&CallalorAllCs=0&CallalorLbId=0&CallalorLrId=";
            foreach (string name in new[] { "他站轮播", "广告" })
            {
                long id = site.Count("select CallalorId from Synedex_CallalorGgLr where CallalorMc=@p0", name);
                // Posts the edit action straight to each foreign row, then calls its delete link.
                site.PostForm(Admin + "?action=ok", "CallalorKenbest", "getlbt", "CallalorType", "upok", "CallalorAllCs", "0", "CallalorLbId", "0", "CallalorLrId", id.ToString(), "CallalorMc", "改写");
                site.Get(remove + id);
                // Each foreign row keeps its name and still exists.
                Assert.Equal(name, site.Scalar("select CallalorMc from Synedex_CallalorGgLr where CallalorId=@p0", id));
            }
            // A level-9 account copied from admin's password row.
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd) select 'lbtdemo','lbtdemo',9,'演示',Pwd from Synedex_CallalorGlcy where admin='admin'");
            site.AdminLogin("lbtdemo", "123456");
            // The demo is refused and the row remains.
            Assert.Contains("您是演示用户，不可更新数据！", site.Get(remove + own).Body);
            Assert.Equal(1L, site.Count("select count(*) from Synedex_CallalorGgLr where CallalorId=@p0", own));
            // Back as admin, the same delete link removes the row.
            site.AdminLogin("admin", "123456");
            Assert.Contains("操作成功", site.Get(remove + own).Body);
            Assert.Equal(0L, site.Count("select count(*) from Synedex_CallalorGgLr where CallalorId=@p0", own));
        }
    }
}
