<%@ Page Title="Product detail" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/SelectedAccount.Master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="ProductDetail.aspx.cs" Inherits="WebAdministrator.Authenticated.Accounts.ProductDetail" %>
<%@ Register Assembly="WebAdministrator" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Product detail</h2>
    <p><a href="ProductList.aspx">Back to products</a></p>
    <div id="tabs-user-products">
        <ul>
            <li><a href="#tab-primary">Primary</a></li>
            <li><a href="#tab-longdesc">Long description</a></li>
            <li><a href="#tab-items">Items and attributes</a></li>
        </ul>
        <div id="tab-primary">
            <h3>Primary</h3>
            <div id="LabelMessage" runat="server" style="display: none"></div>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="Primary" />
            <p>Category:
                <asp:DropDownList ID="ddlPrimaryCategory1" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlPrimaryCategory1_SelectedIndexChanged" />
                <asp:CompareValidator ID="compvalCategory1" runat="server" ControlToValidate="ddlPrimaryCategory1" ValueToCompare="0" Operator="NotEqual" ValidationGroup="Primary" ErrorMessage="Select a category." Text="*" />
                <asp:DropDownList ID="ddlPrimaryCategory2" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlPrimaryCategory2_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlPrimaryCategory3" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlPrimaryCategory3_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlPrimaryCategory4" runat="server" />
            </p>
            <p>Name: <asp:TextBox ID="txtPrimaryProductName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPrimaryProductName" ValidationGroup="Primary" ErrorMessage="Product name is required." Text="*" /></p>
            <p>Short description: <asp:TextBox ID="txtPrimaryShortDescription" runat="server" TextMode="MultiLine" /></p>
            <p>Keyword: <asp:TextBox ID="txtPrimaryKeyword" runat="server" /></p>
            <div id="divPrimaryImageUpload" runat="server">Photo: <asp:FileUpload ID="FUPrimaryPhoto" runat="server" /></div>
            <div id="divPrimaryImagePreview" runat="server">Photo: <asp:Image ID="imgLogo" runat="server" />
                <asp:LinkButton ID="lnkbtnPrimaryRemovePhoto" runat="server" CausesValidation="false" OnClick="lnkbtnPrimaryRemovePhoto_Click" Text="Remove photo" /></div>
            <p>SEO title: <asp:TextBox ID="txtPrimarySEOTitle" runat="server" /></p>
            <p>SEO meta keywords: <asp:TextBox ID="txtPrimarySEOMetaKeyword" runat="server" /></p>
            <p>SEO meta description: <asp:TextBox ID="txtPrimarySEOMetaDescription" runat="server" /></p>
            <p>SEO marquee text: <asp:TextBox ID="txtPrimarySEOMarqueeText" runat="server" /></p>
            <p>Position:
                <asp:DropDownList ID="ddlPrimaryPosition" runat="server">
                    <asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                    <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem>
                    <asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem>
                </asp:DropDownList></p>
            <p><asp:CheckBox ID="chkbxPrimaryActive" runat="server" Checked="true" Text="Active" /></p>
            <p><asp:Button ID="btnPrimarySubmit" runat="server" Text="Save product" ValidationGroup="Primary" OnClick="btnPrimarySubmit_Click" /></p>
        </div>
        <div id="tab-longdesc">
            <h3>Long description</h3>
            <div id="divLongDescription" runat="server">
                <asp:Label ID="lblMessage_LongDesc" runat="server" />
                <CKEditor:CKEditorControl ID="txtLongDescription" runat="server" />
                <p><asp:Button ID="btnSubmitLongDesc" runat="server" Text="Save long description" CausesValidation="false" OnClick="btnSubmitLongDesc_Click" /></p>
            </div>
        </div>
        <div id="tab-items">
            <h3>Item options</h3>
            <div id="divProductItems" runat="server">
                <div id="lblMessage_ProductItems" runat="server" style="display: none">Items saved.</div>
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
    </div>
</asp:Content>
