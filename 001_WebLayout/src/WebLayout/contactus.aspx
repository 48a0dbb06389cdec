<%@ Page Title="Contact us" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="contactus.aspx.cs" Inherits="WebLayout.contactus" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1>Contact us</h1>
    <div id="divContactForm" runat="server">
        <asp:ValidationSummary runat="server" />
        <p>Subject: <asp:TextBox ID="txtSubject" runat="server" />
            <asp:RequiredFieldValidator runat="server" ControlToValidate="txtSubject" ErrorMessage="Subject is required." Text="*" /></p>
        <p>Requirement: <asp:TextBox ID="txtRequirement" runat="server" TextMode="MultiLine" />
            <asp:RequiredFieldValidator runat="server" ControlToValidate="txtRequirement" ErrorMessage="Requirement is required." Text="*" /></p>
        <p>First name: <asp:TextBox ID="txtFirstName" runat="server" />
            <asp:RequiredFieldValidator runat="server" ControlToValidate="txtFirstName" ErrorMessage="First name is required." Text="*" /></p>
        <p>Last name: <asp:TextBox ID="txtLastName" runat="server" /></p>
        <p>City: <asp:TextBox ID="txtCity" runat="server" /></p>
        <p>State: <asp:TextBox ID="txtState" runat="server" /></p>
        <p>Country: <asp:TextBox ID="txtCountry" runat="server" /></p>
        <p>E-mail: <asp:TextBox ID="txtEmailAddress" runat="server" />
            <asp:RequiredFieldValidator runat="server" ControlToValidate="txtEmailAddress" ErrorMessage="E-mail is required." Text="*" /></p>
        <p>Zip code: <asp:TextBox ID="txtZipCode" runat="server" /></p>
        <p>Mobile/landline: <asp:TextBox ID="txtPhoneNo" runat="server" />
            <asp:RequiredFieldValidator runat="server" ControlToValidate="txtPhoneNo" ErrorMessage="Phone number is required." Text="*" /></p>
        <p>Graduation year: <asp:TextBox ID="txtGraduationYear" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="Send" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" UseSubmitBehavior="false" OnClientClick="this.form.reset(); return false;" /></p>
    </div>
    <div id="divContactFormThankyou" runat="server" visible="false">Thank you, your enquiry has been sent.</div>
</asp:Content>
