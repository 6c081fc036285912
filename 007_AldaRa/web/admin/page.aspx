<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="Admin_page" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=BeltedorListStr%></asp:Content>
