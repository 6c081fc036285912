<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="Admin_product" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=HdhListStr%></asp:Content>
