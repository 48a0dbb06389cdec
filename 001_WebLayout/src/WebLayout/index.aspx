<%@ Page Title="B2B marketplace" Language="C#" MasterPageFile="~/MasterPages/MainPage.master" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="WebLayout.index" %>
<%@ Register Src="~/usercontrols/DefaultContentControl.ascx" TagPrefix="uc" TagName="DefaultContent" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <uc:DefaultContent ID="DefaultContent1" runat="server" />
</asp:Content>
