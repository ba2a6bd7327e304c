<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="Files.aspx.cs" Inherits="GUI.Pages.Files" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2 id="pageTitle" runat="server"><asp:Literal ID="Literal4" runat="server" Text="All files of the project" /></h2>
    <telerik:RadGrid ID="grdDocuments" runat="server" OnItemCommand="grdDocuments_ItemCommand" OnNeedDataSource="grdDocuments_OnNeedDataSource">
        <MasterTableView NoMasterRecordsText="No files.">
            <Columns>
                <telerik:GridHyperLinkColumn DataTextField="DocumentName" DataNavigateUrlFields="FilePath,FileName" DataNavigateUrlFormatString="~{0}{1}" Target="_blank" HeaderText="Document" UniqueName="DocumentName" />
                <telerik:GridBoundColumn DataField="Description" HeaderText="Description" UniqueName="Description" />
                <telerik:GridBoundColumn DataField="EntityType" HeaderText="Attached to" UniqueName="EntityType" />
                <telerik:GridBoundColumn DataField="Name" HeaderText="Uploaded by" UniqueName="Name" />
                <telerik:GridBoundColumn DataField="DateCreated" HeaderText="Uploaded" UniqueName="DateCreated" DataFormatString="{0:d}" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
