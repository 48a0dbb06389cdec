<%@ Page Title="Add product" Language="C#" ValidateRequest="false" MasterPageFile="~/admin/authorized/Dashboard.master" AutoEventWireup="true" CodeBehind="AddProduct.aspx.cs" Inherits="WebAdministrator.Authenticated.AddProduct" %>
<%@ Register Assembly="Shopping" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<asp:Content ID="AddProductContent" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Product</h2>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div id="LabelMessage" runat="server" style="display:none"></div>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    <asp:UpdatePanel ID="upPartialPost" runat="server">
        <ContentTemplate>
            <p>Category: <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory1_SelectedIndexChanged" />
                <asp:CompareValidator ID="compvalCategory1" runat="server" ControlToValidate="ddlCategory1" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a category." Display="Dynamic" />
                <asp:DropDownList ID="ddlCategory2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory2_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlCategory3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory3_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlCategory4" runat="server" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
    <p>Name: <asp:TextBox ID="txtProductName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtProductName" ErrorMessage="Product name is required." Display="Dynamic" /></p>
    <p>Code: <asp:TextBox ID="txtProductCode" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtProductCode" ErrorMessage="Product code is required." Display="Dynamic" /></p>
    <p>MRP: <asp:TextBox ID="txtProductMRPAmount" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtProductMRPAmount" ErrorMessage="MRP is required." Display="Dynamic" /></p>
    <p>Discount: <asp:TextBox ID="txtProductDiscountAmount" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtProductDiscountAmount" ErrorMessage="Discount is required." Display="Dynamic" /></p>
    <p>Discount %: <asp:TextBox ID="txtProductDiscountPercentage" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtProductDiscountPercentage" ErrorMessage="Discount percentage is required." Display="Dynamic" /></p>
    <p>Short description: <asp:TextBox ID="txtShortDescription" runat="server" TextMode="MultiLine" /></p>
    <p>Long description: <CKEditor:CKEditorControl ID="txtLongDescription" runat="server" /></p>
    <p>Keywords: <asp:TextBox ID="txtKeyword" runat="server" /></p>
    <div id="divImageUpload" runat="server">Photo: <asp:FileUpload ID="FUPhoto" runat="server" /></div>
    <div id="divImagePreview" runat="server"><asp:Image ID="imgLogo" runat="server" />
        <asp:LinkButton ID="lnkbtnRemovePhoto" runat="server" Text="Remove photo" OnClick="lnkbtnRemovePhoto_Click" CausesValidation="false" /></div>
    <p>SEO title: <asp:TextBox ID="txtSEOTitle" runat="server" /></p>
    <p>SEO meta keywords: <asp:TextBox ID="txtSEOMetaKeyword" runat="server" /></p>
    <p>SEO meta description: <asp:TextBox ID="txtSEOMetaDescription" runat="server" /></p>
    <p>SEO marquee text: <asp:TextBox ID="txtSEOMarqueeText" runat="server" /></p>
    <p>Position: <asp:DropDownList ID="ddlPosition" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem><asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem><asp:ListItem Value="9">9</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem></asp:DropDownList></p>
    <p><asp:CheckBox ID="chkbxActive" runat="server" Text="Active" Checked="true" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Save" OnClick="btnSubmit_Click" /></p>
</asp:Content>
