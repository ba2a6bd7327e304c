<%@ Page Language="C#" MasterPageFile="~/Alteration.Master" AutoEventWireup="true" CodeBehind="ProjectAlteration.aspx.cs" Inherits="GUI.Pages.ProjectAlteration" %>
<%@ Register Src="~/Controls/AlterationNavigation.ascx" TagPrefix="uc" TagName="AlterationNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:AlterationNavigation ID="AlterationNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal ID="Literal1" runat="server" Text="Basic data" /></h2>
        <button id="btnBack" runat="server" type="button" onclick="location.href='AlterationList.aspx';"><asp:Literal ID="Literal17" runat="server" Text="To the list" /></button>
        <asp:HiddenField ID="txtAlterationId" runat="server" />
        <asp:HiddenField ID="hdnFieldState" runat="server" Value="false" />
        <p><asp:Literal ID="Literal2" runat="server" Text="Name" /> *
            <asp:TextBox ID="txtName" runat="server" />
            <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal5" runat="server" Text="<%$ Resources:ProjectManagementUI, Alteration_InformedAbout %>" /><asp:Literal ID="Literal4" runat="server" />
            <asp:TextBox ID="txtInformee" runat="server" /></p>
        <p><label><asp:CheckBox ID="chkIsClosed" runat="server" /> <asp:Literal ID="Literal3" runat="server" Text="Closed" /></label></p>
        <p><asp:Literal ID="Literal12" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />
            <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Literal ID="Literal6" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_InformDate %>" /> *
            <telerik:RadDatePicker ID="dtpInformationDate" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatordtpInformationDate" runat="server" ControlToValidate="dtpInformationDate" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal14" runat="server" /></p>
        <p><asp:Literal ID="Literal7" runat="server" Text="Resolve until" /> *
            <telerik:RadDatePicker ID="dtpResolveUntil" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatordtpResolveUntil" runat="server" ControlToValidate="dtpResolveUntil" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal15" runat="server" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="dtpResolveUntil" ControlToCompare="dtpInformationDate" Operator="GreaterThanEqual" Type="Date" Text="The date to resolve by must not be before the date reported." Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal11" runat="server" Text="Solved" />
            <telerik:RadDatePicker ID="dtpDateSolved" runat="server" />
            <asp:CompareValidator ID="dateCompareValidator" runat="server" ControlToValidate="dtpDateSolved" ControlToCompare="dtpInformationDate" Operator="GreaterThanEqual" Type="Date" Text="The solve date must not be before the date reported." Display="Dynamic" /></p>
        <p><asp:Literal ID="Literal9" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Influence %>" /> *
            <asp:DropDownList ID="ddlInfluence" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlInfluence" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal18" runat="server" /></p>
        <p><asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Priority %>" /> *
            <asp:DropDownList ID="ddlPriority" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorddlPriority" runat="server" ControlToValidate="ddlPriority" Text="Required" Display="Dynamic" /><asp:Literal ID="Literal16" runat="server" /></p>
        <p><asp:Literal ID="Literal13" runat="server" Text="Solution" />
            <asp:TextBox ID="txtSolveDescription" runat="server" TextMode="MultiLine" /></p>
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
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="BtnCancelClick" CausesValidation="false" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
        <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
    </telerik:RadAjaxPanel>
    <script type="text/javascript">
        // whether the change was closed when the form was loaded (read by the save to tell a reopened change)
        document.getElementById('<%= hdnFieldState.ClientID %>').value = document.getElementById('<%= chkIsClosed.ClientID %>').checked ? 'true' : 'false';
    </script>
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server"><asp:Literal ID="Literal8" runat="server" Text="Please wait..." /></telerik:RadAjaxLoadingPanel>
</asp:Content>
