<%@ Page Title="Products" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/SelectedAccount.Master" AutoEventWireup="true" CodeBehind="ProductList.aspx.cs" Inherits="WebAdministrator.Authenticated.Accounts.ProductList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Products</h2>
    <p><a href="ProductDetail.aspx">Add product</a></p>
    <asp:Repeater ID="rptProducts" runat="server" OnItemCommand="rptProducts_ItemCommand">
        <HeaderTemplate><table><tr><th>Id</th><th>Product</th><th></th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("Product_Id") %></td>
                <td><%# Eval("ProductName") %></td>
                <td><a href='ProductDetail.aspx?product_Id=<%# Eval("Product_Id") %>'>Edit</a></td>
                <td><asp:LinkButton ID="lnkbtnDelete" runat="server" CommandName="DeleteProduct" CommandArgument='<%# Eval("Product_Id") %>' Text="Delete" /></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <div id="divNoList" runat="server" style="display: none"></div>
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
</asp:Content>
