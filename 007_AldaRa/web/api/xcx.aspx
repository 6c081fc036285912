<%@ Page Language="C#" Inherits="AldaRa.api.xcx" %>
