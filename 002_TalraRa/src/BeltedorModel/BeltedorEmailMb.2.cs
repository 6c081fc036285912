/*
 * Renders the admin page for managing email templates as one HTML string, and carries out delete
 * and save actions on the CallalorEmailMb table. BeltedorEmailMbMain reads three request values:
 * the operation from CallalorType, the template id from CallalorId and a module filter from
 * CallalorLb. It then outputs the same header, with one button per BeltedorHyhdmk module, before
 * branching. "del" and "aok" change the table and then call FunTsxx with the list address; "add"
 * builds an edit form whose hidden fields post back as "aok"; any other value lists templates
 * twenty per page. The footer is appended after the switch.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using FennoNor;
using AldaRaSub;
using TalraRa.BeltedorEnum;
namespace TalraRa.BeltedorModel
{
    /// <summary>
    /// 邮件模板管理
    /// </summary>
    public class BeltedorEmailMb
    {
        /// <summary>
        /// 邮件模板管理调用
        /// </summary>
        public static string BeltedorEmailMbMain(PrivaNix.BeltedorEnGlobalRequset Hegr, PrivaNix.GetBeltedor Gh)
        {
            // One instance serves as scratch storage in every branch: the save path fills it from
            // the form, the form path loads it through BeltedorSetValue, and the list overwrites
            // it for each row.
            PrivaNix.BeltedorEnCallalorEmailMb BeltedorIns = new PrivaNix.BeltedorEnCallalorEmailMb();
            // Address handed to FunTsxx after a delete or save; it carries only the
            // CallalorDalvobex value, so the module filter and page number are not kept.
            string BeltedorPageHref = "?CallalorDalvobex=" + Hegr.CallalorDalvobex + "";
            // Raw id text, left unconverted; it is only used as the key for the second
            // BeltedorSetValue call in the add branch.
            string BeltedorType = AldaRaFun.AldaRaRequest("CallalorId");//获得在链接中的ID
            // The filter goes through AldaRaGetNum and back to a string so it can be compared with
            // "0" and with each enum value's text, and later placed unquoted in SQL. "0" means no
            // filter.
            string BeltedorLb = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorLb"))); //获得类别ID
            string BeltedorOutValue = "";
            string BeltedorGetSql = "";
            string BeltedorSetSql = "";
            string BeltedorGDonCz = AldaRaFun.AldaRaRequest("CallalorType");//获得是执行何种操作
            // Base link for every button and list action; parameters are appended to it with &,
            // for example base + "&CallalorType=add".
            string BeltedorAnHref = AldaRaFun.FunGetSesVal(AllVar.AdminHref);//链接
            BeltedorOutValue = HdhStruct.AdminRightTop("邮件模板管理中心", "");
            BeltedorOutValue += HdhStruct.AdminRightL();
            BeltedorOutValue += HdhStruct.FunAnBackHref(Gh, "新增邮件模板", BeltedorAnHref + "&CallalorType=add", "auto");
            string BeltedorF5 = "an";
            // The highlighted style anred goes to the "all" button when no filter is set;
            // otherwise it goes to the module button whose number equals the filter, so
            // CallalorLb=2 highlights the module with value 2.
            if (BeltedorLb.Equals("0"))//邮件模板类别为0
            { BeltedorF5 = "anred"; }
            else { BeltedorF5 = "an"; }
            BeltedorOutValue += HdhStruct.FunAnBackHrefCss(Gh, "所有邮件", BeltedorAnHref, BeltedorF5, "auto", "");
            //获取邮件模板类别的所有选项
            foreach (int s in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorHyhdmk)))
            {
                if (BeltedorLb.Equals(s.ToString()))
                { BeltedorF5 = "anred"; }
                else { BeltedorF5 = "an"; }
                // The button text is the enum member's name, and the link adds CallalorLb with the
                // member's numeric value.
                BeltedorOutValue += HdhStruct.FunAnBackHrefCss(Gh, Enum.GetName(typeof(BeltedorMainEnum.BeltedorHyhdmk), s), BeltedorAnHref + "&CallalorLb=" + s + "", BeltedorF5, "auto", "");
            }
            BeltedorOutValue += HdhStruct.AdminRightR();
            switch (BeltedorGDonCz)
            {
                case "del"://删除
                    // The id passes through AldaRaGetNum, so only a number reaches the delete
                    // statement.
                    BeltedorIns.CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")));
                    BeltedorSetSql = "delete from " + AllVar.SjkQz() + "CallalorEmailMb where CallalorId=" + BeltedorIns.CallalorId + "";
                    AldaRaData.ExecuteCmd(BeltedorSetSql);
                    AldaRaFun.FunTsxx("删除成功！", BeltedorPageHref);
                    break;
                case "aok"://保存
                    BeltedorIns.CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")));
                    BeltedorIns.CallalorMc = AldaRaFun.AldaRaRequest("CallalorMc").Trim();
                    BeltedorIns.CallalorMK = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMK"))).Trim();
                    // A module of "0" triggers FunHistoryBack with a message before any statement
                    // runs.
                    if (BeltedorIns.CallalorMK.Equals("0"))
                    { AldaRaFun.FunHistoryBack("所属模块必须选择！"); }
                    BeltedorIns.CallalorLr = AldaRaFun.AldaRaRequest("CallalorLr");
                    BeltedorIns.CallalorMrYn = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorMrYn")));
                    // Choosing default (1) first sets CallalorMrYn to 2 on every template of that
                    // module. The insert or update that follows then writes 1 for the saved row,
                    // so afterwards only that row holds the default flag in the module.
                    if (AldaRaFun.AldaRaGetNum(BeltedorIns.CallalorMrYn) == 1)
                    {//设为默认时取消同模块其他模板的默认
                        BeltedorSetSql = "update " + AllVar.SjkQz() + "CallalorEmailMb set  CallalorMrYn=2 where CallalorMk=" + BeltedorIns.CallalorMK;
                        AldaRaData.ExecuteCmd(BeltedorSetSql);
                    }
                    BeltedorIns.CallalorQyYn = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorQyYn")));
                    // An id of 0, as the form posts for a new template, inserts; any other id
                    // updates that row. Text fields have single quotes doubled to fit inside the
                    // quoted SQL literals, and the numeric fields go in unquoted.
                    if (BeltedorIns.CallalorId.Equals("0"))
                    {
                        BeltedorSetSql = "insert into " + AllVar.SjkQz() + "CallalorEmailMb(CallalorMK,CallalorMc,CallalorLr,CallalorMrYn,CallalorQyYn) values(" + BeltedorIns.CallalorMK + ",'" + BeltedorIns.CallalorMc.Replace("'", "''") + "','" + BeltedorIns.CallalorLr.Replace("'", "''") + "'," + BeltedorIns.CallalorMrYn + "," + BeltedorIns.CallalorQyYn + ")";
                    }
                    else
                    {
                        BeltedorSetSql = "update " + AllVar.SjkQz() + "CallalorEmailMb set  CallalorMc='" + BeltedorIns.CallalorMc.Replace("'", "''") + "',CallalorMK=" + BeltedorIns.CallalorMK + ",CallalorLr='" + BeltedorIns.CallalorLr.Replace("'", "''") + "',CallalorMrYn=" + BeltedorIns.CallalorMrYn + ",CallalorQyYn=" + BeltedorIns.CallalorQyYn + " where CallalorId=" + BeltedorIns.CallalorId;
                    }
                    AldaRaData.ExecuteCmd(BeltedorSetSql);
                    AldaRaFun.FunTsxx("操作成功！", BeltedorPageHref);
                    break;
                case "add"://增加
                    BeltedorIns.CallalorId = AldaRaFun.AldaRaObjectToString(AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorId")));
                    // Loads the template for the requested id into the instance; the form below
                    // reads CallalorMc, CallalorMK, CallalorLr, CallalorMrYn and CallalorQyYn from
                    // it.
                    BeltedorIns.BeltedorSetValue(BeltedorIns.CallalorId, "0");
                    // Link that opens the label list in a parent-frame window through
                    // OpenIframeNo; it appears next to the module list and again beside the submit
                    // button.
                    string BeltedorAddNew = "<span class='anblue' onclick=\"window.parent.frames.OpenIframeNo('模板标签','900','500','BeltedorAdmin.aspx?CallalorDalvobex=label','modelLable')\">查看可用标签</span>";
                    BeltedorIns.BeltedorSetValue(BeltedorType, "0");
                    BeltedorOutValue += "<form action=\"?action=ok\" method=\"post\" onsubmit=\"checkreginfo(this);\" >\n";
                    BeltedorOutValue += "<table border=0 cellpadding=5 cellspacing=0>\n";
                    BeltedorOutValue += "<tr><td valign=top align=right><b>所属邮件：</b></td>\n";
                    BeltedorOutValue += "<td>";
                    //创建下拉列表
                    BeltedorOutValue += "<select name=\"CallalorMK\" size=\"1\">";
                    // Empty-valued first option; a module option is marked selected when its
                    // number equals the loaded CallalorMK, and when none matches the browser shows
                    // this one.
                    BeltedorOutValue += "<option value=''>请选择</option>";
                    foreach (int s in Enum.GetValues(typeof(BeltedorMainEnum.BeltedorHyhdmk)))
                    {
                        if (s == AldaRaFun.AldaRaGetNum(BeltedorIns.CallalorMK))
                        { BeltedorOutValue += "<option value='" + s + "' selected>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorHyhdmk), s) + "</option>"; }
                        else
                        {
                            BeltedorOutValue += "<option value='" + s+ "'>" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorHyhdmk), s) + "</option>";
                        }
                    }
                    BeltedorOutValue += "</select>";
                    BeltedorOutValue += BeltedorAddNew;
                    BeltedorOutValue += "</td>\n";
                    BeltedorOutValue += "</tr>\n";
                    BeltedorOutValue += "<tr><td width=150 valign=top align=right><b>邮件模块名称：</b></td>\n";
                    BeltedorOutValue += "<td><input required type=\"text\" class=\"srk\" name=\"CallalorMc\" value='" + BeltedorIns.CallalorMc + "' >（模板内容中的栏目编号必须为明确的ID号）</td>\n";
                    BeltedorOutValue += "<tr>\n";
                    BeltedorOutValue += "<td valign=top align=right><b>邮件模板详情：</b></td><td>\n";
                    BeltedorOutValue += "<textarea required name=\"CallalorLr\" class=\"dhsrk270\" style='width:600px;height:300px;' >" + BeltedorIns.CallalorLr + "</textarea>\n";
                    BeltedorOutValue += "</td></tr>\n";
                    BeltedorOutValue += "</tr>\n";
                    BeltedorOutValue += "<tr><td valign=top align=right><b>是否默认：</b></td>\n";
                    BeltedorOutValue += "<td>";
                    ////创建默认下拉列表
                    BeltedorOutValue += "<select required name=\"CallalorMrYn\" size=\"1\">";
                    // Both yes/no lists use the YesNo enum and select the option whose number
                    // equals the loaded flag; the save branch reads the same numbers back.
                    foreach (int s in Enum.GetValues(typeof(BeltedorMainEnum.YesNo)))
                    {
                        if (s == AldaRaFun.AldaRaGetNum(BeltedorIns.CallalorMrYn))
                        {
                            BeltedorOutValue += "<option value='" + s+ "' selected>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), s) + "</option>";
                        }
                        else
                        {
                            BeltedorOutValue += "<option value='" + s + "'>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), s) + "</option>";
                        }
                    }
                    BeltedorOutValue += "</select>";
                    BeltedorOutValue += "</td>\n";
                    BeltedorOutValue += "</tr>\n";
                    BeltedorOutValue += "<tr><td valign=top align=right><b>是否启用：</b></td>\n<td>";
                    ////创建启用下拉列表
                    BeltedorOutValue += "<select required name=\"CallalorQyYn\" size=\"1\">";
                    foreach (int s in Enum.GetValues(typeof(BeltedorMainEnum.YesNo)))
                    {
                        if (s == AldaRaFun.AldaRaGetNum(BeltedorIns.CallalorQyYn))
                        {
                            BeltedorOutValue += "<option value='" + s + "' selected>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), s) + "</option>";
                        }
                        else
                        {
                            BeltedorOutValue += "<option value='" + s + "'>" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), s) + "</option>";
                        }
                    }
                    BeltedorOutValue += "</select>";
                    BeltedorOutValue += "</td>\n</tr>\n";
                    BeltedorOutValue += "<tr><td></td><td>\n";
                    BeltedorOutValue += "<input type=\"submit\" value=\"提交\" class=\"antjk\" >\n" + BeltedorAddNew + "";
                    BeltedorOutValue += "</td></tr>\n";
                    // These hidden fields route the submit back to this method: CallalorType=aok
                    // selects the save branch, and CallalorId decides between insert and update.
                    BeltedorOutValue += HdhStruct.BtnSubHide("CallalorDalvobex", Hegr.CallalorDalvobex);
                    BeltedorOutValue += HdhStruct.BtnSubHide("CallalorId", BeltedorIns.CallalorId);
                    BeltedorOutValue += HdhStruct.BtnSubHide("CallalorType", "aok");
                    BeltedorOutValue += "<tr><td></td><td>\n";
                    // Fixed help text listing the placeholder tags a template can use; it is
                    // written to the page unchanged.
                    BeltedorOutValue += @"
<                    b>会员后台推送标签：</b><br>
                    {garlevex:memberxm} 姓名<br>
                    {garlevex:memberid} ID号<br>
                    {garlevex:memberzh} 帐号<br>
                    {garlevex:membertx} 头像<br>
                    {garlevex:membersr} 生日<br>
                    {garlevex:memberzj} 证件<br>
<                    b>只限新闻列表标签</b><br>
                    ";
                    BeltedorOutValue += "</td></tr>\n";
                    BeltedorOutValue += "</table></form>\n";
                    break;

                default:
                    ////ID链接
                    string BeltedorLinkPageHref = BeltedorAnHref;
                    ////判断获取类别
                    if (!BeltedorLb.Equals("0"))
                    { BeltedorGetSql = " where CallalorMk=" + BeltedorLb + ""; }
                    int BeltedorPageSize = 20;//每页显示的条数
                    int BeltedorPageNow = 0;
                    BeltedorPageNow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    // A page number of 0 is treated as page 1.
                    if (BeltedorPageNow == 0)
                    { BeltedorPageNow = 1; }
                    //获取总值
                    BeltedorSetSql = "select count(CallalorId) from " + AllVar.SjkQz() + "CallalorEmailMb " + BeltedorGetSql + "";
                    int BeltedorRecordAll = 0;
                    BeltedorRecordAll = AldaRaData.CountCmd(BeltedorSetSql);
                    // Page count by integer division, never below 1: 45 rows give 44/20+1 = 3, 40
                    // rows give 2, and 0 rows give -1/20+1 = 1 because C# division truncates
                    // toward zero. A requested page beyond that is clamped to the last one.
                    int BeltedorPageCount = (BeltedorRecordAll - 1) / BeltedorPageSize + 1;
                    if (BeltedorPageNow > BeltedorPageCount)
                    {////如果当前页大于总页数则改为最后一页
                        BeltedorPageNow = BeltedorPageCount;
                    }
                    //查询主数据
                    BeltedorSetSql = "select top " + BeltedorPageSize + " CallalorId,CallalorMc,CallalorMK,CallalorSj,CallalorMrYn,CallalorQyYn from " + AllVar.SjkQz() + "CallalorEmailMb a";
                    // Page 1 takes the newest 20 by CallalorSj. Later pages use NOT IN to skip the
                    // top (PageNow-1)*20 ids in the same order and filter, so page 3 excludes the
                    // first 40 and takes the next 20. The filter joins with And when it is set;
                    // otherwise this clause opens its own where.
                    if (BeltedorPageNow < 2)
                    {
                        BeltedorSetSql = BeltedorSetSql + BeltedorGetSql + " order by  CallalorSj Desc";
                    }
                    else
                    {
                        BeltedorSetSql = BeltedorSetSql + (BeltedorGetSql.Length > 0 ? BeltedorGetSql + " And" : " where") + " a.CallalorId Not In(select top " + ((BeltedorPageNow - 1) * BeltedorPageSize) + " CallalorId from " + AllVar.SjkQz() + "CallalorEmailMb " + BeltedorGetSql + " order by  CallalorSj Desc) order by  CallalorSj Desc";
                    }
                    BeltedorOutValue += "<form name=checkboxform Name=CallalorDoAll Action=?acton=ok>\n";
                    int BeltedorCount = 0;
                    BeltedorOutValue += "<table class='lb' width='100%' cellspacing=0 cellpadding=5 >\n";
                    BeltedorOutValue += "<tr class='bt'>\n";
                    BeltedorOutValue += "<td width=10></td>\n";
                    BeltedorOutValue += "<td width=300>模板名称</td>\n";
                    BeltedorOutValue += "<td width=150>所属模块</td>\n";
                    BeltedorOutValue += "<td width=150>增加时间</td>\n";
                    BeltedorOutValue += "<td width=100>是否启用</td>\n";
                    BeltedorOutValue += "<td width=100>是否默认</td>\n";
                    BeltedorOutValue += "<td>操作</td>\n";
                    BeltedorOutValue += "<tr>\n";
                    using (DataTable BeltedorDt = AldaRaData.GetDataTable(BeltedorSetSql))     //表名
                    {
                        foreach (DataRow BeltedorDr in BeltedorDt.Rows)
                        {
                            BeltedorIns.CallalorId = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorId"]);
                            BeltedorIns.CallalorMc = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorMc"]);
                            BeltedorIns.CallalorMK = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorMk"]);
                            BeltedorIns.CallalorSj = AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorSj"]);
                            BeltedorIns.CallalorMrYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorMrYn"])).ToString();
                            BeltedorIns.CallalorQyYn = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaObjectToString(BeltedorDr["CallalorQyYn"])).ToString();
                            BeltedorCount++;
                            BeltedorOutValue += "<tr >\n";
                            // Checkboxes are numbered CallalorDoRecord1 to N in row order. N is
                            // BeltedorCount, which is later passed to the select-all script
                            // functions and to the hidden CallalorCount field.
                            BeltedorOutValue += "<td><input type=checkbox name='CallalorDoRecord" + BeltedorCount + "' value='" + BeltedorIns.CallalorId + "' style='Border:0px;'></td>\n";
                            BeltedorOutValue += "<td>\n" + BeltedorIns.CallalorMc + "</td>\n";
                            BeltedorOutValue += "<td>\n" + Enum.GetName(typeof(BeltedorMainEnum.BeltedorHyhdmk), AldaRaFun.AldaRaGetNum(BeltedorIns.CallalorMK)) + "</td>\n";
                            BeltedorOutValue += "<td>\n" + BeltedorIns.CallalorSj + "</td>\n";
                            BeltedorOutValue += "<td>\n" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), AldaRaFun.AldaRaGetNum(BeltedorIns.CallalorQyYn)) + "</td>\n";
                            BeltedorOutValue += "<td>\n" + Enum.GetName(typeof(BeltedorMainEnum.YesNo), AldaRaFun.AldaRaGetNum(BeltedorIns.CallalorMrYn)) + "</td>\n";
                            BeltedorOutValue += "<td width=100>\n";
                            // View and edit both open the add branch with the row's id, so they
                            // show the same form.
                            BeltedorOutValue += HdhStruct.FunAnBackHrefCss(Gh, "查看", BeltedorAnHref + "&CallalorType=add&CallalorId=" + BeltedorIns.CallalorId + "", "anblue", "auto", "");
                            BeltedorOutValue += HdhStruct.FunAnBackHrefCss(Gh, "修改", BeltedorAnHref + "&CallalorType=add&CallalorId=" + BeltedorIns.CallalorId + "", "anblue", "auto", "");
                            // The style argument carries a closing quote and an onclick attribute,
                            // so the delete link calls checkclick for confirmation.
                            BeltedorOutValue += HdhStruct.FunAnBackHrefCss(Gh, "删除", BeltedorAnHref + "&CallalorType=del&CallalorId=" + BeltedorIns.CallalorId + "", "anblue\" onclick=\"checkclick('确认删除邮件模板？');", "auto", "");                            
                            BeltedorOutValue += "</td>\n";                                                     
                            BeltedorOutValue += "<tr>\n";
                        }
                        BeltedorDt.Dispose();
                    }                               
                    BeltedorOutValue += "</table>\n";                    
                    BeltedorOutValue += "<div class='CallalorNoBorder'>\n";
                    BeltedorOutValue += "<input type=button value='" + BeltedorAllAn.An_Qbxz + "' onClick='CallalorCheckDoAll(" + BeltedorCount.ToString() + ")' class=\"antjk\"><input type=button value='" + BeltedorAllAn.An_Qbbx + "' onClick='UnCallalorCheckDoAll(" + BeltedorCount.ToString() + ")' class=\"antjk\"><input type=button value='" + BeltedorAllAn.An_Xzzh + "' onClick='CallalorSwitchAll(" + BeltedorCount.ToString() + ")' class=\"antjk\">\n";
                    BeltedorOutValue += "<input type=hidden name=CallalorCount value='" + BeltedorCount.ToString() + "'><b style='color:#ff0000;'>" + BeltedorAllTs.Tsxx_Xzndcz + "</b>\n";
                    BeltedorOutValue += "<input type=radio name=DoChoice value='delerecord' style='Border:0px;'>" + BeltedorAllAn.An_Sc;
                    // The bulk form posts CallalorType=donfordoallchoice together with the
                    // DoChoice radio value delerecord and the numbered checkboxes.
                    BeltedorOutValue += "<input type=hidden name=CallalorType value='donfordoallchoice'>\n";
                    BeltedorOutValue += "<input type=hidden name=CallalorDalvobex value='" + Hegr.CallalorDalvobex + "'>\n";
                    BeltedorOutValue += "<input type=submit value='" + BeltedorAllAn.An_Tj + "' class=\"antjk\" onclick=\"checkclick('" + BeltedorAllTs.Tsxx_Qdczcl + "');\">\n";
                    BeltedorOutValue += "</div>\n";
                    BeltedorOutValue += "</form>\n";
                   
                    //显示翻页按钮
                    BeltedorOutValue += BeltedorGetFun.FunGetPage(Gh, BeltedorRecordAll, BeltedorPageSize, BeltedorPageNow, BeltedorLinkPageHref);
                    break;
            }
            BeltedorOutValue += HdhStruct.AdminRightFot("divelse", "38px");
            return BeltedorOutValue;

        }

    }
}
