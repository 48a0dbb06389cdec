<%@ Page Title="Error - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="502.aspx.cs" Inherits="TaldaNex._502" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Se ha producido un error (502)</h1>
</asp:Content>
