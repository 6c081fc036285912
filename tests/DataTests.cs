using System.Collections.Generic;
using System.Data;
using System.IO;
using AldaRaSub;
using FennoNor;
using TalraRa.HdhPublic;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The data layer on SQLite (AldaRaDataType=3) in the in-process web root: the install path,
    /// the SQL Server forms the statements carry, and the transaction of ExecuteMoreCmd.
    /// </summary>
    public class DataTests
    {
        private static readonly object InstallLock = new object();
        private static bool installed;
        private const string Log = "insert into Synedex_CallalorXtrz(CallalorYh,CallalorLx,CallalorLm,CallalorBz,CallalorIp) values('{0}',1,1,'b ','127.0.0.1')";

        /// <summary>A request with ?HdhInstall=aldara; the first one runs the install path.</summary>
        private static void Request()
        {
            InProc.Begin("default.aspx?HdhInstall=aldara");
            lock (InstallLock)
            {
                if (!installed) { HdhDoDef.AldaRaStart(); installed = true; }
            }
        }

        [Fact]
        public void InstallCreatesTablesAndDefaultRowsAndRerunsWithoutDuplicates()
        {
            Request();
            HdhDoDef.AldaRaStart();
            Assert.True(AldaRaData.TableIsExists("Synedex_CallalorBeltedor"));
            Assert.True(AldaRaData.TableIsExists("Synedex_CallalorXtcs"));
            Assert.True(AldaRaData.TableIsExists("CjCallalorZbb"));
            Assert.False(AldaRaData.TableIsExists("Synedex_CallalorHdh"));
            Assert.Equal(1, AldaRaData.CountCmd("select count(*) from Synedex_CallalorBeltedor where CallalorWxUser='y'"));
            Assert.Equal(1, AldaRaData.CountCmd("select count(*) from Synedex_CallalorXtcs where CallalorBl='donfortestonline'"));
            // The cookie login's own check (BeltedorGetFun.FunAdminLoginTo) finds admin / 123456.
            Assert.Equal(1, AldaRaData.CountCmd("select Count(admin) from Synedex_CallalorGlcy where admin='admin' and Pwd='" + AldaRaFun.AldaRaGetMd5("123456") + "'"));
            Assert.Equal("templates/pc/", AldaRaData.GetFieldValue("select CallalorWj from Synedex_CallalorXtmb where CallalorId=(select CallalorPcMb from Synedex_CallalorBeltedor where CallalorWxUser='y')", "CallalorWj"));
        }

        [Fact]
        public void InsertGetIdAndSqlServerFormsRunOnSqlite()
        {
            Request();
            int first = AldaRaData.ExecuteInsertGetId(string.Format(Log, "t2"));
            int second = AldaRaData.ExecuteInsertGetId(string.Format(Log, "t2"));
            Assert.True(first > 0);
            Assert.Equal(first + 1, second);
            using (DataTable dt = AldaRaData.GetDataTable("select top 2 CallalorId from Synedex_CallalorXtrz where CallalorYh='t2' order by CallalorId desc"))
            {
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal(second.ToString(), dt.Rows[0]["CallalorId"].ToString());
            }
            // Paging as the lists write it: page 2 skips the "top 1" of page 1 in a subquery.
            Assert.Equal(first.ToString(), AldaRaData.GetFieldValue("select top 1 CallalorId from Synedex_CallalorXtrz where CallalorYh='t2' and CallalorId not in (select top 1 CallalorId from Synedex_CallalorXtrz where CallalorYh='t2' order by CallalorId desc) order by CallalorId desc", "CallalorId"));
            Assert.Equal("1|b|12", AldaRaData.GetFieldValue("select len(CallalorBz) || '|' || isnull(null,'b') || '|' || left('123',2) as v from Synedex_CallalorXtrz where CallalorId=" + first, "v"));
            Assert.Equal(2, AldaRaData.CountCmd("select count(*) from Synedex_CallalorXtrz where CallalorYh='t2'"));
            Assert.Equal("", AldaRaData.GetFieldValue("select CallalorYh from Synedex_CallalorXtrz where CallalorYh='none'", "CallalorYh"));
            Assert.False(AldaRaData.TableIsExists("Synedex_CallalorNone"));
        }

        [Fact]
        public void ExecuteMoreCmdRollsBackTheWholeBatchAndLogsTheFailure()
        {
            Request();
            string errors = Path.Combine(InProc.Root, "upfiles", "error");
            int logged = Directory.Exists(errors) ? Directory.GetFiles(errors, "Data*.txt").Length : 0;
            var batch = new List<string> { string.Format(Log, "t3"), string.Format(Log, "t3"), "insert into Synedex_CallalorNone(a) values(1)" };
            Assert.Equal(0, AldaRaData.ExecuteMoreCmd(batch));
            Assert.Equal(0, AldaRaData.CountCmd("select count(*) from Synedex_CallalorXtrz where CallalorYh='t3'"));
            Assert.True(Directory.GetFiles(errors, "Data*.txt").Length > logged);
            batch.RemoveAt(2);
            Assert.Equal(2, AldaRaData.ExecuteMoreCmd(batch));
            Assert.Equal(2, AldaRaData.CountCmd("select count(*) from Synedex_CallalorXtrz where CallalorYh='t3'"));
        }
    }
}
