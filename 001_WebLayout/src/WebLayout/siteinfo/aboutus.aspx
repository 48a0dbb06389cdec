<%@ Page Title="About us" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="aboutus.aspx.cs" Inherits="WebLayout.siteinfo.aboutus" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>About us</h1>
</asp:Content>
