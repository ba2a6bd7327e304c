<%@ Page Title="Projects by year and price" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="NumberOfProjectsByYearAndPrice.aspx.cs" Inherits="GUI.Pages.Reports.NumberOfProjectsByYearAndPrice" %>
<%@ Register Assembly="Telerik.Reporting" Namespace="Telerik.ReportViewer.WebForms" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1>Projects by year and price</h1>
    <telerik:ReportViewer ID="rptViewProjectsOverview" runat="server" />
</asp:Content>
