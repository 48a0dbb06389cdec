<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="feedbackapprovaldetails.aspx.cs" Inherits="TaldaNex.admin.feedbackapprovaldetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a id="feedbackprev" runat="server" href="/admin/teacherfeedback">Testimonios</a></p>
    <h1>Testimonio</h1>
    <p><asp:Image ID="imguser" runat="server" Width="60" /> <span id="CommentedBy" runat="server"></span></p>
    <p><asp:Label ID="lblfeddbacktype" runat="server" Visible="false" /> <asp:Label ID="feedbacktype" runat="server" /></p>
    <p><asp:Label ID="lbldescription" runat="server" /></p>
    <div id="ApproveReject" runat="server">
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Aprobar" ImageUrl="/img/approve.png" OnClick="ImageButton1_Click" />
        <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Rechazar" ImageUrl="/img/reject.png" OnClick="ImageButton2_Click" />
    </div>
</asp:Content>
