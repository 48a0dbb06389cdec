<%@ Page Title="Supplier page" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="supplierpage.aspx.cs" Inherits="WebLayout.supplierpage" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Supplier page</h1>
</asp:Content>
