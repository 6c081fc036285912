using Com.AlipayMob;

/* *
 * 功能：手机支付宝页面跳转同步通知页面
 */

/// <summary>
/// The PC return page for the mobile request: the return is checked with the mobile account that
/// signed the request, as notify_url_aab checks the notice, and leads to the mobile member centre.
/// </summary>
public partial class return_url_aab : return_urlPczfbjsdz
{
    protected override void SetAccount()
    {
        Com.Alipay.ConfigAliSet.Partner = AlipayConfig.Partner;
        Com.Alipay.ConfigAliSet.Key = AlipayConfig.Key;
    }

    protected override string MemberDhy => "Dhy=m&";
}
