<%@ Page Title="Company details" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="usercompanydetail.aspx.cs" Inherits="WebLayout.usercompanydetail" %>
<%@ Register Src="~/usercontrols/FEMyProfileMenu.ascx" TagPrefix="uc" TagName="MyProfileMenu" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <uc:MyProfileMenu ID="Menu1" runat="server" />
    <h1>Company details</h1>
    <p>Company name: <asp:TextBox ID="txtCompanyName" runat="server" /></p>
    <p>Introduction: <asp:TextBox ID="txtCompanyIntroduction" runat="server" TextMode="MultiLine" /></p>
    <div id="divPhoto" runat="server"></div>
    <p>Business type: <asp:DropDownList ID="ddlBusinessType" runat="server" /></p>
    <p>Mini-site name: <asp:TextBox ID="txtMiniWebName" runat="server" /></p>
    <p><asp:Button ID="btnSavePersonalInfo" runat="server" Text="Save" OnClick="btnSavePersonalInfo_Click" /></p>
</asp:Content>
