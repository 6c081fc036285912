<%@ WebService Language="C#" Class="AldaRa.webservice.adminservice" %>
