<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="search.aspx.cs" Inherits="TaldaNex.courses.search" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Resultados de la búsqueda</h1>
    <div id="SearchResults" runat="server">
        <asp:Repeater ID="rpt_searchList" runat="server">
            <ItemTemplate>
                <div class="course">
                    <a href='<%# Eval("CoursePageUrl") %>'><%# Eval("Title") %></a>
                    <span class='<%# Eval("CategoryImage") %>'><%# Eval("categoryname") %></span>
                    <a class="teacher" href='<%# Eval("ProfilePageUrl") %>'><img src='<%# Eval("ProfileImageUrl") %>' width="32" alt="" /> <%# Eval("FirstName") %> <%# Eval("LastName") %></a>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="SearchResultsProfile" runat="server">
        <asp:Repeater ID="rpt_profilesearchList" runat="server">
            <ItemTemplate>
                <div class="profile">
                    <a href='<%# Eval("ProfilePageUrl") %>'><img src='<%# Eval("ProfileImageUrl") %>' width="32" alt="" /> <%# Eval("FirstName") %> <%# Eval("LastName") %></a>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="SearchResultsnone" runat="server"></div>
    <asp:HiddenField ID="hf_searchtext" runat="server" />
    <asp:HiddenField ID="hdnMinHeight" runat="server" />
</asp:Content>
