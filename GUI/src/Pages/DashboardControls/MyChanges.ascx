<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MyChanges.ascx.cs" Inherits="GUI.Pages.DashboardControls.MyChanges" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Alterations %>" /></h3>
    <a href="Pages/Dashboard/Alterations.aspx?type=all"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_all %>" /></a>
</div>
