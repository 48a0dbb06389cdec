<%@ Page Title="Términos y condiciones - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="termsandconditions.aspx.cs" Inherits="TaldaNex.termsandconditions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Términos y condiciones</h1>
</asp:Content>
