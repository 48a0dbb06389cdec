<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="404.aspx.cs" Inherits="Testing._404" %>
<form id="form1" runat="server"></form>
