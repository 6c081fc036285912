<%@ Page Language="C#" Inherits="yzm" %>
