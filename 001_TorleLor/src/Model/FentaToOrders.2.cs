/*
 * Renders the desktop member pages for the shopping cart and the member's orders, and returns them
 * as HTML text. Action requests write to the cart table CallalorGwc, the order header
 * CallalorDdgl, the order detail CallalorDdMx and the member table CallalorHysj. Both public
 * methods branch on Hegr.CallalorType. A named action runs SQL and then calls a message or
 * redirect helper, and any other value renders a list. The cart's checkout link returns as jsdd
 * and its form carries CallalorType=modi in a hidden field. The order form carries payok, so those
 * hidden fields decide which branch handles the next request. Each table name gets the prefix from
 * TalraRa.AllVar.SjkQz(), and order numbers read in the list, ztgl and payok branches pass through
 * SqlSafe.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace TorleLor.Model
{
    public partial class FentaToOrders
    {
        /**
         * 功能:购物车。写入会员订单表
         * 参数:Gh基本,Hegr全局变量,HeHysj会员数据
         * 返回:视图字符串
         * 更新:无
         */
        public static string BeltedorDnShoppingCar(TalraRa.PrivaNix.GetBeltedor Gh, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr,TalraRa.PrivaNix.BeltedorEnCallalorHysj HeHysj)
        {
            // The member key comes from the session value named by TalraRa.AllVar.SesMem. Every
            // cart query matches it against CallalorYh, so the cart shown and checked out is
            // whatever is stored under this key.
            string cookieMem = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesMem);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // CallalorKenbest is written back into the cart form as a hidden field, so the posted
            // form returns to the same page section.
            string AldaRaKenbest = Hegr.CallalorKenbest;
            string CallalorType = Hegr.CallalorType;
            string tpm="";
            string ggmc;
            string sphh;
            string sql="";
            // action is the current page link. The delete and checkout links append their own
            // CallalorType to it, and the modi and scsp branches send the member back to it.
            string action=Hegr.AdminHref;
            // dZj is the undiscounted cart total built in the default branch. Each line amount is
            // added after passing through AldaRaGetDouble with two decimals.
            double dZj=0;
            // The member's numeric id is pasted unquoted into the address query and into the
            // CallalorUid column of a new order.
            string id=HeHysj.CallalorId;
            // One address object is reused for every address row, so its fields hold only the row
            // being written at that moment.
            TalraRa.PrivaNix.BeltedorEnCallalorShdz hdhdonforshdz = new TalraRa.PrivaNix.BeltedorEnCallalorShdz();
            // jsdd turns the cart into an order, modi saves edited quantities and scsp removes one
            // product. Any other value, an empty one included, renders the cart.
            switch(CallalorType)
            {
                case "jsdd":
                    {
                        // ddzt is written into the CallalorDdlx column of the new order. The
                        // status column gets the literal 1 instead.
                        string ddzt="1";//订单类型
                        double zj = 0;
                        double spzj = 0;
                        string why;
                        // The delivery address id is the CallalorShdz query value appended by the
                        // checkout button. It passes through AldaRaGetNum and is stored unquoted.
                        string Shdz=AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorShdz")).ToString();
                        // Candidate order numbers come from AldaRaGetDateToString(5, 1). A new one
                        // is drawn while CallalorDdgl already has a row with that number, so the
                        // new header never repeats an existing order number. The body runs at
                        // least once, so tpm always holds a candidate.
                        do
                        {
                            tpm = AldaRaSub.AldaRaFun.AldaRaGetDateToString(5, 1);
                            sql = "select Count(CallalorDdh) From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + tpm + "'";
                        }
                        while (FennoNor.AldaRaData.CountCmd(sql) > 0);
                        // All of the member's cart rows are read before the cart is emptied below,
                        // because the detail rows and the total are built from them.
                        sql="select CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorSphh,CallalorGgmc From "+TalraRa.AllVar.SjkQz()+"CallalorGwc Where CallalorYh='" + cookieMem + "'";
                        using (DataTable dtjssp = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            // With an empty cart no detail rows are written, but the cart delete
                            // and the header insert below still run, so the header gets amount 0.
                            if (dtjssp.Rows.Count > 0)
                            {
                                ddzt = "1";
                                foreach (DataRow dr in dtjssp.Rows)
                                {
                                    why = dr[0].ToString();//产品号
                                    string dj = dr[1].ToString();//单价
                                    string sl = dr[2].ToString();//数量
                                    string dw = dr[3].ToString();//计量单位
                                    sphh = dr[4].ToString();//商品货号
                                    ggmc = dr[5].ToString();//规格名称
                                    spzj = Convert.ToDouble(dj) * Convert.ToDouble(sl);//计算商品总价 
                                    zj = zj + spzj;
                                    // Each cart row becomes one CallalorDdMx row keyed by the new
                                    // order number tpm. Product id, price and quantity go in as
                                    // bare numbers; unit, item code and spec name go in as quoted
                                    // text.
                                    sql = "insert into "+TalraRa.AllVar.SjkQz()+"CallalorDdMx(CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorDdh,CallalorSphh,CallalorGgmc) values(" + why + "," + dj + "," + sl + ",'" + dw + "','" + tpm + "','" + sphh + "','" + ggmc + "')";
                                    FennoNor.AldaRaData.ExecuteCmd(sql);
                                }
                            }
                            //清除用户购物车      
                            sql = "Delete From " + TalraRa.AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + cookieMem + "'";
                            // The cart is cleared only after every detail row has been inserted,
                            // because the inserts read from the cart rows.
                            FennoNor.AldaRaData.ExecuteCmd(sql);
                            zj = zj * Convert.ToDouble(HeHysj.CallalorHyGwzk);//折扣优惠
                            // The header is written last with status 1, the discounted amount, the
                            // member id, the chosen address id, the type from ddzt and p in
                            // CallalorPcsj. The mobile checkout leaves out the CallalorPcsj
                            // column.
                            sql = "insert into "+TalraRa.AllVar.SjkQz()+"CallalorDdGl(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorUid,CallalorShdz,CallalorDdlx,CallalorPcsj) values('" + tpm + "'," + zj + ",1," + id + "," + Shdz + "," + ddzt + ",'p')";
                            FennoNor.AldaRaData.ExecuteCmd(sql);
                            // After the header is stored, FunTsxx gets the success text and a link
                            // back to the ddgl section.
                            AldaRaSub.AldaRaFun.FunTsxx("操作成功！", ("?CallalorKenbest=ddgl"));
                        }
                    }
                    break;
                case "modi":
                    {
                        // Only product ids are read here. Each new quantity comes from the posted
                        // field named CallalorSl plus that id, the same name the cart view gives
                        // its quantity boxes; product 12 reads CallalorSl12.
                        sql="select CallalorCp From "+TalraRa.AllVar.SjkQz()+"CallalorGwc Where CallalorYh='" + cookieMem + "'";
                        using (DataTable dtmodigwc = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            foreach (DataRow dr in dtmodigwc.Rows)
                            {
                                // Whatever AldaRaGetNum returns for the posted text is written as
                                // the new quantity.
                                string sl = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorSl" + dr[0].ToString())).ToString();
                                // Each update is limited to this member's key and one product, so
                                // other members' rows for the same product stay as they are.
                                sql = "update "+TalraRa.AllVar.SjkQz()+"CallalorGwc Set CallalorSl=" + sl + " Where CallalorYh='" + cookieMem + "' And CallalorCp=" + dr[0].ToString();
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                            }
                        }
                        AldaRaSub.AldaRaFun.FunTsxx("操作成功！", (action));
                    }
                    break;
                case "scsp":
                    {
                        // The product to remove arrives as CallalorCp in the link built by the
                        // cart view. It passes through AldaRaGetNum, and the delete matches both
                        // the member key and the product.
                        string why = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorCp")).ToString();
                        sql = "delete from "+TalraRa.AllVar.SjkQz()+"CallalorGwc Where CallalorYh='" + cookieMem + "' And CallalorCp=" + why;
                        FennoNor.AldaRaData.ExecuteCmd(sql);
                        // Control returns to the cart page through AldaRaToDirection, with no
                        // message.
                        AldaRaSub.AldaRaFun.AldaRaToDirection(action);
                    }
                    break;
                default:
                    // The default branch renders the cart as a table inside one form that posts to
                    // ?action=ok, starting with a header row for image, product, unit price,
                    // quantity, amount and action.
                    sb.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" >\n");
                    sb.Append("<form action=\"?action=ok\" method=\"post\">\n");
                    sb.Append("<tr class=\"bt\"><td width=\"10\"></td>\n");
                    sb.Append("<td width=\"50\"></td>\n");
                    sb.Append("<td>\n商品信息</td>\n");
                    sb.Append("<td width=\"100\">\n单价</td>\n");
                    sb.Append("<td width=\"100\">\n数量</td>\n");
                    sb.Append("<td width=\"100\">\n金额(元)</td>\n");
                    sb.Append("<td width=\"100\">\n操作</td>\n");
                    sb.Append("</tr>\n");
                    // A member key longer than two characters that differs from the session id
                    // causes rows saved under the session id to be moved to the member key. This
                    // happens before the read below, so items added before logging in appear in
                    // the member's cart.
                    if (cookieMem.Trim().Length > 2 && (cookieMem.Trim().Equals(Hegr.BeltedorGetSessionId.Trim()) == false))
                    {
                        sql = "update "+TalraRa.AllVar.SjkQz()+"CallalorGwc set CallalorYh='" + cookieMem + "' where CallalorYh='" + Hegr.BeltedorGetSessionId + "'";
                        FennoNor.AldaRaData.ExecuteCmd(sql);  
                    }
                    // The correlated subquery adds each product's image path CallalorTp from
                    // CallalorWzLr. The product name is fetched row by row further down.
                    sql="select CallalorCp,CallalorDj,CallalorDw,CallalorSl,CallalorSphh,CallalorGgmc,(select CallalorTp from "+TalraRa.AllVar.SjkQz()+"CallalorWzLr where CallalorId="+TalraRa.AllVar.SjkQz()+"CallalorGwc.CallalorCp) as CallalorTp From "+TalraRa.AllVar.SjkQz()+"CallalorGwc Where CallalorYh='" + cookieMem + "'";
                    using (DataTable dtgwc = FennoNor.AldaRaData.GetDataTable(sql))
                    {
                        foreach (DataRow dr in dtgwc.Rows)
                        {
                            string why = dr[0].ToString();//ID
                            string dj = dr[1].ToString();//单价
                            string dw = dr[2].ToString();//计量单位
                            string sl = dr[3].ToString();//数量
                            sphh = dr[4].ToString();//商品货号
                            ggmc = dr[5].ToString();//规格名称
                            // The displayed line amount is the full product of price and quantity.
                            // dZj adds the value that AldaRaGetDouble(zj, 2) gives for it.
                            string zj = (Convert.ToDouble(dj) * Convert.ToDouble(sl)).ToString();//商品总价
                            dZj = dZj + AldaRaSub.AldaRaFun.AldaRaGetDouble(zj,2);//计算总价
                            string Ht = dr["CallalorTp"].ToString();
                            // One extra query per cart row reads the product name from
                            // CallalorWzLr by the row's product id.
                            string Mc = FennoNor.AldaRaData.GetFieldValue("select CallalorMc From "+TalraRa.AllVar.SjkQz()+"CallalorWzLr Where CallalorId="+why,"CallalorMc");
                            // The image URL is the upload folder TalraRa.BeltedorUpWj.UpWj_Djml
                            // followed by the stored path.
                            string hdzjPath = TalraRa.BeltedorUpWj.UpWj_Djml + Ht;
                            sb.Append("<tr>\n");
                            sb.Append("<td></td>\n");
                            sb.Append("<td><img src=\"" + hdzjPath + "\" style='width:50px;'></td>\n");
                            sb.Append("<td>\n");
                            sb.Append(Mc);
                            // The bracketed line appears only when an item code exists. It shows
                            // the spec name, then a slash, then the code, as in (Red / A100), and
                            // leaves the spec out when it is empty.
                            if (!string.IsNullOrEmpty(sphh))
                            {
                                sb.Append("<br><i>(");
                                if (!string.IsNullOrEmpty(ggmc))
                                {
                                    sb.Append(ggmc + " / ");
                                }
                                sb.Append(sphh);
                                sb.Append(")</i>");
                            }
                            sb.Append("</td>\n");
                            sb.Append("<td align='center'>\n" + AldaRaSub.AldaRaFun.AldaRaKeepNumeric(dj, 2) + "(元)</td>\n");
                            // The quantity box is named CallalorSl plus the product id, the exact
                            // name the modi branch reads back.
                            sb.Append("<td align='center'>\n" + TalraRa.HdhStruct.BtnSubList("CallalorSl" + why, sl, "text\" style=\"width:30px;", "", "") + "(" + dw + ")</td>\n");
                            sb.Append("<td align='center'>\n" + zj + "(元)</td>\n");
                            // The delete link targets the scsp branch with this product id as
                            // CallalorCp and asks for confirmation first.
                            sb.Append("<td align='center'>\n" + TalraRa.HdhStruct.FunAnBackHrefCssTsxx("删除", action + "&CallalorType=scsp&CallalorCp=" +why,"","确认此操作？")+"</td>\n");
                            sb.Append("<tr>\n");
                        }
                        // The address heading is written even for an empty cart; the address rows
                        // are loaded only when the cart has items.
                        sb.Append("<tr><td></td><td colspan='4' align='left'><b>收货地址：</b><br></td></tr>");
                        if (dtgwc.Rows.Count > 0)
                        {
                            // Every saved address of the member id is listed, each as a radio
                            // button whose value is its address id.
                            sql = "select CallalorXm,CallalorSjhm,CallalorLxdh,CallalorQy,CallalorLxdz,CallalorYzbm,CallalorYn,CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + id;
                            using (DataTable dts = FennoNor.AldaRaData.GetDataTable(sql))
                            {
                                if (dts.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dts.Rows)
                                    {
                                        hdhdonforshdz.CallalorXm = dr[0].ToString();
                                        hdhdonforshdz.CallalorSjhm = dr[1].ToString();
                                        hdhdonforshdz.CallalorLxdh = dr[2].ToString();
                                        hdhdonforshdz.CallalorQy = dr[3].ToString();
                                        hdhdonforshdz.CallalorLxdz = dr[4].ToString();
                                        hdhdonforshdz.CallalorYzbm = dr[5].ToString();
                                        hdhdonforshdz.CallalorYn = dr[6].ToString();
                                        hdhdonforshdz.CallalorId = dr[7].ToString();
                                        sb.Append("<tr><td></td><td colspan=\"4\" align='left'>\n");
                                        // The address flagged CallalorYn = y is pre-checked, so a
                                        // checkout without a choice sends that address.
                                        if (hdhdonforshdz.CallalorYn == "y")
                                        {
                                            sb.Append("<input type=\"radio\" id=\"Shdz\" checked value=\"" + hdhdonforshdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                        }
                                        else
                                        {
                                            sb.Append("<input type=\"radio\" id=\"Shdz\" value=\"" + hdhdonforshdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                        }
                                        // The address line reads name / region plus street
                                        // 【postcode】 / mobile / phone.
                                        sb.Append(hdhdonforshdz.CallalorXm + "/" + hdhdonforshdz.CallalorQy + hdhdonforshdz.CallalorLxdz + "【" + hdhdonforshdz.CallalorYzbm + "】/" + hdhdonforshdz.CallalorSjhm + "/" + hdhdonforshdz.CallalorLxdh );
                                        sb.Append("</td><td></td><tr>\n");
                                    }
                                }
                                else
                                {
                                    // With no saved address, a hidden field with id Shdz and value
                                    // 0 is written. The checkout script still finds a value, and
                                    // the order gets address 0.
                                    sb.Append("<input type='hidden' name=\"CallalorShdz\" id=\"Shdz\" value='0'>\n");
                                }
                            }
                        }
                        sb.Append("<tr><td></td><td colspan='4' align='left'><b>支付方式：</b><br></td></tr>");
                        //增加折扣信息
                        sb.Append("<tr><td></td><td colspan=\"4\">\n");
                        // The original amount and the factor are shown only when the factor text
                        // is not exactly "1". A factor written as "1.0" still shows them.
                        if (HeHysj.CallalorHyGwzk != "1")
                        {
                            sb.Append("订单金额："+dZj.ToString()+"元<br>\r\n                                "+
                                    "折扣："+HeHysj.CallalorHyGwzk+"<br>");
                        }
                        // The payable total is the factor from AldaRaGetDoubleAll times dZj; dZj
                        // 40 with factor 0.9 prints 36.
                        sb.Append("应付总金额：" + (AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(HeHysj.CallalorHyGwzk)*dZj) + "元<br>");
                        // An empty cart still gets both buttons, rendered disabled, so no quantity
                        // update or checkout can start from it.
                        if (dtgwc.Rows.Count == 0)
                        {
                            sb.Append(TalraRa.HdhStruct.BtnSubList("CallalorSubmit", "修改", "submit", "xan_black\" disabled onclick=\"checkclick('确认此操作？?');", ""));
                            sb.Append(TalraRa.HdhStruct.BtnSubList("CallalorSubmit", "结算", "button", "xan_green\" disabled onclick=\"if(confirm('确认此操作？?')==true){location.href='" + action + "&CallalorType=jsdd';};", ""));
                        }
                        else
                        {
                            sb.Append(TalraRa.HdhStruct.BtnSubList("CallalorSubmit", "修改", "submit", "xan_black\" onclick=\"checkclick('确认此操作？?');", ""));
                            // Checkout goes to jsdd and appends the value of the checked address
                            // radio. If none is checked it falls back to the first element with id
                            // Shdz, which is the hidden 0 field when no address exists.
                            sb.Append(TalraRa.HdhStruct.BtnSubList("CallalorSubmit", "结算", "button", "xan_green\" onclick=\"if(confirm('确认此操作？?')==true){location.href='" + action + "&CallalorType=jsdd&CallalorShdz='+(document.querySelector('input[name=CallalorShdz]:checked')||document.getElementById('Shdz')).value;};", ""));
                        }
                        // These hidden fields make the 修改 submit return with CallalorType=modi and
                        // the same CallalorKenbest.
                        sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorKenbest", AldaRaKenbest));
                        sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorType", "modi"));
                        sb.Append("</td><td></td><tr>\n");
                    }
                    sb.Append("</form>\n");
                    sb.Append("</table>\n");
                break;
            }
            // The action branches leave sb empty, because they only run SQL and call a message or
            // redirect helper. Only the default branch fills it.
            return sb.ToString();
        }
        /**
         * 功能:读取会员订单信息数据并生成VIEW字串
         * 参数:Gh基本,Hegr全局变量,HeHysj会员数据
         * 返回:视图字符串
         * 更新:无
         */
        public static string BeltedorDnOrdersData(TalraRa.PrivaNix.GetBeltedor Gh, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr,TalraRa.PrivaNix.BeltedorEnCallalorHysj HeHysj){
            string cookieMem = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesMem);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string id = HeHysj.CallalorId;
            string ddh="";
            string sql="";
            string AldaRaKenbest=Hegr.CallalorKenbest;
            string CallalorType=Hegr.CallalorType;
            string ht;
            string mc;
            string ggmc="";
            string sphh="";
            string zt="",fkzt="",fkmc="",fkje="",zffs="",ddlx="",ktgs="",why;
            string ktdh,ktmc,qyfs;
            string sl,dj,col;
            double zjz=0,spzj = 0;
            string action = Hegr.AdminHref;
            string rg = "";
            TalraRa.PrivaNix.BeltedorEnCallalorShdz hdhdonforshdz = new TalraRa.PrivaNix.BeltedorEnCallalorShdz();
            // sqlzt first holds the status filter requested as CallalorDdzt. The list branch later
            // overwrites it with the stored status of the order being shown.
            string sqlzt = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdzt")).ToString();
            // The array holds one CSS class per status tab, and the requested status's entry
            // becomes xan_blue to mark the current tab. The status must be 0 to 6 to index this
            // seven-entry array, and so must every enum value used as a tab index below.
            string[] cssal = new string[] { "xan_green", "xan_green", "xan_green", "xan_green", "xan_green", "xan_green", "xan_green" };
            cssal[Convert.ToInt16(sqlzt)] = "xan_blue";
            sb.Append("<dl>\n");
            // With lx 2, the tabs come from the BeltedorZkzt enum and every link carries &Lx=2.
            // Otherwise they come from BeltedorDdzt with 订单 appended to each name.
            if (AldaRaSub.AldaRaFun.AldaRaGetNum(Hegr.lx).Equals(2))
            {
                action = action + "&Lx=2";
                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, "所有的捐款", action, cssal[0], "auto", ""));
                // Each enum member gives one tab, labelled with its name and linking with its
                // numeric value as CallalorDdzt. The first tab links without a status and so lists
                // every status.
                foreach (int s in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorZkzt)))
                {
                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorZkzt), s), action + "&CallalorDdzt=" + s, cssal[s], "auto", ""));
                }
            }
            else
            {
                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, "所有订单", action, cssal[0], "auto", ""));
                foreach (int s in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDdzt)))
                {
                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDdzt), s) + "订单", action + "&CallalorDdzt=" + s, cssal[s], "auto", ""));
                }
            }
            sb.Append("</dl>\n");

            // list shows one order, ztgl confirms receipt, scsp deletes an order, payok records
            // the chosen payment and pays or redirects, and qxdd cancels. Anything else lists the
            // member's orders ten per page.
            switch (CallalorType)
            {
                case "list":
                    {
                        // The order number comes from the request with every single quote doubled
                        // by SqlSafe, since it is placed inside a quoted SQL string.
                        ddh = SqlSafe(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdh"));
                        #region 获取订单信息
                        // The header query is keyed by order number alone, with no member
                        // condition.
                        sql = "select CallalorDdzt,CallalorIsFk,CallalorDdje,CallalorZffs,CallalorDdlx,CallalorKtgs from "+TalraRa.AllVar.SjkQz()+"CallalorDdgl where CallalorDdh='"+ddh+"'";
                        using (DataTable dtdd = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            // An unknown order number passes the 记录不存在 message to FunHistoryBack.
                            // The reads of Rows[0] below need a row to exist.
                            if (dtdd.Rows.Count==0){
                                AldaRaSub.AldaRaFun.FunHistoryBack("记录不存在！");
                            }
                            // sqlzt now holds this order's own status, which drives the address
                            // radios, the payment block and the delivery section below.
                            sqlzt = dtdd.Rows[0][0].ToString();
                            // The status text is the BeltedorDdzt member name for the stored
                            // number, with 订单 appended.
                            zt = System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDdzt), AldaRaSub.AldaRaFun.AldaRaGetNum(sqlzt)) + "订单";
                            fkzt = dtdd.Rows[0][1].ToString();
                            // Only the exact value y counts as paid; every other value, an empty
                            // one included, shows 未支付.
                            if (fkzt == "y")
                            {
                                fkmc = "已支付";
                            }
                            else
                            {
                                fkmc = "未支付";
                            }
                            fkje = dtdd.Rows[0][2].ToString();
                            zffs = dtdd.Rows[0][3].ToString();
                            ddlx = dtdd.Rows[0][4].ToString();
                            ktgs = dtdd.Rows[0][5].ToString();
                        }
                        #endregion
                        sb.Append("<form action=\"?action=ok\" method=\"post\">\n");
                        sb.Append("<div class=\"hysy\">\n");
                        sb.Append("<div class=\"bt\"><b>\n订单号：</b><span>\n" + ddh + "</span></div>\n");
                        sb.Append("<div class=\"c\">\n");
                        sb.Append("<dl class=\"a\">\n状态：<b class=\"red\">\n" + zt + "</b><span class=\"green\">【" + fkmc + "】</span></dl>\n");
                        sb.Append("</div>\n");
                        #region 订单商品
                        // Order type 1 lists its product lines and type 3 shows only an 在线充值
                        // heading. Other types show no item section.
                        if (ddlx.Equals(1.ToString()))
                        {
                            sb.Append("<div class=\"bt\"><b>\n商品信息</b></div>\n");
                            sb.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" width=\"800\" >\n");
                            sb.Append("<tr class=\"bt blue\"><td width=\"50\"></td>\n");
                            sb.Append("<td>\n商品信息</td>\n");
                            sb.Append("<td width=\"100\">\n单价</td>\n");
                            sb.Append("<td width=\"100\">\n数量</td>\n");
                            sb.Append("<td width=\"100\">\n金额(元)</td>\n");
                            sb.Append("</tr>\n");
                            sql = "select CallalorCp,CallalorDj,CallalorDw,CallalorSl,CallalorSphh,CallalorGgmc From " + TalraRa.AllVar.SjkQz() + "CallalorDdmx Where CallalorDdh='" + ddh + "'";
                            using (DataTable dtmx = FennoNor.AldaRaData.GetDataTable(sql))
                            {
                                foreach (DataRow dr in dtmx.Rows)
                                {
                                    why = dr[0].ToString();//ID
                                    dj = dr[1].ToString();//单价
                                    string dw = dr[2].ToString();//计量单位
                                    sl = dr[3].ToString();//数量
                                    sphh = dr[4].ToString();//商品货号
                                    ggmc = dr[5].ToString();//规格名称
                                    spzj = Convert.ToDouble(dj) * Convert.ToDouble(sl);//计算商品总价
                                    col = spzj.ToString();//商品总价
                                    // zjz sums the undiscounted line amounts so that it can be
                                    // compared with the stored order amount below.
                                    zjz += AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(col);//计算总价
                                    // Name and image come from two separate queries per detail
                                    // row, both keyed by the product id saved at checkout.
                                    mc = FennoNor.AldaRaData.GetFieldValue("select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + why, "CallalorMc");
                                    ht = FennoNor.AldaRaData.GetFieldValue("select CallalorTp From " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + why, "CallalorTp");
                                    sb.Append("<tr>\n");
                                    // The image path here is taken relative to the parent folder,
                                    // while the cart page puts the upload folder in front.
                                    sb.Append("<td><img src=\"../" + ht + "\" border=0 width=50 height=50 /></td>\n");
                                    sb.Append("<td>\n");
                                    sb.Append(mc);
                                    if (!string.IsNullOrEmpty(sphh))
                                    {
                                        sb.Append("<br><i>(");
                                        if (!string.IsNullOrEmpty(ggmc))
                                        {
                                            sb.Append(ggmc + " / ");
                                        }
                                        sb.Append(sphh);
                                        sb.Append(")</i>");
                                    }
                                    sb.Append("</td>\n");
                                    sb.Append("<td align='center'>\n" + AldaRaSub.AldaRaFun.AldaRaKeepNumeric(dj, 2) + "(元)</td>\n");
                                    sb.Append("<td align='center'>\n" + sl + "(" + dw + ")</td>\n");
                                    sb.Append("<td align='center'>\n" + col + "(元)</td>\n");
                                    sb.Append("<tr>\n");
                                }
                            }
                            sb.Append("</table>\n");
                        }
                        else if (ddlx.Equals("3"))
                        {
                            sb.Append("<div class=\"bt\"><b>\n在线充值</b></div>\n");
                        }
                        // The struck-out original amount and the factor appear only when the
                        // member has a discount factor other than "1" and the summed lines differ
                        // from the stored amount. Lines of 40 stored as 36 show both; lines equal
                        // to the stored amount show neither.
                        if (HeHysj.CallalorHyGwzk != "1" && !(zjz == AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(fkje)))
                        {
                            sb.Append("<div class=\"bt\"><b class=\"red\">\n<del>");
                            sb.Append("订单金额：" + zjz.ToString() + "元<br>");
                            sb.Append("</del></b></div>\n");
                            sb.Append("<div class=\"bt\"><b class=\"red\">\n");
                            sb.Append("折扣：" + HeHysj.CallalorHyGwzk + "<br>");
                            sb.Append("</b></div>\n");
                        }
                        // The payable figure is the stored CallalorDdje text, not a value
                        // recomputed from the lines.
                        sb.Append("<div class=\"bt\"><b class=\"red\">\n应付总金额：" + fkje + "元</b></div>\n");
                        #endregion
                        #region 收货地址
                        // Recharge orders (type 3) skip the address section.
                        if (ddlx != "3")
                        {
                            sb.Append("<div class=\"bt\"><b>\n收货地址</b></div>\n");
                            // This lists the member's current saved addresses. The address id
                            // stored on the order is not used to pick which one is shown.
                            sql = "select CallalorXm,CallalorSjhm,CallalorLxdh,CallalorQy,CallalorLxdz,CallalorYzbm,CallalorYn,CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + id;
                            using (DataTable dts = FennoNor.AldaRaData.GetDataTable(sql))
                            {
                                foreach (DataRow dr in dts.Rows)
                                {
                                    hdhdonforshdz.CallalorXm = dr[0].ToString();
                                    hdhdonforshdz.CallalorSjhm = dr[1].ToString();
                                    hdhdonforshdz.CallalorLxdh = dr[2].ToString();
                                    hdhdonforshdz.CallalorQy = dr[3].ToString();
                                    hdhdonforshdz.CallalorLxdz = dr[4].ToString();
                                    hdhdonforshdz.CallalorYzbm = dr[5].ToString();
                                    hdhdonforshdz.CallalorYn = dr[6].ToString();
                                    hdhdonforshdz.CallalorId = dr[7].ToString();
                                    sb.Append("<label for=\"Shdz" + hdhdonforshdz.CallalorId + "\" class=\"hyxs\" >\n");
                                    // Above status 3, only the default address is printed, as a
                                    // checked radio with its text. At status 3 or below, every
                                    // address is printed with the default one checked. The stored
                                    // status must parse with Convert.ToInt32.
                                    if (Convert.ToInt32(sqlzt) > 3)
                                    {
                                        if (hdhdonforshdz.CallalorYn == "y")
                                        {
                                            sb.Append("<input type=\"radio\" id=\"Shdz" + hdhdonforshdz.CallalorId + "\" checked value=\"" + hdhdonforshdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                            sb.Append(hdhdonforshdz.CallalorXm + "/" + hdhdonforshdz.CallalorQy + hdhdonforshdz.CallalorLxdz + "【" + hdhdonforshdz.CallalorYzbm + "】/" + hdhdonforshdz.CallalorSjhm + "/" + hdhdonforshdz.CallalorLxdh);
                                        }
                                    }
                                    else
                                    {
                                        if (hdhdonforshdz.CallalorYn == "y")
                                        {
                                            sb.Append("<input type=\"radio\" id=\"Shdz" + hdhdonforshdz.CallalorId + "\" checked value=\"" + hdhdonforshdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                        }
                                        else
                                        {
                                            sb.Append("<input type=\"radio\" id=\"Shdz" + hdhdonforshdz.CallalorId + "\" value=\"" + hdhdonforshdz.CallalorId + "\" name=\"CallalorShdz\">\n");
                                        }
                                        sb.Append(hdhdonforshdz.CallalorXm + "/" + hdhdonforshdz.CallalorQy + hdhdonforshdz.CallalorLxdz + "【" + hdhdonforshdz.CallalorYzbm + "】/" + hdhdonforshdz.CallalorSjhm + "/" + hdhdonforshdz.CallalorLxdh);
                                    }
                                    sb.Append("</label>\n");
                                }
                            }
                        }
                        #endregion
                        #region 支付方式
                        // The payment block appears only for unpaid orders and only when
                        // Gh._boolDonforonlinepay is set.
                        if (fkzt != "y" && Gh._boolDonforonlinepay)
                        {
                            // Recharge orders are offered only methods with mode p, and other
                            // orders also get mode a. Both queries require CallalorYn = y.
                            if (ddlx == "3")
                            {
                                sql = "Select CallalorPayId,CallalorZfm from " + TalraRa.AllVar.SjkQz() + "CallalorZfsz Where CallalorZfms='p' And CallalorYn='y'";
                            }
                            else
                            {
                                sql = "Select CallalorPayId,CallalorZfm from " + TalraRa.AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='p' Or CallalorZfms='a') And CallalorYn='y'";
                            }
                            using (DataTable dtzf = FennoNor.AldaRaData.GetDataTable(sql))
                            {
                                // Methods are offered only while the order's status is 1. For
                                // other statuses the form is rendered with no payment choices or
                                // pay button.
                                if (dtzf.Rows.Count > 0 && AldaRaSub.AldaRaFun.AldaRaGetNum(sqlzt).Equals(1))
                                {
                                    sb.Append("<div class=\"bt\"><b>\n支付方式</b></div>\n");
                                    sb.Append("<div id=paymode>");
                                    foreach (DataRow dr in dtzf.Rows)
                                    {
                                        string payid = dr[0].ToString();
                                        string zfm = dr[1].ToString();
                                        // The method already stored on the order is pre-checked.
                                        if (zffs == payid)
                                        {
                                            // The type and class arguments carry extra attribute
                                            // text, checked and an id of zfk plus the payment id,
                                            // which the label's for attribute points at.
                                            sb.Append("<label for=\"zfk" + payid + "\" class=\"hyxs\" >\n" + TalraRa.HdhStruct.BtnSubList("CallalorZfms", payid, "radio\" checked \" ", " \" id=\"zfk" + payid, "") + zfm + "</label><br />\n");
                                        }
                                        else
                                        {
                                            sb.Append("<label for=\"zfk" + payid + "\" class=\"hyxs\" >\n" + TalraRa.HdhStruct.BtnSubList("CallalorZfms", payid, "radio", " \" id=\"zfk" + payid, "") + zfm + "</label><br />\n");
                                        }
                                    }
                                    sb.Append("</div>");
                                    sb.Append("<div class=\"bt\">\n");
                                    // The button's script counts checked CallalorZfms radios, and
                                    // with none it shows an alert and cancels the submit.
                                    sb.Append(TalraRa.HdhStruct.BtnSubList("", "现在就支付", "submit", "tjk_orange\" onclick=\"var v=document.getElementsByName('CallalorZfms');var j=0;for (var i=0;i<v.length;i++){if(v.item(i).checked){j++;}}if(j<1){alert('Please choice pay mode!');document.getElementById('paymode').style.bgcolor='#f00;';return false}else{return true;}", "") + "<br />\n");
                                    sb.Append("</div>\n");
                                }
                            }
                        }
                        #endregion
                        sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorKenbest", AldaRaKenbest));
                        // These hidden fields send CallalorType=payok and the order number back,
                        // so the submit lands in the payok branch for this order.
                        sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorType", "payok"));
                        sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorDdh", ddh));
                        sb.Append("</form>\n");
                        sb.Append("</div>\n");
                        #region 配送
                        // Delivery details depend on the stored status. Status 3 shows the courier
                        // and a receipt-confirmation link, status 4 shows the courier only, and
                        // other statuses show nothing.
                        switch (sqlzt)
                        {
                            case "3":
                                sb.Append("<div class=\"kj\">\n");
                                // A courier id of "0" means no courier is recorded, so the courier
                                // lines are skipped.
                                if (ktgs != "0")
                                {
                                    // The courier name and link text come from the CallalorXtsz
                                    // row whose id is the order's CallalorKtgs. The same statement
                                    // runs three times, once for each field GetFieldValue reads.
                                    sql = "Select (select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gsmc,(select CallalorWbz From " + TalraRa.AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gswz,CallalorKtdh From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + ddh + "'";
                                    ktmc = FennoNor.AldaRaData.GetFieldValue(sql, "gsmc");
                                    qyfs = FennoNor.AldaRaData.GetFieldValue(sql, "gswz");
                                    ktdh = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorKtdh");
                                    // The 查单 link is added only when the courier's CallalorWbz
                                    // text is longer than five characters, and that text becomes
                                    // its href.
                                    sb.Append("<b>快递公司：</b>\n" + ktmc + (
                                        AldaRaSub.AldaRaFun.AldaRaObjectToString(qyfs).Length > 5 ? "<a href='" + qyfs + "' target='_blank'>查单</a>" : " ") + "<br />\n");
                                    sb.Append("<b>快递单号：</b>\n" + ktdh + "<br />\n");
                                }
                                // The receipt link goes to ztgl with CallalorDdzt=4 and this order
                                // number, and its onclick shows a checkclick prompt first.
                                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, "我已经收到货了", action + "&CallalorType=ztgl&CallalorDdzt=4&CallalorDdh=" + ddh, "tjk_red\" onclick=\"checkclick('您确认已经收到货了？点击确认后此次交易完成。');", "auto", ""));
                                sb.Append("</div>\n");
                                break;
                            case "4":
                                if (ktgs != "0")
                                {
                                    sql = "Select (select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gsmc,(select CallalorWbz From " + TalraRa.AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gswz,CallalorKtdh From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + ddh + "'";
                                    ktmc = FennoNor.AldaRaData.GetFieldValue(sql, "gsmc");
                                    qyfs = FennoNor.AldaRaData.GetFieldValue(sql, "gswz");
                                    ktdh = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorKtdh");
                                    sb.Append("<div class=\"kj\">\n");
                                    sb.Append("<b>快递公司：</b>\n" + ktmc + (
                                        AldaRaSub.AldaRaFun.AldaRaObjectToString(qyfs).Length > 5 ? "<a href='" + qyfs + "' target='_blank'>查单</a>" : " ") + "<br />\n");
                                    sb.Append("<b>快递单号：</b>\n" + ktdh + "<br />\n");
                                    sb.Append("</div>\n");
                                }
                                break;
                            default:
                                break;
                        }
                        #endregion
                    }
                    break;
                case "ztgl":
                    // ztgl moves an order from status 3 to 4, and only when it belongs to this
                    // member. For any other status or owner the update changes no row, and the
                    // same success message is still shown.
                    ddh = SqlSafe(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdh"));
                    why = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdzt");
                    sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorDdgl  Set CallalorDdzt=4 where CallalorDdh='" + ddh + "' And CallalorDdzt=3 And CallalorUid=" + id;
                    FennoNor.AldaRaData.ExecuteCmd(sql);
                    AldaRaSub.AldaRaFun.FunTsxx("操作成功！", (action));
                    break;
                case "scsp":
                    // Here CallalorCp carries an order number, not a product, and it is handed to
                    // websafe.OutFeiFa before use.
                    why = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorCp");
                    AldaRaSub.websafe.OutFeiFa(why, "");
                    // Detail rows go first, limited by the subquery to orders of this member.
                    // Deleting the header first would empty that subquery and leave the details in
                    // place.
                    sql = "delete from "+TalraRa.AllVar.SjkQz()+"CallalorDdMx Where CallalorDdh='" + why + "' And CallalorDdh In (select CallalorDdh from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorUid=" + id + ")";
                    FennoNor.AldaRaData.ExecuteCmd(sql);
                    // The header delete requires both the order number and the member id.
                    sql = "delete from "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Where CallalorDdh='" + why + "' And CallalorUid=" + id;
                    FennoNor.AldaRaData.ExecuteCmd(sql);
                    AldaRaSub.AldaRaFun.FunTsxx("操作成功！", (action));
                    break;
                case "payok":
                    {
                        #region 付款完成,更新订单
                        // The order number is quoted by SqlSafe. It also serves as the product
                        // name and the remark in the gateway link.
                        string CallalorDdh = SqlSafe(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdh"));
                        string product_name = CallalorDdh;
                        string remarkexplain = CallalorDdh;
                        string price;
                        string mendurl;
                        // The order must exist and belong to this member. The reads after this
                        // check are keyed by order number only.
                        sql="Select Count(CallalorDdje) from "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Where CallalorDdh='" + CallalorDdh + "' And CallalorUid=" + id;
                        if (FennoNor.AldaRaData.CountCmd(sql) == 0)
                        {
                            //记录不存在
                            AldaRaSub.AldaRaFun.FunHistoryBack("异常订单");
                        }
                        // price keeps the stored amount as text. It feeds the balance check, the
                        // gateway link and AldaRaOver at the end.
                        sql="Select CallalorDdje from "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Where CallalorDdh='" + CallalorDdh + "'";
                        price = FennoNor.AldaRaData.GetFieldValue(sql,"CallalorDdje");
                        // CallalorZfms is the payment id from the chosen radio, passed through
                        // AldaRaGetNum.
                        string CallalorZffs = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZfms")).ToString();
                        //确认支付方式
                        sql = "Select Count(CallalorZflx) from "+TalraRa.AllVar.SjkQz()+"CallalorZfsz Where (CallalorZfms='p' Or CallalorZfms='a') And CallalorYn='y' And CallalorPayId=" + CallalorZffs;
                        if (FennoNor.AldaRaData.CountCmd(sql) == 0)
                        {
                            //记录不存在
                            AldaRaSub.AldaRaFun.FunHistoryBack("异常订单");
                        }
                        sql = "Select CallalorZflx from "+TalraRa.AllVar.SjkQz()+"CallalorZfsz Where (CallalorZfms='p' Or CallalorZfms='a') And CallalorYn='y' And CallalorPayId=" + CallalorZffs;
                        string CallalorZflx = FennoNor.AldaRaData.GetFieldValue(sql,"CallalorZflx");
                        string CallalorShdz = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorShdz")).ToString();
                        // The payment id and the delivery address are saved on the order before
                        // any payment path runs.
                        sql = "update "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Set CallalorZffs=" + CallalorZffs + ",CallalorShdz=" + CallalorShdz + " Where CallalorDdh='" + CallalorDdh + "'";
                        FennoNor.AldaRaData.ExecuteCmd(sql);
                        // zhye pays from the account balance, and xjyf and hdfk mark the order as
                        // pay-later. Any other type is used as a gateway folder name.
                        switch (CallalorZflx)
                        {
                            case "zhye":
                                #region 帐户余额支付
                                string zhye;
                                // The balance is read from CallalorHysj by the member key.
                                sql = "select CallalorZhje from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + cookieMem + "'";
                                zhye = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorZhje");
                                // Payment is refused when the balance minus the price, both taken
                                // at two decimals, is below zero. A balance equal to the price
                                // passes and leaves 0.
                                if (AldaRaSub.AldaRaFun.AldaRaGetDouble(zhye,2)-AldaRaSub.AldaRaFun.AldaRaGetDouble(price,2) < 0)
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack("您帐户金额不足，无法支付！");
                                }
                                // The new balance is the difference; a balance of 100 and a price
                                // of 36 leave 64.
                                double Hy_ln_je = AldaRaSub.AldaRaFun.AldaRaGetDouble(zhye,2) - AldaRaSub.AldaRaFun.AldaRaGetDouble(price,2);
                                zhye = Hy_ln_je.ToString();
                                sql="update"+TalraRa.AllVar.DVarKg+TalraRa.AllVar.SjkQz()+"CallalorHysj set CallalorZhje="+zhye+TalraRa.AllVar.DVarKg +"where CallalorYh='" + cookieMem + "'";
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                                // The order is marked paid (y) with status 1, the server's current
                                // time as payment time, p in CallalorPcSj and the method type in
                                // CallalorZfjyh.
                                sql = "update "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Set CallalorIsFk='y',CallalorDdzt='1',CallalorFkSj='"+DateTime.Now.ToString()+"',CallalorPcSj='p',CallalorZfjyh='" + CallalorZflx + "' Where CallalorDdh='" + CallalorDdh + "'";
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                                // The default return link opens this order's detail view.
                                mendurl = Gh.GhCallalorBeltedor.CallalorSsMl + "member/?CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + CallalorDdh;
                                sql = "select CallalorDdlx,CallalorUid,CallalorDdje From "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Where CallalorDdh='" + CallalorDdh + "'";
                                ddlx = FennoNor.AldaRaData.GetFieldValue(sql,"CallalorDdlx");
                                // For a recharge order (type 3), the stored amount is added to the
                                // balance of the order's owner id, and the return link goes to the
                                // zhye section instead.
                                if (ddlx == "3")
                                {
                                    //在线充值，增加到帐户余额
                                    id = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorUid");
                                    price = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdje");
                                    sql = "update "+TalraRa.AllVar.SjkQz()+"CallalorHysj Set CallalorZhje=CallalorZhje+" + price + " where CallalorId=" + id;
                                    FennoNor.AldaRaData.ExecuteCmd(sql);
                                    mendurl = Gh.GhCallalorBeltedor.CallalorSsMl + "member/?CallalorKenbest=zhye";
                                }
                                AldaRaSub.AldaRaFun.FunTsxx("支付成功", (mendurl));
                                #endregion
                                break;
                            case "xjyf":
                            case "hdfk":
                                #region 货到付款
                                // A recharge order with a pay-later method is rejected with a
                                // message asking for online payment.
                                sql = "select CallalorDdlx From "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Where CallalorDdh='" + CallalorDdh + "'";
                                if (FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdlx") == "3")
                                {
                                    //在线充值须在线支付，付款后才增加到帐户余额
                                    AldaRaSub.AldaRaFun.FunHistoryBack("在线充值不能货到付款，请选择在线支付！");
                                }
                                // Pay-later orders are marked unpaid (n) with status 2 and p in
                                // CallalorPcSj.
                                sql = "update "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Set CallalorIsFk='n',CallalorDdzt='2',CallalorPcSj='p',CallalorZfjyh='" + CallalorZflx + "' Where CallalorDdh='" + CallalorDdh + "'";
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                                mendurl = Gh.GhCallalorBeltedor.CallalorSsMl + "member/?CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + CallalorDdh;
                                sql = "select CallalorDdlx,CallalorUid,CallalorDdje From "+TalraRa.AllVar.SjkQz()+"CallalorDdgl Where CallalorDdh='" + CallalorDdh + "'";
                                ddlx = FennoNor.AldaRaData.GetFieldValue(sql,"CallalorDdlx");
                                if (ddlx == "3")
                                {
                                    //在线充值，增加到帐户余额
                                    id = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorUid");
                                    price = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdje");
                                    sql = "update "+TalraRa.AllVar.SjkQz()+"CallalorHysj Set CallalorZhje=CallalorZhje+" + price + " where CallalorId=" + id;
                                    FennoNor.AldaRaData.ExecuteCmd(sql);
                                    mendurl = Gh.GhCallalorBeltedor.CallalorSsMl + "member/?CallalorKenbest=zhye";
                                }
                                AldaRaSub.AldaRaFun.FunTsxx("货到付款操作成功！", (mendurl));
                                #endregion
                                break;
                            default:
                                // Any other type redirects to ../ok/copay/ plus the type plus
                                // /payRequest.aspx, passing order number, product name, price and
                                // remark as query values.
                                mendurl = "../ok/copay/" + CallalorZflx + "/payRequest.aspx?order_no=" + CallalorDdh + "&product_name=" + product_name + "&order_price=" + price + "&remarkexplain=" + remarkexplain;
                                AldaRaSub.AldaRaFun.AldaRaToDirection(mendurl);
                                break;
                        }
                        // AldaRaOver receives the price after the chosen payment path has run.
                        AldaRaSub.AldaRaFun.AldaRaOver(price);
                        #endregion
                    }
                    break;
                case "qxdd":
                    // qxdd takes the order number from CallalorCp and sets status 6 on this
                    // member's order, whatever its current status. The return link opens the
                    // status 6 tab.
                    why = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorCp");
                    AldaRaSub.websafe.OutFeiFa(why, "");
                    sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorDdgl set CallalorDdzt=6 Where CallalorDdh='" + why + "' And CallalorUid=" + id;
                    FennoNor.AldaRaData.ExecuteCmd(sql);
                    AldaRaSub.AldaRaFun.FunTsxx("操作成功！", (action + "&CallalorDdzt=6"));
                    break;
                default:
                    {
                        #region 订单列表
                        // Ten orders make a page. A PageNow of 0 becomes page 1.
                        int sizePage = 10;
                        int PageNow = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
                        if (PageNow == 0)
                        {
                            PageNow = 1;
                        }
                        // Status 0 lists all of the member's orders, and any other status filters
                        // on CallalorDdzt. DVarSpace is placed before the where clause.
                        switch (sqlzt)
                        {
                            case "0":
                                rg = TalraRa.AllVar.DVarSpace + "where CallalorUid=" + id;
                                break;
                            default:
                                rg = TalraRa.AllVar.DVarSpace + "where CallalorDdzt=" + sqlzt + " And  CallalorUid=" + id;
                                break;
                        }
                        // lx 2 restricts the list to order type 2; otherwise types 1 and 3 are
                        // listed.
                        switch (Hegr.lx)
                        {
                            case "2":
                                rg = rg + " and CallalorDdlx='" + Hegr.lx + "' ";
                                break;
                            default:
                                rg += " and CallalorDdlx in (1,3)";
                                break;
                        }
                        // pageHref keeps the status filter so pager links stay on the same tab.
                        string pageHref = Hegr.AdminHref + "&CallalorDdzt=" + sqlzt;
                        sql = "select count(CallalorDdh) from " + TalraRa.AllVar.SjkQz() + "CallalorDdGl" + rg;
                        int rowCount = FennoNor.AldaRaData.CountCmd(sql);
                        // The page count rounds up. 25 orders give 24 / 10 + 1 = 3 pages, and 0
                        // orders give -1 / 10 + 1 = 1 page, because integer division truncates
                        // toward zero.
                        int pagecount = (rowCount - 1) / sizePage + 1;
                        // A page past the last is clamped, so page 7 of 3 shows page 3.
                        if (PageNow > pagecount)
                        {
                            PageNow = pagecount;
                        }
                        if (PageNow < 2)
                        {
                            // Page 1 takes the ten newest orders. The left join supplies the
                            // payment name and type, which stay empty for orders without a
                            // matching payment id.
                            sql = "select top " + sizePage + " a.CallalorDdh,a.CallalorDdje,a.CallalorXdsj,a.CallalorDdzt,a.CallalorIsFk,sz.CallalorZfm,sz.CallalorZflx from  " + TalraRa.AllVar.SjkQz() + "CallalorDdGl a left join "+TalraRa.AllVar.SjkQz()+"CallalorZfsz sz on a.CallalorZffs=sz.CallalorPayId " + rg + " order by  a.CallalorXdSj Desc";
                        }
                        else
                        {
                            // Later pages skip the newest (PageNow - 1) × 10 orders with NOT IN,
                            // so page 3 excludes the top 20 and shows the next ten. Both queries
                            // use the same filter and order so that pages line up.
                            sql = "select top " + sizePage + " a.CallalorDdh,a.CallalorDdje,a.CallalorXdsj,a.CallalorDdzt,a.CallalorIsFk,sz.CallalorZfm,sz.CallalorZflx from  " + TalraRa.AllVar.SjkQz() + "CallalorDdGl a left join "+TalraRa.AllVar.SjkQz()+"CallalorZfsz sz on a.CallalorZffs=sz.CallalorPayId " + rg + " And a.CallalorDdh Not In(select top " + ((PageNow - 1) * sizePage) + " CallalorDdh from " + TalraRa.AllVar.SjkQz() + "CallalorDdGl " + rg + " order by  CallalorXdSj Desc) order by  a.CallalorXdSj Desc";
                        }
                        sb.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" >\n");
                        sb.Append("<tr class=\"bt\"><td width=\"20\"></td>\n");
                        sb.Append("<td>\n订单号</td>\n");
                        sb.Append("<td width=\"100\">\n金额(元)</td>\n");
                        sb.Append("<td width=\"80\">\n状态</td>\n");
                        sb.Append("<td width=\"60\">\n</td>\n");
                        sb.Append("<td width=\"100\">\n日期</td>\n");
                        sb.Append("<td width=\"150\">\n操作</td>\n");
                        sb.Append("</tr>\n");
                        using (DataTable dtlb = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            string ddh_cz;
                            string cz = "";
                            foreach (DataRow dr in dtlb.Rows)
                            {
                                ddh_cz = dr["CallalorDdh"].ToString();//订单号
                                string Ddje2 = dr["CallalorDdje"].ToString();//订单金额
                                string Ddrq2 = dr["CallalorXdsj"].ToString();//下单时间
                                string Ddztlb = dr["CallalorDdzt"].ToString();//订单状态
                                string CallalorIsFk = dr["CallalorIsFk"].ToString();//是否付款
                                string CallalorZfm = dr["CallalorZfm"].ToString();//支付方式
                                string CallalorZflx = dr["CallalorZflx"].ToString();//支付方式类型
                                sb.Append("<tr>\n");
                                sb.Append("<td></td>\n");
                                sb.Append("<td align='center'><a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + Ddztlb + "&CallalorType=list&CallalorDdh=" + ddh_cz + "\">\n" + ddh_cz);
                                // The payment name is shown under the order number except for
                                // status 1 orders.
                                if (AldaRaSub.AldaRaFun.AldaRaGetNum(Ddztlb) != 1)
                                {
                                    sb.Append("<br>[" + CallalorZfm + "]");
                                }
                                sb.Append("</a></td>\n");
                                // The paid flag sets the colour: y is green, f is blue and
                                // anything else red. The label text is looked up in HdhDdglIsFk
                                // with the flag as key.
                                switch (CallalorIsFk)
                                {
                                    case "y":
                                        cz = "<span style='color:#00983E;'>" + TalraRa.HdhPublic.HdhDictionary.HdhDdglIsFk[CallalorIsFk] + "</span>";
                                        break;
                                    case "f":
                                        cz = "<span style='color:#00f;'>" + TalraRa.HdhPublic.HdhDictionary.HdhDdglIsFk[CallalorIsFk] + "</span>";
                                        break;
                                    default:
                                        cz = "<span style='color:#f00;'>" + TalraRa.HdhPublic.HdhDictionary.HdhDdglIsFk[CallalorIsFk] + "</span>";
                                        break;
                                }
                                sb.Append("<td align='center'>\n" + Ddje2 + "</td>\n");
                                sb.Append("<td align='center'>\n");
                                sb.Append(System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDdzt), AldaRaSub.AldaRaFun.AldaRaGetNum(Ddztlb)) + "订单");
                                sb.Append("</td>\n");
                                sb.Append("<td align='center'>\n");
                                sb.Append(cz);
                                // The pipe-wrapped list matches whole types only: hdfk finds
                                // |hdfk|, while an empty type gives || and a fragment such as fk
                                // gives |fk|, neither of which occurs. The link posts the order
                                // number with Lx wyzfdd to hdhcount.aspx through
                                // hdhcmspayisokPost.
                                if ("|hdfk|xjyf|".Contains("|" + CallalorZflx + "|") && CallalorIsFk.Equals("n") && !Ddztlb.Equals(1))
                                {
                                    string postdata = "{CallalorDdh:'" + ddh_cz + "',Lx:'wyzfdd'}";
                                    sb.Append("<br><a onclick=\"hdhcmspayisokPost('确定您已经完成订单号[" + ddh_cz + "]金额" + Ddje2 + "元的支付？','" + Gh.GhCallalorBeltedor.CallalorSsMl + "hdhcount.aspx'," + postdata + ")\" > 我已完成付款</a>");
                                }
                                sb.Append("</td>\n");
                                sb.Append("<td align='center'>\n" + Ddrq2 + "</td>\n");
                                sb.Append("<td align='center'>\n");
                                // Statuses 1 and 3 get a 处理 link and all others a 查看 link. Both
                                // open the list branch for that order.
                                switch (AldaRaSub.AldaRaFun.AldaRaGetNum(Ddztlb))
                                {
                                    case 1:
                                        sb.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + Ddztlb + "&CallalorType=list&CallalorDdh=" + ddh_cz + "\">处理</a>"+TalraRa.AllVar.DVarSpace);
                                        break;
                                    case 2:
                                        sb.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + Ddztlb + "&CallalorType=list&CallalorDdh=" + ddh_cz + "\">查看</a>" + TalraRa.AllVar.DVarSpace);
                                        break;
                                    case 3:
                                        sb.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + Ddztlb + "&CallalorType=list&CallalorDdh=" + ddh_cz + "\">处理</a>"+TalraRa.AllVar.DVarSpace);
                                        break;
                                    case 4:
                                        sb.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + Ddztlb + "&CallalorType=list&CallalorDdh=" + ddh_cz + "\">查看</a>" + TalraRa.AllVar.DVarSpace);
                                        break;
                                    default:
                                        sb.Append("<a href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + Ddztlb + "&CallalorType=list&CallalorDdh=" + ddh_cz + "\">查看</a>"+TalraRa.AllVar.DVarSpace);
                                        break;
                                }

                                // Every row gets a delete link to scsp, with the order number
                                // carried as CallalorCp.
                                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx("删除", Hegr.AdminHref + "&CallalorDdzt=" + Ddztlb + "&CallalorType=scsp&CallalorCp=" + ddh_cz,"","确认此操作？"));

                                // Cancel is offered only for orders that are not paid and whose
                                // status is below 2.
                                if (CallalorIsFk != "y" && AldaRaSub.AldaRaFun.AldaRaGetNum(Ddztlb) < 2)
                                {
                                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCssTsxx("取消", Hegr.AdminHref + "&CallalorDdzt=" + Ddztlb + "&CallalorType=qxdd&CallalorCp=" + ddh_cz, "", "确认此操作？"));
                                }
                                sb.Append("</td>\n");
                                sb.Append("<tr>\n");
                            }
                            sb.Append("<tr><td></td><td colspan=\"4\">\n");
                            // The pager is built from the total count, the page size, the current
                            // page and the link that keeps the status filter.
                            sb.Append(TalraRa.BeltedorModel.BeltedorGetFun.FunGetPage(Gh, rowCount, sizePage, PageNow, pageHref));
                            sb.Append("</td><td></td><tr>\n");
                        }
                        sb.Append("</table>\n");
                        #endregion
                    }
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Doubles every single quote so the text can stand inside a quoted SQL string; null
        /// becomes an empty string. For example, ab'c becomes ab''c.
        /// </summary>
        private static string SqlSafe(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }
    }
}
