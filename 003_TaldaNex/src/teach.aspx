<%@ Page Title="Enseña - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="teach.aspx.cs" Inherits="TaldaNex.teach" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Enseña con Welbefen</h1>
    <p><a href="/courses/teach">Conviértete en un maestro</a></p>
</asp:Content>
