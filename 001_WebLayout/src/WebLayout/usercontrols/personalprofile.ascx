<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="personalprofile.ascx.cs" Inherits="WebLayout.usercontrols.personalprofile" %>
<h2>Step 1: personal profile</h2>
<asp:ValidationSummary ID="Registration_Summary" runat="server" ValidationGroup="PersonalProfile" />
<div id="personalprofile_divMessage" runat="server"></div>
<p>First name: <asp:TextBox ID="txtFirstName" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtFirstName" ErrorMessage="First name is required." Text="*" ValidationGroup="PersonalProfile" /></p>
<p>Middle name: <asp:TextBox ID="txtMiddleName" runat="server" /></p>
<p>Last name: <asp:TextBox ID="txtLastName" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtLastName" ErrorMessage="Last name is required." Text="*" ValidationGroup="PersonalProfile" /></p>
<p>Gender: <asp:DropDownList ID="ddlGender" runat="server" /></p>
<p>Address: <asp:TextBox ID="txtAddress1" runat="server" /> <asp:TextBox ID="txtAddress2" runat="server" /></p>
<p>Telephone: <asp:TextBox ID="txtTelephone" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtTelephone" ErrorMessage="Telephone is required." Text="*" ValidationGroup="PersonalProfile" /></p>
<p>Mobile: <asp:TextBox ID="txtMobile" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtMobile" ErrorMessage="Mobile is required." Text="*" ValidationGroup="PersonalProfile" /></p>
<p>Fax: <asp:TextBox ID="txtFax" runat="server" /></p>
<p>Website: <asp:TextBox ID="txtWebsite" runat="server" /></p>
<p>Zip code: <asp:TextBox ID="txtZipcode" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtZipcode" ErrorMessage="Zip code is required." Text="*" ValidationGroup="PersonalProfile" /></p>
<p>Country: <asp:DropDownList ID="ddlCountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCountry_SelectedIndexChanged" />
    <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="ddlCountry" Operator="GreaterThan" ValueToCompare="0" Type="Integer" ErrorMessage="Select a country." Text="*" ValidationGroup="PersonalProfile" /></p>
<p>State: <asp:DropDownList ID="ddlState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlState_SelectedIndexChanged" />
    <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="ddlState" Operator="GreaterThan" ValueToCompare="0" Type="Integer" ErrorMessage="Select a state." Text="*" ValidationGroup="PersonalProfile" /></p>
<p>City: <asp:DropDownList ID="ddlCity" runat="server" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="ddlCity" Operator="GreaterThan" ValueToCompare="0" Type="Integer" ErrorMessage="Select a city." Text="*" ValidationGroup="PersonalProfile" /></p>
<p><asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" />
    <asp:Button ID="btnNext" runat="server" Text="Next" OnClick="btnNext_Click" ValidationGroup="PersonalProfile" /></p>
