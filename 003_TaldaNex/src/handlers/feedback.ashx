<%@ WebHandler Language="C#" CodeBehind="feedback.ashx.cs" Class="TaldaNex.handlers.feedback" %>
