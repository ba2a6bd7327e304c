<%@ WebService Language="C#" CodeBehind="Dhtmlx_gantt_service.asmx.cs" Class="GUI.WebService.Dhtmlx_gantt_service" %>
