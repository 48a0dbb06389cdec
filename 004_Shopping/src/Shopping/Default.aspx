<%@ Page Title="Shop" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Shopping._Default" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Featured products</h2>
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
