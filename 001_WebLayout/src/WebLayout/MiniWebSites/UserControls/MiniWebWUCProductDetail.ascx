<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MiniWebWUCProductDetail.ascx.cs" Inherits="WebLayout.MiniWebSites.UserControls.MiniWebWUCProductDetail" %>
<h2 id="divProductTitle" runat="server"></h2>
<div id="divZoomBox" runat="server"></div>
<div id="divProductDescription" runat="server"></div>
