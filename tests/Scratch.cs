using System; using System.Configuration; using System.Web; using Xunit;
namespace AldaRa.Tests {
public class TPage : System.Web.UI.Page { protected override void OnLoad(EventArgs e){ Response.Write("q="+Request["a"]+",f="+Request.Form["b"]+",s="+(Session!=null)+",cfg="+ConfigurationManager.AppSettings["AldaRaDataType"]+"/"+System.Web.Configuration.WebConfigurationManager.AppSettings["AldaRaDataType"]+"/"+Request.Path+"/"+Request.PhysicalPath+"/"+HttpRuntime.AppDomainAppPath+",map="+Server.MapPath("~/Database/aldara.db")+",ctx="+(HttpContext.Current!=null)); Session["x"]="1"; } }
public class TRedirect : System.Web.UI.Page { protected override void OnLoad(EventArgs e){ Response.Write("before"); Response.Redirect("login.aspx"); } }
public class TEnd : System.Web.UI.Page { protected override void OnLoad(EventArgs e){ Response.Write("ended"); Response.End(); Response.Write("NO"); } }
public class ScratchTests {
 [Fact] public void InProcPage() { var s=InProc.NewSession(); string o=InProc.Run(new TPage(),"admin/t.aspx?a=1","b=%E4%B8%AD&c=2", s); Assert.True(false, o + " | " + HttpContext.Current.Session["x"]); }
 [Fact] public void InProcRedirect() { string o=InProc.Run(new TRedirect(),"admin/t.aspx"); Assert.Equal("", o + "|" + HttpContext.Current.Response.RedirectLocation); }
 [Fact] public void InProcEnd() { string o=InProc.Run(new TEnd(),"admin/t.aspx"); Assert.Equal("", o); }
}}
namespace AldaRa.Tests { public class Scratch2 { [Xunit.Fact] public void Cfg() { string a = System.Configuration.ConfigurationManager.AppSettings["AldaRaDataType"]; string f = System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile; var x = InProc.Root; string b = System.Configuration.ConfigurationManager.AppSettings["AldaRaDataType"]; string w = System.Web.Configuration.WebConfigurationManager.AppSettings["AldaRaDataType"]; Xunit.Assert.True(false, a + "|" + f + "|" + b + "|" + w + "|" + System.AppDomain.CurrentDomain.FriendlyName); } } }
namespace AldaRa.Tests { public class TCfg : System.Web.UI.Page { protected override void OnLoad(EventArgs e){ string r="";
 try { var c = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~"); r += "file=" + c.FilePath + ";has=" + c.HasFile + ";v=" + (c.AppSettings.Settings["AldaRaDataType"]?.Value) + ";"; } catch (Exception x) { r += "EX1 " + x.Message + ";"; }
 try { var sec = System.Web.Configuration.WebConfigurationManager.GetSection("appSettings") as System.Collections.Specialized.NameValueCollection; r += "sec=" + (sec==null?"null":sec.Count.ToString()) + ";"; } catch (Exception x) { r += "EX2 " + x.Message + ";"; }
 try { var sec = System.Web.Configuration.WebConfigurationManager.GetWebApplicationSection("appSettings"); r += "app=" + (sec==null?"null":sec.GetType().Name) + ";"; } catch (Exception x) { r += "EX3 " + x.Message + ";"; }
 Response.Write(r); } }
 public class Scratch3 { [Xunit.Fact] public void C() { Xunit.Assert.True(false, InProc.Run(new TCfg(), "t.aspx")); } } }
