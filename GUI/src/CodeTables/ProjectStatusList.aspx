<%@ Page Title="Project statuses" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectStatusList.aspx.cs" Inherits="GUI.CodeTables.ProjectStatusList" %>
<%@ Register Src="~/Controls/CodeTablesNavigation.ascx" TagPrefix="uc" TagName="CodeTablesNavigation" %>
<%@ Register Src="~/Controls/LanguageBox.ascx" TagPrefix="uc" TagName="LanguageBox" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <uc:CodeTablesNavigation ID="CodeTablesNavigation" runat="server" />
    <h1><asp:Literal ID="Literal5" runat="server" Text="Project statuses" /></h1>
    <uc:LanguageBox ID="LanguageBox" runat="server" />
    <asp:TextBox ID="txtId" runat="server" style="display:none" />
    <p><asp:Literal ID="ltr1" runat="server" Text="Code" /><br />
        <asp:TextBox ID="txtCode" runat="server" />
        <asp:RequiredFieldValidator ID="txtCodeRequired" runat="server" ControlToValidate="txtCode" Display="Dynamic"><asp:Literal ID="Literal1" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal4" runat="server" Text="Name" /><br />
        <asp:TextBox ID="txtName" runat="server" />
        <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Display="Dynamic"><asp:Literal ID="Literal2" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdProjectStatuses" runat="server" OnItemCommand="GrdProjectPrioritiesItemCommand">
        <MasterTableView DataKeyNames="Id">
            <Columns>
                <telerik:GridBoundColumn DataField="Code" HeaderText="Code" UniqueName="Code" />
                <telerik:GridBoundColumn DataField="NameLocalized" HeaderText="Name" UniqueName="Name" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
