<%@ Page Language="C#" MasterPageFile="~/Risk.Master" AutoEventWireup="true" CodeBehind="RiskActivities.aspx.cs" Inherits="GUI.Pages.RiskActivities" %>
<%@ Register Src="~/Controls/RiskNavigation.ascx" TagPrefix="uc" TagName="RiskNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:RiskNavigation ID="RiskNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></h2>
        <p><asp:Literal ID="Literal38" runat="server" Text="Activity *" />
            <telerik:RadAutoCompleteBox ID="radAddActivityAutocomplete" runat="server" EmptyMessage="Type the name of an activity" OnClientRequesting="activityRequesting">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivities" />
            </telerik:RadAutoCompleteBox>
            <button id="btnAddActivity" runat="server" type="submit" onserverclick="btnAddActivity_onserverclick"><asp:Literal ID="Literal1" runat="server" Text="Add" /></button>
            <asp:RequiredFieldValidator ID="radAddActivityAutocompleteRequired" runat="server" ControlToValidate="radAddActivityAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /><asp:Literal ID="Literal2" runat="server" /></p>
        <telerik:RadGrid ID="grdRiskActivities" runat="server" OnNeedDataSource="grdRiskActivities_OnNeedDataSource" OnItemCommand="grdRiskActivities_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No activities on this risk.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="StartDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_Start %>" UniqueName="StartDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="EndDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_End %>" UniqueName="EndDate" DataFormatString="{0:d}" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" ButtonCssClass="deleteRow" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
        <script type="text/javascript">
            // the Delete command asks first; the answer re-posts the row's Delete with hdnDeletePitanje = "Pitao"
            document.getElementById('<%= hdnDeletePitanje.ClientID %>').value = '';
            function activityRequesting(sender, args) {
                args.get_context()["ProjectId"] = document.getElementById('<%= hdnProjectId.ClientID %>').value;
            }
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
                document.querySelectorAll('#<%= grdRiskActivities.ClientID %> a.deleteRow')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
