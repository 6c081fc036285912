<%@ Page Language="C#" Inherits="Admin_hdhmenu" %><%=HdhListStr%>
