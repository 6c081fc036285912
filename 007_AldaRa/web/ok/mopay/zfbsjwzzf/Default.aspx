<%@ Page Language="C#" Inherits="ok_Default" %>
<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>支付宝</title></head>
<body><form id="FormAlipay" runat="server"><asp:Button ID="BtnAlipay" runat="server" Text="确认付款" OnClick="BtnAlipay_Click" /></form></body></html>
