<%@ Page Title="Profile" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Profile.aspx.cs" Inherits="DotNetVersion.Profile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPChildContentRightSide" runat="server">
    <h2>Profile</h2>

</asp:Content>
