<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="EditProjectTimeUse.aspx.cs" Inherits="GUI.Pages.ProjectTimeUse" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal1" runat="server" Text="Time entry" /></h2>
    <button id="btnBack" runat="server" type="button" onclick="history.back();"><asp:Literal ID="Literal17" runat="server" Text="Back" /></button>
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <asp:HiddenField ID="txtTimeUseId" runat="server" />
    <p><asp:Literal ID="Literal38" runat="server" Text="User" /> *
        <asp:DropDownList ID="ddlUser" runat="server" />
        <asp:RequiredFieldValidator ID="ddlUserRequired" runat="server" ControlToValidate="ddlUser" Text="Required" Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal4" runat="server" Text="Activity" /><asp:Literal ID="Literal11" runat="server" Text=" *" />
        <telerik:RadAutoCompleteBox ID="radActivityAutocomplete" runat="server" EmptyMessage="Type the name of an activity" OnClientRequesting="addProject">
            <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivities" />
        </telerik:RadAutoCompleteBox>
        <asp:RequiredFieldValidator ID="radActivityAutocompleteRequired" runat="server" ControlToValidate="radActivityAutocomplete" Display="Dynamic" EnableClientScript="false" Text="Required" /></p>
    <p><label><asp:CheckBox ID="chkPayable" runat="server" /> <asp:Literal ID="Literal12" runat="server" Text="Billable" /></label><asp:Literal ID="Literal10" runat="server" /></p>
    <p><asp:Literal ID="Literal2" runat="server" Text="Hours" /> *
        <telerik:RadNumericTextBox ID="txtHours" runat="server"><NumberFormat DecimalDigits="0" /></telerik:RadNumericTextBox>
        <asp:RequiredFieldValidator ID="txtHoursRequired" runat="server" ControlToValidate="txtHours" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal5" runat="server" /></p>
    <p><asp:Literal ID="Literal3" runat="server" Text="Minutes" /> *
        <telerik:RadNumericTextBox ID="txtMinutes" runat="server"><NumberFormat DecimalDigits="0" /></telerik:RadNumericTextBox>
        <asp:RequiredFieldValidator ID="txtMinutesRequired" runat="server" ControlToValidate="txtMinutes" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal6" runat="server" /></p>
    <p><asp:Literal ID="Literal9" runat="server" Text="Amount" /> *
        <telerik:RadNumericTextBox ID="txtAmount" runat="server" />
        <asp:RequiredFieldValidator ID="txtAmountRequired" runat="server" ControlToValidate="txtAmount" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal7" runat="server" /></p>
    <p><asp:Literal ID="Literal35" runat="server" Text="Date" /> *
        <telerik:RadDatePicker ID="dtpTimeUseDate" runat="server" />
        <asp:RequiredFieldValidator ID="dtpTimeUseDateRequired" runat="server" ControlToValidate="dtpTimeUseDate" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal8" runat="server" /></p>
    <p><asp:Literal ID="Literal16" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />
        <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Literal ID="Literal28" runat="server" Text="Updated by" /> <telerik:RadTextBox ID="txtUpdatedBy" runat="server" ReadOnly="true" />
        <asp:Literal ID="Literal30" runat="server" Text="on" /> <telerik:RadTextBox ID="txtDateUpdated" runat="server" ReadOnly="true" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
    <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
    <script type="text/javascript">
        // the activity suggestions come from the entry's project
        function addProject(sender, args) {
            args.get_context()["ProjectId"] = document.getElementById('<%= hdnProjectId.ClientID %>').value;
        }
    </script>
</asp:Content>
