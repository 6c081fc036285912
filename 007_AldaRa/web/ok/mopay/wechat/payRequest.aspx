<%@ Page Language="C#" Inherits="ok_mopay_wechat_payRequest" %>
<%@ Import Namespace="CallalorWxPay" %>
<%=CallalorString%>
<script type="text/javascript">
function SavePay() {
    WeixinJSBridge.invoke("getBrandWCPayRequest", {
        "appId": "<%=PayConfig.AppId%>", "timeStamp": "<%=TimeStamp%>", "nonceStr": "<%=NonceStr%>",
        "package": "<%=Package%>", "signType": "MD5", "paySign": "<%=PaySign%>"
    }, function (res) {
        if (res.err_msg == "get_brand_wcpay_request:ok") {
            location.href = "../../../member/?Dhy=m&CallalorKenbest=ddgl&CallalorType=list&CallalorDdh=<%=HttpUtility.UrlEncode(CallalorDdh)%>";
        } else {
            alert(res.err_msg);
        }
    });
}
</script>
