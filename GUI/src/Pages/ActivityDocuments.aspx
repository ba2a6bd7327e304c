<%@ Page Language="C#" MasterPageFile="~/Activity.Master" AutoEventWireup="true" CodeBehind="ActivityDocuments.aspx.cs" Inherits="GUI.Pages.ActivityDocuments" %>
<%@ Register Src="~/Controls/ActivityNavigation.ascx" TagPrefix="uc" TagName="ActivityNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ActivityNavigation ID="ActivityNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal runat="server" Text="Documents" /></h2>
    <telerik:RadGrid ID="grdDocuments" runat="server" OnNeedDataSource="grdDocuments_OnNeedDataSource" OnItemCommand="grdDocuments_OnItemCommand">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No documents on this activity.">
            <Columns>
                <telerik:GridBoundColumn DataField="DocumentName" HeaderText="Document" UniqueName="DocumentName" />
                <telerik:GridBoundColumn DataField="Description" HeaderText="<%$ Resources:ProjectManagementUI, Common_Description %>" UniqueName="Description" />
                <telerik:GridBoundColumn DataField="DateCreated" HeaderText="Added" UniqueName="DateCreated" DataFormatString="{0:d}" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete this document?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
