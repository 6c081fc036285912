<%@ Page Language="C#" Inherits="AutoReceive" %>
