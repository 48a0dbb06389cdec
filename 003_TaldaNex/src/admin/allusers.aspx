<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="allusers.aspx.cs" Inherits="TaldaNex.admin.allusers" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Usuarios</h1>
    <asp:Button ID="btn_exportuserlist" runat="server" Text="Exportar usuarios" OnClick="btnexportuserlist_Click" />
    <asp:Button ID="btn_exportusercourselist" runat="server" Text="Exportar inscripciones" OnClick="btnexportusercourselist_Click" />
    <div id="viewCourses" runat="server">
        <table>
            <tr><th>Usuario</th><th>Correo</th><th>Alta</th><th>Inscrito</th><th>Terminados</th><th>Creados</th><th>Pendientes</th><th>Rechazados</th><th>Aprobados</th></tr>
            <asp:Repeater ID="rpt_users" runat="server" OnItemCommand="rpt_users_ItemCommand">
                <ItemTemplate>
                    <tr><td><asp:LinkButton ID="lnkUser" runat="server" CommandArgument='<%# Eval("User_Id") %>' Text='<%# Eval("Username") %>' /></td><td><%# Eval("Email") %></td><td><%# Eval("AccountCreatedDate", "{0:yyyy-MM-dd}") %></td><td><%# Eval("enrolledcount") %></td><td><%# Eval("CourseCompleted") %></td><td><%# Eval("course_created") %></td><td><%# Eval("course_pending") %></td><td><%# Eval("course_rejected") %></td><td><%# Eval("course_approved") %></td></tr>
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
