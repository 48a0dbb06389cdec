<%@ Page Title="Página no encontrada - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="404.aspx.cs" Inherits="TaldaNex._404" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Página no encontrada (404)</h1>
</asp:Content>
