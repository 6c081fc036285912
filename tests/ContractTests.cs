/*
 * Drives the contract admin page and its web service the way an admin client would, then checks
 * page bodies, JSON answers and database rows. The constructor fetches the site and switches to
 * admin cookies. It finds or creates the customer 合同客户 and keeps its id in khid for every test.
 * Save posts the form's full field set, and NewNumber reads the contract number that the add page
 * pre-fills. The tests cover adding, editing, renewing, auditing and deleting contracts, per-role
 * access to the receipt and audit pages, and refusal of a save without a customer.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// Contracts and their renewals (admin/hdhoa.aspx?CallalorKenbest=contract): the forms of
    /// BrimeRix.HdhAdmin.HdhContract post their fields to webservice/admincontract.asmx as their
    /// scripts do, and the answers and the database are read back.
    /// </summary>
    public class ContractTests : IClassFixture<Site>
    {
        /// <summary>
        /// The path already has a query parameter, so every request appends further ones with
        /// "&amp;".
        /// </summary>
        private const string Page = "admin/hdhoa.aspx?CallalorKenbest=contract";
        private readonly Site site;
        private readonly int khid;

        public ContractTests(Site site)
        {
            this.site = site;
            site.Get("");
            site.Cookies = site.AdminCookies("admin");
            // coalesce turns "no such customer" into 0, and max picks one id if several rows share
            // the name. The fixture is shared, so later constructor runs reuse this customer
            // instead of adding another.
            khid = (int)site.Count("select coalesce(max(CallalorKhid),0) from Synedex_CallalorKhxx where CallalorKhmc='合同客户'");
            if (khid == 0)
            {
                // CallalorKhid 0 asks the customer service for a new record. The call's answer is
                // ignored and the id is read back by name.
                site.Call("webservice/admincustomer.asmx/HdhCustomerSave", "CallalorKhid", "0", "CallalorKhmc", "合同客户", "CallalorLxr", "张三", "CallalorSjh", "13900000059", "CallalorGjr", "admin");
                khid = (int)site.Count("select CallalorKhid from Synedex_CallalorKhxx where CallalorKhmc='合同客户'");
            }
        }

        /// <summary>The fields the add/edit form's script posts to HdhContractSave.</summary>
        private JObject Save(string htid, string customer, string name, string number, string amount) =>
            site.Call("webservice/admincontract.asmx/HdhContractSave", "ParaKhid", customer, "CallalorKhid", customer, "CallalorHtid", htid,
                "CallalorKhlxr", (string)site.Scalar("select CallalorYh from Synedex_CallalorHysj where CallalorBdkhid=@p0", khid),
                "CallalorHtfl", "销售", "CallalorHtmc", name, "CallalorHtbh", number, "CallalorQdrq", "2026-01-05", "CallalorKhqdr", "张三",
                "CallalorWfqdr", "管理员", "CallalorSxrq", "2026-01-06", "CallalorDqrq", "2026-12-31", "CallalorHtje", amount, "CallalorYsje", "",
                "CallalorZqje", "", "CallalorDssk", "", "CallalorHtbj", "", "CallalorHtzt", "2", "CallalorShry", "admin", "CallalorShsj", "", "CallalorLrry", "", "CallalorLrsj", "");

        /// <summary>
        /// Each call loads a fresh add page for khid and takes the number from the hdhHtbh input.
        /// If the pattern does not match, Groups[1].Value is an empty string.
        /// </summary>
        private string NewNumber() =>
            Regex.Match(site.Get(Page + "&CallalorType=add&ParaKhid=" + khid).Body, "id='hdhHtbh' required value='(HT\\d+)'").Groups[1].Value;

        [Fact]
        public void ContractsAreAddedCountedEditedAndRenewedAuditedAndDeleted()
        {
            string list = site.Get(Page).Body;
            // The list must name its data service and contain no unreplaced "{[garlevex:" template
            // tags.
            Assert.Contains("admincontract.asmx/HdhContractMain", list);
            Assert.DoesNotContain("{[garlevex:", list);
            // The list's own 新增 (ParaKhid=0): the customer is picked in the page, which then loads its contacts.
            string add = site.Get(Page + "&CallalorType=add&ParaKhid=0").Body;
            Assert.Contains("<td>合同客户</td>", add);
            // The contact login that HdhFollowKhlxr returns for khid must match the value Save
            // sends as CallalorKhlxr.
            Assert.Contains((string)site.Scalar("select CallalorYh from Synedex_CallalorHysj where CallalorBdkhid=@p0", khid),
                site.Call("webservice/adminfollow.asmx/HdhFollowKhlxr", "CallalorKhid", khid.ToString()).ToString());
            Assert.True((bool)Save("0", khid.ToString(), "网站建设合同", NewNumber(), "10000")["success"]);
            Assert.True((bool)Save("0", khid.ToString(), "运维合同", NewNumber(), "3000")["success"]);
            // CallalorHtzs on the customer row is expected to read 2 after the two saves above.
            Assert.Equal(2, site.Count("select CallalorHtzs from Synedex_CallalorKhxx where CallalorKhid=@p0", khid));
            Assert.Contains("&CallalorType=renewal&CallalorHtid=", site.Get(Page).Body);

            // Count is used here to read one id. The contract is found by name so that its saved
            // number can be reused in the edit.
            long htid = site.Count("select CallalorHtid from Synedex_CallalorKhht where CallalorHtmc='网站建设合同'");
            string number = (string)site.Scalar("select CallalorHtbh from Synedex_CallalorKhht where CallalorHtid=@p0", htid);
            // Passing the existing htid and number makes Save an edit rather than an insert. The
            // message is compared exactly.
            Assert.Equal("客户合同修改成功！", (string)Save(htid.ToString(), khid.ToString(), "网站建设合同二期", number, "12000")["msg"]);
            Assert.Contains("网站建设合同二期", site.Get(Page + "&CallalorType=detail&CallalorHtid=" + htid).Body);
            // The amount moves from 10000 to 12000, and the row must show the new value.
            Assert.Equal(12000, site.Count("select CallalorHtje from Synedex_CallalorKhht where CallalorHtid=@p0", htid));
            JObject rows = site.Call("webservice/admincontract.asmx/HdhContractMain", "beltedorPage", "1", "beltedorSize", "20");
            // Page 1 of 20 rows is requested, and the test expects code 0 alongside the renamed
            // contract.
            Assert.Equal(0, (int)rows["code"]);
            Assert.Contains("网站建设合同二期", rows.ToString());

            // The renewal form opens only after a valid last stage: the first signing saved with the contract.
            Assert.Contains("hdhrenewalsave()", site.Get(Page + "&CallalorType=renewal&CallalorHtid=" + htid).Body);
            // CallalorXqid 0 asks for a new renewal of htid, with an end date of 2027-12-31 and an
            // amount of 8000.
            Assert.True((bool)site.Call("webservice/admincontract.asmx/HdhRenewalSave", "ParaKhid", "0", "CallalorXqid", "0", "CallalorHtid", htid.ToString(),
                "CallalorXqjs", "2027-12-31", "CallalorXqje", "8000", "CallalorXqsk", "0", "CallalorKhqdr", "张三", "CallalorWfqdr", "管理员", "CallalorXqbj", "续一年")["success"]);
            // The first renewal is expected to be stored with stage CallalorSqqs '1' and status
            // CallalorXqzt 1. Count yields its id.
            long xqid = site.Count("select CallalorXqid from Synedex_CallalorKhhtxq where CallalorHtid=@p0 and CallalorSqqs='1' and CallalorXqzt=1", htid);
            Assert.Contains("第1次续签", site.Get(Page + "&CallalorType=renewals&ParaKhid=0&CallalorHtid=" + htid).Body);

            // Setting CallalorXqzt to 2 audits the renewal. The query then finds the row only if
            // its status became 2 and the auditor recorded is 管理员.
            Assert.True((bool)site.Call("webservice/admincontract.asmx/HdhRenewalAudit", "CallalorXqid", xqid.ToString(), "CallalorHtid", htid.ToString(), "CallalorXqzt", "2")["success"]);
            Assert.Equal("管理员", (string)site.Scalar("select CallalorShry from Synedex_CallalorKhhtxq where CallalorXqid=@p0 and CallalorXqzt=2", xqid));

            // The delete service is called by GET with a query string and answers JSON carrying
            // "result".
            Assert.Equal("删除成功！", (string)JObject.Parse(site.Get("webservice/admincontract.asmx/HdhContractXqDelete?CallalorXqid=" + xqid).Body)["result"]);
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorKhhtxq where CallalorXqid=@p0", xqid));
        }

        [Fact]
        public void RenewalReceiptAndAuditPagesOpenOnlyForStaffWithTheRight()
        {
            Assert.True((bool)Save("0", khid.ToString(), "到款审核合同", NewNumber(), "6000")["success"]);
            long htid = site.Count("select CallalorHtid from Synedex_CallalorKhht where CallalorHtmc='到款审核合同'");
            Assert.True((bool)site.Call("webservice/admincontract.asmx/HdhRenewalSave", "ParaKhid", "0", "CallalorXqid", "0", "CallalorHtid", htid.ToString(),
                "CallalorXqjs", "2027-12-31", "CallalorXqje", "6000", "CallalorXqsk", "0", "CallalorKhqdr", "张三", "CallalorWfqdr", "管理员", "CallalorXqbj", "")["success"]);
            // This query finds the renewal by stage '1' alone, without a status filter.
            long xqid = site.Count("select CallalorXqid from Synedex_CallalorKhhtxq where CallalorHtid=@p0 and CallalorSqqs='1'", htid);
            string receive = Page + "&CallalorType=receive&CallalorHtid=" + htid, audit = Page + "&CallalorType=renewalaudit&CallalorHtid=" + htid + "&CallalorXqid=" + xqid;
            // Staff of role 4501 hold no contract right, staff of role 4502 the renewal (khhtxq) and audit (khhtsh) rights.
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd,Jsid) select 'ht4501','ht4501',2,'员工',Pwd,4501 from Synedex_CallalorGlcy where admin='admin'");
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd,Jsid) select 'ht4502','ht4502',2,'员工',Pwd,4502 from Synedex_CallalorGlcy where admin='admin'");
            // Role 4502 gets the two rights named in the comment above; role 4501 gets none.
            site.Scalar("insert into Synedex_CallalorGlqx(CallalorGly,CallalorQxm) values('4502','khhtxq'),('4502','khhtsh')");
            try
            {
                // Both pages must show their refusal text to staff of role 4501.
                site.Cookies = site.AdminCookies("ht4501");
                Assert.Contains("您没有续签客户合同的权限！", site.Get(receive).Body);
                Assert.Contains("您没有合同审核的权限！", site.Get(audit).Body);
                site.Cookies = site.AdminCookies("ht4502");
                Assert.Contains("hdhrenewalsave()", site.Get(receive).Body);
                Assert.Contains("admincontract.asmx/HdhRenewalAudit", site.Get(audit).Body);
            }
            finally { site.Cookies = site.AdminCookies("admin"); }
            // Back as admin, the audit page must open again.
            Assert.Contains("admincontract.asmx/HdhRenewalAudit", site.Get(audit).Body);
        }

        [Fact]
        public void ContractSaveRefusesAMissingCustomer()
        {
            // Customer "0" must be refused with this message, and no contract row may be written.
            Assert.Equal("未选择客户", (string)Save("0", "0", "无客户合同", "HT0", "100")["msg"]);
            Assert.Equal(0, site.Count("select count(*) from Synedex_CallalorKhht where CallalorHtmc='无客户合同'"));
        }
    }
}
