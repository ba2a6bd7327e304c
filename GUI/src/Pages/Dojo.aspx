<%@ Page Title="Company dashboard" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Dojo.aspx.cs" Inherits="GUI.Pages.Dojo" %>
<%@ Register Src="~/Pages/DashboardControls/AllActivities.ascx" TagPrefix="uc" TagName="AllActivities" %>
<%@ Register Src="~/Pages/DashboardControls/AllRisks.ascx" TagPrefix="uc" TagName="AllRisks" %>
<%@ Register Src="~/Pages/DashboardControls/AllIssues.ascx" TagPrefix="uc" TagName="AllIssues" %>
<%@ Register Src="~/Pages/DashboardControls/AllChanges.ascx" TagPrefix="uc" TagName="AllChanges" %>
<%@ Register Src="~/Pages/DashboardControls/AllMilestons.ascx" TagPrefix="uc" TagName="AllMilestons" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1><asp:Literal ID="Literal7" runat="server" Text="Company dashboard" /></h1>
    <h2><asp:Literal ID="Literal8" runat="server" Text="Projects" /></h2>
    <table id="projectCounters">
        <tr>
            <td><a href="Dashboard/ProjectProjects.aspx?type=working"><asp:Literal ID="Literal9" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_working %>" />: <asp:Literal ID="ltrWorkingProjects" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/ProjectProjects.aspx?type=done"><asp:Literal ID="Literal11" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_done %>" />: <asp:Literal ID="ltrDoneProjects" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/ProjectProjects.aspx?type=late"><asp:Literal ID="Literal14" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_late %>" />: <asp:Literal ID="ltrLateProjects" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/ProjectProjects.aspx?type=archived"><asp:Literal ID="Literal16" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_archived %>" />: <asp:Literal ID="ltrAllProjects" runat="server" Text="0" /></a></td>
        </tr>
    </table>
    <table id="counters">
        <tr>
            <th><asp:Literal ID="ltr1" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></th>
            <td><a href="Dashboard/AllActivities.aspx?type=today"><asp:Literal ID="Literal34" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrTasksToday" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllActivities.aspx?type=soon"><asp:Literal ID="Literal36" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrTasksSoon" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllActivities.aspx?type=critical"><asp:Literal ID="Literal38" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrTasksCritical" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllActivities.aspx?type=finished"><asp:Literal ID="Literal40" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrTasksFinished" runat="server" Text="0" /></a></td>
        </tr>
        <tr>
            <th><asp:Literal ID="Literal42" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Risks %>" /></th>
            <td><a href="Dashboard/AllRisks.aspx?type=today"><asp:Literal ID="Literal43" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrRisksToday" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllRisks.aspx?type=soon"><asp:Literal ID="Literal45" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrRisksSoon" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllRisks.aspx?type=critical"><asp:Literal ID="Literal47" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrRisksCritical" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllRisks.aspx?type=finished"><asp:Literal ID="Literal49" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrRisksFinished" runat="server" Text="0" /></a></td>
        </tr>
        <tr>
            <th><asp:Literal ID="Literal51" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Problems %>" /></th>
            <td><a href="Dashboard/AllProblems.aspx?type=today"><asp:Literal ID="Literal52" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrProblemsToday" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllProblems.aspx?type=soon"><asp:Literal ID="Literal54" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrProblemsSoon" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllProblems.aspx?type=critical"><asp:Literal ID="Literal56" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrProblemsCritical" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllProblems.aspx?type=finished"><asp:Literal ID="Literal58" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrProblemsFinished" runat="server" Text="0" /></a></td>
        </tr>
        <tr>
            <th><asp:Literal ID="Literal60" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Alterations %>" /></th>
            <td><a href="Dashboard/AllAlterations.aspx?type=today"><asp:Literal ID="Literal61" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrChangesToday" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllAlterations.aspx?type=soon"><asp:Literal ID="Literal63" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrChangesSoon" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllAlterations.aspx?type=critical"><asp:Literal ID="Literal65" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrChangesCritical" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllAlterations.aspx?type=finished"><asp:Literal ID="Literal67" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrChangesFinished" runat="server" Text="0" /></a></td>
        </tr>
        <tr>
            <th><asp:Literal ID="Literal69" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Milestones %>" /></th>
            <td><a href="Dashboard/AllMilestones.aspx?type=today"><asp:Literal ID="Literal70" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrMilestonesToday" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllMilestones.aspx?type=soon"><asp:Literal ID="Literal72" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrMilestonesSoon" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllMilestones.aspx?type=critical"><asp:Literal ID="Literal74" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrMilestonesCritical" runat="server" Text="0" /></a></td>
            <td><a href="Dashboard/AllMilestones.aspx?type=finished"><asp:Literal ID="Literal76" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrMilestonesFinished" runat="server" Text="0" /></a></td>
        </tr>
    </table>
    <h2><asp:Literal ID="Literal13" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Budget %>" /></h2>
    <telerik:RadHtmlChart ID="BarChart" runat="server" Width="600" Height="200" />
    <h2><asp:Literal ID="Literal31" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Expenses %>" /></h2>
    <p id="noData1" runat="server"><asp:Literal ID="Literal32" runat="server" Text="No data." /></p>
    <telerik:RadHtmlChart ID="donutChartExpenses" runat="server" Width="400" Height="300" />
    <h2><asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" /></h2>
    <p><asp:Literal ID="Literal12" runat="server" Text="Planned resources" />: <asp:Label ID="lblPlanedResorces" runat="server" /></p>
    <p><asp:Literal ID="Literal15" runat="server" Text="Real resources" />: <asp:Label ID="lblRealResources" runat="server" /></p>
    <h2><asp:Literal ID="Literal33" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Spent %>" /></h2>
    <p><asp:Literal ID="LiteralExpenses" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Expenses %>" />: <asp:Label ID="lblTotalExp" runat="server" /></p>
    <p><asp:Literal ID="Literal35" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_PayableTime2 %>" />: <asp:Label ID="lblPayableTime" runat="server" /></p>
    <p><asp:Literal ID="Literal37" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" />: <asp:Label ID="lblResources" runat="server" /></p>
    <p><asp:Literal ID="Literalbudget" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Budget %>" />: <asp:Label ID="lblBudgetleft" runat="server" /></p>
    <h2><asp:Literal ID="Literal6" runat="server" Text="Time" /></h2>
    <p><asp:Literal ID="Literal28" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_NonPaidTime2 %>" />: <asp:Label ID="lblUnpayable" runat="server" /></p>
    <p><asp:Literal ID="Literal29" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_PayableTime2 %>" />: <asp:Label ID="lblPayable" runat="server" /></p>
    <p><asp:Literal ID="Literal30" runat="server" Text="Total time cost" />: <asp:Label ID="lblTotal" runat="server" /></p>
    <p><asp:Literal ID="Literal18" runat="server" Text="Total time" />: <asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /></p>
    <div class="dashboard-boxes">
        <uc:AllActivities ID="AllActivities" runat="server" />
        <uc:AllRisks ID="AllRisks" runat="server" />
        <uc:AllIssues ID="AllIssues" runat="server" />
        <uc:AllChanges ID="AllChanges" runat="server" />
        <uc:AllMilestons ID="AllMilestons" runat="server" />
    </div>
</asp:Content>
