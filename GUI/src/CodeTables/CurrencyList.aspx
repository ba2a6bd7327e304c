<%@ Page Title="Currencies" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="CurrencyList.aspx.cs" Inherits="GUI.CodeTables.CurrencyList" %>
<%@ Register Src="~/Controls/CodeTablesNavigation.ascx" TagPrefix="uc" TagName="CodeTablesNavigation" %>
<%@ Register Src="~/Controls/LanguageBox.ascx" TagPrefix="uc" TagName="LanguageBox" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <uc:CodeTablesNavigation ID="CodeTablesNavigation" runat="server" />
    <h1><asp:Literal ID="Literal8" runat="server" Text="Currencies" /></h1>
    <uc:LanguageBox ID="LanguageBox" runat="server" />
    <asp:TextBox ID="txtId" runat="server" style="display:none" />
    <p><asp:Literal ID="ltr1" runat="server" Text="Code" /><br />
        <asp:TextBox ID="txtCode" runat="server" />
        <asp:RequiredFieldValidator ID="txtCodeRequired" runat="server" ControlToValidate="txtCode" Display="Dynamic"><asp:Literal ID="Literal1" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal4" runat="server" Text="Name" /><br />
        <asp:TextBox ID="txtName" runat="server" />
        <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Display="Dynamic"><asp:Literal ID="Literal2" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal5" runat="server" Text="Rate" /><br />
        <telerik:RadNumericTextBox ID="txtRate" runat="server" />
        <asp:RequiredFieldValidator ID="txtRateReqiored" runat="server" ControlToValidate="txtRate" Display="Dynamic"><asp:Literal ID="Literal3" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal6" runat="server" Text="Symbol" /><br />
        <asp:TextBox ID="txtSymbol" runat="server" /></p>
    <p><asp:Literal ID="Literal7" runat="server" Text="Display" /><br />
        <asp:TextBox ID="txtDisplay" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdCurrencies" runat="server" OnItemCommand="GrdProjectPrioritiesItemCommand" OnItemDataBound="grdCurrencies_OnItemDatabound">
        <MasterTableView DataKeyNames="Id">
            <Columns>
                <telerik:GridBoundColumn DataField="Code" HeaderText="Code" UniqueName="Code" />
                <telerik:GridBoundColumn DataField="NameLocalized" HeaderText="Name" UniqueName="Name" />
                <telerik:GridBoundColumn DataField="Rate" HeaderText="Rate" UniqueName="Rate" />
                <telerik:GridBoundColumn DataField="Symbol" HeaderText="Symbol" UniqueName="Symbol" />
                <telerik:GridBoundColumn DataField="Display" HeaderText="Display" UniqueName="Display" />
                <telerik:GridCheckBoxColumn DataField="IsDefault" HeaderText="Default" UniqueName="IsDefault" />
                <telerik:GridButtonColumn CommandName="SetDefault" Text="Set default" UniqueName="SetDefaultColumn" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
