/*
 * Builds the back-office staff management pages as a single HTML string and also carries out their
 * saves, choosing the branch from the CallalorType request value. The display branches read
 * CallalorGlcy and related tables and emit markup: the staff list, the add/edit form, the
 * interaction and template-tag toggles, and the posting statistics. Each form posts back with
 * CallalorType set to a matching save branch (addok, setok, bqok), which writes to the database
 * and then calls a redirect or reload helper. SQL is assembled as text with the AllVar.SjkQz()
 * table prefix, and most free-text values pass through HdhSqlStr first. Department, role and
 * permission pages are handed to HdhAdminGlcySub, and every branch's output sits between the same
 * panel header and footer.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using AldaRaSub;
using PrideRen.Admin;
using TalraRa.BeltedorModel;
using System.Text;
using System.Web;
using System.Collections.Generic;
using System;
using System.Data;


namespace PrideRen.Admin
{

    /// <summary>
    /// 网站管理员 - 后台管理员
    /// </summary>
    public class HdhAdminGlcy
	{
		/// <summary>
		/// Single entry point for every staff-management request. Hegr supplies the base admin URL,
		/// the CallalorType selector and the CallalorKenbest token that forms echo back. Gh
		/// supplies site switches and the permission checks. The returned string is the whole
		/// panel, so a new branch only needs to append to str and break; the closing markup is
		/// added after the switch.
		/// </summary>
		public static string HdhAdminGlcyMain( BeltedorEnGlobalRequset Hegr, GetBeltedor Gh )
		{
            // Only the bmgl, jsgl and qxgl branches use this helper; they append its output in
            // place of their own markup.
            HdhAdminGlcySub HdhDa = new HdhAdminGlcySub();
			StringBuilder str = new StringBuilder();
			List<string> strsql = new List<string>();
			// Holds the shared error texts: Error_Czcw for a missing record and Error_Sccw for a
			// refused delete.
			BeltedorAllCw HdhCw = new BeltedorAllCw();
			string Sarr,sql,strzt;
			//开启互动的审核，检测是否开启
			bool boolhdhkqsh = Gh._boolDonforhdhkqglyjc;
			// Captured before the CallalorType suffix is appended below, so gourl stays the bare
			// base URL. Every branch builds its links and redirect targets from it.
			string gourl = Hegr.AdminHref;
			string CallalorKenbest = Hegr.CallalorKenbest;
            // Opens the right-hand panel. The matching AdminRightR and AdminRightFot calls after
            // the switch close it for every branch.
            str.Append( HdhStruct.AdminRightTop("",""));
            str.Append(HdhStruct.AdminRightL());
            //-----------------------------------------------
            string tyn = "";//通用变量
            //--end
			//判断类型选择
			string Hdt,id, strid, strLb, strsmdz, strsignmode ,strjs,strjcyn, strls, strwz, wzcp;
            int intid;
            // Hegr is shared with HdhAdminGlcySub, so the delegated department, role and
            // permission pages see a base URL that already carries the current CallalorType.
            Hegr.AdminHref = Hegr.AdminHref + "&CallalorType=" + Hegr.CallalorType;
            // An unknown or empty CallalorType falls through to default, which is the staff list.
            switch( Hegr.CallalorType ){

//开始
                case "add":
					//添加或修改管理员
					if( Gh.BeltedorGetAdminRoleIsOk(Gh,"lrygda",true) ){
						// A missing CallalorId gives intid 0 and therefore the "new staff" form. A
						// positive id loads that record for editing.
						id = AldaRaFun.AldaRaRequest( "CallalorId", 0 );
                        // Current user's admin level; it is compared with 2 below to decide
                        // whether the review and enable radios are offered.
                        int admin_qz = TalraRa.BeltedorModel.BeltedorGetFun.FunGetAdminQx();
                        websafe.OutFeiFa( id,"");
                        // The id is reduced to its numeric form and used as strid from here on.
                        // Because of this, the id concatenated into the SQL below is always a
                        // plain number.
                        intid = AldaRaFun.AldaRaGetNum( id);
                        strid = intid.ToString();
                        BeltedorEnCallalorGlcy tm1 = new BeltedorEnCallalorGlcy();
                        // Loads the staff record by numeric id. For id 0 the entity keeps its
                        // defaults, which pre-fill the new-staff form.
                        tm1.setValue(strid,"id");
                        //对管理员数据赋值
                        TalraRa.BeltedorModel.BeltedorAdminMain.HdhGetAdminRole(tm1.Admin);
                        //--性别
                        StringBuilder strXb = new StringBuilder();
                        // One radio per value of the gender enum. The value is the enum number and
                        // the label is the enum name; the one equal to tm1.Xb is pre-checked. The
                        // same pattern is used for employment status and education just below.
                        foreach ( int i1 in Enum.GetValues( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorXb ) ) )
                        {
                            strXb.Append("<label for='hdhxb" + i1.ToString() + "' style='float:left;width:20%;margin-left:2%;'><input type='radio' id='hdhxb" + i1.ToString() + "' " + (i1.Equals(tm1.Xb) ? " checked " : "") + "  value='" + i1.ToString() + "' name='Xb'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorXb), i1) + "</label>");
                        }
                        //--任职状态
                        StringBuilder strRzzt = new StringBuilder();
                        foreach ( int i1 in Enum.GetValues( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorRzzt ) ) )
                        {
                            strRzzt.Append("<label for='hdhRzzt" + i1.ToString() + "' style='float:left;width:20%;margin-left:2%;'><input type='radio' id='hdhRzzt" + i1.ToString() + "' " + (i1.Equals(tm1.Rzzt) ? " checked " : "") + " value='" + i1.ToString() + "' name='Rzzt'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorRzzt), i1) + "</label>");
                        }
                        //--学历
                        StringBuilder strXl = new StringBuilder();
                        strXl.Append("<select name='Xl' size=1>");
                        // Education is a drop-down rather than radios, but the value and label
                        // scheme is the same: enum number as value, enum name as text.
                        foreach ( int i1 in Enum.GetValues( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorXl ) ) )
                        {
                            strXl.Append("<option value='" + i1.ToString() + "' " + (i1.Equals(tm1.Xl) ? " selected " : "") + ">" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorXl), i1) + "</option>");
                        }
                        strXl.Append("</select>");
                        //--所属部门
                        BeltedorEnCallalorZzjg tmbm = new BeltedorEnCallalorZzjg();
                        StringBuilder strBm = new StringBuilder();
                        // Departments are ordered by their code so that children follow their
                        // parent. The trailing text after "--" is an SQL comment and is not part
                        // of the query.
                        sql = "select * from " + AllVar.SjkQz() + "CallalorZzjg order by CallalorJgbm asc --CallalorId,CallalorJgbm,CallalorJgmc";
                        using (DataTable dt = AldaRaData.GetDataTable(sql))
                        {
                            // With no department rows, strBm stays empty, so the form has no Sspm
                            // field at all.
                            if (dt.Rows.Count > 0)
                            {
                                strBm.Append("<select name='Sspm' size=1>");
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // The same tmbm instance is refilled for every row; only the
                                    // current row's values are valid inside this loop.
                                    tmbm.getDrData(dr);
                                    // Indentation grows with the department code length. A
                                    // 3-character code gives (3/3+1)*2 = 4 spaces and a
                                    // 6-character code gives (6/3+1)*2 = 6, so each 3-character
                                    // level adds two &nbsp; before the "|---" marker.
                                    string strkg = new string('_', (tmbm.CallalorJgbm.Length / 3 + 1) * 2);
                                    strkg = strkg.Replace("_", "&nbsp;");
                                    strBm.Append("<option value='" + tmbm.CallalorId.ToString() + "' " + (tm1.Sspm.Equals(tmbm.CallalorId) ? " selected " : "") + " >" + strkg + "|---" + tmbm.CallalorJgmc + "</option>");
                                }
                                strBm.Append("</select>");
                            }
                        }
                        // Posts back to the same page; the hidden CallalorType=addok appended at
                        // the end routes the submit to the addok branch.
                        str.Append("<form action='?adminisok=ok' method='post'>\n");
                        str.Append("<table border=0 width=100% cellapdding=5 cellspacing=0>\n");
                        str.Append("<tr><td colspan='2' align='left' style='font-size:20px;padding:20px auto 20px auto;text-align:center;'><b>\n");
                        // Edit mode. The id must still exist; if it has no row, FunHistoryBack is
                        // called with the missing-record error.
                        if( intid > 0 ){
                            sql = "select count(id) from " + AllVar.SjkQz() + "CallalorGlcy where id=" + strid;
                            if( AldaRaData.CountCmd( sql ) == 0 ){
                                AldaRaFun.FunHistoryBack(HdhCw.Error_Czcw);
                            }
                            // Reads the login account of the record into strjs; the form heading
                            // then switches to "edit".
                            sql = "select adminuser from " + AllVar.SjkQz() + "CallalorGlcy where id=" + strid;
                            strjs = AldaRaData.GetFieldValue( sql, "adminuser" );
                            str.Append("修改员工档案");
                        }else{
                            str.Append("新增员工档案");
                            strjs = "";
                        }
                        str.Append("</b><br></td></tr>\n");
                        str.Append("</table>\n");
                        // First block of fields. On edit the password box is optional with a note
                        // that blank means "unchanged"; addok matches this by leaving the pwd
                        // column out of the UPDATE when Pwd is empty. On create, the password box
                        // is required.
                        str.Append("<table border=0 width=100% class='lb' cellapdding='5' cellspacing=0 id='gly1' >\r\n                    <tr>\r\n                    <td width='20'></td><td width='100'><b>后台帐号:</b></td>\r\n                    <td width='300'><input required type='text' name='AdminUser' value='" + tm1.AdminUser.ToString()
                            + "'></td>\r\n                    <td width='20'></td><td width='100'><b>登录密码:</b></td>\r\n                    <td><input type='text' value='' name='Pwd' " + (intid > 0 ? "" : " required ") + " >" + (intid > 0 ? "【未输入时不做修改】" : "  ")
                            + "</td>\r\n                    </tr>\r\n                    <tr>\r\n                    <td></td><td><b>真实姓名:</b></td>\r\n                    <td><input required type='text' name='admin_xm' value='" + tm1.Admin_Xm
                            + "'></td>\r\n                    <td></td><td><b>联系电话:</b></td>\r\n                    <td><input  type='text' name='Lxdh' value='" + tm1.Lxdh.ToString()
                            + "'></td>\r\n                    </tr>\r\n                    <tr>\r\n                    <td></td><td><b>任职状态:</b></td>\r\n                    <td>" + strRzzt.ToString()
                            + "</td>\r\n                    <td></td><td><b>所属部门:</b></td>\r\n                    <td>" + strBm.ToString()
                            + "</td>\r\n                    </tr>\r\n                    <tr>\r\n                    <td></td><td><b>学历:</b></td>\r\n                    <td>" + strXl.ToString()
                            + "</td>\r\n                    <td></td><td><b>工号:</b></td>\r\n                    <td><input  type='text' name='Gh' value='" + tm1.Gh.ToString()
                            + "'></td>\r\n                    </tr>\r\n\r\n                    <tr>\r\n                    <td></td><td><b>客户数量限制:</b></td>\r\n                    <td><input  type='text' name='Khslxz' value='" + tm1.Khslxz.ToString()
                            + "'>【0=不限制】</td>\r\n                    <td></td><td><b>员工提成比例:</b></td>\r\n                    <td><input  type='text' name='Ygtcbl' value='" + tm1.Ygtcbl.ToString()
                            + "'>%【10=10%】</td>\r\n                    </tr>\r\n\r\n                    <tr>\r\n                    <td></td><td><b>应急联系人:</b></td>\r\n                    <td><input  type='text' name='Yjlxr' value='" + tm1.Yjlxr.ToString()
                            + "'></td>\r\n                    <td></td><td><b>应急联系电话:</b></td>\r\n                    <td><input  type='text' name='Yjlxdh' value='" + tm1.Yjlxdh.ToString()
                            + "'></td>\r\n                    </tr>\r\n                     ");
                        // The review-state and enable radios appear only when the current user's
                        // level is below 2, the review switch is on, and the record's JcYn is 2.
                        // Otherwise GlyZt travels as a hidden field, so addok gets the stored
                        // value back unchanged.
                        if( admin_qz < 2 && boolhdhkqsh && tm1.JcYn == 2 ){
                            str.Append("<tr>\n");
                            str.Append("<td >审核状态：</td>\n<td>");
                            foreach ( int i1 in Enum.GetValues( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlyZt ) ) )
                            {
                                str.Append("<label for='Zt" + i1.ToString() + "'><input type='radio' " + (i1 == tm1.GlyZt ? " checked " : " ") + " value='" + i1.ToString() + "' name='GlyZt'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlyZt), i1) + "</label>");
                            }
                            str.Append("</td>\n</tr>\n");
                            str.Append("<tr>\n");
                            str.Append("<td >是否启用：</td>\n<td>");
                            foreach ( int i1 in Enum.GetValues( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt ) ) )
                            {
                                str.Append("<label for='Zt" + i1.ToString() + "'><input type='radio' " + (i1 == tm1.QyYn ? " checked " : " ") + " value='" + i1.ToString() + "' name='QyYn'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt), i1) + "</label>");
                            }
                            str.Append("</td>\n</tr>\n");
                        }else{
                            str.Append(HdhStruct.BtnSubHide("GlyZt", tm1.GlyZt.ToString(), ""));
                        }
                        // JcYn is never editable here. It round-trips as a hidden field so the
                        // addok UPDATE can write it back.
                        str.Append(HdhStruct.BtnSubHide("JcYn", tm1.JcYn.ToString(), ""));
                        //当前登录的管理员不能修改自己的权限
                        if( AldaRaFun.FunGetSesVal(AllVar.SesAdmin) == tm1.Admin ){
                            str.Append("<input type='hidden' name='Admin_Qx' value='" + tm1.Admin_Qx.ToString() + "'>\n");
                            str.Append(HdhStruct.BtnSubHide("QyYn", tm1.QyYn.ToString(), ""));
                        }else{
                            str.Append("<tr>\n");
                            str.Append("<td width='10'></td><td valign='top' ><b>管理员权限:</b></td>\n");
                            str.Append("<td >\n");
                            // Client script that shows the 'adminself' block (review level, scope
                            // and role) only while level 2 is selected in the Admin_Qx drop-down.
                            str.Append("\r\n                        <script language=javascript>\r\n                        function adminqxchoice(){\r\n                         if(document.getElementById('adminqxzhi').value==2){ \r\n                         document.getElementById('adminself').style.display='block';\r\n                        }else{\r\n                         document.getElementById('adminself').style.display='none';}\r\n                        }\r\n\r\n                        //function adminqxself(b){\r\n                        //if(b==0){ \r\n                        // document.getElementById('adminlist').style.display='block';\r\n                        //}else{\r\n                        // document.getElementById('adminlist').style.display='none';}\r\n                        //}\r\n                        </script>\r\n                        ");
                            str.Append("<div class='dlmxs'>");
                            // Level options come from the BeltedorGllx enum; the record's
                            // Admin_Qx, converted to a number, selects the current one.
                            str.Append("<select name='Admin_Qx' id='adminqxzhi' onchange='adminqxchoice()' size='1'>");
                            foreach ( int i1 in Enum.GetValues( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGllx ) ) )
                            {
                                if (i1.Equals(AldaRaFun.AldaRaGetNum(tm1.Admin_Qx))){
                                    str.Append("<option value='" + i1.ToString() + "' selected>\n" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGllx), i1) + "</option>\n");
                                }else{
                                    str.Append("<option value='" + i1.ToString() + "'>\n" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGllx), i1) + "</option>\n");
                                }
                            }
                            str.Append("</select>\n");
                            str.Append("</div>");
                            str.Append("</td>");
                            str.Append("<td></td><td>启用状态：</td><td>");
                            str.Append("<select name='QyYn' id='QyYn' size='1'>");
                            foreach ( int i1 in Enum.GetValues( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt ) ) )
                            {
                                if (i1.Equals(AldaRaFun.AldaRaGetNum(tm1.QyYn))){
                                    str.Append("<option value='" + i1.ToString() + "' selected>\n" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt), i1) + "</option>\n");
                                }else{
                                    str.Append("<option value='" + i1.ToString() + "'>\n" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt), i1) + "</option>\n");
                                }
                            }
                            str.Append("</select>\n");
                            str.Append("</td>");
                            str.Append("</tr>");
                            str.Append("<tr><td width='10'></td><td></td><td colspan='4'>");
                            // Initial visibility of the 'adminself' block before any change event:
                            // hidden for levels below 2 and for 9, shown for every other level.
                            if( Convert.ToInt16(tm1.Admin_Qx) < 2 || Convert.ToInt16(tm1.Admin_Qx) == 9 ){
                                str.Append("<span id='adminself' style='display:none;'>\n");
                            }else{
                                str.Append("<span id='adminself' style='display:block;'>\n");
                            }
                            // The review-level selector appears only when the site defines at
                            // least one review tier and the article review switch is on. Option 0
                            // is the entry clerk, and tiers 1..n follow; with CallalorFjzs = 3
                            // that gives four options, 0 through 3.
                            if( AldaRaFun.AldaRaGetNum(Gh.GhCallalorBeltedor.CallalorFjzs) > 0 && Gh._boolDonforhdhzdshysh ){
                                int intfjzs = AldaRaFun.AldaRaGetNum(Gh.GhCallalorBeltedor.CallalorFjzs);
                                str.Append("<b>审核级别:</b><select name='CallalorSsfj' size='1'>\n");
                                str.Append("<option value='0'>文章录入员</option>");
                                for (int k1 = 1; k1 <= intfjzs; k1++)
                                {
                                    if( AldaRaFun.AldaRaGetNum(tm1.CallalorSsfj) == k1 ){
                                        str.Append("<option value='" + k1.ToString() + "' selected>\n" + k1.ToString() + "级审核员</option>\n");
                                    }else{
                                        str.Append("<option value='" + k1.ToString() + "'>\n" + k1.ToString() + "级审核员</option>\n");
                                    }
                                }
                                str.Append("</select>\n");
                            }
                            str.Append("<div class='dlmxs'><b>网站文章管理范围</b></div>\n");
                            str.Append("<div class='dlmxs'>");
                            // Management scope radios. addok later forces any value outside 1..2
                            // to 2.
                            foreach ( int i1 in Enum.GetValues( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlfw ) ) )
                            {
                                str.Append("<label for='fw" + i1.ToString() + "' style='float:left; width:24%;'><input type='radio' name='Glfw' id='fw" + i1.ToString() + "' value='" + i1.ToString() + "' " + (tm1.Glfw.Equals(i1) ? " checked " : " ") + "  />\n" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlfw), i1) + "</label>\n");
                            }
                            str.Append("</div>");
                            str.Append("<div class='dlmxs'><b>管理角色</b></div>\n");
                            str.Append("<div class='dlmxs'>");
                            // Roles are listed in their configured order. Only one can be chosen
                            // (radio name Jsid), and addok stores it only when the level is 2.
                            sql = "select * from " + AllVar.SjkQz() + "CallalorGljs order by CallalorJspx asc";
                            using (DataTable dt = AldaRaData.GetDataTable(sql))
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The radio whose CallalorId, as a string, equals the
                                        // record's Jsid is pre-checked.
                                        str.Append("<label for='Js" + dr["CallalorId"].ToString() + "' style='float:left; width:24%;'><input type='radio' name='Jsid' id='Js" + dr["CallalorId"].ToString() + "' value='" + dr["CallalorId"].ToString() + "' " + (AldaRaFun.AldaRaObjectToString(dr["CallalorId"]).Equals(tm1.Jsid.ToString()) ? " checked " : " ") + "  />\n" + dr["CallalorJsmc"].ToString() + "</label>\n");
                                    }
                                }
                                else
                                {
                                    // With no roles defined, a hint replaces the radios, so no
                                    // Jsid is posted and addok reads 0.
                                    str.Append("没有设置网站角色，请在关闭当前窗口后在上一级窗口点“角色管理”增加普通管理员角色。");
                                }
                            }
                            str.Append("</div>");
                            str.Append("</span>\n");
                            str.Append("</td>\n");
                            str.Append("</tr>\n");
                        }
                        str.Append("</table>\n");
                        // Second block of personal fields. Date inputs take the stored text as
                        // their value.
                        str.Append("<table border=0 width=100% class='lb' cellapdding='5' cellspacing=0 id='gly2' >\r\n                    <tr>\r\n                    <td width='20'></td><td width='100'><b>性别:</b></td>\r\n                    <td width='300'>" + strXb.ToString()
                            + "</td>\r\n                    <td width='20'></td><td width='100'><b>出生日期:</b></td>\r\n                    <td><input  type='date' name='Csrq' value='" + tm1.Csrq.ToString()
                            + "'></td>\r\n                    </tr>\r\n                    <tr>\r\n                    <td></td><td><b>证件号码:</b></td>\r\n                    <td><input  type='text' name='Zjhm' value='" + tm1.Zjhm.ToString()
                            + "'></td>\r\n                    <td></td><td><b>证件到期日期:</b></td>\r\n                    <td><input  type='date' name='Zjdqrq' value='" + (tm1.Zjdqrq.Trim().Length > 0 ? tm1.Zjdqrq.Replace("-", "/").Replace("/", "-") : "")
                            + "'></td>\r\n                    </tr>\r\n                    <tr>\r\n                    <td></td><td><b>工作短号:</b></td>\r\n                    <td><input  type='text' name='Gzdh' value='" + tm1.Gzdh.ToString()
                            + "'></td>\r\n                    <td></td><td><b>微信号:</b></td>\r\n                    <td><input  type='text' name='Wxh' value='" + tm1.Wxh.ToString()
                            + "'></td>\r\n                    </tr>\r\n                     <tr>\r\n                    <td></td><td><b>工资卡号:</b></td>\r\n                    <td><input  type='text' name='Gzkzh' value='" + tm1.Gzkzh.ToString()
                            + "'></td>\r\n                    <td></td><td><b>工资卡开户行:</b></td>\r\n                    <td><input  type='text' name='Gzkkhh' value='" + tm1.Gzkkhh.ToString()
                            + "'></td>\r\n                    </tr>\r\n                     <tr>\r\n                    <td></td><td><b>QQ号:</b></td>\r\n                    <td><input  type='text' name='Qqh' value='" + tm1.Qqh.ToString()
                            + "'></td>\r\n                    <td></td><td><b></b></td>\r\n                    <td></td>\r\n                    </tr>\r\n                   </table>\r\n                    ");
                        str.Append("<table border=0 width=100% cellapdding=5 cellspacing=0>\n");
                        str.Append("<tr>\n");
                        // checkclick receives a confirmation text. The submit's behaviour beyond
                        // that is defined in page script not shown here.
                        str.Append("<td colspan=2><input type='submit' value='" + BeltedorAllAn.An_Tj + "' onclick=\"checkclick('" + BeltedorAllTs.Tsxx_Qrxgcjl + "');\" class='antjk'></div></td>\n");
                        str.Append("</tr>\n");
                        // Echoes CallalorKenbest so the addok request carries the same value as
                        // this one.
                        str.Append("<input type='hidden' value='" + CallalorKenbest + "' name='CallalorKenbest' />\n");
                        str.Append("<input type='hidden' value='addok' name='CallalorType' />\n");
                        // The id is sent under both CallalorId and id: addok reads CallalorId for
                        // its own checks, and tm.requestValue may read id.
                        str.Append("<input type='hidden' value='" + strid + "' name='CallalorId' />\n");
                        str.Append("<input type='hidden' value='" + strid + "' name='id' />\n");
                        str.Append("</table>\n");
                        str.Append("</form>\n");
                    }else{
						AldaRaFun.AldaRaOver("您没有操作权限！");
					}
                    break;
                // Posting statistics: each admin with level above 0, their login count, and how
                // many CallalorWzlr rows name them in CallalorYh.
                case "tjs":
                    str.Append("<table border='0' cellapdding='15' cellspacing='0' class='lb'>\n");
                    str.Append("<form action='?admin=ok' method='post'>\n");
                    str.Append("<tr class='bjsls'>\n");
                    str.Append("<td width='150' height='30' align='center'><b class='white'>" + BeltedorAllAn.An_Gly + "</b></td>\n");
                    str.Append("<td width='200' height='30' align='center'><b class='white'>" + BeltedorAllAn.An_Dlcs + "</b></td>\n");
                    str.Append("<td width='200' height='30' align='center'><b class='white'>" + BeltedorAllAn.An_Fwsl + "</b></td>\n");
                    str.Append("</tr>\n");
                    // Columns are read by position below: 0 admin key, 1 login count, 2 the
                    // counted rows, 3 real name.
                    sql = "select a.admin,a.dlcs,(select count(1) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorYh=a.admin) as tjs,admin_xm from " + AllVar.SjkQz() + "CallalorGlcy a where admin_qx>0";
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            str.Append("<tr>\n");
                            // Shown as "account (name)" using full-width brackets.
                            str.Append("<td width='150' height='30' align='center'>" + dr[0].ToString() + "（" + dr[3].ToString() + "）</td>\n");
                            str.Append("<td width='200' height='30' align='center'>" + dr[1].ToString() + "</td>\n");
                            str.Append("<td width='200' height='30' align='center'>" + dr[2].ToString() + "</td>\n");
                            str.Append("</tr>\n");
                        }
                    }
                    str.Append("</table>\n");

                    break;

                // Front-end interaction toggle: one yes/no drop-down per admin, named HdYn
                // followed by the row's Id, so the setok branch can match each value to its row.
                case "set":
                    str.Append("<table border='0' cellapdding='15' cellspacing='0' class='lb'>\n");
                    str.Append("<form action='?admin=ok' method='post'>\n");
                    str.Append("<tr class='bjsls'>\n");
                    str.Append("<td width='150' height='30' align='center'><b class='white'>" + BeltedorAllAn.An_Gly + "</b></td>\n");
                    str.Append("<td width='200' height='30' align='center'><b class='white'>" + BeltedorAllAn.An_Sfcyhd + "</b></td>\n");
                    str.Append("<td width='200' height='30' align='center'><b class='white'></b></td>\n");
                    str.Append("</tr>\n");
                    // AllVar.DVarSpace is prefixed so the WHERE clause is separated from the table
                    // name.
                    tyn = AllVar.DVarSpace + " where admin_qx>0  order by id desc";
                    sql = "select Id,Admin,Hdyn from " + AllVar.SjkQz() + "CallalorGlcy" + tyn;
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            Sarr = dr["Id"].ToString();
                            strid = dr["Admin"].ToString();
                            Hdt = dr["Hdyn"].ToString();
                            str.Append("<tr>\n");
                            str.Append("<td width='50' height='30' align='center'>" + strid + "</td>\n");
                            str.Append("<td width='200' height='30' align='center'>");
                            str.Append("<select name='HdYn" + Sarr + "' size='1'>");
                            // The stored Hdyn value, trimmed, decides the selected option: "1"
                            // selects yes, and anything else, including empty or null, selects no.
                            if (Hdt.Trim() == "1")
                            {
                                str.Append("<option value='1' selected>是</option>");
                                str.Append("<option value='0'>否</option>");
                            }
                            else
                            {
                                str.Append("<option value='1'>是</option>");
                                str.Append("<option value='0' selected>否</option>");
                            }
                            str.Append("</select>");
                            str.Append("</td>\n");
                            str.Append("<td width='200' height='30' align='center'></td>\n");
                            str.Append("</tr>\n");
                        }
                    }
                    str.Append("<tr class='bjsls'>\n");
                    str.Append("<td width='150' height='30' align='center'></td>\n");
                    str.Append("<td width='200' height='30' align='center'>");
                    // Submit button for the toggle form; the hidden CallalorType below routes the
                    // post to setok.
                    str.Append(HdhStruct.BtnSubList("hdynok", BeltedorAllAn.An_Tj, "submit", "xan", ""));
                    str.Append("</td>\n");
                    str.Append("<td width='200' height='30' align='center'></td>\n");
                    str.Append("</tr>\n");
                    str.Append("<input type='hidden' value='" + CallalorKenbest + "' name='CallalorKenbest' />\n");
                    str.Append("<input type='hidden' value='setok' name='CallalorType' />\n");
                    str.Append("</form>\n");
                    str.Append("<table>\n");
                    break;

                // Save branch for the add/edit form: validates the input, then runs either one
                // UPDATE or two INSERTs as a batch, then rebuilds column permissions.
                case "addok":
					BeltedorEnCallalorGlcy tm = new BeltedorEnCallalorGlcy();
					// Fills tm from the posted form fields; everything after this reads tm rather
					// than the raw request.
					tm.requestValue();
					//-检查是否是体验帐号
					TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemo(Gh,"");
					//添加或修改
					if( Gh.BeltedorGetAdminRoleIsOk(Gh,"lrygda",true) ){
                        //角色ID
                        int intjsid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("Jsid", 0));
                        // The role id (Jsid) is read before this, and it is stored only for
                        // level-2 admins. CallalorId decides create versus update below.
                        id = AldaRaFun.AldaRaRequest( "CallalorId", 0 );
                        // Management scope is limited to 1 or 2: a posted 0, an empty value or 5
                        // all become 2.
                        if (tm.Glfw <1|| tm.Glfw>2)
                        {
                            tm.Glfw = 2;
                        }
                        // Review fields are written only when the review switch is on. strzt is
                        // spliced into the UPDATE as a leading-comma fragment, or as a single
                        // space when the switch is off.
                        if (boolhdhkqsh)
                        {
							strzt = " ,GlyZt=" + tm.GlyZt + ",QyYn=" + tm.QyYn + ",JcYn=" + tm.JcYn;
						}else{
							strzt = " ";
						}
						strLb = "0";
						strsmdz = "0";
						// Input checks run in order: account text, level, id. Then the level must
						// be numeric and the account must not be empty, each with its own message.
						websafe.OutFeiFa( tm.AdminUser, "" );
						websafe.OutFeiFa( tm.Admin_Qx.ToString(), "" );
						websafe.OutFeiFa( id, "" );
						intid = AldaRaFun.AldaRaGetNum( id);
						strid = intid.ToString();
						//检查权限值
						TalraRa.HdhGetSub.SubIsNumeric( tm.Admin_Qx.ToString(), "权限操作错误！" );
						//资料必须录入
						AldaRaVoid.AldaRaSubEmptyBack( tm.AdminUser, "管理员名称必须录入！" );
						// Update path. The record must still exist; if the count is 0,
						// FunHistoryBack is called with the missing-record error.
						if( intid > 0 ){
							sql = "select count(admin) from " + AllVar.SjkQz() +"CallalorGlcy where id=" + strid;
							if( AldaRaData.CountCmd( sql ) == 0 ){
								AldaRaFun.FunHistoryBack(HdhCw.Error_Czcw);
							}
							// admin_sm stores the enum name of the level (for example, the name of
							// BeltedorGllx value 2). The list page shows this column as the
							// permission text.
							Hdt = Enum.GetName( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGllx ), AldaRaFun.AldaRaGetNum( tm.Admin_Qx.ToString() ) );
							// strjs becomes the record's admin key, which is also the key of its
							// rows in CallalorGlqx, so the permission rebuild below targets this
							// admin.
							sql = "select admin from " + AllVar.SjkQz() +"CallalorGlcy where id=" + tm.Id;
							strjs = AldaRaData.GetFieldValue( sql, "admin" );
							// A blank password leaves the stored hash untouched; this UPDATE has
							// no pwd column.
							if( tm.Pwd == "" ){
                                sql = "update " + AllVar.SjkQz() +"CallalorGlcy set admin_qx=" + tm.Admin_Qx + ",admin_sm='" + Hdt + "',admin_xm='" + HdhSqlStr(tm.Admin_Xm) + "',Glfw=" + tm.Glfw + ",CallalorSsfj=" + tm.CallalorSsfj;
								sql = sql + strzt ;
                                // Jsid is kept only for level "2"; any other level writes 0, which
                                // drops a previously assigned role.
                                sql = sql + ",Jsid=" + ( tm.Admin_Qx.ToString().Equals("2") ? intjsid : 0) + " \r\n                                ,Xb=" + tm.Xb + ",Zjhm='"+HdhSqlStr(tm.Zjhm)+"',Zjdqrq='"+ HdhSqlStr(tm.Zjdqrq) + "',Csrq='"+HdhSqlStr(tm.Csrq)+"',Rzzt="+tm.Rzzt+",Lxdh='"+HdhSqlStr(tm.Lxdh)+"',Xl='"+tm.Xl+ "',Yjlxr='"+HdhSqlStr(tm.Yjlxr) + "',Yjlxdh='"+HdhSqlStr(tm.Yjlxdh) + "',Gh='" + HdhSqlStr(tm.Gh) + "',Gzdh='" + HdhSqlStr(tm.Gzdh) + "',Wxh='" + HdhSqlStr(tm.Wxh) + "',Qqh='" + HdhSqlStr(tm.Qqh) + "',Gzkzh='" + HdhSqlStr(tm.Gzkzh) + "',Gzkkhh='" + HdhSqlStr(tm.Gzkkhh) + "'\r\n                                ,Sspm=" + tm.Sspm + ",Khslxz="+tm.Khslxz+ ",Ygtcbl=" + tm.Ygtcbl + "\r\n                                where id=" + strid;
                            }else{
                                // A new password is stored as its AldaRaGetMd5 hash, the same form
                                // the insert path uses.
                                tm.Pwd = AldaRaFun.AldaRaGetMd5( tm.Pwd);
								sql = "update " + AllVar.SjkQz() +"CallalorGlcy set pwd='" + tm.Pwd + "',admin_qx=" + tm.Admin_Qx + ",admin_sm='" + Hdt + "',admin_xm='" + HdhSqlStr(tm.Admin_Xm) + "',Glfw=" + tm.Glfw + ",CallalorSsfj=" + tm.CallalorSsfj;
								sql = sql + strzt ;
                                sql = sql + ",Jsid=" + (tm.Admin_Qx.ToString().Equals("2") ? intjsid : 0) + "  \r\n                                ,Xb=" + tm.Xb + ",Zjhm='" + HdhSqlStr(tm.Zjhm) + "',Zjdqrq='" + HdhSqlStr(tm.Zjdqrq) + "',Csrq='" + HdhSqlStr(tm.Csrq) + "',Rzzt=" + tm.Rzzt + ",Lxdh='" + HdhSqlStr(tm.Lxdh) + "',Xl='" + tm.Xl + "',Yjlxr='" + HdhSqlStr(tm.Yjlxr) + "',Yjlxdh='" + HdhSqlStr(tm.Yjlxdh) + "',Gh='" + HdhSqlStr(tm.Gh) + "',Gzdh='" + HdhSqlStr(tm.Gzdh) + "',Wxh='" + HdhSqlStr(tm.Wxh) + "',Qqh='" + HdhSqlStr(tm.Qqh) + "',Gzkzh='" + HdhSqlStr(tm.Gzkzh) + "',Gzkkhh='" + HdhSqlStr(tm.Gzkkhh) + "'\r\n                                ,Sspm=" + tm.Sspm + ",Khslxz=" + tm.Khslxz + ",Ygtcbl=" + tm.Ygtcbl + "\r\n                                where id = " + strid;
							}
							// Queued rather than run, so it executes in the shared ExecuteMoreCmd
							// call together with the insert path's statements.
							strsql.Add(sql);
						}else{
							// Create path: a password is mandatory here, unlike on update.
							AldaRaVoid.AldaRaSubEmptyBack( tm.Pwd, "管理员密码必须录入！" );
							tm.Pwd = AldaRaFun.AldaRaGetMd5( tm.Pwd );
							// The login name must be unused in the member table CallalorHysj as
							// well as in CallalorGlcy, checked below, because both tables get a
							// row.
							sql = "select count(1) from " + AllVar.SjkQz() +"CallalorHysj Where CallalorUser='" + HdhSqlStr(tm.AdminUser) + "'";
							if( AldaRaData.CountCmd( sql ) > 0 ){
								AldaRaFun.FunHistoryBack("该管理员已经存在，请不要重复建立管理员！");
							}
                            // The new internal key is "HT" followed by AldaRaGetDateToString(3,
                            // 3). The loop regenerates it until no CallalorHysj row has that
                            // CallalorYh, so the same key can serve both tables.
                            strjs = "HT" + AldaRaFun.AldaRaGetDateToString(3, 3);
							sql = "select count(1) from " + AllVar.SjkQz() +"CallalorHysj Where CallalorYh='" + strjs + "'";
							while( AldaRaData.CountCmd( sql ) > 0 ){
                                strjs = "HT" + AldaRaFun.AldaRaGetDateToString(3, 3);
								sql = "select count(1) from " + AllVar.SjkQz() +"CallalorHysj Where CallalorYh='" + strjs + "'";
							}
							sql = "select count(1) from " + AllVar.SjkQz() +"CallalorGlcy where adminuser='" + HdhSqlStr(tm.AdminUser) + "'";
							if( AldaRaData.CountCmd( sql ) > 0 ){
								AldaRaFun.FunHistoryBack("该管理员已经存在，请不要重复建立管理员！");
							}
							// Level name for admin_sm, computed the same way as on update.
							Hdt = Enum.GetName( typeof( TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGllx ), AldaRaFun.AldaRaGetNum( tm.Admin_Qx ) );
							// Admin row: login count starts at 0, and the role is kept only for
							// level 2. The admin column gets the generated key strjs.
							sql = "insert into " + AllVar.SjkQz() +"CallalorGlcy (\r\n                            admin,adminuser,pwd,admin_qx,admin_sm,admin_xm,CallalorSsfj,Dlcs,Glfw,Jsid\r\n                            ,Xb,Zjhm,Zjdqrq,Csrq,Rzzt,Lxdh,Xl,Yjlxr,Yjlxdh,Gh,Gzdh,Wxh,Qqh,Gzkzh,Gzkkhh\r\n                                ,Sspm,Khslxz,Ygtcbl\r\n                            ) \r\n                            values\r\n                            (\r\n                            '" + strjs + "','" + HdhSqlStr(tm.AdminUser) + "','" + tm.Pwd + "',"+ tm.Admin_Qx +",'" + Hdt + "','" + HdhSqlStr(tm.Admin_Xm) + "'," + tm.CallalorSsfj + ",0," + tm.Glfw + "," + (tm.Admin_Qx.ToString().Equals("2") ? intjsid : 0) + "\r\n                            ," + tm.Xb + ",'" + HdhSqlStr(tm.Zjhm) + "','" + HdhSqlStr(tm.Zjdqrq) + "','" + HdhSqlStr(tm.Csrq) + "'," + tm.Rzzt + ",'" + HdhSqlStr(tm.Lxdh) + "','" + tm.Xl + "','" + HdhSqlStr(tm.Yjlxr) + "','" + HdhSqlStr(tm.Yjlxdh) + "','" + HdhSqlStr(tm.Gh) + "','" + HdhSqlStr(tm.Gzdh) + "','" + HdhSqlStr(tm.Wxh) + "','" + HdhSqlStr(tm.Qqh) + "','" + HdhSqlStr(tm.Gzkzh) + "','" + HdhSqlStr(tm.Gzkkhh) + "'\r\n                                ," + tm.Sspm + " ," + tm.Khslxz + " ," + tm.Ygtcbl + "\r\n                            )";
							strsql.Add(sql);
							//加入会员数据
                            sql = "insert into " + AllVar.SjkQz() +"CallalorHysj(CallalorYh,CallalorUser,CallalorMm,CallalorXm,CallalorXb,CallalorYn)\r\n                            values('" + strjs + "','" + HdhSqlStr(tm.AdminUser) + "','" + tm.Pwd + "','" + HdhSqlStr(tm.Admin_Xm) + "'," + tm.Xb + ",'y')\r\n                            ";
							// Matching member row: it shares the generated key, login name, hashed
							// password, name and gender, and its CallalorYn is set to 'y'.
							strsql.Add(sql);
						}
						// Runs the queued UPDATE, or both INSERTs, in one call.
						AldaRaData.ExecuteMoreCmd(strsql);

						//再将权限增加
						sql = "delete from " + AllVar.SjkQz() +"CallalorGlqx where CallalorGly='" + strjs + "'";
						// Column permissions are always cleared for this admin. They are rebuilt
						// below only for a level-2 admin without a role, so assigning a role or
						// another level leaves none.
						AldaRaData.ExecuteCmd( sql );
						//给栏目权限赋值
						if( intjsid.Equals(0) && tm.Admin_Qx == 2 ){
							// CallalorQxh is a comma-separated list of "column" or "column|sub"
							// items. For example, "5|2,7" gives (5, 2) and (7, 0).
							strLb = AldaRaFun.AldaRaRequest( "CallalorQxh", 0 );
							if( strLb.Trim().Length > 0 ){
								// IndexOf(",") > 0 sends any list containing a comma after the
								// first character into the loop. A list with no comma is handled
								// as a single item in the else branch.
								if( strLb.IndexOf( "," ) > 0 ){
									// strLb is reused as the loop's current item. The foreach
									// iterates the array produced by Split once, so the
									// reassignment does not affect the loop.
									foreach( string itm in strLb.Split(','))
									{
										strLb = itm;
										//--------------
										if( strLb.IndexOf('|')==-1 ){
											strid = strLb;
											strsmdz = "0";

										}else{
											strid = strLb.Split('|')[0];
											strsmdz = strLb.Split('|')[1];
										}
										//--
										sql = "select count(1) from " + AllVar.SjkQz() +"CallalorWzlm where CallalorId=" + AldaRaFun.AldaRaGetNum(strid) + " and CallalorLb>0";
										if( AldaRaData.CountCmd( sql ) > 0 ){
											sql = "insert into " + AllVar.SjkQz() +"CallalorGlqx(CallalorGly,CallalorMkm,CallalorZlm) values('" + strjs + "'," + AldaRaFun.AldaRaGetNum(strid) + "," + AldaRaFun.AldaRaGetNum(strsmdz) + ")";
											AldaRaData.ExecuteCmd( sql );
										}else{
											// Column id "0" is also accepted in a multi-item list,
											// even though it has no matching CallalorWzlm row.
											if( strid=="0" ){
												sql = "insert into " + AllVar.SjkQz() +"CallalorGlqx(CallalorGly,CallalorMkm,CallalorZlm) values('" + strjs + "'," + AldaRaFun.AldaRaGetNum(strid) + "," + AldaRaFun.AldaRaGetNum(strsmdz) + ")";
												AldaRaData.ExecuteCmd( sql );
											}
										}
									}
								}else{
									//-----如果只有一个记录
									//--------------
									if( strLb.IndexOf('|')==-1 ){
										strid = strLb;
										strsmdz = "0";

									}else{
										strid = strLb.Split('|')[0];
										strsmdz = strLb.Split('|')[1];
									}
									//--
									sql = "select count(CallalorId) from " + AllVar.SjkQz() +"CallalorWzlm where CallalorId=" + AldaRaFun.AldaRaGetNum(strid) + " and CallalorLb>0";
									if( AldaRaData.CountCmd( sql ) > 0 ){
										sql = "insert into " + AllVar.SjkQz() +"CallalorGlqx(CallalorGly,CallalorMkm,CallalorZlm) values('" + strjs + "'," + AldaRaFun.AldaRaGetNum(strid) + "," + AldaRaFun.AldaRaGetNum(strsmdz) + ")";
										AldaRaData.ExecuteCmd( sql );
									}
								}
							}
						}
						//------------------------
						AldaRaVoid.AldaRaParentReload( "保存成功！", "" ,"parent");
					}else{
						// Reached when the user lacks the "lrygda" right; nothing is written.
						AldaRaFun.FunHistoryBack("没有操作权限！");
					}
                    break;


                // Template-tag toggle, same layout as the interaction toggle. The drop-downs are
                // named BqYn followed by the row's Id, and the form posts to bqok.
                case "bqsz":
                    str.Append("<table border='0' cellapdding='15' cellspacing='0' class='lb'>\n");
                    str.Append("<form action='?admin=ok' method='post'>\n");
                    str.Append("<tr class='bjsls'>\n");
                    str.Append("<td width='150' height='30' align='center'><b class='white'>" + BeltedorAllAn.An_Gly + "</b></td>\n");
                    str.Append("<td width='200' height='30' align='center'><b class='white'>" + BeltedorAllAn.An_Sfxsbq + "</b></td>\n");
                    str.Append("<td width='200' height='30' align='center'><b class='white'></b></td>\n");
                    str.Append("</tr>\n");
                    tyn = AllVar.DVarSpace + " where admin_qx>0  order by id desc";
                    sql = "select Id,Admin,bqyn from " + AllVar.SjkQz() + "CallalorGlcy" + tyn;
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            Sarr = dr["Id"].ToString();
                            strid = dr["Admin"].ToString();
                            Hdt = dr["bqyn"].ToString();
                            str.Append("<tr>\n");
                            str.Append("<td width='50' height='30' align='center'>" + strid + "</td>\n");
                            str.Append("<td width='200' height='30' align='center'>");
                            // bqok reads "bqyn" + Id for each row.
                            str.Append("<select name='BqYn" + Sarr + "' size='1'>");
                            if (Hdt.Trim() == "1")
                            {
                                str.Append("<option value='1' selected>是</option>");
                                str.Append("<option value='0'>否</option>");
                            }
                            else
                            {
                                str.Append("<option value='1'>是</option>");
                                str.Append("<option value='0' selected>否</option>");
                            }
                            str.Append("</select>");
                            str.Append("</td>\n");
                            str.Append("<td width='200' height='30' align='center'></td>\n");
                            str.Append("</tr>\n");
                        }
                    }
                    str.Append("<tr class='bjsls'>\n");
                    str.Append("<td width='150' height='30' align='center'></td>\n");
                    str.Append("<td width='200' height='30' align='center'>");
                    str.Append(HdhStruct.BtnSubList("hdynok", BeltedorAllAn.An_Tj, "submit", "xan", ""));
                    str.Append("</td>\n");
                    str.Append("<td width='200' height='30' align='center'></td>\n");
                    str.Append("</tr>\n");
                    str.Append("<input type='hidden' value='" + CallalorKenbest + "' name='CallalorKenbest' />\n");
                    // Routes the submit to bqok.
                    str.Append("<input type='hidden' value='bqok' name='CallalorType' />\n");
                    str.Append("</form>\n");
                    str.Append("<table>\n");
                    break;
                // Save branch for the template-tag toggles.
                case "bqok":
                    //-检查是否是体验帐号
                    if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qthdpz", false))
                    {
                        // When AdminIsDemoIsTrue returns false for "qthdpz", FunHistoryBack is
                        // called and the branch breaks before any update is built.
                        AldaRaFun.FunHistoryBack("没有操作权限！");
                        break;
                    }
                    // Re-reads the same admin set as the display branch, so each posted "bqyn" +
                    // Id value is paired with its row.
                    tyn = AllVar.DVarSpace + " where admin_qx>0  order by id desc";
                    sql = "select Id,Admin,bqyn from "+AllVar.SjkQz()+"CallalorGlcy" + tyn;
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            id = dr["Id"].ToString();
                            // The posted value is converted with AldaRaGetNum before it goes into
                            // the UPDATE, so only a number reaches the SQL.
                            Hdt = AldaRaFun.AldaRaRequest("bqyn" + id, 0);
                            sql = "update "+AllVar.SjkQz()+"CallalorGlcy  set bqyn=" + AldaRaFun.AldaRaGetNum(Hdt) + "  where  Id=" + id;
                            strsql.Add(sql);
                        }

                    }
                    // All per-row updates run as one batch; then FunTsxx shows the success text
                    // and returns to the bqsz page.
                    AldaRaData.ExecuteMoreCmd(strsql);
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, gourl + "&CallalorType=bqsz");
                    break;

                // The department, role and permission pages are produced entirely by
                // HdhAdminGlcySub.
                case "bmgl":
                    str.Append( HdhDa.HdhAdminOrganization( Hegr , Gh ) );
                    break;
                case "jsgl":
                    str.Append( HdhDa.HdhAdminRoleManage( Hegr , Gh ) );
                    break;
                case "qxgl":
                    str.Append(HdhDa.HdhAdminPowerManage(Hegr, Gh));
                    break;
//删除
				case "del":
					//-检查是否是体验帐号
					TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemo(Gh,"");
					// Delete requires the "sqygda" right and runs after the demo-account check.
					if( Gh.BeltedorGetAdminRoleIsOk(Gh,"sqygda",true) ){
						id = AldaRaFun.AldaRaRequest( "CallalorId", 0 );
						websafe.OutFeiFa( id, "" );
						strid = AldaRaFun.AldaRaGetNum( id ).ToString();
						// Looks up the admin key for the numeric id, because permission rows are
						// keyed by that key rather than by id.
						sql = "select admin from " + AllVar.SjkQz() +"CallalorGlcy where id=" + strid;
						strjs = AldaRaData.GetFieldValue( sql,"admin" );
						// If the record is the signed-in admin's own, FunHistoryBack is called
						// with the delete error.
						if( strjs == AldaRaFun.FunGetSesVal(AllVar.SesAdmin) ){
							AldaRaFun.FunHistoryBack(HdhCw.Error_Sccw);
						}
                        // Permission rows go first, then the admin row. The CallalorHysj member
                        // row created with the admin is left in place by this branch.
                        sql = "delete from " + AllVar.SjkQz() +"CallalorGlqx where CallalorGly='" + strjs + "'";
                        AldaRaData.ExecuteCmd( sql );
                        sql = "delete from " + AllVar.SjkQz() +"CallalorGlcy where id=" + strid;
						AldaRaData.ExecuteCmd( sql );
						// After deleting, FunTsxx shows the success text and returns to the bare
						// base URL, which is the staff list.
						AldaRaFun.FunTsxx( BeltedorAllTs.Tsxx_Czcg, gourl );
					}else{
						AldaRaFun.FunHistoryBack("没有操作权限！");
					}
                    break;

                // Save branch for the interaction toggles; it uses the same demo check and
                // "qthdpz" right as bqok.
                case "setok":
                    //-检查是否是体验帐号
                    if (!TalraRa.BeltedorModel.BeltedorAdminMain.AdminIsDemoIsTrue(Gh, "qthdpz", false))
                    {
                        AldaRaFun.FunHistoryBack("没有操作权限！");
                        break;
                    }
                    tyn = AllVar.DVarSpace + " where admin_qx>0  order by id desc";
                    sql = "select Id,Admin,Hdyn from "+AllVar.SjkQz()+"CallalorGlcy" + tyn;
                    using (DataTable dt = AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            id = dr["Id"].ToString();
                            // Reads "Hdyn" + Id for each admin row and stores its numeric value.
                            Hdt = AldaRaFun.AldaRaRequest("Hdyn" + id,0);
                            sql = "update "+AllVar.SjkQz()+"CallalorGlcy  set Hdyn=" + AldaRaFun.AldaRaGetNum(Hdt) + "  where  Id=" + id;
                            strsql.Add(sql);
                        }
                    }
                    AldaRaData.ExecuteMoreCmd(strsql);
                    // Batch update, then back to the set page.
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, gourl + "&CallalorType=set");
                    break;

				//员工列表
				default:
					//-------------------------------------------
					string An_Sh = gourl;;
					string Lx = AldaRaFun.AldaRaRequest( "Lx", 0 );
					string Qj = AldaRaFun.AldaRaRequest( "Qj", 0 );
					string Zt = AldaRaFun.AldaRaRequest( "Zt", 0 );
					string Jc = AldaRaFun.AldaRaRequest( "Jc", 0 );
					// Defaults for the review-related columns. They are overwritten per row only
					// when the review switch is on, so with it off they keep these values for
					// every row.
					strjs = "1";
					wzcp = "1";
					strjcyn = "1";
					strsmdz = "1";
					// Base URL carrying all four filters, URL-encoded.
					string Cz = An_Sh + "&Lx=" + HttpUtility.UrlEncode(Lx) + "&Zt=" + HttpUtility.UrlEncode(Zt) + "&Qj=" + HttpUtility.UrlEncode(Qj) + "&Jc=" + HttpUtility.UrlEncode(Jc);
//--开始
					int PSize = 10;
                    //--开始
                    tyn = AllVar.DVarSpace + " where admin_qx>0";//管理员
					// Each filter is applied only when its numeric value is above 0, so 0, empty
					// or non-numeric input means "any".
					if( AldaRaFun.AldaRaGetNum(Lx) > 0 ){
						tyn = tyn + " and admin_qx="+AldaRaFun.AldaRaGetNum(Lx);
					}
					if( AldaRaFun.AldaRaGetNum(Qj) > 0 ){
						tyn = tyn + " and QyYn="+AldaRaFun.AldaRaGetNum(Qj);
					}
					if( AldaRaFun.AldaRaGetNum(Zt) > 0 ){
						tyn = tyn + " and GlyZt="+AldaRaFun.AldaRaGetNum(Zt);
					}
					if( AldaRaFun.AldaRaGetNum(Jc) > 0 ){
						tyn = tyn + " and JcYn="+AldaRaFun.AldaRaGetNum(Jc);
					}
					// Counts the filtered rows for the page arithmetic below.
					sql = "select count(admin) from " + AllVar.SjkQz() +"CallalorGlcy" + tyn;
                    int AllNum = AldaRaData.CountCmd( sql );
					// Missing or 0 PageNow becomes page 1.
					int intPgsize = AldaRaFun.AldaRaGetNum( AldaRaFun.AldaRaRequest( "PageNow", 0 ));
					 intPgsize = intPgsize==0 ? 1 : intPgsize;
					// Page count with 10 per page: 25 rows give (24/10)+1 = 3 pages. 0 rows give
					// (-1/10)+1 = 1, because C# integer division truncates toward zero.
					int intPagecount = (AllNum - 1) / PSize + 1;
					// A requested page beyond the last is clamped to the last: page 9 with 3 pages
					// becomes 3.
					intPgsize = intPgsize > intPagecount ? intPagecount : intPgsize;
					//判断是否显示添加按扭权限
                    //--
					if( Gh.BeltedorGetAdminRoleIsOk(Gh,"lrygda",true) ){
						str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('新录员工','92%;','"+gourl+"&CallalorType=add','modelLable','gly','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>新录员工</a>");

					}
					if( Gh.BeltedorGetAdminRoleIsOk(Gh,"jgbmgl",true) ){
						str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('部门管理','92%;','" + gourl + "&CallalorType=bmgl','modelLable','bmgl','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>部门管理</a>");
					}
					if( Gh.BeltedorGetAdminRoleIsOk(Gh,"jsqxsz",true) ){
						str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('角色管理','92%;','" + gourl + "&CallalorType=jsgl','modelLable','jsgl','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>角色管理</a>"); 
						str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('权限管理','92%;','" + gourl + "&CallalorType=qxgl','modelLable','qxgl','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>权限管理</a>");
					}
					if( Gh.BeltedorGetAdminRoleIsOk(Gh,"qthdpz",true) ){
						str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('前台互动配置','92%;','" + gourl + "&CallalorType=set','modelLable','set','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>前台互动配置</a>");
					}
					// Template tags and statistics are always shown in the toolbar.
					str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('模板标签','92%;','" + gourl + "&CallalorType=bqsz','modelLable','bqsz','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>模板标签</a>");
					str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('发文统计','92%;','" + gourl + "&CallalorType=tjs','modelLable','tjs','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>发文统计</a>");
					//--
					str.Append(HdhStruct.AdminRightR());
                    // AdminRightR then AdminRightL closes the toolbar panel and opens a new one
                    // for the list.
                    str.Append(HdhStruct.AdminRightL());
					//开始显示员工信息

					str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
					//--类型查看------------
					str.Append("<tr><td>");
					// Choosing a level navigates to the base URL plus &Lx=value; the "all staff"
					// option drops every filter.
					str.Append("<select size='1' name='Sygly' onchange=\"location.href=this.value;\">");
					str.Append("<option value='" + An_Sh + "'>所有员工</option>");
					foreach (int i1 in Enum.GetValues( typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGllx) ) ){
						str.Append("<option value='" + An_Sh+"&Lx="+i1.ToString() + "' " + (i1 == AldaRaFun.AldaRaGetNum(Lx.Trim()) ? " selected " : "") + " >" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGllx), i1) + "</option>");
					}
					str.Append("</select>");

					// Each filter drop-down rebuilds the URL from the other three filters and
					// appends its own parameter from this.value, so changing one filter keeps the
					// others.
					Cz = An_Sh+"&Lx="+HttpUtility.UrlEncode(Lx)+"&Zt="+HttpUtility.UrlEncode(Zt)+"&Jc="+HttpUtility.UrlEncode(Jc);
					str.Append("<select name='QyYn' size='1' onchange=\"location.href='"+Cz+"&Qj='+this.value;\">");
					str.Append("<option value='0'>启禁状态</option>");
					foreach (int i1 in Enum.GetValues( typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt) ) )
					{
						if (i1.Equals(AldaRaFun.AldaRaGetNum(Qj.Trim()))){
							str.Append("<option value='" + i1.ToString() + "' selected>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt), i1) + "</option>");
						}else{
							str.Append("<option value='" + i1.ToString() + "'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt), i1) + "</option>");
						}
					}
					str.Append("</select>");

					// Review-state and registration filters exist only when the review switch is
					// on.
					if( boolhdhkqsh==true ){
						Cz = An_Sh+"&Lx="+HttpUtility.UrlEncode(Lx)+"&Qj="+HttpUtility.UrlEncode(Qj)+"&Jc="+HttpUtility.UrlEncode(Jc);
						str.Append("<select name='GlyZt' size='1' onchange=\"location.href='"+Cz+"&Zt='+this.value;\">");
						str.Append("<option value='0'>审核状态</option>");
						foreach (int i1 in Enum.GetValues( typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlyZt) ) )
						{
							if (i1.Equals(AldaRaFun.AldaRaGetNum(Zt.Trim()))){
								str.Append("<option value='" + i1.ToString() + "' selected>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlyZt), i1) + "</option>");
							}else{
								str.Append("<option value='" + i1.ToString() + "'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlyZt), i1) + "</option>");
							}
						}
						str.Append("</select>");						
						//=====
						Cz = An_Sh+"&Lx="+HttpUtility.UrlEncode(Lx)+"&Zt="+HttpUtility.UrlEncode(Zt)+"&Qj="+HttpUtility.UrlEncode(Qj);
						str.Append("<select name='JcYn' size='1' onchange=\"location.href='"+Cz+"&Jc='+this.value;\">");
						str.Append("<option value='0'>是否注册</option>");
						foreach (int i1 in Enum.GetValues( typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorJcYn) ) )
						{
							if (i1.Equals(AldaRaFun.AldaRaGetNum(Jc.Trim()))){
								str.Append("<option value='" + i1.ToString() + "' selected>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorJcYn) ,i1) + "</option>");
							}else{
								str.Append("<option value='" + i1.ToString() + "'>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorJcYn), i1) + "</option>");
							}
						}
						str.Append("</select>");
					}
                    str.Append("</td></tr>");
                    str.Append("</table>");

					// The status column header is added under the same switch as the per-row
					// status cell, so header and cells stay aligned.
					str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
					str.Append("<tr class='bjsls'>\n");
					str.Append("<td width=\"200\" height=\"30\" align='center'><b class='white'>帐号</b></td>\n");
					str.Append("<td width=\"200\" height=\"30\" align='center'><b class='white'>姓名</b></td>\n");
					str.Append("<td width=\"200\" height=\"30\" align='center'><b class='white'>权限</b></td>\n");
					if( boolhdhkqsh==true ){
						str.Append("<td width=\"100\" height=\"30\" align='center'><b class='white'>管理员状态</b></td>\n");
					}
					str.Append("<td height=\"30\" align='center'><b class='white'>操作</b></td>\n");
					str.Append("</tr>\n");
//--选择出管理员列表
					tyn = "select  id,adminuser,admin_sm,admin_xm,CallalorSsfj,admin_qx,GlyZt,QyYn,JcYn,Glfw,JsId from   " + AllVar.SjkQz() +"CallalorGlcy   " + tyn + "  order by id asc";
					//判断是否是超级管理员
					if( TalraRa.BeltedorModel.BeltedorGetFun.FunGetAdminQx() > 1 ){
						// Users whose level is above 1 see only their own record, matched by the
						// session admin key. In that case the Lx, Qj, Zt and Jc filters are not
						// applied.
						tyn = "select  \r\n                        id,adminuser,admin_sm,admin_xm,CallalorSsfj,admin_qx,GlyZt,QyYn,JcYn,Glfw,JsId \r\n                        from   " + AllVar.SjkQz() +"CallalorGlcy where  admin='" + HdhSqlStr(AldaRaFun.FunGetSesVal(AllVar.SesAdmin)) + "' order by id asc";
					}
															
					// Rows are in id order. Cells 0..5 are read by position in the select list:
					// id, adminuser, admin_sm, admin_xm, CallalorSsfj, admin_qx.
					using (DataTable dt = AldaRaData.GetDataTable(tyn))
					{
						foreach (DataRow dr in dt.Rows)
						{
							// strid holds the login account here, not an id.
							id = dr[0].ToString();
							strid = dr[1].ToString();
							strsignmode = dr[2].ToString();
							strls = dr[3].ToString();
							strLb = dr[4].ToString();
							strwz = dr[5].ToString();
							// A role id above 0 loads the role to show its name after the level
							// text.
							int jsid2 = AldaRaFun.AldaRaGetNum( dr["JsId"] );
							if( boolhdhkqsh==true ){
								strjs = dr["GlyZt"].ToString();
								wzcp = dr["QyYn"].ToString();
								strjcyn = dr["JcYn"].ToString();
								strsmdz = dr["Glfw"].ToString();
							}
							str.Append("<tr >\n");
							str.Append("<td align='center'>\n" + strid + "</td>\n");
							str.Append("<td align='center'>\n" + strls + "</td>\n");
							str.Append("<td align='left'>\n");
							str.Append(strsignmode);
							if (jsid2 > 0) {
                                BeltedorEnCallalorGljs tmpjs = new BeltedorEnCallalorGljs();
                                tmpjs.setValue(jsid2);
                                str.Append("【" + tmpjs.CallalorJsmc + "】");
                            }
							// The reviewer tag appears only when review tiers exist, the article
							// review switch is on, and the level is above 1. Tier 0 shows as entry
							// clerk, and tier n as "n-level reviewer".
							if( AldaRaFun.AldaRaGetNum(Gh.GhCallalorBeltedor.CallalorFjzs) > 0 && Gh._boolDonforhdhzdshysh == true && AldaRaFun.AldaRaGetNum(strwz) > 1 ){
								if( AldaRaFun.AldaRaGetNum(strLb) == 0 ){
									str.Append("<span style='color:#f00'>【录入员】</span>");
								}else{
									str.Append("<span style='color:#f00'>【" + strLb + "级审核员】</span>");
								}
								// Scope name, taken from the Glfw enum, is added only when the
								// review switch is on.
								if( boolhdhkqsh==true ){
									str.Append("<br><span style='color:#f00'>【" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlfw), AldaRaFun.AldaRaGetNum(strsmdz)) + "】</span>");
								}

							}
							//
							str.Append("</td>\n");
							if( boolhdhkqsh==true ){
								str.Append("<td>");
								// For registered-type rows (JcYn 2), the review state and enabled
								// state names are shown above the registration name.
								if( AldaRaFun.AldaRaGetNum(strjcyn)==2 ){
									str.Append("<font color=red>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorGlyZt), AldaRaFun.AldaRaGetNum(strjs)) + "</font>|<font color=blue>" + Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorQjZt), AldaRaFun.AldaRaGetNum(wzcp)) + "</font><br>");
								}
								// The registration name, from the JcYn enum, is always shown in
								// the status cell.
								str.Append(Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorJcYn), AldaRaFun.AldaRaGetNum(strjcyn)));
								str.Append("</td>");
							}
							str.Append("<td height=\"30\" align='center'>\n");
							//验证是否有修改权限
							if( boolhdhkqsh==true ){
								// Action depends on review state: "1" gives an edit link in an
								// iframe; "2" and "3" give a review button that opens the same add
								// form. Any other state gives no edit action.
								switch (strjs) {
                                    case "1":
										str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('修改" + strls + "','92%;','" + gourl + "&CallalorType=add&CallalorId=" + id + "', 'modelLable','addmodi" + id + "','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>修改</a>");
										break;

									case "2":
										str.Append( HdhStruct.FunAnBackHrefCss( Gh, BeltedorAllAn.An_Sh , gourl + "&CallalorType=add&CallalorId=" + id , "xan", "auto", ""));
										break;

									case "3":
										str.Append( HdhStruct.FunAnBackHrefCss( Gh, BeltedorAllAn.An_Sh , gourl + "&CallalorType=add&CallalorId=" + id , "xan", "auto", "") );
										break;
										
									default:															
										break;
								}
							}else{
								// With the review switch off, every row gets the edit link.
								str.Append("<a class='xan' onclick=\"aldaRaOpenIframes('修改【" + strls + "】档案资料','92%;','" + gourl + "&CallalorType=add&CallalorId=" + id + "', 'modelLable','addmodi" + id + "','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>修改</a>");
							}															
							// The delete link is always present and asks for confirmation with
							// Tsxx_Qdsccjl before going to the del branch.
							str.Append(HdhStruct.FunAnBackHrefCssTsxx( BeltedorAllAn.An_Sc , gourl + "&CallalorType=del&CallalorId=" + id , "xan", BeltedorAllTs.Tsxx_Qdsccjl) );
							str.Append("</td>\n");
							str.Append("</tr>\n");
                        }
                        dt.Clear();
					}
					str.Append("</table>\n");
//-----------
					break;
			}
			// Runs for every branch: closes the panel opened at the top.
			str.Append( HdhStruct.AdminRightR());
            // Appends the panel footer with the "divelse" id and 38px argument, then the whole
            // page is returned as one string.
            str.Append(HdhStruct.AdminRightFot("divelse","38px"));
            return str.ToString();
        }

        /// <summary>
        /// SQL 字符串值转义单引号
        /// </summary>
        private static string HdhSqlStr( string value )
        {
            // Null becomes an empty string, and each single quote is doubled so the value stays
            // inside its quoted SQL literal: "a'b" becomes "a''b".
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
