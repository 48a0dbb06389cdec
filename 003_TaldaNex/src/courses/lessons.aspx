<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="lessons.aspx.cs" Inherits="TaldaNex.courses.lessons" %>
<%@ Register Src="~/usercontrols/WUCAddCourseComment.ascx" TagPrefix="uc" TagName="AddCourseComment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="div_video_title" runat="server"></h1>
    <p>Avance del curso: <span id="spn_percentage" runat="server">0%</span> <span id="star_rating" runat="server"></span></p>
    <div id="div_wistia_player" runat="server"><video id="lessonvideo" controls="controls" width="640"></video></div>
    <div id="div_youtubevideo" runat="server"><iframe id="iframe_youtubelink" runat="server" width="640" height="360"></iframe></div>
    <p><span id="currentlesson" style="display:none"><%= Request.QueryString["lessonid"] %></span>
        <button type="button" onclick="lessonwatched()">Marcar como vista</button></p>
    <h2>Clases</h2>
    <asp:Repeater ID="rptVideoLessonList" runat="server" OnItemDataBound="rptVideoLessonList_ItemDataBound">
        <ItemTemplate>
            <div id="div_video_data" runat="server">
                <span id="div_traingle" runat="server"></span>
                <a href='/courses/lessons?lessonid=<%# Eval("Video_Id") %>'><asp:Label ID="lbl_videotitle" runat="server" /></a>
                <asp:Label ID="lbl_videoduration" runat="server" />
                <span id="divpercentage" runat="server">0%</span>
                <span id="div_completedstatus" runat="server"></span>
                <asp:HiddenField ID="hfHashed_Id" runat="server" Value='<%# Eval("hashed_Id") %>' />
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <div id="resourceUrl" runat="server">
        <h2>Archivos</h2>
        <asp:Repeater ID="rptattachments" runat="server">
            <ItemTemplate>
                <p><img src='<%# Eval("ImageUrl") %>' alt="" /> <a href='/handlers/AttachmentsDownload.ashx?id=<%# Eval("Id") %>&userid=<%= hdn_loggeduserId.Value %>'><%# Eval("Title") %></a></p>
            </ItemTemplate>
        </asp:Repeater>
        <a href='/handlers/courseattachment_zipdownload.ashx?id=<%= hdn_courseId.Value %>&userid=<%= hdn_loggeduserId.Value %>'>Descargar todo (zip)</a>
    </div>
    <p>Notas: <textarea id="notetext" rows="3" cols="60"></textarea>
        <span id="noteid" style="display:none">0</span>
        <button type="button" onclick="note_save()">Guardar nota</button></p>
    <div id="notelist"></div>
    <uc:AddCourseComment ID="AddCourseComment" runat="server" />
    <asp:HiddenField ID="hdn_videoid" runat="server" />
    <asp:HiddenField ID="hdn_courseId" runat="server" />
    <asp:HiddenField ID="hdn_loggeduserId" runat="server" />
    <asp:HiddenField ID="hdn_coursecreateduser_Id" runat="server" />
    <asp:HiddenField ID="hdn_coursetitleurl" runat="server" />
    <asp:HiddenField ID="hdn_coursetitle" runat="server" />
    <asp:HiddenField ID="hdn_coursedesc" runat="server" />
    <asp:HiddenField ID="hdn_courseimgpath" runat="server" />
    <asp:HiddenField ID="hdn_teachername" runat="server" />
    <script>
        var videoServiceUrl = '<%= System.Configuration.ConfigurationManager.AppSettings["VideoServiceUrl"] %>';
        lessonplayer('<%= div_youtubevideo.ClientID %>', '<%= iframe_youtubelink.ClientID %>', '<%= div_wistia_player.ClientID %>', 'currentlesson', 'noteid');
        starrating('<%= star_rating.ClientID %>');
    </script>
</asp:Content>
