<%@ Page Language="C#" MasterPageFile="~/admin/nologinmaster.master" Inherits="admin_login" %><asp:Content ContentPlaceHolderID="HdhMain" runat="server"><%=HdhListStr%></asp:Content>
