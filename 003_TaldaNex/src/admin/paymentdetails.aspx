<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="PaymentDetails.aspx.cs" Inherits="TaldaNex.admin.paymentdetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Pagos</h1>
    <p>Ver: <asp:DropDownList ID="ddlfiltertype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlfiltertype_SelectedIndexChanged">
            <asp:ListItem Value="none">Todos</asp:ListItem>
            <asp:ListItem Value="course">Por curso</asp:ListItem>
            <asp:ListItem Value="teacher">Por profesor</asp:ListItem>
        </asp:DropDownList>
        <asp:DropDownList ID="ddlfilterid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlfilterid_SelectedIndexChanged" />
        <asp:Button ID="btn_exportreportrevenue" runat="server" Text="Exportar a Excel" OnClick="btnexportreportrevenue_Click" /></p>
    <table>
        <tr><th>N.º</th><th>Curso</th><th>Profesor</th><th>Pagado por</th><th>Importe</th><th>Comisión</th><th>Forma de pago</th><th>Fecha</th></tr>
        <asp:Repeater ID="rptrevenue" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("RowNumber") %></td><td><%# Eval("coursename") %></td><td><%# Eval("teachername") %></td><td><%# Eval("PaidBy") %></td>
                    <td><%# Eval("Paidamount") %></td><td><%# Eval("commissionamount") %></td><td><%# Eval("Paymentmode") %></td><td><%# Eval("PaidOn", "{0:yyyy-MM-dd}") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>Total: <asp:Label ID="lbl_totalamount" runat="server" /> &nbsp; Comisión: <asp:Label ID="lbl_totalcommission" runat="server" /></p>
    <asp:HiddenField ID="hdn_filtertype" runat="server" Value="none" />
    <asp:HiddenField ID="hdn_idvalue" runat="server" />
</asp:Content>
