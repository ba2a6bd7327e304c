<%@ Page Language="C#" MasterPageFile="~/Alteration.Master" AutoEventWireup="true" CodeBehind="AlterationActivities.aspx.cs" Inherits="GUI.Pages.AlterationActivities" %>
<%@ Register Src="~/Controls/AlterationNavigation.ascx" TagPrefix="uc" TagName="AlterationNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:AlterationNavigation ID="AlterationNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></h2>
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <p><asp:Literal ID="Literal1" runat="server" Text="Activity" /><asp:Literal ID="Literal2" runat="server" Text=" *" />
            <telerik:RadAutoCompleteBox ID="radAddActivityAutocomplete" runat="server" EmptyMessage="Type the name of an activity" OnClientRequesting="activitiesRequesting">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivities" />
            </telerik:RadAutoCompleteBox>
            <asp:RequiredFieldValidator ID="radAddActivityAutocompleteRequired" runat="server" ControlToValidate="radAddActivityAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
        <button id="btnAddActivity" runat="server" type="submit" onserverclick="btnAddActivity_onserverclick"><asp:Literal ID="Literal3" runat="server" Text="Add" /></button>
        <telerik:RadGrid ID="grdAlterationActivities" runat="server" OnNeedDataSource="grdAlterationActivities_OnNeedDataSource" OnItemCommand="grdAlterationActivities_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No activities on this change.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="StartDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_Start %>" UniqueName="StartDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="EndDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_End %>" UniqueName="EndDate" DataFormatString="{0:d}" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" ButtonCssClass="deleteActivity" />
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
                document.querySelectorAll('#<%= grdAlterationActivities.ClientID %> a.deleteActivity')[index].click();
            }
            // the suggestions are activities of this project
            function activitiesRequesting(sender, args) {
                args.get_context()["ProjectId"] = document.getElementById('<%= hdnProjectId.ClientID %>').value;
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
