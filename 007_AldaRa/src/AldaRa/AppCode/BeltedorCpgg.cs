/*
 * Builds an admin page, returned as one HTML string, for maintaining product specification names
 * and their values, all kept in the CallalorGgsx table. It first applies the action named by the
 * CallalorType request value. A name row (CallalorLb 0) also owns an int column of the same name
 * in CallalorGgzh, so adding or deleting a name changes database schema as well as rows. Value
 * rows hold their parent name's CallalorId in CallalorLb, and CallalorPl orders rows within each
 * CallalorLb group. The listing emits one form per row whose hidden fields post back as addok,
 * while delete and reorder use links carrying del, upp or dnn, and SQL text is escaped through
 * SqlText and SqlName.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TalraRa;
using FennoNor;
using AldaRaSub;

namespace AldaRa.AppCode
{
    /// <summary>
    /// Has no fields; BeltedorSetGg takes all its input from the request and session through
    /// AldaRaFun, and the two private helpers only escape text for SQL.
    /// </summary>
    public class BeltedorCpgg
    {
        /// <summary>
        /// Appends header fragments, then switches on CallalorType. The addok, del, upp and dnn
        /// branches change data and call FunTsxx with a success message and a return URL. Any other
        /// value renders the list. The closing fragments come after the switch.
        /// </summary>
        public string BeltedorSetGg()
        {
            // Type tag for this page: it is written into CallalorGglx by the insert below and used
            // to filter the name list, so only names inserted with the same tag are listed.
            string CallalorBdz = AllVar.SysGgsxCpgg;
            string re = "";
            string sql = "";
            string Donformc = "";
            string Donforbl = "";
            string Donforbz = "";
            // Holds the new row's CallalorPl as text, so it can be concatenated straight into the
            // insert.
            string CallalorPlwz;
            // hc supplies the message passed to FunHistoryBack when an edit or reorder names a row
            // that does not exist.
            BeltedorAllCw hc = new BeltedorAllCw();//系统错误提示
            // CallalorLb is turned into a number and back into a string, so later comparisons with
            // "0" and the concatenation into SQL use a numeric form. "0" means the page works on
            // specification names. Any other value is the CallalorId of a parent name, whose values
            // are listed.
            string CallalorClass = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLb")).ToString();
            int CallalorId = 0;

            // Selects the action: addok, del, upp or dnn; anything else, including an empty value,
            // renders the list.
            string CallalorClass2 = AldaRaFun.AldaRaRequest("CallalorType");
            // zlm is echoed back as a hidden field in each rendered form, so a post keeps the same
            // AllVar.HdhVarZblm value.
            string zlm = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);

            // HdhxmClass is used only for Zlm, the caption of the link from a name row to its
            // values.
            BeltedorAllXm HdhxmClass = new BeltedorAllXm();

            // Donforxh carries an id as text for concatenation into SQL and links; the listing
            // reuses it for each rendered row.
            string Donforxh;//主键分类ID

            // AdminRightTop opens the page, and an AdminRightL/AdminRightR pair holds the back
            // link to the session's AdminHref. The AdminRightL opened below wraps the body and is
            // closed by AdminRightR after the switch.
            re = re + HdhStruct.AdminRightTop("商品规格管理中心");
            re = re + HdhStruct.AdminRightL();
            re = re + HdhStruct.FunAnBackHref("规格属性名列表", AldaRaFun.FunGetSesVal(AllVar.AdminHref), "auto");

            re = re + HdhStruct.AdminRightR();



            re = re + HdhStruct.AdminRightL();


            switch (CallalorClass2)
            {
                // addok saves a submitted form; whether a CallalorId was posted decides between
                // update and insert.
                case "addok":
                    HdhAdminMain.AdminIsDemo();
                    // The raw CallalorId and each text field are passed to websafe.OutFeiFa before
                    // use; the id is then reduced to a number by AldaRaGetNum.
                    websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId"));
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                    Donforxh = CallalorId.ToString();
                    Donformc = AldaRaFun.AldaRaRequest("CallalorMc");
                    websafe.OutFeiFa(Donformc);
                    Donforbl = AldaRaFun.AldaRaRequest("CallalorBl");
                    websafe.OutFeiFa(Donforbl);
                    Donforbz = AldaRaFun.AldaRaRequest("CallalorSm");
                    websafe.OutFeiFa(Donforbz);

                    // A positive CallalorId edits an existing row. Zero or less inserts a new one.
                    if (CallalorId > 0)
                    {
                        //修改已有记录
                        sql = "select count(CallalorId) from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorId=" + Donforxh;
                        // The edit target must exist; a count of zero calls FunHistoryBack with
                        // hc.Error_Czcw.
                        if (AldaRaData.CountCmd(sql) == 0)
                        {
                            AldaRaFun.FunHistoryBack(hc.Error_Czcw);
                        }
                        // The update leaves CallalorBl and CallalorPl unchanged, because the variable
                        // name is also a column name in other tables. The edit form also posts no
                        // CallalorBl, since that input is disabled.
                        sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Set CallalorMc='" + SqlText(Donformc) + "',CallalorLb=" + CallalorClass + ",CallalorSm='" + SqlText(Donforbz) + "'  where CallalorId=" + Donforxh;
                    }
                    else
                    {
                        // Only names, group "0", own a column, so only they get the column check
                        // and the duplicate-variable check; values go straight to positioning.
                        if (CallalorClass == "0")
                        {
                            // If CallalorGgzh already has a column with this name, the insert is
                            // refused so that the later ALTER TABLE cannot collide.
                            if (AldaRaData.FieldIsExists(Donforbl, TalraRa.AllVar.SjkQz() + "CallalorGgzh"))
                            {
                                AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                            }
                            else
                            {
                                // A variable already used by another name row in group 0 is
                                // refused with the same message as an existing column.
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorBl='" + SqlText(Donforbl) + "' and CallalorLb=" + CallalorClass;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                                sql = "select count(CallalorId) from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorBl='" + SqlText(Donforbl) + "' and CallalorLb=" + CallalorClass;
                                if (AldaRaData.CountCmd(sql) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                                }
                            }
                        }

                        //获得新增位置
                        sql = "select count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorPl>=0 and CallalorLb=" + CallalorClass;
                        // The new row goes after the highest non-negative position in its group.
                        // If that highest CallalorPl is 4, CallalorPlwz becomes "5"; a group with
                        // no such rows starts at "0". Rows with negative positions are ignored by
                        // both queries.
                        if (AldaRaData.CountCmd(sql) > 0)
                        {
                            sql = "select top 1 CallalorPl from " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Where CallalorPl>=0 and CallalorLb=" + CallalorClass + "  order by CallalorPl Desc";
                            // The stored position is read through Convert.ToInt16, so a value
                            // outside the Int16 range makes it throw OverflowException.
                            CallalorPlwz = Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(sql, "CallalorPl")) + 1);
                        }
                        else
                        {
                            CallalorPlwz = "0";
                        }

                        // The int column is added to CallalorGgzh before the row is inserted, so the
                        // column already exists when the name appears in the list.
                        if (CallalorClass == "0")
                        {
                            // SqlName brackets the column name, so a variable such as a]b becomes
                            // [a]]b] in the ALTER statement.
                            sql = "alter table " + TalraRa.AllVar.SjkQz() + "CallalorGgzh Add " + SqlName(Donforbl) + " int";
                            AldaRaData.ExecuteCmd(sql);
                        }
                        // CallalorGglx receives the page's type tag, which the name listing
                        // filters on; CallalorLb is the numeric group taken from the request.
                        sql = "insert into " + TalraRa.AllVar.SjkQz() + "CallalorGgsx(CallalorMc,CallalorPl,CallalorBl,CallalorSm,CallalorLb,CallalorGglx) values('" + SqlText(Donformc) + "'," + CallalorPlwz + ",'" + SqlText(Donforbl) + "','" + SqlText(Donforbz) + "'," + CallalorClass + ",'" + SqlText(CallalorBdz) + "')";
                    }
                    // Runs whichever statement the branch above left in sql: the update for an
                    // edit or the insert for a new row.
                    AldaRaData.ExecuteCmd(sql);

                    // The return URL appends CallalorLb, so the list reopens at the same level,
                    // either the names or one parent's values.
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + CallalorClass + "");

                    break;

                // del removes one row by CallalorId, dropping the row's column from the related
                // tables first.
                case "del":
                    HdhAdminMain.AdminIsDemo();
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                    string CallalorBl;

                    // The variable name is read before the delete because it is the column name to
                    // drop, and it cannot be read once the row is gone.
                    sql = "select CallalorBl From " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Where CallalorId=" + CallalorId + "";
                    //执行删除动作
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        // A row whose stored CallalorBl is empty or NULL (DBNull prints as an
                        // empty string) drops no column; the value add form below posts no
                        // CallalorBl field.
                        if (dt.Rows.Count > 0 && dt.Rows[0][0].ToString().Length > 0)
                        {
                            CallalorBl = dt.Rows[0][0].ToString();
                            // The column is dropped from all three tables (CallalorGgzh, CallalorDdmx
                            // and CallalorGwc) before the row itself is removed. If the row is not
                            // found, no column is dropped, and the delete below affects nothing.
                            sql = "alter table " + TalraRa.AllVar.SjkQz() + "CallalorGgzh Drop Column " + SqlName(CallalorBl);
                            AldaRaData.ExecuteCmd(sql);
                            sql = "alter table " + TalraRa.AllVar.SjkQz() + "CallalorDdmx Drop Column " + SqlName(CallalorBl);
                            AldaRaData.ExecuteCmd(sql);
                            sql = "alter table " + TalraRa.AllVar.SjkQz() + "CallalorGwc Drop Column " + SqlName(CallalorBl);
                            AldaRaData.ExecuteCmd(sql);

                        }
                        dt.Dispose();

                    }
                    // This delete runs whether or not the select above found a row.
                    sql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorGgsx where CallalorId=" + CallalorId;
                    AldaRaData.ExecuteCmd(sql);

                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + CallalorClass + "");
                    break;

                // upp swaps the row's CallalorPl with that of the nearest row before it in the
                // same group.
                case "upp":

                    HdhAdminMain.AdminIsDemo();
                    Donforxh = AldaRaFun.AldaRaRequest("CallalorId");
                    websafe.OutFeiFa(Donforxh);
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                    // The existence check and the position lookup both filter on CallalorLb and
                    // CallalorId together, so the row must belong to the group named in the
                    // request.
                    sql = "select count(CallalorId) from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz()+"CallalorGgsx where CallalorLb=" + CallalorClass + " and CallalorId = " + CallalorId + "";
                    if (AldaRaData.CountCmd(sql) == 0)
                    {
                        AldaRaFun.FunHistoryBack(hc.Error_Czcw);
                    }
                    sql = "select CallalorPl from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz()+ "CallalorGgsx where CallalorLb=" + CallalorClass + " and CallalorId = " + CallalorId + "";
                    // locId stays text and is concatenated directly into the comparisons that
                    // follow.
                    string locId = AldaRaData.GetFieldValue(sql, "CallalorPl");

                    // Zero rows positioned before this one means it is already first: no update
                    // runs, and the success message still follows.
                    sql = "select count(CallalorPl) from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz()+ "CallalorGgsx where CallalorLb=" + CallalorClass + " and  CallalorPl < " + locId + "";
                    if (AldaRaData.CountCmd(sql) > 0)
                    {
                        sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorGgsx" +
                             " where CallalorLb=" + CallalorClass + " and  CallalorPl < " + locId + "  order by CallalorPl Desc ";
                        // locLmX is the predecessor's id and locTop its position; GetFieldValue
                        // runs the same ordered query once for each column.
                        string locLmX = AldaRaData.GetFieldValue(sql, "CallalorId");
                        string locTop = AldaRaData.GetFieldValue(sql, "CallalorPl");


                        // Swap: with this row at CallalorPl 3 and its predecessor at 1, this row
                        // gets 1 and the predecessor gets 3. Both updates also filter on the
                        // group.
                        sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Set CallalorPl=" + locTop + " Where CallalorLb=" + CallalorClass + " and CallalorId=" + CallalorId + "";
                        AldaRaData.ExecuteCmd(sql);

                        sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Set CallalorPl=" + locId + " Where CallalorLb=" + CallalorClass + " and CallalorId=" + locLmX + "";
                        AldaRaData.ExecuteCmd(sql);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + CallalorClass + "");

                    break;

                // dnn mirrors upp, swapping positions with the nearest row after this one in the
                // same group.
                case "dnn":
                    HdhAdminMain.AdminIsDemo();
                    Donforxh = AldaRaFun.AldaRaRequest("CallalorId");
                    websafe.OutFeiFa(Donforxh);
                    CallalorId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
                    sql = "select count(CallalorId) from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz()+"CallalorGgsx where CallalorLb=" + CallalorClass + " and CallalorId = " + CallalorId + "";
                    if (AldaRaData.CountCmd(sql) == 0)
                    {
                        AldaRaFun.FunHistoryBack(hc.Error_Czcw);
                    }
                    sql = "select CallalorPl from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz()+ "CallalorGgsx where CallalorLb=" + CallalorClass + " and CallalorId = " + CallalorId + "";
                    locId = AldaRaData.GetFieldValue(sql, "CallalorPl");

                    // Zero rows positioned after this one means it is already last, and the
                    // positions stay as they are.
                    sql = "select count(CallalorPl) from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz()+ "CallalorGgsx where CallalorLb=" + CallalorClass + " and CallalorPl > " + locId + "";
                    if (AldaRaData.CountCmd(sql) > 0)
                    {
                        // Ascending order picks the smallest position greater than the current
                        // one, the immediate successor.
                        sql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + TalraRa.AllVar.SjkQz() + "CallalorGgsx" +
                            " where CallalorLb=" + CallalorClass + " and CallalorPl > " + locId + " order by CallalorPl Asc ";
                        string locLmX = AldaRaData.GetFieldValue(sql, "CallalorId");
                        string locTop = AldaRaData.GetFieldValue(sql, "CallalorPl");


                        // Example: this row at 2 and its successor at 5 end up with this row at 5
                        // and the successor at 2.
                        sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Set CallalorPl=" + locTop + " Where CallalorLb=" + CallalorClass + " and CallalorId=" + CallalorId + "";
                        AldaRaData.ExecuteCmd(sql);

                        sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Set CallalorPl=" + locId + " Where CallalorLb=" + CallalorClass + " and CallalorId=" + locLmX + "";
                        AldaRaData.ExecuteCmd(sql);

                        
                    }

                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + CallalorClass + "");

                    break;

                // Any other CallalorType renders the list for group CallalorClass: an add row
                // first, then one editable row per stored record.
                default:

                    // Group "0" lists names with a variable column. Any other group lists that
                    // parent's values, with the parent's name and a picture column.
                    if (CallalorClass == "0")
                    {
                        re = re + "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                        re = re + "<tr class='bjsls'><td width=10></td>\n";

                        re = re + "<td width=\"170\" align='center'><b class='white'>商品规格</b></td>\n";
                        re = re + "<td width=\"170\" align='center'><b class='white'>规格变量</b></td>\n";
                        re = re + "<td width=\"170\" align='center'><b class='white'>规格说明</b></td>\n";
                        
                        re = re + "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                        re = re + "</tr>\n";

                        //加入原始添加栏


                        re = re + "<form action=\"?action=ok\" method=\"post\">";
                        // In this branch Donformc, Donforbl and Donforbz still hold the empty
                        // strings set at the top, so the add row's inputs start blank.
                        re = re + "<tr><td width=10></td>\n";

                        re = re + "<td align='center'><input type='text' value='" + Donformc + "' name='CallalorMc' /></td>\n";
                        re = re + "<td align='center'><input type='text' value='" + Donforbl + "' name='CallalorBl' /></td>\n";
                        re = re + "<td align='center'><input type='text' value='" + Donforbz + "' name='CallalorSm' /></td>\n";

                        re = re + "<td height=\"30\" align='center'>\n";
                        re = re + "<input type='submit' value='增 加' class='xan' />";
                        re = re + HdhStruct.BtnSubHide(TalraRa.AllVar.HdhVarZblm, zlm);
                        // These hidden fields send the post to addok within the same group. Unlike
                        // the row forms below, this form posts no CallalorId.
                        re = re + HdhStruct.BtnSubHide("CallalorType", "addok");
                        re = re + HdhStruct.BtnSubHide("CallalorLb", CallalorClass);
                        re = re + "</td>\n";
                        re = re + "</tr>\n";
                        re = re + "</form>";

                        // Only names of this page's type are listed. The type is the same
                        // CallalorGglx stored on insert.
                        sql = "select CallalorId,CallalorMc,CallalorBl,CallalorSm from " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Where CallalorLb=0 and CallalorGglx='" + SqlText(CallalorBdz) + "' Order By CallalorPl Asc ";

                    }
                    else
                    {
                        // Value list: the second column shows the parent name instead of a
                        // variable, and the third column holds a picture.
                        re = re + "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
                        re = re + "<tr class='bjsls'><td width=10></td>\n";

                        re = re + "<td width=\"170\" align='center'><b class='white'>规格属性</b></td>\n";
                        re = re + "<td width=\"170\" align='center'><b class='white'>所属规格</b></td>\n";
                        re = re + "<td width=\"170\" align='center'><b class='white'>属性图片</b></td>\n";

                        re = re + "<td height=\"30\" align='center'><b class='white'>管  理</b></td>\n";
                        re = re + "</tr>\n";


                        //加入原始添加栏

                        re = re + "<form action=\"?action=ok\" method=\"post\">";
                        re = re + "<tr><td width=10></td>\n";

                        // Values get no CallalorBl input, so the value add form posts only a name
                        // and CallalorSm.
                        re = re + "<td align='center'><input type='text' value='" + Donformc + "' name='CallalorMc' /></td>\n";

                        // The parent name is looked up by using CallalorClass as a CallalorId.
                        sql = "select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Where CallalorId=" + CallalorClass + "";
                        re = re + "<td align='center'><b>【" + HttpUtility.HtmlEncode(AldaRaData.GetFieldValue(sql, "CallalorMc")) + "】</b></td>\n";
                        // For values, CallalorSm holds the picture path or URL that the list shows
                        // under the field.
                        re = re + "<td align='center'><input type='text' value='" + Donforbz + "' name='CallalorSm' /></td>\n";

                        re = re + "<td height=\"30\" align='center'>\n";
                        re = re + "<input type='submit' value='增 加' class='xan' />";
                        re = re + HdhStruct.BtnSubHide(TalraRa.AllVar.HdhVarZblm, zlm);
                        re = re + HdhStruct.BtnSubHide("CallalorType", "addok");
                        re = re + HdhStruct.BtnSubHide("CallalorLb", CallalorClass);
                        re = re + "</td>\n";
                        re = re + "</tr>\n";
                        re = re + "</form>";

                        // Value rows are filtered only by parent, not by CallalorGglx.
                        sql = "select CallalorId,CallalorMc,CallalorBl,CallalorSm from " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Where CallalorLb=" + CallalorClass + " Order By CallalorPl Asc ";
                    }




                    //输出数据

                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        // Each record becomes its own form, so pressing its button posts only that
                        // record's fields.
                        foreach (DataRow dr in dt.Rows)
                        {
                            Donforxh = dr[0].ToString();
                            // Text fields are HTML-encoded before they go into value attributes;
                            // the id is used as read.
                            Donformc = HttpUtility.HtmlEncode(dr[1].ToString());
                            Donforbl = HttpUtility.HtmlEncode(dr[2].ToString());
                            Donforbz = HttpUtility.HtmlEncode(dr[3].ToString());

                            re = re + "<form action=\"?action=ok\" method=\"post\">";
                            re = re + "<tr><td width=10></td>\n";

                            re = re + "<td align='center'><input type='text' value='" + Donformc + "' name='CallalorMc' /></td>\n";


                            if (CallalorClass == "0")
                            {
                                re = re + "<td align='center'><input type='text' value='" + Donforbl + "' name='CallalorBl' disabled /></td>\n";
                            }
                            else
                            {
                                // Reusing sql inside the loop does not disturb it, because the
                                // rows were already loaded into dt. The parent name is queried
                                // again for each row.
                                sql = "select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorGgsx Where CallalorId=" + CallalorClass + "";
                                re = re + "<td align='center'>" + HttpUtility.HtmlEncode(AldaRaData.GetFieldValue(sql, "CallalorMc")) + "</td>\n";
                            }


                            re = re + "<td align='center'>";
                            re = re + "<input type='text' value='" + Donforbz + "' name='CallalorSm' />";

                            if (CallalorClass != "0")
                            {
                                // A picture is only shown for values whose CallalorSm is not blank.
                                if (!string.IsNullOrEmpty(Donforbz.Trim()))
                                {
                                    if (Donforbz.ToLower().IndexOf("http://") >= 0)
                                    {
                                        // The onload script caps each dimension at 100 pixels once
                                        // the image has loaded.
                                        re = re + "<br /><img src=\"" + Donforbz + "\" border=0 onload=\"if(this.width>" + 100 + "){this.width=" + 100 + ";}if(this.height>" + 100 + "){this.height=" + 100 + ";}\" />";
                                    }
                                    else
                                    {
                                        string filename_c;
                                        filename_c = BeltedorUpWj.UpWj_Djml;
                                        re = re + "<br /><img src=\"" + filename_c + Donforbz + "\" border=0 onload=\"if(this.width>" + 100 + "){this.width=" + 100 + ";}if(this.height>" + 100 + "){this.height=" + 100 + ";}\" />";
                                    }

                                }
                            }
                            re = re + "</td>\n";


                            re = re + "<td height=\"30\" align='center'>\n";
                            re = re + "<input type='submit' value='修 改' class=\"anonered\" />";
                            re = re + HdhStruct.BtnSubHide(TalraRa.AllVar.HdhVarZblm, zlm);
                            re = re + HdhStruct.BtnSubHide("CallalorType", "addok");
                            re = re + HdhStruct.BtnSubHide("CallalorLb", CallalorClass);
                            // Every existing row posts its CallalorId, so submitting it edits rather
                            // than inserts.
                            re = re + HdhStruct.BtnSubHide("CallalorId", Donforxh);
                            // The delete button carries a confirmation text. The added line warns
                            // that the matching fields are cleared, which matches the column drops
                            // in del.
                            re = re + HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=del&CallalorId=" + Donforxh, "anblue", BeltedorSetTs.Tsxx_Qdsccjl + "\\n\\n对应版本下的字段全部清除。");
                            // The up and down links carry CallalorLb, so upp and dnn find the row
                            // within its group; both links use BeltedorSetTs.Tsxx_Xqyyw as their
                            // confirmation text.
                            re = re + HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=upp&CallalorLb=" + CallalorClass + "&CallalorId=" + Donforxh, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                            re = re + HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=dnn&CallalorLb=" + CallalorClass + "&CallalorId=" + Donforxh, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                            if (CallalorClass == "0")
                            {
                                // A name row links to its own values by passing its id as
                                // CallalorLb.
                                re = re + HdhStruct.FunAnBackHrefCss(HdhxmClass.Zlm, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorLb=" + Donforxh + "", "anonered", "auto","");
                            }
                            else
                            {
                                // CallalorFromId carries the value id and the parent id, joined by a
                                // comma.
                                re = re + HdhStruct.FunAnBackHrefCss("选取图片", "?CallalorKenbest=sck&get=ok&lx=ggsx&CallalorFromId=" + Donforxh + "," + CallalorClass + "", "anonered", "auto","");
                            }
                            re = re + "</td>\n";


                            re = re + "</tr>\n";
                            re = re + "</form>";
                        }

                        dt.Dispose();



                    }








                    // Closes the table opened in whichever branch rendered the header.
                    re = re + "</table>\n";

                    break;
            }





            // After the switch, these fragments close the body section opened near the top and
            // then the page, and the whole HTML is returned as one string.
            re = re + HdhStruct.AdminRightR();

            re = re + HdhStruct.AdminRightFot();

            return re;
        }

        /// <summary>
        /// Escapes text for a single-quoted SQL literal by doubling quotes: O'Neil becomes O''Neil,
        /// and null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns text into a bracketed identifier and doubles any closing bracket: a]b becomes
        /// [a]]b], and null gives [].
        /// </summary>
        private static string SqlName(string value)
        {
            return "[" + (value ?? "").Replace("]", "]]") + "]";
        }
    }
}
