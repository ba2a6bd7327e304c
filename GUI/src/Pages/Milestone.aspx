<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="Milestone.aspx.cs" Inherits="GUI.Pages.MilestonePage" %>
<%@ Register Src="~/Controls/MilestoneNavigation.ascx" TagPrefix="uc" TagName="MilestoneNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:MilestoneNavigation ID="MilestoneNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2>Milestone</h2>
        <asp:HiddenField ID="hdnId" runat="server" />
        <asp:HiddenField ID="hdnProjectId" runat="server" />
        <p><asp:Literal ID="Literal4" runat="server" Text="Name" /> *
            <asp:TextBox ID="txtName" runat="server" />
            <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" /></p>
        <p><label><asp:CheckBox ID="chkIsClosed" runat="server" /> <asp:Literal ID="Literal20" runat="server" Text="Closed" /></label></p>
        <p><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Start %>" /> *
            <telerik:RadDatePicker ID="txtStartDate" runat="server" />
            <asp:RequiredFieldValidator ID="txtStartDateRequired" runat="server" ControlToValidate="txtStartDate" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_End %>" />
            <telerik:RadDatePicker ID="txtEndDate" runat="server" />
            <asp:CompareValidator ID="dateCompareValidator" runat="server" ControlToValidate="txtEndDate" ControlToCompare="txtStartDate" Operator="GreaterThanEqual" Type="Date" Text="The end must not be before the start." Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal38" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />
            <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Literal ID="Literal58" runat="server" Text="Activity" />
            <telerik:RadAutoCompleteBox ID="radActivityAutocomplete" runat="server" EmptyMessage="Type the name of an activity" OnClientRequesting="addProject">
                <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetActivities" />
            </telerik:RadAutoCompleteBox></p>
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
    </telerik:RadAjaxPanel>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="ltrPLeaseWait" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
    <script type="text/javascript">
        // the activity suggestions come from the milestone's project
        function addProject(sender, args) {
            args.get_context()["ProjectId"] = document.getElementById('<%= hdnProjectId.ClientID %>').value;
        }
    </script>
</asp:Content>
