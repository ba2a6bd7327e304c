<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectUser.aspx.cs" Inherits="GUI.Pages.ProjectUserPage" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal39" runat="server" Text="Target users" /></h2>
    <p><asp:Literal ID="Literal1" runat="server" Text="Target user group" /><asp:Literal ID="Literal38" runat="server" Text=" *" /><br />
        <asp:DropDownList ID="ddlUser" runat="server" />
        <asp:LinkButton ID="btnAddUser" runat="server" Text="New group" OnClick="BtnAddClick" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="ddlUserRequired" runat="server" ControlToValidate="ddlUser" Display="Dynamic" Text="Required" /></p>
    <p><asp:Literal ID="Literal4" runat="server" Text="Description" /><br />
        <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDescription" Display="Dynamic"><asp:Literal ID="Literal2" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdProjectUsers" runat="server" OnItemCommand="grdProjectUsers_OnItemCommand">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No target users.">
            <Columns>
                <telerik:GridBoundColumn DataField="ProjectUser.NameLocalized" HeaderText="Target user group" UniqueName="Name" />
                <telerik:GridBoundColumn DataField="Description" HeaderText="Description" UniqueName="Description" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
