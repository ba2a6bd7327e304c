<%@ Page Title="Applicant institutions" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="ProjectAppliedLists.aspx.cs" Inherits="GUI.CodeTables.ProjectAppliedLists" %>
<%@ Register Src="~/Controls/LanguageBox.ascx" TagPrefix="uc" TagName="LanguageBox" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1><asp:Literal ID="Literal3" runat="server" Text="Applicant institutions" /></h1>
    <uc:LanguageBox ID="LanguageBox" runat="server" />
    <asp:TextBox ID="txtId" runat="server" style="display:none" />
    <p><asp:Literal ID="ltr1" runat="server" Text="Code" /><br />
        <asp:TextBox ID="txtCode" runat="server" /></p>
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
    <p><asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="BtnCancelClick" CausesValidation="false" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="Back to the project" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdProjectApplied" runat="server" OnItemCommand="GrdProjectAppliedItemCommand">
        <MasterTableView DataKeyNames="Id">
            <Columns>
                <telerik:GridBoundColumn DataField="Code" HeaderText="Code" UniqueName="Code" />
                <telerik:GridBoundColumn DataField="NameLocalized" HeaderText="Name" UniqueName="Name" />
                <telerik:GridBoundColumn DataField="InstitutionType.NameLocalized" HeaderText="Institution type" UniqueName="InstitutionType" />
                <telerik:GridBoundColumn DataField="Address" HeaderText="Address" UniqueName="Address" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Deactivate" Text="Deactivate" UniqueName="DeleteColumn" ConfirmText="Deactivate?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
