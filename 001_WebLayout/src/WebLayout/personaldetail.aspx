<%@ Page Title="Personal details" Language="C#" MasterPageFile="~/MasterPages/Detailed.master" AutoEventWireup="true" CodeBehind="personaldetail.aspx.cs" Inherits="WebLayout.userpersonaldetail" %>
<%@ Register Src="~/usercontrols/FEMyProfileMenu.ascx" TagPrefix="uc" TagName="MyProfileMenu" %>
<asp:Content ID="Content1" ContentPlaceHolderID="placeholder_content" runat="server">
    <uc:MyProfileMenu ID="Menu1" runat="server" />
    <h1>Personal details</h1>
    <div id="LabelMessage" runat="server" style="display: none"></div>
    <p>E-mail: <span id="divEmailAddress" runat="server"></span></p>
    <p>First name: <asp:TextBox ID="txtFirstName" runat="server" /></p>
    <p>Last name: <asp:TextBox ID="txtLastName" runat="server" /></p>
    <p>Gender: <asp:RadioButtonList ID="rdbtnGender" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Text="Male" Value="1" />
        <asp:ListItem Text="Female" Value="0" />
    </asp:RadioButtonList></p>
    <p>Date of birth (dd/mm/yyyy): <asp:TextBox ID="txtDateOfBirth" runat="server" /></p>
    <p>Photo: <img id="imgMyPhoto" runat="server" alt="My photo" />
        <a id="aMyPhoto" runat="server" href="#">Change photo</a>
        <asp:FileUpload ID="FUPhoto" runat="server" /></p>
    <script type="text/javascript">
        document.getElementById('<%= aMyPhoto.ClientID %>').onclick = function () {
            this.style.display = 'none'; document.getElementById('<%= FUPhoto.ClientID %>').style.display = 'block'; return false;
        };
    </script>
    <p><asp:Button ID="btnSavePersonalInfo" runat="server" Text="Save" OnClick="btnSavePersonalInfo_Click" /></p>
</asp:Content>
