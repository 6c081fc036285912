<%@ Page Language="C#" Inherits="_Default" %><%=HdhListStr%>
