<%@ Page Title="Manage categories" Language="C#" MasterPageFile="~/admin/authorized/Dashboard.master" AutoEventWireup="true" CodeBehind="ManageCategories.aspx.cs" Inherits="WebAdministrator.Authenticated.ManageCategories" %>
<asp:Content ID="ManageCategoriesContent" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Categories</h2>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="upPartialPost" runat="server">
        <ContentTemplate>
            <p><asp:Label ID="lblShowingRecords" runat="server" />
                Per page: <asp:DropDownList ID="ddlPaging" runat="server"><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="25">25</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem></asp:DropDownList></p>
            <p>Parent: <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory1_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlCategory2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory2_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlCategory3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory3_SelectedIndexChanged" /></p>
            <asp:Repeater ID="rptCategories" runat="server" OnItemCommand="rptCategories_ItemCommand">
                <HeaderTemplate><table class="list"><tr><th>Category</th><th></th><th></th></tr></HeaderTemplate>
                <ItemTemplate><tr><td><%# Eval("CategoryName") %></td>
                    <td><a href='/WebAdministrator/Authenticated/AddCategory.aspx?category_Id=<%# Eval("Category_Id") %>'>Edit</a></td>
                    <td><asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="DeleteCategory" CommandArgument='<%# Eval("Category_Id") %>' OnClientClick="return confirm('Delete this category?');" /></td></tr></ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
            <asp:Repeater ID="rptPager" runat="server">
                <ItemTemplate><asp:LinkButton ID="lnkPage" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' Enabled='<%# Eval("Enabled") %>' OnClick="Page_Changed" /></ItemTemplate>
            </asp:Repeater>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
