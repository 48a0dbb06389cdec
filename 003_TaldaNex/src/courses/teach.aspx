<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="teach.aspx.cs" Inherits="TaldaNex.courses.teach" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Conviértete en un maestro</h1>
    <p><a href="/courses/online">Propón tu curso</a></p>
    <div><img id="first_tutor_img" runat="server" width="64" alt="" /> <b id="first_tutor_name" runat="server"></b> <span id="first_city" runat="server"></span><p id="first_disc" runat="server"></p></div>
    <div><img id="second_tutor_img" runat="server" width="64" alt="" /> <b id="second_tutor_name" runat="server"></b> <span id="second_city" runat="server"></span><p id="second_disc" runat="server"></p></div>
    <div><img id="third_tutor_img" runat="server" width="64" alt="" /> <b id="third_tutor_name" runat="server"></b> <span id="third_city" runat="server"></span><p id="third_disc" runat="server"></p></div>
</asp:Content>
