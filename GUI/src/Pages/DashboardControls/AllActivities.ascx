<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AllActivities.ascx.cs" Inherits="GUI.Pages.DashboardControls.AllActivities" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></h3>
    <a runat="server" href="~/Pages/Dashboard/AllActivities.aspx?type=upcoming"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_upcoming %>" /></a>
    <a runat="server" href="~/Pages/Dashboard/AllActivities.aspx?type=late"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_late %>" /></a>
</div>
