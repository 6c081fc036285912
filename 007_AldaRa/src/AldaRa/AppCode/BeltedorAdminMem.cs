/*
 * Renders three admin screens for members as HTML strings. hyzkpcss reads a member stylesheet, for
 * mobile or desktop, from the site folder stored in the database. It shows that stylesheet in an
 * editable form and, when the form is posted back with CallalorSubmit 'dok', writes the submitted
 * text to the same file. hyzkpmxx and hyhdpmxx each list up to 100 members of the category group
 * named by the 'donforhylb' setting, with the sum and count of their status-5, type-2 orders and a
 * running rank. Their SQL is built as text and switches between SQL Server and Access syntax on
 * BeltedorGetAcsOrSql.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Text;
using System.Web.Services;
using System.Security.Cryptography;

using Newtonsoft.Json;
using Aspose.Cells;
using TalraRa;
using FennoNor;
using AldaRaSub;

namespace AldaRa.AppCode
{
    public partial class HdhAdminMem
	{
        /// <summary>
        /// 皮肤样式文件
        /// </summary>
		public string hyzkpcss(string CallalorKenbest,string CallalorType)
		{
			string CallalorWhere="";
			string CallalorHtml="";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
			string CallalorSubmit="";
			string DGetLx="";
			string CallalorYm="";
       		// These two request values drive the round trip. The form rendered below posts
       		// CallalorSubmit 'dok' and echoes DGetLx back, so the save request targets the same
       		// file that was displayed.
       		CallalorSubmit=AldaRaFun.AldaRaRequest("CallalorSubmit");
			DGetLx= AldaRaFun.AldaRaRequest("DGetLx");
            CallalorYm="";
            // The stylesheet path is built from the CallalorSsml folder of the row marked
            // CallalorWxUser='y', so both files live under that folder.
            CallalorWhere = "select CallalorSsml from " + TalraRa.AllVar.SjkQz() + "CallalorBeltedor where CallalorWxUser='y'";
			// Only 's' selects the mobile stylesheet. Any other value, including an empty one,
			// falls to the desktop file and is reset to 'p', so the hidden field always posts one
			// of the two known values.
			if (DGetLx=="s")
			{
				//手机用户
				CallalorYm=AldaRaData.GetFieldValue(CallalorWhere, "CallalorSsml") +"m/images/css.css";
			}
			else
			{
				DGetLx="p";
				CallalorYm=AldaRaData.GetFieldValue(CallalorWhere, "CallalorSsml")+"member/images/hdhcss.css";
			}
            switch (CallalorSubmit)
			{
				case "dok":
					// Called at the start of the save branch, before the posted text is read or
					// the file is written.
					HdhAdminMain.AdminIsDemo();
					CallalorHtml=AldaRaSub.AldaRaFun.AldaRaRequest("BeltedorGetLr");
					// Content of 50 characters or fewer after trimming is not written, so an empty
					// or nearly empty textarea leaves the file unchanged. The success message
					// below is still shown in that case.
					if(CallalorHtml.Trim().Length>50)
					{HdhGetSub.DoCreateTxtFile(CallalorYm,CallalorHtml);}
					// Nothing is appended to sb in this branch, so the method returns an empty
					// string after the message call.
					AldaRaSub.AldaRaFun.FunTsxx("修改成功！","?CallalorKenbest=mem&CallalorType=pccss");
                    break;
                default:
                    // The current file content is HTML-encoded into the textarea, so characters
                    // such as < and & in the CSS are shown literally and come back unchanged on
                    // submit.
                    CallalorHtml = TalraRa.AldaRaGetSub.GetFileContent(CallalorYm);
                    sb.Append("<table border=0 width=100% cellapdding=5 class=\"lb\" cellspacing=0>\n");
					sb.Append("<tr><td width='10'></td><td align=\"left\" ><b class=\"bigbt\">\n");
					sb.Append("样式文件修改（修改之前请在本地做备份，以便恢复）");
					sb.Append("</b></td></tr>\n");
					sb.Append("<form action='hdhadmin.aspx?admin=ok' method='post'>\n");
					sb.Append("<tr ><td></td>\n");
					sb.Append("<td><textarea name='BeltedorGetLr' style='width:96%;height:300px;margin:10px 2%;'>"+HttpUtility.HtmlEncode(CallalorHtml)+"</textarea></td>\n");
					sb.Append("</tr>\n");
					// The button runs clickcheck with a confirmation prompt before the form is
					// posted.
					sb.Append("<tr><td></td><td>" + TalraRa.HdhStruct.BtnSubList("提交修改", "提交修改", "submit\" onclick=\"clickcheck('确定修改？在修改之前请备份，修改一无法恢复！');", "an", "") + "</td><td></td>");
					// CallalorKenbest and CallalorType are echoed so the post reaches this same
					// admin screen. CallalorSubmit 'dok' then selects the save branch, and DGetLx
					// selects the same file.
					sb.Append(HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest) + HdhStruct.BtnSubHide("CallalorType", CallalorType));
					sb.Append(HdhStruct.BtnSubHide("CallalorSubmit", "dok") + HdhStruct.BtnSubHide("DGetLx", DGetLx));
					sb.Append("</form>");
					sb.Append("</table>");
                    break;
            }
            return sb.ToString();
		}

		/// <summary>
		/// Returns an HTML table that ranks members by donated amount. Neither parameter is used in
		/// the body.
		/// </summary>
		public string hyzkpmxx(string CallalorKenbest,string CallalorType)
		{
			//CallalorO 会员名称
			//CallalorZk 捐款总金额
			//CallalorCs 捐款次数
            string CallalorWhere = "";
			string CallalorLBId="0";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
			string CallalorZk="";
			string CallalorO="";
			string CallalorCs="";
			string CallalorXm="";
			int CallalorPm=1;
            //查询会员类别！
            CallalorWhere="select CallalorId from "+TalraRa.AllVar.SjkQz()+"CallalorXtsz where CallalorDh='donforhylb'";
            // The id found here replaces the initial '0' and is concatenated unquoted into the
            // member filter as CallalorLb.
            CallalorLBId= AldaRaData.GetFieldValue(CallalorWhere, "CallalorId");
            //生成表头
            sb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
			sb.Append("<tr class='bjsls'><td width=10></td>\n");
			sb.Append("<td width=\"220\" align='center'><b class='white'>会员名称【姓名】</b></td>\n");
			sb.Append("<td width=\"60\" align='center'><b class='white'>捐款总金额</b></td>\n");
			sb.Append("<td width=\"60\" align='center'><b class='white'>捐款次数</b></td>\n");
			sb.Append("<td width=\"60\" align='center'><b class='white'>排名</b></td>\n");
			sb.Append("</tr>\n");
            CallalorWhere="select top 100 CallalorYh,CallalorXm,";
			// BeltedorGetAcsOrSql returns "1" for the SQL Server syntax (isnull with two
			// arguments); the other branch builds the same query with Access functions (iif and
			// one-argument isnull).
			if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
			{
				CallalorWhere = CallalorWhere + "(select Sum(isnull(CallalorDdje,0))";
			}
			else
			{
				CallalorWhere = CallalorWhere + "(select sum(iif(isnull(CallalorDdje),0,CallalorDdje))";
			}
			// Each member's total sums CallalorDdje over that member's orders
			// (b.CallalorUid=a.CallalorId) that have CallalorDdzt 5 and CallalorDdlx 2. For a
			// member with no such orders the subquery sum is NULL.
			CallalorWhere = CallalorWhere + " from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorDdlx=" + 2 + ") as CallalorZk,(select ";
			if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
			{
				// Count over a non-null expression counts every matching order row, including rows
				// whose amount is NULL.
				CallalorWhere = CallalorWhere + " Count(isnull(CallalorDdje,0))";
			}
			else
			{
				CallalorWhere = CallalorWhere + " Count(iif(CallalorDdje=null,CallalorDdje,0))";
			}
			// Only members whose category belongs to the group found above and has CallalorZdYn
			// '0' are listed; if that setting row is missing, CallalorLBId is whatever
			// GetFieldValue returns for no row.
			CallalorWhere = CallalorWhere + " from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorDdlx="+2+") as CallalorCs from " + TalraRa.AllVar.SjkQz() + "CallalorHysj a where CallalorHylb in (select CallalorId from "+TalraRa.AllVar.SjkQz()+"CallalorXtsz where CallalorLb="+CallalorLBId+" and CallalorZdYn='0' )";
            if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
			{
				// Rows are ordered by total only on SQL Server. The Access branch orders by
				// CallalorId descending, so there top 100 takes the highest ids and the rank
				// column follows id order.
				CallalorWhere = CallalorWhere + " Order by CallalorZk desc";
			}
			else
			{
				CallalorWhere = CallalorWhere + " Order by CallalorId desc";
			}
			DataTable model = AldaRaData.GetDataTable(CallalorWhere);
			using (model)
			{
				foreach (DataRow dr in model.Rows)
				{
					CallalorO = dr["CallalorYh"].ToString();
					CallalorXm = dr["CallalorXm"].ToString();
					// A NULL total turns into an empty string through ToString, and that string is
					// passed to AldaRaGetDoubleAll for conversion before display.
					CallalorZk = AldaRaFun.AldaRaGetDoubleAll(dr["CallalorZk"].ToString()).ToString();
					CallalorCs = AldaRaFun.AldaRaGetDoubleAll(dr["CallalorCs"].ToString()).ToString();
					sb.Append("<tr><td></td>\n");
					// Member name and real name are HTML-encoded. The numeric cells are output as
					// they come from the conversion above.
					sb.Append("<td align='center'>"+HttpUtility.HtmlEncode(CallalorO)+"【"+HttpUtility.HtmlEncode(CallalorXm)+"】</td>\n");
					sb.Append("<td align='center'>"+CallalorZk+"</td>\n");
					sb.Append("<td align='center'>"+CallalorCs+"</td>\n");
					sb.Append("<td align='center'>"+CallalorPm.ToString()+"</td>\n");
					sb.Append("</tr>\n");
					// Rank is simply the row position (1, 2, 3, ...), so equal totals still
					// receive different ranks.
					CallalorPm += 1;
				}
			}
			sb.Append("</table>\n");
            return sb.ToString();
		}

		/// <summary>
		/// Builds the same query and layout as hyzkpmxx, with the same CallalorDdlx 2 and status 5
		/// filter, so the figures match that ranking. Only the column headings differ: they name
		/// activity totals and counts.
		/// </summary>
		public string hyhdpmxx(string CallalorKenbest,string CallalorType)
		{
			//CallalorO 会员名称
			//CallalorZk 捐款总金额
			//CallalorCs 捐款次数
            string CallalorWhere = "";
			string CallalorLBId="0";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
			string CallalorZk="";
			string CallalorO="";
			string CallalorCs="";
			string CallalorXm="";
			int CallalorPm=1;
            //查询会员类别！
            CallalorWhere="select CallalorId from "+TalraRa.AllVar.SjkQz()+"CallalorXtsz where CallalorDh='donforhylb'";
            CallalorLBId= AldaRaData.GetFieldValue(CallalorWhere, "CallalorId");
            //生成表头
            sb.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
			sb.Append("<tr class='bjsls'><td width=10></td>\n");
			sb.Append("<td width=\"220\" align='center'><b class='white'>会员名称【姓名】</b></td>\n");
			sb.Append("<td width=\"60\" align='center'><b class='white'>活动总金额</b></td>\n");
			sb.Append("<td width=\"60\" align='center'><b class='white'>活动次数</b></td>\n");
			sb.Append("<td width=\"60\" align='center'><b class='white'>排名</b></td>\n");
			sb.Append("</tr>\n");
            CallalorWhere="select top 100 CallalorYh,CallalorXm,";
			if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
			{
				CallalorWhere = CallalorWhere + "(select Sum(isnull(CallalorDdje,0))";
			}
			else
			{
				CallalorWhere = CallalorWhere + "(select sum(iif(isnull(CallalorDdje),0,CallalorDdje))";
			}
			// The order filter matches the donation ranking, and the literal type 2 is the only
			// thing that decides which orders are counted.
			CallalorWhere = CallalorWhere + " from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorDdlx=" + 2 + ") as CallalorZk,(select ";
			if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
			{
				CallalorWhere = CallalorWhere + " Count(isnull(CallalorDdje,0))";
			}
			else
			{
				CallalorWhere = CallalorWhere + " Count(iif(CallalorDdje=null,CallalorDdje,0))";
			}
			// Same member filter as in hyzkpmxx: the group comes from the 'donforhylb' setting and
			// only categories with CallalorZdYn '0' are included.
			CallalorWhere = CallalorWhere + " from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl b where b.CallalorUid=a.CallalorId and b.CallalorDdzt=5 and CallalorDdlx="+2+") as CallalorCs from " + TalraRa.AllVar.SjkQz() + "CallalorHysj a where CallalorHylb in (select CallalorId from "+TalraRa.AllVar.SjkQz()+"CallalorXtsz where CallalorLb="+CallalorLBId+" and CallalorZdYn='0' )";
            if (BeltedorSqlAcsFun.BeltedorGetAcsOrSql() == "1")
			{
				// As in hyzkpmxx, ordering by total applies only to SQL Server, while Access
				// orders by CallalorId descending.
				CallalorWhere = CallalorWhere + " Order by CallalorZk desc";
			}
			else
			{
				CallalorWhere = CallalorWhere + " Order by CallalorId desc";
			}
			DataTable model = AldaRaData.GetDataTable(CallalorWhere);
			using (model)
			{
				foreach (DataRow dr in model.Rows)
				{
					CallalorO = dr["CallalorYh"].ToString();
					CallalorXm = dr["CallalorXm"].ToString();
					CallalorZk = AldaRaFun.AldaRaGetDoubleAll(dr["CallalorZk"].ToString()).ToString();
					// Converted the same way as in hyzkpmxx, so a member with no matching orders
					// shows whatever AldaRaGetDoubleAll returns for an empty string.
					CallalorCs = AldaRaFun.AldaRaGetDoubleAll(dr["CallalorCs"].ToString()).ToString();
					sb.Append("<tr><td></td>\n");
					sb.Append("<td align='center'>"+HttpUtility.HtmlEncode(CallalorO)+"【"+HttpUtility.HtmlEncode(CallalorXm)+"】</td>\n");
					sb.Append("<td align='center'>"+CallalorZk+"</td>\n");
					sb.Append("<td align='center'>"+CallalorCs+"</td>\n");
					sb.Append("<td align='center'>"+CallalorPm.ToString()+"</td>\n");
					sb.Append("</tr>\n");
					// Rank goes up by one per row starting at 1, with no handling of ties.
					CallalorPm += 1;
				}
			}
			sb.Append("</table>\n");
            return sb.ToString();
		}

    }
}
