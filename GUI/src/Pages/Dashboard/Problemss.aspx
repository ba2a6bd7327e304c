<%@ Page Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Problemss.aspx.cs" Inherits="GUI.Pages.Dashboard.Problemss" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1 id="pageTitle" runat="server">Issues</h1>
        <telerik:RadGrid ID="grdList_User" runat="server" AllowPaging="true" PageSize="20" OnNeedDataSource="grdList_User_OnNeedDataSource" OnItemCommand="grdList_User_OnItemCommand">
            <MasterTableView DataKeyNames="Problem.Id">
                <Columns>
                    <telerik:GridBoundColumn DataField="Problem.Name" HeaderText="Name" UniqueName="ProblemName" />
                    <telerik:GridBoundColumn DataField="Problem.ResolveUntil" HeaderText="Resolve until" UniqueName="ProblemResolveUntil" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="Problem.IsClosed" HeaderText="Closed" UniqueName="ProblemIsClosed" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
        <telerik:RadGrid ID="grdList_Project" runat="server" AllowPaging="true" PageSize="20" OnNeedDataSource="grdList_Project_OnNeedDataSource" OnItemCommand="grdList_Project_OnItemCommand">
            <MasterTableView DataKeyNames="Id">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="ResolveUntil" HeaderText="Resolve until" UniqueName="ResolveUntil" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="IsClosed" HeaderText="Closed" UniqueName="IsClosed" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
</asp:Content>
