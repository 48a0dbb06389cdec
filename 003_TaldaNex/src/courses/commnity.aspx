<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="commnity.aspx.cs" Inherits="TaldaNex.courses.commnity" %>
<%@ Register Src="~/usercontrols/WUCAddCourseComment.ascx" TagPrefix="uc" TagName="AddCourseComment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="coursetitle" runat="server"></h1>
    <p><img id="userImage" runat="server" width="32" alt="" /> <span id="username" runat="server"></span> <span id="user" runat="server"></span>
        <span id="course_owner_userid" runat="server" style="display:none"></span> <span id="star_rating" runat="server"></span></p>
    <p><a id="clasespage" runat="server">Clases</a> | <a id="classmates" runat="server">Compañeros</a> | <a id="forumdiscussion" runat="server">Foro</a></p>
    <p><input type="text" id="searchtext" runat="server" placeholder="Buscar compañeros" /> <asp:Button ID="btn_search" runat="server" Text="Buscar" /></p>
    <div id="div_enrolledUsers" runat="server">
        <asp:Repeater ID="rpt_enrolledUsers" runat="server">
            <ItemTemplate>
                <p class="classmate"><a href='<%# Eval("ProfilePageUrl") %>'><%# Eval("UserName") %></a> <%# Eval("City") %></p>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="div_enrolledUsersnone" runat="server"></div>
    <asp:TextBox ID="msgbox" runat="server" TextMode="MultiLine" Visible="false" />
    <uc:AddCourseComment ID="AddCourseComment" runat="server" />
    <asp:HiddenField ID="hfcourseid" runat="server" />
    <asp:HiddenField ID="hfuserid" runat="server" />
    <asp:HiddenField ID="hfreceiverid" runat="server" />
    <asp:HiddenField ID="hfsearchtext" runat="server" />
</asp:Content>
