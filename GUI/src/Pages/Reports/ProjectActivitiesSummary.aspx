<%@ Page Title="Project activities" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectActivitiesSummary.aspx.cs" Inherits="GUI.Pages.Reports.ProjectActivities" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Project activities</h1>
    <telerik:ReportViewer ID="rptViewProjectActivities" runat="server" />
</asp:Content>
