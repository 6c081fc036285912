<%@ Page Language="C#" Inherits="ok_copay_pczfbjsdz_payRequest" %>
