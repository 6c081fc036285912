/*
 * Expands share blocks in page content into script markup that sets up sharing through the WeChat
 * JS-SDK. GarleVexAppShare finds each {garlevex:appshare}…{/garlevex:appshare} block and reads the
 * [appshare …] tags inside it. It then either replaces the block with the output of
 * BeltedorWechatSet.setWechatShare or removes it. setWechatShare fills empty fields from the site
 * settings in Gh. It signs the ticket, nonce, timestamp and current request URL, and emits a
 * script include plus an inline script. Both classes set up a BeltedorEnCallalorGzjk with "wx"
 * before reading its values.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Caching;
using Newtonsoft.Json.Linq;
using CmsHelpers;
using CmsCore.Sys;
using CmsCore.ModelConf;
using CmsCore.BeltedorServer;
using CmsCore.PrivaNix;
using CmsCore.BeltedorBase;
using PublicAccountAdmin.BrivaRaApi;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Serialization;
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace PublicAccountAdmin.BeltedorMode
{
    /// <summary>
    /// Expands {garlevex:appshare}...{/garlevex:appshare} blocks in page content into share-setup
    /// script blocks.
    /// </summary>
    public class BeltedorWechatLabel
    {
        public string GarleVexAppShare(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Loaded with "wx"; its CallalorYn, CallalorGjrz and CallalorLx flags decide whether
            // any block may produce a script.
            BeltedorEnCallalorGzjk Gk = new BeltedorEnCallalorGzjk();
            Gk.setValue("wx");

            // Fields that no tag supplies stay empty here, and setWechatShare then replaces them
            // with site defaults.
            string DrvShareApp = "";
            string DrvShareTitle = "";
            string DrvShareDesc = "";
            string DrvShareImages = "";
            string DrvShareLink = "";
            //外部变量

            string DrvToolsStr;
            string DrvAllStr;
            DrvToolsStr = "{/garlevex:appshare}";  //闭合函数
            string DrvShareAppShare = "";
            // The greedy match spans from the first opening tag to the last closing tag, so it is
            // trimmed back to the first closing tag below.
            // Only that trimmed first block is replaced in the content.
            DrvAllStr = "{garlevex:appshare}[\\D|\\d]+" + DrvToolsStr;//匹配函数
            // With no block present, Mainmatch.ToString() is "", so the loop below never runs and
            // the content comes back unchanged.
            Match Mainmatch = Regex.Match(CallalorLr, DrvAllStr);
            DrvAllStr = Mainmatch.ToString();
            // Holds the trimmed match text, which is what gets replaced in the content.
            string DrvToolsError = DrvAllStr;
            string DrvSkipLrStr = "";
            // Example: for
            // "{garlevex:appshare}X{/garlevex:appshare}b{garlevex:appshare}Y{/garlevex:appshare}",
            // the greedy match is the whole string, and it is cut back to
            // "{garlevex:appshare}X{/garlevex:appshare}".
            if (DrvAllStr.Length > (DrvAllStr.IndexOf(DrvToolsStr) + DrvToolsStr.Length))
            {
                DrvAllStr = DrvAllStr.Substring(0, DrvAllStr.IndexOf(DrvToolsStr) + DrvToolsStr.Length);
            }
            DrvToolsError = DrvAllStr;
            int DrvDoforRuleCount = 0;
            // DrvSkipLrStr stays empty, so the second test holds for any non-empty match. The loop
            // ends once no block is left, because each pass replaces or removes the current block.
            while (Mainmatch.Success && DrvSkipLrStr.IndexOf(DrvAllStr) == -1)
            {
                // Only the first block can yield a script: once DrvShareAppShare is non-empty,
                // later blocks take the removal branch. If setWechatShare returned "", the next
                // block is tried again.
                if (DrvShareAppShare.Length == 0 && Gk.CallalorYn.Equals("y") && Gk.CallalorGjrz.Equals("y") && Gk.CallalorLx.Equals("1"))
                {
                    // Re-slices from the first opening tag to the first closing tag, giving the
                    // same text as DrvToolsError; the inner content is what gets parsed.
                    int DrvToolsStratStr = CallalorLr.IndexOf("{garlevex:appshare}");
                    string DrvAppShareStr = CallalorLr.Substring(DrvToolsStratStr, CallalorLr.Length - DrvToolsStratStr); //过滤不包含的字符；
                    int DrvToolsEndLength = DrvAppShareStr.IndexOf(DrvToolsStr) + DrvToolsStr.Length;
                    DrvAllStr = DrvAppShareStr.Substring(0, DrvToolsEndLength);
                    string DrvRuleContent = DrvAllStr.Replace("{garlevex:appshare}", "").Replace(DrvToolsStr, "");
                    string[] DrvShareStr = { "app:", "title:", "desc:", "image:", "link:" };
                    string[] DrvShareCon = { "", "", "", "", "" };

                    // '.' does not cross line breaks and '.*' is greedy, so tags on separate lines
                    // give separate matches and tags on one line merge into one.
                    MatchCollection DrvMatchTags = Regex.Matches(DrvRuleContent, @"\[appshare\s*(\w+.*\w+)]");
                    if (DrvMatchTags.Count > 0)
                    {
                        //传入格式[appshare app:index title:“{beltedor:aboutname}”desc:“{beltedor:aboutinfo}”image:“/Images/wpages/product-1.png”link:“{beltedor:jymlj}”]
                        //替换和获取当前分享对象
                        for (DrvDoforRuleCount = 0; DrvDoforRuleCount < DrvMatchTags.Count; DrvDoforRuleCount++)
                        {
                            Match item = DrvMatchTags[DrvDoforRuleCount];
                            string DrvRuleStr = item.Groups[1].Value;

                            for (int DrvChar = 0; DrvChar < DrvShareStr.Length; DrvChar++)
                            {
                                // Compares the start of the captured text with each prefix, and
                                // the first match wins. Example: "title:Hello" sets DrvShareCon[1]
                                // to "Hello". A later tag with the same prefix overwrites an
                                // earlier one.
                                if (WebHelper.AldaRaGetString(DrvRuleStr, 0, DrvShareStr[DrvChar].Length) == DrvShareStr[DrvChar])
                                {
                                    DrvShareCon[DrvChar] = DrvRuleStr.Remove(0, DrvShareStr[DrvChar].Length);
                                    break;
                                }
                            }

                        }
                        DrvShareApp = DrvShareCon[0];
                        DrvShareTitle = DrvShareCon[1];
                        DrvShareDesc = DrvShareCon[2];
                        DrvShareImages = DrvShareCon[3];
                        DrvShareLink = DrvShareCon[4];


                        // Example: "/a.png" is 6 characters, so it is replaced by the site logo
                        // path built from Gh.
                        if (DrvShareImages.Trim().Length < 10)
                        {
                            DrvShareImages = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorLogo;
                        }
                        DrvShareAppShare = BeltedorWechatSet.setWechatShare(Gh, DrvShareTitle, DrvShareDesc, DrvShareImages, DrvShareLink);

                        // Replace swaps every identical copy of the block, so duplicate blocks all
                        // receive the same script.
                        CallalorLr = CallalorLr.Replace(DrvToolsError, DrvShareAppShare);

                    }
                    else
                    {
                        // A block with no [appshare …] tags is dropped from the output.
                        CallalorLr = CallalorLr.Replace(DrvToolsError, "");
                    }
                }
                else
                {
                    // Reached when the flags are off or a script was already produced; the block
                    // is removed.
                    CallalorLr = CallalorLr.Replace(DrvToolsError, "");
                }
                DrvAllStr = "";
                // Rescans the modified content so that the next remaining block becomes the
                // current one.
                DrvAllStr = "{garlevex:appshare}[\\D|\\d]+" + DrvToolsStr;
                Mainmatch = Regex.Match(CallalorLr, DrvAllStr);
                DrvAllStr = Mainmatch.ToString();
                if (DrvAllStr.Length > (DrvAllStr.IndexOf(DrvToolsStr) + DrvToolsStr.Length))
                {
                    DrvAllStr = DrvAllStr.Substring(0, DrvAllStr.IndexOf(DrvToolsStr) + DrvToolsStr.Length);
                }
                DrvToolsError = DrvAllStr;
            }
            return CallalorLr;
        }

    }
    public class BeltedorWechatSet
    {

        /// <summary>
        /// Builds a script tag for wechatshare.js and an inline script that passes the signed
        /// parameters and share fields to wechatshare().
        /// </summary>
        public static string setWechatShare(GetBeltedor Gh, string BeltedorTitle = "", string BeltedorDesc = "", string BeltedorImg = "", string BeltedorLink = "")
        {
            StringBuilder StrBulr = new StringBuilder();
            BeltedorEnCallalorGzjk Gk = new BeltedorEnCallalorGzjk();
            BeltedorAdminGzpt AGpt = new BeltedorAdminGzpt();
            Gk.setValue("wx");
            // An id of "0" yields no markup, and GarleVexAppShare then just strips the block.
            if (Gk.CallalorId.Trim().Equals("0"))
            {
                return "";
            }
            string signature = "";
            //获取签名随机字符
            string timestamp = WebHelper.AldaRaGetTimeStamp();
            string noncestr = WebHelper.AldaRaGetRandomNum(5, "1");
            string jsapi = AGpt.GetJsApiTicket("wx", Gh);

            // The signature covers this full request URL, so it fits only the page being served.
            string url = HttpContext.Current.Request.Url.ToString();

            if (BeltedorImg.Trim().Length == 0)
            {
                BeltedorImg = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorLogo;
            }
            if (BeltedorLink.Trim().Length == 0)
            {
                BeltedorLink = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl;
            }
            if (BeltedorTitle.Trim().Length == 0)
            {
                BeltedorTitle = Gh.GhCallalorBeltedor.CallalorBt;
            }
            if (BeltedorDesc.Trim().Length == 0)
            {
                BeltedorDesc = Gh.GhCallalorBeltedor.CallalorMs;
            }
            // Example: "images/a.png" becomes CallalorJym + CallalorSsMl + "images/a.png"; values
            // that start with "http" are kept as given.
            if (WebHelper.AldaRaGetString(BeltedorImg, 0, 4).ToLower() != "http")
            {
                BeltedorImg = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorImg;
            }
            // The random query value changes the script URL on every render, which keeps browsers
            // from reusing a cached copy.
            StrBulr.Append(@"
            <script src='" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "js/wechatshare.js?a=" + WebHelper.AldaRaGetRandomNum(5, "1") + "' type='text/javascript'></script>\r\n            ");
            // Keys appear in alphabetical order, as the JS-SDK signature string requires; the
            // result is hashed by AldaRaSHA1One and lower-cased.
            string tmpStr = "jsapi_ticket=" + jsapi + "&noncestr=" + noncestr + "&timestamp=" + timestamp + "&url=" + url;
            signature = WebHelper.AldaRaSHA1One(tmpStr).ToLower();
            // Title, description, link and image go through JavaScriptStringEncode, so quotes and
            // backslashes are escaped inside the single-quoted literals; the other four values are
            // inserted as they are.
            StrBulr.Append(@"
            <script>
                var timestamp = '" + timestamp + @"';
                var appId = '" + Gk.CallalorYyId + @"';
                var nonceStr = '" + noncestr + @"';
                var signature = '" + signature + @"';
                var title = '" + HttpUtility.JavaScriptStringEncode(BeltedorTitle) + @"';
                var desc = '" + HttpUtility.JavaScriptStringEncode(BeltedorDesc) + @"';
                var pageUrl = '" + HttpUtility.JavaScriptStringEncode(BeltedorLink) + @"';
                var imgUrl = '" + HttpUtility.JavaScriptStringEncode(BeltedorImg) + @"';
                window.onload = wechatshare(timestamp, appId, nonceStr, signature, title, desc, pageUrl, imgUrl);
            </script>
            ");
            return StrBulr.ToString();
        }
    }

}
