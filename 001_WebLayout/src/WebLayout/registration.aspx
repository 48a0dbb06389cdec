<%@ Page Title="Register" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="_cs.cs" Inherits="WebLayout.Registration" %>
<%@ Register Src="~/usercontrols/WUCNewUserRegister.ascx" TagPrefix="uc" TagName="NewUserRegister" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Register</h1>
    <uc:NewUserRegister ID="NewUser1" runat="server" />
</asp:Content>
