/*
 * Fills the {garlevex:...} placeholders of a page template for one web request. SetDefDir puts
 * default values into the session and, when Gh has no directory yet, picks the mobile or PC
 * directory from the request URL. GarleVexDoChangeAll then works in a fixed order. It fills the
 * site-wide tags first, then the admin and member tags keyed by Hegr.Space. Next it reads the
 * title, keywords, description and banner from whichever Hegr id is set. Last come the counters,
 * dates, the cache-removal script and the search key. If SetDefDir never filled
 * BeltedorGetPcSjDir, every mobile/PC choice falls to PC, because only an exact match with
 * AllVar.SysGetSjDir selects mobile.
 */
using AldaRaSub;
using System;
using System.Linq;
using PrideRen;
using TalraRa;
using System.Data;
using FennoNor;
using System.Web;
namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : TalraRa.BeltedorInterface.IBeltedorToLabel
    {
        /// <summary>
        /// Each instance calls SetDataBase on its own AldaRaData object in the constructor. All
        /// queries in this file go through static AldaRaData members instead of this field.
        /// </summary>
        private FennoNor.AldaRaData hdhHcd = new FennoNor.AldaRaData();
        public BeltedorToLabel()
        {
            hdhHcd.SetDataBase();
        }
        /// <summary>
        /// Reads HttpContext.Current, so it needs a live request that has session state. Most
        /// session values are written only when they are empty, so repeated calls keep them. The
        /// exceptions are the member values taken from the Wxh lookup and the client IP, which are
        /// rewritten on every call.
        /// </summary>
        public void SetDefDir(TalraRa.PrivaNix.GetBeltedor Gh)
        {
            if (AldaRaFun.FunGetSesVal(AllVar.SesMem).Trim().Length < 1)
            {
                //如果会话会员名等于空则赋值
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, System.Web.HttpContext.Current.Session.SessionID);
            }
            if (AldaRaFun.FunGetSesVal(AllVar.SesLx).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.SesLx, "wx");
            }
            if (AldaRaFun.FunGetSesVal(AllVar.SesJmh).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.SesJmh, AldaRaFun.FunGetSesVal(AllVar.Jmh).Trim());
            }
            // Wxh needs more than 5 raw characters and more than 3 after trimming. Only the part
            // before the first comma is used, with single quotes stripped because it sits inside a
            // quoted SQL literal. For example, 'ab,cd1' passes both tests and looks up 'ab'.
            if (AldaRaFun.FunGetSesVal(AllVar.Wxh).Trim().Length > 3 && AldaRaFun.FunGetSesVal(AllVar.Wxh).Length > 5)
            {
                string hdhSqlStr1 = "select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='" + AldaRaFun.FunGetSesVal(AllVar.Wxh).Split(',')[0].Replace("'", "") + "'";
                // Overwrites any MemName set earlier from the session id with the CallalorYh of
                // the matching CallalorHysj row.
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, FennoNor.AldaRaData.GetFieldValue(hdhSqlStr1, "CallalorYh"));
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, AldaRaFun.FunGetSesVal(AllVar.SesMem));
                TalraRa.BeltedorDataProcess.BeltedorSetMem(AldaRaFun.FunGetSesVal(AllVar.SesMem));
            }
            // The client address comes from the Remote_Addr server variable and is refreshed on
            // every call, unlike the empty-only values above.
            AldaRaFun.AldaRaSetSesVal(AllVar.SysGetUserIp, System.Web.HttpContext.Current.Request.ServerVariables.Get("Remote_Addr").ToString());
            if (AldaRaFun.FunGetSesVal(AllVar.AdminName).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.AdminName, AllVar.WxUser);
            }
            // A directory the caller already set is kept; only an empty or blank value is
            // replaced.
            if (string.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                if (HttpContext.Current.Request.Url.ToString().Replace("://", "").Replace("/", "|").IndexOf("|m|") > 5)
                {
                    Gh.BeltedorGetPcSjDir = AllVar.SysGetSjDir;
                }
                else
                {
                    Gh.BeltedorGetPcSjDir = AllVar.SysGetPcDir;
                }
            }
        }
        /// <summary>
        /// Returns the template with its tags replaced. Every Replace is global, so a tag is filled
        /// wherever it occurs. Hegr ids are compared as strings with "0", and "0" means not set.
        /// The page values hdhSiteGs2, hdhSiteBt, hdhSiteGjc, hdhSiteMs and hdhImageUrlXz start
        /// from site defaults, with an empty banner. At most one branch of the first id chain
        /// overwrites them, and the topic chain after it can overwrite them again.
        /// </summary>
        public string GarleVexDoChangeAll(string CallalorLr, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.GetBeltedor Gh)
        {
            string visitUrl = System.Web.HttpContext.Current.Request.Url.ToString();
            string hdhDyj = Hegr.Dyj.ToString();
            string hdhDej = Hegr.Dej.ToString();
            string hdhDsj = Hegr.Dsj.ToString();
            string hdhDid = Hegr.Did.ToString();
            string hdhDzj = Hegr.Dzj.ToString();
            string hdhDlr = Hegr.Dlr.ToString();
            string hdhDzl = Hegr.Dzl.ToString();
            string hdhDzt = Hegr.Dzt.ToString();

            string hdhSpace = Hegr.Space;

            string hdhSqlstrs = "";

            string hdhImageUrlXz = "";

            // hdhSiteGs and hdhSiteGs2 start out equal. Only hdhSiteGs2 is replaced by page
            // lookups and later written as {garlevex:sitebt}; hdhSiteGs always fills
            // {garlevex:sitegs} with the site value.
            string hdhSiteGs = Gh.GhCallalorBeltedor.CallalorGs;
            string hdhSiteGs2 = Gh.GhCallalorBeltedor.CallalorGs;
            string hdhSiteBt = Gh.GhCallalorBeltedor.CallalorBt;
            string hdhSiteGjc = Gh.GhCallalorBeltedor.CallalorGjc;
            string hdhSiteMs = Gh.GhCallalorBeltedor.CallalorMs;
            string hdhSiteJym = Gh.GhCallalorBeltedor.CallalorJym;
            string hdhSiteLogo = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorLogo;

            string PcMbbm = Gh.GhCallalorBeltedor.CallalorPcMbbm;

            string hdhSiteUrl = Gh.GhCallalorBeltedor.CallalorSsMl;
            string hdhPath = Gh.GhCallalorBeltedor.CallalorSjMbbm;
            string hdhMobileWeb = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorSjLogo;
            string hdhMusic = Gh.GhCallalorBeltedor.CallalorMusic;
            //地球所在地
            CallalorLr = CallalorLr.Replace("{garlevex:sitegs}", hdhSiteGs);
            CallalorLr = CallalorLr.Replace("{garlevex:mapkey}", Gh.GhCallalorBeltedor.CallalorMapKey);
            CallalorLr = CallalorLr.Replace("{garlevex:coordinate}", Gh.GhCallalorBeltedor.CallalorWzzb);
            CallalorLr = CallalorLr.Replace("{garlevex:address}", Gh.GhCallalorBeltedor.CallalorXxdz);
            CallalorLr = CallalorLr.Replace("{garlevex:sitejym}", hdhSiteJym);
            CallalorLr = CallalorLr.Replace("{garlevex:sitelogo}", hdhSiteLogo);
            CallalorLr = CallalorLr.Replace("{garlevex:mobilesitelogo}", hdhMobileWeb);
            // Mobile values are used only for an exact match with AllVar.SysGetSjDir. Then the
            // template path is CallalorSjMbbm, and the member path is the default file with DHy=m
            // run through SetUrlValue. Any other directory, including empty, takes the PC template
            // and the fixed 'member/' folder under CallalorSsMl.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                CallalorLr = CallalorLr.Replace("{garlevex:sitemb}", hdhPath);
                CallalorLr = CallalorLr.Replace("{garlevex:memberpath}", AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?DHy=m", Gh, ""));
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:sitemb}", PcMbbm);
                CallalorLr = CallalorLr.Replace("{garlevex:memberpath}", Gh.GhCallalorBeltedor.CallalorSsMl + "member/");
            }
            CallalorLr = CallalorLr.Replace("{garlevex:siteml}", hdhSiteUrl);
            CallalorLr = CallalorLr.Replace("{garlevex:sitemusic}", hdhMusic);
            //当前访问的URL
            CallalorLr = CallalorLr.Replace("{garlevex:visiturl}", HttpUtility.HtmlEncode(visitUrl));
            //字符替换完成----------------基本
            //后台及会员
            string hdhGlcyName = "";
            // Admin and member lookups run only for a non-blank Space. Its single quotes are
            // doubled once, so the same value fits inside the quoted literals of all three queries
            // below.
            if (hdhSpace.Trim().Length > 0)
            {
                string hdhSpaceSql = hdhSpace.Replace("'", "''");
                //判断网站导航条++管理员的名字替换
                if (CallalorLr.Contains("{garlevex:adminname}"))
                {
                    // The first CallalorGlcy row gives admin_xm for the admin tag. hdhGlcyName is
                    // then reused to hold that row's CallalorGsm, which the member-name step reads
                    // next. With no row, the admin tag is emptied and hdhGlcyName stays empty.
                    hdhSqlstrs = "select admin_xm,CallalorGsm from " + AllVar.SjkQz() + "CallalorGlcy where admin='" + hdhSpaceSql + "'";
                    using (DataTable hdhNetBarTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                    {
                        if (hdhNetBarTb.Rows.Count > 0)
                        {
                            DataRow dttRow = hdhNetBarTb.Rows[0];
                            hdhGlcyName = AldaRaFun.AldaRaObjectToString(dttRow["admin_xm"]);
                            CallalorLr = CallalorLr.Replace("{garlevex:adminname}", hdhGlcyName);
                            hdhGlcyName = AldaRaFun.AldaRaObjectToString(dttRow["CallalorGsm"]);
                        }
                        else
                        {
                            hdhGlcyName = "";
                            CallalorLr = CallalorLr.Replace("{garlevex:adminname}", hdhGlcyName);
                        }
                    }
                }
                //判断网站会员名帐号替换
                if (CallalorLr.Contains("{garlevex:membername}"))
                {
                    // A member lookup runs when hdhGlcyName is blank or "n". That is also the case
                    // when the admin tag was absent, because it never got a value. The query
                    // applies the function named by HdhGetNullName to CallalorXm and CallalorUser.
                    // Otherwise the admin row's CallalorGsm is written as the member name.
                    if (hdhGlcyName.Trim().Length == 0 || hdhGlcyName.Trim() == "n") //网站后台当前有会员登录就是会员名
                    {
                        hdhSqlstrs = "select " + HdhSqlAcsFun.HdhGetNullName() + "(CallalorXm,CallalorUser) abc from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + hdhSpaceSql + "'";
                        hdhGlcyName = AldaRaData.GetFieldValue(hdhSqlstrs, "abc");
                    }
                    CallalorLr = CallalorLr.Replace("{garlevex:membername}", hdhGlcyName);
                }
                if (CallalorLr.Contains("{garlevex:memberpic}"))
                {
                    hdhSqlstrs = "select CallalorTp from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + hdhSpaceSql + "'";
                    // The picture path is the site root plus CallalorTp, with every '|n' sequence
                    // removed before output. For example, root '/' and 'up/a.jpg|n' give
                    // '/up/a.jpg'.
                    hdhGlcyName = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(hdhSqlstrs, "CallalorTp");
                    CallalorLr = CallalorLr.Replace("{garlevex:memberpic}", hdhGlcyName.Replace("|n", ""));

                }
            }
            else
            {
                // Without a Space value both name tags are emptied, while {garlevex:memberpic} is
                // left in the text as it is.
                CallalorLr = CallalorLr.Replace("{garlevex:adminname}", "");
                CallalorLr = CallalorLr.Replace("{garlevex:membername}", "");
            }
            // The id chain runs in a fixed order: hdhDlr, hdhDid, hdhDsj, hdhDej, hdhDyj. Only the
            // first id that is not "0" drives the lookup. For example, with hdhDid=12 and
            // hdhDsj=3, only CallalorWzLr row 12 is read.
            if (hdhDlr != "0")
            {
                //过滤搜索并标签替换
                hdhSqlstrs = "select CallalorBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorZjLr where CallalorId=" + hdhDlr;

                // AllVar.DVarKg goes between 'from' and the table prefix. The id is written into
                // the SQL as it is, and the single CallalorBt column fills all four page values.
                using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                {
                    if (hdhStatisticsTb.Rows.Count > 0)
                    {
                        hdhSiteGs2 = hdhStatisticsTb.Rows[0][0].ToString();
                        hdhSiteBt = hdhStatisticsTb.Rows[0][0].ToString();
                        hdhSiteGjc = hdhStatisticsTb.Rows[0][0].ToString();
                        hdhSiteMs = hdhStatisticsTb.Rows[0][0].ToString();
                    }

                    hdhStatisticsTb.Clear();
                    hdhStatisticsTb.Dispose();
                }

            }
            else if (hdhDid != "0")
            {
                //栏目图片属性文章替换

                hdhSqlstrs = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + hdhDid + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";

                // Columns are read by position: 0 CallalorMc gives the page title, 3 CallalorSeoBt
                // the SEO title, 1 the keywords and 2 the description. The language filter picks
                // the row for the current language. An empty result keeps the site defaults.
                using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                {
                    if (hdhStatisticsTb.Rows.Count > 0)
                    {
                        hdhSiteGs2 = hdhStatisticsTb.Rows[0][0].ToString();
                        hdhSiteBt = AldaRaFun.AldaRaObjectToString(hdhStatisticsTb.Rows[0][3]);
                        hdhSiteGjc = hdhStatisticsTb.Rows[0][1].ToString();
                        hdhSiteMs = hdhStatisticsTb.Rows[0][2].ToString();
                    }

                    hdhStatisticsTb.Clear();
                    hdhStatisticsTb.Dispose();
                }

            }
            else if (hdhDsj != "0")
            {
                // For hdhDsj the parent column hdhDej is read first, running the same SQL once per
                // field. Its CallalorMs decides between a page-style and a list-style lookup, and
                // its CallalorLmtBnt gives a default banner under the site root.
                hdhSqlstrs = "select CallalorMs,CallalorLmtBnt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDej + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";

                string siteMs = AldaRaData.GetFieldValue(hdhSqlstrs, "CallalorMs");
                hdhImageUrlXz = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(hdhSqlstrs, "CallalorLmtBnt");

                // A 'page' column takes its values from the article filed under both hdhDej
                // (CallalorDlb) and hdhDsj (CallalorLb) in the current language. The banner stays
                // the one read from the column.
                if (siteMs == "page")
                {
                    hdhSqlstrs = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + hdhDej + " and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "' And CallalorLb=" + hdhDsj;

                    using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                    {
                        if (hdhStatisticsTb.Rows.Count > 0)
                        {
                            hdhSiteGs2 = hdhStatisticsTb.Rows[0][0].ToString();
                            hdhSiteBt = AldaRaFun.AldaRaObjectToString(hdhStatisticsTb.Rows[0][3]);
                            hdhSiteGjc = hdhStatisticsTb.Rows[0][1].ToString();
                            hdhSiteMs = hdhStatisticsTb.Rows[0][2].ToString();
                        }

                        hdhStatisticsTb.Clear();
                        hdhStatisticsTb.Dispose();
                    }
                }
                else
                {

                    // Dialect "2" uses iif and every other value uses CASE with the HdhGetNullName
                    // function. Both return SEO title, SEO keywords, SEO description,
                    // CallalorLmtBnt and CallalorMc in that order. In the CASE form only the title
                    // falls back to CallalorMc when it is empty; keywords and description fall
                    // back only when null.
                    if (HdhSqlAcsFun.HdhGetAcsOrSql() == "2")
                    {
                        hdhSqlstrs = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + hdhDsj;

                    }
                    else
                    {
                        hdhSqlstrs = "select  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoGjc,CallalorMc)," + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + hdhDsj;

                    }

                    using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                    {
                        if (hdhStatisticsTb.Rows.Count > 0)
                        {
                            // CallalorMc and CallalorLmtBnt are read by name because the first
                            // three computed columns have no names and are read by position. The
                            // banner is replaced only when this row exists.
                            hdhSiteGs2 = hdhStatisticsTb.Rows[0]["CallalorMc"].ToString();
                            hdhSiteBt = hdhStatisticsTb.Rows[0][0].ToString();
                            hdhSiteGjc = hdhStatisticsTb.Rows[0][1].ToString();
                            hdhSiteMs = hdhStatisticsTb.Rows[0][2].ToString();
                            hdhImageUrlXz = Gh.GhCallalorBeltedor.CallalorSsMl + hdhStatisticsTb.Rows[0]["CallalorLmtBnt"].ToString();
                        }

                        hdhStatisticsTb.Clear();
                        hdhStatisticsTb.Dispose();
                    }
                }

            }
            else if (hdhDej != "0")
            {
                //获取二级栏目属性
                hdhSqlstrs = "select CallalorMs,CallalorLmtBnt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDej;
                // Same two-field parent read as in the hdhDsj branch, but without the language
                // filter.
                string siteMs = AldaRaData.GetFieldValue(hdhSqlstrs, "CallalorMs");
                hdhImageUrlXz = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(hdhSqlstrs, "CallalorLmtBnt");

                if (siteMs == "page")
                {
                    //获取单页栏目属性文章替换
                    hdhSqlstrs = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + hdhDej + " And CallalorLb=0 and CallalorYydh='" + Gh.BeltedorNowLanguageCode + "'";

                    // For a page-style column, the article with CallalorDlb=hdhDej and
                    // CallalorLb=0 supplies the values. Only when no such article exists do the
                    // column's own SEO fields fill them in.
                    using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                    {
                        if (hdhStatisticsTb.Rows.Count > 0)
                        {
                            hdhSiteGs2 = hdhStatisticsTb.Rows[0][0].ToString();
                            hdhSiteBt = AldaRaFun.AldaRaObjectToString(hdhStatisticsTb.Rows[0][3]);
                            hdhSiteGjc = hdhStatisticsTb.Rows[0][1].ToString();
                            hdhSiteMs = hdhStatisticsTb.Rows[0][2].ToString();
                        }
                        else
                        {
                            // Three dialects give the same column order: "3" uses ifnull with
                            // aliases, "2" uses iif, and the rest use CASE with HdhGetNullName.
                            // Because the order matches, the positional reads below work for all
                            // three.
                            switch (HdhSqlAcsFun.HdhGetAcsOrSql())
                            {
                                case "3":
                                    hdhSqlstrs = "select  case when ifnull(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end as tempsiteseobt,ifnull(CallalorSeoGjc,CallalorMc) as tempsitegjc,ifnull(CallalorSeoMs,CallalorMc) as tempsitems,CallalorLmtBnt,CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDej;

                                    break;
                                case "2":
                                    hdhSqlstrs = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDej;

                                    break;
                                default:
                                    hdhSqlstrs = "select  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoGjc,CallalorMc)," + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDej;

                                    break;
                            }
                            using (DataTable hdhColumnTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                            {
                                if (hdhColumnTb.Rows.Count > 0)
                                {
                                    hdhSiteGs2 = hdhColumnTb.Rows[0]["CallalorMc"].ToString();
                                    hdhSiteBt = hdhColumnTb.Rows[0][0].ToString();
                                    hdhSiteGjc = hdhColumnTb.Rows[0][1].ToString();
                                    hdhSiteMs = hdhColumnTb.Rows[0][2].ToString();
                                    hdhImageUrlXz = Gh.GhCallalorBeltedor.CallalorSsMl + hdhColumnTb.Rows[0]["CallalorLmtBnt"].ToString();
                                }

                                hdhColumnTb.Clear();
                                hdhColumnTb.Dispose();
                            }
                        }
                        hdhStatisticsTb.Clear();
                        hdhStatisticsTb.Dispose();
                    }
                }
                else
                {
                    // A list-style column reads its own SEO fields and banner with the same
                    // five-column layout as the list query of the hdhDsj branch.
                    if (HdhSqlAcsFun.HdhGetAcsOrSql() == "2")
                    {
                        hdhSqlstrs = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDej;

                    }
                    else
                    {
                        hdhSqlstrs = "select  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoGjc,CallalorMc)," + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDej;

                    }

                    using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                    {
                        if (hdhStatisticsTb.Rows.Count > 0)
                        {
                            hdhSiteGs2 = hdhStatisticsTb.Rows[0]["CallalorMc"].ToString();
                            hdhSiteBt = hdhStatisticsTb.Rows[0][0].ToString();
                            hdhSiteGjc = hdhStatisticsTb.Rows[0][1].ToString();
                            hdhSiteMs = hdhStatisticsTb.Rows[0][2].ToString();
                            hdhImageUrlXz = Gh.GhCallalorBeltedor.CallalorSsMl + hdhStatisticsTb.Rows[0]["CallalorLmtBnt"].ToString();
                        }

                        hdhStatisticsTb.Clear();
                        hdhStatisticsTb.Dispose();
                    }
                }

            }
            else if (hdhDyj != "0")
            {
                //顶级栏目文章替换

                if (HdhSqlAcsFun.HdhGetAcsOrSql() == "2")
                {
                    // The top-level id alone reads the hdhDyj column's SEO fields and banner,
                    // again falling back to CallalorMc where the SEO value is missing.
                    hdhSqlstrs = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDyj;

                }
                else
                {
                    hdhSqlstrs = "select  case when " + HdhSqlAcsFun.HdhGetNullName() + "(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoGjc,CallalorMc)," + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + hdhDyj;

                }

                using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                {
                    if (hdhStatisticsTb.Rows.Count > 0)
                    {
                        hdhSiteGs2 = hdhStatisticsTb.Rows[0]["CallalorMc"].ToString();
                        hdhSiteBt = hdhStatisticsTb.Rows[0][0].ToString();
                        hdhSiteGjc = hdhStatisticsTb.Rows[0][1].ToString();
                        hdhSiteMs = hdhStatisticsTb.Rows[0][2].ToString();
                        hdhImageUrlXz = Gh.GhCallalorBeltedor.CallalorSsMl + hdhStatisticsTb.Rows[0]["CallalorLmtBnt"].ToString();
                    }

                    hdhStatisticsTb.Clear();
                    hdhStatisticsTb.Dispose();
                }
            }

            // The topic chain runs after the first chain and independently of it. A hdhDzt or
            // hdhDzl that is not "0" overrides whatever the earlier branch set, and hdhDzt is
            // tried before hdhDzl.
            if (hdhDzt != "0")
            {
                //专题详情替换
                hdhSqlstrs = "select " + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt,CallalorZtbt),CallalorSeoGjc,CallalorSeoMs,CallalorTpdz,CallalorZtbt from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId=" + hdhDzt;

                // Column 0 is CallalorSeoBt, or CallalorZtbt when that is null. CallalorZtbt, read
                // by name, becomes the page title, and CallalorTpdz under the site root becomes
                // the banner.
                using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                {
                    if (hdhStatisticsTb.Rows.Count > 0)
                    {
                        hdhSiteGs2 = hdhStatisticsTb.Rows[0]["CallalorZtbt"].ToString();
                        hdhSiteBt = hdhStatisticsTb.Rows[0][0].ToString();
                        hdhSiteGjc = hdhStatisticsTb.Rows[0][1].ToString();
                        hdhSiteMs = hdhStatisticsTb.Rows[0][2].ToString();
                        hdhImageUrlXz = Gh.GhCallalorBeltedor.CallalorSsMl + hdhStatisticsTb.Rows[0]["CallalorTpdz"].ToString();
                    }

                    hdhStatisticsTb.Clear();
                    hdhStatisticsTb.Dispose();
                }
            }
            else if (hdhDzl != "0")
            {
                //专题栏目替换
                hdhSqlstrs = "select " + HdhSqlAcsFun.HdhGetNullName() + "(CallalorSeoBt,CallalorFlm),CallalorSeoGjc,CallalorSeoMs,CallalorLmtBnt,CallalorFlm from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + hdhDzl;

                // Same layout for the topic column. CallalorFlm is the fallback SEO title and the
                // page title, and CallalorLmtBnt is the banner.
                using (DataTable hdhStatisticsTb = FennoNor.AldaRaData.GetDataTable(hdhSqlstrs))
                {
                    if (hdhStatisticsTb.Rows.Count > 0)
                    {
                        hdhSiteGs2 = hdhStatisticsTb.Rows[0]["CallalorFlm"].ToString();
                        hdhSiteBt = hdhStatisticsTb.Rows[0][0].ToString();
                        hdhSiteGjc = hdhStatisticsTb.Rows[0][1].ToString();
                        hdhSiteMs = hdhStatisticsTb.Rows[0][2].ToString();
                        hdhImageUrlXz = Gh.GhCallalorBeltedor.CallalorSsMl + hdhStatisticsTb.Rows[0]["CallalorLmtBnt"].ToString();
                    }

                    hdhStatisticsTb.Clear();
                    hdhStatisticsTb.Dispose();
                }
            }
            //添加当前服务器IP和客户端IP地址
            string hdhMyIpAddress = AldaRaFun.AldaRaGetIpServer();
            // Server and client addresses come from the AldaRaFun helpers and are substituted as
            // returned. The two URL tags come straight from Hegr.
            string hdhMyIpAddress2 = AldaRaFun.AldaRaGetIp();
            CallalorLr = CallalorLr.Replace("{garlevex:mobileweburl}", Hegr.SjUrl);
            CallalorLr = CallalorLr.Replace("{garlevex:computerweburl}", Hegr.DnUrl);
            CallalorLr = CallalorLr.Replace("{garlevex:fwqip}", hdhMyIpAddress);
            CallalorLr = CallalorLr.Replace("{garlevex:khdip}", hdhMyIpAddress2);
            //基本参数接收完成，下一步赋值网站标题关键词等
            //网站名称相关变量
            CallalorLr = CallalorLr.Replace("{garlevex:sitebt}", hdhSiteGs2);
            // From here the values chosen by the id chains are written out: page title, SEO title,
            // banner (empty unless a branch set one), keywords and description.
            CallalorLr = CallalorLr.Replace("{garlevex:siteseobt}", hdhSiteBt);
            CallalorLr = CallalorLr.Replace("{garlevex:banner}", hdhImageUrlXz);
            CallalorLr = CallalorLr.Replace("{garlevex:sitegjc}", hdhSiteGjc);
            CallalorLr = CallalorLr.Replace("{garlevex:br}", "<br>");
            CallalorLr = CallalorLr.Replace("{garlevex:sitems}", hdhSiteMs);
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                // The mobile home link adds 'm/' to the site root, so '/' becomes '/m/'. The PC
                // link is the root itself.
                CallalorLr = CallalorLr.Replace("{garlevex:indexlink}", hdhSiteUrl + "m/");
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:indexlink}", hdhSiteUrl);
            }

            CallalorLr = CallalorLr.Replace("{garlevex:randomten}", AldaRaFun.AldaRaGetRandomNum(10, "1"));
            //危险标签开始-----------------------
            CallalorLr = CallalorLr.Replace("{garlevex:dyj}", AldaRaFun.AldaRaGetNum(hdhDyj).ToString());
            // The id tags go through AldaRaGetNum before output. {garlevex:commentlink} below
            // builds its query string from the raw id strings instead.
            CallalorLr = CallalorLr.Replace("{garlevex:dej}", AldaRaFun.AldaRaGetNum(hdhDej).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dsj}", AldaRaFun.AldaRaGetNum(hdhDsj).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:did}", AldaRaFun.AldaRaGetNum(hdhDid).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dzj}", AldaRaFun.AldaRaGetNum(hdhDzj).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dlr}", AldaRaFun.AldaRaGetNum(hdhDlr).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dzl}", AldaRaFun.AldaRaGetNum(hdhDzl).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dzt}", AldaRaFun.AldaRaGetNum(hdhDzt).ToString());
            // On each click the image reloads from yzm.aspx with a Math.random() query, so the
            // browser requests a new image instead of reusing a cached one.
            CallalorLr = CallalorLr.Replace("{garlevex:yzm}", "<img src=\"" + Gh.GhCallalorBeltedor.CallalorSsMl + "yzm.aspx\" onclick=\"this.src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "yzm.aspx?hdha='+Math.random();\" /> ");
            // Date parts use the server's local clock without padding, so month nine gives '9',
            // not '09'.
            CallalorLr = CallalorLr.Replace("{garlevex:year}", DateTime.Now.Year.ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:month}", DateTime.Now.Month.ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:day}", DateTime.Now.Day.ToString());
            // The script's src is CallalorJym followed directly by the site root and
            // hdhcount.aspx?Lx=adminislogin.
            CallalorLr = CallalorLr.Replace("{garlevex:adminloginok}", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=adminislogin" + "\"></script>");//加入后台登陆统计
            // BeltedorWeekString is split on commas and indexed by DayOfWeek, where Sunday is 0
            // and Saturday is 6. So the list must hold seven names starting with Sunday; fewer
            // names throw on the missing days.
            CallalorLr = CallalorLr.Replace("{garlevex:weekday}", AllVar.BeltedorWeekString.Split(',')[Convert.ToInt32(DateTime.Now.DayOfWeek)]);
            CallalorLr = CallalorLr.Replace("{garlevex:commentlink}", AldaRaGetSub.SetUrlValue(TalraRa.BeltedorModel.BeltedorGetFun.GetDefaultFile() + "?Get=2&DYj=" + hdhDyj + "&DEj=" + hdhDej + "&DSj=" + hdhDsj + "&Did=" + hdhDid, Gh, ""));
            //物理删除缓存------------------
            string deleterDir = "";
            string hdhCmScript = "";
            // An empty CallalorHcml leaves hdhCmScript empty, which removes the tag. A value
            // containing '.' is used up to its first '*'. Otherwise a trailing '/' is ensured:
            // 'cache*x' becomes root+'cache/', while 'cache/' is kept whole.
            if (Gh.GhCallalorBeltedor.CallalorHcml.Trim().Length > 0)
            {
                if (Gh.GhCallalorBeltedor.CallalorHcml.IndexOf(".") > -1)
                {
                    deleterDir = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml.Split('*')[0];
                }
                else
                {
                    if (Gh.GhCallalorBeltedor.CallalorHcml.Substring(Gh.GhCallalorBeltedor.CallalorHcml.Length - 1, 1) != "/")
                    {
                        deleterDir = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml.Split('*')[0] + "/";
                    }
                    else
                    {
                        deleterDir = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml;
                    }

                }
                // The script is produced only when CallalorHcsj is positive. It writes a
                // zero-size, off-screen iframe that calls hdhcount.aspx with the encrypted
                // directory and CallalorHcsj.
                if (Gh.GhCallalorBeltedor.CallalorHcsj > 0)
                {
                    hdhCmScript = "<script>document.write(\"<iframe src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=cachedel&setrDir=" + AldaRaRsa.BeltedorJmEncrypt(deleterDir, "YOUR_ENCRYPTION_KEY") + "&Hcsj=" + Gh.GhCallalorBeltedor.CallalorHcsj + "' style='width:0px;height:0px;overflow:hidden;position:fixed;left:-5px;bottom:-5px;'></iframe>\");</script>";
                }
            }
            CallalorLr = CallalorLr.Replace("{garlevex:deletecachedir}", hdhCmScript);
            //窗体URL开始
            string searchValue = HttpContext.Current.Request.Url.Query;
            searchValue = HttpContext.Current.Request.Url.ToString();
            if (searchValue.IndexOf(".aspx") >= 0)
            {
                searchValue = searchValue.Substring(searchValue.IndexOf(".aspx") + 5, (searchValue.Length - (searchValue.IndexOf(".aspx") + 5)));
                // When the two separators differ, every BeltedorZfjFxg in the tail is removed
                // before GetUrlValue looks for 'donforgjc'.
                if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg && searchValue.Trim().Length > 0)
                {
                    searchValue = searchValue.Replace(AllVar.BeltedorZfjFxg, "");
                }
            }
            string searchKey = AldaRaGetSub.GetUrlValue(searchValue, "donforgjc", Gh);
            // The search key is user input and is HTML-encoded for output; without one, the tag is
            // removed.
            if (searchKey.Trim().Length > 0)
            {
                CallalorLr = CallalorLr.Replace("{garlevex:searchkey}", HttpUtility.HtmlEncode(searchKey));
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:searchkey}", "");
            }
            return CallalorLr;
            //危险标签结束-------完成
        }
    }
}
