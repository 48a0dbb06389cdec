<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="passwordchangedsucessfully.aspx.cs" Inherits="TaldaNex.profile.passwordchangedsucessfully" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="passwordchange" runat="server">
        <h1>Tu contraseña ha sido cambiada</h1>
        <p>Ya puedes usar tu nueva contraseña: <a id="login" runat="server"></a></p>
    </div>
</asp:Content>
