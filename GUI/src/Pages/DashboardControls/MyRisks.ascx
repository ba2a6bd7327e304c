<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MyRisks.ascx.cs" Inherits="GUI.Pages.DashboardControls.MyRisks" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Risks %>" /></h3>
    <a href="Pages/Dashboard/AllRisks.aspx?type=all"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_all %>" /></a>
</div>
