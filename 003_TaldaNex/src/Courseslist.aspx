<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="Courseslist.aspx.cs" Inherits="TaldaNex.courseslist" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Cursos</h1>
    <p>
        <a href="/cursos/todos"><span id="TODOS" runat="server">Todos</span></a> |
        <a href="/cursos/negocios"><span id="NEGOCIOS" runat="server">Negocios</span></a> |
        <a href="/cursos/cocina"><span id="COCINA" runat="server">Cocina</span></a> |
        <a href="/cursos/música"><span id="MUSICA" runat="server">Música</span></a> |
        <a href="/cursos/fotografía"><span id="FOTOGRAFIA" runat="server">Fotografía</span></a>
    </p>
    <p>
        <a id="aFilterByMostViewed" runat="server">Más vistos</a> |
        <a id="aFilterByNew" runat="server">Nuevos</a> |
        <a id="aFilterByPopular" runat="server">Populares</a> |
        <a href="/cursos/<%= hfcategory.Value %>/gratis">Gratis</a> |
        <a href="/cursos/<%= hfcategory.Value %>/pagados">Pagados</a>
    </p>
    <div id="viewtop12courseslist" runat="server">
        <asp:Repeater ID="rpt_viewtop12courseslist" runat="server">
            <ItemTemplate>
                <div class="course">
                    <a href='<%# Eval("CoursePageUrl") %>'><img src='<%# Eval("CourseImageUrl") %>' width="120" alt="" /> <%# Eval("Title") %></a>
                    <span class='<%# Eval("CategoryImage") %>'><%# Eval("categoryname") %></span>
                    <a href='<%# Eval("ProfilePageUrl") %>'><img src='<%# Eval("ProfileImageUrl") %>' width="32" alt="" /> <%# Eval("FirstName") %> <%# Eval("LastName") %></a>
                    <%# Eval("TicketPrice") %>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="viewtop12courseslistnone" runat="server"></div>
    <p>
        <a href="?page=<%= PageIndex - 1 %>">Anterior</a> | Página <%= PageIndex %> | <a href="?page=<%= PageIndex + 1 %>">Siguiente</a>
    </p>
    <asp:HiddenField ID="hfcategory" runat="server" />
    <asp:HiddenField ID="hfsorting" runat="server" />
    <asp:HiddenField ID="hfcolor" runat="server" />
</asp:Content>
