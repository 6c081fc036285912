/*
 * Runs list-page admin actions on article rows in the CallalorWzLr table, choosing each action
 * from request values. DoAllChoice works on a batch of ticked records. Its "sortnow" action writes
 * new CallalorPl values, "delerecord" removes rows with their attached files and cache, and
 * "moveto" moves rows to another category. NewsListState works on one CallalorId: it flips the y/n
 * flag columns CallalorGd, CallalorTj or CallalorTt, or deletes the record and its files. Both
 * methods call HdhAdminMain.AdminIsDemo before changing data and report through AldaRaFun.FunTsxx
 * with a query string built from CallalorAllCs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TalraRa;
using FennoNor;
using AldaRaSub;
using AldaRa.AppCode.AppStruct;

namespace AldaRa.AppCode.HdhContent
{
    public partial class hdhNews : IhdhNews
    {
        #region 宸ヨ祫缁勪欢锛堢粺涓€鎿嶄綔锛岀Щ鍔ㄣ€佺Щ闄ゅ埌鍏朵粬鐩綍銆侀噸鏂板垎鏋愶級---鏂伴椈鍚嶇О
        /// <summary>
        /// 宸ヨ祫缁勪欢锛堢粺涓€鎿嶄綔锛岀Щ鍔ㄣ€佺Щ闄ゅ埌鍏朵粬鐩綍銆侀噸鏂板垎鏋愶級---鏂伴椈鍚嶇О
        /// </summary>
        /// <param name="CallalorAllCs">CallalorAllCs</param>
        /// <param name="CallalorKenbest">CallalorKenbest</param>
        public string DoAllChoice(string CallalorAllCs, string CallalorKenbest)
        {
            // Nothing is ever appended to str, so the method returns an empty string; all user
            // feedback goes through the FunTsxx and FunHistoryBack calls.
            StringBuilder str = new StringBuilder();
            BeltedorAllCw hdhallcw = new BeltedorAllCw();
            BeltedorAllXm hdhallxm = new BeltedorAllXm();
            // Fdh is given "y" here, before any branch, so the HdhCacheFileDelete(Fdlr, Fdh) calls
            // in "delerecord" see that value.
            HdhAdminMain.AdminIsDemo(); Fdh._setCallalorBeltedorValue("y");
            // Base query string for the result messages; each branch appends "&CallalorLb=..." to
            // it.
            string BeltedorNewsAllValue = "?CallalorAllCs=" + CallalorAllCs;
            // CallalorCount is how many numbered fields CallalorDoRecord1..N the list posted.
            // "delerecord" and "moveto" parse it with Convert.ToInt16, so a value that is not a
            // valid Int16 throws there.
            string CallalorCount = AldaRaFun.AldaRaRequest("CallalorCount");
            string DoChoice = AldaRaFun.AldaRaRequest("DoChoice");
            string sCallalorZlb = AldaRaFun.AldaRaRequest("CallalorZlb");
            string Sqlstr, Sqlstrid = "", Sqlstrtp = "", mkmc = ""; int i = 0;
            string FunCallalorTp = "", RsDlb = "", Jtfilename = "";
            // mkmc is the module key that files in CallalorScLr are filed under (CallalorBm). A
            // CallalorAllCs of "0" uses the fixed key "news"; any other value checks that
            // directory and takes its key from GetMklx.
            if (CallalorAllCs == "0") { string Beltedor = Convert.ToString(hdhallxm.Wgshzx); mkmc = "news"; } else { HdhGetSub.DoDirExists(CallalorAllCs); HdhDataGet.GetDirData(CallalorAllCs); mkmc = HdhDataGet.GetMklx(CallalorAllCs); }
            switch (DoChoice)
            {
                case "sortnow":
                    // PxAddHidn is a comma list of field names. For each name, the id is the text
                    // after its first two characters and the new order is the value posted under
                    // that name. Example: "px12" gives CallalorId 12, with CallalorPl set to the
                    // number posted as px12. A name shorter than two characters makes Remove
                    // throw.
                    string Sqlstrpx = string.Empty; Jtfilename = string.Empty; string PxCount = AldaRaFun.AldaRaRequest("PxAddHidn");
                    if (PxCount.Length > 0)
                    {
                        // A list without a comma holds a single name and goes to the else branch,
                        // which runs the same single update.
                        if (PxCount.IndexOf(",") >= 0)
                        {
                            for (i = 0; i < PxCount.Split(',').Length; i++) { Sqlstrpx = PxCount.Split(',')[i]; Jtfilename = AldaRaFun.AldaRaGetNum(Sqlstrpx.Remove(0, 2)).ToString(); Sqlstrpx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest(Sqlstrpx)).ToString(); Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorPl=" + Sqlstrpx + " where CallalorId=" + Jtfilename; AldaRaData.ExecuteCmd(Sqlstr); }
                        }
                        else { Sqlstrpx = PxCount; Jtfilename = AldaRaFun.AldaRaGetNum(Sqlstrpx.Remove(0, 2)).ToString(); Sqlstrpx = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest(Sqlstrpx)).ToString(); Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorPl=" + Sqlstrpx + " where CallalorId=" + Jtfilename; AldaRaData.ExecuteCmd(Sqlstr); }
                    }
                    break;
                case "delerecord":
                    // Walks CallalorDoRecord1 through CallalorDoRecordN inclusive; fields that
                    // convert to 0 (for example unticked boxes) are skipped by the check below.
                    for (i = 1; i <= Convert.ToInt16(CallalorCount); i++)
                    {
                        int hdhnum = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDoRecord" + i)); Sqlstrid = hdhnum.ToString();
                        if (Sqlstrid != "0")
                        {
                            // Attachments are found by module key and record number, so the same
                            // record number under another module is left alone.
                            Sqlstr = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorBm='" + mkmc + "' And CallalorBh=" + Sqlstrid + " Order By CallalorSj Desc";
                            DataTable Rs_Beltedor = AldaRaData.GetDataTable(Sqlstr);
                            try
                            {
                                foreach (DataRow Rs_Beltedor_Row in Rs_Beltedor.Rows)
                                {
                                    FunCallalorTp = Rs_Beltedor_Row[0].ToString();
                                    // Only paths longer than five characters after trimming are
                                    // deleted, which skips blank or placeholder values.
                                    if (FunCallalorTp.Trim().Length > 5) { HdhGetSub.DoDeleteFile(FunCallalorTp); }
                                }
                                Rs_Beltedor.Dispose();
                            }
                            finally { if (Rs_Beltedor != null) (Rs_Beltedor as IDisposable).Dispose(); }
                            // The attachment rows are deleted only after their files, because the
                            // rows hold the paths needed to find those files.
                            Sqlstr = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBm='" + mkmc + "' And CallalorBh=" + Sqlstrid; AldaRaData.ExecuteCmd(Sqlstr);
                            Sqlstr = "select CallalorTp,CallalorSj from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Sqlstrid;
                            FunCallalorTp = AldaRaData.GetFieldValue(Sqlstr, "CallalorTp"); if (FunCallalorTp.Trim().Length > 5) { HdhGetSub.DoDeleteFile(FunCallalorTp); }
                            Jtfilename = BeltedorGetFun.BeltedorGetJtFileName(FunCallalorTp); HdhGetSub.DoDeleteFile(Jtfilename);
                            Sqlstr = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Sqlstrid; AldaRaData.ExecuteCmd(Sqlstr);
                            // Fdlr gets this record's id so the cache delete targets the record
                            // that was just removed.
                            Fdlr.CallalorId = Sqlstrid; HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                        }
                    }
                    break;
                case "moveto":
                    // The input is either "top|sub" or just "top". Example: "3|7" gives
                    // FunCallalorTp "3" and RsDlb "7", and requires a CallalorWzLb row 7 whose
                    // CallalorDlb is 3. Plain "3" sets RsDlb to "0" and requires a CallalorWzlm
                    // row 3 whose CallalorMs equals mkmc.
                    string FunTbSels = AldaRaFun.AldaRaRequest("CallalorMoveToInput");
                    if (FunTbSels.IndexOf("|") >= 0)
                    {
                        FunCallalorTp = AldaRaFun.AldaRaGetNum(FunTbSels.Split('|')[0]).ToString();
                        RsDlb = AldaRaFun.AldaRaGetNum(FunTbSels.Split('|')[1]).ToString();
                        Sqlstr = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + RsDlb + " And CallalorDlb=" + FunCallalorTp;
                    }
                    else { FunCallalorTp = AldaRaFun.AldaRaGetNum(FunTbSels).ToString(); RsDlb = "0"; Sqlstr = "select Count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + FunCallalorTp + " And CallalorMs='" + mkmc + "'"; }
                    // A target that fails the count check is answered with the Error_Jlbcz message
                    // through FunHistoryBack.
                    if (AldaRaData.CountCmd(Sqlstr) == 0) { AldaRaFun.FunHistoryBack(hdhallcw.Error_Jlbcz); }
                    Sqlstr = "select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=" + FunCallalorTp;
                    // The target's CallalorLb is copied into CallalorLmh of every moved row.
                    string RsMClb = AldaRaData.GetFieldValue(Sqlstr, "CallalorLb");
                    for (i = 1; i <= Convert.ToInt16(CallalorCount); i++)
                    {
                        Sqlstrid = AldaRaFun.AldaRaRequest("CallalorDoRecord" + i);
                        // Here ids are kept only if AldaRaIsNum accepts them, instead of being
                        // converted with AldaRaGetNum.
                        if (AldaRaFun.AldaRaIsNum(Sqlstrid))
                        {
                            // Sets sub-category, CallalorLmh and top category together;
                            // AllVar.DVarSpace and AllVar.DVarKg are joined into the statement
                            // text as they stand.
                            Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr set CallalorLb=" + RsDlb + AllVar.DVarSpace + ",CallalorLmh='" + RsMClb + "',CallalorDlb=" + FunCallalorTp + AllVar.DVarKg + "where CallalorId=" + Sqlstrid; AldaRaData.ExecuteCmd(Sqlstr);
                        }
                    }
                    // The result link points at the target category. Example: CallalorAllCs "2",
                    // target "3" and RsDlb "7" turn "?CallalorAllCs=2&CallalorLb=7" into
                    // "?CallalorAllCs=3&CallalorLb=7". The trailing "&" in the match is present
                    // because "&CallalorLb=" is always appended first.
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, (BeltedorNewsAllValue + "&CallalorLb=" + RsDlb).Replace("CallalorAllCs=" + CallalorAllCs + "&", "CallalorAllCs=" + FunCallalorTp + "&")); break;
                // Any other DoChoice value is answered with the Error_Czcwqxzyczdxx message.
                default: AldaRaFun.FunTsxx(hdhallcw.Error_Czcwqxzyczdxx, BeltedorNewsAllValue + "&CallalorLb=" + sCallalorZlb); break;
            }
            // After the switch a success message is issued with the posted CallalorZlb as the
            // category.
            AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, BeltedorNewsAllValue + "&CallalorLb=" + sCallalorZlb);
            return str.ToString();
        }
        #endregion

        #region 閲嶅橀锛堜繚瀛樸€佸垹闄ゃ€佺Щ鍔ㄣ€佸姞绮椼€佸姞鐘姸鎬侊級---鏂伴椈鍚嶇О
        /// <summary>
        /// 閲嶅橀锛堜繚瀛樸€佸垹闄ゃ€佺Щ鍔ㄣ€佸姞绮椼€佸姞鐘姸鎬侊級---鏂伴椈鍚嶇О
        /// </summary>
        /// <param name="CallalorAllCs">CallalorAllCs</param>
        /// <param name="CallalorKenbest">CallalorKenbest</param>
        public string NewsListState(string CallalorAllCs, string CallalorKenbest)
        {
            // As in DoAllChoice, str stays empty and feedback goes through FunTsxx.
            StringBuilder str = new StringBuilder();
            BeltedorAllCw hdhallcw = new BeltedorAllCw(); BeltedorAllXm hdhallxm = new BeltedorAllXm();
            string Sqlstr = "", Sqlstrid = "", FunCallalorTp = "", Jtfilename = ""; string BeltedorNewsAllValue = "?CallalorAllCs=" + CallalorAllCs;
            HdhAdminMain.AdminIsDemo();
            // CallalorType picks the action; there is no default branch, so an unknown value
            // changes nothing and returns an empty string.
            string CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
            switch (CallalorType)
            {
                case "gdcz":
                    // "gdcz", "tjcz" and "ttcz" share one pattern: confirm the row exists, read
                    // one flag, and write its opposite. Only "y" becomes "n"; any other stored
                    // value, including empty, becomes "y".
                    HdhAdminMain.AdminIsDemo(); int BeltedorNum = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")); Sqlstrid = BeltedorNum.ToString();
                    Sqlstr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Sqlstrid;
                    if (AldaRaData.CountCmd(Sqlstr) > 0)
                    {
                        Sqlstr = "select CallalorGd from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Sqlstrid;
                        FunCallalorTp = AldaRaData.GetFieldValue(Sqlstr, "CallalorGd");
                        if (FunCallalorTp == "y") { Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr  Set CallalorGd='n' where CallalorId=" + Sqlstrid; }
                        else { Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr  Set CallalorGd='y' where CallalorId=" + Sqlstrid; }
                        AldaRaData.ExecuteCmd(Sqlstr);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, BeltedorNewsAllValue);
                    break;
                case "tjcz":
                    HdhAdminMain.AdminIsDemo(); int BeltedorNumtj = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")); Sqlstrid = BeltedorNumtj.ToString();
                    Sqlstr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Sqlstrid;
                    if (AldaRaData.CountCmd(Sqlstr) > 0)
                    {
                        Sqlstr = "select CallalorTj from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Sqlstrid;
                        FunCallalorTp = AldaRaData.GetFieldValue(Sqlstr, "CallalorTj");
                        if (FunCallalorTp == "y") { Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr  Set CallalorTj='n' where CallalorId=" + Sqlstrid; }
                        else { Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr  Set CallalorTj='y' where CallalorId=" + Sqlstrid; }
                        AldaRaData.ExecuteCmd(Sqlstr);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, BeltedorNewsAllValue);
                    break;
                case "ttcz":
                    HdhAdminMain.AdminIsDemo(); int BeltedorNumtt = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")); Sqlstrid = BeltedorNumtt.ToString();
                    Sqlstr = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Sqlstrid;
                    if (AldaRaData.CountCmd(Sqlstr) > 0)
                    {
                        Sqlstr = "select CallalorTt from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Sqlstrid;
                        FunCallalorTp = AldaRaData.GetFieldValue(Sqlstr, "CallalorTt");
                        if (FunCallalorTp == "y") { Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr  Set CallalorTt='n' where CallalorId=" + Sqlstrid; }
                        else { Sqlstr = "update " + AllVar.SjkQz() + "CallalorWzLr  Set CallalorTt='y' where CallalorId=" + Sqlstrid; }
                        AldaRaData.ExecuteCmd(Sqlstr);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, BeltedorNewsAllValue); break;
                case "scwz"://鍒犻櫎鏂伴椈缁嗙珷淇℃伅鍙婂浘鐗囩瓑
                    HdhAdminMain.AdminIsDemo(); int BeltedorXxId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")); Sqlstrid = BeltedorXxId.ToString();
                    // The record is loaded into Fdlr by id, and its CallalorId read back must
                    // convert to a positive number before anything is deleted.
                    Fdlr.setFieldCallalorWzlr(Sqlstrid); int intNum = AldaRaFun.AldaRaGetNum(Fdlr.CallalorId);
                    if (intNum > 0)
                    {
                        Fdh._setCallalorBeltedorValue("y");HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                        // The derived file name is computed from Fdlr.CallalorId, and the image
                        // (CallalorTp) and CallalorSp files are removed without a length check.
                        Jtfilename = BeltedorGetFun.BeltedorGetJtFileName(Fdlr.CallalorId); HdhGetSub.DoDeleteFile(Jtfilename);
                        HdhGetSub.DoDeleteFile(Fdlr.CallalorTp); HdhGetSub.DoDeleteFile(Fdlr.CallalorSp);
                        // The module key comes from the record's CallalorDlb, so its attachments
                        // are matched under the same CallalorBm they were filed with.
                        string mkmc = HdhDataGet.GetMklx(Fdlr.CallalorDlb);
                        Sqlstr = "select CallalorWj from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + Fdlr.CallalorId + " And CallalorBm='" + mkmc + "'";
                        DataTable Rs_Beltedor = AldaRaData.GetDataTable(Sqlstr);
                        try
                        {
                            foreach (DataRow Rs_Beltedor_Row in Rs_Beltedor.Rows)
                            {
                                FunCallalorTp = Rs_Beltedor_Row[0].ToString();
                                HdhGetSub.DoDeleteFile(FunCallalorTp);
                            }
                            Rs_Beltedor.Dispose();
                        }
                        finally { if (Rs_Beltedor != null) (Rs_Beltedor as IDisposable).Dispose(); }
                        Sqlstr = "delete from " + AllVar.SjkQz() + "CallalorScLr where CallalorBh=" + Fdlr.CallalorId + " And CallalorBm='" + mkmc + "'"; AldaRaData.ExecuteCmd(Sqlstr);
                        // The article row is deleted last, after its files and attachment rows.
                        Sqlstr = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + Fdlr.CallalorId; AldaRaData.ExecuteCmd(Sqlstr); HdhGetSub.HdhCacheFileDelete(Fdlr, Fdh);
                    }
                    AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, BeltedorNewsAllValue);
                    break;
            }
            return str.ToString();
        }
        #endregion

    }
}
