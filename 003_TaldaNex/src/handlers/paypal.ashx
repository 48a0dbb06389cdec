<%@ WebHandler Language="C#" CodeBehind="paypal.ashx.cs" Class="TaldaNex.handlers.paypal" %>
