<%@ Page Title="Products" Language="C#" MasterPageFile="~/ProductListMaster.master" AutoEventWireup="true" CodeBehind="Products.aspx.cs" Inherits="Shopping.Products" %>
<%@ Register Src="~/usercontrols/bindcategoriesmenu.ascx" TagPrefix="uc" TagName="bindcategoriesmenu" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <div id="category"><uc:bindcategoriesmenu ID="STPCategory1" runat="server" /></div>
    <h2>Products</h2>
    <asp:Repeater ID="rptFeatureItems" runat="server">
        <ItemTemplate>
            <div class="product">
                <img src='/ImageHandler.ashx?file=<%# Eval("PrimaryPhoto") %>&amp;file_location=/Uploads/ProductImages&amp;h=150&amp;w=150' alt='<%# Eval("ProductName") %>' />
                <div class="product-name"><%# Eval("ProductName") %></div>
                <div class="product-code"><%# Eval("ProductCode") %></div>
                <div class="product-price">MRP <%# Eval("ProductMRPAmount") %>, discount <%# Eval("ProductDiscountAmount") %> (<%# Eval("ProductDiscountPercentage") %> %)</div>
            </div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
