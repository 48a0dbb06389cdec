<%@ Page Title="Roles" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AuthenticatedMaster.Master" AutoEventWireup="true" CodeBehind="Roles.aspx.cs" Inherits="WebAdministrator.Authenticated.Accounts.Roles" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Roles</h2>
    <asp:Repeater ID="rptRoles" runat="server">
        <HeaderTemplate><table><tr><th>Id</th><th>Role</th><th>Type</th><th>Description</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# Eval("Id") %></td><td><%# Eval("RoleName") %></td><td><%# Eval("TypeName") %></td><td><%# Eval("Description") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
