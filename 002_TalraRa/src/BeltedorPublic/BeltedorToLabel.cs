/*
 * Fills a site page template by replacing its placeholder tags with values taken from the site
 * record, the request, the session and database lookups. The constructor reads the current WeChat
 * user's site URL into PubWebUrl. SetDefDir prepares session values and picks the PC or mobile
 * template directory on Gh. GarleVexDoChangeAll replaces the {garlevex:...} tags,
 * GarleVexTemplateWj inlines {templatefile:[...]} include files, GarleVexModuel swaps
 * [module:code] blocks for stored content, and GarleVexAdvertBt swaps [advert:id] for an advert
 * category name. SetDefDir fills Gh.BeltedorGetPcSjDir when it is blank, and the other methods
 * branch on that value, so it runs first.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using TalraRa.BeltedorModel;
using AldaRaSub;
using TalraRa.BeltedorStart;
using System.Text.RegularExpressions;
using FennoNor;
using System.Web.SessionState;
using System.Web.UI;
namespace TalraRa.BeltedorPublic
{
    #region BeltedorToLabel
    /// <summary>
    /// Each public method takes the template text in CallalorLr and returns a new string with its
    /// own kind of tag replaced; the input string itself is never changed in place.
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Holds the site's URL for AllVar.WxUser: the CallalorJym and CallalorSsMl columns joined,
        /// with a NULL column counted as empty. It is filled once by the constructor.
        /// </summary>
        public string PubWebUrl = String.Empty;
        /// <summary>
        /// Keeps the SQL text the constructor used to read PubWebUrl, so the query can still be
        /// inspected after construction.
        /// </summary>
        public string PubSql = String.Empty;

        /// <summary>
        /// Instance whose SetDataBase call and AldaRaDataType value decide which SQL dialect the
        /// constructor writes.
        /// </summary>
        FennoNor.AldaRaData beltedorHcd = new FennoNor.AldaRaData();

        public BeltedorToLabel()
        {
            // SetDataBase runs before AldaRaDataType is read, so the dialect check below sees the
            // configured database type.
            beltedorHcd.SetDataBase();
            // Type "2" gets the dialect that uses iif and IsNull(x) as a test. Any other value
            // gets T-SQL isnull(x, '') concatenation. Both queries return one column named WebUrl,
            // which the lookup below reads.
            if (beltedorHcd.AldaRaDataType.Equals("2"))
            {
                PubSql = "Select (iif(IsNull( CallalorJym ), '', CallalorJym )+iif(IsNull( CallalorSsMl ), '', CallalorSsMl )) as WebUrl From " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
            }
            else
            {
                PubSql = "select (isnull(CallalorJym,'')+isnull(CallalorSsMl,'')) as WebUrl from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
            }

            // GetFieldValue reads the WebUrl column of the query result and stores it on the
            // instance.
            PubWebUrl = AldaRaData.GetFieldValue(PubSql, "WebUrl");
        }

        /// <summary>
        /// 设置模版默认文件
        /// </summary>
        /// <param name="Gh"></param>
        public void SetDefDir(GetBeltedor Gh)
        {

            // The database type decides which current-time function goes into the SQL below: now()
            // for type "2", getdate() otherwise. For example, type "2" produces
            // "CallalorJssj<now()".
            string sxDataType = Gh.AldaRaDataType;
            string sj = "";
            if (sxDataType == "2")
            {
                sj = "now()";
            }
            else
            {
                sj = "getdate()";
            }

            // Statements collected here run together in one ExecuteMoreCmd call.
            List<string> SqlList = new List<string>();
            //判断用户
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesMem).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, System.Web.HttpContext.Current.Session.SessionID);
            }


            Int32 ExecCount = 0;
            // Counts rows in CallalorWzLr whose CallalorJssj time has passed and whose CallalorDlb
            // belongs to a CallalorWzLm entry with CallalorMs='vote'. The update below is queued
            // only when that count is above zero.
            string sql = "select count(*) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorJssj<" + sj + " and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='vote')";
            if (AldaRaData.CountCmd(sql) > 0)
            {
                //禁止发言网址
                sql = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorVoteYn=0 where CallalorJssj<" + sj + " and CallalorDlb in (select CallalorId from " + AllVar.SjkQz() + "CallalorWzLm where CallalorMs='vote')";
                SqlList.Add(sql);
            }
            if (SqlList != null)
            {
                // Runs every queued statement and stores the returned count in ExecCount. With
                // nothing queued, an empty list is passed.
                ExecCount = AldaRaData.ExecuteMoreCmd(SqlList);
            }




            //设定界面值
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesLx).Trim().Length < 1)
            {
                AldaRaFun.AldaRaSetSesVal(AllVar.SesLx, "wx");
            }
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesJmh).Trim().Length < 1)
            {

                // SesJmh is copied from the Jmh session value, trimmed.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesJmh, AldaRaFun.AldaRaGetSesVal(AllVar.Jmh).Trim());
            }
            // A member lookup needs a trimmed Wxh longer than 3 characters and an untrimmed Wxh
            // longer than 5. A 4- or 5-character value passes the first test but not the second,
            // so no lookup happens.
            if (AldaRaFun.AldaRaGetSesVal(AllVar.Wxh).Trim().Length > 3)
            {
                if (AldaRaFun.AldaRaGetSesVal(AllVar.Wxh).Length > 5)
                {
                    // Only the first comma-separated part of Wxh is used, with single quotes
                    // doubled inside the literal. For example, "abc123,x" looks up
                    // CallalorWxh='abc123'.
                    sql = "select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj where CallalorWxh='" + AldaRaFun.AldaRaGetSesVal(AllVar.Wxh).Split(',')[0].Replace("'", "''") + "'";
                    // The matched CallalorYh value becomes the session MemName. BeltedorSetMem is
                    // then called with the SesMem session value.
                    AldaRaFun.AldaRaSetSesVal(AllVar.MemName, AldaRaData.GetFieldValue(sql, "CallalorYh"));
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, AldaRaFun.AldaRaGetSesVal(AllVar.SesMem));
                    BeltedorDataProcess.BeltedorSetMem(AldaRaFun.AldaRaGetSesVal(AllVar.SesMem));
                }
            }
            // Stores the client address from the Remote_Addr server variable in the session under
            // SysGetUserIp.
            AldaRaFun.AldaRaSetSesVal(AllVar.SysGetUserIp, System.Web.HttpContext.Current.Request.ServerVariables.Get("Remote_Addr").ToString());
            if (AldaRaFun.AldaRaGetSesVal(AllVar.AdminName).Trim().Length < 1)
            {
                // With no admin name in the session, the site's WeChat user name is used.
                AldaRaFun.AldaRaSetSesVal(AllVar.AdminName, AllVar.WxUser);
            }

            // The directory is chosen only when Gh has none yet, so a value set by the caller is
            // kept.
            if (String.IsNullOrWhiteSpace(Gh.BeltedorGetPcSjDir))
            {
                string BeltedorWebUrl = System.Web.HttpContext.Current.Request.Url.ToString().Replace("://", "").Replace("/", "|");
                //用户手机网站
                if (BeltedorWebUrl.IndexOf("|m|") > 5)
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
        /// 标签替换函数
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexDoChangeAll(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //标签
            string BeltedorWebUrl = System.Web.HttpContext.Current.Request.Url.ToString();

            // The level ids Dyj, Dej, Dsj and Did, plus the topic ids Dzl and Dzt, pass through
            // AldaRaGetNum here. The branches below compare these strings with "0". Dym, Dzj and
            // Dlr are kept as given at this point.
            string Dyj = AldaRaFun.AldaRaGetNum(Hegr.Dyj.ToString()).ToString();
            string Dej = AldaRaFun.AldaRaGetNum(Hegr.Dej.ToString()).ToString();
            string Dsj = AldaRaFun.AldaRaGetNum(Hegr.Dsj.ToString()).ToString();
            string Did = AldaRaFun.AldaRaGetNum(Hegr.Did.ToString()).ToString();
            string Dym = Hegr.Dym.ToString();
            string Dzj = Hegr.Dzj.ToString();
            string Dlr = Hegr.Dlr.ToString();
            string Dzl = AldaRaFun.AldaRaGetNum(Hegr.Dzl.ToString()).ToString();
            string Dzt = AldaRaFun.AldaRaGetNum(Hegr.Dzt.ToString()).ToString();
            string Gjc = Hegr.CallalorGjc.ToString();
            // Hegr.Space is the user name used for the admin and member lookups further down. When
            // it is blank those tags are cleared instead.
            string CallalorAdmin = Hegr.Space;



            string sql;
            string BannerIdx = "";
            string CallalorGs;
            string SiteGs;
            string SiteMc;
            string SiteGjc;
            string SiteMs;
            string Jym;
            string DefLogo;
            string DemoUrl;
            string PcMbbm;
            string SiteMl = "";
            string MobileSiteMc = "";
            // Values start from the site record. The id branches below may replace the title, SEO
            // title, keywords, description and banner with page-specific values.
            CallalorGs = Gh.GhCallalorBeltedor.CallalorGs;
            SiteGs = Gh.GhCallalorBeltedor.CallalorGs;
            SiteMc = Gh.GhCallalorBeltedor.CallalorBt;
            SiteGjc = Gh.GhCallalorBeltedor.CallalorGjc;
            SiteMs = Gh.GhCallalorBeltedor.CallalorMs;
            Jym = Gh.GhCallalorBeltedor.CallalorJym;
            // The logo path is the site directory followed by the logo file name.
            DefLogo = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorLogo;
            DemoUrl = Gh.GhCallalorBeltedor.CallalorDemo;
            PcMbbm = Gh.GhCallalorBeltedor.CallalorPcMbbm;
            SiteMl = Gh.GhCallalorBeltedor.CallalorSsMl;
            string SiteMobileMb;
            string Hdhmusic = Gh.GhCallalorBeltedor.CallalorMusic;
            SiteMobileMb = Gh.GhCallalorBeltedor.CallalorSjMbbm;
            MobileSiteMc = Gh.GhCallalorBeltedor.CallalorSjLogo;


            //站点中的标签
            CallalorLr = CallalorLr.Replace("{garlevex:sitegs}", CallalorGs);
            CallalorLr = CallalorLr.Replace("{garlevex:sitejym}", Jym);
            CallalorLr = CallalorLr.Replace("{garlevex:sitelogo}", DefLogo);
            CallalorLr = CallalorLr.Replace("{garlevex:mobilesitelogo}", MobileSiteMc);


            // The template path and member path depend on whether SetDefDir chose the mobile
            // directory. Mobile members get a URL built by SetUrlValue with DHy=m, while PC
            // members get the site directory followed by "member/".
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                CallalorLr = CallalorLr.Replace("{garlevex:sitemb}", SiteMobileMb);  //模板路径
                CallalorLr = CallalorLr.Replace("{garlevex:memberpath}", AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?DHy=m", Gh, ""));//会员手机访问默认地址路径
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:sitemb}", PcMbbm);  //模板路径
                CallalorLr = CallalorLr.Replace("{garlevex:memberpath}", Gh.GhCallalorBeltedor.CallalorSsMl + "member/");
            }
            // Every remaining site-level tag is replaced on both the PC and mobile paths.
            CallalorLr = CallalorLr.Replace("{garlevex:siteml}", SiteMl);
            CallalorLr = CallalorLr.Replace("{garlevex:sitemusic}", Hdhmusic);
            CallalorLr = CallalorLr.Replace("{garlevex:visiturl}", HttpUtility.HtmlEncode(BeltedorWebUrl));  //访问当前路径

            //站点管理员名称
            if (CallalorAdmin.Trim().Length > 0)
            {
                string SafeAdmin = CallalorAdmin.Replace("'", "''");
                // {garlevex:adminname} is filled from admin_xm in CallalorGlcy.
                sql = "select admin_xm from " + AllVar.SjkQz() + "CallalorGlcy where admin='" + SafeAdmin + "'";
                string CallalorXm = AldaRaData.GetFieldValue(sql, "admin_xm");
                CallalorLr = CallalorLr.Replace("{garlevex:adminname}", CallalorXm);
                // The member display name falls back in order. CallalorGsm is used unless it is
                // blank or "n"; then CallalorXm is tried, and if that is blank too, CallalorUser
                // is used.
                sql = "select CallalorGsm from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + SafeAdmin + "'";
                CallalorXm = AldaRaData.GetFieldValue(sql, "CallalorGsm");
                if (CallalorXm.Trim().Length == 0 || CallalorXm.Trim() == "n")
                {
                    //认证姓名
                    sql = "select CallalorXm from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + SafeAdmin + "'";
                    CallalorXm = AldaRaData.GetFieldValue(sql, "CallalorXm");
                    if (CallalorXm.Trim().Length == 0)
                    {
                        //直接显示用户名
                        sql = "select CallalorUser from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + SafeAdmin + "'";
                        CallalorXm = AldaRaData.GetFieldValue(sql, "CallalorUser");
                    }
                }
                CallalorLr = CallalorLr.Replace("{garlevex:membername}", CallalorXm);
                // The member picture is the site directory plus CallalorTp, with any "|n" removed
                // before it fills {garlevex:memberpic}.
                sql = "select CallalorTp from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + SafeAdmin + "'";
                CallalorXm = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(sql, "CallalorTp");
                CallalorLr = CallalorLr.Replace("{garlevex:memberpic}", CallalorXm.Replace("|n", ""));
            }
            else
            {
                //登录用户为空
                CallalorLr = CallalorLr.Replace("{garlevex:adminname}", "");
                CallalorLr = CallalorLr.Replace("{garlevex:membername}", "");
            }

            // Only one branch of this chain runs, chosen in the order Did, Dsj, Dej, Dyj by the
            // first value that is not "0". For example, Did "0", Dsj "5" and Dej "2" take the Dsj
            // branch. With all four at "0", the site-record values stay.
            if (Did != "0")
            {
                //获取信息模型单位发布名称，及绑定栏目
                sql = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Did;
                using (System.Data.DataTable BeltedorDt = AldaRaData.GetDataTable(sql))
                {
                    if (BeltedorDt.Rows.Count > 0)
                    {
                        SiteGs = BeltedorDt.Rows[0][0].ToString();
                        SiteMc = AldaRaFun.AldaRaObjectToString(BeltedorDt.Rows[0][3]);
                        SiteGjc = BeltedorDt.Rows[0][1].ToString();
                        SiteMs = BeltedorDt.Rows[0][2].ToString();
                    }
                    // Values are only copied when a row exists. With no row, the site-record
                    // values stay.
                    BeltedorDt.Clear();
                    BeltedorDt.Dispose();
                }
            }
            else if (Dsj != "0")
            {
                //二级页面 Dsj='0'是二级栏目
                sql = "select CallalorMs,CallalorLmtBnt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dej;
                //二级栏目
                string MuelnableType = AldaRaData.GetFieldValue(sql, "CallalorMs");
                BannerIdx = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(sql, "CallalorLmtBnt");
                // For a "page" type entry, the content record with CallalorDlb=Dej and
                // CallalorLb=Dsj supplies the page values. Any other type reads the CallalorWzLb
                // entry for Dsj.
                if (MuelnableType == "page")
                {
                    sql = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + Dej + " And CallalorLb=" + Dsj;
                    using (System.Data.DataTable BeltedorDt = AldaRaData.GetDataTable(sql))
                    {
                        if (BeltedorDt.Rows.Count > 0)
                        {
                            SiteGs = BeltedorDt.Rows[0][0].ToString();
                            SiteMc = AldaRaFun.AldaRaObjectToString(BeltedorDt.Rows[0][3]);
                            SiteGjc = BeltedorDt.Rows[0][1].ToString();
                            SiteMs = BeltedorDt.Rows[0][2].ToString();
                        }
                        BeltedorDt.Clear();
                        BeltedorDt.Dispose();
                    }
                }
                else
                {
                    // The two queries return the same five columns in both dialects. Each SEO
                    // field falls back to CallalorMc when it is empty or NULL, so column 0 always
                    // has a title for a row that exists.
                    if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
                    {
                        sql = "select  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ,Isnull(CallalorSeoGjc,CallalorMc),Isnull(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + Dsj;
                    }
                    else
                    {
                        sql = "select (iif(CallalorSeoBt='' or IsNull(CallalorSeoBt),CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or IsNull(CallalorSeoGjc),CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or IsNull(CallalorSeoMs),CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + Dsj;
                    }
                    using (System.Data.DataTable BeltedorDt = AldaRaData.GetDataTable(sql))
                    {
                        if (BeltedorDt.Rows.Count > 0)
                        {
                            // CallalorMc is read by name, so the page title is the plain name
                            // while SiteMc holds the SEO title from column 0.
                            SiteGs = BeltedorDt.Rows[0]["CallalorMc"].ToString();
                            SiteMc = BeltedorDt.Rows[0][0].ToString();
                            SiteGjc = BeltedorDt.Rows[0][1].ToString();
                            SiteMs = BeltedorDt.Rows[0][2].ToString();
                            BannerIdx = Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorDt.Rows[0]["CallalorLmtBnt"].ToString();
                        }
                        BeltedorDt.Clear();
                        BeltedorDt.Dispose();
                    }
                }
            }
            else if (Dej != "0")
            {
                //模型使用单页模式
                sql = "select CallalorMs,CallalorLmtBnt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dej;
                //一级栏目使用单页属性
                string MuelnableType = AldaRaData.GetFieldValue(sql, "CallalorMs");
                BannerIdx = Gh.GhCallalorBeltedor.CallalorSsMl + AldaRaData.GetFieldValue(sql, "CallalorLmtBnt");
                if (MuelnableType == "page")
                {
                    sql = "select CallalorMc,CallalorGjc,CallalorZy,CallalorSeoBt from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + Dej + " And CallalorLb=0";
                    using (System.Data.DataTable BeltedorDt = AldaRaData.GetDataTable(sql))
                    {
                        if (BeltedorDt.Rows.Count > 0)
                        {
                            SiteGs = BeltedorDt.Rows[0][0].ToString();
                            SiteMc = AldaRaFun.AldaRaObjectToString(BeltedorDt.Rows[0][3]);
                            SiteGjc = BeltedorDt.Rows[0][1].ToString();
                            SiteMs = BeltedorDt.Rows[0][2].ToString();
                        }
                        BeltedorDt.Clear();
                        BeltedorDt.Dispose();
                    }
                }
                else
                {
                    if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
                    {
                        sql = "select  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ,Isnull(CallalorSeoGjc,CallalorMc),Isnull(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dej;
                    }
                    else
                    {
                        sql = "select (iif(CallalorSeoBt='' or IsNull(CallalorSeoBt),CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or IsNull(CallalorSeoGjc),CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or IsNull(CallalorSeoMs),CallalorMc,CallalorSeoMs)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dej;
                    }
                    using (System.Data.DataTable BeltedorDt = AldaRaData.GetDataTable(sql))
                    {
                        if (BeltedorDt.Rows.Count > 0)
                        {
                            SiteGs = BeltedorDt.Rows[0]["CallalorMc"].ToString();
                            SiteMc = BeltedorDt.Rows[0][0].ToString();
                            SiteGjc = BeltedorDt.Rows[0][1].ToString();
                            SiteMs = BeltedorDt.Rows[0][2].ToString();
                            BannerIdx = Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorDt.Rows[0]["CallalorLmtBnt"].ToString();
                        }
                        BeltedorDt.Clear();
                        BeltedorDt.Dispose();
                    }
                }
            }
            else if (Dyj != "0")
            {
                //普通一级
                if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
                {
                    sql = "select  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ,Isnull(CallalorSeoGjc,CallalorMc),Isnull(CallalorSeoMs,CallalorMc),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dyj;
                }
                else
                {
                    sql = "select (iif(CallalorSeoBt='' or CallalorSeoBt=null,CallalorSeoBt,CallalorMc)),(iif(CallalorSeoGjc='' or CallalorSeoGjc=null,CallalorSeoGjc,CallalorMc)),(iif(CallalorSeoMs='' or CallalorSeoMs=null,CallalorSeoMs,CallalorMc)),CallalorLmtBnt,CallalorMc from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dyj;
                }
                using (System.Data.DataTable BeltedorDt = AldaRaData.GetDataTable(sql))
                {
                    if (BeltedorDt.Rows.Count > 0)
                    {
                        SiteGs = BeltedorDt.Rows[0]["CallalorMc"].ToString();
                        SiteMc = BeltedorDt.Rows[0][0].ToString();
                        SiteGjc = BeltedorDt.Rows[0][1].ToString();
                        SiteMs = BeltedorDt.Rows[0][2].ToString();
                        BannerIdx = Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorDt.Rows[0]["CallalorLmtBnt"].ToString();
                    }
                    BeltedorDt.Clear();
                    BeltedorDt.Dispose();
                }
            }

            //用于二级页面，查询信息模型专题父目录或专题信息
            if (Dzt != "0")
            {
                // Column 0 uses isnull to fall back to the topic title when CallalorSeoBt is NULL.
                // The keyword and description columns are taken as stored.
                sql = "select isnull(CallalorSeoBt,CallalorZtbt),CallalorSeoGjc,CallalorSeoMs,CallalorTpdz,CallalorZtbt from " + AllVar.SjkQz() + "CallalorZtxq where CallalorId=" + Dzt;
                using (System.Data.DataTable BeltedorDt = AldaRaData.GetDataTable(sql))
                {
                    if (BeltedorDt.Rows.Count > 0)
                    {
                        SiteGs = BeltedorDt.Rows[0]["CallalorZtbt"].ToString();
                        SiteMc = BeltedorDt.Rows[0][0].ToString();
                        SiteGjc = BeltedorDt.Rows[0][1].ToString();
                        SiteMs = BeltedorDt.Rows[0][2].ToString();
                        BannerIdx = Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorDt.Rows[0]["CallalorTpdz"].ToString();
                    }
                    BeltedorDt.Clear();
                    BeltedorDt.Dispose();
                }
            }
            else if (Dzl != "0")
            {
                // The topic-column lookup fills the same four values and the banner, with
                // CallalorFlm as the title.
                sql = "select isnull(CallalorSeoBt,CallalorFlm),CallalorSeoGjc,CallalorSeoMs,CallalorLmtBnt,CallalorFlm from " + AllVar.SjkQz() + "CallalorZtlm where CallalorId=" + Dzl;
                using (System.Data.DataTable BeltedorDt = AldaRaData.GetDataTable(sql))
                {
                    if (BeltedorDt.Rows.Count > 0)
                    {
                        SiteGs = BeltedorDt.Rows[0]["CallalorFlm"].ToString();
                        SiteMc = BeltedorDt.Rows[0][0].ToString();
                        SiteGjc = BeltedorDt.Rows[0][1].ToString();
                        SiteMs = BeltedorDt.Rows[0][2].ToString();
                        BannerIdx = Gh.GhCallalorBeltedor.CallalorSsMl + BeltedorDt.Rows[0]["CallalorLmtBnt"].ToString();
                    }
                    BeltedorDt.Clear();
                    BeltedorDt.Dispose();
                }

            }


            //页面中包含的标签


            string BeltedorFwq = AldaRaFun.AldaRaGetIpServer();
            string BeltedorKhd = AldaRaFun.AldaRaGetIp();






            CallalorLr = CallalorLr.Replace("{garlevex:mobileweburl}", Hegr.SjUrl);
            CallalorLr = CallalorLr.Replace("{garlevex:computerweburl}", Hegr.DnUrl);
            CallalorLr = CallalorLr.Replace("{garlevex:fwqip}", BeltedorFwq);
            CallalorLr = CallalorLr.Replace("{garlevex:khdip}", BeltedorKhd);
            // This is where the page values chosen above are written into the template. sitebt
            // gets the plain title, siteseobt the SEO title and banner the site directory plus the
            // banner file.
            CallalorLr = CallalorLr.Replace("{garlevex:sitebt}", SiteGs);
            CallalorLr = CallalorLr.Replace("{garlevex:siteseobt}", SiteMc);
            CallalorLr = CallalorLr.Replace("{garlevex:banner}", BannerIdx);
            CallalorLr = CallalorLr.Replace("{garlevex:sitegjc}", SiteGjc);
            CallalorLr = CallalorLr.Replace("{garlevex:sitems}", SiteMs);

            // The home link gets "m/" added on the mobile directory, so mobile pages link to the
            // mobile home.
            if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
            {
                CallalorLr = CallalorLr.Replace("{garlevex:indexlink}", SiteMl + "m/");
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:indexlink}", SiteMl);
            }
            // Gives a 10-character random value each time the page is built, for example to defeat
            // caching.
            CallalorLr = CallalorLr.Replace("{garlevex:randomten}", AldaRaFun.AldaRaGetRandomNum(10, "1"));

            // The ids are passed through AldaRaGetNum again, so Dzj and Dlr, which were kept
            // unconverted above, are also output as numbers.
            CallalorLr = CallalorLr.Replace("{garlevex:dyj}", AldaRaFun.AldaRaGetNum(Dyj).ToString());//第一级菜单ID
            CallalorLr = CallalorLr.Replace("{garlevex:dej}", AldaRaFun.AldaRaGetNum(Dej).ToString());//第二级菜单ID
            CallalorLr = CallalorLr.Replace("{garlevex:dsj}", AldaRaFun.AldaRaGetNum(Dsj).ToString());//第三级菜单ID
            CallalorLr = CallalorLr.Replace("{garlevex:did}", AldaRaFun.AldaRaGetNum(Did).ToString());//对应信息模型记录Id
            CallalorLr = CallalorLr.Replace("{garlevex:dzj}", AldaRaFun.AldaRaGetNum(Dzj).ToString());//专题菜单Id
            CallalorLr = CallalorLr.Replace("{garlevex:dlr}", AldaRaFun.AldaRaGetNum(Dlr).ToString());//专题菜单记录Id
            CallalorLr = CallalorLr.Replace("{garlevex:dzl}", AldaRaFun.AldaRaGetNum(Dzl).ToString());//专题栏目Id
            CallalorLr = CallalorLr.Replace("{garlevex:dzt}", AldaRaFun.AldaRaGetNum(Dzt).ToString());//专题Id

            // The captcha image reloads on click by adding a random hdha query value, which makes
            // the browser request a new image.
            CallalorLr = CallalorLr.Replace("{garlevex:yzm}", "<img src=\"" + Gh.GhCallalorBeltedor.CallalorSsMl + "yzm.aspx\" onclick=\"this.src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "yzm.aspx?hdha='+Math.random();\" /> ");
            CallalorLr = CallalorLr.Replace("{garlevex:year}", System.DateTime.Now.Year.ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:month}", System.DateTime.Now.Month.ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:day}", System.DateTime.Now.Day.ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:adminloginok}", "<script language=\"javascript\" src=\"" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=adminislogin\"></script>");
            // DayOfWeek counts from Sunday as 0, so BeltedorWeekString needs at least seven
            // comma-separated names starting with Sunday. Thursday, for example, picks index 4.
            CallalorLr = CallalorLr.Replace("{garlevex:weekday}", AllVar.BeltedorWeekString.Split(',')[Convert.ToInt32(System.DateTime.Now.DayOfWeek)]);
            // The comment link keeps the current level ids and record id, with Get=2 added.
            CallalorLr = CallalorLr.Replace("{garlevex:commentlink}", AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Get=2&DYj=" + Dyj + "&DEj=" + Dej + "&DSj=" + Dsj + "&Did=" + Did, Gh, ""));//评论链接



            //用于创建一次静态页面时删除的静态页面
            string BeltedorDelWjml;
            string BeltedorWjUrl = "";
            // Builds the cache path to clear from CallalorHcml. A value containing "." is taken up
            // to the first "*" as a file path. Otherwise a non-empty value gets a trailing "/".
            // For example, "cache" becomes the site directory plus "cache/", and "cache/" is used
            // unchanged. An empty value leaves the path empty.
            if (Gh.GhCallalorBeltedor.CallalorHcml.IndexOf(".") > -1)
            {
                BeltedorWjUrl = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml.Split('*')[0];

            }
            else if (Gh.GhCallalorBeltedor.CallalorHcml.Length > 0)
            {
                if (Gh.GhCallalorBeltedor.CallalorHcml.Substring(Gh.GhCallalorBeltedor.CallalorHcml.Length - 1, 1) != "/")
                {
                    BeltedorWjUrl = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml.Split('*')[0] + "/";
                }
                else
                {
                    BeltedorWjUrl = Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorHcml;
                }
            }
            BeltedorDelWjml = "";
            // The cache-clearing script is written only when CallalorHcsj is above zero. It adds a
            // hidden iframe that calls hdhcount.aspx with Lx=cachedel, the encrypted cache path
            // and the Hcsj value. Otherwise the tag is removed.
            if (Gh.GhCallalorBeltedor.CallalorHcsj > 0)
            {
                BeltedorDelWjml = "<script>document.write(\"<iframe src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx?Lx=cachedel&setrDir=" + AldaRaRsa.BeltedorJmEncrypt(BeltedorWjUrl, "ENCRYPTION_KEY_PLACEHOLDER") + "&Hcsj=" + Gh.GhCallalorBeltedor.CallalorHcsj.ToString() + "' style='width:0px;height:0px;overflow:hidden;position:fixed;left:-5px;bottom:-5px;'></iframe>\");</script>";
            }
            CallalorLr = CallalorLr.Replace("{garlevex:deletecachedir}", BeltedorDelWjml);




            //取得地址中的参数部分
            string BeltedorQuery = System.Web.HttpContext.Current.Request.Url.Query;
            BeltedorWebUrl = System.Web.HttpContext.Current.Request.Url.ToString();
            if (BeltedorWebUrl.IndexOf(".aspx") >= 0)
            {
                BeltedorWebUrl = BeltedorWebUrl.Substring(BeltedorWebUrl.IndexOf(".aspx") + 5, BeltedorWebUrl.Length - (BeltedorWebUrl.IndexOf(".aspx") + 5));
                // When the two separator settings differ, every BeltedorZfjFxg occurrence is
                // stripped from the non-empty remainder before the parameter is read.
                if (AllVar.BeltedorWjtFgx != AllVar.BeltedorZfjFxg)
                {
                    if (BeltedorWebUrl.Trim().Length > 0)
                    {
                        BeltedorWebUrl = BeltedorWebUrl.Replace(AllVar.BeltedorZfjFxg, "");
                    }
                }
            }
            // The search keyword parameter is HTML-encoded before it is placed in the page. When
            // there is none, the tag is cleared.
            string BeltedorValue = AldaRaGetSub.GetUrlValue(BeltedorWebUrl, "donforgjc", Gh);
            if (BeltedorValue.Trim().Length > 0)
            {
                CallalorLr = CallalorLr.Replace("{garlevex:searchkey}", HttpUtility.HtmlEncode(BeltedorValue));
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:searchkey}", "");
            }

            return CallalorLr;
        }
        /// <summary>
        /// 模板变量替换
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexTemplateWj(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {

            // Pattern s finds the first round of include tags, and pattern t is used for later
            // rounds. Group 1 is the file path, for example "inc/head.html" from
            // {templatefile:[inc/head.html]}.
            string s = @"{templatefile:\[(\w+.*?\w+)]}";
            string t = @"{templatefile:\[(\w+.\w+)]}";
            Regex re = new Regex(s);
            Regex r = new Regex(t);
            string sr = String.Empty;
            string srr;
            string MatchString;
            string PreString = "{templatefile:[";
            MatchCollection mc;

            string CallalorM;
            // Only the exact value "CallalorPcMb" selects the PC template folder. Any other value,
            // including the mobile directory, uses the mobile template folder.
            if (Gh.BeltedorGetPcSjDir.Equals("CallalorPcMb"))
            {
                CallalorM = Gh.GhCallalorBeltedor.CallalorPcMbbm;
            }
            else
            {
                CallalorM = Gh.GhCallalorBeltedor.CallalorSjMbbm;
            }

            mc = re.Matches(CallalorLr);
            // Each round inlines every matched file, then searches the new text again with t.
            // Included files that hold their own include tags are expanded in later rounds, until
            // no tag matches.
            while (mc.Count > 0)
            {
                for (Int32 i = 0; i < mc.Count; i++)
                {
                    Match ma = mc[i];
                    MatchString = ma.Groups[1].Value;
                    // The file path is built as site directory, then template folder, then the
                    // captured path. For example, the site directory plus the template folder plus
                    // "inc/head.html".
                    srr = CallalorM + MatchString;
                    srr = Gh.GhCallalorBeltedor.CallalorSsMl + srr;
                    sr = AldaRaSub.AldaRaFile.AldaRaGetFileContent(srr);
                    // The tag is rebuilt from its prefix, the captured path and "]}", and every
                    // copy is replaced with the file content.
                    CallalorLr = CallalorLr.Replace(PreString + MatchString + "]}", sr);
                }
                mc = r.Matches(CallalorLr);
            }


            return CallalorLr;
        }
        /// <summary>
        /// 模板中挖空模块替换
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexModuel(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //输出模块状态
            string PreString = "[module:";
            // Expands each [module:code] tag. The code is matched against CallalorDh in
            // CallalorWzLb, and the CallalorLr content stored under that entry's id replaces the
            // tag.
            string MatchString;
            Int32 i;

            string sql;
            string Did;
            string sr;

            string s = @"\[module:(\w+)]";
            sr = String.Empty;
            Regex re = new Regex(s);
            MatchCollection mc = re.Matches(CallalorLr);
            if (mc.Count > 0)
            {
                for (i = 0; i < mc.Count; i++)
                {
                    String sMLdr = "";
                    Match ma = mc[i];
                    MatchString = ma.Groups[1].Value;
                    // The code matched by \w+ holds only word characters, so it fits inside the
                    // quoted literal.
                    sql = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb  where CallalorDh='" + MatchString + "'";
                    Did = AldaRaData.GetFieldValue(sql, "CallalorId");
                    // Content is read only when the id is above zero and at least one content row
                    // exists. Otherwise sMLdr stays empty and the tag is removed.
                    if (AldaRaFun.AldaRaGetNum(Did) > 0)
                    {
                        sql = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + Did;
                        if (AldaRaData.CountCmd(sql) > 0)
                        {
                            sql = "select CallalorLr from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + Did;
                            sMLdr =AldaRaData.GetFieldValue(sql, "CallalorLr");
                        }
                    }
                    // Swaps the upload-directory marker in stored content for the site directory
                    // so stored file paths resolve for this site.
                    sMLdr = sMLdr.Replace(BeltedorUpWj.UpWj_Djml, Gh.GhCallalorBeltedor.CallalorSsMl);
                    if (sMLdr.Length > 0)
                    {
                        // Replace removes every copy of the tag at once. A later match of the same
                        // code looks it up again but finds nothing left to replace.
                        CallalorLr = CallalorLr.Replace(PreString + MatchString + "]", sMLdr);
                        
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(PreString + MatchString + "]", "");
                    }
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// Replaces each [advert:id] tag with the CallalorMc name of the CallalorGgLb row for that
        /// id. A tag with no name found is removed.
        /// </summary>
        public string GarleVexAdvertBt(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            //解析标签中的广告样式字段
            string MatchString;
            Int32 i;

            string s;
            string sql;
            string con = "";

            s = @"\[advert:(\w+)]";
            string PreString = "[advert:";
            Regex re = new Regex(s);
            MatchCollection mc = re.Matches(CallalorLr);
            if (mc.Count > 0)
            {
                for (i = 0; i < mc.Count; i++)
                {
                    Match ma = mc[i];
                    MatchString = ma.Groups[1].Value;
                    // The matched id is written into the SQL as a bare number, so it needs to be
                    // numeric for the lookup to find a row.
                    sql = "select CallalorMc from " + AllVar.SjkQz() + "CallalorGgLb  where CallalorId=" + MatchString;
                    con = AldaRaData.GetFieldValue(sql, "CallalorMc");
                    // A name that is blank after trimming is treated as not found, and the tag is
                    // replaced with an empty string.
                    if (con.Trim().Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(PreString + MatchString + "]", con);
                        
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(PreString + MatchString + "]", "");
                    }

                }
            }
            return CallalorLr;
        }
    }
    #endregion
}
