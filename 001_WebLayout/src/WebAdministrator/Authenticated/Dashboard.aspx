<%@ Page Title="Dashboard" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AuthenticatedMaster.Master" AutoEventWireup="true" CodeBehind="Dashboard.aspx.cs" Inherits="WebAdministrator.Authenticated.Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Dashboard</h2>
    <ul>
        <li><a href="ManageCategories.aspx">Manage categories</a></li>
        <li><a href="ProductsItems.aspx">Item names</a></li>
        <li><a href="Accounts/ManageUsers.aspx">Manage users</a></li>
        <li><a href="Accounts/Roles.aspx">Roles</a></li>
    </ul>
</asp:Content>
