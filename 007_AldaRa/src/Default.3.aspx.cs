/*
 * Builds the member-centre page by hand as one HTML string, choosing what to show from a request
 * parameter and whether a member is already signed in. Signed-out visitors get the login form by
 * default, the registration form for "regone", and the form handlers for "regok" (create an
 * account) and "loginok" (check credentials and start a session); signed-in members get the menu
 * and main panel from HdhPcMem. A separate early path returns the body from HdhMobMemSub when
 * "Dhy" is "m". Every path passes its markup through HdhDoDef.HdhRunIsOk together with the
 * apiConfig object built at the start, whose settings decide redirects and optional fields. SQL is
 * built as strings, with text values passed through SqlText and numeric values forced to integer
 * text first.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FennoNor;
using TalraRa;
using AldaRaSub;
using AldaRa.AppCode;
using AldaRa.AppCode.Json;
using AldaRa.AppCode.BeltedorAdmin;
using Newtonsoft.Json;
using AppSys = AldaRa.AppCode.AppSys;
using AppEntity = AldaRa.AppCode.AppStruct;
using TalraRa.HdhPublic;
public partial class member_Default : System.Web.UI.Page {
	/// <summary>
	/// Shared by every branch of Page_Load. CallalorYhm first holds the typed user name and is
	/// later overwritten with the stored CallalorYh value, so its meaning depends on how far a
	/// branch has run. DtempOne and DtempTwo are scratch values reused by the radio-list loops and
	/// the login update.
	/// </summary>
	string CallalorKenbest,Sql,CallalorYn,DtempOne,DtempTwo,CallalorYhm,CallalorPwd,CallalorTwo,CallalorMob,CallalorEmail,CallalorXm;
	/// <summary>
	/// Public field that receives the finished page output; Page_Load resets it to empty before any
	/// branch runs.
	/// </summary>
	public string HdhListStr="";
	/// <summary>
	/// Doubles every single quote so a value can sit inside a quoted SQL literal; for example
	/// O'Neil becomes O''Neil. A null input is returned unchanged as null.
	/// </summary>
	private static string SqlText(string value) {
		return value==null?value:value.Replace("'","''");
	}
	protected void Page_Load(object sender, EventArgs e) {
		string Def_getuser="";
		StringBuilder sb=new StringBuilder();
		HdhGetSub.SubRunValue();
		HdhListStr="";
		AppEntity.FieldHyCallalorHysj Get_CallalorHysj=new AppEntity.FieldHyCallalorHysj();
		HdhPcMem Mem=new HdhPcMem();
		// apiConfig is filled here and read later: CallalorHyJc and CallalorHyDl can replace the
		// forms with a redirect, and _boolDonforhdhkqhysm decides whether the mobile-number field
		// is shown. It is also handed to every HdhRunIsOk call.
		new BeltedorEmailMbSet();
		var apiConfig=new GetBeltedor();
			apiConfig.SetValue("y");
			apiConfig.SetBoolWebSiteFunction();

		CallalorKenbest=AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
		websafe.OutFeiFa(CallalorKenbest);
		// Remembers in session how to get back to the current view; for example a request with
		// "regone" stores "?" plus the parameter name plus "=regone".
		HttpContext.Current.Session[AllVar.AdminHref]="?"+AllVar.HdhVarZblm+"="+CallalorKenbest;
		// This path returns before any of the HTML below is built, so none of the login or
		// registration handling runs for it.
		if(AldaRaFun.AldaRaRequest("Dhy")=="m") {
			if(!HdhDataGet.GetCsYn("donformemberyn")) { AldaRaFun.AldaRaOver(AllVar.DVarKg); }
			HdhListStr=HdhDoDef.HdhRunIsOk(HdhMobMemSub.memmain(), apiConfig);
			return;
		}
        sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\"><head>");
		sb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n");
		sb.Append("<title>"+AldaRaFun.FunGetSesVal(AllVar.SysWebSite)+"会员中心</title>\n");
		sb.Append("<meta name=\"keywords\" content=\""+AldaRaFun.FunGetSesVal(AllVar.SysWebSite)+"\" />\n");
		sb.Append("<meta name=\"description\" content=\""+AldaRaFun.FunGetSesVal(AllVar.SysWebSite)+"\" />\n");
		sb.Append("<link type=\"text/css\" rel=\"stylesheet\" href=\"images/hdhcss.css\" />\n");
		sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/js.js\"></script>\n");
		sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/date.js\"></script>\n");
		
		sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/jquery-1.11.2.min.js\"></script>\n");
		sb.Append("<script type=\"text/javascript\" charset=\"utf-8\" src=\"../js/dialog-plus-min.js\"></script>\n");
		// The head loads the external login loader only when the session already holds SesDsfdlId,
		// whose value is written into data-appid. The login button script near the end of the page
		// depends on this loader.
		if(Session[AllVar.SesDsfdlId]!=null) {
			sb.Append("<script type=\"text/javascript\" src=\"http://qzonestyle.gtimg.cn/qzone/openapi/qc_loader.js\" data-appid=\""+Session[AllVar.SesDsfdlId].ToString()+"\" data-redirecturi=\""+AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym)+"/member/connect.aspx\" data-callback=\"true\" charset=\"utf-8\"></script>\n");
		}
		sb.Append("</head>\n");
		sb.Append("<body>\n");
		sb.Append("<div class=\"top\">\n");
		// The same GetCsYn("donformemberyn") check appears before the header, before the body and
		// before the footer, and each time AldaRaOver(AllVar.DVarKg) is called when it fails.
		if(!HdhDataGet.GetCsYn("donformemberyn")) { AldaRaFun.AldaRaOver(AllVar.DVarKg); }
		sb.Append(HdhPcMem.memhead());
		sb.Append("</div>\n");
		if(!HdhDataGet.GetCsYn("donformemberyn")) { AldaRaFun.AldaRaOver(AllVar.DVarKg); }
		// The switch below is reached only when memisok() reports that no member is signed in; the
		// parameter is read again here because it selects between the form handlers and the form
		// views.
		if(!HdhMobMemSub.memisok()) {
			CallalorKenbest=AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm);
			switch(CallalorKenbest) {
			case "regok":
				// Default values of "0" are kept when no settings row is found. Member type and
				// region go through AldaRaGetNum and an int cast, so only integer text reaches the
				// INSERT; any fractional part is dropped.
				string CallalorHyZb="0",CallalorZhJf="0",CallalorZhJe="0",CallalorHyLb=((int)AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequestPost("CallalorHylb"))).ToString(),CallalorQy=((int)AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequestPost("CallalorHyqy"))).ToString();
				// Each text field is read with AldaRaRequestSubStr and its own size argument (1,
				// 18, 100 or 50), then quote-doubled.
				string CallalorXb=SqlText(AldaRaFun.AldaRaRequestSubStr("CallalorXb",1)),CallalorSfZ=SqlText(AldaRaFun.AldaRaRequestSubStr("CallalorSfz",18));
				string CallalorCsrq=AldaRaFun.AldaRaRequest("CallalorCsrq"),CallalorLxdz=SqlText(AldaRaFun.AldaRaRequestSubStr("CallalorLxdz",100)),CallalorJgdz=SqlText(AldaRaFun.AldaRaRequestSubStr("CallalorJgdz",100)),CallalorMz=SqlText(AldaRaFun.AldaRaRequestSubStr("CallalorMz",50));
				// The member-type setting id chosen here is the CallalorLb value used below to
				// read the starting CallalorDjz, CallalorCsjf and CallalorCsje for new members.
				string CallalorSethylb=HdhDataGet.GetCallalorSetId(AllVar.HdhMemberZbMc);
				CallalorYn=AldaRaFun.AldaRaRequest("CallalorYn");
				// "CallalorYn" is the agreement checkbox on the registration form; it posts "1"
				// only when ticked.
				if(CallalorYn!="1") {
					AldaRaFun.FunHistoryBack("操作错误！");
				}
				CallalorYhm=AldaRaFun.AldaRaRequest("CallalorYhm").Trim();
				// Looks up an existing member by CallalorUser, the typed name. An empty CallalorId
				// means the name is free, and only then does registration continue.
				Get_CallalorHysj.setFieldCallalorHysj(CallalorYhm,"CallalorUser");
				if(Get_CallalorHysj._CallalorId.Trim().Length==0) {
                    #region 检验合法性

                    // The reserved-name list is checked against the lower-cased name, so
                    // differences in letter case do not get past it.
                    if (AllVar.HdhSysNoRegUser.Contains(CallalorYhm.ToLower()))
                    {
                        AldaRaFun.FunHistoryBack("不能使用“" + CallalorYhm + "”作为用户名！");
                    }
                    websafe.OutFeiFa(CallalorYhm);
                    // The captcha is checked only when "donforwebsiteyzm" is "y", the same setting
                    // that decides whether the form shows the captcha field.
                    if (HdhDataGet.GetCsbData("donforwebsiteyzm") == "y")
                    {
                        VerifiCode.DoVerifiUserOk();
                    }
                    // Names from 5 to 20 characters long pass this check; 4 and 21 fail it.
                    if (CallalorYhm.Length > 20 || CallalorYhm.Length < 5)
                    {
                        AldaRaFun.FunHistoryBack("用户名长度限制在“5-10”字符的长度");
                    }
                    CallalorPwd = AldaRaFun.AldaRaRequest("CallalorPwd");
                    if (CallalorPwd.Length < 6)
                    {
                        AldaRaFun.FunHistoryBack("密码小于6位数！");
                    }
                    CallalorTwo = AldaRaFun.AldaRaRequest("CallalorTwo");
                    if (CallalorPwd != CallalorTwo)
                    {
                        AldaRaFun.FunHistoryBack("两次密码输入不一致");
                    }
                    CallalorMob = AldaRaFun.AldaRaRequest("CallalorMob");
                    websafe.OutFeiFa(CallalorMob);
                    CallalorEmail = AldaRaFun.AldaRaRequest("CallalorEmail"); websafe.OutFeiFa(CallalorEmail);
                    CallalorXm = AldaRaFun.AldaRaRequest("CallalorXm"); websafe.OutFeiFa(CallalorXm);
                    #endregion
                    // The password goes through AldaRaGetMd5 before storage; loginok applies the
                    // same step before comparing, so the two must stay identical.
                    CallalorPwd = AldaRaFun.AldaRaGetMd5(CallalorPwd);
					// A new member may not share a name with an entry in the CallalorGlcy admin
					// column.
					Sql="select count(*) from "+AllVar.SjkQz()+"CallalorGlcy where admin='"+SqlText(CallalorYhm)+"'";
					if(AldaRaData.CountCmd(Sql)>0) {
						AldaRaFun.FunHistoryBack("不能与管理员同名");
					}
					// Only the first settings row is used; with no row the three values stay "0".
					Sql="select CallalorDjz,CallalorCsjf,CallalorCsje From "+AllVar.SjkQz()+"CallalorXtsz Where CallalorLb="+CallalorSethylb;
					using(DataTable dt=AldaRaData.GetDataTable(Sql)) {
						if(dt.Rows.Count>0) {
							DataRow dr=dt.Rows[0];
							CallalorHyZb=dr[0].ToString();
							CallalorZhJf=dr[1].ToString();CallalorZhJe=dr[2].ToString();
						}
					}
					// SetDataBase must run before AldaRaDataType is read, because that type
					// decides how the birth date literal is written.
					apiConfig.SetDataBase();
					string ConType=apiConfig.AldaRaDataType; string DatTime="";
					DateTime CsrqDate;
					// A birth date shorter than two characters, or one DateTime.TryParse rejects,
					// is stored as SQL null. With type "2" a valid date is wrapped in # signs,
					// otherwise it is quote-doubled and wrapped in single quotes.
					if(CallalorCsrq.Trim().Length<2||!DateTime.TryParse(CallalorCsrq,out CsrqDate)) { DatTime="null"; }
					else { if(ConType=="2") { DatTime="#"+CallalorCsrq+"#"; } else { DatTime="'"+SqlText(CallalorCsrq)+"'"; } }
					// Three INSERT forms share the same columns. Only the middle one, used when
					// the SesDsfdl session value contains AllVar.VarFglDh after its first
					// character, also fills CallalorDsfId. Both CallalorYh and CallalorUser start
					// out as the typed name.
					if(Session[AllVar.SesDsfdl]==null) {
						Sql="insert into "+AllVar.SjkQz()+"CallalorHysj("
							+"CallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,"
							+"CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,"
							+"CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser)"
							+" values('"+SqlText(CallalorYhm)+"','"+SqlText(CallalorPwd)+"','"+SqlText(CallalorMob)+"','"+SqlText(CallalorEmail)+"','"+SqlText(HttpContext.Current.Session[AllVar.SysGetUserIp].ToString())+"',"+CallalorHyZb+","+CallalorZhJf+","+CallalorZhJe+","+
							""+CallalorHyLb+","+CallalorQy+",'"+SqlText(CallalorXm)+"','"+CallalorXb+"','"+CallalorSfZ+"',"+DatTime+",'"+CallalorLxdz+"','"+CallalorJgdz+"','"+CallalorMz+"','"+SqlText(CallalorYhm)+"')";
					} else {
						// IndexOf must be greater than 0, so a value that starts with the
						// separator takes the plain INSERT. Otherwise the text before the first
						// separator goes into CallalorDsfId; for "abc" + separator + "xyz" that is
						// "abc".
						if(Session[AllVar.SesDsfdl].ToString().IndexOf(AllVar.VarFglDh)>0) {
							Sql="insert into "+AllVar.SjkQz()+"CallalorHysj("
								+"CallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,CallalorDsfId,"
								+"CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,"
								+"CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser)"
								+" values('"+SqlText(CallalorYhm)+"','"+SqlText(CallalorPwd)+"','"+SqlText(CallalorMob)+"','"+SqlText(CallalorEmail)+"','"+SqlText(HttpContext.Current.Session[AllVar.SysGetUserIp].ToString())+"',"+CallalorHyZb+","+CallalorZhJf+","+CallalorZhJe+",'"+SqlText((Session[AllVar.SesDsfdl].ToString().Split(AllVar.VarFglDh))[0])+"',"+
								""+CallalorHyLb+","+CallalorQy+",'"+SqlText(CallalorXm)+"','"+CallalorXb+"','"+CallalorSfZ+"',"+DatTime+",'"+CallalorLxdz+"','"+CallalorJgdz+"','"+CallalorMz+"','"+SqlText(CallalorYhm)+"')";
						} else {
							Sql="insert into "+AllVar.SjkQz()+"CallalorHysj("
								+"CallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,"
								+"CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,"
								+"CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser)"
								+" values('"+SqlText(CallalorYhm)+"','"+SqlText(CallalorPwd)+"','"+SqlText(CallalorMob)+"','"+SqlText(CallalorEmail)+"','"+SqlText(HttpContext.Current.Session[AllVar.SysGetUserIp].ToString())+"',"+CallalorHyZb+","+CallalorZhJf+","+CallalorZhJe+","+
								""+CallalorHyLb+","+CallalorQy+",'"+SqlText(CallalorXm)+"','"+CallalorXb+"','"+CallalorSfZ+"',"+DatTime+",'"+CallalorLxdz+"','"+CallalorJgdz+"','"+CallalorMz+"','"+SqlText(CallalorYhm)+"')";
						}
					}
					AldaRaData.ExecuteCmd(Sql);
					string def_sendmsg="";
					// The text returned by the email helper is appended to the success message
					// shown below.
					def_sendmsg=BeltedorEmailMb.BeltedorEmailSend(CallalorYhm,"0",1,"","0");
                    // Def_getuser keeps the typed name, because CallalorYhm is overwritten on the
                    // next line.
                    Sql = "select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorUser='" + SqlText(CallalorYhm) + "'"; Def_getuser = CallalorYhm;
                    // The member's display id is today's date as yyyyMMdd followed by the new
                    // CallalorId; for example an Id of 57 gives the eight date digits followed by
                    // 57. The UPDATE below writes this into CallalorYh, found by the unchanged
                    // CallalorUser.
                    this.CallalorYhm = DateTime.Now.ToString("yyyyMMdd") + AldaRaData.GetFieldValue(Sql, "CallalorId");
					Sql="update "+AllVar.SjkQz()+"CallalorHysj set  CallalorYh='"+SqlText(CallalorYhm)+"' where CallalorUser='"+SqlText(Def_getuser)+"'";
					AldaRaData.ExecuteCmd(Sql);
                    #region 注册成功
                    // The session and a 7-day cookie both hold the generated CallalorYh value, not
                    // the typed name.
                    Session[AllVar.SesMem] = CallalorYhm;
                    AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet,AllVar.CokMemUse, CallalorYhm,7);
                    AldaRaFun.FunTsxx("注册成功！"+def_sendmsg,"?CallalorKenbest=regone");
                    #endregion
                } else {
                    AldaRaFun.FunHistoryBack("用户名已经被使用！");
                }
				break;
			case "regone":
				// A configured registration address longer than one character replaces the
				// built-in form with a redirect.
				if(apiConfig.CallalorHyJc.Trim().Length>1) {
					AldaRaFun.AldaRaToDirection(apiConfig.CallalorHyJc);
				} else {
					sb.Append("<div class=\"midlog\">\n");
					sb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
					sb.Append("<div class=\"t\">\n");
					sb.Append("<h1>会员注册</h1>\n<b>Login</b>\n");
					sb.Append("</div>\n");
					sb.Append("<dl>\n");
					sb.Append("<dt>\n");
					sb.Append("<em>*</em>\n帐    号：\n");
					sb.Append("</dt>\n");
					sb.Append("<dd>\n");
					sb.Append("<div><input type=\"text\" required name=\"CallalorYhm\" class=\"srk\"><div>\n");
					sb.Append("<i>（5-20位字母、数字或下划线组合，首字符必须为字母！）</i>\n");
					sb.Append("</dd>\n");
					sb.Append("</dl>\n");
					sb.Append("<dl>\n");
					sb.Append("<dt>\n");
					sb.Append("<em>*</em>\n密    码：\n");
					sb.Append("</dt>\n");
					sb.Append("<dd>\n");
					sb.Append("<div><input type=\"password\" required name=\"CallalorPwd\" class=\"srk\"><div>\n");
					sb.Append("<i>（为了您的帐户安全，强烈建议您的密码使用字符+数字等多种不同类型的组合，并且密码长度大于6位！）</i>\n");
					sb.Append("</dd>\n");
					sb.Append("</dl>\n");
					sb.Append("<dl>\n");
					sb.Append("<dt>\n");
					sb.Append("<em>*</em>\n确认密码：\n");
					sb.Append("</dt>\n");
					sb.Append("<dd>\n");
					sb.Append("<div><input type=\"password\" required name=\"CallalorTwo\" class=\"srk\"><div>\n");
					sb.Append("<i>（确保密码输入正确。）</i>\n");
					sb.Append("</dd>\n");
					sb.Append("</dl>\n");
					//姓名
					sb.Append("<dl>\n");
					sb.Append("<dt>\n");
					sb.Append("<em>*</em>\n姓名：\n");
					sb.Append("</dt>\n");
					sb.Append("<dd>\n");
					sb.Append("<div><input type=\"text\" required name=\"CallalorXm\" class=\"srk\"><div>\n");
					sb.Append("</dd>\n");
					sb.Append("</dl>\n");
					//城市类型
					string CallalorSetHyQy=HdhDataGet.GetCallalorSetId(AllVar.HdhMemberQyMc);
					Sql="select count(CallalorId) from "+AllVar.SjkQz()+"CallalorXtsz where CallalorYn='y' and CallalorLb="+CallalorSetHyQy;
					if(AldaRaData.CountCmd(Sql)>0) {
						sb.Append("<dl>\n");
						sb.Append("<dt>\n");
						sb.Append("<em>*</em>\n城市区域：\n");
						sb.Append("</dt>\n");
						sb.Append("<dd>\n");
						sb.Append("<div>");
						Sql="select CallalorId,CallalorMc from "+AllVar.SjkQz()+"CallalorXtsz where CallalorYn='y' and CallalorLb="+CallalorSetHyQy;
						using(DataTable dt=AldaRaData.GetDataTable(Sql)) {
							foreach(DataRow dr in dt.Rows) {
								DtempOne=dr[0].ToString();
								DtempTwo=dr[1].ToString();
								sb.Append("<label for=\"Hyqy"+DtempOne+"\"><input type=\"radio\" id=\"Hyqy"+DtempOne+"\"  value=\""+DtempOne+"\"' required name=\"CallalorHyqy\" >"+DtempTwo+"</Label>&nbsp;&nbsp;");
							}
						}
						sb.Append("<div>\n");
						sb.Append("</dd>\n");
						sb.Append("</dl>\n");
					} else {
						sb.Append("<input type=\"hidden\" name=\"CallalorHyqy\" value=\"0\">\n");
					}
					// Member type follows the same pattern: radio buttons from enabled rows, or a
					// hidden CallalorHylb of 0 when there are none.
					string CallaLorSetHyLb=HdhDataGet.GetCallalorSetId(AllVar.HdhMemberLbMc);
					Sql="select count(CallalorId) from "+AllVar.SjkQz()+"CallalorXtsz where CallalorYn='y' and CallalorLb="+CallaLorSetHyLb;
					if(AldaRaData.CountCmd(Sql)>0) {
						sb.Append("<dl>\n");
						sb.Append("<dt>\n");
						sb.Append("<em>*</em>\n会员类型：\n");
						sb.Append("</dt>\n");
						sb.Append("<dd>\n");
						sb.Append("<div>");
						Sql="select CallalorId,CallalorMc from "+AllVar.SjkQz()+"CallalorXtsz where CallalorYn='y' and CallalorLb="+CallaLorSetHyLb;
						using(DataTable dt=AldaRaData.GetDataTable(Sql)) {
							foreach(DataRow dr in dt.Rows) {
								DtempOne=dr[0].ToString();
								DtempTwo=dr[1].ToString();
								sb.Append("<label for=\"Hylb"+DtempOne+"\"><input type=\"radio\" id=\"Hylb"+DtempOne+"\"  value=\""+DtempOne+"\"' required name=\"CallalorHylb\" >"+DtempTwo+"</Label>&nbsp;&nbsp;");
							}
						}
						sb.Append("<div>\n");
						sb.Append("</dd>\n");
						sb.Append("</dl>\n");
					} else {
						sb.Append("<input type=\"hidden\" name=\"CallalorHylb\" value=\"0\">\n");
					}
					if(apiConfig._boolDonforhdhkqhysm) {
						sb.Append("<dl>\n");
						sb.Append("<dt>\n");
						sb.Append("<em>*</em>\n手机号码：\n");
						sb.Append("</dt>\n");
						sb.Append("<dd>\n");
						sb.Append("<div><input type=\"text\" required name=\"CallalorMob\" class=\"srk\"><div>\n");
						sb.Append("<i>（填写正确的手机号码）</i>\n");
						sb.Append("</dd>\n");
						sb.Append("</dl>\n");
					}
					sb.Append("<dl>\n");
					sb.Append("<dt>\n");
					sb.Append("<em>*</em>\nEmail：\n");
					sb.Append("</dt>\n");
					sb.Append("<dd>\n");
					sb.Append("<div><input type=\"text\" required name=\"CallalorEmail\" class=\"srk\"><div>\n");
					sb.Append("<i>（填写正确的邮箱地址，忘记密码时可以通过邮箱找回）</i>\n");
					sb.Append("</dd>\n");
					sb.Append("</dl>\n");
					if(HdhDataGet.GetCsbData("donforwebsiteyzm")=="y") {
						sb.Append("<dl>\n");
						sb.Append("<dt>\n");
						sb.Append("<em>*</em>\n验证码：\n");
						sb.Append("</dt>\n");
						sb.Append("<dd>\n");
						sb.Append("<div><input type=\"text\" required name=\"CallalorYzm\" class=\"yzk\" />\n");
						sb.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx?a=' + Math.random()\" />");
						sb.Append("<div></dd>\n");
						sb.Append("</dl>\n");
					}
					sb.Append("<dl>\n");
					sb.Append("<dt>\n");
					sb.Append("<em>*</em>\n注册条款：\n");
					sb.Append("</dt>\n");
					sb.Append("<dd>\n");
					sb.Append("<div class=\"ts\" >\n");
					sb.Append("<input type=\"checkbox\" id=\"CallalorXz\" required name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorXz\">我已仔细阅读并接受注册许可协议。【<a href=\"#\" onclick=\"document.getElementById('zjxkxy').style.display='block';\">注册许可协议</a>】</label>");
					sb.Append("</div>");
					sb.Append("</dd>\n");
					sb.Append("</dl>\n");
					// The hidden field posts "regok" under the parameter name read at the top of
					// Page_Load, which routes the submitted form to the registration handler.
					sb.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm,"regok"));
					sb.Append("<input type=\"submit\" value=\"立即注册\" class=\"tjk_orange\" >");
					sb.Append("</form>");
					sb.Append("</div>\n");
					sb.Append("<div id=\"zjxkxy\">");
					sb.Append("<span>");
					// The agreement text is loaded from the Hyjcxy module into the zjxkxy block,
					// which the link and the OK button show and hide on the client.
					sb.Append(HdhDataGet.DoGetMk(BeltedorSetMk.Hyjcxy));
					sb.Append("</span>");
					sb.Append("<a href=\"#\" class=\"tjk_green\" onclick=\"document.getElementById('zjxkxy').style.display='none';\">OK</a>");
					sb.Append("</div>\n");
				}
				break;
			case "loginok":
				// Login runs in this order: captcha check, password transform, credential count,
				// cookie, session values, login statistics, then the CallalorGwc update.
				CallalorYhm = AldaRaFun.AldaRaRequest("CallalorYhm"); CallalorPwd = AldaRaFun.AldaRaRequest("CallalorPwd");
				// The time is captured once, and its ToString() text is written as CallalorDlsj.
				var oDt=DateTime.Now;
				websafe.OutFeiFa(CallalorYhm); CallalorYhm = AldaRaFun.AldaRaReplaceHtml(CallalorYhm);
				if(HdhDataGet.GetCsbData("donforwebsiteyzm")=="y") { VerifiCode.DoVerifiUserOk(); }
				
				CallalorPwd=AldaRaFun.AldaRaGetMd5(CallalorPwd);
				CallalorYn=AldaRaFun.AldaRaRequest("CallalorYn");
				// Credentials are matched on CallalorUser, the typed name, while later steps use
				// CallalorYh, the generated id returned by the second query.
				Sql="select Count(CallalorYh) From "+AllVar.SjkQz()+"CallalorHysj Where CallalorUser='"+SqlText(CallalorYhm)+"' And CallalorMm='"+SqlText(CallalorPwd)+"'";
				if(AldaRaData.CountCmd(Sql)<1) { AldaRaFun.FunHistoryBack("失败！"); }
				// A ticked "one week" box gives a 7-day cookie; otherwise the cookie lasts 1 day.
				if(CallalorYn=="1") {
					AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet,AllVar.CokMemUse,CallalorYhm,7);
				} else {
					AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet,AllVar.CokMemUse,CallalorYhm,1);
				}
				Sql="select CallalorHylb,CallalorYh From "+AllVar.SjkQz()+"CallalorHysj Where CallalorUser='"+SqlText(CallalorYhm)+"' And CallalorMm='"+SqlText(CallalorPwd)+"'";
				// The member's type goes into session under HdhMemberLbMc, and CallalorYhm is
				// switched from the typed name to the stored CallalorYh.
				AldaRaFun.AldaRaSetSesVal(AllVar.HdhMemberLbMc,AldaRaData.GetFieldValue(Sql,"CallalorHyLb"));
				CallalorYhm=AldaRaData.GetFieldValue(Sql,"CallalorYh");
                // Fills in the current IP only for CallalorWzlr rows of this member where the IP
                // is still empty or null; rows that already have one keep it.
                Sql = "update " + AllVar.SjkQz() + "CallalorWzlr set CallalorIpdz='" + SqlText(AldaRaFun.AldaRaGetIp()) + "' where (CallalorIpdz='' or CallalorIpdz is null) and CallalorYh='" + SqlText(CallalorYhm) + "'";
                AldaRaData.ExecuteCmd(Sql);

                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem,CallalorYhm);
				AppEntity.FieldHyCallalorHysj Get_HdhAllVar_MemName=new AppEntity.FieldHyCallalorHysj();
				// Reloads the member by CallalorYh to put the real name, _CallalorXm, into session
				// under MemName.
				Get_HdhAllVar_MemName.setFieldCallalorHysj(CallalorYhm,"CallalorYh");
				AldaRaFun.AldaRaSetSesVal(AllVar.MemName,Get_HdhAllVar_MemName._CallalorXm);
				DtempOne=AldaRaFun.AldaRaGetIp();DtempTwo=oDt.ToString();
				// Each login stores the time and IP and adds one to CallalorDlcs. When the
				// SesDsfdl value holds the separator after its first character, the part before it
				// is also saved to CallalorDsfId, as in registration.
				if(HttpContext.Current.Session[AllVar.SesDsfdl]==null) {
					Sql="update "+AllVar.SjkQz()+"CallalorHysj Set CallalorDlsj='"+SqlText(DtempTwo)+"',CallalorDlip='"+SqlText(DtempOne)+"',CallalorDlcs=CallalorDlcs+1 Where CallalorYh='"+SqlText(CallalorYhm)+"'";
				} else {
					if(Session[AllVar.SesDsfdl].ToString().IndexOf(AllVar.VarFglDh)>0) {
						Sql="update "+AllVar.SjkQz()+"CallalorHysj Set CallalorDlsj='"+SqlText(DtempTwo)+"',CallalorDlip='"+SqlText(DtempOne)+"',CallalorDlcs=CallalorDlcs+1,CallalorDsfId='"+SqlText((Session[AllVar.SesDsfdl].ToString().Split(AllVar.VarFglDh))[0])+"' Where CallalorYh='"+SqlText(CallalorYhm)+"'";
					} else {
						Sql="update "+AllVar.SjkQz()+"CallalorHysj Set CallalorDlsj='"+SqlText(DtempTwo)+"',CallalorDlip='"+SqlText(DtempOne)+"',CallalorDlcs=CallalorDlcs+1 Where CallalorYh='"+SqlText(CallalorYhm)+"'";
					}
					
				}
				AldaRaData.ExecuteCmd(Sql);
				// CallalorGwc rows recorded under the current session id are moved to the member's
				// CallalorYh, so items added before login stay with the account.
				Sql="update "+AllVar.SjkQz()+"CallalorGwc Set CallalorYh='"+SqlText(CallalorYhm)+"' Where CallalorYh='"+SqlText(HttpContext.Current.Session.SessionID)+"'";
				AldaRaData.ExecuteCmd(Sql);
				// Afterwards the visitor is sent to the default file from GetDefaultFile, or ""
				// when that returns null.
				AldaRaFun.FunTsxx("操作成功！",BeltedorGetFun.GetDefaultFile()??"");
				break;
			default:
				// A configured login address longer than one character replaces the built-in login
				// form with a redirect.
				if(apiConfig.CallalorHyDl.Trim().Length>1) {
					AldaRaFun.AldaRaToDirection(apiConfig.CallalorHyDl);
				} else {
					sb.Append("<div class=\"midlog\">\n");
					sb.Append("<form action=\"?action=ok\" method=\"post\" >");
					if(HttpContext.Current.Session[AllVar.SesDsfdlId]!=null) {
						sb.Append("<script type=\"text/javascript\" src=\"http://qzonestyle.gtimg.cn/qzone/openapi/qc_loader.js\" data-appid=\"YOUR_QQ_APP_ID\" data-redirecturi=\"http://www.site.example/member/connect.aspx\" charset=\"utf-8\"></script>\n");
					}
					
					sb.Append("<div class=\"t\">");
					sb.Append("<h1>会员登录</h1><b>Login</b>");
					sb.Append("</div>");
					sb.Append("<div class=\"l\">\n");
					sb.Append("<div class=\"kj\">\n");
					sb.Append("<span>帐    号：</span>");
					sb.Append("<input type=\"text\" class=\"srk\" required name=\"CallalorYhm\" value=\"\" />");
					sb.Append("</div>");
					sb.Append("<div class=\"kj\">\n");
					sb.Append("<span>密    码：</span>");
					sb.Append("<input type=\"password\" class=\"srk\" required name=\"CallalorPwd\" value=\"\" />");
					sb.Append("</div>");
					if(HdhDataGet.GetCsbData("donforwebsiteyzm")=="y") {
						sb.Append("<div class=\"kj\">\n");
						sb.Append("<span>验证码：</span>");
						sb.Append("<input type=\"text\" class=\"yzk\" name=\"CallalorYzm\" onf ocus=\"document.getElementById('yzm').src='../yzm.aspx';\" value=\"\" />");
						sb.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx?a=' + Math.random()\" class=\"yzm\" />");
						sb.Append("</div>");
					}
					sb.Append("<div class=\"ts\" >\n");
					// This checkbox shares the name CallalorYn with the registration agreement
					// box; in loginok it only chooses the cookie lifetime.
					sb.Append("<input type=\"checkbox\" id=\"CallalorYn\" name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorYn\">一周内自动登录</label>");
					sb.Append("</div>");
					sb.Append("<div class=\"kj\">\n");
					sb.Append("<input type=\"submit\" class=\"tjk_red\" name=\"tjk\" value=\"登录\" />");
					// The hidden field posts "loginok", which routes the submitted form to the
					// login handler.
					sb.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm,"loginok"));
					sb.Append("</div>");
					sb.Append("<div class=\"kj\">\n");
					sb.Append("<span id=\"qqLoginBtn\"></span>\n");
					// The button script fills the qqLoginBtn span through the loader that the head
					// includes only when SesDsfdlId is set.
					sb.Append("<script type=\"text/javascript\">\n");
					sb.Append("    QC.Login({\n");
					sb.Append("       //btnId：插入按钮的节点id，必选\n");
					sb.Append("       btnId:\"qqLoginBtn\",    \n");
					sb.Append("       //用户需要确认的scope授权项，可选，默认all\n");
					sb.Append("       scope:\"all\",\n");
					sb.Append("       //按钮尺寸，可用值[A_XL| A_L| A_M| A_S|  B_M| B_S| C_S]，可选，默认B_S\n");
					sb.Append("       size: \"A_XL\"\n");
					sb.Append("   });\n");
					sb.Append("</script>\n");
					sb.Append("</div>");						
					sb.Append("</div>");
					sb.Append("<div class=\"c\"></div>\n");
					sb.Append("<div class=\"r\">\n");
					sb.Append("<dl>");
					// The register link reopens this page with "regone", which shows the
					// registration form or its configured redirect.
					sb.Append("<a href=\"?"+AllVar.HdhVarZblm+"=regone\" class=\"tjk_green\">立即注册</a>");
					sb.Append("</dl>");
					sb.Append("</div>\n");
					sb.Append("</div>\n");
				}
				break;
			}
		} else {
			sb.Append("<div class=\"mid\">\n");
			sb.Append("<div class=\"l\">\n"+Mem.memlmenu()+"</div>");
			sb.Append("<div class=\"r\">\n");
			// For a signed-in member, the main panel is added only when their CallalorYn is "y",
			// when the request parameter is "tcdl", or when GetMemDefChecked() is true; otherwise
			// only the menu is shown.
			Sql="select CallalorYn from "+AllVar.SjkQz()+"CallalorHysj where CallalorYh='"+SqlText(AldaRaFun.FunGetSesVal(AllVar.SesMem))+"'";
			if(AldaRaData.GetFieldValue(Sql,"CallalorYn")=="y"||
				CallalorKenbest == "tcdl" || HdhDataGet.GetMemDefChecked()) {
                sb.Append(Mem.memmain());
			}
			sb.Append("</div>\n");
			sb.Append("</div>\n");
		}
		if(!HdhDataGet.GetCsYn("donformemberyn")) { AldaRaFun.AldaRaOver(AllVar.DVarKg); }
		sb.Append("<div class=\"fot\">\n");
		sb.Append("</div>\n");
		sb.Append("</body>\n");
		sb.Append("</html>\n");
		// Every non-early path ends here: the finished HTML and apiConfig go to HdhRunIsOk, and
		// its result becomes the page output.
		HdhListStr=HdhDoDef.HdhRunIsOk(sb.ToString(), apiConfig);
	}
}
