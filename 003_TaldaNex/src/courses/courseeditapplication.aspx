<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="courseeditapplication.aspx.cs" Inherits="TaldaNex.courses.courseeditapplication" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Editar curso</h1>
    <input type="hidden" id="hdnCourse_Id" runat="server" />
    <a id="courseref" runat="server"></a>
    <asp:Label ID="lblsucessmessage" runat="server" />
    <div id="divheight" runat="server">
    <p>Título: <asp:TextBox ID="txt_Coursetilte" runat="server" />
        <asp:RequiredFieldValidator ID="rfvCourseName" runat="server" ControlToValidate="txt_Coursetilte" ErrorMessage="Escribe el título." /></p>
    <p>Categoría: <asp:DropDownList ID="ddlCategory" runat="server">
        <asp:ListItem Value="0">--selecciona categoría--</asp:ListItem>
        <asp:ListItem Value="Música">Música</asp:ListItem><asp:ListItem Value="Fotografía">Fotografía</asp:ListItem>
        <asp:ListItem Value="Cocina">Cocina</asp:ListItem><asp:ListItem Value="Negocios">Negocios</asp:ListItem></asp:DropDownList>
        <asp:CompareValidator ID="cvCategory" runat="server" ControlToValidate="ddlCategory" ValueToCompare="0" Operator="NotEqual" ErrorMessage="Elige una categoría." /></p>
    <p>Idioma: <asp:DropDownList ID="ddlLanguage" runat="server"><asp:ListItem Value="Español">Español</asp:ListItem><asp:ListItem Value="ingles">Inglés</asp:ListItem></asp:DropDownList></p>
    <p>Precio: <asp:TextBox ID="txt_Price" runat="server" />
        <asp:RequiredFieldValidator ID="rfvPrice" runat="server" ControlToValidate="txt_Price" ErrorMessage="Escribe el precio." />
        <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txt_Price" Type="Double" MinimumValue="0" MaximumValue="100000" ErrorMessage="Precio no válido." /></p>
    <p>Descripción:<br /><textarea id="txt_description" runat="server" rows="6" cols="60"></textarea>
        <asp:Label ID="lblwordcountlabel" runat="server" /> <asp:Label ID="dynamiccount" runat="server" /> <asp:Label ID="lbldescription" runat="server" /></p>
    <p><asp:Button ID="btn_Coursedetals_Update" runat="server" Text="Guardar" OnClick="btn_CoursedetailsUpdate" /></p>
    </div>
</asp:Content>
