<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="CourseReviewAprrovalDetails.aspx.cs" Inherits="TaldaNex.admin.CourseReviewAprrovalDetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a id="courseref" runat="server" href="/admin/coursereviews">Reseñas</a></p>
    <h1 id="CourseNamehead" runat="server"></h1>
    <p>Curso: <span id="CourseName" runat="server"></span></p>
    <p>Valoración: <span id="Ratings" runat="server"></span></p>
    <p>De: <span id="CommentedBy" runat="server"></span></p>
    <p><asp:Label ID="lbl_description" runat="server" /></p>
    <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Aprobar" ImageUrl="/img/approve.png" OnClick="ImageButton1_Click" />
    <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Rechazar" ImageUrl="/img/reject.png" OnClick="ImageButton2_Click" />
</asp:Content>
