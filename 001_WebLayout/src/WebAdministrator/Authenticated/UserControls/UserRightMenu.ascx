<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="UserRightMenu.ascx.cs" Inherits="WebAdministrator.Authenticated.UserControls.UserRightMenu" %>
<ul>
    <li><a href="<%= GetCurrentPath() %>/WebAdministrator/Authenticated/Accounts/ProductList.aspx">Products</a></li>
    <li><a href="<%= GetCurrentPath() %>/WebAdministrator/Authenticated/Accounts/ProductDetail.aspx">Add product (all tabs)</a></li>
    <li><a href="<%= GetCurrentPath() %>/WebAdministrator/Authenticated/ManageProducts.aspx">Manage products</a></li>
    <li><a href="<%= GetCurrentPath() %>/WebAdministrator/Authenticated/AddProduct.aspx">Add product</a></li>
    <li><a href="<%= GetCurrentPath() %>/WebAdministrator/Authenticated/Accounts/UserDetail.aspx?user_Id=<%= ((B2BPropLayer.Classes.PLAdminUser)Session["AdminLoginDetails"]).Selected_UserId %>">Profile and contacts</a></li>
    <li><a href="<%= GetCurrentPath() %>/WebAdministrator/Authenticated/SaveUserContact.aspx">Add contact</a></li>
</ul>
