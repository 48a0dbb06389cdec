<%@ Page Language="C#" MasterPageFile="~/MiniWebs.Master" AutoEventWireup="true" CodeBehind="companyprofile.aspx.cs" Inherits="MiniWebSites.companyprofile" %>
<%@ Register Src="~/UserControls/MinWebWUCCompanyProfile.ascx" TagPrefix="uc" TagName="CompanyProfile" %>
<asp:Content ID="ProfileContent" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:CompanyProfile ID="CompanyProfil1" runat="server" />
</asp:Content>
