<%@ WebService Language="C#" Class="AldaRa.webservice.getcrmdata" %>
