<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectLocation.aspx.cs" Inherits="GUI.Pages.ProjectLocation" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal4" runat="server" Text="Locations" /></h2>
    <p><asp:Literal ID="Literal1" runat="server" Text="Location" /><asp:Literal ID="Literal5" runat="server" Text=" *" /><br />
        <asp:DropDownList ID="ddlLocation" runat="server" />
        <asp:LinkButton ID="btnAddLocation" runat="server" Text="New location" OnClick="BtnAddClick" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="ddlLocationRequired" runat="server" ControlToValidate="ddlLocation" Display="Dynamic" Text="Required" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" /></p>
    <telerik:RadGrid ID="grdProjectLocations" runat="server" OnItemCommand="grdProjectLocationsItemCommand">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No locations.">
            <Columns>
                <telerik:GridBoundColumn DataField="ProjectLocation.NameLocalized" HeaderText="Location" UniqueName="Name" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
