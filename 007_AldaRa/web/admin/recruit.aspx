<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="Admin_recruit" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=HdhListStr%></asp:Content>
