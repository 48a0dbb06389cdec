<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MainRightMenu.ascx.cs" Inherits="WebAdministrator.Authenticated.UserControls.MainRightMenu" %>
<ul>
    <li><a href="<%= GetCurrentPath() %>Dashboard.aspx">Dashboard</a></li>
    <li><a href="<%= GetCurrentPath() %>ManageCategories.aspx">Categories</a></li>
    <li><a href="<%= GetCurrentPath() %>AddCategory.aspx">Add category</a></li>
    <li><a href="<%= GetCurrentPath() %>ProductsItems.aspx">Item names</a></li>
    <li><a href="<%= GetCurrentPath() %>Accounts/ManageUsers.aspx">Users</a></li>
    <li><a href="<%= GetCurrentPath() %>Accounts/AddUser.aspx">Add user</a></li>
    <li><a href="<%= GetCurrentPath() %>Accounts/UserDetail.aspx">Add user with profile</a></li>
    <li><a href="<%= GetCurrentPath() %>Accounts/Roles.aspx">Roles</a></li>
</ul>
