<%@ Page Title="Upgrade membership" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="usermembership.aspx.cs" Inherits="WebLayout.usermembership" %>
<%@ Register Src="~/usercontrols/FEMyProfileMenu.ascx" TagPrefix="uc" TagName="MyProfileMenu" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <uc:MyProfileMenu ID="Menu1" runat="server" />
    <h1>Upgrade membership</h1>
</asp:Content>
