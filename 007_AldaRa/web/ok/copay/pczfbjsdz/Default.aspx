<%@ Page Language="C#" Inherits="Pczfbjszf_Default" %>
<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>支付宝</title></head>
<body><form id="FormAlipay" runat="server"><asp:Button ID="BtnAlipayOne" runat="server" Text="确认付款" OnClick="BtnAlipayOne_Click" /></form></body></html>
