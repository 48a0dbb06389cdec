<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="searchhistory.aspx.cs" Inherits="TaldaNex.admin.searchhistory" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Búsquedas</h1>

    <div id="viewSearch" runat="server">
        <table>
            <tr><th>Búsqueda</th><th>Tipo</th><th>Usuario</th><th>IP</th><th>Fecha</th></tr>
            <asp:Repeater ID="rpt_newSearch" runat="server">
                <ItemTemplate>
                    <tr><td><%# Eval("SearchText") %></td><td><%# Eval("SearchType") %></td><td><%# Eval("UserName") %></td><td><%# Eval("IP Address") %></td><td><%# Eval("SearchDate", "{0:yyyy-MM-dd HH:mm}") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <asp:LinkButton ID="lb_First" runat="server" OnClick="lb_First_Click">&laquo;</asp:LinkButton>
        <asp:LinkButton ID="lb_Previous" runat="server" OnClick="lb_Previous_Click">&lsaquo;</asp:LinkButton>
        <asp:Repeater ID="rptPager" runat="server">
            <ItemTemplate>
                <asp:LinkButton ID="lnkPage" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' Enabled='<%# Eval("Enabled") %>' OnClick="Page_Changed" />
            </ItemTemplate>
        </asp:Repeater>
        <asp:LinkButton ID="lb_Next" runat="server" OnClick="lb_Next_Click">&rsaquo;</asp:LinkButton>
        <asp:LinkButton ID="lb_Last" runat="server" OnClick="lb_Last_Click">&raquo;</asp:LinkButton>
    </div>
    <div id="viewSearchnone" runat="server"></div>
    <asp:HiddenField ID="hf_type" runat="server" />
    <asp:HiddenField ID="hf_currentPage" runat="server" />
    <asp:HiddenField ID="hf_LastPage" runat="server" />
    <asp:HiddenField ID="hf_recordCount" runat="server" />
</asp:Content>
