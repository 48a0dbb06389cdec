<%@ WebHandler Language="C#" CodeBehind="messages.ashx.cs" Class="TaldaNex.handlers.messages" %>
