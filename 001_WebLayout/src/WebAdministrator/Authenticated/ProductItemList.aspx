<%@ Page Title="Items and attributes" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/SelectedAccount.Master" AutoEventWireup="true" CodeBehind="ProductItemList.aspx.cs" Inherits="WebAdministrator.Authenticated.ProductItemList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Items and attributes</h2>
    <p><a href="ManageProducts.aspx">Back to products</a></p>
    <div id="divProductItems" runat="server">
        <h3>Item options</h3>
        <div id="lblMessage_ProductItems" runat="server">Items saved.</div>
        <asp:ValidationSummary ID="ValidationSummary2" runat="server" ValidationGroup="Attribute" />
        <asp:Repeater ID="rptItems" runat="server" OnItemDataBound="rptItems_ItemDataBound">
            <ItemTemplate>
                <p><%# Eval("ItemName") %>:
                    <asp:HiddenField ID="hfItem_Id" runat="server" Value='<%# Eval("Item_Id") %>' />
                    <asp:HiddenField ID="hfProductItem_Id" runat="server" Value="0" />
                    <asp:DropDownList ID="ddlItemList" runat="server" /></p>
            </ItemTemplate>
        </asp:Repeater>
        <p><asp:Button ID="btnProductItem_Submit" runat="server" Text="Save items" CausesValidation="false" OnClick="btnProductItem_Submit_Click" /></p>
    </div>
    <div id="divProductTradeInfo" runat="server">
        <h3>Custom attributes</h3>
        <asp:Label ID="lblMessage_CustomItems" runat="server" />
        <asp:HiddenField ID="hfSelectedAttribute" runat="server" />
        <p>Name: <asp:TextBox ID="txtAttributeName" runat="server" />
            <asp:RequiredFieldValidator ID="reqAttributeName" runat="server" ControlToValidate="txtAttributeName" ValidationGroup="Attribute" ErrorMessage="Attribute name is required." Text="*" /></p>
        <p>Value: <asp:TextBox ID="txtAttributeValue" runat="server" /></p>
        <p><asp:Button ID="btnSaveAttribute" runat="server" Text="Save attribute" ValidationGroup="Attribute" OnClick="btnSaveAttribute_Click" /></p>
        <asp:Repeater ID="rptCustomAttributeList" runat="server" OnItemCommand="rptCustomAttributeList_ItemCommand">
            <HeaderTemplate><table></HeaderTemplate>
            <ItemTemplate>
                <tr>
                    <td><asp:Label ID="lblAttributeName" runat="server" Text='<%# Eval("AttributeName") %>' /></td>
                    <td><asp:Label ID="lblAttributeValue" runat="server" Text='<%# Eval("AttributeValue") %>' /></td>
                    <td><asp:LinkButton ID="lnkbtnEdit" runat="server" CausesValidation="false" CommandName="EditAttribute" CommandArgument='<%# Eval("Attribute_Id") %>' Text="Edit" /></td>
                    <td><asp:LinkButton ID="lnkbtnDelete" runat="server" CausesValidation="false" CommandName="DeleteAttribute" CommandArgument='<%# Eval("Attribute_Id") %>' Text="Delete" /></td>
                </tr>
            </ItemTemplate>
            <FooterTemplate></table></FooterTemplate>
        </asp:Repeater>
    </div>
</asp:Content>
