<%@ WebService Language="C#" Class="AldaRa.webservice.hdhcommondata" %>
