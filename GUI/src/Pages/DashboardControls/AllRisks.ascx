<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AllRisks.ascx.cs" Inherits="GUI.Pages.DashboardControls.AllRisks" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Risks %>" /></h3>
    <a runat="server" href="~/Pages/Dashboard/AllRisks.aspx?type=upcoming"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_upcoming %>" /></a>
    <a runat="server" href="~/Pages/Dashboard/AllRisks.aspx?type=late"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_late %>" /></a>
    <a runat="server" href="~/Pages/Dashboard/AllRisks.aspx?type=all"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_all %>" /></a>
</div>
