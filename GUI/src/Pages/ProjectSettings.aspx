<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectSettings.aspx.cs" Inherits="GUI.Pages.ProjectSettings" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal1" runat="server" Text="Visible tabs" /></h2>
    <asp:HiddenField ID="txtSettingsId" runat="server" />
    <p><asp:CheckBox ID="chkUsers" runat="server" /> <asp:Literal ID="Literal2" runat="server" Text="Team" /></p>
    <p><asp:CheckBox ID="chkCalendar" runat="server" /> <asp:Literal ID="Literal3" runat="server" Text="Calendar" /></p>
    <p><asp:CheckBox ID="chkLocations" runat="server" /> <asp:Literal ID="Literal4" runat="server" Text="Locations" /></p>
    <p><asp:CheckBox ID="chkProjectApplied" runat="server" /> <asp:Literal ID="Literal5" runat="server" Text="Applicants" /></p>
    <p><asp:CheckBox ID="chkTeamMembers" runat="server" /> <asp:Literal ID="Literal6" runat="server" Text="Target users" /></p>
    <p><asp:CheckBox ID="chkBudget" runat="server" /> <asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Budget %>" /></p>
    <p><asp:CheckBox ID="chkDeographicData" runat="server" /> <asp:Literal ID="Literal8" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_DemographicData %>" /></p>
    <p><asp:CheckBox ID="chkDocuments" runat="server" /> <asp:Literal ID="Literal9" runat="server" Text="Documents" /></p>
    <p><asp:CheckBox ID="chkProjectOverview" runat="server" /> <asp:Literal ID="Literal12" runat="server" Text="Overview" /></p>
    <p><asp:CheckBox ID="chkReports" runat="server" /> <asp:Literal ID="Literal13" runat="server" Text="Reports" /></p>
    <p><asp:CheckBox ID="chkBudgetInAC" runat="server" /> <asp:Literal ID="Literal10" runat="server" Text="Budget in another currency" /></p>
    <p><asp:CheckBox ID="chkRecalculatedCosts" runat="server" /> <asp:Literal ID="Literal14" runat="server" Text="Recalculated costs" /></p>
    <p><asp:Label ID="Label2" runat="server" Text="Default activity view" AssociatedControlID="rbDefaultActivitiesView" />
        <asp:RadioButtonList ID="rbDefaultActivitiesView" runat="server">
            <asp:ListItem Value="1" Text="List" Selected="True" />
            <asp:ListItem Value="2" Text="Gantt" />
            <asp:ListItem Value="3" Text="Kanban" />
        </asp:RadioButtonList></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
</asp:Content>
