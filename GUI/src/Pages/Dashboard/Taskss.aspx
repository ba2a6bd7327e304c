<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Taskss.aspx.cs" Inherits="GUI.Pages.Dashboard.Taskss" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p><asp:Literal ID="Literal1" runat="server" Text="Dashboard" /></p>
    <h1 id="pageTitle" runat="server">Tasks</h1>
    <telerik:RadAjaxPanel ID="RadAjaxPanel2" runat="server" LoadingPanelID="RadAjaxLoadingPanel2">
        <telerik:RadGrid ID="grdTaskList_UserDashboard" runat="server" AllowPaging="true" PageSize="20" OnNeedDataSource="grdTaskList_UserDashboard_OnNeedDataSource" OnItemCommand="grdTaskList_UserDashboard_OnItemCommand">
            <MasterTableView DataKeyNames="Task.Id">
                <Columns>
                    <telerik:GridBoundColumn DataField="Task.Name" HeaderText="Name" UniqueName="TaskName" />
                    <telerik:GridBoundColumn DataField="Task.ResolveUntil" HeaderText="Resolve until" UniqueName="TaskResolveUntil" DataFormatString="{0:d}" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
        <telerik:RadGrid ID="grdTaskList_ProjectDashboard" runat="server" AllowPaging="true" PageSize="20" OnNeedDataSource="grdTaskList_ProjectDashboard_OnNeedDataSource" OnItemCommand="grdTaskList_ProjectDashboard_OnItemCommand">
            <MasterTableView DataKeyNames="Id">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="ResolveUntil" HeaderText="Resolve until" UniqueName="ResolveUntil" DataFormatString="{0:d}" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel2" runat="server"><asp:Literal ID="Literal2" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
