/*
 * Expands custom tags inside a page template string, replacing each with the contents of a
 * template file or a value read from the database. Each public method takes the current page text
 * and two request objects, finds one or more tag families with regular expressions, and resolves
 * each captured key. It then returns the text with every resolved tag replaced and every
 * unresolved tag either removed or left in place, depending on the family. The class keeps no
 * fields, so all work flows through the returned string, and callers must keep each result and
 * pass it on to the next method. Database reads go through AldaRaData, and every table name is
 * prefixed with AllVar.SjkQz().
 */
using System;
using System.Text.RegularExpressions;

using TalraRa;
using TalraRa.BeltedorPublic;
using TalraRa.BeltedorModel;

using AldaRaSub;

using FennoNor;

using TalraRa.PrivaNix;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// Implements IBeltedorToLabel with five independent tag-expansion methods. None of them
    /// depends on another having run first, so the caller decides the order in which tag families
    /// are expanded.
    /// </summary>
    public class BeltedorToLabel : TalraRa.BeltedorInterface.IBeltedorToLabel
    {

        #region 文件模样 
        //html文件
        public string GarleVexTemplateWj(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Resolves two families. Include tags of the form {templatefile:[name]} are replaced
            // by the labelled contents of a template file. Refresh tags of the form
            // {aldara:refresmillisecond[n]} are handled afterwards, so refresh tags that arrive
            // through included files are handled as well.
            string pattern = "";
            string Donforstr = "";
            string js = "";
            // The search pattern (\w+.*?\w+)]} needs a name that starts and ends with a word
            // character and has at least two characters. For example, {templatefile:[head.html]}
            // captures head.html, but {templatefile:[a]} is never matched and stays in the page.
            js = "{templatefile:[";
            //根据访问是否手机设备读取不同的目录
            string CallalorTp;
            // The full file path is built as site root + device folder + captured name. For
            // instance, a root of /site/, a folder of pc/ and the name head.html give
            // /site/pc/head.html.
            string CallalorDz;

            // Only the exact value "CallalorPcMb" selects the PC template folder. Any other value
            // selects the mobile folder.
            if (Gh.BeltedorGetPcSjDir.Equals("CallalorPcMb"))
            {
                CallalorTp = Gh.GhCallalorBeltedor.CallalorPcMbbm;
            }
            else
            {
                CallalorTp = Gh.GhCallalorBeltedor.CallalorSjMbbm;
            }


            //这里开始处理
            MatchCollection Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+.*?\w+)]}");
            int i;

            // Each pass rescans the whole text after the replacements, so an included file that
            // itself contains include tags is expanded on the next pass. The loop ends only when a
            // scan finds no include tag at all.
            while (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    // Group 1 is the name between "[" and "]}". Because the lazy .*? stops at the
                    // first "]}", two include tags on one line are captured separately.
                    pattern = Donforp[i].Groups[1].Value;
                    //获取模板的地址
                    CallalorDz = CallalorTp + pattern;
                    //拼接模板的实际地址
                    CallalorDz = Gh.GhCallalorBeltedor.CallalorSsMl + CallalorDz;
                    //获取对应模板的内容

                    Donforstr = AldaRaFile.AldaRaGetFileContent(CallalorDz);
                    //不是读取数据库，这儿不需要解析全局变量
                    Donforstr = BeltedorDoDef.BeltedorLableChange(Donforstr);
                    
                    //字符串替换
                    CallalorLr = CallalorLr.Replace(js + pattern + "]}", Donforstr);
                }
                //重新匹配判断

                Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+.*?\w+)]}");
            }

            //刷新时间解析
            js = "{aldara:refresmillisecond[";
            // Tags look like {aldara:refresmillisecond[3000]}. Any value above zero starts the
            // refresh and removes the tag. A zero or negative value leaves the tag in the page. A
            // value that throws during conversion removes the tag without a refresh.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+_*\w+)]}");
            // Refresh values must match \w+_*\w+, so they need at least two word characters and
            // cannot contain a decimal point. For example, [3000] matches, but [5] or [1.5] never
            // match and stay in the page untouched.
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    if (pattern.Length > 0)
                    {
                        try
                        {
                            // Only this conversion and the refresh call sit inside the try. If
                            // either one throws, the catch below strips the tag.
                            double Donforid = AldaRaFun.AldaRaGetDoubleAll(pattern.Trim());
                            if (Donforid > 0)
                            {
                                //开始刷新页面
                                AldaRaVoid.BeltedorRefreshOut(Donforid);
                                //替换当前
                                CallalorLr = CallalorLr.Replace(js + pattern + "]}", "");
                            }

                        }
                        catch
                        {
                            CallalorLr = CallalorLr.Replace(js + pattern + "]}", "");
                        }
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]}", "");
                    }

                }
            }
            // The returned text has all include tags expanded. Refresh tags with a positive value
            // have been removed after starting the refresh.
            return CallalorLr;
        }
        #endregion

        #region 模块解析

        //WZ模块解析
        public string GarleVexModuel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Tags look like [module:code]. The code is matched against CallalorDh in the current
            // language. Its category id is read first, and that id is then used to read the
            // content row.
            string js = "[module:";
            // Resolves five module families: [module:], [modulephoto:], [moduletitle:],
            // [moduleprofile:] and [moduletolink:]. Each family reads a different column of the
            // content row for the category whose code matches the tag, always in the current
            // language.
            string pattern;

            string dsql = "";
            int i;
            // The code must consist of word characters only. A tag containing a hyphen or a space
            // never matches and stays in the page.
            MatchCollection Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    string wz = "";
                    pattern = Donforp[i].Groups[1].Value;
                    //获取大栏目
                    dsql = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorDh='" + pattern + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    // GetFieldValue returns the category id as text. When the code has no row, or
                    // the id is not a positive number, the second query is skipped and the tag is
                    // removed.
                    string dCode = AldaRaData.GetFieldValue(dsql, "CallalorId");

                    if (AldaRaFun.AldaRaGetNum(dCode) > 0)
                    {
                        dsql = "select CallalorLr from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + dCode + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";

                        // Stored content may contain the BeltedorUpWj.UpWj_Djml placeholder, which
                        // is replaced by the site root CallalorSsMl so that relative paths in the
                        // content resolve against this site.
                        wz = AldaRaData.GetFieldValue(dsql, "CallalorLr");
                        //这里替换WZL，同时判断是否为空
                        wz = wz.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);
                    }
                    else
                    {
                        wz = "";
                    }

                    //结果判断
                    if (wz.Length > 0)
                    {
                        // String.Replace changes every copy of the tag at once. A tag repeated in
                        // the page is therefore fully resolved by its first match, and later
                        // matches with the same text only repeat the queries.
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", wz);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }

                }
            }

            //PHOTO模块解析
            js = "[modulephoto:";
            // Photo tags go through the same two-step lookup as [module:], but it is folded into
            // one query with a subselect on the category code.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    string Donfortpl = "";
                    pattern = Donforp[i].Groups[1].Value;

                    // The inner select finds the category id by code and language. The outer
                    // select reads the picture column CallalorTp of that category's content row in
                    // the same language.
                    dsql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorDh='" + pattern + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "') and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";

                    // The root is prefixed before the length check. As a result, an empty picture
                    // field still produces the root path whenever CallalorSsMl is not empty.
                    Donfortpl = Gh.GhCallalorBeltedor.CallalorSsMl + (AldaRaData.GetFieldValue(dsql, "CallalorTp"));

                    //这里替换WZL，同时判断是否为空
                    Donfortpl = Donfortpl.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    //结果判断
                    if (Donfortpl.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donfortpl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }

                }
            }

            //TITLE模块解析
            js = "[moduletitle:";
            // Title tags read CallalorDp from the same content row. Unlike photos, the value gets
            // no root prefix, so an empty field removes the tag.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    string Donfortpl = "";
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select CallalorDp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorDh='" + pattern + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "') and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";

                    // If the subselect finds no category, the outer query has nothing to match.
                    // The tag is then blanked by the length check below, assuming GetFieldValue
                    // returns an empty string in that case.
                    Donfortpl = (AldaRaData.GetFieldValue(dsql, "CallalorDp"));

                    //这里替换WZL，同时判断是否为空
                    Donfortpl = Donfortpl.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    //结果判断
                    if (Donfortpl.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donfortpl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }

                }
            }

            //简介模块解析
            js = "[moduleprofile:";
            // Profile tags read Callalor1000 of the category's content row and follow the same
            // placeholder swap and blank-on-empty rule as titles.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    string Donfortpl = "";
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select Callalor1000 from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorDh='" + pattern + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "') and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";

                    Donfortpl = (AldaRaData.GetFieldValue(dsql, "Callalor1000"));

                    //这里替换WZL，同时判断是否为空
                    Donfortpl = Donfortpl.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    //结果判断
                    if (Donfortpl.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donfortpl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }

                }
            }

            //链接模块解析
            js = "[moduletolink:";
            // Link tags read CallalorYswz of the category's content row. The stored value is
            // inserted as is, apart from the placeholder swap.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    string Donfortpl = "";
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select CallalorYswz from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorDh='" + pattern + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "') and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";

                    Donfortpl = (AldaRaData.GetFieldValue(dsql, "CallalorYswz"));

                    //这里替换WZL，同时判断是否为空
                    Donfortpl = Donfortpl.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    //结果判断
                    if (Donfortpl.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donfortpl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }

                }
            }

            // The returned text has every matched module tag of all five families either filled in
            // or removed.
            return CallalorLr;
        }
        #endregion

        #region 投放解析
        //广告标题解析
        public string GarleVexAdvertBt(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Resolves [advert:key] tags to the CallalorMc name of an advert category in
            // CallalorGgLb. The key may be either a numeric id or a text code.
            string pattern;
            int i;
            string dsql = "";
            string Donforc = "";

            string js = "[advert:";
            // "." does not match a newline, and the lazy capture ends at the first "]" after the
            // tag, so two [advert:] tags on one line are matched separately.
            MatchCollection Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(.*?)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    // A key that AldaRaGetNum reads as positive is looked up by CallalorId, and
                    // any other key is looked up by CallalorDh. For example, [advert:12] reads the
                    // row with id 12, while [advert:top] reads the row whose code is top.
                    if (AldaRaFun.AldaRaGetNum(pattern) > 0)
                    {
                        dsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorGgLb  where CallalorId=" + pattern;
                    }
                    else
                    {
                        // Single quotes in the code are doubled so that they stay inside the SQL
                        // string literal.
                        dsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorGgLb  where CallalorDh='" + pattern.Replace("'", "''") + "'";
                    }

                    // A name made only of whitespace is treated as empty by the Trim check that
                    // follows, so the tag is removed.
                    Donforc = AldaRaData.GetFieldValue(dsql, "CallalorMc");
                    //结果判断
                    if (Donforc.Trim().Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donforc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }
                }
            }

            return CallalorLr;
        }
        //普通广告解析
        public string GarleVexTextAds(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Resolves several advert and material tag families. Each family counts matching rows
            // first, then reads one column when the row exists. A missing row removes the tag, so
            // the page never shows an unresolved tag of these families.
            string pattern;
            int i;
            string dsql = "";
            string Donforc = "";
            string Donforwz = "";
            string Donforsj = "";
            string CallalorGgWz = "";

            string js = "{aldara:adcontent[";
            // Tags look like {aldara:adcontent[5_CallalorWz]}. The part before the first "_" is
            // the ad id, and the part after it is the column to read. Because \w also matches "_",
            // for "5_Callalor_Wz" only "Callalor" becomes the column.
            MatchCollection Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+_*\w+)]}");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;

                    //判断分隔符
                    if (pattern.IndexOf('_') > 0)
                    {
                        // Every failure inside this block removes the tag, including an exception
                        // thrown by the split, the number check or either query.
                        try
                        {
                            // Only the first two pieces of the split are used. For 5_CallalorWz
                            // the id is 5 and the column is CallalorWz.
                            Donforc = pattern.Split('_')[0];
                            Donforwz = pattern.Split('_')[1];
                            if (AldaRaFun.AldaRaGetNum(Donforc) > 0)
                            {
                                CallalorGgWz = "CallalorId=" + Donforc;

                                dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr where " + CallalorGgWz;

                                // The count query confirms that the ad row exists before the
                                // column read. With no row, the tag is removed instead of being
                                // filled with whatever GetFieldValue returns for an empty result.
                                if (AldaRaData.CountCmd(dsql) > 0)
                                {
                                    // The column named in the tag is put directly into the select
                                    // list and then read back by the same name. A different column
                                    // can therefore be read just by changing the tag text.
                                    dsql = "select " + Donforwz + "  from " + AllVar.SjkQz() + "CallalorGgLr  where " + CallalorGgWz;

                                    Donforsj = AldaRaData.GetFieldValue(dsql, Donforwz);
                                    CallalorLr = CallalorLr.Replace(js + pattern + "]}", Donforsj);
                                }
                                else
                                {
                                    CallalorLr = CallalorLr.Replace(js + pattern + "]}", "");
                                }
                            }
                            else
                            {
                                CallalorLr = CallalorLr.Replace(js + pattern + "]}", "");
                            }

                        }
                        catch
                        {
                            CallalorLr = CallalorLr.Replace(js + pattern + "]}", "");
                        }
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]}", "");
                    }

                }
            }

            js = "[textads:";
            // [textads:id] is replaced by the CallalorSm column of the ad row with that id.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;

                    // The captured key is used as the numeric CallalorId without quotes. A
                    // non-numeric key such as [textads:abc] goes into the query as a bare word.
                    dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr where CallalorId=" + pattern;

                    if (AldaRaData.CountCmd(dsql) > 0)
                    {
                        dsql = "select CallalorSm from " + AllVar.SjkQz() + "CallalorGgLr  where CallalorId=" + pattern;

                        Donforc = AldaRaData.GetFieldValue(dsql, "CallalorSm");
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donforc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }
                }
            }

            //图片地址解析
            js = "[picads:";
            // [picads:id] reads the first picture column CallalorWj and always prefixes the site
            // root, even when the stored value is empty.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr where CallalorId=" + pattern;

                    if (AldaRaData.CountCmd(dsql) > 0)
                    {
                        dsql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorGgLr  where CallalorId=" + pattern;

                        Donforc = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(dsql, "CallalorWj");
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donforc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }
                }
            }

            //调用1-4
            string[] spic = {"one", "two", "three", "four" };
            // This array runs parallel to spic: index k pairs "[picads" + spic[k] + ":" with
            // column sdir[k]. Both arrays must keep the same length and order. For example,
            // [picadsthree:5] reads CallalorWjThr of ad 5.
            string[] sdir = { "CallalorWj", "CallalorWjTwo", "CallalorWjThr", "CallalorWjFor" };
            // The [picads:] family resolved above does not collide with these numbered tags. In
            // [picadsone:5], "picads" is followed by "o" rather than ":", so the earlier pattern
            // never matched it.
            for (int k = 0; k < spic.Length; k++)
            {
                js = "[picads" + spic[k] + ":";
                // Only the leading "[" is escaped by hand. For k = 1 the pattern becomes
                // \[picadstwo:(\w+)], and the trailing "]" is read by the regex as a literal.
                Donforp = Regex.Matches(CallalorLr, @"\" + js + @"(\w+)]");
                if (Donforp.Count > 0)
                {
                    for (i = 0; i < Donforp.Count; i++)
                    {
                        pattern = Donforp[i].Groups[1].Value;

                        dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr where CallalorId=" + pattern;

                        if (AldaRaData.CountCmd(dsql) > 0)
                        {
                            dsql = "select " + sdir[k] + " from " + AllVar.SjkQz() + "CallalorGgLr  where CallalorId=" + pattern;

                            // As with [picads:], the site root is prefixed to the stored file path
                            // without any check on its form.
                            Donforc = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(dsql, sdir[k]);
                            CallalorLr = CallalorLr.Replace(js + pattern + "]", Donforc);
                        }
                        else
                        {
                            CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                        }
                    }
                }
            }


            //URL解析
            js = "[urlads:";
            // [urlads:id] inserts the CallalorWz value of the ad row with no root prefix, so the
            // stored address is used exactly as saved.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr where CallalorId=" + pattern;

                    if (AldaRaData.CountCmd(dsql) > 0)
                    {
                        dsql = "select CallalorWz from " + AllVar.SjkQz() + "CallalorGgLr  where CallalorId=" + pattern;

                        Donforc = AldaRaData.GetFieldValue(dsql, "CallalorWz");

                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donforc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }
                }
            }
            //广告名字
            js = "[nameads:";
            // [nameads:id] reads CallalorMc from the ad row table CallalorGgLr. [advert:] reads
            // the same column name, but from the category table CallalorGgLb.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr where CallalorId=" + pattern;

                    if (AldaRaData.CountCmd(dsql) > 0)
                    {
                        dsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorGgLr  where CallalorId=" + pattern;

                        Donforc = AldaRaData.GetFieldValue(dsql, "CallalorMc");
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donforc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }
                }
            }
            //视频地址解析
            js = "[videoads:";
            // [videoads:id] inserts the CallalorSp value of the ad row unchanged.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr where CallalorId=" + pattern;

                    if (AldaRaData.CountCmd(dsql) > 0)
                    {
                        dsql = "select CallalorSp from " + AllVar.SjkQz() + "CallalorGgLr  where CallalorId=" + pattern;

                        Donforc = AldaRaData.GetFieldValue(dsql, "CallalorSp");
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", Donforc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "]", "");
                    }
                }
            }

            //素材的图片解析
            js = "{aldara:materialphoto_";
            // In .NET regex, "{aldara" is not a valid quantifier, so the brace is read as a
            // literal. Tags look like {aldara:materialphoto_7}.
            Donforp = Regex.Matches(CallalorLr, @"" + js + @"(\w+)}");
            // Material tags look up the CallalorSclr table instead of the ad tables. They close
            // with "}" alone, so the replacement text below is built with "}" rather than "]".
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorSclr where CallalorId=" + pattern;

                    if (AldaRaData.CountCmd(dsql) > 0)
                    {
                        dsql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSclr where CallalorId=" + pattern;

                        Donforc = AldaRaData.GetFieldValue(dsql, "CallalorWj");
                        if (!Donforc.ToLower().StartsWith("https://") && !Donforc.ToLower().StartsWith("http://"))
                        {
                            Donforc = Gh.GhCallalorBeltedor.CallalorSsMl + Donforc;
                        }
                        CallalorLr = CallalorLr.Replace(js + pattern + "}", Donforc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "}", "");
                    }
                }
            }

            //素材的名字解析
            js = "{aldara:materialname_";
            // Tags look like {aldara:materialname_7}. A missing item is blanked the same way as a
            // missing photo.
            Donforp = Regex.Matches(CallalorLr, @"" + js + @"(\w+)}");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;

                    dsql = "select count(1) from " + AllVar.SjkQz() + "CallalorSclr  where CallalorId=" + pattern;

                    if (AldaRaData.CountCmd(dsql) > 0)
                    {
                        dsql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorSclr where CallalorId=" + pattern;

                        // The material's name is read from CallalorMc of the same CallalorSclr row
                        // that the photo tag uses.
                        Donforc = AldaRaData.GetFieldValue(dsql, "CallalorMc");
                        CallalorLr = CallalorLr.Replace(js + pattern + "}", Donforc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(js + pattern + "}", "");
                    }
                }
            }

            // The returned text has every matched tag of the ad and material families filled in or
            // removed.
            return CallalorLr;
        }
        #endregion

        #region 内容解析
        //正文内容解析
        public string GarleVexContentTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Resolves tags that point at single articles by their CallalorId. Title and summary
            // lookups are limited to the current language code, while the link tags are built
            // without any database check.
            string pattern;
            int i;
            string Donforwl = "";
            string CallalorLj = "";

            string js = "[contenttitle:";
            MatchCollection Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    // If no article with this id exists in the current language, there is no else
                    // branch, so the [contenttitle:] tag is left in the text unchanged.
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + pattern + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'") > 0)
                    {
                        Donforwl = AldaRaData.GetFieldValue("select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + pattern + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'", "CallalorMc");
                        CallalorLr = CallalorLr.Replace("" + js + pattern + "]", Donforwl);
                    }

                }
            }

            //正文链接
            js = "[contentlink:";
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    // The link is built from the default page plus a Did query parameter and
                    // passed through SetUrlValue together with Gh. For example, [contentlink:42]
                    // starts from GetDefaultFile() + "?Did=42". No existence check is made, so a
                    // link is produced for any id.
                    CallalorLj = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Did=" + pattern, Gh, "");
                    CallalorLr = CallalorLr.Replace("" + js + pattern + "]", CallalorLj);
                }
            }

            //正文说明
            js = "[contentdemo:";
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + pattern + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'") > 0)
                    {
                        // [contentdemo:] inserts the full CallalorLr column of the article row. As
                        // with titles, a missing article leaves the tag in place.
                        Donforwl = AldaRaData.GetFieldValue("select CallalorLr from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + pattern + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'", "CallalorLr");
                        CallalorLr = CallalorLr.Replace("" + js + pattern + "]", Donforwl);
                    }

                }
            }


            //评论链接
            js = "[commentlink:";
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    // Comment links use the same default page but add Get=2 before the article id,
                    // for example "?Get=2&Did=42" for [commentlink:42].
                    CallalorLj = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Get=2&Did=" + pattern, Gh, "");
                    CallalorLr = CallalorLr.Replace("" + js + pattern + "]", CallalorLj);
                }
            }

            // The returned text may still hold [contenttitle:] and [contentdemo:] tags whose
            // article was not found in the current language.
            return CallalorLr;
        }

        //小标题解析
        public string GarleVexSmallTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            Hegr.Dyj.ToString();
            Hegr.Dej.ToString();
            Hegr.Dsj.ToString();
            Hegr.Did.ToString();
            Hegr.Dym.ToString();
            Hegr.Dzj.ToString();
            Hegr.Dlr.ToString();
            Hegr.Dzl.ToString();
            Hegr.Dzt.ToString();
            Hegr.CallalorGjc.ToString();
            Hegr.Space.ToString();
            // Resolves category tags [smalltitle:], [smallsubtitle:] and [smalllink:] by
            // CallalorId in CallalorWzLb. In each family, a missing category removes the tag.
            string pattern;
            int i;
            string Donforwl = "";
            string CallalorLj = "";

            string js = "[smalltitle:";
            MatchCollection Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    // Small titles come from the category table CallalorWzLb by id. Unlike the
                    // article lookups, there is no language filter here.
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + pattern) > 0)
                    {
                        Donforwl = AldaRaData.GetFieldValue("select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + pattern, "CallalorMc");
                        CallalorLr = CallalorLr.Replace("" + js + pattern + "]", Donforwl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace("" + js + pattern + "]", "");
                    }
                }
            }

            //副标题
            js = "[smallsubtitle:";
            // The subtitle is read from CallalorFbt of the same category row, and a missing id
            // blanks the tag.
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + pattern) > 0)
                    {
                        Donforwl = AldaRaData.GetFieldValue("select CallalorFbt from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + pattern, "CallalorFbt");
                        CallalorLr = CallalorLr.Replace("" + js + pattern + "]", Donforwl);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace("" + js + pattern + "]", "");
                    }
                }
            }

            //链接
            js = "[smalllink:";
            Donforp = Regex.Matches(CallalorLr, Regex.Escape(js) + @"(\w+)]");
            if (Donforp.Count > 0)
            {
                for (i = 0; i < Donforp.Count; i++)
                {
                    pattern = Donforp[i].Groups[1].Value;
                    // The link is built only after the category is confirmed to exist. For
                    // example, [smalllink:7] becomes SetUrlValue of GetDefaultFile() + "?dsj=7".
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + pattern) > 0)
                    {
                        CallalorLj = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?dsj=" + pattern, Gh, "");
                        CallalorLr = CallalorLr.Replace("" + js + pattern + "]", CallalorLj);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace("" + js + pattern + "]", "");
                    }
                }
            }

            // The returned text has all three small-title families either resolved or removed.
            return CallalorLr;
        }
        #endregion
    }
}
