using System;
using System.IO;
using AldaRaSub;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The helper rules every part relies on: number and date parsing of bad input, the SQL
    /// filter, prompt output, request trimming, settings and the password hash.
    /// </summary>
    public class AldaRaSubTests
    {
        [Fact]
        public void GetNumTurnsBadInputIntoZero()
        {
            Assert.Equal(0, AldaRaFun.AldaRaGetNum("abc"));
            Assert.Equal(0, AldaRaFun.AldaRaGetNum(""));
            Assert.Equal(0, AldaRaFun.AldaRaGetNum(null));
            Assert.Equal(0, DBNull.Value.AldaRaGetNum());
            Assert.Equal(0, AldaRaFun.AldaRaGetNum("1,2"));
            Assert.Equal(0, AldaRaFun.AldaRaGetNum("99999999999"));
            Assert.Equal(12, AldaRaFun.AldaRaGetNum(" 12 "));
            Assert.Equal(3, ((object)"3.9").AldaRaGetNum());
            Assert.Equal(7, ((object)7L).AldaRaGetNum());
            Assert.Equal(0d, AldaRaFun.AldaRaGetDoubleAll("1.2.3"));
            Assert.Equal(2.5d, ((object)"2.5").AldaRaGetDoubleAll());
            Assert.Equal("", DBNull.Value.AldaRaObjectToString());
        }

        [Fact]
        public void IsDateRejectsImpossibleDates()
        {
            Assert.True(AldaRaFun.AldaRaIsDate("2024-02-29"));
            Assert.False(AldaRaFun.AldaRaIsDate("2023-02-29"));
            Assert.False(AldaRaFun.AldaRaIsDate("abc"));
            Assert.False(AldaRaFun.AldaRaIsDate(null));
        }

        [Theory]
        [InlineData("1 or 1=1")]
        [InlineData("x' or '1'='1")]
        [InlineData("1 union select name from t")]
        [InlineData("1;delete from Synedex_CallalorGlcy")]
        [InlineData("1 and%201=1")]
        [InlineData("<script>alert(1)</script>")]
        public void SafeFilterFlagsInjection(string value)
        {
            Assert.True(websafe.CheckData(value));
        }

        [Theory]
        [InlineData("12,13,14")]
        [InlineData("新闻中心")]
        [InlineData("Tom and Jerry")]
        [InlineData("")]
        public void SafeFilterLetsPlainTextThrough(string value)
        {
            Assert.False(websafe.CheckData(value));
        }

        [Fact]
        public void OutFeiFaStopsOnlyIllegalValues()
        {
            StringWriter output = new StringWriter();
            System.Web.HttpContext ctx = InProc.Begin("admin/x.aspx", null, output);
            websafe.OutFeiFa("25");
            ctx.Response.Flush();
            Assert.Equal("", output.ToString());
            websafe.OutFeiFa("25 or 1=1", "参数错误！");
            ctx.Response.Flush();
            Assert.Contains("alert('参数错误！');history.back();", output.ToString());
        }

        [Fact]
        public void PromptWritesAlertAndRedirectScript()
        {
            StringWriter output = new StringWriter();
            System.Web.HttpContext ctx = InProc.Begin("admin/x.aspx", null, output);
            AldaRaFun.FunTsxx("It's saved", "hdhoa.aspx?a=1&b=2");
            ctx.Response.Flush();
            Assert.Contains("alert('It\\'s saved');location.href='hdhoa.aspx?a=1&b=2';", output.ToString());
        }

        [Fact]
        public void RequestValuesAreTrimmedAndCut()
        {
            InProc.Begin("admin/x.aspx?CallalorMc=%20abcdef%20", "CallalorXm=%20%E5%BC%A0%E4%B8%89%20");
            Assert.Equal("abcdef", AldaRaFun.AldaRaRequest("CallalorMc"));
            Assert.Equal("abc", AldaRaFun.AldaRaRequestSubStr("CallalorMc", 3, 0));
            Assert.Equal("张三", AldaRaFun.AldaRaRequestPost("CallalorXm"));
            Assert.Equal("", AldaRaFun.AldaRaRequest("Missing"));
            Assert.Equal("", AldaRaFun.FunGetSesVal("Missing"));
        }

        [Fact]
        public void SettingsGiveEmptyTextWhenMissing()
        {
            InProc.Begin("admin/x.aspx");
            Assert.Equal("30", AldaRaFun.AldaRaXmlSelfVarGet("MemberSendDays", "configuration", "~/Self.config"));
            Assert.Equal("", AldaRaFun.AldaRaXmlSelfVarGet("NoSuchKey", "configuration", "~/Self.config"));
            Assert.Equal("", AldaRaFun.AldaRaXmlSelfVarGet("MemberSendDays", "configuration", "~/NoSuch.config"));
            Assert.Equal("", AldaRaFun.AldaRaAppVarGet("NoSuchKey"));
        }

        [Fact]
        public void PasswordHashAndCookieCipher()
        {
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", AldaRaFun.AldaRaGetMd5("123456"));
            string code = AldaRaRsa.BeltedorJmEncrypt("admin", "k1");
            Assert.Equal(code, AldaRaRsa.BeltedorJmEncrypt("admin", "k1"));
            Assert.Equal("admin", AldaRaRsa.BeltedorJmDecrypt(code, "k1"));
            Assert.NotEqual("admin", AldaRaRsa.BeltedorJmDecrypt(code, "k2"));
            Assert.Equal("", AldaRaRsa.BeltedorJmDecrypt("not a code at all, 32 chars long", ""));
        }
    }
}
