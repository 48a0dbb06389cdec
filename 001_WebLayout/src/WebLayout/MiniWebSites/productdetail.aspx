<%@ Page Language="C#" MasterPageFile="~/MiniWebs.Master" AutoEventWireup="true" CodeBehind="productdetail.aspx.cs" Inherits="WebLayout.MiniWebSites.productdetail" %>
<%@ Register Src="~/MiniWebSites/UserControls/MiniWebWUCProductDetail.ascx" TagPrefix="uc" TagName="ProductDetail" %>
<asp:Content ID="ProductContent" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:ProductDetail ID="ProductDetail1" runat="server" />
</asp:Content>
