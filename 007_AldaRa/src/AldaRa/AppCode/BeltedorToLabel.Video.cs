/*
 * Expands video tags in page content into markup drawn from the database. Each method finds the
 * first block from its opening tag to its closing tag and reads a numeric id from the opening tag,
 * falling back to the caller's ids. It looks up the video address by that id, fills the
 * [video:...] placeholders of the block's inner template and replaces the block. It then searches
 * again until no block remains. SafeId turns every id into an integer string before it is
 * concatenated into SQL.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using FennoNor;
using TalraRa;
using TalraRa.BeltedorInterface;

namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {
        /// <summary>
        /// 超级视频
        /// </summary>
        /// <param name="CallalorLr">内容</param>
        /// <param name="Dyj">一级栏目</param>
        /// <param name="Dej">二级栏目</param>
        /// <param name="Dsj">三级栏目</param>
        /// <param name="Did">信息ID</param>
        /// <param name="Dym">栏目域名</param>
        /// <param name="Dzj">子级文章ID</param>
        /// <param name="Dlr">转向地址</param>
        /// <param name="BeltedorGjc">关键词</param>
        /// <param name="Space">多少个关键词占用一个链接</param>
        /// <returns></returns>
        public string GarleVexBigVideo(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string b = "";
            string e;
            e = "{/garlevex:video}";
            string regexstr = "{garlevex:video[\\D|\\d]+" + e;//匹配超链接结束标志
            string regexstr1 = "{(.*?)}";
            Match mjhdh = Regex.Match(CallalorLr, regexstr);
            b = mjhdh.ToString();
            // The greedy [\D|\d]+ runs to the last closing tag, so b is cut back to end at the
            // first closing tag, leaving one block. For example,
            // "{garlevex:video=5}A{/garlevex:video}B{garlevex:video}C{/garlevex:video}" becomes
            // "{garlevex:video=5}A{/garlevex:video}".
            if (b.Length > b.IndexOf(e) + e.Length)
            {
                b = b.Substring(0, b.IndexOf(e) + e.Length);
            }
            while (mjhdh.Success && b.Length > 0)
            {
                // The id is the word between "=" and "}", so "{garlevex:video=12}" gives "12".
                // With no such text the id is "0".
                Match matchid = Regex.Match(b, "=(\\w+)}");
                string zda;
                if (string.IsNullOrEmpty(matchid.ToString()))
                {
                    zda = "0";
                }
                else
                {
                    zda = Convert.ToInt32(matchid.ToString().Replace("=", "").Replace("}", "")).ToString();
                }
                // An id of "0", whether given or missing, means the current article Did.
                if (zda == "0")
                {
                    zda = Did;
                }
                // Anything that is not an integer becomes "0", so only a number reaches the SQL
                // text below.
                zda = SafeId(zda);
                // The first brace group is the opening tag. Removing it and the closing tag leaves
                // the inner template, e.g. "<video src='[video:href]'/>".
                Match matchhdh = Regex.Match(b, regexstr1);
                string abtaz = b.Substring(0, b.IndexOf(e) + e.Length);//替换文章详细超链接
                string hmlj = abtaz.Replace(matchhdh.ToString(), "").Replace(e, "");
                string hmlj1 = "";
                string sqlzz = "select Count(CallalorSp) from " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + zda;
                // The count query checks that the row exists before its CallalorSp field is read.
                if (AldaRaData.CountCmd(sqlzz) > 0)
                {
                    sqlzz = "select CallalorSp from " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + zda;
                    string c = AldaRaData.GetFieldValue(sqlzz, "CallalorSp");
                    // A CallalorSp of 7 characters or fewer counts as no video, so hmlj1 stays
                    // empty and the block is removed.
                    if (c.Length > 7)
                    {
                        hmlj1 += hmlj.Replace("[video:href]", c);
                    }
                }
                // Replace removes every identical copy of the block at once. Each pass removes the
                // block it found, so the next search moves on and the loop ends when no opening
                // and closing pair is left.
                CallalorLr = CallalorLr.Replace(abtaz, hmlj1);
                mjhdh = Regex.Match(CallalorLr, regexstr);
                b = mjhdh.ToString();
                if (b.Length > b.IndexOf(e) + e.Length)
                {
                    b = b.Substring(0, b.IndexOf(e) + e.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 超级多视频
        /// </summary>
        /// <param name="CallalorLr">内容</param>
        /// <param name="Dyj">一级栏目</param>
        /// <param name="Dej">二级栏目</param>
        /// <param name="Dsj">三级栏目</param>
        /// <param name="Did">信息ID</param>
        /// <param name="Dym">栏目域名</param>
        /// <param name="Dzj">子级文章ID</param>
        /// <param name="Dlr">转向地址</param>
        /// <param name="BeltedorGjc">关键词</param>
        /// <param name="Space">多少个关键词占用一个链接</param>
        /// <returns></returns>
        public string GarleVexMoreVideo(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string b = "";//具体单独超链接
            string e;//超链接结束符
            e = "{/garlevex:morevideo}";
            string regexstr = "{garlevex:morevideo[\\D|\\d]+" + e;//匹配超链接结束标志
            string regexstr1 = "=(\\w+)}";
            Match mjhdh = Regex.Match(CallalorLr, regexstr);
            b = mjhdh.ToString();
            if (b.Length > b.IndexOf(e) + e.Length)
            {
                b = b.Substring(0, b.IndexOf(e) + e.Length);
            }
            while (mjhdh.Success && b.Length > 0)
            {
                // The id is read as in the single-video method, but the fallback ids come from Dzj
                // and the CallalorZjLr sub-article table.
                Match matchhdh = Regex.Match(b, regexstr1);
                string zda;
                if (string.IsNullOrEmpty(matchhdh.ToString()))
                {
                    zda = "0";
                }
                else
                {
                    zda = Convert.ToInt32(matchhdh.ToString().Replace("=", "").Replace("}", "")).ToString();
                }
                if (zda == "0")
                {
                    // Without an id the sub-article Dzj is used; if that is also "0", the first
                    // sub-article of Did by CallalorPl ascending is taken.
                    zda = Dzj;
                    if (zda == "0")
                    {
                        string sqlz = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + SafeId(Did);
                        if (AldaRaData.CountCmd(sqlz) > 0)
                        {
                            sqlz = "select top 1 CallalorId from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + SafeId(Did) + " order by CallalorPl asc";
                            zda = AldaRaData.GetFieldValue(sqlz, "CallalorId");
                        }
                    }
                }
                // An id from the fallback lookup that is not an integer becomes "0" here.
                zda = SafeId(zda);
                matchhdh = Regex.Match(b, "{(.*?)}");
                // The template is cut from b directly, since b already ends at the first closing
                // tag.
                string hmlj = b.Replace(matchhdh.ToString(), "").Replace("{/garlevex:morevideo}", "");
                //查询标签所对应链接名称 开始
                string sql = "select Count(CallalorMs) from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + zda;
                if (AldaRaData.CountCmd(sql) > 0)
                {
                    sql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + zda;
                    string hmlj1 = AldaRaData.GetFieldValue(sql, "CallalorMs");
                    // A CallalorMs of 7 characters or fewer is treated as empty and the tag is
                    // dropped.
                    if (hmlj1.Length > 7)
                    {
                        sql = "select CallalorLr from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + zda;
                        // [video:href] takes the CallalorMs address and [video:content] takes the
                        // same row's CallalorLr text.
                        string bt = hmlj.Replace("[video:href]", hmlj1).Replace("[video:content]", AldaRaData.GetFieldValue(sql, "CallalorLr"));
                        CallalorLr = CallalorLr.Replace(b, bt);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(b, "");
                    }
                }
                else
                {
                    // A block whose id has no sub-article row is removed, so the next search
                    // cannot find it again.
                    CallalorLr = CallalorLr.Replace(b, "");
                }
                mjhdh = Regex.Match(CallalorLr, regexstr);
                b = mjhdh.ToString();
                if (b.Length > b.IndexOf(e) + e.Length)
                {
                    b = b.Substring(0, b.IndexOf(e) + e.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// Returns the integer form of value, e.g. "007" gives "7" and "12a" gives "0", so every id
        /// concatenated into SQL is a plain number.
        /// </summary>
        private static string SafeId(string value)
        {
            int id;
            return int.TryParse(value, out id) ? id.ToString() : "0";
        }
    }
}
