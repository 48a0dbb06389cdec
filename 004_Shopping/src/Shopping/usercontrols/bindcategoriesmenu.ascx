<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="bindcategoriesmenu.ascx.cs" Inherits="Shopping.usercontrols.bindcategoriesmenu" %>
<asp:Repeater ID="rptMenu" runat="server">
    <HeaderTemplate><ul class="category"></HeaderTemplate>
    <ItemTemplate><li><%# Eval("CategoryName") %></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
