<%@ Page Title="Sign in" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="signin.aspx.cs" Inherits="WebLayout.SignIn" %>
<%@ Register Src="~/usercontrols/WUCSignIn.ascx" TagPrefix="uc" TagName="SignIn" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Sign in</h1>
    <uc:SignIn ID="SignInControl1" runat="server" />
    <p><a href="/registration.aspx">Register</a></p>
</asp:Content>
