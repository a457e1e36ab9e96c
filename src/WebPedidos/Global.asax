<%@ Application Codebehind="Global.asax.cs" Inherits="WebPedidos.Global" Language="C#" %>
