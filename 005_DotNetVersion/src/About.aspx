<%@ Page Title="About" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="About.aspx.cs" Inherits="DotNetVersion.About" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPChildContentRightSide" runat="server">
    <h2>About</h2>

</asp:Content>
