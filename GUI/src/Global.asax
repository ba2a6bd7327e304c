<%@ Application Codebehind="Global.asax.cs" Inherits="GUI.Global" Language="C#" %>
