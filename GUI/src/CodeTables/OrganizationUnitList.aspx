<%@ Page Title="Organisation units" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="OrganizationUnitList.aspx.cs" Inherits="GUI.CodeTables.OrganizationUnitList" %>
<%@ Register Src="~/Controls/CodeTablesNavigation.ascx" TagPrefix="uc" TagName="CodeTablesNavigation" %>
<%@ Register Src="~/Controls/LanguageBox.ascx" TagPrefix="uc" TagName="LanguageBox" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <uc:CodeTablesNavigation ID="CodeTablesNavigation" runat="server" />
    <h1><asp:Literal ID="Literal10" runat="server" Text="Organisation units" /></h1>
    <uc:LanguageBox ID="LanguageBox" runat="server" />
    <asp:TextBox ID="txtId" runat="server" style="display:none" />
    <p><asp:Literal ID="ltr1" runat="server" Text="Code" /><br />
        <asp:TextBox ID="txtCode" runat="server" />
        <asp:RequiredFieldValidator ID="txtCodeRequired" runat="server" ControlToValidate="txtCode" Display="Dynamic"><asp:Literal ID="Literal1" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal4" runat="server" Text="Name" /><br />
        <asp:TextBox ID="txtName" runat="server" />
        <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Display="Dynamic"><asp:Literal ID="Literal2" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal5" runat="server" Text="Institution type" /><br />
        <asp:DropDownList ID="ddlInstitutionType" runat="server" /></p>
    <p><asp:Literal ID="Literal6" runat="server" Text="Address" /><br />
        <asp:TextBox ID="txtAddress" runat="server" /></p>
    <p><asp:Literal ID="Literal7" runat="server" Text="Contact person" /><br />
        <asp:TextBox ID="txtcontactPerson" runat="server" /></p>
    <p><asp:Literal ID="Literal8" runat="server" Text="Telephone" /><br />
        <asp:TextBox ID="txtTelephone" runat="server" /></p>
    <p><asp:Literal ID="Literal9" runat="server" Text="E-mail" /><br />
        <asp:TextBox ID="txtEmail" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdOrganizationUnits" runat="server" OnItemCommand="GrdProjectPrioritiesItemCommand">
        <MasterTableView DataKeyNames="Id">
            <Columns>
                <telerik:GridBoundColumn DataField="Code" HeaderText="Code" UniqueName="Code" />
                <telerik:GridBoundColumn DataField="NameLocalized" HeaderText="Name" UniqueName="Name" />
                <telerik:GridBoundColumn DataField="InstitutionType.NameLocalized" HeaderText="Institution type" UniqueName="InstitutionType" />
                <telerik:GridBoundColumn DataField="Address" HeaderText="Address" UniqueName="Address" />
                <telerik:GridBoundColumn DataField="ContactPersonName" HeaderText="Contact person" UniqueName="ContactPersonName" />
                <telerik:GridBoundColumn DataField="TelephoneNumber" HeaderText="Telephone" UniqueName="TelephoneNumber" />
                <telerik:GridBoundColumn DataField="Email" HeaderText="E-mail" UniqueName="Email" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Deactivate" Text="Deactivate" UniqueName="DeleteColumn" ConfirmText="Deactivate?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
