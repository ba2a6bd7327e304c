<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectLogframe.aspx.cs" Inherits="GUI.Pages.ProjectLogframe" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal4" runat="server" Text="Logical framework" /> <asp:Label ID="lblVersion" runat="server" /></h2>
    <asp:HiddenField ID="txtLogframeId" runat="server" />
    <asp:HiddenField ID="txtVersion" runat="server" />
    <asp:HiddenField ID="txtIsLastVersion" runat="server" />
    <table class="logframe">
        <tr><th></th><th><asp:Literal ID="Literal1" runat="server" Text="Description" /></th><th><asp:Literal ID="Literal2" runat="server" Text="Indicators" /></th>
            <th><asp:Literal ID="Literal3" runat="server" Text="Sources of verification" /></th><th><asp:Literal ID="Literal5" runat="server" Text="Assumptions" /></th></tr>
        <tr><th><asp:Literal ID="Literal6" runat="server" Text="Overall goal" /></th>
            <td><asp:TextBox ID="txtCommonGoalTitle" runat="server" TextMode="MultiLine" /></td><td><asp:TextBox ID="txtCommonGoalIndicators" runat="server" TextMode="MultiLine" /></td>
            <td><asp:TextBox ID="txtCommonGoalVerificationSource" runat="server" TextMode="MultiLine" /></td><td><asp:TextBox ID="txtCommonGoalAssumptions" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><th><asp:Literal ID="Literal7" runat="server" Text="Specific goal" /></th>
            <td><asp:TextBox ID="txtSpecificGoalTitle" runat="server" TextMode="MultiLine" /></td><td><asp:TextBox ID="txtSpecificGoalIndicators" runat="server" TextMode="MultiLine" /></td>
            <td><asp:TextBox ID="txtSpecificGoalVerificationSource" runat="server" TextMode="MultiLine" /></td><td><asp:TextBox ID="txtSpecificGoalAssumptions" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><th><asp:Literal ID="Literal8" runat="server" Text="Results" /></th>
            <td><asp:TextBox ID="txtResultTitle" runat="server" TextMode="MultiLine" /></td><td><asp:TextBox ID="txtResultIndicators" runat="server" TextMode="MultiLine" /></td>
            <td><asp:TextBox ID="txtResultVerificationSource" runat="server" TextMode="MultiLine" /></td><td><asp:TextBox ID="txtResultAssumptions" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><th><asp:Literal ID="Literal9" runat="server" Text="Activities" /></th>
            <td><asp:TextBox ID="txtActivityTitle" runat="server" TextMode="MultiLine" /></td><td><asp:TextBox ID="txtActivityIndicators" runat="server" TextMode="MultiLine" /></td>
            <td><asp:TextBox ID="txtActivityVerificationSource" runat="server" TextMode="MultiLine" /></td><td><asp:TextBox ID="txtActivityAssumptions" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><th>Preconditions</th><td colspan="4"><asp:TextBox ID="txtAssumptions" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New version" OnClick="BtnNewClick" /></p>
    <telerik:RadGrid ID="grdLogframeList" runat="server" OnItemCommand="grdLogframeList_OnItemCommand" OnNeedDataSource="grdLogframeList_OnNeedDataSource">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No versions.">
            <Columns>
                <telerik:GridBoundColumn DataField="Version" HeaderText="Version" UniqueName="Version" />
                <telerik:GridBoundColumn DataField="DateCreated" HeaderText="Created" UniqueName="DateCreated" DataFormatString="{0:g}" />
                <telerik:GridButtonColumn CommandName="Select" Text="Open" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
