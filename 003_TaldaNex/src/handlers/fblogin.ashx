<%@ WebHandler Language="C#" CodeBehind="fblogin.ashx.cs" Class="TaldaNex.handlers.fblogin" %>
