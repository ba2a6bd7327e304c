<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CodeTablesNavigation.ascx.cs" Inherits="GUI.Controls.CodeTablesNavigation" %>
<ul class="tabs">
    <li id="liPriority" runat="server"><a href="~/CodeTables/ProjectPriorityList.aspx" runat="server"><asp:Literal ID="Literal2" runat="server" Text="Priorities" /></a></li>
    <li id="liProjectStatus" runat="server"><a href="~/CodeTables/ProjectStatusList.aspx" runat="server"><asp:Literal ID="Literal1" runat="server" Text="Statuses" /></a></li>
    <li id="liProjectCategory" runat="server"><a href="~/CodeTables/ProjectCategoryList.aspx" runat="server"><asp:Literal ID="Literal3" runat="server" Text="Categories" /></a></li>
    <li id="liProjectKanban" runat="server"><a href="~/CodeTables/ProjectKanbanList.aspx" runat="server"><asp:Literal ID="Literal14" runat="server" Text="Project Kanban" /></a></li>
    <li id="liOrganizationUnit" runat="server"><a href="~/CodeTables/OrganizationUnitList.aspx" runat="server"><asp:Literal ID="Literal4" runat="server" Text="Organisation units" /></a></li>
    <li id="liCurrencyList" runat="server"><a href="~/CodeTables/CurrencyList.aspx" runat="server"><asp:Literal ID="Literal5" runat="server" Text="Currencies" /></a></li>
    <li id="liExpenseNotes" runat="server"><a href="~/CodeTables/ExpenseNoteList.aspx" runat="server"><asp:Literal ID="Literal6" runat="server" Text="Expense notes" /></a></li>
    <li id="liExpenseTypes" runat="server"><a href="~/CodeTables/ExpenseTypeList.aspx" runat="server"><asp:Literal ID="Literal7" runat="server" Text="Expense types" /></a></li>
    <li id="liResourceType" runat="server"><a href="~/CodeTables/ResourceTypeList.aspx" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Resource types" /></a></li>
    <li id="liInstitutionType" runat="server"><a href="~/CodeTables/InstitutionTypeList.aspx" runat="server"><asp:Literal ID="Literal9" runat="server" Text="Institution types" /></a></li>
    <li id="liKanabanColumns" runat="server"><a href="~/CodeTables/KanbanColumnList.aspx" runat="server"><asp:Literal ID="Literal15" runat="server" Text="Kanban columns" /></a></li>
    <li id="liKanabanColors" runat="server"><a href="~/CodeTables/KanbanColorList.aspx" runat="server"><asp:Literal ID="Literal16" runat="server" Text="Kanban colours" /></a></li>
    <li id="liProjectLocation" runat="server"><a href="~/CodeTables/ProjectLocationList.aspx" runat="server"><asp:Literal ID="Literal10" runat="server" Text="Locations" /></a></li>
    <li id="liProjectInAccordanceWith" runat="server"><a href="~/CodeTables/ProjectInAccordanceWithList.aspx" runat="server"><asp:Literal ID="Literal11" runat="server" Text="In accordance with" /></a></li>
    <li id="liProjectApplieds" runat="server"><a href="~/CodeTables/ProjectAppliedList.aspx" runat="server"><asp:Literal ID="Literal12" runat="server" Text="Applicant institutions" /></a></li>
    <li id="liProjectUsers" runat="server"><a href="~/CodeTables/ProjectUserList.aspx" runat="server"><asp:Literal ID="Literal13" runat="server" Text="Target user groups" /></a></li>
    <li id="liVirtualResources" runat="server"><a href="~/CodeTables/ProjectResourceList.aspx" runat="server"><asp:Literal ID="Literal17" runat="server" Text="Resources" /></a></li>
    <li id="liResourceMesurmentUnit" runat="server"><a href="~/CodeTables/MesurmentUnits.aspx" runat="server"><asp:Literal ID="Literal18" runat="server" Text="Measurement units" /></a></li>
</ul>
