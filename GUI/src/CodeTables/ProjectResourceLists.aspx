<%@ Page Title="Resources" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectResourceLists.aspx.cs" Inherits="GUI.CodeTables.ProjectResourceLists" %>
<%@ Register Src="~/Controls/LanguageBox.ascx" TagPrefix="uc" TagName="LanguageBox" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1><asp:Literal ID="Literal3" runat="server" Text="Resources" /></h1>
    <uc:LanguageBox ID="LanguageBox" runat="server" />
    <asp:TextBox ID="txtId" runat="server" style="display:none" />
    <p><asp:Literal ID="ltr1" runat="server" Text="Resource" /><br />
        <asp:TextBox ID="txtResource" runat="server" />
        <asp:RequiredFieldValidator ID="txtResourceRequired" runat="server" ControlToValidate="txtResource" Display="Dynamic"><asp:Literal ID="Literal1" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal2" runat="server" Text="Resource type" /><br />
        <telerik:RadComboBox ID="ddlResourceType" runat="server" />
        <asp:RequiredFieldValidator ID="ddlResourceTypeRequired" runat="server" ControlToValidate="ddlResourceType" Display="Dynamic"><asp:Literal ID="Literal4" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal5" runat="server" Text="Description" /><br />
        <asp:TextBox ID="txtResourceDescription" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Button ID="btnCancel" runat="server" Text="Back to the project" OnClick="BtnCancelClick" CausesValidation="false" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="btnNew_Click" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdProjectResources" runat="server" OnItemCommand="grdProjectResources_ItemCommand" OnItemDataBound="grdProjectResources_ItemDataBound">
        <MasterTableView DataKeyNames="Id">
            <Columns>
                <telerik:GridButtonColumn CommandName="AddRowAction" Text="Add to the project" UniqueName="AddColumn" />
                <telerik:GridBoundColumn DataField="ResourceName" HeaderText="Resource" UniqueName="ResourceNameColumn" />
                <telerik:GridBoundColumn DataField="ResourceType.NameLocalized" HeaderText="Type" UniqueName="ResourceTypeColumn" />
                <telerik:GridBoundColumn DataField="ResourceDescription" HeaderText="Description" UniqueName="ResourceDescription" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
