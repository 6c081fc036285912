<%@ Page Language="C#" Inherits="hdhcount" %>
