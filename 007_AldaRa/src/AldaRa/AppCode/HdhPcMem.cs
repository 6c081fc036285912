using System;
using System.Text;
using System.Web;
using AldaRaSub;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TorleLor.Model;
using TorleLor.Share;

namespace AldaRa.AppCode
{
    /// <summary>
    /// The member centre of member/default.aspx (member_Default): its top bar, its menu and the
    /// pages of a logged-in member, chosen by the selector (CallalorKenbest or CallalorDalvobex),
    /// each served by its TorleLor model. grzl, uphead and qdjf, which the models link to but do
    /// not serve, are served here.
    /// </summary>
    public class HdhPcMem
    {
        /// <summary>Top bar: the site's name, a link to its home page.</summary>
        public static string memhead()
        {
            return "<a href=\"../\">" + HttpUtility.HtmlEncode(AldaRaFun.FunGetSesVal(AllVar.SysWebSite)) + "</a> 会员中心\n";
        }

        /// <summary>The member menu of the models (the links of the selectors below), without the mobile version's Dhy=m.</summary>
        public string memlmenu()
        {
            return "<a href=\"./\">会员中心</a>\n" + FentaToFrame.BeltedorSjMemMenu(HdhStruct.GhNow(), true).Replace(new FentaToPublic().BeltedorSjDefaultUrl() + "&", "?");
        }

        /// <summary>The page of the selector for the logged-in member; the member home without one.</summary>
        public string memmain()
        {
            GetBeltedor Gh = HdhStruct.GhNow();
            BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
            Hegr.requestAdmin(Gh);
            BeltedorEnCallalorHysj HeHysj = new BeltedorEnCallalorHysj();
            HeHysj.setValue(AldaRaFun.FunGetSesVal(AllVar.SesMem), "CallalorYh", "", false);
            switch (Hegr.CallalorKenbest)
            {
                case "grzl":
                    return memgrzl(Hegr, HeHysj);
                case "xgmm":
                    return FentaToControl.HdhDnPassword(Gh, Hegr, HeHysj);
                case "uphead":
                    return memuphead(Hegr, HeHysj);
                case "qdjf":
                    return memqdjf(Gh, HeHysj);
                case "zndx":
                    return FentaToNotes.BeltedorDnInfo(Gh, Hegr, HeHysj);
                case "shdz":
                    return FentaToControl.HdhDnReceiveAddress(Gh, Hegr, HeHysj);
                case "zhye":
                    return FentaToControl.HdhDnBalance(Gh, Hegr, HeHysj);
                case "card":
                    return FentaToControl.HdhSjCard(Gh, Hegr, HeHysj);
                case "gwc":
                    return FentaToOrders.BeltedorDnShoppingCar(Gh, Hegr, HeHysj);
                case "ddgl":
                    return FentaToOrders.BeltedorDnOrdersData(Gh, Hegr, HeHysj);
                case "zkfb":
                    return FentaToContribution.BeltedorDnContribution(Gh, Hegr, HeHysj);
                case "zwfb":
                    // This model adds the selector to AdminHref itself (the front-page form of Hegr).
                    Hegr.requestValue(Gh);
                    return new FentaToDonation().HdhDnDonation(Gh, Hegr, HeHysj);
                case "tcdl":
                    HdhMobMemSub.memtcdl("./");
                    return "";
                default:
                    return new FentaToIndex().BeltedorDnMemIndex(Gh, Hegr, HeHysj);
            }
        }

        /// <summary>grzl: the member's name, mobile, e-mail and address; CallalorType=ok saves them.</summary>
        private static string memgrzl(BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj Hy)
        {
            if (Hegr.CallalorType == "ok")
            {
                string Xm = AldaRaFun.AldaRaRequestSubStr("CallalorXm", 50), Mob = AldaRaFun.AldaRaRequestSubStr("CallalorMob", 20);
                string Email = AldaRaFun.AldaRaRequestSubStr("CallalorEmail", 100), Lxdz = AldaRaFun.AldaRaRequestSubStr("CallalorLxdz", 100);
                websafe.OutFeiFa(Xm); websafe.OutFeiFa(Mob); websafe.OutFeiFa(Email);
                AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorHysj set CallalorXm=@p0,CallalorSj=@p1,CallalorDzyj=@p2,CallalorLxdz=@p3 where CallalorYh=@p4", Xm, Mob, Email, Lxdz, Hy.CallalorYh);
                AldaRaFun.AldaRaSetSesVal(AllVar.MemName, Xm);
                memczcg(Hegr.AdminHref);
            }
            StringBuilder sb = new StringBuilder("<form action=\"?action=ok\" method=\"post\">\n");
            foreach (string[] f in new[] { new[] { "姓名", "CallalorXm", Hy.CallalorXm }, new[] { "手机号码", "CallalorMob", Hy.CallalorSj }, new[] { "Email", "CallalorEmail", Hy.CallalorDzyj }, new[] { "联系地址", "CallalorLxdz", Hy.CallalorLxdz } })
            {
                sb.Append("<dl>\n<dt>\n" + f[0] + "：\n</dt>\n<dd>\n<input type=\"text\" name=\"" + f[1] + "\" value=\"" + HttpUtility.HtmlEncode(f[2]) + "\" class=\"srk\">\n</dd>\n</dl>\n");
            }
            sb.Append("<div align=\"center\"><input type=\"submit\" value=\"修改\" class=\"tjk_orange\" ></div>\n");
            sb.Append(HdhStruct.BtnSubHide(AllVar.HdhVarZblm, Hegr.CallalorKenbest) + HdhStruct.BtnSubHide("CallalorType", "ok") + "</form>\n");
            return sb.ToString();
        }

        /// <summary>
        /// uphead: a new picture for the member (CallalorType=ok, file CallalorWj), kept as
        /// "path|n" until the member admin passes it (HdhAdminMem "head").
        /// </summary>
        private static string memuphead(BeltedorEnGlobalRequset Hegr, BeltedorEnCallalorHysj Hy)
        {
            if (Hegr.CallalorType == "ok")
            {
                string Tp = HdhUpFile.upfileadd("CallalorWj", BeltedorUpWj.UpWj_Djml + BeltedorUpWj.UpWj_Tpml, BeltedorUpWj.UpWj_Tpwj, BeltedorUpWj.UpWj_Tpdx, 1).Replace(BeltedorUpWj.UpWj_Djml, "");
                AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorHysj set CallalorTp=@p0 where CallalorYh=@p1", Tp + "|n", Hy.CallalorYh);
                memczcg("./");
            }
            return "<form action=\"?action=ok\" method=\"post\" enctype=\"multipart/form-data\">\n<img src=\"" + HttpUtility.HtmlEncode(BeltedorUpWj.UpWj_Djml + Hy.CallalorTp.Replace("|n", "")) + "\" onerror=\"this.src='images/user.png';\">\n"
                + HdhStruct.BtnSubList("CallalorWj", "", "file", "dsrk", "") + HdhStruct.BtnSubHide(AllVar.HdhVarZblm, Hegr.CallalorKenbest) + HdhStruct.BtnSubHide("CallalorType", "ok")
                + "<input type=\"submit\" value=\"上传\" class=\"tjk_orange\" ></form>\n";
        }

        /// <summary>
        /// qdjf: the day's check-in adds the site's check-in points (CallalorQdjf) to the member's
        /// points; the member home shows it done while CallalorQdsj is today.
        /// </summary>
        private static string memqdjf(GetBeltedor Gh, BeltedorEnCallalorHysj Hy)
        {
            DateTime Qdsj;
            if (DateTime.TryParse(Hy.CallalorQdsj, out Qdsj) && Qdsj == DateTime.Today)
            {
                AldaRaFun.FunHistoryBack("今天已经签到！");
            }
            int Jf = AldaRaFun.AldaRaGetNum(Gh.GhCallalorBeltedor.CallalorQdjf);
            AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorHysj set CallalorZhjf=CallalorZhjf+@p0,CallalorQdsj=@p1 where CallalorYh=@p2", Jf, DateTime.Today, Hy.CallalorYh);
            memczcg("./");
            return "";
        }

        /// <summary>Drops the member row the session keeps, then says so and opens Url.</summary>
        private static void memczcg(string Url)
        {
            AldaRaFun.AldaRaSetSesVal(AllVar.SesMemBeltedorEnCallalorHysj, null);
            AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, Url);
        }
    }

    /// <summary>
    /// Login state of the member pages, and the mobile member centre (member/?Dhy=m): the page of
    /// the selector built by the TorleLor mobile models inside the mobile frame.
    /// </summary>
    public class HdhMobMemSub
    {
        /// <summary>Whether a member is logged in; the login cookie logs the member in again.</summary>
        public static bool memisok()
        {
            new HdhRegLogin().HdhGetLogionCookies();
            return AldaRaFun.FunGetSesVal(AllVar.SesMem).Trim().Length > 0;
        }

        /// <summary>tcdl: logs the member out, then says so and opens Url.</summary>
        public static void memtcdl(string Url)
        {
            AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, null);
            AldaRaFun.AldaRaSetSesVal(AllVar.MemName, null);
            AldaRaFun.AldaRaSetSesVal(AllVar.SesMemBeltedorEnCallalorHysj, null);
            AldaRaFun.AldaRaCookiesSet(AllVar.CokMemSet, AllVar.CokMemUse, null, 0);
            AldaRaFun.FunTsxx("成功退出！", Url);
        }

        /// <summary>
        /// The whole mobile page. A visitor gets the mobile login (regone: the registration), whose
        /// posts loginok and regok log in or register; a member gets the top bar, the page of the
        /// selector (the member home and menu without one) once the member is passed, and the foot.
        /// The selector pages link on from AdminHref with the selector (?Dhy=m&amp;CallalorKenbest=);
        /// zwfb adds the selector itself.
        /// </summary>
        public static string memmain()
        {
            GetBeltedor Gh = HdhStruct.GhNow();
            BeltedorEnGlobalRequset Hegr = new BeltedorEnGlobalRequset();
            Hegr.requestValue(Gh);
            FentaToFrame Kj = new FentaToFrame();
            HdhRegLogin Zcdl = new HdhRegLogin();
            string Nr = "";
            if (!memisok())
            {
                switch (Hegr.CallalorKenbest)
                {
                    case "loginok":
                        string[] Dljg = Zcdl.HdhLoginOk().Split('|');
                        if (Dljg[0] != "1")
                        {
                            AldaRaFun.FunHistoryBack(Dljg[1]);
                        }
                        AldaRaFun.FunTsxx(Dljg[1], Hegr.AdminHref);
                        break;
                    case "regok":
                        if (Zcdl.HdhRegisterOk(Gh) == "0")
                        {
                            AldaRaFun.FunHistoryBack("用户名已经被使用！");
                        }
                        AldaRaFun.FunTsxx("注册成功！", Hegr.AdminHref);
                        break;
                    case "regone":
                        Nr = Zcdl.HdhSjRegister(Gh, Hegr);
                        break;
                    default:
                        Nr = Zcdl.HdhSjLogin(Gh, Hegr);
                        break;
                }
                return Kj.BeltedorSjIframe(Kj.BeltedorSjTopLoginNo(Gh, Hegr) + Nr + FentaToFrame.BeltedorSjfot(), Hegr.AdminHref, Gh);
            }
            string Ses = AldaRaFun.FunGetSesVal(AllVar.SesMem);
            BeltedorEnCallalorHysj HeHysj = new BeltedorEnCallalorHysj();
            HeHysj.setValue(Ses, "CallalorYh", "", false);
            if (Hegr.CallalorKenbest.Length > 0 && Hegr.CallalorKenbest != "zwfb")
            {
                Hegr.AdminHref = Hegr.CallalorHref;
            }
            if (AldaRaData.GetFieldValue("select CallalorYn from " + AllVar.SjkQz() + "CallalorHysj where CallalorYh=@p0", "CallalorYn", Ses) == "y"
                || Hegr.CallalorKenbest == "tcdl" || HdhDataGet.GetMemDefChecked())
            {
                switch (Hegr.CallalorKenbest)
                {
                    case "xgmm":
                        Nr = FentaToControl.HdhSjPassword(Gh, Hegr, HeHysj);
                        break;
                    case "zndx":
                        Nr = FentaToNotes.BeltedorSjInfo(Gh, Hegr, HeHysj);
                        break;
                    case "shdz":
                        Nr = FentaToControl.HdhSjReceiveAddress(Gh, Hegr, HeHysj);
                        break;
                    case "zhye":
                        Nr = FentaToControl.HdhSjBalance(Gh, Hegr, HeHysj);
                        break;
                    case "card":
                        Nr = FentaToControl.HdhSjCard(Gh, Hegr, HeHysj);
                        break;
                    case "gwc":
                        Nr = FentaToOrders.BeltedorSjShoppingCar(Gh, Hegr, HeHysj);
                        break;
                    case "ddgl":
                        Nr = FentaToOrders.BeltedorSjOrdersData(Gh, Hegr, HeHysj);
                        break;
                    case "zkfb":
                        Nr = FentaToContribution.BeltedorSjContribution(Gh, Hegr, HeHysj);
                        break;
                    case "zwfb":
                        Nr = new FentaToDonation().HdhSjDonation(Gh, Hegr, HeHysj);
                        break;
                    case "tcdl":
                        memtcdl(new FentaToPublic().BeltedorSjDefaultUrl());
                        break;
                    default:
                        Nr = new FentaToIndex().BeltedorSjMemIndex(Gh, Hegr, HeHysj) + FentaToFrame.BeltedorSjMemMenu(Gh, true);
                        break;
                }
            }
            return Kj.BeltedorSjIframe(Kj.BeltedorSjTopLoginOk(Gh, Hegr) + Nr + FentaToFrame.BeltedorSjfot(), Hegr.AdminHref, Gh);
        }
    }
}
