/*
 * Builds static HTML for a site's page kinds (special topic, home, comment, search, personal space
 * and content) by loading a template file and running it through one shared tag-parsing pipeline.
 * All methods except content first require a non-blank Gh.BeltedorGetPcSjDir and a configured
 * template directory. They pick a template name, either from Gh settings or from a database column
 * whose name is BeltedorGetPcSjDir, store it in the session under AllVar.SesTempFile and read the
 * file from CallalorSsMl + TempDir + that name. Every page method then hands the text to
 * Templable, which expands labels and rewrites relative paths. Problems are reported through
 * AldaRaFun.AldaRaOver with a message from BeltedorAllCw.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.HdhPublic;
using TalraRa.BeltedorPublic;
using QuameNo;
using BrimeRix.HdhShare;
using AldaRaSub;
using System.Data;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// BeltedorToHtml类.静态HTML页面生成解析
    /// </summary>
    public class BeltedorToHtml
    {
        /// <summary>
        /// One label parser is shared by every call on this object, so Templable calls SetDefDir on
        /// it before each use to point it at the current Gh.
        /// </summary>
        BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();

        #region 内部方法

        /// <summary>
        /// 解析模板内容中的标签并返回生成的静态HTML
        /// </summary>
        public string Templable(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Empty template text is returned as is, with no parsing step run.
            if (CallalorLr.Length > 0)
            {
                BeltedorToLabel.SetDefDir(Gh);
                // Parsing runs twice and the second call receives the first call's output, so text
                // left as a tag after one pass gets a second pass.
                CallalorLr = HdhParseHtml.Parsing(CallalorLr, Hegr, Gh);
                CallalorLr = HdhParseHtml.Parsing(CallalorLr, Hegr, Gh);
                CallalorLr = BeltedorToLabel.GarleVexContentListLabel(CallalorLr, Hegr, Gh);
                // Each double-quoted value starting with "../" is re-rooted at CallalorSsMl, e.g.
                // with CallalorSsMl "/site/" the text "../css/a.css" becomes "/site/css/a.css";
                // single-quoted or unquoted paths are left unchanged.
                CallalorLr = CallalorLr.Replace("\"../", "\"" + Gh.GhCallalorBeltedor.CallalorSsMl);
                //添加HDH自动替换标签的代码开始
                if (Gh._boolDonforkqymrzgn)
                {
                    // Runs last and only when Gh._boolDonforkqymrzgn is set, so it sees the fully
                    // expanded page.
                    CallalorLr = HdhDoDef.HdhRunIsOk(CallalorLr, Gh);
                }
                //添加HDH自动替换标签的代码结束
            }
            return CallalorLr;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 网站专题页面生成静态HTML
        /// </summary>
        public string special(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            BeltedorAllCw hac = new BeltedorAllCw();
            string HtmlStr = "";
            string sss = "";
            // ssmp is the default message reported when no template setup is available.
            string ssmp = hac.Error_Qszwzmb;
            if (!string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                {
                    // When the directory field equals AllVar.SysGetSjDir, the quoted 'admin/' path
                    // inside the message is moved one level up to '../admin/'.
                    ssmp = ssmp.Replace("'admin/'", "'../admin/'");
                }
                string ssDir = Gh.GhCallalorBeltedor.CallalorSsMl;
                string MbDir = Gh.GhCallalorBeltedor.TempDir;
                // A blank TempDir is reported with ssmp and yields an empty string; index, comment
                // and search return null in the same case.
                if (MbDir.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(ssmp);
                    return "";
                }
                // A positive Dzt takes priority over Dzl; the template name is read from
                // CallalorZtxq by that id, from the column named by BeltedorGetPcSjDir.
                if (Hegr.Dzt > 0)
                {
                    sss = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId=" + Hegr.Dzt.ToString();
                    sss = AldaRaData.GetFieldValue(sss, Gh.BeltedorGetPcSjDir);
                    // A name shorter than 3 characters after trimming counts as a missing template
                    // and is reported with Error_Mbwjicz.
                    if (sss.Trim().Length < 3)
                    {
                        AldaRaFun.AldaRaOver(hac.Error_Mbwjicz);
                    }
                }
                else
                {
                    if (Hegr.Dzl > 0)
                    {
                        sss = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + Hegr.Dzl.ToString();
                        sss = AldaRaData.GetFieldValue(sss, Gh.BeltedorGetPcSjDir);
                        if (sss.Trim().Length < 3)
                        {
                            AldaRaFun.AldaRaOver(hac.Error_Mbwjicz);
                        }
                    }
                    else
                    {
                        // With neither Dzt nor Dzl positive, null is returned and no message is
                        // reported.
                        return null;
                    }
                }
                // The name goes through the session and is read back to build the path, so the
                // session keeps the last template name used.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, sss);
                // Parts are joined without separators: "/site/" + "tpl/" + "topic.html" gives
                // "/site/tpl/topic.html", so configured values must carry their own slashes.
                HtmlStr = AldaRaFile.AldaRaGetFileContent(ssDir + MbDir + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                HtmlStr = Templable(HtmlStr, Hegr, Gh);
                return HtmlStr;
            }
            else
            {
                AldaRaFun.AldaRaOver(ssmp);
                return "";
            }
        }

        /// <summary>
        /// 网站首页生成静态HTML
        /// </summary>
        public string index(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            BeltedorAllCw hac = new BeltedorAllCw();
            string HtmlStr = "";
            string ssmp = hac.Error_Qszwzmb;
            // Unlike special, the message rewrite happens here before the blank-directory check.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                ssmp = ssmp.Replace("'admin/'", "'../admin/'");
            }
            string ssDir = Gh.GhCallalorBeltedor.CallalorSsMl;
            if (!string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                string MbDir = Gh.GhCallalorBeltedor.TempDir;
                if (MbDir.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(ssmp);
                    return null;
                }
                // The home template name comes straight from Gh settings, with no database lookup.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, Gh.GhCallalorBeltedor.TempIndex);
                HtmlStr = AldaRaFile.AldaRaGetFileContent(ssDir + MbDir + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                HtmlStr = Templable(HtmlStr, Hegr, Gh);
                return HtmlStr;
            }
            else
            {
                AldaRaFun.AldaRaOver(ssmp);
                return null;
            }
        }

        /// <summary>
        /// 网站评论首页生成静态HTML
        /// </summary>
        public string comment(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            BeltedorAllCw hac = new BeltedorAllCw();
            string HtmlStr = " ";
            string ssmp = hac.Error_Qszwzmb;
            if (!string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                {
                    ssmp = ssmp.Replace("'admin/'", "'../admin/'");
                }
                string ssDir = Gh.GhCallalorBeltedor.CallalorSsMl;
                string MbDir = Gh.GhCallalorBeltedor.TempDir;
                if (MbDir.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(ssmp);
                    return null;
                }
                // Same flow as index, using the comment template name TempComment.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, Gh.GhCallalorBeltedor.TempComment);
                HtmlStr = AldaRaFile.AldaRaGetFileContent(ssDir + MbDir + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                HtmlStr = Templable(HtmlStr, Hegr, Gh);
                return HtmlStr;
            }
            else
            {
                AldaRaFun.AldaRaOver(ssmp);
                return null;
            }
        }

        /// <summary>
        /// 网站搜索首页生成静态HTML
        /// </summary>
        public string search(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string key = Hegr.CallalorGjc;
            BeltedorAllCw hac = new BeltedorAllCw();
            string HtmlStr = " ";
            string rtSql = "";
            string ssmp = hac.Error_Qszwzmb;
            // The keyword is normalized through AldaRaObjectToString and trimmed before any
            // checks.
            key = AldaRaFun.AldaRaObjectToString(key).Trim();
            // Keyword recording is optional and runs before the page is built; the page is
            // produced whatever the recording outcome.
            if (Gh._boolDonforhdhtagsssjl)
            {
                // Only keywords of 2 to 20 characters after trimming are recorded.
                if (key.Trim().Length > 1 && key.Trim().Length < 21)
                {
                    if (!AldaRaFun.AldaRaStringIsContainSpecialChar(key, ""))
                    {
                        // Single quotes are doubled so the keyword can sit inside a SQL string
                        // literal, e.g. O'Neil becomes O''Neil.
                        string sqlKey = key.Replace("'", "''");
                        string Szm = AldaRaSpell.GetHeadOfSingleChs(key);
                        // Szm keeps the initial from AldaRaSpell only if it is a single character
                        // and one of the letters A to Z, in either case; otherwise it becomes "_".
                        if (AldaRaFun.AldaRaGetCharLength(Szm) > 1)
                        {
                            Szm = "_";
                        }
                        if (!"ABCDEFGHIJKLMNOPQRSTUVWXYZ".Contains(Szm.ToUpper()))
                        {
                            Szm = "_";
                        }
                        // Keywords are counted per text and language code, so the same word in two
                        // languages gives two rows.
                        rtSql = "select count(*) from " + AllVar.SjkQz() + "CallalorTagsLr where CallalorGjcmc='" + sqlKey + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                        if (AldaRaData.CountCmd(rtSql).Equals(0))
                        {
                            if (Gh._boolDonforhdhtagsssjl && key.Length > 0)
                            {
                                if (websafe.CheckData(key) == false)
                                {
                                    // A new keyword row starts with search count 1 and fixed
                                    // values for the other columns; when websafe.CheckData returns
                                    // true no row is inserted.
                                    rtSql = "insert into " + AllVar.SjkQz() + "CallalorTagsLr(CallalorGjcmc,CallalorSszs,CallalorSsfl,CallalorDkfs,CallalorZxfs,CallalorKqzt,CallalorSzm,CallalorYydh) values('" + sqlKey + "',1,0,2,1,2,'" + Szm + "','" + Gh.BeltedorNowLanguageCode + "')";
                                }
                                else
                                {
                                    rtSql = "";
                                }
                            }
                            else
                            {
                                rtSql = "";
                            }
                        }
                        else
                        {
                            // An existing keyword has its search count raised by one and its
                            // initial refreshed.
                            rtSql = "update " + AllVar.SjkQz() + "CallalorTagsLr set CallalorSszs=CallalorSszs+1,CallalorSzm='" + Szm + "' where CallalorGjcmc='" + sqlKey + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                        }
                        // An empty statement means nothing is to be written, so the command runs
                        // only when text was built.
                        if (rtSql.Trim().Length > 5)
                        {
                            AldaRaData.ExecuteCmd(rtSql);
                        }
                    }
                }
            }
            //上面是对搜索关键字的个性化记录

            if (!string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                {
                    ssmp = ssmp.Replace("'admin/'", "'../admin/'");
                }
                string ssDir = Gh.GhCallalorBeltedor.CallalorSsMl;
                string MbDir = Gh.GhCallalorBeltedor.TempDir;
                if (MbDir.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(ssmp);
                    return null;
                }
                // Same flow as index, using the search template name TempSearch.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, Gh.GhCallalorBeltedor.TempSearch);
                HtmlStr = AldaRaFile.AldaRaGetFileContent(ssDir + MbDir + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                HtmlStr = Templable(HtmlStr, Hegr, Gh);
                return HtmlStr;
            }
            else
            {
                AldaRaFun.AldaRaOver(ssmp);
                return null;
            }
        }

        /// <summary>
        /// 网站个人首页生成静态HTML
        /// </summary>
        public string space(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            BeltedorAllCw hac = new BeltedorAllCw();
            string HtmlStr = " ";
            string ssmp = hac.Error_Qszwzmb;
            if (!string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                {
                    ssmp = ssmp.Replace("'admin/'", "'../admin/'");
                }
                string ssDir = Gh.GhCallalorBeltedor.CallalorSsMl;
                string MbDir = Gh.GhCallalorBeltedor.TempDir;
                if (MbDir.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(ssmp);
                    return "";
                }
                // Same flow as special, using TempSpace, and an empty string is returned on
                // failure.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesTempFile, Gh.GhCallalorBeltedor.TempSpace);
                HtmlStr = AldaRaFile.AldaRaGetFileContent(ssDir + MbDir + AldaRaFun.FunGetSesVal(AllVar.SesTempFile));
                HtmlStr = Templable(HtmlStr, Hegr, Gh);
                return HtmlStr;
            }
            else
            {
                AldaRaFun.AldaRaOver(ssmp);
                return "";
            }
        }

        /// <summary>
        /// 网站内容页页面生成静态HTML
        /// </summary>
        public string content(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // The ids become strings; some checks below compare with the text "0" and others use
            // AldaRaGetNum's numeric value.
            string tax1 = Hegr.Dyj.ToString();
            string tax2 = Hegr.Dej.ToString();
            string tax3 = Hegr.Dsj.ToString();
            string tax4 = Hegr.Did.ToString();
            string tax5 = Hegr.Dlr.ToString();
            BeltedorAllCw hac = new BeltedorAllCw();
            string sss;
            string HtmlStr;
            string rtDjsdir = "";
            string rtSql;
            string ssmp = hac.Error_Qszwzmb;
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                ssmp = ssmp.Replace("'admin/'", "'../admin/'");
            }
            if (!string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                // Nested query: the inner part reads the column named by BeltedorGetPcSjDir from
                // CallalorBeltedor for AllVar.WxUser and the current language; the outer part maps
                // that id to CallalorWj in CallalorXtmb.
                rtSql = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                rtSql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorXtmb where CallalorId=(" + rtSql + ")";
                sss = AldaRaData.GetFieldValue(rtSql, "CallalorWj");
                // sss becomes the folder between CallalorSsMl and the template name; empty means
                // no template set is configured.
                if (sss.Trim().Length == 0)
                {
                    AldaRaFun.AldaRaOver(ssmp);
                    return null;
                }
                // Dyj only, Dej zero: template from the CallalorWzlm row for Dyj. E.g. Dyj 3, Dej
                // 0 matches here, while Dyj 3, Dej 5 skips to the next block.
                if (tax1 != "0" && AldaRaFun.AldaRaGetNum(tax2) == 0)
                {
                    rtSql = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + tax1;
                    rtDjsdir = AldaRaData.GetFieldValue(rtSql, Gh.BeltedorGetPcSjDir);
                    // A name with no "." at index 1 or later, such as "" or ".html", counts as a
                    // missing template.
                    if (rtDjsdir.IndexOf(".") < 1)
                    {
                        AldaRaFun.AldaRaOver(hac.Error_Mbwjicz);
                    }
                }
                // Dyj and Dej set, Dsj and Did zero: template from the CallalorWzlm row for Dej.
                if (tax1 != "0" && tax2 != "0" && AldaRaFun.AldaRaGetNum(tax3) == 0 && AldaRaFun.AldaRaGetNum(tax4) == 0)
                {
                    rtSql = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + tax2;
                    rtDjsdir = AldaRaData.GetFieldValue(rtSql, Gh.BeltedorGetPcSjDir);
                    if (rtDjsdir.IndexOf(".") < 1)
                    {
                        AldaRaFun.AldaRaOver(hac.Error_Mbwjicz);
                    }
                }
                // Dyj, Dej and Dsj set, Did zero: template from the CallalorWzLb row for Dsj.
                if (tax1 != "0" && tax2 != "0" && tax3 != "0" && AldaRaFun.AldaRaGetNum(tax4) == 0)
                {
                    rtSql = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + tax3;
                    rtDjsdir = AldaRaData.GetFieldValue(rtSql, Gh.BeltedorGetPcSjDir);
                    if (rtDjsdir.IndexOf(".") < 1)
                    {
                        AldaRaFun.AldaRaOver(hac.Error_Mbwjicz);
                    }
                }
                // A non-zero Dlr takes precedence over Did; its CallalorZjLr row supplies the
                // template and its CallalorSl count is raised only when a name with a dot was
                // found.
                if (tax5 != "0")
                {
                    rtSql = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorZjLr where CallalorId=" + tax5;
                    rtDjsdir = AldaRaData.GetFieldValue(rtSql, Gh.BeltedorGetPcSjDir);
                    if (rtDjsdir.IndexOf(".") > 0)
                    {
                        rtSql = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorZjLr  set CallalorSl=CallalorSl+1 where CallalorId=" + tax5;
                        AldaRaData.ExecuteCmd(rtSql);
                    }
                    else
                    {
                        AldaRaFun.AldaRaOver(hac.Error_Mbwjicz);
                    }
                }
                else
                {
                    // Otherwise a non-zero Did selects the CallalorWzLr row, whose CallalorDjs
                    // count is raised under the same condition.
                    if (tax4 != "0")
                    {
                        rtSql = "select " + Gh.BeltedorGetPcSjDir + "  from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + tax4;
                        rtDjsdir = AldaRaData.GetFieldValue(rtSql, Gh.BeltedorGetPcSjDir);
                        if (rtDjsdir.IndexOf(".") > 0)
                        {
                            rtSql = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr  set CallalorDjs=CallalorDjs+1 where CallalorId=" + tax4;
                            AldaRaData.ExecuteCmd(rtSql);
                        }
                        else
                        {
                            AldaRaFun.AldaRaOver(hac.Error_Mbwjicz);
                        }
                    }
                }
                // Content pages skip TempDir and the session; when no block above matched,
                // rtDjsdir stays empty and the path is just CallalorSsMl + sss.
                HtmlStr = AldaRaFile.AldaRaGetFileContent(Gh.GhCallalorBeltedor.CallalorSsMl + sss + rtDjsdir);
                HtmlStr = Templable(HtmlStr, Hegr, Gh);
                return HtmlStr;
            }
            else
            {
                AldaRaFun.AldaRaOver(ssmp);
                return null;
            }
        }

        #endregion
    }
}
