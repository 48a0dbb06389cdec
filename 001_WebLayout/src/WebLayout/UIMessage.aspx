<%@ Page Title="Message" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="UIMessage.aspx.cs" Inherits="WebLayout.UIMessage" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <div id="div_pageMessage" runat="server"></div>
</asp:Content>
