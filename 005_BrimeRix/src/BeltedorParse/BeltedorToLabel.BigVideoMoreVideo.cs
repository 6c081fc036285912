/*
 * Expands two template tags in a page string by filling their inner markup with values read from
 * the database. Each method finds the first tag block with a regular expression and picks a record
 * id from "=id}" or from fields of Hegr. It runs count and field queries through AldaRaData on a
 * table whose name is prefixed by AllVar.SjkQz(), then replaces the block with the filled markup
 * or with nothing. The search then restarts on the changed string, and the loop goes on while a
 * block can still be found.
 */
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorInterface;
using System;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;


namespace BrimeRix.BeltedorParse
{
    public partial class BeltedorToLabel : IBeltedorToLabel
    {
        /// <summary>
        /// Fills each "{garlevex:video...}...{/garlevex:video}" block from the CallalorSp field of
        /// CallalorWzlr and returns the whole resulting string; Gh is not read here.
        /// </summary>
        public string GarleVexBigVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string TmpLr;
            string FIndTmpSql;
            string StartStr, EndStr;
            string QuavobexJsid, VideoSp;
            string Dyj = Hegr.Dyj.ToString();
            string Dej = Hegr.Dej.ToString();
            string Dsj = Hegr.Dsj.ToString();
            string Did = Hegr.Did.ToString();
            string Dym = Hegr.Dym.ToString();
            int Dzj = Hegr.Dzj;
            string Dlr = Hegr.Dlr.ToString();
            string Dzl = Hegr.Dzl.ToString();
            string Dzt = Hegr.Dzt.ToString();
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            string Space = "";
            string ParStr = "";
            EndStr = "{/garlevex:video}";
            // "[\D|\d]+" matches any character including newlines, and it is greedy, so with
            // several blocks the match runs to the last end tag.
            StartStr = "{garlevex:video[\\D|\\d]+" + EndStr;
            TmpLr = "";
            Match LSMatch = Regex.Match(CallalorLr, StartStr);
            ParStr = LSMatch.ToString();
            string LoadLr = "";
            // Space is empty, so the IndexOf test only stops the loop when ParStr is empty.
            while (LSMatch.Success && Space.IndexOf(ParStr) == -1)
            {
                if (ParStr.Length > ParStr.IndexOf(EndStr) + EndStr.Length)
                {
                    // This cuts the greedy match at the first end tag: for
                    // "{garlevex:video=1}A{/garlevex:video} x
                    // {garlevex:video=2}B{/garlevex:video}" the match spans both blocks and ParStr
                    // becomes the first block only.
                    ParStr = ParStr.Substring(0, ParStr.IndexOf(EndStr) + EndStr.Length);
                }
                // The id comes from "=digits}" in the opening tag, so "{garlevex:video=12}" gives
                // "12". Letters there make Convert.ToInt32 throw.
                LSMatch = Regex.Match(ParStr, @"=(\w+)}");
                if (string.IsNullOrEmpty(LSMatch.ToString()))
                {
                    QuavobexJsid = "0";
                }
                else
                {
                    QuavobexJsid = Convert.ToInt32(LSMatch.ToString().Replace("=", "").Replace("}", "")).ToString();
                }
                // An id of 0, whether written in the tag or defaulted above, is replaced by
                // Hegr.Did; Convert.ToInt32 also turns "=007}" into "7".
                if (QuavobexJsid == "0") QuavobexJsid = Did;
                // Lazy and without newlines, this removes the opening tag, from the first "{" to
                // the next "}". What remains is the inner markup.
                LSMatch = Regex.Match(ParStr, "{(.*?)}");
                TmpLr = ParStr.Substring(0, ParStr.IndexOf(EndStr) + EndStr.Length);
                // Both tags are removed with Replace, leaving the template that holds the
                // "[video:href]" placeholder.
                FIndTmpSql = TmpLr.Replace(LSMatch.ToString(), "").Replace(EndStr, "");
                // COUNT on the column counts only rows where CallalorSp is not null, so a row with
                // a null value counts as missing.
                if (AldaRaData.CountCmd("select Count(CallalorSp) from " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + QuavobexJsid) > 0)
                {

                    VideoSp = AldaRaData.GetFieldValue("select CallalorSp from " + AllVar.SjkQz() + "CallalorWzlr Where CallalorId=" + QuavobexJsid, "CallalorSp");
                    // Values of seven characters or fewer are ignored: "a.mp4" (5) drops the
                    // block, while "/v/a.mp4" (8) fills it.
                    if (VideoSp.Length > 7)
                    {
                        LoadLr += FIndTmpSql.Replace("[video:href]", VideoSp);
                    }
                }

                // With no usable value LoadLr is still empty here, so the block is removed;
                // Replace swaps every identical copy of the block at once.
                CallalorLr = CallalorLr.Replace(TmpLr, LoadLr);
                LoadLr = "";
                // Searching again from the start of the changed string finds the next remaining
                // block.
                LSMatch = Regex.Match(CallalorLr, StartStr);
                ParStr = LSMatch.ToString();
            }
            return CallalorLr;

        }


        /// <summary>
        /// Like GarleVexBigVideo, but for chapters. It fills both [video:href] and [video:content].
        /// </summary>
        public string GarleVexMoreVideo(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            string TmpLr;
            string FIndTmpSql;
            string StartStr, EndStr;
            string QuavobexJsid, VideoSp;
            string Dyj = Hegr.Dyj.ToString();
            string Dej = Hegr.Dej.ToString();
            string Dsj = Hegr.Dsj.ToString();
            string Did = Hegr.Did.ToString();
            string Dym = Hegr.Dym.ToString();
            int Dzj = Hegr.Dzj;
            string Dlr = Hegr.Dlr.ToString();
            string Dzl = Hegr.Dzl.ToString();
            string Dzt = Hegr.Dzt.ToString();
            string CallalorGjc = Hegr.CallalorGjc.ToString();
            string Space = "";
            string ParStr="";
            ParStr = "";
            QuavobexJsid = "";
            EndStr = "{/garlevex:morevideo}";

            StartStr = "{garlevex:morevideo[\\D|\\d]+" + EndStr;
            TmpLr = "";
            Match LSMatch = Regex.Match(CallalorLr, StartStr);
            ParStr = LSMatch.ToString();
            string LoadLr = "";
            while (LSMatch.Success && Space.IndexOf(ParStr) == -1)
            {
                if (ParStr.Length > ParStr.IndexOf(EndStr) + EndStr.Length)
                {
                    ParStr = ParStr.Substring(0, ParStr.IndexOf(EndStr) + EndStr.Length);
                }
                LSMatch = Regex.Match(ParStr, @"=(\w+)}");
                // There is no default here: if the block has no "=id}", the empty string makes
                // Convert.ToInt32 throw a FormatException.
                QuavobexJsid = Convert.ToInt32(LSMatch.ToString().Replace("=", "").Replace("}", "")).ToString();
                if (QuavobexJsid == "0")
                {
                    // For id 0, the chapter of the current request is used. If that is also 0, the
                    // article's first chapter by CallalorPl is used. When the article has no
                    // chapters, the id stays "0".
                    QuavobexJsid = Dzj + "";
                    if (QuavobexJsid == "0")
                    {
                        FIndTmpSql = "select count(1) from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + Did;
                        if (AldaRaData.CountCmd(FIndTmpSql) > 0)
                        {
                            FIndTmpSql = "select CallalorId from " + AllVar.SjkQz() + "CallalorZjLr Where CallalorWz=" + Did + " order by CallalorPl asc";
                            QuavobexJsid = AldaRaData.GetFieldValue(FIndTmpSql, "CallalorId");
                        }
                    }
                }
                LSMatch = Regex.Match(ParStr, "{(.*?)}");
                // Unlike GarleVexBigVideo, TmpLr here is the template itself, with both tags
                // removed, while ParStr stays the full block that gets replaced.
                TmpLr = ParStr.Replace(LSMatch.ToString(), "").Replace("{/garlevex:morevideo}", "");
                // If the id is still "0" after the fallbacks above, this looks for CallalorId=0.
                FIndTmpSql = "select Count(CallalorMs) from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + QuavobexJsid;
                if (AldaRaData.CountCmd(FIndTmpSql) > 0)
                {
                    FIndTmpSql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + QuavobexJsid;
                    VideoSp = AldaRaData.GetFieldValue(FIndTmpSql, "CallalorMs");
                    if (VideoSp.Length > 7)
                    {
                        FIndTmpSql = "select CallalorLr from " + AllVar.SjkQz() + "CallalorZjlr Where CallalorId=" + QuavobexJsid;
                        // [video:content] is filled by a third query for the chapter's CallalorLr,
                        // run only after CallalorMs has passed the seven-character check.
                        LoadLr += TmpLr.Replace("[video:href]", VideoSp).Replace("[video:content]", AldaRaData.GetFieldValue(FIndTmpSql, "CallalorLr"));
                        CallalorLr = CallalorLr.Replace(ParStr, LoadLr);
                    }
                    else
                    {
                        // A short CallalorMs value here and a missing row below both remove the
                        // block, so such chapters leave no markup behind.
                        CallalorLr = CallalorLr.Replace(ParStr, "");
                    }
                }
                else
                {
                    CallalorLr = CallalorLr.Replace(ParStr, "");
                }
                LoadLr = "";
                LSMatch = Regex.Match(CallalorLr, StartStr);
                ParStr = LSMatch.ToString();
            }
            return CallalorLr;

        }
    }
}
