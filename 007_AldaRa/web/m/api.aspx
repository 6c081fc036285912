<%@ Page Language="C#" Inherits="m_api" %>
