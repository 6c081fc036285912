<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="Admin_form" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=HdhListStr%></asp:Content>
