/*
 * Builds the HTML player markup for one video record, choosing the player by the stored URL's
 * extension. The id is normalised with AldaRaGetNum, the URL is read from the CallalorWzLr table,
 * and relative paths are prefixed before the markup is chosen. Flash files get an object/embed
 * player, mp4 files a video tag, and other long URLs an iframe.
 */
using System;
using System.Linq;
using System.Text;
using AldaRaSub;
using System.Web;
using TalraRa;

namespace AldaRa.AppCode.HdhContent
{
    /// <summary>
    /// 综合：会员浏览额外功能扩展接口
    /// </summary>
    public partial class hdhNews : IhdhNews
    {
        #region 播放视频
        /// <summary>
        /// 播放视频
        /// </summary>
        /// <param name="CallalorId">播放视频编号</param>
        /// <returns></returns>
        public string NewsPlayVideo(string CallalorId)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            CallalorId = AldaRaFun.AldaRaGetNum(CallalorId).ToString();
            sb.Append("");
            // An id that normalises to "0" skips the lookup and returns an empty string.
            if (CallalorId != "0")
            {
                string donforsql = "select CallalorSp from " + TalraRa.AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + CallalorId;
                string SpUrl = FennoNor.AldaRaData.GetFieldValue(donforsql, "CallalorSp");
                string extSp = "";
                // Values of seven characters or fewer get no extension, and since they can't pass
                // the length-over-ten test, they return an empty string; the guard also keeps
                // Substring(0, 7) in range.
                if (SpUrl.Trim().Length > 7)
                {
                    if (SpUrl.Trim().Substring(0, 7) != "http://" && !SpUrl.Trim().StartsWith("https://", StringComparison.Ordinal))
                    {
                        SpUrl = BeltedorUpWj.UpWj_Djml + SpUrl;
                    }
                    string[] strs = SpUrl.Split('.');
                    // The extension is the text after the last dot, e.g. "v/clip.mp4" gives "mp4";
                    // the match is case-sensitive, so "MP4" falls through to the iframe branch.
                    extSp = strs[SpUrl.Split('.').Length - 1];
                }
                else
                {
                    extSp = "";
                }
                // Every branch inserts this attribute-encoded URL, not the raw one.
                string SpUrlAttr = HttpUtility.HtmlAttributeEncode(SpUrl);
                if (extSp == "flv" || extSp == "swf")
                {
                    sb.Append("<object codebase='http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0' width='480' height='280' classid='clsid:D27CDB6E-AE6D-11cf-96B8-444553540000'>\n");
                    sb.Append("<param name='movie' value='images/Flvplayer.swf'>\n");
                    sb.Append("<param name='quality' value='high'>\n");
                    sb.Append("<param name='allowFullScreen' value='true'>\n");
                    // The video URL reaches images/Flvplayer.swf through the vcastr_file variable.
                    sb.Append("<param name='FlashVars' value='vcastr_file=" + SpUrlAttr + "&amp;LogoText=&amp;BufferTime=3'>\n");
                    sb.Append("<embed src='images/Flvplayer.swf' allowfullscreen='true' flashvars='vcastr_file=" + SpUrlAttr + "&amp;LogoText=&amp;BufferTime=3' quality='high' pluginspage='http://www.macromedia.com/go/getflashplayer' type='application/x-shockwave-flash' width='480' height='280'>\n");
                    sb.Append("</object>\n");
                }
                else if (extSp == "mp4")
                {
                    sb.Append("<video width='480' height='280' controls='controls'>\n");
                    sb.Append("<source src='" + SpUrlAttr + "' type='video/mp4'>\n");
                    sb.Append("<source src='" + SpUrlAttr + "' type='video/ogg'>\n");
                    sb.Append("<source src='" + SpUrlAttr + "' type='application/x-shockwave-flash'>\n");
                    sb.Append("</video>\n");
                }
                else if (SpUrl.Trim().Length > 10)
                {
                    sb.Append("<iframe height=280 width=480 src='" + SpUrlAttr + "' frameborder=0 'allowfullscreen'></iframe>\n");
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
