<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCAddCourseComment.ascx.cs" Inherits="TaldaNex.usercontrols.WUCAddCourseComment" %>
<div class="addcomment">
    <img id="imgProfile" runat="server" width="32" alt="" /> <span id="pProfileName" runat="server"></span>
</div>
