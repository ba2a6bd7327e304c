<%@ Page Title="Kanban columns" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="KanbanColumnList.aspx.cs" Inherits="GUI.CodeTables.KanbanColumnList" %>
<%@ Register Src="~/Controls/CodeTablesNavigation.ascx" TagPrefix="uc" TagName="CodeTablesNavigation" %>
<%@ Register Src="~/Controls/LanguageBox.ascx" TagPrefix="uc" TagName="LanguageBox" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <uc:CodeTablesNavigation ID="CodeTablesNavigation" runat="server" />
    <h1><asp:Literal ID="Literal3" runat="server" Text="Kanban columns" /></h1>
    <uc:LanguageBox ID="LanguageBox" runat="server" />
    <asp:TextBox ID="txtId" runat="server" style="display:none" />
    <p><asp:Literal ID="Literal4" runat="server" Text="Name" /><br />
        <asp:TextBox ID="txtName" runat="server" />
        <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Display="Dynamic"><asp:Literal ID="Literal2" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal5" runat="server" Text="Description" /><br />
        <asp:TextBox ID="txtDescription" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDescription" Display="Dynamic"><asp:Literal ID="Literal6" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal15" runat="server" Text="Colour" /><br />
        <asp:DropDownList ID="ddlColors" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdKanbanColumns" runat="server" OnItemCommand="GrdKanbanColumnsItemCommand" OnItemDataBound="grdKanbanColumns_ItemDataBound">
        <MasterTableView DataKeyNames="Id">
            <Columns>
                <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                <telerik:GridBoundColumn DataField="Description" HeaderText="Description" UniqueName="Description" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
