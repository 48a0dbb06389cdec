<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="teacherfeedbackapproval.aspx.cs" Inherits="TaldaNex.admin.teacherfeedbackapproval" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Testimonios de profesores por aprobar</h1>

    <p>Activos en la portada: <asp:Label ID="lbl_activecount" runat="server" /></p>

    <div id="viewCourses" runat="server">
        <asp:Repeater ID="rptfeedback" runat="server" OnItemCommand="rpt_rptfeedback_ItemCommand" OnItemDataBound="rptfeedback_ItemDataBound" OnDataBinding="rptfeedback_DataBinding">
            <ItemTemplate>
                <div>
                    <%# Eval("UserName") %>, <%# Eval("CreatedDate", "{0:yyyy-MM-dd}") %>, <asp:Label ID="feedbacktype" runat="server" />
                    <asp:LinkButton ID="lnkFeedback" runat="server" CommandName="Course" CommandArgument='<%# Eval("Feedback_Id") %>'><%# HttpUtility.HtmlEncode(Eval("FeedbackDescription").ToString()) %></asp:LinkButton>
                    <span id="activediv" runat="server">Activo <input type="checkbox" id="chkactive" runat="server" value='<%# Eval("Feedback_Id") %>' onclick="this.form.submit();" onserverchange="chkactive_ServerChange" /></span>
                    <asp:LinkButton ID="lnkYes" runat="server" CommandName="Yes" CommandArgument='<%# Eval("Feedback_Id") + "|" + Eval("User_Id") %>'>Aprobar</asp:LinkButton>
                    <asp:LinkButton ID="lnkNo" runat="server" CommandName="No" CommandArgument='<%# Eval("Feedback_Id") + "|" + Eval("User_Id") %>'>Rechazar</asp:LinkButton>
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
