<%@ Page Title="Disclaimer" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="disclaimer.aspx.cs" Inherits="WebLayout.siteinfo.disclaimer" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Disclaimer</h1>
</asp:Content>
