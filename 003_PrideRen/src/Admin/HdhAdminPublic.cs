/*
 * Builds crawler-facing index files from the site's content tables and renders two admin HTML
 * fragments. CreateSitemap picks one of four outputs from the request's CallalorType. It composes
 * a SQL query over CallalorWzlm and CallalorWzlr rows in the syntax of the configured database and
 * runs it through AldaRaData.GetDataTable. It then writes the file under the site directory
 * CallalorSsMl and returns an HTML success message that links to it. TyflTypeAdmin lists
 * CallalorXtflsz settings as editable inputs, with an inline script that posts each change to a
 * web service. AuditRecord renders the review history of the record named in the current request.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.PrivaNix.HdhCrm;
using TalraRa.PrivaNix.HdhSys;
using AldaRaSub;
using System;
using System.Data;
using System.Linq;
using System.Text;
using BeltedorEnum = TalraRa.BeltedorEnum;

namespace PrideRen.Admin
{
    /// <summary>
    /// Holds no fields, so every method builds its own query and markup from its arguments and
    /// instances keep nothing between calls.
    /// </summary>
    public class HdhAdminPublic
    {
        //**站点地图**
        public string CreateSitemap(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh, string Pcsj = "CallalorPcmb")
        {
            // Holds the message returned to the admin page. The outer switch has a default, so r
            // is always assigned. A null or unknown CallalorType falls to that default and
            // produces sitemap.html. "xml", "txt" and "robots" produce the other three files.
            string r = "";
            DataTable ps;

            // Every inner switch ends in a default and every xml flag path assigns sql, so this
            // placeholder is never the text that gets executed.
            string sql = " ";

            // Pcsj is spliced into the SQL as a column name, so it is used only when IsSqlName
            // accepts it, and otherwise falls back to CallalorPcmb. Example: "CallalorNr" gives
            // "lm.CallalorNr", while "a b" gives "lm.CallalorPcmb". Only the xml queries use cssj.
            // There it always reads from the lm alias, the row whose URL is produced.
            string cssj = "lm." + (IsSqlName(Pcsj) ? Pcsj : "CallalorPcmb");

            // jym and ssMl end up inside single-quoted SQL literals, so their quotes are doubled
            // first. The raw, unescaped values are still used later for file paths and for the
            // returned link.
            string jym = SqlText(Gh.GhCallalorBeltedor.CallalorJym);
            string ssMl = SqlText(Gh.GhCallalorBeltedor.CallalorSsMl);


            switch (Hegr.CallalorType)
            {
                // Offers three URL styles chosen by two flags, each written in two dialects. The
                // "3" branches use ||, cast(... as text) and Random(). The other branches use +,
                // CONVERT and NEWID(). All six queries share the same three-part UNION shape and
                // the same filters.
                case "xml":
                    // Uses static paths. Top-level rows (CallalorLb=0) become
                    // {CallalorMlm}/index.html with priority 0.80. Child rows become {parent
                    // CallalorMlm}/{CallalorMlm}/index.html with priority 0.60, where the parent
                    // comes from the self join yj on lm.CallalorLb=yj.CallalorId. CallalorWzlr
                    // rows become html/{date of CallalorSj without dashes}/{CallalorId}.html.
                    if (Gh._boolDonforsitehtml)
                    {
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // Calls HdhGetPageTopRecord twice with 1000. The SqlServer-tagged
                                // fragment sits right after select and the Sqlite-tagged one after
                                // order by, the two places where those engines put a row cap. Rows
                                // need CallalorYn='y' and the HdhGetStringLong value of the cssj
                                // column above 5. Category rows also need CallalorYymx=1 and an
                                // empty or null CallalorUrl. UNION drops duplicate rows. Random
                                // ordering before the cap means each run may keep a different
                                // subset when more than 1000 URLs qualify.
                                sql = @"
                         select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc,priority,lastmod,changefreq from
                         (
                       select 
                         '" + jym + "'||'" + ssMl + @"'||lm.CallalorMlm||'/index.html' loc,'0.80' priority,"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@" lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0  and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union 
                        select 
                         '" + jym + "'||'" + ssMl + @"'||yj.CallalorMlm||'/'||lm.CallalorMlm||'/index.html' loc,'0.60' priority,"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@" lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        left join " + AllVar.SjkQz() + @"CallalorWzlm yj on lm.CallalorLb=yj.CallalorId
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union
                        select 
                         '" + jym + "'||'" + ssMl + @"'||'html/'||REPLACE(cast(lm.CallalorSj as text),'-','')||'/'||cast(lm.CallalorId  as text)||'.html' loc,'0.60' priority,cast(lm.CallalorSj as text) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlr lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorLmh>0 and lm.CallalorYn='y' and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        )aa order by Random()
                        "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                                break;
                            default:
                                // Uses style 120 of CONVERT, which formats as yyyy-mm-dd hh:mi:ss.
                                // varchar(16) cuts that to yyyy-mm-dd hh:mi for lastmod.
                                // varchar(10) keeps only yyyy-mm-dd, and REPLACE turns it into
                                // yyyymmdd for the article folder name. Index pages take lastmod
                                // from HdhGetDateString(Gh), and articles take it from CallalorSj.
                                sql = @"
                         select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc,priority,lastmod,changefreq from
                         (
                       select 
                         '" + jym + "'+'" + ssMl + @"'+lm.CallalorMlm+'/index.html' loc,'0.80' priority,CONVERT(varchar(16),"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@",120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0  and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union 
                        select 
                         '" + jym + "'+'" + ssMl + @"'+yj.CallalorMlm+'/'+lm.CallalorMlm+'/index.html' loc,'0.60' priority,CONVERT(varchar(16),"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@",120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        left join " + AllVar.SjkQz() + @"CallalorWzlm yj on lm.CallalorLb=yj.CallalorId
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union
                        select 
                         --zz.CallalorJym+zz.CallalorSsMl+'html/'+REPLACE(CONVERT(varchar(10),lm.CallalorSj,120),'-','')+'/'+CONVERT(varchar,lm.CallalorId)+'.html' loc,'0.60' priority,CONVERT(varchar(16),lm.CallalorSj,120) lastmod,'daily' changefreq 
                          '" + jym + "'+'" + ssMl + @"'+'html/'+REPLACE(CONVERT(varchar(10),lm.CallalorSj,120),'-','')+'/'+CONVERT(varchar,lm.CallalorId)+'.html' loc,'0.60' priority,CONVERT(varchar(16),lm.CallalorSj,120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlr lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorLmh>0 and lm.CallalorYn='y' and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        )aa order by NEWID()
                        "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                                break;
                        }
                    }
                    else
                    {
                        // Uses path-style URLs: default.aspx/dyj{id} for top-level rows,
                        // default.aspx/dej{id} for child rows and default.aspx/did{id} for
                        // CallalorWzlr rows. Only each row's own CallalorId is used, so no parent
                        // join is needed here.
                        if (Gh._boolDonforwebsitewjt)
                        {
                            switch (Gh.AldaRaDataType)
                            {
                                case "3":
                                    sql = @"
                        select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc,priority,lastmod,changefreq from
                        (
                        select 
                         '" + jym + "'||'" + ssMl + @"'||'default.aspx/dyj'||cast(lm.CallalorId as text) loc,'0.80' priority,"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@" lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0  and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union 
                        select 
                         '" + jym + "'||'" + ssMl + @"'||'default.aspx/dej'||cast(lm.CallalorId as text) loc,'0.60' priority,"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@" lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union
                        select 
                         '" + jym + "'||'" + ssMl + @"'||'default.aspx/did'||cast(lm.CallalorId as text) loc,'0.60' priority,cast(lm.CallalorSj as text) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlr lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorLmh>0 and lm.CallalorYn='y' and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        )aa order by RanDom()
                        "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                                    break;
                                default:
                                    sql = @"
                        select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc,priority,lastmod,changefreq from
                        (
                        select 
                         '" + jym + "'+'" + ssMl + @"'+'default.aspx/dyj'+CONVERT(varchar,lm.CallalorId) loc,'0.80' priority,CONVERT(varchar(16),"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@",120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0  and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union 
                        select 
                         '" + jym + "'+'" + ssMl + @"'+'default.aspx/dej'+CONVERT(varchar,lm.CallalorId) loc,'0.60' priority,CONVERT(varchar(16),"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@",120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union
                        select 
                         '" + jym + "'+'" + ssMl + @"'+'default.aspx/did'+CONVERT(varchar,lm.CallalorId) loc,'0.60' priority,CONVERT(varchar(16),lm.CallalorSj,120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlr lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorLmh>0 and lm.CallalorYn='y' and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        )aa order by NEWID()
                        "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                                    break;
                            }
                        }
                        else
                        {
                            // Uses query-string URLs: default.aspx?dyj={id}, ?dej={id} and
                            // ?did={id}, split across the same three row sets as the other styles.
                            switch (Gh.AldaRaDataType)
                            {
                                case "3":
                                    sql = @"
                        select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc,priority,lastmod,changefreq from
                        (
                        select 
                         '" + jym + "'||'" + ssMl + @"'||'default.aspx?dyj='||cast(lm.CallalorId as text) loc,'0.80' priority,"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@" lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0  and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union 
                        select 
                         '" + jym + "'||'" + ssMl + @"'||'default.aspx?dej='||cast(lm.CallalorId as text) loc,'0.60' priority,"+TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh)+@" lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union
                        select 
                         '" + jym + "'||'" + ssMl + @"'||'default.aspx?did='||cast(lm.CallalorId as text) loc,'0.60' priority,cast(lm.CallalorSj as text) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlr lm
                        --left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorLmh>0 and lm.CallalorYn='y' and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        )aa order by Random()
                        "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                                    break;
                                default:
                                    // Unlike every other xml query, this one takes the URL prefix
                                    // from the joined zz row, the CallalorBeltedor row with
                                    // CallalorWxUser='y', and not from jym and ssMl. The join has
                                    // no condition on lm, so each such zz row pairs with every lm
                                    // row.
                                    sql = @"
                        select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc,priority,lastmod,changefreq from
                        (
                        select 
                         zz.CallalorJym+zz.CallalorSsMl+'default.aspx?dyj='+CONVERT(varchar,lm.CallalorId) loc,'0.80' priority,CONVERT(varchar(16)," + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0  and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union 
                        select 
                         zz.CallalorJym+zz.CallalorSsMl+'default.aspx?dej='+CONVERT(varchar,lm.CallalorId) loc,'0.60' priority,CONVERT(varchar(16)," + TalraRa.HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlm lm
                        left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null) and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        union
                        select 
                         zz.CallalorJym+zz.CallalorSsMl+'default.aspx?did='+CONVERT(varchar,lm.CallalorId) loc,'0.60' priority,CONVERT(varchar(16),lm.CallalorSj,120) lastmod,'daily' changefreq 
                        from " + AllVar.SjkQz() + @"CallalorWzlr lm
                        left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
                        where lm.CallalorLmh>0 and lm.CallalorYn='y' and "+TalraRa.HdhSqlAcsFun.HdhGetStringLong()+@"("+cssj+@")>5
                        )aa order by NEWID()
                        "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                                    break;
                            }
                        }
                    }

                    // Names the columns loc, priority, lastmod and changefreq after the sitemap
                    // protocol's url child elements, and urlset and url are that protocol's root
                    // and entry names.
                    ps = AldaRaData.GetDataTable(sql);
                    // Resolves the target path with Server.MapPath, so this branch needs a live
                    // HttpContext. The txt, robots and html branches pass the relative path
                    // straight to AldaRaCreateTxtFile.
                    AldaRaFile.HdhDataTableToCreateXml(System.Web.HttpContext.Current.Server.MapPath(Gh.GhCallalorBeltedor.CallalorSsMl + "sitemap.xml"), ps, "urlset", "url");
                    // Sets the message, which reads "generated successfully, address:" followed by
                    // a "View" link opening the new file in a new tab.
                    r = "生成成功，访问地址：<a href='" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "sitemap.xml' target='_blank'>查看</a>";
                    break;
                // Returns only the relative loc from these queries, and the host and directory are
                // added in C#. Neither site flag nor the cssj filter applies here, so every file
                // style lists the same query-string URLs.
                case "txt":
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Joins zz without selecting any of its columns. Any repeated rows
                            // that join creates are removed by UNION. The cap of 1000 works as in
                            // the xml queries.
                            sql = @"
select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc from
(
select 
 'default.aspx?dyj='||cast(lm.CallalorId as text) loc
from " + AllVar.SjkQz() + @"CallalorWzlm lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
union 
select 
 'default.aspx?dej='||cast(lm.CallalorId as text) loc
from " + AllVar.SjkQz() + @"CallalorWzlm lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
union
select 
 'default.aspx?did='||cast(lm.CallalorId  as text) loc
from " + AllVar.SjkQz() + @"CallalorWzlr lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
where lm.CallalorLmh>0 and lm.CallalorYn='y'
)abc order by random()
"+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                            break;
                        default:
                            sql = @"
select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc from
(
select 
 --zz.CallalorJym+zz.CallalorSsMl+'default.aspx/dyj'+CONVERT(varchar,lm.CallalorId) loc
 'default.aspx?dyj='+CONVERT(varchar,lm.CallalorId) loc
from " + AllVar.SjkQz() + @"CallalorWzlm lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
union 
select 
 --zz.CallalorJym+zz.CallalorSsMl+'default.aspx/dej'+CONVERT(varchar,lm.CallalorId) loc
 'default.aspx?dej='+CONVERT(varchar,lm.CallalorId) loc
from " + AllVar.SjkQz() + @"CallalorWzlm lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
union
select 
 --zz.CallalorJym+zz.CallalorSsMl+'default.aspx/did'+CONVERT(varchar,lm.CallalorId) loc
 'default.aspx?did='+CONVERT(varchar,lm.CallalorId) loc
from " + AllVar.SjkQz() + @"CallalorWzlr lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser='y'
where lm.CallalorLmh>0 and lm.CallalorYn='y'
)abc order by newid()
"+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                            break;
                    }
                    ps = AldaRaData.GetDataTable(sql);
                    string[] txtLines;
                    // Turns each row into CallalorJym + SetUrlValue(CallalorSsMl + loc, Gh, "").
                    // Example: with CallalorSsMl "/" and loc "default.aspx?did=7", SetUrlValue
                    // receives "/default.aspx?did=7", and its result gets CallalorJym in front.
                    txtLines = Array.ConvertAll(ps.Rows.Cast<DataRow>().ToArray(), (DataRow dr) =>
                    {
                        return Gh.GhCallalorBeltedor.CallalorJym + AldaRaGetSub.SetUrlValue(Gh.GhCallalorBeltedor.CallalorSsMl + dr["loc"].ToString(), Gh, "");
                    });
                    // Joins the lines with \n and leaves no trailing newline. An empty result
                    // writes an empty file.
                    r = string.Join("\n", txtLines);
                    AldaRaFile.AldaRaCreateTxtFile(Gh.GhCallalorBeltedor.CallalorSsMl + "sitemap.txt", r, "UTF-8");
                    r = "生成成功，访问地址：<a href='" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "sitemap.txt' target='_blank'>查看</a>";
                    break;
                // Builds the robots.txt output from the same query-string URL set as the txt
                // sitemap, listed as Allow lines under one user-agent block.
                case "robots":
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            sql = @"
                    select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc from
                    (
                    select 
                     'default.aspx?dyj='||cast(lm.CallalorId as text) loc
                    from "+AllVar.SjkQz()+@"CallalorWzlm lm
                    left join "+AllVar.SjkQz()+@"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
                    union 
                    select 
                     'default.aspx?dej='||cast(lm.CallalorId as text) loc
                    from "+AllVar.SjkQz()+@"CallalorWzlm lm
                    left join "+AllVar.SjkQz()+@"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
                    union
                    select 
                     'default.aspx?did='||cast(lm.CallalorId as text) loc
                    from "+AllVar.SjkQz()+@"CallalorWzlr lm
                    left join "+AllVar.SjkQz()+@"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorLmh>0 and lm.CallalorYn='y'
                    )abc order by Random()
                    "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                            break;
                        default:
                            sql = @"
                    select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc from
                    (
                    select 
                     --'Allow:'+zz.CallalorSsMl+'default.aspx/dyj'+CONVERT(varchar,lm.CallalorId) loc
                     'default.aspx?dyj='+CONVERT(varchar,lm.CallalorId) loc
                    from "+AllVar.SjkQz()+@"CallalorWzlm lm
                    left join "+AllVar.SjkQz()+@"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb=0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
                    union 
                    select 
                     --'Allow:'+zz.CallalorSsMl+'default.aspx/dej'+CONVERT(varchar,lm.CallalorId) loc
                     'default.aspx?dej='+CONVERT(varchar,lm.CallalorId) loc
                    from "+AllVar.SjkQz()+@"CallalorWzlm lm
                    left join "+AllVar.SjkQz()+@"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorYymx=1 and lm.CallalorYn='y' and lm.CallalorLb>0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
                    union
                    select 
                     --'Allow:'+zz.CallalorSsMl+'default.aspx/did'+CONVERT(varchar,lm.CallalorId) loc
                     'default.aspx?did='+CONVERT(varchar,lm.CallalorId) loc
                    from " + AllVar.SjkQz() + @"CallalorWzlr lm
                    left join "+AllVar.SjkQz()+@"CallalorBeltedor zz on zz.CallalorWxUser='y'
                    where lm.CallalorLmh>0 and lm.CallalorYn='y'
                    )abc order by NEWID()
                    "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                            break;
                    }
                    ps = AldaRaData.GetDataTable(sql);
                    string[] robotsLines;
                    robotsLines = Array.ConvertAll(ps.Rows.Cast<DataRow>().ToArray(), (DataRow dr) =>
                    {
                        // Writes Allow lines that carry the path from SetUrlValue with no
                        // CallalorJym host, since robots rules match paths.
                        return "Allow:" + AldaRaGetSub.SetUrlValue(Gh.GhCallalorBeltedor.CallalorSsMl + dr["loc"].ToString(), Gh, "");
                    });
                    r = "User-Agent:*\r\nDisallow: " + Gh.GhCallalorBeltedor.CallalorSsMl + "admin/*/ \r\n" + string.Join("\n", robotsLines);
                    AldaRaFile.AldaRaCreateTxtFile(Gh.GhCallalorBeltedor.CallalorSsMl + "robots.txt", r, "UTF-8");
                    r = "生成成功，访问地址：<a href='" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "robots.txt' target='_blank'>查看</a>";
                    break;
                // Produces an HTML link list for any other CallalorType. Each query also returns
                // CallalorMc as name to use as the link text.
                default:
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Has no leading cap in the "3" query. Only the Sqlite-tagged fragment
                            // after order by limits the rows.
                            sql = @"
select loc,name from
(
select 
 'default.aspx?dyj='||cast(lm.CallalorId as text) loc
 ,lm.CallalorMc name
from " + AllVar.SjkQz() + @"CallalorWzlm lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser = 'y'
where lm.CallalorYymx = 1 and lm.CallalorYn = 'y' and lm.CallalorLb = 0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
union
select
 'default.aspx?dej=' || cast(lm.CallalorId as text) loc
 ,lm.CallalorMc name
from " + AllVar.SjkQz() + @"CallalorWzlm lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser = 'y'
where lm.CallalorYymx = 1 and lm.CallalorYn = 'y' and lm.CallalorLb > 0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
union
select
 'default.aspx?did=' || cast(lm.CallalorId as text) loc
 ,lm.CallalorMc name
from " + AllVar.SjkQz() + @"CallalorWzlr lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser = 'y'
where lm.CallalorLmh > 0 and lm.CallalorYn = 'y'
)abc order by Random()
" + TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.Sqlite,1);
                            break;
                        default:
                            // Places only the SqlServer-tagged cap after select in the SQL Server
                            // query, with nothing after order by.
                            sql = @"
select "+TalraRa.HdhSqlAcsFun.HdhGetPageTopRecord(1000,1, BeltedorEnum.BeltedorMainEnum.BeltedorDataType.SqlServer,1)+@" loc,name from
(
select 
 --'<a href=""'+zz.CallalorJym+zz.CallalorSsMl+'default.aspx/dyj'+CONVERT(varchar,lm.CallalorId)+'"">'+CallalorMc+'</a><br>' loc
 'default.aspx?dyj='+CONVERT(varchar,lm.CallalorId) loc
 ,lm.CallalorMc name
from " + AllVar.SjkQz() + @"CallalorWzlm lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser = 'y'
where lm.CallalorYymx = 1 and lm.CallalorYn = 'y' and lm.CallalorLb = 0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
union
select
 --'<a href=""' + zz.CallalorJym + zz.CallalorSsMl + 'default.aspx/dej' + CONVERT(varchar, lm.CallalorId) + '""> ' + CallalorMc + '</a><br>' loc
 'default.aspx?dej=' + CONVERT(varchar, lm.CallalorId) loc
 ,lm.CallalorMc name
from " + AllVar.SjkQz() + @"CallalorWzlm lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser = 'y'
where lm.CallalorYymx = 1 and lm.CallalorYn = 'y' and lm.CallalorLb > 0 and (lm.CallalorUrl='' or lm.CallalorUrl is null)
union
select
 --top 2000
 --'<a href=""' + zz.CallalorJym + zz.CallalorSsMl + 'default.aspx/did' + CONVERT(varchar, lm.CallalorId) + '""> ' + CallalorMc + '</a><br>' loc
 'default.aspx?did=' + CONVERT(varchar, lm.CallalorId) loc
 ,lm.CallalorMc name
from " + AllVar.SjkQz() + @"CallalorWzlr lm
left join " + AllVar.SjkQz() + @"CallalorBeltedor zz on zz.CallalorWxUser = 'y'
where lm.CallalorLmh > 0 and lm.CallalorYn = 'y'
)abc order by NewId()
";
                            break;
                    }
                    ps = AldaRaData.GetDataTable(sql);
                    string[] htmlLinks;
                    htmlLinks = Array.ConvertAll(ps.Rows.Cast<DataRow>().ToArray(), (DataRow dr) =>
                    {
                        // Builds each entry as an anchor whose href is CallalorJym plus the
                        // SetUrlValue result and whose text is the stored name, followed by <br>.
                        // Entries are then joined with \n into sitemap.html.
                        return "<a href=\"" + Gh.GhCallalorBeltedor.CallalorJym  + AldaRaGetSub.SetUrlValue(Gh.GhCallalorBeltedor.CallalorSsMl + dr["loc"].ToString(), Gh, "") + "\">" + dr["name"].ToString() + "</a><br>";
                    });
                    r = string.Join("\n", htmlLinks);
                    AldaRaFile.AldaRaCreateTxtFile(Gh.GhCallalorBeltedor.CallalorSsMl + "sitemap.html", r, "UTF-8");
                    r = "生成成功，访问地址：<a href='" + Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + "sitemap.html' target='_blank'>查看</a>";
                    break;
            }


            return r;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a single-quoted SQL literal. Example:
        /// "a'b" becomes "a''b". Null stays null, and string concatenation then inserts nothing,
        /// which leaves an empty literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static bool IsSqlName(string name)
        {
            // Accepts only non-empty names made of letters, digits and underscores.
            // char.IsLetterOrDigit counts any Unicode letter or digit, not just ASCII. Null or
            // empty input returns false, which makes CreateSitemap fall back to its default
            // column.
            return !string.IsNullOrEmpty(name) && name.All(c => char.IsLetterOrDigit(c) || c == '_');
        }



        //**标识类别管理**
        public string TyflTypeAdmin(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // Builds a settings table followed by its save script, one row per CallalorXtflsz
            // record in descending CallalorFlbl order.
            StringBuilder html = new StringBuilder();

            // Reuses one entity for every row, and getDataRow refills it before its fields are
            // read.
            HdhEnCallalorXtflsz E = new HdhEnCallalorXtflsz();
            string sql = "select * from " + AllVar.SjkQz() + "CallalorXtflsz order by CallalorFlbl desc";
            StringBuilder f = new StringBuilder();
            using (DataTable dt = AldaRaData.GetDataTable(sql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    E.getDataRow(dr);
                    // Gives the text input the id CallalorFlbl, which is how the script finds it.
                    // The button passes three things to hdhToSave: that key, CallalorFlmc for the
                    // confirmation prompt, and CallalorSsMl as the base of the service URL.
                    f.Append("\r\n                    <tr>\r\n                    <td class='xhx' width='120' ><b>" + E.CallalorFlmc + ":</b></td>\r\n                    <td  ><input type='text' id='" + E.CallalorFlbl + "' class='layui-input' value='" + E.CallalorFlz + "'></td>\r\n                    <td width='124' ><input type='button' value='修改提交' onclick=\"hdhToSave('" + E.CallalorFlbl + "','" + E.CallalorFlmc + "','" + Gh.GhCallalorBeltedor.CallalorSsMl + "')\" class='layui-btn layui-btn-normal'></td>\r\n                    </tr>\r\n                    ");
                }
            }

            // Wraps the collected rows in one table. An empty CallalorXtflsz yields a table with
            // no rows.
            html.Append("<table border='0' class='layui-form layui-table layui-table hdhtable98' cellpadding='0' cellspacing='0'>" + f + "</table>");

            // After confirmation, the script reads the input by its id. It posts CallalorFlbl and
            // CallalorFlz form-encoded to {ml}webservice/hdhcommondata.asmx/SaveTypeValue and
            // expects JSON with result and status. It shows result in a layer alert, and when
            // status is 'false' it reloads the page, which re-renders the stored values. It relies
            // on jQuery's $ and layui's layer being present on the host page.
            html.Append(@"
<script>
function hdhToSave(CallalorFlbl,blmc,ml){
 if(confirm('确定修改“'+blmc+'”的值么？')){
  CallalorFlz=$('#'+CallalorFlbl).val();
  $.ajax({
    type:'post',
    url:ml+'webservice/hdhcommondata.asmx/SaveTypeValue',
    dataType:'json',
    contentType: 'application/x-www-form-urlencoded; charset=utf-8',
    data:{
     CallalorFlbl:CallalorFlbl //自动编号
     ,CallalorFlz:CallalorFlz //所属客户
    },
    success:function(result){
     layer.alert(result.result,function(index){
      if(result.status=='false'){
       location.reload();
      }
     layer.close(index);
     });
    }
  })
 }
}
</script>
            ");



            return html.ToString();
        }


        public string AuditRecord(GetBeltedor Gh)
        {
            // Renders the review history as a table. The entity is used both to read the filter
            // from the request and, afterwards, as the row buffer.
            TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorShjl HEDS = new TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorShjl();
            // Must run before swhere is built, because CallalorShmk and CallalorSsid are read from
            // HEDS right after.
            HEDS.requestValue();

            StringBuilder html = new StringBuilder();
            StringBuilder ahtml = new StringBuilder();
            // Places both values unquoted, so they are compared as numbers or expressions. getSql
            // receives this where clause together with Gh to build the full query.
            string swhere = " where CallalorShmk="+HEDS.CallalorShmk+" and CallalorSsid="+HEDS.CallalorSsid;
            using (DataTable dt = AldaRaData.GetDataTable(TalraRa.PrivaNix.BeltedorCrm.BeltedorEnCallalorShjl.getSql(Gh,swhere)))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    HEDS.getDataRow(dr);
                    // Adds one tr per record, with cells in the same order as the header: time,
                    // status before and after review, reviewer name, phone, and note. Every row
                    // carries the id hdhtr1.
                    ahtml.Append(@"
                            <tr id='hdhtr1'>
                            <td>"+HEDS.CallalorShsj+@"</td>
                            <td>"+HEDS.CallalorSqzt+@"</td>
                            <td>"+HEDS.CallalorShzt+@"</td>
                            <td>"+HEDS.CallalorShrxm+@"</td>
                            <td>"+HEDS.CallalorShrdh+@"</td>
                            <td>"+HEDS.CallalorShsm+"</td>"+@"
                            </tr>
                            ");
                }
            }

            // Puts the collected rows into tbody hdhbody. No records leaves an empty body under
            // the header. The title block inside the HTML comment does not render, and the four
            // middle columns are fixed at 10% width.
            html.Append(@"
        <div class='layui-row info'>
<!--
            <p class='title'>
            <a>导入产品</a>
            <a>新录其它</a>
            </p>
-->
            <table class='layui-table hdhtable98'>
                <colgroup>
                    <col align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col align='center'>
                </colgroup>
                <thead>
                    <tr>
                        <th>操作时间</th>
                        <th>审前状态</th>
                        <th>审后状态</th>
                        <th>审核人</th>
                        <th>手机号码</th>
                        <th>审核说明</th>
                    </tr>
                </thead>
                <tbody id='hdhbody'>" + ahtml.ToString() + @"</tbody>
            </table>
        </div>

                    ");

            return html.ToString();
        }
    }
}
