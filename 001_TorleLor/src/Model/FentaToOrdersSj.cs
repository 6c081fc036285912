/*
 * Renders the mobile cart and order pages for members, following the same branch scheme as the
 * desktop methods of this partial class but producing div and span markup. The cart method
 * converts the cart into an order (jsdd), saves quantities (modi), removes a product (scsp) or
 * renders the cart. The orders method shows one order (list), confirms receipt (ztgl), deletes
 * (scsp), records payment (payok), cancels (qxdd) or lists orders page by page. Payment methods
 * here are filtered by mode s or a, CallalorPcSj is set to s, and gateway links point under
 * ../ok/mopay/ through AldaRaGetSub.SetUrlValue. FentaToPublic supplies the home link and extra
 * hidden form inputs.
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
         * 功能:购物车。写入会员订单表。(手机端购物车类)
         * 参数:Gh基本,Hegr全局变量,HeHysj会员数据
         * 返回:视图字符串
         * 更新:无
         //设计思路
         //情况1.如果购物车有产品，判断新单号，循环取出产品写入订单表。并。删除购物车
         //情况2.修改购买的数量
         * 
         */
        public static string BeltedorSjShoppingCar(TalraRa.PrivaNix.GetBeltedor Gh, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.BeltedorEnCallalorHysj HeHysj)
        {

            // The member key comes from the session value named by TalraRa.AllVar.SesMem, and
            // every cart query matches it against CallalorYh.
            string cookieMem = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesMem);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // memPublic supplies the mobile home link used after checkout and the extra hidden
            // inputs added by memhideinput.
            TorleLor.Share.FentaToPublic memPublic = new Share.FentaToPublic();
            string Ddh="";
            string ggmc;
            string sphh;
            string sql;
            string CallalorXm="",CallalorId="",CallalorLxdz="",CallalorUserPhone="",CallalorStress="",CallalorSjhm="",CallalorYn="";
            // action is the current page link. The delete and checkout links append their own
            // CallalorType to it.
            string action=Hegr.AdminHref;
            string AldaRaKenbest = Hegr.CallalorKenbest;
            string CallalorType = Hegr.CallalorType;
            double dZj=0;
            // The member's numeric id is pasted unquoted into the address query and into the
            // CallalorUid column of a new order.
            string id=HeHysj.CallalorId;
            

            sql = "";
            // jsdd turns the cart into an order, modi saves quantities and scsp removes one
            // product. Any other value renders the cart.
            switch(CallalorType)
            {
                #region 结算订单,写入订单信息
                case "jsdd":
                    {
                        // ddzt starts at 2 and becomes 1 only when the cart has rows, so an empty
                        // cart yields an order of type 2. The value is stored in CallalorDdlx,
                        // while the status is the literal 1.
                        string ddzt="2";//订单类型
                        double zj = 0; //总价
                        double spzj = 0; //商品总价
                        string why;//商品号
                        // The delivery address id is the CallalorShdz query value appended by the
                        // checkout button, passed through AldaRaGetNum and stored unquoted.
                        string Shdz=AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorShdz")).ToString();
                        //生成订单信息
                        do
                        {
                            // Order numbers are drawn from AldaRaGetDateToString(5, 1) and redrawn
                            // while CallalorDdgl already has that number. The body runs at least
                            // once, so Ddh always holds a fresh number.
                            Ddh = AldaRaSub.AldaRaFun.AldaRaGetDateToString(5, 1);
                            sql = "select Count(CallalorDdh) From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + Ddh + "'";
                        }
                        while (FennoNor.AldaRaData.CountCmd(sql) > 0);
                        // The cart rows are read before the cart is emptied, because the detail
                        // rows and the total come from them.
                        sql = "select CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorSphh,CallalorGgmc From " + TalraRa.AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + cookieMem + "'";
                        using (DataTable dtjssp = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            if (dtjssp.Rows.Count > 0)
                            {
                                // Any cart row switches the order type to 1.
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
                                    // Each cart row becomes one CallalorDdMx row keyed by Ddh,
                                    // with numbers bare and unit, item code and spec name quoted.
                                    sql = "insert into " + TalraRa.AllVar.SjkQz() + "CallalorDdMx(CallalorCp,CallalorDj,CallalorSl,CallalorDw,CallalorDdh,CallalorSphh,CallalorGgmc) values(" + why + "," + dj + "," + sl + ",'" + dw + "','" + Ddh + "','" + sphh + "','" + ggmc + "')";
                                    FennoNor.AldaRaData.ExecuteCmd(sql);
                                }
                            }
                            //清除用户购物车      
                            sql = "Delete From " + TalraRa.AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + cookieMem + "'";
                            // The cart is cleared only after all detail rows are inserted, because
                            // the inserts read from the cart rows.
                            FennoNor.AldaRaData.ExecuteCmd(sql);
                            zj = zj * Convert.ToDouble(HeHysj.CallalorHyGwzk);//折扣优惠
                            // The header is written last with status 1, the discounted amount, the
                            // member id, the address id and the type. Unlike the desktop checkout,
                            // CallalorPcsj is not written here.
                            sql = "insert into " + TalraRa.AllVar.SjkQz() + "CallalorDdGl(CallalorDdh,CallalorDdje,CallalorDdzt,CallalorUid,CallalorShdz,CallalorDdlx) values('" + Ddh + "'," + zj + ",1," + id + "," + Shdz + "," + ddzt + ")";
                            FennoNor.AldaRaData.ExecuteCmd(sql);
                        }
                        // The success message is shown outside the using block. Its link is the
                        // mobile home URL from BeltedorSjDefaultUrl with the ddgl section
                        // appended.
                        AldaRaSub.AldaRaFun.FunTsxx("操作成功！", memPublic.BeltedorSjDefaultUrl() + "&CallalorKenbest=ddgl");
                    }
                    break;
                #endregion
                case "modi":
                    {
                        // Only product ids are read. Each quantity comes from the posted field
                        // CallalorSl plus the product id, the name the cart view gives its boxes.
                        sql = "select CallalorCp From " + TalraRa.AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + cookieMem + "'";
                        using (DataTable dtmodigwc = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            foreach (DataRow dr in dtmodigwc.Rows)
                            {
                                string sl = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorSl" + dr[0].ToString())).ToString();
                                // Each update is limited to this member's key and one product.
                                sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorGwc Set CallalorSl=" + sl + " Where CallalorYh='" + cookieMem + "' And CallalorCp=" + dr[0].ToString();
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                            }
                        }
                        AldaRaSub.AldaRaFun.FunTsxx("操作成功！", (action));
                    }
                    break;
                case "scsp":
                    {
                        // The product id arrives as CallalorCp from the cart's delete link and
                        // passes through AldaRaGetNum. The delete matches both the member key and
                        // the product.
                        string why = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorCp")).ToString();
                        sql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorGwc Where CallalorYh='" + cookieMem + "' And CallalorCp=" + why;
                        FennoNor.AldaRaData.ExecuteCmd(sql);
                        // Control returns to the cart page through AldaRaToDirection, with no
                        // message.
                        AldaRaSub.AldaRaFun.AldaRaToDirection(action);
                    }
                    break;
                default:
                    #region 默认显示购物车的内容
                    // tpm ends up as the number of cart rows and decides whether the address list
                    // and the totals and buttons block are written.
                    int tpm = 0;
                    // The whole cart view sits in one form that posts to ?action=ok.
                    sb.Append("<form action=\"?action=ok\" method=\"post\">\n");
                    // A member key longer than two characters that differs from the session id
                    // moves the rows saved under the session id to that key before the read, so
                    // items added before logging in show up.
                    if (cookieMem.Trim().Length > 2)
                    {
                        if (cookieMem.Trim().Equals(Hegr.BeltedorGetSessionId.Trim()) == false)
                        {
                            sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorGwc set CallalorYh='" + cookieMem + "' where CallalorYh='" + Hegr.BeltedorGetSessionId + "'";
                            FennoNor.AldaRaData.ExecuteCmd(sql);  
                        }
                    }
                    // One left join supplies the image path and product name for each cart row. A
                    // row whose product is missing from CallalorWzLr still shows, with an empty
                    // name and image.
                    sql = "select a.CallalorCp,a.CallalorDj,a.CallalorDw,a.CallalorSl,a.CallalorSphh,a.CallalorGgmc,b.CallalorTp,b.CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorGwc a left join " + TalraRa.AllVar.SjkQz() + "CallalorWzLr b on a.CallalorCp=b.CallalorId Where a.CallalorYh='" + cookieMem + "'";
                    using (DataTable dtgwc = FennoNor.AldaRaData.GetDataTable(sql))
                    {
                        
                        tpm = dtgwc.Rows.Count;
                        foreach (DataRow dr in dtgwc.Rows)
                        {
                            string why = dr[0].ToString();//ID
                            string dj = dr[1].ToString();//单价
                            string dw = dr[2].ToString();//计量单位
                            string sl = dr[3].ToString();//数量
                            sphh = dr[4].ToString();//商品货号
                            ggmc = dr[5].ToString();//规格名称
                            // The displayed line amount is price times quantity. dZj adds the
                            // value AldaRaGetDouble(zj, 2) gives for it.
                            string zj = (Convert.ToDouble(dj) * Convert.ToDouble(sl)).ToString();//计算商品总价
                            dZj = dZj + AldaRaSub.AldaRaFun.AldaRaGetDouble(zj, 2);
                            string cptp = dr["CallalorTp"].ToString();
                            string cpmc = dr["CallalorMc"].ToString();
                            // Images are addressed from the site root CallalorSsMl plus the stored
                            // path.
                            string cptp_url = Gh.GhCallalorBeltedor.CallalorSsMl + cptp;
                            // Each item is a gwc block holding the image, name, unit price and a
                            // quantity box named CallalorSl plus the product id, which modi reads
                            // back. It ends with a scsp delete link guarded by a checkclick
                            // prompt.
                            sb.Append("\r\n"+
                                    "<div class='gwc'>\r\n"+
                                    "<span class='l'>\r\n"+
                                    "<img src='"+cptp_url+"' border='0' />\r\n"+
                                    "</span>\r\n"+
                                    "<span class='r'>\r\n"+
                                     "<span class='cpbt'>"+cpmc+"</span>\r\n"+
                                     "<span class='cpxm'>\r\n"+
                                     "<span>单价："+AldaRaSub.AldaRaFun.AldaRaKeepNumeric(dj, 2)+"</span>\r\n"+
                                     "<span>数量："+ TalraRa.HdhStruct.BtnSubList("CallalorSl" + why, sl, "text\" style=\"width:50px;", "", "")+dw+"</span>\r\n"+
                                     "</span>\r\n"+
                                     "<a class='sccp' href='"+action+"&CallalorType=scsp&CallalorCp="+why+"' onclick=\"checkclick('确认此操作？');\">从购物车中删除本商品</a>\r\n" +
                                    "</span>\r\n" +
                                    "</div>\r\n"+
                                    "");
                        }
                    }
                    // Addresses are listed only when the cart has items.
                    if (tpm > 0)
                    {
                        // Every saved address of the member id becomes one list item with a radio
                        // valued by its address id.
                        sql = "select CallalorXm,CallalorSjhm,CallalorQy,CallalorLxdz,CallalorYn,CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + id;
                        using (DataTable dts = FennoNor.AldaRaData.GetDataTable(sql))
                        {
                            if (dts.Rows.Count > 0)
                            {
                                sb.Append("<ul class=\"gwcdz\"  >\n");
                                foreach (DataRow dr in dts.Rows)
                                {
                                    CallalorXm = dr[0].ToString();
                                    CallalorSjhm = dr[1].ToString();
                                    CallalorStress = dr[2].ToString();
                                    CallalorLxdz = dr[3].ToString();
                                    CallalorYn = dr[4].ToString();
                                    CallalorId = dr[5].ToString();
                                    sb.Append("<li>\n");
                                    // The address flagged CallalorYn = y is pre-checked, so a
                                    // checkout without a choice sends it.
                                    if (CallalorYn == "y")
                                    {
                                        sb.Append("<input type=\"radio\" id=\"Shdz\" checked value=\"" + CallalorId + "\" name=\"CallalorShdz\">\n");
                                    }
                                    else
                                    {
                                        sb.Append("<input type=\"radio\" id=\"Shdz\" value=\"" + CallalorId + "\" name=\"CallalorShdz\">\n");
                                    }
                                    // The line shows name / region plus street / mobile, then a
                                    // slash and CallalorUserPhone.
                                    sb.Append(CallalorXm + "/" + CallalorStress + CallalorLxdz + "/" + CallalorSjhm + "/" + CallalorUserPhone);
                                    sb.Append("</li>\n");
                                }
                                sb.Append("</ul>\n");
                            }
                            else
                            {

                                // With no saved address, a checked radio of value 0 is written, so
                                // checkout sends address 0.
                                sb.Append("<input type=\"radio\" id=\"Shdz\" checked value=\"0\" name=\"CallalorShdz\">\n");
                            }
                        }
                    }
                    //是否有订单
                    if (tpm > 0)
                    {
                        // The totals and buttons block appears only when the cart has items.
                        sb.Append("<div class='hdhgwjs'>");
                        sb.Append("<div class='wzts'>");
                        // A factor that AldaRaGetDoubleAll reads as above 0 shows the total, the
                        // factor and the payable amount, as in 0.8 × 50 = 40. Otherwise only the
                        // total is shown.
                        if (AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(HeHysj.CallalorHyGwzk) > 0)
                        {

                            sb.Append("总价：" + dZj.ToString() + "元");
                            sb.Append("折扣：" + HeHysj.CallalorHyGwzk );
                            sb.Append("应付：" + (AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(HeHysj.CallalorHyGwzk) * dZj) + "元");
                        }
                        else
                        {
                            sb.Append("总价：" + dZj.ToString() + "元");                        
                        }
                        sb.Append("</div>");
                        if (tpm == 0)
                        {
                            sb.Append(TalraRa.HdhStruct.BtnSubList("CallalorSubmit", "修改", "submit", "xan_black\" disabled onclick=\"checkclick('确认此操作？?');", ""));
                            sb.Append(TalraRa.HdhStruct.BtnSubList("CallalorSubmit", "结算", "button", "xan_green\" disabled onclick=\"if(confirm('确认此操作？?')==true){location.href='" + action + "&CallalorType=jsdd';};", ""));
                        }
                        else
                        {
                            sb.Append(TalraRa.HdhStruct.BtnSubList("CallalorSubmit", "修改", "submit", "xan_black\" onclick=\"checkclick('确认此操作？?');", ""));
                            // Checkout goes to jsdd with the checked address radio's value,
                            // falling back to the first element with id Shdz.
                            sb.Append(TalraRa.HdhStruct.BtnSubList("CallalorSubmit", "结算", "button", "xan_green\" onclick=\"if(confirm('确认此操作？?')==true){location.href='" + action + "&CallalorType=jsdd&CallalorShdz='+(document.querySelector('input[name=CallalorShdz]:checked')||document.getElementById('Shdz')).value;};", "")); 
                        }
                        // These hidden fields make the 修改 submit return with CallalorType=modi and
                        // the same CallalorKenbest.
                        sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorKenbest", AldaRaKenbest));
                        sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorType", "modi"));
                        // memhideinput adds the FentaToPublic hidden inputs for this request to
                        // the form.
                        sb.Append(memPublic.memhideinput(Hegr));
                        sb.Append("</div>");
                    }
                    sb.Append("</form>\n");
                break;
            #endregion
            }
            // The action branches leave sb empty and only call message or redirect helpers; the
            // default branch fills it.
            return sb.ToString();
        }
        /**
         * 功能:读取会员订单信息数据并生成VIEW字串
         * 参数:Gh基本,Hegr全局变量,HeHysj会员数据
         * 返回:视图字符串
         * 更新:无
         */
        public static string BeltedorSjOrdersData(TalraRa.PrivaNix.GetBeltedor Gh, TalraRa.PrivaNix.BeltedorEnGlobalRequset Hegr, TalraRa.PrivaNix.BeltedorEnCallalorHysj HeHysj)
        {

            string cookieMem = AldaRaSub.AldaRaFun.FunGetSesVal(TalraRa.AllVar.SesMem);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            TorleLor.Share.FentaToPublic memPublic = new Share.FentaToPublic();
            // Appends &lx= and the current lx value to Hegr.AdminHref, so every link built from it
            // below carries the order-type filter.
            Hegr.AdminHref = Hegr.AdminHref + "&lx=" + Hegr.lx; 
            string id = HeHysj.CallalorId;
            string Ddh = "";
            string AldaRaKenbest = Hegr.CallalorKenbest;
            // Unlike the desktop method, the branch is read directly from the CallalorType request
            // value rather than from Hegr.
            string CallalorType = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorType");
            string Mc;
            string sphh = "";
            string sphh1 = "";
            string sql;
            string why;
            string zt,fkzt,fkmc,zffs,ddlx,ktgs;
            string xm,lxdh,qy,lxdz,shdz_yn,shdzid,ktdh,ktmc,qyfs;
            string sl,dj,col;
            double zjz=0,spzj = 0;

            #region 根据订单状态选择
            // CallalorType2 first holds the requested status filter. The list branch later
            // replaces it with the order's stored status.
            string CallalorType2=AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdzt")).ToString();
            // The array holds one CSS class per status tab, and the selected status gets ddysXz.
            // The status must be 0 to 6 to index this seven-entry array, and so must each enum
            // value used below.
            string[] cssal = new string[] { "ddys", "ddys", "ddys", "ddys", "ddys", "ddys", "ddys" };
            cssal[Convert.ToInt16(CallalorType2)] = "ddysXz";
            sb.Append("<dl>\n");
            // With lx 2, the tabs come from BeltedorZkzt, and otherwise from BeltedorDdzt. Each
            // enum value becomes one tab linking with CallalorDdzt set to that value.
            if (AldaRaSub.AldaRaFun.AldaRaGetNum(Hegr.lx).Equals(2))
            {
                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, "所有捐款", Hegr.AdminHref, cssal[0], "auto", ""));
                foreach (int s in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorZkzt)))
                {
                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorZkzt), s), Hegr.AdminHref + "&CallalorDdzt=" + s, cssal[(int)s], "auto", ""));
                }
            }
            else 
            {
                sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, "所有", Hegr.AdminHref, cssal[0], "auto", ""));
                foreach (int s in Enum.GetValues(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDdzt)))
                {
                    sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh,System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDdzt),s),Hegr.AdminHref+"&CallalorDdzt="+s, cssal[(int)s], "auto", ""));
                }
            }      
            sb.Append("</dl>\n");
            #endregion
            string dresql;
           
            TalraRa.PrivaNix.BeltedorEnCallalorDdgl hdhdonforddgl;
            // list shows one order, ztgl confirms receipt, scsp deletes, payok pays and qxdd
            // cancels. Anything else lists the orders ten per page.
            switch (CallalorType)
            {
                case "list":
                    
                    // The order number is quoted by SqlSafe because most queries below put it
                    // inside a quoted SQL string.
                    Ddh = SqlSafe(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdh"));
                    // The existence check passes the order number to CountCmd as parameter @p0
                    // instead of placing it in the text.
                    sql = "Select Count(CallalorDdh) from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh=@p0";
                    if (FennoNor.AldaRaData.CountCmd(sql, Ddh) == 0)
                    {
                        // An unknown order number passes 记录不存在 to FunHistoryBack.
                        AldaRaSub.AldaRaFun.FunHistoryBack("记录不存在！");
                    }
                    #region 获取订单信息
                    hdhdonforddgl = new TalraRa.PrivaNix.BeltedorEnCallalorDdgl();
                    // setValue loads the header by order number. Status, paid flag, amount,
                    // payment id, type and courier id are then read from the object.
                    hdhdonforddgl.setValue(Ddh);
                    zt = hdhdonforddgl.CallalorDdzt;
                    // CallalorType2 now takes this order's own status before zt is turned into a
                    // name. It drives the address, payment and delivery sections below.
                    CallalorType2 = zt;
                    zt = System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDdzt), AldaRaSub.AldaRaFun.AldaRaGetNum(zt));
                    fkzt = hdhdonforddgl.CallalorIsFk;
                    // Only the exact value y counts as paid; any other value shows 未支付.
                    if (fkzt == "y")
                    {
                        fkmc = "已支付";
                    }
                    else
                    {
                        fkmc = "未支付";
                    }
                    string Ddje2 = hdhdonforddgl.CallalorDdje;
                    zffs = hdhdonforddgl.CallalorZffs;
                    ddlx = hdhdonforddgl.CallalorDdlx;
                    ktgs = hdhdonforddgl.CallalorKtgs;
                    #endregion
                    sb.Append("<form action=\"?action=ok\" method=\"post\">\n");
                    sb.Append(TalraRa.AldaRaGetSub.SetFormValue());
                    sb.Append("<div class=\"hysy\">\n");
                    sb.Append("<div class=\"bt\"><b>\n订单号：</b><span>\n" + Ddh + "</span></div>\n");
                    sb.Append("<div class=\"c\">\n");
                    sb.Append("<dl class=\"a\">\n状态：<b class=\"green\">\n" + zt + "</b><span class=\"red\">【" + fkmc + "】</span></dl>\n");
                    sb.Append("</div>\n");
                    #region 订单商品
                    // Type 1 orders list their product lines and type 3 shows only an 在线充值
                    // heading.
                    if (ddlx.Equals(1.ToString()))
                    {
                        #region 普通订单内容
                        sb.Append("<div class=\"bt\"><b>\n商品信息</b></div>\n");
                        sb.Append("<table class=\"tablelb\" cellpadding=\"5\" cellspacing=\"0\" width=\"800\" >\n");
                        sb.Append("<tr class=\"bt blue\">\n");
                        sb.Append("<td width=\"50\">\n商品信息</td>\n");
                        sb.Append("<td width=\"100\">\n单价/数量</td>\n");
                        sb.Append("<td width=\"100\">\n金额(元)</td>\n");
                        sb.Append("</tr>\n");
                        dresql = "select CallalorCp,CallalorDj,CallalorDw,CallalorSl,CallalorSphh,CallalorGgmc From " + TalraRa.AllVar.SjkQz() + "CallalorDdmx Where CallalorDdh='" + Ddh + "'";
                        using (DataTable dt = FennoNor.AldaRaData.GetDataTable(dresql))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                why = dr[0].ToString();//ID
                                dj = dr[1].ToString();//单价
                                string dw = dr[2].ToString();//计量单位
                                sl = dr[3].ToString();//数量
                                sphh = dr[4].ToString();//商品货号
                                sphh1 = dr[5].ToString();//规格
                                // Line amount is price times quantity; price 8.5 and quantity 2
                                // give 17, which zjz adds.
                                spzj = Convert.ToDouble(dj) * Convert.ToDouble(sl);//计算商品总价
                                col = spzj.ToString();//商品总价
                                zjz += AldaRaSub.AldaRaFun.AldaRaGetDoubleAll(col);//计算总价
                                // Name and image are fetched with two separate queries per detail
                                // row, keyed by the saved product id.
                                Mc = FennoNor.AldaRaData.GetFieldValue("select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + why, "CallalorMc");
                                string Ht = FennoNor.AldaRaData.GetFieldValue("select CallalorTp From " + TalraRa.AllVar.SjkQz() + "CallalorWzLr Where CallalorId=" + why, "CallalorTp");
                                sb.Append("<tr>\n");
                                // A 20-pixel image relative to the parent folder is shown in the
                                // same cell as the name.
                                sb.Append("<td align=\"center\"><img src=\"../" + Ht + "\" border=0 width=20 height=20 />\n");
                                sb.Append(Mc);
                                if (!string.IsNullOrEmpty(sphh))
                                {
                                    sb.Append("<i>(");
                                    if (!string.IsNullOrEmpty(sphh1))
                                    {
                                        sb.Append(sphh1 + " / ");
                                    }
                                    sb.Append(sphh);
                                    sb.Append(")</i>");
                                }
                                sb.Append("</td>\n");
                                sb.Append("<td align='center'>\n" + AldaRaSub.AldaRaFun.AldaRaKeepNumeric(dj, 2) + "(元)<br/>\n" + sl + "(" + dw + ")</td>\n");
                                sb.Append("<td align='center'>\n" + col + "(元)</td>\n");
                                sb.Append("<tr>\n");
                            }
                            dt.Dispose();
                        }
                        sb.Append("</table>\n");
                        // The original amount and the factor appear whenever the factor text is
                        // not "1". Unlike the desktop page, this does not compare the lines with
                        // the stored amount.
                        if (HeHysj.CallalorHyGwzk != "1")
                        {

                            sb.Append("<div class=\"bt\"><b class=\"red\">\n<del>");
                            sb.Append("订单金额：" + zjz.ToString() + "元<br>");
                            sb.Append("</del></b></div>\n");
                            sb.Append("<div class=\"bt\"><b class=\"red\">\n");
                            sb.Append("折扣："+HeHysj.CallalorHyGwzk+"<br>");
                            sb.Append("</b></div>\n");
                        }
                        #endregion
                    }
                    else if (ddlx.Equals("3"))
                    {
                        #region 充值信息
                        //充值显示
                        sb.Append("<div class=\"bt\"><b>\n在线充值</b></div>\n");
                        #endregion
                    }
                    // The payable figure is the stored order amount, not a recomputed value.
                    sb.Append("<div class=\"bt\"><b class=\"red\">\n");
                    sb.Append("应付总金额：" + Ddje2 + "元<br>");
                    sb.Append("</b></div>\n");
                    #endregion
                    #region 收货地址
                    // Addresses are shown only for type 1 orders; the desktop page shows them for
                    // every type except 3.
                    if (ddlx.Equals(1.ToString()))
                    {
                        sb.Append("<div class=\"bt\"><b>\n收货地址</b></div>\n");
                        dresql = "select CallalorXm,CallalorSjhm,CallalorQy,CallalorLxdz,CallalorYn,CallalorId from " + TalraRa.AllVar.SjkQz() + "CallalorShdz Where CallalorUid=" + id;
                        using (DataTable dt = FennoNor.AldaRaData.GetDataTable(dresql))
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                xm = dr[0].ToString();
                                lxdh = dr[1].ToString();
                                qy = dr[2].ToString();
                                lxdz = dr[3].ToString();
                                shdz_yn = dr[4].ToString();
                                shdzid = dr[5].ToString();
                                sb.Append("<label for=\"Shdz" + shdzid + "\" class=\"hyxs\" >\n");
                                // Above status 3, only the default address is printed, checked. At
                                // status 3 or below, every address gets a radio with the default
                                // checked. The status must parse with Convert.ToInt32.
                                if (Convert.ToInt32(CallalorType2) > 3)
                                {
                                    if (shdz_yn == "y")
                                    {
                                        sb.Append("<input type=\"radio\" id=\"Shdz" + shdzid + "\" checked value=\"" + shdzid + "\" name=\"CallalorShdz\">\n");
                                        sb.Append(xm + "/" + lxdz + "【" + qy + "】/" + lxdh + "/");
                                    }
                                }
                                else
                                {
                                    if (shdz_yn.Equals("y"))
                                    {
                                        sb.Append("<input type=\"radio\" id=\"Shdz" + shdzid + "\" checked value=\"" + shdzid + "\" name=\"CallalorShdz\">\n");
                                    }
                                    else
                                    {
                                        sb.Append("<input type=\"radio\" id=\"Shdz" + shdzid + "\" value=\"" + shdzid + "\" name=\"CallalorShdz\">\n");
                                    }
                                    sb.Append(xm + "/" + qy + lxdz + "【】/" + lxdh + "/");
                                }
                                sb.Append("</label>\n");
                            }
                        }
                    }
                    #endregion
                    #region 支付方式
                    // Payment choices appear only for unpaid orders and only when
                    // Gh._boolDonforonlinepay is set.
                    if (fkzt != "y" && Gh._boolDonforonlinepay)
                    {
                        // Type 2 orders are offered only mode s methods, and other types also get
                        // mode a. Both need CallalorYn = y.
                        if (ddlx.Equals(2.ToString()))
                        {
                            dresql = "Select CallalorPayId,CallalorZfm from " + TalraRa.AllVar.SjkQz() + "CallalorZfsz Where CallalorZfms='s' And CallalorYn='y'";
                        }
                        else
                        {
                            dresql = "Select CallalorPayId,CallalorZfm from " + TalraRa.AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='s' Or CallalorZfms='a') And CallalorYn='y'";
                        }
                        using (DataTable dt = FennoNor.AldaRaData.GetDataTable(dresql))
                        {
                            // Methods are offered only while the order's status is 1.
                            if (dt.Rows.Count > 0 && AldaRaSub.AldaRaFun.AldaRaGetNum(CallalorType2).Equals(1))
                            {
                                sb.Append("<div class=\"bt\"><b>\n支付方式</b></div>\n");
                                foreach (DataRow dr in dt.Rows)
                                {
                                    string whyz = dr[0].ToString();
                                    string ggmcz = dr[1].ToString();
                                    // The method already stored on the order is pre-checked.
                                    if (zffs == whyz)
                                    {
                                        sb.Append("<label for=\"zfk" + whyz + "\" class=\"hyxs\" >\n" + TalraRa.HdhStruct.BtnSubList("CallalorZfms", whyz, "radio\" checked \" ", " \" id=\"zfk" + whyz, "") + ggmcz + "</label><br />\n");
                                    }
                                    else
                                    {
                                        sb.Append("<label for=\"zfk" + whyz + "\" class=\"hyxs\" >\n" + TalraRa.HdhStruct.BtnSubList("CallalorZfms", whyz, "radio", " \" id=\"zfk" + whyz, "") + ggmcz + "</label><br />\n");
                                    }
                                    
                                }
                                dt.Dispose();
                                // The button's script counts checked CallalorZfms radios and
                                // cancels the submit with an alert when none is chosen.
                                sb.Append(TalraRa.HdhStruct.BtnSubList("", "现在就支付", "submit", "zftjk\" onclick=\"var v=document.getElementsByName('CallalorZfms');var j=0;for (var i=0;i<v.length;i++){if(v.item(i).checked){j++;}}if(j<1){alert('Please choice pay mode!');return false}else{return true;}", "") + "<br />\n");
                            }
                        }
                    }
                    #endregion
                    sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorKenbest", AldaRaKenbest));
                    // These hidden fields route the submit to payok for this order number, and
                    // memhideinput adds the shared mobile inputs.
                    sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorType", "payok"));
                    sb.Append(TalraRa.HdhStruct.BtnSubHide("CallalorDdh", Ddh));
                    sb.Append(memPublic.memhideinput(Hegr));
                    sb.Append("</form>\n");
                    sb.Append("</div>\n");
                    #region 配送
                    // Status 3 shows the courier and a receipt-confirmation link, status 4 shows
                    // the courier only, and every other status shows nothing.
                    switch (CallalorType2)
                    {
                        case "1":
                            break;
                        case "2":
                            break;
                        case "3":
                            sb.Append("<div class=\"kj\">\n");
                            // A courier id of "0" means no courier is recorded, so the courier
                            // lines are skipped.
                            if (ktgs != "0")
                            {
                                // The same statement runs three times, once for each field
                                // GetFieldValue reads: courier name and link text from
                                // CallalorXtsz by the order's CallalorKtgs, and the tracking
                                // number.
                                dresql = "Select (select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gsmc,(select CallalorWbz From " + TalraRa.AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gswz,CallalorKtdh From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + Ddh + "'";
                                ktmc = FennoNor.AldaRaData.GetFieldValue(dresql, "gsmc");
                                qyfs = FennoNor.AldaRaData.GetFieldValue(dresql, "gswz");
                                ktdh = FennoNor.AldaRaData.GetFieldValue(dresql, "CallalorKtdh");
                                // The 查单 link appears only when the courier's link text is longer
                                // than five characters.
                                sb.Append("<b>快递公司：</b>\n" + ktmc + (
                                    AldaRaSub.AldaRaFun.AldaRaObjectToString(qyfs).Length > 5 ? "<a href='" + qyfs + "' target='_blank'>查单</a>" : " ") + "<br />\n");
                                sb.Append("<b>快递单号：</b>\n" + ktdh + "<br />\n");
                            }
                            // The receipt link goes to ztgl with CallalorDdzt=4 and this order,
                            // behind a checkclick prompt.
                            sb.Append(TalraRa.HdhStruct.FunAnBackHrefCss(Gh, "我已经收到货了", Hegr.AdminHref + "&CallalorType=ztgl&CallalorDdzt=4&CallalorDdh=" + Ddh + "", "tjk_red\" onclick=\"checkclick('您确认已经收到货了？点击确认后此次交易完成。');", "auto", ""));
                            sb.Append("</div>\n");
                            break;
                        case "4":
                            if (ktgs != "0")
                            {
                                dresql = "Select \r\n                                (select CallalorMc From " + TalraRa.AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gsmc\r\n                                ,(select CallalorWbz From " + TalraRa.AllVar.SjkQz() + "CallalorXtsz Where CallalorId=" + TalraRa.AllVar.SjkQz() + "CallalorDdgl.CallalorKtgs) as gswz\r\n                                ,CallalorKtdh \r\n                                From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl \r\n                                Where CallalorDdh='" + Ddh + "'\r\n                                ";
                                ktmc = FennoNor.AldaRaData.GetFieldValue(dresql, "gsmc");
                                qyfs = FennoNor.AldaRaData.GetFieldValue(dresql, "gswz");
                                ktdh = FennoNor.AldaRaData.GetFieldValue(dresql, "CallalorKtdh");
                                sb.Append("<div class=\"kj\">\n");
                                sb.Append("<b>快递公司：</b>\n" + ktmc + (
                                    AldaRaSub.AldaRaFun.AldaRaObjectToString(qyfs).Length > 5 ? "<a href='" + qyfs + "' target='_blank'>查单</a>" : " ") + "<br />\n");
                                sb.Append("<b>快递单号：</b>\n" + ktdh + "<br />\n");
                                sb.Append("</div>\n");
                            }
                            break;
                        case "5":
                            break;
                        default:
                            break;
                    }
                    #endregion
                    break;
                case "ztgl":
                    Ddh = SqlSafe(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdh"));
                    why = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdzt");
                    // The order moves from status 3 to 4 only when it belongs to this member.
                    // Other statuses or owners leave every row as it is, and the message still
                    // shows.
                    sql = "update  " + TalraRa.AllVar.SjkQz() + "CallalorDdgl  Set CallalorDdzt=4 where  CallalorDdh='" + Ddh + "' And CallalorDdzt=3 And CallalorUid=" + id;
                    FennoNor.AldaRaData.ExecuteCmd(sql);
                    // The message links to this order's detail view with CallalorDdzt=5 in the
                    // link.
                    AldaRaSub.AldaRaFun.FunTsxx("操作成功！", (Hegr.AdminHref + "&CallalorDdzt=5&CallalorType=list&CallalorDdh=" + Ddh));
                    break;
                case "scsp":
                    // CallalorCp carries an order number here, and it is passed to
                    // websafe.OutFeiFa before use.
                    why = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorCp");
                    AldaRaSub.websafe.OutFeiFa(why, "");
                    // Detail rows are deleted first, limited by the subquery to this member's
                    // orders. Deleting the header first would empty the subquery and leave the
                    // details.
                    sql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorDdMx Where CallalorDdh='" + why + "' And CallalorDdh In (select CallalorDdh from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorUid=" + id + ")";
                    FennoNor.AldaRaData.ExecuteCmd(sql);
                    sql = "delete from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + why + "' And CallalorUid=" + id;
                    FennoNor.AldaRaData.ExecuteCmd(sql);
                    AldaRaSub.AldaRaFun.FunTsxx("操作成功！", (Hegr.AdminHref));
                    break;
                case "payok":
                    {
                        #region 预付款支付完成
                        // The order number is quoted by SqlSafe and also serves as the product
                        // name and remark in the gateway link.
                        Ddh = SqlSafe(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorDdh"));
                        string product_name = Ddh;
                        string remarkexplain = Ddh;
                        string price;
                        string mendurl;
                        // The order must exist and belong to this member; later reads use the
                        // order number alone.
                        sql = "Select Count(CallalorDdje) from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + Ddh + "' And CallalorUid=" + id;
                        if (FennoNor.AldaRaData.CountCmd(sql) == 0)
                        {
                            //记录不存在
                            AldaRaSub.AldaRaFun.FunHistoryBack("异常订单");
                        }
                        sql = "Select CallalorDdje from " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + Ddh + "'";
                        // price keeps the stored amount as text for the balance check, the gateway
                        // link and AldaRaOver.
                        price = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdje");
                        string CallalorZffs = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorZfms")).ToString();
                        // The chosen payment id must be an enabled method of mode s or a, and its
                        // CallalorZflx type then picks the path.
                        sql = "Select Count(CallalorZflx) from " + TalraRa.AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='s' Or CallalorZfms='a') And CallalorYn='y' And CallalorPayId=" + CallalorZffs;
                        if (FennoNor.AldaRaData.CountCmd(sql) == 0)
                        {
                            //记录不存在
                            AldaRaSub.AldaRaFun.FunHistoryBack("异常订单");
                        }
                        sql = "Select CallalorZflx from " + TalraRa.AllVar.SjkQz() + "CallalorZfsz Where (CallalorZfms='s' Or CallalorZfms='a') And CallalorYn='y' And CallalorPayId=" + CallalorZffs;
                        string CallalorZflx = FennoNor.AldaRaData.GetFieldValue(sql,"CallalorZflx");
                        string CallalorShdz = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("CallalorShdz")).ToString();
                        // The payment id and the delivery address are saved on the order before
                        // any path runs.
                        sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Set CallalorZffs=" + CallalorZffs + ",CallalorShdz=" + CallalorShdz + " Where CallalorDdh='" + Ddh + "'";
                        FennoNor.AldaRaData.ExecuteCmd(sql);
                        #region 提交订单
                        // zhye pays from the account balance, and xjyf and hdfk are pay-later. Any
                        // other type is used as a gateway folder name under ../ok/mopay/.
                        switch (CallalorZflx)
                        {
                            case "zhye":
                                //帐户余额支付
                                string zhye;
                                sql = "select CallalorZhje from" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorHysj where CallalorYh='" + cookieMem + "'";
                                zhye = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorZhje");
                                // Payment is refused when the balance minus the price, both at two
                                // decimals, is below zero. An equal balance passes and leaves 0.
                                if (AldaRaSub.AldaRaFun.AldaRaGetDouble(zhye, 2) - AldaRaSub.AldaRaFun.AldaRaGetDouble(price, 2) < 0)
                                {
                                    AldaRaSub.AldaRaFun.FunHistoryBack("您帐户金额不足，无法支付！");
                                }
                                // The new balance is the difference; a balance of 50 and a price
                                // of 17 leave 33.
                                double Hy_ln_je = AldaRaSub.AldaRaFun.AldaRaGetDouble(zhye, 2) - AldaRaSub.AldaRaFun.AldaRaGetDouble(price, 2);
                                zhye = Hy_ln_je.ToString();
                                sql = "update" + TalraRa.AllVar.DVarKg + TalraRa.AllVar.SjkQz() + "CallalorHysj set CallalorZhje=" + zhye + TalraRa.AllVar.DVarKg + "where CallalorYh='" + cookieMem + "'";
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                                // The order is marked paid (y) with status 1, the current server
                                // time, s in CallalorPcSj and the method type in CallalorZfjyh.
                                sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Set CallalorIsFk='y',CallalorDdzt='1',CallalorFkSj='" + DateTime.Now.ToString() + "',CallalorPcSj='s',CallalorZfjyh='" + CallalorZflx + "' Where CallalorDdh='" + Ddh + "'";
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                                // The return link to the order's detail view carries Dhy=m and
                                // passes through SetUrlValue.
                                mendurl = TalraRa.AldaRaGetSub.SetUrlValue(Gh.GhCallalorBeltedor.CallalorSsMl + "member/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + Ddh, Gh, "");
                                sql = "select CallalorDdlx,CallalorUid,CallalorDdje From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + Ddh + "'";
                                ddlx = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdlx");
                                // For a recharge order (type 3), the stored amount is added to the
                                // owner's balance, and the return link goes to the zhye section.
                                if (ddlx == "3")
                                {
                                    id = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorUid");
                                    price = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdje");
                                    sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+" + price + " where CallalorId=" + id;
                                    FennoNor.AldaRaData.ExecuteCmd(sql);
                                    mendurl = Gh.GhCallalorBeltedor.CallalorSsMl + "member/?Dhy=m&CallalorKenbest=zhye";
                                }
                                AldaRaSub.AldaRaFun.FunTsxx("支付成功", mendurl);
                                break;
                            case "xjyf":
                            case "hdfk":
                                //货到付款
                                sql = "select CallalorDdlx From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + Ddh + "'";
                                // A recharge order with a pay-later method is rejected with a
                                // message asking for online payment.
                                if (FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdlx") == "3")
                                {
                                    //在线充值须在线支付，付款后才增加到帐户余额
                                    AldaRaSub.AldaRaFun.FunHistoryBack("在线充值不能货到付款，请选择在线支付！");
                                }
                                // Pay-later orders are marked unpaid (n) with status 2 and s in
                                // CallalorPcSj.
                                sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Set CallalorIsFk='n',CallalorDdzt='2',CallalorPcSj='s',CallalorZfjyh='" + CallalorZflx + "' Where CallalorDdh='" + Ddh + "'";
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                                mendurl = Gh.GhCallalorBeltedor.CallalorSsMl + "member/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=" + Ddh;
                                sql = "select CallalorDdlx,CallalorUid,CallalorDdje From " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + Ddh + "'";
                                ddlx = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdlx");
                                if (ddlx == "3")
                                {
                                    id = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorUid");
                                    price = FennoNor.AldaRaData.GetFieldValue(sql, "CallalorDdje");
                                    sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+" + price + " where CallalorId=" + id;
                                    FennoNor.AldaRaData.ExecuteCmd(sql);
                                    mendurl = Gh.GhCallalorBeltedor.CallalorSsMl + "member/?Dhy=m&CallalorKenbest=zhye";
                                }
                                AldaRaSub.AldaRaFun.FunTsxx("货到付款操作成功！", mendurl);
                                break;
                            default:
                                // The payment id is written to the order again before the redirect
                                // to the gateway.
                                sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorDdgl Set CallalorZffs=" + CallalorZffs + " Where CallalorDdh='" + Ddh + "'";
                                FennoNor.AldaRaData.ExecuteCmd(sql);
                                // The gateway link is ../ok/mopay/ plus the type plus
                                // /payRequest.aspx with order number, name, price and remark,
                                // passed through SetUrlValue.
                                mendurl = TalraRa.AldaRaGetSub.SetUrlValue("../ok/mopay/" + CallalorZflx + "/payRequest.aspx?order_no=" + Ddh + "&product_name=" + product_name + "&order_price=" + price + "&remarkexplain=" + remarkexplain, Gh, "");
                                AldaRaSub.AldaRaFun.AldaRaToDirection(mendurl);
                                break;
                        }
                        #endregion
                        // AldaRaOver receives the price after the chosen path has run.
                        AldaRaSub.AldaRaFun.AldaRaOver(price);
                        #endregion
                    }
                    break;
                case "qxdd":
                    // The order number comes from CallalorCp and goes through websafe.OutFeiFa
                    // only, not SqlSafe.
                    Ddh = AldaRaSub.AldaRaFun.AldaRaRequest("CallalorCp");
                    AldaRaSub.websafe.OutFeiFa(Ddh, "");
                    // Status 6 is set on this member's order whatever its current status, and the
                    // message returns to the status 6 tab.
                    sql = "update " + TalraRa.AllVar.SjkQz() + "CallalorDdgl set CallalorDdzt=6 Where CallalorDdh='" + Ddh + "' And CallalorUid=" + id;
                    FennoNor.AldaRaData.ExecuteCmd(sql);
                    AldaRaSub.AldaRaFun.FunTsxx("操作成功！", (Hegr.AdminHref + "&CallalorDdzt=6"));
                    break;
                default:
                    #region 订单列表
                    // Ten orders make a page, and a PageNow of 0 becomes page 1.
                    int sizePage = 10;
                    int PageNow = 0;
                    PageNow = AldaRaSub.AldaRaFun.AldaRaGetNum(AldaRaSub.AldaRaFun.AldaRaRequest("PageNow"));
                    if (PageNow == 0)
                    {
                        PageNow = 1;
                    }
                    string wherestring = "";
                    string rg;
                    // Status 0 lists all of the member's orders, and any other status filters on
                    // CallalorDdzt.
                    switch (CallalorType2)
                    {
                        case "0":

                            rg = TalraRa.AllVar.DVarSpace + "where CallalorUid=" + id ;
                            break;
                        default:

                            rg = TalraRa.AllVar.DVarSpace + "where CallalorDdzt=" + CallalorType2 + " And  CallalorUid=" + id ;
                            break;
                    }
                    // lx 2 restricts the list to order type 2, and otherwise types 1 and 3 are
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
                    // wherestring keeps the status filter for the pager and the delete links.
                    wherestring = Hegr.AdminHref + "&CallalorDdzt=" + CallalorType2;
                    sql = "select count(CallalorDdh) from  " + TalraRa.AllVar.SjkQz() + "CallalorDdGl" + rg;
                    int rowCount = FennoNor.AldaRaData.CountCmd(sql);
                    // The page count rounds up: 25 orders give 3 pages, and 0 orders give 1 page,
                    // because -1 / 10 truncates to 0.
                    int pagecount = (rowCount - 1) / sizePage + 1;
                    // A page past the last is clamped to the last page.
                    if (PageNow > pagecount)
                    {
                        PageNow = pagecount;
                    }
                    if (PageNow < 2)
                    {                
                        // Page 1 takes the ten newest orders, with the payment name and type from
                        // a left join that leaves them empty when no method matches.
                        sql = "select top " + sizePage + " \r\n                        a.CallalorDdh,a.CallalorDdje,a.CallalorXdsj,a.CallalorDdzt,a.CallalorIsFk,sz.CallalorZfm as CallalorZfm ,sz.CallalorZflx as CallalorZflx from  " + TalraRa.AllVar.SjkQz() + "CallalorDdGl a\r\nleft join " + TalraRa.AllVar.SjkQz() + "CallalorZfsz sz on a.CallalorZffs=sz.CallalorPayId\r\n" + rg + " order by  a.CallalorXdSj Desc";
                    }
                    else
                    {
                        // Later pages skip the newest (PageNow - 1) × 10 orders with NOT IN under
                        // the same filter and order, so page 2 shows orders 11 to 20.
                        sql = "select top " + sizePage + " \r\n                        a.CallalorDdh,a.CallalorDdje,a.CallalorXdsj,a.CallalorDdzt,a.CallalorIsFk,sz.CallalorZfm as CallalorZfm,sz.CallalorZflx as CallalorZflx from  " + TalraRa.AllVar.SjkQz() + "CallalorDdGl a \r\n left join " + TalraRa.AllVar.SjkQz() + "CallalorZfsz sz on a.CallalorZffs=sz.CallalorPayId\r\n" + rg + " And a.CallalorDdh Not In( select top " + ((PageNow - 1) * sizePage) + " CallalorDdh from " + TalraRa.AllVar.SjkQz() + "CallalorDdGl " + rg + " order by  CallalorXdSj Desc) order by  a.CallalorXdSj Desc";
                    }
                    using (DataTable dtrg = FennoNor.AldaRaData.GetDataTable(sql))
                    {
                        string CallalorDdh,CallalorDdje,CallalorXdsj,zt3,CallalorIsFk,CallalorZfm,CallalorZflx;
                        foreach (DataRow dr in dtrg.Rows)
                        {
                            CallalorDdh=dr["CallalorDdh"].ToString();
                            CallalorDdje=dr["CallalorDdje"].ToString();
                            CallalorXdsj=dr["CallalorXdsj"].ToString();
                            zt3=dr["CallalorDdzt"].ToString();
                            CallalorIsFk = dr["CallalorIsFk"].ToString();
                            CallalorZfm = dr["CallalorZfm"].ToString();
                            CallalorZflx = dr["CallalorZflx"].ToString();
                            
                            string cz = "";
                            // sb_zt2 collects the action links for one card and is appended at its
                            // end.
                            System.Text.StringBuilder sb_zt2=new System.Text.StringBuilder();
                            // Status 1 gets 支付订单, status 3 gets 收货确认, and all others get 查看订单.
                            // Each link opens the list branch for that order.
                            switch (AldaRaSub.AldaRaFun.AldaRaGetNum(zt3))
                            {
                                case 1:
                                    sb_zt2.Append("<a class='a' href='" + Hegr.AdminHref + "&CallalorDdzt=" + zt3 + "&CallalorType=list&CallalorDdh=" + CallalorDdh + "'>支付订单</a>");
                                    break;

                                case 3:
                                    sb_zt2.Append("<a class='a' href='" + Hegr.AdminHref + "&CallalorDdzt=" + zt3 + "&CallalorType=list&CallalorDdh=" + CallalorDdh + "'>收货确认</a>");
                                    break;
                                case 4:
                                default:
                                    sb_zt2.Append("<a class='a' href='" + Hegr.AdminHref + "&CallalorDdzt=" + zt3 + "&CallalorType=list&CallalorDdh=" + CallalorDdh + "'>查看订单</a>");
                                    break;
                            }
                            // The paid flag sets the colour: y is green, f is blue and anything
                            // else red. The label comes from HdhDdglIsFk by flag.
                            switch (CallalorIsFk)
                            {
                                case "y":
                                    cz = "<span style='color:#00983E;'>" + TalraRa.HdhPublic.HdhDictionary.HdhDdglIsFk[CallalorIsFk] + "</span>";
                                    break;
                                case "f":
                                    cz = "<span style='color:#00f;'>"  + TalraRa.HdhPublic.HdhDictionary.HdhDdglIsFk[CallalorIsFk] + "</span>";
                                    break;
                                default:
                                    cz = "<span style='color:#f00;'>" + TalraRa.HdhPublic.HdhDictionary.HdhDdglIsFk[CallalorIsFk] + "</span>";
                                    break;
                            }
                            // Cancel is offered for every unpaid order whatever its status, while
                            // the desktop list also requires a status below 2.
                            if (CallalorIsFk != "y")
                            {
                                sb_zt2.Append(" <a class='a' href='" + Hegr.AdminHref + "&CallalorType=qxdd&CallalorCp=" + CallalorDdh + "' onclick=\"checkclick('确认取消此订单？');\">取消</a>");
                            }
                            // Each order is a ddlb card. Its header links to the detail view,
                            // followed by the total at two decimals, the payment name and the paid
                            // label.
                            sb.Append("" +
                            "\r\n<span class='ddlb'>"+
                            "\r\n<a class='ddzt' href=\"" + Hegr.AdminHref + "&CallalorDdzt=" + zt3 + "&CallalorType=list&CallalorDdh=" + CallalorDdh + "\">"+
                             "\r\n <span class='l'>订单号：" + CallalorDdh + "</span>"+
                             "\r\n <span class='r'>" + System.Enum.GetName(typeof(TalraRa.BeltedorEnum.BeltedorMainEnum.BeltedorDdzt), AldaRaSub.AldaRaFun.AldaRaGetNum(zt3)) + "</span>"+
                            "\r\n</a>"+
                            "\r\n <span class='ddcp'>"+
                             "\r\n <span class='l'>总金额：" + AldaRaSub.AldaRaFun.AldaRaKeepNumeric(CallalorDdje, 2) + "元</span>"+
                             "\r\n <span class='r'>支付方式："+CallalorZfm+"</span>"+
                            "\r\n</span>"+
                            "\r\n <span class='ddcp'>"+
                                "\r\n<span class='l'>"+cz);
                            // The pipe-wrapped list matches whole types only: hdfk matches, but an
                            // empty type gives || and is not found. The link posts the order
                            // number with Lx wyzfdd to hdhcount.aspx.
                            if ("|hdfk|xjyf|".Contains("|" + CallalorZflx + "|") && CallalorIsFk.Equals("n") && !zt3.Equals(1))
                            {
                                string postdata="{CallalorDdh:'"+CallalorDdh+"',Lx:'wyzfdd'}";
                                sb.Append("<br><a onclick=\"hdhcmspayisokPost('确定您已经完成订单号["+CallalorDdh+"]金额"+CallalorDdje+"元的支付？','"+Gh.GhCallalorBeltedor.CallalorSsMl+"hdhcount.aspx',"+postdata+")\" > 我已完成付款</a>");
                            }
                            // The card ends with the order date, a delete link to scsp that keeps
                            // the status filter through wherestring, and the action links from
                            // sb_zt2.
                            sb.Append("</span>"+
                             "\r\n <span class='r'>" + CallalorXdsj + "</span>"+
                            "\r\n</span>"+
                            "\r\n <span class='ddcp'>"+
                             
                             "\r\n <a class='a' href='" + wherestring + "&CallalorType=scsp&CallalorCp=" + CallalorDdh + "' onclick=\"checkclick('确认此操作？');\">删除</a>"+
                             "\r\n "+sb_zt2+
                            "\r\n</span>"+
                            "\r\n</span>"+
                            "\r\n");
                        }
                    }
                    // The pager gets the total count, the page size, the current page and the link
                    // that keeps the status filter.
                    sb.Append(TalraRa.BeltedorModel.BeltedorGetFun.FunGetPage(Gh, rowCount, sizePage, PageNow, wherestring));
                    #endregion
                break;
            }
            return sb.ToString();
        }
    }
}
