<%@ Page Language="C#" Inherits="refundQuery" %>
