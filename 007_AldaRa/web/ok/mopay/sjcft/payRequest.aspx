<%@ Page Language="C#" Inherits="payRequest" %>
