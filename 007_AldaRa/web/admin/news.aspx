<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="Admin_news" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=BeltedorListStr%></asp:Content>
