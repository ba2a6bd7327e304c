<%@ Page Language="C#" MasterPageFile="~/Alteration.Master" AutoEventWireup="true" CodeBehind="AlterationUsers.aspx.cs" Inherits="GUI.Pages.AlterationUsers" %>
<%@ Register Src="~/Controls/AlterationNavigation.ascx" TagPrefix="uc" TagName="AlterationNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:AlterationNavigation ID="AlterationNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal ID="Literal4" runat="server" Text="Users" /></h2>
        <p><asp:Literal ID="Literal1" runat="server" Text="User" /><asp:Literal ID="Literal2" runat="server" Text=" *" />
            <telerik:RadAutoCompleteBox ID="radAddUserAutocomplete" runat="server" EmptyMessage="Type the name of a team member">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetUsersOnProject" />
            </telerik:RadAutoCompleteBox>
            <asp:RequiredFieldValidator ID="radAddUserAutocompleteRequired" runat="server" ControlToValidate="radAddUserAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
        <button id="btnAddUser" runat="server" type="submit" onserverclick="btnAddUser_onserverclick"><asp:Literal ID="Literal3" runat="server" Text="Add" /></button>
        <telerik:RadGrid ID="grdAlterationUsers" runat="server" OnNeedDataSource="grdAlterationUsers_OnNeedDataSource" OnItemCommand="grdAlterationUsers_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No users on this change.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="Email" HeaderText="E-mail" UniqueName="Email" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" ButtonCssClass="deleteUser" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadScriptBlock ID="RadScriptBlock2" runat="server">
        <script type="text/javascript">
            // the Delete command asks first; the answer re-posts the row's Delete with hdnDeletePitanje = "Pitao"
            document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = '';
            function updateRowId(index) {
                document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value = index;
            }
            function updatePitanjeId(value) {
                document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = value;
            }
            function confirmCallBackFn(arg) {
                if (!arg) return;
                document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = 'Pitao';
                // on a full post-back the server's updateRowId('i') runs before this block defines it: read i from it
                var index = document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value || (/updateRowId\('(\d+)'\)/.exec(document.body.innerHTML) || [])[1];
                document.querySelectorAll('#<%= grdAlterationUsers.ClientID %> a.deleteUser')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
