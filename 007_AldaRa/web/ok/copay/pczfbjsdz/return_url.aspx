<%@ Page Language="C#" Inherits="return_urlPczfbjsdz" %>
