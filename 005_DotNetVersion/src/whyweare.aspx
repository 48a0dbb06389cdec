<%@ Page Title="Why we are" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="whyweare.aspx.cs" Inherits="DotNetVersion.Whyweare" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPChildContentRightSide" runat="server">
    <h2>Why we are</h2>

</asp:Content>
