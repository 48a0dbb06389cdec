<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCAddRefundDetails.ascx.cs" Inherits="TaldaNex.usercontrols.WUCAddRefundDetails" %>
<asp:Label ID="lblsucessmessage" runat="server" />
<div id="divheight" runat="server">
    <p>Curso: <asp:TextBox ID="txtCourseTitle" runat="server" ReadOnly="true" /></p>
    <p>Usuario: <asp:DropDownList ID="ddlUsers" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUsers_SelectedIndexChanged" /></p>
    <p>Importe pagado: <asp:TextBox ID="txtPaidAmount" runat="server" ReadOnly="true" /></p>
    <p>Importe devuelto: <asp:TextBox ID="txtRefundAmount" runat="server" /></p>
    <p>Fecha (aaaa-mm-dd): <asp:TextBox ID="txtRefundDate" runat="server" /></p>
    <p>Forma de pago: <asp:TextBox ID="txtModeofpayment" runat="server" /></p>
    <p>Referencia: <asp:TextBox ID="txtRefNo" runat="server" /></p>
    <p>Comentarios: <asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSubmit" runat="server" Text="Guardar" OnClick="btnSubmit_Click" />
</div>
<asp:HiddenField ID="hdnPrice" runat="server" />
<asp:HiddenField ID="hdnCourseId" runat="server" />
<asp:HiddenField ID="hdnPaymentHistoryId" runat="server" />
<script type="text/javascript">
    function showlabel() {
        setTimeout(function () { document.getElementById('<%= lblsucessmessage.ClientID %>').style.display = 'none'; }, 3000);
    }
</script>
