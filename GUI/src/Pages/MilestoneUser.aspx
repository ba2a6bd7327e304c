<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="MilestoneUser.aspx.cs" Inherits="GUI.Pages.MilestoneUser" %>
<%@ Register Src="~/Controls/MilestoneNavigation.ascx" TagPrefix="uc" TagName="MilestoneNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:MilestoneNavigation ID="MilestoneNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2>Users</h2>
        <p><asp:Literal ID="Literal41" runat="server" Text="User" /> *
            <telerik:RadAutoCompleteBox ID="radAddUserAutocomplete" runat="server" EmptyMessage="Type the name of a team member">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetUsersOnProject" />
            </telerik:RadAutoCompleteBox>
            <asp:RequiredFieldValidator ID="radAddUserAutocompleteRequired" runat="server" ControlToValidate="radAddUserAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
        <button id="btnAddUser" runat="server" type="submit" onserverclick="btnAddUser_onserverclick">Add</button>
        <telerik:RadGrid ID="grdProjectUsers" runat="server" OnNeedDataSource="grdProjectUsers_OnNeedDataSource" OnItemCommand="grdProjectUsers_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No users on this milestone.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="Email" HeaderText="E-mail" UniqueName="Email" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
