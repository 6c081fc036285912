// Stand-in for the Tenpay SDK (billing is not rebuilt): calls the gateway over HttpWebRequest.
// setReqContent takes the whole request URL; POST sends its query as the form body, GET sends it
// as it is. The HostMap module points the gateway hosts at the local stand-in server.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace tenpay
{
    public class TenpayHttpClient
    {
        private string reqContent = "";
        private string resContent = "";
        private string method = "POST";
        private string errInfo = "";
        private int timeOut = 60;
        private int responseCode;
        private string caFile = "";
        private string certFile = "";
        private string certPasswd = "";

        public void setReqContent(string reqContent) { this.reqContent = reqContent ?? ""; }

        public string getResContent() { return resContent; }

        public void setMethod(string method) { this.method = (method ?? "POST").ToUpperInvariant(); }

        public string getErrInfo() { return errInfo; }

        public void setTimeOut(int timeOut) { this.timeOut = timeOut; }

        public int getResponseCode() { return responseCode; }

        public void setCaInfo(string caFile) { this.caFile = caFile ?? ""; }

        public void setCertInfo(string certFile, string certPasswd)
        {
            this.certFile = certFile ?? "";
            this.certPasswd = certPasswd ?? "";
        }

        public bool call()
        {
            resContent = "";
            errInfo = "";
            responseCode = 0;
            try
            {
                if (caFile != "" && !File.Exists(caFile)) throw new FileNotFoundException("CA file not found: " + caFile);
                string url = reqContent;
                byte[] body = null;
                if (method == "POST")
                {
                    int q = reqContent.IndexOf('?');
                    if (q >= 0)
                    {
                        url = reqContent.Substring(0, q);
                        body = Encoding.ASCII.GetBytes(reqContent.Substring(q + 1));
                    }
                }
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = method;
                req.Timeout = timeOut * 1000;
                if (certFile != "") req.ClientCertificates.Add(new X509Certificate2(certFile, certPasswd));
                if (body != null)
                {
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = body.Length;
                    using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
                }
                using (var res = (HttpWebResponse)req.GetResponse())
                {
                    responseCode = (int)res.StatusCode;
                    using (var sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                        resContent = sr.ReadToEnd();
                }
                return responseCode == 200;
            }
            catch (WebException e)
            {
                var res = e.Response as HttpWebResponse;
                if (res != null) responseCode = (int)res.StatusCode;
                errInfo = e.Message;
            }
            catch (Exception e)
            {
                errInfo = e.Message;
            }
            return false;
        }
    }
}
