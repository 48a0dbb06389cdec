<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="signout.aspx.cs" Inherits="TaldaNex.signout" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Welbefen</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
