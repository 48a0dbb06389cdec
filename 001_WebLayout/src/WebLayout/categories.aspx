<%@ Page Title="Categories" Language="C#" MasterPageFile="~/MasterPages/MainPage.master" AutoEventWireup="true" CodeBehind="categories.aspx.cs" Inherits="WebLayout.categories" %>
<%@ Register Src="~/usercontrols/ProductCategories.ascx" TagPrefix="uc" TagName="ProductCategories" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <uc:ProductCategories ID="ProductCategories1" runat="server" />
</asp:Content>
