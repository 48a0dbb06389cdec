<%@ Page Language="C#" MasterPageFile="~/masterpages/dashboardcourse.master" AutoEventWireup="true" CodeBehind="whislist.cs" Inherits="TaldaNex.dashboard.whislist" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Lista de deseos</h2>
    <div id="aprendediv" runat="server" visible="false"><a href="/cursos">Explora los cursos</a></div>
    <div id="divMyWhishlistCourses" runat="server"></div>
    <asp:Repeater ID="rptMyWishlist" runat="server" OnItemDataBound="rptMyWishlist_ItemDataBound">
        <ItemTemplate>
            <div class="wishlist-course">
                <a href='/cursos/<%# RebuildUrl(Eval("CategoryName").ToString(), 300) %>/<%# RebuildUrl(Eval("Title").ToString(), 300) %>/<%# Eval("Course_Id") %>'><%# Eval("Title") %></a>
                (<%# Eval("CategoryName") %>) - <%# Eval("FirstName") %> <%# Eval("LastName") %>
                <asp:HiddenField ID="hdnCourseId" runat="server" Value='<%# Eval("Course_Id") %>' />
                <asp:LinkButton ID="lbwishlistremove" runat="server" OnClick="lbwishlistremove_click">Quitar</asp:LinkButton>
                <span id="li_enroll" runat="server"><a href='/cursos/<%# RebuildUrl(Eval("CategoryName").ToString(), 300) %>/<%# RebuildUrl(Eval("Title").ToString(), 300) %>/<%# Eval("Course_Id") %>'>Inscribirse</a></span>
            </div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
