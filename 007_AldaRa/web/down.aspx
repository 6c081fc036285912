<%@ Page Language="C#" Inherits="down" %>
