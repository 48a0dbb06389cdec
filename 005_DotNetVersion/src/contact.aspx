<%@ Page Title="Contact" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="contact.aspx.cs" Inherits="DotNetVersion.contact" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPChildContentRightSide" runat="server">
    <h2>Contact</h2>
    <div id="divContactForm" runat="server">
        <p>Subject <asp:TextBox ID="txtSubject" runat="server" /></p>
        <p>Requirement <asp:TextBox ID="txtRequirement" runat="server" TextMode="MultiLine" /></p>
        <p>First Name <asp:TextBox ID="txtFirstName" runat="server" /></p>
        <p>Last Name <asp:TextBox ID="txtLastName" runat="server" /></p>
        <p>City <asp:TextBox ID="txtCity" runat="server" /></p>
        <p>State <asp:TextBox ID="txtState" runat="server" /></p>
        <p>Country <asp:TextBox ID="txtCountry" runat="server" /></p>
        <p>Email <asp:TextBox ID="txtEmailAddress" runat="server" /></p>
        <p>Zip Code <asp:TextBox ID="txtZipCode" runat="server" /></p>
        <p>Mobile/Landline <asp:TextBox ID="txtPhoneNo" runat="server" /></p>
        <p>Graduation Year <asp:TextBox ID="txtGraduationYear" runat="server" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClientClick="this.form.reset(); return false;" />
    </div>
    <div id="divContactFormThankyou" runat="server">
        <p>Thank you for your enquiry. We will get back to you soon.</p>
    </div>
</asp:Content>
