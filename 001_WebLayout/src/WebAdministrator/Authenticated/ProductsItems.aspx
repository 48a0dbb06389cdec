<%@ Page Title="Item names" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AuthenticatedMaster.Master" AutoEventWireup="true" CodeBehind="ProductsItems.aspx.cs" Inherits="WebAdministrator.Authenticated.ProductItems" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Item names</h2>
    <asp:HiddenField ID="hfProductItem_Id" runat="server" Value="0" />
    <div id="LabelMessage" runat="server"></div>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    <p>Category:
        <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlCategory1_SelectedIndexChanged" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="ddlCategory1" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a level 1 category." Text="*" />
        <asp:DropDownList ID="ddlCategory2" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlCategory2_SelectedIndexChanged" />
        <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="ddlCategory2" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a level 2 category." Text="*" />
        <asp:DropDownList ID="ddlCategory3" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlCategory3_SelectedIndexChanged" />
        <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="ddlCategory3" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a level 3 category." Text="*" />
        <asp:DropDownList ID="ddlCategory4" runat="server" />
        <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="ddlCategory4" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a level 4 category." Text="*" />
    </p>
    <p>Item name: <asp:TextBox ID="txtProductItemName" runat="server" />
        <asp:RequiredFieldValidator ID="reqCategoryName" runat="server" ControlToValidate="txtProductItemName" ErrorMessage="Item name is required." Text="*" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Save" OnClick="btnSubmit_Click" /></p>
</asp:Content>
