<%@ Page Title="Member e-mail verification" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="MemberEmailVerification.aspx.cs" Inherits="WebLayout.MemberEmailVerification" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Member e-mail verification</h1>
</asp:Content>
