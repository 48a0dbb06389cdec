<%@ WebHandler Language="C#" CodeBehind="learner.ashx.cs" Class="TaldaNex.handlers.learner" %>
