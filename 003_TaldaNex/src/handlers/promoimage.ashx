<%@ WebHandler Language="C#" CodeBehind="promoimage.ashx.cs" Class="TaldaNex.handlers.promoimage" %>
