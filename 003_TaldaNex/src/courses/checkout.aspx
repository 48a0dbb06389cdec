<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="checkout.aspx.cs" Inherits="TaldaNex.courses.checkout" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Carrito de compras</h1>
    <div id="divEmptyCart" runat="server"></div>
    <asp:Repeater ID="rptCartCourses" runat="server">
        <ItemTemplate>
            <div class="cartcourse">
                <img src='<%# Eval("ImageUrl") %>' width="32" alt="" /> <a href='<%# Eval("CourseUrl") %>'><%# Eval("CourseTitle") %></a>
                por <%# Eval("AuthorName") %> <span class="price"><%# Eval("Price") %></span>
                <a href='/handlers/learner.ashx?action=cartremove&courseid=<%# Eval("CourseId") %>&back=/cart'>Quitar</a>
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <div id="divChkoutprice" runat="server">
        Total: <span id="spanTotalPrice" runat="server"></span>
        <span style='display:<%= hdnUserId.Value == "0" ? "inline" : "none" %>'><asp:Button ID="btnCheckout" runat="server" Text="Ingresar para pagar" OnClick="btnCheckout_Click1" /></span>
        <a href="/handlers/learner.ashx?action=pay" style='display:<%= hdnUserId.Value == "0" ? "none" : "inline" %>'>Pagar</a>
    </div>
    <asp:HiddenField ID="hdnUserId" runat="server" />
</asp:Content>
