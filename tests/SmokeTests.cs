using System.IO;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>The site starts behind nginx + fastcgi-mono-server4 and answers static files and pages.</summary>
    public class SmokeTests : IClassFixture<Site>
    {
        private readonly Site site;

        public SmokeTests(Site site) { this.site = site; }

        [Fact]
        public void NginxServesStaticFilesAndHidesConfigAndData()
        {
            File.WriteAllText(Path.Combine(site.Root, "smoke.txt"), "static ok");
            Reply r = site.Get("smoke.txt");
            Assert.Equal(200, r.Status);
            Assert.Equal("static ok", r.Body);
            Assert.Equal(403, site.Get("Web.config").Status);
            Assert.Equal(403, site.Get("Database/Local.config").Status);
        }

        [Fact]
        public void AspNetAnswersThePage()
        {
            // yzm.aspx (class yzm, CtMeThree.cs) draws the captcha image and needs no database.
            Reply r = site.Get("yzm.aspx");
            Assert.NotNull(r.Headers["X-AspNet-Version"]);
            Assert.Equal(200, r.Status);
            Assert.StartsWith("image/", r.Headers["Content-Type"]);
        }
    }
}
