<%@ Page Language="C#" Inherits="wapRefund" %>
