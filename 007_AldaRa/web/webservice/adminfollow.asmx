<%@ WebService Language="C#" Class="AldaRa.webservice.adminfollow" %>
