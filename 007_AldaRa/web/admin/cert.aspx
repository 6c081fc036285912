<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="Admin_cert" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=HdhListStr%></asp:Content>
