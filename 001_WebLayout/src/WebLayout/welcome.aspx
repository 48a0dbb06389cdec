<%@ Page Title="Welcome" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="welcome.aspx.cs" Inherits="WebLayout.welcome" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Welcome</h1>
</asp:Content>
