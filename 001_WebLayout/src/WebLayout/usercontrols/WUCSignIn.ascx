<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCSignIn.ascx.cs" Inherits="WebLayout.usercontrols.WUCSignIn" %>
<asp:Panel ID="pnlSignIn" runat="server" DefaultButton="btnSubmit">
<asp:ValidationSummary ID="VS_login" runat="server" ValidationGroup="SignIn" />
<div id="OutputMessage" runat="server" style="display: none"></div>
<p>E-mail: <asp:TextBox ID="txtEmailId" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtEmailId" ErrorMessage="E-mail is required." Text="*" ValidationGroup="SignIn" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmailId" ErrorMessage="Invalid e-mail format." Text="*"
        ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ValidationGroup="SignIn" /></p>
<p>Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" ErrorMessage="Password is required." Text="*" ValidationGroup="SignIn" /></p>
<p><asp:CheckBox ID="chkRememberMe" runat="server" Text="Remember me" /></p>
<p><asp:Button ID="btnSubmit" runat="server" Text="Sign in" OnClick="btnSubmit_Click" ValidationGroup="SignIn" /></p>
</asp:Panel>
