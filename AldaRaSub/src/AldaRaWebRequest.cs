using System;
using System.IO;
using System.Net;
using System.Text;

namespace AldaRaSub
{
    /// <summary>
    /// HTTP client for the messaging-platform API and other outside services, on HttpWebRequest
    /// (so a prefix registered at start can point a fixed host elsewhere). Every method gives the
    /// answer body as text, or "" when the request fails.
    /// </summary>
    public static class AldaRaWebRequest
    {
        /// <summary>
        /// GET of url; the body is decoded with encoding.
        /// </summary>
        public static string HdhGetData(string url, string method, string encoding)
        {
            return Send(url, string.IsNullOrEmpty(method) ? "GET" : method, null, null, encoding, null);
        }

        /// <summary>
        /// data is "get" (a GET), "post" (a POST with no body) or the body to POST; contentType is
        /// set when it is a media type; encoding is used for the body and the answer.
        /// </summary>
        public static string DGetPostUrlData(string url, string data, string contentType, string encoding)
        {
            string mode = (data ?? "").Trim().ToLowerInvariant();
            string type = contentType != null && contentType.IndexOf('/') > -1 ? contentType : null;
            if (mode == "get")
            {
                return Send(url, "GET", null, type, encoding, null);
            }
            return Send(url, "POST", mode == "post" ? "" : data, type, encoding, null);
        }

        /// <summary>
        /// Sends data with method (POST) as contentType in encoding; refer, when given, is sent as Referer.
        /// </summary>
        public static string HdhPostData(string url, string data, string method, string contentType, string encoding, string refer = "")
        {
            return Send(url, string.IsNullOrEmpty(method) ? "POST" : method, data ?? "", contentType, encoding, refer);
        }

        private static string Send(string url, string method, string body, string contentType, string encoding, string refer)
        {
            try
            {
                Encoding enc = Encoding.GetEncoding(string.IsNullOrEmpty(encoding) ? "UTF-8" : encoding);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method.ToUpperInvariant();
                request.Timeout = 30000;
                if (!string.IsNullOrEmpty(contentType))
                {
                    request.ContentType = contentType;
                }
                if (!string.IsNullOrEmpty(refer))
                {
                    request.Referer = refer;
                }
                if (body != null && request.Method != "GET")
                {
                    byte[] bytes = enc.GetBytes(body);
                    request.ContentLength = bytes.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), enc))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException)
            {
                return "";
            }
            catch (ArgumentException)
            {
                return "";
            }
            catch (UriFormatException)
            {
                return "";
            }
            catch (NotSupportedException)
            {
                return "";
            }
        }
    }
}
