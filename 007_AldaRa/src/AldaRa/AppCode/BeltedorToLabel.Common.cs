/*
 * Fills template text with site data by plain string replacement. GarleVexDoChangeAll swaps the
 * {garlevex:...} tokens for several kinds of values: site settings, member data for the current
 * space, and a page title, keywords and description chosen by how deep the page is. It also fills
 * address, date and cache-clearing values. GarleVexTemplateWj inlines {templatefile:[...]}
 * includes from the active template folder. GarleVexModuel and GarleVexAdvertBt replace
 * [module:...] and [advert:...] tags with stored content or a name. Each method takes the text and
 * returns a new string, and links built here are prefixed with Fdh.CallalorSsMl.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using TalraRa.PrivaNix;
using Newtonsoft.Json.Linq;
using TalraRa;

namespace AldaRa.AppCode
{
    /// <summary>
    ///模板标签解析类
    /// </summary>
    public partial class BeltedorToLabel
    {
        #region 合动画通用标签

        /// <summary>
        /// Builds the replacements in a fixed order. It starts with the site row and the member
        /// lookup, then applies page-level overrides of title, keywords and description, and
        /// finishes with the request, date and cache tokens. A token missing from CallalorLr is
        /// simply skipped by Replace.
        /// </summary>
        public string GarleVexDoChangeAll(string CallalorLr, BeltedorEnGlobalRequset Hegr)
        {
            // title, Donforgjc and Donforms start empty and take the site row's values. The
            // page-level lookup below may overwrite them once more, and whatever they hold last is
            // what the sitebt, sitegjc and sitems tokens receive.
            string Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, Dzl, Dzt, Donforsub, space, title = "", Donforgjc = "", Donforms = "", mall = "", logo = "", banner = "", memberbg = "", donforsite = "", donforsite7 = "",
                donformusic = "", donforsite9 = "", purview = "",Keywords="";
            // The level values become strings here; the text "0" marks a level that is not present
            // and steers the choice between the page branches further down.
            Dyj = Hegr.Dyj.ToString();
            Dej = Hegr.Dej.ToString();
            Dsj = Hegr.Dsj.ToString();
            Did = Hegr.Did.ToString();
            Dym = Hegr.Dym.ToString();
            Dzj = Hegr.Dzj.ToString();
            Dlr = Hegr.Dlr.ToString();
            Dzl = Hegr.Dzl.ToString();
            Dzt = Hegr.Dzt.ToString();
            Donforsub = Hegr.CallalorGjc;
            space = Hegr.Space;
            string sqlstr = "";

            // The two query forms differ only in how the PC and mobile template ids are matched to
            // CallalorXtmb: when BeltedorGetAcsOrSql returns "1", the stored values are cast to
            // int first. Columns 7 and 10 of the result are the template files for PC and mobile.
            if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
            {
                sqlstr = "select CallalorGs,CallalorBt,CallalorGjc,CallalorMs,CallalorJym,CallalorLogo,CallalorDemo,(select CallalorWj from "
                    + TalraRa.AllVar.SjkQz() + "CallalorXtmb Where CallalorId=CAST("
                    + TalraRa.AllVar.SjkQz() + "CallalorBeltedor.CallalorPcMb as int)),"
                    + "CallalorSsml,CallalorMusic,(select CallalorWj from "
                    + TalraRa.AllVar.SjkQz() + "CallalorXtmb Where CallalorId=CAST("
                    + TalraRa.AllVar.SjkQz() + "CallalorBeltedor.CallalorSjMb as int)) from " + TalraRa.AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='y'";
            }
            else
            {
                sqlstr = "select CallalorGs,CallalorBt,CallalorGjc,CallalorMs,CallalorJym,CallalorLogo,CallalorDemo,(select CallalorWj from "
                    + TalraRa.AllVar.SjkQz() + "CallalorXtmb Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorBeltedor.CallalorPcMb),CallalorSsml,"
                    + "CallalorMusic,(select CallalorWj from "
                    + TalraRa.AllVar.SjkQz() + "CallalorXtmb Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorBeltedor.CallalorSjMb) from " + TalraRa.AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='y'";
            }
            using (DataTable dt1 = FennoNor.AldaRaData.GetDataTable(sqlstr))
            {
                // With no site row, none of the site tokens in this block is replaced, and title,
                // keywords and description stay empty unless a page lookup fills them.
                if (dt1.Rows.Count > 0)
                {
                    donforsite = dt1.Rows[0][0].ToString();//参照donforgs
                    title = dt1.Rows[0][1].ToString();//参照donforbt
                    Donforgjc = dt1.Rows[0][2].ToString();//参照donfiorgjc
                    Donforms = dt1.Rows[0][3].ToString();//参照donforms
                    purview = dt1.Rows[0][4].ToString();//参照donforjym
                    logo = Fdh.CallalorSsMl + dt1.Rows[0][5].ToString();//参照donforlogo
                    memberbg = dt1.Rows[0][6].ToString();//参照donfordemo
                    mall = dt1.Rows[0][7].ToString();//参照donforpcmb
                    donforsite7 = dt1.Rows[0][8].ToString();//参照donforssml
                    donformusic = dt1.Rows[0][9].ToString();//参照donformusic
                    donforsite9 = dt1.Rows[0][10].ToString();//参照donforsjmb
                    CallalorLr = CallalorLr.Replace("{garlevex:sitegs}", donforsite);
                    CallalorLr = CallalorLr.Replace("{garlevex:sitejym}", purview);
                    CallalorLr = CallalorLr.Replace("{garlevex:sitelogo}", logo);
                    // The session value decides between mobile and PC output. When it equals
                    // SysGetSjDir, sitemb gets the mobile template file and the member link points
                    // to the default file with DHy=m. Otherwise sitemb gets the PC template file
                    // and the link points to the member/ folder under the root.
                    if (AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesGetPcSjDir) == TalraRa.AllVar.SysGetSjDir)
                    {
                        CallalorLr = CallalorLr.Replace("{garlevex:sitemb}", donforsite9);
                        CallalorLr = CallalorLr.Replace("{garlevex:memberpath}", AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?DHy=m", "")); //返回手机版会员中心首页
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace("{garlevex:sitemb}", mall);
                        CallalorLr = CallalorLr.Replace("{garlevex:memberpath}", Fdh.CallalorSsMl + "member/");
                    }
                    CallalorLr = CallalorLr.Replace("{garlevex:siteml}", donforsite7);
                    CallalorLr = CallalorLr.Replace("{garlevex:sitemusic}", donformusic);
                }
            }
            string adminname;
            // Member tokens are filled only when a space name is given; quotes in it are doubled
            // before it is placed inside the SQL literals.
            if (space.Trim().Length > 0)
            {
                string spacesql = space.Replace("'", "''");
                sqlstr = "select admin_xm from " + TalraRa.AllVar.SjkQz() + "CallalorGlcy where admin='" + spacesql + "'";
                adminname = FennoNor.AldaRaData.GetFieldValue(sqlstr, "admin_xm"); ;
                CallalorLr = CallalorLr.Replace("{garlevex:adminname}", adminname);
                //获取昵称通过变量读取
                sqlstr = "select CallalorGsm from " + TalraRa.AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + spacesql + "'";
                // The display name falls back in three steps: CallalorGsm unless it is blank or
                // the text n, then CallalorXm, then CallalorUser. For a member with CallalorGsm n
                // and an empty CallalorXm, the login name is shown.
                adminname = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorGsm");
                //若没有设置，则默认取用户姓名
                if (adminname.Trim().Length == 0 || adminname.Trim() == "n")
                {
                    sqlstr = "select CallalorXm from " + TalraRa.AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + spacesql + "'";
                    adminname = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorXm");
                    //若姓名没填，则默认取登录用户名
                    if (adminname.Trim().Length == 0)
                    {
                        sqlstr = "select CallalorUser from " + TalraRa.AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + spacesql + "'";
                        adminname = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorUser");
                    }
                }
                CallalorLr = CallalorLr.Replace("{garlevex:membername}", adminname);
                sqlstr = "select CallalorTp from " + TalraRa.AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + spacesql + "'";
                // The picture path gets the root prefix, and any |n marker is cut out before it
                // fills memberpic; when no space is given, this token is not touched.
                adminname = Fdh.CallalorSsMl + FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorTp");
                CallalorLr = CallalorLr.Replace("{garlevex:memberpic}", adminname.Replace("|n", ""));
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:adminname}", "");
                CallalorLr = CallalorLr.Replace("{garlevex:membername}", "");
            }
            //详细页时
            if (Did != "0")
            {
                // The branches are tried in the order Did, Dsj, Dej, Dyj, and the first value
                // other than "0" wins. For Dyj=2, Dej=5, Dsj=0, Did=0, only the Dej branch runs
                // and reads CallalorWzlm row 5. Here a detail row's name, keywords and summary
                // replace the site values.
                sqlstr = "select CallalorMc,CallalorGjc,CallalorZy from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Did;
                using (DataTable dt2 = FennoNor.AldaRaData.GetDataTable(sqlstr))
                {
                    if (dt2.Rows.Count > 0)
                    {
                        title = dt2.Rows[0][0].ToString();
                        Donforgjc = dt2.Rows[0][1].ToString();
                        Donforms = dt2.Rows[0][2].ToString();
                    }
                }
            }
            else if (Dsj != "0")//栏目页动态获取标题
            {
                // The Dsj branch reads the CallalorMs of column Dej, not Dsj. The value page means
                // the column is a single page whose content row supplies the texts; otherwise the
                // SEO fields of CallalorWzLb row Dsj are used.
                sqlstr = "select CallalorMs,CallalorLmtBnt from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dej;
                Donforsub = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorMs");
                // The same query is run again to get the banner, which gets the root prefix even
                // when the stored value is empty.
                banner = Fdh.CallalorSsMl + FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorLmtBnt");
                if (Donforsub == "page")//页面
                {
                    // The page row is the one whose CallalorDlb is Dej and CallalorLb is Dsj; when
                    // several match, the first row of the DataTable is used.
                    sqlstr = "select CallalorMc,CallalorGjc,CallalorZy from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + Dej + " And CallalorLb=" + Dsj;
                    using (DataTable dt3 = FennoNor.AldaRaData.GetDataTable(sqlstr))
                    {
                        if (dt3.Rows.Count > 0)
                        {
                            title = dt3.Rows[0][0].ToString();
                            Donforgjc = dt3.Rows[0][1].ToString();
                            Donforms = dt3.Rows[0][2].ToString();
                        }
                    }
                }
                else
                {
                    if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
                    {
                        // Each SEO field falls back to CallalorMc. In this form the title falls
                        // back when it is null or blank after trimming the left side, but keywords
                        // and description fall back only when null. The other form falls back on
                        // null or an empty string for all three.
                        sqlstr = "select  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ,Isnull(CallalorSeoGjc,CallalorMc),Isnull(CallalorSeoMs,CallalorMc),CallalorLmtBnt from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + Dsj;
                    }
                    else
                    {
                        sqlstr = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + Dsj;
                    }
                    using (DataTable dt4 = FennoNor.AldaRaData.GetDataTable(sqlstr))
                    {
                        if (dt4.Rows.Count > 0)
                        {
                            title = dt4.Rows[0][0].ToString();
                            Donforgjc = dt4.Rows[0][1].ToString();
                            Donforms = dt4.Rows[0][2].ToString();
                            // A found row overwrites the banner read from CallalorWzlm above.
                            banner = Fdh.CallalorSsMl + dt4.Rows[0]["CallalorLmtBnt"].ToString();
                        }
                    }
                }
            }
            else if (Dej != "0")//二级栏目页动态获取标题
            {
                sqlstr = "select CallalorMs,CallalorLmtBnt from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dej;
                Donforsub = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorMs");
                banner = Fdh.CallalorSsMl + FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorLmtBnt");
                if (Donforsub == "page")//页面
                {
                    // CallalorLb=0 selects the page row attached to Dej directly, with no Dsj
                    // column.
                    sqlstr = "select CallalorMc,CallalorGjc,CallalorZy from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=" + Dej + " And CallalorLb=0";
                    using (DataTable dt5 = FennoNor.AldaRaData.GetDataTable(sqlstr))
                    {
                        if (dt5.Rows.Count > 0)
                        {
                            title = dt5.Rows[0][0].ToString();
                            Donforgjc = dt5.Rows[0][1].ToString();
                            Donforms = dt5.Rows[0][2].ToString();
                        }
                    }
                }
                else
                {
                    if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
                    {
                        sqlstr = "select  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ,Isnull(CallalorSeoGjc,CallalorMc),Isnull(CallalorSeoMs,CallalorMc),CallalorLmtBnt from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dej;
                    }
                    else
                    {
                        sqlstr = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dej;
                    }
                    using (DataTable dt6 = FennoNor.AldaRaData.GetDataTable(sqlstr))
                    {
                        if (dt6.Rows.Count > 0)
                        {
                            title = dt6.Rows[0][0].ToString();
                            Donforgjc = dt6.Rows[0][1].ToString();
                            Donforms = dt6.Rows[0][2].ToString();
                            banner = Fdh.CallalorSsMl + dt6.Rows[0]["CallalorLmtBnt"].ToString();
                        }
                    }
                }
            }
            else if (Dyj != "0")//一级栏目页动态获取标题
            {

                // The Dyj branch skips the page check and always takes the SEO fields of
                // CallalorWzlm row Dyj.
                if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
                {
                    sqlstr = "select  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end ," +
                        "Isnull(CallalorSeoGjc,CallalorMc),Isnull(CallalorSeoMs,CallalorMc),CallalorLmtBnt from"
                        + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dyj;
                }
                else
                {
                    sqlstr = "select (iif(CallalorSeoBt='' or CallalorSeoBt is null,CallalorMc,CallalorSeoBt)),(iif(CallalorSeoGjc='' or CallalorSeoGjc is null,CallalorMc,CallalorSeoGjc)),(iif(CallalorSeoMs='' or CallalorSeoMs is null,CallalorMc,CallalorSeoMs)),CallalorLmtBnt from"
                    + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + Dyj;
                }
                using (DataTable dt7 = FennoNor.AldaRaData.GetDataTable(sqlstr))
                {
                    if (dt7.Rows.Count > 0)
                    {
                        title = dt7.Rows[0][0].ToString();
                        Donforgjc = dt7.Rows[0][1].ToString();
                        Donforms = dt7.Rows[0][2].ToString();
                        banner = Fdh.CallalorSsMl + dt7.Rows[0]["CallalorLmtBnt"].ToString();
                    }
                }
            }
            // BeltedorGetCityInfo must return a JSON object with province and city keys:
            // JObject.Parse throws on other text, and a missing key makes ToString fail on null.
            string strprov = BeltedorGetFun.BeltedorGetCityInfo("2");
            JObject o = JObject.Parse(strprov);
            String prov = o["province"].ToString();
            String city = o["city"].ToString();
            string serveri = AldaRaSub.AldaRaFun.AldaRaGetIpServer();
            string ip = AldaRaSub.AldaRaFun.AldaRaGetIp();
            CallalorLr = CallalorLr.Replace("{garlevex:sheng}", prov);
            CallalorLr = CallalorLr.Replace("{garlevex:shi}", city);
            CallalorLr = CallalorLr.Replace("{garlevex:fwqip}", serveri);
            CallalorLr = CallalorLr.Replace("{garlevex:khdip}", ip);
            CallalorLr = CallalorLr.Replace("{garlevex:sitebt}", title);
            CallalorLr = CallalorLr.Replace("{garlevex:banner}", banner);
            CallalorLr = CallalorLr.Replace("{garlevex:sitegjc}", Donforgjc);
            CallalorLr = CallalorLr.Replace("{garlevex:sitems}", Donforms);
            if (AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesGetPcSjDir) == TalraRa.AllVar.SysGetSjDir)
            {
                // On the mobile side the home link is the site folder plus m/.
                CallalorLr = CallalorLr.Replace("{garlevex:indexlink}", donforsite7 + "m/");
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:indexlink}", donforsite7);
            }
            CallalorLr = CallalorLr.Replace("{garlevex:randomten}", AldaRaSub.AldaRaFun.AldaRaGetRandomNum(10, "1"));
            // Each level value passes through AldaRaGetNum before output, so these tokens receive
            // its numeric form.
            CallalorLr = CallalorLr.Replace("{garlevex:dyj}", AldaRaSub.AldaRaFun.AldaRaGetNum(Dyj).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dej}", AldaRaSub.AldaRaFun.AldaRaGetNum(Dej).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dsj}", AldaRaSub.AldaRaFun.AldaRaGetNum(Dsj).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:did}", AldaRaSub.AldaRaFun.AldaRaGetNum(Did).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dzj}", AldaRaSub.AldaRaFun.AldaRaGetNum(Dzj).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dlr}", AldaRaSub.AldaRaFun.AldaRaGetNum(Dlr).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dzl}", AldaRaSub.AldaRaFun.AldaRaGetNum(Dzl).ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:dzt}", AldaRaSub.AldaRaFun.AldaRaGetNum(Dzt).ToString());
            // The captcha image reloads on click; the random query value makes the browser fetch a
            // new image instead of the cached one.
            CallalorLr = CallalorLr.Replace("{garlevex:yzm}", "<img src=\"" + Fdh.CallalorSsMl + "yzm.aspx\" onclick=\"this.src='" + Fdh.CallalorSsMl + "yzm.aspx?hdha='+Math.random();\" /> ");
            // Year, month and day come from the server clock without padding, so March gives 3.
            // The weekday token below indexes BeltedorWeekString by DayOfWeek, Sunday 0 to
            // Saturday 6, so Wednesday takes the fourth entry.
            CallalorLr = CallalorLr.Replace("{garlevex:year}", System.DateTime.Now.Year.ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:month}", System.DateTime.Now.Month.ToString());
            CallalorLr = CallalorLr.Replace("{garlevex:day}", System.DateTime.Now.Day.ToString());
//后台登录成功js显示
            CallalorLr = CallalorLr.Replace("{garlevex:adminloginok}", "<script language=\"javascript\" src=\"" + AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SysGetWebSiteJym) + Fdh.CallalorSsMl + "hdhcount.aspx?Lx=adminislogin\"></script>");
//星期几 用0--6存储
            CallalorLr = CallalorLr.Replace("{garlevex:weekday}", TalraRa.AllVar.BeltedorWeekString.Split(',')[Convert.ToInt32(System.DateTime.Now.DayOfWeek)]);
//对话评论地址
            CallalorLr = CallalorLr.Replace("{garlevex:commentlink}", AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?Get=2&DYj=" + Dyj + "&DEj=" + Dej + "&DSj=" + Dsj + "&Did=" + Did, ""));
//生成静态页面后,执行删除静态库命令
            string deletecachedirstr = "";
            // The folder to clear is derived from CallalorHcml. With a dot, the part before the
            // first * is used as it is. Without a dot and not ending in /, that part gets a
            // trailing /. Otherwise the whole value is used. So cache* gives root + cache/, html/
            // gives root + html/, and an empty value leaves the folder empty.
            string deletecachediry = "";
            if (Fdh.CallalorHcml.IndexOf(".") > -1)
            {
                deletecachediry = Fdh.CallalorSsMl + Fdh.CallalorHcml.Split('*')[0];
            }
            else if (Fdh.CallalorHcml.Length > 0 && Fdh.CallalorHcml.Substring(Fdh.CallalorHcml.Length - 1, 1) != "/")
            {
                deletecachediry = Fdh.CallalorSsMl + Fdh.CallalorHcml.Split('*')[0] + "/";
            }
            else if (Fdh.CallalorHcml.Length > 0)
            {
                deletecachediry = Fdh.CallalorSsMl + Fdh.CallalorHcml;
            }
            // Only with a positive CallalorHcsj does the page emit a zero-size, off-screen iframe
            // that calls hdhcount.aspx with Lx=cachedel, the encrypted folder and the Hcsj value;
            // otherwise the token is removed.
            if (Fdh.CallalorHcsj > 0)
            {
                deletecachedirstr = "<script>document.write(\"<iframe src='" + Fdh.CallalorSsMl + "hdhcount.aspx?Lx=cachedel&setrDir=" + AldaRaSub.AldaRaRsa.BeltedorJmEncrypt(deletecachediry, "ENCRYPTION_KEY_PLACEHOLDER") + "&Hcsj=" + Fdh.CallalorHcsj + "' style='width:0px;height:0px;overflow:hidden;position:fixed;left:-5px;bottom:-5px;'></iframe>\");</script>";
            }
            CallalorLr = CallalorLr.Replace("{garlevex:deletecachedir}", deletecachedirstr);
//20160802关键词定位
            string purl = System.Web.HttpContext.Current.Request.Url.Query;
            // purl ends up as the full URL, and only the text after the first .aspx is kept, so a
            // request for list.aspx?donforgjc=abc leaves ?donforgjc=abc. When BeltedorWjtFgx and
            // BeltedorZfjFxg differ, every occurrence of BeltedorZfjFxg is cut from that
            // remainder.
            purl = System.Web.HttpContext.Current.Request.Url.ToString();
            if (purl.IndexOf(".aspx") >= 0)
            {
                purl = purl.Substring(purl.IndexOf(".aspx") + 5, purl.Length - (purl.IndexOf(".aspx") + 5));
                //20151216危险符号过滤
                if (TalraRa.AllVar.BeltedorWjtFgx != TalraRa.AllVar.BeltedorZfjFxg && purl.Trim().Length > 0)
                {
                    purl = purl.Replace(TalraRa.AllVar.BeltedorZfjFxg, "");
                }
            }
            // Without .aspx in the URL, the whole URL is searched for donforgjc. The keyword is
            // HTML-encoded before it enters the page, and an empty one clears the token.
            Keywords = TalraRa.AldaRaGetSub.GetUrlValue(purl, "donforgjc");
            if (Keywords.Trim().Length > 0)
            {
                CallalorLr = CallalorLr.Replace("{garlevex:searchkey}", HttpUtility.HtmlEncode(Keywords));
            }
            else
            {
                CallalorLr = CallalorLr.Replace("{garlevex:searchkey}", "");
            }
            return CallalorLr;

        }
        #endregion

        #region 引用动画模板文件
        /// <summary>
        /// Inlines template includes. For the current WxUser, the CallalorBeltedor column named by
        /// BeltedorSetPcSjMl holds a CallalorXtmb id, and that row's CallalorWj is the template
        /// folder every include name is appended to.
        /// </summary>
        public string GarleVexTemplateWj(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string rStr = "";
            string pStr;
            string pStr1;
            int i;
            pStr = "{templatefile:[";

            string sqlstr = "select " + BeltedorGetFun.BeltedorSetPcSjMl() + "  from " + TalraRa.AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='"
                 + TalraRa.AllVar.WxUser + "'";
            sqlstr = "select CallalorWj from " + TalraRa.AllVar.SjkQz() + "CallalorXtmb where CallalorId=(" + sqlstr + ")";
            string tempdir = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorWj");

            // The pattern needs a name that starts and ends with a word character.
            // {templatefile:[head.html]} yields head.html in group 1; that file is read from root
            // + folder + name, and its content replaces every copy of the tag.
            MatchCollection m = System.Text.RegularExpressions.Regex.Matches(CallalorLr, @"\{templatefile:\[(\w+.*?\w+)]}");
            while (m.Count > 0)
            {
                for (i = 0; i < m.Count; i++)
                {
                    System.Text.RegularExpressions.Match m1 = m[i];
                    pStr1 = m1.Groups[1].Value;
                    string dotfile = tempdir + pStr1;
                    dotfile = Fdh.CallalorSsMl + dotfile;
                    rStr = TalraRa.AldaRaGetSub.GetFileContent(dotfile);
                    CallalorLr = CallalorLr.Replace(pStr + pStr1 + "]}", rStr);
                }
                // Matching runs again after each pass, so includes that themselves contain include
                // tags are expanded too; the loop stops once no tag is left.
                m = System.Text.RegularExpressions.Regex.Matches(CallalorLr, @"\{templatefile:\[(\w+.*?\w+)]}");
            }
            return CallalorLr;
        }



        #endregion

        #region 独立模块调用
        /// <summary>
        /// Replaces [module:name] tags with stored content: the name is looked up as CallalorDh in
        /// CallalorWzLb, and the CallalorLr that GetFieldValue returns for content under that
        /// column becomes the replacement.
        /// </summary>
        public string GarleVexModuel(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string sqlstr, strKey;
            string pStr = "[module:";
            string pStr1;
            int intCountTag, i;
            MatchCollection m;
            string rString;
            // Matches are collected once, so tags inside inserted content are not expanded by this
            // method. A repeated tag is fully replaced on its first pass, and its later match
            // changes nothing.
            m = System.Text.RegularExpressions.Regex.Matches(CallalorLr, @"\[module:(\w+)]");
            intCountTag = m.Count;
            if (intCountTag > 0)
            {
                for (i = 0; i < intCountTag; i++)
                {
                    rString = "";
                    System.Text.RegularExpressions.Match m1 = m[i];
                    pStr1 = m1.Groups[1].Value;
                    sqlstr = "select Count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb where CallalorDh='" + pStr1 + "'";
                    // Both counts guard the lookups: an unknown name or an empty column leaves
                    // rString empty, and the tag is then removed.
                    if (FennoNor.AldaRaData.CountCmd(sqlstr) > 0)
                    {
                        sqlstr = "select CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb  where CallalorDh='" + pStr1 + "'";
                        strKey = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorId");
                        sqlstr = "select Count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + strKey;
                        if (FennoNor.AldaRaData.CountCmd(sqlstr) > 0)
                        {
                            sqlstr = "select CallalorLr from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + strKey;
                            rString = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorLr");
                        }
                    }
                    // Every occurrence of UpWj_Djml in the stored content is replaced by
                    // Fdh.CallalorSsMl before insertion.
                    rString = rString.Replace(BeltedorUpWj.UpWj_Djml, Fdh.CallalorSsMl);
                    if (rString.Length > 0)
                    {
                        CallalorLr = CallalorLr.Replace(pStr + pStr1 + "]", rString);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(pStr + pStr1 + "]", "");
                    }
                }

            }
            return CallalorLr;
        }
        #endregion

        #region 滚动广告
        /// <summary>
        /// Replaces [advert:id] tags with the CallalorMc name of the CallalorGgLb row with that id,
        /// or with nothing when no such row exists; for [advert:3], row 3's name is inserted.
        /// </summary>
        public string GarleVexAdvertBt(string CallalorLr, string Dyj, string Dej, string Dsj, string Did, string Dym, string Dzj, string Dlr, string BeltedorGjc, string Space)
        {
            string sqlstr;
            string pStr;
            string pStr1;
            int intCountTag, i;
            MatchCollection m;
            string rString = "";
            pStr = "[advert:";
            m = System.Text.RegularExpressions.Regex.Matches(CallalorLr, @"\[advert:(\w+)]");
            intCountTag = m.Count;
            if (intCountTag > 0)
            {
                for (i = 0; i < intCountTag; i++)
                {
                    System.Text.RegularExpressions.Match m1 = m[i];
                    pStr1 = m1.Groups[1].Value;
                    sqlstr = "select Count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorGgLb  where CallalorId=" + pStr1;
                    if (FennoNor.AldaRaData.CountCmd(sqlstr) > 0)
                    {
                        sqlstr = "select CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorGgLb  where CallalorId=" + pStr1;
                        rString = FennoNor.AldaRaData.GetFieldValue(sqlstr, "CallalorMc");
                        CallalorLr = CallalorLr.Replace(pStr + pStr1 + "]", rString);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(pStr + pStr1 + "]", "");
                    }
                }

            }

            return CallalorLr;
        }
        #endregion

    }
}
