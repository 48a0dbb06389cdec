<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="userdetails.aspx.cs" Inherits="TaldaNex.admin.userdetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Usuario</h1>
    <p><a href="/admin/allusers">Usuarios</a></p>
    <p>Nombre: <span id="usernameName" runat="server"></span></p>
    <p>Correo: <span id="EmailId" runat="server"></span></p>
    <p>Cursos: <span id="totallearning" runat="server"></span></p>
    <p>Alta: <span id="createddate" runat="server"></span></p>
    <div id="viewCourses" runat="server">
        <table>
            <asp:Repeater ID="rpt_usercourses" runat="server" OnItemCommand="rpt_usercourses_ItemCommand">
                <ItemTemplate>
                    <tr><td><a href='<%# "/admin/coursedetails/" + RebuildUrl(Eval("Title").ToString(), 300) + "/" + Eval("Course_Id") %>'><%# Eval("Title") %></a></td><td><%# Eval("CategoryName") %></td><td><%# Eval("Teachername") %></td><td><%# Eval("TicketPrice") %></td><td><%# Eval("EnrolledDate", "{0:yyyy-MM-dd}") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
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
    <div id="viewCoursesnone" runat="server"></div>
    <asp:HiddenField ID="hf_type" runat="server" />
    <asp:HiddenField ID="hf_currentPage" runat="server" />
    <asp:HiddenField ID="hf_LastPage" runat="server" />
    <asp:HiddenField ID="hf_recordCount" runat="server" />
</asp:Content>
