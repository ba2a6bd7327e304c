<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectDemographicData.aspx.cs" Inherits="GUI.Pages.ProjectDemographicDataPage" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_DemographicData %>" /></h2>
    <asp:HiddenField ID="txtProjectDemographicDataId" runat="server" />
    <p><asp:Literal ID="Literal4" runat="server" Text="Target user group" /><asp:Literal ID="Literal3" runat="server" Text=" *" /><br />
        <asp:DropDownList ID="ddlProjectUser" runat="server" />
        <asp:LinkButton ID="btnAddUser" runat="server" Text="New group" OnClick="BtnAddClick" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="ddlProjectUserRequired" runat="server" ControlToValidate="ddlProjectUser" Display="Dynamic" Text="Required" /></p>
    <p><asp:Literal ID="Literal1" runat="server" Text="Number of users" /><asp:Literal ID="Literal2" runat="server" Text=" *" /><br />
        <telerik:RadNumericTextBox ID="txtNumberOfUsers" runat="server" />
        <asp:RequiredFieldValidator ID="txtNumberOfUsersRequired" runat="server" ControlToValidate="txtNumberOfUsers" Display="Dynamic" Text="Required" /></p>
    <p><asp:CheckBox ID="chkGenderPresence" runat="server" AutoPostBack="true" OnCheckedChanged="chkGenderPresenceCheckedChanged" />
        <asp:Literal ID="Literal5" runat="server" Text="Gender breakdown" /></p>
    <p><asp:Literal ID="Literal6" runat="server" Text="Men" /> <telerik:RadNumericTextBox ID="txtMen" runat="server" />
        <asp:Literal ID="Literal8" runat="server" Text="Women" /> <telerik:RadNumericTextBox ID="txtWomen" runat="server" />
        <asp:Literal ID="Literal9" runat="server" Text="Children" /> <telerik:RadNumericTextBox ID="txtChildren" runat="server" />
        <asp:Literal ID="Literal10" runat="server" Text="Unknown" /> <telerik:RadNumericTextBox ID="txtUnknown" runat="server" /></p>
    <p><asp:Literal ID="Literal11" runat="server" Text="Description" /><br />
        <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdProjectDemographicData" runat="server" OnItemCommand="grdProjectDemographicDataItemCommand">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No demographic data.">
            <Columns>
                <telerik:GridBoundColumn DataField="ProjectUser.NameLocalized" HeaderText="Target user group" UniqueName="ProjectUser" />
                <telerik:GridBoundColumn DataField="NumberOfUsers" HeaderText="Number of users" UniqueName="NumberOfUsers" />
                <telerik:GridBoundColumn DataField="GenderPresenceDisplay" HeaderText="Gender breakdown" UniqueName="GenderPresence" />
                <telerik:GridBoundColumn DataField="MenDisplayValue" HeaderText="Men" UniqueName="Men" />
                <telerik:GridBoundColumn DataField="WomenDisplayValue" HeaderText="Women" UniqueName="Women" />
                <telerik:GridBoundColumn DataField="ChildrenDisplayValue" HeaderText="Children" UniqueName="Children" />
                <telerik:GridBoundColumn DataField="UnknownDisplayValue" HeaderText="Unknown" UniqueName="Unknown" />
                <telerik:GridBoundColumn DataField="Description" HeaderText="Description" UniqueName="Description" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
