<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="lessons.aspx.cs" Inherits="TaldaNex.admin.lessons" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href='<%= "/admin/coursedetails/curso/" + hdn_courseId.Value %>'>Volver al curso</a></p>
    <h1 id="div_video_title" runat="server"></h1>
    <div id="div_wistia_player" runat="server"><video id="lessonvideo" controls width="560"></video><asp:HiddenField ID="hdn_videoid" runat="server" /></div>
    <div id="div_youtubevideo" runat="server"><iframe id="iframe_youtubelink" runat="server" width="560" height="315"></iframe></div>
    <ul>
        <asp:Repeater ID="rptVideoLessonList" runat="server" OnItemDataBound="rptVideoLessonList_ItemDataBound">
            <ItemTemplate>
                <li><div id="div_video_data" runat="server" data-video='<%# Eval("Video_Id") %>' data-hash='<%# Eval("hashed_Id") %>'><a href='<%# "/admin/lessons/leccion/" + Eval("Video_Id") %>'><asp:Label ID="lbl_videotitle" runat="server" /></a> <asp:Label ID="lbl_videoduration" runat="server" /></div></li>
            </ItemTemplate>
        </asp:Repeater>
    </ul>
    <div id="resourceUrl" runat="server">
        <asp:Repeater ID="rptattachments" runat="server">
            <ItemTemplate>
                <a href='<%# "/handlers/AttachmentsDownload.ashx?userid=0&id=" + Eval("Id") %>'><img src='<%# Eval("ImageUrl") %>' alt="" /> <%# Eval("Title") %></a>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <asp:HiddenField ID="hdn_courseId" runat="server" />
    <script type="text/javascript">
        var lessonvideo = document.getElementById('lessonvideo');
        var lessonitems = document.querySelectorAll('[data-video]');
        for (var i = 0; lessonvideo && i < lessonitems.length; i++)
            if (lessonitems[i].getAttribute('data-video') == document.getElementById('<%= hdn_videoid.ClientID %>').value)
                lessonvideo.src = '<%= System.Configuration.ConfigurationManager.AppSettings["VideoServiceUrl"] %>/medias/' + lessonitems[i].getAttribute('data-hash') + '/file';
    </script>
</asp:Content>
