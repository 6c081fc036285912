/*
 * Handles member sign-up and sign-in for a web site. It builds the HTML registration and login
 * forms in desktop and mobile variants, and processes those forms when they are posted back. The
 * builders emit fields named CallalorYhm, CallalorPwd, CallalorTwo, CallalorXm, CallalorHyqy,
 * CallalorHylb, CallalorMob, CallalorEmail, CallalorYzm and CallalorYn, which are the names
 * HdhRegisterOk and HdhLoginOk read back. Both processing methods build SQL text by concatenation
 * against tables prefixed by AllVar.SjkQz(). Both leave the account in session key AllVar.SesMem
 * and in a cookie under AllVar.CokMemSet/CokMemUse, and HdhGetLogionCookies reads that same cookie
 * to refill an empty session.
 */
using System;
using System.Text;
using System.Data;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.HdhModel;
using AldaRaSub;
using FennoNor;
using System.Web;
using System.Web.SessionState;
using System.Security.Cryptography;
using System.Web.Security;
using TorleLor.Share;

namespace TorleLor.Model
{
    /// <summary>
    /// HdhLoginOk and HdhDnLogin read HttpContext.Current.Session directly, so they need a request
    /// that has session state enabled.
    /// </summary>
    public class HdhRegLogin
    {
        /// <summary>
        /// Shared helper used by HdhSjRegister for memhideinput. HdhSjLogin declares a local with
        /// the same name, which hides this field inside that method.
        /// </summary>
        FentaToPublic FentaToPublic = new FentaToPublic();
        /// <summary>
        /// 在Global里面获取会员cookies的值
        /// </summary>
        public void HdhGetLogionCookies()
        {
            // Runs only when the member session value is empty after trimming, so a session that
            // is already set is never replaced from the cookie.
            if (AldaRaFun.AldaRaGetSesVal(AllVar.SesMem).Trim().Length.Equals(0))
            {
                HdhEnCallalorHysj h1 = new HdhEnCallalorHysj();
                // The cookie is read with the same two keys that HdhRegisterOk and HdhLoginOk
                // write through AldaRaCookiesSet.
                string LogCok = AldaRaFun.AldaRaCookiesGet(AllVar.CokMemSet, AllVar.CokMemUse);
                // The raw cookie value is passed to setValue with the key "CallalorUser", the same
                // key that the registration duplicate check uses.
                h1.setValue(LogCok, "CallalorUser");
                // A CallalorYh longer than two characters after trimming counts as a loaded
                // record. Anything shorter leaves both session keys untouched.
                if (h1.CallalorYh.Trim().Length > 2)
                {
                    //判断是否存在用户名
                    AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, h1.CallalorYh);
                    // MemName is filled together with SesMem, so both session keys come from the
                    // same record.
                    AldaRaFun.AldaRaSetSesVal(AllVar.MemName, h1.CallalorXm);
                }
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlSafe(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g.
            // O'Neil becomes O''Neil. A null input is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 会员注册提交
        /// </summary>
        /// <returns></returns>
        public string HdhRegisterOk(GetHdh Gh)
        {
            // Returns "0" when the posted name already matches a record. Otherwise it returns "1|"
            // followed by the generated account string. Failed checks along the way call
            // AldaRaErrorToBack.
            string OutValue = "";
            HdhEnCallalorHysj h1 = new HdhEnCallalorHysj();
            string CallalorYh, CallalorMm, CallalorDzyj, DbStr, CallalorDsfId;
            // These defaults of "0" stay in place when CallalorXtsz has no row for CallalorDsfId.
            // They are inserted without quotes, so they have to remain numeric text.
            string CallalorZhjf = "0", CallalorZhje = "0", CallalorDjje = "0";
            string CallalorYn, CallalorUser;
            // These two values, and CallalorHyqy below, are the only posted fields passed through
            // AldaRaGetNum, and they are also the posted fields placed in the INSERT without
            // quotes.
            string CallalorHylb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequestPost("CallalorHylb")).ToString();
            string CallalorHyqy = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequestPost("CallalorHyqy")).ToString();
            // Each of these fields is read with its own length argument (1, 18, 100, 100, 50) and
            // then has its quotes doubled by SqlSafe.
            string CallalorXb = SqlSafe(AldaRaFun.AldaRaRequestSubStr("CallalorXb", 1));
            string CallalorSfz = SqlSafe(AldaRaFun.AldaRaRequestSubStr("CallalorSfz", 18));
            // The date field is read without a length argument. It decides the date literal built
            // further down.
            string CallalorCsrq = SqlSafe(AldaRaFun.AldaRaRequest("CallalorCsrq"));
            string CallalorLxdz = SqlSafe(AldaRaFun.AldaRaRequestSubStr("CallalorLxdz", 100));
            string CallalorJgdz = SqlSafe(AldaRaFun.AldaRaRequestSubStr("CallalorJgdz", 100));
            string CallalorMz = SqlSafe(AldaRaFun.AldaRaRequestSubStr("CallalorMz", 50));
            string CallalorSj = "";
            string CallalorXm = "";
            // This set id only selects the CallalorXtsz row that supplies the starting values. The
            // CallalorDsfId column in the INSERT is filled from the session instead.
            CallalorDsfId = HdhDataProcess.GetCallalorSetId(AllVar.HdhMemberZbMc);
            //协议条款
            CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
            // The agreement checkbox posts "1". Any other value goes to AldaRaErrorToBack.
            if (CallalorYn != "1")
            {
                AldaRaFun.AldaRaErrorToBack("操作错误！");
            }
            //用户名
            CallalorYh = AldaRaFun.AldaRaRequest("CallalorYhm").Trim();
            // Looking up the trimmed name under "CallalorUser" decides the whole method. An empty
            // CallalorId means there is no existing record, and only then is anything validated or
            // written. A match skips straight to returning "0".
            h1.setValue(CallalorYh, "CallalorUser");
            if(h1.CallalorId.Trim().Length == 0)
            {
                //判断是否为系统保留用户名
                if (AllVar.HdhSysNoRegUser.Contains(CallalorYh.ToLower()))
                {
                    // Reached when the lowercased name is in HdhSysNoRegUser; for example, "Admin"
                    // is looked up as "admin".
                    AldaRaFun.AldaRaErrorToBack("不能使用“" + CallalorYh + "”作为用户名！");
                }
                //检查是否非法
                AldaRaSafe.OutFeiFa(CallalorYh,"");
                //需要验证码验证
                if (HdhDataProcess.GetCsbData("donforwebsiteyzm") == "y")
                {
                    // The verification code is checked only when setting donforwebsiteyzm is "y".
                    // The form builders emit the CallalorYzm field under the same condition.
                    HdhVerifiCode.DoVerifiUserOk();
                }
                //判断用户名长度
                if (CallalorYh.Length > 20 || CallalorYh.Length < 5)
                {
                    // The condition accepts 5 to 20 characters inclusive; a 4-character or a
                    // 21-character name is rejected.
                    AldaRaFun.AldaRaErrorToBack("用户名长度限制在“5-10”字符的长度");
                }
                //密码
                CallalorMm = AldaRaFun.AldaRaRequest("CallalorPwd");
                // Length is measured on the raw posted text before hashing, so six or more
                // characters pass.
                if (CallalorMm.Length < 6)
                {
                    AldaRaFun.AldaRaErrorToBack("密码小于6位数！");
                }
                //确认密码
                CallalorUser = AldaRaFun.AldaRaRequest("CallalorTwo");
                // Both raw entries are compared before hashing. CallalorUser is only scratch space
                // here; later it takes the chosen name.
                if (CallalorMm != CallalorUser)
                {
                    AldaRaFun.AldaRaErrorToBack("两次密码输入不一致");
                }
                #region
                //手机号码
                CallalorSj = AldaRaFun.AldaRaRequest("CallalorMob");
                // OutFeiFa sees each value as typed, because quote doubling happens afterwards.
                AldaRaSafe.OutFeiFa(CallalorSj, "");
                //邮箱
                CallalorDzyj = AldaRaFun.AldaRaRequest("CallalorEmail");
                // The email value goes through the same raw check as the mobile number.
                AldaRaSafe.OutFeiFa(CallalorDzyj, "");
                //获取姓名
                CallalorXm = AldaRaFun.AldaRaRequest("CallalorXm");
                // The name field is checked raw as well, before escaping.
                AldaRaSafe.OutFeiFa(CallalorXm,"");
                // Escaping runs only after all OutFeiFa calls. Reversing the order would feed
                // doubled quotes to those checks.
                CallalorSj = SqlSafe(CallalorSj);
                // The escaped email is what goes into the CallalorDzyj column.
                CallalorDzyj = SqlSafe(CallalorDzyj);
                // The escaped name is what goes into the CallalorXm column.
                CallalorXm = SqlSafe(CallalorXm);
                #endregion
                //密码Md5加密
                CallalorMm = AldaRaFun.AldaRaGetMd5(CallalorMm);
                // The name is escaped only after the checks that needed the raw text. From here
                // on, CallalorYh is the SQL-ready form used in every statement. The password was
                // already replaced by its AldaRaGetMd5 output, the same call HdhLoginOk applies
                // before its lookup.
                CallalorYh = SqlSafe(CallalorYh);
                //检测是否与管理员重名
                DbStr = "select count(*) from " + AllVar.SjkQz() + "CallalorGlcy where admin='" + CallalorYh + "'";
                // Any CallalorGlcy row whose admin column equals the name blocks registration.
                if (AldaRaData.CountCmd(DbStr) > 0)
                {
                    //替换成不能与管理员重名
                    AldaRaFun.AldaRaErrorToBack("不能与管理员同名");
                }
                //需要缴纳会员费用
                DbStr = "select CallalorDjz,CallalorCsjf,CallalorCsje From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorLb=" + CallalorDsfId;
                // Only the first row is used, and its columns are read by position. Column 0 feeds
                // CallalorDjje, column 1 feeds CallalorZhjf, and column 2 feeds CallalorZhje.
                // Reordering the SELECT list would swap these values.
                using (DataTable dt = AldaRaData.GetDataTable(DbStr))
                {
                    if (dt.Rows.Count > 0)
                    {
                        // If several rows share this CallalorLb, the rest are ignored.
                        DataRow dr = dt.Rows[0];
                        CallalorZhjf = dr[1].ToString();
                        CallalorZhje = dr[2].ToString();
                        CallalorDjje = dr[0].ToString();
                    }
                }
                #region 插入会员信息
                // AldaRaDataType selects the date literal syntax used below.
                string cok2 = Gh.AldaRaDataType;
                string _jymmstr = "";
                // Fewer than two non-space characters stores SQL null, so an empty or
                // one-character entry gives a null date.
                if (CallalorCsrq.Trim().Length < 2)
                {
                    _jymmstr = "null";
                }
                else
                {
                    if (cok2 == "2")
                    {
                        // For type "2", any # inside the value is stripped and the value is
                        // wrapped in #, e.g. x#y becomes #xy#.
                        _jymmstr = "#" + CallalorCsrq.Replace("#", "") + "#";
                    }
                    else
                    {
                        // Every type other than "2" gets a single-quoted literal; the value was
                        // already quote-doubled on read.
                        _jymmstr = "'" + CallalorCsrq + "'";
                    }
                }

                //未使用第三方登录
                if (string.IsNullOrWhiteSpace(AldaRaFun.AldaRaGetSesVal(AllVar.SesDsfdl)))
                {
                    // The chosen name goes into both CallalorYh and CallalorUser. CallalorUser
                    // still finds the row after CallalorYh is rewritten below. CallalorDjje fills
                    // the CallalorHyzb column, and the client address from AldaRaGetIp fills
                    // CallalorJcip.
                    DbStr = "insert into " + AllVar.SjkQz() + "CallalorHysj(CallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser) \r\n                 values('" + CallalorYh + "','" + CallalorMm + "','" + CallalorSj + "','" + CallalorDzyj + "','" + AldaRaFun.AldaRaGetIp() + "'," + CallalorDjje + "," + CallalorZhjf + "," + CallalorZhje + "," + CallalorHylb + "," + CallalorHyqy + ",'" + CallalorXm + "','" + CallalorXb + "','" + CallalorSfz + "'," + _jymmstr + ",'" + CallalorLxdz + "','" + CallalorJgdz + "','" + CallalorMz + "','" + CallalorYh + "')";
                }
                else
                {   //判断是否来自第三方登陆登陆用户只有单方式登陆
                    // IndexOf > 0 needs the separator AllVar.VarFglDh to appear after at least one
                    // character. A value with no separator, or one that starts with it, takes the
                    // plain insert.
                    if (AldaRaFun.AldaRaGetSesVal(AllVar.SesDsfdl).IndexOf(AllVar.VarFglDh) > 0)
                    {
                        // The text before the first separator is stored as CallalorDsfId; for
                        // example, "abc" followed by the separator and "xyz" stores "abc".
                        DbStr = "insert into " + AllVar.SjkQz() + "CallalorHysj(\r\nCallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,CallalorDsfId,CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser) \r\nvalues('" + CallalorYh + "','" + CallalorMm + "','" + CallalorSj + "','" + CallalorDzyj + "','" + AldaRaFun.AldaRaGetIp() + "'," + CallalorDjje + "," + CallalorZhjf + "," + CallalorZhje + ",'" + AldaRaFun.AldaRaGetSesVal(AllVar.SesDsfdl).Split(AllVar.VarFglDh)[0] + "'," + CallalorHylb + "," + CallalorHyqy + ",'" + CallalorXm + "','" + CallalorXb + "','" + CallalorSfz + "'," + _jymmstr + ",'" + CallalorLxdz + "','" + CallalorJgdz + "','" + CallalorMz + "','" + CallalorYh + "')";
                    }
                    else
                    {
                        // This statement matches the no-third-party insert, so the CallalorDsfId
                        // column is left out.
                        DbStr = "insert into " + AllVar.SjkQz() + "CallalorHysj(CallalorYh,CallalorMm,CallalorSj,CallalorDzyj,CallalorJcip,CallalorHyzb,CallalorZhjf,CallalorZhje,CallalorHylb,CallalorQy,CallalorXm,CallalorXb,CallalorSfz,CallalorCsrq,CallalorLxdz,CallalorJgdz,CallalorMz,CallalorUser) \r\nvalues('" + CallalorYh + "','" + CallalorMm + "','" + CallalorSj + "','" + CallalorDzyj + "','" + AldaRaFun.AldaRaGetIp() + "'," + CallalorDjje + "," + CallalorZhjf + "," + CallalorZhje + "," + CallalorHylb + "," + CallalorHyqy + ",'" + CallalorXm + "','" + CallalorXb + "','" + CallalorSfz + "'," + _jymmstr + ",'" + CallalorLxdz + "','" + CallalorJgdz + "','" + CallalorMz + "','" + CallalorYh + "')";
                    }
                }
                // Runs whichever of the three statements was chosen. The affected row count is not
                // checked here.
                AldaRaData.ExecuteCmd(DbStr);
                #endregion
                // The new row is found again by CallalorUser, which still holds the escaped chosen
                // name.
                DbStr = "select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorUser='" + CallalorYh + "'";
                //用户名重置id账户
                CallalorUser = CallalorYh;
                // The account string is the current date as yyyyMMdd followed by the row id; for
                // example, id 57 gives the eight date digits and then 57. Registrations on the
                // same day share the prefix and differ by id.
                CallalorYh = System.DateTime.Now.ToString("yyyyMMdd") + AldaRaData.GetFieldValue(DbStr, "CallalorId");
                // Only the CallalorYh column changes. CallalorUser keeps the chosen name, the key
                // that setValue lookups in this class pass as "CallalorUser".
                DbStr = "update " + AllVar.SjkQz() + "CallalorHysj set  CallalorYh='" + CallalorYh + "' where CallalorUser='" + CallalorUser + "'";
                // Runs after the INSERT, so until it does, CallalorYh holds the chosen name rather
                // than the generated account.
                AldaRaData.ExecuteCmd(DbStr);
                //返回信息0失败，1成功
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, CallalorYh);
                //写入登录cookies
                AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, CallalorYh, 7);
                // The new member is signed in at once. The session and a cookie with lifetime
                // argument 7 both hold the generated account, and the caller receives it after
                // "1|".
                OutValue = "1" + "|" + CallalorYh;
            }
            else
            {  
                // An existing record for the name yields a plain "0", with no message and nothing
                // written.
                OutValue="0";  
            }
            // The caller splits on "|" to tell success from failure.
            return OutValue;
        }

        /// <summary>
        /// 会员登录验证
        /// </summary>
        /// <returns></returns>
        public string HdhLoginOk()
        {
            // Returns "0|" plus a message when nothing matches the name and hashed password.
            // Otherwise it returns "1|" plus a message after updating the session, cookie and
            // three tables.
            HdhEnCallalorHysj h1 = new HdhEnCallalorHysj();
            string OutValue = "";
            // The account name as typed, before the OutFeiFa check and HTML replacement below.
            string CallalorYh = AldaRaFun.AldaRaRequest("CallalorYhm");
            // Plain posted value; it is hashed before the lookup.
            string CallalorMm = AldaRaFun.AldaRaRequest("CallalorPwd");
            // Filled later with the record's CallalorYh and used as the key in every update.
            string CallalorUser = "";
            //cookies
            string CallalorYn = "";
            // Reassigned several times below, one statement per step.
            string DbStr = "";
            // The timestamp is taken on entry and later written as DateTime.ToString(), so its
            // text follows the current culture.
            DateTime dNow = DateTime.Now;
            //非法检测
            AldaRaSafe.OutFeiFa(CallalorYh,"");
            //替换HTML脚本
            CallalorYh = AldaRaFun.AldaRaReplaceHtml(CallalorYh);
            //需要验证码验证
            if (HdhDataProcess.GetCsbData("donforwebsiteyzm") == "y")
            {
                // Same condition and check as in registration. The code field only exists on forms
                // built while donforwebsiteyzm is "y".
                HdhVerifiCode.DoVerifiUserOk();
            }
            // Hashed with the AldaRaGetMd5 call used at registration, so the stored and submitted
            // values can only match if both go through it. The lookup then passes this hash to
            // setValue as a third argument.
            CallalorMm = AldaRaFun.AldaRaGetMd5(CallalorMm);
            // The keep-signed-in box posts "1" when ticked.
            CallalorYn = AldaRaFun.AldaRaRequest("CallalorYn");
            //验证是否有用户
            h1.setValue(CallalorYh, "CallalorUser", CallalorMm);
            // A CallalorYh shorter than two characters after trimming is treated as a failed
            // match.
            if (h1.CallalorYh.Trim().Length < 2)
            {
                // A single message covers both a wrong name and a wrong password.
                OutValue = "0|登录失败，用户名或密码错误！";
            }
            else
            {
                if (CallalorYn == "1")
                {
                    // Ticked box: lifetime argument 7. The cookie holds the name as typed, after
                    // HTML replacement, not h1.CallalorYh.
                    AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, CallalorYh, 7);
                }
                else
                {
                    // Unticked box: lifetime argument 1, with the same typed name.
                    AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, CallalorYh, 1);
                }
                //当前会员等级模块
                AldaRaFun.AldaRaSetSesVal(AllVar.HdhMemberLbMc, h1.CallalorHyLb);
                // From here on, the account from the record, not the typed name, keys every update
                // and the session.
                CallalorUser = h1.CallalorYh;
                // Only CallalorWzlr rows for this account whose CallalorIpdz is empty or null get
                // the client address. Rows that already have one keep it.
                DbStr = "update " + AllVar.SjkQz() + "CallalorWzlr set CallalorIpdz='" + AldaRaFun.AldaRaGetCusIp() + "' where (CallalorIpdz='' or CallalorIpdz is null) and CallalorYh='" + CallalorUser + "'";
                //修改网站录入的会员信息id
                AldaRaData.ExecuteCmd(DbStr);
                // The session takes the record's account, while the cookie above holds the typed
                // name.
                AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, CallalorUser);
                // MemName comes from the same loaded record.
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, h1.CallalorXm);
                // The same address source as the CallalorWzlr update above.
                string cip = AldaRaFun.AldaRaGetCusIp();//获取IP
                // Stored as text in CallalorDlsj.
                string rqsj = dNow.ToString();
                // This tests for a null session entry, unlike the blank test used in registration.
                // A stored empty string takes the else branch, where the IndexOf test then picks
                // the plain update.
                if (HttpContext.Current.Session[AllVar.SesDsfdl] == null)
                {
                    // Records the login time and address and adds 1 to CallalorDlcs.
                    DbStr = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorDlsj='" + rqsj + "',CallalorDlip='" + cip + "',CallalorDlcs=CallalorDlcs+1 Where CallalorYh='" + CallalorUser + "'";
                }
                else
                {
                    //判断是否是单的第三方登陆
                    if (AldaRaFun.AldaRaGetSesVal(AllVar.SesDsfdl).IndexOf(AllVar.VarFglDh) > 0)
                    {
                        // Besides the login time, address and the +1 counter, this stores the text
                        // before the first VarFglDh separator as CallalorDsfId. Registration
                        // splits the same session value the same way.
                        DbStr = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorDlsj='" + rqsj + "',CallalorDlip='" + cip + "',CallalorDlcs=CallalorDlcs+1,CallalorDsfId='" + HttpContext.Current.Session[AllVar.SesDsfdl].ToString().Split(AllVar.VarFglDh)[0] + "' Where CallalorYh='" + CallalorUser + "'";
                    }
                    else
                    {
                        // Same as the no-session update; used when the session value has no
                        // separator after its first character.
                        DbStr = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorDlsj='" + rqsj + "',CallalorDlip='" + cip + "',CallalorDlcs=CallalorDlcs+1 Where CallalorYh='" + CallalorUser + "'";
                    }
                }
                // Runs whichever of the three updates was chosen.
                AldaRaData.ExecuteCmd(DbStr);
                //将购物车当中的用户修改为登录后id
                DbStr = "update " + AllVar.SjkQz() + "CallalorGwc Set CallalorYh='" + CallalorUser + "' Where CallalorYh='" + HttpContext.Current.Session.SessionID + "'";
                // Cart rows keyed by the session id move to the account. This must run while the
                // session id is unchanged, or the earlier rows would not match.
                AldaRaData.ExecuteCmd(DbStr);
                //写入信息
                OutValue = "1|登录成功！";
            }
            // The result follows the same "0|" or "1|" prefix convention as registration.
            return OutValue;
        }


        /// <summary>
        /// 动态注册
        /// </summary>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string HdhDnRegister(GetHdh Gh)
        {
            // Returns the registration page HTML. When the passed member already has a
            // CallalorHyJc longer than one character, it calls AldaRaToDirection instead.
            StringBuilder sb = new StringBuilder();
            //判断是否有信息
            if (Gh.GhCallalorHdh.CallalorHyJc.Trim().Length > 1)
            {
                // Nothing is appended on this branch, so if AldaRaToDirection returns, the method
                // returns an empty string.
                AldaRaFun.AldaRaToDirection(Gh.GhCallalorHdh.CallalorHyJc);
            }
            else
            {
                #region 输出首页显示内容信息
                //判断是短信验证还是邮箱验证
                sb.Append("<div class=\"midlog\">\n");
                // Posts back to ?action=ok. checkreginfo runs on submit, and the required
                // attributes let the browser stop empty fields first.
                sb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n");
                sb.Append("<div class=\"t\">\n");
                sb.Append("<h1>会员注册</h1>\n<b>Login</b>\n");
                sb.Append("</div>\n");
                #region 普通注册
                //用户名
                sb.Append("<dl>\n");
                sb.Append("<dt>\n");
                sb.Append("<em>*</em>\n帐    号：\n");
                sb.Append("</dt>\n");
                sb.Append("<dd>\n");
                // These field names have to match what HdhRegisterOk reads.
                sb.Append("<div><input type=\"text\" required name=\"CallalorYhm\" class=\"srk\"><div>\n");
                sb.Append("<i>（5-20位字母、数字或下划线组合，首字符必须为字母！）</i>\n");
                sb.Append("</dd>\n");
                sb.Append("</dl>\n");
                //密码
                sb.Append("<dl>\n");
                sb.Append("<dt>\n");
                sb.Append("<em>*</em>\n密    码：\n");
                sb.Append("</dt>\n");
                sb.Append("<dd>\n");
                sb.Append("<div><input type=\"password\" required name=\"CallalorPwd\" class=\"srk\"><div>\n");
                sb.Append("<i>（为了您的帐户安全，强烈建议您的密码使用字符+数字等多种不同类型的组合，并且密码长度大于6位！）</i>\n");
                sb.Append("</dd>\n");
                sb.Append("</dl>\n");
                //确认密码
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
                #endregion

                #region 企业
                // DbId and DbMc are reused by both option loops below.
                string DbStr, DbId, DbMc;
                // The set id for AllVar.HdhMemberQyMc picks which CallalorXtsz rows, by
                // CallalorLb, are offered as region choices.
                string CallalorDsfId = HdhDataProcess.GetCallalorSetId(AllVar.HdhMemberQyMc);
                //判断是否有用户区域
                DbStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + CallalorDsfId;
                // Counting first decides between a radio group and a hidden CallalorHyqy of 0, so
                // the field is always posted. The same WHERE clause is then queried again to get
                // the rows.
                if (AldaRaData.CountCmd(DbStr) > 0)
                {
                    sb.Append("<dl>\n");
                    sb.Append("<dt>\n");
                    sb.Append("<em>*</em>\n城市区域：\n");
                    sb.Append("</dt>\n");
                    sb.Append("<dd>\n");
                    sb.Append("<div>");
                    //输出中文名称
                    DbStr = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + CallalorDsfId;
                    // The DataTable is disposed when the loop ends.
                    using (DataTable dt = AldaRaData.GetDataTable(DbStr))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            DbId = dr[0].ToString();
                            DbMc = dr[1].ToString();
                            // Radio ids are "Hyqy" plus the row id, so each label's for attribute
                            // targets its own input. The posted value is the row id.
                            sb.Append("<label for=\"Hyqy" + DbId + "\"><input type=\"radio\" id=\"Hyqy" + DbId + "\"  value=\"" + DbId + "\"' required name=\"CallalorHyqy\" >" + DbMc + "</Label>&nbsp;&nbsp;");
                        }
                    }
                    // Closes the option group opened before the loop.
                    sb.Append("<div>\n");
                    sb.Append("</dd>\n");
                    sb.Append("</dl>\n");
                }
                else
                {
                    //如果没有类型区域数字型用0标识
                    sb.Append("<input type=\"hidden\" name=\"CallalorHyqy\" value=\"0\">\n");
                }

                //会员类型
                string CallalorDsfIdHylb = HdhDataProcess.GetCallalorSetId(AllVar.HdhMemberLbMc);
                //判断是否有会员类型
                DbStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + CallalorDsfIdHylb;
                // Member types follow the same pattern, using the HdhMemberLbMc set id and a
                // hidden CallalorHylb of 0 when no active rows exist.
                if (AldaRaData.CountCmd(DbStr) > 0)
                {
                    sb.Append("<dl>\n");
                    sb.Append("<dt>\n");
                    sb.Append("<em>*</em>\n会员类型：\n");
                    sb.Append("</dt>\n");
                    sb.Append("<dd>\n");
                    sb.Append("<div>");
                    //输出中文名称
                    DbStr = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + CallalorDsfIdHylb;
                    using (DataTable dt = AldaRaData.GetDataTable(DbStr))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            DbId = dr[0].ToString();
                            DbMc = dr[1].ToString();
                            // The "Hylb" prefix keeps these ids apart from the region radios even
                            // when row ids coincide.
                            sb.Append("<label for=\"Hylb" + DbId + "\"><input type=\"radio\" id=\"Hylb" + DbId + "\"  value=\"" + DbId + "\"' required name=\"CallalorHylb\" >" + DbMc + "</Label>&nbsp;&nbsp;");
                        }
                    }
                    sb.Append("<div>\n");
                    sb.Append("</dd>\n");
                    sb.Append("</dl>\n");
                }
                else
                {
                    //如果没有类型区域数字型用0标识
                    sb.Append("<input type=\"hidden\" name=\"CallalorHylb\" value=\"0\">\n");
                }

                //是否用户手机短信验证
                if (Gh._boolDonforhdhkqhysm)
                {
                    // The mobile field appears only when Gh._boolDonforhdhkqhysm is set.
                    // HdhRegisterOk reads CallalorMob in either case.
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
                //坦白邮箱
                sb.Append("<dl>\n");
                sb.Append("<dt>\n");
                sb.Append("<em>*</em>\nEmail：\n");
                sb.Append("</dt>\n");
                sb.Append("<dd>\n");
                sb.Append("<div><input type=\"text\" required name=\"CallalorEmail\" class=\"srk\"><div>\n");
                sb.Append("<i>（填写正确的邮箱地址，忘记密码时可以通过邮箱找回）</i>\n");
                sb.Append("</dd>\n");
                sb.Append("</dl>\n");
                #endregion
                //判断是否开启验证码
                if (HdhDataProcess.GetCsbData("donforwebsiteyzm") == "y")
                {
                    // Emitted under the same setting that makes HdhRegisterOk check the code.
                    sb.Append("<dl>\n");
                    sb.Append("<dt>\n");
                    sb.Append("<em>*</em>\n验证码：\n");
                    sb.Append("</dt>\n");
                    sb.Append("<dd>\n");
                    sb.Append("<div><input type=\"text\" required name=\"CallalorYzm\" class=\"yzk\" />\n");
                    // Clicking reloads the image with a random query value, so the browser fetches
                    // a new picture instead of a cached one.
                    sb.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx?a=' + Math.random()\" />");
                    sb.Append("<div></dd>\n");
                    sb.Append("</dl>\n");
                }
                //注册条款
                sb.Append("<dl>\n");
                sb.Append("<dt>\n");
                sb.Append("<em>*</em>\n注册条款：\n");
                sb.Append("</dt>\n");
                sb.Append("<dd>\n");
                // The checkbox below posts exactly "1", the value HdhRegisterOk requires. Its link
                // reveals the zjxkxy box built after the form.
                sb.Append("<div class=\"ts\" >\n");
                //注册元素id设置为DonforXz
                sb.Append("<input type=\"checkbox\" id=\"CallalorXz\" required name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorXz\">我已仔细阅读并接受注册许可协议。【<a href=\"#\" onclick=\"document.getElementById('zjxkxy').style.display='block';\">注册许可协议</a>】</label>");
                sb.Append("</div>");
                sb.Append("</dd>\n");
                sb.Append("</dl>\n");
                //全局里面添加信息
                sb.Append(HdhStruct.BtnSubHide("CallalorKenbest", "regok"));
                // The BtnSubHide output for CallalorKenbest/regok, added just above, sits inside
                // the form and is posted with the other fields.
                sb.Append("<input type=\"submit\" value=\"立即注册\" class=\"tjk_orange\" >");
                sb.Append("</form>");
                sb.Append("</div>\n");
                #endregion
                #region 会员注册协议okdiv
                // The agreement box sits outside the form. Its text comes from
                // DoGetMk(HdhAllMk.Hyjcxy), and the OK link hides it again.
                sb.Append("<div id=\"zjxkxy\">");
                sb.Append("<span>");
                sb.Append(HdhDataProcess.DoGetMk(HdhAllMk.Hyjcxy));
                sb.Append("</span>");
                sb.Append("<a class=\"tjk_green\" onclick=\"document.getElementById('zjxkxy').style.display='none';\">OK</a>");
                sb.Append("</div>\n");
                #endregion
            }
            return sb.ToString();
        }

        /// <summary>
        /// 手机注册
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="Hegr"></param>
        /// <returns></returns>
        public string HdhSjRegister(GetHdh Gh,HdhEnGlobalRequset Hegr)
        {
            // Builds the mobile registration form. Unlike HdhDnRegister it has no early exit on
            // CallalorHyJc, and it is submitted by a script link.
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"midlog\">\n");
            // The id regone is what the submit link near the end targets.
            sb.Append("<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" id=\"regone\" >\n");
            sb.Append("<div class=\"t\">\n");
            sb.Append("<h1>会员注册</h1>\n<b>Login</b>\n");
            sb.Append("</div>\n");
            #region 普通注册
            //用户名
            sb.Append("<dl>\n");
            sb.Append("<dt>\n");
            sb.Append("<em>*</em>\n帐    号：\n");
            sb.Append("</dt>\n");
            sb.Append("<dd>\n");
            // Same field names as the desktop form, so HdhRegisterOk handles both.
            sb.Append("<div><input type=\"text\" name=\"CallalorYhm\"  required class=\"srk\"><div>\n");
            sb.Append("<i>（5-20位字母、数字或下划线组合，首字符必须为字母！）</i>\n");
            sb.Append("</dd>\n");
            sb.Append("</dl>\n");
            //密码
            sb.Append("<dl>\n");
            sb.Append("<dt>\n");
            sb.Append("<em>*</em>\n密    码：\n");
            sb.Append("</dt>\n");
            sb.Append("<dd>\n");
            sb.Append("<div><input type=\"password\" name=\"CallalorPwd\" required class=\"srk\"><div>\n");
            sb.Append("<i>（为了您的帐户安全，强烈建议您的密码使用字符+数字等多种不同类型的组合，并且密码长度大于6位。！）</i>\n");
            sb.Append("</dd>\n");
            sb.Append("</dl>\n");
            //确认密码
            sb.Append("<dl>\n");
            sb.Append("<dt>\n");
            sb.Append("<em>*</em>\n确认密码：\n");
            sb.Append("</dt>\n");
            sb.Append("<dd>\n");
            sb.Append("<div><input type=\"password\" name=\"CallalorTwo\" required class=\"srk\"><div>\n");
            sb.Append("<i>（确保密码输入正确。）</i>\n");
            sb.Append("</dd>\n");
            sb.Append("</dl>\n");
            //姓名
            sb.Append("<dl>\n");
            sb.Append("<dt>\n");
            sb.Append("<em>*</em>\n姓名：\n");
            sb.Append("</dt>\n");
            sb.Append("<dd>\n");
            sb.Append("<div><input type=\"text\" name=\"CallalorXm\" required class=\"srk\"><div>\n");
            sb.Append("</dd>\n");
            sb.Append("</dl>\n");

            //判断是否开启手机验证
            if (Gh._boolDonforhdhkqhysm)
            {
                //手机号码
                sb.Append("<dl>\n");
                // Shown only when Gh._boolDonforhdhkqhysm is set, as in the desktop form.
                sb.Append("<dt>\n");
                sb.Append("<em>*</em>\n手机号码：\n");
                sb.Append("</dt>\n");
                sb.Append("<dd>\n");
                sb.Append("<div><input type=\"text\" name=\"CallalorMob\" required class=\"srk\"><div>\n");
                sb.Append("<i>（填写正确的手机号码）</i>\n");
                sb.Append("</dd>\n");
                sb.Append("</dl>\n"); 
            }
            #endregion

            #region 企业
            // DbId and DbMc are reused by both option loops below.
            string DbStr,DbId,DbMc;
            // Region options come from the HdhMemberQyMc set id, as in HdhDnRegister.
            string CallalorDsfId = HdhDataProcess.GetCallalorSetId(AllVar.HdhMemberQyMc);
            //判断是否有用户区域
            DbStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + CallalorDsfId;
            // With no active rows, a hidden CallalorHyqy of 0 is emitted instead.
            if (AldaRaData.CountCmd(DbStr) > 0)
            {
                sb.Append("<dl>\n");
                sb.Append("<dt>\n");
                sb.Append("<em>*</em>\n会员类型：\n");
                sb.Append("</dt>\n");
                sb.Append("<dd>\n");
                sb.Append("<div>");
                //输出中文名称
                DbStr = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + CallalorDsfId;
                using (DataTable dt = AldaRaData.GetDataTable(DbStr))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        DbId = dr[0].ToString();
                        DbMc = dr[1].ToString();
                        // The trailing <br> puts each option on its own line.
                        sb.Append("&nbsp;&nbsp;<label for=\"Hyqy" + DbId + "\"><input type=\"radio\" id=\"Hyqy" + DbId + "\"  value=\"" + DbId + "\"' required name=\"CallalorHyqy\" >" + DbMc + "</Label><br>");
                    }
                }
                sb.Append("<div>\n");
                sb.Append("</dd>\n");
                sb.Append("</dl>\n");
            }
            else
            {
                //如果没有类型区域数字型用0标识
                sb.Append("<input type=\"hidden\" name=\"CallalorHyqy\" value=\"0\">\n");
            }
            
            //会员类型
            string CallalorDsfIdHylb = HdhDataProcess.GetCallalorSetId(AllVar.HdhMemberLbMc);
            //判断是否有会员类型
            DbStr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + CallalorDsfIdHylb;
            // Member types use the HdhMemberLbMc set id, with a hidden CallalorHylb of 0 as the
            // fallback.
            if (AldaRaData.CountCmd(DbStr) > 0)
            {
                sb.Append("<dl>\n");
                sb.Append("<dt>\n");
                sb.Append("<em>*</em>\n会员类型：\n");
                sb.Append("</dt>\n");
                sb.Append("<dd>\n");
                sb.Append("<div>");
                //输出中文名称
                DbStr = "select CallalorId,CallalorMc from " + AllVar.SjkQz() + "CallalorXtsz where CallalorYn='y' and CallalorLb=" + CallalorDsfIdHylb;
                using (DataTable dt = AldaRaData.GetDataTable(DbStr))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        DbId = dr[0].ToString();
                        DbMc = dr[1].ToString();
                        // Same layout as the region options, with the "Hylb" id prefix.
                        sb.Append("&nbsp;&nbsp;<label for=\"Hylb" + DbId + "\"><input type=\"radio\" id=\"Hylb" + DbId + "\"  value=\"" + DbId + "\"' required name=\"CallalorHylb\" >" + DbMc + "</Label><br>");
                    }
                }
                sb.Append("<div>\n");
                sb.Append("</dd>\n");
                sb.Append("</dl>\n");
            }
            else
            {
                //如果没有类型区域数字型用0标识
                sb.Append("<input type=\"hidden\" name=\"CallalorHylb\" value=\"0\">\n");
            }
            //坦白邮箱
            sb.Append("<dl>\n");
            sb.Append("<dt>\n");
            sb.Append("<em>*</em>\nEmail：\n");
            sb.Append("</dt>\n");
            sb.Append("<dd>\n");
            sb.Append("<div><input type=\"text\" name=\"CallalorEmail\" required class=\"srk\"><div>\n");
            sb.Append("<i>（填写正确的邮箱地址，忘记密码时可以通过邮箱找回）</i>\n");
            sb.Append("</dd>\n");
            sb.Append("</dl>\n");
            #endregion

            //验证码
            if (HdhDataProcess.GetCsbData("donforwebsiteyzm") == "y")
            {
                // Emitted only when donforwebsiteyzm is "y".
                sb.Append("<dl>\n");
                sb.Append("<dt>\n");
                sb.Append("<em>*</em>\n验证码：\n");
                sb.Append("</dt>\n");
                sb.Append("<dd>\n");
                // Focusing the input reloads the image. These URLs carry no random suffix, unlike
                // the desktop forms.
                sb.Append("<div><input type=\"text\" name=\"CallalorYzm\" class=\"yzk\" onfocus=\"document.getElementById('yzm').src='../yzm.aspx';\" >\n");
                sb.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx';\" />");
                sb.Append("<div></dd>\n");
                sb.Append("</dl>\n");
            }
            //注册条款
            sb.Append("<dl>\n");
            sb.Append("<dt>\n");
            sb.Append("<em>*</em>\n注册条款：\n");
            sb.Append("</dt>\n");
            sb.Append("<dd>\n");
            // Submitting through form.submit() below skips both onsubmit and the browser's
            // required checks. The server-side test for CallalorYn equal to "1" is what enforces
            // the agreement on this path.
            sb.Append("<div class=\"ts\" >\n");
            //添加YonforXz进行js验证
            sb.Append("<input type=\"checkbox\" id=\"CallalorXz\" name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorXz\">我已仔细阅读并接受注册许可协议。【<a href=\"#\" onclick=\"document.getElementById('zjxkxy').style.display='block';\">注册许可协议</a>】</label>");
            sb.Append("</div>");
            sb.Append("</dd>\n");
            sb.Append("</dl>\n");
            //全局里面添加信息
            sb.Append(HdhStruct.BtnSubHide("CallalorKenbest", "regok"));
            // The shared field's memhideinput output for Hegr is placed inside the form, so it is
            // posted too.
            sb.Append(FentaToPublic.memhideinput(Hegr));
            // Calling submit() on the form from script does not fire its submit event, so
            // checkreginfo does not run on this path.
            sb.Append("<dl><div align='center'><a href=\"javascript:void(0)\" onclick=\"document.getElementById('regone').submit();\" class=\"tjk_red\">立即注册</a></div></dl>");
            sb.Append("</form>");
            sb.Append("</div>\n");
            #region 会员注册协议okdiv
            // Same agreement box as the desktop form, with inline positioning for the OK link.
            sb.Append("<div id=\"zjxkxy\">");
            sb.Append("<span>");
            sb.Append(HdhDataProcess.DoGetMk(HdhAllMk.Hyjcxy));
            sb.Append("</span>");
            sb.Append("<a href=\"#\" class=\"tjk_green\" onclick=\"document.getElementById('zjxkxy').style.display='none';\" style='float: left;margin: 5px 5%;'>OK</a>");
            sb.Append("</div>\n");
            #endregion
            return sb.ToString();
        }

        /// <summary>
        /// 手机登录
        /// </summary>
        /// <param name="Gh"></param>
        /// <param name="Hegr"></param>
        /// <returns></returns>
        public string HdhSjLogin(GetHdh Gh, HdhEnGlobalRequset Hegr)
        {
            // Builds the mobile login form, which is submitted by a script link.
            StringBuilder sb = new StringBuilder();
            // This local hides the class field of the same name and is used only for memhideinput
            // below.
            FentaToPublic FentaToPublic = new FentaToPublic();
            sb.Append("<div class=\"midlog\">\n");
            // The id tform is what the login link targets. The posted names are the ones
            // HdhLoginOk reads.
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
            //是否利用验证码
            if (HdhDataProcess.GetCsbData("donforwebsiteyzm") == "y")
            {
                // Emitted only when donforwebsiteyzm is "y", the same setting HdhLoginOk checks.
                sb.Append("<div class=\"kj\">\n");
                sb.Append("<span>验证码：</span>");
                sb.Append("<input type=\"text\" class=\"yzk\" name=\"CallalorYzm\" onf ocus=\"document.getElementById('yzm').src='../yzm.aspx';\" value=\"\" />");
                sb.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx'\" class=\"yzm\" />");
                sb.Append("</div>");
            }
            sb.Append("<div class=\"ts\" >\n");
            // The value "1" is what HdhLoginOk tests to choose lifetime argument 7 over 1.
            sb.Append("<input type=\"checkbox\" id=\"CallalorYn\" name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorYn\">一周内自动登录</label>");
            sb.Append("</div>");
            sb.Append("</div>");
            //全局里面添加信息
            sb.Append(HdhStruct.BtnSubHide("CallalorKenbest", "loginok"));
            // AldaRaGetSub.SetFormValue output goes inside the form, after the loginok marker from
            // BtnSubHide.
            sb.Append(AldaRaGetSub.SetFormValue());
            // Hidden inputs for Hegr come from the local helper.
            sb.Append(FentaToPublic.memhideinput(Hegr));
            // Submits through form.submit(), so the browser's required checks and submit handlers
            // are skipped.
            sb.Append("<dl><div align='center'><a href=\"javascript:void(0)\" onclick=\"document.getElementById('tform').submit();\" class=\"tjk_blue\">登录</a></div></dl>");
            // The register link appears only when Gh._boolDonformemberyn is set.
            if (Gh._boolDonformemberyn)
            {
                // It appends "&CallalorKenbest=regone" to Hegr.AdminHref, so that href is expected
                // to already carry a query string.
                sb.Append("<dl><div align='center'><a href=\"" + Hegr.AdminHref + "&CallalorKenbest=regone\" class=\"tjk_green\">立即注册</a></div></dl>");
            }
            sb.Append("</form>");
            sb.Append("</div>\n");
            return sb.ToString();
        }

        /// <summary>
        /// 会员登录
        /// </summary>
        /// <param name="Gh"></param>
        /// <returns></returns>
        public string HdhDnLogin(GetHdh Gh)
        {
            // Builds the desktop login form with a third-party sign-in button area beside it.
            StringBuilder sb = new StringBuilder();
              sb.Append("<div class=\"midlog\">\n");
            
              // Posts back to ?action=ok with the field names HdhLoginOk reads.
              sb.Append("<form action=\"?action=ok\" method=\"post\" >");
              // The loader script is added only when the session holds a value under
              // AllVar.SesDsfdlId. The QC.Login block further down is emitted in every case.
              if (HttpContext.Current.Session[AllVar.SesDsfdlId] != null)
              {
                  // QQ互联登录
                  sb.Append("<script type=\"text/javascript\" src=\"http://qzonestyle.gtimg.cn/qzone/openapi/qc_loader.js\" data-appid=\"YOUR_QQ_APP_ID\" data-redirecturi=\"http://www.site.example/member/connect.aspx\" charset=\"utf-8\"></script>\n");
              }

              // Heading block shared in markup with the mobile form.
              sb.Append("<div class=\"t\">");
              sb.Append("<h1>会员登录</h1><b>Login</b>");
              sb.Append("</div>");
              //左边登陆界面
              sb.Append("<div class=\"l\">\n");

              sb.Append("<div class=\"kj\">\n");
              sb.Append("<span>帐    号：</span>");
              // required lets the browser stop an empty name, since this form uses a real submit
              // button.
              sb.Append("<input type=\"text\" class=\"srk\" required name=\"CallalorYhm\" value=\"\" />");
              sb.Append("</div>");
              
              sb.Append("<div class=\"kj\">\n");
              sb.Append("<span>密    码：</span>");
              sb.Append("<input type=\"password\" class=\"srk\" required name=\"CallalorPwd\" value=\"\" />");
              sb.Append("</div>");
              //是否利用验证码
              if (HdhDataProcess.GetCsbData("donforwebsiteyzm") == "y")
              {
                  // Emitted only when donforwebsiteyzm is "y".
                  sb.Append("<div class=\"kj\">\n");
                  sb.Append("<span>验证码：</span>");
                  sb.Append("<input type=\"text\" class=\"yzk\" name=\"CallalorYzm\" onf ocus=\"document.getElementById('yzm').src='../yzm.aspx';\" value=\"\" />");
                  // A random query value forces a fresh image on each click.
                  sb.Append("<img src=\"../yzm.aspx\" id=\"yzm\" onclick=\"this.src='../yzm.aspx?a=' + Math.random()\" class=\"yzm\" />");
                  sb.Append("</div>");
              }

              sb.Append("<div class=\"ts\" >\n");
              // The value "1" selects lifetime argument 7 in HdhLoginOk.
              sb.Append("<input type=\"checkbox\" id=\"CallalorYn\" name=\"CallalorYn\" value=\"1\" /><label for=\"CallalorYn\">一周内自动登录</label>");
              sb.Append("</div>");
              // 左边tjk
              sb.Append("<div class=\"kj\">\n");
              // A real submit button, so normal submission and required checks apply, unlike the
              // script-driven mobile forms.
              sb.Append("<input type=\"submit\" class=\"tjk_red\" name=\"tjk\" value=\"登录\" />");
              //全局里面添加信息
              sb.Append(HdhStruct.BtnSubHide("CallalorKenbest", "loginok"));
              //完成左边登陆界面
              sb.Append("</div>");
              //QQ登陆界面信息
              sb.Append("<div class=\"kj\">\n");
              // QC.Login receives this span's id as btnId, so the span and the script must keep
              // the same id.
              sb.Append("<span id=\"qqLoginBtn\"></span>\n");
              sb.Append("<script type=\"text/javascript\">\n");
              // The comments inside the emitted script are sent to the browser as part of the page
              // text.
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

              // Separates the left login column from the register block that follows.
              sb.Append("<div class=\"c\"></div>\n");

              //判断是否允许会员注册
              if (Gh._boolDonformemberyn)
              {
                  // Shown only when Gh._boolDonformemberyn is set.
                  sb.Append("<div class=\"r\">\n");
                  sb.Append("<dl>");
                  // A relative URL that starts with "?" keeps the current path and replaces the
                  // query string.
                  sb.Append("<a href=\"?CallalorKenbest=regone\" class=\"tjk_green\">立即注册</a>");
                  sb.Append("</dl>");
                  sb.Append("</div>\n");
              }

              sb.Append("</div>\n");
           // Returns the assembled markup; nothing is written to the response here.
           return sb.ToString();
        }
    }
}
