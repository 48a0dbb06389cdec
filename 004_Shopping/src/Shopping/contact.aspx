<%@ Page Title="Contact" Language="C#" MasterPageFile="~/WideScreenContent.master" AutoEventWireup="true" CodeBehind="contact.aspx.cs" Inherits="Shopping.contact" %>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Contact</h2>
</asp:Content>
