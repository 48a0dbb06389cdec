<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DefaultContentControl.ascx.cs" Inherits="WebLayout.usercontrols.DefaultContentControl" %>
<h2>Hot products</h2>
<asp:Repeater ID="rptHotProducts" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><a href='/<%# ToSeoFriendly(Eval("ProductName").ToString(), 100) %>-pid-<%# Eval("Product_Id") %>.html'><%# DoSubString(Eval("ProductName").ToString(), 40) %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<h2>Featured products</h2>
<asp:Repeater ID="rptFeaturedProducts" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><a href='/<%# ToSeoFriendly(Eval("ProductName").ToString(), 100) %>-pid-<%# Eval("Product_Id") %>.html'><%# DoSubString(Eval("ProductName").ToString(), 40) %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<h2>Spotlight</h2>
<asp:Repeater ID="rptSpotlightsProducts" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><a href='/<%# ToSeoFriendly(Eval("ProductName").ToString(), 100) %>-pid-<%# Eval("Product_Id") %>.html'><%# DoSubString(Eval("ProductName").ToString(), 40) %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<h2>Suppliers</h2>
<asp:Repeater ID="rptSuppliers" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><%# Eval("CompanyName") %></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<h2>Buyers</h2>
<asp:Repeater ID="rptBuyers" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><%# Eval("FullName") %> <%# Eval("CompanyName") %></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
