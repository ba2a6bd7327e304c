<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectGoalsTrees.aspx.cs" Inherits="GUI.Pages.ProjectGoalsTree" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2>Goals tree</h2>
    <p><a id="lnkLatest" runat="server" target="_blank">Latest version</a></p>
    <p><telerik:RadAsyncUpload ID="docUpload" runat="server" /></p>
    <p>Description<br />
        <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Upload a new version" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdDocuments" runat="server" OnNeedDataSource="grdDocuments_OnNeedDataSource">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No versions.">
            <Columns>
                <telerik:GridBoundColumn DataField="DocumentName" HeaderText="Document" UniqueName="DocumentName" />
                <telerik:GridBoundColumn DataField="Description" HeaderText="Description" UniqueName="Description" />
                <telerik:GridBoundColumn DataField="DateCreated" HeaderText="Uploaded" UniqueName="DateCreated" DataFormatString="{0:g}" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
