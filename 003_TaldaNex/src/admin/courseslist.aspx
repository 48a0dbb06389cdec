<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="courseslist.aspx.cs" Inherits="TaldaNex.admin.courseslist" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Lista de cursos</h1>
    <asp:Button ID="btn_exportcourseslist" runat="server" Text="Exportar a Excel" OnClick="btnexportcourseslist_Click" />
    <p>Cursos en el correo de bienvenida (<asp:Label ID="lbl_welcomecount" runat="server" />): <asp:Label ID="lbl_welcomecourses" runat="server" /></p>
    <div id="viewCourses" runat="server">
        <table>
            <tr><th>Curso</th><th>Profesor</th><th>Categoría</th><th>Precio</th><th>Alumnos</th><th>Videos aprobados / pendientes / total</th><th>Adjuntos aprobados / pendientes / total</th><th>Valoración</th><th>Correo de bienvenida</th><th></th></tr>
            <asp:Repeater ID="rpt_aprovedcourses" runat="server" OnItemCommand="rpt_aprovedcourses_ItemCommand">
                <ItemTemplate>
                    <tr>
                        <td><asp:LinkButton ID="LinkButton1" runat="server" CommandName="coursedetails" CommandArgument='<%# Eval("Course_Id") %>' Text='<%# Eval("Title") %>' OnClick="LinkButton1_click" /></td>
                        <td><%# Eval("Username") %></td>
                        <td><%# Eval("CategoryName") %></td>
                        <td><%# Eval("TicketPrice") %></td>
                        <td><%# Eval("studentsenrolled") %></td>
                        <td><%# Eval("approvevideoscount") %> / <%# Eval("pendingvideoscount") %> / <%# Eval("totalvideoscount") %></td>
                        <td><%# Eval("approveattachmentcount") %> / <%# Eval("pendingattachmentcount") %> / <%# Eval("totalattachmentcount") %></td>
                        <td><%# Eval("rating") %></td>
                        <td><asp:CheckBox ID="chkwelcomeemail" runat="server" AutoPostBack="true" Checked='<%# Convert.ToBoolean(Eval("WelcomeEmailStatus")) %>' OnCheckedChanged="chkwelcomeemail_CheckedChanged" />
                            <asp:HiddenField ID="hdnCourseId" runat="server" Value='<%# Eval("Course_Id") %>' /></td>
                        <td><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("Course_Id") %>'>Editar</asp:LinkButton>
                            <asp:LinkButton ID="lnkRefund" runat="server" CommandName="Refund" CommandArgument='<%# Eval("Course_Id") + "~" + Eval("TicketPrice") + "~" + Eval("Title") %>'>Reembolsos</asp:LinkButton></td>
                    </tr>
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
    <asp:HiddenField ID="hf_currentPage" runat="server" />
    <asp:HiddenField ID="hf_LastPage" runat="server" />
</asp:Content>
