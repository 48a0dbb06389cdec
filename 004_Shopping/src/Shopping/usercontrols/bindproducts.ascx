<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="bindproducts.ascx.cs" Inherits="Shopping.usercontrols.bindproducts" %>
