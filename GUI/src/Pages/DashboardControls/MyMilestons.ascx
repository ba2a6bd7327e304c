<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MyMilestons.ascx.cs" Inherits="GUI.Pages.DashboardControls.MyMilestons" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Milestones %>" /></h3>
    <a href="Pages/Dashboard/Milestones.aspx?type=all"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_all %>" /></a>
</div>
