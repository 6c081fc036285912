// Stand-in (test tooling, not part of the program): the program calls fixed outside hosts
// (WeChat, Baidu, Bing, QQ map, payment gateways) by literal URLs. This HTTP module reads the
// appSetting OutsideHostMap once per application start, e.g.
//   "api.weixin.qq.com=127.0.0.1:18080;data.zz.baidu.com=127.0.0.1:18080"
// and registers WebRequest prefixes so that http://HOST/... and https://HOST/... are sent, as
// plain HTTP, to http://TARGET/HOST/... (the original host is kept as the first path segment, so
// the local stand-in, stubs/standin, knows which service was meant). The program's own request
// code runs unchanged. An empty or missing setting changes nothing.
using System;
using System.Configuration;
using System.Net;
using System.Web;

namespace HostMap
{
    public class HostMapModule : IHttpModule
    {
        private static readonly object Gate = new object();
        private static bool applied;

        public void Init(HttpApplication context)
        {
            lock (Gate)
            {
                if (applied) return;
                applied = true;
            }
            Apply(ConfigurationManager.AppSettings["OutsideHostMap"]);
        }

        public void Dispose()
        {
        }

        /// <summary>Registers each "host=target" pair of the map for http and https; returns how many hosts were mapped.</summary>
        public static int Apply(string map)
        {
            int count = 0;
            foreach (string pair in (map ?? "").Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                string host = pair.Substring(0, eq).Trim().ToLowerInvariant();
                string target = pair.Substring(eq + 1).Trim().TrimEnd('/');
                if (host.Length == 0 || target.Length == 0) continue;
                if (target.IndexOf("://", StringComparison.Ordinal) < 0) target = "http://" + target;
                var creator = new LocalCreator(host, target);
                WebRequest.RegisterPrefix("http://" + host + "/", creator);
                WebRequest.RegisterPrefix("https://" + host + "/", creator);
                count++;
            }
            return count;
        }

        private sealed class LocalCreator : IWebRequestCreate
        {
            private readonly string host;
            private readonly string target;

            public LocalCreator(string host, string target)
            {
                this.host = host;
                this.target = target;
            }

            public WebRequest Create(Uri uri)
            {
                var local = new Uri(target + "/" + host + uri.PathAndQuery);
                return WebRequest.CreateDefault(local);
            }
        }
    }
}
