/*
 * Serves the back-office column manager. HdhMain reads CallalorType and either returns the edit
 * form, saves a posted form, deletes a column, or swaps its order with a neighbour, then renders
 * the column list. Columns live in CallalorWzlm and are scoped by parent (CallalorLb), data type
 * lx (stored as CallalorYymx) and the admin's language code. The form from HdhLmForm posts back to
 * the same AdminHref with CallalorType=addok, so HdhLmSave reads exactly the field names the form
 * helpers emit. Small static helpers build the table rows, on/off radio pairs and template
 * dropdowns.
 */
using System;
using System.Data;
using System.Text;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix;
using TalraRa.BeltedorModel;
using TalraRa.BeltedorEnum;
using AldaRaSub;
namespace PrideRen.Admin
{
    /// <summary>
    /// 栏目管理：列表（HdhCatagoryList）及其链接所指的新增、修改、删除、排序（CallalorType=add|addok|del|upp|dnn）。
    /// 栏目属于当前后台语言（CallalorYydh）与资料类型 lx（CallalorYymx，缺省 1 网站栏目）。
    /// </summary>
    public partial class HdhAdminLmgl
    {
        public string HdhMain(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // A non-numeric lx, or one below 1, falls back to type 1, so every later query has a
            // usable type.
            if (AldaRaFun.AldaRaGetNum(Hegr.lx) < 1)
            {
                Hegr.lx = "1";
            }
            // Appended here so that list links and the form action carry lx on every round trip.
            Hegr.AdminHref = Hegr.AdminHref + "&lx=" + Hegr.lx;
            // An id of 0 or less makes HdhLmForm build a new column instead of loading one.
            int id = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId"));
            // The return address after a delete or move keeps the list on the same parent.
            string back = Hegr.AdminHref + "&CallalorLb=" + Hegr.CallalorLb;
            switch (Hegr.CallalorType)
            {
                case "add":
                    // Returns the form page directly, without the list.
                    return HdhStruct.AdminRightTop("栏目设置") + HdhStruct.AdminRightL() + HdhLmForm(Hegr, Gh, id) + HdhStruct.AdminRightR() + HdhStruct.AdminRightFot();
                case "addok":
                    // After saving, control continues to the list page at the end.
                    HdhLmSave(Hegr, Gh, id);
                    break;
                case "del":
                    BeltedorAdminMain.AdminIsDemo(Gh, "");
                    // A column that is still a parent of other columns, or is referenced by
                    // content through CallalorDlb or CallalorLmh, is answered with
                    // Error_Qxscclmxzl through FunHistoryBack.
                    if (AldaRaData.CountCmd("select count(*) from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=@p0", id) > 0
                        || AldaRaData.CountCmd("select count(*) from " + AllVar.SjkQz() + "CallalorWzLr where CallalorDlb=@p0 or CallalorLmh=@p1", id, id) > 0)
                    {
                        AldaRaFun.FunHistoryBack(new BeltedorAllCw().Error_Qxscclmxzl);
                    }
                    // Rows of CallalorWzLb tied to this column are deleted before the column row
                    // itself.
                    AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorWzLb where CallalorDlb=@p0", id);
                    AldaRaData.ExecuteCmd("delete from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=@p0", id);
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, back);
                    break;
                case "upp":
                case "dnn":
                    BeltedorAdminMain.AdminIsDemo(Gh, "");
                    // Moving up looks for the nearest sibling with a smaller CallalorPl; moving
                    // down looks for the nearest with a larger one.
                    bool up = Hegr.CallalorType == "upp";
                    string pl = AldaRaData.GetFieldValue("select CallalorPl from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=@p0", "CallalorPl", id);
                    // Siblings share the moving column's parent (found by the subquery), lx and
                    // language. The sort direction puts the adjacent sibling in the first row.
                    using (DataTable dt = AldaRaData.GetDataTable("select CallalorId,CallalorPl from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=(select CallalorLb from " + AllVar.SjkQz() + "CallalorWzlm where CallalorId=@p0) and CallalorYymx=@p1 and CallalorYydh=@p2 and CallalorPl" + (up ? "<" : ">") + "@p3 order by CallalorPl " + (up ? "desc" : "asc"), id, AldaRaFun.AldaRaGetNum(Hegr.lx), Gh.BeltedorAdminLanguageCode, AldaRaFun.AldaRaGetNum(pl)))
                    {
                        // No row means the column is already first or last, and nothing changes.
                        if (dt.Rows.Count > 0)
                        {
                            // Swaps the two positions: with pl 3 moving up and siblings at 1 and
                            // 2, this column takes 2 and the sibling takes 3.
                            AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzlm set CallalorPl=@p0 where CallalorId=@p1", dt.Rows[0]["CallalorPl"], id);
                            AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzlm set CallalorPl=@p0 where CallalorId=@p1", AldaRaFun.AldaRaGetNum(pl), dt.Rows[0]["CallalorId"]);
                        }
                    }
                    AldaRaFun.FunTsxx(BeltedorAllTs.Tsxx_Czcg, back);
                    break;
            }
            return HdhStruct.AdminRightTop("栏目管理") + HdhStruct.AdminRightL() + HdhCatagoryList(Hegr, Gh) + HdhStruct.AdminRightR() + HdhStruct.AdminRightFot();
        }

        /// <summary>栏目表单：CallalorId&gt;0 修改该栏目，否则在 CallalorLb 之下新增</summary>
        string HdhLmForm(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh, int id)
        {
            BeltedorEnCallalorWzlm lm = new BeltedorEnCallalorWzlm();
            // An existing column is loaded; otherwise defaults are set for a child of the
            // requested parent.
            if (id > 0)
            {
                lm.setFieldCallalorWzlm(id.ToString());
            }
            else
            {
                lm.CallalorLb = Hegr.CallalorLb.ToString();
                // New columns start shown on both PC and mobile, with the Html content type.
                lm.CallalorYn = lm.CallalorSj = "y";
                lm.CallalorHtml = ((int)BeltedorMainEnum.HtmlText.Html).ToString();
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<form action='" + Hegr.AdminHref + "' method='post'><table class='lb' cellspacing='0'>\n");
            sb.Append(HdhLmFormRow("栏目名称：", "<input type='text' name='CallalorMc' class='xskbig' required='required' maxlength='50' value='" + CallalorHtmlAttr(lm.CallalorMc) + "'>"));
            StringBuilder ms = new StringBuilder();
            // The model choices are filtered by lx, so each data type offers its own models.
            using (DataTable dt = AldaRaData.GetDataTable("select CallalorBh,CallalorGl from " + AllVar.SjkQz() + "CallalorGnmk where CallalorMxlx=@p0 order by CallalorPl,CallalorId", AldaRaFun.AldaRaGetNum(Hegr.lx)))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    ms.Append("<option value='" + CallalorHtmlAttr(dr["CallalorBh"].ToString()) + "'" + (dr["CallalorBh"].ToString() == lm.CallalorMs ? " selected" : "") + ">" + dr["CallalorGl"] + "</option>");
                }
            }
            sb.Append(HdhLmFormRow("所属模型：", "<select name='CallalorMs'>" + ms + "</select>"));
            sb.Append(HdhLmFormRow("目录名：", "<input type='text' name='CallalorMlm' class='xskbig' maxlength='100' value='" + CallalorHtmlAttr(lm.CallalorMlm) + "'>"));
            // Both template dropdowns for a device list the same template group, taken from the
            // site settings on Gh.
            sb.Append(HdhLmFormRow("电脑端：", HdhLmFormKg("CallalorYn", lm.CallalorYn) + " 列表模板 " + HdhLmFormMb("CallalorPcMb", Gh.GhCallalorBeltedor.CallalorPcMb, lm.CallalorPcMb) + " 内容模板 " + HdhLmFormMb("CallalorPcLr", Gh.GhCallalorBeltedor.CallalorPcMb, lm.CallalorPcLr)));
            sb.Append(HdhLmFormRow("手机端：", HdhLmFormKg("CallalorSj", lm.CallalorSj) + " 列表模板 " + HdhLmFormMb("CallalorSjMb", Gh.GhCallalorBeltedor.CallalorSjMb, lm.CallalorSjMb) + " 内容模板 " + HdhLmFormMb("CallalorSjLr", Gh.GhCallalorBeltedor.CallalorSjMb, lm.CallalorSjLr)));
            StringBuilder ht = new StringBuilder();
            // Options come from HtmlTextName, and the saved value is matched by its number written
            // as text.
            foreach (int v in Enum.GetValues(typeof(BeltedorMainEnum.HtmlTextName)))
            {
                ht.Append("<option value='" + v + "'" + (v.ToString() == lm.CallalorHtml ? " selected" : "") + ">" + Enum.GetName(typeof(BeltedorMainEnum.HtmlTextName), v) + "</option>");
            }
            sb.Append(HdhLmFormRow("内容类型：", "<select name='CallalorHtml'>" + ht + "</select>"));
            // This flag is stored as "1"/"0", so it is mapped to y/n for the radio helper, whose
            // buttons post 1 or 0 back.
            sb.Append(HdhLmFormRow("小程序显示：", HdhLmFormKg("CallalorXcxYn", lm.CallalorXcxYn == "1" ? "y" : "n", "1", "0")));
            sb.Append(HdhLmFormRow("链接URL：", "<input type='text' name='CallalorUrl' class='xskbig' maxlength='150' value='" + CallalorHtmlAttr(lm.CallalorUrl) + "'>"));
            // Hidden fields send the post to addok and carry the id and parent, so HdhLmSave can
            // tell an update from an insert.
            sb.Append("<tr><td></td><td><input type='submit' value='提交' class='antjk'>"
                + "<input type='hidden' name='CallalorType' value='addok'><input type='hidden' name='CallalorId' value='" + id + "'>"
                + "<input type='hidden' name='CallalorLb' value='" + AldaRaFun.AldaRaGetNum(lm.CallalorLb) + "'></td></tr>\n");
            sb.Append("</table></form>\n");
            return sb.ToString();
        }

        /// <summary>保存栏目：名称必填；新栏目排在同级最后</summary>
        void HdhLmSave(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh, int id)
        {
            BeltedorAdminMain.AdminIsDemo(Gh, "");
            // The name is cut to 50 characters, passed through AldaRaReplaceHtml and trimmed; an
            // empty result goes to SubEmptyBack.
            string mc = AldaRaFun.AldaRaReplaceHtml(AldaRaFun.AldaRaRequestSubStr("CallalorMc", 50)).Trim();
            HdhGetSub.SubEmptyBack(mc, "栏目名称不能为空！");
            string mlm = AldaRaFun.AldaRaRequestSubStr("CallalorMlm", 100).Trim();
            // Without a directory name, one is derived from the column name by ChsString2Spell,
            // with AllVar.DVarKg replaced by AllVar.DVarNoThing.
            if (mlm.Length == 0)
            {
                mlm = AldaRaSpell.ChsString2Spell(mc).Replace(AllVar.DVarKg, AllVar.DVarNoThing);
            }
            // Entries 0–11 match @p0–@p11 in set. Entry 12 is the id for @p12, which the insert
            // path fills in later.
            object[] v = { mc, AldaRaFun.AldaRaRequest("CallalorMs"), mlm, HdhLmFormKgValue("CallalorYn"), HdhLmFormKgValue("CallalorSj"),
                AldaRaFun.AldaRaRequest("CallalorPcMb"), AldaRaFun.AldaRaRequest("CallalorPcLr"), AldaRaFun.AldaRaRequest("CallalorSjMb"), AldaRaFun.AldaRaRequest("CallalorSjLr"),
                AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorHtml")).ToString(), AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorXcxYn")), AldaRaFun.AldaRaRequestSubStr("CallalorUrl", 150), id };
            string set = "CallalorMc=@p0,CallalorMs=@p1,CallalorMlm=@p2,CallalorYn=@p3,CallalorSj=@p4,CallalorPcMb=@p5,CallalorPcLr=@p6,CallalorSjMb=@p7,CallalorSjLr=@p8,CallalorHtml=@p9,CallalorXcxYn=@p10,CallalorUrl=@p11";
            if (id > 0)
            {
                // Zero affected rows, as when no column has this id, ends in the Error_Czcw
                // message.
                if (AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzlm set " + set + " where CallalorId=@p12", v) == 0)
                {
                    AldaRaFun.FunHistoryBack(new BeltedorAllCw().Error_Czcw);
                }
            }
            else
            {
                int lb = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLb"));
                // A bare row is inserted first so its position is max(CallalorPl)+1 among rows
                // with the same parent. Siblings at 1 and 4 give 5; with none, coalesce gives 1.
                id = AldaRaData.ExecuteInsertGetId("insert into " + AllVar.SjkQz() + "CallalorWzlm (CallalorLb,CallalorYymx,CallalorYydh,CallalorPl) select @p0,@p1,@p2,coalesce(max(CallalorPl),0)+1 from " + AllVar.SjkQz() + "CallalorWzlm where CallalorLb=@p3",
                    lb, AldaRaFun.AldaRaGetNum(Hegr.lx), Gh.BeltedorAdminLanguageCode, lb);

                // The new id replaces the 0 in slot 12, so the same update statement fills every
                // other field.
                v[12] = id;
                AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorWzlm set " + set + " where CallalorId=@p12", v);
            }
            AldaRaVoid.AldaRaParentReload(BeltedorAllTs.Tsxx_Czcg, "", "parent");
        }

        static string HdhLmFormRow(string title, string input)
        {
            return "<tr><td width='10'></td><td width='100'><b>" + title + "</b></td><td align='left'>" + input + "</td></tr>\n";
        }

        static string HdhLmFormKg(string name, string value, string yes = "y", string no = "n")
        {
            // The first radio is checked only for "y"; any other value, including empty, checks
            // the second.
            return "<label><input type='radio' name='" + name + "' value='" + yes + "'" + (value == "y" ? " checked" : "") + ">开启</label>"
                + "<label><input type='radio' name='" + name + "' value='" + no + "'" + (value == "y" ? "" : " checked") + ">关闭</label>";
        }

        static string HdhLmFormKgValue(string name)
        {
            // Any posted value other than "y" is saved as "n".
            return AldaRaFun.AldaRaRequest(name) == "y" ? "y" : "n";
        }

        /// <summary>模板下拉：模板组 set（CallalorXtmb.CallalorLb）中的模板文件</summary>
        static string HdhLmFormMb(string name, string set, string value)
        {
            // The leading empty option lets a column have no template.
            StringBuilder sb = new StringBuilder("<select name='" + name + "'><option value=''>--</option>");
            // set is read as a number. CallalorWj is the posted value and is compared with the
            // saved one; CallalorMbm is the visible label.
            using (DataTable dt = AldaRaData.GetDataTable("select CallalorWj,CallalorMbm from " + AllVar.SjkQz() + "CallalorXtmb where CallalorLb=@p0 order by CallalorPl", AldaRaFun.AldaRaGetNum(set)))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<option value='" + CallalorHtmlAttr(dr["CallalorWj"].ToString()) + "'" + (dr["CallalorWj"].ToString() == value ? " selected" : "") + ">" + dr["CallalorMbm"] + "</option>");
                }
            }
            return sb.Append("</select>").ToString();
        }

        static string CallalorHtmlAttr(string value)
        {
            // Null becomes an empty string before encoding, so null fields render as empty
            // attributes.
            return System.Web.HttpUtility.HtmlAttributeEncode(value ?? "");
        }
    }
}
