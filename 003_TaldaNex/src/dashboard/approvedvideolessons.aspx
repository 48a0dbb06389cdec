<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="approvedvideolessons.aspx.cs" Inherits="TaldaNex.dashboard.approvedvideolessions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="div_video_title" runat="server"></h1>
    <div id="div_wistia_player" runat="server" visible="false"><video id="lessonvideo" controls width="560"></video></div>
    <div id="div_youtubevideo" runat="server" visible="false"><iframe id="iframe_youtubelink" runat="server" width="560" height="315"></iframe></div>
    <asp:Repeater ID="rptVideoLessonList" runat="server" OnItemDataBound="rptVideoLessonList_ItemDataBound">
        <ItemTemplate>
            <div id="div_video_data" runat="server" data-video='<%# Eval("Video_Id") %>' data-hash='<%# Eval("hashed_Id") %>'>
                <a href='../<%# Eval("Video_Id") %>/clases'><asp:Label ID="lbl_videotitle" runat="server" /></a> <asp:Label ID="lbl_videoduration" runat="server" /></div>
        </ItemTemplate>
    </asp:Repeater>
    <asp:HiddenField ID="hdn_videoid" runat="server" />
    <script type="text/javascript">
        var lessonvideo = document.getElementById('lessonvideo');
        var lessonitems = document.querySelectorAll('[data-video]');
        for (var i = 0; lessonvideo && i < lessonitems.length; i++)
            if (lessonitems[i].getAttribute('data-video') == document.getElementById('<%= hdn_videoid.ClientID %>').value)
                lessonvideo.src = '<%= System.Configuration.ConfigurationManager.AppSettings["VideoServiceUrl"] %>/medias/' + lessonitems[i].getAttribute('data-hash') + '/file';
    </script>
</asp:Content>
