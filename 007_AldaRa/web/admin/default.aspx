<%@ Page Language="C#" Inherits="admin_Default" %>
