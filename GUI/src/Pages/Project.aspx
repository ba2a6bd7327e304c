<%@ Page Language="C#" MasterPageFile="~/Project.Master" AutoEventWireup="true" CodeBehind="Project.aspx.cs" Inherits="GUI.Pages.ProjectPage" %>
<%@ Register Src="~/Controls/ProjectNavTest.ascx" TagPrefix="uc" TagName="ProjectNavTest" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:ProjectNavTest ID="ProjectNavTest" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <p><asp:Literal ID="Literal1" runat="server" Text="Id" /> <asp:TextBox ID="txtId" runat="server" ReadOnly="true" /></p>
    <p><asp:Literal ID="Literal2" runat="server" Text="Project number" /><asp:Literal ID="Literal3" runat="server" Text=" *" />
        <asp:TextBox ID="txtProjectNumber" runat="server" />
        <asp:RequiredFieldValidator ID="txtProjectNumberRequired" runat="server" ControlToValidate="txtProjectNumber" Text="Required" Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal6" runat="server" Text="Name" /><asp:Literal ID="Literal4" runat="server" Text=" *" />
        <asp:TextBox ID="txtName" runat="server" />
        <asp:RequiredFieldValidator ID="txtNameRequired" runat="server" ControlToValidate="txtName" Text="Required" Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal7" runat="server" Text="Currency" /> <asp:DropDownList ID="ddlCurrency" runat="server" /></p>
    <p id="lblTotalValue" runat="server"><asp:Literal ID="Literal8" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Value %>" /><asp:Literal ID="Literal19" runat="server" Text=" *" />
        <telerik:RadNumericTextBox ID="txtValue" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtValue" Text="Required" Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal9" runat="server" Text="Category" /> <asp:DropDownList ID="ddlProjectCategory" runat="server" /></p>
    <p><asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Priority %>" /> <asp:DropDownList ID="ddlProjectPriority" runat="server" /></p>
    <p><asp:Literal ID="Literal11" runat="server" Text="In accordance with" /> <asp:DropDownList ID="ddlProjectInAccordanceWith" runat="server" /></p>
    <p><asp:Literal ID="Literal12" runat="server" Text="Status" /><asp:Literal ID="Literal5" runat="server" Text=" *" />
        <asp:DropDownList ID="ddlProjectStatus" runat="server" />
        <asp:RequiredFieldValidator ID="ddlProjectStatusRequired" runat="server" ControlToValidate="ddlProjectStatus" Text="Required" Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal13" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Start %>" /><asp:Literal ID="Literal17" runat="server" Text=" *" />
        <telerik:RadDatePicker ID="clnStart" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorclnStart" runat="server" ControlToValidate="clnStart" Text="Required" Display="Dynamic" /></p>
    <p><asp:Literal ID="Literal14" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_End %>" /><asp:Literal ID="Literal18" runat="server" Text=" *" />
        <telerik:RadDatePicker ID="clnEnd" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorclnEnd" runat="server" ControlToValidate="clnEnd" Text="Required" Display="Dynamic" />
        <asp:CompareValidator ID="dateCompareValidator" runat="server" ControlToValidate="clnEnd" ControlToCompare="clnStart" Operator="GreaterThanEqual" Type="Date" Text="The end must not be before the start." Display="Dynamic" /></p>
    <p><label id="isPrivateBox" runat="server"><asp:CheckBox ID="chkIsPrivate" runat="server" /> <asp:Literal ID="Literal20" runat="server" Text="Private" /></label></p>
    <p><label id="isArchivedBox" runat="server"><asp:CheckBox ID="chkIsArchived" runat="server" /> <asp:Literal ID="Literal15" runat="server" Text="Archived" /></label></p>
    <p><asp:Literal ID="Literal16" runat="server" Text="<%$ Resources:ProjectManagementUI, Common_Description %>" /> <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSaveClick" />
    <asp:Button ID="btnNew" runat="server" Text="New" OnClick="BtnNewClick" CausesValidation="false" />
</asp:Content>
