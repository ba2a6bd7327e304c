<%@ Page Title="Projects by date" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="NumberOfProjectsByDate.aspx.cs" Inherits="GUI.Pages.Reports.NumberOfProjectsByDate" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Projects by date</h1>
    <telerik:ReportViewer ID="rptViewProjectsOverview" runat="server" />
</asp:Content>
