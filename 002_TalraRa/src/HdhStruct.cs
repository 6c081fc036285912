/*
 * Builds HTML fragments for admin pages as strings that callers concatenate in order. Most of them
 * open and close divs in pairs or triples that have to be used together: AdminRightTop with
 * AdminRightFot, AdminRightL with AdminRightR, AldaRaAdminKjL with AldaRaAdminKjC and
 * AldaRaAdminKjR, and the CallalorSubDivList top and bottom pairs. The link builders write a plain
 * href when the site's _boolDonfortestonline setting is on, and an onclick calling the page script
 * HdhToHref otherwise. Text, paths and styles are inserted verbatim.
 */
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
using AldaRaSub;

namespace TalraRa {
    public class HdhStruct
    {

        /// <summary>
        /// Opens the zkj div, which the caller closes with AdminRightFot; the title bar, with
        /// CallalorYb as subtitle, is added only for a non-empty title.
        /// </summary>
        public static string AdminRightTop(string CallalorBt = "", string CallalorYb = "")
        {

            string hdhResult = "<div class=\"zkj\">";

            if (CallalorBt.Length > 0)
            {

                hdhResult += "<div class=\"bt\"><i class='fa fa-bank'></i><b>" + CallalorBt + "</b><span>" + CallalorYb + "</span></div>";
            }



            return hdhResult;

        }//AdminRightTop



        /// <summary>
        /// A null or blank CallalorDefault counts as "divelse", which closes zkj and adds the
        /// modelLable, hdhopenwin and hdhztl placeholders plus a spacer of CallalorHeight; any
        /// other value closes zkj alone.
        /// </summary>
        public static string AdminRightFot(string CallalorDefault = "divelse", string CallalorHeight = "38px")
        {

            if (string.IsNullOrWhiteSpace(CallalorDefault))
            {
                CallalorDefault = "divelse";
            }



            string hdhResult;


            if (CallalorDefault.Equals("divelse"))
            {

                hdhResult = @"
                </div><div id='modelLable'></div><div id='hdhopenwin'></div>
                <div class='drztl' id='hdhztl'>
                <input type='hidden' value='' id='hdhtckall'>
                </div>
                <div style='float:left;width:100%;display:block;height:"+ CallalorHeight + @";'></div>
                ";




            }
            else
            {

                hdhResult = @"</div>";

            }



            return hdhResult;

        }

        /// <summary>
        /// Writes the same placeholders and spacer as the default AdminRightFot but closes no div.
        /// </summary>
        public static string AdminRightFotBottom(string CallalorHeight = "38px")
        {  //底部固定


            string hdhResult = @"
                <div id='modelLable'></div><div id='hdhopenwin'></div>
                <div class='drztl' id='hdhztl'>
                <input type='hidden' value='' id='hdhtckall'>
                </div>
                <div style='float:left;width:100%;display:block;height:" + CallalorHeight + @";'></div>
                ";

            return hdhResult;
        }//AdminRightFotBottom



        /// <summary>
        /// Opens two divs that AdminRightR closes.
        /// </summary>
        public static string AdminRightL()
        {

            return "<div class=\"lr\"><div>";

        }


        public static string AdminRightR()
        {

            return "</div></div>";

        }



        #region 管理后台侧边

        /// <summary>
        /// Opens the kjall and l divs; AldaRaAdminKjC closes l and opens r, and AldaRaAdminKjR
        /// closes r and kjall. An empty width leaves out the style attribute, while "200px" gives
        /// style="width:200px;".
        /// </summary>
        public static string AldaRaAdminKjL(string CallalorWidthA = "", string CallalorWidthL = "")
        {

            if (CallalorWidthA.Trim().Length > 0) {
                CallalorWidthA = " style=\"width:" + CallalorWidthA + ";\"";
            }



            if (CallalorWidthL.Trim().Length > 0)
            {
                CallalorWidthL = " style=\"width:" + CallalorWidthL + ";\"";
            }

            return "<div class=\"kjall\" " +CallalorWidthA + ">\n" +
            "<div class=\"l\" " +CallalorWidthL  + ">\n";
        }

        public static string AldaRaAdminKjC(string CallalorWidthR = "")
        {
            string R = "";

            if (CallalorWidthR.Trim().Length > 0)
            {
                CallalorWidthR = " style=\"width:" + CallalorWidthR + ";\"";
            }







            return R + "</div>\n" + 

                "<div class=\"r\" " + CallalorWidthR + ">\n";
        }

        public static string AldaRaAdminKjR()
        {
            string R = "";


            return  R + "</div>\n"+"</div>\n";
        }

        #endregion




        /// <summary>
        /// With _boolDonfortestonline on, the link is a normal href with class an and the given
        /// width; otherwise it has no href, and HdhToHref navigates from the onclick.
        /// </summary>
        public static string FunAnBackHref(GetBeltedor Gh,string CallalorChar, string CallalorDir, string CallalorWidth="auto")
        {
            string hdhResult = "";

            if (Gh._boolDonfortestonline){
            hdhResult = "<a href=\"" + CallalorDir + "\" class=\"an\" style=\"width:" + CallalorWidth + ";\">" + CallalorChar + "</a>\n";
            }else{
                 hdhResult = "<a onclick='HdhToHref(\"" + CallalorDir + "\")' class=\"an\" style=\"width:" + CallalorWidth + ";\">" + CallalorChar + "</a>\n";
            }

            return hdhResult;
        }



        // The web pages call the two link makers without the request context; these forms read
        // the site settings of this request first.
        public static string FunAnBackHref(string CallalorChar, string CallalorDir, string CallalorWidth = "auto")
        {
            // Each call builds and loads a new GetBeltedor through GhNow.
            return FunAnBackHref(GhNow(), CallalorChar, CallalorDir, CallalorWidth);
        }

        public static string FunAnBackHrefCss(string CallalorChar, string CallalorDir, string CallalorCss, string CallalorWidth = "auto", string CallalorIcon = "")
        {
            return FunAnBackHrefCss(GhNow(), CallalorChar, CallalorDir, CallalorCss, CallalorWidth, CallalorIcon);
        }

        /// <summary>A request context with the site settings loaded, as BeltedorWriteLog builds one.</summary>
        public static GetBeltedor GhNow()
        {
            GetBeltedor Gh = new GetBeltedor();
            Gh.SetValue(AllVar.SysGetPcDir, AllVar.WxUser);
            return Gh;
        }


        /// <summary>
        /// The icon is kept only when its trimmed name is longer than three characters, so "fa
        /// fa-home" becomes an i tag and "fa" is dropped. Width is applied only in href mode;
        /// onclick links carry no style.
        /// </summary>
        public static string FunAnBackHrefCss(GetBeltedor Gh,string CallalorChar, string CallalorDir, string CallalorCss, string CallalorWidth = "auto",string CallalorIcon="")
        {

            if (CallalorIcon.Trim().Length > 3)
            {
                CallalorIcon = "<i class=\""+ CallalorIcon + "\"></i>";
            }
            else
            {
                CallalorIcon = "";
            }



            string hdhResult = "";
            if (Gh._boolDonfortestonline)
            {
                if (string.IsNullOrEmpty(CallalorCss))
                {
                    hdhResult = "<a href=\"" + CallalorDir + "\" style=\"width:" + CallalorWidth + ";\"> "+ CallalorIcon + CallalorChar + "</a>\n";
                }
                else
                {
                    hdhResult = "<a href=\"" + CallalorDir + "\" class=\"" + CallalorCss + "\" style=\"width:" + CallalorWidth + ";\"> " + CallalorIcon + CallalorChar + "</a>\n";
                }


                }
                else
                {
                    if (string.IsNullOrEmpty(CallalorCss))
                    {
                        hdhResult = "<a onclick='HdhToHref(\"" + CallalorDir + "\")'> " + CallalorIcon + CallalorChar + "</a>\n";
                    }
                    else
                    {
                        hdhResult = "<a onclick='HdhToHref(\"" + CallalorDir + "\")' class=\"" + CallalorCss + "\"> " + CallalorIcon + CallalorChar + "</a>\n";
                    }


                }
            

            return hdhResult;
        }



        /// <summary>
        /// Always an onclick link through HdhToHref, whatever the site setting.
        /// </summary>
        public static string FunAnBackHrefCssKj(string CallalorChar, string CallalorDir, string CallalorCss,string Kjm)
        {



            string hdhResult = "";

            if (string.IsNullOrEmpty(CallalorCss))
            {
                hdhResult = "<a onclick='HdhToHref(\"" + CallalorDir + "\")'>" + CallalorChar + "</a>\n";
            }
            else
            {
                hdhResult = "<a onclick='HdhToHref(\"" + CallalorDir + "\")' class=\"" + CallalorCss + "\">" + CallalorChar + "</a>\n";
            }

            return hdhResult;
        }



        /// <summary>
        /// Line breaks are removed from CallalorTslr because it sits inside a quoted script
        /// argument; HdhClickMove receives the message first and the target second.
        /// </summary>
        public static string FunAnBackHrefCssTsxx(string CallalorChar, string CallalorDir, string CallalorCss,string CallalorTslr)
        {



            string hdhResult = "";

            if (string.IsNullOrEmpty(CallalorCss))
            {
                hdhResult = "<a onclick='HdhClickMove(\"" + CallalorTslr.Replace("\r\n","").Replace("\n","") + "\",\"" + CallalorDir + "\")'>" + CallalorChar + "</a>\n";
            }
            else
            {
                hdhResult = "<a onclick='HdhClickMove(\"" + CallalorTslr.Replace("\r\n", "").Replace("\n", "") + "\",\"" + CallalorDir + "\")' class=\"" + CallalorCss + "\">" + CallalorChar + "</a>\n";
            }

            return hdhResult;
        }


       


        public static string FunBiaoGeList(string CallalorWidth,string CallalorBack,
            string CallalorColor,string CallalorWord)
        {
            string hdhResult = "<Div class='bglist' Style='Width:" + CallalorWidth + ";BackGround:" + CallalorBack + ";Color:" + CallalorColor + ";'>" +
                CallalorWord + "</Div>";



            return hdhResult;
        }



        /// <summary>
        /// A null CallalorYn becomes "Yes", giving class CallalorYesBorder, while an empty one
        /// gives CallalorBorder. The inner div is 20px narrower, so 300 gives 280, and
        /// CallalorSubDivListFot closes both divs.
        /// </summary>
        public static string CallalorSubDivListTop(int CallalorWidth,string CallalorBack,string CallalorYn)
        {

            if (CallalorYn==null)
            {

                CallalorYn = "Yes";
            }



            return "<div Class='Callalor" + CallalorYn + "Border' Style='Width:" + CallalorWidth.ToString() + "px;Margin:2px 5px;BackGround:" + CallalorBack + ";'>" +
            "<div Class=CallalorNoBorder Style='Width:" + (CallalorWidth - 20).ToString() + "px;Margin:2px 8px;'>";
        }



        public static string CallalorSubDivListFot()
        {


            return "</div></div>";
        }



        /// <summary>
        /// Opens four divs and closes only the title div, leaving three open for
        /// CallalorSubDivListBtFot to close; the inner widths are CallalorWidth minus 20.
        /// </summary>
        public static string CallalorSubDivListBtTop(int CallalorWidth,string CallalorBt)
        {

            string hdhResult = "<div class=\"CallalorNoBorder\" style=\"width:" + CallalorWidth.ToString() + "px;margin-right:10px;\">";
            hdhResult += "<div class=\"CallalorNoBorder\" style=\"width:" + (CallalorWidth - 20).ToString() + "px;margin:2px;\"><b>" + CallalorBt + "</b></div>";
            hdhResult+= "<div class=\"CallalorNoBorder\" style=\"width:" + CallalorWidth.ToString() + "px;\">";
            hdhResult += "<div class=\"CallalorNoBorder\" style=\"width:" + (CallalorWidth - 20).ToString() + "px;margin:8px;\">";


            return hdhResult;

        }



        public static string CallalorSubDivListBtFot()
        {


            return "</div></div></div>";
        }

        /// <summary>
        /// The Id attribute is written only when Id is not blank.
        /// </summary>
        public static string BtnSubHide(string Anm, string Anz,string Id="")
        {

            return "<input type=\"hidden\" value=\"" + Anz + "\" name=\"" + Anm + "\"  "+(Id.Trim().Length>0? " Id='"+Id+"' ":"")+"  >";
        }

        /// <summary>
        /// The class attribute is always written, empty when AnClass is empty; hdhBak is added raw
        /// inside the tag for extra attributes.
        /// </summary>
        public static string BtnSubList(string Anm, string Anz, string AnSx, string AnClass = "",string hdhBak="")
        {

            string hdhResult;


            if (string.IsNullOrEmpty(AnClass))
            {

                hdhResult = "<input type=\"" + AnSx + "\" value=\"" + Anz + "\" name=\"" + Anm + "\" class=\"" + AnClass + "\" "+hdhBak+">";
            }
            else
            {

                hdhResult = "<input type=\"" + AnSx + "\" value=\"" + Anz + "\" name=\"" + Anm + "\" class=\"" + AnClass + "\" "+ hdhBak + ">";
            }


            return hdhResult;
        }



    }


    

}
