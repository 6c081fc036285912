using System;
using System.IO;
using AldaRaSub;
using Xunit;

namespace AldaRa.Tests
{
    /// <summary>
    /// The helper rules every part relies on: number and date parsing of bad input, the SQL
    /// filter and prompt output.
    /// </summary>
    public class AldaRaSubTests
    {
        [Fact]
        public void GetNumTurnsEmptyBadOrTooLargeInputIntoZeroAndCutsDecimals()
        {
            Assert.Equal(0, DBNull.Value.AldaRaGetNum());
            Assert.Equal(12, AldaRaFun.AldaRaGetNum(" 12 "));
            Assert.Equal(3, ((object)"3.9").AldaRaGetNum());
            Assert.Equal(0, AldaRaFun.AldaRaGetNum("99999999999"));
            Assert.Equal(0, AldaRaFun.AldaRaGetNum("abc"));
        }

        [Fact]
        public void IsDateRejectsImpossibleDatesAndNull()
        {
            Assert.True(AldaRaFun.AldaRaIsDate("2024-02-29"));
            Assert.False(AldaRaFun.AldaRaIsDate("2023-02-29"));
            Assert.False(AldaRaFun.AldaRaIsDate(null));
        }

        [Fact]
        public void SqlFilterStopsInjectionAndLetsPlainTextThrough()
        {
            StringWriter output = new StringWriter();
            System.Web.HttpContext ctx = InProc.Begin("admin/x.aspx", null, output);
            websafe.OutFeiFa("Tom and Jerry");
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
    }
}
