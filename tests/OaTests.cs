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
    /// The OA/CRM back office (issue 8, J56–J65) as the default administrator uses it: the module
    /// pages of admin/hdhoa.aspx (views hdhview/hdhoa/…) and the web methods of webservice/admin*.asmx
    /// their scripts call. The administrator logs in through the admin cookie the code's own cookie
    /// login reads (BeltedorGetFun.FunAdminLoginTo: HdhAdmin/HdhAdminUser + HdhAdminPwd).
    /// </summary>
    public class OaTests : IClassFixture<Site>
    {
        private readonly Site site;

        public OaTests(Site site)
        {
            this.site = site;
            site.Get("");
            site.Cookies = site.AdminCookies("admin");
        }


        /// <summary>A web method as the views' scripts call it: form POST, JSON answer.</summary>
        private JObject Call(string method, params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
            Reply r = site.Post("webservice/" + method, form);
            Assert.True(r.Status == 200, r.ToString());
            return JObject.Parse(r.Body);
        }

        private static void Ok(JObject answer) => Assert.True((bool)answer["success"], answer.ToString());

        /// <summary>The rows a list method (Hdh…Main) gives for page 1.</summary>
        private JArray List(string method, params string[] where)
        {
            JObject r = Call(method, where.Concat(new[] { "beltedorPage", "1", "beltedorSize", "50" }).ToArray());
            Assert.Equal(0, (int)r["code"]);
            return (JArray)r["data"];
        }

        private static JObject Row(JArray rows, string field, string value) =>
            rows.Cast<JObject>().FirstOrDefault(o => (string)o[field] == value);

        /// <summary>Adds a customer and gives its CallalorKhid.</summary>
        private int Customer(string name, string phone)
        {
            Ok(Call("admincustomer.asmx/HdhCustomerSave", "CallalorKhid", "0", "CallalorKhmc", name, "CallalorLxr", "联系人" + phone,
                "CallalorSjh", phone, "CallalorKhjb", "3", "CallalorGjr", "admin"));
            return (int)Row(List("admincustomer.asmx/HdhCustomerMain", "beltedorSsz", name), "CallalorKhmc", name)["CallalorKhid"];
        }

        private int SignOrder(int khid, string lsh)
        {
            Ok(Call("adminsignorder.asmx/HdhSignorderSave", "CallalorQdid", "0", "CallalorKhid", khid.ToString(), "CallalorGjyw", "admin",
                "CallalorQdxm", "网站建设", "CallalorQdlsh", lsh, "CallalorXdrq", "2026-01-05", "CallalorJdrq", "2026-01-12",
                "CallalorQdje", "5000", "CallalorSkjzrq", "2026-02-01"));
            return (int)Row(List("adminsignorder.asmx/HdhSignorderMain"), "qdlsh", lsh)["CallalorQdid"];
        }

        [Fact]
        public void J56_OaShellShowsTheDashboardAndModuleViewsBehindTheLoginAndLicenceCheck()
        {
            Reply r = site.Get("admin/hdhoa.aspx?CallalorKenbest=customer");
            Assert.Equal(200, r.Status);
            Assert.Contains("admincustomer.asmx/HdhCustomerMain", r.Body);
            Assert.Contains("重点客户", r.Body);           // {[garlevex:KhjbOption]} filled from BeltedorKhjb
            Assert.DoesNotContain("{[garlevex:", r.Body);
            Assert.DoesNotContain("高级功能使用需要授权", r.Body); // localhost passes HdhRunIsStop
            Assert.Contains("beltedorKhlx:3", site.Get("admin/hdhoa.aspx?CallalorKenbest=publicseas").Body);

            // No module key: the OA dashboard, one section per OA column (CallalorYymx=2) the column admin made.
            site.Scalar("insert into Synedex_CallalorWzlm(CallalorMc,CallalorMs,CallalorYymx,CallalorYydh) values('客户签单','signorder',2,'cn')");
            Reply board = site.Get("admin/hdhoa.aspx");
            Assert.Contains("hdhoa.aspx?CallalorDalvobex=signorder", board.Body);
            Assert.Contains("签单总数", board.Body);

            site.Cookies = new CookieContainer();
            Assert.Contains("没有操作当前功能的权限", site.Get("admin/hdhoa.aspx?CallalorKenbest=customer").Body);
            Assert.DoesNotContain("\"count\"", site.Post("webservice/admincustomer.asmx/HdhCustomerMain", new Dictionary<string, string>()).Body);
        }

        [Fact]
        public void J57_CustomerIsAddedEditedSentToThePublicPoolGrabbedAndDeleted()
        {
            int khid = Customer("客户J57", "13900000057");
            Assert.Contains("客户J57", site.Get("admin/hdhoa.aspx?CallalorKenbest=customer&CallalorType=add&CallalorKhid=" + khid).Body);
            Ok(Call("admincustomer.asmx/HdhCustomerSave", "CallalorKhid", khid.ToString(), "CallalorKhmc", "客户J57改", "CallalorLxr", "联系人",
                "CallalorSjh", "13900000057", "CallalorKhjb", "4"));
            Assert.Equal("重点客户", (string)Row(List("admincustomer.asmx/HdhCustomerMain"), "CallalorKhid", khid.ToString())["客户级别"]);

            Ok(Call("admincustomer.asmx/HdhAllotOut", "CallalorKhid", khid.ToString()));
            Assert.NotNull(Row(List("admincustomer.asmx/HdhCustomerMain", "beltedorKhlx", "3"), "CallalorKhid", khid.ToString()));
            Ok(Call("admincustomer.asmx/HdhCustomerGrab", "CallalorKhid", khid.ToString()));
            Assert.False((bool)Call("admincustomer.asmx/HdhCustomerGrab", "CallalorKhid", khid.ToString())["success"]); // has a follower now

            Ok(Call("admincustomer.asmx/HdhCustomerDelete", "CallalorKhid", khid.ToString()));
            Assert.Null(Row(List("admincustomer.asmx/HdhCustomerMain", "beltedorKhlx", "3"), "CallalorKhid", khid.ToString()));
        }

        [Fact]
        public void J58_FollowUpIsSavedAndListedAndOneWithoutCustomerIsRefused()
        {
            int khid = Customer("客户J58", "13900000058");
            Ok(Call("adminfollow.asmx/HdhFollowSave", "CallalorGdid", "0", "CallalorKhid", khid.ToString(), "CallalorGdfs", "1", "CallalorGdjd", "2",
                "CallalorXcgjsj", "2030-01-02T10:00", "CallalorBjsm", "首次电话", "CallalorYwgjr", "admin", "CallalorGjzt", "1"));
            JObject row = Row(List("adminfollow.asmx/HdhFollowMain", "ParaKhid", khid.ToString()), "bjsm", "首次电话");
            Assert.NotNull(row);
            Assert.Equal("客户J58", (string)row["khmc"]);
            Assert.Equal("电话跟进", (string)row["gdfs"]);
            Assert.Contains("adminfollow.asmx/HdhFollowMain", site.Get("admin/hdhoa.aspx?CallalorKenbest=follow&ParaKhid=" + khid).Body);

            JObject refused = Call("adminfollow.asmx/HdhFollowSave", "CallalorGdid", "0", "CallalorKhid", "0", "CallalorBjsm", "无客户", "CallalorYwgjr", "admin");
            Assert.False((bool)refused["success"]);
            Assert.Equal("数据录入不完整！", (string)refused["msg"]);
        }

        [Fact]
        public void J59_ContractPageShowsItsViewAndList()
        {
            Reply r = site.Get("admin/hdhoa.aspx?CallalorKenbest=contract");
            Assert.Equal(200, r.Status);
            Assert.Contains("admincontract.asmx/HdhContractMain", r.Body);
            Assert.DoesNotContain("{[garlevex:", r.Body);
            Assert.NotNull(List("admincontract.asmx/HdhContractMain"));
        }

        [Fact]
        public void J60_SignOrderIsSavedShippedAndAudited()
        {
            int qdid = SignOrder(Customer("客户J60", "13900000060"), "QDJ60");
            Ok(Call("adminsignorder.asmx/HdhSendGoods", "CallalorQdid", qdid.ToString(), "CallalorFhzt", "1", "CallalorFhsj", "2026-01-10",
                "CallalorKtgs", "顺丰", "CallalorKtdh", "SF60"));
            Ok(Call("adminsignorder.asmx/HdhSignorderAudit", "CallalorQdid", qdid.ToString(), "CallalorShzt", "7", "CallalorBjsm", "审核通过"));
            JObject row = Row(List("adminsignorder.asmx/HdhSignorderMain"), "qdlsh", "QDJ60");
            Assert.Equal("已发货", (string)row["fhzt"]);
            Assert.Equal("SF60", (string)row["ktdh"]);
            Assert.Equal(7, (int)row["CallalorShzt"]);

            JObject noDate = Call("adminsignorder.asmx/HdhSendGoods", "CallalorQdid", qdid.ToString(), "CallalorFhzt", "1", "CallalorFhsj", "");
            Assert.Equal("发货日期不准确！", (string)noDate["msg"]);
        }

        [Fact]
        public void J61_SignBillLineIsSavedAndListed()
        {
            int qdid = SignOrder(Customer("客户J61", "13900000061"), "QDJ61");
            Ok(Call("adminsignbill.asmx/HdhSignbillSave", "CallalorMxid", "0", "CallalorQdid", qdid.ToString(), "CallalorMxlx", "1", "CallalorMxmc", "服务器J61",
                "CallalorMxxh", "X1", "CallalorMxdw", "台", "CallalorMxdj", "1000", "CallalorGmsl", "2", "CallalorGmzk", "10", "CallalorZje", "2000", "CallalorJfrq", "2026-01-20"));
            JObject row = Row(List("adminsignbill.asmx/HdhSignbillMain"), "mxmc", "服务器J61");
            Assert.Equal("QDJ61", (string)row["qdlsh"]);
            Assert.Equal(2000m, (decimal)row["zje"]);
        }

        [Fact]
        public void J62_FinanceRecordIsSavedAndListed()
        {
            int khid = Customer("客户J62", "13900000062");
            Ok(Call("adminfinance.asmx/HdhFinanceSave", "CallalorCwid", "0", "CallalorKhid", khid.ToString(), "CallalorSzlx", "1", "CallalorSzzt", "1",
                "CallalorSzdh", "SZJ62", "CallalorSzrq", "2026-01-15", "CallalorSzlb", "货款", "CallalorSzmc", "首付款J62", "CallalorSzje", "2000", "CallalorSzfs", "转账", "CallalorGjr", "admin"));
            JObject row = Row(List("adminfinance.asmx/HdhFinanceMain"), "szdh", "SZJ62");
            Assert.Equal("首付款J62", (string)row["szmc"]);
            Assert.Equal("客户J62", (string)row["khmc"]);
        }

        [Fact]
        public void J63_AfterSalesRecordIsSavedAndListed()
        {
            int khid = Customer("客户J63", "13900000063");
            Ok(Call("adminservice.asmx/HdhServiceSave", "CallalorShid", "0", "CallalorKhid", khid.ToString(), "CallalorCpxh", "X63", "CallalorWtfl", "软件",
                "CallalorFgwt", "无法登录J63", "CallalorWtms", "登录报错", "CallalorFgsj", "2026-01-10T10:00", "CallalorClzt", "1", "CallalorYwy", "admin"));
            JObject row = Row(List("adminservice.asmx/HdhServiceMain", "ParaKhid", khid.ToString()), "fgwt", "无法登录J63");
            Assert.Equal("客户J63", (string)row["khmc"]);
            Assert.Equal("待处理", (string)row["clzt"]);
        }

        [Fact]
        public void J64_GoodsCategoryAndGoodsAreSavedAndListedByCategory()
        {
            Reply saved = site.Post("admin/hdhoa.aspx?admin=ok", new Dictionary<string, string> {
                { "CallalorKenbest", "goods" }, { "CallalorType", "category" }, { "CallalorThree", "addok" },
                { "AldaraFlbm", "" }, { "CallalorFlbm", "" }, { "CallalorFlid", "0" }, { "CallalorFlmc", "分类J64" } });
            Assert.Contains("产品分类保存处理完成", saved.Body);
            Reply goods = site.Get("admin/hdhoa.aspx?CallalorKenbest=goods");
            string flid = System.Text.RegularExpressions.Regex.Match(goods.Body, "<option value='(\\d+)' *>分类J64</option>").Groups[1].Value;
            Assert.NotEqual("", flid);

            Ok(Call("admingoods.asmx/HdhGoodsSave", "CallalorCpid", "0", "CallalorFlid", flid, "CallalorCpmc", "服务器J64", "CallalorCpxh", "SJ64",
                "CallalorCpdw", "台", "CallalorKcsl", "10", "CallalorKcyj", "2", "CallalorCbjg", "3000", "CallalorXsjg", "5000"));
            JObject row = Row(List("admingoods.asmx/HdhGoodsMain", "beltedorFlid", flid), "cpmc", "服务器J64");
            Assert.Equal("分类J64", (string)row["cpfl"]);
            Assert.False((bool)Call("admingoods.asmx/HdhGoodsSave", "CallalorCpid", "0", "CallalorFlid", flid, "CallalorCpmc", "服务器J64", "CallalorCpxh", "SJ64")["success"]);
        }

        [Fact]
        public void J65_SampleWithTestAndBoreRecordIsSavedAndListed()
        {
            Ok(Call("adminsample.asmx/BeltedorSampleSave", "CallalorYpid", "0", "CallalorYpmc", "滤芯J65", "CallalorWybh", "WJ65", "CallalorYplx", "原样",
                "CallalorPfxh", "PF65", "CallalorYycw", "A-65", "CallalorRkrq", "2026-01-05"));
            JObject sample = Row(List("adminsample.asmx/BeltedorSampleMain"), "Wybh", "WJ65");
            string ypid = (string)sample["CallalorYpid"];
            Ok(Call("adminsample.asmx/BeltedorSampleCsSave", "CallalorCsid", "0", "CallalorYpid", ypid, "CallalorCsr", "管理员", "CallalorCsrq", "2026-01-06T10:00", "CallalorCsjg", "合格J65"));
            Ok(Call("adminsample.asmx/BeltedorSampleJhSave", "CallalorJhid", "0", "CallalorYpid", ypid, "CallalorJhzt", "1", "CallalorJhr", "管理员", "CallalorJhsj", "2026-01-07T10:00", "CallalorBjsm", "借出J65"));
            Assert.Equal("滤芯J65", (string)Row(List("adminsample.asmx/BeltedorSampleTestMain", "ParaYpid", ypid), "Csjg", "合格J65")["Ypmc"]);
            Assert.Equal("WJ65", (string)Row(List("adminsample.asmx/BeltedorSampleBoreMain", "ParaYpid", ypid), "Bjsm", "借出J65")["Wybh"]);
            Assert.Contains("ParaYpid:" + ypid, site.Get("admin/hdhoa.aspx?CallalorKenbest=sample&CallalorType=ypcs&ParaYpid=" + ypid).Body);
        }

        [Fact]
        public void DemoAccountSeesTheOaButIsRefusedWrites()
        {
            site.Scalar("insert into Synedex_CallalorGlcy(admin,adminuser,admin_qx,admin_xm,Pwd) select 'oademo','oademo',9,'演示',Pwd from Synedex_CallalorGlcy where admin='admin'");
            site.Cookies = site.AdminCookies("oademo");
            Assert.Contains("admincustomer.asmx/HdhCustomerMain", site.Get("admin/hdhoa.aspx?CallalorKenbest=customer").Body);
            Reply r = site.Post("webservice/admincustomer.asmx/HdhCustomerSave", new Dictionary<string, string> { { "CallalorKhmc", "演示客户" }, { "CallalorLxr", "演示" } });
            Assert.Contains("您是演示用户，不可更新数据！", r.Body);
            JObject goods = Call("admingoods.asmx/HdhGoodsSave", "CallalorCpid", "0", "CallalorCpmc", "演示品", "CallalorCpxh", "D1");
            Assert.Equal("没有操作权限，新增产品档案失败 ！", (string)goods["msg"]);
            site.Cookies = site.AdminCookies("admin");
            Assert.Null(Row(List("admincustomer.asmx/HdhCustomerMain", "beltedorSsz", "演示客户"), "CallalorKhmc", "演示客户"));
        }
    }
}
