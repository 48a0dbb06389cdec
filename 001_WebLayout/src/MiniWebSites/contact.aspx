<%@ Page Language="C#" MasterPageFile="~/MiniWebs.Master" AutoEventWireup="true" CodeBehind="contact.aspx.cs" Inherits="MiniWebSites.contact" %>
<%@ Register Src="~/UserControls/MiniWebW-UC-Contact-us.ascx" TagPrefix="uc" TagName="ContactUs" %>
<asp:Content ID="ContactContent" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:ContactUs ID="ContactUs1" runat="server" />
</asp:Content>
