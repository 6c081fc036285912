<%@ WebService Language="C#" Class="AldaRa.webservice.getcontent" %>
