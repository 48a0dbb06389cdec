<%@ Page Title="Page not found" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="_404.aspx.cs" Inherits="WebLayout._404" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Page not found</h1>
</asp:Content>
