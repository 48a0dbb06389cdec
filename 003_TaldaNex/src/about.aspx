<%@ Page Title="acerca de - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="about.aspx.cs" Inherits="TaldaNex.about" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Acerca de Welbefen</h1>
</asp:Content>
