<%@ Page Language="C#" Inherits="return_url_aab" %>
