/*
 * Drives the OA back office end to end through the shared Site fixture, as the default
 * administrator unless a test switches accounts. Tests call module pages of admin/hdhoa.aspx and
 * the webservice/admin*.asmx methods with name/value pairs, then check JSON answers, page bodies
 * and database rows read back with SQL. The helpers build the prerequisites: Customer adds a
 * customer and finds its id, SignOrder adds an order for it, List fetches page 1 of a list method,
 * Row picks one row from it, and Staff inserts a level-2 account with a role and right codes. Each
 * test uses its own names and numbers (客户57, QD60, …), so rows left by other tests in the same
 * database don't match its lookups.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Net;
using AldaRaSub;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The OA/CRM back office as the default administrator uses it: the module pages of
    /// admin/hdhoa.aspx (views hdhview/hdhoa/…) and the web methods of webservice/admin*.asmx their
    /// scripts call. The administrator logs in through the admin cookie the code's own cookie login
    /// reads (BeltedorGetFun.FunAdminLoginTo: HdhAdmin/HdhAdminUser + HdhAdminPwd).
    /// </summary>
    public class OaTests : IClassFixture<Site>
    {
        /// <summary>
        /// One fixture instance serves every test of the class; its Cookies decide which account
        /// each request runs as.
        /// </summary>
        private readonly Site site;

        public OaTests(Site site)
        {
            this.site = site;
            site.Get("");
            // xUnit builds a new OaTests for every test, so each test starts with the admin
            // cookies even if an earlier test left another account's cookies in the fixture.
            site.Cookies = site.AdminCookies("admin");
        }


        /// <summary>
        /// Casting a missing "success" to bool throws, so a malformed answer also fails. The whole
        /// answer is the assert message, so a failed save shows its msg.
        /// </summary>
        private static void Ok(JObject answer) => Assert.True((bool)answer["success"], answer.ToString());

        /// <summary>The rows a list method (Hdh…Main) gives for page 1.</summary>
        private JArray List(string method, params string[] where)
        {
            // The filter pairs come first and the page pairs last, giving e.g. ["beltedorSsz",
            // name, "beltedorPage", "1", "beltedorSize", "50"]. Only the first 50 rows are ever
            // seen, so an unfiltered lookup finds a row only while it is among them. Any code
            // other than 0 fails the test before "data" is read.
            JObject r = site.Call("webservice/" + method, where.Concat(new[] { "beltedorPage", "1", "beltedorSize", "50" }).ToArray());
            Assert.Equal(0, (int)r["code"]);
            return (JArray)r["data"];
        }

        /// <summary>
        /// Compares the field as a string, so ids must be passed as text (khid.ToString()). Gives
        /// null when no row matches, which tests use to prove a row is gone.
        /// </summary>
        private static JObject Row(JArray rows, string field, string value) =>
            rows.Cast<JObject>().FirstOrDefault(o => (string)o[field] == value);

        /// <summary>Adds a customer and gives its CallalorKhid.</summary>
        private int Customer(string name, string phone)
        {
            // Id 0 adds a new customer, where an existing id would edit it (see the edit test).
            // The phone is also folded into the contact name, so each call gets distinct contact
            // data.
            Ok(site.Call("webservice/admincustomer.asmx/HdhCustomerSave", "CallalorKhid", "0", "CallalorKhmc", name, "CallalorLxr", "联系人" + phone,
                "CallalorSjh", phone, "CallalorKhjb", "3", "CallalorGjr", "admin"));
            // Searches the list by name, then takes the row whose CallalorKhmc equals it exactly.
            // A missing row makes the indexer throw, which fails the calling test; names must
            // therefore be unique across tests.
            return (int)Row(List("admincustomer.asmx/HdhCustomerMain", "beltedorSsz", name), "CallalorKhmc", name)["CallalorKhid"];
        }

        private int SignOrder(int khid, string lsh)
        {
            // Every order gets the same item, dates and amount 5000. Only the serial number lsh
            // tells orders apart.
            Ok(site.Call("webservice/adminsignorder.asmx/HdhSignorderSave", "CallalorQdid", "0", "CallalorKhid", khid.ToString(), "CallalorGjyw", "admin",
                "CallalorQdxm", "网站建设", "CallalorQdlsh", lsh, "CallalorXdrq", "2026-01-05", "CallalorJdrq", "2026-01-12",
                "CallalorQdje", "5000", "CallalorSkjzrq", "2026-02-01"));
            // The list is read unfiltered and matched on its qdlsh field, so lsh must be unique
            // and the order must be among the first 50 rows.
            return (int)Row(List("adminsignorder.asmx/HdhSignorderMain"), "qdlsh", lsh)["CallalorQdid"];
        }

        [Fact]
        public void OaShellShowsTheDashboardAndModuleViewsBehindTheLoginAndLicenceCheck()
        {
            // The customer module page behind the admin cookies; its script must name the list
            // method it loads.
            Reply r = site.Get("admin/hdhoa.aspx?CallalorKenbest=customer");
            Assert.Equal(200, r.Status);
            Assert.Contains("admincustomer.asmx/HdhCustomerMain", r.Body);
            Assert.Contains("重点客户", r.Body);           // {[garlevex:KhjbOption]} filled from BeltedorKhjb
            Assert.DoesNotContain("{[garlevex:", r.Body);
            Assert.DoesNotContain("高级功能使用需要授权", r.Body); // localhost passes HdhRunIsStop
            // The public-pool page hands beltedorKhlx:3 to its list script. The same filter value
            // finds pooled customers in the next test.
            Assert.Contains("beltedorKhlx:3", site.Get("admin/hdhoa.aspx?CallalorKenbest=publicseas").Body);

            // No module key: the OA dashboard, one section per OA column (CallalorYymx=2). The column
            // form opened with lx=2 offers the OA function modules (CallalorGnmk.CallalorMxlx=2).
            string form = site.Get("admin/Hdhadmin.aspx?CallalorKenbest=lmgl&lx=2&CallalorType=add").Body;
            Assert.Contains("<option value='finance'>财务收支</option>", form);
            Assert.DoesNotContain("<option value='news'>", form);
            // Adds two OA columns, customer and finance, by posting the column form with
            // CallalorType=addok. The dashboard below shows one section per column, so these must
            // exist first.
            foreach (string[] column in new[] { new[] { "客户管理", "customer" }, new[] { "财务收支", "finance" } })
                Assert.Contains("操作成功", site.Post("admin/Hdhadmin.aspx?CallalorKenbest=lmgl&lx=2", new Dictionary<string, string> {
                    { "CallalorMc", column[0] }, { "CallalorMs", column[1] }, { "CallalorYn", "y" }, { "CallalorSj", "y" }, { "CallalorHtml", "1" },
                    { "CallalorType", "addok" }, { "CallalorId", "0" }, { "CallalorLb", "0" } }).Body);
            int khid = Customer("客户56", "13900000056");
            // An income dated today for 1000, so the finance series drawn on the dashboard
            // contains that amount.
            Ok(site.Call("webservice/adminfinance.asmx/HdhFinanceSave", "CallalorCwid", "0", "CallalorKhid", khid.ToString(), "CallalorSzlx", "1", "CallalorSzzt", "3",
                "CallalorSzdh", "SZ56", "CallalorSzrq", DateTime.Now.ToString("yyyy-MM-dd"), "CallalorSzmc", "首付款56", "CallalorSzje", "1000", "CallalorGjr", "admin"));
            Reply board = site.Get("admin/hdhoa.aspx");
            Assert.Contains("hdhoa.aspx?CallalorDalvobex=finance", board.Body);
            Assert.Contains("客户总数", board.Body);
            Assert.Contains("收支总数", board.Body);
            // Requires exactly twelve comma-separated integers: eleven followed by commas, then
            // one more.
            Assert.Matches("var data = \\[(\\d+,){11}\\d+\\]", board.Body);       // customer trend, one value a month
            // Only asks that 1000 appear somewhere inside the bracketed numbers, whatever other
            // records share the series.
            Assert.Matches("var datafinance = \\[[\\d.,]*1000[\\d.,]*\\]", board.Body);

            // An empty container means no login at all. The page answers with the rights message,
            // and the list method answers without a "count" field.
            site.Cookies = new CookieContainer();
            Assert.Contains("没有操作当前功能的权限", site.Get("admin/hdhoa.aspx?CallalorKenbest=customer").Body);
            Assert.DoesNotContain("\"count\"", site.PostForm("webservice/admincustomer.asmx/HdhCustomerMain").Body);
        }

        [Fact]
        public void CustomerIsAddedEditedSentToThePublicPoolGrabbedAndDeleted()
        {
            int khid = Customer("客户57", "13900000057");
            // Opening the add form with the customer's id fills it with that record.
            Assert.Contains("客户57", site.Get("admin/hdhoa.aspx?CallalorKenbest=customer&CallalorType=add&CallalorKhid=" + khid).Body);
            // Saving with the existing id edits the record. Sending CallalorKhjb 4 must show as
            // 重点客户 in the list's 客户级别 column.
            Ok(site.Call("webservice/admincustomer.asmx/HdhCustomerSave", "CallalorKhid", khid.ToString(), "CallalorKhmc", "客户57改", "CallalorLxr", "联系人",
                "CallalorSjh", "13900000057", "CallalorKhjb", "4"));
            Assert.Equal("重点客户", (string)Row(List("admincustomer.asmx/HdhCustomerMain"), "CallalorKhid", khid.ToString())["客户级别"]);
            // Unbinding the customer's contact keeps the member row.
            string yh = (string)site.Scalar("select CallalorYh from Synedex_CallalorHysj where CallalorBdkhid=@p0", khid);
            // The contact's member row was found by its CallalorBdkhid link to the customer.
            // Unbinding must clear that link to 0 without deleting the row, hence a count of
            // exactly 1.
            Ok(site.Call("webservice/admincustomer.asmx/HdhCustomerUnbind", "CallalorYh", yh));
            Assert.Equal(1L, site.Count("select count(*) from Synedex_CallalorHysj where CallalorYh=@p0 and CallalorBdkhid=0", yh));

            // After HdhAllotOut the customer shows in the list filtered with beltedorKhlx=3.
            Ok(site.Call("webservice/admincustomer.asmx/HdhAllotOut", "CallalorKhid", khid.ToString()));
            Assert.NotNull(Row(List("admincustomer.asmx/HdhCustomerMain", "beltedorKhlx", "3"), "CallalorKhid", khid.ToString()));
            Ok(site.Call("webservice/admincustomer.asmx/HdhCustomerGrab", "CallalorKhid", khid.ToString()));
            // The first grab gave the customer a follower, so the same grab a second time must be
            // refused.
            Assert.False((bool)site.Call("webservice/admincustomer.asmx/HdhCustomerGrab", "CallalorKhid", khid.ToString())["success"]); // has a follower now

            Ok(site.Call("webservice/admincustomer.asmx/HdhCustomerDelete", "CallalorKhid", khid.ToString()));
            // After the delete the customer is missing from that same filtered list.
            Assert.Null(Row(List("admincustomer.asmx/HdhCustomerMain", "beltedorKhlx", "3"), "CallalorKhid", khid.ToString()));
        }

        [Fact]
        public void FollowUpIsSavedAndListedAndOneWithoutCustomerIsRefused()
        {
            int khid = Customer("客户58", "13900000058");
            // Gdfs 1 must come back as 电话跟进 in the list's gdfs column. The next-follow time
            // 2030-01-02 is the only 2030 date in the record.
            Ok(site.Call("webservice/adminfollow.asmx/HdhFollowSave", "CallalorGdid", "0", "CallalorKhid", khid.ToString(), "CallalorGdfs", "1", "CallalorGdjd", "2",
                "CallalorXcgjsj", "2030-01-02T10:00", "CallalorBjsm", "首次电话", "CallalorYwgjr", "admin", "CallalorGjzt", "1"));
            JObject row = Row(List("adminfollow.asmx/HdhFollowMain", "ParaKhid", khid.ToString()), "bjsm", "首次电话");
            Assert.NotNull(row);
            Assert.Equal("客户58", (string)row["khmc"]);
            Assert.Equal("电话跟进", (string)row["gdfs"]);
            Assert.Contains("adminfollow.asmx/HdhFollowMain", site.Get("admin/hdhoa.aspx?CallalorKenbest=follow&ParaKhid=" + khid).Body);
            // Search type 0 searches by customer name: the real name finds the record and an
            // unknown name gives an empty list.
            Assert.NotNull(Row(List("adminfollow.asmx/HdhFollowMain", "beltedorSslx", "0", "beltedorSsz", "客户58"), "bjsm", "首次电话"));
            Assert.Empty(List("adminfollow.asmx/HdhFollowMain", "beltedorSslx", "0", "beltedorSsz", "无此客户"));
            // Search type 9 with the single date 2030-01-02 matches only through the record's
            // CallalorXcgjsj, since no other field holds that date.
            Assert.NotNull(Row(List("adminfollow.asmx/HdhFollowMain", "beltedorSslx", "9", "beltedorSsz", "2030-01-02"), "bjsm", "首次电话")); // one date of a range search

            // Customer id 0 is refused with the incomplete-data message, even though a remark and
            // follower are given.
            JObject refused = site.Call("webservice/adminfollow.asmx/HdhFollowSave", "CallalorGdid", "0", "CallalorKhid", "0", "CallalorBjsm", "无客户", "CallalorYwgjr", "admin");
            Assert.False((bool)refused["success"]);
            Assert.Equal("数据录入不完整！", (string)refused["msg"]);
        }

        [Fact]
        public void SignOrderIsSavedShippedAndAudited()
        {
            // Set before the order is saved, because saving writes the audit record.
            site.Scalar("update Synedex_CallalorGlcy set Lxdh='13900000000' where admin='admin'"); // an audit record names the auditor's phone
            int qdid = SignOrder(Customer("客户60", "13900000060"), "QD60");
            // Saving the order must have written exactly one audit record with CallalorShmk 4
            // pointing at it.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorShjl where CallalorShmk=4 and CallalorSsid=@p0", qdid)); // the new order's audit record
            // Ship state 1 must read back as 已发货, with the courier number SF60 kept.
            Ok(site.Call("webservice/adminsignorder.asmx/HdhSendGoods", "CallalorQdid", qdid.ToString(), "CallalorFhzt", "1", "CallalorFhsj", "2026-01-10",
                "CallalorKtgs", "顺丰", "CallalorKtdh", "SF60"));
            // Audit state 7 must be stored as the order's CallalorShzt.
            Ok(site.Call("webservice/adminsignorder.asmx/HdhSignorderAudit", "CallalorQdid", qdid.ToString(), "CallalorShzt", "7", "CallalorBjsm", "审核通过"));
            JObject row = Row(List("adminsignorder.asmx/HdhSignorderMain"), "qdlsh", "QD60");
            Assert.Equal("已发货", (string)row["fhzt"]);
            Assert.Equal("SF60", (string)row["ktdh"]);
            Assert.Equal(7, (int)row["CallalorShzt"]);
            // Staff without the audit right (khqdsh) may add a remark; the state stays.
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd) select 'oa60','oa60',2,'员工',Pwd from Synedex_CallalorGlcy where admin='admin'");
            site.Cookies = site.AdminCookies("oa60");
            // The answer is not checked. The row itself is read below: the remark is saved while
            // the state stays 7 rather than 9.
            site.Call("webservice/adminsignorder.asmx/HdhSignorderAudit", "CallalorQdid", qdid.ToString(), "CallalorShzt", "9", "CallalorBjsm", "员工备注");
            site.Cookies = site.AdminCookies("admin");
            // Count returns the single selected value as a long, so here it reads the state of the
            // one row matching the remark.
            Assert.Equal(7L, site.Count("select CallalorShzt from Synedex_CallalorKhqd where CallalorQdid=@p0 and CallalorBjsm='员工备注'", qdid));

            // An empty ship date is refused with its own message before anything is stored.
            JObject noDate = site.Call("webservice/adminsignorder.asmx/HdhSendGoods", "CallalorQdid", qdid.ToString(), "CallalorFhzt", "1", "CallalorFhsj", "");
            Assert.Equal("发货日期不准确！", (string)noDate["msg"]);
        }

        [Fact]
        public void SignBillLinesAreSavedAndListedPerOrder()
        {
            int khid = Customer("客户61", "13900000061");
            // Two orders for one customer, each given a bill line named after its own id, so a
            // filter leak would show the other order's line.
            int qdid = SignOrder(khid, "QD61"), other = SignOrder(khid, "QD61B");
            foreach (int id in new[] { qdid, other })
                Ok(site.Call("webservice/adminsignbill.asmx/HdhSignbillSave", "CallalorMxid", "0", "CallalorQdid", id.ToString(), "CallalorMxlx", "1", "CallalorMxmc", "服务器61-" + id,
                    "CallalorMxxh", "X1", "CallalorMxdw", "台", "CallalorMxdj", "1000", "CallalorGmsl", "2", "CallalorGmzk", "10", "CallalorZje", "2000", "CallalorJfrq", "2026-01-20"));
            // Read from the unfiltered list by line name. The line must carry its order's serial
            // number and the total 2000 that was sent.
            JObject row = Row(List("adminsignbill.asmx/HdhSignbillMain"), "mxmc", "服务器61-" + qdid);
            Assert.Equal("QD61", (string)row["qdlsh"]);
            Assert.Equal(2000m, (decimal)row["zje"]);

            // The order's 明细 link: the page passes ParaQdid on to the list, which holds that order's lines only.
            Assert.Contains("ParaQdid:" + qdid, site.Get("admin/hdhoa.aspx?CallalorKenbest=signbill&ParaQdid=" + qdid).Body);
            JArray lines = List("adminsignbill.asmx/HdhSignbillMain", "ParaQdid", qdid.ToString());
            // Filtered by ParaQdid, the list holds exactly one line, the one of this order.
            Assert.Equal(new[] { "服务器61-" + qdid }, lines.Select(l => (string)l["mxmc"]).ToArray());
            // Its export (导出, opened with the same ParaQdid, in the HTML format) holds that order's lines only.
            Reply export = site.Submit("admin/hdhoa.aspx?CallalorKenbest=signbill&CallalorType=out&ParaQdid=" + qdid, "checkboxform", "HdhDataOutField", "签单流水号,明细名称", "lx", "1");
            Assert.Contains("服务器61-" + qdid, export.Body);
            // The other order's line must be absent, proving the export uses the page's ParaQdid.
            Assert.DoesNotContain("服务器61-" + other, export.Body);
        }

        [Fact]
        public void FinanceRecordIsSavedAndListed()
        {
            int khid = Customer("客户62", "13900000062");
            Ok(site.Call("webservice/adminfinance.asmx/HdhFinanceSave", "CallalorCwid", "0", "CallalorKhid", khid.ToString(), "CallalorSzlx", "1", "CallalorSzzt", "1",
                "CallalorSzdh", "SZ62", "CallalorSzrq", "2026-01-15", "CallalorSzlb", "货款", "CallalorSzmc", "首付款62", "CallalorSzje", "2000", "CallalorSzfs", "转账", "CallalorGjr", "admin"));
            // The record is found by its serial SZ62 and must carry its name and the customer's
            // name.
            JObject row = Row(List("adminfinance.asmx/HdhFinanceMain"), "szdh", "SZ62");
            Assert.Equal("首付款62", (string)row["szmc"]);
            Assert.Equal("客户62", (string)row["khmc"]);
            // One to deal with today: in this week's list, and found by a range search of that one date.
            Ok(site.Call("webservice/adminfinance.asmx/HdhFinanceSave", "CallalorCwid", "0", "CallalorKhid", khid.ToString(), "CallalorSzlx", "1", "CallalorSzzt", "1",
                "CallalorSzdh", "SZ62W", "CallalorSzrq", "2026-01-15", "CallalorDclrq", DateTime.Today.ToString("yyyy-MM-dd"), "CallalorSzmc", "尾款62", "CallalorSzje", "500", "CallalorGjr", "admin"));
            Assert.NotNull(Row(List("adminfinance.asmx/HdhFinanceMain", "beltedorGllx", "5"), "szdh", "SZ62W"));
            Assert.NotNull(Row(List("adminfinance.asmx/HdhFinanceMain", "beltedorSslx", "13", "beltedorSsz", DateTime.Today.ToString("yyyy-MM-dd")), "szdh", "SZ62W"));
        }

        [Fact]
        public void DeletingAnAuditedIncomeTakesItOffTheCustomerContractAndOrder()
        {
            int khid = Customer("客户收支删", "13900000162");
            // A contract inserted straight into the table with amount and open balance both 5000.
            site.Scalar("insert into Synedex_CallalorKhht(CallalorKhid,CallalorHtmc,CallalorHtje,CallalorZqje) values(@p0,'合同收支删',5000,5000)", khid);
            // Count reads the newest contract id, the row just inserted, as a long.
            long htid = site.Count("select max(CallalorHtid) from Synedex_CallalorKhht");
            int qdid = SignOrder(khid, "QDSZS");
            // An income (Szlx 1) in state 3 for 1000, linked to the customer, the contract and the
            // order.
            Ok(site.Call("webservice/adminfinance.asmx/HdhFinanceSave", "CallalorCwid", "0", "CallalorKhid", khid.ToString(), "CallalorHtid", htid.ToString(), "CallalorQdid", qdid.ToString(),
                "CallalorSzlx", "1", "CallalorSzzt", "3", "CallalorSzdh", "SZSCS", "CallalorSzrq", "2026-01-15", "CallalorSzmc", "收支删", "CallalorSzje", "1000", "CallalorGjr", "admin"));
            // One string of five values: the customer's CallalorYsk, then CallalorYsje and
            // CallalorZqje of the contract, then the same two of the order.
            const string balances = "select (select CallalorYsk from Synedex_CallalorKhxx where CallalorKhid=@p0) || '|' || (select CallalorYsje || '|' || CallalorZqje from Synedex_CallalorKhht where CallalorHtid=@p1)"
                + " || '|' || (select CallalorYsje || '|' || CallalorZqje from Synedex_CallalorKhqd where CallalorQdid=@p2)";
            // Worked: 1000 received; the contract's balance 5000 drops to 4000; the order, saved
            // with amount 5000, likewise shows 1000 received and 4000 open.
            Assert.Equal("1000|1000|4000|1000|4000", site.Scalar(balances, khid, htid, qdid));

            string cwid = (string)Row(List("adminfinance.asmx/HdhFinanceMain"), "szdh", "SZSCS")["CallalorCwid"];
            Ok(site.Call("webservice/adminfinance.asmx/HdhFinanceDelete", "CallalorCwid", cwid));
            // Deleting the income reverses every balance to 0 received and 5000 open, and removes
            // the record.
            Assert.Equal("0|0|5000|0|5000", site.Scalar(balances, khid, htid, qdid));
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorCwsz where CallalorSzdh='SZSCS'"));
        }

        [Fact]
        public void AfterSalesRecordIsSavedAndListed()
        {
            int khid = Customer("客户63", "13900000063");
            // The list's own 新增 (ParaKhid=0): the customer is picked in the page, which then loads its contacts.
            Assert.Contains("<td>客户63</td>", site.Get("admin/hdhoa.aspx?CallalorKenbest=service&CallalorType=add&ParaKhid=0").Body);
            // The contacts method for the customer returns its contact phone.
            Assert.Contains("13900000063", site.Call("webservice/adminfollow.asmx/HdhFollowKhlxr", "CallalorKhid", khid.ToString()).ToString());
            Ok(site.Call("webservice/adminservice.asmx/HdhServiceSave", "CallalorShid", "0", "CallalorKhid", khid.ToString(), "CallalorCpxh", "X63", "CallalorWtfl", "软件",
                "CallalorFgwt", "无法登录63", "CallalorWtms", "登录报错", "CallalorFgsj", "2026-01-10T10:00", "CallalorClzt", "1", "CallalorYwy", "admin"));
            JObject row = Row(List("adminservice.asmx/HdhServiceMain", "ParaKhid", khid.ToString()), "fgwt", "无法登录63");
            Assert.Equal("客户63", (string)row["khmc"]);
            Assert.Equal("待处理", (string)row["clzt"]);
            // Search type 6 is given today's date, not the 2026-01-10 fault time, and still finds
            // the record.
            Assert.NotNull(Row(List("adminservice.asmx/HdhServiceMain", "beltedorSslx", "6", "beltedorSsz", DateTime.Today.ToString("yyyy-MM-dd")), "fgwt", "无法登录63"));

            // Staff following one customer edit that customer's records, not another customer's record
            // sent together with their own customer's id.
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd) select 'oa63','oa63',2,'员工',Pwd from Synedex_CallalorGlcy where admin='admin'");
            // A second customer, then handed to oa63 as follower through CallalorGjr.
            string own = Customer("客户63b", "13900000163").ToString();
            site.Scalar("update Synedex_CallalorKhxx set CallalorGjr='oa63' where CallalorKhid=@p0", own);
            // The first customer's record, id read through Count and made text.
            string other = site.Count("select CallalorShid from Synedex_CallalorKhsh where CallalorFgwt='无法登录63'").ToString();
            site.Cookies = site.AdminCookies("oa63");
            // As its follower, oa63 may add a record for its own customer (ParaKhid and
            // CallalorKhid both own).
            Ok(site.Call("webservice/adminservice.asmx/HdhServiceSave", "ParaKhid", own, "CallalorShid", "0", "CallalorKhid", own, "CallalorFgwt", "员工录入63",
                "CallalorFgsj", "2026-01-11T10:00", "CallalorClzt", "1", "CallalorYwy", "oa63"));
            string mine = site.Count("select CallalorShid from Synedex_CallalorKhsh where CallalorFgwt='员工录入63'").ToString();
            // It may also edit that record by its id, setting 员工处理 and state 2.
            Ok(site.Call("webservice/adminservice.asmx/HdhServiceSave", "ParaKhid", own, "CallalorShid", mine, "CallalorKhid", own, "CallalorFgwt", "员工录入63",
                "CallalorWtms", "员工处理", "CallalorFgsj", "2026-01-11T10:00", "CallalorClzt", "2", "CallalorYwy", "oa63"));
            // The other customer's record id is sent with the own customer's id; this must be
            // refused.
            JObject refused = site.Call("webservice/adminservice.asmx/HdhServiceSave", "ParaKhid", own, "CallalorShid", other, "CallalorKhid", own, "CallalorFgwt", "无法登录63",
                "CallalorWtms", "员工改写", "CallalorFgsj", "2026-01-10T10:00", "CallalorClzt", "2", "CallalorYwy", "oa63");
            site.Cookies = site.AdminCookies("admin");
            Assert.False((bool)refused["success"], refused.ToString());
            // The other record keeps its customer and description, so the refused save wrote
            // nothing.
            Assert.Equal(khid + "|登录报错", site.Scalar("select CallalorKhid||'|'||CallalorWtms from Synedex_CallalorKhsh where CallalorShid=@p0", other));
            Assert.Equal("员工处理", site.Scalar("select CallalorWtms from Synedex_CallalorKhsh where CallalorShid=@p0", mine));
        }

        [Fact]
        public void GoodsCategoryAndGoodsAreSavedAndListedByCategory()
        {
            // Posts the category form with CallalorThree=addok and id 0, which adds a category
            // named 分类64.
            Reply saved = site.Post("admin/hdhoa.aspx?admin=ok", new Dictionary<string, string> {
                { "CallalorKenbest", "goods" }, { "CallalorType", "category" }, { "CallalorThree", "addok" },
                { "AldaraFlbm", "" }, { "CallalorFlbm", "" }, { "CallalorFlid", "0" }, { "CallalorFlmc", "分类64" } });
            Assert.Contains("产品分类保存处理完成", saved.Body);
            Reply goods = site.Get("admin/hdhoa.aspx?CallalorKenbest=goods");
            // The new category's id is read from the option list of the goods page; an empty match
            // fails the next assert.
            string flid = System.Text.RegularExpressions.Regex.Match(goods.Body, "<option value='(\\d+)' *>分类64</option>").Groups[1].Value;
            Assert.NotEqual("", flid);

            Ok(site.Call("webservice/admingoods.asmx/HdhGoodsSave", "CallalorCpid", "0", "CallalorFlid", flid, "CallalorCpmc", "服务器64", "CallalorCpxh", "S64",
                "CallalorCpdw", "台", "CallalorKcsl", "10", "CallalorKcyj", "2", "CallalorCbjg", "3000", "CallalorXsjg", "5000"));
            // Filtering by beltedorFlid finds the product with its category name in cpfl.
            JObject row = Row(List("admingoods.asmx/HdhGoodsMain", "beltedorFlid", flid), "cpmc", "服务器64");
            Assert.Equal("分类64", (string)row["cpfl"]);
            // Opening the product's edit form preselects its category.
            Assert.Contains("<option value='" + flid + "' selected >", site.Get("admin/hdhoa.aspx?CallalorKenbest=goods&CallalorType=add&CallalorCpid=" + (string)row["CallalorCpid"]).Body);
            // A second product with the same name and model in that category is refused.
            Assert.False((bool)site.Call("webservice/admingoods.asmx/HdhGoodsSave", "CallalorCpid", "0", "CallalorFlid", flid, "CallalorCpmc", "服务器64", "CallalorCpxh", "S64")["success"]);
        }

        [Fact]
        public void SampleWithTestAndBoreRecordIsSavedAndListed()
        {
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleSave", "CallalorYpid", "0", "CallalorYpmc", "滤芯65", "CallalorWybh", "W65", "CallalorYplx", "原样",
                "CallalorPfxh", "PF65", "CallalorYycw", "A-65", "CallalorRkrq", "2026-01-05"));
            JObject sample = Row(List("adminsample.asmx/BeltedorSampleMain"), "Wybh", "W65");
            string ypid = (string)sample["CallalorYpid"];
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleCsSave", "CallalorCsid", "0", "CallalorYpid", ypid, "CallalorCsr", "管理员", "CallalorCsrq", "2026-01-06T10:00", "CallalorCsjg", "合格65"));
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleJhSave", "CallalorJhid", "0", "CallalorYpid", ypid, "CallalorJhzt", "1", "CallalorJhr", "管理员", "CallalorJhsj", "2026-01-07T10:00", "CallalorBjsm", "借出65"));
            // Each sub-list is filtered by ParaYpid and its rows carry the sample's name or
            // number.
            Assert.Equal("滤芯65", (string)Row(List("adminsample.asmx/BeltedorSampleTestMain", "ParaYpid", ypid), "Csjg", "合格65")["Ypmc"]);
            Assert.Equal("W65", (string)Row(List("adminsample.asmx/BeltedorSampleBoreMain", "ParaYpid", ypid), "Bjsm", "借出65")["Wybh"]);
            Assert.Contains("ParaYpid:" + ypid, site.Get("admin/hdhoa.aspx?CallalorKenbest=sample&CallalorType=ypcs&ParaYpid=" + ypid).Body);

            // A second sample tested and lent out at the same times gets records of its own.
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleSave", "CallalorYpid", "0", "CallalorYpmc", "滤芯66", "CallalorWybh", "W66", "CallalorYplx", "原样",
                "CallalorPfxh", "PF66", "CallalorYycw", "A-66", "CallalorRkrq", "2026-01-05"));
            // The second sample's id is read by its own number W66; the Ok checks on its saves are
            // the checks here.
            string ypid2 = (string)Row(List("adminsample.asmx/BeltedorSampleMain"), "Wybh", "W66")["CallalorYpid"];
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleCsSave", "CallalorCsid", "0", "CallalorYpid", ypid2, "CallalorCsr", "管理员", "CallalorCsrq", "2026-01-06T10:00", "CallalorCsjg", "合格66"));
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleJhSave", "CallalorJhid", "0", "CallalorYpid", ypid2, "CallalorJhzt", "1", "CallalorJhr", "管理员", "CallalorJhsj", "2026-01-07T10:00", "CallalorBjsm", "借出66"));
        }

        [Fact]
        public void StorageLocationChildIsSavedUnderItsParent()
        {
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleCcSave", "CallalorMcbh", "仓库65", "CallalorCclx", "1", "CallalorSjbm", ""));
            // The parent's system code, read after saving with an empty CallalorSjbm.
            string parent = (string)site.Scalar("select CallalorXtbm from Synedex_CallalorYpdacc where CallalorMcbh='仓库65'");
            // The 新增子项 link opens the add form with CallalorSjbm; its script posts $('#CallalorSjbm').val().
            string form = site.Get("admin/hdhoa.aspx?CallalorKenbest=sample&CallalorType=ckcw&CallalorThree=add&CallalorSjbm=" + parent).Body;
            // Reads the hidden CallalorSjbm field of the add form, the value its script posts.
            string sjbm = System.Text.RegularExpressions.Regex.Match(form, "value=\"(\\d*)\" name=\"CallalorSjbm\" +Id='CallalorSjbm'").Groups[1].Value;
            Assert.Equal(parent, sjbm);
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleCcSave", "CallalorMcbh", "货架65", "CallalorCclx", "2", "CallalorSjbm", sjbm));
            // Worked: the first child saved under parent code P gets the code P followed by 100.
            Assert.Equal(parent + "100", (string)site.Scalar("select CallalorXtbm from Synedex_CallalorYpdacc where CallalorMcbh='货架65'"));
        }

        [Fact]
        public void StorageLocationFormShowsQuotedValuesWholeAndItsSaveUpdatesTheRow()
        {
            // A name holding both a single and a double quote.
            const string name = "O'Neil \"A\"";
            // CallalorSzdz holds markup, used by the list check at the end.
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleCcSave", "CallalorMcbh", name, "CallalorCclx", "1", "CallalorSjbm", "", "CallalorSzdz", "<b>x</b>"));
            long id = Convert.ToInt64(site.Scalar("select CallalorCcId from Synedex_CallalorYpdacc where CallalorMcbh=@p0", name));
            string form = site.Get("admin/hdhoa.aspx?CallalorKenbest=sample&CallalorType=ckcw&CallalorThree=add&CallalorCcId=" + id).Body;
            // The value sits in a single-quoted attribute; decoding it must give the whole name
            // back, so both quotes are encoded rather than cutting the attribute.
            Assert.Equal(name, WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(form, "id='CallalorMcbh' value='([^']*)'").Groups[1].Value));
            // The edit form's script posts the row's id, so saving it again updates the row.
            Assert.Contains("CallalorCcId:$('#CallalorCcId').val()", form);
            // A parent code with a double quote, escaped for the URL, must come back whole from
            // the double-quoted attribute.
            form = site.Get("admin/hdhoa.aspx?CallalorKenbest=sample&CallalorType=ckcw&CallalorThree=add&CallalorSjbm=" + Uri.EscapeDataString("1\"2")).Body;
            Assert.Equal("1\"2", WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(form, "value=\"([^\"]*)\" name=\"CallalorSjbm\"").Groups[1].Value));
            // The list page must not contain the stored markup as raw tags.
            Assert.DoesNotContain("<b>x</b>", site.Get("admin/hdhoa.aspx?CallalorKenbest=sample&CallalorType=ckcw").Body);
        }

        [Fact]
        public void DemoAccountSeesTheOaButIsRefusedWrites()
        {
            // Level 9 account copying admin's Pwd; it may open the OA module pages.
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd) select 'oademo','oademo',9,'演示',Pwd from Synedex_CallalorGlcy where admin='admin'");
            site.Cookies = site.AdminCookies("oademo");
            Assert.Contains("admincustomer.asmx/HdhCustomerMain", site.Get("admin/hdhoa.aspx?CallalorKenbest=customer").Body);
            // A customer save without id is refused with the demo message.
            Reply r = site.Post("webservice/admincustomer.asmx/HdhCustomerSave", new Dictionary<string, string> { { "CallalorKhmc", "演示客户" }, { "CallalorLxr", "演示" } });
            Assert.Contains("您是演示用户，不可更新数据！", r.Body);
            // A product save is refused with the goods module's own rights message.
            JObject goods = site.Call("webservice/admingoods.asmx/HdhGoodsSave", "CallalorCpid", "0", "CallalorCpmc", "演示品", "CallalorCpxh", "D1");
            Assert.Equal("没有操作权限，新增产品档案失败 ！", (string)goods["msg"]);
            site.Cookies = site.AdminCookies("admin");
            // Back as admin, no 演示客户 row exists, so the refused save stored nothing.
            Assert.Null(Row(List("admincustomer.asmx/HdhCustomerMain", "beltedorSsz", "演示客户"), "CallalorKhmc", "演示客户"));
        }

        /// <summary>A staff member (level 2) of the given role, holding the given role codes.</summary>
        private void Staff(string admin, int role, params string[] codes)
        {
            // Copies admin's Pwd and stores role as Jsid. Each name must be new, since a repeated
            // name adds a second row.
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd,Jsid) select @p0,@p0,2,'员工',Pwd,@p1 from Synedex_CallalorGlcy where admin='admin'", admin, role);
            // Rights are keyed by the role number as text, so every account of that role gets
            // these codes.
            foreach (string code in codes) site.Scalar("insert into Synedex_CallalorGlqx(CallalorGly,CallalorQxm) values(@p0,@p1)", role.ToString(), code);
        }

        [Fact]
        public void SignBillLineDetailOpensForStaffWithASignBillRightOrTheOrdersFollowerOnly()
        {
            int qdid = SignOrder(Customer("客户4503", "13900004503"), "QD4503");
            Ok(site.Call("webservice/adminsignbill.asmx/HdhSignbillSave", "CallalorMxid", "0", "CallalorQdid", qdid.ToString(), "CallalorMxlx", "1", "CallalorMxmc", "明细4503",
                "CallalorMxdw", "台", "CallalorMxdj", "100", "CallalorGmsl", "1", "CallalorGmzk", "10", "CallalorZje", "100", "CallalorJfrq", "2026-01-20"));
            string detail = "admin/hdhoa.aspx?CallalorKenbest=signbill&CallalorType=detail&CallalorMxid=" + (string)Row(List("adminsignbill.asmx/HdhSignbillMain"), "mxmc", "明细4503")["CallalorMxid"];
            // Role 4503 gets no codes; role 4504 holds qdmxck.
            Staff("oa4503", 4503);
            Staff("oa4504", 4504, "qdmxck");
            try
            {
                site.Cookies = site.AdminCookies("oa4503");
                Reply refused = site.Get(detail);
                // Without the right and without following the order, the page refuses and shows
                // none of the line.
                Assert.Contains("没有操作当前功能的权限！", refused.Body);
                Assert.DoesNotContain("明细4503", refused.Body);
                site.Cookies = site.AdminCookies("oa4504");
                Assert.Contains("明细4503", site.Get(detail).Body);
                // Making oa4503 the order's follower (CallalorGjyw) alone opens the detail to it.
                site.Scalar("update Synedex_CallalorKhqd set CallalorGjyw='oa4503' where CallalorQdid=@p0", qdid);
                site.Cookies = site.AdminCookies("oa4503");
                Assert.Contains("明细4503", site.Get(detail).Body);
            }
            finally { site.Cookies = site.AdminCookies("admin"); }
        }

        [Fact]
        public void TestAttachmentIsListedAndItsDeleteLinkNeedsTheTestDeleteRight()
        {
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleSave", "CallalorYpid", "0", "CallalorYpmc", "滤芯4505", "CallalorWybh", "W4505", "CallalorYplx", "原样",
                "CallalorPfxh", "PF4505", "CallalorYycw", "A-4505", "CallalorRkrq", "2026-01-05"));
            string ypid = (string)Row(List("adminsample.asmx/BeltedorSampleMain"), "Wybh", "W4505")["CallalorYpid"];
            Ok(site.Call("webservice/adminsample.asmx/BeltedorSampleCsSave", "CallalorCsid", "0", "CallalorYpid", ypid, "CallalorCsr", "管理员", "CallalorCsrq", "2026-01-06T10:00", "CallalorCsjg", "合格4505"));
            string csid = (string)Row(List("adminsample.asmx/BeltedorSampleTestMain", "ParaYpid", ypid), "Csjg", "合格4505")["CallalorCsid"];
            const string page = "admin/hdhoa.aspx?CallalorKenbest=sample&CallalorType=ypcs&CallalorCsid=";
            Reply form = site.Get(page + csid + "&CallalorThree=addannex");
            // Posts the upload form's own fields from the addannexok form plus one file in
            // CallalorWj; the page must report success.
            Assert.Contains("附件上传成功！", site.PostMultipart("admin/hdhoa.aspx?action=ok", Site.Fields(Site.Form(form, "addannexok")),
                Tuple.Create("CallalorWj", "报告4505.txt", System.Text.Encoding.UTF8.GetBytes("测试报告"))).Body);
            // The stored path is relative to the site root, where the file must now exist.
            string wjdz = (string)site.Scalar("select CallalorWjdz from Synedex_CallalorYpdacsfj where CallalorCsid=@p0", csid);
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(site.Root, wjdz)), wjdz);

            // The test's 详情 lists the attachment with its download and 删除 links.
            string detail = site.Get(page + csid + "&CallalorThree=detail").Body;
            // The 删除 link is a query string on the page; its &amp; entities are decoded before
            // use.
            string delete = "admin/hdhoa.aspx" + System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(detail, "href='(\\?[^']*delfj[^']*)'").Groups[1].Value);
            Assert.Contains("CallalorFjid=", delete);
            // The 下载 link serves the uploaded bytes back unchanged.
            Assert.Contains("测试报告", System.Text.Encoding.UTF8.GetString(site.GetBytes(System.Text.RegularExpressions.Regex.Match(detail, "href='/?([^']*)'>下载").Groups[1].Value)));

            Staff("oa4505", 4505, "csjgck");
            // Both roles may view tests; only 4506 also holds csjgsc.
            Staff("oa4506", 4506, "csjgck", "csjgsc");
            try
            {
                site.Cookies = site.AdminCookies("oa4505");
                // Without csjgsc the delete is refused and the attachment row stays.
                Assert.Contains("权限不够！", site.Get(delete).Body);
                Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorYpdacsfj where CallalorCsid=@p0", csid));
                site.Cookies = site.AdminCookies("oa4506");
                // With csjgsc the same link deletes.
                Assert.Contains("删除成功！", site.Get(delete).Body);
            }
            finally { site.Cookies = site.AdminCookies("admin"); }
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorYpdacsfj where CallalorCsid=@p0", csid));
            // The delete removes both the attachment row and its file on disk.
            Assert.False(System.IO.File.Exists(System.IO.Path.Combine(site.Root, wjdz)), wjdz);
        }
    }
}
