<%@ Page Title="Configuración - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="configuration.aspx.cs" Inherits="TaldaNex.settings.configuration" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdnemail" runat="server" />
    <div>
        <asp:Image ID="imguser" runat="server" Width="96" />
        <h1><asp:Label ID="lbluser" runat="server" /></h1>
        <asp:Label ID="lblprofileusername" runat="server" />
        <p><asp:Label ID="lbltitle" runat="server" /></p>
        <p><asp:Label ID="lbldesc" runat="server" /></p>
        <div id="facebookdiv" runat="server" visible="false"><a id="facebook" runat="server">Facebook</a></div>
        <div id="twitterdiv" runat="server" visible="false"><a id="Twitter" runat="server">Twitter</a></div>
        <div id="linkedindiv" runat="server" visible="false"><a id="linkedin" runat="server">LinkedIn</a></div>
        <a href="/settings/profileedit">Editar perfil</a> | <a id="paymet" runat="server" href="/settings/payment">Pagos</a>
    </div>
    <h2>Cambiar contraseña</h2>
    <p>Contraseña actual: <asp:TextBox ID="txtoldpassword" runat="server" TextMode="Password" /> <asp:Label ID="lbloldpassword" runat="server" /></p>
    <p>Contraseña nueva: <asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /> <asp:Label ID="lblpassword" runat="server" /></p>
    <p>Confirmar contraseña: <asp:TextBox ID="txtcnfmpassword" runat="server" TextMode="Password" /> <asp:Label ID="lblcnfmpassword" runat="server" /></p>
    <p><asp:Button ID="btnchangepassword" runat="server" Text="Cambiar contraseña" OnClick="btnchangepassword_Click" /></p>
    <asp:Label ID="lblsucess" runat="server" />
</asp:Content>
