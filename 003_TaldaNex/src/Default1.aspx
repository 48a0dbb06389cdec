<%@ Page Language="C#" MasterPageFile="~/masterpages/homemaster.master" AutoEventWireup="true" CodeBehind="Default1.aspx.cs" Inherits="TaldaNex.Default1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Welbefen</h1>
    <div id="viewtop6courseslist" runat="server">
        <asp:Repeater ID="rpt_viewtopcourseslist" runat="server">
            <ItemTemplate>
                <div>
                    <a href='<%# Eval("CoursePageUrl") %>'><img src='<%# Eval("CourseImageUrl") %>' width="120" alt="" /> <%# Eval("Title") %></a>
                    (<%# Eval("categoryname") %>)
                    <a href='<%# Eval("ProfilePageUrl") %>'><img src='<%# Eval("ProfileImageUrl") %>' width="32" alt="" /> <%# Eval("FirstName") %> <%# Eval("LastName") %></a>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
    <div id="viewtop6courseslistnone" runat="server"></div>
    <div>
        <p><img id="first_tutor_img" runat="server" width="48" alt="" /> <span id="first_disc" runat="server"></span> <span id="first_tutor_name" runat="server"></span> <span id="first_city" runat="server"></span></p>
        <p><img id="second_tutor_img" runat="server" width="48" alt="" /> <span id="second_disc" runat="server"></span> <span id="second_tutor_name" runat="server"></span> <span id="second_city" runat="server"></span></p>
        <p><img id="third_tutor_img" runat="server" width="48" alt="" /> <span id="third_disc" runat="server"></span> <span id="third_tutor_name" runat="server"></span> <span id="third_city" runat="server"></span></p>
    </div>
</asp:Content>
