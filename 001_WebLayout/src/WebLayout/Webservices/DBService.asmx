<%@ WebService Language="C#" CodeBehind="DBService.asmx.cs" Class="WebLayout.Webservices.DBService" %>
