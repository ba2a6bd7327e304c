<%@ Page Title="Resources by users" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectUsersResources.aspx.cs" Inherits="GUI.Pages.Reports.ProjectUsersResources" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Resources by users</h1>
    <telerik:ReportViewer ID="rptViewProjectResources" runat="server" />
</asp:Content>
