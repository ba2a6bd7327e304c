<%@ Page Language="C#" MasterPageFile="~/GanttWindow.Master" AutoEventWireup="true" CodeBehind="ActivityResources.aspx.cs" Inherits="GUI.Pages.ActivityResources" %>
<asp:Content ContentPlaceHolderID="NavigationPlaceHolder" runat="server" />
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <h2><asp:Literal runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" /></h2>
    <telerik:RadGrid ID="grdResources" runat="server" OnNeedDataSource="grdResources_OnNeedDataSource" OnItemCommand="grdResources_OnItemCommand">
        <MasterTableView DataKeyNames="id" NoMasterRecordsText="No resources on this activity.">
            <Columns>
                <telerik:GridBoundColumn DataField="resourcename" HeaderText="Resource" UniqueName="resourcename" />
                <telerik:GridBoundColumn DataField="resourcetypenamelocalized" HeaderText="Type" UniqueName="resourcetypenamelocalized" />
                <telerik:GridBoundColumn DataField="amount" HeaderText="Amount" UniqueName="amount" />
                <telerik:GridBoundColumn DataField="valuecode" HeaderText="Unit" UniqueName="valuecode" />
                <telerik:GridBoundColumn DataField="cost" HeaderText="Unit price" UniqueName="cost" />
                <telerik:GridBoundColumn DataField="projectcost" HeaderText="Cost" UniqueName="projectcost" />
                <telerik:GridBoundColumn DataField="usernameupdated" HeaderText="Updated by" UniqueName="usernameupdated" />
                <telerik:GridBoundColumn DataField="dateupdated" HeaderText="Updated" UniqueName="dateupdated" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" ConfirmText="Remove this resource from the activity?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
