<%@ Page Language="C#" Inherits="m_Default" %><%=HdhListStr%>
