<%@ Page Language="C#" Inherits="WapDownloadBill" %>
