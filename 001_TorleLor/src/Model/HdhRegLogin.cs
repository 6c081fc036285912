/*
 * Handles member sign-up and sign-in for a web site: it renders registration and login forms as
 * HTML strings, then processes their posted fields against the member table. The form builders
 * emit the field names (CallalorYhm, CallalorPwd, CallalorTwo, CallalorXm, CallalorHyqy,
 * CallalorHylb, CallalorMob, CallalorEmail, CallalorYzm, CallalorYn) that HdhRegisterOk and
 * HdhLoginOk later read back from the request, so both sides must change together. Successful
 * registration or login writes the member name into the session under AllVar.SesMem and into a
 * cookie. HdhGetLogionCookies rebuilds that session entry from the cookie when it is missing. SQL
 * text is built by concatenation, with HdhSqlStr doubling quotes in free-text values placed inside
 * quotes.
 */
using System;
using System.Text;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using FennoNor;
using AldaRaSub;
using TalraRa;
using TalraRa.PrivaNix;
using TorleLor.Share;

namespace TorleLor.Model
{
    /// <summary>
    /// Holds no member state beyond the FentaToPublic field; each method reads what it needs from
    /// the current request, session and database through AldaRaFun and AldaRaData.
    /// </summary>
    public class HdhRegLogin
    {
        #region 类初始化
        /// <summary>
        /// Helper instance; HdhSjRegister uses it to append memhideinput output, while HdhSjLogin
        /// creates its own local instance with the same name.
        /// </summary>
        TorleLor.Share.FentaToPublic FentaToPublic = new TorleLor.Share.FentaToPublic();
        #endregion

        #region SQL字符串转义
        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling every apostrophe, and
        /// turns null into an empty string. For example O'Neil becomes O''Neil, which the database
        /// reads back as O'Neil. Callers still add the surrounding quotes themselves.
        /// </summary>
        private static string HdhSqlStr(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
        #endregion

        #region ====登录判断====
        /// <summary>
        /// Restores the logged-in member into the session from the cookie when the SesMem session
        /// entry is empty or blank; if the session already holds a name, the cookie is not read at
        /// all. Call it before code that checks SesMem on a request.
        /// </summary>
        public void HdhGetLogionCookies()
        {
            if (AldaRaFun.FunGetSesVal(AllVar.SesMem).Trim().Length.Equals(0))
            {
                BeltedorEnCallalorHysj HdhEnHysj = new BeltedorEnCallalorHysj();
                // Reads the member value stored under CokMemUse in the CokMemSet cookie; setValue
                // below looks that value up by the CallalorUser column, which HdhLoginOk fills
                // from the typed login name.
                string Cok = AldaRaFun.AldaRaCookiesGet(AllVar.CokMemSet, AllVar.CokMemUse, true);
                HdhEnHysj.setValue(Cok, "CallalorUser", "", false);
                // Only a loaded record whose CallalorYh is longer than two characters after
                // trimming counts as found; a failed lookup leaves the session untouched.
                if (HdhEnHysj.CallalorYh.Trim().Length > 2)
                {
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, HdhEnHysj.CallalorYh);
                    AldaRaFun.AldaRaSetSesVal(AllVar.MemName, HdhEnHysj.CallalorXm);
                }
            }
        }

        #endregion

        #region 注册操作
        /// <summary>
        /// Processes a posted registration form and returns "1|" plus the generated member name on
        /// success, or "0" when the chosen login name already exists. Validation failures go
        /// through FunHistoryBack with a message. The row is inserted first and its CallalorYh is
        /// then rewritten from the new CallalorId, so the record ends up with two names:
        /// CallalorUser keeps what the user typed and CallalorYh holds the generated one.
        /// </summary>
        public string HdhRegisterOk(GetBeltedor Gh)
        {
            string HdhResult = "";
            BeltedorEnCallalorHysj HdhEnHysj = new BeltedorEnCallalorHysj();
            string uname, pwd, pwd1, cmd;
            // Defaults used when no CallalorXtsz row matches HdhHylbdz; they are inserted
            // unquoted, so they must stay numeric text.
            string HdhDjz = "0";
            string HdhCsjf = "0";
            string HdhCsje = "0";
            string HdhHylbdz;
            // AldaRaGetNum turns the posted radio values into numbers, so these two go into the
            // insert without quotes; the forms in this class post a hidden 0 when no choice list
            // is shown.
            string HdhCsqx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequestPost("CallalorHylb")).ToString();
            string HdhCsqy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequestPost("CallalorHyqy")).ToString();
            string HdhXb = AldaRaFun.AldaRaRequestSubStr("CallalorXb", 1, 0);
            string HdhSfz = AldaRaFun.AldaRaRequestSubStr("CallalorSfz", 18, 0);
            // The forms in this class do not render the birth date, address, gender or ID fields,
            // so they come back empty; an empty birth date is written as SQL null below.
            string HdhCsrq = AldaRaFun.AldaRaRequest("CallalorCsrq", 0);
            string HdhLxdz = AldaRaFun.AldaRaRequestSubStr("CallalorLxdz", 100, 0);
            string HdhJgdz = AldaRaFun.AldaRaRequestSubStr("CallalorJgdz", 100, 0);
            string HdhMz = AldaRaFun.AldaRaRequestSubStr("CallalorMz", 50, 0);
            // Picks the setting category whose CallalorXtsz row supplies the starting CallalorDjz,
            // CallalorCsjf and CallalorCsje values; it is concatenated unquoted into the where
            // clause below.
            HdhHylbdz = BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberZbMc);
            // The agreement checkbox posts CallalorYn=1; any other value, including an unchecked
            // box that posts nothing, is rejected.
            if (AldaRaFun.AldaRaRequest("CallalorYn", 0) != "1")
            {
                AldaRaFun.FunHistoryBack("操作错误！--018");
            }
            // Apostrophes and spaces are stripped rather than escaped, which is why uname is later
            // placed in quotes without HdhSqlStr; for example " a'b c " becomes "abc".
            uname = AldaRaFun.AldaRaRequest("CallalorYhm", 0).Trim().Replace("'", "").Replace(" ", "");
            HdhEnHysj.setValue(uname, "CallalorUser", "", false);
            // An empty CallalorId after the lookup by CallalorUser means the name is free; an
            // existing name skips all the work below and returns "0".
            if (HdhEnHysj.CallalorId.Trim().Length == 0)
            {
                // Reserved names are compared in lower case, so "Admin" is caught when
                // AllVar.HdhSysNoRegUser holds "admin".
                if (AllVar.HdhSysNoRegUser.Contains(uname.ToLower()))
                {
                    AldaRaFun.FunHistoryBack("不能使用“" + uname + "”作为用户名！");
                }
                websafe.OutFeiFa(uname, "");
                // The captcha is verified only when the donforwebsiteyzm setting is "y", the same
                // condition under which the forms render the CallalorYzm field.
                if (BeltedorDataProcess.GetCsbData("donforwebsiteyzm") == "y")
                {
                    TalraRa.BeltedorModel.HdhVerifiCode.DoVerifiUserOk();
                }
                // Accepted length is 5 to 20 characters, measured after spaces and apostrophes
                // were stripped.
                if (uname.Length > 20 || uname.Length < 5)
                {
                    AldaRaFun.FunHistoryBack("用户名长度限制在“5-10”字符的长度");
                }
                // Length is checked on the raw password; only its AldaRaGetMd5 hash is stored, and
                // HdhLoginOk hashes each login attempt the same way before comparing.
                string pwd0 = AldaRaFun.AldaRaRequest("CallalorPwd", 0);
                if (pwd0.Length < 6)
                {
                    AldaRaFun.FunHistoryBack("密码小于6位数！");
                }
                pwd1 = AldaRaFun.AldaRaRequest("CallalorTwo", 0);
                if (pwd0 != pwd1)
                {
                    AldaRaFun.FunHistoryBack("两次密码输入不一致");
                }
                string mob = AldaRaFun.AldaRaRequest("CallalorMob", 0);
                websafe.OutFeiFa(mob, "");
                string email = AldaRaFun.AldaRaRequest("CallalorEmail", 0);
                websafe.OutFeiFa(email, "");
                string xm = AldaRaFun.AldaRaRequest("CallalorXm", 0);
                websafe.OutFeiFa(xm, "");
                pwd = AldaRaFun.AldaRaGetMd5(pwd0);
                // A member may not take a name already present in the admin column of
                // CallalorGlcy.
                cmd = "select count(1) from " + AllVar.SjkQz() + "CallalorGlcy where admin='" + uname + "'";
                if (AldaRaData.CountCmd(cmd) > 0)
                {
                    AldaRaFun.FunHistoryBack("不能与管理员同名");
                }
                cmd = "select CallalorDjz,CallalorCsjf,CallalorCsje From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + HdhHylbdz;
                // Only the first matching row is used, and columns are read by position, so the
                // select list order CallalorDjz, CallalorCsjf, CallalorCsje must stay as written.
                using (DataTable Dt = AldaRaData.GetDataTable(cmd))
                {
                    if (Dt.Rows.Count > 0)
                    {
                        DataRow Dr = Dt.Rows[0];
                        HdhDjz = Dr[0].ToString();
                        HdhCsjf = Dr[1].ToString();
                        HdhCsje = Dr[2].ToString();
                    }
                }
                // AldaRaDataType decides how the birth date literal is written: a trimmed value
                // shorter than two characters gives null, "2" gives a #...# literal with any #
                // removed from the input, and other values give a quoted string.
                string cer = Gh.AldaRaDataType;
                string sj = "";
                if (HdhCsrq.Trim().Length < 2)
                {
                    sj = "null";
                }
                else if (cer == "2")
                {
                    sj = "#" + HdhSqlStr(HdhCsrq).Replace("#", "") + "#";
                }
                else
                {
                    sj = "'" + HdhSqlStr(HdhCsrq) + "'";
                }
                // The SesDsfdl session entry selects the insert: blank means a plain sign-up; a
                // value containing VarFglDh after its first character also stores the text before
                // the first VarFglDh in CallalorDsfId; anything else, including a separator at
                // position 0, uses the plain column list again.
                if (string.IsNullOrWhiteSpace(AldaRaFun.FunGetSesVal(AllVar.SesDsfdl)))
                {
                    // Both CallalorYh and CallalorUser start as the typed name; the update after
                    // the insert replaces CallalorYh only.
                    cmd = "insert into " + AllVar.SjkQz() + @"CallalorHysj(CallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser) 
                 values('" + uname + "','" + pwd + "','" + HdhSqlStr(mob) + "','" + HdhSqlStr(email) + "','" + HdhSqlStr(AldaRaFun.AldaRaGetIp()) + "'," + HdhDjz + "," + HdhCsjf + "," + HdhCsje + "," + HdhCsqx + "," + HdhCsqy + ",'" + HdhSqlStr(xm) + "','" + HdhSqlStr(HdhXb) + "','" + HdhSqlStr(HdhSfz) + "'," + sj + ",'" + HdhSqlStr(HdhLxdz) + "','" + HdhSqlStr(HdhJgdz) + "','" + HdhSqlStr(HdhMz) + "','" + uname + "')";
                }
                else if (AldaRaFun.FunGetSesVal(AllVar.SesDsfdl).IndexOf(AllVar.VarFglDh) > 0)
                {
                    cmd = "insert into " + AllVar.SjkQz() + @"CallalorHysj(
CallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,CallalorDsfId,CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser) 
values('" + uname + "','" + pwd + "','" + HdhSqlStr(mob) + "','" + HdhSqlStr(email) + "','" + HdhSqlStr(AldaRaFun.AldaRaGetIp()) + "'," + HdhDjz + "," + HdhCsjf + "," + HdhCsje + ",'" + HdhSqlStr(AldaRaFun.FunGetSesVal(AllVar.SesDsfdl).Split(AllVar.VarFglDh)[0]) + "'," + HdhCsqx + "," + HdhCsqy + ",'" + HdhSqlStr(xm) + "','" + HdhSqlStr(HdhXb) + "','" + HdhSqlStr(HdhSfz) + "'," + sj + ",'" + HdhSqlStr(HdhLxdz) + "','" + HdhSqlStr(HdhJgdz) + "','" + HdhSqlStr(HdhMz) + "','" + uname + "')";
                }
                else
                {
                    cmd = "insert into " + AllVar.SjkQz() + @"CallalorHysj(CallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser) 
values('" + uname + "','" + pwd + "','" + HdhSqlStr(mob) + "','" + HdhSqlStr(email) + "','" + HdhSqlStr(AldaRaFun.AldaRaGetIp()) + "'," + HdhDjz + "," + HdhCsjf + "," + HdhCsje + "," + HdhCsqx + "," + HdhCsqy + ",'" + HdhSqlStr(xm) + "','" + HdhSqlStr(HdhXb) + "','" + HdhSqlStr(HdhSfz) + "'," + sj + ",'" + HdhSqlStr(HdhLxdz) + "','" + HdhSqlStr(HdhJgdz) + "','" + HdhSqlStr(HdhMz) + "','" + uname + "')";
                }
                AldaRaData.ExecuteCmd(cmd);
                // The new row is found again by CallalorUser, which relies on that name being
                // unique, as checked at the top of this branch.
                cmd = "select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorUser='" + uname + "'";
                string U2 = uname;
                // The generated member name is the current date as yyyyMMdd followed by the new
                // CallalorId, so id 57 gives eight date digits then 57; U2 keeps the typed name so
                // the update can find the row.
                uname = DateTime.Now.ToString("yyyyMMdd") + AldaRaData.GetFieldValue(cmd, "CallalorId");
                cmd = "update " + AllVar.SjkQz() + "CallalorHysj set  CallalorYh='" + uname + "' where CallalorUser='" + U2 + "'";
                AldaRaData.ExecuteCmd(cmd);
                // From here the session and cookie carry the generated name, not the typed login
                // name.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, uname);//将用户名加入到Session中
                Dictionary<string, string> parameters = new Dictionary<string, string>();//实例化lists  
                parameters.Add(AllVar.CokMemUse, uname);
                parameters.Add(AllVar.CokMemPwd, "");
                // The cookie stores the name under CokMemUse and an empty CokMemPwd entry; 7 is
                // passed as the lifetime argument, the same value HdhLoginOk uses for remembered
                // logins.
                AldaRaFun.AldaRaCookiesDicSet(AllVar.CokMemSet, parameters, 7, true);
                // Callers split on "|" to tell this result from the "0" returned for a taken name.
                HdhResult = "1|" + uname;
            }
            else
            {
                HdhResult = "0";
            }
            return HdhResult;
        }

        #endregion

        #region 登录状态操作
        /// <summary>
        /// Checks posted login credentials and returns "1|" with a success message or "0|" with a
        /// failure message. On success it sets the cookie and session entries, stamps login time,
        /// IP and a count on the member row, and moves CallalorGwc rows keyed by the session id
        /// over to the member.
        /// </summary>
        public string HdhLoginOk()
        {
            BeltedorEnCallalorHysj BeltedorEnCallalorHysj = new BeltedorEnCallalorHysj();
            string UserMessage = "";
            string username = AldaRaFun.AldaRaRequest("CallalorYhm", 0);
            string password = AldaRaFun.AldaRaRequest("CallalorPwd", 0);
            string cmd = "";
            // The login form reuses the CallalorYn field name for its remember-me checkbox, whose
            // value is 1.
            string threeDay = AldaRaFun.AldaRaRequest("CallalorYn", 0);
            DateTime LastLoginTime = DateTime.Now;
            websafe.OutFeiFa(username, "");
            // The name passes through OutFeiFa and AldaRaReplaceHtml before the lookup.
            username = AldaRaFun.AldaRaReplaceHtml(username,0);
            if (BeltedorDataProcess.GetCsbData("donforwebsiteyzm") == "y")
            {
                //执行验证码的验证
                TalraRa.BeltedorModel.HdhVerifiCode.DoVerifiUserOk();
            }
            // Must use the same AldaRaGetMd5 as registration, or no stored password will match.
            password = AldaRaFun.AldaRaGetMd5(password);
            string ipK = HdhSqlStr(AldaRaFun.AldaRaGetIp());
            // DateTime.ToString() with no format uses the server's current culture, so the stored
            // text depends on that setting.
            string time = LastLoginTime.ToString();
            BeltedorEnCallalorHysj.setValue(username, "CallalorUser", password, false);
            // A CallalorYh of fewer than two characters after trimming means no row matched the
            // name and hash.
            if (BeltedorEnCallalorHysj.CallalorYh.Trim().Length < 2)
            {
                UserMessage = "0|登录失败，用户名或密码错误！";
            }
            else
            {
                // A checked box passes 7 as the cookie lifetime, an unchecked one passes 1; the
                // cookie holds the typed login name, which HdhGetLogionCookies looks up by
                // CallalorUser.
                if (threeDay == "1")
                {
                    AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, username, 7, true);
                }
                else
                {
                    AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, username, 1, true);
                }
                AldaRaFun.AldaRaSetSesVal(AllVar.HdhMemberLbMc, BeltedorEnCallalorHysj.CallalorHyLb);//会员类型ID
                // The updates below key on CallalorYh, the generated member name, not on what was
                // typed.
                string Mem_Name = BeltedorEnCallalorHysj.CallalorYh;
                // Fills in the IP only on this member's CallalorWzlr rows that have none yet; rows
                // that already carry an IP keep it.
                cmd = "update " + AllVar.SjkQz() + "CallalorWzlr set CallalorIpdz='" + HdhSqlStr(AldaRaFun.AldaRaGetIp()) + "' where (CallalorIpdz='' or CallalorIpdz is null) and CallalorYh='" + Mem_Name + "'";
                AldaRaData.ExecuteCmd(cmd);
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, Mem_Name);//将用户名加入到Session中
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, BeltedorEnCallalorHysj.CallalorXm);
                // Same three-way choice as in registration: no SesDsfdl entry, an entry with
                // VarFglDh after its first character (also saving the text before it to
                // CallalorDsfId), or any other entry. This test checks the raw session object for
                // null, so an empty string reaches the last branch through IndexOf returning -1.
                if (System.Web.HttpContext.Current.Session[AllVar.SesDsfdl] == null)
                {
                    cmd = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorDlsj='" + time + "',CallalorDlip='" + ipK + "',CallalorDlcs=CallalorDlcs+1 Where CallalorYh='" + Mem_Name + "'";
                }
                else if (AldaRaFun.FunGetSesVal(AllVar.SesDsfdl).IndexOf(AllVar.VarFglDh) > 0)
                {
                    cmd = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorDlsj='" + time + "',CallalorDlip='" + ipK + "',CallalorDlcs=CallalorDlcs+1,CallalorDsfId='" + HdhSqlStr(System.Web.HttpContext.Current.Session[AllVar.SesDsfdl].ToString().Split(AllVar.VarFglDh)[0]) + "' Where CallalorYh='" + Mem_Name + "'";
                }
                else
                {
                    cmd = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorDlsj='" + time + "',CallalorDlip='" + ipK + "',CallalorDlcs=CallalorDlcs+1 Where CallalorYh='" + Mem_Name + "'";
                }
                AldaRaData.ExecuteCmd(cmd);
                // Rows in CallalorGwc stored under the ASP.NET session id before login are
                // reassigned to the member name; this must run while the session id is still the
                // one used before login.
                cmd = "update " + AllVar.SjkQz() + "CallalorGwc Set CallalorYh='" + Mem_Name + "' Where CallalorYh='" + System.Web.HttpContext.Current.Session.SessionID + "'";
                AldaRaData.ExecuteCmd(cmd);
                UserMessage = "1|登录成功！";
            }
            return UserMessage;
        }
        #endregion

        #region 注册表单
        /// <summary>
        /// Builds the desktop registration form, or, when CallalorHyJc has more than one character
        /// after trimming, calls AldaRaToDirection with it and returns an empty string.
        /// </summary>
        public string HdhDnRegister(GetBeltedor Gh)
        {
            StringBuilder SB = new StringBuilder();
            if (Gh.GhCallalorBeltedor.CallalorHyJc.Trim().Length > 1)
            {
                AldaRaFun.AldaRaToDirection(Gh.GhCallalorBeltedor.CallalorHyJc);
            }
            else
            {
                SB.Append("<div class=\"midlog\">\n");
                // Posts back to the same page with action=ok; the field names below are the ones
                // HdhRegisterOk reads.
                SB.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
                SB.Append("<div class=\"t\">\n");
                SB.Append("<h1>会员注册</h1>\n<b>Login</b>\n");
                SB.Append("</div>\n");
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n帐    号：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                // HdhRegisterOk enforces the 5 to 20 length after stripping spaces and
                // apostrophes.
                SB.Append("<div><input type=\"text\" required name=\"CallalorYhm\" class=\"srk\"><div>\n");
                SB.Append("<i>（5-20位字母、数字或下划线组合，首字符必须为字母！）</i>\n");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n密    码：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                SB.Append("<div><input type=\"password\" required name=\"CallalorPwd\" class=\"srk\"><div>\n");
                SB.Append("<i>（为了您的帐户安全，强烈建议您的密码使用字符+数字等多种不同类型的组合，并且密码长度大于6位！）</i>\n");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n确认密码：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                SB.Append("<div><input type=\"password\" required name=\"CallalorTwo\" class=\"srk\"><div>\n");
                SB.Append("<i>（确保密码输入正确。）</i>\n");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n姓名：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                SB.Append("<div><input type=\"text\" required name=\"CallalorXm\" class=\"srk\"><div>\n");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
                string myID;
                string myName;
                // The region block appears only if at least one enabled (CallalorYn='y')
                // CallalorXtsz row exists for this category; the count query and the list query
                // use the same filter.
                string Hyqy_Id = BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberQyMc);
                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + Hyqy_Id) > 0)
                {
                    SB.Append("<dl>\n");
                    SB.Append("<dt>\n");
                    SB.Append("<em>*</em>\n城市区域：\n");
                    SB.Append("</dt>\n");
                    SB.Append("<dd>\n");
                    SB.Append("<div>");
                    using (DataTable Dt = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + Hyqy_Id))
                    {
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            myID = Dr[0].ToString();
                            myName = Dr[1].ToString();
                            // Each enabled row becomes a radio button whose value is its
                            // CallalorId; sharing the name CallalorHyqy makes them one group, and
                            // required forces a choice in the browser.
                            SB.Append("<label for=\"Hyqy" + myID + "\"><input type=\"radio\" id=\"Hyqy" + myID + "\"  value=\"" + myID + "\"' required name=\"CallalorHyqy\" >" + myName + "</Label>&nbsp;&nbsp;");
                        }
                    }
                    SB.Append("<div>\n");
                    SB.Append("</dd>\n");
                    SB.Append("</dl>\n");
                }
                else
                {
                    // With no choices, a hidden 0 is posted so HdhRegisterOk still gets a number
                    // for CallalorHyqy.
                    SB.Append("<input type=\"hidden\" name=\"CallalorHyqy\" value=\"0\">\n");
                }
                // Same pattern for the list posted as CallalorHylb; this one keys on
                // HdhMemberLbMc, while HdhRegisterOk reads its starting values under
                // HdhMemberZbMc.
                string Hylx_Id = BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberLbMc);
                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + Hylx_Id) > 0)
                {
                    SB.Append("<dl>\n");
                    SB.Append("<dt>\n");
                    SB.Append("<em>*</em>\n会员类型：\n");
                    SB.Append("</dt>\n");
                    SB.Append("<dd>\n");
                    SB.Append("<div>");
                    using (DataTable Dt = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + Hylx_Id))
                    {
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            myID = Dr[0].ToString();
                            myName = Dr[1].ToString();
                            SB.Append("<label for=\"Hylb" + myID + "\"><input type=\"radio\" id=\"Hylb" + myID + "\"  value=\"" + myID + "\"' required name=\"CallalorHylb\" >" + myName + "</Label>&nbsp;&nbsp;");
                        }
                    }
                    SB.Append("<div>\n");
                    SB.Append("</dd>\n");
                    SB.Append("</dl>\n");
                }
                else
                {
                    SB.Append("<input type=\"hidden\" name=\"CallalorHylb\" value=\"0\">\n");
                }
                // The mobile field appears only when _boolDonforhdhkqhysm is set; otherwise
                // CallalorMob is not posted.
                if (Gh._boolDonforhdhkqhysm)
                {
                    SB.Append("<dl>\n");
                    SB.Append("<dt>\n");
                    SB.Append("<em>*</em>\n手机号码：\n");
                    SB.Append("</dt>\n");
                    SB.Append("<dd>\n");
                    SB.Append("<div><input type=\"text\" required name=\"CallalorMob\" class=\"srk\"><div>\n");
                    SB.Append("<i>（填写正确的手机号码）</i>\n");
                    SB.Append("</dd>\n");
                    SB.Append("</dl>\n");
                }
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\nEmail：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                SB.Append("<div><input type=\"text\" required name=\"CallalorEmail\" class=\"srk\"><div>\n");
                SB.Append("<i>（填写正确的邮箱地址，忘记密码时可以通过邮箱找回）</i>\n");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
                // Shown under the same setting that makes HdhRegisterOk verify the captcha, so the
                // two conditions must stay in step.
                if (BeltedorDataProcess.GetCsbData("donforwebsiteyzm") == "y")
                {
                    SB.Append("<dl>\n");
                    SB.Append("<dt>\n");
                    SB.Append("<em>*</em>\n验证码：\n");
                    SB.Append("</dt>\n");
                    SB.Append("<dd>\n");
                    SB.Append("<div><input type=\"text\" required name=\"CallalorYzm\" class=\"yzk\" />\n");
                    // The random query parameter makes the browser fetch a new image instead of
                    // reusing a cached one.
                    SB.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx?a=' + Math.random()\" />");
                    SB.Append("<div></dd>\n");
                    SB.Append("</dl>\n");
                }
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n注册条款：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                SB.Append("<div class=\"ts\" >\n");
                // Posts CallalorYn=1, the value HdhRegisterOk requires before it does anything
                // else.
                SB.Append("<input type=\"checkbox\" id=\"CallalorXz\" required name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorXz\">我已仔细阅读并接受注册许可协议。【<a href=\"#\" onclick=\"document.getElementById('zjxkxy').style.display='block';\">注册许可协议</a>】</label>");
                SB.Append("</div>");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
                // Adds the BtnSubHide output for CallalorKenbest with regok next to the submit
                // button.
                SB.Append(TalraRa.HdhStruct.BtnSubHide("CallalorKenbest", "regok", ""));
                SB.Append("<input type=\"submit\" value=\"立即注册\" class=\"tjk_orange\" >");
                SB.Append("</form>");
                SB.Append("</div>\n");
                // The agreement text from DoGetMk(BeltedorSetMk.Hyjcxy) sits in the zjxkxy block
                // that the agreement link shows and the OK link hides.
                SB.Append("<div id=\"zjxkxy\">");
                SB.Append("<span>");
                SB.Append(BeltedorDataProcess.DoGetMk(BeltedorSetMk.Hyjcxy));
                SB.Append("</span>");
                SB.Append("<a class=\"tjk_green\" onclick=\"document.getElementById('zjxkxy').style.display='none';\">OK</a>");
                SB.Append("</div>\n");
            }
            return SB.ToString();
        }

        /// <summary>
        /// Mobile variant of the registration form with the same posted field names, plus the
        /// hidden inputs that memhideinput builds from the given request. It places the mobile
        /// field before the region list, stacks the radio buttons, and has no redirect check.
        /// </summary>
        public string HdhSjRegister(GetBeltedor Gh, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr)
        {
            StringBuilder SB = new StringBuilder();
            SB.Append("<div class=\"midlog\">\n");
            SB.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" id=\"regone\" >\n");
            SB.Append("<div class=\"t\">\n");
            SB.Append("<h1>会员注册</h1>\n<b>Login</b>\n");
            SB.Append("</div>\n");
            SB.Append("<dl>\n");
            SB.Append("<dt>\n");
            SB.Append("<em>*</em>\n帐    号：\n");
            SB.Append("</dt>\n");
            SB.Append("<dd>\n");
            SB.Append("<div><input type=\"text\" name=\"CallalorYhm\"  required class=\"srk\"><div>\n");
            SB.Append("<i>（5-20位字母、数字或下划线组合，首字符必须为字母！）</i>\n");
            SB.Append("</dd>\n");
            SB.Append("</dl>\n");
            SB.Append("<dl>\n");
            SB.Append("<dt>\n");
            SB.Append("<em>*</em>\n密    码：\n");
            SB.Append("</dt>\n");
            SB.Append("<dd>\n");
            SB.Append("<div><input type=\"password\" name=\"CallalorPwd\" required class=\"srk\"><div>\n");
            SB.Append("<i>（为了您的帐户安全，强烈建议您的密码使用字符+数字等多种不同类型的组合，并且密码长度大于6位。！）</i>\n");
            SB.Append("</dd>\n");
            SB.Append("</dl>\n");
            SB.Append("<dl>\n");
            SB.Append("<dt>\n");
            SB.Append("<em>*</em>\n确认密码：\n");
            SB.Append("</dt>\n");
            SB.Append("<dd>\n");
            SB.Append("<div><input type=\"password\" name=\"CallalorTwo\" required class=\"srk\"><div>\n");
            SB.Append("<i>（确保密码输入正确。）</i>\n");
            SB.Append("</dd>\n");
            SB.Append("</dl>\n");
            SB.Append("<dl>\n");
            SB.Append("<dt>\n");
            SB.Append("<em>*</em>\n姓名：\n");
            SB.Append("</dt>\n");
            SB.Append("<dd>\n");
            SB.Append("<div><input type=\"text\" name=\"CallalorXm\" required class=\"srk\"><div>\n");
            SB.Append("</dd>\n");
            SB.Append("</dl>\n");
            if (Gh._boolDonforhdhkqhysm)
            {
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n手机号码：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                SB.Append("<div><input type=\"text\" name=\"CallalorMob\" required class=\"srk\"><div>\n");
                SB.Append("<i>（填写正确的手机号码）</i>\n");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
            }
            string myID;
            string myName;
            string Hyqy_Id = BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberQyMc);
            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + Hyqy_Id) > 0)
            {
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n城市区域：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                SB.Append("<div>");
                using (DataTable Dt = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + Hyqy_Id))
                {
                    // Each option ends with a line break so the choices stack vertically in the
                    // narrow layout.
                    foreach (DataRow Dr in Dt.Rows)
                    {
                        myID = Dr[0].ToString();
                        myName = Dr[1].ToString();
                        SB.Append("&nbsp;&nbsp;<label for=\"Hyqy" + myID + "\"><input type=\"radio\" id=\"Hyqy" + myID + "\"  value=\"" + myID + "\"' required name=\"CallalorHyqy\" >" + myName + "</Label><br>");
                    }
                }
                SB.Append("<div>\n");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
            }
            else
            {
                SB.Append("<input type=\"hidden\" name=\"CallalorHyqy\" value=\"0\">\n");
            }
            string Hylx_Id = BeltedorDataProcess.GetCallalorSetId(AllVar.HdhMemberLbMc);
            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + Hylx_Id) > 0)
            {
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n会员类型：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                SB.Append("<div>");
                using (DataTable Dt = AldaRaData.GetDataTable("select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + Hylx_Id))
                {
                    foreach (DataRow Dr in Dt.Rows)
                    {
                        myID = Dr[0].ToString();
                        myName = Dr[1].ToString();
                        SB.Append("&nbsp;&nbsp;<label for=\"Hylb" + myID + "\"><input type=\"radio\" id=\"Hylb" + myID + "\"  value=\"" + myID + "\"' required name=\"CallalorHylb\" >" + myName + "</Label><br>");
                    }
                }
                SB.Append("<div>\n");
                SB.Append("</dd>\n");
                SB.Append("</dl>\n");
            }
            else
            {
                SB.Append("<input type=\"hidden\" name=\"CallalorHylb\" value=\"0\">\n");
            }
            SB.Append("<dl>\n");
            SB.Append("<dt>\n");
            SB.Append("<em>*</em>\nEmail：\n");
            SB.Append("</dt>\n");
            SB.Append("<dd>\n");
            SB.Append("<div><input type=\"text\" name=\"CallalorEmail\" required class=\"srk\"><div>\n");
            SB.Append("<i>（填写正确的邮箱地址，忘记密码时可以通过邮箱找回）</i>\n");
            SB.Append("</dd>\n");
            SB.Append("</dl>\n");
            if (BeltedorDataProcess.GetCsbData("donforwebsiteyzm") == "y")
            {
                SB.Append("<dl>\n");
                SB.Append("<dt>\n");
                SB.Append("<em>*</em>\n验证码：\n");
                SB.Append("</dt>\n");
                SB.Append("<dd>\n");
                // The captcha image is reloaded from the plain URL when the field gets focus and
                // when the image is clicked.
                SB.Append("<div><input type=\"text\" name=\"CallalorYzm\" class=\"yzk\" onfocus=\"document.getElementById('yzm').src='../yzm.aspx';\" >\n");
                SB.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx';\" />");
                SB.Append("<div></dd>\n");
                SB.Append("</dl>\n");
            }
            SB.Append("<dl>\n");
            SB.Append("<dt>\n");
            SB.Append("<em>*</em>\n注册条款：\n");
            SB.Append("</dt>\n");
            SB.Append("<dd>\n");
            SB.Append("<div class=\"ts\" >\n");
            // This checkbox has no required attribute, so the browser does not demand it;
            // HdhRegisterOk still rejects a post without CallalorYn=1.
            SB.Append("<input type=\"checkbox\" id=\"CallalorXz\" name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorXz\">我已仔细阅读并接受注册许可协议。【<a href=\"#\" onclick=\"document.getElementById('zjxkxy').style.display='block';\">注册许可协议</a>】</label>");
            SB.Append("</div>");
            SB.Append("</dd>\n");
            SB.Append("</dl>\n");
            SB.Append(TalraRa.HdhStruct.BtnSubHide("CallalorKenbest", "regok", ""));
            SB.Append(FentaToPublic.memhideinput(Hegr));
            // Submitting through form.submit() from a link does not fire the form's onsubmit
            // handler or the browser's required-field checks, so checkreginfo does not run on this
            // path; the server checks in HdhRegisterOk still apply.
            SB.Append("<dl><div align='center'><a href=\"javascript:void(0)\" onclick=\"document.getElementById('regone').submit();\" class=\"tjk_red\">立即注册</a></div></dl>");
            SB.Append("</form>");
            SB.Append("</div>\n");
            SB.Append("<div id=\"zjxkxy\">");
            SB.Append("<span>");
            SB.Append(BeltedorDataProcess.DoGetMk(BeltedorSetMk.Hyjcxy));
            SB.Append("</span>");
            SB.Append("<a href=\"#\" class=\"tjk_green\" onclick=\"document.getElementById('zjxkxy').style.display='none';\" style='float: left;margin: 5px 5%;'>OK</a>");
            SB.Append("</div>\n");
            return SB.ToString();
        }

        /// <summary>
        /// Mobile login form posting CallalorYhm, CallalorPwd, the optional CallalorYzm and the
        /// CallalorYn remember box for HdhLoginOk. The local FentaToPublic hides the class field of
        /// the same name.
        /// </summary>
        public string HdhSjLogin(GetBeltedor Gh, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr)
        {
            StringBuilder sb = new StringBuilder();
            TorleLor.Share.FentaToPublic FentaToPublic = new TorleLor.Share.FentaToPublic();
            sb.Append("<div class=\"midlog\">\n");
            sb.Append("<form action=\"?action=ok\" method=\"post\" id=\"tform\" >");
            sb.Append("<div class=\"t\">");
            sb.Append("<h1>会员登录</h1><b>Login</b>");
            sb.Append("</div>");
            sb.Append("<dl>\n");
            sb.Append("<dt>\n");
            sb.Append("<em>*</em>\n您的帐号：\n");
            sb.Append("</dt>\n");
            sb.Append("<dd>\n");
            sb.Append("<div><input type=\"text\" class=\"srk\" placeholder='请输入登录帐号' name=\"CallalorYhm\" value=\"\" /><div>\n");
            sb.Append("</dd>\n");
            sb.Append("</dl>\n");
            sb.Append("<dl>\n");
            sb.Append("<dt>\n");
            sb.Append("<em>*</em>\n登录密码：\n");
            sb.Append("</dt>\n");
            sb.Append("<dd>\n");
            sb.Append("<div><input type=\"password\" class=\"srk\" placeholder='请输入登录密码' name=\"CallalorPwd\" value=\"\" /><div>\n");
            sb.Append("</dd>\n");
            sb.Append("</dl>\n");
            sb.Append("<div class=\"l\">\n");
            if (BeltedorDataProcess.GetCsbData("donforwebsiteyzm") == "y")
            {
                sb.Append("<div class=\"kj\">\n");
                sb.Append("<span>验证码：</span>");
                sb.Append("<input type=\"text\" class=\"yzk\" name=\"CallalorYzm\" onf ocus=\"document.getElementById('yzm').src='../yzm.aspx';\" value=\"\" />");
                sb.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx'\" class=\"yzm\" />");
                sb.Append("</div>");
            }
            sb.Append("<div class=\"ts\" >\n");
            // Value 1 makes HdhLoginOk pass 7 instead of 1 as the cookie lifetime.
            sb.Append("<input type=\"checkbox\" id=\"CallalorYn\" name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorYn\">一周内自动登录</label>");
            sb.Append("</div>");
            sb.Append("</div>");
            sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorKenbest", "loginok", ""));
            // The SetFormValue and memhideinput output go inside the form so they are posted with
            // the credentials.
            sb.Append(TalraRa.AldaRaGetSub.SetFormValue());
            sb.Append(FentaToPublic.memhideinput(Hegr));
            sb.Append("<dl><div align='center'><a href=\"javascript:void(0)\" onclick=\"document.getElementById('tform').submit();\" class=\"tjk_blue\">登录</a></div></dl>");
            // The register link is shown only when _boolDonformemberyn is set; it appends
            // &CallalorKenbest=regone to AdminHref, so AdminHref is expected to already carry a
            // query string.
            if (Gh._boolDonformemberyn)
            {
                sb.Append("<dl><div align='center'><a href=\"" + Hegr.AdminHref + "&CallalorKenbest=regone\" class=\"tjk_green\">立即注册</a></div></dl>");
            }
            sb.Append("</form>");
            sb.Append("</div>\n");
            return sb.ToString();
        }
        /// <summary>
        /// Desktop login form with a real submit button, an optional captcha and an external login
        /// button block, posting the same field names HdhLoginOk reads.
        /// </summary>
        public string HdhDnLogin(GetBeltedor Gh)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"midlog\">\n");
            sb.Append("<form action=\"?action=ok\" method=\"post\" >");
            // The external login loader script is added only when the SesDsfdlId session entry
            // exists; the QC.Login call below is written in every case.
            if (System.Web.HttpContext.Current.Session[AllVar.SesDsfdlId] != null)
            {
                sb.Append("<script type=\"text/javascript\" src=\"http://qzonestyle.gtimg.cn/qzone/openapi/qc_loader.js\" data-appid=\"YOUR_QQ_APP_ID\" data-redirecturi=\"http://www.member-site.example/member/connect.aspx\" charset=\"utf-8\"></script>\n");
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
            if (BeltedorDataProcess.GetCsbData("donforwebsiteyzm") == "y")
            {
                sb.Append("<div class=\"kj\">\n");
                sb.Append("<span>验证码：</span>");
                sb.Append("<input type=\"text\" class=\"yzk\" name=\"CallalorYzm\" onf ocus=\"document.getElementById('yzm').src='../yzm.aspx';\" value=\"\" />");
                sb.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx?a=' + Math.random()\" class=\"yzm\" />");
                sb.Append("</div>");
            }
            sb.Append("<div class=\"ts\" >\n");
            sb.Append("<input type=\"checkbox\" id=\"CallalorYn\" name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorYn\">一周内自动登录</label>");
            sb.Append("</div>");
            sb.Append("<div class=\"kj\">\n");
            sb.Append("<input type=\"submit\" class=\"tjk_red\" name=\"tjk\" value=\"登录\" />");
            sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorKenbest", "loginok", ""));
            sb.Append("</div>");
            sb.Append("<div class=\"kj\">\n");
            // QC.Login places its button into the qqLoginBtn span, so the span is written before
            // the script that looks it up by id.
            sb.Append("<span id=\"qqLoginBtn\"></span>\n");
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
            // The register link, relative to the current page, is shown only when
            // _boolDonformemberyn is set.
            if (Gh._boolDonformemberyn)
            {
                sb.Append("<div class=\"r\">\n");
                sb.Append("<dl>");
                sb.Append("<a href=\"?CallalorKenbest=regone\" class=\"tjk_green\">立即注册</a>");
                sb.Append("</dl>");
                sb.Append("</div>\n");
            }
            sb.Append("</div>\n");
            return sb.ToString();
        }
        #endregion
    }
}
