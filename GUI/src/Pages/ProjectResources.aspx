<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="ProjectResources.aspx.cs" Inherits="GUI.Pages.ProjectResources" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" /></h2>
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="hdnTipResursa" runat="server" />
    <asp:HiddenField ID="hdnProjectResourceId" runat="server" />
    <asp:HiddenField ID="hdnId" runat="server" />
    <asp:HiddenField ID="hdnSavePitanje" runat="server" />
    <p><asp:Literal ID="Literal2" runat="server" Text="Resource" /><asp:Literal ID="Literal5" runat="server" Text=" *" /><br />
        <telerik:RadAutoCompleteBox ID="radResourceAutocomplete" runat="server" AutoPostBack="true" EmptyMessage="Type a resource" OnClientRequesting="resourcesRequesting"
            OnEntryAdded="radResourceAutocomplete_EntryAdded" OnEntryRemoved="radResourceAutocomplete_EntryRemoved">
            <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetResourcesForProject" />
        </telerik:RadAutoCompleteBox>
        <asp:LinkButton ID="btnAddResource" runat="server" Text="New resource" OnClick="BtnAddClick" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="radResourceAutocompleteRequired" runat="server" ControlToValidate="radResourceAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
    <p><asp:Literal ID="Literal28" runat="server" Text="Resource type" /><br />
        <telerik:RadTextBox ID="txtResourceType" runat="server" ReadOnly="true" /></p>
    <p><asp:Literal ID="Literal3" runat="server" Text="Unit" /><asp:Literal ID="Literal27" runat="server" Text=" *" /><br />
        <telerik:RadComboBox ID="ddlValueList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlValueList_SelectedIndexChanged" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlValueList" Display="Dynamic" Text="Required" /></p>
    <p><span id="lblCost" runat="server"><asp:Literal ID="Literal4" runat="server" Text="Cost per unit" /></span><br />
        <telerik:RadNumericTextBox ID="txtCosts" runat="server" /></p>
    <p><asp:Literal ID="Literal6" runat="server" Text="Planned amount" /><br />
        <telerik:RadNumericTextBox ID="txtPlanedAmount" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
        <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="BtnExcelClick" CausesValidation="false" /></p>
    <telerik:RadGrid ID="grdProjectResources" runat="server" OnItemCommand="grdProjectResourcestemCommand" OnGridExporting="OnGridExporting">
        <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No resources.">
            <Columns>
                <telerik:GridBoundColumn DataField="resourcename" HeaderText="Resource" UniqueName="resourcename" />
                <telerik:GridBoundColumn DataField="resourcetypenamelocalized" HeaderText="Resource type" UniqueName="resourcetype" />
                <telerik:GridBoundColumn DataField="valuecode" HeaderText="Unit" UniqueName="valuecode" />
                <telerik:GridBoundColumn DataField="cost" HeaderText="Cost per unit" UniqueName="cost" DataFormatString="{0:N2}" />
                <telerik:GridBoundColumn DataField="PlanedAmount" HeaderText="Planned amount" UniqueName="PlanedAmount" DataFormatString="{0:N2}" />
                <telerik:GridBoundColumn DataField="RealAmount" HeaderText="Amount in activities" UniqueName="RealAmount" DataFormatString="{0:N2}" />
                <telerik:GridButtonColumn CommandName="Select" Text="Edit" UniqueName="SelectColumn" />
                <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ConfirmText="Delete?" />
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <script type="text/javascript">
        // the resource box asks for the resources of this project
        function resourcesRequesting(sender, args) {
            args.get_context()["ProjectId"] = document.getElementById('<%= hdnProjectId.ClientID %>').value;
        }
        // a planned amount of 0 is asked about first; the answer posts Save again with hdnSavePitanje = "Moze"
        function confirmCallBackFn(arg) {
            if (!arg) return;
            document.getElementById('<%= hdnSavePitanje.ClientID %>').value = 'Moze';
            document.getElementById('<%= btnSave.ClientID %>').click();
        }
    </script>
</asp:Content>
