<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="AllMilestones.aspx.cs" Inherits="GUI.Pages.Dashboard.AllMilestones" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p><asp:Literal ID="Literal1" runat="server" Text="Dashboard" /></p>
    <h1 id="pageTitle" runat="server">Milestones</h1>
    <button id="btnBack" runat="server" type="button" onclick="history.back()"><asp:Literal ID="Literal2" runat="server" Text="Back" /></button>
    <telerik:RadAjaxPanel ID="RadAjaxPanel2" runat="server" LoadingPanelID="RadAjaxLoadingPanel2">
        <telerik:RadGrid ID="grdList" runat="server" AllowPaging="true" PageSize="20" OnNeedDataSource="grdList_OnNeedDataSource" OnItemCommand="grdTaskList_OnItemCommand">
            <MasterTableView DataKeyNames="Id">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="StartDate" HeaderText="Start" UniqueName="StartDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="EndDate" HeaderText="End" UniqueName="EndDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="Progress" HeaderText="Progress" UniqueName="Progress" />
                    <telerik:GridBoundColumn DataField="IsClosed" HeaderText="Closed" UniqueName="IsClosed" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel2" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
