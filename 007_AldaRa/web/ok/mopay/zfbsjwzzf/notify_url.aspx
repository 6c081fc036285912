<%@ Page Language="C#" Inherits="notify_url_aab" %>
