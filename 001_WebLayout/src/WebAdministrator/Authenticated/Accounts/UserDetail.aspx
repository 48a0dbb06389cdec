<%@ Page Title="User detail" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AuthenticatedMaster.Master" AutoEventWireup="true" CodeBehind="UserDetail.aspx.cs" Inherits="WebAdministrator.Authenticated.Accounts.UserDetail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>User detail</h2>
    <p><a href="ManageUsers.aspx">Back to users</a></p>
    <div id="tabs-user-profile">
        <ul>
            <li><a href="#tab-account">Account</a></li>
            <li><a href="#tab-company">Company profile</a></li>
            <li><a href="#tab-products">Products</a></li>
            <li><a href="#tab-contacts">Contacts</a></li>
        </ul>
        <div id="tab-account">
            <h3>Account</h3>
            <div id="LabelAccountMessage" runat="server" style="display: none"></div>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="Account" />
            <p>E-mail: <asp:TextBox ID="txtEmail" runat="server" />
                <asp:RequiredFieldValidator ID="reqEmail" runat="server" ControlToValidate="txtEmail" ValidationGroup="Account" ErrorMessage="E-mail is required." Text="*" />
                <asp:RegularExpressionValidator ID="regxEmail" runat="server" ControlToValidate="txtEmail" ValidationGroup="Account" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Invalid e-mail." Text="*" /></p>
            <p>Password: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" ValidationGroup="Account" ErrorMessage="Password is required." Text="*" /></p>
            <p>Confirm password: <asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="rfvConfirmPassword" runat="server" ControlToValidate="txtConfirmPassword" ValidationGroup="Account" ErrorMessage="Confirm the password." Text="*" />
                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtConfirmPassword" ControlToCompare="txtPassword" ValidationGroup="Account" ErrorMessage="The passwords differ." Text="*" /></p>
            <p>First name: <asp:TextBox ID="txtFirstName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtFirstName" ValidationGroup="Account" ErrorMessage="First name is required." Text="*" /></p>
            <p>Last name: <asp:TextBox ID="txtLastName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtLastName" ValidationGroup="Account" ErrorMessage="Last name is required." Text="*" /></p>
            <div id="divMyPhotoUpload" runat="server">Photo: <asp:FileUpload ID="FUPhoto" runat="server" /></div>
            <div id="divMyPhotoPreview" runat="server">Photo: <asp:Image ID="imgAccountLogo" runat="server" />
                <asp:LinkButton ID="lnkbtnAccountRemovePhoto" runat="server" CausesValidation="false" OnClick="lnkbtnAccountRemovePhoto_Click" Text="Remove photo" /></div>
            <p><asp:CheckBox ID="chkbxActive" runat="server" Checked="true" Text="Active" />
                <asp:CheckBox ID="chkbxAnonymous" runat="server" Text="Anonymous" /></p>
            <p>Role: <asp:DropDownList ID="ddlRoleName" runat="server" /></p>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Save account" ValidationGroup="Account" OnClick="btnSubmit_Click" /></p>
        </div>
        <div id="tab-company">
            <h3>Company profile</h3>
            <div id="LabelProfileMessage" runat="server" style="display: none"></div>
            <asp:ValidationSummary ID="ValidationSummary2" runat="server" ValidationGroup="Profile" />
            <p>Company name: <asp:TextBox ID="txtCompanyName" runat="server" />
                <asp:RequiredFieldValidator ID="reqCompanyName" runat="server" ControlToValidate="txtCompanyName" ValidationGroup="Profile" ErrorMessage="Company name is required." Text="*" /></p>
            <p>Introduction: <asp:TextBox ID="txtIntroduction" runat="server" TextMode="MultiLine" />
                <asp:RequiredFieldValidator ID="rfvIntroduction" runat="server" ControlToValidate="txtIntroduction" ValidationGroup="Profile" ErrorMessage="Introduction is required." Text="*" /></p>
            <div id="divProfileImageUpload" runat="server">Logo: <asp:FileUpload ID="fuProfileLogo" runat="server" />
                <asp:CompareValidator ID="cvCompanyLogoUpload" runat="server" ControlToValidate="fuProfileLogo" Operator="DataTypeCheck" Type="String" ValidationGroup="Profile" ErrorMessage="Invalid logo." Text="*" /></div>
            <div id="divProfileImagePreview" runat="server">Logo: <asp:Image ID="imgProfileLogo" runat="server" />
                <asp:LinkButton ID="lnkbtnProfileRemoveLogo" runat="server" CausesValidation="false" OnClick="lnkbtnProfileRemoveLogo_Click" Text="Remove logo" /></div>
            <p>Business type: <asp:DropDownList ID="ddlBusinessType" runat="server" />
                <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="ddlBusinessType" ValueToCompare="0" Operator="NotEqual" ValidationGroup="Profile" ErrorMessage="Select a business type." Text="*" /></p>
            <p>Mini-site name: <asp:TextBox ID="txtCompanyMiniWebName" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtCompanyMiniWebName" ValidationGroup="Profile" ValidationExpression="[A-Za-z0-9_-]+" ErrorMessage="The mini-site name takes letters, digits, - and _ only." Text="*" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtCompanyMiniWebName" ValidationGroup="Profile" ErrorMessage="Mini-site name is required." Text="*" />
                <asp:CustomValidator ID="cvMiniWebSiteName" runat="server" ControlToValidate="txtCompanyMiniWebName" ValidationGroup="Profile" OnServerValidate="cvMiniWebSiteName_ServerValidate" ErrorMessage="This mini-site name is already taken." Text="*" /></p>
            <p><asp:Button ID="btnProfileSubmit" runat="server" Text="Save company profile" ValidationGroup="Profile" OnClick="btnProfileSubmit_Click" /></p>
        </div>
        <div id="tab-products">
            <h3>Products</h3>
            <p>Select the user in the user list to manage its products.</p>
        </div>
        <div id="tab-contacts">
            <h3>Contacts</h3>
            <p>Contact types: <asp:DropDownList ID="ddlContactTypes" runat="server" /></p>
            <asp:Repeater ID="rptUserContacts" runat="server" OnItemCommand="rptUserContacts_ItemCommand">
                <HeaderTemplate><table><tr><th>Type</th><th>Address</th><th>Telephone</th><th>Mobile</th><th></th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("ContactTypeName") %></td>
                        <td><%# Eval("Address1") %>, <%# Eval("Address2") %></td>
                        <td><%# Eval("TelephoneNo") %></td>
                        <td><%# Eval("MobileNo") %></td>
                        <td><a href='../SaveUserContact.aspx?contact_Id=<%# Eval("Id") %>'>Edit</a></td>
                        <td><asp:LinkButton ID="lnkbtnDeleteContact" runat="server" CausesValidation="false" CommandName="DeleteContact" CommandArgument='<%# Eval("Id") %>' Text="Delete" /></td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
            <h4>Add a contact</h4>
            <div id="LabelContactMessage" runat="server" style="display: none"></div>
            <asp:ValidationSummary ID="ValidationSummary3" runat="server" ValidationGroup="Contact" />
            <p>Address 1: <asp:TextBox ID="txtAddress1" runat="server" />
                <asp:RequiredFieldValidator ID="reqAddress1" runat="server" ControlToValidate="txtAddress1" ValidationGroup="Contact" ErrorMessage="Address 1 is required." Text="*" /></p>
            <p>Address 2: <asp:TextBox ID="txtAddress2" runat="server" />
                <asp:RequiredFieldValidator ID="reqAddress2" runat="server" ControlToValidate="txtAddress2" ValidationGroup="Contact" ErrorMessage="Address 2 is required." Text="*" /></p>
            <p>Country: <asp:DropDownList ID="ddlCountry" runat="server" AutoPostBack="true" CausesValidation="false" DataTextField="CountryName" DataValueField="Id" OnSelectedIndexChanged="ddlCountry_SelectedIndexChanged" />
                <asp:CompareValidator ID="cvCountry" runat="server" ControlToValidate="ddlCountry" ValueToCompare="0" Operator="NotEqual" ValidationGroup="Contact" ErrorMessage="Select a country." Text="*" /></p>
            <p>State: <asp:DropDownList ID="ddlState" runat="server" AutoPostBack="true" CausesValidation="false" DataTextField="StateName" DataValueField="Id" OnSelectedIndexChanged="ddlState_SelectedIndexChanged" />
                <asp:CompareValidator ID="cvState" runat="server" ControlToValidate="ddlState" ValueToCompare="0" Operator="NotEqual" ValidationGroup="Contact" ErrorMessage="Select a state." Text="*" /></p>
            <p>City: <asp:DropDownList ID="ddlCity" runat="server" DataTextField="CityName" DataValueField="Id" />
                <asp:CompareValidator ID="cvCity" runat="server" ControlToValidate="ddlCity" ValueToCompare="0" Operator="NotEqual" ValidationGroup="Contact" ErrorMessage="Select a city." Text="*" /></p>
            <p>Zip code: <asp:TextBox ID="txtZipCode" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtZipCode" ValidationGroup="Contact" ValidationExpression="[0-9A-Za-z -]{3,10}" ErrorMessage="Invalid zip code." Text="*" /></p>
            <p>Contact type: <asp:DropDownList ID="ddlContactType" runat="server" />
                <asp:CompareValidator ID="cvContactType" runat="server" ControlToValidate="ddlContactType" ValueToCompare="0" Operator="NotEqual" ValidationGroup="Contact" ErrorMessage="Select a contact type." Text="*" /></p>
            <p>Telephone: <asp:TextBox ID="txtTelephone" runat="server" /></p>
            <p>Mobile: <asp:TextBox ID="txtMobileNo" runat="server" /></p>
            <p>Fax: <asp:TextBox ID="txtFax" runat="server" /></p>
            <p>Web site: <asp:TextBox ID="txtWebSite" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtWebSite" ValidationGroup="Contact" ValidationExpression="(https?://)?[\w.-]+\.[A-Za-z]{2,}(/\S*)?" ErrorMessage="Invalid web site." Text="*" /></p>
            <p><asp:Button ID="btnContactSubmit" runat="server" Text="Save contact" ValidationGroup="Contact" OnClick="btnContactSubmit_Click" /></p>
        </div>
    </div>
</asp:Content>
