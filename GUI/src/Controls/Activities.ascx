<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Activities.ascx.cs" Inherits="GUI.Controls.Activities" %>
<div class="dashboard-box">
    <h3><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></h3>
    <a href="Pages/Dashboard/Activities.aspx?type=finished"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_FinishedActivities %>" /></a>
    <a href="Pages/Dashboard/Taskss.aspx?type=all">Tasks</a>
</div>
