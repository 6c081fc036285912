/*
 * Builds one block of admin menu links and returns it as HTML. It first loads the site feature
 * switches and the escaped session admin name. It then fills a 22-entry link array whose link
 * style depends on listlx. Finally, menulx chooses which positions of that array to append, gated
 * by the admin level, the switches and counts from CallalorGlqx. Nothing is kept between calls:
 * each call reads the session, configuration lists and the database again, and a limited admin can
 * cost several count queries per call.
 */
using System;
using System.Web;
using System.Web.UI;
using AldaRa.AppCode.AppSys;
using FennoNor;
using AldaRaSub;
using TalraRa;

namespace AldaRa.AppCode
{
    /// <summary>
    /// Builds the admin side menu as an HTML string. The links depend on the admin's permission
    /// level, the site feature switches and the per-admin rows in CallalorGlqx.
    /// </summary>
    public partial class HdhAdminMain
    {
        /// <summary>
        /// 获得控制菜单
        /// </summary>
        public static string BeltedorControlMenu(bool listbt=true,int listlx=0,int menulx=0)
        {
            // listbt adds the heading line. listlx 1 selects direct right-frame links, and any
            // other value selects popup links. menulx 2 selects the template variant, 1 the
            // feature variant, and any other value the site-management variant.
            BeltedorToLabel Tt = new BeltedorToLabel ();
            HdhAdminPub HdhAdminPub = new HdhAdminPub();
            // Gh is used here only for its _bool feature switches.
            GetBeltedor Gh = new GetBeltedor();
            // Loads the feature switches, so it must run before any of the _bool fields below are
            // read.
            Gh.SetBoolWebSiteFunction();

            // The branches below gate links on these copies: CallalorUser gates xcx, CallalorMemYn
            // gates mem and msg, CallalorMobile gates setmob, CallalorOrder gates ord and
            // CallalorHdhcpgggl gates cpgg.
            bool CallalorZzmb = Gh._boolDonforhdhzdshysh;
            bool CallalorUser = Gh._boolDonforhdhkqxcxjr;
            bool CallalorDown = Gh._boolDonforhdhxzzhfw;
            bool CallalorMemArt=Gh._boolDonformemberartic;
            bool CallalorMobile = Gh._boolDonformobilesite;
            bool CallalorMemYn = Gh._boolDonformemberyn;
            bool CallalorYjlm = Gh._boolDonformemberyn;
            bool CallalorYjlmMenuGl = Gh._boolDonforyjlmmenugl;
            bool CallalorEjlmMenuGl = Gh._boolDonforejlmmenugl;
            bool CallalorOrder = Gh._boolDonfororderadmin;
            bool CallalorHdhcpgggl = Gh._boolDonforhdhcpgggl;

            var Arrwzlmtg = HdhDataGet.GetWzlmTgYn();
            string TypeValue = AldaRaFun.AldaRaRequest("BeltedorType");
            // Single quotes in the session admin name are doubled because the name is pasted into
            // SQL string literals below. A missing session value becomes "", so the name queries
            // match only rows with an empty admin name.
            string Gly = (AldaRaFun.FunGetSesVal(AllVar.SesAdmin) ?? "").Replace("'", "''");
            HdhGetSub.SubRunValue();
            // Computed once per call. Only the site-management variant reads it, for the cs and
            // sys links.
            bool Qxok=BeltedorGetFun.FunTopQxOk();

            Tt.SetDefDir();

            bool CallalorPageTemp = HdhDataGet.GetCsYn("donforpagetemp");

            // Gives the item container the id "xm1". Only one container is built per call, so Bh
            // is still 1 when it is used.
            int Bh = 1;
            // Admin level. Levels 0, 1 and 9 get the full menu for the chosen variant. Every other
            // level only sees links granted by CallalorGlqx rows.
            int Gllx = BeltedorGetFun.FunGetAdminQx();
           AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
           HdhDoDef.GetMainCom();
            // Holds each permission count query in turn and is overwritten before every CountCmd
            // call.
            string cmd;
            // Every variant appends the opening and closing divs, so the returned string is never
            // empty.
            string strAdminControl = "";
            // Both listlx branches assign all 22 entries, so the array is always set before the
            // menulx switch reads it.
            string[] Tw_Tm ;
            // Both link arrays must keep the same order, because the menulx code below picks links
            // by position. The positions are: 0 gly, 1 set, 2 cs, 3 sys, 4 file, 5 setmob, 6 gzpt,
            // 7 xcx, 8 mem, 9 msg, 10 ord, 11 plzx, 12 cpgg, 13 sck, 14 ymgl, 15 yjmb, 16 sbgl, 17
            // tags, 18 template categories, 19 PC templates, 20 mobile templates, 21 city areas.
            // Inserting or moving an entry changes what every variant shows.
            switch (listlx)
            {
                // listlx 1 builds links that call BeltedorToRight with the admin page and a
                // HdhVarZblm value. An array position and its label index differ: position 7 (xcx)
                // takes label 29, position 15 (yjmb) label 37 and position 17 (tags) label 44.
                case 1:
                     // Link labels come from the comma-separated BeltedorHtglCd list and are read
                     // up to index 44. That list needs at least 45 entries, or Split(',')[n]
                     // throws IndexOutOfRangeException.
                     Tw_Tm=new string[]{"<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=gly')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[2]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=set')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[3]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=cs')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[4]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sys')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[5]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=file')\"><i class=\"iconfont icon-file\"></i>"+ AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[6]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=setmob')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[8]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=gzpt')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[11]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=xcx')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[29]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=mem')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[13]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=msg')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[15]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=ord')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[16]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=plzx')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[21]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=cpgg')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[23]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sck')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[18]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=ymgl')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[25]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=yjmb')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[37]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sbgl')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[36]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=tags')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[44]) + "</a>",
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=temp&CallalorType=mblb')\"><i class=\"iconfont icon-file\"></i>模板类别区</a>" ,
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=temp&CallalorYn=1')\"><i class=\"iconfont icon-file\"></i>电脑站模板</a>" ,
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=temp&CallalorYn=0')\"><i class=\"iconfont icon-file\"></i>手机站模板</a>" ,
                                               "<a onclick=\"BeltedorToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=mem&CallalorType=hyqy')\"><i class=\"iconfont icon-file\"></i>城区设置</a>",
            };break;
                // In popup form, the same label is used as both the frame title and the link text.
                // The first two size arguments are passed as "90%;" and "100%".
                default:
                    // Each popup link passes its label, the two sizes and the page URL, followed
                    // by 'modelLable', a per-link token, 'hdhztl' and 'hdhtckall'. The token is
                    // mostly the HdhVarZblm value, but the template and city-area entries use
                    // their own tokens.
                    Tw_Tm = new string[]{"<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[2]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=gly','modelLable','gly','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[2]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[3]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=set','modelLable','set','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[3]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[4]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=cs','modelLable','cs','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[4]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[5]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sys','modelLable','sys','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[5]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[6]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=file','modelLable','file','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[6]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[8]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=setmob','modelLable','setmob','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[8]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[11]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=gzpt','modelLable','gzpt','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[11]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[29]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=xcx','modelLable','xcx','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[29]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[13]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=mem','modelLable','mem','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[13]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[15]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=msg','modelLable','msg','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[15]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[16]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=ord','modelLable','ord','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[16]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[21]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=plzx','modelLable','plzx','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[21]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[23]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=cpgg','modelLable','cpgg','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[23]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[18]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sck','modelLable','sck','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[18]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[25]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=ymgl','modelLable','ymgl','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[25]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[37]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=yjmb','modelLable','ymgl','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[37]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[36]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sbgl','modelLable','sbgl','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[36]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[44]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=tags','modelLable','tags','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[44]) + "</a>",
                                    "<a onclick=\"aldaRaOpenIframes('模板类别区','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=temp&CallalorType=mblb','modelLable','mbfllb','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>模板类别区</a>" ,
                                    "<a onclick=\"aldaRaOpenIframes('电脑站模板','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=temp&CallalorYn=1','modelLable','dnmbgl','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>电脑站模板</a>" ,
                                    "<a onclick=\"aldaRaOpenIframes('手机站模板','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=temp&CallalorYn=0','modelLable','sjmbgl','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>手机站模板</a>" ,
                                    "<a onclick=\"aldaRaOpenIframes('城区设置','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=mem&CallalorType=hyqy','modelLable','csqysz','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>城区设置</a>",
                }; break;
            }
            // Every variant wraps its links in one admincd div with one inner xm div. Both closing
            // tags must stay paired with the openings.
            switch (menulx)
            {
               
                // Template variant: it shows only the template category, PC template and mobile
                // template links, with no permission or feature checks.
                case 2:
                    // This variant never reads Gllx, so limited admins also see the three template
                    // links.
                    strAdminControl = strAdminControl + "<div class='admincd'>\n";
                    if (listbt)
                    {
                        // The heading text is entry 0 of BeltedorHtglCd.
                        strAdminControl = strAdminControl + "<b><i class=\"iconfont icon-folder\"></i>" + AllVar.BeltedorHtglCd.Split(',')[0] + "</b>\n";
                    }
                    strAdminControl = strAdminControl + "<div class='xm' id='xm" + Bh.ToString() + "'>\n";
                  
                    // Positions 18, 19 and 20 are the template category, PC template and mobile
                    // template links, in that order.
                    strAdminControl = strAdminControl +
                                      Tw_Tm[18]+Tw_Tm[19]+Tw_Tm[20];
                    strAdminControl += "</div>\n";
                    strAdminControl += "</div>\n";
                    Bh += 1;
                    break;
                // The feature variant can show gzpt, xcx, mem, msg, ord, plzx, cpgg, yjmb, sbgl
                // and tags, depending on admin level and switches.
                case 1:

                    strAdminControl = strAdminControl + "<div class='admincd'>\n";
                    if (listbt)
                    {
                        strAdminControl = strAdminControl + "<b><i class=\"iconfont icon-folder\"></i>" + AllVar.BeltedorHtglCd.Split(',')[0] + "</b>\n";
                    }
                    strAdminControl = strAdminControl + "<div class='xm' id='xm" + Bh.ToString() + "'>\n";
                    // Full-rights branch for this variant: each link is gated only by its site
                    // feature switch, not by per-admin rows.
                    if (Gllx < 2 || Gllx == 9)
                    {
                        // gzpt depends on the donforpublicopen parameter read through GetCsYn. The
                        // limited branch reads that parameter again separately.
                        if (HdhDataGet.GetCsYn("donforpublicopen"))
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[6];
                        }
                        if (CallalorUser)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[7];
  }
                        // Full-rights admins get mem and msg together. No permission code grants
                        // msg, so limited admins never see it.
                        if (CallalorMemYn)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[8]+Tw_Tm[9];
                        }
                        // ord, plzx and cpgg have no permission code, so in this variant only
                        // full-rights admins see them. sbgl is the reverse: only code 7 adds it
                        // here.
                        if (CallalorOrder)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[10] ;
                        }
                        // plzx is always shown in this branch.
                        strAdminControl = strAdminControl +
                                          Tw_Tm[11] ;
                        if (CallalorHdhcpgggl)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[12] ;
                        }
                        // yjmb is gated by a separate switch read straight from Gh, not by one of
                        // the locals above.
                        if (Gh._boolDonforhdhkqyjgn)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[15];
                        }
                    }
                    else
                    {
                        // Limited admins get a link only if a CallalorGlqx row exists for their
                        // name with CallalorMkm=0 and the CallalorZlm code for that page. Code 6
                        // grants set, 9 setmob, 10 gzpt, 11 xcx, 5 mem and 7 yjmb/sbgl. Any count
                        // above zero grants the link, so duplicate rows have no extra effect.
                        cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=6";
                        // Example: a limited admin with CallalorGlqx rows for codes 6 and 5, and
                        // the member switch on, gets set and then mem, followed by tags.
                        if (AldaRaData.CountCmd(cmd) > 0)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[1];
                        }
                        // The feature switch is checked before the database, so a disabled feature
                        // never costs a query.
                        if (CallalorMobile)
                        {
                            cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=9";
                            if (AldaRaData.CountCmd(cmd) > 0)
                            {
                                strAdminControl = strAdminControl +
                                                  Tw_Tm[5];
                            }
                        }
                        // Code 10 grants gzpt only while donforpublicopen is on. A granted admin
                        // sees nothing when the parameter is off.
                        if (HdhDataGet.GetCsYn("donforpublicopen"))
                        {
                            cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=10";
                            if (AldaRaData.CountCmd(cmd) > 0)
                            {
                                strAdminControl = strAdminControl +
                                                  Tw_Tm[6];
                            }
                        }
                        if (CallalorUser)
                        {
                            cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=11";
                            if (AldaRaData.CountCmd(cmd) > 0)
                            {
                                strAdminControl = strAdminControl +
                                                  Tw_Tm[7];
                            }
                        }
                        if (CallalorMemYn)
                        {
                            cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=5";
                            if (AldaRaData.CountCmd(cmd) > 0)
                            {
                                strAdminControl = strAdminControl +
                                                  Tw_Tm[8];
                            }
                        }

                        // Code 7 grants both yjmb and sbgl, and each link is appended from its own
                        // count.
                        cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=7";
                        if (AldaRaData.CountCmd(cmd) > 0)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[15];
                        }

                        cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=7";
                        if (AldaRaData.CountCmd(cmd) > 0)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[16] ;
                        }
                    }

                    // Added after both branches, so tags appears for every admin level in this
                    // variant.
                    strAdminControl = strAdminControl +
                                      Tw_Tm[17] ;
                    // Closes the xm and admincd divs opened at the start of this case.
                    strAdminControl += "</div>\n";
                    strAdminControl += "</div>\n";
                    Bh += 1;
                    break;
                // Default variant: the site-management menu.
                default:

                    // The site-management variant shows ymgl, gly, set, cs, sys, file, setmob,
                    // sck, sbgl and the city-area link to full-rights admins.
                    strAdminControl = strAdminControl + "<div class='admincd'>\n";
                    if (listbt)
                    {
                        strAdminControl = strAdminControl + "<b><i class=\"iconfont icon-folder\"></i>" + AllVar.BeltedorHtglCd.Split(',')[0] + "</b>\n";
                    }
                    strAdminControl = strAdminControl + "<div class='xm' id='xm" + Bh.ToString() + "'>\n";
                    // Full-rights admins always see ymgl, gly, set and file. cs, sys, setmob, sck,
                    // sbgl and hyqy follow the conditions below.
                    if (Gllx < 2 || Gllx == 9)
                    {
                        // Full-rights order: ymgl, gly, set, then cs and sys when allowed, file,
                        // setmob when the mobile switch is on, sck, sbgl and the city-area link.
                        strAdminControl = strAdminControl +
                                          Tw_Tm[14];
                        strAdminControl = strAdminControl +
                                          Tw_Tm[0];
                        strAdminControl = strAdminControl +
                                          Tw_Tm[1];
                        // cs is shown when any CallalorXtcs row has CallalorHy='y', or when
                        // FunTopQxOk returned true.
                        cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorXtcs where CallalorHy='y'";
                        // Example: with no CallalorXtcs row having CallalorHy='y' and Qxok false,
                        // cs is hidden. One such row shows it even when Qxok is false.
                        if (AldaRaData.CountCmd(cmd) > 0 || Qxok)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[2];
                        }
                        // sys is shown only when FunTopQxOk returned true.
                        if (Qxok)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[3];
                        }
                        strAdminControl = strAdminControl +
                                          Tw_Tm[4];
                        // setmob needs only the mobile switch here, with no permission row.
                        if (CallalorMobile)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[5];
                        }
                        strAdminControl = strAdminControl +
                                          Tw_Tm[13];
                        strAdminControl = strAdminControl +
                                          Tw_Tm[16];
                        // Position 21, the city-area link, is added only in this branch, so only
                        // full-rights admins reach it.
                        strAdminControl = strAdminControl +
                        Tw_Tm[21];
                    }
                    else
                    {
                        // Same permission-code checks as in menulx 1. Limited admins never see
                        // gly, ymgl, cs, sys or file in this variant.
                        cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=6";
                        // Limited admins can get set, setmob, gzpt, xcx, mem, yjmb and sbgl in
                        // this variant. ord, sck, plzx, cpgg, tags and the city-area link are
                        // never added for them.
                        if (AldaRaData.CountCmd(cmd) > 0)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[1];
                        }
                        if (CallalorMobile)
                        {
                            cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=9";
                            if (AldaRaData.CountCmd(cmd) > 0)
                            {
                                strAdminControl = strAdminControl +
                                                  Tw_Tm[5];
                            }
                        }
                        // Code 10 grants gzpt in this variant as well, so such an admin sees it in
                        // both the feature and the site menus.
                        if (HdhDataGet.GetCsYn("donforpublicopen"))
                        {
                            cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=10";
                            if (AldaRaData.CountCmd(cmd) > 0)
                            {
                                strAdminControl = strAdminControl +
                                                  Tw_Tm[6];
                            }
                        }
                        if (CallalorUser)
                        {
                            cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=11";
                            if (AldaRaData.CountCmd(cmd) > 0)
                            {
                                strAdminControl = strAdminControl +
                                                  Tw_Tm[7];
                            }
                        }
                        if (CallalorMemYn)
                        {
                            cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=5";
                            if (AldaRaData.CountCmd(cmd) > 0)
                            {
                                strAdminControl = strAdminControl +
                                                  Tw_Tm[8];
                            }
                        }
                        cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=7";
                        if (AldaRaData.CountCmd(cmd) > 0)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[15];
                        }

                        cmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + Gly + "' and CallalorMkm=0 and CallalorZlm=7";
                        if (AldaRaData.CountCmd(cmd) > 0)
                        {
                            strAdminControl = strAdminControl +
                                              Tw_Tm[16] ;
                        }
                    }
                    // Closes the xm and admincd divs opened at the start of the default case.
                    strAdminControl = strAdminControl +"</div>\n";
                    strAdminControl += "</div>\n";
                    Bh += 1;
                    break;
            }
            // Returns only the menu fragment. The caller places it in the page.
            return strAdminControl;
        }
    }
}
