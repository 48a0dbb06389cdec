<%@ Page Language="C#" MasterPageFile="~/MiniWebs.Master" %>
<%@ Register Src="~/UserControls/MiniWebWUCProductsGallery.ascx" TagPrefix="uc" TagName="ProductsGallery" %>
<asp:Content ID="GalleryContent" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:ProductsGallery ID="ProductsGallery1" runat="server" />
</asp:Content>
