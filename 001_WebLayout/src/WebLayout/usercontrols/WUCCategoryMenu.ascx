<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCCategoryMenu.ascx.cs" Inherits="WebLayout.usercontrols.WUCCategoryMenu" %>
<div id="divCategoryMenuTitle" runat="server">Categories</div>
<asp:Repeater ID="rptMenu" runat="server">
    <HeaderTemplate><ul class="ddsmoothmenu-v"></HeaderTemplate>
    <ItemTemplate><li><a href='/<%# RebuildUrl(Eval("CategoryName").ToString(), "", 100) %><%# Eval("recId") %>.html'><%# Eval("CategoryName") %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
