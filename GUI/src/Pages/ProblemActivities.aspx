<%@ Page Language="C#" MasterPageFile="~/Problem.Master" AutoEventWireup="true" CodeBehind="ProblemActivities.aspx.cs" Inherits="GUI.Pages.ProblemActivities" %>
<%@ Register Src="~/Controls/ProblemNavigation.ascx" TagPrefix="uc" TagName="ProblemNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProblemNavigation ID="ProblemNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server">
        <h2><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Activities %>" /></h2>
        <p><asp:Literal ID="Literal38" runat="server" Text="Activity *" />
            <telerik:RadAutoCompleteBox ID="radAddActivityAutocomplete" runat="server" EmptyMessage="Type the name of an activity" OnClientRequesting="activityRequesting">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivities" />
            </telerik:RadAutoCompleteBox>
            <button id="btnAddActivity" runat="server" type="submit" onserverclick="btnAddActivity_onserverclick"><asp:Literal ID="Literal1" runat="server" Text="Add" /></button></p>
        <telerik:RadGrid ID="grdProblemActivities" runat="server" OnNeedDataSource="grdProblemActivities_OnNeedDataSource" OnItemCommand="grdProblemActivities_OnItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No activities on this issue.">
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" />
                    <telerik:GridBoundColumn DataField="StartDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_Start %>" UniqueName="StartDate" DataFormatString="{0:d}" />
                    <telerik:GridBoundColumn DataField="EndDate" HeaderText="<%$ Resources:ProjectManagementUI, Common_End %>" UniqueName="EndDate" DataFormatString="{0:d}" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Remove" UniqueName="DeleteColumn" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <script type="text/javascript">
        function activityRequesting(sender, args) {
            args.get_context()["ProjectId"] = '<%: currentProject.Id %>';
        }
    </script>
</asp:Content>
