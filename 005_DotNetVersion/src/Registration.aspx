<%@ Page Title="Registration" Language="C#" AutoEventWireup="true" CodeBehind="Registration.aspx.cs" Inherits="DotNetVersion.Registration" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Registration - Riverside Learning Centre</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="divRegistration" runat="server">
            <h2>Registration</h2>
            <p>First Name <asp:TextBox ID="txtFirstName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtFirstName" ErrorMessage="Enter your first name" Display="Dynamic" /></p>
            <p>Last Name <asp:TextBox ID="txtLastName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtLastName" ErrorMessage="Enter your last name" Display="Dynamic" /></p>
            <p>Gender <asp:DropDownList ID="ddlGender" runat="server">
                    <asp:ListItem Value="0" Text="Select" />
                    <asp:ListItem Value="1" Text="Male" />
                    <asp:ListItem Value="2" Text="Female" />
                </asp:DropDownList>
                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="ddlGender" Operator="NotEqual" ValueToCompare="0" ErrorMessage="Select your gender" Display="Dynamic" /></p>
            <p>Date of Birth (day / month / year)
                <asp:TextBox ID="txtDay" runat="server" MaxLength="2" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtDay" ErrorMessage="Enter the day" Display="Dynamic" />
                <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtDay" Type="Integer" MinimumValue="1" MaximumValue="31" ErrorMessage="Day: 1 to 31" Display="Dynamic" />
                <asp:TextBox ID="txtMonth" runat="server" MaxLength="2" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtMonth" ErrorMessage="Enter the month" Display="Dynamic" />
                <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtMonth" Type="Integer" MinimumValue="1" MaximumValue="12" ErrorMessage="Month: 1 to 12" Display="Dynamic" />
                <asp:TextBox ID="txtYear" runat="server" MaxLength="4" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtYear" ErrorMessage="Enter the year" Display="Dynamic" />
                <asp:RangeValidator ID="RangeValidator3" runat="server" ControlToValidate="txtYear" Type="Integer" MinimumValue="1900" MaximumValue="2099" ErrorMessage="Year: four digits" Display="Dynamic" /></p>
            <p>Qualification <asp:TextBox ID="txtQualification" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtQualification" ErrorMessage="Enter your qualification" Display="Dynamic" /></p>
            <p>College Name <asp:TextBox ID="txtCollegeName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txtCollegeName" ErrorMessage="Enter your college name" Display="Dynamic" /></p>
            <p>Location <asp:TextBox ID="txtLocation" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="txtLocation" ErrorMessage="Enter your location" Display="Dynamic" /></p>
            <p>Contact Number <asp:TextBox ID="txtContactNumber" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="txtContactNumber" ErrorMessage="Enter your contact number" Display="Dynamic" /></p>
            <p>Email <asp:TextBox ID="txtEmail" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter your email" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid email" Display="Dynamic" /></p>
            <p>Preferred Course(s)
                <asp:CheckBox ID="chkCCNACourse" runat="server" Text="CCNA (CISCO CERTIFICATIONS)" />
                <asp:CheckBox ID="chkEmbeddedCourse" runat="server" Text="EMBEDDED SYSTEMS" /></p>
            <p><asp:CheckBox ID="chkAgree" runat="server" Text="I agree to the terms" /></p>
            <asp:Button ID="btnSubmit" runat="server" Text="Register" OnClick="btnSubmit_Click" />
        </div>
        <div id="divThankyou" runat="server" style="display:none">
            <p>Thank you for registering with Riverside Learning Centre. A confirmation mail is on its way.</p>
            <p><a href="/default.aspx">Home</a></p>
        </div>
    </form>
</body>
</html>
