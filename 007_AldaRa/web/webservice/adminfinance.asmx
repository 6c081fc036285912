<%@ WebService Language="C#" Class="AldaRa.webservice.adminfinance" %>
