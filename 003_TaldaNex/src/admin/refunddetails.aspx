<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="refunddetails.aspx.cs" Inherits="TaldaNex.admin.refunddetails" %>
<%@ Register Src="~/usercontrols/WUCAddRefundDetails.ascx" TagPrefix="uc" TagName="WUCAddRefundDetails" %>
<%@ Register Src="~/usercontrols/WUCViewRefundDetails.ascx" TagPrefix="uc" TagName="WUCViewRefundDetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a id="courseref" runat="server" href="/admin/courseslist">Lista de cursos</a></p>
    <h1>Reembolsos</h1>
    <uc:WUCAddRefundDetails ID="wucRefundDetails" runat="server" />
    <uc:WUCViewRefundDetails ID="wucViewRefundDetails" runat="server" />
</asp:Content>
