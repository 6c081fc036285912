/*
 * Builds the opening and closing HTML of micro-event pages as strings for the caller to write out
 * around its own markup. BeltedorWebTop writes the doctype, no-cache meta tags, a mobile viewport,
 * the title, a stylesheet block, and scripts loaded through "../" relative paths. It then opens
 * the body with an optional inline style.
 */
using System;
using System.Web;
using AldaRa.AppCode.AppSys;
using FennoNor;
using TalraRa;
using AldaRaSub;

namespace AldaRa.AppCode.AppWhd
{
    /// <summary>
    /// 微活动
    /// </summary>
    public class BeltedorWhdMain
    {
        /// <summary>
        /// 微活动头部
        /// </summary>
        public string BeltedorWebTop(string strTitle = "", string strJsCss = "", string strBodyCss = "")
        {
            string strTxtOut = "";
            // A blank title falls back to "ALDARA".
            if (strTitle.Trim().Length == 0)
            {
                strTitle = "ALDARA";
            }
            // Passing any strJsCss replaces the default whd.css link instead of adding to it. A
            // caller that wants both must include the default link itself.
            if (strJsCss.Trim().Length == 0)
            {
                strJsCss = "<link type=\"text/css\" rel=\"Stylesheet\" href=\"../images/whd.css\" />";
            }
            // strTitle, strJsCss and strBodyCss are inserted as given. strBodyCss sits inside a
            // double-quoted style attribute, so it must not contain a double quote.
            strTxtOut = @"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.01 Transitional//EN"" ""http://www.w3.org/TR/html4/loose.dtd"">
                <html>
                 <head>
                  <meta http-equiv=""pragma"" content=""no-cache"" />
                  <meta http-equiv=""Cache-Control"" content=""no-cache, must-revalidate"" />
                  <meta name='viewport' content='width=device-width, initial-scale=1.0, minimum-scale=1.0, maximum-scale=2.0, user-scalable=yes' />
                  <meta http-equiv=""expires"" content=""0"" />
                  <title>" + strTitle + @"</title>
                  " + strJsCss + @"
                  <script type=""text/javascript"" charset=""utf-8"" src=""../js/jquery-1.9.1.min.js""></script>
                  <script type=""text/javascript"" charset=""utf-8"" src=""../js/js.js""></script>
                 </head>
                 <body style=""" + strBodyCss + @""" topmargin='0' >
                 ";
            return strTxtOut;
        }
        /// <summary>
        /// 微活动尾部
        /// </summary>
        public string BeltedorWebFot()
        {
            string funout = "";
            // Closes only the body and html tags opened by BeltedorWebTop, so the two must be used
            // as a pair.
            funout = "</body></html>";
            return funout;
        }
    }
}
