<%@ Page Title="Categories" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AuthenticatedMaster.Master" AutoEventWireup="true" CodeBehind="ManageCategories.aspx.cs" Inherits="WebAdministrator.Authenticated.ManageCategories" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Categories</h2>
    <p><a href="AddCategory.aspx">Add category</a></p>
    <asp:UpdatePanel ID="upPartialPost" runat="server">
        <ContentTemplate>
            <p>Filter by parent:
                <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory1_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlCategory2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory2_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlCategory3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory3_SelectedIndexChanged" />
            </p>
            <asp:Repeater ID="rptCategories" runat="server" OnItemCommand="rptCategories_ItemCommand">
                <HeaderTemplate><table><tr><th>Id</th><th>Category</th><th></th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("Category_Id") %></td>
                        <td><%# Eval("CategoryName") %></td>
                        <td><a href='AddCategory.aspx?category_Id=<%# Eval("Category_Id") %>'>Edit</a></td>
                        <td><asp:LinkButton ID="lnkbtnDelete" runat="server" CommandName="DeleteCategory" CommandArgument='<%# Eval("Category_Id") %>' Text="Delete" /></td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
            <p>
                <asp:Label ID="lblShowingRecords" runat="server" />
                Per page:
                <asp:DropDownList ID="ddlPaging" runat="server">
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
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
