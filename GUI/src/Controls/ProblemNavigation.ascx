<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ProblemNavigation.ascx.cs" Inherits="GUI.Controls.ProblemNavigation" %>
<ul class="tabs">
    <li id="liBasicData" runat="server"><a id="lnkProblem" runat="server" href="~/Pages/ProjectProblem.aspx"><asp:Literal ID="Literal2" runat="server" Text="Basic data" /></a></li>
    <li id="liUsers" runat="server"><a id="lnkUsers" runat="server" href="~/Pages/ProblemUsers.aspx"><asp:Literal ID="Literal1" runat="server" Text="Users" /></a></li>
    <li id="liActivities" runat="server"><a id="lnkActivities" runat="server" href="~/Pages/ProblemActivities.aspx"><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></a></li>
    <li id="liUpdates" runat="server"><a id="lnkUpdates" runat="server" href="~/Pages/ProblemUpdates.aspx"><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Notes %>" /></a></li>
</ul>
