<%@ Page Language="C#" MasterPageFile="~/masterpages/dashboardcourse.master" AutoEventWireup="true" CodeBehind="courses.aspx.cs" Inherits="TaldaNex.dashboard.Messages" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Mensajes</h2>
    <p><a href="#" onclick="return showList('top', 0);">Recientes</a> | <a href="#" onclick="return showList('list', 0);">Bandeja de entrada</a> | <a href="#" onclick="return showList('list', 1);">Archivados</a></p>
    <div id="conversations"></div>
    <div id="conversation" style="display:none">
        <div id="replies"></div>
        <textarea id="replyText" rows="3" cols="60"></textarea>
        <button type="button" onclick="reply()">Responder</button>
        <button type="button" onclick="archive()">Archivar / desarchivar</button>
    </div>
    <div id="newMessage" style="display:none">
        <h3>Nuevo mensaje</h3>
        <textarea id="newText" rows="3" cols="60"></textarea>
        <button type="button" onclick="send()">Enviar</button>
    </div>
    <script type="text/javascript">
        var current = 0, currentType = 0;
        function call(query, form, done) {
            var xhr = new XMLHttpRequest();
            xhr.open(form ? 'POST' : 'GET', '/handlers/messages.ashx?' + query);
            if (form) xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            xhr.onload = function () { done(JSON.parse(xhr.responseText)); };
            xhr.send(form);
        }
        function esc(s) { var d = document.createElement('div'); d.textContent = s == null ? '' : s; return d.innerHTML; }
        function showList(action, type) {
            currentType = type;
            call('action=' + action + '&type=' + type, null, function (rows) {
                var html = rows.length ? '' : 'No hay mensajes.';
                for (var i = 0; i < rows.length; i++)
                    html += '<div><a href="#" onclick="return openConversation(' + rows[i].Conversation_Id + ');">' + esc(rows[i].FirstName + ' ' + rows[i].LastName) +
                        '</a> ' + esc(rows[i].Reply_Message) + ' (' + rows[i].UnreadCount + ')</div>';
                document.getElementById('conversations').innerHTML = html;
            });
            return false;
        }
        function openConversation(id) {
            current = id;
            call('action=open&id=' + id, null, function (rows) {
                var html = '';
                for (var i = 0; i < rows.length; i++)
                    html += '<p><b>' + esc(rows[i].FirstName) + '</b> ' + esc(rows[i].CreatedDate) + '<br/>' + esc(rows[i].Reply_Message) + '</p>';
                document.getElementById('replies').innerHTML = html;
                document.getElementById('conversation').style.display = 'block';
            });
            return false;
        }
        function reply() {
            call('action=reply&id=' + current, 'message=' + encodeURIComponent(document.getElementById('replyText').value), function () {
                document.getElementById('replyText').value = '';
                openConversation(current);
            });
        }
        function archive() {
            call('action=archive&id=' + current, 'type=' + (currentType == 0 ? 1 : 0), function () {
                document.getElementById('conversation').style.display = 'none';
                showList('list', currentType);
            });
        }
        var to = (location.search.match(/[?&]to=(\d+)/) || [])[1];
        function send() {
            call('action=send&to=' + to, 'message=' + encodeURIComponent(document.getElementById('newText').value), function () {
                document.getElementById('newText').value = '';
                showList('list', 0);
            });
        }
        if (to) document.getElementById('newMessage').style.display = 'block';
        showList('top', 0);
    </script>
</asp:Content>
