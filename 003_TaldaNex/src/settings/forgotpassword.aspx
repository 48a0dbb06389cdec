<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="forgotpassword.aspx.cs" Inherits="TaldaNex.settings.forgotpassword" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Olvidé mi contraseña</h1>
    <p>Correo electrónico: <asp:TextBox ID="txt_forgotemail" runat="server" /></p>
    <p><asp:Button ID="btnForgot" runat="server" Text="Enviar" OnClick="btnForgot_Click" /></p>
    <p><asp:Label ID="lbl_forgotmessage" runat="server" /></p>
</asp:Content>
