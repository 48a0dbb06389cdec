<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MiniWebWUCProductsGallery.ascx.cs" Inherits="MiniWebSites.UserControls.MiniWebWUCProductsGallery" %>
<h2>Products</h2>
<asp:Repeater ID="rptProductGallery" runat="server">
    <ItemTemplate>
        <div class="gallery-item">
            <a href='<%# ToProductUrlFriendly(Eval("ProductName").ToString(), 100) %>'>
                <img src='/ImageHandler.ashx?file=<%# Eval("PrimaryPhoto") %>&amp;file_location=/Uploads/<%# Eval("RandomId") %>/ProductImages&amp;h=120&amp;w=120' alt='<%# Eval("ProductName") %>' />
                <span><%# DoSubString(Eval("ProductName").ToString(), 40) %></span>
            </a>
        </div>
    </ItemTemplate>
</asp:Repeater>
