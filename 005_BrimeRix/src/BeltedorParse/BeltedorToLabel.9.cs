/*
 * Expands two kinds of template blocks in a content string, {aldara:video}…{/aldara:video} and
 * {aldara:morevideo}…{/aldara:morevideo}, into HTML filled from database rows. Each method finds
 * the first block and reads an id from its opening tag, falling back to values from the request
 * object Hegr. It then looks up a media address through AldaRaData, using the table prefix from
 * AllVar.SjkQz(), and substitutes that address into the block's inner template. The block is
 * replaced, or removed when no usable row exists, and the search restarts on the updated string
 * until no block remains. The two methods share no state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;

using TalraRa.BeltedorInterface;
using TalraRa.PrivaNix;
using FennoNor;
using TalraRa;


namespace BrimeRix.BeltedorParse
{
    public class BeltedorToLabel : IBeltedorToLabel
    {
        //替换大视频标签
        public string GarleVexBigVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, Dzl, Dzt, CallalorGjc, Space;//系统标签
            Dyj = Hegr.Dyj.ToString();//一级地址
            Dej = Hegr.Dej.ToString();//二级地址
            Dsj = Hegr.Dsj.ToString();//三级地址
            // Did is the default id when the video tag carries none.
            Did = Hegr.Did.ToString();

            Dym = Hegr.Dym.ToString();

            Dzj = Hegr.Dzj.ToString();
            Dlr = Hegr.Dlr.ToString();
            Dzl = Hegr.Dzl.ToString();
            Dzt = Hegr.Dzt.ToString();
            CallalorGjc = Hegr.CallalorGjc.ToString();

            Space = Hegr.Space;

            string CallalorFgf = "";//标签分隔符                    

            string Donfornr, Donfordzw;//搜索地址位置
            string Destre = "";
            Donfordzw = "{/aldara:video}";
            // [\D|\d] matches any character, newlines included, and + is greedy, so the match runs
            // from the first opening tag to the last closing tag in the content.
            Donfornr = "{aldara:video[\\D|\\d]+" + Donfordzw;
            string CallalorSptp;
            Match Mh;
            string stu;

            Mh = Regex.Match(CallalorLr, Donfornr);
            stu = Mh.ToString();

            // Cut the greedy match back to the first closing tag so only one block is handled;
            // with two blocks in the content, stu keeps just the first.
            if (stu.Length > (stu.IndexOf(Donfordzw) + Donfordzw.Length)) { stu = stu.Substring(0, (stu.IndexOf(Donfordzw) + Donfordzw.Length)); }

            while (Mh.Success && CallalorFgf.IndexOf(stu) == -1)
            {
                // The id comes from the first "=word}" in the block, normally the opening tag,
                // such as {aldara:video=5}.
                Mh = Regex.Match(stu, "=(\\w+)}");
                string Mmh;

                if (string.IsNullOrEmpty(Mh.ToString()))
                {
                    Mmh = "0";
                }
                else
                {
                    // A numeric id such as {aldara:video=012} becomes "12"; a non-numeric word
                    // makes Convert.ToInt32 throw.
                    Mmh = Convert.ToInt32(Mh.ToString().Replace("=", "").Replace("}", "")).ToString();
                }

                if (Mmh == "0") { Mmh = Did; }

                // The first brace pair in the block is its opening tag.
                Mh = Regex.Match(stu, "{(.*?)}");
                string CallalorRep1;
                string Donforsqls, CallalorYsptp;

                CallalorRep1 = stu.Substring(0, (stu.IndexOf(Donfordzw) + Donfordzw.Length));

                // Stripping the opening and closing tags leaves the inner template, e.g. <video
                // src="[video:href]"/>.
                CallalorYsptp = CallalorRep1.Replace(Mh.ToString(), "").Replace(Donfordzw, "");

                Donforsqls = "select Count(CallalorSp) from " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + Mmh;
                if (AldaRaData.CountCmd(Donforsqls) > 0)
                {
                    Donforsqls = "select CallalorSp from " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + Mmh;
                    CallalorSptp = AldaRaData.GetFieldValue(Donforsqls, "CallalorSp");
                    // A stored address of seven characters or fewer counts as absent and leaves
                    // Destre empty; with CallalorSp "/up/a.mp4" (9 characters) the template
                    // becomes <video src="/up/a.mp4"/>.
                    if (CallalorSptp.Length > 7) { Destre += CallalorYsptp.Replace("[video:href]", CallalorSptp); }
                }

                // The whole block, tags included, is replaced by Destre; when nothing usable was
                // found this deletes the block, so the next search cannot find it again.
                CallalorLr = CallalorLr.Replace(CallalorRep1, Destre);
                // Reset so output from one block does not carry into the next.
                Destre = "";
                // Search again from the start of the updated content for the next remaining block.
                Mh = Regex.Match(CallalorLr, Donfornr);
                stu = Mh.ToString();
                if (stu.Length > (stu.IndexOf(Donfordzw) + Donfordzw.Length)) { stu = stu.Substring(0, (stu.IndexOf(Donfordzw) + Donfordzw.Length)); }
            }
            return CallalorLr;
        }

        #region

        //替换多视频标签
        public string GarleVexMoreVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string Dyj, Dej, Dsj, Did, Dym, Dzj, Dlr, Dzl, Dzt, CallalorGjc, Space;//系统标签
            Dyj = Hegr.Dyj.ToString();//一级地址
            Dej = Hegr.Dej.ToString();//二级地址
            Dsj = Hegr.Dsj.ToString();//三级地址
            Did = Hegr.Did.ToString();

            Dym = Hegr.Dym.ToString(); ;

            Dzj = Hegr.Dzj.ToString();//栏目ID
            Dlr = Hegr.Dlr.ToString();
            Dzl = Hegr.Dzl.ToString();
            Dzt = Hegr.Dzt.ToString();
            CallalorGjc = Hegr.CallalorGjc.ToString();

            Space = Hegr.Space;

            string Donforsqls = "";
            string CallalorFgf = ""; //标签分隔符

            string Donfornr, Donfordzw;//搜索地址位置
            Donfordzw = "{/aldara:morevideo}";
            // Same greedy pattern and first-closing-tag trimming as the single-video method, for
            // the morevideo tag.
            Donfornr = "{aldara:morevideo[\\D|\\d]+" + Donfordzw;
            string CallalorZjhf;
            Match Mh;
            string stu;

            Mh = Regex.Match(CallalorLr, Donfornr);
            stu = Mh.ToString();

            if (stu.Length > (stu.IndexOf(Donfordzw) + Donfordzw.Length)) { stu = stu.Substring(0, (stu.IndexOf(Donfordzw) + Donfordzw.Length)); }

            string Destre = "";
            while (Mh.Success && CallalorFgf.IndexOf(stu) == -1)
            {
                Mh = Regex.Match(stu, "=(\\w+)}");
                string Mmh;

                if (string.IsNullOrEmpty(Mh.ToString()))
                {
                    Mmh = "0";
                }
                else
                {
                    // The normalised id is placed as text into the queries below, as are the Dzj
                    // and Did fallbacks.
                    Mmh = Convert.ToInt32(Mh.ToString().Replace("=", "").Replace("}", "")).ToString();
                }
                // Fallback order: the tag's id, then Dzj, then the first chapter of the current
                // article by ascending CallalorPl; if none is found the id stays "0".
                if (Mmh == "0")
                {
                    Mmh = Dzj;
                    if (Mmh == "0")
                    {
                        Donforsqls = "select count(1) from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + Did;
                        if (AldaRaData.CountCmd(Donforsqls) > 0)
                        {
                            Donforsqls = "select CallalorId from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + Did + " order by CallalorPl asc";
                            Mmh = AldaRaData.GetFieldValue(Donforsqls, "CallalorId");
                        }
                    }
                }

                Mh = Regex.Match(stu, "{(.*?)}");
                string CallalorRep1, CallalorRep3;

                // stu is already trimmed to one block, so this is the full block text to replace.
                CallalorRep1 = stu.Substring(0, (stu.IndexOf(Donfordzw) + Donfordzw.Length));

                // Inner template of the block, which may hold [video:href] and [video:content].
                CallalorRep3 = CallalorRep1.Replace(Mh.ToString(), "").Replace("{/aldara:morevideo}", "");

                Donforsqls = "select Count(CallalorMs) from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + Mmh;
                if (AldaRaData.CountCmd(Donforsqls) > 0)
                {
                    Donforsqls = "select CallalorMs from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + Mmh;
                    CallalorZjhf = AldaRaData.GetFieldValue(Donforsqls, "CallalorMs");
                    // Same seven-character threshold as the single-video tag; [video:content] is
                    // filled from the chapter's CallalorLr column, read by a third query.
                    if (CallalorZjhf.Length > 7)
                    {
                        Donforsqls = "select CallalorLr from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + Mmh;
                        Destre += CallalorRep3.Replace("[video:href]", CallalorZjhf).Replace("[video:content]", AldaRaData.GetFieldValue(Donforsqls, "CallalorLr"));
                        // The filled template replaces the block here, while both else branches
                        // delete it, so each pass removes exactly one block.
                        CallalorLr = CallalorLr.Replace(CallalorRep1, Destre);
                    }
                    else
                    {
                        CallalorLr = CallalorLr.Replace(CallalorRep1, "");
                    }
                }
                else
                {
                    CallalorLr = CallalorLr.Replace(CallalorRep1, "");
                }

                Destre = "";

                // Restart the search on the changed content; the loop ends once no morevideo block
                // is left.
                Mh = Regex.Match(CallalorLr, Donfornr);
                stu = Mh.ToString();
                if (stu.Length > (stu.IndexOf(Donfordzw) + Donfordzw.Length)) { stu = stu.Substring(0, (stu.IndexOf(Donfordzw) + Donfordzw.Length)); }
            }
            return CallalorLr;
        }

        #endregion
    }
}
