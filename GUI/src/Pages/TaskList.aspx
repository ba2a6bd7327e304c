<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="TaskList.aspx.cs" Inherits="GUI.Pages.TaskList" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal3" runat="server" Text="Tasks" /></h2>
    <a href="ProjectTask.aspx?pId=<%= currentProject.Id %>">New task</a>
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <label><asp:CheckBox ID="chkShowAllData" runat="server" /> Export all rows</label>
        <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="BtnExcelClick" CausesValidation="false" />
        <asp:Button ID="btnWord" runat="server" Text="Word" OnClick="BtnWordClick" CausesValidation="false" />
        <asp:Button ID="btnPdf" runat="server" Text="PDF" OnClick="BtnPdfClick" CausesValidation="false" />
        <telerik:RadGrid ID="grdTaskList" runat="server" OnNeedDataSource="grdTaskList_OnNeedDataSource" OnItemCommand="grdTaskList_OnItemCommand" OnGridExporting="OnGridExporting">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No tasks.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="TaskDate" HeaderText="Date" UniqueName="TaskDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="ResolveUntil" HeaderText="Resolve until" UniqueName="ResolveUntil" DataFormatString="{0:d}" />
                    <telerik:GridCheckBoxColumn DataField="IsClosed" HeaderText="Closed" UniqueName="IsClosed" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
