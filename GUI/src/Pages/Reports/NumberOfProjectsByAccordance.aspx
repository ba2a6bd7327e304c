<%@ Page Title="Projects by accordance" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="NumberOfProjectsByAccordance.aspx.cs" Inherits="GUI.Pages.Reports.NumberOfProjectsByAccordance" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Projects by accordance</h1>
    <telerik:ReportViewer ID="rptViewProjectsOverview" runat="server" />
</asp:Content>
