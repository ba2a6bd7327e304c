<%@ Page Title="Resources by activity" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectResourceListByActivity.aspx.cs" Inherits="GUI.Pages.Reports.ProjectResourceListByActivity" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Resources by activity</h1>
    <telerik:ReportViewer ID="rptViewResourceListByActivity" runat="server" />
</asp:Content>
