<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="uploadvideos.aspx.cs" Inherits="TaldaNex.courses.uploadvideos" %>
<%@ Register Src="~/usercontrols/WUCFileAttachments.ascx" TagPrefix="uc" TagName="WUCFileAttachments" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="divApprovalPendingCourse" runat="server" style="display:none"></div>
    <div id="divApprovalAcceptedCourse" runat="server" style="display:none">
        <h1 id="divCourseTitle" runat="server"></h1>
        <div id="divhfcourseid" runat="server" style="display:none"></div>
        <div id="divUploadImage" runat="server">
            <img id="imgPromoImage" runat="server" width="320" alt="" />
            <p>Imagen del curso: <input type="file" id="fuPromoImage" accept="image/*" onchange="uploadPromoImage(this)" /> <span id="promoImageResult"></span></p>
        </div>
        <div id="divUpload" runat="server">
            <div id="divUploadVideo" runat="server">
                <h3>Vídeo promocional</h3>
                Título: <asp:TextBox ID="txtPromoVideoTitle" runat="server" />
                <asp:HiddenField ID="hfPromoVideo_Id" runat="server" />
                <span id="divPromoVideoId" runat="server" style="display:none"></span>
                <asp:FileUpload ID="FUNEWPROMO" runat="server" />
                <span id="divpromofilenamedisplay" runat="server"></span>
                <span id="divPromoVideoStatus" runat="server"></span>
                <span id="divPX" runat="server"></span>
                <asp:LinkButton ID="lnkRemovePromoVideo" runat="server" OnClick="lnkRemovePromoVideo_Click" style="display:none" />
                <h3>Imagen promocional opcional</h3>
                Título: <asp:TextBox ID="txtPromooptional_imageTitle" runat="server" />
                <asp:HiddenField ID="hfPromooptional_image_Id" runat="server" />
                <span id="divPromooptional_imageId" runat="server" style="display:none"></span>
                <asp:FileUpload ID="FUPromoOptionalImage" runat="server" />
                <span id="divpromooptionalfilenamedisplay" runat="server"></span>
                <span id="divPromooptional_imageStatus" runat="server"></span>
                <span id="divPoptionalimageX" runat="server"></span>
                <asp:LinkButton ID="lnkRemovePromoImage" runat="server" OnClick="lnkRemovePromoImage_Click" style="display:none" />
                <h3>Clases</h3>
                <asp:Repeater ID="rptLessonVideos" runat="server" OnItemCommand="rptLessonVideos_ItemCommand">
                    <ItemTemplate>
                        <div class="lesson">
                            Título: <asp:TextBox ID="txtVideoTitle" runat="server" Text='<%# Eval("Title") %>' />
                            <asp:FileUpload ID="FUVideo" runat="server" />
                            <asp:HiddenField ID="hfVideo_Id" runat="server" Value='<%# Convert.ToInt64(Eval("Video_Id")) > 0 ? Eval("Video_Id").ToString() : "" %>' />
                            <%# Eval("FileName") %>
                            <%# GetVideoApprovalTag(Eval("ApprovalStatus").ToString(), Container.ItemIndex) %>
                            <asp:LinkButton ID="lnkRemoveVideo" runat="server" CommandName="removevideo" CommandArgument='<%# Eval("Video_Id") %>' Visible='<%# Convert.ToInt64(Eval("Video_Id")) > 0 && Eval("ApprovalStatus").ToString() != "1" %>'>Eliminar</asp:LinkButton>
                        </div>
                    </ItemTemplate>
                </asp:Repeater>
            </div>
            <uc:WUCFileAttachments ID="FileAttatchments" runat="server" />
            <p><asp:Button ID="btnSubmit" runat="server" Text="Subir" OnClick="btnSubmit_Click" /></p>
        </div>
        <div id="divUploadReportResult" runat="server" style="display:none">
            <div id="divSummary" runat="server"></div>
            <p><a href="<%= Request.RawUrl %>">Volver</a></p>
        </div>
    </div>
    <script type="text/javascript">
        function uploadPromoImage(input) {
            if (!input.files.length) return;
            var data = new FormData();
            data.append('file', input.files[0]);
            var xhr = new XMLHttpRequest();
            xhr.open('POST', '/handlers/promoimage.ashx?courseid=' + document.getElementById('<%= divhfcourseid.ClientID %>').innerHTML);
            xhr.onload = function () {
                if (xhr.responseText.indexOf('Error') == 0) { document.getElementById('promoImageResult').innerHTML = xhr.responseText; return; }
                document.getElementById('<%= imgPromoImage.ClientID %>').src = xhr.responseText;
            };
            xhr.send(data);
        }
        function bindRemove(cssClass, target) {
            var icons = document.getElementsByClassName(cssClass);
            for (var i = 0; i < icons.length; i++)
                icons[i].onclick = function () { if (confirm('¿Eliminar permanentemente?')) __doPostBack(target, ''); };
        }
        bindRemove('promo-video-px', '<%= lnkRemovePromoVideo.UniqueID %>');
        bindRemove('promo-optional_image-px', '<%= lnkRemovePromoImage.UniqueID %>');
    </script>
</asp:Content>
