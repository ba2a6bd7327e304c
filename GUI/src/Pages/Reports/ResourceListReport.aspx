<%@ Page Title="Resource list" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ResourceListReport.aspx.cs" Inherits="GUI.Pages.Reports.ResourceReportList" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Resource list</h1>
    <telerik:ReportViewer ID="rptViewResourceListReport" runat="server" />
</asp:Content>
