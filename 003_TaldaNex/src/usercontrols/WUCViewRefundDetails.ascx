<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCViewRefundDetails.ascx.cs" Inherits="TaldaNex.usercontrols.WUCViewRefundDetails" %>
<table>
    <tr><th>Usuario</th><th>Pagado</th><th>Devuelto</th><th>Fecha</th><th>Forma de pago</th><th>Referencia</th><th>Comentarios</th><th></th></tr>
    <asp:Repeater ID="rptRefundDetails" runat="server" OnItemCommand="rptRefundDetails_ItemCommand">
        <ItemTemplate>
            <tr><td><%# Eval("Name") %></td><td><%# Eval("PaidAmount") %></td><td><%# Eval("RefundAmount") %></td><td><%# Eval("RefundDate", "{0:yyyy-MM-dd}") %></td>
                <td><%# Eval("ModeOfPayment") %></td><td><%# Eval("RefundPayRefNo") %></td><td><%# Eval("RefundComment") %></td>
                <td><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("PaymentHistoryId") %>'>Editar</asp:LinkButton>
                    <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("PaymentHistoryId") %>'>Borrar</asp:LinkButton></td></tr>
        </ItemTemplate>
    </asp:Repeater>
    <tr id="trEmptyMessage" runat="server"><td colspan="8">No hay reembolsos.</td></tr>
</table>
<div id="divPage" runat="server">
    <asp:LinkButton ID="lb_First" runat="server" OnClick="lb_First_Click">&laquo;</asp:LinkButton>
    <asp:LinkButton ID="lb_Previous" runat="server" OnClick="lb_Previous_Click">&lsaquo;</asp:LinkButton>
    <asp:Repeater ID="rptPager" runat="server">
        <ItemTemplate>
            <asp:LinkButton ID="lnkPage" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' Enabled='<%# Eval("Enabled") %>' OnClick="Page_Changed" />
        </ItemTemplate>
    </asp:Repeater>
    <asp:LinkButton ID="lb_Next" runat="server" OnClick="lb_Next_Click">&rsaquo;</asp:LinkButton>
    <asp:LinkButton ID="lb_Last" runat="server" OnClick="lb_Last_Click">&raquo;</asp:LinkButton>
</div>
<asp:HiddenField ID="hf_currentPage" runat="server" />
<asp:HiddenField ID="hf_LastPage" runat="server" />
<asp:HiddenField ID="hf_recordCount" runat="server" />
