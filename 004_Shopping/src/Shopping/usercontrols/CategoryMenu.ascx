<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CategoryMenu.ascx.cs" Inherits="Shopping.usercontrols.CategoryMenu" %>
<asp:Repeater ID="rptMenu" runat="server">
    <HeaderTemplate><ul class="category-menu"></HeaderTemplate>
    <ItemTemplate><li><a href='/Products.aspx?catid=<%# Eval("Category_Id") %>'><%# Eval("CategoryName") %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
