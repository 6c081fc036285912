// Shared test helpers (test tooling, not part of the program).
// Site: the whole site as its users reach it — start.sh runs nginx + fastcgi-mono-server4, the
// stand-ins and a mail catcher over a fresh copy of the web root (its own empty Database folder,
// bin linked to 007_AldaRa/web/bin) on free ports. Use it as a class or collection fixture:
//   public class MyTests : IClassFixture<Site> { public MyTests(Site site) { … site.Get("admin/") … } }
// InProc: runs a page or handler in the test process, with an HttpContext and a session.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace AldaRa.Tests
{
    public sealed class Site : IDisposable
    {
        /// <summary>The repository root (the folder holding AldaRa.slnx).</summary>
        public static readonly string Repo = FindRepo();
        /// <summary>The web root the build fills: 007_AldaRa/web.</summary>
        public static readonly string Web = Path.Combine(Repo, "007_AldaRa", "web");

        /// <summary>This site's own copy of the web root.</summary>
        public readonly string Root;
        /// <summary>Run folder: nginx/mono config and logs, mail/ (maildir), standin/.</summary>
        public readonly string Run;
        public readonly int Port;
        public readonly int SmtpPort;
        public readonly string BaseUrl;
        public CookieContainer Cookies = new CookieContainer();

        public string DbPath => Path.Combine(Root, "Database", "aldara.db");
        public string MailDir => Path.Combine(Run, "mail");
        public string StandinDir => Path.Combine(Run, "standin");

        public Site()
        {
            string id = "aldara-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Root = Path.Combine(Path.GetTempPath(), id);
            Run = Root + ".run";
            CopyWebRoot(Root);
            Port = FreePort();
            SmtpPort = FreePort();
            BaseUrl = "http://localhost:" + Port + "/";
            string output = StartScript("");
            if (!output.Contains("is running at"))
            {
                Dispose();
                throw new InvalidOperationException("the site did not start:\n" + output);
            }
        }

        /// <summary>GET a path relative to the site root (e.g. "admin/hdhmenu.aspx?HdhType=control").</summary>
        public Reply Get(string path, bool follow = true) => Send("GET", path, null, null, follow);

        /// <summary>POST form fields (application/x-www-form-urlencoded, UTF-8).</summary>
        public Reply Post(string path, IDictionary<string, string> form, bool follow = true)
        {
            string body = string.Join("&", form.Select(kv => HttpUtility.UrlEncode(kv.Key) + "=" + HttpUtility.UrlEncode(kv.Value)));
            return Send("POST", path, body, "application/x-www-form-urlencoded", follow);
        }

        /// <summary>POST a raw body (XML, JSON …) with the given content type.</summary>
        public Reply Post(string path, string body, string contentType, bool follow = true) => Send("POST", path, body, contentType, follow);

        public Reply Send(string method, string path, string body, string contentType, bool follow)
        {
            var req = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(BaseUrl), path));
            req.Method = method;
            req.CookieContainer = Cookies;
            req.AllowAutoRedirect = follow;
            req.Timeout = req.ReadWriteTimeout = 180000;
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                req.ContentType = contentType;
                req.ContentLength = data.Length;
                using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse res;
            try { res = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { res = (HttpWebResponse)e.Response; }
            using (res)
            using (var reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
            {
                var headers = new WebHeaderCollection();
                foreach (string name in res.Headers.AllKeys) headers[name] = res.Headers[name];
                return new Reply((int)res.StatusCode, reader.ReadToEnd(), headers, res.ResponseUri);
            }
        }

        /// <summary>The first value of a query on the site's database (values are @p0, @p1…).</summary>
        public object Scalar(string sql, params object[] values)
        {
            using (var cn = new System.Data.SQLite.SQLiteConnection("Data Source=" + DbPath))
            {
                cn.Open();
                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        public long Count(string sql, params object[] values) => Convert.ToInt64(Scalar(sql, values));

        /// <summary>The admin cookie the code's own cookie login (FunAdminLoginTo) reads, for staff code <paramref name="admin"/>.</summary>
        public CookieContainer AdminCookies(string admin)
        {
            var jar = new CookieContainer();
            string pwd = WebUtility.UrlEncode(AldaRaSub.AldaRaRsa.BeltedorJmEncrypt("123456", ""));
            jar.Add(new Uri(BaseUrl), new Cookie("HdhAdmin", "HdhAdminUser=" + admin + "&HdhAdminPwd=" + pwd));
            return jar;
        }

        /// <summary>The raw messages the mail catcher holds (maildir new/ and cur/).</summary>
        public string[] Mails() =>
            new[] { "new", "cur" }.Select(d => Path.Combine(MailDir, d)).Where(Directory.Exists)
                .SelectMany(Directory.GetFiles).Select(File.ReadAllText).ToArray();

        public void Dispose()
        {
            try { StartScript("stop"); } catch { }
            foreach (string dir in new[] { Root, Run })
                try { if (Directory.Exists(dir)) Directory.Delete(dir, true); } catch { }
        }

        private string StartScript(string arg)
        {
            var psi = new ProcessStartInfo("bash", "\"" + Path.Combine(Repo, "start.sh") + "\" " + arg)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["PORT"] = Port.ToString();
            psi.EnvironmentVariables["SMTP_PORT"] = SmtpPort.ToString();
            psi.EnvironmentVariables["ALDARA_WEB"] = Root;
            psi.EnvironmentVariables["ALDARA_RUN"] = Run;
            psi.EnvironmentVariables["ALDARA_NOBUILD"] = "1";
            using (var p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output + err.Result;
            }
        }

        /// <summary>Copies the web root without bin/ and Database/ and links bin/ to the built one.</summary>
        internal static void CopyWebRoot(string target)
        {
            CopyDir(Web, target, top: true);
            Directory.CreateDirectory(Path.Combine(target, "Database"));
            Directory.CreateDirectory(Path.Combine(Web, "bin")); // a dangling bin link stops the application
            using (var p = Process.Start(new ProcessStartInfo("ln", "-s \"" + Path.Combine(Web, "bin") + "\" \"" + Path.Combine(target, "bin") + "\"") { UseShellExecute = false }))
                p.WaitForExit();
        }

        private static void CopyDir(string from, string to, bool top)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from))
            {
                string name = Path.GetFileName(d);
                if (top && (name == "bin" || name == "Database")) continue;
                CopyDir(d, Path.Combine(to, name), false);
            }
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string FindRepo()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "AldaRa.slnx"))) return d.FullName;
            throw new InvalidOperationException("AldaRa.slnx not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }

    public sealed class Reply
    {
        public readonly int Status;
        public readonly string Body;
        public readonly WebHeaderCollection Headers;
        public readonly Uri Url;

        public Reply(int status, string body, WebHeaderCollection headers, Uri url)
        {
            Status = status; Body = body; Headers = headers; Url = url;
        }

        public override string ToString() => Status + " " + Url + "\n" + Body;
    }

    /// <summary>
    /// Runs pages and handlers inside the test process. The application is one fresh copy of the web
    /// root per test process (InProc.Root, its Database folder empty at first), mounted at the
    /// virtual path /aldara (under Mono an application at "/" outside a server does not read its
    /// Web.config). Without a request, settings come from the test assembly's .config, which is the
    /// site's Web.config too.
    /// </summary>
    public static class InProc
    {
        public static readonly string Root;

        static InProc()
        {
            Root = Path.Combine(Path.GetTempPath(), "aldara-inproc-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Site.CopyWebRoot(Root);
            File.WriteAllText(Path.Combine(Root, "Database", "Local.config"), "<appSettings />");
            AppDomain.CurrentDomain.SetData(".appVPath", "/aldara");
            AppDomain.CurrentDomain.SetData(".appPath", Root + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes"); // Mono then reads Root/Web.config
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(Root, true); } catch { } };
        }

        /// <summary>
        /// Makes HttpContext.Current a request for <paramref name="path"/> ("admin/x.aspx?a=1"),
        /// a POST when <paramref name="form"/> (url-encoded) is given, with a new session unless one
        /// is passed. The response body goes to <paramref name="output"/>.
        /// </summary>
        public static HttpContext Begin(string path, string form = null, TextWriter output = null, HttpSessionStateContainer session = null)
        {
            string page = path, query = "";
            int q = path.IndexOf('?');
            if (q >= 0) { page = path.Substring(0, q); query = path.Substring(q + 1); }
            var ctx = new HttpContext(new Request(page, query, form, output ?? new StringWriter()));
            session = session ?? NewSession();
            SessionStateUtility.AddHttpSessionStateToContext(ctx, session);
            HttpContext.Current = ctx;
            return ctx;
        }

        public static HttpSessionStateContainer NewSession() =>
            new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);

        /// <summary>Runs a page or handler for one request and returns what it wrote.</summary>
        public static string Run(IHttpHandler handler, string path, string form = null, HttpSessionStateContainer session = null)
        {
            var output = new StringWriter();
            var ctx = Begin(path, form, output, session);
            // As in the server, Response.End() then stops the request (ThreadAbortException).
            typeof(HttpContext).GetMethod("BeginTimeoutPossible", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(ctx, null);
            try { handler.ProcessRequest(ctx); }
            catch (HttpException) when (ctx.Response.IsRequestBeingRedirected) { }
            catch (System.Threading.ThreadAbortException) { System.Threading.Thread.ResetAbort(); }
            try { ctx.Response.Flush(); } catch (HttpException) { }
            return output.ToString();
        }

        private sealed class Request : SimpleWorkerRequest
        {
            private readonly byte[] body;

            public Request(string page, string query, string form, TextWriter output) : base(page, query, output)
            {
                if (form != null) body = Encoding.UTF8.GetBytes(form);
            }

            public override string GetHttpVerbName() => body == null ? "GET" : "POST";
            public override byte[] GetPreloadedEntityBody() => body;
            public override bool IsEntireEntityBodyIsPreloaded() => true;

            public override string GetKnownRequestHeader(int index)
            {
                if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded; charset=utf-8";
                if (body != null && index == HeaderContentLength) return body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }
        }
    }
}
