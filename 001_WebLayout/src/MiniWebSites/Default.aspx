<%@ Page Language="C#" MasterPageFile="~/MiniWebs.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="MiniWebSites.Default" %>
<%@ Register Src="~/UserControls/MiniWebWUCHome.ascx" TagPrefix="uc" TagName="Home" %>
<asp:Content ID="HomeContent" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Home ID="Home1" runat="server" />
</asp:Content>
