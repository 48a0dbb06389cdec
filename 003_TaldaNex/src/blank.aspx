<%@ Page Title="Equipo - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="blank.aspx.cs" Inherits="TaldaNex.team" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Nuestro equipo</h1>
</asp:Content>
