/*
 * Renders the member home panel, in a desktop and a mobile version, from the logged-in member's
 * database row. Each method takes the member name from the SesMem session value, doubles its
 * single quotes, and runs one query. That query pulls the profile, login, balance and points
 * columns plus three subquery values: the order count, the note count and the check-in points
 * setting. A second lookup turns the stored level code into a level name through the CallalorXtsz
 * settings table. The values are then laid out as HTML. The check-in button is chosen by comparing
 * the stored check-in date with today, and the balance and pending-order rows appear only when
 * their switches are on.
 */
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorModel;
using AldaRaSub;
using System;
using System.Data;
using System.Web;

namespace TorleLor.Model
{
    // 会员首页
    public class FentaToIndex
    {
        /// <summary>
        /// Desktop panel: the avatar with an upload link, a greeting, login and registration
        /// details, the level, the check-in state, the balance, the points, pending orders and
        /// notes. Every value comes from the single member query plus the level lookup.
        /// </summary>
        public string BeltedorDnMemIndex(
            GetBeltedor Gh,
            BeltedorEnGlobalRequset Hegr,
            BeltedorEnCallalorHysj HeHysj)
        {
            var stb = new System.Text.StringBuilder();
            var names = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            // Doubling single quotes keeps a name with an apostrophe inside the quoted literal, so
            // O'Neil becomes O''Neil. A null session value is treated as an empty name.
            var sqlnames = (names ?? "").Replace("'", "''");
            string sql;
            // These starting values are what the page shows when no member row matches. The counts
            // and qdjf stay "0" and the other fields stay empty.
            var imgurl = "";
            var ljdz = "";
            var dlcs = "";
            var zcip = "";
            var dlsj = "";
            var zcsj = "";
            var dclddnum = "0";
            var hylb = "";
            var zhje = "";
            var zhjf = "";
            var ztnum = "0";
            var qdjf = "0";
            var qdsj = "";
            // Id of the member-level settings group. It is used below to turn CallalorHyzb into a
            // level name.
            var hyzbid = BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberZbMc);

            // Columns are read back by position 0 to 12, so the select order must not change. Each
            // "--" part is a SQL line comment and ends with Environment.NewLine; without it, the
            // rest of the query would be commented out. When the data type is "3", SQLite's
            // strftime turns both dates into 'YYYY-MM-DD HH:MM:SS' text. CallalorQdjf is taken from
            // the CallalorBeltedor row for AllVar.WxUser and the admin language code, so it does not
            // depend on the member.
            sql =
                "Select " + Environment.NewLine +
                "CallalorTp,CallalorDlip,CallalorDlcs,CallalorJcip" + Environment.NewLine +
                "--,CallalorDlsj" + Environment.NewLine +
                "," + (Gh.AldaRaDataType.Equals("3") ? "strftime('%Y-%m-%d %H:%M:%S', CallalorDlsj)" : "CallalorDlsj") + " CallalorDlsj" + Environment.NewLine +
                "--,CallalorJcsj" + Environment.NewLine +
                "," + (Gh.AldaRaDataType.Equals("3") ? "strftime('%Y-%m-%d %H:%M:%S', CallalorJcsj)" : "CallalorJcsj") + " CallalorJcsj" + Environment.NewLine +
                ",CallalorHyzb,CallalorZhje,CallalorZhjf" + Environment.NewLine +
                ",(select count(CallalorDdh) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorUid=" + AllVar.SjkQz() + "CallalorHysj.CallalorId) as CallalorDcldd" + Environment.NewLine +
                ",(select count(CallalorId) from " + AllVar.SjkQz() + "CallalorLyzt where CallalorSxr='" + sqlnames + "') as CallalorWdxzt" + Environment.NewLine +
                ",(select CallalorQdjf from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "' and CallalorYydh='" + Gh.BeltedorAdminLanguageCode + "') as CallalorQdjf" + Environment.NewLine +
                ",CallalorQdsj From " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + sqlnames + "'";

            // Only the first row is read. The table is disposed when the using block ends, so
            // every value is copied out as a string inside the block.
            using (var dr = FennoNor.AldaRaData.GetDataTable(sql))
            {
                if (dr.Rows.Count > 0)
                {
                    var drrow = dr.Rows[0];
                    // Each "|n" marker is stripped from the stored picture path before the path is
                    // joined to UpWj_Djml below.
                    imgurl = drrow[0].ToString().Replace("|n", "");
                    ljdz = drrow[1].ToString();
                    dlcs = drrow[2].ToString();
                    zcip = drrow[3].ToString();
                    // The date fields hold the text from ToString. When the data type is "3" this
                    // is the strftime output; otherwise it is the value's default string form.
                    dlsj = drrow[4].ToString();
                    zcsj = drrow[5].ToString();
                    var vhyzb = drrow[6].ToString();

                    // vhyzb goes into the query without quotes, so CallalorHyzb has to hold numeric
                    // text for this lookup to run.
                    sql = "Select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + hyzbid + " And CallalorDjz=" + vhyzb;
                    hylb = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorMc");
                    zhje = drrow[7].ToString();
                    zhjf = drrow[8].ToString();
                    dclddnum = drrow[9].ToString();
                    ztnum = drrow[10].ToString();
                    qdjf = drrow[11].ToString();
                    qdsj = drrow[12].ToString();
                }
            }

            stb.Append("<div class=\"hysy\">\n");
            stb.Append("<div class=\"bt\">\n");
            stb.Append("<b>\n会员中心</b>\n");
            stb.Append("</div>\n");
            stb.Append("<div class=\"l\">\n");
            // The picture URL is UpWj_Djml followed by the cleaned path, HTML-encoded as a whole.
            // A path that fails to load falls back to images/user.png through onerror.
            stb.Append("<img src=\"" + HttpUtility.HtmlEncode(TalraRa.BeltedorUpWj.UpWj_Djml + imgurl) + "\" onerror=\"this.src='images/user.png';\">\n");
            // The upload link is relative, so it stays on the current page and replaces the query
            // with CallalorKenbest=uphead.
            stb.Append("<a href=\"?CallalorKenbest=uphead\">\n上传</a>\n");
            stb.Append("</div>\n");
            stb.Append("<div class=\"ybt\">\n");
            // The desktop greeting takes the name from the MemName session value. The mobile page
            // uses the CallalorXm column instead.
            stb.Append("<b>\n尊敬的 <span>\n" + HttpUtility.HtmlEncode(AldaRaFun.FunGetSesVal(AllVar.MemName)) + "</span>,欢迎您!</b>\n");
            stb.Append("</div>\n");
            stb.Append("<div class=\"c\">\n");
            stb.Append("<dl class=\"a\">\n登录 IP：" + HttpUtility.HtmlEncode(ljdz) + "</dl>\n");
            stb.Append("<dl class=\"a\">\n登录时间：" + dlsj + "</dl>\n");
            stb.Append("<dl class=\"a\">\n注册 IP：" + HttpUtility.HtmlEncode(zcip) + "</dl>\n");
            stb.Append("<dl class=\"a\">\n注册时间：" + zcsj + "</dl>\n");
            stb.Append("</div>\n");
            stb.Append("<div class=\"c\">\n");
            stb.Append("<dl class=\"a\">\n会员等级：" + hylb + "</dl>\n");
            stb.Append("<dl class=\"a\">\n登录次数：" + dlcs + "</dl>\n");
            stb.Append("</div>\n");
            stb.Append("<div class=\"bt\">\n");
            stb.Append("<b>\n账户统计</b>\n");
            // The button appears only when the site-wide CallalorQdjf text is not exactly "0". A
            // null from the subquery turns into an empty string through ToString, and it still
            // passes this test.
            if (qdjf != "0")
            {
                if (string.IsNullOrEmpty(qdsj))
                    qdsj = "2015/09/01";
                // Today is rebuilt from a yyyy/MM/dd string, so its time is midnight, and qdsj
                // counts as today only when it parses to that same instant. When they differ, a
                // red link to AdminHref plus qdjf is shown. When they are equal, a green link to #
                // shows the first ten characters of qdsj, so qdsj must be at least ten characters
                // long. Convert.ToDateTime throws on text it cannot parse.
                if (DateTime.Compare(Convert.ToDateTime(qdsj), Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"))) != 0)
                    stb.Append(HdhStruct.FunAnBackHrefCss(Gh, "签到", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "qdjf", "xanred", "auto", ""));
                else
                    stb.Append(HdhStruct.FunAnBackHrefCss(Gh, "签到" + AllVar.DVarKg + AllVar.DVarKg + AllVar.DVarKg + "(" + qdsj.Substring(0, 10).Trim() + ")", "#", "xan_green", "auto", ""));
            }
            stb.Append("</div>\n");
            //是否启禁用订单
            if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y" && Gh._boolDonforonlinepay)
            {
                // The balance row needs both the donfororderadmin switch and
                // Gh._boolDonforonlinepay, while the pending-order row further down needs only the
                // switch.
                stb.Append("<div class=\"c\">\n");
                stb.Append("<dl class=\"a\">\n账户余额：" + zhje + "</dl>\n");
                stb.Append("</div>\n");
            }

            stb.Append("<div class=\"c\">\n");
            // The points row does not depend on any switch. DVarKg is added twice as the separator
            // before the unit text.
            stb.Append("<dl class=\"a\">\n账户积分：" + zhjf + AllVar.DVarKg + AllVar.DVarKg + "(积分)");
            stb.Append("</dl>\n");
            stb.Append("</div>\n");
            if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y")
            {
                stb.Append("<div class=\"c\">\n");
                // Desktop links are relative "?CallalorKenbest=" URLs, while the mobile page builds
                // them on Hegr.AdminHref.
                stb.Append("<dl class=\"a\">\n待处理订单：<a href=\"?CallalorKenbest=ddgl&CallalorDdzt=1\" class=\"red\">" + dclddnum + "</a></dl>\n");
                stb.Append("</div>\n");
            }
            stb.Append("<div class=\"c\">\n");
            // Here the new marker is printed for any count, including zero.
            stb.Append("<dl class=\"a\">\n我的纸条：<a href=\"?CallalorKenbest=zndx\" >" + ztnum + AllVar.DVarKg + AllVar.DVarKg + "<span class=red>new</span></a></dl>\n");
            stb.Append("</div>\n");
            stb.Append("</div>\n");

            return stb.ToString();
        }

        /// <summary>
        /// Mobile member home page. It uses the same query plus CallalorXm and CallalorUser, shows no
        /// picture, and does not rewrite the date columns after building the query.
        /// </summary>
        public string BeltedorSjMemIndex(
            GetBeltedor Gh,
            BeltedorEnGlobalRequset Hegr,
            BeltedorEnCallalorHysj HeHysj)
        {
            // When no row matches, the counts stay "0", xm stays empty, and the greeting shows an
            // empty name between the fixed words.
            var names = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            var sqlnames = (names ?? "").Replace("'", "''");
            var stb = new System.Text.StringBuilder();
            var ljdz = "";
            var dlcs = "";
            var zcip = "";
            var dlsj = "";
            var zcsj = "";
            var dclddnum = "0";
            var sql = "";
            var hylb = "";
            var zhje = "";
            var zhjf = "";
            var ztnum = "0";
            var qdjf = "0";
            var qdsj = "";
            var xm = "";
            var hyzbid = BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberZbMc);

            // The query repeats the desktop one column for column and adds CallalorXm and
            // CallalorUser at positions 13 and 14. Some parts are joined without a newline, and
            // only the "--" lines need one to end their comment.
            sql =
                "Select " + Environment.NewLine +
                "CallalorTp,CallalorDlip,CallalorDlcs,CallalorJcip" + Environment.NewLine +
                "--,CallalorDlsj" + Environment.NewLine +
                "," + (Gh.AldaRaDataType.Equals("3") ? "strftime('%Y-%m-%d %H:%M:%S', CallalorDlsj)" : "CallalorDlsj") + " CallalorDlsj" + Environment.NewLine +
                "--,CallalorJcsj" + Environment.NewLine +
                "," + (Gh.AldaRaDataType.Equals("3") ? "strftime('%Y-%m-%d %H:%M:%S', CallalorJcsj)" : "CallalorJcsj") + " CallalorJcsj" + Environment.NewLine +
                ",CallalorHyzb,CallalorZhje,CallalorZhjf" +
                ",(select count(CallalorDdh) " + Environment.NewLine +
                "from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorUid=" + AllVar.SjkQz() + "CallalorHysj.CallalorId) as CallalorDcldd" +
                ",(select count(CallalorId) from " + AllVar.SjkQz() + "CallalorLyzt where CallalorSxr='" + sqlnames + "') as CallalorWdxzt" + Environment.NewLine +
                "                ,(select CallalorQdjf from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "' and CallalorYydh='" + Gh.BeltedorAdminLanguageCode + "') as CallalorQdjf" + Environment.NewLine +
                "                ,CallalorQdsj " + Environment.NewLine +
                "                ,CallalorXm,CallalorUser" + Environment.NewLine +
                "                From " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + sqlnames + "'";
            using (var dr = FennoNor.AldaRaData.GetDataTable(sql))
            {
                if (dr.Rows.Count > 0)
                {
                    var drrow = dr.Rows[0];
                    ljdz = drrow[1].ToString();
                    dlcs = drrow[2].ToString();
                    zcip = drrow[3].ToString();
                    dlsj = drrow[4].ToString();
                    zcsj = drrow[5].ToString();
                    var vhyzb = drrow[6].ToString();
                    // hyzbid is computed once per call, before the query, and reused in this
                    // second lookup. If the member has no row, this lookup does not run and hylb
                    // stays empty.
                    sql = "Select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + hyzbid + " And CallalorDjz=" + vhyzb;
                    hylb = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorMc");
                    zhje = drrow[7].ToString();
                    zhjf = drrow[8].ToString();
                    dclddnum = drrow[9].ToString();
                    ztnum = drrow[10].ToString();
                    qdjf = drrow[11].ToString();
                    qdsj = drrow[12].ToString();
                    // CallalorXm is read by name and the rest by position, so the first 13 columns
                    // must keep their order.
                    xm = drrow["CallalorXm"].ToString();
                }
            }

            stb.Append("<div class=\"hysy\">\n");
            stb.Append("<div class=\"ybt\">\n");
            stb.Append("<b>\n尊敬的 <span>\n" + HttpUtility.HtmlEncode(xm) + "</span>,欢迎您!</b>\n");
            stb.Append("</div>\n");
            stb.Append("");
            // Each detail is a div.c with a label span a and a value span b, not the dl rows of
            // the desktop page. The IP values are HTML-encoded before they are inserted.
            stb.Append("<div class=\"c\">\n<span class=\"a\">\n登录 IP：</span>\n<span class=\"b\">\n" + HttpUtility.HtmlEncode(ljdz) + "</span>\n</div>\n");
            stb.Append("<div class=\"c\">\n<span class=\"a\">\n登录时间：</span>\n<span class=\"b\">\n" + dlsj + "</span>\n</div>\n");
            stb.Append("<div class=\"c\">\n<span class=\"a\">\n注册 IP：</span>\n<span class=\"b\">\n" + HttpUtility.HtmlEncode(zcip) + "</span>\n</div>\n");
            stb.Append("<div class=\"c\">\n<span class=\"a\">\n注册时间：</span>\n<span class=\"b\">\n" + zcsj + "</span>\n</div>\n");
            stb.Append("<div class=\"c\">\n<span class=\"a\">\n会员等级：</span>\n<span class=\"b\">\n" + hylb + "</span>\n</div>\n");
            stb.Append("<div class=\"c\">\n<span class=\"a\">\n登录次数：</span>\n<span class=\"b\">\n" + dlcs + "</span>\n</div>\n");
            stb.Append("");
            stb.Append("<div class=\"bt\">\n");
            stb.Append("<b>\n账户统计</b>\n");
            if (qdjf != "0")
            {
                if (string.IsNullOrEmpty(qdsj))
                    qdsj = "2015/09/01";
                // Same date rule as the desktop page. Here the link appends "&CallalorKenbest=qdjf"
                // to the session AdminHref.
                if (DateTime.Compare(Convert.ToDateTime(qdsj), Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"))) != 0)
                    stb.Append(HdhStruct.FunAnBackHrefCss(Gh, "签到", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorKenbest=qdjf", "xanred", "auto", ""));
                else
                    stb.Append(HdhStruct.FunAnBackHrefCss(Gh, "签到" + AllVar.DVarKg + AllVar.DVarKg + AllVar.DVarKg + "(" + qdsj.Substring(0, 10).Trim() + ")", "#", "xan_green", "auto", ""));
            }
            stb.Append("</div>\n");

            //是否启禁用订单
            if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y" && Gh._boolDonforonlinepay)
            {
                // The balance row uses the same two conditions as the desktop page:
                // donfororderadmin must be "y" and Gh._boolDonforonlinepay must be true.
                stb.Append("<div class=\"c\">\n");
                stb.Append("<span class=\"a\">\n账户余额：</span>\n");
                stb.Append("<span class=\"b\">\n" + zhje + "</span>\n");
                stb.Append("</div>\n");
            }

            stb.Append("<div class=\"c\">\n");
            stb.Append("<span class=\"a\">\n账户积分：</span>\n");
            stb.Append("<span class=\"b\">\n" + zhjf + AllVar.DVarKg + AllVar.DVarKg + "(积分)</span>\n");
            stb.Append("</div>\n");

            if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y")
            {
                stb.Append("<div class=\"c\">\n");
                stb.Append("<span class=\"a\">\n待处理订单：</span>\n");
                // Each link appends "&CallalorKenbest=" to Hegr.AdminHref, so that value must
                // already contain a query string. A bare path would give an address with no "?".
                stb.Append("<span class=\"b\">\n<a href=\"" + Hegr.AdminHref + "&CallalorKenbest=ddgl&CallalorDdzt=1\" class=\"red\">" + dclddnum + "</a></span>\n");
                stb.Append("</div>\n");
            }

            stb.Append("<div class=\"c\">\n");
            stb.Append("<span class=\"a\">\n我的纸条：</span>\n");
            // The anchor stays open across the optional marker and is closed by the append that
            // follows it.
            stb.Append("<span class=\"b\">\n<a href=\"" + Hegr.AdminHref + "&CallalorKenbest=zndx\" >" + ztnum + AllVar.DVarKg + AllVar.DVarKg);
            // AldaRaGetNum turns the count text into a number. The "new" marker appears only
            // when that number is above zero.
            if (AldaRaFun.AldaRaGetNum(ztnum) > 0)
            {
                stb.Append("<span class=red>new</span>");
            }
            stb.Append("</a></span>\n");
            stb.Append("</div>\n");
            // This last div closes the hysy wrapper opened at the top, and the bt section and
            // every row closed their own divs before it.
            stb.Append("</div>\n");

            return stb.ToString();
        }
    }
}
