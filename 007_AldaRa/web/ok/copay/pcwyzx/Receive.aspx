<%@ Page Language="C#" Inherits="Receive" %><%=status_msg%>
