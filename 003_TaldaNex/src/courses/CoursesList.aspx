<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="CoursesList.aspx.cs" Inherits="TaldaNex.courses.CoursesList" %>
<%@ Register Src="~/usercontrols/WUCAddCourseComment.ascx" TagPrefix="uc" TagName="AddCourseComment" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"><script src="/Scripts/jquery-1.10.2.min.js"></script></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="div_video_title" runat="server"></h1>
    <p>por <span id="a_createdby" runat="server"></span> <span id="star_rating" runat="server"></span>
        | <a id="communidad" runat="server">Comunidad</a></p>
    <div id="div_wistia_player" runat="server"><video id="lessonvideo" controls="controls" width="640"></video></div>
    <div id="div_youtubevideo" runat="server"><iframe id="c" runat="server" width="640" height="360"></iframe></div>
    <p>
        <span id="divCurrentVideoProgressingTitle" runat="server"></span>
        <span id="divCurrentVideoProgressPercentage" runat="server"></span>
        <span id="divCurrentLessonId" runat="server" style="display:none"></span>
        <button type="button" onclick="lessonwatched()">Marcar como vista</button>
        <span id="button_forwardonestep" runat="server">Siguiente clase</span>
    </p>
    <h2>Clases</h2>
    <asp:Repeater ID="rptVideoLessonList" runat="server" OnItemDataBound="rptVideoLessonList_ItemDataBound">
        <ItemTemplate>
            <div id="div_video_data" runat="server" onclick='<%# "video_lessons(" + Eval("Video_Id") + ", \"" + Eval("hashed_Id") + "\", " + HttpUtility.JavaScriptStringEncode(Eval("Title").ToString(), true) + ", \"\")" %>'>
                <span id="div_traingle" runat="server"></span>
                <asp:Label ID="lbl_videotitle" runat="server" />
                <asp:Label ID="lbl_videoduration" runat="server" />
                <span id="divpercentage" runat="server" class='<%# "divpercentage_" + Eval("Video_Id") %>'>0%</span>
                <span id="div_completedstatus" runat="server"></span>
                <asp:HiddenField ID="hfHashed_Id" runat="server" Value='<%# Eval("hashed_Id") %>' />
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <ul>
        <li id="lidownload_attachment" runat="server"><a href='/handlers/courseattachment_zipdownload.ashx?id=<%= hdn_courseId.Value %>&userid=<%= hdn_loggeduserId.Value %>'>Descargar los archivos (zip)</a></li>
        <li id="linotepad" runat="server">
            Notas: <textarea id="notetext" rows="3" cols="60"></textarea>
            <span id="divNoteId" runat="server" style="display:none">0</span>
            <button type="button" onclick="note_save()">Guardar nota</button>
            <div id="notelist"></div>
        </li>
    </ul>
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
        lessonplayer('<%= div_youtubevideo.ClientID %>', '<%= c.ClientID %>', '<%= div_wistia_player.ClientID %>', '<%= divCurrentLessonId.ClientID %>', '<%= divNoteId.ClientID %>');
        starrating('<%= star_rating.ClientID %>');
    </script>
</asp:Content>
