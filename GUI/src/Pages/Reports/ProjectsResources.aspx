<%@ Page Title="Projects resources" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectsResources.aspx.cs" Inherits="GUI.Pages.Reports.ProjectsResources" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Projects resources</h1>
    <telerik:ReportViewer ID="rptViewProjectResources" runat="server" />
</asp:Content>
