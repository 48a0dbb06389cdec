<%@ Page Title="Settings" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="usersettings.aspx.cs" Inherits="WebLayout.usersettings" %>
<%@ Register Src="~/usercontrols/FEMyProfileMenu.ascx" TagPrefix="uc" TagName="MyProfileMenu" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <uc:MyProfileMenu ID="Menu1" runat="server" />
    <h1>Settings</h1>
</asp:Content>
