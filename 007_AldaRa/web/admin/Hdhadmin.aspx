<%@ Page Language="C#" MasterPageFile="~/admin/MasterPage.master" Inherits="Admin_Hdhadmin" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=HdhListStr%></asp:Content>
