<%@ WebHandler Language="C#" CodeBehind="courseattachment_zipdownload.ashx.cs" Class="TaldaNex.handlers.courseattachment_zipdownload" %>
