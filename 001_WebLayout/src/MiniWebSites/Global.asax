<%@ Application Codebehind="Global.asax.cs" Inherits="MiniWebSites.Global" Language="C#" %>
