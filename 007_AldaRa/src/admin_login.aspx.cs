using System;
using System.Data;
using AldaRaSub;
using FennoNor;
using TalraRa;
using AldaRa.AppCode;

/// <summary>
/// The admin login page admin/login.aspx. The form of HdhAdminPub.hdhhtgldl posts
/// CallalorYhm, CallalorPwd (as typed), CallalorYzm when switch donforhtdlyzm is on, and
/// &lt;selector&gt;=loginok; ?HdhLx=jc shows the self-registration form of hdhhtgljc, which posts
/// HdhLx=ok (switch donforhdhkqglyjc). Without a post the admin cookie (FunAdminLoginTo) may log in.
/// </summary>
public class admin_login : System.Web.UI.Page
{
    public string HdhListStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        HdhDoDef.AldaRaStart();
        HdhAdminPub hap = new HdhAdminPub();
        BeltedorAllCw cw = new BeltedorAllCw();
        string lx = AldaRaFun.AldaRaRequest("HdhLx");
        bool login = AldaRaFun.AldaRaRequest(AllVar.HdhVarZblm) == "loginok";
        if (!login && lx != "ok")
        {
            BeltedorGetFun.FunAdminLoginTo();
            HdhListStr = lx == "jc" ? hap.hdhhtgljc() : hap.hdhhtgldl();
            return;
        }
        if (lx == "ok" && !HdhDataGet.GetCsYn("donforhdhkqglyjc")) { AldaRaFun.AldaRaToDirection("login.aspx"); }
        if (HdhDataGet.GetCsYn("donforhtdlyzm")) { VerifiCode.DoVerifiUserOk(); }
        string user = AldaRaFun.AldaRaRequest("CallalorYhm", 0).Trim();
        string pwd = AldaRaFun.AldaRaRequest("CallalorPwd", 0);
        websafe.OutFeiFa(user);
        AldaRaVoid.AldaRaSubEmptyBack(user, cw.Error_Yffkz);
        AldaRaVoid.AldaRaSubEmptyBack(pwd, cw.Error_Yffkz);
        string table = AllVar.SjkQz() + "CallalorGlcy";
        if (lx == "ok")
        {
            // Self-registration: a 普通管理 staff row marked 自主注册 that waits for review (待审).
            if (pwd != AldaRaFun.AldaRaRequest("CallalorYzPwd", 0)) { AldaRaFun.FunHistoryBack(cw.Error_Lcmmsrbxt); }
            if (AldaRaData.CountCmd("select count(1) from " + table + " where adminuser=@p0 or admin=@p1", user, user) > 0
                || AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorHysj where CallalorUser=@p0", user) > 0)
            {
                AldaRaFun.FunHistoryBack("该管理员已经存在，请不要重复建立管理员！");
            }
            string code = "HT" + AldaRaFun.AldaRaGetDateToString(3, 3), md5 = AldaRaFun.AldaRaGetMd5(pwd), xm = AldaRaFun.AldaRaRequest("CallalorNc", 0);
            AldaRaData.ExecuteCmd("insert into " + table + " (admin,adminuser,Pwd,admin_qx,admin_sm,admin_xm,JcYn,GlyZt,Glfw) values (@p0,@p1,@p2,2,@p3,@p4,2,2,2)", code, user, md5, "普通管理", xm);
            AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorHysj (CallalorYh,CallalorUser,CallalorMm,CallalorXm,CallalorYn) values (@p0,@p1,@p2,@p3,'y')", code, user, md5, xm);
            AldaRaFun.FunTsxx("注册成功，请等待审核！", "login.aspx");
        }
        // The form posts the password as typed (md5.js is loaded but not called); Pwd holds its MD5.
        using (DataTable dt = AldaRaData.GetDataTable("select id,admin,admin_xm,GlyZt,QyYn from " + table + " where adminuser=@p0 and Pwd=@p1", user, AldaRaFun.AldaRaGetMd5(pwd)))
        {
            if (dt.Rows.Count == 0) { AldaRaFun.FunHistoryBack(cw.Error_Mmcw); }
            DataRow dr = dt.Rows[0];
            // A self-registered admin waiting for review or sent back, or a disabled one, stays out.
            int zt = AldaRaFun.AldaRaGetNum(dr["GlyZt"]);
            if (zt == (int)BeltedorMainEnum.BeltedorGlyZt.待审 || zt == (int)BeltedorMainEnum.BeltedorGlyZt.打回 || AldaRaFun.AldaRaGetNum(dr["QyYn"]) == (int)BeltedorMainEnum.BeltedorQjZt.禁用) { AldaRaFun.FunHistoryBack(BeltedorAllTs.Tsxx_Qxbg); }
            string admin = dr["admin"].ToString();
            AldaRaFun.AldaRaSetSesVal(AllVar.SesAdmin, admin);
            AldaRaFun.AldaRaSetSesVal(AllVar.AdminName, dr["admin_xm"].ToString());
            AldaRaFun.AldaRaCookiesDicSet(AllVar.CokAdminSet, new System.Collections.Generic.Dictionary<string, string> { { AllVar.CokAdminUse, admin }, { AllVar.CokAdminPwd, AldaRaRsa.BeltedorJmEncrypt(pwd, "") } }, 1);
            AldaRaData.ExecuteCmd("update " + table + " set LastDate=@p0,dlcs=dlcs+1 where id=@p1", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dr["id"]);
            BeltedorDataProcess.BeltedorWriteLog(((int)TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorLogType.后台登录).ToString(), "后台登录", admin);
        }
        AldaRaFun.AldaRaOver("<script language=javascript>top.location.href='default.aspx';</script>");
    }
}
