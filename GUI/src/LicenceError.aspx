<%@ Page Title="Licence" Language="C#" MasterPageFile="~/Clean.Master" AutoEventWireup="true" CodeBehind="LicenceError.aspx.cs" Inherits="GUI.LicenceError" %>
<asp:Content ContentPlaceHolderID="CleanContentPlaceHolder" runat="server">
    <div class="error-page">
        <h1><asp:Literal ID="Literal3" runat="server" Text="<%$ Resources:ProjectManagementUI, Error_Licence %>" /></h1>
        <p><asp:Label ID="ltrMessage" runat="server" /></p>
        <p><a href="Login.aspx">Log in</a></p>
    </div>
</asp:Content>
