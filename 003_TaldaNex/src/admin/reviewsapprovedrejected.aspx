<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="reviewsapprovedrejected.aspx.cs" Inherits="TaldaNex.admin.reviewsapprovedrejected" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Reseñas aprobadas / rechazadas</h1>
    <p>Curso: <asp:DropDownList ID="ddlCourses" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCourses_SelectedIndexChanged" /></p>
    <p><asp:RadioButtonList ID="rdaction" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rdaction_SelectedIndexChanged">
        <asp:ListItem>Accepted</asp:ListItem>
        <asp:ListItem>Rejected</asp:ListItem>
    </asp:RadioButtonList></p>
    <div id="viewCourses" runat="server">
        <asp:Repeater ID="rpt_coursesReview" runat="server" OnItemCommand="rpt_coursesReview_ItemCommand" OnItemDataBound="rpt_coursesReview_ItemDataBound">
            <ItemTemplate>
                <div>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandName="coursedetails" CommandArgument='<%# Eval("Course_Id") + "," + Eval("Title") %>' Text='<%# Eval("Title") %>' OnClick="LinkButton1_click" />
                    <%# Eval("RPFirstName") %> <%# Eval("RPLastName") %>, <%# Eval("RatingStar") %> estrellas, <%# Eval("CreatedDate", "{0:yyyy-MM-dd}") %>, <asp:Label ID="lblcurrentstatus" runat="server" /> <%# Eval("ApprovedDate", "{0:yyyy-MM-dd HH:mm}") %>
                    <asp:LinkButton ID="lnkReview" runat="server" CommandName="Course" CommandArgument='<%# Eval("CourseReview_Id") %>'><%# HttpUtility.HtmlEncode(Eval("ReviewDescription").ToString()) %></asp:LinkButton>
                    <asp:LinkButton ID="lnkYes" runat="server" CommandName="Yes" CommandArgument='<%# Eval("Course_Id") + "|" + Eval("RPUserId") + "|" + Eval("RatingStar") + "|" + Eval("CourseReview_Id") %>'>Aprobar</asp:LinkButton>
                    <asp:LinkButton ID="lnkNo" runat="server" CommandName="No" CommandArgument='<%# Eval("Course_Id") + "|" + Eval("RPUserId") + "|" + Eval("RatingStar") + "|" + Eval("CourseReview_Id") %>'>Rechazar</asp:LinkButton>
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
