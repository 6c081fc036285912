using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// Online payment on the started site: the pay pages under ok/copay and ok/mopay build their
    /// requests to the gateway stand-in (stubs/standin), which issues pay tokens and answers unpaid;
    /// notices are refused when their signature is bad, and mark the order paid (a top-up also
    /// credits the balance) once when a test has made the order paid at the stand-in
    /// (POST /__standin/pay) and signs the notice as the gateway. The payment accounts (CallalorZfsz)
    /// are written in the database: the tree has no admin screen for them. Orders are written as the
    /// member centre's order code (FentaToOrders) writes them; the PC top-up goes through the member's
    /// own balance and order pages.
    /// </summary>
    public class PaymentTests : IClassFixture<Site>
    {
        /// <summary>
        /// Signing keys written into the payment accounts at seeding. Each test signs its notices
        /// with the same constant, so a notice matches only the account it names.
        /// </summary>
        private const string PcKey = "pc-alipay-key", WapKey = "wap-alipay-key", WxKey = "wx-api-key", TenKey = "tenpay-key", CbKey = "chinabank-key";
        private readonly Site site;
        private readonly string standin;
        /// <summary>
        /// Static so the count carries across test instances: xUnit builds a new PaymentTests for
        /// each test but shares one Site among them.
        /// </summary>
        private static int serial;

        /// <summary>
        /// Runs before every test, because xUnit constructs the class per test. The seeding below
        /// is guarded so it happens only once per Site.
        /// </summary>
        public PaymentTests(Site site)
        {
            this.site = site;
            // This first request to the site comes before the database queries and the read of
            // Database/Local.config that follow.
            site.Get("");
            // Sets the three switches these pages check to 'y'. This step is not guarded, so it
            // repeats for each test.
            site.Scalar("update Synedex_CallalorXtcs set CallalorZhi='y' where CallalorBl in ('donformemberyn','donfororderadmin','donforonlinepay')");
            standin = "http://127.0.0.1:" + Regex.Match(File.ReadAllText(Path.Combine(site.Root, "Database", "Local.config")), @"mapi\.alipay\.com=127\.0\.0\.1:(\d+)").Groups[1].Value + "/";
            // The buyer row doubles as the marker that seeding is done. A second test on the same
            // Site skips both statements, so the accounts are not rewritten and the insert does
            // not run again.
            if (site.Count("select count(*) from Synedex_CallalorHysj where CallalorYh='buyer'") == 0)
            {
                // SQLite names the VALUES columns column1 to column5. Each row is matched by pay
                // type (column1) and fills partner, key, account and the extra field. The five
                // keys are bound as @p0 to @p4.
                site.Scalar("update Synedex_CallalorZfsz set CallalorHzz=v.column2,CallalorAqm=v.column3,CallalorZfzh=v.column4,CallalorMs=v.column5 from (values"
                    + "('pczfbjsdz','2088000000000001',@p0,'seller@example.com',''),('zfbsjwzzf','2088000000000002',@p1,'2088000000000002',''),"
                    + "('wechat','wx00000000000001','wx-secret','1900000001',@p2),('sjcft','1900000109',@p3,'',''),('pcwyzx','22294531',@p4,'','')) v where CallalorZflx=v.column1",
                    PcKey, WapKey, WxKey, TenKey, CbKey);
                // The open id stored here is the one WxNotice sends and the unified-order checks
                // expect. The balance starts at 0.
                site.Scalar("insert into Synedex_CallalorHysj(CallalorYh,CallalorUser,CallalorMm,CallalorZhje,CallalorWxh) values('buyer','buyer','e10adc3949ba59abbe56e057f20f883e',0,'oBuyerOpenId0000000000000001')");
            }
        }


        /// <summary>
        /// The tests treat "y" as paid. A missing row or a NULL column converts to an empty string,
        /// which the NotEqual("y") checks also accept.
        /// </summary>
        private string Paid(string order) => Convert.ToString(site.Scalar("select CallalorIsFk from Synedex_CallalorDdgl where CallalorDdh=@p0", order));

        /// <summary>A fresh visitor logs in as the buyer on the member login form.</summary>
        private void LogInBuyer()
        {
            // A new cookie jar drops any earlier session, so the login starts from a fresh
            // visitor.
            site.Cookies = new CookieContainer();
            Assert.Contains("操作成功", site.Post("member/?action=ok", Site.Pairs("CallalorYhm", "buyer", "CallalorPwd", "123456", "CallalorKenbest", "loginok")).Body);
        }

        private double Balance() => Convert.ToDouble(site.Scalar("select CallalorZhje from Synedex_CallalorHysj where CallalorYh='buyer'"));

        /// <summary>An order as FentaToOrders (jsdd) writes it; Ssbk 'zxcz' is a top-up of the member's balance.</summary>
        private string Order(string amount, string ssbk = "")
        {
            // Timestamp to the second plus a two-digit counter. For example, serial 7 gives "…07"
            // and serial 123 gives "…23". Order numbers therefore differ only while fewer than 100
            // are made within one second.
            string ddh = DateTime.Now.ToString("yyyyMMddHHmmss") + (System.Threading.Interlocked.Increment(ref serial) % 100).ToString("00");
            // The amount goes into the SQL as a numeric literal, not a parameter. Status 1,
            // CallalorShdz 0 and CallalorPcsj 'p' are the starting values that later asserts
            // compare against.
            site.Scalar("insert into Synedex_CallalorDdGl(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorUid,CallalorShdz,CallalorDdlx,CallalorPcsj,CallalorSsbk) values(@p0," + amount
                + ",1,(select CallalorId from Synedex_CallalorHysj where CallalorYh='buyer'),0,1,'p',@p1)", ddh, ssbk);
            // Callers use this number as out_trade_no, sp_billno or v_oid in the notices they
            // build.
            return ddh;
        }

        /// <summary>k=v&amp;… of the non-empty parameters other than sign/sign_type, sorted by name.</summary>
        private static string Source(IDictionary<string, string> p) =>
            string.Join("&", p.Where(kv => kv.Key != "sign" && kv.Key != "sign_type" && kv.Value != "").OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + "=" + kv.Value));

        /// <summary>The test's own call that makes the order paid at the stand-in; answers its notify_id and transaction_id.</summary>
        private Dictionary<string, string> MakePaid(string order, string key = "", string partner = "")
        {
            // The key and partner default to empty. Each test passes only the one its gateway's
            // confirmation needs: partner for the two account-id tests, key for the others.
            string body = new WebClient { Encoding = Encoding.UTF8 }.UploadString(standin + "__standin/pay", "order=" + order + "&key=" + key + "&partner=" + partner);
            return Regex.Matches(body, "\"(\\w+)\": \"([^\"]*)\"").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        }

        /// <summary>A GET to an outside host as the host map sends it: to the stand-in, host first.</summary>
        private string Outside(string url) => new WebClient { Encoding = Encoding.UTF8 }.DownloadString(Regex.Replace(url, "^https?://", standin));

        /// <summary>The fields of the first form the page wrote (the pay form).</summary>
        private static Dictionary<string, string> PayForm(string html) =>
            Site.Fields(Regex.Match(html, "<form.*?</form>", RegexOptions.Singleline).Value);

        /// <summary>The browser submitting the page's form to the gateway (through the stand-in).</summary>
        private string SubmitToGateway(string html)
        {
            // Entities such as &amp; are decoded from the action so the URL is the one a browser
            // would follow.
            string action = HttpUtility.HtmlDecode(Regex.Match(html, "<form[^>]*action=['\"]([^'\"]+)['\"]").Groups[1].Value);
            // Only the values are URL-encoded. The keys are the form's own field names and are
            // sent as they are.
            string query = string.Join("&", PayForm(html).Select(kv => kv.Key + "=" + HttpUtility.UrlEncode(kv.Value)));
            return Outside(action + (action.Contains("?") ? "&" : "?") + query);
        }

        /// <summary>
        /// Builds a gateway notice as this test's copy of the signing rule. The sign is MD5 over
        /// Source(p) with the key appended directly, with no separator, so sign_type stays
        /// unsigned.
        /// </summary>
        private Dictionary<string, string> AlipayNotice(string order, string total, string key, string notifyId, string status = "TRADE_SUCCESS", string tradeNo = "2026000001")
        {
            var p = Site.Pairs("out_trade_no", order, "trade_no", tradeNo, "trade_status", status, "total_fee", total, "notify_id", notifyId, "notify_type", "trade_status_sync", "sign_type", "MD5");
            // For example, the source reads
            // "notify_id=…&notify_type=trade_status_sync&out_trade_no=…&total_fee=12.5&trade_no=…&trade_status=TRADE_SUCCESS",
            // followed directly by the key.
            p["sign"] = Site.Md5(Source(p) + key);
            return p;
        }

        /// <summary>
        /// One test covers both ways the PC pay form is reached, the refused path, and the signed
        /// return page.
        /// </summary>
        [Fact]
        public void PcAlipayRequestIsUnpaidUntilAConfirmedSignedNoticeMarksTheOrderPaid()
        {
            string order = Order("12.5");
            // The same order goes through the payRequest page and through the Default page's
            // postback button. Both must produce an identical signed form.
            foreach (string html in new[] { site.Get("ok/copay/pczfbjsdz/payRequest.aspx?order_no=" + order).Body,
                                            site.Submit("ok/copay/pczfbjsdz/Default.aspx?order_no=" + order, "__VIEWSTATE", "BtnAlipayOne", "确认付款").Body })
            {
                var f = PayForm(html);
                Assert.Equal("create_direct_pay_by_user", f["service"]);
                Assert.Equal("2088000000000001", f["partner"]);
                Assert.Equal("12.5", f["total_fee"]);
                // Recomputing the sign over the posted fields, excluding sign and sign_type, shows
                // the page signed exactly what it sent.
                Assert.Equal(Site.Md5(Source(f) + PcKey), f["sign"]);
                Assert.Contains("order " + order + " not paid", SubmitToGateway(html));
            }

            var paid = MakePaid(order, partner: "2088000000000001");
            var notice = AlipayNotice(order, "12.5", PcKey, paid["notify_id"]);
            Assert.Equal("success", site.Post("ok/copay/pczfbjsdz/notify_url.aspx", notice).Body.Trim());
            // CallalorPcsj is still 'p' after a PC notice; the mobile notices in later tests leave
            // 's' instead. The gateway trade number comes from the notice.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorDdh=@p0 and CallalorIsFk='y' and CallalorPcsj='p' and CallalorZfjyh='2026000001'", order));
            // The return page gets the same signed parameters as a query string, the way the
            // browser comes back.
            string back = site.Get("ok/copay/pczfbjsdz/return_url.aspx?" + string.Join("&", notice.Select(kv => kv.Key + "=" + HttpUtility.UrlEncode(kv.Value)))).Body;
            Assert.Contains("支付成功", back);
            Assert.Contains("=ddgl&CallalorType=list&CallalorDdh=" + order, back);
        }

        [Fact]
        public void PcAlipayNoticeUnsignedUnconfirmedUnpaidOrOfAnotherAmountChangesNothingAndATopUpIsCreditedOnce()
        {
            // The member pages below need a logged-in buyer.
            LogInBuyer();
            double before = Balance();
            // The wrong-key notice uses a throwaway order, so the top-up below starts clean.
            Assert.Equal("fail", site.Post("ok/copay/pczfbjsdz/notify_url.aspx", AlipayNotice(Order("12.5"), "12.5", "wrong-key", "x")).Body.Trim());
            // The balance page writes the top-up order and opens it; its pay button goes to the gateway's pay page.
            Reply opened = site.Post("member/?Action=ok", Site.Pairs("CallalorCzje", "45", "CallalorKenbest", "zhye", "CallalorType", "czok"));
            // Reply.Url is the address after redirects, so the new top-up's order number is read
            // from its query.
            string topUp = Regex.Match(opened.Url.Query, @"CallalorDdh=(\d+)").Groups[1].Value;
            string payId = Convert.ToString(site.Scalar("select CallalorPayId from Synedex_CallalorZfsz where CallalorZflx='pczfbjsdz'"));
            // The balance page must offer the PC account's pay id as a choice before the test
            // posts it.
            Assert.Contains("value=\"" + payId + "\" name=\"CallalorZfms\"", opened.Body);
            Reply pay = site.Post("member/?action=ok", Site.Pairs("CallalorZfms", payId, "CallalorKenbest", "ddgl", "CallalorType", "payok", "CallalorDdh", topUp));
            Assert.Equal("45", PayForm(pay.Body)["total_fee"]);
            // Signed right, but the gateway has not confirmed the notify_id: refused.
            Assert.Equal("fail", site.Post("ok/copay/pczfbjsdz/notify_url.aspx", AlipayNotice(topUp, "45", PcKey, "unknown-id")).Body.Trim());
            var paid = MakePaid(topUp, partner: "2088000000000001");
            // A correctly signed, confirmed notice is still answered "success" when the status is
            // WAIT_BUYER_PAY or the amount is 4.5 instead of 45. The asserts below show neither
            // one changes the order or the balance.
            Assert.Equal("success", site.Post("ok/copay/pczfbjsdz/notify_url.aspx", AlipayNotice(topUp, "45", PcKey, paid["notify_id"], "WAIT_BUYER_PAY")).Body.Trim());
            Assert.Equal("success", site.Post("ok/copay/pczfbjsdz/notify_url.aspx", AlipayNotice(topUp, "4.5", PcKey, paid["notify_id"])).Body.Trim());
            Assert.NotEqual("y", Paid(topUp));
            Assert.Equal(before, Balance());
            // The same confirmed notice is sent twice. The balance rises by 45, not 90, so the
            // credit happens once.
            for (int i = 0; i < 2; i++)
                Assert.Equal("success", site.Post("ok/copay/pczfbjsdz/notify_url.aspx", AlipayNotice(topUp, "45", PcKey, paid["notify_id"])).Body.Trim());
            Assert.Equal("y", Paid(topUp));
            Assert.Equal(before + 45, Balance());
            // An unknown order number gets the error page instead of a pay form.
            Assert.Contains("异常订单", site.Get("ok/copay/pczfbjsdz/payRequest.aspx?order_no=nosuchorder").Body);
        }

        [Fact]
        public void MobileTopUpPaidFromTheBalanceIsCreditedBack()
        {
            // The balance pay type is added only when missing, because the Site and its database
            // are shared with the other tests.
            if (site.Count("select count(*) from Synedex_CallalorZfsz where CallalorZflx='zhye'") == 0)
                site.Scalar("insert into Synedex_CallalorZfsz(CallalorZfm,CallalorZflx,CallalorZfms,CallalorYn) values('余额支付','zhye','a','y')");
            LogInBuyer();
            // The balance is fixed at 100 so that the end figure can be compared exactly.
            site.Scalar("update Synedex_CallalorHysj set CallalorZhje=100 where CallalorYh='buyer'");
            Reply opened = site.Submit("member/?Dhy=m&CallalorKenbest=zhye", "账户充值", "CallalorCzje", "45");
            string payId = Convert.ToString(site.Scalar("select CallalorPayId from Synedex_CallalorZfsz where CallalorZflx='zhye'"));
            Assert.Contains("支付成功", site.Submit(opened, "现在就支付", "CallalorZfms", payId).Body);
            // The balance ends at 100, where it started: paying a 45 top-up from the balance
            // leaves no net change.
            Assert.Equal(100, Balance());
        }

        [Fact]
        public void CashOnDeliveryDoesNotCreditATopUpAndPayokKeepsToTheMembersOwnOrders()
        {
            // Both the cash-on-delivery pay type and a second member are created only when missing
            // on the shared Site.
            if (site.Count("select count(*) from Synedex_CallalorZfsz where CallalorZflx='hdfk'") == 0)
                site.Scalar("insert into Synedex_CallalorZfsz(CallalorZfm,CallalorZflx,CallalorZfms,CallalorYn) values('货到付款','hdfk','a','y')");
            if (site.Count("select count(*) from Synedex_CallalorHysj where CallalorYh='payee'") == 0)
                site.Scalar("insert into Synedex_CallalorHysj(CallalorYh,CallalorUser,CallalorMm,CallalorZhje) values('payee','payee','e10adc3949ba59abbe56e057f20f883e',0)");
            // The site's own id for cash on delivery, which the forms below post as CallalorZfms.
            string cod = Convert.ToString(site.Scalar("select CallalorPayId from Synedex_CallalorZfsz where CallalorZflx='hdfk'"));
            LogInBuyer();
            double before = Balance();
            // A top-up on the PC and the mobile balance page, set to cash on delivery: refused, not credited, still to pay.
            string pc = Regex.Match(site.Post("member/?Action=ok", Site.Pairs("CallalorCzje", "45", "CallalorKenbest", "zhye", "CallalorType", "czok")).Url.Query, @"CallalorDdh=(\d+)").Groups[1].Value;
            Assert.Contains("请选择在线支付", site.Post("member/?action=ok", Site.Pairs("CallalorZfms", cod, "CallalorKenbest", "ddgl", "CallalorType", "payok", "CallalorDdh", pc)).Body);
            Reply opened = site.Submit("member/?Dhy=m&CallalorKenbest=zhye", "账户充值", "CallalorCzje", "45");
            Assert.Contains("请选择在线支付", site.Submit(opened, "现在就支付", "CallalorZfms", cod).Body);
            Assert.Equal(before, Balance());
            // Both top-ups, PC and mobile, stay at status 1 and unpaid 'n' after the refusal.
            Assert.Equal(2, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorDdh in (@p0,@p1) and CallalorDdzt=1 and CallalorIsFk='n'", pc, Regex.Match(opened.Url.Query, @"CallalorDdh=(\d+)").Groups[1].Value));
            // An order of goods keeps cash on delivery.
            string order = Order("9.9");
            Assert.Contains("货到付款操作成功", site.Post("member/?action=ok", Site.Pairs("CallalorZfms", cod, "CallalorKenbest", "ddgl", "CallalorType", "payok", "CallalorDdh", order)).Body);
            // Cash on delivery moves a goods order to status 2 and writes 'hdfk' as its
            // transaction number.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorDdh=@p0 and CallalorDdzt=2 and CallalorZfjyh='hdfk'", order));
            // Another member's order number, on the PC and the mobile form: refused, and that order is left as it was.
            string theirs = Order("9.9");
            // Hands the order to the second member, so the buyer posts an order number that is not
            // their own.
            site.Scalar("update Synedex_CallalorDdgl set CallalorUid=(select CallalorId from Synedex_CallalorHysj where CallalorYh='payee') where CallalorDdh=@p0", theirs);
            // Dhy "" is the PC form and "m" is the mobile form. Both get the error page.
            foreach (string dhy in new[] { "", "m" })
                Assert.Contains("异常订单", site.Post("member/?action=ok", Site.Pairs("CallalorZfms", cod, "CallalorShdz", "7", "CallalorKenbest", "ddgl", "CallalorType", "payok", "CallalorDdh", theirs, "Dhy", dhy)).Body);
            // CallalorShdz is still 0 even though 7 was posted, and the pay type is still NULL or
            // 0. The ifnull covers both.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorDdh=@p0 and CallalorDdzt=1 and CallalorShdz=0 and ifnull(CallalorZffs,0)=0", theirs));
        }

        [Fact]
        public void WapAlipayRequestIsSignedWithTheMobileAccountAndOnlyAConfirmedNoticeMarksTheOrderPaid()
        {
            // The mobile form must carry the same partner in both partner and seller_id, and be
            // signed with the mobile key, not the PC one.
            string order = Order("8.8");
            foreach (string html in new[] { site.Get("ok/mopay/zfbsjwzzf/payRequest.aspx?order_no=" + order).Body,
                                            site.Submit("ok/mopay/zfbsjwzzf/Default.aspx?order_no=" + order, "__VIEWSTATE", "BtnAlipay", "确认付款").Body })
            {
                var f = PayForm(html);
                Assert.Equal("alipay.wap.create.direct.pay.by.user", f["service"]);
                Assert.Equal("2088000000000002", f["partner"]);
                Assert.Equal("2088000000000002", f["seller_id"]);
                Assert.Equal(Site.Md5(Source(f) + WapKey), f["sign"]);
                Assert.Contains("order " + order + " not paid", SubmitToGateway(html));
            }
            // A non-numeric order number such as "1 or 1=1" gets the error page.
            Assert.Contains("异常订单", site.Get("ok/mopay/zfbsjwzzf/payRequest.aspx?order_no=1%20or%201=1").Body);

            // The mobile notice checks with the mobile account: a bad or unconfirmed one is refused, a
            // confirmed one marks the order paid once.
            Assert.Equal("fail", site.Post("ok/mopay/zfbsjwzzf/notify_url.aspx", AlipayNotice(order, "8.8", "wrong-key", "x")).Body.Trim());
            Assert.Equal("fail", site.Post("ok/mopay/zfbsjwzzf/notify_url.aspx", AlipayNotice(order, "8.8", WapKey, "unknown-id")).Body.Trim());
            var paid = MakePaid(order, partner: "2088000000000002");
            // Builds the browser return query for the confirmed notice, signed with whichever key
            // the caller passes.
            Func<string, string> back = key => site.Get("ok/mopay/zfbsjwzzf/return_url.aspx?" + string.Join("&", AlipayNotice(order, "8.8", key, paid["notify_id"]).Select(kv => kv.Key + "=" + HttpUtility.UrlEncode(kv.Value)))).Body;
            // A return with a bad signature shows the failure text and must not mark the order
            // paid; the next line checks that.
            Assert.Contains("验证失败", back("wrong-key"));
            Assert.NotEqual("y", Paid(order));
            for (int i = 0; i < 2; i++)
                Assert.Equal("success", site.Post("ok/mopay/zfbsjwzzf/notify_url.aspx", AlipayNotice(order, "8.8", WapKey, paid["notify_id"])).Body.Trim());
            // Two accepted notices still leave exactly one paid row, now with CallalorPcsj 's'.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorDdh=@p0 and CallalorIsFk='y' and CallalorPcsj='s' and CallalorZfjyh='2026000001'", order));
            // The browser's signed return from the gateway says so and opens the order in the mobile member centre.
            Assert.Contains("支付成功');location.href='/member/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + order + "'", back(WapKey));
        }

        /// <summary>
        /// The notice body the WeChat notify page reads. The sign is MD5 over Source(p) +
        /// "&amp;key=" + key, written in upper-case hex.
        /// </summary>
        private Dictionary<string, string> WxNotice(string order, string fee, string key, string transaction)
        {
            var p = Site.Pairs("return_code", "SUCCESS", "result_code", "SUCCESS", "appid", "wx00000000000001", "mch_id", "1900000001", "nonce_str", "5K8264ILTKCH16CQ2502SI8ZNMTM67VS",
                "openid", "oBuyerOpenId0000000000000001", "trade_type", "JSAPI", "total_fee", fee, "transaction_id", transaction, "out_trade_no", order, "time_end", "20261214120000");
            // For example,
            // "appid=wx00000000000001&mch_id=1900000001&…&transaction_id=…&key=wx-api-key" is
            // hashed and upper-cased.
            p["sign"] = Site.Md5(Source(p) + "&key=" + key).ToUpper();
            return p;
        }

        /// <summary>
        /// Each value is wrapped in CDATA, in the dictionary's own order. Sorting matters only for
        /// the sign, not for the XML.
        /// </summary>
        private static string Xml(IDictionary<string, string> p) =>
            "<xml>" + string.Concat(p.Select(kv => "<" + kv.Key + "><![CDATA[" + kv.Value + "]]></" + kv.Key + ">")) + "</xml>";

        /// <summary>The last unified order that a pay page sent to the gateway for the order.</summary>
        private Dictionary<string, string> UnifiedOrder(string order)
        {
            string sent = Directory.GetFiles(site.StandinDir, "*api.mch.weixin.qq.com_pay_unifiedorder.json").OrderBy(f => f).Select(File.ReadAllText).Last(r => r.Contains(order));
            // The request body is stored inside JSON, so it is unescaped first. The back-reference
            // \1 then pairs each opening tag with its own closing tag.
            return Regex.Matches(Regex.Unescape(sent), @"<(\w+)><!\[CDATA\[(.*?)\]\]></\1>").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        }

        [Fact]
        public void WechatPayFromTheMemberOrderLinkGetsAPrepayIdAndOnlyASignedNoticeMarksTheOrderPaidOnce()
        {
            // A top-up ('zxcz'), so a paid notice must also raise the balance.
            string order = Order("19.9", "zxcz");
            double before = Balance();
            // The member order page's pay link carries no open id: the logged-in member's is taken.
            LogInBuyer();
            Reply page = site.Get("ok/mopay/wechat/payRequest.aspx?order_no=" + order + "&product_name=" + order + "&order_price=19.9&remarkexplain=" + order);
            Assert.Contains(order, page.Body);
            Assert.Contains("\"package\": \"prepay_id=wx", page.Body);
            var req = UnifiedOrder(order);
            // The unified order carries the amount in fen: 19.9 × 100 = 1990.
            Assert.Equal("1990", req["total_fee"]);
            // The link carries no open id, so this one shows the page took it from the logged-in
            // buyer's record.
            Assert.Equal("oBuyerOpenId0000000000000001", req["openid"]);
            // The request's sign is checked with the same &key= rule that WxNotice uses.
            Assert.Equal(Site.Md5(Source(req) + "&key=" + WxKey).ToUpper(), req["sign"]);
            // Inside WeChat the pay link carries the member's coded open id (Jms digit + shifted openid).
            site.Cookies = new CookieContainer();
            string other = Order("1");
            // The digit placed in front and the count passed to CharAddCode are both 2.
            string jmh = "2" + TalraRa.AldaRaGetSub.CharAddCode("oBuyerOpenId0000000000000001", 2);
            Assert.Contains("prepay_id=wx", site.Get("ok/mopay/wechat/payRequest.aspx?order_no=" + other + "&Wxh=" + HttpUtility.UrlEncode(jmh)).Body);
            // The unified order for the second order carries the buyer's open id, so the coded Wxh
            // was read back without a login.
            Assert.Equal("oBuyerOpenId0000000000000001", UnifiedOrder(other)["openid"]);

            // A wrong key must not get "success", and the order stays unpaid.
            Assert.DoesNotContain("success", site.Post("ok/mopay/wechat/Notify.aspx", Xml(WxNotice(order, "1990", "wrong-key", "4200000001")), "text/xml").Body);
            Assert.NotEqual("y", Paid(order));
            var paid = MakePaid(order, WxKey);
            for (int i = 0; i < 2; i++)
                Assert.Equal("success", site.Post("ok/mopay/wechat/Notify.aspx", Xml(WxNotice(order, "1990", WxKey, paid["transaction_id"])), "text/xml").Body.Trim());
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorDdgl where CallalorDdh=@p0 and CallalorIsFk='y' and CallalorPcsj='s' and CallalorZfjyh=@p1", order, paid["transaction_id"]));
            // Compared to 6 decimal places, because 0 + 19.9 is a double.
            Assert.Equal(before + 19.9, Balance(), 6);
        }

        /// <summary>
        /// Builds the signed query the Tenpay pages read. The fee is in fen and pay_result "0"
        /// means paid. The sign uses the same &amp;key= upper-case MD5 rule.
        /// </summary>
        private string TenpayQuery(string order, string fee, string key, string result = "0")
        {
            var p = Site.Pairs("ver", "2.0", "charset", "1", "pay_result", result, "transaction_id", "1900000109201412140001", "sp_billno", order, "total_fee", fee, "fee_type", "1", "bargainor_id", "1900000109", "attach", "attach");
            p["sign"] = Site.Md5(Source(p) + "&key=" + key).ToUpper();
            return string.Join("&", p.Select(kv => kv.Key + "=" + HttpUtility.UrlEncode(kv.Value)));
        }

        [Fact]
        public void TenpayWapSendsTheOrderToTheGatewayOnlyASignedPaidNoticeMarksItPaidAndTheMerchantToolsAnswer()
        {
            string order = Order("6", "zxcz");
            double before = Balance();
            Assert.Contains("href=\"payRequest.aspx\"", site.Get("ok/mopay/sjcft/Default.aspx").Body);
            // The pay page takes the gateway's token for the order and sends the buyer to its cashier with it.
            string pay = "ok/mopay/sjcft/payRequest.aspx?order_no=" + order + "&product_name=" + order + "&order_price=6&remarkexplain=" + order;
            // With redirects off, the Location header can be read instead of following it to the
            // outside cashier.
            Assert.StartsWith("https://wap.tenpay.com/cgi-bin/wappayv2.0/wappay_gate.cgi?token_id=", site.Get(pay, follow: false).Headers["Location"]);

            Assert.Equal("fail", site.Get("ok/mopay/sjcft/payNotifyUrl.aspx?" + TenpayQuery(order, "600", "wrong-key")).Body.Trim());
            // Correctly signed, but pay_result "1" is refused too.
            Assert.Equal("fail", site.Get("ok/mopay/sjcft/payNotifyUrl.aspx?" + TenpayQuery(order, "600", TenKey, "1")).Body.Trim());
            Assert.NotEqual("y", Paid(order));
            // The second paid notice answers "success" again but adds no second credit: the
            // balance rises by 6 only.
            for (int i = 0; i < 2; i++)
                Assert.Equal("success", site.Get("ok/mopay/sjcft/payNotifyUrl.aspx?" + TenpayQuery(order, "600", TenKey)).Body.Trim());
            Assert.Equal("y", Paid(order));
            Assert.Equal(before + 6, Balance());
            Assert.Contains("认证签名失败", site.Get("ok/mopay/sjcft/payCallbackUrl.aspx?" + TenpayQuery(order, "600", "wrong-key")).Body);
            // The return for a top-up goes to the mobile balance page rather than to an order.
            Assert.Contains("支付成功');location.href='/member/?Dhy=m&CallalorKenbest=zhye'", site.Get("ok/mopay/sjcft/payCallbackUrl.aspx?" + TenpayQuery(order, "600", TenKey)).Body);
            // The return of an order lands on that order in the mobile member centre.
            string plain = Order("3");
            // Takes the site-relative order link from the script's location.href.
            string back = Regex.Match(site.Get("ok/mopay/sjcft/payCallbackUrl.aspx?" + TenpayQuery(plain, "300", TenKey)).Body, "location.href='/(member/\\?Dhy=m&CallalorKenbest=ddgl[^']*)'").Groups[1].Value;
            // The order page needs the buyer logged in before it shows the order.
            LogInBuyer();
            Assert.Contains("订单号：</b><span>\n" + plain, site.Get(back).Body);

            // The merchant tools must answer with a page. The refund query answers with its
            // signature or retcode failure text.
            Assert.Contains("验证签名失败或业务错误retcode:", site.Get("ok/mopay/sjcft/refundQuery.aspx").Body);
            Assert.Contains("订单下载成功", site.Get("ok/mopay/sjcft/WapDownloadBill.aspx").Body);
            // The downloaded bill's column header reaches mono.log in the run folder.
            Assert.Contains("trans_time,sp_billno,transaction_id", File.ReadAllText(Path.Combine(site.Run, "mono.log")));
        }

        [Fact]
        public void ChinabankFormIsUnpaidAndOnlyASignedNoticeMarksTheOrderPaidOnce()
        {
            string order = Order("15", "zxcz");
            double before = Balance();
            // The member's PC order page sends every pay type to ok/copay/<type>/payRequest.aspx.
            string html = site.Get("ok/copay/pcwyzx/payRequest.aspx?order_no=" + order + "&product_name=" + order + "&order_price=15&remarkexplain=" + order).Body;
            var f = PayForm(html);
            Assert.Equal("22294531", f["v_mid"]);
            // v_md5info is the upper-case MD5 of amount, money type, order, merchant id and return
            // URL, joined with no separators and followed by the key.
            Assert.Equal(Site.Md5(f["v_amount"] + f["v_moneytype"] + f["v_oid"] + f["v_mid"] + f["v_url"] + CbKey).ToUpper(), f["v_md5info"]);
            Assert.Contains("order " + order + " not paid", new WebClient { Encoding = Encoding.UTF8 }.UploadString(
                Regex.Replace(HttpUtility.HtmlDecode(Regex.Match(html, "action=\"([^\"]+)\"").Groups[1].Value), "^https?://", standin),
                string.Join("&", f.Select(kv => kv.Key + "=" + HttpUtility.UrlEncode(kv.Value)))));

            // v_md5str is the upper-case MD5 of order + status + "15" + "CNY" + key. For example,
            // status "20" hashes order + "2015CNY" + key.
            Func<string, string, Dictionary<string, string>> notice = (status, key) =>
            {
                var p = Site.Pairs("v_oid", order, "v_pstatus", status, "v_pstring", "", "v_pmode", "", "v_amount", "15", "v_moneytype", "CNY");
                p["v_md5str"] = Site.Md5(order + status + "15" + "CNY" + key).ToUpper();
                return p;
            };
            // The background notice page answers "error" to a bad signature. The browser's Receive
            // page shows a check failure instead.
            Assert.Equal("error", site.Post("ok/copay/pcwyzx/AutoReceive.aspx", notice("20", "wrong-key")).Body.Trim());
            Assert.Contains("校验失败", site.Post("ok/copay/pcwyzx/Receive.aspx", notice("20", "wrong-key")).Body);
            // Status 30 is signed right and answered "ok", yet the next line shows the order stays
            // unpaid.
            Assert.Equal("ok", site.Post("ok/copay/pcwyzx/AutoReceive.aspx", notice("30", CbKey)).Body.Trim());
            Assert.NotEqual("y", Paid(order));

            MakePaid(order, CbKey);
            // Two status-20 notices leave one paid order and a balance raised by 15, not 30.
            for (int i = 0; i < 2; i++)
                Assert.Equal("ok", site.Post("ok/copay/pcwyzx/AutoReceive.aspx", notice("20", CbKey)).Body.Trim());
            Assert.Equal("y", Paid(order));
            Assert.Equal(before + 15, Balance());
            Assert.Contains("支付成功", site.Post("ok/copay/pcwyzx/Receive.aspx", notice("20", CbKey)).Body);
        }
    }
}
