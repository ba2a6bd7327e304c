<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectList.aspx.cs" Inherits="GUI.Pages.ProjectList" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1><asp:Literal ID="Literal4" runat="server" Text="Projects" /></h1>
    <asp:Button ID="btnNew" runat="server" Text="New project" OnClick="btnNewClick" CausesValidation="false" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <telerik:RadGrid ID="grdProjectList" runat="server" AllowPaging="true" PageSize="20"
            OnNeedDataSource="grdProjectList_OnNeedDataSource" OnItemCommand="grdProjectList_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No projects.">
                <Columns>
                    <telerik:GridBoundColumn DataField="ProjectNumber" HeaderText="Number" UniqueName="ProjectNumber" />
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="StartDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_Start %>" UniqueName="StartDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="EndDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_End %>" UniqueName="EndDate" DataFormatString="{0:d}" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete this project?" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
