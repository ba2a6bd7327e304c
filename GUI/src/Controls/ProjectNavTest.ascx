<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ProjectNavTest.ascx.cs" Inherits="GUI.Controls.ProjectNavTest" %>
<div class="project-tabs">
    <a runat="server" href="~/Pages/ProjectDashboard.aspx">Dashboard</a>
    <a runat="server" href="~/Pages/ProjectOverview.aspx">Overview</a>
    <a runat="server" href="~/Pages/Project.aspx">Basic data</a>
    <a runat="server" href="~/Pages/ProjectSettings.aspx">Settings</a>
    <a runat="server" href="~/Pages/ProjectUsers.aspx">Team</a>
    <a runat="server" href="~/Pages/ProjectUser.aspx">Target users</a>
    <a runat="server" href="~/Pages/ProjectDemographicData.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_DemographicData %>" /></a>
    <a runat="server" href="~/Pages/ProjectLocation.aspx">Locations</a>
    <a runat="server" href="~/Pages/ProjectApplied.aspx">Applicants</a>
    <a runat="server" href="~/Pages/ProjectBudget.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Budget %>" /></a>
    <a runat="server" href="~/Pages/ProjectResources.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" /></a>
    <a runat="server" href="~/Pages/ProjectDocuments.aspx">Documents</a>
    <a runat="server" href="~/Pages/ProjectGoalsTrees.aspx">Goals tree</a>
    <a runat="server" href="~/Pages/ProjectProblemsTree.aspx">Problems tree</a>
    <a runat="server" href="~/Pages/ProjectLogframe.aspx">Logframe</a>
    <a runat="server" href="~/Pages/ProjectCalendar.aspx">Calendar</a>
    <a runat="server" href="~/Pages/ActivityList.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></a>
    <a runat="server" href="~/Pages/Gantt.aspx">Gantt</a>
    <a runat="server" href="~/Pages/Kanban.aspx">Kanban</a>
    <a runat="server" href="~/Pages/ProjectActivitiesFirstLevel.aspx">Activity order</a>
    <a runat="server" href="~/Pages/MilestoneList.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Milestones %>" /></a>
    <a runat="server" href="~/Pages/TaskList.aspx">Tasks</a>
    <a runat="server" href="~/Pages/RiskList.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Risks %>" /></a>
    <a runat="server" href="~/Pages/ProblemList.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Problems %>" /></a>
    <a runat="server" href="~/Pages/AlterationList.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Alterations %>" /></a>
    <a runat="server" href="~/Pages/ExpenseList.aspx"><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Expenses %>" /></a>
    <a runat="server" href="~/Pages/TimeUseList.aspx">Time use</a>
    <a runat="server" href="~/Pages/ProjectReports/ProjectPlanReport.aspx">Project plan</a>
    <a runat="server" href="~/Pages/ProjectReports/ProjectTasks.aspx">Tasks report</a>
    <a runat="server" href="~/Pages/ProjectReports/ExpensesReport.aspx">Expenses report</a>
    <a runat="server" href="~/Pages/ProjectReports/TimeUseReport.aspx">Time use report</a>
    <a runat="server" href="~/Pages/ProjectReports/ProjectResourceListActual.aspx">Actual resources</a>
    <a runat="server" href="~/Pages/ProjectReports/ProjectResourceListByActivity.aspx">Resources by activity</a>
</div>
