<%@ Page Language="C#" MasterPageFile="~/Problem.Master" AutoEventWireup="true" CodeBehind="ProjectProblem.aspx.cs" Inherits="GUI.Pages.ProjectProblem" %>
<%@ Register Src="~/Controls/ProblemNavigation.ascx" TagPrefix="uc" TagName="ProblemNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProblemNavigation ID="ProblemNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <asp:HiddenField ID="hdnDeletePitanje" runat="server" />
    <asp:HiddenField ID="hdnDeleteIndeks" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal ID="Literal4" runat="server" Text="Basic data" />
            <button id="btnBack" runat="server" type="button" onclick="history.back();"><asp:Literal ID="Literal2" runat="server" Text="Back" /></button></h2>
        <asp:HiddenField ID="txtProblemId" runat="server" />
        <asp:HiddenField ID="hdnFieldState" runat="server" Value="false" />
        <p><asp:Literal ID="Literal1" runat="server" Text="Name *" />
            <asp:TextBox ID="txtName" runat="server" />
            <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal5" runat="server" Text="Reported by" /><asp:Literal ID="Literal3" runat="server" />
            <asp:TextBox ID="txtInformee" runat="server" /></p>
        <p><label><asp:CheckBox ID="chkIsClosed" runat="server" /> <asp:Literal ID="Literal14" runat="server" Text="Closed" /></label></p>
        <p><asp:Literal ID="Literal12" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />
            <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Literal ID="Literal6" runat="server" Text="Reported on *" />
            <telerik:RadDatePicker ID="dtpInformationDate" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatordtpInformationDate" runat="server" ControlToValidate="dtpInformationDate" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal13" runat="server" /></p>
        <p><asp:Literal ID="Literal7" runat="server" Text="Resolve until *" />
            <telerik:RadDatePicker ID="dtpResolveUntil" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatordtpResolveUntilt" runat="server" ControlToValidate="dtpResolveUntil" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal17" runat="server" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="dtpResolveUntil" ControlToCompare="dtpInformationDate" Operator="GreaterThanEqual" Type="Date" Text="Must not be before the report date." Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal11" runat="server" Text="Solved on" />
            <telerik:RadDatePicker ID="dtpDateSolved" runat="server" />
            <asp:CompareValidator ID="dateCompareValidator" runat="server" ControlToValidate="dtpDateSolved" ControlToCompare="dtpInformationDate" Operator="GreaterThanEqual" Type="Date" Text="Must not be before the report date." Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal8" runat="server" Text="Influence" />
            <asp:DropDownList ID="ddlInfluence" runat="server" /></p>
        <p><asp:Literal ID="Literal9" runat="server" Text="Priority *" />
            <asp:DropDownList ID="ddlPriority" runat="server" />
            <asp:RequiredFieldValidator ID="ddlPriorityRequired" runat="server" ControlToValidate="ddlPriority" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal10" runat="server" Text="Documents" />
            <telerik:RadAsyncUpload ID="radAsyncUpload" runat="server" />
            <input type="text" name="<%= radAsyncUpload.ClientID %>TextBox0" placeholder="Description of the file" /></p>
        <p><asp:Literal ID="Literal28" runat="server" Text="Solution" />
            <asp:TextBox ID="txtSolveDescription" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Literal ID="Literal30" runat="server" Text="Updated by" /> <telerik:RadTextBox ID="txtUpdatedBy" runat="server" ReadOnly="true" />
            <telerik:RadTextBox ID="txtDateUpdated" runat="server" ReadOnly="true" /></p>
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
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="BtnCancelClick" CausesValidation="false" />
        <telerik:RadGrid ID="grdDocuments" runat="server" OnNeedDataSource="grdDocuments_OnNeedDataSource" OnItemCommand="grdDocuments_ItemCommand">
            <MasterTableView DataKeyNames="Id" NoMasterRecordsText="No documents.">
                <Columns>
                    <telerik:GridTemplateColumn HeaderText="Document" UniqueName="DocumentName">
                        <ItemTemplate><a href='<%# ResolveUrl("~" + System.Configuration.ConfigurationManager.AppSettings["ProblemDocumentsPath"] + Eval("FileName")) %>' target="_blank"><%# Eval("DocumentName") %></a></ItemTemplate>
                    </telerik:GridTemplateColumn>
                    <telerik:GridBoundColumn DataField="Description" HeaderText="<%$ Resources:ProjectManagementUI, Common_Description %>" UniqueName="Description" />
                    <telerik:GridBoundColumn DataField="DateCreated" HeaderText="Date" UniqueName="DateCreated" />
                    <telerik:GridButtonColumn CommandName="Delete" Text="Delete" UniqueName="DeleteColumn" ButtonCssClass="deleteRow" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <telerik:RadWindowManager ID="RadWindowManager1" runat="server" />
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
        <script type="text/javascript">
            // whether the issue was closed when the form was loaded (read by the save to tell a reopened issue)
            document.getElementById('<%= hdnFieldState.ClientID %>').value = document.getElementById('<%= chkIsClosed.ClientID %>').checked ? 'true' : 'false';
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
                document.querySelectorAll('#<%= grdDocuments.ClientID %> a.deleteRow')[index].click();
            }
        </script>
    </telerik:RadScriptBlock>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
