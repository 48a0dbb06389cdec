<%@ Page Title="Sign in" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AdminLogin.Master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="WebAdministrator.Anonymous.Login" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Login" runat="server">
    <div id="lblMessage" runat="server" style="display: none"></div>
    <p>E-mail: <asp:TextBox ID="txtAccountName" runat="server" /></p>
    <p>Password: <asp:TextBox ID="txtAccountPwd" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></p>
</asp:Content>
