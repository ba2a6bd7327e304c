<%@ Page Title="Forgotten password" Language="C#" MasterPageFile="~/Clean.Master" AutoEventWireup="true" CodeBehind="ForgottenPassword.aspx.cs" Inherits="GUI.ForgottenPassword" %>
<asp:Content ContentPlaceHolderID="CleanContentPlaceHolder" runat="server">
    <div class="login">
        <h1><asp:Literal ID="ltr1" runat="server" Text="Forgotten password" /></h1>
        <p><asp:Literal ID="Literal1" runat="server" Text="E-mail" /><br />
            <asp:TextBox ID="txtEmail" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter your e-mail address." Display="Dynamic" EnableClientScript="false"><asp:Literal ID="Literal3" runat="server" Text="Enter your e-mail address." /></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ErrorMessage="The e-mail address is not valid." Display="Dynamic" EnableClientScript="false"
                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*(\.\w+)*"><asp:Literal ID="Literal4" runat="server" Text="The e-mail address is not valid." /></asp:RegularExpressionValidator></p>
        <asp:Button ID="btnSendEmail" runat="server" Text="Send password" OnClick="btnSendEmail_Click" />
        <p><a href="Login.aspx">Log in</a></p>
    </div>
</asp:Content>
