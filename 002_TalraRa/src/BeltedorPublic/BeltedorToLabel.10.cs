/*
 * Replaces two kinds of tag in a template string with data read from the CallalorWzLr table row
 * whose CallalorId is the id inside the tag. {contenttitle:id} becomes the row's CallalorMc value,
 * and {contentdemo:id} becomes its CallalorLr value after DoConentAddLink. Each pass finds the
 * tags with a regex, checks that the row exists with a count query, then fetches the field and
 * substitutes it. Titles are handled first, so the content scan runs on the text after title
 * replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;

using AldaRaSub;
using FennoNor;
using TalraRa.BeltedorModel;
using TalraRa.BeltedorInterface;
using TalraRa.PrivaNix;
using TalraRa.BeltedorPublic;

namespace TalraRa.BeltedorPublic
{
    //词条闭合
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// 文章标题和内容标签替换|如{contenttitle:编号}替换为该文章的标题
        /// </summary>
        /// <param name="CallalorLr">内容或模板字符</param>
        public string GarleVexContentListLabel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //单文章获取
            string WenZSrc, WenZSrc1;
            int zyyi;
            string strZd = "";
            WenZSrc = "{contenttitle:";
            // The \w+ group captures letters, digits and underscores, and that id text goes into
            // the query exactly as captured.
            MatchCollection WenZOve = Regex.Matches(CallalorLr, @"\{contenttitle:(\w+)}");

            if (WenZOve.Count > 0)
            {
                zyyi = 0;
                for (; zyyi < WenZOve.Count; zyyi++)
                {
                    Match matchResult = WenZOve[zyyi];
                    WenZSrc1 = matchResult.Groups[1].Value;
                    string Srtgs = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + WenZSrc1;
                    // When no row matches, the tag is left in the returned string unchanged.
                    if (FennoNor.AldaRaData.CountCmd(Srtgs) > 0)
                    {
                        Srtgs = "select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + WenZSrc1;
                        strZd = FennoNor.AldaRaData.GetFieldValue(Srtgs, "CallalorMc");
                        // Replace changes every copy of this tag, so for
                        // "{contenttitle:5}..{contenttitle:5}" the first match replaces both, and
                        // the second match still queries but changes nothing.
                        CallalorLr = CallalorLr.Replace(WenZSrc + WenZSrc1 + "}", strZd);
                    }
                }
            }
            WenZSrc = "{contentdemo:";
            WenZOve = Regex.Matches(CallalorLr, @"\{contentdemo:(\w+)}");
            if (WenZOve.Count > 0)
            {
                zyyi = 0;
                for (; zyyi < WenZOve.Count; zyyi++)
                {
                    Match matchResult = WenZOve[zyyi];
                    WenZSrc1 = matchResult.Groups[1].Value;
                    string Srtgs = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + WenZSrc1;
                    if (FennoNor.AldaRaData.CountCmd(Srtgs) > 0)
                    {
                        Srtgs = "select CallalorLr,CallalorHtml from " + AllVar.SjkQz() + "CallalorWzLr  where CallalorId=" + WenZSrc1;
                        strZd = FennoNor.AldaRaData.GetFieldValue(Srtgs, "CallalorLr");
                        strZd = BeltedorDataProcess.DoConentAddLink(strZd, Gh);
                        string htmlType = FennoNor.AldaRaData.GetFieldValue(Srtgs, "CallalorHtml");
                        // Decoding and line-break conversion happen only when AldaRaGetNum returns
                        // 2 for CallalorHtml; any other value keeps the text as DoConentAddLink
                        // returned it.
                        if (AldaRaSub.AldaRaFun.AldaRaGetNum(htmlType) == 2)//如果是HTML模式的话解码
                        {
                            strZd = System.Web.HttpContext.Current.Server.HtmlDecode(strZd);
                            // "\b\n" pairs are replaced first so each pair becomes one <br>, not
                            // two.
                            strZd = strZd.Replace("\b\n", "<br>").Replace("\n", "<br>").Replace("\b", "<br>");
                        }
                        CallalorLr = CallalorLr.Replace(WenZSrc + WenZSrc1 + "}", strZd);
                    }
                }
            }

            return CallalorLr;
        }
    }
}
