<%@ WebService Language="C#" Class="AldaRa.webservice.adminsignorder" %>
