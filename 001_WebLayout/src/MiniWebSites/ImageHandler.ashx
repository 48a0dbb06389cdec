<%@ WebHandler Language="C#" Class="WebLayout.ImageHandler" %>
