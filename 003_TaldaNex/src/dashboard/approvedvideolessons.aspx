<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="approvedvideolessons.aspx.cs" Inherits="TaldaNex.dashboard.approvedvideolessions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="div_video_title" runat="server"></h1>
    <div id="div_wistia_player" runat="server" visible="false">Clase <%= hdn_videoid.Value %></div>
    <div id="div_youtubevideo" runat="server" visible="false"><iframe id="iframe_youtubelink" runat="server" width="560" height="315"></iframe></div>
    <asp:Repeater ID="rptVideoLessonList" runat="server" OnItemDataBound="rptVideoLessonList_ItemDataBound">
        <ItemTemplate>
            <div id="div_video_data" runat="server"><asp:Label ID="lbl_videotitle" runat="server" /> <asp:Label ID="lbl_videoduration" runat="server" /></div>
        </ItemTemplate>
    </asp:Repeater>
    <asp:HiddenField ID="hdn_videoid" runat="server" />
</asp:Content>
