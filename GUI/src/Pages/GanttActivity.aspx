<%@ Page Language="C#" MasterPageFile="~/GanttWindow.Master" AutoEventWireup="true" CodeBehind="GanttActivity.aspx.cs" Inherits="GUI.Pages.GanttActivity" %>
<asp:Content ContentPlaceHolderID="NavigationPlaceHolder" runat="server" />
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <telerik:RadTabStrip ID="RadTabStrip1" runat="server" MultiPageID="RadMultiPage1" OnTabClick="RadTabStrip1_TabClick">
        <Tabs>
            <telerik:RadTab Text="Activity" />
            <telerik:RadTab Text="Users" Visible="false" />
            <telerik:RadTab Text="<%$ Resources:ProjectManagementUI, UI_Resources %>" Visible="false" />
            <telerik:RadTab Text="<%$ Resources:ProjectManagementUI, UI_Notes %>" Visible="false" />
            <telerik:RadTab Text="Documents" Visible="false" />
            <telerik:RadTab Text="Sub-activities" Visible="false" />
        </Tabs>
    </telerik:RadTabStrip>
    <telerik:RadMultiPage ID="RadMultiPage1" runat="server">
        <telerik:RadPageView ID="PageView1" runat="server">
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server">
        <asp:HiddenField ID="hdnProjectId" runat="server" />
        <asp:HiddenField ID="hdnTaskData" runat="server" />
        <asp:HiddenField ID="hdnChange" runat="server" />
        <asp:HiddenField ID="hdnId" runat="server" Value="0" />
        <p><asp:Literal ID="Literal2" runat="server" Text="Name" /><asp:Literal ID="Literal3" runat="server" Text=" *" />
            <asp:TextBox ID="txtName" runat="server" />
            <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal19" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Priority %>" /><asp:Literal ID="Literal20" runat="server" Text=" *" />
            <telerik:RadComboBox ID="ddlPriority" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlPriority" Text="Required" Display="Dynamic" /></p>
        <p><label><input type="checkbox" id="chkMilestone" runat="server" /> <asp:Literal ID="Literal6" runat="server" Text="Milestone" /></label></p>
        <p><asp:Literal ID="Literal17" runat="server" Text="Parent activity" />
            <telerik:RadAutoCompleteBox ID="radActivityAutocomplete" runat="server" OnClientRequesting="addProject">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivities" />
            </telerik:RadAutoCompleteBox></p>
        <p><asp:Literal ID="Literal13" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Value %>" /><asp:Literal ID="Literal14" runat="server" Text=" *" />
            <telerik:RadNumericTextBox ID="txtValue" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorValue" runat="server" ControlToValidate="txtValue" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal15" runat="server" Text="Currency" /><asp:Literal ID="Literal27" runat="server" Text=" *" />
            <telerik:RadComboBox ID="ddlCurrency" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlCurrency" Text="Required" Display="Dynamic" />
            <asp:RequiredFieldValidator ID="ddlCurrencyRequired" runat="server" ControlToValidate="ddlCurrency" Display="None" /></p>
        <p><asp:Literal ID="Literal5" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" /><asp:Literal ID="Literal4" runat="server" Text=" *" />
            <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" />
            <asp:RequiredFieldValidator ID="txtDescriptionRequired" runat="server" ControlToValidate="txtDescription" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Start %>" /><asp:Literal ID="Literal8" runat="server" Text=" *" />
            <telerik:RadDateTimePicker ID="txtStartDate" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorStartDate" runat="server" ControlToValidate="txtStartDate" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_End %>" /><asp:Literal ID="Literal9" runat="server" Text=" *" />
            <telerik:RadDateTimePicker ID="txtEndDate" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorEndDate" runat="server" ControlToValidate="txtEndDate" Text="Required" Display="Dynamic" />
            <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtEndDate" ClientValidationFunction="endNotBeforeStart" Text="The end must not be before the start." Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal18" runat="server" Text="Solved" />
            <telerik:RadDateTimePicker ID="dtpDateSolved" runat="server" />
            <asp:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="dtpDateSolved" ClientValidationFunction="endNotBeforeStart" Text="The solve date must not be before the start." Display="Dynamic" /></p>
        <p><label><asp:CheckBox ID="chkIsClosed" runat="server" /> <asp:Literal ID="Literal12" runat="server" Text="Closed" /></label></p>
        <p><asp:Literal ID="Literal11" runat="server" Text="Estimated hours" /> <telerik:RadNumericTextBox ID="txtEstHours" runat="server" /><asp:Literal ID="Literal16" runat="server" /></p>
        <p><asp:Literal ID="Literal23" runat="server" Text="Working hours" /><asp:Literal ID="Literal24" runat="server" Text=" *" />
            <telerik:RadNumericTextBox ID="txtWorkingHours" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorWorkingHours" runat="server" ControlToValidate="txtWorkingHours" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal21" runat="server" Text="Progress %" /><asp:Literal ID="Literal22" runat="server" Text=" *" />
            <telerik:RadNumericTextBox ID="txtProgres" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtProgres" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal28" runat="server" Text="Updated by" /> <telerik:RadTextBox ID="txtUpdatedBy" runat="server" ReadOnly="true" />
            <asp:Literal ID="Literal30" runat="server" Text="on" /> <telerik:RadTextBox ID="txtDateUpdated" runat="server" ReadOnly="true" /></p>
        <telerik:RadPanelBar ID="RadPanelBar1" runat="server">
            <Items>
                <telerik:RadPanelItem Text="Notify by e-mail">
                    <ContentTemplate>
                        <p><asp:Literal ID="Literal25" runat="server" Text="Send an e-mail to" /></p>
                        <asp:DataList ID="chkUsers" runat="server" RepeatDirection="Horizontal" RepeatColumns="4">
                            <ItemTemplate>
                                <label><asp:CheckBox ID="checkBoxUser" runat="server" /> <%# Eval("Name") %></label>
                                <asp:HiddenField ID="hdnuserid" runat="server" Value='<%# Eval("Id") %>' />
                            </ItemTemplate>
                        </asp:DataList>
                        <p><asp:Literal ID="Literal26" runat="server" Text="Comment" /> <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /></p>
                    </ContentTemplate>
                </telerik:RadPanelItem>
            </Items>
        </telerik:RadPanelBar>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="BtnDeleteClick" CausesValidation="false" OnClientClick="return confirm('Delete this activity?');" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" />
    </telerik:RadAjaxPanel>
        </telerik:RadPageView>
        <telerik:RadPageView ID="PageView2" runat="server" />
        <telerik:RadPageView ID="PageView3" runat="server" />
        <telerik:RadPageView ID="PageView4" runat="server" />
        <telerik:RadPageView ID="PageView5" runat="server" />
        <telerik:RadPageView ID="PageView6" runat="server" />
    </telerik:RadMultiPage>
    <script type="text/javascript">
        // the pop-up closes itself (after a delete, a cancel or an error); the chart reloads when it sees it closed
        function closeWin() { window.close(); }
        function addProject(sender, args) { args.get_context()["ProjectId"] = document.getElementById('<%= hdnProjectId.ClientID %>').value; }
        function endNotBeforeStart(source, args) {
            var start = Date.parse(document.getElementById('<%= txtStartDate.ClientID %>').value.replace(' ', 'T'));
            var end = Date.parse(args.Value.replace(' ', 'T'));
            args.IsValid = isNaN(start) || isNaN(end) || end >= start;
        }
    </script>
</asp:Content>
