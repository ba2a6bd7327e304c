<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="GUI.Default" %>
<%@ Register Src="~/Controls/Activities.ascx" TagPrefix="uc" TagName="Activities" %>
<%@ Register Src="~/Pages/DashboardControls/MyRisks.ascx" TagPrefix="uc" TagName="MyRisks" %>
<%@ Register Src="~/Pages/DashboardControls/MyIssues.ascx" TagPrefix="uc" TagName="MyIssues" %>
<%@ Register Src="~/Pages/DashboardControls/MyChanges.ascx" TagPrefix="uc" TagName="MyChanges" %>
<%@ Register Src="~/Pages/DashboardControls/MyMilestons.ascx" TagPrefix="uc" TagName="MyMilestons" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1><asp:Literal ID="Literal31" runat="server" Text="My dashboard" /></h1>
    <div class="my-projects">
        <h2><asp:Literal ID="Literal18" runat="server" Text="My projects" /></h2>
        <ul id="projects">
            <asp:Repeater ID="rptProjects" runat="server" OnItemDataBound="rptProjects_ItemDataBound">
                <ItemTemplate>
                    <li id="liItem" runat="server"><a id="lnkProject" runat="server"><asp:Literal ID="ltrLinkName" runat="server" /></a>
                        <span id="spanPercent" runat="server" class="badge"></span></li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
    </div>
    <div class="counters">
        <h2><asp:Literal ID="ltr1" runat="server" Text="Due dates" /></h2>
        <table id="counters">
            <tr>
                <th><asp:Literal ID="Literal19" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></th>
                <td><a href="Pages/Dashboard/Activities.aspx?type=today"><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrTasksToday" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Activities.aspx?type=soon"><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrTasksSoon" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Activities.aspx?type=critical"><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrTasksCritical" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Activities.aspx?type=finished"><asp:Literal ID="Literal23" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrTasksFinished" runat="server" Text="0" /></a></td>
            </tr>
            <tr>
                <th><asp:Literal ID="Literal20" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Risks %>" /></th>
                <td><a href="Pages/Dashboard/AllRisks.aspx?type=today"><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrRisksToday" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/AllRisks.aspx?type=soon"><asp:Literal ID="Literal5" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrRisksSoon" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/AllRisks.aspx?type=critical"><asp:Literal ID="Literal6" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrRisksCritical" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/AllRisks.aspx?type=finished"><asp:Literal ID="Literal24" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrRisksFinished" runat="server" Text="0" /></a></td>
            </tr>
            <tr>
                <th><asp:Literal ID="Literal21" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Problems %>" /></th>
                <td><a href="Pages/Dashboard/Problemss.aspx?type=today"><asp:Literal ID="Literal9" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrProblemsToday" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Problemss.aspx?type=soon"><asp:Literal ID="Literal8" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrProblemsSoon" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Problemss.aspx?type=critical"><asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrProblemsCritical" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Problemss.aspx?type=finished"><asp:Literal ID="Literal25" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrProblemsFinished" runat="server" Text="0" /></a></td>
            </tr>
            <tr>
                <th><asp:Literal ID="Literal14" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Alterations %>" /></th>
                <td><a href="Pages/Dashboard/Alterations.aspx?type=today"><asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrChangesToday" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Alterations.aspx?type=soon"><asp:Literal ID="Literal11" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrChangesSoon" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Alterations.aspx?type=critical"><asp:Literal ID="Literal12" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrChangesCritical" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Alterations.aspx?type=finished"><asp:Literal ID="Literal26" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrChangesFinished" runat="server" Text="0" /></a></td>
            </tr>
            <tr>
                <th><asp:Literal ID="Literal13" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Milestones %>" /></th>
                <td><a href="Pages/Dashboard/Milestones.aspx?type=today"><asp:Literal ID="Literal15" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_today %>" />: <asp:Literal ID="ltrMilestonesToday" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Milestones.aspx?type=soon"><asp:Literal ID="Literal16" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_soon %>" />: <asp:Literal ID="ltrMilestonesSoon" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Milestones.aspx?type=critical"><asp:Literal ID="Literal17" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_critical %>" />: <asp:Literal ID="ltrMilestonesCritical" runat="server" Text="0" /></a></td>
                <td><a href="Pages/Dashboard/Milestones.aspx?type=finished"><asp:Literal ID="Literal27" runat="server" Text="<%$ Resources:ProjectManagementUI, Dashboard_finished %>" />: <asp:Literal ID="ltrMilestonesFinished" runat="server" Text="0" /></a></td>
            </tr>
        </table>
    </div>
    <div class="dashboard-boxes">
        <uc:Activities ID="actControl" runat="server" />
        <uc:MyRisks ID="MyRisks" runat="server" />
        <uc:MyIssues ID="MyIssues" runat="server" />
        <uc:MyChanges ID="MyChanges" runat="server" />
        <uc:MyMilestons ID="MyMilestons" runat="server" />
    </div>
</asp:Content>
