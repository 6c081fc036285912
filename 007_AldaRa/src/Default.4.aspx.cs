using System;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using AldaRa.AppCode;

/// <summary>
/// The front site (default.aspx; m/default.aspx through m_Default). The first request installs
/// the database (HdhDoDef.AldaRaStart, again with ?HdhInstall=aldara), then the page is
/// rendered from the template set of the settings row (BeltedorToHtml): the home page, the
/// column list and content pages (?Dyj&amp;Dej&amp;Dsj&amp;Did[&amp;Dym]), special topics (?Dzt, ?Dzl),
/// comments (?Get=2), search (?Get=3&amp;CallalorGjc) and a member's space (?Get=4&amp;Space).
/// ?Get=1&amp;CallalorDo= takes the front forms that the label code writes.
/// </summary>
public partial class _Default : System.Web.UI.Page
{
    public string HdhListStr = "";

    /// <summary>The mobile site: its template column is CallalorSjMb (Dhy=m keeps it on this page).</summary>
    protected virtual bool HdhSjYn
    {
        get { return AldaRaFun.AldaRaRequest("Dhy") == "m"; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        HdhDoDef.AldaRaStart();
        HdhGetSub.SubRunValue();
        Session[AllVar.SesGetPcSjDir] = HdhSjYn ? AllVar.SysGetSjDir : AllVar.SysGetPcDir;
        BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
        if (Hegr.Get == 1)
        {
            HdhCallalorDo(Hegr);
            return;
        }
        BeltedorToHtml Html = new BeltedorToHtml();
        switch (Hegr.Get)
        {
            case 2:
                HdhListStr = Html.comment(Hegr);
                break;
            case 3:
                HdhListStr = Html.search(Hegr);
                break;
            case 4:
                HdhListStr = Html.space(Hegr);
                break;
            default:
                if (Hegr.Dej > 0 && Hegr.Dyj == 0 && Hegr.Did == 0)
                {
                    Hegr.Dyj = AldaRaFun.AldaRaGetNum(HdhLmh(Hegr.Dej));
                }
                if (Hegr.Dzt > 0 || Hegr.Dzl > 0)
                {
                    HdhListStr = Html.special(Hegr);
                }
                else if (Hegr.Dyj > 0 || Hegr.Did > 0)
                {
                    HdhListStr = Html.content(Hegr);
                }
                else
                {
                    HdhListStr = Html.index(Hegr);
                }
                break;
        }
    }

    #region ?Get=1 front forms
    /// <summary>The actions the forms of the label code post (CallalorDo).</summary>
    private void HdhCallalorDo(BeltedorEnGlobalRequset Hegr)
    {
        switch (AldaRaFun.AldaRaRequest("CallalorDo"))
        {
            case "hdhpl":
                HdhPl(Hegr);
                break;
            case "lyok":
                HdhLy(Hegr);
                break;
            case "gwcok":
                HdhGwc(Hegr, false);
                break;
            case "buyok":
                HdhGwc(Hegr, true);
                break;
            case "zkok":
                HdhZk(Hegr);
                break;
            case "formok":
                HdhBdtj(Hegr);
                break;
            case "ldxx":
                HdhLdxx(Hegr);
                break;
        }
        AldaRaFun.FunHistoryBack("操作错误！");
    }

    /// <summary>
    /// hdhpl: a comment (CallalorLr, CallalorYt = the comment replied to) on the article DId. It
    /// waits for the admin's review (CallalorYn n); the captcha is asked when donforwebsiteyzm is on.
    /// </summary>
    private void HdhPl(BeltedorEnGlobalRequset Hegr)
    {
        string Lr = AldaRaFun.AldaRaRequest("CallalorLr");
        HdhWzLrCz(Hegr.Did);
        HdhGetSub.SubEmptyBack(Lr, "请填写评论内容！");
        if (HdhDataGet.GetCsbData("donforwebsiteyzm") == "y")
        {
            VerifiCode.DoVerifiUserOk();
        }
        AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorWzPl(CallalorWz,CallalorLr,CallalorNc,CallalorIp,CallalorYt,CallalorYn) values(@p0,@p1,@p2,@p3,@p4,@p5)",
            Hegr.Did, Lr, AldaRaFun.FunGetSesVal(AllVar.SesMem), AldaRaFun.AldaRaGetIp(), AldaRaFun.AldaRaRequestSubStr("CallalorYt", 250), "n");
        AldaRaFun.FunTsxx("评论提交成功，审核后显示！", HdhDefaultUrl("DYj=" + Hegr.Dyj + "&DEj=" + Hegr.Dej + "&DSj=" + Hegr.Dsj + "&Did=" + Hegr.Did));
    }

    /// <summary>
    /// lyok: a guestbook message in the column Dej (subject CallalorMc, company CallalorGjc, contact
    /// CallalorZz, phone CallalorShr, address CallalorXzDz, e-mail CallalorLy, text CallalorLr), kept
    /// as an unreviewed entry of that column; SendEmailYn=1 mails it to the site's receiver.
    /// </summary>
    private void HdhLy(BeltedorEnGlobalRequset Hegr)
    {
        string Lr = AldaRaFun.AldaRaRequest("CallalorLr");
        string Lmh = HdhLmh(Hegr.Dej);
        HdhGetSub.SubEmptyBack(Lr, "请填写留言内容！");
        string Mc = AldaRaFun.AldaRaRequestSubStr("CallalorMc", 200);
        AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorWzLr(CallalorLmh,CallalorDlb,CallalorLb,CallalorMc,CallalorGjc,CallalorZz,CallalorShr,CallalorXzdz,CallalorLy,CallalorLr,CallalorIpdz,CallalorSj,CallalorYn) values(@p0,@p1,0,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,'n')",
            AldaRaFun.AldaRaGetNum(Lmh), Hegr.Dej, Mc, AldaRaFun.AldaRaRequestSubStr("CallalorGjc", 200), AldaRaFun.AldaRaRequestSubStr("CallalorZz", 50),
            AldaRaFun.AldaRaRequestSubStr("CallalorShr", 50), AldaRaFun.AldaRaRequestSubStr("CallalorXzDz", 200), AldaRaFun.AldaRaRequestSubStr("CallalorLy", 100),
            Lr, AldaRaFun.AldaRaGetIp(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        if (AldaRaFun.AldaRaRequest("SendEmailYn") == "1")
        {
            BrimeRix.HdhShare.HdhEmailSend.HdhSendMail(Mc, HttpUtility.HtmlEncode(Lr), "0", HdhStruct.GhNow());
        }
        AldaRaFun.FunTsxx("留言提交成功！", HdhDefaultUrl("DYj=" + Lmh + "&DEj=" + Hegr.Dej));
    }

    /// <summary>
    /// gwcok / buyok: CallalorSl of the product Did into the cart of the member, or of this visit
    /// before the login; gwcok adds to what the cart holds, buyok sets it. DAjAx=ok answers the number
    /// of products in the cart, otherwise the member centre's cart opens.
    /// </summary>
    private void HdhGwc(BeltedorEnGlobalRequset Hegr, bool Buy)
    {
        HdhWzLrCz(Hegr.Did);
        int Sl = Math.Max(1, AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSl")));
        string Yh = HdhSesMem();
        if (Yh.Length == 0)
        {
            Yh = Hegr.BeltedorGetSessionId;
        }
        string Gwc = AllVar.SjkQz() + "CallalorGwc";
        if (AldaRaData.CountCmd("select count(CallalorCp) from " + Gwc + " where CallalorYh=@p0 and CallalorCp=@p1", Yh, Hegr.Did) > 0)
        {
            AldaRaData.ExecuteCmd("update " + Gwc + " set CallalorSl=" + (Buy ? "@p0" : "CallalorSl+@p0") + " where CallalorYh=@p1 and CallalorCp=@p2", Sl, Yh, Hegr.Did);
        }
        else
        {
            AldaRaData.ExecuteCmd("insert into " + Gwc + "(CallalorYh,CallalorCp,CallalorDj,CallalorDw,CallalorSphh,CallalorSl,CallalorGgmc) select @p0,CallalorId,CallalorYhj,CallalorBjdw,CallalorSphh,@p1,'' from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=@p2", Yh, Sl, Hegr.Did);
        }
        if (AldaRaFun.AldaRaRequest("DAjAx") == "ok")
        {
            AldaRaFun.AldaRaOver(AldaRaData.CountCmd("select count(CallalorCp) from " + Gwc + " where CallalorYh=@p0", Yh).ToString());
        }
        Response.Redirect(HdhMemUrl("gwc"));
    }

    /// <summary>
    /// zkok: a member's pledge of CallalorSl x CallalorDj to the donation Did, kept as an unpaid
    /// donation order (CallalorDdlx 2, CallalorZkid = Did); the member centre's donation orders open.
    /// </summary>
    private void HdhZk(BeltedorEnGlobalRequset Hegr)
    {
        HdhWzLrCz(Hegr.Did);
        string Uid = AldaRaData.GetFieldValue("select CallalorId from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh=@p0", "CallalorId", HdhSesMem());
        if (AldaRaFun.AldaRaGetNum(Uid) == 0)
        {
            AldaRaFun.FunTsxx("请先登录会员！", HdhMemUrl(""));
        }
        double Dj = AldaRaFun.AldaRaGetDoubleAll(AldaRaFun.AldaRaRequest("CallalorDj"));
        int Sl = Math.Max(1, AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSl")));
        if (Dj <= 0)
        {
            AldaRaFun.FunHistoryBack("请填写资助金额！");
        }
        string Ddh;
        do
        {
            Ddh = AldaRaFun.AldaRaGetDateToString(5, 1);
        }
        while (AldaRaData.CountCmd("select count(CallalorDdh) from " + AllVar.SjkQz() + "CallalorDdgl where CallalorDdh=@p0", Ddh) > 0);
        AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorDdMx(CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorDdh,CallalorSphh,CallalorGgmc) values(@p0,@p1,@p2,'',@p3,'','')", Hegr.Did, Dj, Sl, Ddh);
        AldaRaData.ExecuteCmd("insert into " + AllVar.SjkQz() + "CallalorDdgl(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorUid,CallalorDdlx,CallalorZkid,CallalorIsFk,CallalorPcsj) values(@p0,@p1,1,@p2,'2',@p3,'n',@p4)",
            Ddh, Dj * Sl, AldaRaFun.AldaRaGetNum(Uid), Hegr.Did, HdhSjYn ? "s" : "p");
        AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, HdhMemUrl("ddgl") + "&lx=2");
    }

    /// <summary>
    /// formok: a custom form (the code the form admin writes) of the article DId: name CallalorXm,
    /// phone CallalorDh, address CallalorDz and the CallalorCount items CallalorXmId/CallalorXmBt N,
    /// kept for the admin under a 16-digit number (HdhSeachYesNo=1 shows it). HdhDo or BeltedorDo
    /// "cxjg" answers "status|note" for the number CallalorGjc.
    /// </summary>
    private void HdhBdtj(BeltedorEnGlobalRequset Hegr)
    {
        string ZjLr = AllVar.SjkQz() + "CallalorZjLr";
        if (AldaRaFun.AldaRaRequest("HdhDo") == "cxjg" || AldaRaFun.AldaRaRequest("BeltedorDo") == "cxjg")
        {
            string Yn = AldaRaData.GetFieldValue("select CallalorYn from " + ZjLr + " where CallalorZz=@p0 and CallalorZj=0", "CallalorYn", AldaRaFun.AldaRaRequest("CallalorGjc"));
            string Ms = AldaRaData.GetFieldValue("select CallalorMs from " + ZjLr + " where CallalorZz=@p0 and CallalorZj=0", "CallalorMs", AldaRaFun.AldaRaRequest("CallalorGjc"));
            AldaRaFun.AldaRaOver(Yn.Length == 0 ? "查询编码不存在|" : HdhBdzt(Yn) + "|" + Ms);
        }
        HdhWzLrCz(Hegr.Did);
        if (HdhDataGet.GetCsbData("donforwebsiteyzm") == "y")
        {
            VerifiCode.DoVerifiUserOk();
        }
        string Xm = AldaRaFun.AldaRaRequestSubStr("CallalorXm", 20);
        HdhGetSub.SubEmptyBack(Xm, "请填写您的姓名！");
        string Lr = "";
        int Count = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCount"));
        for (int i = 1; i <= Count; i++)
        {
            Lr += (i > 1 ? AllVar.SysFormFglDxm : "") + AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXmId" + i)) + AllVar.SysFormFglXxm + AldaRaFun.AldaRaRequest("CallalorXmBt" + i);
        }
        string Ddh = AldaRaFun.AldaRaGetDateToString(3, 2);
        AldaRaData.ExecuteCmd("insert into " + ZjLr + "(CallalorWz,CallalorZz,CallalorPcMb,CallalorSjMb,CallalorBt,CallalorLr,CallalorYn,CallalorMs,CallalorDlb,CallalorLb) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,'',@p7,@p8)",
            Hegr.Did, Ddh, Xm, AldaRaFun.AldaRaRequestSubStr("CallalorDh", 15), AldaRaFun.AldaRaRequestSubStr("CallalorDz", 50), Lr, HdhVarYn.VarYnN, Hegr.Dej, Hegr.Dsj);
        string Msg = AldaRaFun.AldaRaRequest("HdhSuccessMsg");
        Msg = (Msg.Length > 0 ? Msg : BeltedorAllTs.Tsxx_Czcg) + (AldaRaFun.AldaRaRequest("HdhSeachYesNo") == "1" ? "查询编码：" + Ddh : "");
        string Href = AldaRaFun.AldaRaRequest("HdhDoHref");
        AldaRaFun.FunTsxx(Msg, Href.Length > 0 ? Href : HdhDefaultUrl("DYj=" + Hegr.Dyj + "&DEj=" + Hegr.Dej));
    }

    /// <summary>
    /// ldxx: the three steps of the mailbox (DoStep), answered "next step|message" for the page's
    /// script: 1 who writes (CallalorZz, ID number CallalorWz, address CallalorZy), 2 the contact data
    /// (kept for step 3), 3 the letter itself (multipart: CallalorShr, CallalorMc, CallalorLr,
    /// CallalorGk, attachments CallalorOne/Two/Thr), kept as an unreviewed entry of the column Dej
    /// with a 16-digit number in CallalorGjc. DoStep "cxjg" answers "title|result" for that number.
    /// </summary>
    private void HdhLdxx(BeltedorEnGlobalRequset Hegr)
    {
        string Step = AldaRaFun.AldaRaRequest("DoStep");
        string Zz = AldaRaFun.AldaRaRequestSubStr("CallalorZz", 50), Wz = AldaRaFun.AldaRaRequestSubStr("CallalorWz", 18), Zy = AldaRaFun.AldaRaRequestSubStr("CallalorZy", 100);
        string WzLr = AllVar.SjkQz() + "CallalorWzLr";
        switch (Step)
        {
            case "cxjg":
                string Mc = AldaRaData.GetFieldValue("select CallalorMc from " + WzLr + " where CallalorGjc=@p0 and CallalorDlb=@p1", "CallalorMc", AldaRaFun.AldaRaRequest("CallalorGjc"), Hegr.Dej);
                string Dp = AldaRaData.GetFieldValue("select CallalorDp from " + WzLr + " where CallalorGjc=@p0 and CallalorDlb=@p1", "CallalorDp", AldaRaFun.AldaRaRequest("CallalorGjc"), Hegr.Dej);
                AldaRaFun.AldaRaOver(Mc.Length == 0 ? "查询编码不存在|" : Mc + "|" + (Dp.Length > 0 ? Dp : BeltedorSetAn.An_Dcl));
                break;
            case "1":
            case "2":
                if (Zz.Length == 0 || Wz.Length == 0 || Zy.Length == 0)
                {
                    AldaRaFun.AldaRaOver(Step + "|姓名、身份证或住址必须输入！");
                }
                if (Step == "1")
                {
                    AldaRaFun.AldaRaOver("2|身份验证成功，请完善基本信息！");
                }
                foreach (string Field in new[] { "CallalorZz", "CallalorBjdw", "CallalorLy", "CallalorZro", "CallalorWz", "CallalorSp", "CallalorSphh", "CallalorZy" })
                {
                    Session["Ldxx" + Field] = AldaRaFun.AldaRaRequestSubStr(Field, 100);
                }
                AldaRaFun.AldaRaOver("3|请填写内容！|" + Wz);
                break;
            case "3":
                string Lmh = HdhLmh(Hegr.Dej);
                string Lr = AldaRaFun.AldaRaRequest("CallalorLr");
                if (AldaRaFun.FunGetSesVal("LdxxCallalorWz").Length == 0 || AldaRaFun.FunGetSesVal("LdxxCallalorWz") != Wz)
                {
                    AldaRaFun.FunHistoryBack("请先完成身份验证！");
                }
                HdhGetSub.SubEmptyBack(Lr, "请填写详细内容！");
                string[] Fj = new string[3];
                string[] FjName = { "CallalorOne", "CallalorTwo", "CallalorThr" };
                for (int i = 0; i < 3; i++)
                {
                    Fj[i] = AldaRaFile.AldaRaUpNewFile(FjName[i], BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Fjml, BeltedorUpWj.UpWj_Fjwj + "|" + BeltedorUpWj.UpWj_Tpwj, 2048, HdhStruct.GhNow().CallalorSsMl, 0, "../").Replace(BeltedorUpWj.UpWj_Djml, "");
                }
                string Gjc = AldaRaFun.AldaRaGetDateToString(3, 2);
                AldaRaData.ExecuteCmd("insert into " + WzLr + "(CallalorLmh,CallalorDlb,CallalorLb,CallalorZz,CallalorBjdw,CallalorLy,CallalorZro,CallalorWz,CallalorSp,CallalorSphh,CallalorZy,CallalorShr,CallalorMc,CallalorLr,CallalorGk,CallalorOne,CallalorTwo,CallalorThr,CallalorGjc,CallalorIpdz,CallalorSj,CallalorYn)"
                    + " values(@p0,@p1,0,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,'n')",
                    AldaRaFun.AldaRaGetNum(Lmh), Hegr.Dej, AldaRaFun.FunGetSesVal("LdxxCallalorZz"), AldaRaFun.FunGetSesVal("LdxxCallalorBjdw"), AldaRaFun.FunGetSesVal("LdxxCallalorLy"),
                    AldaRaFun.FunGetSesVal("LdxxCallalorZro"), Wz, AldaRaFun.FunGetSesVal("LdxxCallalorSp"), AldaRaFun.FunGetSesVal("LdxxCallalorSphh"), AldaRaFun.FunGetSesVal("LdxxCallalorZy"),
                    AldaRaFun.AldaRaRequestSubStr("CallalorShr", 50), AldaRaFun.AldaRaRequestSubStr("CallalorMc", 200), Lr, AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorGk")),
                    Fj[0], Fj[1], Fj[2], Gjc, AldaRaFun.AldaRaGetIp(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                Session["LdxxCallalorWz"] = "";
                if (AldaRaFun.AldaRaRequest("SendEmailYn") == "1")
                {
                    BrimeRix.HdhShare.HdhEmailSend.HdhSendMail(AldaRaFun.AldaRaRequestSubStr("CallalorMc", 200), HttpUtility.HtmlEncode(Lr), "0", HdhStruct.GhNow());
                }
                AldaRaFun.FunTsxx("提交成功！查询编码：" + Gjc, HdhDefaultUrl("DYj=" + Lmh + "&DEj=" + Hegr.Dej));
                break;
        }
    }
    #endregion

    #region helpers
    /// <summary>The status word of a form record (HdhVarYn code).</summary>
    private static string HdhBdzt(string Yn)
    {
        switch (Yn)
        {
            case HdhVarYn.VarYnD: return BeltedorSetAn.An_Clz;
            case HdhVarYn.VarYnY: return BeltedorSetAn.An_Ycl;
            case HdhVarYn.VarYnJ: return BeltedorSetAn.An_Ycjs;
            default: return BeltedorSetAn.An_Dcl;
        }
    }

    /// <summary>Goes back with a message when the article does not exist.</summary>
    private static void HdhWzLrCz(int Did)
    {
        if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=@p0", Did) == 0)
        {
            AldaRaFun.FunHistoryBack(new BeltedorAllCw().Error_Jlbcz);
        }
    }

    /// <summary>The top column of the column Dej (its CallalorLb); goes back when the column does not exist.</summary>
    private static string HdhLmh(int Dej)
    {
        string Lb = AldaRaData.GetFieldValue("select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=@p0", "CallalorLb", Dej);
        if (Lb.Length == 0)
        {
            AldaRaFun.FunHistoryBack(new BeltedorAllCw().Error_Jlbcz);
        }
        return Lb;
    }

    /// <summary>The logged-in member, "" for a visitor.</summary>
    private static string HdhSesMem()
    {
        return AldaRaFun.FunGetSesVal(AllVar.SesMem).Trim();
    }

    /// <summary>A page of this site version: default file ?query (the mobile version keeps Dhy=m).</summary>
    private string HdhDefaultUrl(string Query)
    {
        return BeltedorGetFun.GetDefaultFile() + "?" + Query + (HdhSjYn && !(this is m_Default) ? "&Dhy=m" : "");
    }

    /// <summary>The member centre view sel (member/ on the PC site, member/?Dhy=m on the mobile site).</summary>
    private string HdhMemUrl(string Sel)
    {
        return HdhStruct.GhNow().CallalorSsMl + (HdhSjYn ? "member/?Dhy=m&" : "member/?") + AllVar.HdhVarZblm + "=" + Sel;
    }
    #endregion
}
