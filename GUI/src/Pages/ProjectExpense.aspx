<%@ Page Language="C#" MasterPageFile="~/Expense.Master" AutoEventWireup="true" CodeBehind="ProjectExpense.aspx.cs" Inherits="GUI.Pages.ProjectExpense" %>
<%@ Register Src="~/Controls/ExpenseNavigation.ascx" TagPrefix="uc" TagName="ExpenseNavigation" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ExpenseNavigation ID="ExpenseNavigation" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="RadAjaxLoadingPanel1">
        <h2><asp:Literal ID="Literal4" runat="server" Text="Basic data" /></h2>
        <asp:HiddenField ID="txtExpenseId" runat="server" />
        <p><asp:Literal ID="Literal1" runat="server" Text="Name" /> *
            <asp:TextBox ID="txtName" runat="server" />
            <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" /></p>
        <p><label><asp:CheckBox ID="chkIsPlanned" runat="server" /> <asp:Literal ID="Literal2" runat="server" Text="Planned" /></label></p>
        <p><asp:Literal ID="Literal3" runat="server" Text="Date" /> <telerik:RadDatePicker ID="dtpExpenseDate" runat="server"><DateInput DateFormat="dd.MM.yyyy" /></telerik:RadDatePicker></p>
        <p><asp:Literal ID="Literal6" runat="server" Text="Type" /> <asp:DropDownList ID="ddlExpenseType" runat="server" /></p>
        <p><asp:Literal ID="Literal7" runat="server" Text="Price" /> <telerik:RadNumericTextBox ID="txtPrice" runat="server" /></p>
        <p><asp:Literal ID="Literal8" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" />
            <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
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
</asp:Content>
