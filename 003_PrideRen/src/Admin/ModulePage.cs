/*
 * Renders and handles the admin screens for the CallalorGnmk module table and its CallalorGnqx
 * permission rows, returning HTML as a string, or null when a duplicate-code check sends the
 * browser back. HdhFileAdmin dispatches on Hegr.CallalorType. Its list and add branches build
 * tables and forms, while addok, del, upp and dnn write to the database and then redirect. Each
 * form posts back to the same page with hidden CallalorType (and CallalorThree) fields, and those
 * fields choose the branch that saves it. The qxgl case hands over to HdhAdminGnmx, which reads
 * Hegr.CallalorThree for its own list, form, save and delete steps on the permissions of one
 * module code. JsArg encodes text placed inside JavaScript string arguments of onclick attributes.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorModel;
using AldaRaSub;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BeltedorMxlx = TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorMxlx;
using OpenClose = TalraRa.BeltedorEnum.BeltedorMainEnum.OpenClose;
namespace PrideRen.Admin {
/// <summary>
/// 管理控制模型。这里面的方法只做基础方法。
/// </summary>
public class ModulePage {


/// <summary>
/// 模块权限管理
/// </summary>
public string HdhFileAdmin(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh) {
// mxlx is the model-type filter for the list view. The addok, add, del, upp and dnn branches
// overwrite Donforid with a posted CallalorId, and the list loop reuses it for each row's id, so
// its meaning depends on the branch.
int Donforid = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("mxlx",0));
BeltedorAllCw hac = new BeltedorAllCw();
BeltedorSetXm haz = new BeltedorSetXm();
string Kenbest=Hegr.CallalorKenbest;
// smallhref keeps AdminHref as it was before CallalorType is appended below, so redirects after
// del, upp and dnn land on the plain list view.
string smallhref=Hegr.AdminHref;
StringBuilder strb = new StringBuilder();
// FunTopQxOk controls deletion: the list shows the delete button only when it is true, and the del
// branch calls FunHistoryBack when it is false.
bool FunTopQxOk = BeltedorGetFun.FunTopQxOk();
string mkxcx="";

// AdminRightTop and AdminRightL open the layout that AdminRightR and AdminRightFot close after the
// switch. Every branch that does not return null writes its output between them.
strb.Append(HdhStruct.AdminRightTop("",""));
strb.Append(HdhStruct.AdminRightL());
string sqls,mylxa,mylxc,rv,sjc;
string CallalorThree = Hegr.CallalorType;

// From here on, links built from AdminHref keep the current CallalorType, so nested pages such as
// the permission list stay in the same mode.
if (CallalorThree.Trim().Length>0) {
Hegr.AdminHref=smallhref+"&CallalorType=" + CallalorThree;
}
// CallalorType picks the action: list (default), form (add), save (addok), delete (del), move up
// (upp), move down (dnn), or permission management (qxgl).
switch(CallalorThree) {
		// Hegr.AdminHref already carries CallalorType=qxgl at this point, so the links and forms
		// HdhAdminGnmx builds come back into this same case.
		case "qxgl":			
				strb.Append(HdhAdminGnmx(Hegr,Gh));
				break;
		case "addok"://增加
				// The field names read here match the inputs and hidden fields written by the add
				// branch. Each raw value passes through websafe.OutFeiFa before it is used.
				BeltedorAdminMain.AdminIsDemo(Gh, "");
				websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId", 0), "");
				Donforid=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0));
				mylxa=AldaRaFun.AldaRaRequest("CallalorGl", 0);
				websafe.OutFeiFa(mylxa, "");
				mylxc=AldaRaFun.AldaRaRequest("CallalorBh", 0);
				websafe.OutFeiFa(mylxc, "");
				string CallalorSm=AldaRaFun.AldaRaRequest("CallalorSm", 0);
				websafe.OutFeiFa(CallalorSm, "");
				string CallalorWyx=AldaRaFun.AldaRaRequest("CallalorWyx", 0);
				websafe.OutFeiFa(CallalorWyx, "");
				mkxcx=AldaRaFun.AldaRaRequest("CallalorXcxYn", 0);
				websafe.OutFeiFa(mkxcx, "");
				string CallalorDz=AldaRaFun.AldaRaRequest("CallalorDz", 0);
				websafe.OutFeiFa(CallalorDz, "");
				// The posted number is cast to BeltedorMxlx and written back as its integer, so
				// the column holds the value of the radio button that was chosen.
				BeltedorMxlx callalorMxlx=(BeltedorMxlx)AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMxlx", 0));
				if (Donforid>0) {
						// The code check receives the row's own id on update and 0 on insert. A
						// hit sends the browser back and returns null before any SQL runs.
						if (BeltedorAdminMain.BeltedorQxbhIsExist(mylxc,Donforid,0)) {
								AldaRaFun.FunHistoryBack(hac.Error_Czcw);
								return null; 
						}
						sqls="update "+AllVar.SjkQz()+"CallalorGnmk Set CallalorGl='"+mylxa.Replace("'","''")+"',CallalorBh='"+mylxc.Replace("'","''")+"' ,CallalorSm='"+CallalorSm.Replace("'","''")+"',CallalorWx="+AldaRaFun.AldaRaGetNum(CallalorWyx)+",CallalorXcxYn="+AldaRaFun.AldaRaGetNum(mkxcx)+",CallalorMxlx="+(int)callalorMxlx+",CallalorDz='"+CallalorDz.Replace("'","''")+"'  where CallalorId="+Donforid;
				} else {
						if (BeltedorAdminMain.BeltedorQxbhIsExist(mylxc,0,0)) {
								AldaRaFun.FunHistoryBack(hac.Error_Czcw);
								return null; 
						}
						sqls="select count(CallalorId) from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorBh='"+mylxc.Replace("'","''")+"'";
						if (AldaRaData.CountCmd(sqls)>0) {
						AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Sjyjcz);
						}
				
						// A new row goes after the highest CallalorPl among rows with CallalorPl
						// >= 0. With a maximum of 4, rv becomes "5"; with no such rows it is "0".
						// The maximum is read through Convert.ToInt16, so stored values must stay
						// within the Int16 range.
						sqls="select count(CallalorId) from "+AllVar.SjkQz()+"CallalorGnmk where CallalorPl>=0";
						if (AldaRaData.CountCmd(sqls)>0) {
								sqls="select Max(CallalorPl) CallalorPl from "+AllVar.SjkQz()+"CallalorGnmk Where CallalorPl>=0 order by CallalorPl Desc";
								rv=Convert.ToString(Convert.ToInt16(AldaRaData.GetFieldValue(sqls,"CallalorPl"))+1);
						} else {
								rv="0";
						}
						sqls="insert into "+AllVar.SjkQz()+"CallalorGnmk (CallalorGl,CallalorBh,CallalorSm,CallalorWx,CallalorPl,CallalorXcxYn,CallalorMxlx,CallalorDz) values('"+mylxa.Replace("'","''")+"','"+mylxc.Replace("'","''")+"','"+CallalorSm.Replace("'","''")+"',"+AldaRaFun.AldaRaGetNum(CallalorWyx)+","+rv+","+AldaRaFun.AldaRaGetNum(mkxcx)+","+(int)callalorMxlx+",'"+CallalorDz.Replace("'","''")+"')";
				} 

				// Both the update and insert paths end here. The "parent" reload refreshes the
				// page that opened the form through aldaRaOpenIframes.
				AldaRaData.ExecuteCmd(sqls);
				AldaRaVoid.AldaRaParentReload("保存处理完成。","","parent");
				break; 
		case "add"://增加
				// The add branch serves both new and edit. CallalorId 0 renders an empty form
				// titled with An_Xz, while a positive id fills Hedg through setValue and titles
				// the form with An_Xg.
				mylxa=AldaRaFun.AldaRaRequest("CallalorId", 0);
				BeltedorEnCallalorGnmk Hedg=new BeltedorEnCallalorGnmk();
				Hedg.setValue(mylxa,1);
				websafe.OutFeiFa(mylxa, "");
				Donforid=AldaRaFun.AldaRaGetNum(mylxa);
				strb.Append("<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n");
				strb.Append("<tr><td colspan=\"2\" align=\"left\" ><b class=\"bigbt\">\n");
				if (Donforid>0) {
						sqls="Select Count(CallalorId) From "+AllVar.SjkQz()+"CallalorGnmk where CallalorId="+Donforid;
						// A positive id that matches no row sends the browser back with an error.
						if (AldaRaData.CountCmd(sqls)==0) {
								AldaRaFun.FunHistoryBack("error!");
						}
						strb.Append(BeltedorAllAn.An_Xg+haz.Gnmk);
				}  else {
						HdhGetSub.SubDoIt(1);
						strb.Append(BeltedorAllAn.An_Xz+haz.Gnmk);
				}
				if (AldaRaFun.AldaRaGetNum(mkxcx)==0) {
						mkxcx="2";
				}
				strb.Append("</b></td></tr>\n");
				strb.Append("<form action='?admin=ok' method='post'>\n");
				strb.Append("<tr >\n");
				strb.Append("<td width=\"100\"><span><b>模块名称:</b></span></td>\n");
				strb.Append("<td><input type=\"text\" name=\"CallalorGl\" value=\""+HttpUtility.HtmlEncode(Hedg.CallalorGl)+"\"></td>\n");
				strb.Append("</tr>\n");
				strb.Append("<tr>\n");
				strb.Append("<td><span><b>模块代号:</b></span></td>\n");
				strb.Append("<td><input type=\"text\" name=\"CallalorBh\" value=\""+HttpUtility.HtmlEncode(Hedg.CallalorBh)+"\"></td>\n");
				strb.Append("</tr>\n");
				strb.Append("<tr>\n");
				strb.Append("<td><span><b>模块说明:</b></span></td>\n");
				strb.Append("<td><input type=\"text\" name=\"CallalorSm\" value=\""+HttpUtility.HtmlEncode(Hedg.CallalorSm)+"\"></td>\n");
				strb.Append("</tr>\n");
				strb.Append("<tr>\n");
				strb.Append("<td><span><b>管理地址:</b></span></td>\n");
				strb.Append("<td><input type=\"text\" name=\"CallalorDz\" value=\""+HttpUtility.HtmlEncode(Hedg.CallalorDz)+"\"></td>\n");
				strb.Append("</tr>\n");
				strb.Append("<tr>\n");
				strb.Append("<td><span><b>模型类型:</b></span></td><td>\n");
				rv=" ";
				// Each radio's value is the enum member's integer and its label is the member
				// name, which is what addok casts back. The radio equal to Hedg's current type is
				// checked.
				foreach (int CallalorMxlx in Enum.GetValues(typeof(BeltedorMxlx))) {
						rv=" ";
						if (CallalorMxlx.Equals((int)Hedg.CallalorMxlx)) {
								rv=" checked  ";
						}
				    	strb.Append("<label for='mx"+CallalorMxlx.ToString()+"'><input id='mx"+CallalorMxlx.ToString()+"' " +rv+ " type=\"radio\" name=\"CallalorMxlx\" value=\""+CallalorMxlx.ToString()+"\">"+Enum.GetName(typeof(BeltedorMxlx), CallalorMxlx)+"</label>  \n");
				}
				strb.Append("</td></tr>\n");
				strb.Append("<tr>\n");

				strb.Append("<td><span><b>小程序:</b></span></td>\n");
				strb.Append("<td>");
				// The OpenClose radios compare each integer with Hedg.CallalorXcxYn read as a
				// number, so only a stored value that matches a member gets preselected.
				foreach (int CallalorXcx in Enum.GetValues(typeof(OpenClose))) {
						if (CallalorXcx.Equals(AldaRaFun.AldaRaGetNum(Hedg.CallalorXcxYn))) {
								strb.Append("<input type=\"radio\" name=\"CallalorXcxYn\" value=\""+CallalorXcx.ToString()+"\" checked>"+Enum.GetName(typeof(OpenClose), CallalorXcx));
						} else {
								strb.Append("<input type=\"radio\" name=\"CallalorXcxYn\" value=\""+CallalorXcx.ToString()+"\">"+Enum.GetName(typeof(OpenClose), CallalorXcx));
						}
				}
				strb.Append("</td>\n");
				strb.Append("</tr>\n");
				strb.Append("<tr>\n");
				strb.Append("<td colspan=2><input type=\"submit\" value=\""+BeltedorAllAn.An_Tj+"\" class=\"an\"></div></td>\n");
				strb.Append("</tr>\n");
				// The hidden CallalorType of addok routes the post to the save branch, and
				// CallalorKenbest is passed on as it was received.
				strb.Append("<input type='hidden' value='"+Kenbest+"' name='CallalorKenbest' />\n");
				strb.Append("<input type='hidden' value='addok' name='CallalorType' />\n");
				// The stored CallalorWx value is posted back hidden, since the form offers no field
				// for it and the save would otherwise overwrite it.
				strb.Append("<input type='hidden' value='"+AldaRaFun.AldaRaGetNum(Hedg.CallalorWx)+"' name='CallalorWyx' />\n");
				// CallalorId 0 makes the save path insert; any positive id makes it update that row.
				strb.Append("<input type='hidden' value='"+Donforid.ToString()+"' name='CallalorId' />\n");
				strb.Append("</form>\n");
				strb.Append("</table>\n");

				break; 
		case "del"://删除
				// This deletes the module row by CallalorId only. No statement here touches the
				// CallalorGnqx permission rows that carry the module's code.
				BeltedorAdminMain.AdminIsDemo(Gh, "");
				if (!FunTopQxOk) {
				AldaRaFun.FunHistoryBack(hac.Error_Czcw);
				}
				mylxa=AldaRaFun.AldaRaRequest("CallalorId", 0);
				websafe.OutFeiFa(mylxa, "");
				Donforid=AldaRaFun.AldaRaGetNum(mylxa);
				sqls="delete from "+AllVar.SjkQz()+"CallalorGnmk where CallalorId="+Donforid;
				AldaRaData.ExecuteCmd(sqls);
				AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg,smallhref);
				break; 
		case "upp"://上移
				// Moving up swaps CallalorPl with the row holding the next lower value. For
				// example, with the current row at 5 and others at 3 and 1, the descending order
				// puts 3 first, so this row gets 3 and that row gets 5. With no lower row nothing
				// changes, and the success message still shows.
				BeltedorAdminMain.AdminIsDemo(Gh, "");
				websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId", 0), "");
				Donforid=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0));
				sqls="select count(CallalorId) from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorId="+Donforid;
				if (AldaRaData.CountCmd(sqls)==0) {
				AldaRaFun.FunHistoryBack(hac.Error_Czcw);
				}
				// mylxc is the current position as text. It goes straight into the comparison and
				// into the second update, which gives the neighbour this position.
				sqls="select CallalorPl from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorId="+Donforid;
				mylxc=AldaRaData.GetFieldValue(sqls,"CallalorPl");
				//上一个模型
				sqls="select count(CallalorPl) from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorPl<"+mylxc;
				if (AldaRaData.CountCmd(sqls)>0) {
			  	sqls="select CallalorId,CallalorPl from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorPl<"+mylxc+"  order by CallalorPl desc";
				mylxa=AldaRaData.GetFieldValue(sqls,"CallalorId");
				sjc=AldaRaData.GetFieldValue(sqls,"CallalorPl");
				//交换排序
				sqls="update "+AllVar.SjkQz()+"CallalorGnmk Set CallalorPl="+sjc+" Where CallalorId="+Donforid;
				AldaRaData.ExecuteCmd(sqls);
				sqls="update "+AllVar.SjkQz()+"CallalorGnmk Set CallalorPl="+mylxc+" Where CallalorId="+mylxa;
				AldaRaData.ExecuteCmd(sqls);
				}
				AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg,smallhref);
				break; 
		// This mirrors upp. The ascending order picks the smallest value above the current one, so
		// a current 3 with rows at 5 and 8 swaps with 5. The \n inside the SQL text is only
		// whitespace.
		case "dnn"://下移
				BeltedorAdminMain.AdminIsDemo(Gh, "");
				websafe.OutFeiFa(AldaRaFun.AldaRaRequest("CallalorId", 0), "");
				Donforid=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId", 0));
				sqls="select count(CallalorId) from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorId="+Donforid;
				if (AldaRaData.CountCmd(sqls)==0) {
				AldaRaFun.FunHistoryBack(hac.Error_Czcw);
				}
				sqls="select CallalorPl from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorId="+Donforid;
				mylxc=AldaRaData.GetFieldValue(sqls,"CallalorPl");
				//大于当前参数的形态最小者
				sqls="select count(CallalorPl) from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorPl>\n"+mylxc;
				if (AldaRaData.CountCmd(sqls)>0) {
			  	sqls="select CallalorId,CallalorPl from "+AllVar.DVarSpace+AllVar.SjkQz()+"CallalorGnmk where CallalorPl>\n"+mylxc+"  order by CallalorPl Asc";
				mylxa=AldaRaData.GetFieldValue(sqls,"CallalorId");
				sjc=AldaRaData.GetFieldValue(sqls,"CallalorPl");
				//交换排序
				sqls="update "+AllVar.SjkQz()+"CallalorGnmk Set CallalorPl="+sjc+" Where CallalorId="+Donforid;
				AldaRaData.ExecuteCmd(sqls);
				sqls="update "+AllVar.SjkQz()+"CallalorGnmk Set CallalorPl="+mylxc+" Where CallalorId="+mylxa;
				AldaRaData.ExecuteCmd(sqls);
				}
				AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg,smallhref);
				break; 
		default:
				// The list view shows a filter bar with an "all models" button, one button per
				// BeltedorMxlx member (each adding &mxlx=value) and the new-model iframe button,
				// followed by a table ordered by CallalorPl.
				BeltedorEnCallalorGnmk Hedg2=new BeltedorEnCallalorGnmk();
				strb.Append(HdhStruct.AdminRightL());
				strb.Append(HdhStruct.FunAnBackHref(Gh,"所有模型",smallhref,"auto"));
				foreach (int CallalorMxlx in Enum.GetValues(typeof(BeltedorMxlx))) {
						strb.Append(HdhStruct.FunAnBackHref(Gh,Enum.GetName(typeof(BeltedorMxlx), CallalorMxlx),smallhref+"&mxlx="+CallalorMxlx.ToString()+"","auto"));
				}
				strb.Append("<a class='an' onclick=\"aldaRaOpenIframes('新增模型','92%;','"+smallhref+"&CallalorType=add','modelLable','addmx','hdhztl','hdhtckall','10')\"><i class=\"fa fa-sign-in\"></i>新增模型</a>");
				strb.Append(HdhStruct.AdminRightR());
				BeltedorEnCallalorGnmk Hedg2tt=new BeltedorEnCallalorGnmk();
				strb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
				strb.Append("<tr class='bt'>\n");
				strb.Append("<td width=10></td>\n");
				strb.Append("<td width=\"150\" align='center'><b class='white'>模型</b></td>\n");
				strb.Append("<td width=\"150\" align='center'><b class='white'>编号</b></td>\n");
				strb.Append("<td width=\"150\" align='center'><b class='white'>小程序</b></td>\n");
				strb.Append("<td width=\"80\" align='center'><b class='white'>类型</b></td>\n");
				strb.Append("<td width=\"200\" align='center'><b class='white'>说明</b></td>\n");
				strb.Append("<td height=\"30\" align='center'><b class='white'>管理</b></td>\n");
				strb.Append("</tr>\n");
				rv=" ";
				// An mxlx of 0 or none lists every row; a positive value keeps only the rows whose
				// CallalorMxlx equals it.
				if (Donforid>0) {
						rv=" where CallalorMxlx="+Donforid.ToString();
				}
				sqls="select * from "+AllVar.SjkQz()+"CallalorGnmk "+rv+" Order By CallalorPl Asc";
				using(DataTable dr=AldaRaData.GetDataTable(sqls)) {
						foreach (DataRow drbyt in dr.Rows) {
								// Hedg2 is refilled for each row, and Donforid now holds that
								// row's id for the action links.
								Hedg2.getDataRow(drbyt);
								Donforid=Hedg2.CallalorId;
								// Hedg2tt only turns the stored type into the enum, both for the
								// type column and for deciding whether the permission button
								// appears.
								Hedg2tt.CallalorMxlx=(BeltedorMxlx)AldaRaFun.AldaRaGetNum(Hedg2.CallalorMxlx);
								if (AldaRaFun.AldaRaGetNum(mkxcx)==0) {
										mkxcx="2";
								}
								strb.Append("<tr>\n");
								strb.Append("<td width=10></td>\n");
								strb.Append("<td align='center'>\n"+HttpUtility.HtmlEncode(Hedg2.CallalorGl)+"</td>\n");
								strb.Append("<td align='center'>\n"+HttpUtility.HtmlEncode(Hedg2.CallalorBh)+"</td>\n");
								strb.Append("<td align='center'>\n"+Enum.GetName(typeof(OpenClose), AldaRaFun.AldaRaGetNum(Hedg2.CallalorXcxYn))+"</td>\n");
								strb.Append("<td align='center'>\n"+Hedg2tt.CallalorMxlx.ToString()+"</td>\n");
								strb.Append("<td align='center'>\n"+HttpUtility.HtmlEncode(Hedg2.CallalorSm)+"</td>\n");
								strb.Append("<td height=\"30\" align='center'>\n");
								// Text placed inside onclick JavaScript strings goes through
								// JsArg, while plain cell text uses HtmlEncode only.
								strb.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('修改"+JsArg(Hedg2.CallalorGl)+"模型','92%;','"+smallhref+"&CallalorType=add&CallalorId="+Donforid.ToString()+"','modelLable','addmx"+Donforid.ToString()+"','hdhztl','hdhtckall','10')\">修改</a>");
								if (FunTopQxOk) {
										strb.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc,smallhref+"&CallalorType=del&CallalorId="+Donforid.ToString(),"anblue",BeltedorAllTs.Tsxx_Qdsccjl));
								}
								// Up and down links appear on every row, including the first and
								// last. On those rows the swap finds no neighbour and the order
								// stays as it is.
								strb.Append(HdhStruct.FunAnBackHrefCssTsxx("∧",smallhref+"&CallalorType=upp&CallalorId="+Donforid.ToString(),"anblue",BeltedorAllTs.Tsxx_Xqyyw));
								strb.Append(HdhStruct.FunAnBackHrefCssTsxx("∨",smallhref+"&CallalorType=dnn&CallalorId="+Donforid.ToString(),"anblue",BeltedorAllTs.Tsxx_Xhyyw));

								// Only the 网站 and 办公 model types get a permission button. It opens
								// qxgl with the module code URL-encoded, and HdhAdminGnmx reads
								// that code back through Hddm.requestValue.
								if ( BeltedorMxlx.网站.Equals(Hedg2tt.CallalorMxlx) || BeltedorMxlx.办公.Equals(Hedg2tt.CallalorMxlx) ) {
										strb.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('管理"+JsArg(Hedg2.CallalorGl)+"下权限','92%;','"+smallhref+"&CallalorType=qxgl&CallalorBh="+JsArg(HttpUtility.UrlEncode(Hedg2.CallalorBh))+"','modelLable','qxgl"+Donforid.ToString()+"','hdhztl','hdhtckall','10')\">权限</a>");
								}
								strb.Append("</td>\n");
								strb.Append("</tr>\n");
						}
						dr.Clear();
						dr.Dispose();
				}
				strb.Append("</table>\n");
				break; 
 }
strb.Append(HdhStruct.AdminRightR());
strb.Append(HdhStruct.AdminRightFot("divelse","38px"));
return strb.ToString();
}








/// <summary>
/// 权限相关---细节管理。
/// </summary>

public string HdhAdminGnmx(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh) {
// Hedg is the permission row being edited or deleted. Hddm is the parent module, filled from the
// request before the switch so that every branch has its CallalorBh.
BeltedorEnCallalorGnqx Hedg=new BeltedorEnCallalorGnqx();
BeltedorEnCallalorGnmk Hddm=new BeltedorEnCallalorGnmk();
StringBuilder strb = new StringBuilder();
//上一级，可能是用户查看的。
Hddm.requestValue();
string smallhref=Hegr.AdminHref;
// Sub-actions are chosen by CallalorThree, since CallalorType must stay qxgl for the request to
// reach this method.
string CallalorThree = Hegr.CallalorThree;
switch(CallalorThree) {
		case "del":
				// One permission is deleted by CallalorId. If a row was removed, the redirect
				// returns to the list for the same module code; otherwise the browser goes back
				// with a failure message.
				BeltedorAdminMain.AdminIsDemo(Gh, "");
				Hedg.requestValue();
				Hedg.setValue(Hedg.CallalorId.ToString(), 1);
				if (AldaRaData.ExecuteCmd("delete from  "+AllVar.SjkQz()+"CallalorGnqx where CallalorId="+Hedg.CallalorId.ToString())>0) {
						string btys=smallhref + "&CallalorBh=" + Hddm.CallalorBh;
						AldaRaFun.FunTsxx("删除成功！",btys);
				} else {
						AldaRaFun.FunHistoryBack("删除失败！");
				}
				break;			
		case "addok"://执行--增加
				BeltedorAdminMain.AdminIsDemo(Gh, "");
				// The save follows the same pattern as modules: a positive CallalorId updates,
				// zero inserts, and a duplicate CallalorQxdh returns null before writing. A result
				// of 0 from updateValue or insertValue counts as a failure.
				Hedg.requestValue();
				if (Hedg.CallalorId>0) {
						if (BeltedorAdminMain.BeltedorQxbhIsExist(Hedg.CallalorQxdh,Hedg.CallalorId,1)) {
								AldaRaFun.FunHistoryBack("修改失败，编码或代号已经存在");
								return null;
						}
						if (Hedg.updateValue(Hedg)==0) {
								AldaRaVoid.AldaRaSubEmptyBack("","权限保存失败！");
						} else {
								AldaRaVoid.AldaRaParentReload("权限保存处理完成。","","parent");
						}
				} else {
						if (BeltedorAdminMain.BeltedorQxbhIsExist(Hedg.CallalorQxdh,0,0)) {
								AldaRaFun.FunHistoryBack("新增失败，编码或代号已经存在");
								return null;
						}
						if (Hedg.insertValue(Hedg)==0) {
								AldaRaVoid.AldaRaSubEmptyBack("","权限保存失败！");
						} else {
								AldaRaVoid.AldaRaParentReload("权限保存处理完成。","","parent");
						}
				}
				break; 
		case "add"://增加
				// Hddm is refilled from its CallalorBh through setValue with mode 2. If its
				// CallalorId is still 0 afterwards, the parent reloads with an error and no form
				// is rendered.
				Hddm.setValue(Hddm.CallalorBh,2);
				if (Hddm.CallalorId.Equals(0)) {
						AldaRaVoid.AldaRaParentReload("模型模块代号异常。","","parent");
						break;
				}
				Hedg.requestValue();
				//权限编码；
				if (Hedg.CallalorMkbh.Trim().Length<1 && Hddm.CallalorBh.Trim().Length>0) {
						Hedg.CallalorMkbh=Hddm.CallalorBh;
				}
				Hedg.setValue(Hedg.CallalorId.ToString(), 1);
				strb.Append("<table border=0 width=100% cellapdding=5 cellspacing=0>\n");
				strb.Append("<form action='?admin=ok' method='post'>\n");
				strb.Append("<tr>\n");			
				strb.Append("<td width=\"100\"><b>权限名称:</b></td>\n");
				strb.Append("<td><input required type=\"text\" name=\"CallalorQxmc\" value=\"" + HttpUtility.HtmlEncode(Hedg.CallalorQxmc) + "\"></td>\n");
				strb.Append("</tr>\n");
				strb.Append("<tr>\n");			
				strb.Append("<td width=\"100\"><b>权限编号:</b></td>\n");
				strb.Append("<td><input required type=\"text\" name=\"CallalorQxdh\" value=\"" + HttpUtility.HtmlEncode(Hedg.CallalorQxdh) + "\"></td>\n");
				strb.Append("</tr>\n");
				strb.Append("<tr>\n");
				strb.Append("<td colspan=2><input type=\"submit\" value=\"保存\" onclick=\"checkclick('是否确认保存处理？');\" class=\"antjk\"></div></td>\n");
				strb.Append("</tr>\n");
				strb.Append("<input type='hidden' value='" + Hegr.CallalorKenbest + "' name='CallalorKenbest' />\n");		
				// Posting back CallalorType (qxgl) together with CallalorThree=addok sends the
				// save through HdhFileAdmin into this method's addok branch.
				strb.Append("<input type='hidden' value='" + Hegr.CallalorType + "' name='CallalorType' />\n");			
				strb.Append("<input type='hidden' value='addok' name='CallalorThree' />\n");					
				strb.Append("<input type='hidden' value='" + Hedg.CallalorId.ToString() + "' name='CallalorId' />\n");										
				strb.Append("<input type='hidden' value='" + HttpUtility.HtmlEncode(Hedg.CallalorMkbh) + "' name='CallalorMkbh' />\n");	
				strb.Append("</form>\n");	
				strb.Append("</table>\n");
				break; 
		default://list 权限
				strb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
				strb.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
				strb.Append("<td>");
				strb.Append("<b class='white'>权限名称</b>");
				strb.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('新增权限','92%;','"+smallhref+"&CallalorBh="+JsArg(HttpUtility.UrlEncode(Hddm.CallalorBh))+"&CallalorThree=add','modelLable','bmgl','hdhztl','hdhtckall','10')\"><i class=\"fa fa-plus-square\"></i>新增</a>");
				strb.Append("</td>\n");
				strb.Append("<td width=\"80\" align='center'><b class='white'>权限编码</b></td>\n");
				strb.Append("<td width=\"180\" align='center'><b class='white'>角色管理</b></td>\n");
				strb.Append("</tr>\n");

				// Without a module code only the header row is shown. Otherwise the permissions
				// whose CallalorMkbh equals the code are listed in CallalorId order.
				if (Hddm.CallalorBh.Trim().Length>0) {
						using(DataTable dr=AldaRaData.GetDataTable("select * from "+AllVar.SjkQz()+"CallalorGnqx where CallalorMkbh='"+Hddm.CallalorBh.Replace("'","''")+"' order by CallalorId asc")) {
								foreach (DataRow drbyt in dr.Rows) {
										Hedg.getDrData(drbyt);
										strb.Append("<tr><td style='padding:0px;'></td>\n");
										strb.Append("<td  style='padding:0px;'>" + HttpUtility.HtmlEncode(Hedg.CallalorQxmc) + "</td>\n");
										strb.Append("<td style='padding:0px;' align='center'>" + HttpUtility.HtmlEncode(Hedg.CallalorQxdh)+ "</td>\n");
										strb.Append("<td style='padding:0px;' align='center'>");
										strb.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('修改【" + JsArg(Hedg.CallalorQxmc) +"】','92%;','"+smallhref+"&CallalorThree=add&CallalorId="+Hedg.CallalorId+"','modelLable','xgbmgl"+Hedg.CallalorId+"','hdhztl','hdhtckall','10')\"><i class=\"fa fa-edit\"></i>修改</a>");
										// The delete link is a plain href, so the code is
										// URL-encoded for the query string and then HTML-encoded
										// for the attribute. The redirect after a delete uses this
										// code to return to the same module's list.
										strb.Append("<a class='anblue' href='"+smallhref+"&CallalorThree=del&CallalorId="+Hedg.CallalorId+"&CallalorBh="+HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Hddm.CallalorBh))+"' onclick=\"checkclick('确认删除？');\"><i class=\"fa fa-trash-o\"></i>删除</a>");
										strb.Append("</td>\n");
										strb.Append("</tr>\n");
								}
						}
				} 
				strb.Append("</table>");
				break; 
 }


//返给用户
return strb.ToString();
}

/// <summary>
/// The value ends up in a JavaScript string inside a double-quoted HTML attribute, so it is
/// JavaScript-escaped first and HTML-encoded second. For example, a"b becomes a\"b, then
/// a\&amp;quot;b; the browser decodes the attribute back to a\"b, and the script sees a"b.
/// </summary>
private static string JsArg(string s) {
return HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(s));
}
}
}
