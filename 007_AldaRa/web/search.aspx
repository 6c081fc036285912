<%@ Page Language="C#" Inherits="Search" %><%=BeltedorListStr%>
