<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Alterations.aspx.cs" Inherits="GUI.Pages.Dashboard.Alterations" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p><asp:Literal ID="Literal1" runat="server" Text="Dashboard" /></p>
    <h1 id="pageTitle" runat="server">Changes</h1>
    <button id="btnBack" runat="server" type="button" onclick="history.back()"><asp:Literal ID="Literal2" runat="server" Text="Back" /></button>
    <telerik:RadAjaxPanel ID="RadAjaxPanel2" runat="server" LoadingPanelID="RadAjaxLoadingPanel2">
        <telerik:RadGrid ID="grdList" runat="server" AllowPaging="true" PageSize="20" OnNeedDataSource="grdList_OnNeedDataSource" OnItemCommand="grdTaskList_OnItemCommand">
            <MasterTableView DataKeyNames="Alteration.Id">
                <Columns>
                    <telerik:GridBoundColumn DataField="Alteration.Name" HeaderText="Name" UniqueName="AlterationName" />
                    <telerik:GridBoundColumn DataField="Alteration.ResolveUntil" HeaderText="Resolve until" UniqueName="AlterationResolveUntil" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="Alteration.IsClosed" HeaderText="Closed" UniqueName="AlterationIsClosed" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel2" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
