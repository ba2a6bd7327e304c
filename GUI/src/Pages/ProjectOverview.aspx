<%@ Page Language="C#" MasterPageFile="~/ProjectOverview.Master" AutoEventWireup="true" CodeBehind="ProjectOverview.aspx.cs" Inherits="GUI.Pages.ProjectOverview" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <table class="counters">
        <tr><th><asp:Literal ID="ltr1" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></th>
            <td><a href="Dashboard/ProjectActivities.aspx?type=today"><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrTasksToday" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectActivities.aspx?type=soon"><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrTasksSoon" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectActivities.aspx?type=critical"><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrTasksCritical" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectActivities.aspx?type=finished"><asp:Literal ID="Literal23" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrTasksFinished" runat="server" /></a></td></tr>
        <tr><th><asp:Literal ID="Literal19" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Risks %>" /></th>
            <td><a href="Dashboard/ProjectRisks.aspx?type=today"><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrRisksToday" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectRisks.aspx?type=soon"><asp:Literal ID="Literal5" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrRisksSoon" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectRisks.aspx?type=critical"><asp:Literal ID="Literal6" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrRisksCritical" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectRisks.aspx?type=finished"><asp:Literal ID="Literal24" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrRisksFinished" runat="server" /></a></td></tr>
        <tr><th><asp:Literal ID="Literal20" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Problems %>" /></th>
            <td><a href="Dashboard/ProjectProblems.aspx?type=today"><asp:Literal ID="Literal9" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrProblemsToday" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectProblems.aspx?type=soon"><asp:Literal ID="Literal8" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrProblemsSoon" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectProblems.aspx?type=critical"><asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrProblemsCritical" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectProblems.aspx?type=finished"><asp:Literal ID="Literal25" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrProblemsFinished" runat="server" /></a></td></tr>
        <tr><th><asp:Literal ID="Literal21" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Alterations %>" /></th>
            <td><a href="Dashboard/ProjectAlterations.aspx?type=today"><asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrChangesToday" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectAlterations.aspx?type=soon"><asp:Literal ID="Literal11" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrChangesSoon" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectAlterations.aspx?type=critical"><asp:Literal ID="Literal12" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrChangesCritical" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectAlterations.aspx?type=finished"><asp:Literal ID="Literal26" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrChangesFinished" runat="server" /></a></td></tr>
        <tr><th><asp:Literal ID="Literal14" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Milestones %>" /></th>
            <td><a href="Dashboard/ProjectMilestones.aspx?type=today"><asp:Literal ID="Literal15" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrMilestonesToday" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectMilestones.aspx?type=soon"><asp:Literal ID="Literal16" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrMilestonesSoon" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectMilestones.aspx?type=critical"><asp:Literal ID="Literal17" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrMilestonesCritical" runat="server" /></a></td>
            <td><a href="Dashboard/ProjectMilestones.aspx?type=finished"><asp:Literal ID="Literal27" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrMilestonesFinished" runat="server" /></a></td></tr>
    </table>
</asp:Content>
