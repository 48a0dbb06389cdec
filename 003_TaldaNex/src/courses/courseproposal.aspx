<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="courseproposal.aspx.cs" Inherits="TaldaNex.courses.courseproposal" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Propón tu curso</h1>
    <div id="divPageMessage" runat="server" style="display:none">Tu propuesta ha sido enviada.</div>
    <p>Título: <asp:TextBox ID="txtCourseName" runat="server" />
        <asp:RequiredFieldValidator ID="rfvCourseName" runat="server" ControlToValidate="txtCourseName" ErrorMessage="Escribe el título." /></p>
    <p>Categoría: <asp:DropDownList ID="ddlCategory" runat="server" />
        <asp:CompareValidator ID="cvCategory" runat="server" ControlToValidate="ddlCategory" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Elige una categoría." /></p>
    <p>Idioma: <asp:DropDownList ID="ddlLanguage" runat="server"><asp:ListItem Value="Español">Español</asp:ListItem><asp:ListItem Value="ingles">Inglés</asp:ListItem></asp:DropDownList></p>
    <p>Precio: <asp:TextBox ID="txtPrice" runat="server" />
        <asp:RequiredFieldValidator ID="rfvPrice" runat="server" ControlToValidate="txtPrice" ErrorMessage="Escribe el precio." />
        <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtPrice" Type="Double" MinimumValue="0" MaximumValue="100000" ErrorMessage="Precio no válido." /></p>
    <p>Descripción:<br /><textarea name="txtDescription" rows="6" cols="60"></textarea>
        <asp:Label ID="lblwordcountlabel" runat="server" /> <asp:Label ID="dynamiccount" runat="server" /></p>
    <p><asp:Button ID="btnSubmitProposal" runat="server" Text="Enviar" OnClick="btnSubmitProposal_Click" /></p>
</asp:Content>
