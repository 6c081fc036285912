/*
 * Builds the HTML for one collapsible admin navigation block: an outer div wired to doClick, an
 * optional bold heading, an inner div, and a run of anchor links that point at the page named by
 * AllVar.BeltedorHtglwj with a section value in the query string. It first reads site feature
 * switches from a GetBeltedor instance after SetBoolWebSiteFunction, the administrator level from
 * FunGetAdminQx and the top-level permission result. It then appends links from a fixed 17-entry
 * array. Levels below 2, and level 9, get links gated only by feature switches. Every other level
 * needs a matching CallalorGlqx row for each entry, looked up by the session administrator name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Security;
using System.Data.SqlClient;
using System.Data.OleDb;
using TalraRa;
using TalraRa.HdhPublic;

namespace AldaRa.AppCode
{
    /// <summary>
    /// 重要页面生成审核方法
    /// </summary>
    public partial class HdhAdminMain
    {
        /// <summary> 
        /// 导航
        /// </summary> 
        public static string HdhControlMenu_old(bool listbt = true, int listlx = 0)
        {
            BeltedorToLabel hdhToLabel = new BeltedorToLabel();
            HdhAdminPub hdhadmin = new HdhAdminPub();
            GetBeltedor privaNix = new GetBeltedor();
            // Every _boolDonfor… field below is read only after this call, so the local copies
            // hold whatever state it leaves on privaNix; moving the reads above it would capture
            // the fields before it runs.
            privaNix.SetBoolWebSiteFunction();
            var boolDonforhdhzdshysh = privaNix._boolDonforhdhzdshysh;
            var boolDonforhdhkqxcxjr = privaNix._boolDonforhdhkqxcxjr;
            var boolDonforhdhxzzhfw = privaNix._boolDonforhdhxzzhfw;
            var boolDonformemberartic = privaNix._boolDonformemberartic;
            var boolDonformobilesite = privaNix._boolDonformobilesite;
            var boolDonformemberyn = privaNix._boolDonformemberyn;
            var boolDonformemberynCk = privaNix._boolDonformemberyn;
            var boolDonforyjlmmenugl = privaNix._boolDonforyjlmmenugl;
            var boolDonforejlmmenugl = privaNix._boolDonforejlmmenugl;
            var boolDonfororderadmin = privaNix._boolDonfororderadmin;
            var boolDonforhdhcpgggl = privaNix._boolDonforhdhcpgggl;

            var boolDonforpagepreview = HdhDataGet.GetWzlmTgYn();

            string HdhType = AldaRaSub.AldaRaFun.AldaRaRequest("HdhType");

            // The administrator name comes from the session key AllVar.SesAdmin. It is used only
            // in its quote-doubled form for the CallalorGlqx permission queries in the restricted
            // branch.
            string SesAdmin = AldaRaSub.AldaRaFun.FunGetSesVal(AllVar.SesAdmin);
            // Doubles each single quote because the administrator name is pasted inside quoted SQL
            // literals in the permission queries below. A null session value becomes an empty
            // string, so the queries still run and match only rows with an empty CallalorGly.
            string SesAdminSql = (SesAdmin ?? "").Replace("'", "''");

            HdhGetSub.SubRunValue();

            // This result decides two things in the full-menu branch: whether the system entry
            // (index 3) is added, and whether the parameter entry (index 2) is added even when no
            // CallalorXtcs row has CallalorHy='y'.
            bool boolTopOk = BeltedorGetFun.FunTopQxOk();

            hdhToLabel.SetDefDir();

            var boolDonforpagetemp = HdhDataGet.GetCsYn("donforpagetemp");

            // The same number goes into doClick(1) on the outer div and into the inner div id
            // "xm1", which ties the click handler to its inner container.
            int HdhIDList = 1;
            // The returned level alone picks the branch below. For example, 0, 1 and 9 take the
            // full menu, while 2 through 8 and anything above 9 take the per-entry permission
            // checks.
            int j = BeltedorGetFun.FunGetAdminQx();
            string HdhGlLx = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesAdmin);
            var Hdhzlm = HdhDoDef.GetMainCom();
            // One command string is reused and overwritten for each count query, so each query is
            // built just before its CountCmd call.
            string sqlCmd;


            // The markup is built by repeated concatenation onto this string, so entries appear in
            // the exact order they are appended below.
            string HdhListMenu = "";
            string[] HdhListText;
            // listlx == 1 builds links that load the page in the right-hand frame through
            // HdhToRight. Any other value builds links that open a popup through
            // aldaRaOpenIframes.
            if (listlx == 1)
            {
                // Both arrays hold 17 entries in the same order: gly, set, cs, sys, file, setmob,
                // gzpt, xcx, mem, msg, ord, plzx, cpgg, sck, ymgl, yjmb, sbgl. Each label is a
                // field of the comma-separated AllVar.BeltedorHtglCd, taken out of order, for
                // example entry 7 (xcx) uses field 29 and entry 15 (yjmb) uses field 37. Every
                // Split(',')[n] call runs when this array is built, so BeltedorHtglCd needs at
                // least 38 fields, or indexing throws IndexOutOfRangeException.
                HdhListText = new string[]
                {
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=gly')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[2]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=set')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[3]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=cs')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[4]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sys')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[5]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=file')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[6]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=setmob')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[8]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=gzpt')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[11]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=xcx')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[29]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=mem')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[13]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=msg')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[15]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=ord')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[16]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=plzx')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[21]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=cpgg')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[23]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sck')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[18]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=ymgl')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[25]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=yjmb')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[37]) + "</a>",
                "<a onclick=\"HdhToRight('" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sbgl')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[36]) + "</a>"
                };
            }
            else
            {
                // Popup variant. The arguments are the title, the width "90%;", the height "100%",
                // the target URL and the fixed element names passed to aldaRaOpenIframes. The
                // same HdhHtglCd label is used for both the popup title and the link text.
                HdhListText = new string[]
                {
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[2]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=gly','modelLable','gly','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[2]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[3]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=set','modelLable','set','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[3]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[4]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=cs','modelLable','cs','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[4]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[5]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sys','modelLable','sys','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[5]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[6]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=file','modelLable','file','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[6]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[8]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=setmob','modelLable','setmob','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[8]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[11]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=gzpt','modelLable','gzpt','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[11]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[29]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=xcx','modelLable','xcx','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[29]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[13]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=mem','modelLable','mem','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[13]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[15]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=msg','modelLable','msg','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[15]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[16]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=ord','modelLable','ord','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[16]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[21]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=plzx','modelLable','plzx','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[21]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[23]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=cpgg','modelLable','cpgg','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[23]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[18]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sck','modelLable','sck','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[18]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[25]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=ymgl','modelLable','ymgl','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[25]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[37]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=yjmb','modelLable','ymgl','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[37]) + "</a>",
                "<a onclick=\"aldaRaOpenIframes('" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[36]) + "','90%;','100%','" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sbgl','modelLable','sbgl','hdhztl','hdhtckall')\"><i class=\"iconfont icon-file\"></i>" + AldaRaSub.AldaRaFun.FunReplaceHhf(AllVar.BeltedorHtglCd.Split(',')[36]) + "</a>"
                };
            }



            // The outer wrapper is written before any access check, so the block is always emitted
            // even when no link qualifies.
            HdhListMenu += "<div class='admincd' onclick='doClick(" + HdhIDList + ")'>\n";
            // Passing listbt=false drops only the heading line. The outer and inner divs are still
            // written.
            if (listbt)
            {
                // The heading text is field 0 of BeltedorHtglCd, concatenated directly without the
                // FunReplaceHhf call applied to the link labels.
                HdhListMenu += "<b><i class=\"iconfont icon-folder\"></i>" + AllVar.BeltedorHtglCd.Split(',')[0] + "</b>\n";
            }
            HdhListMenu += "<div class='xm' id='xm" + HdhIDList + "'>\n";


            // Admin levels below 2, and level 9, get the full menu, filtered only by the site
            // feature switches. Every other level gets an entry only when a CallalorGlqx permission
            // row exists for it.
            if (j < 2 || j == 9)
            {
                // The administrator entry and the settings entry are appended unconditionally for
                // full-menu levels.
                HdhListMenu += HdhListText[0];
                HdhListMenu += HdhListText[1];

                // The parameter entry shows when at least one CallalorXtcs row has CallalorHy='y', or
                // when the top-level permission check passed.
                sqlCmd = "select count(*) from " + AllVar.SjkQz() + "CallalorXtcs where CallalorHy='y'";
                if (FennoNor.AldaRaData.CountCmd(sqlCmd) > 0 || boolTopOk)
                {
                    // For example, if the count is 0 and boolTopOk is false, the parameter entry
                    // is left out. With the same count and boolTopOk true, it is added.
                    HdhListMenu += HdhListText[2];
                }


                if (boolTopOk)
                {
                    // The system entry depends only on the top-level permission result, not on any
                    // feature switch.
                    HdhListMenu += HdhListText[3];
                }
                // The file entry is always added in this branch.
                HdhListMenu += HdhListText[4];

                if (boolDonformobilesite)
                {
                    // The mobile-site entry depends on the mobile switch copied from privaNix.
                    HdhListMenu += HdhListText[5];

                }
                // The switch is fetched by name through GetCsYn here and fetched again in the
                // restricted branch, not cached in a local like boolDonforpagetemp.
                if (HdhDataGet.GetCsYn("donforpublicopen"))

                {
                    HdhListMenu += HdhListText[6];
                }

                if (boolDonforhdhkqxcxjr)
                {
                    // The xcx entry (label field 29) follows the boolDonforhdhkqxcxjr switch.
                    HdhListMenu += HdhListText[7];
                }
                if (boolDonformemberyn)
                {

                    // One member switch controls two entries here, mem (index 8) and msg (index
                    // 9), so turning it off hides both.
                    HdhListMenu += HdhListText[8];
                    HdhListMenu += HdhListText[9];
                }

                if (boolDonfororderadmin)
                {
                    // The order entry follows boolDonfororderadmin.
                    HdhListMenu += HdhListText[10];
                }

                // The plzx entry is added unconditionally, while the cpgg entry right after it
                // depends on its own switch.
                HdhListMenu += HdhListText[11];
                if (boolDonforhdhcpgggl)
                {
                    HdhListMenu += HdhListText[12];
                }
                // The sck and ymgl entries are always added for full-menu levels.
                HdhListMenu += HdhListText[13];
                HdhListMenu += HdhListText[14];
                // This flag is read straight from privaNix, so it also depends on
                // SetBoolWebSiteFunction having run first.
                if (privaNix._boolDonforhdhkqyjgn)
                {
                    HdhListMenu += HdhListText[15];

                }
                // The sbgl entry closes the list unconditionally in this branch.
                HdhListMenu += HdhListText[16];
            }
            else
            {

                // Each check counts the CallalorGlqx rows for this administrator with CallalorMkm=0
                // and the given CallalorZlm. A count of zero hides the entry, and any positive count
                // shows it. Each check costs one database round trip.
                sqlCmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + SesAdminSql + "' and CallalorMkm=0 and CallalorZlm=6";
                // Only seven entries can appear in this branch, each mapped to a CallalorZlm
                // value: 6 gives set (index 1), 9 gives setmob (5), 10 gives gzpt (6), 11 gives
                // xcx (7), 5 gives mem (8), and 7 gives yjmb (15) and sbgl (16). Entries 0, 2, 3,
                // 4 and 9 to 14 are never added here.
                if (FennoNor.AldaRaData.CountCmd(sqlCmd) > 0)
                {
                    HdhListMenu += HdhListText[1];
                }

                //手机站
                if (boolDonformobilesite)
                {
                    // The feature switch is tested before the query is built, so a disabled
                    // feature skips the database round trip and the entry stays hidden whatever
                    // permission rows exist.
                    sqlCmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + SesAdminSql + "' and CallalorMkm=0 and CallalorZlm=9";
                    if (FennoNor.AldaRaData.CountCmd(sqlCmd) > 0)
                    {
                        HdhListMenu += HdhListText[5];
                    }

                }
                if (HdhDataGet.GetCsYn("donforpublicopen"))
                {
                    // As with the mobile entry, GetCsYn("donforpublicopen") must be true before
                    // the Zlm=10 permission is even counted.
                    sqlCmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + SesAdminSql + "' and CallalorMkm=0 and CallalorZlm=10";
                    if (FennoNor.AldaRaData.CountCmd(sqlCmd) > 0)
                    {
                        HdhListMenu += HdhListText[6];
                    }
                }
                if (boolDonforhdhkqxcxjr)
                {
                    // The xcx entry needs both the boolDonforhdhkqxcxjr switch and a Zlm=11
                    // permission row.
                    sqlCmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + SesAdminSql + "' and CallalorMkm=0 and CallalorZlm=11";
                    if (FennoNor.AldaRaData.CountCmd(sqlCmd) > 0)
                    {
                        HdhListMenu += HdhListText[7];
                    }
                }
                //会员
                if (boolDonformemberyn)
                {
                    // Unlike the full-menu branch, a Zlm=5 permission adds only the mem entry. The
                    // msg entry (index 9) is never added for restricted levels.
                    sqlCmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + SesAdminSql + "' and CallalorMkm=0 and CallalorZlm=5";
                    if (FennoNor.AldaRaData.CountCmd(sqlCmd) > 0)
                    {
                        HdhListMenu += HdhListText[8];
                    }
                }


                // The yjmb entry is gated only by the Zlm=7 permission row. The
                // _boolDonforhdhkqyjgn switch that gates it in the full-menu branch is not
                // consulted here.
                sqlCmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + SesAdminSql + "' and CallalorMkm=0 and CallalorZlm=7";
                if (FennoNor.AldaRaData.CountCmd(sqlCmd) > 0)
                {
                    HdhListMenu += HdhListText[15];
                }

                // This count uses exactly the same condition as the one above, so entries 15 and
                // 16 are shown together or hidden together unless the table changes between the
                // two queries.
                sqlCmd = "select count(*) from " + AllVar.SjkQz() + "CallalorGlqx where CallalorGly='" + SesAdminSql + "' and CallalorMkm=0 and CallalorZlm=7";
                if (FennoNor.AldaRaData.CountCmd(sqlCmd) > 0)
                {
                    HdhListMenu += HdhListText[16];
                }

            }


            // The inner div is closed first and then the outer div, matching the order they were
            // opened, so the nesting stays valid even when no links were added.
            HdhListMenu += "</div>\n";

            HdhListMenu += "</div>\n";
            HdhIDList++;
            // The result is never null. At minimum it holds the outer and inner div pair, plus the
            // heading when listbt is true.
            return HdhListMenu;
        }
    }
}
