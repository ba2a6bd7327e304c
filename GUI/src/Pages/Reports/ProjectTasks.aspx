<%@ Page Title="Project tasks" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectTasks.aspx.cs" Inherits="GUI.Pages.Reports.ProjectTasks" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Project tasks</h1>
    <telerik:ReportViewer ID="rptViewProjectTask" runat="server" />
</asp:Content>
