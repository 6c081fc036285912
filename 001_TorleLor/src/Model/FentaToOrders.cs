/*
 * Builds the HTML and performs the database writes behind a member's cart and order pages, in two
 * pairs of static methods: HdhDnShoppingCar with HdhDnOrdersData, and HdhSjShoppingCar with
 * HdhSjOrdersData. Each method reads the session member name and switches on a request type value.
 * Action branches change tables and then call a prompt or redirect helper. The default branch
 * renders a page into a StringBuilder, which the method returns. A cart checkout copies
 * CallalorGwc rows into CallalorDdMx detail rows under a freshly generated order number, then
 * writes one CallalorDdGl header. The order methods read those rows back, offer payment methods
 * from CallalorZfsz and, on "payok", route by the chosen method's type. The methods share no state
 * in memory, only tables and request values. The rendered forms post back CallalorType values
 * ("modi", "payok") and links carry others ("jsdd", "scsp", "ztgl", "qxdd"), so each page render
 * and the action that follows it make up one request cycle.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using TalraRa.HdhModel;
using TalraRa.HdhEnum;
using TalraRa.PrivaNix;
using FennoNor;
using AldaRaSub;
using TalraRa;
using TalraRa.HdhPublic;
using System.Web;
using TorleLor.Share;
using HdhDdzt = TalraRa.HdhEnum.HdhMainEnum.HdhDdzt;
using HdhZkzt = TalraRa.HdhEnum.HdhMainEnum.HdhZkzt;
using HdhDataType = TalraRa.HdhEnum.HdhMainEnum.HdhDataType;

namespace TorleLor.Model
{
    /// <summary>
    /// 付款表单
    /// </summary>
    public class FentaToOrders
    {
        /// <summary>
        /// 电脑购物车
        /// </summary>
        /// <param name="Gh">通用实体</param>
        /// <param name="Hegr">请求实体</param>
        /// <param name="HeHysj">用户实体</param>
        /// <returns></returns>
        public static string HdhDnShoppingCar(GetHdh Gh, HdhEnGlobalRequset Hegr, HdhEnCallalorHysj HeHysj)
        {
            // The session member name is the key for cart rows: every CallalorGwc query in this
            // method filters CallalorYh on it. Delivery addresses and the order header use the
            // member id in strUid instead.
            string UserName = AldaRaFun.AldaRaGetSesVal(AllVar.SesMem);
            System.Text.StringBuilder sbHy = new System.Text.StringBuilder();
            string CallalorKenbest = Hegr.CallalorKenbest;
            string CallalorType = Hegr.CallalorType;
            string strSql,strName,strTel, strAddress;
            string adminhref = Hegr.AdminHref;
            string strLinkman;
            string strPostalcode;
            string strEmail;
            // The running total of the rendered cart lines. Only the default view adds to it.
            double dblAllPrice = 0.0;
            // The member id copied from HeHysj. It fills the header's CallalorUid and selects the
            // member's rows in CallalorShdz.
            string strUid = HeHysj.CallalorId;
            // One entity object is reused for each address row in the default view; its fields are
            // overwritten on every pass.
            HdhEnCallalorShdz HeShdz = new HdhEnCallalorShdz();
            // "jsdd" turns the cart into an order, "modi" saves edited quantities and "scsp"
            // removes one product. Any other value renders the cart form. Only the default branch
            // appends to sbHy, so the action branches return an empty string if the helper they
            // call returns.
            switch (CallalorType)
            {
                case "jsdd":
                    // The order type written to the header. In this method it is "1" on every
                    // path, whether or not the cart has rows.
                    string CallalorDdlx = "1";
                    double dblCp, dblAll;
                    dblCp = 0;
                    dblAll = 0;
                    // The delivery address id comes from the CallalorShdz value that the checkout
                    // button script adds to the URL. AldaRaGetNum turns it into an int, so only a
                    // number reaches the header insert.
                    int intShdz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorShdz"));

                    string strShdz = intShdz.ToString();
                    string strDdh;//订单号
                    // Candidate order numbers are generated until one has no match in
                    // CallalorDdgl. The header and all of its detail rows then share a number that
                    // no existing order uses.
                    do
                    {
                        strDdh = AldaRaFun.AldaRaGetDateToString(5, 1);
                        strSql = "select Count(CallalorDdh) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                    } while (AldaRaData.CountCmd(strSql) > 0);
                    // In this query column 2 is CallalorSl and column 3 is CallalorDw. That is the
                    // reverse of the default view's query, so strTel and strAddress hold different
                    // fields here than they do there.
                    strSql = "select CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorSphh,CallalorGgmc From " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "'";
                    using (DataTable dtGwc = AldaRaData.GetDataTable(strSql))
                    {
                        // With an empty cart no detail rows are inserted, but a header with amount
                        // 0 is still written below.
                        if (dtGwc.Rows.Count > 0)
                        {
                            CallalorDdlx = "1";
                            foreach (DataRow drGwc in dtGwc.Rows)
                            {
                                // strSql briefly holds the product id from column 0. It is
                                // overwritten two lines later by the insert statement that embeds
                                // it.
                                strSql = drGwc[0].ToString();//产品ID
                                strName = drGwc[1].ToString();//单价
                                strTel = drGwc[2].ToString();//数量
                                strAddress = drGwc[3].ToString();//单位
                                strLinkman = drGwc[4].ToString();
                                strPostalcode = drGwc[5].ToString();
                                // The line amount is column 1 times column 2. For example, 12.5 ×
                                // 3 = 37.5, which is added to dblAll for the header total.
                                dblCp = System.Convert.ToDouble(strName) * System.Convert.ToDouble(strTel);
                                dblAll = dblAll + dblCp;
                                // Product id, price and quantity are spliced in unquoted as
                                // numbers; unit and the two text columns are quoted. strDdh ties
                                // each detail row to the header inserted below.
                                strSql = "insert into " + AllVar.SjkQz() + "CallalorDdMx(CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorDdh,CallalorSphh,CallalorGgmc) values(" + strSql + "," + strName + "," + strTel + ",'" + strAddress + "','" + strDdh + "','" + strLinkman + "','" + strPostalcode + "')";
                                AldaRaData.ExecuteCmd(strSql);
                            }
                        }
                    }
                    // The member's cart is emptied once all of its rows have been copied, so a
                    // checkout uses up the cart.
                    strSql = "Delete From " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "'";
                    AldaRaData.ExecuteCmd(strSql);
                    dblAll = dblAll * System.Convert.ToDouble(HeHysj.CallalorHyGwzk);
                    // The header starts at status 1. It stores the discounted total, the member
                    // id, the address id, the order type and CallalorPcsj 'p'. The insert in
                    // HdhSjShoppingCar leaves CallalorPcsj out.
                    strSql = "insert into " + AllVar.SjkQz() + "CallalorDdGl(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorUid,CallalorShdz,CallalorDdlx,CallalorPcsj) values('" + strDdh + "'," + dblAll.ToString() + ",1," + strUid + "," + strShdz + "," + CallalorDdlx + ",'p')";
                    AldaRaData.ExecuteCmd(strSql);
                    // After the prompt the user goes to the order list page
                    // (CallalorKenbest=ddgl).
                    AldaRaFun.AldaRaPromptBox("操作成功！", "?CallalorKenbest=ddgl");
                    break;
                case "modi":
                    // The rendered form has one quantity input per cart product, named CallalorSl
                    // followed by the product id. This loop reads each one back by that name.
                    strSql = "select CallalorCp From " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "'";
                    using (DataTable dtGwc = AldaRaData.GetDataTable(strSql))
                    {
                        foreach (DataRow drGwc in dtGwc.Rows)
                        {
                            // intShdz is the variable declared in the jsdd case and is reused here
                            // for the posted quantity. Whatever AldaRaGetNum returns for the field
                            // becomes the stored quantity.
                            intShdz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSl" + drGwc[0].ToString()));

                            strName = intShdz.ToString();//数量
                            // The update matches both the member name and the product id, so only
                            // this member's row for that product changes.
                            strSql = "update " + AllVar.SjkQz() + "CallalorGwc Set CallalorSl=" + strName + " Where CallalorYh='" + UserName + "' And CallalorCp=" + drGwc[0].ToString();
                            AldaRaData.ExecuteCmd(strSql);
                        }
                        // A single prompt is shown after all rows are updated, even when the cart
                        // was empty.
                        AldaRaFun.AldaRaPromptBox("操作成功！", adminhref);
                    }
                    break;
                case "scsp":
                    // The product id comes from the delete link built in the default view
                    // (CallalorType=scsp&CallalorCp=id). It passes through AldaRaGetNum before it
                    // is spliced into the delete statement.
                    intShdz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCp"));

                    strName = intShdz.ToString();//产品id
                    strSql = "delete from " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "' And CallalorCp=" + strName;
                    AldaRaData.ExecuteCmd(strSql);
                    // Goes straight back to the cart page, without a prompt.
                    AldaRaFun.AldaRaToDirection(adminhref);
                    break;
                default:
                    // Default view: a table wrapped around a form that posts to ?action=ok. The
                    // hidden CallalorType "modi" added further down routes that post to the
                    // quantity branch.
                    sbHy.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" >\n");
                    sbHy.Append("<form action=\"?action=ok\" method=\"post\">\n");
                    sbHy.Append("<tr class=\"bt\"><td width=\"10\"></td>\n");
                    sbHy.Append("<td width=\"50\"></td>\n");
                    sbHy.Append("<td>\n商品信息</td>\n");
                    sbHy.Append("<td width=\"100\">\n单价</td>\n");
                    sbHy.Append("<td width=\"100\">\n数量</td>\n");
                    sbHy.Append("<td width=\"100\">\n金额(元)</td>\n");
                    sbHy.Append("<td width=\"100\">\n操作</td>\n");
                    sbHy.Append("</tr>\n");
                    // Cart rows stored under the session id are moved to the member name when that
                    // name is longer than two characters and differs from the session id. Items
                    // added under the session id then show up in the member's cart.
                    if (UserName.Trim().Length > 2 && (!UserName.Trim().Equals(Hegr.HdhGetSessionId.Trim())))
                    {
                        strSql = "update " + AllVar.SjkQz() + "CallalorGwc set CallalorYh='" + UserName + "' where CallalorYh='" + Hegr.HdhGetSessionId + "'";
                        AldaRaData.ExecuteCmd(strSql);
                    }
                    // A correlated subquery fetches each product's CallalorTp from CallalorWzLr,
                    // so every cart row carries its image path.
                    strSql = "select CallalorCp,CallalorDj,CallalorDw,CallalorSl,CallalorSphh,CallalorGgmc,(select CallalorTp from " + AllVar.SjkQz() + "CallalorWzLr where CallalorId=" + AllVar.SjkQz() + "CallalorGwc.CallalorCp) as CallalorTp From " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "'";
                    using (DataTable dtGwc = AldaRaData.GetDataTable(strSql))
                    {
                        // The cart row count decides whether addresses are listed and whether the
                        // buttons are enabled. A count of 0 gives disabled buttons and no address
                        // section.
                        int intShdzId = dtGwc.Rows.Count;
                        foreach (DataRow drGwc in dtGwc.Rows)
                        {
                            strSql = drGwc[0].ToString();//产品ID
                            strName = drGwc[1].ToString();//单价
                            // In this query column 2 is CallalorDw and column 3 is CallalorSl.
                            // strTel is therefore shown as the unit in brackets, and strAddress
                            // fills the quantity input.
                            strTel = drGwc[2].ToString();//单位
                            strAddress = drGwc[3].ToString();//数量
                            strLinkman = drGwc[4].ToString();
                            strPostalcode = drGwc[5].ToString();
                            // strEmail holds the line amount as text, column 1 × column 3. For
                            // example, "12.5" × "3" gives "37.5".
                            strEmail = (Convert.ToDouble(strName) * Convert.ToDouble(strAddress)).ToString();
                            // strDdh is reused here as the image URL, HdhUpWj.UpWj_Djml followed
                            // by the row's CallalorTp.
                            strDdh = HdhUpWj.UpWj_Djml + drGwc["CallalorTp"].ToString();
                            // The total adds AldaRaGetDouble(strEmail, 2), while the amount cell
                            // below shows the unconverted strEmail text.
                            dblAllPrice = dblAllPrice + AldaRaFun.AldaRaGetDouble(strEmail, 2);
                            // One extra query per cart row looks up the product name by id.
                            string strMc = AldaRaData.GetFieldValue("select CallalorMc From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + strSql, "CallalorMc");
                            sbHy.Append("<tr>\n");
                            sbHy.Append("<td></td>\n");
                            sbHy.Append("<td><img src=\"" + strDdh + "\" style='width:50px;'></td>\n");
                            sbHy.Append("<td>\n");
                            sbHy.Append(strMc);
                            // The bracketed note appears only when column 4 has a value. Column 5
                            // is placed before it with " / " when that is also set, so "L" and
                            // "red" render as "(red / L)".
                            if (!string.IsNullOrEmpty(strLinkman))
                            {
                                sbHy.Append("<br><i>(");
                                if (!string.IsNullOrEmpty(strPostalcode))
                                {
                                    sbHy.Append(strPostalcode + " / ");
                                }
                                sbHy.Append(strLinkman);
                                sbHy.Append(")</i>");
                            }
                            sbHy.Append("</td>\n");
                            sbHy.Append("<td align='center'>\n" + AldaRaFun.AldaRaKeepNumeric(strName) + "(元)</td>\n");
                            // The input name CallalorSl plus the product id is the name the "modi"
                            // branch reads back. The bracket after it shows column 2.
                            sbHy.Append("<td align='center'>\n" + HdhStruct.BtnSubList("CallalorSl" + strSql, strAddress, "text\" style=\"width:30px;") + "(" + strTel + ")</td>\n");
                            sbHy.Append("<td align='center'>\n" + strEmail + "(元)</td>\n");
                            // The delete link calls this method again with CallalorType=scsp and
                            // the product id.
                            sbHy.Append("<td align='center'>\n" + HdhStruct.FunAnBackHrefCssTsxx("删除", adminhref + "&CallalorType=scsp&CallalorCp=" + strSql) + "</td>\n");
                            sbHy.Append("<tr>\n");
                        }
                        // The table is cleared and disposed inside the using block; the using
                        // disposes it again on exit.
                        dtGwc.Clear(); dtGwc.Dispose();
                        sbHy.Append("<tr><td></td><td colspan='4' align='left'><b>收货地址：</b><br></td></tr>");
                        // Addresses are listed only when the cart has rows. With an empty cart the
                        // form has no CallalorShdz element at all.
                        if (intShdzId > 0)
                        {
                            strSql = "select CallalorXm,CallalorSjhm,CallalorLxdh,CallalorQy,CallalorLxdz,CallalorYzbm,CallalorYn,CallalorId from " + AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + strUid;
                            using (DataTable dtUser = AldaRaData.GetDataTable(strSql))
                            {
                                if (dtUser.Rows.Count > 0)
                                {
                                    foreach (DataRow drShdz in dtUser.Rows)
                                    {
                                        HeShdz.CallalorXm = drShdz[0].ToString();
                                        HeShdz.CallalorSjhm = drShdz[1].ToString();
                                        HeShdz.CallalorLxdh = drShdz[2].ToString();
                                        HeShdz.CallalorQy = drShdz[3].ToString();
                                        HeShdz.CallalorLxdz = drShdz[4].ToString();
                                        HeShdz.CallalorYzbm = drShdz[5].ToString();
                                        HeShdz.CallalorYn = drShdz[6].ToString();
                                        HeShdz.CallalorId = drShdz[7].ToString();
                                        sbHy.Append("<tr><td></td><td colspan=\"4\" align='left'>\n");
                                        // The address flagged CallalorYn "y" is pre-checked. All
                                        // radios share the name CallalorShdz and the id Shdz, and
                                        // the checkout script looks up both.
                                        if (HeShdz.CallalorYn == "y")
                                        {
                                            sbHy.Append("<input type=\"radio\" id=\"Shdz\" checked value=\"" + HeShdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                        }
                                        else
                                        {
                                            sbHy.Append("<input type=\"radio\" id=\"Shdz\" value=\"" + HeShdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                        }
                                        // The line reads name/region plus
                                        // address【postcode】/mobile/phone, taken from columns 0, 3,
                                        // 4, 5, 1 and 2.
                                        sbHy.Append(HeShdz.CallalorXm + "/" + HeShdz.CallalorQy + HeShdz.CallalorLxdz + "【" + HeShdz.CallalorYzbm + "】/" + HeShdz.CallalorSjhm + "/" + HeShdz.CallalorLxdh);
                                        sbHy.Append("</td><td></td><tr>\n");
                                    }
                                }
                                else
                                {
                                    // With no saved address a hidden CallalorShdz of 0 is written.
                                    // The checkout script then falls back to this element through
                                    // id Shdz and sends 0.
                                    sbHy.Append("<input type='hidden' name=\"CallalorShdz\" id=\"Shdz\" value='0'>\n");
                                }
                            }
                        }
                        sbHy.Append("<tr><td></td><td colspan='4' align='left'><b>支付方式：</b><br></td></tr>");
                        strSql = "";
                        sbHy.Append("<tr><td></td><td colspan=\"4\">\n");
                        // The discount lines appear only when the factor text is not exactly "1".
                        // A factor of "1.0" would still show them.
                        if (HeHysj.CallalorHyGwzk != "1")
                        {
                            sbHy.Append("订单金额：" + dblAllPrice.ToString() + @"元<br>
                                折扣：" + HeHysj.CallalorHyGwzk + "<br>");
                        }
                        // The payable amount is the parsed factor times the total. For example,
                        // 0.9 × 37.5 = 33.75, the same figure jsdd stores.
                        sbHy.Append("应付总金额：" + (AldaRaFun.AldaRaGetDoubleAll(HeHysj.CallalorHyGwzk) * dblAllPrice).ToString() + "元<br>");
                        // An empty cart renders both buttons disabled.
                        if (intShdzId == 0)
                        {
                            sbHy.Append(HdhStruct.BtnSubList("CallalorSubmit", "修改", "submit", "xan_black\" disabled onclick=\"checkclick('确认此操作？?');"));
                            sbHy.Append(HdhStruct.BtnSubList("CallalorSubmit", "结算", "button", "xan_green\" disabled onclick=\"if(confirm('确认此操作？?')==true){location.href='" + adminhref + "&CallalorType=jsdd';};"));
                        }
                        else
                        {
                            // The submit button posts the whole form. Its hidden CallalorType
                            // "modi" makes the next call save the quantity inputs.
                            sbHy.Append(HdhStruct.BtnSubList("CallalorSubmit", "修改", "submit", "xan_black\" onclick=\"checkclick('确认此操作？?');"));
                            // The checkout button does not submit the form. It navigates to
                            // CallalorType=jsdd and appends the value of the checked CallalorShdz
                            // radio, or of the element with id Shdz when none is checked.
                            // Quantities edited but not saved are not sent.
                            sbHy.Append(HdhStruct.BtnSubList("CallalorSubmit", "结算", "button", "xan_green\" onclick=\"if(confirm('确认此操作？?')==true){location.href='" + adminhref + "&CallalorType=jsdd&CallalorShdz='+(document.querySelector('input[name=CallalorShdz]:checked')||document.getElementById('Shdz')).value;};"));
                        }

                        // CallalorKenbest is posted back so the next request reaches the same
                        // page.
                        sbHy.Append(HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest));
                        sbHy.Append(HdhStruct.BtnSubHide("CallalorType", "modi"));
                        sbHy.Append("</td><td></td><tr>\n");
                    }
                    sbHy.Append("</form>\n");
                    sbHy.Append("</table>\n");
                    break;
            }
            return sbHy.ToString();
        }





        /// <summary>
        /// 电脑订单信息
        /// </summary>
        /// <param name="Gh">通用实体</param>
        /// <param name="Hegr">请求实体</param>
        /// <param name="HeHysj">用户实体</param>
        /// <returns></returns>
        public static string HdhDnOrdersData(GetHdh Gh, HdhEnGlobalRequset Hegr, HdhEnCallalorHysj HeHysj)
        {
            // The session name is used only for the balance lookup in "payok". Everything else in
            // this method keys orders by the member id in uid.
            string UserName = AldaRaFun.AldaRaGetSesVal(AllVar.SesMem);
            StringBuilder sbHy = new StringBuilder();
            DataTable dtXx;
            string uid = HeHysj.CallalorId;
            string strSql = "";
            string strKtgs = "";
            string CallalorKenbest = Hegr.CallalorKenbest,CallalorType= Hegr.CallalorType;
            string strGoAndBack, strBalance, strPayMode, strDdh, strZffs, strDdlx, strHighnow, strIsFk, strDdje;
            string strGsmc, strGswz, strKtdh;
            // In the detail view wall sums the order's line amounts. Comparing it with the stored
            // amount decides whether the discount lines are shown.
            double wall = 0.0;
            string adminhref = Hegr.AdminHref, strFunAndParameter="";
            HdhEnCallalorShdz HeShdz=new HdhEnCallalorShdz();
            // The posted CallalorDdzt selects a status tab and a filter. Its value 0 means "all"
            // in the list view.
            string mystu = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDdzt")).ToString();    //订单状态
            // There is one CSS class per tab, indexed by status, and the current status gets
            // "xan_blue". Only status values 0 to 6 have an entry in these seven slots.
            string[] ajaxstatus = new string[] { "xan_green", "xan_green", "xan_green", "xan_green", "xan_green", "xan_green", "xan_green" };
            ajaxstatus[Convert.ToInt16(mystu)] = "xan_blue";

            sbHy.Append("<dl>\n");
            // With lx 2 the tabs are labelled from HdhZkzt and every link gets &Lx=2. Otherwise
            // the tabs are labelled from HdhDdzt with the 订单 suffix.
            if (AldaRaFun.AldaRaGetNum(Hegr.lx) == 2)
            {
                adminhref += "&Lx=2";
                sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, "所有的捐款", adminhref, ajaxstatus[0]));
                // Each enum value both fills the tab's CallalorDdzt link and indexes ajaxstatus,
                // so the values of these enums have to stay within 0–6.
                foreach (int hsty in Enum.GetValues(typeof(HdhZkzt)))
                {
                    sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, Enum.GetName(typeof(HdhZkzt), hsty), adminhref + "&CallalorDdzt=" + hsty.ToString(), ajaxstatus[hsty]));
                }
            }
            else
            {
                sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, "所有订单", adminhref, ajaxstatus[0]));
                foreach (int hsty in Enum.GetValues(typeof(HdhDdzt)))
                {
                    sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, Enum.GetName(typeof(HdhDdzt), hsty) + "订单", adminhref + "&CallalorDdzt=" + hsty.ToString(), ajaxstatus[hsty]));
                }
            }
            sbHy.Append("</dl>\n");
            // "list" shows one order, "ztgl" confirms receipt, "scsp" deletes, "payok" applies the
            // chosen payment and "qxdd" cancels. Any other value renders the paged order list.
            switch (CallalorType)
            {

                case "list":	//查看订单详情状态管理
                    // The order number comes from the request. Single quotes are doubled because
                    // the number is placed inside a quoted SQL literal.
                    strDdh = (AldaRaFun.AldaRaRequest("CallalorDdh") ?? "").Replace("'", "''");
                    strSql = @"select CallalorDdzt,CallalorIsFk,CallalorDdje,CallalorZffs,CallalorDdlx,CallalorKtgs 
                    from " + AllVar.SjkQz() + "CallalorDdgl where CallalorDdh='" + strDdh + "'";
                    using (dtXx = AldaRaData.GetDataTable(strSql))
                    {
                        // An unknown order number leads to AldaRaErrorToBack. The lines after it
                        // read Rows[0] and need at least one row.
                        if (dtXx.Rows.Count == 0)
                        {
                            AldaRaFun.AldaRaErrorToBack("记录不存在！");
                        }
                        strGoAndBack = dtXx.Rows[0][0].ToString();
                        // mystu is replaced by the order's stored status. From here on the address
                        // display, the payment section and the courier block follow the order
                        // itself, not the tab in the URL.
                        mystu = strGoAndBack;
                        strGoAndBack = Enum.GetName(typeof(HdhDdzt), AldaRaFun.AldaRaGetNum(mystu)) + "订单";
                        strIsFk = dtXx.Rows[0][1].ToString();
                        // Only the stored value "y" counts as paid; every other value shows as
                        // unpaid.
                        if (strIsFk == "y")
                        {
                            strBalance = "已支付";
                        }
                        else
                        {
                            strBalance = "未支付";
                        }
                        strDdje = dtXx.Rows[0][2].ToString();
                        strPayMode = dtXx.Rows[0][3].ToString();
                        strDdlx = dtXx.Rows[0][4].ToString();
                        strKtgs = dtXx.Rows[0][5].ToString();
                    }
                    sbHy.Append("<form action=\"?action=ok\" method=\"post\">\n");
                    sbHy.Append("<div class=\"hysy\">\n");
                    sbHy.Append("<div class=\"bt\"><b>\n订单号：</b><span>\n" + strDdh + "</span></div>\n");
                    sbHy.Append("<div class=\"c\">\n");
                    sbHy.Append("<dl class=\"a\">\n状态：<b class=\"red\">\n" + strGoAndBack + "</b><span class=\"green\">【" + strBalance + "】</span></dl>\n");
                    sbHy.Append("</div>\n");
                    // Type "1" orders show their product lines. Type "3" orders show only a
                    // recharge heading. Any other type shows neither.
                    if (strDdlx.Equals("1"))
                    {
                        sbHy.Append("<div class=\"bt\"><b>\n商品信息</b></div>\n");
                        sbHy.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" width=\"800\" >\n");
                        sbHy.Append("<tr class=\"bt blue\"><td width=\"50\"></td>\n");
                        sbHy.Append("<td>\n商品信息</td>\n");
                        sbHy.Append("<td width=\"100\">\n单价</td>\n");
                        sbHy.Append("<td width=\"100\">\n数量</td>\n");
                        sbHy.Append("<td width=\"100\">\n金额(元)</td>\n");
                        sbHy.Append("</tr>\n");
                        strSql = "select CallalorCp,CallalorDj,CallalorDw,CallalorSl,CallalorSphh,CallalorGgmc From " + AllVar.SjkQz() + "CallalorDdmx Where CallalorDdh='" + strDdh + "'";
                        using (dtXx = AldaRaData.GetDataTable(strSql))
                        {
                            foreach (DataRow drMx in dtXx.Rows)
                            {
                                string strCp = drMx[0].ToString();//产品ID
                                string strDj = drMx[1].ToString();//单价
                                string strDw = drMx[2].ToString();//单位
                                string strSl = drMx[3].ToString();//数量
                                string strSphh = drMx[4].ToString();
                                string strGgmc = drMx[5].ToString();
                                string strJe = (Convert.ToDouble(strDj) * Convert.ToDouble(strSl)).ToString();
                                // wall accumulates each line's amount after AldaRaGetDoubleAll,
                                // for the comparison further down.
                                wall = wall + AldaRaFun.AldaRaGetDoubleAll(strJe);
                                // Name and image are fetched with two separate single-field
                                // queries per detail line.
                                string strMc = AldaRaData.GetFieldValue("select CallalorMc From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + strCp, "CallalorMc");
                                string strTp = AldaRaData.GetFieldValue("select CallalorTp From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + strCp, "CallalorTp");
                                sbHy.Append("<tr>\n");
                                // The image path is made relative with a "../" prefix, unlike the
                                // cart view's HdhUpWj.UpWj_Djml prefix.
                                sbHy.Append("<td><img src=\"../" + strTp + "\" border=0 width=50 height=50 /></td>\n");
                                sbHy.Append("<td>\n");
                                sbHy.Append(strMc);
                                if (!string.IsNullOrEmpty(strSphh))
                                {
                                    sbHy.Append("<br><i>(");
                                    if (!string.IsNullOrEmpty(strGgmc))
                                    {
                                        sbHy.Append(strGgmc + " / ");
                                    }
                                    sbHy.Append(strSphh);
                                    sbHy.Append(")</i>");
                                }
                                sbHy.Append("</td>\n");
                                sbHy.Append("<td align='center'>\n" + AldaRaFun.AldaRaKeepNumeric(strDj) + "(元)</td>\n");
                                sbHy.Append("<td align='center'>\n" + strSl + "(" + strDw + ")</td>\n");
                                sbHy.Append("<td align='center'>\n" + strJe + "(元)</td>\n");
                                sbHy.Append("<tr>\n");
                            }
                            dtXx.Clear(); dtXx.Dispose();
                        }
                        sbHy.Append("</table>\n");
                    }
                    else if (strDdlx.Equals("3"))
                    {
                        sbHy.Append("<div class=\"bt\"><b>\n在线充值</b></div>\n");
                    }
                    // The struck-out original amount and the discount appear only when the
                    // member's factor is not "1" and the summed lines differ from the stored
                    // amount. For example, lines summing to 37.5 against a stored 33.75 show both.
                    // A type "3" order has no lines and wall stays 0.
                    if (HeHysj.CallalorHyGwzk != "1" && wall != AldaRaFun.AldaRaGetDoubleAll(strDdje))
                    {
                        sbHy.Append("<div class=\"bt\"><b class=\"red\">\n<del>");
                        sbHy.Append("订单金额：" + wall.ToString() + "元<br>");
                        sbHy.Append("</del></b></div>\n");
                        sbHy.Append("<div class=\"bt\"><b class=\"red\">\n");
                        sbHy.Append("折扣：" + HeHysj.CallalorHyGwzk + "<br>");
                        sbHy.Append("</b></div>\n");
                    }
                    // The payable figure is the stored header amount, not a recomputation.
                    sbHy.Append("<div class=\"bt\"><b class=\"red\">\n应付总金额：" + strDdje + "元</b></div>\n");
                    // Every order type except recharge lists the member's addresses inside the
                    // payment form. The "payok" branch reads the checked one as CallalorShdz.
                    if (strDdlx != "3")
                    {
                        sbHy.Append("<div class=\"bt\"><b>\n收货地址</b></div>\n");
                        strSql = "select CallalorXm,CallalorSjhm,CallalorLxdh,CallalorQy,CallalorLxdz,CallalorYzbm,CallalorYn,CallalorId from " + AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + uid;
                        using (dtXx = AldaRaData.GetDataTable(strSql))
                        {
                            foreach (DataRow drShdz in dtXx.Rows)
                            {
                                HeShdz.CallalorXm = drShdz[0].ToString();
                                HeShdz.CallalorSjhm = drShdz[1].ToString();
                                HeShdz.CallalorLxdh = drShdz[2].ToString();
                                HeShdz.CallalorQy = drShdz[3].ToString();
                                HeShdz.CallalorLxdz = drShdz[4].ToString();
                                HeShdz.CallalorYzbm = drShdz[5].ToString();
                                HeShdz.CallalorYn = drShdz[6].ToString();
                                HeShdz.CallalorId = drShdz[7].ToString();
                                sbHy.Append("<label for=\"Shdz" + HeShdz.CallalorId + "\" class=\"hyxs\" >\n");
                                // Once the status is above 3 only the default address is printed,
                                // checked. At status 3 or below every address is selectable and
                                // the default is pre-checked.
                                if (Convert.ToInt32(mystu) > 3)
                                {
                                    if (HeShdz.CallalorYn == "y")
                                    {
                                        sbHy.Append("<input type=\"radio\" id=\"Shdz" + HeShdz.CallalorId + "\" checked value=\"" + HeShdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                        sbHy.Append(HeShdz.CallalorXm + "/" + HeShdz.CallalorQy + HeShdz.CallalorLxdz + "【" + HeShdz.CallalorYzbm + "】/" + HeShdz.CallalorSjhm + "/" + HeShdz.CallalorLxdh);
                                    }
                                }
                                else
                                {
                                    if (HeShdz.CallalorYn == "y")
                                    {
                                        sbHy.Append("<input type=\"radio\" id=\"Shdz" + HeShdz.CallalorId + "\" checked value=\"" + HeShdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                    }
                                    else
                                    {
                                        sbHy.Append("<input type=\"radio\" id=\"Shdz" + HeShdz.CallalorId + "\" value=\"" + HeShdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                    }
                                    sbHy.Append(HeShdz.CallalorXm + "/" + HeShdz.CallalorQy + HeShdz.CallalorLxdz + "【" + HeShdz.CallalorYzbm + "】/" + HeShdz.CallalorSjhm + "/" + HeShdz.CallalorLxdh);
                                }
                                sbHy.Append("</label>\n");
                            }
                        }
                    }
                    // The payment section appears only for unpaid orders, and only when
                    // Gh._boolDonforonlinepay is set.
                    if (strIsFk != "y" && Gh._boolDonforonlinepay)
                    {
                        // Recharge orders are offered only methods with CallalorZfms 'p'. Other
                        // orders also get 'a'. "payok" accepts both codes.
                        if (strDdlx == "3")
                        {
                            strSql = "Select CallalorPayId,CallalorZfm from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorZfms='p' And CallalorYn='y'";
                        }
                        else
                        {
                            strSql = "Select CallalorPayId,CallalorZfm from " + AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='p' Or CallalorZfms='a') And CallalorYn='y'";
                        }
                        using (dtXx = AldaRaData.GetDataTable(strSql))
                        {
                            if (dtXx.Rows.Count > 0)
                            {
                                // The method list and the pay button appear only while the order's
                                // status is 1.
                                if (AldaRaFun.AldaRaGetNum(mystu) == 1)
                                {
                                    sbHy.Append("<div class=\"bt\"><b>\n支付方式</b></div>\n");
                                    sbHy.Append("<div id=paymode>");
                                    foreach (DataRow drZf in dtXx.Rows)
                                    {
                                        string strPayId = drZf[0].ToString();
                                        string strZfm = drZf[1].ToString();
                                        // The method already stored on the order in CallalorZffs
                                        // is pre-checked.
                                        if (strPayMode == strPayId)
                                        {
                                            sbHy.Append("<label for=\"zfk" + strPayId + "\" class=\"hyxs\" >\n" + HdhStruct.BtnSubList("CallalorZfms", strPayId, "radio\" checked \" ", " \" id=\"zfk" + strPayId) + strZfm + "</label><br />\n");
                                        }
                                        else
                                        {
                                            sbHy.Append("<label for=\"zfk" + strPayId + "\" class=\"hyxs\" >\n" + HdhStruct.BtnSubList("CallalorZfms", strPayId, "radio", " \" id=\"zfk" + strPayId) + strZfm + "</label><br />\n");
                                        }
                                    }
                                    dtXx.Clear(); dtXx.Dispose();
                                    sbHy.Append("</div>");
                                    sbHy.Append("<div class=\"bt\">\n");
                                    // The inline script cancels the submit when no CallalorZfms
                                    // radio is checked.
                                    sbHy.Append(HdhStruct.BtnSubList("", "现在就支付", "submit", "tjk_orange\" onclick=\"var v=document.getElementsByName('CallalorZfms');var j=0;for (var i=0;i<v.length;i++){if(v.item(i).checked){j++;}}if(j<1){alert('Please choice pay mode!');document.getElementById('paymode').style.bgcolor='#f00;';return false}else{return true;}") + "<br />\n");
                                    sbHy.Append("</div>\n");
                                }
                            }
                        }
                    }
                    sbHy.Append(HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest));
                    // Submitting this form calls the method again with CallalorType "payok" and
                    // the hidden order number.
                    sbHy.Append(HdhStruct.BtnSubHide("CallalorType", "payok"));
                    sbHy.Append(HdhStruct.BtnSubHide("CallalorDdh", strDdh));
                    sbHy.Append("</form>\n");
                    sbHy.Append("</div>\n");
                    // mystu now holds the stored status. Status "3" gets courier details and a
                    // receipt-confirm link, "4" gets courier details only, and other statuses get
                    // nothing more.
                    switch (mystu)
                    {
                        //待签收
                        case "3":
                            sbHy.Append("<div class=\"kj\">\n");
                            // The courier block is skipped when CallalorKtgs is "0".
                            if (strKtgs != "0")
                            {
                                // Two correlated subqueries resolve the order's CallalorKtgs
                                // against CallalorXtsz for a name and a URL. The same statement
                                // then runs three times, once for each field read.
                                strSql = "Select (select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gsmc,(select CallalorWbz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gswz,CallalorKtdh From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                                strGsmc = AldaRaData.GetFieldValue(strSql, "gsmc");
                                strGswz = AldaRaData.GetFieldValue(strSql, "gswz");
                                strKtdh = AldaRaData.GetFieldValue(strSql, "CallalorKtdh");
                                // The tracking link is shown only when the URL text is longer than
                                // five characters. Otherwise a single space takes its place.
                                sbHy.Append("<b>快递公司：</b>\n" + strGsmc + (AldaRaFun.AldaRaObjectToString(strGswz).Length > 5 ? "<a href='" + strGswz + "' target='_blank'>查单</a>" : " ") + "<br />\n");
                                sbHy.Append("<b>快递单号：</b>\n" + strKtdh + "<br />\n");
                            }
                            // The confirm link calls this method again with CallalorType "ztgl"
                            // and asks for confirmation through checkclick.
                            sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, "我已经收到货了", adminhref + "&CallalorType=ztgl&CallalorDdzt=4&CallalorDdh=" + strDdh, "tjk_red\" onclick=\"checkclick('您确认已经收到货了？点击确认后此次交易完成。');"));
                            sbHy.Append("</div>\n");
                            break;
                        //签收完成
                        case "4":
                            if (strKtgs != "0")
                            {
                                strSql = "Select (select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gsmc,(select CallalorWbz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gswz,CallalorKtdh From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                                strGsmc = AldaRaData.GetFieldValue(strSql, "gsmc");
                                strGswz = AldaRaData.GetFieldValue(strSql, "gswz");
                                strKtdh = AldaRaData.GetFieldValue(strSql, "CallalorKtdh");
                                sbHy.Append("<div class=\"kj\">\n");
                                sbHy.Append("<b>快递公司：</b>\n" + strGsmc + (AldaRaFun.AldaRaObjectToString(strGswz).Length > 5 ? "<a href='" + strGswz + "' target='_blank'>查单</a>" : " ") + "<br />\n");
                                sbHy.Append("<b>快递单号：</b>\n" + strKtdh + "<br />\n");
                                sbHy.Append("</div>\n");
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case "ztgl":	//更改订单状态
                    strDdh = (AldaRaFun.AldaRaRequest("CallalorDdh") ?? "").Replace("'", "''");
                    strGoAndBack = AldaRaFun.AldaRaRequest("CallalorDdzt");
                    // Status moves from 3 to 4 only when the order currently has status 3 and
                    // belongs to uid. In every other case no row changes, and the same prompt
                    // still appears.
                    strSql = "update " + AllVar.SjkQz() + "CallalorDdgl  Set CallalorDdzt=4 where CallalorDdh='" + strDdh + "' And CallalorDdzt=3 And CallalorUid=" + uid;
                    AldaRaData.ExecuteCmd(strSql);
                    AldaRaFun.AldaRaPromptBox("操作成功！", adminhref);
                    break;
                case "scsp":	//删除订单
                    strGoAndBack = AldaRaFun.AldaRaRequest("CallalorCp");
                    // The order number from CallalorCp goes through AldaRaSafe.OutFeiFa before it
                    // is used in the deletes.
                    AldaRaSafe.OutFeiFa(strGoAndBack);
                    // Detail rows are deleted first, limited by a subquery to order numbers owned
                    // by uid. The header delete then repeats the ownership test, so another
                    // member's number matches nothing.
                    strSql = "delete from " + AllVar.SjkQz() + "CallalorDdMx Where CallalorDdh='" + strGoAndBack + "' And CallalorDdh In (select CallalorDdh from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorUid=" + uid + ")";
                    AldaRaData.ExecuteCmd(strSql);
                    strSql = "delete from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strGoAndBack + "' And CallalorUid=" + uid;
                    AldaRaData.ExecuteCmd(strSql);
                    AldaRaFun.AldaRaPromptBox("操作成功！", adminhref);
                    break;
                case "payok":	//完成支付，修改状态

                    strDdh = (AldaRaFun.AldaRaRequest("CallalorDdh") ?? "").Replace("'", "''");
                    // ddh and productName both copy the order number. The gateway URL sends them
                    // as product_name and remarkexplain.
                    string ddh = strDdh;
                    string productName = strDdh;
                    //判断是否存在数据
                    strSql = "Select Count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "' And CallalorUid=" + uid;
                    if (AldaRaData.CountCmd(strSql) == 0)
                    {
                        AldaRaFun.AldaRaErrorToBack("异常订单");
                    }
                    //订单金额
                    strSql = "Select CallalorDdje from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                    strDdje = AldaRaData.GetFieldValue(strSql, "CallalorDdje");
                    // The posted method id is reduced to a number. It is then checked against
                    // enabled methods with CallalorZfms 'p' or 'a'.
                    strZffs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZfms")).ToString();
                    //判断支付方式是否合法
                    strSql = "Select Count(CallalorZflx) from " + AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='p' Or CallalorZfms='a') And CallalorYn='y' And CallalorPayId=" + strZffs;
                    if (AldaRaData.CountCmd(strSql) == 0)
                    {
                        AldaRaFun.AldaRaErrorToBack("异常订单");
                    }
                    //获取支付类型
                    strSql = "Select CallalorZflx from " + AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='p' Or CallalorZfms='a') And CallalorYn='y' And CallalorPayId=" + strZffs;
                    // CallalorZflx picks the route: "zhye" pays from balance, "xjyf" or "hdfk"
                    // pays later, and any other value names a gateway folder.
                    string strCount = AldaRaData.GetFieldValue(strSql, "CallalorZflx");
                    string strUrl = "";
                    strHighnow = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorShdz")).ToString();     //收货地址
                    // The method and address are stored on the order before the route is chosen,
                    // so they are kept whichever route follows.
                    strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorZffs=" + strZffs + ",CallalorShdz=" + strHighnow + " Where CallalorDdh='" + strDdh + "'";
                    AldaRaData.ExecuteCmd(strSql);

                    //根据支付方式进行转向
                    switch (strCount)
                    {
                        case "zhye":
                            strSql = "select CallalorZhje from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + UserName + "'";
                            strBalance = AldaRaData.GetFieldValue(strSql, "CallalorZhje");
                            // The balance has to cover the amount. For example, 100.00 − 33.75
                            // passes and 66.25 is written back; 20 − 33.75 is negative and
                            // triggers the error call.
                            if (AldaRaFun.AldaRaGetDouble(strBalance, 2) - AldaRaFun.AldaRaGetDouble(strDdje, 2) < 0)
                            {
                                AldaRaFun.AldaRaErrorToBack("您帐户金额不足，无法支付！");
                            }
                            strBalance = (AldaRaFun.AldaRaGetDouble(strBalance, 2) - AldaRaFun.AldaRaGetDouble(strDdje, 2)).ToString();
                            strSql = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorHysj set CallalorZhje=" + strBalance + AllVar.DVarKg + " where CallalorYh='" + UserName + "'";
                            AldaRaData.ExecuteCmd(strSql);
                            //修改订单表单状态
                            strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorIsFk='y',CallalorDdzt='1',CallalorFkSj='" + System.DateTime.Now.ToString() + "',CallalorPcSj='p',CallalorZfjyh='" + strCount + "' Where CallalorDdh='" + strDdh + "'";
                            AldaRaData.ExecuteCmd(strSql);

                            //返回用户订单列表 
                            strFunAndParameter = Gh.GhCallalorHdh.CallalorSsMl + "member/?CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + strDdh;
                            strSql = "select CallalorDdlx,CallalorUid,CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                            strDdlx = AldaRaData.GetFieldValue(strSql, "CallalorDdlx");
                            // For a recharge order the header's amount is added to the header
                            // owner's CallalorZhje, and the redirect goes to the balance page.
                            if (strDdlx == "3")
                            {
                                uid = AldaRaData.GetFieldValue(strSql, "CallalorUid");
                                strDdje = AldaRaData.GetFieldValue(strSql, "CallalorDdje");
                                //充值到用户余额
                                strSql = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+" + strDdje + " where CallalorId=" + uid;
                                AldaRaData.ExecuteCmd(strSql);
                                strFunAndParameter = Gh.GhCallalorHdh.CallalorSsMl + "member/?CallalorKenbest=zhye";
                            }
                            AldaRaFun.AldaRaPromptBox(@"支付成功", strFunAndParameter);
                            break;
                        case "xjyf":
                        case "hdfk":
                            strSql = "select CallalorDdlx From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                            // A recharge order cannot take a pay-later method; the error call is
                            // made before any status change below.
                            if (AldaRaData.GetFieldValue(strSql, "CallalorDdlx") == "3")
                            {
                                //在线充值须在线支付，付款后才充值到用户余额
                                AldaRaFun.AldaRaErrorToBack("在线充值不能货到付款，请选择在线支付！");
                            }
                            // Pay-later leaves IsFk 'n' and sets status '2'.
                            strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorIsFk='n',CallalorDdzt='2',CallalorPcSj='p',CallalorZfjyh='" + strCount + "' Where CallalorDdh='" + strDdh + "'";
                            AldaRaData.ExecuteCmd(strSql);
                            strFunAndParameter = Gh.GhCallalorHdh.CallalorSsMl + "member/?CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + strDdh;
                            strSql = "select CallalorDdlx,CallalorUid,CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                            strDdlx = AldaRaData.GetFieldValue(strSql, "CallalorDdlx");
                            if (strDdlx == "3")
                            {
                                uid = AldaRaData.GetFieldValue(strSql, "CallalorUid");
                                strDdje = AldaRaData.GetFieldValue(strSql, "CallalorDdje");
                                //充值到用户余额
                                strSql = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+" + strDdje + " where CallalorId=" + uid;
                                AldaRaData.ExecuteCmd(strSql);
                                strFunAndParameter = Gh.GhCallalorHdh.CallalorSsMl + "member/?CallalorKenbest=zhye";
                            }
                            AldaRaFun.AldaRaPromptBox(@"货到付款操作成功！", strFunAndParameter);
                            break;
                        default:
                            // The gateway URL is built as ../ok/copay/{type}/payRequest.aspx,
                            // using the method type as a folder name. It passes the order number,
                            // its copies and the amount.
                            strUrl = "../ok/copay/" + strCount + "/payRequest.aspx?order_no=" + strDdh + "&product_name=" + ddh + "&order_price=" + strDdje + "&remarkexplain=" + productName;
                            
                            AldaRaFun.AldaRaToDirection(strUrl);
                            break;
                    }

                    // AldaRaOver receives the order amount after whichever route ran.
                    AldaRaFun.AldaRaOver(strDdje);
                    break;
                case "qxdd":	//取消订单
                    strGoAndBack = AldaRaFun.AldaRaRequest("CallalorCp");
                    AldaRaSafe.OutFeiFa(strGoAndBack);
                    // Cancelling sets status 6 on the member's own order. The redirect opens the
                    // status-6 tab.
                    strSql = "update " + AllVar.SjkQz() + "CallalorDdgl set CallalorDdzt=6 Where CallalorDdh='" + strGoAndBack + "' And CallalorUid=" + uid;
                    AldaRaData.ExecuteCmd(strSql);
                    AldaRaFun.AldaRaPromptBox("操作成功！", adminhref + "&CallalorDdzt=6");
                    break;
                default:	//订单列表管理
                    // The two entity objects are reused for each listed row; their fields are
                    // overwritten on every pass.
                    HdhEnCallalorDdgl HeDdgl = new HdhEnCallalorDdgl();
                    HdhEnCallalorZfsz HeZfsz = new HdhEnCallalorZfsz();
                    if (mystu == "0")
                    {
                        strSql = "select CallalorDdh,CallalorDdje,CallalorXdsj From " + AllVar.SjkQz() + "CallalorDdGl Where CallalorDdlx=1 and CallalorUid=" + uid + " Order By CallalorDdZt Asc, CallalorXdSj Desc";
                    }
                    else
                    {
                        strSql = "select CallalorDdh,CallalorDdje,CallalorXdsj From " + AllVar.SjkQz() + "CallalorDdGl Where CallalorDdlx=1 and CallalorDdzt=" + mystu + " And  CallalorUid=" + uid + " Order By CallalorDdZt Asc, CallalorXdSj Desc";
                    }

                    int CallalorShowNum = 20;
                    //分页准备
                    int intTotal, pageIndex;
                    // The page size is 10 rows.
                    CallalorShowNum = 10;	//每页多少行
                    string strWhere = "";
                    // PageNow selects the page; a result of 0 becomes page 1.
                    pageIndex = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    if (pageIndex == 0)
                    {
                        pageIndex = 1;
                    }
                    if (mystu == "0")
                    {
                        // strWhere starts with AllVar.DVarSpace and is shared by the count query
                        // and by both page queries, including the Not In subquery.
                        strWhere = AllVar.DVarSpace + " where CallalorUid=" + uid;			//所有订单
                    }
                    else
                    {
                        strWhere = AllVar.DVarSpace + " where CallalorDdzt=" + mystu + " And  CallalorUid=" + uid;
                        // When a status tab is active, its CallalorDdzt is added to adminhref.
                        adminhref = adminhref + "&CallalorDdzt=" + mystu;
                    }
                    // With lx "2" only CallalorDdlx '2' rows are listed. Otherwise types 1 and 3
                    // are listed, and type 2 is left out.
                    if (Hegr.lx == "2")
                    {
                        strWhere = strWhere + " and CallalorDdlx='" + Hegr.lx + "' ";				//带入，捐款
                    }
                    else
                    {
                        strWhere += " and CallalorDdlx in (1,3)";                                 //只显示订单
                    }

                    //分页数据
                    strHighnow = Hegr.AdminHref + "&CallalorDdzt=" + mystu;	//分页执行连接
                    // The total count of matching orders drives both the page clamp and the pager.
                    strSql = "select count(CallalorDdh) from " + AllVar.SjkQz() + "CallalorDdGl" + strWhere;
                    intTotal = AldaRaData.CountCmd(strSql);
                    // Worked examples for the last page: 25 orders give (24)/10+1 = 3; 10 give 1;
                    // 0 give (−1)/10+1 = 1, because integer division truncates toward zero.
                    int intLast = (intTotal - 1) / CallalorShowNum + 1;    //最后一页
                    if (pageIndex > intLast)
                    {
                        // A page past the end is pulled back to the last page, so PageNow 5 with 3
                        // pages shows page 3.
                        pageIndex = intLast;
                    }
                    // Page 1 uses a plain limited query. Later pages exclude the order numbers of
                    // the earlier pages with a Not In subquery. HdhGetPageTopRecord supplies the
                    // fragment after "select" (HdhDataType.Access) and after "order by"
                    // (HdhDataType.Rds); the subquery uses the overload with an extra 2.
                    if (pageIndex < 2)
                    {
                        strSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(CallalorShowNum, pageIndex, HdhDataType.Access) + @" 
                        a.CallalorDdh,a.CallalorDdje,a.CallalorXdsj,a.CallalorDdzt,a.CallalorIsFk 
                        ,sz.CallalorZfm  ,sz.CallalorZflx
                        from  " + AllVar.SjkQz() + @"CallalorDdGl a 
                        left join " + AllVar.SjkQz() + @"CallalorZfsz sz on a.CallalorZffs=sz.CallalorPayId
                        " + strWhere + @" 
                        order by  a.CallalorXdSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(CallalorShowNum, pageIndex, HdhDataType.Rds);
                    }
                    else
                    {
                        strSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(CallalorShowNum, pageIndex, HdhDataType.Access) + @" 
                        a.CallalorDdh,a.CallalorDdje,a.CallalorXdsj,a.CallalorDdzt,a.CallalorIsFk 
                        ,sz.CallalorZfm ,sz.CallalorZflx
                        from  " + AllVar.SjkQz() + @"CallalorDdGl a 
                        left join " + AllVar.SjkQz() + @"CallalorZfsz sz on a.CallalorZffs=sz.CallalorPayId
                        " + strWhere + @" And a.CallalorDdh Not In(select " + HdhSqlAcsFun.HdhGetPageTopRecord(CallalorShowNum, pageIndex, HdhDataType.Access, 2) + @" CallalorDdh from " + AllVar.SjkQz() + @"CallalorDdGl " + strWhere + @" 
                        order by  CallalorXdSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(CallalorShowNum, pageIndex, HdhDataType.Rds, 2) + @") 
                        order by  a.CallalorXdSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(CallalorShowNum, pageIndex, HdhDataType.Rds);
                    }
                    //查询数据
                    sbHy.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" >\n");
                    sbHy.Append("<tr class=\"bt\"><td width=\"20\"></td>\n");
                    sbHy.Append("<td>\n订单号</td>\n");
                    sbHy.Append("<td width=\"100\">\n金额(元)</td>\n");
                    sbHy.Append("<td width=\"80\">\n状态</td>\n");
                    sbHy.Append("<td width=\"60\">\n</td>\n");
                    sbHy.Append("<td width=\"100\">\n日期</td>\n");
                    sbHy.Append("<td width=\"150\">\n操作</td>\n");
                    sbHy.Append("</tr>\n");
                    using (dtXx = AldaRaData.GetDataTable(strSql))
                    {
                        foreach (DataRow dr in dtXx.Rows)
                        {
                            HeDdgl.CallalorDdh = dr["CallalorDdh"].ToString(); 
                            HeDdgl.CallalorDdje = dr["CallalorDdje"].ToString(); 
                            HeDdgl.CallalorXdsj = dr["CallalorXdsj"].ToString(); 
                            HeDdgl.CallalorDdzt = dr["CallalorDdzt"].ToString(); 
                            HeDdgl.CallalorIsFk = dr["CallalorIsFk"].ToString(); 
                            HeZfsz.CallalorZfm= dr["CallalorZfm"].ToString();
                            HeZfsz.CallalorZflx = dr["CallalorZflx"].ToString();
                            sbHy.Append("<tr>\n");
                            sbHy.Append("<td></td>\n");
                            // The order number links to this order's detail view, carrying its own
                            // status.
                            sbHy.Append("<td align='center'><a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "\">\n" + HeDdgl.CallalorDdh);
                            // The method name is shown under the number for any status except 1.
                            // That cell's </a></td> is written only inside this branch.
                            if (AldaRaFun.AldaRaGetNum(HeDdgl.CallalorDdzt) != 1)
                            {
                                sbHy.Append("<br>[" + HeZfsz.CallalorZfm + "]</a></td>\n");
                            }
                            // CallalorKenbest is reused to hold a coloured paid-state label.
                            // HdhDictionary.HdhDdglIsFk is indexed directly with the raw IsFk
                            // value: "y" is green, "f" blue and anything else red.
                            switch (HeDdgl.CallalorIsFk)
                            {
                                case "y":
                                    CallalorKenbest = "<span style='color:#00983E;'>" + HdhDictionary.HdhDdglIsFk[HeDdgl.CallalorIsFk] + "</span>";
                                    break;
                                case "f":
                                    CallalorKenbest = "<span style='color:#00f;'>" + HdhDictionary.HdhDdglIsFk[HeDdgl.CallalorIsFk] + "</span>";
                                    break;
                                default:
                                    CallalorKenbest = "<span style='color:#f00;'>" + HdhDictionary.HdhDdglIsFk[HeDdgl.CallalorIsFk] + "</span>";
                                    break;
                            }
                            sbHy.Append("<td align='center'>\n" + HeDdgl.CallalorDdje + "</td>\n");
                            sbHy.Append("<td align='center'>\n");
                            sbHy.Append(Enum.GetName(typeof(HdhDdzt), AldaRaFun.AldaRaGetNum(HeDdgl.CallalorDdzt)) + "订单");
                            sbHy.Append("</td>\n");
                            sbHy.Append("<td align='center'>\n");
                            sbHy.Append(CallalorKenbest);
                            // The "|type|" wrapping makes the method type match a whole entry:
                            // "hdfk" matches, while a type "fk" or an empty type does not. The
                            // link also needs IsFk "n".
                            if ("|hdfk|xjyf|".Contains("|"+ HeZfsz.CallalorZflx + "|") && HeDdgl.CallalorIsFk.Equals("n") && !HeDdgl.CallalorDdzt.Equals(1))
                            {
                                string param = @"{CallalorDdh:'" + HeDdgl.CallalorDdh + @"',Lx:'wyzfdd'}";
                                // The link calls hdhcmspayisokPost, which posts the order number
                                // with Lx "wyzfdd" to hdhcount.aspx under the site root.
                                sbHy.Append("<br><a onclick=\"hdhcmspayisokPost('确定您已经完成订单号[" + HeDdgl.CallalorDdh + "]金额" + HeDdgl.CallalorDdje + "元的支付？','" + Gh.GhCallalorHdh.CallalorSsMl + "hdhcount.aspx'," + param + ")\" > 我已完成付款</a>");
                            }
                            sbHy.Append("</td>\n");
                            sbHy.Append("<td align='center'>\n" + HeDdgl.CallalorXdsj + "</td>\n");
                            sbHy.Append("<td align='center'>\n");
                            // Status 1 and 3 rows get a "处理" link and all others a "查看" link.
                            // Every one of them opens the same detail view.
                            switch (AldaRaFun.AldaRaGetNum(HeDdgl.CallalorDdzt)
                            ){
                                //待付款
                                case 1:
                                    sbHy.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "\">处理</a>" + AllVar.DVarSpace);
                                    break;
                                //待发货
                                case 2:
                                    sbHy.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "\">查看</a>" + AllVar.DVarSpace);
                                    break;
                                //待签收
                                case 3:
                                    sbHy.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "\">处理</a>" + AllVar.DVarSpace);
                                    break;
                                //签收完成
                                case 4:
                                    sbHy.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "\">查看</a>" + AllVar.DVarSpace);
                                    break;
                                default:
                                    sbHy.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "\">查看</a>" + AllVar.DVarSpace);
                                    break;
                            }
                            // Every row gets a delete link to the "scsp" branch, whatever its
                            // status.
                            sbHy.Append(HdhStruct.FunAnBackHrefCssTsxx("删除", Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=scsp&CallalorCp=" + HeDdgl.CallalorDdh));
                            // A cancel link is added only for orders that are not paid and have a
                            // status below 2.
                            if (HeDdgl.CallalorIsFk!= "y" && AldaRaFun.AldaRaGetNum(HeDdgl.CallalorDdzt) < 2)
                            {
                                sbHy.Append(HdhStruct.FunAnBackHrefCssTsxx("取消", Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=qxdd&CallalorCp=" + HeDdgl.CallalorDdh));
                            }
                            sbHy.Append("</td>\n");
                            sbHy.Append("<tr>\n");
                        }
                        sbHy.Append("<tr><td></td><td colspan=\"4\">\n");
                        // The pager gets the total, the page size, the current page and a base
                        // link that carries the status filter.
                        sbHy.Append(HdhGetFun.FunGetPage(Gh, intTotal, CallalorShowNum, pageIndex, strHighnow));
                        sbHy.Append("</td><td></td><tr>\n");
                    }
                    sbHy.Append("</table>\n");
                    break;
            }
            return sbHy.ToString();
        }







        /// <summary>
        /// 手机购物车
        /// </summary>
        /// <param name="Gh">通用实体</param>
        /// <param name="Hegr">请求实体</param>
        /// <param name="HeHysj">用户实体</param>
        /// <returns></returns>
        public static string HdhSjShoppingCar(GetHdh Gh, HdhEnGlobalRequset Hegr, HdhEnCallalorHysj HeHysj)
        {
            // This cart method follows HdhDnShoppingCar's flow, with card markup, mobile URLs and
            // an order type that depends on the cart.
            string UserName = AldaRaFun.AldaRaGetSesVal(AllVar.SesMem);
            StringBuilder sbHy = new StringBuilder();
            // memPu provides the default mobile URL for the post-checkout redirect and the hidden
            // inputs added to the form.
            FentaToPublic memPu = new FentaToPublic();
            string strDdh = "", CallalorDz = "", CallalorSjhm = "", CallalorLxdh = "", CallalorXm = "", CallalorQy = "", CallalorLxdz = "", CallalorYn = "";
            string CallalorKenbest = Hegr.CallalorKenbest;
            string CallalorType = Hegr.CallalorType;
            string strSql;
            string strName, strTel, strAddress;
            string strLinkman;
            string strPostalcode;
            string strShtpurl = "";
            string strEmail;
            double dblAllPrice = 0.0;
            string strUid = HeHysj.CallalorId;
            switch (CallalorType)
            {
                case "jsdd":
                    // The order type starts as "2" and becomes "1" once the cart has rows. An
                    // empty cart therefore produces a type "2" header with amount 0.
                    string CallalorDdlx = "2";
                    double dblCp, dblAll;
                    dblCp = 0;
                    dblAll = 0;
                    int intShdz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorShdz"));

                    string strShdz = intShdz.ToString();
                    do
                    {
                        // The same generate-until-unused loop as the desktop checkout. The order
                        // number goes into the method-level strDdh.
                        strDdh = AldaRaFun.AldaRaGetDateToString(5, 1);
                        strSql = "select Count(CallalorDdh) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                    } while (AldaRaData.CountCmd(strSql) > 0);
                    strSql = "select CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorSphh,CallalorGgmc From " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "'";
                    using (DataTable dtGwc = AldaRaData.GetDataTable(strSql))
                    {
                        if (dtGwc.Rows.Count > 0)
                        {
                            CallalorDdlx = "1";
                            foreach (DataRow drGwc in dtGwc.Rows)
                            {
                                strSql = drGwc[0].ToString();//产品ID
                                strName = drGwc[1].ToString();//单价
                                strTel = drGwc[2].ToString();//数量
                                strAddress = drGwc[3].ToString();//单位
                                strLinkman = drGwc[4].ToString();
                                strPostalcode = drGwc[5].ToString();
                                dblCp = System.Convert.ToDouble(strName) * System.Convert.ToDouble(strTel);
                                dblAll = dblAll + dblCp;
                                // The insert uses the same column order as the desktop checkout;
                                // columns 1 and 2 multiply into the line amount above it.
                                strSql = "insert into " + AllVar.SjkQz() + "CallalorDdMx(CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorDdh,CallalorSphh,CallalorGgmc) values(" + strSql + "," + strName + "," + strTel + ",'" + strAddress + "','" + strDdh + "','" + strLinkman + "','" + strPostalcode + "')";
                                AldaRaData.ExecuteCmd(strSql);
                            }
                        }
                    }
                    strSql = "Delete From " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "'";
                    AldaRaData.ExecuteCmd(strSql);
                    // The discount factor scales the total exactly as in HdhDnShoppingCar. The
                    // header insert below leaves out CallalorPcsj.
                    dblAll = dblAll * System.Convert.ToDouble(HeHysj.CallalorHyGwzk);
                    strSql = "insert into " + AllVar.SjkQz() + "CallalorDdGl(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorUid,CallalorShdz,CallalorDdlx) values('" + strDdh + "'," + dblAll.ToString() + ",1," + strUid + "," + strShdz + "," + CallalorDdlx + ")";
                    AldaRaData.ExecuteCmd(strSql);
                    // After checkout the user is sent to memPu.HdhSjDefaultUrl() with
                    // CallalorKenbest=ddgl added.
                    AldaRaFun.AldaRaPromptBox("操作成功！", memPu.HdhSjDefaultUrl() + "&CallalorKenbest=ddgl");
                    break;
                case "modi":
                    strSql = "select CallalorCp From " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "'";
                    using (DataTable dtGwc = AldaRaData.GetDataTable(strSql))
                    {
                        foreach (DataRow drGwc in dtGwc.Rows)
                        {
                            // Each product's CallalorSl input is read back by name. Here the
                            // quantity goes into a local intShdz1.
                            int intShdz1 = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorSl" + drGwc[0].ToString()));

                            strName = intShdz1.ToString();//数量
                            strSql = "update " + AllVar.SjkQz() + "CallalorGwc Set CallalorSl=" + strName + " Where CallalorYh='" + UserName + "' And CallalorCp=" + drGwc[0].ToString();
                            AldaRaData.ExecuteCmd(strSql);
                        }
                        AldaRaFun.AldaRaPromptBox("操作成功！", Hegr.AdminHref);
                    }
                    break;
                case "scsp":
                    // This assigns the intShdz declared in the jsdd case; it holds the product id
                    // to delete.
                    intShdz = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorCp"));

                    strName = intShdz.ToString();//产品id
                    strSql = "delete from " + AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + UserName + "' And CallalorCp=" + strName;
                    AldaRaData.ExecuteCmd(strSql);
                    AldaRaFun.AldaRaToDirection(Hegr.AdminHref);
                    break;
                default:
                    int intShdz2 = 0;
                    sbHy.Append("<form action=\"?action=ok\" method=\"post\">\n");
                    // Rows stored under the session id are moved to the member name, under the
                    // same length and inequality test as the desktop cart.
                    if (UserName.Trim().Length > 2 && (!UserName.Trim().Equals(Hegr.HdhGetSessionId.Trim())))
                    {
                        strSql = "update " + AllVar.SjkQz() + "CallalorGwc set CallalorYh='" + UserName + "' where CallalorYh='" + Hegr.HdhGetSessionId + "'";
                        AldaRaData.ExecuteCmd(strSql);
                    }
                    // A left join fetches image and name in one query. A cart product with no
                    // CallalorWzLr row renders with an empty name and image path.
                    strSql = @"select 
                            a.CallalorCp,a.CallalorDj,a.CallalorDw,a.CallalorSl,a.CallalorSphh,a.CallalorGgmc 
                            ,b.CallalorTp,b.CallalorMc 
                            From " + AllVar.SjkQz() + @"CallalorGwc a 
                            left join " + AllVar.SjkQz() + @"CallalorWzLr b on a.CallalorCp=b.CallalorId 
                            Where a.CallalorYh='" + UserName + "'";
                    using (DataTable dtGwc = AldaRaData.GetDataTable(strSql))
                    {
                        intShdz2 = dtGwc.Rows.Count;
                        foreach (DataRow drGwc in dtGwc.Rows)
                        {
                            strSql = drGwc[0].ToString();//产品ID
                            strName = drGwc[1].ToString();//单价
                            strTel = drGwc[2].ToString();//单位
                            // As in the desktop view, column 2 here is CallalorDw and column 3 is
                            // CallalorSl. strAddress fills the quantity input and strTel follows
                            // it as the unit.
                            strAddress = drGwc[3].ToString();//数量
                            strLinkman = drGwc[4].ToString();
                            strPostalcode = drGwc[5].ToString();
                            // The line amount is column 1 × column 3. It is added to dblAllPrice
                            // but is not shown on the card.
                            strEmail = (Convert.ToDouble(strName) * Convert.ToDouble(strAddress)).ToString();
                            dblAllPrice = dblAllPrice + AldaRaFun.AldaRaGetDouble(strEmail, 2);
                            string strMc = drGwc["CallalorMc"].ToString();
                            // The image URL is the site root from Gh.GhCallalorHdh.CallalorSsMl
                            // followed by CallalorTp.
                            strShtpurl = Gh.GhCallalorHdh.CallalorSsMl + drGwc["CallalorTp"].ToString();
                            sbHy.Append(@"
                                    <div class='gwc'>
                                    <span class='l'>
                                    <img src='" + strShtpurl + @"' border='0' />
                                    </span>
                                    <span class='r'>
                                     <span class='cpbt'>" + strMc + @"</span>
                                     <span class='cpxm'>
                                     <span>单价：" + AldaRaFun.AldaRaKeepNumeric(strName) + @"</span>
                                     <span>数量：" + HdhStruct.BtnSubList("CallalorSl" + strSql, strAddress, "text\" style=\"width:50px;") + strTel + @"</span>
                                     </span>
                                     <a class='sccp' href='" + Hegr.AdminHref + "&CallalorType=scsp&CallalorCp=" + strSql + @"' onclick=""checkclick('确认此操作？');"">从购物车中删除本商品</a>
                                    </span>
                                    </div>
                                    ");
                        }
                        dtGwc.Clear(); dtGwc.Dispose();

                    }
                    if (intShdz2 > 0)
                    {
                        // This address query returns no phone column, so CallalorLxdh keeps its
                        // initial "" and the last segment of each line is empty.
                        strSql = "select CallalorXm,CallalorSjhm,CallalorQy,CallalorLxdz,CallalorYn,CallalorId from " + AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + strUid;
                        using (DataTable dtUser = AldaRaData.GetDataTable(strSql))
                        {
                            if (dtUser.Rows.Count > 0)
                            {
                                sbHy.Append("<ul class=\"gwcdz\"  >\n");
                                foreach (DataRow drShdz in dtUser.Rows)
                                {
                                    CallalorXm = drShdz[0].ToString();
                                    CallalorSjhm = drShdz[1].ToString();
                                    CallalorQy = drShdz[2].ToString();
                                    CallalorLxdz = drShdz[3].ToString();
                                    CallalorYn = drShdz[4].ToString();
                                    CallalorDz = drShdz[5].ToString();
                                    sbHy.Append("<li>\n");
                                    // The default address is pre-checked. All radios share the
                                    // name CallalorShdz and the id Shdz, as the checkout script
                                    // expects.
                                    if (CallalorYn == "y")
                                    {
                                        sbHy.Append("<input type=\"radio\" id=\"Shdz\" checked value=\"" + CallalorDz + "\" name=\"CallalorShdz\">\n");
                                    }
                                    else
                                    {
                                        sbHy.Append("<input type=\"radio\" id=\"Shdz\" value=\"" + CallalorDz + "\" name=\"CallalorShdz\">\n");
                                    }
                                    sbHy.Append(CallalorXm + "/" + CallalorQy + CallalorLxdz + "/" + CallalorSjhm + "/" + CallalorLxdh);
                                    sbHy.Append("</li>\n");
                                }
                                sbHy.Append("</ul>\n");
                            }
                            else
                            {
                                // With no saved address a checked radio of value 0 is written, so
                                // checkout sends CallalorShdz=0.
                                sbHy.Append("<input type=\"radio\" id=\"Shdz\" checked value=\"0\" name=\"CallalorShdz\">\n");

                            }

                        }
                    }
                    // The summary and buttons are rendered only when the cart has rows.
                    if (intShdz2 > 0)
                    {
                        sbHy.Append("<div class='hdhgwjs'>");
                        sbHy.Append("<div class='wzts'>");
                        // The discount lines appear when the parsed factor is above 0. For
                        // example, 37.5 with "0.9" shows a total of 37.5, the factor and a payable
                        // 33.75. A factor that parses to 0 or below shows only the total.
                        if (AldaRaFun.AldaRaGetDoubleAll(HeHysj.CallalorHyGwzk) > 0)
                        {
                            sbHy.Append("总价：" + dblAllPrice.ToString() + "元");
                            sbHy.Append(@"折扣：" + HeHysj.CallalorHyGwzk);
                            sbHy.Append("应付：" + (AldaRaFun.AldaRaGetDoubleAll(HeHysj.CallalorHyGwzk) * dblAllPrice).ToString() + "元");
                        }
                        else
                        {
                            sbHy.Append("总价：" + dblAllPrice.ToString() + "元");
                        }
                        sbHy.Append("</div>");
                        if (intShdz2 == 0)
                        {
                            sbHy.Append(HdhStruct.BtnSubList("CallalorSubmit", "修改", "submit", "xan_black\" disabled onclick=\"checkclick('确认此操作？?');"));
                            sbHy.Append(HdhStruct.BtnSubList("CallalorSubmit", "结算", "button", "xan_green\" disabled onclick=\"if(confirm('确认此操作？?')==true){location.href='" + Hegr.AdminHref + "&CallalorType=jsdd';};"));
                        }
                        else
                        {
                            sbHy.Append(HdhStruct.BtnSubList("CallalorSubmit", "修改", "submit", "xan_black\" onclick=\"checkclick('确认此操作？?');"));
                            // The same checkout navigation as the desktop cart: CallalorType=jsdd
                            // plus the checked address value.
                            sbHy.Append(HdhStruct.BtnSubList("CallalorSubmit", "结算", "button", "xan_green\" onclick=\"if(confirm('确认此操作？?')==true){location.href='" + Hegr.AdminHref + "&CallalorType=jsdd&CallalorShdz='+(document.querySelector('input[name=CallalorShdz]:checked')||document.getElementById('Shdz')).value;};"));
                        }
                        sbHy.Append(HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest));
                        sbHy.Append(HdhStruct.BtnSubHide("CallalorType", "modi"));
                        // memPu.memhideinput(Hegr) adds its hidden inputs next to CallalorKenbest
                        // and CallalorType.
                        sbHy.Append(memPu.memhideinput(Hegr));
                        sbHy.Append("</div>");
                    }
                    sbHy.Append("</form>\n");
                    break;
            }
            return sbHy.ToString();
        }







        /// <summary>
        /// 手机版订单信息
        /// </summary>
        /// <param name="Gh">通用实体</param>
        /// <param name="Hegr">请求实体</param>
        /// <param name="HeHysj">用户实体</param>
        /// <returns></returns>
        public static string HdhSjOrdersData(GetHdh Gh, HdhEnGlobalRequset Hegr, HdhEnCallalorHysj HeHysj)
        {
            // This order method follows HdhDnOrdersData's flow. The differences: detail lines and
            // the order come from the model loader, the address and payment filters differ, and
            // the list is rendered as cards.
            string UserName = AldaRaFun.AldaRaGetSesVal(AllVar.SesMem);
            StringBuilder sbHy = new StringBuilder();
            FentaToPublic memPu = new FentaToPublic();
            // lx is added to AdminHref, so every link built from Hegr.AdminHref in this method
            // carries it.
            Hegr.AdminHref = Hegr.AdminHref + "&lx=" + Hegr.lx;
            string CallalorKenbest = Hegr.CallalorKenbest;
            string CallalorType = Hegr.CallalorType;
            string strDdh = "", CallalorDz = "", CallalorSjhm = "", CallalorLxdh = "", CallalorXm = "", CallalorQy = "", CallalorLxdz = "", CallalorYzbm = "", CallalorYn = "";
            string strSql, strUid;
            string strGoAndBack, strBalance, strIsFk = "n", strDdlx, strPayMode, strKtgs;
            string CallalorAllPrice = "";
            string strGsmc, strGswz, strKtdh;
            double dblAllPrice = 0.0;
            strUid = HeHysj.CallalorId;
            // CallalorType is read again from the request, replacing the value copied from Hegr.
            CallalorType = AldaRaFun.AldaRaRequest("CallalorType");
            string mystu = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorDdzt")).ToString();
            // As in the desktop tabs there are seven class slots indexed by status, so only 0–6
            // have an entry. The current status gets "ddysXz".
            string[] ajaxstatus = new string[] { "ddys", "ddys", "ddys", "ddys", "ddys", "ddys", "ddys" };
            ajaxstatus[Convert.ToInt16(mystu)] = "ddysXz";

            sbHy.Append("<dl>\n");
            if (AldaRaFun.AldaRaGetNum(Hegr.lx) == 2)
            {
                sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, "所有捐款", Hegr.AdminHref, ajaxstatus[0]));
                foreach (int hsty in Enum.GetValues(typeof(HdhZkzt)))
                {
                    sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, Enum.GetName(typeof(HdhZkzt), hsty), Hegr.AdminHref + "&CallalorDdzt=" + hsty.ToString(), ajaxstatus[hsty]));
                }
            }
            else
            {
                sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, "所有", Hegr.AdminHref, ajaxstatus[0]));
                foreach (int hsty in Enum.GetValues(typeof(HdhDdzt)))
                {
                    sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, Enum.GetName(typeof(HdhDdzt), hsty), Hegr.AdminHref + "&CallalorDdzt=" + hsty.ToString(), ajaxstatus[hsty]));
                }
            }
            sbHy.Append("</dl>\n");
            switch (CallalorType)
            {

                case "list":	//查看表单详情状态管理
                    strDdh = (AldaRaFun.AldaRaRequest("CallalorDdh") ?? "").Replace("'", "''");
                    // The existence check passes the order number as parameter @p0 instead of
                    // splicing it into the SQL.
                    strSql = "Select Count(CallalorDdh) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh=@p0";
                    if (AldaRaData.CountCmd(strSql, strDdh) == 0)
                    {
                        AldaRaFun.AldaRaErrorToBack("记录不存在！");
                    }
                    HdhEnCallalorDdgl model = new HdhEnCallalorDdgl();
                    // model.setValue loads the order by number, and its fields replace the
                    // single-row query the desktop method uses.
                    model.setValue(strDdh);
                    strGoAndBack = model.CallalorDdzt;
                    // mystu takes the order's stored status, which then drives the address,
                    // payment and courier sections as in the desktop view.
                    mystu = strGoAndBack;
                    strGoAndBack = Enum.GetName(typeof(HdhDdzt), AldaRaFun.AldaRaGetNum(strGoAndBack));
                    strIsFk = model.CallalorIsFk;
                    if (strIsFk == "y")
                    {
                        strBalance = "已支付";
                    }
                    else
                    {
                        strBalance = "未支付";
                    }
                    CallalorAllPrice = model.CallalorDdje;
                    strPayMode = model.CallalorZffs;
                    strDdlx = model.CallalorDdlx;
                    strKtgs = model.CallalorKtgs;
                    sbHy.Append("<form action=\"?action=ok\" method=\"post\">\n");
                    sbHy.Append(AldaRaGetSub.SetFormValue());
                    sbHy.Append("<div class=\"hysy\">\n");
                    sbHy.Append("<div class=\"bt\"><b>\n订单号：</b><span>\n" + strDdh + "</span></div>\n");
                    sbHy.Append("<div class=\"c\">\n");
                    sbHy.Append("<dl class=\"a\">\n状态：<b class=\"green\">\n" + strGoAndBack + "</b><span class=\"red\">【" + strBalance + "】</span></dl>\n");
                    sbHy.Append("</div>\n");
                    // Type "1" orders show a compact product table with price and quantity in one
                    // cell. Type "3" shows a recharge heading.
                    if (strDdlx.Equals("1"))
                    {
                        sbHy.Append("<div class=\"bt\"><b>\n商品信息</b></div>\n");
                        sbHy.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" width=\"800\" >\n");
                        sbHy.Append("<tr class=\"bt blue\">\n");
                        sbHy.Append("<td width=\"50\">\n商品信息</td>\n");
                        sbHy.Append("<td width=\"100\">\n单价/数量</td>\n");
                        sbHy.Append("<td width=\"100\">\n金额(元)</td>\n");
                        sbHy.Append("</tr>\n");
                        strSql = "select CallalorCp,CallalorDj,CallalorDw,CallalorSl,CallalorSphh,CallalorGgmc From " + AllVar.SjkQz() + "CallalorDdmx Where CallalorDdh='" + strDdh + "'";
                        using (DataTable dtMx = AldaRaData.GetDataTable(strSql))
                        {
                            foreach (DataRow drMx in dtMx.Rows)
                            {
                                string strCp = drMx[0].ToString();//产品ID
                                string strDj = drMx[1].ToString();//单价
                                string strDw = drMx[2].ToString();//单位
                                string strSl = drMx[3].ToString();//数量
                                string strSphh = drMx[4].ToString();
                                string strGgmc = drMx[5].ToString();
                                string strJe = (Convert.ToDouble(strDj) * Convert.ToDouble(strSl)).ToString();
                                // dblAllPrice sums the line amounts for the struck-out figure
                                // below.
                                dblAllPrice = dblAllPrice + AldaRaFun.AldaRaGetDoubleAll(strJe);
                                string strMc = AldaRaData.GetFieldValue("select CallalorMc From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + strCp, "CallalorMc");
                                string strTp = AldaRaData.GetFieldValue("select CallalorTp From " + AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + strCp, "CallalorTp");
                                sbHy.Append("<tr>\n");
                                sbHy.Append("<td align=\"center\"><img src=\"../" + strTp + "\" border=0 width=20 height=20 />\n");
                                sbHy.Append(strMc);
                                if (!string.IsNullOrEmpty(strSphh))
                                {
                                    sbHy.Append("<i>(");
                                    if (!string.IsNullOrEmpty(strGgmc))
                                    {
                                        sbHy.Append(strGgmc + " / ");
                                    }
                                    sbHy.Append(strSphh);
                                    sbHy.Append(")</i>");
                                }
                                sbHy.Append("</td>\n");
                                sbHy.Append("<td align='center'>\n" + AldaRaFun.AldaRaKeepNumeric(strDj) + "(元)<br/>\n" + strSl + "(" + strDw + ")</td>\n");
                                sbHy.Append("<td align='center'>\n" + strJe + "(元)</td>\n");
                                sbHy.Append("<tr>\n");
                            }
                            dtMx.Clear(); dtMx.Dispose();
                        }
                        sbHy.Append("</table>\n");
                        // Unlike the desktop detail view, the original amount and the discount
                        // appear whenever the factor is not "1". There is no comparison with the
                        // stored amount.
                        if (HeHysj.CallalorHyGwzk != "1")
                        {
                            sbHy.Append("<div class=\"bt\"><b class=\"red\">\n<del>");
                            sbHy.Append("订单金额：" + dblAllPrice.ToString() + "元<br>");
                            sbHy.Append("</del></b></div>\n");
                            sbHy.Append("<div class=\"bt\"><b class=\"red\">\n");
                            sbHy.Append("折扣：" + HeHysj.CallalorHyGwzk + "<br>");
                            sbHy.Append("</b></div>\n");
                        }
                    }
                    else if (strDdlx.Equals("3"))
                    {
                        sbHy.Append("<div class=\"bt\"><b>\n在线充值</b></div>\n");
                    }
                    sbHy.Append("<div class=\"bt\"><b class=\"red\">\n");
                    sbHy.Append("应付总金额：" + CallalorAllPrice + "元<br>");
                    sbHy.Append("</b></div>\n");
                    // Addresses are listed only for type "1" orders. The desktop view lists them
                    // for every type except "3".
                    if (strDdlx.Equals("1"))
                    {
                        sbHy.Append("<div class=\"bt\"><b>\n收货地址</b></div>\n");
                        strSql = "select CallalorXm,CallalorSjhm,CallalorQy,CallalorLxdz,CallalorYn,CallalorId from " + AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + strUid;
                        using (DataTable dtUser = AldaRaData.GetDataTable(strSql))
                        {
                            foreach (DataRow drShdz in dtUser.Rows)
                            {
                                CallalorXm = drShdz[0].ToString();
                                CallalorSjhm = drShdz[1].ToString();
                                CallalorQy = drShdz[2].ToString();
                                CallalorLxdz = drShdz[3].ToString();
                                CallalorYn = drShdz[4].ToString();
                                CallalorDz = drShdz[5].ToString();
                                sbHy.Append("<label for=\"Shdz" + CallalorDz + "\" class=\"hyxs\" >\n");
                                // Above status 3 only the default address is printed, checked;
                                // otherwise every address is selectable and the default is
                                // pre-checked.
                                if (Convert.ToInt32(mystu) > 3)
                                {
                                    if (CallalorYn == "y")
                                    {
                                        sbHy.Append("<input type=\"radio\" id=\"Shdz" + CallalorDz + "\" checked value=\"" + CallalorDz + "\" name=\"CallalorShdz\">\n");
                                        sbHy.Append(CallalorXm + "/" + CallalorLxdz + "【" + CallalorQy + "】/" + CallalorSjhm + "/" + CallalorLxdh);
                                    }
                                }
                                else
                                {
                                    if (CallalorYn == "y")
                                    {
                                        sbHy.Append("<input type=\"radio\" id=\"Shdz" + CallalorDz + "\" checked value=\"" + CallalorDz + "\" name=\"CallalorShdz\">\n");
                                    }
                                    else
                                    {
                                        sbHy.Append("<input type=\"radio\" id=\"Shdz" + CallalorDz + "\" value=\"" + CallalorDz + "\" name=\"CallalorShdz\">\n");
                                    }
                                    sbHy.Append(CallalorXm + "/" + CallalorQy + CallalorLxdz + "【" + CallalorYzbm + "】/" + CallalorSjhm + "/" + CallalorLxdh);
                                }
                                sbHy.Append("</label>\n");
                            }
                        }
                    }
                    // Payment methods are offered only for unpaid orders, and only when
                    // Gh._boolDonforonlinepay is set.
                    if (strIsFk != "y" && Gh._boolDonforonlinepay)
                    {
                        // Type "2" orders are limited to CallalorZfms 's'. Others get 's' or 'a',
                        // the same set "payok" accepts here.
                        if (strDdlx.Equals("2"))
                        {
                            strSql = "Select CallalorPayId,CallalorZfm from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorZfms='s' And CallalorYn='y'";
                        }
                        else
                        {
                            strSql = "Select CallalorPayId,CallalorZfm from " + AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='s' Or CallalorZfms='a') And CallalorYn='y'";
                        }
                        using (DataTable dtZf = AldaRaData.GetDataTable(strSql))
                        {
                            if (dtZf.Rows.Count > 0)
                            {
                                // Methods and the pay button appear only while the stored status
                                // is 1.
                                if (AldaRaFun.AldaRaGetNum(mystu) == 1)
                                {
                                    sbHy.Append("<div class=\"bt\"><b>\n支付方式</b></div>\n");
                                    foreach (DataRow drZf in dtZf.Rows)
                                    {
                                        string strPayId = drZf[0].ToString();
                                        string strZfm = drZf[1].ToString();
                                        if (strPayMode == strPayId)
                                        {
                                            sbHy.Append("<label for=\"zfk" + strPayId + "\" class=\"hyxs\" >\n" + HdhStruct.BtnSubList("CallalorZfms", strPayId, "radio\" checked \" ", " \" id=\"zfk" + strPayId) + strZfm + "</label><br />\n");
                                        }
                                        else
                                        {
                                            sbHy.Append("<label for=\"zfk" + strPayId + "\" class=\"hyxs\" >\n" + HdhStruct.BtnSubList("CallalorZfms", strPayId, "radio", " \" id=\"zfk" + strPayId) + strZfm + "</label><br />\n");
                                        }
                                    }
                                    dtZf.Clear(); dtZf.Dispose();
                                    // The inline script cancels the submit when no CallalorZfms
                                    // radio is checked.
                                    sbHy.Append(HdhStruct.BtnSubList("", "现在就支付", "submit", "zftjk\" onclick=\"var v=document.getElementsByName('CallalorZfms');var j=0;for (var i=0;i<v.length;i++){if(v.item(i).checked){j++;}}if(j<1){alert('Please choice pay mode!');return false}else{return true;}") + "<br />\n");
                                }
                            }
                        }
                    }
                    sbHy.Append(HdhStruct.BtnSubHide("CallalorKenbest", CallalorKenbest));
                    // Submitting calls this method again with "payok" and the hidden order number.
                    // memhideinput adds its hidden fields to the form.
                    sbHy.Append(HdhStruct.BtnSubHide("CallalorType", "payok"));
                    sbHy.Append(HdhStruct.BtnSubHide("CallalorDdh", strDdh));
                    sbHy.Append(memPu.memhideinput(Hegr));
                    sbHy.Append("</form>\n");
                    sbHy.Append("</div>\n");
                    // Status "3" shows courier details and a receipt-confirm link, "4" shows
                    // courier details only, and other statuses show nothing more.
                    switch (mystu)
                    {
                        //待签收
                        case "3":
                            sbHy.Append("<div class=\"kj\">\n");
                            if (strKtgs != "0")
                            {
                                strSql = "Select (select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gsmc,(select CallalorWbz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gswz,CallalorKtdh From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                                strGsmc = AldaRaData.GetFieldValue(strSql, "gsmc");
                                strGswz = AldaRaData.GetFieldValue(strSql, "gswz");
                                strKtdh = AldaRaData.GetFieldValue(strSql, "CallalorKtdh");
                                sbHy.Append("<b>快递公司：</b>\n" + strGsmc + (AldaRaFun.AldaRaObjectToString(strGswz).Length > 5 ? "<a href='" + strGswz + "' target='_blank'>查单</a>" : " ") + "<br />\n");
                                sbHy.Append("<b>快递单号：</b>\n" + strKtdh + "<br />\n");
                            }
                            sbHy.Append(HdhStruct.FunAnBackHrefCss(Gh, "我已经收到货了", Hegr.AdminHref + "&CallalorType=ztgl&CallalorDdzt=4&CallalorDdh=" + strDdh, "tjk_red\" onclick=\"checkclick('您确认已经收到货了？点击确认后此次交易完成。');"));
                            sbHy.Append("</div>\n");
                            break;
                        //签收完成
                        case "4":
                            if (strKtgs != "0")
                            {
                                // The same courier lookup as the status 3 block, run once for each
                                // of the three fields read.
                                strSql = @"Select 
                                (select CallalorMc From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + AllVar.SjkQz() + @"CallalorDdgl.CallalorKtgs) as gsmc
                                ,(select CallalorWbz From " + AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + AllVar.SjkQz() + @"CallalorDdgl.CallalorKtgs) as gswz
                                ,CallalorKtdh 
                                From " + AllVar.SjkQz() + @"CallalorDdgl 
                                Where CallalorDdh='" + strDdh + @"'
                                ";
                                strGsmc = AldaRaData.GetFieldValue(strSql, "gsmc");
                                strGswz = AldaRaData.GetFieldValue(strSql, "gswz");
                                strKtdh = AldaRaData.GetFieldValue(strSql, "CallalorKtdh");
                                sbHy.Append("<div class=\"kj\">\n");
                                sbHy.Append("<b>快递公司：</b>\n" + strGsmc + (AldaRaFun.AldaRaObjectToString(strGswz).Length > 5 ? "<a href='" + strGswz + "' target='_blank'>查单</a>" : " ") + "<br />\n");
                                sbHy.Append("<b>快递单号：</b>\n" + strKtdh + "<br />\n");
                                sbHy.Append("</div>\n");
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case "ztgl":	//更改订单状态
                    strDdh = (AldaRaFun.AldaRaRequest("CallalorDdh") ?? "").Replace("'", "''");
                    strPayMode = AldaRaFun.AldaRaRequest("CallalorDdzt");
                    // Status moves from 3 to 4 only for an order with status 3 that belongs to
                    // strUid. In any other state the update matches nothing.
                    strSql = "update  " + AllVar.SjkQz() + "CallalorDdgl  Set CallalorDdzt=4 where  CallalorDdh='" + strDdh + "' And CallalorDdzt=3 And CallalorUid=" + strUid;
                    AldaRaData.ExecuteCmd(strSql);
                    // The redirect opens this order's detail view with CallalorDdzt=5 in the link.
                    AldaRaFun.AldaRaPromptBox("操作成功！", Hegr.AdminHref + "&CallalorDdzt=5&CallalorType=list&CallalorDdh=" + strDdh);
                    break;
                case "scsp":	//删除订单
                    strPayMode = AldaRaFun.AldaRaRequest("CallalorCp");
                    // The order number from CallalorCp goes through AldaRaSafe.OutFeiFa before the
                    // two deletes.
                    AldaRaSafe.OutFeiFa(strPayMode);
                    // Detail rows are removed first, limited to orders owned by strUid, and then
                    // the owned header.
                    strSql = "delete from " + AllVar.SjkQz() + "CallalorDdMx Where CallalorDdh='" + strPayMode + "' And CallalorDdh In (select CallalorDdh from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorUid=" + strUid + ")";
                    AldaRaData.ExecuteCmd(strSql);
                    strSql = "delete from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strPayMode + "' And CallalorUid=" + strUid;
                    AldaRaData.ExecuteCmd(strSql);
                    AldaRaFun.AldaRaPromptBox("操作成功！", Hegr.AdminHref);
                    break;
                case "payok":	//完成支付，修改状态
                    strDdh = (AldaRaFun.AldaRaRequest("CallalorDdh") ?? "").Replace("'", "''");
                    string ddh = strDdh;
                    string productName = strDdh;
                    //判断是否存在数据
                    strSql = "Select Count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "' And CallalorUid=" + strUid;
                    // Existence and ownership are checked before the payment method is read.
                    if (AldaRaData.CountCmd(strSql) == 0)
                    {
                        AldaRaFun.AldaRaErrorToBack("异常订单");
                    }
                    //订单金额
                    strSql = "Select CallalorDdje from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                    CallalorAllPrice = AldaRaData.GetFieldValue(strSql, "CallalorDdje");

                    // The posted method id is reduced to a number and checked against enabled 's'
                    // or 'a' methods.
                    string strZffs = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorZfms")).ToString();

                    //判断支付方式是否合法
                    strSql = "Select Count(CallalorZflx) from " + AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='s' Or CallalorZfms='a') And CallalorYn='y' And CallalorPayId=" + strZffs;
                    if (AldaRaData.CountCmd(strSql) == 0)
                    {
                        AldaRaFun.AldaRaErrorToBack("异常订单");
                    }
                    //获取支付类型
                    strSql = "Select CallalorZflx from " + AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='s' Or CallalorZfms='a') And CallalorYn='y' And CallalorPayId=" + strZffs;
                    // CallalorZflx picks the route: "zhye" pays from balance, "xjyf" or "hdfk"
                    // pays later, and any other value names a gateway folder.
                    string strCount = AldaRaData.GetFieldValue(strSql, "CallalorZflx");
                    string strUrl = "";

                    string strShdzId = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("CallalorShdz")).ToString();     //收货地址
                    // The method and address are saved on the order before the route runs.
                    strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorZffs=" + strZffs + ",CallalorShdz=" + strShdzId + " Where CallalorDdh='" + strDdh + "'";
                    AldaRaData.ExecuteCmd(strSql);


                    //根据支付方式进行转向
                    switch (strCount)
                    {
                        case "zhye":
                            strSql = "select CallalorZhje from" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + UserName + "'";
                            strBalance = AldaRaData.GetFieldValue(strSql, "CallalorZhje");
                            // The balance has to cover the amount. For example, 100.00 − 33.75
                            // leaves 66.25 to write back.
                            if (AldaRaFun.AldaRaGetDouble(strBalance, 2) - AldaRaFun.AldaRaGetDouble(CallalorAllPrice, 2) < 0)
                            {
                                AldaRaFun.AldaRaErrorToBack("您帐户金额不足，无法支付！");
                            }
                            strBalance = (AldaRaFun.AldaRaGetDouble(strBalance, 2) - AldaRaFun.AldaRaGetDouble(CallalorAllPrice, 2)).ToString();
                            strSql = "update" + AllVar.DVarKg + AllVar.SjkQz() + "CallalorHysj set CallalorZhje=" + strBalance + AllVar.DVarKg + " where CallalorYh='" + UserName + "'";
                            AldaRaData.ExecuteCmd(strSql);
                            //修改订单表单状态
                            strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorIsFk='y',CallalorDdzt='1',CallalorFkSj='" + System.DateTime.Now.ToString() + "',CallalorPcSj='s',CallalorZfjyh='" + strCount + "' Where CallalorDdh='" + strDdh + "'";
                            AldaRaData.ExecuteCmd(strSql);

                            //返回用户表单列表
                            strUrl = AldaRaGetSub.SetUrlValue(Gh.GhCallalorHdh.CallalorSsMl + "m/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + strDdh, Gh, "");
                            strSql = "select CallalorDdlx,CallalorUid,CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                            strDdlx = AldaRaData.GetFieldValue(strSql, "CallalorDdlx");
                            // For a recharge order the amount is added to the header owner's
                            // CallalorZhje, and the redirect goes to the balance page.
                            if (strDdlx == "3")
                            {
                                strUid = AldaRaData.GetFieldValue(strSql, "CallalorUid");
                                CallalorAllPrice = AldaRaData.GetFieldValue(strSql, "CallalorDdje");
                                //充值到用户余额
                                strSql = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+" + CallalorAllPrice + " where CallalorId=" + strUid;
                                AldaRaData.ExecuteCmd(strSql);
                                strUrl = Gh.GhCallalorHdh.CallalorSsMl + "m/?Dhy=m&CallalorKenbest=zhye";
                            }
                            AldaRaFun.AldaRaPromptBox(@"支付成功", strUrl);
                            break;
                        case "xjyf":
                        case "hdfk":
                            strSql = "select CallalorDdlx From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                            // A recharge order is refused for pay-later before any status change.
                            if (AldaRaData.GetFieldValue(strSql, "CallalorDdlx") == "3")
                            {
                                //在线充值须在线支付，付款后才充值到用户余额
                                AldaRaFun.AldaRaErrorToBack("在线充值不能货到付款，请选择在线支付！");
                            }
                            // Pay-later leaves IsFk 'n' and sets status '2' with CallalorPcSj 's'.
                            strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorIsFk='n',CallalorDdzt='2',CallalorPcSj='s',CallalorZfjyh='" + strCount + "' Where CallalorDdh='" + strDdh + "'";
                            AldaRaData.ExecuteCmd(strSql);
                            strUrl = Gh.GhCallalorHdh.CallalorSsMl + "m/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + strDdh;
                            strSql = "select CallalorDdlx,CallalorUid,CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + strDdh + "'";
                            strDdlx = AldaRaData.GetFieldValue(strSql, "CallalorDdlx");
                            if (strDdlx == "3")
                            {
                                strUid = AldaRaData.GetFieldValue(strSql, "CallalorUid");
                                CallalorAllPrice = AldaRaData.GetFieldValue(strSql, "CallalorDdje");
                                //充值到用户余额
                                strSql = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+" + CallalorAllPrice + " where CallalorId=" + strUid;
                                AldaRaData.ExecuteCmd(strSql);
                                strUrl = Gh.GhCallalorHdh.CallalorSsMl + "m/?Dhy=m&CallalorKenbest=zhye";
                            }
                            AldaRaFun.AldaRaPromptBox(@"货到付款操作成功！", strUrl);
                            break;
                        default:
                            // The gateway branch stores CallalorZffs once more. It then builds
                            // ../ok/mopay/{type}/payRequest.aspx through SetUrlValue and redirects
                            // there.
                            strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorZffs=" + strZffs + " Where CallalorDdh='" + strDdh + "'";
                            AldaRaData.ExecuteCmd(strSql);
                            strUrl = AldaRaGetSub.SetUrlValue("../ok/mopay/" + strCount + "/payRequest.aspx?order_no=" + strDdh + "&product_name=" + ddh + "&order_price=" + CallalorAllPrice + "&remarkexplain=" + productName, Gh, "");
                            AldaRaFun.AldaRaToDirection(strUrl);
                            break;
                    }


                    // AldaRaOver receives the order amount after whichever route ran.
                    AldaRaFun.AldaRaOver(CallalorAllPrice);
                    break;
                case "qxdd":	//取消订单
                    strPayMode = AldaRaFun.AldaRaRequest("CallalorCp");
                    AldaRaSafe.OutFeiFa(strPayMode);
                    // Cancelling sets status 6 on the member's own order and opens the status-6
                    // tab.
                    strSql = "update " + AllVar.SjkQz() + "CallalorDdgl set CallalorDdzt=6 Where CallalorDdh='" + strPayMode + "' And CallalorUid=" + strUid;
                    AldaRaData.ExecuteCmd(strSql);
                    AldaRaFun.AldaRaPromptBox("操作成功！", Hegr.AdminHref + "&CallalorDdzt=6");
                    break;
                default:	//订单列表管理
                    if (mystu == "0")
                    {
                        strSql = "select CallalorDdh,CallalorDdje,CallalorXdsj From " + AllVar.SjkQz() + "CallalorDdGl Where CallalorUid=" + strUid + " Order By CallalorDdZt Asc, CallalorXdSj Desc";
                    }
                    else
                    {
                        strSql = "select CallalorDdh,CallalorDdje,CallalorXdsj From " + AllVar.SjkQz() + "CallalorDdGl Where CallalorDdzt=" + mystu + " And  CallalorUid=" + strUid + " Order By CallalorDdZt Asc, CallalorXdSj Desc";
                    }

                    int myeasp = 20;
                    //分页准备
                    int intTotal, pageIndex;
                    // The page size is 10 rows. PageNow 0 becomes page 1.
                    myeasp = 10;	//每页多少行
                    string CallalorZffs1 = "";
                    string strWhere = "";
                    pageIndex = AldaRaFun.AldaRaGetNum(AldaRaFun.AldaRaRequest("PageNow"));
                    if (pageIndex == 0)
                    {
                        pageIndex = 1;
                    }
                    if (mystu == "0")
                    {
                        // strWhere starts with AllVar.DVarSpace and is shared by the count and the
                        // page queries.
                        strWhere = AllVar.DVarSpace + " where CallalorUid=" + strUid;			//所有表单
                    }
                    else
                    {
                        strWhere = AllVar.DVarSpace + " where CallalorDdzt=" + mystu + " And  CallalorUid=" + strUid;
                    }
                    // With lx "2" only type '2' rows are listed. Otherwise types 1 and 3 are
                    // listed.
                    if (Hegr.lx == "2")
                    {
                        strWhere = strWhere + " and CallalorDdlx='" + Hegr.lx + "' ";				//带入，捐款
                    }
                    else
                    {
                        strWhere += " and CallalorDdlx in (1,3)";                                 //只显示订单
                    }

                    HdhEnCallalorDdgl HeDdgl = new HdhEnCallalorDdgl();
                    HdhEnCallalorZfsz HeZfsz = new HdhEnCallalorZfsz();
                    // This base link carries the status filter. The pager and each card's delete
                    // link are built from it.
                    CallalorZffs1 = Hegr.AdminHref + "&CallalorDdzt=" + mystu;
                    //分页数据
                    strSql = "select count(CallalorDdh) from  " + AllVar.SjkQz() + "CallalorDdGl" + strWhere;
                    intTotal = AldaRaData.CountCmd(strSql);
                    // Worked examples for the last page: 25 orders give 3 pages and 0 orders give
                    // 1. A larger PageNow is pulled back to the last page.
                    int intLast = (intTotal - 1) / myeasp + 1;    //最后一页
                    if (pageIndex > intLast)
                    {
                        pageIndex = intLast;
                    }
                    // Page 1 is a plain limited query. Later pages skip earlier order numbers with
                    // a Not In subquery built from the same HdhGetPageTopRecord calls as the
                    // desktop list.
                    if (pageIndex < 2)
                    {
                        strSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(myeasp, pageIndex, HdhDataType.Access);
                        strSql += @" 
                        a.CallalorDdh,a.CallalorDdje,a.CallalorXdsj,a.CallalorDdzt,a.CallalorIsFk
                        ,sz.CallalorZfm ,sz.CallalorZflx
                        from " + AllVar.SjkQz() + @"CallalorDdGl a
                        left join " + AllVar.SjkQz() + @"CallalorZfsz sz on a.CallalorZffs=sz.CallalorPayId
                        " + strWhere + " order by  a.CallalorXdSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(myeasp, pageIndex, HdhDataType.Rds);
                    }
                    else
                    {
                        strSql = "select " + HdhSqlAcsFun.HdhGetPageTopRecord(myeasp, pageIndex, HdhDataType.Access) + @" 
                        a.CallalorDdh,a.CallalorDdje,a.CallalorXdsj,a.CallalorDdzt,a.CallalorIsFk
                        ,sz.CallalorZfm ,sz.CallalorZflx
                        from  " + AllVar.SjkQz() + @"CallalorDdGl a 
                        left join " + AllVar.SjkQz() + @"CallalorZfsz sz on a.CallalorZffs=sz.CallalorPayId
                        " + strWhere + " And CallalorDdh Not In( select " + HdhSqlAcsFun.HdhGetPageTopRecord(myeasp, pageIndex, HdhDataType.Access, 2) + " CallalorDdh from  " + AllVar.SjkQz() + "CallalorDdGl " + strWhere + @" order by  CallalorXdSj Desc
                        " + HdhSqlAcsFun.HdhGetPageTopRecord(myeasp, pageIndex, HdhDataType.Rds, 2) + ") " + @"
                        order by  a.CallalorXdSj Desc" + HdhSqlAcsFun.HdhGetPageTopRecord(myeasp, pageIndex, HdhDataType.Rds);
                    }

                    //查询数据
                    using (DataTable dtXx = AldaRaData.GetDataTable(strSql))
                    {
                        foreach (DataRow dr in dtXx.Rows)
                        {
                            HeDdgl.CallalorDdh = dr["CallalorDdh"].ToString(); 
                            HeDdgl.CallalorDdje = dr["CallalorDdje"].ToString(); 
                            HeDdgl.CallalorXdsj = dr["CallalorXdsj"].ToString(); 
                            HeDdgl.CallalorDdzt = dr["CallalorDdzt"].ToString(); 
                            HeDdgl.CallalorIsFk = dr["CallalorIsFk"].ToString(); 
                            HeZfsz.CallalorZfm = dr["CallalorZfm"].ToString();
                            HeZfsz.CallalorZflx = dr["CallalorZflx"].ToString();
                            string strOput = "";
                            // sb collects each card's action links: one status-dependent link,
                            // plus cancel for unpaid orders.
                            StringBuilder sb = new StringBuilder();

                            // Status 1 links to paying, status 3 to confirming receipt, and every
                            // other status to viewing. All of them open the detail view.
                            switch (AldaRaFun.AldaRaGetNum(HeDdgl.CallalorDdzt)
                            ){
                                //待付款
                                case 1:
                                    sb.Append("<a class='a' href='" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "'>支付订单</a>");
                                    break;
                                //待签收
                                case 3:
                                    sb.Append("<a class='a' href='" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "'>收货确认</a>");
                                    break;
                                default:
                                    sb.Append("<a class='a' href='" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + "'>查看订单</a>");
                                    break;
                            }
                            switch (HeDdgl.CallalorIsFk)
                            {
                                //已支付
                                case "y":
                                    strOput = "<span style='color:#00983E;'>" + HdhDictionary.HdhDdglIsFk[HeDdgl.CallalorIsFk] + "</span>";
                                    break;
                                case "f":
                                    strOput = "<span style='color:#00f;'>" + HdhDictionary.HdhDdglIsFk[HeDdgl.CallalorIsFk] + "</span>";
                                    break;
                                default:
                                    strOput = "<span style='color:#f00;'>" + HdhDictionary.HdhDdglIsFk[HeDdgl.CallalorIsFk] + "</span>";
                                    break;
                            }
                            // The cancel link is shown for any order that is not paid, whatever
                            // its status. The desktop list also requires a status below 2.
                            if (HeDdgl.CallalorIsFk != "y")
                            {
                                sb.Append(" <a class='a' href='" + Hegr.AdminHref + "&CallalorType=qxdd&CallalorCp=" + HeDdgl.CallalorDdh + @"' onclick=""checkclick('确认取消此订单？');"">取消</a>");
                            }
                            // Each card links to the order's detail view and shows its number,
                            // status name, amount, method name and paid state.
                            sbHy.Append(@"
                        <span class='ddlb'>
                        <a class='ddzt' href=""" + Hegr.AdminHref + "&CallalorDdzt=" + HeDdgl.CallalorDdzt + "&CallalorType=list&CallalorDdh=" + HeDdgl.CallalorDdh + @""">
                         <span class='l'>订单号：" + HeDdgl.CallalorDdh + @"</span>
                         <span class='r'>" + Enum.GetName(typeof(HdhDdzt), AldaRaFun.AldaRaGetNum(HeDdgl.CallalorDdzt)
                            ) + @"</span>
                        </a>
                        <span class='ddcp'>
                         <span class='l'>总金额：" + AldaRaFun.AldaRaKeepNumeric(HeDdgl.CallalorDdje) + @"元</span>
                         <span class='r'>支付方式：" + HeZfsz.CallalorZfm + @"</span>
                        </span>
                        <span class='ddcp'>
                         <span class='l'>");
                         sbHy.Append(strOput);
                            if ("|hdfk|xjyf|".Contains("|"+ HeZfsz.CallalorZflx + "|") && HeDdgl.CallalorIsFk.Equals("n") && !HeDdgl.CallalorDdzt.Equals(1))
                            {
                                string param = @"{CallalorDdh:'" + HeDdgl.CallalorDdh + @"',Lx:'wyzfdd'}";
                                sbHy.Append("<br><a onclick=\"hdhcmspayisokPost('确定您已经完成订单号[" + HeDdgl.CallalorDdh + "]金额" + HeDdgl.CallalorDdje + "元的支付？','" + Gh.GhCallalorHdh.CallalorSsMl + "hdhcount.aspx'," + param + ")\" > 我已完成付款</a>");
                            }
                            sbHy.Append(@"</span>
                         <span class='r'>" + HeDdgl.CallalorXdsj + @"</span>
                        </span>
                        <span class='ddcp'>
 
                         <a class='a' href='" + CallalorZffs1 + "&CallalorType=scsp&CallalorCp=" + HeDdgl.CallalorDdh + "'" + @" onclick=""checkclick('确认此操作？');"">删除</a>
                         " + sb.ToString() + @"
                        </span>
                        </span>
                        "
                            );
                        }
                        // The pager gets the total, the page size, the current page and the
                        // status-filtered base link.
                        sbHy.Append(HdhGetFun.FunGetPage(Gh, intTotal, myeasp, pageIndex, CallalorZffs1));
                    }
                    break;
            }
            return sbHy.ToString();
        }
    }
}
