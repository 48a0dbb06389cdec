<%@ Page Title="Product" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="productdetail.aspx.cs" Inherits="WebLayout.productdetail" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <h1 id="divProductTitle" runat="server"></h1>
    <div id="tabs-product-detail">
    <ul><li><a href="#tab-product">Product</a></li><li><a href="#tab-supplier">Supplier</a></li></ul>
    <div id="tab-product">
    <div id="divZoomBox" runat="server"></div>
    <div id="divProductDetailDescription" runat="server"></div>
    </div>
    <div id="tab-supplier">
    <h2>Supplier</h2>
    <div id="divCompanyName" runat="server"></div>
    <div id="divCountry" runat="server"></div>
    <div>Business type: <span id="divBusinessType" runat="server"></span></div>
    <div>Main products: <span id="divMainProducts" runat="server"></span></div>
    <div>Online showroom: <span id="divOnlineShowroom" runat="server"></span></div>
    <div id="divCompanyIntroduction" runat="server"></div>
    </div>
    </div>
    <asp:Button ID="btnContactSupplier" runat="server" Text="Contact supplier" CausesValidation="false" OnClientClick="document.getElementById('enquiry').scrollIntoView(); return false;" />
    <div id="enquiry">
    <asp:Panel ID="pnlEnquiry" runat="server" DefaultButton="btnProductDetailSend">
        <h2>Send an enquiry to the supplier</h2>
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="Enquiry" />
        <div id="divMailSuccess" runat="server"></div>
        <div id="divToSupplierInfo" runat="server"></div>
        <div id="divEmailID" runat="server">
            Your e-mail: <asp:Label ID="lblSupplierFromContactEmail" runat="server" />
            <asp:TextBox ID="txtSupplierFromContactEmail" runat="server" />
            <asp:RequiredFieldValidator runat="server" ControlToValidate="txtSupplierFromContactEmail" ValidationGroup="Enquiry" ErrorMessage="Your e-mail is required." Text="*" />
            <asp:RegularExpressionValidator runat="server" ControlToValidate="txtSupplierFromContactEmail" ValidationGroup="Enquiry" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Invalid e-mail." Text="*" />
        </div>
        <p>Message: <asp:TextBox ID="txtProductDetailMessageBody" runat="server" TextMode="MultiLine" />
            <asp:RequiredFieldValidator runat="server" ControlToValidate="txtProductDetailMessageBody" ValidationGroup="Enquiry" ErrorMessage="A message is required." Text="*" /></p>
        <asp:Button ID="btnProductDetailSend" runat="server" Text="Send" ValidationGroup="Enquiry" OnClick="btnProductDetailSend_Click" />
    </asp:Panel>
    </div>
</asp:Content>
