<%@ Page Title="Shop administration - Dashboard" Language="C#" MasterPageFile="~/admin/authorized/Dashboard.master" AutoEventWireup="true" CodeBehind="dashboard.aspx.cs" Inherits="Shopping.admin.authorized.dashboard" %>
<asp:Content ID="DashboardContent" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Dashboard</h2>
</asp:Content>
