<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCNewUserRegister.ascx.cs" Inherits="WebLayout.usercontrols.WUCNewUserRegister" %>
<asp:ValidationSummary ID="Registration_Summary" runat="server" ValidationGroup="Registration" />
<div id="registration_divMessage" runat="server"></div>
<p>First name: <asp:TextBox ID="txtFirstName" runat="server" />
    <asp:RequiredFieldValidator ID="RFVFirstName" runat="server" ControlToValidate="txtFirstName" ErrorMessage="First name is required." Text="*" ValidationGroup="Registration" /></p>
<p>Last name: <asp:TextBox ID="txtLastName" runat="server" />
    <asp:RequiredFieldValidator ID="RFVLastName" runat="server" ControlToValidate="txtLastName" ErrorMessage="Last name is required." Text="*" ValidationGroup="Registration" /></p>
<p>E-mail: <asp:TextBox ID="txtEmailId" runat="server" />
    <asp:RequiredFieldValidator ID="RFVEmail" runat="server" ControlToValidate="txtEmailId" ErrorMessage="E-mail is required." Text="*" ValidationGroup="Registration" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmailId" ErrorMessage="Invalid e-mail format." Text="*"
        ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ValidationGroup="Registration" /></p>
<p>Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtConfirmPassword" ControlToCompare="txtPassword" ErrorMessage="The passwords do not match." Text="*" ValidationGroup="Registration" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" ErrorMessage="Password is required." Text="*" ValidationGroup="Registration" /></p>
<p>Confirm password: <asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtConfirmPassword" ErrorMessage="Confirm the password." Text="*" ValidationGroup="Registration" /></p>
<p>I am a: <asp:RadioButtonList ID="rdbtnMemberRole" runat="server" RepeatDirection="Horizontal" /></p>
<p><asp:CheckBox ID="chkAgree" runat="server" Text="I agree to the terms and conditions." /></p>
<p><asp:Button ID="btnSubmit" runat="server" Text="Register" OnClick="btnSubmit_Click" ValidationGroup="Registration" /></p>
