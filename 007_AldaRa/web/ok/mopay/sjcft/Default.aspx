<%@ Page Language="C#" Inherits="Sjcft_Default" %>
