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
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Newtonsoft.Json.Linq;
using Xunit;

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
        public Reply Get(string path, bool follow = true) => Send("GET", path, (byte[])null, null, follow);

        /// <summary>POST form fields (application/x-www-form-urlencoded, UTF-8).</summary>
        public Reply Post(string path, IDictionary<string, string> form, bool follow = true)
        {
            string body = string.Join("&", form.Select(kv => HttpUtility.UrlEncode(kv.Key) + "=" + HttpUtility.UrlEncode(kv.Value)));
            return Send("POST", path, body, "application/x-www-form-urlencoded", follow);
        }

        /// <summary>POST a raw body (XML, JSON …) with the given content type.</summary>
        public Reply Post(string path, string body, string contentType, bool follow = true) => Send("POST", path, body, contentType, follow);

        public Reply Send(string method, string path, string body, string contentType, bool follow) =>
            Send(method, path, body == null ? null : Encoding.UTF8.GetBytes(body), contentType, follow);

        public Reply Send(string method, string path, byte[] data, string contentType, bool follow)
        {
            var req = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(BaseUrl), path));
            req.Method = method;
            req.CookieContainer = Cookies;
            req.AllowAutoRedirect = follow;
            req.Timeout = req.ReadWriteTimeout = 180000;
            if (data != null)
            {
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

        /// <summary>Turns the switch name of Synedex_CallalorXtcs on ("y") or off ("n").</summary>
        public void Switch(string name, string value)
        {
            Scalar("update Synedex_CallalorXtcs set CallalorZhi=@p1 where CallalorBl=@p0", name, value);
        }

        /// <summary>A new visitor (new cookie jar, new session) logs in on admin/login.aspx through its form.</summary>
        public Reply AdminLogin(string user, string password)
        {
            Cookies = new CookieContainer();
            return Submit("admin/login.aspx", "name=\"CallalorYhm\"", "CallalorYhm", user, "CallalorPwd", password);
        }

        /// <summary>Opens path and posts its form that holds marker, as <see cref="Submit(Reply, string, string[])"/>.</summary>
        public Reply Submit(string path, string marker, params string[] pairs) => Submit(Get(path), marker, pairs);

        /// <summary>
        /// Posts the form of the page that holds marker to the form's action: what a browser posts of
        /// it (<see cref="Fields"/>), with the given name/value pairs set.
        /// </summary>
        public Reply Submit(Reply page, string marker, params string[] pairs)
        {
            string form = Form(page, marker);
            Dictionary<string, string> fields = Fields(form, pairs);
            string action = Attr(form.Substring(0, form.IndexOf('>')), "action") ?? "";
            return Post(new Uri(page.Url, action).PathAndQuery.TrimStart('/'), fields);
        }

        /// <summary>POST name/value pairs as a form.</summary>
        public Reply PostForm(string path, params string[] pairs) => Post(path, Pairs(pairs));

        /// <summary>A web method called as the pages' scripts call it (form POST); its JSON answer.</summary>
        public JObject Call(string path, params string[] pairs)
        {
            Reply r = PostForm(path, pairs);
            Assert.True(r.Status == 200, r.ToString());
            return JObject.Parse(r.Body);
        }

        /// <summary>POST a multipart form (fields in order) with the given files (field name → file name and content).</summary>
        public Reply PostMultipart(string path, IEnumerable<KeyValuePair<string, string>> fields, params Tuple<string, string, byte[]>[] files)
        {
            string b = "----aldara" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string> put = text => { byte[] d = Encoding.UTF8.GetBytes(text); body.Write(d, 0, d.Length); };
            foreach (var kv in fields) put("--" + b + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"\r\n\r\n" + kv.Value + "\r\n");
            foreach (var f in files)
            {
                put("--" + b + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item2 + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                body.Write(f.Item3, 0, f.Item3.Length);
                put("\r\n");
            }
            put("--" + b + "--\r\n");
            return Send("POST", path, body.ToArray(), "multipart/form-data; boundary=" + b, true);
        }

        /// <summary>GET as bytes (file downloads).</summary>
        public byte[] GetBytes(string path)
        {
            var req = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(BaseUrl), path));
            req.CookieContainer = Cookies;
            using (var res = req.GetResponse())
            using (var ms = new MemoryStream())
            {
                res.GetResponseStream().CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>The form of the page that holds marker, from its opening tag to its end.</summary>
        public static string Form(Reply page, string marker)
        {
            int at = page.Body.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            Assert.True(at >= 0, "no form with " + marker + " on " + page.Url + ":\n" + page);
            int start = page.Body.LastIndexOf("<form", at, StringComparison.OrdinalIgnoreCase);
            int end = page.Body.IndexOf("</form>", at, StringComparison.OrdinalIgnoreCase);
            return page.Body.Substring(start, (end < 0 ? page.Body.Length : end) - start);
        }

        /// <summary>What a browser posts of the markup: its inputs, checked radios and boxes, selected options and textareas.</summary>
        public static Dictionary<string, string> Fields(string form)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(form, @"<(input|textarea|select)\b([^>]*)>", RegexOptions.IgnoreCase))
            {
                string a = m.Groups[2].Value, name = Attr(a, "name");
                string type = (Attr(a, "type") ?? "text").ToLowerInvariant();
                if (name == null || fields.ContainsKey(name) || new[] { "button", "submit", "file", "reset", "image" }.Contains(type)) continue;
                if ((type == "radio" || type == "checkbox") && !Regex.IsMatch(a, @"\bchecked", RegexOptions.IgnoreCase)) continue;
                string tag = m.Groups[1].Value.ToLowerInvariant(), value = Attr(a, "value") ?? "";
                if (tag == "textarea") value = WebUtility.HtmlDecode(form.Substring(m.Index + m.Length, form.IndexOf("</textarea>", m.Index, StringComparison.OrdinalIgnoreCase) - m.Index - m.Length));
                if (tag == "select")
                {
                    string options = form.Substring(m.Index, form.IndexOf("</select>", m.Index, StringComparison.OrdinalIgnoreCase) - m.Index);
                    Match o = Regex.Match(options, @"<option[^>]*value=['""]?([^'"" >]*)['""]?[^>]*selected", RegexOptions.IgnoreCase);
                    if (!o.Success) o = Regex.Match(options, @"<option[^>]*value=['""]?([^'"" >]*)", RegexOptions.IgnoreCase);
                    value = o.Success ? WebUtility.HtmlDecode(o.Groups[1].Value) : "";
                }
                fields[name] = value;
            }
            return fields;
        }

        /// <summary>What a browser posts of the markup (<see cref="Fields(string)"/>), with the given name/value pairs set.</summary>
        public static Dictionary<string, string> Fields(string html, params string[] pairs)
        {
            Dictionary<string, string> fields = Fields(html);
            for (int i = 0; i + 1 < pairs.Length; i += 2) fields[pairs[i]] = pairs[i + 1];
            return fields;
        }

        /// <summary>The value of attribute name in a tag (any quoting), decoded; null when absent.</summary>
        public static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, @"\b" + name + @"=(?:""([^""]*)""|'([^']*)'|([^\s>]*))", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        /// <summary>The target (site-relative) of the page's link whose anchor text is text.</summary>
        public static string Link(Reply page, string text)
        {
            Match m = Regex.Match(page.Body, "href=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "<");
            Assert.True(m.Success, text + " not linked on " + page);
            return new Uri(page.Url, WebUtility.HtmlDecode(m.Groups[1].Value)).PathAndQuery.TrimStart('/');
        }

        public static Dictionary<string, string> Pairs(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        public static string Md5(string text) =>
            string.Concat(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));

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
