<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="userpaymentinfo.aspx.cs" Inherits="TaldaNex.admin.paymentsettings" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Configuración de pagos</h1>
    <p>Cuenta PayPal: <asp:TextBox ID="txt_paypalemail" runat="server" /></p>
    <p>Comisión por curso: <asp:TextBox ID="txt_commpercourse" runat="server" /></p>
    <asp:Button ID="btn_savepaymentsettings" runat="server" Text="Guardar" OnClick="btn_savepaymentsettings_Click" />
    <asp:Label ID="lbl_paymentsettings" runat="server" />
    <asp:HiddenField ID="hdn_AdminUserId" runat="server" />
</asp:Content>
