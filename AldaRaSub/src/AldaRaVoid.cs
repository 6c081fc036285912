namespace AldaRaSub
{
    /// <summary>
    /// 弹出层页面的脚本输出。
    /// </summary>
    public static class AldaRaVoid
    {
        /// <summary>
        /// Shows the message and goes back when the value is empty.
        /// </summary>
        public static void AldaRaSubEmptyBack(string value, string message)
        {
            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
            {
                AldaRaFun.FunHistoryBack(message);
            }
        }

        /// <summary>
        /// Shows the message, then sends the frame named by target ("parent", "top"; "location"
        /// = this window) to url, or reloads it when url is empty; ends the response.
        /// </summary>
        public static void AldaRaParentReload(string message, string url, string target)
        {
            string frame = string.IsNullOrEmpty(target) || target == "location" ? "" : target + ".";
            string go = string.IsNullOrEmpty(url) ? frame + "location.reload();" : frame + "location.href='" + AldaRaFun.JsText(url) + "';";
            AldaRaFun.AldaRaOver("<script language=\"javascript\">alert('" + AldaRaFun.JsText(message) + "');" + go + "</script>");
        }

        /// <summary>
        /// Shows the message and closes the layer the page is open in; ends the response.
        /// </summary>
        public static void AldaRaParentClosed(string message)
        {
            AldaRaFun.AldaRaOver("<script language=\"javascript\">alert('" + AldaRaFun.JsText(message) + "');"
                + "if(parent.layer){parent.layer.close(parent.layer.getFrameIndex(window.name));}else{window.close();}</script>");
        }

        /// <summary>
        /// Makes the page reload itself after the given number of milliseconds; the page goes on.
        /// </summary>
        public static void BeltedorRefreshOut(double milliseconds)
        {
            AldaRaFun.AldaRaWrite("<script language=\"javascript\">setTimeout(function(){location.reload();}," + ((long)milliseconds).ToString() + ");</script>");
        }
    }
}
