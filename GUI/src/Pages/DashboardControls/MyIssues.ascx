<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MyIssues.ascx.cs" Inherits="GUI.Pages.DashboardControls.MyIssues" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Problems %>" /></h3>
    <a href="Pages/Dashboard/Problemss.aspx?type=all"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_all %>" /></a>
</div>
