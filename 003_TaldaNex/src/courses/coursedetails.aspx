<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="coursedetails.aspx.cs" Inherits="TaldaNex.courses.coursedetails" %>
<%@ Register Src="~/usercontrols/WUCCourseComments.ascx" TagPrefix="uc" TagName="CourseComments" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="div_course_title" runat="server"></h1>
    <p>por <a id="a_createdby" runat="server"></a>
        <button type="button" onclick="learner('follow', { followid: document.getElementById('<%= hdncourse_userId.ClientID %>').value }); this.innerHTML = 'Siguiendo';">Seguir</button>
        <span id="star_rating" runat="server"></span></p>
    <div id="div_wistia_player" runat="server">
        <div id="divhidden_videohashId" runat="server" style="display:none"></div>
        <video id="promovideo" controls="controls" width="480"></video>
    </div>
    <div id="div_youtubevideo" runat="server"><iframe id="iframe_youtubelink" runat="server" width="480" height="270"></iframe></div>
    <div id="div_default" runat="server"><img id="img_default" runat="server" width="480" alt="" /></div>
    <div id="div_price" runat="server">
        Precio: <span id="spn_course_price" runat="server"></span>
        <button id="btn_cart" runat="server" type="button" onclick="cartadd()">Añadir al carrito</button>
    </div>
    <div id="div_freeprice" runat="server">
        Gratis <button id="btn_free" runat="server" type="button" onclick="enrolfree()">Inscribirse</button>
    </div>
    <span id="spncourse_enrolled" runat="server" style="display:none">Ya estás inscrito en este curso.</span>
    <p><button type="button" onclick="learner('wishlist', { courseid: courseid() }); this.innerHTML = 'En tu lista de deseos';">Añadir a la lista de deseos</button></p>
    <p><span id="div_categorylogo" runat="server"></span> <span id="spn_categoryname" runat="server"></span></p>
    <div id="div_videocount" runat="server"><span id="spn_videoscount" runat="server"></span> clases, <span id="spn_studentcount" runat="server">0</span> estudiantes</div>
    <div id="div_course_description" runat="server"></div>
    <p><a id="a_profileurl" runat="server"><img id="img_profile" runat="server" width="48" alt="" /> <span id="spn_createdby" runat="server"></span></a> <span id="spn_headtitle" runat="server"></span></p>
    <h2>Clases</h2>
    <asp:Repeater ID="rptVideosList" runat="server" OnItemDataBound="rptVideosList_ItemDataBound">
        <ItemTemplate>
            <div class="lesson">
                <a href='<%# hdn_permission.Value == "yes" ? "/cursos/" + RebuildUrl(spn_categoryname.InnerHtml, 300) + "/" + hdn_coursetitle_url.Value + "/" + Eval("Video_Id") + "/clases" : "#" %>'><asp:Label ID="lbl_videotitle" runat="server" /></a>
                <asp:Label ID="lbl_videoduration" runat="server" />
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <div id="reviewform" style='display:<%= hdn_permission.Value == "yes" ? "block" : "none" %>'>
        <h2>Tu opinión</h2>
        <select id="review_rating"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select>
        <textarea id="review_text" rows="3" cols="60"></textarea>
        <button type="button" onclick="review()">Enviar opinión</button> <span id="review_result"></span>
    </div>
    <uc:CourseComments ID="CourseComments1" runat="server" />
    <asp:HiddenField ID="hdncourse_Id" runat="server" />
    <asp:HiddenField ID="hdncourse_userId" runat="server" />
    <asp:HiddenField ID="hdn_coursetitle_url" runat="server" />
    <asp:HiddenField ID="hdn_Coursetitleforemail" runat="server" />
    <asp:HiddenField ID="hdn_permission" runat="server" />
    <asp:HiddenField ID="hdn_defaultvideoId" runat="server" />
    <script>
        function courseid() { return document.getElementById('<%= hdncourse_Id.ClientID %>').value; }
        function cartadd() { learner('cartadd', { courseid: courseid() }); location.href = '/cart'; }
        function enrolfree() {
            if (learner('enrol', { courseid: courseid() }) > 0)
                location.href = '/cursos/<%= RebuildUrl(spn_categoryname.InnerHtml, 300) %>/<%= hdn_coursetitle_url.Value %>/' + document.getElementById('<%= hdn_defaultvideoId.ClientID %>').value + '/clases';
        }
        function review() {
            var saved = learner('review', { courseid: courseid(), rating: document.getElementById('review_rating').value, comment: document.getElementById('review_text').value });
            document.getElementById('review_result').innerHTML = saved > 0 ? 'Gracias, tu opinión espera aprobación.' : 'No se pudo guardar.';
        }
        var hash = document.getElementById('<%= divhidden_videohashId.ClientID %>');
        if (hash && hash.innerHTML) document.getElementById('promovideo').src = '<%= System.Configuration.ConfigurationManager.AppSettings["VideoServiceUrl"] %>/medias/' + hash.innerHTML + '/file';
        starrating('<%= star_rating.ClientID %>');
    </script>
</asp:Content>
