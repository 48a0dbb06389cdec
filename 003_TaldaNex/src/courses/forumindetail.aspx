<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="forumindetail.aspx.cs" Inherits="TaldaNex.courses.forumindetail" %>
<%@ Register Src="~/usercontrols/WUCAddCourseComment.ascx" TagPrefix="uc" TagName="AddCourseComment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="coursetitle" runat="server"></h1>
    <p><img id="userImage" runat="server" width="32" alt="" /> <span id="username" runat="server"></span> <span id="user" runat="server"></span>
        <span id="course_owner_userid" runat="server" style="display:none"></span> <span id="star_rating" runat="server"></span></p>
    <p><a id="clasespage" runat="server">Clases</a> | <a id="classmates" runat="server">Compañeros</a> | <a id="forumdiscussion" runat="server">Foro</a> | <a id="comnuidad" runat="server">Comunidad</a>
        | <a id="btnBackToCommunityList" runat="server">Volver a los temas</a></p>
    <h2 id="txtDiscussionTopicTitle" runat="server"></h2>
    <div id="txtDiscussionTopicDescription" runat="server"></div>
    <p><img id="imgDiscussionTopicOwnerProfile" runat="server" width="32" alt="" /> <span id="lblDiscussionTopicOwnerProfileName" runat="server"></span>
        <span id="lblDiscussionTopicOwnerProfileDesignation" runat="server"></span> <span id="lblDiscussionTopicPublishedDate" runat="server"></span>
        <span id="lblDiscussionTopicCommentsCount" runat="server"></span></p>
    <asp:Repeater ID="rptDiscussionComments" runat="server">
        <ItemTemplate>
            <div class="comment" comment_id='<%# Eval("Comment_Id") %>'>
                <p><%# Eval("UserName") %>: <%# HttpUtility.HtmlEncode(Eval("Description").ToString()) %></p>
                <a href="javascript:void(0)" onclick="replies(this)"><%# Eval("ResponsesCount") %> respuestas</a>
                <div class="responses"></div>
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <p><img id="imglLoggedProfile_Discussion" runat="server" width="32" alt="" />
        <textarea id="txtComment" runat="server" rows="3" cols="60"></textarea>
        <span id="btnAddComment" runat="server" onclick="comment(this)" style="cursor:pointer">Comentar</span></p>
    <div id="divDummyResponse" runat="server" style="display:none"></div>
    <asp:TextBox ID="txt_topic" runat="server" Visible="false" />
    <asp:TextBox ID="txt_discription" runat="server" Visible="false" />
    <asp:Button ID="btn_newdiscussion" runat="server" Visible="false" />
    <asp:TextBox ID="msgbox" runat="server" TextMode="MultiLine" Visible="false" />
    <uc:AddCourseComment ID="AddCourseComment" runat="server" />
    <asp:HiddenField ID="hfcourseid" runat="server" />
    <asp:HiddenField ID="hfuserid" runat="server" />
    <asp:HiddenField ID="hfreceiverid" runat="server" />
    <script>var dummyResponse = '<%= divDummyResponse.ClientID %>', commentBox = '<%= txtComment.ClientID %>';</script>
</asp:Content>
