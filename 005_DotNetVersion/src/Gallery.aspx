<%@ Page Title="Gallery" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Gallery.aspx.cs" Inherits="DotNetVersion.Gallery" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPChildContentRightSide" runat="server">
    <h2>Gallery</h2>

</asp:Content>
