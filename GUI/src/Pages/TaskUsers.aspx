<%@ Page Language="C#" MasterPageFile="~/Task.Master" AutoEventWireup="true" CodeBehind="TaskUsers.aspx.cs" Inherits="GUI.Pages.TaskUsers" %>
<%@ Register Src="~/Controls/TaskNavigation.ascx" TagPrefix="uc" TagName="TaskNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:TaskNavigation ID="TaskNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal3" runat="server" Text="Users" /></h2>
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <p><asp:Literal ID="Literal41" runat="server" Text="User" /><asp:Literal ID="Literal2" runat="server" Text=" *" />
            <telerik:RadAutoCompleteBox ID="radAddUserAutocomplete" runat="server" EmptyMessage="Type the name of a team member">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetUsersOnProject" />
            </telerik:RadAutoCompleteBox>
            <asp:RequiredFieldValidator ID="radAddUserAutocompleteRequired" runat="server" ControlToValidate="radAddUserAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
        <button id="btnAddUser" runat="server" type="submit" onserverclick="btnAddUser_onserverclick"><asp:Literal ID="Literal1" runat="server" Text="Add" /></button>
        <telerik:RadGrid ID="grdTaskUsers" runat="server" OnNeedDataSource="grdTaskUsers_OnNeedDataSource" OnItemCommand="grdTaskUsers_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No users on this task.">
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
