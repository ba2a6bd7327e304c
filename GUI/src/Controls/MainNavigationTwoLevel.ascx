<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MainNavigationTwoLevel.ascx.cs" Inherits="GUI.Controls.MainNavigationTwoLevel" %>
<telerik:RadMenu ID="radMainManu" runat="server" CssClass="main-menu">
    <Items>
        <telerik:RadMenuItem Text="Home" NavigateUrl="~/Default.aspx" />
        <telerik:RadMenuItem Text="Company dashboard" NavigateUrl="~/Pages/Dojo.aspx" />
        <telerik:RadMenuItem Text="Projects" NavigateUrl="~/Pages/ProjectList.aspx">
            <Items>
                <telerik:RadMenuItem Text="All projects" NavigateUrl="~/Pages/ProjectList.aspx" />
                <telerik:RadMenuItem Text="New project" NavigateUrl="~/Pages/Project.aspx?pid=0" />
                <telerik:RadMenuItem Text="Search" NavigateUrl="~/Pages/SearchResult.aspx" />
            </Items>
        </telerik:RadMenuItem>
        <telerik:RadMenuItem Text="Messages" NavigateUrl="~/Pages/Messages.aspx?fId=1">
            <Items>
                <telerik:RadMenuItem Text="Inbox" NavigateUrl="~/Pages/Messages.aspx?fId=1" />
                <telerik:RadMenuItem Text="Notifications" NavigateUrl="~/Pages/Notifications.aspx" />
            </Items>
        </telerik:RadMenuItem>
        <telerik:RadMenuItem Text="Reports" NavigateUrl="~/Pages/Reports/ProjectsOverview.aspx">
            <Items>
                <telerik:RadMenuItem Text="Projects overview" NavigateUrl="~/Pages/Reports/ProjectsOverview.aspx" />
                <telerik:RadMenuItem Text="Project plan" NavigateUrl="~/Pages/Reports/ProjectPlan.aspx" />
                <telerik:RadMenuItem Text="Project activities" NavigateUrl="~/Pages/Reports/ProjectActivitiesSummary.aspx" />
                <telerik:RadMenuItem Text="Project tasks" NavigateUrl="~/Pages/Reports/ProjectTasks.aspx" />
                <telerik:RadMenuItem Text="Project statistics by period" NavigateUrl="~/Pages/Reports/ProjectStatsByPeriod.aspx" />
                <telerik:RadMenuItem Text="Projects by accordance" NavigateUrl="~/Pages/Reports/NumberOfProjectsByAccordance.aspx" />
                <telerik:RadMenuItem Text="Projects by date" NavigateUrl="~/Pages/Reports/NumberOfProjectsByDate.aspx" />
                <telerik:RadMenuItem Text="Projects by year and price" NavigateUrl="~/Pages/Reports/NumberOfProjectsByYearAndPrice.aspx" />
                <telerik:RadMenuItem Text="Project finances" NavigateUrl="~/Pages/Reports/ProjectFinances.aspx" />
                <telerik:RadMenuItem Text="Projects resources" NavigateUrl="~/Pages/Reports/ProjectsResources.aspx" />
                <telerik:RadMenuItem Text="Resources by users" NavigateUrl="~/Pages/Reports/ProjectUsersResources.aspx" />
                <telerik:RadMenuItem Text="Resource list" NavigateUrl="~/Pages/Reports/ResourceListReport.aspx" />
                <telerik:RadMenuItem Text="Actual resources" NavigateUrl="~/Pages/Reports/ProjectResourceListActual.aspx" />
                <telerik:RadMenuItem Text="Resources by activity" NavigateUrl="~/Pages/Reports/ProjectResourceListByActivity.aspx" />
                <telerik:RadMenuItem Text="Time use" NavigateUrl="~/Pages/Reports/TimeUseReport.aspx" />
            </Items>
        </telerik:RadMenuItem>
        <telerik:RadMenuItem Text="Administration" NavigateUrl="~/CodeTables/ProjectPriorityList.aspx">
            <Items>
                <telerik:RadMenuItem Text="Code tables" NavigateUrl="~/CodeTables/ProjectPriorityList.aspx" />
                <telerik:RadMenuItem Text="Mail settings" NavigateUrl="~/Pages/MailSettings.aspx" />
                <telerik:RadMenuItem Text="Domains" NavigateUrl="~/Pages/AddDomain.aspx" />
                <telerik:RadMenuItem Text="Licence" NavigateUrl="~/Pages/Licence.aspx" />
            </Items>
        </telerik:RadMenuItem>
        <telerik:RadMenuItem Text="My account">
            <Items>
                <telerik:RadMenuItem Text="Change password" NavigateUrl="~/Pages/Password.aspx" />
                <telerik:RadMenuItem Text="Log out" NavigateUrl="~/Login.aspx?logout=1&clear=1" />
            </Items>
        </telerik:RadMenuItem>
    </Items>
</telerik:RadMenu>
