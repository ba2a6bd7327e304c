<%@ Page Title="Change password" Language="C#" MasterPageFile="~/OneColumn.Master" AutoEventWireup="true" CodeBehind="Password.aspx.cs" Inherits="GUI.Pages.Password" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h1><asp:Literal ID="Literal3" runat="server" Text="Change password" /></h1>
    <p><asp:Literal ID="Literal1" runat="server" Text="Old password" /><br />
        <asp:TextBox ID="txtOldPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="txtOldPasswordRequired" runat="server" ControlToValidate="txtOldPassword" ErrorMessage="Required" Display="Dynamic" EnableClientScript="false"><asp:Literal ID="Literal2" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal8" runat="server" Text="New password" /><br />
        <asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="txtNewPasswordRequired" runat="server" ControlToValidate="txtNewPassword" ErrorMessage="Required" Display="Dynamic" EnableClientScript="false"><asp:Literal ID="Literal4" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <p><asp:Literal ID="Literal5" runat="server" Text="Repeat the new password" /><br />
        <asp:TextBox ID="txtNewPasswordRepeated" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="txtNewPasswordRepeatedRequired" runat="server" ControlToValidate="txtNewPasswordRepeated" ErrorMessage="Required" Display="Dynamic" EnableClientScript="false"><asp:Literal ID="Literal6" runat="server" Text="Required" /></asp:RequiredFieldValidator></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_OnClick" />
</asp:Content>
