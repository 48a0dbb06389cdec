<%@ WebHandler Language="C#" CodeBehind="AttachmentsDownload.ashx.cs" Class="TaldaNex.handlers.AttachmentsDownload" %>
