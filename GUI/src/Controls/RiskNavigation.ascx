<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="RiskNavigation.ascx.cs" Inherits="GUI.Controls.RiskNavigation" %>
<ul class="tabs">
    <li id="liBasicData" runat="server"><a id="lnkRisk" runat="server" href="~/Pages/ProjectRisk.aspx"><asp:Literal ID="Literal2" runat="server" Text="Basic data" /></a></li>
    <li id="liUsers" runat="server"><a id="lnkUsers" runat="server" href="~/Pages/RiskUsers.aspx"><asp:Literal ID="Literal3" runat="server" Text="Users" /></a></li>
    <li id="liActivities" runat="server"><a id="lnkActivities" runat="server" href="~/Pages/RiskActivities.aspx"><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></a></li>
    <li id="liRiskNote" runat="server"><a id="lnkRiskNote" runat="server" href="~/Pages/RiskUpdates.aspx"><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Notes %>" /></a></li>
</ul>
