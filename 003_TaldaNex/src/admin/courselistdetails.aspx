<%@ Page Language="C#" MasterPageFile="~/masterpages/adminmaster.master" AutoEventWireup="true" CodeBehind="courselistdetails.aspx.cs" Inherits="TaldaNex.admin.courselistdetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a id="courseref" runat="server" href="/admin/courseslist">Lista de cursos</a></p>
    <h1>Editar curso</h1>
    <input type="hidden" id="hdnCourse_Id" runat="server" />
    <asp:Label ID="lblsucessmessage" runat="server" />
    <div id="divheight" runat="server">
        <p>Título: <asp:TextBox ID="txt_Coursetilte" runat="server" />
            <asp:RequiredFieldValidator ID="rfvCourseName" runat="server" ControlToValidate="txt_Coursetilte" ErrorMessage="Escribe el título" /></p>
        <p>Categoría: <asp:DropDownList ID="ddlCategory" runat="server">
                <asp:ListItem Value="0">Seleccionar</asp:ListItem>
                <asp:ListItem Value="1">Música</asp:ListItem>
                <asp:ListItem Value="2">Fotografía</asp:ListItem>
                <asp:ListItem Value="3">Cocina</asp:ListItem>
                <asp:ListItem Value="4">Negocios</asp:ListItem>
            </asp:DropDownList>
            <asp:CompareValidator ID="cvCategory" runat="server" ControlToValidate="ddlCategory" Operator="NotEqual" ValueToCompare="0" ErrorMessage="Elige una categoría" /></p>
        <p>Idioma: <asp:DropDownList ID="ddlLanguage" runat="server">
                <asp:ListItem Value="Español">Español</asp:ListItem>
                <asp:ListItem Value="ingles">Inglés</asp:ListItem>
            </asp:DropDownList></p>
        <p>Precio: <asp:TextBox ID="txt_Price" runat="server" />
            <asp:RequiredFieldValidator ID="rfvPrice" runat="server" ControlToValidate="txt_Price" ErrorMessage="Escribe el precio" />
            <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txt_Price" Type="Double" MinimumValue="0" MaximumValue="100000" ErrorMessage="Precio no válido" /></p>
        <p>Descripción:<br /><textarea id="txt_description" runat="server" rows="8" cols="80"></textarea><br />
            <asp:Label ID="lblwordcountlabel" runat="server" /> <asp:Label ID="dynamiccount" runat="server" /> <asp:Label ID="lbldescription" runat="server" /></p>
        <asp:Button ID="btn_Coursedetals_Update" runat="server" Text="Guardar" OnClick="btn_CoursedetailsUpdate" />
    </div>
</asp:Content>
