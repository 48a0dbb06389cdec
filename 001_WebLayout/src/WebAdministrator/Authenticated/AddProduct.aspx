<%@ Page Title="Product" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/SelectedAccount.Master" AutoEventWireup="true" CodeBehind="AddProduct.aspx.cs" Inherits="WebAdministrator.Authenticated.AddProduct" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Product</h2>
    <p><a href="ManageProducts.aspx">Back to products</a></p>
    <asp:UpdatePanel ID="upPartialPost" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnSubmit" /><asp:PostBackTrigger ControlID="lnkbtnRemovePhoto" /></Triggers>
        <ContentTemplate>
            <div id="LabelMessage" runat="server" style="display: none"></div>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
            <p>Category:
                <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlCategory1_SelectedIndexChanged" />
                <asp:CompareValidator ID="compvalCategory1" runat="server" ControlToValidate="ddlCategory1" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Select a category." Text="*" />
                <asp:DropDownList ID="ddlCategory2" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlCategory2_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlCategory3" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlCategory3_SelectedIndexChanged" />
                <asp:DropDownList ID="ddlCategory4" runat="server" />
            </p>
            <p>Name: <asp:TextBox ID="txtProductName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtProductName" ErrorMessage="Product name is required." Text="*" /></p>
            <p>Short description: <asp:TextBox ID="txtShortDescription" runat="server" TextMode="MultiLine" /></p>
            <p>Keyword: <asp:TextBox ID="txtKeyword" runat="server" /></p>
            <div id="divImageUpload" runat="server">Photo: <asp:FileUpload ID="FUPhoto" runat="server" /></div>
            <div id="divImagePreview" runat="server">Photo: <asp:Image ID="imgLogo" runat="server" />
                <asp:LinkButton ID="lnkbtnRemovePhoto" runat="server" CausesValidation="false" OnClick="lnkbtnRemovePhoto_Click" Text="Remove photo" /></div>
            <p>SEO title: <asp:TextBox ID="txtSEOTitle" runat="server" /></p>
            <p>SEO meta keywords: <asp:TextBox ID="txtSEOMetaKeyword" runat="server" /></p>
            <p>SEO meta description: <asp:TextBox ID="txtSEOMetaDescription" runat="server" /></p>
            <p>SEO marquee text: <asp:TextBox ID="txtSEOMarqueeText" runat="server" /></p>
            <p>Position:
                <asp:DropDownList ID="ddlPosition" runat="server">
                    <asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
                    <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem>
                    <asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem>
                </asp:DropDownList></p>
            <p><asp:CheckBox ID="chkbxActive" runat="server" Checked="true" Text="Active" /></p>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Save" OnClick="btnSubmit_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
