<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AllMilestons.ascx.cs" Inherits="GUI.Pages.DashboardControls.AllMilestons" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Milestones %>" /></h3>
    <a runat="server" href="~/Pages/Dashboard/AllMilestones.aspx?type=upcoming"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_upcoming %>" /></a>
    <a runat="server" href="~/Pages/Dashboard/AllMilestones.aspx?type=late"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_late %>" /></a>
    <a runat="server" href="~/Pages/Dashboard/AllMilestones.aspx?type=all"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_all %>" /></a>
</div>
