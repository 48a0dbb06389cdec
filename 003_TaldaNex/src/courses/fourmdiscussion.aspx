<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="fourmdiscussion.aspx.cs" Inherits="TaldaNex.courses.fourmdiscussion" %>
<%@ Register Src="~/usercontrols/WUCAddCourseComment.ascx" TagPrefix="uc" TagName="AddCourseComment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="coursetitle" runat="server"></h1>
    <p><img id="userImage" runat="server" width="32" alt="" /> <span id="username" runat="server"></span> <span id="user" runat="server"></span>
        <span id="course_owner_userid" runat="server" style="display:none"></span> <span id="star_rating" runat="server"></span></p>
    <p><a id="clasespage" runat="server">Clases</a> | <a id="classmates" runat="server">Compañeros</a> | <a id="comnuidad" runat="server">Foro</a></p>
    <div id="div_dicussiontopics" runat="server">
        <asp:Repeater ID="rpt_dicussiontopics" runat="server">
            <ItemTemplate>
                <p class="topic"><a href='/forumindetail/<%# Eval("DiscussionTopic_Id") %>'><%# Eval("Title") %></a>
                    <%# Eval("UserName") %>, <%# Eval("date") %>, <%# Eval("comments") %> comentarios</p>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="div_dicussiontopicsnone" runat="server"></div>
    <h2>Nuevo tema</h2>
    <p>Tema: <asp:TextBox ID="txt_topic" runat="server" /></p>
    <p>Descripción: <asp:TextBox ID="txt_discription" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Button ID="btn_newdiscussion" runat="server" Text="Publicar" OnClick="btn_newdiscussion_Click" /></p>
    <asp:TextBox ID="msgbox" runat="server" TextMode="MultiLine" Visible="false" />
    <uc:AddCourseComment ID="AddCourseComment" runat="server" />
    <asp:HiddenField ID="hfcourseid" runat="server" />
    <asp:HiddenField ID="hfuserid" runat="server" />
    <asp:HiddenField ID="hfreceiverid" runat="server" />
</asp:Content>
