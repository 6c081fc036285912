/*
 * Turns a page template's {aldara:...} tags into concrete values for the current web request.
 * SetDefDir fills session values that are still empty and picks the mobile or PC template
 * directory from the request URL, storing the choice in Gh.BeltedorGetPcSjDir. GarleVexDoChangeAll
 * reads that choice, the site settings in Gh.GhCallalorBeltedor and the ids in Hegr, then rewrites
 * the template with literal string replacements. Page name, SEO title, keywords, description and
 * banner start from the site-wide settings. Database lookups, chosen by which id is non-zero,
 * overwrite them before they are substituted together; tags the method does not handle stay in the
 * returned text unchanged.
 */
using System;
using System.Data;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using FennoNor;
using AldaRaSub;

namespace BrimeRix.BeltedorParse
{
    /// <summary>
    /// Stateless apart from the helper field, so one instance can serve many calls; each call
    /// depends on HttpContext.Current and throws outside a live ASP.NET request.
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Created for each instance; the constructor calls SetDataBase on it before any method
        /// runs.
        /// </summary>
        AldaRaData beltedorHcd = new AldaRaData();//工具类
        /// <summary>
        /// The queries in both methods go through static AldaRaData members rather than through
        /// this field.
        /// </summary>
        public BeltedorToLabel()
        {
            this.beltedorHcd.SetDataBase();
        }
        /// <summary>
        /// 重置默认参数
        /// </summary>
        public void SetDefDir(GetBeltedor Gh)
        {
            // When nothing is stored under SesMem, the session ID is written under MemName; SesMem
            // itself is not changed here.
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesMem).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, System.Web.HttpContext.Current.Session.SessionID);//获取一个游客默认ID
            }
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesLx).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.SesLx,"wx");
            }
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesJmh).Trim().Length < 1)
            {
                // Copies the trimmed value stored under Jmh, so SesJmh stays blank if Jmh is blank
                // too.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesJmh,AldaRaFun.AldaRaGetSesVal(AllVar.Jmh).Trim());
            }
            // Both length tests must pass, so the Wxh value needs more than 5 characters untrimmed
            // and more than 3 once trimmed.
            if (AldaRaFun.AldaRaGetSesVal(AllVar.Wxh).Trim().Length > 3 && AldaRaFun.AldaRaGetSesVal(AllVar.Wxh).Length > 5)
            {
                // Only the part before the first comma is used, with single quotes removed, e.g.
                // "abc123,x'y" looks up CallalorWxh='abc123'.
                string selectSql = "select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='" + AldaRaFun.AldaRaGetSesVal(AllVar.Wxh).Split(',')[0].Replace("'","") + "'";
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, AldaRaData.GetFieldValue(selectSql, "CallalorYh"));
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, AldaRaFun.AldaRaGetSesVal(AllVar.SesMem));
                // Passes the current SesMem value on to BeltedorDataProcess after MemName has been
                // updated.
                BeltedorDataProcess.BeltedorSetMem(AldaRaFun.AldaRaGetSesVal(AllVar.SesMem));
            }
            // Reads Remote_Addr from the server variables on every call; ToString on a missing
            // variable would throw.
            AldaRaFun.AldaRaSetSesVal(AllVar.SysGetUserIp, System.Web.HttpContext.Current.Request.ServerVariables.Get("Remote_Addr").ToString());
            if (AldaRaFun.AldaRaGetSesVal(AllVar.AdminName).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.AdminName,AllVar.WxUser);
            }
            // Only a blank value is replaced, so a directory already set by the caller is kept.
            if (string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                Gh.BeltedorGetPcSjDir = System.Web.HttpContext.Current.Request.Url.ToString().Replace("://", "").Replace("/", "|").IndexOf("|m|") > 5 ? AllVar.SysGetSjDir : AllVar.SysGetPcDir;

            }
        }
        /// <summary>
        /// 标签替换为标签值方法
        /// </summary>
        public string GarleVexDoChangeAll(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Holds the request URL for {aldara:visiturl}; the same variable is reused further
            // down for a looked-up value, which is why the URL is read again before the search-key
            // step.
            string hdhtemppath = System.Web.HttpContext.Current.Request.Url.ToString();

            // Each id goes through AldaRaGetNum and back to a string, and the branches below test
            // it against "0". Dym, Dzj and CallalorGjc are kept as raw text.
            string CallalorYj = AldaRaFun.AldaRaGetNum(Hegr.Dyj.ToString()).ToString();
            string CallalorEj = AldaRaFun.AldaRaGetNum(Hegr.Dej.ToString()).ToString();
            string CallalorSj = AldaRaFun.AldaRaGetNum(Hegr.Dsj.ToString()).ToString();
            string CallalorId = AldaRaFun.AldaRaGetNum(Hegr.Did.ToString()).ToString();
            string CallalorYm = Hegr.Dym.ToString();
            string CallalorZj = Hegr.Dzj.ToString();
            string CallalorLr2 = AldaRaFun.AldaRaGetNum(Hegr.Dlr.ToString()).ToString();
            string CallalorZl = AldaRaFun.AldaRaGetNum(Hegr.Dzl.ToString()).ToString();
            string CallalorZt = AldaRaFun.AldaRaGetNum(Hegr.Dzt.ToString()).ToString();
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            string CallalorSpace = Hegr.Space;
            // A null language code becomes "". Single quotes are doubled because the value is
            // concatenated inside a quoted SQL literal.
            string languageCode = (Convert.ToString(Gh.BeltedorNowLanguageCode) ?? "").Replace("'", "''");


            string selectSql = "";
            string siteBanner = "";//栏目横幅图片

            // siteGs keeps the CallalorGs setting for {aldara:sitegs}, while sitename starts with
            // the same value and may be overwritten by the lookups below.
            string siteGs = Gh.GhCallalorBeltedor.CallalorGs;
            string sitename = Gh.GhCallalorBeltedor.CallalorGs;//获得站点名称
            string sitebtname = Gh.GhCallalorBeltedor.CallalorBt;//站点SEO标题
            string siteGjcname = Gh.GhCallalorBeltedor.CallalorGjc;//获得站点SEO关键词
            string siteMsname = Gh.GhCallalorBeltedor.CallalorMs;//获得站点SEO描述
            string siteJym = Gh.GhCallalorBeltedor.CallalorJym;
            // Logo paths are the site root directory CallalorSsMl followed by the stored file
            // name, with no separator added.
            string siteLogo = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorLogo;//获得网站LOGO
            string siteDemo = Gh.GhCallalorBeltedor.CallalorDemo;
            string PcWebSite = Gh.GhCallalorBeltedor.CallalorPcMbbm; //电脑版模板目录
            string siteMl = Gh.GhCallalorBeltedor.CallalorSsMl;//框架目录
            string siteMusic = Gh.GhCallalorBeltedor.CallalorMusic; //背景音乐
            string SjWebSite = Gh.GhCallalorBeltedor.CallalorSjMbbm; //手机版模板目录
            string mobilesiteLogo = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorSjLogo;//获得手机网站LOGO


            //站点地图kye
            CallalorLr = CallalorLr.Replace("{aldara:sitegs}", siteGs);
            CallalorLr = CallalorLr.Replace("{aldara:mapkey}", Gh.GhCallalorBeltedor.CallalorMapKey);
            CallalorLr = CallalorLr.Replace("{aldara:coordinate}", Gh.GhCallalorBeltedor.CallalorWzzb);

            //系统基本信息
            CallalorLr = CallalorLr.Replace("{aldara:address}", Gh.GhCallalorBeltedor.CallalorXxdz)
                    .Replace("{aldara:siteaddress}", Gh.GhCallalorBeltedor.CallalorXxdz)
                    .Replace("{aldara:sitephone}", Gh.GhCallalorBeltedor.CallalorGsdh)
                    .Replace("{aldara:siteemail}", Gh.GhCallalorBeltedor.CallalorGsyj)
                    .Replace("{aldara:sitetime}", Gh.GhCallalorBeltedor.CallalorGzsj);

            // 替换{aldara:jym} 替换成网站访问目录 
            CallalorLr = CallalorLr.Replace("{aldara:sitejym}", siteJym);
            //<img src="{aldara:sitelogo}" /> 获得网站LOGO图片路径
            CallalorLr = CallalorLr.Replace("{aldara:sitelogo}", siteLogo);//替换网站LOGO图片
            CallalorLr = CallalorLr.Replace("{aldara:mobilesitelogo}", mobilesiteLogo);//替换网站LOGO图片
            // Depends on SetDefDir having filled BeltedorGetPcSjDir; any value other than
            // SysGetSjDir takes the PC branch.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                CallalorLr = CallalorLr.Replace("{aldara:sitemb}", SjWebSite); //获得网站模板目录
                // On mobile the member link is built by AldaRaGetSub.SetUrlValue from the default
                // file with DHy=m, while the PC branch uses the fixed "member/" folder under the
                // site root.
                CallalorLr = CallalorLr.Replace("{aldara:memberpath}", AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DHy=m", Gh, "")); //获得会员目录
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{aldara:sitemb}", PcWebSite); //获得网站模板目录
                CallalorLr = CallalorLr.Replace("{aldara:memberpath}", Gh.GhCallalorBeltedor.CallalorSsMl + "member/"); //获得会员目录
            }

            CallalorLr = CallalorLr.Replace("{aldara:siteml}", siteMl);
            CallalorLr = CallalorLr.Replace("{aldara:sitemusic}", siteMusic);//替换网站背景音乐路径
            // The URL is HTML-encoded, so characters such as & and < in the query string cannot
            // break the surrounding markup.
            CallalorLr = CallalorLr.Replace("{aldara:visiturl}", System.Web.HttpUtility.HtmlEncode(hdhtemppath));//《当前网址URL地址》
            //当前管理员姓名
            string uname = "";
            // A non-blank Space value turns on the user-specific tags; each database query runs
            // only when its tag is actually present in the template.
            if(CallalorSpace.Trim().Length > 0)
            {
                if(CallalorLr.Contains("{aldara:adminname}"))
                {
                    //替换{aldara:adminname}替换成当前管理员姓名
                    selectSql = "select admin_xm,CallalorGsm from " + AllVar.SjkQz() + "CallalorGlcy where admin='" + CallalorSpace.Replace("'", "''") + "'";
                    using (DataTable dt = AldaRaData.GetDataTable(selectSql))
                    {
                        if (dt.Rows.Count > 0)
                        {
                            DataRow dr = dt.Rows[0];
                            uname = AldaRaFun.AldaRaObjectToString(dr["admin_xm"]);
                            CallalorLr = CallalorLr.Replace("{aldara:adminname}", uname);
                            // uname is reused to carry CallalorGsm, which decides below whether
                            // the member-name query runs.
                            uname = AldaRaFun.AldaRaObjectToString(dr["CallalorGsm"]);
                        }
                        else
                        {
                            uname = "";
                            CallalorLr = CallalorLr.Replace("{aldara:adminname}", uname);
                        }
                    }
                }

                if(CallalorLr.Contains("{aldara:membername}"))
               {
                    // When the admin row gave a non-blank CallalorGsm other than "n", that value
                    // becomes the member name and no member query runs. When the adminname tag was
                    // absent, uname is still "" and the query always runs.
                    if (uname.Trim().Length == 0 || uname.Trim() == "n") //否则管理员查询会员会出错的
                    {
                        // 获取会员姓名
                       
                        selectSql = "select " + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorXm,CallalorUser) abc from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + CallalorSpace.Replace("'", "''") + "'";
                        uname = AldaRaData.GetFieldValue(selectSql, "abc");
                    }
                    CallalorLr = CallalorLr.Replace("{aldara:membername}", uname);
               }
                if (CallalorLr.Contains("{aldara:memberpic}"))
                {
                    selectSql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + CallalorSpace.Replace("'", "''") + "'";
                    // The site root is put in front of the stored picture path, so a missing row
                    // still yields the root directory.
                    uname = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(selectSql, "CallalorTp");
                    // Every "|n" sequence is removed from the picture path before it is
                    // substituted.
                    CallalorLr = CallalorLr.Replace("{aldara:memberpic}", uname.Replace("|n", ""));
                }
            }
            else
            {
                // 获取当前管理员姓名,无管理员登录则为空
                CallalorLr = CallalorLr.Replace("{aldara:adminname}","");
                // 获取当前用户姓名
                CallalorLr = CallalorLr.Replace("{aldara:membername}","");
            }
            // Only one branch of this chain runs, in priority order Dlr, Did, Dsj, Dej, Dyj. For
            // example Did=5 with Dej=2 uses only the Did lookup, and when every id is "0" the
            // site-wide values are kept.
            if (CallalorLr2 != "0")
            {
                // AllVar.DVarKg sits between "from" and the table prefix, so it has to supply the
                // separating space.
                selectSql = "select CallalorBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorZjLr where CallalorId=" + CallalorLr2;
                using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                {
                    if (dtf.Rows.Count > 0)
                    {
                        // All four page values take the same CallalorBt column.
                        sitename = dtf.Rows[0][0].ToString();
                        sitebtname = dtf.Rows[0][0].ToString();
                        siteGjcname = dtf.Rows[0][0].ToString();
                        siteMsname = dtf.Rows[0][0].ToString();
                    }
                    dtf.Clear();
                    dtf.Dispose();
                }

            }
            else if (CallalorId != "0")
            {
                // Language-filtered; a row with no match in the current language leaves the site
                // defaults in place.
                selectSql = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId + " and CallalorYydh='" + languageCode + "'";
                using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                {
                    if (dtf.Rows.Count > 0)
                    {
                        sitename = dtf.Rows[0][0].ToString();
                        sitebtname = AldaRaFun.AldaRaObjectToString(dtf.Rows[0][3]);
                        siteGjcname = dtf.Rows[0][1].ToString();
                        siteMsname = dtf.Rows[0][2].ToString();
                    }
                    dtf.Clear();
                    dtf.Dispose();
                }
            }
            else if (CallalorSj != "0")
            {
                // Looks up the record whose id is the Dej value, not the Dsj value, to read its
                // CallalorMs mode and banner.
                selectSql = "select CallalorMs,CallalorLmtBnt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorEj + " and CallalorYydh='" + languageCode + "'";
                hdhtemppath = AldaRaData.GetFieldValue(selectSql, "CallalorMs");
                siteBanner = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(selectSql, "CallalorLmtBnt");

                // The mode "page" means the title and SEO values come from the CallalorWzLr record
                // filed under this Dej/Dsj pair. Any other mode reads the CallalorWzLb record with
                // the Dsj id.
                if (hdhtemppath == "page")
                {
                    selectSql = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + CallalorEj + " and CallalorYydh='" + languageCode + "' And CallalorLb=" + CallalorSj;
                    using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                    {
                        if (dtf.Rows.Count > 0)
                        {
                            sitename = dtf.Rows[0][0].ToString();
                            sitebtname = AldaRaFun.AldaRaObjectToString(dtf.Rows[0][3]);
                            siteGjcname = dtf.Rows[0][1].ToString();
                            siteMsname = dtf.Rows[0][2].ToString();
                        }
                        dtf.Clear();
                        dtf.Dispose();
                    }
                }
                else
                {
                    // The query text depends on BeltedorGetAcsOrSql: "2" builds the iif form, and
                    // anything else uses CASE with the null function from BeltedorSqlAcsFun. Both
                    // return the same five columns in the same order.
                    if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "2")
                    {
                        selectSql = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorSj;
                    }
                    else
                    {
                        selectSql = "select  case when " + BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoGjc,CallalorMc)," + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + CallalorSj;
                    }
                    using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                    {
                        if (dtf.Rows.Count > 0)
                        {
                            // Column order is SEO title, keywords, description, banner and name.
                            // Each SEO column falls back to CallalorMc when empty, so the name is
                            // read by column name and the rest by position.
                            sitename = dtf.Rows[0]["CallalorMc"].ToString();
                            sitebtname = dtf.Rows[0][0].ToString();
                            siteGjcname = dtf.Rows[0][1].ToString();
                            siteMsname = dtf.Rows[0][2].ToString();
                            siteBanner = Gh.GhCallalorBeltedor.CallalorSsMl + dtf.Rows[0]["CallalorLmtBnt"].ToString();
                        }
                        dtf.Clear();
                        dtf.Dispose();
                    }
                }
            }
            else if (CallalorEj != "0")
            {
                // Unlike the Dsj branch, this lookup has no language filter.
                selectSql = "select CallalorMs,CallalorLmtBnt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorEj;
                hdhtemppath = AldaRaData.GetFieldValue(selectSql, "CallalorMs");
                siteBanner = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(selectSql, "CallalorLmtBnt");

                if (hdhtemppath == "page")
                {
                    // Matches articles under Dej that have CallalorLb=0, meaning no Dsj value is
                    // involved.
                    selectSql = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + CallalorEj + " And CallalorLb=0 and CallalorYydh='" + languageCode + "'";
                    using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                    {
                        if (dtf.Rows.Count > 0)
                        {
                            sitename = dtf.Rows[0][0].ToString();
                            sitebtname = AldaRaFun.AldaRaObjectToString(dtf.Rows[0][3]);
                            siteGjcname = dtf.Rows[0][1].ToString();
                            siteMsname = dtf.Rows[0][2].ToString();
                        }
                        else
                        {
                            // With no matching article, the values are read from the CallalorWzlm
                            // record itself. Here "3" adds a third form using ifnull with column
                            // aliases, and the name and banner are still read by column name.
                            switch (BeltedorSqlAcsFun.BeltedorGetAcsOrSql())
                            {
                                case "3":
                                    selectSql = "select  case when ifnull(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end as tempsiteseobt,ifnull(CallalorSeoGjc,CallalorMc) as tempsitegjc,ifnull(CallalorSeoMs,CallalorMc) as tempsitems,CallalorLmtBnt,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorEj;
                                    break;
                                case "2":
                                    selectSql = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorEj;
                                    break;
                                default:
                                    selectSql = "select  case when " + BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoGjc,CallalorMc)," + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorEj;
                                    break;
                            }
                            // Runs inside the outer using, so both tables stay open until this one
                            // is disposed.
                            using (DataTable dtf2 = AldaRaData.GetDataTable(selectSql))
                            {
                                if (dtf2.Rows.Count > 0)
                                {
                                    sitename = dtf2.Rows[0]["CallalorMc"].ToString();
                                    sitebtname = dtf2.Rows[0][0].ToString();
                                    siteGjcname = dtf2.Rows[0][1].ToString();
                                    siteMsname = dtf2.Rows[0][2].ToString();
                                    siteBanner = Gh.GhCallalorBeltedor.CallalorSsMl + dtf2.Rows[0]["CallalorLmtBnt"].ToString();
                                }
                                dtf2.Clear();
                                dtf2.Dispose();
                            }
                        }
                        dtf.Clear();
                        dtf.Dispose();
                    }
                }
                else
                {
                    if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "2")
                    {
                        selectSql = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorEj;
                    }
                    else
                    {
                        selectSql = "select  case when " + BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoGjc,CallalorMc)," + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorEj;
                    }
                    using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                    {
                        if (dtf.Rows.Count > 0)
                        {
                            sitename = dtf.Rows[0]["CallalorMc"].ToString();
                            sitebtname = dtf.Rows[0][0].ToString();
                            siteGjcname = dtf.Rows[0][1].ToString();
                            siteMsname = dtf.Rows[0][2].ToString();
                            siteBanner = Gh.GhCallalorBeltedor.CallalorSsMl + dtf.Rows[0]["CallalorLmtBnt"].ToString();
                        }
                        dtf.Clear();
                        dtf.Dispose();
                    }
                }
            }
            else if (CallalorYj != "0")
            {
                // The top-level lookup uses the same five-column query as the Dej non-page branch,
                // keyed by the Dyj value.
                if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "2")
                {
                    selectSql = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorYj;
                }
                else
                {
                    selectSql = "select  case when " + BeltedorSqlAcsFun.BeltedorGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoGjc,CallalorMc)," + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + CallalorYj;
                }
                using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                {
                    if (dtf.Rows.Count > 0)
                    {
                        sitename = dtf.Rows[0]["CallalorMc"].ToString();
                        sitebtname = dtf.Rows[0][0].ToString();
                        siteGjcname = dtf.Rows[0][1].ToString();
                        siteMsname = dtf.Rows[0][2].ToString();
                        siteBanner = Gh.GhCallalorBeltedor.CallalorSsMl + dtf.Rows[0]["CallalorLmtBnt"].ToString();
                    }
                    dtf.Clear();
                    dtf.Dispose();
                }
            }


            //又碰到专题请求
            if (CallalorZt != "0")
            {
                // The SEO title falls back to CallalorZtbt through the null function, while
                // keywords and description are read as stored, without fallback.
                selectSql = "select " + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt,CallalorZtbt),CallalorSeoGjc,CallalorSeoMs,CallalorTpdz,CallalorZtbt from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId=" + CallalorZt;
                using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                {
                    if (dtf.Rows.Count > 0)
                    {
                        sitename = dtf.Rows[0]["CallalorZtbt"].ToString();
                        sitebtname = dtf.Rows[0][0].ToString();
                        siteGjcname = dtf.Rows[0][1].ToString();
                        siteMsname = dtf.Rows[0][2].ToString();
                        siteBanner = Gh.GhCallalorBeltedor.CallalorSsMl + dtf.Rows[0]["CallalorTpdz"].ToString();
                    }
                    dtf.Clear();
                    dtf.Dispose();
                }
            }
            else if (CallalorZl != "0")
            {
                // Same pattern for topic columns: the SEO title falls back to CallalorFlm, and the
                // banner comes from CallalorLmtBnt.
                selectSql = "select " + BeltedorSqlAcsFun.BeltedorGetNullName() + "(CallalorSeoBt,CallalorFlm),CallalorSeoGjc,CallalorSeoMs,CallalorLmtBnt,CallalorFlm from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + CallalorZl;
                using (DataTable dtf = AldaRaData.GetDataTable(selectSql))
                {
                    if (dtf.Rows.Count > 0)
                    {
                        sitename = dtf.Rows[0]["CallalorFlm"].ToString();
                        sitebtname = dtf.Rows[0][0].ToString();
                        siteGjcname = dtf.Rows[0][1].ToString();
                        siteMsname = dtf.Rows[0][2].ToString();
                        siteBanner = Gh.GhCallalorBeltedor.CallalorSsMl + dtf.Rows[0]["CallalorLmtBnt"].ToString();
                    }
                    dtf.Clear();
                    dtf.Dispose();
                }
            }


            // Server and client IPs are read once and substituted for {aldara:fwqip} and
            // {aldara:khdip}.
            string hdhservip = AldaRaFun.AldaRaGetIpServer().ToString();
            string hdhkehuip = AldaRaFun.AldaRaGetIp().ToString();

            CallalorLr = CallalorLr.Replace("{aldara:mobileweburl}", Hegr.SjUrl);
            CallalorLr = CallalorLr.Replace("{aldara:computerweburl}", Hegr.DnUrl);
            CallalorLr = CallalorLr.Replace("{aldara:fwqip}", hdhservip);
            CallalorLr = CallalorLr.Replace("{aldara:khdip}", hdhkehuip);
            // The page-level tags are replaced only here, after every lookup has had its chance to
            // overwrite the defaults.
            CallalorLr = CallalorLr.Replace("{aldara:sitebt}", sitename);
            CallalorLr = CallalorLr.Replace("{aldara:siteseobt}", sitebtname);
            CallalorLr = CallalorLr.Replace("{aldara:banner}", siteBanner);
            CallalorLr = CallalorLr.Replace("{aldara:sitegjc}", siteGjcname);
            CallalorLr = CallalorLr.Replace("{aldara:br}", "<br>");
            CallalorLr = CallalorLr.Replace("{aldara:sitems}", siteMsname);

            //替换{aldara:indexlink}获得首页路径  直接网址访问
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                // On mobile the home link is the site root followed by "m/", for example "/"
                // becomes "/m/".
                CallalorLr = CallalorLr.Replace("{aldara:indexlink}", siteMl + "m/");
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{aldara:indexlink}", siteMl);
            }

            //替换为随机数
            CallalorLr = CallalorLr.Replace("{aldara:randomten}", AldaRaFun.AldaRaGetRandomNum(10, "1"));

            // The id strings are already numeric here, except CallalorZj, which was kept raw and
            // gets its numeric form only at this step.
            CallalorLr = CallalorLr.Replace("{aldara:dyj}", AldaRaFun.AldaRaGetNum(CallalorYj).ToString());
            CallalorLr = CallalorLr.Replace("{aldara:dej}", AldaRaFun.AldaRaGetNum(CallalorEj).ToString());
            CallalorLr = CallalorLr.Replace("{aldara:dsj}", AldaRaFun.AldaRaGetNum(CallalorSj).ToString());
            CallalorLr = CallalorLr.Replace("{aldara:did}", AldaRaFun.AldaRaGetNum(CallalorId).ToString());
            CallalorLr = CallalorLr.Replace("{aldara:dzj}", AldaRaFun.AldaRaGetNum(CallalorZj).ToString());
            CallalorLr = CallalorLr.Replace("{aldara:dlr}", AldaRaFun.AldaRaGetNum(CallalorLr2).ToString());
            CallalorLr = CallalorLr.Replace("{aldara:dzl}", AldaRaFun.AldaRaGetNum(CallalorZl).ToString());
            CallalorLr = CallalorLr.Replace("{aldara:dzt}", AldaRaFun.AldaRaGetNum(CallalorZt).ToString());
            // The onclick handler appends a Math.random() query value, so each click requests a
            // new URL and the browser does not reuse a cached image.
            CallalorLr = CallalorLr.Replace("{aldara:yzm}", "<img src=\"" + Gh.GhCallalorBeltedor.CallalorSsMl + "yzm.aspx\" onclick=\"this.src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "yzm.aspx?hdha='+Math.random();\" /> ");
            CallalorLr = CallalorLr.Replace("{aldara:year}", DateTime.Now.Year.ToString());
            CallalorLr = CallalorLr.Replace("{aldara:month}", DateTime.Now.Month.ToString());
            CallalorLr = CallalorLr.Replace("{aldara:day}", DateTime.Now.Day.ToString());
            CallalorLr = CallalorLr.Replace("{aldara:adminloginok}", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=adminislogin\"></script>");
            // DayOfWeek counts from Sunday as 0, so BeltedorWeekString needs at least seven
            // comma-separated entries, starting with Sunday.
            CallalorLr = CallalorLr.Replace("{aldara:weekday}", AllVar.BeltedorWeekString.Split(',')[Convert.ToInt32(DateTime.Now.DayOfWeek)]);
            // The comment link carries Get=2 and the four current ids through SetUrlValue, in the
            // same style as the mobile member path.
            CallalorLr = CallalorLr.Replace("{aldara:commentlink}", AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?Get=2&DYj=" + CallalorYj + "&DEj=" + CallalorEj + "&DSj=" + CallalorSj + "&Did=" + CallalorId, Gh, ""));
            string temppath = "";
            string beltedorMbcdel = "";

            // Builds the cache path from CallalorHcml. A value containing "." keeps the part
            // before the first "*", e.g. "c/p.html*2" gives "c/p.html". A value without "." or a
            // final "/" gets one, e.g. "cache*5" gives "cache/". A value ending in "/" is used
            // whole.
            if (Gh.GhCallalorBeltedor.CallalorHcml.Trim().Length > 0)
            {
                if (Gh.GhCallalorBeltedor.CallalorHcml.IndexOf(".") > -1)
                {
                    temppath = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml.Split('*')[0];
                }
                else if (Gh.GhCallalorBeltedor.CallalorHcml.Substring(Gh.GhCallalorBeltedor.CallalorHcml.Length - 1, 1) != "/")
                {
                    temppath = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml.Split('*')[0] + "/";
                }
                else
                {
                    temppath = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml;
                }

                // Only a positive CallalorHcsj emits the iframe; otherwise {aldara:deletecachedir}
                // is replaced with an empty string.
                if (Gh.GhCallalorBeltedor.CallalorHcsj > 0)
                {
                    // The iframe is zero-sized and placed off-screen, so it calls hdhcount.aspx
                    // with Lx=cachedel without showing anything. The path is passed through
                    // AldaRaRsa.BeltedorJmEncrypt before it goes into the query string.
                    beltedorMbcdel = "<script>document.write(\"<iframe src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=cachedel&setrDir=" + AldaRaRsa.BeltedorJmEncrypt(temppath, "aldara") + "&Hcsj=" + Gh.GhCallalorBeltedor.CallalorHcsj.ToString() + "' style='width:0px;height:0px;overflow:hidden;position:fixed;left:-5px;bottom:-5px;'></iframe>\");</script>";
                }
            }
            CallalorLr = CallalorLr.Replace("{aldara:deletecachedir}", beltedorMbcdel);//当页缓存


            
            // Read again because the lookups above may have overwritten hdhtemppath with a
            // CallalorMs value.
            hdhtemppath = System.Web.HttpContext.Current.Request.Url.ToString(); //需兼容IIS和伪静态才用这个


            if (hdhtemppath.IndexOf(".aspx") >= 0)
            {
                hdhtemppath = hdhtemppath.Substring(hdhtemppath.IndexOf(".aspx") + 5, hdhtemppath.Length - (hdhtemppath.IndexOf(".aspx") + 5));

                // BeltedorZfjFxg is removed from the remainder only when it differs from
                // BeltedorWjtFgx and the remainder is not blank.
                if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg && hdhtemppath.Trim().Length > 0)
                {

                    hdhtemppath = hdhtemppath.Replace(AllVar.BeltedorZfjFxg, "");
                }
            }

            //获取搜索关键词
            string beltedorHtkeys = AldaRaGetSub.GetUrlValue(hdhtemppath, "donforgjc", Gh);
            // Either way the tag is removed; a blank keyword becomes an empty string.
            if (beltedorHtkeys.Trim().Length > 0)
            {
                CallalorLr = CallalorLr.Replace("{aldara:searchkey}",beltedorHtkeys);
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{aldara:searchkey}","");
            }
            // The template comes back with the handled tags replaced. No HTML encoding is applied
            // to substituted values, apart from {aldara:visiturl}.
            return CallalorLr;
        }

    }
}
