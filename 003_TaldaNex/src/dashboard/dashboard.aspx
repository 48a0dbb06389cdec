<%@ Page Language="C#" MasterPageFile="~/masterpages/dashboardcourse.master" AutoEventWireup="true" CodeBehind="dashboard.aspx.cs" Inherits="TaldaNex.dashboard.accountdashboard" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Cursos que estoy tomando</h2>
    <div id="divMyLearningCourses" runat="server"></div>
    <asp:Repeater ID="rptMyLearningCourses" runat="server">
        <ItemTemplate>
            <div><a href='/cursos/<%# RebuildUrl(Eval("CategoryName").ToString(), 300) %>/<%# RebuildUrl(Eval("Title").ToString(), 300) %>/<%# Eval("Course_Id") %>'><%# Eval("Title") %></a>
                (<%# Eval("CategoryName") %>) - <%# Eval("FirstName") %> <%# Eval("LastName") %></div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
