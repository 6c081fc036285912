using FennoNor;
using TalraRa.PrivaNix;
using TalraRa.BeltedorModel;
using AldaRaSub;
using System;
using System.Data;


namespace TalraRa.HdhPublic
{
    /// <summary>
    /// Static helpers only, with no fields, so all shared state passes through the database,
    /// session values and AllVar.
    /// </summary>
    public class HdhDoDef
    {



        public static void AldaRaStart()
        {

            // rs keeps the state from before CreateMainSetFileData runs, so the second test below
            // still sees a first run.
            bool rs = AldaRaData.TableIsExists(AllVar.SjkQz() + "CallalorBeltedor");


            if (rs == false)

            {
                AldaRaCtable.CreateMainSetFileData();
            }


            // Defaults are rebuilt on a first run, or whenever the request carries HdhInstall with
            // the value "aldara", which re-seeds an installed site.
            if (rs == false || AldaRaFun.AldaRaRequest("HdhInstall",0) == "aldara")
            {
                DoDefNow();


            }
        }//AldaRaStart




        public static void DoDefNow()
        {



            // The database type name is passed, with the table prefix, to both DoSql and
            // CreateDefaultDate below.
            string VarDataBaseType = AldaRaFun.AldaRaAppVarGet("AldaRaDataType");

            string sql1;



            // Only a missing CallalorXtcs table triggers seeding, so HdhInstall is not run again
            // from here once the table exists.
            if (AldaRaData.TableIsExists(AllVar.SjkQz() + "CallalorXtcs") == false)
            {
                // The id column type comes from HdhGetAutoFieldString; the y/n columns default to
                // 'n' and CallalorPl to 0.
                sql1 = "create table " + AllVar.SjkQz() + "CallalorXtcs(CallalorId " + HdhSqlAcsFun.HdhGetAutoFieldString() + ",CallalorBl varchar(50),CallalorMc varchar(50),CallalorZhi varchar(1) default 'n',CallalorPl int default 0,CallalorHy varchar(1) default 'n')";
                AldaRaData.ExecuteCmd(sql1);

                // Parameter 0 is seeded here rather than in HdhInstall, before the other rows are
                // added.
                HdhGetSub.HdhSetCsz("0", "donfortestonline", "y", "y");


                HdhInstall();
            }


            string VarFomPath = AllVar.SjkQz();


            // Runs on every call after the parameter table is ensured, using the same prefix as
            // every query in this file.
            AldaRaCtable.DoSql(VarFomPath, VarDataBaseType);




            AldaRaCtable.CreateDefaultDate(VarFomPath, VarDataBaseType);



            string hdhKqYn = "";

            string hdhFenIdd;
            string hdhFenKeyy;
            string mysql;
            string hdhLrZhengshu;

            string hdhLrJyjl = "";



            // When the SesDsfdl session value is non-empty, the branch below also maps its first
            // segment to a member; otherwise only the id and key are loaded.
            if (AldaRaFun.FunGetSesVal(AllVar.SesDsfdl).Trim().Length > 0)
            {

                // Two lookups: first the CallalorId of the row whose CallalorDh is HdhConectDsfdl,
                // then the row whose CallalorDh is QqDlbl and whose CallalorLb equals that id.
                mysql = "select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + AllVar.HdhConectDsfdl + "'";
                string  aldaRaDataType = AldaRaData.GetFieldValue(mysql, "CallalorId");



                if (!string.IsNullOrEmpty(aldaRaDataType))
                {


                    mysql = "select CallalorYn,CallalorWbz from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + BeltedorSetMk.QqDlbl + "' and CallalorLb=" + aldaRaDataType;

                    using (DataTable dtTable = AldaRaData.GetDataTable(mysql))
                    {
                        // With no matching row, hdhKqYn stays "" and nothing is written to
                        // session.
                        if (dtTable.Rows.Count > 0)
                        {
                            hdhKqYn = dtTable.Rows[0][0].ToString();
                            hdhLrJyjl = dtTable.Rows[0][1].ToString();
                        }



                        // Needs the switch "y" and a CallalorWbz shaped like "id,key" with text
                        // before the first comma; IndexOf > 0 rejects ",key" and values without a
                        // comma. E.g. "1001,abc" gives id "1001" and key "abc"; in "1001,abc,x"
                        // the third part is dropped.
                        if (hdhKqYn == "y" && !string.IsNullOrEmpty(hdhLrJyjl) && hdhLrJyjl.IndexOf(',') > 0)
                        {
                            hdhFenIdd = hdhLrJyjl.Split(',')[0];

                            hdhFenKeyy = hdhLrJyjl.Split(',')[1];

                            AldaRaFun.AldaRaSetSesVal(AllVar.SesDsfdlId, hdhFenIdd);
                            AldaRaFun.AldaRaSetSesVal(AllVar.SesDsfdlKey, hdhFenKeyy);

                            // The session value is split on VarFglDh, and its first part, with
                            // single quotes doubled for the SQL literal, is matched against
                            // CallalorDsfId; the CallalorYh found goes into SesMem.
                            mysql = "select CallalorYh from " + AllVar.SjkQz() + "CallalorHysj Where CallalorDsfId='" + AldaRaFun.FunGetSesVal(AllVar.SesDsfdl).Split(AllVar.VarFglDh)[0].ToString().Replace("'", "''") + "'";



                            AldaRaFun.AldaRaSetSesVal(AllVar.SesMem, AldaRaData.GetFieldValue(mysql,"CallalorYh"));
                        }
                    }





                }
            }
            else
            {


                // Same two lookups as the branch above, without the member step.
                mysql = "select CallalorId From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorDh='" + AllVar.HdhConectDsfdl + "'";

                hdhLrZhengshu = AldaRaData.GetFieldValue(mysql, "CallalorId");



                if (!string.IsNullOrEmpty(hdhLrZhengshu))
                {

                    mysql = "select CallalorYn,CallalorWbz from " + AllVar.SjkQz() + "CallalorXtsz where CallalorDh='" + BeltedorSetMk.QqDlbl + "' and CallalorLb=" + hdhLrZhengshu;

                    using (DataTable dtTable = AldaRaData.GetDataTable(mysql))
                    {
                        if (dtTable.Rows.Count > 0)
                        {
                            hdhKqYn = dtTable.Rows[0][0].ToString();
                            hdhLrJyjl = dtTable.Rows[0][1].ToString();
                        }



                        if (hdhKqYn == "y" && !string.IsNullOrEmpty(hdhLrJyjl) && hdhLrJyjl.IndexOf(',') > 0)
                        {
                            hdhFenIdd = hdhLrJyjl.Split(',')[0];

                            hdhFenKeyy = hdhLrJyjl.Split(',')[1];

                            AldaRaFun.AldaRaSetSesVal(AllVar.SesDsfdlId, hdhFenIdd);
                            AldaRaFun.AldaRaSetSesVal(AllVar.SesDsfdlKey, hdhFenKeyy);
                        }
                    }
                }
            }





        }


        /// <summary>
        /// Applies the domain check to every request; the title says advanced features need
        /// authorization.
        /// </summary>
        public static void HdhRunIsStop(GetBeltedor Gh)
        {  //限制站点关闭


            bool rs = false;


            string CallalorJym = Gh.GhCallalorBeltedor.CallalorJym;

            string NewJym = AldaRaWeb.BeltedorGetMainDomain();


            string strTitle = "高级功能使用需要授权";


            // Convert.ToDateTime throws FormatException if CallalorSj is not a parseable date,
            // which stops this method before the domain check.
            DateTime hdhLrFbsj = Convert.ToDateTime(Gh.GhCallalorBeltedor.CallalorSj);


            int hdhLrFbzt = (System.DateTime.Now - hdhLrFbsj).Days;

            NewJym = NewJym.Replace("http://www.", "").Replace("https://www.", "").Replace("https://", "").Replace("http://", "");

            // A host with no dot, or starting with a dot, leaves rs false and no notice is shown;
            // "localhost" ends here.
            if (NewJym.IndexOf(".") > 0 && NewJym.Trim().Length>0)
            {

                if (NewJym.IndexOf("/") > 0)
                {

                    // Keeps only the host: "example.com/a/b" becomes "example.com".
                    NewJym = NewJym.Replace("/", "|").Split('|')[0];
                }



                if (NewJym.Length == "localhost".Length)
                {
                    if (NewJym.Substring(0, "localhost".Length) != "localhost" && NewJym != "127.0.0.1")
                    {
                        rs = true;
                    }
                }
                else
                {
                    rs = true;
                }
            }



            if (rs && NewJym.Split('.')[0] != "192")
            {
                HdhRunIsOk(NewJym, strTitle);

            }

        }


        /// <summary>
        /// Same domain check as HdhRunIsStop, run only once Gh.AldaRaCostomerCount exceeds
        /// AldaraCustomerFreeTotal; the title states that limit.
        /// </summary>
        public static void HdhOaRunIsStop(GetBeltedor Gh) {




            


            //限制站点专用


            bool rs = false;


            string CallalorJym = Gh.GhCallalorBeltedor.CallalorJym;

            string NewJym = AldaRaWeb.BeltedorGetMainDomain();


            string strTitle = string.Format( "客户总数超过{0}人，需要对域名授权。", AllVar.AldaraCustomerFreeTotal);

            // Reaching the limit does not trigger it: with a limit of 50, 50 customers pass and 51
            // do not.
            if (Gh.AldaRaCostomerCount > AllVar.AldaraCustomerFreeTotal)
            {

                NewJym = NewJym.Replace("http://www.", "").Replace("https://www.", "").Replace("https://", "").Replace("http://", "");

                if (NewJym.IndexOf(".") > 0 && NewJym.Trim().Length > 0)
                {

                    if (NewJym.IndexOf("/") > 0)
                    {

                        NewJym = NewJym.Replace("/", "|").Split('|')[0];
                    }



                    if (NewJym.Length == "localhost".Length)
                    {
                        if (NewJym.Substring(0, "localhost".Length) != "localhost" && NewJym != "127.0.0.1")
                        {
                            rs = true;
                        }
                    }
                    else
                    {
                        rs = true;
                    }
                }



                if (rs && NewJym.Split('.')[0] != "192")
                {
                    HdhRunIsOk(NewJym, strTitle);

                }

            }






        }

        /// <summary>
        /// Writes a full-screen notice to the response when the host has no CallalorYmrz row, and
        /// does nothing when a row exists.
        /// </summary>
        public static void HdhRunIsOk(string NewJym,string strTitle="")
        {

            // The stored registration code is the host encrypted with HdhJmKey, so a registration
            // matches only the exact host string left after stripping.
            string mycdkey = AldaRaRsa.BeltedorJmEncrypt(NewJym, AllVar.HdhJmKey);

            int rs = AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorYmrz where HdhRegCode='" + mycdkey + "'");


            // The displayed CD-KEY is a different value: current time, host and the time 100 ms
            // later, encrypted with the same key, so it changes between requests and is not the
            // value looked up above.
            mycdkey = AldaRaRsa.BeltedorJmEncrypt(DateTime.Now.ToString()+"|"+ NewJym + "|" + DateTime.Now.AddMilliseconds(100).ToString(), AllVar.HdhJmKey);

            if (rs == 0)
            {

                // The div with id hdhallcloseda covers the viewport at z-index 9999; clicking the
                // red line hides it in the browser only, so it returns on the next request.
                AldaRaFun.AldaRaWrite(@"
                                    <div id='hdhallcloseda' style='display:block;position:fixed;bottom:0px;background:rgba(255,255,255,0.9);border:1px solid #000;color:#333;font-size:15px;line-height:200%;padding:5px;width:100%;height:100%;cursor:pointer;z-index:9999;text-align:center;'>
                                    <br><br><b>" + strTitle + @"</b><br>
                                    <b style='font-weight:900;color:#f00;'  onclick=""document.getElementById('hdhallcloseda').style.display='none'"">点击关闭本框</b>"+ BeltedorModel.BeltedorGetFun.FunGetFennoNortact() + @"<br>
                                    域名授权CD-KEY："+ mycdkey + @"<br>
                                    " + BeltedorModel.BeltedorGetFun.FunGetFennoNortact() + @"("+ NewJym + @")【提供序列号】<br>
                                    </div>
                                    ");
            }



            
        }

        
        /// <summary>
        /// Seeds the feature-parameter rows, each with an id, a name and two y/n values; DoDefNow
        /// calls it only right after creating the parameter table.
        /// </summary>
        public static void HdhInstall()
        {

            string fomPath = AllVar.SjkQz();



            // Ids are neither in call order nor contiguous; 12 and 24 are not seeded here.
            HdhGetSub.HdhSetCsz("19", "donforjzfwwzxt", "n", "n");


            HdhGetSub.HdhSetCsz("18", "donforhtdlyzm", "n", "y");


            HdhGetSub.HdhSetCsz("1", "donformobilesite", "n", "y");//手机网站

            HdhGetSub.HdhSetCsz("2", "donforyjlmmenugl", "y", "y");//一级栏目菜单管理

            HdhGetSub.HdhSetCsz("3", "donforejlmmenugl", "y", "y");//二级栏目菜单管理

            HdhGetSub.HdhSetCsz("4", "donforwebsitewjt", "y", "y");//网站缩略图

            HdhGetSub.HdhSetCsz("5", "donforwebsiteyzm", "n", "y");//网站验证码


            HdhGetSub.HdhSetCsz("6", "donformemberyn", "n", "y");//网站会员

            HdhGetSub.HdhSetCsz("7", "donfororderadmin", "n", "y");//网站订单

            HdhGetSub.HdhSetCsz("8", "donformemberartic", "n", "y");//会员文章

            HdhGetSub.HdhSetCsz("9", "donforpublicopen", "n", "y");//公众开放


            HdhGetSub.HdhSetCsz("10", "donforonlinepay", "n", "y");//网站支付

            HdhGetSub.HdhSetCsz("11", "donforpagetemp", "y", "y");//"页面模板


            HdhGetSub.HdhSetCsz("13", "donforsitehtml", "n", "y");//"全站静态"


            HdhGetSub.HdhSetCsz("14", "donforhdhwhykgl", "n", "y");//"留言建议管理 20191103"

            HdhGetSub.HdhSetCsz("15", "donforhdhcpgggl", "n", "y");//"产品规格管理 再添加属性和规格附值到产品上

            HdhGetSub.HdhSetCsz("16", "donforhdhtagsssjl", "n", "y");
            HdhGetSub.HdhSetCsz("17", "donforhdhxzzhfw", "n", "y");
            HdhGetSub.HdhSetCsz("20", "donforhdhzdshysh", "n", "y");//20200421





            HdhGetSub.HdhSetCsz("21", "donforhdhkqyjgn", "n", "n");   //20200522
            HdhGetSub.HdhSetCsz("22", "donforhdhkqxcxjr", "n", "y");   //20200522
            HdhGetSub.HdhSetCsz("23", "donforhdhkqglyjc", "n", "y");   //20200522


            HdhGetSub.HdhSetCsz("25", "donforhdhkqhysm", "n", "y");   //20200709

            HdhGetSub.HdhSetCsz("26", "donforhdhzlmgl", "n", "y");   //20200810



            HdhGetSub.HdhSetCsz("27", "donforkqymrzgn", "n", "n");   //20200823



            HdhGetSub.HdhSetCsz("28", "donforbjqfbymzt", "n", "y");   //20200824

            

        }//HdhInstall



        #region 域名相关

        /// <summary>
        /// Returns CallalorLr with the notice appended when the host passes the same filter as
        /// HdhRunIsStop and has no registration row, and unchanged otherwise.
        /// </summary>
        public static string HdhRunIsOk(string CallalorLr, GetBeltedor Gh)
        {  

            bool rs = false;


            string CallalorJym = Gh.GhCallalorBeltedor.CallalorJym;

            string NewJym = AldaRaWeb.BeltedorGetMainDomain();


            string mycdkey = "";

            // The copy is what gets returned, so the input comes back as is when no notice
            // applies.
            string bak = CallalorLr;

            int myrs;

            DateTime Donforfbsj = Convert.ToDateTime(Gh.GhCallalorBeltedor.CallalorSj);

            int fbzt = (System.DateTime.Now - Donforfbsj).Days;

            NewJym = NewJym.Replace("http://www.", "").Replace("https://www.", "").Replace("https://", "").Replace("http://", "");

            if (NewJym.IndexOf(".") > 0 && NewJym.Trim().Length > 0)
            {

                if (NewJym.IndexOf("/") > 0)
                {

                    NewJym = NewJym.Replace("/", "|").Split('|')[0];
                }



                if (NewJym.Length == "localhost".Length)
                {
                    if (NewJym.Substring(0, "localhost".Length) != "localhost" && NewJym != "127.0.0.1")
                    {
                        rs = true;
                    }
                }
                else
                {
                    rs = true;
                }
            }



            if (rs && NewJym.Split('.')[0] != "192")
            {

                mycdkey = AldaRaRsa.BeltedorJmEncrypt(NewJym, AllVar.HdhJmKey);

                myrs = AldaRaData.CountCmd("select count(1) from " + AllVar.SjkQz() + "CallalorYmrz where HdhRegCode='" + mycdkey + "'");


                mycdkey = AldaRaRsa.BeltedorJmEncrypt(DateTime.Now.ToString() + "|" + NewJym + "|" + DateTime.Now.AddMilliseconds(100).ToString(), AllVar.HdhJmKey);

                if (myrs == 0)
                {
                    // The notice is skipped only when the content holds both the vendor address
                    // and the product name; either one alone still gets it appended.
                    if (CallalorLr.ToLower().IndexOf("www.cms-vendor.example") == -1 || CallalorLr.ToUpper().IndexOf("好得很CMS") == -1)
                    {

                        // Unlike the response overlay, this div (id hdhallclosed) has no height
                        // rule, so it shows as a strip at the bottom of the page.
                        bak += @"
                                    <div id='hdhallclosed' style='display:block;position:fixed;bottom:0px;background:rgba(255,255,255,0.9);border:1px solid #000;color:#333;font-size:12px;line-height:200%;padding:5px;width:100%;cursor:pointer;z-index:9999;text-align:center;'>
                                    <b style='font-weight:900;color:#f00;'  onclick=""document.getElementById('hdhallclosed').style.display='none'"">点击关闭本框</b>"+ BeltedorModel.BeltedorGetFun.FunGetFennoNortact() + @"<br>
                                    域名授权CD-KEY：" + mycdkey + @"<br>
                                    " + BeltedorModel.BeltedorGetFun.FunGetFennoNortact() + @"(" + NewJym + @")【提供序列号】<br>
                                    </div>
                                    ";

                    }

                }


            }




            return bak;
        }


        #endregion




        #region 标签调用

        public static string HdhLableChange(string CallalorLr)
        {

            // Rewrites the "garlevex" tag prefix to "aldara" in opening, closing and
            // square-bracket forms, e.g. "{garlevex:title}" becomes "{aldara:title}" and
            // "{/garlevex:list}" becomes "{/aldara:list}"; other text passes through unchanged.
            CallalorLr = CallalorLr.Replace("{/garlevex:", "{/aldara:").Replace("{garlevex:", "{aldara:").Replace("[garlevex:", "[aldara:");



            return CallalorLr;
        }








        /// <summary>
        /// The main domain of this request, as the domain checks above read it.
        /// </summary>
        public static string GetMainCom()
        {
            return AldaRaWeb.BeltedorGetMainDomain();
        }

        #endregion


    }


}
