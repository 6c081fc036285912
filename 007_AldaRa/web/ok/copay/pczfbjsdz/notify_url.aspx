<%@ Page Language="C#" Inherits="notify_urlPczfbjsdz" %>
