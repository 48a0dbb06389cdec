<%@ Page Title="Post a product" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="product.aspx.cs" Inherits="WebLayout.product" %>
<%@ Register Src="~/usercontrols/WUCPostProduct.ascx" TagPrefix="uc" TagName="PostProduct" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Post a product</h1>
    <uc:PostProduct ID="PostProduct1" runat="server" />
</asp:Content>
