<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="profileedit.aspx.cs" Inherits="TaldaNex.settings.profileedit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Editar perfil</h1>
    <asp:HiddenField ID="hdnuserid" runat="server" />
    <asp:HiddenField ID="hdnemail" runat="server" />
    <p><asp:Label ID="lblsucessmessage" runat="server" /></p>
    <div>
        <a id="imglocate" runat="server"><asp:Image ID="profileimage" runat="server" Width="96" /></a>
        <a id="aViewProfile" runat="server">Ver perfil</a>
        <p><asp:FileUpload ID="ProfilePicture" runat="server" onchange="uploadProfileImage(this)" />
            <asp:Button ID="btnchangeimage" runat="server" Text="Cambiar imagen" OnClick="btnchangeimage_Click" />
            <span id="profileImageResult"></span></p>
    </div>
    <p>Nombre: <asp:TextBox ID="txtfirstname" runat="server" /> <asp:Label ID="lbltxtfirstname" runat="server" /></p>
    <p>Apellido: <asp:TextBox ID="txtlastname" runat="server" /> <asp:Label ID="lbltxtlastname" runat="server" /></p>
    <p>Correo electrónico: <asp:Label ID="txtemail" runat="server" /></p>
    <p>Titular: <asp:TextBox ID="txttitle" runat="server" /> <asp:Label ID="lbltxttitle" runat="server" /></p>
    <p>Biografía:<br /><textarea id="txtdesc" runat="server" rows="5" cols="60"></textarea>
        <asp:Label ID="lblwordcountlabel" runat="server" /> <asp:Label ID="dynamiccount" runat="server" /> <asp:Label ID="lbldescerror" runat="server" /></p>
    <p>País: <asp:DropDownList ID="ddlcountries" runat="server">
        <asp:ListItem Value="" Text="" />
        <asp:ListItem Value="ARGENTINA" Text="Argentina" /><asp:ListItem Value="CHILE" Text="Chile" />
        <asp:ListItem Value="COLOMBIA" Text="Colombia" /><asp:ListItem Value="ESPAÑA" Text="España" />
        <asp:ListItem Value="ESTADOS UNIDOS" Text="Estados Unidos" /><asp:ListItem Value="MÉXICO" Text="México" />
        <asp:ListItem Value="PERÚ" Text="Perú" /><asp:ListItem Value="OTRO" Text="Otro" />
    </asp:DropDownList> <asp:Label ID="lblcountry" runat="server" /></p>
    <p>Idioma: <asp:DropDownList ID="ddllanguage" runat="server"><asp:ListItem Value="Español">Español</asp:ListItem><asp:ListItem Value="Inglés">Inglés</asp:ListItem></asp:DropDownList>
        <asp:Label ID="lbllanguage" runat="server" /></p>
    <p>Ciudad: <asp:TextBox ID="txtcity" runat="server" /> <asp:Label ID="lblcity" runat="server" /></p>
    <p>Facebook: <asp:TextBox ID="txtfacebook" runat="server" /></p>
    <p>Twitter: <asp:TextBox ID="txttwitter" runat="server" /></p>
    <p>LinkedIn: <asp:TextBox ID="txtlinkedin" runat="server" /></p>
    <p><asp:Button ID="btnsave" runat="server" Text="Guardar" OnClick="btnsave_Click" /></p>
    <div style="display:none">
        <asp:TextBox ID="txtoldpassword" runat="server" TextMode="Password" /><asp:Label ID="lbloldpassword" runat="server" />
        <asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /><asp:Label ID="lblpassword" runat="server" />
        <asp:TextBox ID="txtcnfmpassword" runat="server" TextMode="Password" /><asp:Label ID="lblcnfmpassword" runat="server" />
        <asp:Button ID="btnchangepassword" runat="server" Text="Cambiar" />
    </div>
    <script type="text/javascript">
        function uploadProfileImage(input) {
            if (!input.files.length) return;
            var data = new FormData();
            data.append('file', input.files[0]);
            var xhr = new XMLHttpRequest();
            xhr.open('POST', '/handlers/profileimage.ashx?EmailId=' + encodeURIComponent(document.getElementById('<%= hdnemail.ClientID %>').value) +
                '&UserId=' + document.getElementById('<%= hdnuserid.ClientID %>').value);
            xhr.onload = function () {
                if (xhr.responseText.indexOf('Error') == 0) document.getElementById('profileImageResult').innerHTML = xhr.responseText;
                else location.reload();
            };
            xhr.send(data);
        }
    </script>
</asp:Content>
