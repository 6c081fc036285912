/*
 * Renders the device admin page as one HTML string and runs its delete and save actions on the
 * CallalorSbgl table. Every request gets the same header and footer, and the CallalorType value
 * picks what goes between them: del deletes one row, aok inserts or updates from posted fields,
 * add shows a form that is prefilled when an Id is given, and any other value lists twenty devices
 * per page. The form posts back as aok and the list links lead into add and del, so every step
 * runs through this one method. Text reaches the SQL through SqlText and numbers through
 * AldaRaGetNum.
 */
namespace AldaRa.AppCode.BeltedorAdmin
{
    using FennoNor;
    using TalraRa;
    using AldaRaSub;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;

    /// <summary>
    /// Renders the device admin page and handles delete and save, choosing the action from the
    /// CallalorType request value.
    /// </summary>
    public class BeltedorDeviceManage
    {
        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each apostrophe, e.g.
        /// O'Neil becomes O''Neil, so the quote cannot end the literal early. A null value becomes
        /// an empty string, so the concatenation that follows never sees null.
        /// </summary>
        private static string SqlText(string Value)
        {
            if (Value == null)
            {
                return "";
            }
            return Value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the whole page as HTML; CallalorDalvobex is carried into the redirect query
        /// string and hidden form fields.
        /// </summary>
        public static string BeltedorDeviceMain(string CallalorDalvobex = "sbgl")
        {
            string BeltedorReturn = "";
            string Id = "";
            string Type = "";
            // Lb, Zt, Zj and Fs start as "0", so a new-device form shows 0 in the score box and
            // compares 0 when it preselects the state and score-change options.
            string Lb = "0";
            string Mc = "";
            string Zt = "0";
            // Qy starts empty rather than "0", so on a new form no area option matches. The
            // browser then shows the first option, 请选择, whose value is 0.
            string Qy = "";
            string Bh = "";
            string Ip = "";
            string Dk = "";
            string Zj = "0";
            string Fs = "0";
            string Bj = "";
            // Qym receives the area name that the list query joins in as CallalorQym.
            string Qym = "";
            string BeltedorRange = "?CallalorDalvobex=" + CallalorDalvobex;
            // Record counts the rendered list rows and stays 0 outside the default branch.
            int Record = 0;
            string Sql = "";
            // Whe is never assigned, so the count and list queries below cover the whole table.
            string Whe = "";
            // Both values come from the request. Type selects the switch branch, and in the add
            // branch Id is the device to load.
            Id = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId");
            Type = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorType");
            // The header and both links are built before the switch, so every branch starts with
            // them, del and aok included.
            BeltedorReturn = BeltedorReturn + HdhStruct.AdminRightTop("设备管理中心");
            BeltedorReturn = BeltedorReturn + HdhStruct.AdminRightL();
            // Both links extend the AdminHref session value. Appending CallalorType=add opens the
            // empty form, while the second link adds no CallalorType.
            BeltedorReturn = BeltedorReturn + HdhStruct.FunAnBackHref("新增设备", AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add", "auto");
            BeltedorReturn = BeltedorReturn + HdhStruct.FunAnBackHref("所有设备", AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref), "auto");
            BeltedorReturn = BeltedorReturn + HdhStruct.AdminRightR();
            switch (Type)
            {
                case "del":
                    // AdminIsDemo is called before any write, here and in aok. Its result is not
                    // used, so any effect comes from the call itself.
                    HdhAdminMain.AdminIsDemo();
                    // Id is read again through AldaRaGetNum, so the delete statement concatenates
                    // the number's text rather than the raw request string.
                    Id = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    Sql = "delete from " + AllVar.SjkQz() + "CallalorSbgl where CallalorId=" + Id;
                    FennoNor.AldaRaData.ExecuteCmd(Sql);
                    AldaRaSub.AldaRaFun.FunTsxx("删除成功！", BeltedorRange);
                    break;
                case "aok":
                    HdhAdminMain.AdminIsDemo();
                    // The numeric columns Id, Lb, Zt, Qy, Zj and Fs go through AldaRaGetNum and
                    // are written unquoted. The text columns Mc, Bh, Ip, Dk and Bj are kept as
                    // posted and quoted through SqlText below.
                    Id = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorId")).ToString();
                    Lb = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLb")).ToString();
                    Mc = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorMc");
                    Zt = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZt")).ToString();
                    Qy = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorQy")).ToString();
                    Bh = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorBh");
                    Ip = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorIp");
                    Dk = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDk");
                    Zj = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZj")).ToString();
                    Fs = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorFs")).ToString();
                    Bj = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorBj");
                    // A positive Id updates that row and anything else inserts. CallalorId=12
                    // rewrites row 12, while the form for a new device posts an empty CallalorId
                    // and creates a row.
                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(Id) > 0)
                    {
                        // Every editable column is rewritten from the posted values, and none is
                        // left as stored. The embedded \r\n and spaces are only whitespace to SQL.
                        Sql = "update " + AllVar.SjkQz() + "CallalorSbgl set CallalorLb=" + Lb + ",CallalorMc='" + SqlText(Mc) + "',CallalorZt=" + Zt + ",CallalorQy=" + Qy + "\r\n                        ,CallalorBh='" + SqlText(Bh) + "',CallalorIp='" + SqlText(Ip) + "',CallalorDk='" + SqlText(Dk) + "',CallalorZj=" + Zj + ",CallalorFs=" + Fs + ",CallalorBj='" + SqlText(Bj) + "' \r\n                        where CallalorId=" + Id;
                    }
                    else
                    {
                        // The insert names no CallalorId or CallalorRq column, so those get
                        // whatever the table supplies.
                        Sql = "insert into " + AllVar.SjkQz() + "CallalorSbgl(CallalorLb,CallalorMc,CallalorZt,CallalorQy,CallalorBh,CallalorIp,CallalorDk,CallalorZj,CallalorFs,CallalorBj) values(\r\n                        " + Lb + ", '" + SqlText(Mc) + "', " + Zt + ", " + Qy + ", '" + SqlText(Bh) + "', '" + SqlText(Ip) + "', '" + SqlText(Dk) + "'\r\n                        , " + Zj + ", " + Fs + ", '" + SqlText(Bj) + "'\r\n                        )";
                    }
                    FennoNor.AldaRaData.ExecuteCmd(Sql);
                    AldaRaSub.AldaRaFun.FunTsxx("操作成功！", BeltedorRange);
                    break;
                // The same form serves add and edit: with a positive Id the stored row prefills
                // the fields, otherwise the defaults declared above stay.
                case "add":
                    if (AldaRaSub.AldaRaFun.AldaRaGetNum(Id.Trim()) > 0)
                    {
                        Sql = "select * from " + AllVar.SjkQz() + "CallalorSbgl where CallalorId=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Id.Trim()).ToString();
                        var RecordTable = AldaRaData.GetDataTable(Sql);
                        try
                        {
                            // If no row has that Id the loop does not run. The form then shows the
                            // defaults but still posts that Id back, so saving runs an update.
                            foreach (DataRow _Dr in RecordTable.Rows)
                            {
                                Lb = _Dr["CallalorLb"].ToString();
                                Mc = _Dr["CallalorMc"].ToString();
                                Zt = _Dr["CallalorZt"].ToString();
                                Qy = _Dr["CallalorQy"].ToString();
                                Bh = _Dr["CallalorBh"].ToString();
                                Ip = _Dr["CallalorIp"].ToString();
                                Dk = _Dr["CallalorDk"].ToString();
                                Zj = _Dr["CallalorZj"].ToString();
                                Fs = _Dr["CallalorFs"].ToString();
                                Bj = _Dr["CallalorBj"].ToString();
                            }
                        }
                        finally
                        {
                            if (RecordTable != null)
                            {
                                RecordTable.Dispose();
                            }
                        }
                    }
                    // The hidden fields at the end of this form set CallalorType to aok and pass
                    // the Id back, so submitting lands in the aok branch.
                    BeltedorReturn = BeltedorReturn + "<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n";
                    BeltedorReturn = BeltedorReturn + "<table border=0 cellpadding=5 cellspacing=0>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td width=150 valign=top align=right><b>设备名称：</b></td>\n";
                    // Stored values are HTML-encoded before they are placed in the form.
                    BeltedorReturn = BeltedorReturn + "<td><input type=\"text\" class=\"srk\" name=\"CallalorMc\" value='" + HttpUtility.HtmlEncode(Mc) + "' ></td>\n";
                    BeltedorReturn = BeltedorReturn + "</tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td valign=top align=right><b>设备状态：</b></td>\n";
                    BeltedorReturn = BeltedorReturn + "<td>";
                    BeltedorReturn = BeltedorReturn + "<select name=\"CallalorZt\" size=\"1\">";
                    // The options come from the OpenClose enum: each option's value is the number
                    // and its text is the member name. The option whose number equals Zt is marked
                    // selected.
                    var StateValues = Enum.GetValues(typeof(BeltedorMainEnum.OpenClose));
                    foreach (int _I in StateValues)
                    {
                        if (AldaRaSub.AldaRaFun.AldaRaGetNum(Zt) == _I)
                        {
                            BeltedorReturn = BeltedorReturn + "<option value=\"" + _I.ToString() + "\" selected>" + Enum.GetName(typeof(BeltedorMainEnum.OpenClose), _I) + "</option>";
                        }
                        else
                        {
                            BeltedorReturn = BeltedorReturn + "<option value=\"" + _I.ToString() + "\">" + Enum.GetName(typeof(BeltedorMainEnum.OpenClose), _I) + "</option>";
                        }
                    }
                    BeltedorReturn = BeltedorReturn + "</select>";
                    BeltedorReturn = BeltedorReturn + "</td>\n";
                    BeltedorReturn = BeltedorReturn + "</tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td valign=top align=right><b>设备区域：</b></td>\n";
                    BeltedorReturn = BeltedorReturn + "<td>";
                    BeltedorReturn = BeltedorReturn + "<select name=\"CallalorQy\" size=\"1\">";
                    // Area choices come from the CallalorXtsz rows with code donforhyqy, a
                    // positive category and the y flag set.
                    Sql = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='donforhyqy' and CallalorLb>0 and CallalorYn='y'";
                    // This first option posts 0 as the area, which aok stores when no area is
                    // chosen.
                    BeltedorReturn = BeltedorReturn + "<option value=\"0\">请选择</option>";
                    var AreaTable = AldaRaData.GetDataTable(Sql);
                    try
                    {
                        foreach (DataRow _Dr in AreaTable.Rows)
                        {
                            // Compared as text, so the stored area must equal the CallalorId
                            // string exactly to be preselected.
                            if ((Qy.Trim() == _Dr["CallalorId"].ToString()))
                            {
                                BeltedorReturn = BeltedorReturn + "<option value=\"" + HttpUtility.HtmlEncode(_Dr["CallalorId"].ToString()) + "\" selected>" + HttpUtility.HtmlEncode(_Dr["CallalorMc"].ToString()) + "</option>";
                            }
                            else
                            {
                                BeltedorReturn = BeltedorReturn + "<option value=\"" + HttpUtility.HtmlEncode(_Dr["CallalorId"].ToString()) + "\">" + HttpUtility.HtmlEncode(_Dr["CallalorMc"].ToString()) + "</option>";
                            }
                        }
                    }
                    finally
                    {
                        if (AreaTable != null)
                        {
                            AreaTable.Dispose();
                        }
                    }
                    BeltedorReturn = BeltedorReturn + "</select>";
                    BeltedorReturn = BeltedorReturn + "</td>\n";
                    BeltedorReturn = BeltedorReturn + "</tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td valign=top align=right><b>设备编号：</b></td>\n";
                    BeltedorReturn = BeltedorReturn + "<td><input type=\"text\" class=\"srk\" name=\"CallalorBh\" value='" + HttpUtility.HtmlEncode(Bh) + "' ></td>\n";
                    BeltedorReturn = BeltedorReturn + "</tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td valign=top align=right><b>IP地址：</b></td>\n";
                    BeltedorReturn = BeltedorReturn + "<td><input type=\"text\" class=\"srk\" name=\"CallalorIp\" value='" + HttpUtility.HtmlEncode(Ip) + "' ></td>\n";
                    BeltedorReturn = BeltedorReturn + "</tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td valign=top align=right><b>端口号：</b></td>\n";
                    BeltedorReturn = BeltedorReturn + "<td><input type=\"text\" class=\"srk\" name=\"CallalorDk\" value='" + HttpUtility.HtmlEncode(Dk) + "' ></td>\n";
                    BeltedorReturn = BeltedorReturn + "</tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td valign=top align=right><b>积分增减：</b></td>\n";
                    BeltedorReturn = BeltedorReturn + "<td>";
                    BeltedorReturn = BeltedorReturn + "<select name=\"CallalorZj\" size=\"1\">";
                    // Built the same way as the state list, from BeltedorJfZjZt compared against
                    // Zj.
                    var PointValues = Enum.GetValues(typeof(BeltedorMainEnum.BeltedorJfZjZt));
                    foreach (int _I in PointValues)
                    {
                        if (AldaRaSub.AldaRaFun.AldaRaGetNum(Zj) == _I)
                        {
                            BeltedorReturn = BeltedorReturn + "<option value=\"" + _I.ToString() + "\" selected>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorJfZjZt), _I) + "</option>";
                        }
                        else
                        {
                            BeltedorReturn = BeltedorReturn + "<option value=\"" + _I.ToString() + "\">" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorJfZjZt), _I) + "</option>";
                        }
                    }
                    BeltedorReturn = BeltedorReturn + "</select>";
                    BeltedorReturn = BeltedorReturn + "</td>\n";
                    BeltedorReturn = BeltedorReturn + "</tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td valign=top align=right><b>增减分数：</b></td>\n";
                    // The score change is a free text box, but aok keeps only what AldaRaGetNum
                    // makes of it.
                    BeltedorReturn = BeltedorReturn + "<td><input type=\"text\" class=\"srk\" name=\"CallalorFs\" value='" + HttpUtility.HtmlEncode(Fs) + "' ></td>\n";
                    BeltedorReturn = BeltedorReturn + "</tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr>\n";
                    BeltedorReturn = BeltedorReturn + "<td valign=top align=right><b>设备备注：</b></td><td>\n";
                    // maxlength limits the text only in the browser; aok stores whatever is
                    // posted.
                    BeltedorReturn = BeltedorReturn + "<textarea name=\"CallalorBj\" class=\"dhsrk270\" maxlength=\"200\" >" + HttpUtility.HtmlEncode(Bj) + "</textarea>\n";
                    BeltedorReturn = BeltedorReturn + "</td></tr>\n";
                    BeltedorReturn = BeltedorReturn + "<tr><td colspan=2>\n";
                    BeltedorReturn = BeltedorReturn + "<input type=\"submit\" value=\"提交\" class=\"danblue\" >\n";
                    BeltedorReturn = BeltedorReturn + "</td></tr>\n";
                    // These three hidden fields carry the page value, the Id (empty for a new
                    // device) and the aok action into the post.
                    BeltedorReturn = BeltedorReturn + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorDalvobex);
                    BeltedorReturn = BeltedorReturn + HdhStruct.BtnSubHide("CallalorId", Id);
                    BeltedorReturn = BeltedorReturn + HdhStruct.BtnSubHide("CallalorType", "aok");
                    BeltedorReturn = BeltedorReturn + "</table></form>\n";
                    break;
                default:
                    // The admin link is saved as PageHref, so FunGetPage at the end of this branch
                    // builds its page links from it.
                    AldaRaSub.AldaRaFun.AldaRaSetSesVal(AllVar.PageHref, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                    // Twenty rows per page.
                    int BeltedorCount = 20;
                    int PageNum = 0;
                    // A PageNow that converts to 0 means page 1.
                    PageNum = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
                    if ((PageNum == 0))
                    {
                        PageNum = 1;
                    }
                    Sql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorSbgl" + Whe;
                    int AllRows = FennoNor.AldaRaData.CountCmd(Sql);
                    // Ceiling division: 45 rows give 44 / 20 + 1 = 3 pages and 40 rows give 2.
                    // With no rows, C# truncates -1 / 20 to 0, so AllNum is 1.
                    int AllNum = (AllRows - 1) / BeltedorCount + 1;
                    // A page beyond the end becomes the last page, e.g. PageNow=9 with 3 pages
                    // shows page 3.
                    if ((PageNum > AllNum))
                    {
                        PageNum = AllNum;
                    }
                    // The left join keeps devices whose area id has no CallalorXtsz row. Their
                    // CallalorQym is NULL and prints as an empty string.
                    Sql = "select top " + BeltedorCount + "   a.*,b.CallalorMc as CallalorQym  from " + AllVar.SjkQz() + "CallalorSbgl a";
                    Sql = Sql + " left join " + AllVar.SjkQz() + "CallalorXtsz b on a.CallalorQy=b.CallalorId ";
                    // Page 1 just takes the top rows; later pages skip earlier rows with NOT IN,
                    // e.g. page 3 excludes the top 40 by CallalorRq.
                    if ((PageNum < 2))
                    {
                        Sql = Sql + Whe + " order by  CallalorRq Desc";
                    }
                    else
                    {
                        // Whe is empty here, so the NOT IN opens the WHERE itself (after the join, an
                        // And would only extend its ON and skip no rows).
                        Sql = Sql + Whe + " Where a.CallalorId Not In(select top " + (PageNum - 1) * BeltedorCount + " CallalorId from " + AllVar.SjkQz() + "CallalorSbgl " + Whe + " order by  CallalorRq Desc) order by  a.CallalorRq Desc";
                    }
                    BeltedorReturn = BeltedorReturn + "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                    Record = 0;
                    BeltedorReturn = BeltedorReturn + "<table class='lb' width='100%' cellspacing=0 cellpadding=5 >\n";
                    BeltedorReturn = BeltedorReturn + "<tr class='bt'>\n";
                    BeltedorReturn = BeltedorReturn + "<td width=10></td>\n";
                    BeltedorReturn = BeltedorReturn + "<td width=150>设备信息</td>\n";
                    BeltedorReturn = BeltedorReturn + "<td width=150>区域状态</td>\n";
                    BeltedorReturn = BeltedorReturn + "<td width=150>IP端口</td>\n";
                    BeltedorReturn = BeltedorReturn + "<td>设备备注</td>\n";
                    BeltedorReturn = BeltedorReturn + "<td width=170>" + TalraRa.BeltedorSetAn.An_Gl + "</td>\n";
                    BeltedorReturn = BeltedorReturn + "<tr>\n";
                    var ListTable = AldaRaData.GetDataTable(Sql);
                    try
                    {
                        foreach (DataRow _Dr in ListTable.Rows)
                        {
                            // Each row overwrites the shared variables declared at the top before
                            // its HTML is written.
                            Id = _Dr["CallalorId"].ToString();
                            Lb = _Dr["CallalorLb"].ToString();
                            Mc = _Dr["CallalorMc"].ToString();
                            Zt = _Dr["CallalorZt"].ToString();
                            Qy = _Dr["CallalorQy"].ToString();
                            Bh = _Dr["CallalorBh"].ToString();
                            Ip = _Dr["CallalorIp"].ToString();
                            Dk = _Dr["CallalorDk"].ToString();
                            Zj = _Dr["CallalorZj"].ToString();
                            Fs = _Dr["CallalorFs"].ToString();
                            Bj = _Dr["CallalorBj"].ToString();
                            Qym = _Dr["CallalorQym"].ToString();
                            // Record numbers the checkboxes from 1; the same count drives the
                            // select-all buttons and the CallalorCount field.
                            Record = Record + 1;
                            BeltedorReturn = BeltedorReturn + "<tr >\n";
                            BeltedorReturn = BeltedorReturn + "<td><input type=checkbox name='CallalorDoRecord" + Record + "' value='" + HttpUtility.HtmlEncode(Id) + "' style='Border:0px;'></td>\n";
                            // Enum.GetName returns null for a number with no OpenClose member, and
                            // concatenation turns that into nothing, so an unknown state shows
                            // empty brackets.
                            BeltedorReturn = BeltedorReturn + "<td>\n 名称：" + HttpUtility.HtmlEncode(Mc) + "【" + Enum.GetName(typeof(BeltedorMainEnum.OpenClose), AldaRaSub.AldaRaFun.AldaRaGetNum(Zt)) + "】<br>编码：" + HttpUtility.HtmlEncode(Bh) + "  </td>\n";
                            BeltedorReturn = BeltedorReturn + "<td>\n 区域：" + HttpUtility.HtmlEncode(Qym) + "<br>状态：" + Enum.GetName(typeof(BeltedorMainEnum.OpenClose), AldaRaSub.AldaRaFun.AldaRaGetNum(Zt)) + "  </td>\n";
                            BeltedorReturn = BeltedorReturn + "<td>\n  IP：" + HttpUtility.HtmlEncode(Ip) + "<br>端口：" + HttpUtility.HtmlEncode(Dk) + "  </td>\n";
                            BeltedorReturn = BeltedorReturn + "<td>\n " + HttpUtility.HtmlEncode(Bj) + "  </td>\n";
                            BeltedorReturn = BeltedorReturn + "<td width=100>\n";
                            // The edit link reopens this method's add branch with the row's Id,
                            // which prefills the form.
                            BeltedorReturn = BeltedorReturn + HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=add&CallalorId=" + Id, "ar xan_black", "auto", "") + AllVar.DVarSpace;
                            // The class argument closes its quote and adds onclick calling
                            // checkclick with the Tsxx_Qdczcl text. This only takes effect where
                            // FunAnBackHrefCss writes the class inside a double-quoted attribute.
                            BeltedorReturn = BeltedorReturn + HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Sc, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=del&CallalorId=" + Id, "ar xan_black \" onclick=\"checkclick('" + TalraRa.BeltedorSetTs.Tsxx_Qdczcl + "');", "auto", "") + AllVar.DVarSpace;
                            BeltedorReturn = BeltedorReturn + "</td>\n";
                            BeltedorReturn = BeltedorReturn + "<tr>\n";
                        }
                        ListTable.Dispose();
                    }
                    finally
                    {
                        if (ListTable != null)
                        {
                            ListTable.Dispose();
                        }
                    }
                    BeltedorReturn = BeltedorReturn + "</table>\n";
                    BeltedorReturn = BeltedorReturn + "<div class='CallalorNoBorder'>\n";
                    // Record now equals the number of rows on this page, so each button tells the
                    // script how many CallalorDoRecord checkboxes exist, numbered 1 to Record.
                    BeltedorReturn = BeltedorReturn + "<input type=button value='" + TalraRa.BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + Record + ")' class=\"antjk\">";
                    BeltedorReturn = BeltedorReturn + "<input type=button value='" + TalraRa.BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + Record + ")' class=\"antjk\">";
                    BeltedorReturn = BeltedorReturn + "<input type=button value='" + TalraRa.BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + Record + ")' class=\"antjk\">\n";
                    BeltedorReturn = BeltedorReturn + "<input type=hidden name=CallalorCount value='" + Record + "'><b style='color:#ff0000;'>" + TalraRa.BeltedorSetTs.Tsxx_Xzndcz + "</b>\n";
                    // The single DoChoice radio names the bulk action; the hidden CallalorType and
                    // CallalorDalvobex fields below travel with it.
                    BeltedorReturn = BeltedorReturn + "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Sc;
                    BeltedorReturn = BeltedorReturn + "<input type=hidden name=CallalorType value='donfordoallchoice'>\n";
                    BeltedorReturn = BeltedorReturn + "<input type=hidden name=CallalorDalvobex value='" + CallalorDalvobex + "'>\n";
                    BeltedorReturn = BeltedorReturn + "<input type=submit value='" + TalraRa.BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + TalraRa.BeltedorSetTs.Tsxx_Qdczcl + "');\">\n";
                    BeltedorReturn = BeltedorReturn + "</div>\n";
                    BeltedorReturn = BeltedorReturn + "</form>\n";
                    // FunGetPage gets the total row count, the page size, the clamped page number
                    // and the PageHref stored at the start of this branch.
                    BeltedorReturn = BeltedorReturn + BeltedorGetFun.FunGetPage(AllRows, BeltedorCount, PageNum, AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.PageHref));
                    break;
            }
            // The footer is appended after whichever branch ran, so del and aok also end with it
            // after FunTsxx.
            BeltedorReturn = BeltedorReturn + HdhStruct.AdminRightFot();
            return BeltedorReturn;
        }
    }

}
