<%@ WebHandler Language="C#" CodeBehind="search.ashx.cs" Class="WebLayout.Handlers.search" %>
