<%@ Page Title="Products" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="products.aspx.cs" Inherits="WebLayout.products" %>
<%@ Register Src="~/usercontrols/WUCProductListByCategoryID.ascx" TagPrefix="uc" TagName="ProductList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <uc:ProductList ID="ProductList1" runat="server" />
</asp:Content>
