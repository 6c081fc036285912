/*
 * Builds the admin table of site columns (CallalorWzlm) for the model chosen by Hegr.lx and the
 * admin's language. Top-level columns are listed, and the one whose id matches Hegr.CallalorLb is
 * expanded with a nested table of its child columns. Each row gets edit, delete and reorder links
 * whose action is sent in CallalorType, and add and edit links open in an iframe through
 * aldaRaOpenIframes. Template names come from left joins on CallalorXtmb against the configured PC
 * and mobile template sets. The extra on/off and template columns are drawn only when lx is "1".
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using FennoNor;
using TalraRa;
using TalraRa.PrivaNix.HdhCrm;
using AldaRaSub;
using System.Data;
using TalraRa.BeltedorModel;
using TalraRa.PrivaNix;
using TalraRa.BeltedorEnum;
namespace PrideRen.Admin
{
   public partial class HdhAdminLmgl

    {
       /// <summary>
       /// 栏目管理列表
       /// </summary>
       public string HdhCatagoryList(BeltedorEnGlobalRequset Hegr, GetBeltedor Gh)
        {
            // One entity used for every top-level row; getDataRow overwrites it each time.
            BeltedorEnCallalorWzlm HdhA = new BeltedorEnCallalorWzlm();
            StringBuilder str = new StringBuilder();
            string AdminHref = Hegr.AdminHref;
            str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
            str.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
            str.Append("<td>");
            str.Append("<b class='white'>一级频道名称</b>");
            str.Append("</td>\n");
            // When lx is "1", extra columns are added to both the header and the rows. The two
            // checks must stay in step, or cells shift under the wrong headings.
            if (Hegr.lx.Equals(1.ToString()))
            {
                str.Append("<td width=\"50\" align='center'><b class='white'>电脑端</b></td>\n");
                str.Append("<td width=\"60\" align='center'><b class='white'>电脑列表</b></td>\n");
                str.Append("<td width=\"50\" align='center'><b class='white'>手机端</b></td>\n");
                str.Append("<td width=\"60\" align='center'><b class='white'>手机列表</b></td>\n");
                str.Append("<td width=\"50\" align='center'><b class='white'>内容</b></td>\n");
            }
            str.Append("<td width=\"280\" align='center'><b class='white'>管理</b></td>\n");
            str.Append("</tr>\n");

            // Top-level columns are those with CallalorLb 0, ordered by CallalorPl, for model lx
            // and the admin's language. The four left joins look up template names in CallalorXtmb
            // by the file field CallalorWj: the PC pair matches template category CallalorPcMb and
            // the mobile pair matches CallalorSjMb. A column with no matching template still
            // appears, with a null name. SqlLiteral doubles quotes in the language code because it
            // sits inside quotes.
            DataTable hdt = AldaRaData.GetDataTable("select\r\n            lm.*\r\n            ,pcmb.CallalorMbm CallalorPcMbm,pclr.CallalorMbm CallalorPclrm \r\n            ,sjmb.CallalorMbm CallalorSjMbm,sjlr.CallalorMbm CallalorSjlrm \r\n            from " + AllVar.SjkQz() + "CallalorWzlm lm \r\n            left join " + AllVar.SjkQz() + "CallalorXtmb pcmb on pcmb.CallalorLb=" + Gh.GhCallalorBeltedor.CallalorPcMb + " and lm.CallalorPcMb=pcmb.CallalorWj\r\n            left join " + AllVar.SjkQz() + "CallalorXtmb pclr on pclr.CallalorLb=" + Gh.GhCallalorBeltedor.CallalorPcMb + " and lm.CallalorPclr=pclr.CallalorWj\r\n            left join " + AllVar.SjkQz() + "CallalorXtmb sjmb on sjmb.CallalorLb=" + Gh.GhCallalorBeltedor.CallalorSjMb + " and lm.CallalorSjMb=sjmb.CallalorWj\r\n            left join " + AllVar.SjkQz() + "CallalorXtmb sjlr on sjlr.CallalorLb=" + Gh.GhCallalorBeltedor.CallalorSjMb + " and lm.CallalorSjlr=sjlr.CallalorWj\r\n            where lm.CallalorYymx=" + AldaRaFun.AldaRaGetNum(Hegr.lx) + " and lm.CallalorLb=0  and lm.CallalorYydh='" + SqlLiteral(Gh.BeltedorAdminLanguageCode) + "'\r\n            order by lm.CallalorPl Asc");
            // The try/finally disposes hdt even if rendering a row throws.
            try
            {
                foreach (DataRow hdr in hdt.Rows)
                {
                    HdhA.getDataRow(hdr);
                    // The joined template names are read by their aliases from the raw row,
                    // because HdhA holds only the column's own fields.
                    string pcmbYj = AldaRaFun.AldaRaObjectToString(hdr["CallalorPcMbm"]);
                    string pclrmbYj = AldaRaFun.AldaRaObjectToString(hdr["CallalorPclrm"]);
                    string sjmbYj = AldaRaFun.AldaRaObjectToString(hdr["CallalorSjMbm"]);
                    string sjlrmbYj = AldaRaFun.AldaRaObjectToString(hdr["CallalorSjlrm"]);
                    str.Append("<tr><td width=\"10\"></td>\n");
                    str.Append("<td>");
                    // The name links back to this page with CallalorLb set to this id, which
                    // expands that column. The column already expanded is drawn with the
                    // "anonered" class instead of "anblue".
                    str.Append(HdhStruct.FunAnBackHrefCss(Gh, "<i class='fa fa-hand-o-right'></i><b>" + HdhA.CallalorId + "：</b>" + HdhA.CallalorMc, AdminHref + "&CallalorLb=" + HdhA.CallalorId, (HdhA.CallalorId.Equals(Hegr.CallalorLb.ToString())) ? "anonered" : "anblue", "100%;text-align:left;", ""));
                    str.Append("</td>\n");
                    if (Hegr.lx.Equals(1.ToString()))
                    {
                        // On/off fields show 开启 only for the exact value "y"; any other value,
                        // including empty, shows 关闭.
                        str.Append("<td align='center'>" + (HdhA.CallalorYn.Equals("y") ? "开启" : "关闭") + "</td>\n");
                    str.Append("<td align='center'><input type='text' style='width:50px;' value='" + pcmbYj + "' class='anyellowpale'/></td>\n");
                    str.Append("<td align='center'>" + (HdhA.CallalorSj.Equals("y") ? "开启" : "关闭") + "</td>\n");
                    str.Append("<td align='center'><input type='text' style='width:50px;' value='" + sjmbYj + "' class='anyellowpale'/></td>\n");
                    // CallalorHtml is read as a number and shown as the name of the matching
                    // BeltedorMainEnum.HtmlText member. A number with no member makes Enum.GetName
                    // return null, which adds nothing to the cell.
                    str.Append("<td align='center'>" + Enum.GetName(typeof(BeltedorMainEnum.HtmlText), AldaRaFun.AldaRaGetNum(HdhA.CallalorHtml)) + "</td>\n");
                    }
                    str.Append("<td align='center'>");
                    // Adding child columns needs its own right, _boolDonforejlmmenugl, which is
                    // separate from the edit and delete right.
                    if (Gh._boolDonforejlmmenugl)
                    {
                        str.Append("<a class='antwo_red' onclick=\"aldaRaOpenIframes('新增“" + HdhA.CallalorMc + "”下子栏目','92%;','" + AdminHref + "&CallalorType=add&CallalorLb=" + HdhA.CallalorId + "','modelLable','add" + HdhA.CallalorId + "','hdhztl','hdhtckall','10')\">新增子栏目</a>");
                    }
                    // Edit and delete appear when _boolDonforyjlmmenugl is set or FunGetAdminQx
                    // returns 0; the up and down links below have no check.
                    if (Gh._boolDonforyjlmmenugl || BeltedorGetFun.FunGetAdminQx() == 0)
                    {
                        str.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('修改“" + HdhA.CallalorMc + "”一级栏目','92%;','" + AdminHref + "&CallalorType=add&CallalorId=" + HdhA.CallalorId + "&CallalorLb=" + HdhA.CallalorLb + "','modelLable','addxg" + HdhA.CallalorId + "','hdhztl','hdhtckall','10')\">修改</a>");
                        str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, AdminHref + "&CallalorType=del&CallalorId=" + HdhA.CallalorId + "&CallalorLb=" + HdhA.CallalorLb + "", "anblue", BeltedorAllTs.Tsxx_Qdsccjl));

                    }

                    // ∧ and ∨ send upp and dnn with the id and CallalorLb, and each link carries
                    // its own prompt text.
                    str.Append(HdhStruct.FunAnBackHrefCssTsxx("∧", AdminHref + "&CallalorType=upp&CallalorId=" + HdhA.CallalorId + "&CallalorLb=" + HdhA.CallalorLb + "", "anblue", BeltedorAllTs.Tsxx_Xqyyw));
                    str.Append(HdhStruct.FunAnBackHrefCssTsxx("∨", AdminHref + "&CallalorType=dnn&CallalorId=" + HdhA.CallalorId + "&CallalorLb=" + HdhA.CallalorLb + "", "anblue", BeltedorAllTs.Tsxx_Xhyyw));
                    str.Append("</td>\n");
                    str.Append("</tr>\n");
                    // Only the row whose id, turned into a number by AldaRaGetNum, equals
                    // Hegr.CallalorLb is expanded with its child table.
                    if (Hegr.CallalorLb.Equals(AldaRaFun.AldaRaGetNum(HdhA.CallalorId)))
                    {
                        // Child entity, also used for every child row and overwritten each time.
                        BeltedorEnCallalorWzlm HdhB = new BeltedorEnCallalorWzlm();
                        // colspan 10 lets the nested table span the row whatever number of columns
                        // lx turned on.
                        str.Append("<tr><td width=\"10\"></td><td colspan='10'>");
                        str.Append("<table border=\"0\" width=\"100%\" cellapdding=\"15\" cellspacing='0' class=\"lb\">\n");
                        str.Append("<tr class='bjsls'><td width=\"10\"></td>\n");
                        str.Append("<td>");
                        str.Append("<b class='white'>二级栏目名称</b>");
                        str.Append("</td>\n");
                        // Child rows add a 所属模型 column, filled from the function-module join
                        // below.
                        str.Append("<td width=80 align='center'><b class='white'>所属模型</b></td>\n");
                        // For lx "1" child rows show seven extra columns, adding the PC and mobile
                        // content templates that the top level leaves out.
                        if (Hegr.lx.Equals(1.ToString()))
                        {
                            str.Append("<td width=\"50\" align='center'><b class='white'>电脑端</b></td>\n");
                            str.Append("<td width=\"60\" align='center'><b class='white'>电脑列表</b></td>\n");
                            str.Append("<td width=\"60\" align='center'><b class='white'>电脑内容</b></td>\n");
                            str.Append("<td width=\"50\" align='center'><b class='white'>手机端</b></td>\n");
                            str.Append("<td width=\"60\" align='center'><b class='white'>手机列表</b></td>\n");
                            str.Append("<td width=\"60\" align='center'><b class='white'>手机内容</b></td>\n");
                            str.Append("<td width=\"60\" align='center'><b class='white'>内容类型</b></td>\n");
                        }
                        str.Append("<td width=\"180\" align='center'><b class='white'>管理</b></td>\n");
                        str.Append("</tr>\n");
                        // Uses the same template joins as the top level, plus CallalorGnmk matched
                        // on CallalorMs = CallalorBh to fetch the module name. Children are the
                        // rows whose CallalorLb equals the expanded id, in the same model and
                        // language, ordered by CallalorPl.
                        DataTable dt = AldaRaData.GetDataTable("select \r\n                        lm.*  \r\n                        ,pcmb.CallalorMbm CallalorPcMbm,pclr.CallalorMbm CallalorPclrm \r\n                        ,sjmb.CallalorMbm CallalorSjMbm,sjlr.CallalorMbm CallalorSjlrm \r\n                        ,gnmk.CallalorGl CallalorGnmkm\r\n                        from " + AllVar.SjkQz() + "CallalorWzlm lm\r\n                        left join " + AllVar.SjkQz() + "CallalorXtmb pcmb on pcmb.CallalorLb=" + Gh.GhCallalorBeltedor.CallalorPcMb + " and lm.CallalorPcMb=pcmb.CallalorWj\r\n                        left join " + AllVar.SjkQz() + "CallalorXtmb pclr on pclr.CallalorLb=" + Gh.GhCallalorBeltedor.CallalorPcMb + " and lm.CallalorPclr=pclr.CallalorWj\r\n                        left join " + AllVar.SjkQz() + "CallalorXtmb sjmb on sjmb.CallalorLb=" + Gh.GhCallalorBeltedor.CallalorSjMb + " and lm.CallalorSjMb=sjmb.CallalorWj\r\n                        left join " + AllVar.SjkQz() + "CallalorXtmb sjlr on sjlr.CallalorLb=" + Gh.GhCallalorBeltedor.CallalorSjMb + " and lm.CallalorSjlr=sjlr.CallalorWj\r\n                        left join " + AllVar.SjkQz() + "CallalorGnmk gnmk on lm.CallalorMs=gnmk.CallalorBh \r\n                        where lm.CallalorYymx=" + AldaRaFun.AldaRaGetNum(Hegr.lx) + "  and lm.CallalorLb=" + Hegr.CallalorLb + "  and lm.CallalorYydh='" + SqlLiteral(Gh.BeltedorAdminLanguageCode) + "'\r\n                        order by lm.CallalorPl Asc");
                        try
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                // getDataRow refills HdhB, while the joined names again come from
                                // the raw row by alias.
                                HdhB.getDataRow(dr);
                                string pcmb = AldaRaFun.AldaRaObjectToString(dr["CallalorPcMbm"]);
                                string pclrmb = AldaRaFun.AldaRaObjectToString(dr["CallalorPclrm"]);
                                string sjmb = AldaRaFun.AldaRaObjectToString(dr["CallalorSjMbm"]);
                                string sjlrmb = AldaRaFun.AldaRaObjectToString(dr["CallalorSjlrm"]);
                                string gnmk = AldaRaFun.AldaRaObjectToString(dr["CallalorGnmkm"]);
                                str.Append("<tr><td width=\"10\"></td>\n");
                                str.Append("<td>");
                                str.Append("<b>" + HdhB.CallalorId + "：</b>" + HdhB.CallalorMc);
                                str.Append("</td>\n");
                                str.Append("<td align='center'>" + gnmk + "</td>\n");
                                if (Hegr.lx.Equals(1.ToString()))
                                {
                                    str.Append("<td align='center'>" + (HdhB.CallalorYn.Equals("y") ? "开启" : "关闭") + "</td>\n");
                                    str.Append("<td align='center'><input type='text' style='width:40px;' value='" + pcmb + "' class='anyellowpale'/></td>\n");
                                    str.Append("<td align='center'><input type='text' style='width:40px;' value='" + pclrmb + "' class='anyellowpale'/></td>\n");
                                    str.Append("<td align='center'>" + (HdhB.CallalorSj.Equals("y") ? "开启" : "关闭") + "</td>\n");
                                    str.Append("<td align='center'><input type='text' style='width:40px;' value='" + sjmb + "' class='anyellowpale'/></td>\n");
                                    str.Append("<td align='center'><input type='text' style='width:40px;' value='" + sjlrmb + "' class='anyellowpale'/></td>\n");
                                    str.Append("<td align='center'>" + Enum.GetName(typeof(BeltedorMainEnum.HtmlText), AldaRaFun.AldaRaGetNum(HdhB.CallalorHtml)) + "</td>\n");
                                }
                                str.Append("<td align='center'>");
                                // Uses the same permission rule as the top level. Child rows get
                                // no add link, so this list shows two levels only.
                                if (Gh._boolDonforyjlmmenugl || BeltedorGetFun.FunGetAdminQx() == 0)
                                {
                                    // Child links pass the parent's id (HdhA.CallalorId) as
                                    // CallalorLb, not the child's own CallalorLb field.
                                    str.Append("<a class='anblue' onclick=\"aldaRaOpenIframes('修改“" + HdhB.CallalorMc + "”二级栏目','92%;','" + AdminHref + "&CallalorType=add&CallalorId=" + HdhB.CallalorId + "&CallalorLb=" + HdhA.CallalorId + "','modelLable','addxg" + HdhB.CallalorId + "','hdhztl','hdhtckall','10')\">修改</a>");
                                    str.Append(HdhStruct.FunAnBackHrefCssTsxx(BeltedorAllAn.An_Sc, AdminHref + "&CallalorType=del&CallalorId=" + HdhB.CallalorId + "&CallalorLb=" + HdhA.CallalorId + "", "anblue", BeltedorAllTs.Tsxx_Qdsccjl));
                                }
                                str.Append(HdhStruct.FunAnBackHrefCssTsxx("∧", AdminHref + "&CallalorType=upp&CallalorId=" + HdhB.CallalorId + "&CallalorLb=" + HdhA.CallalorId + "", "anblue", BeltedorAllTs.Tsxx_Xqyyw));
                                str.Append(HdhStruct.FunAnBackHrefCssTsxx("∨", AdminHref + "&CallalorType=dnn&CallalorId=" + HdhB.CallalorId + "&CallalorLb=" + HdhA.CallalorId + "", "anblue", BeltedorAllTs.Tsxx_Xhyyw));
                                str.Append("</td>\n");
                                str.Append("</tr>\n");
                            }
                        }
                        finally
                        {
                            // The child table is disposed before the outer loop moves on to the
                            // next top-level row.
                            if (null != dt)
                            {
                                dt.Dispose();
                            }
                        }
                        str.Append("</table>\n");
                        str.Append("</td></tr>");
                    }
                }
            }
            finally
            {
                if (null != hdt)
                {
                    hdt.Dispose();
                }
            }
            // Closes the outer table; with no rows, only the header row is returned.
            str.Append("</table>\n");
            return str.ToString();
        }

       /// <summary>
       /// Doubles single quotes in a value placed inside a quoted SQL literal: it's becomes it''s.
       /// Null gives an empty string.
       /// </summary>
       private static string SqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
