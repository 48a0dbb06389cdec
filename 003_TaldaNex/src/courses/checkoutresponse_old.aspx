<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="checkoutresponse_old.aspx.cs" Inherits="TaldaNex.courses.checkoutresponse" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="successdiv" runat="server" style="display:none">
        <h1>Pedido realizado</h1>
        <asp:Repeater ID="rptCourses" runat="server">
            <ItemTemplate>
                <p><a href='<%# Eval("CourseUrl") %>'><%# Eval("CourseTitle") %></a> por <%# Eval("AuthorName") %></p>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="errordiv" runat="server" style="display:none">
        <h1>El pago no se realizó</h1>
        <p>Referencia: <span id="spnRefNo" runat="server"></span></p>
        <p>Respuesta: <span id="spnResponseDesc" runat="server"></span></p>
        <p><a href="/cart">Volver al carrito</a></p>
    </div>
    <asp:HiddenField ID="hdn_paymentresponse" runat="server" />
</asp:Content>
