<%@ Page Title="Manage products" Language="C#" MasterPageFile="~/admin/authorized/Dashboard.master" AutoEventWireup="true" CodeBehind="ManageProducts.aspx.cs" Inherits="WebAdministrator.Authenticated.ManageProducts" %>
<asp:Content ID="ManageProductsContent" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Products</h2>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="upPartialPost" runat="server">
        <ContentTemplate>
            <div id="selected_ProductId" runat="server" style="display:none"></div>
            <p><asp:Label ID="lblShowingRecords" runat="server" />
                Per page: <asp:DropDownList ID="ddlPaging" runat="server"><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="25">25</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem></asp:DropDownList></p>
            <asp:Repeater ID="rptProducts" runat="server" OnItemCommand="rptProducts_ItemCommand">
                <HeaderTemplate><table class="list"><tr><th>Product</th><th>Code</th><th>MRP</th><th>Discount</th><th>Discount %</th><th></th><th></th></tr></HeaderTemplate>
                <ItemTemplate><tr><td><%# Eval("ProductName") %></td><td><%# Eval("ProductCode") %></td><td><%# Eval("ProductMRPAmount") %></td>
                    <td><%# Eval("ProductDiscountAmount") %></td><td><%# Eval("ProductDiscountPercentage") %></td>
                    <td><a href='/WebAdministrator/Authenticated/AddProduct.aspx?product_Id=<%# Eval("Product_Id") %>'>Edit</a></td>
                    <td><asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="DeleteProduct" CommandArgument='<%# Eval("Product_Id") %>' OnClientClick="return confirm('Delete this product?');" /></td></tr></ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
            <div id="divNoList" runat="server" style="display:none"></div>
            <asp:Repeater ID="rptPager" runat="server">
                <ItemTemplate><asp:LinkButton ID="lnkPage" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' Enabled='<%# Eval("Enabled") %>' OnClick="Page_Changed" /></ItemTemplate>
            </asp:Repeater>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
