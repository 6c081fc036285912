<%@ WebService Language="C#" Class="AldaRa.webservice.adminsample" %>
