<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCProductListByCategoryID.ascx.cs" Inherits="WebLayout.usercontrols.WUCProductListByCategoryID" %>
<p>Products <span id="span_productcount" runat="server"></span></p>
<div id="divMessage" runat="server"></div>
<asp:Repeater ID="listproducts" runat="server">
    <HeaderTemplate><table><tr><th>Product</th><th>Supplier</th><th>Min. order</th><th>FOB price</th></tr></HeaderTemplate>
    <ItemTemplate>
        <tr>
            <td><a href='/<%# ToSeoFriendly(Eval("ProductName").ToString(), 100) %>-pid-<%# Eval("Product_Id") %>.html'><%# Eval("ProductName") %></a></td>
            <td><%# Eval("CompanyName") %></td>
            <td><%# GetMinOrderDetails(Eval("MinOrder").ToString(), Eval("MinOrderUnitTypeId").ToString()) %></td>
            <td><%# GetFOBPriceDetails(Eval("FOBPriceCurrencyId").ToString(), Eval("FOBPriceStart").ToString(), Eval("FOBPriceEnd").ToString(), Eval("FOBPriceUnitTypeId").ToString()) %></td>
        </tr>
    </ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="rptPager" runat="server">
    <ItemTemplate><asp:LinkButton ID="lnkPage" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' Enabled='<%# Eval("Enabled") %>' OnClick="Page_Changed" /></ItemTemplate>
</asp:Repeater>
