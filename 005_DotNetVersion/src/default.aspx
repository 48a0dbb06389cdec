<%@ Page Title="Home" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="DotNetVersion.Default" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPChildContentRightSide" runat="server">
    <h2>Home</h2>
    <div id="divPopup" runat="server">
        <a href="/Registration.aspx">Register for a course: CCNA or Embedded Systems</a>
    </div>
</asp:Content>
