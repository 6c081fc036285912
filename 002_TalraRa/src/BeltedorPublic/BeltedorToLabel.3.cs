/*
 * Expands three template tag families in the page text CallalorLr into HTML. Each method finds one
 * tag block at a time, builds its replacement from database rows and request values, and puts it
 * back, then searches again until no block of that kind is left. GarleVexSiteTitle builds a page
 * title from the SEO titles of the items the request points at, plus the site title and an
 * optional search keyword. GarleVexMainMenu renders author lists and top-level column menus, and
 * GarleVexPhotoAlbum renders an item's photo list. All three read the current ids from Hegr,
 * prefix table names with AllVar.SjkQz() and return the rewritten template.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using TalraRa.PrivaNix;
using FennoNor;
using AldaRaSub;
using TalraRa.BeltedorModel;
namespace TalraRa.BeltedorPublic
{
    /// <summary>
    /// 标签处理类
    /// </summary>
    public partial class BeltedorToLabel : BeltedorInterface.IBeltedorToLabel
    {
        /// <summary>
        /// 标签解析--网页标题
        /// </summary>
        /// <param name="CallalorLr">模板</param>
        /// <param name="Hegr">全局请求参数</param>
        /// <param name="Gh">配置信息</param>
        /// <returns></returns>
        public string GarleVexSiteTitle(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)

        {
            // All ids arrive as strings. The checks below treat "0" and the empty string alike as
            // "not present".
            string Dyj = Hegr.Dyj.ToString(), Dej = Hegr.Dej.ToString(), Dsj = Hegr.Dsj.ToString(),
                  Did = Hegr.Did.ToString(), Dym = Hegr.Dym.ToString(), Dzj = Hegr.Dzj.ToString(),
                  Dlr = Hegr.Dlr.ToString(), Dzl = Hegr.Dzl.ToString(), Dzt = Hegr.Dzt.ToString(),
                  Gjc = Hegr.CallalorGjc.ToString(), Space = Hegr.Space.ToString();
            string sqlstr = ""; string LbDatabase = "";
            // gg collects every block already replaced, so the loop below ends if a replacement
            // brings back a block it has already seen instead of running forever.
            string strend = "{/garlevex:sitetitle}", strpatn, str, gg = "", strhtml = "", hid = "", title = "";
            StringBuilder sb = new StringBuilder();
            // [\D|\d]+ matches any character including line breaks and is greedy. A match
            // therefore runs from the first opening tag to the last closing tag, and the cut below
            // keeps only the first block.
            strpatn = "{garlevex:sitetitle}[\\D|\\d]+" + strend;
            str = "";
            Match match1;
            match1 = Regex.Match(CallalorLr, strpatn); str = match1.ToString();
            //注意：如果被替换（即原来的）字符中有{/garlevex:sitetitle}标签，并且是这样字符串  {garlevex:sitetitle}tttt{/garlevex:sitetitle}  {garlevex:sitetitle}tttt{/garlevex:sitetitle}
            //str就会从第一个{garlevex:sitetitle}而匹配到最后一个{/garlevex:sitetitle}里那样的话不成功。
            if (str.Length > (str.IndexOf(strend) + strend.Length))
            {
                // strend is 21 characters long. If the first closing tag starts at index 30, the
                // 51 characters before index 51 are kept.
                str = str.Substring(0, str.IndexOf(strend) + strend.Length);
            }
            // string.Replace swaps every identical copy of str at once, so each pass handles one
            // distinct block. match1.Success ends the loop when none is left.
            while (match1.Success && gg.IndexOf(str) == -1)
            {
                // Cleared once per block. The Dsj branch relies on this clear, while the Dej and
                // Dyj branches clear sb themselves.
                sb.Clear();
                //注意：如果被替换（即原来的）字符中有{/garlevex:sitetitle}标签，并且是这样字符串  {garlevex:sitetitle}tttt{/garlevex:sitetitle}  {garlevex:sitetitle}tttt{/garlevex:sitetitle}
                //str就会从第一个{garlevex:sitetitle}而匹配到最后一个{/garlevex:sitetitle}里那样的话替换数据会错误
                //因此作以下处理
                str = str.Substring(0, str.IndexOf(strend) + strend.Length);
                gg += str;
                strhtml = str.Replace("{garlevex:sitetitle}", "").Replace("{/garlevex:sitetitle}", "");
                // jg is what remains between the tags after removing [sitetitle], and it becomes
                // the separator between title parts. For example, "{garlevex:sitetitle}[sitetitle]
                // - {/garlevex:sitetitle}" gives jg " - ". When jg is blank, only the first
                // non-empty part becomes the title.
                string jg = strhtml.Replace("[sitetitle]", "");
                // Dzt, Dzl and Did each overwrite hid in that order, so when several are set the
                // last one queried (Did) decides the value used below.
                if (Dzt != "0" && !string.IsNullOrEmpty(Dzt))
                {
                    // When Gh.AldaRaDataType is "1", the ISNULL form is used; any other value uses
                    // iif(IsNull(...)). Both fall back to CallalorZtbt when CallalorSeoBt is null,
                    // and both alias the result as CallalorSeoBt so GetFieldValue can read it by
                    // that name.
                    if (Gh.AldaRaDataType.Equals("1")) 
                    LbDatabase = " ISNULL(CallalorSeoBt,CallalorZtbt) ";
                    else  LbDatabase = " iif(IsNull(CallalorSeoBt),CallalorZtbt, CallalorSeoBt ) ";
                    sqlstr = "select "+LbDatabase+" CallalorSeoBt from " + AllVar.SjkQz() + "CallalorZtxq Where CallalorId=" + Dzt;
                    // hid receives the single field CallalorSeoBt from this query's result.
                    hid = AldaRaData.GetFieldValue(sqlstr, "CallalorSeoBt");
                }
                if (Dzl != "0" && !string.IsNullOrEmpty(Dzl)) 
                {
                    if (Gh.AldaRaDataType.Equals("1")) 
                    LbDatabase = " ISNULL(CallalorSeoBt,CallalorFlm) ";
                    else LbDatabase = " iif(IsNull(CallalorSeoBt),CallalorFlm, CallalorSeoBt ) ";
                    sqlstr = "select "+LbDatabase+" CallalorSeoBt from " + AllVar.SjkQz() + "CallalorZtlm Where CallalorId=" + Dzl;
                    hid = AldaRaData.GetFieldValue(sqlstr, "CallalorSeoBt");
                }
                if (Did != "0" && !string.IsNullOrEmpty(Did))
                {
                    // The CASE form also falls back to CallalorMc when CallalorSeoBt is blank or
                    // only spaces (LTRIM, then compare with ''). The iif form falls back only on
                    // null.
                    if (Gh.AldaRaDataType.Equals("1")) 
                    LbDatabase = "  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                    else LbDatabase = " iif(IsNull(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                    sqlstr = "select " + LbDatabase + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + Did;
                    hid = AldaRaData.GetFieldValue(sqlstr, "CallalorSeoBt");
                }
                // Only a non-empty hid sets the title, so a lookup that finds nothing leaves title
                // unchanged.
                if (hid != "")
                {
                    title = hid;
                }
                // Dsj, Dej and Dyj each add one name. With a separator, the name goes after jg;
                // without one, it is used only if the title is still blank. For example, with jg "
                // - ", Did "Post", Dsj "Sub" and Dej "Main" give "Post - Sub - Main".
                if (Dsj != "0" && !string.IsNullOrEmpty(Dsj))
                {
                    if (Gh.AldaRaDataType.Equals("1")) 
                    LbDatabase = "  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                    else LbDatabase = " iif(IsNull(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                    sqlstr = "select "+LbDatabase+" CallalorSeoBt from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + Dsj;
                    hid = AldaRaData.GetFieldValue(sqlstr, "CallalorSeoBt");
                    // sb holds only this name because it was cleared at the top of the loop.
                    sb.Append(hid);
                    if (jg.Trim().Length > 0) {
                        if (title != "")
                        {
                            title = title +jg+ sb.ToString();
                        } else
                        {
                            title = sb.ToString();
                        }
                    } else {
                        if (title.Trim().Length == 0) {
                            title = sb.ToString();
                        }
                    }
                }
                // Dej and Dyj both look up CallalorWzlm rows and follow the same append rule as
                // Dsj.
                if (Dej != "0" && !string.IsNullOrEmpty(Dej))
                {
                    sb.Clear();
                    if (Gh.AldaRaDataType.Equals("1")) 
                    LbDatabase = "  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                    else LbDatabase = " iif(IsNull(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                    sqlstr = "select " + LbDatabase + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Dej;
                    hid = AldaRaData.GetFieldValue(sqlstr, "CallalorSeoBt");
                    sb.Append(hid);
                    if (jg.Trim().Length > 0)
                    {
                        if (title != "")
                        {
                            title = title + jg + sb.ToString();
                        }else
                        {
                            title = sb.ToString();
                        }
                    }else {
                        if (title.Trim().Length == 0) {
                            title = sb.ToString();
                        }
                    }
                }
                // When Dyj is set, the site title is added later, at replacement time. The else
                // branch adds it here instead, but only when the request has no Get value.
                if (Dyj != "0" && !string.IsNullOrEmpty(Dyj))
                {
                    sb.Clear();
                    if (Gh.AldaRaDataType.Equals("1")) 
                    LbDatabase = "  case when ISNULL(LTRIM(CallalorSeoBt),'')='' then CallalorMc else CallalorSeoBt end  ";
                    else LbDatabase = " iif(IsNull(CallalorSeoBt),CallalorMc, CallalorSeoBt ) ";
                    sqlstr = "select " + LbDatabase + " CallalorSeoBt from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + Dyj;
                    hid = AldaRaData.GetFieldValue(sqlstr, "CallalorSeoBt");
                    sb.Append(hid);
                    if (jg.Trim().Length > 0)
                    {
                        if (title != "")
                        {
                            title = title +jg+ sb.ToString();
                        }else
                        {
                            title = sb.ToString();
                        }
                    } else {
                        if (title.Trim().Length == 0) {
                            title = sb.ToString();
                        }
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(AldaRaFun.AldaRaRequest("Get")))
                    {
                    sb.Clear();
                    // The site title is CallalorBt of the CallalorBeltedor row whose
                    // CallalorWxUser equals AllVar.WxUser.
                    sqlstr = "select CallalorBt from " + AllVar.SjkQz() + "CallalorBeltedor Where CallalorWxUser='" + AllVar.WxUser + "'";
                    sb.Append(AldaRaData.GetFieldValue(sqlstr, "CallalorBt"));
                    if (jg.Trim().Length > 0)
                    {
                        if (title != "")
                        {
                            title = title + jg + sb.ToString();
                        }
                        else
                        {
                            title = sb.ToString();
                        }
                    }
                    else
                    {
                        if (title.Trim().Length == 0)
                        {
                            title = sb.ToString();
                        }
                    }
                    }
                }
                // The request value CallalorGjc is added only when Get is "3", and it is
                // HTML-encoded before insertion. Database values are inserted as stored.
                if (!string.IsNullOrEmpty(AldaRaFun.AldaRaRequest("CallalorGjc")) && AldaRaFun.AldaRaRequest("Get") == "3")
                {
                    if (jg.Trim().Length > 0)
                    {
                        if (title != "")
                        {
                            title = title + jg + HttpUtility.HtmlEncode(AldaRaFun.AldaRaRequest("CallalorGjc"));
                        }
                        else
                        {
                            title = HttpUtility.HtmlEncode(AldaRaFun.AldaRaRequest("CallalorGjc"));
                        }
                    }
                    else
                    {
                        if (title.Trim().Length == 0)
                        {
                            title = HttpUtility.HtmlEncode(AldaRaFun.AldaRaRequest("CallalorGjc"));
                        }
                    }
                }
                // An empty title still replaces the block, with nothing, so the tag text never
                // reaches the output.
                if (string.IsNullOrEmpty(title))
                {
                    CallalorLr = CallalorLr.Replace(str, title); //替换网页标题
                }
                else
                {
                    // With Dyj set, the site title is appended last. This only happens when jg is
                    // non-blank, because title is already non-empty here. For example, "Post -
                    // Main" becomes "Post - Main - SiteTitle".
                    if (Dyj != "0")
                    {
                        sqlstr = "select CallalorBt from " + AllVar.SjkQz() + "CallalorBeltedor Where CallalorWxUser='" + AllVar.WxUser + "'";
                        if (jg.Trim().Length > 0)
                        {
                            title = title + jg+ AldaRaData.GetFieldValue(sqlstr, "CallalorBt");
                        }else {
                            if (title.Trim().Length == 0) {
                                title = AldaRaData.GetFieldValue(sqlstr, "CallalorBt");
                            }
                        }
                        CallalorLr = CallalorLr.Replace(str, title); //替换网页标题
                    }else {
                        CallalorLr = CallalorLr.Replace(str, title); //替换网页标题
                    }
                }
                // title is reset so the next block starts from an empty title.
                title = "";
                // The search restarts on the modified template and is trimmed to its first block,
                // as before the loop.
                match1 = Regex.Match(CallalorLr, strpatn);
                str = match1.ToString();
                if (str.Length > (str.IndexOf(strend) + strend.Length))
                {
                    str = str.Substring(0, str.IndexOf(strend) + strend.Length);
                }
            }
            return CallalorLr;
        }
        /// <summary>
        /// 处理作者列表及栏目导航标签
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexMainMenu(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Same id strings as in the title method. Space is taken as it is.
            string Dyj = Hegr.Dyj.ToString(), Dej = Hegr.Dej.ToString(), Dsj = Hegr.Dsj.ToString(),
                  Did = Hegr.Did.ToString(), Dym = Hegr.Dym.ToString(), Dzj = Hegr.Dzj.ToString(),
                  Dlr = Hegr.Dlr.ToString(), Dzl = Hegr.Dzl.ToString(), Dzt = Hegr.Dzt.ToString(),
                  Gjc = Hegr.CallalorGjc.ToString(), Space = Hegr.Space;


            string strpatn = "", strend = "", str, str1 = "", str2 = "";
            // gg is never appended in this method. The loops below therefore run while a block is
            // found, and each pass must remove the block it matched.
            string gg = "";

            string dividtitle; int tjcount = 0;

            string donforyh, donforamount, donforadmin_xm, hrefdata, sqlstr;
            string muban = string.Empty;
            int StrLength = 0, StrLength1 = 0;
            // "0" means no column filter.
            string classid = "0", bigclass = "0", smallclass = "0";
            string LbDatabase = "";
            string urlstr = "", urlstr1 = "", urlstr2 = "", urlstrhe = "", demo = "", fbt = "", subremark = "";
            string num = "0", ns = "0";
            string strhtml = string.Empty;
            string colorclass = string.Empty;
            string enginehtml = "", pagehome = "", pageclass = "", pagechecked = "";
            // hhu is the site root used for the home link of the attribute menu.
            string hhu = Gh.GhCallalorBeltedor.CallalorSsMl;
            string donyy = "";
            string order = "";
            string orderby = "";
            string sortbj = "";
            StringBuilder sb = new StringBuilder();
            Match match; Match match1;

            //作者列表
            //注意：如果被替换（即原来的）字符中有{/garlevex:adminauthor}标签，并且是这样字符串  {garlevex:adminauthor}tttt{/garlevex:adminauthor}  {garlevex:adminauthor}tttt{/garlevex:adminauthor}
            //      str就会从第一个{garlevex:adminauthor}而匹配到最后一个{/garlevex:adminauthor}里那样的话不成功。
            strend = "{/garlevex:adminauthor}"; strhtml = "";
            // There is no "}" right after adminauthor in the pattern, so it matches both the bare
            // {garlevex:adminauthor} form and forms with attributes. The branch below tells them
            // apart.
            strpatn = "{garlevex:adminauthor[\\D|\\d]+" + strend;
            match1 = Regex.Match(CallalorLr, strpatn);
            str = match1.ToString();
            if (str.Length > (str.IndexOf(strend) + strend.Length))
            {
                str = str.Substring(0, str.IndexOf(strend) + strend.Length);
            }
            while (match1.Success && gg.IndexOf(str) == -1)
            {
                sb.Clear();
                // Index 0 means the block starts with the bare opening tag, which selects the
                // fixed back-end user list.
                if (str.IndexOf("{garlevex:adminauthor}") == 0)
                {
                    strhtml = str.Replace("{garlevex:adminauthor}", "").Replace("{/garlevex:adminauthor}", "");
                    // Lists CallalorGlcy users with admin_qx>0 and hdyn=1, ordered by newcount
                    // from highest to lowest. newcount counts a user's CallalorWzlr items whose
                    // CallalorDlb column has CallalorMs set to news, tuwen or video.
                    sqlstr = @"
select * from (
                    select 
                    admin
                    ,(select count(c.CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr b," + AllVar.SjkQz() + @"CallalorWzlm c  where b.CallalorYh=a.Admin and b.CallalorDlb=c.CallalorId and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as newcount
                    ,admin_xm from " + AllVar.SjkQz() + @"CallalorGlcy a 
                    where admin_qx>0 and hdyn=1
)newtable order by newcount desc
                    ";
                    using (DataTable dtuser = AldaRaData.GetDataTable(sqlstr))
                    {
                        foreach (DataRow pdrUser in dtuser.Rows)
                        {
                            donforyh = pdrUser["admin"].ToString();
                            donforamount = pdrUser["newcount"].ToString();
                            donforadmin_xm = pdrUser["admin_xm"].ToString();
                            // A user without a display name is shown by the admin login value
                            // instead.
                            if (donforadmin_xm.Trim().Length == 0) {
                                donforadmin_xm = donforyh;
                            }
                            // Each author links to the default file with get=4 and space set to
                            // the login, passed through AldaRaGetSub.SetUrlValue with Gh.
                            hrefdata = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile()+"?get=4&space=" + donforyh , Gh, "");
                            sb.Append(strhtml.Replace("[adminauthor:user]", donforyh)
                            .Replace("[adminauthor:amount]", donforamount)
                            .Replace("[adminauthor:name]", donforadmin_xm)
                            .Replace("[adminauthor:href]", hrefdata)
                            );
                        }
                    }
                    // Every copy of this block is replaced by the rendered rows, and the search
                    // restarts on the new text.
                    CallalorLr = CallalorLr.Replace(str, sb.ToString());
                    match1 = Regex.Match(CallalorLr, strpatn);
                    str = match1.ToString();
                }
                else
                {
                    // Attribute form. sort gives the direction. A value shorter than 3 characters,
                    // including a missing attribute, falls back to " desc", so "sort=asc" is kept
                    // while "sort=a" is not.
                    donyy= System.Text.RegularExpressions.Regex.Match(str, "sort=(\\w+)").ToString().Replace("sort=",""); 
                    if (donyy.Trim().Length < 3)
                    {
                        donyy = " desc";
                    }
                    // order names the sort column. Below 3 characters it falls back to
                    // CallalorJcsjBack, which both queries below expose.
                    order= System.Text.RegularExpressions.Regex.Match(str, "order=(\\w+)").ToString().Replace("order=", ""); 
                    if (order.Trim().Length < 3)
                    {
                        order = " CallalorJcsjBack";
                    }
                    orderby = " Order by " + order + " " + donyy;
                    // member chooses the source ("1" selects CallalorHysj members), and num limits
                    // the row count. Both pass through AldaRaFun.AldaRaGetNum before being
                    // compared with "0" and "1".
                    num = System.Text.RegularExpressions.Regex.Match(str, "member=\\w+").ToString().Replace("member=", "").Trim();
                    ns = System.Text.RegularExpressions.Regex.Match(str, "num=\\w+").ToString().Replace("num=", "").Trim();
                    ns = AldaRaFun.AldaRaGetNum(ns).ToString();
                    num = AldaRaFun.AldaRaGetNum(num).ToString();

                    // column filters items by CallalorLmh. A missing column means "0", and the
                    // word dyj in any letter case means the current Dyj.
                    classid = System.Text.RegularExpressions.Regex.Match(str, "column=\\w+").ToString().Replace("column=", "").Trim();
                    if (string.IsNullOrEmpty(classid))
                    {
                        classid = "0";
                    }
                    if (classid.ToLower() == "dyj")
                    {
                        classid = Dyj;
                    }
                    // Without a column, CallalorLmh>0 still keeps only items that have one.
                    if (classid != "0" && !string.IsNullOrEmpty(classid))
                    {
                        LbDatabase = " and b.CallalorLmh=" + classid;
                    }
                    else
                    {
                        LbDatabase = " and b.CallalorLmh>0";
                    }
                    // bigclass "dej" and smallclass "dsj" (exact lowercase) stand for the current
                    // Dej and Dsj. A value of zero or less adds no filter. For example,
                    // bigclass=dej with Dej "4" adds " and b.CallalorDlb=4".
                    bigclass = System.Text.RegularExpressions.Regex.Match(str, "bigclass=\\w+").ToString().Replace("bigclass=", "").Trim();
                    if (bigclass == "dej")
                    {
                        bigclass = Dej;
                    }
                    bigclass = AldaRaFun.AldaRaGetNum(bigclass).ToString();
                    if (AldaRaFun.AldaRaGetNum(bigclass) > 0)
                    {
                        LbDatabase = LbDatabase + " and b.CallalorDlb=" + bigclass;
                    }
                    smallclass = System.Text.RegularExpressions.Regex.Match(str, "smallclass=\\w+").ToString().Replace("smallclass=", "").Trim();
                    if (smallclass == "dsj")
                    {
                        smallclass = Dsj;
                    }
                    smallclass = AldaRaFun.AldaRaGetNum(smallclass).ToString();
                    if (AldaRaFun.AldaRaGetNum(smallclass) > 0)
                    {
                        LbDatabase = LbDatabase + " and b.CallalorLb=" + smallclass;
                    }
                    // "." stops at a line break and is greedy. When the whole block sits on one
                    // line the match equals the block, so the opening tag is taken as the text up
                    // to the first "}". For example, "{garlevex:adminauthor
                    // num=5}<b>[adminauthor:name]</b>{/garlevex:adminauthor}" yields
                    // "{garlevex:adminauthor num=5}".
                    strhtml = System.Text.RegularExpressions.Regex.Match(str, "{garlevex:adminauthor(.*)}").ToString();
                    if (strhtml == str.Trim())
                    {
                        strhtml = str.Split('}')[0] + "}";
                    }

                    muban = str.Replace(strhtml, "").Replace("{/garlevex:adminauthor}", "");
                    // strhtml now holds the inner template, which frees muban to carry each row's
                    // head picture below.
                    strhtml = muban;
                    // num=0 or a missing num means no limit. Otherwise " top N" is placed in the
                    // outer select.
                    if (ns == "0") {
                        ns = "";
                    } else {
                        ns = " top " + ns;
                    }
                    if (num == "1")
                    {
                        // Lists CallalorHysj members with CallalorYn='y'. amount counts their
                        // items under the same column filters and content kinds as above.
                        sqlstr = @"
                        select " + ns + @" * from(
                        select a.CallalorYh,(select count(c.CallalorId) 
                        from 
                        " + AllVar.SjkQz() + @"CallalorWzlr b,
                         " + AllVar.SjkQz() + @"CallalorWzlm c  
                        where 
                         b.CallalorYh=a.CallalorYh " + LbDatabase + @" and b.CallalorDlb=c.CallalorId 
                         and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as amount
                        ,CallalorXm,CallalorTp,a.CallalorJcsj,a.CallalorJcsj as CallalorJcsjBack 
                        from " + AllVar.SjkQz() + @"CallalorHysj a 
                        where a.CallalorYn='y'
                        )newtable 
                        ";

                    }
                    else
                    {
                        // Lists back-end users with admin_qx>0 and bqyn=1. 'n' fills the head
                        // picture and LastDate fills both date columns, so this query has the same
                        // shape as the member query for ordering and reading.
                        sqlstr = @"
                        select " + ns + @" * from(
                        select admin,(select count(c.CallalorId) 
                        from " + AllVar.SjkQz() + @"CallalorWzlr b,
                         " + AllVar.SjkQz() + @"CallalorWzlm c  
                        where 
                         b.CallalorYh=a.Admin " + LbDatabase + @" and b.CallalorDlb=c.CallalorId 
                        and (c.CallalorMs='news' or c.CallalorMs='tuwen' or c.CallalorMs='video')) as amount
                        ,admin_xm,'n' as CallalorTp,LastDate as CallalorJcsj,LastDate as CallalorJcsjBack 
                        from " + AllVar.SjkQz() + @"CallalorGlcy a 
                        where admin_qx>0 and bqyn=1
                        )newtable 
                        ";
                    }
                    // The order clause applies to the outer newtable select, so it can use the
                    // alias CallalorJcsjBack.
                    sqlstr = sqlstr + " " + orderby;

                    using (DataTable dtuser = AldaRaData.GetDataTable(sqlstr))
                    {
                        foreach (DataRow pdrUser in dtuser.Rows)
                        {
                            // Values are read by position because the first columns have different
                            // names in the two queries: user, amount, name.
                            donforyh = pdrUser[0].ToString();
                            donforamount = pdrUser[1].ToString();
                            donforadmin_xm = pdrUser[2].ToString();
                            if (donforadmin_xm.Trim().Length == 0) {
                                donforadmin_xm = donforyh;
                            }
                            muban = pdrUser["CallalorTp"].ToString();
                            hrefdata = AldaRaGetSub.SetUrlValue(BeltedorGetFun.GetDefaultFile() + "?get=4&space=" + donforyh, Gh, "");
                            
                            sb.Append(strhtml.Replace("[adminauthor:user]", donforyh)
                            .Replace("[adminauthor:amount]", donforamount)
                            .Replace("[adminauthor:name]", donforadmin_xm)
                            .Replace("[adminauthor:href]", hrefdata)
                            .Replace("[adminauthor:headpic]", muban)
                            );
                        }
                    }

                    CallalorLr = CallalorLr.Replace(str, sb.ToString());
                    match1 = Regex.Match(CallalorLr, strpatn);
                    str = match1.ToString();
                }
                // Trims a greedy match to its first block, as before the loop.
                if (str.Length > (str.IndexOf(strend) + strend.Length))
                {
                    str = str.Substring(0, str.IndexOf(strend) + strend.Length);
                }
            }
            //主导航
            sortbj = "";
                // Chooses the visibility flag a top-level column must have: CallalorSj when
                // Gh.BeltedorGetPcSjDir equals AllVar.SysGetSjDir, otherwise CallalorYn. Both menu
                // forms use it.
                if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                {
                    sortbj = " And CallalorSj='y'";
                }
                else
                {
                    sortbj = " And CallalorYn='y'";
                }
            strend = "{/garlevex:mainmenu}";
            sb.Clear();
            // This pattern needs "}" right after mainmenu, so only the attribute-free form is
            // handled here. Attribute forms are left for the next loop.
            strpatn = "{garlevex:mainmenu}[\\D|\\d]+" + strend;
            match1 = Regex.Match(CallalorLr, strpatn);
            str = match1.ToString();
            str1 = "";
            if (str.Length > (str.IndexOf(strend) + strend.Length))
            {
                str = str.Substring(0, str.IndexOf(strend) + strend.Length);
            }
            while (match1.Success && gg.IndexOf(str) == -1)
            {
                // The block is located again by index in the full template, from the first bare
                // opening tag to the first closing tag after it. This exact text is what gets
                // replaced.
                StrLength = CallalorLr.IndexOf("{garlevex:mainmenu}");
                str1 = CallalorLr.Substring(StrLength, CallalorLr.Length - StrLength);
                StrLength1 = str1.IndexOf(strend) + strend.Length;
                // strpatn temporarily holds the literal block text and is restored to the pattern
                // after the replacement.
                strpatn = str1.Substring(0, StrLength1);
                strhtml = strpatn.Replace("{garlevex:mainmenu}", "").Replace("{/garlevex:mainmenu}", "");
                // Selects top-level columns (CallalorLb=0) with the chosen flag, in CallalorPl
                // order. By index: 0 is the id, 1 the name, 2 the url, 3 the SEO description and
                // 4–6 image paths.
                sqlstr = "select CallalorId,CallalorMc,CallalorUrl,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 " + sortbj + " order by CallalorPl Asc";
                using (DataTable dtmainmenu = AldaRaData.GetDataTable(sqlstr))
                {
                    sb.Clear();
                    tjcount = 0;
                    foreach (DataRow dr in dtmainmenu.Rows)
                    {

                        // tjcount is 1-based for [mainmenu:count], and [mainmenu:0count] is one
                        // less. The third row gives 3 and 2.
                        tjcount = tjcount + 1;
                        dividtitle = dr[1].ToString();
                        urlstr = dr[2].ToString();
                        demo = dr[3].ToString();
                        // Stored image paths are prefixed with CallalorSsMl.
                        urlstr1 = Gh.GhCallalorBeltedor.CallalorSsMl + dr[4].ToString();
                        urlstr2 = Gh.GhCallalorBeltedor.CallalorSsMl + dr[5].ToString();
                        urlstrhe =Gh.GhCallalorBeltedor.CallalorSsMl + dr[6].ToString();
                        fbt = dr["CallalorFbt"].ToString();
                        subremark = dr["CallalorLmms"].ToString();
                        // A stored URL longer than 2 characters is used as is. Otherwise the link
                        // points to the default file with DYj set to the column id, passed through
                        // SetUrlValue.
                        if (urlstr.Trim().Length > 2)
                        {
                            sb.Append(strhtml.Replace("[mainmenu:href]", urlstr).Replace("[mainmenu:subtitle]", fbt).Replace("[mainmenu:subremark]", subremark).Replace("[mainmenu:lmtone]", urlstr1).Replace("[mainmenu:lmttwo]", urlstr2).Replace("[mainmenu:lmtbnt]", urlstrhe).Replace("[mainmenu:title]", dividtitle).Replace("[mainmenu:id]", dr[0].ToString())
                                 .Replace("[mainmenu:demo]", demo)
                                 .Replace("[mainmenu:0count]", (tjcount - 1).ToString())
                                .Replace("[mainmenu:count]", tjcount.ToString()));
                        }
                        else
                        {
                            str2 = BeltedorGetFun.GetDefaultFile()+"?DYj=" + dr[0].ToString();
                            sb.Append(strhtml.Replace("[mainmenu:href]", AldaRaGetSub.SetUrlValue(str2, Gh, "")).Replace("[mainmenu:subtitle]", fbt).Replace("[mainmenu:subremark]", subremark).Replace("[mainmenu:lmtone]", urlstr1).Replace("[mainmenu:lmttwo]", urlstr2).Replace("[mainmenu:lmtbnt]", urlstrhe).Replace("[mainmenu:title]", dividtitle).Replace("[mainmenu:id]", dr[0].ToString()).Replace("[mainmenu:demo]", demo)
                                .Replace("[mainmenu:0count]", (tjcount - 1).ToString())
                                .Replace("[mainmenu:count]", tjcount.ToString()));
                        }

                    }
                    CallalorLr = CallalorLr.Replace(strpatn, sb.ToString());

                    dtmainmenu.Dispose();
                }

                strpatn = "";
                // Restores the regex pattern that was overwritten above.
                strpatn = "{garlevex:mainmenu}[\\D|\\d]+" + strend;
                match1 = Regex.Match(CallalorLr, strpatn);
                str = match1.ToString();

                if (str.Length > (str.IndexOf(strend) + strend.Length))
                {
                    str = str.Substring(0, str.IndexOf(strend) + strend.Length);
                }
            }

            //带属性的主导航，如 {garlevex:mainmenu home=首页 class=x checked=y}
            enginehtml = "";
            pagehome = "";
            pageclass = "";
            pagechecked = "";
            colorclass = "";
            sb.Clear();
            // Bare menu blocks are already gone by now, so this broader pattern finds the
            // attribute form.
            strpatn = "{garlevex:mainmenu[\\D|\\d]+" + strend;
            match1 = Regex.Match(CallalorLr, strpatn);
            str = match1.ToString();
            if (str.Length > (str.IndexOf(strend) + strend.Length))
            {
                str = str.Substring(0, str.IndexOf(strend) + strend.Length);
            }
            tjcount = 0;
            while (match1.Success && gg.IndexOf(str) == -1)
            {
                if (str.Contains("home="))
                {
                    // home and class must be followed by a space, and checked directly by "}", so
                    // checked has to be the last attribute; any other shape yields "". For
                    // example, home=Home class=x checked=y gives "Home", "x" and "y".
                    match = Regex.Match(str, "home=(\\w+) ");
                    pagehome = match.ToString().Replace("home=", "").Replace(" ", "");
                }
                else
                {
                    pagehome = "";
                }
                if (str.Contains("class="))
                {
                    match = Regex.Match(str, "class=(\\w+) ");
                    pageclass = match.ToString().Replace("class=", "").Replace(" ", "");
                }
                else
                {
                    pageclass = "";
                }
                if (str.Contains("checked="))
                {
                    match = Regex.Match(str, "checked=(\\w+)}");
                    pagechecked = match.ToString().Replace("checked=", "").Replace("}", "");
                }
                else
                {
                    pagechecked = "";
                }
                // The opening tag ends at the first "}". Cutting it and the closing tag away
                // leaves the per-item template.
                enginehtml = str.Substring(0, str.IndexOf("}") + 1);
                strhtml = str.Replace(enginehtml, "").Replace(strend, "");
                // The literal block is kept as the text to replace.
                strpatn = str;
                sqlstr = "select CallalorId,CallalorMc,CallalorUrl,CallalorSeoMs,CallalorLmtOne,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=0 " + sortbj + " order by CallalorPl Asc";
                using (DataTable dtmenu = AldaRaData.GetDataTable(sqlstr))
                {
                    sb.Clear();
                    tjcount = 0;
                    // The home item gets the checked class only when no top-level column is
                    // selected (Dyj "0"). [mainmenu:class] is replaced by a whole class="..."
                    // attribute, not just the name.
                    if (Dyj != "0")
                    {
                        colorclass = "class=\"" + pageclass + "\"";
                    }
                    else
                    {
                        colorclass = "class=\"" + pagechecked + "\"";
                    }
                    //首页项
                    if (Gh.BeltedorGetPcSjDir == AllVar.SysGetSjDir)
                    {
                        hrefdata = hhu + "m/";
                    }
                    else
                    {
                        hrefdata = hhu;
                    }
                    // The home item is written first with count 0 and 0count -1, so real columns
                    // start at 1.
                    sb.Append(strhtml.Replace("[mainmenu:href]", hrefdata).Replace("[mainmenu:title]", pagehome).Replace("[mainmenu:class]", colorclass).Replace("[mainmenu:count]", tjcount.ToString()).Replace("[mainmenu:demo]", demo).Replace("[mainmenu:0count]", (tjcount - 1).ToString()));
                    foreach (DataRow dr in dtmenu.Rows)
                    {
                        tjcount = tjcount + 1;
                        // Only the column whose id equals Dyj gets the checked class. With Dyj "7"
                        // and the example attributes, row 7 gets class="y" and every other row
                        // class="x".
                        if (Dyj != dr[0].ToString())
                        {
                            colorclass = "class=\"" + pageclass + "\"";
                        }
                        else
                        {
                            colorclass = "class=\"" + pagechecked + "\"";
                        }
                        urlstr = dr[2].ToString();
                        dividtitle = dr[1].ToString();
                        demo = dr[3].ToString();
                        urlstr1 = Gh.GhCallalorBeltedor.CallalorSsMl + dr[4].ToString();
                        urlstr2 = Gh.GhCallalorBeltedor.CallalorSsMl + dr[5].ToString();
                        urlstrhe = Gh.GhCallalorBeltedor.CallalorSsMl + dr[6].ToString();
                        fbt = dr["CallalorFbt"].ToString();
                        subremark = dr["CallalorLmms"].ToString();
                        // Same URL rule as the bare menu.
                        if (urlstr.Trim().Length > 2)
                        {
                            hrefdata = urlstr;
                        }
                        else
                        {
                            str2 = BeltedorGetFun.GetDefaultFile() + "?DYj=" + dr[0].ToString();
                            hrefdata = AldaRaGetSub.SetUrlValue(str2, Gh, "");
                        }
                        sb.Append(strhtml.Replace("[mainmenu:href]", hrefdata).Replace("[mainmenu:id]", dr[0].ToString()).Replace("[mainmenu:subtitle]", fbt).Replace("[mainmenu:subremark]", subremark).Replace("[mainmenu:lmtone]", urlstr1).Replace("[mainmenu:lmttwo]", urlstr2).Replace("[mainmenu:lmtbnt]", urlstrhe).Replace("[mainmenu:title]", dividtitle)
                            .Replace("[mainmenu:class]", colorclass)
                            .Replace("[mainmenu:count]", tjcount.ToString())
                            .Replace("[mainmenu:demo]", demo)
                            .Replace("[mainmenu:0count]", (tjcount - 1).ToString()));
                    }
                    // Every copy of the literal block is replaced by the home item followed by the
                    // column items.
                    CallalorLr = CallalorLr.Replace(strpatn, sb.ToString());
                }

                // The pattern is rebuilt because strpatn held the literal block.
                strpatn = "{garlevex:mainmenu[\\D|\\d]+" + strend;
                match1 = Regex.Match(CallalorLr, strpatn);
                str = match1.ToString();
                if (str.Length > (str.IndexOf(strend) + strend.Length))
                {
                    str = str.Substring(0, str.IndexOf(strend) + strend.Length);
                }
            }
	return CallalorLr;
        }
        /// <summary>
        /// 个人相册处理
        /// </summary>
        /// <param name="CallalorLr"></param>
        /// <param name="Hegr"></param>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string GarleVexPhotoAlbum(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Dyj = Hegr.Dyj.ToString(), Dej = Hegr.Dej.ToString(), Dsj = Hegr.Dsj.ToString(),
                  Did = Hegr.Did.ToString(), Dym = Hegr.Dym.ToString(), Dzj = Hegr.Dzj.ToString(),
                  Dlr = Hegr.Dlr.ToString(), Dzl = Hegr.Dzl.ToString(), Dzt = Hegr.Dzt.ToString(),
                  Gjc = Hegr.CallalorGjc.ToString(), Space = Hegr.Space;
            // num and id default to "0", meaning no row limit and the current item.
            string strpatn, strend, sqlstr="", str, tagvalue, strhtml, gg = "", num="0", id="0";
            StringBuilder sb = new StringBuilder();
            //单独相册标签处理，如 {garlevex:photoalbum num=1 id=1}<img src='[photoes:photourl]' />{/garlevex:photoalbum}
            strend = "{/garlevex:photoalbum}";
            strpatn = "{garlevex:photoalbum[\\D|\\d]+" + strend;
            Match match1; string photourl, phototitle;
            match1 = Regex.Match(CallalorLr, strpatn);
            str = match1.ToString();
            if (str.Length > (str.IndexOf(strend) + strend.Length))
            {
                str = str.Substring(0, str.IndexOf(strend) + strend.Length);
            }
            // gg stays empty here too, so the loop runs while photo blocks remain.
            while (match1.Success && gg.IndexOf(str) == -1)
            {
                str = str.Substring(0, str.IndexOf(strend) + strend.Length);
                // Same opening-tag cut as in the author list. tagvalue becomes the per-photo
                // template.
                strhtml=System.Text.RegularExpressions.Regex.Match(str, "{garlevex:photoalbum(.*)}").ToString();
                if (strhtml == str.Trim())
                {
                    strhtml = str.Split('}')[0] + "}";
                }
                tagvalue = str.Replace(strhtml,"").Replace("{/garlevex:photoalbum}", "");
                num = "0"; id = "0";
                // Index 0 always holds "{", so any positive index means the attribute is present.
                // The value is then read from the whole block.
                if (strhtml.IndexOf("num=") > 0) {
                    num = AldaRaFun.AldaRaGetNum(System.Text.RegularExpressions.Regex.Match(str, "num=(\\w+)").ToString().Replace("num=", "")).ToString();
                }
                if (strhtml.IndexOf("id=") > 0) {
                    id = AldaRaFun.AldaRaGetNum(System.Text.RegularExpressions.Regex.Match(str, "id=(\\w+)").ToString().Replace("id=", "")).ToString();
                }
                // An id of 0, or no id, means the photos of the current item Did.
                if (id == "0") {
                    id = Did;
                }
                // The count check skips the select when the item has no photos. The block then
                // renders as empty.
                sqlstr = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + id;
                if (AldaRaData.CountCmd(sqlstr) > 0)
                {
                    if (num == "0") {
                        sqlstr = "select CallalorTp,CallalorTm from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + id + " Order By CallalorPl asc";
                    } else {
                        // num limits the rows, with AllVar.DVarKg inserted between Top and the
                        // number.
                        sqlstr = "select Top"+AllVar.DVarKg+ num + " CallalorTp,CallalorTm from " + AllVar.SjkQz() + "CallalorZjlb where CallalorWz=" + id + " Order By CallalorPl asc";
                    }
                    using (DataTable dtphoto = AldaRaData.GetDataTable(sqlstr))
                    {
                        foreach (DataRow drp in dtphoto.Rows)
                        {
                            // The photo path is prefixed with CallalorSsMl, and the second column
                            // supplies the caption.
                            photourl = Gh.GhCallalorBeltedor.CallalorSsMl + drp[0].ToString();
                            phototitle = drp[1].ToString();
                            sb.Append(tagvalue.Replace("[photoes:photourl]", photourl)
                                .Replace("[photoes:phototitle]", phototitle));
                        }
                    }
                }
                // Removes any placeholder text left in the rendered output.
                sb = sb.Replace("[photoes:photourl]", "");
                sb = sb.Replace("[photoes:phototitle]", "");
                CallalorLr = CallalorLr.Replace(str, sb.ToString());
                // A fresh builder keeps the next block from inheriting these photos.
                sb= new StringBuilder();
                // The search restarts on the rewritten template, and the match is trimmed to its
                // first block.
                match1 = Regex.Match(CallalorLr, strpatn);
                str = match1.ToString();
                if (str.Length > (str.IndexOf(strend) + strend.Length))
                {
                    str = str.Substring(0, str.IndexOf(strend) + strend.Length);
                }
            }
            return CallalorLr;
        }
    }
}
