<%@ Page Title="New message" Language="C#" MasterPageFile="~/Messages.Master" AutoEventWireup="true" CodeBehind="MessageNew.aspx.cs" Inherits="GUI.Pages.MessageNew" %>
<%@ Register Src="~/Controls/FolderNavigationControl.ascx" TagPrefix="uc" TagName="FolderNavigationControl" %>
<asp:Content ContentPlaceHolderID="LeftNavigationPlaceHolder" runat="server">
    <uc:FolderNavigationControl ID="FolderNavigationControl" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="FormPlaceHolder" runat="server">
    <p>
        <asp:Button ID="btnSend" runat="server" Text="Send" OnClick="btnSend_Click" />
        <asp:Button ID="btnSave" runat="server" Text="Save draft" OnClick="btnSave_Click" CausesValidation="false" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" />
    </p>
    <p><asp:Literal ID="Literal4" runat="server" Text="From" /><br />
        <telerik:RadAutoCompleteBox ID="radAddUserAutocompleteFrom" runat="server" Enabled="false" /></p>
    <p><asp:Literal ID="Literal1" runat="server" Text="To" /><br />
        <telerik:RadAutoCompleteBox ID="radAddUserAutocomplete" runat="server" EmptyMessage="Type a user's name">
            <WebServiceSettings Path="~/WebService/LoadEntities.asmx" Method="GetUsers" />
        </telerik:RadAutoCompleteBox>
        <asp:RequiredFieldValidator ID="radAddUserAutocompleteRequired" runat="server" ErrorMessage="Required" EnableClientScript="false" ControlToValidate="radAddUserAutocomplete" Display="Dynamic"><asp:Literal ID="Literal3" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal5" runat="server" Text="Subject" /><br />
        <asp:TextBox ID="txtSubject" runat="server" Width="400" />
        <asp:RequiredFieldValidator ID="txtSubjectRequired" runat="server" ErrorMessage="Required" ControlToValidate="txtSubject" Display="Dynamic"><asp:Literal ID="Literal6" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal2" runat="server" Text="Message" /><br />
        <telerik:RadEditor ID="Body" runat="server" Width="600" /></p>
</asp:Content>
