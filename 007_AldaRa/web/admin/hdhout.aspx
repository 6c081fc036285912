<%@ Page Language="C#" Inherits="AldaRa.Admin.hdhshare" %>
