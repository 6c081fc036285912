<%@ Page Language="C#" Inherits="connect" %><%=HdhListStr%>
