/*
 * Expands three template tags in page text: a position trail, a site title and an app-share block.
 * Each method finds a tag with a greedy regex, cuts the match at its first closing marker, builds
 * a replacement and replaces every copy of that tag text. It then searches the updated text again
 * until no tag is left. Position and title replacements come from database lookups keyed by the
 * request ids in BeltedorEnGlobalRequset; app share uses items written inside the tag. None of the
 * methods reads or writes a field of the class, so they can run in any order on the same text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using TalraRa.PrivaNix;
using FennoNor;
using AldaRaSub;
using TalraRa;
using System.Web.Security;
using System.Web;
using AldaRa.AppCode.AppSys;
using System.Web.UI;
using QuameNo.BeltedorMode;

namespace AldaRa.AppCode
{
    public partial class BeltedorToLabel
    {

        #region 位置标签
        /// <summary>
        /// 位置标签
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <returns></returns>
        public string GarleVexPosition(string CallalorLr, BeltedorEnGlobalRequset Hegr)
        {

            // fun turns false when the first-level column row for Dyj is missing. It is never set
            // back, so from then on every tag in this call is replaced by an empty string.
            bool fun = true;
            string Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, Dzl, Dzt, CallalorGjc, Space;
            // Each request id becomes text, so both "0" and an empty string count as "not given"
            // in the checks below.
            Dyj = Hegr.Dyj.ToString();
            Dej = Hegr.Dej.ToString();
            Dsj = Hegr.Dsj.ToString();
            Did = Hegr.Did.ToString();
            Dym = Hegr.Dym.ToString(); Dzj = Hegr.Dzj.ToString(); Dlr = Hegr.Dlr.ToString(); Dzl = Hegr.Dzl.ToString(); Dzt = Hegr.Dzt.ToString(); CallalorGjc = Hegr.CallalorGjc.ToString(); Space = Hegr.Space.ToString();
            string ShiThis = "";
            string TagText = "";
            string MButil = "";
            DataTable dt = null;
            // First decides whether the item title (Did) ends the trail. A [position:nodid] marker
            // clears it, and it stays cleared for later tags in this call.
            bool First = true;
            // The closing marker's length is used to trim every match to a single tag.
            string EditLable = "{/garlevex:position}";
            // Dtoa starts as the default page plus "?". The branches then append "?dzt=", "?DYj="
            // and so on, producing a doubled "??" that is collapsed just before the tag is
            // replaced.
            string BeltedorSql = "",
                    CallalorLink = "",
                    CallalorLinks = "",
                    Dtoa = BeltedorGetFun.GetDefaultFile() + "?";
            string strLink = "";
            string BeltedorCurrPosition = "";
            // [\D|\d]+ matches any character, newlines included, and is greedy. The match
            // therefore runs from the first opening marker to the last closing marker in the text,
            // and the trim below cuts it back.
            string TagSer = "{garlevex:position}[\\D|\\d]+" + EditLable;
            Match TagMath = Regex.Match(CallalorLr, TagSer); //当前对象，匹配正则

            string strTag = TagMath.ToString();
            // Cutting at the first closing marker isolates one tag. For
            // "{garlevex:position}A{/garlevex:position} x
            // {garlevex:position}B{/garlevex:position}" the match covers both, and strTag becomes
            // only the first tag, the one holding A.
            if (strTag.Length > strTag.IndexOf(EditLable) + EditLable.Length) strTag = strTag.Substring(0, strTag.IndexOf(EditLable) + EditLable.Length);
            // ShiThis collects every tag already handled. If a replacement ever leaves the same
            // tag text in place, this check ends the loop instead of matching it forever. Because
            // string.Replace swaps every copy, identical tags are all handled in one pass.
            while (TagMath.Success && ShiThis.IndexOf(strTag) == -1)
            {
                if (strTag.IndexOf("[position:nodid]") > -1) First = false;
                strTag = strTag.Substring(0, strTag.IndexOf(EditLable) + EditLable.Length);
                ShiThis += strTag;
                // The tag's inner text, with all item markers removed, is placed before each trail
                // item as a separator. For example, "{garlevex:position}[position:link] >
                // {/garlevex:position}" gives " > ".
                string WeiSpace = strTag.Replace("{garlevex:position}", "").Replace("[position:link]", "").Replace("{/garlevex:position}", "").Replace("[position:title]", "").Replace("[position:nodid]", "");
                string CallalorCjbh = "0";

                // Topic ids (Dzt, Dzl) take precedence. The column branch runs only when both
                // topic ids are "0" or empty; if neither branch runs, the trail stays empty.
                if (Dzt != "0" && !string.IsNullOrEmpty(Dzt) || Dzl != "0" && !string.IsNullOrEmpty(Dzl))
                {
                    // The fields are pipe-joined so one lookup returns them all: index 0 is the
                    // topic title, 1 the PC template, 2 the mobile template, 3 the category id, 4
                    // the category name and 5 the category level code.
                    BeltedorSql = "select \r\n(a.CallalorZtbt+'|'+a.CallalorPcMb+'|'+a.CallalorSjMb+'|'+cast(a.CallalorSsLm as varchar(10))+'|'+b.CallalorFlm+'|'+b.CallalorCjbh) as abc\r\nFrom " + TalraRa.AllVar.SjkQz() + "CallalorZtxq a\r\nleft join " + TalraRa.AllVar.SjkQz() + "CallalorZtlm b on a.CallalorSslm=b.CallalorId\r\nWhere a.CallalorId=" + Dzt;
                    MButil = "";
                    CallalorLink = Dtoa + "?dzt=" + Dzt;
                    dt = null;
                    dt = AldaRaData.GetDataTable(BeltedorSql);
                    // Work continues if the topic row exists or a positive Dzl is given, so a
                    // category page without a topic still gets a trail.
                    if (dt.Rows.Count>0 || AldaRaFun.AldaRaGetNum(Dzl)>0)
                    {
                        if (AldaRaFun.AldaRaGetNum(Dzt)>0)
                        {
                            MButil = AldaRaData.GetFieldValue(BeltedorSql, "abc"); 
                            CallalorCjbh = MButil.Split('|')[5];
                        }


                        // A category id replaces the level code read from the topic, so the trail
                        // follows Dzl when both ids are present.
                        if (AldaRaFun.AldaRaGetNum(Dzl)>0)
                        {
                            BeltedorSql = "select CallalorCjbh from " + TalraRa.AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + Dzl;
                            CallalorCjbh = AldaRaData.GetFieldValue(BeltedorSql, "CallalorCjbh");
                        }
                        if (CallalorCjbh.Trim().Length > 0)
                        {
                            // The level code is read in three-character steps, one per level, from
                            // the full code down to the top level. For "001002" it looks up
                            // "001002" and then "001", adding each category name and link in that
                            // order. Characters beyond the last full group of three are ignored.
                            for (int j = CallalorCjbh.Trim().Length / 3; j > 0; j--)
                            {
                                string CjbhSub = CallalorCjbh.Substring(0, j * 3);
                                BeltedorSql = "select (cast(CallalorId as varchar(10))+'|'+CallalorFlm) as abc  from " + TalraRa.AllVar.SjkQz() + "CallalorZtlm where CallalorCjbh='" + CjbhSub + "'";
                                string TagMc = AldaRaData.GetFieldValue(BeltedorSql, "abc");
                                // Index 0 of the returned value is the category id used in the
                                // link, and index 1 is its display name.
                                CallalorLink = Dtoa + "?dzl=" + TagMc.Split('|')[0];
                                CallalorLinks = CallalorLinks + WeiSpace + TagMc.Split('|')[1];
                                strLink = strLink + WeiSpace + "<a href=\"" + AldaRaGetSub.SetUrlValue(CallalorLink, "") + "\">" + TagMc.Split('|')[1] + "</a>";
                            }
                        }

                        // The topic title is appended after its categories.
                        if (AldaRaFun.AldaRaGetNum(Dzt)>0)
                        {
                            string CsTxt = MButil.Split('|')[0];
                            CallalorLink = Dtoa + "?dzt=" + Dzt;
                            // Mobile requests test the mobile template field, and all others test
                            // the PC field. When that field is "0", the title is written as an <a>
                            // without href. The plain-text trail (CallalorLinks) does not receive
                            // the topic title in this branch.
                            if (AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesGetPcSjDir) == TalraRa.AllVar.SysGetSjDir)
                            {
                                if (MButil.Split('|')[2] != "0")
                                {
                                    strLink = strLink + WeiSpace + "<a href=\"" + AldaRaGetSub.SetUrlValue(CallalorLink, "") + "\">" + CsTxt + "</a>";
                                }
                                else
                                {
                                    strLink = strLink + WeiSpace + "<a>" + CsTxt + "</a>";
                                }
                            }
                            else
                            {
                                if (MButil.Split('|')[1] != "0")
                                {
                                    strLink = strLink + WeiSpace + "<a href=\"" + AldaRaGetSub.SetUrlValue(CallalorLink, "") + "\">" + CsTxt + "</a>";
                                }
                                else
                                {
                                    strLink = strLink + WeiSpace + "<a>" + CsTxt + "</a>";
                                }
                            }
                        }
                    }


                }
                else if (Dyj != "0" && !string.IsNullOrEmpty(Dyj))
                {
                    // The same pipe-joined pattern is used here: index 0 is the column name, 1 the
                    // PC template and 2 the mobile template.
                    BeltedorSql = "select (CallalorMc+'|'+CallalorPcMb+'|'+CallalorSjMb) abc From " + TalraRa.AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Dyj;
                    MButil = AldaRaData.GetFieldValue(BeltedorSql, "abc");
                    // An empty result means the column row was not found. The tag then renders
                    // empty through fun = false.
                    if (MButil.Trim().Length > 0)
                    {
                        CallalorLinks = WeiSpace + MButil.Split('|')[0];
                        // Each deeper level appends its own parameter to Dtoa, so a level's link
                        // carries the ids of all levels above it. For example,
                        // "default??DYj=3&DEj=7" is the second-level link before the doubled mark
                        // is collapsed.
                        Dtoa = Dtoa + "?DYj=" + Dyj;
                        if (AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesGetPcSjDir) == TalraRa.AllVar.SysGetSjDir) //手机版
                        {
                            if (MButil.Split('|')[2] != "0")
                            {
                                strLink = strLink + WeiSpace + "<a href=\"" + AldaRaGetSub.SetUrlValue(Dtoa, "") + "\">" + MButil.Split('|')[0] + "</a>";
                            }
                            else
                            {
                                strLink = strLink + WeiSpace + "<a>" + MButil.Split('|')[0] + "</a>";
                            }
                        }
                        else
                        {
                            if (MButil.Split('|')[1] != "0")
                            {
                                strLink = strLink + WeiSpace + "<a href=\"" + AldaRaGetSub.SetUrlValue(Dtoa, "") + "\">" + MButil.Split('|')[0] + "</a>";
                            }
                            else
                            {
                                strLink = strLink + WeiSpace + "<a>" + MButil.Split('|')[0] + "</a>";
                            }
                        }
                        // Dsj and Did are looked up only when the second-level name was found. Did
                        // does not depend on Dsj being given.
                        if (Dej != "0" && !string.IsNullOrEmpty(Dej))
                        {
                            BeltedorSql = "select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Dej;
                            MButil = AldaRaData.GetFieldValue(BeltedorSql, "CallalorMc");
                            Dtoa = Dtoa + "&DEj=" + Dej;
                            if (MButil.Trim().Length > 0)
                            {
                                CallalorLinks = CallalorLinks + WeiSpace + MButil;
                                strLink = strLink + WeiSpace + "<a href=\"" + AldaRaGetSub.SetUrlValue(Dtoa, "") + "\">" + MButil + "</a>";//位置
                                if (Dsj != "0" && !string.IsNullOrEmpty(Dsj))
                                {
                                    BeltedorSql = "select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + Dsj;
                                    MButil = AldaRaData.GetFieldValue(BeltedorSql, "CallalorMc");
                                    Dtoa = Dtoa + "&DSj=" + Dsj;
                                    if (MButil.Trim().Length > 0)
                                    {
                                        CallalorLinks = CallalorLinks + WeiSpace + MButil;
                                        strLink = strLink + WeiSpace + "<a href=\"" + AldaRaGetSub.SetUrlValue(Dtoa, "") + "\">" + MButil + "</a>";
                                    }
                                }
                                if (Did != "0" && !string.IsNullOrEmpty(Did))
                                {
                                    if (First)
                                    {
                                        // The item title is appended as plain text without a link,
                                        // closing the trail, and only while First is still set.
                                        BeltedorSql = "select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + Did;
                                        MButil = AldaRaData.GetFieldValue(BeltedorSql, "CallalorMc");
                                        Dtoa = Dtoa + "&DId=" + Did;
                                        if (MButil.Trim().Length > 0)
                                        {
                                            CallalorLinks = CallalorLinks + WeiSpace + MButil;
                                            strLink = strLink + WeiSpace + MButil;//标题
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        fun = false; //当节点被删除的时候，则不产生位置
                    }

                }

                if (fun)
                {
                    // [position:link] selects the HTML trail with anchors. Without it, the
                    // plain-text trail of names and separators is used.
                    if (strTag.IndexOf("[position:link]") >= 0)
                    {
                        BeltedorCurrPosition = strLink; //位置区分是否需要链接和不需要链接
                    }
                    else
                    {
                        BeltedorCurrPosition = CallalorLinks;
                    }

                    TagText = BeltedorCurrPosition;
                }
                else
                {
                    TagText = "";
                }

                // This collapses the doubled question mark left by appending "?dzt=" or "?DYj=" to
                // Dtoa, which already ends in "?".
                TagText = TagText.Replace("??", "?");
                // Every occurrence of this exact tag text is swapped, and the next search starts
                // again from the beginning of the updated text.
                CallalorLr = CallalorLr.Replace(strTag, TagText);
                TagText = "";
                TagMath = Regex.Match(CallalorLr, TagSer); //表示从指定的位置上查找下一个匹配项
                strTag = TagMath.ToString();
                if (strTag.Length > strTag.IndexOf(EditLable) + EditLable.Length) strTag = strTag.Substring(0, strTag.IndexOf(EditLable) + EditLable.Length);
            }
            return CallalorLr;
        }
        #endregion

        #region 网站标题标签


        /// <summary>
        /// 网站标题标签,替代原来的标题标签
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <returns></returns>
        public string GarleVexSiteTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr)
        {
            // SetDataBase must run before AldaRaDataType is read below. The type chooses which SQL
            // form replaces a missing SEO title with the plain name.
            GetBeltedor BeltedorBasSql = new GetBeltedor();
            BeltedorBasSql.SetDataBase();//初始化数据库
            string Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, Dzl, Dzt, CallalorGjc, Space;
            Dyj = Hegr.Dyj.ToString();
            Dej = Hegr.Dej.ToString();
            Dsj = Hegr.Dsj.ToString();
            Did = Hegr.Did.ToString();
            Dym = Hegr.Dym.ToString(); Dzj = Hegr.Dzj.ToString(); Dlr = Hegr.Dlr.ToString(); Dzl = Hegr.Dzl.ToString(); Dzt = Hegr.Dzt.ToString(); CallalorGjc = Hegr.CallalorGjc.ToString(); Space = Hegr.Space.ToString();
            string CallalorField = "";
            string CallalorSeoBt = "";
            string EditLable = "{/garlevex:sitetitle}";
            StringBuilder Sbs = new StringBuilder();
            string CallalorSeoBts = "";
            string ShiThis = "";
            string TagTex = "";
            // This uses the same greedy match and first-closing-marker trim as the position tag.
            string TagSer = "{garlevex:sitetitle}[\\D|\\d]+" + EditLable;
            Match TagMath = Regex.Match(CallalorLr, TagSer); //当前对象，匹配正则
            string strTag = TagMath.ToString();
            if (strTag.Length > strTag.IndexOf(EditLable) + EditLable.Length) strTag = strTag.Substring(0, strTag.IndexOf(EditLable) + EditLable.Length);
            while (TagMath.Success && ShiThis.IndexOf(strTag) == -1)
            {
                Sbs.Clear();
                strTag = strTag.Substring(0, strTag.IndexOf(EditLable) + EditLable.Length);
                ShiThis += strTag;
                // WeiSpace2 is the inner text with [sitetitle] removed. When it is not blank it
                // becomes the separator between title parts; otherwise only the first non-empty
                // part is kept.
                string WeiSpace = strTag.Replace("{garlevex:sitetitle}", "").Replace("{/garlevex:sitetitle}", "");  //中间部分包含特性字符串
                string WeiSpace2 = WeiSpace.Replace("[sitetitle]", "");//[sitetitle],是用来替换特性，如果包含的部分，除了 [sitetitle]以外,如果还包含其他文字，则用来链接替换
                // Topic, topic category and item are checked in that order, and each lookup
                // overwrites TagTex. When several ids are given, the last one checked decides the
                // leading title part.
                if (Dzt != "0" && !string.IsNullOrEmpty(Dzt))
                {
                    // Type "1" uses the two-argument ISNULL form, and other types use
                    // iif(IsNull(...)). Both fall back to the topic title when the SEO title is
                    // null.
                    if (BeltedorBasSql.AldaRaDataType.Equals("1"))
                    {
                        CallalorField = " ISNULL(CallalorSeoBt,CallalorZtbt) "; 
                    }
                    else
                    {
                        CallalorField = " iif(IsNull(CallalorSeoBt),CallalorZtbt, CallalorSeoBt ) ";
                    }
                    CallalorSeoBt = "select " + CallalorField+ " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorZtxq Where CallalorId=" + Dzt;
                    TagTex = AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorSeoBt");
                }
                if (Dzl != "0" && !string.IsNullOrEmpty(Dzl))
                {
                    // Here only type "2" takes the iif form. Every other type builds the
                    // null-fallback call from the name returned by HdhSqlAcsFun.HdhGetNullName().
                    if (!BeltedorBasSql.AldaRaDataType.Equals("2"))
                    {
                        CallalorField = " " + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt,CallalorFlm) "; 
                    }
                    else
                    {
                        CallalorField = " iif(IsNull(CallalorSeoBt),CallalorFlm, CallalorSeoBt ) ";
                    }
                    CallalorSeoBt = "select " + CallalorField + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorZtlm Where CallalorId=" + Dzl;
                    TagTex = AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorSeoBt");
                }
                if (Did != "0" && !string.IsNullOrEmpty(Did))
                {
                    if (BeltedorBasSql.AldaRaDataType.Equals("1"))
                    {
                        // The CASE form treats an SEO title that is NULL, empty or made only of
                        // spaces as missing, and uses the name instead.
                        CallalorField = "  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                    }
                    else
                    {
                        CallalorField = " iif(IsNull(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                    }
                    CallalorSeoBt = "select " + CallalorField + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + Did;
                    TagTex = AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorSeoBt");
                }
                // Only a non-empty result seeds the title. The column levels below are appended
                // after it.
                if (TagTex != "") CallalorSeoBts = TagTex;

                //位置
                if (Dsj != "0" && !string.IsNullOrEmpty(Dsj))
                {
                    if (BeltedorBasSql.AldaRaDataType.Equals("1"))
                    {
                        CallalorField = "  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                    }
                    else
                    {
                        CallalorField = " iif(IsNull(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                    }
                    // Levels are added from narrowest to widest: list, then second-level column,
                    // then first-level column. With " - " as the separator, an item page reads
                    // like "Item - List - Column".
                    CallalorSeoBt = "select " + CallalorField + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + Dsj;
                    TagTex = AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorSeoBt");
                    Sbs.Append(TagTex);


                    // With a separator, each part is appended even if its lookup returned nothing.
                    // Without one, a part is used only when nothing came before it.
                    if (WeiSpace2.Trim().Length > 0)
                    {
                        if (CallalorSeoBts != "")
                        {
                            CallalorSeoBts = CallalorSeoBts + WeiSpace2 + Sbs.ToString();
                        }
                        else
                        {
                            CallalorSeoBts = Sbs.ToString();
                        }
                    }
                    else
                    {
                        if (CallalorSeoBts.Trim().Length == 0) CallalorSeoBts = Sbs.ToString();
                    }

                }

                // Sbs is cleared first so the second-level name is not joined to the list name
                // just appended.
                if (Dej != "0" && !string.IsNullOrEmpty(Dej))
                {
                    Sbs.Clear();
                    if (BeltedorBasSql.AldaRaDataType.Equals("1"))
                    {
                        CallalorField = "  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                    }
                    else
                    {
                        CallalorField = " iif(IsNull(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                    }
                    CallalorSeoBt = "select " + CallalorField + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Dej;
                    TagTex = AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorSeoBt");
                    Sbs.Append(TagTex);
                    if (WeiSpace2.Trim().Length > 0)
                    {
                        if (CallalorSeoBts != "")
                        {
                            CallalorSeoBts = CallalorSeoBts + WeiSpace2 + Sbs.ToString();
                        }
                        else
                        {
                            CallalorSeoBts = Sbs.ToString();
                        }
                    }
                    else
                    {
                        if (CallalorSeoBts.Trim().Length == 0) CallalorSeoBts = Sbs.ToString();
                    }

                }
                if (Dyj != "0" && !string.IsNullOrEmpty(Dyj))
                {
                    Sbs.Clear();
                    if (BeltedorBasSql.AldaRaDataType.Equals("1"))
                    {
                        CallalorField = "  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                    }
                    else
                    {
                        CallalorField = " iif(IsNull(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                    }
                    CallalorSeoBt = "select " + CallalorField + " CallalorSeoBt from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Dyj;
                    TagTex = AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorSeoBt");
                    Sbs.Append(TagTex);
                    if (WeiSpace2.Trim().Length > 0)
                    {
                        if (CallalorSeoBts != "")
                        {
                            CallalorSeoBts = CallalorSeoBts + WeiSpace2 + Sbs.ToString();
                        }
                        else
                        {
                            CallalorSeoBts = Sbs.ToString();
                        }
                    }
                    else
                    {
                        if (CallalorSeoBts.Trim().Length == 0) CallalorSeoBts = Sbs.ToString();
                    }

                }
                else if (string.IsNullOrEmpty(AldaRaFun.AldaRaRequest("Get")))//读取首页
                {
                    // This branch is reached when no first-level column is given and the request
                    // has no Get value. The site's own title, chosen by TalraRa.AllVar.WxUser, is
                    // appended as for a home page.
                    Sbs.Clear();
                    CallalorSeoBt = "select CallalorBt from " + TalraRa.AllVar.SjkQz() + "CallalorBeltedor Where CallalorWxUser='" + TalraRa.AllVar.WxUser + "'";
                    Sbs.Append(AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorBt"));
                    if (WeiSpace2.Trim().Length > 0)
                    {
                        if (CallalorSeoBts != "")
                        {
                            CallalorSeoBts = CallalorSeoBts + WeiSpace2 + Sbs.ToString();
                        }
                        else
                        {
                            CallalorSeoBts = Sbs.ToString();
                        }
                    }
                    else
                    {
                        if (CallalorSeoBts.Trim().Length == 0) CallalorSeoBts = Sbs.ToString();
                    }
                }
                // A request with Get=3 and a keyword adds the HTML-encoded keyword as another
                // title part.
                if (!string.IsNullOrEmpty(AldaRaFun.AldaRaRequest("CallalorGjc")) && AldaRaFun.AldaRaRequest("Get") == "3")
                {
                    //加载搜索的关键字
                    if (WeiSpace2.Trim().Length > 0)
                    {
                        if (CallalorSeoBts != "")
                        {
                            CallalorSeoBts = CallalorSeoBts + WeiSpace2 + HttpUtility.HtmlEncode(AldaRaFun.AldaRaRequest("CallalorGjc"));
                        }
                        else
                        {
                            CallalorSeoBts = HttpUtility.HtmlEncode(AldaRaFun.AldaRaRequest("CallalorGjc"));
                        }
                    }
                    else
                    {
                        if (CallalorSeoBts.Trim().Length == 0) CallalorSeoBts = HttpUtility.HtmlEncode(AldaRaFun.AldaRaRequest("CallalorGjc"));
                    }
                }
                // An empty result removes the tag. Otherwise any Dyj other than "0", including an
                // empty one, gets the site title appended after the column parts.
                if (string.IsNullOrEmpty(CallalorSeoBts))
                {
                    CallalorLr = CallalorLr.Replace(strTag, CallalorSeoBts);
                }
                else if (Dyj != "0")
                {
                    CallalorSeoBt = "select CallalorBt from " + TalraRa.AllVar.SjkQz() + "CallalorBeltedor Where CallalorWxUser='" + TalraRa.AllVar.WxUser + "'";
                    if (WeiSpace2.Trim().Length > 0)
                    {
                        CallalorSeoBts = CallalorSeoBts + WeiSpace2 + AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorBt");
                    }
                    else
                    {
                        if (CallalorSeoBts.Trim().Length == 0) CallalorSeoBts = AldaRaData.GetFieldValue(CallalorSeoBt, "CallalorBt");
                    }
                    CallalorLr = CallalorLr.Replace(strTag, CallalorSeoBts);
                }
                else
                { 
                    CallalorLr = CallalorLr.Replace(strTag, CallalorSeoBts);
                }
                // The title is cleared so the next tag starts building from nothing.
                CallalorSeoBts = "";
                TagMath = Regex.Match(CallalorLr, TagSer); //表示从指定的位置上查找下一个匹配项
                strTag = TagMath.ToString();
                if (strTag.Length > strTag.IndexOf(EditLable) + EditLable.Length) strTag = strTag.Substring(0, strTag.IndexOf(EditLable) + EditLable.Length);
            }
            return CallalorLr;
        }
        #endregion

        #region app分享标签
        /// <summary>
        /// app分享标签
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Dyj"></param>
        /// <param name="Dej"></param>
        /// <param name="Dsj"></param>
        /// <param name="Did"></param>
        /// <param name="Dym"></param>
        /// <param name="Dzj"></param>
        /// <param name="Dlr"></param>
        /// <param name="BeltedorGjc"></param>
        /// <param name="Space"></param>
        /// <returns></returns>
        public string GarleVexAppShare(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            // curStrLength is the offset just past the first closing marker, measured within the
            // text cut from the first opening marker.
            int curStrLength = 0;//读取的数发的大小
            string strTitle = "";
            string strDesc = "";
            string strUrl = "";
            string strImage = "";

            string EditLable = "{/garlevex:appshare}";
            string strShare = "";   //分享json格式标签字段

            string TagSer = "{garlevex:appshare}[\\D|\\d]+" + EditLable;
            Match TagMath = Regex.Match(CallalorLr, TagSer); //表示从指定的位置上查找下一个匹配项
            string strTag = TagMath.ToString();
            if (strTag.Length > strTag.IndexOf(EditLable) + EditLable.Length) strTag = strTag.Substring(0, strTag.IndexOf(EditLable) + EditLable.Length);
            // strTagOk keeps the full tag text to replace, because strTag and TagSer are reused
            // for other values inside the loop.
            string strTagOk = strTag;//存放起始符及结尾符
            string ShiThis = "";
            int StrBody = 0;//取值
            int StrEndBody = 0;//结束取值
            // ShiThis is emptied on every pass, so the loop ends only when no further tag matches.
            // Each pass replaces or removes the tag it found.
            while (TagMath.Success && ShiThis.IndexOf(strTag) == -1)
            {
                // Only the first tag that yields items produces share markup. Once strShare is
                // set, later tags are simply removed.
                if (strShare.Length == 0)
                {

                    // The tag is cut again, from the first opening marker to the end of the text,
                    // then trimmed at its first closing marker. TagSer temporarily holds that tag
                    // text.
                    StrBody = CallalorLr.IndexOf("{garlevex:appshare}");
                    StrEndBody = CallalorLr.Length - StrBody;
                    strTag = CallalorLr.Substring(StrBody, StrEndBody);//从起始符取值
                    curStrLength = strTag.IndexOf(EditLable) + EditLable.Length;
                    TagSer = strTag.Substring(0, curStrLength);//截取切割
                    string strTagSpan = TagSer.Replace("{garlevex:appshare}", "").Replace(EditLable, "");//及中间内容字符串
                    // Items look like [appsharetitle:Hello]. Group 1 must start and end with a
                    // word character, and "." does not cross a newline.
                    Regex reg1 = new Regex("\\[appshare(\\w+.*\\w+)]");
                    MatchCollection MatchColl = reg1.Matches(strTagSpan);

                    string[] Type = { "app:", "title:", "desc:", "image:", "link:" };
                    string[] strResult = { "", "", "", "", "" };
                    if (MatchColl.Count > 0)
                    {
                        for (StrBody = 0; StrBody < MatchColl.Count; StrBody++)
                        {
                            Match m = MatchColl[StrBody];
                            string matchStr = m.Groups[1].Value;
                            // Each item is matched by prefix. For "title:Hello", the prefix
                            // "title:" fills strResult[1] with "Hello". The first matching prefix
                            // wins, and a later item of the same type overwrites an earlier one.
                            for (int j = 0; j < 5; j++)
                            {
                                if (AldaRaFun.AldaRaGetString(matchStr, 0, Type[j].Length) == Type[j])
                                {
                                    strResult[j] = matchStr.Remove(0, Type[j].Length);
                                    break;
                                }
                            }
                        }
                        strTitle = strResult[1];
                        strDesc = strResult[2];
                        strImage = strResult[3];
                        strUrl = strResult[4];

                        strShare = BeltedorWechatSet.setWechatShare(HdhStruct.GhNow(), strTitle, strDesc, strImage, strUrl);//微信分享
                        // The built markup replaces the tag. If no items matched, the tag is
                        // removed and strShare stays empty, so the next tag is tried in the same
                        // way.
                        CallalorLr = CallalorLr.Replace(strTagOk, strShare);

                    }
                    else { CallalorLr = CallalorLr.Replace(strTagOk, ""); }
                }
                else { CallalorLr = CallalorLr.Replace(strTagOk, ""); }
                ShiThis = "";
                // The search pattern is rebuilt because TagSer was overwritten with tag text
                // above.
                TagSer = "{garlevex:appshare}[\\D|\\d]+" + EditLable;
                TagMath = Regex.Match(CallalorLr, TagSer); //表示从指定的位置上查找下一个匹配项
                strTag = TagMath.ToString();
                if (strTag.Length > strTag.IndexOf(EditLable) + EditLable.Length) strTag = strTag.Substring(0, strTag.IndexOf(EditLable) + EditLable.Length);
                strTagOk = strTag;
            }
            return CallalorLr;
        }
        #endregion

    }
}
