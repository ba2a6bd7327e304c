<%@ Page Title="Log in" Language="C#" MasterPageFile="~/Clean.Master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="GUI.Login" %>
<asp:Content ContentPlaceHolderID="CleanContentPlaceHolder" runat="server">
    <div class="login">
        <h1><asp:Label ID="Label2" runat="server" Text="Project management" /></h1>
        <asp:Login ID="lgnUser" runat="server" OnAuthenticate="lgnUser_Authenticate" RenderOuterTable="false">
            <LayoutTemplate>
                <p><label for="UserName">User name</label><br /><asp:TextBox ID="UserName" runat="server" /></p>
                <p><label for="Password">Password</label><br /><asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
                <asp:Panel ID="myDomen" runat="server">
                    <p>Domain<br /><telerik:RadComboBox ID="ddlDomen" runat="server" /></p>
                </asp:Panel>
                <p class="error"><asp:Literal ID="FailureText" runat="server" EnableViewState="false" /></p>
                <asp:Button ID="LoginButton" runat="server" CommandName="Login" Text="Log in" />
            </LayoutTemplate>
        </asp:Login>
        <p class="licence"><asp:Label ID="Label1" runat="server" /></p>
        <asp:HiddenField ID="hdnField1" runat="server" />
        <asp:HiddenField ID="hdnField2" runat="server" />
        <asp:HiddenField ID="hdnField3" runat="server" />
        <asp:HiddenField ID="hdnField4" runat="server" />
        <p><a href="ForgottenPassword.aspx">Forgotten password?</a></p>
    </div>
</asp:Content>
