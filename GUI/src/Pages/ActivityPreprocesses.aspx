<%@ Page Language="C#" MasterPageFile="~/Activity.Master" AutoEventWireup="true" CodeBehind="ActivityPreprocesses.aspx.cs" Inherits="GUI.Pages.ActivityPreprocesses" %>
<%@ Register Src="~/Controls/ActivityNavigation.ascx" TagPrefix="uc" TagName="ActivityNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ActivityNavigation ID="ActivityNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal4" runat="server" Text="Predecessors" /></h2>
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="hdnPreprocessId" runat="server" Value="0" />
    <p><asp:Literal ID="Literal1" runat="server" Text="Activity" /><asp:Literal ID="Literal3" runat="server" Text=" *" />
        <telerik:RadAutoCompleteBox ID="radActivityAutocomplete" runat="server" EmptyMessage="Type the name of an activity" OnClientRequesting="preprocessRequesting">
            <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivitiesAsReferingForPreprocess" />
        </telerik:RadAutoCompleteBox>
        <asp:RequiredFieldValidator ID="radActivityAutocompleteRequired" runat="server" ControlToValidate="radActivityAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
    <p><asp:Literal ID="Literal6" runat="server" Text="Type" /><asp:Literal ID="Literal2" runat="server" Text=" *" />
        <telerik:RadComboBox ID="ddlPreprocess" runat="server" />
        <asp:RequiredFieldValidator ID="ddlPreprocessRequired" runat="server" ControlToValidate="ddlPreprocess" Display="Dynamic" Text="Required" /></p>
    <p><asp:Literal ID="Literal7" runat="server" Text="Number of days" /><asp:Literal ID="Literal5" runat="server" Text=" *" />
        <telerik:RadNumericTextBox ID="txtNumberOfDays" runat="server"><NumberFormat DecimalDigits="0" /></telerik:RadNumericTextBox>
        <asp:RequiredFieldValidator ID="RequiredtxtNumberOfDays" runat="server" ControlToValidate="txtNumberOfDays" Display="Dynamic" Text="Required" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
    <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
    <telerik:RadGrid ID="grdPreprocesses" runat="server" OnNeedDataSource="grdPreprocesses_OnNeedDataSource" OnItemCommand="grdPreprocesses_ItemCommand">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No predecessors.">
            <Columns>
                <telerik:GridBoundColumn DataField="ReferingActivity.Name" HeaderText="Activity" UniqueName="ReferingActivity" />
                <telerik:GridBoundColumn DataField="EnumPreprocessType.Name" HeaderText="Type" UniqueName="PreprocessType" />
                <telerik:GridBoundColumn DataField="NumberOfDays" HeaderText="Days" UniqueName="NumberOfDays" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete this predecessor?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
    <script type="text/javascript">
        // the suggestions are activities of this project other than this one
        function preprocessRequesting(sender, args) {
            args.get_context()["ProjectId"] = document.getElementById('<%= hdnProjectId.ClientID %>').value;
            args.get_context()["AvoidActivityId"] = '<%: Request.QueryString["aid"] %>';
        }
    </script>
</asp:Content>
