<%@ Page Title="Profile" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="profiles.aspx.cs" Inherits="WebLayout.profiles" %>
<%@ Register Src="~/usercontrols/personalprofile.ascx" TagPrefix="uc" TagName="PersonalProfile" %>
<%@ Register Src="~/usercontrols/companyprofile.ascx" TagPrefix="uc" TagName="CompanyProfile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <uc:PersonalProfile ID="PersonalProfile1" runat="server" />
    <uc:CompanyProfile ID="CompanyProfile1" runat="server" />
</asp:Content>
