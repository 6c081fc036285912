<%@ Page Language="C#" Inherits="Admin_Auditing" %>
