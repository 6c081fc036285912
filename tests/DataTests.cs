/*
 * Checks a fresh-site install through the Site fixture, then the batch data layer in-process. The
 * install test reads back the tables and seed rows the install writes, such as the site address,
 * the admin login, settings, payment types and columns. It also shows that the member page
 * renders. Two tests add member groups and departments through the admin form, which works only if
 * the seeded parents they hang under exist. The last test calls AldaRaData directly, after Request
 * has begun an in-process request and run the install once per process.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using AldaRaSub;
using FennoNor;
using TalraRa.HdhPublic;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The install path on a fresh site (its seeds used through the admin screens that need them),
    /// then the data layer on SQLite (AldaRaDataType=3) in the in-process web root: the transaction
    /// of ExecuteMoreCmd.
    /// </summary>
    public class DataTests : IClassFixture<Site>
    {
        private readonly Site site;
        /// <summary>
        /// Static together with installed, so AldaRaStart runs once per test process even when
        /// several tests call Request at the same time.
        /// </summary>
        private static readonly object InstallLock = new object();
        private static bool installed;
        /// <summary>
        /// A format string for one Synedex_CallalorXtrz row; {0} becomes the CallalorYh value the
        /// batch assertions count by.
        /// </summary>
        private const string Log = "insert into Synedex_CallalorXtrz(CallalorYh,CallalorLx,CallalorLm,CallalorBz,CallalorIp) values('{0}',1,1,'b ','127.0.0.1')";

        public DataTests(Site site)
        {
            this.site = site;
            site.Get("");
        }

        /// <summary>A request with ?HdhInstall=aldara; the first one runs the install path.</summary>
        private static void Request()
        {
            // The in-process request is begun on every call, so the data layer has a request to
            // run in even after the install has already happened.
            InProc.Begin("default.aspx?HdhInstall=aldara");
            lock (InstallLock)
            {
                if (!installed) { HdhDoDef.AldaRaStart(); installed = true; }
            }
        }

        [Fact]
        public void InstallCreatesTablesAndDefaultRowsAndRerunsWithoutDuplicates()
        {
            // This second ?HdhInstall=aldara request is the rerun: the assertions below count
            // exact rows, so any duplicates would make them fail.
            site.Get("?HdhInstall=aldara");
            // Only the two listed tables must exist; Synedex_CallalorHdh must be absent from the
            // concatenation.
            Assert.Equal("CjCallalorZbb,Synedex_CallalorXtcs", site.Scalar("select group_concat(name) from (select name from sqlite_master where name in ('Synedex_CallalorXtcs','CjCallalorZbb','Synedex_CallalorHdh') order by name)"));
            // The site address is the installing request's, without the slash that CallalorSsMl adds.
            Assert.Equal(site.BaseUrl.TrimEnd('/') + "|/", site.Scalar("select CallalorJym||'|'||CallalorSsMl from Synedex_CallalorBeltedor where CallalorWxUser='y'"));
            // The cookie login's own check (BeltedorGetFun.FunAdminLoginTo) finds admin / 123456.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorGlcy where admin='admin' and Pwd=@p0", Site.Md5("123456")));
            // The PC template that the site row points to must be templates/pc/.
            Assert.Equal("templates/pc/", site.Scalar("select CallalorWj from Synedex_CallalorXtmb where CallalorId=(select CallalorPcMb from Synedex_CallalorBeltedor where CallalorWxUser='y')"));
            // The QQ login setting must sit under the root group donfordsfdl, found through that
            // group's id.
            Assert.Equal(1, site.Count("select count(*) from Synedex_CallalorXtsz where CallalorDh='CallalorQqLogin' and CallalorLb=(select CallalorId from Synedex_CallalorXtsz where CallalorDh='donfordsfdl' and CallalorLb=0)"));
            Assert.Equal(4, site.Count("select count(*) from Synedex_CallalorXtsz where CallalorLb=0 and CallalorDh in ('donforhylb','donforhyzb','donforhyqy','donfordsfdl')"));
            // Exactly these five payment types are enabled, listed in alphabetical order.
            Assert.Equal("pcwyzx,pczfbjsdz,sjcft,wechat,zfbsjwzzf", site.Scalar("select group_concat(CallalorZflx) from (select CallalorZflx from Synedex_CallalorZfsz where CallalorYn='y' order by CallalorZflx)"));
            Assert.Equal("sy|xwdt", site.Scalar("select group_concat(CallalorMlm,'|') from Synedex_CallalorWzlm"));
            Assert.Contains("会员登录", site.Get("member/").Body);
        }

        [Fact]
        public void MemberGroupsTakeSeveralRowsUnderTheirSeededParent()
        {
            site.Cookies = site.AdminCookies("admin");
            foreach (string name in new[] { "hylb|普通会员", "hylb|企业会员" })
            {
                // Each entry is type|name; posting with CallalorId 0 and DMbSj addok must add one
                // group of that type.
                Assert.Contains("操作成功", site.Post("admin/Hdhadmin.aspx?admin=ok", new Dictionary<string, string> { { "CallalorKenbest", "mem" }, { "CallalorType", name.Split('|')[0] },
                    { "DMbSj", "addok" }, { "CallalorId", "0" }, { "CallalorMc", name.Split('|')[1] }, { "CallalorYn", "y" }, { "CallalorMrYn", "y" }, { "CallalorSz", "0" }, { "CallalorZdYn", "0" } }).Body);
            }
            // Both groups must land under the seeded donforhylb row.
            Assert.Equal(2, site.Count("select count(*) from Synedex_CallalorXtsz where CallalorMc in ('普通会员','企业会员') and CallalorLb=(select CallalorId from Synedex_CallalorXtsz where CallalorDh='donforhylb')"));
        }

        [Fact]
        public void DepartmentsGetTheirOwnCodesUnderTheSeededRoot()
        {
            site.Cookies = site.AdminCookies("admin");
            // Each entry is parent code|name: an empty code puts the unit at root level, and 101
            // puts 华东组 under the unit coded 101.
            foreach (string unit in new[] { "|销售部", "|技术部", "101|华东组" })
            {
                Assert.Contains("保存处理完成", site.Post("admin/Hdhadmin.aspx?admin=ok", new Dictionary<string, string> { { "CallalorKenbest", "gly" }, { "CallalorType", "bmgl" },
                    { "CallalorThree", "addok" }, { "CallalorId", "0" }, { "CallalorJgbm", "" }, { "CallalorJgsx", "1" }, { "AldaraJgbm", unit.Split('|')[0] }, { "CallalorJgmc", unit.Split('|')[1] } }).Body);
            }
            // Codes follow from the seeded 总公司 at 100: the root units get 101 and 102 in save
            // order, and the child of 101 gets 101100.
            Assert.Equal("100 总公司,101 销售部,101100 华东组,102 技术部", site.Scalar("select group_concat(CallalorJgbm||' '||CallalorJgmc) from (select * from Synedex_CallalorZzjg order by CallalorJgbm)"));
        }

        [Fact]
        public void ExecuteMoreCmdRollsBackTheWholeBatchAndLogsTheFailure()
        {
            Request();
            string errors = Path.Combine(InProc.Root, "upfiles", "error");
            // Existing Data*.txt logs are counted first, so only a newly written file counts; if
            // the folder does not exist yet, the count is 0.
            int logged = Directory.Exists(errors) ? Directory.GetFiles(errors, "Data*.txt").Length : 0;
            // Two valid inserts followed by an insert into Synedex_CallalorNone, which must fail.
            var batch = new List<string> { string.Format(Log, "t3"), string.Format(Log, "t3"), "insert into Synedex_CallalorNone(a) values(1)" };
            // A return of 0 and a count of 0 together show that the two earlier inserts were
            // rolled back, not kept.
            Assert.Equal(0, AldaRaData.ExecuteMoreCmd(batch));
            Assert.Equal(0, AldaRaData.CountCmd("select count(*) from Synedex_CallalorXtrz where CallalorYh='t3'"));
            Assert.True(Directory.GetFiles(errors, "Data*.txt").Length > logged);
            // Without the failing statement, the same two inserts commit and return 2, one per
            // statement; the earlier rollback is why the count is 2 and not 4.
            batch.RemoveAt(2);
            Assert.Equal(2, AldaRaData.ExecuteMoreCmd(batch));
            Assert.Equal(2, AldaRaData.CountCmd("select count(*) from Synedex_CallalorXtrz where CallalorYh='t3'"));
        }
    }
}
