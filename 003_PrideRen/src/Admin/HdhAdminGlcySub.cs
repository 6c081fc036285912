/*
 * Builds and handles three admin screens: the organization and department tree, the role list, and
 * the permission grid for one role. Each public method reads the request wrapper Hegr and the
 * context Gh and branches on Hegr.CallalorThree. The "del" and "addok" branches first pass a
 * permission check through BeltedorAdminMain.AdminIsDemoIsTrue, then write to the database and
 * answer through AldaRaFun or AldaRaVoid. The "add" branch renders a form that posts back with
 * CallalorThree=addok, and the default branch renders the listing. The organization tree depends
 * on CallalorJgbm codes in which each level appends three characters, and the permission grid
 * stores every grant as a pipe-separated string.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using TalraRa.BeltedorModel;
using AldaRaSub;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace PrideRen.Admin
{
    /// <summary>
    /// 管理用户的一些基本信息
    /// </summary>
    public class HdhAdminGlcySub
    {
        public object HdhListStr { get; private set; }

        /// <summary>
        /// Handles the organization screen. "del" and "addok" act on the database and leave AdHTML
        /// empty, because their response comes from the AldaRaFun and AldaRaVoid calls. "add"
        /// returns the create or edit form. Any other value of CallalorThree returns the tree
        /// listing. The prefix returned by AllVar.SjkQz() is put in front of every table name here,
        /// as it is in the other methods.
        /// </summary>
        public string HdhAdminOrganization(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh) //机构
        { //部门
            StringBuilder AdHTML = new StringBuilder();
            string AdminHref = Hegr.AdminHref;
            // One entity instance serves every branch. In "del", "addok" and "add" it is filled
            // from the request. In the listing it is refilled from each row in turn, so after that
            // loop it holds the last row's values.
            BeltedorEnCallalorZzjg AldaRaZzjg = new BeltedorEnCallalorZzjg();
            switch (Hegr.CallalorThree)
            {
                case "del":
                    // Only the write branches check the "jgbmgl" permission code. The "add" form
                    // and the listing are built without that check here.
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "jgbmgl", false))
                    {
                        // requestValue reads the id from the request, and setValue is then called
                        // with that id. The descendant check below works from CallalorJgbm, so
                        // that code must be populated before the check runs.
                        AldaRaZzjg.requestValue();
                        AldaRaZzjg.setValue(AldaRaZzjg.CallalorId.ToString(), 1);
                        int IntReturn = 0;
                        // Builds a condition that takes the first N characters of CallalorJgbm,
                        // where N is the length of the node's own code, and excludes the node
                        // itself. That matches every descendant. For example, the code "001002"
                        // has length 6, so "001002003" matches because its first six characters
                        // are "001002". HdhSqlAcsFun supplies the substring function name for the
                        // active database. Single quotes are doubled so the code stays inside the
                        // SQL literal.
                        string Sqlxj = HdhSqlAcsFun.HdhGetSomeString() + "(CallalorJgbm,1," + AldaRaZzjg.CallalorJgbm.Length.ToString() + ")='" + AldaRaZzjg.CallalorJgbm.Replace("'", "''") + "' and CallalorId<>" + AldaRaZzjg.CallalorId;
                        int Countxj = AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorZzjg where " + Sqlxj);
                        // The delete runs only when no descendant exists. Otherwise IntReturn
                        // stays 0, and the failure branch below tells the user to check for lower
                        // departments.
                        if (Countxj.Equals(0))
                        {
                            IntReturn = AldaRaData.ExecuteCmd("delete from  " + AllVar.SjkQz() + "CallalorZzjg where CallalorId=" + AldaRaZzjg.CallalorId);
                        }
                        // The outcome is judged only by a positive affected-row count. A delete
                        // that matched no row shows the same failure message as a blocked one.
                        if (IntReturn > 0)
                        {
                            AldaRaFun.FunTsxx("删除成功！", AdminHref);
                        }
                        else
                        {
                            // Sends the browser back with the message instead of rendering a page,
                            // so the method returns an empty string.
                            AldaRaFun.FunHistoryBack("删除失败！请检查是否有下级部门或员工或客户！");
                        }
                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("没有操作权限！");
                    }
                    break;
                case "addok":
                    // Saving also requires "jgbmgl". A CallalorId of zero or below from the posted
                    // form means a new record, and any other value means an update.
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "jgbmgl", false))
                    {
                        AldaRaZzjg.requestValue();
                        int Rebackint = 0;
                        if (AldaRaZzjg.CallalorId <= 0)
                        {
                            Rebackint = AldaRaZzjg.insertValue(Gh, AldaRaZzjg);//直接添加
                        }
                        else
                        {
                            Rebackint = AldaRaZzjg.updateValue(Gh, AldaRaZzjg);//更新操作
                        }
                        // A return of 0 from insertValue or updateValue counts as failure. Any
                        // other value counts as success.
                        if (Rebackint.Equals(0))
                        {
                            AldaRaVoid.AldaRaSubEmptyBack("", "机构或部门保存失败！");
                        }
                        else
                        {
                            // The form is opened in a frame by aldaRaOpenIframes from the listing.
                            // On success the "parent" target is passed so the listing around the
                            // frame is reloaded.
                            AldaRaVoid.AldaRaParentReload("机构或部门保存处理完成。", "", "parent");
                        }
                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("没有操作权限！");
                    }
                    break;
                case "add"://添加下级节点
                    // One form serves both adding a child and editing. Each row's "新增" link passes
                    // the parent's code in AldaraJgbm, while the "修改" link passes CallalorId
                    // instead.
                    AldaRaZzjg.requestValue();
                    // The incoming parent code is copied before any change, because the edit path
                    // below overwrites AldaraJgbm with the computed parent. The label further down
                    // needs the original value. The header's "新增" link sends no AldaraJgbm, which
                    // gives the length below 3 that selects the "机构门店" label.
                    string xxH = AldaRaZzjg.AldaraJgbm;//下级部门的编码
                    // A positive id means edit mode, so the stored record is loaded to prefill the
                    // fields.
                    if (AldaRaZzjg.CallalorId > 0)
                    {
                        AldaRaZzjg.setValue(AldaRaZzjg.CallalorId.ToString(), 1);//如果是修改时操作
                    }
                    AdHTML.Append("<table border=0 width=100% cellapdding=5 cellspacing=0>\n");
                    AdHTML.Append("<form action='?admin=ok' method='post'>\n");
                    // The parent selector appears only when editing a node whose code is longer
                    // than three characters, that is, a node below the top level. New nodes and
                    // top-level nodes carry their parent code in a hidden field instead.
                    if (AldaRaZzjg.CallalorId > 0 && AldaRaZzjg.CallalorJgbm.Length > 3)//是修改部门或机构时进行显示选择上级菜单
                    {
                        AdHTML.Append("<tr>\n");
                        AdHTML.Append("<td width='100'><b>上级部门:</b></td><td>\n");
                        // The parent's code is the node's own code minus its last three
                        // characters. For example, "001002" becomes "001", and that option is
                        // preselected in the dropdown.
                        AldaRaZzjg.AldaraJgbm = (AldaRaZzjg.CallalorJgbm).Substring(0, (AldaRaZzjg.CallalorJgbm).Length - 3);//查找上级部门
                        // Lists every node whose code does not start with the edited node's code.
                        // The node and its whole subtree are therefore left out of the choices, so
                        // a node cannot be moved under itself or under one of its descendants.
                        using (DataTable TechTable = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorZzjg where " + HdhSqlAcsFun.HdhGetSomeString() + "(CallalorJgbm,1," + AldaRaZzjg.CallalorJgbm.Trim().Length + ")<> '" + AldaRaZzjg.CallalorJgbm.Replace("'", "''") + "' order by CallalorJgbm asc"))
                        {
                            AdHTML.Append("<select name='AldaraJgbm' size=1>");
                            foreach (DataRow TechRow in TechTable.Rows)
                            {
                                BeltedorEnCallalorZzjg TechHe = new BeltedorEnCallalorZzjg();
                                TechHe.getDrData(TechRow);
                                // Options are indented by (code length / 3) * 2 non-breaking
                                // spaces for codes longer than three characters. For example, a
                                // six-character code gets four spaces and a three-character code
                                // gets none. The repeated 'a' characters only count out the spaces
                                // before they are replaced.
                                AdHTML.Append("<option value='" + TechHe.CallalorJgbm + "' " + (AldaRaZzjg.AldaraJgbm.Equals(TechHe.CallalorJgbm) ? " selected " : "") + ">" + (TechHe.CallalorJgbm.Trim().Length <= 3 ? "" : new string('a', (TechHe.CallalorJgbm.Length / 3) * 2).Replace("a", "&nbsp;")) + TechHe.CallalorJgmc + "</option>");
                            }
                            AdHTML.Append("</select>");
                        }
                        AdHTML.Append("</td>\n</tr>\n");
                    }
                    else
                    {
                        // Without a selector, the parent code taken from the request is posted
                        // back unchanged, so "addok" still knows where the node belongs.
                        AdHTML.Append("<input type='hidden' name='AldaraJgbm' value='" + AldaRaZzjg.AldaraJgbm + "'>");
                    }
                    AdHTML.Append("<tr>\n");
                    // Chooses the field label from the saved incoming parent code. A code shorter
                    // than three characters means a top-level entry.
                    AdHTML.Append("<td width='100'><b>" + (xxH.Length < 3 ? "机构门店" : "下属部门") + ":</b></td>\n");
                    AdHTML.Append("<td><input required type='text' name='CallalorJgmc' value='" + AldaRaZzjg.CallalorJgmc + "'></td>\n");
                    AdHTML.Append("</tr>\n");
                    AdHTML.Append("<tr>\n");
                    AdHTML.Append("<td width='100'><b>联系人:</b></td>\n");
                    AdHTML.Append("<td><input type='text' name='CallalorLxr' value='" + AldaRaZzjg.CallalorLxr + "'></td>\n");
                    AdHTML.Append("</tr>\n");
                    AdHTML.Append("<tr>\n");
                    AdHTML.Append("<td width='100'><b>联系电话:</b></td>\n");
                    AdHTML.Append("<td><input type='text' name='CallalorLxdh' value='" + AldaRaZzjg.CallalorLxdh + "'></td>\n");
                    AdHTML.Append("</tr>\n");
                    AdHTML.Append("<tr>\n");
                    AdHTML.Append("<td colspan=2><input type='submit' value='保存' onclick=\"checkclick('是否确认保存处理？');\" class=\"antjk\"></div></td>\n");
                    AdHTML.Append("</tr>\n");
                    // Posts CallalorJgsx as "2" when an existing non-top-level node is edited, and
                    // as "1" in every other case, including a newly added child. The listing shows
                    // this value in its 属性 column.
                    AdHTML.Append("<input type='hidden' name='CallalorJgsx' value='" + ((AldaRaZzjg.CallalorId > 0 && AldaRaZzjg.CallalorJgbm.Length > 3) ? "2" : "1") + "'>");
                    // CallalorKenbest and CallalorType are copied from the current request so the
                    // post to "?admin=ok" carries the same routing values. CallalorThree=addok
                    // selects the save branch.
                    AdHTML.Append("<input type='hidden' value='" + Hegr.CallalorKenbest + "' name='CallalorKenbest' />\n");
                    AdHTML.Append("<input type='hidden' value='" + Hegr.CallalorType + "' name='CallalorType' />\n");
                    AdHTML.Append("<input type='hidden' value='addok' name='CallalorThree' />\n");
                    // The node's current code and id travel as hidden fields. A posted id of zero
                    // or below makes "addok" insert, and a positive id makes it update.
                    AdHTML.Append("<input type='hidden' value='" + AldaRaZzjg.CallalorJgbm + "' name='CallalorJgbm' />\n");
                    AdHTML.Append("<input type='hidden' value='" + AldaRaZzjg.CallalorId + "' name='CallalorId' />\n");
                    AdHTML.Append("</form>\n");
                    AdHTML.Append("</table>\n");
                    break;
                default:
                    AdHTML.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                    AdHTML.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
                    AdHTML.Append("<td>");
                    AdHTML.Append("<b class='white'>机构或部门</b>");
                    AdHTML.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('新增机构部门','92%;','" + AdminHref + "&CallalorThree=add','modelLable','bmgl','hdhztl','hdhtckall','10')\"><i class=\"fa fa-plus-square\"></i>新增</a>");
                    AdHTML.Append("</td>\n");
                    AdHTML.Append("<td width=80 align='center'><b class='white'>属性</b></td>\n");
                    AdHTML.Append("<td width=\"80\" align='center'><b class='white'>联系人</b></td>\n");
                    AdHTML.Append("<td width=\"130\" align='center'><b class='white'>联系电话</b></td>\n");
                    AdHTML.Append("<td width=\"180\" align='center'><b class='white'>管理</b></td>\n");
                    AdHTML.Append("</tr>\n");
                    // Sorting by CallalorJgbm puts each child straight after its parent, because a
                    // child's code extends its parent's code. For example, the order becomes
                    // "001", "001001", "001002", "002", which yields the tree layout without any
                    // recursion.
                    using (DataTable AldaRaTable = AldaRaData.GetDataTable("select * from " + AllVar.SjkQz() + "CallalorZzjg order by CallalorJgbm asc"))
                    {
                        foreach (DataRow AldaRaDr in AldaRaTable.Rows)
                        {
                            AldaRaZzjg.getDrData(AldaRaDr);
                            string STR = "";
                            // Rows below the top level get (length / 3) * 2 non-breaking spaces
                            // followed by "|___". For example, "001001" gets four spaces, and
                            // "001001001" gets six.
                            if (AldaRaZzjg.CallalorJgbm.Trim().Length > 3)
                            {
                                STR = new string('a', (AldaRaZzjg.CallalorJgbm.Length / 3) * 2).Replace("a", "&nbsp;") + "|___";
                            }
                            AdHTML.Append("<tr><td style='padding:0px;'></td>\n");
                            AdHTML.Append("<td  style='padding:0px;'>" + STR + AldaRaZzjg.CallalorJgmc + "</td>\n");
                            AdHTML.Append("<td style='padding:0px;' align='center'>" + AldaRaZzjg.CallalorJgsx.ToString() + "</td>\n");
                            AdHTML.Append("<td style='padding:0px;' align='center' >" + AldaRaZzjg.CallalorLxr + "</td>\n");
                            AdHTML.Append("<td style='padding:0px;' align='center'>" + AldaRaZzjg.CallalorLxdh + "</td>\n");
                            AdHTML.Append("<td style='padding:0px;' align='center'>");
                            // The row's "新增" link passes this node's code as AldaraJgbm, which
                            // makes the node the parent of the new entry. The frame ids carry
                            // CallalorId so that each row opens its own frame.
                            AdHTML.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('新增【" + AldaRaZzjg.CallalorJgmc + "】的下级机构或部门','92%;','" + AdminHref + "&CallalorThree=add&AldaraJgbm=" + AldaRaZzjg.CallalorJgbm + "','modelLable','bmgl" + AldaRaZzjg.CallalorId + "','hdhztl','hdhtckall','10')\"><i class=\"fa fa-plus-square\"></i>新增</a>");
                            AdHTML.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('修改【" + AldaRaZzjg.CallalorJgmc + "】','92%;','" + AdminHref + "&CallalorThree=add&CallalorId=" + AldaRaZzjg.CallalorId + "','modelLable','xgbmgl" + AldaRaZzjg.CallalorId + "','hdhztl','hdhtckall','10')\"><i class=\"fa fa-edit\"></i>修改</a>");
                            // Deletion is a plain link with CallalorThree=del. A confirmation runs
                            // in the onclick handler, and the descendant check happens on the
                            // server in the "del" branch.
                            AdHTML.Append("<a class='anblue' href='" + AdminHref + "&CallalorThree=del&CallalorId=" + AldaRaZzjg.CallalorId + "' onclick=\"checkclick('确认删除？');\"><i class=\"fa fa-trash-o\"></i>删除</a>");
                            AdHTML.Append("</td>\n");
                            AdHTML.Append("</tr>\n");
                        }
                        AdHTML.Append("</table>\n");
                    }
                    break;
            }
            return AdHTML.ToString();
        }

        /// <summary>
        /// Handles the role screen with the same branch layout as the organization screen. The
        /// write branches check the "jsqxsz" permission code.
        /// </summary>
        public string HdhAdminRoleManage(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)//角色管理
        { //角色管理
            StringBuilder AdHTML = new StringBuilder();
            // Statements are collected in this list and passed together to
            // AldaRaData.ExecuteMoreCmd. Any positive result counts as success.
            List<string> SqlListStr = new List<string>();
            string SqlEnStr;
            string AdminHref = Hegr.AdminHref;
            BeltedorEnCallalorGljs AldaRaGljs = new BeltedorEnCallalorGljs();
            switch (Hegr.CallalorThree)
            {
                case "del":
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "jsqxsz", false))
                    {
                        AldaRaGljs.requestValue();
                        // The role's id is read from the request, then setValue is given that id.
                        AldaRaGljs.setValue(AldaRaGljs.CallalorId);
                        // The statements are queued in this order. Members of the role in
                        // CallalorGlcy are moved to jsid 9, the role's rows in CallalorGlqx are
                        // removed, and then the role itself is deleted. CallalorGly is compared as
                        // a quoted string, because the permission branch stores the role id there
                        // as text.
                        SqlEnStr = "update " + AllVar.SjkQz() + "CallalorGlcy set jsid=9 where jsid=" + AldaRaGljs.CallalorId;
                        SqlListStr.Add(SqlEnStr);
                        SqlEnStr = "delete from  " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + AldaRaGljs.CallalorId + "'";
                        SqlListStr.Add(SqlEnStr);
                        SqlEnStr = "delete from  " + AllVar.SjkQz() + "CallalorGljs where CallalorId=" + AldaRaGljs.CallalorId;
                        SqlListStr.Add(SqlEnStr);
                        if (AldaRaData.ExecuteMoreCmd(SqlListStr) > 0)
                        {
                            AldaRaFun.FunTsxx("删除成功！", AdminHref);
                        }
                        else
                        {
                            AldaRaFun.FunHistoryBack("删除失败！");
                        }

                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("没有操作权限！");
                    }
                    break;
                case "addok":
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "jsqxsz", false))
                    {
                        AldaRaGljs.requestValue();
                        int Rebackint = 0;
                        // A posted CallalorId of zero or below inserts a new role, and any other
                        // value updates that role. A return of 0 is reported as a failed save.
                        if (AldaRaGljs.CallalorId <= 0)
                        {
                            Rebackint = AldaRaGljs.insertValue(AldaRaGljs);//插入
                        }
                        else
                        {
                            Rebackint = AldaRaGljs.updateValue(AldaRaGljs);//更新操作
                        }
                        if (Rebackint.Equals(0))
                        {
                            AldaRaVoid.AldaRaSubEmptyBack("", "角色保存失败！");
                        }
                        else
                        {
                            // The role form is opened in a frame from the listing, so the "parent"
                            // target reloads the list around it after a save.
                            AldaRaVoid.AldaRaParentReload("角色保存处理完成。", "", "parent");
                        }
                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("没有操作权限！");
                    }
                    break;
                case "add":
                    AldaRaGljs.requestValue();
                    // setValue is called with the request id before the fields are written, so an
                    // edit link shows the stored name and order. The hidden CallalorId then
                    // decides between insert and update in "addok".
                    AldaRaGljs.setValue(AldaRaGljs.CallalorId);
                    AdHTML.Append("<table border=0 width=100% cellapdding=5 cellspacing=0>\n");
                    AdHTML.Append("<form action='?admin=ok' method='post'>\n");
                    AdHTML.Append("<tr>\n");
                    AdHTML.Append("<td width=\"100\"><b>角色名称:</b></td>\n");
                    AdHTML.Append("<td><input required type=\"text\" name=\"CallalorJsmc\" value=\"" + AldaRaGljs.CallalorJsmc + "\"></td>\n");
                    AdHTML.Append("</tr>\n");
                    AdHTML.Append("<tr>\n");
                    AdHTML.Append("<td width=\"100\"><b>角色排列:</b></td>\n");
                    // CallalorJspx is the value the listing sorts by.
                    AdHTML.Append("<td><input required type=\"text\" name=\"CallalorJspx\" value=\"" + AldaRaGljs.CallalorJspx + "\"></td>\n");
                    AdHTML.Append("</tr>\n");
                    AdHTML.Append("<tr>\n");
                    AdHTML.Append("<td colspan=2><input type=\"submit\" value=\"保存\" onclick=\"checkclick('是否确认保存处理？');\" class=\"antjk\"></div></td>\n");
                    AdHTML.Append("</tr>\n");
                    AdHTML.Append("<input type='hidden' value='" + Hegr.CallalorKenbest + "' name='CallalorKenbest' />\n");
                    AdHTML.Append("<input type='hidden' value='" + Hegr.CallalorType + "' name='CallalorType' />\n");
                    AdHTML.Append("<input type='hidden' value='addok' name='CallalorThree' />\n");
                    AdHTML.Append("<input type='hidden' value='" + AldaRaGljs.CallalorId + "' name='CallalorId' />\n");
                    AdHTML.Append("</form>\n");
                    AdHTML.Append("</table>\n");
                    break;
                default:
                    AdHTML.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                    AdHTML.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
                    AdHTML.Append("<td>");
                    AdHTML.Append("<b class='white'>角色名称</b>");
                    AdHTML.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('新增角色','92%;','" + AdminHref + "&CallalorThree=add','modelLable','bmgl','hdhztl','hdhtckall','10')\"><i class=\"fa fa-plus-square\"></i>新增</a>");
                    AdHTML.Append("</td>\n");
                    AdHTML.Append("<td width=\"80\" align='center'><b class='white'>排列顺序</b></td>\n");
                    AdHTML.Append("<td width=\"180\" align='center'><b class='white'>角色管理</b></td>\n");
                    AdHTML.Append("</tr>\n");
                    // Roles are listed by CallalorJspx, and ties are broken by CallalorId so that
                    // equal sort values keep a stable order.
                    SqlEnStr = "select * from " + AllVar.SjkQz() + "CallalorGljs order by CallalorJspx asc,CallalorId asc";
                    using (DataTable AldaRaTable = AldaRaData.GetDataTable(SqlEnStr))
                    {
                        foreach (DataRow AldaRaDr in AldaRaTable.Rows)
                        {
                            AldaRaGljs.getDrData(AldaRaDr);
                            AdHTML.Append("<tr><td style='padding:0px;'></td>\n");
                            AdHTML.Append("<td  style='padding:0px;'>" + AldaRaGljs.CallalorJsmc + "</td>\n");
                            AdHTML.Append("<td style='padding:0px;' align='center'>" + AldaRaGljs.CallalorJspx + "</td>\n");
                            AdHTML.Append("<td style='padding:0px;' align='center'>");
                            // The "配权限" link opens a different route, CallalorKenbest=gly with
                            // CallalorType=qxgl, and passes the role id as CallalorLb. That is the
                            // parameter HdhAdminPowerManage reads to choose the role whose grid it
                            // shows.
                            AdHTML.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('配置【" + AldaRaGljs.CallalorJsmc + "】的权限','92%;','?CallalorKenbest=gly&CallalorType=qxgl&CallalorLb=" + AldaRaGljs.CallalorId + "','modelLable','qxgl" + AldaRaGljs.CallalorId + "','hdhztl','hdhtckall','10')\"><i class=\"fa fa-edit\"></i>配权限</a>");
                            AdHTML.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('修改【" + AldaRaGljs.CallalorJsmc + "】','92%;','" + AdminHref + "&CallalorThree=add&CallalorId=" + AldaRaGljs.CallalorId + "','modelLable','xgbmgl" + AldaRaGljs.CallalorId + "','hdhztl','hdhtckall','10')\"><i class=\"fa fa-edit\"></i>修改</a>");
                            AdHTML.Append("<a class='anblue' href='" + AdminHref + "&CallalorThree=del&CallalorId=" + AldaRaGljs.CallalorId + "' onclick=\"checkclick('确认删除？');\"><i class=\"fa fa-trash-o\"></i>删除</a>");
                            AdHTML.Append("</td>\n");
                            AdHTML.Append("</tr>\n");
                        }
                        AdHTML.Append("</table>");
                    }
                    break;
            }
            return AdHTML.ToString();
        }

        /// <summary>
        /// Shows role buttons and, for the selected role, a grid of permission checkboxes. Every
        /// checkbox value has the form "Mkm|Zlm|Qxm" or "Mkm|Zlm|Qxm|Ztlm". The grants already
        /// stored for the role are read into one pipe-delimited string, and each box is prechecked
        /// by searching that string for its value wrapped in pipes. Saving replaces all of the
        /// role's rows in CallalorGlqx.
        /// </summary>
        public string HdhAdminPowerManage(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)//权限管理
        {
            // A pipe-delimited list of enabled model types. The 专题, 办公 and 网站 sections are
            // rendered only when "|n|" for their enum value occurs in it, while the section for
            // value 3 always renders.
            string AdminYymk = Gh.GhCallalorBeltedor.CallalorYymk;
            StringBuilder AdHTML = new StringBuilder();
            string SqlEnStr;
            string AdminHref = Hegr.AdminHref;
            string TempId, TempName;//临时变量
            // One instance is refilled from each row of the topic-column section.
            BeltedorEnCallalorZtlm AldaRaCate = new BeltedorEnCallalorZtlm();
            BeltedorEnCallalorGljs AldaRaAdminG = null;
            
            switch (Hegr.CallalorThree)
            {
                case "addok":
                    if (BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "jsqxsz", false))
                    {
                        List<string> SqlListStr = new List<string>();
                        // CallalorQxh holds the values of the checked boxes, and the code splits
                        // it on commas, one piece per box. CallalorLb is the role id sent by the
                        // form's hidden field.
                        string QxStr = AldaRaFun.AldaRaRequest("CallalorQxh", 0);
                        string EnLbStr = AldaRaFun.AldaRaRequest("CallalorLb", 0);
                        // The role id must give a non-zero number, or nothing is written.
                        if (AldaRaFun.AldaRaGetNum(EnLbStr).Equals(0))
                        {
                            AldaRaFun.FunHistoryBack("角色ID错误！");
                        }
                        else
                        {
                            try
                            {
                                string[] QxStrList = QxStr.Split(',');
                                if (QxStrList.Length > 0)
                                {
                                    // The role's existing grants are deleted first, and then one
                                    // insert is queued for each checked box. If nothing is
                                    // checked, QxStr splits into a single empty piece, which is
                                    // skipped, so only the delete runs and the role loses all its
                                    // grants.
                                    SqlEnStr = "delete from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + EnLbStr.Replace("'", "''") + "'";
                                    SqlListStr.Add(SqlEnStr);
                                    for (int i=0;i<QxStrList.Length;i++)
                                    {
                                        // Empty pieces, such as the result of an empty submission,
                                        // produce no insert.
                                        if (QxStrList[i].Length == 0) continue;
                                        // Each piece splits on '|'. If its last part gives a
                                        // positive number, all four columns are inserted with that
                                        // part as CallalorZtlm. For example, "0|0|2|15" gives Mkm
                                        // 0, Zlm 0, Qxm '2' and Ztlm 15. A value such as "7|0|3|0"
                                        // ends in 0, so only the first three columns are written.
                                        string[] QxStrArr = QxStrList[i].Split('|');
                                        if (AldaRaFun.AldaRaGetNum(QxStrArr[QxStrArr.Length - 1]) > 0)
                                        {
                                            SqlEnStr = "insert into " + AllVar.SjkQz() + "CallalorGlqx(CallalorGly,CallalorMkm,CallalorZlm,CallalorQxm,CallalorZtlm) values('" + EnLbStr.ToString().Replace("'", "''") + "'," + AldaRaFun.AldaRaGetNum(QxStrArr[0]) + "," + AldaRaFun.AldaRaGetNum(QxStrArr[1]) + ",'" + QxStrArr[2].Replace("'", "''") + "'," + AldaRaFun.AldaRaGetNum(QxStrArr[3]) + ")";
                                            SqlListStr.Add(SqlEnStr);
                                        }
                                        else
                                        {
                                            // The three-column form is used for values whose last
                                            // part does not give a positive number, and
                                            // CallalorZtlm is left out of the insert.
                                            SqlEnStr = "insert into " + AllVar.SjkQz() + "CallalorGlqx(CallalorGly,CallalorMkm,CallalorZlm,CallalorQxm) values('" + EnLbStr.ToString().Replace("'", "''") + "'," + AldaRaFun.AldaRaGetNum(QxStrArr[0]) + "," + AldaRaFun.AldaRaGetNum(QxStrArr[1]) + ",'" + QxStrArr[2].Replace("'", "''") + "')";
                                            SqlListStr.Add(SqlEnStr);
                                        }
                                    }

                                    // On success the browser returns to this screen with the same
                                    // role selected, through CallalorLb in the URL.
                                    if (AldaRaData.ExecuteMoreCmd(SqlListStr) > 0)
                                    {
                                        AldaRaFun.FunTsxx("角色设置成功！", Hegr.AdminHref + "&CallalorLb=" + EnLbStr + "");
                                    }
                                    else
                                    {
                                        AldaRaFun.FunHistoryBack("角色处理错误！");
                                    }
                                    // AldaRaOver is called with the role id and the raw submitted
                                    // string after either outcome message.
                                    AldaRaFun.AldaRaOver(EnLbStr + "<br>" + QxStr);
                                }
                                else
                                {
                                    AldaRaFun.FunHistoryBack("参数错误！");
                                }
                            }
                            catch
                            {
                                // Any exception while the statements are built ends here with the
                                // raw CallalorQxh string, and nothing is executed. For example, a
                                // piece with fewer parts than the indexes used above throws.
                                // Because the statements only run after the loop finishes, a
                                // partial list is never sent.
                                AldaRaFun.AldaRaOver("CallalorQxh=" + QxStr);
                            }
                        }
                    }
                    else
                    {
                        AldaRaFun.FunHistoryBack("没有操作权限！");
                    }
                    break;
                default:
                    // The role buttons are wrapped by HdhStruct.AldaRaAdminKjL, and the grid
                    // follows HdhStruct.AldaRaAdminKjC. HdhStruct.AldaRaAdminKjR closes the layout
                    // at the end, so the three calls must stay in this order.
                    AdHTML.Append(HdhStruct.AldaRaAdminKjL("", ""));
                    AldaRaAdminG = new BeltedorEnCallalorGljs();
                    SqlEnStr = "select * from " + AllVar.SjkQz() + "CallalorGljs order by CallalorJspx asc";
                    using (DataTable AldaRaTable = AldaRaData.GetDataTable(SqlEnStr))
                    {
                        foreach (DataRow AldaRaDr in AldaRaTable.Rows)
                        {
                            AldaRaAdminG.getDrData(AldaRaDr);
                            // The button for the role currently in CallalorLb gets the "anred"
                            // class, and the others get "an". Each button links back to this
                            // screen with its own role id.
                            AdHTML.Append("<a class='" + (Hegr.CallalorLb.Equals(AldaRaAdminG.CallalorId) ? "anred" : "an") + "' href='" + AdminHref + "&CallalorLb=" + AldaRaAdminG.CallalorId + "'><i class=\"fa fa-sign-in\"></i>" + AldaRaAdminG.CallalorJsmc + "</a>");
                        }
                    }
                    AdHTML.Append(HdhStruct.AldaRaAdminKjC(""));
                    // The grid is built only after a role has been chosen. Otherwise a prompt is
                    // shown instead.
                    if (Hegr.CallalorLb > 0)
                    {
                        // Both queries return one column, qxz, in the same shape. For rows
                        // "0|0|2|15" and "1|0|3|0", the default query builds
                        // ",|0|0|2|15|,|1|0|3|0|" with FOR XML PATH, then STUFF drops the leading
                        // comma. The "3" query joins the rows with GROUP_CONCAT, turns each ','
                        // into '|,|' and wraps the result in pipes. Both give
                        // "|0|0|2|15|,|1|0|3|0|".
                        switch (Gh.AldaRaDataType)
                        {
                            case "2":
                            default:
                                SqlEnStr = @"
                                select (
                                STUFF((
                                select 
                                ',|'+CONVERT(varchar,CallalorMkm)+'|'+CONVERT(varchar,CallalorZlm)+'|'+CallalorQxm+'|'
                                +Convert(varchar ,CallalorZtlm)+'|'
                                from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Hegr.CallalorLb.ToString() + @"' for xml path('')
                                ),1,1,'')
                                )qxz
                                ";
                                break;
                            case "3":
                                // HdhSqlAcsFun.HdhGetNullName() supplies the null-replacement
                                // function, so a null CallalorQxm becomes an empty string instead
                                // of turning the whole concatenation null.
                                SqlEnStr = @"
                                select 
                                '|'||(
                                select 
                                Replace(GROUP_CONCAT(
                                cast(CallalorMkm as text)||'|'||cast(CallalorZlm as text) ||'|'||" + HdhSqlAcsFun.HdhGetNullName() + "(CallalorQxm,'')\n                                ||'|'||cast(CallalorZtlm as test)\n                                ),',','|,|')\n                                from " + AllVar.SjkQz() + @"CallalorGlqx 
                                where CallalorGly='" + Hegr.CallalorLb.ToString() + @"' 
                                )||'|' qxz";
                                break;
                        }
                        // QxString is only searched with Contains to precheck boxes. A three-part
                        // value such as "0|0|X" searched as "|0|0|X|" also matches a stored
                        // "|0|0|X|0|", whatever the fourth field holds.
                        string QxString = AldaRaData.GetFieldValue(SqlEnStr, "qxz");
                        AdHTML.Append("<b>请选择角色所对应的权限</b>");
                        AdHTML.Append("<table border=0 width=100% cellapdding=5 cellspacing=0>\n");
                        AdHTML.Append("<tr><td align=\"left\" style=\"font-size:20px;padding:20px auto 20px auto;\"><b>\n");
                        AdHTML.Append("</b></td></tr>\n");
                        AdHTML.Append("<form action='?admin=ok' method='post'>\n");
                        AdHTML.Append("<tr>\n");
                        AdHTML.Append("<td>\n");
                        // Walks every value of BeltedorMxlx. Only values 1 to 4 have sections, so
                        // any other value adds nothing to the form.
                        foreach (int Tempint in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorMxlx)))
                        {
                            switch (Tempint)
                            {
                                case 4:
                                    // The section for value 4 renders only when 专题 is among the
                                    // enabled types. It lists CallalorZtlm rows in CallalorCjbh
                                    // order, which keeps each child under its parent.
                                    if (AdminYymk.Contains("|" + ((int)(BeltedorMainEnum.BeltedorMxlx.专题)).ToString() + "|"))
                                    {
                                        AdHTML.Append("<h2 class='two'>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorMxlx), Tempint) + "管理权限设置</h2>");
                                        SqlEnStr = "select *  from " + AllVar.SjkQz() + "CallalorZtlm order by CallalorCjbh asc";
                                        using (DataTable QxTable = AldaRaData.GetDataTable(SqlEnStr))
                                        {
                                            foreach (DataRow QxDr in QxTable.Rows)
                                            {
                                                AldaRaCate.getDataRow(QxDr);
                                                AdHTML.Append("<div class=\"dlmxs\">");
                                                AdHTML.Append("");
                                                // Indentation is (CallalorCjbh length / 3) * 2
                                                // non-breaking spaces, and each space is six
                                                // characters. "|_" is added only when STR is longer
                                                // than 12 characters. For example, a three-character
                                                // code gives 2 spaces, which is 12 characters and
                                                // gets no marker. A six-character code gives 4
                                                // spaces, which is 24 characters and does get the
                                                // marker.
                                                string STR = (new string('|', (AldaRaCate.CallalorCjbh.Length / 3) * 2).Replace("|", "&nbsp;"));
                                                AdHTML.Append(STR + (STR.Length > 12 ? "|_" : "") + AldaRaCate.CallalorFlm + "：");
                                                foreach (int TempIntZtlm in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorContentRole)))
                                                {
                                                    // The value is "0|0|role|topic id", with the
                                                    // content-role enum number as Qxm. A topic id above
                                                    // zero is what makes "addok" choose the four-column
                                                    // insert that fills CallalorZtlm.
                                                    string Tempstr = "0|0|" + TempIntZtlm.ToString() + "|" + AldaRaCate.CallalorId;
                                                    AdHTML.Append("<label for=\"Ztlm" + AldaRaCate.CallalorId + TempIntZtlm + "\" style='display:inline-block;'><input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + "  name='CallalorQxh' id=\"Ztlm" + AldaRaCate.CallalorId + TempIntZtlm + "\" value='" + Tempstr + "'/>\n" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorContentRole), TempIntZtlm) + "&nbsp;&nbsp;&nbsp;&nbsp;\n</label>");
                                                }
                                                AdHTML.Append("");
                                                AdHTML.Append("</div>");
                                            }
                                        }
                                    }
                                    break;
                                case 3:
                                    // The section for value 3 has no check against AdminYymk. It
                                    // lists the CallalorGnmk modules of that type, ordered by
                                    // CallalorPl.
                                    AdHTML.Append("<h2 class='two'>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorMxlx), Tempint) + "管理权限设置</h2>");
                                    //模块设置
                                    SqlEnStr = "select * from " + AllVar.SjkQz() + "CallalorGnmk" + "  where CallalorMxlx =" + Tempint.ToString() + "" + " Order By CallalorPl Asc";
                                    using (DataTable QxTable = AldaRaData.GetDataTable(SqlEnStr))
                                    {
                                        foreach (DataRow QxDr in QxTable.Rows)
                                        {
                                            BeltedorEnCallalorGnmk HdhGnmk = new BeltedorEnCallalorGnmk();
                                            HdhGnmk.getDataRow(QxDr);
                                            AdHTML.Append("<div class=\"dlmxs\">");
                                            AdHTML.Append("<label for=\"Dlm" + HdhGnmk.CallalorBh + "\">");
                                            // A module's own checkbox stores "0|0|CallalorBh", so
                                            // the module number lands in CallalorQxm with both Mkm
                                            // and Zlm at 0.
                                            string Tempstr = "0|0|" + HdhGnmk.CallalorBh;
                                            AdHTML.Append("<input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + " name='CallalorQxh' id=\"Dlm" + HdhGnmk.CallalorBh + "\" value='" + Tempstr + "'/>\n" + HdhGnmk.CallalorGl + "&nbsp;&nbsp;&nbsp;&nbsp;\n");
                                            AdHTML.Append("</label>");
                                            AdHTML.Append("</div>");
                                            // Each module runs its own query for its CallalorGnqx
                                            // permissions, matched on CallalorMkbh, and each
                                            // permission is stored as "0|0|CallalorQxdh".
                                            SqlEnStr = "select * from " + AllVar.SjkQz() + "CallalorGnqx where CallalorMkbh='" + HdhGnmk.CallalorBh + "'";
                                            using (DataTable QxTable1 = AldaRaData.GetDataTable(SqlEnStr))
                                            {
                                                AdHTML.Append("<div class='zlmxs'>");
                                                foreach (DataRow QxDr1 in QxTable1.Rows)
                                                {
                                                    BeltedorEnCallalorGnqx HdhGnqx = new BeltedorEnCallalorGnqx();
                                                    HdhGnqx.getDrData(QxDr1);
                                                    Tempstr = "0|0|" + HdhGnqx.CallalorQxdh;
                                                    AdHTML.Append("<label class='pzjs' for=\"Zlm" + HdhGnqx.CallalorQxdh + "\">");
                                                    AdHTML.Append("<input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + " name='CallalorQxh' id=\"Zlm" + HdhGnqx.CallalorQxdh + "\" value='" + Tempstr + "'/>\n" + HdhGnqx.CallalorQxmc + "&nbsp;&nbsp;&nbsp;&nbsp;\n");
                                                    AdHTML.Append("</label>");
                                                }
                                                AdHTML.Append("</div>");
                                            }
                                        }
                                    }
                                    break;
                                case 2:
                                    // The 办公 section takes top-level CallalorWzlm rows, those with
                                    // CallalorLb 0, of that model. A non-empty CallalorMs names
                                    // the module whose permissions are listed directly. An empty
                                    // CallalorMs means the row's children are listed instead.
                                    if (AdminYymk.Contains("|" + ((int)(BeltedorMainEnum.BeltedorMxlx.办公)).ToString() + "|"))
                                    {
                                        AdHTML.Append("<h2 class='two'>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorMxlx), Tempint) + "管理权限设置</h2>");
                                        SqlEnStr = "select * from " + AllVar.SjkQz() + "CallalorWzlm" + "  where CallalorLb=0 and CallalorYymx =" + ((int)(BeltedorMainEnum.BeltedorMxlx.办公)).ToString() + "" + " Order By CallalorPl Asc";
                                        using (DataTable QxTable = AldaRaData.GetDataTable(SqlEnStr))
                                        {
                                            foreach (DataRow QxDr in QxTable.Rows)
                                            {
                                                BeltedorEnCallalorWzlm HdhGnmk = new BeltedorEnCallalorWzlm();
                                                HdhGnmk.getDataRow(QxDr);
                                                AdHTML.Append("<h3 class='thr'>\n" + HdhGnmk.CallalorMc + "</h3>\n");
                                                if (HdhGnmk.CallalorMs.Trim().Length > 0)
                                                {
                                                    SqlEnStr = "select * from " + AllVar.SjkQz() + "CallalorGnqx where CallalorMkbh='" + HdhGnmk.CallalorMs + "'";
                                                    using (DataTable QxTable1 = AldaRaData.GetDataTable(SqlEnStr))
                                                    {
                                                        AdHTML.Append("<div class='zlmxs'>");
                                                        foreach (DataRow QxDr1 in QxTable1.Rows)
                                                        {
                                                            BeltedorEnCallalorGnqx HdhGnqx = new BeltedorEnCallalorGnqx();
                                                            HdhGnqx.getDrData(QxDr1);
                                                            // The column id goes into the Mkm slot, so the same
                                                            // permission code granted under two different
                                                            // columns stays a separate grant.
                                                            string Tempstr = HdhGnmk.CallalorId + "|0|" + HdhGnqx.CallalorQxdh;
                                                            AdHTML.Append("<label class='pzjs' for=\"Zlm" + HdhGnqx.CallalorQxdh + "\">");
                                                            AdHTML.Append("<input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + " name='CallalorQxh' id=\"Zlm" + HdhGnqx.CallalorQxdh + "\" value='" + Tempstr + "'/>\n" + HdhGnqx.CallalorQxmc + "&nbsp;&nbsp;&nbsp;&nbsp;\n");
                                                            AdHTML.Append("</label>");
                                                        }
                                                        AdHTML.Append("</div>");
                                                    }
                                                }
                                                else
                                                {
                                                    //d二级
                                                    SqlEnStr = "select * from " + AllVar.SjkQz() + "CallalorWzlm" + "  where CallalorLb=" + HdhGnmk.CallalorId.ToString() + "" + " Order By CallalorPl Asc";
                                                    using (DataTable EjTable = AldaRaData.GetDataTable(SqlEnStr))
                                                    {
                                                        foreach (DataRow EjDr in EjTable.Rows)
                                                        {
                                                            BeltedorEnCallalorWzlm EjHe = new BeltedorEnCallalorWzlm();
                                                            EjHe.getDataRow(EjDr);
                                                            string Tempstr = EjHe.CallalorId + "|0|" + EjHe.CallalorMs;
                                                            AdHTML.Append("<div class=\"dlmxs\">");
                                                            AdHTML.Append("<label for=\"Dlm" + EjHe.CallalorId + "\">");
                                                            AdHTML.Append("<input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + " name='CallalorQxh' id=\"Dlm" + EjHe.CallalorId + "\" value='" + Tempstr + "'/>\n" + EjHe.CallalorMc + "&nbsp;&nbsp;&nbsp;&nbsp;\n");
                                                            AdHTML.Append("</label>");
                                                            AdHTML.Append("</div>");
                                                            SqlEnStr = "select * from " + AllVar.SjkQz() + "CallalorGnqx where CallalorMkbh='" + EjHe.CallalorMs + "'";
                                                            using (DataTable QxTable1 = AldaRaData.GetDataTable(SqlEnStr))
                                                            {
                                                                AdHTML.Append("<div class='zlmxs'>");
                                                                foreach (DataRow QxDr1 in QxTable1.Rows)
                                                                {
                                                                    BeltedorEnCallalorGnqx HdhGnqx = new BeltedorEnCallalorGnqx();
                                                                    HdhGnqx.getDrData(QxDr1);
                                                                    Tempstr = EjHe.CallalorId + "|0|" + HdhGnqx.CallalorQxdh;
                                                                    AdHTML.Append("<label class='pzjs' for=\"Zlm" + HdhGnqx.CallalorQxdh + "\">");
                                                                    AdHTML.Append("<input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + " name='CallalorQxh' id=\"Zlm" + HdhGnqx.CallalorQxdh + "\" value='" + Tempstr + "'/>\n" + HdhGnqx.CallalorQxmc + "&nbsp;&nbsp;&nbsp;&nbsp;\n");
                                                                    AdHTML.Append("</label>");
                                                                }
                                                                AdHTML.Append("</div>");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case 1:
                                    // The 网站 section goes three levels deep. A CallalorMs of "0"
                                    // gives a heading only, and any other value gives one checkbox
                                    // per content role with the value "id|0|role|0".
                                    if (AdminYymk.Contains("|" + ((int)(BeltedorMainEnum.BeltedorMxlx.网站)).ToString() + "|"))
                                    {
                                        AdHTML.Append("<h2 class='two'>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorMxlx), Tempint) + "管理权限设置</h2>");
                                        SqlEnStr = "select CallalorId,CallalorMc,CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm" + "  where CallalorLb=0 and CallalorYymx =" + ((int)(BeltedorMainEnum.BeltedorMxlx.网站)).ToString() + "" + " Order By CallalorPl Asc";
                                        using (DataTable YjTable = AldaRaData.GetDataTable(SqlEnStr))
                                        {
                                            foreach (DataRow YjDr in YjTable.Rows)
                                            {
                                                // TempId holds the top-level id only until the
                                                // second-level loop overwrites it. The child query
                                                // below is built before that loop starts, so it
                                                // still uses the top-level id.
                                                TempId = YjDr[0].ToString();
                                                TempName = YjDr[1].ToString();
                                                if (!YjDr[2].ToString().Equals("0"))
                                                {
                                                    //1级
                                                    AdHTML.Append("<div class='dlmxs'><h3 class='thr' style='display:inline-block;'>" + TempName + "：</h3>");
                                                    foreach (int TempIntZtlm in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorContentRole)))
                                                    {
                                                        string Tempstr = TempId + "|0|" + TempIntZtlm.ToString() + "|0";
                                                        AdHTML.Append("<label for='Dlm" + TempId + TempIntZtlm + "' style='display:inline-block;'>");
                                                        AdHTML.Append("<input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + " name='CallalorQxh' id='Dlm" + TempId + TempIntZtlm + "' value='" + Tempstr + "'/>\n" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorContentRole), TempIntZtlm) + "&nbsp;&nbsp;&nbsp;&nbsp;\n");
                                                        AdHTML.Append("</label>");
                                                    }
                                                    AdHTML.Append("</div>");
                                                }
                                                else
                                                {
                                                    AdHTML.Append("<h3 class='thr'>\n" + TempName + "</h3>\n");
                                                }
                                                {
                                                    SqlEnStr = "select CallalorId,CallalorMc,CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm" + "  where CallalorLb=" + TempId + "" + " Order By CallalorPl Asc";
                                                    using (DataTable EjTable = AldaRaData.GetDataTable(SqlEnStr))
                                                    {
                                                        int ji = 1;
                                                        foreach (DataRow EjDr in EjTable.Rows)
                                                        {
                                                            //二级
                                                            TempId = EjDr[0].ToString();
                                                            TempName = EjDr[1].ToString();
                                                            if (!EjDr[2].ToString().Equals("0"))
                                                            {
                                                                AdHTML.Append("<div class='dlmxs'>&nbsp;&nbsp;<h3 class='thr' style='display:inline-block;'>" + TempName + "：</h3>");
                                                                foreach (int TempIntZtlm in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorContentRole)))
                                                                {
                                                                    // Second-level values have the same form as
                                                                    // top-level ones, "id|0|role|0", with the
                                                                    // second-level id in front.
                                                                    string Tempstr = TempId + "|0|" + TempIntZtlm.ToString() + "|0";
                                                                    AdHTML.Append("<label for='Dlm" + TempId + TempIntZtlm + "' style='display:inline-block;'>");
                                                                    AdHTML.Append("<input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + " name='CallalorQxh' id='Dlm" + TempId + TempIntZtlm + "' value='" + Tempstr + "'/>\n" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorContentRole), TempIntZtlm) + "&nbsp;&nbsp;&nbsp;&nbsp;\n");
                                                                    AdHTML.Append("</label>");
                                                                }
                                                                AdHTML.Append("</div>");
                                                            }
                                                            else
                                                            {
                                                                AdHTML.Append("<h3 class='thr'>\n" + TempName + "</h3>\n");
                                                            }
                                                            // At this point TempId holds the second-level id, so
                                                            // the query fetches the CallalorWzLb entries whose
                                                            // CallalorDlb is this column.
                                                            SqlEnStr = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorWzLb" + "  where CallalorDlb=" + TempId;
                                                            using (DataTable SjTable = AldaRaData.GetDataTable(SqlEnStr))
                                                            {
                                                                // The wrapper div is written only when third-level
                                                                // entries exist, so empty columns add no markup.
                                                                if (SjTable.Rows.Count > 0)
                                                                {
                                                                    AdHTML.Append("<div class='zlmxs'>");
                                                                    //三级
                                                                    foreach (DataRow SjDr in SjTable.Rows)
                                                                    {
                                                                        string SjId = SjDr[0].ToString();
                                                                        string SjMc = SjDr[1].ToString();
                                                                        AdHTML.Append("<div class='dlmxs'>&nbsp;&nbsp;&nbsp;&nbsp;<h3 class='thr' style='display:inline-block;'>" + SjMc + "：</h3>");
                                                                        foreach (int TempIntZtlm in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorContentRole)))
                                                                        {
                                                                            // Third-level values put the second-level id in Mkm
                                                                            // and the entry id in Zlm, for example "12|5|2|0".
                                                                            // Because the last part is 0, "addok" writes the
                                                                            // three-column insert.
                                                                            string Tempstr = TempId + "|" + SjId + "|" + TempIntZtlm.ToString() + "|0";
                                                                            AdHTML.Append("<label for='Zlm" + SjId + TempIntZtlm + "' style='display:inline-block;'>");
                                                                            AdHTML.Append("<input type='checkbox' " + (QxString.Contains("|" + Tempstr + "|") ? " checked " : "") + " name='CallalorQxh' id='Zlm" + SjId + TempIntZtlm + "' value='" + Tempstr + "'/>\n" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorContentRole), TempIntZtlm) + "&nbsp;&nbsp;&nbsp;&nbsp;\n");
                                                                            AdHTML.Append("</label>");
                                                                        }
                                                                        AdHTML.Append("</div>");
                                                                    }
                                                                    AdHTML.Append("</div>");
                                                                }
                                                            }
                                                            ji++;
                                                        }
                                                    }
                                                }
                                            }

                                            YjTable.Clear();
                                        }
                                    }
                                    break;
                            }
                        }
                        AdHTML.Append("</td>\n");
                        AdHTML.Append("</tr>\n");
                        AdHTML.Append("<tr>\n");
                        // The button text and the confirmation message come from the shared
                        // constants BeltedorAllAn.An_Tj and BeltedorAllTs.Tsxx_Qrxgcjl.
                        AdHTML.Append("<td><input type='submit' value='" + BeltedorAllAn.An_Tj + "' onclick=\"checkclick('" + BeltedorAllTs.Tsxx_Qrxgcjl + "');\" class='antjk'></div></td>\n");
                        AdHTML.Append("</tr>\n");
                        AdHTML.Append("<input type='hidden' value='" + Hegr.CallalorKenbest + "' name='CallalorKenbest' />\n");
                        AdHTML.Append("<input type='hidden' value='" + Hegr.CallalorType + "' name='CallalorType' />\n");
                        // The selected role id is posted as CallalorLb, and "addok" reads it back
                        // as the role whose grants it replaces.
                        AdHTML.Append("<input type='hidden' value='" + Hegr.CallalorLb + "' name='CallalorLb' />\n");
                        AdHTML.Append("<input type='hidden' value='addok' name='CallalorThree' />\n");
                        AdHTML.Append("</form>\n");
                        AdHTML.Append("</table>\n");
                    }
                    else
                    {
                        // Shown when no role is selected yet, that is, when CallalorLb is not
                        // above zero.
                        AdHTML.Append("<b>请选择左边相应的角色！</b>");
                    }
                    AdHTML.Append(HdhStruct.AldaRaAdminKjR());
                    break;
            }
            // Returns the assembled layout. For "addok" the string is empty, because the response
            // comes from the AldaRaFun calls.
            return AdHTML.ToString();
        }
    }
}
