<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectProjects.aspx.cs" Inherits="GUI.Pages.Dashboard.ProjectProjects" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1 id="pageTitle" runat="server">Projects</h1>
        <telerik:RadGrid ID="grdProjectList" runat="server" AllowPaging="true" PageSize="20" OnNeedDataSource="grdProjectList_OnNeedDataSource" OnItemCommand="grdProjectList_OnItemCommand">
            <MasterTableView DataKeyNames="Id">
                <Columns>
                    <telerik:GridBoundColumn DataField="projectnumber" HeaderText="Number" UniqueName="projectnumber" />
                    <telerik:GridBoundColumn DataField="name" HeaderText="Name" UniqueName="name" />
                    <telerik:GridBoundColumn DataField="projectmanager" HeaderText="Manager" UniqueName="projectmanager" />
                    <telerik:GridBoundColumn DataField="StartDate" HeaderText="Start" UniqueName="StartDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="EndDate" HeaderText="End" UniqueName="EndDate" DataFormatString="{0:d}" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
</asp:Content>
