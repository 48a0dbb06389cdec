<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MainRightMenu.ascx.cs" Inherits="WebAdministrator.Authenticated.UserControls.MainRightMenu" %>
<ul class="admin-menu">
    <li><a href="/admin/authorized/dashboard.aspx">Dashboard</a></li>
    <li><a href="/WebAdministrator/Authenticated/ManageCategories.aspx">Manage categories</a></li>
    <li><a href="/WebAdministrator/Authenticated/AddCategory.aspx">Add category</a></li>
    <li><a href="/WebAdministrator/Authenticated/ManageProducts.aspx">Manage products</a></li>
    <li><a href="/WebAdministrator/Authenticated/AddProduct.aspx">Add product</a></li>
</ul>
