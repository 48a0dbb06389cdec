<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MiniWebW-UC-Contact-us.ascx.cs" Inherits="MiniWebSites.UserControls.MiniWebWUContactus" %>
<h2>Contact us</h2>
<asp:Repeater ID="rptUserContacts" runat="server">
    <ItemTemplate>
        <div class="contact">
            <div><%# Eval("ContactTypeName") %></div>
            <div><%# Eval("Address1") %> <%# Eval("Address2") %></div>
            <div><%# Eval("CityName") %> <%# Eval("ZipCode") %>, <%# Eval("StateName") %>, <%# Eval("CountryName") %></div>
            <div>Telephone: <%# Eval("TelephoneNo") %> Mobile: <%# Eval("MobileNo") %> Fax: <%# Eval("FaxNo") %></div>
            <div>Web site: <%# Eval("WebSite") %></div>
        </div>
    </ItemTemplate>
</asp:Repeater>
<h3>Send a message</h3>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ValidationGroup="SendMessage" />
<div id="divMailSuccess" runat="server"></div>
<div id="divToSupplierInfo" runat="server"></div>
<div id="divEmailID" runat="server">
    <asp:Label ID="lblSupplierFromContactEmail" runat="server" AssociatedControlID="txtSupplierFromContactEmail" Text="Your e-mail:" />
    <asp:TextBox ID="txtSupplierFromContactEmail" runat="server" />
    <asp:RequiredFieldValidator runat="server" ControlToValidate="txtSupplierFromContactEmail" ValidationGroup="SendMessage" ErrorMessage="Enter your e-mail address." Display="None" />
    <asp:RegularExpressionValidator runat="server" ControlToValidate="txtSupplierFromContactEmail" ValidationGroup="SendMessage" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid e-mail address." Display="None" />
</div>
<div>
    <asp:TextBox ID="txtProductDetailMessageBody" runat="server" TextMode="MultiLine" Rows="6" Columns="60" />
    <asp:RequiredFieldValidator runat="server" ControlToValidate="txtProductDetailMessageBody" ValidationGroup="SendMessage" ErrorMessage="Enter your message." Display="None" />
</div>
<asp:Button ID="btnProductDetailSend" runat="server" Text="Send" ValidationGroup="SendMessage" OnClick="btnProductDetailSend_Click" />
