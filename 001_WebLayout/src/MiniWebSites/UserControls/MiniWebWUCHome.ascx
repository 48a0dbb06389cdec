<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MiniWebWUCHome.ascx.cs" Inherits="MiniWebSites.UserControls.MiniWebWUCHome" %>
<h2 id="divPageTitle" runat="server"></h2>
<div id="divIntroduction" runat="server"></div>
