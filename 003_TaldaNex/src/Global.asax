<%@ Application Codebehind="Global.asax.cs" Inherits="TaldaNex.Global" Language="C#" %>
