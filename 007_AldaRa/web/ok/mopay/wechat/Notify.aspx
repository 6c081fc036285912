<%@ Page Language="C#" Inherits="NotifyAbc" %>
