<%@ WebService Language="C#" Class="AldaRa.webservice.adminsignbill" %>
