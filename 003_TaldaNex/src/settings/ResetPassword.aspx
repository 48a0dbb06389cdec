<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="ResetPassword.aspx.cs" Inherits="TaldaNex.settings.ResetPassword" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="passwordchange" runat="server">
        <h1>Restablecer contraseña</h1>
        <input type="hidden" id="hdnUserIdValue" runat="server" />
        <asp:HiddenField ID="hdnMinHeight" runat="server" Value="330" />
        <div id="divresetpasswd" runat="server">
            <p>Nueva contraseña: <asp:TextBox ID="txt_restpasswrd" runat="server" TextMode="Password" /> <asp:Label ID="lblpassworderror" runat="server" /></p>
            <p>Confirmar contraseña: <asp:TextBox ID="txt_Newrestpasswrd" runat="server" TextMode="Password" /> <asp:Label ID="lblconfirmpassworderror" runat="server" /></p>
            <p><asp:Button ID="btnSubmitProposal" runat="server" Text="Guardar" OnClick="btnResetpass_Click" /></p>
        </div>
        <div id="divlinkexpired" runat="server" style="display:none">El enlace ha caducado.</div>
        <div id="divsuccesupdated" runat="server" style="display:none">Tu contraseña se ha cambiado. <a href="/login">Ingresar</a></div>
    </div>
</asp:Content>
