<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectActivities.aspx.cs" Inherits="GUI.Pages.Dashboard.ProjectActivities" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1 id="pageTitle" runat="server">Activities</h1>
        <telerik:RadGrid ID="grdList" runat="server" AllowPaging="true" PageSize="20" OnNeedDataSource="grdList_OnNeedDataSource" OnItemCommand="grdTaskList_OnItemCommand">
            <MasterTableView DataKeyNames="Id">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="StartDate" HeaderText="Start" UniqueName="StartDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="EndDate" HeaderText="End" UniqueName="EndDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="Progress" HeaderText="Progress" UniqueName="Progress" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
</asp:Content>
