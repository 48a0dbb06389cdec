<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="contacts.aspx.cs" Inherits="TaldaNex.contacts" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Contactos</h1>
    <p>Nombre: <asp:TextBox ID="txtName" runat="server" /> <asp:Label ID="lblNameError" runat="server" /></p>
    <p>Correo electrónico: <asp:TextBox ID="txtEmail" runat="server" /> <asp:Label ID="lblEmailError" runat="server" /></p>
    <p>Teléfono: <asp:TextBox ID="txtPhone" runat="server" /> <asp:Label ID="lblPhoneError" runat="server" /></p>
    <p>Asunto: <asp:TextBox ID="txtSubject" runat="server" /> <asp:Label ID="lblSubjectError" runat="server" /></p>
    <p>Mensaje: <asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" /> <asp:Label ID="lblMessageError" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Enviar" OnClick="btnSave_Click" /></p>
    <p><asp:Label ID="lblSuccessMessage" runat="server" /></p>
</asp:Content>
