<%@ WebService Language="C#" Class="AldaRa.webservice.admincontract" %>
