/*
 * Renders the member-centre home panel, with one method for desktop and one for mobile. Each
 * method takes the logged-in username from the session and runs one SQL query on the member table.
 * Subqueries in that query add an order count, a count of notes sent to the member, and the site's
 * sign-in points setting. A second query looks up the member-level name, and then a fixed HTML
 * layout is written. The mobile method repeats the same query and branches, adds the real-name and
 * login columns, and builds its links from the session's base address instead of relative query
 * strings.
 */
using System;
using System.Linq;
using System.Text;
using TalraRa;
using System.Data;
using TalraRa.PrivaNix;
using FennoNor;
using System.Web;
using AldaRaSub;
namespace TorleLor.Model
{
    public class FentaToIndex
    {

        #region 电脑
        /// <summary>
        /// 电脑会员
        /// </summary>
        public string BeltedorDnMemIndex(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // The count fields start as "0" and the others as empty. If no member row is found,
            // the panel still renders with zero counts and no sign-in button, because padQdjf
            // stays "0".
            StringBuilder sb = new StringBuilder();
            string dblUserName = AldaRaSub.AldaRaFun.AldaRaGetSesVal(AllVar.SesMem);
            // Doubling single quotes keeps a name inside the quoted SQL literal; for example, a'b
            // becomes a''b. A null session value becomes an empty string.
            string sqlUserName = (dblUserName ?? "").Replace("'", "''");
            string sqlstr, strconut, strSzz;
            string padPh = "", padLoginip = "", padJcCs = "", padRegip = "", padDenglutime = "", padJcdlTim = "", padHysj = "", padHysjmc = "", strJb = "", padJf = "";
            string padWid = "0", padQtad = "0", padQdjf = "0", padQdsj = "";

            strSzz = HeHysj.CallalorId;
            // strconut is the id of the setting category for member levels. It is paired with the
            // member's level value to find the level name.
            strconut = BeltedorDataProcess.GetCallalorSetId(AllVar.BeltedorMemberZbMc);
            // The row is read by position 0 to 12, so the column order here must match those
            // reads. CallalorDcldd counts CallalorDdgl rows whose CallalorUid equals this member's
            // CallalorId. CallalorWdxzt counts CallalorLyzt rows addressed to the user.
            // CallalorQdjf comes from the CallalorBeltedor row of AllVar.WxUser. Every table name
            // is prefixed with AllVar.SjkQz().
            sqlstr = "Select CallalorTp,CallalorDlip,CallalorDlcs,CallalorJcip,CallalorDlsj,CallalorJcsj,CallalorHyzb,CallalorZhje,CallalorZhjf,(select count(CallalorDdh) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorUid=" + AllVar.SjkQz() + "CallalorHysj.CallalorId) as CallalorDcldd,(select count(CallalorId) from " + AllVar.SjkQz() + "CallalorLyzt where CallalorSxr='" + sqlUserName + "') as CallalorWdxzt,(select CallalorQdjf from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "') as CallalorQdjf,CallalorQdsj From " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + sqlUserName + "'";
            DataTable rses = AldaRaData.GetDataTable(sqlstr);
            using (rses)
            {
                // Only the first row is used. With no rows, every field keeps its default.
                if (rses.Rows.Count > 0)
                {
                    DataRow dlzdr = rses.Rows[0];
                    padPh = dlzdr[0].ToString().Replace("|n", "");
                    padLoginip = dlzdr[1].ToString();
                    padJcCs = dlzdr[2].ToString();
                    padRegip = dlzdr[3].ToString();
                    padDenglutime = dlzdr[4].ToString();
                    padJcdlTim = dlzdr[5].ToString();
                    strJb = dlzdr[6].ToString();
                    // The category id and the level value are inserted without quotes, so both are
                    // expected to be numeric.
                    sqlstr = "Select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + strconut + " And CallalorDjz=" + strJb;
                    padHysjmc = AldaRaData.GetFieldValue(sqlstr, "CallalorMc");
                    padHysj = dlzdr[7].ToString();
                    padJf = dlzdr[8].ToString();
                    padQtad = dlzdr[9].ToString();
                    padWid = dlzdr[10].ToString();
                    padQdjf = dlzdr[11].ToString();
                    padQdsj = dlzdr[12].ToString();
                }
            }
            sb.Append("<div class=\"hysy\">\n");
            sb.Append("<div class=\"bt\">\n");
            sb.Append("<b>\n会员中心</b>\n");
            sb.Append("</div>\n");
            sb.Append("<div class=\"l\">\n");
            // The avatar URL is the BeltedorUpWj.UpWj_Djml prefix followed by the HTML-encoded
            // stored path with "|n" removed.
            sb.Append("<img src=\"" + BeltedorUpWj.UpWj_Djml + HttpUtility.HtmlEncode(padPh) + "\" one rror=\"this.src='images/user.png';\">\n");
            sb.Append("<a href=\"?CallalorDalvobex=uphead\">\n上传</a>\n");
            sb.Append("</div>\n");
            sb.Append("<div class=\"ybt\">\n");
            // The desktop greeting uses the display name stored in the session under MemName,
            // encoded, rather than a database column.
            sb.Append("<b>\n尊敬的 <span>\n" + HttpUtility.HtmlEncode(AldaRaSub.AldaRaFun.AldaRaGetSesVal(AllVar.MemName)) + "</span>,欢迎您!</b>\n");
            sb.Append("</div>\n");
            sb.Append("<div class=\"c\">\n");
            sb.Append("<dl class=\"a\">\n登录 IP：" + padLoginip + "</dl>\n");
            sb.Append("<dl class=\"a\">\n登录时间：" + padDenglutime + "</dl>\n");
            sb.Append("<dl class=\"a\">\n注册 IP：" + padRegip + "</dl>\n");
            sb.Append("<dl class=\"a\">\n注册时间：" + padJcdlTim + "</dl>\n");
            sb.Append("</div>\n");
            sb.Append("<div class=\"c\">\n");
            sb.Append("<dl class=\"a\">\n会员等级：" + padHysjmc + "</dl>\n");
            sb.Append("<dl class=\"a\">\n登录次数：" + padJcCs + "</dl>\n");
            sb.Append("</div>\n");
            sb.Append("<div class=\"bt\">\n");
            sb.Append("<b>\n账户统计</b>\n");
            // The sign-in button is shown whenever the site's sign-in points value is anything
            // other than the text "0". A NULL column gives "", which is not "0", so the button is
            // shown in that case too.
            if (padQdjf != "0")
            {
                // An empty last sign-in time is replaced with a fixed past date. The comparison
                // below then finds it different from today and offers sign-in.
                if (string.IsNullOrEmpty(padQdsj))
                {
                    padQdsj = "2015/09/01";
                }
                // The right side is today's date at 00:00. Compare returns 0 only when the stored
                // value equals that exact moment, and only then is the already-signed-in label
                // shown.
                if (DateTime.Compare(Convert.ToDateTime(padQdsj), Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd"))) != 0)
                {
                    // When not yet signed in, a red button links to the session's AdminHref with
                    // "qdjf" appended.
                    sb.Append(BeltedorStruct.FunAnBackHrefCss(Gh, "签到", AldaRaSub.AldaRaFun.AldaRaGetSesVal(AllVar.AdminHref) + "qdjf", "xanred", "auto", ""));
                }
                else
                {
                    // This branch shows a green button that goes nowhere ("#"), with the leading
                    // ten characters of padQdsj in brackets. That string must be at least ten
                    // characters long, or Substring throws.
                    sb.Append(BeltedorStruct.FunAnBackHrefCss(Gh, "签到" + AllVar.DVarKg + AllVar.DVarKg + AllVar.DVarKg + "(" + padQdsj.Substring(0, 10).Trim() + ")", "#", "xan_green", "auto", ""));
                }
            }
            sb.Append("</div>\n");
            // The balance row needs both the donfororderadmin setting to equal "y" and the
            // online-payment flag on Gh to be true.
            if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y" && Gh._boolDonforonlinepay)
            {
                sb.Append("<div class=\"c\">\n");
                sb.Append("<dl class=\"a\">\n账户余额：" + padHysj + "</dl>\n");
                sb.Append("</div>\n");
            }
            sb.Append("<div class=\"c\">\n");
            // DVarKg is appended twice to add spacing between the points value and its label.
            sb.Append("<dl class=\"a\">\n账户积分：" + padJf + AllVar.DVarKg + AllVar.DVarKg + "(积分)");
            sb.Append("</dl>\n");
            sb.Append("</div>\n");
            // The pending-orders line shows only when order admin is enabled. It links to the ddgl
            // route filtered with CallalorDdzt=1 and displays the CallalorDcldd count.
            if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y")
            {
                sb.Append("<div class=\"c\">\n");
                sb.Append("<dl class=\"a\">\n待处理订单：<a href=\"?CallalorDalvobex=ddgl&CallalorDdzt=1\" class=\"red\">" + padQtad + "</a></dl>\n");
                sb.Append("</div>\n");
            }
            sb.Append("<div class=\"c\">\n");
            // The notes count links to the zndx route, and the anchor stays open so the "new"
            // marker below can be placed inside it.
            sb.Append("<dl class=\"a\">\n我的纸条：<a href=\"?CallalorDalvobex=zndx\" >" + padWid + AllVar.DVarKg + AllVar.DVarKg);
            // AldaRaGetNum turns the note count into a number; any count above zero adds the
            // "new" marker.
            if (AldaRaFun.AldaRaGetNum(padWid) > 0)
            {
                sb.Append("<span class=red>new</span>");
            }
            sb.Append("</a></dl>\n");
            sb.Append("</div>\n");
            sb.Append("</div>\n");
            return sb.ToString();
        }
        #endregion 电脑

        #region 手机
        /// <summary>
        /// 手机会员
        /// </summary>
        public string BeltedorSjMemIndex(GetBeltedor Gh, BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj HeHysj)
        {
            // This method gets the username the same way as the desktop page. The difference is
            // that its links are the session's AdminHref plus "&CallalorDalvobex=", not relative
            // "?CallalorDalvobex=" links.
            string dblUserName = AldaRaSub.AldaRaFun.AldaRaGetSesVal(AllVar.SesMem);
            string sqlUserName = (dblUserName ?? "").Replace("'", "''");
            StringBuilder sb = new StringBuilder();
            string sqlstr, strconut, strSzz;
            string padPh = "", padLoginip = "", padJcCs = "", padRegip = "", padDenglutime = "", padJcdlTim = "", padHysj = "", padHysjmc = "", strJb = "", padJf = "";
            string padWid = "0", padQtad = "0", padQdjf = "0", padQdsj = "";
            // padUserXm feeds the greeting. Both padUserXm and padUser stay empty when no member
            // row is found.
            string padUser = "", padUserXm = "";

            strSzz = HeHysj.CallalorId;
            strconut = BeltedorDataProcess.GetCallalorSetId(AllVar.BeltedorMemberZbMc);
            // Same query as the desktop page with CallalorXm and CallalorUser added at the end,
            // read by name so they do not shift the positional columns.
            sqlstr = "Select CallalorTp,CallalorDlip,CallalorDlcs,CallalorJcip,CallalorDlsj,CallalorJcsj,CallalorHyzb,CallalorZhje,CallalorZhjf,(select count(CallalorDdh) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorUid=" + AllVar.SjkQz() + "CallalorHysj.CallalorId) as CallalorDcldd,(select count(CallalorId) from " + AllVar.SjkQz() + "CallalorLyzt where CallalorSxr='" + sqlUserName + "') as CallalorWdxzt,(select CallalorQdjf from " + AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "') as CallalorQdjf,CallalorQdsj \r\n                ,CallalorXm,CallalorUser\r\n                From " + AllVar.SjkQz() + "CallalorHysj Where CallalorYh='" + sqlUserName + "'";
            DataTable rses = AldaRaData.GetDataTable(sqlstr);
            // Reading the row by position 0 to 12 matches the desktop method, so the two queries
            // must keep the same leading column order.
            using (rses)
            {
                if (rses.Rows.Count > 0)
                {
                    DataRow dlzdr = rses.Rows[0];
                    padPh = dlzdr[0].ToString().Replace("|n", "");
                    padLoginip = dlzdr[1].ToString();
                    padJcCs = dlzdr[2].ToString();
                    padRegip = dlzdr[3].ToString();
                    padDenglutime = dlzdr[4].ToString();
                    padJcdlTim = dlzdr[5].ToString();
                    strJb = dlzdr[6].ToString();
                    sqlstr = "Select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + strconut + " And CallalorDjz=" + strJb;
                    padHysjmc = AldaRaData.GetFieldValue(sqlstr, "CallalorMc");
                    padHysj = dlzdr[7].ToString();
                    padJf = dlzdr[8].ToString();
                    padQtad = dlzdr[9].ToString();
                    padWid = dlzdr[10].ToString();
                    padQdjf = dlzdr[11].ToString();
                    padQdsj = dlzdr[12].ToString();
                    // The two extra columns are read by name, so where they sit in the select list
                    // does not affect them.
                    padUserXm = dlzdr["CallalorXm"].ToString();
                    padUser = dlzdr["CallalorUser"].ToString();
                }
            }
            sb.Append("<div class=\"hysy\">\n");
            sb.Append("<div class=\"ybt\">\n");
            // Unlike the desktop page, the greeting uses the CallalorXm real name from the
            // database, encoded. If no member row exists, it is empty.
            sb.Append("<b>\n尊敬的 <span>\n" + HttpUtility.HtmlEncode(padUserXm) + "</span>,欢迎您!</b>\n");
            sb.Append("</div>\n");
            sb.Append("");
            // Each statistic is written as a label span (class a) and a value span (class b),
            // where the desktop page uses dl elements.
            sb.Append("<div class=\"c\">\n<span class=\"a\">\n登录 IP：</span>\n<span class=\"b\">\n" + padLoginip + "</span>\n</div>\n");
            sb.Append("<div class=\"c\">\n<span class=\"a\">\n登录时间：</span>\n<span class=\"b\">\n" + padDenglutime + "</span>\n</div>\n");
            sb.Append("<div class=\"c\">\n<span class=\"a\">\n注册 IP：</span>\n<span class=\"b\">\n" + padRegip + "</span>\n</div>\n");
            sb.Append("<div class=\"c\">\n<span class=\"a\">\n注册时间：</span>\n<span class=\"b\">\n" + padJcdlTim + "</span>\n</div>\n");
            sb.Append("<div class=\"c\">\n<span class=\"a\">\n会员等级：</span>\n<span class=\"b\">\n" + padHysjmc + "</span>\n</div>\n");
            sb.Append("<div class=\"c\">\n<span class=\"a\">\n登录次数：</span>\n<span class=\"b\">\n" + padJcCs + "</span>\n</div>\n");
            sb.Append("");
            sb.Append("<div class=\"bt\">\n");
            sb.Append("<b>\n账户统计</b>\n");
            // The sign-in rules are the same as on the desktop page: hidden only when the setting
            // is "0", and a missing sign-in time counts as not signed in today.
            if (padQdjf != "0")
            {
                if (string.IsNullOrEmpty(padQdsj))
                {
                    padQdsj = "2015/09/01";
                }
                if (DateTime.Compare(Convert.ToDateTime(padQdsj), Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd"))) != 0)
                {
                    // Links are built from the session base address plus "&CallalorDalvobex=", so
                    // that address must already hold a query string; the desktop page appends
                    // "qdjf" directly to it.
                    sb.Append(BeltedorStruct.FunAnBackHrefCss(Gh, "签到", AldaRaSub.AldaRaFun.AldaRaGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=qdjf", "xanred", "auto", ""));
                }
                else
                {
                    sb.Append(BeltedorStruct.FunAnBackHrefCss(Gh, "签到" + AllVar.DVarKg + AllVar.DVarKg + AllVar.DVarKg + "(" + padQdsj.Substring(0, 10).Trim() + ")", "#", "xan_green", "auto", ""));
                }
            }
            sb.Append("</div>\n");
            // The balance row follows the same two-condition rule as the desktop page, so both
            // panels show it in the same cases.
            if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y" && Gh._boolDonforonlinepay)
            {
                sb.Append("<div class=\"c\">\n");
                sb.Append("<span class=\"a\">\n账户余额：</span>\n");
                sb.Append("<span class=\"b\">\n" + padHysj + "</span>\n");
                sb.Append("</div>\n");
            }
            sb.Append("<div class=\"c\">\n");
            sb.Append("<span class=\"a\">\n账户积分：</span>\n");
            sb.Append("<span class=\"b\">\n" + padJf + AllVar.DVarKg + AllVar.DVarKg + "(积分)</span>\n");
            sb.Append("</div>\n");
            if (BeltedorDataProcess.GetCsbData("donfororderadmin") == "y")
            {
                sb.Append("<div class=\"c\">\n");
                sb.Append("<span class=\"a\">\n待处理订单：</span>\n");
                // The pending-orders link is the session AdminHref followed by
                // "&CallalorDalvobex=ddgl&CallalorDdzt=1", so AdminHref must end inside an
                // existing query string.
                sb.Append("<span class=\"b\">\n<a href=\"" + AldaRaSub.AldaRaFun.AldaRaGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=ddgl&CallalorDdzt=1\" class=\"red\">" + padQtad + "</a></span>\n");
                sb.Append("</div>\n");
            }
            sb.Append("<div class=\"c\">\n");
            sb.Append("<span class=\"a\">\n我的纸条：</span>\n");
            sb.Append("<span class=\"b\">\n<a href=\"" + AldaRaSub.AldaRaFun.AldaRaGetSesVal(AllVar.AdminHref) + "&CallalorDalvobex=zndx\" >" + padWid + AllVar.DVarKg + AllVar.DVarKg);
            // AldaRaGetNum turns the note count text into a number, and any value above zero adds
            // the red "new" marker inside the link.
            if (AldaRaFun.AldaRaGetNum(padWid) > 0)
            {
                sb.Append("<span class=red>new</span>");
            }
            sb.Append("</a></span>\n");
            sb.Append("</div>\n");
            sb.Append("</div>\n");
            return sb.ToString();
        }
        #endregion 手机
    }
}//TorleLor.Model
