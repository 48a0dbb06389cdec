<%@ Page Title="Category" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/AuthenticatedMaster.Master" AutoEventWireup="true" CodeBehind="AddCategory.aspx.cs" Inherits="WebAdministrator.Authenticated.AddCategory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Category</h2>
    <p><a href="ManageCategories.aspx">Back to categories</a></p>
    <div id="LabelMessage" runat="server" style="display: none"></div>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    <div id="Panel_Category" runat="server">
        <p>Parent:
            <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlCategory1_SelectedIndexChanged" />
            <asp:DropDownList ID="ddlCategory2" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlCategory2_SelectedIndexChanged" />
            <asp:DropDownList ID="ddlCategory3" runat="server" />
        </p>
    </div>
    <p>Name: <asp:TextBox ID="txtCategoryName" runat="server" />
        <asp:RequiredFieldValidator ID="reqCategoryName" runat="server" ControlToValidate="txtCategoryName" ErrorMessage="Category name is required." Text="*" /></p>
    <p>Description: <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <div id="divBannerImageUpload" runat="server">Banner: <asp:FileUpload ID="FUBanner" runat="server" /></div>
    <div id="divBannerImagePreview" runat="server">Banner: <asp:Image ID="imgBannerLogo" runat="server" />
        <asp:LinkButton ID="lnkbtnRemoveBannerPhoto" runat="server" CausesValidation="false" OnClick="lnkbtnRemoveBannerPhoto_Click" Text="Remove banner" /></div>
    <div id="divIconImageUpload" runat="server">Icon: <asp:FileUpload ID="FUIcon" runat="server" /></div>
    <div id="divIconImagePreview" runat="server">Icon: <asp:Image ID="imgIconLogo" runat="server" />
        <asp:LinkButton ID="lnkbtnRemoveIconPhoto" runat="server" CausesValidation="false" OnClick="lnkbtnRemoveIconPhoto_Click" Text="Remove icon" /></div>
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
</asp:Content>
