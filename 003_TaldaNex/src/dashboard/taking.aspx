<%@ Page Language="C#" MasterPageFile="~/masterpages/dashboardcourse.master" AutoEventWireup="true" CodeBehind="taking.aspx.cs" Inherits="TaldaNex.dashboard.taking" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Cursos que estoy tomando</h2>
    <div id="aprendediv" runat="server" visible="false"><a href="/cursos">Explora los cursos</a></div>
    <div id="divMyLearningCourses" runat="server"></div>
    <asp:Repeater ID="rptMyLearningCourses" runat="server">
        <ItemTemplate>
            <div><a href='/cursos/<%# RebuildUrl(Eval("CategoryName").ToString(), 300) %>/<%# RebuildUrl(Eval("Title").ToString(), 300) %>/<%# Eval("Course_Id") %>'><%# Eval("Title") %></a>
                (<%# Eval("CategoryName") %>) - <%# Eval("FirstName") %> <%# Eval("LastName") %></div>
        </ItemTemplate>
    </asp:Repeater>
    <h3>Cuéntanos tu experiencia</h3>
    <textarea id="feedbackText" rows="3" cols="60"></textarea>
    <button type="button" onclick="sendFeedback()">Enviar opinión</button> <span id="feedbackResult"></span>
    <script type="text/javascript">
        function sendFeedback() {
            var xhr = new XMLHttpRequest();
            xhr.open('POST', '/handlers/feedback.ashx');
            xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            xhr.onload = function () { document.getElementById('feedbackResult').innerHTML = xhr.status == 200 ? xhr.responseText : 'Escribe tu opinión.'; };
            xhr.send('isteacher=0&description=' + encodeURIComponent(document.getElementById('feedbackText').value));
        }
    </script>
</asp:Content>
