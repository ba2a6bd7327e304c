<%@ Page Title="Time use" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="TimeUseReport.aspx.cs" Inherits="GUI.Pages.Reports.TimeUseReport" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Time use</h1>
    <telerik:ReportViewer ID="rptViewProjectsOverview" runat="server" />
</asp:Content>
