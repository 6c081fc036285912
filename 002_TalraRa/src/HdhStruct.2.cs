/*
 * Builds admin-page HTML as strings that callers concatenate, mostly in open/close pairs:
 * AdminRightTop with AdminRightFot, AdminRightL with AdminRightR, AldaRaAdminKjL then
 * AldaRaAdminKjC then AldaRaAdminKjR, and each CallalorSubDiv Top with its Fot. An opener leaves
 * divs open that only its matching closer ends, so the page's div nesting depends on callers using
 * them in pairs and in order. Link builders choose between a plain href and an onclick call to the
 * client function HdhToHref or HdhClickMove. Every argument is pasted into the markup verbatim, so
 * callers supply units and attribute text.
 */
using TalraRa.PrivaNix;
using System;

namespace TalraRa
{
    /// <summary>
    /// 结构样式
    /// </summary>
    public class HdhStruct
    {
        #region 整体结构样式

        /// <summary>
        /// 管理首页 开 标题
        /// </summary>
        public static string AdminRightTop(string CallalorBt = "", string CallalorYb = "")
        {
            // Opens the zkj div and leaves it open; AdminRightFot supplies the closing tag in both
            // of its branches.
            string Callalor = "<div class=\"zkj\">";
            // The title bar is emitted only for a non-empty title; the subtitle span is written
            // even when CallalorYb is empty.
            if (CallalorBt.Length > 0)
            {
                Callalor += "<div class=\"bt\"><i class='fa fa-bank'></i><b>" + CallalorBt + "</b><span>" + CallalorYb + "</span></div>";
            }
            return Callalor;
        }

        /// <summary>
        /// 管理首页 关 对话框
        /// </summary>
        public static string AdminRightFot(string CallalorDefault = "divelse", string CallalorHeight = "38px")
        {
            // Null, empty or whitespace input falls back to the full footer, the same as the
            // default argument.
            if (string.IsNullOrWhiteSpace(CallalorDefault)) CallalorDefault = "divelse";
            string Callalor;
            // The comparison is case-sensitive, so "DivElse" takes the else branch and yields only
            // "</div>".
            if (CallalorDefault.Equals("divelse"))
            {
                // Closes the zkj div, then adds the modelLable and hdhopenwin placeholders, the
                // hdhztl box holding the hidden hdhtckall input, and a full-width spacer whose
                // height is CallalorHeight, e.g. "38px".
                Callalor = "\r\n                </div><div id='modelLable'></div><div id='hdhopenwin'></div>\r\n                <div class='drztl' id='hdhztl'>\r\n                <input type='hidden' value='' id='hdhtckall'>\r\n                </div>\r\n                <div style='float:left;width:100%;display:block;height:" + CallalorHeight + ";'></div>\r\n                ";
            }
            else
            {
                Callalor = "</div>";
            }
            return Callalor;
        }

        public static string AdminRightFotBottom(string CallalorHeight = "38px")
        {
            // Same trailing block as AdminRightFot's default branch but without the leading
            // "</div>", for pages that opened no zkj div.
            string Callalor = "\r\n                <div id='modelLable'></div><div id='hdhopenwin'></div>\r\n                <div class='drztl' id='hdhztl'>\r\n                <input type='hidden' value='' id='hdhtckall'>\r\n                </div>\r\n                <div style='float:left;width:100%;display:block;height:" + CallalorHeight + ";'></div>\r\n                ";
            return Callalor;
        }

        public static string AdminRightL()
        {
            // Opens two nested divs, the lr one and an inner one; AdminRightR closes both.
            string Callalor = "<div class=\"lr\"><div>";
            return Callalor;
        }

        public static string AdminRightR()
        {
            string Callalor = "</div></div>";
            return Callalor;
        }
        #endregion


        #region 框架左右结构

        /// <summary>
        /// 框架左边开始
        /// </summary>
        public static string AldaRaAdminKjL(string CallalorWidthA = "", string CallalorWidthL = "")
        {
            string CallalorStr = "";
            // A blank width becomes no attribute at all, while "200px" becomes
            // style="width:200px;"; the check trims but the inserted value is not trimmed.
            if (CallalorWidthA.Trim().Length > 0) CallalorWidthA = " style=\"width:" + CallalorWidthA + ";\"";
            if (CallalorWidthL.Trim().Length > 0) CallalorWidthL = " style=\"width:" + CallalorWidthL + ";\"";
            // Leaves both kjall and l open; AldaRaAdminKjC closes l and AldaRaAdminKjR closes r
            // and kjall, so the three must be called in that order.
            CallalorStr = "<div class=\"kjall\" " + CallalorWidthA + ">\n";
            CallalorStr += "<div class=\"l\" " + CallalorWidthL + ">\n";
            return CallalorStr;
        }

        /// <summary>
        /// Closes the left column opened by AldaRaAdminKjL before opening the right one.
        /// </summary>
        public static string AldaRaAdminKjC(string CallalorWidthR = "")
        {
            string CallalorStr = "";
            // Same width rule as AldaRaAdminKjL: a blank value adds no style attribute.
            if (CallalorWidthR.Trim().Length > 0) CallalorWidthR = " style=\"width:" + CallalorWidthR + ";\"";
            CallalorStr += "</div>\n";
            CallalorStr += "<div class=\"r\" " + CallalorWidthR + ">\n";
            return CallalorStr;
        }

        public static string AldaRaAdminKjR()
        {
            string CallalorStr = "";
            // The first tag closes the r column and the second closes the kjall wrapper.
            CallalorStr += "</div>\n";
            CallalorStr += "</div>\n";
            return CallalorStr;
        }
        #endregion


        #region 按钮


        public static string FunAnBackHref(GetHdh Gh, string CallalorChar, string CallalorDir, string CallalorWidth = "auto")
        {
            string CallalorStr;
            // When Gh._boolDonfortestonline is true the link is a plain href; otherwise the path
            // is passed to the client function HdhToHref in an onclick.
            if (Gh._boolDonfortestonline)
            {
                CallalorStr = "<a href=\"" + CallalorDir + "\" class=\"an\" style=\"width:" + CallalorWidth + ";\">" + CallalorChar + "</a>\n";
            }
            else
            {
                CallalorStr = "<a onclick='HdhToHref(\"" + CallalorDir + "\")' class=\"an\" style=\"width:" + CallalorWidth + ";\">" + CallalorChar + "</a>\n";
            }
            return CallalorStr;
        }

        public static string FunAnBackHrefCss(GetHdh Gh, string CallalorChar, string CallalorDir, string CallalorCss, string CallalorWidth = "auto", string CallalorIcon = "")
        {
            // Icon text is used only when its trimmed length exceeds 3, so "fa" is dropped while
            // "fa fa-bank" becomes an i tag with that class.
            if(CallalorIcon.Trim().Length > 3)
            {
                CallalorIcon = "<i class=\"" + CallalorIcon + "\"></i>";
            }
            else
            {
                CallalorIcon = "";
            }
            string CallalorStr;
            // Only the href forms carry the width style; the onclick forms below emit none, so
            // CallalorWidth affects only this branch.
            if (Gh._boolDonfortestonline)
            {
                if (string.IsNullOrEmpty(CallalorCss))
                {
                    CallalorStr = "<a href=\"" + CallalorDir + "\" style=\"width:" + CallalorWidth + ";\"> " + CallalorIcon + CallalorChar + "</a>\n";
                }
                else
                {
                    CallalorStr = "<a href=\"" + CallalorDir + "\" class=\"" + CallalorCss + "\" style=\"width:" + CallalorWidth + ";\"> " + CallalorIcon + CallalorChar + "</a>\n";
                }
            }
            else
            {
                // The class attribute is added only for a non-empty CallalorCss, the same choice
                // as in the href branch.
                if (string.IsNullOrEmpty(CallalorCss))
                {
                    CallalorStr = "<a onclick='HdhToHref(\"" + CallalorDir + "\")'> " + CallalorIcon + CallalorChar + "</a>\n";
                }
                else
                {
                    CallalorStr = "<a onclick='HdhToHref(\"" + CallalorDir + "\")' class=\"" + CallalorCss + "\"> " + CallalorIcon + CallalorChar + "</a>\n";
                }
            }
            return CallalorStr;
        }

        /// <summary>
        /// 样式快捷键
        /// </summary>
        public static string FunAnBackHrefCssKj(string CallalorChar, string CallalorDir, string CallalorCss, string Kjm)
        {
            string CallalorStr;
            // Always produces the onclick form calling HdhToHref, whatever the page mode; a class
            // is added only for non-empty CallalorCss.
            if (string.IsNullOrEmpty(CallalorCss))
            {
                CallalorStr = "<a onclick='HdhToHref(\"" + CallalorDir + "\")'>" + CallalorChar + "</a>\n";
            }
            else
            {
                CallalorStr = "<a onclick='HdhToHref(\"" + CallalorDir + "\")' class=\"" + CallalorCss + "\">" + CallalorChar + "</a>\n";
            }
            return CallalorStr;
        }

        public static string FunAnBackHrefCssTsxx(string CallalorChar, string CallalorDir, string CallalorCss, string CallalorTslr)
        {
            string CallalorStr;
            if (string.IsNullOrEmpty(CallalorCss))
            {
                // CRLF and then LF are removed from the message so the quoted script argument
                // stays on one line; the message and the path are passed to HdhClickMove in that
                // order.
                CallalorStr = "<a onclick='HdhClickMove(\"" + CallalorTslr.Replace("\r\n", "").Replace("\n", "") + "\",\"" + CallalorDir + "\")'>" + CallalorChar + "</a>\n";
            }
            else
            {
                CallalorStr = "<a onclick='HdhClickMove(\"" + CallalorTslr.Replace("\r\n", "").Replace("\n", "") + "\",\"" + CallalorDir + "\")' class=\"" + CallalorCss + "\">" + CallalorChar + "</a>\n";
            }
            return CallalorStr;
        }
        #endregion

        #region 标签

        public static string FunBiaoGeList(string CallalorWidth, string CallalorBack, string CallalorColor, string CallalorWord)
        {
            // Width, background and colour go into the inline style as given, so the caller
            // includes the units, e.g. "120px".
            string CallalorStr = "<Div class='bglist' Style='Width:" + CallalorWidth + ";BackGround:" + CallalorBack + ";Color:" + CallalorColor + ";'>";
            CallalorStr += CallalorWord;
            CallalorStr += "</Div>";
            return CallalorStr;
        }

        #endregion

        #region 局部结构边框

        /// <summary>
        /// 局部结构边框，如列表边框
        /// </summary>
        public static string CallalorSubDivListTop(int CallalorWidth, string CallalorBack, string CallalorYn)
        {
            // A null style flag selects the CallalorYesBorder class; any other value builds the
            // class name Callalor{value}Border.
            if (CallalorYn is null) CallalorYn = "Yes";
            // The outer width is the integer followed by px, with a 2px 5px margin around the box.
            string CallalorStr = "<div Class='Callalor" + CallalorYn + "Border' Style='Width:" + CallalorWidth.ToString() + "px;Margin:2px 5px;BackGround:" + CallalorBack + ";'>";
            // The inner box is 20px narrower than the outer one, e.g. 300 gives an inner width of
            // 280px. Close with CallalorSubDivListFot.
            CallalorStr += "<div Class=CallalorNoBorder Style='Width:" + (CallalorWidth - 20).ToString() + "px;Margin:2px 8px;'>";
            return CallalorStr;
        }

        /// <summary>
        /// 局部结构边框，如列表边框
        /// </summary>
        public static string CallalorSubDivListFot()
        {
            // Closes the inner and then the outer div opened by CallalorSubDivListTop.
            string CallalorStr = "</div></div>";
            return CallalorStr;
        }

        /// <summary>
        /// 局部结构，标题边框
        /// </summary>
        public static string CallalorSubDivListBtTop(int CallalorWidth, string CallalorBt)
        {
            // Four divs are opened, the title one closed inline, so three stay open for
            // CallalorSubDivListBtFot to close.
            string CallalorStr = "<div class=\"CallalorNoBorder\" style=\"width:" + CallalorWidth.ToString() + "px;margin-right:10px;\">";
            // The title row is 20px narrower than the outer box, e.g. 400 gives 380px, and shows
            // the title in bold as given.
            CallalorStr += "<div class=\"CallalorNoBorder\" style=\"width:" + (CallalorWidth - 20).ToString() + "px;margin:2px;\"><b>" + CallalorBt + "</b></div>";
            CallalorStr += "<div class=\"CallalorNoBorder\" style=\"width:" + CallalorWidth.ToString() + "px;\">";
            // The innermost content box, also 20px narrower with an 8px margin; whatever the
            // caller appends after this string becomes the body until CallalorSubDivListBtFot
            // closes it.
            CallalorStr += "<div class=\"CallalorNoBorder\" style=\"width:" + (CallalorWidth - 20).ToString() + "px;margin:8px;\">";
            return CallalorStr;
        }

        /// <summary>
        /// 局部结构边框，标题结尾
        /// </summary>
        public static string CallalorSubDivListBtFot()
        {
            string CallalorStr = "</div></div></div>";
            return CallalorStr;
        }
        #endregion


        #region 按钮

        /// <summary>
        /// 隐藏按键
        /// </summary>
        /// <param name="Anm">名字</param>
        /// <param name="Anz">值</param>
        public static string BtnSubHide(string Anm, string Anz)
        {
            // Emits a hidden input whose value is Anz and whose name is Anm.
            string CallalorStr = "<input type=\"hidden\" value=\"" + Anz + "\" name=\"" + Anm + "\">";
            return CallalorStr;
        }

        /// <summary>
        /// 按钮
        /// </summary>
        /// <param name="Anm">按钮名字</param>
        /// <param name="Anz">按钮值</param>
        /// <param name="AnSx">按钮类型 submit</param>
        /// <param name="AnClass">按钮样式</param>
        public static string BtnSubList(string Anm, string Anz, string AnSx, string AnClass, string hdhBak = "")
        {
            // hdhBak is written raw just before the closing bracket, so it can add further
            // attributes to the input; the class attribute is written even when AnClass is empty,
            // as class="".
            string CallalorStr;
            if (string.IsNullOrEmpty(AnClass))
            {
                CallalorStr = "<input type=\"" + AnSx + "\" value=\"" + Anz + "\" name=\"" + Anm + "\" class=\"" + AnClass + "\" " + hdhBak + ">";
            }
            else
            {
                CallalorStr = "<input type=\"" + AnSx + "\" value=\"" + Anz + "\" name=\"" + Anm + "\" class=\"" + AnClass + "\" " + hdhBak + ">";
            }
            return CallalorStr;
        }
        #endregion
    }
}
