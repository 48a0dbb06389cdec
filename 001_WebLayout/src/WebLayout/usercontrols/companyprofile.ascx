<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="companyprofile.ascx.cs" Inherits="WebLayout.usercontrols.companyprofile" %>
<h2>Step 2: company profile</h2>
<asp:ValidationSummary ID="Registration_Summary" runat="server" ValidationGroup="CompanyProfile" />
<div id="companyprofile_divMessage" runat="server"></div>
<p>Company name: <asp:TextBox ID="txtCompanyName" runat="server" /></p>
<p>Introduction: <asp:TextBox ID="txtIntroduction" runat="server" TextMode="MultiLine" /></p>
<p>Business type: <asp:DropDownList ID="ddlBusinessType" runat="server" /></p>
<p>Company logo: <asp:FileUpload ID="fuCompanyLogo" runat="server" /></p>
<p>Contact type: <asp:DropDownList ID="ddlContactType" runat="server" /></p>
<p>Address: <asp:TextBox ID="txtAddress1" runat="server" /> <asp:TextBox ID="txtAddress2" runat="server" /></p>
<p>Telephone: <asp:TextBox ID="txtTelephone" runat="server" /></p>
<p>Mobile: <asp:TextBox ID="txtMobile" runat="server" /></p>
<p>Fax: <asp:TextBox ID="txtFax" runat="server" /></p>
<p>Website: <asp:TextBox ID="txtWebsite" runat="server" /></p>
<p>Zip code: <asp:TextBox ID="txtZipcode" runat="server" /></p>
<p>Country: <asp:DropDownList ID="ddlCountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCountry_SelectedIndexChanged" /></p>
<p>State: <asp:DropDownList ID="ddlState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlState_SelectedIndexChanged" /></p>
<p>City: <asp:DropDownList ID="ddlCity" runat="server" /></p>
<p><asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" />
    <asp:Button ID="btnNext" runat="server" Text="Save" OnClick="btnNext_Click" ValidationGroup="CompanyProfile" /></p>
