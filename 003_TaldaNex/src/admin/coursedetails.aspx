<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="CourseDetails.aspx.cs" Inherits="TaldaNex.admin.coursedetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="/admin/courseslist">Lista de cursos</a></p>
    <h1 id="div_course_title" runat="server"></h1>
    <div id="div_wistia_player" runat="server" visible="false"><span id="divhidden_videohashId" runat="server" style="display:none"></span>
        <video controls width="560" src='<%= System.Configuration.ConfigurationManager.AppSettings["VideoServiceUrl"] %>/medias/<%= divhidden_videohashId.InnerHtml %>/file'></video></div>
    <div id="div_youtubevideo" runat="server"><iframe id="iframe_youtubelink" runat="server" width="560" height="315"></iframe></div>
    <div id="div_default" runat="server"><img id="img_default" runat="server" alt="" /></div>
    <div id="div_categorylogo" runat="server"><span id="spn_categoryname" runat="server"></span></div>
    <div id="div_videocount" runat="server">Lecciones: <span id="spn_videoscount" runat="server"></span></div>
    <p>Alumnos: <span id="spn_studentcount" runat="server"></span></p>
    <div id="div_course_description" runat="server"></div>
    <p><img id="img_profile" runat="server" alt="" width="60" /> <span id="spn_createdby" runat="server"></span> <span id="spn_headtitle" runat="server"></span></p>
    <ul>
        <asp:Repeater ID="rptVideosList" runat="server" OnItemDataBound="rptVideosList_ItemDataBound">
            <ItemTemplate>
                <li><a href='<%# "/admin/lessons/" + RebuildUrl(Eval("Title").ToString(), 300) + "/" + Eval("Video_Id") %>'><asp:Label ID="lbl_videotitle" runat="server" /></a> <asp:Label ID="lbl_videoduration" runat="server" /></li>
            </ItemTemplate>
        </asp:Repeater>
    </ul>
    <asp:HiddenField ID="hdncourse_Id" runat="server" />
    <asp:HiddenField ID="hdncourse_userId" runat="server" />
    <asp:HiddenField ID="hdn_coursetitle_url" runat="server" />
    <asp:HiddenField ID="hdn_permission" runat="server" />
    <asp:HiddenField ID="hdn_defaultvideoId" runat="server" />
</asp:Content>
