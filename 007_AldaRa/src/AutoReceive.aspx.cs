/*
 * Handles the payment gateway's server-to-server notice. It rebuilds an upper-case MD5 over v_oid,
 * v_pstatus, v_amount and v_moneytype followed by the stored key, and compares it with v_md5str. A
 * mismatch gets "error". Otherwise, for status "20", a matching unpaid order is marked paid and
 * its follow-up update runs, and the reply is "ok".
 */
using System;
using System.Data;
using System.Globalization;
using System.Web.Security;
using FennoNor;
using TalraRa;

//网银在线服务器异步通知页面(Send.aspx 的 remark2 "[url:=…AutoReceive.aspx]")，应答 ok 或 error

public partial class AutoReceive : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string key = AldaRaData.GetFieldValue("select CallalorAqm from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx=@p0", "CallalorAqm", "pcwyzx");
        string v_oid = Request["v_oid"] ?? "";
        string v_pstatus = Request["v_pstatus"] ?? "";
        string v_amount = Request["v_amount"] ?? "";
        string v_moneytype = Request["v_moneytype"] ?? "";

        //校验签名
        string md5str = FormsAuthentication.HashPasswordForStoringInConfigFile(v_oid + v_pstatus + v_amount + v_moneytype + key, "md5").ToUpper();
        // An empty key always answers "error", so no notice can pass while the key read above is
        // blank.
        if (key == "" || md5str != Request["v_md5str"])
        {
            Response.Write("error");
            return;
        }
        //20表示支付成功；支付金额须与订单金额一致，已付款的订单不再处理
        if (v_pstatus == "20")
        {
            string ddgl = AllVar.SjkQz() + "CallalorDdgl";
            using (DataTable dt = AldaRaData.GetDataTable("select CallalorSsbk,CallalorUid,CallalorDdje from " + ddgl + " Where CallalorDdh=@p0", v_oid))
            {
                decimal paid, stored;
                // The && chain runs left to right, so the paid-flag update executes only after the
                // row exists and both amounts parse and are equal (e.g. "100.00" equals a stored
                // 100). Its CallalorIsFk<>'y' condition makes a repeated notice update 0 rows, so
                // the switch below runs at most once per order.
                if (dt.Rows.Count > 0 && decimal.TryParse(v_amount, NumberStyles.Number, CultureInfo.InvariantCulture, out paid)
                    && decimal.TryParse(dt.Rows[0]["CallalorDdje"].ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out stored) && paid == stored
                    && AldaRaData.ExecuteCmd("update " + ddgl + " Set CallalorIsFk='y',CallalorFkSj=@p0,CallalorPcSj='p',CallalorZfjyh='pcwyzx' Where CallalorDdh=@p1 And CallalorIsFk<>'y'", DateTime.Now.ToString(), v_oid) > 0)
                {
                    switch (dt.Rows[0]["CallalorSsbk"].ToString())
                    {
                        case "zxcz":
                            AldaRaData.ExecuteCmd("update " + AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+@p0 where CallalorId=@p1", dt.Rows[0]["CallalorDdje"], dt.Rows[0]["CallalorUid"]);
                            break;
                        case "zxzk":
                            AldaRaData.ExecuteCmd("update " + ddgl + " Set CallalorDdzt=5 Where CallalorDdh=@p0", v_oid);
                            break;
                    }
                }
            }
        }
        // Also sent when the status isn't "20" or the order check fails; only a bad signature gets
        // "error".
        Response.Write("ok");
    }
}
