<%@ Page Title="Actual resources" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectResourceListActual.aspx.cs" Inherits="GUI.Pages.Reports.ProjectResourceListActual" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Actual resources</h1>
    <telerik:ReportViewer ID="rptViewResourceListActual" runat="server" />
</asp:Content>
