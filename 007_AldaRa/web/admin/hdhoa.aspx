<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="AldaRa.Admin.hdhoa" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=HdhListStr%></asp:Content>
