/*
 * Drives the member centre of a started site the way visitors do, with one xUnit class fixture
 * shared by all its tests. Most tests register a new member through the registration form, post
 * the forms the member pages write, and check both the reply text and the stored rows. The
 * fixture's cookie jar is swapped between a member's jar, an empty one and admin cookies, to act
 * as the member, a stranger or the admin in turn. The constructor turns on three switches before
 * every test. Where a test turns the captcha or the mail switch on, a finally block turns it off
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The member centre on the started site: member/default.aspx registers and logs visitors in and
    /// out, and member/?CallalorKenbest=&lt;sel&gt; serves the account pages, the cart and orders, and
    /// the contribution and donation pages through the TorleLor models (member/?Dhy=m the mobile
    /// ones). Each test is a fresh visitor; forms are posted as the pages write them. Switches,
    /// settings, columns and products are written in the database as the admin screens store them.
    /// </summary>
    public class MemberTests : IClassFixture<Site>
    {
        /// <summary>
        /// One site serves every test, so members, products and settings from one test stay for the
        /// next; tests therefore use unique user names.
        /// </summary>
        private readonly Site site;

        public MemberTests(Site site)
        {
            this.site = site;
            // The home page request comes before the settings update, the same order FrontTests'
            // constructor keeps.
            site.Get("");
            // xUnit builds a new instance for each test, so these three switches are set again
            // before every test, whatever an earlier test changed.
            site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl in ('donformemberyn','donfororderadmin','donformemberartic')");
        }


        /// <summary>A new visitor fills in the registration form; the member is then logged in.</summary>
        private Reply Register(string name, string password = "secret1", string email = "")
        {
            // A new cookie jar makes the caller a new visitor; on success the jar holds the new
            // member's logged-in session.
            site.Cookies = new CookieContainer();
            string page = site.Get("member/?CallalorKenbest=regone").Body;
            Assert.Contains("name=\"CallalorYhm\"", page);
            // Password and confirmation are the same value; the e-mail defaults to the user name
            // at member.example when none is given.
            return site.Post("member/?action=ok", Site.Fields(page, "CallalorYhm", name, "CallalorPwd", password, "CallalorTwo", password,
                "CallalorXm", "Name " + name, "CallalorEmail", email.Length > 0 ? email : name + "@member.example", "CallalorYn", "1"));
        }

        /// <summary>
        /// Posts with the current cookie jar. week sets CallalorYn=1, which the first test shows
        /// makes the HdhMember cookie last more than six days.
        /// </summary>
        private Reply Login(string name, string password, bool week)
        {
            string page = site.Get("member/").Body;
            var form = Site.Fields(page, "CallalorYhm", name, "CallalorPwd", password);
            if (week) form["CallalorYn"] = "1";
            return site.Post("member/?action=ok", form);
        }

        /// <summary>
        /// CallalorYh is the account number, which is separate from the user name in CallalorUser;
        /// the first test shows how it is built.
        /// </summary>
        private string Account(string name) => (string)site.Scalar("select CallalorYh from Synedex_CallalorHysj where CallalorUser=@p0", name);

        [Fact]
        public void VisitorRegistersLogsOutLogsInAndTheLoginCookieLogsInAgain()
        {
            Reply r = Register("alice01");
            Assert.Contains("注册成功", r.Body);
            // The password is stored as Site.Md5 of the plain text, not as the text itself.
            Assert.Equal(Site.Md5("secret1"), site.Scalar("select CallalorMm from Synedex_CallalorHysj where CallalorUser='alice01'"));
            string account = Account("alice01");
            // The account is today's yyyyMMdd followed by the member's row id; for row id 7 it is
            // that date string with 7 appended.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd") + site.Count("select CallalorId from Synedex_CallalorHysj where CallalorUser='alice01'"), account);
            // The hysy div appears only on a logged-in member's home.
            Assert.Contains("<div class=\"hysy\">", site.Get("member/").Body);

            Assert.Contains("成功退出", site.Get("member/?CallalorKenbest=tcdl").Body);
            Assert.Contains("name=\"CallalorPwd\"", site.Get("member/").Body);
            // A wrong password fails, and the member page below still shows no logged-in home.
            Assert.Contains("失败", Login("alice01", "wrong-password", true).Body);
            Assert.DoesNotContain("<div class=\"hysy\">", site.Get("member/").Body);

            // A member without a category (CallalorHylb empty) logs in without a failing settings lookup.
            site.Scalar("update Synedex_CallalorHysj set CallalorHylb=null where CallalorUser='alice01'");
            // Error files that existed before the login are recorded, so only files written by
            // this login are checked.
            string errors = System.IO.Path.Combine(site.Root, "upfiles", "error");
            Func<string[]> errorFiles = () => System.IO.Directory.Exists(errors) ? System.IO.Directory.GetFiles(errors) : new string[0];
            string[] earlier = errorFiles();
            Assert.Contains("操作成功", Login("alice01", "secret1", true).Body);
            Assert.Contains("尊敬的 <span>\nName alice01", site.Get("member/").Body);
            Assert.Equal(1, site.Count("select CallalorDlcs from Synedex_CallalorHysj where CallalorUser='alice01'"));
            // None of the new error files may hold a settings query whose id was left empty.
            Assert.DoesNotContain(errorFiles().Except(earlier), f => System.IO.File.ReadAllText(f).Contains("CallalorXtsz where CallalorId=\n"));

            // A week later the session is gone; the login cookie alone logs the member in again.
            Cookie cookie = site.Cookies.GetCookies(new Uri(site.BaseUrl))["HdhMember"];
            // More than six days remain because that login set the week flag.
            Assert.True(cookie.Expires > DateTime.Now.AddDays(6));
            site.Cookies = new CookieContainer();
            // A jar holding only HdhMember stands for a later visit with no session, and it must
            // still log the member in.
            site.Cookies.Add(new Uri(site.BaseUrl), cookie);
            Assert.Contains("尊敬的 <span>\nName alice01", site.Get("member/").Body);
        }

        [Fact]
        public void RegistrationIsRefusedForAnEmptyReservedTakenOrAdminNameAndAWrongCaptcha()
        {
            Register("taken01");
            // An admin row named boss0001 makes that name unusable for members.
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,Pwd,admin_qx) values('boss0001','boss0001',@p0,2)", Site.Md5("x"));
            // The member count is taken after taken01 exists, so the final check proves every
            // refused attempt stored nothing.
            long members = site.Count("select count(*) from Synedex_CallalorHysj");
            Assert.Contains("用户名长度限制", Register("").Body);
            Assert.Contains("不能使用“guest”作为用户名", Register("guest").Body);
            Assert.Contains("用户名已经被使用", Register("taken01").Body);
            Assert.Contains("不能与管理员同名", Register("boss0001").Body);
            // Different CallalorPwd and CallalorTwo values are refused.
            Assert.Contains("两次密码输入不一致", site.Post("member/?action=ok", Site.Fields(site.Get("member/?CallalorKenbest=regone").Body,
                "CallalorYhm", "other01", "CallalorPwd", "secret1", "CallalorTwo", "secret2", "CallalorYn", "1")).Body);

            site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl='donforwebsiteyzm'");
            try
            {
                site.Cookies = new CookieContainer();
                string page = site.Get("member/?CallalorKenbest=regone").Body;
                Assert.Contains("name=\"CallalorYzm\"", page);
                // Requesting yzm.aspx both serves an image and draws a code into this visitor's
                // session, so the wrong-code check below has a code to compare with.
                Assert.StartsWith("image/", site.Get("yzm.aspx").Headers["Content-Type"]);
                // The code's characters have no 0, so 00000 never matches the drawn code.
                Assert.Contains("验证码错误", site.Post("member/?action=ok", Site.Fields(page, "CallalorYhm", "robot01", "CallalorPwd", "secret1",
                    "CallalorTwo", "secret1", "CallalorXm", "R", "CallalorEmail", "r@member.example", "CallalorYn", "1", "CallalorYzm", "00000")).Body);
            }
            finally
            {
                site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='n' where CallalorBl='donforwebsiteyzm'");
            }
            // No refused registration, the captcha one included, added a member.
            Assert.Equal(members, site.Count("select count(*) from Synedex_CallalorHysj"));
        }

        [Fact]
        public void RegistrationWithMailNoticesOnSendsTheTemplateMailToTheCatcher()
        {
            // Mail goes through the fixture's local catcher on SmtpPort.
            site.Scalar("update Synedex_CallalorBeltedor set EmailAddr='site@shop.example',EmailUser='siteuser',EmailPwd='pw',EmailSmtp='127.0.0.1',EmailPort=@p0,EmailSender='Shop'", site.SmtpPort.ToString());
            site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl='donforhdhkqyjgn'");
            // The template for module 1 is enabled and default; its labels memberxm and memberzh
            // are filled per member.
            site.Scalar("insert into Synedex_CallalorEmailMb(CallalorMc,CallalorMk,CallalorMrYn,CallalorQyYn,CallalorLr) values('欢迎注册',1,1,1,'<p>{garlevex:memberxm}，您的帐号 {garlevex:memberzh} 已注册。</p>')");
            try
            {
                // The registration reply names the address followed by 邮件发送成功.
                Assert.Contains("carol@mail.example邮件发送成功", Register("carol03", email: "carol@mail.example").Body);
                // Single also fails if the catcher received two mails for this recipient.
                string mail = site.Mails().Single(m => m.Contains("X-RcptTo: carol@mail.example"));
                // The subject is checked in its UTF-8 Q encoded-word form, as the mail header
                // carries it.
                Assert.Contains("Subject: =?utf-8?Q?=E6=AC=A2=E8=BF=8E=E6=B3=A8=E5=86=8C?=", mail);
                // Line ends are normalised, the text is split at blank lines, and the part after
                // the first blank line is taken as the body; its lines are joined and it is
                // base64-decoded as UTF-8.
                string body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Split(mail.Replace("\r\n", "\n"), "\n\n", RegexOptions.None)[1].Replace("\n", "")));
                // memberxm becomes the registered real name, and memberzh becomes the user name
                // carol03, not the date-based account number.
                Assert.Contains("<p>Name carol03，您的帐号 carol03 已注册。</p>", body);
            }
            finally
            {
                site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='n' where CallalorBl='donforhdhkqyjgn'");
            }
        }

        [Fact]
        public void QqConnectUsesTheKeysTheAdminSavedBindsLogsInAndLogsOut()
        {
            Register("qquser01");
            string account = Account("qquser01");
            // The admin saves the QQ keys on the third-party login screen, as its form posts them.
            site.Cookies = site.AdminCookies("admin");
            // The CallalorQqLogin settings row's id is what the admin screen edits.
            string id = Convert.ToString(site.Scalar("select CallalorId from Synedex_CallalorXtsz where CallalorDh='CallalorQqLogin'"));
            Assert.Contains("name=\"CallalorAppKey\"", site.Get("admin/Hdhadmin.aspx?CallalorKenbest=mem&CallalorYn=y&CallalorType=sfdl&DMbSj=add&CallalorId=" + id).Body);
            // The raw url-encoded body sends CallalorMc twice, once as the callback URL and once
            // as the display name, along with the app id and key.
            Assert.Contains("操作成功", site.Post("admin/Hdhadmin.aspx?admin=ok", "CallalorMc=" + Uri.EscapeDataString("http://localhost//member/connect.aspx") + "&CallalorMc=" + Uri.EscapeDataString("QQ登录")
                + "&CallalorYn=y&CallalorAppId=101000001&CallalorAppKey=qq-secret&CallalorKenbest=mem&CallalorType=sfdl&CallalorId=" + id + "&DMbSj=addok", "application/x-www-form-urlencoded").Body);

            // A new visitor who opens the admin's start page is no member for it.
            site.Cookies = new CookieContainer();
            // Opening the admin start page as a stranger must not leave a member session; the
            // login form still shows.
            site.Get("admin/");
            Assert.Contains("name=\"CallalorPwd\"", site.Get("member/").Body);

            site.Cookies = new CookieContainer();
            string page = site.Get("member/connect.aspx").Body;
            // The connect page writes the saved app id into its data-appid attribute and starts
            // the QQ login script.
            Assert.Contains("data-appid=\"101000001\"", page);
            Assert.Contains("QC.Login({", page);
            // The QQ script in the browser sends the visitor back with the QQ open id; a password login binds it.
            site.Get("member/connect.aspx?CallalorKenbest=ok&HdhId=QQOPENID01&HdhNc=qq&HdhTx=x");
            Assert.Contains("操作成功", Login("qquser01", "secret1", false).Body);
            // The open id is stored on the member's row in CallalorDsfId.
            Assert.Equal("QQOPENID01", site.Scalar("select CallalorDsfId from Synedex_CallalorHysj where CallalorYh=@p0", account));

            site.Cookies = new CookieContainer();
            // For a new visitor, the same callback logs in the bound member directly and names the
            // account.
            Assert.Contains("您已经成功登陆" + account, site.Get("member/connect.aspx?CallalorKenbest=ok&HdhId=QQOPENID01&HdhNc=qq&HdhTx=x").Body);
            Assert.Contains("<div class=\"hysy\">", site.Get("member/").Body);
            // CallalorKenbest=qt logs the member out again, so member/ shows the login form.
            site.Get("member/connect.aspx?CallalorKenbest=qt");
            Assert.Contains("name=\"CallalorPwd\"", site.Get("member/").Body);
        }

        [Fact]
        public void AccountPagesSaveProfilePasswordAndAddressShowBalanceAndTakeCheckInsAndNotes()
        {
            Register("bobby02");
            string bob = Account("bobby02");
            // Check-ins are set to give 5 points before dora registers, so her first check-in
            // earns 5.
            site.Scalar("update Synedex_CallalorBeltedor set CallalorQdjf='5'");
            Register("dora0004");
            string dora = Account("dora0004");

            string page = site.Get("member/?CallalorKenbest=grzl").Body;
            Assert.Contains("value=\"Name dora0004\"", page);
            // CallalorMob is saved to the CallalorSj column and CallalorEmail to CallalorDzyj, as
            // the row check shows.
            Assert.Contains("操作成功", site.Post("member/?action=ok", Site.Fields(page, "CallalorXm", "Dora D", "CallalorMob", "13800000001", "CallalorEmail", "dora@member.example", "CallalorLxdz", "1 Road")).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorHysj where CallalorYh=@p0 and CallalorXm='Dora D' and CallalorSj='13800000001' and CallalorDzyj='dora@member.example' and CallalorLxdz='1 Road'", dora));
            Assert.Contains("value=\"Dora D\"", site.Get("member/?CallalorKenbest=grzl").Body);

            page = site.Get("member/?CallalorKenbest=xgmm").Body;
            // Old password, new password and its confirmation; the stored hash changes to Site.Md5
            // of the new one.
            Assert.Contains("操作成功", site.Post("member/?action=ok", Site.Fields(page, "CallalorJmm", "secret1", "CallalorXmm", "newpass1", "CallalorQrmm", "newpass1")).Body);
            Assert.Equal(Site.Md5("newpass1"), site.Scalar("select CallalorMm from Synedex_CallalorHysj where CallalorYh=@p0", dora));

            page = site.Get("member/?CallalorKenbest=shdz&CallalorType=add").Body;
            // CallalorYn=y stores the address with CallalorYn='y' on the member's own CallalorUid.
            site.Post("member/?action=ok", Site.Fields(page, "CallalorXm", "Dora", "CallalorSjhm", "13800000001", "CallalorLxdh", "010-1", "CallalorLxdz", "2 Street", "CallalorYzbm", "100000", "CallalorDzyj", "d@x.example", "CallalorYn", "y"));
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorShdz where CallalorUid=(select CallalorId from Synedex_CallalorHysj where CallalorYh=@p0) and CallalorLxdz='2 Street' and CallalorYn='y'", dora));
            // The address list shows the street as a cell text beginning with a dash.
            Assert.Contains("-2 Street</td>", site.Get("member/?CallalorKenbest=shdz").Body);

            // The card: the admin sets the prefix and issues one (发卡); the birth date is picked with js/date.js; the free card goes to the member and shows in the card list's claimed filter (HdhDo=4).
            CookieContainer member = site.Cookies;
            site.Cookies = site.AdminCookies("admin");
            // This Submit overload opens the URL and posts the form marked by the button text,
            // here setting the card prefix to K.
            Assert.Contains("操作成功", site.Submit("admin/Hdhadmin.aspx?CallalorKenbest=mem&CallalorType=whyk&HdhLx=1", "设置会员卡参数", "CallalorQz", "K").Body);
            Assert.Contains("成功增加会员卡1张", site.Submit("admin/Hdhadmin.aspx?CallalorKenbest=mem&CallalorType=whyk&HdhLx=2", "我要发卡", "CallalorSl", "1").Body);
            site.Cookies = member;
            page = site.Get("member/?CallalorKenbest=card").Body;
            Assert.Contains("src=\"../js/date.js\"", page);
            Assert.Equal(200, site.Get("member/images/card_bj.png").Status);
            // The page's </select > is rewritten to </select> before its fields are read; the
            // saved real name contains a quote.
            Assert.Contains("操作成功", site.Post("member/?action=ok", Site.Fields(page.Replace("</select >", "</select>"), "CallalorName", "Dora O'Neil", "CallalorPhone", "13800000001", "CallalorQslyr", "1990-05-17")).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorHysj where CallalorYh=@p0 and CallalorCsrq='1990-05-17' and CallalorXm=@p1", dora, "Dora O'Neil"));
            // The issued card number is the prefix K followed by nine digits, and the member's
            // card page now shows it.
            Assert.Contains("K000000001", site.Get("member/?CallalorKenbest=card").Body);
            site.Cookies = site.AdminCookies("admin");
            // The admin card list filtered by HdhDo=4 shows the claimed card.
            Assert.Contains("K000000001", site.Get("admin/Hdhadmin.aspx?CallalorKenbest=mem&CallalorType=whyk&HdhLx=3&HdhDo=4").Body);
            site.Cookies = member;

            site.Scalar("update Synedex_CallalorHysj set CallalorZhje=88.5 where CallalorYh=@p0", dora);
            // The balance set directly on the row shows with the 元 unit.
            Assert.Contains("<dd>88.5  元</dd>", site.Get("member/?CallalorKenbest=zhye").Body);

            Assert.Contains("href=\"?CallalorKenbest=qdjf\"", site.Get("member/").Body);
            Assert.Contains("操作成功", site.Get("member/?CallalorKenbest=qdjf").Body);
            // A new member starts at 0 points, so one check-in leaves exactly 5.
            Assert.Equal(5, site.Count("select CallalorZhjf from Synedex_CallalorHysj where CallalorYh=@p0", dora));
            // The member home shows the day's check-in date after 签到.
            Assert.Contains("签到   (" + DateTime.Today.ToString("yyyy-MM-dd") + ")", site.Get("member/").Body);

            page = site.Get("member/?CallalorKenbest=zndx&CallalorType=write").Body;
            // Dlx 1 addresses the note by user name in CallalorXm; the row stores sender and
            // receiver as account numbers.
            Assert.Contains("操作成功", site.Post("member/?action=ok", Site.Fields(page, "Dlx", "1", "CallalorXm", "bobby02", "CallalorLr", "你好，鲍比")).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorLyzt where CallalorFxr=@p0 and CallalorSxr=@p1 and CallalorMsg='你好，鲍比'", dora, bob));
            // The sent box, CallalorFslx=m, lists the note's text.
            Assert.Contains("你好，鲍比", site.Get("member/?CallalorKenbest=zndx&CallalorFslx=m").Body);

            // A quote in a name and an address saves and reads back.
            page = site.Get("member/?CallalorKenbest=shdz&CallalorType=add").Body;
            Assert.Contains("操作成功", site.Post("member/?action=ok", Site.Fields(page, "CallalorXm", "Dora O'Hara", "CallalorSjhm", "13800000001", "CallalorLxdz", "6 King's Road", "CallalorYn", "n")).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorShdz where CallalorXm=@p0 and CallalorLxdz=@p1", "Dora O'Hara", "6 King's Road"));
            Assert.Contains("-6 King's Road</td>", site.Get("member/?CallalorKenbest=shdz").Body);

            // A top-up with the amount left empty is refused as not a number and makes no order.
            long orders = site.Count("select count(*) from Synedex_CallalorDdgl");
            // Posted straight with Site.Pairs to Action=ok, without a form page; an empty amount
            // is refused as 仅限数字 and no order row is added.
            Assert.Contains("仅限数字", site.Post("member/?Action=ok", Site.Pairs("CallalorKenbest", "zhye", "CallalorType", "czok", "CallalorCzje", "")).Body);
            Assert.Equal(orders, site.Count("select count(*) from Synedex_CallalorDdgl"));
        }

        [Fact]
        public void AccountPagesRefuseAWrongOldPasswordASecondCheckInAndANoteToNobody()
        {
            Register("erin0005");
            string erin = Account("erin0005");
            string page = site.Get("member/?CallalorKenbest=xgmm").Body;
            // A wrong old password fails, and so does a new password whose confirmation differs.
            Assert.Contains("失败", site.Post("member/?action=ok", Site.Fields(page, "CallalorJmm", "not-mine", "CallalorXmm", "newpass1", "CallalorQrmm", "newpass1")).Body);
            Assert.Contains("失败", site.Post("member/?action=ok", Site.Fields(page, "CallalorJmm", "secret1", "CallalorXmm", "newpass1", "CallalorQrmm", "newpass2")).Body);
            // After both failures the hash is still that of the registration password.
            Assert.Equal(Site.Md5("secret1"), site.Scalar("select CallalorMm from Synedex_CallalorHysj where CallalorYh=@p0", erin));

            Assert.Contains("操作成功", site.Get("member/?CallalorKenbest=qdjf").Body);
            long points = site.Count("select CallalorZhjf from Synedex_CallalorHysj where CallalorYh=@p0", erin);
            // A second check-in the same day is refused and leaves the points unchanged.
            Assert.Contains("今天已经签到", site.Get("member/?CallalorKenbest=qdjf").Body);
            Assert.Equal(points, site.Count("select CallalorZhjf from Synedex_CallalorHysj where CallalorYh=@p0", erin));

            page = site.Get("member/?CallalorKenbest=zndx&CallalorType=write").Body;
            // A receiver name that matches no member is refused, and no note is stored for the
            // sender.
            Assert.Contains("接收用户错误", site.Post("member/?action=ok", Site.Fields(page, "Dlx", "1", "CallalorXm", "nobody99", "CallalorLr", "hello")).Body);
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorLyzt where CallalorFxr=@p0", erin));
        }

        [Fact]
        public void ProductGoesIntoTheCartAndBecomesAnOrderListedUnderTheMembersOrders()
        {
            // The product column is created only when none exists, so reruns on the shared site
            // reuse it.
            if (site.Count("select count(*) from Synedex_CallalorWzlm where CallalorMs='product'") == 0)
                site.Scalar("insert into Synedex_CallalorWzlm(CallalorLb,CallalorMc,CallalorMs,CallalorYn,CallalorYydh,CallalorSj) values(1,'产品','product','y','cn','y')");
            // The product costs 12.5 per 个 and is attached to the product column via
            // insert…select.
            site.Scalar("insert into Synedex_CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorYhj,CallalorBjdw,CallalorSphh,CallalorYn,CallalorLmh) select 0,CallalorId,'茶杯',12.5,'个','CB-1','y',1 from Synedex_CallalorWzlm where CallalorMs='product'");
            long product = site.Count("select max(CallalorId) from Synedex_CallalorWzLr where CallalorMc='茶杯'");
            Register("frank006");
            string frank = Account("frank006");
            long uid = site.Count("select CallalorId from Synedex_CallalorHysj where CallalorYh=@p0", frank);
            // Adding an address first gives the checkout an address id to pass.
            site.Post("member/?action=ok", Site.Fields(site.Get("member/?CallalorKenbest=shdz&CallalorType=add").Body, "CallalorXm", "Frank", "CallalorLxdz", "3 Lane", "CallalorYn", "y"));
            long address = site.Count("select CallalorId from Synedex_CallalorShdz where CallalorUid=@p0", uid.ToString());

            // The cart form of a product page (label {garlevex:...} cart sample).
            Reply cart = site.Post("default.aspx", new Dictionary<string, string> { { "CallalorSl", "2" }, { "Get", "1" }, { "CallalorDo", "gwcok" }, { "Did", product.ToString() }, { "PcSj", "s" } });
            // The reply's final URL shows the post was sent on to the member cart.
            Assert.EndsWith("member/?CallalorKenbest=gwc", cart.Url.ToString());
            Assert.Contains("茶杯", cart.Body);
            // 2 × 12.5 = 25 is the amount due.
            Assert.Contains("应付总金额：25元", cart.Body);
            // The checkout script reads the checked address radio and otherwise falls back to the
            // element with id Shdz.
            Assert.Contains("location.href='?CallalorKenbest=gwc&CallalorType=jsdd&CallalorShdz='+(document.querySelector('input[name=CallalorShdz]:checked')||document.getElementById('Shdz')).value", cart.Body);

            // Checkout with the address id turns the cart into an order.
            Assert.Contains("操作成功", site.Get("member/?CallalorKenbest=gwc&CallalorType=jsdd&CallalorShdz=" + address).Body);
            string order = (string)site.Scalar("select CallalorDdh from Synedex_CallalorDdgl where CallalorUid=@p0", uid);
            // The order totals 25 and has status 1, type '1' (cart order) and CallalorIsFk='n',
            // which the list shows as 等待付款.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorDdh=@p0 and CallalorDdje=25 and CallalorDdzt=1 and CallalorShdz=@p1 and CallalorDdlx='1' and CallalorIsFk='n'", order, address));
            // One detail row records the product with quantity 2.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorDdMx where CallalorDdh=@p0 and CallalorCp=@p1 and CallalorSl=2", order, product));
            // Checkout empties the member's cart.
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorGwc where CallalorYh=@p0", frank));

            string list = site.Get("member/?CallalorKenbest=ddgl").Body;
            // The order number appears as the text of its own detail link, after a line break.
            Assert.Contains("&CallalorType=list&CallalorDdh=" + order + "\">\n" + order, list);
            Assert.Contains("等待付款", list);
            string detail = site.Get("member/?CallalorKenbest=ddgl&CallalorDdzt=1&CallalorType=list&CallalorDdh=" + order).Body;
            Assert.Contains("应付总金额：25元", detail);
            Assert.Contains("3 Lane", detail);
        }

        [Fact]
        public void ContributionAndDonationArePublishedForReview()
        {
            // Both columns are created only when missing, with CallalorTgYn='y' so members may
            // contribute to them.
            foreach (string ms in new[] { "donation", "donate" })
                if (site.Count("select count(*) from Synedex_CallalorWzlm where CallalorMs=@p0", ms) == 0)
                    site.Scalar("insert into Synedex_CallalorWzlm(CallalorLb,CallalorMc,CallalorMs,CallalorYn,CallalorTgYn,CallalorYydh,CallalorSj) values(1,@p0,@p0,'y','y','cn','y')", ms);
            long donation = site.Count("select CallalorId from Synedex_CallalorWzlm where CallalorMs='donation'");
            long donate = site.Count("select CallalorId from Synedex_CallalorWzlm where CallalorMs='donate'");
            Register("grace007");
            string grace = Account("grace007");

            string page = site.Get("member/?CallalorKenbest=zkfb").Body;
            // The contribution list offers an add link carrying the donation column's id.
            Assert.Contains("?CallalorKenbest=zkfb&CallalorType=add&CallalorDlb=" + donation, page);
            page = site.Get("member/?CallalorKenbest=zkfb&CallalorType=add&CallalorDlb=" + donation).Body;
            // The form is posted as multipart, as its page writes it.
            Assert.Contains("操作成功", site.PostMultipart("member/?action=ok", Site.Fields(page, "CallalorMc", "救助小明", "CallalorYhj", "1000", "CallalorSj", "2026-01-02 10:00:00", "CallalorLr", "<p>说明</p>")).Body);
            // The stored record belongs to the member's account, carries the amount, and waits for
            // review with CallalorYn='n'.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorDlb=@p0 and CallalorMc='救助小明' and CallalorYh=@p1 and CallalorYn='n' and CallalorYhj=1000", donation, grace));
            Assert.Contains("救助小明", site.Get("member/?CallalorKenbest=zkfb&CallalorDlb=" + donation).Body);

            page = site.Get("member/?CallalorKenbest=zwfb&CallalorType=add&CallalorDlb=" + donate).Body;
            // In the goods form, CallalorOne holds the donor name, which the edit form later shows
            // as value="Grace".
            Assert.Contains("操作成功", site.PostMultipart("member/?action=ok", Site.Fields(page, "CallalorMc", "冬衣十件", "CallalorTwo", "10", "CallalorOne", "Grace", "CallalorSj", "2026-01-02 10:00:00")).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorDlb=@p0 and CallalorMc='冬衣十件' and CallalorYh=@p1 and CallalorYn='n'", donate, grace));
            Assert.Contains("冬衣十件", site.Get("member/?CallalorKenbest=zwfb&CallalorDlb=" + donate).Body);

            // A quote in a name saves and reads back in the edit form; another member's record, or one that is not there, does not open.
            page = site.Get("member/?CallalorKenbest=zkfb&CallalorType=add&CallalorDlb=" + donation).Body;
            Assert.Contains("操作成功", site.PostMultipart("member/?action=ok", Site.Fields(page, "CallalorMc", "O'Neil 助学", "CallalorYhj", "500", "CallalorSj", "2026-01-03 10:00:00")).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorDlb=@p0 and CallalorMc=@p1 and CallalorYh=@p2", donation, "O'Neil 助学", grace));
            long contribution = site.Count("select CallalorId from Synedex_CallalorWzLr where CallalorMc=@p0", "O'Neil 助学");
            // The edit form opened by id shows the quoted name intact in its value attribute.
            Assert.Contains("value=\"O'Neil 助学\"", site.Get("member/?CallalorKenbest=zkfb&CallalorType=add&CallalorDlb=" + donation + "&CallalorId=" + contribution).Body);
            long goods = site.Count("select CallalorId from Synedex_CallalorWzLr where CallalorMc='冬衣十件' and CallalorYh=@p0", grace);
            Assert.Contains("value=\"Grace\"", site.Get("member/?CallalorKenbest=zwfb&CallalorType=add&CallalorDlb=" + donate + "&CallalorId=" + goods).Body);
            // The mobile form saves a name with a quote, and updates it.
            page = site.Get("member/?Dhy=m&CallalorKenbest=zkfb&CallalorType=add&CallalorDlb=" + donation).Body;
            Assert.Contains("操作成功", site.PostMultipart("member/?action=ok", Site.Fields(page, "CallalorMc", "O'Neil 手机", "CallalorYhj", "300", "CallalorSj", "2026-01-04 10:00:00")).Body);
            long mobile = site.Count("select CallalorId from Synedex_CallalorWzLr where CallalorMc=@p0 and CallalorYh=@p1", "O'Neil 手机", grace);
            page = site.Get("member/?Dhy=m&CallalorKenbest=zkfb&CallalorType=add&CallalorDlb=" + donation + "&CallalorId=" + mobile).Body;
            // Only the name is changed; the page's other fields are posted back as they stood.
            Assert.Contains("操作成功", site.PostMultipart("member/?action=ok", Site.Fields(page, "CallalorMc", "O'Neil 手机二")).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorId=@p0 and CallalorMc=@p1", mobile, "O'Neil 手机二"));
            // A status filter with a quote stays inside the lists' links and the mobile select's script.
            Assert.Contains("&CallalorWgZt=n%22\">", site.Get("member/?CallalorKenbest=zkfb&CallalorDlb=" + donation + "&CallalorWgZt=n%22").Body);
            Assert.Contains("&CallalorWgZt=n%22'\">", site.Get("member/?Dhy=m&CallalorKenbest=zkfb&CallalorWgZt=n%22").Body);
            Assert.Contains("&CallalorWgZt=n%22\">", site.Get("member/?CallalorKenbest=zwfb&CallalorDlb=" + donate + "&CallalorWgZt=n%22").Body);
            Assert.Contains("&CallalorWgZt=n%22\" class=", site.Get("member/?Dhy=m&CallalorKenbest=zwfb&CallalorDlb=" + donate + "&CallalorWgZt=n%22").Body);
            // Registering henry gives a new jar, so the requests below are made by another member.
            Register("henry008");
            // grace's two records and a nonexistent id all give a 200 reply reading 记录不存在, without
            // either record's data.
            foreach (string other in new[] { "zkfb&CallalorType=add&CallalorDlb=" + donation + "&CallalorId=" + contribution, "zwfb&CallalorType=add&CallalorDlb=" + donate + "&CallalorId=" + goods, "zwfb&CallalorType=add&CallalorDlb=" + donate + "&CallalorId=999999" })
            {
                Reply opened = site.Get("member/?CallalorKenbest=" + other);
                Assert.Equal(200, opened.Status);
                Assert.Contains("记录不存在", opened.Body);
                Assert.DoesNotContain("O'Neil 助学", opened.Body);
                Assert.DoesNotContain("value=\"Grace\"", opened.Body);
            }
            // Another member's batch delete or move leaves the record where it is.
            site.Scalar("insert into Synedex_CallalorWzLb(CallalorMc,CallalorDlb,CallalorYn,CallalorYydh) values('助学',@p0,'y','cn')", donation);
            long study = site.Count("select max(CallalorId) from Synedex_CallalorWzLb where CallalorDlb=@p0", donation);
            foreach (string other in new[] { "&DoChoice=delerecord", "&DoChoice=moveto&CallalorMoveToInput=" + study, "&Dhy=m&DoChoice=delerecord" })
                site.Get("member/?CallalorKenbest=zkfb&CallalorType=donfordoallchoice&CallalorCount=1&CallalorDoRecord1=" + contribution + other);
            // The record still belongs to grace in the donation column with CallalorLb 0, so none
            // of the three had any effect.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorId=@p0 and CallalorYh=@p1 and CallalorLb=0", contribution, grace));

            // The owner moves the goods into a sub-column, then deletes single records and goes back to the list.
            site.Cookies = new CookieContainer();
            // Logging in as grace with a fresh jar makes her the owner for the actions below.
            Login("grace007", "secret1", false);
            // (the sub-column's number is above the goods' own, so no sub-column of the column shares the goods' number)
            site.Scalar("insert into Synedex_CallalorWzLb(CallalorId,CallalorMc,CallalorDlb,CallalorYn,CallalorYydh) select max(ifnull(max(CallalorId),0),@p1)+1,'冬衣',@p0,'y','cn' from Synedex_CallalorWzLb", donate, goods);
            long sub = site.Count("select max(CallalorId) from Synedex_CallalorWzLb where CallalorDlb=@p0", donate);
            Assert.Contains("操作成功", site.Get("member/?CallalorKenbest=zwfb&CallalorType=donfordoallchoice&DoChoice=moveto&CallalorCount=1&CallalorDoRecord1=" + goods + "&CallalorMoveToInput=" + sub).Body);
            // The move keeps CallalorDlb as the donate column and sets CallalorLb to the
            // sub-column.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorId=@p0 and CallalorDlb=@p1 and CallalorLb=@p2", goods, donate, sub));
            Reply deleted = site.Get("member/?CallalorKenbest=zwfb&CallalorType=scwz&CallalorId=" + goods);
            Assert.Equal(200, deleted.Status);
            // Deleting a goods record replies with a script back to the list with an empty Dhy;
            // the contribution delete below returns without Dhy.
            Assert.Contains("location.href='?Dhy=&CallalorKenbest=zwfb'", deleted.Body);
            deleted = site.Get("member/?CallalorKenbest=zkfb&CallalorType=scwz&CallalorId=" + contribution);
            Assert.Equal(200, deleted.Status);
            Assert.Contains("location.href='?CallalorKenbest=zkfb'", deleted.Body);
            // Both records are gone from the table.
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorWzLr where CallalorId in (@p0,@p1)", goods, contribution));
        }

        [Fact]
        public void MobileMemberCentreLogsInEditsAnAddressAndShowsTheCartAndOrders()
        {
            if (site.Count("select count(*) from Synedex_CallalorWzlm where CallalorMs='product'") == 0)
                site.Scalar("insert into Synedex_CallalorWzlm(CallalorLb,CallalorMc,CallalorMs,CallalorYn,CallalorYydh,CallalorSj) values(1,'产品','product','y','cn','y')");
            // A product with stock 5 and a mobile content template, so the mobile product page
            // shows the cart form.
            site.Scalar("insert into Synedex_CallalorWzLr(CallalorLb,CallalorDlb,CallalorMc,CallalorYhj,CallalorBjdw,CallalorSphh,CallalorYn,CallalorLmh,CallalorKcsl,CallalorSjmb,CallalorSj) select 0,CallalorId,'手机茶壶',30,'个','CH-1','y',1,5,'content.html',datetime('now') from Synedex_CallalorWzlm where CallalorMs='product'");
            long product = site.Count("select max(CallalorId) from Synedex_CallalorWzLr where CallalorMc='手机茶壶'");
            site.Cookies = new CookieContainer();
            string page = site.Get("member/?Dhy=m&CallalorKenbest=regone").Body;
            Assert.Contains("注册成功", site.Post("member/?action=ok", Site.Fields(page, "CallalorYhm", "mobi0009", "CallalorPwd", "secret1", "CallalorTwo", "secret1",
                "CallalorXm", "Mobile M", "CallalorEmail", "mobi@member.example", "CallalorYn", "1")).Body);
            long uid = site.Count("select CallalorId from Synedex_CallalorHysj where CallalorUser='mobi0009'");
            // Mobile logout sends the visitor back to the mobile login at ?Dhy=m.
            Assert.Contains("location.href='?Dhy=m'", site.Get("member/?Dhy=m&CallalorKenbest=tcdl").Body);

            // The mobile login form: a wrong password goes back, the right one opens the mobile home and its menu.
            page = site.Get("member/?Dhy=m").Body;
            Assert.Contains("placeholder='请输入登录帐号'", page);
            Assert.Contains("src=\"images/mobjs.js?", page);
            Assert.Equal(200, site.Get("member/images/mobjs.js").Status);    // the header menu's script
            // A wrong password replies 登录失败; the right one answers with a script to the mobile
            // home.
            Assert.Contains("登录失败", site.Post("member/?action=ok", Site.Fields(page, "CallalorYhm", "mobi0009", "CallalorPwd", "wrong-password")).Body);
            Assert.Contains("location.href='?Dhy=m'", site.Post("member/?action=ok", Site.Fields(page, "CallalorYhm", "mobi0009", "CallalorPwd", "secret1")).Body);
            page = site.Get("member/?Dhy=m").Body;
            // The mobile home greets the member by the real name given at registration.
            Assert.Contains("尊敬的 <span>\nMobile M", page);
            Assert.Contains("<a href=\"?Dhy=m&CallalorKenbest=shdz\">", page);

            page = site.Get("member/?Dhy=m&CallalorKenbest=shdz&CallalorType=add").Body;
            site.Post("member/?action=ok", Site.Fields(page, "CallalorXm", "Mo", "CallalorSjhm", "13900000009", "CallalorLxdz", "4 Road", "CallalorYn", "y"));
            long address = site.Count("select CallalorId from Synedex_CallalorShdz where CallalorUid=@p0 and CallalorLxdz='4 Road'", uid);
            // CallalorDoId opens the address just added for editing.
            page = site.Get("member/?Dhy=m&CallalorKenbest=shdz&CallalorType=add&CallalorDoId=" + address).Body;
            Assert.Contains("value=\"4 Road\"", page);
            // Saving the edit sends the visitor back to the mobile address list, and the same row
            // now holds the new street.
            Assert.Contains("location.href='?Dhy=m&CallalorKenbest=shdz'", site.Post("member/?action=ok", Site.Fields(page, "CallalorXm", "Mo", "CallalorSjhm", "13900000009", "CallalorLxdz", "5 Road", "CallalorYn", "y")).Body);
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorShdz where CallalorId=@p0 and CallalorLxdz='5 Road' and CallalorYn='y'", address));
            Assert.Contains("<dl> 5 Road</dl>", site.Get("member/?Dhy=m&CallalorKenbest=shdz").Body);

            // The cart form of the mobile product page lands on the mobile cart.
            Reply added = site.Submit(site.Get("m/?Did=" + product), "name=\"gwcform\"", "CallalorSl", "2");
            // The final URL shows the post was sent on to the mobile cart.
            Assert.EndsWith("member/?Dhy=m&CallalorKenbest=gwc", added.Url.ToString());
            string cart = added.Body;
            Assert.Contains("<span class='cpbt'>手机茶壶</span>", cart);
            // 2 × 30 = 60 is the cart total.
            Assert.Contains("总价：60元", cart);
            Assert.Contains("location.href='?Dhy=m&CallalorKenbest=gwc&CallalorType=jsdd&CallalorShdz='", cart);
            // Mobile checkout sends the member to the mobile order list.
            Assert.Contains("location.href='?Dhy=m&CallalorKenbest=ddgl'", site.Get("member/?Dhy=m&CallalorKenbest=gwc&CallalorType=jsdd&CallalorShdz=" + address).Body);
            // The order is found by its member, its amount of 60 and the chosen address.
            string order = (string)site.Scalar("select CallalorDdh from Synedex_CallalorDdgl where CallalorUid=@p0 and CallalorDdje=60 and CallalorShdz=@p1", uid, address);
            string orders = site.Get("member/?Dhy=m&CallalorKenbest=ddgl").Body;
            Assert.Contains("订单号：" + order, orders);
            // The mobile order list shows the amount with two decimals.
            Assert.Contains("总金额：60.00元", orders);

            // The card name and slogan set on the admin's card screen show on the mobile card page.
            CookieContainer member = site.Cookies;
            site.Cookies = site.AdminCookies("admin");
            Assert.Contains("操作成功", site.Submit("admin/Hdhadmin.aspx?CallalorKenbest=mem&CallalorType=whyk&HdhLx=1", "设置会员卡参数", "CallalorMc", "手机金卡", "CallalorQz", "VIP", "CallalorBy", "欢迎光临").Body);
            site.Cookies = member;
            string card = site.Get("member/?Dhy=m&CallalorKenbest=card").Body;
            // The mobile card page shows the saved card name and slogan.
            Assert.Contains("<h1>手机金卡</h1>", card);
            Assert.Contains("<b >欢迎光临</b>", card);
        }
    }
}
