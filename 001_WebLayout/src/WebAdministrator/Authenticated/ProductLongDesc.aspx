<%@ Page Title="Long description" Language="C#" MasterPageFile="/WebAdministrator/MasterTemplates/SelectedAccount.Master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="ProductLongDesc.aspx.cs" Inherits="WebAdministrator.Authenticated.ProductLongDesc" %>
<%@ Register Assembly="WebAdministrator" Namespace="CKEditor.NET" TagPrefix="CKEditor" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Content_Authenticated" runat="server">
    <h2>Long description</h2>
    <p><a href="ManageProducts.aspx">Back to products</a></p>
    <div id="divLongDescription" runat="server">
        <asp:Label ID="lblMessage_LongDesc" runat="server" />
        <CKEditor:CKEditorControl ID="txtLongDescription" runat="server" />
        <p><asp:Button ID="btnSubmitLongDesc" runat="server" Text="Save" OnClick="btnSubmitLongDesc_Click" /></p>
    </div>
</asp:Content>
