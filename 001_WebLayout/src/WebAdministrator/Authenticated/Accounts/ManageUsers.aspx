<%@ Page Title="Users" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AuthenticatedMaster.Master" AutoEventWireup="true" CodeBehind="ManageUsers.aspx.cs" Inherits="WebAdministrator.Authenticated.Accounts.ManageUsers" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Users</h2>
    <p><a href="AddUser.aspx">Add user</a> | <a href="UserDetail.aspx">Add user with profile</a></p>
    <asp:Repeater ID="rptUsers" runat="server" OnItemCommand="rptUsers_ItemCommand">
        <HeaderTemplate><table><tr><th>Id</th><th>Name</th><th>E-mail</th><th></th><th></th><th></th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("Id") %></td>
                <td><%# Eval("First_Name") %> <%# Eval("Last_Name") %></td>
                <td><%# Eval("Email_Id") %></td>
                <td><asp:LinkButton ID="lnkbtnGoUser" runat="server" CommandName="GoUser" CommandArgument='<%# Eval("Id") %>' Text="Select" /></td>
                <td><a href='AddUser.aspx?user_Id=<%# Eval("Id") %>'>Edit</a></td>
                <td><a href='UserDetail.aspx?user_Id=<%# Eval("Id") %>'>Profile and contacts</a></td>
                <td><asp:LinkButton ID="lnkbtnDeleteUser" runat="server" CommandName="DeleteUser" CommandArgument='<%# Eval("Id") %>' Text="Delete" /></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <div id="divNoList" runat="server" style="display: none"></div>
    <p>
        <asp:Label ID="lblShowingRecords" runat="server" />
        Per page:
        <asp:DropDownList ID="ddlPaging" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPaging_SelectedIndexChanged">
            <asp:ListItem Value="10" Selected="True">10</asp:ListItem>
            <asp:ListItem Value="20">20</asp:ListItem>
            <asp:ListItem Value="50">50</asp:ListItem>
        </asp:DropDownList>
    </p>
    <asp:Repeater ID="rptPager" runat="server">
        <ItemTemplate>
            <asp:LinkButton ID="lnkPage" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' Enabled='<%# Eval("Enabled") %>' OnClick="Page_Changed" />
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
