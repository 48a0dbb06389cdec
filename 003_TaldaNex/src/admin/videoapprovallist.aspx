<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="videoapprovallist.aspx.cs" Inherits="TaldaNex.admin.videoapprovallist" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Lecciones por aprobar</h1>
    <div id="viewCourses" runat="server">
        <table>
            <tr><th>Curso</th><th>Profesor</th><th>Videos pendientes</th><th>Adjuntos pendientes</th></tr>
            <asp:Repeater ID="rptPendingVideos" runat="server" OnItemCommand="rptPendingVideos_ItemCommand">
                <ItemTemplate>
                    <tr>
                        <td><asp:LinkButton ID="lnkcoursetitle" runat="server" CommandName="Course" CommandArgument='<%# Eval("Course_Id") %>' Text='<%# Eval("Title") %>' /></td>
                        <td><%# Eval("teachername") %></td>
                        <td><%# Eval("pendingvideoscount") %></td>
                        <td><%# Eval("pendingattachmentcount") %></td>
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
