/*
 * Builds an admin listing page for content records as one HTML string and returns it. It reads the
 * page number, sort field and direction, keyword, status, subcategory and flag filters from the
 * request, then turns them into one shared where clause. The count query and the page query both
 * use that clause, so every filter must be added before either query is built. The row count gives
 * the page total, which clamps the requested page before the top-N page query runs. Each row is
 * then rendered with action links chosen by two config flags, the admin level and the row status.
 * A bulk-action form with a move-to select, a pager and a video popup script follow the rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using FennoNor;
using TalraRa;

namespace AldaRa.AppCode.HdhContent
{
	public partial class hdhNews :IhdhNews
	{
		/// <summary>
		/// Returns the finished HTML for one page of records. CallalorAllCs picks the query shape:
		/// "0" joins the content table with the category table and the member table across all
		/// categories, and any other value filters a single category by its numeric id. The same
		/// value is carried in every link so that follow-up actions stay in the same section.
		/// </summary>
		public virtual string NewsList(string CallalorAllCs, string CallalorKenbest = "")
		{
		    /******************* 节点变量的各自归类 开始 ***********************/
				/*管理员信息*/
				AldaRa.AppCode.AppSys.GetGlyInfo HdhGetGlyIfYemian=new AldaRa.AppCode.AppSys.GetGlyInfo();
				// Loads the admin info object. Its Glfw value is read later when deciding whether
				// to limit the list to the current admin's own records.
				HdhGetGlyIfYemian.SetValue("");
				/*权限验证*/
				int CallalorQxFwRequsetInt=BeltedorGetFun.FunGetAdminQx();
				/*实力类*/
				BeltedorSetXm HdhListMenu = new BeltedorSetXm();
				BeltedorAllCw HdhErrMsg = new BeltedorAllCw();
				
				/*取公司参数*/
				AldaRa.AppCode.AppSys.GetControl Control=new AldaRa.AppCode.AppSys.GetControl();
				// Loads the config flags CallalorHdhzdshysh and CallalorHdhxzzhfw. Both the row
				// action links and the bulk-action form branch on these flags.
				Control.getCsYn();
			
				/*文档读取及控制变量*/
				HdhGetSub.DoDirExists(CallalorAllCs);
				// CallalorMknrList accumulates the whole output. CallalorMknrListPx collects the
				// names of the per-row sort inputs, and CallalorLmFbqx is the where clause shared
				// by the count and page queries.
				string CallalorMknrList="",HdhPxzdStr = "", HdhPxfsStr = "", CallalorMknrListPx = "";
				string CallalorId = "0", CallalorLm = "", CallalorYn = "", CallalorZlb = "", CallalorMkMs = "", CallalorLmFbqx = "";
				// Requested page number. A missing or non-numeric PageNow converts to 0 and is
				// treated as page 1 on the next line. The value is later capped at the last page.
				int CallalorGetLen=AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
				if(CallalorGetLen==0) CallalorGetLen=1;
				int CallalorCount = 0;
				// Counts the rows actually rendered. It numbers the checkboxes and is passed to
				// the select-all script helpers and to the hidden CallalorCount field.
				int CallalorN = 0; //行数
				DataTable CallalorMknrDt, CallalorMknrDt1;

				//选择排序字段
				int HdhPxzdInt=AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("HdhPxzd"));
				HdhPxzdStr=HdhPxzdInt.ToString();
				string HdhChoice="";
				int HdhPxfsInt=AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("HdhPxfs"));
				HdhPxfsStr=HdhPxfsInt.ToString();
				// Maps the two numbers to enum member names and joins them with a space, for
				// example "<field> <direction>". The result is appended after "order by" in every
				// page query. A number with no enum member gives null from Enum.GetName, and null
				// concatenates as an empty string.
				HdhChoice=System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorNewPxzdm),AldaRaSub.AldaRaFun.AldaRaGetNum(HdhPxzdStr)) + " "+System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorNewPxfsm),AldaRaSub.AldaRaFun.AldaRaGetNum(HdhPxfsStr));
			
				//列表变量
				string CallalorDataSql = "0",CallalorSelDataSql;
				string HdhGjzRequest = AldaRaSub.AldaRaFun.AldaRaRequest("HdhKey");
				// Session value of the current admin. It is compared with CallalorYh when the list
				// is limited to the admin's own records.
				string CallalorAdminRoot = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesAdmin);
				string CallalorAdminHref = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref);
				// Directory data is loaded first and then the section type is read. CallalorMklx
				// selects categories by CallalorMs, both in the joined query and in the move-to
				// list.
				HdhDataGet.GetDirData(CallalorAllCs);
			  string CallalorMklx=HdhDataGet.GetMklx(CallalorAllCs);
				// Fixed page size of 20. The same value feeds the page-count formula, the top
				// clauses and the pager.
				int CallalorGetMaxPerPage =20;
				int CallalorGetCountPerPage = 0;

				string CallalorShYn=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorShYn");
				string HdhXslx=AldaRaSub.AldaRaFun.AldaRaRequest("HdhXslx");
				CallalorZlb=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLb");
				CallalorYn=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYn");
				// CallalorHref is the base query string for every row action link. CallalorPageUrl
				// adds the current subcategory, display type, status and sort so the pager keeps
				// the filters.
				string CallalorHref="?CallalorAllCs=" + CallalorAllCs;
				string CallalorPageUrl=CallalorHref + "&CallalorLb=" + HttpUtility.UrlEncode(CallalorZlb) + "&HdhXslx=" + HttpUtility.UrlEncode(HdhXslx) + "&CallalorYn=" + HttpUtility.UrlEncode(CallalorYn) + "&HdhPxzd=" + HdhPxzdStr + "&HdhPxfs=" + HdhPxfsStr;

				// In the joined case the clause starts with the join condition between content (a)
				// and category (b), and each column gets the a. prefix. Single quotes in request
				// text are doubled before the text is embedded in a SQL literal.
				if(CallalorAllCs=="0")
				{
					CallalorLmFbqx = " where a.CallalorDlb=b.CallalorId And b.CallalorMs='" + CallalorMklx + "'";
					if(CallalorShYn!=null && CallalorShYn.Length>0)
					{
						CallalorLmFbqx=CallalorLmFbqx + " And a.CallalorYn='" + CallalorShYn.Replace("'", "''") + "'";
					}
					// The keyword matches as a substring of either CallalorMc or CallalorGjc.
					if(HdhGjzRequest !=null && HdhGjzRequest.Length>0)
						CallalorLmFbqx=CallalorLmFbqx + " and (a.CallalorMc like '%" + HdhGjzRequest.Replace("'", "''") + "%' Or a.CallalorGjc like '%" + HdhGjzRequest.Replace("'", "''") + "%')";

				}
				else
				{
					// In the single-category case the parameter is converted with AldaRaGetNum, so
					// the value embedded in the clause is always numeric.
					CallalorLmFbqx=" where CallalorDlb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorAllCs);
					if(CallalorShYn!=null && CallalorShYn.Length>0)
					{
						CallalorLmFbqx=CallalorLmFbqx + " And CallalorYn='" + CallalorShYn.Replace("'", "''") + "'";
					}
					if(HdhGjzRequest !=null && HdhGjzRequest.Length>0)
						CallalorLmFbqx=CallalorLmFbqx + " and (CallalorMc like '%" + HdhGjzRequest.Replace("'", "''") + "%' Or CallalorGjc like '%" + HdhGjzRequest.Replace("'", "''") + "%')";
				}
				
				// This second status filter comes from the CallalorYn request value. It is
				// appended without a table prefix in both query shapes.
				if(CallalorYn !=null && CallalorYn.Length > 0) 
					CallalorLmFbqx=CallalorLmFbqx + " And CallalorYn='" + CallalorYn.Replace("'", "''") + "'";

				// The subcategory filter is also passed through AldaRaGetNum before it is
				// appended.
				if(CallalorZlb !=null && CallalorZlb.Length > 0)
					CallalorLmFbqx=CallalorLmFbqx + " And CallalorLb=" + AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorZlb);

				// Only when Glfw is "2", the admin level is above 1 and the CallalorHdhzdshysh
				// flag is on, the list is limited to rows whose CallalorYh equals the session
				// admin value.
				if(HdhGetGlyIfYemian.Glfw=="2" && CallalorQxFwRequsetInt > 1 && Control.CallalorHdhzdshysh)
				{
					CallalorLmFbqx=CallalorLmFbqx + " and CallalorYh='" + CallalorAdminRoot + "'";
				}

					// Display type "1" keeps rows whose three flags are all 'n'. Types "2", "3"
					// and "4" keep rows with CallalorGd, CallalorTj or CallalorTt set to 'y'. Any
					// other value adds no filter.
					switch(HdhXslx)
					{
						case "1":
							CallalorLmFbqx=CallalorLmFbqx + " and CallalorGd='n' and CallalorTj='n' and CallalorTt='n' ";
						 break;
						case "2":
							CallalorLmFbqx=CallalorLmFbqx + " and CallalorGd='y'  ";
						 break;
						case "3":
							CallalorLmFbqx=CallalorLmFbqx + " and CallalorTj='y'  ";
						 break;
						case "4":
							CallalorLmFbqx=CallalorLmFbqx + " and CallalorTt='y'  ";
						 break;
					}
				
				// The count query uses exactly the same clause as the page query. In the joined
				// case it lists both tables with a comma, because the join condition is already in
				// the clause.
				if(CallalorAllCs=="0")
				{
					CallalorDataSql = "select count(a.CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr a," + TalraRa.AllVar.SjkQz() + "CallalorWzlm b" + CallalorLmFbqx;
				}
				else
				{
					CallalorDataSql="select count(CallalorId) from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr" + CallalorLmFbqx;
				}
				
				CallalorCount=FennoNor.AldaRaData.CountCmd(CallalorDataSql);				
				// Page count by integer division. For example, 45 rows give (44)/20+1 = 3 pages,
				// and 0 rows give (-1)/20+1 = 1, because C# truncates toward zero. So there is
				// always at least one page.
				CallalorGetCountPerPage = (CallalorCount -1) / CallalorGetMaxPerPage + 1;
				// Clamps the page to the last page, so PageNow=9 with 3 pages shows page 3.
				if(CallalorGetLen>CallalorGetCountPerPage)
					CallalorGetLen=CallalorGetCountPerPage;

				if(CallalorAllCs=="0")
				{
					// The column order matters: row rendering reads indexes 10, 11 and 12
					// (c.admin, c.admin_xm and b.CallalorMc) by position in the joined case.
					CallalorSelDataSql="select top " + CallalorGetMaxPerPage + " a.CallalorId,a.CallalorMc,a.CallalorSj,a.CallalorYn,a.CallalorGd,a.CallalorTj,a.CallalorSp,a.CallalorTt,a.CallalorTp,a.CallalorYh,c.admin,c.admin_xm,b.CallalorMc,a.CallalorPl,a.CallalorXzdz,a.CallalorDjs from ";
							
					// Left joins bring in the category name and the member fields for each content
					// row.
					CallalorSelDataSql = CallalorSelDataSql + TalraRa.AllVar.SjkQz() + "CallalorWzLr a left join " + TalraRa.AllVar.SjkQz() + "CallalorWzlm b on a.CallalorDlb=b.CallalorId left join " + TalraRa.AllVar.SjkQz() + "CallalorGlcy c on a.CallalorYh=c.admin ";
					// Page 1 takes the first 20 rows in the chosen order.
					if(CallalorGetLen < 2)
					{
						CallalorDataSql = CallalorSelDataSql + CallalorLmFbqx + " order by  a." + HdhChoice;
					}
					else
					{
						// Later pages exclude the ids of the first (page-1)*20 rows in the same
						// order and then take the next 20. For page 3 the subquery takes the top
						// 40 and the outer query returns rows 41 to 60. The subquery reuses the
						// same clause and the same order so that both sides agree.
						CallalorDataSql = CallalorSelDataSql + CallalorLmFbqx + " And a.CallalorId Not In(select top "
							+ (CallalorGetLen - 1) * CallalorGetMaxPerPage + " a.CallalorId from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr a,"+ TalraRa.AllVar.SjkQz() +"CallalorWzlm b " + CallalorLmFbqx + " order by  a." + HdhChoice + ") order by  a." + HdhChoice;
					}

				}
				else
				{
					// The same top / not-in paging is used on the single content table, with
					// unprefixed columns.
					if(CallalorGetLen < 2)
					{
						CallalorDataSql = "select top " + CallalorGetMaxPerPage + " CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorSp,CallalorTt,CallalorTp,CallalorYh,CallalorPl,CallalorXzdz,CallalorDjs from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr" + CallalorLmFbqx + " order by  " + HdhChoice;
					}
					else
					{
						CallalorDataSql = "select top " + CallalorGetMaxPerPage + " CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorSp,CallalorTt,CallalorTp,CallalorYh,CallalorPl,CallalorXzdz,CallalorDjs from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr" + CallalorLmFbqx + " And CallalorId Not In(select top "
							+ (CallalorGetLen - 1) * CallalorGetMaxPerPage + " CallalorId from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr " + CallalorLmFbqx + " order by  " + HdhChoice
							+ ") order by  " + HdhChoice;
					}
				}
				
				// The form wraps the table and the bulk-action controls. Its closing tag is
				// written only where the bulk block is emitted.
				CallalorMknrList=CallalorMknrList + "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
				CallalorMknrList=CallalorMknrList + "<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n";
				CallalorMknrList=CallalorMknrList + "<tr class='bjsls'><td width=\"10\"></td>\n";
				// Header labels come from HdhListMenu, except for one fixed label and one blank
				// column.
				CallalorMknrList=CallalorMknrList + "<td width=50><b class='white'>" + HdhListMenu.Bh + "</b></td>\n";
				CallalorMknrList=CallalorMknrList + "<td width=50><b class='white'>" + HdhListMenu.Px + "</b></td>\n";
				CallalorMknrList=CallalorMknrList + "<td width=\"300\" align='center'><b class='white'>" + HdhListMenu.Btmc + "</b></td>\n";
				CallalorMknrList=CallalorMknrList + "<td width=\"80\" align='center'><b class='white'> </b></td>\n";
				CallalorMknrList=CallalorMknrList + "<td width=\"80\" align='center'><b class='white'>点击数</b></td>\n";
				CallalorMknrList=CallalorMknrList + "<td width=\"200\" align='center'><b class='white'>" + HdhListMenu.Fbsj + "</b></td>\n";
				CallalorMknrList=CallalorMknrList + "<td height=\"30\" align='center'><b class='white'>" + HdhListMenu.Gl + "</b></td>\n";
				CallalorMknrList=CallalorMknrList + "</tr>\n";
				// A single field object is reused for every row, and each loop pass overwrites all
				// of its members.
				AldaRa.AppCode.AppStruct.FieldCallalorWzlr FieldCallalorWzlr=new AldaRa.AppCode.AppStruct.FieldCallalorWzlr();
		
				CallalorMknrDt = FennoNor.AldaRaData.GetDataTable(CallalorDataSql);
				foreach (DataRow CallalorRow in CallalorMknrDt.Rows)
				{
					// Incremented before use, so the checkbox names run CallalorDoRecord1 to
					// CallalorDoRecordN.
					CallalorN = CallalorN + 1;
					FieldCallalorWzlr.CallalorId=CallalorRow["CallalorId"].ToString();
					FieldCallalorWzlr.CallalorMc=CallalorRow["CallalorMc"].ToString();
					FieldCallalorWzlr.CallalorSj=CallalorRow["CallalorSj"].ToString();
					FieldCallalorWzlr.CallalorYn=CallalorRow["CallalorYn"].ToString();
					FieldCallalorWzlr.CallalorGd=CallalorRow["CallalorGd"].ToString();
					FieldCallalorWzlr.CallalorTj=CallalorRow["CallalorTj"].ToString();
					FieldCallalorWzlr.CallalorSp=CallalorRow["CallalorSp"].ToString();
					FieldCallalorWzlr.CallalorTt=CallalorRow["CallalorTt"].ToString();
					FieldCallalorWzlr.CallalorTp=CallalorRow["CallalorTp"].ToString();
					FieldCallalorWzlr.CallalorYh=CallalorRow["CallalorYh"].ToString();
					FieldCallalorWzlr.CallalorPl=CallalorRow["CallalorPl"].ToString();
					FieldCallalorWzlr.CallalorXzdz=CallalorRow["CallalorXzdz"].ToString();
					FieldCallalorWzlr.CallalorDjs=CallalorRow["CallalorDjs"].ToString();
					// Builds a comma list such as "Px12,Px15" that matches the sort input names
					// written for each row. The list is posted in the hidden PxAddHidn field.
					if(CallalorMknrListPx.Length < 1)
					{
						CallalorMknrListPx = "Px" + FieldCallalorWzlr.CallalorId;
					}
					else
					{
						CallalorMknrListPx = CallalorMknrListPx + ",Px" + FieldCallalorWzlr.CallalorId;
					}
					CallalorMknrList=CallalorMknrList + "<tr><td width=\"10\"></td>\n";
					CallalorMknrList=CallalorMknrList + "<td align='center'>\n" + FieldCallalorWzlr.CallalorId + "</td>\n";
					// The sort text box is pre-filled with CallalorPl and named Px plus the record
					// id.
					CallalorMknrList=CallalorMknrList + "<td align='center'>\n<input type=\"text\" value=\"" + FieldCallalorWzlr.CallalorPl + "\" style=\"width:30px;\" name=\"Px" + FieldCallalorWzlr.CallalorId + "\"></td>\n";
					// The label is tied to the checkbox id "a"+id, so clicking the title toggles
					// the box. The title passes through AldaRaReplaceHtml.
					CallalorMknrList=CallalorMknrList + "<td align='left'><label for=\"a" + FieldCallalorWzlr.CallalorId + "\"><input type=checkbox name='CallalorDoRecord" + CallalorN.ToString() + "' value='" + FieldCallalorWzlr.CallalorId + "' id=\"a" + FieldCallalorWzlr.CallalorId + "\" style='Border:0px;'>\n" + AldaRaSub.AldaRaFun.AldaRaReplaceHtml(FieldCallalorWzlr.CallalorMc);
					CallalorMknrList=CallalorMknrList + "</label></td>\n";
					CallalorMknrList=CallalorMknrList + "<td>\n";

					// The image and its delete link appear only when the trimmed image path is
					// longer than 7 characters. The delete link carries a confirmation prompt.
					if(FieldCallalorWzlr.CallalorTp.Trim().Length > 7)
					{
						CallalorMknrList=CallalorMknrList +"<img src='"+ BeltedorUpWj.UpWj_Djml + FieldCallalorWzlr.CallalorTp +"' style=\"width:80px;\" /><br>";
						CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc,CallalorHref + "&CallalorKenbest=add&CallalorType=qctp&CallalorId=" + FieldCallalorWzlr.CallalorId, "", TalraRa.BeltedorSetTs.Tsxx_Qdqcbjhtpsc);
					}
					CallalorMknrList=CallalorMknrList + "</td>\n";
					CallalorMknrList=CallalorMknrList + "<td align='center'>" + FieldCallalorWzlr.CallalorDjs + "</td>\n";
					CallalorMknrList=CallalorMknrList + "<td align='center' style='word-break: break-all; overflow:hidden;'>\n";
					
					// A video marker appears when CallalorSp is longer than 7 characters. Clicking
					// it calls openthisin, which is defined in the script at the end.
					if(FieldCallalorWzlr.CallalorSp.Length > 7)
					{
						CallalorMknrList=CallalorMknrList + "<a onclick=\"openthisin('" + FieldCallalorWzlr.CallalorId + "')\"><b>视频已上传</b>点击播放</a><br>";
					}
					
					String CallalorNbbtUrl=FieldCallalorWzlr.CallalorXzdz;
					// Attachment paths without "http:" or "https:" get a "../" prefix. For example
					// "upfile/a.zip" becomes "../upfile/a.zip". The link is written only when the
					// stored value is longer than 7 characters.
					if(CallalorNbbtUrl.ToLower().IndexOf("http:")==-1 && CallalorNbbtUrl.ToLower().IndexOf("https:")==-1)
					{
						CallalorNbbtUrl="../" + CallalorNbbtUrl;
					}
					if(FieldCallalorWzlr.CallalorXzdz.Length > 7)
					{
						CallalorMknrList=CallalorMknrList + "<a href='" + HttpUtility.HtmlAttributeEncode(CallalorNbbtUrl) + "' target='_blank'><b>附件已上传</b>点击下载</a><br>";
					}
					CallalorMknrList=CallalorMknrList + FieldCallalorWzlr.CallalorSj;
					// In the joined case the admin id, the admin name and the category name are
					// read by column position.
					if(CallalorAllCs=="0")
					{
						CallalorMknrList=CallalorMknrList + "<br>" + CallalorRow[10].ToString() + "【" + CallalorRow[11].ToString() + "】<br>【" + CallalorRow[12].ToString() + "】";
					}
					CallalorMknrList=CallalorMknrList + "</td>\n";
					CallalorMknrList=CallalorMknrList + "<td height=\"30\" align='center' style=\"line-height:200%;\">\n";
				
					// Action links depend on the config flags. With either flag on, an admin above
					// level 1 gets status links only on rows whose CallalorYh matches their
					// session name, and a plain label on other rows. Level 1 or below gets the
					// full set. With both flags off, every row gets the edit and image links and
					// then status-specific links.
					if(Control.CallalorHdhzdshysh || Control.CallalorHdhxzzhfw)
					{
						// Level 2 and above takes this branch; the name comparison trims both
						// sides.
						if(BeltedorGetFun.FunGetAdminQx() > 1)
						{
							if(AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminName).Trim() == FieldCallalorWzlr.CallalorYh.Trim())
							{
								// Only status values "y", "n" and "d" add links here. Any other
								// value leaves the cell without status links.
								switch(FieldCallalorWzlr.CallalorYn)
								{
									case "y":
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", CallalorHref + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", CallalorHref + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									 break;
									case "n":
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Ds, "#", "anonered", "auto", "");
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", CallalorHref + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", CallalorHref + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									 break;
									case "d":
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("已打回，修改提交", CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", "auto", "");
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", CallalorHref + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", CallalorHref + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									 break;
								}
							}
							else
							{
								CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(HdhListMenu.Wqxzz, "#", "anonered", "auto", "");
							}
						}
						else
						{
							// For level 1 or below, each status gets its own set of links, and the
							// delete link follows for every status.
							switch(FieldCallalorWzlr.CallalorYn)
							{
								case "y":
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", CallalorHref + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", CallalorHref + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									// Each of the three flags shows a red "cancel" variant when it
									// is 'y' and a blue "set" variant otherwise. Both variants use
									// the same CallalorType (gdcz, tjcz or ttcz) and differ only
									// in label, style and prompt.
									if(FieldCallalorWzlr.CallalorGd=="y")
									{
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxGd, CallalorHref + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdgdzs);
									}
									else
									{
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Gd, CallalorHref + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdgdcxx);
									}
									if(FieldCallalorWzlr.CallalorTj=="y")
									{
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxTui, CallalorHref + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdtjzs);
									}
									else
									{
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tui, CallalorHref + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdtjcxx);
									}
									if(FieldCallalorWzlr.CallalorTt=="y")
									{
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Xt, CallalorHref + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm);
									}
									else
									{
										CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tt, CallalorHref + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm);
									}
								 break;
								case "n":
									// In this branch the two review links for status "n" point at
									// Auditing.aspx instead of CallalorHref.
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh, "Auditing.aspx?CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", BeltedorTs.Qdshtg);
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Dh, "Auditing.aspx?CallalorKenbest=shen&CallalorType=d&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetAn.An_Dh + "？");
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", CallalorHref + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", CallalorHref + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
								 break;
								case "d":
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("已打回，等待提交", "#", "anonered", "auto", "");
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", CallalorHref + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", CallalorHref + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
								 break;
							}
							CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc, CallalorHref + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdsccjl);
						}
					}
					else
					{
						// With both flags off, the edit link and the two image links come first
						// for every row, whatever its status.
						CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
						CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("直接传图", CallalorHref + "&CallalorKenbest=add&CallalorType=xgtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
						CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("载减传图", CallalorHref + "&CallalorKenbest=add&CallalorType=cjtp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
						switch(FieldCallalorWzlr.CallalorYn)
						{
							case "y":
								if(FieldCallalorWzlr.CallalorGd=="y")
								{
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxGd, CallalorHref + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdgdzs);
								}
								else
								{
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Gd, CallalorHref + "&CallalorKenbest=glq&CallalorType=gdcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdgdcxx);
								}
								if(FieldCallalorWzlr.CallalorTj=="y")
								{
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxTui, CallalorHref + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdtjzs);
								}
								else
								{
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tui, CallalorHref + "&CallalorKenbest=glq&CallalorType=tjcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdtjcxx);
								}
								if(FieldCallalorWzlr.CallalorTt=="y")
								{
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Xt, CallalorHref + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm);
								}
								else
								{
									CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tt, CallalorHref + "&CallalorKenbest=glq&CallalorType=ttcz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm);
								}
							 break;
							case "n":
								// Here the review links stay on CallalorHref, using
								// CallalorKenbest "shen" with type d or t. A third link is added
								// for type t.
								CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", BeltedorTs.Qdshtg);
								CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Dh, CallalorHref + "&CallalorKenbest=shen&CallalorType=d&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetAn.An_Dh + "？");
								CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tuig, CallalorHref + "&CallalorKenbest=shen&CallalorType=t&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetAn.An_Tuig + "？");
							 break;
							case "d":
								CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("已打回，等待提交", "#", "anonered", "auto", "");
							 break;
							// Status "t" is handled only in this branch. Its restore link is built
							// on CallalorAdminHref rather than CallalorHref.
							case "t":
								CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh, CallalorHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", BeltedorTs.Qdshtg);
								CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss("已退稿，点击恢复文章！", CallalorAdminHref + "&CallalorKenbest=add&CallalorType=scgt&CallalorId=" + FieldCallalorWzlr.CallalorId, "anonered", "auto", "");
							break;
						}
				
						// The video link in this branch depends on SysControlVideo being "y". The
						// xgsp link after the branch is added for every row regardless.
						if(TalraRa.AllVar.SysControlVideo == "y")
						{
							CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Sp, CallalorHref + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
						}
						CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc, CallalorHref + "&CallalorKenbest=glq&CallalorType=scwz&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", TalraRa.BeltedorSetTs.Tsxx_Qdsccjl);
					}
					// These trailing links are added for every row in every branch. The attachment
					// link is built on CallalorAdminHref, the photo link passes the id as
					// CallalorIdh, and the last link comes from HdhHtyl with "did|" plus the id.
					CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(HdhListMenu.Xgsp, CallalorHref + "&CallalorKenbest=add&CallalorType=xgsp&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
					CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(HdhListMenu.Glwj, CallalorAdminHref + "&CallalorKenbest=add&CallalorType=xzwj&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
					CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(HdhListMenu.Yjgl, CallalorHref + "&CallalorKenbest=photo&CallalorIdh=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
					CallalorMknrList=CallalorMknrList + TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Dmt, CallalorHref + "&CallalorKenbest=more&CallalorId=" + FieldCallalorWzlr.CallalorId, "anblue", "auto", "");
					CallalorMknrList=CallalorMknrList + HdhAdminMain.HdhHtyl("did|" + FieldCallalorWzlr.CallalorId, "anonered");
					CallalorMknrList=CallalorMknrList + "</td>\n";
					CallalorMknrList=CallalorMknrList + "</tr>\n";
				}
				// The page table is disposed once all rows are rendered; later queries assign new
				// tables to the same variable.
				CallalorMknrDt.Dispose();
				CallalorMknrList=CallalorMknrList + "</table>\n";
				//管理操作按不同情况
				if(Control.CallalorHdhzdshysh || Control.CallalorHdhxzzhfw)
				{
					// With a config flag on, the bulk-action block, including the closing form
					// tag, is written only for admins below level 2.
					if(BeltedorGetFun.FunGetAdminQx() < 2)
					{
						CallalorDataSql="";
						CallalorMknrList=CallalorMknrList + "<div class='CallalorNoBorder'>\n";
						// The select-all, clear-all and invert buttons receive the row count,
						// which matches the numbered checkbox names.
						CallalorMknrList=CallalorMknrList + "<input type=button value='" + TalraRa.BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + CallalorN + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + CallalorN + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + CallalorN + ")' class=\"antjk\">\n";
						
						CallalorMknrList=CallalorMknrList + "<input type=hidden name=CallalorZlb value='" + HttpUtility.HtmlEncode(CallalorZlb) + "'><input type=hidden name=CallalorAllCs value='" + HttpUtility.HtmlEncode(CallalorAllCs) + "'>\n";
						// CallalorCount here is the number of rows on this page, not the total
						// from the count query.
						CallalorMknrList=CallalorMknrList + "<input type=hidden name=CallalorCount value='" + CallalorN + "'><b style='color:#ff0000;'>"+TalraRa.BeltedorSetTs.Tsxx_Xzndcz+"：</b>\n";
						CallalorDataSql="select Count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorMs='" + CallalorMklx + "'";
						// The move-to select appears only if at least one category has this
						// section type. When it appears, its radio button is checked by default.
						if (FennoNor.AldaRaData.CountCmd(CallalorDataSql) > 0)
						{
							CallalorMknrList=CallalorMknrList + "<input type=radio name=DoChoice value='moveto' checked style='Border:0px;'>" + HdhListMenu.Zyd + "<select name=CallalorMoveToInput size=1><Option Value='0'>--" + HdhListMenu.Qxz + "--</Option>\n";
							CallalorDataSql="select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorMs='" + CallalorMklx + "' order by CallalorLb asc, CallalorPl asc";
							CallalorMknrDt = FennoNor.AldaRaData.GetDataTable(CallalorDataSql);
							foreach (DataRow CallalorRow in CallalorMknrDt.Rows)
							{
								CallalorLm = CallalorRow[0].ToString();
								CallalorMkMs  =CallalorRow[1].ToString();
								// Each category becomes an option carrying its own id. Its
								// subcategories from CallalorWzLb follow as indented options
								// valued "categoryId|subId", for example "5|12".
								CallalorMknrList=CallalorMknrList + "<option value='" + CallalorLm + "'>\n" + CallalorMkMs + "</option>\n";
								CallalorDataSql="select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorLm + " order by CallalorPl asc";
								CallalorMknrDt1 = FennoNor.AldaRaData.GetDataTable(CallalorDataSql);
								foreach (DataRow CallalorRow1 in CallalorMknrDt1.Rows)
								{
									CallalorId = CallalorRow1[0].ToString();
									CallalorMkMs  =CallalorRow1[1].ToString();
									CallalorMknrList=CallalorMknrList + "<option value='" + CallalorLm + "|" + CallalorId + "'>\n&nbsp;&nbsp;|__" + CallalorMkMs +"</option>\n";
								}
								// Each subcategory table is disposed after its category has been
								// rendered.
								CallalorMknrDt1.Dispose();
							}
							CallalorMknrDt.Dispose();
							CallalorMknrList=CallalorMknrList + "</select>\n";
						}
						// The three radio values moveto, delerecord and sortnow select the bulk
						// action. The hidden CallalorKenbest value marks the post as a bulk
						// submission.
						CallalorMknrList=CallalorMknrList + "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Sc;
						CallalorMknrList=CallalorMknrList + "<input type=radio name=DoChoice value='sortnow' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Pxxg;
						// Posts the Px name list so the sort inputs of the rendered rows can be
						// matched by name.
						CallalorMknrList=CallalorMknrList + "<input type=hidden name=PxAddHidn value='" + CallalorMknrListPx + "'>\n";
						CallalorMknrList=CallalorMknrList + "<input type=hidden name=CallalorKenbest value='donfordoallchoice'>\n";
						CallalorMknrList=CallalorMknrList + "<input type=submit value='" + TalraRa.BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + TalraRa.BeltedorSetTs.Tsxx_Qdczcl + "');\">\n";
						CallalorMknrList=CallalorMknrList + "</div>\n";
						CallalorMknrList=CallalorMknrList + "</form>\n";
					}
				}
				else
				{
						// With both flags off, the same bulk-action block is written for every
						// admin level.
						CallalorDataSql="";
						CallalorMknrList=CallalorMknrList + "<div class='CallalorNoBorder'>\n";
						CallalorMknrList=CallalorMknrList + "<input type=button value='" + TalraRa.BeltedorSetAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + CallalorN + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + CallalorN + ")' class=\"antjk\"><input type=button value='" + TalraRa.BeltedorSetAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + CallalorN + ")' class=\"antjk\">\n";
						
						CallalorMknrList=CallalorMknrList + "<input type=hidden name=CallalorZlb value='" + HttpUtility.HtmlEncode(CallalorZlb) + "'><input type=hidden name=CallalorAllCs value='" + HttpUtility.HtmlEncode(CallalorAllCs) + "'>\n";
						CallalorMknrList=CallalorMknrList + "<input type=hidden name=CallalorCount value='" + CallalorN + "'><b style='color:#ff0000;'>"+TalraRa.BeltedorSetTs.Tsxx_Xzndcz+"：</b>\n";
						// The category count and the nested category and subcategory queries
						// repeat the flagged branch exactly.
						CallalorDataSql="select Count(CallalorId) from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorMs='" + CallalorMklx + "'";
						if (FennoNor.AldaRaData.CountCmd(CallalorDataSql) > 0)
						{
							CallalorMknrList=CallalorMknrList + "<input type=radio name=DoChoice value='moveto' checked style='Border:0px;'>" + HdhListMenu.Zyd + "<select name=CallalorMoveToInput size=1><Option Value='0'>--" + HdhListMenu.Qxz + "--</Option>\n";
							CallalorDataSql="select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzlm where CallalorMs='" + CallalorMklx + "' order by CallalorLb asc, CallalorPl asc";
							CallalorMknrDt = FennoNor.AldaRaData.GetDataTable(CallalorDataSql);
							foreach (DataRow CallalorRow in CallalorMknrDt.Rows)
							{
								CallalorLm = CallalorRow[0].ToString();
								CallalorMkMs  =CallalorRow[1].ToString();
								CallalorMknrList=CallalorMknrList + "<option value='" + CallalorLm + "'>\n" + CallalorMkMs + "</option>\n";
								CallalorDataSql="select CallalorId,CallalorMc from " + TalraRa.AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorLm + " order by CallalorPl asc";
								CallalorMknrDt1 = FennoNor.AldaRaData.GetDataTable(CallalorDataSql);
								foreach (DataRow CallalorRow1 in CallalorMknrDt1.Rows)
								{
									CallalorId = CallalorRow1[0].ToString();
									CallalorMkMs  =CallalorRow1[1].ToString();
									CallalorMknrList=CallalorMknrList + "<option value='" + CallalorLm + "|" + CallalorId + "'>\n&nbsp;&nbsp;|__" + CallalorMkMs +"</option>\n";
								}
								CallalorMknrDt1.Dispose();
							}
							CallalorMknrDt.Dispose();
							CallalorMknrList=CallalorMknrList + "</select>\n";
						}
						CallalorMknrList=CallalorMknrList + "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Sc;
						CallalorMknrList=CallalorMknrList + "<input type=radio name=DoChoice value='sortnow' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Pxxg;
						// The same hidden fields are posted as in the flagged branch, so the bulk
						// handler receives identical inputs from either branch.
						CallalorMknrList=CallalorMknrList + "<input type=hidden name=PxAddHidn value='" + CallalorMknrListPx + "'>\n";
						CallalorMknrList=CallalorMknrList + "<input type=hidden name=CallalorKenbest value='donfordoallchoice'>\n";
						CallalorMknrList=CallalorMknrList + "<input type=submit value='" + TalraRa.BeltedorSetAn.An_Tj + "' class='antjk' onclick=\"checkclick('" + TalraRa.BeltedorSetTs.Tsxx_Qdczcl + "');\">\n";
						CallalorMknrList=CallalorMknrList + "</div>\n";
						// After the form closes, the pager is appended with CallalorPageUrl. Then
						// the popup script defines openthisin, which shows the iframe with the
						// record id or, if it is already visible, hides it and clears its src.
						CallalorMknrList=CallalorMknrList + "</form>\n";
				}
				//管理操作按不同情况

				CallalorMknrList=CallalorMknrList + BeltedorGetFun.FunGetPage(CallalorCount, CallalorGetMaxPerPage, CallalorGetLen, CallalorPageUrl);

				//视频播放开始
				CallalorMknrList=CallalorMknrList + "\r\n            <div id='Spxsk' class='hdhtck' style='display:none;'><div class='bhk'>\r\n            <div class='hdhclosed' onclick=\"openthisin('0')\">X</div>\r\n            <iframe id='SpkjIframe' class='hdhspkj'></iframe>\r\n            </div></div>\r\n<script language='javascript'>\r\nfunction openthisin(DSpId){\r\n if(document.getElementById('Spxsk').style.display=='')\r\n {\r\n  document.getElementById('Spxsk').style.display='none';\r\n  document.getElementById('SpkjIframe').src='';\r\n }\r\n else\r\n {\r\n  document.getElementById('Spxsk').style.display='';\r\n  document.getElementById('SpkjIframe').src='" + BeltedorGetFun.GetDefaultFile() + "?DSpId='+DSpId;\r\n }\r\n}\r\n</script>\r\n            ";
				//视频播放结束

				return CallalorMknrList;
		}
	}
}
