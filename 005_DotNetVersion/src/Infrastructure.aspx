<%@ Page Title="Infrastructure" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Infrastructure.aspx.cs" Inherits="DotNetVersion.Infrastructure" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPChildContentRightSide" runat="server">
    <h2>Infrastructure</h2>

</asp:Content>
