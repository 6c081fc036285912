/*
 * Expands custom placeholder tags in a page template string into content: file includes, a refresh
 * interval, module-category text, advert and material fields, article titles and links, and
 * category titles and links. Each method takes the template text and the page context, finds one
 * tag family at a time with a regular expression, looks up each captured key in the database or on
 * disk, and returns the text with the tag replaced. String.Replace swaps every copy of a tag at
 * once, so a repeated tag costs one lookup and later duplicate matches find nothing left to
 * replace. No method calls another, so tags that one method's output introduces are expanded only
 * if a later method runs on the result.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using AldaRaSub;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Inlines template include files and then consumes the refresh-interval tag. It returns
        /// the rewritten template. The include step runs first, so a refresh tag that sits inside
        /// an included file is also found.
        /// </summary>
        public string GarleVexTemplateWj(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // StrReg holds the literal opening of the current tag, and pid holds the captured key.
            // The Replace calls join them with the closing characters, so the literal has to match
            // the regular expression's prefix exactly.
            string StrReg, pid;
            int z;
            string t = "";
            //模板文件包含标签
            StrReg = "{templatefile:[";
            string mp, wj;
            // Picks the include folder for the device being rendered. Any value of
            // BeltedorGetPcSjDir other than "CallalorPcMb" uses the CallalorSjMbbm folder.
            if (Gh.BeltedorGetPcSjDir.Equals("CallalorPcMb"))
            {
                mp = Gh.GhCallalorBeltedor.CallalorPcMbbm;
            }
            else
            {
                mp = Gh.GhCallalorBeltedor.CallalorSjMbbm;
            }
            // The capture needs at least two word characters at its ends, with anything between
            // them, matched lazily up to the first "]}". A name such as "a" alone does not match,
            // and that tag stays in the text.
            MatchCollection matches2 = Regex.Matches(CallalorLr, @"\{templatefile:\[(\w+.*?\w+)]}");
            // Included files are scanned again after insertion, so nested includes expand to any
            // depth. The loop ends only when a fresh scan finds no include tag.
            while (matches2.Count > 0)
            {
                for (z = 0; z < matches2.Count; z++)
                {
                    pid = matches2[z].Groups[1].Value;
                    // The full path is the site root, then the device folder, then the captured
                    // name. For example, root "/site/" with folder "tpl/pc/" and tag
                    // {templatefile:[head.html]} reads "/site/tpl/pc/head.html".
                    wj = mp + pid;
                    wj = Gh.GhCallalorBeltedor.CallalorSsMl + wj;
                    t = AldaRaFile.AldaRaGetFileContent(wj);
                    CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", t);
                }
                // The text is rescanned here, not reused, because the replacements above changed
                // it. Old match positions and captures no longer describe it.
                matches2 = Regex.Matches(CallalorLr, @"\{templatefile:\[(\w+.*?\w+)]}");
            }

            //刷新间隔标签
            StrReg = "{garlevex:refresmillisecond[";
            // The capture pattern \w+_*\w+ needs at least two word characters and allows no dot. A
            // tag holding "5" or "1.5" is never matched and stays in the output.
            MatchCollection matches3 = Regex.Matches(CallalorLr, @"\{garlevex:refresmillisecond\[(\w+_*\w+)]}");
            if (matches3.Count > 0)
            {
                for (z = 0; z < matches3.Count; z++)
                {
                    pid = matches3[z].Groups[1].Value;

                    if (pid.Length > 0)
                    {
                        try
                        {
                            // A value that AldaRaGetDoubleAll cannot convert throws, and the catch
                            // below then removes the tag. A value of zero or less leaves the tag
                            // in the text untouched.
                            double sjg = AldaRaFun.AldaRaGetDoubleAll(pid.Trim());

                            if (sjg > 0)
                            {
                                // Passes the positive interval on before the tag is removed. The
                                // tag itself never renders anything.
                                AldaRaVoid.BeltedorRefreshOut(sjg);
                                CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", "");
                            }
                        }
                        catch
                        {
                            CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", "");
                        }
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", "");
                    }

                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Replaces module tags with fields of the article that belongs to a category, looked up by
        /// the category's code and the current language. It handles body text, image, title,
        /// profile and external link in turn. An empty lookup removes the tag.
        /// </summary>
        public string GarleVexModuel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //模型栏目内容
            string StrReg = "[module:";
            string pid;
            int z;
            string mysql;
            // The code is \w+, so letters, digits and underscores are allowed, but a code with a
            // hyphen or space is not matched.
            MatchCollection matches1 = Regex.Matches(CallalorLr, @"\[module:(\w+)]");
            if (matches1.Count > 0)
            {
                for (z = 0; z < matches1.Count; z++)
                {
                    string t = "";
                    pid = matches1[z].Groups[1].Value;
                    // The first query finds the category id from its code and the current
                    // language. The second query fetches that category's article body in the same
                    // language.
                    mysql = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb " + " where CallalorDh='" + pid + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    string cid = AldaRaData.GetFieldValue(mysql, "CallalorId");
                    mysql = "select CallalorLr from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + cid + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    t = AldaRaData.GetFieldValue(mysql, "CallalorLr");
                    // Stored content holds the placeholder BeltedorUpWj.UpWj_Djml wherever the
                    // site root belongs. It is swapped for the actual root so that links inside
                    // the inserted HTML resolve.
                    t = t.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    // Both branches end the same way: an empty t replaces the tag with nothing.
                    // Either way the tag does not survive.
                    if (t.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //模型栏目图片
            StrReg = "[modulephoto:";
            matches1 = Regex.Matches(CallalorLr, @"\[modulephoto:(\w+)]");
            if (matches1.Count > 0)
            {
                for (z = 0; z < matches1.Count; z++)
                {
                    string tpatt = "";
                    pid = matches1[z].Groups[1].Value;
                    // Finds the category id and its article in one statement through a subquery.
                    // Both the category and the article must carry the current language code.
                    mysql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb "
                        + " where CallalorDh='" + pid + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "') and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    // The root is prepended before the length test. A category with no image
                    // therefore yields the bare root path, not an empty string, unless the root
                    // itself is empty.
                    tpatt = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(mysql, "CallalorTp");
                    tpatt = tpatt.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    if (tpatt.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", tpatt);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //模型栏目标题
            StrReg = "[moduletitle:";
            matches1 = Regex.Matches(CallalorLr, @"\[moduletitle:(\w+)]");
            if (matches1.Count > 0)
            {
                for (z = 0; z < matches1.Count; z++)
                {
                    string sjm = "";
                    pid = matches1[z].Groups[1].Value;
                    // Same subquery shape as the image lookup. This one reads CallalorDp for the
                    // module title.
                    mysql = "select CallalorDp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb "
                        + " where CallalorDh='" + pid + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "') and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    sjm = AldaRaData.GetFieldValue(mysql, "CallalorDp");
                    sjm = sjm.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    if (sjm.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", sjm);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //模型栏目简介
            StrReg = "[moduleprofile:";
            matches1 = Regex.Matches(CallalorLr, @"\[moduleprofile:(\w+)]");
            if (matches1.Count > 0)
            {
                for (z = 0; z < matches1.Count; z++)
                {
                    string jj = "";
                    pid = matches1[z].Groups[1].Value;
                    // Reads the Callalor1000 column for the module profile. The placeholder swap
                    // below also applies to the profile text.
                    mysql = "select Callalor1000 from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb "
                        + " where CallalorDh='" + pid + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "') and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    jj = AldaRaData.GetFieldValue(mysql, "Callalor1000");
                    jj = jj.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    if (jj.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", jj);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //模型栏目外部链接
            StrReg = "[moduletolink:";
            matches1 = Regex.Matches(CallalorLr, @"\[moduletolink:(\w+)]");
            if (matches1.Count > 0)
            {
                for (z = 0; z < matches1.Count; z++)
                {
                    string lj = "";
                    pid = matches1[z].Groups[1].Value;
                    // Reads CallalorYswz for the module's external link. Link values still get the
                    // root placeholder replaced, like the other fields.
                    mysql = "select CallalorYswz from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=(select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb "
                        + " where CallalorDh='" + pid + "' and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "') and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";
                    lj = AldaRaData.GetFieldValue(mysql, "CallalorYswz");
                    lj = lj.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);

                    if (lj.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", lj);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Replaces [advert:key] with the name of an advert group. The key is either a numeric id
        /// or a code.
        /// </summary>
        public string GarleVexAdvertBt(string CallalorLr,BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string pid;
            int z;
            string mysql;
            string mc = "";
            //广告名称
            string StrReg = "[advert:";
            // The lazy capture (.*?) accepts any characters up to the first ']'. The key can
            // therefore hold spaces or quotes, unlike the \w+ tags elsewhere.
            MatchCollection matches = Regex.Matches(CallalorLr, @"\[advert:(.*?)]");
            if (matches.Count > 0)
            {
                for (z = 0; z < matches.Count; z++)
                {
                    pid = matches[z].Groups[1].Value;

                    // When AldaRaGetNum gives a value above zero, the key is used directly as the
                    // numeric CallalorId. Otherwise it is compared as a code, with single quotes
                    // doubled so it stays inside the SQL string literal.
                    if (AldaRaFun.AldaRaGetNum(pid) > 0)
                    {
                        mysql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorGgLb "
                   + " where CallalorId=" + pid + "";
                    }
                    else
                    {
                        mysql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorGgLb "
                  + " where CallalorDh='" + pid.Replace("'", "''") + "'";
                    }
                    mc = AldaRaData.GetFieldValue(mysql, "CallalorMc");
                    // A name made only of whitespace counts as missing and removes the tag.
                    // Otherwise the untrimmed name is inserted.
                    if (mc.Trim().Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", mc);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Expands every per-advert and per-material tag into one field of a CallalorGgLr or
        /// CallalorSclr row, keyed by numeric id. Each tag family first checks that the row exists
        /// with a count query. A missing row removes the tag.
        /// </summary>
        public string GarleVexTextAds(string CallalorLr,BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string StrReg, pid;
            int z;
            string t;
            string mysql;
            string t1 = "";
            string t2 = "";
            string w1 = "";

            StrReg = "{garlevex:adcontent[";
            // Tags take the form {garlevex:adcontent[id_column]}. The greedy \w+ still captures
            // the whole key, underscores included, because \w covers the underscore.
            MatchCollection matches5 = Regex.Matches(CallalorLr, @"\{garlevex:adcontent\[(\w+_*\w+)]}");
            if (matches5.Count > 0)
            {
                for (z = 0; z < matches5.Count; z++)
                {
                    pid = matches5[z].Groups[1].Value;

                    // The underscore has to come after at least one character. A key without one,
                    // or one that starts with it, is dropped.
                    if (pid.IndexOf('_') > 0)
                    {
                        try
                        {
                            // Split('_') takes only the first two parts. For "12_CallalorWz", t1
                            // is "12" and t2 is "CallalorWz". For "12_A_B", t2 is just "A".
                            t1 = pid.Split('_')[0];
                            t2 = pid.Split('_')[1];
                            if (AldaRaFun.AldaRaGetNum(t1) > 0)
                            {
                                w1 = "CallalorId=" + t1;
                                mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr where " + w1 + ""; ;
                                if (AldaRaData.CountCmd(mysql) > 0)
                                {
                                    // The column name comes from the tag itself. A column that
                                    // does not exist makes the lookup throw, and the catch below
                                    // removes the tag.
                                    mysql = "select " + t2 + "  from " + AllVar.SjkQz() + "CallalorGgLr "
                                        + " where " + w1 + "";
                                    t = AldaRaData.GetFieldValue(mysql, t2);
                                    CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", t);
                                }
                                else
                                {
                                    CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", "");
                                }
                            }
                            else
                            {
                                CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", "");
                            }
                        }
                        catch
                        {
                            CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", "");
                        }
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]}", "");
                    }
                }
            }
            //文字广告
            StrReg = "[textads:";
            // The ids in these tags go straight into the numeric comparison CallalorId=id. A
            // non-numeric word id depends on how CountCmd handles the resulting query.
            matches5 = Regex.Matches(CallalorLr, @"\[textads:(\w+)]");
            if (matches5.Count > 0)
            {
                for (z = 0; z < matches5.Count; z++)
                {
                    pid = matches5[z].Groups[1].Value;
                    mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr "
                        + " where CallalorId=" + pid + "";
                    if (AldaRaData.CountCmd(mysql) > 0)
                    {
                        mysql = "select CallalorSm from " + AllVar.SjkQz() + "CallalorGgLr "
                            + " where CallalorId=" + pid + "";
                        t = AldaRaData.GetFieldValue(mysql, "CallalorSm");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //单图广告
            StrReg = "[picads:";
            matches5 = Regex.Matches(CallalorLr, @"\[picads:(\w+)]");
            if (matches5.Count > 0)
            {
                for (z = 0; z < matches5.Count; z++)
                {
                    pid = matches5[z].Groups[1].Value;
                    mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr "
                        + " where CallalorId=" + pid + "";
                    if (AldaRaData.CountCmd(mysql) > 0)
                    {
                        mysql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorGgLr "
                            + " where CallalorId=" + pid + "";
                        // Image paths are always prefixed with the site root here. The prefix is
                        // added even if the stored value is already an absolute URL, unlike the
                        // material photo tag below.
                        t = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(mysql, "CallalorWj");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }

            //单图广告2
            string[] s = new string[] { "one", "two", "three", "four" };
            string[] t3 = new string[] { "CallalorWj", "CallalorWjTwo", "CallalorWjThr", "CallalorWjFor" };
            for (int i = 0; i < s.Length; i++)
            {
                StrReg = "[picads" + s[i] + ":";
                // The leading backslash escapes '[' so the pattern becomes \[picadsone:(\w+)]. The
                // earlier [picads: pattern cannot consume these tags, because it needs the colon
                // straight after "picads".
                matches5 = Regex.Matches(CallalorLr, @"\" + StrReg + "(\\w+)]");
                if (matches5.Count > 0)
                {
                    for (z = 0; z < matches5.Count; z++)
                    {
                        pid = matches5[z].Groups[1].Value;
                        mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr "
                            + " where CallalorId=" + pid + "";
                        if (AldaRaData.CountCmd(mysql) > 0)
                        {
                            mysql = "select " + t3[i] + " from " + AllVar.SjkQz() + "CallalorGgLr "
                                + " where CallalorId=" + pid + "";
                            t = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(mysql, t3[i]);
                            CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                        }
                        else
                        {
                            CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                        }
                    }
                }
            }

            //单条链接广告
            StrReg = "[urlads:";
            matches5 = Regex.Matches(CallalorLr, @"\[urlads:(\w+)]");
            if (matches5.Count > 0)
            {
                for (z = 0; z < matches5.Count; z++)
                {
                    pid = matches5[z].Groups[1].Value;
                    mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr "
                        + " where CallalorId=" + pid + "";
                    if (AldaRaData.CountCmd(mysql) > 0)
                    {
                        mysql = "select CallalorWz from " + AllVar.SjkQz() + "CallalorGgLr "
                            + " where CallalorId=" + pid + "";
                        t = AldaRaData.GetFieldValue(mysql, "CallalorWz");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //名称视频广告
            StrReg = "[nameads:";
            // Returns the advert's CallalorMc field. The [nameads:] tags go through the same
            // existence check as the video tags below.
            matches5 = Regex.Matches(CallalorLr, @"\[nameads:(\w+)]");
            if (matches5.Count > 0)
            {
                for (z = 0; z < matches5.Count; z++)
                {
                    pid = matches5[z].Groups[1].Value;
                    mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr "
                        + " where CallalorId=" + pid + "";
                    if (AldaRaData.CountCmd(mysql) > 0)
                    {
                        mysql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorGgLr "
                            + " where CallalorId=" + pid + "";
                        t = AldaRaData.GetFieldValue(mysql, "CallalorMc");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //视频广告
            StrReg = "[videoads:";
            matches5 = Regex.Matches(CallalorLr, @"\[videoads:(\w+)]");
            if (matches5.Count > 0)
            {
                for (z = 0; z < matches5.Count; z++)
                {
                    pid = matches5[z].Groups[1].Value;
                    mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorGgLr "
                        + " where CallalorId=" + pid + "";
                    if (AldaRaData.CountCmd(mysql) > 0)
                    {
                        mysql = "select CallalorSp from " + AllVar.SjkQz() + "CallalorGgLr "
                            + " where CallalorId=" + pid + "";
                        t = AldaRaData.GetFieldValue(mysql, "CallalorSp");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            
            //素材图片
            StrReg = "{garlevex:materialphoto_";
            // Material tags use braces and an underscore separator, for example
            // {garlevex:materialphoto_15}. Their Replace calls therefore close with "}", not "]".
            matches5 = Regex.Matches(CallalorLr, @"\{garlevex:materialphoto_(\w+)}");
            if (matches5.Count > 0)
            {
                for (z = 0; z < matches5.Count; z++)
                {
                    pid = matches5[z].Groups[1].Value;
                    mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorSclr "
                        + " where CallalorId=" + pid + "";
                    if (AldaRaData.CountCmd(mysql) > 0)
                    {
                        mysql = "select CallalorWj from " + AllVar.SjkQz() + "CallalorSclr "
                            + " where CallalorId=" + pid + "";
                        t = AldaRaData.GetFieldValue(mysql, "CallalorWj");
                        if(!t.ToLower().StartsWith("https://") && !t.ToLower().StartsWith("http://"))
                        {
                            t = Gh.GhCallalorBeltedor.CallalorSsMl + t;
                        }
                       

                        CallalorLr = CallalorLr.Replace(StrReg + pid + "}", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "}", "");
                    }
                }
            }

            //素材名称
            StrReg = "{garlevex:materialname_";
            matches5 = Regex.Matches(CallalorLr, @"\{garlevex:materialname_(\w+)}");
            if (matches5.Count > 0)
            {
                for (z = 0; z < matches5.Count; z++)
                {
                    pid = matches5[z].Groups[1].Value;
                    mysql = "select count(1) from " + AllVar.SjkQz() + "CallalorSclr "
                        + " where CallalorId=" + pid + "";
                    if (AldaRaData.CountCmd(mysql) > 0)
                    {
                        mysql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorSclr "
                            + " where CallalorId=" + pid + "";
                        t = AldaRaData.GetFieldValue(mysql, "CallalorMc");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "}", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "}", "");
                    }
                }
            }

            return CallalorLr;
        }
        //文章标题,文章链接,文章正文,文章评论链接
        public string GarleVexContentTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Expands article tags by article id. Title and body come from CallalorWzLr for the
            // current language, and the links are built without any lookup. When no matching
            // article exists, the title or body tag is left in place rather than removed.
            string StrReg, pid;
            int z;
            string t = "";
            string l="";
            //文章标题
            StrReg = "[contenttitle:";
            MatchCollection matches6 = Regex.Matches(CallalorLr, @"\[contenttitle:(\w+)]");
            if (matches6.Count > 0)
            {
                for (z = 0; z < matches6.Count; z++)
                {
                    pid = matches6[z].Groups[1].Value;
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLr"
                            + " where CallalorId=" + pid + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'") > 0)
                    {
                        t = AldaRaData.GetFieldValue("select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLr"
                            + " where CallalorId=" + pid + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'", "CallalorMc");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                }
            }
            //文章链接
            StrReg = "[contentlink:";
            matches6 = Regex.Matches(CallalorLr, @"\[contentlink:(\w+)]");
            if (matches6.Count > 0)
            {
                for (z = 0; z < matches6.Count; z++)
                {
                    pid = matches6[z].Groups[1].Value;
                    // The link is the default page with Did set to the article id, passed through
                    // AldaRaGetSub.SetUrlValue with the page context. No existence check is made,
                    // so a tag for any \w+ id turns into a link.
                    l = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Did=" + pid, Gh, "");
                    CallalorLr = CallalorLr.Replace(StrReg + pid + "]", l);
                }
            }
            //文章正文
            StrReg = "[contentdemo:";
            matches6 = Regex.Matches(CallalorLr, @"\[contentdemo:(\w+)]");
            if (matches6.Count > 0)
            {
                for (z = 0; z < matches6.Count; z++)
                {
                    pid = matches6[z].Groups[1].Value;
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLr"
                            + " where CallalorId=" + pid + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'") > 0)
                    {
                        // Inserts the stored body as is. The UpWj_Djml root placeholder is not
                        // replaced here, unlike the module content tag.
                        t = AldaRaData.GetFieldValue("select CallalorLr from " + AllVar.SjkQz() + "CallalorWzLr"
                            + " where CallalorId=" + pid + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'", "CallalorLr");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                }
            }
            //文章评论链接
            StrReg = "[commentlink:";
            matches6 = Regex.Matches(CallalorLr, @"\[commentlink:(\w+)]");
            if (matches6.Count > 0)
            {
                for (z = 0; z < matches6.Count; z++)
                {
                    pid = matches6[z].Groups[1].Value;
                    // Same base as the article link, with Get=2 added before Did. For example,
                    // [commentlink:8] becomes the result for "?Get=2&Did=8".
                    l = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Get=2&Did=" + pid, Gh, "");
                    CallalorLr = CallalorLr.Replace(StrReg + pid + "]", l);
                }
            }
            return CallalorLr;
        }
        //栏目标题,栏目副标题,栏目链接
        public string GarleVexSmallTitle(string CallalorLr,BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Calls ToString on several request values from Hegr, and the results are discarded.
            // The tag handling below reads no request values.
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

            string StrReg, pid;
            int z;
            string t = "";
            string l = "";
            //栏目标题
            StrReg = "[smalltitle:";
            // Category tags look up CallalorWzLb by id only, with no language filter. A category
            // id renders the same name whatever language is current.
            MatchCollection matches6 = Regex.Matches(CallalorLr, @"\[smalltitle:(\w+)]");
            if (matches6.Count > 0)
            {
                for (z = 0; z < matches6.Count; z++)
                {
                    pid = matches6[z].Groups[1].Value;
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLb "
                            + " where CallalorId=" + pid + "") > 0)
                    {
                        t = AldaRaData.GetFieldValue("select CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb "
                            + " where CallalorId=" + pid + "", "CallalorMc");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //[smallsubtitle:ecode]
            StrReg = "[smallsubtitle:";
            matches6 = Regex.Matches(CallalorLr, @"\[smallsubtitle:(\w+)]");
            if (matches6.Count > 0)
            {
                for (z = 0; z < matches6.Count; z++)
                {
                    pid = matches6[z].Groups[1].Value;
                    // Reads CallalorFbt, the category subtitle. A missing category removes the
                    // tag.
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLb "
                            + " where CallalorId=" + pid + "") > 0)
                    {
                        t = AldaRaData.GetFieldValue("select CallalorFbt from " + AllVar.SjkQz() + "CallalorWzLb "
                            + " where CallalorId=" + pid + "", "CallalorFbt");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", t);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            //[smalllink:ecode]
            StrReg = "[smalllink:";
            matches6 = Regex.Matches(CallalorLr, @"\[smalllink:(\w+)]");
            if (matches6.Count > 0)
            {
                for (z = 0; z < matches6.Count; z++)
                {
                    pid = matches6[z].Groups[1].Value;
                    if (AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorWzLb"
                            + " where CallalorId=" + pid + "") > 0)
                    {
                        // The category link uses the dsj query key with the category id. It is
                        // generated only after the count confirms that the category exists;
                        // otherwise the tag is removed.
                        l = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?dsj=" + pid, Gh, "");
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", l);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(StrReg + pid + "]", "");
                    }
                }
            }
            return CallalorLr;
        }

    }
}
