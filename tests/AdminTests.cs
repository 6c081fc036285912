/*
 * Drives the admin area over HTTP against one Site fixture and checks each outcome twice, in the
 * returned HTML and in the database rows behind it. xUnit builds a new instance of the class for
 * each test, so the constructor's login runs first every time and each test starts with an
 * administrator session in site.Cookies. Replacing that container, or logging in as another
 * account, changes the session only for the steps that follow inside the same test. The fixture
 * and its database are shared by all tests of the class, so assertions use unique names or compare
 * counts taken before and after. Sheet and Import let the member import be driven with workbooks
 * built in memory.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The admin shell and the system screens as the default administrator uses them on a fresh
    /// install: admin/login.aspx, the frameset of admin/default.aspx and the system dispatcher
    /// admin/Hdhadmin.aspx?CallalorKenbest=… (staff, mobile settings, languages, members and their
    /// Excel import/export, mail templates, devices and the operation log), forms posted as their
    /// own HTML posts them.
    /// </summary>
    public class AdminTests : IClassFixture<Site>
    {
        /// <summary>
        /// Shared by every test of the class; its Cookies container carries the session, so a fresh
        /// CookieContainer makes the next requests a visitor's.
        /// </summary>
        private readonly Site site;
        /// <summary>
        /// Each system screen is reached through this one page, with CallalorKenbest in the query
        /// choosing the screen.
        /// </summary>
        private const string Admin = "admin/Hdhadmin.aspx";

        public AdminTests(Site site)
        {
            this.site = site;
            // No request before the first login: on a fresh site the login page installs the database.
            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("admin", "123456").Body);
        }

        /// <summary>
        /// Builds .xls bytes with text cells, putting rows[r][c] at row r, column c. Rows may
        /// differ in length because each is filled only as far as its own array goes, so
        /// Sheet(head, row) gives a header in row 0 and one data row in row 1.
        /// </summary>
        private static byte[] Sheet(params string[][] rows)
        {
            var wb = new HSSFWorkbook();
            ISheet sheet = wb.CreateSheet("会员");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            // ToArray copies the whole buffer whatever the stream position is, so no rewind is
            // needed after Write.
            var ms = new MemoryStream();
            wb.Write(ms);
            return ms.ToArray();
        }

        /// <summary>
        /// The query opens the import screen. The same values are posted again as form fields by
        /// Import, and CallalorThr names the step: outmemexcel downloads the template and outmeming
        /// goes with the upload.
        /// </summary>
        private const string ImportForm = Admin + "?CallalorDalvobex=import&CallalorType=mem";
        /// <summary>
        /// Sends the bytes as the file field ExcelFile, named members.xls, in a multipart post and
        /// keeps only the body, which carries the import's message.
        /// </summary>
        private string Import(byte[] xls) =>
            site.PostMultipart(ImportForm, Site.Pairs("CallalorDalvobex", "import", "CallalorType", "mem", "CallalorThr", "outmeming"), Tuple.Create("ExcelFile", "members.xls", xls)).Body;

        [Fact]
        public void AdminHomeSendsAVisitorToTheLoginAndShowsTheAdminTheFrameset()
        {
            // The frame src values are compared literally, so any change of quoting or case in the
            // frameset page breaks these checks.
            Reply home = site.Get("admin/default.aspx");
            Assert.Contains("<frame src='hdhhead.aspx'", home.Body);
            Assert.Contains("<frame src='hdhmenu.aspx'", home.Body);
            Assert.Contains("<frame src='hdhadmin.aspx'", home.Body);
            Assert.Contains("src='../js/js.js'", home.Body);    // the dashboard's windows open through the frameset's script
            // Inserts a video article straight into the database. Count returns the query's single
            // value as a number, so here it reads back an id, which is then passed as DSpId and
            // must come back as a video/mp4 source.
            site.Scalar("insert into Synedex_CallalorWzLr(CallalorMc,CallalorSp) values('视频文章','http://video.example/a.mp4')");
            long video = site.Count("select CallalorId from Synedex_CallalorWzLr where CallalorMc='视频文章'");
            Assert.Contains("<source src='http://video.example/a.mp4' type='video/mp4'>", site.Get("admin/default.aspx?DSpId=" + video).Body);

            // Dropping the cookies drops the session, so a request for the bare admin/ address
            // must end with a reply whose Url path is the login page.
            site.Cookies = new CookieContainer();
            Reply visitor = site.Get("admin/");
            Assert.EndsWith("/admin/login.aspx", visitor.Url.AbsolutePath);
            Assert.Contains("value=\"loginok\"", visitor.Body);
        }

        [Fact]
        public void LoginChecksNameAndPasswordThenSetsSessionCookieAndCounts()
        {
            // The login counter dlcs and the type-2 log rows are read first. Two failing logins
            // follow and then one good one, so each value must end exactly one higher: the
            // failures add nothing.
            long before = site.Count("select dlcs from Synedex_CallalorGlcy where adminuser='admin'");
            long logs = site.Count("select count(*) from Synedex_CallalorXtrz where CallalorYh='admin' and CallalorLx=2");
            // 密码错误 is the wrong-password message; an empty user name is refused earlier with
            // 有非法空值, before any password check.
            Assert.Contains("密码错误", site.AdminLogin("admin", "654321").Body);
            Assert.Contains("有非法空值", site.AdminLogin("", "123456").Body);
            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("admin", "123456").Body);
            Assert.Equal(before + 1, site.Count("select dlcs from Synedex_CallalorGlcy where adminuser='admin'"));
            Assert.Equal(logs + 1, site.Count("select count(*) from Synedex_CallalorXtrz where CallalorYh='admin' and CallalorLx=2"));

            // The cookie the login set logs a new session in (FunAdminLoginTo).
            Cookie cookie = site.Cookies.GetCookies(new Uri(site.BaseUrl))["HdhAdmin"];
            // The cookie value begins with the user name and a password field. Copying only that
            // value into an empty container proves it alone restores the session, on the login
            // page and in the frameset.
            Assert.StartsWith("HdhAdminUser=admin&HdhAdminPwd=", cookie.Value);
            site.Cookies = new CookieContainer();
            site.Cookies.Add(new Uri(site.BaseUrl), new Cookie("HdhAdmin", cookie.Value));
            Assert.Contains("top.location.href='default.aspx'", site.Get("admin/login.aspx").Body);
            Assert.Contains("<frameset", site.Get("admin/default.aspx").Body);
        }

        [Fact]
        public void LoginAsksTheCaptchaAndSelfRegistrationWaitsForReviewWhenSwitchedOn()
        {
            // Switch turns on the captcha setting and the finally block turns it off again, so a
            // failed assert does not leave later tests facing a captcha.
            site.Switch("donforhtdlyzm", "y");
            try
            {
                site.Cookies = new CookieContainer();
                Assert.Contains("name=\"CallalorYzm\"", site.Get("admin/login.aspx").Body);
                // Fetching yzm.aspx gives the session a captcha; 0000 is then posted as the guess,
                // and the test expects it to be refused with 验证码错误.
                site.Get("yzm.aspx");
                Assert.Contains("验证码错误", site.Submit("admin/login.aspx", "name=\"CallalorYhm\"", "CallalorYhm", "admin", "CallalorPwd", "123456", "CallalorYzm", "0000").Body);
            }
            finally { site.Switch("donforhtdlyzm", "n"); }

            site.Cookies = new CookieContainer();
            // With the self-registration switch off, the HdhLx=jc page has no nickname field; the
            // form is only filled in once the switch is on.
            Assert.DoesNotContain("name=\"CallalorNc\"", site.Get("admin/login.aspx?HdhLx=jc").Body);
            site.Switch("donforhdhkqglyjc", "y");
            try
            {
                // Password and confirmation differ (pw1234 against pw9999), so nothing is saved;
                // the second post repeats the form with matching values.
                Assert.Contains("两次密码输入不相同", site.Submit("admin/login.aspx?HdhLx=jc", "name=\"CallalorNc\"",
                    "CallalorYhm", "wangwu", "CallalorNc", "王五", "CallalorPwd", "pw1234", "CallalorYzPwd", "pw9999").Body);
                Assert.Contains("等待审核", site.Submit("admin/login.aspx?HdhLx=jc", "name=\"CallalorNc\"",
                    "CallalorYhm", "wangwu", "CallalorNc", "王五", "CallalorPwd", "pw1234", "CallalorYzPwd", "pw1234").Body);
            }
            finally { site.Switch("donforhdhkqglyjc", "n"); }
            // A self-registered account is stored as pending: JcYn=2, GlyZt=2 and level
            // admin_qx=2. Its login is refused with 权限不够 until GlyZt is set to 1 directly in the
            // database.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorGlcy where adminuser='wangwu' and JcYn=2 and GlyZt=2 and admin_qx=2"));
            Assert.Contains("权限不够", site.AdminLogin("wangwu", "pw1234").Body);
            site.Scalar("update Synedex_CallalorGlcy set GlyZt=1 where adminuser='wangwu'");
            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("wangwu", "pw1234").Body);
        }

        [Fact]
        public void TopBarGreetsTheAdminAndAVisitorGetsNoMenu()
        {
            // The top bar greets the administrator with the site name in 【】 brackets.
            Assert.Contains("欢迎您进入【我的网站】后台", site.Get("admin/hdhhead.aspx").Body);
            site.Cookies = new CookieContainer();
            // A visitor still gets status 200 from the menu page, but the page holds no cdmain
            // menu markup.
            Reply menu = site.Get("admin/hdhmenu.aspx?HdhType=control");
            Assert.Equal(200, menu.Status);
            Assert.DoesNotContain("cdmain", menu.Body);
        }

        [Fact]
        public void DispatcherShowsTheChosenScreenAndSendsAVisitorToTheLogin()
        {
            // Three screens are opened through the dispatcher as administrator: the staff form,
            // the device centre and the mobile settings.
            Assert.Contains("<form action='?adminisok=ok'", site.Get(Admin + "?CallalorKenbest=gly&CallalorType=add").Body);
            Assert.Contains("设备管理中心", site.Get(Admin + "?CallalorKenbest=sbgl").Body);
            Assert.Contains("移动基本设置", site.Get(Admin + "?CallalorKenbest=setmob").Body);

            site.Cookies = new CookieContainer();
            // Without a session the dispatcher answers with a script redirect to login.aspx and
            // renders no form at all.
            Reply r = site.Get(Admin + "?CallalorKenbest=gly");
            Assert.Contains("location.href='login.aspx'", r.Body);
            Assert.DoesNotContain("<form", r.Body);
        }

        [Fact]
        public void StaffMemberRoleAndColumnGrantAreSaved()
        {
            // Adds lisi at level 2; the later steps rely on this account.
            Reply staff = site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=add", "name='AdminUser'",
                "AdminUser", "lisi", "Pwd", "lisi123", "admin_xm", "李四", "Admin_Qx", "2");
            Assert.Contains("保存成功", staff.Body);
            // After a save the add screen still opens, and its button now asks to confirm changing
            // the record.
            Assert.Contains("onclick=\"checkclick('确定修改此记录？');\"", site.Get(Admin + "?CallalorKenbest=gly&CallalorType=add").Body);
            // The new staff member's admin code is read back and must also appear as CallalorYh of
            // a member row for lisi, so adding staff also creates a matching member.
            string code = (string)site.Scalar("select admin from Synedex_CallalorGlcy where adminuser='lisi' and admin_qx=2 and admin_sm='普通管理'");
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorHysj where CallalorYh=@p0 and CallalorUser='lisi'", code));
            Assert.Contains("管理员名称必须录入", site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=add", "name='AdminUser'",
                "AdminUser", "", "Pwd", "x12345", "admin_xm", "空", "Admin_Qx", "2").Body);

            Assert.Contains("角色保存处理完成", site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=jsgl&CallalorThree=add", "name=\"CallalorJsmc\"",
                "CallalorJsmc", "编辑", "CallalorJspx", "1").Body);
            // The role id and the lowest column id with CallalorLb above zero are read so that the
            // grant can name both.
            long role = site.Count("select CallalorId from Synedex_CallalorGljs where CallalorJsmc='编辑'");
            long column = site.Count("select min(CallalorId) from Synedex_CallalorWzlm where CallalorLb>0");
            // A grant value is the column id followed by three flags. With column 5 it is
            // "5|0|1|0", which must be stored as one Synedex_CallalorGlqx row for the role, with
            // CallalorMkm 5 and CallalorQxm '1'.
            Reply grant = site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=qxgl&CallalorLb=" + role, "name='CallalorQxh'",
                "CallalorQxh", column + "|0|1|0", "CallalorThree", "addok", "CallalorLb", role.ToString());
            Assert.Contains("角色设置成功", grant.Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorGlqx where CallalorGly=@p0 and CallalorMkm=@p1 and CallalorQxm='1'", role.ToString(), column));
            // Saving the role with every box unticked takes its grants away.
            Assert.Contains("角色设置成功", site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=qxgl&CallalorLb=" + role, "name='CallalorQxh'",
                "CallalorQxh", "", "CallalorThree", "addok", "CallalorLb", role.ToString()).Body);
            // An empty CallalorQxh removes every grant row of the role, not only the one column.
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorGlqx where CallalorGly=@p0", role.ToString()));

            // A staff member (level 2) without the staff-admin role code may not add staff.
            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("lisi", "lisi123").Body);
            // lisi holds no role, so both the add screen and a direct post to addok are refused,
            // and no row for zhao may appear.
            Assert.Contains("没有操作权限", site.Get(Admin + "?CallalorKenbest=gly&CallalorType=add").Body);
            Assert.Contains("没有操作权限", site.Post(Admin, new Dictionary<string, string> { { "CallalorKenbest", "gly" }, { "CallalorType", "addok" }, { "AdminUser", "zhao" }, { "Pwd", "z12345" }, { "Admin_Qx", "1" } }).Body);
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorGlcy where adminuser='zhao'"));

            // A staff member of a role holding the staff-entry right uses it after logging in through the form, and sees their own row in the staff list.
            site.AdminLogin("admin", "123456");
            // The role is given the right lrygda, with zero in place of the column and flag;
            // zhousi is then added with Jsid naming the role.
            Assert.Contains("角色设置成功", site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=qxgl&CallalorLb=" + role, "name='CallalorQxh'",
                "CallalorQxh", "0|0|lrygda", "CallalorThree", "addok", "CallalorLb", role.ToString()).Body);
            Assert.Contains("保存成功", site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=add", "name='AdminUser'",
                "AdminUser", "zhousi", "Pwd", "zs1234", "admin_xm", "周四", "Admin_Qx", "2", "Jsid", role.ToString()).Body);
            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("zhousi", "zs1234").Body);
            // Logged in as zhousi, the staff form opens and the staff list shows zhousi's own row.
            Assert.Contains("name='AdminUser'", site.Get(Admin + "?CallalorKenbest=gly&CallalorType=add").Body);
            Assert.Contains("zhousi</td>", site.Get(Admin + "?CallalorKenbest=gly").Body);
        }

        [Fact]
        public void AnAdminMayNeitherDeleteNorRegradeTheirOwnRecord()
        {
            Assert.Contains("保存成功", site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=add", "name='AdminUser'",
                "AdminUser", "zhouqi", "Pwd", "zq1234", "admin_xm", "周七", "Admin_Qx", "1").Body);
            // The administrator's edit screen offers a level select for zhouqi; the same screen
            // opened by zhouqi must not.
            long id = site.Count("select id from Synedex_CallalorGlcy where adminuser='zhouqi'");
            Assert.Contains("<select name='Admin_Qx'", site.Get(Admin + "?CallalorKenbest=gly&CallalorType=add&CallalorId=" + id).Body);

            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("zhouqi", "zq1234").Body);
            // On their own record the level comes only as a hidden field holding 1, so it cannot
            // be changed from the form. Deleting their own row fails with 删除错误, and the row stays.
            string own = site.Get(Admin + "?CallalorKenbest=gly&CallalorType=add&CallalorId=" + id).Body;
            Assert.DoesNotContain("<select name='Admin_Qx'", own);
            Assert.Contains("<input type='hidden' name='Admin_Qx' value='1'>", own);
            Assert.Contains("删除错误", site.Get(Admin + "?CallalorKenbest=gly&CallalorType=del&CallalorId=" + id).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorGlcy where id=@p0", id));
        }

        [Fact]
        public void DemoAccountMayLookButNotWrite()
        {
            // Level 9 makes a demo account; it can open the mobile settings but cannot save there.
            site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=add", "name='AdminUser'", "AdminUser", "demo", "Pwd", "demo123", "admin_xm", "演示", "Admin_Qx", "9");
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorGlcy where adminuser='demo' and admin_qx=9"));
            Assert.Contains("top.location.href='default.aspx'", site.AdminLogin("demo", "demo123").Body);
            Assert.Contains("value=\"HyTbj\"", site.Get(Admin + "?CallalorKenbest=setmob").Body);

            // Demo writes are refused with 演示用户, and role creation with 没有操作权限. Neither new row
            // may exist, and the colour stays unchanged.
            Assert.Contains("演示用户", site.Post(Admin, new Dictionary<string, string> { { "CallalorKenbest", "gly" }, { "CallalorType", "addok" }, { "AdminUser", "demo2" }, { "Pwd", "x" }, { "Admin_Qx", "2" } }).Body);
            Assert.Contains("没有操作权限", site.Submit(Admin + "?CallalorKenbest=gly&CallalorType=jsgl&CallalorThree=add", "name=\"CallalorJsmc\"", "CallalorJsmc", "演示角色").Body);
            Assert.Contains("演示用户", site.Submit(Admin + "?CallalorKenbest=setmob", "value=\"HyTbj\"", "CallalorYsbh", "#00ff00").Body);
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorGlcy where adminuser='demo2'") + site.Count("select count(*) from Synedex_CallalorGljs where CallalorJsmc='演示角色'"));
            Assert.NotEqual("#00ff00", site.Scalar("select CallalorSjHyTbj from Synedex_CallalorBeltedor where CallalorWxUser='y'"));
        }

        [Fact]
        public void MobileSiteColourIsSavedAndAWrongColourRefused()
        {
            // A valid hex colour is saved to CallalorSjHybjt of the settings row where
            // CallalorWxUser='y'. The word blue is refused, the saved value stays and it shows on
            // the screen.
            Assert.Contains("成功设为纯颜色背景", site.Submit(Admin + "?CallalorKenbest=setmob", "value=\"Hybjt\"", "CallalorYsbh", "#1e90ff").Body);
            Assert.Equal("#1e90ff", site.Scalar("select CallalorSjHybjt from Synedex_CallalorBeltedor where CallalorWxUser='y'"));
            Assert.Contains("颜色填写错误", site.Submit(Admin + "?CallalorKenbest=setmob", "value=\"Hybjt\"", "CallalorYsbh", "blue").Body);
            Assert.Contains("#1e90ff", site.Get(Admin + "?CallalorKenbest=setmob").Body);
        }

        [Fact]
        public void LanguageIsAddedListedAndDeletedUnlessColumnsUseIt()
        {
            // Adds the language en; its id is read back for the delete at the end.
            Assert.Contains("操作成功", site.Submit(Admin + "?CallalorKenbest=yysz&CallalorType=add", "name=\"CallalorYydh\"",
                "CallalorYymc", "English", "CallalorYydh", "en", "CallalorPlxx", "2", "CallalorSfqy", "1").Body);
            long id = site.Count("select CallalorYyid from Synedex_CallalorYysz where CallalorYydh='en'");
            Assert.Contains("English", site.Get(Admin + "?CallalorKenbest=yysz").Body);
            long cn = site.Count("select CallalorYyid from Synedex_CallalorYysz where CallalorYydh='cn'");
            // Deleting cn is refused with 不允许删除, while en, which no column uses, is deleted.
            Assert.Contains("不允许删除", site.Get(Admin + "?CallalorKenbest=yysz&CallalorType=del&CallalorYyid=" + cn).Body);
            site.Get(Admin + "?CallalorKenbest=yysz&CallalorType=del&CallalorYyid=" + id);
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorYysz where CallalorYydh='en'"));
        }

        [Fact]
        public void MemberTemplateExportsToXlsThatImportsBack()
        {
            Assert.Contains("下载导出模板", site.Get(ImportForm).Body);
            // The downloaded template is a real .xls. Its first row holds the eight column titles
            // in this order, and row 1 a sample member zhangsan.
            byte[] xls = site.GetBytes(ImportForm + "&CallalorThr=outmemexcel");
            ISheet sheet = new HSSFWorkbook(new MemoryStream(xls)).GetSheetAt(0);
            string[] header = Enumerable.Range(0, 8).Select(c => sheet.GetRow(0).GetCell(c).StringCellValue).ToArray();
            Assert.Equal(new[] { "用户名", "密码", "姓名", "性别", "身份证号码", "手机号码", "联系地址", "电子邮件" }, header);
            Assert.Equal("zhangsan", sheet.GetRow(1).GetCell(0).StringCellValue);

            // Importing the template unchanged stores zhangsan with the password kept as its MD5,
            // compared here by hashing the plain text.
            Assert.Contains("成功导入", Import(xls));
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorHysj where CallalorYh='zhangsan' and CallalorXm='张三' and CallalorMm=@p0", Site.Md5("123456")));
        }

        [Fact]
        public void MemberImportSkipsATakenNameAndRefusesASheetMissingAColumn()
        {
            string[] head = { "用户名", "密码", "姓名", "性别", "身份证号码", "手机号码", "联系地址", "电子邮件" };
            // Of two rows only member01 is imported. The row whose name admin is already taken is
            // skipped and reported as its first three cells joined by dashes, admin-x-重名.
            string r = Import(Sheet(head,
                new[] { "member01", "pass01", "赵一", "男", "110101199001010011", "13900000001", "一号路", "m01@mail.example" },
                new[] { "admin", "x", "重名", "男", "", "", "", "" }));
            Assert.Contains("成功导入【1】条会员数据", r);
            Assert.Contains("admin-x-重名", r);
            Assert.Contains("member01", site.Get(Admin + "?CallalorKenbest=mem").Body);
            Assert.Equal(200, site.Get("member/images/user.png").Status);
            // The list's 二维码 popup: its two scripts are served; a rule typed from the labels its screen lists encodes the member's values.
            site.Submit(Admin + "?CallalorKenbest=mem&CallalorType=jcxy&DMbSj=set", "name='CallalorLr'", "CallalorLr", "[code:donforyh] [code:donfordzyj]");
            string popup = site.Get(Admin + "?CallalorKenbest=mem&CallalorType=ewm&CallalorYh=member01").Body;
            Assert.Contains("toUtf8('member01 m01@mail.example')", popup);
            MatchCollection qr = Regex.Matches(popup, "src='\\.\\./(js/Code/[^']+)'");
            Assert.Equal(2, qr.Count);
            foreach (Match src in qr) Assert.Equal(200, site.Get(src.Groups[1].Value).Status);

            // A sheet with only seven titles lacks 电子邮件. The import names the missing column and
            // stores no row at all.
            r = Import(Sheet(head.Take(7).ToArray(), new[] { "member03", "pass03", "孙三", "男", "", "", "" }));
            Assert.Contains("电子邮件", r);
            Assert.DoesNotContain("成功导入", r);
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorHysj where CallalorYh='member03'"));
        }

        [Fact]
        public void MemberListKeepsItsKeywordAndStatusFilterInsideItsLinks()
        {
            Assert.Contains("操作成功", site.Submit(Admin + "?CallalorKenbest=mem&CallalorType=hylb&DMbSj=add", "name=\"CallalorMc\"", "CallalorMc", "普通会员").Body);
            // O"Neil must become O%22Neil inside the page links and O&quot;Neil in the search box.
            // The DCsYn value y"< is cut to y in the links but kept, HTML-encoded, in the option's
            // URL.
            string list = site.Get(Admin + "?CallalorKenbest=mem&HdhKey=" + Uri.EscapeDataString("O\"Neil") + "&DCsYn=" + Uri.EscapeDataString("y\"<")).Body;
            Assert.Contains("HdhKey=O%22Neil&DCsYn=y&DCsLb=0", list);
            Assert.DoesNotContain("HdhKey=O\"Neil", list);
            Assert.Contains("value=\"O&quot;Neil\" name=\"HdhKey\"", list);
            Assert.Contains("&DCsYn=y&quot;&lt;&DCsZb=0' selected>不限</option>", list);
            Assert.DoesNotContain("DCsYn=y\"<", list);
        }

        [Fact]
        public void StaffListKeepsItsFilterValuesInsideItsSelectLink()
        {
            // The filters are URL-encoded in the select's onchange link with lower-case hex, so
            // <b>x</b> becomes %3cb%3ex%3c%2fb%3e and the raw tag never appears.
            string list = site.Get(Admin + "?CallalorKenbest=gly&Lx=" + Uri.EscapeDataString("O\"Neil") + "&Jc=" + Uri.EscapeDataString("<b>x</b>")).Body;
            Assert.Contains("onchange=\"location.href='?CallalorKenbest=gly&Lx=O%22Neil&Zt=&Jc=%3cb%3ex%3c%2fb%3e&Qj='+this.value;\"", list);
            Assert.DoesNotContain("<b>x</b>", list);
        }

        [Fact]
        public void EmailTemplateIsEditedAndThePushMailReachesTheCatcher()
        {
            site.Switch("donformemberyn", "y");
            site.Switch("donforhdhkqyjgn", "y");
            // Points the site's SMTP settings at the local mail catcher on site.SmtpPort, so sent
            // mail can be read back through site.Mails.
            site.Scalar("update Synedex_CallalorBeltedor set EmailAddr='site@shop.example',EmailUser='siteuser',EmailPwd='pw',EmailSmtp='127.0.0.1',EmailPort=@p0,EmailSender='我的网站'", site.SmtpPort.ToString());
            // The member mailmem has a CallalorTssj value already set, so the push checks below
            // rest on it.
            site.Scalar("insert into Synedex_CallalorHysj(CallalorYh,CallalorUser,CallalorXm,CallalorDzyj,CallalorYn,CallalorTssj) values('mailmem','mailmem','周六','zhou@mail.example','y','2020-01-01 00:00:00')");
            site.AdminLogin("admin", "123456"); // a new session reads the settings row and switches just set

            // Module 3 is the notice-mail module of EmailModular; each template is saved as its
            // default and switched on.
            string[] form = { "CallalorMK", "3", "CallalorMrYn", "1", "CallalorQyYn", "1" };
            Assert.Contains("操作成功", site.Submit(Admin + "?CallalorKenbest=yjmb&CallalorType=add", "name=\"CallalorLr\"",
                form.Concat(new[] { "CallalorMc", "旧通知", "CallalorLr", "旧内容" }).ToArray()).Body);
            long old = site.Count("select CallalorId from Synedex_CallalorEmailMb where CallalorMc='旧通知'");
            // Saving with CallalorId edits the old row in place, renaming it to 会员通知 instead of
            // adding a new one.
            Assert.Contains("操作成功", site.Submit(Admin + "?CallalorKenbest=yjmb&CallalorType=add&CallalorId=" + old, "name=\"CallalorLr\"",
                form.Concat(new[] { "CallalorMc", "会员通知", "CallalorLr", "{garlevex:memberxm}您好，这是一封测试邮件。" }).ToArray()).Body);
            Assert.Contains("会员通知", site.Get(Admin + "?CallalorKenbest=yjmb").Body);
            // Saving another default template of the module keeps both in the module; only the new one stays default.
            site.Submit(Admin + "?CallalorKenbest=yjmb&CallalorType=add", "name=\"CallalorLr\"", form.Concat(new[] { "CallalorMc", "新通知", "CallalorLr", "新内容 {garlevex:memberxm}" }).ToArray());
            // A second default template in module 3 leaves two rows there, and only 新通知 keeps
            // CallalorMrYn=1.
            Assert.Equal(2, site.Count("select count(*) from Synedex_CallalorEmailMb where CallalorMk=3"));
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorEmailMb where CallalorMk=3 and CallalorMrYn=1 and CallalorMc='新通知'"));

            site.Scalar("update Synedex_CallalorBeltedor set EmailPort='1'"); // no mail server there: the push fails and may be sent again
            // Port 1 has no server, so the send fails without success; the port is then restored
            // and the same push succeeds.
            Assert.DoesNotContain("邮件发送成功", site.Get(Admin + "?CallalorKenbest=mem&CallalorType=send&DMbSj=email&CallalorYh=mailmem").Body);
            site.Scalar("update Synedex_CallalorBeltedor set EmailPort=@p0", site.SmtpPort.ToString());
            Assert.Contains("邮件发送成功", site.Get(Admin + "?CallalorKenbest=mem&CallalorType=send&DMbSj=email&CallalorYh=mailmem").Body);
            // The message headers end at the first blank line after X-RcptTo. The rest is base64
            // split over lines, so line breaks are removed before decoding.
            string mail = site.Mails().Single(m => m.Contains("X-RcptTo: zhou@mail.example"));
            Assert.Contains("=?utf-8?", mail);
            string body = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\n\n", mail.IndexOf("X-RcptTo")) + 2).Replace("\n", "")));
            // The body comes from the new default template, with {garlevex:memberxm} replaced by
            // the member's name 周六.
            Assert.StartsWith("新内容 周六", body);
            // A second push is refused with 推送过, so the catcher must hold exactly one mail for
            // this address.
            Assert.Contains("推送过", site.Get(Admin + "?CallalorKenbest=mem&CallalorType=send&DMbSj=email&CallalorYh=mailmem").Body);
            Assert.Single(site.Mails().Where(m => m.Contains("X-RcptTo: zhou@mail.example")));
        }

        [Fact]
        public void DevicesListShowsOnItsSecondPageTheDevicesBeyondTheFirstTwenty()
        {
            // Twenty-one devices dated 2099, seconds 01 to 21, come before any other rows when the
            // list sorts newest first. At twenty a page, 21 is on page one and 01, the oldest,
            // moves to page two.
            for (int i = 1; i <= 21; i++)
                site.Scalar("insert into Synedex_CallalorSbgl(CallalorMc,CallalorRq) values(@p0,@p1)", "翻页设备" + i.ToString("00"), "2099-01-01 08:00:" + i.ToString("00"));
            string first = site.Get(Admin + "?CallalorKenbest=sbgl").Body;
            Assert.Contains("翻页设备21", first);
            Assert.DoesNotContain("翻页设备01", first);
            string second = site.Get(Admin + "?CallalorKenbest=sbgl&PageNow=2").Body;
            Assert.Contains("翻页设备01", second);
            Assert.DoesNotContain("翻页设备21", second);
        }

        [Fact]
        public void DevicesListAndTheOperationLogShowsTheLogin()
        {
            Assert.Contains("新增设备", site.Get(Admin + "?CallalorKenbest=sbgl").Body);
            site.AdminLogin("admin", "123456");
            // BeltedorLx=2 lists the login entries; the fresh login must appear as 后台登录 from
            // 127.0.0.1.
            Reply log = site.Get(Admin + "?CallalorKenbest=czrz&BeltedorLx=2");
            Assert.Contains("后台登录</td>", log.Body);
            Assert.Contains("127.0.0.1", log.Body);
        }
    }
}
