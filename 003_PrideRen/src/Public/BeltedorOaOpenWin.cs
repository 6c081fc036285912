/*
 * Renders the pick-list windows OA pages use to choose a customer, contract, signed order, service
 * case, employee, sample or product. Each public method supplies a query, the columns pushed to
 * the page (Values), the headers and displayed columns, a field map, and an optional reset list
 * and customer filter field. It hands all of these to BeltedorOaOpenWinChoice. That method writes
 * one hidden div whose table rows carry their values as JSON, plus a script block that opens,
 * filters and picks in the browser.
 */
using System.Data;
using System.Text;
using System.Web;
using FennoNor;
using Newtonsoft.Json;
using TalraRa;
using TalraRa.BeltedorEnum;
using TalraRa.PrivaNix;

namespace PrideRen.Public
{
    /// <summary>
    /// 办公选择窗口：客户、合同、签单、售后、员工、样品、产品。
    /// Each window is a hidden layer that the OA pages open with BeltedorOpenOrClose('id'). A click on a row copies the
    /// row's values, in the order of the window's columns, into the page fields of the map "field,html|field,value"
    /// (a beltedor… field also fills its hdh… twin), then applies the reset list "text,field,html|…" the same way the
    /// pages' beltedorChoice does, and closes the window.
    /// </summary>
    public static class BeltedorOaOpenWin
    {
        /// <summary>选择客户：客户名称、客户编号</summary>
        public static string BeltedorOaOpenWinChoiceCustomer(GetBeltedor Gh, string ResetMap = "")
        {
            // Only formal customers are listed. KhidFilter is the customer's own id, and no
            // KhidField is passed, so this list is never narrowed by customer.
            string sql = "select CallalorKhid,CallalorKhmc,CallalorLxr,CallalorSjh,CallalorKhid as KhidFilter from " + AllVar.SjkQz() + "CallalorKhxx where CallalorKhlx=" + (int)BeltedorOaEnum.BeltedorKhlx.正式客户 + " order by CallalorKhid desc";
            // Map entries take Values in order: the name goes to beltedorKhmc as HTML, and the id
            // goes to beltedorKhid as a value.
            return BeltedorOaOpenWinChoice("hdhchoicekh", "请选择客户：", "beltedorKhmc,html|beltedorKhid,value", ResetMap, "", sql, new[] { "CallalorKhmc", "CallalorKhid" }, new[] { "客户名称", "联系人", "手机" }, new[] { "CallalorKhmc", "CallalorLxr", "CallalorSjh" });
        }

        /// <summary>选择合同：合同名称、合同编号；KhidField 给出时只列该客户的合同</summary>
        public static string BeltedorOaOpenWinChoiceContract(GetBeltedor Gh, string FieldMap, string WinId, string KhidField = "", string ResetMap = "")
        {
            // KhidFilter holds each contract's customer id, so the window can show only contracts
            // of the customer in KhidField.
            string sql = "select CallalorHtid,CallalorHtmc,CallalorHtbh,CallalorKhmc,CallalorKhid as KhidFilter from " + AllVar.SjkQz() + "CallalorKhht order by CallalorHtid desc";
            return BeltedorOaOpenWinChoice(WinId, "请选择合同：", FieldMap, ResetMap, KhidField, sql, new[] { "CallalorHtmc", "CallalorHtid" }, new[] { "合同名称", "合同编号", "客户" }, new[] { "CallalorHtmc", "CallalorHtbh", "CallalorKhmc" });
        }

        /// <summary>选择签单：签单项目、签单编号</summary>
        public static string BeltedorOaOpenWinChoiceSignorder(GetBeltedor Gh, string FieldMap, string KhidField)
        {
            string sql = "select CallalorQdid,CallalorQdxm,CallalorJdrq,CallalorKhid as KhidFilter from " + AllVar.SjkQz() + "CallalorKhqd order by CallalorQdid desc";
            // An empty FieldMap falls back to the default map for the title and id fields.
            return BeltedorOaOpenWinChoice("hdhchoiceqd", "请选择签单：", BeltedorOaOpenWinFieldMap(FieldMap, "beltedorQdxm,html|beltedorQdid,value"), "", KhidField, sql, new[] { "CallalorQdxm", "CallalorQdid" }, new[] { "签单项目", "签单日期" }, new[] { "CallalorQdxm", "CallalorJdrq" });
        }

        /// <summary>选择售后：售后问题、售后编号</summary>
        public static string BeltedorOaOpenWinChoiceService(GetBeltedor Gh, string FieldMap, string KhidField)
        {
            string sql = "select CallalorShid,CallalorFgwt,CallalorFgsj,CallalorKhid as KhidFilter from " + AllVar.SjkQz() + "CallalorKhsh order by CallalorShid desc";
            return BeltedorOaOpenWinChoice("hdhchoicesh", "请选择售后：", BeltedorOaOpenWinFieldMap(FieldMap, "beltedorShxm,html|beltedorShid,value"), "", KhidField, sql, new[] { "CallalorFgwt", "CallalorShid" }, new[] { "售后问题", "反馈时间" }, new[] { "CallalorFgwt", "CallalorFgsj" });
        }

        /// <summary>选择跟进业务员：管理员账号、姓名</summary>
        public static string BeltedorOaOpenWinChoiceFollowUser(GetBeltedor Gh, string FieldMap, string Title)
        {
            // The same employee window under the fixed id hdhchoicegjr.
            return BeltedorOaOpenWinChoiceEmployee(Gh, "hdhchoicegjr", FieldMap, Title);
        }

        /// <summary>选择员工：管理员账号、姓名</summary>
        public static string BeltedorOaOpenWinChoiceEmployee(GetBeltedor Gh, string WinId, string FieldMap, string Title)
        {
            // KhidFilter is a constant 0 because employees belong to no customer.
            string sql = "select admin,admin_xm,Lxdh,0 as KhidFilter from " + AllVar.SjkQz() + "CallalorGlcy order by id";
            // Values push the account first and the name second, while the displayed columns put
            // the name first.
            return BeltedorOaOpenWinChoice(WinId, Title, FieldMap, "", "", sql, new[] { "admin", "admin_xm" }, new[] { "姓名", "账号", "电话" }, new[] { "admin_xm", "admin", "Lxdh" });
        }

        /// <summary>选择样品：样品名称、样品编号；Condition 为附加的 where 条件（不含 where）</summary>
        public static string BeltedorOaOpenWinChoiceSample(GetBeltedor Gh, string FieldMap, string WinId, string Condition)
        {
            // Condition is appended verbatim after where; a blank one lists every sample.
            string sql = "select CallalorYpid,CallalorYpmc,CallalorWybh,0 as KhidFilter from " + AllVar.SjkQz() + "CallalorYpdasj" + (Condition.Trim().Length > 0 ? " where " + Condition : "") + " order by CallalorYpid desc";
            return BeltedorOaOpenWinChoice(WinId, "请选择样品：", FieldMap, "", "", sql, new[] { "CallalorYpmc", "CallalorYpid" }, new[] { "样品名称", "唯一编号" }, new[] { "CallalorYpmc", "CallalorWybh" });
        }

        /// <summary>选择产品：名称、型号、规格、单位、售价、产品编号，明细类型置为产品档案</summary>
        public static string BeltedorOaOpenWinChoiceGoods(GetBeltedor Gh, string FieldMap)
        {
            string sql = "select CallalorCpid,CallalorCpmc,CallalorCpxh,CallalorCpgg,CallalorCpdw,CallalorXsjg,0 as KhidFilter from " + AllVar.SjkQz() + "CallalorCpdasj order by CallalorCpid desc";
            // The reset list sets beltedorMxlx to the product archive number from BeltedorQdmxlx.
            // The six Values fill the map's entries in order, so with the default map the product
            // id lands in beltedorSsid.
            return BeltedorOaOpenWinChoice("hdhchoicecp", "请选择产品：", BeltedorOaOpenWinFieldMap(FieldMap, "beltedorMxmc,value|beltedorMxxh,value|beltedorMxgg,value|beltedorMxdw,value|beltedorMxdj,value|beltedorSsid,value"), (int)BeltedorOaEnum.BeltedorQdmxlx.产品档案 + ",beltedorMxlx,value", "", sql,
                new[] { "CallalorCpmc", "CallalorCpxh", "CallalorCpgg", "CallalorCpdw", "CallalorXsjg", "CallalorCpid" }, new[] { "产品名称", "型号", "规格", "单位", "售价" }, new[] { "CallalorCpmc", "CallalorCpxh", "CallalorCpgg", "CallalorCpdw", "CallalorXsjg" });
        }

        private static string BeltedorOaOpenWinFieldMap(string FieldMap, string Default)
        {
            // A blank or whitespace-only map uses the default; any other map is used exactly as
            // given.
            return FieldMap.Trim().Length > 0 ? FieldMap : Default;
        }

        private static string CallalorHtmlAttr(string Value)
        {
            return HttpUtility.HtmlAttributeEncode(Value ?? "");
        }

        private static string BeltedorOaOpenWinChoice(string WinId, string Title, string FieldMap, string ResetMap, string KhidField, string Sql, string[] Values, string[] Heads, string[] Shows)
        {
            StringBuilder sb = new StringBuilder();
            // Stays hidden until BeltedorOpenOrClose is called with this same id.
            sb.Append("<div id='" + CallalorHtmlAttr(WinId) + "' class='hdhoaopenwin' style='display:none;position:fixed;left:5%;top:5%;width:90%;height:85%;overflow:auto;z-index:9999;background:#fff;border:1px solid #ccc;padding:10px;'>");
            sb.Append("<div>" + HttpUtility.HtmlEncode(Title) + " <input class='layui-input' style='display:inline-block;width:200px;' placeholder='输入关键字筛选' onkeyup='beltedorOaFilter(this)' /> <input type='button' class='layui-btn layui-btn-danger' value='关闭' onclick=\"BeltedorOpenOrClose('" + CallalorHtmlAttr(WinId) + "')\" /></div>");
            // The map, reset list and customer field travel as data attributes, so the script
            // reads them at click time.
            sb.Append("<table class='layui-table' data-map='" + CallalorHtmlAttr(FieldMap) + "' data-reset='" + CallalorHtmlAttr(ResetMap) + "' data-khfield='" + CallalorHtmlAttr(KhidField) + "'><tr>");
            foreach (string head in Heads) { sb.Append("<th>" + HttpUtility.HtmlEncode(head) + "</th>"); }
            sb.Append("</tr>");
            using (DataTable dt = AldaRaData.GetDataTable(Sql))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Values are collected in the order given, which is the order in which the
                    // map's entries are filled.
                    string[] rowValues = new string[Values.Length];
                    for (int i = 0; i < Values.Length; i++) { rowValues[i] = dr[Values[i]].ToString(); }
                    // data-v holds the JSON array of those values; data-kh holds KhidFilter for
                    // the customer filter.
                    sb.Append("<tr style='cursor:pointer' onclick='beltedorOaPick(this)' data-v='" + CallalorHtmlAttr(JsonConvert.SerializeObject(rowValues)) + "' data-kh='" + CallalorHtmlAttr(dr["KhidFilter"].ToString()) + "'>");
                    foreach (string show in Shows) { sb.Append("<td>" + HttpUtility.HtmlEncode(dr[show].ToString()) + "</td>"); }
                    sb.Append("</tr>");
                }
            }
            sb.Append("</table></div>");
            // The beltedorOaPick guard defines the functions once per page, even when several
            // windows are rendered. BeltedorOpenOrClose, HdhOpenOrClose and beltedorChoice keep
            // any versions the page already has. beltedorOaField also selects the hdh twin, so
            // beltedorKhid matches #beltedorKhid and #hdhKhid. Opening filters rows by the
            // customer field only when its value parses above 0. Picking sets map entry i to value
            // i, skips entries beyond the values, applies the reset list and hides the window. The
            // keyword filter is a case-sensitive substring test on row text.
            sb.Append(@"<script>
if(!window.beltedorOaPick){
 window.beltedorOaField=function(id){return $('#'+id+(id.indexOf('beltedor')==0?',#hdh'+id.substring(8):''));};
 window.beltedorOaSet=function(f,attr,v){if(attr=='html'){f.html(v);}else{f.val(v);}};
 window.BeltedorOpenOrClose=window.BeltedorOpenOrClose||function(id){var w=$('#'+id);if(w.is(':visible')){w.hide();return;}var t=w.find('table'),k=t.data('khfield'),kv=k?beltedorOaField(String(k)).val():'';w.find('tr[data-v]').each(function(){$(this).toggle(!(parseInt(kv)>0)||String($(this).data('kh'))==String(kv));});w.show();};
 window.HdhOpenOrClose=window.HdhOpenOrClose||window.BeltedorOpenOrClose;
 window.beltedorChoice=window.beltedorChoice||function(spec){$.each(String(spec||'').split('|'),function(i,s){var p=s.split(',');if(p.length>2){beltedorOaSet(beltedorOaField(p[1]),p[2],p[0]);}});};
 window.beltedorOaFilter=function(inp){var w=$(inp).val();$(inp).closest('.hdhoaopenwin').find('tr[data-v]').each(function(){$(this).toggle($(this).text().indexOf(w)>=0);});};
 window.beltedorOaPick=function(tr){var t=$(tr).closest('table'),v=$(tr).data('v');$.each(String(t.data('map')||'').split('|'),function(i,s){var p=s.split(',');if(p.length>1&&i<v.length){beltedorOaSet(beltedorOaField(p[0]),p[1],v[i]);}});beltedorChoice(t.data('reset'));$(tr).closest('.hdhoaopenwin').hide();};
}
</script>");
            return sb.ToString();
        }
    }
}
