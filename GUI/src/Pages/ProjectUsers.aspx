<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectUsers.aspx.cs" Inherits="GUI.Pages.ProjectUsers" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal ID="Literal39" runat="server" Text="Team" /></h2>
        <p><asp:Literal ID="Literal4" runat="server" Text="User" /><asp:Literal ID="Literal2" runat="server" Text=" *" />
            <asp:HiddenField ID="hdnId" runat="server" Value="0" />
            <telerik:RadAutoCompleteBox ID="radAddUserAutocomplete" runat="server" EmptyMessage="Type a name">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetUsers" />
            </telerik:RadAutoCompleteBox>
            <asp:RequiredFieldValidator ID="radAddUserAutocompleteRequired" runat="server" ControlToValidate="radAddUserAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
        <p><asp:Literal ID="Literal5" runat="server" Text="Role" /><asp:Literal ID="Literal3" runat="server" Text=" *" />
            <telerik:RadComboBox ID="ddlRole" runat="server" />
            <asp:RequiredFieldValidator ID="ddlRoleRequired" runat="server" ControlToValidate="ddlRole" Display="Dynamic" Text="Required" /></p>
        <button id="btnAddUser" runat="server" type="submit" onserverclick="btnAddUser_onserverclick"><asp:Literal ID="Literal1" runat="server" Text="Save" /></button>
        <telerik:RadGrid ID="grdProjectUsers" runat="server" OnNeedDataSource="grdProjectUsers_OnNeedDataSource" OnItemCommand="grdProjectUsers_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No team members.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="Email" HeaderText="E-mail" UniqueName="Email" />
                    <telerik:GridBoundColumn DataField="ProjectRole" HeaderText="Role" UniqueName="ProjectRole" />
                    <telerik:GridButtonColumn CommandName="Select" Text="Change role" UniqueName="SelectColumn" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" ButtonCssClass="deleteUser" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
        <script type="text/javascript">
            // the Delete command asks first; the answer re-posts the row's Delete with hdnDeletePitanje = "Pitao"
            document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = '';
            function updateRowId(index) {
                document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value = index;
            }
            function confirmCallBackFn(arg) {
                if (!arg) return;
                document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = 'Pitao';
                // on a full post-back the server's updateRowId('i') runs before this block defines it: read i from it
                var index = document.getElementById('<%= hdnDeleteIndeks.ClientID %>').value || (/updateRowId\('(\d+)'\)/.exec(document.body.innerHTML) || [])[1];
                document.querySelectorAll('#<%= grdProjectUsers.ClientID %> a.deleteUser')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
