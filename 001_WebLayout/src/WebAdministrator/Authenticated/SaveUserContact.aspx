<%@ Page Title="Contact" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/SelectedAccount.Master" AutoEventWireup="true" CodeBehind="SaveUserContact.aspx.cs" Inherits="WebAdministrator.Authenticated.SaveUserContact" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Contact</h2>
    <div id="LabelMessage" runat="server"></div>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    <p>Address 1: <asp:TextBox ID="txtAddress1" runat="server" />
        <asp:RequiredFieldValidator ID="reqAddress1" runat="server" ControlToValidate="txtAddress1" ErrorMessage="Address 1 is required." Text="*" /></p>
    <p>Address 2: <asp:TextBox ID="txtAddress2" runat="server" />
        <asp:RequiredFieldValidator ID="reqAddress2" runat="server" ControlToValidate="txtAddress2" ErrorMessage="Address 2 is required." Text="*" /></p>
    <p>Country: <asp:DropDownList ID="ddlCountry" runat="server" AutoPostBack="true" CausesValidation="false" DataTextField="CountryName" DataValueField="Id" OnSelectedIndexChanged="ddlCountry_SelectedIndexChanged" />
        <asp:CompareValidator ID="cvCountry" runat="server" ControlToValidate="ddlCountry" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a country." Text="*" /></p>
    <p>State: <asp:DropDownList ID="ddlState" runat="server" AutoPostBack="true" CausesValidation="false" DataTextField="StateName" DataValueField="Id" OnSelectedIndexChanged="ddlState_SelectedIndexChanged" />
        <asp:CompareValidator ID="cvState" runat="server" ControlToValidate="ddlState" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a state." Text="*" /></p>
    <p>City: <asp:DropDownList ID="ddlCity" runat="server" DataTextField="CityName" DataValueField="Id" />
        <asp:CompareValidator ID="cvCity" runat="server" ControlToValidate="ddlCity" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a city." Text="*" /></p>
    <p>Zip code: <asp:TextBox ID="txtZipCode" runat="server" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtZipCode" ValidationExpression="[0-9A-Za-z -]{3,10}" ErrorMessage="Invalid zip code." Text="*" /></p>
    <p>Contact type: <asp:DropDownList ID="ddlContactType" runat="server" />
        <asp:CompareValidator ID="cvContactType" runat="server" ControlToValidate="ddlContactType" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a contact type." Text="*" /></p>
    <p>Telephone: <asp:TextBox ID="txtTelephone" runat="server" /></p>
    <p>Mobile: <asp:TextBox ID="txtMobileNo" runat="server" /></p>
    <p>Fax: <asp:TextBox ID="txtFax" runat="server" /></p>
    <p>Web site: <asp:TextBox ID="txtWebSite" runat="server" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtWebSite" ValidationExpression="(https?://)?[\w.-]+\.[A-Za-z]{2,}(/\S*)?" ErrorMessage="Invalid web site." Text="*" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Save" OnClick="btnSubmit_Click" /></p>
</asp:Content>
