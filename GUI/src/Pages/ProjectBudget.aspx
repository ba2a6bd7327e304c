<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectBudget.aspx.cs" Inherits="GUI.Pages.ProjectBudget" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Budget %>" /></h2>
    <asp:HiddenField ID="txtProjectBudgetId" runat="server" />
    <p><asp:Literal ID="Literal2" runat="server" Text="Organisation" /><asp:Literal ID="Literal5" runat="server" Text=" *" /><br />
        <asp:DropDownList ID="ddlOrgUnit" runat="server" />
        <asp:LinkButton ID="btnAddOrganization" runat="server" Text="New organisation" OnClick="BtnAddClick" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="ddlOrgUnitRequired" runat="server" ControlToValidate="ddlOrgUnit" Display="Dynamic" Text="Required" /></p>
    <p><asp:Literal ID="Literal8" runat="server" Text="Amount" /><asp:Literal ID="Literal3" runat="server" Text=" *" /><br />
        <telerik:RadNumericTextBox ID="txtValue" runat="server" />
        <asp:RequiredFieldValidator ID="txtValueRequired" runat="server" ControlToValidate="txtValue" Display="Dynamic" Text="Required" /></p>
    <p><asp:Literal ID="Literal9" runat="server" Text="Currency" /><asp:Literal ID="Literal4" runat="server" Text=" *" /><br />
        <asp:DropDownList ID="ddlCurrency" runat="server" />
        <asp:RequiredFieldValidator ID="ddlCurrencyRequired" runat="server" ControlToValidate="ddlCurrency" Display="Dynamic" Text="Required" /></p>
    <p><asp:Literal ID="Literal10" runat="server" Text="Amount in another currency" /><br />
        <telerik:RadNumericTextBox ID="txtComputedValue" runat="server" /></p>
    <p><asp:Literal ID="Literal11" runat="server" Text="Other currency" /><br />
        <asp:DropDownList ID="ddlComputedCurrency" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdProjectBudget" runat="server" OnItemCommand="grdProjectBudgetItemCommand">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No budget items.">
            <Columns>
                <telerik:GridBoundColumn DataField="OrganizationUnit.NameLocalized" HeaderText="Organisation" UniqueName="OrganizationUnit" />
                <telerik:GridBoundColumn DataField="Value" HeaderText="Amount" UniqueName="Value" DataFormatString="{0:N2}" />
                <telerik:GridBoundColumn DataField="Currency.NameLocalized" HeaderText="Currency" UniqueName="Currency" />
                <telerik:GridBoundColumn DataField="ComputedValue" HeaderText="Amount in another currency" UniqueName="ComputedValue" DataFormatString="{0:N2}" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
