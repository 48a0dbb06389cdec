<%@ Application Codebehind="Global.asax.cs" Inherits="Shopping.Global" Language="C#" %>
