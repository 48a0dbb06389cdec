<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCPostProduct.ascx.cs" Inherits="WebLayout.usercontrols.WUCPostProduct" %>
<asp:HiddenField ID="hfProductId" runat="server" />
<div id="divAllCategories" runat="server">
    <p>Choose the product's category:</p>
    <asp:ListBox ID="lbCategoryLevel1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lbCategoryLevel1_SelectedIndexChanged" Rows="10" />
    <asp:ListBox ID="lbCategoryLevel2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lbCategoryLevel2_SelectedIndexChanged" Rows="10" />
    <asp:ListBox ID="lbCategoryLevel3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lbCategoryLevel3_SelectedIndexChanged" Rows="10" />
    <asp:ListBox ID="lbCategoryLevel4" runat="server" Rows="10" />
    <asp:Button ID="btnCategoryNext" runat="server" Text="Next" CausesValidation="false" OnClick="btnCategoryNext_Click" />
    <script type="text/javascript">
        // the last level posts nothing back: choosing in it enables Next
        document.getElementById('<%= lbCategoryLevel4.ClientID %>').onchange = function () {
            document.getElementById('<%= btnCategoryNext.ClientID %>').disabled = (this.value == '' || this.value == '-1');
        };
    </script>
</div>
<div id="divProduct" runat="server">
    <p>Category: <a id="aCategoryLevel1" runat="server"></a><a id="aCategoryLevel2" runat="server"></a><a id="aCategoryLevel3" runat="server"></a><a id="aCategoryLevel4" runat="server"></a></p>
    <div id="divError" runat="server"></div>
    <div id="divProductDetail" runat="server">
        <p>Product name: <asp:TextBox ID="txtProductName" runat="server" /></p>
        <p>Keywords: <asp:TextBox ID="txtProductKeyword" runat="server" /></p>
        <p>Listing description: <asp:TextBox ID="txtListingDesc" runat="server" TextMode="MultiLine" /></p>
        <p>Photo: <asp:FileUpload ID="FUProductPhoto" runat="server" /></p>
        <p>Material: <asp:DropDownList ID="ddlMaterial" runat="server" /></p>
        <p>Industrial use: <asp:DropDownList ID="ddlIndustrialUse" runat="server" /></p>
        <p>Sealing type: <asp:DropDownList ID="ddlSealingType" runat="server" /></p>
        <p>Surface handling: <asp:DropDownList ID="ddlSurfaceHandling" runat="server" /></p>
        <p>Place of origin: <asp:DropDownList ID="ddlPlaceofOrigin" runat="server" /></p>
        <p>Brand name: <asp:TextBox ID="txtBrandName" runat="server" /></p>
        <p>Model number: <asp:TextBox ID="txtModelNumber" runat="server" /></p>
        <p>Attribute: <asp:TextBox ID="txtAttributeName" runat="server" /> <asp:TextBox ID="txtAttributeValue" runat="server" /></p>
        <p>Detailed description: <asp:TextBox ID="txtProductDetailDesc" runat="server" TextMode="MultiLine" /></p>
        <p>Minimum order: <asp:TextBox ID="txtMinOrderQuantity" runat="server" /> <asp:DropDownList ID="ddlMinOrderUnitType" runat="server" /></p>
        <p>FOB price: <asp:DropDownList ID="ddlFOBPriceCurrency" runat="server" /> <asp:TextBox ID="txtFOBPriceStarts" runat="server" /> -
            <asp:TextBox ID="txtFOBPriceEnds" runat="server" /> per <asp:DropDownList ID="ddlFOBPriceUnitType" runat="server" /></p>
        <p>Port: <asp:TextBox ID="txtPort" runat="server" /></p>
        <p>Payment terms: <asp:CheckBoxList ID="chkboxlstPaymentTerms" runat="server" RepeatDirection="Horizontal" /></p>
        <p>Production capacity: <asp:TextBox ID="txtProductionCapacity" runat="server" /> <asp:DropDownList ID="ddlProductionCapacityUnitType" runat="server" />
            per <asp:DropDownList ID="ddlProductionCapicityTime" runat="server" /></p>
        <p>Delivery time: <asp:TextBox ID="txtDeliveryTime" runat="server" />
            <asp:RequiredFieldValidator ID="reqDeliveryTime" runat="server" ControlToValidate="txtDeliveryTime" ErrorMessage="Delivery time is required." Text="*" ValidationGroup="PostProduct" /></p>
        <p>Packaging details: <asp:TextBox ID="txtPackagingDetails" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" ValidationGroup="PostProduct" />
            <asp:Button ID="btnPreview" runat="server" Text="Preview" CausesValidation="false" /></p>
    </div>
</div>
<div id="divMessage" runat="server">Your product has been posted.</div>
