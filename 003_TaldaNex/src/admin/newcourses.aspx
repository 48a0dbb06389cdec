<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="approvals.aspx.cs" Inherits="TaldaNex.admin.newcourses" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Cursos nuevos</h1>
    <div id="viewCourses" runat="server">
        <asp:Repeater ID="rpt_newcourses" runat="server" OnItemCommand="rpt_newcourses_ItemCommand">
            <ItemTemplate>
                <div>
                    <asp:LinkButton ID="lnkCourse" runat="server" CommandName="Course" CommandArgument='<%# Eval("Course_Id") %>'><%# Eval("Title") %></asp:LinkButton>
                    (<%# Eval("CategoryName") %>, <%# Eval("TeacherName") %>)
                    <asp:LinkButton ID="lnkYes" runat="server" CommandName="Yes" CommandArgument='<%# Eval("Course_Id") + "|" + Eval("Title") + "|" + Eval("TeacherName") + "|" + Eval("CategoryName") + "|" + Eval("Language") + "|" + Eval("TicketPrice") + "|" + Eval("Email") + "|" + Eval("PromoImageRandom_Id") + "|" + Eval("PromoImageType") %>'>Aprobar</asp:LinkButton>
                    <asp:LinkButton ID="lnkNo" runat="server" CommandName="No" CommandArgument='<%# Eval("Course_Id") + "|" + Eval("Title") + "|" + Eval("TeacherName") + "|" + Eval("CategoryName") + "|" + Eval("Language") + "|" + Eval("TicketPrice") + "|" + Eval("Email") + "|" + Eval("PromoImageRandom_Id") + "|" + Eval("PromoImageType") %>'>Rechazar</asp:LinkButton>
                </div>
            </ItemTemplate>
        </asp:Repeater>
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
