<%@ Page Language="C#" MasterPageFile="~/masterpages/dashboardcourse.master" AutoEventWireup="true" CodeBehind="teaching.aspx.cs" Inherits="TaldaNex.dashboard.teaching" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Cursos que estoy enseñando</h2>
    <p><a href="/courses/online">Propón un curso nuevo</a></p>
    <div id="divTeachingCourses" runat="server"></div>
    <asp:Repeater ID="rptMyTeachingCourses" runat="server" OnItemDataBound="rptMyTeachingCourses_ItemDataBound" OnItemCommand="rptMyTeachingCourses_ItemCommand">
        <ItemTemplate>
            <div class="teaching-course">
                <asp:LinkButton ID="lnkcoursetitle" runat="server"><%# Eval("Title") %></asp:LinkButton>
                (<%# Eval("CategoryName") %>)
                <asp:Label ID="Course_StatusInfo" runat="server" />
                <ul>
                    <li><asp:LinkButton ID="lnk_btncourse" runat="server" /></li>
                    <li><a href='/courses/uploadvideos/<%# Eval("Course_Id") %>'>Subir vídeos</a></li>
                    <li><a href='/courses/edit/<%# Eval("Course_Id") %>'>Editar</a></li>
                    <li id="liDelete" runat="server"><asp:LinkButton ID="lnkDelete" runat="server" CommandName="delete_event" CommandArgument='<%# Eval("Course_Id") %>' OnClientClick="return confirm('¿Eliminar este curso?');">Eliminar</asp:LinkButton></li>
                </ul>
            </div>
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
            xhr.send('isteacher=1&description=' + encodeURIComponent(document.getElementById('feedbackText').value));
        }
    </script>
</asp:Content>
