<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCFileAttachments.ascx.cs" Inherits="TaldaNex.usercontrols.WUCFileAttachments" %>
<div id="AttachmentFiles" runat="server" style="display:none">
    <asp:Repeater ID="rptLessonManageResource" runat="server">
        <ItemTemplate><div><%# Eval("Title") %> (<%# Eval("FileName") %>)</div></ItemTemplate>
    </asp:Repeater>
</div>
<h3>Adjuntos</h3>
<div id="divdatacount" runat="server" style="display:none"></div>
<asp:Repeater ID="rptLessonResource" runat="server" OnItemCommand="rptLessonResource_ItemCommand">
    <ItemTemplate>
        <div class="attachment">
            Título: <asp:TextBox ID="txtfileTitle" runat="server" Text='<%# Eval("Title") %>' />
            <asp:FileUpload ID="FUResource" runat="server" />
            <asp:HiddenField ID="hfFile_Id" runat="server" Value='<%# Convert.ToInt64(Eval("Id")) > 0 ? Eval("Id").ToString() : "" %>' />
            <%# Eval("FileName") %>
            <%# GetResourceApprovalTag(Eval("ApprovalStatus").ToString(), Container.ItemIndex) %>
            <asp:LinkButton ID="lnkRemoveFile" runat="server" CommandName="removefile" CommandArgument='<%# Eval("Id") %>' Visible='<%# Convert.ToInt64(Eval("Id")) > 0 %>'>Eliminar</asp:LinkButton>
        </div>
    </ItemTemplate>
</asp:Repeater>
