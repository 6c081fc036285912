<%@ Page Language="C#" Inherits="payCallbackUrl" %>
