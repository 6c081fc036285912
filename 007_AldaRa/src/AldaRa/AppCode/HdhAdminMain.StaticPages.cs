/*
 * Regenerates static HTML pages for one article and builds the admin pages that drive batch
 * generation. BeltedorJtwz reads an article's three category ids, renders the article page and
 * then each enclosing listing page and the home page through BeltedorToHtml.Templable, clearing
 * ids on the shared entity as it climbs. BeltedorJtlr returns markup and script that load one
 * admin URL per article or chapter in staggered iframes and then redirect to the next page of ten.
 * GetDefault returns the admin frameset once the login check passes.
 */
using System;
using System.Web;

using System.Data;
using TalraRa;
using TalraRa.PrivaNix;
using FennoNor;
using AldaRaSub;



using TalraRa.PrivaNix.AppSys;
using TalraRa.PrivaNix.AppMk;


namespace AldaRa.AppCode
{
	/// <summary>
	/// BeltedorAdminMain 静态生成类
	/// </summary>
	public partial class HdhAdminMain
	{
		/// <summary>
		/// 静态生成
		/// </summary>
		/// <param name="Did">信息编号</param>
		public void BeltedorJtwz(string Did)
		{
            // One entity carries the ids to every Templable call below, so the order in which
            // fields are zeroed decides what each page sees.
            BeltedorEnGlobalRequset myHdhsaveEntity = new BeltedorEnGlobalRequset();

            String LastDir, DirPage, DirAction, DirShow, RootDir;
			String SqlWhere, DirPageFile;
			String Dyj, Dej, Dsj, Dym, Dzj, Dlr;
			String BeltedorUp, BeltedorHz;
			String AllTemp;
			String BeltedorDir, AgDir;
            //获取保存目录
			LastDir = AldaRaFun.FunGetSesVal (AllVar.SysDirSave);
			DirPage = "";
			DirAction = "";
			DirShow = "";
			SqlWhere = "";
			DirPageFile = AldaRaFun.FunGetSesVal (AllVar.SysDirTemp);
			RootDir = AldaRaFun.FunGetSesVal (AllVar.SysDirSave);
			// Category ids start at "0" and Dym at "1"; these strings are turned into numbers on
			// the entity, so Dym is always 1 there.
			Dsj = "0";
			Dej = "0";
			Dyj = "0";
			Dym = "1";
			Dzj = "0";
			Dlr = "0";
			// Did is replaced by its numeric form here, so only that form is spliced into the
			// queries below.
			Did = AldaRaFun.AldaRaGetNum(Did).ToString();
			BeltedorUp = "";
			BeltedorHz = "";
			
			HttpContext.Current.Session[AllVar.SesGetPcSjDir] = AllVar.SysGetPcDir;

            // Convert.ToBoolean turns a missing session value into false, so no pages are written
            // unless the flag has been set to a boolean-convertible value.
            if (System.Convert.ToBoolean(HttpContext.Current.Session["BeltedorHtmlYn"]))
            {


                BeltedorToHtml myjtml = new BeltedorToHtml();
                //生成静态页面
                //获取静态保存目录
                LastDir += AllVar.SysJtml + AllVar.BeltedorZfjFxg;
                //创建目录
                HdhGetSub.DoCreateDir(LastDir);
                //生成这篇文章的首页并获取连目和各类连目和自身连目
                SqlWhere = "select CallalorSj,CallalorLmh,CallalorDlb,CallalorLb from" + AllVar.DVarKg + AllVar.SjkQz () + "CallalorWzLr where CallalorId=" + Did;
                //获取时间
                AldaRaData.GetFieldValue(SqlWhere, "CallalorSj");
                //获取连目
                Dyj = AldaRaData.GetFieldValue(SqlWhere, "CallalorLmh");
                //获取大类
                Dej = AldaRaData.GetFieldValue(SqlWhere, "CallalorDlb");
                //获取栏目
                Dsj = AldaRaData.GetFieldValue(SqlWhere, "CallalorLb");

                // Article date is read but not stored; the three category ids come from the
                // article row and are copied as numbers, together with the article id.
                myHdhsaveEntity.Dyj = AldaRaFun.AldaRaGetNum(Dyj);
                myHdhsaveEntity.Dej = AldaRaFun.AldaRaGetNum(Dej);
                myHdhsaveEntity.Dsj = AldaRaFun.AldaRaGetNum(Dsj);
                myHdhsaveEntity.Did = AldaRaFun.AldaRaGetNum(Did);
                myHdhsaveEntity.Dym = AldaRaFun.AldaRaGetNum(Dym);
                myHdhsaveEntity.Dzj = AldaRaFun.AldaRaGetNum(Dzj);
                myHdhsaveEntity.Dlr = AldaRaFun.AldaRaGetNum(Dlr);
                myHdhsaveEntity.CallalorGjc = BeltedorUp;
                myHdhsaveEntity.Space =BeltedorHz;


                // The article page is written only when a row with this id exists; the listing and
                // home pages below are written either way.
                SqlWhere = "select Count(" + AllVar.SysGetPcDir + ") from " + AllVar.SjkQz () + "CallalorWzLr where CallalorId=" + Did;
                if (AldaRaData.CountCmd(SqlWhere) > 0)
                {
                    //获取文章的目录
                    SqlWhere = "select " + AllVar.SysGetPcDir + "  from " + AllVar.SjkQz () + "CallalorWzLr where CallalorId=" + Did;
                    DirShow = AldaRaData.GetFieldValue(SqlWhere, AllVar.SysGetPcDir);
                    //获取模板目录
                    SqlWhere = "select " + AllVar.SysGetPcDir + "  from " + AllVar.SjkQz () + "CallalorBeltedor where CallalorWxUser='" + AllVar.WxUser + "'";
                    {
                        // Nested lookup: the inner query picks the template id configured for
                        // AllVar.WxUser, and CallalorXtmb maps that id to the template folder name
                        // kept in DirPage.
                        SqlWhere = "select CallalorWj from " + AllVar.SjkQz () + "CallalorXtmb where CallalorId=(" + SqlWhere + ")";
                        DirPage = AldaRaData.GetFieldValue(SqlWhere, "CallalorWj");
                    }
                    //获取模板
                    BeltedorDir = BeltedorGetFun.BeltedorGetJtFileName(Did);
                    // Template path is save directory + template folder + the article's own
                    // template file; the filled text goes to the file name given by
                    // BeltedorGetJtFileName.
                    AllTemp = AldaRaGetSub.GetFileContent(AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + DirPage + DirShow);
                    AllTemp = myjtml.Templable(AllTemp, myHdhsaveEntity);
                    HdhGetSub.DoCreateTxtFile(BeltedorDir, AllTemp);
                }
                // Clearing Did before the listing pages means none of them is rendered with the
                // article id.
                Did = "0";
                myHdhsaveEntity.Did = 0;
                //生成连目首页
                AgDir = AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz () + "CallalorWzLm Where CallalorId=" + Dyj, "CallalorMlm") + AllVar.BeltedorZfjFxg;
                DirAction= AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz () + "CallalorWzLm Where CallalorId=" + Dej, "CallalorMlm") + AllVar.BeltedorZfjFxg;
                DirPageFile = AldaRaData.GetFieldValue("select CallalorMlm from " + AllVar.SjkQz () + "CallalorWzLb Where CallalorId=" + Dsj, "CallalorMlm") + AllVar.BeltedorZfjFxg;
				
				// A level is generated only if its folder text is longer than one character after
				// trimming.
				if (DirPageFile.Trim().Length > 1 )
				{
					//生成栏目
					BeltedorDir = RootDir  + AgDir +DirAction + DirPageFile;
                    SqlWhere = "select " + AllVar.SysGetPcDir + "  from " + AllVar.SjkQz () + "CallalorWzLb where CallalorId=" + Dsj;
					DirShow = AldaRaData.GetFieldValue(SqlWhere, AllVar.SysGetPcDir);
					BeltedorDir = BeltedorDir + AllVar.BeltedorZwjm + AllVar.BeltedorKzm;
					AllTemp = AldaRaGetSub.GetFileContent(RootDir +DirPage +DirShow);
					
 					AllTemp= myjtml.Templable(AllTemp,myHdhsaveEntity);
					HdhGetSub.DoCreateTxtFile(BeltedorDir, AllTemp);
					// Trace for ids Dyj=2, Dej=3, Dsj=4: this page renders with 2/3/4; the next
					// with Dsj=0; the top level with Dej and Dsj 0; the home page with all 0. Dsj
					// is cleared only when this branch runs, while Dej and Dyj are cleared
					// unconditionally.
					Dsj = "0";
					myHdhsaveEntity.Dsj = 0;
				}
				if (DirAction.Trim().Length > 1 )
				{
					//生成连目
					BeltedorDir = RootDir  + AgDir  +DirAction ;
                    SqlWhere = "select " + AllVar.SysGetPcDir + "  from " + AllVar.SjkQz () + "CallalorWzlm where CallalorId=" + Dej;
					DirShow = AldaRaData.GetFieldValue(SqlWhere, AllVar.SysGetPcDir);
					BeltedorDir = BeltedorDir + AllVar.BeltedorZwjm  + AllVar.BeltedorKzm;
					AllTemp = AldaRaGetSub.GetFileContent(RootDir+DirPage+ DirShow);

                    
                    AllTemp = myjtml.Templable(AllTemp,myHdhsaveEntity);
					HdhGetSub.DoCreateTxtFile(BeltedorDir, AllTemp);
				}
				Dej = "0";
				myHdhsaveEntity.Dej = 0;
				if (AgDir.Trim().Length > 1 )
				{
					//生成类别
					BeltedorDir = RootDir  + AgDir;
					// The top-level template comes from the CallalorWzlm row for Dyj, the same
					// table used for the second level.
					SqlWhere = "select " + AllVar.SysGetPcDir + "  from " + AllVar.SjkQz () + "CallalorWzlm where CallalorId=" + Dyj;
					DirShow = AldaRaData.GetFieldValue(SqlWhere, AllVar.SysGetPcDir);
					BeltedorDir = BeltedorDir  + AllVar.BeltedorZwjm + AllVar.BeltedorKzm;
					AllTemp = AldaRaGetSub.GetFileContent(RootDir +DirPage +DirShow);
					AllTemp= myjtml.Templable(AllTemp,myHdhsaveEntity);
					HdhGetSub.DoCreateTxtFile(BeltedorDir, AllTemp);
				}
				Dyj = "0";
				myHdhsaveEntity.Dyj = 0;
				//生成首页
				BeltedorDir = RootDir + AllVar.BeltedorZwjm +AllVar.BeltedorKzm ;
				
				// The home template file name is the CallalorSm of the template whose CallalorWj
				// equals DirPage; it is parked in the session and read back on the next line.
				SqlWhere = "select CallalorSm from " + AllVar.SjkQz () + "CallalorXtmb where CallalorWj='" + DirPage + "'";
                HttpContext.Current.Session[AllVar.SesTempFile] = AldaRaData.GetFieldValue(SqlWhere, "CallalorSm");
				AllTemp = AldaRaGetSub.GetFileContent(RootDir + DirPage+System.Web.HttpContext.Current.Session[AllVar.SesTempFile].ToString());

                AllTemp = myjtml.Templable(AllTemp,myHdhsaveEntity);
				HdhGetSub.DoCreateTxtFile(BeltedorDir, AllTemp);
			}
		}
		/// <summary>
		/// 生成静态内容
		/// </summary>
		/// <param name="Did">信息编号</param>
		/// <returns>生成脚本</returns>
		public 	string BeltedorJtlr(string Did)
		{
            string strReturn = "";
            string Dyj, Dej, Dsj, PageNow, Wz, ShowYn;
            string DZj, Di, PageAll, PageCount, ErrorCode;
            string Wzid, SqlWhere, SqlOrder, Strjs;
            // Every generated iframe and the final redirect point at this admin action with extra
            // query values.
            string Backurl = "Hdhadmin.aspx?CallalorDalvobex=scjt&BeltedorTo=html";
            // First iframe is scheduled at 500 ms, each later one 800 ms after the previous, and
            // the redirect waits 1200 ms after the progress message.
            Int32 IntSleep = 500, IntAdd = 800, IntAlert = 1200, i = 0;
            strReturn += "<div id=\"hdhid\" style='height:500px;overflow-y:scroll;'></div>";
            strReturn += "<script language=\"javascript\">";
            // A missing or non-numeric PageNow becomes 0 and is treated as page 1.
            PageNow = AldaRaSub.AldaRaFun.AldaRaGetNum((AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"))).ToString();
            if (PageNow == "0") PageNow = "1";

            SqlOrder = " order by CallalorSj Desc";
            // Only rows with CallalorYn 'y' and the id equal to the numeric Did are counted and
            // listed.
            ShowYn = "where CallalorYn='y' and CallalorId=" + AldaRaSub.AldaRaFun.AldaRaGetNum(Did) + "";

            SqlWhere = "select Count(CallalorId) from" + AllVar.DVarKg + AllVar.SjkQz () + "CallalorWzLr" + AllVar.DVarKg + ShowYn + ""; int wi = FennoNor.AldaRaData.CountCmd(SqlWhere); ErrorCode = wi.ToString();

            // Pages of ten: 23 rows give (22)/10+1 = 3; zero rows give (-1)/10+1 = 1, since
            // integer division truncates toward zero.
            int wiPageAll = (AldaRaSub.AldaRaFun.AldaRaGetNum(ErrorCode) - 1) / AldaRaSub.AldaRaFun.AldaRaGetNum("10") + 1;
            PageAll = wiPageAll.ToString();

            if (PageNow == "1")
            {
                Strjs = "select  top 10 CallalorId,CallalorMc,CallalorLmh,CallalorDlb,CallalorLb from" + AllVar.DVarKg + AllVar.SjkQz () + "CallalorWzLr" + AllVar.DVarKg + "";
                SqlWhere = Strjs + ShowYn + SqlOrder;
            }
            else
            {
                Strjs = "select  top 10 CallalorId,CallalorMc,CallalorLmh,CallalorDlb,CallalorLb from" + AllVar.DVarKg + AllVar.SjkQz () + "CallalorWzLr" + AllVar.DVarKg + "";
                // Later pages exclude the first (PageNow-1)*10 ids in the same date order; page 3
                // skips the top 20.
                SqlWhere = Strjs + ShowYn + " And CallalorId Not in(select Top " + ((AldaRaSub.AldaRaFun.AldaRaGetNum(PageNow) - 1) * AldaRaSub.AldaRaFun.AldaRaGetNum("10")) + " CallalorId From " + AllVar.SjkQz() + "CallalorWzLr " + ShowYn + SqlOrder + " )" + SqlOrder;
            }
            DataTable wiFor = FennoNor.AldaRaData.GetDataTable(SqlWhere); try
            {
                foreach (DataRow dr in wiFor.Rows)
                {
                    // Columns are read by position and must match the select list order.
                    Wzid = dr[0].ToString(); Wz = dr[1].ToString(); Dyj = dr[2].ToString(); Dej = dr[3].ToString(); Dsj = dr[4].ToString();
                    Strjs = Backurl + "&Dyj=" + Dyj + "&Dej=" + Dej + "&Dsj=" + Dsj + "&Did=" + Wzid;
                    SqlWhere = "select Count(CallalorId) from " + AllVar.SjkQz () + "CallalorZjLr Where CallalorWz=" + Wzid + "";
                    // An article without CallalorZjLr rows gets one iframe; otherwise each row
                    // gets its own, ordered by CallalorPl, with DZj and Di added.
                    if (FennoNor.AldaRaData.CountCmd(SqlWhere) == 0)
                    {
                        strReturn += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + Wz + "】静态<b><br><iframe width=100% height=30 src=\"" + Strjs + "\" scrolling=no frameborder=0></iframe>'," + IntSleep + ");";
                        IntSleep = IntSleep + IntAdd;
                    }
                    else
                    {
                        // i is shared across articles and bumped once per article and once per
                        // row: the first article's rows get Di 1 and 2, the next article's rows
                        // start at 4.
                        i = i + 1;
                        SqlWhere = "select CallalorId,CallalorBt from " + AllVar.SjkQz () + "CallalorZjLr Where CallalorWz=" + Wzid + " Order By CallalorPl asc";
                        DataTable wiFor2 = FennoNor.AldaRaData.GetDataTable(SqlWhere); try
                        {
                            foreach (DataRow dr2 in wiFor2.Rows)
                            {
                                DZj = dr2[0].ToString(); Wz = dr2[1].ToString();
                                Strjs = Backurl + "&Dyj=" + Dyj + "&Dej=" + Dej + "&Dsj=" + Dsj + "&Did=" + Wzid + "&DZj=" + DZj + "&Di=" + i;
                                strReturn += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>生成【" + Wz + "】静态<b><br><iframe width=100% height=30 src=\"" + Strjs + "\" scrolling=no frameborder=0></iframe>'," + IntSleep + ");";
                                IntSleep = IntSleep + IntAdd;
                                i = i + 1;
                            }
                        }
                        finally
                        {
                            // DataTables are disposed in finally blocks so they are released even
                            // if building the script throws.
                            if (wiFor2 != null) ((IDisposable)wiFor2).Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (wiFor != null) ((IDisposable)wiFor).Dispose();
            }
            // When the next page would exceed PageAll, only a completion message is scheduled;
            // otherwise a progress message and a redirect to the next page.
            if ((AldaRaSub.AldaRaFun.AldaRaGetNum(PageNow) + 1) > AldaRaSub.AldaRaFun.AldaRaGetNum(PageAll))
            {
                IntSleep = IntSleep + IntAdd;
                strReturn += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b>本次静态生成完成！<b>'," + IntSleep + ");";
            }
            else
            {
                IntSleep = IntSleep + IntAdd;
                PageNow = (AldaRaSub.AldaRaFun.AldaRaGetNum(PageNow) + 1).ToString();
                strReturn += "aa=setTimeout(document.getElementById('hdhid').innerHTML+='<b style=\"color:#f00;\">总共有" + PageAll + "页同时" + ErrorCode + "条记录需要生成，即将生成第" + PageNow + "页下" + (10) + "条内容！</b>'," + IntSleep + ");";
                IntSleep = IntSleep + IntAlert;
                // Dyj, Dej and Dsj are copied from the current request through
                // EncodeScriptQueryValue, and BeltedorTo=hdhlr is appended after Backurl's own
                // BeltedorTo.
                strReturn += "aa=setTimeout(function (){location.href='" + Backurl + "&BeltedorTo=hdhlr&Dyj=" + EncodeScriptQueryValue(AldaRaSub.AldaRaFun.AldaRaRequest("Dyj")) + "&Dej=" + EncodeScriptQueryValue(AldaRaSub.AldaRaFun.AldaRaRequest("Dej")) + "&Dsj=" + EncodeScriptQueryValue(AldaRaSub.AldaRaFun.AldaRaRequest("Dsj")) + "&PageNow=" + PageNow + "'," + IntSleep + "},"+IntSleep+");";
            }
            strReturn += "</script>";

            return strReturn;
        }

        /// <summary>
        /// Null becomes empty; the value is URL-encoded first and then JavaScript-string-encoded so
        /// it fits inside the single-quoted location.href literal.
        /// </summary>
        private static string EncodeScriptQueryValue(object value)
        {
            string text = value == null ? "" : value.ToString();
            return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(text));
        }


        //系统静态
        public static string GetDefault()
		{
			// HdhDoDef.GetMainCom runs before the login check.
			HdhDoDef.GetMainCom();
			string strReturn="";
			// When the login check fails, the caller is redirected to login.aspx and the return
			// value stays empty.
			if (! BeltedorGetFun.FunAdminLogin())
			{
                AldaRaSub.AldaRaFun.AldaRaToDirection("login.aspx");
			}
			else
			{


                GetBeltedor myEntity = new GetBeltedor();
                // SetValue("y") loads the entity whose CallalorGs is used in the title.
                myEntity.SetValue("y");

			    strReturn += "<html><head><title>"+myEntity.CallalorGs+BeltedorSetMk.Htglzx+"</title>";
			    strReturn += "<script type='text/javascript' charset='utf-8' src='../js/js.js'></script>";
					// The layout is a 28-pixel top frame over a split of a 210-pixel menu frame
					// and the admin frame.
					strReturn += "<frameset rows=28,* bordercolor=red name='tophead' framespacing='0' frameborder='NO'>";
						strReturn += "<frame src='hdhhead.aspx' scrolling='no'  name='hdhtop' >";
						strReturn += "<frameset cols=210,*>";
							strReturn += "<frame src='hdhmenu.aspx' name='hdhleft' >";
							strReturn += "<frame src='hdhadmin.aspx' name='hdhright'>";
						strReturn += "</frameset>";
					strReturn += "</body>";
				strReturn += "</html>";
			}
			return strReturn;
		}
	}
}
