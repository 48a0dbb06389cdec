<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MinWebWUCCompanyProfile.ascx.cs" Inherits="MiniWebSites.UserControls.MinWebWUCCompanyProfile" %>
<h2>About us</h2>
<div id="divIntroduction" runat="server"></div>
