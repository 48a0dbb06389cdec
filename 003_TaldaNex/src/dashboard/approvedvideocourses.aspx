<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="approvedvideocourses.aspx.cs" Inherits="TaldaNex.dashboard.approvedvideocourses" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="div_course_title" runat="server"></h1>
    <p>Por <a id="a_createdby" runat="server"></a></p>
    <div id="div_wistia_player" runat="server" visible="false"><span id="divhidden_videohashId" runat="server" style="display:none"></span>
        <video controls width="560" src='<%= System.Configuration.ConfigurationManager.AppSettings["VideoServiceUrl"] %>/medias/<%= divhidden_videohashId.InnerHtml %>/file'></video></div>
    <div id="div_youtubevideo" runat="server" visible="false"><iframe id="iframe_youtubelink" runat="server" width="560" height="315"></iframe></div>
    <div id="div_default" runat="server" visible="false"><img id="img_default" runat="server" width="320" alt="" /></div>
    <div id="div_categorylogo" runat="server"><span id="spn_categoryname" runat="server"></span></div>
    <div id="div_videocount" runat="server"><span id="spn_videoscount" runat="server"></span> clases</div>
    <div id="div_course_description" runat="server"></div>
    <div><a id="a_profileurl" runat="server"><img id="img_profile" runat="server" width="64" alt="" /></a>
        <span id="spn_createdby" runat="server"></span> <span id="spn_headtitle" runat="server"></span></div>
    <asp:Repeater ID="rptVideosList" runat="server" OnItemDataBound="rptVideosList_ItemDataBound">
        <ItemTemplate>
            <div><a href='/dashboard/<%# RebuildUrl(spn_categoryname.InnerText, 300) %>/<%# RebuildUrl(Eval("course_title").ToString(), 300) %>/<%# Eval("Video_Id") %>/clases'><asp:Label ID="lbl_videotitle" runat="server" /></a>
                <asp:Label ID="lbl_videoduration" runat="server" /></div>
        </ItemTemplate>
    </asp:Repeater>
    <asp:HiddenField ID="hdncourse_Id" runat="server" />
    <asp:HiddenField ID="hdncourse_userId" runat="server" />
    <asp:HiddenField ID="hdn_coursetitle_url" runat="server" />
    <asp:HiddenField ID="hdn_permission" runat="server" />
    <asp:HiddenField ID="hdn_defaultvideoId" runat="server" />
</asp:Content>
