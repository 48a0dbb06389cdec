<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCCourseComments.ascx.cs" Inherits="TaldaNex.usercontrols.WUCCourseComments" %>
<h2>Opiniones</h2>
<asp:Repeater ID="rptCourseComments" runat="server">
    <ItemTemplate>
        <div class="review">
            <a href='/perfil/<%# RebuildUrl(Eval("RPFirstName").ToString(), 100) %>-<%# RebuildUrl(Eval("RPLastName").ToString(), 100) %>/<%# Eval("RPUserId") %>'><%# Eval("RPFirstName") %> <%# Eval("RPLastName") %></a>
            <span class="stars"><%# RatedStarTags(Convert.ToInt32(Eval("RatingStar"))) %></span>
            <p><%# DoShort(HttpUtility.HtmlEncode(Eval("ReviewDescription").ToString()), 300, Convert.ToInt32(Eval("CourseReview_Id")), Convert.ToInt32(Eval("RPUserId"))) %></p>
        </div>
    </ItemTemplate>
</asp:Repeater>
<div id="DivNoComments" runat="server" style="display:none">Aún no hay opiniones de este curso.</div>
<div id="btnViewMore" runat="server" style="display:none">
    <asp:Button ID="btnViewMoreCourseReviews" runat="server" Text="Ver más opiniones" OnClick="btnViewMoreCourseReviews_Click" />
</div>
