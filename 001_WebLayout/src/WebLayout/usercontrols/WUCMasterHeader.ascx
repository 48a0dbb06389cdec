<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCMasterHeader.ascx.cs" Inherits="WebLayout.usercontrols.WUCMasterHeader" %>
<div id="header">
    <a href="/">B2B marketplace</a>
    <span id="loggedUserDisplay" runat="server"></span>
    <a id="top_link_myprofile" runat="server" href="/my-personal-detail.html">My profile</a>
    <span id="top_link_register" runat="server"><a href="/registration.aspx">Register</a></span>
    <span id="top_link_signin" runat="server"><a href="/signin.html">Sign in</a></span>
    <asp:Button ID="btnLogout" runat="server" Text="Sign out" CausesValidation="false" UseSubmitBehavior="false" OnClick="btnLogout_Click" />
    <asp:TextBox ID="txtSearch" runat="server" list="searchSuggestions" onkeyup="suggestProducts(this)" />
    <datalist id="searchSuggestions"></datalist>
    <script type="text/javascript">
        // product names starting with the typed text, from Webservices/DBService.asmx GetCustomers ("name|id|type" each)
        function suggestProducts(box) {
            if (box.value.length < 2) return;
            var request = new XMLHttpRequest();
            request.open("POST", "/Webservices/DBService.asmx/GetCustomers");
            request.setRequestHeader("Content-Type", "application/json; charset=utf-8");
            request.onload = function () {
                var list = document.getElementById("searchSuggestions");
                list.innerHTML = "";
                JSON.parse(request.responseText).d.forEach(function (match) {
                    var option = document.createElement("option"); option.value = match.split("|")[0]; list.appendChild(option);
                });
            };
            request.send(JSON.stringify({ prefix: box.value, searchtype: "Product" }));
        }
    </script>
    <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" />
    <a href="/contactus.aspx">Contact us</a>
</div>
