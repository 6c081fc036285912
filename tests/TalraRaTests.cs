using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using AldaRaSub;
using TalraRa;
using TalraRa.HdhPublic;
using TalraRa.PrivaNix;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The domain licence banner of TalraRa's HdhDoDef.HdhRunIsOk.
    /// </summary>
    public class TalraRaTests
    {
        /// <summary>A request on the in-process site whose database is installed.</summary>
        private static void Installed(string path = "default.aspx")
        {
            InProc.Begin(path);
            // Only callers that also lock typeof(InProc) are kept from running AldaRaStart at the
            // same time as this one.
            lock (typeof(InProc))
            {
                HdhDoDef.AldaRaStart();
            }
        }

        [Fact]
        public void RunIsOkAddsTheCdKeyBannerOnAnUnregisteredDomainOnly()
        {
            Installed();
            var Gh = new GetBeltedor();
            Gh.SetValue(AllVar.SysGetPcDir);
            const string page = "<html><body>page</body></html>";

            // On the request InProc.Begin prepared, no banner is added, so the page comes back
            // exactly as given.
            Assert.Equal(page, HdhDoDef.HdhRunIsOk(page, Gh));

            var ctx = new HttpContext(new HostRequest("www.example.com"));
            // The session is attached before the context becomes current, so HdhRunIsOk finds a
            // session on the new request.
            SessionStateUtility.AddHttpSessionStateToContext(ctx, InProc.NewSession());
            HttpContext.Current = ctx;
            string shown = HdhDoDef.HdhRunIsOk(page, Gh);
            // The banner is appended after the page, so the result still starts with the unchanged
            // page.
            Assert.StartsWith(page, shown);
            Assert.Contains("CD-KEY", shown);
        }

        /// <summary>A request sent to another host name than localhost.</summary>
        private sealed class HostRequest : SimpleWorkerRequest
        {
            private readonly string host;

            public HostRequest(string host) : base("default.aspx", "", new StringWriter())
            {
                this.host = host;
            }

            public override string GetServerName() => host;

            public override string GetKnownRequestHeader(int index) => index == HeaderHost ? host : base.GetKnownRequestHeader(index);
        }
    }
}
