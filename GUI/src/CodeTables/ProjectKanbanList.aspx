<%@ Page Title="Project Kanban columns" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectKanbanList.aspx.cs" Inherits="GUI.CodeTables.ProjectKanbanList" %>
<%@ Register Src="~/Controls/CodeTablesNavigation.ascx" TagPrefix="uc" TagName="CodeTablesNavigation" %>
<%@ Register Src="~/Controls/LanguageBox.ascx" TagPrefix="uc" TagName="LanguageBox" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <uc:CodeTablesNavigation ID="CodeTablesNavigation" runat="server" />
    <h1>Project Kanban columns</h1>
    <uc:LanguageBox ID="LanguageBox" runat="server" />
    <asp:TextBox ID="txtId" runat="server" style="display:none" />
    <p>Project<br />
        <asp:DropDownList ID="ddlProject" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="ddlProject" Display="Dynamic" Text="Required" /></p>
    <p>Column<br />
        <asp:DropDownList ID="ddlColumns" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="ddlColumns" Display="Dynamic" Text="Required" /></p>
    <p>Colour<br />
        <asp:DropDownList ID="ddlColors" runat="server" />
        <asp:RequiredFieldValidator runat="server" ControlToValidate="ddlColors" Display="Dynamic" Text="Required" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdProjectKanbanSettings" runat="server" OnItemCommand="grdProjectKanbanSettings_ItemCommand" OnItemDataBound="grdProjectKanbanSettings_ItemDataBound" OnNeedDataSource="grdProjectKanbanSettings_NeedDataSource">
        <MasterTableView DataKeyNames="Id">
            <Columns>
                <telerik:GridBoundColumn DataField="ProjectId" HeaderText="Project" UniqueName="ProjectId" />
                <telerik:GridBoundColumn DataField="Kolone.Description" HeaderText="Column" UniqueName="Column" />
                <telerik:GridBoundColumn DataField="ColumnColor" HeaderText="Colour" UniqueName="ColumnColor" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
