/*
 * Builds one HTML string that holds dashboard panels for the modules listed in CallalorWzlm rows
 * with CallalorYymx=2. The method first reads those rows twice: once into a code-to-title
 * dictionary and once as a pipe-joined list of codes. It then walks seven module codes in a fixed
 * order and renders a panel only when the code is in that list. Four panels show summary count
 * cards and a twelve-month line chart, and three show a table of recent records. Gh.AldaRaDataType
 * picks SQLite-style SQL for "3" and SQL Server-style SQL otherwise. Every piece is appended to
 * one StringBuilder, after a single require.js setup, so that the chart scripts can load echarts.
 */
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using TalraRa.PrivaNix.BeltedorCrm;
using TalraRa.PrivaNix.HdhCrm;
using AldaRaSub;
using FennoNor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BrimeRix.BeltedorAdmin
{
    /// <summary>
    /// Has no fields and keeps no state between calls. All work happens inside BeltedorIndexMain,
    /// so each call starts from empty builders and a fresh dictionary.
    /// </summary>
    public class BeltedorIndex
    {
        /// <summary>
        /// Turns any value into HTML-encoded text for a table cell. Convert.ToString gives an empty
        /// string for null, so null cells render as empty cells. Characters such as &lt; and &amp;
        /// come out as entities, so they show as text and do not open tags. A maintainer adding a
        /// text column should route it through here like the existing text cells.
        /// </summary>
        private static string HtmlText(object value)
        {
            return System.Net.WebUtility.HtmlEncode(Convert.ToString(value));
        }
        /// <summary>
        /// Returns the dashboard markup for the context in Gh. Gh supplies the database kind
        /// (AldaRaDataType), the static root path (GhCallalorBeltedor.CallalorSsMl) and whatever
        /// HdhSqlAcsFun.HdhGetDateString needs to build its date expression. The result is an empty
        /// string when no module row matches. Otherwise it is the concatenation of the panels whose
        /// codes appear in the module list, in the fixed order customer, follow, signorder,
        /// signbill, service, contract, finance.
        /// </summary>
        public string BeltedorIndexMain(GetBeltedor Gh)
        {
            string sql, id;
            // Collects the whole output. Nothing is written to it before the module-list check, so
            // an empty list yields "".
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            // Maps a module code (CallalorMs) to its display title (CallalorMc). Each panel header
            // and each eye-link reads its title from here with dic[id].
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Grouping by CallalorMs gives one row per code, and max(CallalorMc) picks one title
            // when several rows share a code. For example, two rows with code "customer" and
            // titles "A" and "B" collapse to one row titled "B". The filter CallalorMs<>'' drops
            // empty codes and also null ones, since a comparison with null is not true.
            sql = "select CallalorMs,max(CallalorMc) CallalorMc from " + AllVar.SjkQz() + "CallalorWzlm where CallalorYymx=2 and CallalorMs<>'' group by CallalorMs";
            using (DataTable dt = AldaRaData.GetDataTable(sql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The group by above returns each code once, so Add meets each key once here.
                    dic.Add(AldaRaFun.AldaRaObjectToString(dr["CallalorMs"]), AldaRaFun.AldaRaObjectToString(dr["CallalorMc"]));
                }

            }

            // "3" selects SQLite syntax: GROUP_CONCAT, ||, substr and date('now', ...). Any other
            // value falls to the SQL Server syntax: stuff ... for xml path, + on strings, CONVERT
            // and datename. The same split recurs before every query below, so a change to one
            // query needs the matching change in its twin.
            switch (Gh.AldaRaDataType)
            {
                case "3":
                    // GROUP_CONCAT joins the codes with commas by default, and Replace turns those
                    // commas into pipes. The result has the same "code|code|code" shape as the SQL
                    // Server branch.
                    sql = @"
                                select 
                                (
                                select 
                                Replace(GROUP_CONCAT(cast(CallalorMs as text)),',','|')
                                from " + AllVar.SjkQz() + "CallalorWzlm" + @"
                                where CallalorYymx=2 and CallalorMs<>'' 
                                ) hdhcmsdata";
                    break;
                default:
                    // The inner select emits "|code" per row and for xml path('') joins them into
                    // one string. stuff(...,1,1,'') then deletes the first character. For example,
                    // rows customer and follow give "|customer|follow", which becomes
                    // "customer|follow".
                    sql = @"select stuff((select '|'+CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm" + @" 
                    where CallalorYymx=2 and CallalorMs<>'' for xml path('')),1,1,'') hdhcmsdata";
                    break;
            }

            // Both list queries use the same where clause as the dictionary query. That is what
            // lets every code found in this list be looked up with dic[id] below.
            string wzlmlb = AldaRaData.GetFieldValue(sql, "hdhcmsdata");
            // With no listed module, nothing is appended and the method returns an empty string.
            // That includes the require.js setup.
            if (wzlmlb.Trim().Length > 0)
            {
                // tab.Contains compares whole elements, so a section opens only on an exact code
                // match. "customer" does not match "customers" or "customer " with a trailing
                // space.
                string[] tab = wzlmlb.Split('|');
                // The trend charts below load echarts through this AMD loader.
                stb.Append("<script src='" + Gh.GhCallalorBeltedor.CallalorSsMl + "js/require.js'></script><script>require.config({ paths: { echarts: '" + Gh.GhCallalorBeltedor.CallalorSsMl + "js/echarts.min' } });</script>");
                // The order of the sections comes from the sequence of these id assignments, not
                // from the order of rows in CallalorWzlm. The id variable is reassigned before
                // each section, and the chart blocks of service and finance also build their
                // element ids from it.
                id = "customer";
                if (tab.Contains(id))
                {
                    // Each panel opens with HdhStruct.AdminRightTop, given the title and an eye
                    // icon, then AdminRightL. The icon calls parent.aldaRaOpenIframes with the
                    // title, a width, and hdhoa.aspx?CallalorDalvobex=<code>, so the full module
                    // page opens in an iframe of the parent window. AdminRightR and AdminRightFot
                    // close the panel at the end of the section.
                    stb.Append(HdhStruct.AdminRightTop(dic[id], "<a onclick=\"parent.aldaRaOpenIframes('" + dic[id] + "','92%;','hdhoa.aspx?CallalorDalvobex=" + id + "','modelLable','" + id + "index','hdhztl','hdhtckall')\" class='fa fa-eye'></a>")
                   + HdhStruct.AdminRightL());
                    // Chooses the card query dialect for customer records in CallalorKhxx.
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // The innermost select gives one row per record with 0/1 flags for
                            // today, week, month, this year and last year, plus the constant id 1.
                            // Because every row has id 1, group by Id folds the table into one row
                            // of sums. COUNT(CallalorKhid) counts the records whose CallalorKhid
                            // is not null. The outer select joins six "count|label|colour" pieces
                            // with commas. The week flag compares against a date SQLite computes
                            // from its own local clock: on a Wednesday, 'weekday 1' moves forward
                            // five days to the next Monday, and '-7 day' lands on the Monday two
                            // days earlier.
                            sql = @"
                            select (cast(thiscount as text) || '|客户总数|blue,' || Cast(thistoday as text) || '|今日录入|red,' || Cast(thisweek as text) || '|本周录入|yellow,' || Cast(thismonth as Text) || '|本月录入|blue,' || cast(thisyear as text) || '|本年录入|red,' || cast(lastyear as text) || '|去年录入|yellow') hdhdata  from(
                            select id, COUNT(CallalorKhid) thiscount,SUM(thistoday) thistoday,SUM(thisweek) thisweek,SUM(thismonth) thismonth,SUM(thisyear) thisyear,SUM(lastyear) lastyear from(
                            select 1 id, CallalorKhid
                            ,case when substr(cast(CallalorLrsj as text),1,10)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,10) then 1 else 0 end thistoday
                            ,case when substr(cast(CallalorLrsj as text),1,10)>=date('now', 'localtime', 'weekday 1', '-7 day', 'start of day') then 1 else 0 end thisweek
                            ,case when substr(cast(CallalorLrsj as text),1,7)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,7) then 1 else 0 end thismonth
                            ,case when substr(CallalorLrsj,1,4)=substr(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @",1,4) then 1 else 0 end thisyear
                            ,case when substr(CallalorLrsj,1,4)=substr(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @",1,4)-1 then 1 else 0 end lastyear
                            from " + AllVar.SjkQz() + "CallalorKhxx" + @"
                            )aldara
                            group by Id
                            )aldara
                            ";
                            break;
                        default:
                            // Style 120 formats a date as yyyy-mm-dd hh:mi:ss. varchar(10)
                            // therefore keeps the day and varchar(7) keeps the year and month,
                            // which the today and month flags compare. The week flag compares only
                            // the week-of-year number that datename(week, ...) returns. The year
                            // flags compare year() with the year of the HdhGetDateString
                            // expression, or that year minus one.
                            sql = @"
                            select (CONVERT(varchar,thiscount)+'|客户总数|blue,'+CONVERT(varchar,thistoday)+'|今日录入|red,'+CONVERT(varchar,thisweek)+'|本周录入|yellow,'+CONVERT(varchar,thismonth)+'|本月录入|blue,'+CONVERT(varchar,thisyear)+'|本年录入|red,'+CONVERT(varchar,lastyear)+'|去年录入|yellow') hdhdata  from(
                            select id, COUNT(CallalorKhid) thiscount,SUM(thistoday) thistoday,SUM(thisweek) thisweek,SUM(thismonth) thismonth,SUM(thisyear) thisyear,SUM(lastyear) lastyear from(
                            select 1 id, CallalorKhid
                            ,case when convert(varchar(10),CallalorLrsj,120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) then 1 else 0 end thistoday
                            ,case when datename(week,CallalorLrsj)=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + @") then 1 else 0 end thisweek 
                            ,case when convert(varchar(7),CallalorLrsj,120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) then 1 else 0 end thismonth
                            ,case when year(CallalorLrsj)=year(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @") then 1 else 0 end thisyear
                            ,case when year(CallalorLrsj)=year(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @")-1 then 1 else 0 end lastyear
                            from " + AllVar.SjkQz() + "CallalorKhxx" + @"
                            )aldara
                            group by Id
                            )aldara
                            ";
                            break;
                    }
                    // Reads the single concatenated value from column hdhdata.
                    string thiscountsql = AldaRaData.GetFieldValue(sql, "hdhdata");
                    // The cards render only when the value is longer than three characters, so an
                    // empty or near-empty result adds no card block.
                    if (thiscountsql.Trim().Length > 3)
                    {
                        stb.Append(@"
                        <div class='layui-bg-gray' style='padding: 10px;'>
                        <div class='layui-row layui-col-space16'>
                        ");
                        // Labels and colours contain no comma, so splitting on ',' gives the six
                        // pieces. Splitting a piece on '|' then gives count, label and colour at
                        // indexes 0, 1 and 2. For example, "40|客户总数|blue" renders a card with the
                        // icon class "fa fa-user-circle-o blue", the label 客户总数 and the bold
                        // number 40.
                        string[] thiscountarr = thiscountsql.Split(',');
                        // Six pieces at layui-col-md2 each fill the twelve grid columns of one
                        // layui row.
                        for (int i = 0; i < thiscountarr.Length; i++)
                        {
                            stb.Append(@"
                        <div class='layui-col-md2'>
                          <div class='layui-panel' style='height: 120px;'>
                        <div class='l'>
                        <i class='fa fa-user-circle-o " + thiscountarr[i].Split('|')[2] + @"'></i>
                        <span class='bt'>" + thiscountarr[i].Split('|')[1] + @"</span>
                        </div>
                        <div class='r'>
                        <span class='bt'>总数</span>
                        <b>" + thiscountarr[i].Split('|')[0] + @"</b>
                        </div>
                        </div>   
                        </div>
                        ");
                        }

                        // Closes the layui-row and layui-bg-gray divs opened just before the loop.
                        stb.Append(@"
                        </div> 
                        </div>
                        ");
                    }


                    //客户走势图

                    System.Text.StringBuilder stbkhcreate = new System.Text.StringBuilder();
                    // stbkhcreate holds the select expression that joins the monthly sums, and
                    // stbkhczd holds the column list that defines them. Both are filled in the
                    // same loop pass, so month i in one always names the column aldara i made in
                    // the other.
                    System.Text.StringBuilder stbkhczd = new System.Text.StringBuilder();
                    // Month labels use the web server's clock year. The row filter further down
                    // uses the date expression from BeltedorGetDateString. Both must point at the
                    // same year for the labels to match the counted rows.
                    string yearkh = DateTime.Now.ToString("yyyy");
                    // Builds twelve flag columns aldara01..aldara12 and one concatenation of their
                    // sums. The result reads like "2024-01,5|2024-02,0|...|2024-12,7".
                    for (int i = 1; i <= 12; i++)
                    {
                        // Each month appends one piece to both builders, in the dialect chosen by
                        // AldaRaDataType.
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // Months are zero-padded to match the 'yyyy-mm' text that the
                                // column produces. Only the first piece opens with a quote; later
                                // pieces add "||'|" to join on.
                                stbkhcreate.Append((i > 1 ? "||'|" : "'") + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ",'||cast(SUM(aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ") as text)");
                                // The flag compares the first seven characters of CallalorLrsj
                                // with the literal 'yyyy-mm'. A record counts only if its text
                                // form starts in that shape.
                                stbkhczd.Append(",case when substr(CallalorLrsj,1,7)='" + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "' then 1 else 0 end aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "");
                                break;
                            default:
                                // The same piece in SQL Server form, with + for joining and
                                // CONVERT(varchar, SUM()) to turn each sum into text. For i=1 it
                                // appends "'yyyy-01,'+CONVERT(varchar,SUM(aldara01))". For i=2 it
                                // appends "+'|yyyy-02,'+CONVERT(varchar,SUM(aldara02))".
                                stbkhcreate.Append((i > 1 ? "+'|" : "'") + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ",'+CONVERT(varchar,SUM(aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "))");
                                // CONVERT(varchar(7), CallalorLrsj, 120) yields 'yyyy-mm', which
                                // matches the zero-padded month literal.
                                stbkhczd.Append(",case when CONVERT(varchar(7),CallalorLrsj,120)='" + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "' then 1 else 0 end aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "");
                                break;
                        }

                    }

                    // The inner select keeps this year's records and adds the constant hdhcmsyear,
                    // so group by hdhcmsyear yields one row of twelve sums. The outer select wraps
                    // that in a scalar subquery. The statement then returns one row even when no
                    // record matches, and the value in that row is null.
                    sql = @"
                    select 
                    (
                    select (" + stbkhcreate + @") hdhcmsfield
                    from(
                    select 
                    '" + yearkh + @"' hdhcmsyear
                    " + stbkhczd + @"
                    from " + AllVar.SjkQz() + "CallalorKhxx" + " where " + @"
                    " + (Gh.AldaRaDataType.Equals("3") ? @"
                     substr(cast(CallalorLrsj as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4)
                   " : @"
                    YEAR(CallalorLrsj)=YEAR(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @")
                    ") + @"
                    )aldara
                    group by hdhcmsyear
                    )hdhcmsfield
                    ";

                    // A full result has twelve "yyyy-mm,n" pieces. When the value holds no pipe,
                    // the split gives one element and the chart is skipped.
                    string[] khzsvalue = AldaRaData.GetFieldValue(sql, "hdhcmsfield").Split('|');
                    string xAxisData = "", data = "";
                    // Requiring more than one piece keeps an empty or null result from producing a
                    // chart.
                    if (khzsvalue.Length > 1)
                    {
                        for (int i = 0; i < khzsvalue.Length; i++)
                        {
                            // Each piece splits on ',' into its month label and its number. The
                            // label is quoted as a JavaScript string, and the number is left bare
                            // so echarts reads it as a value.
                            xAxisData += ",'" + khzsvalue[i].Split(',')[0] + "'";
                            data += "," + khzsvalue[i].Split(',')[1];
                        }
                        // Both strings start with a comma from the first pass, and Remove(0, 1)
                        // drops it. For example, the pieces "yyyy-01,3" and "yyyy-02,0" end as
                        // "'yyyy-01','yyyy-02'" and "3,0".
                        xAxisData = xAxisData.Remove(0, 1);
                        data = data.Remove(0, 1);

                        // The chart mounts on the element with id 'main'. The signorder, service
                        // and finance charts use mainqd, mainservice and mainfinance. Keep these
                        // ids distinct: document.getElementById returns the first match, and two
                        // panels sharing an id would draw into one element. The require call waits
                        // for the echarts module configured at the top before it initialises.
                        stb.Append(@"
                        <div id='main' style='width: 100%;height:400px;'></div>
                        <script>
                        require(['echarts'], function (echarts) {
                            var chart = echarts.init(document.getElementById('main'));
                            var xAxisData = [" + xAxisData + @"];
                            var data = [" + data + @"];
                            //for (var i = 0; i < 10; i++) {
                            //    xAxisData.push('类目' + i);
                            //    data.push(0);
                            //}
                            chart.setOption({
                                tooltip: {
                                    trigger: 'axis',
                                    axisPointer: {
                                        type: 'line'
                                    }
                                },
                                xAxis: {
                                    data: xAxisData
                                },
                                yAxis: {
                                    splitArea: {
                                        show: true
                                    }
                                },
                                series: [{
                                    name: '客户录入数量',
                                    type: 'line',
                                    symbol: 'circle',
                                    symbolSize: 10,
                                    data: data
                                }]
                            });
                        });
                        </script>
                        ");
                    }

                    // Closes the customer panel, matching the AdminRightTop and AdminRightL
                    // written at its start.
                    stb.Append(HdhStruct.AdminRightR() + HdhStruct.AdminRightFot("divover","0px"));
                }
                // The follow panel lists recent follow-up records in a table. It has no cards or
                // chart.
                id = "follow";
                if (tab.Contains(id))
                {
                    // The rows are built here first because the panel frame, header and tbody are
                    // written in one Append below that inserts stbbuf whole.
                    System.Text.StringBuilder stbbuf = new System.Text.StringBuilder();
                    // One entity object serves every row. It is loaded again from each DataRow
                    // before its fields are read.
                    HdhEnCallalorKhgd crmkhgd = new HdhEnCallalorKhgd();
                    // Takes the ten newest follow-ups by descending CallalorGdid. The same helper
                    // supplies both a prefix and a suffix (Top and Bottm), so the row limit can
                    // sit where each database expects it.
                    sql = @"select " + HdhSqlAcsFun.HdhGetPageTopRecord(10, 1, BeltedorMainEnum.BeltedorDataType.Top, 1) + @" * from (" + HdhEnCallalorKhgd.getSql(Gh, "") + @")aldara order by CallalorGdid desc" + HdhSqlAcsFun.HdhGetPageTopRecord(10, 1, BeltedorMainEnum.BeltedorDataType.Bottm, 1);

                    // The using block disposes the DataTable once the rows have been turned into
                    // HTML.
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // getDataRow must run before the fields are read. Otherwise the cells
                            // would show the previous row's values.
                            crmkhgd.getDataRow(dr);
                            // The six cells are customer, salesperson, follow-up time, follow-up
                            // method, next follow-up and remark. Each goes through HtmlText, so
                            // stored text cannot add markup to the page.
                            stbbuf.Append(@"
                                <tr>
                                 <td>" + HtmlText(crmkhgd.CallalorKhmc) + @"</td>
                                 <td>" + HtmlText(crmkhgd.CallalorYwyxm) + @"</td>
                                 <td>" + HtmlText(crmkhgd.CallalorGjsj) + @"</td>
                                 <td>" + HtmlText(crmkhgd.CallalorGdfsm) + @"</td>
                                 <td>" + HtmlText(crmkhgd.CallalorXcgjsj) + @"</td>
                                 <td>" + HtmlText(crmkhgd.CallalorBjsm) + @"</td>
                                </tr>
                            ");
                        }
                    }

                    // The colgroup widths of 20, 10, 15, 10 and 15 percent leave the rest for the
                    // sixth column. The header order must stay in step with the cell order built
                    // above, or the values land under the wrong headings.
                    stb.Append(HdhStruct.AdminRightTop(dic[id], "<a onclick=\"parent.aldaRaOpenIframes('" + dic[id] + "','92%;','hdhoa.aspx?CallalorDalvobex=" + id + "','modelLable','" + id + "index','hdhztl','hdhtckall')\" class='fa fa-eye'></a>")
                    + HdhStruct.AdminRightL() + @"
                    <div class='layui-row layui-col-space15'>
                    <table class='layui-table hdhtable98'>
                    <colgroup>
                    <col width='20%' align='center'>
                    <col width='10%' align='center'>
                    <col width='15%' align='center'>
                    <col width='10%' align='center'>
                    <col width='15%' align='center'>
                    <col align='center'>
                    </colgroup>
                    <thead>
                    <tr>
                        <th>客户名称</th>
                        <th>跟进人</th>
                        <th>跟进时间</th>
                        <th>跟单方式</th>
                        <th>下次跟进</th>
                        <th>跟进说明</th>
                    </tr>
                    </thead>
                     <tbody>" + stbbuf + @"</tbody>
                    </table>

                    </div>
                    " + HdhStruct.AdminRightR() + HdhStruct.AdminRightFot("divover","0px"));


                }

                // The signorder panel shows order-count cards and a monthly chart, both taken from
                // CallalorKhqd.
                id = "signorder";
                if (tab.Contains(id))
                {
                    // The same header and eye-link as the other panels, with the signorder code
                    // and title.
                    stb.Append(HdhStruct.AdminRightTop(dic[id], "<a onclick=\"parent.aldaRaOpenIframes('" + dic[id] + "','92%;','hdhoa.aspx?CallalorDalvobex=" + id + "','modelLable','" + id + "index','hdhztl','hdhtckall')\" class='fa fa-eye'></a>")
                       + HdhStruct.AdminRightL());
                    // Chooses the dialect for the sign-order card query.
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Same "count|label|colour" format as the customer cards, but counted
                            // on the order date CallalorXdrq in CallalorKhqd.
                            sql = @"
                            select (cast(thiscount as text) || '|签单总数|blue,' || cast(thistoday as text) || '|今日签单|red,' || Cast(thisweek as text) || '|本周签单|yellow,' || Cast(thismonth as text) || '|本月签单|blue,' || Cast(thisyear as text) || '|本年签单|red,' || Cast(lastyear as text) || '|去年签单|yellow') hdhdata  from(
                            select id, COUNT(CallalorKhid) thiscount,SUM(thistoday) thistoday,SUM(thisweek) thisweek,SUM(thismonth) thismonth,SUM(thisyear) thisyear,SUM(lastyear) lastyear from(
                            select 1 id, CallalorKhid
                            ,case when substr(cast(CallalorXdrq as text),1,10)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,10) then 1 else 0 end thistoday
                            ,case when substr(cast(CallalorXdrq as text),1,10)>=date('now', 'localtime', 'weekday 1', '-7 day', 'start of day') then 1 else 0 end thisweek
                            ,case when substr(cast(CallalorXdrq as text),1,7)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,7) then 1 else 0 end thismonth
                            ,case when substr(cast(CallalorXdrq as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4) then 1 else 0 end thisyear
                            ,case when  substr(cast(CallalorXdrq as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4)-1 then 1 else 0 end lastyear
                            from " + AllVar.SjkQz() + "CallalorKhqd" + @"
                            )aldara
                            group by Id
                            )aldara
                            ";
                            break;
                        default:
                            // The SQL Server form of the same count query, with every date flag
                            // read from CallalorXdrq.
                            sql = @"
                            select (CONVERT(varchar,thiscount)+'|签单总数|blue,'+CONVERT(varchar,thistoday)+'|今日签单|red,'+CONVERT(varchar,thisweek)+'|本周签单|yellow,'+CONVERT(varchar,thismonth)+'|本月签单|blue,'+CONVERT(varchar,thisyear)+'|本年签单|red,'+CONVERT(varchar,lastyear)+'|去年签单|yellow') hdhdata  from(
                            select id, COUNT(CallalorKhid) thiscount,SUM(thistoday) thistoday,SUM(thisweek) thisweek,SUM(thismonth) thismonth,SUM(thisyear) thisyear,SUM(lastyear) lastyear from(
                            select 1 id, CallalorKhid
                            ,case when convert(varchar(10),CallalorXdrq,120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) then 1 else 0 end thistoday
                            ,case when datename(week,CallalorXdrq)=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + @") then 1 else 0 end thisweek 
                            ,case when convert(varchar(7),CallalorXdrq,120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) then 1 else 0 end thismonth
                            ,case when year(CallalorXdrq)=year(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @") then 1 else 0 end thisyear
                            ,case when year(CallalorXdrq)=year(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @")-1 then 1 else 0 end lastyear
                            from " + AllVar.SjkQz() + "CallalorKhqd" + @"
                            )aldara
                            group by Id
                            )aldara
                            ";
                            break;
                    }
                    // The cards render exactly as in the customer panel, so the
                    // "count|label|colour" format of both queries must keep the same three fields.
                    string thiscountsql = AldaRaData.GetFieldValue(sql, "hdhdata");
                    if (thiscountsql.Trim().Length > 3)
                    {
                        stb.Append(@"
                        <div class='layui-bg-gray' style='padding: 10px;'>
                        <div class='layui-row layui-col-space16'>
                        ");
                        // Each comma piece becomes one card, and its pipe fields fill the icon
                        // colour, the label and the count.
                        string[] thiscountarr = thiscountsql.Split(',');
                        for (int i = 0; i < thiscountarr.Length; i++)
                        {
                            stb.Append(@"
                        <div class='layui-col-md2'>
                          <div class='layui-panel' style='height: 120px;'>
                        <div class='l'>
                        <i class='fa fa-user-circle-o " + thiscountarr[i].Split('|')[2] + @"'></i>
                        <span class='bt'>" + thiscountarr[i].Split('|')[1] + @"</span>
                        </div>
                        <div class='r'>
                        <span class='bt'>总数</span>
                        <b>" + thiscountarr[i].Split('|')[0] + @"</b>
                        </div>
                        </div>   
                        </div>
                        ");
                        }

                        stb.Append(@"
                        </div> 
                        </div>
                        ");
                    }


                    //销售签单走势图

                    System.Text.StringBuilder stbkhcreate = new System.Text.StringBuilder();
                    System.Text.StringBuilder stbkhczd = new System.Text.StringBuilder();
                    // As in the customer chart, the label year comes from the server clock and the
                    // filter year from BeltedorGetDateString.
                    string yearkh = DateTime.Now.ToString("yyyy");
                    // Builds the monthly columns from CallalorXdrq in place of CallalorLrsj. The
                    // rest of the shape matches the customer chart.
                    for (int i = 1; i <= 12; i++)
                    {
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // The SQLite piece for month i, joined with || and turned into
                                // text with Cast.
                                stbkhcreate.Append((i > 1 ? "||'|" : "'") + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ",'||Cast(SUM(aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ") as text )");
                                stbkhczd.Append(",case when substr(cast(CallalorXdrq as text),1,7)='" + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "' then 1 else 0 end aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "");
                                break;
                            default:
                                stbkhcreate.Append((i > 1 ? "+'|" : "'") + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ",'+CONVERT(varchar,SUM(aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "))");
                                // The SQL Server flag, which compares the yyyy-mm form of
                                // CallalorXdrq with the padded month literal.
                                stbkhczd.Append(",case when CONVERT(varchar(7),CallalorXdrq,120)='" + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "' then 1 else 0 end aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "");
                                break;
                        }

                    }

                    // Filters CallalorKhqd to the year of the HdhGetDateString expression and
                    // folds the flags into one row of monthly counts.
                    sql = @"
                    select 
                    (
                    select (" + stbkhcreate + @") hdhcmsfield
                    from(
                    select 
                    '" + yearkh + @"' hdhcmsyear
                    " + stbkhczd + @"
                    from " + AllVar.SjkQz() + "CallalorKhqd" + " where " + @"
                    " + (Gh.AldaRaDataType.Equals("3") ? @"
                    substr(cast(CallalorXdrq as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4)
                    " : @"
                    YEAR(CallalorXdrq)=YEAR(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @")
                    ") + @"
                    )aldara
                    group by hdhcmsyear
                    )hdhcmsfield
                    ";

                    // Gives the same one-element result as the customer chart when no order
                    // matched, so the chart is skipped.
                    string[] khzsvalue = AldaRaData.GetFieldValue(sql, "hdhcmsfield").Split('|');
                    string xAxisData = "", data = "";
                    if (khzsvalue.Length > 1)
                    {
                        for (int i = 0; i < khzsvalue.Length; i++)
                        {
                            // Splits each "yyyy-mm,n" piece into its quoted month label and its
                            // bare number.
                            xAxisData += ",'" + khzsvalue[i].Split(',')[0] + "'";
                            data += "," + khzsvalue[i].Split(',')[1];
                        }
                        xAxisData = xAxisData.Remove(0, 1);
                        data = data.Remove(0, 1);

                        // The ids and variable names carry a qd suffix, mainqd and chartqd, so
                        // this chart does not attach to the customer chart's 'main' element on the
                        // same page.
                        stb.Append(@"
                        <div id='mainqd' style='width: 100%;height:400px;'></div>
                        <script>
                        require(['echarts'], function (echarts) {
                            var chartqd = echarts.init(document.getElementById('mainqd'));
                            var xAxisDataqd = [" + xAxisData + @"];
                            var dataqd = [" + data + @"];
                            chartqd.setOption({
                                tooltip: {
                                    trigger: 'axis',
                                    axisPointer: {
                                        type: 'line'
                                    }
                                },
                                xAxis: {
                                    data: xAxisDataqd
                                },
                                yAxis: {
                                    splitArea: {
                                        show: true
                                    }
                                },
                                series: [{
                                    name: '销售签单数',
                                    type: 'line',
                                    symbol: 'circle',
                                    symbolSize: 10,
                                    data: dataqd
                                }]
                            });
                        });
                      </script>
                      ");
                    }

                    // Closes the signorder panel.
                    stb.Append(HdhStruct.AdminRightR() + HdhStruct.AdminRightFot("divover", "0px"));
                }

                // The signbill panel lists recent order-item records. It has no cards or chart.
                id = "signbill";
                if (tab.Contains(id))
                {
                    System.Text.StringBuilder stbbuf = new System.Text.StringBuilder();
                    // The variable reuses the name crmkhgd from the follow panel, but it holds a
                    // BeltedorEnCallalorQdmx here. As before, one instance is loaded for each row.
                    BeltedorEnCallalorQdmx crmkhgd = new BeltedorEnCallalorQdmx();
                    // The ten newest order items, by descending CallalorMxid.
                    sql = @"select " + HdhSqlAcsFun.HdhGetPageTopRecord(10, 1, BeltedorMainEnum.BeltedorDataType.Top, 1) + @" * from (" + BeltedorEnCallalorQdmx.getSql(Gh, "") + @")aldara order by CallalorMxid desc" + HdhSqlAcsFun.HdhGetPageTopRecord(10, 1, BeltedorMainEnum.BeltedorDataType.Bottm, 1);

                    // Runs the newest-ten query and disposes the table after reading.
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            crmkhgd.getDataRow(dr);
                            // The cells are item, order project, customer, quantity, total amount
                            // and delivery date. Quantity and total amount are written with
                            // ToString, and the text fields go through HtmlText.
                            stbbuf.Append(@"
                                <tr>
                                 <td>" + HtmlText(crmkhgd.CallalorMxmc) + @"</td>
                                 <td>" + HtmlText(crmkhgd.CallalorQdxm) + @"</td>
                                 <td>" + HtmlText(crmkhgd.CallalorKhmc) + @"</td>
                                 <td>" + crmkhgd.CallalorGmsl.ToString() + @"</td>
                                 <td>" + crmkhgd.CallalorZje.ToString() + @"</td>
                                 <td>" + HtmlText(crmkhgd.CallalorJfrq) + @"</td>
                                </tr>
                            ");
                        }
                    }

                    // Unlike the follow panel, the header and the table are written in two
                    // Appends. The resulting order is the same.
                    stb.Append(HdhStruct.AdminRightTop(dic[id], "<a onclick=\"parent.aldaRaOpenIframes('" + dic[id] + "','92%;','hdhoa.aspx?CallalorDalvobex=" + id + "','modelLable','" + id + "index','hdhztl','hdhtckall')\" class='fa fa-eye'></a>")
                    + HdhStruct.AdminRightL());
                    // The six headers must stay in the same order as the six cells built in the
                    // loop above.
                    stb.Append(@"
                    <div class='layui-row layui-col-space15'>
                    <table class='layui-table hdhtable98'>
                    <colgroup>
                    <col width='20%' align='center'>
                    <col width='10%' align='center'>
                    <col width='15%' align='center'>
                    <col width='10%' align='center'>
                    <col width='15%' align='center'>
                    <col align='center'>
                    </colgroup>
                    <thead>
                    <tr>
                        <th>明细项目</th>
                        <th>签单项目</th>
                        <th>客户名称</th>
                        <th>购买数量</th>
                        <th>总金额</th>
                        <th>交付时间</th>
                    </tr>
                    </thead>
                     <tbody>" + stbbuf + @"</tbody>
                    </table>

                    </div>
                    " + HdhStruct.AdminRightR() + HdhStruct.AdminRightFot("divover","0px"));


                }


                // The service panel shows after-sales counts and a monthly chart from
                // CallalorKhsh.
                id = "service";
                if (tab.Contains(id))
                {
                    stb.Append(HdhStruct.AdminRightTop(dic[id], "<a onclick=\"parent.aldaRaOpenIframes('" + dic[id] + "','92%;','hdhoa.aspx?CallalorDalvobex=" + id + "','modelLable','" + id + "index','hdhztl','hdhtckall')\" class='fa fa-eye'></a>")
                       + HdhStruct.AdminRightL());
                    // Chooses the dialect for the after-sales card query, dated by CallalorLrsj.
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Same card format, counted on CallalorLrsj in CallalorKhsh.
                            sql = @"
                            select (cast(thiscount as text) || '|售后总数|blue,' || cast(thistoday as text) || '|今日售后|red,' || cast(thisweek as text) || '|本周售后|yellow,' || cast(thismonth as text) || '|本月售后|blue,' || cast(thisyear as text) || '|本年售后|red,' || cast(lastyear as text) || '|去年售后|yellow') hdhdata  from(
                            select id, COUNT(CallalorKhid) thiscount,SUM(thistoday) thistoday,SUM(thisweek) thisweek,SUM(thismonth) thismonth,SUM(thisyear) thisyear,SUM(lastyear) lastyear from(
                            select 1 id, CallalorKhid
                            ,case when substr(cast(CallalorLrsj as text),1,10)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,10) then 1 else 0 end thistoday
                            ,case when substr(cast(CallalorLrsj as text),1,10)>=date('now', 'localtime', 'weekday 1', '-7 day', 'start of day') then 1 else 0 end thisweek
                            ,case when substr(cast(CallalorLrsj as text),1,7)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,7) then 1 else 0 end thismonth
                            ,case when substr(cast(CallalorLrsj as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4) then 1 else 0 end thisyear
                            ,case when substr(cast(CallalorLrsj as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4)-1 then 1 else 0 end lastyear
                            from " + AllVar.SjkQz() + "CallalorKhsh" + @"
                            )aldara
                            group by Id
                            )aldara
                            ";
                            break;
                        default:
                            // The SQL Server variant over CallalorKhsh, with the same six flags as
                            // the customer query.
                            sql = @"
                            select (CONVERT(varchar,thiscount)+'|售后总数|blue,'+CONVERT(varchar,thistoday)+'|今日售后|red,'+CONVERT(varchar,thisweek)+'|本周售后|yellow,'+CONVERT(varchar,thismonth)+'|本月售后|blue,'+CONVERT(varchar,thisyear)+'|本年售后|red,'+CONVERT(varchar,lastyear)+'|去年售后|yellow') hdhdata  from(
                            select id, COUNT(CallalorKhid) thiscount,SUM(thistoday) thistoday,SUM(thisweek) thisweek,SUM(thismonth) thismonth,SUM(thisyear) thisyear,SUM(lastyear) lastyear from(
                            select 1 id, CallalorKhid
                            ,case when convert(varchar(10),CallalorLrsj,120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) then 1 else 0 end thistoday
                            ,case when datename(week,CallalorLrsj)=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + @") then 1 else 0 end thisweek 
                            ,case when convert(varchar(7),CallalorLrsj,120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) then 1 else 0 end thismonth
                            ,case when year(CallalorLrsj)=year(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @") then 1 else 0 end thisyear
                            ,case when year(CallalorLrsj)=year(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @")-1 then 1 else 0 end lastyear
                            from " + AllVar.SjkQz() + "CallalorKhsh" + @"
                            )aldara
                            group by Id
                            )aldara
                            ";
                            break;
                    }
                    // A result of three characters or fewer skips the cards.
                    string thiscountsql = AldaRaData.GetFieldValue(sql, "hdhdata");
                    if (thiscountsql.Trim().Length > 3)
                    {
                        stb.Append(@"
                        <div class='layui-bg-gray' style='padding: 10px;'>
                        <div class='layui-row layui-col-space16'>
                        ");
                        // Splitting on ',' and then '|' gives count, label and colour for each
                        // card.
                        string[] thiscountarr = thiscountsql.Split(',');
                        for (int i = 0; i < thiscountarr.Length; i++)
                        {
                            stb.Append(@"
                        <div class='layui-col-md2'>
                          <div class='layui-panel' style='height: 120px;'>
                        <div class='l'>
                        <i class='fa fa-user-circle-o " + thiscountarr[i].Split('|')[2] + @"'></i>
                        <span class='bt'>" + thiscountarr[i].Split('|')[1] + @"</span>
                        </div>
                        <div class='r'>
                        <span class='bt'>总数</span>
                        <b>" + thiscountarr[i].Split('|')[0] + @"</b>
                        </div>
                        </div>   
                        </div>
                        ");
                        }

                        stb.Append(@"
                        </div> 
                        </div>
                        ");
                    }


                    //售后走势图

                    System.Text.StringBuilder stbkhcreate = new System.Text.StringBuilder();
                    System.Text.StringBuilder stbkhczd = new System.Text.StringBuilder();
                    // The labels take the year from the web server clock, as in the other charts.
                    string yearkh = DateTime.Now.ToString("yyyy");
                    // Twelve passes build aldara01 to aldara12 for the after-sales records.
                    for (int i = 1; i <= 12; i++)
                    {
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // The SQLite piece for month i. The space after || does not change
                                // the expression.
                                stbkhcreate.Append((i > 1 ? "||'|" : "'") + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ",'|| Cast(SUM(aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ") as text)");
                                stbkhczd.Append(",case when substr(cast(CallalorLrsj as text),1,7)='" + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "' then 1 else 0 end aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "");
                                break;
                            default:
                                stbkhcreate.Append((i > 1 ? "+'|" : "'") + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ",'+CONVERT(varchar,SUM(aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "))");
                                // The SQL Server flag on the yyyy-mm form of CallalorLrsj.
                                stbkhczd.Append(",case when CONVERT(varchar(7),CallalorLrsj,120)='" + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "' then 1 else 0 end aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "");
                                break;
                        }

                    }
                    // Folds this year's after-sales flags into one row of twelve monthly counts.
                    sql = @"
                    select 
                    (
                    select (" + stbkhcreate + @") hdhcmsfield
                    from(
                    select 
                    '" + yearkh + @"' hdhcmsyear
                    " + stbkhczd + @"
                    from " + AllVar.SjkQz() + "CallalorKhsh" + " where " + @"
                    " + (Gh.AldaRaDataType.Equals("3") ? @"
                    substr(CallalorLrsj,1,4)=substr(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @",1,4)
                    " : @"
                    YEAR(CallalorLrsj)=YEAR(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @")
                    ") + @"
                    )aldara
                    group by hdhcmsyear
                    )hdhcmsfield
                    ";

                    // Gives one element, and so no chart, when nothing matched.
                    string[] khzsvalue = AldaRaData.GetFieldValue(sql, "hdhcmsfield").Split('|');
                    string xAxisData = "", data = "";
                    if (khzsvalue.Length > 1)
                    {
                        for (int i = 0; i < khzsvalue.Length; i++)
                        {
                            xAxisData += ",'" + khzsvalue[i].Split(',')[0] + "'";
                            data += "," + khzsvalue[i].Split(',')[1];
                        }
                        xAxisData = xAxisData.Remove(0, 1);
                        data = data.Remove(0, 1);
                        // The element and variable names are built from id, here mainservice,
                        // chartservice, xAxisDataservice and dataservice, so they stay unique on
                        // the page. The literal mixes a normal string with \r\n escapes and
                        // verbatim parts, and both produce the same line breaks in the output.
                        stb.Append(@"
                        <div id='main" + id + "' style='width: 100%;height:400px;'></div>\r\n                        <script>\r\n                        require(['echarts'], function (echarts) {\r\n                            var chart" + id + " = echarts.init(document.getElementById('main" + id + "'));\r\n                            var xAxisData" + id + " = [" + xAxisData + @"];
                            var data" + id + " = [" + data + @"];
                            chart" + id + @".setOption({
                                tooltip: {
                                    trigger: 'axis',
                                    axisPointer: {
                                        type: 'line'
                                    }
                                },
                                xAxis: {
                                    data: xAxisData" + id + @"
                                },
                                yAxis: {
                                    splitArea: {
                                        show: true
                                    }
                                },
                                series: [{
                                    name: '售后售后数',
                                    type: 'line',
                                    symbol: 'circle',
                                    symbolSize: 10,
                                    data: data" + id + @"
                                }]
                            });
                        });
                      </script>
                      ");
                    }

                    // Closes the service panel.
                    stb.Append(HdhStruct.AdminRightR() + HdhStruct.AdminRightFot("divover", "0px"));
                }

                // The contract panel lists recent contracts in a seven-column table.
                id = "contract";
                if (tab.Contains(id))
                {
                    System.Text.StringBuilder stbbuf = new System.Text.StringBuilder();
                    // One BeltedorEnCallalorKhht instance is reused and reloaded for every row.
                    BeltedorEnCallalorKhht crmkhht = new BeltedorEnCallalorKhht();
                    // The ten newest contracts, by descending CallalorHtid.
                    sql = @"select " + HdhSqlAcsFun.HdhGetPageTopRecord(10, 1, BeltedorMainEnum.BeltedorDataType.Top, 1) + @" * from (" + BeltedorEnCallalorKhht.getSql(Gh, "") + @")aldara order by CallalorHtid desc" + HdhSqlAcsFun.HdhGetPageTopRecord(10, 1, BeltedorMainEnum.BeltedorDataType.Bottm, 1);

                    // Reads the newest contracts and disposes the table once the rows are built.
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            crmkhht.getDataRow(dr);
                            // The seven cells are customer, contract name, contract number,
                            // status, signing date, own signer and customer signer. Each goes
                            // through HtmlText.
                            stbbuf.Append(@"
                                <tr>
                                 <td>" + HtmlText(crmkhht.CallalorKhmc) + @"</td>
                                 <td>" + HtmlText(crmkhht.CallalorHtmc) + @"</td>
                                 <td>" + HtmlText(crmkhht.CallalorHtbh) + @"</td>
                                 <td>" + HtmlText(crmkhht.CallalorHtztm) + @"</td>
                                 <td>" + HtmlText(crmkhht.CallalorQdrq) + @"</td>
                                 <td>" + HtmlText(crmkhht.CallalorWfqdr) + @"</td>
                                 <td>" + HtmlText(crmkhht.CallalorKhqdr) + @"</td>
                                </tr>
                            ");
                        }
                    }

                    // Writes the panel header and eye-link for the contract code.
                    stb.Append(HdhStruct.AdminRightTop(dic[id], "<a onclick=\"parent.aldaRaOpenIframes('" + dic[id] + "','92%;','hdhoa.aspx?CallalorDalvobex=" + id + "','modelLable','" + id + "index','hdhztl','hdhtckall')\" class='fa fa-eye'></a>")
                    + HdhStruct.AdminRightL());
                    // Seven col entries set widths of 20, 20, 20, 10, 10 and 15 percent, and the
                    // last column takes the rest. The seven headers must match the order of the
                    // cells above.
                    stb.Append(@"
                    <div class='layui-row layui-col-space15'>
                    <table class='layui-table hdhtable98'>
                    <colgroup>
                    <col width='20%' align='center'>
                    <col width='20%' align='center'>
                    <col width='20%' align='center'>
                    <col width='10%' align='center'>
                    <col width='10%' align='center'>
                    <col width='15%' align='center'>
                    <col align='center'>
                    </colgroup>
                    <thead>
                    <tr>
                        <th>客户名称</th>
                        <th>合同项目</th>
                        <th>合同编号</th>
                        <th>合同状态</th>
                        <th>签订日期</th>
                        <th>我方人员</th>
                        <th>对方人员</th>
                    </tr>
                    </thead>
                     <tbody>" + stbbuf + @"</tbody>
                    </table>

                    </div>
                    " + HdhStruct.AdminRightR() + HdhStruct.AdminRightFot("divover", "0px"));

                   
                }

                

                // The finance panel shows counts of income and expense records plus a monthly
                // chart of income amounts, both from CallalorCwsz.
                id = "finance";
                if (tab.Contains(id))
                {
                    // Writes the finance panel header and its eye-link.
                    stb.Append(HdhStruct.AdminRightTop(dic[id], "<a onclick=\"parent.aldaRaOpenIframes('" + dic[id] + "','92%;','hdhoa.aspx?CallalorDalvobex=" + id + "','modelLable','" + id + "index','hdhztl','hdhtckall')\" class='fa fa-eye'></a>")
                       + HdhStruct.AdminRightL());
                    // Chooses the dialect for the finance card query, dated by CallalorSzrq.
                    switch (Gh.AldaRaDataType)
                    {
                        case "3":
                            // Each piece here has four fields, "count|label|colour|icon class",
                            // where the customer-style queries have three. The icon class is the
                            // fixed 'fa fa-rmb'.
                            sql = @"
                            select (cast(thiscount as text) || '|收支总数|blue|fa fa-rmb,' || cast(thistoday as text) || '|今日收支|red|fa fa-rmb,' || cast(thisweek as text) || '|本周收支|yellow|fa fa-rmb,' || cast(thismonth as text) || '|本月收支|blue|fa fa-rmb,' || cast(thisyear as text) || '|本年收支|red|fa fa-rmb,' || cast(lastyear as text) || '|去年收支|yellow|fa fa-rmb') hdhdata  from(
                            select id, COUNT(CallalorKhid) thiscount,SUM(thistoday) thistoday,SUM(thisweek) thisweek,SUM(thismonth) thismonth,SUM(thisyear) thisyear,SUM(lastyear) lastyear from(
                            select 1 id, CallalorKhid
                            ,case when substr(cast(CallalorSzrq as text),1,10)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,10) then 1 else 0 end thistoday
                            ,case when substr(cast(CallalorSzrq as text),1,10)>=date('now', 'localtime', 'weekday 1', '-7 day', 'start of day') then 1 else 0 end thisweek
                            ,case when substr(cast(CallalorSzrq as text),1,7)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,7) then 1 else 0 end thismonth
                            ,case when substr(cast(CallalorSzrq as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4) then 1 else 0 end thisyear
                            ,case when substr(cast(CallalorSzrq as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4)-1 then 1 else 0 end lastyear
                            from " + AllVar.SjkQz() + "CallalorCwsz" + @"
                            )aldara
                            group by Id
                            )aldara
                            ";
                            break;
                        default:
                            // The SQL Server form of the four-field query.
                            sql = @"
                            select (CONVERT(varchar,thiscount)+'|收支总数|blue|fa fa-rmb,'+CONVERT(varchar,thistoday)+'|今日收支|red|fa fa-rmb,'+CONVERT(varchar,thisweek)+'|本周收支|yellow|fa fa-rmb,'+CONVERT(varchar,thismonth)+'|本月收支|blue|fa fa-rmb,'+CONVERT(varchar,thisyear)+'|本年收支|red|fa fa-rmb,'+CONVERT(varchar,lastyear)+'|去年收支|yellow|fa fa-rmb') hdhdata  from(
                            select id, COUNT(CallalorKhid) thiscount,SUM(thistoday) thistoday,SUM(thisweek) thisweek,SUM(thismonth) thismonth,SUM(thisyear) thisyear,SUM(lastyear) lastyear from(
                            select 1 id, CallalorKhid
                            ,case when convert(varchar(10),CallalorSzrq,120)=CONVERT(varchar(10)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) then 1 else 0 end thistoday
                            ,case when datename(week,CallalorSzrq)=datename(week," + HdhSqlAcsFun.HdhGetDateString(Gh) + @") then 1 else 0 end thisweek 
                            ,case when convert(varchar(7),CallalorSzrq,120)=CONVERT(varchar(7)," + HdhSqlAcsFun.HdhGetDateString(Gh) + @",120) then 1 else 0 end thismonth
                            ,case when year(CallalorSzrq)=year(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @") then 1 else 0 end thisyear
                            ,case when year(CallalorSzrq)=year(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @")-1 then 1 else 0 end lastyear
                            from " + AllVar.SjkQz() + "CallalorCwsz" + @"
                            )aldara
                            group by Id
                            )aldara
                            ";
                            break;
                    }
                    // Reads the concatenated card value.
                    string thiscountsql = AldaRaData.GetFieldValue(sql, "hdhdata");
                    if (thiscountsql.Trim().Length > 3)
                    {
                        stb.Append(@"
                        <div class='layui-bg-gray' style='padding: 10px;'>
                        <div class='layui-row layui-col-space16'>
                        ");
                        // Splitting on ',' gives the six four-field pieces.
                        string[] thiscountarr = thiscountsql.Split(',');
                        for (int i = 0; i < thiscountarr.Length; i++)
                        {
                            // Index 3 holds the icon class and index 2 the colour, so
                            // "9|收支总数|blue|fa fa-rmb" renders the class "fa fa-rmb blue". This
                            // markup reads index 3, so the finance query must keep its fourth
                            // field.
                            stb.Append(@"
                        <div class='layui-col-md2'>
                          <div class='layui-panel' style='height: 120px;'>
                        <div class='l'>
                        <i class='" + thiscountarr[i].Split('|')[3] + " " + thiscountarr[i].Split('|')[2] + @"'></i>
                        <span class='bt'>" + thiscountarr[i].Split('|')[1] + @"</span>
                        </div>
                        <div class='r'>
                        <span class='bt'>总数</span>
                        <b>" + thiscountarr[i].Split('|')[0] + @"</b>
                        </div>
                        </div>   
                        </div>
                        ");
                        }

                        stb.Append(@"
                        </div> 
                        </div>
                        ");
                    }


                    //财务收支走势图

                    System.Text.StringBuilder stbkhcreate = new System.Text.StringBuilder();
                    System.Text.StringBuilder stbkhczd = new System.Text.StringBuilder();
                    // Takes the label year from the server clock, as in the other charts.
                    string yearkh = DateTime.Now.ToString("yyyy");
                    // Builds twelve monthly amount columns. Each adds CallalorSzje when the month
                    // matches and 0 otherwise.
                    for (int i = 1; i <= 12; i++)
                    {
                        switch (Gh.AldaRaDataType)
                        {
                            case "3":
                                // The SQLite expression that joins the twelve monthly sums as
                                // text.
                                stbkhcreate.Append((i > 1 ? "||'|" : "'") + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ",'||cast(SUM(aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ") as text)");
                                // The finance chart sums CallalorSzje amounts per month, not row
                                // counts. The values are money totals.
                                stbkhczd.Append(",case when substr(cast(CallalorSzrq as text),1,7)='" + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "' then CallalorSzje else 0 end aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "");
                                break;
                            default:
                                // The SQL Server version of the joining expression.
                                stbkhcreate.Append((i > 1 ? "+'|" : "'") + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + ",'+CONVERT(varchar,SUM(aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "))");
                                // The SQL Server flag, which returns CallalorSzje for the matching
                                // yyyy-mm month and 0 for any other month.
                                stbkhczd.Append(",case when CONVERT(varchar(7),CallalorSzrq,120)='" + yearkh + "-" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "' then CallalorSzje else 0 end aldara" + (i < 10 ? "0" + i.ToString() : i.ToString()) + "");
                                break;
                        }

                    }

                    // The chart keeps only rows with CallalorSzlx=1, while the cards above count
                    // every row in CallalorCwsz. The two figures measure different sets.
                    sql = @"
                    select 
                    (
                    select (" + stbkhcreate + @") hdhcmsfield
                    from(
                    select 
                    '" + yearkh + @"' hdhcmsyear
                    " + stbkhczd + @"
                    from " + AllVar.SjkQz() + "CallalorCwsz" + " where " + @"
                    " + (Gh.AldaRaDataType.Equals("3") ? @"
                    substr(cast(CallalorSzrq as text),1,4)=substr(cast(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @" as text),1,4) and CallalorSzlx=1
                    " : @"
                    YEAR(CallalorSzrq)=YEAR(" + HdhSqlAcsFun.HdhGetDateString(Gh) + @") and CallalorSzlx=1
                    ") + @"
                    )aldara
                    group by hdhcmsyear
                    )hdhcmsfield
                    ";

                    // The values split out here are money totals. They go into the chart as bare
                    // numbers.
                    string[] khzsvalue = AldaRaData.GetFieldValue(sql, "hdhcmsfield").Split('|');
                    string xAxisData = "", data = "";
                    // No matching income rows gives one element, so the chart is skipped.
                    if (khzsvalue.Length > 1)
                    {
                        for (int i = 0; i < khzsvalue.Length; i++)
                        {
                            xAxisData += ",'" + khzsvalue[i].Split(',')[0] + "'";
                            data += "," + khzsvalue[i].Split(',')[1];
                        }
                        xAxisData = xAxisData.Remove(0, 1);
                        data = data.Remove(0, 1);
                        // The element and variable names come from id, here mainfinance and
                        // chartfinance, as in the service chart, so the two do not collide.
                        stb.Append(@"
                        <div id='main" + id + "' style='width: 100%;height:400px;'></div>\r\n                        <script>\r\n                        require(['echarts'], function (echarts) {\r\n                            var chart" + id + " = echarts.init(document.getElementById('main" + id + "'));\r\n                            var xAxisData" + id + " = [" + xAxisData + @"];
                            var data" + id + " = [" + data + @"];
                            chart" + id + @".setOption({
                                tooltip: {
                                    trigger: 'axis',
                                    axisPointer: {
                                        type: 'line'
                                    }
                                },
                                xAxis: {
                                    data: xAxisData" + id + @"
                                },
                                yAxis: {
                                    splitArea: {
                                        show: true
                                    }
                                },
                                series: [{
                                    name: '收入总金额',
                                    type: 'line',
                                    symbol: 'circle',
                                    symbolSize: 10,
                                    data: data" + id + @"
                                }]
                            });
                        });
                      </script>
                      ");
                    }
                    // Closes the finance panel, the last of the seven sections.
                    stb.Append(HdhStruct.AdminRightR() + HdhStruct.AdminRightFot("divover", "0px"));
                }




            }




            // Returns the panels and chart scripts as one HTML string. It is empty when the module
            // list query returned nothing.
            return stb.ToString();
        }
    }
}
