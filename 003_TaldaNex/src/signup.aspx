<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="signup.aspx.cs" Inherits="TaldaNex.signup" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Regístrate</h1>
    <p>Nombre: <asp:TextBox ID="txt_chldSingupFirstName" runat="server" /></p>
    <p>Apellido: <asp:TextBox ID="txt_chldSingupLastName" runat="server" /></p>
    <p>Correo electrónico: <asp:TextBox ID="txt_chldSingupEmail" runat="server" /></p>
    <p>Contraseña: <asp:TextBox ID="txt_chldSingupPwd" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnSignup" runat="server" Text="Regístrate" OnClick="btnSignup_Click" /></p>
    <p><asp:Label ID="lbl_signuperror" runat="server" /></p>
    <p><a href="/handlers/fblogin.ashx?redirect=<%= HttpUtility.UrlEncode(Request.QueryString["redirect"] ?? "") %>">Regístrate con Facebook</a></p>
    <p><a id="aSignInLink" runat="server" href="/login">¿Ya tienes cuenta? Ingresar</a></p>
</asp:Content>
