<%@ Page Title="Add category" Language="C#" MasterPageFile="~/admin/authorized/Dashboard.master" AutoEventWireup="true" CodeBehind="AddCategory.aspx.cs" Inherits="WebAdministrator.Authenticated.AddCategory" %>
<asp:Content ID="AddCategoryContent" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Category</h2>
    <div id="LabelMessage" runat="server" style="display:none"></div>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    <div id="Panel_Category" runat="server">
        Parent: <asp:DropDownList ID="ddlCategory1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory1_SelectedIndexChanged" />
        <asp:DropDownList ID="ddlCategory2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategory2_SelectedIndexChanged" />
        <asp:DropDownList ID="ddlCategory3" runat="server" />
    </div>
    <p>Name: <asp:TextBox ID="txtCategoryName" runat="server" />
        <asp:RequiredFieldValidator ID="reqCategoryName" runat="server" ControlToValidate="txtCategoryName" ErrorMessage="Category name is required." Display="Dynamic" /></p>
    <p>Description: <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <div id="divBannerImageUpload" runat="server">Banner: <asp:FileUpload ID="FUBanner" runat="server" /></div>
    <div id="divBannerImagePreview" runat="server"><asp:Image ID="imgBannerLogo" runat="server" />
        <asp:LinkButton ID="lnkbtnRemoveBannerPhoto" runat="server" Text="Remove banner" OnClick="lnkbtnRemoveBannerPhoto_Click" CausesValidation="false" /></div>
    <div id="divIconImageUpload" runat="server">Icon: <asp:FileUpload ID="FUIcon" runat="server" /></div>
    <div id="divIconImagePreview" runat="server"><asp:Image ID="imgIconLogo" runat="server" />
        <asp:LinkButton ID="lnkbtnRemoveIconPhoto" runat="server" Text="Remove icon" OnClick="lnkbtnRemoveIconPhoto_Click" CausesValidation="false" /></div>
    <p>SEO title: <asp:TextBox ID="txtSEOTitle" runat="server" /></p>
    <p>SEO meta keywords: <asp:TextBox ID="txtSEOMetaKeyword" runat="server" /></p>
    <p>SEO meta description: <asp:TextBox ID="txtSEOMetaDescription" runat="server" /></p>
    <p>SEO marquee text: <asp:TextBox ID="txtSEOMarqueeText" runat="server" /></p>
    <p>Position: <asp:DropDownList ID="ddlPosition" runat="server"><asp:ListItem Value="0">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem><asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem><asp:ListItem Value="9">9</asp:ListItem><asp:ListItem Value="10">10</asp:ListItem></asp:DropDownList></p>
    <p><asp:CheckBox ID="chkbxActive" runat="server" Text="Active" Checked="true" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Save" OnClick="btnSubmit_Click" /></p>
</asp:Content>
