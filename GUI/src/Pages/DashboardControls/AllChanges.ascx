<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AllChanges.ascx.cs" Inherits="GUI.Pages.DashboardControls.AllChanges" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Alterations %>" /></h3>
    <a runat="server" href="~/Pages/Dashboard/AllAlterations.aspx?type=upcoming"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_upcoming %>" /></a>
    <a runat="server" href="~/Pages/Dashboard/AllAlterations.aspx?type=late"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_late %>" /></a>
    <a runat="server" href="~/Pages/Dashboard/AllAlterations.aspx?type=all"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_all %>" /></a>
</div>
