/*
 * Expands two template constructs inside a text string: conditional blocks of the form
 * {garlevex:if[a op b]}…{else}…{/garlevex:if} and counting loops of the form {garlevex:for start=…
 * end=… step=…}…{/garlevex:for}. Both methods work the same way. They find a block with a regex,
 * cut the match at the first closing tag, and build the replacement text. They then substitute it
 * throughout the whole string and rescan from the start until no block is left. The two methods
 * share no state, and each returns the rewritten string.
 */
using System;
using System.Linq;
using FennoNor;
using TalraRa.BeltedorInterface;
using TalraRa.PrivaNix;
using System.Data;
using AldaRaSub;
using TalraRa.BeltedorModel;
using System.Text.RegularExpressions;
using TalraRa.BeltedorAdmin;
using System.Net;

namespace TalraRa.BeltedorPublic
{
    /// <summary>
    /// Template processor for conditional and loop tags, used through IBeltedorToLabel.
    /// </summary>
    public class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        // 描述：动态if，参数1：内容
        /// </summary>
        public string GarleVexif(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorNr = "", CallalorNrok = "";
            // Marker that separates the true branch from the false branch. Every if block needs
            // one, because its position bounds the true branch.
            string CallalorKs = "{else}";
            string CallalorCe = "";//为真时
            string CallalorFs = ""; //否则
            string CallalorLb = "";
            string CallalorYsf = "";
            string LabelDsz = "";
            char ypd = '=';
            string uploadNr = "";
            string LabelYsz = "";
            CallalorNrok = @"{/garlevex:if}";
            Match Mtc;
            string CallalorIf = "";
            // [\D|\d] matches any character, including newlines, and the + is greedy. The match
            // therefore runs from the first opening tag to the last closing tag in the text.
            string CallalorZz = "{garlevex:if[\\D|\\d]+" + CallalorNrok;
            Mtc = Regex.Match(CallalorLr, CallalorZz);
            CallalorNr = Mtc.ToString();
            // Trims a greedy match back to the first closing tag. For
            // "{garlevex:if[1=1]}a{else}b{/garlevex:if} {garlevex:if[2>3]}c{else}d{/garlevex:if}",
            // only the first block remains.
            if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
            {
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
            }
            // CallalorLb is never filled in this method, so the loop runs as long as a block is
            // found.
            while (Mtc.Success && CallalorLb.IndexOf(CallalorNr) == -1)
            {
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                // The text before {else} still starts with the opening tag here. That tag is
                // removed from it further down.
                CallalorCe = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorKs));
                if (string.IsNullOrEmpty(CallalorCe))
                {
                    CallalorCe = "";
                }
                // Removing the true part (which includes the opening tag), the marker and the
                // closing tag leaves only the text after {else}.
                CallalorFs = CallalorNr.Replace(CallalorCe, "").Replace(CallalorKs, "").Replace(CallalorNrok, "");
                // The condition tag is taken from {garlevex:if up to the last } on the same line,
                // because . does not cross a newline.
                CallalorYsf = Regex.Match(CallalorNr, @"{garlevex:if(.*)}").ToString();
                if (string.IsNullOrEmpty(CallalorYsf))
                {
                    CallalorYsf = "";
                }
                CallalorCe = CallalorCe.Replace(CallalorYsf, "");
                // Strips spaces and the tag wrapper to leave the bare condition. For example,
                // "{garlevex:if[ 5 > 3 ]}" becomes "5>3".
                uploadNr = CallalorYsf.Trim().Replace(" ", "").Replace("{garlevex:if[", "").Replace("]}", "");
                // Operator precedence is '=', then '>'. Anything else is treated as '<'.
                if (uploadNr.IndexOf("=") > -1)
                {
                    ypd = '=';
                }
                else if (uploadNr.IndexOf(">") > -1)
                {
                    ypd = '>';
                }
                else
                {
                    ypd = '<';
                }
                // "5>3" splits into LabelDsz "5" and LabelYsz "3".
                LabelDsz = uploadNr.Split(ypd)[0];
                LabelYsz = uploadNr.Split(ypd)[1];
                switch (ypd)
                {
                    case '=':
                        // Equality is a case-sensitive string comparison, so "1.0=1" picks the
                        // false branch.
                        if (LabelDsz == LabelYsz)
                        {
                            CallalorIf = CallalorCe;
                        }
                        else
                        {
                            CallalorIf = CallalorFs;
                        }
                        break;
                    case '>':
                        // For '>' and '<', both sides are converted with
                        // AldaRaFun.AldaRaGetDoubleAll before comparing.
                        if (AldaRaFun.AldaRaGetDoubleAll(LabelDsz) > AldaRaFun.AldaRaGetDoubleAll(LabelYsz))
                        {
                            CallalorIf = CallalorCe;
                        }
                        else
                        {
                            CallalorIf = CallalorFs;
                        }
                        break;
                    case '<':
                        if (AldaRaFun.AldaRaGetDoubleAll(LabelDsz) < AldaRaFun.AldaRaGetDoubleAll(LabelYsz))
                        {
                            CallalorIf = CallalorCe;
                        }
                        else
                        {
                            CallalorIf = CallalorFs;
                        }
                        break;
                    default:
                        CallalorIf = "";
                        break;
                }
                // Replace substitutes every identical copy of this block at once.
                CallalorLr = CallalorLr.Replace(CallalorNr, CallalorIf);
                CallalorIf = "";
                // Rescans the rewritten text so the next remaining block is handled on the next
                // pass.
                Mtc = Regex.Match(CallalorLr, CallalorZz);
                CallalorNr = Mtc.ToString();
                if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
                {
                    CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                }
            }
            return CallalorLr;
        }

        /// <summary>
        /// 描述：For循环
        /// </summary>
        public string GarleVexFor(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string CallalorNr = "", CallalorNrok = "";
            string CallalorLb = "";
            string CallalorLx = string.Empty;
            CallalorNrok = @"{/garlevex:for}";
            // jsq is not reset between blocks. Index placeholders in a second for block continue
            // from where the first one stopped.
            int jsq = 0;
            Match Mtc;
            string CallalorFor;
            string CallalorOr = "";
            string isgdlist = string.Empty;
            string CallalorZz = "{garlevex:for[\\D|\\d]+" + CallalorNrok;
            Mtc = Regex.Match(CallalorLr, CallalorZz);
            CallalorNr = Mtc.ToString();
            if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
            {
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
            }
            // CallalorLb collects every block already expanded. The loop ends when the next match
            // equals one of them, so identical text is never expanded twice.
            while (Mtc.Success && CallalorLb.IndexOf(CallalorNr) == -1)
            {
                bool tfkj = true, istb = false;
                CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                CallalorLb += CallalorNr;
                int lableStart = 0;
                // start, end and step are read as word characters after their keys and converted
                // with AldaRaFun.AldaRaGetNum.
                lableStart = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorNr, @"start=(\w+)").ToString().Replace("start=", ""));
                int lableEnd = 0;
                lableEnd = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorNr, @"end=(\w+)").ToString().Replace("end=", ""));
                int step = 0;
                step = AldaRaFun.AldaRaGetNum(Regex.Match(CallalorNr, @"step=(\w+)").ToString().Replace("step=", ""));
                // A zero step would keep k unchanged forever, so it is forced to 1.
                if (step == 0)
                {
                    step = 1;
                }
                CallalorFor = Regex.Match(CallalorNr, @"{garlevex:for.*}").ToString();
                // A "--" in the tag switches to the descending branch.
                if (CallalorFor.IndexOf("--") > 10)
                {
                    tfkj = false;
                }
                // "once" makes a block whose start exceeds its end emit its body one time with the
                // start value.
                if (CallalorFor.IndexOf("once") > 5)
                {
                    istb = true;
                }
                // On a one-line block the tag regex swallows the whole block. "{garlevex:for
                // start=1 end=3}[for:value]{/garlevex:for}" is cut back to "{garlevex:for start=1
                // end=3}".
                if (CallalorFor == CallalorNr.Trim())
                {
                    CallalorFor = CallalorNr.Split('}')[0] + "}";
                }
                if (!string.IsNullOrEmpty(CallalorFor))
                {
                    // The body is what remains after the opening and closing tags are removed.
                    string forListNr = CallalorNr.Replace(CallalorFor, "").Replace(CallalorNrok, "");
                    if (tfkj)
                    {

                        if (lableStart > lableEnd)
                        {
                            if (istb)
                            {
                                // This single emission does not advance jsq.
                                CallalorOr = forListNr.Replace("[for:indexzero]", jsq.ToString()).Replace("[for:indexone]", (jsq + 1).ToString()).Replace("[for:value]", lableStart.ToString());
                            }
                            else
                            {
                                CallalorOr = "";
                            }
                        }
                        else
                        {
                            // start=1 end=5 step=2 yields values 1, 3 and 5, with indexzero 0, 1,
                            // 2 and indexone 1, 2, 3 when jsq starts at 0.
                            for (int k = lableStart; k <= lableEnd; k += step)
                            {
                                CallalorOr += forListNr.Replace("[for:indexzero]", jsq.ToString()).Replace("[for:indexone]", (jsq + 1).ToString()).Replace("[for:value]", k.ToString());
                                jsq++;
                            }
                        }
                    }
                    else
                    {
                        if (lableStart > lableEnd)
                        {
                            if (istb)
                            {
                                CallalorOr += forListNr.Replace("[for:indexzero]", jsq.ToString()).Replace("[for:indexone]", (jsq + 1).ToString()).Replace("[for:value]", lableStart.ToString());
                            }
                            else
                            {
                                CallalorOr = "";
                            }
                        }
                        else
                        {
                            // Walks k downward from start by step while k stays at or above end.
                            for (int k = lableStart; k >= lableEnd; k = k - step)
                            {
                                CallalorOr += forListNr.Replace("[for:indexzero]", jsq.ToString()).Replace("[for:indexone]", (jsq + 1).ToString()).Replace("[for:value]", k.ToString());
                                jsq++;
                            }
                        }
                    }
                }
                else
                {
                    // When no opening tag closing on its own line is found, the block is replaced
                    // with nothing.
                    CallalorOr = "";
                }
                CallalorLr = CallalorLr.Replace(CallalorNr, CallalorOr);
                // The output is cleared so the next block does not inherit this block's text.
                CallalorOr = "";
                Mtc = Regex.Match(CallalorLr, CallalorZz);
                CallalorNr = Mtc.ToString();
                if (CallalorNr.Length > CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length)
                {
                    CallalorNr = CallalorNr.Substring(0, CallalorNr.IndexOf(CallalorNrok) + CallalorNrok.Length);
                }
            }
            return CallalorLr;
        }
    }
}
