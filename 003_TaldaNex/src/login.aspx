<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="TaldaNex.login" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Ingresar</h1>
    <p>Correo electrónico: <input type="text" id="txt_chldsinginemail" runat="server" /></p>
    <p>Contraseña: <asp:TextBox ID="txt_chldsiginpwd" runat="server" TextMode="Password" /></p>
    <p><input type="checkbox" id="txt_chldsiginCheckbox" runat="server" /> Recordarme</p>
    <p><asp:Button ID="btn" runat="server" Text="Ingresar" OnClick="btn_Click" /></p>
    <p><asp:Label ID="lbl_loginerror" runat="server" /></p>
    <p><a href="/handlers/fblogin.ashx?redirect=<%= HttpUtility.UrlEncode(Request.QueryString["redirect"] ?? "") %>">Ingresar con Facebook</a></p>
    <p><a href="/settings/forgotpassword">¿Olvidaste tu contraseña?</a> | <a id="aRegisterLink" runat="server" href="/signup">Regístrate</a></p>
</asp:Content>
