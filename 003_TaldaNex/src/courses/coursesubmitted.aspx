<%@ Page Title="Curso enviado - Welbefen" Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="coursesubmitted.aspx.cs" Inherits="TaldaNex.courses.coursesubmitted" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>¡Gracias por querer enseñar con nosotros!</h1>
    <p>Tu propuesta de curso ha sido enviada. La revisaremos y te contactaremos pronto.</p>
    <p><a href="/panel/enseño">Cursos que enseño</a></p>
</asp:Content>
