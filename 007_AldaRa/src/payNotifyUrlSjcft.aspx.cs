/*
 * Receives Tenpay's server notice for sjcft payments and records it. The key comes from the
 * enabled sjcft settings row, and ResponseHandler checks the signature. For pay_result 0, the
 * order is marked paid with channel flag s, once per transaction id, provided total_fee in fen
 * divided by 100 equals the stored amount. zxcz orders then credit the member's CallalorZhje, and
 * zxzk orders get status 5.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tenpay;
using AldaRa.AppCode;
using FennoNor;
using AldaRaSub;
using TalraRa;


public partial class payNotifyUrlSjcft : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        string pcwyzx = "sjcft";
        string weekSql = "";
        string ser07 = "";
        string deng = "";
        string key = "YOUR_TENPAY_KEY";
        BeltedorToLabel BeltedorToLabel = new BeltedorToLabel();
        BeltedorToLabel.SetDefDir();

        weekSql = "select CallalorHzz,CallalorAqm,CallalorZfzh from " + AllVar.SjkQz() + "CallalorZfsz Where CallalorYn='y' And CallalorZflx='" + pcwyzx + "'";
        System.Data.DataTable drrrr = AldaRaData.GetDataTable(weekSql);
        try
        {
            if (drrrr.Rows.Count > 0)
            {
                deng = drrrr.Rows[0][0].ToString();
                ser07 = drrrr.Rows[0][1].ToString();

            }
        }
        finally
        {
            if (drrrr != null)
            {
                ((IDisposable)drrrr).Dispose();
            }
        }

        // Column 1 (CallalorAqm) of the first sjcft row replaces the initial key before setKey is
        // called.
        key = ser07;

        //创建PayResponseHandler实例
        ResponseHandler resHandler = new ResponseHandler(this.Context);
        resHandler.setKey(key);

        //判断签名
        if (resHandler.isTenpaySign())
        {



            //返回参数：支付结果
            string pay_result = resHandler.getParameter("pay_result");

            //返回参数：商户订单号
            string tid = SqlText(resHandler.getParameter("sp_billno"));

            //返回参数：财付通交易号
            string transaction_id = SqlText(resHandler.getParameter("transaction_id"));

            //金额,以分为单位
            string total_fee = resHandler.getParameter("total_fee");

            // tid and transaction_id were quote-escaped above because both are spliced into every
            // statement below.
            string strSql = "";
            string dbw = "";
            //判断签名及结果
            if (pay_result == "0")
            {
                //返回处理成功的标识

                Response.Write("success");

                //处理数据库逻辑
                //注意交易单不要重复处理！
                //支付金额(分)须与订单金额一致
                string orderFee = AldaRaData.GetFieldValue("select CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + tid + "'", "CallalorDdje");
                // success has already been written at this point, so it is sent even when this
                // duplicate check or the amount check skips the update. A paid row with channel s
                // and this transaction id means the notice was handled before.
                strSql = "select Count(CallalorIsFk) From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + tid + "' and CallalorIsFk='y' And CallalorPcSj='s' And CallalorZfjyh='"+transaction_id+"'";
                // Divisor 100 turns fen into the stored unit: total_fee 1250 becomes 12.5, which
                // equals a stored 12.50; 1249 fails the check and nothing is written.
                if (AldaRaData.CountCmd(strSql) == 0 && AmountMatches(total_fee, orderFee, 100m))
                {
                    // Marks the order paid with the server-local time, channel s and the Tenpay
                    // transaction id.
                    strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorIsFk='y',CallalorFkSj='" + DateTime.Now + "',CallalorPcSj='s',CallalorZfjyh='"+transaction_id+"' Where CallalorDdh='" + tid + "'";
                    AldaRaData.ExecuteCmd(strSql);

                    strSql = "select CallalorSsbk,CallalorUid,CallalorDdje From " + AllVar.SjkQz() + "CallalorDdgl Where CallalorDdh='" + tid + "'";
                    dbw = AldaRaData.GetFieldValue(strSql, "CallalorSsbk");
                    switch (dbw)
                    {
                        case "zxcz":
                            {
                                string uid = AldaRaData.GetFieldValue(strSql, "CallalorUid");
                                string cent = AldaRaData.GetFieldValue(strSql, "CallalorDdje");
                                strSql = "update " + AllVar.SjkQz() + "CallalorHysj Set CallalorZhje=CallalorZhje+" + cent + " where CallalorId=" + uid;
                                // The credit statement is handed to HdhGetSub.DoCreateTxtFile
                                // under the name wj006.txt before it runs.
                                HdhGetSub.DoCreateTxtFile("wj006.txt", strSql);
                                AldaRaData.ExecuteCmd(strSql);
                                break;
                            }
                        case "zxzk":
                            {
                                // Sets status 5 on top of the paid fields already written.
                                strSql = "update " + AllVar.SjkQz() + "CallalorDdgl Set CallalorDdzt=5,CallalorIsFk='y',CallalorFkSj='" + System.DateTime.Now.ToString() + "',CallalorPcSj='s',CallalorZfjyh='"+transaction_id+"' Where CallalorDdh='" + tid + "'";
                                AldaRaData.ExecuteCmd(strSql);
                                break;
                            }
                    }
                }
            }
            else
            {
                //当做不成功处理
                Response.Write("fail");
            }
        }
        else
        {
            // A bad signature and a non-zero pay_result both answer fail.
            Response.Write("fail");
        }
    }

    //转义SQL字符串中的单引号
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    //比较支付金额与订单金额
    private static bool AmountMatches(string paid, string stored, decimal divisor)
    {
        decimal paidValue, storedValue;
        // Same rule as the Alipay notice page: the paid text is parsed with the invariant culture,
        // the stored amount with the server culture, and either parse failing gives false.
        return decimal.TryParse(paid, NumberStyles.Number, CultureInfo.InvariantCulture, out paidValue)
            && decimal.TryParse(stored, NumberStyles.Number, CultureInfo.CurrentCulture, out storedValue)
            && paidValue / divisor == storedValue;
    }
}
