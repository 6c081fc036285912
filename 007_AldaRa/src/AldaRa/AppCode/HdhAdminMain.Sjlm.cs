/*
 * Builds the back-office page for the sub-sections under one section, after first carrying out any
 * action the request names. The CallalorType value picks one of six switch branches: clear an
 * image, save (insert or update), delete, move up, move down or renumber. Each branch writes
 * CallalorWzLb, and delete can also remove CallalorWzLr records and static files. Every branch
 * then passes a message and a return address to FunTsxx. The page is then built as one HTML
 * string: a header row, a blank add form, and one edit form plus an image row for each listed
 * sub-section. All forms post back with CallalorType=add, and links reuse the session's AdminHref
 * as their base address.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using FennoNor;
using TalraRa;
using AldaRaSub;
using System.Data;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace AldaRa.AppCode
{
    /// <summary>
    /// 后台程序
    /// </summary>
    public partial class HdhAdminMain
    {
        /// <summary>
        /// 子栏目功能模块
        /// </summary>
        /// <param name="CallalorAllCs">当前栏目</param>
        /// <param name="CallalorDalvobex">当前类型</param>
        /// <returns></returns>
        public string BeltedorSjlm(string CallalorAllCs, string CallalorDalvobex)
        {
            // The section id goes through AldaRaGetNum and back to text, so every SQL statement
            // below that concatenates CallalorAllCs gets the numeric form of the argument, not the
            // raw string.
            CallalorAllCs = AldaRaFun.AldaRaGetNum(CallalorAllCs).ToString();
            string mrdata = "", idno = "", donformlm = "", donfordzys = "", mclm = "子栏目名称", donforpcmb = "", donforsjmb = "", mysql, xgzd;
            string donforseobt = "", donforseogjc = "", donforseoms = "", CallalorLmdz = "", CallalorFbt = "", CallalorLmms = "";
            string fermc, ferbj, fernr;
            // CallalorYn comes from the posted YesNo select. A numeric result of 0 is replaced by
            // 1, so the add branch never writes 0 into CallalorYn. The list loop later reuses this
            // variable for each row's stored value.
            string DonforyNs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorYn")).ToString();
            if (DonforyNs == "0")
            {
                DonforyNs = "1";
            }

            // Beltedor_AllXm supplies column captions (Mlm, Seobt, Seogjc, Seoms, Gl) for the
            // header, and Beltedor_Allcw supplies the error texts passed to FunHistoryBack.
            BeltedorSetXm Beltedor_AllXm = new BeltedorSetXm();
            BeltedorAllCw Beltedor_Allcw = new BeltedorAllCw();
            // Reads the parent section's PC and mobile template names and its mode. The mode is
            // kept in donfordzys and passed to the image picker links as CallalorFromLx.
            mysql = "select CallalorPcZmb,CallalorSjZmb,CallalorMs From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorAllCs;
            // These two template names become the preselected options in the blank add row's
            // template selects, unless the add branch replaces them with posted values. The same
            // query text is passed for all three reads.
            donforpcmb = FennoNor.AldaRaData.GetFieldValue(mysql, "CallalorPcZmb");
            donforsjmb = FennoNor.AldaRaData.GetFieldValue(mysql, "CallalorSjZmb");
            donfordzys = AldaRaData.GetFieldValue(mysql, "CallalorMs");

            // CallalorType chooses the action handled in the switch below. Any other value, or
            // none, goes straight to building the page.
            string mydotype = AldaRaFun.AldaRaRequest("CallalorType");
            // The parent's mode picks the caption of the name column. A section in mode recruit
            // shows 部门名称, and any other mode shows 子栏目名称.
            mysql = "select CallalorMs From " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId=" + CallalorAllCs;
            string CallalorMsLm = FennoNor.AldaRaData.GetFieldValue(mysql, "CallalorMs");
            switch (CallalorMsLm)
            {
                case "recruit":
                    mclm = "部门名称";
                    break;
                default:
                    mclm = "子栏目名称";
                    break;
            }

            // Every call appends HdhVarZblm=lb to the session's AdminHref before the switch. That
            // stored address is the return target most branches give FunTsxx. It is also the base
            // of the renumber, delete and move links built below.
            HttpContext.Current.Session[AllVar.AdminHref] = HttpContext.Current.Session[AllVar.AdminHref] + "&" + AllVar.HdhVarZblm + "=lb";
            switch (mydotype)
            {
                case "deltp":
                    {
                        // LmtId names the sub-section row whose image column is cleared. It is
                        // reduced to its number before it enters the WHERE clause.
                        fermc = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("LmtId")).ToString();
                        // The column name is built from the request, so non-word characters are
                        // stripped first. The links below send one, two or bnt, which gives
                        // CallalorLmtone, CallalorLmttwo or CallalorLmtbnt.
                        ferbj = "CallalorLmt" + Regex.Replace(AldaRaFun.AldaRaRequest("CallalorLx").Trim(), "\\W", "");
                        // The column is set to an empty string, which the list below shows as 未设置
                        // with no img tag.
                        mysql = "update " + AllVar.SjkQz() + "CallalorWzLb set " + ferbj + "='' where CallalorId=" + fermc;
                        AldaRaData.ExecuteCmd(mysql);
                        // This branch builds its return address from the section id and
                        // CallalorDalvobex=lb, not from the stored AdminHref.
                        AldaRaFun.FunTsxx("图片清除成功！", "?CallalorAllCs=" + CallalorAllCs + "&CallalorDalvobex=lb");
                        break;
                    }
                // ============================================================
                // 添加子栏目
                // ============================================================
                case "add":
                    {
                        // One form posts both creates and edits. CallalorId 0 (the blank row)
                        // inserts, and any positive id (an existing row's form) updates that row.
                        AdminIsDemo();
                        // The hidden CallalorId is read into adminid as a number (0 from the blank
                        // row). idno is then reused to hold the posted name.
                        idno = AldaRaFun.AldaRaRequest("CallalorId");
                        websafe.OutFeiFa(idno);
                        int adminid = AldaRaFun.AldaRaGetNum(idno);
                        idno = AldaRaFun.AldaRaRequest("CallalorMc");
                        donforpcmb = AldaRaFun.AldaRaRequest("CallalorPcmb");
                        donforsjmb = AldaRaFun.AldaRaRequest("CallalorSjMb");
                        // The posted name is passed to SubEmptyBack together with the message that
                        // the sub-section name must not be empty.
                        HdhGetSub.SubEmptyBack(idno, "子栏目名称不能为空！");
                        donforseobt = AldaRaFun.AldaRaRequest("CallalorSeoBt");
                        donforseogjc = AldaRaFun.AldaRaRequest("CallalorSeoGjc");
                        donforseoms = AldaRaFun.AldaRaRequest("CallalorSeoMs");
                        // Folder name, link URL, subtitle and description are read through
                        // AldaRaRequestSubStr with the limits 100, 150, 50 and 200.
                        donformlm = AldaRaFun.AldaRaRequestSubStr("CallalorMlm", 100);
                        CallalorLmdz = AldaRaFun.AldaRaRequestSubStr("CallalorUrl", 150);
                        CallalorFbt = AldaRaFun.AldaRaRequestSubStr("CallalorFbt", 50);
                        CallalorLmms = AldaRaFun.AldaRaRequestSubStr("CallalorLmms", 200);
                        // When no folder name is posted, one is derived from the name by
                        // AldaRaSpell.ChsString2Spell. Every DVarKg in the result is replaced by
                        // DVarNoThing.
                        if (string.IsNullOrEmpty(donformlm))
                        {
                            donformlm = AldaRaSpell.ChsString2Spell(idno).Replace(AllVar.DVarKg, AllVar.DVarNoThing);
                        }
                        if (adminid > 0)
                        {
                            // Before an update, the id must match an existing row. A count of 0
                            // leads to FunHistoryBack with Error_Czcw.
                            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + adminid) == 0)
                            {
                                AldaRaFun.FunHistoryBack(Beltedor_Allcw.Error_Czcw);
                            }
                            mysql = "select CallalorMlm from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + adminid;
                            AldaRaData.GetFieldValue(mysql, "CallalorMlm");
                            // CallalorDlb is set to the current section on every save, so editing
                            // a row from another section's page moves it under this section.
                            mysql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorYn='" + DonforyNs
                                + "',CallalorMc='" + SqlText(idno)
                                + "',CallalorPcmb='" + SqlText(donforpcmb)
                                + "',CallalorSjmb='" + SqlText(donforsjmb)
                                + "',CallalorSeoBt='" + SqlText(donforseobt)
                                + "',CallalorSeoGjc='" + SqlText(donforseogjc)
                                + "',CallalorSeoMs='" + SqlText(donforseoms)
                                + "',CallalorMlm='" + SqlText(donformlm)
                                + "',CallalorUrl='" + SqlText(CallalorLmdz)
                                + "',CallalorFbt='" + SqlText(CallalorFbt)
                                + "',CallalorLmms='" + SqlText(CallalorLmms)
                                + "',CallalorDlb=" + CallalorAllCs
                                + "  where CallalorId=" + adminid;
                        }
                        else
                        {
                            // The duplicate-name check runs only for inserts and only within this
                            // section. The same name under another section is not counted, and
                            // neither is an edit that renames a row.
                            if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorMc='" + SqlText(idno) + "' And CallalorDlb= " + CallalorAllCs) > 0)
                            {
                                AldaRaFun.FunHistoryBack(BeltedorSetTs.Tsxx_Sjyjcz);
                            }
                            // Picks the order value for a new row. If any row in the whole table
                            // has CallalorPl of 0 or more, the new row gets this section's largest
                            // CallalorPl plus one; otherwise it gets 0. Example: this section
                            // holds 1, 2 and 5, so the new row gets 6.
                            mysql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLb where CallalorPl>=0";
                            if (AldaRaData.CountCmd(mysql) > 0)
                            {
                                mysql = "select top 1 CallalorPl from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorPl>=0 and CallalorDlb=" + CallalorAllCs + " order by CallalorPl Desc";
                                fernr = Convert.ToString(AldaRaFun.AldaRaGetNum(FennoNor.AldaRaData.GetFieldValue(mysql, "CallalorPl")) + 1);
                            }
                            else
                            {
                                fernr = "0";
                            }
                            // CallalorDlb is set to the current section. The text fields go
                            // through SqlText because each one sits inside a quoted SQL literal.
                            mysql = "insert into " + AllVar.SjkQz() + "CallalorWzLb (CallalorMc,CallalorPl,CallalorDlb,CallalorPcmb,CallalorSjmb,CallalorSeoBt,CallalorSeoGjc,CallalorSeoMs,CallalorMlm,CallalorUrl,CallalorYn,CallalorFbt,CallalorLmms)"
                                + " values('" + SqlText(idno) + "'," + fernr + "," + CallalorAllCs + ",'" + SqlText(donforpcmb) + "','" + SqlText(donforsjmb) + "','" + SqlText(donforseobt) + "','" + SqlText(donforseogjc) + "','" + SqlText(donforseoms) + "','" + SqlText(donformlm) + "','" + SqlText(CallalorLmdz) + "','" + DonforyNs + "','" + SqlText(CallalorFbt) + "','" + SqlText(CallalorLmms) + "')";
                        }
                        // mysql now holds either the update or the insert built above. After it
                        // runs, the success message goes to FunTsxx with the stored AdminHref as
                        // the return address.
                        AldaRaData.ExecuteCmd(mysql);
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                        break;
                    }
                // ============================================================
                // 删除子栏目
                // ============================================================
                case "del":
                    {
                        // The id is reduced to its number and written back into idno, because idno
                        // is concatenated into most queries in this branch.
                        AdminIsDemo();
                        idno = AldaRaFun.AldaRaRequest("CallalorId");
                        websafe.OutFeiFa(idno);
                        int adminid = AldaRaFun.AldaRaGetNum(idno);
                        idno = adminid.ToString();
                        // Deletion depends on the parent section's mode, found through the row's
                        // CallalorDlb. In mode form, the row's content records in CallalorWzLr are
                        // removed along with it. In any other mode, existing content records under
                        // the row lead to FunHistoryBack with Error_Qxscclmxzl.
                        mysql = "select CallalorMs from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId in (select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + idno + ")";
                        fermc = AldaRaData.GetFieldValue(mysql, "CallalorMs");
                        switch (fermc)
                        {
                            case "form":
                                mysql = "delete from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + idno;
                                AldaRaData.ExecuteCmd(mysql);
                                break;
                            default:
                                if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorLb=" + adminid) > 0)
                                {
                                    AldaRaFun.FunHistoryBack(Beltedor_Allcw.Error_Qxscclmxzl);
                                }
                                break;
                        }
                        // Reads the parent section's own id and its CallalorLb, which serves as
                        // the grandparent id in the file name built next.
                        mysql = "select CallalorId,CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm Where CallalorId in (select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + idno + ")";
                        // Static file name for the sub-section page: "Dyj" plus the grandparent
                        // id, "Dej" plus the parent id, and "Dsj" plus this id. The parts are
                        // joined by BeltedorZfjFxg and followed by BeltedorZwjm; BeltedorKzm is added
                        // when the file is deleted.
                        fermc = "Dyj" + AldaRaData.GetFieldValue(mysql, "CallalorLb") + AllVar.BeltedorZfjFxg + "Dej" + AldaRaData.GetFieldValue(mysql, "CallalorId") + AllVar.BeltedorZfjFxg + "Dsj" + idno + AllVar.BeltedorZfjFxg + AllVar.BeltedorZwjm;
                        HdhGetSub.DoDeleteFile(fermc + AllVar.BeltedorKzm);
                        // The second static path is built from folder names, inner to outer. First
                        // this row's folder plus BeltedorZwjm, then the parent section's folder,
                        // then the grandparent's folder in front.
                        mysql = "select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + idno;
                        ferbj = AldaRaData.GetFieldValue(mysql, "CallalorMlm") + AllVar.BeltedorZfjFxg + AllVar.BeltedorZwjm;
                        mysql = "select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLm Where CallalorId in (select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + idno + ")";
                        ferbj = AldaRaData.GetFieldValue(mysql, "CallalorMlm") + AllVar.BeltedorZfjFxg + ferbj;
                        mysql = "select CallalorMlm from " + AllVar.SjkQz() + "CallalorWzLm Where CallalorId in (select CallalorLb from " + AllVar.SjkQz() + "CallalorWzLm Where CallalorId in (select CallalorDlb from " + AllVar.SjkQz() + "CallalorWzLb Where CallalorId=" + idno + "))";
                        ferbj = FennoNor.AldaRaData.GetFieldValue(mysql, "CallalorMlm") + AllVar.BeltedorZfjFxg + ferbj;
                        HdhGetSub.DoDeleteFile(ferbj + AllVar.BeltedorKzm);
                        string fid, fnum, fcount;
                        // Selects the row being deleted by its id. Its PC template file is then
                        // read to decide whether numbered page files for the sub-section also
                        // exist.
                        using (DataTable dt = AldaRaData.GetDataTable("select CallalorId,CallalorMc,CallalorPcMb from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + adminid + " order by CallalorPl Asc"))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                fid = dr[0].ToString();
                                string fmc = dr[1].ToString();
                                // The template path is the session's SysDirSave value, then
                                // SysPcmbMl, then the row's CallalorPcMb file name.
                                string fmb = AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + AldaRaFun.FunGetSesVal(AllVar.SysPcmbMl) + dr[2].ToString();
                                string fynr = AldaRaGetSub.GetFileContent(fmb);
                                // Only templates with a "garlevex:content" tag, whose match also
                                // contains "pageno", are treated as paged. For any other template
                                // only the two base files above are deleted.
                                if (fynr.IndexOf("garlevex:content") > 0)
                                {
                                    // The greedy pattern takes everything from {garlevex:content
                                    // to the last closing brace on that line. The following checks
                                    // look only inside that match.
                                    string reg = @"{garlevex:content(.*)}";
                                    Match tujik = Regex.Match(fynr, reg);
                                    fynr = tujik.ToString();
                                    if (fynr.IndexOf("pageno") > 0)
                                    {
                                        // The num= value gives the page size, and the page count
                                        // is (records - 1) / size + 1 in integer division.
                                        // Example: 25 records with num=10 give 24 / 10 + 1 = 3.
                                        // With 0 records, -1 / 10 is 0, so the count is 1.
                                        fnum = AldaRaFun.AldaRaGetNum(Regex.Match(fynr, "num=(\\w+)\\W+").ToString().Replace("num=", "")).ToString();
                                        fcount = AldaRaFun.AldaRaGetNum(AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.SjkQz() + "CallalorWzlr where CallalorLb=" + fid)).ToString();
                                        fcount = ((AldaRaFun.AldaRaGetNum(fcount) - 1) / AldaRaFun.AldaRaGetNum(fnum) + 1).ToString();
                                        if (AldaRaFun.AldaRaGetNum(fcount) > 1)
                                        {
                                            // Page 1 has no number and went with the two base
                                            // files above, so the loop starts at 2. Each page
                                            // number is added to both file names before the
                                            // extension.
                                            for (int i = 2; i <= AldaRaFun.AldaRaGetNum(fcount); i++)
                                            {
                                                HdhGetSub.DoDeleteFile(fermc + i + AllVar.BeltedorKzm);
                                                HdhGetSub.DoDeleteFile(ferbj + i + AllVar.BeltedorKzm);
                                            }
                                        }
                                    }
                                    fnum = "0";
                                    fcount = "0";
                                    fid = "0";
                                }
                            }
                        }
                        // The row is deleted last because the parent, grandparent and folder
                        // lookups above all reach it through subqueries on its CallalorId.
                        mysql = "delete from " + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + adminid
                            ;
                        AldaRaData.ExecuteCmd(mysql);
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                        break;
                    }
                // ============================================================
                // 排序上移
                // ============================================================
                case "upp":
                    {
                        idno = AldaRaFun.AldaRaRequest("CallalorId");
                        websafe.OutFeiFa(idno);
                        int adminid = AldaRaFun.AldaRaGetNum(idno);
                        // Move up works only on an existing id. An unknown id leads to
                        // FunHistoryBack with Error_Czcw.
                        if (AldaRaData.CountCmd("select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + adminid) == 0)
                        {
                            AldaRaFun.FunHistoryBack(Beltedor_Allcw.Error_Czcw);
                        }
                        mysql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + adminid;
                        idno = AldaRaData.GetFieldValue(mysql, "CallalorPl");
                        // The neighbour is the row of this section with the next smaller
                        // CallalorPl, and the two rows swap values. Example: rows at 3 and 5;
                        // moving the 5 up gives it 3 and the other row 5. If nothing is smaller,
                        // nothing changes. A row with the same value is never chosen, because the
                        // test is strictly less than.
                        mysql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs + " and  CallalorPl<" + idno;
                        if (AldaRaData.CountCmd(mysql) > 0)
                        {
                            mysql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs + " and  CallalorPl<" + idno + "  order by CallalorPl desc";
                            fermc = AldaRaData.GetFieldValue(mysql, "CallalorId");
                            ferbj = AldaRaData.GetFieldValue(mysql, "CallalorPl");
                            // The first update gives this row the neighbour's value. The second
                            // gives the neighbour this row's old value, still held in idno.
                            mysql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + ferbj + " Where CallalorId=" + adminid;
                            AldaRaData.ExecuteCmd(mysql);
                            mysql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + idno + " Where CallalorId=" + fermc;
                            AldaRaData.ExecuteCmd(mysql);
                        }
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                        break;
                    }
                // ============================================================
                // 排序下移
                // ============================================================
                case "dnn":
                    {
                        idno = AldaRaFun.AldaRaRequest("CallalorId");
                        websafe.OutFeiFa(idno);
                        int adminid = AldaRaFun.AldaRaGetNum(idno);
                        mysql = "select count(CallalorId) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + adminid;
                        if (AldaRaData.CountCmd(mysql) == 0)
                        {
                            AldaRaFun.FunHistoryBack(Beltedor_Allcw.Error_Czcw);
                        }
                        mysql = "select CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorId=" + adminid;
                        idno = AldaRaData.GetFieldValue(mysql, "CallalorPl");
                        // Mirrors the move-up branch: the neighbour has the next larger
                        // CallalorPl, found in ascending order. The line break inside the SQL text
                        // only adds whitespace.
                        mysql = "select count(CallalorPl) from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs + " and  CallalorPl>\n"
                            + idno;
                        if (AldaRaData.CountCmd(mysql) > 0)
                        {
                            mysql = "select Top 1 CallalorId,CallalorPl from " + AllVar.DVarSpace + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs + " and  CallalorPl>\n"
                                + idno + "  order by CallalorPl Asc";
                            fermc = AldaRaData.GetFieldValue(mysql, "CallalorId");
                            ferbj = AldaRaData.GetFieldValue(mysql, "CallalorPl");
                            mysql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + ferbj + " Where CallalorId=" + adminid;
                            AldaRaData.ExecuteCmd(mysql);
                            // The swap runs in the same order as in move up, with idno holding
                            // this row's old value.
                            mysql = "update " + AllVar.SjkQz() + "CallalorWzLb Set CallalorPl=" + idno + " Where CallalorId=" + fermc;
                            AldaRaData.ExecuteCmd(mysql);
                        }
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                        break;
                    }
                // ============================================================
                // 重新排序
                // ============================================================
                case "setord":
                    {
                        // Renumbers every row of this section to 1, 2, 3 and so on, in its current
                        // CallalorPl order. Example: 0, 4, 4, 9 become 1, 2, 3, 4 in the order the
                        // query returns them. After this each row has a distinct value that the
                        // move branches can step through.
                        int i = 1;
                        mysql = "select CallalorId from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs + " order by CallalorPl asc";
                        using (DataTable dt = AldaRaData.GetDataTable(mysql))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                idno = dr["CallalorId"].ToString();
                                mysql = "update " + AllVar.SjkQz() + "CallalorWzLb set CallalorPl=" + i + " where CallalorId=" + idno;
                                AldaRaData.ExecuteCmd(mysql);
                                i++;
                            }
                        }
                        // Like the other branches, it ends by handing the success text and the
                        // stored AdminHref to FunTsxx.
                        AldaRaFun.FunTsxx(BeltedorSetTs.Tsxx_Czcg, AldaRaFun.FunGetSesVal(AllVar.AdminHref));
                        break;
                    }
            }
            // The renumber link asks for confirmation in the browser, then reloads the stored
            // return address with CallalorType=setord.
            mrdata += HdhStruct.AdminRightTop("子栏目名称管理与维护  <a href='" + AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=setord' class='anoneblue' onclick=\"checkclick('确定重新排列？');\">重新排列</a>");
            mrdata += HdhStruct.AdminRightL();
            // Each header column has a matching cell in the add row and in every listed row, shown
            // under the same conditions. Those conditions must change together, or the cells shift
            // under the wrong captions.
            mrdata += "<table class=\"lb\" cellspacing=\"0\">\n";
            mrdata += "<form action=\"?action=ok\" method=\"post\">\n";
            mrdata += "<tr class='bjsls'>";
            mrdata += "<td width=\"10\"></td>"; 
            mrdata += "<td width=\"80\"><b class='white'>编号</a></td>\n";
            mrdata += "<td width=\"80\"><b class='white'>" + mclm + "</a></td>\n";
            mrdata += "<td width=\"80\"><b class='white'>副标题</a></td>\n";
            mrdata += "<td width=\"80\"><b class='white'>栏目描述</a></td>\n";
            // The folder name column appears only when the donforsitehtml setting is on.
            if (HdhDataGet.GetCsYn("donforsitehtml"))
            {
                mrdata += "<td width=\"10\"></td><td width=\"100\"><b class='white'>" + Beltedor_AllXm.Mlm + "</a></td>\n";
            }
            // A template column needs a non-zero template set id in the session, and either
            // donforpagetemp on or FunTopQxOk true. The mobile column also needs donformobilesite.
            if (AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.SysPcmbId)) != 0)
            {
                if (HdhDataGet.GetCsYn("donforpagetemp") || BeltedorGetFun.FunTopQxOk())
                {
                    mrdata += "<td width=100><b class='white'>PC模板:</b></td>";
                }
            }
            if (AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.SysSjmbId)) != 0 && HdhDataGet.GetCsYn("donformobilesite"))
            {
                if (HdhDataGet.GetCsYn("donforpagetemp") || BeltedorGetFun.FunTopQxOk())
                {
                    mrdata += "<td width=100><b class='white'>手机模板:</b></td>";
                }
            }
            // The SEO, link, open and manage columns are always shown.
            mrdata += "<td width=80><b class='white'>" + Beltedor_AllXm.Seobt + "</a></td>\n";
            mrdata += "<td width=80><b class='white'>" + Beltedor_AllXm.Seogjc + "</a></td>\n";
            mrdata += "<td width=80><b class='white'>" + Beltedor_AllXm.Seoms + "</a></td>\n";
            mrdata += "<td width=80><b class='white'>链接URL</a></td>\n";
            mrdata += "<td width=50><b class='white'>开放</a></td>\n";
            mrdata += "<td><b class='white'>" + Beltedor_AllXm.Gl + "</a></td>\n";
            mrdata += "</tr>";
            mrdata += "<tr>\n";
            //代码开始
            mrdata += "<td width=\"10\"></td>"; 
            mrdata += "<td ><b class='white'>新增栏目：</a></td>\n";
            // Blank row for adding. It posts CallalorType=add with CallalorId 0, so the insert
            // path runs.
            mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorMc", "", "text\" style=\"width:80px;", "", "") + "</td>\n";
            // Subtitle and description are filled from CallalorFbt and CallalorLmms, unlike the
            // other fields. Those values are still empty unless the add branch read them from the
            // request.
            mrdata += "<td>" + HdhStruct.BtnSubList("CallalorFbt", CallalorFbt, "text\" style=\"width:80px;", "", "") + "</td>\n";
            mrdata += "<td>" + HdhStruct.BtnSubList("CallalorLmms", CallalorLmms, "text\" style=\"width:80px;", "", "") + "</td>\n";
            if (HdhDataGet.GetCsYn("donforsitehtml"))
            {
                mrdata += "<td width=\"10\"></td><td>\n" + HdhStruct.BtnSubList("CallalorMlm", "", "text\" style=\"width:80px;", "", "") + "</td>\n";
            }
            else
            {
                // When a column is hidden, its field is still posted as a hidden input, so the add
                // handler receives every value either way.
                mrdata += HdhStruct.BtnSubHide("CallalorMlm", "");
            }
            if (AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.SysPcmbId)) != 0)
            {
                if (HdhDataGet.GetCsYn("donforpagetemp") || BeltedorGetFun.FunTopQxOk())
                {
                    // Options come from CallalorXtmb for the session's PC template set, leaving
                    // out files that end in css or start with an underscore. The option value is
                    // the file name, and the option text is CallalorMbm.
                    mrdata += "<td><select size=\"1\" name=\"CallalorPcMb\" style='width:100px;'>\n";
                    mrdata += "<option value=\"0\">--请选择--</option>\n";
                    mysql = "select CallalorMbm,CallalorWj From " + AllVar.SjkQz() + "CallalorXtmb Where right(CallalorWj,3)<>'css' And left(CallalorWj,1)<>'_' And CallalorLb=" + AldaRaFun.FunGetSesVal(AllVar.SysPcmbId) + " Order By CallalorPl Asc";
                    using (DataTable dt = AldaRaData.GetDataTable(mysql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr[1].ToString() == donforpcmb)
                            {
                                // The file matching donforpcmb is preselected. That is the parent
                                // section's PC template unless the add branch replaced it.
                                mrdata = mrdata + "<option value=\"" + dr[1].ToString() + "\" selected>\n" + dr[0].ToString() + "</option>\n";
                            }
                            else
                            {
                                mrdata = mrdata + "<option value=\"" + dr[1].ToString() + "\">\n" + dr[0].ToString() + "</option>\n";
                            }
                        }
                    }
                    mrdata += "</select></td>\n";
                }
                else
                {
                    mrdata += HdhStruct.BtnSubHide("CallalorPcmb", donforpcmb);
                }
            }
            else
            {
                // With no PC template set in the session, donforpcmb is posted as a hidden field
                // instead.
                mrdata += HdhStruct.BtnSubHide("CallalorPcmb", donforpcmb);
            }
            if (AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.SysSjmbId)) != 0 && HdhDataGet.GetCsYn("donformobilesite"))
            {
                if (HdhDataGet.GetCsYn("donforpagetemp") || BeltedorGetFun.FunTopQxOk())
                {
                    mrdata += "<td><select size=\"1\" name=\"CallalorSjmb\" style='width:100px;'>\n";
                    mrdata += "<option value=\"0\">--请选择--</option>\n";
                    // Same option list as the PC select, drawn from the session's mobile template
                    // set and preselecting donforsjmb.
                    mysql = "select CallalorMbm,CallalorWj From " + AllVar.SjkQz() + "CallalorXtmb Where right(CallalorWj,3)<>'css' And left(CallalorWj,1)<>'_' And CallalorLb=" + AldaRaFun.FunGetSesVal(AllVar.SysSjmbId) + "  Order By CallalorPl Asc";
                    using (DataTable dt = AldaRaData.GetDataTable(mysql))
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr[1].ToString() == donforsjmb)
                            {
                                mrdata = mrdata + "<option value=\"" + dr[1].ToString() + "\" selected>\n" + dr[0].ToString() + "</option>\n";
                            }
                            else
                            {
                                mrdata = mrdata + "<option value=\"" + dr[1].ToString() + "\">\n" + dr[0].ToString() + "</option>\n";
                            }
                        }
                    }
                    mrdata += "</select></td>\n";
                }
                else
                {
                    mrdata += HdhStruct.BtnSubHide("CallalorSjmb", donforsjmb);
                }
            }
            else
            {
                mrdata += HdhStruct.BtnSubHide("CallalorSjmb", donforsjmb);
            }
            // In the add row, the SEO fields and the link URL start empty.
            mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorSeoBt", "", "text\" style=\"width:80px;", "", "") + "</td>\n";
            mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorSeoGjc", "", "text\" style=\"width:80px;", "", "") + "</td>\n";
            mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorSeoMs", "", "text\" style=\"width:80px;", "", "") + "</td>\n";
            mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorUrl", "", "text\" style=\"width:80px;", "", "") + "</td>\n";
            mrdata += "<td>";
            mrdata += "<select size=1 name=\"CallalorYn\" style=\"width:90%;\">";
            // One option per YesNo enum value. The option value is the number the add handler
            // stores as CallalorYn.
            foreach (int iii in Enum.GetValues(typeof(BeltedorMainEnum.YesNo)))
            {
                mrdata += "<option value=\"" + iii + "\">" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), iii) + "</option>";
            }
            mrdata += "</select>";
            mrdata += "</td>";
            mrdata += "<td>";
            // CallalorAllCs keeps the section, and HdhVarZblm carries this call's CallalorDalvobex
            // back with the post.
            mrdata += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", "");
            mrdata += HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs);
            mrdata += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorDalvobex);
            mrdata += HdhStruct.BtnSubHide("CallalorType", "add");
            mrdata += HdhStruct.BtnSubHide("CallalorId", "0");
            mrdata += "</td></tr>\n";
            mrdata += "</form>\n";
            //代码结束
            mysql = "select CallalorId,CallalorMc,CallalorPcmb,CallalorSjmb,CallalorSeoBt,CallalorSeoGjc,CallalorSeoMs,CallalorMlm,CallalorUrl,CallalorYn,CallalorLmtOne\r\n" +
                    "                    ,CallalorLmtTwo,CallalorLmtBnt,CallalorFbt,CallalorLmms from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=" + CallalorAllCs +
                    "   and (CallalorDh is null or CallalorDh = '') Order by CallalorPl Asc";
            using (DataTable dt = AldaRaData.GetDataTable(mysql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The outer variables are overwritten for each row, so every form is filled
                    // from its own row.
                    idno = dr[0].ToString();
                    fermc = dr[1].ToString();
                    donforpcmb = dr[2].ToString();
                    donforsjmb = dr[3].ToString();
                    donforseobt = dr[4].ToString();
                    donforseogjc = dr[5].ToString();
                    donforseoms = dr[6].ToString();
                    donformlm = dr[7].ToString();
                    CallalorLmdz = dr[8].ToString();
                    DonforyNs = dr[9].ToString();
                    string CallalorLmtOne = dr["CallalorLmtOne"].ToString();
                    string CallalorLmtTwo = dr["CallalorLmtTwo"].ToString();
                    string CallalorLmtBnt = dr["CallalorLmtBnt"].ToString();
                    CallalorFbt = dr["CallalorFbt"].ToString();
                    CallalorLmms = dr["CallalorLmms"].ToString();
                    //代码开始
                    mrdata += "<form action=\"?action=ok\" method=\"post\">\n";
                    mrdata += "<tr>\n";
                    mrdata += "<td width=\"10\"></td>"; 
                    mrdata += "<td ><b class='white'>修改：" + idno + "</a></td>\n";
                    mrdata += "<td>" + HdhStruct.BtnSubList("CallalorMc", fermc, "text\" style=\"width:80px;", "", "") + "</td>\n";
                    mrdata += "<td>" + HdhStruct.BtnSubList("CallalorFbt", CallalorFbt, "text\" style=\"width:80px;", "", "") + "</td>\n";
                    mrdata += "<td>" + HdhStruct.BtnSubList("CallalorLmms", CallalorLmms, "text\" style=\"width:80px;", "", "") + "</td>\n";
                    if (HdhDataGet.GetCsYn("donforsitehtml"))
                    {
                        mrdata += "<td width=\"10\"></td><td>" + HdhStruct.BtnSubList("CallalorMlm", donformlm, "text\" style=\"width:100px;", "", "") + "</td>\n";
                    }
                    else
                    {
                        mrdata += HdhStruct.BtnSubHide("CallalorMlm", donformlm);
                    }
                    if (AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.SysPcmbId)) != 0)
                    {
                        if (HdhDataGet.GetCsYn("donforpagetemp") || BeltedorGetFun.FunTopQxOk())
                        {
                            // In a listed row, the select preselects that row's stored template
                            // rather than the parent section's.
                            mrdata += "<td><select size=\"1\" name=\"CallalorPcMb\" class='lbkdone' style='width:100px;'>\n";
                            mrdata += "<option value=\"0\">--请选择--</option>\n";
                            mysql = "select CallalorMbm,CallalorWj From " + AllVar.SjkQz() + "CallalorXtmb Where right(CallalorWj,3)<>'css' And left(CallalorWj,1)<>'_' And CallalorLb=" + AldaRaFun.FunGetSesVal(AllVar.SysPcmbId) + " Order By CallalorPl Asc";
                            using (DataTable dt2 = AldaRaData.GetDataTable(mysql))
                            {
                                foreach (DataRow dr2 in dt2.Rows)
                                {
                                    // Both sides are trimmed before comparing, so a stored name
                                    // with stray spaces still matches its option.
                                    if (donforpcmb.Trim() == dr2[1].ToString().Trim())
                                    {
                                        mrdata = mrdata + "<option value=\"" + dr2[1].ToString() + " \" selected>\n" + dr2[0].ToString() + "</option>\n";
                                    }
                                    else
                                    {
                                        mrdata = mrdata + "<option value=\"" + dr2[1].ToString() + "\">\n" + dr2[0].ToString() + "</option>\n";
                                    }
                                }
                            }
                            mrdata += "</select></td>\n";
                        }
                        else
                        {
                            mrdata += HdhStruct.BtnSubHide("CallalorPcmb", donforpcmb);
                        }
                    }
                    else
                    {
                        mrdata += HdhStruct.BtnSubHide("CallalorPcmb", donforpcmb);
                    }
                    if (AldaRaFun.AldaRaGetNum(AldaRaFun.FunGetSesVal(AllVar.SysSjmbId)) != 0 && HdhDataGet.GetCsYn("donformobilesite"))
                    {
                        if (HdhDataGet.GetCsYn("donforpagetemp") || BeltedorGetFun.FunTopQxOk())
                        {
                            mrdata += "<td><select size=\"1\" name=\"CallalorSjmb\" class='lbkdone' style='width:100px;'>\n";
                            mrdata += "<option value=\"0\">--请选择--</option>\n";
                            mysql = "select CallalorMbm,CallalorWj From " + AllVar.SjkQz() + "CallalorXtmb Where right(CallalorWj,3)<>'css' And left(CallalorWj,1)<>'_' And CallalorLb=" + AldaRaFun.FunGetSesVal(AllVar.SysSjmbId) + " Order By CallalorPl Asc";
                            using (DataTable dt2 = AldaRaData.GetDataTable(mysql))
                            {
                                foreach (DataRow dr2 in dt2.Rows)
                                {
                                    if (donforsjmb.Trim() == dr2[1].ToString().Trim())
                                    {
                                        mrdata = mrdata + "<option value=\"" + dr2[1].ToString() + " \" selected>\n" + dr2[0].ToString() + "</option>\n";
                                    }
                                    else
                                    {
                                        mrdata = mrdata + "<option value=\"" + dr2[1].ToString() + "\">\n" + dr2[0].ToString() + "</option>\n";
                                    }
                                }
                            }
                            mrdata += "</select></td>\n";
                        }
                        else
                        {
                            mrdata += HdhStruct.BtnSubHide("CallalorSjmb", donforsjmb);
                        }
                    }
                    else
                    {
                        mrdata += HdhStruct.BtnSubHide("CallalorSjmb", donforsjmb);
                    }
                    mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorSeoBt", donforseobt, "text\" style=\"width:80px;", "", "") + "</td>\n";
                    mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorSeoGjc", donforseogjc, "text\" style=\"width:80px;", "", "") + "</td>\n";
                    mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorSeoMs", donforseoms, "text\" style=\"width:80px;", "", "") + "</td>\n";
                    mrdata += "<td>\n" + HdhStruct.BtnSubList("CallalorUrl", CallalorLmdz, "text\" style=\"width:80px;", "", "") + "</td>\n";
                    mrdata += "<td>";
                    mrdata += "<select size=1 name=\"CallalorYn\" style=\"width:90%;\">";
                    foreach (int iii in Enum.GetValues(typeof(BeltedorMainEnum.YesNo)))
                    {
                        // The stored CallalorYn is converted to a number to mark the matching
                        // YesNo option as selected.
                        if (iii == Convert.ToInt16(DonforyNs))
                        {
                            mrdata += "<option value=\"" + iii + "\" selected>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), iii) + "</option>";
                        }
                        else
                        {
                            mrdata += "<option value=\"" + iii + "\">" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), iii) + "</option>";
                        }
                    }
                    mrdata += "</select>";
                    mrdata += "</td>";
                    mrdata += "<td>";
                    mrdata += HdhStruct.BtnSubList("tj", BeltedorSetAn.An_Tj, "submit", "anonered", "");
                    mrdata += HdhStruct.BtnSubHide("CallalorAllCs", CallalorAllCs);
                    mrdata += HdhStruct.BtnSubHide(AllVar.HdhVarZblm, CallalorDalvobex);
                    mrdata += HdhStruct.BtnSubHide("CallalorType", "add");
                    mrdata += HdhStruct.BtnSubHide("CallalorId", idno);
                    // The delete, up and down links add CallalorType and this row's id to the
                    // stored AdminHref. Each link has its own prompt text.
                    mrdata += HdhStruct.FunAnBackHrefCssTsxx(BeltedorSetAn.An_Sc, AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=del&CallalorId=" + idno, "anblue", BeltedorSetTs.Tsxx_Qdsccjl);
                    mrdata += HdhStruct.FunAnBackHrefCssTsxx("∧", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=upp&CallalorId=" + idno, "anblue", BeltedorSetTs.Tsxx_Xqyyw);
                    mrdata += HdhStruct.FunAnBackHrefCssTsxx("∨", AldaRaFun.FunGetSesVal(AllVar.AdminHref) + "&CallalorType=dnn&CallalorId=" + idno, "anblue", BeltedorSetTs.Tsxx_Xhyyw);
                    mrdata += "</td></tr>\n";
                    mrdata += "<tr>";
                    mrdata += "<td></td>";
                    mrdata += "<td>";
                    mrdata += "</td>";
                    mrdata += "<td>";
                    mrdata += "栏目图一：<br>";
                    // This link opens the page in BeltedorHtglwj with the row id, the section id
                    // and the section mode. The links for image two and the banner write the page
                    // name and the CallalorDalvobex parameter literally.
                    mrdata = mrdata + "<a href='" + AllVar.BeltedorHtglwj + "?" + AllVar.HdhVarZblm + "=sck&get=ok&lx=lbt&CallalorLx=one&CallalorFromId=" + idno + "&CallalorFromLb=" + CallalorAllCs + "&CallalorFromLx=" + donfordzys + "' onclick=\"checkclick('确定更换图片素材？');\">选择图片</a>";
                    // The clear link reloads this page with CallalorType=deltp, LmtId and the
                    // image kind, which the deltp branch turns into a column name.
                    mrdata = mrdata + "<a href='?CallalorAllCs=" + CallalorAllCs + "&CallalorDalvobex=lb&CallalorType=deltp&LmtId=" + idno + "&CallalorLx=one' onclick=\"checkclick('确定清除图片？');\">清除图片</a>";
                    mrdata += "</td>";
                    mrdata += "<td>";
                    // An empty or all-blank path shows 未设置. Otherwise a preview loads from one
                    // folder up, with the path attribute-encoded and the size capped by the style.
                    if (string.IsNullOrEmpty(CallalorLmtOne.Trim()))
                    {
                        mrdata += "<b class='red'>未设置</b>";

                    }
                    else
                    {
                        mrdata = mrdata + "<img src='../" + HttpUtility.HtmlAttributeEncode(CallalorLmtOne) + "' style='max-width:200px;max-height:80px;'><br>";
                    }
                    mrdata += "</td>";
                    mrdata += "<td>";
                    mrdata += "栏目图二：<br>";
                    // Same pair of links as image one, with CallalorLx=two selecting
                    // CallalorLmtTwo.
                    mrdata = mrdata + "<a href='Hdhadmin.aspx?CallalorDalvobex=sck&get=ok&lx=lbt&CallalorLx=two&CallalorFromId=" + idno + "&CallalorFromLb=" + CallalorAllCs + "&CallalorFromLx=" + donfordzys + "' onclick=\"checkclick('确定更换图片素材？');\">选择图片</a>";
                    mrdata = mrdata + "<a href='?CallalorAllCs=" + CallalorAllCs + "&CallalorDalvobex=lb&CallalorType=deltp&LmtId=" + idno + "&CallalorLx=two' onclick=\"checkclick('确定清除图片？');\">清除图片</a>";
                    mrdata += "</td>";
                    mrdata += "<td>";
                    if (string.IsNullOrEmpty(CallalorLmtTwo.Trim()))
                    {
                        mrdata += "<b class='red'>未设置</b>";

                    }
                    else
                    {
                        mrdata = mrdata + "<img src='../" + HttpUtility.HtmlAttributeEncode(CallalorLmtTwo) + "' style='max-width:200px;max-height:80px;'><br>";
                    }
                    mrdata += "</td>";
                    mrdata += "<td>";
                    mrdata += "BANNER图：<br>";
                    // CallalorLx=bnt selects the banner column CallalorLmtBnt, in both the picker
                    // and the clear link.
                    mrdata = mrdata + "<a href='Hdhadmin.aspx?CallalorDalvobex=sck&get=ok&lx=lbt&CallalorLx=bnt&CallalorFromId=" + idno + "&CallalorFromLb=" + CallalorAllCs + "&CallalorFromLx=" + donfordzys + "' onclick=\"checkclick('确定更换图片素材？');\">选择图片</a>";
                    mrdata = mrdata + "<a href='?CallalorAllCs=" + CallalorAllCs + "&CallalorDalvobex=lb&CallalorType=deltp&LmtId=" + idno + "&CallalorLx=bnt' onclick=\"checkclick('确定清除图片？');\">清除图片</a>";
                    mrdata += "</td>";
                    mrdata += "<td>";
                    if (string.IsNullOrEmpty(CallalorLmtBnt.Trim()))
                    {
                        mrdata += "<b class='red'>未设置</b>";

                    }
                    else
                    {
                        mrdata = mrdata + "<img src='../" + HttpUtility.HtmlAttributeEncode(CallalorLmtBnt) + "' style='max-width:200px;max-height:80px;'><br>";
                    }
                    mrdata += "</td>";
                    mrdata += "<td>";
                    mrdata += "</td>";
                    mrdata += "<td>";
                    mrdata += "</td>";
                    mrdata += "</tr>";
                    mrdata += "</form>\n";
                    //代码结束
                }
            }
            // The table is closed and wrapped in the admin layout parts, and the whole string is
            // returned.
            mrdata += "</table>\n";
            mrdata += HdhStruct.AdminRightR();
            mrdata += HdhStruct.AdminRightFot();
            return mrdata;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: it's becomes
        /// it''s. Null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
