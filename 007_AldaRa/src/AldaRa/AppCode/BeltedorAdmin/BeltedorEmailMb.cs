/*
 * Renders an admin page for the email templates stored in the CallalorEmailMb table, and sends a
 * member one of those templates. BeltedorEmailMbMain reads request values and draws a tab for each
 * EmailModular module. It then branches on CallalorType: "del" deletes a row, "add" fills an edit
 * form, "aok" inserts or updates from the posted fields, and anything else lists a page of 20
 * rows. BeltedorEmailSend checks site settings and BeltedorIsEmailOk, resolves the recipient,
 * enforces a push interval for type 3, loads the module's enabled default template, fills labels,
 * sends it, and records the push time. BeltedorEmailMbSet carries one row as strings between these
 * steps.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using FennoNor;
using TalraRa;
using static TalraRa.BeltedorEnum.BeltedorMainEnum;
using AldaRa.AppCode.AppStruct;
using AldaRa.AppCode.AppSys;
using AldaRa.AppCode.ParseLabel;
using TalraRa.PrivaNix;
using AldaRaSub;
using AldaRaSub.SubCommon;

namespace AldaRa.AppCode.BeltedorAdmin
{
	public class BeltedorEmailMb
	{
		
		/// <summary>
		/// Builds the whole template admin page as one HTML string. The CallalorType request value
		/// picks the delete, edit form, save or list view. The button bar of module tabs is always
		/// rendered first.
		/// </summary>
		public static string BeltedorEmailMbMain(string CallalorDalvobex = "yjmb")
		{
			// One instance is reused by every branch: the form reads it, the save branch fills it
			// from the request, and the list overwrites it once per row.
			BeltedorEmailMbSet EmailMbset = new BeltedorEmailMbSet();
			// Redirect target after a delete or save. It carries only CallalorDalvobex, so the
			// browser returns to the first page of the "all emails" list.
			string Donforurl = "?CallalorDalvobex=" + CallalorDalvobex;
			string CallalorId2 = AldaRaFun.AldaRaRequest("CallalorId");
			// Non-numeric or missing CallalorLb becomes "0", which means the "all emails" tab. Any
			// other value filters by that EmailModular key.
			string CallalorLB = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLb")));
			string CallalorRe = "";
			string CallalorSql = "";
			string CallalorSqlPlus = "";
			string CallalorMoth = AldaRaFun.AldaRaRequest("CallalorType");
			// Every tab, action and pager link is built by appending "&name=value" pairs to this
			// session value.
			string CallalorPageHref = AldaRaFun.FunGetSesVal(AllVar.AdminHref);
			CallalorRe += HdhStruct.AdminRightTop("邮件模板管理中心");
			CallalorRe += HdhStruct.AdminRightL();
			CallalorRe += HdhStruct.FunAnBackHref("新增邮件模板",CallalorPageHref + "&CallalorType=add","auto");
			// "All emails" is highlighted only when no module filter is active (CallalorLB is
			// "0").
			string CallalorAncss = "an";
			if (CallalorLB.Equals("0"))
			{
				CallalorAncss = "an_red";
			}
			else
			{
				CallalorAncss = "an";
			}
			CallalorRe += HdhStruct.FunAnBackHrefCss("所有邮件",CallalorPageHref,CallalorAncss,"auto","");
			// One tab per EmailModular value. The tab whose key equals CallalorLb gets the
			// highlighted "an_red" style.
			foreach (int CallalorKey in Enum.GetValues(typeof(EmailModular)))
			{
				
				if (CallalorLB.Equals(CallalorKey.ToString()))
				{
					CallalorAncss = "an_red";
				}
				else
				{
					CallalorAncss = "an";
				}
				CallalorRe += HdhStruct.FunAnBackHrefCss(Enum.GetName(typeof(EmailModular), CallalorKey),CallalorPageHref + "&CallalorLb=" + CallalorKey.ToString(),CallalorAncss,"auto","");
			}
			CallalorRe += HdhStruct.AdminRightR();
			
			// An empty or unrecognised CallalorType reaches the default branch, which shows the
			// list.
			switch (CallalorMoth)
			{
				case "del":
					// The id is converted to a number before it is concatenated into the delete
					// statement, so a missing id becomes 0.
					EmailMbset._CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")));
					CallalorSql = "delete from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorId=" + EmailMbset._CallalorId;
					AldaRaData.ExecuteCmd(CallalorSql);
					AldaRaFun.FunTsxx("删除成功！",Donforurl);
					break;
				case "add":
					EmailMbset._CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")));
					EmailMbset.BeltedorSetValue(EmailMbset._CallalorId);
					// Link markup that asks the parent frame's OpenIframeNo to show the label
					// list. It is placed after the module select and again after the submit
					// button.
					string CallalorMbBq = "<span class='anblue' onclick=\"window.parent.frames.OpenIframeNo('模板标签','900','500','BeltedorAdmin.aspx?CallalorDalvobex=label','modelLable')\">查看可用标签</span>";
					// Loads the record for the raw CallalorId request value. An id with no
					// matching row leaves every field empty, so the form opens blank for a new
					// template.
					EmailMbset.BeltedorSetValue(CallalorId2);
					CallalorRe += "<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n";
					CallalorRe += "<table border=0 cellpadding=5 cellspacing=0>\n";
	
					CallalorRe += "<tr><td valign=top align=right><b>所属邮件：</b></td>\n";
					CallalorRe += "<td>";
					CallalorRe += "<select name=\"CallalorMK\" size=\"1\">";
					CallalorRe += "<option value=''>请选择</option>";
					// The option whose key equals the stored CallalorMK is marked selected. When
					// no key matches, as on a blank form, the empty "请选择" placeholder stays
					// chosen.
					foreach (int CallalorKey in Enum.GetValues(typeof(EmailModular))) 
					{
						if (CallalorKey == AldaRaFun.AldaRaGetNum(EmailMbset._CallalorMK))
						{
							CallalorRe += "<option value='" + CallalorKey.ToString() + "' selected>" + Enum.GetName(typeof(EmailModular), CallalorKey) + "</option>";
						}
						else
						{
							CallalorRe += "<option value='" + CallalorKey.ToString() + "'>" + Enum.GetName(typeof(EmailModular), CallalorKey) + "</option>";
						}
					}
					CallalorRe += "</select>";
					CallalorRe += CallalorMbBq;
					CallalorRe += "</td>\n";
					CallalorRe += "</tr>\n";
					CallalorRe += "<tr><td width=150 valign=top align=right><b>邮件模块名称：</b></td>\n";
					CallalorRe += "<td><input required type=\"text\" class=\"srk\" name=\"CallalorMc\" value='" + HttpUtility.HtmlEncode(EmailMbset._CallalorMc) + "' >（模板内容中的栏目编号必须为明确的ID号）</td>\n";
					CallalorRe += "<tr>\n";
					CallalorRe += "<td valign=top align=right><b>邮件模板详情：</b></td><td>\n";
					CallalorRe += "<textarea required name=\"CallalorLr\" class=\"dhsrk270\" style='width:600px;height:300px;' >" + HttpUtility.HtmlEncode(EmailMbset._CallalorLr) + "</textarea>\n";
					CallalorRe += "</td></tr>\n";
					CallalorRe += "</tr>\n";
					CallalorRe += "<tr><td valign=top align=right><b>是否默认：</b></td>\n";
					CallalorRe += "<td>";
					CallalorRe += "<select required name=\"CallalorMrYn\" size=\"1\">";
					// The default and enabled selects preselect the stored YesNo values in the
					// same way.
					foreach (int CallalorKey in Enum.GetValues(typeof(YesNo)))
					{
						if (CallalorKey == AldaRaFun.AldaRaGetNum(EmailMbset._CallalorMrYn))
						{
							CallalorRe += "<option value='" + CallalorKey.ToString() + "' selected>" + Enum.GetName(typeof(YesNo), CallalorKey) + "</option>";
						}
						else
						{
							CallalorRe += "<option value='" + CallalorKey.ToString() + "'>" + Enum.GetName(typeof(YesNo), CallalorKey) + "</option>";
						}
					}
					CallalorRe += "</select>";
					CallalorRe += "</td>\n";
					CallalorRe += "</tr>\n";
					CallalorRe += "<tr><td valign=top align=right><b>是否启用：</b></td>\n<td>";
					CallalorRe += "<select required name=\"CallalorQyYn\" size=\"1\">";
					foreach (int CallalorKey in Enum.GetValues(typeof(YesNo)))
					{
						if (CallalorKey == AldaRaFun.AldaRaGetNum(EmailMbset._CallalorQyYn))
						{
							CallalorRe += "<option value='" + CallalorKey.ToString() + "' selected>" + Enum.GetName(typeof(YesNo), CallalorKey) + "</option>";
						}
						else
						{
							CallalorRe += "<option value='" + CallalorKey.ToString() + "'>"+Enum.GetName(typeof(YesNo),CallalorKey) + "</option>";
						}
					}
					CallalorRe += "</select>";
					CallalorRe += "</td>\n</tr>\n";
					CallalorRe += "<tr><td></td><td>\n";
					CallalorRe += "<input type=\"submit\" value=\"提交\" class=\"antjk\" >\n" + CallalorMbBq;
					CallalorRe += "</td></tr>\n";
					// Hidden fields post back the page key, the record id and CallalorType "aok",
					// which routes the submit to the save branch. For a new template the id is
					// empty; the save branch turns it into "0" and inserts.
					CallalorRe += HdhStruct.BtnSubHide(AllVar.HdhVarZblm,CallalorDalvobex);
					CallalorRe += HdhStruct.BtnSubHide("CallalorId",EmailMbset._CallalorId);
					CallalorRe += HdhStruct.BtnSubHide("CallalorType","aok");
					CallalorRe += "<tr><td></td><td>\n";
					// Static help text listing the member labels that GarleVexMemInfo can fill
					// when a template is sent.
					CallalorRe += @"
                    <b>会员后台推送标签：</b><br>
                    {garlevex:memberxm} 姓名<br>
                    {garlevex:memberid} ID号<br>
                    {garlevex:memberzh} 帐号<br>
                    {garlevex:membertx} 头像<br>
                    {garlevex:membersr} 生日<br>
                    {garlevex:memberzj} 证件<br>
                    <b>只限新闻列表标签</b><br>
                    ";
					CallalorRe += "</td></tr>\n";
					CallalorRe += "</table></form>\n";
					
					break;
				case "aok":
					// A missing or empty id becomes "0", which selects the insert at the end of
					// this branch instead of the update.
					EmailMbset._CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")));
					EmailMbset._CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc").Trim();
					// The placeholder option posts an empty value, which converts to "0" here and
					// triggers the history-back message.
					EmailMbset._CallalorMK = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMK"))).Trim();
					if (EmailMbset._CallalorMK.Equals("0"))
					{
						AldaRaFun.FunHistoryBack("所属模块必须选择！");
					}
					EmailMbset._CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
					// When the posted template is a default (1), the default flag on every
					// template of that module is first set to 2. The insert or update that follows
					// then writes 1 for this row only.
					EmailMbset._CallalorMrYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMrYn")).ToString();
					if (AldaRaFun.AldaRaGetNum(EmailMbset._CallalorMrYn) == 1)
					{
						CallalorSql = "update " + AllVar.SjkQz() + "CallalorEmailMb set  CallalorMrYn=" + "2" + " where CallalorMk=" + EmailMbset._CallalorMK;
						AldaRaData.ExecuteCmd(CallalorSql);
					}
					EmailMbset._CallalorQyYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorQyYn")).ToString();
					if (EmailMbset._CallalorId.Equals("0"))
					{
						// Text fields have single quotes doubled. Module, flags and id are all
						// numbers produced by AldaRaGetNum.
						CallalorSql = "insert into " + AllVar.SjkQz() + "CallalorEmailMb(CallalorMK,CallalorMc,CallalorLr,CallalorMrYn,CallalorQyYn) values(" + EmailMbset._CallalorMK + ",'" + EmailMbset._CallalorMc.Replace("'", "''") + "','" + EmailMbset._CallalorLr.Replace("'", "''") + "'," + EmailMbset._CallalorMrYn + "," + EmailMbset._CallalorQyYn + ")";
					}
					else
					{
						CallalorSql = "update " + AllVar.SjkQz() + "CallalorEmailMb set  CallalorMc='" + EmailMbset._CallalorMc.Replace("'", "''") + "',CallalorMK=" + EmailMbset._CallalorMK + ",CallalorLr='" + EmailMbset._CallalorLr.Replace("'", "''") + "',CallalorMrYn=" + EmailMbset._CallalorMrYn + ",CallalorQyYn=" + EmailMbset._CallalorQyYn + " where CallalorId=" + EmailMbset._CallalorId;
					}
					AldaRaData.ExecuteCmd(CallalorSql);
					AldaRaFun.FunTsxx("操作成功！",Donforurl);
					break;
				default:
					// The current list href is stored in session PageHref so that the pager below
					// can build its page links from it.
					AldaRaFun.AldaRaSetSesVal(AllVar.PageHref,CallalorPageHref);
					if (!CallalorLB.Equals("0"))
					{
						CallalorSqlPlus = " where CallalorMk=" + CallalorLB;
					}
					// Rows per page. It is used in the count, in both "top" clauses and by the
					// pager.
					int CallalorPageTotal = 20;
					int CallalorRecordTotalpage  = 0;
					// A missing or non-numeric PageNow converts to 0 and is treated as page 1.
					CallalorRecordTotalpage = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
					if (CallalorRecordTotalpage == 0)
					{
						CallalorRecordTotalpage = 1;
					}
					CallalorSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorEmailMb " + CallalorSqlPlus;
					int CallalorRecordTotalcount = AldaRaData.CountCmd(CallalorSql);
					// Ceiling division. For 45 rows, (45-1)/20+1 gives 3 pages. For 0 rows,
					// integer division gives (-1)/20 = 0, so 1 page, which keeps the clamp below
					// from producing page 0.
					int CallalorPageTotalcount = (CallalorRecordTotalcount - 1) / CallalorPageTotal + 1;
					// A page number past the end is clamped to the last page. For example,
					// PageNow=9 with 3 pages shows page 3.
					if (CallalorRecordTotalpage > CallalorPageTotalcount)
					{
						CallalorRecordTotalpage = CallalorPageTotalcount;
					}
					CallalorSql = "select top " + CallalorPageTotal + " CallalorId,CallalorMc,CallalorMK,CallalorSj,CallalorMrYn,CallalorQyYn from " + AllVar.SjkQz() + "CallalorEmailMb a";
					// Page 1 takes the newest 20 rows. Later pages exclude the ids of all earlier
					// pages. For page 3 the subquery selects the top 40 ids under the same filter
					// and order, and the outer query takes the next 20. " And" or " where" is
					// chosen by whether a module filter is already present.
					if (CallalorRecordTotalpage < 2)
					{
						CallalorSql = CallalorSql + CallalorSqlPlus + " order by  CallalorSj Desc";
					}
					else
					{
						CallalorSql = CallalorSql + CallalorSqlPlus + (CallalorSqlPlus.Length > 0 ? " And" : " where") + " a.CallalorId Not In(select top " + (CallalorRecordTotalpage - 1) * CallalorPageTotal + " CallalorId from " + AllVar.SjkQz() + "CallalorEmailMb " + CallalorSqlPlus + " order by  CallalorSj Desc) order by  CallalorSj Desc";
					}
					CallalorRe += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
					int CallalorRowCount = 0;
					CallalorRe += "<table class='lb' width='100%' cellspacing=0 cellpadding=5 >\n";
					CallalorRe += "<tr class='bt'>\n";
					CallalorRe += "<td width=10></td>\n";
					CallalorRe += "<td width=300>模板名称</td>\n";
					CallalorRe += "<td width=150>所属模块</td>\n";
					CallalorRe += "<td width=150>增加时间</td>\n";
					CallalorRe += "<td width=100>是否启用</td>\n";
					CallalorRe += "<td width=100>是否默认</td>\n";
					CallalorRe += "<td>操作</td>\n";
					CallalorRe += "<tr>\n";
					using (DataTable CallalorRsdt = AldaRaData.GetDataTable(CallalorSql))
					{
						foreach (DataRow CallalorRow in CallalorRsdt.Rows)
						{
							// Each row's columns are copied into EmailMbset. The flag columns are
							// normalised through AldaRaGetNum, so null or non-numeric values show
							// as 0.
							EmailMbset._CallalorId = AldaRaFun.AldaRaObjectToString(CallalorRow["CallalorId"]);
							EmailMbset._CallalorMc = AldaRaFun.AldaRaObjectToString(CallalorRow["CallalorMc"]);
							EmailMbset._CallalorMK = AldaRaFun.AldaRaObjectToString(CallalorRow["CallalorMk"]);
							EmailMbset._CallalorSj = AldaRaFun.AldaRaObjectToString(CallalorRow["CallalorSj"]);
							EmailMbset._CallalorMrYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(CallalorRow["CallalorMrYn"])).ToString();
							EmailMbset._CallalorQyYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(CallalorRow["CallalorQyYn"])).ToString();
							CallalorRowCount ++;
							CallalorRe += "<tr >\n";
							// Checkboxes are numbered from 1 to CallalorRowCount. The select-all,
							// clear and invert buttons and the hidden CallalorCount field rely on
							// that numbering.
							CallalorRe += "<td><input type=checkbox name='CallalorDoRecord" + CallalorRowCount.ToString() + "' value='" + EmailMbset._CallalorId + "' style='Border:0px;'></td>\n";
							CallalorRe += "<td>\n" + HttpUtility.HtmlEncode(EmailMbset._CallalorMc) + "</td>\n";
							// Enum.GetName returns null for a key that has no EmailModular
							// constant, and the cell is then rendered empty.
							CallalorRe += "<td>\n" + Enum.GetName(typeof(EmailModular), AldaRaFun.AldaRaGetNum(EmailMbset._CallalorMK)) + "</td>\n";
							CallalorRe += "<td>\n" + EmailMbset._CallalorSj + "</td>\n";
							CallalorRe += "<td>\n" + Enum.GetName(typeof(YesNo), AldaRaFun.AldaRaGetNum(EmailMbset._CallalorQyYn)) + "</td>\n";
							CallalorRe += "<td>\n" + Enum.GetName(typeof(YesNo), AldaRaFun.AldaRaGetNum(EmailMbset._CallalorMrYn)) + "</td>\n";
							CallalorRe += "<td width=100>\n";
							// "查看" and "修改" both open the "add" form with the row's id. Neither
							// link has its own view mode.
							CallalorRe += HdhStruct.FunAnBackHrefCss("查看",CallalorPageHref + "&CallalorType=add&CallalorId=" + EmailMbset._CallalorId,"anblue","auto","");
							CallalorRe += HdhStruct.FunAnBackHrefCss("修改",CallalorPageHref + "&CallalorType=add&CallalorId=" + EmailMbset._CallalorId,"anblue","auto","");
							// The css argument closes the class attribute early and adds an
							// onclick confirmation to the delete link.
							CallalorRe += HdhStruct.FunAnBackHrefCss("删除",CallalorPageHref + "&CallalorType=del&CallalorId=" + EmailMbset._CallalorId,"anblue\" onclick=\"checkclick('确认删除邮件模板？');","auto","");
							CallalorRe += "</td>\n";
							CallalorRe += "<tr>\n";
						}
						CallalorRsdt.Dispose();
					}
					CallalorRe += "</table>\n";
					CallalorRe += "<div class='CallalorNoBorder'>\n";
					// The select-all, clear and invert buttons receive the row count so their
					// scripts can walk the checkboxes CallalorDoRecord1 through CallalorDoRecordN.
					CallalorRe += "<input type=button value='" + BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll("+CallalorRowCount+")' class=\"antjk\"><input type=button value='" + BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll("+CallalorRowCount+")' class=\"antjk\"><input type=button value='" + BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll("+CallalorRowCount+")' class=\"antjk\">\n";
					CallalorRe += "<input type=hidden name=CallalorCount value='" + CallalorRowCount + "'><b style='color:#ff0000;'>" + BeltedorSetTs.Tsxx_Xzndcz + "</b>\n";
					CallalorRe += "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorSetAn.An_Sc;
					CallalorRe += "<input type=hidden name=CallalorType value='donfordoallchoice'>\n";
					CallalorRe += "<input type=hidden name=CallalorDalvobex value='" + HttpUtility.HtmlEncode(CallalorDalvobex) + "'>\n";
					CallalorRe += "<input type=submit value='" + BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + BeltedorSetTs.Tsxx_Qdczcl + "');\">\n";
					CallalorRe += "</div>\n";
					CallalorRe += "</form>\n";
					// The pager receives the total count, the page size, the clamped current page
					// and the href stored in session at the start of this branch.
					CallalorRe += BeltedorGetFun.FunGetPage(CallalorRecordTotalcount,CallalorPageTotal,CallalorRecordTotalpage,AldaRaFun.FunGetSesVal(AllVar.PageHref));
					break;
			}
			CallalorRe += HdhStruct.AdminRightFot();
			return CallalorRe;
		}
		
		/// <summary>
		/// Sends a member the enabled default template of module EmailType and returns a status
		/// message. When EmailYn is "0", CallalorYh is looked up as a member account. Otherwise
		/// CallalorYh is used as the address itself. When ReZdylr is "1", the sent content is added
		/// to the returned message.
		/// </summary>
		public static string BeltedorEmailSend(string CallalorYh,string EmailYn = "0",int EmailType = 3,string Zdylr = "",string ReZdylr = "0")
		{
			string Donfortime = "";
			GetBeltedor UserSele;
			UserSele = new GetBeltedor();
			// Loads the site settings used below: the database type, the website feature flags and
			// the sender account passed to HdhSendMail.
			UserSele.SetValue("y");
			bool CallalorBooltime = true;
			UserSele.SetDataBase();
			string CallalorAldaRaDataType = UserSele.AldaRaDataType;
			string serverTime = "";
			// Database type "2" writes the push time with now(); every other type uses getdate().
			if (CallalorAldaRaDataType == "2")
			{
				serverTime = "now()" ;
			}
			else
			{
				serverTime = "getdate()" ;
			}
			FieldHyCallalorHysj set = new FieldHyCallalorHysj();
			BeltedorEmailMbSet EmailMbset = new BeltedorEmailMbSet();
			// Push interval in days, read from MemberSendDays in ~/Self.config. A missing or zero
			// value is replaced by 30 further down.
			int CallalorTime = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaXmlSelfVarGet("MemberSendDays","configuration","~/Self.config"));
			// Confirms that module EmailType has an enabled default template before any member
			// lookup or sending happens.
			bool CallalorBoolok = EmailMbset.BeltedorIsEmailOk(EmailType);
			UserSele.SetBoolWebSiteFunction();
			string CallalorEmailNr = "";
			string CallalorRe = "";
			// Sending requires the member and email features to be on and a plausible sender
			// account. The '@' must sit past index 2, the trimmed user must be longer than 3
			// characters and the trimmed password longer than 1. For example, "ab@x" fails because
			// its '@' is at index 2.
			if (UserSele._boolDonformemberyn && UserSele._boolDonforhdhkqyjgn && UserSele.EmailAddr.IndexOf("@") > 2 && UserSele.EmailUser.Trim().Length > 3 && UserSele.EmailPwd.Trim().Length > 1)
			{
				if (CallalorBoolok)
				{
					// With EmailYn "0", CallalorYh is treated as a member account and the member's
					// fields, including the address, are loaded into set. Otherwise CallalorYh is
					// taken as the address.
					if (EmailYn == "0")
					{
						set.setFieldCallalorHysj(CallalorYh,"CallalorYh");
					}
					else
					{
						set._CallalorDzyj = CallalorYh;
					}
					string CallalorSql = "";
					// The address needs both '@' and '.' after index 1 before anything is sent.
					if (set._CallalorDzyj.IndexOf("@") > 1 && set._CallalorDzyj.IndexOf(".") > 1)
					{
						// Only type 3 (push) mail is rate limited, using the member's last push
						// time in CallalorTssj.
						if (3 == EmailType)
						{
							// Reads the member's last push time by address and measures the gap in
							// whole days.
							CallalorSql = "select CallalorTssj from " + AllVar.SjkQz() + "CallalorHysj where CallalorDzyj='" + set._CallalorDzyj.Replace("'", "''") + "'";
							Donfortime = AldaRaData.GetFieldValue(CallalorSql,"CallalorTssj");
							DateTime gettime = DateTime.Parse(Donfortime);
							DateTime nowtime = DateTime.Now;
							TimeSpan seltimeseli = nowtime - gettime;
							int seltimenum = seltimeseli.Days;
							if (CallalorTime == 0)
							{
								CallalorTime = 30;
							}
							// The push is blocked while the interval exceeds the elapsed days.
							// With a 30-day interval, a push 12 days ago blocks sending. A push 30
							// or more days ago allows it.
							if (CallalorTime > seltimenum)
							{
								CallalorBooltime = false;
							}
						}
						if (CallalorBooltime)
						{
							// Mode "1" loads the module's enabled default template, selected by
							// module key rather than by record id.
							EmailMbset.BeltedorSetValue(EmailType.ToString(),"1");
							CallalorEmailNr = EmailMbset._CallalorLr;
							// Template content of three or fewer non-space characters is reported
							// as a template error, and nothing is sent.
							if (CallalorEmailNr.Trim().Length > 3)
							{
								FentaToLabel memlabel = new FentaToLabel();
								// Member labels are filled first, then {garlevex:sendzdylr} is
								// replaced with the caller's custom text.
								CallalorEmailNr = memlabel.GarleVexMemInfo(CallalorYh,CallalorEmailNr).Replace("{garlevex:sendzdylr}",Zdylr);
								BeltedorEnGlobalRequset GetRequset = new BeltedorEnGlobalRequset();
								GetRequset.requestValue();
								// Parsing runs twice, so any label left in the output of the first
								// pass is parsed again.
								CallalorEmailNr = ParseHtml.Parsing(CallalorEmailNr,GetRequset);
								CallalorEmailNr = ParseHtml.Parsing(CallalorEmailNr,GetRequset);
								string sendRes = BrimeRix.HdhShare.HdhEmailSend.HdhSendMail(EmailMbset._CallalorMc,CallalorEmailNr,set._CallalorDzyj,UserSele,"");
								// Success is recognised only by the "邮件发送致" prefix of the sender's
								// result. For type 3, the member's push time is updated only after
								// such a success.
								bool sendOk = sendRes.StartsWith("邮件发送致", StringComparison.Ordinal);
								if (3 == EmailType && sendOk)
								{
									CallalorSql = "update " + AllVar.SjkQz() + "CallalorHysj set CallalorTssj=" + serverTime + " where CallalorDzyj='" + set._CallalorDzyj.Replace("'", "''") + "'";
									AldaRaData.ExecuteCmd(CallalorSql);
								}
								// On success a fixed message with the address is returned.
								// Otherwise the sender's own result text is passed back.
								CallalorRe = sendOk ? set._CallalorDzyj + "邮件发送成功！" : sendRes;
							}
							else
							{
								CallalorRe = set._CallalorDzyj + "邮件模板错误！";
							}
						}
						else
						{
							CallalorRe = "会员在“" + Donfortime + "”推送过！推送间隔时间为“" + CallalorTime + "”天。";
						}
					}
					else
					{
						CallalorRe = set._CallalorDzyj + "会员无邮件地址或邮件地址错误！";
					}
				}
				else
				{
					CallalorRe = "无配置邮件模板！";
				}
			}
			else
			{
				CallalorRe = "未开启会员或邮件功能或未配置邮件发送信息！";
			}
			// When ReZdylr is "1" and content was built, it is appended to the status. If no
			// content was built, the status message is replaced by Zdylr itself.
			if (ReZdylr == "1")
			{
				if (CallalorEmailNr.Trim().Length > 0)
				{
					CallalorRe += "<br>发送内容如下：<br>" + CallalorEmailNr;
				}
				else
				{
					CallalorRe = Zdylr;
				}
			}
			return CallalorRe;
		}
	}
	
	/// <summary>
	/// Holds one CallalorEmailMb row, with every column kept as a string.
	/// </summary>
	public class BeltedorEmailMbSet
	{
		
		public string _CallalorId
		{
			get;
			set;
		}
		public string _CallalorMc
		{
			get;
			set;
		}
		public string _CallalorMK
		{
			get;
			set;
		}
		public string _CallalorLr
		{
			get;
			set;
		}
		public string _CallalorSj
		{
			get;
			set;
		}
		public string _CallalorMrYn
		{
			get;
			set;
		}
		public string _CallalorQyYn
		{
			get;
			set;
		}
		
		/// <summary>
		/// Loads a template into the properties. With BeltedorLx "1", BeltedorId is a module key and
		/// the enabled default of that module is loaded. Otherwise BeltedorId is a record id.
		/// </summary>
		public void BeltedorSetValue(string BeltedorId,string BeltedorLx = "0")
		{
			// Every property is cleared first, so when no row matches, all of them stay empty
			// rather than keeping values from an earlier load.
			_CallalorId = "";
			_CallalorMc = "";
			_CallalorMK = "";
			_CallalorLr = "";
			_CallalorSj = "";
			_CallalorMrYn = "";
			_CallalorQyYn = "";
			// The key is converted to a number before it is placed into either query.
			BeltedorId = AldaRaFun.AldaRaGetNum(BeltedorId).ToString();
			string CallalorSql = "";
			
			switch (BeltedorLx)
			{
				case "1":
					// If several enabled defaults exist for the module, only the first row
					// returned is used. The query has no order by, so which one that is isn't
					// fixed.
					CallalorSql = "select * from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorMk=" + BeltedorId + " and CallalorMrYn=1 and CallalorQyYn=1";
					break;
				default:
					CallalorSql = "select * from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorId=" + BeltedorId;
					break;
			}
			using (DataTable CallalorBeltedorRsdt = AldaRaData.GetDataTable(CallalorSql))
			{
				if (CallalorBeltedorRsdt.Rows.Count > 0)
				{
					DataRow rse = CallalorBeltedorRsdt.Rows[0];
					// Column values are read with ToString, so a DBNull column becomes an empty
					// string.
					_CallalorId = rse["CallalorId"].ToString();
					_CallalorMc = rse["CallalorMc"].ToString();
					_CallalorMK = rse["CallalorMK"].ToString();
					_CallalorLr = rse["CallalorLr"].ToString();
					_CallalorSj = rse["CallalorSj"].ToString();
					_CallalorMrYn = rse["CallalorMrYn"].ToString();
					_CallalorQyYn = rse["CallalorQyYn"].ToString();
				}
			}
		}
		
		/// <summary>
		/// True only when module CallalorMk has at least one template that is both default and
		/// enabled. A module of zero or less returns false without querying.
		/// </summary>
		public bool BeltedorIsEmailOk(int CallalorMk = 0)
		{
			bool boolmbok = false;
			if (CallalorMk > 0)
			{
				// Counts templates that are both default (1) and enabled (1) in the module. Any
				// count above zero makes the result true.
				string CallalorSql = "select count(*) from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorMrYn=" + 1 + " and  CallalorQyYn=" + 1 + " and  CallalorMk=" + CallalorMk;
				if (AldaRaData.CountCmd(CallalorSql) > 0)
				{
					boolmbok = true ;
				}
			}
			return boolmbok;
		}
	}
}
