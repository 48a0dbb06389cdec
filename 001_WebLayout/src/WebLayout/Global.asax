<%@ Application Codebehind="Global.asax.cs" Inherits="WebLayout.Global" Language="C#" %>
