/*
 * Builds the HTML for a member's note pages and handles sending and deleting notes stored in the
 * CallalorLyzt table. HdhDnInfo and HdhSjInfo follow the same flow: a tab bar, then a mode switch
 * that shows a compose form, runs the send or delete handler, or lists a page of received or sent
 * notes. The compose form posts CallalorType=sendok with CallalorXm and CallalorLr, so a submitted
 * note reaches HdhInfoSendOk on the next request. Listing received notes also marks every shown
 * row as read. All table names are prefixed with AllVar.SjkQz().
 */
using System; 
using System.Data; 
using System.Text;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;
using TalraRa.HdhModel;
using TalraRa.PrivaNix;

namespace TorleLor.Model
{
/// <summary>
/// my  notes  留言纸条
/// </summary>
public class FentaToNotes
{

#region HdhDnInfo
/// <summary>
/// my  notes
/// </summary>
public static string HdhDnInfo(GetHdh Gh,HdhEnGlobalRequset Hegr, HdhEnCallalorHysj HeHysj)
{	
	string CallalorKenbest=Hegr.CallalorKenbest;
	string CallalorHref=Hegr.CallalorHref;
	// Here the mode comes from Hegr, while HdhSjInfo reads CallalorType straight from the request.
	string CallalorType=Hegr.CallalorType;

	string sql,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr,CallalorDelId,CallalorFslx;
	StringBuilder sb=new StringBuilder();

	
	sb.Append("<div class=\"ztk\">\n");

	sb.Append("<div class=\"tm\"><span>\n");
	// Exactly one of the three tabs gets xan_blue: write mode wins first, then the sent view
	// (CallalorFslx=m), otherwise the inbox.
	if(CallalorType=="write")
	{	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"我的纸条",CallalorHref,"xan_huise","auto",""));	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"发纸条",CallalorHref+"&CallalorType=write","xan_blue","auto",""));
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"已发送",CallalorHref+"&CallalorFslx=m","xan_huise","auto",""));
	}else if(AldaRaFun.AldaRaRequest("CallalorFslx")=="m")
	{	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"我的纸条",CallalorHref,"xan_huise","auto",""));	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"发纸条",CallalorHref+"&CallalorType=write","xan_huise","auto",""));
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"已发送",CallalorHref+"&CallalorFslx=m","xan_blue","auto",""));
	}else
	{	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"我的纸条",CallalorHref,"xan_blue","auto",""));	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"发纸条",CallalorHref+"&CallalorType=write","xan_huise","auto",""));
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"已发送",CallalorHref+"&CallalorFslx=m","xan_huise","auto",""));
	}
	
	sb.Append("</span></div>\n");

// The sendok and del cases append nothing to sb, so their output is only the tab bar and the
// closing wrapper div.
switch(CallalorType)
{   
    case "sendok":
        HdhInfoSendOk(CallalorHref);
        break;
     case "del":
        HdhInfoDeleteOk(CallalorHref);
        break;
    case "write":

	// The hidden fields added below set CallalorType to sendok, so submitting this form lands in
	// HdhInfoSendOk.
	sb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
	sb.Append("<dl>\n");
	sb.Append("<dt><b>To：</b></dt><dd><div>\n");
	// The Dlx radio choice is posted, but HdhInfoSendOk reads only CallalorXm, not Dlx.
	sb.Append("<input type='radio' name='Dlx' value='1'>帐号");
	sb.Append("<input type=\"text\" value=\"\" name=\"CallalorXm\" >\n");
	sb.Append("<input type='radio' name='Dlx' value='y'>后台管理员\n");
	sb.Append("<div></dd></dl>\n");
	sb.Append("<dl>\n");
	sb.Append("<dt><b>Content：</b></dt><dd>\n");
	sb.Append("<textarea name=\"CallalorLr\" class=\"dhsrk270\" maxlength=\"600\" ></textarea>\n");
	sb.Append("</dd></dl>\n");
	sb.Append("<dl>\n");
	sb.Append("<dt></dt><dd>\n");
	sb.Append("<input type=\"submit\" value=\"Send\" class=\"tjk_orange\" >\n");
	sb.Append("</dd></dl>\n");
	
	sb.Append(HdhStruct.BtnSubHide("CallalorKenbest",CallalorKenbest));
	sb.Append(HdhStruct.BtnSubHide("CallalorType","sendok"));
	
	sb.Append("</form>\n");
        break;

    default:
	
	CallalorFslx=AldaRaFun.AldaRaRequest("CallalorFslx");
	string UrlHref=CallalorHref;

	// The page size ends up as 10, and a missing or non-numeric PageNow, which AldaRaGetNum turns
	// into 0, falls back to page 1.
	int max=20;
	int PageNow=0;
	max=10;
	PageNow=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
	if(PageNow==0){
	PageNow=1;
	}
		string sqlWhere;

// In the sent view ("m") the filter is the current member as sender, and CallalorFslx=m is added
// to the pager links so later pages stay in that view; any other value lists notes addressed to
// the member. sqlWhere starts with AllVar.DVarSpace so it can follow the table name directly.
switch(CallalorFslx)
{
	case "m":
		sqlWhere=AllVar.DVarSpace+"where CallalorFxr='"+AldaRaFun.AldaRaGetSesVal(AllVar.SesMem)+"'";
		UrlHref=UrlHref+"&CallalorFslx="+CallalorFslx;
		break;
	default:
		sqlWhere=AllVar.DVarSpace+"where CallalorSxr='"+AldaRaFun.AldaRaGetSesVal(AllVar.SesMem)+"'";
		break;
}

	sql="select count(CallalorId) from "+AllVar.SjkQz()+"CallalorLyzt"+sqlWhere;
	int MaxNum=AldaRaData.CountCmd(sql);
	// For example, 25 rows give (24)/10+1 = 3 pages, and 0 rows give (-1)/10+1 = 1 because integer
	// division truncates toward zero, so PageNow is never clamped below 1.
	int MaxPage=(MaxNum - 1) / max + 1; 
	if(PageNow>MaxPage) { PageNow=MaxPage; }
	// Page 1 takes the newest max rows; later pages exclude the Ids of the first (PageNow-1)*max
	// rows in the same order. For example, page 3 skips the top 20 and takes the next 10.
	if(PageNow<2)
	{
		sql="select top "+max.ToString()+" CallalorId,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr from "+AllVar.SjkQz()+"CallalorLyzt"+sqlWhere+" order by  CallalorSj Desc";
	}
	else
	{
		sql="select top "+max.ToString()+" CallalorId,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr from "+AllVar.SjkQz()+"CallalorLyzt"+sqlWhere+" And CallalorId Not In(select top "+((PageNow - 1) * max).ToString()+" CallalorId from "+AllVar.SjkQz()+"CallalorLyzt "+sqlWhere+" order by  CallalorSj Desc) order by  CallalorSj Desc";
	}
	int j=0;

using(DataTable rs=AldaRaData.GetDataTable(sql))
{
foreach(DataRow dr in rs.Rows)
{
j++;
	CallalorDelId=dr[0].ToString();
	CallalorFxr=dr[1].ToString();
	CallalorMsg=dr[2].ToString();
	CallalorSj=dr[3].ToString(); 
	CallalorYn=dr[4].ToString();
	CallalorSxr=dr[5].ToString();

		// A sender stored as "y" is shown as a system message.
		if(CallalorFxr=="y"){
		CallalorFxr="系统信息";
		}

		sb.Append("<div class=\"bt\">\n");
		sb.Append("<span>\n"+CallalorSj+"  From <b>\n"+CallalorFxr+"</b>  To <b>\n"+CallalorSxr+"</b> </span>\n");
		// CallalorYn "n" means unread and adds the red "news" marker.
		if(CallalorYn=="n"){
			sb.Append("<span class=\"red\">  news</span>\n");
		}
		// The class argument carries a closing quote and an onclick confirmation into the link
		// markup, so the delete link asks before following CallalorType=del with this row's Id.
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"删除",CallalorHref+"&CallalorType=del&CallalorDelId="+CallalorDelId,"ar xan_black \" onclick=\"checkclick('删除?');","auto",""));

		sb.Append("</div>\n");

		sb.Append("<div class=\"lr\"><span>\n"+HttpUtility.HtmlEncode(CallalorMsg)+"</span></div>\n");
		
//已经阅读。
		if(CallalorFslx!="m"){
		// This runs only in the inbox view, one update per displayed row, after the row is
		// rendered, so the unread marker still shows on the viewing that clears it.
		sql="update "+AllVar.SjkQz()+"CallalorLyzt set CallalorYn='y' where CallalorId="+CallalorDelId;
		AldaRaData.ExecuteCmd(sql);
		}
}
rs.Dispose();	
}

		// The pager is given the total count, page size, clamped page number and UrlHref, which
		// keeps the sent-view parameter.
		sb.Append(HdhGetFun.FunGetPage(Gh,MaxNum,max,PageNow,UrlHref));
        break;
}	

	sb.Append("</div>\n");

	return sb.ToString();
}

#endregion





#region HdhSjInfo
/// <summary>
/// send  info
/// </summary>
public static string HdhSjInfo(GetHdh Gh, HdhEnGlobalRequset Hegr, HdhEnCallalorHysj HeHysj)
{	
	string CallalorKenbest=Hegr.CallalorKenbest;
	string CallalorHref=Hegr.CallalorHref;

	// Unlike HdhDnInfo, the mode is read from the request rather than from Hegr.
	string CallalorType=AldaRaFun.AldaRaRequest("CallalorType");
	string sql,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr,CallalorDelId,CallalorFslx;
	StringBuilder sb=new StringBuilder();

	sb.Append("<div class=\"ztk\">\n");

	sb.Append("<div class=\"tm\"><span>\n");
	if(CallalorType=="write")
	{	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"我的纸条",CallalorHref,"xan_huise","auto",""));	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"发纸条",CallalorHref+"&CallalorType=write","xan_blue","auto",""));
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"已发送",CallalorHref+"&CallalorFslx=m","xan_huise","auto",""));
	}else if(AldaRaFun.AldaRaRequest("CallalorFslx")=="m")
	{	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"我的纸条",CallalorHref,"xan_huise","auto",""));	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"发纸条",CallalorHref+"&CallalorType=write","xan_huise","auto",""));
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"已发送",CallalorHref+"&CallalorFslx=m","xan_blue","auto",""));
	}else
	{	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"我的纸条",CallalorHref,"xan_blue","auto",""));	
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"发纸条",CallalorHref+"&CallalorType=write","xan_huise","auto",""));
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"已发送",CallalorHref+"&CallalorFslx=m","xan_huise","auto",""));
	}
	
	sb.Append("</span></div>\n");


switch(CallalorType)
{   
    case "sendok":
        HdhInfoSendOk(CallalorHref);
        break;
    case "del":
        HdhInfoDeleteOk(CallalorHref);
        break;
    // This compose form has a single recipient text box and no Dlx choice.
    case "write":
	sb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
	sb.Append("<dl>\n");
	sb.Append("<dt><b>To：</b></dt><dd>\n");
	sb.Append("<div><input type=\"text\" value=\"\" class=\"srk\" name=\"CallalorXm\" ><div>\n");
	sb.Append("</dd></dl>\n");
	sb.Append("<dl>\n");
	sb.Append("<dt><b>Content：</b></dt><dd>\n");
	sb.Append("<textarea name=\"CallalorLr\" class=\"dhsrk270\" maxlength=\"600\" ></textarea>\n");
	sb.Append("</dd></dl>\n");
	sb.Append("<dl>\n");
	sb.Append("<dt></dt><dd>\n");
	sb.Append("<input type=\"submit\" value=\"Send\" class=\"tjk_orange\" >\n");
	sb.Append("</dd></dl>\n");
	
	sb.Append(HdhStruct.BtnSubHide("CallalorKenbest",CallalorKenbest));
	sb.Append(HdhStruct.BtnSubHide("CallalorType","sendok"));
	
	// DHy=m is posted with the form, but HdhInfoSendOk does not read it.
	sb.Append(HdhStruct.BtnSubHide("DHy","m"));
	sb.Append("</form>\n");

        break;
    default:
	
	
	
	CallalorFslx=AldaRaFun.AldaRaRequest("CallalorFslx");

	string UrlHref=CallalorHref;
	int max=20;
	int PageNow=0;
	max=10;
	PageNow=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
	if(PageNow==0){
	PageNow=1;
	}


		string sqlWhere;


switch(CallalorFslx)
{
	case "m":
		sqlWhere=AllVar.DVarSpace+"where CallalorFxr='"+AldaRaFun.AldaRaGetSesVal(AllVar.SesMem)+"'";
		UrlHref=UrlHref+"&CallalorFslx="+CallalorFslx;
		break;
	default:
		sqlWhere=AllVar.DVarSpace+"where CallalorSxr='"+AldaRaFun.AldaRaGetSesVal(AllVar.SesMem)+"'";
		break;
}

	sql="select count(CallalorId) from  "+AllVar.SjkQz()+"CallalorLyzt"+sqlWhere;
	int MaxNum=AldaRaData.CountCmd(sql);
	int MaxPage=(MaxNum - 1) / max + 1; 
	if(PageNow>MaxPage) { PageNow=MaxPage; }
	if(PageNow<2)
	{
		sql="select top "+max.ToString()+" CallalorId,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr from  "+AllVar.SjkQz()+"CallalorLyzt"+sqlWhere+" order by  CallalorSj Desc";
	}
	else
	{
		sql="select top "+max.ToString()+" CallalorId,CallalorFxr,CallalorMsg,CallalorSj,CallalorYn,CallalorSxr from  "+AllVar.SjkQz()+"CallalorLyzt"+sqlWhere+" And CallalorId Not In(select top "+((PageNow - 1) * max).ToString()+" CallalorId from  "+AllVar.SjkQz()+"CallalorLyzt  "+sqlWhere+" order by  CallalorSj Desc) order by  CallalorSj Desc";
	}
	int j=0;

using(DataTable rs=AldaRaData.GetDataTable(sql))
{
foreach(DataRow dr in rs.Rows)
{
j++;
	CallalorDelId=dr[0].ToString();
	CallalorFxr=dr[1].ToString();
	CallalorMsg=dr[2].ToString();
	CallalorSj=dr[3].ToString(); 
	CallalorYn=dr[4].ToString();
	CallalorSxr=dr[5].ToString();

		if(CallalorFxr=="y"){
		CallalorFxr="系统信息";
		}


		sb.Append("<div class=\"bt\">\n");
		sb.Append("<span>\n"+CallalorSj+"  From <b>\n"+CallalorFxr+"</b>  To <b>\n"+CallalorSxr+"</b> </span>\n");
		if(CallalorYn=="n"){
			sb.Append("<span class=\"red\">  news</span>\n");
		}
		sb.Append("</div>\n");
		sb.Append("<div class=\"lr\"><span>\n"+HttpUtility.HtmlEncode(CallalorMsg)+"</span>\n");
		// Here the delete link sits inside the content div with a right margin instead of in the
		// header line.
		sb.Append(HdhStruct.FunAnBackHrefCss(Gh,"删除",CallalorHref+"&CallalorType=del&CallalorDelId="+CallalorDelId,"ar xan_black \" style=\"margin-right:40px;\" onclick=\"checkclick('删除?');","auto",""));
		sb.Append("</div>\n");
//已经阅读。
		if(CallalorFslx!="m"){
		// As in HdhDnInfo, only notes listed in the inbox view are set to read.
		sql="update  "+AllVar.SjkQz()+"CallalorLyzt set CallalorYn='y' where CallalorId="+CallalorDelId;
		AldaRaData.ExecuteCmd(sql);
		}
}
rs.Dispose();	
}

		sql="";

		sb.Append(HdhGetFun.FunGetPage(Gh,MaxNum,max,PageNow,UrlHref));
        break;
    }	
	sb.Append("</div>\n");

	return sb.ToString();
}

#endregion




#region HdhInfoSendOk
/// <summary>
/// Checks the posted recipient and content, then stores the note from the current member and
/// prompts with a link back to CallalorHref.
/// </summary>
public static void HdhInfoSendOk(string CallalorHref) 
{
	string sql="";
	string CallalorXm=AldaRaFun.AldaRaRequest("CallalorXm");
	//判断发送的用户
	if(AldaRaFun.AldaRaGetSesVal(AllVar.MemName)==CallalorXm)
	{
		AldaRaFun.AldaRaErrorToBack("Error!");
	}

	string CallalorLr=AldaRaFun.AldaRaRequest("CallalorLr");
	// Quotes are doubled so the name can sit inside a SQL string literal, and a null name becomes
	// empty.
	string CallalorXmSql=(CallalorXm ?? "").Replace("'","''");

	sql="select Count(CallalorYh) from  "+AllVar.SjkQz()+"CallalorHysj where CallalorXm='"+CallalorXmSql+"'";
	// The recipient must exist in CallalorHysj and must not equal the member's session value
	// AllVar.SesMem.
	if(AldaRaData.CountCmd(sql)==0 || CallalorXm==AldaRaFun.AldaRaGetSesVal(AllVar.SesMem))
	{
		AldaRaFun.AldaRaErrorToBack("Error!");
	}

	// Length is measured on the trimmed text and must be 2 to 600, matching the textarea's
	// maxlength.
	if(CallalorLr.Trim().Length<2 || CallalorLr.Trim().Length>600){
	
	AldaRaFun.AldaRaErrorToBack("发送内容不能少于2个字，不能多余600个字！");
	}
	else
	{
	
	// The recipient name is turned into its CallalorYh value, which is what the list queries
	// compare against CallalorSxr.
	sql="select CallalorYh from  "+AllVar.SjkQz()+"CallalorHysj where CallalorXm='"+CallalorXmSql+"'";
	string CallalorUyh=AldaRaData.GetFieldValue(sql,"CallalorYh");

	// Only sender, recipient and message are written; CallalorSj and CallalorYn are not set here.
	sql="insert into  "+AllVar.SjkQz()+"CallalorLyzt(CallalorFxr,CallalorSxr,CallalorMsg) values('"+AldaRaFun.AldaRaGetSesVal(AllVar.SesMem).Replace("'","''")+"','"+CallalorUyh.Replace("'","''")+"','"+CallalorLr.Replace("'","''")+"')";
	AldaRaData.ExecuteCmd(sql);
	AldaRaFun.AldaRaPromptBox("操作成功！",CallalorHref);

	
	}
}

#endregion



#region HdhInfoDeleteOk
public static void HdhInfoDeleteOk(string CallalorHref) 
{	
	// Sending the Id through AldaRaGetNum and back to a string means only a number reaches the
	// SQL, and 0, the value for a missing or invalid Id, is rejected.
	string CallalorDelId=AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDelId")).ToString();
	if(CallalorDelId=="0") 
	{
		AldaRaFun.AldaRaErrorToBack("Error!");
	}

		string CallalorMem=(AldaRaFun.AldaRaGetSesVal(AllVar.SesMem) ?? "").Replace("'","''");
		// The row is removed only if the current member is its recipient or sender; otherwise
		// nothing is deleted, yet the same success prompt follows.
		string sql="delete from  "+AllVar.SjkQz()+"CallalorLyzt "+" where CallalorId="+CallalorDelId+" and (CallalorSxr='"+CallalorMem+"' or CallalorFxr='"+CallalorMem+"')";
		AldaRaData.ExecuteCmd(sql);
		AldaRaFun.AldaRaPromptBox("操作成功！",CallalorHref);

}

#endregion


} 
}
