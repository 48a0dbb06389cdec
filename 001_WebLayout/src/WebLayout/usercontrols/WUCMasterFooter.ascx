<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCMasterFooter.aspx.cs" Inherits="WebLayout.usercontrols.WUCMasterFooter" %>
<div id="footer">
    <div id="divMarqueeText" runat="server"></div>
    <a href="/siteinfo/aboutus.aspx">About us</a> | <a href="/siteinfo/disclaimer.aspx">Disclaimer</a> |
    <a href="/siteinfo/termsandconditions.aspx">Terms and conditions</a> | <a href="/contactus.aspx">Contact us</a>
</div>
