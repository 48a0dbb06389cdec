<%@ Page Title="Shop administration - Sign in" Language="C#" ValidateRequest="false" MasterPageFile="~/admin/account/Default.master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="Shopping.admin.account.login" %>
<asp:Content ID="LoginContent" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Sign in</h2>
    <p>User name: <asp:TextBox ID="txtUserName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="User name is required." Display="Dynamic" /></p>
    <p>Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" ErrorMessage="Password is required." Display="Dynamic" /></p>
    <p><asp:CheckBox ID="Persist" runat="server" Text="Remember me" /></p>
    <p><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></p>
    <p><asp:Label ID="Msg" runat="server" /></p>
</asp:Content>
