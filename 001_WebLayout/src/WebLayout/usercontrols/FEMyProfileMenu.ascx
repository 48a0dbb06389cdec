<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="FEMyProfileMenu.ascx.cs" Inherits="WebLayout.usercontrols.FEMyProfileMenu" %>
<ul id="myprofilemenu">
    <li><a href="/my-personal-detail.html">Personal details</a></li>
    <li><a href="/usercompanydetail.aspx">Company details</a></li>
    <li><a href="/profiles.aspx">Profile</a></li>
    <li><a href="/product.aspx">Post a product</a></li>
    <li><a href="/usermembership.aspx">Upgrade membership</a></li>
    <li><a href="/usersettings.aspx">Settings</a></li>
</ul>
