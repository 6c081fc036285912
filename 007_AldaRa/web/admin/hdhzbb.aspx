<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="AldaRa.Admin.hdhzbb" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=BeltedorListStr%></asp:Content>
