<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adminlogin.aspx.cs" Inherits="TaldaNex.admin.adminlogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Administrator login - Welbefen</title>
    <link id="lnkfavicon" runat="server" rel="icon" href="/img/favicon.ico" />
    <link id="lnkficon" runat="server" rel="shortcut icon" href="/img/favicon.ico" />
</head>
<body>
    <form id="form1" runat="server" action="/adminlogin">
        <a id="imgLogo_Clck" runat="server" href="/">Welbefen</a>
        <h1>Administrador</h1>
        <p>Correo electrónico: <input type="text" id="txt_adminemail" runat="server" /></p>
        <p>Contraseña: <asp:TextBox ID="txt_adminpwd" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnAdminLogin" runat="server" Text="Ingresar" OnClick="btnAdminLogin_Click" /></p>
        <p><asp:Label ID="lbl_adminerror" runat="server" /></p>
    </form>
</body>
</html>
