/*
 * Finds {garlevex:appshare}…{/garlevex:appshare} blocks in page text and replaces them one at a
 * time until none is left. When the "wx" account is on (CallalorYn and CallalorGjrz are "y" and
 * CallalorLx is "1"), blocks are parsed for [appshare…] parameters until one yields a non-empty
 * script from BeltedorWechatSet.setWechatShare. After that, and for every block when the account
 * is off, blocks are replaced with an empty string.
 */
using TalraRa.PrivaNix;
using AldaRaSub;
using System;
using System.Text.RegularExpressions;

namespace QuameNo.BeltedorMode
{
    /// <summary>
    /// Expands {garlevex:appshare}…{/garlevex:appshare} labels in page text into the share script, and
    /// leaves no label behind.
    /// </summary>
    public class BeltedorWechatLabel
    {
        /// <summary>
        /// 获取微信的JSSDK签名，公众号分享创建
        /// </summary>
        public string GarleVexAppShare(string CallalorLr, BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            BeltedorEnCallalorGzjk aldaRaWechatApp = new BeltedorEnCallalorGzjk();
            aldaRaWechatApp.setValue("wx");
            string strWechatTitle = "";
            string strWechatDesc = "";
            string strWechatImg = "";
            string strWechatLink = "";
            string strLabelDone = "";
            int i = 0;
            string strWechatShare = "";

            string strEndLabel = "{/garlevex:appshare}";
            string str1 = "";
            // [\D|\d] matches any character, line breaks included, and + is greedy. The match
            // therefore runs from the first open label to the last close label in the text, and
            // the cut below trims it back to the first block.
            string strRegexStr = "{garlevex:appshare}[\\D|\\d]+" + strEndLabel;
            Match m = Regex.Match(CallalorLr, strRegexStr);
            str1 = m.ToString();
            // str1 is cut just after the first close label, and that cut text is what gets
            // replaced.
            string strOldLabel = str1;
            if (str1.Length > str1.IndexOf(strEndLabel) + strEndLabel.Length)
                str1 = str1.Substring(0, str1.IndexOf(strEndLabel) + strEndLabel.Length);
            strOldLabel = str1;

            // Each pass replaces the current block, so the text shrinks and the next match
            // searches what is left. The loop ends once no open and close label pair remains.
            while (m.Success && strLabelDone.IndexOf(str1) == -1)
            {
                // strWechatShare also acts as a flag: once a script has been built, later blocks
                // skip this branch and are removed.
                if (strWechatShare.Length == 0 && aldaRaWechatApp.CallalorYn.Equals("y") && aldaRaWechatApp.CallalorGjrz.Equals("y") && aldaRaWechatApp.CallalorLx.Equals("1"))
                {
                    // The leftmost open label here is the same one the regex matched, so the first
                    // block in tempHtml equals strOldLabel.
                    int start = CallalorLr.IndexOf("{garlevex:appshare}");
                    string tempHtml = CallalorLr.Substring(start, CallalorLr.Length - start);
                    int end = tempHtml.IndexOf(strEndLabel) + strEndLabel.Length;
                    strRegexStr = tempHtml.Substring(0, end);
                    strRegexStr = strRegexStr.Replace("{garlevex:appshare}", "").Replace(strEndLabel, "");
                    // Parameters look like [appsharetitle:Spring Sale], where group 1 is
                    // "title:Spring Sale" and must start and end with a word character. The dot
                    // does not cross a line break, so two tags on one line come out as a single
                    // match.
                    MatchCollection MC = Regex.Matches(strRegexStr, @"\[appshare(\w+.*\w+)]");
                    string[] LabelSource = { "app:", "title:", "desc:", "image:", "link:" };
                    string[] LabelValue = { "", "", "", "", "" };
                    if (MC.Count > 0)
                    {
                        for (i = 0; i < MC.Count; i++)
                        {
                            string str2 = MC[i].Groups[1].Value;
                            for (int j = 0; j < LabelSource.Length; j++)
                            {
                                // The first matching prefix fills its slot, and a later tag with
                                // the same prefix overwrites it. For "title:Spring Sale",
                                // LabelValue[1] becomes "Spring Sale".
                                if (AldaRaFun.AldaRaGetString(str2, 0, LabelSource[j].Length) == LabelSource[j])
                                {
                                    LabelValue[j] = str2.Remove(0, LabelSource[j].Length);
                                    break;
                                }
                            }
                        }
                        strWechatTitle = LabelValue[1];
                        strWechatDesc = LabelValue[2];
                        strWechatImg = LabelValue[3];
                        strWechatLink = LabelValue[4];
                        // An image under 10 characters after trimming, such as "" or "a.png", is
                        // replaced by the platform logo.
                        if (strWechatImg.Trim().Length < 10)
                        {
                            strWechatImg = Gh.GhCallalorBeltedor.CallalorJym + Gh.GhCallalorBeltedor.CallalorSsMl + Gh.GhCallalorBeltedor.CallalorLogo;
                        }
                        strWechatShare = BeltedorWechatSet.setWechatShare(Gh, strWechatTitle, strWechatDesc, strWechatImg, strWechatLink);
                    }
                    // String.Replace swaps every identical copy of this block, not just the first
                    // one.
                    CallalorLr = CallalorLr.Replace(strOldLabel, strWechatShare);
                }
                else
                {
                    CallalorLr = CallalorLr.Replace(strOldLabel, "");
                }

                str1 = "";
                strRegexStr = "{garlevex:appshare}[\\D|\\d]+" + strEndLabel;
                m = Regex.Match(CallalorLr, strRegexStr);
                str1 = m.ToString();
                if (str1.Length > str1.IndexOf(strEndLabel) + strEndLabel.Length)
                    str1 = str1.Substring(0, str1.IndexOf(strEndLabel) + strEndLabel.Length);
                strOldLabel = str1;
            }
            return CallalorLr;
        }
    }
}
