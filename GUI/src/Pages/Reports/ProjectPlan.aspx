<%@ Page Title="Project plan" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectPlan.aspx.cs" Inherits="GUI.Pages.Reports.ProjectPlanReport" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Project plan</h1>
    <telerik:ReportViewer ID="rptViewProjectsOverview" runat="server" />
</asp:Content>
