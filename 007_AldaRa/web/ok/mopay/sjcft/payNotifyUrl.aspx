<%@ Page Language="C#" Inherits="payNotifyUrlSjcft" %>
