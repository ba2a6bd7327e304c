<%@ Page Language="C#" MasterPageFile="~/Task.Master" AutoEventWireup="true" CodeBehind="ProjectTask.aspx.cs" Inherits="GUI.Pages.ProjectTask" %>
<%@ Register Src="~/Controls/TaskNavigation.ascx" TagPrefix="uc" TagName="TaskNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:TaskNavigation ID="TaskNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <h2><asp:Literal ID="Literal1" runat="server" Text="Basic data" /></h2>
    <asp:HiddenField ID="txtTaskId" runat="server" />
    <asp:HiddenField ID="hdnProjectId" runat="server" />
    <p><asp:Literal ID="Literal4" runat="server" Text="Name" /><asp:Literal ID="Literal2" runat="server" Text=" *" />
        <asp:TextBox ID="txtName" runat="server" />
        <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal35" runat="server" Text="Date" />
        <telerik:RadDatePicker ID="dtpTaskDate" runat="server" /></p>
    <p><asp:Literal ID="Literal21" runat="server" Text="Resolve until" />
        <telerik:RadDatePicker ID="dtpResolveUntil" runat="server" />
        <asp:CompareValidator ID="dateCompareValidator" runat="server" ControlToValidate="dtpResolveUntil" ControlToCompare="dtpTaskDate" Operator="GreaterThanEqual" Type="Date" Text="The due date must not be before the date." Display="Dynamic" /></p>
    <p><label><asp:CheckBox ID="chkIsClosed" runat="server" /> <asp:Literal ID="Literal20" runat="server" Text="Closed" /></label></p>
    <p><asp:Literal ID="Literal55" runat="server" Text="Solved" />
        <telerik:RadDatePicker ID="dtpDateSolved" runat="server" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="dtpDateSolved" ControlToCompare="dtpTaskDate" Operator="GreaterThanEqual" Type="Date" Text="The solve date must not be before the date." Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal36" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Priority %>" /><asp:Literal ID="Literal3" runat="server" Text=" *" />
        <telerik:RadComboBox ID="ddlPriority" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlPriority" Text="Required" Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal5" runat="server" Text="Activity" />
        <telerik:RadAutoCompleteBox ID="radActivityAutocomplete" runat="server" EmptyMessage="Type the name of an activity" OnClientRequesting="addProject">
            <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivities" />
        </telerik:RadAutoCompleteBox></p>
    <p><asp:Literal ID="Literal38" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />
        <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p>Solution <asp:TextBox ID="txtSolveDescription" runat="server" TextMode="MultiLine" /></p>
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
    <script type="text/javascript">
        // the activity suggestions come from the task's project
        function addProject(sender, args) {
            args.get_context()["ProjectId"] = document.getElementById('<%= hdnProjectId.ClientID %>').value;
        }
    </script>
</asp:Content>
