<%@ Page Language="C#" Inherits="m_search" %><%=HdhListStr%>
