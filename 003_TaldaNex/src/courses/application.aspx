<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="application.aspx.cs" Inherits="TaldaNex.courses.courseapplication" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1 id="title" runat="server"></h1>
    <p>Categoría: <span id="cat_name" runat="server"></span></p>
    <p>Idioma: <span id="Language" runat="server"></span></p>
    <p>Precio: <span id="price" runat="server"></span></p>
    <div id="Discription" runat="server"></div>
    <p><a href="/courses/edit/<%= Request.QueryString["courseid"] %>">Editar</a> | <a href="/courses/uploadvideos/<%= Request.QueryString["courseid"] %>">Subir vídeos</a></p>
</asp:Content>
