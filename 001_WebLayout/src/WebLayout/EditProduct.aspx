<%@ Page Title="Edit product" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="EditProduct.aspx.cs" Inherits="WebLayout.EditProduct" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Edit product</h1>
</asp:Content>
