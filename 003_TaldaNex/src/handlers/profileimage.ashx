<%@ WebHandler Language="C#" CodeBehind="profileimage.ashx.cs" Class="TaldaNex.handlers.profileimage" %>
