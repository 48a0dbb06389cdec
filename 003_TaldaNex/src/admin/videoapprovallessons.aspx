<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="videoapprovallessons.aspx.cs" Inherits="TaldaNex.admin.videoapprovallessons" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="/admin/videoapprovallist">Lecciones por aprobar</a></p>
    <h1 id="spn_coursetitle" runat="server"></h1>
    <div id="Rrepvideo" runat="server">
        <div id="div_wistia_player" runat="server"><video controls width="560" src='<%= System.Configuration.ConfigurationManager.AppSettings["VideoServiceUrl"] %>/medias/<%= hdn_defaulthashvideoId.Value %>/file'></video></div>
        <div id="divpromocontent" runat="server">
            <h2>Promoción</h2>
            <asp:Repeater ID="rptPendingPromoVideosLessons" runat="server" OnItemCommand="rptPending_ItemCommand">
                <ItemTemplate>
                    <p><%# Eval("Title") %> (<%# Eval("FileType") %>, <%# Eval("hashed_Id") %><%# Eval("VideoLink") %>)
                        <asp:LinkButton ID="lnkApprove" runat="server" CommandName="Approve" CommandArgument='<%# Eval("Video_Id") %>'>Aprobar</asp:LinkButton></p>
                </ItemTemplate>
            </asp:Repeater>
        </div>
        <div id="divlessonscontent" runat="server">
            <h2>Lecciones</h2>
            <asp:Repeater ID="rptPendingVideosLessons" runat="server" OnItemCommand="rptPending_ItemCommand">
                <ItemTemplate>
                    <p><%# Eval("Title") %> (<%# Eval("hashed_Id") %><%# Eval("VideoLink") %>)
                        <asp:LinkButton ID="lnkApprove" runat="server" CommandName="Approve" CommandArgument='<%# Eval("Video_Id") %>'>Aprobar</asp:LinkButton></p>
                </ItemTemplate>
            </asp:Repeater>
        </div>
    </div>
    <div id="resourceUrl" runat="server">
        <h2>Adjuntos</h2>
        <asp:Repeater ID="rptattachments" runat="server" OnItemCommand="rptPending_ItemCommand">
            <ItemTemplate>
                <p><img src='<%# Eval("ImageUrl") %>' alt="" /> <%# Eval("Title") %> (<%# Eval("FileName") %>)
                    <asp:LinkButton ID="lnkApprove" runat="server" CommandName="Approve" CommandArgument='<%# Eval("Id") %>'>Aprobar</asp:LinkButton></p>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <asp:HiddenField ID="hdn_defaulthashvideoId" runat="server" />
    <asp:HiddenField ID="hdn_defaultvideo" runat="server" />
    <asp:HiddenField ID="hf_course_id" runat="server" />
</asp:Content>
