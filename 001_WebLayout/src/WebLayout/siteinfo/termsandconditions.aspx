<%@ Page Title="Terms and conditions" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="termsandconditions.aspx.cs" Inherits="WebLayout.siteinfo.termsandconditions" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Terms and conditions</h1>
</asp:Content>
