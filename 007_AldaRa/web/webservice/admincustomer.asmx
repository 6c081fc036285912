<%@ WebService Language="C#" Class="AldaRa.webservice.admincustomer" %>
