<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="courseview.aspx.cs" Inherits="TaldaNex.admin.coursecontent" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a href="/newcourses">Cursos nuevos</a></p>
    <h1 id="title" runat="server"></h1>
    <p>Categoría: <span id="cat_name" runat="server"></span></p>
    <p>Idioma: <span id="Language" runat="server"></span></p>
    <p>Precio: <span id="price" runat="server"></span></p>
    <div id="Discription" runat="server"></div>
</asp:Content>
