<%@ Page Language="C#" MasterPageFile="~/GanttWindow.Master" AutoEventWireup="true" CodeBehind="GanttActivityUsers.aspx.cs" Inherits="GUI.Pages.GanttActivityUsers" %>
<asp:Content ContentPlaceHolderID="NavigationPlaceHolder" runat="server" />
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal runat="server" Text="Users" /></h2>
        <p><asp:Literal runat="server" Text="User" /><asp:Literal runat="server" Text=" *" />
            <telerik:RadAutoCompleteBox ID="radAddUserAutocomplete" runat="server" EmptyMessage="Type the name of a team member">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetUsersOnProject" />
            </telerik:RadAutoCompleteBox>
            <asp:RequiredFieldValidator runat="server" ControlToValidate="radAddUserAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
        <button id="btnAddUser" runat="server" type="submit" onserverclick="btnAddUser_onserverclick"><asp:Literal runat="server" Text="Add" /></button>
        <telerik:RadGrid ID="grdProjectUsers" runat="server" OnNeedDataSource="grdProjectUsers_OnNeedDataSource" OnItemCommand="grdProjectUsers_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No users on this activity.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="Email" HeaderText="E-mail" UniqueName="Email" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" ButtonCssClass="deleteUser" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadScriptBlock runat="server">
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
                document.querySelectorAll('#<%= grdProjectUsers.ClientID %> a.deleteUser')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
    <script type="text/javascript">
        // the pop-up's pages close the window when the user or the project is gone (GanttActivity is its parent frame)
        function closeWin() { (window.parent || window).close(); }
    </script>
</asp:Content>
