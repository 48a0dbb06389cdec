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
        // product names starting with the typed text, one a line, from Handlers/search.ashx
        function suggestProducts(box) {
            if (box.value.length < 2) return;
            var request = new XMLHttpRequest();
            request.open("GET", "/Handlers/search.ashx?q=" + encodeURIComponent(box.value));
            request.onload = function () {
                var list = document.getElementById("searchSuggestions");
                list.innerHTML = "";
                request.responseText.split("\n").forEach(function (name) {
                    if (name.length > 0) { var option = document.createElement("option"); option.value = name; list.appendChild(option); }
                });
            };
            request.send();
        }
    </script>
    <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" />
    <a href="/contactus.aspx">Contact us</a>
</div>
