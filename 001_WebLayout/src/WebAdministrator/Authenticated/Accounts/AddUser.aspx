<%@ Page Title="User" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AuthenticatedMaster.Master" AutoEventWireup="true" CodeBehind="AddUser.aspx.cs" Inherits="WebAdministrator.Authenticated.Accounts.AddUser" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>User</h2>
    <p><a href="ManageUsers.aspx">Back to users</a></p>
    <asp:UpdatePanel ID="upPartialPost" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnSubmit" /><asp:PostBackTrigger ControlID="lnkbtnRemovePhoto" /></Triggers>
        <ContentTemplate>
            <div id="LabelMessage" runat="server" style="display: none"></div>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
            <p>E-mail: <asp:TextBox ID="txtEmail" runat="server" />
                <asp:RequiredFieldValidator ID="reqEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="E-mail is required." Text="*" />
                <asp:RegularExpressionValidator ID="regxEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Invalid e-mail." Text="*" /></p>
            <p>Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" ErrorMessage="Password is required." Text="*" /></p>
            <p>Confirm password: <asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="rfvConfirmPassword" runat="server" ControlToValidate="txtConfirmPassword" ErrorMessage="Confirm the password." Text="*" />
                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtConfirmPassword" ControlToCompare="txtPassword" ErrorMessage="The passwords differ." Text="*" /></p>
            <p>First name: <asp:TextBox ID="txtFirstName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtFirstName" ErrorMessage="First name is required." Text="*" /></p>
            <p>Last name: <asp:TextBox ID="txtLastName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtLastName" ErrorMessage="Last name is required." Text="*" /></p>
            <div id="divMyPhotoUpload" runat="server">Photo: <asp:FileUpload ID="FUPhoto" runat="server" /></div>
            <div id="divMyPhotoPreview" runat="server">Photo: <asp:Image ID="imgLogo" runat="server" />
                <asp:LinkButton ID="lnkbtnRemovePhoto" runat="server" CausesValidation="false" OnClick="lnkbtnRemovePhoto_Click" Text="Remove photo" /></div>
            <p><asp:CheckBox ID="chkbxActive" runat="server" Checked="true" Text="Active" />
                <asp:CheckBox ID="chkbxAnonymous" runat="server" Text="Anonymous" /></p>
            <p>Role: <asp:DropDownList ID="ddlRoleName" runat="server" /></p>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Save" OnClick="btnSubmit_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
