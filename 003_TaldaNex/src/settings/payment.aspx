<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="payment.aspx.cs" Inherits="TaldaNex.settings.payment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdnuserid" runat="server" />
    <asp:HiddenField ID="hdnemail" runat="server" />
    <div>
        <a id="imglocate" runat="server"><asp:Image ID="imguser" runat="server" Width="96" /></a>
        <asp:Label ID="lbllocation" runat="server" />
        <a id="facebook" runat="server">Facebook</a> <a id="Twitter" runat="server">Twitter</a> <a id="linkedin" runat="server">LinkedIn</a>
        <a id="aViewProfile" runat="server">Ver perfil</a>
    </div>
    <h2>Pagos</h2>
    <p>Cuenta de PayPal donde recibes tus pagos: <b id="paypalAccount"></b>
        <a href="#" id="paypalDelete" style="display:none" onclick="return savePaypal('action=delete');">Eliminar</a></p>
    <p>Correo de PayPal: <input type="text" id="paypalEmail" /> <button type="button" onclick="savePaypal('email=' + encodeURIComponent(document.getElementById('paypalEmail').value))">Guardar</button>
        <span id="paypalResult"></span></p>
    <script type="text/javascript">
        function showPaypal(text) {
            document.getElementById('paypalAccount').innerHTML = text ? text.replace(/</g, '&lt;') : 'ninguna';
            document.getElementById('paypalDelete').style.display = text ? 'inline' : 'none';
        }
        function savePaypal(form) {
            var xhr = new XMLHttpRequest();
            xhr.open(form ? 'POST' : 'GET', '/handlers/paypal.ashx');
            xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            xhr.onload = function () {
                if (xhr.status == 200) { showPaypal(xhr.responseText); document.getElementById('paypalResult').innerHTML = ''; }
                else document.getElementById('paypalResult').innerHTML = 'Escribe un correo válido.';
            };
            xhr.send(form);
            return false;
        }
        savePaypal(null);
    </script>
</asp:Content>
