<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="Adminproduct" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=BeltedorListStr%></asp:Content>
