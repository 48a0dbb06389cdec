<%@ Application Codebehind="Global.asax.cs" Inherits="ZalleLor.MvcApplication" Language="C#" %>
