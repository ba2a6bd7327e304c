<%@ Page Title="Project statistics by period" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectStatsByPeriod.aspx.cs" Inherits="GUI.Pages.Reports.ProjectsCalculated" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Project statistics by period</h1>
    <telerik:ReportViewer ID="rptViewProjectsOverview" runat="server" />
</asp:Content>
