<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectApplied.aspx.cs" Inherits="GUI.Pages.ProjectApplied" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal1" runat="server" Text="Applicants" /></h2>
    <p><asp:Literal ID="Literal2" runat="server" Text="Applicant institution" /><asp:Literal ID="Literal5" runat="server" Text=" *" /><br />
        <asp:DropDownList ID="ddlProjectApplied" runat="server" />
        <asp:LinkButton ID="btnAddApplied" runat="server" Text="New institution" OnClick="BtnAddClick" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="ddlProjectAppliedRequired" runat="server" ControlToValidate="ddlProjectApplied" Display="Dynamic" Text="Required" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" /></p>
    <telerik:RadGrid ID="grdProjectApplied" runat="server" OnItemCommand="grdProjectAppliedItemCommand">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No applicants.">
            <Columns>
                <telerik:GridBoundColumn DataField="ProjectApplied.NameLocalized" HeaderText="Applicant institution" UniqueName="Name" />
                <telerik:GridBoundColumn DataField="ProjectApplied.Address" HeaderText="Address" UniqueName="Address" />
                <telerik:GridBoundColumn DataField="ProjectApplied.ContactPersonName" HeaderText="Contact person" UniqueName="ContactPersonName" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
