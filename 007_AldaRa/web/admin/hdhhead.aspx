<%@ Page Language="C#" Inherits="Admin_Hdhhead" %>
