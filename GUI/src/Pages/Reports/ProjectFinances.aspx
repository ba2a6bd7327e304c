<%@ Page Title="Project finances" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectFinances.aspx.cs" Inherits="GUI.Pages.Reports.ProjectFinances" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Project finances</h1>
    <telerik:ReportViewer ID="rptViewProjectResources" runat="server" />
</asp:Content>
