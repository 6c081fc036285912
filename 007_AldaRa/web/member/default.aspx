<%@ Page Language="C#" Inherits="member_Default" %><%=HdhListStr%>
