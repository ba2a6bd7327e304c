<%@ Page Language="C#" MasterPageFile="~/Problem.Master" AutoEventWireup="true" CodeBehind="ProblemUsers.aspx.cs" Inherits="GUI.Pages.ProblemUsers" %>
<%@ Register Src="~/Controls/ProblemNavigation.ascx" TagPrefix="uc" TagName="ProblemNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProblemNavigation ID="ProblemNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal ID="Literal1" runat="server" Text="Users" /></h2>
        <p><asp:Literal ID="Literal2" runat="server" Text="User *" />
            <telerik:RadAutoCompleteBox ID="radAddUserAutocomplete" runat="server" EmptyMessage="Type the name of a team member">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetUsersOnProject" />
            </telerik:RadAutoCompleteBox>
            <button id="btnAddUser" runat="server" type="submit" onserverclick="btnAddUser_onserverclick"><asp:Literal ID="Literal4" runat="server" Text="Add" /></button>
            <asp:RequiredFieldValidator ID="radAddUserAutocompleteRequired" runat="server" ControlToValidate="radAddUserAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /><asp:Literal ID="Literal3" runat="server" /></p>
        <telerik:RadGrid ID="grdProblemUsers" runat="server" OnNeedDataSource="grdProblemUsers_OnNeedDataSource" OnItemCommand="grdProblemUsers_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No users on this issue.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="Email" HeaderText="E-mail" UniqueName="Email" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" ButtonCssClass="deleteRow" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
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
                document.querySelectorAll('#<%= grdProblemUsers.ClientID %> a.deleteRow')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
