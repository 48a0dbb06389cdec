<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="viewprofile.aspx.cs" Inherits="TaldaNex.profile.viewprofile" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdnuserid" runat="server" />
    <asp:HiddenField ID="hdnfollowerid" runat="server" />
    <asp:HiddenField ID="hdnfollowtext" runat="server" />
    <asp:HiddenField ID="hdnemail" runat="server" />
    <asp:HiddenField ID="hdnquery_userId" runat="server" />
    <div>
        <asp:Image ID="imguser" runat="server" Width="96" />
        <h1><asp:Label ID="lbluser" runat="server" /></h1>
        <asp:Label ID="lbllocation" runat="server" />
        <p><asp:Label ID="lbltitle" runat="server" /></p>
        <p><asp:Label ID="lbldesc" runat="server" /></p>
        <a id="facebook" runat="server">Facebook</a> <a id="Twitter" runat="server">Twitter</a> <a id="linkedin" runat="server">LinkedIn</a>
    </div>
    <div id="editdiv" runat="server" visible="false"><a id="lnkedit" runat="server" href="/settings/profileedit">Editar perfil</a></div>
    <div id="securitydiv" runat="server" visible="false"><a href="/settings/configuration">Cambiar contraseña</a> | <a id="paymet" runat="server" href="/settings/payment">Pagos</a></div>
    <div id="followdiv" runat="server" visible="false">
        <a id="A1" runat="server" href="#" onclick="return toggleFollow(this);">Seguir</a>
        | <a href="/panel/mensajes?to=<%= hdnquery_userId.Value %>">Enviar mensaje</a>
    </div>
    <div id="passwordpopup" style="display:none">
        <asp:TextBox ID="txtoldpassword" runat="server" TextMode="Password" /><asp:Label ID="lbloldpassword" runat="server" />
        <asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /><asp:Label ID="lblpassword" runat="server" />
        <asp:TextBox ID="txtcnfmpassword" runat="server" TextMode="Password" /><asp:Label ID="lblcnfmpassword" runat="server" />
        <asp:Button ID="btnchangepassword" runat="server" Text="Cambiar" />
    </div>
    <h3><asp:Label ID="lblfollowtext" runat="server" /> <span id="follow" runat="server"></span> <span id="followerscount" runat="server"></span></h3>
    <asp:Repeater ID="rptfollowers" runat="server">
        <ItemTemplate><a href='<%# Eval("FollowProfileUrl") %>' title='<%# Eval("FollowPerson") %>'><img src='<%# Eval("FollowImageUrl") %>' width="32" alt="" /> <%# Eval("FollowPerson") %></a> </ItemTemplate>
    </asp:Repeater>
    <asp:Label ID="lblnofollowers" runat="server" />
    <span id="spn_viewmore" runat="server"><a href="#" onclick="document.getElementById('viewmorefollowers').style.display='block';return false;">Ver más</a></span>
    <div id="viewmorefollowers" style="display:none">
        <asp:Repeater ID="rpt_viewmorefollowers" runat="server">
            <ItemTemplate><a href='<%# Eval("FollowProfileUrl") %>'><img src='<%# LoadFollowerImage(Eval("ProfilePhoto").ToString(), Eval("Email").ToString()) %>' width="32" alt="" /> <%# Eval("FirstName") %> <%# Eval("LastName") %></a> </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="divTeachingTitle" runat="server">
        <h3>Enseñando</h3>
        <div id="divTeachingEmpty" runat="server">Aún no enseña ningún curso.</div>
        <div id="divTeaching" runat="server">
            <asp:Repeater ID="rptTeaching" runat="server">
                <ItemTemplate><div><a href='<%# Eval("CoursePageUrl") %>'><%# Eval("Title") %></a> (<%# Eval("CategoryName") %>)</div></ItemTemplate>
            </asp:Repeater>
            <asp:Button ID="btnTeachingViewMore" runat="server" Text="Ver más" OnClick="btnTeachingViewMore_Click" />
        </div>
    </div>
    <div id="divLearningWhole" runat="server">
        <h3>Aprendiendo</h3>
        <div id="divLearningEmpty" runat="server">Aún no toma ningún curso.</div>
        <div id="divLearning" runat="server">
            <asp:Repeater ID="rptLearning" runat="server">
                <ItemTemplate><div><a href='<%# Eval("CoursePageUrl") %>'><%# Eval("Title") %></a> (<%# Eval("CategoryName") %>)</div></ItemTemplate>
            </asp:Repeater>
            <asp:Button ID="btnLearningViewMore" runat="server" Text="Ver más" OnClick="btnLearningViewMore_Click" />
        </div>
    </div>
    <script type="text/javascript">
        function toggleFollow(link) {
            var xhr = new XMLHttpRequest();
            xhr.open('POST', '/handlers/follow.ashx');
            xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            xhr.onload = function () { if (xhr.status == 200) link.innerHTML = xhr.responseText; else location.href = '/login'; };
            xhr.send('followerid=' + document.getElementById('<%= hdnfollowerid.ClientID %>').value);
            return false;
        }
    </script>
</asp:Content>
