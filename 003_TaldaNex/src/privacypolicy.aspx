<%@ Page Title="Política de privacidad - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="privacypolicy.aspx.cs" Inherits="TaldaNex.privacypolicy" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Política de privacidad</h1>
</asp:Content>
