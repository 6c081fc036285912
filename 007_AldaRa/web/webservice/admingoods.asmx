<%@ WebService Language="C#" Class="AldaRa.webservice.admingoods" %>
