<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectDashboard.aspx.cs" Inherits="GUI.Pages.ProjectDashboard" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <p>Progress: <%= Progress %> %</p>
    <table class="counters">
        <tr><th><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></th>
            <td><a href="Dashboard/Activitiess.aspx?type=high&amp;pd=true"><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_high %>" />: <asp:Literal ID="ltrTasksHigh" runat="server" /></a></td>
            <td><a href="Dashboard/Activitiess.aspx?type=normal&amp;pd=true"><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_normal %>" />: <asp:Literal ID="ltrTasksNormal" runat="server" /></a></td>
            <td><a href="Dashboard/Activitiess.aspx?type=low&amp;pd=true"><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_low %>" />: <asp:Literal ID="ltrTasksLow" runat="server" /></a></td></tr>
        <tr><th><asp:Literal ID="Literal5" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Problems %>" /></th>
            <td><a href="Dashboard/Problemss.aspx?type=high&amp;pd=true"><asp:Literal ID="Literal6" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_high %>" />: <asp:Literal ID="ltrProblemsHigh" runat="server" /></a></td>
            <td><a href="Dashboard/Problemss.aspx?type=normal&amp;pd=true"><asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_normal %>" />: <asp:Literal ID="ltrProblemsNormal" runat="server" /></a></td>
            <td><a href="Dashboard/Problemss.aspx?type=low&amp;pd=true"><asp:Literal ID="Literal8" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_low %>" />: <asp:Literal ID="ltrProblemsLow" runat="server" /></a></td></tr>
        <tr><th><a id="lnkAlterationList" runat="server" href="~/Pages/Dashboard/Alterationss.aspx?type=all&amp;pd=true"><asp:Literal ID="Literal9" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Alterations %>" />: <asp:Literal ID="ltrNumberOfChanges" runat="server" /></a></th>
            <td><asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_high %>" />: <asp:Literal ID="ltrChangesHigh" runat="server" /></td>
            <td><asp:Literal ID="Literal11" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_normal %>" />: <asp:Literal ID="ltrChangesNormal" runat="server" /></td>
            <td><asp:Literal ID="Literal12" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_low %>" />: <asp:Literal ID="ltrChangesLow" runat="server" /></td></tr>
        <tr><th><a id="lnkRiskList" runat="server" href="~/Pages/Dashboard/Riskss.aspx?type=all&amp;pd=true"><asp:Literal ID="Literal13" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Risks %>" />: <asp:Literal ID="ltrNumberOfRisks" runat="server" /></a></th>
            <td><asp:Literal ID="Literal14" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_high %>" />: <asp:Literal ID="ltrRisksHigh" runat="server" /></td>
            <td><asp:Literal ID="Literal15" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_normal %>" />: <asp:Literal ID="ltrRisksNormal" runat="server" /></td>
            <td><asp:Literal ID="Literal16" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_low %>" />: <asp:Literal ID="ltrRisksLow" runat="server" /></td></tr>
        <tr><th><a href="Dashboard/Milestoness.aspx?type=all"><asp:Literal ID="Literal17" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Milestones %>" />: <asp:Literal ID="ltrNumberOfMilestones" runat="server" /></a></th>
            <td><asp:Literal ID="Literal18" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_high %>" />: <asp:Literal ID="ltrMilestonesHigh" runat="server" /></td>
            <td><asp:Literal ID="Literal19" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_normal %>" />: <asp:Literal ID="ltrMilestonesNormal" runat="server" /></td>
            <td><asp:Literal ID="Literal20" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_low %>" />: <asp:Literal ID="ltrMilestonesLow" runat="server" /></td></tr>
    </table>
    <h3><asp:Literal ID="Literal21" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" /></h3>
    <telerik:RadHtmlChart ID="BarChart" runat="server" Width="600" Height="200" />
    <h3><asp:Literal ID="Literal26" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Expenses %>" /></h3>
    <p id="noData1" runat="server"><asp:Literal ID="Literal27" runat="server" Text="No data." /></p>
    <telerik:RadHtmlChart ID="donutChartExpenses" runat="server" Width="400" Height="300" />
    <p><asp:Literal ID="Literal22" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Spent %>" /></p>
    <p><asp:Literal ID="Literal23" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_NonPaidTime2 %>" />: <asp:Label ID="lblUnpayable" runat="server" /></p>
    <p><asp:Literal ID="Literal24" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_PayableTime2 %>" />: <asp:Label ID="lblPayable" runat="server" /></p>
    <p><asp:Literal ID="Literal25" runat="server" Text="Total time cost" />: <asp:Label ID="lblTotal" runat="server" /></p>
    <p><asp:Literal ID="Literal33" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Expenses %>" /></p>
    <p><asp:Literal ID="Literal34" runat="server" Text="Total expenses" />: <asp:Label ID="lblTotalExp" runat="server" /></p>
    <p><asp:Literal ID="Literal35" runat="server" Text="Payable time" />: <asp:Label ID="lblPayableTime" runat="server" /></p>
    <p><asp:Literal ID="Literal37" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" />: <asp:Label ID="lblResources" runat="server" /></p>
    <p><asp:Literal ID="Literal36" runat="server" Text="Budget left" />: <asp:Label ID="lblBudgetleft" runat="server" /></p>
    <h3><asp:Literal ID="Literal29" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></h3>
    <p id="noData2" runat="server"><asp:Literal ID="Literal28" runat="server" Text="No data." /></p>
    <telerik:RadHtmlChart ID="pieActivities" runat="server" Width="400" Height="300" />
    <p><a href="Dashboard/Activitiess.aspx?type=notStarted&amp;pd=true"><asp:Literal ID="Literal30" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_NonStartedActivities %>" />: <asp:Literal ID="ltrNonStartedAct" runat="server" /></a></p>
    <p><a href="Dashboard/Activitiess.aspx?type=started&amp;pd=true"><asp:Literal ID="Literal31" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_StartedActivities %>" />: <asp:Literal ID="ltrStartedAct" runat="server" /></a></p>
    <p><a href="Dashboard/Activitiess.aspx?type=finished&amp;pd=true"><asp:Literal ID="Literal32" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_FinishedActivities %>" />: <asp:Literal ID="ltrFinishedAct" runat="server" /></a></p>
</asp:Content>
