<%@ Page Title="My account" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="AccountNotifications.aspx.cs" Inherits="WebLayout.AccountNotifications" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <div id="div_Account_Resend_EmailVerification" runat="server">
        <p>Your e-mail address is not verified yet. Follow the link in the verification mail we sent you, or have it sent again.</p>
        <asp:Button ID="btnResendVerifyLink" runat="server" Text="Resend the verification mail" CausesValidation="false" OnClick="btnResendVerifyLink_Click" />
    </div>
    <div id="div_Account_Verified" runat="server">
        <p>Your account <span id="label_UserName" runat="server"></span> is verified.</p>
    </div>
</asp:Content>
