<%@ WebHandler Language="C#" CodeBehind="follow.ashx.cs" Class="TaldaNex.handlers.follow" %>
