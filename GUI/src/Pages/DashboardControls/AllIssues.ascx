<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AllIssues.ascx.cs" Inherits="GUI.Pages.DashboardControls.AllIssues" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Problems %>" /></h3>
    <a runat="server" href="~/Pages/Dashboard/AllProblems.aspx?type=upcoming"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_upcoming %>" /></a>
    <a runat="server" href="~/Pages/Dashboard/AllProblems.aspx?type=late"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_late %>" /></a>
</div>
