<%@ WebHandler Language="C#" CodeBehind="ImageHandler.ashx.cs" Class="WebLayout.ImageHandler" %>
