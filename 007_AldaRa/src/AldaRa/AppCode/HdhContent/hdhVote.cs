/*
 * Builds the admin listing page for vote records as one HTML string. It reads filter and paging
 * values from the request and turns them into a WHERE clause. It counts the matching rows to get
 * the page count, then fetches one page of twenty with a TOP / NOT IN query. Each row becomes a
 * table line whose action links depend on the record's approval state, the admin level and two
 * control flags. Below the table it adds a batch form with select buttons, a move-to list of
 * categories and subcategories, delete and sort choices, hidden fields that the posted action
 * reads back, and finally a pager.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using AldaRa.AppCode.HdhContent;
using TalraRa;
namespace AldaRa.AppCode.HdhContent
{
	/// <summary>
	/// Vote list that overrides the news list of hdhNews and keeps its record tables, but adds
	/// vote, result and participant-count output.
	/// </summary>
	public class hdhVote : AldaRa.AppCode.HdhContent.hdhNews
	{
		 /// <summary>
		 /// CallalorAllCs "0" lists records across every category of this module through a join;
		 /// any other value is parsed as one category id. The returned markup is a complete form
		 /// followed by the pager.
		 /// </summary>
		 public override string NewsList(string CallalorAllCs,string CallalorDalvobex="")
		{
			HdhGetSub.DoDirExists(CallalorAllCs);
			AldaRa.AppCode.AppSys.GetGlyInfo allglyInfo=new AldaRa.AppCode.AppSys.GetGlyInfo();
			TalraRa.BeltedorSetXm allxm=new TalraRa.BeltedorSetXm();
			AldaRa.AppCode.BeltedorAllCw allcw=new AldaRa.AppCode.BeltedorAllCw();
			int FunGetAdminQx=TalraRa.BeltedorModel.BeltedorGetFun.FunGetAdminQx();
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			allglyInfo.SetValue("");
			AldaRa.AppCode.AppSys.GetControl getctgl=new AldaRa.AppCode.AppSys.GetControl();
			// The control flags read from getctgl inside the row loop are consulted only after
			// this call.
			getctgl.getCsYn();
			System.Text.StringBuilder PxAddHidn=new System.Text.StringBuilder();
			string getAdmin=AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesAdmin);

			
			string getRecordPl="0";
			string result1="";
			string strNewSql;
			string Recordid;
			string Recordlbs="";			//类别
			string Recordxid;
			string Recordxzd;
			string Recordtitle;
			string Recordtime;
			string RecordDoDr;
			string RecordGD;
			string RecordTj;
			string RecordTt;
			string RecordTitlePic;
			string RecordRelease;
			string RecordIntro;
			string RecordAutGly = "";

			string IsKeyWords=TalraRa.AllVar.SysGgsxCpgg;
			string urllx="";
			string strLx;
			string Lbs;
			string CallalorShYn;
			string CallalorYn;
			string Where;
			int	ipageNow;
			int numPerPage=20;	// 每页的记录数
			int totalPages=0;	//总页数
			int intReNumber=1;  //第几条记录
			HdhDataGet.GetDirData(CallalorAllCs);
			
			// The module type found here is quoted into the join filter and, through
			// CallalorHdhMsCs, into the category queries for the move-to list.
			string CallalorMc=HdhDataGet.GetMklx(CallalorAllCs);
			Lbs=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLb");
			Recordlbs=Lbs;
			string CallalorHdhMsCs=CallalorMc;
			int iCountRecord;
			string UrlCs;
			int iDelerecord=0;
			Lbs=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLb");
			Recordlbs=Lbs;
			CallalorShYn=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorShYn");
			strLx=AldaRaSub.AldaRaFun.AldaRaRequest("HdhXslx");
			CallalorYn=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYn");
			numPerPage=20;
			ipageNow=0;
			intReNumber=1;
			
			// urllx is the base query string for the per-row action links; UrlCs adds category,
			// display type and state so the pager keeps the current filter.
			urllx="?CallalorAllCs="+HttpUtility.UrlEncode(CallalorAllCs);
			UrlCs=urllx+"&CallalorLb="+HttpUtility.UrlEncode(Recordlbs)+"&HdhXslx="+HttpUtility.UrlEncode(strLx)+"&CallalorYn="+HttpUtility.UrlEncode(CallalorYn);;
			iDelerecord=0;
			
			Lbs=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorLb");
			Recordlbs=Lbs;
			CallalorYn=AldaRaSub.AldaRaFun.AldaRaRequest("CallalorYn");
			// A missing or non-numeric PageNow is expected to come back as 0 and is raised to page
			// 1 below; a page past the end is lowered after the count.
			ipageNow=AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
			if(ipageNow==0)	//判断是否为0，如果为0则返回1
			{
				ipageNow=1;
			}
			// The two branches build WHERE clauses with different column prefixes, so each must be
			// paired with its own FROM clause in the count and page queries below.
			if(CallalorAllCs=="0")
			{
				// Join mode ties each record (a) to its category (b) and keeps only categories
				// whose CallalorMs equals this module type.
				Where =TalraRa.AllVar.DVarSpace+"where a.CallalorDlb=b.CallalorId And b.CallalorMs='"+CallalorMc+"'";
				if(!string.IsNullOrEmpty(CallalorShYn))
				{
					// Single quotes are doubled so the request value stays inside its SQL string
					// literal.
					Where=Where+" And a.CallalorYn='"+CallalorShYn.Replace("'","''")+"'";
				}
			}
			else
			{
				// Category mode filters records by their parent category id, parsed as a number so
				// it needs no quoting.
				Where =TalraRa.AllVar.DVarSpace+"where CallalorDlb="+AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorAllCs);
				if(!string.IsNullOrEmpty(CallalorShYn))
				{
					Where=Where+" And CallalorYn='"+CallalorShYn.Replace("'","''")+"'";
				}
			}
			// The state filter is ANDed onto any CallalorShYn filter, so if both are set with
			// different values no row matches.
			if(CallalorYn!=null && CallalorYn.Length>0)
			{
				Where=Where+" And CallalorYn='"+CallalorYn.Replace("'","''")+"'";
			}
			
			if(Lbs !=null && Lbs.Length>0)
			{
				// The subcategory id is parsed as a number, so a non-numeric CallalorLb becomes
				// whatever AldaRaGetNum returns rather than text in the SQL.
				Where=Where+" And CallalorLb="+AldaRaSub.AldaRaFun.AldaRaGetNum(Lbs);
			}

			if(CallalorAllCs=="0")
			{
				strNewSql="select count(a.CallalorId) from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr a,"+ TalraRa.AllVar.SjkQz() +"CallalorWzlm b"+Where;
			}
			else
			{
				strNewSql="select count(CallalorId) from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr"+Where;
			}
			
			iCountRecord=FennoNor.AldaRaData.CountCmd(strNewSql);
			// Integer division gives the page count: 45 rows give 44/20+1 = 3 pages, 40 rows give
			// 39/20+1 = 2, and 0 rows give -1/20+1 = 1 because C# truncates toward zero.
			totalPages=(iCountRecord-1)/numPerPage+1;
			// Clamping to the last page means a stale or oversized PageNow still shows real rows.
			if(ipageNow>totalPages)
			{
				ipageNow=totalPages;
			}
			// Page 1 takes the top 20 by CallalorSj descending; later pages skip the first
			// (page-1)*20 ids in the same order. For page 3 the subquery excludes 40 ids and the
			// outer query takes the next 20. The column order matters because the row loop reads
			// indexes 0 to 10 by position.
			if(CallalorAllCs=="0")
			{
				if(ipageNow<2)
				{
					strNewSql="select top "+numPerPage+"  a.CallalorId,a.CallalorMc,a.CallalorSj,a.CallalorYn,a.CallalorGd,a.CallalorTj,a.CallalorSp,a.CallalorTt,a.CallalorTp,a.CallalorJssj,a.CallalorSl,a.CallalorPl,a.CallalorYh from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr a,"+ TalraRa.AllVar.SjkQz() +"CallalorWzlm b"+Where+" order by  a.CallalorSj Desc";
				}
				else
				{
					strNewSql="select top "+numPerPage+"  a.CallalorId,a.CallalorMc,a.CallalorSj,a.CallalorYn,a.CallalorGd,a.CallalorTj,a.CallalorSp,a.CallalorTt,a.CallalorTp,a.CallalorJssj,a.CallalorSl,a.CallalorPl,a.CallalorYh from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr a,"+ TalraRa.AllVar.SjkQz() +"CallalorWzlm b"+Where+" And a.CallalorId Not In(select top "+(ipageNow-1)*numPerPage+"  a.CallalorId from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr a,"+ TalraRa.AllVar.SjkQz() +"CallalorWzlm b "+Where+" order by  a.CallalorSj Desc) order by  a.CallalorSj Desc";
				}
			}
			else
			{
				if(ipageNow<2)
				{
					strNewSql="select top "+numPerPage+" CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorSp,CallalorTt,CallalorTp,CallalorJssj,CallalorSl,CallalorPl,CallalorYh from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr"+Where+" order by  CallalorSj Desc";
				}
				else
				{
					strNewSql="select top "+numPerPage+" CallalorId,CallalorMc,CallalorSj,CallalorYn,CallalorGd,CallalorTj,CallalorSp,CallalorTt,CallalorTp,CallalorJssj,CallalorSl,CallalorPl,CallalorYh from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr"+Where+" And CallalorId Not In(select top "+(ipageNow-1)*numPerPage+" CallalorId from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLr "+Where+" order by  CallalorSj Desc) order by  CallalorSj Desc";
				}
			}
			// The form header row gives the column order: id, sort value, title, picture, intro
			// field, time or video, and actions.
			sb.Append("<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n");
			sb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
			sb.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
			sb.Append("<td width=50><b class='white'>"+allxm.Bh+"</b></td>\n");
			sb.Append("<td width=50><b class='white'>"+allxm.Px+"</b></td>\n");
			sb.Append("<td width=\"200\" align='center'><b class='white'>"+allxm.Btmc+"</b></td>\n");
			sb.Append("<td width=\"80\" align='center'><b class='white'></b></td>\n");
			sb.Append("<td width=\"100\" align='center'><b class='white'>"+allxm.Dqsj+"</b></td>\n");
			sb.Append("<td width=\"200\" align='center'><b class='white'>"+allxm.Fbsj+"</b></td>\n");
			sb.Append("<td height=\"30\" align='center'><b class='white'>"+allxm.Gl+"</b></td>\n");
			sb.Append("</tr>\n");
			// The page's rows are loaded in one call; the finally block disposes the table even if
			// building the markup throws.
			DataTable RsNews=FennoNor.AldaRaData.GetDataTable( strNewSql) ;
			try
			{
				foreach(DataRow rsNewsRow in RsNews.Rows)
				{
					// iDelerecord numbers each row from 1, so the checkboxes are
					// CallalorDoRecord1..N, and N is passed to the select scripts and to the
					// CallalorCount hidden field.
					iDelerecord +=1;
					Recordid=rsNewsRow[0].ToString();
					Recordtitle=rsNewsRow[1].ToString();
					Recordtime=rsNewsRow[2].ToString();
					RecordDoDr=rsNewsRow[3].ToString();
					RecordGD=rsNewsRow[4].ToString();
					RecordTj=rsNewsRow[5].ToString();
					RecordRelease=rsNewsRow[6].ToString();
					RecordTt=rsNewsRow[7].ToString();
					RecordTitlePic=rsNewsRow[8].ToString();
					RecordIntro =rsNewsRow[9].ToString();
					getRecordPl =rsNewsRow["CallalorPl"].ToString();
					RecordAutGly =rsNewsRow["CallalorYh"].ToString();
					
					//允许修改排序
					if(result1.Length<1)
					{
						// result1 collects the names of the sort inputs, for example "Px12,Px15",
						// and is posted as PxAddHidn so the sort action knows which fields to
						// read.
						result1="Px"+Recordid;
					}
					else
					{
						result1=result1+",Px"+Recordid;
					}
					sb.Append("<tr><td width=\"10\"></td>\n");
					sb.Append("<td align='center'>\n"+Recordid+"</td>\n");
					// Each sort box is named Px plus the record id and prefilled with its current
					// CallalorPl value.
					sb.Append("<td align='center'>\n<input type=\"text\" value=\""+getRecordPl+"\" style=\"width:30px;\" name=\"Px"+Recordid+"\"></td>\n");
					// The title goes through AldaRaReplaceHtml, and column 10 (CallalorSl) is
					// shown as the number of participants.
					sb.Append("<td align='left'><label for=\"a"+Recordid+"\"><input type=checkbox name='CallalorDoRecord"+iDelerecord+"' value='"+Recordid+"' id=\"a"+Recordid+"\" style='Border:0px;'>\n"+AldaRaSub.AldaRaFun.AldaRaReplaceHtml(Recordtitle)+"("+rsNewsRow[10].ToString() + "人参与)</label></td>\n");
					sb.Append("<td>");
					// A picture path counts as present only when it is longer than 7 characters
					// after trimming. The onload script caps the thumbnail at 80 by 80, and a
					// confirm-guarded link to remove the picture follows it.
					if(RecordTitlePic.Trim().Length>7)
					{
						sb.Append("<img src='"+BeltedorUpWj.UpWj_Djml+RecordTitlePic+"' onload=\"if(this.width>80){this.width=80;}if(this.height>80){this.height=80;}\" /><br>");
						sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc,AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref) + "&CallalorDalvobex=add&CallalorType=qctp&CallalorId=" + Recordid,"",TalraRa.BeltedorSetTs.Tsxx_Qdqcbjhtpsc));
					}
					sb.Append("</td>\n");

					sb.Append("<td>");
					sb.Append(RecordIntro);
					sb.Append("</td>\n");//投票时间

					sb.Append("<td align='center' style='word-break: break-all; overflow:hidden;'>\n");

					// Videos use the same longer-than-7 test on CallalorSp and play from the same
					// upload folder as pictures.
					if(RecordRelease.Length >7)
					{
						sb.Append("<video width='120' height='70' controls='controls'><source src='" + BeltedorUpWj.UpWj_Djml + RecordRelease + "' type='video/mp4'></video>\n<br>\n");
					}
					sb.Append(Recordtime);
					sb.Append("</td>\n");

					sb.Append("<td height=\"30\" align='center'>\n");
					// The vote-settings and vote-result links are built on the session's admin
					// href and appear for every row, whatever the permissions.
					sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(allxm.Sjpz,AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar. AdminHref)+"&CallalorDalvobex=vote&CallalorVoteId="+Recordid,"anblue","auto",""));
					sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(allxm.Tpjg,AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar. AdminHref)+"&CallalorDalvobex=result&CallalorVoteId="+Recordid,"anblue","auto",""));
					// When either control flag is on, the approval workflow applies. Admins above
					// level 1 get edit links only on records they authored, matched by trimmed
					// name against CallalorYh, and a no-permission marker on all others. Lower
					// levels get the full audit controls.
					if((getctgl.CallalorHdhzdshysh)||(getctgl.CallalorHdhxzzhfw))
					{
						if(FunGetAdminQx> 1) //会员不能操作
						{
							if(AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminName).Trim()==RecordAutGly.Trim())
							{
								// RecordDoDr holds CallalorYn: "y" approved, "n" pending (adds an
								// inert "#" marker), "d" sent back (adds a resubmit link); any
								// other value adds no links here.
								switch(RecordDoDr)
								{
									case "y":
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anblue","auto",""));
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图",urllx+"&CallalorDalvobex=add&CallalorType=xgtp&CallalorId="+Recordid,"anblue","auto",""));
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图",urllx+"&CallalorDalvobex=add&CallalorType=cjtp&CallalorId="+Recordid,"anblue","auto",""));
										break;
									case "n":
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Ds,"#","anonered","auto",""));
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anblue","auto",""));
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图",urllx+"&CallalorDalvobex=add&CallalorType=xgtp&CallalorId="+Recordid,"anblue","auto",""));
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图",urllx+"&CallalorDalvobex=add&CallalorType=cjtp&CallalorId="+Recordid,"anblue","auto",""));
										break;
									case "d":
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("已打回，修改提交",urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anonered","auto",""));
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anblue","auto",""));
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图",urllx+"&CallalorDalvobex=add&CallalorType=xgtp&CallalorId="+Recordid,"anblue","auto",""));
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图",urllx+"&CallalorDalvobex=add&CallalorType=cjtp&CallalorId="+Recordid,"anblue","auto",""));
										break;
									default:
										break;

								}
							}
							else
							{
								sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(allxm.Wqxzz,"#","anonered","auto",""));
							}
						}
						else
						{
							// Approved records get toggle links for the GD, Tj and Tt flags, each
							// shown as the red cancel variant when the flag is already "y".
							// Pending records get approve and reject links that go to
							// Auditing.aspx instead of urllx.
							switch(RecordDoDr)
							{
								case "y":
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anblue","auto",""));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图",urllx+"&CallalorDalvobex=add&CallalorType=xgtp&CallalorId="+Recordid,"anblue","auto",""));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图",urllx+"&CallalorDalvobex=add&CallalorType=cjtp&CallalorId="+Recordid,"anblue","auto",""));
									if(RecordGD=="y")
									{
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxGd,urllx+"&CallalorDalvobex=glq&CallalorType=gdcz&CallalorId="+Recordid,"anonered",TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
									}
									else
									{
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Gd,urllx+"&CallalorDalvobex=glq&CallalorType=gdcz&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetTs.Tsxx_Qdgdcxx));
									}
									if(RecordTj=="y")
									{
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxTui,urllx+"&CallalorDalvobex=glq&CallalorType=tjcz&CallalorId="+Recordid,"anonered",TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
									}
									else
									{
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tui,urllx+"&CallalorDalvobex=glq&CallalorType=tjcz&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetTs.Tsxx_Qdtjcxx));
									}
									if(RecordTt=="y")
									{
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Xt,urllx+"&CallalorDalvobex=glq&CallalorType=ttcz&CallalorId="+Recordid,"anonered",TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm));
									}
									else
									{
										sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tt,urllx+"&CallalorDalvobex=glq&CallalorType=ttcz&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm));
									}
									break;
								case "n":
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh,"Auditing.aspx?CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anonered",BeltedorTs.Qdshtg));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Dh,"Auditing.aspx?CallalorDalvobex=shen&CallalorType=d&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetAn.An_Dh+"？"));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anblue","auto",""));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图",urllx+"&CallalorDalvobex=add&CallalorType=xgtp&CallalorId="+Recordid,"anblue","auto",""));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图",urllx+"&CallalorDalvobex=add&CallalorType=cjtp&CallalorId="+Recordid,"anblue","auto",""));
									break;
								case "d":
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("已打回，等待提交","#","anonered","auto",""));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anblue","auto",""));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图",urllx+"&CallalorDalvobex=add&CallalorType=xgtp&CallalorId="+Recordid,"anblue","auto",""));
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图",urllx+"&CallalorDalvobex=add&CallalorType=cjtp&CallalorId="+Recordid,"anblue","auto",""));
									break;
								default:
									break;
							}
							// The delete link, guarded by a confirm message, is added whatever the
							// record's state in this branch.
							sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc,urllx+"&CallalorDalvobex=glq&CallalorType=scwz&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetTs.Tsxx_Qdsccjl));
						}

					}
					else
					{
						// Without the workflow flags, every record gets the edit and
						// picture-upload links first, then links chosen by its state.
						sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Xg,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anblue","auto",""));
						sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("直接传图",urllx+"&CallalorDalvobex=add&CallalorType=xgtp&CallalorId="+Recordid,"anblue","auto",""));
						sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss("载减传图",urllx+"&CallalorDalvobex=add&CallalorType=cjtp&CallalorId="+Recordid,"anblue","auto",""));
						switch(RecordDoDr)
						{
							case "y":
								if(RecordGD=="y")
								{
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxGd,urllx+"&CallalorDalvobex=glq&CallalorType=gdcz&CallalorId="+Recordid,"anonered",TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdgdzs));
								}
								else
								{
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Gd,urllx+"&CallalorDalvobex=glq&CallalorType=gdcz&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetTs.Tsxx_Qdgdcxx));
								}
								if(RecordTj=="y")
								{
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_QxTui,urllx+"&CallalorDalvobex=glq&CallalorType=tjcz&CallalorId="+Recordid,"anonered",TalraRa.BeltedorSetTs.Tsxx_Qdqxcxxdtjzs));
								}
								else
								{
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tui,urllx+"&CallalorDalvobex=glq&CallalorType=tjcz&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetTs.Tsxx_Qdtjcxx));
								}
								if(RecordTt=="y")
								{
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Xt,urllx+"&CallalorDalvobex=glq&CallalorType=ttcz&CallalorId="+Recordid,"anonered",TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm));
								}
								else
								{
									sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tt,urllx+"&CallalorDalvobex=glq&CallalorType=ttcz&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetTs.Tsxx_Qdxgcxm));
								}
								break;
							// Pending records can be approved, rejected with shen type d, or
							// returned with shen type t; records in state "d" or "t" can only be
							// approved again.
							case "n":
								sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anonered",BeltedorTs.Qdshtg));
								sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Dh,urllx+"&CallalorDalvobex=shen&CallalorType=d&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetAn.An_Dh+"？"));
								sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Tuig,urllx+"&CallalorDalvobex=shen&CallalorType=t&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetAn.An_Tuig+"？"));
								break;
							case "d":
								sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anonered",BeltedorTs.Qdshtg));
								break;
							case "t":
								sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sh,urllx+"&CallalorDalvobex=add&CallalorType=scgt&CallalorId="+Recordid,"anonered",BeltedorTs.Qdshtg));
								break;
							default:
								break;
						}
						// The video link depends on the global SysControlVideo switch, not on the
						// record.
						if(TalraRa.AllVar.SysControlVideo=="y")
						{
							sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Sp,urllx+"&CallalorDalvobex=add&CallalorType=xgsp&CallalorId="+Recordid,"anblue","auto",""));
						}
						sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx(TalraRa.BeltedorSetAn.An_Sc,urllx+"&CallalorDalvobex=glq&CallalorType=scwz&CallalorId="+Recordid,"anblue",TalraRa.BeltedorSetTs.Tsxx_Qdsccjl));
					}
					// These links are appended to every row after the permission branches: video,
					// file management on the admin href, photo gallery, more media, and the
					// preview built by HdhHtyl from "did|" plus the id.
					sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(allxm.Xgsp,urllx+"&CallalorDalvobex=add&CallalorType=xgsp&CallalorId="+Recordid,"anblue","auto",""));

					sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(allxm.Glwj,AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.AdminHref)+"&CallalorDalvobex=add&CallalorType=xzwj&CallalorId="+Recordid,"anblue","auto",""));
					sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(allxm.Yjgl,urllx+"&CallalorDalvobex=photo&CallalorIdh="+Recordid,"anblue","auto",""));
					sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(TalraRa.BeltedorSetAn.An_Dmt,urllx+"&CallalorDalvobex=more&CallalorId="+Recordid,"anblue","auto",""));
					sb.Append(HdhAdminMain.HdhHtyl("did|" + Recordid,"anonered"));
					sb.Append("</td>\n");
					sb.Append("</tr>\n");
				}
				RsNews.Dispose();
			}
			finally
			{
				if (RsNews != null)
					((IDisposable)RsNews).Dispose();
			}
			sb.Append("</table>\n");
			strNewSql="";
			sb.Append("<div class='CallalorNoBorder'>\n");
			// The three select scripts receive the row count so they can walk CallalorDoRecord1
			// through CallalorDoRecordN.
			sb.Append("<input type=button value='"+ TalraRa.BeltedorSetAn.An_Qbxz +"' onClick='CallalorCheckDoAll(" + iDelerecord + ")' class=\"antjk\">" +
				"<input type=button value='"+ TalraRa.BeltedorSetAn.An_Qbbx +"' onClick='UnCallalorCheckDoAll(" + iDelerecord + ")' class=\"antjk\">" +
				"<input type=button value='"+ TalraRa.BeltedorSetAn.An_Xzzh +"' onClick='CallalorSwitchAll(" + iDelerecord + ")' class=\"antjk\">\n");
			// The current subcategory and category parameter are posted back attribute-encoded so
			// the batch action returns to the same list.
			sb.Append("<input type=hidden name=CallalorZlb value='"+HttpUtility.HtmlAttributeEncode(Recordlbs)+"'>" +
					"<input type=hidden name=CallalorAllCs value='"+HttpUtility.HtmlAttributeEncode(CallalorAllCs)+"'>\n");
			sb.Append("<input type=hidden name=CallalorCount value='"+ iDelerecord + "'>" +
				"<b style='color:#ff0000;'>"+ TalraRa.BeltedorSetTs.Tsxx_Xzndcz +"：</b>" +
				"\n");
			// The move-to choice is rendered only when this module has at least one category; it
			// is then the pre-checked radio.
			strNewSql="select Count(CallalorId) from "+ TalraRa.AllVar.SjkQz() +"CallalorWzlm " +
				" where CallalorMs='" + CallalorHdhMsCs + "'";
			if(FennoNor.AldaRaData.CountCmd(strNewSql)>0)
			{
				sb.Append("<input type=radio name=DoChoice value='moveto' checked style='Border:0px;'>"+allxm.Zyd+
						"<select name=CallalorMoveToInput size=1><Option Value='0'>--"+allxm.Qxz+"--</Option>\n");
				// Categories are listed by CallalorLb and then CallalorPl. Each category option
				// has its id as value, and each of its subcategories follows as an indented option
				// valued "categoryId|subcategoryId".
				strNewSql="select CallalorId,CallalorMc" +
					" from "+ TalraRa.AllVar.SjkQz() +"CallalorWzlm " +
					" where CallalorMs='" + CallalorHdhMsCs + "'" +
					" order by CallalorLb asc, CallalorPl asc";
				DataTable rsNewsTable=FennoNor.AldaRaData.GetDataTable( strNewSql);
				try
				{
					foreach(DataRow rsNewsRow in rsNewsTable.Rows)
					{
						Recordid=rsNewsRow[0].ToString();
						Recordtitle=rsNewsRow[1].ToString();

						sb.Append("<option value='"+Recordid+"'>\n"+Recordtitle+"</option>\n");
						strNewSql = "select CallalorId,CallalorMc"
							+" from "+ TalraRa.AllVar.SjkQz() +"CallalorWzLb "
							+" where CallalorDlb=" +  Recordid + " order by CallalorPl asc";
						// One extra query runs per category to fetch its subcategories, each table
						// disposed in its own finally block.
						DataTable rsNewsxTable=FennoNor.AldaRaData.GetDataTable( strNewSql);
						try
						{
							foreach(DataRow rsNewsxRow in rsNewsxTable.Rows)
							{
								Recordxid=rsNewsxRow[0].ToString();
								Recordxzd=rsNewsxRow[1].ToString();

								sb.Append("<option value='"+Recordid+"|"+Recordxid+"'>\n&nbsp;&nbsp;|__"+Recordxzd+"</option>\n");
							}
							rsNewsxTable.Dispose();
						}
						finally
						{
							if (rsNewsxTable != null)
								((IDisposable)rsNewsxTable).Dispose();
						}
					}
				}
				finally
				{
					if (rsNewsTable != null)
						((IDisposable)rsNewsTable).Dispose();
				}
				sb.Append("</select>\n");
			}
			// Delete and sort are the other batch choices; all of them post with CallalorDalvobex
			// set to donfordoallchoice.
			sb.Append("<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>"+ TalraRa.BeltedorSetAn.An_Sc + "" +
					"<input type=radio name=DoChoice value='sortnow' style='Border:0px;'>" + TalraRa.BeltedorSetAn.An_Pxxg +
					"<input type=hidden name=CallalorDalvobex value='donfordoallchoice'>\n");
			sb.Append("<input type=hidden name=PxAddHidn value='"+result1+"'>\n");
			// The submit button runs checkclick with a confirm message before the form is sent.
			sb.Append("<input type=submit value='" + TalraRa.BeltedorSetAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('"+ TalraRa.BeltedorSetTs.Tsxx_Qdczcl +"');\">\n");
			sb.Append("</div>\n");
			sb.Append("</form>\n");
			// The pager gets the total count, page size, the clamped current page and UrlCs, so
			// its links keep the filters but reset nothing else.
			sb.Append(BeltedorGetFun.FunGetPage(iCountRecord,numPerPage,ipageNow,UrlCs));
			return sb.ToString();
		}
	}
}
