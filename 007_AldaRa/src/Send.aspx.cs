/*
 * Prepares the fields of an online-banking (pcwyzx) payment form for an existing order. The
 * order's stored amount, address id and member id are read by order number. The merchant id and
 * key come from the enabled pcwyzx settings row, and an upper-case MD5 signature is made over
 * amount, currency, order id, merchant id, return URL and key. Receiver and orderer details come
 * from the address and member tables, with request values used when no row is found, and
 * everything is left in protected fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FennoNor;
using AldaRaSub;
using TalraRa;
using AldaRa.AppCode;

//网银在线支付请求

public partial class Send : System.Web.UI.Page
{
    /// <summary>
    /// These fields are protected, so the page's markup can read them after Page_Load has filled
    /// them.
    /// </summary>
    protected string v_amount;
    protected string v_moneytype;
    protected string v_md5info;
    protected string v_mid;
    protected string key;
    protected string v_url;
    protected string v_oid;
    protected string v_rcvname;
    protected string v_rcvaddr;
    protected string v_rcvtel;
    protected string v_rcvpost;
    protected string v_rcvemail;
    protected string v_rcvmobile;
    protected string v_ordername;
    protected string v_orderaddr;
    protected string v_ordertel;
    protected string v_orderpost;
    protected string v_orderemail;
    protected string v_ordermobile;
    protected string pmode_id;
    protected string remark1;
    protected string remark2;

    protected void Page_Load(object sender, EventArgs e)
    {
        BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();

        #region 订单参数
        string order_no = AldaRaFun.AldaRaRequest("order_no");
        string product_name = AldaRaFun.AldaRaRequest("product_name");
        AldaRaFun.AldaRaRequest("order_price");
        AldaRaFun.AldaRaRequest("remarkexplain");
        #endregion

        // Runs before the order and settings queries below.
        BeltedorToLabel.SetDefDir();

        #region  判断订单数据
        // The order number is quote-escaped; when no order matches, FunHistoryBack is called with
        // the message 异常订单.
        string sql = "Select Count(CallalorDdje) from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlText(order_no) + "'";
        if (AldaRaData.CountCmd(sql) == 0)
            AldaRaFun.FunHistoryBack("异常订单");
        sql = "Select CallalorDdje,CallalorShdz,CallalorUid from " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + SqlText(order_no) + "'";
        string order_price = AldaRaData.GetFieldValue(sql, "CallalorDdje");
        string shdz = AldaRaData.GetFieldValue(sql, "CallalorShdz");
        string uid = AldaRaData.GetFieldValue(sql, "CallalorUid");
        #endregion

        #region 支付设置
        string pcwyzx = "pcwyzx";
        string merchantId = "";
        string merchantKey = "";
        sql = "select CallalorHzz,CallalorAqm,CallalorZfzh from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='" + pcwyzx + "'";
        DataTable dtSet = AldaRaData.GetDataTable(sql);
        try
        {
            if (dtSet.Rows.Count > 0)
            {
                // Column 0 (CallalorHzz) is taken as the merchant id and column 1 (CallalorAqm) as
                // the key; only the first matching row is used.
                merchantId = dtSet.Rows[0][0].ToString();
                merchantKey = dtSet.Rows[0][1].ToString();
            }
        }
        finally
        {
            if (dtSet != null)
            {
                ((IDisposable)dtSet).Dispose();
            }
        }
        // If either value is missing, FunHistoryBack is called with Error! before anything is
        // signed.
        if (string.IsNullOrEmpty(merchantId) || string.IsNullOrEmpty(merchantKey))
            AldaRaFun.FunHistoryBack("Error!");
        #endregion

        v_mid = merchantId;
        key = merchantKey;
        //支付完成后返回的页面
        v_url = AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/copay/pcwyzx/Receive.aspx";
        //服务器异步通知页面
        remark2 = "[url:=" + AldaRaFun.FunGetSesVal(AllVar.SysGetWebSiteJym) + AldaRaFun.FunGetSesVal(AllVar.SysDirSave) + "ok/copay/pcwyzx/AutoReceive.aspx]";

        v_oid = order_no;
        v_amount = order_price;
        v_moneytype = "CNY";

        //签名
        string text = v_amount + v_moneytype + v_oid + v_mid + v_url + key;
        // The order of the parts matters: amount, currency, order id, merchant id, return URL,
        // key, joined without separators. For example, 10.00, CNY, A1, M9, the URL and key K are
        // hashed as 10.00CNYA1M9 + URL + K.
        v_md5info = FormsAuthentication.HashPasswordForStoringInConfigFile(text, "md5").ToUpper();

        #region 收货人信息
        // shdz, the address id stored on the order, goes into the query as a bare number with no
        // quotes.
        sql = "select CallalorXm,CallalorLxdz,CallalorLxdh,CallalorYzbm,CallalorSjhm,CallalorQy,CallalorYn from " + AllVar.SjkQz() + "CallalorShdz Where CallalorId=" + shdz;
        DataTable dtRcv = AldaRaData.GetDataTable(sql);
        try
        {
            if (dtRcv.Rows.Count > 0)
            {
                v_rcvname = dtRcv.Rows[0][0].ToString();
                v_rcvaddr = dtRcv.Rows[0][1].ToString();
                v_rcvtel = dtRcv.Rows[0][2].ToString();
                v_rcvpost = dtRcv.Rows[0][3].ToString();
                v_rcvmobile = dtRcv.Rows[0][4].ToString();
                // This query selects no e-mail column, so the receiver e-mail always comes from
                // the request.
                v_rcvemail = AldaRaFun.AldaRaRequest("v_rcvemail");
            }
            else
            {
                v_rcvname = AldaRaFun.AldaRaRequest("v_rcvname");
                v_rcvaddr = AldaRaFun.AldaRaRequest("v_rcvaddr");
                v_rcvtel = AldaRaFun.AldaRaRequest("v_rcvtel");
                v_rcvpost = AldaRaFun.AldaRaRequest("v_rcvpost");
                v_rcvemail = AldaRaFun.AldaRaRequest("v_rcvemail");
                v_rcvmobile = AldaRaFun.AldaRaRequest("v_rcvmobile");
            }
        }
        finally
        {
            if (dtRcv != null)
            {
                ((IDisposable)dtRcv).Dispose();
            }
        }
        #endregion

        #region 订货人信息
        // uid from the order picks the member row; its six columns fill v_ordername through
        // v_ordermobile in select order.
        sql = "select CallalorXm,CallalorLxdz,CallalorDh,CallalorYzbm,CallalorDzyj,CallalorSj from " + AllVar.SjkQz() + "CallalorHysj Where CallalorId=" + uid;
        DataTable dtOrder = AldaRaData.GetDataTable(sql);
        try
        {
            if (dtOrder.Rows.Count > 0)
            {
                v_ordername = dtOrder.Rows[0][0].ToString();
                v_orderaddr = dtOrder.Rows[0][1].ToString();
                v_ordertel = dtOrder.Rows[0][2].ToString();
                v_orderpost = dtOrder.Rows[0][3].ToString();
                v_orderemail = dtOrder.Rows[0][4].ToString();
                v_ordermobile = dtOrder.Rows[0][5].ToString();
            }
            else
            {
                v_ordername = AldaRaFun.AldaRaRequest("v_ordername");
                v_orderaddr = AldaRaFun.AldaRaRequest("v_orderaddr");
                v_ordertel = AldaRaFun.AldaRaRequest("v_ordertel");
                v_orderpost = AldaRaFun.AldaRaRequest("v_orderpost");
                v_orderemail = AldaRaFun.AldaRaRequest("v_orderemail");
                v_ordermobile = AldaRaFun.AldaRaRequest("v_ordermobile");
            }
        }
        finally
        {
            if (dtOrder != null)
            {
                ((IDisposable)dtOrder).Dispose();
            }
        }
        #endregion

        // remark1 is passed through from the request unchanged.
        remark1 = AldaRaFun.AldaRaRequest("remark1");
    }

    //转义SQL字符串中的单引号
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
